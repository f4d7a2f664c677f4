/*
 * Runs a modal Windows Forms dialog that edits how one application's license slots are spread over
 * users, their devices and the sub-departments of the session's administration account. All of
 * this is held in a CAppLicense DataSet loaded through a remote licensing adapter. The constructor
 * loads the license, picks a user-only or user-plus-devices layout and fills the account combo.
 * Choosing an account or a tab rebuilds the users list (FillLicenseData) and the departments list
 * (FillDepartmentsList). Users-list rows are filled user rows, department blocks, or empty free
 * slots kept in EmptyItemsList, and hashtables fold repeated assignment rows into one row with a
 * count. Edits go straight into the DataSet, whose row events enable Apply, and Save sends the
 * changed DataSet back through the adapter.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using TeamServer.Licensing;
using TeamServer.Client.SDK;
using TalleLix.Common;
using TeamServer.Server.Licenses;
using TeamServer.Logger;
using TeamServer.Client.OutlookItems;
using TeamServer.Utils;
using TeamServer.Interfaces;
using TalleLix.User;
using License = TeamServer.Server.Licenses.License;

namespace DomainAdminConsole.Dialogs
{
    public class OutShareLicenseAssignmentDialog : Form
    {
        /// <summary>
        /// Marks a free slot row in the users list and a device-free assignment in the computers
        /// list.
        /// </summary>
        private const string EMPTY_STRING = "(empty)";
        /// <summary>
        /// Shown in the computers list for an assignment bound to a device GUID.
        /// </summary>
        private const string USED_STRING = "<used>";

        /// <summary>
        /// Slots filled by UpdateNotAssignedLabel: {0} number of empty rows, {1} license type word,
        /// {2} application name.
        /// </summary>
        private const string NOT_ASSIGNED_LABEL = "Free {2} licenses: {0} {1}";

        /// <summary>
        /// Type words for slot {1} of NOT_ASSIGNED_LABEL; any license mode not matched explicitly
        /// falls back to the trial word.
        /// </summary>
        private const string LIC_TYPE_USER = "user";
        private const string LIC_TYPE_USERDEVICE = "user/device";
        private const string LIC_TYPE_DEVICE = "device";
        private const string LIC_TYPE_TRIAL = "trial";

        /// <summary>
        /// {0} is the selected user's full name, filled by SetSelectedUser.
        /// </summary>
        private const string LIC_DEVICES_STRING =
            "Devices of {0} with OutShare Synchronizer installed:";

        /// <summary>
        /// Subitem indexes of lv_users rows; index 0 is the hidden zero-width column. The
        /// department subitem's Tag holds the row's user group ID as a boxed int, which the
        /// handlers cast back with (int).
        /// </summary>
        private const int IND_USER_COL_NR = 1;
        private const int IND_USER_COL_USERNAME = 2;
        private const int IND_USER_COL_EMAIL = 3;
        private const int IND_USER_COL_DEPARTMENT= 4;
        private const int IND_USER_COL_COUNT = 5;

        /// <summary>
        /// Subitem indexes of lv_departments rows, in the order FillDepartmentsList adds them.
        /// </summary>
        private const int IND_DEPT_COL_NAME    = 0;
        private const int IND_DEPT_COL_TOTAL   = 1;
        private const int IND_DEPT_COL_USED    = 2;
        private const int IND_DEPT_COL_FREE    = 3;

        /// <summary>
        /// Users hides the devices panel; UserDevices splits the users tab between the users and
        /// devices panels.
        /// </summary>
        enum DialogTypesEnum { Users,
            UserDevices }

        #region Private Members
        /// <summary>
        /// AppGuid selects the license to load and the help page; AppName fills slot {2} of the
        /// free-licenses label.
        /// </summary>
        private Guid    AppGuid;
        private string  AppName;

        /// <summary>
        /// Root administration account, fixed after construction. Users are always looked up in its
        /// Users collection, and SelectedAccount is compared with it to decide between
        /// whole-license and department-only work.
        /// </summary>
        private TSAccount Account;

        private TSAccount _selectedAccount;
        /// <summary>
        /// Users group of the selected account, kept in step by the SelectedAccount setter. Slots
        /// whose group ID is 0 or equals this ID are plain free rows, not department blocks.
        /// </summary>
        private TSUserGroup SelecteUsersGroup;
        private ILicenseAdapter LicAdapter;

        /// <summary>
        /// Wraps the DataSet that every edit writes into until Save sends it.
        /// </summary>
        private CAppLicense AppLicense;
        private TSUser SelectedUser;

        /// <summary>
        /// Mirrors the rows of lv_computers for the selected user; its count seeds the device
        /// spinner.
        /// </summary>
        private List<License.AssignmentInformation> AssignedComputers;
        /// <summary>
        /// Maps a _genUserInGroupID key ("userID_groupID") to that user's row, so several slots of
        /// one user in one group share a single row.
        /// </summary>
        private Hashtable UsersHash;
        /// <summary>
        /// Maps a users-group ID to its owning account, for every account in the tree; used to name
        /// departments and to find the account to edit.
        /// </summary>
        private Hashtable DepartmentsHash;
        /// <summary>
        /// Maps a users-group ID to the single row that shows the block of slots reserved for that
        /// other department.
        /// </summary>
        private Hashtable DepartmentsLviHash;
        /// <summary>
        /// Free slot rows in hand-out order. Index 0 is taken first by b_assign_Click, and the
        /// count is the free number shown in the label.
        /// </summary>
        private List<ListViewItem> EmptyItemsList;

        /// <summary>
        /// Highest number given to a row so far; AddEmptyUserListItems continues numbering from
        /// here.
        /// </summary>
        private int lastNumberInList = 0;

        /// <summary>
        /// Setting a non-null account also caches its users group; null clears both.
        /// </summary>
        private TSAccount SelectedAccount
        {
            get { return _selectedAccount; }
            set
            {
                if (value != null)
                {
                    _selectedAccount = value;
                    SelecteUsersGroup = _selectedAccount.UserGroups.GetByType(TSUserGroup.GroupTypesEnum.Users);
                }
                else
                {
                    _selectedAccount = null;
                    SelecteUsersGroup = null;
                } 
            }
        }
        #endregion

        /// <summary>
        /// False while FillComputersList sets the device spinner, so
        /// nud_computers_with_synchronizer_ValueChanged ignores that refresh instead of rewriting
        /// assignments.
        /// </summary>
        private bool compNeedReact = true;

        /// <summary>
        /// Help pages for the two application GUIDs that b_help_Click recognises; any other GUID
        /// shows no help.
        /// </summary>
        private string SynchronizerHelpFile = "Service_Account_Administration_console/Arrange_OutShare_Synchronizer_licenses.htm";
        private string WebAccessHelpFile = "Service_Account_Administration_console/Arrange_Web_Access_Engine_licenses.htm";

        /// <summary>
        /// Throws ConnectionException when offline and Exception when no license comes back.
        /// Filling the combo selects index 0, which through cb_accounts_SelectedIndexChanged fills
        /// both lists. Apply is disabled only after that first fill, and the row events are hooked
        /// last, so only later DataSet edits enable Apply.
        /// </summary>
        public OutShareLicenseAssignmentDialog(Guid appGuid, String appName)
        {
            InitializeComponent();

            if (!MainForm.IsOnline())
            {
                throw new ConnectionException("License assignments can be made only in the online mode.");
            }

            this.AppGuid = appGuid;
            this.AppName = appName;

            SelectedAccount = Account = TSSession.CurrentSession.Administration;

            UsersHash = new Hashtable();
            DepartmentsHash = new Hashtable();
            DepartmentsLviHash = new Hashtable();
            EmptyItemsList = new List<ListViewItem>();

            AssignedComputers = new List<License.AssignmentInformation>();
            
            LicAdapter = new TeamServer.Licensing.RemoteLicensingAdapter() as ILicenseAdapter;

            // A null result is treated as failure and the dialog refuses to open.
            DataSet license = LicAdapter.GetAccAppLicense(AppGuid);

            if (license != null)
            {
                AppLicense = new CAppLicense(license);
            }
            else
            {
                throw new Exception("Could not retrieve license for the given application.");
            }

            // Only pure user mode hides the devices panel; UserDevice, Device and any other mode
            // show it.
            if (AppLicense.ModeType == License.LicenseModeTypeEnum.User)
            {
                SetDialogType(DialogTypesEnum.Users);
            }
            else
            {
                SetDialogType(DialogTypesEnum.UserDevices);
            }

            FillAccountsInCombo();

            EnableApply(false);
            // Row changes, deletions and new rows in any table of the license all enable Apply.
            foreach (DataTable dt in AppLicense.DataSet.Tables)
            {
                dt.RowChanged += new DataRowChangeEventHandler(table_change);
                dt.RowDeleted += new DataRowChangeEventHandler(table_change);
                dt.TableNewRow += new DataTableNewRowEventHandler(table_TableNewRow);
            }
        }

        private void table_TableNewRow(object sender, DataTableNewRowEventArgs e)
        {
            EnableApply(true);
        }

        private void table_change(object sender, DataRowChangeEventArgs e)
        {
            EnableApply(true);
        }

        /// <summary>
        /// Rebuilds the combo and DepartmentsHash from the root account, then selects the first
        /// entry (the root). That selection runs the combo handler, which refreshes both lists.
        /// </summary>
        private void FillAccountsInCombo()
        {
            cb_accounts.BeginUpdate();
            cb_accounts.Items.Clear();
            DepartmentsHash.Clear();

            FillAccountsInCombo(Account, 0);

            cb_accounts.EndUpdate();

            if (cb_accounts.Items.Count > 0)
            {
                cb_accounts.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Depth-first: a parent is added before its departments, with four spaces of indent per
        /// level, so a department two levels down gets eight spaces. DepartmentsHash.Add throws if
        /// two accounts share a users-group ID.
        /// </summary>
        private void FillAccountsInCombo(TSAccount account, int level)
        {
            if (account == null)
            {
                return;
            }

            string prefix = "";
            for (int i = 0; i < level; i++)
            {
                prefix += "    ";
            }

            cb_accounts.Items.Add(new DepartmentComboItem(prefix + account.Name, account));

            TSUserGroup usersGroup = account.UserGroups.GetByType(TSUserGroup.GroupTypesEnum.Users);

            if(usersGroup != null)
            {
                DepartmentsHash.Add(usersGroup.ID, account);
            }

            for (int i = 0; i < account.Departments.Count; i++)
            {
                FillAccountsInCombo(account.Departments[i], level + 1);
            }
        }

        /// <summary>
        /// Rebuilds lv_computers from the slots this user holds in the given group, numbered from
        /// 1. The previous selection index is kept, clamped to the new last row: if index 4 was
        /// selected and 3 rows remain, row 2 is selected.
        /// </summary>
        private void FillComputersList(TSUser user, int userGroupID)
        {
            // Read before Clear, which drops the selection.
            int selInd = ((lv_computers.SelectedIndices.Count > 0) ? lv_computers.SelectedIndices[0] : 0);
	        lv_computers.BeginUpdate();

	        lv_computers.Items.Clear();
	        AssignedComputers.Clear();

	        if (user != null)
	        {
		        License.AssignmentInformation[] assInfos = AppLicense.AssignedToUserInGroup(user.ID, userGroupID);

		        int i = 1;

		        if (assInfos != null)
		        {
			        foreach (License.AssignmentInformation assInfo in assInfos)
			        {
				        ListViewItem lvi = lv_computers.Items.Add("");
				        lvi.SubItems.Add(""+i);
				
				        // A slot with an empty device GUID is not bound to any device.
				        if (assInfo.DevGuid == Guid.Empty)
				        {
					        lvi.SubItems.Add(EMPTY_STRING);
				        }
				        else
				        {
					        lvi.SubItems.Add(USED_STRING);
				        }

				        // DateTime.MinValue means never accessed, so the column stays blank.
				        if (assInfo.LastAccessTime == DateTime.MinValue)
				        {
					        lvi.SubItems.Add("");
				        }
				        else
				        {
					        lvi.SubItems.Add(assInfo.LastAccessTime.ToShortDateString());
				        }

				        lvi.Tag = assInfo;

				        AssignedComputers.Add(assInfo);

				        i++;
			        }
		        }

		        // Suppresses the ValueChanged handler so this display sync does not call
		        // SetUserAssignments.
		        compNeedReact = false;

                // For a null user the spinner keeps its old value; SetSelectedUser has already
                // disabled it.
                nud_computers_with_synchronizer.Value = AssignedComputers.Count;

		        compNeedReact = true;
	        }

	        lv_computers.EndUpdate();

	        try
	        {
		        if (lv_computers.Items.Count > 0)
		        {
			        lv_computers.Items[Math.Min(lv_computers.Items.Count - 1, selInd)].Selected = true;
			        lv_computers.EnsureVisible(Math.Min(lv_computers.Items.Count - 1, selInd));
		        }
	        }
	        catch (Exception e)
	        {
                // Selection failures are only logged; the list itself is already filled.
                TSLogger.LogError("Failed to select index for Computers List.", e);
	        }

	        // Called directly to sync the remove-license button with the new selection.
	        lv_computers_SelectedIndexChanged(null, null);
        }

        /// <summary>
        /// For the root (or null) account, the total is the license count and rows come from the
        /// whole assignments table. For a department, both come only from assignments to its users
        /// group. All three row indexes are cleared before rebuilding, then the auto-assign
        /// checkbox, default device count, selection and free label are synced.
        /// </summary>
        private void FillLicenseData(TSAccount account)
        {
            bool fillUsers = false;
            int accountLicenses = 0;
	        License.AssignmentInformation[] assignments=null;
	        DataTable assigns = null;

	        // A null account is treated as the root account.
	        if (account == null || account.ID == Account.ID)
	        {
		        accountLicenses = AppLicense.LicenseCount;

		        DataSet ds = AppLicense.DataSet;

		        assigns = ds.Tables["tsLicAssign"];
		        fillUsers = true;
	        }
	        else
	        {
		        TSUserGroup usersGroup = account.UserGroups.GetByType(TSUserGroup.GroupTypesEnum.Users);

		        if (usersGroup != null)
		        {
			        // A department without a users group keeps a null array and a total of 0.
			        assignments = AppLicense.AssignedToUserGroup(usersGroup.ID);
		        }

		        if (assignments != null)
		        {
			        accountLicenses = assignments.Length;
		        }

		        fillUsers = false;
	        }

	        UsersHash.Clear();

	        DepartmentsLviHash.Clear();

	        EmptyItemsList.Clear();

	        tb_total.Text = "" + accountLicenses;

	        // Checked if any one of the three auto-assign flags is set. The handler call below
	        // writes all three back, so a partly set combination becomes fully set.
	        chb_auto_add_license.Checked = 
		        AppLicense.HasAutoAssign(License.AutoAssignEnum.Email) ||
		        AppLicense.HasAutoAssign(License.AutoAssignEnum.Domain) ||
		        AppLicense.HasAutoAssign(License.AutoAssignEnum.SecurityLayer);

            // Called directly because setting Checked to its current value raises no event, yet
            // the spinner limits still need applying.
            chb_auto_add_license_CheckedChanged(null, null);

            // Runs after the checkbox handler, so this replaces the value that handler set. The
            // spinner's ValueChanged writes it back to DefaultDeviceCount.
            nud_default_device_number.Value = AppLicense.ModeType == License.LicenseModeTypeEnum.UserDevice ? AppLicense.DefaultDeviceCount : 1;

	        lv_users.BeginUpdate();

	        lv_users.Items.Clear();

	        // Root view reads raw table rows; department view reads assignment objects.
	        if (fillUsers)
	        {
		        FillUsersFromTable(assigns);
	        }
	        else
	        {
		        FillUsersFromAssignments(assignments);
	        }

	        lv_users.EndUpdate();

	        // Refreshes the device panel for whatever selection survived the rebuild.
	        lv_users_SelectedIndexChanged(null, null);

	        UpdateNotAssignedLabel();
        }

        /// <summary>
        /// The added subitems land on indexes 1 to 5, matching the IND_USER_COL_* constants. The
        /// department cell's Tag carries the group ID, so even empty rows know which group they
        /// belong to.
        /// </summary>
        private ListViewItem AddEmptyUserListItem(int nr, int ugID)
        {
            ListViewItem lvi = lv_users.Items.Add("");
            lvi.SubItems.Add("" + nr);
            lvi.SubItems.Add(EMPTY_STRING);
            lvi.SubItems.Add("");

            ListViewItem.ListViewSubItem sub = lvi.SubItems.Add("");
            sub.Tag = ugID;

            lvi.SubItems.Add("");

            EmptyItemsList.Add(lvi);

            return lvi;
        }

        /// <summary>
        /// Each table row is one license slot. A row reuses the same user's row in the same group,
        /// or an existing block for another department when it has no user. Otherwise it gets a new
        /// numbered empty row. Three rows for user 7 in group 0 become one row with count 3, while
        /// each unassigned group-0 row stays its own free row.
        /// </summary>
        private void FillUsersFromTable(DataTable assignDT)
        {
            if (assignDT == null)
            {
                return;
            }

            ListViewItem lvi;
            int nr = 1;

            foreach (DataRow dr in assignDT.Rows)
            {
                TSUser user = null;

                // DBNull user or group means none; the group then stays 0.
                if (!(dr["UserID"] is DBNull))
                {
                    int userID = Convert.ToInt32(dr["UserID"]);
                    // A user ID not found among the root account's users is handled like an
                    // unassigned slot.
                    user = Account.Users.GetByID(userID);
                }

                int ugID = 0;

                if (!(dr["UserGroupID"] is DBNull))
                {
                    ugID = Convert.ToInt32(dr["UserGroupID"]);
                }

                if (user != null && UsersHash.Contains(_genUserInGroupID(user.ID, ugID)))
                {
                    lvi = (ListViewItem)UsersHash[_genUserInGroupID(user.ID, ugID)];
                }
                else if (ugID != 0 && user == null && DepartmentsLviHash.ContainsKey(ugID))
                {
                    lvi = (ListViewItem)DepartmentsLviHash[ugID];
                }
                else
                {
                    lvi = AddEmptyUserListItem(nr++, ugID);
                }

                // An empty count cell means the row was just created, so this slot is its first.
                int count = 1;

                if (!String.IsNullOrEmpty(lvi.SubItems[IND_USER_COL_COUNT].Text))
                {
                    count = Convert.ToInt32(lvi.SubItems[IND_USER_COL_COUNT].Text) + 1;
                }

                SetUserInList(user, ugID, lvi, count);
            }

            // nr was advanced only for newly created rows.
            lastNumberInList = nr - 1;

            UpdateNotAssignedLabel();
        }

        /// <summary>
        /// Same folding as FillUsersFromTable over a department's assignments, with UserID 0
        /// meaning no user. There is no department-block reuse branch here.
        /// </summary>
        private void FillUsersFromAssignments(License.AssignmentInformation[] assInfos)
        {
            if (assInfos == null)
            {
                return;
            }

            ListViewItem lvi;
            int nr = 1;

            foreach (License.AssignmentInformation assInfo in assInfos)
            {
                TSUser user = null;

                if (assInfo.UserID != 0)
                {
                    user = Account.Users.GetByID(assInfo.UserID);
                }

                if (user != null && UsersHash.Contains(_genUserInGroupID(assInfo.UserID, assInfo.UserGroupID)))
                {
                    lvi = (ListViewItem)UsersHash[_genUserInGroupID(assInfo.UserID, assInfo.UserGroupID)];
                }
                else
                {
                    lvi = AddEmptyUserListItem(nr++, assInfo.UserGroupID);
                }

                int count = 1;

                if (!String.IsNullOrEmpty(lvi.SubItems[IND_USER_COL_COUNT].Text))
                {
                    count = Convert.ToInt32(lvi.SubItems[IND_USER_COL_COUNT].Text) + 1;
                }

                SetUserInList(user, assInfo.UserGroupID, lvi, count);
            }

            lastNumberInList = nr - 1;
        }

        /// <summary>
        /// Adds one row per direct sub-department only, not deeper ones. Total is the number of
        /// slots on its users group, assigned is those with a user, and free is the difference: 5
        /// slots with 2 users gives 5, 2, 3. A department without a users group shows zeros and a
        /// null Tag, which b_edit_Click rejects.
        /// </summary>
        private void FillDepartmentsList(TSAccount account)
        {
            lv_departments.BeginUpdate();

	        lv_departments.Items.Clear();

	        if (account != null)
	        {
		        foreach (TSAccount acc in account.Departments)
		        {
                    int total = 0;
                    int assigned = 0;
                    int free = 0;
			        
                    TSUserGroup usersGroup = acc.UserGroups.GetByType(TSUserGroup.GroupTypesEnum.Users);

			        if (usersGroup != null)
			        {
				        License.AssignmentInformation[] assignments = AppLicense.AssignedToUserGroup(usersGroup.ID);

                        if (assignments != null) 
				        {
					        total = free = assignments.Length;

					        foreach (License.AssignmentInformation assignment in assignments)
					        {
						        if (assignment.UserID != 0)
						        {
							        assigned++;
							        free--;
						        }
					        }
				        }
			        }

                    ListViewItem item = lv_departments.Items.Add(acc.Name);
                    item.SubItems.Add("" + total);
                    item.SubItems.Add("" + assigned);
                    item.SubItems.Add("" + free);
                    item.Tag = usersGroup;
                }
	        }

            lv_departments.EndUpdate();

	        lv_departments_SelectedIndexChanged(null, null);
        }

        /// <summary>
        /// UserDevices halves the container height. With 317 pixels, both panels get 158 and the
        /// devices panel starts at 317 - 158 = 159, flush with the bottom.
        /// </summary>
        private void SetDialogType(DialogTypesEnum dlgType)
        {
	        switch (dlgType)
	        {
	        case DialogTypesEnum.Users:

                // Removing the devices panel from the container hides it for the dialog's
                // lifetime.
                p_mainUsers.Controls.Remove(p_devices);
                p_users.Location = new Point(0, 0);
                p_users.Size = p_mainUsers.Size;

                nud_default_device_number.Enabled = false;
                l_defaultDeviceNumber.Visible = nud_default_device_number.Visible = false;
                break;

	        case DialogTypesEnum.UserDevices:

                int height = p_mainUsers.Size.Height/2;
                p_users.Size = new Size(p_users.Width, height);
                p_devices.Size = new Size(p_devices.Size.Width, height);
                p_users.Location = new Point(0, 0);
                p_devices.Location = new Point(0, p_mainUsers.Size.Height - p_devices.Size.Height);

                nud_default_device_number.Enabled = true;
                l_defaultDeviceNumber.Visible = nud_default_device_number.Visible = true;
                break;
	        }
        }

        /// <summary>
        /// Central writer of a users-list row. A user with count above 0 gives a filled row indexed
        /// in UsersHash. No user (or count 0) in another department's group with count above 0
        /// gives a department block in DepartmentsLviHash. Count 0 in another group removes the
        /// row. Anything else resets the row to an empty slot. Dereferences SelecteUsersGroup, so
        /// the selected account needs a users group.
        /// </summary>
        private void SetUserInList(TSUser user, int ugID, ListViewItem lvi, int count)
        {
	        string deptName = "";

	        if (ugID != 0)
	        {
		        TSAccount dept = (TSAccount)DepartmentsHash[ugID];

		        // The department column stays blank when the group belongs to the selected account
		        // itself.
		        if (dept != null && dept.ID != SelectedAccount.ID)
		        {
			        deptName = dept.Name;
		        }
	        }

	        if (user != null && count > 0)
	        {
		        lvi.SubItems[IND_USER_COL_USERNAME].Text = user.FullName;
		        lvi.SubItems[IND_USER_COL_EMAIL].Text = user.EMail;
		        lvi.SubItems[IND_USER_COL_DEPARTMENT].Text = deptName;
		        lvi.SubItems[IND_USER_COL_COUNT].Text = "" + count;

		        // Indexing happens once; later calls on an indexed row only update its text and
		        // count.
		        if (!UsersHash.Contains(_genUserInGroupID(user.ID, ugID)))
		        {
			        UsersHash.Add(_genUserInGroupID(user.ID, ugID), lvi);
			        EmptyItemsList.Remove(lvi);
		        }

		        lvi.Tag = user;
	        }
	        else
	        {
		        if (ugID != 0 && count > 0 && ugID != SelecteUsersGroup.ID)
		        {
			        lvi.SubItems[IND_USER_COL_USERNAME].Text = "";
			        lvi.SubItems[IND_USER_COL_EMAIL].Text = "";
			        lvi.SubItems[IND_USER_COL_DEPARTMENT].Text = deptName;
			        lvi.SubItems[IND_USER_COL_COUNT].Text = "" + count;

			        if (!DepartmentsLviHash.Contains(ugID))
			        {
				        DepartmentsLviHash.Add(ugID, lvi);
				        EmptyItemsList.Remove(lvi);
			        }

			        return;
		        }

		        // A department block whose count drops to 0 leaves the list entirely.
		        if (ugID != 0 && count == 0 && ugID != SelecteUsersGroup.ID)
		        {
			        lv_users.Items.Remove(lvi);

			        return;
		        }

		        // Reset to a free slot; the department cell and its group Tag are left as they
		        // were.
		        lvi.SubItems[IND_USER_COL_USERNAME].Text = EMPTY_STRING;
		        lvi.SubItems[IND_USER_COL_EMAIL].Text = "";
		        lvi.SubItems[IND_USER_COL_COUNT].Text = "";

		        if (user != null && UsersHash.Contains(_genUserInGroupID(user.ID, ugID)))
		        {
			        UsersHash.Remove(_genUserInGroupID(user.ID, ugID));
			        // Put at the front so the next assignment reuses this row first.
			        EmptyItemsList.Insert(0, lvi);
		        }

		        lvi.Tag = null;
	        }
        }

        /// <summary>
        /// Finds exactly one tsLicAssign row by EntryID, throws on none or on duplicates, and
        /// writes the user's ID into it. The user must be non-null.
        /// </summary>
        private void UpdateUserAssign(int assignID, TSUser user)
        {
	        DataRow[] assignRows = AppLicense.DataSet.
		        Tables["tsLicAssign"].Select(String.Format("{0} = {1}", "EntryID", assignID));

	        if (assignRows.Length == 0)
	        {
		        throw new Exception("Could not find the required assignment row in the assignments table.");
	        }

	        if (assignRows.Length > 1)
	        {
		        throw new Exception("Too many rows with the same EntryID in the assignments table. Dataset corrupt?");
	        }

	        assignRows[0]["UserID"] = user.ID;
        }

        /// <summary>
        /// The free count is the number of empty rows, not a figure from the license. Example: 3
        /// empty rows in UserDevice mode gives "Free &lt;app name&gt; licenses: 3 user/device".
        /// Assign is enabled only while at least one free row exists.
        /// </summary>
        private void UpdateNotAssignedLabel()
        {
	        string type = "";

	        switch (AppLicense.ModeType)
	        {
	        case License.LicenseModeTypeEnum.User:
		        type = LIC_TYPE_USER;
		        break;

	        case License.LicenseModeTypeEnum.UserDevice:
		        type = LIC_TYPE_USERDEVICE;
		        break;

	        case License.LicenseModeTypeEnum.Device:
		        type = LIC_TYPE_DEVICE;
		        break;

	        default:
		        type = LIC_TYPE_TRIAL;
		        break;
	        }

	        l_not_assigned_licenses.Text = String.Format(NOT_ASSIGNED_LABEL,EmptyItemsList.Count,type, AppName);

	        if (EmptyItemsList.Count == 0)
	        {
		        b_assign.Enabled = false;
	        }
	        else
	        {
		        b_assign.Enabled = true;
	        }
        }

        /// <summary>
        /// Empty rows and department blocks have a null Tag, so selecting them disables the device
        /// controls and the remove button. The computers list is rebuilt for the chosen row either
        /// way.
        /// </summary>
        private void SetSelectedUser(TSUser user, int userGroupID)
        {
	        if (user == null)
	        {
                l_computers_with_synchronizer.Text = "";
                nud_computers_with_synchronizer.Enabled = false;
                rb_all_users.Enabled = false;
                rb_this_user.Enabled = false;
                b_remove_user.Enabled = false;
	        }
	        else
	        {
		        l_computers_with_synchronizer.Text = String.Format(LIC_DEVICES_STRING, user.FullName);
		        nud_computers_with_synchronizer.Enabled = true;
		        rb_all_users.Enabled = true;
		        rb_this_user.Enabled = true;
		        b_remove_user.Enabled = true;
	        }

	        SelectedUser = user;

	        FillComputersList(user, userGroupID);
        }

        /// <summary>
        /// For the selected account's own group (or 0), appends count numbered empty rows after
        /// lastNumberInList. For another department's group, adds count to its existing block, or
        /// creates the block from one new row that SetUserInList turns into a department row.
        /// </summary>
        private void AddEmptyUserListItems(int count, int ugID)
        {
	        int nr = lastNumberInList;

	        ListViewItem lvi = null;

	        if (ugID == 0 || ugID == SelecteUsersGroup.ID)
	        {
		        for (int i = 0; i < count; i++)
		        {
			        nr++;

			        AddEmptyUserListItem(nr, ugID);
		        }

		        lastNumberInList = nr;

		        return;
	        }

	        if (DepartmentsLviHash.ContainsKey(ugID))
	        {
		        lvi = (ListViewItem)DepartmentsLviHash[ugID];

		        int c = 0;

		        // An unparsable count cell is treated as 0.
		        try
		        {
			        c = Convert.ToInt32(lvi.SubItems[IND_USER_COL_COUNT].Text);
		        }
		        catch
		        {}

		        lvi.SubItems[IND_USER_COL_COUNT].Text = "" + (c + count);

		        return;
	        }

	        nr++;

	        lvi = AddEmptyUserListItem(nr, ugID);

	        SetUserInList(null, ugID, lvi, count);

	        lastNumberInList = nr;
        }

        /// <summary>
        /// For the selected account's own group (or 0), removes up to count empty rows of that
        /// group from the front of EmptyItemsList and renumbers the item text of the rest. Example:
        /// 4 group-0 rows, count 2, removes the first two and leaves the others as 1 and 2. For
        /// another department, it shrinks or deletes its block, and reports an error when the block
        /// is too small or missing.
        /// </summary>
        private void RemoveEmptyUserListItems(int count, int ugID)
        {
	        int li = count;

	        int nr = 0;

	        if (ugID == 0 || ugID == SelecteUsersGroup.ID)
	        {
		        for (int i = 0; i < EmptyItemsList.Count; i++)
		        {
			        ListViewItem lvi = EmptyItemsList[i];

			        nr = i + 1;

			        lvi.Text = String.Format("{0}", nr);

			        // Stepping i, nr and li back after RemoveAt keeps the next row from being
			        // skipped and the numbering contiguous.
			        if (lvi.Tag == null && (int)lvi.SubItems[IND_USER_COL_DEPARTMENT].Tag == ugID && li > 0)
			        {
				        EmptyItemsList.RemoveAt(i);
				        lv_users.Items.Remove(lvi);

				        li--;
				        i--;
				        nr--;
			        }
		        }

		        // Ends as the number of empty rows kept.
		        lastNumberInList = nr;

		        return;
	        }

	        if (DepartmentsLviHash.ContainsKey(ugID))
	        {
		        ListViewItem lvi = (ListViewItem)DepartmentsLviHash[ugID];

		        int c = 0;

		        try
		        {
			        c = Convert.ToInt32(lvi.SubItems[IND_USER_COL_COUNT].Text);
		        }
		        catch
		        {}

		        // Asking for more slots than the block holds shows an error and leaves the block
		        // unchanged.
		        if (c < li)
		        {
			        MessageBox.Show(this, "Unable to assign all requested licenses....", DomainAdminConsole.Properties.Resources.MSG_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Error);

			        return;
		        }

		        // Exactly consuming the block removes both its row and its index entry.
		        if (c == li)
		        {
			        lv_users.Items.Remove(lvi);

			        DepartmentsLviHash.Remove(ugID);

			        return;
		        }
		        else
		        {
			        lvi.SubItems[IND_USER_COL_COUNT].Text = "" + (c - li);
		        }

		        return;
	        }

	        MessageBox.Show(this, "Unable to remove reserved slots - not found licenses reserved for deptID: " + ugID, DomainAdminConsole.Properties.Resources.MSG_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Sends the DataSet only when it has changes. A connection failure hands over to
        /// MainForm.ReConnect, and any other failure is shown in a message box. Returns false in
        /// both cases, so OK closes the dialog only after a good save. Apply is disabled only on
        /// success.
        /// </summary>
        private bool Save()
        {
	        try
	        {
		        if (AppLicense.DataSet.HasChanges())
		        {
			        LicAdapter.UpdateLicense(AppLicense.DataSet);
		        }
	        }
	        catch (ConnectionException cex)
	        {
		        MainForm.ReConnect(false, this, cex);
		        return false;
	        }
	        catch (Exception e)
	        {
		        MessageBox.Show(this, "Could not save the license information.\r\n" + e.Message, DomainAdminConsole.Properties.Resources.MSG_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Error);
		        return false;
	        }

	        b_apply.Enabled = false;

	        return true;
        }

        /// <summary>
        /// Rewrites the visible No. column in the current display order, after adds, removes and
        /// sorts.
        /// </summary>
        private void UpdateUsersListNumbers()
        {
	        int nr = 1;

	        foreach (ListViewItem lvi in lv_users.Items)
	        {
		        lvi.SubItems[IND_USER_COL_NR].Text = String.Format("{0}", nr++);
	        }
        } 

        /// <summary>
        /// Each picked user not already holding a row for the target group takes the first free
        /// row. That user gets the default device count of slots (at least 1), and one free row per
        /// extra slot is consumed. A user who already has slots in other groups triggers a
        /// confirmation. Running out of free rows ends the loop with a message.
        /// </summary>
        private void b_assign_Click(object sender, EventArgs e)
        {
            SelectContactForm.SelfShow = true;

            Hashtable dict = SelectContactForm.SelectContacts(this, false, SelectedAccount, TalleLixUsersPane.ViewType.AllUsers);
	        int deptGroupID = 0;
	        bool tryAdd = true;

    // IF NOT CURRENT ACCOUNT, ADD USERS ONLY TO THE USERS GROUP
	        if (SelectedAccount.ID != Account.ID)
	        {
		        // With a department selected, slots go into its users group; otherwise deptGroupID
		        // stays 0, meaning the root pool.
		        TSUserGroup usersGroup = SelectedAccount.UserGroups.GetByType(TSUserGroup.GroupTypesEnum.Users);

		        if (usersGroup != null)
		        {
			        deptGroupID = usersGroup.ID;
		        }
	        }
	        try
	        {
		        if (dict == null)
		        {
			        return;
		        }

		        foreach (object key in dict.Keys)
		        {
			        Contact con = (Contact) dict[key];
			        if (con.IsUser)
			        {
				        TSUser user = Account.Users.GetByID(con.UserID);

				        if (user != null)
				        {
					        // All-group total versus this group's count. For the root pool the
					        // group count stays 0, so any existing slot elsewhere triggers the
					        // confirmation prompt.
					        License.AssignmentInformation[] assignmentsAll = AppLicense.AssignedToUser(user.ID);

					        int assignmentsCount = 0;
					        int assignmentsAllCount = 0;

					        if (assignmentsAll != null)
					        {
						        assignmentsAllCount = assignmentsAll.Length;
					        }

					        if (deptGroupID != 0)
					        {
						        License.AssignmentInformation[] assignments = AppLicense.
							        AssignedToUserInGroup(user.ID, deptGroupID);

						        if (assignments != null)
						        {
							        assignmentsCount = assignments.Length;
						        }
					        }
					        else
					        {
						        assignmentsCount = 0;
					        }

					        if (!UsersHash.Contains(_genUserInGroupID(user.ID, deptGroupID)))
					        {
						        if (EmptyItemsList.Count > 0)
						        {
							        License.AssignmentInformation[] assignsDept = null;
							        // With the spinner at 3 a user gets 3 slots; at 0 (auto-assign
							        // off) still 1.
							        int assignCount = Math.Max((int) nud_default_device_number.Value, 1);;

                                    if (assignmentsAllCount > assignmentsCount)
                                    {
                                        tryAdd = (DialogResult.Yes == MessageBox.Show(this, "User already has licenses in other departments of this account. Do you want to add him more licenses?", "Add more licenses?", MessageBoxButtons.YesNo, MessageBoxIcon.Question));
                                    }
                                    else
                                    {
                                        tryAdd = true;
                                    }
                                
                                    if(tryAdd)
                                    {
				                        if (deptGroupID == 0)
				                        {
					                        assignsDept = AppLicense.SetUserAssignments(user.ID, assignCount);
				                        }
				                        else
				                        {
					                        assignsDept = AppLicense.SetUserAssignments(user.ID, deptGroupID, assignCount);
				                        }

				                        if (assignsDept != null)
				                        {
					                        // The returned length may be lower than requested.
					                        // With 3 slots, the first free row becomes the user's
					                        // and 2 more free rows are removed.
					                        SetUserInList(user, deptGroupID, EmptyItemsList[0], assignsDept.Length);

					                        RemoveEmptyUserListItems(assignsDept.Length - 1, deptGroupID);
				                        }
                                    }
						        }
						        else
						        {
							        // Caught below and shown as a message; users handled before
							        // this one keep their slots.
							        throw new Exception("No more users may be added to the list");
						        }
					        }
				        }
			        }
		        }

		        UpdateNotAssignedLabel();

		        UpdateUsersListNumbers();

		        lv_users_SelectedIndexChanged(sender, e);
	        }
	        catch (Exception ex)
	        {
		        MessageBox.Show(ex.Message);
	        }
        }

        /// <summary>
        /// Sets the user's slots in the row's group to 0 and resets the row. The button is enabled
        /// only for user rows, so the Tag is a TSUser.
        /// </summary>
        private void b_remove_user_Click(object sender, EventArgs e)
        {
	        if (lv_users.SelectedItems.Count != 1)
	        {
		        return;
	        }

	        TSUser user = (TSUser)lv_users.SelectedItems[0].Tag;
	        int total = 0;
	        int ugID = (int)lv_users.SelectedItems[0].SubItems[IND_USER_COL_DEPARTMENT].Tag;

	        if (!String.IsNullOrEmpty(lv_users.SelectedItems[0].SubItems[IND_USER_COL_COUNT].Text))
	        {
		        total = Convert.ToInt32(lv_users.SelectedItems[0].SubItems[IND_USER_COL_COUNT].Text);
	        }

            AppLicense.SetUserAssignments(user.ID, ugID, 0);

	        SetUserInList(user, ugID, lv_users.SelectedItems[0], 0);

	        // In the own group the reset row already is one free slot, so 3 removed slots add only
	        // 2 new rows. For another department all slots return to its block.
	        if (ugID == 0 || ugID == SelecteUsersGroup.ID)
	        {
		        AddEmptyUserListItems(total - 1, ugID);
	        }
	        else
	        {
		        AddEmptyUserListItems(total, ugID);
	        }

	        UpdateNotAssignedLabel();

	        UpdateUsersListNumbers();

	        lv_users_SelectedIndexChanged(null, null);
        }

        private void b_apply_Click(object sender, EventArgs e)
        {
            Save();
        }

        /// <summary>
        /// The dialog closes only when Save succeeds; Cancel closes through its DialogResult
        /// without saving.
        /// </summary>
        private void b_ok_Click(object sender, EventArgs e)
        {
	        if (Save())
	        {
		        DialogResult = System.Windows.Forms.DialogResult.OK;
		        Close();
	        }
        }

        /// <summary>
        /// Reads the department row's used and total counts, opens LicenseForDepartmentDialog, then
        /// sets that department group's slot count to the chosen value. The local named free
        /// actually holds the total column. The dialog receives the total, the used count, and the
        /// free rows plus that total. Example: total 5, assigned 2, chosen 7 gives total 7 and free
        /// 5.
        /// </summary>
        private void b_edit_Click(object sender, EventArgs e)
        {
	        if (lv_departments.SelectedItems.Count != 1)
	        {
		        return;
	        }

	        ListViewItem item = lv_departments.SelectedItems[0];

	        TSUserGroup usersGroup = (TSUserGroup)item.Tag;

	        if (usersGroup == null)
	        {
		        return;
	        }

	        TSAccount dept = (TSAccount)DepartmentsHash[usersGroup.ID];

	        if (dept == null)
	        {
		        return;
	        }

	        int assigned = 0;
	        int free = 0;

	        if (!String.IsNullOrEmpty(item.SubItems[IND_DEPT_COL_USED].Text))
	        {
		        assigned = Convert.ToInt32(item.SubItems[IND_DEPT_COL_USED].Text);
	        }

	        if (!String.IsNullOrEmpty(item.SubItems[IND_DEPT_COL_TOTAL].Text))
	        {
		        free = Convert.ToInt32(item.SubItems[IND_DEPT_COL_TOTAL].Text);
	        }

	        LicenseForDepartmentDialog dlg = new LicenseForDepartmentDialog(dept, free, assigned, EmptyItemsList.Count+free);

	        if (dlg.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
	        {
		        License.AssignmentInformation[] assignsDept = null;


		        // When a department is selected, the slots are set against that department's users
		        // group as a second argument; otherwise the two-argument form is used.
		        if (SelectedAccount != null && SelectedAccount.ID != Account.ID)
		        {
			        TSUserGroup usersGroup1 = SelectedAccount.UserGroups.GetByType(TSUserGroup.GroupTypesEnum.Users);

			        if (usersGroup1 != null)
			        {
				        assignsDept = AppLicense.SetUserGroupAssignments(usersGroup.ID, usersGroup1.ID, dlg.Count);
			        }
		        }
		        else
		        {
			        assignsDept = AppLicense.
				        SetUserGroupAssignments(usersGroup.ID, dlg.Count);
		        }

		        int count = 0;

		        if (assignsDept != null)
		        {
			        count = assignsDept.Length;
		        }

		        item.SubItems[IND_DEPT_COL_TOTAL].Text = "" + count;

		        item.SubItems[IND_DEPT_COL_FREE].Text = "" + (count - assigned);

		        // Rebuilds the users list, because slots moved between the pool and the department
		        // change the free rows.
		        if (cb_accounts.SelectedIndex > -1)
		        {
			        FillLicenseData(((DepartmentComboItem)cb_accounts.SelectedItem).Department);
		        }
	        }
        }

        /// <summary>
        /// Only device-bound slots can be unbound. Current user unbinds this one assignment; All
        /// users drops every assignment on that device GUID.
        /// </summary>
        private void b_remove_license_Click(object sender, EventArgs e)
        {
	        if (SelectedUser == null)
	        {
		        return;
	        }

	        if (lv_computers.SelectedItems.Count != 1)
	        {
		        return;
	        }

	        License.AssignmentInformation assignInfo = (License.AssignmentInformation)lv_computers.SelectedItems[0].Tag;

	        if (assignInfo.DevGuid == Guid.Empty)
	        {
		        return;
	        }

	        if (rb_this_user.Checked)
	        {
		        assignInfo.RemoveFromDevice();
	        }
	        else
		        if (rb_all_users.Checked)
		        {
			        AppLicense.RemoveAllDeviceAssignments(assignInfo.DevGuid);
		        }

	        // Rebuilds the computers list so the statuses reflect the change.
	        lv_users_SelectedIndexChanged(null, null);
        }

        private void b_help_Click(object sender, EventArgs e)
        {
            if (AppGuid.CompareTo(MainForm.SynchronizerGuid) == 0)
            {
                OutShareHelp.ShowHelp(this, SynchronizerHelpFile);
            }
            else if (AppGuid.CompareTo(MainForm.WebAccessGuid) == 0)
            {
                OutShareHelp.ShowHelp(this, WebAccessHelpFile);
            }
        }

        /// <summary>
        /// Reuses the tab handler, which rebuilds both lists for the newly selected account.
        /// </summary>
        private void cb_accounts_SelectedIndexChanged(object sender, EventArgs e)
        {
	        SelectedAccount = null;

	        if (cb_accounts.SelectedIndex > -1)
	        {
		        SelectedAccount = ((DepartmentComboItem)cb_accounts.SelectedItem).Department;
	        }

            tabControl1_SelectedIndexChanged(sender, e);
        }

        /// <summary>
        /// Checked sets all three auto-assign flags and requires at least one default device.
        /// Unchecked clears them and disables the spinner at 0. Minimum is set before Value so 0 is
        /// accepted.
        /// </summary>
        private void chb_auto_add_license_CheckedChanged(object sender, EventArgs e)
        {
	        if (chb_auto_add_license.Checked)
	        {
		        AppLicense.AutoAssign |= (int)License.AutoAssignEnum.Email |
			        (int)License.AutoAssignEnum.Domain | (int)License.AutoAssignEnum.SecurityLayer;

                nud_default_device_number.Minimum = 1;
                nud_default_device_number.Value = Math.Max(nud_default_device_number.Value, 1);
                nud_default_device_number.Enabled = true;
	        }
            else
	        {
		        AppLicense.AutoAssign &= ~((int)License.AutoAssignEnum.Email |
			        (int)License.AutoAssignEnum.Domain | (int)License.AutoAssignEnum.SecurityLayer);

                nud_default_device_number.Minimum = 0;
                nud_default_device_number.Value = 0;
                nud_default_device_number.Enabled = false;
	        }
        }

        private void lv_users_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lv_users.SelectedItems.Count != 1)
            {
                SetSelectedUser(null, 0);
            }
            else
            {
                // Passes the row's Tag (a user or null) and the group ID stored on the department
                // cell.
                SetSelectedUser((TSUser)lv_users.SelectedItems[0].Tag, (int)lv_users.SelectedItems[0].SubItems[IND_USER_COL_DEPARTMENT].Tag);
            }
        }

        private void lv_departments_SelectedIndexChanged(object sender, EventArgs e)
        {
	        if (lv_departments.SelectedItems.Count != 1)
	        {
		        b_edit.Enabled = false;
	        }
	        else
	        {
		        b_edit.Enabled = true;
	        }
        }

        private void lv_departments_DoubleClick(object sender, EventArgs e)
        {
            b_edit_Click(sender, e);
        }

        /// <summary>
        /// Asks SetUserAssignments for the spinner's count, which may grant fewer, then balances
        /// free rows by the difference. Going from 2 to 4 removes 2 empty rows; going from 4 to 1
        /// adds 3. Nothing is added when the count drops to 0 in the selected account's own group,
        /// since SetUserInList already turns that row into an empty slot.
        /// </summary>
        private void nud_computers_with_synchronizer_ValueChanged(object sender, EventArgs e)
        {
	        if (!compNeedReact)
	        {
		        return;
	        }

	        if (lv_users.SelectedItems.Count != 1)
	        {
		        return;
	        }

	        TSUser user = (TSUser)lv_users.SelectedItems[0].Tag;

	        // Acts only when the spinner differs from the rows now shown.
	        if (lv_computers.Items.Count != nud_computers_with_synchronizer.Value)
	        {
		        int oldCompNum = lv_computers.Items.Count;
		        int ugID = (int)lv_users.SelectedItems[0].SubItems[IND_USER_COL_DEPARTMENT].Tag;

		        License.AssignmentInformation[] assignments = null;

		        if (ugID == 0)
		        {
			        assignments = AppLicense.SetUserAssignments(user.ID, ugID, (int)nud_computers_with_synchronizer.Value);
		        }
		        else
		        {
			        assignments = AppLicense.SetUserAssignments(user.ID, ugID, (int)nud_computers_with_synchronizer.Value);
		        }

		        int newCompNum = (assignments != null ? assignments.Length : 0);

		        SetUserInList(user, ugID, lv_users.SelectedItems[0], newCompNum);

		        if (newCompNum > oldCompNum)
		        {
			        RemoveEmptyUserListItems(newCompNum - oldCompNum, ugID);
		        }
		        else
			        if (newCompNum < oldCompNum)
                {
                    if (newCompNum != 0 || (ugID != 0 && ugID != SelecteUsersGroup.ID))
				        {
					        AddEmptyUserListItems(oldCompNum - newCompNum, ugID);
				        }
		        }

		        UpdateNotAssignedLabel();

		        UpdateUsersListNumbers();

		        lv_users_SelectedIndexChanged(null, null);
	        }
        }

        /// <summary>
        /// Writes straight into the license; this also runs when FillLicenseData or the checkbox
        /// handler sets the spinner.
        /// </summary>
        private void nud_default_device_number_ValueChanged(object sender, EventArgs e)
        {
            AppLicense.DefaultDeviceCount = (int)nud_default_device_number.Value;
        }

        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cb_accounts.SelectedIndex > -1)
            {
                FillLicenseData(((DepartmentComboItem)cb_accounts.SelectedItem).Department);
                FillDepartmentsList(((DepartmentComboItem)cb_accounts.SelectedItem).Department);
            }
        }

        /// <summary>
        /// User 12 in group 0 gives the key "12_0".
        /// </summary>
        private string _genUserInGroupID(int userID, int userGroupID)
        {
	        return userID+"_"+userGroupID;
        }

        private void EnableApply(bool flag)
        {
	        b_apply.Enabled = flag;
        }

        /// <summary>
        /// Shared by all three lists; only the users list has its No. column rewritten after
        /// sorting.
        /// </summary>
        private void lv_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            ListViewItemComparer.ColumnClickSort(sender, e);
            if (sender == lv_users)
            {
                UpdateUsersListNumbers();
            }
        }

        private void lv_computers_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lv_computers.SelectedItems.Count != 1)
            {
                b_remove_license.Enabled = false;
            }
            else
            {
                b_remove_license.Enabled = true;
            }
        }

        #region Windows Form Designer generated code

        private IContainer components = null;

        /// <summary>
        /// Disposes the designer component container along with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. Each list has a first column of zero width shown last, so the item text
        /// stays hidden and the visible columns line up with the subitem index constants.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(OutShareLicenseAssignmentDialog));
            this.label1 = new Label();
            this.label2 = new Label();
            this.tb_total = new TextBox();
            this.cb_accounts = new ComboBox();
            this.label3 = new Label();
            this.l_not_assigned_licenses = new Label();
            this.tabControl1 = new TabControl();
            this.tp_users = new TabPage();
            this.p_mainUsers = new Panel();
            this.p_users = new Panel();
            this.lv_users = new ListView();
            this.columnHeader1 = new ColumnHeader();
            this.ch_Nr1 = new ColumnHeader();
            this.ch_user_name = new ColumnHeader();
            this.ch_email = new ColumnHeader();
            this.ch_department = new ColumnHeader();
            this.ch_lic_nr = new ColumnHeader();
            this.b_remove_user = new Button();
            this.b_assign = new Button();
            this.p_devices = new Panel();
            this.lv_computers = new ListView();
            this.columnHeader2 = new ColumnHeader();
            this.ch_nr3 = new ColumnHeader();
            this.ch_status = new ColumnHeader();
            this.ch_last_accessed = new ColumnHeader();
            this.nud_computers_with_synchronizer = new NumericUpDown();
            this.rb_this_user = new RadioButton();
            this.l_computers_with_synchronizer = new Label();
            this.rb_all_users = new RadioButton();
            this.label4 = new Label();
            this.b_remove_license = new Button();
            this.gb_newUsersPolicy = new GroupBox();
            this.nud_default_device_number = new NumericUpDown();
            this.l_defaultDeviceNumber = new Label();
            this.chb_auto_add_license = new CheckBox();
            this.tp_departments = new TabPage();
            this.b_edit = new Button();
            this.lv_departments = new ListView();
            this.ch_department2 = new ColumnHeader();
            this.ch_total_licenses = new ColumnHeader();
            this.ch_assigned = new ColumnHeader();
            this.ch_free = new ColumnHeader();
            this.b_help = new Button();
            this.b_cancel = new Button();
            this.b_ok = new Button();
            this.b_apply = new Button();
            this.tabControl1.SuspendLayout();
            this.tp_users.SuspendLayout();
            this.p_mainUsers.SuspendLayout();
            this.p_users.SuspendLayout();
            this.p_devices.SuspendLayout();
            ((ISupportInitialize)(this.nud_computers_with_synchronizer)).BeginInit();
            this.gb_newUsersPolicy.SuspendLayout();
            ((ISupportInitialize)(this.nud_default_device_number)).BeginInit();
            this.tp_departments.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(4, 7);
            this.label1.Name = "label1";
            this.label1.Size = new Size(385, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Specify braveBex OutShare  license assignment settings for users and departments";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(4, 29);
            this.label2.Name = "label2";
            this.label2.Size = new Size(34, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "Total:";
            // 
            // tb_total
            // 
            this.tb_total.Location = new Point(41, 25);
            this.tb_total.Name = "tb_total";
            this.tb_total.ReadOnly = true;
            this.tb_total.Size = new Size(69, 20);
            this.tb_total.TabIndex = 2;
            // 
            // cb_accounts
            // 
            this.cb_accounts.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cb_accounts.FormattingEnabled = true;
            this.cb_accounts.Location = new Point(182, 25);
            this.cb_accounts.Name = "cb_accounts";
            this.cb_accounts.Size = new Size(215, 21);
            this.cb_accounts.TabIndex = 3;
            this.cb_accounts.SelectedIndexChanged += new EventHandler(this.cb_accounts_SelectedIndexChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(116, 29);
            this.label3.Name = "label3";
            this.label3.Size = new Size(60, 13);
            this.label3.TabIndex = 4;
            this.label3.Text = "licenses for";
            // 
            // l_not_assigned_licenses
            // 
            this.l_not_assigned_licenses.AutoSize = true;
            this.l_not_assigned_licenses.Location = new Point(4, 50);
            this.l_not_assigned_licenses.Name = "l_not_assigned_licenses";
            this.l_not_assigned_licenses.Size = new Size(261, 13);
            this.l_not_assigned_licenses.TabIndex = 5;
            this.l_not_assigned_licenses.Text = "Free OutShare Synchronizer licenses: {0} user/device";
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.tabControl1.Controls.Add(this.tp_users);
            this.tabControl1.Controls.Add(this.tp_departments);
            this.tabControl1.Location = new Point(3, 70);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new Size(489, 426);
            this.tabControl1.TabIndex = 6;
            this.tabControl1.SelectedIndexChanged += new EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // tp_users
            // 
            this.tp_users.Controls.Add(this.p_mainUsers);
            this.tp_users.Controls.Add(this.gb_newUsersPolicy);
            this.tp_users.Location = new Point(4, 22);
            this.tp_users.Name = "tp_users";
            this.tp_users.Padding = new Padding(3);
            this.tp_users.Size = new Size(481, 400);
            this.tp_users.TabIndex = 0;
            this.tp_users.Text = "Users";
            this.tp_users.UseVisualStyleBackColor = true;
            // 
            // p_mainUsers
            // 
            this.p_mainUsers.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.p_mainUsers.Controls.Add(this.p_users);
            this.p_mainUsers.Controls.Add(this.p_devices);
            this.p_mainUsers.Location = new Point(3, 6);
            this.p_mainUsers.Name = "p_mainUsers";
            this.p_mainUsers.Size = new Size(475, 317);
            this.p_mainUsers.TabIndex = 13;
            // 
            // p_users
            // 
            this.p_users.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.p_users.Controls.Add(this.lv_users);
            this.p_users.Controls.Add(this.b_remove_user);
            this.p_users.Controls.Add(this.b_assign);
            this.p_users.Location = new Point(0, 0);
            this.p_users.Name = "p_users";
            this.p_users.Size = new Size(475, 143);
            this.p_users.TabIndex = 12;
            // 
            // lv_users
            // 
            this.lv_users.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lv_users.Columns.AddRange(new ColumnHeader[] {
            this.columnHeader1,
            this.ch_Nr1,
            this.ch_user_name,
            this.ch_email,
            this.ch_department,
            this.ch_lic_nr});
            this.lv_users.FullRowSelect = true;
            this.lv_users.HideSelection = false;
            this.lv_users.Location = new Point(0, 0);
            this.lv_users.MultiSelect = false;
            this.lv_users.Name = "lv_users";
            this.lv_users.Size = new Size(475, 113);
            this.lv_users.TabIndex = 0;
            this.lv_users.UseCompatibleStateImageBehavior = false;
            this.lv_users.View = View.Details;
            this.lv_users.SelectedIndexChanged += new EventHandler(this.lv_users_SelectedIndexChanged);
            this.lv_users.ColumnClick += new ColumnClickEventHandler(this.lv_ColumnClick);
            // 
            // columnHeader1
            // 
            this.columnHeader1.DisplayIndex = 5;
            this.columnHeader1.Width = 0;
            // 
            // ch_Nr1
            // 
            this.ch_Nr1.DisplayIndex = 0;
            this.ch_Nr1.Text = "No.";
            this.ch_Nr1.TextAlign = HorizontalAlignment.Right;
            this.ch_Nr1.Width = 35;
            // 
            // ch_user_name
            // 
            this.ch_user_name.DisplayIndex = 1;
            this.ch_user_name.Text = "Full Name";
            this.ch_user_name.Width = 100;
            // 
            // ch_email
            // 
            this.ch_email.DisplayIndex = 2;
            this.ch_email.Text = "E-mail Address";
            this.ch_email.Width = 149;
            // 
            // ch_department
            // 
            this.ch_department.DisplayIndex = 3;
            this.ch_department.Text = "Department";
            this.ch_department.Width = 85;
            // 
            // ch_lic_nr
            // 
            this.ch_lic_nr.DisplayIndex = 4;
            this.ch_lic_nr.Text = "License qnt.";
            this.ch_lic_nr.TextAlign = HorizontalAlignment.Right;
            this.ch_lic_nr.Width = 77;
            // 
            // b_remove_user
            // 
            this.b_remove_user.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.b_remove_user.Location = new Point(400, 119);
            this.b_remove_user.Name = "b_remove_user";
            this.b_remove_user.Size = new Size(75, 23);
            this.b_remove_user.TabIndex = 1;
            this.b_remove_user.Text = "Remove";
            this.b_remove_user.UseVisualStyleBackColor = true;
            this.b_remove_user.Click += new EventHandler(this.b_remove_user_Click);
            // 
            // b_assign
            // 
            this.b_assign.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.b_assign.Location = new Point(318, 119);
            this.b_assign.Name = "b_assign";
            this.b_assign.Size = new Size(75, 23);
            this.b_assign.TabIndex = 2;
            this.b_assign.Text = "Assign";
            this.b_assign.UseVisualStyleBackColor = true;
            this.b_assign.Click += new EventHandler(this.b_assign_Click);
            // 
            // p_devices
            // 
            this.p_devices.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.p_devices.Controls.Add(this.lv_computers);
            this.p_devices.Controls.Add(this.nud_computers_with_synchronizer);
            this.p_devices.Controls.Add(this.rb_this_user);
            this.p_devices.Controls.Add(this.l_computers_with_synchronizer);
            this.p_devices.Controls.Add(this.rb_all_users);
            this.p_devices.Controls.Add(this.label4);
            this.p_devices.Controls.Add(this.b_remove_license);
            this.p_devices.Location = new Point(0, 149);
            this.p_devices.Name = "p_devices";
            this.p_devices.Size = new Size(475, 167);
            this.p_devices.TabIndex = 11;
            // 
            // lv_computers
            // 
            this.lv_computers.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lv_computers.Columns.AddRange(new ColumnHeader[] {
            this.columnHeader2,
            this.ch_nr3,
            this.ch_status,
            this.ch_last_accessed});
            this.lv_computers.FullRowSelect = true;
            this.lv_computers.HideSelection = false;
            this.lv_computers.Location = new Point(0, 30);
            this.lv_computers.Name = "lv_computers";
            this.lv_computers.Size = new Size(474, 95);
            this.lv_computers.TabIndex = 5;
            this.lv_computers.UseCompatibleStateImageBehavior = false;
            this.lv_computers.View = View.Details;
            this.lv_computers.SelectedIndexChanged += new EventHandler(this.lv_computers_SelectedIndexChanged);
            this.lv_computers.ColumnClick += new ColumnClickEventHandler(this.lv_ColumnClick);
            // 
            // columnHeader2
            // 
            this.columnHeader2.DisplayIndex = 3;
            this.columnHeader2.Width = 0;
            // 
            // ch_nr3
            // 
            this.ch_nr3.DisplayIndex = 0;
            this.ch_nr3.Text = "No.";
            this.ch_nr3.TextAlign = HorizontalAlignment.Right;
            this.ch_nr3.Width = 35;
            // 
            // ch_status
            // 
            this.ch_status.DisplayIndex = 1;
            this.ch_status.Text = "Status";
            this.ch_status.Width = 187;
            // 
            // ch_last_accessed
            // 
            this.ch_last_accessed.DisplayIndex = 2;
            this.ch_last_accessed.Text = "Last Accessed";
            this.ch_last_accessed.Width = 219;
            // 
            // nud_computers_with_synchronizer
            // 
            this.nud_computers_with_synchronizer.Location = new Point(408, 6);
            this.nud_computers_with_synchronizer.Name = "nud_computers_with_synchronizer";
            this.nud_computers_with_synchronizer.Size = new Size(64, 20);
            this.nud_computers_with_synchronizer.TabIndex = 3;
            this.nud_computers_with_synchronizer.ValueChanged += new EventHandler(this.nud_computers_with_synchronizer_ValueChanged);
            // 
            // rb_this_user
            // 
            this.rb_this_user.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.rb_this_user.AutoSize = true;
            this.rb_this_user.Checked = true;
            this.rb_this_user.Location = new Point(147, 144);
            this.rb_this_user.Name = "rb_this_user";
            this.rb_this_user.Size = new Size(82, 17);
            this.rb_this_user.TabIndex = 9;
            this.rb_this_user.TabStop = true;
            this.rb_this_user.Text = "Current user";
            this.rb_this_user.UseVisualStyleBackColor = true;
            // 
            // l_computers_with_synchronizer
            // 
            this.l_computers_with_synchronizer.AutoSize = true;
            this.l_computers_with_synchronizer.Location = new Point(6, 10);
            this.l_computers_with_synchronizer.Name = "l_computers_with_synchronizer";
            this.l_computers_with_synchronizer.Size = new Size(253, 13);
            this.l_computers_with_synchronizer.TabIndex = 4;
            this.l_computers_with_synchronizer.Text = "Devices of {0} with OutShare Synchronizer installed:";
            // 
            // rb_all_users
            // 
            this.rb_all_users.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.rb_all_users.AutoSize = true;
            this.rb_all_users.Location = new Point(263, 146);
            this.rb_all_users.Name = "rb_all_users";
            this.rb_all_users.Size = new Size(64, 17);
            this.rb_all_users.TabIndex = 8;
            this.rb_all_users.TabStop = true;
            this.rb_all_users.Text = "All users";
            this.rb_all_users.UseVisualStyleBackColor = true;
            // 
            // label4
            // 
            this.label4.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.label4.AutoSize = true;
            this.label4.Location = new Point(7, 130);
            this.label4.Name = "label4";
            this.label4.Size = new Size(217, 13);
            this.label4.TabIndex = 6;
            this.label4.Text = "Remove licenses assigned to this device for:";
            // 
            // b_remove_license
            // 
            this.b_remove_license.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.b_remove_license.Location = new Point(400, 144);
            this.b_remove_license.Name = "b_remove_license";
            this.b_remove_license.Size = new Size(75, 23);
            this.b_remove_license.TabIndex = 7;
            this.b_remove_license.Text = "Remove";
            this.b_remove_license.UseVisualStyleBackColor = true;
            this.b_remove_license.Click += new EventHandler(this.b_remove_license_Click);
            // 
            // gb_newUsersPolicy
            // 
            this.gb_newUsersPolicy.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.gb_newUsersPolicy.Controls.Add(this.nud_default_device_number);
            this.gb_newUsersPolicy.Controls.Add(this.l_defaultDeviceNumber);
            this.gb_newUsersPolicy.Controls.Add(this.chb_auto_add_license);
            this.gb_newUsersPolicy.Location = new Point(3, 328);
            this.gb_newUsersPolicy.Name = "gb_newUsersPolicy";
            this.gb_newUsersPolicy.Size = new Size(474, 68);
            this.gb_newUsersPolicy.TabIndex = 10;
            this.gb_newUsersPolicy.TabStop = false;
            this.gb_newUsersPolicy.Text = "Rules for assigning licenses to new users";
            // 
            // nud_default_device_number
            // 
            this.nud_default_device_number.Location = new Point(209, 42);
            this.nud_default_device_number.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nud_default_device_number.Name = "nud_default_device_number";
            this.nud_default_device_number.Size = new Size(60, 20);
            this.nud_default_device_number.TabIndex = 11;
            this.nud_default_device_number.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nud_default_device_number.ValueChanged += new EventHandler(this.nud_default_device_number_ValueChanged);
            // 
            // l_defaultDeviceNumber
            // 
            this.l_defaultDeviceNumber.AutoSize = true;
            this.l_defaultDeviceNumber.Location = new Point(9, 44);
            this.l_defaultDeviceNumber.Name = "l_defaultDeviceNumber";
            this.l_defaultDeviceNumber.Size = new Size(180, 13);
            this.l_defaultDeviceNumber.TabIndex = 1;
            this.l_defaultDeviceNumber.Text = "Default number of new user devices:";
            // 
            // chb_auto_add_license
            // 
            this.chb_auto_add_license.AutoSize = true;
            this.chb_auto_add_license.Location = new Point(12, 22);
            this.chb_auto_add_license.Name = "chb_auto_add_license";
            this.chb_auto_add_license.Size = new Size(274, 17);
            this.chb_auto_add_license.TabIndex = 0;
            this.chb_auto_add_license.Text = "Automatically assign licenses to newly created users ";
            this.chb_auto_add_license.UseVisualStyleBackColor = true;
            this.chb_auto_add_license.CheckedChanged += new EventHandler(this.chb_auto_add_license_CheckedChanged);
            // 
            // tp_departments
            // 
            this.tp_departments.Controls.Add(this.b_edit);
            this.tp_departments.Controls.Add(this.lv_departments);
            this.tp_departments.Location = new Point(4, 22);
            this.tp_departments.Name = "tp_departments";
            this.tp_departments.Padding = new Padding(3);
            this.tp_departments.Size = new Size(481, 400);
            this.tp_departments.TabIndex = 1;
            this.tp_departments.Text = "Departments";
            this.tp_departments.UseVisualStyleBackColor = true;
            // 
            // b_edit
            // 
            this.b_edit.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.b_edit.Location = new Point(403, 371);
            this.b_edit.Name = "b_edit";
            this.b_edit.Size = new Size(75, 23);
            this.b_edit.TabIndex = 1;
            this.b_edit.Text = "Edit…";
            this.b_edit.UseVisualStyleBackColor = true;
            this.b_edit.Click += new EventHandler(this.b_edit_Click);
            // 
            // lv_departments
            // 
            this.lv_departments.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lv_departments.Columns.AddRange(new ColumnHeader[] {
            this.ch_department2,
            this.ch_total_licenses,
            this.ch_assigned,
            this.ch_free});
            this.lv_departments.FullRowSelect = true;
            this.lv_departments.HideSelection = false;
            this.lv_departments.Location = new Point(0, 0);
            this.lv_departments.Name = "lv_departments";
            this.lv_departments.Size = new Size(478, 365);
            this.lv_departments.TabIndex = 0;
            this.lv_departments.UseCompatibleStateImageBehavior = false;
            this.lv_departments.View = View.Details;
            this.lv_departments.DoubleClick += new EventHandler(this.lv_departments_DoubleClick);
            this.lv_departments.SelectedIndexChanged += new EventHandler(this.lv_departments_SelectedIndexChanged);
            this.lv_departments.ColumnClick += new ColumnClickEventHandler(this.lv_ColumnClick);
            // 
            // ch_department2
            // 
            this.ch_department2.Text = "Department";
            this.ch_department2.Width = 101;
            // 
            // ch_total_licenses
            // 
            this.ch_total_licenses.Text = "Total Licenses";
            this.ch_total_licenses.TextAlign = HorizontalAlignment.Right;
            this.ch_total_licenses.Width = 123;
            // 
            // ch_assigned
            // 
            this.ch_assigned.Text = "Assigned";
            this.ch_assigned.TextAlign = HorizontalAlignment.Right;
            this.ch_assigned.Width = 122;
            // 
            // ch_free
            // 
            this.ch_free.Text = "Free";
            this.ch_free.TextAlign = HorizontalAlignment.Right;
            this.ch_free.Width = 107;
            // 
            // b_help
            // 
            this.b_help.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.b_help.Location = new Point(9, 500);
            this.b_help.Name = "b_help";
            this.b_help.Size = new Size(75, 23);
            this.b_help.TabIndex = 7;
            this.b_help.Text = "Help";
            this.b_help.UseVisualStyleBackColor = true;
            this.b_help.Click += new EventHandler(this.b_help_Click);
            // 
            // b_cancel
            // 
            this.b_cancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.b_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.b_cancel.Location = new Point(410, 500);
            this.b_cancel.Name = "b_cancel";
            this.b_cancel.Size = new Size(75, 23);
            this.b_cancel.TabIndex = 8;
            this.b_cancel.Text = "Cancel";
            this.b_cancel.UseVisualStyleBackColor = true;
            // 
            // b_ok
            // 
            this.b_ok.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.b_ok.Location = new Point(329, 500);
            this.b_ok.Name = "b_ok";
            this.b_ok.Size = new Size(75, 23);
            this.b_ok.TabIndex = 9;
            this.b_ok.Text = "OK";
            this.b_ok.UseVisualStyleBackColor = true;
            this.b_ok.Click += new EventHandler(this.b_ok_Click);
            // 
            // b_apply
            // 
            this.b_apply.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.b_apply.Location = new Point(248, 500);
            this.b_apply.Name = "b_apply";
            this.b_apply.Size = new Size(75, 23);
            this.b_apply.TabIndex = 10;
            this.b_apply.Text = "Apply";
            this.b_apply.UseVisualStyleBackColor = true;
            this.b_apply.Click += new EventHandler(this.b_apply_Click);
            // 
            // OutShareLicenseAssignmentDialog
            // 
            this.AcceptButton = this.b_ok;
            this.AutoScaleMode = AutoScaleMode.None;
            this.CancelButton = this.b_cancel;
            this.ClientSize = new Size(495, 526);
            this.Controls.Add(this.b_apply);
            this.Controls.Add(this.b_ok);
            this.Controls.Add(this.b_cancel);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.l_not_assigned_licenses);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.cb_accounts);
            this.Controls.Add(this.tb_total);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.b_help);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OutShareLicenseAssignmentDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "OutShare License Assignment";
            this.tabControl1.ResumeLayout(false);
            this.tp_users.ResumeLayout(false);
            this.p_mainUsers.ResumeLayout(false);
            this.p_users.ResumeLayout(false);
            this.p_devices.ResumeLayout(false);
            this.p_devices.PerformLayout();
            ((ISupportInitialize)(this.nud_computers_with_synchronizer)).EndInit();
            this.gb_newUsersPolicy.ResumeLayout(false);
            this.gb_newUsersPolicy.PerformLayout();
            ((ISupportInitialize)(this.nud_default_device_number)).EndInit();
            this.tp_departments.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private Label label1;
        private Label label2;
        private TextBox tb_total;
        private ComboBox cb_accounts;
        private Label label3;
        private Label l_not_assigned_licenses;
        private TabControl tabControl1;
        private TabPage tp_users;
        private TabPage tp_departments;
        private ListView lv_users;
        private ColumnHeader ch_Nr1;
        private ColumnHeader ch_user_name;
        private ColumnHeader ch_email;
        private ColumnHeader ch_lic_nr;
        private Button b_assign;
        private Button b_remove_user;
        private Label l_computers_with_synchronizer;
        private NumericUpDown nud_computers_with_synchronizer;
        private ListView lv_computers;
        private ColumnHeader ch_status;
        private ColumnHeader ch_last_accessed;
        private Label label4;
        private Button b_remove_license;
        private RadioButton rb_this_user;
        private RadioButton rb_all_users;
        private GroupBox gb_newUsersPolicy;
        private CheckBox chb_auto_add_license;
        private NumericUpDown nud_default_device_number;
        private Label l_defaultDeviceNumber;
        private Button b_help;
        private Button b_cancel;
        private Button b_ok;
        private Button b_apply;
        private ListView lv_departments;
        private ColumnHeader ch_department2;
        private ColumnHeader ch_total_licenses;
        private ColumnHeader ch_assigned;
        private ColumnHeader ch_free;
        private Button b_edit;
        private Panel p_devices;
        private Panel p_users;
        private Panel p_mainUsers;
        private ColumnHeader ch_department;
        private ColumnHeader ch_nr3;
        /// <summary>
        /// Zero-width columns that hold each list item's own text.
        /// </summary>
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;

        #endregion
    }
}
