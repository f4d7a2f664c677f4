using System;
using System.Windows.Forms;
using TalleLix.SDK;
using Wizard;

namespace WizardSynchAndSharing.FirstSynchSharing
{
    /// <summary>
    /// Wizard page where the user checks which synchronized folders to share, and whether all
    /// users get the same permissions or each user his own. The shared static tree is shown in
    /// sharing mode here and put back in synchronization mode on Back.
    /// </summary>
    public class Page2_BeforeSharing : WizardLargePage
    {
        private WizardPage _next;
        private WizardPage page4_SynchFolders;

        public Page2_BeforeSharing()
        {
            InitializeComponent();
        }

        protected override void BeforeActivate()
        {
            base.BeforeActivate();

            // The shared tree takes the placeholder's place, as on Page3.
            this.olFolderTree1 = StaticOlFolderTree.TreeView;
            this.olFolderTree1.Location = this.panel1.Location;
            this.olFolderTree1.Size = this.panel1.Size;
            this.olFolderTree1.TreeSize = this.olFolderTree1.Size;
            this.olFolderTree1.ShowCh_boxes = true;
            if (!this.Controls.Contains(olFolderTree1))
                this.Controls.Add(this.olFolderTree1);
            this.olFolderTree1.BringToFront();
            if (this.Controls.Contains(panel1))
                this.Controls.Remove(panel1);

            this.olFolderTree1.GoToSharing();
            this.EnableNext(true);
        }

        public override WizardPage NextPage
        {
            get { return _next; }
        }

        /// <summary>
        /// Checked folders get sharing on; with any, the users page comes next, otherwise the list
        /// of folders to synchronize.
        /// </summary>
        public override bool BeforeNext()
        {
            base.BeforeNext();
            if (olFolderTree1.SetSynchForChecked(false))
            {
                _next = new WizardSynchAndSharing.SubsequentSynchSharing.Custom.Page2_2SharedFld(rb_Custom.Checked);
            }
            else
            {
                if (page4_SynchFolders == null)
                    page4_SynchFolders = new WizardSynchAndSharing.SubsequentSynchSharing.Custom.Page4_SynchFolders();
                _next = page4_SynchFolders;
            }
            return true;
        }

        public override bool BeforeBack()
        {
            olFolderTree1.GoBackToSynchronization();
            return true;
        }

        protected override void OnClose()
        {
            base.OnClose();
            StaticOlFolderTree.ReleaseMapiFoldersInTree();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.RadioButton rb_Simple;
        private System.Windows.Forms.RadioButton rb_Custom;
        private OlFolderTree olFolderTree1;

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.rb_Simple = new System.Windows.Forms.RadioButton();
            this.rb_Custom = new System.Windows.Forms.RadioButton();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.label1.Location = new System.Drawing.Point(10, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(196, 20);
            this.label1.TabIndex = 12;
            this.label1.Text = "Folder Sharing - Step 1";
            // 
            // groupBox4
            // 
            this.groupBox4.Location = new System.Drawing.Point(-10, 34);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(540, 2);
            this.groupBox4.TabIndex = 19;
            this.groupBox4.TabStop = false;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(11, 39);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(453, 28);
            this.label3.TabIndex = 17;
            this.label3.Text = "Choose the synchronized folder(s) you wish to share:\r\n(Checked and disabled folders are already shared)";
            // 
            // panel1
            // 
            this.panel1.Location = new System.Drawing.Point(10, 70);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(477, 172);
            // 
            // rb_Simple
            // 
            this.rb_Simple.Checked = true;
            this.rb_Simple.Location = new System.Drawing.Point(14, 248);
            this.rb_Simple.Name = "rb_Simple";
            this.rb_Simple.Size = new System.Drawing.Size(474, 20);
            this.rb_Simple.TabIndex = 20;
            this.rb_Simple.TabStop = true;
            this.rb_Simple.Text = StaticOlFolderTree.SimplePermissions;
            // 
            // rb_Custom
            // 
            this.rb_Custom.Location = new System.Drawing.Point(14, 268);
            this.rb_Custom.Name = "rb_Custom";
            this.rb_Custom.Size = new System.Drawing.Size(500, 30);
            this.rb_Custom.TabIndex = 21;
            this.rb_Custom.Text = StaticOlFolderTree.CustomPermissions;
            // 
            // Page2_BeforeSharing
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.rb_Simple);
            this.Controls.Add(this.rb_Custom);
            this.Name = "Page2_BeforeSharing";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
