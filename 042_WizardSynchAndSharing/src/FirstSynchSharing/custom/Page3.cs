/*
 * Wizard page where the user picks Outlook folders to synchronize in a shared folder tree and can
 * give one folder a custom filter before moving on. Each activation re-hosts the static tree from
 * StaticOlFolderTree in the area laid out by panel1. BeforeNext then chooses the next step from
 * the tree's checked state: either the first-synch filters page or the duplicates page. Unchecking
 * a node clears that folder's custom filter flag, while the Advanced button sets it. Closing the
 * page releases the MAPI folders held by the shared tree.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using TalleLix.SDK;
using TeamServer.Client.SDK;
using TeamServer.Logger;
using TeamServer.Client.OutlookItems;
using TalleLix.Common;
using TeamServer.Interfaces;
using TalleLix.Login;
using TeamServer.Configuration;
using Wizard;
using System.Runtime.Remoting.Messaging;
using TreeNodeTag = TalleLix.SDK.OlFolderTree.TreeNodeTag;

namespace WizardSynchAndSharing.FirstSynchSharing.custom
{
    public partial class Page3 : WizardLargePage
    {        
        Wizard.WizardPage page_FirstSynchFilters;
        /// <summary>
        /// Target returned by NextPage; it stays null until BeforeNext has run.
        /// </summary>
        Wizard.WizardPage _next;
        /// <summary>
        /// Created the first time BeforeNext needs it and reused afterwards, so the duplicates page
        /// keeps its state between visits.
        /// </summary>
        Page5_Duplicates duplicates;

        public Page3()
        {
            InitializeComponent();
            page_FirstSynchFilters = new SubsequentSynchSharing.PageFirstSynchFilters();
        }

        protected override void BeforeActivate()
        {
            base.BeforeActivate();
           
            //Remove previous tree
            this.Controls.Remove(olFolderTree1);
            
            // Drops any other OlFolderTree left on the page so only one tree is hosted after
            // re-activation.
            foreach (Control ctrl in this.Controls)
            {
                if (ctrl is OlFolderTree)
                    this.Controls.Remove(ctrl);
            }

            // The tree is built once and shared between pages; only when it is first created are
            // its checked nodes marked for synchronization.
            if (StaticOlFolderTree.TreeView == null)
            {
                StaticOlFolderTree.InitializeTree(); 
                StaticOlFolderTree.TreeView.SetSynchForChecked(true);
            }
            this.olFolderTree1 = null;
            this.olFolderTree1 = StaticOlFolderTree.TreeView;            
            
            // panel1 only reserves the tree's place in the designer layout; the tree copies its
            // bounds and the panel is removed below.
            this.olFolderTree1.Location = this.panel1.Location;
            this.olFolderTree1.Name = "olFolderTree1";
            this.olFolderTree1.ShowCh_boxes = true;
            this.olFolderTree1.Size = this.panel1.Size;
            this.olFolderTree1.TreeSize = this.olFolderTree1.Size;            
            this.olFolderTree1.TabIndex = 17;
            this.olFolderTree1.BringToFront();
            
            // Unsubscribing before subscribing keeps a single subscription from this page, even
            // though this code runs on every activation.
            this.olFolderTree1.NodeChecked -= new TreeViewEventHandler(olFolderTree1_NodeChecked);
            this.olFolderTree1.NodeChecked += new TreeViewEventHandler(olFolderTree1_NodeChecked);
            
            if(!this.Controls.Contains(olFolderTree1))
                this.Controls.Add(this.olFolderTree1);
            if (this.Controls.Contains(panel1))
                this.Controls.Remove(panel1);

            // Next is enabled whether or not any folder is checked.
            this.EnableNext(true);
            
        }

        #region Wizard pages

        public override Wizard.WizardPage NextPage
        {
            get { return _next; }
        }
        public override bool IsLastPage
        {
            get { return false; }
        }
        public override bool BeforeNext()
        {
            base.BeforeNext();
            
            // The boolean result of SetSynchForChecked picks the next page: true leads to the
            // first-synch filters page, false to the duplicates page.
            if (olFolderTree1.SetSynchForChecked(true, false))
            {
                _next = page_FirstSynchFilters;
            }
            else
            {
                if (duplicates == null)
                    duplicates = new Page5_Duplicates();
                _next = duplicates;
            }

           return true;
        }

        void olFolderTree1_NodeChecked(object sender, TreeViewEventArgs e)
        {
            // Only unchecking is handled: the folder's custom filter flag is switched off, so
            // checking it again does not bring the filter back unless Advanced is used.
            if (!e.Node.Checked)
            {
                ((TreeNodeTag)e.Node.Tag).folderInfo.SynchFilterOn = false;
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {
                OlFolder folder = this.olFolderTree1.CurrentlySelectedFolder();
                if (folder == null)
                {
                    MessageBox.Show(ParentForm, "Please select a folder.", ParentForm.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                
                SynchFilters f = new SynchFilters(folder);
                // Cancelling leaves the folder's filter and its check state as they were.
                if (f.ShowDialog() == DialogResult.Cancel)
                    return;
                
                folder.SynchFilter = f.olFilter;
                folder.SynchFilterOn = true;
                // Checking the node also selects the folder; NodeChecked ignores checks, so the
                // filter flag set above stays on.
                this.olFolderTree1.CurrentlySelectedNode().Checked = true;
        }

        protected override void OnClose()
        {
            base.OnClose();
            // Releases the MAPI folders held by the shared tree when the page closes.
            StaticOlFolderTree.ReleaseMapiFoldersInTree();
        }
        #endregion
    }

}
