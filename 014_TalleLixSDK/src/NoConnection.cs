using System;
using System.Windows.Forms;
using TalleLix.Common;
using TalleLix.Login;

namespace TalleLix.SDK
{
	/// <summary>
	/// Shown when a change needs the server while the session is offline: Connect turns the online
	/// mode on and connects through the login dialog; Cancel stays offline. The caller reads the
	/// session's connection state afterwards.
	/// </summary>
	public class NoConnection : Form
	{
		private Label labelMessage;
		private Button buttonConnect;
		private Button buttonCancel;

		public NoConnection()
		{
			InitializeComponent();
		}

		public static bool createForm(Form parent)
		{
			using (NoConnection dlg = new NoConnection())
			{
				return dlg.ShowDialog(parent) == DialogResult.OK;
			}
		}

		private void buttonConnect_Click(object sender, EventArgs e)
		{
			OutShareSettings.ConnectionMode = true;
			if (LoginForm.EnsureConnection())
			{
				DialogResult = DialogResult.OK;
				Close();
			}
			else
				MessageBox.Show(this, resources.IDD_ERR_SOCKETEXCEPTION, resources.IDD_WRN_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}

		private void InitializeComponent()
		{
			this.labelMessage = new System.Windows.Forms.Label();
			this.buttonConnect = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			this.labelMessage.Location = new System.Drawing.Point(12, 12);
			this.labelMessage.Name = "labelMessage";
			this.labelMessage.Size = new System.Drawing.Size(300, 45);
			this.labelMessage.Text = "You are not connected to the server. This change needs a connection. Connect now?";
			this.buttonConnect.Location = new System.Drawing.Point(156, 65);
			this.buttonConnect.Name = "buttonConnect";
			this.buttonConnect.Size = new System.Drawing.Size(75, 23);
			this.buttonConnect.Text = "Connect";
			this.buttonConnect.Click += new System.EventHandler(this.buttonConnect_Click);
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(237, 65);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.Text = "Cancel";
			this.AcceptButton = this.buttonConnect;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(324, 100);
			this.Controls.Add(this.labelMessage);
			this.Controls.Add(this.buttonConnect);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "NoConnection";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "No Connection";
			this.ResumeLayout(false);
		}
	}
}
