using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using TeamServer.Client.OutlookItems;

namespace TalleLix.User
{
	/// <summary>
	/// Dialog with a SharingUsersPane for setting who a folder is shared with and their
	/// permissions. Contacts gives the pane's entries after OK (for a caller that merges them into
	/// its own pane); ApplyPermissions sends the changed ones to the server for the folder.
	/// </summary>
	public class SetPermissionsDlg : Form
	{
		private System.Windows.Forms.PictureBox c_picture;
		private System.Windows.Forms.Label c_lblFolder;
		private SharingUsersPane c_usersPane;
		private System.Windows.Forms.Button c_btnOK;
		private System.Windows.Forms.Button c_btnCancel;

		public SetPermissionsDlg(OlFolder folder, Hashtable contacts, Image folderImage)
			: this(folder, contacts, folderImage, false)
		{
		}

		/// <summary>
		/// advanced: deny permissions and user groups as well (SharingUsersPane.Advanced).
		/// </summary>
		public SetPermissionsDlg(OlFolder folder, Hashtable contacts, Image folderImage, bool advanced)
		{
			InitializeComponent();
			c_picture.Image = folderImage;
			c_lblFolder.Text = folder.Name;
			c_usersPane.Advanced = advanced;
			c_usersPane.Initialize(folder, contacts);
		}

		public Hashtable Contacts
		{
			get { return c_usersPane.Contacts; }
		}

		public void ApplyPermissions()
		{
			c_usersPane.ApplyPermissions();
		}

		private void InitializeComponent()
		{
			this.c_picture = new System.Windows.Forms.PictureBox();
			this.c_lblFolder = new System.Windows.Forms.Label();
			this.c_usersPane = new SharingUsersPane();
			this.c_btnOK = new System.Windows.Forms.Button();
			this.c_btnCancel = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.c_picture)).BeginInit();
			this.SuspendLayout();
			this.c_picture.Location = new System.Drawing.Point(8, 6);
			this.c_picture.Name = "c_picture";
			this.c_picture.Size = new System.Drawing.Size(32, 32);
			this.c_picture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.c_lblFolder.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold);
			this.c_lblFolder.Location = new System.Drawing.Point(46, 12);
			this.c_lblFolder.Name = "c_lblFolder";
			this.c_lblFolder.Size = new System.Drawing.Size(290, 23);
			this.c_usersPane.Location = new System.Drawing.Point(4, 44);
			this.c_usersPane.Name = "c_usersPane";
			this.c_usersPane.Size = new System.Drawing.Size(336, 348);
			this.c_btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.c_btnOK.Location = new System.Drawing.Point(184, 400);
			this.c_btnOK.Name = "c_btnOK";
			this.c_btnOK.Size = new System.Drawing.Size(75, 23);
			this.c_btnOK.Text = "OK";
			this.c_btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.c_btnCancel.Location = new System.Drawing.Point(265, 400);
			this.c_btnCancel.Name = "c_btnCancel";
			this.c_btnCancel.Size = new System.Drawing.Size(75, 23);
			this.c_btnCancel.Text = "Cancel";
			this.AcceptButton = this.c_btnOK;
			this.CancelButton = this.c_btnCancel;
			this.ClientSize = new System.Drawing.Size(346, 432);
			this.Controls.Add(this.c_picture);
			this.Controls.Add(this.c_lblFolder);
			this.Controls.Add(this.c_usersPane);
			this.Controls.Add(this.c_btnOK);
			this.Controls.Add(this.c_btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SetPermissionsDlg";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Set Permissions";
			((System.ComponentModel.ISupportInitialize)(this.c_picture)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
