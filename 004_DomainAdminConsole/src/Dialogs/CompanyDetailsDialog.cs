using System;
using System.Windows.Forms;
using TeamServer.Client.SDK;
using TeamServer.Interfaces;
using DomainAdminConsole.Properties;

namespace DomainAdminConsole.Dialogs
{

	/// <summary>
	/// The service account's company details (General) and its account settings (Settings); both are
	/// fields of the account item and are saved together.
	/// </summary>
	public class CompanyDetailsDialog : System.Windows.Forms.Form
	{
		public enum StartScreenEnum
		{
			General,
			Settings
		}

		#region private fields

		private TSCompany company;
		private TSAccountSettings settings;

		#endregion

		#region constructor

		public CompanyDetailsDialog()
			: this(StartScreenEnum.General) { }

		public CompanyDetailsDialog(StartScreenEnum startScreen)
		{
			InitializeComponent();
			company = TSSession.CurrentSession.Company;
			settings = TSSession.CurrentSession.AccountSettings;

			tb_domain.Text = TSSession.CurrentSession.Administration.Name;
			tb_company_name.Text = company.Name;
			EMail mail = company.EMails.GetDefault();
			tb_email.Text = mail == null ? "" : mail.EMailAddress;
			chb_allow_self_disable.Checked = settings.AllowSelfDisable;
			chb_size_restricted.Checked = settings.IsUserSizeRestricted;
			nud_size.Value = Math.Max(0, settings.UserSizeRestrict);

			tabControl1.SelectedTab = startScreen == StartScreenEnum.Settings ? tp_settings : tp_general;
		}

		#endregion

		#region form events

		private void b_ok_Click(object sender, EventArgs e)
		{
			string email = tb_email.Text.Trim();
			if (email.Length > 0 && !TSEMails.CheckEMail(email))
			{
				MessageBox.Show(this, "The e-mail address is not valid.", Resources.MSG_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			try
			{
				if (!company.Lock(true))
				{
					MessageBox.Show(this, "The service account is locked by another user.", Resources.MSG_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}
				try
				{
					company.Name = tb_company_name.Text.Trim();
					if (email.Length > 0)
						company.EMails.Set(0, email, company.Name, true);
					settings.AllowSelfDisable = chb_allow_self_disable.Checked;
					// The account sets a limit through UserSizeRestrict; IsUserSizeRestricted only clears it.
					if (chb_size_restricted.Checked)
						settings.UserSizeRestrict = (int)nud_size.Value;
					else
						settings.IsUserSizeRestricted = false;
					company.Save();
				}
				catch
				{
					company.RejectChanges();
					throw;
				}
				finally
				{
					company.Lock(false);
				}
			}
			catch (ConnectionException cException)
			{
				MainForm.ReConnect(false, this, cException);
				return;
			}
			catch (Exception ex)
			{
				MessageBox.Show(this, ex.Message, Resources.MSG_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		#endregion

		#region components initialization

		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tp_general;
		private System.Windows.Forms.TabPage tp_settings;
		private System.Windows.Forms.Label l_domain;
		private System.Windows.Forms.TextBox tb_domain;
		private System.Windows.Forms.Label l_company_name;
		private System.Windows.Forms.TextBox tb_company_name;
		private System.Windows.Forms.Label l_email;
		private System.Windows.Forms.TextBox tb_email;
		private System.Windows.Forms.CheckBox chb_allow_self_disable;
		private System.Windows.Forms.CheckBox chb_size_restricted;
		private System.Windows.Forms.Label l_size;
		private System.Windows.Forms.NumericUpDown nud_size;
		private System.Windows.Forms.Button b_ok;
		private System.Windows.Forms.Button b_cancel;

		private void InitializeComponent()
		{
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tp_general = new System.Windows.Forms.TabPage();
			this.tp_settings = new System.Windows.Forms.TabPage();
			this.l_domain = new System.Windows.Forms.Label();
			this.tb_domain = new System.Windows.Forms.TextBox();
			this.l_company_name = new System.Windows.Forms.Label();
			this.tb_company_name = new System.Windows.Forms.TextBox();
			this.l_email = new System.Windows.Forms.Label();
			this.tb_email = new System.Windows.Forms.TextBox();
			this.chb_allow_self_disable = new System.Windows.Forms.CheckBox();
			this.chb_size_restricted = new System.Windows.Forms.CheckBox();
			this.l_size = new System.Windows.Forms.Label();
			this.nud_size = new System.Windows.Forms.NumericUpDown();
			this.b_ok = new System.Windows.Forms.Button();
			this.b_cancel = new System.Windows.Forms.Button();
			this.tabControl1.SuspendLayout();
			this.tp_general.SuspendLayout();
			this.tp_settings.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabControl1
			// 
			this.tabControl1.Controls.Add(this.tp_general);
			this.tabControl1.Controls.Add(this.tp_settings);
			this.tabControl1.Location = new System.Drawing.Point(6, 6);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.Size = new System.Drawing.Size(348, 145);
			this.tabControl1.TabIndex = 0;
			// 
			// tp_general
			// 
			this.tp_general.Controls.Add(this.l_domain);
			this.tp_general.Controls.Add(this.tb_domain);
			this.tp_general.Controls.Add(this.l_company_name);
			this.tp_general.Controls.Add(this.tb_company_name);
			this.tp_general.Controls.Add(this.l_email);
			this.tp_general.Controls.Add(this.tb_email);
			this.tp_general.Name = "tp_general";
			this.tp_general.TabIndex = 1;
			this.tp_general.Text = "General";
			// 
			// tp_settings
			// 
			this.tp_settings.Controls.Add(this.chb_allow_self_disable);
			this.tp_settings.Controls.Add(this.chb_size_restricted);
			this.tp_settings.Controls.Add(this.l_size);
			this.tp_settings.Controls.Add(this.nud_size);
			this.tp_settings.Name = "tp_settings";
			this.tp_settings.TabIndex = 2;
			this.tp_settings.Text = "Settings";
			// 
			// l_domain
			// 
			this.l_domain.Location = new System.Drawing.Point(8, 12);
			this.l_domain.Name = "l_domain";
			this.l_domain.Size = new System.Drawing.Size(110, 13);
			this.l_domain.Text = "Service account:";
			this.l_domain.AutoSize = true;
			// 
			// tb_domain
			// 
			this.tb_domain.Location = new System.Drawing.Point(120, 9);
			this.tb_domain.Name = "tb_domain";
			this.tb_domain.Size = new System.Drawing.Size(210, 20);
			this.tb_domain.TabIndex = 3;
			this.tb_domain.ReadOnly = true;
			// 
			// l_company_name
			// 
			this.l_company_name.Location = new System.Drawing.Point(8, 38);
			this.l_company_name.Name = "l_company_name";
			this.l_company_name.Size = new System.Drawing.Size(110, 13);
			this.l_company_name.Text = "Company name:";
			this.l_company_name.AutoSize = true;
			// 
			// tb_company_name
			// 
			this.tb_company_name.Location = new System.Drawing.Point(120, 35);
			this.tb_company_name.Name = "tb_company_name";
			this.tb_company_name.Size = new System.Drawing.Size(210, 20);
			this.tb_company_name.TabIndex = 4;
			// 
			// l_email
			// 
			this.l_email.Location = new System.Drawing.Point(8, 64);
			this.l_email.Name = "l_email";
			this.l_email.Size = new System.Drawing.Size(110, 13);
			this.l_email.Text = "E-mail:";
			this.l_email.AutoSize = true;
			// 
			// tb_email
			// 
			this.tb_email.Location = new System.Drawing.Point(120, 61);
			this.tb_email.Name = "tb_email";
			this.tb_email.Size = new System.Drawing.Size(210, 20);
			this.tb_email.TabIndex = 5;
			// 
			// chb_allow_self_disable
			// 
			this.chb_allow_self_disable.Location = new System.Drawing.Point(8, 10);
			this.chb_allow_self_disable.Name = "chb_allow_self_disable";
			this.chb_allow_self_disable.Size = new System.Drawing.Size(320, 17);
			this.chb_allow_self_disable.TabIndex = 6;
			this.chb_allow_self_disable.Text = "Users may disable their own accounts";
			this.chb_allow_self_disable.UseVisualStyleBackColor = true;
			// 
			// chb_size_restricted
			// 
			this.chb_size_restricted.Location = new System.Drawing.Point(8, 34);
			this.chb_size_restricted.Name = "chb_size_restricted";
			this.chb_size_restricted.Size = new System.Drawing.Size(320, 17);
			this.chb_size_restricted.TabIndex = 7;
			this.chb_size_restricted.Text = "Restrict the size of each user's data";
			this.chb_size_restricted.UseVisualStyleBackColor = true;
			// 
			// l_size
			// 
			this.l_size.Location = new System.Drawing.Point(24, 60);
			this.l_size.Name = "l_size";
			this.l_size.Size = new System.Drawing.Size(90, 13);
			this.l_size.Text = "Size limit:";
			this.l_size.AutoSize = true;
			// 
			// nud_size
			// 
			this.nud_size.Location = new System.Drawing.Point(120, 57);
			this.nud_size.Name = "nud_size";
			this.nud_size.Size = new System.Drawing.Size(100, 20);
			this.nud_size.TabIndex = 8;
			this.nud_size.Maximum = new decimal(new int[] { int.MaxValue, 0, 0, 0 });
			// 
			// b_ok
			// 
			this.b_ok.Location = new System.Drawing.Point(198, 159);
			this.b_ok.Name = "b_ok";
			this.b_ok.Size = new System.Drawing.Size(75, 23);
			this.b_ok.TabIndex = 9;
			this.b_ok.Text = "OK";
			this.b_ok.UseVisualStyleBackColor = true;
			this.b_ok.Click += new System.EventHandler(this.b_ok_Click);
			// 
			// b_cancel
			// 
			this.b_cancel.Location = new System.Drawing.Point(279, 159);
			this.b_cancel.Name = "b_cancel";
			this.b_cancel.Size = new System.Drawing.Size(75, 23);
			this.b_cancel.TabIndex = 10;
			this.b_cancel.Text = "Cancel";
			this.b_cancel.UseVisualStyleBackColor = true;
			this.b_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			// 
			// CompanyDetailsDialog
			// 
			this.AcceptButton = this.b_ok;
			this.CancelButton = this.b_cancel;
			this.ClientSize = new System.Drawing.Size(360, 190);
			this.Controls.Add(this.tabControl1);
			this.Controls.Add(this.b_ok);
			this.Controls.Add(this.b_cancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CompanyDetailsDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Company Details";
			this.tabControl1.ResumeLayout(false);
			this.tp_general.ResumeLayout(false);
			this.tp_settings.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
