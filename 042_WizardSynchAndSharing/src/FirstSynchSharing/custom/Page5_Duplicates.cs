/*
 * Wizard page that lists the folders reported by duplicates_manager and lets the user check which
 * of them to process. Each activation rebuilds the list. Checking nodes or using the context menu
 * switches the Next button caption between "Next >" and "Close", depending on whether anything is
 * chosen. BeforeNext gathers the checked entries into a new Page_Save, which NextPage then
 * returns.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using TalleLix.SDK;
using TeamServer.Client.SDK;
using TeamServer.Client.OutlookItems;
using TeamServer.Interfaces;
using System.Runtime.Remoting.Messaging;
using TalleLix.Common;
using TreeNodeTag = TalleLix.SDK.OlFolderTree.TreeNodeTag;

namespace WizardSynchAndSharing.FirstSynchSharing.custom
{
    public partial class Page5_Duplicates : Wizard.WizardPage
    {
        /// <summary>
        /// Replaced in BeforeNext by a page built from the checked folders; until then NextPage
        /// returns the instance made in the constructor.
        /// </summary>
        Page_Save page_Save;

        List<TreeNodeTag> tags;

        public Page5_Duplicates()
        {
            InitializeComponent();
            page_Save = new Page_Save();
        }

        protected override void BeforeActivate()
        {
            base.BeforeActivate();
            EnableNext(true);

            treeView.Nodes.Clear();
            tags = duplicates_manager.DuplicateFolders;

            foreach (TreeNodeTag tag in tags)
            {
                // Each node is keyed by folder ID and shows the folder name followed by its path
                // in parentheses, with no space between them.
                TreeNode node = new TreeNode();
                node.Name = tag.folderInfo.ID.ToString();
                node.Tag = tag;
                node.Text = ((TSFolder)tag.folderInfo).Name + "(" + ((TSFolder)tag.folderInfo).FolderPath + ")";
                treeView.Nodes.Add(node);                
            }

            // The explanatory labels are shown only when there is at least one entry; with none,
            // the button reads "Next >".
            if (tags.Count > 0)
            {
                lblResult1.Visible = true;
                lblResult2.Visible = true;
            }
            else
            {
                lblResult1.Visible = false;
                lblResult2.Visible = false;
                NextName("&Next >");
            }

        }
        public override Wizard.WizardPage NextPage
        {
            get
            {
                return page_Save;
            }
        }
        public override bool BeforeNext()
        {
            // Only root nodes are examined, which matches BeforeActivate adding every entry at the
            // root.
            List<TreeNodeTag> tagsForSynch = new List<TreeNodeTag>();
            foreach (TreeNode node in treeView.Nodes)
            {
                if (node.Checked)
                    tagsForSynch.Add((TreeNodeTag)node.Tag);
            }
            page_Save.DoCreateForm = new Page_Save.doaction(CreateUserPassw);
            // NextPage returns this field, so the wizard moves to the new page carrying the
            // checked folders; an empty list is passed on as is, so that page does not fall back
            // to the tree's folders.
            page_Save = new Page_Save(tagsForSynch);
            return true;
        }
        void CreateUserPassw()
        {
        }

        private void selectAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            foreach (TreeNode node in treeView.Nodes)
            {
                node.Checked = true;
            }
            NextName("&Next >");
            EnableNext(true);
       
        }

        private void unselectAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            foreach (TreeNode node in treeView.Nodes)
            {
                node.Checked = false;
            }
            NextName("&Close");
            EnableNext(true);
        }

        private void skipAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Skipping leaves the check states untouched and only changes the caption to Close.
            NextName("&Close");
            EnableNext(true);
        }

        private void treeView_AfterCheck(object sender, TreeViewEventArgs e)
        {
            // Recounts the checked root nodes after every check change: one or more gives "Next
            // >", none gives "Close".
            int checkedNodesCount = 0;
            foreach (TreeNode node in treeView.Nodes)
            {
                if(node.Checked)
                    checkedNodesCount++;
            }
            if (checkedNodesCount > 0)
                NextName("&Next >");
            else
                NextName("&Close");
        }

        protected override void OnClosed()
        {
            // Any exception from the base close handling is caught and dropped here.
            try
            {
                base.OnClosed();
            }
            catch { }
        }
    }
}
