using System;
using System.Windows.Forms;
using TeamServer.Utils;

namespace SetWebAcc
{

	/// <summary>
	/// Sends a web access link by e-mail: a new message with the link, addressed to the given
	/// recipients, in the default mail program (StaticFunctions.MailTo).
	/// </summary>
	public class SendURL : System.Windows.Forms.Form
	{
		#region constructor

		public SendURL(string url)
		{
			InitializeComponent();
			tb_url.Text = url;
		}

		#endregion

		#region form events

		private void b_send_Click(object sender, EventArgs e)
		{
			StaticFunctions.MailTo(tb_to.Text.Trim() + "?subject=" + Uri.EscapeDataString("Web access link") + "&body=" + Uri.EscapeDataString(tb_url.Text));
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		#endregion

		#region components initialization

		private System.Windows.Forms.Label l_to;
		private System.Windows.Forms.TextBox tb_to;
		private System.Windows.Forms.Label l_url;
		private System.Windows.Forms.TextBox tb_url;
		private System.Windows.Forms.Button b_send;
		private System.Windows.Forms.Button b_cancel;

		private void InitializeComponent()
		{
			this.l_to = new System.Windows.Forms.Label();
			this.tb_to = new System.Windows.Forms.TextBox();
			this.l_url = new System.Windows.Forms.Label();
			this.tb_url = new System.Windows.Forms.TextBox();
			this.b_send = new System.Windows.Forms.Button();
			this.b_cancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// l_to
			// 
			this.l_to.Location = new System.Drawing.Point(12, 15);
			this.l_to.Name = "l_to";
			this.l_to.Size = new System.Drawing.Size(60, 13);
			this.l_to.Text = "To:";
			this.l_to.AutoSize = true;
			// 
			// tb_to
			// 
			this.tb_to.Location = new System.Drawing.Point(78, 12);
			this.tb_to.Name = "tb_to";
			this.tb_to.Size = new System.Drawing.Size(270, 20);
			this.tb_to.TabIndex = 0;
			// 
			// l_url
			// 
			this.l_url.Location = new System.Drawing.Point(12, 41);
			this.l_url.Name = "l_url";
			this.l_url.Size = new System.Drawing.Size(60, 13);
			this.l_url.Text = "Link:";
			this.l_url.AutoSize = true;
			// 
			// tb_url
			// 
			this.tb_url.Location = new System.Drawing.Point(78, 38);
			this.tb_url.Name = "tb_url";
			this.tb_url.Size = new System.Drawing.Size(270, 20);
			this.tb_url.TabIndex = 1;
			this.tb_url.ReadOnly = true;
			// 
			// b_send
			// 
			this.b_send.Location = new System.Drawing.Point(192, 69);
			this.b_send.Name = "b_send";
			this.b_send.Size = new System.Drawing.Size(75, 23);
			this.b_send.TabIndex = 2;
			this.b_send.Text = "Send";
			this.b_send.UseVisualStyleBackColor = true;
			this.b_send.Click += new System.EventHandler(this.b_send_Click);
			// 
			// b_cancel
			// 
			this.b_cancel.Location = new System.Drawing.Point(273, 69);
			this.b_cancel.Name = "b_cancel";
			this.b_cancel.Size = new System.Drawing.Size(75, 23);
			this.b_cancel.TabIndex = 3;
			this.b_cancel.Text = "Cancel";
			this.b_cancel.UseVisualStyleBackColor = true;
			this.b_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			// 
			// SendURL
			// 
			this.AcceptButton = this.b_send;
			this.CancelButton = this.b_cancel;
			this.ClientSize = new System.Drawing.Size(360, 100);
			this.Controls.Add(this.l_to);
			this.Controls.Add(this.tb_to);
			this.Controls.Add(this.l_url);
			this.Controls.Add(this.tb_url);
			this.Controls.Add(this.b_send);
			this.Controls.Add(this.b_cancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SendURL";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Send Link";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
