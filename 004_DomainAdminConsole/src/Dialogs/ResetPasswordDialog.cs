using System;
using System.Windows.Forms;
using TeamServer.Client.SDK;
using TeamServer.Interfaces;
using DomainAdminConsole.Properties;

namespace DomainAdminConsole.Dialogs
{

	/// <summary>
	/// Asks for a user's new password (typed twice) and whether it is mailed to the user.
	/// </summary>
	public class ResetPasswordDialog : System.Windows.Forms.Form
	{
		#region constructor

		public ResetPasswordDialog()
		{
			InitializeComponent();
		}

		#endregion

		#region properties

		public string Password
		{
			get { return tb_password.Text; }
		}

		public bool SendEMail
		{
			get { return chb_send.Checked; }
		}

		#endregion

		#region form events

		private void b_generate_Click(object sender, EventArgs e)
		{
			tb_password.Text = tb_confirm.Text = TSUser.GeneratePassword();
		}

		private void b_ok_Click(object sender, EventArgs e)
		{
			if (tb_password.Text.Length == 0 || tb_password.Text != tb_confirm.Text)
			{
				MessageBox.Show(this, "Type the new password twice.", Resources.MSG_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		#endregion

		#region components initialization

		private System.Windows.Forms.Label l_password;
		private System.Windows.Forms.TextBox tb_password;
		private System.Windows.Forms.Label l_confirm;
		private System.Windows.Forms.TextBox tb_confirm;
		private System.Windows.Forms.CheckBox chb_send;
		private System.Windows.Forms.Button b_generate;
		private System.Windows.Forms.Button b_ok;
		private System.Windows.Forms.Button b_cancel;

		private void InitializeComponent()
		{
			this.l_password = new System.Windows.Forms.Label();
			this.tb_password = new System.Windows.Forms.TextBox();
			this.l_confirm = new System.Windows.Forms.Label();
			this.tb_confirm = new System.Windows.Forms.TextBox();
			this.chb_send = new System.Windows.Forms.CheckBox();
			this.b_generate = new System.Windows.Forms.Button();
			this.b_ok = new System.Windows.Forms.Button();
			this.b_cancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// l_password
			// 
			this.l_password.Location = new System.Drawing.Point(12, 15);
			this.l_password.Name = "l_password";
			this.l_password.Size = new System.Drawing.Size(100, 13);
			this.l_password.Text = "New password:";
			this.l_password.AutoSize = true;
			// 
			// tb_password
			// 
			this.tb_password.Location = new System.Drawing.Point(118, 12);
			this.tb_password.Name = "tb_password";
			this.tb_password.Size = new System.Drawing.Size(200, 20);
			this.tb_password.TabIndex = 0;
			this.tb_password.UseSystemPasswordChar = true;
			// 
			// l_confirm
			// 
			this.l_confirm.Location = new System.Drawing.Point(12, 41);
			this.l_confirm.Name = "l_confirm";
			this.l_confirm.Size = new System.Drawing.Size(100, 13);
			this.l_confirm.Text = "Confirm:";
			this.l_confirm.AutoSize = true;
			// 
			// tb_confirm
			// 
			this.tb_confirm.Location = new System.Drawing.Point(118, 38);
			this.tb_confirm.Name = "tb_confirm";
			this.tb_confirm.Size = new System.Drawing.Size(200, 20);
			this.tb_confirm.TabIndex = 1;
			this.tb_confirm.UseSystemPasswordChar = true;
			// 
			// chb_send
			// 
			this.chb_send.Location = new System.Drawing.Point(12, 64);
			this.chb_send.Name = "chb_send";
			this.chb_send.Size = new System.Drawing.Size(300, 17);
			this.chb_send.TabIndex = 2;
			this.chb_send.Text = "Send the new password to the user by e-mail";
			this.chb_send.UseVisualStyleBackColor = true;
			this.chb_send.Checked = true;
			// 
			// b_generate
			// 
			this.b_generate.Location = new System.Drawing.Point(12, 89);
			this.b_generate.Name = "b_generate";
			this.b_generate.Size = new System.Drawing.Size(75, 23);
			this.b_generate.TabIndex = 3;
			this.b_generate.Text = "Generate";
			this.b_generate.UseVisualStyleBackColor = true;
			this.b_generate.Click += new System.EventHandler(this.b_generate_Click);
			// 
			// b_ok
			// 
			this.b_ok.Location = new System.Drawing.Point(162, 89);
			this.b_ok.Name = "b_ok";
			this.b_ok.Size = new System.Drawing.Size(75, 23);
			this.b_ok.TabIndex = 4;
			this.b_ok.Text = "OK";
			this.b_ok.UseVisualStyleBackColor = true;
			this.b_ok.Click += new System.EventHandler(this.b_ok_Click);
			// 
			// b_cancel
			// 
			this.b_cancel.Location = new System.Drawing.Point(243, 89);
			this.b_cancel.Name = "b_cancel";
			this.b_cancel.Size = new System.Drawing.Size(75, 23);
			this.b_cancel.TabIndex = 5;
			this.b_cancel.Text = "Cancel";
			this.b_cancel.UseVisualStyleBackColor = true;
			this.b_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			// 
			// ResetPasswordDialog
			// 
			this.AcceptButton = this.b_ok;
			this.CancelButton = this.b_cancel;
			this.ClientSize = new System.Drawing.Size(330, 120);
			this.Controls.Add(this.l_password);
			this.Controls.Add(this.tb_password);
			this.Controls.Add(this.l_confirm);
			this.Controls.Add(this.tb_confirm);
			this.Controls.Add(this.chb_send);
			this.Controls.Add(this.b_generate);
			this.Controls.Add(this.b_ok);
			this.Controls.Add(this.b_cancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ResetPasswordDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Reset Password";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
