/*
 * A WinForms user control that shows the mail store's folder hierarchy as a check-box tree and
 * turns the user's checks into synchronization and sharing settings on OlFolder objects. FillTree
 * starts a worker thread that marshals FillTreeNodes onto the UI thread. FillTreeNodes records the
 * default folders' IDs, then AddNode walks the MAPI folders recursively, asking SetFolderType for
 * each folder's type, icon and flags and marking folders found in the server's folder table. Each
 * node's Tag holds a boxed TreeNodeTag whose OlFolder is created lazily by
 * CreateOlFolderInNodeTag, which most tree walks call first. SynchMode, switched by
 * GoBackToSynchronization and GoToSharing, decides which nodes the check and select handlers
 * allow; SetSynchForChecked, SaveOlFolders and ReleaseMapiFolders then apply, persist and free the
 * folders. Static helpers open the category, address book and contact dialogs.
 */
using TalleLix.Common;
using TalleLix.Images;
using OutShare.OlItems.Common;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Globalization;
using System.Reflection;
using System.Threading;
using System.Diagnostics;
using TeamServer.Client.SDK;
using TeamServer.Logger;
using TeamServer.Utils;
using OutlookProvider;
using Exception = System.Exception;
using OlFolder = TeamServer.Client.OutlookItems.OlFolder;
using OlFolderAdapter = TeamServer.Client.OutlookItems.OlFolderAdapter;

namespace TalleLix.SDK
{
    public  class OlFolderTree : UserControl
    {
        #region variables and properties
        private const bool _calendar = true;
        private const bool _contacts = true;
        private const bool _deletedItems = false;
        private const bool _drafts = true;
        private const bool _mailfolder = true;
        private const bool _inbox = true;
        private const bool _journal = false;
        private const bool _junk = false;
        private const bool _notes = false;
        private const bool _outbox = false;
        private const bool _searchfolders = false;
        private const bool _sentItems = true;
        private const bool _tasks = true;


        /// <summary>
        /// Which default folder of each type starts out marked as default. For a full license
        /// FillTreeNodes copies these into _defaultFolders, SetFolderType puts the value into
        /// isDefault for the matching folder, and CheckDefaultFolders checks nodes whose isDefault
        /// is set.
        /// </summary>
        private const bool default_calendar = true;
        private const bool default_contacts = true;
        private const bool default_deletedItems = false;
        private const bool default_drafts = true;
        private const bool default_mailfolder = false;
        private const bool default_inbox = true;
        private const bool default_journal = false;
        private const bool default_junk = false;
        private const bool default_notes = false;
        private const bool default_outbox = false;
        private const bool default_searchfolders = false;
        private const bool default_sentItems = true;
        private const bool default_tasks = true;


        /// <summary>
        /// Used instead of the default_ set when AboutForm.IsTrial is true. Every value equals its
        /// default_ counterpart, so both licenses mark Calendar, Contacts, Drafts, Inbox, Sent
        /// Items and Tasks.
        /// </summary>
        private const bool defaultTrial_calendar = true;
        private const bool defaultTrial_contacts = true;
        private const bool defaultTrial_deletedItems = false;
        private const bool defaultTrial_drafts = true;
        private const bool defaultTrial_mailfolder = false;
        private const bool defaultTrial_inbox = true;
        private const bool defaultTrial_journal = false;
        private const bool defaultTrial_junk = false;
        private const bool defaultTrial_notes = false;
        private const bool defaultTrial_outbox = false;
        private const bool defaultTrial_searchfolders = false;
        private const bool defaultTrial_sentItems = true;
        private const bool defaultTrial_tasks = true;

        
        /// <summary>
        /// A folder is identified by its entry ID and store ID together; SetFolderType treats a
        /// folder as a default one only when both strings equal the stored pair.
        /// </summary>
        private struct ID
        {
            public string entryID;
            public string storeID;
        }
        /// <summary>
        /// Per-type copy of the default_ or defaultTrial_ constants, chosen by FillTreeNodes from
        /// the license state and read by SetFolderType.
        /// </summary>
        private struct DefaultFolders
        {
            public bool Calendar;
            public bool Contacts;
            public bool Journal;
            public bool DeletedItems;
            public bool Drafts;
            public bool Inbox;
            public bool Junk;
            public bool Sent;
            public bool Outbox;
            public bool Notes;
            public bool Tasks;
        }
        /// <summary>
        /// ID pairs of the store's default folders. FillTreeNodes fills them before AddNode runs,
        /// so SetFolderType can recognise each default folder as it is met.
        /// </summary>
        private struct DefaultOlFolders
        {
            public ID Calendar;
            public ID Contacts;
            public ID Journal;
            public ID DeletedItems;
            public ID Drafts;
            public ID Inbox;
            public ID Junk;
            public ID Sent;
            public ID Outbox;
            public ID Notes;
            public ID Tasks;
        }
        private static Process[] pr = Process.GetProcessesByName("OUTLOOK");
        /// <summary>
        /// State kept in each node's Tag. Because it is a struct, casting Tag yields a copy.
        /// Changing a field therefore needs a copy, the change and a reassignment of Tag, while
        /// changes made through folderInfo reach the shared OlFolder object directly.
        /// </summary>
        public struct TreeNodeTag
        {
            /// <summary>
            /// Created lazily by CreateOlFolderInNodeTag and null until then, except on the root
            /// node, which FillTreeNodes sets before boxing.
            /// </summary>
            public OlFolder folderInfo;
            /// <summary>
            /// Set by SetFolderType from the folder's item type; BeforeCheck and BeforeSelect
            /// refuse nodes without it.
            /// </summary>
            public bool isSynchronizable;
            /// <summary>
            /// Set on a parent by SetFolderType when one of its children is of the same type
            /// family; CheckDefaultFolders descends only into parents with this flag.
            /// </summary>
            public bool hasChildrenForSynchronization;
            public bool hasChildrenForSharing;
            public bool isDefault;
            /// <summary>
            /// True when the folder's entry ID is found in the server's folder table. Such nodes
            /// start checked and bold and cannot be checked again in synchronization mode.
            /// </summary>
            public bool alreadySynchronized;
            /// <summary>
            /// True when that table row also has SharingOn. The node's icon is then 13 positions
            /// further in the image list.
            /// </summary>
            public bool alreadyShared;
            public OlFolderType folderType;
            /// <summary>
            /// The MAPI folder behind the node; ReleaseMapiFoldersRecursive releases it.
            /// </summary>
            public MAPIFolder mapiFolder;
        };
        /// <summary>
        /// Tag template for the root node only; FillTreeNodes fills its folderInfo and then boxes
        /// it into the root's Tag.
        /// </summary>
        TreeNodeTag treeNodeTag;

        /// <summary>
        /// First node AddNode found in the server table; FillTreeNodes selects it when no
        /// remembered node exists.
        /// </summary>
        TreeNode firstSyncronized = null;
        /// <summary>
        /// Node whose folder entry ID equaled LastWorkingNodeEntryID during AddNode, or the node
        /// that was selected when the control was disposed.
        /// </summary>
        TreeNode lastWorkingWith = null;
        /// <summary>
        /// Static, so the remembered entry ID is shared by every instance and is still there when a
        /// new control is filled.
        /// </summary>
        private static string lastWorkingWithID = null;

        DefaultFolders _defaultFolders = new DefaultFolders();
        /// <summary>
        /// Worker started by FillTree; its only job is to marshal FillTreeNodes back to the UI
        /// thread.
        /// </summary>
        public Thread fillTreeThread=null;
        /// <summary>
        /// Default folder IDs. FillTreeNodes writes them through this.fld because a local variable
        /// there has the same name.
        /// </summary>
        DefaultOlFolders fld = new DefaultOlFolders();
        /// <summary>
        /// Static lock object shared by all instances; it guards only the start of the fill thread
        /// in FillTree.
        /// </summary>
        private static object thisTreeViewObject = new object();

        /// <summary>
        /// Handler instances are kept in fields so the same delegates can be removed and added
        /// again. They stay null until FillTreeNodes creates them, and adding or removing a null
        /// handler has no effect.
        /// </summary>
        private TreeViewCancelEventHandler BeforeSelect;
        private TreeViewEventHandler AfterSelect;
        private TreeViewCancelEventHandler BeforeCheck;
        private TreeViewEventHandler AfterCheck;
        private TreeNodeMouseClickEventHandler NodeClick;
        /// <summary>
        /// Incremented once for every folder node AddNode creates; FillTreeNodes does not reset it.
        /// </summary>
        public int NodeCount;
        /// <summary>
        /// Filled by the SetSame4 methods with the OlFolder objects that received settings, in the
        /// same order as nodes_list.
        /// </summary>
        public ArrayList folders_list;
        /// <summary>
        /// Nodes matching folders_list; ChangeFoldersArrayView uses them to repaint.
        /// </summary>
        private ArrayList nodes_list;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Shared image lists. The icon indexes from SetFolderType, GetOLIcon and ChangeFolderView
        /// are positions in these lists.
        /// </summary>
        public static System.Windows.Forms.ImageList olImages
        {
            get
            {
                return TalleLix.Images.ImageList.olImages;
            }
        }
        public static System.Windows.Forms.ImageList olImages32
        {
            get
            {
                return TalleLix.Images.ImageList.olImages32;
            }
        }
        /// <summary>
        /// Progress window handle returned by ShowProgressBar; AddNode steps it once per folder.
        /// </summary>
        Common.Progress.ProgressEvents progressEvents;
        #endregion
        #region events 
        /// <summary>
        /// Raised from AfterSelect with the newly selected OlFolder as sender, not the control.
        /// </summary>
        public event System.EventHandler NodeSelected;
        /// <summary>
        /// Raised from BeforeSelect once the node has passed the mode checks. Its sender is the
        /// folder of the node that is still selected, because the selection has not moved yet.
        /// </summary>
        public event System.EventHandler BeforeNodeSelected;
        /// <summary>
        /// Relays the tree's AfterCheck with the tree view as sender.
        /// </summary>
        public event System.Windows.Forms.TreeViewEventHandler NodeChecked;
        
        
        #endregion
        #region public public properties 
        /// <summary>
        /// Write-only. With check boxes on, FillTreeNodes leaves the initial selection unset.
        /// </summary>
        public bool ShowCh_boxes
        {
            set
            {
                this.treeView1.CheckBoxes = value;
            }
        }
        public Size TreeSize
        {
            set
            {
                this.treeView1.Size = value;
            }
        }
        #endregion
        #region public methods
        /// <summary>
        /// Adds or removes the BeforeCheck and AfterCheck handlers. Adding first removes them, so
        /// repeated calls with true never subscribe twice. Callers turn them off around bulk
        /// Checked changes so the handlers neither cancel nor react to those changes.
        /// </summary>
        public void SignUpOnCheckEvents(bool sign)
        {
            if (sign)
            {
                SignUpOnCheckEvents(false);
                this.treeView1.BeforeCheck += this.BeforeCheck;
                this.treeView1.AfterCheck += this.AfterCheck;
            }
            else
            {
                this.treeView1.BeforeCheck -= this.BeforeCheck;
                this.treeView1.AfterCheck -= this.AfterCheck;
            }
        }
        bool inWizard = false;
        /// <summary>
        /// Checks the default folders among the root's direct children and marks already
        /// synchronized folders at every depth. Only direct children can be checked through
        /// isDefault; deeper levels are checked only through alreadySynchronized.
        /// </summary>
        public void CheckDefaultFolders()
        {
            // Turns on wizard mode, which makes BeforeSelect apply the SynchMode rules instead of
            // only the synchronizable test.
            this.inWizard = true;
            // Events are off while Checked is set, since BeforeCheck would cancel checks on
            // already synchronized nodes in synchronization mode.
            SignUpOnCheckEvents(false);
            // An empty tree, for example after a failed fill, is left as it is.
            if ((this.treeView1.Nodes.Count > 0))
            {
                foreach (TreeNode nd in this.treeView1.Nodes[0].Nodes)
                {
                    if (((TreeNodeTag)nd.Tag).isSynchronizable)
                    {
                        if (((TreeNodeTag)nd.Tag).isDefault)
                        {
                            nd.Checked = true;
                            // Always true here because inWizard was just set. A Drafts folder with
                            // isDefault therefore ends up unchecked even though default_drafts is
                            // true.
                            if ((this.inWizard))
                            {
                                if ((((TreeNodeTag)nd.Tag).folderType == OlFolderType.olDrafts))
                                {
                                    nd.Checked = false;
                                }
                            }
                        }
                        // Already synchronized folders stay checked but are drawn gray.
                        if (((TreeNodeTag)nd.Tag).alreadySynchronized)
                        {
                            nd.Checked = true;
                            nd.ForeColor = SystemColors.GrayText;
                            nd.BackColor = this.treeView1.BackColor;
                        }
                    }
                    // The walk descends only into parents that SetFolderType flagged as having
                    // same-family children.
                    if (((TreeNodeTag)nd.Tag).hasChildrenForSynchronization)
                    {
                        checkDefaultFldChildren(nd, ((TreeNodeTag)nd.Tag).folderType);
                    }
                }
            }
            SignUpOnCheckEvents(true);
        }
        /// <summary>
        /// Walks every descendant depth first. The type argument is passed along at each level but
        /// never read.
        /// </summary>
        private void checkDefaultFldChildren(TreeNode node, OlFolderType type)
        {
            foreach (TreeNode nd in node.Nodes)
            {
                if (((TreeNodeTag)nd.Tag).alreadySynchronized)
                {
                    nd.ForeColor = SystemColors.GrayText;
                    nd.BackColor = this.treeView1.BackColor;
                    nd.Checked = true;
                }
                checkDefaultFldChildren(nd, type);
            }
        }
        /// <summary>
        /// Restores the synchronization view. Each node's check mirrors its folder's
        /// SynchronizationOn, nodes that cannot change are grayed, and SynchMode switches back so
        /// BeforeCheck uses the synchronization rules. Requires a filled tree, since Nodes[0] is
        /// read.
        /// </summary>
        public void GoBackToSynchronization()
        {
            SignUpOnCheckEvents(false);
            foreach (TreeNode nd in this.treeView1.Nodes[0].Nodes)
            {
                // The OlFolder must exist first because SynchronizationOn is read from it.
                CreateOlFolderInNodeTag(nd);
                nd.ForeColor = SystemColors.ControlText;
                // Example: a folder synchronized earlier in this session is black and checked,
                // while one found in the server table is checked and gray.
                if (((TreeNodeTag)nd.Tag).folderInfo.SynchronizationOn)
                {
                    nd.Checked = true;
                    if (((TreeNodeTag)nd.Tag).alreadySynchronized)
                    {
                        nd.ForeColor = SystemColors.GrayText;
                        nd.BackColor = this.treeView1.BackColor;
                    }
                    else
                        nd.ForeColor = SystemColors.ControlText;
                }
                else
                {
                    nd.Checked = false;
                    // Unchecked nodes are grayed only when their type cannot be synchronized at
                    // all.
                    if (!((TreeNodeTag)nd.Tag).isSynchronizable)
                    {
                        nd.ForeColor = SystemColors.GrayText;
                        nd.BackColor = this.treeView1.BackColor;
                    }
                    else
                        nd.ForeColor = SystemColors.ControlText;
                }
                // Nodes without children end the walk here.
                if (nd.Nodes.Count > 0)
                {
                    GoBackToSynchronizationChildren(nd);
                }
            }
            SynchMode = true;
            SignUpOnCheckEvents(true);
        }
        /// <summary>
        /// Applies the same rules as the top-level loop in GoBackToSynchronization to every deeper
        /// level. Unlike that loop, it does not reset ForeColor before deciding.
        /// </summary>
        private void GoBackToSynchronizationChildren(TreeNode node)
        {
            foreach (TreeNode nd in node.Nodes)
            {
                CreateOlFolderInNodeTag(nd);
                if (((TreeNodeTag)nd.Tag).folderInfo.SynchronizationOn)
                {
                    nd.Checked = true;
                    if (((TreeNodeTag)nd.Tag).alreadySynchronized)
                    {
                        nd.ForeColor = SystemColors.GrayText;
                        nd.BackColor = this.treeView1.BackColor;
                    }
                    else
                        nd.ForeColor = SystemColors.ControlText;
                }
                else
                {
                    nd.Checked = false;
                    if (!((TreeNodeTag)nd.Tag).isSynchronizable)
                    {
                        nd.ForeColor = SystemColors.GrayText;
                        nd.BackColor = this.treeView1.BackColor;
                    }
                    else
                        nd.ForeColor = SystemColors.ControlText;
                }
                if (nd.Nodes.Count > 0)
                {
                    GoBackToSynchronizationChildren(nd);
                }
            }
        }
        /// <summary>
        /// Switches to the sharing view. A check now mirrors SharingOn, and only synchronized
        /// folders that are not yet shared stay black. Failures are logged.
        /// </summary>
        public void GoToSharing()
        {
            try
            {

                SignUpOnCheckEvents(false);
                // Clearing the selection means that selecting the previously selected node again
                // still raises the select events under the sharing rules.
                this.treeView1.SelectedNode = null;
                foreach (TreeNode nd in this.treeView1.Nodes[0].Nodes)
                {
                    CreateOlFolderInNodeTag(nd);
                    // The OlFolder is created first because SharingOn and SynchronizationOn are
                    // read from it.
                    if (((TreeNodeTag)nd.Tag).folderInfo.SharingOn)
                    {
                        nd.Checked = true;
                        if (((TreeNodeTag)nd.Tag).alreadyShared)
                        {
                            nd.ForeColor = SystemColors.GrayText;
                            nd.BackColor = this.treeView1.BackColor;
                        }
                        else
                            nd.ForeColor = SystemColors.ControlText;
                    }
                    else
                    {
                        nd.Checked = false;
                        // A folder can only be shared once it is synchronized, so folders without
                        // SynchronizationOn are grayed.
                        if (!((TreeNodeTag)nd.Tag).folderInfo.SynchronizationOn)
                        {
                            nd.ForeColor = SystemColors.GrayText;
                            nd.BackColor = this.treeView1.BackColor;
                        }
                        else
                            nd.ForeColor = SystemColors.ControlText;
                    }
                    if (nd.Nodes.Count > 0)
                    {
                        GoToSharingChildren(nd);
                    }
                }
                // BeforeCheck and BeforeSelect read this flag to apply the sharing rules.
                SynchMode = false;
                SignUpOnCheckEvents(true);
            }
            catch (Exception ex)
            {
                TSLogger.LogError("TalleLix.SDK.OlFolderTree::GoToSharing", ex);
            }
        }
        /// <summary>
        /// Applies the same sharing rules as GoToSharing to every deeper level.
        /// </summary>
        private void GoToSharingChildren(TreeNode node)
        {
            foreach (TreeNode nd in node.Nodes)
            {
                CreateOlFolderInNodeTag(nd);
                if (((TreeNodeTag)nd.Tag).folderInfo.SharingOn)
                {
                    nd.Checked = true;
                    if (((TreeNodeTag)nd.Tag).alreadyShared)
                    {
                        nd.ForeColor = SystemColors.GrayText;
                        nd.BackColor = this.treeView1.BackColor;
                    }
                    else
                        nd.ForeColor = SystemColors.ControlText;
                }
                else
                {
                    nd.Checked = false;
                    if (!((TreeNodeTag)nd.Tag).folderInfo.SynchronizationOn)
                    {
                        nd.ForeColor = SystemColors.GrayText;
                        nd.BackColor = this.treeView1.BackColor;
                    }
                    else
                        nd.ForeColor = SystemColors.ControlText;
                }
                if (nd.Nodes.Count > 0)
                {
                    GoToSharingChildren(nd);
                }
            }
        }
        /// <summary>
        /// true - if at least one folder is selected for the required action
        /// </summary>
        bool areFoldersSelected = false;
        /// <summary>
        /// Cached license state, refreshed from AboutForm.IsTrial by SetSynchForChecked and
        /// FillTreeNodes.
        /// </summary>
        bool isTrial = false;

        /// <summary>
        /// Method which configures the checked folders as: 
        ///     SynchronizationON or SharingON; 
        ///     According to the same "property" sets also the two Filters and their states: SynchFilterON, SharingFilter
        ///     Further it sets the FirstSynchFilter when requested.
        /// </summary>
        /// <param name="synch">true - synchronization, false - sharing</param>
        /// <returns>
        ///     true; at least one folder selected
        /// </returns>
        public bool SetSynchForChecked(bool synch)
        {
            // By default the first-synch filter is also set on newly synchronized folders.
            return SetSynchForChecked(synch, true);
        }
        /// <summary>
        /// Walks the whole tree below the root and writes the check states into the folders.
        /// Returns true if at least one checked folder still needed the requested action.
        /// </summary>
        public bool SetSynchForChecked(bool synch, bool SetFirstSynchFilter)
        {
            // Read on each call so the trial filters follow the current license.
            isTrial = Common.AboutForm.IsTrial;
            areFoldersSelected = false;
            SetSynchForCheckedChildren(synch, treeView1.Nodes[0], SetFirstSynchFilter);
            return areFoldersSelected;
        }
        /// <summary>
        /// Each node's OlFolder is created before its check state is applied, so after this walk
        /// every node has a folderInfo, which SaveOlFolders dereferences. In synchronization mode a
        /// checked folder that is not yet synchronized gets SynchronizationOn and filters, and an
        /// unchecked one loses synchronization, sharing and its filter. In sharing mode only the
        /// sharing flag and sharing filter change.
        /// </summary>
        private void SetSynchForCheckedChildren(bool synch, TreeNode node, bool SetFirstSynchFilter)
        {
            if (synch)
            {
                foreach (TreeNode nd in node.Nodes)
                {
                    CreateOlFolderInNodeTag(nd);
                    if (nd.Checked)
                    {
                        // Already synchronized folders keep their settings; they still count as a
                        // selection when they are not yet shared.
                        if (!((TreeNodeTag)nd.Tag).alreadySynchronized)
                        {
                            ((TreeNodeTag)nd.Tag).folderInfo.SynchronizationOn = true;
                            areFoldersSelected = true;
                            #region first synch filter
                            /*** first Synch filter ***/
                            if (SetFirstSynchFilter && ((TreeNodeTag)nd.Tag).folderType != OlFolderType.olContacts)
                            {
                                // Contacts folders never get a first-synch filter. Trial mode uses
                                // the trial filter, otherwise a filter is built for the folder
                                // type. Either way SynchFilterOn is set, so the synch filter block
                                // below is skipped for this folder.
                                if (isTrial)
                                {
                                    ((TreeNodeTag)nd.Tag).folderInfo.FirstSynchFilter = TeamServer.Client.OutlookItems.OlFilters.FirstSynch.FirstSynchFilter.FirstSynchFilterTrial();
                                }
                                else
                                {
                                    ((TreeNodeTag)nd.Tag).folderInfo.FirstSynchFilter = new TeamServer.Client.OutlookItems.OlFilters.FirstSynch.FirstSynchFilter(((TreeNodeTag)nd.Tag).folderType);
                                }
                                ((TreeNodeTag)nd.Tag).folderInfo.SynchFilterOn = true;
                                // Logs the folder name together with its first-synch filter as
                                // text.
                                TSLogger.LogData("TalleLix.SDK.OlFolderTree::SetSynchForCheckedChildren", ((TSFolder)((TreeNodeTag)nd.Tag).folderInfo).Name + " - " + ((TreeNodeTag)nd.Tag).folderInfo.FirstSynchFilter.ToString(((TreeNodeTag)nd.Tag).folderType));
                            }
                            #endregion
                            #region Synch filter
                            /*** Synch filter ***/
                            if (!((TreeNodeTag)nd.Tag).folderInfo.SynchFilterOn)
                            {
                                // Reached only while SynchFilterOn is still false, for example for
                                // Contacts or when SetFirstSynchFilter is false. SynchFilterOn is
                                // turned on only when the new filter's text is not empty; an empty
                                // filter is stored but stays off.
                                if (isTrial)
                                {
                                    ((TreeNodeTag)nd.Tag).folderInfo.SynchFilter = TeamServer.Client.OutlookItems.OlFilter.CreateTrialSychFilter(((TreeNodeTag)nd.Tag).folderType);
                                }
                                else
                                {
                                    ((TreeNodeTag)nd.Tag).folderInfo.SynchFilter = TeamServer.Client.OutlookItems.OlFilter.CreateSynchFilter(((TreeNodeTag)nd.Tag).folderType);
                                }
                                if (!string.IsNullOrEmpty(((TreeNodeTag)nd.Tag).folderInfo.SynchFilter.ToString()))
                                {
                                    ((TreeNodeTag)nd.Tag).folderInfo.SynchFilterOn = true;
                                }
                            }
                            #endregion
                        }
                        else if (!((TreeNodeTag)nd.Tag).alreadyShared)
                            areFoldersSelected = true;
                    }
                    else
                    {
                        
                        ((TreeNodeTag)nd.Tag).folderInfo.SynchronizationOn = false;
                        ((TreeNodeTag)nd.Tag).folderInfo.SharingOn = false;
                        #region filter
                        ((TreeNodeTag)nd.Tag).folderInfo.SynchFilter = null;
                        ((TreeNodeTag)nd.Tag).folderInfo.SynchFilterOn = false;
                        #endregion
                        
                    }
                    // Recursion runs for checked and unchecked nodes alike, so every level is
                    // processed.
                    if (nd.Nodes.Count > 0)
                    {
                        SetSynchForCheckedChildren(synch, nd, SetFirstSynchFilter);
                    }
                }
            }
            else
            {
                foreach (TreeNode nd in node.Nodes)
                {
                    // In sharing mode, already shared folders are left untouched and do not count
                    // as a selection.
                    CreateOlFolderInNodeTag(nd);
                    if (nd.Checked)
                    {
                        if (!((TreeNodeTag)nd.Tag).alreadyShared)
                        {
                            ((TreeNodeTag)nd.Tag).folderInfo.SharingOn = true;
                            areFoldersSelected = true;
                            #region sharing filter
                            /*** sharing filter ***/
                            if (!((TreeNodeTag)nd.Tag).folderInfo.SharingFilterOn)
                            {
                                ((TreeNodeTag)nd.Tag).folderInfo.SharingFilter = TeamServer.Client.OutlookItems.OlFilter.CreateSharingFilter(((TreeNodeTag)nd.Tag).folderType);

                                // Same rule as the synch filter: SharingFilterOn is set only when
                                // the filter renders to non-empty text.
                                if (!string.IsNullOrEmpty(((TreeNodeTag)nd.Tag).folderInfo.SharingFilter.ToString()))
                                {
                                    ((TreeNodeTag)nd.Tag).folderInfo.SharingFilterOn = true;
                                }
                            }
                            #endregion
                        }
                    }
                    else
                    {
                        ((TreeNodeTag)nd.Tag).folderInfo.SharingOn = false;
                        #region sharing filter
                        ((TreeNodeTag)nd.Tag).folderInfo.SharingFilter = null;
                        ((TreeNodeTag)nd.Tag).folderInfo.SharingFilterOn = false;
                        #endregion
                    }
                    // Recurses into checked and unchecked nodes alike.
                    if (nd.Nodes.Count > 0)
                    {
                        SetSynchForCheckedChildren(synch, nd, SetFirstSynchFilter);
                    }
                }
            }
        }
        /// <summary>
        /// Clears SharingOn on checked folders that were not shared before, leaving folders already
        /// shared on the server as they are. Requires a filled tree.
        /// </summary>
        public void RemoveSharing()
        {
            RemoveSharingChildren(treeView1.Nodes[0]);
        }
        private void RemoveSharingChildren(TreeNode node)
        {
            foreach (TreeNode nd in node.Nodes)
            {
                // The folder object is created first so its SharingOn can be read.
                CreateOlFolderInNodeTag(nd);
                if (nd.Checked)
                {
                    if (!((TreeNodeTag)nd.Tag).alreadyShared)
                    {
                        if (((TreeNodeTag)nd.Tag).folderInfo.SharingOn)
                        {
                            ((TreeNodeTag)nd.Tag).folderInfo.SharingOn = false;
                        }
                    } 
                }
                // Recurses into every child; a node without children simply ends the loop.
                RemoveSharingChildren(nd);
            }
        }
        /// <summary>
        /// Sets the same check state on every descendant. While the check events are subscribed,
        /// each change also runs BeforeCheck and AfterCheck.
        /// </summary>
        private void CheckNodeChildren(TreeNode node, bool check)
        {
            foreach (TreeNode nd in node.Nodes)
            {
                nd.Checked = check;
                CheckNodeChildren(nd, check);
            }
        }

        private void treeView1_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
        }
        /// <summary>
        /// Selecting the node that was just checked raises BeforeSelect and AfterSelect for it.
        /// BeforeSelect may cancel the selection, but the check stays.
        /// </summary>
        private void treeView1_AfterCheck(object sender, TreeViewEventArgs e)
        {
            this.treeView1.SelectedNode = e.Node;
            if (NodeChecked != null)
            {
                NodeChecked(sender, e);
            }
        }
        /// <summary>
        /// Cancels check changes the current mode does not allow. In synchronization mode these are
        /// folders that cannot be synchronized or are already synchronized. In sharing mode they
        /// are folders that are not synchronized or are already shared. A failure is only logged,
        /// leaving Cancel as it was.
        /// </summary>
        private void treeView1_BeforeCheck(object sender, TreeViewCancelEventArgs e)
        {
            try
            {

                if (this.SynchMode)
                {
                    if (!((TreeNodeTag)e.Node.Tag).isSynchronizable || ((TreeNodeTag)e.Node.Tag).alreadySynchronized)
                        e.Cancel = true;
                }
                else
                {
                    // Sharing mode reads SynchronizationOn, so the folder object must exist first.
                    CreateOlFolderInNodeTag(e.Node);
                    if (!((TreeNodeTag)e.Node.Tag).folderInfo.SynchronizationOn || ((TreeNodeTag)e.Node.Tag).alreadyShared)
                        e.Cancel = true;
                }
            }
            catch (Exception ex)
            {
                TSLogger.LogError("TalleLix.SDK::OlFolderTree::treeView1_BeforeCheck", ex);
            }
        }
        /// <summary>
        /// true- is checked any not yet shared node of type olCalendar
        /// </summary>
        bool isCheckedOfCalendar = false;
        /// <summary>
        /// true if a not yet shared folder of type Outlook Calendar is checked
        /// </summary>
        public bool IsOfCalendarTypeChecked()
        {
            // Reset on each call. The recursive walk sets it on the first checked calendar folder
            // that is not already shared.
            isCheckedOfCalendar = false;
            IsOfCalendarTypeCheckedInChildren(this.treeView1.Nodes[0]);
            return isCheckedOfCalendar;
        }
        /// <summary>
        /// Depth first over all descendants. The return ends only the loop of the current level.
        /// </summary>
        private void IsOfCalendarTypeCheckedInChildren(TreeNode node)
        {
            foreach (TreeNode nd in node.Nodes)
            {
                if (nd.Checked)
                {
                    // Only calendar folders that are checked and not already shared count.
                    if ((((TreeNodeTag)nd.Tag).folderType == OlFolderType.olCalendar) && (!((TreeNodeTag)nd.Tag).alreadyShared))
                    {
                        isCheckedOfCalendar = true;
                        return;
                    }
                }
                if (nd.Nodes.Count > 0)
                {
                    IsOfCalendarTypeCheckedInChildren(nd);
                }
            }
        }
        /// <summary>
        /// Unlike RemoveSharing, ignores the check state and can start at any node. Every
        /// descendant that was not shared before has SharingOn cleared.
        /// </summary>
        public void TurnOffSharing(TreeNode node)
        {
            foreach (TreeNode nd in node.Nodes)
            {
                CreateOlFolderInNodeTag(nd);
                // The folder object is created first so SharingOn can be read and cleared.
                if ((!((TreeNodeTag)nd.Tag).alreadyShared) && (((TreeNodeTag)nd.Tag).folderInfo.SharingOn))
                {
                    ((TreeNodeTag)nd.Tag).folderInfo.SharingOn = false;
                } 
                if (nd.Nodes.Count > 0)
                {
                    TurnOffSharing(nd);
                }
            }
        }
        #region Outlook Icons
        /// <summary>
        /// An index outside the image list is logged and null is returned.
        /// </summary>
        public static Image GetOLIconsImageList(int index)
        {
            try
            {
                return olImages.Images[index];
            }
            catch (Exception ex)
            {
                TSLogger.LogError("TalleLix.SDK::OlFolderTree::GetOLIconsImageList", ex);
            }
            return null;
        }
        /// <summary>
        /// Same as GetOLIconsImageList but reads the large icon list.
        /// </summary>
        public static Image GetOLIconsImageList32(int index)
        {
            try
            {
                return olImages32.Images[index];
            }
            catch (Exception ex)
            {
                TSLogger.LogError("TalleLix.SDK::OlFolderTree::GetOLIconsImageList32", ex);
            }
            return null;
        }
        /// <summary>
        /// Icon indexes equal the OlFolderType value, so the image lists follow the enum order. The
        /// RSS feeds and root types get -1 instead.
        /// </summary>
        public static int GetOLIcon(OlFolderType type)
        {
            switch (type)
            {
                case OlFolderType.olRssFeeds:
                    return -1;
                case OlFolderType.olRootFolder:
                    return -1;
                default:
                    return (int)type;
            }
        }
        #endregion
        #region Outlook categories
        /// <summary>
        /// Application object taken from the shared session; the category, address book and contact
        /// helpers create their items through it.
        /// </summary>
        static public OutlookProvider.Application GetOlApp
        {
            get
            {
                return TeamServer.Client.OutlookItems.OlData.OdSession.OlApp;
            }
        }
        /// <summary>
        /// Overload without a parent form.
        /// </summary>
        static public string GetOlCategories(string selectedCategories)
        {
            return GetOlCategories(null, selectedCategories);
        }
        /// <summary>
        /// Creates a throwaway mail item only to reach its categories collection, shows the
        /// categories dialog, and returns the chosen categories separated by "; ".
        /// </summary>
        static public string GetOlCategories(Form parent, string selectedCategories)
        {
            MailItem msg = null;
            string userCategories = "";
            try
            {
                msg = (MailItem)GetOlApp.CreateItem(OlItemType.olMailItem);
                CategoriesDialog dlg = new CategoriesDialog(msg.CategoriesCollection,selectedCategories);
                dlg.ShowDialog();
                userCategories = dlg.Categories;
                dlg.Dispose();
                if (userCategories != null)
                {
                    // Normalises the culture's list separator: its first character followed by a
                    // space becomes "; ". Example: with "," as separator, the dialog text "Red,
                    // Blue" becomes "Red; Blue".
                    userCategories = userCategories.Replace(CultureInfo.CurrentCulture.TextInfo.ListSeparator.Substring(0, 1) + " ", "; ");
                }
                // A null or empty result is returned as an empty string.
                if (string.IsNullOrEmpty(userCategories))
                {
                    userCategories = "";
                }
                // The throwaway item is deleted once the text has been taken.
                msg.Delete();
                return userCategories;
            }
            catch (Exception ex)
            {
                TSLogger.LogError("TalleLix.SDK::OlFolderTree::GetOlCategories", ex);
            }
            // Reached only after an exception. Returns whatever was collected, which is the empty
            // start value if the failure came before the dialog returned.
            return userCategories;
        }
        #endregion
        #region Outlook Name dialog box
        /// <summary>
        /// Shows the address book with the given recipients preselected and returns the chosen
        /// addresses, each followed by "; ". On any failure the input string is returned unchanged.
        /// </summary>
        static public string GetOlNames(Form parent, string recipients)
        {
            string result = "";
            object missing;
            Redemption.RDOSession RDOSession;
            MailItem msg;
            Redemption.RDORecipients rdoRecips;
            Redemption.RDOMail rdoMsg;
            string[] recips;
            int Length;
            Redemption.RDORecipient rdoRecip;
            string address, ret;
            try
            {
                missing = System.Reflection.Missing.Value;
                RDOSession = TeamServer.Client.OutlookItems.OlData.RSession.Instance.Session;
                // A temporary mail item is created in Deleted Items and saved so it has the entry
                // ID and store ID that GetMessageFromID needs.
                msg = (MailItem)GetOlApp.Session.GetDefaultFolder(OlDefaultFolders.olFolderDeletedItems).Items.
                    Add(OlItemType.olMailItem);
                msg.Save();

                rdoRecips = null;
                rdoMsg = RDOSession.GetMessageFromID(msg.EntryID, ((MAPIFolder)msg.Parent).StoreID, missing);
                rdoRecips = rdoMsg.Recipients;
                rdoRecips.Clear();
                // Splits on "; " and drops empty parts. Example: "A; B; " gives the two recipients
                // "A" and "B".
                recips = recipients.Split(new string[] { "; " }, StringSplitOptions.RemoveEmptyEntries);
                // Each name is passed both as display name and as address.
                foreach (string strRec in recips)
                    rdoRecips.AddEx(strRec, strRec, missing, missing);

                // With a parent form, the dialog is given that form; otherwise Missing is passed
                // in its place.
                if (parent != null)
                    rdoRecips = RDOSession.AddressBook.ShowAddressBook(rdoRecips,
                        "Select Names", missing, missing, 1,
                        "Names", missing, missing, parent);
                else
                    rdoRecips = RDOSession.AddressBook.ShowAddressBook(rdoRecips,
                        "Select Names", missing, missing, 1,
                        "Names", missing, missing, missing);

                // The recipient collection is indexed from 1, so the loop runs from 1 to Count
                // inclusive. Recipients whose Address is null are skipped.
                for (Length = 1; Length <= rdoRecips.Count; Length++)
                {
                    rdoRecip = rdoRecips.Item(Length);
                    address = rdoRecip.Address;
                    if (address != null)
                        result += address + "; ";
                    DisposeComObj(rdoRecip);
                    rdoRecip = null;
                }

                // Both the item and its RDO counterpart are deleted and every COM wrapper
                // released, so no temporary message stays behind.
                msg.Delete();
                rdoMsg.Delete(0);
                DisposeComObj(rdoRecips);
                rdoRecips = null;
                DisposeComObj(rdoMsg);
                rdoMsg = null;
                DisposeComObj(msg);
                msg = null;

                ret = result;
            }
            catch (Exception)
            {
                // Any failure returns the original text, so the caller keeps its value.
                ret = recipients;
            }
            return ret;
        }
        #endregion
        #region Outlook ADD contact
        /// <summary>
        /// Opens an empty contact form. DateTime.MaxValue as Birthday makes the full overload skip
        /// every field.
        /// </summary>
        static public void AddContactToOl()
        {
            AddContactToOl(null, null, null, null, null, null, null, null, null, null, null, null, null, DateTime.MaxValue, null);
        }
        static public void AddContactToOl(string email, string FName, string LName, string jobTitle, string IMAdress, string company, string BusinessPhone, string HomePhone, string MobilePhone,
                                                 string StreetAddress, string City, string State, string Country, DateTime Birthday, string webP)
        {
            try
            {
                ContactItem ci = (ContactItem)GetOlApp.CreateItem(OlItemType.olContactItem);
                // DateTime.MaxValue works as the no-data value here: the fields are filled only
                // when any other birthday is passed.
                if (Birthday != DateTime.MaxValue)
                {
                    ci.Email1Address = email;
                    ci.FirstName = FName;
                    ci.LastName = LName;
                    ci.JobTitle = jobTitle;
                    ci.IMAddress = IMAdress;
                    ci.CompanyName = company;
                    // Phone numbers are written only when they are not empty.
                    if (!string.IsNullOrEmpty(BusinessPhone))
                    {
                        ci.BusinessTelephoneNumber = BusinessPhone;
                    }
                    if (!string.IsNullOrEmpty(HomePhone))
                    {
                        ci.HomeTelephoneNumber = HomePhone;
                    }
                    if (!string.IsNullOrEmpty(MobilePhone))
                    {
                        ci.MobileTelephoneNumber = MobilePhone;
                    }
                    ci.BusinessAddressStreet = StreetAddress;
                    ci.BusinessAddressCity = City;
                    ci.BusinessAddressState = State;
                    ci.BusinessAddressCountry = Country;
                    // Birthday is written only when it is earlier than OlItem.OutlookWrongDate;
                    // later values leave the field unset.
                    if (Birthday < TeamServer.Client.OutlookItems.OlItem.OutlookWrongDate)
                    {
                        ci.Birthday = Birthday;
                    }
                    ci.WebPage = (string)TeamServer.Utils.Functions.GetNotNullString(webP).Clone();

                }
                // Shows the contact form non-modally; saving is left to the user.
                ci.Display(false);
            }
            catch (Exception ex)
            {
                TSLogger.LogError("TalleLix.SDK::OlFolderTree::AddContactToOl", ex);
            }
        }
        #endregion
        #endregion
        #region private variables for properties synch and lastWorking with
        /// <summary>
        /// Current mode for the check and select rules: true for synchronization, false for
        /// sharing. The control starts in synchronization mode.
        /// </summary>
        private bool SynchMode = true;
        #endregion
        #region constructor and destructor
        /// <summary>
        /// The tree gets the shared small icon list, into which nodes index with the values from
        /// SetFolderType.
        /// </summary>
        public OlFolderTree()
        {
            InitializeComponent();
            this.treeView1.ImageList = olImages;
        }
        /// <summary>
        /// Releases the folder objects when the control is collected.
        /// </summary>
        ~OlFolderTree()
        {
            ReleaseMapiFolders();
        }
        #endregion
        #region private methods
        // outlook folders tree filling
        public static string LastWorkingNodeEntryID
        {
            get
            {
                return lastWorkingWithID;
            }
            set
            {
                lastWorkingWithID = value;
            }
        }
        /// <summary>
        /// Parameterless delegate used to marshal FillTreeNodes onto the UI thread.
        /// </summary>
        private delegate void ControlOperation();
        /// <summary>
        /// Shows a marquee progress window owned by the parent form and starts a named worker
        /// thread to fill the tree. It returns at once; the tree is filled later on the UI thread,
        /// and the progress window is hidden when that ends.
        /// </summary>
        public void FillTree()
        {
            try
            {
                lock (thisTreeViewObject)
                {
                    progressEvents = TalleLix.Common.Progress.ShowProgressBar("OlFolderTree", "Retrieving folders from Outlook...", false, 100000, ProgressBarStyle.Marquee, this.ParentForm);
                    fillTreeThread = new Thread(new ThreadStart(this.FillTreeThread));
                    fillTreeThread.Name = Functions.GetUniqueThreadName("FillTreeThread_");
                    fillTreeThread.Start();
                }
            }
            catch (Exception ex)
            {
                // If starting the thread fails, the progress window is hidden here because the
                // worker's finally will never run.
                TalleLix.Common.Progress.HideProgressBar("OlFolderTree", this.ParentForm);
                TSLogger.LogError("TalleLix.SDK.lFolderTree::FillTree", ex);
            }
        }
        /// <summary>
        /// Runs on the worker. Invoke blocks until FillTreeNodes has finished on the UI thread, so
        /// the progress window is hidden only after the fill. Exceptions from Invoke are swallowed.
        /// </summary>
        private void FillTreeThread()
        {
            try
            {
                System.Windows.Forms.Application.DoEvents();
                this.Invoke(new ControlOperation(this.FillTreeNodes));
            }
            catch (Exception)
            {
            }
            finally
            {
                TalleLix.Common.Progress.HideProgressBar("OlFolderTree", this.ParentForm);
            }
        }
        /// <summary>
        /// The session's private root folder. It is the parent of the root OlFolder and the source
        /// of the ID for the folder table query, and ReleaseMapiFolders disposes it.
        /// </summary>
        TeamServer.Client.OutlookItems.OlFolder PrivateFolder;
        /// <summary>
        /// fills UI with TeamServer and subfolders in Outlook...
        /// </summary>
        public void FillTreeNodes()
        {
            try
            {
                // When called off the UI thread, the method re-invokes itself there and returns.
                if (this.treeView1.InvokeRequired)
                {
                    this.Invoke(new ControlOperation(this.FillTreeNodes));
                    return;
                }
                #region Generate Private folder
                PrivateFolder = (TeamServer.Client.OutlookItems.OlFolder)TSSession.CurrentSession.RootFolder.PrivateFolder;
                #endregion

                MAPIFolder outlookRoot = null;
                #region Microsoft Outlook folder
                try
                {                    
                    // The store's top folder is taken as the parent of the Inbox, and the Inbox
                    // wrapper is disposed once its parent is held. A failure is logged and
                    // rethrown to the outer handler, which shows the error box.
                    outlookRoot = TeamServer.Client.OutlookItems.OlData.OdSession.OlNS.GetDefaultFolder(OlDefaultFolders.olFolderInbox);
                    MAPIFolder temp = (MAPIFolder)outlookRoot.Parent;
                    outlookRoot.Dispose();
                    outlookRoot = temp;
                }
                catch (Exception ex)
                {
                    TSLogger.LogError("OlFolderTree:FillTree GetDefaultFolder", ex);
                    throw ex;
                }
                #endregion
                #region create root node
                // Looks for an existing OlFolder for the top folder under the private folder; if
                // none exists, a new one is created and typed as the root. This way every child's
                // parent chain ends in a folder object.
                treeNodeTag.folderInfo = TeamServer.Client.OutlookItems.OlFolder.GetFolder(outlookRoot, PrivateFolder, PrivateFolder);
                if (treeNodeTag.folderInfo == null)
                {
                    treeNodeTag.folderInfo = TeamServer.Client.OutlookItems.OlFolder.CreateFolder(outlookRoot,null, PrivateFolder);
                    treeNodeTag.folderInfo.FolderType = OlFolderType.olRootFolder;
                }
                // The root uses icon index 4, the same index SetFolderType gives plain mail
                // folders.
                TreeNode rootNode = new TreeNode(outlookRoot.Name, 4, 4);
                rootNode.Tag = treeNodeTag;
                rootNode.BackColor = this.treeView1.BackColor;
                rootNode.ForeColor = SystemColors.ControlText;
                #endregion
                #region Default Folders' storID and entryID
                // All default folder IDs must be stored before AddNode runs, because SetFolderType
                // compares each folder against them. Calendar, Contacts, Deleted Items, Inbox,
                // Outbox, Sent Items and Tasks are read without a guard, so a failure for any of
                // them aborts the fill.
                MAPIFolder fld;
                    fld = TeamServer.Client.OutlookItems.OlData.OdSession.OlNS.GetDefaultFolder(OlDefaultFolders.olFolderCalendar);
                    this.fld.Calendar.entryID = fld.EntryID;
                    this.fld.Calendar.storeID = fld.StoreID;
                    fld.Dispose();

                    fld = TeamServer.Client.OutlookItems.OlData.OdSession.OlNS.GetDefaultFolder(OlDefaultFolders.olFolderContacts);
                    this.fld.Contacts.entryID = fld.EntryID;
                    this.fld.Contacts.storeID = fld.StoreID;
                    fld.Dispose();

                    fld = TeamServer.Client.OutlookItems.OlData.OdSession.OlNS.GetDefaultFolder(OlDefaultFolders.olFolderDeletedItems);
                    this.fld.DeletedItems.entryID = fld.EntryID;
                    this.fld.DeletedItems.storeID = fld.StoreID;
                    fld.Dispose();
                try
                {
                    fld = TeamServer.Client.OutlookItems.OlData.OdSession.OlNS.GetDefaultFolder(OlDefaultFolders.olFolderDrafts);
                    this.fld.Drafts.entryID = fld.EntryID;
                    this.fld.Drafts.storeID = fld.StoreID;
                    fld.Dispose();
                }
                catch (Exception ex)
                {
                    // If Drafts cannot be read, both of its IDs get a fixed string and the error
                    // is logged, so the fill goes on.
                    this.fld.Drafts.entryID = "000000000";
                    this.fld.Drafts.storeID = "000000000";
                    TSLogger.LogError("Tallelix.SDK.OlFolderTree/FillTreeNodes()/GetDefaultFolder Drafts", ex);
                }
                    fld = TeamServer.Client.OutlookItems.OlData.OdSession.OlNS.GetDefaultFolder(OlDefaultFolders.olFolderInbox);
                    this.fld.Inbox.entryID = fld.EntryID;
                    this.fld.Inbox.storeID = fld.StoreID;
                    fld.Dispose();

                try
                {
                    fld = TeamServer.Client.OutlookItems.OlData.OdSession.OlNS.GetDefaultFolder(OlDefaultFolders.olFolderJournal);
                    this.fld.Journal.entryID = fld.EntryID;
                    this.fld.Journal.storeID = fld.StoreID;
                    fld.Dispose();
                }
                catch (Exception ex)
                {
                    // Journal is handled the same way as Drafts when it cannot be read.
                    this.fld.Journal.entryID = "000000000";
                    this.fld.Journal.storeID = "000000000";
                    TSLogger.LogError("Tallelix.SDK.OlFolderTree/FillTreeNodes()/GetDefaultFolder Journal", ex);
                }
                try
                {
                    // Junk is read only when the reported version is above 10; otherwise it gets
                    // the same fixed IDs as on failure.
                    if (TeamServer.Client.OutlookItems.OlData.OdSession.Instance.OutlookVersion > 10)
                    {
                        fld = TeamServer.Client.OutlookItems.OlData.OdSession.OlNS.GetDefaultFolder(OlDefaultFolders.olFolderJunk);
                        this.fld.Junk.entryID = fld.EntryID;
                        this.fld.Junk.storeID = fld.StoreID;
                        fld.Dispose();
                    }
                    else { 
                        this.fld.Junk.entryID = "000000000";
                        this.fld.Junk.storeID = "000000000";
                    }
                }
                catch (Exception ex)
                {
                    this.fld.Junk.entryID = "000000000";
                    this.fld.Junk.storeID = "000000000";
                    TSLogger.LogError("Tallelix.SDK.OlFolderTree/FillTreeNodes()/GetDefaultFolder Junk", ex);
                }
                    fld = TeamServer.Client.OutlookItems.OlData.OdSession.OlNS.GetDefaultFolder(OlDefaultFolders.olFolderOutbox);
                    this.fld.Outbox.entryID = fld.EntryID;
                    this.fld.Outbox.storeID = fld.StoreID;
                    fld.Dispose();

                    fld = TeamServer.Client.OutlookItems.OlData.OdSession.OlNS.GetDefaultFolder(OlDefaultFolders.olFolderSentMail);
                    this.fld.Sent.entryID = fld.EntryID;
                    this.fld.Sent.storeID = fld.StoreID;
                    fld.Dispose();
                try
                {
                    fld = TeamServer.Client.OutlookItems.OlData.OdSession.OlNS.GetDefaultFolder(OlDefaultFolders.olFolderNotes);
                    this.fld.Notes.entryID = fld.EntryID;
                    this.fld.Notes.storeID = fld.StoreID;
                    fld.Dispose();
                }
                catch (Exception ex)
                {
                    // Notes is handled the same way as Drafts when it cannot be read.
                    this.fld.Notes.entryID = "000000000";
                    this.fld.Notes.storeID = "000000000";
                    TSLogger.LogError("Tallelix.SDK.OlFolderTree/FillTreeNodes()/GetDefaultFolder Notes", ex);
                }
                    fld = TeamServer.Client.OutlookItems.OlData.OdSession.OlNS.GetDefaultFolder(OlDefaultFolders.olFolderTasks);
                    this.fld.Tasks.entryID = fld.EntryID;
                    this.fld.Tasks.storeID = fld.StoreID;
                    fld.Dispose();
                #endregion
                #region select default
                // Chooses which default set goes into _defaultFolders. This must happen before
                // AddNode, because SetFolderType copies these values into isDefault.
                isTrial = Common.AboutForm.IsTrial;
                if (isTrial)
                {
                    this._defaultFolders.Calendar = defaultTrial_calendar;
                    this._defaultFolders.Contacts = defaultTrial_contacts;
                    this._defaultFolders.DeletedItems = defaultTrial_deletedItems;
                    this._defaultFolders.Drafts = defaultTrial_drafts;
                    this._defaultFolders.Inbox = defaultTrial_inbox;
                    this._defaultFolders.Journal = defaultTrial_journal;
                    this._defaultFolders.Junk = defaultTrial_junk;
                    this._defaultFolders.Notes = defaultTrial_notes;
                    this._defaultFolders.Outbox = defaultTrial_outbox;
                    this._defaultFolders.Sent = defaultTrial_sentItems;
                    this._defaultFolders.Tasks = defaultTrial_tasks;
                }
                else
                {
                    this._defaultFolders.Calendar = default_calendar;
                    this._defaultFolders.Contacts = default_contacts;
                    this._defaultFolders.DeletedItems = default_deletedItems;
                    this._defaultFolders.Drafts = default_drafts;
                    this._defaultFolders.Inbox = default_inbox;
                    this._defaultFolders.Journal = default_journal;
                    this._defaultFolders.Junk = default_junk;
                    this._defaultFolders.Notes = default_notes;
                    this._defaultFolders.Outbox = default_outbox;
                    this._defaultFolders.Sent = default_sentItems;
                    this._defaultFolders.Tasks = default_tasks;
                }
                #endregion

                // Sorted is set before any nodes are added, so children are inserted in sorted
                // order.
                treeView1.Sorted = true;
                // Loads rows for the folders the server already knows under the private folder.
                // AddNode looks up each folder's entry ID in this table to mark it as synchronized
                // or shared.
                OlFolderAdapter olFoldersAdapter = new OlFolderAdapter();
                DataTable olFolders = olFoldersAdapter.SelectEntryIDAndStoreIDsUnderParentID(((TSFolder)PrivateFolder).ID);
                // create 'microsoft outlook folders' treenode
                AddNode(rootNode, outlookRoot, olFolders);

                #region add tree nodes to control fill events                
                // The root is added only after its whole subtree has been built.
                treeView1.Nodes.Add(rootNode);
                // The handler delegates are created here, after the tree exists; the finally block
                // below attaches them.
                this.BeforeSelect = new TreeViewCancelEventHandler(this.treeView1_BeforeSelect);
                this.AfterSelect = new TreeViewEventHandler(this.treeView1_AfterSelect);
                this.BeforeCheck = new TreeViewCancelEventHandler(this.treeView1_BeforeCheck);
                this.AfterCheck = new TreeViewEventHandler(this.treeView1_AfterCheck);
                this.NodeClick = new TreeNodeMouseClickEventHandler(this.treeView1_NodeMouseClick);

                // Removing and then adding keeps a single AfterSelect subscription across repeated
                // fills. It is attached before any selection below, so NodeSelected fires for that
                // selection.
                this.treeView1.AfterSelect -= this.AfterSelect;
                this.treeView1.AfterSelect += this.AfterSelect;
                // Expanded within an update, which repaints instead of scrolling: under Mono a scroll
                // waits for the X server's reply, which the progress window's thread can take first.
                this.treeView1.BeginUpdate();
                rootNode.Expand();
                this.treeView1.EndUpdate();

                //if tree does not have checkBoxes set last selected node or
                //the first synchronized node or the first synchronizable node as selected node
                if (this.treeView1.CheckBoxes)
                    return;
                try
                {
                    // A node remembered through LastWorkingNodeEntryID wins. Failures while
                    // setting it are ignored, and the search moves on.
                    if (this.lastWorkingWith != null)
                    {
                        this.treeView1.SelectedNode = lastWorkingWith;
                        return;
                    }
                }
                catch { }
                // Otherwise the first folder found in the server table is selected and scrolled
                // into view.
                if (this.firstSyncronized!= null)
                {
                    this.treeView1.SelectedNode = firstSyncronized;
                    this.treeView1.SelectedNode.EnsureVisible();
                    return;
                }
                // Last fallback: the first direct child of the root that can be synchronized,
                // found by its index in the same collection being walked.
                int i = 0;
                foreach (TreeNode nd in rootNode.Nodes)
                {
                    // The folder object is created as the walk passes each child, even for
                    // children that are not selected.
                    CreateOlFolderInNodeTag(nd);
                    if (((TreeNodeTag)nd.Tag).isSynchronizable)
                    {
                        this.treeView1.SelectedNode = rootNode.Nodes[i];
                        break;
                    }
                    i++;
                }
                #endregion
            }
            catch (Exception ex)
            {
                // Any failure in the fill shows an error box owned by this control and is logged.
                // The root node is present only if the failure came after it was added.
                MessageBox.Show(this, string.Format(
                    resources.IDD_ERR_OUTLOOK_ERR,
                    resources.IDD_ERR_LOADING_OUTLOOK_FOLDERS), 
                    resources.IDD_WRN_CAPTION, 
                    MessageBoxButtons.OK, 
                    MessageBoxIcon.Hand);
                TSLogger.LogError("TalleLix.SDK::OlFolderTree::FillTree", ex);
            }
            finally
            {
                // Runs on every exit, including the early returns above. Each handler is removed
                // and added again, so repeated fills do not stack subscriptions. On a first fill
                // that failed before the handlers were created, the null fields make these lines
                // no-ops.
                this.treeView1.NodeMouseClick -= this.NodeClick;
                this.treeView1.BeforeSelect -= this.BeforeSelect;
                this.treeView1.BeforeCheck -= this.BeforeCheck;
                this.treeView1.AfterCheck -= this.AfterCheck;

                this.treeView1.NodeMouseClick += this.NodeClick;
                this.treeView1.BeforeSelect += this.BeforeSelect;
                this.treeView1.BeforeCheck += this.BeforeCheck;
                this.treeView1.AfterCheck += this.AfterCheck;
            }
        }
        /// <summary>
        /// adds child nodes for synch and sharing foldertree
        /// </summary>
        /// <param name="tn"></param>
        /// <param name="folder"></param>
        void AddNode(TreeNode tn, MAPIFolder folder, DataTable olFoldersTable)
        {
            // One tag value is reused for every child. Assigning it to nd.Tag boxes a separate
            // copy, so later changes to the local value do not reach earlier nodes. The per-folder
            // flags are reset at the top of each iteration.
            TreeNodeTag _treeNodeTag = new TreeNodeTag();
            int imgIndex = 0;
            try
            {
                OutlookProvider.Folders folders = folder.Folders;
                foreach (MAPIFolder fld in folders)
                {
                    // Steps the progress window once per folder visited.
                    if (progressEvents != null)
                    {
                        this.progressEvents.IncreaseProgress();
                    }
                    _treeNodeTag.alreadyShared = false;
                    _treeNodeTag.alreadySynchronized = false;
                    _treeNodeTag.hasChildrenForSharing = false;
                    _treeNodeTag.hasChildrenForSynchronization = false;
                    _treeNodeTag.isDefault = false;
                    // Finds the folder's row in the server table by entry ID, with the ID quoted
                    // inside the filter expression.
                    DataRow[] result = olFoldersTable.Select("OlEntryID = '" + fld.EntryID + "'");
                    // Copy of the parent's tag. SetFolderType may change it and write it back to
                    // tn.Tag.
                    TreeNodeTag tag = (TreeNodeTag)tn.Tag;
                    imgIndex = SetFolderType(fld, tn, ref _treeNodeTag, ref tag);
                    _treeNodeTag.mapiFolder = fld;
                    // A row means the folder is already synchronized. If the row's SharingOn is
                    // also set, the folder is shared and its icon is moved 13 positions further,
                    // the same offset ChangeFolderView uses.
                    if (result.Length > 0)
                    {
                        if ((bool)result[0]["SharingOn"])
                        {
                            imgIndex += 13;
                            _treeNodeTag.alreadyShared = true;
                        }
                        _treeNodeTag.alreadySynchronized = true;
                    }

                    // The node's text is the folder name, and its icon comes from SetFolderType
                    // plus the sharing offset.
                    TreeNode nd = new TreeNode(fld.Name, imgIndex, imgIndex);
                    Font font = this.Font;
                    nd.Tag = _treeNodeTag;
                    tn.Nodes.Add(nd);
                    this.NodeCount++;
                    // Known folders start bold and checked, and all their ancestors are expanded.
                    if (result.Length > 0)
                    {
                        // this.Font is the bold font set in InitializeComponent, so the node is
                        // drawn bold.
                        nd.NodeFont = new Font(font, FontStyle.Bold);
                        nd.Checked = true;
                        if (firstSyncronized == null)
                        {
                            firstSyncronized = nd;
                        }
                        ExpandAllParents(nd);
                    }
                    // Folders that cannot be synchronized are grayed and their subfolders are not
                    // loaded. Only synchronizable folders are recursed into and can become
                    // lastWorkingWith.
                    if (!_treeNodeTag.isSynchronizable)
                    {
                        nd.ForeColor = SystemColors.GrayText;
                        nd.BackColor = this.treeView1.BackColor;
                    }
                    else
                    {
                        // Matches the remembered entry ID against the MAPI folder's entry ID.
                        if (lastWorkingWithID == _treeNodeTag.mapiFolder.EntryID)
                        {
                            this.lastWorkingWith = nd;
                        }  
                        AddNode(nd, fld, olFoldersTable);
                    }
                }
                folders = null;
            }
            catch (Exception ex)
            {
                // A failure is logged and ends the loop of that level; nodes added so far stay in
                // the tree.
                TSLogger.LogError("TalleLix.SDK::OlFolderTree::AddNode", ex);
            }
        }
        /// <summary>
        /// Sets the child's type, synchronizable flag and default flag from the folder's default
        /// item type, and returns its icon index. When the parent is of the same type family, it
        /// also sets the parent's child flags and writes the parent's tag back, because only a
        /// reassignment changes the boxed struct in Tag.
        /// </summary>
        int SetFolderType(MAPIFolder mf, TreeNode tn, ref TreeNodeTag _treeNodeTag, ref TreeNodeTag tag)
        {
            int imgIndex = 0;
            switch (mf.DefaultItemType)
            {
                case OlItemType.olAppointmentItem: //(enum) 1
                    _treeNodeTag.folderType = OlFolderType.olCalendar; 
                    imgIndex = 0;
                    _treeNodeTag.isSynchronizable = true;	
                    // Default folders are recognised by matching both entry ID and store ID;
                    // isDefault then takes the license-based default for that type.
                    if ((mf.EntryID == fld.Calendar.entryID) && (mf.StoreID == fld.Calendar.storeID))
                    {
                        _treeNodeTag.isDefault = _defaultFolders.Calendar;
                    }
                    if (((TreeNodeTag)tn.Tag).folderType == OlFolderType.olCalendar)
                    {
                        tag.hasChildrenForSynchronization = true;
                        tag.hasChildrenForSharing = true;
                        tn.Tag = tag;
                    }
                    break;
                case OlItemType.olContactItem:      //(enum) 2	
                    _treeNodeTag.folderType = OlFolderType.olContacts; 
                    imgIndex = 1;
                    _treeNodeTag.isSynchronizable = true;	
                    if ((mf.EntryID == fld.Contacts.entryID) && (mf.StoreID == fld.Contacts.storeID))
                    {
                        _treeNodeTag.isDefault = _defaultFolders.Contacts;
                    }
                    if (((TreeNodeTag)tn.Tag).folderType == OlFolderType.olContacts)
                    {
                        tag.hasChildrenForSynchronization = true;
                        tag.hasChildrenForSharing = true;
                        tn.Tag = tag;
                    }
                    break;
                case OlItemType.olJournalItem:      //(enum) 4	
                    _treeNodeTag.folderType = OlFolderType.olJournal; 
                    imgIndex = 6;
                    _treeNodeTag.isSynchronizable = false;	
                    if ((mf.EntryID == fld.Journal.entryID) && (mf.StoreID == fld.Journal.storeID))
                    {
                        _treeNodeTag.isDefault = _defaultFolders.Journal;
                    }
                    if (((TreeNodeTag)tn.Tag).folderType == OlFolderType.olJournal)
                    {
                        tag.hasChildrenForSynchronization = true;
                        tag.hasChildrenForSharing = true;
                        tn.Tag = tag;
                    }
                    break;
                // Mail and post folders start as plain mail folders and are refined when they
                // match one of the stored default mail folder IDs.
                case OlItemType.olMailItem:   //(enum) 0	
                case OlItemType.olPostItem:	//(enum) 6		
                    _treeNodeTag.folderType = OlFolderType.olMailFolder; 
                    imgIndex = 4;
                    _treeNodeTag.isSynchronizable = true;	
                    if ((mf.EntryID == fld.Inbox.entryID) && (mf.StoreID == fld.Inbox.storeID))
                    {
                        _treeNodeTag.isDefault = _defaultFolders.Inbox;
                        _treeNodeTag.folderType = OlFolderType.olInbox; 
                        imgIndex = 5;
                        _treeNodeTag.isSynchronizable = true;	
                    }
                    else if ((mf.EntryID == fld.DeletedItems.entryID) && (mf.StoreID == fld.DeletedItems.storeID))
                    {
                        _treeNodeTag.isDefault = _defaultFolders.DeletedItems;
                        _treeNodeTag.folderType = OlFolderType.olDeletedItems; 
                        imgIndex = 2;
                        _treeNodeTag.isSynchronizable = false;		
                    }
                    else if ((mf.EntryID == fld.Drafts.entryID) && (mf.StoreID == fld.Drafts.storeID))
                    {
                        _treeNodeTag.isDefault = _defaultFolders.Drafts;
                        _treeNodeTag.folderType = OlFolderType.olDrafts; 
                        imgIndex = 3;
                        _treeNodeTag.isSynchronizable = true;	
                    }
                    else if ((mf.EntryID == fld.Junk.entryID) && (mf.StoreID == fld.Junk.storeID))
                    {
                        _treeNodeTag.isDefault = _defaultFolders.Junk;
                        _treeNodeTag.folderType = OlFolderType.olJunkEmail; 
                        imgIndex = 7;
                        _treeNodeTag.isSynchronizable = false;	
                    }
                    else if ((mf.EntryID == fld.Sent.entryID) && (mf.StoreID == fld.Sent.storeID))		
                    {
                        _treeNodeTag.isDefault = _defaultFolders.Sent;
                        _treeNodeTag.folderType = OlFolderType.olSentMail; 
                        imgIndex = 11;
                        _treeNodeTag.isSynchronizable = true;	
                    }
                    else if ((mf.EntryID == fld.Outbox.entryID) && (mf.StoreID == fld.Outbox.storeID))
                    {
                        _treeNodeTag.isDefault = _defaultFolders.Outbox;
                        _treeNodeTag.folderType = OlFolderType.olOutbox; 
                        imgIndex = 9;
                        _treeNodeTag.isSynchronizable = false;	
                    }
                    else if (mf.Name.Equals("Search Folders"))
                    {
                        _treeNodeTag.folderType = OlFolderType.olSearchFolders; 
                        imgIndex = 10;
                        _treeNodeTag.isSynchronizable = false;	
                    }
                    // A mail-type child marks its parent when the parent is a Drafts, plain mail
                    // or Inbox folder; a Sent Items parent is not marked.
                    switch (((TreeNodeTag)tn.Tag).folderType)
                    {
                        case OlFolderType.olDrafts:
                        case OlFolderType.olMailFolder:
                        case OlFolderType.olInbox:
                            tag.hasChildrenForSynchronization = true;
                            tag.hasChildrenForSharing = true;
                            tn.Tag = tag;
                            break;
                    }
                    break;
                case OlItemType.olNoteItem:	//(enum) 5
                    _treeNodeTag.folderType = OlFolderType.olNotes; 
                    imgIndex = 8;
                    _treeNodeTag.isSynchronizable = false;	
                    if ((mf.EntryID == fld.Notes.entryID) && (mf.StoreID == fld.Notes.storeID))
                    {
                        _treeNodeTag.isDefault = _defaultFolders.Notes;
                    }
                    if (((TreeNodeTag)tn.Tag).folderType == OlFolderType.olNotes)
                    {
                        tag.hasChildrenForSynchronization = true;
                        tag.hasChildrenForSharing = true;
                        tn.Tag = tag;
                    }
                    break;
                case OlItemType.olTaskItem:  //(enum) 3
                    _treeNodeTag.folderType = OlFolderType.olTasks; 
                    imgIndex = 12;
                    _treeNodeTag.isSynchronizable = true;	
                    if ((mf.EntryID == fld.Tasks.entryID) && (mf.StoreID == fld.Tasks.storeID))
                    {
                        _treeNodeTag.isDefault = _defaultFolders.Tasks;
                    }
                    if (((TreeNodeTag)tn.Tag).folderType == OlFolderType.olTasks)
                    {
                        tag.hasChildrenForSynchronization = true;
                        tag.hasChildrenForSharing = true;
                        tn.Tag = tag;
                    }
                    break;
            }          
            // Item types without a case return icon index 0.
            return imgIndex;
        }
        /// <summary>
        /// Returns the node's OlFolder. It first looks for an existing record under the parent's
        /// folder object. If that lookup returns null or throws, the parent's folder is created
        /// recursively and a new OlFolder is created under it. A found folder is stored in the tag
        /// here, while a newly created one is stored only by the caller, CreateOlFolderInNodeTag.
        /// </summary>
        OlFolder CreateOlFolderWithParents(TreeNode tn)
        {
            if (((TreeNodeTag)tn.Tag).folderInfo != null)
                return ((TreeNodeTag)tn.Tag).folderInfo;
            TreeNodeTag tag;
            try
            {
                tag = (TreeNodeTag)tn.Tag;
                tag.folderInfo = OlFolder.GetFolder(((TreeNodeTag)tn.Tag).mapiFolder, ((TreeNodeTag)tn.Parent.Tag).folderInfo, this.PrivateFolder);
                if (tag.folderInfo != null)
                {
                    tag.folderInfo.FolderType = tag.folderType;
                    // Folders taken from an existing record have their shared-user data reset
                    // before use.
                    tag.folderInfo.ResetSharedUsersData();
                    tn.Tag = tag;
                    return ((TreeNodeTag)tn.Tag).folderInfo;
                }
            }
            catch 
            {
            }
            // Parent creation goes upward until an ancestor with a folder object is reached, at
            // the latest the root set by FillTreeNodes. Each created parent is written back into
            // its own boxed tag.
            if (((TreeNodeTag)tn.Parent.Tag).folderInfo == null)
            {
                TreeNodeTag tagParent = (TreeNodeTag)tn.Parent.Tag;
                tagParent.folderInfo = CreateOlFolderWithParents(tn.Parent);
                tagParent.folderInfo.FolderType = tagParent.folderType;
                tn.Parent.Tag = tagParent;
            }
            OlFolder folder = OlFolder.CreateFolder(((TreeNodeTag)tn.Tag).mapiFolder, ((TreeNodeTag)tn.Parent.Tag).folderInfo, this.PrivateFolder);
            folder.FolderType = ((TreeNodeTag)tn.Tag).folderType ;
            return folder;
        }
        /// <summary>
        /// Expands each ancestor in turn, up to the top node.
        /// </summary>
        void ExpandAllParents(TreeNode node)
        {
            if (node.Parent != null)
            {
                node.Parent.Expand();
                ExpandAllParents(node.Parent);
            }
        }
        /// <summary>
        /// Creates the folder object first, since the sharing check reads it. Outside the wizard,
        /// only unsynchronizable folders are refused; in the wizard, the same mode rules as
        /// BeforeCheck apply. Allowed selections raise BeforeNodeSelected.
        /// </summary>
        private void treeView1_BeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
            try
            {
                #region check if fldr can be checked for synch or shared
                CreateOlFolderInNodeTag(e.Node);
                if (!this.inWizard)
                {
                    if (!((TreeNodeTag)e.Node.Tag).isSynchronizable)
                    {
                        e.Cancel = true;
                        return;
                    }
                }
                else
                {

                    if (this.SynchMode)
                    {
                        if (!((TreeNodeTag)e.Node.Tag).isSynchronizable || ((TreeNodeTag)e.Node.Tag).alreadySynchronized)
                        {
                            e.Cancel = true;
                            return;
                        }
                    }
                    else
                    {
                       
                        if (!((TreeNodeTag)e.Node.Tag).folderInfo.SynchronizationOn || ((TreeNodeTag)e.Node.Tag).alreadyShared)
                        {
                            e.Cancel = true;
                            return;
                        }
                    }
                }
                #endregion
                if (this.BeforeNodeSelected != null)
                {
                    // CurrentlySelectedFolder still returns the previous node's folder here,
                    // because the selection changes only after this event.
                    BeforeNodeSelected(CurrentlySelectedFolder(), e);
                }
            }
            catch (Exception ex)
            {
                TSLogger.LogError("TalleLix.SDK::OlFolderTree::treeView1_BeforeSelect", ex);
            }
        }
        private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            try
            {
                // The new node's folder is passed as sender, created on demand by
                // CurrentlySelectedFolder.
                if (NodeSelected != null)
                {
                    NodeSelected(CurrentlySelectedFolder(), e);
                }
                #region configures checked nodes
                if (e.Node.Checked)
                {
                    // When NodeSelected has subscribers, CurrentlySelectedFolder has already
                    // created the folder, so this matters only without them.
                    CreateOlFolderInNodeTag(e.Node);
                }
                #endregion
            }
            catch (Exception ex)
            {
                TSLogger.LogError("TalleLix.SDK::OlFolderTree::treeView1_AfterSelect", ex);
            }
        }
        /// <summary>
        /// Returns the cached folder object, or creates it through CreateOlFolderWithParents and
        /// stores it back into the boxed tag. Errors are logged and give null.
        /// </summary>
        private OlFolder CreateOlFolderInNodeTag(TreeNode tn)
        {
            try
            {
                if (((TreeNodeTag)tn.Tag).folderInfo != null)
                    return ((TreeNodeTag)tn.Tag).folderInfo;
                TreeNodeTag tag = (TreeNodeTag)tn.Tag;
                tag.folderInfo = CreateOlFolderWithParents(tn);
                tn.Tag = tag;
                return tag.folderInfo;
            }
            catch (Exception ex)
            {
                TSLogger.LogError("TalleLix.SDK.OlFolderTree::CreateOlFolderInNodeTag", ex);
            }
            return null;
        }
        #endregion
        #region public methods
        /// <summary>
        /// Returns the selected node's folder object, creating it on demand, or null when nothing
        /// is selected.
        /// </summary>
        public OlFolder CurrentlySelectedFolder()
        {
            try
            {
                if (this.treeView1.SelectedNode != null)
                {
                    return CreateOlFolderInNodeTag(this.treeView1.SelectedNode);
                }
            }
            catch (Exception ex)
            {
                TSLogger.LogError("TalleLix.SDK::OlFolderTree::CurrentlySelectedFolder", ex);
            }
            return null;
        }
        /// <summary>
        /// Returns the selected node, or null when there is none.
        /// </summary>
        public TreeNode CurrentlySelectedNode()
        {
            try
            {
                if ((this.treeView1 != null) && (this.treeView1.SelectedNode != null))
                {
                    return this.treeView1.SelectedNode;
                }
            }
            catch (Exception ex) 
            {
                TSLogger.LogError("TalleLix.SDK::OlFolderTree::CurrentlySelectedNode", ex);   
            }
            return null;
        }
        /// <summary>
        /// Returns a top-level node; an index out of range is logged and null is returned.
        /// </summary>
        public TreeNode ReturnNode(int index)
        {   
            try
            {
                return this.treeView1.Nodes[index];
            }
            catch (Exception ex)
            {
                TSLogger.LogError("TalleLix.SDK::OlFolderTree::ReturnNode", ex);
            }
            return null;
        }
        /// <summary>
        /// Depth-first search that compares each folder's entry ID and creates folder objects along
        /// the way. A match selects the node and ends the scan at that level.
        /// </summary>
        public void SelectActiveFolderRecursive(TreeNode node, string entryID)
        {
            foreach (TreeNode nd in node.Nodes)
            {
                CreateOlFolderInNodeTag(nd);
                // The comparison uses the OlFolder's EntryID, so the folder object must exist
                // first.
                if (((TreeNodeTag)nd.Tag).folderInfo.EntryID == entryID)
                {
                    this.SelectedNode = nd;
                    return;
                }
                else
                    SelectActiveFolderRecursive (nd, entryID);
            }
        }
        public void ChangeFolderView()
        {
            ChangeFolderView(this.treeView1.SelectedNode);
        }
        /// <summary>
        /// Repaints a node from its folder. Synchronized folders are bold, with an icon index equal
        /// to the folder type value, 13 higher when shared; others get a regular font and the plain
        /// type icon. Example: a synchronized, shared folder whose type value is 1 gets icon 14.
        /// </summary>
        public void ChangeFolderView(TreeNode tn)
        {
            try
            {
                OlFolder ofolder = ((TreeNodeTag)tn.Tag).folderInfo;
                if (ofolder.SynchronizationOn)
                {
                    Font font = this.Font;
                    tn.NodeFont = new Font(font, FontStyle.Bold);
                    // Appending and removing a space assigns Text again after the font change, so
                    // the node is laid out anew with the bold font.
                    tn.Text = tn.Text + " ";
                    tn.Text = tn.Text.Remove(tn.Text.Length - 1);
                    if (ofolder.SharingOn)
                    {
                        tn.ImageIndex = (int)ofolder.FolderType + 13;
                        tn.SelectedImageIndex = (int)ofolder.FolderType + 13;
                    }
                    else
                    {
                        tn.ImageIndex = (int)ofolder.FolderType ;
                        tn.SelectedImageIndex = (int)ofolder.FolderType ;
                    }
                }
                else
                {
                    // The regular font is based on the node's own font, or on the dialog font when
                    // the node has none.
                    Font font = (tn.NodeFont == null) ? SystemFonts.DialogFont : tn.NodeFont;
                    tn.NodeFont = new Font(font, FontStyle.Regular);
                    tn.Text = tn.Text + " ";
                    tn.Text = tn.Text.Remove(tn.Text.Length - 1);
                    tn.ImageIndex = (int)ofolder.FolderType ;
                    tn.SelectedImageIndex = (int)ofolder.FolderType ;
                }
                // Invalidate makes the tree repaint with the new font and icon.
                this.treeView1.Invalidate();
            }
            catch (Exception ex)
            {
                TSLogger.LogError("TalleLix.SDK::OlFolderTree::ChangeFolderView", ex);
            }
        }
        /// <summary>
        /// check whether synch wizzard tries to synchronize child folder with the same type as the parent folder
        /// </summary>
        private bool CheckChildFolderType(OlFolderType parentFldType, OlFolderType childFldType)
        {
            // Matches type families: each type matches only itself, except the mail family, where
            // a Drafts, mail or Inbox parent also accepts a Sent Items child. Example: an Inbox
            // parent with a Sent Items child gives true, a Calendar parent with a Tasks child
            // gives false, and a Sent Items parent gives false for every child.
            switch (parentFldType)
            {
                case OlFolderType.olCalendar:
                    switch (childFldType)
                    {
                        case OlFolderType.olCalendar:
                            return true;
                    }
                    break;
                case OlFolderType.olContacts:
                    switch (childFldType)
                    {
                        case OlFolderType.olContacts:
                            return true;
                    }
                    break;
                case OlFolderType.olJournal:
                    switch (childFldType)
                    {
                        case OlFolderType.olJournal:
                            return true;
                    }
                    break;
                case OlFolderType.olDrafts:
                case OlFolderType.olMailFolder:
                case OlFolderType.olInbox:
                    switch (childFldType)
                    {
                        case OlFolderType.olDrafts:
                        case OlFolderType.olMailFolder:
                        case OlFolderType.olInbox:
                        case OlFolderType.olSentMail:
                            return true;
                    }
                    break;
                case OlFolderType.olNotes:
                    switch (childFldType)
                    {
                        case OlFolderType.olNotes:
                            return true;
                    }
                    break;
                case OlFolderType.olTasks:
                    switch (childFldType)
                    {
                        case OlFolderType.olTasks:
                            return true;
                    }
                    break;
            }
            return false;
        }

        /// <param name="oFolder">parent OlFolder</param>
        /// <param name="node">selected Node</param>
        public void SetSame4Children(OlFolder oFolder, TreeNode node)
        {
            // Starts fresh lists, which ChangeFoldersArrayView later uses to repaint the changed
            // nodes.
            this.folders_list = new ArrayList();
            this.nodes_list = new ArrayList();
            SetSame4ChildrenRecursive(oFolder, node);
        }
        /// <summary>
        /// Copies the parent's settings into matching children that inherit from their parent and
        /// do not push settings to their own children, and descends only into those children. A
        /// copied child stops inheriting when the source does not apply settings to children or the
        /// child is not synchronized afterwards.
        /// </summary>
        private void SetSame4ChildrenRecursive(OlFolder oFolder, TreeNode node)
        {
            try
            {
                OlFolder currentOlFolder;
                foreach (TreeNode nd in node.Nodes)
                {
                    CreateOlFolderInNodeTag(nd);
                    currentOlFolder = ((TreeNodeTag)nd.Tag).folderInfo;                    
                    // All three conditions must hold. A child that applies its own settings to its
                    // children, or no longer inherits, keeps its settings and blocks the walk
                    // below it.
                    if (CheckChildFolderType(oFolder.FolderType, currentOlFolder.FolderType) 
                        && !currentOlFolder.ApplySettingsToChildren && currentOlFolder.InheritSettingsFromParent)
                    {
                        ((TreeNodeTag)nd.Tag).folderInfo.CopySettingsFrom(oFolder);
                        if (!oFolder.ApplySettingsToChildren || ! (((TreeNodeTag)nd.Tag).folderInfo.SynchronizationOn))
                            ((TreeNodeTag)nd.Tag).folderInfo.InheritSettingsFromParent = false;
                        folders_list.Add(((TreeNodeTag)nd.Tag).folderInfo);
                        nodes_list.Add(nd);
                        // The recursion keeps the original folder as the source, so grandchildren
                        // copy from it too.
                        SetSame4ChildrenRecursive(oFolder, nd);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure stops the walk, shows a warning and is logged; the lists keep what
                // was added before it.
                MessageBox.Show(this, resources.IDD_WRN_FAILED_TO_SAVE_CHILD_FOLDERS, resources.IDD_WRN_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                TSLogger.LogError("TalleLix.SDK::OlFolderTree::SetSame4ChildrenRecursive", ex);
            }
        }
         /// <summary>
         /// Dialog reused across the offline walk; its check box lets one answer cover the
         /// remaining shared folders.
         /// </summary>
         MsgBoxWithCheckBox msgBoxSetSynchOptions;

        /// <summary>
        /// Online, every matching descendant gets the inherit flag and, when inheriting, the
        /// parent's settings. Offline, the user is asked before folders that are shared are
        /// changed.
        /// </summary>
        public void SetSame4AllChildren(OlFolder oFolder, TreeNode node, bool inherit, bool inOffline)
        {
            this.folders_list = new ArrayList();
            this.nodes_list = new ArrayList();
            if (!inOffline)
            {
                SetSame4AllChildrenRecursive(oFolder, node, inherit);
            }
            else
            {
                msgBoxSetSynchOptions = new MsgBoxWithCheckBox();
                msgBoxSetSynchOptions.Message = "Do you want to set only synchronization settings on folder \" {0} \"";
                msgBoxSetSynchOptions.CheckBoxText = "Apply this setting to all subfolders.";
                SetSame4AllChildrenRecursiveInOffline(oFolder, node, inherit);
            }
        }
        /// <summary>
        /// Visits all descendants, even below children that do not match. Matching ones get
        /// InheritSettingsFromParent; when inheriting, they copy the settings, stop applying to
        /// their own children, and stop inheriting if they are not synchronized.
        /// </summary>
        private void SetSame4AllChildrenRecursive(OlFolder oFolder, TreeNode node, bool inherit)
        {
            try
            {
                OlFolder currentOlFolder;
                foreach (TreeNode nd in node.Nodes)
                {
                    CreateOlFolderInNodeTag(nd);
                    currentOlFolder = ((TreeNodeTag)nd.Tag).folderInfo;
                    if (CheckChildFolderType(oFolder.FolderType, currentOlFolder.FolderType))
                    {
                            currentOlFolder.InheritSettingsFromParent = inherit;
                        if (inherit)
                        {
                            ((TreeNodeTag)nd.Tag).folderInfo.CopySettingsFrom(oFolder);                            
                            ((TreeNodeTag)nd.Tag).folderInfo.ApplySettingsToChildren = false;
                            if (!((TreeNodeTag)nd.Tag).folderInfo.SynchronizationOn)
                                ((TreeNodeTag)nd.Tag).folderInfo.InheritSettingsFromParent = false;
                        }
                        // Matching folders are listed even when not inheriting, so their nodes are
                        // repainted too.
                        folders_list.Add(((TreeNodeTag)nd.Tag).folderInfo);
                        nodes_list.Add(nd);
                    }
                    SetSame4AllChildrenRecursive(oFolder, nd, inherit);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, resources.IDD_WRN_FAILED_TO_SAVE_CHILD_FOLDERS, resources.IDD_WRN_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                TSLogger.LogError("TalleLix.SDK::OlFolderTree::SetSame4AllChildrenRecursive", ex);
            }
        }
        /// <summary>
        /// Offline variant: matching folders copy the settings regardless of the inherit flag,
        /// after the user is asked about shared ones.
        /// </summary>
        private void SetSame4AllChildrenRecursiveInOffline(OlFolder oFolder, TreeNode node, bool inherit)
        {
            try
            {
                OlFolder currentOlFolder;
                foreach (TreeNode nd in node.Nodes)
                {
                    CreateOlFolderInNodeTag(nd);
                    currentOlFolder = ((TreeNodeTag)nd.Tag).folderInfo;
                    if (CheckChildFolderType(oFolder.FolderType, currentOlFolder.FolderType))
                    {
                        // check whether sharing is on
                        if (currentOlFolder.SharingOn)
                        {
                            // Without the box ticked, the user is asked for each folder. The
                            // message template is restored first because the previous Format call
                            // replaced it. Answering No skips this folder but still walks its
                            // children, and continue avoids walking them a second time at the end
                            // of the loop.
                            if (msgBoxSetSynchOptions.CheckBoxChecked == false)
                            {
                                msgBoxSetSynchOptions.Message = "Do you want to set only synchronization settings on folder \" {0} \"";
                                msgBoxSetSynchOptions.Message = string.Format(msgBoxSetSynchOptions.Message, nd.Text);
                                DialogResult ret = msgBoxSetSynchOptions.ShowDialog();
                                if (ret == DialogResult.No)
                                {
                                    SetSame4AllChildrenRecursiveInOffline(oFolder, nd, inherit);
                                    continue;
                                }
                                System.Windows.Forms.Application.DoEvents();
                            }
                            else
                            {
                                // With the box ticked, the remembered ApplyThisSetting answer
                                // decides for all further shared folders without asking.
                                if (msgBoxSetSynchOptions.ApplyThisSetting == false)
                                {
                                    SetSame4AllChildrenRecursiveInOffline(oFolder, nd, inherit);
                                    continue;
                                }
                            }
                        }
                        // The inherit flag is set before copying; a folder that is not
                        // synchronized afterwards stops inheriting.
                        currentOlFolder.InheritSettingsFromParent = inherit;
                            currentOlFolder.CopySettingsFrom(oFolder);                           
                            folders_list.Add(currentOlFolder);
                            nodes_list.Add(nd);
                            if (!currentOlFolder.SynchronizationOn)
                                currentOlFolder.InheritSettingsFromParent = false;
                    }
                    SetSame4AllChildrenRecursiveInOffline(oFolder, nd, inherit);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, resources.IDD_WRN_FAILED_TO_SAVE_CHILD_FOLDERS, resources.IDD_WRN_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                TSLogger.LogError("TalleLix.SDK::OlFolderTree::SetSame4AllChildrenRecursiveInOffline", ex);
            }
        }
        /// <summary>
        /// Walks up from the node to the nearest ancestor whose folder applies settings to
        /// children, and returns null once the top is passed. A failure is logged and the node
        /// reached so far is returned.
        /// </summary>
        public TreeNode ReturnNodeToInheritFrom(TreeNode tn)
        {
            TreeNode node = null;
            try
            {
                node = tn;
                do
                {
                    node = node.Parent;
                    if (node == null)
                        return null;
                } while (!((TreeNodeTag)node.Tag).folderInfo.ApplySettingsToChildren) ;
            }
            catch (Exception ex)
            {
                TSLogger.LogError("TalleLix.SDK::OlFolderTree::ReturnNodeToInheritFrom", ex);
            }
            return node;
        }
        /// <summary>
        /// Write-only; exceptions from setting the selection are ignored.
        /// </summary>
        public TreeNode SelectedNode
        {
            set
            {
                try
                {

                    this.treeView1.SelectedNode = value;
                }
                catch { }
            }
        }
        /// <summary>
        /// Repaints and expands every node collected by the last SetSame4 call. Before any such
        /// call the list is null, and the resulting failure is only logged.
        /// </summary>
        public void ChangeFoldersArrayView()
        {
            try
            {
                for (int i = 0; i < nodes_list.Count; i++)
                {
                    ChangeFolderView((TreeNode)nodes_list[i]);
                    ((TreeNode)nodes_list[i]).Expand();
                }
            }
            catch (Exception ex)
            {
                TSLogger.LogError("TalleLix.SDK::OlFolderTree::ChangeFoldersArrayView", ex);
            }
        }
        /// <summary>
        /// Raised each time a folder save completes, relayed by folderInfo_SaveComplete.
        /// </summary>
        public event System.EventHandler FolderSaved;
        /// <summary>
        /// A single handler instance is reused for all folders.
        /// </summary>
        EventHandler hFolderSaved;
        /// <summary>
        /// saves the OlFolders under the node (the root node if null)
        /// </summary>
        /// <param name="node"></param>
        /// <returns>full number of OlFolders saved</returns>
        public int SaveOlFolders(TreeNode node)
        {
            int fldrCount = 0 ;
            if (node == null)
                node = treeView1.Nodes[0];
            // The count is the number of direct children plus the recursive counts, so every
            // descendant is counted once. Example: three children, one of which has two
            // subfolders, give 3 + 2 = 5.
            fldrCount = node.Nodes.Count;
            if (hFolderSaved == null)
            {
                hFolderSaved = new EventHandler(folderInfo_SaveComplete);
            }
            // Every node below must already have its folder object, as after SetSynchForChecked.
            // Shared users are marked as changed so the save writes them.
            foreach (TreeNode nd in node.Nodes)
            {
                if (((TreeNodeTag)nd.Tag).folderInfo.SharedUsers != null)
                {
                    foreach (TeamServer.Client.OutlookItems.Contact c in ((TreeNodeTag)nd.Tag).folderInfo.SharedUsers)
                    {
                        c._wasChanged = true;
                    }
                }
                ((TreeNodeTag)nd.Tag).folderInfo.SaveComplete += hFolderSaved;
                ((TreeNodeTag)nd.Tag).folderInfo.Save(true, true);
                // Nested folders are saved through the same handler and added to the count.
                if (nd.Nodes.Count > 0)
                {
                    fldrCount += SaveOlFolders(nd);
                }
            }
            return fldrCount;
        }
        /// <summary>
        /// Collects the tags of folders that need a first synchronization or a new share. A folder
        /// is included when it is synchronized but not yet on the server, or synchronized and
        /// sharing but not yet shared. Example: an already synchronized folder with SharingOn that
        /// is not yet shared is included. Nodes without folder objects are skipped, but their
        /// children are still visited.
        /// </summary>
        private List<TreeNodeTag> GetOlFolders(TreeNode node, List<TreeNodeTag> folders)
        {
            if (node == null)
                node = treeView1.Nodes[0];
            foreach (TreeNode nd in node.Nodes)
            {
                // && binds before ||, so the condition has two complete alternatives, each
                // requiring a folder object and SynchronizationOn.
                if (((TreeNodeTag)nd.Tag).folderInfo != null && ((TreeNodeTag)nd.Tag).folderInfo.SynchronizationOn && !((TreeNodeTag)nd.Tag).alreadySynchronized
                    || (((TreeNodeTag)nd.Tag).folderInfo != null && ((TreeNodeTag)nd.Tag).folderInfo.SynchronizationOn && ((TreeNodeTag)nd.Tag).folderInfo.SharingOn && !((TreeNodeTag)nd.Tag).alreadyShared))
                {
                    if (((TreeNodeTag)nd.Tag).folderInfo.SharedUsers  != null)
                    {
                        foreach (TeamServer.Client.OutlookItems.Contact c in ((TreeNodeTag)nd.Tag).folderInfo.SharedUsers)
                        {
                            c._wasChanged = true;
                        }
                    }
                    // Adds a boxed copy of the tag; the folder object inside is shared with the
                    // node.
                    folders.Add((TreeNodeTag)nd.Tag);
                }
                GetOlFolders(nd, folders);

            }
            return folders;
        }
        /// <summary>
        /// Builds a new list on every read by walking the whole tree.
        /// </summary>
        public List<TreeNodeTag> Folders
        {
            get
            {
                return GetOlFolders(null, new List<TreeNodeTag>());
            }
        }
        /// <summary>
        /// Relays the completion with this control as sender and null event data.
        /// </summary>
        void folderInfo_SaveComplete(object sender, EventArgs e)
        {
            if (FolderSaved != null)
            {
                FolderSaved(this, null);
            }
        }
        private static void DisposeComObj(object obj)
        {
            TeamServer.Client.OutlookItems.OlData.OdSession.Dispose(obj);
        }
        /// <summary>
        /// Releases every node's objects and then the private folder. A tree without nodes makes
        /// Nodes[0] fail, and that failure is logged. Node tags are null afterwards.
        /// </summary>
        public void ReleaseMapiFolders()
        {
            try
            {
                ReleaseMapiFoldersRecursive(treeView1.Nodes[0]);
                if (PrivateFolder != null)
                    ((TSFolder)PrivateFolder).Dispose(true);
                PrivateFolder = null;
            }
            catch (Exception ex)
            {
                TSLogger.LogError("TalleLix.SDK.OlFolderTree::ReleaseMapiFolders", ex);
            }
        }
        /// <summary>
        /// Handles children first, then the node itself: disposes the folder object, releases the
        /// MAPI folder and clears Tag. A node whose Tag is already null, as on a second call, is
        /// skipped.
        /// </summary>
        void ReleaseMapiFoldersRecursive(TreeNode node)
        {
            foreach (TreeNode nd in node.Nodes)
            {
                ReleaseMapiFoldersRecursive(nd);
            }
            if (node.Tag != null)
            {
                TreeNodeTag tag = (TreeNodeTag)node.Tag;
                if (tag.folderInfo != null)
                {
                    ((TSFolder)tag.folderInfo).Dispose(true);
                    tag.folderInfo = null;
                }
                DisposeComObj(tag.mapiFolder);
                tag.mapiFolder = null;
                node.Tag = null;
            }
        }
#endregion
        /// <summary>
        /// Remembers the selected node before the components are disposed, then releases the
        /// folders whether or not disposing is true.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                try
                {
                    this.lastWorkingWith = this.treeView1.SelectedNode;
                }
                catch
                {
                    
                }
                components.Dispose();
            }
            ReleaseMapiFolders();
            base.Dispose(disposing);
        }
        #region Component Designer generated code
        /// <summary>
        /// Creates the single tree view child and gives the control a bold font. AddNode and
        /// ChangeFolderView base their bold node fonts on it, while the tree itself keeps a regular
        /// font.
        /// </summary>
        private void InitializeComponent()
        {
            this.treeView1 = new System.Windows.Forms.TreeView();
            this.SuspendLayout();
            // 
            // treeView1
            // 
            this.treeView1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.treeView1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.treeView1.FullRowSelect = true;
            this.treeView1.HideSelection = false;
            this.treeView1.Location = new System.Drawing.Point(0, 0);
            this.treeView1.Name = "treeView1";
            this.treeView1.Size = new System.Drawing.Size(297, 417);
            this.treeView1.TabIndex = 0;


            // 
            // OlFolderTree
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.treeView1);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.Name = "OlFolderTree";
            this.Size = new System.Drawing.Size(297, 417);
            this.ResumeLayout(false);
        }
        #endregion
        /// <summary>
        /// The only child control; every method in this class works through it.
        /// </summary>
        private System.Windows.Forms.TreeView treeView1;

    }
}
