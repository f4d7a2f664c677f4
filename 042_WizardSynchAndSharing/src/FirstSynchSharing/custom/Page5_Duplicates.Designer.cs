namespace WizardSynchAndSharing.FirstSynchSharing.custom
{
    partial class Page5_Duplicates
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.lblResult1 = new System.Windows.Forms.Label();
            this.treeView = new System.Windows.Forms.TreeView();
            this.contextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.selectAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.unselectAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.skipAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.lblResult2 = new System.Windows.Forms.Label();
            this.duplicates_manager = new WizardSynchAndSharing.FirstSynchSharing.custom.DuplicatesManager(this.components);
            this.contextMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.label1.Location = new System.Drawing.Point(10, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(160, 20);
            this.label1.TabIndex = 12;
            this.label1.Text = "Folders to Initialize";
            // 
            // groupBox4
            // 
            this.groupBox4.Location = new System.Drawing.Point(-10, 34);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(420, 2);
            this.groupBox4.TabIndex = 19;
            this.groupBox4.TabStop = false;
            // 
            // lblResult1
            // 
            this.lblResult1.Location = new System.Drawing.Point(11, 42);
            this.lblResult1.Name = "lblResult1";
            this.lblResult1.Size = new System.Drawing.Size(380, 28);
            this.lblResult1.TabIndex = 0;
            this.lblResult1.Text = "Items of these folders that are already on the server are merged as duplicates.";
            // 
            // treeView
            // 
            this.treeView.CheckBoxes = true;
            this.treeView.ContextMenuStrip = this.contextMenu;
            this.treeView.Location = new System.Drawing.Point(14, 73);
            this.treeView.Name = "treeView";
            this.treeView.Size = new System.Drawing.Size(372, 160);
            this.treeView.TabIndex = 1;
            this.treeView.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.treeView_AfterCheck);
            // 
            // contextMenu
            // 
            this.contextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.selectAllToolStripMenuItem,
            this.unselectAllToolStripMenuItem,
            this.skipAllToolStripMenuItem});
            this.contextMenu.Name = "contextMenu";
            this.contextMenu.Size = new System.Drawing.Size(137, 70);
            // 
            // selectAllToolStripMenuItem
            // 
            this.selectAllToolStripMenuItem.Name = "selectAllToolStripMenuItem";
            this.selectAllToolStripMenuItem.Size = new System.Drawing.Size(136, 22);
            this.selectAllToolStripMenuItem.Text = "Select All";
            this.selectAllToolStripMenuItem.Click += new System.EventHandler(this.selectAllToolStripMenuItem_Click);
            // 
            // unselectAllToolStripMenuItem
            // 
            this.unselectAllToolStripMenuItem.Name = "unselectAllToolStripMenuItem";
            this.unselectAllToolStripMenuItem.Size = new System.Drawing.Size(136, 22);
            this.unselectAllToolStripMenuItem.Text = "Unselect All";
            this.unselectAllToolStripMenuItem.Click += new System.EventHandler(this.unselectAllToolStripMenuItem_Click);
            // 
            // skipAllToolStripMenuItem
            // 
            this.skipAllToolStripMenuItem.Name = "skipAllToolStripMenuItem";
            this.skipAllToolStripMenuItem.Size = new System.Drawing.Size(136, 22);
            this.skipAllToolStripMenuItem.Text = "Skip All";
            this.skipAllToolStripMenuItem.Click += new System.EventHandler(this.skipAllToolStripMenuItem_Click);
            // 
            // lblResult2
            // 
            this.lblResult2.Location = new System.Drawing.Point(11, 238);
            this.lblResult2.Name = "lblResult2";
            this.lblResult2.Size = new System.Drawing.Size(380, 30);
            this.lblResult2.TabIndex = 2;
            this.lblResult2.Text = "Check the folders to initialize now (right-click for Select All). Unchecked folders are skipped.";
            // 
            // Page5_Duplicates
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lblResult1);
            this.Controls.Add(this.treeView);
            this.Controls.Add(this.lblResult2);
            this.Name = "Page5_Duplicates";
            this.contextMenu.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Label lblResult1;
        private System.Windows.Forms.TreeView treeView;
        private System.Windows.Forms.ContextMenuStrip contextMenu;
        private System.Windows.Forms.ToolStripMenuItem selectAllToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem unselectAllToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem skipAllToolStripMenuItem;
        private System.Windows.Forms.Label lblResult2;
        private DuplicatesManager duplicates_manager;
    }
}
