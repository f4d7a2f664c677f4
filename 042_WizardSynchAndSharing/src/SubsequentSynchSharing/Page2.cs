using System;
using Wizard;

namespace WizardSynchAndSharing.SubsequentSynchSharing
{
    /// <summary>
    /// First page of the wizard when no folder is synchronized yet: tells what the wizard does and
    /// leads to the choice of folders (Page3).
    /// </summary>
    public class Page2 : WizardPage
    {
        protected System.Windows.Forms.Label label1;
        protected System.Windows.Forms.Label label2;
        private System.Windows.Forms.GroupBox groupBox4;
        private WizardPage page3;

        public Page2()
        {
            InitializeComponent();
            page3 = new WizardSynchAndSharing.FirstSynchSharing.custom.Page3();
        }

        protected override void BeforeActivate()
        {
            base.BeforeActivate();
            EnableNext(true);
        }

        public override WizardPage NextPage
        {
            get { return page3; }
        }

        /// <summary>
        /// Cancelling here releases the shared tree, as the other pages do.
        /// </summary>
        protected override void OnClose()
        {
            base.OnClose();
            StaticOlFolderTree.ReleaseMapiFoldersInTree();
        }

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
            this.label1.Size = new System.Drawing.Size(300, 20);
            this.label1.TabIndex = 0;
            this.label1.Text = StaticOlFolderTree.WizardName;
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
            this.label2.Size = new System.Drawing.Size(370, 120);
            this.label2.TabIndex = 2;
            this.label2.Text = "This wizard helps you choose the Outlook folders to synchronize with the server, " +
                "set filters for their first synchronization and share them with other users.\r\n\r\n" +
                "Click \"Next >\" to continue.";
            // 
            // Page2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label2);
            this.Name = "Page2";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
