using System;
using Wizard;

namespace WizardSynchAndSharing.SubsequentSynchSharing.Custom
{
    /// <summary>
    /// Wizard page listing the folders about to be synchronized and/or shared; Next saves them.
    /// </summary>
    public class Page4_SynchFolders : WizardPage
    {
        private WizardPage _next;

        public Page4_SynchFolders()
        {
            InitializeComponent();
        }

        protected override void BeforeActivate()
        {
            base.BeforeActivate();
            selectedFolders1.ListViewSize = selectedFolders1.Size;
            selectedFolders1.FillListView(StaticOlFolderTree.TreeView.ReturnNode(0));
            EnableNext(true);
        }

        public override WizardPage NextPage
        {
            get { return _next; }
        }

        public override bool BeforeNext()
        {
            base.BeforeNext();
            _next = new Page_Save(selectedFolders1.ListViewSelectedFolders);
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
        private SelectedFolders selectedFolders1;

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.selectedFolders1 = new WizardSynchAndSharing.SelectedFolders();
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
            this.label1.Text = "Selected Folders";
            // 
            // groupBox4
            // 
            this.groupBox4.Location = new System.Drawing.Point(-10, 34);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(420, 2);
            this.groupBox4.TabIndex = 19;
            this.groupBox4.TabStop = false;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(11, 42);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(380, 28);
            this.label3.TabIndex = 17;
            this.label3.Text = "The following folders will be set up. Click \"Next >\" to save the settings.";
            // 
            // selectedFolders1
            // 
            this.selectedFolders1.Location = new System.Drawing.Point(14, 73);
            this.selectedFolders1.Name = "selectedFolders1";
            this.selectedFolders1.Size = new System.Drawing.Size(372, 190);
            this.selectedFolders1.TabIndex = 18;
            // 
            // Page4_SynchFolders
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.selectedFolders1);
            this.Name = "Page4_SynchFolders";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
