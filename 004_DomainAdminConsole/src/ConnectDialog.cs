using System;
using System.Windows.Forms;

namespace DomainAdminConsole
{
	/// <summary>
	/// Sign-in dialog of the console: asks for the login and password that MainForm.Connect passes to
	/// TSSession.Connect.
	/// </summary>
	public class ConnectDialog : System.Windows.Forms.Form
	{
		#region constructor

		public ConnectDialog(string login, string password)
		{
			InitializeComponent();
			this.Text = WindowTitle;
			tb_login.Text = login;
			tb_password.Text = password;
		}

		#endregion

		#region properties

		/// <summary>
		/// The title a second copy of the console looks for (Program) to bring this dialog forward.
		/// </summary>
		public static string WindowTitle
		{
			get { return "Sign In - " + Properties.Resources.MAIN_TITLE; }
		}

		public string Login
		{
			get { return tb_login.Text.Trim(); }
		}

		public string Password
		{
			get { return tb_password.Text; }
		}

		#endregion

		#region form events

		private void ConnectDialog_Shown(object sender, EventArgs e)
		{
			// With a login already known the password is what is left to type.
			if (tb_login.Text.Length > 0)
				tb_password.Focus();
		}

		protected override void WndProc(ref Message m)
		{
			if (m.Msg == MainForm.MSG_SHOW)
				this.Activate();
			base.WndProc(ref m);
		}

		#endregion

		#region components initialization

		private System.Windows.Forms.Label l_login;
		private System.Windows.Forms.Label l_password;
		private System.Windows.Forms.TextBox tb_login;
		private System.Windows.Forms.TextBox tb_password;
		private System.Windows.Forms.Button b_ok;
		private System.Windows.Forms.Button b_cancel;

		private void InitializeComponent()
		{
			this.l_login = new System.Windows.Forms.Label();
			this.l_password = new System.Windows.Forms.Label();
			this.tb_login = new System.Windows.Forms.TextBox();
			this.tb_password = new System.Windows.Forms.TextBox();
			this.b_ok = new System.Windows.Forms.Button();
			this.b_cancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// l_login
			// 
			this.l_login.Location = new System.Drawing.Point(12, 15);
			this.l_login.AutoSize = true;
			this.l_login.Name = "l_login";
			this.l_login.Size = new System.Drawing.Size(70, 13);
			this.l_login.Text = "Login:";
			// 
			// l_password
			// 
			this.l_password.Location = new System.Drawing.Point(12, 44);
			this.l_password.AutoSize = true;
			this.l_password.Name = "l_password";
			this.l_password.Size = new System.Drawing.Size(70, 13);
			this.l_password.Text = "Password:";
			// 
			// tb_login
			// 
			this.tb_login.Location = new System.Drawing.Point(88, 12);
			this.tb_login.Name = "tb_login";
			this.tb_login.Size = new System.Drawing.Size(220, 20);
			this.tb_login.TabIndex = 0;
			// 
			// tb_password
			// 
			this.tb_password.Location = new System.Drawing.Point(88, 41);
			this.tb_password.Name = "tb_password";
			this.tb_password.Size = new System.Drawing.Size(220, 20);
			this.tb_password.TabIndex = 1;
			this.tb_password.UseSystemPasswordChar = true;
			// 
			// b_ok
			// 
			this.b_ok.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.b_ok.Location = new System.Drawing.Point(152, 74);
			this.b_ok.Name = "b_ok";
			this.b_ok.Size = new System.Drawing.Size(75, 23);
			this.b_ok.TabIndex = 2;
			this.b_ok.Text = "Sign In";
			// 
			// b_cancel
			// 
			this.b_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.b_cancel.Location = new System.Drawing.Point(233, 74);
			this.b_cancel.Name = "b_cancel";
			this.b_cancel.Size = new System.Drawing.Size(75, 23);
			this.b_cancel.TabIndex = 3;
			this.b_cancel.Text = "Cancel";
			// 
			// ConnectDialog
			// 
			this.AcceptButton = this.b_ok;
			this.CancelButton = this.b_cancel;
			this.ClientSize = new System.Drawing.Size(320, 108);
			this.Controls.Add(this.l_login);
			this.Controls.Add(this.l_password);
			this.Controls.Add(this.tb_login);
			this.Controls.Add(this.tb_password);
			this.Controls.Add(this.b_ok);
			this.Controls.Add(this.b_cancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ConnectDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Shown += new System.EventHandler(this.ConnectDialog_Shown);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
