using System;
using System.Windows.Forms;
using TalleLix.Common;
using TeamServer.Client.SDK;
using TeamServer.Logger;
using Resources = TalleLix.SDK.Properties.Resources;

namespace TalleLix.SDK.Activation
{
	/// <summary>
	/// Activates the Synchronizer's licence: the order number goes to the server, which retrieves
	/// the licence for the account (the domain, when one is given) or for the signed-in user.
	/// The server's answer is shown as it is; nothing is activated here without it.
	/// </summary>
	public class ActivateForm : Form
	{
		private string domainName;
		private Label labelOrder;
		private TextBox textBoxOrder;
		private Button buttonActivate;
		private Button buttonCancel;

		public ActivateForm()
		{
			InitializeComponent();
		}

		public ActivateForm(string domainName)
			: this()
		{
			this.domainName = domainName;
		}

		private void buttonActivate_Click(object sender, EventArgs e)
		{
			string orderID = textBoxOrder.Text.Trim();
			if (orderID.Length == 0)
			{
				MessageBox.Show(this, Resources.ERR_NOACTIVATIONCODES, Resources.ACTIVATION_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			try
			{
				Cursor = Cursors.WaitCursor;
				if (string.IsNullOrEmpty(domainName))
					TSSession.RetrieveLicense(orderID, OutShareSettings.SynchronizerGuid.ToString());
				else
					TSSession.RetrieveLicense(domainName, orderID, OutShareSettings.SynchronizerGuid.ToString());
				Cursor = Cursors.Default;
				MessageBox.Show(this, Resources.OK_SYNCHRONIZER_ACTIVATION, Resources.ACTIVATION_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Information);
				DialogResult = DialogResult.OK;
				Close();
			}
			catch (Exception x)
			{
				Cursor = Cursors.Default;
				TSLogger.LogError("TalleLix.SDK.Activation::ActivateForm::buttonActivate_Click", x);
				MessageBox.Show(this, Resources.ERR_ACTIVATION_SYNCHR + "\r\n" + x.Message, Resources.ACTIVATION_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void InitializeComponent()
		{
			this.labelOrder = new System.Windows.Forms.Label();
			this.textBoxOrder = new System.Windows.Forms.TextBox();
			this.buttonActivate = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			this.labelOrder.AutoSize = true;
			this.labelOrder.Location = new System.Drawing.Point(12, 15);
			this.labelOrder.Name = "labelOrder";
			this.labelOrder.Text = "Licence order number:";
			this.textBoxOrder.Location = new System.Drawing.Point(15, 35);
			this.textBoxOrder.Name = "textBoxOrder";
			this.textBoxOrder.Size = new System.Drawing.Size(280, 20);
			this.buttonActivate.Location = new System.Drawing.Point(139, 70);
			this.buttonActivate.Name = "buttonActivate";
			this.buttonActivate.Size = new System.Drawing.Size(75, 23);
			this.buttonActivate.Text = "Activate";
			this.buttonActivate.Click += new System.EventHandler(this.buttonActivate_Click);
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(220, 70);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.Text = "Cancel";
			this.AcceptButton = this.buttonActivate;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(307, 105);
			this.Controls.Add(this.labelOrder);
			this.Controls.Add(this.textBoxOrder);
			this.Controls.Add(this.buttonActivate);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ActivateForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = Resources.ACTIVATION_CAPTION;
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
