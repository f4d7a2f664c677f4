/*
 * Shows a picker for people drawn from two kinds of source listed in one combo: Outlook contact
 * folders first, then the connected service account and its departments as AccountInfo entries
 * starting at DomainIndex. Initialize starts InitThread, which fills the combo through Invoke and
 * then picks a starting entry. Picking an entry either opens the Outlook folder into c_userList in
 * virtual mode, with rows built on demand from currentItems, or loads account users or groups into
 * the shared contacts list and copies it into a normal list. SelectedContacts turns the current
 * selection back into Contact objects, and OnSelectionChanged and OnSelectionDoubleClick tell the
 * host about changes. Connection state events remove or re-add the account entries.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Threading;
using System.Collections;
using System.Runtime.InteropServices;

using TalleLix.Common;
using OutlookProvider;
using Exception = System.Exception;
using TeamServer.Logger;

using TeamServer.Client.SDK;
using TeamServer.Client.ActiveDirectory;
using System.Reflection;
using TeamServer.Classes;
using TSAccount = TeamServer.Client.SDK.TSAccount;
using TSUser = TeamServer.Client.SDK.TSUser;
using TSUserGroup = TeamServer.Client.SDK.TSUserGroup;

namespace TalleLix.User
{
    public partial class TalleLixUsersPane : UserControl
    {
        private delegate void AddNewItemToListDelegate(TeamServer.Client.OutlookItems.OlContactItem item);

        /// <summary>
        /// Bit flags tested by InitThread: view_users loads the account entries, view_contact loads
        /// Outlook contact folders, and view_both, the constructor's default, does both.
        /// </summary>
        [Flags]
        public enum ViewType
        {
            view_contact = 0x01,
            view_users = 0x02,
            view_both = view_users | view_contact,
            // Name that the console's licence dialog (004) uses
            AllUsers = view_users
        }
        /// <summary>
        /// Account to preselect; SelectAccount stores it even before the combo has entries, so
        /// LoadDepartments and InitThread can apply it once the account entries exist.
        /// </summary>
        private TSAccount selectedAccount = null;
        /// <summary>
        /// Decides whether the User Groups tab is offered: the Load handler removes the tab when
        /// this is false, and the combo handler adds it back only when it is true, so set it before
        /// the control loads.
        /// </summary>
        public bool AdminMode = false;
        /// <summary>
        /// When false, the session's current user is left out of the user lists built in
        /// LoadUsersDomains.
        /// </summary>
        public bool SelfShow = false;
        /// <summary>
        /// Read only by InitThread, so it has to be set before Initialize is called.
        /// </summary>
        public ViewType viewType;
        /// <summary>
        /// Kept in a field so that the same delegate instance can be removed in Dispose(bool) and
        /// in the finalizer.
        /// </summary>
        private EventStateChangedHandler event_connectionStateChanged;

        /// <summary>
        /// Combo index of the first account entry; indices below it are contact folders. Example:
        /// with three contact folders it is 3, the service account sits at index 3 and its
        /// departments follow.
        /// </summary>
        private int DomainIndex;

        /// <summary>
        /// Wraps a TSAccount with the text the combo shows. Each list is fetched from the server on
        /// its first read through this instance and returned as cached afterwards; LoadDepartments
        /// builds new instances, so re-adding the entries after a reconnect fetches again.
        /// </summary>
        private class AccountInfo
        {
            private string name;
            private TSAccount account;
            private bool Urefreshed = false;
            private bool UGrefreshed = false;
            private bool Arefreshed = false;

            public TSAccount Account
            {
                get
                {
                    return account;
                }
            }

            /// <summary>
            /// Finds the administrators group in account.UserGroups directly, not through the
            /// UserGroups property, so only the group's member list is reloaded, once.
            /// </summary>
            public TSUsersList Administrators
            {
                get
                {
                    TSUserGroup ug = account.UserGroups.GetByType(TSUserGroup.GroupTypesEnum.AdministratorsGroup);
                    if (!Arefreshed)
                    {
                        Arefreshed = true;
                        ug.Reload();
                    }

                    return ug.Users;
                }
            }

            /// <summary>
            /// The first read calls ReloadUsers; later reads return account.Users as it stands.
            /// </summary>
            public TSUsersList Users
            {
                get
                {
                    if (!Urefreshed)
                    {
                        Urefreshed = true;
                        account.ReloadUsers();
                    }

                    return account.Users;
                }
            }

            public TSUserGroupsList UserGroups
            {
                get
                {
                    if (!UGrefreshed)
                    {
                        UGrefreshed = true;
                        account.ReloadUserGroups();
                    }

                    return account.UserGroups;
                }
            }

            public AccountInfo(string name, TSAccount account)
            {
                this.name = name;
                this.account = account;
            }

            /// <summary>
            /// ComboBox shows an item through ToString, so this is the indented name built by
            /// LoadDepartments.
            /// </summary>
            public override string ToString()
            {
                return name;
            }
        }
        /// <summary>
        /// The entry ID and store ID pair that GetFolderFromID needs to reopen a contact folder.
        /// </summary>
        struct mapi_folder
        {
            public string entryID;
            public string storeID;

        }

        /// <summary>
        /// Maps combo index (boxed int) to mapi_folder for contact-folder entries only; a lookup
        /// that returns null is how the combo handler tells an account entry from a folder.
        /// </summary>
        private Hashtable contFldTable = new Hashtable();
        /// <summary>
        /// Backing list for the non-virtual lists: row i of c_userList or c_groupList is
        /// contacts[i] as long as FillUsers or FillGroups runs after every sort or reload. Users
        /// and groups share it, so it holds whichever was loaded last.
        /// </summary>
        private List<TeamServer.Client.OutlookItems.Contact> contacts = new List<TeamServer.Client.OutlookItems.Contact>(10);
        /// <summary>
        /// Store ID of the open contact folder, copied into each Contact built by AddContact.
        /// </summary>
        private string folderStoreID = "";
        /// <summary>
        /// Progress window created by Initialize over the parent form and driven by the loading
        /// methods on both threads.
        /// </summary>
        private Progress.ProgressEvents progressEvents;

        /// <summary>
        /// Virtual-mode cache of built ListViewItems keyed by the 1-based item index (row + 1). It
        /// is replaced whenever the order of currentItems changes, so no row keeps an item from the
        /// old order.
        /// </summary>
        private Hashtable outlookContacts = new Hashtable();
        /// <summary>
        /// Toggled on every header click of the non-virtual user list; it starts true, so the first
        /// click on the name column sorts descending.
        /// </summary>
        private bool domainAscending = true;

        /// <summary>
        /// Filtered, sorted items of the open folder. Outlook collections are 1-based, so list row
        /// r is currentItems[r + 1].
        /// </summary>
        private Items currentItems;
        /// <summary>
        /// Current direction of the FullName sort of currentItems; SearchContactItems uses it to
        /// choose which binary search to run.
        /// </summary>
        private bool descendingName;
        private bool descendingDisplayName;
        private bool descendingEmail;

        /// <summary>
        /// Removing the handler before adding it leaves exactly one subscription of this instance's
        /// delegate on the static event.
        /// </summary>
        public TalleLixUsersPane()
        {
            InitializeComponent();
            viewType = ViewType.view_both;
            if (event_connectionStateChanged == null)
            {
                event_connectionStateChanged = new EventStateChangedHandler(TSSession_ConnectionStateChanged);
            }
            TSSession.ConnectionStateChanged -= event_connectionStateChanged;
            TSSession.ConnectionStateChanged += event_connectionStateChanged;
        }

        public void SetControlsSize()
        {
        }

        /// <summary>
        /// On Disconnected every account entry is removed, leaving only contact folders; on
        /// Connected the account tree is rebuilt if it is absent. Any exception is swallowed.
        /// </summary>
        private void TSSession_ConnectionStateChanged(ConnectionStateEnum state)
        {
            try
            {
                if (state == ConnectionStateEnum.Disconnected)
                {
                    // Read before removing, because removing the selected item changes
                    // SelectedIndex.
                    int cur = c_combo_userSource.SelectedIndex;

                    // i stays fixed at DomainIndex; each RemoveAt shifts the rest down. Example:
                    // two folders plus three accounts, DomainIndex 2: index 2 is removed three
                    // times and Count ends at 2.
                    int i = DomainIndex;
                    while (c_combo_userSource.Items.Count > DomainIndex)
                    {
                        c_combo_userSource.Items.RemoveAt(i);
                    }

                    // If the lost selection was an account entry, the first contact folder is
                    // selected instead.
                    if (cur >= DomainIndex)
                    {
                        c_combo_userSource.SelectedIndex = 0;
                    }
                }
                else if (state == ConnectionStateEnum.Connected)
                {
                    // Count equal to DomainIndex means no account entries are present, which keeps
                    // a reconnect from adding them twice.
                    if (c_combo_userSource.Items.Count == DomainIndex)
                    {
                        try
                        {
                            TSSession.CurrentSession.Administration.ReloadDepartments();
                            LoadDepartments(TSSession.CurrentSession.Administration, "");
                        }
                        catch
                        {
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Selecting "All Users" first fires the group combo handler, which returns early while no
        /// account entry is selected. The rest of the work runs on a new thread and this call
        /// returns at once; ParentForm must exist because the progress window is shown over it.
        /// </summary>
        public void Initialize()
        {
            c_combo_groupSource.SelectedIndex = 0;

            progressEvents = Progress.ShowProgress(this.ParentForm);
            progressEvents.Init("Initializing Contacts folders...", 100);
            Thread init_th = new Thread(new ThreadStart(InitThread));
            init_th.Name = TeamServer.Utils.Functions.GetUniqueThreadName("OSUsersPaneInitThread");
            init_th.Start();
        }

        /// <summary>
        /// Runs off the UI thread. Contact folders are added first so they take indices from 0,
        /// DomainIndex is then taken from the count, the account tree is appended after them, and
        /// finally one entry is selected.
        /// </summary>
        private void InitThread()
        {
            Thread.Sleep(0);
            try
            {
                bool needReloadDepartments = false;

                // When this is false no account data is loaded and the initial selection falls
                // back to index 0.
                bool threadAttach = Common.EnsureConnection();

                if ((viewType & ViewType.view_users) != 0)
                {
                    if (threadAttach)
                    {
                        TSSession.CurrentSession.AttachThreadToSession();

                        // True when the administration account has more than one user; it decides
                        // both whether the first contact folder is auto-selected and which entry
                        // is selected at the end.
                        needReloadDepartments = TSSession.CurrentSession.Administration.Users.Count > 1;
                    }
                }
                if ((viewType & ViewType.view_contact) != 0)
                {
                    ControlOperation1 d = new ControlOperation1(LoadContactFolders);
                    // Invoke waits for the UI thread, so the folders are in the combo before its
                    // count is read below.
                    this.Invoke(d, new object[] { needReloadDepartments });
                }
                DomainIndex = 0;
                // Account entries are appended after the folders, so the current count is the
                // index of the first one.
                DomainIndex = c_combo_userSource.Items.Count;
                if ((viewType & ViewType.view_users) != 0)
                {
                    if (threadAttach)
                    {
                        try
                        {
                            LoadDepartments();
                        }
                        catch (Exception xcpt)
                        {
                            progressEvents.Close();

                            TSLogger.LogError("TalleLix.User.TalleLixUserPane::InitThread", xcpt);

                            MessageBox.Show(xcpt.Message, IconResources.IDD_WRN_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        }
                    }
                }
                progressEvents.Close();
                // A preselected account takes priority; otherwise the index is 0 (first contact
                // folder) when there is no connection or at most one user, and DomainIndex
                // otherwise. Example: two folders, connected, five users: index 2, the service
                // account.
                if (this.selectedAccount != null)
                {
                    SelectAccount(this.selectedAccount);
                }
                else
                {
                    ControlOperation1 d = new ControlOperation1(SetSelected);
                    this.Invoke(d, new object[] { (!threadAttach || needReloadDepartments == false) ? 0 : DomainIndex });
                }
            }
            catch (Exception ex)
            {
                TSLogger.LogError("TalleLixUsersPane.InitThread", ex);
            }
            finally
            {
                progressEvents.Close();
            }
        }

        /// <summary>
        /// Takes the index boxed as object because it arrives through ControlOperation1. An index
        /// outside the items falls back to 0, or to -1 when the combo is empty; example: 5 with
        /// three items gives 0.
        /// </summary>
        private void SetSelected(object param)
        {
            int param_i = Convert.ToInt32(param);
            if (param_i >= 0 && param_i < c_combo_userSource.Items.Count)
            {
                c_combo_userSource.SelectedIndex = Convert.ToInt32(param);
            }
            else
            {
                c_combo_userSource.SelectedIndex = (c_combo_userSource.Items.Count > 0 ? 0 : -1);
            }
        }

        /// <summary>
        /// Delegates used with Invoke to run these methods on the UI thread; ControlOperation1
        /// carries one boxed argument.
        /// </summary>
        private delegate void ControlOperation();
        private delegate void ControlOperation1(object param);

        #region public events and methods
        /// <summary>
        /// Both events are raised with null EventArgs; the host reads the selection through
        /// SelectedContacts.
        /// </summary>
        public event System.EventHandler OnSelectionChanged;
        public event System.EventHandler OnSelectionDoubleClick;

        /// <summary>
        /// Reads the selection of the list on the visible tab. Normal lists map row indices
        /// straight into contacts; the virtual list takes each row's cached item Tag or builds a
        /// Contact from the Outlook item.
        /// </summary>
        public TeamServer.Client.OutlookItems.Contact[] SelectedContacts
        {
            get
            {
                // The local shadows the combo field of the same name and holds a ListView; the
                // groups tab is never virtual, so it goes through the first branch.
                ListView c_combo_userSource = tabControl1.SelectedIndex == 0 ? this.c_userList : this.c_groupList;

                if (!c_combo_userSource.VirtualMode)
                {
                    TeamServer.Client.OutlookItems.Contact[] res = new TeamServer.Client.OutlookItems.Contact[c_combo_userSource.SelectedIndices.Count];
                    int i = 0;
                    foreach (int idxindex in c_combo_userSource.SelectedIndices)
                    {
                        if (idxindex < this.contacts.Count)
                        {
                            res[i++] = this.contacts[idxindex];
                        }
                    }

                    return res;
                }
                else//Virtual Mode;
                {
                    TeamServer.Client.OutlookItems.Contact[] res = new TeamServer.Client.OutlookItems.Contact[c_combo_userSource.SelectedIndices.Count];
                    int i = 0;
                    foreach (int idxindex in c_combo_userSource.SelectedIndices)
                    {
                        // In virtual mode the selected rows map to cached ListViewItems under
                        // index+1, the same 1-based key RetrieveVirtualItem uses. A row not
                        // cached yet (never drawn) or a null Tag is rebuilt from the Outlook item.
                        res[i] = (TeamServer.Client.OutlookItems.Contact)((ListViewItem)outlookContacts[idxindex + 1])?.Tag;
                        if (res[i] == null)
                        {
                            // A contact rebuilt here is returned but not put into the
                            // outlookContacts cache.
                            res[i] = AddContact(this.folderStoreID, (ContactItem)currentItems[idxindex + 1]);
                        }
                        i++;
                    }

                    return res;
                }

            }
        }

        /// <summary>
        /// Right-aligns the group combo and its label to the new tab width, then centres the user
        /// combo in the gap between the search box and the group combo. Example: tab width 445, tab
        /// X 5, combo width 121 gives X 319; gap 319 - 156 - 148 = 15, so the user combo moves to
        /// 156 + 7 = 163.
        /// </summary>
        public System.Drawing.Size TabControlSize
        {
            set
            {
                this.tabControl1.Size = value;

                // The chained assignment gives the label and the combo the same point.
                this.c_lbl_groupSource.Location = this.c_combo_groupSource.Location = new Point(this.tabControl1.Width - c_combo_groupSource.Width - tabControl1.Location.X, c_combo_groupSource.Location.Y);

                int w = c_combo_groupSource.Location.X - (this.c_tbTypeSearch.Location.X + c_tbTypeSearch.Width);
                w -= this.c_combo_userSource.Width;

                this.c_combo_userSource.Location = new Point(this.c_tbTypeSearch.Location.X + c_tbTypeSearch.Width + w / 2, c_combo_userSource.Location.Y);
            }
        }

        #endregion

        void enablePane(bool en)
        {
            c_combo_groupSource.Enabled = en;
            c_combo_userSource.SelectedIndex = 0;
        }

        #region Loading data
        /// <summary>
        /// Runs itself again on the UI thread when called from InitThread. It refetches the
        /// department tree, sizes the progress bar to the top-level departments, appends the
        /// entries, then applies any preselected account.
        /// </summary>
        private void LoadDepartments()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new ControlOperation(LoadDepartments));
                return;
            }

            TSSession.CurrentSession.AttachThreadToSession();
            TSSession.CurrentSession.Administration.ReloadDepartments();
            // The total is the number of direct departments, which matches the recursion ticking
            // progress only for children of the root.
            progressEvents.Init("Loading Service Account...", TSSession.CurrentSession.Administration.Departments.Count);
            LoadDepartments(TSSession.CurrentSession.Administration, "");

            SelectAccount(selectedAccount);

            this.ParentForm.BringToFront();
        }

        /// <summary>
        /// Adds entries depth-first, each department right after its parent. The root shows its
        /// upper-case name plus " (My Service Account)"; each level below adds two spaces of indent
        /// and " Department". Example: root "abc" gives "ABC (My Service Account)", child "Sales"
        /// gives "  Sales Department", grandchild "EU" gives "    EU Department".
        /// </summary>
        private void LoadDepartments(TSAccount account, string prefix)
        {
            string name = prefix.Length == 0 ? account.Name.ToUpper() + " (My Service Account)" : prefix + account.Name + " Department";

            c_combo_userSource.Items.Add(new AccountInfo(name, account));

            bool pf = prefix.Length == 0;
            // Strings are immutable, so this extends only the prefix passed to the children, not
            // the caller's.
            prefix += "  ";
            foreach (TSAccount childAccount in account.Departments)
            {
                if (pf)
                {
                    progressEvents.IncreaseProgress();
                }

                LoadDepartments(childAccount, prefix);
            }
        }

        /// <summary>
        /// Builds one Contact per user group of the selected account and shows them in the groups
        /// list. The group filter combo is disabled here and enabled again by LoadUsersDomains.
        /// Errors are swallowed.
        /// </summary>
        private void LoadGroupsDomains()
        {
            try
            {
                int curIndex = c_combo_userSource.SelectedIndex;

                c_combo_groupSource.Enabled = false;
                // A contact-folder entry is a string, so this cast throws and the catch leaves the
                // groups list as it was.
                AccountInfo account = (AccountInfo)c_combo_userSource.SelectedItem;
                c_groupList.Items.Clear();

                contacts.Clear();
                foreach (TSUserGroup userGroup in account.UserGroups)
                {
                    TeamServer.Client.OutlookItems.Contact contact = new TeamServer.Client.OutlookItems.Contact(account.Account, userGroup);
                    contacts.Add(contact);
                }

                FillGroups();
            }
            catch
            {
            }

            // Raised whether or not the load succeeded, so the host rereads the selection.
            OnSelectionChanged(this, null);
        }

        /// <summary>
        /// Reloads the user tab for the selected account entry: it leaves virtual mode, resets
        /// columns, collects all users or only administrators according to the group combo, sorts
        /// by name and fills the list.
        /// </summary>
        private void LoadUsersDomains()
        {
            try
            {
                int curIndex = c_combo_userSource.SelectedIndex;
                // Returns without changes for no selection, and the next check returns for
                // contact-folder entries, which are plain strings.
                if (curIndex < 0 || curIndex > c_combo_userSource.Items.Count)
                    return;

                if (!(c_combo_userSource.Items[curIndex] is AccountInfo))
                    return;

                // Selection and virtual size are cleared before leaving virtual mode, and virtual
                // mode is left before Clear and Items calls, which WinForms does not allow on a
                // virtual list.
                c_userList.SelectedIndices.Clear();
                c_userList.VirtualListSize = 0;
                c_userList.VirtualMode = false;
                c_userList.Clear();
                c_combo_groupSource.Enabled = true;

                c_userList.Columns.Clear();
                // Each column is a third of the list width, the last 20 pixels narrower; example:
                // width 431 gives 143, 143 and 123.
                c_userList.Columns.Add("Full Name", c_userList.Width / 3);
                c_userList.Columns.Add("E-mail Address", c_userList.Width / 3);
                c_userList.Columns.Add("Occupation", c_userList.Width / 3 - 20);
                c_userList.Items.Clear();

                // Index 1 of the group combo is "Administrators"; index 0, "All Users", takes the
                // account's whole user list.
                if (c_combo_groupSource.SelectedIndex == 1)
                {
                    TSUsersList administrators = ((AccountInfo)this.c_combo_userSource.Items[curIndex]).Administrators;

                    contacts.Clear();
                    foreach (TSUser user in administrators)
                    {
                        if (SelfShow || user.ID != TSSession.CurrentSession.CurrentUser.ID)
                        {
                            TeamServer.Client.OutlookItems.Contact contact = new TeamServer.Client.OutlookItems.Contact(user);
                            contacts.Add(contact);
                        }
                    }
                }
                else
                {
                    contacts.Clear();
                    TSUsersList users = ((AccountInfo)this.c_combo_userSource.Items[curIndex]).Users;

                    foreach (TSUser user in users)
                    {
                        if (SelfShow || user.ID != TSSession.CurrentSession.CurrentUser.ID)
                        {
                            TeamServer.Client.OutlookItems.Contact contact = new TeamServer.Client.OutlookItems.Contact(user);
                            contacts.Add(contact);
                        }
                    }

                }
                // Sorted ascending by Name with string.CompareTo, which uses the current culture.
                contacts.Sort(delegate(TeamServer.Client.OutlookItems.Contact c1, TeamServer.Client.OutlookItems.Contact c2) { return c1.Name.CompareTo(c2.Name); });
                FillUsers();
            }
            catch (Exception xcpt)
            {
                // Every failure of the load shows the same socket error text before logging the
                // exception.
                MessageBox.Show(IconResources.IDD_ERR_SOCKETEXCEPTION, IconResources.IDD_WRN_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                TSLogger.LogError("TalleLix.Users.TalleLixUsersPane.LoadUsersDomains", xcpt);
            }

            OnSelectionChanged(this, null);
        }
        #endregion

        public void ReloadUsers()
        {
            LoadUsersDomains();
        }

        public void ReloadGroups()
        {
            LoadGroupsDomains();
        }

        /// <summary>
        /// Groups load last, so afterwards the shared contacts list holds the group entries.
        /// </summary>
        public void Reload()
        {
            ReloadUsers();
            ReloadGroups();
        }

        #region Events
        private void InitAccountContacts()
        {
        }

        /// <summary>
        /// Chooses the source: a contact-folder entry opens that folder in virtual mode and removes
        /// the groups tab; an account entry needs a live connection and loads the users or groups
        /// tab that is showing.
        /// </summary>
        private void c_combo_userSource_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // The tooltip shows the full entry text, which can be wider than the combo.
            toolTip1.SetToolTip(c_combo_userSource, c_combo_userSource.Text);

            try
            {
                TSSession.CurrentSession.AttachThreadToSession();

                // Clearing the search text fires its TextChanged handler before the new source is
                // loaded.
                c_tbTypeSearch.Text = "";

                // Hashtable returns null for an absent key, so account entries and -1 both take
                // the else branch.
                object mF = contFldTable[this.c_combo_userSource.SelectedIndex];

                if (mF != null)//this is contact
                {
                    c_combo_groupSource.Visible = false;
                    c_lbl_groupSource.Visible = false;
                    c_btn_newcontact.Visible = true;
                    LoadContacsFromOlFld((mapi_folder)mF);
                    tabPage1.Text = "Contacts";
                    if (tabControl1.TabPages.Contains(tabPage2))
                    {
                        tabControl1.TabPages.Remove(tabPage2);
                    }
                }
                else
                {
                    // With no connection the selection is cleared and a warning shown instead of
                    // loading account data.
                    if (TSSession.CurrentSession.ConnectionState != ConnectionStateEnum.Connected)
                    {
                        this.c_combo_userSource.SelectedIndex = -1;
                        MessageBox.Show(this.ParentForm, IconResources.IDD_WRN_USERLOAD, IconResources.IDD_WRN_CAPTION);

                        return;
                    }

                    c_combo_groupSource.Visible = true;
                    c_lbl_groupSource.Visible = true;
                    // ---- account or dept
                    tabPage1.Text = "Users";
                    // The groups tab comes back only in AdminMode; contact mode removed it.
                    if (!tabControl1.TabPages.Contains(this.tabPage2) && AdminMode == true)
                    {
                        tabControl1.TabPages.Add(tabPage2);
                    }
                    c_btn_newcontact.Visible = false;

                    if (tabControl1.SelectedIndex == 0)
                    {
                        LoadUsersDomains();
                    }
                    else
                    {
                        LoadGroupsDomains();
                    }

                    // Tells the host about the new, possibly empty, selection.
                    this.c_userList_SelectedIndexChanged(this, null);
                }
            }
            catch (Exception xcpt)
            {
                TSLogger.LogError("TalleLix.User::TalleLixUsersPane::c_combo_userSource_SelectedIndexChanged", xcpt);
            }
        }

        private enum users_source
        {
            contacts = 0,
            domain = 1
        }
        #endregion

        /// <summary>
        /// Created lazily on the first OutlookNameSpace read and released in the finalizer.
        /// </summary>
        OutlookProvider.Application OlApp;
        NameSpace _ns;

        public NameSpace OutlookNameSpace
        {
            get
            {
                InitOutlook();
                return _ns;
            }
        }
        /// <summary>
        /// Logon passes Missing for profile and password, no dialog and no new session, so it joins
        /// the Outlook session already running or the default profile.
        /// </summary>
        private void InitOutlook()
        {
            if (OlApp != null)
                return;
            OlApp = new OutlookProvider.Application();
            _ns = OlApp.GetNamespace("MAPI");
            _ns.Logon(System.Reflection.Missing.Value, System.Reflection.Missing.Value, false, false);
        }

        #region Destructor
        /// <summary>
        /// Runs on the finalizer thread: removes the connection handler, runs the MAPI utility
        /// cleanup, logs off and releases the COM objects. Each step's exceptions are swallowed so
        /// a failure does not stop the next.
        /// </summary>
        ~TalleLixUsersPane()
        {
            TSSession.ConnectionStateChanged -= event_connectionStateChanged;

            if (_ns != null)
            {
                try
                {
                    Redemption.MAPIUtils mapiUtils = new Redemption.MAPIUtilsClass();
                    mapiUtils.Cleanup();
                    Dispose(mapiUtils);
                    mapiUtils = null;
                }
                catch
                {
                }

                try
                {
                    _ns.Logoff();
                    Dispose(_ns);
                    _ns = null;
                }
                catch
                {
                }
            }
            if (OlApp != null)
            {
                Dispose(OlApp);
            }
            OlApp = null;
        }
        #endregion

        /// <summary>
        /// Marshal.ReleaseComObject returns the wrapper's remaining reference count, so the loop
        /// runs until it reaches 0 and the wrapper is fully released. Non-COM objects make it
        /// throw, which the catch absorbs. Setting o to null affects only this parameter, so
        /// callers null their own variables.
        /// </summary>
        public void Dispose(Object o)
        {
            int refcount = 0;
            if (o == null)
                return;
            try
            {
                do
                {
                    refcount = Marshal.ReleaseComObject(o);
                } while (refcount > 0);
            }
            catch
            {
            }
            o = null;
        }

        #region private methods
        /// <summary>
        /// Reopens a folder from its stored IDs and records its store ID for AddContact.
        /// </summary>
        private void LoadContacsFromOlFld(mapi_folder MyMF)
        {
            MAPIFolder OLFldr = this.OutlookNameSpace.GetFolderFromID(MyMF.entryID, MyMF.storeID);
            folderStoreID = OLFldr.StoreID;
            LoadContacsFromOlFld(OLFldr);
        }

        /// <summary>
        /// Switches c_userList to virtual mode over the folder's contact items sorted by FullName
        /// ascending; rows are built later by RetrieveVirtualItem.
        /// </summary>
        private void LoadContacsFromOlFld(MAPIFolder fld)
        {
            try
            {
                c_userList.SelectedIndices.Clear();
                c_userList.VirtualMode = false;
                c_userList.Items.Clear();
                c_userList.Columns.Clear();

                c_userList.Columns.Add("Full Name", c_userList.Width / 3);
                c_userList.Columns.Add("Display Name", c_userList.Width / 3);
                c_userList.Columns.Add("E-mail Address", c_userList.Width / 3 - 20);

                contacts.Clear();

                // The previous item collection is released before currentItems is replaced.
                releaseOutlookContacts();
                Items olContacs = fld.Items;
                // Restrict returns a separate collection, so the folder and its full Items
                // collection can be released right after.
                currentItems = olContacs.Restrict("[pairs][and][MessageClass,=,and]'IPM.Contact'");

                Dispose(olContacs);
                olContacs = null;
                Dispose(fld);
                fld = null;

                // All sort flags restart as ascending to match the sort below, which both the
                // header toggle and the binary search rely on.
                descendingName = false;
                descendingDisplayName = false;
                descendingEmail = false;
                currentItems.Sort("FullName", descendingName);
                c_userList.VirtualMode = true;
                // The cache is recreated and the sort done before VirtualListSize is set, because
                // the list starts asking for rows through RetrieveVirtualItem once it has a size.
                // Example: 250 items give rows 0 to 249, read from items 1 to 250.
                outlookContacts = new Hashtable(currentItems.Count);

                c_userList.VirtualListSize = currentItems.Count;
            }
            catch (Exception xcpt)
            {
                TSLogger.LogError("TalleLix.User::TalleLixUsersPane::LoadContacsFromOlFld", xcpt);
            }
        }

        /// <summary>
        /// The null check lets this run more than once; it leaves currentItems null until the next
        /// folder load.
        /// </summary>
        public void releaseOutlookContacts()
        {
            if (currentItems == null)
                return;

            Dispose(currentItems);
            currentItems = null;
        }
        #endregion

        /// <summary>
        /// Type-ahead selection: in virtual mode a binary search over the sorted Outlook items;
        /// otherwise a prefix search on the first column of the visible list.
        /// </summary>
        private void c_tbTypeSearch_TextChanged(object sender, System.EventArgs e)
        {
            try
            {
                string validStr = c_tbTypeSearch.Text;

                if (c_userList.VirtualMode)
                {
                    // In virtual mode Items.Count equals VirtualListSize, so an empty folder ends
                    // here.
                    if (c_userList.Items.Count == 0)
                        return;

                    c_userList.SelectedIndices.Clear();
                    // SearchContactItems returns a 0-based row; empty text or a failed lookup
                    // yields 1.
                    int searchId = SearchContactItems(validStr, descendingName);
                    c_userList.SelectedIndices.Add(searchId);
                    c_userList.EnsureVisible(searchId);
                }
                else
                {
                    ListView list = tabControl1.SelectedIndex == 0 ? this.c_userList : this.c_groupList;

                    // Starting at the selected row keeps the current match while more letters
                    // still fit it; the second call from row 0 wraps the search. Example: with
                    // "Anna" selected, typing "Ann" finds Anna again.
                    int startSearch = list.SelectedIndices.Count > 0 ? list.SelectedIndices[0] : 0;
                    ListViewItem containItem = null;

                    try
                    {
                        containItem = list.FindItemWithText(validStr, false, startSearch);
                        if (containItem == null)
                            containItem = list.FindItemWithText(validStr, false, 0);
                    }
                    catch
                    {
                    }

                    if (containItem != null)
                    {
                        list.SelectedIndices.Clear();
                        list.SelectedIndices.Add(containItem.Index);
                        list.EnsureVisible(containItem.Index);
                    }

                }
            }
            catch (Exception xcpt)
            {
                TSLogger.LogError("TalleLix.User::TalleLixUsersPane::c_tbTypeSearch_TextChanged", xcpt);
            }
        }

        /// <summary>
        /// Changing between all users and administrators reloads the user tab.
        /// </summary>
        private void c_combo_groupSource_SelectedIndexChanged(object sender, EventArgs e)
        {
            LoadUsersDomains();
        }

        /// <summary>
        /// In virtual mode only the name column re-sorts, toggling direction. The cache is replaced
        /// because rows now map to other items, and Refresh redraws them through
        /// RetrieveVirtualItem.
        /// </summary>
        private void c_userList_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            if (c_userList.VirtualMode)
            {
                int column = e.Column;
                if (column == 0)//FullName
                {
                    descendingName = !descendingName;
                    currentItems.Sort("FullName", descendingName);
                    outlookContacts = new Hashtable(currentItems.Count);
                    descendingDisplayName = false;
                    descendingEmail = false;
                }
                c_userList.Refresh();
                return;
            }

            Comparison<TeamServer.Client.OutlookItems.Contact> comp = null;

            // Flipped on every header click in normal mode, even for columns that do not sort, so
            // the next name-column click sorts by whatever direction the flag then has.
            domainAscending = !domainAscending;
            try
            {
                int column = e.Column;
                if (column == 0)
                {
                    if (domainAscending)
                        comp = (delegate(TeamServer.Client.OutlookItems.Contact c1, TeamServer.Client.OutlookItems.Contact c2) { return c1.Name.CompareTo(c2.Name); });
                    else
                        comp = (delegate(TeamServer.Client.OutlookItems.Contact c1, TeamServer.Client.OutlookItems.Contact c2) { return c2.Name.CompareTo(c1.Name); });

                    contacts.Sort(comp);
                    FillUsers();
                }

            }
            catch
            {
            }

        }
        /// <summary>
        /// These match Comparison&lt;Contact&gt; and can be passed to contacts.Sort;
        /// string.CompareTo orders by the current culture.
        /// </summary>
        public int compareByName(TeamServer.Client.OutlookItems.Contact c1, TeamServer.Client.OutlookItems.Contact c2)
        {
            return c1.Name.CompareTo(c2.Name);
        }
        public int compareByNameDescending(TeamServer.Client.OutlookItems.Contact c1, TeamServer.Client.OutlookItems.Contact c2)
        {
            return c2.Name.CompareTo(c1.Name);
        }
        public int compareByEMail(TeamServer.Client.OutlookItems.Contact c1, TeamServer.Client.OutlookItems.Contact c2)
        {
            return c1.EMail.CompareTo(c2.EMail);
        }
        public int compareByOccupation(TeamServer.Client.OutlookItems.Contact c1, TeamServer.Client.OutlookItems.Contact c2)
        {
            return c1.Occupation.CompareTo(c2.Occupation);
        }

        /// <summary>
        /// Rebuilds the groups list in contacts order, so row i is contacts[i]; Occupation fills
        /// the Description column.
        /// </summary>
        private void FillGroups()
        {
            c_groupList.Items.Clear();

            foreach (TeamServer.Client.OutlookItems.Contact contact in contacts)
            {
                c_groupList.Items.Add(new ListViewItem(new string[] { contact.Name, contact.Occupation }));
            }
        }

        /// <summary>
        /// Rebuilds the user list in contacts order, so row i is contacts[i] for SelectedContacts.
        /// </summary>
        private void FillUsers()
        {
            c_userList.Items.Clear();

            foreach (TeamServer.Client.OutlookItems.Contact contact in contacts)
            {
                c_userList.Items.Add(new ListViewItem(new string[] { contact.Name, contact.EMail, contact.Occupation }));
            }
        }

        /// <summary>
        /// The designer wires both lists to this handler and the next, so either list double-click
        /// or selection change reaches the host.
        /// </summary>
        private void c_userList_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (OnSelectionDoubleClick != null)
            {
                OnSelectionDoubleClick(this, null);
            }
        }

        private void c_userList_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (OnSelectionChanged != null)
            {
                OnSelectionChanged(this, null);
            }
        }

        /// <summary>
        /// Creates a contact in the selected folder and opens its form. Display(false) returns
        /// without waiting for the form to close, so the reload just after it reads the folder as
        /// it is at that moment.
        /// </summary>
        private void c_btn_newcontact_Click(object sender, EventArgs e)
        {
            try
            {
                MAPIFolder fld = null;
                fld = OutlookNameSpace.GetFolderFromID(((mapi_folder)contFldTable[this.c_combo_userSource.SelectedIndex]).entryID, ((mapi_folder)contFldTable[this.c_combo_userSource.SelectedIndex]).storeID);
                Items olContacs = fld.Items;

                ContactItem olCnt = (ContactItem)olContacs.Add(OlItemType.olContactItem);
                olCnt.Display(false);

                LoadContacsFromOlFld(fld);

                Dispose(olContacs);
                olContacs = null;
                Dispose(fld);
                fld = null;
                Dispose(olCnt);
                olCnt = null;
            }
            catch (Exception xcpt)
            {
                TSLogger.LogError("TalleLix.User::TalleLixUsersPane::c_btn_newcontact_Click", xcpt);

            }
        }

        /// <summary>
        /// Acts only on ContactItem values; the item's parent folder is reopened by its IDs and
        /// reloaded.
        /// </summary>
        private void AddNewItemToList(object item)
        {
            if (item is ContactItem)
            {
                mapi_folder folderInfo;

                folderInfo = new mapi_folder();
                folderInfo.storeID = ((MAPIFolder)((ContactItem)item).Parent).StoreID;
                folderInfo.entryID = ((MAPIFolder)((ContactItem)item).Parent).EntryID;

                LoadContacsFromOlFld(folderInfo);
            }
        }

        /// <summary>
        /// Builds a Contact from the item's name, the given store ID, the entry ID and the job
        /// title. E-mail and display name come from the first of the three slots that passes its
        /// test; the third is tested on its display name. When none passes they are left unset.
        /// </summary>
        private TeamServer.Client.OutlookItems.Contact AddContact(string storeID, ContactItem oContact)
        {
            ContactItem contact = oContact;
            TeamServer.Client.OutlookItems.Contact cnt = new TeamServer.Client.OutlookItems.Contact(oContact.FullName, storeID, oContact.EntryID);
            cnt.Occupation = oContact.JobTitle;
            if (!string.IsNullOrEmpty(contact.Email1Address))
            {
                cnt.EMail = contact.Email1Address;
                cnt.DisplayName = contact.Email1DisplayName;
            }

            else if (!string.IsNullOrEmpty(contact.Email2Address))
            {
                cnt.EMail = contact.Email2Address;
                cnt.DisplayName = contact.Email2DisplayName;
            }

            else if (!string.IsNullOrEmpty(contact.Email3DisplayName))
            {
                cnt.EMail = contact.Email3Address;
                cnt.DisplayName = contact.Email3DisplayName;
            }

            return cnt;
        }

        /// <summary>
        /// AdminMode is read here, so it has to be set before the control loads.
        /// </summary>
        private void TalleLixUsersPane_Load(object sender, EventArgs e)
        {
            if (!AdminMode)
            {
                tabControl1.TabPages.Remove(tabPage2);
            }
        }

        /// <summary>
        /// Only true does anything: it hides the tab control, group filter, new-contact button and
        /// hint label, then moves c_userList onto the control itself with fixed bounds 125 pixels
        /// high. A control has one parent, so adding it here removes it from tabPage1; the Contains
        /// check keeps a second call from doing it again.
        /// </summary>
        public bool ApplyForWizard
        {
            set
            {
                if (value)
                {
                    c_groupList.Visible = false;
                    c_btn_newcontact.Visible = false;
                    this.label4.Visible = false;
                    this.c_combo_groupSource.Visible = false;
                    this.c_lbl_groupSource.Visible = false;
                    this.c_lbl_groupSource.Location = new Point(c_combo_groupSource.Location.X, this.label2.Location.Y);
                    this.Controls.Remove(c_btn_newcontact);

                    tabControl1.Visible = false;
                    if (!this.Controls.Contains(c_userList))
                    {
                        this.Controls.Add(c_userList);
                        this.c_userList.Dock = DockStyle.None;
                        this.c_userList.SetBounds(5, 44, this.Width - 10, 125);
                        this.tabPage1.Name = "tabPage1";
                        this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
                        this.tabPage1.TabIndex = 0;
                        this.tabPage1.Text = "Users";
                    }
                    label2.Location = new Point(c_combo_userSource.Location.X, this.label2.Location.Y);
                }
            }
        }

        /// <summary>
        /// Runs on the UI thread through Invoke and adds every contact folder of the default store.
        /// The parameter is negated before recursion, so true means the first folder is not
        /// auto-selected.
        /// </summary>
        private void LoadContactFolders(object param)
        {
            System.Windows.Forms.Application.DoEvents();
            bool setActive = Convert.ToBoolean(param);
            if (this.c_userList.InvokeRequired)
            {
                this.Invoke(new ControlOperation1(LoadContactFolders));
                return;
            }
            try
            {
                // The parent of the default Contacts folder is the store's top folder. The Deleted
                // Items ID is kept so the recursion can skip that folder.
                MAPIFolder root = (MAPIFolder)this.OutlookNameSpace.GetDefaultFolder(OlDefaultFolders.olFolderContacts).Parent;
                this.deletedItemsEntryID = this.OutlookNameSpace.GetDefaultFolder(OlDefaultFolders.olFolderDeletedItems).EntryID;

                // The total is the top-level folder count, matching the progress ticks for
                // level-one folders only.
                progressEvents.Init("Initializing Contacts folders", root.Folders.Count);
                GetNextContactFolder(root, "fst", !setActive);
                Dispose(root);
                root = null;
            }
            catch (Exception xcpt)
            {
                TSLogger.LogError("TalleLix.User::TalleLixUsersPane::LoadContactFolders", xcpt);
            }
        }

        /// <summary>
        /// Walks folders depth-first. Each folder whose default item type is contact is added to
        /// the combo with two spaces of indent per level, and its IDs are stored under its combo
        /// index. Example: "Contacts" at the top and "  Team" below it.
        /// </summary>
        private void GetNextContactFolder(MAPIFolder mapifolder, string prefix, bool setActive)
        {
            mapi_folder MyMF;

            MyMF = new mapi_folder();
            // "fst" marks the first call, so level-one folders get no indent.
            if (prefix == "fst")
                prefix = "";
            else
                prefix += "  ";

            int i;
            foreach (MAPIFolder fld in mapifolder.Folders)
            {
                if (prefix.Length == 0)
                {
                    try
                    {
                        progressEvents.IncreaseProgress();
                    }
                    catch
                    {
                    }
                }

                if (fld.DefaultItemType == OlItemType.olContactItem)
                {
                    i = c_combo_userSource.Items.Add(prefix + fld.Name);
                    MyMF.entryID = fld.EntryID;
                    MyMF.storeID = fld.StoreID;
                    // mapi_folder is a struct, so Add stores a boxed copy; reusing MyMF on later
                    // iterations leaves the stored entries unchanged.
                    contFldTable.Add(i, MyMF);
                    // Selecting index 0 fires the combo handler, which opens the first folder
                    // added.
                    if (i == 0)
                    {
                        if (setActive)
                            this.SetSelected(0);
                    }
                }
                // Deleted Items and its subfolders are not searched; every other folder is
                // searched before it is released.
                if (fld.EntryID != deletedItemsEntryID)
                {
                    GetNextContactFolder(fld, prefix, setActive);
                }
                Dispose(fld);
            }
        }

        string deletedItemsEntryID;
        /// <summary>
        /// Loads the tab now shown. With a contact folder selected only the users tab exists and
        /// LoadUsersDomains returns early, leaving the virtual list as it is.
        /// </summary>
        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (TSSession.CurrentSession != null)
            {
                TSSession.CurrentSession.AttachThreadToSession();
            }
            if (tabControl1.SelectedIndex == 0)
            {
                LoadUsersDomains();
            }
            else
            {
                LoadGroupsDomains();
            }
        }

        /// <summary>
        /// Always sorts ascending: column 0 by name, any other column by the Occupation text shown
        /// as Description.
        /// </summary>
        private void c_groupList_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            if (e.Column == 0)
            {
                contacts.Sort(delegate(TeamServer.Client.OutlookItems.Contact c1, TeamServer.Client.OutlookItems.Contact c2) { return c1.Name.CompareTo(c2.Name); });
            }
            else
            {
                contacts.Sort(delegate(TeamServer.Client.OutlookItems.Contact c1, TeamServer.Client.OutlookItems.Contact c2) { return c1.Occupation.CompareTo(c2.Occupation); });
            }

            FillGroups();
        }

        /// <summary>
        /// Maps 0-based row e.ItemIndex to 1-based Outlook item e.ItemIndex + 1. A row is built
        /// once, with name, display name and e-mail to match the contact columns, and reused from
        /// the cache afterwards. Failures are swallowed.
        /// </summary>
        private void c_userList_RetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e)
        {
            try
            {
                if (outlookContacts[e.ItemIndex + 1] == null)
                {
                        TeamServer.Client.OutlookItems.Contact cn = AddContact(folderStoreID, (ContactItem)currentItems[e.ItemIndex + 1]);
                        e.Item = new ListViewItem(new string[] { cn.Name, cn.DisplayName, cn.EMail });
                        e.Item.Tag = cn;
                        outlookContacts.Add(e.ItemIndex + 1, e.Item);
                }
                else
                {
                    e.Item = (ListViewItem)outlookContacts[e.ItemIndex + 1];
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Returns the 0-based row of the first item at or after searchStr in the current order.
        /// The Find query checks at least one FullName is greater than or equal to the text; single
        /// quotes are doubled for the filter, so O'Neil becomes 'O''Neil'. Empty text or no such
        /// item returns 1.
        /// </summary>
        private int SearchContactItems(string searchStr, bool descending)
        {
            try
            {
                string query = "";
                if (String.IsNullOrEmpty(searchStr))
                    return 1;

                query = "[FullName]>='" + searchStr.Replace("'", "''") + "'";

                ContactItem startItem = (ContactItem)currentItems.Find(query);
                if (startItem == null)
                    return 1;
                if (descending)
                {
                    return QuickSearchDescending(searchStr) - 1;
                }
                else
                {
                    return QuickSearchAscending(searchStr) - 1;
                }
            }
            catch (Exception exc)
            {
                TSLogger.LogError("TalleLix.User::TalleLixUsersPane::SearchContactItems", exc);
            }
            return 1;
        }
        /// <summary>
        /// Binary search over items sorted by FullName descending, compared case-insensitively.
        /// Example: Dan, Cid, Bob, Amy, searching "Bob": middle 2 (Cid) is greater, so start 2 and
        /// middle 3; Bob matches, Cid before it differs, so it returns 3.
        /// </summary>
        private int QuickSearchDescending(string searchStr)
        {
            int startItm = 0;
            int endItm = currentItems.Count;
            int middle = (endItm + 1) / 2;
            bool bFound = false;
            while (!bFound)
            {
                String itmStr = ((ContactItem)currentItems[middle]).FullName;

                int cmp = string.Compare(itmStr, searchStr, true);
                if (cmp < 0)
                {
                    endItm = middle;
                    middle = (endItm + startItm) / 2;
                }
                else
                {
                    if (cmp > 0)
                    {
                        startItm = middle;
                        middle = (endItm + startItm) / 2;
                    }
                    else
                    {
                        if (middle > 1 && string.Compare(((ContactItem)currentItems[middle - 1]).FullName, searchStr, true) == 0)
                        {
                            endItm = middle;
                            middle = (endItm + startItm) / 2;
                            continue;
                        }
                        else
                        {
                            return middle;
                        }
                    }
                }
                if (endItm - startItm <= 1)
                {
                    if (string.Compare(((ContactItem)currentItems[startItm]).FullName, searchStr, true) == 0)
                        return endItm;
                    else
                        return startItm;
                }
            }
            return 1;
        }

        /// <summary>
        /// Binary search over items sorted ascending, case-insensitive, returning a 1-based index.
        /// Example: Amy, Bob, Cid, Dan, searching "Ca": middle 2 (Bob) is smaller, so start 2 and
        /// middle 3; Cid is greater, so end 3; the range is now 1 and Bob is not equal, so it
        /// returns 3, Cid.
        /// </summary>
        private int QuickSearchAscending(string searchStr)
        {
            try
            {
                int startItm = 0;
                int endItm = currentItems.Count;
                int middle = (endItm + 1) / 2;
                bool bFound = false;
                while (!bFound)
                {
                    String itmStr = ((ContactItem)currentItems[middle]).FullName;
                    int cmp = string.Compare(itmStr, searchStr, true);
                    if (cmp < 0)
                    {
                        startItm = middle;
                        middle = (endItm + startItm) / 2;

                    }
                    else
                    {

                        if (cmp > 0)
                        {
                            endItm = middle;
                            middle = (endItm + startItm) / 2;
                        }
                        else
                        {
                            // On an exact match, step left while the previous item has the same
                            // name, so the first of several equal names is chosen. Comparison
                            // ignores case; item 1 has no previous item.
                            if (middle > 1 && string.Compare(((ContactItem)currentItems[middle - 1]).FullName, searchStr, true) == 0)
                            {
                                endItm = middle;
                                middle = (endItm + startItm) / 2;
                                continue;
                            }
                            else
                                return middle;
                        }
                    }
                    if (endItm - startItm <= 1)
                    {
                        // Moves index 0 to 1 because the collection is 1-based.
                        if (startItm == 0) startItm++;
                        if (string.Compare(((ContactItem)currentItems[startItm]).FullName, searchStr, true) == 0)
                            return startItm;
                        else
                            return endItm;
                    }

                }
            }
            catch (Exception x)
            {
                // Errors are shown in a message box; the method then returns 1.
                MessageBox.Show(x.Message, IconResources.IDD_WRN_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            return 1;
        }

        private void c_userList_SearchForVirtualItem(object sender, SearchForVirtualItemEventArgs e)
        {
        }

        /// <summary>
        /// Letters typed in the list go to the search box and move focus there; its TextChanged
        /// handler then runs the search. Other keys are ignored.
        /// </summary>
        private void c_userList_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (Char.IsLetter(e.KeyChar))
            {
                c_tbTypeSearch.Text += e.KeyChar;
                c_tbTypeSearch.Focus();
            }
        }
        /// <summary>
        /// Stores the account even when no entry matches yet, for later passes; null clears it. The
        /// first AccountInfo with the same ID is selected, which fires the combo handler and loads
        /// it; no match leaves the selection as it was.
        /// </summary>
        internal void SelectAccount(TSAccount account)
        {
            selectedAccount = account;
            if (account == null)
                return;

            //select account on panel 
            for (int i = 0; i < c_combo_userSource.Items.Count; ++i)
            {
                if (c_combo_userSource.Items[i] is AccountInfo)
                {
                    AccountInfo account_info = (AccountInfo)c_combo_userSource.Items[i];
                    if (account_info.Account.ID == account.ID)
                    {
                        c_combo_userSource.SelectedIndex = i;
                        return;
                    }
                }
            }
        }

    }
}
