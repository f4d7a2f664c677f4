using System;
using System.Windows.Forms;
using AccessControl;
using TalleLix.Common;
using TalleLix.Login;
using Wizard;

namespace SynchronizerApp.Registration
{
    /// <summary>
    /// Account wizard page that registers a new account on the server (AccessControl.Account) and
    /// then signs in with it through the login dialog.
    /// </summary>
    public class Page2_SignUp : WizardPage
    {
        private WizardPage _next;

        public Page2_SignUp(WizardPage next)
        {
            InitializeComponent();
            _next = next;
        }

        protected override void BeforeActivate()
        {
            base.BeforeActivate();
            EnableNext(true);
        }

        public override WizardPage NextPage
        {
            get { return _next; }
        }

        /// <summary>
        /// The account's setters check the values (the first failure stays in ErrorCode); the
        /// service domain is made from the company or the user's names.
        /// </summary>
        public override bool BeforeNext()
        {
            base.BeforeNext();
            Account account = new Account();
            account.FName = tb_FName.Text;
            account.LName = tb_LName.Text;
            account.Email = tb_Email.Text;
            account.CompanyName = tb_Company.Text;
            account.DomainName = account.GenerateDomainName(tb_Company.Text, tb_FName.Text, tb_LName.Text);
            account.OwnLogin = tb_Login.Text;
            account.Password = tb_Password.Text;
            account.Answer = tb_Answer.Text;
            account.IsTrial = true;
            if (!string.IsNullOrEmpty(account.ErrorCode))
            {
                MessageBox.Show(this, account.ErrorCode, OutShareSettings.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            try
            {
                if (!account.IsDomainNameUnique() || !account.Save())
                {
                    MessageBox.Show(this, "The account could not be registered.", OutShareSettings.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, OutShareSettings.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            if (LoginForm.ConnectFirst(ParentForm) != DialogResult.OK)
                return false;
            loginSuccess = true;
            return true;
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.TextBox tb_FName;
        private System.Windows.Forms.TextBox tb_LName;
        private System.Windows.Forms.TextBox tb_Email;
        private System.Windows.Forms.TextBox tb_Company;
        private System.Windows.Forms.TextBox tb_Login;
        private System.Windows.Forms.TextBox tb_Password;
        private System.Windows.Forms.TextBox tb_Answer;

        private TextBox AddField(string name, string caption, int row)
        {
            Label label = new Label();
            label.Location = new System.Drawing.Point(14, 48 + row * 27);
            label.Size = new System.Drawing.Size(150, 20);
            label.Text = caption;
            TextBox textBox = new TextBox();
            textBox.Location = new System.Drawing.Point(170, 45 + row * 27);
            textBox.Name = name;
            textBox.Size = new System.Drawing.Size(210, 20);
            textBox.TabIndex = row + 2;
            this.Controls.Add(label);
            this.Controls.Add(textBox);
            return textBox;
        }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.label1.Location = new System.Drawing.Point(10, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(200, 20);
            this.label1.TabIndex = 0;
            this.label1.Text = "New Account";
            // 
            // groupBox4
            // 
            this.groupBox4.Location = new System.Drawing.Point(-10, 34);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(420, 2);
            this.groupBox4.TabIndex = 1;
            this.groupBox4.TabStop = false;
            // 
            // fields
            // 
            this.tb_FName = AddField("tb_FName", "First name:", 0);
            this.tb_LName = AddField("tb_LName", "Last name:", 1);
            this.tb_Email = AddField("tb_Email", "E-mail:", 2);
            this.tb_Company = AddField("tb_Company", "Company (optional):", 3);
            this.tb_Login = AddField("tb_Login", "Login (letters, digits):", 4);
            this.tb_Password = AddField("tb_Password", "Password (5-15):", 5);
            this.tb_Password.PasswordChar = '*';
            this.tb_Answer = AddField("tb_Answer", "Secret answer:", 6);
            // 
            // Page2_SignUp
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.label1);
            this.Name = "Page2_SignUp";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
