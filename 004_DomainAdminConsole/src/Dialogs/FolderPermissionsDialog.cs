using System;
using System.Windows.Forms;
using TeamServer.Client.SDK;
using TeamServer.Client.OutlookItems;
using TalleLix.User;

namespace DomainAdminConsole.Dialogs
{

	/// <summary>
	/// The users and groups a public folder is shared with and their permissions (TalleLix.User's
	/// sharing pane); OK applies the changes to the server, anything else rolls them back. Read-only
	/// when not editable.
	/// </summary>
	public class FolderPermissionsDialog : System.Windows.Forms.Form
	{
		#region private fields

		private OlFolder folder;
		private bool editable;

		#endregion

		#region constructor

		public FolderPermissionsDialog(TSFolder folder, bool editable)
		{
			InitializeComponent();
			this.folder = (OlFolder)folder;
			this.editable = editable;
			this.Text = "Permissions - " + folder.Name;
			c_usersPane.Advanced = true;
			c_usersPane.Initialize(this.folder);
			c_usersPane.Enabled = editable;
		}

		#endregion

		#region form events

		private void FolderPermissionsDialog_FormClosed(object sender, FormClosedEventArgs e)
		{
			if (this.DialogResult == DialogResult.OK && editable)
				c_usersPane.ApplyPermissions();
			else
				folder.Rollback();
		}

		#endregion

		#region components initialization

		private TalleLix.User.SharingUsersPane c_usersPane;
		private System.Windows.Forms.Button b_ok;
		private System.Windows.Forms.Button b_cancel;

		private void InitializeComponent()
		{
			this.b_ok = new System.Windows.Forms.Button();
			this.b_cancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// b_ok
			// 
			this.b_ok.Location = new System.Drawing.Point(312, 369);
			this.b_ok.Name = "b_ok";
			this.b_ok.Size = new System.Drawing.Size(75, 23);
			this.b_ok.TabIndex = 0;
			this.b_ok.Text = "OK";
			this.b_ok.UseVisualStyleBackColor = true;
			this.b_ok.DialogResult = System.Windows.Forms.DialogResult.OK;
			// 
			// b_cancel
			// 
			this.b_cancel.Location = new System.Drawing.Point(393, 369);
			this.b_cancel.Name = "b_cancel";
			this.b_cancel.Size = new System.Drawing.Size(75, 23);
			this.b_cancel.TabIndex = 1;
			this.b_cancel.Text = "Cancel";
			this.b_cancel.UseVisualStyleBackColor = true;
			this.b_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			// 
			// FolderPermissionsDialog
			// 
			this.AcceptButton = this.b_ok;
			this.CancelButton = this.b_cancel;
			this.ClientSize = new System.Drawing.Size(480, 400);
			this.Controls.Add(this.b_ok);
			this.Controls.Add(this.b_cancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FolderPermissionsDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.c_usersPane = new TalleLix.User.SharingUsersPane();
			this.c_usersPane.Location = new System.Drawing.Point(6, 6);
			this.c_usersPane.Name = "c_usersPane";
			this.c_usersPane.Size = new System.Drawing.Size(468, 357);
			this.Controls.Add(this.c_usersPane);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FolderPermissionsDialog_FormClosed);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
