/*
 * Controls which entries of the domain, user and data context menus are shown and enabled, along
 * with their matching main-menu items and toolbar buttons, and handles clicks on those entries.
 * The update methods take the selected object (an account, user group, user, folder, item header
 * or special tree node value) and switch entries on or off by its type. Click handlers read the
 * selection from tv_main, lv_departments, lv_users or lv_data. Where one menu serves two controls,
 * they tell which control it was opened on by checking which one currently holds cms_domain or
 * cms_data as its ContextMenuStrip. User actions ask for confirmation, change the model through
 * its collections or properties, and then refresh the list row and the menu. Cut and copy store
 * the object, the operation and the source tree node in shared fields; paste reads those fields
 * and clears them only after it succeeds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using TeamServer.Client.OutlookItems;
using TeamServer.Client.SDK;
using TeamServer.Interfaces;
using TalleLix.Common;
using TalleLix.User;
using Microsoft.Win32;

using AdminConsole = DomainAdminConsole.Properties;

namespace DomainAdminConsole
{
    public partial class MainForm : System.Windows.Forms.Form, IReconnect
    {
        #region Unsorted Events

        /// <summary>
        /// Sets which remove and delete entries of the user menu are visible, based on the object
        /// selected in the departments view. For a TSAccount, only "remove from department" is
        /// shown. For any other non-null object that is not a user group, only "delete user" is
        /// shown and the remove button is disabled. For null, every entry is hidden and both the
        /// add and remove buttons are disabled.
        /// </summary>
        private void UserCMS_RemoveDeleteUpdate(Object item)
        {
            // With no Account loaded, any selection is treated as null, so the null branch
            // disables everything. This also keeps the Account.ID comparison below from running
            // while Account is null.
            if (Account == null) item = null;
            // The add button starts out enabled on every call, and only the null branch turns it
            // off again.
            b_users_add.Enabled = true;
            if (item is TSAccount)
            {
                // Department
                tsmi_user_removeFromUserGroup.Visible = false;
                tsmi_user_removeFromDepartment.Visible = true;
                tsmi_user_deleteUser.Visible = false;
            }
            else if (item is TSUserGroup)
            {
                TSUserGroup gp = (TSUserGroup)item;
                // A group whose parent has the same ID as the current Account sits directly under
                // the account. Here deleting the user is offered and removing from a department is
                // not.
                if (gp.Parent.ID == Account.ID)
                {
                    tsmi_user_removeFromDepartment.Visible = false;
                    tsmi_user_deleteUser.Visible = true;
                    // An Everyone group never offers "remove from user group"; every other group
                    // type does.
                    if (gp.Type == TSUserGroup.GroupTypesEnum.Everyone)
                    {
                        tsmi_user_removeFromUserGroup.Visible = false;
                    }
                    else
                    {
                        tsmi_user_removeFromUserGroup.Visible = true;
                    }
                }
                else
                {
                    // A group belonging to another department offers "remove from department" but
                    // never "delete user". Removal from the group still depends on whether it is
                    // an Everyone group.
                    tsmi_user_deleteUser.Visible = false;
                    if (gp.Type == TSUserGroup.GroupTypesEnum.Everyone)
                    {
                        tsmi_user_removeFromDepartment.Visible = true;
                        tsmi_user_removeFromUserGroup.Visible = false;
                    }
                    else
                    {
                        tsmi_user_removeFromDepartment.Visible = true;
                        tsmi_user_removeFromUserGroup.Visible = true;
                    }
                }
            }
            else if (item == null)
            {
                // Nothing is selected, or no Account is loaded, so every user action and both
                // buttons are switched off.
                tsmi_user_removeFromUserGroup.Visible = false;
                tsmi_user_removeFromDepartment.Visible = false;
                tsmi_user_deleteUser.Visible = false;
                b_users_add.Enabled = false;
                b_users_remove.Enabled = false;
            }
            else
            {
                // User
                tsmi_user_removeFromUserGroup.Visible = false;
                tsmi_user_removeFromDepartment.Visible = false;
                tsmi_user_deleteUser.Visible = true;
                // Any other object, such as a user, falls through here. Only delete stays visible,
                // and the remove button is disabled.
                b_users_remove.Enabled = false;
            }
        }
        /// <summary>
        /// Sets the data menu, the main menu and the toolbar for the selected data object. Each
        /// action has up to three controls (for example copyDataToolStripMenuItem, tsmi_data_copy
        /// and tsb_data_copy), which chained assignment keeps in step. Any exception is passed to
        /// WriteError, and whatever controls were already set keep their values.
        /// </summary>
        private void DataCMS_EnableDisableHandling(Object item)
        {
            try
            {
                // Setting context menu items for a known type
                TSItemHeader header;
                // This covers three cases: nothing is selected, no public folder is loaded, or the
                // public folder itself is selected, matched by ID. In all of them, copy, cut,
                // delete, rename and unlock are turned off. Example: selecting the public folder
                // leaves only the permissions entries enabled.
                if (item == null || PublicFolder == null || ((item is TSFolder) && (((TSFolder)item).ID == PublicFolder.ID)))
                {
                    // The unlock entry and the separator in front of it are always shown or hidden
                    // together.
                    tsmi_data_unlock.Visible = tsmi_data_unlock.Enabled = cms_data_separator2.Visible = false;

                    copyDataToolStripMenuItem.Enabled = tsmi_data_copy.Enabled = tsb_data_copy.Enabled = false;
                    cutDataToolStripMenuItem.Enabled = tsmi_data_cut.Enabled = tsb_data_cut.Enabled = false;
                    deleteDataToolStripMenuItem.Enabled = tsmi_data_delete.Enabled = tsb_data_delete.Enabled = false;
                    renameDataToolStripMenuItem.Enabled = tsmi_data_rename.Enabled = false;

                    // Folder
                    if (item != null && item is TSFolder)
                    {
                        // The null check is needed because this branch is also reached with item
                        // null, and then no permissions are offered.
                        permissionsToolStripMenuItem.Enabled = tsmi_data_permissions.Enabled = tsb_data_permissions.Enabled = true;
                    }
                    else
                    {
                        permissionsToolStripMenuItem.Enabled = tsmi_data_permissions.Enabled = tsb_data_permissions.Enabled = false;
                    }
                }
                else
                {
                    // Special item types
                    if (item is TSItemHeader && ((TSItemHeader)item).Fields != null && ((header = (TSItemHeader)item).Fields[LockedByField] != null) &&
                        header.Fields[LockedByField].Value != null && Convert.ToInt32(header.Fields[LockedByField].Value) != 0)
                    {
                        // Unlock is shown only when all of these hold: the item is a TSItemHeader,
                        // its Fields collection is not null, the LockedByField entry exists and
                        // has a non-null value, and that value converts to a nonzero integer.
                        // header is assigned inside the condition, and && evaluation guarantees it
                        // is set before header.Fields is read. Example: a value of 0 hides unlock
                        // and 7 shows it. A value that cannot convert throws, and the catch
                        // handles it.
                        tsmi_data_unlock.Visible = tsmi_data_unlock.Enabled = cms_data_separator2.Visible = true;
                    }
                    else
                    {
                        tsmi_data_unlock.Visible = tsmi_data_unlock.Enabled = cms_data_separator2.Visible = false;
                    }

                    // Every other selection gets copy, cut, delete and rename, whatever its type.
                    // Only permissions depend on whether the object is a folder.
                    copyDataToolStripMenuItem.Enabled = tsmi_data_copy.Enabled = tsb_data_copy.Enabled = true;
                    cutDataToolStripMenuItem.Enabled = tsmi_data_cut.Enabled = tsb_data_cut.Enabled = true;
                    deleteDataToolStripMenuItem.Enabled = tsmi_data_delete.Enabled = tsb_data_delete.Enabled = true;
                    renameDataToolStripMenuItem.Enabled = tsmi_data_rename.Enabled = true;

                    // Folder
                    if (item is TSFolder)
                    {
                        permissionsToolStripMenuItem.Enabled = tsmi_data_permissions.Enabled = tsb_data_permissions.Enabled = true;
                    }
                    else
                    {
                        permissionsToolStripMenuItem.Enabled = tsmi_data_permissions.Enabled = tsb_data_permissions.Enabled = false;
                    }
                }
            }
            catch (Exception Error)
            {
                WriteError(String.Empty, String.Empty, Error);
            }
        }
        /// <summary>
        /// Keeps all three paste controls in step. Cut and copy turn them on, and a completed paste
        /// turns them off.
        /// </summary>
        private void DataCMS_EnablePaste(bool flag)
        {
            tsmi_data_paste.Enabled = flag;
            pasteDataToolStripMenuItem.Enabled = flag;
            tsb_data_paste.Enabled = flag;
        }
        /// <summary>
        /// Sets the domain menu from the selected tree object. The department-specific entries
        /// (view, rename, delete and their separator) are shown only for a TSAccount that is not of
        /// type Perconal.
        /// </summary>
        private void DomainCMS_Update(Object selObj)
        {
            try
            {
                if (selObj is TSAccount)
                {
                    TSAccount account = (TSAccount)selObj;
                    // A Perconal account can get new departments and user groups, but it cannot be
                    // viewed, renamed or deleted as a department.
                    if (account.AccountType == TSAccount.AccountTypeEnum.Perconal)
                    {
                        tsmi_domain_deleteDepartment.Visible = false;
                        tsmi_domain_viewDepartment.Visible = false;
                        tsmi_domain_renameDepartment.Visible = false;
                        tsmi_domain_new.Visible = true;
                        tsmi_domain_newUserGroup.Visible = true;
                        cms_domain_separator2.Visible = false;
                    }
                    else
                    {
                        tsmi_domain_deleteDepartment.Visible = true;
                        tsmi_domain_viewDepartment.Visible = true;
                        tsmi_domain_renameDepartment.Visible = true;
                        tsmi_domain_new.Visible = true;
                        tsmi_domain_newUserGroup.Visible = true;
                        cms_domain_separator2.Visible = true;
                    }
                }
                else if (selObj is SpecialTreeNodeTypesEnum && ((SpecialTreeNodeTypesEnum)selObj == SpecialTreeNodeTypesEnum.DepsAndUsers || (SpecialTreeNodeTypesEnum)selObj == SpecialTreeNodeTypesEnum.NotSpecial))
                {
                    // The DepsAndUsers and NotSpecial tree nodes allow creating a department or a
                    // user group, with the department-specific entries hidden.
                    tsmi_domain_deleteDepartment.Visible = false;
                    tsmi_domain_viewDepartment.Visible = false;
                    tsmi_domain_renameDepartment.Visible = false;
                    tsmi_domain_new.Visible = true;
                    tsmi_domain_newUserGroup.Visible = true;
                    cms_domain_separator2.Visible = false;
                }
                else
                {
                    // Any other special node, a null selection or an object of another type hides
                    // every domain entry, including the "new" entries.
                    tsmi_domain_deleteDepartment.Visible = false;
                    tsmi_domain_viewDepartment.Visible = false;
                    tsmi_domain_renameDepartment.Visible = false;
                    tsmi_domain_new.Visible = false;
                    tsmi_domain_newUserGroup.Visible = false;
                    cms_domain_separator2.Visible = false;
                }
            }
            catch (Exception Error)
            {
                WriteError(String.Empty, String.Empty, Error);
            }
        }
        /// <summary>
        /// Mirrors the history's back and forward availability onto the toolbar. Call it after each
        /// navigation so the buttons match History.
        /// </summary>
        private void UpdateHistory()
        {
            tsb_back.Enabled = History.BackAvailable;
            tsb_forward.Enabled = History.ForwardAvailable;
        }
        /// <summary>
        /// The up button works only when the selected tree node has a parent. Root nodes and an
        /// empty selection disable it.
        /// </summary>
        private void UpdateUp()
        {
            if (tv_main.SelectedNode != null && tv_main.SelectedNode.Parent != null)
            {
                tsb_up.Enabled = true;
            }
            else
            {
                tsb_up.Enabled = false;
            }
        }
        /// <summary>
        /// Finds the object a data command acts on. If cms_data is attached to lv_data, the menu
        /// belongs to the list, and the result is the Tag of the single selected row; with zero or
        /// several rows selected, it is null. Otherwise the result is the Tag of the selected tree
        /// node, or null if no node is selected.
        /// </summary>
        private Object GetDataOperationObject()
        {
            Object item = null;
            if (lv_data.ContextMenuStrip == cms_data)
            {
                if (lv_data.SelectedItems.Count == 1)
                {
                    item = lv_data.SelectedItems[0].Tag;
                }
            }
            else if (tv_main.SelectedNode != null)
            {
                item = tv_main.SelectedNode.Tag;
            }
            return item;
        }
        #endregion Unsorted Events

        #region *** Context Menu events for Domains ***
        /// <summary>
        /// Forwards to the main-menu handler, so both entries run the same code.
        /// </summary>
        private void tsmi_domain_new_Click(object sender, EventArgs e)
        {
            newDepartmentToolStripMenuItem_Click(sender, e);
        }

        private void tsmi_domain_newUserGroup_Click(object sender, EventArgs e)
        {
            tsmi_domainList_newUserGroup_Click(sender, e);
        }

        /// <summary>
        /// Opens the company details dialog modally. It does nothing when no Account is loaded.
        /// </summary>
        private void tsmi_domain_companyDetails_Click(object sender, EventArgs e)
        {
            try
            {
                // Avoid NullRef
                if (Account == null)
                    return;

                // Show dialog
                Dialogs.CompanyDetailsDialog d = new DomainAdminConsole.Dialogs.CompanyDetailsDialog();
                d.ShowDialog(this);
            }
            catch (Exception Error)
            {
                WriteError(String.Empty, String.Empty, Error);
            }
        }
        /// <summary>
        /// Works only from the tree selection, never from lv_departments. A node must be selected,
        /// because SelectedNode is dereferenced directly.
        /// </summary>
        private void tsmi_domain_viewDepartment_Click(object sender, EventArgs e)
        {
            if (tv_main.SelectedNode.Tag is TSAccount)
            {
                TSAccount department = (TSAccount)tv_main.SelectedNode.Tag;
                ViewDepartment(department);
            }
            else
            {
                WriteError("tsmi_domain_viewDepartment_Click", "Cannot delete this department, because it is not a department. :)");
            }
        }
        /// <summary>
        /// Deletes a department chosen either in the tree or in lv_departments. The source is
        /// whichever control currently has cms_domain attached. The list path requires exactly one
        /// selected row whose Tag is a TSAccount.
        /// </summary>
        private void tsmi_domain_deleteDepartment_Click(object sender, EventArgs e)
        {
            TSAccount department = null;
            try
            {
                if (tv_main.ContextMenuStrip == cms_domain)
                {
                    if (tv_main.SelectedNode.Tag is TSAccount)
                    {
                        department = (TSAccount)tv_main.SelectedNode.Tag;
                    }
                    else
                    {
                        WriteError("tsmi_domain_deleteDepartment_Click", "Cannot delete this department, because it is not a department. :)");
                        return;
                    }
                }
                else if (lv_departments.ContextMenuStrip == cms_domain)
                {
                    if (lv_departments.SelectedItems.Count == 1 && lv_departments.SelectedItems[0].Tag is TSAccount)
                    {
                        department = (TSAccount)lv_departments.SelectedItems[0].Tag;
                    }
                    else
                    {
                        WriteError("tsmi_domain_deleteDepartment_Click", "Cannot delete this department, because it is not a department. :)");
                        return;
                    }
                }
                // The dialog makes Yes the default button; any answer other than Yes cancels
                // before anything changes.
                if (MessageBox.Show(this, String.Format("Are you sure you want to delete Department {0} and all its sub-departments?", department.Name), AdminConsole.Resources.MSG_CAPTION, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) != DialogResult.Yes)
                    return;

                // Only a department that has a parent is removed, through its parent's Departments
                // collection. For a parentless account, the method returns silently after the
                // confirmation.
                TSAccount parentAccount = department.Parent;
                if (parentAccount != null)
                {
                    department.Parent.Departments.Remove(department);
                    // When the menu came from the tree, the selected node is the department
                    // itself. When it came from the list, the department is an immediate child of
                    // the selected tree node, found by ID, and only the first match is removed.
                    if (tv_main.ContextMenuStrip == cms_domain)
                    {
                        tv_main.SelectedNode.Remove();
                    }
                    else if (tv_main.SelectedNode != null)
                    {
                        foreach (TreeNode node in tv_main.SelectedNode.Nodes)
                        {
                            if (node.Tag is TSAccount && ((TSAccount)node.Tag).ID == department.ID)
                            {
                                node.Remove();
                                break;
                            }
                        }
                    }
                    // Calls the tree's after-select handler directly, with null sender and args,
                    // so the views are rebuilt after the node is removed.
                    tv_main_AfterSelect(null, null);
                }
            }
            catch (Exception Error)
            {
                WriteError(String.Empty, String.Empty, Error);
            }
        }

        private void tsmi_domain_renameDepartment_Click(object sender, EventArgs e)
        {
            try
            {
                // LabelEdit is switched on just before BeginEdit, because WinForms refuses to
                // start a label edit on a tree node or list item while LabelEdit is false.
                if (tv_main.ContextMenuStrip == cms_domain)
                {
                    if (tv_main.SelectedNode.Tag is TSAccount)
                    {
                        tv_main.LabelEdit = true;
                        tv_main.SelectedNode.BeginEdit();
                    }
                    else
                    {
                        WriteError("tsmi_domain_renameDepartment_Click", "Cannot rename this department, because it is not a department. :)");
                    }
                }
                else if (lv_departments.ContextMenuStrip == cms_domain)
                {
                    if (lv_departments.SelectedItems.Count == 1)
                    {
                        lv_departments.LabelEdit = true;
                        lv_departments.SelectedItems[0].BeginEdit();
                    }
                }
            }
            catch (Exception Error)
            {
                WriteError(String.Empty, String.Empty, Error);
            }
        }
        #endregion

        #region *** CMS User Actions ***

        /// <summary>
        /// Opens the single selected user in a modal details dialog. Afterwards the row and the
        /// user menu are refreshed from the same TSUser, since the dialog may have changed it.
        /// </summary>
        private void tsmi_user_openToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (lv_users.SelectedItems.Count != 1)
                return;
            try
            {
                ListViewItem hItem = lv_users.SelectedItems[0];
                TSUser user = (TSUser)hItem.Tag;

                if (user == null)
                    return;

                DomainAdminConsole.Dialogs.UserDetailsViewDialog userDial = new DomainAdminConsole.Dialogs.UserDetailsViewDialog(user);
                userDial.ShowDialog(this);

                UpdateUserInUsersList(hItem, user);
                UserLV_Update(hItem);
                UserCMS_EnableDisableUpdate(user);
            }
            catch (ConnectionException cEx)
            {
                // A lost connection is passed to ReConnect. The dialog is not reopened afterwards.
                ReConnect(false, this, cEx);
            }
            catch (Exception Error)
            {
                WriteError("tsmi_user_openToolStripMenuItem_Click", null, Error);
            }
        }
        /// <summary>
        /// Enables the selected user under a lock. Lock(true) must succeed first, and the finally
        /// block calls Lock(false) even if setting Disabled throws. A failed save is reported, and
        /// the row and menu are still refreshed afterwards.
        /// </summary>
        private void tsmi_user_enableUser_Click(object sender, EventArgs e)
        {
            if (lv_users.SelectedItems.Count != 1)
                return;
            try
            {
                TSUser user = (TSUser)lv_users.SelectedItems[0].Tag;
                if (user.Lock(true))
                {
                    try
                    {
                        user.Disabled = false;
                    }
                    catch (Exception Error)
                    {
                        WriteError("tsmi_user_enableUser_Click", "Could not save the changed user.", Error);
                    }
                    finally
                    {
                        user.Lock(false);
                    }
                    UserLV_Update(lv_users.SelectedItems[0]);
                    UserCMS_EnableDisableUpdate(user);
                }
                else
                {
                    WriteError("tsmi_user_enableUser_Click", "Could not lock the user for changes. Aborted.");
                }
            }
            catch (Exception Error)
            {
                WriteError(String.Empty, String.Empty, Error);
            }
        }

        /// <summary>
        /// Same lock protocol as enabling. Here a failure is thrown on to the outer handlers, and
        /// the finally block still releases the lock and refreshes the row and menu first. A
        /// LastAdminException is shown as its own message box instead of going through WriteError.
        /// </summary>
        private void tsmi_user_disableUser_Click(object sender, EventArgs e)
        {
            if (lv_users.SelectedItems.Count != 1)
                return;
            try
            {

                TSUser user = (TSUser)lv_users.SelectedItems[0].Tag;
                if (user.Lock(true))
                {
                    try
                    {
                        user.Disabled = true;
                    }
                    catch (Exception Error)
                    {
                        throw Error;
                    }
                    finally
                    {
                        user.Lock(false);

                        UserLV_Update(lv_users.SelectedItems[0]);
                        UserCMS_EnableDisableUpdate(user);
                    }
                }
                else
                {
                    WriteError("tsmi_user_disableUser_Click", "Could not lock the user for changes. Aborted.");
                }
            }
            catch (LastAdminException)
            {
                MessageBox.Show(this, "Cannot disable the last administrator in the service account.", AdminConsole.Resources.MSG_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception Error)
            {
                WriteError(String.Empty, String.Empty, Error);
            }
        }
        /// <summary>
        /// Same flow as opening the user, except the details dialog starts on its Licenses tab.
        /// </summary>
        private void tsmi_user_showLicenseAssign_Click(object sender, EventArgs e)
        {
            if (lv_users.SelectedItems.Count != 1)
                return;
            try
            {
                TSUser user = (TSUser)lv_users.SelectedItems[0].Tag;

                if (user == null)
                    return;

                DomainAdminConsole.Dialogs.UserDetailsViewDialog userDial = new DomainAdminConsole.Dialogs.UserDetailsViewDialog(user, DomainAdminConsole.Dialogs.UserDetailsViewDialog.StartTabPageEnum.Licenses);
                userDial.ShowDialog(this);

                UpdateUserInUsersList(lv_users.SelectedItems[0], user);
                UserLV_Update(lv_users.SelectedItems[0]);
                UserCMS_EnableDisableUpdate(user);
            }
            catch (Exception Error)
            {
                WriteError(String.Empty, String.Empty, Error);
            }
        }

        /// <summary>
        /// Acts only when the single selected departments row is a TSUserGroup. The group is then
        /// taken from lv_departments_GetSelectedUserGroup rather than from the row's Tag. After the
        /// user is removed from the group's Users, the user's row leaves the list through
        /// lv_users_RemoveFromListAndSelect.
        /// </summary>
        private void tsmi_user_removeFromUserGroup_Click(object sender, EventArgs e)
        {
            if (lv_departments.SelectedItems.Count != 1)
                return;
            try
            {
                object depOrUG = lv_departments.SelectedItems[0].Tag;
                if (depOrUG is TSUserGroup)
                {
                    TSUserGroup group = lv_departments_GetSelectedUserGroup(); 
                    if (group == null)
                        return;
                    TSUser user = (TSUser)lv_users.SelectedItems[0].Tag;
                    if (user == null)
                        return;
                    if (MessageBox.Show(this, String.Format("Are you sure you want to remove the user {0} from the user group {1}?", user.FullName, group.Name), AdminConsole.Resources.MSG_CAPTION, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) != DialogResult.Yes)
                        return;
                    group.Users.Remove(user);

                    lv_users_RemoveFromListAndSelect(lv_users.SelectedItems[0]);
                }
            }
            catch (LastAdminException)
            {
                MessageBox.Show(this, "Cannot remove the last administrator from administrators group.", AdminConsole.Resources.MSG_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception Error)
            {
                WriteError(String.Empty, String.Empty, Error);
            }
        }

        /// <summary>
        /// Removes the selected user from a department. For a department row, the group comes from
        /// lv_departments_GetSelectedUserGroup. Rows of any other type are ignored.
        /// </summary>
        private void tsmi_user_removeFromDepartment_Click(object sender, EventArgs e)
        {
            if (lv_departments.SelectedItems.Count != 1)
                return;
            try
            {
                object depOrUG = lv_departments.SelectedItems[0].Tag;
                TSUserGroup group = null;
                if (depOrUG is TSAccount)
                {
                    group = lv_departments_GetSelectedUserGroup();
                    if (group == null)
                        return;
                }
                else if (depOrUG is TSUserGroup)
                {
                    group = (TSUserGroup)depOrUG;
                    // For a user group row, the department is the group's parent, and membership
                    // in it means being in its Users group. Removing from that group takes the
                    // user out of the department.
                    group = group.Parent.UserGroups.GetByType(TSUserGroup.GroupTypesEnum.Users);
                }
                else
                {
                    return;
                }
                TSUser user = (TSUser)lv_users.SelectedItems[0].Tag;
                if (user == null)
                    return;
                // The confirmation names group.Parent, which is the department that owns the
                // group, not the group itself.
                if (MessageBox.Show(this, String.Format("Are you sure you want to remove the user {0} from the department {1}?", user.FullName, group.Parent.Name), AdminConsole.Resources.MSG_CAPTION, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) != DialogResult.Yes)
                    return;
                group.Users.Remove(user);

                lv_users_RemoveFromListAndSelect(lv_users.SelectedItems[0]);
            }
            catch (Exception Error)
            {
                WriteError(String.Empty, String.Empty, Error);
            }
        }

        /// <summary>
        /// The confirmation comes before the try, and the user is removed from the whole account's
        /// Users collection, not from a group. Refusing to delete the last administrator raises
        /// LastAdminException, which is reported by name.
        /// </summary>
        private void tsmi_user_deleteUser_Click(object sender, EventArgs e)
        {
            if (lv_users.SelectedItems.Count != 1)
                return;

            TSUser user = (TSUser)lv_users.SelectedItems[0].Tag;
            if (user == null)
                return;
            if (MessageBox.Show(this, String.Format("Are you sure you want to delete the user {0}?", user.FullName), AdminConsole.Resources.MSG_CAPTION, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) != DialogResult.Yes)
                return;
            try
            {
                Account.Users.Remove(user);

                lv_users_RemoveFromListAndSelect(lv_users.SelectedItems[0]);
            }
            catch (LastAdminException)
            {
                MessageBox.Show(this, String.Format("Unable to delete the user {0} from the service account because it is the last administrator.", user.FullName), AdminConsole.Resources.MSG_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception Error)
            {
                WriteError("tsmi_user_deleteUser_Click", "An error occured while deleting user.\r\n" + Error);
            }
        }

        /// <summary>
        /// Resets the password with the dialog's values, retrying after each successful reconnect.
        /// Example: the first call throws ConnectionException and ReConnect returns true, so the
        /// loop runs again; if the second call succeeds, finito ends the loop. A failed reconnect
        /// or any other error stops the loop.
        /// </summary>
        private void tsmi_user_resetPassword_Click(object sender, EventArgs e)
        {
            if (lv_users.SelectedItems.Count != 1)
                return;
            TSUser user = (TSUser)lv_users.SelectedItems[0].Tag;

            if (user == null)
                return;

            DomainAdminConsole.Dialogs.ResetPasswordDialog rpd = new DomainAdminConsole.Dialogs.ResetPasswordDialog();
            if (rpd.ShowDialog(this) == DialogResult.OK)
            {
                bool finito = false;
                while (!finito)
                {
                    try
                    {
                        Account.ResetPassword(user, rpd.Password, rpd.SendEMail);
                        finito = true;
                    }
                    catch (ConnectionException cEx)
                    {
                        if (!ReConnect(false, this, cEx))
                            break;
                    }
                    catch (Exception Error)
                    {
                        WriteError("tsmi_user_resetPassword_Click", String.Format("An error occured while setting new password for the user {0}.\r\n{1}", user.FullName, Error));
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Same flow as opening the user, except the details dialog starts on its Permissions tab.
        /// </summary>
        private void tsmi_user_viewPermissions_Click(object sender, EventArgs e)
        {
            if (lv_users.SelectedItems.Count != 1)
                return;
            try
            {
                TSUser user = (TSUser)lv_users.SelectedItems[0].Tag;

                if (user == null)
                    return;

                DomainAdminConsole.Dialogs.UserDetailsViewDialog userDial = new DomainAdminConsole.Dialogs.UserDetailsViewDialog(user, DomainAdminConsole.Dialogs.UserDetailsViewDialog.StartTabPageEnum.Permissions);
                userDial.ShowDialog(this);

                UpdateUserInUsersList(lv_users.SelectedItems[0], user);
                UserLV_Update(lv_users.SelectedItems[0]);
                UserCMS_EnableDisableUpdate(user);
            }
            catch (Exception Error)
            {
                WriteError(String.Empty, String.Empty, Error);
            }
        }

        #endregion *** CMS User Actions ***

        #region *** CMS Data Actions ***
        /// <summary>
        /// Remembers selectedObject for a later move. It is stored even when null, which clears any
        /// earlier pending object, and paste is enabled only when it is not null.
        /// </summary>
        private void tsmi_data_cut_Click(object sender, EventArgs e)
        {
            dataOperationObject = selectedObject;

            if (selectedObject != null)
            {
                dataOperation = DataOperationsEnum.Move;
                // The tree node is remembered so that a move can drop it from its old place
                // afterwards. A cut from the list names a child of the selected node (an item has none).
                dataOperationSourceNode = tv_main.SelectedNode;
                // For an item, or when no child folder matches by ID, FirstOrDefault returns null.
                // Paste then skips removing a tree node.
                if (dataOperationSourceNode.Tag != selectedObject)
                    dataOperationSourceNode = dataOperationSourceNode.Nodes.Cast<TreeNode>().FirstOrDefault(n => n.Tag is TSFolder
                        && selectedObject is TSFolder && ((TSFolder)n.Tag).ID == ((TSFolder)selectedObject).ID);
                DataCMS_EnablePaste(true);
            }
        }

        /// <summary>
        /// Remembers the object for a later copy. The source node is recorded too, but paste uses
        /// it only for moves.
        /// </summary>
        private void tsmi_data_copy_Click(object sender, EventArgs e)
        {
            dataOperationObject = selectedObject;

            if (dataOperationObject != null)
            {
                dataOperation = DataOperationsEnum.Copy;
                dataOperationSourceNode = tv_main.SelectedNode;
                DataCMS_EnablePaste(true);
            }
        }

        /// <summary>
        /// Pastes into the folder of the selected tree node; nothing happens unless that node's Tag
        /// is a TSFolder. Early returns for self-targets, circular moves and duplicate names skip
        /// the reset at the end, so the pending operation stays and can be pasted elsewhere.
        /// </summary>
        private void tsmi_data_paste_Click(object sender, EventArgs e)
        {
            String objectType = String.Empty;
            String operation = String.Empty;

            if (tv_main.SelectedNode.Tag is TSFolder)
            {
                try
                {
                    TSFolder destinationFolder = (TSFolder)tv_main.SelectedNode.Tag;
                    if (dataOperationObject is TSFolder)
                    {
                        objectType = "folder";
                        TSFolder sourceFolder = (TSFolder)dataOperationObject;
                        switch (dataOperation)
                        {
                            case DataOperationsEnum.Copy:
                                // A folder is compared with the destination by ID before any
                                // server call, so pasting onto itself is refused at once.
                                if (destinationFolder.ID == sourceFolder.ID)
                                {
                                    MessageBox.Show(this, String.Format("Cannot copy a folder to itself."), AdminConsole.Resources.MSG_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    return;
                                }

                                operation = "copying";

                                try
                                {
                                    sourceFolder.Copy(destinationFolder.ID);
                                }
                                catch (CircularDependencyException)
                                {
                                    MessageBox.Show(this, String.Format("Cannot copy a folder {0} to one of its child folders.", sourceFolder.Name), AdminConsole.Resources.MSG_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    return;
                                }
                                catch (System.Data.DuplicateNameException)
                                {
                                    MessageBox.Show(this, String.Format("Folder {0} already exists in the folder {1}.", sourceFolder.Name, destinationFolder.Name), AdminConsole.Resources.MSG_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    return;
                                }

                                break;
                            case DataOperationsEnum.Move:
                                if (destinationFolder.ID == sourceFolder.ID)
                                {
                                    MessageBox.Show(this, String.Format("Cannot move a folder to itself."), AdminConsole.Resources.MSG_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    return;
                                }

                                operation = "moving";
                                // The old parent is captured before Move, so its folder list can
                                // be reloaded afterwards.
                                TSFolder originalFolder = sourceFolder.Parent;

                                try
                                {
                                    sourceFolder.Move(destinationFolder.ID);
                                }
                                catch (CircularDependencyException)
                                {
                                    MessageBox.Show(this, String.Format("Cannot move a folder {0} to one of its child folders.", sourceFolder.Name), AdminConsole.Resources.MSG_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    return;
                                }
                                catch (System.Data.DuplicateNameException)
                                {
                                    MessageBox.Show(this, String.Format("Folder {0} already exists in the folder {1}.", sourceFolder.Name, destinationFolder.Name), AdminConsole.Resources.MSG_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    return;
                                }

                                if (originalFolder != null)
                                    originalFolder.ReloadFolders();
                                // The cut folder's old tree node is removed from its parent's
                                // Nodes. When no node was found at cut time, this is skipped.
                                if (dataOperationSourceNode != null)
                                    dataOperationSourceNode.Parent.Nodes.Remove(dataOperationSourceNode);
                                break;
                        }
                        // Both branches reload the destination and rebuild the selected node's
                        // subtree and the list, so the pasted object appears.
                        destinationFolder.ReloadFolders();
                        if (tv_main.SelectedNode.Tag is TSFolder)
                        {
                            checkAndFillFoldersInTree(tv_main.SelectedNode);
                            fillFoldersInList((TSFolder)tv_main.SelectedNode.Tag);
                        }
                    }
                    else if (dataOperationObject is TSItemHeader)
                    {
                        // Items get no check for being pasted onto themselves or into their own
                        // subfolders; only a duplicate name is handled specially. A move reloads
                        // the items of both the old and the new folder.
                        objectType = "item";
                        TSItemHeader itemHeader = (TSItemHeader)dataOperationObject;
                        switch (dataOperation)
                        {
                            case DataOperationsEnum.Copy:
                                operation = "copying";

                                try
                                {
                                    itemHeader.Copy(destinationFolder.ID);
                                }
                                catch (System.Data.DuplicateNameException)
                                {
                                    MessageBox.Show(this, String.Format("Item named {0} and of the same type already exists in the folder {1}.", itemHeader.Name, destinationFolder.Name), AdminConsole.Resources.MSG_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    return;
                                }
                                break;
                            case DataOperationsEnum.Move:
                                operation = "moving";
                                TSFolder originalFolder = itemHeader.Parent;

                                try
                                {
                                    itemHeader.Move(destinationFolder.ID);
                                }
                                catch (System.Data.DuplicateNameException)
                                {
                                    MessageBox.Show(this, String.Format("Item named {0} and of the same type already exists in the folder {1}.", itemHeader.Name, destinationFolder.Name), AdminConsole.Resources.MSG_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    return;
                                }
                                if (originalFolder != null)
                                    originalFolder.ReloadItems();
                                break;
                        }
                        destinationFolder.ReloadItems();
                        if (tv_main.SelectedNode.Tag is TSFolder)
                        {
                            checkAndFillFoldersInTree(tv_main.SelectedNode);
                            fillFoldersInList((TSFolder)tv_main.SelectedNode.Tag);
                        }
                    }
                    // Clearing the shared state and disabling paste means a cut or copy can be
                    // pasted only once.
                    dataOperationObject = null;
                    dataOperation = DataOperationsEnum.None;
                    dataOperationSourceNode = null;
                    DataCMS_EnablePaste(false);
                }
                catch (Exception Error)
                {
                    // operation and objectType keep their empty initial values if the failure
                    // happens before they are set. Example: a failure during Move gives "Error
                    // occured when moving the folder."
                    WriteError("tsmi_data_paste_Click",
                        String.Format("Error occured when {0} the {1}.", operation, objectType), Error);
                }
            }
        }

        /// <summary>
        /// Starts a label edit in whichever control has cms_data attached. The list needs exactly
        /// one selected row. In the tree, only folders are editable, and the public folder, matched
        /// by ID, is never renamed.
        /// </summary>
        private void tsmi_data_rename_Click(object sender, EventArgs e)
        {
            if (lv_data.ContextMenuStrip == cms_data)
            {
                if (lv_data.SelectedItems.Count != 1)
                    return;
                lv_data.LabelEdit = true;
                lv_data.Items[lv_data.SelectedIndices[0]].BeginEdit();
            }
            else if (tv_main.ContextMenuStrip == cms_data)
            {
                if (tv_main.SelectedNode.Tag is TSFolder)
                {
                    TSFolder hF = (TSFolder)tv_main.SelectedNode.Tag;
                    if (hF.ID == PublicFolder.ID)
                        return; // public folder
                    tv_main.LabelEdit = true;
                    tv_main.SelectedNode.BeginEdit();
                }
            }
        }
        #endregion *** CMS Data Actions ***
    }
}
