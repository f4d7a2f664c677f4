using System;
using System.Drawing;
using System.Windows.Forms;
using System.DirectoryServices;

using TeamServer.Client.ActiveDirectory;
using Exception = System.Exception;

namespace DomainAdminShared.Dialogs
{
    /// <summary>
    /// Shown when a domain cannot be reached: the user may give another domain name, with a user
    /// name and password if the directory needs them, and connect again. OK is returned only after
    /// the domain answered; Domain is then its entry, otherwise null.
    /// </summary>
    public class DomainConnectFailedDialog : Form
    {
        private DirectoryEntry domain = null;

        private System.Windows.Forms.Label l_message;
        private System.Windows.Forms.Label l_domain;
        private System.Windows.Forms.TextBox tb_domain;
        private System.Windows.Forms.Label l_user;
        private System.Windows.Forms.TextBox tb_user;
        private System.Windows.Forms.Label l_password;
        private System.Windows.Forms.TextBox tb_password;
        private System.Windows.Forms.Button b_connect;
        private System.Windows.Forms.Button b_cancel;

        public DomainConnectFailedDialog(string domainName)
        {
            InitializeComponent();
            l_message.Text = String.Format("Unable to connect to domain \"{0}\".\r\nCheck the domain name or give an account that may read it, then connect again.", domainName);
            tb_domain.Text = domainName;
        }

        public string DomainName
        {
            get { return tb_domain.Text.Trim(); }
        }

        public DirectoryEntry Domain
        {
            get { return domain; }
        }

        private void b_connect_Click(object sender, EventArgs e)
        {
            DirectoryEntry entry = null;
            try
            {
                if (tb_user.Text.Trim().Length > 0)
                    entry = TSActiveDirectory.GetDomain(DomainName, tb_user.Text.Trim(), tb_password.Text);
                else
                    entry = TSActiveDirectory.GetDomain(DomainName);
                // The entry binds lazily; reading its children makes the connection here.
                entry.Children.GetEnumerator().MoveNext();
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, "Unable to connect to domain.\r\n\r\n" + ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            domain = entry;
            this.DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.l_message = new System.Windows.Forms.Label();
            this.l_domain = new System.Windows.Forms.Label();
            this.tb_domain = new System.Windows.Forms.TextBox();
            this.l_user = new System.Windows.Forms.Label();
            this.tb_user = new System.Windows.Forms.TextBox();
            this.l_password = new System.Windows.Forms.Label();
            this.tb_password = new System.Windows.Forms.TextBox();
            this.b_connect = new System.Windows.Forms.Button();
            this.b_cancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // l_message
            // 
            this.l_message.Location = new System.Drawing.Point(12, 9);
            this.l_message.Name = "l_message";
            this.l_message.Size = new System.Drawing.Size(340, 42);
            this.l_message.TabIndex = 0;
            // 
            // l_domain
            // 
            this.l_domain.AutoSize = true;
            this.l_domain.Location = new System.Drawing.Point(12, 61);
            this.l_domain.Name = "l_domain";
            this.l_domain.TabIndex = 1;
            this.l_domain.Text = "Domain:";
            // 
            // tb_domain
            // 
            this.tb_domain.Location = new System.Drawing.Point(100, 58);
            this.tb_domain.Name = "tb_domain";
            this.tb_domain.Size = new System.Drawing.Size(252, 20);
            this.tb_domain.TabIndex = 2;
            // 
            // l_user
            // 
            this.l_user.AutoSize = true;
            this.l_user.Location = new System.Drawing.Point(12, 87);
            this.l_user.Name = "l_user";
            this.l_user.TabIndex = 3;
            this.l_user.Text = "User name:";
            // 
            // tb_user
            // 
            this.tb_user.Location = new System.Drawing.Point(100, 84);
            this.tb_user.Name = "tb_user";
            this.tb_user.Size = new System.Drawing.Size(252, 20);
            this.tb_user.TabIndex = 4;
            // 
            // l_password
            // 
            this.l_password.AutoSize = true;
            this.l_password.Location = new System.Drawing.Point(12, 113);
            this.l_password.Name = "l_password";
            this.l_password.TabIndex = 5;
            this.l_password.Text = "Password:";
            // 
            // tb_password
            // 
            this.tb_password.Location = new System.Drawing.Point(100, 110);
            this.tb_password.Name = "tb_password";
            this.tb_password.Size = new System.Drawing.Size(252, 20);
            this.tb_password.TabIndex = 6;
            this.tb_password.UseSystemPasswordChar = true;
            // 
            // b_connect
            // 
            this.b_connect.Location = new System.Drawing.Point(196, 142);
            this.b_connect.Name = "b_connect";
            this.b_connect.Size = new System.Drawing.Size(75, 23);
            this.b_connect.TabIndex = 7;
            this.b_connect.Text = "&Connect";
            this.b_connect.Click += new System.EventHandler(this.b_connect_Click);
            // 
            // b_cancel
            // 
            this.b_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.b_cancel.Location = new System.Drawing.Point(277, 142);
            this.b_cancel.Name = "b_cancel";
            this.b_cancel.Size = new System.Drawing.Size(75, 23);
            this.b_cancel.TabIndex = 8;
            this.b_cancel.Text = "Cancel";
            // 
            // DomainConnectFailedDialog
            // 
            this.AcceptButton = this.b_connect;
            this.CancelButton = this.b_cancel;
            this.ClientSize = new System.Drawing.Size(364, 177);
            this.Controls.Add(this.b_cancel);
            this.Controls.Add(this.b_connect);
            this.Controls.Add(this.tb_password);
            this.Controls.Add(this.l_password);
            this.Controls.Add(this.tb_user);
            this.Controls.Add(this.l_user);
            this.Controls.Add(this.tb_domain);
            this.Controls.Add(this.l_domain);
            this.Controls.Add(this.l_message);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DomainConnectFailedDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Connect to Domain";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
