using System;
using System.Windows.Forms;
using TeamServer.Client.SDK;
using TeamServer.Interfaces;
using DomainAdminConsole.Properties;

namespace DomainAdminConsole.Dialogs
{

	/// <summary>
	/// Web access settings of the service account: how many days a web access link may stay valid
	/// (0: no limit).
	/// </summary>
	public class WebSettingsDialog : System.Windows.Forms.Form
	{
		#region private fields

		private TSAccountSettings settings;

		#endregion

		#region constructor

		public WebSettingsDialog()
		{
			InitializeComponent();
			settings = TSSession.CurrentSession.AccountSettings;
			nud_validity.Value = Math.Max(0, settings.ExternalLinkValidityLimit);
		}

		#endregion

		#region form events

		private void b_ok_Click(object sender, EventArgs e)
		{
			try
			{
				if (!settings.Lock(true))
				{
					MessageBox.Show(this, "The service account is locked by another user.", Resources.MSG_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}
				try
				{
					settings.ExternalLinkValidityLimit = (int)nud_validity.Value;
					settings.Save();
				}
				catch
				{
					settings.RejectChanges();
					throw;
				}
				finally
				{
					settings.Lock(false);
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

		private System.Windows.Forms.Label l_validity;
		private System.Windows.Forms.NumericUpDown nud_validity;
		private System.Windows.Forms.Button b_ok;
		private System.Windows.Forms.Button b_cancel;

		private void InitializeComponent()
		{
			this.l_validity = new System.Windows.Forms.Label();
			this.nud_validity = new System.Windows.Forms.NumericUpDown();
			this.b_ok = new System.Windows.Forms.Button();
			this.b_cancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// l_validity
			// 
			this.l_validity.Location = new System.Drawing.Point(12, 12);
			this.l_validity.Name = "l_validity";
			this.l_validity.Size = new System.Drawing.Size(300, 13);
			this.l_validity.Text = "Web access links valid for at most (days, 0 = no limit):";
			this.l_validity.AutoSize = true;
			// 
			// nud_validity
			// 
			this.nud_validity.Location = new System.Drawing.Point(12, 34);
			this.nud_validity.Name = "nud_validity";
			this.nud_validity.Size = new System.Drawing.Size(100, 20);
			this.nud_validity.TabIndex = 0;
			this.nud_validity.Maximum = new decimal(new int[] { 36500, 0, 0, 0 });
			// 
			// b_ok
			// 
			this.b_ok.Location = new System.Drawing.Point(162, 44);
			this.b_ok.Name = "b_ok";
			this.b_ok.Size = new System.Drawing.Size(75, 23);
			this.b_ok.TabIndex = 1;
			this.b_ok.Text = "OK";
			this.b_ok.UseVisualStyleBackColor = true;
			this.b_ok.Click += new System.EventHandler(this.b_ok_Click);
			// 
			// b_cancel
			// 
			this.b_cancel.Location = new System.Drawing.Point(243, 44);
			this.b_cancel.Name = "b_cancel";
			this.b_cancel.Size = new System.Drawing.Size(75, 23);
			this.b_cancel.TabIndex = 2;
			this.b_cancel.Text = "Cancel";
			this.b_cancel.UseVisualStyleBackColor = true;
			this.b_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			// 
			// WebSettingsDialog
			// 
			this.AcceptButton = this.b_ok;
			this.CancelButton = this.b_cancel;
			this.ClientSize = new System.Drawing.Size(330, 75);
			this.Controls.Add(this.l_validity);
			this.Controls.Add(this.nud_validity);
			this.Controls.Add(this.b_ok);
			this.Controls.Add(this.b_cancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "WebSettingsDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Web Settings";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
