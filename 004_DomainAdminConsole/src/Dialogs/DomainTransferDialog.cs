using System;
using System.Windows.Forms;
using TeamServer.Client.SDK;
using TeamServer.Interfaces;
using DomainAdminConsole.Properties;

namespace DomainAdminConsole.Dialogs
{

	/// <summary>
	/// Service account transfers: invites a user of another service account (by e-mail) to move to
	/// this one, or asks for this service account to be moved to another one.
	/// </summary>
	public class DomainTransferDialog : System.Windows.Forms.Form
	{
		#region constructor

		public DomainTransferDialog()
		{
			InitializeComponent();
		}

		#endregion

		#region form events

		private void b_invite_Click(object sender, EventArgs e)
		{
			string email = tb_email.Text.Trim();
			if (!TSEMails.CheckEMail(email))
			{
				MessageBox.Show(this, "The e-mail address is not valid.", Resources.MSG_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			try
			{
				MainForm.MailerAdapter.SendMail_InviteUser4Transfer(email);
				MessageBox.Show(this, string.Format("The invitation was sent to {0}.", email), Resources.MSG_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			catch (ConnectionException cException)
			{
				MainForm.ReConnect(false, this, cException);
			}
			catch (Exception ex)
			{
				MessageBox.Show(this, ex.Message, Resources.ERR_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void b_request_Click(object sender, EventArgs e)
		{
			try
			{
				new DomainTransferClass().RequestAccountTransfer(tb_target.Text.Trim());
				MessageBox.Show(this, string.Format("The transfer to {0} was requested.", tb_target.Text.Trim()), Resources.MSG_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			catch (ConnectionException cException)
			{
				MainForm.ReConnect(false, this, cException);
			}
			catch (Exception ex)
			{
				MessageBox.Show(this, ex.Message, Resources.ERR_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		#endregion

		#region components initialization

		private System.Windows.Forms.Label l_email;
		private System.Windows.Forms.TextBox tb_email;
		private System.Windows.Forms.Button b_invite;
		private System.Windows.Forms.Label l_target;
		private System.Windows.Forms.TextBox tb_target;
		private System.Windows.Forms.Button b_request;
		private System.Windows.Forms.Button b_close;

		private void InitializeComponent()
		{
			this.l_email = new System.Windows.Forms.Label();
			this.tb_email = new System.Windows.Forms.TextBox();
			this.b_invite = new System.Windows.Forms.Button();
			this.l_target = new System.Windows.Forms.Label();
			this.tb_target = new System.Windows.Forms.TextBox();
			this.b_request = new System.Windows.Forms.Button();
			this.b_close = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// l_email
			// 
			this.l_email.Location = new System.Drawing.Point(12, 12);
			this.l_email.Name = "l_email";
			this.l_email.Size = new System.Drawing.Size(336, 13);
			this.l_email.Text = "Invite the user with the e-mail address:";
			this.l_email.AutoSize = true;
			// 
			// tb_email
			// 
			this.tb_email.Location = new System.Drawing.Point(12, 30);
			this.tb_email.Name = "tb_email";
			this.tb_email.Size = new System.Drawing.Size(255, 20);
			this.tb_email.TabIndex = 0;
			// 
			// b_invite
			// 
			this.b_invite.Location = new System.Drawing.Point(273, 28);
			this.b_invite.Name = "b_invite";
			this.b_invite.Size = new System.Drawing.Size(75, 23);
			this.b_invite.TabIndex = 1;
			this.b_invite.Text = "Invite";
			this.b_invite.UseVisualStyleBackColor = true;
			this.b_invite.Click += new System.EventHandler(this.b_invite_Click);
			// 
			// l_target
			// 
			this.l_target.Location = new System.Drawing.Point(12, 64);
			this.l_target.Name = "l_target";
			this.l_target.Size = new System.Drawing.Size(336, 13);
			this.l_target.Text = "Transfer this service account to the service account:";
			this.l_target.AutoSize = true;
			// 
			// tb_target
			// 
			this.tb_target.Location = new System.Drawing.Point(12, 82);
			this.tb_target.Name = "tb_target";
			this.tb_target.Size = new System.Drawing.Size(255, 20);
			this.tb_target.TabIndex = 2;
			// 
			// b_request
			// 
			this.b_request.Location = new System.Drawing.Point(273, 80);
			this.b_request.Name = "b_request";
			this.b_request.Size = new System.Drawing.Size(75, 23);
			this.b_request.TabIndex = 3;
			this.b_request.Text = "Request";
			this.b_request.UseVisualStyleBackColor = true;
			this.b_request.Click += new System.EventHandler(this.b_request_Click);
			// 
			// b_close
			// 
			this.b_close.Location = new System.Drawing.Point(273, 119);
			this.b_close.Name = "b_close";
			this.b_close.Size = new System.Drawing.Size(75, 23);
			this.b_close.TabIndex = 4;
			this.b_close.Text = "Close";
			this.b_close.UseVisualStyleBackColor = true;
			this.b_close.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			// 
			// DomainTransferDialog
			// 
			this.CancelButton = this.b_close;
			this.ClientSize = new System.Drawing.Size(360, 150);
			this.Controls.Add(this.l_email);
			this.Controls.Add(this.tb_email);
			this.Controls.Add(this.b_invite);
			this.Controls.Add(this.l_target);
			this.Controls.Add(this.tb_target);
			this.Controls.Add(this.b_request);
			this.Controls.Add(this.b_close);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DomainTransferDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Service Account Transfer";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
