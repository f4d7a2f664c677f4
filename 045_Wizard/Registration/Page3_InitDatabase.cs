using System;
using TalleLix.Init;
using TeamServer.Client.SDK;
using Wizard;

namespace SynchronizerApp.Registration
{
    /// <summary>
    /// Last page of the account wizard: copies the signed-in user's folders from the server into
    /// the local database and makes the OutShare store in Outlook (TalleLix.Init). Finish is
    /// enabled only when that succeeded.
    /// </summary>
    public class Page3_InitDatabase : WizardPage
    {
        public Page3_InitDatabase()
        {
            InitializeComponent();
        }

        protected override void BeforeActivate()
        {
            base.BeforeActivate();
            NextName("&Finish");
            // The login ran in the login dialog's worker; this thread joins its session here.
            TSSession.CurrentSession.AttachThreadToSession();
            bool initialized = Init.InitializeDatabase(TSSession.CurrentSession);
            c_lblGeneral.Text = initialized
                ? "Your account is set up. Click \"Finish\" to start the Synchronizer."
                : "The local database could not be initialized. Click \"Cancel\" and start the Synchronizer again.";
            EnableNext(initialized);
        }

        public override bool IsLastPage
        {
            get { return true; }
        }

        /// <summary>
        /// The login is done; the wizard does not go back to it.
        /// </summary>
        public override bool BeforeBack()
        {
            return false;
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Label c_lblGeneral;

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.c_lblGeneral = new System.Windows.Forms.Label();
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
            this.label1.Text = "Local Database";
            // 
            // groupBox4
            // 
            this.groupBox4.Location = new System.Drawing.Point(-10, 34);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(420, 2);
            this.groupBox4.TabIndex = 1;
            this.groupBox4.TabStop = false;
            // 
            // c_lblGeneral
            // 
            this.c_lblGeneral.Location = new System.Drawing.Point(14, 50);
            this.c_lblGeneral.Name = "c_lblGeneral";
            this.c_lblGeneral.Size = new System.Drawing.Size(370, 60);
            this.c_lblGeneral.TabIndex = 2;
            this.c_lblGeneral.Text = "Please wait while database is initializing...";
            // 
            // Page3_InitDatabase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.c_lblGeneral);
            this.Name = "Page3_InitDatabase";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
