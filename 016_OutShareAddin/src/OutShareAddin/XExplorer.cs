/*
 * Attaches one XExplorer to each Outlook explorer window. It builds an OutShare toolbar and an
 * &OutShare popup on the active menu bar, sends their clicks to FolderSynchronize and the
 * Synchronizer, and raises Explorer_Closed when the window closes. The constructor creates or
 * reuses the controls, disables the ones that depend on the Synchronizer, and starts a one-shot
 * timer. That timer's callback connects through the shared static IRemoteOutShare proxy, reads the
 * online, running and immediate flags, and enables the buttons. After that, OnlineChanged,
 * Synchronization and ImmediateSynchOn update the three flags, and EnableMenu recomputes the
 * main-menu states from them. Folder commands first run a short-circuit chain of Notify_ checks on
 * the current folder; any check may show a message box and stop the command before
 * FolderSynchronize is called.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using Outlook = Microsoft.Office.Interop.Outlook;
using Office = Microsoft.Office.Core;

using Microsoft.Win32;
using TalleLix.Common;
using TeamServer.Logger;
using TeamServer.Utils.SystemMonitor;
using System.Runtime.Remoting;
using System.Security.Principal;
using System.Threading;

namespace OutShareAddin
{
	/// <summary>
	/// The Outlook Explorer object to add right-click menu items to.
	/// </summary>
	public class XExplorer 
	{
        #region DllImport

		/// <summary>
		/// Native entry point from ButtonFaceLib.dll. It is called only from AddPictureOutlook2k,
		/// with a GDI bitmap handle, just before CommandBarButton.PasteFace sets the button face.
		/// </summary>
		[DllImport("ButtonFaceLib.dll")]
		public static extern void CopyTransBitmap(IntPtr hBmp);

		/// <summary>
		/// GDI's DeleteObject. AddPictureOutlook2k uses it to free the HBITMAP made by
		/// Bitmap.GetHbitmap, which the managed Bitmap does not own.
		/// </summary>
		[DllImport("gdi32.dll")]
		public static extern bool DeleteObject(IntPtr hObject);

		#endregion

		/// <summary>
		/// Passed for optional COM parameters that should take Office's defaults, as in the
		/// Controls.Add call that creates the OutShare menu popup.
		/// </summary>
		private Object myMissing = Type.Missing;
		/// <summary>
		/// the COM object
		/// </summary>
		private Outlook.ExplorerClass myExplorer;
		/// <summary>
		/// the UniqueID for the explorer
		/// </summary>
		private int myID;
		/// <summary>
		/// Toolbar docking position, kept as the Office enum. The Position property converts it to
		/// and from int so callers can store it as a plain number.
		/// </summary>
		private Office.MsoBarPosition position;
		/// <summary>
		/// Toolbar placement. These start as the constructor arguments, where left == -1 means
		/// Office's own placement is kept, and myExplorer_Close overwrites them with the toolbar's
		/// final placement.
		/// </summary>
		private int left, rowIndex, top;
		/// <summary>
		/// this event will be raised when the Explorer closes
		/// </summary>
		public event EventHandler Explorer_Closed;

        /// <summary>
        /// The explorer's CommandBars collection, used to find or add the OutShare toolbar and to
        /// reach the active menu bar.
        /// </summary>
        private Office.CommandBars commandBars;
        private Office.CommandBar mainMenu;
        /// <summary>
        /// The toolbar named OutShare. It is reused when it already exists in this explorer's
        /// CommandBars and is otherwise added as a temporary bar.
        /// </summary>
        private Office.CommandBar newOlCommmandbar;
        private Office.CommandBarPopup Synchronize;
        private Office.CommandBarButton SynchronizeAll;
        private Office.CommandBarButton SynchCurrFold;
        private Office.CommandBarButton ShareFolder;
        private Office.CommandBarButton SynchAndSharing;
        private Office.CommandBarButton SetWebAccess;
        private Office.CommandBarButton SynchAndSharingMainMenu;
        private Office.CommandBarButton PublicFoldProp;
        private Office.CommandBarButton SetWebAccessMainMenu;
        private Office.CommandBarButton WebAccessManag;
        private Office.CommandBarButton ServiceAccountAdm;
        /// <summary>
        /// Top-level &amp;OutShare popup on the active menu bar. OutShareMainMenuPopup1, 2 and 3
        /// are its Synchronization, Settings and Help submenus.
        /// </summary>
        private Office.CommandBarPopup OutShareMainMenuPopup;
        private Office.CommandBarPopup OutShareMainMenuPopup1;
        private Office.CommandBarButton SynchronizeAllMainMenu;
        private Office.CommandBarButton SynchCurrFoldMainMenu;
        private Office.CommandBarButton CancelSynchMainMenu;
        private Office.CommandBarButton SynchronizationWizard;
        private Office.CommandBarPopup OutShareMainMenuPopup2;
        private Office.CommandBarButton MyUsersMainMenu;
        private Office.CommandBarButton EditMyProfileMainMenu;
        private Office.CommandBarButton SynchProcMainMenu;
        private Office.CommandBarPopup OutShareMainMenuPopup3;
        private Office.CommandBarButton OutshareHelpMainMenu;
        private Office.CommandBarButton AboutOutShareMainMenu;
        private Office.CommandBarButton ReportBugMainMenu;
        private Office.CommandBarButton BuyOnlineMainMenu;
        private Office.CommandBarButton ActivateMainMenu;
        private Office.CommandBarButton AdvancedSettingsMainMenu;

        /// <summary>
        /// The last ID given to an explorer; each new one gets the next.
        /// </summary>
        private static int lastID;
        /// <summary>
        /// How long after the explorer opens the Synchronizer is first asked for its state, so
        /// Outlook finishes starting first.
        /// </summary>
        private const int SynchronizerInitDelay = 2000;

        /// <summary>
        /// Adds the OutShare toolbar and the OutShare menu to the explorer and wires their clicks.
        /// The toolbar opens where left, rowIndex, top and position say (-1: where Office puts it).
        /// The commands that need the Synchronizer stay disabled until TimerInitSynchronizer has
        /// asked it for its state.
        /// </summary>
        public XExplorer(Outlook.Explorer explorer, int left, int rowIndex, int top, int position)
        {
            TSLogger.LogDebug("AddIn.XExplorer::XExplorer", "Start Sub");
            // Stored as ExplorerClass so the same reference can be cast to the events interface
            // below and also used for CurrentFolder and CommandBars.
            this.myExplorer = (Outlook.ExplorerClass)explorer;
            // Interlocked.Increment keeps IDs unique even if two explorers are created at once:
            // the first explorer gets 1, the next 2, and so on.
            this.myID = Interlocked.Increment(ref lastID);
            this.left = left;
            this.rowIndex = rowIndex;
            this.top = top;
            this.position = (Office.MsoBarPosition)position;

            ((Outlook.ExplorerEvents_10_Event)this.myExplorer).Close += new Outlook.ExplorerEvents_10_CloseEventHandler(this.myExplorer_Close);
            // Every folder switch recomputes the main-menu enabled states through EnableMenu.
            this.myExplorer.BeforeFolderSwitch += new Outlook.ExplorerEvents_10_BeforeFolderSwitchEventHandler(this.Connect_BeforeFolderSwitch);
            // Both OptionsPagesAdd handlers only log. If a cast or subscription here throws, the
            // error is logged and the rest of the constructor still runs.
            try
            {
                ((Outlook.ApplicationEvents_11_Event)this.myExplorer.Application).OptionsPagesAdd += new Outlook.ApplicationEvents_11_OptionsPagesAddEventHandler(this.applicationObject_OptionsPagesAdd);
                ((Outlook.NameSpaceEvents_Event)this.myExplorer.Application.Session).OptionsPagesAdd += new Outlook.NameSpaceEvents_OptionsPagesAddEventHandler(this.Connect_OptionsPagesAdd);
            }
            catch (Exception ex)
            {
                TSLogger.LogError("AddIn.XExplorer::XExplorer OptionsPagesAdd", ex);
            }

            this.commandBars = this.myExplorer.CommandBars;

            #region Toolbar
            // The CommandBars indexer throws when no bar has that name, so the catch is the path
            // that creates the toolbar on first use.
            try
            {
                this.newOlCommmandbar = this.commandBars["OutShare"];
            }
            catch (Exception)
            {
                // The arguments are name, position, MenuBar = false and Temporary = true, so
                // Office does not keep the bar after the session ends.
                this.newOlCommmandbar = this.commandBars.Add("OutShare", this.position, false, true);
            }
            // A left of -1 means no saved placement. The stored left, row and top are applied only
            // when a real placement was passed in.
            if (this.left != -1)
            {
                this.newOlCommmandbar.Left = this.left;
                this.newOlCommmandbar.RowIndex = this.rowIndex;
                this.newOlCommmandbar.Top = this.top;
            }
            // Position and Visible are set on both paths, so a reused toolbar is shown again and
            // docked where requested.
            this.newOlCommmandbar.Position = this.position;
            this.newOlCommmandbar.Visible = true;

            // AddButton first looks for a button tagged "outshare" plus the caption, so reopening
            // an explorer reuses the existing toolbar buttons instead of adding duplicates.
            this.SynchronizeAll = AddButton(this.newOlCommmandbar, "Synchronize All", Resources.TOOLTIP_SYNCH_ALL,
                ResourcesHash.GetBitmap("Synchronize_all2"), ResourcesHash.GetBitmap("Synchronize_all2Mask"));
            this.SynchCurrFold = AddButton(this.newOlCommmandbar, "Synchronize Folder", Resources.TOOLTIP_SYNCH_CURR,
                ResourcesHash.GetBitmap("Synchronize__folder2"), ResourcesHash.GetBitmap("Synchronize__folder2Mask"));
            this.SynchAndSharing = AddButton(this.newOlCommmandbar, "Synchronization and Sharing", Resources.TOOLTIP_SET,
                ResourcesHash.GetBitmap("Synchronization_settings2"), ResourcesHash.GetBitmap("Synchronization_settings2Mask"));
            this.ShareFolder = AddButton(this.newOlCommmandbar, "Share Folder", Resources.TOOLTIP_SHARE,
                ResourcesHash.GetBitmap("btn_share_8bit"), ResourcesHash.GetBitmap("btn_share_8bit_mask"));
            this.SetWebAccess = AddButton(this.newOlCommmandbar, "Web Link", Resources.TOOLTIP_LINK,
                ResourcesHash.GetBitmap("Set_web_access"), ResourcesHash.GetBitmap("Set_web_accessMask"));
            // A null tooltip is skipped by AddButton's IsNullOrEmpty check, so this button keeps
            // whatever tooltip it already has, or none.
            this.PublicFoldProp = AddButton(this.newOlCommmandbar, "Public Folder Properties", null,
                ResourcesHash.GetBitmap("Public_folder_properties2"), ResourcesHash.GetBitmap("Public_folder_properties2Mask"));
            #endregion

            #region Main menu
            // The popup is added to the current ActiveMenuBar with Temporary = true as the last
            // Controls.Add argument. Unlike the toolbar, it is not looked up first, so each
            // XExplorer adds its own.
            this.mainMenu = this.commandBars.ActiveMenuBar;
            this.OutShareMainMenuPopup = (Office.CommandBarPopup)this.mainMenu.Controls.Add(Office.MsoControlType.msoControlPopup,
                myMissing, myMissing, myMissing, true);
            this.OutShareMainMenuPopup.Caption = "&OutShare";

            // Before is the popup's current control count plus one, which places the submenu after
            // every existing control. On the empty popup, Synchronization gets 1. Settings later
            // gets 5, after this submenu and three buttons, and Help gets 7, after Service Account
            // Administration.
            this.OutShareMainMenuPopup1 = AddPopup(this.OutShareMainMenuPopup, "Synchronization", this.OutShareMainMenuPopup.Controls.Count + 1);
            this.SynchronizeAllMainMenu = AddButton(this.OutShareMainMenuPopup1, "Synchronize All",
                ResourcesHash.GetBitmap("Synchronize_all2"), ResourcesHash.GetBitmap("Synchronize_all2Mask"));
            this.SynchCurrFoldMainMenu = AddButton(this.OutShareMainMenuPopup1, "Synchronize Current Folder",
                ResourcesHash.GetBitmap("Synchronize__folder2"), ResourcesHash.GetBitmap("Synchronize__folder2Mask"));
            this.CancelSynchMainMenu = AddButton(this.OutShareMainMenuPopup1, "Cancel Synchronization",
                ResourcesHash.GetBitmap("Stop_synchronization4"), ResourcesHash.GetBitmap("Stop_synchronization4Mask"));
            this.SynchronizationWizard = AddButton(this.OutShareMainMenuPopup1, "Synchronization Wizard...",
                ResourcesHash.GetBitmap("wizard2"), ResourcesHash.GetBitmap("wizard2Mask"));

            // Buttons in a popup are found by caption in that popup's Controls, so a caption
            // changed here no longer matches a control already present under the old caption.
            this.SynchAndSharingMainMenu = AddButton(this.OutShareMainMenuPopup, "Synchronization and Sharing...",
                ResourcesHash.GetBitmap("Synchronization_settings2"), ResourcesHash.GetBitmap("Synchronization_settings2Mask"));
            this.SetWebAccessMainMenu = AddButton(this.OutShareMainMenuPopup, "Set Web Access...",
                ResourcesHash.GetBitmap("Set_web_access"), ResourcesHash.GetBitmap("Set_web_accessMask"));
            // A null image and mask give a caption-only button when it is created.
            this.WebAccessManag = AddButton(this.OutShareMainMenuPopup, "Web Access Management...", null, null);

            // By this point the popup holds Synchronization plus three buttons, so Count + 1 is 5
            // and Settings lands after Web Access Management.
            this.OutShareMainMenuPopup2 = AddPopup(this.OutShareMainMenuPopup, "Settings", this.OutShareMainMenuPopup.Controls.Count + 1);
            this.EditMyProfileMainMenu = AddButton(this.OutShareMainMenuPopup2, "My Profile...", null, null);
            this.MyUsersMainMenu = AddButton(this.OutShareMainMenuPopup2, "My Users...", null, null);
            this.SynchProcMainMenu = AddButton(this.OutShareMainMenuPopup2, "Synchronization Process...", null, null);
            this.AdvancedSettingsMainMenu = AddButton(this.OutShareMainMenuPopup2, "Advanced Settings...", null, null);

            // Service Account Administration and the Help items are left out of the disable loop
            // below, so they work before the Synchronizer is contacted.
            this.ServiceAccountAdm = AddButton(this.OutShareMainMenuPopup, "Service Account Administration...", null, null);

            this.OutShareMainMenuPopup3 = AddPopup(this.OutShareMainMenuPopup, "Help", this.OutShareMainMenuPopup.Controls.Count + 1);
            this.OutshareHelpMainMenu = AddButton(this.OutShareMainMenuPopup3, "OutShare Help", null, null);
            this.AboutOutShareMainMenu = AddButton(this.OutShareMainMenuPopup3, "About OutShare...", null, null);
            this.ReportBugMainMenu = AddButton(this.OutShareMainMenuPopup3, "Report a Bug...", null, null);
            this.BuyOnlineMainMenu = AddButton(this.OutShareMainMenuPopup3, "Buy Online...", null, null);
            this.ActivateMainMenu = AddButton(this.OutShareMainMenuPopup3, "Activate...", null, null);
            #endregion

            #region Clicks
            // The toolbar and main-menu pairs share one handler for Synchronize Folder, for
            // Synchronization and Sharing, and for Web Link/Set Web Access. Only Synchronize All
            // has separate handlers, and the main-menu one runs no checks.
            this.SynchronizeAll.Click += new Office._CommandBarButtonEvents_ClickEventHandler(this.SynchronizeAll_Click);
            this.SynchCurrFold.Click += new Office._CommandBarButtonEvents_ClickEventHandler(this.SynchCurrFoldMainMenu_Click);
            this.SynchAndSharing.Click += new Office._CommandBarButtonEvents_ClickEventHandler(this.SynchAndSharing_Click);
            this.ShareFolder.Click += new Office._CommandBarButtonEvents_ClickEventHandler(this.ShareFolder_Click);
            this.SetWebAccess.Click += new Office._CommandBarButtonEvents_ClickEventHandler(this.SetWebAccess_Click);
            this.PublicFoldProp.Click += new Office._CommandBarButtonEvents_ClickEventHandler(this.PublicFoldProp_Click);
            this.SynchronizeAllMainMenu.Click += new Office._CommandBarButtonEvents_ClickEventHandler(this.SynchronizeAllMainMenu_Click);
            this.SynchCurrFoldMainMenu.Click += new Office._CommandBarButtonEvents_ClickEventHandler(this.SynchCurrFoldMainMenu_Click);
            this.CancelSynchMainMenu.Click += new Office._CommandBarButtonEvents_ClickEventHandler(this.CancelSynchMainMenu_Click);
            this.SynchronizationWizard.Click += new Office._CommandBarButtonEvents_ClickEventHandler(this.SynchronizationWizard_Click);
            this.SynchAndSharingMainMenu.Click += new Office._CommandBarButtonEvents_ClickEventHandler(this.SynchAndSharing_Click);
            this.SetWebAccessMainMenu.Click += new Office._CommandBarButtonEvents_ClickEventHandler(this.SetWebAccess_Click);
            this.WebAccessManag.Click += new Office._CommandBarButtonEvents_ClickEventHandler(this.WebAccessManag_Click);
            this.EditMyProfileMainMenu.Click += new Office._CommandBarButtonEvents_ClickEventHandler(this.EditMyProfileMainMenu_Click);
            this.MyUsersMainMenu.Click += new Office._CommandBarButtonEvents_ClickEventHandler(this.MyUsersMainMenu_Click);
            this.SynchProcMainMenu.Click += new Office._CommandBarButtonEvents_ClickEventHandler(this.SynchProcMainMenu_Click);
            this.AdvancedSettingsMainMenu.Click += new Office._CommandBarButtonEvents_ClickEventHandler(this.AdvancedSettingsMainMenu_Click);
            this.ServiceAccountAdm.Click += new Office._CommandBarButtonEvents_ClickEventHandler(this.ServiceAccountAdm_Click);
            this.OutshareHelpMainMenu.Click += new Office._CommandBarButtonEvents_ClickEventHandler(this.OutshareHelpMainMenu_Click);
            this.AboutOutShareMainMenu.Click += new Office._CommandBarButtonEvents_ClickEventHandler(this.AboutOutShareMainMenu_Click);
            this.ReportBugMainMenu.Click += new Office._CommandBarButtonEvents_ClickEventHandler(this.ReportBugMainMenu_Click);
            this.BuyOnlineMainMenu.Click += new Office._CommandBarButtonEvents_ClickEventHandler(this.BuyOnlineMainMenu_Click);
            this.ActivateMainMenu.Click += new Office._CommandBarButtonEvents_ClickEventHandler(this.ActivateMainMenu_Click);
            #endregion

            // Enabled again, each as the Synchronizer's state allows, by TimerInitSynchronizer.
            foreach (Office.CommandBarButton button in new Office.CommandBarButton[] {
                this.SynchronizeAll, this.SynchCurrFold, this.SynchAndSharing, this.ShareFolder, this.SetWebAccess,
                this.PublicFoldProp, this.SynchAndSharingMainMenu, this.SetWebAccessMainMenu, this.EditMyProfileMainMenu,
                this.MyUsersMainMenu, this.SynchProcMainMenu, this.SynchronizeAllMainMenu, this.SynchCurrFoldMainMenu,
                this.CancelSynchMainMenu, this.SynchronizationWizard, this.WebAccessManag })
            {
                ((Office._CommandBarButton)button).Enabled = false;
            }
            // A one-shot System.Threading.Timer, due after SynchronizerInitDelay ms with period
            // Timeout.Infinite. TimerInitSynchronizer therefore runs once on a thread-pool thread,
            // unless myExplorer_Close disposes the timer first.
            this.timer = new System.Threading.Timer(new TimerCallback(this.TimerInitSynchronizer), null, SynchronizerInitDelay, Timeout.Infinite);
            TSLogger.LogDebug("AddIn.XExplorer::XExplorer", "End Sub");
        }

        /// <summary>
        /// Keeps the toolbar's place for ActiveExplorers to save, tells the Synchronizer when the
        /// last explorer closes, and raises Explorer_Closed.
        /// </summary>
        private void myExplorer_Close()
        {
            TSLogger.LogDebug("AddIn.XExplorer::myExplorer_Close", "Start Sub");
            // An explorer closed before its first call to the Synchronizer makes none.
            System.Threading.Timer initTimer = this.timer;
            // The field is read once into a local so the null test and Dispose use the same
            // reference. TimerInitSynchronizer sets the field to null after it finishes.
            if (initTimer != null)
            {
                initTimer.Dispose();
            }
            // The COM toolbar may no longer be readable while the window closes. A failure is
            // logged, and the fields keep their earlier values.
            try
            {
                this.left = this.newOlCommmandbar.Left;
                this.rowIndex = this.newOlCommmandbar.RowIndex;
                this.top = this.newOlCommmandbar.Top;
                this.position = this.newOlCommmandbar.Position;
            }
            catch (Exception ex)
            {
                TSLogger.LogError("AddIn.XExplorer::myExplorer_Close toolbar position", ex);
            }
            try
            {
                // A count of 1 or less means this is the last open explorer, so
                // OutlookExplorerClosed is sent. ConnectSynchronizer makes the matching
                // OutlookExplorerOpened call for the first explorer.
                if (Connect.myActiveExplorers.ExplorersCount <= 1)
                {
                    FolderSynchronize.OutlookExplorerClosed();
                }
            }
            catch (Exception ex)
            {
                TSLogger.LogError("AddIn.XExplorer::myExplorer_Close OutlookExplorerClosed", ex);
            }
            // Raised last, after the placement has been captured, so handlers reading Left,
            // RowIndex, Top and Position see the final toolbar placement.
            OnExplorer_Closed(EventArgs.Empty);
            TSLogger.LogDebug("AddIn.XExplorer::myExplorer_Close", "End Sub");
        }

        #region members

        #region Properties

        /// <summary>
        /// Fixed at construction from lastID; the setter ignores its value.
        /// </summary>
        public int ID
        {
            get { return myID; }
            set { }
        }

        public int Left
        {
            get { return left; }
            set { left = value; }
        }
        public int RowIndex
        {
            get { return rowIndex; }
            set { rowIndex = value; }
        }

        public int Top
        {
            get { return top; }
            set { top = value; }
        }

        /// <summary>
        /// Exposes the MsoBarPosition enum as its int value. The setter casts the int straight back
        /// with no range check.
        /// </summary>
        public int Position
        {
            get { return Convert.ToInt32(position); }
            set { position = (Office.MsoBarPosition)value; }
        }

        /// <summary>
        /// Set by TimerInitSynchronizer. Until then EnableMenu returns at once, so state changes
        /// that arrive earlier are only stored in the flags.
        /// </summary>
        bool OutlookStarted = false;
        /// <summary>
        /// The init timer from the constructor. It becomes null once TimerInitSynchronizer
        /// completes, which tells myExplorer_Close there is nothing left to cancel.
        /// </summary>
        System.Threading.Timer timer = null;
        /// <summary>
        /// Runs once from the timer. It connects, then enables the toolbar and settings items
        /// outright, and the synchronize, cancel, wizard and web-access items from the flags just
        /// read. Example: online, not running and not immediate enables Synchronize All and
        /// Synchronize Current Folder and disables Cancel. If immediate is set, all three are
        /// disabled whatever the other flags say.
        /// </summary>
        private void TimerInitSynchronizer(object parameter)
        {
            TSLogger.LogData("AddIn.XExplorer::TimerInitSynchronizer", "Start Sub");
            try
            {
            // If ConnectSynchronizer fails, it logs and leaves the flags at their previous values.
            // On the first run those are false, so the online-only items stay disabled.
            ConnectSynchronizer();
            ((Office._CommandBarButton)this.SynchronizeAll).Enabled = true;
            ((Office._CommandBarButton)this.SynchCurrFold).Enabled = true;
            ((Office._CommandBarButton)this.SynchAndSharing).Enabled = true;
            ((Office._CommandBarButton)this.ShareFolder).Enabled = true;
            ((Office._CommandBarButton)this.SetWebAccess).Enabled = true;
            // From here on EnableMenu acts on state changes. The flag is set before the remaining
            // Enabled writes, so an exception below still leaves it set.
            this.OutlookStarted = true;
            ((Office._CommandBarButton)this.PublicFoldProp).Enabled = true;
            ((Office._CommandBarButton)this.SynchAndSharingMainMenu).Enabled = true;
            ((Office._CommandBarButton)this.SetWebAccessMainMenu).Enabled = true;
            ((Office._CommandBarButton)this.EditMyProfileMainMenu).Enabled = true;
            ((Office._CommandBarButton)this.MyUsersMainMenu).Enabled = true;
            ((Office._CommandBarButton)this.SynchProcMainMenu).Enabled = true;
            ((Office._CommandBarButton)this.SynchronizeAllMainMenu).Enabled = !this.immediate && !this.synchState && this.onlineState;
            ((Office._CommandBarButton)this.SynchCurrFoldMainMenu).Enabled = !this.immediate && !this.synchState && this.onlineState;
            ((Office._CommandBarButton)this.CancelSynchMainMenu).Enabled = !this.immediate && this.synchState && this.onlineState;
            ((Office._CommandBarButton)this.SynchronizationWizard).Enabled = this.onlineState;
            ((Office._CommandBarButton)this.WebAccessManag).Enabled = this.onlineState;
            // The period is infinite, so the timer would not fire again anyway. Clearing the field
            // marks initialization as done for myExplorer_Close.
            this.timer.Dispose();
            this.timer = null;
            }
            catch (Exception ex)
            {
                TSLogger.LogError("AddIn.XExplorer::TimerInitSynchronizer", ex);
            }
            TSLogger.LogData("AddIn.XExplorer::TimerInitSynchronizer", "End Sub");
        }

        bool connectOK = false;
        /// <summary>
        /// Cached Synchronizer state. ConnectSynchronizer reads it first; after that
        /// ImmediateSynchOn, Synchronization and OnlineChanged update it. EnableMenu derives the
        /// main-menu states from these three flags.
        /// </summary>
        bool immediate = false;
        bool synchState = false;
        bool onlineState = false;
        /// <summary>
        /// One proxy for every XExplorer instance, since it is static. The Notify_ methods read
        /// this field directly, so they rely on the Synchronizer property having created it, which
        /// ConnectSynchronizer does.
        /// </summary>
        static TalleLix.Common.IRemoteOutShare synchronizer;
        private static TalleLix.Common.IRemoteOutShare Synchronizer
        {
            get
            {
                TSLogger.LogDebug("AddIn.XExplorer::Synchronizer.get", "Start Sub");
                // Created lazily on first access and cached in the static field. Later calls
                // return the same object.
                if (synchronizer == null)
                {
                    TSLogger.LogDebug("AddIn.XExplorer::Synchronizer.get", "new synchronizer");
                    synchronizer = (TalleLix.Common.IRemoteOutShare)new OutShareRemoteClass();
                }
                TSLogger.LogDebug("AddIn.XExplorer::Synchronizer.get", "End Sub");
                return synchronizer;
            }
        }
        /// <summary>
        /// Asks the Synchronizer for its three flags. A RemotingException is logged separately from
        /// other failures. Either way, any flags not yet read keep their old values.
        /// </summary>
        private void ConnectSynchronizer()
        {
            TSLogger.LogDebug("AddIn.XExplorer::ConnectSynchronizer", "Start Sub");
            try
            {
                // Only the first explorer announces that Outlook opened, mirroring the
                // last-explorer check in myExplorer_Close.
                if (Connect.myActiveExplorers.ExplorersCount <= 1)
                {
                    FolderSynchronize.OutlookExplorerOpened();
                }
                // The order only matters on failure. If IsOnline throws, no flag changes; if a
                // later call throws, the earlier flags are already updated.
                this.onlineState = Synchronizer.IsOnline();
                this.synchState = Synchronizer.IsSynchronizationRunning();
                this.immediate = Synchronizer.IsImmediateSynchronization();
            }
            catch (RemotingException remEx)
            {
                TSLogger.LogError("Addin.XExplorer::ConnectSynchronizer: RemotingException", remEx);
            }
            catch (Exception Ex)
            {
                TSLogger.LogError("Addin.XExplorer::ConnectSynchronizer", Ex);
            }
            TSLogger.LogDebug("AddIn.XExplorer::ConnectSynchronizer", "End Sub");
        }
        /// <summary>
        /// Recomputes only the five main-menu items whose state depends on the flags; toolbar
        /// buttons stay as TimerInitSynchronizer left them. Cancel Synchronization is enabled only
        /// while a synchronization runs, immediate mode is off and the Synchronizer is online.
        /// </summary>
        private void EnableMenu()
        {
            TSLogger.LogDebug("AddIn.XExplorer::EnableMenu", "Start Sub");
            try
            {
                if (!this.OutlookStarted)
                {
                    TSLogger.LogDebug("AddIn.XExplorer::EnableMenu", "End Sub (!OutlookStarted)");
                    return;
                }
                ((Office._CommandBarButton)this.SynchronizeAllMainMenu).Enabled = !this.immediate && !this.synchState && this.onlineState;
                ((Office._CommandBarButton)this.SynchCurrFoldMainMenu).Enabled = !this.immediate && !this.synchState && this.onlineState;
                ((Office._CommandBarButton)this.CancelSynchMainMenu).Enabled = !this.immediate && this.synchState && this.onlineState;
                ((Office._CommandBarButton)this.SynchronizationWizard).Enabled = this.onlineState;
                ((Office._CommandBarButton)this.WebAccessManag).Enabled = this.onlineState;
            }
            catch (Exception ex)
            {
                TSLogger.LogError("AddIn.XExplorer::EnableMenu", ex);
            }
            TSLogger.LogDebug("AddIn.XExplorer::EnableMenu", "End Sub");
        }
        /******************************/
        /*SYNCHRONIAZER CHECKS*********/
        /******************************/
        /// <summary>
        /// Metoda koja provjerava je li pokrenut sychronizer.
        /// Ako nije dopustit korisniku da ga pokrne.
        /// </summary>
        /// <returns>true - ako je sinhronizer pokrenut false - ako nije</returns>
        private bool Notify_RunSynchronizer()
        {
            TSLogger.LogDebug("AddIn.XExplorer::Notify_RunSynchronizer", "Start Sub");
            // Returns true only when the Synchronizer process is already running; no prompt is
            // shown in that case.
            if (TalleLix.Common.CommonFunctions.IsSynchronizerRun())
            {
                TSLogger.LogDebug("AddIn.XExplorer::Notify_RunSynchronizer", "End Sub (IsSynchronizerRun()=true)");
                return true;
            }
            // Offers to start the Synchronizer, with a warning icon and Yes/No buttons.
            DialogResult drRunSynch = MessageBox.Show(Resources.RUN_SYNCHRONIZER,
                                                      Resources.PRODUCT_NAME,
                                                      MessageBoxButtons.YesNo,
                                                      MessageBoxIcon.Warning);
            // Choosing Yes starts it, but the method still returns false. The clicked command is
            // not carried out and has to be chosen again once the Synchronizer is up.
            if (drRunSynch == DialogResult.Yes)
            {
                TSLogger.LogDebug("AddIn.XExplorer::Notify_RunSynchronizer", "StartSynchronizer(false)");
                TalleLix.Common.CommonFunctions.StartSynchronizer(false);
            }
            TSLogger.LogDebug("AddIn.XExplorer::Notify_RunSynchronizer", "End Sub");
            return false;
        }
        /// <summary>
        /// Metaoda koja provjerava je li sinkhronizer online.
        /// Ako nije dopusti korisniku da stavi sinhronizer online.
        /// </summary>
        /// <returns>true - ako je sinhronizer online, false - ako je offline</returns>
        private bool Notify_CheckSynchronizerOnline()
        {
            TSLogger.LogDebug("AddIn.XExplorer::Notify_CheckSynchronizerOnline", "Start Sub");
            // Uses the cached onlineState rather than asking the Synchronizer, so it reflects the
            // last IsOnline answer or OnlineChanged notification.
            if (this.onlineState)
            {
                TSLogger.LogDebug("AddIn.XExplorer::Notify_CheckSynchronizerOnline", "End Sub (onlineState)");
                return true;
            }
            else
            {
                // Offline mode gets a plain warning with no way to go online from here. In any
                // other case the user is offered to connect.
                if (synchronizer.IsOfflineMode())
                {
                    TSLogger.LogDebug("AddIn.XExplorer::Notify_CheckSynchronizerOnline", "End Sub (IsOfflineMode())");
                    MessageBox.Show(Resources.WRN_OFFLINE_MODE,
                                    Resources.PRODUCT_NAME,
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Warning);
                    return false;
                }
                DialogResult drRunSynchOnline = MessageBox.Show(Resources.CONNECT_SYNCHRONIZER,
                                                                Resources.PRODUCT_NAME,
                                                                MessageBoxButtons.YesNo,
                                                                MessageBoxIcon.Warning);
                // EnableSynchronizer is only requested, and the method returns false either way.
                // onlineState changes only when OnlineChanged reports the new state.
                if (drRunSynchOnline == DialogResult.Yes)
                {
                    TSLogger.LogDebug("AddIn.XExplorer::Notify_CheckSynchronizerOnline", "EnableSynchronizer()");
                    synchronizer.EnableSynchronizer();
                }
            }
            TSLogger.LogDebug("AddIn.XExplorer::Notify_CheckSynchronizerOnline", "End Sub");
            return false;
        }
        /// <summary>
        /// Metoda koja provjerava je li u tijeku sinhronizacija.
        /// </summary>
        /// <returns>true - ako je sinhronizacija u tijeku, false - ako nije</returns>
        private bool Notify_SynchronizationInProgress()
        {
            TSLogger.LogDebug("AddIn.XExplorer::Notify_SynchronizationInProgress", "Start Sub");
            // Asks the Synchronizer live instead of using synchState. It returns true when a
            // synchronization is running, so callers negate the result; the message box appears
            // only in that case.
            if (synchronizer.IsSynchronizationRunning())
            {
                TSLogger.LogDebug("AddIn.XExplorer::Notify_SynchronizationInProgress", "End Sub (IsSynchronizationRunning())");
                MessageBox.Show(Resources.SYNCHRONIZATION_IN_PROGRESS,
                                Resources.PRODUCT_NAME,
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Information);
                return true;
            }
            TSLogger.LogDebug("AddIn.XExplorer::Notify_SynchronizationInProgress", "End Sub");
            return false;
        }
        /// <summary>
        /// Metoda koja provjerava jesu li foldere postavljene za sinkhronizaciju.
        /// Ako nisu daje korisniku mogućnost da ih postavi za sinkhronizaciju.
        /// </summary>
        /// <returns>true - ako su foldere postavljene za synkhronizaciju,
        /// false - ako  niti jedan folder nije postavljen za synkhronizaciju</returns>
        private bool Notify_FoldersConfiguredForSynch()
        {
            TSLogger.LogDebug("AddIn.XExplorer::Notify_FoldersConfiguredForSynch", "Start Sub");
            // If any private folder is configured for synchronization, the command goes ahead
            // without a prompt.
            if (synchronizer.IsSetSynchronizePrivateFolders())
            {
                TSLogger.LogDebug("AddIn.XExplorer::Notify_FoldersConfiguredForSynch", "End Sub (IsSetSynchronizePrivateFolders())");
                return true;
            }
            // A registry value of "1" for DontNotifyNotConfiguredSynch suppresses the dialog and
            // lets the command continue. Any other value, including a missing one, shows
            // NoConfiguredFolders.
            if (CommonFunctions.GetRegistryKeyValue("DontNotifyNotConfiguredSynch") != "1")
            {
                DialogResult dialogResult = DialogResult.None;
                // The dialog is disposed by the using block before its result is acted on.
                using (NoConfiguredFolders noConfiguredFolders = new NoConfiguredFolders())
                {
                    dialogResult = noConfiguredFolders.ShowDialog();
                }
                // Cancel stops the command. OK opens Synchronization and Sharing on tab 1 and also
                // stops it. Any other result lets synchronization proceed.
                if (dialogResult == DialogResult.Cancel)
                {
                    TSLogger.LogDebug("AddIn.XExplorer::Notify_FoldersConfiguredForSynch", "End Sub (DialogResult.Cancel)");
                    return false;
                }
                else if (dialogResult == DialogResult.OK)
                {
                    TSLogger.LogDebug("AddIn.XExplorer::Notify_FoldersConfiguredForSynch", "OpenSynchAndShareDialog()");
                    this.OpenSynchAndShareDialog();
                    TSLogger.LogDebug("AddIn.XExplorer::Notify_FoldersConfiguredForSynch", "End Sub (DialogResult.OK)");
                    return false;
                }
                else
                {
                    TSLogger.LogDebug("AddIn.XExplorer::Notify_FoldersConfiguredForSynch", "End Sub (DialogResult.else)");
                    return true;
                }
            }
            TSLogger.LogDebug("AddIn.XExplorer::Notify_FoldersConfiguredForSynch", "End Sub");
            return true;
        }
        /// <summary>
        /// Metoda koja provjerava mogu li se folderi sinhronizirati.
        /// </summary>
        /// <returns>true - ako folder moze biti sinhroniziran, false - ako ne moze</returns>
        private bool Notify_CanSychFolder()
        {
            TSLogger.LogDebug("AddIn.XExplorer::Notify_CanSychFolder", "Start Sub");
            Outlook.MAPIFolder mf = null;
            bool fsync = false;
            try
            {
                // The folder is read once and handed to Connect.Dispose in finally, which also
                // runs on the early return below.
                mf = this.myExplorer.CurrentFolder;

                // Folders named Private Folder, Shared Folders, Personal Folders or OutShare
                // Folders are refused by name before the Synchronizer is asked anything.
                if (!this.CheckFolderNames(mf.Name))
                {
                    TSLogger.LogDebug("AddIn.XExplorer::Notify_CanSychFolder", "End Sub (!CheckFolderNames())");
                    MessageBox.Show(Resources.WRN_CANNOT_SYNCH_FOLDER,
                                    Resources.PRODUCT_NAME,
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Information);
                    return false;
                }

                // The private folders root itself never qualifies: fsync stays false and the
                // warning below is shown.
                if (mf.EntryID != Connect.PrivateFoldersEntryID)
                {
                    // A folder the Synchronizer already accepts passes. Otherwise the local type
                    // and store check decides.
                    fsync = FolderSynchronize.IsFolderAbleToSynchronize(mf.EntryID, mf.StoreID);
                    if (!fsync)
                    {
                        fsync = this.CheckFolderTypeAndPrivaty(mf);
                    }
                }
            }
            catch (Exception ex)
            {
                TSLogger.LogError("AddIn.XExplorer::Notify_CannotSychFolder()", ex);
            }
            finally
            {
                if (mf != null)
                {
                    Connect.Dispose(mf);
                }
                mf = null;
            }
            // An exception above also leaves fsync false, so errors end in the same warning as a
            // refused folder.
            if (fsync)
            {
                TSLogger.LogDebug("AddIn.XExplorer::Notify_CanSychFolder", "End Sub (fsync)");
                return true;
            }
            MessageBox.Show(Resources.WRN_CANNOT_SYNCH_FOLDER,
                            Resources.PRODUCT_NAME,
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Information);
            TSLogger.LogDebug("AddIn.XExplorer::Notify_CanSychFolder", "End Sub");
            return false;
        }
        /// <summary>
        /// Metoda koja provjerava mogu li se folderi dijeliti.
        /// </summary>
        /// <returns>true - ako se folder moze dijeliti, false - ako se ne moze</returns>
        private bool Notify_CanShareFolder()
        {
            TSLogger.LogDebug("AddIn.XExplorer::Notify_CanShareFolder", "Start Sub");
            Outlook.MAPIFolder mf = null;
            bool fsync = false;
            try
            {
                mf = this.myExplorer.CurrentFolder;
                // Sharing depends only on folder type and store; the Synchronizer is not asked.
                fsync = this.CheckFolderTypeAndPrivaty(mf);
            }
            catch (Exception ex)
            {
                TSLogger.LogError("AddIn.XExplorer::Notify_CanShareFolder()", ex);
            }
            finally
            {
                if (mf != null)
                {
                    Connect.Dispose(mf);
                }
                mf = null;
            }
            if (fsync)
            {
                TSLogger.LogDebug("AddIn.XExplorer::Notify_CanShareFolder", "End Sub (fsync)");
                return true;
            }
            MessageBox.Show(Resources.WRN_CANNOT_SHARE_FOLDER,
                            Resources.PRODUCT_NAME,
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Information);
            TSLogger.LogDebug("AddIn.XExplorer::Notify_CanShareFolder", "End Sub");
            return false;
        }
        /// <summary>
        /// Metoda koja provjerava mogu li se folderi linkati.
        /// </summary>
        /// <returns>true - ako se folder moze linkati, false - ako se ne moze</returns>
        private bool Notify_CanLinkFolder()
        {
            TSLogger.LogDebug("AddIn.XExplorer::Notify_CanLinkFolder", "Start Sub");
            Outlook.MAPIFolder mf = null;
            bool fsync = false;
            try
            {
                mf = this.myExplorer.CurrentFolder;
                // A folder that is already linked passes even if it would fail the type and store
                // check.
                fsync = FolderSynchronize.IsFolderLinked(mf.EntryID, mf.StoreID);
                if (!fsync)
                {
                    fsync = this.CheckFolderTypeAndPrivaty(mf);
                }
            }
            catch (Exception ex)
            {
                TSLogger.LogError("AddIn.XExplorer::Notify_CanLinkFolder()", ex);
            }
            finally
            {
                if (mf != null)
                {
                    Connect.Dispose(mf);
                }
                mf = null;
            }
            if (fsync)
            {
                TSLogger.LogDebug("AddIn.XExplorer::Notify_CanLinkFolder", "End Sub (fsync)");
                return true;
            }
            MessageBox.Show(Resources.WRN_CANNOT_LINK_FOLDER,
                            Resources.PRODUCT_NAME,
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Information);
            TSLogger.LogDebug("AddIn.XExplorer::Notify_CanLinkFolder", "End Sub");
            return false;
        }
        /// <summary>
        /// Metoda koja provjerava da li je folder spreman za sinkronizaciju
        /// </summary>
        /// <param name="message">Ako nije, korisnik dobija obavijest</param>
        /// <returns>false - folder nije spreman za sinkhronizaciju. true - inace</returns>
        private bool Notify_ConfigureFolderToSynch(string message)
        {
            TSLogger.LogDebug("AddIn.XExplorer::Notify_ConfigureFolderToSynch", "Start Sub");
            Outlook.MAPIFolder mf = null;
            bool fsync = false;
            try
            {
                mf = this.myExplorer.CurrentFolder;
                // Only folders that pass the type and store check are asked about. For any other
                // folder fsync stays false and the method returns true.
                if (this.CheckFolderTypeAndPrivaty(mf))
                {
                    fsync = FolderSynchronize.IsFolderAbleToSynchronizeAndNotSet(mf.EntryID, mf.StoreID);
                }
            }
            catch (Exception ex)
            {
                TSLogger.LogError("AddIn.XExplorer::Notify_CannotSychFolder()", ex);
            }
            finally
            {
                if (mf != null)
                {
                    Connect.Dispose(mf);
                }
                mf = null;
            }
            // The sense is inverted: true means no prompt was needed and the caller may continue.
            // fsync true means the folder could synchronize but is not set up, so the user is
            // asked; Yes opens the Synchronization and Sharing dialog, and the caller stops either
            // way.
            if (!fsync)
            {
                TSLogger.LogDebug("AddIn.XExplorer::Notify_ConfigureFolderToSynch", "End Sub (!fsync)");
                return true;
            }
            else if ((DialogResult.Yes == MessageBox.Show(message,
                Resources.PRODUCT_NAME, MessageBoxButtons.YesNo, MessageBoxIcon.Question)))
            {
                this.OpenSynchAndShareDialog();
            }
            TSLogger.LogDebug("AddIn.XExplorer::Notify_ConfigureFolderToSynch", "End Sub");
            return false;
        }
        /// <summary>
        /// Metoda koja provjerava je li folder čije se ime prosljeđuje jedan od.
        /// privatnih foldera
        /// </summary>
        /// <param name="name">Ime foldera koji se ispituje</param>
        /// <returns>true - ako ime foldera korsponodira imenu privatnog foldera, false - inače</returns>
        private bool CheckFolderNames(string name)
        {
            TSLogger.LogDebug("AddIn.XExplorer::CheckFolderNames", "Start Sub");
            // The match is exact and case-sensitive. A null name matches no case and returns true.
            switch (name)
            {
                case "Private Folder":
                case "Shared Folders":
                case "Personal Folders":
                case "OutShare Folders":
                    TSLogger.LogDebug("AddIn.XExplorer::CheckFolderNames", "End Sub (switch)");
                    return false;
            }
            TSLogger.LogDebug("AddIn.XExplorer::CheckFolderNames", "End Sub");
            return true;
        }
        /// <summary>
        /// Metoda koja provjerava tip foldera. Ako je u pitanju neki mail folder, post folder, calendar, contact folder ili task folder,
        /// omogućava klikanje nad tim folderom sa given actions.
        /// </summary>
        /// <param name="mf">Folder </param>
        /// <returns></returns>
        private bool CheckFolderTypeAndPrivaty(Outlook.MAPIFolder mf)
        {
            TSLogger.LogDebug("AddIn.XExplorer::CheckFolderTypeAndPrivaty", "Start Sub");
            bool bCanSych = false;
            // Appointment, contact and task folders are eligible as they are. Mail and post
            // folders are eligible unless they are one of the listed special folders. Every other
            // item type is not eligible.
            switch (mf.DefaultItemType)
            {
                case Outlook.OlItemType.olAppointmentItem:
                case Outlook.OlItemType.olContactItem:
                case Outlook.OlItemType.olTaskItem:
                    bCanSych = true;
                    break;
                case Outlook.OlItemType.olMailItem:
                case Outlook.OlItemType.olPostItem:
                    {
                        //u fazi odabira root sabfoldera + ako se radi o deleted items
                        //ona nema pravo sinhronizacije i serverskog weba
                        if (mf.EntryID != Connect.Folder_DeletedEntryID
                        && mf.EntryID != Connect.Folder_JournalEntryID
                        && mf.EntryID != Connect.Folder_JunkEntryID
                        && mf.EntryID != Connect.Folder_NotesEntryID
                        && mf.EntryID != Connect.Folder_OutboxEntryID
                        && mf.EntryID != Connect.PrivateFoldersEntryID)
                        {
                            bCanSych = true;
                        }
                        break;
                    }
            }
            // Eligibility also requires the folder to be in the private folders store. Example: a
            // contact folder in another store gives bCanSych true, but its StoreID does not match,
            // so the result is false.
            if (bCanSych && Connect.PrivateFoldersStoreID == mf.StoreID)
            {
                TSLogger.LogDebug("AddIn.XExplorer::CheckFolderTypeAndPrivaty", "End Sub (bCanSych && Connect.PrivateFoldersStoreID == mf.StoreID)");
                return true;
            }
            TSLogger.LogDebug("AddIn.XExplorer::CheckFolderTypeAndPrivaty", "End Sub");
            return false;
        }
        #endregion
        /// <summary>
        /// Metoda koja dispose-a objekt kojeg mu se prosljeduje i barata sa pojedinim iznimkama.
        /// </summary>
        /// <param name="obj">Objbekt kojeg je potrebno dispose-at</param>
        /// <param name="objectName">Ime objekta</param>
        private void DisposeObject(Object obj, string objectName)
        {
            try
            {
                int count = 0;
                // Marshal.ReleaseComObject returns the count left on the runtime callable wrapper,
                // so looping until it reaches 0 drops every reference held through it. A failure
                // is logged under objectName and not rethrown.
                do
                {
                    count = Marshal.ReleaseComObject(obj);
                } while (count > 0);
            }
            catch (Exception ex)
            {
                TSLogger.LogError(string.Format("AddIn.XExplorer::DisposeObject::: Failed to dispose object {0}", objectName), ex);
            }
        }

        #endregion

        #region Event Raises
        /// <summary>
        /// Raise the Explorer_Closed event.
        /// </summary>
        /// <param name="e">event data.</param>
        protected virtual void OnExplorer_Closed(EventArgs e)
        {
            TSLogger.LogDebug("AddIn.XExplorer::OnExplorer_Closed", "Start Sub");
            // With no subscribers the event is null, so raising it does nothing.
            if (Explorer_Closed != null)
            {
                TSLogger.LogDebug("AddIn.XExplorer::OnExplorer_Closed", "Explorer_Closed");
                Explorer_Closed(this, e);
            }
            TSLogger.LogDebug("AddIn.XExplorer::OnExplorer_Closed", "End Sub");
        }
        #endregion

        #region Right Click Events

        #region AddButton
        /// <summary>
		/// This Method is private and is used to add a button to a command bar.
		/// </summary>
		/// <param name="cm">The  command bar to add the button to</param>
		/// <param name="caption">The caption of the button your adding</param>
		/// <param name="toolTip">The tool tip for the button</param>
		/// <returns>The button your about to create</returns>
		private Office.CommandBarButton AddButton(Office.CommandBar cm, 
			string caption, string toolTip, Bitmap i, Bitmap mask)
		{
            TSLogger.LogDebug("AddIn.XExplorer::AddButton(CommandBar,...)", "Start Sub");
            #region food for thought

			
			// This method tries to find an already existing command bar button
			// with the same tag.  If it finds it it warps that button in the 
			// CommandBarButton object, otherwise it adds a new a button with caption, 
			// tooltip and icon from the image resource

        #endregion
            string tag = "outshare" + caption;
            // Stays null if both the lookup and the add fail, and the caller then receives null.
            Office.CommandBarButton cb = null;

            // limit to one element by tag in case two outshare plugins are loaded, so that the same label is not duplicated
			try
			{
                // return the first item found with this Id
				
				cb = (Office.CommandBarButton)cm.FindControl(Office.MsoControlType.msoControlButton, 
				System.Reflection.Missing.Value,tag, 
				System.Reflection.Missing.Value,
				System.Reflection.Missing.Value);
				
				// FindControl returns null when nothing matches. The throw sends control to the
				// outer catch, which is the create path.
				if (cb == null)
				{
					throw new Exception("Control not found");
				}

                // A failure while updating a found button is logged, and the found button is still
                // returned.
                try
                {
                    // ok, this was found so set its image from the bitmap resource
                    if (i != null)
                    {
                        // On a found button, only a non-null image triggers updates. With a null
                        // image, its caption, style and tooltip are left as they are.
                        if (caption != null)                        
                        {
                            cb.Caption = caption;
                            cb.Style = Office.MsoButtonStyle.msoButtonIconAndCaption;
                        }
                        else
                        {
                            cb.Style = Office.MsoButtonStyle.msoButtonIcon;
                        }
                        if (!string.IsNullOrEmpty(toolTip))
                        {
                            cb.TooltipText = toolTip;
                        }
                        // Outlook versions above 9 take Picture and Mask as OLE pictures. Version
                        // 9 and earlier get the face through AddPictureOutlook2k, and the mask is
                        // not applied there.
                        if (Connect.OutlookVersion > 9)
                        {
                            cb.Picture = OLECvt.ToOLE_IPictureDisp(i);
                            if (mask != null)
                                cb.Mask = OLECvt.ToOLE_IPictureDisp(mask);
                        }
                        else
                        {
                            this.AddPictureOutlook2k(cb, i);
                        }                        
                    }
                }
                catch (Exception Ex)
                {
                    TSLogger.LogError("AddIn.XExplorer::AddButton(CommandBar,...) 0 checking ", Ex);
                }
			}
			catch (Exception) 
			{
                TSLogger.LogDebug("AddIn.XExplorer::AddButton(CommandBar,...)", "Create it");
				try
				{
                    // Id, Parameter, Before and Temporary are Missing, so the button takes
                    // Office's defaults and is appended at the end of the bar.
                    cb = (Office.CommandBarButton)cm.Controls.Add(Office.MsoControlType.msoControlButton, System.Reflection.Missing.Value,
                            System.Reflection.Missing.Value,
                            System.Reflection.Missing.Value, System.Reflection.Missing.Value);

					// The tag is what the next FindControl call matches, so setting it here is
					// what lets a later explorer reuse this button.
					cb.Tag = tag;

					// With an image, a non-null caption gives icon and caption, and a null caption
					// gives an icon only.
					if (i != null)
					{
						if (caption != null)                        
						{
							cb.Caption = caption;
							cb.Style = Office.MsoButtonStyle.msoButtonIconAndCaption;
						}
						else
						{
							cb.Style = Office.MsoButtonStyle.msoButtonIcon;
						}
						if (!string.IsNullOrEmpty(toolTip)) 
						{
							cb.TooltipText = toolTip;
						}
                                if (Connect.OutlookVersion > 9)
                                {
                                    cb.Picture = OLECvt.ToOLE_IPictureDisp(i);
                                    if (mask != null)
                                        cb.Mask = OLECvt.ToOLE_IPictureDisp(mask);
                                }
                                else
                                {
                                    this.AddPictureOutlook2k(cb, i);
                                }                        
					}
					else
					{
						// Without an image, the button is caption-only and no tooltip is set.
						cb.Caption = caption;
						cb.Style = Office.MsoButtonStyle.msoButtonCaption;
					}
				}
                catch (Exception ex)
                {
                    TSLogger.LogError("AddIn.XExplorer::AddButton(CommandBar,...) 0 checking ", ex);
                }
            }
            TSLogger.LogDebug("AddIn.XExplorer::AddButton(CommandBar,...)", "End Sub");
            return cb;
        }

		/// <summary>
		/// Private method do add a button to the command bar popup given.
		/// </summary>
		/// <param name="cbp">The command bar popup to add the button to</param>
		/// <param name="caption">The caption of the button to be created</param> 
		/// <returns>The created button</returns>
		private Office.CommandBarButton AddButton(Office.CommandBarPopup cbp, 
			string caption, Bitmap i, Bitmap mask)
		{
            TSLogger.LogDebug("AddIn.XExplorer::AddButton(CommandBarPopup,...)", "Start Sub");
			Office.CommandBarButton cb=null;
			try
			{
				// try to add the raw tool command
				// not Accessing the current folder throws an exception
				// any other way of resolving the problem had other side affects
				cb = (Office.CommandBarButton)cbp.Controls[caption];
				try
				{
					cb.Caption = caption;
					cb.Tag = "outshare" + caption;
					if (i != null)
					{
						cb.Style = Office.MsoButtonStyle.msoButtonIconAndCaption;

                                if (Connect.OutlookVersion > 9)
                                {
                                    cb.Picture = OLECvt.ToOLE_IPictureDisp(i);
                                    if (mask != null)
                                        cb.Mask = OLECvt.ToOLE_IPictureDisp(mask);
                                }
                                else
                                {
                                    this.AddPictureOutlook2k(cb, i);
                                }                        
						}
				}
				catch (Exception ex) 
				{
                    TSLogger.LogError("AddIn.XExplorer::AddButton(CommandBarPopup,...) checking ", ex);
				}
			}
				// get the "new" button
			catch (Exception ) 
			{
                // Reached whenever the caption lookup throws; the new button is appended to the
                // end of the popup.
                TSLogger.LogDebug("AddIn.XExplorer::AddButton(CommandBarPopup,...)", "Create it");
				// if the specified button is not there, try and add it
				try
				{
					// try to add the raw tool command
					// not Accessing the current folder throws an exception
					// any other way of resolving the problem had other side affects
					// we also have to play a hand being dealt here, having to
					// catch the exception on the right object and then add a proper
					// button anyway

                    cb = (Office.CommandBarButton)cbp.Controls.Add(Office.MsoControlType.msoControlButton, System.Reflection.Missing.Value,
                        System.Reflection.Missing.Value,
                        System.Reflection.Missing.Value, System.Reflection.Missing.Value);
					
					// Only the lookup path above writes a tag. Buttons in popups are looked up by
					// caption, not by tag.
					cb.Caption = caption;
					
					if (i != null)
					{
						cb.Style = Office.MsoButtonStyle.msoButtonIconAndCaption;
                                if (Connect.OutlookVersion > 9)
                                {
                                    cb.Picture = OLECvt.ToOLE_IPictureDisp(i);
                                    if (mask != null)
                                        cb.Mask = OLECvt.ToOLE_IPictureDisp(mask);
                                } 
                                else
                                {
                                    this.AddPictureOutlook2k(cb, i);
                                }                        
					}
					else
					{
						cb.Caption = caption;
						cb.Style = Office.MsoButtonStyle.msoButtonCaption;
					}
				}
				catch (Exception ex) 
				{
                    TSLogger.LogError("AddIn.XExplorer::AddButton(CommandBarPopup,...) ToContextMenu() creating", ex);
				}
			}
            TSLogger.LogDebug("AddIn.XExplorer::AddButton(CommandBarPopup,...)", "End Sub");			
			return cb;
		}
		#endregion

		#region AddPopup
		/// <summary>
		/// Private method to add a popup and return it.
		/// </summary>
		/// <param name="cbp"> The command bars popup to add this popup to</param>
		/// <param name="caption">The caption of the new popup</param>
		/// <param name="position">The positon of the new popup</param>
		/// <returns>The new popup</returns>
		private Office.CommandBarPopup AddPopup(Office.CommandBarPopup cbp, string caption, int position)
		{
            TSLogger.LogDebug("AddIn.XExplorer::AddPopup", "Start Sub");
			Office.CommandBarPopup cb = null;
			try
			{
				// The arguments are popup type, Id 1, an empty Parameter, Before = position, and
				// Temporary = true.
				cb = (Office.CommandBarPopup)cbp.Controls.Add(Office.MsoControlType.msoControlPopup,1,"",position,true);
			} 
			catch (Exception ex)
			{
                TSLogger.LogError("AddIn.XExplorer::AddPopup", ex);
			}
			cb.Caption = caption;
            TSLogger.LogDebug("AddIn.XExplorer::AddPopup", "End Sub");
			return cb;
		}
		#endregion

		#region AddButtonToContextMenu
		/// <summary>
		/// Adds a button to the right click context menu.
		/// </summary>
		/// <param name="cm">The right click context menu</param>
		/// <param name="caption">The caption for the button</param>
		/// <returns></returns>
		private Office.CommandBarButton AddButtonToContextMenu(Office.CommandBar cm, 
			string caption, Bitmap i, Bitmap mask)
		{
            TSLogger.LogDebug("AddIn.XExplorer::AddButtonToContextMenu", "Start Sub");
            #region food for thought
			
			// This method tries to find an already existing command bar button
			// in thie case the 'sub menu' command bar with the same tag.
			// If it finds it it warps that button in the CommandBarButton object, 
			// otherwise it adds a new a button with caption, 
			// tooltip and icon from the image resource

            #endregion
            Office.CommandBarButton cb = null;
            string tag = "outshare" + caption;
			try
			{
				// this gets us back one known contextmenu item as if are known
				// to be already loaded or raw
				// here we are trying to determine if the explorer context menu its loading for the first time
				// or if its a new instance or raw and not know if it has some of the commands already there 
                // ne mogu se znati ovi ID-ovi, idu unazad
				cb = (Office.CommandBarButton)cm.Controls[caption];
				try
				{
					cb.Caption = caption;
					cb.Tag = "outshare" + caption;
					if (i != null)
					{
                        cb.Style = Office.MsoButtonStyle.msoButtonIconAndCaption;
                                if (Connect.OutlookVersion > 9)
                                {
                                    cb.Picture = OLECvt.ToOLE_IPictureDisp(i);
                                    if (null != mask)
                                        cb.Mask = OLECvt.ToOLE_IPictureDisp(mask);
                                }
                                else
                                {
                                    this.AddPictureOutlook2k(cb, i);
                                }                        
						}
				}
				catch (Exception ex) 
				{
                    TSLogger.LogError("AddIn.XExplorer::AddButtonToContextMenu() checking ", ex);
				}
        }
			// get the "new" button 
			catch (Exception ) 
			{
				// if the specified button is not there, try and add it
				try
				{
                    TSLogger.LogDebug("AddIn.XExplorer::AddButtonToContextMenu", "Create it");
                    // Protection is lifted so the bar accepts a new control, and it is set to
                    // msoBarNoCustomize once the button is in place.
                    cm.Protection = Office.MsoBarProtection.msoBarNoProtection;
					
					// try to add the raw tool command
					// not Accessing the current folder throws an exception
					// any other way of resolving the problem had other side affects
					// we also have to play a hand being dealt here, having to
					// catch the exception on the right object and then add a proper
					// button anyway
                    cb = (Office.CommandBarButton)cm.Controls.Add(Office.MsoControlType.msoControlButton, System.Reflection.Missing.Value,
                        System.Reflection.Missing.Value,
                        System.Reflection.Missing.Value, System.Reflection.Missing.Value);
                    // The caption is set before the style so that both the image and the
                    // caption-only branch show text.
                    cb.Caption = caption;
					
					if (i != null)
					{
                        cb.Style = Office.MsoButtonStyle.msoButtonIconAndCaption;
                                if (Connect.OutlookVersion > 9)
                                {
                                    cb.Picture = OLECvt.ToOLE_IPictureDisp(i);
                                    if (mask != null)
                                        cb.Mask = OLECvt.ToOLE_IPictureDisp(mask);
                                }
                                else
                                {
                                    this.AddPictureOutlook2k(cb, i);
                                }                        
					}
					else
					{
						cb.Caption = caption;
						cb.Style = Office.MsoButtonStyle.msoButtonCaption;
					}
					// a command bar with no items in it is in a disabled state
					// so we must ensure its enabled or remove the popup when the client 
					// is empty
					cb.Visible = true;

					cm.Protection = Office.MsoBarProtection.msoBarNoCustomize;
				}
				catch (Exception ex) 
				{
                    TSLogger.LogError("AddIn.XExplorer::AddButtonToContextMenu() creating ", ex);
				}
			}
            TSLogger.LogDebug("AddIn.XExplorer::AddButtonToContextMenu", "End Sub");
			return cb;
		}
		#endregion

		#endregion

		#region Event handlers

		/// <summary>
		/// Registered in the constructor for the session's OptionsPagesAdd. It only logs and adds
		/// no page.
		/// </summary>
		private void Connect_OptionsPagesAdd(Outlook.PropertyPages Pages, 
			Outlook.MAPIFolder Folder)
		{
            TSLogger.LogDebug("AddIn.XExplorer::Connect_OptionsPagesAdd", "Start Sub");
            TSLogger.LogDebug("AddIn.XExplorer::Connect_OptionsPagesAdd", "End Sub");
		}
		/// <summary>
		/// Registered for the application-level OptionsPagesAdd. Like the session handler, it only
		/// logs.
		/// </summary>
		private void applicationObject_OptionsPagesAdd(Outlook.PropertyPages Pages)
		{
            TSLogger.LogDebug("AddIn.XExplorer::applicationObject_OptionsPagesAdd", "Start Sub");
            TSLogger.LogDebug("AddIn.XExplorer::applicationObject_OptionsPagesAdd", "End Sub");
        }

        /// <summary>
        /// Gets fired when switching selected folders in this explorer instance.
        /// </summary>
        /// <param name="NewFolder">the new folder </param>
        /// <param name="Cancel">set to TRUE in this Handler to cancel the folder switch</param>
        private void Connect_BeforeFolderSwitch(object NewFolder, ref bool Cancel)
        {
            TSLogger.LogDebug("AddIn.XExplorer::Connect_BeforeFolderSwitch", "Start Sub");
            try
            {
                // EnableMenu has its own try/catch. Cancel is never set, so the folder switch
                // always proceeds.
                this.EnableMenu();
            }
            catch (Exception ex)
            {
                TSLogger.LogError("AddIn.XExplorer::Connect_BeforeFolderSwitch()", ex);
            }
            TSLogger.LogDebug("AddIn.XExplorer::Connect_BeforeFolderSwitch", "End Sub");
        }
        #endregion

        #region application wide events
        #region MainMenuClick

        /// <summary>
        /// The main-menu handlers below call FolderSynchronize or the about form directly, with no
        /// Notify_ checks. The enabled states set by TimerInitSynchronizer and EnableMenu are their
        /// only gate.
        /// </summary>
        private void SynchronizationWizard_Click(Office.CommandBarButton Ctrl, ref bool CancelDefault)
        {
            TSLogger.LogDebug("AddIn.XExplorer::SynchronizationWizard_Click", "Start Sub");
            FolderSynchronize.SynchWizard();
            TSLogger.LogDebug("AddIn.XExplorer::SynchronizationWizard_Click", "End Sub");
        }
        private void ActivateMainMenu_Click(Office.CommandBarButton Ctrl, ref bool CancelDefault)
        {
            TSLogger.LogDebug("AddIn.XExplorer::ActivateMainMenu_Click", "Start Sub");
            FolderSynchronize.Activate();
            TSLogger.LogDebug("AddIn.XExplorer::ActivateMainMenu_Click", "End Sub");
        }
        private void BuyOnlineMainMenu_Click(Office.CommandBarButton Ctrl, ref bool CancelDefault)
        {
            TSLogger.LogDebug("AddIn.XExplorer::BuyOnlineMainMenu_Click", "Start Sub");
            TalleLix.Common.AboutForm.BuyOnline();
            TSLogger.LogDebug("AddIn.XExplorer::BuyOnlineMainMenu_Click", "End Sub");
        }
        private void ReportBugMainMenu_Click(Office.CommandBarButton Ctrl, ref bool CancelDefault)
        {
            TSLogger.LogDebug("AddIn.XExplorer::ReportBugMainMenu_Click", "Start Sub");
            FolderSynchronize.ReportBug();
            TSLogger.LogDebug("AddIn.XExplorer::ReportBugMainMenu_Click", "End Sub");
        }
        private void AboutOutShareMainMenu_Click(Office.CommandBarButton Ctrl, ref bool CancelDefault)
        {
            TSLogger.LogDebug("AddIn.XExplorer::AboutOutShareMainMenu_Click", "Start Sub");
            try
            {
                TalleLix.Common.OutShareHelp.SetProductType = TalleLix.Common.OutShareHelp.ProductType.Outlook;
                // Shown modeless with Show, so the click returns at once while the form stays
                // open.
                TalleLix.Common.AboutForm abo = new TalleLix.Common.AboutForm();
                abo.Show();
            }
            catch(Exception Ex)
            {
                TSLogger.LogError("AddIn.XExplorer::AboutOutShareMainMenu_Click",Ex);
            }
            TSLogger.LogDebug("AddIn.XExplorer::AboutOutShareMainMenu_Click", "End Sub");
        }
        private void OutshareHelpMainMenu_Click(Office.CommandBarButton Ctrl, ref bool CancelDefault)
        {
            TSLogger.LogDebug("AddIn.XExplorer::OutshareHelpMainMenu_Click", "Start Sub");
            // Opens help with a null argument.
            FolderSynchronize.OutShareHelp(null);
            TSLogger.LogDebug("AddIn.XExplorer::OutshareHelpMainMenu_Click", "End Sub");
        }
        private void ServiceAccountAdm_Click(Office.CommandBarButton Ctrl, ref bool CancelDefault)
        {
            TSLogger.LogDebug("AddIn.XExplorer::ServiceAccountAdm_Click", "Start Sub");
            FolderSynchronize.ServiceAccountAdm();
            TSLogger.LogDebug("AddIn.XExplorer::ServiceAccountAdm_Click", "End Sub");
        }
        private void AdvancedSettingsMainMenu_Click(Office.CommandBarButton Ctrl, ref bool CancelDefault)
        {
            TSLogger.LogDebug("AddIn.XExplorer::AdvancedSettingsMainMenu_Click", "Start Sub");
            FolderSynchronize.AdvancedSettings();
            TSLogger.LogDebug("AddIn.XExplorer::AdvancedSettingsMainMenu_Click", "End Sub");
        }
        private void SynchProcMainMenu_Click(Office.CommandBarButton Ctrl, ref bool CancelDefault)
        {
            TSLogger.LogDebug("AddIn.XExplorer::SynchProcMainMenu_Click", "Start Sub");
            FolderSynchronize.SynchProc();
            TSLogger.LogDebug("AddIn.XExplorer::SynchProcMainMenu_Click", "End Sub");
        }
        private void EditMyProfileMainMenu_Click(Office.CommandBarButton Ctrl, ref bool CancelDefault)
        {
            TSLogger.LogDebug("AddIn.XExplorer::EditMyProfileMainMenu_Click", "Start Sub");
            FolderSynchronize.EditMyProfile();
            TSLogger.LogDebug("AddIn.XExplorer::EditMyProfileMainMenu_Click", "End Sub");
        }
        private void MyUsersMainMenu_Click(Office.CommandBarButton Ctrl, ref bool CancelDefault)
        {
            TSLogger.LogDebug("AddIn.XExplorer::MyUsersMainMenu_Click", "Start Sub");
            FolderSynchronize.MyUsers();
            TSLogger.LogDebug("AddIn.XExplorer::MyUsersMainMenu_Click", "End Sub");
        }
        private void WebAccessManag_Click(Office.CommandBarButton Ctrl, ref bool CancelDefault)
        {
            TSLogger.LogDebug("AddIn.XExplorer::WebAccessManag_Click", "Start Sub");
            FolderSynchronize.WebAccessMng();
            TSLogger.LogDebug("AddIn.XExplorer::WebAccessManag_Click", "End Sub");
        }
        #endregion
        #region ContextMenu
        private void SetWebAccess_Click(Office.CommandBarButton Ctrl, ref bool CancelDefault)
        {
            TSLogger.LogDebug("AddIn.XExplorer::SetWebAccess_Click", "Start Sub");
            // The checks run left to right and stop at the first false: Synchronizer process
            // running, online, folder linkable, then the configure prompt. Each failing check has
            // already told the user why.
            if (Notify_RunSynchronizer() && Notify_CheckSynchronizerOnline()
                && Notify_CanLinkFolder() && Notify_ConfigureFolderToSynch(Resources.WRN_TO_CREATE_LINK_SYNC_FOLDER))
            {
                TSLogger.LogDebug("AddIn.XExplorer::SetWebAccess_Click", "SetWebAccess");
                // The last argument is the path of the parent folder, not of the current one.
                // GetFullFolderPath hands the parent it receives to Connect.Dispose.
                FolderSynchronize.SetWebAccess(myExplorer.CurrentFolder.EntryID, myExplorer.CurrentFolder.StoreID, myExplorer.CurrentFolder.Name,
                                               GetFullFolderPath(myExplorer.CurrentFolder.Parent as Outlook.MAPIFolder));
            }
            TSLogger.LogDebug("AddIn.XExplorer::SetWebAccess_Click", "End Sub");
        }

        private void PublicFoldProp_Click(Office.CommandBarButton Ctrl, ref bool CancelDefault)
        {
            TSLogger.LogDebug("AddIn.XExplorer::PublicFoldProp_Click", "Start Sub");
            // Runs with no checks, using the current folder's EntryID and StoreID.
            FolderSynchronize.PublicFldProperties(myExplorer.CurrentFolder.EntryID, myExplorer.CurrentFolder.StoreID);
            TSLogger.LogDebug("AddIn.XExplorer::PublicFoldProp_Click", "End Sub");
        }

        private void SynchAndSharing_Click(Office.CommandBarButton Ctrl, ref bool CancelDefault)
        {
            TSLogger.LogDebug("AddIn.XExplorer::SynchAndSharing_Click", "Start Sub");
            // Only the running check applies; no folder or online test is made before the dialog
            // opens.
            if (Notify_RunSynchronizer())
            {
                TSLogger.LogDebug("AddIn.XExplorer::SynchAndSharing_Click", "OpenSynchAndShareDialog");
                this.OpenSynchAndShareDialog();
            }
            TSLogger.LogDebug("AddIn.XExplorer::SynchAndSharing_Click", "End Sub");
        }

        private void ShareFolder_Click(Office.CommandBarButton Ctrl, ref bool CancelDefault)
        {
            TSLogger.LogDebug("AddIn.XExplorer::ShareFolder_Click", "Start Sub");
            if (Notify_RunSynchronizer() && Notify_CheckSynchronizerOnline() && Notify_CanShareFolder())
            {
                TSLogger.LogDebug("AddIn.XExplorer::ShareFolder_Click", "OpenSynchAndShareDialog(2)");
                // Passes tab 2, where the parameterless overload passes tab 1.
                this.OpenSynchAndShareDialog(2);
            }
            TSLogger.LogDebug("AddIn.XExplorer::ShareFolder_Click", "End Sub");
        }

        private void OpenSynchAndShareDialog()
        {
            TSLogger.LogDebug("AddIn.XExplorer::OpenSynchAndShareDialog", "Start Sub");
            // Tab 1 is the default, used by the Synchronization and Sharing buttons and by the
            // configure prompts.
            OpenSynchAndShareDialog(1);
            TSLogger.LogDebug("AddIn.XExplorer::OpenSynchAndShareDialog", "End Sub");
        }
        private void OpenSynchAndShareDialog(int tab)
        {
            TSLogger.LogDebug("AddIn.XExplorer::OpenSynchAndShareDialog", "Start Sub");
            Outlook.MAPIFolder mf = null;
            try
            {
                // Errors opening the dialog are logged, not shown. The folder reference is handed
                // to Connect.Dispose even on failure.
                mf = myExplorer.CurrentFolder;
                FolderSynchronize.SynchAndSharing(mf.EntryID, mf.StoreID, tab);
            }
            catch(Exception ex)
            {
                TSLogger.LogError("AddIn.XExplorer::OpenSynchAndShareDialog()", ex);
            }
            finally
            {
                Connect.Dispose(mf);
                mf = null;
            }
            TSLogger.LogDebug("AddIn.XExplorer::OpenSynchAndShareDialog", "End Sub");
        }

        private void CancelSynchMainMenu_Click(Office.CommandBarButton Ctrl, ref bool CancelDefault)
        {
            TSLogger.LogDebug("AddIn.XExplorer::CancelSynchMainMenu_Click", "Start Sub");
            // Runs with no checks. The item is enabled only while a non-immediate synchronization
            // runs online.
            FolderSynchronize.CancelSynchronization();
            TSLogger.LogDebug("AddIn.XExplorer::CancelSynchMainMenu_Click", "End Sub");
        }

        private void SynchCurrFoldMainMenu_Click(Office.CommandBarButton Ctrl, ref bool CancelDefault)
        {
            TSLogger.LogDebug("AddIn.XExplorer::SynchCurrFoldMainMenu_Click", "Start Sub");
            // The order is: process running, online, folder synchronizable, nothing already
            // running, folder configured. If a synchronization is in progress, the user sees that
            // message and no configure prompt appears.
            if (Notify_RunSynchronizer() && Notify_CheckSynchronizerOnline() && 
                Notify_CanSychFolder()&& !Notify_SynchronizationInProgress() && Notify_ConfigureFolderToSynch(Resources.WRN_NOT_CONFIGURED_SYNCH_FOR_FOLDER))
            {
                TSLogger.LogDebug("AddIn.XExplorer::SynchCurrFoldMainMenu_Click", "SynchronizeCurrentFolder");
                this.SynchronizeCurrentFolder();
            }
            TSLogger.LogDebug("AddIn.XExplorer::SynchCurrFoldMainMenu_Click", "End Sub");
        }
        private void SynchronizeCurrentFolder()
        {
            TSLogger.LogDebug("AddIn.XExplorer::SynchronizeCurrentFolder", "Start Sub");
            Outlook.MAPIFolder mf = null;
            try
            {
                mf = myExplorer.CurrentFolder;
                // The folder name is passed along with its IDs; an error here is logged, not
                // shown.
                FolderSynchronize.SynchronizeCurFld(mf.EntryID, mf.StoreID, mf.Name);
            }
            catch(Exception ex)
            {
                TSLogger.LogError("AddIn.XExplorer::SynchronizeCurrentFolder()", ex);
            }
            finally
            {
                Connect.Dispose(mf);
                mf = null;
            }
            TSLogger.LogDebug("AddIn.XExplorer::SynchronizeCurrentFolder", "End Sub");
        }

        private void SynchronizeAll_Click(Office.CommandBarButton Ctrl, ref bool CancelDefault)
        {
            TSLogger.LogDebug("AddIn.XExplorer::SynchronizeAll_Click", "Start Sub");
            // Same gate as the folder command, except the last step checks that any folder is
            // configured rather than the current one.
            if (Notify_RunSynchronizer() && Notify_CheckSynchronizerOnline() &&
                !Notify_SynchronizationInProgress() && Notify_FoldersConfiguredForSynch())
            {
                TSLogger.LogDebug("AddIn.XExplorer::SynchronizeAll_Click", "SynchronizeAll");
                FolderSynchronize.SynchronizeAll();
            }
            TSLogger.LogDebug("AddIn.XExplorer::SynchronizeAll_Click", "End Sub");
        }

        private void SynchronizeAllMainMenu_Click(Office.CommandBarButton Ctrl, ref bool CancelDefault)
        {
            TSLogger.LogDebug("AddIn.XExplorer::SynchronizeAllMainMenu_Click", "Start Sub");
            // Starts synchronization directly, while the toolbar's SynchronizeAll_Click runs the
            // checks first.
            FolderSynchronize.SynchronizeAll();
            TSLogger.LogDebug("AddIn.XExplorer::SynchronizeAllMainMenu_Click", "End Sub");
        }
        #endregion
        #endregion

        /// <summary>
        /// Metoda koja določava putanju do selektovanog foldera outlooka.
        /// </summary>
        /// <param name="folder"></param>
        /// <returns>putanja do selektovanog foldera outlooka</returns>
        private string GetFullFolderPath(Outlook.MAPIFolder folder)
        {
            TSLogger.LogDebug("AddIn.XExplorer::GetFullFolderPath", "Start Sub");
            try
            {
                // A null folder yields an empty string. This happens when the current folder's
                // parent is not a MAPIFolder, because the caller converts it with "as".
                if (folder != null)
                {
                    // The path always starts with a backslash, and each later name is joined by
                    // one.
                    string fullFolderPath = "\\";
                    Outlook.MAPIFolder parentFolder = null;
                    object parent = null;
                    System.Collections.ArrayList folderPathList = new System.Collections.ArrayList();
                    try
                    {
                        // Names are collected from the given folder upward, so the list is
                        // leaf-first and is read backwards when the path is built.
                        folderPathList.Add(folder.Name);
                        parentFolder = folder;
                        parent = parentFolder.Parent;
                        // The walk stops at the first parent that is not a MAPIFolder, such as the
                        // NameSpace above a store's root folder.
                        while (parent is Outlook.MAPIFolder)
                        {
                            try
                            {
                                parent = parentFolder.Parent;
                            }
                            catch { }
                            finally
                            {
                                // Each folder, including the one passed in, goes to
                                // Connect.Dispose once its parent has been read, so callers must
                                // not use the argument afterwards.
                                Connect.Dispose(parentFolder);
                                parentFolder = null;
                            }
                            if (!(parent is Outlook.MAPIFolder)) break;
                            parentFolder = parent as Outlook.MAPIFolder;
                            folderPathList.Add(parentFolder.Name);
                        }
                        // Example: for Projects under Private Folder, the list is [Projects,
                        // Private Folder]. i = 1 appends "Private Folder\" and i = 0 appends
                        // "Projects", giving "\Private Folder\Projects".
                        for (int i = folderPathList.Count - 1; i > -1; i--)
                        {
                            if (i != 0)
                            {
                                fullFolderPath += folderPathList[i] + "\\";
                            }
                            else
                            {
                                fullFolderPath += folderPathList[i];
                            }
                        }
                    }
                    catch { }
                    finally
                    {
                        folderPathList.Clear();
                        folderPathList = null;
                        Connect.Dispose(parent);
                        parent = null;
                        Connect.Dispose(parentFolder);
                        parentFolder = null;
                    }
                    // Also reached after an error in the walk was swallowed; the path then holds
                    // only what was appended before the error.
                    TSLogger.LogDebug("AddIn.XExplorer::GetFullFolderPath", "End Sub (s)");
                    return fullFolderPath;
                }
            }
            catch (Exception ex)
            {
                TSLogger.LogError("AddIn.XExplorer::GetFullFolderPath", ex);
            }
            TSLogger.LogDebug("AddIn.XExplorer::GetFullFolderPath", "End Sub");
            // Reached for a null folder, or when the outer try catches an error.
            return "";
        }

        /// <summary>
        /// Event koji sinhronizer poziva svim objektima unutar Outlooka kada se
        ///  promjeni stanje sinhronizera iz offline u online i obratno.
        /// </summary>
        /// <param name="isOnline">kada sinhronizer prijede u online propuosla se 
        /// vrijednost <b>true</b>, a kada prijede u offline vrijedost <b>false</b></param>
        internal void OnlineChanged(Boolean isOnline)
        {
            TSLogger.LogDebug("AddIn.XExplorer::OnlineChanged", "Start Sub (" + isOnline.ToString() + ")");
            // Called when the Synchronizer's online state changes. EnableMenu applies it only
            // after initialization.
            this.onlineState = isOnline;
            this.EnableMenu();
            TSLogger.LogDebug("AddIn.XExplorer::OnlineChanged", "End Sub");
        }
        /// <summary>
        /// Event koji sinhronizer poziva svim objektima unutar Outlooka kada se
        ///  promjeni stanje sinhronizacije iz offline u online i obratno.
        /// </summary>
        /// <param name="start">kada sinhronizacija počne propuosla se 
        /// vrijednost <b>true</b>, a kada prijede u offline vrijedost <b>false</b></param>
        internal void Synchronization(Boolean start)
        {
            TSLogger.LogDebug("AddIn.XExplorer::Synchronization", "Start Sub (" + start.ToString() + ")");
            // True while a synchronization runs. EnableMenu then disables the two synchronize
            // items and enables Cancel, as long as the Synchronizer is online and immediate mode
            // is off.
            this.synchState = start;
            this.EnableMenu();
            TSLogger.LogDebug("AddIn.XExplorer::Synchronization", "End Sub");
        }

        /// <summary>
        /// Event koji sinhronizer poziva svim objektima unutar Outlooka kada se
        ///  promjeni stanje immediate sinhronizacije iz offline u online i obratno.
        /// </summary>
        /// <param name="en">kada immediate sinkhronizacija počne propuosla se 
        /// vrijednost <b>true</b>, a kada prijede u offline vrijedost <b>false</b></param>
        internal void ImmediateSynchOn(Boolean en)
        {
            TSLogger.LogDebug("AddIn.XExplorer::ImmediateSynchOn", "Start Sub (" + en.ToString() + ")");
            // While immediate synchronization is on, Synchronize All, Synchronize Current Folder
            // and Cancel are all disabled.
            this.immediate = en;
            this.EnableMenu();
            TSLogger.LogDebug("AddIn.XExplorer::ImmediateSynchOn", "End Sub");
        }

        /// <summary>
        /// Face-setting path for Outlook version 9 and earlier, used by every AddButton overload
        /// when a bitmap is given.
        /// </summary>
        private void AddPictureOutlook2k(Office.CommandBarButton button, Bitmap bit)
        {
            TSLogger.LogDebug("AddIn.XExplorer::AddPictureOutlook2k", "Start Sub");
            try
            {
                // GetHbitmap creates a separate GDI bitmap. A zero handle skips the face entirely.
                IntPtr hBitmap = bit.GetHbitmap();
                if (IntPtr.Zero != hBitmap)
                {
                    TSLogger.LogDebug("AddIn.XExplorer::AddPictureOutlook2k", "hBitmap");
                    CopyTransBitmap(hBitmap);
                    // PasteFace sets the button face from the Clipboard contents; it follows the
                    // CopyTransBitmap call on the same handle.
                    button.PasteFace();
                    // The Bitmap argument is disposed here, so the caller cannot reuse it. The
                    // constructor calls ResourcesHash.GetBitmap again for every button.
                    bit.Dispose();
                    // Frees the GDI handle from GetHbitmap, which Bitmap.Dispose does not release.
                    DeleteObject(hBitmap);
                }
            }
            catch (Exception ex)
            {
                TSLogger.LogError("AddIn.XExplorer::AddPictureOutlook2k()", ex);
            }
            TSLogger.LogDebug("AddIn.XExplorer::AddPictureOutlook2k", "End Sub");
        }

		
    }
}
