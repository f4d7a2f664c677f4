/*
 * Builds a tree of the session's public and shared folders, shows the user's permissions for the
 * selected folder, lets the user switch synchronization on or off per folder, and opens a
 * permissions editor. The constructor fills the tree and subscribes to the static connection-state
 * event. AfterSelect and the connection handler keep the right-hand panel and the Set Permissions
 * button in step with the selected node. The checkbox handler confirms with the user, restores
 * folders in Outlook when enabling, and persists the flag. FormClosed unsubscribes and disposes
 * the public root. Each node's Tag holds an OlFolder, except the top node and the "Shared Folders"
 * node, whose Tag is null.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using TeamServer.Classes.Factory;
using TeamServer.Client.OutlookItems;
using TeamServer.Client.SDK;
using TeamServer.Configuration;
using TeamServer.Logger;
using OutlookProvider;
using Exception = System.Exception;
using TalleLix.Common;
using TalleLix.Images;
using TalleLix.Login;
using OutShare.OlItems.Common;
using TalleLix.User;
using TeamServer.Client.SDK.Synchronization;


namespace TalleLix.SDK
{
	public class PublicFolderDlg : OshForm
	{
        #region members

        /// <summary>
        /// Public root taken from the session in the constructor; disposed and cleared in
        /// FormClosed, so it is null after the form closes.
        /// </summary>
        private TeamServer.Client.SDK.TSFolder publicF = null;

        /// <summary>
        /// Rows shown in the read-only permission list for non-calendar folders; each entry pairs a
        /// label with a TSPermissions bit.
        /// </summary>
        private TalleLix.User.PermissionList.PermissionListEntry[] allPermissions;
        /// <summary>
        /// Same rows as allPermissions with a "View Free/Busy" row inserted after Read; AfterSelect
        /// picks this list only for calendar folders.
        /// </summary>
        private TalleLix.User.PermissionList.PermissionListEntry[] calPermissions;

        // Events
        private TeamServer.Client.SDK.EventStateChangedHandler  event_ConnectionStateChanged;

        #endregion

        #region Static form methods

        /// <summary>
        /// Returns the result of OshForm.CreateForm whatever InvokeForm does afterwards.
        /// </summary>
        public static bool createForm(Form parent)
        {
            bool result = OshForm.CreateForm(parent, typeof(PublicFolderDlg));
            OshForm.InvokeForm(true); //dlg launched from Open Folder

            return result;
        }

        #endregion

        /// <summary>
        /// Null when nothing is selected or the selected node carries no folder, such as the top
        /// node or the "Shared Folders" node.
        /// </summary>
        private TeamServer.Client.OutlookItems.OlFolder SelectedFolder
        {
            get
            {
                if (c_treeView.SelectedNode == null)
                    return null;
                
                return (TeamServer.Client.OutlookItems.OlFolder)(c_treeView.SelectedNode.Tag);
            }
        }

		/// <summary>
		/// Protected, so instances come through createForm rather than direct construction.
		/// </summary>
		protected PublicFolderDlg()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            // The list only displays the user's bits here; changes go through the Set Permissions
            // dialog instead.
            c_permissions.ReadOnly = true;

            allPermissions = new PermissionList.PermissionListEntry[] {
                    new PermissionList.PermissionListEntry(TSPermissions.Create),
                    new PermissionList.PermissionListEntry(TSPermissions.Read),
                    new PermissionList.PermissionListEntry(TSPermissions.Modify),
                    new PermissionList.PermissionListEntry("Modify Own", TSPermissions.ModifyOwn),
                    new PermissionList.PermissionListEntry(TSPermissions.Delete),
                    new PermissionList.PermissionListEntry("Delete Own", TSPermissions.DeleteOwn),
                    new PermissionList.PermissionListEntry("Set Permissions (Department)", TSPermissions.SetPermissionsLocal),
                    new PermissionList.PermissionListEntry("Set Permissions (Service Account)", TSPermissions.SetPermissionsGlobal),
                    new PermissionList.PermissionListEntry("Set Web Access", TSPermissions.SetPermissionsExternal) };
            calPermissions = new PermissionList.PermissionListEntry[] {
                    new PermissionList.PermissionListEntry(TSPermissions.Create),
                    new PermissionList.PermissionListEntry(TSPermissions.Read),
                    new TalleLix.User.PermissionList.PermissionListEntry("View Free/Busy", TSPermissions.ViewFreeBusy),
                    new PermissionList.PermissionListEntry(TSPermissions.Modify),
                    new PermissionList.PermissionListEntry("Modify Own", TSPermissions.ModifyOwn),
                    new PermissionList.PermissionListEntry(TSPermissions.Delete),
                    new PermissionList.PermissionListEntry("Delete Own", TSPermissions.DeleteOwn),
                    new PermissionList.PermissionListEntry("Set Permissions (Department)", TSPermissions.SetPermissionsLocal),
                    new PermissionList.PermissionListEntry("Set Permissions (Service Account)", TSPermissions.SetPermissionsGlobal),
                    new PermissionList.PermissionListEntry("Set Web Access", TSPermissions.SetPermissionsExternal) };

            //Set default icons to the folder tree
            pictureBox1.Image = TalleLix.SDK.OlFolderTree.olImages32.Images[4];
            // Image index 4 is reused for the top node, the public root and the shared node, and
            // as the fallback 32-pixel picture in AfterSelect.
            c_treeView.ImageList = TalleLix.SDK.OlFolderTree.olImages;

            TreeNode root = c_treeView.Nodes.Add("OutShare Folders");
            root.ImageIndex = 4;
            root.SelectedImageIndex = 4;

            //All Public Folders
            publicF = TSSession.CurrentSession.RootFolder.PublicFolder;
            // When the session has no public root, the tree gets no public branch and FormClosed
            // has nothing to dispose.
            if (publicF != null)
            {
                TreeNode publicNode = root.Nodes.Add(publicF.Name);
                publicNode.Tag = publicF;
                publicNode.ImageIndex = 4;
                publicNode.SelectedImageIndex = 4;
                // Black means synchronization on and gray means off; FillNodes, the checkbox
                // handler and switchSyncRecursive use the same colors.
                publicNode.ForeColor = ((TeamServer.Client.OutlookItems.OlFolder)publicF).SynchronizationOn ? Color.Black : Color.Gray;
                // Subfolders are reloaded before enumeration so the tree reflects the current
                // folder list.
                publicF.ReloadFolders();

                foreach (TSFolder folder in publicF.Folders)
                    FillNodes(publicNode, (TeamServer.Client.OutlookItems.OlFolder)folder);
            }

            //Shared Folders
            TreeNode sharedNode = root.Nodes.Add("Shared Folders");
            sharedNode.ImageIndex = 4;
            sharedNode.SelectedImageIndex = 4;
            // Any exception while walking the shared headers is swallowed, leaving "Shared
            // Folders" partly filled or empty rather than failing the dialog.
            try
            {
                foreach (TSFolderHeader head in TSSession.CurrentSession.RootFolder.Shared)
                    FillNodes(sharedNode, (TeamServer.Client.OutlookItems.OlFolder)head.Folder);
            }
            catch {}

            // The initial selection is a node with a null Tag, which AfterSelect treats as a
            // container with no permissions panel.
            c_treeView.SelectedNode = sharedNode;
            root.ExpandAll();

            // Now start listening for events
            event_ConnectionStateChanged = new EventStateChangedHandler(TSSession_ConnectionStateChanged);
            // The event is static, so FormClosed must remove this handler; removing before adding
            // keeps at most one subscription for this delegate.
            TSSession.ConnectionStateChanged -= event_ConnectionStateChanged;
            TSSession.ConnectionStateChanged += event_ConnectionStateChanged;
        }

        private void TSSession_ConnectionStateChanged(ConnectionStateEnum state)
        {
            TreeNode node = c_treeView.SelectedNode;
            if (node == null)
                return;

            // Container nodes have a null Tag, so the button state is left unchanged for them.
            OlFolder folder = (OlFolder)node.Tag;
            if (folder == null)
                return;

            // The button is enabled only while connected and only if the folder reports at least
            // one set-permissions bit; the handler fires on every state change for whatever node is
            // selected.
            c_btn_SetPermissions.Enabled = (folder.AccessPermissions & (TSPermissions.SetPermissionsLocal | TSPermissions.SetPermissionsGlobal | TSPermissions.SetPermissionsExternal)) != 0 && state == ConnectionStateEnum.Connected;
        }

        /// <summary>
        /// Adds one node per folder and recurses depth-first through reloaded subfolders. A
        /// secondary-store folder gets no node of its own: node stays equal to parent, so its
        /// subfolders attach directly to the caller's node. A null folder adds nothing.
        /// </summary>
        protected void FillNodes(TreeNode parent, OlFolder folder)
        {
            if (folder == null)
                return;

            TreeNode node = parent;
            if (folder.FolderType != OlFolderType.olSecondaryStore)
            {
                node = parent.Nodes.Add(folder.Name);
                node.Tag = folder;

                if (folder.FolderType == OlFolderType.olPublicFolder)
                {
                    node.ImageIndex = 4;
                    node.SelectedImageIndex = 4;
                }
                else
                {
                    // The folder type's integer value is used directly as an image index, so the
                    // image list order must line up with the OlFolderType values.
                    node.ImageIndex = (int)folder.FolderType;
                    node.SelectedImageIndex = (int)folder.FolderType;
                }

                node.ForeColor = folder.SynchronizationOn ? Color.Black : Color.Gray;
            }

            folder.ReloadFolders();
            foreach (OlFolder subFolder in folder.Folders)
                FillNodes(node, subFolder);
        }

		/// <summary>
		/// Refreshes the right-hand panel for the newly selected node: picture, name, sync
		/// checkbox, permission list and Set Permissions button.
		/// </summary>
		private void c_treeView_AfterSelect(object sender, TreeViewEventArgs e)
		{
			TreeNode  newNode = e.Node;
			OlFolder   olFolder = (OlFolder)newNode.Tag;

			// Container node: only the name and default picture are shown; every folder-specific
			// control is hidden.
			if (olFolder == null)
			{
                pictureBox1.Image = TalleLix.SDK.OlFolderTree.olImages32.Images[4];
				this.c_lblFolderName.Text = newNode.Text;
				this.c_permissions.Visible = false;
				this.c_cb_DontSynch.Visible = false;
                this.label1.Visible = false;
                this.c_btn_SetPermissions.Visible = false;
				return;
			}

			this.c_cb_DontSynch.Visible = true;

			// For non-public folders, the permission list, its label and the button are visible
			// only if the user holds Read or ViewFreeBusy. The button is also enabled only with a
			// set-permissions bit and a live connection, matching the connection-state handler.
			if (olFolder.FolderType != OlFolderType.olPublicFolder)
			{
                pictureBox1.Image = TalleLix.SDK.OlFolderTree.olImages32.Images[4];
				this.c_permissions.Visible = (olFolder.AccessPermissions & TSPermissions.Read) != 0 || (olFolder.AccessPermissions & TSPermissions.ViewFreeBusy) != 0;
				this.label1.Visible = this.c_permissions.Visible;
                this.c_btn_SetPermissions.Visible = this.c_permissions.Visible;
                this.c_btn_SetPermissions.Enabled = (olFolder.AccessPermissions & (TSPermissions.SetPermissionsLocal | TSPermissions.SetPermissionsGlobal | TSPermissions.SetPermissionsExternal)) != 0 && TSSession.CurrentSession.ConnectionState == ConnectionStateEnum.Connected;
			}
			else 
			{
				this.c_permissions.Visible = false;
                this.c_btn_SetPermissions.Visible = false;
				this.label1.Visible = false; 
			}

			this.c_lblFolderName.Text = olFolder.Name;
			// Overwrites the earlier picture using the node's SelectedImageIndex in the 32-pixel
			// list, so that list must share indexes with the tree's image list.
			this.pictureBox1.Image = TalleLix.SDK.OlFolderTree.olImages32.Images[newNode.SelectedImageIndex];
			// The checkbox means "do not synchronize", hence the negation. Because its handler is
			// wired to Click rather than CheckedChanged, this assignment does not trigger the
			// confirmation dialog.
			this.c_cb_DontSynch.Checked = !olFolder.SynchronizationOn;
			
			// Exceptions from Initialize are swallowed, so the panel may keep the previous
			// folder's rows.
			try
			{
				if (olFolder.FolderType == OlFolderType.olCalendar)
					this.c_permissions.Initialize(calPermissions, (int)olFolder.AccessPermissions, 0);
				else
					this.c_permissions.Initialize(allPermissions, (int)olFolder.AccessPermissions, 0);
			}
			catch{}
		}

		/// <summary>
		/// Wired to Click, so Checked already holds the state the user just chose. Programmatic
		/// changes to Checked do not re-enter this method.
		/// </summary>
		private void c_cb_DontSynch_CheckedChanged(object sender, EventArgs e)
		{
			TreeNode node = c_treeView.SelectedNode;
			if (node == null)
				return;

			if (node.Tag == null)
				return;

			OlFolder   olFolder = (OlFolder)node.Tag;
			String      sWareMsg = "";
			
			// Chooses the text inserted into the confirmation message. Public folders and
			// secondary stores get the user variant. Folders lacking both Read and ViewFreeBusy in
			// AllowPermissions get the parent-folder variant. Any other folder gets the folder
			// variant.
			if (olFolder.FolderType == OlFolderType.olPublicFolder || olFolder.FolderType == OlFolderType.olSecondaryStore)
				sWareMsg = resources.IDD_PUBLIC_SYNCHOWNER_USER;
			else if ((olFolder.AllowPermissions &  TSPermissions.Read) == 0  && (olFolder.AllowPermissions &  TSPermissions.ViewFreeBusy) == 0 )
				sWareMsg = resources.IDD_PUBLIC_SYNCHOWNER_PARENTFOLDER;
			else
				sWareMsg = resources.IDD_PUBLIC_SYNCHOWNER_FOLDER;

			string s= c_cb_DontSynch.Checked ? resources.IDD_PUBLIC_DONOTSYNC : resources.IDD_PUBLIC_SYNCH;

			// The chosen DONOTSYNC or SYNCH format string receives sWareMsg as its {0} argument.
			if (MessageBox.Show(this, String.Format(s, sWareMsg), resources.IDD_WRN_CAPTION, MessageBoxButtons.YesNo) == DialogResult.No)
			{
				// Answering No flips the checkbox back; this again causes no Click, so there is no
				// second prompt.
				c_cb_DontSynch.Checked = !c_cb_DontSynch.Checked;
				return;
			}

			// True means synchronization is being switched on.
			bool val = !c_cb_DontSynch.Checked;

            Progress.ProgressEvents p= Progress.ShowProgress(this);

			// The order matters. When enabling, the folder is restored in Outlook before the flag
			// is set. The node color and the stored synchronizable flag are then updated. Only
			// after that are subfolders cascaded. Any exception skips the remaining steps and is
			// logged, and the progress window always closes.
			try
			{
				// if user decides to synch folder, first we have to make sure
				// that the folder exists in Outlook.
				// In turn it will sync all messages.
				if (val)
					RestoreFolderInOutlook(olFolder, p);

				olFolder.SynchronizationOn = val;
				node.ForeColor = olFolder.SynchronizationOn ? Color.Black : Color.Gray;
                new OlFolderAdapter().SetSynchronizable(olFolder.ID, val);

                // Now we have to switch sync status of all sudfolders
                if (olFolder.FolderType == OlFolderType.olPublicFolder  || olFolder.FolderType ==OlFolderType.olSecondaryStore)
					switchSyncRecursive(node, val, p);
			}
			catch(Exception ex)
			{
                TSLogger.LogError("OutShare.SDK.OublicFolderDlg.RestoreFolderInOutlook", ex);
            }
			finally
			{
                p.Close();
			}
		}

		/// <summary>
		/// Walks the node's children depth-first, setting each child's flag, color and stored
		/// synchronizable state. When enabling, it restores each child in Outlook after its flag is
		/// set. It relies on every child node holding an OlFolder Tag, which FillNodes guarantees.
		/// </summary>
		private void switchSyncRecursive(TreeNode node, bool val, Progress.ProgressEvents p)
		{
			OlFolder olFolder;

			foreach (TreeNode nd in node.Nodes)
			{
				olFolder= (OlFolder)nd.Tag;
				olFolder.SynchronizationOn= val;
				nd.ForeColor = val ? Color.Black : Color.Gray;
                new OlFolderAdapter().SetSynchronizable(olFolder.ID, val);

				if (val)
					RestoreFolderInOutlook(olFolder, p);

				switchSyncRecursive(nd, val, p);
			}

		}

        /// <summary>
        /// Looks up any existing Outlook folder, restores the folder, and then creates each item in
        /// Outlook with one progress step per unit. For example, a folder with 5 items initializes
        /// progress to 6 and gets 1 step after the folder and 5 after the items.
        /// </summary>
        private void RestoreFolderInOutlook(OlFolder folder, Progress.ProgressEvents p)
        {
            MAPIFolder oFolder = null;
            // A failed lookup leaves oFolder null, meaning no matching folder was found before the
            // restore.
            try { oFolder = TeamServer.Client.OutlookItems.OlData.OdSession.OlNS.GetFolderFromID(folder.EntryID, folder.StoreID); }
            catch { }

            p.Init(String.Format(resources.IDD_PUBLIC_RESTOREFOLDER, folder.Name), (folder as TSFolder).Items.Count+1);
            TeamServer.Client.OutlookItems.OlData.OdSession.Instance.RestoreFolderInOutlook(folder);
            
            if (oFolder != null)
            {
                try
                {
                    // A folder that already existed is renamed to match the server-side name.
                    if (oFolder.Name != folder.Name)
                        oFolder.Name = folder.Name;
                }
                catch(Exception ex)
                {
                    TSLogger.LogError("OutShare.SDK.OublicFolderDlg.RestoreFolderInOutlook", ex);
                }
            }
            else
                oFolder = TeamServer.Client.OutlookItems.OlData.OdSession.OlNS.GetFolderFromID(folder.EntryID, folder.StoreID);

            p.IncreaseProgress();

            // The first item that throws ends the loop, so the items after it are not created; the
            // error is logged.
            try
            {
                foreach (TSItemHeader h in (folder as TSFolder).Items)
                {
                    (h.Item as OlItem).CreateInOutlook();
                    p.IncreaseProgress();
                }
            }
            catch(Exception ex)
            {
                TSLogger.LogError("OutShare.SDK,PublicFolderDlg.RestoreFolderInOutlook", ex);
            }
        }

		private void c_btnClose_Click(object sender, EventArgs e)
		{
			// Bye, Bye
			this.Close();
		}

		/// <summary>
		/// Fetches shared users lazily, which needs a connection; without one, the user is told and
		/// nothing opens. It then builds an ID-keyed table of users and groups for
		/// SetPermissionsDlg. A user and a group with the same ID would make Hashtable.Add throw
		/// ArgumentException.
		/// </summary>
		private void c_btn_SetPermissions_Click(object sender, System.EventArgs e)
		{
            if (SelectedFolder == null)
                return;

            if (SelectedFolder.SharedUsers == null)
            {
                if (!LoginForm.EnsureConnection())
                {
                    //Too bad. We can't continue.
                    MessageBox.Show(this,
                        resources.IDD_WRN_NOUSERS,
                        resources.IDD_WRN_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    return;
                }

                SelectedFolder.GetSharedUsers();
            }

            // Uses the node's ImageIndex in the 32-pixel list for the dialog's folder picture.
            Image folderImage = TalleLix.Images.ImageList.olImages32.Images[c_treeView.SelectedNode.ImageIndex];

            Hashtable usersGroups = new Hashtable();
            foreach (Contact user in SelectedFolder.SharedUsers)
                usersGroups.Add(user.ID, user);
            foreach (Contact group in SelectedFolder.SharedGroups)
                usersGroups.Add(group.ID, group);

            TalleLix.User.SetPermissionsDlg dlg = new SetPermissionsDlg(SelectedFolder, usersGroups, folderImage, true);
            // OK applies the edited permissions; any other result calls Rollback on the folder to
            // drop pending changes.
            if (dlg.ShowDialog(this) == DialogResult.OK)
                dlg.ApplyPermissions();
            else
                SelectedFolder.Rollback();
        }

		private void PublicFolderDlg_Shown(object sender, EventArgs e)
		{
            // Calls the Win32 SetForegroundWindow on this form's handle once the form is first
            // displayed.
            OutlookActiveWindow.SetForegroundWindow(this.Handle);
        }

		private void PublicFolderDlg_FormClosed(object sender, FormClosedEventArgs e)
		{
			// Removes the static-event subscription made in the constructor so the event no longer
			// calls into this form.
			TSSession.ConnectionStateChanged -= event_ConnectionStateChanged;

            if (publicF != null)
            {
                publicF.Dispose(true);
                publicF = null;
            }
		}

		private void PublicFolderDlg_Load(object sender, EventArgs e)
        {
		}

		private void c_btnHelp_Click(object sender, System.EventArgs e)
		{
			// Show Help
			OutShareHelp.ShowHelp(this, "OutShare_Synchronizer/About_Public_Folder_Properties_form.htm");
		}

			#region Windows Form Designer generated code

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if(components != null)
				{
					components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PublicFolderDlg));
            this.c_treeView = new System.Windows.Forms.TreeView();
            this.c_lblFolderName = new System.Windows.Forms.Label();
            this.c_cb_DontSynch = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.c_permissions = new TalleLix.User.PermissionList();
            this.c_panel = new System.Windows.Forms.Panel();
            this.break1Label = new System.Windows.Forms.Label();
            this.c_btn_SetPermissions = new System.Windows.Forms.Button();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.c_btnHelp = new System.Windows.Forms.Button();
            this.c_btnClose = new System.Windows.Forms.Button();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.c_panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // c_treeView
            // 
            this.c_treeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c_treeView.HideSelection = false;
            this.c_treeView.Location = new System.Drawing.Point(0, 0);
            this.c_treeView.Name = "c_treeView";
            this.c_treeView.Size = new System.Drawing.Size(276, 435);
            this.c_treeView.TabIndex = 0;
            this.c_treeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.c_treeView_AfterSelect);
            // 
            // c_lblFolderName
            // 
            this.c_lblFolderName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.c_lblFolderName.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.c_lblFolderName.Location = new System.Drawing.Point(39, 6);
            this.c_lblFolderName.Name = "c_lblFolderName";
            this.c_lblFolderName.Size = new System.Drawing.Size(255, 23);
            this.c_lblFolderName.TabIndex = 2;
            this.c_lblFolderName.Text = "Corporate Publications";
            // 
            // c_cb_DontSynch
            // 
            this.c_cb_DontSynch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.c_cb_DontSynch.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.c_cb_DontSynch.Location = new System.Drawing.Point(6, 44);
            this.c_cb_DontSynch.Name = "c_cb_DontSynch";
            this.c_cb_DontSynch.Size = new System.Drawing.Size(288, 34);
            this.c_cb_DontSynch.TabIndex = 3;
            this.c_cb_DontSynch.Text = "Do not synchronize the selected folder on this computer";
            this.c_cb_DontSynch.UseVisualStyleBackColor = true;
            this.c_cb_DontSynch.Click += new System.EventHandler(this.c_cb_DontSynch_CheckedChanged);
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.Location = new System.Drawing.Point(3, 87);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(288, 38);
            this.label1.TabIndex = 4;
            this.label1.Text = "You have the following access permissions to this folder:";
            // 
            // c_permissions
            // 
            this.c_permissions.AllowPermissions = 0;
            this.c_permissions.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.c_permissions.DenyPermissions = 0;
            this.c_permissions.Location = new System.Drawing.Point(6, 125);
            this.c_permissions.Name = "c_permissions";
            this.c_permissions.Size = new System.Drawing.Size(282, 224);
            this.c_permissions.TabIndex = 5;
            // 
            // c_panel
            // 
            this.c_panel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.c_panel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.c_panel.Controls.Add(this.break1Label);
            this.c_panel.Controls.Add(this.c_btn_SetPermissions);
            this.c_panel.Controls.Add(this.c_lblFolderName);
            this.c_panel.Controls.Add(this.c_permissions);
            this.c_panel.Controls.Add(this.pictureBox1);
            this.c_panel.Controls.Add(this.label1);
            this.c_panel.Controls.Add(this.c_cb_DontSynch);
            this.c_panel.Location = new System.Drawing.Point(0, 0);
            this.c_panel.Name = "c_panel";
            this.c_panel.Size = new System.Drawing.Size(298, 432);
            this.c_panel.TabIndex = 6;
            // 
            // break1Label
            // 
            this.break1Label.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.break1Label.Location = new System.Drawing.Point(-4, 35);
            this.break1Label.Name = "break1Label";
            this.break1Label.Size = new System.Drawing.Size(307, 2);
            this.break1Label.TabIndex = 73;
            // 
            // c_btn_SetPermissions
            // 
            this.c_btn_SetPermissions.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.c_btn_SetPermissions.Location = new System.Drawing.Point(190, 355);
            this.c_btn_SetPermissions.Name = "c_btn_SetPermissions";
            this.c_btn_SetPermissions.Size = new System.Drawing.Size(98, 23);
            this.c_btn_SetPermissions.TabIndex = 6;
            this.c_btn_SetPermissions.Text = "Set Permissions";
            this.c_btn_SetPermissions.UseVisualStyleBackColor = true;
            this.c_btn_SetPermissions.Click += new System.EventHandler(this.c_btn_SetPermissions_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(2, 1);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(32, 32);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 1;
            this.pictureBox1.TabStop = false;
            // 
            // c_btnHelp
            // 
            this.c_btnHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.c_btnHelp.Location = new System.Drawing.Point(5, 453);
            this.c_btnHelp.Name = "c_btnHelp";
            this.c_btnHelp.Size = new System.Drawing.Size(75, 23);
            this.c_btnHelp.TabIndex = 7;
            this.c_btnHelp.Text = "Help";
            this.c_btnHelp.UseVisualStyleBackColor = true;
            this.c_btnHelp.Click += new System.EventHandler(this.c_btnHelp_Click);
            // 
            // c_btnClose
            // 
            this.c_btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.c_btnClose.Location = new System.Drawing.Point(508, 453);
            this.c_btnClose.Name = "c_btnClose";
            this.c_btnClose.Size = new System.Drawing.Size(75, 23);
            this.c_btnClose.TabIndex = 8;
            this.c_btnClose.Text = "Close";
            this.c_btnClose.UseVisualStyleBackColor = true;
            this.c_btnClose.Click += new System.EventHandler(this.c_btnClose_Click);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainer1.IsSplitterFixed = true;
            this.splitContainer1.Location = new System.Drawing.Point(5, 3);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.c_treeView);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.c_panel);
            this.splitContainer1.Size = new System.Drawing.Size(578, 435);
            this.splitContainer1.SplitterDistance = 276;
            this.splitContainer1.TabIndex = 9;
            // 
            // PublicFolderDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(586, 482);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.c_btnClose);
            this.Controls.Add(this.c_btnHelp);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "PublicFolderDlg";
            this.Text = "Public Folder Properties";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.PublicFolderDlg_FormClosed);
            this.Shown += new System.EventHandler(this.PublicFolderDlg_Shown);
            this.Load += new System.EventHandler(this.PublicFolderDlg_Load);
            this.c_panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion //#region Windows Form Designer generated code

        #endregion

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TreeView c_treeView;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Label c_lblFolderName;
		private System.Windows.Forms.CheckBox c_cb_DontSynch;
		private System.Windows.Forms.Label label1;
        private PermissionList c_permissions;
		private System.Windows.Forms.Panel c_panel;
        private System.Windows.Forms.Button c_btn_SetPermissions;
		private System.Windows.Forms.Button c_btnHelp;
		private System.Windows.Forms.Button c_btnClose;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.Label break1Label;
	}

    /// <summary>
    /// Supplies a zero-handle IWin32Window together with Win32 calls for locating a top-level
    /// window and activating it.
    /// </summary>
    public class OutlookActiveWindow : System.Windows.Forms.IWin32Window
    {
        /// <summary>
        /// FindWindow is declared to return int; BringToFront wraps that value in an IntPtr.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("User32.dll")]
        public static extern int FindWindow(String strClassName,
                                            String strWindowName);
        [System.Runtime.InteropServices.DllImport("User32.dll")]
        public static extern bool SetForegroundWindow(IntPtr hWnd);

        #region IWin32Window Members

        /// <summary>
        /// Always returns a zero pointer, so using this object as an owner gives no real owner
        /// window.
        /// </summary>
        public IntPtr Handle
        {
            get 
            {
                return new IntPtr(0);
            }
        }

        #endregion

        public OutlookActiveWindow()
        {
        }
        /// <summary>
        /// Finds a top-level window by the fixed class name and the given caption, then activates
        /// it. If no window matches, FindWindow returns 0 and that zero handle is passed on
        /// unchanged.
        /// </summary>
        public static void BringToFront(string windowCaption)
        {
            IntPtr wnd = new IntPtr(FindWindow("rctrl_renwnd32", windowCaption));
            SetForegroundWindow(wnd);
        }
    }
}
