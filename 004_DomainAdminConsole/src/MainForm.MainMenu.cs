/*
 * Backs the admin console's main menu. Helpers show user groups and users in the list views and
 * rename a selected server object, taking a server lock around the change where the type has one.
 * License labels and buttons are filled for two licenses: the one held in SynchronizerLicense and
 * the one in WebAccessLicense. SetMainMenu packs menu and toolbar visibility into three bit masks,
 * based on the object selected in tv_main and on whether TSSession.CurrentSession is live. The
 * click handlers open dialogs against the selected object or the root Account, then redraw by
 * calling tv_main_AfterSelect(null, null). Some handlers send a ConnectionException to ReConnect;
 * all other failures are only reported.
 */
using System;
using System.Windows.Forms;
using TeamServer.Client.SDK;
using TeamServer.Interfaces;
using DomainAdminConsole.Dialogs;
using DomainAdminShared.Dialogs;
using TeamServer.Client.OutlookItems;
using TalleLix.User;
using TeamServer.Server.Licenses;

namespace DomainAdminConsole
{
    public partial class MainForm : Form, IReconnect
    {
        #region PomocneMetody

        /// <summary>
        /// Adds a row named after the group, then fills its tag and description through
        /// UpdateUserGroupInDepartmentsList. Returns null if adding throws, so callers must check
        /// for null.
        /// </summary>
        private ListViewItem AddUserGroupToDepartmentsList(TSUserGroup ug, TSAccount parent)
        {
            try
            {
                // ListViewItemCollection.Add returns the item it was given, so lvi is the row now
                // in lv_departments.
                ListViewItem lvi = lv_departments.Items.Add(new ListViewItem(ug.Name));

                lvi.ImageKey = ico_userGroup;

                this.UpdateUserGroupInDepartmentsList(lvi, ug, parent);

                return lvi;
            }
            catch (Exception ex)
            {
                WriteError("", "", ex);
            }

            return null;
        }

        /// <summary>
        /// Rewrites an existing row in place, so it serves both for new rows and for rows whose
        /// group or parent changed. The Tag is set to the TSUserGroup so later handlers can read
        /// the group back from the row.
        /// </summary>
        private void UpdateUserGroupInDepartmentsList(ListViewItem lvi, TSUserGroup ug, TSAccount parent)
        {
            try
            {
                lvi.Tag = ug;
                // Clearing first drops the old description column, so the Add below leaves exactly
                // a name column and one description column.
                lvi.SubItems.Clear();

                lvi.SubItems[0].Text = ug.Name;
                // Example: a group of type Users whose parent is a department account named Sales
                // gives "User group of type Users of department Sales". Any parent whose
                // AccountType is not Domain is called a department.
                lvi.SubItems.Add(string.Format(
                    "User group of type {0} of {1} {2}",
                    ug.Type, (parent.AccountType == TSAccount.AccountTypeEnum.Domain) ? "domain" : "department", parent.Name));

                // The column-click handler is reused here with null event arguments, so it must
                // keep accepting a null argument.
                lv_ColumnClick(lvi.ListView, null);
            }
            catch (Exception ex)
            {
                WriteError("", "", ex);
            }
        }

        /// <summary>
        /// Expects the row's Tag to hold a TSUser and the row to have at least five columns, filled
        /// in this order: full name, login, e-mail, occupation, state. A Tag of another type, or
        /// fewer columns, throws; that is caught and reported. A null Tag only sets the text to "no
        /// user".
        /// </summary>
        private void UserLV_Update(ListViewItem lvi)
        {
            if (lvi == null) return;

            try
            {
                TSUser u = (TSUser)lvi.Tag;
                if (u == null)
                {
                    lvi.Text = "no user";
                    return;
                }

                lvi.SubItems[0].Text = u.FullName;
                lvi.SubItems[1].Text = u.Login;
                lvi.SubItems[2].Text = u.EMail;
                lvi.SubItems[3].Text = u.Occupation;
                lvi.SubItems[4].Text = (u.Disabled) ? "Disabled" : "Enabled";
                // The icon follows the same Disabled flag as the text in the fifth column, so the
                // two always agree.
                lvi.ImageKey = (u.Disabled) ? ico_user_disabled : ico_user_enabled;

                lv_ColumnClick(lvi.ListView, null);
            }
            catch (Exception ex) { WriteError("", "", ex); }
        }

        /// <summary>
        /// Dispatches on the runtime type of the selected object; other types are ignored without a
        /// message. A null object or an empty name returns at once. Folders get their Name set with
        /// no lock and no Save call. Items, accounts and user groups follow one pattern: lock,
        /// change, save, and then unlock in a finally block.
        /// </summary>
        private void DataObject_Rename(object dataObject, string newName)
        {
            if (dataObject == null)
                return;

            if (string.IsNullOrEmpty(newName))
                return;

            if (dataObject is TSFolder)
            {
                TSFolder folder = (TSFolder)dataObject;

                try
                {
                    folder.Name = newName;
                }
                catch (Exception ex)
                {
                    WriteError("DataObject_Rename", "Could not rename the folder.", ex);
                }
            }
            else if (dataObject is TSItemHeader)
            {
                TSItemHeader ih = (TSItemHeader)dataObject;
                OlItem olItem;
                bool locked;
                // Reading the item from the server (the cast assumes every item header in this
                // console wraps an OlItem) and locking it throw for an item gone from the server;
                // that is reported as a failed rename.
                try
                {
                    olItem = (OlItem)ih.Item;
                    // Lock(true) returns false when the lock is not granted; that case is handled
                    // after the try block.
                    locked = olItem.Lock(true);
                }
                catch (Exception ex)
                {
                    WriteError("DataObject_Rename", "Could not rename the item.", ex);
                    return;
                }

                // The change is made only while the lock is held.
                if (locked)
                {
                    try
                    {
                        olItem.Subject = newName;
                        olItem.Save();
                    }
                    catch (Exception ex)
                    {
                        WriteError("DataObject_Rename", "Could not rename the item.", ex);
                    }
                    finally
                    {
                        // Runs whether Save succeeds or throws, so a failed rename still releases
                        // the lock.
                        olItem.Lock(false);
                    }
                }
                else
                {
                    // Uses the one-argument static WriteError overload and includes the item ID in
                    // the message.
                    MainForm.WriteError(string.Format("Could not lock item (ID: {0}) for saving.", olItem.ItemID));
                    return;
                }
            }
            else if (dataObject is TSAccount)
            {
                TSAccount ts = (TSAccount)dataObject;
                // Same lock, change, save, unlock pattern as for items, applied to a department or
                // domain account.
                if (ts.Lock(true))
                {
                    try
                    {
                        ts.Name = newName;
                        ts.Save();
                    }
                    catch (Exception ex)
                    {
                        WriteError("DataObject_Rename", "Could not rename the department.", ex);
                    }
                    finally
                    {
                        // Releases the account lock even if Save threw.
                        ts.Lock(false);
                    }
                }
                else
                {
                    MainForm.WriteError(string.Format("Could not lock account/department (ID: {0}) for saving.", ts.ID));
                    return;
                }
            }
            else if (dataObject is TSUserGroup)
            {
                TSUserGroup ug = (TSUserGroup)dataObject;
                // Same pattern again; the user group's lock is released in the finally block
                // below.
                if (ug.Lock(true))
                {
                    try
                    {
                        ug.Name = newName;
                        ug.Save();
                    }
                    catch (Exception ex)
                    {
                        WriteError("DataObject_Rename", "Could not rename the user group.", ex);
                    }
                    finally
                    {
                        ug.Lock(false);
                    }
                }
                else
                {
                    MainForm.WriteError(string.Format("Could not lock user group (ID: {0}) for saving.", ug.ID));
                }
            }
        }

        #endregion

        #region Licencie

        /// <summary>
        /// Blanks both label sets first, so nothing stale is left when the console is offline, a
        /// license is null or something throws. When online, both reactivate buttons are enabled. A
        /// trial license disables its assign button and labels reactivate "Activate..."; any other
        /// mode enables assign and uses "Reactivate...". When a license is null, its assign button
        /// keeps whatever Enabled state it had before.
        /// </summary>
        private void fillLicenses()
        {
            SetLicenseData(null, l_os_licCount, l_os_licSizeLimit, l_os_licExpiration);
            SetLicenseData(null, l_wa_licCount, l_wa_licSizeLimit, l_wa_licExpiration);
            try
            {
                // Offline, all four license buttons are disabled and the labels stay blank from
                // the lines above.
                if (IsOnline())
                {
                    b_os_reactivate.Enabled = true;
                    b_wa_reactivate.Enabled = true;

                    CAppLicense osLic = SynchronizerLicense;
                    if (osLic != null)
                    {
                        SetLicenseData(osLic, l_os_licCount, l_os_licSizeLimit, l_os_licExpiration);

                        // Only TrialMode blocks assigning licenses; every other mode, including
                        // unknown ones, enables the assign button.
                        if (osLic.ModeType == CAppLicense.LicenseModeTypeEnum.TrialMode)
                        {
                            b_os_assign.Enabled = false;
                            b_os_reactivate.Text = "Activate...";
                        }
                        else
                        {
                            b_os_assign.Enabled = true;
                            b_os_reactivate.Text = "Reactivate...";
                        }
                    }
                    else
                    {
                        SetLicenseData(null, l_os_licCount, l_os_licSizeLimit, l_os_licExpiration);
                    }

                    CAppLicense waLic = WebAccessLicense;
                    if (waLic != null)
                    {
                        SetLicenseData(waLic, l_wa_licCount, l_wa_licSizeLimit, l_wa_licExpiration);

                        if (waLic.ModeType == CAppLicense.LicenseModeTypeEnum.TrialMode)
                        {
                            b_wa_assign.Enabled = false;
                            b_wa_reactivate.Text = "Activate...";
                        }
                        else
                        {
                            b_wa_assign.Enabled = true;
                            b_wa_reactivate.Text = "Reactivate...";
                        }
                    }
                    else
                    {
                        SetLicenseData(null, l_wa_licCount, l_wa_licSizeLimit, l_wa_licExpiration);
                    }
                }
                else
                {
                    b_os_reactivate.Enabled = false;
                    b_os_assign.Enabled = false;
                    b_wa_reactivate.Enabled = false;
                    b_wa_assign.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                WriteError("", "", ex);
            }
        }

        /// <summary>
        /// The labels hold, in order, the license count, the size limit and the expiration. A null
        /// license, or any number of labels other than three, blanks every non-null label given and
        /// stops.
        /// </summary>
        private void SetLicenseData(CAppLicense lic, params Label[] labels)
        {
            if (labels == null)
                return;

            if (lic == null ||
                labels == null ||
                labels.Length != 3)
            {
                foreach (Label label in labels)
                    if (label != null)
                        label.Text = "";

                return;
            }

            try
            {
                // Default wording for full licenses; the trial case below replaces both phrases.
                string desc1 = "License", desc2 = "Full version";

                switch (lic.ModeType)
                {
                    case CAppLicense.LicenseModeTypeEnum.NamedUser:
                        // A count of zero or less means unlimited. Example: NamedUser with
                        // LicenseCount 25 shows "You have 25 user licenses"; with 0 it shows "You
                        // have unlimited user licenses".
                        labels[0].Text = string.Format("You have {0} user licenses", (lic.LicenseCount > 0) ? "" + lic.LicenseCount : "unlimited");
                        break;
                    case CAppLicense.LicenseModeTypeEnum.Device:
                        labels[0].Text = string.Format("You have {0} device licenses", (lic.LicenseCount > 0) ? "" + lic.LicenseCount : "unlimited");
                        break;
                    case CAppLicense.LicenseModeTypeEnum.Mixed:
                        labels[0].Text = string.Format("You have {0} user/device licenses", (lic.LicenseCount > 0) ? "" + lic.LicenseCount : "unlimited");
                        break;
                    case CAppLicense.LicenseModeTypeEnum.TrialMode:
                        labels[0].Text = string.Format("You are using the trial version");
                        desc1 = "Trial license";
                        desc2 = "Trial version";
                        break;
                    default:
                        labels[0].Text = "Unknown license type";
                        break;
                }

                // A SizeLimit of zero or less leaves the second label blank instead of printing a
                // limit.
                if (lic.SizeLimit > 0)
                    labels[1].Text = string.Format("Data size limit: {0} MB", lic.SizeLimit);
                else
                    labels[1].Text = "";

                // Checks run in this order: never expires, then expired, then not yet activated,
                // then the date. A license that never expires shows that even if the other flags
                // are set. A trial that is not activated reads "Trial version of this software has
                // not been used yet".
                if (lic.ActivationInfo != null)
                {
                    if (lic.ActivationInfo.NeverExpires)
                        labels[2].Text = string.Format("{0} never expires", desc1);
                    else if (lic.ActivationInfo.HasExpired)
                        labels[2].Text = string.Format("{0} has expired ({1})", desc1, lic.ActivationInfo.ExpirationTime);
                    else if (!lic.ActivationInfo.IsActivated)
                        labels[2].Text = string.Format("{0} of this software has not been used yet", desc2);
                    else
                        labels[2].Text = string.Format("{0} expiration date: {1}", desc1, lic.ActivationInfo.ExpirationTime);
                }
                else
                    labels[2].Text = "";
            }
            catch (Exception ex)
            {
                WriteError("", "", ex);
            }
        }
        #endregion
        #region Menu a Toolbary

        /// <summary>
        /// Bits in flags: 1 file, 2 department menu and domain toolbar, 4 data menu and data
        /// toolbar, 8 view, 16 tools, 32 help. Bits in editDepartmentFlags: 1 new department, 2
        /// rename, 4 delete, 8 add user, 16 new user, 32 existing user, 64 properties. Bits in
        /// viewFlags: 1 company details and general settings, 4 format columns, 8 refresh.
        /// </summary>
        private void SetMainMenu(Object obj)
        {
            int flags = 0;
            int editDepartmentFlags = 0;
            int viewFlags = 0;

            // Format columns and refresh start as visible; the Licenses node and the session check
            // below can remove them.
            viewFlags |= 4 | 8;

            if (obj is SpecialTreeNodeTypesEnum)
            {
                SpecialTreeNodeTypesEnum specialTreeNodeType = (SpecialTreeNodeTypesEnum)obj;
                switch (specialTreeNodeType)
                {
                    case SpecialTreeNodeTypesEnum.Domain:
                        flags |= 2;
                        // The Domain node gets 89 (properties, new user, add user, new
                        // department). Rename, delete and adding an existing user stay hidden,
                        // just as for the root account below.
                        editDepartmentFlags |= 64 | 16 | 8 | 1;
                        separator1_editDepartment.Visible = false;
                        propertiesDepartmentToolStripMenuItem.Text = "Company Details...";
                        break;
                    case SpecialTreeNodeTypesEnum.Licenses:
                        // The Licenses node shows neither format columns nor refresh.
                        viewFlags &= ~(4 | 8);
                        break;
                }
            }
            else if (obj is TSAccount)
            {
                flags |= 2;
                editDepartmentFlags |= 64 | 16 | 8 | 1;

                // Only departments other than the root Account get rename, delete and add existing
                // user, which brings the mask to 127. The properties entry then opens the
                // department; on the root it opens company details.
                if (((TSAccount)obj).ID != Account.ID)
                {
                    editDepartmentFlags |= 32 | 4 | 2;

                    separator1_editDepartment.Visible = true;
                    propertiesDepartmentToolStripMenuItem.Text = "View Department...";
                }
                else
                {
                    separator1_editDepartment.Visible = false;
                    propertiesDepartmentToolStripMenuItem.Text = "Company Details...";
                }
            }
            else if (obj is TSFolder)
            {
                // A selected folder shows the data menu and its toolbar.
                flags |= 1 << 2;
            }

            // Bit 4 is cleared here in every case, so Format Columns is never shown.
            viewFlags &= ~4;

            // With no session or a dead connection, everything but the fixed menus is dropped,
            // even when a department is selected. viewFlags also becomes 0, so the view menu is
            // hidden whenever the console is offline.
            if (TSSession.CurrentSession == null ||
                TSSession.CurrentSession.ConnectionState == ConnectionStateEnum.Dead)
            {
                flags = 0;
                viewFlags &= ~8;
            }
            else
            {
                viewFlags |= 1;
                flags |= 16;     // tools
            }

            // File, view and help are always requested; view is taken back below when it would be
            // empty.
            flags |= 1 << 0 | 1 << 3 | 1 << 5;   // file, view, help

            // Example: a department selected while online gives flags 59 and viewFlags 9. Offline,
            // flags are 41 before this check and 33 after it.
            if (viewFlags == 0)
            {
                flags &= ~8;
            }
            fileToolStripMenuItem1.Visible = ((flags & 1) == 1);
            editDepartmentToolStripMenuItem1.Visible = ts_domain.Visible = ((flags & 2) == 2);
            editDataFolderToolStripMenuItem.Visible = ts_data.Visible = ((flags & 4) == 4);
            viewToolStripMenuItem.Visible = ((flags & 8) == 8);
            toolsToolStripMenuItem.Visible = ((flags & 16) == 16);
            helpToolStripMenuItem.Visible = ((flags & 32) == 32);

            newDepartmentToolStripMenuItem.Visible = tsb_domain_newDepartment.Visible = ((editDepartmentFlags & 1) == 1);
            renameDepartmentToolStripMenuItem.Visible = ((editDepartmentFlags & 2) == 2);
            deleteDepartmentToolStripMenuItem.Visible = tsb_domain_delete.Visible = ts_domain_separator1.Visible = ((editDepartmentFlags & 4) == 4);
            addUserToolStripMenuItem.Visible = ((editDepartmentFlags & 8) == 8);
            addUserNewToolStripMenuItem.Visible = tsb_domain_newUser.Visible = ((editDepartmentFlags & 16) == 16);
            addUserExistingToolStripMenuItem.Visible = ((editDepartmentFlags & 32) == 32);
            propertiesDepartmentToolStripMenuItem.Visible = ((editDepartmentFlags & 64) == 64);

            companyDetailsToolStripMenuItem.Visible = generalSettingsToolStripMenuItem.Visible = ((viewFlags & 1) == 1);
            formatColumnsToolStripMenuItem.Visible = ((viewFlags & 4) == 4);
            refreshToolStripMenuItem.Visible = separator1_view.Visible = ((viewFlags & 8) == 8);

            // Visibility changes alter toolbar sizes, so the toolbars are laid out again after all
            // flags are applied.
            ResizeToolBars();
        }
        #endregion

        private void signInToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Connect(null);
        }

        private void signOutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Disconnect();
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Disconnects before closing, and returns DialogResult.OK to the code that opened this
            // form.
            this.Disconnect();
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Works out the parent account and its tree node. A department node stands for itself. The
        /// Domain and DepsAndUsers nodes both map to Account and Node_DepsAndUsers, so new
        /// top-level departments appear under that node. Tags of any other type return without
        /// opening a dialog.
        /// </summary>
        private void newDepartmentToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TSAccount account = null;
            TreeNode resultNode = null;
            try
            {
                if (tv_main.SelectedNode.Tag is TSAccount)
                {
                    account = (TSAccount)tv_main.SelectedNode.Tag;
                    resultNode = tv_main.SelectedNode;
                }
                else if (tv_main.SelectedNode.Tag is SpecialTreeNodeTypesEnum)
                {
                    switch ((SpecialTreeNodeTypesEnum)tv_main.SelectedNode.Tag)
                    {
                        case SpecialTreeNodeTypesEnum.Domain:
                        case SpecialTreeNodeTypesEnum.DepsAndUsers:
                            account = Account;
                            resultNode = Node_DepsAndUsers;
                            break;
                        default:
                            break;
                    }
                }
                else return;

                // The dialog receives the parent's Departments collection to add to. Only OK
                // triggers a refill of the tree node and the department list.
                DepartmentDetailsDialog ddd = new DepartmentDetailsDialog(account.Departments);
                if (ddd.ShowDialog(this) == DialogResult.OK)
                {
                    this.fillDepartmentsInTree(resultNode);
                    fillDepartmentsInList(account);
                }
            }
            catch (ConnectionException cex)
            {
                // Connection failures go to ReConnect instead of being reported, unlike other
                // exceptions.
                ReConnect(false, this, cex);
            }
            catch (Exception ex)
            {
                WriteError("", "", ex);
            }
        }

        private void renameDepartmentToolStripMenuItem_Click(object sender, EventArgs e)
        {
            tsmi_domain_renameDepartment_Click(sender, e);
        }

        private void deleteDepartmentToolStripMenuItem_Click(object sender, EventArgs e)
        {
            tsmi_domain_deleteDepartment_Click(sender, e);
        }

        private void addUserToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        private void addUserNewToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AddNewUser();
        }

        /// <summary>
        /// Shows the new-user dialog and returns its result. Exceptions are reported and the last
        /// result is still returned. A created user is put into a department's Users group only
        /// when the selection is a department other than the root Account. Otherwise the user is
        /// created with no group added here. The view is then redrawn either way.
        /// </summary>
        private DialogResult AddNewUser()
        {
            DialogResult res = DialogResult.None;
            try
            {
                NewUserDialog nud;
                nud = new NewUserDialog();
                res = nud.ShowDialog(this);

                if (res == DialogResult.OK && nud.CreatedUser != null)
                {
                    if (this.selectedObject != null)
                    {
                        TSAccount account = null;

                        if (this.selectedObject is TSAccount)
                            account = (TSAccount)this.selectedObject;

                        if (account != null && account.ID != Account.ID)
                        {
                            TSUserGroup ug = account.UserGroups.GetByType(TSUserGroup.GroupTypesEnum.Users);

                            // The user already exists at this point; a missing Users group only
                            // skips adding it to the department and returns Cancel instead of OK.
                            if (ug == null)
                            {
                                WriteError("addUserExistingToolStripMenuItem_Click", "Cannot add user because selected department does not contain the Users group.");
                                return DialogResult.Cancel;
                            }

                            ug.Users.Add(nud.CreatedUser);
                        }

                        // Redraws the selected node so the list shows the new user.
                        tv_main_AfterSelect(null, null);
                    }
                }
            }
            catch (Exception ex)
            {
                WriteError("", "", ex);
            }

            return res;
        }

        /// <summary>
        /// Acts only when a department or domain account is selected. It needs that account's Users
        /// group, because the dialog adds members to that group.
        /// </summary>
        private void addUserExistingToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (this.selectedObject != null && this.selectedObject is TSAccount)
            {
                TSAccount account = (TSAccount)this.selectedObject;

                TSUserGroup ug = account.UserGroups.GetByType(TSUserGroup.GroupTypesEnum.Users);
                if (ug == null)
                {
                    WriteError("addUserExistingToolStripMenuItem_Click", "Cannot add user because selected department does not contain the Users group.");
                    return;
                }

                try
                {
                    AddUserToDepartmentDialog aud = new AddUserToDepartmentDialog(ug);
                    if (aud.ShowDialog(this) == DialogResult.OK)
                    {
                        // Only OK refills the user list, from the group's updated Users
                        // collection.
                        fillUsersList(ug.Users);
                    }
                }
                catch (Exception ex)
                {
                    WriteError("", "", ex);
                }
            }
        }

        /// <summary>
        /// Mirrors SetMainMenu: a non-root department opens its details in edit mode with its
        /// parent's Departments for context. The root account or any other selection opens company
        /// details, matching the "Company Details..." caption.
        /// </summary>
        private void propertiesDepartmentToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TSAccount account = null;
            try
            {
                if (selectedObject is TSAccount && ((TSAccount)selectedObject).ID != Account.ID)
                {
                    account = (TSAccount)selectedObject;

                    DepartmentDetailsDialog ddd = new DepartmentDetailsDialog(account.Parent.Departments, account);
                    if (ddd.ShowDialog(this) == DialogResult.OK)
                    {
                        // Updates the selected tree node's text, then redraws the list for the
                        // changed department.
                        UpdateDepartmentInTree(tv_main.SelectedNode, account);
                        tv_main_AfterSelect(null, null);
                    }
                }
                else
                {
                    CompanyDetailsDialog cdd = new CompanyDetailsDialog();
                    cdd.ShowDialog(this);
                }
            }
            catch (Exception ex)
            {
                WriteError("", "", ex);
            }
        }

        private void newFolderToolStripMenuItem_Click(object sender, EventArgs e)
        {
            tsmi_data_newFolder_Click(sender, e);
        }

        private void cutDataToolStripMenuItem_Click(object sender, EventArgs e)
        {
            tsmi_data_cut_Click(sender, e);
        }

        private void copyDataToolStripMenuItem_Click_1(object sender, System.EventArgs e)
        {
            tsmi_data_copy_Click(sender, e);
        }

        private void pasteDataToolStripMenuItem_Click(object sender, EventArgs e)
        {
            tsmi_data_paste_Click(sender, e);
        }

        private void copyDataToFolderToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        private void moveDataToFolderToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        private void renameDataToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            tsmi_data_rename_Click(sender, e);
        }

        private void deleteDataToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            tsmi_data_delete_Click(sender, e);
        }

        private void permissionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            tsmi_data_permissions_Click(sender, e);
        }

        /// <summary>
        /// Opens company details on the General screen, only while a session object exists.
        /// </summary>
        private void companyDetailsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (TSSession.CurrentSession != null)
                {
                    CompanyDetailsDialog cdd = new CompanyDetailsDialog(CompanyDetailsDialog.StartScreenEnum.General);
                    cdd.ShowDialog(this);
                }
            }
            catch (ConnectionException cex)
            {
                ReConnect(false, this, cex);
            }
            catch (System.Exception ex)
            {
                WriteError("", "", ex);
            }
        }

        private void generalSettingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (TSSession.CurrentSession != null)
                {
                    // Same dialog as company details, opened on the Settings screen instead.
                    CompanyDetailsDialog cdd = new CompanyDetailsDialog(CompanyDetailsDialog.StartScreenEnum.Settings);
                    cdd.ShowDialog(this);
                }
            }
            catch (ConnectionException cex)
            {
                ReConnect(false, this, cex);
            }
            catch (Exception ex)
            {
                WriteError("", "", ex);
            }
        }

        private void billingInfoToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        private void formatColumnsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            WriteError("formatColumnsToolStripMenuItem_Click", "Not implemented.");
        }

        /// <summary>
        /// The Domain and DepsAndUsers nodes refresh the root Account. The Licenses node maps to
        /// nothing and raises no error, so nothing is reloaded for it. Any other special node is
        /// reported as unrecognized. Non-connection failures go to TSLogger.LogError instead of
        /// WriteError.
        /// </summary>
        private void refreshToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            try
            {
                TreeNode selectedNode = this.tv_main.SelectedNode;
                object obj = selectedNode.Tag;
                bool result = true;
                bool reloadData = false;

                if (obj is SpecialTreeNodeTypesEnum)
                {
                    switch ((SpecialTreeNodeTypesEnum)obj)
                    {
                        case SpecialTreeNodeTypesEnum.Domain:
                        case SpecialTreeNodeTypesEnum.DepsAndUsers:
                            obj = Account;
                            break;
                        case SpecialTreeNodeTypesEnum.Licenses:
                            obj = null;
                            result = true;
                            break;
                        default:
                            obj = null;
                            result = false;
                            break;
                    }
                }
                if (obj is TSAccount)
                {
                    // RefreshAccount already redraws the selection, and reloadData redraws it once
                    // more below.
                    this.RefreshAccount((TSAccount)obj);
                    reloadData = true;
                }
                else if (obj is TSFolder)
                {
                    this.RefreshFolder((TSFolder)obj);
                    // The folder's old child nodes are removed and replaced by the single node
                    // AddEmptyNode adds, so the stale subtree is not kept.
                    selectedNode.Nodes.Clear();
                    this.AddEmptyNode(selectedNode);
                    reloadData = true;
                }
                else if (!result)
                {
                    WriteError("Unrecognized object attempted to refresh.");
                }

                if (reloadData) this.tv_main_AfterSelect(null, null);
            }
            catch (ConnectionException cex)
            {
                ReConnect(false, this, cex);
            }
            catch (Exception ex)
            {
                TeamServer.Logger.TSLogger.LogError("MainForm::Refresh", ex);
            }
        }

        /// <summary>
        /// Reloads the account's lists from the server, then redraws the current selection from
        /// them. A null account does nothing.
        /// </summary>
        private void RefreshAccount(TSAccount account)
        {
            if (account == null)
                return;

            account.ReloadLists();
            this.tv_main_AfterSelect(null, null);
        }

        private void RefreshFolder(TSFolder folder)
        {
            if (folder == null)
                return;

            folder.Refresh();
        }

        /// <summary>
        /// RefreshRequired is subscribed only while the modal dialog is open. Removing it with a
        /// new delegate works because delegates compare equal by target and method. After the
        /// dialog closes, the view is redrawn only when the selection shows departments or users.
        /// </summary>
        private void importUsersToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                ImportUsersDialog iud = new ImportUsersDialog();
                iud.RefreshRequired += new EventHandler(iud_RefreshRequired);
                iud.ShowDialog(this);
                iud.RefreshRequired -= new EventHandler(iud_RefreshRequired);
                iud.Dispose();

                if ((tv_main.SelectedNode.Tag is SpecialTreeNodeTypesEnum &&
                    ((SpecialTreeNodeTypesEnum)tv_main.SelectedNode.Tag == SpecialTreeNodeTypesEnum.DepsAndUsers ||
                    (SpecialTreeNodeTypesEnum)tv_main.SelectedNode.Tag == SpecialTreeNodeTypesEnum.Domain)) || 
                    tv_main.SelectedNode.Tag is TSAccount)
                {
                    this.tv_main_AfterSelect(null, null);
                }
            }
            catch (Exception ex)
            {
                WriteError("", "", ex);
            }
        }

        private void iud_RefreshRequired(object sender, EventArgs e)
        {
            try
            {
                // Reloads the root Account's lists during the import; the view itself is redrawn
                // after the dialog closes.
                Account.ReloadLists();
            }
            catch (Exception ex)
            {
                WriteError("", "", ex);
            }
        }

        private void manageWebAccessToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Unlike most dialogs here, this one and the two below are shown with no owner
                // window.
                ExternalLinkManagementDialog emd = new ExternalLinkManagementDialog();
                emd.ShowDialog();
            }
            catch (Exception ex)
            {
                WriteError("", "", ex);
            }
        }

        private void webSettingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                WebSettingsDialog ws = new WebSettingsDialog();
                ws.ShowDialog();
            }
            catch (Exception ex)
            {
                WriteError("", "", ex);
            }
        }

        private void domainTransferToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                DomainTransferDialog dtd = new DomainTransferDialog();
                dtd.ShowDialog();
            }
            catch (Exception ex)
            {
                WriteError("", "", ex);
            }
        }

        /// <summary>
        /// Same edit path as the department properties handler, for a given account. acc.Parent
        /// must be set, because its Departments are passed to the dialog.
        /// </summary>
        private void ViewDepartment(TSAccount acc)
        {
            try
            {
                DepartmentDetailsDialog ddd = new DepartmentDetailsDialog(acc.Parent.Departments, acc);
                if (ddd.ShowDialog(this) == DialogResult.OK)
                {
                    // Assumes the tree's selected node is the one showing acc, since that node is
                    // the one updated.
                    UpdateDepartmentInTree(tv_main.SelectedNode, acc);
                    tv_main_AfterSelect(null, null);
                }
            }
            catch (Exception ex)
            {
                WriteError("", "", ex);
            }
        }

        /// <summary>
        /// Maps the Domain node to Node_DepsAndUsers, the same pairing the new-department handler
        /// uses. All other selections, including null, are returned unchanged.
        /// </summary>
        private TreeNode GetSelectedDepartmentTreeNode()
        {
            TreeNode node = tv_main.SelectedNode;
            if (node == Node_Domain)
                node = Node_DepsAndUsers;

            return node;
        }
    }
}
