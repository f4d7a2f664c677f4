using System;
using System.Windows.Forms;
using TeamServer.Client.SDK;
using TeamServer.Interfaces;
using DomainAdminConsole.Properties;

namespace DomainAdminConsole.Dialogs
{

	/// <summary>
	/// Creates a user of the service account: e-mail login, name and password (a generated one when
	/// left empty), optionally mailed to the user.
	/// </summary>
	public class NewUserDialog : System.Windows.Forms.Form
	{
		#region private fields

		private TSUser createdUser = null;

		#endregion

		#region constructor

		public NewUserDialog()
		{
			InitializeComponent();
			this.Text = WindowTitle;
		}

		#endregion

		#region properties

		/// <summary>
		/// The title a second copy of the console looks for (Program) to bring this dialog forward.
		/// </summary>
		public static string WindowTitle
		{
			get { return "New User - " + Resources.MAIN_TITLE; }
		}

		/// <summary>
		/// The user saved on OK; null until then.
		/// </summary>
		public TSUser CreatedUser
		{
			get { return createdUser; }
		}

		#endregion

		#region form events

		private void b_ok_Click(object sender, EventArgs e)
		{
			string email = tb_email.Text.Trim();
			if (!TSEMails.CheckEMail(email))
			{
				MessageBox.Show(this, Resources.USERDETAILSDLG_EMAIL_NOT_VALID, Resources.MSG_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			if (tb_password.Text != tb_confirm.Text)
			{
				MessageBox.Show(this, "The password and its confirmation differ.", Resources.MSG_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			TSAccount account = TSSession.CurrentSession.Administration;
			TSUser user = null;
			try
			{
				// As imported users: the login is the user's "#ID" (set once saved); he signs in with
				// his e-mail address.
				user = account.Users.Add(Guid.NewGuid().ToString());
				user.PersonalInfo.FirstName = tb_first_name.Text.Trim();
				user.PersonalInfo.LastName = tb_last_name.Text.Trim();
				user.PersonalInfo.EMails.Set(0, email, (tb_first_name.Text.Trim() + " " + tb_last_name.Text.Trim()).Trim(), true);
				user.Save();
				user.UpdateName(string.Format("#{0}", user.ID));
				account.ResetPassword(user, tb_password.Text.Length > 0 ? tb_password.Text : TSUser.GeneratePassword(), chb_send.Checked);
				createdUser = user;
			}
			catch (ConnectionException cException)
			{
				MainForm.ReConnect(false, this, cException);
				return;
			}
			catch (Exception ex)
			{
				// A user the server did not take is not left in the account's list.
				if (user != null && createdUser == null)
				{
					if (user.ID > 0)
						user.Delete();
					else
						account.Users.Remove(user);
				}
				MessageBox.Show(this, ex.Message, Resources.MSG_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		protected override void WndProc(ref Message m)
		{
			if (m.Msg == MainForm.MSG_SHOW)
				this.Activate();
			base.WndProc(ref m);
		}

		#endregion

		#region components initialization

		private System.Windows.Forms.Label l_email;
		private System.Windows.Forms.TextBox tb_email;
		private System.Windows.Forms.Label l_first_name;
		private System.Windows.Forms.TextBox tb_first_name;
		private System.Windows.Forms.Label l_last_name;
		private System.Windows.Forms.TextBox tb_last_name;
		private System.Windows.Forms.Label l_password;
		private System.Windows.Forms.TextBox tb_password;
		private System.Windows.Forms.Label l_confirm;
		private System.Windows.Forms.TextBox tb_confirm;
		private System.Windows.Forms.CheckBox chb_send;
		private System.Windows.Forms.Button b_ok;
		private System.Windows.Forms.Button b_cancel;

		private void InitializeComponent()
		{
			this.l_email = new System.Windows.Forms.Label();
			this.tb_email = new System.Windows.Forms.TextBox();
			this.l_first_name = new System.Windows.Forms.Label();
			this.tb_first_name = new System.Windows.Forms.TextBox();
			this.l_last_name = new System.Windows.Forms.Label();
			this.tb_last_name = new System.Windows.Forms.TextBox();
			this.l_password = new System.Windows.Forms.Label();
			this.tb_password = new System.Windows.Forms.TextBox();
			this.l_confirm = new System.Windows.Forms.Label();
			this.tb_confirm = new System.Windows.Forms.TextBox();
			this.chb_send = new System.Windows.Forms.CheckBox();
			this.b_ok = new System.Windows.Forms.Button();
			this.b_cancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// l_email
			// 
			this.l_email.Location = new System.Drawing.Point(12, 15);
			this.l_email.Name = "l_email";
			this.l_email.Size = new System.Drawing.Size(100, 13);
			this.l_email.Text = "E-mail (login):";
			this.l_email.AutoSize = true;
			// 
			// tb_email
			// 
			this.tb_email.Location = new System.Drawing.Point(118, 12);
			this.tb_email.Name = "tb_email";
			this.tb_email.Size = new System.Drawing.Size(200, 20);
			this.tb_email.TabIndex = 0;
			// 
			// l_first_name
			// 
			this.l_first_name.Location = new System.Drawing.Point(12, 41);
			this.l_first_name.Name = "l_first_name";
			this.l_first_name.Size = new System.Drawing.Size(100, 13);
			this.l_first_name.Text = "First name:";
			this.l_first_name.AutoSize = true;
			// 
			// tb_first_name
			// 
			this.tb_first_name.Location = new System.Drawing.Point(118, 38);
			this.tb_first_name.Name = "tb_first_name";
			this.tb_first_name.Size = new System.Drawing.Size(200, 20);
			this.tb_first_name.TabIndex = 1;
			// 
			// l_last_name
			// 
			this.l_last_name.Location = new System.Drawing.Point(12, 67);
			this.l_last_name.Name = "l_last_name";
			this.l_last_name.Size = new System.Drawing.Size(100, 13);
			this.l_last_name.Text = "Last name:";
			this.l_last_name.AutoSize = true;
			// 
			// tb_last_name
			// 
			this.tb_last_name.Location = new System.Drawing.Point(118, 64);
			this.tb_last_name.Name = "tb_last_name";
			this.tb_last_name.Size = new System.Drawing.Size(200, 20);
			this.tb_last_name.TabIndex = 2;
			// 
			// l_password
			// 
			this.l_password.Location = new System.Drawing.Point(12, 93);
			this.l_password.Name = "l_password";
			this.l_password.Size = new System.Drawing.Size(100, 13);
			this.l_password.Text = "Password:";
			this.l_password.AutoSize = true;
			// 
			// tb_password
			// 
			this.tb_password.Location = new System.Drawing.Point(118, 90);
			this.tb_password.Name = "tb_password";
			this.tb_password.Size = new System.Drawing.Size(200, 20);
			this.tb_password.TabIndex = 3;
			this.tb_password.UseSystemPasswordChar = true;
			// 
			// l_confirm
			// 
			this.l_confirm.Location = new System.Drawing.Point(12, 119);
			this.l_confirm.Name = "l_confirm";
			this.l_confirm.Size = new System.Drawing.Size(100, 13);
			this.l_confirm.Text = "Confirm:";
			this.l_confirm.AutoSize = true;
			// 
			// tb_confirm
			// 
			this.tb_confirm.Location = new System.Drawing.Point(118, 116);
			this.tb_confirm.Name = "tb_confirm";
			this.tb_confirm.Size = new System.Drawing.Size(200, 20);
			this.tb_confirm.TabIndex = 4;
			this.tb_confirm.UseSystemPasswordChar = true;
			// 
			// chb_send
			// 
			this.chb_send.Location = new System.Drawing.Point(12, 142);
			this.chb_send.Name = "chb_send";
			this.chb_send.Size = new System.Drawing.Size(300, 17);
			this.chb_send.TabIndex = 5;
			this.chb_send.Text = "Send the password to the user by e-mail";
			this.chb_send.UseVisualStyleBackColor = true;
			this.chb_send.Checked = true;
			// 
			// b_ok
			// 
			this.b_ok.Location = new System.Drawing.Point(162, 167);
			this.b_ok.Name = "b_ok";
			this.b_ok.Size = new System.Drawing.Size(75, 23);
			this.b_ok.TabIndex = 6;
			this.b_ok.Text = "OK";
			this.b_ok.UseVisualStyleBackColor = true;
			this.b_ok.Click += new System.EventHandler(this.b_ok_Click);
			// 
			// b_cancel
			// 
			this.b_cancel.Location = new System.Drawing.Point(243, 167);
			this.b_cancel.Name = "b_cancel";
			this.b_cancel.Size = new System.Drawing.Size(75, 23);
			this.b_cancel.TabIndex = 7;
			this.b_cancel.Text = "Cancel";
			this.b_cancel.UseVisualStyleBackColor = true;
			this.b_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			// 
			// NewUserDialog
			// 
			this.AcceptButton = this.b_ok;
			this.CancelButton = this.b_cancel;
			this.ClientSize = new System.Drawing.Size(330, 200);
			this.Controls.Add(this.l_email);
			this.Controls.Add(this.tb_email);
			this.Controls.Add(this.l_first_name);
			this.Controls.Add(this.tb_first_name);
			this.Controls.Add(this.l_last_name);
			this.Controls.Add(this.tb_last_name);
			this.Controls.Add(this.l_password);
			this.Controls.Add(this.tb_password);
			this.Controls.Add(this.l_confirm);
			this.Controls.Add(this.tb_confirm);
			this.Controls.Add(this.chb_send);
			this.Controls.Add(this.b_ok);
			this.Controls.Add(this.b_cancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "NewUserDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "New User";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
