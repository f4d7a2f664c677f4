using System;
using System.Windows.Forms;
using TalleLix.Login;
using Wizard;

namespace SynchronizerApp.Registration
{
    /// <summary>
    /// First page of the account wizard the Synchronizer runs when it has no account: sign in with
    /// the account (the login dialog, TalleLix.Login's ConnectFirst). After a successful sign-in
    /// the local database is initialized (Page3_InitDatabase). The Synchronizer advances this page
    /// in code before it shows the wizard, and shows the wizard only when loginSuccess is set.
    /// </summary>
    public class Page1 : WizardPage
    {
        private WizardPage _next;
        private WizardPage page_InitDatabase;

        public Page1()
        {
            InitializeComponent();
            page_InitDatabase = new Page3_InitDatabase();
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

        public override bool BeforeNext()
        {
            base.BeforeNext();
            // A cancelled or failed login keeps this page.
            if (LoginForm.ConnectFirst(ParentForm) != DialogResult.OK)
                return false;
            loginSuccess = true;
            _next = page_InitDatabase;
            return true;
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.GroupBox groupBox4;

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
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
            this.label1.Text = "Your Account";
            // 
            // groupBox4
            // 
            this.groupBox4.Location = new System.Drawing.Point(-10, 34);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(420, 2);
            this.groupBox4.TabIndex = 1;
            this.groupBox4.TabStop = false;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(14, 50);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(370, 45);
            this.label2.TabIndex = 2;
            this.label2.Text = "The Synchronizer works with your account on the server. Sign in with your account.";
            // 
            // Page1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label2);
            this.Name = "Page1";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
