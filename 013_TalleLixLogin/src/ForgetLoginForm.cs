using System;
using System.Drawing;
using System.Windows.Forms;
using TeamServer.Interfaces;
using AccessControl;

namespace TalleLix.Login
{
	/// <summary>
	/// Dialog for a forgotten login: the server mails the logins of the users with the given e-mail
	/// address to that address (ACModule.SendLogin).
	/// </summary>
	public class ForgetLoginForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox c_tbEmail;
		private System.Windows.Forms.Button c_btn_Send;
		private System.Windows.Forms.Button c_btn_Cancel;

		public ForgetLoginForm()
		{
			InitializeComponent();
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.c_tbEmail = new System.Windows.Forms.TextBox();
			this.c_btn_Send = new System.Windows.Forms.Button();
			this.c_btn_Cancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(12, 9);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(316, 30);
			this.label1.TabIndex = 0;
			this.label1.Text = "Enter your e-mail address and click \"Send\": your login will be sent to it.";
			// 
			// c_tbEmail
			// 
			this.c_tbEmail.Location = new System.Drawing.Point(12, 42);
			this.c_tbEmail.Name = "c_tbEmail";
			this.c_tbEmail.Size = new System.Drawing.Size(316, 20);
			this.c_tbEmail.TabIndex = 1;
			// 
			// c_btn_Send
			// 
			this.c_btn_Send.Location = new System.Drawing.Point(172, 74);
			this.c_btn_Send.Name = "c_btn_Send";
			this.c_btn_Send.Size = new System.Drawing.Size(75, 23);
			this.c_btn_Send.TabIndex = 2;
			this.c_btn_Send.Text = "Send";
			this.c_btn_Send.Click += new System.EventHandler(this.c_btn_Send_Click);
			// 
			// c_btn_Cancel
			// 
			this.c_btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.c_btn_Cancel.Location = new System.Drawing.Point(253, 74);
			this.c_btn_Cancel.Name = "c_btn_Cancel";
			this.c_btn_Cancel.Size = new System.Drawing.Size(75, 23);
			this.c_btn_Cancel.TabIndex = 3;
			this.c_btn_Cancel.Text = "Cancel";
			// 
			// ForgetLoginForm
			// 
			this.AcceptButton = this.c_btn_Send;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.c_btn_Cancel;
			this.ClientSize = new System.Drawing.Size(340, 109);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.c_tbEmail);
			this.Controls.Add(this.c_btn_Send);
			this.Controls.Add(this.c_btn_Cancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ForgetLoginForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = resources.SUCCESS_CAPTION + " Send Login";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private void c_btn_Send_Click(object sender, System.EventArgs e)
		{
			Cursor = Cursors.WaitCursor;
			try
			{
				if (!ACModule.SendLogin(c_tbEmail.Text))
				{
					MessageBox.Show(this, resources.FLF_UNKNOWNEMAIL, resources.ERROR_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Hand);
					return;
				}
			}
			catch (ConnectionException)
			{
				MessageBox.Show(this, resources.ERR_LOGIN_SOCKET, resources.ERROR_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return;
			}
			catch (Exception ex)
			{
				MessageBox.Show(this, resources.ERR_LOGIN_OTHER + ex.Message, resources.ERROR_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return;
			}
			finally
			{
				Cursor = Cursors.Default;
			}
			MessageBox.Show(this, resources.FLF_LOGINSENT, resources.SUCCESS_CAPTION);
			DialogResult = DialogResult.OK;
		}
	}
}
