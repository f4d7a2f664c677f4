/*
 * Implements the main window's commands for folders, items, departments and user groups, the
 * toolbar buttons that forward to those handlers, and the server connection lifecycle. Connect
 * runs a login dialog loop. The first successful connect subscribes
 * CurrentSession_ConnectionStateChanged, which either binds the session's account and folders to
 * the tree or clears them. RefreshConnStatus, Disconnect and the reconnect prompts call that
 * handler directly, so the UI follows IsOnline even when no event fires. The handlers share
 * selectedObject, the pending cut/copy fields and the static Login and Password, which ReConnect
 * reuses to connect again without a dialog. Failures are logged and shown through WriteError.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;

using TalleLix.Common;
using DomainAdminConsole.Dialogs;

using OutShare.OlItems.Common;
using TeamServer.Client.SDK;
using TeamServer.Classes.Factory;
using TeamServer.Configuration;

using TeamServer.Logger;
using TeamServer.Utils;

using User = TeamServer.Client.SDK.TSUser;
using TeamServer.Interfaces;
using System.Drawing;

namespace DomainAdminConsole
{
    public partial class MainForm : Form, TalleLix.User.IReconnect
    {
        #region Main Methods

        /// <summary>
        /// Deletes the folder or item header held in selectedObject after a Yes/No prompt. The
        /// tree's selected node only gates entry and, for a folder, decides whether a tree node is
        /// removed. Any pending cut or copy of the object is cancelled first, and the object is
        /// then removed from its parent's collection. Exceptions go to WriteError with empty method
        /// and text, so the box shows only the exception message.
        /// </summary>
        private void tsmi_data_delete_Click(object sender, EventArgs e)
        {
            if (tv_main.SelectedNode == null)
            {
                return;
            }
            try
            {
                if (selectedObject != null)
                {
                    if (selectedObject is TSFolder)
                    {
                        TSFolder folder = (TSFolder)selectedObject;

                        DialogResult result = MessageBox.Show(this,
                           string.Format("Are you sure you want to delete the folder {0}?",
                           folder.Name),
                           DomainAdminConsole.Properties.Resources.MSG_CAPTION,
                           MessageBoxButtons.YesNo,
                           MessageBoxIcon.Question,
                           MessageBoxDefaultButton.Button1);

                        if (result != DialogResult.Yes)
                        {
                            return;
                        }

                        // The pending cut or copy is dropped before the removal, so a later paste
                        // cannot refer to the deleted folder.
                        checkAndRemoveMatch(selectedObject);

                        // The tree node is removed only when the selected node holds this same
                        // folder, matched by ID. When the folder was picked from the list while
                        // its parent is selected in the tree, no node is removed here.
                        TreeNode node = null;
                        if (tv_main.SelectedNode.Tag is TSFolder)
                        {
                            if (((TSFolder)tv_main.SelectedNode.Tag).ID == folder.ID)
                            {
                                node = tv_main.SelectedNode;
                            }
                        }

                        // The removal goes through the parent's Folders collection. When Parent is
                        // null nothing is removed from a collection, but a matching tree node is
                        // still taken out below.
                        if (folder.Parent != null)
                        {
                            folder.Parent.Folders.Remove(folder);
                        }

                        if (node != null)
                        {
                            // The previous visible node is read before Remove, while the node is
                            // still part of the tree.
                            TreeNode before = node.PrevVisibleNode;
                            node.Remove();
                            // The last node of the tree leaves no selection behind (Mono's tree); the
                            // node before it is selected then.
                            if (tv_main.SelectedNode == null)
                            {
                                tv_main.SelectedNode = before;
                            }
                        }

                        // Refills from the node that is selected after the removal, which may be
                        // the fallback node chosen just above.
                        checkAndFillFoldersInTree(tv_main.SelectedNode);
                    }
                    else if (selectedObject is TSItemHeader)
                    {
                        TSItemHeader item = (TSItemHeader)selectedObject;

                        DialogResult result = MessageBox.Show(this,
                            string.Format("Are you sure you want to delete the item {0}?",
                            item.Name),
                            DomainAdminConsole.Properties.Resources.MSG_CAPTION,
                            MessageBoxButtons.YesNo,
                            MessageBoxIcon.Question,
                            MessageBoxDefaultButton.Button1);

                        if (result != DialogResult.Yes)
                        {
                            return;
                        }

                        checkAndRemoveMatch(selectedObject);

                        // Only the parent's Items collection changes here. The list view is left
                        // to tv_main_AfterSelect below.
                        if (item.Parent != null)
                        {
                            item.Parent.Items.Remove(item);
                        }
                    }


                    // Re-runs the tree's selection handler with null sender and args for the node
                    // now selected. This also runs when selectedObject was neither a folder nor an
                    // item header.
                    tv_main_AfterSelect(null, null);
                }
            }
            catch (Exception exc)
            {
                MainForm.WriteError("", "", exc);
            }
        }

        /// <summary>
        /// Creates a subfolder under the folder held by the selected tree node, with the name and
        /// type chosen in NewFolderDialog. The new folder is locked before its type field is
        /// written and saved, and the finally block releases the lock whether or not the save
        /// worked. A duplicate name gets its own message; other failures go to WriteError. The tree
        /// and the list are refilled whenever the dialog returned OK, even after a failure.
        /// </summary>
        private void tsmi_data_newFolder_Click(object sender, EventArgs e)
        {
            TSFolder curFolder = null;
            try
            {
                if (tv_main.SelectedNode.Tag is TSFolder)
                {
                    curFolder = (TSFolder)tv_main.SelectedNode.Tag;
                    if (curFolder == null)
                    {
                        return;
                    }

                    NewFolderDialog dlg = new NewFolderDialog();
                    if (dlg.ShowDialog(this) == DialogResult.OK)
                    {
                        TSFolder folder = null;
                        try
                        {
                            // If Add throws, folder stays null and the finally block has nothing
                            // to unlock.
                            folder = curFolder.Folders.Add(dlg.FolderName);
                            // When Lock(true) returns false, neither the type field nor the save
                            // is written for the new folder.
                            if (folder.Lock(true))
                            {
                                // The type is stored as the integer's text under the
                                // FolderTypefield key; for example, a FolderTypeInt of 2 is
                                // written as "2".
                                folder.CustomFields[FolderTypefield] = dlg.FolderTypeInt.ToString();
                                folder.Save();
                            }
                        }
                        catch (System.Data.DuplicateNameException)
                        {
                            MessageBox.Show(this,
                                string.Format("A folder {0} already exists in this folder.", dlg.FolderName),
                                DomainAdminConsole.Properties.Resources.MSG_CAPTION,
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
                        }
                        catch (Exception exc)
                        {
                            MainForm.WriteError("tsmi_data_newFolder_Click", "Could not create or save folder.\r\n", exc);
                        }
                        finally
                        {
                            // Lock(false) runs for any folder that Add returned, even when
                            // Lock(true) returned false or Save threw.
                            if (folder != null)
                            {
                                folder.Lock(false);
                            }
                        }
                        // Both views are refilled from the parent folder, so the new folder shows
                        // in the tree and in the list.
                        checkAndFillFoldersInTree(tv_main.SelectedNode);
                        fillFoldersInList(curFolder);
                    }
                }
            }
            catch (Exception exc)
            {
                MainForm.WriteError("", "", exc);
            }
        }

        /// <summary>
        /// Releases the lock on an item in the data list. selectedObject only decides whether to go
        /// on; the header that is unlocked comes from the list's first selected item. The items of
        /// the selected tree folder are reloaded even when the unlock failed.
        /// </summary>
        private void tsmi_data_unlock_Click(object sender, EventArgs e)
        {
            if (selectedObject == null)
            {
                return;
            }

            try
            {
                if (selectedObject is TSItemHeader)
                {
                    // With no list selection, indexing SelectedItems[0] throws and the outer catch
                    // reports it through WriteError.
                    TSItemHeader header = (TSItemHeader)lv_data.SelectedItems[0].Tag;
                    if (header == null)
                    {
                        return;
                    }

                    try
                    {
                        // The lock is released on the full item behind the header, reached through
                        // header.Item.
                        header.Item.Lock(false);
                    }
                    catch (Exception exc)
                    {
                        MainForm.WriteError("tsmi_data_unlock_Click", "Could not unlock the item.", exc);
                    }
                    // The list is refilled from the tree's selected folder, its items read again,
                    // so that the locked-by column reflects the change.
                    ((TSFolder)tv_main.SelectedNode.Tag).ReloadItems();
                    fillFoldersInList((TSFolder)tv_main.SelectedNode.Tag);
                }
            }
            catch (Exception exc)
            {
                MainForm.WriteError("", "", exc);
            }
        }

        /// <summary>
        /// Opens the permissions dialog only when a folder is selected. Item headers and other
        /// objects do nothing here.
        /// </summary>
        private void tsmi_data_permissions_Click(object sender, EventArgs e)
        {
            if (selectedObject == null)
            {
                return;
            }

            try
            {
                if (selectedObject is TSFolder)
                {
                    var curFolder = (TSFolder)selectedObject;
                    // The public folder, matched by ID against MainForm.PublicFolder, opens
                    // read-only; every other folder opens editable.
                    bool editable = !(curFolder.ID == MainForm.PublicFolder.ID);
                    var dialog = new FolderPermissionsDialog(curFolder, editable);
                    dialog.ShowDialog(this);
                }
            }
            catch (Exception exc)
            {
                MainForm.WriteError("", "", exc);
            }
        }

        /// <summary>
        /// Cancels the pending cut or copy when obj is the very object it refers to, compared by
        /// reference. It clears the operation, the object and the source node, and disables paste.
        /// The delete handlers call it before removing an object, so a later paste cannot act on
        /// something that is gone.
        /// </summary>
        private void checkAndRemoveMatch(object obj)
        {
            if (dataOperationObject == obj)
            {
                dataOperationObject = null;
                dataOperation = DataOperationsEnum.None;
                dataOperationSourceNode = null;

                DataCMS_EnablePaste(false);
            }
        }

        /// <summary>
        /// These context-menu entries reuse the department list's double-click handler and the main
        /// menu's new-department handler.
        /// </summary>
        private void tsmi_domainList_open_Click(object sender, EventArgs e)
        {
            lv_departments_DoubleClick(sender, e);

        }

        private void tsmi_domainList_newDepartment_Click(object sender, EventArgs e)
        {
            newDepartmentToolStripMenuItem_Click(sender, e);
        }

        /// <summary>
        /// Shows details only when exactly one entry is selected and it is a department
        /// (TSAccount). User groups are ignored.
        /// </summary>
        private void tsmi_domainList_view_Click(object sender, EventArgs e)
        {
            if (lv_departments.SelectedItems.Count != 1)
            {
                return;
            }
            object obj = lv_departments.SelectedItems[0].Tag;
            if (obj is TSAccount)
            {
                ViewDepartment((TSAccount)obj);
            }
        }

        /// <summary>
        /// Adds a user group with a free default name to the department of the selected department
        /// tree node. A list entry is then added for it and an in-place rename is started on it, so
        /// the user can type the real name right away.
        /// </summary>
        private void tsmi_domainList_newUserGroup_Click(object sender, EventArgs e)
        {
            try
            {
                TreeNode selNode = GetSelectedDepartmentTreeNode();
                if (selNode.Tag is TSAccount)
                {
                    // Tracing the loop: if "User group" and "User group (1)" exist, the first pass
                    // tries "User group (1)", the second tries "User group (2)", and the loop
                    // stops there because that name is free.
                    string newName = "User group";
                    string basename = newName;
                    int trials = 1;

                    TSAccount tsintAccount = (TSAccount)(selNode.Tag);
                    // Each test passes the department's ID along with the candidate name.
                    while (TSUserGroup.Exists(newName, tsintAccount.ID))
                    {
                        newName = basename + " (" + trials + ")";
                        trials++;
                    }

                    TSUserGroup grp = null;
                    try
                    {
                        grp = tsintAccount.UserGroups.Add(newName);
                        var newVi = AddUserGroupToDepartmentsList(grp, tsintAccount);
                        // The label edit renames the selected item, so the new one is selected.
                        lv_departments.SelectedItems.Clear();
                        newVi.Selected = true;
                        // BeginEdit needs LabelEdit to be true on the ListView, so it is switched
                        // on before the edit starts.
                        lv_departments.LabelEdit = true;
                        newVi.BeginEdit();
                    }
                    catch (Exception exc)
                    {
                        MainForm.WriteError("tsmi_domainList_newUserGroup_Click", "Could not create a new user group.", exc);
                        return;
                    }
                }


            }
            catch (Exception exc)
            {
                MainForm.WriteError("", "", exc);
            }
        }

        /// <summary>
        /// Starts an in-place rename of the single selected department list entry. LabelEdit is
        /// switched on first because BeginEdit requires it.
        /// </summary>
        private void tsmi_domainList_rename_Click(object sender, EventArgs e)
        {
            if (lv_departments.SelectedItems.Count != 1)
            {
                return;
            }

            lv_departments.LabelEdit = true;
            lv_departments.SelectedItems[0].BeginEdit();
        }

        /// <summary>
        /// Deletes the single selected department or user group after a Yes/No prompt. The object
        /// is removed from its parent's collection and its entry is taken out of the list. Entries
        /// with any other tag return without refreshing. Exceptions outside the inner try blocks go
        /// to WriteError with only the exception message.
        /// </summary>
        private void tsmi_domainList_delete_Click(object sender, EventArgs e)
        {
            if (lv_departments.SelectedItems.Count != 1)
            {
                return;
            }
            try
            {
                if (lv_departments.SelectedItems[0].Tag is TSAccount)
                {
                    TSAccount account = (TSAccount)lv_departments.SelectedItems[0].Tag;

                    DialogResult result = MessageBox.Show(this,
                        string.Format("Are you sure you want to delete Department {0} and all its sub-departments?",
                        account.Name),
                        DomainAdminConsole.Properties.Resources.MSG_CAPTION,
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Question,
                        MessageBoxDefaultButton.Button1);

                    if (result != DialogResult.Yes)
                    {
                        return;
                    }

                    // A department without a Parent is neither removed nor taken out of the list,
                    // even after the user answers Yes.
                    TSAccount parent = account.Parent;
                    if (parent != null)
                    {
                        // Remove from tree node structure
                        TreeNode node = GetSelectedDepartmentTreeNode();
                        // The matching child is found by account ID among the selected tree node's
                        // children. The loop breaks right after Remove, so enumeration does not
                        // continue over the changed collection.
                        foreach (TreeNode nod in tv_main.SelectedNode.Nodes)
                        {
                            if (nod.Tag is TSAccount)
                            {
                                if (((TSAccount)(nod.Tag)).ID == account.ID)
                                {
                                    tv_main.SelectedNode.Nodes.Remove(nod);
                                    break;
                                }
                            }
                        }


                        try
                        {
                            // The list entry is removed only after the parent's collection
                            // accepted the removal; a throw leaves the entry in the list.
                            parent.Departments.Remove(account);
                            lv_departments.Items.Remove(lv_departments.SelectedItems[0]);
                        }
                        catch (Exception exc)
                        {
                            MainForm.WriteError("tsmi_domainList_delete_Click", "Could not delete selected department.", exc);
                        }
                    }
                }
                else if (lv_departments.SelectedItems[0].Tag is TSUserGroup)
                {
                    TSUserGroup group = (TSUserGroup)lv_departments.SelectedItems[0].Tag;

                    DialogResult result = MessageBox.Show(this, string.Format("Are you sure you want to delete the user group {0}?",
                        group.Name),
                        DomainAdminConsole.Properties.Resources.MSG_CAPTION,
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Question,
                        MessageBoxDefaultButton.Button1);

                    if (result != DialogResult.Yes)
                    {
                        return;
                    }

                    TSAccount parent = group.Parent;
                    if (parent != null)
                    {
                        try
                        {
                            parent.UserGroups.Remove(group);
                            lv_departments.Items.Remove(lv_departments.SelectedItems[0]);
                        }
                        catch (Exception exc)
                        {
                            MainForm.WriteError("tsmi_domainList_delete_Click", "Could not delete selected user group.", exc);
                        }
                    }

                }

                else
                {
                    return;
                }

                // Re-runs the list's selection handler after the entry is gone, whichever kind was
                // deleted.
                lv_departments_SelectedIndexChanged(null, null);


            }
            catch (Exception exc)
            {
                MainForm.WriteError("", "", exc);
            }
        }

        #endregion

        #region Main Toolbar Events

        /// <summary>
        /// Back and Forward move the position in History, and UpdateHistory runs after each step.
        /// </summary>
        private void tsb_back_Click(object sender, EventArgs e)
        {
            History.Back();
            UpdateHistory();
        }

        private void tsb_forward_Click(object sender, EventArgs e)
        {
            History.Forward();
            UpdateHistory();
        }

        /// <summary>
        /// Moves the tree selection to the parent node. At a root node, or with no selection,
        /// nothing happens.
        /// </summary>
        private void tsb_up_Click(object sender, EventArgs e)
        {
            if (tv_main.SelectedNode != null)
            {
                if (tv_main.SelectedNode.Parent != null)
                {
                    tv_main.SelectedNode = tv_main.SelectedNode.Parent;
                }
            }
        }

        /// <summary>
        /// The main toolbar buttons call the matching menu handlers, so each button and its menu
        /// entry share one code path.
        /// </summary>
        private void tsb_refresh_Click(object sender, EventArgs e)
        {
            refreshToolStripMenuItem_Click(sender, e);
        }

        private void tsb_signIn_Click(object sender, EventArgs e)
        {
            signInToolStripMenuItem_Click(sender, e);
        }

        private void tsb_signOut_Click(object sender, EventArgs e)
        {
            signOutToolStripMenuItem_Click(sender, e);
        }

        private void tsb_help_Click(object sender, EventArgs e)
        {
            helpToolStripMenuItem_Click(sender, e);
        }

        #endregion

        #region Domain Toolbar Events

        /// <summary>
        /// The domain toolbar buttons forward to the department and user handlers of the menus.
        /// </summary>
        private void tsb_domain_newDepartment_Click(object sender, EventArgs e)
        {
            newDepartmentToolStripMenuItem_Click(sender, e);
        }

        private void tsb_domain_newUser_Click(object sender, EventArgs e)
        {
            addUserNewToolStripMenuItem_Click(sender, e);
        }

        private void tsb_domain_delete_Click(object sender, EventArgs e)
        {
            tsmi_domain_deleteDepartment_Click(sender, e);
        }

        #endregion

        #region Data Toolbar Events

        /// <summary>
        /// The data toolbar buttons forward to the tsmi_data_* handlers, including their checks on
        /// the current selection.
        /// </summary>
        private void tsb_data_newFolder_Click(object sender, EventArgs e)
        {
            tsmi_data_newFolder_Click(sender, e);
        }

        private void tsb_data_cut_Click(object sender, EventArgs e)
        {
            tsmi_data_cut_Click(sender, e);
        }

        private void tsb_data_copy_Click(object sender, EventArgs e)
        {
            tsmi_data_copy_Click(sender, e);
        }

        private void tsb_data_paste_Click(object sender, EventArgs e)
        {
            tsmi_data_paste_Click(sender, e);
        }

        private void tsb_data_delete_Click(object sender, EventArgs e)
        {
            tsmi_data_delete_Click(sender, e);
        }

        private void tsb_data_permissions_Click(object sender, EventArgs e)
        {
            tsmi_data_permissions_Click(sender, e);
        }

        #endregion

        #region Main Connection Methods

        /// <summary>
        /// Shows the connect dialog, filled with the given login or else the last saved one, and
        /// repeats until a session exists or the user cancels. On success the login is saved to
        /// settings, and the credentials are kept in static fields for ReConnect. A user who is not
        /// an administrator is disconnected again with an "Access denied" message. The UI is then
        /// synced through RefreshConnStatus. Unexpected errors outside the loop are reported
        /// through WriteError.
        /// </summary>
        public void Connect(string login)
        {
            try
            {
                bool passwordNeeded = false;

                SetStatus(DomainAdminConsole.Properties.Resources.ERR_MAIN_CONNECTING);

                // Any connect progress bar that is still showing is hidden before the dialog
                // opens.
                Progress.HideProgressBar(MainForm.ProgressBarCodes.Connect.ToString(),this);
                DialogResult result = DialogResult.OK;

                // One dialog instance serves every retry, and its password always starts empty.
                ConnectDialog dlg = new ConnectDialog(string.IsNullOrEmpty(login) ? DomainAdminConsole.Properties.Settings.Default.LastLogin : login, "");
                bool first = false;
                do
                {
                    // first is computed again on each pass. After a failed attempt that left no
                    // session, the next success still subscribes the handler, and later reconnects
                    // do not add a second subscription.
                    first = TSSession.CurrentSession == null;

                    result = dlg.ShowDialog(this);

                    if (result == DialogResult.OK)
                    {
                        try
                        {
                            Progress.ShowProgressBar(MainForm.ProgressBarCodes.Connect.ToString(), "Connecting to server...", false,this);

                            TSSession.Connect(dlg.Login, dlg.Password, ConnectionModeEnum.tsConnectionTCPIP, MainForm.DomainAdminConsoleGuid);

                            if (first)
                            {
                                TSSession.ConnectionStateChanged += new EventStateChangedHandler(CurrentSession_ConnectionStateChanged);

                                ConnectionStateEnum state = TSSession.CurrentSession.ConnectionState;
                            }
                            // The login is saved only after TSSession.Connect returned without
                            // throwing.
                            DomainAdminConsole.Properties.Settings.Default.LastLogin = dlg.Login;
                            DomainAdminConsole.Properties.Settings.Default.Save();
                            passwordNeeded = false;
                            // These static copies let ReConnect() reconnect later without showing
                            // a dialog.
                            MainForm.Login = dlg.Login;
                            MainForm.Password = dlg.Password;
                        }
                        catch (AuthorizationException)
                        {
                            Progress.HideProgressBar(MainForm.ProgressBarCodes.Connect.ToString(),this);
                            MessageBox.Show(this, "Could not connect with give user name and/or password.",
                                DomainAdminConsole.Properties.Resources.MSG_CAPTION,
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
                            // A failure sets passwordNeeded, so the loop shows the same dialog
                            // instance again.
                            passwordNeeded = true;
                        }
                        catch (ConnectionException)
                        {
                            Progress.HideProgressBar(MainForm.ProgressBarCodes.Connect.ToString(),this);
                            MessageBox.Show(this, "Connection with server could not be established.",
                                "Could not connect.",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
                            passwordNeeded = true;
                        }
                        catch (Exception exc)
                        {
                            Progress.HideProgressBar(MainForm.ProgressBarCodes.Connect.ToString(),this);
                            MainForm.WriteError("Connect", "Could not connect.", exc);
                            passwordNeeded = true;
                        }
                        finally
                        {
                            // The finally block hides the bar on the success path too; on the
                            // failure paths it has already been hidden before the message box.
                            Progress.HideProgressBar(MainForm.ProgressBarCodes.Connect.ToString(), this);
                        }
                    }
                    else
                    {
                        passwordNeeded = false;
                        SetStatus(DomainAdminConsole.Properties.Resources.ERR_MAIN_DISCONNECTED);
                        // In the add-new-user start mode the form is hidden (see MainForm_Shown),
                        // so cancelling the login closes it instead of leaving an invisible
                        // window.
                        switch (this.CustomStartAction)
                        {
                            case CustomStartActionsEnum.AddNewUser:
                                this.Close();
                                break;
                        }
                    }

                    // Any pass that ends without a session asks again, unless the dialog was
                    // cancelled; the check below overrides that.
                    if (TSSession.CurrentSession == null)
                    {
                        passwordNeeded = true;
                    }

                    // Only Cancel breaks out of the loop. Another non-OK result with no session
                    // leads to another pass.
                    if (result == DialogResult.Cancel)
                    {
                        passwordNeeded = false;
                        break;
                    }

                } while (passwordNeeded);

                // The administrator check runs only when both a session and its current user
                // exist.
                if (TSSession.CurrentSession != null)
                {
                    if (TSSession.CurrentSession.CurrentUser != null)
                    {
                        if (!TSSession.CurrentSession.CurrentUser.IsAdministrator)
                        {
                            // Disconnect already calls RefreshConnStatus, so the early return
                            // skips only the second refresh at the end.
                            Disconnect();
                            MessageBox.Show(this, "Only administrators are allowed to use Service Account Administration Console.",
                                "Access denied", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }
                    }
                }

                RefreshConnStatus();
            }
            catch (Exception ex)
            {
                MainForm.WriteError("Connect", null, ex);
            }
        }

        /// <summary>
        /// Closes the current session if there is one, then always syncs the UI with the resulting
        /// state.
        /// </summary>
        public void Disconnect()
        {
            if (TSSession.CurrentSession != null)
            {
                TSSession.CurrentSession.Disconnect();
            }
            RefreshConnStatus();
        }

        /// <summary>
        /// Calls the state handler directly with the state IsOnline reports. This updates the UI
        /// even where no event fires, such as after an explicit Disconnect or a failed first
        /// connect.
        /// </summary>
        private void RefreshConnStatus()
        {
            if (MainForm.IsOnline())
            {
                CurrentSession_ConnectionStateChanged(ConnectionStateEnum.tsstConnected);
            }
            else
            {
                CurrentSession_ConnectionStateChanged(ConnectionStateEnum.tsstDisconnected);
            }
        }

        /// <summary>
        /// Reports online only when a session exists, its state is not Disconnected, and
        /// CheckConnection(false) succeeds. The live check runs only when the first two tests pass.
        /// </summary>
        public static bool IsOnline()
        {
            if (TSSession.CurrentSession == null)
            {
                return false;
            }
            // Is disconnected
            if (TSSession.CurrentSession.ConnectionState == ConnectionStateEnum.tsstDisconnected)
            {
                return false;
            }
            // Has lost contact
            if (!TSSession.CurrentSession.CheckConnection(false))
            {
                return false;
            }

            return true;

        }

        /// <summary>
        /// Offers a reconnect when offline. It returns true when online and false when the
        /// connection was found lost.
        /// </summary>
        public static bool CheckConnection(Form sourceForm)
        {
            // The reconnect is offered interactively (automatically is false). False is returned
            // even if the user then reconnects successfully.
            if (!MainForm.IsOnline())
            {
                MainForm.ReConnect(false, sourceForm, null);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Reconnects silently with the stored Login and Password while showing a progress bar. Any
        /// exception becomes a false result, and the finally block hides the bar on both paths.
        /// </summary>
        public static bool ReConnect()
        {
            try
            {
                Progress.HideProgressBar(MainForm.ProgressBarCodes.Reconnect.ToString());
                Progress.ShowProgressBar(MainForm.ProgressBarCodes.Reconnect.ToString(), "Reconnecting...", false);
                TSSession.Connect(MainForm.Login, MainForm.Password, ConnectionModeEnum.tsConnectionTCPIP, MainForm.DomainAdminConsoleGuid);
            }
            catch
            {
                return false;
            }
            finally
            {
                Progress.HideProgressBar(MainForm.ProgressBarCodes.Reconnect.ToString());
            }
            return true;
        }

        /// <summary>
        /// Walks the Owner chain from sourceForm to the first MainForm and hands the call to that
        /// form's IReconnect implementation. With a null sourceForm, or no MainForm in the chain,
        /// it returns false and does nothing. For example, a dialog owned by a dialog owned by
        /// MainForm reaches the main form in two steps.
        /// </summary>
        public static bool ReConnect(bool automatically, Form sourceForm, ConnectionException exc)
        {
            Form parent = sourceForm;

            while (parent != null)
            {
                if (parent is MainForm)
                {
                    break;
                }
                parent = parent.Owner;
            }

            if (parent == null)
            {
                return false;
            }

            if (parent is MainForm)
            {
                return ((TalleLix.User.IReconnect)parent).ReConnect(automatically, sourceForm, exc);
            }

            return false;
        }

        /// <summary>
        /// In automatic mode it tries ReConnect() once, without asking. Otherwise it asks Yes/No
        /// until the matter is settled. Yes tries to reconnect and, on failure, asks again with a
        /// retry message. No closes every form from sourceForm up to MainForm and syncs the UI as
        /// offline. True is returned only after a successful reconnect.
        /// </summary>
        bool TalleLix.User.IReconnect.ReConnect(bool automatically, Form sourceForm, ConnectionException exc)
        {
            Progress.HideProgressBar(MainForm.ProgressBarCodes.Reconnect.ToString());
            bool retVal = false;
            if (automatically)
            {
                retVal = MainForm.ReConnect();
            }
            else
            {
                // With no exception the message starts with the line break instead of an error
                // text.
                string msg = (exc != null ? exc.Message : "") + "\r\nIf you want to continue you need to reestablish connection with server. \r\n\r\nAttempt to reconnect?";

                string caption = "Connection lost.";

                bool pCed = true;
                while (pCed)
                {
                    DialogResult dr = MessageBox.Show(this,
                   msg, caption,
                   MessageBoxButtons.YesNo,
                   MessageBoxIcon.Question,
                   MessageBoxDefaultButton.Button1);

                    switch (dr)
                    {
                        case DialogResult.Yes:
                            if (MainForm.ReConnect())
                            {
                                retVal = true;
                                pCed = false;
                            }
                            else
                            {
                                pCed = true;
                                retVal = false;
                                msg = "Connection attempt failed. \r\nRetry?";
                                caption = "Retry?";
                            }
                            break;

                        case DialogResult.No:
                            if (sourceForm != null)
                            {
                                Form cur = sourceForm;
                                // The static overload reaches this method only after finding a
                                // MainForm in sourceForm's owner chain. The walk stops there, so
                                // the main form itself stays open.
                                while (!(cur is MainForm))
                                {
                                    // Setting DialogResult to Cancel before Close gives any modal
                                    // caller a Cancel result.
                                    cur.DialogResult = DialogResult.Cancel;
                                    cur.Close();
                                    cur = cur.Owner;
                                }
                            }
                            retVal = false;
                            pCed = false;
                            RefreshConnStatus();
                            break;
                    }
                }
            }

            return retVal;
        }

        /// <summary>
        /// Rebuilds or clears the UI for the new connection state; any state other than Connected
        /// counts as offline. When connected, it binds the session's account, root folder and
        /// public folder to the tree, fills the tree, swaps sign-in for sign-out and runs the start
        /// action. When offline, it disposes those objects, empties the tree nodes and the lists,
        /// and logs memory use. Both paths end by re-running the tree selection handler, except
        /// when the connected path returns early after logging an error.
        /// </summary>
        private void CurrentSession_ConnectionStateChanged(ConnectionStateEnum state)
        {
            // online
            if (state == ConnectionStateEnum.tsstConnected)
            {
                try
                {
                    Progress.HideProgressBar(MainForm.ProgressBarCodes.Connect.ToString());
                    Progress.HideProgressBar(MainForm.ProgressBarCodes.Reconnect.ToString());

                    try
                    {
                        // Domain transfers are handled only for account administrators. A failure
                        // there is logged and ends the handler before anything is bound to the new
                        // session.
                        if (TSSession.CurrentSession.CurrentUser.IsAccountAdministrator)
                        {
                            HandleAllDomainTransfers();
                        }
                    }
                    catch (Exception ex)
                    {
                        TSLogger.LogError("DomainAdmin.CurrentSession_ConnectionStateChanged", ex);
                        return;
                    }

                    Account = TSSession.CurrentSession.Administration;
                    RootFolder = TSSession.CurrentSession.RootFolder;

                    Node_DepsAndUsers.Tag = Account;
                    PublicFolder = RootFolder.PublicFolder;

                    // Each field name is a class table alias plus a suffix; with a user alias of
                    // "U", the locked-by field would be "U_LockedBy".
                    LockedByField = string.Format("{0}_LockedBy", ClassFactory.GetClassInfo(TeamServer.Configuration.Class.clUser).TableAlias);
                    SubjectField = string.Format("{0}_Subject", ClassFactory.GetClassInfo(TeamServer.Configuration.Class.clMessage).TableAlias);

                    // The two field names are given to the public folder before its tree node is
                    // tagged and filled below.
                    PublicFolder.SetItemFields(new string[] { LockedByField, SubjectField });
                    Node_PublicFolders.Tag = PublicFolder;
                    // An expanded node is refilled now. A collapsed node gets only AddEmptyNode,
                    // leaving its folders to be filled later.
                    if (Node_PublicFolders.IsExpanded)
                    {
                        checkAndFillFoldersInTree(Node_PublicFolders);
                    }
                    else
                    {
                        AddEmptyNode(Node_PublicFolders);
                    }
                    fillDepartmentsInTree(Node_DepsAndUsers);
                    SetStatus(DomainAdminConsole.Properties.Resources.ERR_MAIN_ONLINE);
                    signInToolStripMenuItem.Visible = tsb_signIn.Visible = false;
                    signOutToolStripMenuItem.Visible = tsb_signOut.Visible = true;
                    SetMainMenu(tv_main.SelectedNode.Tag);


                    switch (this.CustomStartAction)
                    {
                        case CustomStartActionsEnum.None:
                            break;
                        // In add-new-user mode, AddNewUser repeats while it returns OK and the
                        // user answers Yes to adding another user. The form then closes, whether
                        // or not a user was added and even when offline.
                        case CustomStartActionsEnum.AddNewUser:
                            if (MainForm.IsOnline())
                            {
                                bool pCed = true;
                                while (pCed)
                                {
                                    if (DialogResult.OK != this.AddNewUser())
                                    {
                                        pCed = false;
                                    }
                                    else
                                    {
                                        if (DialogResult.Yes != MessageBox.Show(this,
                                                DomainAdminConsole.Properties.Resources.MAIN_CREATE_ANOTHER_USER,
                                                DomainAdminConsole.Properties.Resources.MSG_CAPTION,
                                                MessageBoxButtons.YesNo,
                                                MessageBoxIcon.Question))
                                        {
                                            pCed = false;
                                        }

                                    }

                                }

                            }

                            this.Close();

                            break;
                        default:
                            break;
                    }

                }
                catch (Exception ex)
                {
                    TSLogger.LogError("DomainAdmin.CurrentSession_ConnectionStateChanged", ex);
                    return;
                }
            }
            else // offline
            {
                try
                {
                    // Account and PublicFolder are disposed and set to null, while RootFolder is
                    // only dropped. The null checks make a repeated offline call harmless.
                    if (Account != null)
                    {
                        Account.Dispose();
                        Account = null;
                    }

                    RootFolder = null;
                    if (PublicFolder != null)
                    {
                        PublicFolder.Dispose();
                        PublicFolder = null;
                    }

                    // The departments node gets back the SpecialTreeNodeTypesEnum tag it carries
                    // while no account is bound.
                    Node_DepsAndUsers.Tag = MainForm.SpecialTreeNodeTypesEnum.DepsAndUsers;
                    Node_DepsAndUsers.Nodes.Clear();

                    Node_PublicFolders.Tag = null;
                    Node_PublicFolders.Nodes.Clear();

                    lv_departments.Items.Clear();
                    lv_users.Items.Clear();
                    lv_data.Items.Clear();



                    // Offline the selection may be empty, so null is passed to SetMainMenu instead
                    // of reading a tag.
                    if (tv_main.SelectedNode == null)
                    {
                        SetMainMenu(null);
                    }
                    else
                    {
                        SetMainMenu(tv_main.SelectedNode.Tag);
                    }
                    SetStatus(DomainAdminConsole.Properties.Resources.ERR_MAIN_DISCONNECTED);
                    signInToolStripMenuItem.Visible = tsb_signIn.Visible = true;
                    signOutToolStripMenuItem.Visible = tsb_signOut.Visible = false;

                    // GetTotalMemory(false) reads the managed heap size without forcing a
                    // collection, and the value is logged as a size string.
                    double memoryUsage = 0;
                    memoryUsage = GC.GetTotalMemory(false);
                    TSLogger.LogPerformance("MainForm", string.Format("Memory Usage: {0}", Functions.GetSizeString(memoryUsage)));
                }
                catch 
                {
                } 
            }
            tv_main_AfterSelect(null, null);
        }

        #endregion

        #region Status Methods

        private void SetStatus(string text)
        {
            SetStatus(text, false);
        }

        /// <summary>
        /// When immediate is true, Application.DoEvents processes pending messages so the label
        /// repaints before a blocking step that follows.
        /// </summary>
        private void SetStatus(string text, bool immediate)
        {
            toolStripStatusLabel1.Text = text;

            if (immediate)
            {
                Application.DoEvents();
            }
        }

        private void AppendStatus(string text)
        {
            AppendStatus(text, false);
        }

        /// <summary>
        /// The text is appended without any separator, so callers include their own spacing.
        /// </summary>
        private void AppendStatus(string text, bool immediate)
        {
            toolStripStatusLabel1.Text += text;
            if (immediate)
            {
                Application.DoEvents();
            }
        }

        #endregion

        #region Error Handling Methods

        public static void WriteError(string method, string text)
        {
            MainForm.WriteError(method, text, null);
        }

        public static void WriteError(string text)
        {
            MainForm.WriteError(null, text, null);
        }

        public static void WriteError(string method, Exception exc)
        {
            MainForm.WriteError(method, null, exc);
        }

        /// <summary>
        /// The shown message is text, then the exception message after a blank line; either part
        /// may be missing. For example, ("Connect", "Could not connect.", exc) shows "Could not
        /// connect.", an empty line, then exc.Message. The log always gets method + " &gt;&gt; " +
        /// text, even when either is null. The box has no owner window, and with no text and no
        /// exception it is empty.
        /// </summary>
        public static void WriteError(string method, string text, Exception exc)
        {
            string errorString = string.Empty;
            if (!string.IsNullOrEmpty(text))
            {
                errorString += text;
            }
            if (exc != null)
            {
                errorString += (string.IsNullOrEmpty(errorString) ? "" : "\r\n\r\n") +
                    exc.Message;
            }
            TSLogger.LogError(method + " >> " + text, exc);

            MessageBox.Show(errorString, "Warning",
                MessageBoxButtons.OK,
                MessageBoxIcon.Warning);
        }

        #endregion

        #region Main Events

        /// <summary>
        /// DebuggerStepThrough keeps the debugger from stepping into this method, which runs for
        /// every window message. MSG_SHOW brings the window forward. WM_QUERYENDSESSION (0x0011) is
        /// the Windows query sent before the session ends; when ProcessRestartMessage accepts it,
        /// the form disconnects and closes. base.WndProc runs in every case, so default handling
        /// continues.
        /// </summary>
        [DebuggerStepThrough]
        protected override void WndProc(ref Message m)
        {
            const int WM_QUERYENDSESSION = 0x0011;

            if (m.Msg == MainForm.MSG_SHOW)
            {
                this.ActivateForm();
            }

            if (m.Msg == WM_QUERYENDSESSION)
            {
                if (TSVistaSupport.ProcessRestartMessage(ref m))
                {
                    this.Disconnect();
                    this.DialogResult = System.Windows.Forms.DialogResult.OK;
                    this.Close();
                }
            }

            base.WndProc(ref m);
        }

        private void MainForm_Resize(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// The session library is initialized and given the application data here, before Shown
        /// calls Connect. sc_main is moved into sc_global's second panel, and the three right-side
        /// views are stacked at the same origin and size so that SetRightSideView can switch
        /// between them by visibility.
        /// </summary>
        private void MainForm_Load(object sender, EventArgs e)
        {
            TSSession.Initialize();
            TSSession.SetApplicationData(MainForm.DomainAdminConsoleGuid, MainForm.ApplicationVersion, OutShareSettings.OutShareVersion);

            sc_global.Dock = DockStyle.Fill;
            // A control has only one parent, so sc_main is taken off the form before it is added
            // to sc_global.Panel2.
            this.Controls.Remove(sc_main);
            sc_global.Panel2.Controls.Add(sc_main);

            p_data.Location = new Point(0, 0);
            p_data.Size = sc_main.Panel2.Size;

            sc_departments.Location = new Point(0, 0);
            sc_departments.Size = sc_main.Panel2.Size;

            p_licenses.Location = new Point(0, 0);
            p_licenses.Size = sc_main.Panel2.Size;

            ResizeToolBars();
        }

        /// <summary>
        /// In add-new-user mode the form is hidden and removed from the taskbar before connecting,
        /// so only the dialogs appear. An empty MainForm.Login makes Connect fall back to the last
        /// saved login.
        /// </summary>
        private void MainForm_Shown(object sender, EventArgs e)
        {
            switch (this.CustomStartAction)
            {
                case CustomStartActionsEnum.AddNewUser:
                    this.Hide();
                    this.Visible = false;
                    this.ShowInTaskbar = false;
                    break;
            }
            this.Connect(MainForm.Login);
        }

        #endregion

        #region Right Side Methods
        /// <summary>
        /// Makes exactly one of the three right-side panels visible and brings it to the front. Any
        /// other enum value leaves them unchanged.
        /// </summary>
        private void SetRightSideView(RightSideViewEnum viewType)
        {
            switch (viewType)
            {
                case RightSideViewEnum.Data:
                    this.p_data.BringToFront();
                    this.p_data.Visible = true;
                    this.sc_departments.Visible = false;
                    this.p_licenses.Visible = false;

                    break;
                case RightSideViewEnum.Departments:
                    this.sc_departments.BringToFront();
                    this.sc_departments.Visible = true;
                    this.p_data.Visible = false;
                    this.p_licenses.Visible = false;
                    break;
                case RightSideViewEnum.Licenses:
                    this.p_licenses.BringToFront();
                    this.p_licenses.Visible = true;
                    this.p_data.Visible = false;
                    this.sc_departments.Visible = false;
                    break;
                default:
                    break;
            }

        }
        #endregion

        #region Pseudo-method: Window activation

        private void ActivateForm()
        {
            ActivateForm(this);
        }

        /// <summary>
        /// Activates the form, raises it in the z-order, then gives it focus.
        /// </summary>
        public static void ActivateForm(Form form)
        {
            form.Activate();
            form.BringToFront();
            form.Focus();
        }
        #endregion
    }
}
