using System;
using System.Windows.Forms;
using TeamServer.Client.SDK;
using TeamServer.Interfaces;
using DomainAdminConsole.Properties;

namespace DomainAdminConsole.Dialogs
{

	/// <summary>
	/// Activates an application's licence for the service account from an order number
	/// (TSSession.RetrieveLicense); a refusal of the server is shown as the console shows one.
	/// </summary>
	public class ActivateLicenseDialog : System.Windows.Forms.Form
	{
		#region private fields

		private Guid appGuid;

		#endregion

		#region constructor

		public ActivateLicenseDialog(string appName, Guid appGuid)
		{
			InitializeComponent();
			this.appGuid = appGuid;
			this.Text = "Activate " + appName;
			l_order.Text = string.Format("Order number of the {0} license:", appName);
		}

		#endregion

		#region form events

		private void b_activate_Click(object sender, EventArgs e)
		{
			try
			{
				TSSession.RetrieveLicense(TSSession.CurrentSession.Administration.Name, tb_order.Text.Trim(), appGuid.ToString());
			}
			catch (ConnectionException cException)
			{
				MainForm.ReConnect(false, this, cException);
				return;
			}
			catch (LicenseVerificationFailedException ex)
			{
				MessageBox.Show(this, string.Format(ex.Message, "\r\n"), Resources.ERR_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			catch (Exception ex)
			{
				MessageBox.Show(this, ex.Message, Resources.ERR_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		#endregion

		#region components initialization

		private System.Windows.Forms.Label l_order;
		private System.Windows.Forms.TextBox tb_order;
		private System.Windows.Forms.Button b_activate;
		private System.Windows.Forms.Button b_cancel;

		private void InitializeComponent()
		{
			this.l_order = new System.Windows.Forms.Label();
			this.tb_order = new System.Windows.Forms.TextBox();
			this.b_activate = new System.Windows.Forms.Button();
			this.b_cancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// l_order
			// 
			this.l_order.Location = new System.Drawing.Point(12, 12);
			this.l_order.Name = "l_order";
			this.l_order.Size = new System.Drawing.Size(306, 13);
			this.l_order.Text = "";
			this.l_order.AutoSize = true;
			// 
			// tb_order
			// 
			this.tb_order.Location = new System.Drawing.Point(12, 34);
			this.tb_order.Name = "tb_order";
			this.tb_order.Size = new System.Drawing.Size(306, 20);
			this.tb_order.TabIndex = 0;
			// 
			// b_activate
			// 
			this.b_activate.Location = new System.Drawing.Point(162, 60);
			this.b_activate.Name = "b_activate";
			this.b_activate.Size = new System.Drawing.Size(75, 23);
			this.b_activate.TabIndex = 1;
			this.b_activate.Text = "Activate";
			this.b_activate.UseVisualStyleBackColor = true;
			this.b_activate.Click += new System.EventHandler(this.b_activate_Click);
			// 
			// b_cancel
			// 
			this.b_cancel.Location = new System.Drawing.Point(243, 60);
			this.b_cancel.Name = "b_cancel";
			this.b_cancel.Size = new System.Drawing.Size(75, 23);
			this.b_cancel.TabIndex = 2;
			this.b_cancel.Text = "Cancel";
			this.b_cancel.UseVisualStyleBackColor = true;
			this.b_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			// 
			// ActivateLicenseDialog
			// 
			this.AcceptButton = this.b_activate;
			this.CancelButton = this.b_cancel;
			this.ClientSize = new System.Drawing.Size(330, 92);
			this.Controls.Add(this.l_order);
			this.Controls.Add(this.tb_order);
			this.Controls.Add(this.b_activate);
			this.Controls.Add(this.b_cancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ActivateLicenseDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
