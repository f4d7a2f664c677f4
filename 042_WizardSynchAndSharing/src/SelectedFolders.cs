/*
 * User control that lists, under a given tree node, the folders still waiting to be synchronized
 * or shared, with the pending action shown in a second column. FillListView clears the list and
 * walks the node's children. A leaf becomes a row if it has a pending action. For a parent,
 * GoDownTheNode first counts its pending descendants; if there are any, the parent gets a row
 * (grey when it has no action of its own), followed by indented rows for its subtree from
 * FillNodeWithChildren. The counters and the flag are fields shared by these recursive methods,
 * and callers reset them before each walk. Every row with an action also adds its tag to the list
 * returned by ListViewSelectedFolders.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using TalleLix.SDK;
using TreeNodeTag = TalleLix.SDK.OlFolderTree.TreeNodeTag;

namespace WizardSynchAndSharing
{
    public partial class SelectedFolders : UserControl
    {
        /// <summary>
        /// Number of descendants of the current parent pending synchronization; GoDownTheNode
        /// raises it and FillNodeWithChildren lowers it as rows are added.
        /// </summary>
        int numberOfSynch = 0;
        int numberOfShared = 0;
        /// <summary>
        /// Result of CheckSynchronizableChildren, cleared before each call.
        /// </summary>
        bool SynchronizableNodesExist = false;

        public Size ListViewSize
        {
            set
            {
                listView1.Size = value;
                // The second column is 18 pixels narrower than half the width; for example, a
                // width of 255 gives columns of 127 and 109.
                listView1.Columns[0].Width = listView1.Width / 2;
                listView1.Columns[1].Width = (listView1.Width / 2) - 18;
            }
        }

        /// <summary>
        /// ListViewSelectedFolders returns this same list instance and every FillListView clears
        /// it, so anyone holding it sees it change.
        /// </summary>
        private List<TreeNodeTag> foldersToSynch = new List<TreeNodeTag>();

        public SelectedFolders()
        {
            InitializeComponent();
        }

        public void FillListView(TreeNode node)
        {
            foldersToSynch.Clear();  
            listView1.Items.Clear();

            // Row images come from the tree's image list, indexed by each folder's FolderType.
            listView1.SmallImageList = OlFolderTree.olImages;
            FillListViewWithItems(node);            
        }

        public List<TreeNodeTag> ListViewSelectedFolders
        {
            get { return foldersToSynch; }
        }

        private void FillListViewWithItems(TreeNode node)
        {
            foreach (TreeNode n in node.Nodes)
            {
                //list folders from last (leaf)
                if (n.Nodes.Count == 0)
                {
                    // A folder is pending sharing when it is already synchronized, not yet shared
                    // and has sharing on. It is pending synchronization when synchronization is on
                    // and it is not yet synchronized. The two tests need opposite
                    // alreadySynchronized values, so a folder matches at most one of them.
                    if (((TreeNodeTag)n.Tag).alreadySynchronized && !((TreeNodeTag)n.Tag).alreadyShared && ((TreeNodeTag)n.Tag).folderInfo.SharingOn)
                    {
                        ListViewItem item = null;
                        item = listView1.Items.Add(((TeamServer.Client.SDK.TSFolder)((TreeNodeTag)n.Tag).folderInfo).Name, (int)((TreeNodeTag)n.Tag).folderInfo.FolderType);
                        item.SubItems.Add("Sharing");
                        item.Tag = ((TreeNodeTag)n.Tag).folderInfo;
                        foldersToSynch.Add((TreeNodeTag)n.Tag);
                    }
                    if (((TreeNodeTag)n.Tag).folderInfo.SynchronizationOn && !((TreeNodeTag)n.Tag).alreadySynchronized)
                    {
                        ListViewItem item = null;
                        item = listView1.Items.Add(((TeamServer.Client.SDK.TSFolder)((TreeNodeTag)n.Tag).folderInfo).Name, (int)((TreeNodeTag)n.Tag).folderInfo.FolderType);
                        // A folder pending synchronization that also has sharing on and is not yet
                        // shared is labelled with both actions.
                        if (((TreeNodeTag)n.Tag).folderInfo.SharingOn && !((TreeNodeTag)n.Tag).alreadyShared)
                        {
                            item.SubItems.Add("Synchronization&Sharing");
                        }
                        else
                        {
                            item.SubItems.Add("Synchronization");
                        }
                        item.Tag = ((TreeNodeTag)n.Tag).folderInfo;
                        foldersToSynch.Add((TreeNodeTag)n.Tag);
                    }
                }
                else //folder has children and should check them if some of them are checked
                {
                    // Reset here because GoDownTheNode only ever adds to these fields.
                    numberOfSynch = 0;
                    numberOfShared = 0;
                    // Records whether the parent got its own row, so the grey placeholder row
                    // below is added only when it did not.
                    bool added = false;
                    GoDownTheNode(n);

                    if (((TreeNodeTag)n.Tag).alreadySynchronized && !((TreeNodeTag)n.Tag).alreadyShared && ((TreeNodeTag)n.Tag).folderInfo.SharingOn)
                    {
                        ListViewItem item = null;
                        item = listView1.Items.Add(((TeamServer.Client.SDK.TSFolder)((TreeNodeTag)n.Tag).folderInfo).Name, (int)((TreeNodeTag)n.Tag).folderInfo.FolderType);
                        item.SubItems.Add("Sharing");
                        item.Tag = ((TreeNodeTag)n.Tag).folderInfo;
                        foldersToSynch.Add((TreeNodeTag)n.Tag);
                        added = true;
                    }
                    if (((TreeNodeTag)n.Tag).folderInfo.SynchronizationOn && !((TreeNodeTag)n.Tag).alreadySynchronized)
                    {
                        ListViewItem item = null;
                        item = listView1.Items.Add(((TeamServer.Client.SDK.TSFolder)((TreeNodeTag)n.Tag).folderInfo).Name, (int)((TreeNodeTag)n.Tag).folderInfo.FolderType);
                        if (((TreeNodeTag)n.Tag).folderInfo.SharingOn && !((TreeNodeTag)n.Tag).alreadyShared)
                        {
                            item.SubItems.Add("Synchronization&Sharing");
                        }
                        else
                        {
                            item.SubItems.Add("Synchronization");
                        }
                        item.Tag = ((TreeNodeTag)n.Tag).folderInfo;
                        foldersToSynch.Add((TreeNodeTag)n.Tag);
                        added = true;
                    }

                    // The subtree is listed only when some descendant is pending.
                    if (numberOfSynch > 0 || numberOfShared > 0)
                    {
                        //add grey folder
                        if (!added)
                        {
                            ListViewItem item = listView1.Items.Add(((TeamServer.Client.SDK.TSFolder)((TreeNodeTag)n.Tag).folderInfo).Name, (int)((TreeNodeTag)n.Tag).folderInfo.FolderType);
                            item.ForeColor = System.Drawing.SystemColors.GrayText;
                            item.BackColor = listView1.BackColor;
                            // Grey rows carry no folder and are not added to foldersToSynch.
                            item.Tag = null;
                        }

                        // With an empty prefix, direct children appear as "\Name", grandchildren
                        // as "  \Name", and each further level adds two more spaces.
                        FillNodeWithChildren(n, "");
                    }
                }
            }
        }


        /// <summary>
        /// Visits every descendant, not just the children, adding one to numberOfSynch or
        /// numberOfShared for each pending folder.
        /// </summary>
        private void GoDownTheNode(TreeNode node)
        {
            foreach (TreeNode n in node.Nodes)
            {
                if (((TreeNodeTag)n.Tag).folderInfo.SynchronizationOn && !((TreeNodeTag)n.Tag).alreadySynchronized)
                {
                    numberOfSynch++;
                }
                else if (((TreeNodeTag)n.Tag).alreadySynchronized && !((TreeNodeTag)n.Tag).alreadyShared && ((TreeNodeTag)n.Tag).folderInfo.SharingOn)
                {
                    numberOfShared++;
                }

                if (n.Nodes.Count > 0)
                {
                    GoDownTheNode(n);
                }
            }
        }

        private void FillNodeWithChildren(TreeNode node, string prefix)
        {
            foreach (TreeNode n in node.Nodes)
            {
                // Once both counters reach zero, every pending descendant has a row, so the method
                // returns and skips the remaining siblings. Outer levels also return at their next
                // child, because the counters are shared fields.
                if (numberOfSynch > 0 || numberOfShared > 0)
                {
                    ListViewItem item = null;
                    if (((TreeNodeTag)n.Tag).alreadySynchronized && !((TreeNodeTag)n.Tag).alreadyShared && ((TreeNodeTag)n.Tag).folderInfo.SharingOn)
                    {
                        item = listView1.Items.Add(prefix + "\\" + ((TeamServer.Client.SDK.TSFolder)((TreeNodeTag)n.Tag).folderInfo).Name);
                        item.SubItems.Add("Sharing");
                        item.Tag = ((TreeNodeTag)n.Tag).folderInfo;
                        foldersToSynch.Add((TreeNodeTag)n.Tag);
                        // Each added row lowers its counter. For example, a parent with one child
                        // pending sharing and two grandchildren pending synchronization starts at
                        // 2 and 1 and stops once all three rows are added.
                        numberOfShared--;
                    }
                    else if (((TreeNodeTag)n.Tag).folderInfo.SynchronizationOn && !((TreeNodeTag)n.Tag).alreadySynchronized)
                    {
                        item = listView1.Items.Add(prefix + "\\" + ((TeamServer.Client.SDK.TSFolder)((TreeNodeTag)n.Tag).folderInfo).Name);
                        if (((TreeNodeTag)n.Tag).folderInfo.SharingOn && !((TreeNodeTag)n.Tag).alreadyShared)
                        {
                            item.SubItems.Add("Synchronization&Sharing");
                        }
                        else
                        {
                            item.SubItems.Add("Synchronization");
                        }
                        item.Tag = ((TreeNodeTag)n.Tag).folderInfo;
                        foldersToSynch.Add((TreeNodeTag)n.Tag);
                        numberOfSynch--;
                    }
                    else //add grey folders for intermedite without synch.
                    {
                        // A folder with no action of its own gets a grey row only if some
                        // descendant is pending, so the indented path down to that descendant
                        // stays visible.
                        if (n.Nodes.Count > 0)
                        {
                            SynchronizableNodesExist = false;

                            CheckSynchronizableChildren(n);

                            if (SynchronizableNodesExist)
                            {
                                item = listView1.Items.Add(prefix + "\\" + ((TeamServer.Client.SDK.TSFolder)((TreeNodeTag)n.Tag).folderInfo).Name);
                                item.ForeColor = System.Drawing.SystemColors.GrayText;
                                item.BackColor = listView1.BackColor;
                            }
                        }
                    }

                    // Indents two more spaces for the child level, then restores the prefix so
                    // siblings keep this level's indent.
                    prefix += "  ";
                    FillNodeWithChildren(n, prefix);
                    prefix = prefix.Substring(0, prefix.Length - 2);
                }
                else return;
            }
        }
        /// <summary>
        /// Walks the whole subtree without stopping early and sets SynchronizableNodesExist when
        /// any folder is pending synchronization or sharing; the caller must clear the flag first.
        /// </summary>
        private void CheckSynchronizableChildren(TreeNode node)
        {
            foreach (TreeNode n in node.Nodes)
            {
                if (((TreeNodeTag)n.Tag).folderInfo.SynchronizationOn && !((TreeNodeTag)n.Tag).alreadySynchronized)
                {
                    SynchronizableNodesExist = true;                    
                }
                else if (((TreeNodeTag)n.Tag).alreadySynchronized && !((TreeNodeTag)n.Tag).alreadyShared && ((TreeNodeTag)n.Tag).folderInfo.SharingOn)
                {
                    SynchronizableNodesExist = true;                     
                }

                CheckSynchronizableChildren(n);
            }
        }
    }
}
