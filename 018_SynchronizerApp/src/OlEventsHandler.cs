/*
 * Mirrors Outlook folder and item events into the synchronization store. Where the user lacks
 * rights on a public or shared folder, it undoes the change in Outlook instead. Each public
 * handler holds the static eventLockObject, so within this class one handler runs at a time; it
 * also attaches its thread to the current session and logs entry and exit. getPublicShared
 * classifies the target as 0 (neither), 1 (public) or 2 (shared), and CheckPermissions then
 * decides whether the change is accepted or reverted. Most dialogs run from one-shot
 * System.Threading.Timer callbacks on thread-pool threads, which attach to the session again.
 * Accepted item changes are recorded as resend entries and handed to a save thread rather than
 * uploaded here.
 */
using System;
using System.Collections;
using System.Threading;

#region OutShare

using OutShare.OlItems.Common;
using TalleLix.SDK;

using OutlookProvider;

using TeamServer.Client.OutlookItems;
using TeamServer.Logger;

#endregion OutShare

namespace SynchronizerApp
{
    internal class OlEventsHandler
    {
        /// <summary>
        /// Carries the Outlook parent folder and the stored folder ID through the single state
        /// argument of a timer callback, from RestoreDefaultFolder to timerEvent_deleteRoot.
        /// </summary>
        private struct DefFolderProp
        {
            public MAPIFolder parent;
            public int folderID;
        }
        /// <summary>
        /// Shared by every handler for permission checks and for looking up existing server folders
        /// by name.
        /// </summary>
        private static TeamServer.DataAdapters.ItemAdapter itemAdapter = new TeamServer.DataAdapters.ItemAdapter();
        private static Hashtable forbidenFolders = new Hashtable();
        /// <summary>
        /// Serializes the event handlers. OnItemChanged calls OnItemAdded while holding it, which
        /// works because a C# lock can be re-entered by the thread that already holds it.
        /// </summary>
        private static object eventLockObject = new object();

        #region Synchronizer Forms

        /// <summary>
        /// Runs from timerEvent_deleteFolder after OnFolderRemove found a public or shared folder
        /// deleted without delete permission. It asks the user what to do and updates the
        /// synchronization flag to match. Unless the user chose to stop synchronizing and delete,
        /// it then puts the folder back. If Outlook can still resolve the folder from its stored
        /// EntryID and StoreID, the folder is moved under its stored parent. Otherwise the folder
        /// is rebuilt from stored data.
        /// </summary>
        private static void OutlookDeleteMessage(OlFolder folder)
        {
            //Need to Attach cause one thread can be uploading via SynchThreadManager some events 
            //and because !! this is a new thread and it will be Atached to default TSSession instance -> crash
            TeamServer.Client.SDK.TSSession.CurrentSession.AttachThreadToSession();

            ConfirmationDlg.OnDelete dlg = new ConfirmationDlg.OnDelete("");
            dlg.ShowDialog(new OutlookActiveWindow());
            //stop synchronization if not deleted
            if (dlg.DoNotSynch)
            {
                // The user chose to stop synchronizing, so the folder and its whole subtree leave
                // synchronization.
                OlData.OdSession.Instance.RemoveFolderFromSynchronizationRecursive(folder);
            }
            else
            {
                // Turns synchronization back on; OnFolderRemove switched it off before scheduling
                // this dialog.
                OlFolder.OlAdapter.SetSynchronizable(folder.ID, true);
            }
            // Deletion is honoured only together with DoNotSynch. Example: DoNotSynch false and
            // DeleteFolder true turns DeleteFolder to false, so the folder is restored below.
            if (dlg.DoNotSynch == false && dlg.DeleteFolder == true)
            {
                dlg.DeleteFolder = false;
            }
            // DeleteFolder can stay true only when synchronization was also stopped; then nothing
            // is restored and the folder stays deleted in Outlook.
            if (dlg.DeleteFolder == false)
            {
                MAPIFolder olFold = null;
                // A failed lookup is swallowed; a null result sends control to the rebuild branch
                // instead of the move.
                try
                {
                    olFold = OlData.OdSession.OlNS.GetFolderFromID(folder.EntryID, folder.StoreID);
                }
                catch (System.Exception)
                {
                }
                if (olFold != null)
                {
                    string parentEntryID = null;
                    string parentStoreID = null;
                    // The destination comes from the stored ParentID, not from where Outlook
                    // currently holds the folder.
                    OlFolder.OlAdapter.GetEntryIDAndStoreID(folder.ParentID, ref parentEntryID, ref parentStoreID);
                    MAPIFolder parent = OlData.OdSession.OlNS.GetFolderFromID(parentEntryID, parentStoreID);
                    // Moving the existing Outlook folder keeps its contents, so no rebuild from
                    // stored data is needed.
                    olFold.MoveTo(parent);
                }
                else
                {
                    try
                    {
                        // Recreates the folder and its children in Outlook from the stored data.
                        OlData.OdSession.Instance.RestoreFolderInOutlookRecursive(folder);
                    }
                    catch (Exception exc)
                    {
                        TSLogger.LogError("SynchronizerApp::OlEventsHandler::OutlookDeleteMessage", exc);
                        System.Windows.Forms.MessageBox.Show(SynchResources.ERR_CANNOT_RESTORE_FOLDER,
                            OutShare.Common.OutShareSettings.ProductName,
                            System.Windows.Forms.MessageBoxButtons.OK,
                                System.Windows.Forms.MessageBoxIcon.Hand);
                        // After a failed rebuild the subtree is dropped from synchronization, the
                        // same end state as when the user chose DoNotSynch.
                        OlData.OdSession.Instance.RemoveFolderFromSynchronizationRecursive(folder);
                    }
                }
            }
        }

        /// <summary>
        /// Shows the notice that an action was refused. permissions is the action word passed by
        /// callers ("Create", "Modify", "Delete"). For state 1 the notice names the administrator
        /// and their mail address. For any other state it names the owner of itemID, with no
        /// address.
        /// </summary>
        private static void OutlookMessage(string permissions, int state, int itemID)
        {
            //Outlook message
            string admin = "";
            // When connected, the administrator address is read from the server and cached in
            // settings. The cached value is used only when reading it throws; when not connected
            // nothing throws and admin stays empty.
            try
            {
                if (TeamServer.Client.SDK.TSSession.CurrentSession.ConnectionState == TeamServer.Client.SDK.ConnectionStateEnum.Connected)
                {
                    admin = TeamServer.Client.SDK.TSSession.CurrentSession.Administration.AdministratorMail;
                    OutShare.Common.OutShareSettings.AdminMail = admin;
                }
            }
            catch
            {
                admin = OutShare.Common.OutShareSettings.AdminMail;
            }
            // Example: state 2 (shared) with itemID 42 passes getOwner(42) as the contact and an
            // empty address; state 1 passes the fixed administrator text and admin.
            SynchronizerApp.ConfirmationDlg.OnModify.DisplayDialog(permissions, state == 1 ? "Your system administrator" : getOwner(itemID), state == 1 ? admin : "", true);
        }
        #endregion Synchronizer Forms

        #region PublicShared

        /// <summary>
        /// Returns the public check's result when it is non-zero; otherwise it returns the shared
        /// check's result.
        /// </summary>
        private static int isPublicOrShared(string EntryID, string StoreID)
        {
            int ps = isPublic(EntryID, StoreID);
            if (ps == 0)
            {
                return isShared(EntryID, StoreID);
            }
            else
            {
                return ps;
            }
        }

        /// <summary>
        /// Both checks pass a root folder name to the adapter and return its integer result
        /// unchanged.
        /// </summary>
        private static int isPublic(string EntryID, string StoreID)
        {
            return OlFolder.OlAdapter.IsFolderPublic(EntryID, StoreID, "Public Folders");
        }

        private static int isShared(string EntryID, string StoreID)
        {
            return OlFolder.OlAdapter.IsFolderPublic(EntryID, StoreID, "Shared Folders");
        }

        /// <summary>
        /// Maps the root name reported by the adapter for a stored ID to a code. "Public Folders"
        /// gives 1, "Shared Folders" gives 2, and any other string, null included, gives 0. Every
        /// handler below treats a result above 0 as needing a permission check.
        /// </summary>
        private static int getPublicShared(int id)
        {
            string ps = OlFolder.OlAdapter.IsFolderPublic(id);

            if (ps == "Public Folders") { return 1; }
            if (ps == "Shared Folders") { return 2; }

            return 0;
        }

        /// <summary>
        /// Supplies the contact name for OutlookMessage when the target is not in a public folder.
        /// </summary>
        private static string getOwner(int itemID)
        {
            return OlFolder.OlAdapter.GetOwner(itemID);
        }

        /// <summary>
        /// Both overloads delegate to the item adapter. Callers pass the pairs (read, edit) and
        /// (delete, destroy); the adapter decides how the two permissions combine.
        /// </summary>
        private static bool CheckPermissions(int ID, TeamServer.Configuration.TSPermissions perm, TeamServer.Configuration.TSPermissions perm2)
        {
            return itemAdapter.HasPermissions(ID, perm, perm2);
        }

        private static bool CheckPermissions(int ID, TeamServer.Configuration.TSPermissions perm)
        {
            return itemAdapter.HasPermissions(ID, perm);
        }

        /// <summary>
        /// Removes an Outlook item that OnItemAdded refused. The item is locked in the session by
        /// its EntryID and StoreID for the duration and unlocked in finally, even when a delete
        /// throws. The type tests are separate ifs, so each matching block runs. In each block a
        /// second Delete is tried and any error from it is ignored. An exception from a first
        /// Delete skips the remaining checks and is only logged.
        /// </summary>
        private static void DeleteItem(object item, string entryID, string storeID)
        {
            try
            {
                OlData.OdSession.Instance.LockItem(entryID, storeID, false);

                if (item is AppointmentItem)
                {

                    ((AppointmentItem) item).Delete();

                    try
                    {
                        ((AppointmentItem) item).Delete();
                    }
                    catch
                    {
                    }
                }
                

                if (item is ContactItem)
                {
                    ((ContactItem) item).Delete();
                    try
                    {
                        ((ContactItem) item).Delete();
                    }
                    catch
                    {
                    }
                }
              

                if (item is MailItem)
                {
                    ((MailItem) item).Delete();
                    try
                    {
                        ((MailItem) item).Delete();
                    }
                    catch
                    {
                    }
                }

                if (item is MailItem)
                {
                    ((MailItem) item).Delete();
                    try
                    {
                        ((MailItem) item).Delete();
                    }
                    catch
                    {
                    }
                }
                if (item is MeetingItem)
                {
                    ((MeetingItem) item).Delete();
                    try
                    {
                        ((MeetingItem) item).Delete();
                    }
                    catch
                    {
                    }
                }
                if (item is TaskItem)
                {
                    ((TaskItem) item).Delete();
                    try
                    {
                        ((TaskItem) item).Delete();
                    }
                    catch
                    {
                    }
                }
            }
            catch (Exception exc)
            {
                // Errors are logged and not rethrown, so OnItemAdded goes on to show its notice
                // either way.
                TSLogger.LogError("SynchronizerApp::OlEventsHandler::DeleteItem", exc);
            }
            finally
            {
                OlData.OdSession.Instance.UnlockItem(entryID, storeID);
            }
        }
        #endregion PublicShared

        #region Folder

        /// <summary>
        /// Called by OnFolderRemove when a default child of the root container is missing. The
        /// stored folder's subtree is first taken out of synchronization. A timer then recreates it
        /// under parent and informs the user.
        /// </summary>
        private static void RestoreDefaultFolder(MAPIFolder parent, int folderID)
        {
            DefFolderProp dfp;
            dfp.parent = parent;
            dfp.folderID = folderID;

            OlData.OdSession.Instance.RemoveFolderFromSynchronizationRecursive(OlFolder.GetFolder(folderID));
            // dueTime 0 with period -1 fires the callback once, on a thread-pool thread, as soon
            // as possible. The parent MAPIFolder travels with it, which is why OnFolderRemove
            // skips disposing it once a restore has started.
            new System.Threading.Timer(new TimerCallback(timerEvent_deleteRoot), dfp, 0, -1);
        }

        /// <summary>
        /// Timer callback from OnFolderRemove; the state is the stored OlFolder, and
        /// OutlookDeleteMessage attaches its own thread to the session.
        /// </summary>
        private static void timerEvent_deleteFolder(object folder)
        {
            OutlookDeleteMessage((OlFolder)folder);
        }

        /// <summary>
        /// Needs its own session attach because it runs on a pool thread; it rebuilds the default
        /// folder under the carried parent before telling the user.
        /// </summary>
        private static void timerEvent_deleteRoot(object p)
        {
            TeamServer.Client.SDK.TSSession.CurrentSession.AttachThreadToSession();

            DefFolderProp dfp = (DefFolderProp)p;
            OlFolder fold = OlFolder.GetFolder(dfp.folderID);
            OlData.OdSession.Instance.RestoreFolderInOutlook(fold, dfp.parent);

            System.Windows.Forms.MessageBox.Show(new OutlookActiveWindow(), SynchResources.ERR_OUTLOOKEVENT_DELETEROOT, SynchResources.ERR_OUTLOOKVENT_DELETEFOLDERCAPTION);
        }

        /// <summary>
        /// Callback after OnFolderAdd deleted a folder created under a read-only public or shared
        /// parent. The state is the boxed parent ID. State 1 is passed regardless of which kind of
        /// parent it was, so the notice always names the administrator.
        /// </summary>
        private static void timerEvent_createFolder(object parent)
        {
            TeamServer.Client.SDK.TSSession.CurrentSession.AttachThreadToSession();
            OutlookMessage("Create", 1, (int)parent);
        }

        /// <summary>
        /// Shows the warning text passed as timer state; it makes no server calls, so it does not
        /// attach to the session.
        /// </summary>
        private static void timerEvent_errorCreating(object message)
        {
            System.Windows.Forms.MessageBox.Show(new OutlookActiveWindow(), (string)message, SynchResources.WRN_CAPTION);
        }

        /// <summary>
        /// Handles a folder created in Outlook. An add that already exists as a stored child of the
        /// parent, or that lies under an unsynchronized parent, is ignored. Under ordinary parents
        /// the folder is mirrored only when the parent's settings propagate. Under public or shared
        /// parents, write permission is required and Contact and Journal folders are refused.
        /// Without write permission the folder is bound to an existing server folder of the same
        /// name, or deleted with a notice.
        /// </summary>
        public static void OnFolderAdd(MAPIFolder folder)
        {
            try
            {
                TSLogger.LogDebug("Entering OnfolderAdd...");
                OlFolder synchFolder = null;
                MAPIFolder parent = null;
                int parentID = 0;

                // The whole handler runs inside the lock; the early returns below release it and
                // still run the finally blocks.
                lock (eventLockObject)
                {
                    TSLogger.LogData("SynchronizerApp::OlEventsHandler::OnFolderAdd", "Name: " + folder.Name + ", EntryID - " + folder.EntryID + " - event recieved");
                    TeamServer.Client.SDK.TSSession.CurrentSession.AttachThreadToSession();
                    try
                    {
                        // Read before anything else; the finally releases this Outlook object
                        // through OdSession.Dispose.
                        parent = (MAPIFolder)folder.Parent;
                        if (OlFolder.OlAdapter.ItemExists(parent.EntryID, parent.StoreID))
                        {
                            parentID = OlFolder.OlAdapter.GetItemID(parent.EntryID, parent.StoreID);
                            synchFolder = OlFolder.GetFolder(parentID);
                            // A stored child with the same name under a known parent means the add
                            // came from synchronization itself.
                            if (synchFolder.Folders.IndexOf(folder.Name) > -1)
                            {
                                //this means that the folder was added from the TeamServer
                                //so no action necessary
                                return;
                            }
                        }
                        // synchFolder is still null only when ItemExists said no. The ID is then
                        // looked up directly, and 0 means the parent is not synchronized.
                        if (synchFolder == null)
                        {
                            parentID = OlFolder.OlAdapter.GetItemID(parent.EntryID, parent.StoreID);
                            if (parentID == 0)
                            {
                                //the folder was added in a not synchronized folder
                                return;
                            }
                            synchFolder = OlFolder.GetFolder(parentID);
                        }
                        // Converted once and reused for the stored folder and the Contact/Journal
                        // rule below.
                        OlFolderType newFolderType = OlFolder.ConvertFolderType(folder.DefaultItemType);
                        int ps = getPublicShared(parentID);
                        if (ps == 0)
                        {
                            // Example: a parent with InheritSettingsFromParent and type Mail
                            // mirrors a new Mail folder. A new Calendar folder under that parent
                            // is not mirrored unless ApplySettingsToChildren is set; it then stays
                            // unsynchronized.
                            if (synchFolder.ApplySettingsToChildren || (synchFolder.InheritSettingsFromParent && synchFolder.FolderType == OlFolder.ConvertFolderType(folder.DefaultItemType)))
                            {
                                OlFolder tmpFolder = (OlFolder)synchFolder.Folders.Add(folder.Name);
                                tmpFolder.CopySettingsFrom(synchFolder);
                                // The child is marked as inheriting, so folders later added under
                                // it pass this same test.
                                tmpFolder.InheritSettingsFromParent = true;
                                tmpFolder.FolderType = newFolderType;
                                tmpFolder.Save();
                                // Binds the saved folder's ID to Outlook's identifiers so later
                                // events for it resolve through GetItemID. Then the folder is
                                // subscribed to Outlook events and registered with the
                                // synchronization events.
                                OlFolder.OlAdapter.SetEntryIDAndStoreID(tmpFolder.ID, folder.EntryID, folder.StoreID);
                                OlData.OdSession.Instance.AddFolderToEvents(folder.EntryID, folder.StoreID);
                                SynchEventsHandler.RegistryFolderForSynchEvents(tmpFolder);
                            }
                            // For non-public parents the handler ends here whether or not the
                            // folder was mirrored.
                            return;
                        }
                        if (ps > 0 && !CheckPermissions(parentID, TeamServer.Configuration.TSPermissions.write))
                        {
                            // Looks for an existing server folder of that name under the parent;
                            // the third argument is passed as given.
                            int pubf = itemAdapter.Exists(parentID, folder.Name, 3);

                            if (pubf != 0)
                            {
                                // An existing match is only linked to the new Outlook folder, so
                                // nothing is deleted.
                                OlFolder.OlAdapter.SetEntryIDAndStoreID(pubf, folder.EntryID, folder.StoreID);
                                return;
                            }
                            // Same double-delete pattern as DeleteItem: only the second call's
                            // error is swallowed.
                            folder.Delete();
                            try
                            {
                                folder.Delete();
                            }
                            catch
                            {
                            }
                            // The notice runs on a timer thread, so this handler returns and
                            // releases eventLockObject without waiting for the user.
                            new System.Threading.Timer(new TimerCallback(timerEvent_createFolder), parentID, 0, -1);
                            return;
                        }
                        // Reached only for public or shared parents with write permission; these
                        // two folder types are removed and the user is warned.
                        if (newFolderType == OlFolderType.Contact || newFolderType == OlFolderType.Journal)
                        {
                            folder.Delete();
                            try
                            {
                                folder.Delete();
                            }
                            catch
                            {
                            }
                            new System.Threading.Timer(new TimerCallback(timerEvent_errorCreating), SynchResources.ERR_CREATE_UNSUPPORTEDTYPE, 0, -1);
                            return;
                        }

                        // The stored folder is locked around Save and unlocked in finally even if
                        // Save throws.
                        OlFolder newFolder = (OlFolder)synchFolder.Folders.Add(folder.Name);
                        try
                        {
                            newFolder.FolderType = newFolderType;
                            newFolder.Lock(true);
                            newFolder.Save();
                        }
                        finally
                        {
                            newFolder.Lock(false);
                        }
                        // The new folder takes its parent's synchronization flag before being
                        // bound and subscribed like the mirrored case above.
                        OlFolder.OlAdapter.SetSynchronizable(newFolder.ID, synchFolder.SynchronizationOn);
                        OlFolder.OlAdapter.SetEntryIDAndStoreID(newFolder.ID, folder.EntryID, folder.StoreID);
                        OlData.OdSession.Instance.AddFolderToEvents(folder.EntryID, folder.StoreID);
                        SynchEventsHandler.RegistryFolderForSynchEvents(newFolder);
                        newFolder.Dispose(true);
                    }
                    catch (Exception exc)
                    {
                        TSLogger.LogError("SynchronizerApp::OlEventsHandler::OnFolderAdd", exc);
                    }
                    finally
                    {
                        // Runs on every exit path, including the early returns, releasing the
                        // stored parent and the Outlook parent.
                        if (synchFolder != null)
                        {
                            synchFolder.Dispose(true);
                            synchFolder = null;
                        }
                        if (parent != null)
                        {
                            OlData.OdSession.Dispose(parent);
                            parent = null;
                        }
                    }
                }
            }
            finally
            {
                TSLogger.LogDebug("Leaving OnfolderAdd...");
            }
        }

        /// <summary>
        /// Only a rename is propagated. The default store's Deleted Items folder is skipped before
        /// any logging. When CompareNames reports that the stored name differs from Outlook's, the
        /// Outlook name is applied to the stored folder. Other folder changes cause no update.
        /// </summary>
        public static void OnFolderChange(MAPIFolder folder)
        {
            try
            {
                TSLogger.LogDebug("Entering OnFolderChange...");
                OlFolder synchFolder = null;
                lock (eventLockObject)
                {
                    TeamServer.Client.SDK.TSSession.CurrentSession.AttachThreadToSession();
                    try
                    {
                        if (folder.EntryID == OlData.OdSession.Instance.DeletedItemsEntryID && folder.StoreID == OlData.OdSession.Instance.DefaultStoreID)
                        {
                            return;
                        }
                        TSLogger.LogData("SynchronizerApp::OlEventsHandler::OnFolderChange", "Name: " + folder.Name + ", EntryID - " + folder.EntryID + " - event recieved");

                        if (!OlFolder.OlAdapter.CompareNames(folder.EntryID, folder.StoreID, folder.Name))
                        {
                            // The stored folder is found from Outlook's EntryID and StoreID and
                            // released right after the rename.
                            synchFolder = OlFolder.GetFolder(OlFolder.OlAdapter.GetItemID(folder.EntryID, folder.StoreID));
                            TSLogger.LogData("SynchronizerApp::OlEventsHandler::OnFolderChange", "Folder '" + synchFolder.Name + "' name was changed to '" + folder.Name + "'");
                            synchFolder.Name = folder.Name;
                            synchFolder.Dispose(true);
                            synchFolder = null;
                        }
                    }
                    catch (Exception exc)
                    {
                        TSLogger.LogError("SynchronizerApp::OlEventsHandler::OnFolderChange", exc);
                    }
                }
            }
            finally
            {
                TSLogger.LogDebug("Leaving OnFolderChange...");
            }
        }

        /// <summary>
        /// Outlook reports only the parent's identifiers, so the removed child is found by
        /// comparing names. If the parent is unsynchronized, only the root container's two default
        /// children are checked and restored. Otherwise every stored child with no Outlook child of
        /// the same name is handled. Protected public or shared folders are put back after a
        /// dialog; others stop synchronizing.
        /// </summary>
        public static void OnFolderRemove(string parentEntryID, string parentStoreID)
        {
            try
            {
                TSLogger.LogDebug("Entering OnFolderRemove...");
                OlFolder synchFolder = null;
                lock (eventLockObject)
                {
                    TSLogger.LogData("SynchronizerApp::OlEventsHandler::OnFolderRemove", "event recieved");
                    TeamServer.Client.SDK.TSSession.CurrentSession.AttachThreadToSession();
                    MAPIFolder parentFolder = null;
                    // Set once parentFolder has been handed to a restore timer, which still needs
                    // it after this method ends.
                    bool restoreStarted = false;
                    try
                    {
                        parentFolder = OlData.OdSession.OlNS.GetFolderFromID(parentEntryID, parentStoreID);

                        int synchParentID = 0;
                        synchParentID = OlFolder.OlAdapter.GetItemID(parentEntryID, parentStoreID);
                        if (synchParentID == 0)
                        {
                            // Only the root container with this name has default children to
                            // protect.
                            if (parentFolder.Name == "OutShare Folders")
                            {
                                MAPIFolder fold = null;
                                try
                                {
                                    // A missing child shows up as the COMException thrown by the
                                    // name lookup, which starts the restore.
                                    fold = parentFolder.Folders["Shared Folders"];
                                }
                                catch (System.Runtime.InteropServices.COMException comE)
                                {
                                    TSLogger.LogError("***SynchronizerApp.OlEventsHandler.OnFolderRemove->SharedFolder", comE);
                                    // The shared root is restored by the literal ID given here;
                                    // the public root below uses the session's PublicFolderID.
                                    RestoreDefaultFolder(parentFolder, 503);
                                    restoreStarted = true;
                                    TSLogger.LogData("   SynchronizerApp.OlEventsHandler.OnFolderRemove->SharedFolder", "Restored default shared folder");
                                }
                                try
                                {
                                    fold = parentFolder.Folders["Public Folders"];
                                }
                                catch (System.Runtime.InteropServices.COMException comE)
                                {
                                    TSLogger.LogError("***SynchronizerApp.OlEventsHandler.OnFolderRemove->PublicFolder", comE);
                                    RestoreDefaultFolder(parentFolder, TeamServer.Client.SDK.TSSession.CurrentSession.RootFolder.PublicFolderID);
                                    restoreStarted = true;
                                    TSLogger.LogData("   SynchronizerApp.OlEventsHandler.OnFolderRemove->PublicFolder", "Restored default public folder");
                                }

                                if (fold != null)
                                {
                                    fold.Dispose();
                                }


                            }

                            // Under an unsynchronized parent nothing more is done, whether or not
                            // a default folder was restored.
                            return;
                        }
                        synchFolder = OlFolder.GetFolder(synchParentID);
                        OutlookProvider.Folders foldCol = parentFolder.Folders;
                        bool exists = false;
                        // Outlook's collection is indexed from 1 to Count inclusive. Example:
                        // stored children A, B and C against Outlook children A and C mark B as
                        // removed.
                        foreach (OlFolder of in synchFolder.Folders)
                        {
                            exists = false;
                            for (int i = 1; i <= foldCol.Count; i++)
                            {
                                if (of.Name == foldCol[i].Name)
                                {
                                    exists = true;
                                    break;
                                }
                            }
                            if (!exists)
                            {
                                // This return ends the whole handler, so stored children after an
                                // unsubscribed one are not checked.
                                if (!OlData.OdSession.Instance.IsFolderSignedForEvents(of.EntryID, of.StoreID))
                                {
                                    return;
                                }
                                //public folders->no delete allowed
                                int ps = getPublicShared(of.ID);
                                // The flag is cleared before the dialog is scheduled;
                                // OutlookDeleteMessage sets it again unless the user stops
                                // synchronization.
                                if (ps > 0 && !CheckPermissions(of.ID, TeamServer.Configuration.TSPermissions.delete))
                                {
                                    OlFolder.OlAdapter.SetSynchronizable(of.ID, false);
                                    new System.Threading.Timer(new TimerCallback(timerEvent_deleteFolder), of, 0, -1);
                                }
                                else
                                {
                                    // Events for the subtree are unsubscribed first, then the
                                    // folder stops synchronizing.
                                    OlData.OdSession.Instance.RemoveFolderFromEventsRecursive(of);
                                    of.StopSynchronize(true);
                                }
                            }
                        }
                    }
                    catch (Exception exc)
                    {
                        TSLogger.LogError("SynchronizerApp::OlEventsHandler::OnFolderRemove", exc);
                    }
                    finally
                    {
                        if (synchFolder != null)
                        {
                            synchFolder.Dispose(true);
                            synchFolder = null;
                        }
                        // A parent handed to timerEvent_deleteRoot is left alive for that
                        // callback.
                        if (parentFolder != null && !restoreStarted)
                        {
                            parentFolder.Dispose();
                        }
                    }
                }
            }
            finally
            {
                TSLogger.LogDebug("Leaving OnFolderRemove...");
            }
        }
        #endregion Folder

        #region Item

        /// <summary>
        /// Handles an item created in Outlook. Items in the default store's Deleted Items and items
        /// in unsynchronized folders are ignored. In a public or shared folder without write
        /// permission, the item is deleted from Outlook. The notice is then shown directly on this
        /// thread while the lock is held. Otherwise the add is recorded as a resend entry and the
        /// save thread is woken.
        /// </summary>
        public static void OnItemAdded(OlData.OdItem odItem)
        {
            try
            {
                TSLogger.LogDebug("Entering OnItemAdded...");
                OlFolder synchFolder = null;
                OlItem item = null;
                int foldID;
                int classID;
                int ps;
                lock (eventLockObject)
                {
                    try
                    {
                        //this is for recycled folder --> no adding item operation
                        if (odItem.Folder.EntryID == OlData.OdSession.Instance.DeletedItemsEntryID && odItem.Folder.StoreID == OlData.OdSession.Instance.DefaultStoreID)
                        {
                            return;
                        }
                        TeamServer.Client.SDK.TSSession.CurrentSession.AttachThreadToSession();
                        foldID = 0;
                        classID = 0;
                        // Looks up the folder by the folder's EntryID combined with the item's
                        // StoreID; a folder ID of 0 means the folder is not synchronized.
                        OlFolder.OlAdapter.GetItemIDAndClassID(odItem.Folder.EntryID, odItem.StoreID, ref foldID, ref classID);
                        if (foldID == 0)
                        {
                            TSLogger.LogData("SynchronizerApp::OlEventsHandler::OnItemAdded", "Parent not exists");
                            return;
                        }
                        ps = getPublicShared(foldID);
                        if (ps > 0 && !CheckPermissions(foldID, TeamServer.Configuration.TSPermissions.write))
                        {
                            object tmpItem = OlData.OdSession.OlNS.GetItemFromID(odItem.EntryID, odItem.StoreID);
                            DeleteItem(tmpItem, odItem.EntryID, odItem.StoreID);
                            // The folder's code is passed as state: 1 names the administrator, 2
                            // names the owner of the folder.
                            OutlookMessage("Create", ps, foldID);
                            return;
                        }
                        TSLogger.LogData("SynchronizerApp::OlEventsHandler::OnItemAdded", "Item EntryID: " + odItem.EntryID + ", Folder EntryID: " + odItem.Folder.EntryID);
                        // Records the item for upload instead of uploading it;
                        // ActivateSaveItemThread processes the record outside this lock.
                        OlFolder.OlAdapter.UpdateResendError(odItem.EntryID, odItem.StoreID, foldID, OlFolderAdapter.OlItemAddedNr);
                        OlResend.ActivateSaveItemThread();
                    }
                    catch (Exception exc)
                    {
                        TSLogger.LogError("SynchronizerApp::OlEventsHandler::OnItemAdded", exc);
                    }
                    finally
                    {
                        if (synchFolder != null)
                        {
                            synchFolder.Dispose(true);
                            synchFolder = null;
                        }
                        if (item != null)
                        {
                            item.Dispose();
                            item = null;
                        }
                    }
                }
            }
            finally
            {
                TSLogger.LogDebug("Leaving OnItemAdded...");
            }
        }

        /// <summary>
        /// Handles an edited Outlook item. An item unknown to the store is treated as new through
        /// OnItemAdded. In public or shared folders, an event whose modification time matches the
        /// stored one is ignored. Without read and edit permission the stored item is recreated in
        /// Outlook and the user is told. Otherwise a resend entry is recorded as for an add.
        /// </summary>
        public static void OnItemChanged(OlData.OdItem odItem)
        {
            try
            {
                TSLogger.LogDebug("Entering OnItemChanged...");
                OlFolder synchFolder = null;
                OlItem item = null;
                lock (eventLockObject)
                {
                    try
                    {
                        //this is for recycled folder --> no change item operation
                        if (odItem.Folder.EntryID == OlData.OdSession.Instance.DeletedItemsEntryID && odItem.StoreID == OlData.OdSession.Instance.DefaultStoreID)
                        {
                            return;
                        }
                        TeamServer.Client.SDK.TSSession.CurrentSession.AttachThreadToSession();
                        TSLogger.LogData("OlEventHandler", "OnItemChanged");
                        int itemID;
                        int classID;
                        int foldID;

                        itemID = 0;
                        classID = 0;
                        foldID = 0;
                        OlFolder.OlAdapter.GetItemIDAndClassID(odItem.Folder.EntryID, odItem.StoreID, ref foldID, ref classID);
                        if (foldID == 0)
                        {
                            TSLogger.LogData("SynchronizerApp::OlEventsHandler::OnItemChanged", "Parent not exists");
                            return;
                        }

                        // classID is reused here for the item lookup after the folder lookup
                        // filled it.
                        OlItem.OlAdapter.GetItemIDAndClassID(odItem.EntryID, odItem.StoreID, ref itemID, ref classID);
                        if (itemID == 0)
                        {
                            // Re-enters eventLockObject on the same thread, which the lock allows;
                            // OnItemAdded repeats its own checks.
                            OnItemAdded(odItem);
                            return;
                        }
                        int ps = getPublicShared(foldID);
                        //Last modified since is set from DataBase (stored procedure: [sp_items_SetModifiedFolders]
                        //After this code of modified check --> zero it is set in the db via trigger 
                        TSLogger.LogData("OlEventHandler", "Check last modified");
                        // Converts the client's OLE-automation modification time to the local
                        // offset by adding the current local UTC offset, minutes included. The
                        // result, without milliseconds, is compared with the stored
                        // time. In public or shared folders, a match means the event came from the
                        // sync itself and is ignored.
                        DateTime olDt = DateTime.FromOADate(Convert.ToDouble(odItem.GetProperty(CDOConstants.CdoPR_LAST_MODIFICATION_TIME)));
                        // Example: if the property gives 10:15:30.250 and the local offset is
                        // +02:00, 12:15:30 is compared with the stored value.
                        if (OlItem.GetDateTimeWithoutMillisecs(olDt.Add(TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now))) == OlItem.OlAdapter.GetOlLastModified(itemID))
                        {
                            TSLogger.LogData("OlEventHandler", "Last modified the same");

                            // In ordinary folders a match does not stop processing; the change is
                            // still queued below.
                            if (ps > 0)
                            {
                                return;
                            }
                        }
                        // Both read and edit are checked through the two-permission overload.
                        if (ps > 0 && !CheckPermissions(itemID, TeamServer.Configuration.TSPermissions.read, TeamServer.Configuration.TSPermissions.edit))
                        {
                            TSLogger.LogData("OlEventHandler", "get outlook item");
                            item = OlItem.GetItem(odItem.EntryID, odItem.StoreID);
                            // No stored counterpart means nothing to restore from, so the event is
                            // dropped.
                            if (item == null)
                            {
                                TSLogger.LogData("OlEventHandler", "Item not found in DB: " + odItem.EntryID);
                                return;
                            }
                            synchFolder = OlFolder.GetFolder(foldID);
                            TSLogger.LogData("OlEventHandler", "set props");
                            // Properties are set from the Outlook item with the stored folder,
                            // before the Outlook copy is replaced by delete and recreate.
                            item.SetProps(odItem, null, synchFolder);
                            TSLogger.LogData("OlEventHandler", "not enough permissions -> restore the item");
                            item.DeleteFromOutlook();
                            item.CreateInOutlook();
                            OutlookMessage("Modify", ps, itemID);
                            return;
                        }
                        TSLogger.LogData("SynchronizerApp::OlEventsHandler::OnItemChanged", "Item EntryID: " + odItem.EntryID + ", Folder EntryID: " + odItem.Folder.EntryID);
                        // Uses the same OlItemAddedNr code as OnItemAdded, so adds and edits queue
                        // the same kind of entry.
                        OlFolder.OlAdapter.UpdateResendError(odItem.EntryID, odItem.StoreID, foldID, OlFolderAdapter.OlItemAddedNr);
                        OlResend.ActivateSaveItemThread();

                    }
                    catch (Exception exc)
                    {
                        TSLogger.LogError("SynchronizerApp::OlEventsHandler::OnItemChanged", exc);
                    }
                    finally
                    {
                        if (synchFolder != null)
                        {
                            synchFolder.Dispose(true);
                            synchFolder = null;
                        }
                        if (item != null)
                        {
                            item.Dispose();
                            item = null;
                        }
                    }
                }
            }
            finally
            {
                TSLogger.LogDebug("Leaving OnItemChanged...");
            }

        }

        /// <summary>
        /// Handles an item deleted in Outlook, retrying the whole attempt up to 5 times when it
        /// throws. Only the fifth failure is logged as an error. Items in the default store's
        /// Deleted Items are ignored. If the item or its folder is unknown, the item's resend entry
        /// is removed. Without delete and destroy rights in public or shared folders, the item is
        /// recreated in Outlook. Otherwise the stored item is deleted.
        /// </summary>
        public static void OnItemDeleted(OlData.OdItem odItem)
        {
            try
            {
                TSLogger.LogDebug("Entering OnItemDeleted...");

                // err collects the failed attempt numbers and prefixes the final log line.
                // Example: two failures then success log "1... 2... Item EntryID: ...".
                int retries = 0;
                string err = "";

                lock (eventLockObject)
                {

                    while (retries < 5)
                    {
                        try
                        {
                            TSLogger.LogDebug("Entered try-catch");

                            //this is for recycled folder --> no delete item operation
                            if (odItem.Folder.EntryID == OlData.OdSession.Instance.DeletedItemsEntryID && odItem.Folder.StoreID == OlData.OdSession.Instance.DefaultStoreID)
                            {
                                TSLogger.LogDebug("entry and store ids empty. leaving.");
                                return;
                            }
                            TeamServer.Client.SDK.TSSession.CurrentSession.AttachThreadToSession();

                            string eID = odItem.Folder.EntryID;
                            string sID = odItem.Folder.StoreID;

                            int itemID = 0;
                            TSLogger.LogDebug("getting item id");
                            itemID = OlItem.OlAdapter.GetItemID(odItem.EntryID, odItem.StoreID);
                            TSLogger.LogDebug("itemid = " + itemID);
                            int parentID = OlFolder.OlAdapter.GetItemID(odItem.Folder.EntryID, odItem.Folder.StoreID);
                            TSLogger.LogDebug("pid = " + parentID);
                            // With either ID missing, any pending resend entry for that Outlook
                            // item is removed and the event ends.
                            if (itemID == 0 || parentID == 0)
                            {
                                OlFolder.OlAdapter.DeleteResendError(odItem.EntryID, odItem.StoreID);
                                TSLogger.LogDebug("Item or parent not found in DB");
                                return;
                            }
                            TSLogger.LogDebug("getting public shared state");
                            // The code is taken from the item's own ID, not the folder's.
                            int ps = getPublicShared(itemID);
                            TSLogger.LogDebug("state = " + ps);
                            OlItem item = OlItem.GetItem(odItem.EntryID, odItem.StoreID);
                            TSLogger.LogDebug("item retrieved");

                            // Delete and destroy are checked together; without them the deleted
                            // item is put back in Outlook before the notice.
                            if (ps > 0 && !CheckPermissions(itemID, TeamServer.Configuration.TSPermissions.delete, TeamServer.Configuration.TSPermissions.destroy))
                            {
                                if (item != null)
                                {
                                    TSLogger.LogDebug("itemd != null");
                                    item.DeleteFromOutlook();
                                    TSLogger.LogDebug("itemd deleted from outlook");

                                    item.CreateInOutlook();
                                    TSLogger.LogDebug("item created in outlook");
                                    
                                    item.Dispose();
                                    TSLogger.LogDebug("item disposed");
                                    
                                    item = null;
                                }
                                TSLogger.LogDebug("sending outlook message");
                                OutlookMessage("Delete", ps, itemID);
                                TSLogger.LogDebug("message sent");
                                return;
                            }
                            if (item != null)
                            {
                                try
                                {
                                    TSLogger.LogDebug("calling item delete");
                                    // This path runs after the public check passed. The server can
                                    // still refuse the delete; then the item is recreated from the
                                    // Outlook data and the notice names the item's owner (state
                                    // 0).
                                    item.Delete();
                                    TSLogger.LogDebug("item deleted");
                                }
                                catch (TeamServer.Interfaces.PermissionException)
                                {
                                    OlItem.CreateItem(odItem);
                                    OutlookMessage("Delete", 0, item.ID);
                                }
                            }
                            TSLogger.LogData("SynchronizerApp::OlEventsHandler::OnItemDeleted", err+"Item EntryID: " + odItem.EntryID + ", Folder EntryID: " + odItem.Folder.EntryID);
                            // Success leaves the retry loop; the early returns above also end it.
                            break;
                        }
                        catch (Exception exc)
                        {
                            TSLogger.LogDebug("Oooooops. Exception!!!");
                            // Any exception from the attempt, including lookups, starts the next
                            // attempt immediately with no delay.
                            retries++;
                            err += string.Format("{0}... ", retries);
                            if (retries >= 5)
                            {
                                TSLogger.LogError("SynchronizerApp::OlEventsHandler::OnItemDeleted", exc);
                            }
                        }
                    }
                }
            }
            finally
            {
                TSLogger.LogDebug("Leaving OnItemDeleted...");
            }
        }

        #endregion Item
    }
}
