/*
 * Lets the user pick a folder in a tree and edit its synchronization and sharing settings: on/off
 * flags, filters, shared users and whether settings are applied to subfolders. When a tree node is
 * selected, the folder's values are copied into the controls and a snapshot is taken in the nested
 * OlFolderSettings struct. Checkbox handlers then write edits straight into the live folder
 * object, and the snapshot is compared against it to detect unsaved edits, to roll them back, or
 * to spot sharing or synchronization being switched on or off. SaveSynchSharingSettings confirms,
 * optionally runs the first-synchronization dialog, saves the folder alone or with children, and
 * takes a new snapshot. Every saved folder is added to ChangedFolders, which is passed to the
 * static FolderSettingsChanged event when the form is closed with OK or Cancel.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using TalleLix.Common;
using TalleLix.Images;
using TalleLix.User;
using OutShare.OlItems.Common;
using TeamServer.Logger;
using TeamServer.Interfaces;
using TeamServer.Client.SDK;

using TeamServer.Client.OutlookItems;

using TeamServer.Client.OutlookItems.Sharing;
using TeamServer.Client.OutlookItems.Synchronization;


namespace TalleLix.SDK
{
	/// <summary>
	/// Settings form built on OshForm. Outside code opens it through the static createForm
	/// overloads, because the constructor is protected.
	/// </summary>
	public class SynchAndSharing : OshForm
	{
		/// <summary>
		/// The folder being edited. Checkbox handlers write into it directly, so it holds unsaved
		/// edits until they are saved, or until they are undone through
		/// compareFolderInfo.RollBackFolderToInitialState.
		/// </summary>
		TeamServer.Client.OutlookItems.OlFolder    folderInfo;
	    SharingUsersPane c_usersPane;
		private  static object    form_lock = new object();
	    /// <summary>
	    /// Created in SynchAndSharing_Shown. SaveOlFolder attaches it to the folder's SaveComplete
	    /// and folderInfo_SaveComplete detaches it. The same instance is used for both, so removal
	    /// matches the earlier addition.
	    /// </summary>
	    EventHandler saveCompleteHandler;
	    FormClosingEventHandler  formClosingEvent;
        /// <summary>
        /// Static backing field, so subscribers are shared by every instance of the form.
        /// OnFolderSettingsChanged raises it with ChangedFolders as the sender.
        /// </summary>
        static EventHandler folderSettingsChanged;
        /// <summary>
        /// Collects each folder saved during this form's lifetime. ArrayList.Add does not check for
        /// duplicates, so a folder applied twice appears twice.
        /// </summary>
        ArrayList ChangedFolders;
		/// <summary>
		/// Read once in the constructor. In trial mode checking Synchronize always installs the
		/// trial default filter, and the Apply filters box is forced back to its derived value.
		/// </summary>
		bool isTrial = false;
		private System.Windows.Forms.TabPage tabPage3;
		/// <summary>
		/// Tab to show. createForm sets it to tabPage1 or tabPage2, and it is reselected in
		/// PerformActivate, on Load and on every node selection.
		/// </summary>
		private System.Windows.Forms.TabPage activeTab;
	    private System.Windows.Forms.GroupBox groupBox3;
	    private System.Windows.Forms.Label label25;
	    private System.Windows.Forms.Label label22;
	    private System.Windows.Forms.Label label17;
	    private System.Windows.Forms.Label label9;
	    private System.Windows.Forms.Label label7;
	    private System.Windows.Forms.Label label2;
	    private System.Windows.Forms.Label label4;
	    private System.Windows.Forms.Label label23;
	    private System.Windows.Forms.Label label24;
        private System.Windows.Forms.TabPage tabPage2;
	    private System.Windows.Forms.Button button6;
	    private System.Windows.Forms.GroupBox groupBox2;
	    private System.Windows.Forms.CheckBox checkBoxSharingSetSame4All;
	    private System.Windows.Forms.Label label18;
	    private System.Windows.Forms.Label label16;
	    private System.Windows.Forms.CheckBox checkBoxSharingApply;
	    private System.Windows.Forms.Button buttonSharingSetPermissions;
	    private System.Windows.Forms.CheckBox checkBoxSharingPermitAccess;
        private System.Windows.Forms.TabPage tabPage1;
	    private System.Windows.Forms.Button button4;
	    private System.Windows.Forms.Button button2;
	    private System.Windows.Forms.GroupBox groupBox1;
	    private System.Windows.Forms.CheckBox checkBoxSynchSetSame4All;
	    private System.Windows.Forms.Label label3;
	    private System.Windows.Forms.CheckBox checkBoxSynchApply;
	    private System.Windows.Forms.CheckBox checkBoxSynchronize;
        private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.Button buttonSharingChange;
		private System.Windows.Forms.Button buttonSharingResetToDefaultFilters;
		private System.Windows.Forms.Button buttonSharingClearFilters;
		private System.Windows.Forms.TextBox textBoxSharingFilters;
		private System.Windows.Forms.Button buttonSharingApply;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonHelp;
		private System.Windows.Forms.Button buttonSynchChange;
		private System.Windows.Forms.Button buttonSynchResetToDefaultFilters;
		private System.Windows.Forms.Button buttonSynchClearFilters;
		private System.Windows.Forms.TextBox textBoxSynchronizationFilters;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button buttonSynchApply;
		private System.Windows.Forms.GroupBox groupBoxSynchronizationFilters;
		private System.Windows.Forms.GroupBox groupBoxSharingFilters;
        /// <summary>
        /// Delegates built once in the constructor so SubscribeToCheckBoxCheckedEvents can attach
        /// and detach all four as a group.
        /// </summary>
        private EventHandler event_checkBoxSynchronizeCheckedChanged = null;
        private EventHandler event_checkBoxSynchApplyCheckedChanged = null;
        private EventHandler event_checkBoxSharingPermitAccessCheckedChanged = null;
        private EventHandler event_checkBoxSharingApplyCheckedChanged = null;
		/// <summary>
		/// Kept so FormClosing can unsubscribe from the static TSSession event. Otherwise the
		/// session would keep calling into a closed form.
		/// </summary>
		TeamServer.Client.SDK.EventStateChangedHandler connectionHandler;
		private OlFolderTree olFolderTree1;
		/// <summary>
		/// Disabled placeholder boxes added by the constructor at the same spot as the real
		/// SetSame4All boxes, which the constructor hides.
		/// </summary>
		private System.Windows.Forms.CheckBox fakeCheckBoxSynchSetSame4All;
		private System.Windows.Forms.CheckBox fakeCheckBoxSharingSetSame4All;
		private System.Windows.Forms.Button buttonSharedUApply;
		/// <summary>
		/// Snapshot of the selected folder's state. It is a struct stored in a field, so its
		/// methods change the field in place; copying it to a local would make SaveState update the
		/// copy only.
		/// </summary>
		OlFolderSettings compareFolderInfo;
		/// <summary>
		/// Tree node the current folder inherits from, found by SetLink and selected when
		/// linkLabel1 is clicked.
		/// </summary>
		System.Windows.Forms.TreeNode linkNode;
		private System.Windows.Forms.Button button_RefreshSync;
		private System.Windows.Forms.Label label_FirstSynchFilters;
		private System.Windows.Forms.LinkLabel link_Parent;
		private System.Windows.Forms.Button b_Resynch;
		private System.Windows.Forms.Button b_Unbind;
		private System.Windows.Forms.TabControl tab_InheritParent;
		private System.Windows.Forms.TabPage tabPage5;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.LinkLabel linkLabel1;
		private System.Windows.Forms.Button btn_Resynch;
		private System.Windows.Forms.Button btn_Unbind;
        /// <summary>
        /// Assigned when the progress bar is shown. Hiding looks the bar up by the
        /// "SynchAndSharing" key instead of using this value.
        /// </summary>
        Progress.ProgressEvents progressEvents;
        private System.Windows.Forms.ToolTip ResynchronizeToolTip;
        /// <summary>
        /// Set by SharingOnOnChildFolder and never reset there. Once true, later calls keep
        /// returning true.
        /// </summary>
        bool sharingOnOnChildFolders = false;
        private System.Windows.Forms.Label labelTrial;
		private System.ComponentModel.IContainer components;

        /// <summary>
        /// Both accessors are MethodImplOptions.Synchronized. On a static member that serializes
        /// add and remove on the SynchAndSharing type.
        /// </summary>
        public static event EventHandler FolderSettingsChanged {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                folderSettingsChanged = (EventHandler)Delegate.Combine(folderSettingsChanged, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                folderSettingsChanged = (EventHandler)Delegate.Remove(folderSettingsChanged, value);
            }
        }
		/// <summary>
		/// Opens the form without presetting a folder or tab.
		/// </summary>
		public static bool createForm(Form parent)
		{
			return OshForm.CreateForm(parent, typeof(SynchAndSharing));
		}
		/// <summary>
		/// Stores entryID in the static OlFolderTree.LastWorkingNodeEntryID so PerformActivate can
		/// select that folder. activeTab 1 picks the synchronization page and 2 the sharing page;
		/// any other value leaves the tab choice unchanged. Exceptions are logged and the last
		/// assigned result, false if CreateForm threw, is returned.
		/// </summary>
		public static bool createForm(Form parent, int activeTab, string entryID)
		{
            bool result = false;
            try
            {
                OlFolderTree.LastWorkingNodeEntryID = entryID;
                result = OshForm.CreateForm(parent, typeof(SynchAndSharing));
                // If the shared OshForm.form is not a SynchAndSharing, no tab can be set on it. It
                // is only made visible.
                if (!(OshForm.form is SynchAndSharing))
                {
                    InvokeForm(true); // to prevent deadlock make form visible and return
                    return result;
                }

                switch (activeTab)
                {
                    case 1:
                        ((SynchAndSharing)form).activeTab = ((SynchAndSharing)form).tabPage1;
                        break;
                    case 2:
                        ((SynchAndSharing)form).activeTab = ((SynchAndSharing)form).tabPage2;
                        break;
                }
                InvokeForm(true); // to prevent deadlock make form visible and return
            }
            catch (Exception x)
            {
                TSLogger.LogError("TalleLix.SDK::SynchAndSharing::createForm", x);
            }

			return result;
		}
        
		/// <summary>
		/// Sets the entry ID, which the three-argument overload sets again, and opens on the
		/// synchronization tab.
		/// </summary>
		public static bool createForm(Form parent, string entryID)
		{
			OlFolderTree.LastWorkingNodeEntryID = entryID;
			return createForm(parent, 1, entryID);
		}

		/// <summary>
		/// Runs the base activation, then marshals to the UI thread. When called off that thread
		/// the whole method, base call included, reruns there through Invoke.
		/// </summary>
		public override void PerformActivate()
		{
			base.PerformActivate();

            if (InvokeRequired)
            {
                this.Invoke(new OshForm.DoAction(PerformActivate));
                return;
            }

			// Restores the requested tab first, then selects the folder remembered in
			// LastWorkingNodeEntryID.
			if (activeTab != null)
				((SynchAndSharing)(object)form).tabControl1.SelectedTab = activeTab;
			SelectActiveFolder(OlFolderTree.LastWorkingNodeEntryID);
		}
		/// <summary>
		/// Does nothing while the tree's fill thread is still running, when entryID is null or
		/// empty, or when that folder is already selected. Otherwise it searches recursively from
		/// the tree's first node. Errors are shown to the user in a message box.
		/// </summary>
		public void SelectActiveFolder(string entryID)
		{
			try
			{
				if(olFolderTree1.fillTreeThread.IsAlive) 
					return;

				if(string.IsNullOrEmpty(entryID))
					return;

				if(olFolderTree1.CurrentlySelectedFolder().EntryID == entryID)
					return;
				olFolderTree1.SelectActiveFolderRecursive(olFolderTree1.ReturnNode(0),entryID);
			}
			catch(Exception e)
			{
				MessageBox.Show(e.Message);
			}
		}
        /// <summary>
        /// Parent name shown in the unbind confirmation. SetLink fills it in.
        /// </summary>
        string parentToInherritSettingsFromName="";
		/// <summary>
		/// Builds the designer controls, then adjusts layout, hooks tree and users-pane events, and
		/// subscribes to connection changes. The checkbox handlers are created here but not
		/// attached; olFolderTree1_NodeSelected attaches them once the first folder's values are
		/// loaded. Any exception is logged, leaving a partly set up form.
		/// </summary>
		protected SynchAndSharing()
		{
			try
			{
				InitializeComponent();
				// The real SetSame4All boxes stay in the layout but are hidden. The two disabled
				// boxes below take their place at (9, 331).
				checkBoxSynchSetSame4All.Visible = checkBoxSharingSetSame4All.Visible = false;
				fakeCheckBoxSynchSetSame4All = new System.Windows.Forms.CheckBox();
				this.fakeCheckBoxSynchSetSame4All.AutoSize = true;
				this.fakeCheckBoxSynchSetSame4All.Enabled = false;
				this.fakeCheckBoxSynchSetSame4All.Location = new System.Drawing.Point(9, 331);
				this.fakeCheckBoxSynchSetSame4All.Name = "fakeCheckBoxSynchSetSame4All";
				this.fakeCheckBoxSynchSetSame4All.Size = new System.Drawing.Size(264, 17);
				this.fakeCheckBoxSynchSetSame4All.TabIndex = 40;
				this.fakeCheckBoxSynchSetSame4All.Text = "Set same settings for subfolders (available in next version)";
				this.fakeCheckBoxSynchSetSame4All.Enabled = false;
				this.groupBox1.Controls.Add(this.fakeCheckBoxSynchSetSame4All);

				fakeCheckBoxSharingSetSame4All = new System.Windows.Forms.CheckBox();
				this.fakeCheckBoxSharingSetSame4All.AutoSize = true;
				this.fakeCheckBoxSharingSetSame4All.Enabled = false;
				this.fakeCheckBoxSharingSetSame4All.Location = new System.Drawing.Point(9, 331);
				this.fakeCheckBoxSharingSetSame4All.Name = "checkBoxSharingSetSame4All";
				this.fakeCheckBoxSharingSetSame4All.Size = new System.Drawing.Size(264, 17);
				this.fakeCheckBoxSharingSetSame4All.TabIndex = 40;
				this.fakeCheckBoxSharingSetSame4All.Text = "Set same settings for subfolders (available in next version)";
				this.fakeCheckBoxSharingSetSame4All.Enabled = false;
				this.groupBox2.Controls.Add(this.fakeCheckBoxSharingSetSame4All);
				// Trial state also shows the red trial label in the synchronization filters group.
				isTrial = TalleLix.Common.AboutForm.IsTrial;
				labelTrial.Visible = isTrial;
			    olFolderTree1.TreeSize = this.olFolderTree1.Size;
			    // The delegate is stored so SynchAndSharing_FormClosing can Invoke itself with it
			    // when called off the UI thread.
			    formClosingEvent += new FormClosingEventHandler(SynchAndSharing_FormClosing);
				this.FormClosing += formClosingEvent;
				
				ChangedFolders = new ArrayList();
                // Moves the users pane from the designer's (2, 3) to (8, 3) and turns off its
                // advanced mode.
                this.c_usersPane.Location = new System.Drawing.Point(8, 3);
                this.c_usersPane.Name = "c_usersPane";
                this.c_usersPane.Size = new System.Drawing.Size(336, 348);
                this.c_usersPane.TabIndex = 0;
                this.c_usersPane.Advanced = false;

                // Built but not yet subscribed. Programmatic checkbox changes before the first
                // node selection therefore do not run these handlers.
                event_checkBoxSynchronizeCheckedChanged = new EventHandler(this.checkBoxSynchronize_CheckedChanged);
                event_checkBoxSynchApplyCheckedChanged = new EventHandler(this.checkBoxSynchApply_CheckedChanged);
                event_checkBoxSharingPermitAccessCheckedChanged = new EventHandler(this.checkBoxSharingPermitAccess_CheckedChanged);
                event_checkBoxSharingApplyCheckedChanged = new EventHandler(this.checkBoxSharingApply_CheckedChanged);
                this.c_usersPane.UsersChanged += new EventHandler(c_usersPane_UsersChanged);
                
				this.olFolderTree1.NodeSelected += new System.EventHandler(this.olFolderTree1_NodeSelected);
				this.olFolderTree1.BeforeNodeSelected += new System.EventHandler(this.olFolderTree1_BeforeNodeSelected);
				if (activeTab != null)
					((SynchAndSharing)form).tabControl1.SelectedTab = activeTab;
				connectionHandler = new TeamServer.Client.SDK.EventStateChangedHandler(TSSession_ConnectionStateChanged);
				// Removing before adding keeps exactly one subscription of this delegate on the
				// static event.
				TSSession.ConnectionStateChanged -= connectionHandler;
                TSSession.ConnectionStateChanged += connectionHandler;
			}
			catch (Exception x)
			{
				TSLogger.LogError("TalleLix.SDK::SynchAndSharing::SynchAndSharing", x);
			}
		}


        /// <summary>
        /// Detaching lets the code set checkbox values from the folder without the handlers writing
        /// back into folderInfo, creating default filters, showing warnings or enabling Apply.
        /// olFolderTree1_NodeSelected brackets its updates with false and true.
        /// </summary>
        private void SubscribeToCheckBoxCheckedEvents(bool subs)
        {
            if (subs)
            {
                this.checkBoxSynchronize.CheckedChanged += event_checkBoxSynchronizeCheckedChanged;
                this.checkBoxSynchApply.CheckedChanged += event_checkBoxSynchApplyCheckedChanged;
                this.checkBoxSharingPermitAccess.CheckedChanged += event_checkBoxSharingPermitAccessCheckedChanged;
                this.checkBoxSharingApply.CheckedChanged += event_checkBoxSharingApplyCheckedChanged;
            }
            else
            {
                this.checkBoxSynchronize.CheckedChanged -= event_checkBoxSynchronizeCheckedChanged;
                this.checkBoxSynchApply.CheckedChanged -= event_checkBoxSynchApplyCheckedChanged;
                this.checkBoxSharingPermitAccess.CheckedChanged -= event_checkBoxSharingPermitAccessCheckedChanged;
                this.checkBoxSharingApply.CheckedChanged -= event_checkBoxSharingApplyCheckedChanged;
            }
        }

		/// <summary>
		/// Offline: disables the server-dependent sharing controls and every control on the users
		/// tab except its Apply button. Online: derives enablement from the checkboxes. Filter
		/// buttons follow Apply filters, Users... and Apply filters follow Share, Resynchronize
		/// follows Synchronize, and the users Apply copies the sharing Apply. Other handlers also
		/// call it to reapply these rules after changing checkboxes.
		/// </summary>
		private void TSSession_ConnectionStateChanged(ConnectionStateEnum state)
		{
			try
			{
			    if (state == ConnectionStateEnum.Offline)
				{
				    buttonSharingSetPermissions.Enabled = false;
					buttonSharingChange.Enabled = false;
					buttonSharingResetToDefaultFilters.Enabled = false;
					buttonSharingClearFilters.Enabled = false;
                    checkBoxSharingPermitAccess.Enabled = false;
                    checkBoxSharingApply.Enabled = false;
					button_RefreshSync.Enabled = false;
					foreach (Control control in tabPage3.Controls)
						if (control != buttonSharedUApply)
							control.Enabled = false;
				}
				else // online
				{
					buttonSharingChange.Enabled = buttonSharingResetToDefaultFilters.Enabled
						= buttonSharingClearFilters.Enabled = checkBoxSharingApply.Checked;
					buttonSharingSetPermissions.Enabled = checkBoxSharingApply.Enabled = checkBoxSharingPermitAccess.Checked;
					checkBoxSharingPermitAccess.Enabled = true;
					button_RefreshSync.Enabled = checkBoxSynchronize.Checked;
					foreach (Control control in tabPage3.Controls)
						control.Enabled = true;
					buttonSharedUApply.Enabled = buttonSharingApply.Enabled;
				}
			}
			catch (Exception x)
			{
				TSLogger.LogError("TalleLix.SDK::SynchAndSharing::TSSession_ConnectionStateChanged", x);
			}
		}
		/// <summary>
		/// Any edit in the users pane counts as a pending change.
		/// </summary>
		private void c_usersPane_UsersChanged(object sender, EventArgs e)
		{
			enableApplyButtons(true);
		}

		/// <summary>
		/// Runs before the tree switches folders. If the live folder differs from the snapshot or
		/// the users pane was edited, the user picks Yes, No or Cancel. Yes saves and cancels the
		/// switch if saving fails. No rolls the folder back to the snapshot so the edits are
		/// dropped. Cancel keeps the current folder. The compare methods catch their own exceptions
		/// and report no change.
		/// </summary>
		private void olFolderTree1_BeforeNodeSelected(object sender, EventArgs e)
		{
			try
			{
				if (compareFolderInfo.isSharingSettingsChanged(folderInfo) || c_usersPane.WasChanged || compareFolderInfo.isSynchSettingsChanged(folderInfo))
				{
					MessageBoxButtons buttons = MessageBoxButtons.YesNoCancel;
					DialogResult result = MessageBox.Show(this, resources.IDD_SAVESETTINGS,
						resources.IDD_CAPTION, buttons, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
					if (result == DialogResult.Yes)
					{
						if (!SaveSynchSharingSettings())
						{
							((System.Windows.Forms.TreeViewCancelEventArgs)e).Cancel = true;
						}
					}
					else if (result == DialogResult.No)
					{
						compareFolderInfo.RollBackFolderToInitialState(folderInfo);
					}
					else if (result == DialogResult.Cancel)
					{
						((System.Windows.Forms.TreeViewCancelEventArgs)e).Cancel = true;
					}
				}
			}
			catch (Exception x)
			{
				TSLogger.LogError("TalleLix.SDK::SynchAndSharing::olFolderTree1_BeforeNodeSelected", x);
			}
		}

		/// <summary>
		/// Loads the newly selected folder. The checkbox handlers are detached first so filling the
		/// controls does not write back into the folder. The snapshot is taken before the controls
		/// are filled, so pending-change checks start from the folder's stored state. The users tab
		/// is added or removed to match SharingOn. Users are loaded now only if that tab is
		/// showing. Finally handlers are reattached and the connection rules reapplied.
		/// </summary>
		private void olFolderTree1_NodeSelected(object sender, EventArgs e)
		{
			try
			{
                SubscribeToCheckBoxCheckedEvents(false);
				if (activeTab != null)
					tabControl1.SelectedTab = activeTab;

				folderInfo = olFolderTree1.CurrentlySelectedFolder();
				// Labels both main checkboxes with the folder name, shortened to fit.
				SetChecBoxesTexts(folderInfo.Name, checkBoxSynchronize, checkBoxSharingPermitAccess);
				// set up checkBoxes
				TreeViewEventArgs treViewEventArgs = (TreeViewEventArgs)e;
				compareFolderInfo.SaveState(folderInfo);
				// The subfolder option is only enabled when the tree tag says the node has
				// children to synchronize.
				checkBoxSynchSetSame4All.Enabled = checkBoxSharingSetSame4All.Enabled 
					= ((OlFolderTree.TreeNodeTag)treViewEventArgs.Node.Tag).hasChildrenForSynchronization;
				SynchFormWithFilter();
				SynchLabel_SetSame4All(folderInfo);

                // While the folder is being resent, Apply stays disabled even if the form is
                // edited later by the load itself.
                if (folderInfo.SavingState == OlFolder.FolderSavingState.Resending)
                   enableApplyButtons(false);
				if (folderInfo.SharingOn && !tabControl1.TabPages.Contains(tabPage3))
				{
					tabControl1.TabPages.Add(tabPage3);
				}
				else if(!folderInfo.SharingOn)
				{
					if(tabControl1.TabPages.Contains(tabPage3))
						tabControl1.TabPages.Remove(tabPage3);
					buttonSharingSetPermissions.Enabled = false;
				}
				c_usersPane.Reset();
				// Index 2 is the users tab only while tabPage3 is present as the third page, which
				// the block above ensures when sharing is on.
				if (tabControl1.SelectedIndex == 2) // active tab is User tab
				{
					c_usersPane.Initialize(folderInfo);
					compareFolderInfo.SaveUsers(folderInfo);
				}
				// Clearing Tag makes the next switch to the users tab reload users for this
				// folder.
				tabPage3.Tag = null;
                SubscribeToCheckBoxCheckedEvents(true);
                TSSession_ConnectionStateChanged(TSSession.CurrentSession.ConnectionState);
			}
			catch (Exception x)
			{
				TSLogger.LogError("TalleLix.SDK::SynchAndSharing::olFolderTree1_NodeSelected", x);
			}
		}
		/// <summary>
		/// Shortens the folder name one character at a time until its measured width is at most 90
		/// pixels for the synchronize box. It then continues from that shortened name down to 70
		/// pixels for the share box. For example, a name measuring 120 px loses trailing characters
		/// until it measures 90 or less and gets "..." appended; the ellipsis is not part of the
		/// measurement. An empty name, or a measurement failure returning 0, ends the loop at once.
		/// </summary>
		private void SetChecBoxesTexts(string FolderName, CheckBox checkBoxSynchronize, CheckBox checkBoxSharingPermitAccess)
		{
			string elidedFolderName = FolderName;
			int width = getStringWidth(elidedFolderName, checkBoxSynchronize.Font);
			while (width > 90)
			{
				elidedFolderName = elidedFolderName.Substring(0, elidedFolderName.Length - 1);
				width = getStringWidth(elidedFolderName, checkBoxSynchronize.Font);
			}
			if (FolderName.Length > elidedFolderName.Length)
				checkBoxSynchronize.Text = string.Format(resources.CHECKBOX_SYCH_THIS_FOLDER, (elidedFolderName + "..."));
			else
				checkBoxSynchronize.Text = string.Format(resources.CHECKBOX_SYCH_THIS_FOLDER, elidedFolderName);

			width = getStringWidth(elidedFolderName, checkBoxSharingPermitAccess.Font);
			while (width > 70)
			{
				elidedFolderName = elidedFolderName.Substring(0, elidedFolderName.Length - 1);
				width = getStringWidth(elidedFolderName, checkBoxSharingPermitAccess.Font);
			}
			if (FolderName.Length > elidedFolderName.Length)
				checkBoxSharingPermitAccess.Text = string.Format(resources.CHECKBOX_SHARE_THIS_FOLER, (elidedFolderName + "..."));
			else
				checkBoxSharingPermitAccess.Text = string.Format(resources.CHECKBOX_SHARE_THIS_FOLER, elidedFolderName);
		}
		/// <summary>
		/// Measures with a Graphics created from the synchronize checkbox and disposes it. The
		/// float width is truncated to int. On failure it logs and returns 0, which stops the
		/// shortening loops.
		/// </summary>
		private int getStringWidth(string text, System.Drawing.Font font)
		{
			int width = 0;
			try
			{
				Graphics graphics = this.checkBoxSynchronize.CreateGraphics();
				width = (int)graphics.MeasureString(text, font).Width;
				graphics.Dispose();
			}
			catch(Exception x)
			{
                TSLogger.LogError("SynchAndSharing/getStringWidth()", x);
			}
			return width;
		}

		/// <summary>
		/// Sets the captions of the hidden subfolder checkboxes by folder kind; Inbox, Drafts,
		/// Posts and Sent all say Mail. Folder types outside the switch keep the previous caption.
		/// </summary>
		private void SynchLabel_SetSame4All(OlFolder fType)
		{
			try
			{
				switch (fType.FolderType)
				{
				case OlFolderType.Appointment:
					checkBoxSharingSetSame4All.Text = checkBoxSynchSetSame4All.Text 
						= "Set same settings for all Calendar type subfolders";
					break;
				case OlFolderType.Task:
					checkBoxSharingSetSame4All.Text = checkBoxSynchSetSame4All.Text = 
						"Set same settings for all Task type subfolders";
					break;
				case OlFolderType.Inbox:
				case OlFolderType.Drafts:
				case OlFolderType.Posts:
					checkBoxSharingSetSame4All.Text = checkBoxSynchSetSame4All.Text = 
						"Set same settings for all Mail type subfolders";
					break;
				case OlFolderType.Sent:
					checkBoxSharingSetSame4All.Text = checkBoxSynchSetSame4All.Text = 
						"Set same settings for all Mail type subfolders";
					break;
				case OlFolderType.Contact:
					checkBoxSharingSetSame4All.Text = checkBoxSynchSetSame4All.Text = 
						"Set same settings for all Contact type subfolders";
					break;
				}
			}
			catch (Exception x)
			{
				TSLogger.LogError("TalleLix.SDK::SynchAndSharing::SynchLabel_SetSame4All", x);
			}
		}

		/// <summary>
		/// Copies folderInfo into the tabs. Apply filters shows checked only when the filter flag
		/// is on and the filter text is non-empty, and the description box shows text only when
		/// that box is checked. The Change, Reset and Clear buttons follow the stored FilterOn flag
		/// rather than the checkbox. Outside NodeSelected the checkbox handlers are attached, so
		/// these assignments can run them; the closing enableApplyButtons(false) still leaves Apply
		/// disabled.
		/// </summary>
		private void SynchFormWithFilter()
		{
			try
			{
                    bool InheritSettings = false;
                    tabControl1.Visible = !InheritSettings;

                    tab_InheritParent.Visible = InheritSettings;

                    if (tab_InheritParent.Visible)
                    {
                        SetLink();
                        enableApplyButtons(true);
                        return;
                    }

                    // The subfolder option is taken from the folder only when it is enabled for
                    // this node; otherwise both boxes are cleared.
                    if (checkBoxSynchSetSame4All.Enabled)
                            checkBoxSharingSetSame4All.Checked = checkBoxSynchSetSame4All.Checked
                                = folderInfo.ApplySettingsToChildren;
                    else
                            checkBoxSharingSetSame4All.Checked = checkBoxSynchSetSame4All.Checked
                                = false;

                    checkBoxSynchronize.Checked = folderInfo.SynchronizationOn;
                    checkBoxSynchApply.Enabled = folderInfo.SynchronizationOn;
                    if (folderInfo.SynchronizationOn)
                            checkBoxSynchApply.Checked = folderInfo.SynchFilterOn & !string.IsNullOrEmpty(folderInfo.SynchFilter.ToString());
                    else
                            checkBoxSynchApply.Checked = false;
                    
                    if (checkBoxSynchApply.Checked)
                            textBoxSynchronizationFilters.Text = folderInfo.SynchFilter.ToString();
                    else
                            textBoxSynchronizationFilters.Text = "";
                    buttonSynchChange.Enabled = folderInfo.SynchFilterOn;
                    buttonSynchResetToDefaultFilters.Enabled = folderInfo.SynchFilterOn;
                    buttonSynchClearFilters.Enabled = folderInfo.SynchFilterOn;

                    // Sharing controls follow the same rules as the synchronization block above,
                    // using the sharing flags and filter.
                    checkBoxSharingPermitAccess.Checked = folderInfo.SharingOn;
                    checkBoxSharingApply.Enabled = folderInfo.SharingOn;
                    if (folderInfo.SharingOn)
                            checkBoxSharingApply.Checked = folderInfo.SharingFilterOn & !string.IsNullOrEmpty(folderInfo.SharingFilter.ToString());
                    else
                            checkBoxSharingApply.Checked = false;
                    if (checkBoxSharingApply.Checked)
                            textBoxSharingFilters.Text = folderInfo.SharingFilter.ToString();
                    else
                            textBoxSharingFilters.Text = "";
                    buttonSharingChange.Enabled = folderInfo.SharingFilterOn;
                    buttonSharingResetToDefaultFilters.Enabled = folderInfo.SharingFilterOn;
                    buttonSharingClearFilters.Enabled = folderInfo.SharingFilterOn;
                    SetDescriptionForFirstSynchFilter();
                enableApplyButtons(false);
			}
			catch (Exception x)
			{
				TSLogger.LogError("TalleLix.SDK::SynchAndSharing::SynchFormWithFilter", x);
			}
		}

		/// <summary>
		/// Finds the tree node this folder inherits from and shows its name in the link. If no such
		/// node exists, inheritance is cleared on this folder and its children and the form is
		/// reloaded from the folder.
		/// </summary>
		private void SetLink()
		{
			linkNode = olFolderTree1.ReturnNodeToInheritFrom(olFolderTree1.CurrentlySelectedNode());
			if (linkNode != null)
			{
				parentToInherritSettingsFromName = linkLabel1.Text = ((TeamServer.Client.SDK.TSFolder)((OlFolderTree.TreeNodeTag)linkNode.Tag).folderInfo).Name;
			}
			else 
			{
				folderInfo.InheritSettingsFromParent = false;
				olFolderTree1.SetSame4AllChildren(folderInfo, olFolderTree1.CurrentlySelectedNode(),false, false);
				SynchFormWithFilter();
			}

		}
		private void linkLabel1_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			if (linkNode != null)
				olFolderTree1.SelectedNode  = linkNode;
		}
		/// <summary>
		/// Raises the event only when it has subscribers and at least one folder was saved. The
		/// sender is the ChangedFolders list and the args are null. The return value tells
		/// buttonOK_Click_1 whether anything was reported.
		/// </summary>
		private bool OnFolderSettingsChanged()
		{
			if (folderSettingsChanged != null && ChangedFolders.Count > 0)
			{
				folderSettingsChanged(ChangedFolders, null);
				return true;
			}
			return false;
		}

        /// <summary>
        /// Shows the first-synchronization filter description only for synchronized folders that
        /// are not contacts. A null filter shows the "off" resource text, and any other case blanks
        /// the label.
        /// </summary>
        private void SetDescriptionForFirstSynchFilter()
        {
                if (folderInfo.SynchronizationOn && folderInfo.FolderType != OlFolderType.Contact)
                {
                    label_FirstSynchFilters.Text = folderInfo.FirstSynchFilter != null ? folderInfo.FirstSynchFilter.ToString(folderInfo.FolderType) : resources.IDD_FIRSTSYNCFILTER_OFF;
                }
                else label_FirstSynchFilters.Text = "";
        }
		/// <summary>
		/// Handler of the synchronization Change... button. It opens the filter dialog modally and
		/// then takes its olFilter without checking the dialog result.
		/// </summary>
		private void button1_Click(object sender, System.EventArgs e)
		{
			try
			{
				SynchFilters synchFilters = new SynchFilters(folderInfo);
				synchFilters.ShowDialog (this);
				folderInfo.SynchFilter = synchFilters.olFilter;
				textBoxSynchronizationFilters.Text = folderInfo.SynchFilter.ToString();
				enableApplyButtons(true);
			}
			catch (Exception x)
			{
				TSLogger.LogError("TalleLix.SDK::SynchAndSharing::button1_Click", x);
			}
		}

		/// <summary>
		/// Sharing counterpart of the synchronization Change... handler, using the sharing filter
		/// dialog and field.
		/// </summary>
		private void buttonChange_Click(object sender, System.EventArgs e)
		{
			try
			{
				SharingFilters sharingFilters = new SharingFilters(folderInfo);
				sharingFilters.ShowDialog (this);
				folderInfo.SharingFilter = sharingFilters.olFilter;
				textBoxSharingFilters.Text = folderInfo.SharingFilter.ToString();

				enableApplyButtons(true);
			}
			catch(Exception x)
			{
				TSLogger.LogError("TalleLix.SDK::SynchAndSharing::buttonChange_Click", x);
			}
		}

		/// <summary>
		/// Ignored while the tree is still being filled. Settings already applied with Apply are
		/// saved, so they are reported through FolderSettingsChanged before closing.
		/// </summary>
		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			if(olFolderTree1.fillTreeThread.IsAlive) return;
			OnFolderSettingsChanged();
			Close();
		}

		/// <summary>
		/// Writes the flag into the folder, then picks the filter to show. A new default filter
		/// replaces the current one when there is none, when synchronization has just been turned
		/// on relative to the snapshot, or in trial mode whenever the box is checked; &amp;&amp;
		/// binds tighter than ||. Example: snapshot off and user checks the box, so
		/// SynchronizationTurnedOn is true, the default filter is installed, and Apply filters is
		/// checked if its text is non-empty.
		/// </summary>
		private void checkBoxSynchronize_CheckedChanged(object sender, System.EventArgs e)
		{
			try
			{
				folderInfo.SynchronizationOn = checkBoxSynchronize.Checked;
				checkBoxSynchApply.Enabled = checkBoxSynchronize.Checked;
				string filterText;

				if (folderInfo.SynchFilter == null || compareFolderInfo.SynchronizationTurnedOn(folderInfo) || isTrial && checkBoxSynchronize.Checked)
				{
					if (!isTrial)
						folderInfo.SynchFilter = OlFilter.CreateSynchFilter(folderInfo.FolderType);
					else // for eval purpose only
						folderInfo.SynchFilter = OlFilter.CreateTrialSychFilter(folderInfo.FolderType);
					filterText = folderInfo.SynchFilter.ToString();
				}
				else
					filterText = folderInfo.SynchFilter.ToString();
				
				if (!checkBoxSynchronize.Checked)
				{
					// Sharing needs synchronization, so unchecking also clears Share, which runs
					// the sharing handler and removes the users tab.
					checkBoxSharingPermitAccess.Checked = false;
					checkBoxSynchApply.Checked = false;
				}
                else if(!string.IsNullOrEmpty(filterText))
                    checkBoxSynchApply.Checked = true;


				// Filter buttons are usable only when Apply filters is both checked and enabled,
				// so they go dark when synchronization is off.
				buttonSynchChange.Enabled =
					buttonSynchResetToDefaultFilters.Enabled = 
					buttonSynchClearFilters.Enabled = checkBoxSynchApply.Checked & checkBoxSynchApply.Enabled;

				if (checkBoxSynchApply.Checked && checkBoxSynchronize.Checked)
					textBoxSynchronizationFilters.Text = filterText;
				else
					textBoxSynchronizationFilters.Text = "";

				enableApplyButtons(true);
			}
			catch (Exception x)
			{
				TSLogger.LogError("TalleLix.SDK::SynchAndSharing::checkBoxSynchronize_CheckedChanged", x);
			}
		}
		/// <summary>
		/// In trial mode the user cannot change Apply filters. The box is forced back to
		/// "synchronizing with a non-empty filter" and a tooltip shows for 3000 ms. The handler is
		/// detached around that assignment so it does not recurse; removing a new delegate works
		/// because delegates with the same target and method compare equal.
		/// </summary>
		private void checkBoxSynchApply_CheckedChanged(object sender, System.EventArgs e)
		{
			try
			{
				if (isTrial)
				{
					checkBoxSynchApply.CheckedChanged -= new System.EventHandler(this.checkBoxSynchApply_CheckedChanged);
					checkBoxSynchApply.Checked = checkBoxSynchronize.Checked && folderInfo.SynchFilter != null && !string.IsNullOrEmpty(folderInfo.SynchFilter.ToString());
					ResynchronizeToolTip.RemoveAll();
					ResynchronizeToolTip.Show(resources.IDD_WRN_TRIAL_TURNOFFFILTER, checkBoxSynchApply, 3000);
					checkBoxSynchApply.CheckedChanged += new System.EventHandler(this.checkBoxSynchApply_CheckedChanged);
				}
                // The stored flag follows the box after any trial correction. The buttons and
                // description follow it too.
                folderInfo.SynchFilterOn = checkBoxSynchApply.Checked;
				buttonSynchChange.Enabled = checkBoxSynchApply.Checked;
				buttonSynchResetToDefaultFilters.Enabled = checkBoxSynchApply.Checked;
				buttonSynchClearFilters.Enabled = checkBoxSynchApply.Checked;

				if (checkBoxSynchApply.Checked)
					textBoxSynchronizationFilters.Text = folderInfo.SynchFilter.ToString();
				else
					textBoxSynchronizationFilters.Text = "";

				enableApplyButtons(true);
			}
			catch (Exception x)
			{
				TSLogger.LogError("TalleLix.SDK::SynchAndSharing::checkBoxSynchApply_CheckedChanged", x);
			}
		}

		/// <summary>
		/// Shared by the Apply buttons on all three tabs. The designer wires them to this one
		/// handler.
		/// </summary>
		private void buttonSynchApply_Click(object sender, System.EventArgs e)
		{
			SaveSynchSharingSettings();
		}

		/// <summary>
		/// Opens the permissions dialog with the users pane's contacts and the 32-pixel icon
		/// indexed by the folder type. Only an OK with a non-null contact list is merged into the
		/// pane and counted as a pending change.
		/// </summary>
		private void SpecifyUsersForSharing(OlFolder folderInfo)
		{
			SetPermissionsDlg setPermissionsDlg = new SetPermissionsDlg(folderInfo,
                c_usersPane.Contacts, TalleLix.Images.ImageList.olImages32.Images[(int)folderInfo.FolderType]);
			if (setPermissionsDlg.ShowDialog(this) == DialogResult.OK)
			{
                if (setPermissionsDlg.Contacts == null)
				{
					return;
				}
                c_usersPane.MergeContacts(folderInfo,setPermissionsDlg.Contacts);
				enableApplyButtons(true);
			}
		}

		/// <summary>
		/// en is true when there are unsaved edits. The three Apply buttons follow it.
		/// Resynchronize on the synchronization tab needs no pending edits, synchronization on and
		/// an online session, so it never runs on unsaved settings. The inheritance-tab
		/// Resynchronize ignores pending edits. Single &amp; evaluates every operand, so folderInfo
		/// must be set.
		/// </summary>
		private void enableApplyButtons(bool en)
		{
			bool bOnline = TSSession.CurrentSession.ConnectionState == ConnectionStateEnum.Online;
			buttonSynchApply.Enabled = en;
			buttonSharingApply.Enabled = en;
			buttonSharedUApply.Enabled = en;
			button_RefreshSync.Enabled = !en & folderInfo.SynchronizationOn & bOnline;
			btn_Resynch.Enabled = folderInfo.SynchronizationOn & bOnline;
		}
	    /// <summary>
	    /// Marshals to the UI thread, then detaches itself so each save gets one callback;
	    /// SaveOlFolder attaches it again for the next save. If the saved folder is still the
	    /// selected one and it differs from the snapshot, Apply is re-enabled for edits made while
	    /// the save was running.
	    /// </summary>
	    void folderInfo_SaveComplete(object sender, EventArgs e)
	    {
            if (InvokeRequired)
            {
                this.Invoke(saveCompleteHandler, sender, e);
                return;
            }
            ((OlFolder)sender).SaveComplete -= saveCompleteHandler;
            if(olFolderTree1.CurrentlySelectedFolder() == (TeamServer.Client.OutlookItems.OlFolder)sender)
                if (compareFolderInfo.isSharingSettingsChanged(folderInfo) || c_usersPane.WasChanged || compareFolderInfo.isSynchSettingsChanged(folderInfo))
				    enableApplyButtons(true);
        }


        
		/// <summary>
		/// SharingOn is written before the try, so it is set even if the rest fails. Turning
		/// sharing on forces Synchronize on, which runs that handler and may install a default
		/// synchronization filter. The warning appears only when the box was unchecked and
		/// synchronization is newly on relative to the snapshot. A missing or empty sharing filter
		/// is replaced by the type's default.
		/// </summary>
		private void checkBoxSharingPermitAccess_CheckedChanged(object sender, System.EventArgs e)
		{
			folderInfo.SharingOn = checkBoxSharingPermitAccess.Checked;
			try
			{
			    if(checkBoxSharingPermitAccess.Checked)
                {
                    bool synchTurnOned = checkBoxSynchronize.Checked;
                    checkBoxSynchronize.Checked = true;
                    if (synchTurnOned == false && compareFolderInfo.SynchronizationTurnedOn(folderInfo))
                        MessageBox.Show(this, "Prior to sharing the selected folder must be synchronized.\r\n" +
                            "Synchronization with default filters will be turned on automatically.\r\n" +
                            "To change default filters go to \"Synchronization Settings\" tab.",
                            OutShareSettings.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }

				// Apply filters ends up checked exactly when sharing is on, whatever its previous
				// state.
				bool filterOn = true;
				if (folderInfo.SharingFilter == null || string.IsNullOrEmpty(folderInfo.SharingFilter.ToString()))
				{
					folderInfo.SharingFilter = OlFilter.CreateSharingFilter(folderInfo.FolderType);
				}
				if (!folderInfo.SharingOn)
				{
					filterOn = false;
				}
				checkBoxSharingApply.Checked = filterOn;
				checkBoxSharingApply.Enabled = checkBoxSharingPermitAccess.Checked;
				
				buttonSharingSetPermissions.Enabled = checkBoxSharingPermitAccess.Checked;
				if (checkBoxSharingApply.Checked && checkBoxSharingPermitAccess.Checked)
					textBoxSharingFilters.Text = folderInfo.SharingFilter.ToString();
				else
					textBoxSharingFilters.Text = "";

				buttonSharingClearFilters.Enabled = checkBoxSharingApply.Checked && checkBoxSharingApply.Enabled;
				buttonSharingResetToDefaultFilters.Enabled = checkBoxSharingApply.Checked && checkBoxSharingApply.Enabled;
				buttonSharingChange.Enabled = checkBoxSharingApply.Checked && checkBoxSharingApply.Enabled;
				buttonSharingClearFilters.Enabled = checkBoxSharingApply.Checked && checkBoxSharingApply.Enabled;
				enableApplyButtons(true);
				// Reapplies the online/offline enablement, since the lines above set some sharing
				// controls regardless of connection state.
				TSSession_ConnectionStateChanged(TSSession.CurrentSession.ConnectionState);
			
				// The users tab exists only while sharing is on.
				if (folderInfo.SharingOn && !tabControl1.TabPages.Contains(tabPage3))
				{
					tabControl1.TabPages.Add(tabPage3);
				}
				else if (!folderInfo.SharingOn && tabControl1.TabPages.Contains(tabPage3))
				{
					tabControl1.TabPages.Remove(tabPage3);
				}
			}
			catch (Exception x)
			{
				TSLogger.LogError("TalleLix.SDK::SynchAndSharing::checkBoxSharingPermitAccess_CheckedChanged", x);
			}
		}

		/// <summary>
		/// Writes the flag, enables the filter buttons and shows or clears the description to
		/// match. It then reapplies the connection rules so offline still disables the buttons.
		/// </summary>
		private void checkBoxSharingApply_CheckedChanged(object sender, System.EventArgs e)
		{
			try
			{
				folderInfo.SharingFilterOn = checkBoxSharingApply.Checked;
				buttonSharingChange.Enabled = checkBoxSharingApply.Checked;
				buttonSharingResetToDefaultFilters.Enabled = checkBoxSharingApply.Checked;
				buttonSharingClearFilters.Enabled = checkBoxSharingApply.Checked;

				if (checkBoxSharingApply.Checked)
					textBoxSharingFilters.Text = folderInfo.SharingFilter.ToString();
				else
					textBoxSharingFilters.Text = "";

				enableApplyButtons(true);
				TSSession_ConnectionStateChanged(TSSession.CurrentSession.ConnectionState);
			}
			catch (Exception x)
			{
				TSLogger.LogError("TalleLix.SDK::SynchAndSharing::checkBoxSharingApply_CheckedChanged", x);
			}
		}

		/// <summary>
		/// Builds the default synchronization filter for the folder type; all four mail kinds share
		/// OlMailFilter. Filters are compared by their ToString text, and confirmation is asked
		/// only if the current filter differs from the default. Answering No keeps the current
		/// filter.
		/// </summary>
		private void buttonSynchResetToDefaultFilters_Click(object sender, System.EventArgs e)
		{
			try
			{
				OlFilter defFilter = null;
				switch (folderInfo.FolderType)
				{
					case OlFolderType.Appointment:
						defFilter = new TeamServer.Client.OutlookItems.Synchronization.OlCalendarFilter();
						break;
					case OlFolderType.Task:
						defFilter = new TeamServer.Client.OutlookItems.Synchronization.OlTaskFilter();
						break;
					case OlFolderType.Inbox:
					case OlFolderType.Posts:
					case OlFolderType.Drafts:
					case OlFolderType.Sent:
						defFilter = new TeamServer.Client.OutlookItems.Synchronization.OlMailFilter();
						break;
					case OlFolderType.Contact:
						defFilter = new TeamServer.Client.OutlookItems.Synchronization.OlContactFilter();
						break;
				}
				if (!defFilter.ToString().Equals(folderInfo.SynchFilter.ToString()))
				{
					DialogResult dr = MessageBox.Show (this, resources.IDD_WRN_RESETFILTERSTODEFAULT,
						resources.IDD_WRN_CAPTION, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
					if (dr == DialogResult.No)
						return;
				}
				folderInfo.SynchFilter = defFilter;
				textBoxSynchronizationFilters.Text = folderInfo.SynchFilter.ToString();
				enableApplyButtons(true);
			}
			catch (Exception x)
			{
				TSLogger.LogError("TalleLix.SDK::SynchAndSharing::buttonSynchResetToDefaultFilters_Click", x);
			}	
		}

		/// <summary>
		/// Same flow as the synchronization reset, but mail defaults are split: Inbox, Posts and
		/// Drafts get Incoming, Sent gets Sent.
		/// </summary>
		private void buttonSharingResetToDefaultFilters_Click(object sender, System.EventArgs e)
		{
			try
			{
				OlFilter defFilter = null;
				switch (folderInfo.FolderType)
				{
					case OlFolderType.Appointment:
						defFilter = new TeamServer.Client.OutlookItems.Sharing.OlCalendarFilter();
						break;
					case OlFolderType.Task:
						defFilter = new TeamServer.Client.OutlookItems.Sharing.OlTaskFilter();
						break;
					case OlFolderType.Inbox:
					case OlFolderType.Posts:
					case OlFolderType.Drafts:
						defFilter = new TeamServer.Client.OutlookItems.Sharing.Incoming();
						break;
					case OlFolderType.Sent:
						defFilter = new TeamServer.Client.OutlookItems.Sharing.Sent();
						break;
					case OlFolderType.Contact:
						defFilter = new TeamServer.Client.OutlookItems.Sharing.OlContactFilter();
						break;
				}
				if (!defFilter.ToString().Equals(folderInfo.SharingFilter.ToString()))
				{
					DialogResult dr = MessageBox.Show (this, resources.IDD_WRN_RESETFILTERSTODEFAULT,
						resources.IDD_WRN_CAPTION, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
					if (dr == DialogResult.No)
						return;
				}
				folderInfo.SharingFilter = defFilter;
				textBoxSharingFilters.Text = folderInfo.SharingFilter.ToString();
				enableApplyButtons(true);
			}
			catch (Exception x)
			{
				TSLogger.LogError("TalleLix.SDK::SynchAndSharing::buttonSharingResetToDefaultFilters_Click", x);
			}	
		}

		/// <summary>
		/// Writes the flag and mirrors it to the sharing box. Its handler copies the value back,
		/// but setting Checked to its current value raises no CheckedChanged, so the pair does not
		/// loop.
		/// </summary>
		private void checkBoxSynchSetSame4All_CheckedChanged(object sender, System.EventArgs e)
		{
			folderInfo.ApplySettingsToChildren = checkBoxSynchSetSame4All.Checked;
			checkBoxSharingSetSame4All.Checked = checkBoxSynchSetSame4All.Checked;
			enableApplyButtons(true);
		}

		/// <summary>
		/// Selects the requested tab and brings the form forward when it loads.
		/// </summary>
		private void SynchAndSharing_Load(object sender, System.EventArgs e)
		{
			if (activeTab != null)
				((SynchAndSharing)form).tabControl1.SelectedTab = activeTab;
			this.BringToFront();
			this.Focus();
		}

		/// <summary>
		/// Wired to SelectedIndexChanged. Users load lazily when the users tab, index 2, is shown
		/// and its Tag does not already hold the selected folder. The Tag records which folder the
		/// pane was loaded for; node selection and saving clear it. The users snapshot is taken
		/// right after loading, and the finally always hides the progress bar, even if it was never
		/// shown.
		/// </summary>
		private void tabControl1_TabIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				if (tabControl1.SelectedIndex == 2 &&
					tabControl1.SelectedTab.Tag != olFolderTree1.CurrentlySelectedFolder())
				{
					SetWaitCursor(true, "Please wait, retrieving users from the server...");

					OlFolder olFolder = olFolderTree1.CurrentlySelectedFolder();
					tabControl1.SelectedTab.Tag = olFolder;

					c_usersPane.Initialize(olFolder);
					compareFolderInfo.SaveUsers(folderInfo);
				}
			}
			catch (Exception x)
			{
				TSLogger.LogError("TalleLix.SDK::SynchAndSharing::tabControl1_TabIndexChanged", x);
			}
			finally
			{
				SetWaitCursor(false,"Please wait, retrieving users from the server...");
			}
		}

		/// <summary>
		/// Asks only when the filter has text. It then clears the filter in place and turns its
		/// flag off, leaving the Apply filters checkbox as it is.
		/// </summary>
		private void buttonSynchClearFilters_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (!string.IsNullOrEmpty(folderInfo.SynchFilter.ToString()))
				{
					DialogResult dr = MessageBox.Show (this, resources.IDD_WRN_CLEARFILTERS,
						resources.IDD_WRN_CAPTION, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
					if (dr == DialogResult.No)
						return;
				}
				folderInfo.SynchFilter.ClearFilters();
				folderInfo.SynchFilterOn = false;
				textBoxSynchronizationFilters.Text = folderInfo.SynchFilter.ToString();
				enableApplyButtons(true);
			}
			catch (Exception x)
			{
				TSLogger.LogError("TalleLix.SDK::SynchAndSharing::buttonSynchClearFilters_Click", x);
			}	
		}

		/// <summary>
		/// Sharing counterpart of the synchronization clear.
		/// </summary>
		private void buttonSharingClearFilters_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (!string.IsNullOrEmpty(folderInfo.SharingFilter.ToString()))
				{
					DialogResult dr = MessageBox.Show (this, resources.IDD_WRN_CLEARFILTERS,
						resources.IDD_WRN_CAPTION, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
					if (dr == DialogResult.No)
						return;
				}
				folderInfo.SharingFilter.ClearFilters();
				folderInfo.SharingFilterOn = false;
				textBoxSharingFilters.Text = folderInfo.SharingFilter.ToString();
				enableApplyButtons(true);
			}
			catch (Exception x)
			{
				TSLogger.LogError("TalleLix.SDK::SynchAndSharing::buttonSharingClearFilters_Click", x);
			}	
		}
		/// <summary>
		/// Each check reads an option in the synchronization filter and, if it is on, turns the
		/// same option off in the sharing filter. Options off in synchronization are left as they
		/// are in sharing. The casts need the filter objects to match the folder type; a mismatch
		/// throws InvalidCastException, which is logged.
		/// </summary>
		private void SynchronizeSharingByFilter()
		{
			// now when we chaned some filter for synch we must change filter for sharing too
			// some filters can be in Synch settings (isShared=true) but cant be in sharing settings
			// (isShared=false). So we need to change sharing filter.
			// these filters are :
			//              "PrivateItems" filters from contact, calendar, task tabs,
			//              "BirthdayOfMyContacts" filter from calendar tab
			//              "Sensitivity" filters from mail tab
			try
			{
				if (folderInfo.SynchFilter.Attachment)
				{
					folderInfo.SharingFilter.Attachment = false; 
				}
				switch (folderInfo.FolderType)
				{
					case OlFolderType.Appointment:
						if (((TeamServer.Client.OutlookItems.Synchronization.OlCalendarFilter)folderInfo.SynchFilter).BirthdaysOfMyContacts)
						{
							((TeamServer.Client.OutlookItems.Sharing.OlCalendarFilter)folderInfo.SharingFilter).BirthdaysOfMyContacts = false; 
						}
						if (((TeamServer.Client.OutlookItems.Synchronization.OlCalendarFilter)folderInfo.SynchFilter).PrivateItems)
						{
							((TeamServer.Client.OutlookItems.Sharing.OlCalendarFilter)folderInfo.SharingFilter).PrivateItems = false; 
						}
						break;
					case OlFolderType.Task:
						if (((TeamServer.Client.OutlookItems.Synchronization.OlTaskFilter)folderInfo.SynchFilter).PrivateItems)
						{
							((TeamServer.Client.OutlookItems.Sharing.OlTaskFilter)folderInfo.SharingFilter).PrivateItems = false; 
						}
						break;
					case OlFolderType.Inbox:
					case OlFolderType.Posts:
					case OlFolderType.Drafts:
					case OlFolderType.Sent:
						// For mail, each of the four sensitivity values present in the
						// synchronization filter is removed from the sharing filter's list, passed
						// as an int.
						if (((TeamServer.Client.OutlookItems.Synchronization.OlMailFilter)folderInfo.SynchFilter).Sensitivity.Contains(OutlookSensitivity.olPrivate))
						{
							((TeamServer.Client.OutlookItems.Sharing.OlMailFilter)folderInfo.SharingFilter).Sensitivity.Remove((int)OutlookSensitivity.olPrivate); 
						}
						if (((TeamServer.Client.OutlookItems.Synchronization.OlMailFilter)folderInfo.SynchFilter).Sensitivity.Contains(OutlookSensitivity.olNormal))
						{
							((TeamServer.Client.OutlookItems.Sharing.OlMailFilter)folderInfo.SharingFilter).Sensitivity.Remove((int)OutlookSensitivity.olNormal); 
						}
						if (((TeamServer.Client.OutlookItems.Synchronization.OlMailFilter)folderInfo.SynchFilter).Sensitivity.Contains(OutlookSensitivity.olPersonal))
						{
							((TeamServer.Client.OutlookItems.Sharing.OlMailFilter)folderInfo.SharingFilter).Sensitivity.Remove((int)OutlookSensitivity.olPersonal); 
						}
						if (((TeamServer.Client.OutlookItems.Synchronization.OlMailFilter)folderInfo.SynchFilter).Sensitivity.Contains(OutlookSensitivity.olConfidential))
						{
							((TeamServer.Client.OutlookItems.Sharing.OlMailFilter)folderInfo.SharingFilter).Sensitivity.Remove((int)OutlookSensitivity.olConfidential); 
						}
						break;
					case OlFolderType.Contact:
						if (((TeamServer.Client.OutlookItems.Synchronization.OlContactFilter)folderInfo.SynchFilter).PrivateItems)
						{
							((TeamServer.Client.OutlookItems.Sharing.OlContactFilter)folderInfo.SharingFilter).PrivateItems = false;
						}
						break;
				}
			}
			catch (Exception x)
			{
				TSLogger.LogError("TalleLix.SDK::SynchAndSharing::SynchronizeSharingByFilter", x);
			}
		}

		/// <summary>
		/// Mirrors to the synchronization box, whose handler stores ApplySettingsToChildren.
		/// </summary>
		private void checkBoxSharingSetSame4All_CheckedChanged(object sender, System.EventArgs e)
		{
			checkBoxSynchSetSame4All.Checked = checkBoxSharingSetSame4All.Checked;
			enableApplyButtons(true);
		}

		/// <summary>
		/// Uses the tree's current folder through a local that shadows the field, and does nothing
		/// if none is selected.
		/// </summary>
		private void buttonSharingSetPermissions_Click(object sender, System.EventArgs e)
		{
			OlFolder folderInfo = olFolderTree1.CurrentlySelectedFolder();
			if(folderInfo == null) return;
			SpecifyUsersForSharing(folderInfo);
		}

		/// <summary>
		/// Ignored while the tree is filling. Pending edits are saved only when Apply is enabled.
		/// OnFolderSettingsChanged runs first in the condition, so the event is raised before the
		/// other checks. The form then closes without offering synchronization when nothing was
		/// saved, the session is not online, synchronization is already running, or the setting is
		/// SYNCH_NEW.
		/// </summary>
		private void buttonOK_Click_1(object sender, System.EventArgs e)
		{
			if(olFolderTree1.fillTreeThread.IsAlive ) return;// if we in thred adding new node


			if(buttonSynchApply.Enabled)
				SaveSynchSharingSettings();
			if(!OnFolderSettingsChanged() || 
                TSSession.CurrentSession.ConnectionState != ConnectionStateEnum.Online 
                || SynchronizationManager.IsSynchronizationRunning())
			{
				DialogResult = DialogResult.OK;
				Close();
				return;
			}
			if(OutShareSettings.SynchronizeDataType == OutShareSettings.SynchronizeData.SYNCH_NEW)
			{
				DialogResult = DialogResult.OK;
				Close();
				return;
			}
			// With AutoSynch on, synchronization starts at once; otherwise the user is asked
			// first.
			if(OutShareSettings.AutoSynch)
			{
			    StartSynchronization();
			}
			else
			{
			    StartSynchMsgBox startSynchMsgBox = new StartSynchMsgBox();
			    if (startSynchMsgBox.ShowDialog() == DialogResult.Yes)
			    {
			        StartSynchronization();
			    }
			}
			DialogResult = DialogResult.OK;
			Close();
		}

	    /// <summary>
	    /// Checks ConnectionMode rather than ConnectionState. In offline mode it only warns and
	    /// does not start.
	    /// </summary>
	    private void StartSynchronization()
	    {
	        if (TSSession.CurrentSession.ConnectionMode == ConnectionModeEnum.Offline)
	        {
	            MessageBox.Show(this, resources.IDD_WRN_CANT_PERFORM_SYNCHRONIZATION_OFFLINE, resources.IDD_WRN_CAPTION);
                return;
	        }
			SynchronizationManager.SynchronizeOnce();
	    }
        
		/// <summary>
		/// The tree is filled after the form is visible. The save-complete delegate is created
		/// here, so before the first Shown it is null and attaching it does nothing.
		/// </summary>
		private void SynchAndSharing_Shown(object sender, System.EventArgs e)
		{
			try
			{
                this.BringToFront();
				olFolderTree1.FillTree();
	            saveCompleteHandler = new EventHandler(folderInfo_SaveComplete);
			}
			catch (Exception x)
			{
				TSLogger.LogError("TalleLix.SDK::SynchAndSharing::SynchAndSharing_Shown", x);
			}
		}

		/// <summary>
		/// Saves the selected folder. It copies the checkboxes into the folder, confirms turning
		/// synchronization or sharing off (No rolls back and returns false), and pushes users from
		/// the pane. It then handles offline sharing changes or sharing without users, runs the
		/// first-synchronization dialog if needed, and saves. On success it resets the users pane,
		/// takes a new snapshot and disables Apply. Exceptions show an error and return false.
		/// </summary>
		private bool SaveSynchSharingSettings()
		{
			try
			{
                folderInfo.SynchronizationOn = checkBoxSynchronize.Checked;
                folderInfo.SynchFilterOn = checkBoxSynchApply.Checked;
				folderInfo.SharingOn = checkBoxSharingPermitAccess.Checked;
                folderInfo.SharingFilterOn = checkBoxSharingApply.Checked;

				if (!compareFolderInfo.NotificationOnSynchSharingOff(this, folderInfo))
				{
					compareFolderInfo.RollBackFolderToInitialState(folderInfo);
					SynchFormWithFilter();
					return false;
				}
				c_usersPane.UpdateFolder(folderInfo);
				
				// Sharing changes need the server. When offline, the connection dialog is offered,
				// and if still offline only the sharing part is rolled back; synchronization
				// changes are still saved.
				if (TSSession.CurrentSession.ConnectionState == ConnectionStateEnum.Offline &&
					compareFolderInfo.SharingNotAvailableInOfflineChanged(folderInfo))
				{
					NoConnection.createForm(this);
					if (TSSession.CurrentSession.ConnectionState == ConnectionStateEnum.Offline)
					{
						MessageBox.Show (this, resources.IDD_WRN_CANNOTAPPLYSHARING, resources.IDD_CAPTION,
							MessageBoxButtons.OK, MessageBoxIcon.Warning);
						compareFolderInfo.RollBackSharingNotAvailableInOffline(folderInfo);
					}
				}
				else if (compareFolderInfo.SharingOnWithoutUsers(folderInfo))
				{
					switch (MessageBox.Show (this, resources.IDD_WRN_NOUSERS, resources.IDD_WRN_CAPTION,
						MessageBoxButtons.YesNo, MessageBoxIcon.Question))
					{
						case DialogResult.No:
							compareFolderInfo.TurnOffSharing(folderInfo);
							SynchFormWithFilter();
							break;
						case DialogResult.Yes:
							SpecifyUsersForSharing(folderInfo);
							c_usersPane.UpdateFolder(folderInfo); // to update users pane with new users (changes will be canceled if c)user can not spesify users)
							if (!compareFolderInfo.UsersAreSet(folderInfo))
							{
								compareFolderInfo.TurnOffSharing(folderInfo);
								SynchFormWithFilter();
							}
							break;
						default:
							break;
					}
				}
				// The dialog's result is not used here. A cancel clears FirstSynchFilter and the
				// save continues.
				SetFirstSynchFilter(folderInfo);
				SetDescriptionForFirstSynchFilter();
               
				// The progress bar shown here is hidden by the finally on every exit path.
				SetWaitCursor(true, "Please wait, saving folder settings...");
				if (!SaveOlFolder())
				{
					olFolderTree1.ChangeFolderView();
					return false;
				}
				
				c_usersPane.Reset();
				if (tabPage3 != tabControl1.SelectedTab)// if Users tab is not active tab
					tabPage3.Tag = null; // when this tab will be active, should add users to usersUserControl
				else // users tab IS active tab
					c_usersPane.Initialize(folderInfo);
				// The saved state becomes the new baseline for pending-change checks.
				compareFolderInfo.SaveState(folderInfo);
				enableApplyButtons(false);
				olFolderTree1.ChangeFolderView();
				return true;
			}
			catch (Exception x)
			{
				SetWaitCursor(false, "Please wait, saving folder settings...");
				MessageBox.Show (this, resources.IDD_ERR_SAVING_SYNCHSHARINGSETTINGS, resources.IDD_WRN_CAPTION, 
					MessageBoxButtons.OK, MessageBoxIcon.Error);
				TSLogger.LogError("TalleLix.SDK::SynchAndSharing::SaveSynchSharingSettings", x);
				return false;
			}
			finally
			{
				SetWaitCursor(false, "Please wait, saving folder settings...");
			}
		}

        /// <summary>
        /// Application.DoEvents lets the cursor and the marquee progress bar paint before the
        /// synchronous save starts. It also processes any other queued messages at that point.
        /// </summary>
        private void SetWaitCursor(bool set, string waitingTxt)
        {
            if (set)
            {
                this.Cursor = Cursors.WaitCursor;
                progressEvents = Progress.ShowProgressBar("SynchAndSharing", waitingTxt, true, 100, ProgressBarStyle.Marquee, this);
                Application.DoEvents();
            }
            else
            {
                this.Cursor = Cursors.Default;
                Progress.HideProgressBar("SynchAndSharing", this);
            }
        }

        /// <summary>
        /// Depth-first walk of folder.Folders. Once the flag is true, no further folders are
        /// visited, and the flag's current value is returned.
        /// </summary>
        private bool SharingOnOnChildFolder(OlFolder folder)
        {
            foreach (OlFolder olFolder in folder.Folders)
            {
                if (!sharingOnOnChildFolders)
                {
                    if (olFolder.SharingOn)
                        sharingOnOnChildFolders = true;
                    this.SharingOnOnChildFolder(olFolder);
                }
            }
            return sharingOnOnChildFolders;
        }
        /// <summary>
        /// Clears inheritance and reattaches SaveComplete; removing first prevents a double
        /// subscription. Both change flags are computed before saving because the save changes what
        /// the comparison sees. There are three paths: apply-to-children on, apply-to-children just
        /// turned off (save with the tree's folder list), or a single-folder save. Each failure
        /// shows a message and returns false.
        /// </summary>
        private bool SaveOlFolder()
		{
			folderInfo.InheritSettingsFromParent = false;
			folderInfo.SaveComplete -= saveCompleteHandler;
			folderInfo.SaveComplete += saveCompleteHandler;
			folderInfo.ApplySettingsToChildren = checkBoxSynchSetSame4All.Checked;
			bool synchChanged = compareFolderInfo.isSynchSettingsChanged(folderInfo);
			bool sharingChanged = compareFolderInfo.isSharingSettingsChanged(folderInfo) || c_usersPane.WasChanged;

            // Offline with subfolders selected and sharing on: the subfolder option is unchecked
            // and the save refused, as the comment explains.
            if (checkBoxSynchSetSame4All.Checked && TSSession.CurrentSession.ConnectionState == ConnectionStateEnum.Offline && folderInfo.SharingOn)
            {
                // if in offline do not allow apply changes to child folders. otherwise  we will do changes
                // in local cache but get exception while sendind changes to the server because now
                // we are in offline.
                checkBoxSynchSetSame4All.Checked = false;
                MessageBox.Show(this, resources.IDD_CANTAPPLYSHARINGINOFFLINE, resources.IDD_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
			if (folderInfo.ApplySettingsToChildren)
			{
				return SaveOlFolderChildren(synchChanged, sharingChanged);
			}
			else if (compareFolderInfo.ApplyToChildrenTurnedOff(folderInfo))
			{
				 // Apply-to-children was just turned off. The tree updates the children first,
				 // then SaveWithChildren saves them using the tree's folders_list, and the folder
				 // and that list are reported as changed.
				 olFolderTree1.SetSame4Children (folderInfo, olFolderTree1.CurrentlySelectedNode());
                try
				{
					      
			        folderInfo.SaveWithChildren (synchChanged, sharingChanged, olFolderTree1.folders_list);
                    ChangedFolders.Add(folderInfo);
                    ChangedFolders.AddRange(olFolderTree1.folders_list);
                    
				}
				  
	            catch (Exception x)
				{
					SetWaitCursor(false, "Please wait, saving folder settings...");
					MessageBox.Show (this, resources.IDD_ERR_SAVING_SYNCHSHARINGSETTINGS, resources.IDD_WRN_CAPTION,
						MessageBoxButtons.OK, MessageBoxIcon.Error);
					TSLogger.LogError("TalleLix.SDK::SynchAndSharing::SaveOlFolder", x);
					return false;
				}
				return true;
			}
			try
			{
				folderInfo.Save (synchChanged, sharingChanged);
				ChangedFolders.Add(folderInfo);
			}
			catch (ConnectionException)
			{
				SetWaitCursor(false, "Please wait, saving folder settings...");
				MessageBox.Show(this, resources.IDD_WRN_CANNOTAPPLYSHARING, resources.IDD_CAPTION,
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
				compareFolderInfo.RollBackSharingNotAvailableInOffline(folderInfo);
				SynchFormWithFilter();
				try
				{
					c_usersPane.Reset();
					compareFolderInfo.SaveState(folderInfo);
                    folderInfo.Save(false, true);
				}
				catch
				{}
				return false;
			}
            catch(PermissionException x)
			{
				SetWaitCursor(false, "Please wait, saving folder settings...");
                MessageBox.Show(this, x.Message, resources.IDD_WRN_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			catch (Exception x)
			{
				SetWaitCursor(false, "Please wait, saving folder settings...");
				MessageBox.Show(this, resources.IDD_ERR_SAVING_SYNCHSHARINGSETTINGS,
					resources.IDD_WRN_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Error);
				TSLogger.LogError("TalleLix.SDK::SynchAndSharing::SaveOlFolder", x);
				return false;
			}
			
			return true;
		}

        /// <summary>
        /// Records the turn-on check and refreshes the tree views. It saves no folder and adds
        /// nothing to ChangedFolders, and always returns true.
        /// </summary>
        private bool SaveOlFolderChildren(bool synchChanged, bool sharingChanged)
		{
			//you choosed to apply your synch and sharing settings to all child folders
			//we wiil save to decendants when we will save form and selected folder
            compareFolderInfo.ApplyToChildrenTurnedOn(folderInfo);
			olFolderTree1.CurrentlySelectedNode();
			olFolderTree1.ChangeFoldersArrayView();
			olFolderTree1.ChangeFolderView();
			return true;
		}

		/// <summary>
		/// Normal-save form: the dialog appears only when synchronization was just turned on.
		/// </summary>
		private void SetFirstSynchFilter(OlFolder folderInfo)
		{
			SetFirstSynchFilter(folderInfo, false);
		}
		/// <summary>
		/// set=false is the save path. Contacts return true without a dialog; other types show the
		/// first-synchronization dialog only when synchronization was just turned on. set=true is
		/// resynchronize: contacts need OK in ResynchConfirmation, other types get the dialog in
		/// "Resynchronize" mode. Cancelling the first-synchronization dialog clears
		/// FirstSynchFilter and returns false.
		/// </summary>
		private bool SetFirstSynchFilter(OlFolder folderInfo, bool set)
		{
			if (folderInfo.FolderType == OlFolderType.Contact)
			{
				if (set)// if we want to apply firstSye filter independent from existing one
				{
					ResynchConfirmation rc = new ResynchConfirmation(folderInfo);
					if(DialogResult.OK == rc.ShowDialog(this))
						return true;
					return false;
				}
				// so do not show window here
			}
			if (folderInfo.FolderType == OlFolderType.Contact)
				return true;

			if (compareFolderInfo.SynchronizationTurnedOn(folderInfo) || set)
			{
				FirstSynchronization firstSynch;
				if (set)
				{
					firstSynch = new FirstSynchronization(folderInfo, "Resynchronize");
				}
				else 
				{
					firstSynch = new FirstSynchronization(folderInfo);
				}
				if (firstSynch.ShowDialog(this) == DialogResult.Cancel)
				{
					folderInfo.FirstSynchFilter = null;
					return false;
				}
				// Copies SynchronizationOn back into the checkbox after the dialog closes.
				checkBoxSynchronize.Checked = folderInfo.SynchronizationOn;
			}
			return true;
		}

		/// <summary>
		/// Also wired to btn_Resynch. It does nothing while the tree fills, and lets the user abort
		/// if a resend is under way. FirstSynchFilter is cleared before the dialog so the user
		/// picks it afresh. The folder, plus inheriting children when it applies settings to
		/// children, is saved through a modal progress dialog, which is then disposed.
		/// </summary>
		private void button_RefreshSync_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(olFolderTree1.fillTreeThread.IsAlive) return;
                if (OlResend.IsResend(folderInfo.ID) &&
                    DialogResult.Cancel == MessageBox.Show(this, resources.WRN_RESEND_IN_PROCESS, OutShareSettings.ProductName,
                    MessageBoxButtons.OKCancel, MessageBoxIcon.Warning))
                    return;

				folderInfo.FirstSynchFilter = null;
				if (!SetFirstSynchFilter(folderInfo, true))
					return;
				SetDescriptionForFirstSynchFilter();
				FolderSaveProgress folderSaveProgress = new FolderSaveProgress();
				ArrayList arrayList = new ArrayList();
				arrayList.Add(folderInfo);
				if (folderInfo.ApplySettingsToChildren)
                    GetInherritingChildren(arrayList, folderInfo);
				folderSaveProgress.SaveFolder(arrayList);
			    folderSaveProgress.ShowDialog(this);
			    folderSaveProgress.Dispose();
	
			}
			catch (Exception x)
			{
				TSLogger.LogError("TalleLix.SDK::SynchAndSharing::button_RefreshSync_Click", x);
			}
		}

		/// <summary>
		/// Depth-first collection of descendants that have InheritSettingsFromParent set. When a
		/// child has ApplySettingsToChildren the method returns, which also ends the scan of the
		/// remaining siblings at that level.
		/// </summary>
		private void GetInherritingChildren(ArrayList list, OlFolder folder)
		{
			foreach (TeamServer.Client.OutlookItems.OlFolder folderChild in folder.Folders)
			{
				if (folderChild.ApplySettingsToChildren)
					return;
				if (folderChild.InheritSettingsFromParent)
					list.Add(folderChild);
				GetInherritingChildren (list, folderChild);
			}
		}

		/// <summary>
		/// Marshals to the UI thread, and skips cleanup while the tree's fill thread runs. It
		/// remembers the selected folder for the next open and resumes synchronization unless the
		/// result is OK. It releases the tree's MAPI folders and unsubscribes from the static
		/// connection event.
		/// </summary>
		private void SynchAndSharing_FormClosing(object sender, FormClosingEventArgs e)
		{
            try
            {
                if(InvokeRequired)
                {
                    this.Invoke(formClosingEvent, sender, e);
                    return;
                }

                if(olFolderTree1.fillTreeThread.IsAlive) return;// if we in thred adding new node

                SetWaitCursor(false, "");
			    
				if(olFolderTree1.CurrentlySelectedFolder() != null)
					OlFolderTree.LastWorkingNodeEntryID = olFolderTree1.CurrentlySelectedFolder().EntryID;
			    
				if (DialogResult != DialogResult.OK)
				{
					SynchronizationManager.Resume();
				}
                
				olFolderTree1.ReleaseMapiFolders();
				TSSession.ConnectionStateChanged -= connectionHandler;
			}
			catch (Exception ex)
			{
				TSLogger.LogError ("SynchAndShareing_FormClosing", ex);
			}
		}

		/// <summary>
		/// After optional confirmation naming the parent, inheritance is cleared on this folder and
		/// its children, the form is reloaded and the folder saved. A save error aborts.
		/// </summary>
		private void UnbindCurrentFolder(bool showDialog)
		{
			TeamServer.Client.OutlookItems.OlFolder olFolder;
			if (showDialog)
			{
				DialogResult dr = MessageBox.Show (this, string.Format(resources.IDD_REMOVEINHERRITANFROMPARENT,parentToInherritSettingsFromName),
					resources.IDD_WRN_CAPTION, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
				if (dr == DialogResult.No)
					return;
			}
			try
			{
				folderInfo.InheritSettingsFromParent = false;
				olFolderTree1.SetSame4AllChildren(folderInfo, olFolderTree1.CurrentlySelectedNode(),false, false);
				SynchFormWithFilter();
				try
				{
					folderInfo.Save();
				}
				catch (Exception x)
				{
					MessageBox.Show (this, resources.IDD_WRN_ERR_SAVING_FOLDER_SETTINGS, resources.IDD_WRN_CAPTION,
						MessageBoxButtons.OK, MessageBoxIcon.Error);
					TSLogger.LogError("TalleLix.SDK::SynchAndSharing::btn_Unbind_Click", x);
					return;
				}
				// try to find the folder we inherited settings from and some folder could be still in "parent-child" relationship
				olFolder = folderInfo;
				// Walks up ParentOlFolder to the first ancestor with ApplySettingsToChildren. If
				// the adapter reports it has no inherited children left, that flag is cleared and
				// saved. Reaching a null parent throws inside the try, which shows the error.
				try
				{
					do 
					{
						olFolder = olFolder.ParentOlFolder;
					} while (!olFolder.ApplySettingsToChildren);
	                if (!new TeamServer.Client.OutlookItems.OlFolderAdapter().HasInheritedChildren(olFolder.ID))
                    {
                        olFolder.ApplySettingsToChildren = false;
                        olFolder.Save();
                    }
				}
				catch (Exception x)
				{
					MessageBox.Show (this, resources.IDD_WRN_ERR_SAVING_FOLDER_SETTINGS, resources.IDD_WRN_CAPTION,
						MessageBoxButtons.OK, MessageBoxIcon.Error);
					TSLogger.LogError("TalleLix.SDK::SynchAndSharing::btn_Unbind_Click", x);
				}
			}
			catch (Exception x)
			{
				TSLogger.LogError("TalleLix.SDK::SynchAndSharing::btn_Unbind_Click", x);
			}

		}
		private void btn_Unbind_Click(object sender, System.EventArgs e)
		{
			UnbindCurrentFolder(true);
		}

		private void groupBox1_Enter(object sender, System.EventArgs e)
		{

		}

		private void buttonHelp_Click(object sender, System.EventArgs e)
		{
			OutShareHelp.ShowHelp(this, "TalleLix_Synchronizer/About_Synchronization_and_Sharing_form.htm");
		}
		private void SynchAndSharing_FormClosing_1(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{

		}
		private void c_usersPane_Load(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Disposes the designer component container, which owns the tooltip, then lets the base
		/// form clean up.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Designer layout. The tab pages are added in order synchronization, sharing, users, so
		/// the users tab is index 2. All three Apply buttons share buttonSynchApply_Click, and both
		/// Resynchronize buttons share button_RefreshSync_Click. SelectedIndexChanged is wired to
		/// tabControl1_TabIndexChanged.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SynchAndSharing));
			this.tabPage3 = new System.Windows.Forms.TabPage();
			this.buttonSharedUApply = new System.Windows.Forms.Button();
			this.c_usersPane = new TalleLix.User.SharingUsersPane();
			this.tabPage2 = new System.Windows.Forms.TabPage();
			this.buttonSharingApply = new System.Windows.Forms.Button();
			this.button6 = new System.Windows.Forms.Button();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.groupBoxSharingFilters = new System.Windows.Forms.GroupBox();
			this.buttonSharingChange = new System.Windows.Forms.Button();
			this.buttonSharingResetToDefaultFilters = new System.Windows.Forms.Button();
			this.buttonSharingClearFilters = new System.Windows.Forms.Button();
			this.textBoxSharingFilters = new System.Windows.Forms.TextBox();
			this.label18 = new System.Windows.Forms.Label();
			this.label16 = new System.Windows.Forms.Label();
			this.checkBoxSharingApply = new System.Windows.Forms.CheckBox();
			this.checkBoxSharingSetSame4All = new System.Windows.Forms.CheckBox();
			this.buttonSharingSetPermissions = new System.Windows.Forms.Button();
			this.checkBoxSharingPermitAccess = new System.Windows.Forms.CheckBox();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.buttonSynchApply = new System.Windows.Forms.Button();
			this.button4 = new System.Windows.Forms.Button();
			this.button2 = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.label_FirstSynchFilters = new System.Windows.Forms.Label();
			this.button_RefreshSync = new System.Windows.Forms.Button();
			this.groupBoxSynchronizationFilters = new System.Windows.Forms.GroupBox();
			this.labelTrial = new System.Windows.Forms.Label();
			this.buttonSynchChange = new System.Windows.Forms.Button();
			this.buttonSynchResetToDefaultFilters = new System.Windows.Forms.Button();
			this.buttonSynchClearFilters = new System.Windows.Forms.Button();
			this.textBoxSynchronizationFilters = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.checkBoxSynchApply = new System.Windows.Forms.CheckBox();
			this.checkBoxSynchSetSame4All = new System.Windows.Forms.CheckBox();
			this.checkBoxSynchronize = new System.Windows.Forms.CheckBox();
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonHelp = new System.Windows.Forms.Button();
			this.link_Parent = new System.Windows.Forms.LinkLabel();
			this.b_Resynch = new System.Windows.Forms.Button();
			this.b_Unbind = new System.Windows.Forms.Button();
			this.tab_InheritParent = new System.Windows.Forms.TabControl();
			this.tabPage5 = new System.Windows.Forms.TabPage();
			this.linkLabel1 = new System.Windows.Forms.LinkLabel();
			this.btn_Resynch = new System.Windows.Forms.Button();
			this.btn_Unbind = new System.Windows.Forms.Button();
			this.label5 = new System.Windows.Forms.Label();
			this.ResynchronizeToolTip = new System.Windows.Forms.ToolTip(this.components);
			this.olFolderTree1 = new OlFolderTree();
			this.tabPage3.SuspendLayout();
			this.tabPage2.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBoxSharingFilters.SuspendLayout();
			this.tabPage1.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.groupBoxSynchronizationFilters.SuspendLayout();
			this.tabControl1.SuspendLayout();
			this.tab_InheritParent.SuspendLayout();
			this.tabPage5.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabPage3
			// 
			this.tabPage3.Controls.Add(this.buttonSharedUApply);
			this.tabPage3.Controls.Add(this.c_usersPane);
			this.tabPage3.Location = new System.Drawing.Point(4, 22);
			this.tabPage3.Name = "tabPage3";
			this.tabPage3.Size = new System.Drawing.Size(347, 393);
			this.tabPage3.TabIndex = 2;
			this.tabPage3.Text = "Shared Folder Users";
			this.tabPage3.ToolTipText = "Select shared folder users and control their access permissions.\nAllow other users to read, modify or delete your shared folder items.";
			this.tabPage3.UseVisualStyleBackColor = true;
			// 
			// buttonSharedUApply
			// 
			this.buttonSharedUApply.Location = new System.Drawing.Point(265, 365);
			this.buttonSharedUApply.Name = "buttonSharedUApply";
			this.buttonSharedUApply.Size = new System.Drawing.Size(71, 22);
			this.buttonSharedUApply.TabIndex = 1;
			this.buttonSharedUApply.Text = "Apply";
			this.buttonSharedUApply.UseVisualStyleBackColor = true;
			this.buttonSharedUApply.Click += new System.EventHandler(this.buttonSynchApply_Click);
			// 
			// c_usersPane
			// 
			this.c_usersPane.Advanced = false;
			this.c_usersPane.InheritFromParent = false;
			this.c_usersPane.Location = new System.Drawing.Point(2, 3);
			this.c_usersPane.Name = "c_usersPane";
			this.c_usersPane.SelfShow = false;
			this.c_usersPane.Size = new System.Drawing.Size(336, 348);
			this.c_usersPane.TabIndex = 0;
			this.c_usersPane.Load += new System.EventHandler(this.c_usersPane_Load);
			// 
			// tabPage2
			// 
			this.tabPage2.Controls.Add(this.buttonSharingApply);
			this.tabPage2.Controls.Add(this.button6);
			this.tabPage2.Controls.Add(this.groupBox2);
			this.tabPage2.Location = new System.Drawing.Point(4, 22);
			this.tabPage2.Name = "tabPage2";
			this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage2.Size = new System.Drawing.Size(347, 393);
			this.tabPage2.TabIndex = 1;
			this.tabPage2.Text = "Sharing Settings";
			this.tabPage2.ToolTipText = "Configure sharing settings";
			this.tabPage2.UseVisualStyleBackColor = true;
			// 
			// buttonSharingApply
			// 
			this.buttonSharingApply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonSharingApply.Location = new System.Drawing.Point(270, 363);
			this.buttonSharingApply.Name = "buttonSharingApply";
			this.buttonSharingApply.Size = new System.Drawing.Size(71, 22);
			this.buttonSharingApply.TabIndex = 45;
			this.buttonSharingApply.Text = "Apply";
			this.buttonSharingApply.Click += new System.EventHandler(this.buttonSynchApply_Click);
			// 
			// button6
			// 
			this.button6.Location = new System.Drawing.Point(247, 512);
			this.button6.Name = "button6";
			this.button6.Size = new System.Drawing.Size(71, 22);
			this.button6.TabIndex = 8;
			this.button6.Text = "Apply";
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.groupBoxSharingFilters);
			this.groupBox2.Controls.Add(this.checkBoxSharingSetSame4All);
			this.groupBox2.Controls.Add(this.buttonSharingSetPermissions);
			this.groupBox2.Controls.Add(this.checkBoxSharingPermitAccess);
			this.groupBox2.Location = new System.Drawing.Point(6, 3);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(335, 354);
			this.groupBox2.TabIndex = 1;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Folder sharing settings";
			// 
			// groupBoxSharingFilters
			// 
			this.groupBoxSharingFilters.Controls.Add(this.buttonSharingChange);
			this.groupBoxSharingFilters.Controls.Add(this.buttonSharingResetToDefaultFilters);
			this.groupBoxSharingFilters.Controls.Add(this.buttonSharingClearFilters);
			this.groupBoxSharingFilters.Controls.Add(this.textBoxSharingFilters);
			this.groupBoxSharingFilters.Controls.Add(this.label18);
			this.groupBoxSharingFilters.Controls.Add(this.label16);
			this.groupBoxSharingFilters.Controls.Add(this.checkBoxSharingApply);
			this.groupBoxSharingFilters.Location = new System.Drawing.Point(5, 84);
			this.groupBoxSharingFilters.Name = "groupBoxSharingFilters";
			this.groupBoxSharingFilters.Size = new System.Drawing.Size(325, 244);
			this.groupBoxSharingFilters.TabIndex = 45;
			this.groupBoxSharingFilters.TabStop = false;
			this.groupBoxSharingFilters.Text = "Sharing filters";
			// 
			// buttonSharingChange
			// 
			this.buttonSharingChange.Location = new System.Drawing.Point(249, 216);
			this.buttonSharingChange.Name = "buttonSharingChange";
			this.buttonSharingChange.Size = new System.Drawing.Size(71, 22);
			this.buttonSharingChange.TabIndex = 44;
			this.buttonSharingChange.Text = "Change...";
			this.buttonSharingChange.Click += new System.EventHandler(this.buttonChange_Click);
			// 
			// buttonSharingResetToDefaultFilters
			// 
			this.buttonSharingResetToDefaultFilters.Location = new System.Drawing.Point(83, 216);
			this.buttonSharingResetToDefaultFilters.Name = "buttonSharingResetToDefaultFilters";
			this.buttonSharingResetToDefaultFilters.Size = new System.Drawing.Size(130, 22);
			this.buttonSharingResetToDefaultFilters.TabIndex = 43;
			this.buttonSharingResetToDefaultFilters.Text = "Reset to Default Filters";
			this.buttonSharingResetToDefaultFilters.Click += new System.EventHandler(this.buttonSharingResetToDefaultFilters_Click);
			// 
			// buttonSharingClearFilters
			// 
			this.buttonSharingClearFilters.Location = new System.Drawing.Point(4, 216);
			this.buttonSharingClearFilters.Name = "buttonSharingClearFilters";
			this.buttonSharingClearFilters.Size = new System.Drawing.Size(77, 22);
			this.buttonSharingClearFilters.TabIndex = 42;
			this.buttonSharingClearFilters.Text = "Clear Filters";
			this.buttonSharingClearFilters.Click += new System.EventHandler(this.buttonSharingClearFilters_Click);
			// 
			// textBoxSharingFilters
			// 
			this.textBoxSharingFilters.AcceptsReturn = true;
			this.textBoxSharingFilters.Location = new System.Drawing.Point(5, 106);
			this.textBoxSharingFilters.Multiline = true;
			this.textBoxSharingFilters.Name = "textBoxSharingFilters";
			this.textBoxSharingFilters.ReadOnly = true;
			this.textBoxSharingFilters.Size = new System.Drawing.Size(315, 103);
			this.textBoxSharingFilters.TabIndex = 41;
			// 
			// label18
			// 
			this.label18.AutoSize = true;
			this.label18.Location = new System.Drawing.Point(4, 90);
			this.label18.Name = "label18";
			this.label18.Size = new System.Drawing.Size(119, 13);
			this.label18.TabIndex = 24;
			this.label18.Text = "Sharing filter description";
			// 
			// label16
			// 
			this.label16.Location = new System.Drawing.Point(4, 37);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(291, 28);
			this.label16.TabIndex = 22;
			this.label16.Text = "Sharing filters are an easy way to share only those folder items that meet conditions you specify.";
			// 
			// checkBoxSharingApply
			// 
			this.checkBoxSharingApply.AutoSize = true;
			this.checkBoxSharingApply.Location = new System.Drawing.Point(7, 17);
			this.checkBoxSharingApply.Name = "checkBoxSharingApply";
			this.checkBoxSharingApply.Size = new System.Drawing.Size(79, 17);
			this.checkBoxSharingApply.TabIndex = 16;
			this.checkBoxSharingApply.Text = "Apply filters";
			// 
			// checkBoxSharingSetSame4All
			// 
			this.checkBoxSharingSetSame4All.AutoSize = true;
			this.checkBoxSharingSetSame4All.Enabled = false;
			this.checkBoxSharingSetSame4All.Location = new System.Drawing.Point(9, 331);
			this.checkBoxSharingSetSame4All.Name = "checkBoxSharingSetSame4All";
			this.checkBoxSharingSetSame4All.Size = new System.Drawing.Size(264, 17);
			this.checkBoxSharingSetSame4All.TabIndex = 40;
			this.checkBoxSharingSetSame4All.Text = "Set same synchronization settings for all subfolders";
			this.checkBoxSharingSetSame4All.CheckedChanged += new System.EventHandler(this.checkBoxSharingSetSame4All_CheckedChanged);
			// 
			// buttonSharingSetPermissions
			// 
			this.buttonSharingSetPermissions.Location = new System.Drawing.Point(254, 15);
			this.buttonSharingSetPermissions.Name = "buttonSharingSetPermissions";
			this.buttonSharingSetPermissions.Size = new System.Drawing.Size(71, 22);
			this.buttonSharingSetPermissions.TabIndex = 1;
			this.buttonSharingSetPermissions.Text = "Users...";
			this.buttonSharingSetPermissions.Click += new System.EventHandler(this.buttonSharingSetPermissions_Click);
			// 
			// checkBoxSharingPermitAccess
			// 
			this.checkBoxSharingPermitAccess.AutoSize = true;
			this.checkBoxSharingPermitAccess.Location = new System.Drawing.Point(9, 19);
			this.checkBoxSharingPermitAccess.Name = "checkBoxSharingPermitAccess";
			this.checkBoxSharingPermitAccess.Size = new System.Drawing.Size(179, 17);
			this.checkBoxSharingPermitAccess.TabIndex = 0;
			this.checkBoxSharingPermitAccess.Text = "Share this folder with other users\r\n";
			// 
			// tabPage1
			// 
			this.tabPage1.Controls.Add(this.buttonSynchApply);
			this.tabPage1.Controls.Add(this.button4);
			this.tabPage1.Controls.Add(this.button2);
			this.tabPage1.Controls.Add(this.groupBox1);
			this.tabPage1.Location = new System.Drawing.Point(4, 22);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage1.Size = new System.Drawing.Size(347, 393);
			this.tabPage1.TabIndex = 0;
			this.tabPage1.Text = "Synchronization Settings";
			this.tabPage1.ToolTipText = "Configure synchronization settings";
			this.tabPage1.UseVisualStyleBackColor = true;
			// 
			// buttonSynchApply
			// 
			this.buttonSynchApply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonSynchApply.Location = new System.Drawing.Point(270, 363);
			this.buttonSynchApply.Name = "buttonSynchApply";
			this.buttonSynchApply.Size = new System.Drawing.Size(71, 22);
			this.buttonSynchApply.TabIndex = 46;
			this.buttonSynchApply.Text = "Apply";
			this.buttonSynchApply.Click += new System.EventHandler(this.buttonSynchApply_Click);
			// 
			// button4
			// 
			this.button4.Location = new System.Drawing.Point(247, 512);
			this.button4.Name = "button4";
			this.button4.Size = new System.Drawing.Size(71, 20);
			this.button4.TabIndex = 5;
			this.button4.Text = "Apply";
			// 
			// button2
			// 
			this.button2.Location = new System.Drawing.Point(6, 512);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(71, 23);
			this.button2.TabIndex = 3;
			this.button2.Text = "Clear filters";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.label_FirstSynchFilters);
			this.groupBox1.Controls.Add(this.button_RefreshSync);
			this.groupBox1.Controls.Add(this.groupBoxSynchronizationFilters);
			this.groupBox1.Controls.Add(this.checkBoxSynchSetSame4All);
			this.groupBox1.Controls.Add(this.checkBoxSynchronize);
			this.groupBox1.Location = new System.Drawing.Point(6, 3);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(335, 354);
			this.groupBox1.TabIndex = 2;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Folder synchronization settings";
			this.groupBox1.Enter += new System.EventHandler(this.groupBox1_Enter);
			// 
			// label_FirstSynchFilters
			// 
			this.label_FirstSynchFilters.AutoSize = true;
			this.label_FirstSynchFilters.Location = new System.Drawing.Point(6, 39);
			this.label_FirstSynchFilters.Name = "label_FirstSynchFilters";
			this.label_FirstSynchFilters.Size = new System.Drawing.Size(144, 13);
			this.label_FirstSynchFilters.TabIndex = 68;
			this.label_FirstSynchFilters.Text = "Filter for First Synchronization";
			// 
			// button_RefreshSync
			// 
			this.button_RefreshSync.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.button_RefreshSync.Location = new System.Drawing.Point(231, 15);
			this.button_RefreshSync.Name = "button_RefreshSync";
			this.button_RefreshSync.Size = new System.Drawing.Size(99, 22);
			this.button_RefreshSync.TabIndex = 67;
			this.button_RefreshSync.Text = "Resynchronize";
			this.button_RefreshSync.Click += new System.EventHandler(this.button_RefreshSync_Click);
			this.ResynchronizeToolTip.SetToolTip(this.button_RefreshSync, "Refresh all settings for the selected folder and resynchronize it");
			// 
			// groupBoxSynchronizationFilters
			// 
			this.groupBoxSynchronizationFilters.Controls.Add(this.labelTrial);
			this.groupBoxSynchronizationFilters.Controls.Add(this.buttonSynchChange);
			this.groupBoxSynchronizationFilters.Controls.Add(this.buttonSynchResetToDefaultFilters);
			this.groupBoxSynchronizationFilters.Controls.Add(this.buttonSynchClearFilters);
			this.groupBoxSynchronizationFilters.Controls.Add(this.textBoxSynchronizationFilters);
			this.groupBoxSynchronizationFilters.Controls.Add(this.label1);
			this.groupBoxSynchronizationFilters.Controls.Add(this.label3);
			this.groupBoxSynchronizationFilters.Controls.Add(this.checkBoxSynchApply);
			this.groupBoxSynchronizationFilters.Location = new System.Drawing.Point(5, 84);
			this.groupBoxSynchronizationFilters.Name = "groupBoxSynchronizationFilters";
			this.groupBoxSynchronizationFilters.Size = new System.Drawing.Size(325, 244);
			this.groupBoxSynchronizationFilters.TabIndex = 66;
			this.groupBoxSynchronizationFilters.TabStop = false;
			this.groupBoxSynchronizationFilters.Text = "Synchronization filters";
			// 
			// labelTrial
			// 
			this.labelTrial.AutoSize = true;
			this.labelTrial.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.labelTrial.ForeColor = System.Drawing.Color.Red;
			this.labelTrial.Location = new System.Drawing.Point(197, 16);
			this.labelTrial.Name = "labelTrial";
			this.labelTrial.Size = new System.Drawing.Size(123, 13);
			this.labelTrial.TabIndex = 69;
			this.labelTrial.Text = "This is Trial Version.";
			this.labelTrial.Visible = false;
			// 
			// buttonSynchChange
			// 
			this.buttonSynchChange.Location = new System.Drawing.Point(248, 216);
			this.buttonSynchChange.Name = "buttonSynchChange";
			this.buttonSynchChange.Size = new System.Drawing.Size(71, 22);
			this.buttonSynchChange.TabIndex = 65;
			this.buttonSynchChange.Text = "Change...";
			this.buttonSynchChange.Click += new System.EventHandler(this.button1_Click);
			// 
			// buttonSynchResetToDefaultFilters
			// 
			this.buttonSynchResetToDefaultFilters.Location = new System.Drawing.Point(83, 216);
			this.buttonSynchResetToDefaultFilters.Name = "buttonSynchResetToDefaultFilters";
			this.buttonSynchResetToDefaultFilters.Size = new System.Drawing.Size(130, 22);
			this.buttonSynchResetToDefaultFilters.TabIndex = 64;
			this.buttonSynchResetToDefaultFilters.Text = "Reset to Default Filters";
			this.buttonSynchResetToDefaultFilters.Click += new System.EventHandler(this.buttonSynchResetToDefaultFilters_Click);
			// 
			// buttonSynchClearFilters
			// 
			this.buttonSynchClearFilters.Location = new System.Drawing.Point(4, 216);
			this.buttonSynchClearFilters.Name = "buttonSynchClearFilters";
			this.buttonSynchClearFilters.Size = new System.Drawing.Size(77, 22);
			this.buttonSynchClearFilters.TabIndex = 63;
			this.buttonSynchClearFilters.Text = "Clear Filters";
			this.buttonSynchClearFilters.Click += new System.EventHandler(this.buttonSynchClearFilters_Click);
			// 
			// textBoxSynchronizationFilters
			// 
			this.textBoxSynchronizationFilters.AcceptsReturn = true;
			this.textBoxSynchronizationFilters.Location = new System.Drawing.Point(5, 106);
			this.textBoxSynchronizationFilters.Multiline = true;
			this.textBoxSynchronizationFilters.Name = "textBoxSynchronizationFilters";
			this.textBoxSynchronizationFilters.ReadOnly = true;
			this.textBoxSynchronizationFilters.Size = new System.Drawing.Size(315, 103);
			this.textBoxSynchronizationFilters.TabIndex = 62;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(4, 90);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(158, 13);
			this.label1.TabIndex = 61;
			this.label1.Text = "Synchronization filter description";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(4, 37);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(316, 50);
			this.label3.TabIndex = 3;
			this.label3.Text = "Synchronization filters are an easy way to sync only those folder items that meet conditions you specify.";
			// 
			// checkBoxSynchApply
			// 
			this.checkBoxSynchApply.AutoSize = true;
			this.checkBoxSynchApply.Location = new System.Drawing.Point(7, 17);
			this.checkBoxSynchApply.Name = "checkBoxSynchApply";
			this.checkBoxSynchApply.Size = new System.Drawing.Size(79, 17);
			this.checkBoxSynchApply.TabIndex = 2;
			this.checkBoxSynchApply.Text = "Apply filters";
			// 
			// checkBoxSynchSetSame4All
			// 
			this.checkBoxSynchSetSame4All.AutoSize = true;
			this.checkBoxSynchSetSame4All.Enabled = false;
			this.checkBoxSynchSetSame4All.Location = new System.Drawing.Point(9, 331);
			this.checkBoxSynchSetSame4All.Name = "checkBoxSynchSetSame4All";
			this.checkBoxSynchSetSame4All.Size = new System.Drawing.Size(264, 17);
			this.checkBoxSynchSetSame4All.TabIndex = 60;
			this.checkBoxSynchSetSame4All.Text = "Set same synchronization settings for all subfolders";
			this.checkBoxSynchSetSame4All.CheckedChanged += new System.EventHandler(this.checkBoxSynchSetSame4All_CheckedChanged);
			// 
			// checkBoxSynchronize
			// 
			this.checkBoxSynchronize.AutoSize = true;
			this.checkBoxSynchronize.Location = new System.Drawing.Point(9, 19);
			this.checkBoxSynchronize.Name = "checkBoxSynchronize";
			this.checkBoxSynchronize.Size = new System.Drawing.Size(132, 17);
			this.checkBoxSynchronize.TabIndex = 0;
			this.checkBoxSynchronize.Text = "Synchronize this folder";
			// 
			// tabControl1
			// 
			this.tabControl1.Controls.Add(this.tabPage1);
			this.tabControl1.Controls.Add(this.tabPage2);
			this.tabControl1.Controls.Add(this.tabPage3);
			this.tabControl1.Location = new System.Drawing.Point(258, 2);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.ShowToolTips = true;
			this.tabControl1.Size = new System.Drawing.Size(355, 419);
			this.tabControl1.TabIndex = 2;
			this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_TabIndexChanged);
			// 
			// buttonCancel
			// 
			this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(532, 426);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(71, 22);
			this.buttonCancel.TabIndex = 45;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// buttonOK
			// 
			this.buttonOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.buttonOK.Location = new System.Drawing.Point(455, 426);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(71, 22);
			this.buttonOK.TabIndex = 46;
			this.buttonOK.Text = "OK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click_1);
			// 
			// buttonHelp
			// 
			this.buttonHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.buttonHelp.Location = new System.Drawing.Point(12, 426);
			this.buttonHelp.Name = "buttonHelp";
			this.buttonHelp.Size = new System.Drawing.Size(71, 22);
			this.buttonHelp.TabIndex = 47;
			this.buttonHelp.Text = "Help";
			this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
			// 
			// link_Parent
			// 
			this.link_Parent.AutoSize = true;
			this.link_Parent.Location = new System.Drawing.Point(12, 63);
			this.link_Parent.Name = "link_Parent";
			this.link_Parent.Size = new System.Drawing.Size(55, 13);
			this.link_Parent.TabIndex = 3;
			this.link_Parent.TabStop = true;
			this.link_Parent.Text = "linkLabel1";
			// 
			// b_Resynch
			// 
			this.b_Resynch.Location = new System.Drawing.Point(15, 158);
			this.b_Resynch.Name = "b_Resynch";
			this.b_Resynch.Size = new System.Drawing.Size(91, 23);
			this.b_Resynch.TabIndex = 1;
			this.b_Resynch.Text = "Resynchronize";
			this.b_Resynch.UseVisualStyleBackColor = true;
			// 
			// b_Unbind
			// 
			this.b_Unbind.Location = new System.Drawing.Point(15, 126);
			this.b_Unbind.Name = "b_Unbind";
			this.b_Unbind.Size = new System.Drawing.Size(91, 23);
			this.b_Unbind.TabIndex = 0;
			this.b_Unbind.Text = "Unbind";
			this.b_Unbind.UseVisualStyleBackColor = true;
			// 
			// tab_InheritParent
			// 
			this.tab_InheritParent.Controls.Add(this.tabPage5);
			this.tab_InheritParent.Location = new System.Drawing.Point(258, 2);
			this.tab_InheritParent.Name = "tab_InheritParent";
			this.tab_InheritParent.SelectedIndex = 0;
			this.tab_InheritParent.Size = new System.Drawing.Size(355, 419);
			this.tab_InheritParent.TabIndex = 50;
			// 
			// tabPage5
			// 
			this.tabPage5.Controls.Add(this.linkLabel1);
			this.tabPage5.Controls.Add(this.btn_Resynch);
			this.tabPage5.Controls.Add(this.btn_Unbind);
			this.tabPage5.Controls.Add(this.label5);
			this.tabPage5.Location = new System.Drawing.Point(4, 22);
			this.tabPage5.Name = "tabPage5";
			this.tabPage5.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage5.Size = new System.Drawing.Size(347, 393);
			this.tabPage5.TabIndex = 1;
			this.tabPage5.Text = "Settings";
			this.tabPage5.UseVisualStyleBackColor = true;
			// 
			// linkLabel1
			// 
			this.linkLabel1.AutoSize = true;
			this.linkLabel1.Location = new System.Drawing.Point(79, 30);
			this.linkLabel1.Name = "linkLabel1";
			this.linkLabel1.Size = new System.Drawing.Size(55, 13);
			this.linkLabel1.TabIndex = 7;
			this.linkLabel1.TabStop = true;
			this.linkLabel1.Text = "linkLabel1";
			this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
			// 
			// btn_Resynch
			// 
			this.btn_Resynch.Location = new System.Drawing.Point(220, 15);
			this.btn_Resynch.Name = "btn_Resynch";
			this.btn_Resynch.Size = new System.Drawing.Size(91, 23);
			this.btn_Resynch.TabIndex = 6;
			this.btn_Resynch.Text = "Resynchronize";
			this.btn_Resynch.UseVisualStyleBackColor = true;
			this.btn_Resynch.Click += new System.EventHandler(this.button_RefreshSync_Click);
			// 
			// btn_Unbind
			// 
			this.btn_Unbind.Location = new System.Drawing.Point(9, 89);
			this.btn_Unbind.Name = "btn_Unbind";
			this.btn_Unbind.Size = new System.Drawing.Size(91, 23);
			this.btn_Unbind.TabIndex = 5;
			this.btn_Unbind.Text = "Unbind";
			this.btn_Unbind.UseVisualStyleBackColor = true;
			this.btn_Unbind.Click += new System.EventHandler(this.btn_Unbind_Click);
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(7, 17);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(205, 46);
			this.label5.TabIndex = 8;
			this.label5.Text = "Folder is inheriting settings from its parent folder";
			// 
			// olFolderTree1
			// 
			this.olFolderTree1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.olFolderTree1.Location = new System.Drawing.Point(1, 2);
			this.olFolderTree1.Name = "olFolderTree1";
			this.olFolderTree1.Size = new System.Drawing.Size(255, 417);
			this.olFolderTree1.TabIndex = 48;
			// 
			// SynchAndSharing
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(612, 455);
			this.Controls.Add(this.olFolderTree1);
			this.Controls.Add(this.buttonHelp);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.tabControl1);
			this.Controls.Add(this.tab_InheritParent);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MaximumSize = new System.Drawing.Size(618, 500);
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(618, 474);
			this.Name = "SynchAndSharing";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Synchronization and Sharing Settings";
			this.Shown += new System.EventHandler(this.SynchAndSharing_Shown);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SynchAndSharing_FormClosing_1);
			this.Load += new System.EventHandler(this.SynchAndSharing_Load);
			this.tabPage3.ResumeLayout(false);
			this.tabPage2.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.groupBoxSharingFilters.ResumeLayout(false);
			this.groupBoxSharingFilters.PerformLayout();
			this.tabPage1.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.groupBoxSynchronizationFilters.ResumeLayout(false);
			this.groupBoxSynchronizationFilters.PerformLayout();
			this.tabControl1.ResumeLayout(false);
			this.tab_InheritParent.ResumeLayout(false);
			this.tabPage5.ResumeLayout(false);
			this.tabPage5.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion


	/// <summary>
	/// Snapshot of one folder's editable settings, taken on selection and after each save, with
	/// helpers that compare, roll back or classify on/off transitions against it. Before SaveState
	/// runs, its filters and user table are null, and methods that read them rely on their own
	/// exception handling.
	/// </summary>
	private struct OlFolderSettings
	{
		State initialState;
		/// <summary>
		/// Filters and users are held as independent copies so edits to the live folder cannot
		/// change the snapshot.
		/// </summary>
		struct State
		{
			public bool SharingFilterOn;
			public bool SynchFilterOn;
			public bool SynchronizationOn;
			public bool SharingOn;
			public OlFilter SynchFilter;
			public OlFilter SharingFilter;
			public Hashtable SharedUsers;
            public bool ApplySettingsToChildren;
            public bool InheritSettingsFromParent;
        }
		/// <summary>
		/// Clones both filters and copies the user list. A null filter on the folder throws here,
		/// which the caller's handler logs.
		/// </summary>
		public void SaveState(OlFolder folderInfo)
		{
			initialState.SharingFilterOn = folderInfo.SharingFilterOn;
			initialState.SynchFilterOn = folderInfo.SynchFilterOn;
			initialState.SynchronizationOn = folderInfo.SynchronizationOn;
			initialState.SharingOn = folderInfo.SharingOn;
			initialState.SynchFilter = (OlFilter)folderInfo.SynchFilter.Clone();
			initialState.SharingFilter = (OlFilter)folderInfo.SharingFilter.Clone();
            initialState.ApplySettingsToChildren = folderInfo.ApplySettingsToChildren;
            initialState.InheritSettingsFromParent = folderInfo.InheritSettingsFromParent;
			SaveUsers(folderInfo);
		}

		public void SaveUsers(OlFolder folderInfo)
		{
			initialState.SharedUsers = CopySharedUsers(folderInfo.SharedUsers);
		}

		/// <summary>
		/// Builds a table keyed by contact ID of new Contact copies, carrying over each _wasChanged
		/// flag. On duplicate IDs the first one wins. A null list gives an empty table, and an
		/// exception is logged and gives an empty table.
		/// </summary>
		private Hashtable CopySharedUsers(List<TeamServer.Client.OutlookItems.Contact> source)
		{
		    try
		    {
		        if (source == null) return new Hashtable();

		        Hashtable users = new Hashtable(source.Count);

		        for (int i = 0; i < source.Count; i++)
		        {
		            TeamServer.Client.OutlookItems.Contact csharingUser = new TeamServer.Client.OutlookItems.Contact(source[i]);
		            if(!users.ContainsKey(csharingUser.ID))
		            {
		                csharingUser._wasChanged = source[i]._wasChanged;
                        users.Add(csharingUser.ID, csharingUser);
		            }
		        }
		        return users;
		    }
		    catch (Exception x)
		    {
		        TSLogger.LogError("TalleLix.SDK::SynchAndSharing::CopySharedUsers", x);
		    }
		    return new Hashtable();
		}

		/// <summary>
		/// A quick count check comes first. An empty snapshot with a null list means unchanged, and
		/// different counts mean changed; for example 2 snapshot users against 3 live users gives
		/// true. Exceptions in that step are ignored. Otherwise it returns true only if a user
		/// marked changed exists in the snapshot with different Permissions. Any other exception
		/// gives false.
		/// </summary>
		public bool SharingUsersChanged(OlFolder folderInfo)
		{
		    try
			{
				try
				{
					if (initialState.SharedUsers.Keys.Count == 0 && folderInfo.SharedUsers == null)
						return false;
					if (initialState.SharedUsers.Keys.Count != folderInfo.SharedUsers.Count)
                    {
						return true;
                    }
				}
				catch
				{}
				if (folderInfo.SharedUsers == null)
					return false;
                foreach (TeamServer.Client.OutlookItems.Contact user in folderInfo.SharedUsers)
                {
                    if (user._wasChanged && initialState.SharedUsers[user.ID] != null 
                        && (user).Permissions != ((TeamServer.Client.OutlookItems.Contact)initialState.SharedUsers[user.ID]).Permissions)
                        return true;
                }

			}
			catch (Exception)
			{
			}
			return false;
		}

		/// <summary>
		/// Filter text is compared only while the filter is on, so edits to a disabled filter do
		/// not count. Exceptions give false.
		/// </summary>
		public bool isSharingSettingsChanged(OlFolder folderInfo)
		{
			try
			{
				if (SharingUsersChanged(folderInfo))
					return true;
				if (initialState.SharingFilterOn != folderInfo.SharingFilterOn || 
					initialState.SharingOn != folderInfo.SharingOn)
					return true;
				if (folderInfo.SharingFilterOn && 
                    !initialState.SharingFilter.ToString().Equals(folderInfo.SharingFilter.ToString()))
					return true;
			}
			catch (Exception)
			{
			}
			return false;
		}
		/// <summary>
		/// ApplySettingsToChildren counts as a synchronization change. InheritSettingsFromParent is
		/// not compared.
		/// </summary>
		public bool isSynchSettingsChanged(OlFolder folderInfo)
		{
			try
			{
				
				if(initialState.SynchronizationOn != folderInfo.SynchronizationOn ||
					initialState.SynchFilterOn != folderInfo.SynchFilterOn || 
                    initialState.ApplySettingsToChildren != folderInfo.ApplySettingsToChildren)
					return true;
				if(folderInfo.SynchFilterOn &&
					!initialState.SynchFilter.ToString().Equals(folderInfo.SynchFilter.ToString()))
					return true;

			}
			catch (Exception)
			{
			}
			return false;
		}

		/// <summary>
		/// Shows at most one prompt; synchronization being switched off takes precedence over
		/// sharing being switched off. Yes clears the filters in place and turns their flags off;
		/// stopping synchronization clears both filters and the first-synchronization filter. No
		/// returns false so the caller rolls back.
		/// </summary>
		public bool NotificationOnSynchSharingOff(Form parent, OlFolder folderInfo)
		{
			if (!folderInfo.SynchronizationOn && initialState.SynchronizationOn)
			{
				DialogResult  message= MessageBox.Show(parent, resources.IDD_WRN_SYNCHRONIZATIONSTOP,
					resources.IDD_CAPTION, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
				switch (message)
				{
					case DialogResult.Yes:
						folderInfo.FirstSynchFilter = null;
						folderInfo.SynchFilter.ClearFilters();
						folderInfo.SynchFilterOn = false;
						folderInfo.SharingFilter.ClearFilters();
						folderInfo.SharingFilterOn = false;
						break;
					case DialogResult.No:
						return false;
				}
			}
			else if (!folderInfo.SharingOn && initialState.SharingOn)
			{
				switch (MessageBox.Show(parent, resources.IDD_WRN_SHARINGSTOP, 
					resources.IDD_CAPTION, MessageBoxButtons.YesNo, MessageBoxIcon.Warning))
				{
					case DialogResult.Yes:
						folderInfo.SharingFilter.ClearFilters();
						folderInfo.SharingFilterOn = false;
						break;
					case DialogResult.No:
						return false;
				}
			}
			return true;
		}
		/// <summary>
		/// True when sharing was turned off while synchronization stays on, or when shared users
		/// changed. Exceptions give false.
		/// </summary>
		public bool SharingNotAvailableInOfflineChanged(OlFolder folderInfo)
		{
			try
			{
				if (!folderInfo.SharingOn && initialState.SharingOn && folderInfo.SynchronizationOn)
					return true;
				if (SharingUsersChanged(folderInfo))
					return true;
			}
			catch (Exception)
			{
			}
			return false;
		}
		public void ResetSettings(OlFolder folderInfo)
		{
			folderInfo.SynchFilterOn = false;
			folderInfo.SynchronizationOn = false;
			folderInfo.SynchFilter.ClearFilters();
			folderInfo.SharingFilterOn = false;
			folderInfo.SharingOn = false;
			folderInfo.InheritSettingsFromParent = false;
			folderInfo.ApplySettingsToChildren = false;
			folderInfo.SharingFilter.ClearFilters();
			if (folderInfo.SharedUsers != null)
				folderInfo.SharedUsers.Clear();
		}

		/// <summary>
		/// Restores from clones so the snapshot stays separate from the folder afterwards.
		/// Exceptions are swallowed.
		/// </summary>
		public void RollBackFolderToInitialState(OlFolder folderInfo)
		{
			try
			{
				folderInfo.SynchFilterOn = initialState.SynchFilterOn;
				folderInfo.SynchronizationOn = initialState.SynchronizationOn;
				folderInfo.SynchFilter = (OlFilter)initialState.SynchFilter.Clone();
                folderInfo.ApplySettingsToChildren = initialState.ApplySettingsToChildren;
                folderInfo.InheritSettingsFromParent = initialState.InheritSettingsFromParent;
                RollBackSharingToInitialState(folderInfo);
			}
			catch (Exception)
			{
			}
		}
		/// <summary>
		/// Users are copied to an array first because added users are removed from the live list
		/// inside the loop. Changed users in the snapshot get their old permissions back; changed
		/// users absent from it are removed.
		/// </summary>
		private void RollBackSharingToInitialState(OlFolder folderInfo)
		{
		    folderInfo.SharingFilterOn = initialState.SharingFilterOn;
			folderInfo.SharingOn = initialState.SharingOn;
			folderInfo.SharingFilter = (OlFilter)initialState.SharingFilter.Clone();
			if (SharingUsersChanged(folderInfo))
			{
                TeamServer.Client.OutlookItems.Contact[] users;
				users = new TeamServer.Client.OutlookItems.Contact[folderInfo.SharedUsers.Count];
				folderInfo.SharedUsers.CopyTo(users);
				foreach (TeamServer.Client.OutlookItems.Contact user in users)
				{
				    if (user._wasChanged)
                        if (initialState.SharedUsers[user.ID] != null)
                        {
                            ((TeamServer.Client.OutlookItems.Contact)user).Permissions = ((TeamServer.Client.OutlookItems.Contact)initialState.SharedUsers[user.ID]).Permissions;
                        }
                        else // user was added during last operations
                            folderInfo.SharedUsers.Remove(user);
				}
				users = null;
			}
		}

		/// <summary>
		/// Restores users the same way, but of the sharing settings only SharingOn is restored. The
		/// filter flag is forced off when sharing ends up off, and the filter object is left
		/// untouched.
		/// </summary>
		public void RollBackSharingNotAvailableInOffline(OlFolder folderInfo)
		{
			try
			{
                if (SharingUsersChanged(folderInfo)) // this function makes unused users "permission changed" 
				{
                    TeamServer.Client.OutlookItems.Contact[] users;
				    users = new TeamServer.Client.OutlookItems.Contact[folderInfo.SharedUsers.Count];
				    folderInfo.SharedUsers.CopyTo(users);
                    foreach (TeamServer.Client.OutlookItems.Contact user in users)
                    {
                        if (user._wasChanged)
                            if (initialState.SharedUsers[user.ID] != null)
                            {
                                user.Permissions = ((TeamServer.Client.OutlookItems.Contact)initialState.SharedUsers[user.ID]).Permissions;
                            }
                            else // user was added during last operations
                                folderInfo.SharedUsers.Remove(user);
                    }
				    users = null;
				}
				folderInfo.SharingOn = initialState.SharingOn;
				if (!folderInfo.SharingOn)
					folderInfo.SharingFilterOn = false;
			}
			catch (Exception x)
			{
				TSLogger.LogError("TalleLix.SDK::SynchAndSharing::RollBackSharingNotAvailableInOffline", x);
			}
		}
		/// <summary>
		/// Turns sharing and its filter flag off and empties the user list if there is one.
		/// </summary>
		public void TurnOffSharing(OlFolder folderInfo)
		{
			folderInfo.SharingOn = false;
			folderInfo.SharingFilterOn = false;
			if (folderInfo.SharedUsers != null)
				folderInfo.SharedUsers.Clear();
		}

		/// <summary>
		/// True when sharing is on but UsersAreSet finds no usable user.
		/// </summary>
		public bool SharingOnWithoutUsers(OlFolder folderInfo)
		{
			if (folderInfo.SharingOn && !UsersAreSet(folderInfo))
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// A null user list counts as set only if sharing was already on in the snapshot. Otherwise
		/// it takes at least one user with a permission other than `None`. An exception gives
		/// false.
		/// </summary>
		public bool UsersAreSet(OlFolder folderInfo)
		{
			bool usersSet = false;
			try
			{
				if (folderInfo.SharedUsers == null && initialState.SharingOn)
					return true;
				else if (folderInfo.SharedUsers == null && (!initialState.SharingOn))
					return false;
				foreach (TeamServer.Client.OutlookItems.Contact user in folderInfo.SharedUsers)
				{
					if (user.Permissions != TeamServer.Configuration.TSPermissions.None)
						return true;
				}
			}
			catch (Exception x)
			{
				TSLogger.LogError("TalleLix.SDK::SynchAndSharing::UsersAreSet", x);
			}
			return usersSet;
		}

		/// <summary>
		/// These transition helpers compare the live flag with the snapshot and report only one
		/// direction. Turning a flag on and then off again before saving therefore reports no
		/// transition.
		/// </summary>
		public bool SynchronizationTurnedOn(OlFolder folderInfo)
		{
			if (folderInfo.SynchronizationOn && !initialState.SynchronizationOn)
				return true;
			return false;
		}
		public bool SynchronizationTurnedOff(OlFolder folderInfo)
		{
			if (!folderInfo.SynchronizationOn && initialState.SynchronizationOn)
				return true;
			return false;
		}
		public bool SharingTurnedOn(OlFolder folderInfo)
		{
			if (folderInfo.SharingOn && !initialState.SharingOn)
				return true;
			return false;
		}
		public bool SharingTurnedOff(OlFolder folderInfo)
		{
			if (!folderInfo.SharingOn && initialState.SharingOn)
				return true;
			return false;
		}
		public bool ApplyToChildrenTurnedOn(OlFolder folderInfo)
		{
			if (folderInfo.ApplySettingsToChildren && !initialState.ApplySettingsToChildren)
				return true;
			return false;
		}
		public bool ApplyToChildrenTurnedOff(OlFolder folderInfo)
		{
			if (!folderInfo.ApplySettingsToChildren && initialState.ApplySettingsToChildren)
				return true;
			return false;
		}
	}
	}
}
