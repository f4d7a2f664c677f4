using System;
using System.Windows.Forms;

using TalleLix.Common;

namespace OutShareAddin
{
	/// <summary>
	/// Asked before synchronizing when no private folder is set for synchronization. OK: open the
	/// synchronization settings; Ignore: synchronize anyway; Cancel: do nothing. "Do not show again"
	/// sets DontNotifyNotConfiguredSynch, after which the question is no longer asked.
	/// </summary>
	public class NoConfiguredFolders : Form
	{
		private Label lblMessage;
		private CheckBox chkDontShow;
		private Button btnConfigure;
		private Button btnSynchronize;
		private Button btnCancel;

		public NoConfiguredFolders()
		{
			InitializeComponent();
			this.Text = Resources.PRODUCT_NAME;
		}

		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			if (chkDontShow.Checked)
			{
				CommonFunctions.SetRegistryKeyValue("DontNotifyNotConfiguredSynch", "1");
			}
			base.OnFormClosed(e);
		}

		private void InitializeComponent()
		{
			this.lblMessage = new Label();
			this.chkDontShow = new CheckBox();
			this.btnConfigure = new Button();
			this.btnSynchronize = new Button();
			this.btnCancel = new Button();
			this.SuspendLayout();
			//
			// lblMessage
			//
			this.lblMessage.Location = new System.Drawing.Point(12, 12);
			this.lblMessage.Name = "lblMessage";
			this.lblMessage.Size = new System.Drawing.Size(360, 48);
			this.lblMessage.Text = "No folders are set up for synchronization. Choose the folders to synchronize, or synchronize anyway.";
			//
			// chkDontShow
			//
			this.chkDontShow.Location = new System.Drawing.Point(12, 66);
			this.chkDontShow.Name = "chkDontShow";
			this.chkDontShow.Size = new System.Drawing.Size(360, 20);
			this.chkDontShow.Text = "Do not show this message again";
			//
			// btnConfigure
			//
			this.btnConfigure.DialogResult = DialogResult.OK;
			this.btnConfigure.Location = new System.Drawing.Point(12, 96);
			this.btnConfigure.Name = "btnConfigure";
			this.btnConfigure.Size = new System.Drawing.Size(114, 24);
			this.btnConfigure.Text = "Choose folders...";
			//
			// btnSynchronize
			//
			this.btnSynchronize.DialogResult = DialogResult.Ignore;
			this.btnSynchronize.Location = new System.Drawing.Point(135, 96);
			this.btnSynchronize.Name = "btnSynchronize";
			this.btnSynchronize.Size = new System.Drawing.Size(114, 24);
			this.btnSynchronize.Text = "Synchronize";
			//
			// btnCancel
			//
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(258, 96);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(114, 24);
			this.btnCancel.Text = "Cancel";
			//
			// NoConfiguredFolders
			//
			this.AcceptButton = this.btnConfigure;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(384, 132);
			this.Controls.Add(this.lblMessage);
			this.Controls.Add(this.chkDontShow);
			this.Controls.Add(this.btnConfigure);
			this.Controls.Add(this.btnSynchronize);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "NoConfiguredFolders";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.ResumeLayout(false);
		}
	}
}
