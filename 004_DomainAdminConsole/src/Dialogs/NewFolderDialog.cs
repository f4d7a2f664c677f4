using System;
using System.Windows.Forms;
using OutShare.OlItems.Common;
using DomainAdminConsole.Properties;

namespace DomainAdminConsole.Dialogs
{

	/// <summary>
	/// Asks for the name and the kind (mail, calendar, contacts, tasks) of a new public folder.
	/// </summary>
	public class NewFolderDialog : System.Windows.Forms.Form
	{
		#region constructor

		public NewFolderDialog()
		{
			InitializeComponent();
			cb_type.Items.AddRange(new object[] {
				new FolderTypeComboItem("Mail and Post Items", OlFolderType.Mail),
				new FolderTypeComboItem("Calendar Items", OlFolderType.Appointments),
				new FolderTypeComboItem("Contact Items", OlFolderType.Contacts),
				new FolderTypeComboItem("Task Items", OlFolderType.Tasks) });
			cb_type.SelectedIndex = 0;
		}

		#endregion

		#region properties

		public string FolderName
		{
			get { return tb_name.Text.Trim(); }
		}

		/// <summary>
		/// The OlFolderType value of the chosen kind, as MainForm stores it in the folder's FolderType field.
		/// </summary>
		public int FolderTypeInt
		{
			get { return (int)((FolderTypeComboItem)cb_type.SelectedItem).Type; }
		}

		#endregion

		#region form events

		private void b_ok_Click(object sender, EventArgs e)
		{
			if (FolderName.Length == 0)
			{
				MessageBox.Show(this, "Enter the folder name.", Resources.MSG_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		#endregion

		#region components initialization

		private System.Windows.Forms.Label l_name;
		private System.Windows.Forms.TextBox tb_name;
		private System.Windows.Forms.Label l_type;
		private System.Windows.Forms.ComboBox cb_type;
		private System.Windows.Forms.Button b_ok;
		private System.Windows.Forms.Button b_cancel;

		private void InitializeComponent()
		{
			this.l_name = new System.Windows.Forms.Label();
			this.tb_name = new System.Windows.Forms.TextBox();
			this.l_type = new System.Windows.Forms.Label();
			this.cb_type = new System.Windows.Forms.ComboBox();
			this.b_ok = new System.Windows.Forms.Button();
			this.b_cancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// l_name
			// 
			this.l_name.Location = new System.Drawing.Point(12, 15);
			this.l_name.Name = "l_name";
			this.l_name.Size = new System.Drawing.Size(100, 13);
			this.l_name.Text = "Name:";
			this.l_name.AutoSize = true;
			// 
			// tb_name
			// 
			this.tb_name.Location = new System.Drawing.Point(118, 12);
			this.tb_name.Name = "tb_name";
			this.tb_name.Size = new System.Drawing.Size(200, 20);
			this.tb_name.TabIndex = 0;
			// 
			// l_type
			// 
			this.l_type.Location = new System.Drawing.Point(12, 41);
			this.l_type.Name = "l_type";
			this.l_type.Size = new System.Drawing.Size(100, 13);
			this.l_type.Text = "Folder contains:";
			this.l_type.AutoSize = true;
			// 
			// cb_type
			// 
			this.cb_type.Location = new System.Drawing.Point(118, 38);
			this.cb_type.Name = "cb_type";
			this.cb_type.Size = new System.Drawing.Size(200, 21);
			this.cb_type.TabIndex = 1;
			this.cb_type.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			// 
			// b_ok
			// 
			this.b_ok.Location = new System.Drawing.Point(162, 69);
			this.b_ok.Name = "b_ok";
			this.b_ok.Size = new System.Drawing.Size(75, 23);
			this.b_ok.TabIndex = 2;
			this.b_ok.Text = "OK";
			this.b_ok.UseVisualStyleBackColor = true;
			this.b_ok.Click += new System.EventHandler(this.b_ok_Click);
			// 
			// b_cancel
			// 
			this.b_cancel.Location = new System.Drawing.Point(243, 69);
			this.b_cancel.Name = "b_cancel";
			this.b_cancel.Size = new System.Drawing.Size(75, 23);
			this.b_cancel.TabIndex = 3;
			this.b_cancel.Text = "Cancel";
			this.b_cancel.UseVisualStyleBackColor = true;
			this.b_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			// 
			// NewFolderDialog
			// 
			this.AcceptButton = this.b_ok;
			this.CancelButton = this.b_cancel;
			this.ClientSize = new System.Drawing.Size(330, 100);
			this.Controls.Add(this.l_name);
			this.Controls.Add(this.tb_name);
			this.Controls.Add(this.l_type);
			this.Controls.Add(this.cb_type);
			this.Controls.Add(this.b_ok);
			this.Controls.Add(this.b_cancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "NewFolderDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "New Folder";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
