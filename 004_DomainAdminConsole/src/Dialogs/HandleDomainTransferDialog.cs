using System;
using System.Windows.Forms;

namespace DomainAdminConsole.Dialogs
{

	/// <summary>
	/// Asks what to do with a pending transfer to this service account: Accept (Yes), Decline (No) or
	/// decide later (Cancel).
	/// </summary>
	public class HandleDomainTransferDialog : System.Windows.Forms.Form
	{
		#region constructor

		public HandleDomainTransferDialog(DomainTransferClass.DomainTransferItemClass transfer)
		{
			InitializeComponent();
			if (transfer.TransferType == DomainTransferClass.TransferTypesEnum.Account)
				l_transfer.Text = string.Format("The service account {0} asks to be transferred to your service account.", transfer.AccountName);
			else
				l_transfer.Text = string.Format("The user {0} {1} of the service account {2} asks to be transferred to your service account.",
					transfer.UserFirstName, transfer.UserLastName, transfer.AccountName);
		}

		#endregion

		#region components initialization

		private System.Windows.Forms.Label l_transfer;
		private System.Windows.Forms.Button b_accept;
		private System.Windows.Forms.Button b_decline;
		private System.Windows.Forms.Button b_later;

		private void InitializeComponent()
		{
			this.l_transfer = new System.Windows.Forms.Label();
			this.b_accept = new System.Windows.Forms.Button();
			this.b_decline = new System.Windows.Forms.Button();
			this.b_later = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// l_transfer
			// 
			this.l_transfer.Location = new System.Drawing.Point(12, 12);
			this.l_transfer.Name = "l_transfer";
			this.l_transfer.Size = new System.Drawing.Size(336, 40);
			this.l_transfer.Text = "";
			// 
			// b_accept
			// 
			this.b_accept.Location = new System.Drawing.Point(111, 59);
			this.b_accept.Name = "b_accept";
			this.b_accept.Size = new System.Drawing.Size(75, 23);
			this.b_accept.TabIndex = 0;
			this.b_accept.Text = "Accept";
			this.b_accept.UseVisualStyleBackColor = true;
			this.b_accept.DialogResult = System.Windows.Forms.DialogResult.Yes;
			// 
			// b_decline
			// 
			this.b_decline.Location = new System.Drawing.Point(192, 59);
			this.b_decline.Name = "b_decline";
			this.b_decline.Size = new System.Drawing.Size(75, 23);
			this.b_decline.TabIndex = 1;
			this.b_decline.Text = "Decline";
			this.b_decline.UseVisualStyleBackColor = true;
			this.b_decline.DialogResult = System.Windows.Forms.DialogResult.No;
			// 
			// b_later
			// 
			this.b_later.Location = new System.Drawing.Point(273, 59);
			this.b_later.Name = "b_later";
			this.b_later.Size = new System.Drawing.Size(75, 23);
			this.b_later.TabIndex = 2;
			this.b_later.Text = "Later";
			this.b_later.UseVisualStyleBackColor = true;
			this.b_later.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			// 
			// HandleDomainTransferDialog
			// 
			this.CancelButton = this.b_later;
			this.ClientSize = new System.Drawing.Size(360, 90);
			this.Controls.Add(this.l_transfer);
			this.Controls.Add(this.b_accept);
			this.Controls.Add(this.b_decline);
			this.Controls.Add(this.b_later);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "HandleDomainTransferDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Service Account Transfer";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
