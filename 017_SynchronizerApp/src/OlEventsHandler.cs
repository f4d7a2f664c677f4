/*
 * Mirrors Outlook folder and item events (folder add, rename and remove; item add, change and
 * delete) into the synchronization database, or undoes them when the user lacks rights on a public
 * or shared folder. Each public handler takes eventLockObject so that events arriving together run
 * one at a time. Each one attaches the current session to the calling thread and opens its own
 * DBConnection, which an outer finally disposes. Item additions and changes are not uploaded here:
 * they are written to the resend table and OlResend's save thread is woken. Forbidden changes are
 * rolled back from the database copy, and the user is told through dialogs that are shown directly
 * or scheduled on one-shot thread-pool timers. The private helpers rate a folder as public (1),
 * shared (2) or neither (0) and check permissions, each on a fresh connection.
 */
using System;
using System.Collections;
using System.Data;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

using Timer = System.Threading.Timer;

using OutlookProvider;
using Exception = System.Exception;

using TalleLix.SDK;
using TalleLix.Common;
using OutShare.OlItems.Common;

// Client
using OlData = TeamServer.Client.OutlookItems.OlData;
using TeamServer.Client.SDK;
using TeamServer.Data;
using TeamServer.Client.OutlookItems;
using TeamServer.Client.DataSynchronization;

// Configuration
using TeamServer.Configuration;

// DataAdapters
using TeamServer.DataAdapters;

using TeamServer.Interfaces;
using TeamServer.Logger;

namespace SynchronizerApp

{
	/*=======================================================================
		OlEventsHandler Class
	  =======================================================================*/
    public static class OlEventsHandler
	{
#region delegates
		/// <summary>
		/// Raised by OnFolderChange when an Outlook folder's name differs from the stored one. The
		/// sender is the OlFolder, and it still carries the old name, because the event fires
		/// before tsFolder.Name is updated.
		/// </summary>
		public static event EventHandler FolderNameChanged;
#endregion delegates

		//This hashtable will be as list of the entryids and storeids of
		//folders which cannot be renamed or deleted.
        private static Hashtable forbidenFolders = new Hashtable();
		
		//All TS calls within event functions are synchronized with lock() 
		//statement, because several events can occur in the same time 
		//and can cause a memory leak...
		private static object eventLockObject = new Object();

		/*
		===========================================================================
			Outlook Delete Message Function
		===========================================================================*/
		static void OutlookDeleteMessage(OlFolder folder)
		{
			// timer event !! attach it to session !!
			TSSession.CurrentSession.AttachThreadToSession();

			// Runs on the tray form's thread, queued by timerEvent_deleteFolder after
			// OnFolderRemove found that the user may not delete a public or shared folder. The
			// dialog's answers decide between dropping the folder from synchronization and putting
			// it back in Outlook.
			ConfirmationDlg.OnDelete OnDeleteDlg=new ConfirmationDlg.OnDelete("");
			OnDeleteDlg.ShowDialog(new OutlookActiveWindow());
			// With DoNotSynch the whole subtree leaves synchronization. Otherwise the flag that
			// OnFolderRemove cleared with SetSynchronizable(false) is set back to true.
			if (OnDeleteDlg.DoNotSynch)
			{
				//delete subfolders and not syncronize
                OlData.OdSession.Instance.RemoveFolderFromSynchronizationRecursive(folder);
			}
			else
			{
                folder.OlAdapter.SetSynchronizable(folder.ID, true);
			}

			// Deletion is honoured only when the user chose both DoNotSynch and DeleteFolder.
			// Choosing DeleteFolder while keeping synchronization is turned into a restore.
			if ((!OnDeleteDlg.DoNotSynch) && OnDeleteDlg.DeleteFolder)
			{
				OnDeleteDlg.DeleteFolder=false;
			}



			// Restoring first looks the folder up by its old EntryID and StoreID. A failed lookup
			// is swallowed and leaves oFolder null, which selects the rebuild branch below.
			if (!OnDeleteDlg.DeleteFolder)
			{
				//restore the folder
				MAPIFolder oFolder = null;
				try 
				{  
                    oFolder = OlData.OdSession.OlNS.GetFolderFromID(folder.EntryID, folder.StoreID);
				}
				catch {}

				// The folder still exists, for example after being dragged into Deleted Items. It
				// is moved back under the parent that the database records for it.
				if (oFolder != null)
				{
					string parentEntryID=null, parentStoreID=null;
					// The parent's Outlook IDs come from the database row of folder.ParentID, not
					// from Outlook, because the folder's current Outlook parent may be the recycle
					// bin.
					folder.OlAdapter.GetEntryIDAndStoreID(folder.ParentID, ref parentEntryID, ref parentStoreID);
					MAPIFolder oParent=OlData.OdSession.OlNS.GetFolderFromID(parentEntryID, parentStoreID);
					oFolder.MoveTo(oParent);
				}
				else
				{
					// The folder is gone from Outlook, so it is rebuilt with its subfolders from
					// the database. If that fails, the user is warned and the folder is taken out
					// of synchronization, so the database no longer points at a folder that is not
					// there.
					try
					{
						//restore the folder again
                        OlData.OdSession.Instance.RestoreFolderInOutlookRecursive(folder);
					}
					catch(Exception ex)
					{
						TSLogger.LogError("SynchronizerApp::OlEventsHandler::OutlookDeleteMessage", ex);
                        MessageBox.Show(SynchResources.ERR_CANNOT_RESTORE_FOLDER, OutShareSettings.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
						
						//and remove the folder from sync
                        OlData.OdSession.Instance.RemoveFolderFromSynchronizationRecursive(folder);
					}
				}
			}

			// The dialog is disposed on every path, after all of its answers have been read.
			OnDeleteDlg.Dispose();
			OnDeleteDlg = null;
		}

		/*
		===========================================================================
			Outlook Message Function
		===========================================================================*/
		static void OutlookMessage(string permissions, int state, int itemID)
		{
            // Shows the permission-denied notice only while the tray form is visible. It returns
            // quietly otherwise, so events handled in the background raise no dialogs.
            if (!OshMainForm.FormVisible)
            {
                return;
            }

			string email = "";
			try
			{
                // When connected, the administrator address is read from the server and cached in
                // OutShareSettings.AdminMail. When not connected and nothing throws, email stays
                // empty.
                if (TSSession.CurrentSession.ConnectionState == ConnectionStateEnum.Connected)
                {
                    email = TSSession.CurrentSession.Administration.AdministratorMail;
                    OutShareSettings.AdminMail = email;
                }
			}
			catch
			{
				// If the server call throws, the address cached by an earlier successful call is
				// used instead.
				email = OutShareSettings.AdminMail;
			}


			// State 1 (public) names the administrator and gives the mail address. Any other state
			// names the item's owner through getOwner(itemID) and passes an empty address, so
			// getOwner is called only when state is not 1.
			ConfirmationDlg.OnModify.DisplayDialog(permissions, state==1? "Your system administrator": getOwner(itemID), state==1? email:"", true);
		}

		/*
		===========================================================================
			Is Public Or Shared Function. public = 1, shared = 2, else =0
		===========================================================================*/
		static int isPublicOrShared(string EntryID, string StoreID)
		{
			// Tries the public check first. The shared check runs only when the public check
			// returns 0, so a non-zero public result wins.
			int state = isPublic(EntryID, StoreID);
			if (state == 0)
			{
				state = isShared(EntryID, StoreID);
			}

			return state;
		}

		/*
		===========================================================================
			IsPublic
		===========================================================================*/
		static int isPublic(string EntryID, string StoreID)
		{
            // Each call opens and disposes its own connection. The adapter is only dereferenced,
            // while the connection is disposed in finally even if IsFolderPublic throws.
            DBConnection conn = null;
            OlFolderAdapter adapter = null;

            try
            {
                conn= DBConnection.CreateConnection();
                adapter = new OlFolderAdapter(conn);
                // The folder is found by its Outlook EntryID/StoreID pair and tested against the
                // "Public Folders" branch. The int result is passed back unchanged.
                return adapter.IsFolderPublic(EntryID, StoreID, "Public Folders");
            }
            finally
            {
                if (adapter != null)
                {
					adapter = null;
                }

                if (conn != null)
                {
                    conn.Dispose();
                    conn = null;
                }
            }
		}

		/*
		===========================================================================
			IsShared
		===========================================================================*/
		static int isShared(string EntryID, string StoreID)
		{
            // Same pattern as isPublic, with the "Shared Folders" branch. It opens its own
            // connection, disposed in finally.
            DBConnection conn = null;
            OlFolderAdapter adapter = null;

            try
            {
                conn= DBConnection.CreateConnection();
                adapter = new OlFolderAdapter(conn);
                return adapter.IsFolderPublic(EntryID, StoreID, "Shared Folders");
            }
            finally
            {
                if (adapter != null)
                {
					adapter = null;
                }

                if (conn != null)
                {
                    conn.Dispose();
                    conn = null;
                }
            }
		}

		/*
		===========================================================================
			Get Public Shared
		===========================================================================*/
		static int getPublicShared(int id)
		{
            // Maps the branch name that IsFolderPublic(id) returns for a database ID to 1 for
            // "Public Folders" and 2 for "Shared Folders". This is the state value every event
            // handler tests with state > 0.
            DBConnection conn = null;
            OlFolderAdapter adapter = null;

            try
            {
                conn= DBConnection.CreateConnection();
                adapter = new OlFolderAdapter(conn);
                string folderType = adapter.IsFolderPublic(id);
                // Exact, case-sensitive string compare. Any other name, including null, falls
                // through to the final return of 0.
                if (folderType == "Public Folders")
                {
					return 1;
                }
                else if (folderType == "Shared Folders")
                {
					return 2;
                }
            }
            finally
            {
                if (adapter != null)
                {
					adapter = null;
                }

                if (conn != null)
                {
                    conn.Dispose();
                    conn = null;
                }
            }

			// Reached only when neither name matched, after finally has disposed the connection.
			return 0;
		}

		/*
		===========================================================================
			Get Owner Function
		===========================================================================*/
		static string getOwner(int itemID)
		{
            // Looks up the owner's display text for a database item ID on a fresh connection.
            // OutlookMessage uses it for non-public notices.
            DBConnection conn = null;
            OlFolderAdapter adapter = null;

            try
            {
                conn= DBConnection.CreateConnection();
                adapter = new OlFolderAdapter(conn);
                return adapter.GetOwner(itemID);
            }
            finally
            {
                if (adapter != null)
                {
					adapter = null;
                }

                if (conn != null)
                {
                    conn.Dispose();
                    conn = null;
                }
            }
		}

		/*
		===========================================================================
			Check Permissions Function
		===========================================================================*/
		static bool CheckPermissions(int ID, TSPermissions perm, TSPermissions perm2)
		{
            // The two-permission form, used with Modify/Read and with Delete/FullControl. How the
            // pair is combined is decided by ItemAdapter.HasPermissions. Unlike the folder
            // helpers, this one also disposes the ItemAdapter.
            DBConnection conn = null;
            ItemAdapter adapter = null;

            try
            {
                conn= DBConnection.CreateConnection();
                adapter = new ItemAdapter(conn);
                return adapter.HasPermissions(ID, perm, perm2);
            }
            finally
            {
                if (adapter != null)
                {
					adapter.Dispose();
                    adapter = null;
                }

                if (conn != null)
                {
                    conn.Dispose();
                    conn = null;
                }
            }
		}

		/// <summary>
		/// Single-permission form, used for Create and Delete checks on folders. It opens and
		/// disposes its own connection per call.
		/// </summary>
		static bool CheckPermissions(int ID, TSPermissions perm)
		{
			DBConnection conn = null;
			ItemAdapter adapter = null;

            try 
            {
                conn = DBConnection.CreateConnection();
                adapter = new ItemAdapter(conn);
				return adapter.HasPermissions(ID, perm);
            }
            finally
            {
                if (adapter != null)
                {
                    adapter.Dispose();
                    adapter = null;
                }

                if (conn != null)
                {
                    conn.Dispose();
                    conn = null;
                }
            }
		}

		/*
		===========================================================================
			Delete Item Function
		===========================================================================*/
		static void DeleteItem(object item, string entryID, string storeID)
		{
			// Removes an Outlook item whose creation was refused. The item is locked in the
			// session before Delete and unlocked in finally, so the lock is released even when
			// Delete throws.
			try
			{
                OlData.OdSession.Instance.LockItem(entryID, storeID, false);

				// The item arrives as a plain object from GetItemFromID, so it is tested against
				// each Outlook item type in turn. An object of none of these types is left
				// untouched.
				if (item is AppointmentItem)
				{
					((AppointmentItem)item).Delete();
					//causes hanging (10.99 sec) if no permissions to delete item
					try
					{
						((AppointmentItem)item).Delete();
					}
					catch
					{
					}
				}

				if (item is ContactItem)
				{
					((ContactItem)item).Delete();
					//causes hanging (10.99 sec) if no permissions to delete item
					try
					{
						((ContactItem)item).Delete();
					}
					catch
					{
					}
				}

				if (item is MailItem)
				{
					((MailItem)item).Delete();
					//causes hanging (10.99 sec) if no permissions to delete item
					try
					{
						((MailItem)item).Delete();
					}
					catch
					{
					}
				}

				if (item is MailItem)
				{
					((MailItem)item).Delete();
					//causes hanging (10.99 sec) if no permissions to delete item
					try
					{
						((MailItem)item).Delete();
					}
					catch
					{
					}
				}

				if (item is MeetingItem)
				{
					((MeetingItem)item).Delete();
					//causes hanging (10.99 sec) if no permissions to delete item
					try
					{
						((MeetingItem)item).Delete();
					}
					catch
					{
					}
				}

				if (item is TaskItem)
				{
					((TaskItem)item).Delete();
					//causes hanging (10.99 sec) if no permissions to delete item
					try
					{
						((TaskItem)item).Delete();
					}
					catch
					{
					}
				}

				
			}
            catch (System.Exception oEx)
            {
                // Failures are only logged, so a caller such as OnItemAdded still goes on to show
                // its message.
                TSLogger.LogError("SynchronizerApp::OlEventsHandler::DeleteItem", oEx);
            }
			finally
			{
                // Runs on every path, including the exception path, so the item lock taken above
                // never stays held.
                OlData.OdSession.Instance.UnlockItem(entryID, storeID);
			}
		}

		/*
		===========================================================================
			Restore Default folder
		===========================================================================*/
		static void RestoreDefaultFolder(MAPIFolder parent, int folderID)
		{
			// Restores one of the fixed root-level folders under parent. The Outlook work is
			// deferred: the subtree is taken out of synchronization at once, and the rebuild runs
			// later on a timer.
			DefFolderProp deleteItemProp;
			deleteItemProp.parent = parent;
			deleteItemProp.folderID = folderID;

			//remove the subfolders from synchronization
            OlData.OdSession.Instance.RemoveFolderFromSynchronizationRecursive(OlFolder.GetFolder(folderID));

			// dueTime 0 with period Infinite fires timerEvent_deleteRoot once on a thread-pool
			// thread as soon as possible. The struct is boxed as the timer state.
			Timer timerEvent = new Timer(new TimerCallback(timerEvent_deleteRoot), deleteItemProp, 0, System.Threading.Timeout.Infinite);
		}

		/// <summary>
		/// Carries the Outlook parent and the database folder ID to timerEvent_deleteRoot through
		/// the timer's single object argument. OnFolderRemove must not dispose parent while this is
		/// pending.
		/// </summary>
		private struct DefFolderProp
		{
			public MAPIFolder parent;
			public int folderID;
		}

		/// <summary>
		/// Timer callback queued by OnFolderRemove with the removed OlFolder as state. BeginInvoke
		/// returns at once, so the timer thread never waits for the dialog.
		/// </summary>
		static void timerEvent_deleteFolder(object folder)
		{
			// The dialog is shown on the tray form's thread: under Mono a dialog shown from the
			// timer's thread returns at once, unanswered.
			OshMainForm.Start().BeginInvoke(new Action<OlFolder>(OutlookDeleteMessage), (OlFolder)folder);
		}

		/// <summary>
		/// Runs once on a thread-pool thread, so it attaches the session before using it. It
		/// rebuilds the default folder under the stored MAPI parent and then queues the notice on
		/// the tray form's thread.
		/// </summary>
		static void timerEvent_deleteRoot(object p)
		{
			TSSession.CurrentSession.AttachThreadToSession();
			DefFolderProp data= (DefFolderProp)p;
            OlFolder folder = OlFolder.GetFolder(data.folderID);
            OlData.OdSession.Instance.RestoreFolderInOutlook(folder, data.parent);
            // Shown on the tray form's thread, as timerEvent_deleteFolder's dialog, and with no
            // owner: Mono's MessageBox throws for an owner without a window (OutlookActiveWindow).
            OshMainForm.Start().BeginInvoke(new Action(() => MessageBox.Show(SynchResources.ERR_OUTLOOKEVENT_DELETEROOT, SynchResources.ERR_OUTLOOKVENT_DELETEFOLDERCAPTION)));
		}

		/// <summary>
		/// Queued by OnFolderAdd after an unauthorised folder creation was undone. The state is the
		/// boxed parent folder ID.
		/// </summary>
		static void timerEvent_createFolder(object parent)
		{
			//timer event !! attach it to session !!
			TSSession.CurrentSession.AttachThreadToSession();

			// State 1 selects the administrator wording, so the parent ID passed as itemID is
			// never handed to getOwner.
			OutlookMessage("Create", 1, ((int)parent));

		}

		/// <summary>
		/// One-shot timer callback showing the warning text passed as state, owned by the active
		/// Outlook window, on the timer's own thread.
		/// </summary>
		static void timerEvent_errorCreating(object message)
		{
            MessageBox.Show(new OutlookActiveWindow(), (string)message, SynchResources.WRN_CAPTION);

		}

		/*=======================================================================
			OnFolderAdd function
		  =======================================================================*/
		public static void OnFolderAdd (MAPIFolder folder)
		{
			// Handles a folder created in Outlook. Three outcomes are possible: it is mirrored as
			// a new database folder; it is bound to an existing permissions folder; or it is
			// deleted again, with the user told later through a timer.
			DBConnection conn = null;
			ItemAdapter itemAdapter = null;
			OlFolderAdapter olFolderAdapter = null;

			try
			{
				//log event recieved
				if (TSSettingsEx.LogEnabled)
				{
					TSLogger.LogDebug("SynchronizerApp.::OlEventsHandler","Entering OnfolderAdd...");
				}

                // The connection is opened before the lock, so concurrent events each hold a
                // connection while waiting. The outer finally closes it after the lock is
                // released.
                conn = DBConnection.CreateConnection();
                olFolderAdapter = new OlFolderAdapter(conn);

				// Serialises this handler with every other handler in the class, so two events
				// cannot create the same child folder at once.
				lock(eventLockObject)
				{
					OlFolder parentFolder=null;
					MAPIFolder parentFolder1=null;
					int parentFolderID=0;

					if (TSSettingsEx.LogEnabled)
					{
						TSLogger.LogData("SynchronizerApp::OlEventsHandler::OnFolderAdd","Name: "+folder.Name+", EntryID - "+folder.EntryID+" - event recieved");
					}

					//Outlook uses COM, which is apartmental so a thread cannot cross another thread boundaries.
					//This is the reason why so many Session properties became null in the events. 
					//Because they are set in another thread. So we need to attach 
					//the CurrentSession static field to the new thread
					TSSession.CurrentSession.AttachThreadToSession();
				
					try
                    {
                        // The Outlook parent is needed to find the parent's database row. It is
                        // released through OdSession.Dispose in the finally below.
                        parentFolder1 = (MAPIFolder)(folder.Parent);
                        // If the parent is tracked and already has a database child of this name,
                        // the event is for a folder the database already knows, so nothing more is
                        // done.
                        if (olFolderAdapter.ItemExists(parentFolder1.EntryID, parentFolder1.StoreID))
                        {
                            parentFolderID = olFolderAdapter.GetItemID(parentFolder1.EntryID, parentFolder1.StoreID);
                            parentFolder = OlFolder.GetFolder(parentFolderID);

                            if (parentFolder.Folders.IndexOf(folder.Name) > -1)
                            {
                                return;
                            }
                        }

                        // Reached when the parent was not found by ItemExists. A zero ID means the
                        // parent is not tracked, and the new folder is ignored.
                        if (parentFolder == null)
                        {
                            parentFolderID = olFolderAdapter.GetItemID(parentFolder1.EntryID, parentFolder1.StoreID);
                            if (parentFolderID == 0)
                            {
                                return;
                            }

                            parentFolder = OlFolder.GetFolder(parentFolderID);
                        }

                        // The folder type is taken from the Outlook folder's default item type. It
                        // is used both for the private-folder inheritance test and for the
                        // unsupported-type check below.
                        OlFolderType _folderType = OlFolder.ConvertFolderType(folder.DefaultItemType);

                        // The state is computed for the parent, because the new folder has no
                        // database row yet. 0 means a private branch, 1 public and 2 shared.
                        int state = getPublicShared(parentFolderID);
                        if (state == 0)
                        {
                            // In a private branch the folder is mirrored only if the parent pushes
                            // settings to children, or the parent inherits and holds the same item
                            // type. In every other case the private folder is left untracked,
                            // since the branch returns either way.
                            if (parentFolder.ApplySettingsToChildren || (parentFolder.InheritSettingsFromParent && parentFolder.FolderType == OlFolder.ConvertFolderType(folder.DefaultItemType)))
                            {
                                // The child is created from the parent's settings and marked as
                                // inheriting. Its Outlook IDs are then bound and it is registered
                                // for Outlook and synchronization events, so later item events in
                                // it are handled.
                                OlFolder tsFolder = (OlFolder)parentFolder.Folders.Add(folder.Name);
                                tsFolder.CopySettingsFrom(parentFolder);
                                tsFolder.InheritSettingsFromParent = true;
                                tsFolder.FolderType = _folderType;
                                tsFolder.Save();

                                //set item entry id
                                olFolderAdapter.SetEntryIDAndStoreID(tsFolder.ID, folder.EntryID, folder.StoreID);

                                //register for synchronization
                                OlData.OdSession.Instance.AddFolderToEvents(folder.EntryID, folder.StoreID);
                                SynchEventsHandler.RegistryFolderForSynchEvents(tsFolder);
                            }

                            // Private folders never reach the public/shared creation path below.
                            return;
                        }
                        else if (state > 0 && !CheckPermissions(parentFolderID, TSPermissions.Create))
                        {
                            // The ItemAdapter is created lazily on the shared connection and
                            // disposed in the outer finally.
                            if (itemAdapter == null)
                            {
                                itemAdapter = new ItemAdapter(conn);
                            }

                            //check if exist permissions folder
                            int _permissionsfolderID = itemAdapter.Exists(parentFolderID, folder.Name, 3);
                            // A matching permissions folder already exists for this name under the
                            // parent. The new Outlook folder is bound to it and kept, instead of
                            // being deleted.
                            if (_permissionsfolderID != 0)
                            {
                                //set item entry id
                                olFolderAdapter.SetEntryIDAndStoreID(_permissionsfolderID, folder.EntryID, folder.StoreID);
                                return;
                            }

                            // Without Create rights the Outlook folder is deleted. The notice is
                            // then posted through a one-shot timer, so the dialog does not run
                            // inside the Outlook event.
                            folder.Delete();
                            try
                            {
                                folder.Delete();
                            }
                            catch
                            {
                            }

                            //nothing was done! call customizable message for the admin
                            Timer timerEvent = new Timer(new TimerCallback(timerEvent_createFolder), parentFolderID, 0, System.Threading.Timeout.Infinite);

                            // Public or shared folders created with Create rights fall through to
                            // the type check and the creation below.
                            return;
                        }

                        // Universal and MailAndPost folders are not accepted in public or shared
                        // branches. The folder is deleted and a warning is scheduled on a timer.
                        if (_folderType == OutShare.OlItems.Common.OlFolderType.Universal || _folderType == OutShare.OlItems.Common.OlFolderType.MailAndPost)
                        {
                            folder.Delete();
                            try
                            {
                                folder.Delete();
                            }
                            catch
                            {
                            }
                            Timer timerEvent = new Timer(new TimerCallback(timerEvent_errorCreating), SynchResources.ERR_CREATE_UNSUPPORTEDTYPE, 0, System.Threading.Timeout.Infinite);
                            return;
                        }

                        // The database folder is created under the parent. This path is reached
                        // only for a public or shared parent with Create rights and a supported
                        // type.
                        OlFolder tsFolder1 = (OlFolder)parentFolder.Folders.Add(folder.Name);
                        try
                        {
                            tsFolder1.FolderType = _folderType;
                            // The folder stays locked while it is saved, and finally unlocks it
                            // even if Save throws.
                            tsFolder1.Lock(true);
                            tsFolder1.Save();
                        }
                        finally
                        {
                            // After this unlock the folder takes the parent's SynchronizationOn
                            // flag and the Outlook IDs. Its resend condition is set to "empty",
                            // marking it ready for synchronization without resending existing
                            // items.
                            tsFolder1.Lock(false);
                        }

                        //set synchonizable
                        olFolderAdapter.SetSynchronizable(tsFolder1.ID, parentFolder.SynchronizationOn);

                        //set OL EntryID
                        olFolderAdapter.SetEntryIDAndStoreID(tsFolder1.ID, folder.EntryID, folder.StoreID);

                        //now every newly created folder is assumed to be empty and in a good state for synchronization
                        olFolderAdapter.WriteResendCondition(tsFolder1.ID, "empty");

                        //register for synchronization events
                        OlData.OdSession.Instance.AddFolderToEvents(folder.EntryID, folder.StoreID);
                        // Registered for synchronization events only after its database row and
                        // IDs exist, then disposed.
                        SynchEventsHandler.RegistryFolderForSynchEvents(tsFolder1);

                        //Clean up
                        tsFolder1.Dispose(true);
                    }
                    catch(Exception ex)
                    {
                        TSLogger.LogError("SynchronizerApp::OlEventsHandler::OnFolderAdd", ex);
                    }
					finally
					{
						// The parent OlFolder and the Outlook parent are released on every path,
						// including the early returns inside the try.
						if (parentFolder != null)
						{
							parentFolder.Dispose(true);
							parentFolder = null;
						}

						if (parentFolder1 != null)
						{
                            // The Outlook parent is released through the session helper, not by a
                            // direct call on it.
                            OlData.OdSession.Dispose(parentFolder1);
							parentFolder1 = null;
						}
					}
                }
            }
            finally
            {
                // Runs after the lock is released. It disposes the ItemAdapter only if one of the
                // permission branches created it, then closes the connection.
                if (itemAdapter != null) {
                    itemAdapter.Dispose();
                    itemAdapter = null;
                }

                if (olFolderAdapter != null) {
					olFolderAdapter = null;
                }

                if (conn != null)
                {
                    conn.Dispose();
                    conn = null;
                }

                if (TSSettingsEx.LogEnabled)
                {
                    TSLogger.LogDebug("SynchronizerApp.::OlEventsHandler","Leaving OnfolderAdd...");
                }
            }
		}

		/*=======================================================================
			OnFolderChange function
		  =======================================================================*/
		public static void OnFolderChange (MAPIFolder folder)
		{
            // Handles a folder property change, and acts only when the Outlook name no longer
            // matches the stored name. It renames the database folder after notifying
            // FolderNameChanged listeners.
            DBConnection conn = null;
            OlFolderAdapter olFolderAdapter = null;

			try
			{
				//log event recieved
				if (TSSettingsEx.LogEnabled)
				{
					TSLogger.LogDebug("SynchronizerApp.::OlEventsHandler","Entering OnFolderChange...");
				}

				lock(eventLockObject)
				{
					//Outlook uses COM, which is apartmental so a thread cannot cross another thread boundaries.
					//This is the reason why so many Session properties became null in the events. 
					//Because they are set in another thread. So we need to attach 
					//the CurrentSession static field to the new thread
					TSSession.CurrentSession.AttachThreadToSession();

					try
					{

						// Changes in the default store's Deleted Items folder are ignored, since
						// that folder is never mirrored.
						if (folder.EntryID == OlData.OdSession.Instance.DeletedItemsEntryID && folder.StoreID == OlData.OdSession.Instance.DefaultStoreID)
						{
							return;
						}

						if (TSSettingsEx.LogEnabled)
						{
							TSLogger.LogData("SynchronizerApp::OlEventsHandler::OnFolderChange","Name: "+folder.Name+", EntryID - "+folder.EntryID+" - event recieved");
						}

                        // The connection is opened inside the lock and only after the Deleted
                        // Items check, so an ignored event opens none. The outer finally still
                        // disposes it when it exists.
                        conn = DBConnection.CreateConnection();
                        olFolderAdapter = new OlFolderAdapter(conn);

                        // CompareNames checks the stored name for this EntryID/StoreID against
                        // folder.Name. Only a mismatch leads to the rename below.
                        if (!olFolderAdapter.CompareNames(folder.EntryID, folder.StoreID, folder.Name))
						{
                            int _ID = olFolderAdapter.GetItemID(folder.EntryID, folder.StoreID);
                            OlFolder tsFolder = OlFolder.GetFolder(_ID);

							if (TSSettingsEx.LogEnabled)
							{
								TSLogger.LogData("SynchronizerApp::OlEventsHandler::OnFolderChange","Folder '"+tsFolder.Name+"' name was changed to '"+folder.Name+"'");
							}

							// Listeners see tsFolder with its old name, so they can read both
							// names: the old one from the sender and the new one from Outlook.
							if (FolderNameChanged != null)
							{
								FolderNameChanged(tsFolder, EventArgs.Empty);
							}

							// The setter runs only when the names really differ, so an equal name
							// causes no database write.
							if (tsFolder.Name != folder.Name)
							{
								tsFolder.Name = folder.Name;
							}

							// The database folder is disposed right after the rename.
							tsFolder.Dispose(true);
							tsFolder = null;
						}
					}
					catch(Exception ex)
					{
						TSLogger.LogError("SynchronizerApp::OlEventsHandler::OnFolderChange", ex);
					}
				}
			}
            finally
            {
                if (olFolderAdapter != null) {
					olFolderAdapter = null;
                }

                // Runs after the lock is released, including on the early return for Deleted
                // Items.
                if (conn != null)
                {
                    conn.Dispose();
                    conn = null;
                }

                if (TSSettingsEx.LogEnabled)
                {
                    TSLogger.LogDebug("SynchronizerApp.::OlEventsHandler","Leaving OnFolderChange...");
                }
            }
		}

		/*=======================================================================
			OnFolderRemove function
		  =======================================================================*/
		public static void OnFolderRemove (string parentEntryID, string parentStoreID)
		{
            // Outlook reports a removal only for the parent folder. This handler therefore
            // compares the parent's database children with its current Outlook children to find
            // which subfolders disappeared.
            DBConnection conn = null;
            OlFolderAdapter olFolderAdapter = null;

			try
			{
				//log event recieved
				if (TSSettingsEx.LogEnabled)
				{
					TSLogger.LogDebug("SynchronizerApp.::OlEventsHandler","Entering OnFolderRemove...");
				}

                conn = DBConnection.CreateConnection();
                olFolderAdapter = new OlFolderAdapter(conn);

				lock (eventLockObject)
				{
					OlFolder _folder=null;

					if (TSSettingsEx.LogEnabled)
					{
						TSLogger.LogData("SynchronizerApp::OlEventsHandler::OnFolderRemove","event recieved");
					}

					//Outlook uses COM, which is apartmental so a thread cannot cross another thread boundaries.
					//This is the reason why so many Session properties became null in the events. 
					//Because they are set in another thread. So we need to attach 
					//the CurrentSession static field to the new thread
					TSSession.CurrentSession.AttachThreadToSession();

					//if it's Root we dont receive event, but when we try to repair sync (fill folder)
					//then this code is called.
					MAPIFolder parentFolder = null;
					// Set when RestoreDefaultFolder has scheduled a timer that will still use
					// parentFolder. It stops the finally from disposing that object too early.
					bool restoreStarted = false;
					try
					{
                        // The parent is looked up in Outlook first. A failed lookup throws and is
                        // caught by the handler's catch.
                        parentFolder = OlData.OdSession.OlNS.GetFolderFromID(parentEntryID, parentStoreID);

						//if not exist the parent is either root or was removed
						int parentID = 0;
                        parentID = olFolderAdapter.GetItemID(parentEntryID, parentStoreID);
						// An untracked parent is expected only for the root. For the root named
						// "OutShare Folders", the two default branches are probed and rebuilt if
						// missing, and the handler then returns.
						if (parentID == 0)
						{
							if (parentFolder.Name=="OutShare Folders")
							{
								//search the public and shared folders
								MAPIFolder mFolder = null;
								try 
								{ 
									// The Folders indexer throws COMException when no child of
									// that name exists. That exception is how a missing default
									// branch is detected.
									mFolder = parentFolder.Folders["Shared Folders"];
								}
                                catch (COMException oEx)
                                {

                                    TSLogger.LogError("***SynchronizerApp.OlEventsHandler.OnFolderRemove->SharedFolder", oEx);
									try 
									{ 
										// The shared branch is restored as database folder 503,
										// while the public branch uses the root's PublicFolderID.
										// A failure to schedule is swallowed, leaving
										// restoreStarted false.
										RestoreDefaultFolder(parentFolder, 503);
										restoreStarted = true;
									}
									catch {}

									TSLogger.LogData("   SynchronizerApp.OlEventsHandler.OnFolderRemove->SharedFolder", "Restored default shared folder");
								}


								try 
								{ 
									mFolder = parentFolder.Folders["Public Folders"];
								}
                                catch (COMException oEx)
                                {

                                    TSLogger.LogError("***SynchronizerApp.OlEventsHandler.OnFolderRemove->PublicFolder", oEx);
									try 
									{ 
										// Same restore for the public branch. Both branches can be
										// scheduled in one event if both are missing.
										RestoreDefaultFolder(parentFolder, TSSession.CurrentSession.RootFolder.PublicFolderID);
										restoreStarted = true;
									}
									catch {}

									TSLogger.LogData("   SynchronizerApp.OlEventsHandler.OnFolderRemove->PublicFolder", "Restored default public folder");
								}

								// The Outlook folder reference held from the probe lookups is
								// released.
								if (mFolder != null)
								{
									mFolder.Dispose();
									mFolder = null;
								}
							}

							return;
						}

                        // The database folder of the parent supplies the list of children expected
                        // in Outlook.
                        _folder = OlFolder.GetFolder(parentID);

						Folders folders = parentFolder.Folders;
						bool found = false;

						// For each database child, the Outlook children are scanned by name. A
						// child with no match counts as removed.
						foreach (OlFolder subFolder in _folder.Folders)
						{
							found = false;
							// The Outlook Folders collection is indexed from 1 to Count, so the
							// loop starts at 1 and includes Count.
							for (int i=1; i<=folders.Count; i++)
							{
								if (subFolder.Name == folders[i].Name)
								{
									found=true;
									break;
								}
							}

							// Only children missing from Outlook are processed. Children that are
							// still present are left alone.
							if (!found)
							{
								//we need to be sure, that the folder will be actually deleted, including the synch flags in dbase,
								//but we are not sure about that if the user has no permissions !! also the folder can be already in
								//the deleted items because the user dragged it into the Recycle Bin, which caused the event firing.
								//So we need to check this thing, and restore it !!
								if (!OlData.OdSession.Instance.IsFolderSignedForEvents(subFolder.EntryID, subFolder.StoreID))
								{
                                    // This return ends the whole handler, not just this child, so
                                    // later missing children in the same event are not processed.
                                    return;
								}

                                // The state is taken from the removed child itself, because its
                                // database row still exists.
                                int state = getPublicShared(subFolder.ID);
                                if (state > 0 && !CheckPermissions(subFolder.ID, TSPermissions.Delete))
                                {
                                    //there are insufficiendt permissions for asynchonous deletion
                                    //we need to restore it in a timer event
                                    olFolderAdapter.SetSynchronizable(subFolder.ID, false);
                                    // Without Delete rights on a public or shared folder, the
                                    // folder is first marked not synchronizable. The dialog path
                                    // then runs on a one-shot timer, which hands over to
                                    // OutlookDeleteMessage on the tray form's thread.
                                    Timer timerEvent = new Timer(new TimerCallback(timerEvent_deleteFolder), subFolder, 0, System.Threading.Timeout.Infinite);
                                }
                                else
                                {
                                    // With rights, or in a private branch, the folder's subtree is
                                    // removed from event tracking and its synchronization is
                                    // stopped.
                                    OlData.OdSession.Instance.RemoveFolderFromEventsRecursive(subFolder);
                                    subFolder.StopSynchronize(true);
                                }
							}
						}
					}
					catch(Exception ex)
					{
						TSLogger.LogError("SynchronizerApp::OlEventsHandler::OnFolderRemove", ex);
					}
					finally
					{
						if (_folder != null)
						{
							_folder.Dispose(true);
							_folder = null;
						}

						// parentFolder is kept alive when a restore timer was scheduled, because
						// DefFolderProp.parent holds that same object.
						if (parentFolder != null && !restoreStarted)
						{
							parentFolder.Dispose();
						}
					}
				}
			}
            finally
            {
                if (olFolderAdapter != null) {
					olFolderAdapter = null;
                }

                if (conn != null)
                {
                    conn.Dispose();
                    conn = null;
                }

                if (TSSettingsEx.LogEnabled)
                {
                    TSLogger.LogDebug("SynchronizerApp.::OlEventsHandler","Leaving OnFolderRemove...");
                }
            }
		}

		/*=======================================================================
			OnItemAdded function
		  =======================================================================*/
		public static void OnItemAdded (OlData.OdItem odItem)
		{
            // Handles a new Outlook item. It either refuses it by deleting it again, or queues it
            // for upload through the resend table; nothing is sent to the server here.
            DBConnection conn = null;
            OlFolderAdapter olFolderAdapter = null;

			try
			{
				//log event recieved
				if (TSSettingsEx.LogEnabled)
				{
					TSLogger.LogDebug("SynchronizerApp.::OlEventsHandler","Entering OnItemAdded...");
				}

				// Unlike the folder handlers, the connection is opened inside the lock, after the
				// Deleted Items check. OnItemChanged can call this method while it already holds
				// the lock, which works because lock is re-entrant on the same thread.
				lock(eventLockObject)
				{
					OlFolder folder = null;
					
					//this object will represent the Outlook item, which is to be updated
					OlItem ilItem = null;

					try
					{
						// Items arriving in the default store's Deleted Items are ignored.
						if (odItem.Folder.EntryID==OlData.OdSession.Instance.DeletedItemsEntryID && odItem.Folder.StoreID==OlData.OdSession.Instance.DefaultStoreID)
						{
                            return;
						}

						//Outlook uses COM, which is apartmental so a thread cannot cross another thread boundaries.
						//This is the reason why so many Session properties became null in the events. 
						//Because they are set in another thread. So we need to attach 
						//the CurrentSession static field to the new thread
						TSSession.CurrentSession.AttachThreadToSession();

						//item id and folder item id
						int itemID=0, itemClassID=0;

                        // The connection is opened only after the event is known to need the
                        // database. The outer finally disposes it.
                        conn = DBConnection.CreateConnection();
                        olFolderAdapter = new OlFolderAdapter(conn);
                        // The item's containing folder is looked up by the folder's EntryID with
                        // the item's StoreID. itemID here is the folder's database ID.
                        olFolderAdapter.GetItemIDAndClassID(odItem.Folder.EntryID, odItem.StoreID, ref itemID, ref itemClassID);

						// A zero ID means the folder is not mirrored, so the item is not tracked.
						if (itemID == 0)
						{
							//the parent doesnt exist in the DB - nothing to be done
							TSLogger.LogData("SynchronizerApp::OlEventsHandler::OnItemAdded", "Parent not exists");
							return;
						}

                        int state = getPublicShared(itemID);
                        // Without Create rights on a public or shared folder, the new item is
                        // fetched from Outlook, deleted under an item lock, and the user is told
                        // right away.
                        if (state > 0 && !CheckPermissions(itemID, TSPermissions.Create))
                        {
                            object outlookItem = OlData.OdSession.OlNS.GetItemFromID(odItem.EntryID, odItem.StoreID);
                            DeleteItem(outlookItem, odItem.EntryID, odItem.StoreID);
                            OutlookMessage("Create", state, itemID);
                            return;
                        }

                        // The item is recorded in the resend table with the "item added" code
                        // under its folder's ID. The save thread is then woken to upload it.
                        olFolderAdapter.UpdateResendError(odItem.EntryID, odItem.StoreID, itemID, OlFolderAdapter.OlItemAddedNr);
                        OlResend.ActivateSaveItemThread();

						if (TSSettingsEx.LogEnabled)
						{
							TSLogger.LogData("SynchronizerApp::OlEventsHandler::OnItemAdded", "Item EntryID: "+odItem.EntryID+", Folder EntryID: "+odItem.Folder.EntryID);
						}
					}
					catch(Exception ex)
					{
						TSLogger.LogError("SynchronizerApp::OlEventsHandler::OnItemAdded", ex);
					}
					finally
					{
						// Runs on every path before the lock is released.
						if (folder != null)
						{
							folder.Dispose(true);
							folder = null;
						}

						if (ilItem != null)
						{
							ilItem.Dispose();
							ilItem = null;
						}
					}
				}
			}
			finally
			{
                if (olFolderAdapter != null) {
					olFolderAdapter = null;
                }

                if (conn != null)
                {
                    conn.Dispose();
                    conn = null;
                }

				if (TSSettingsEx.LogEnabled)
				{
					TSLogger.LogDebug("SynchronizerApp.::OlEventsHandler","Leaving OnItemAdded...");
				}
			}
		}

		/*=======================================================================
			OnItemChanged function
		  =======================================================================*/
		public static void OnItemChanged (OlData.OdItem odItem)
		{
            // Handles a changed Outlook item. Changes that are spurious, or that the user is not
            // allowed to make, are dropped or rolled back; the rest are queued for upload like
            // additions.
            DBConnection conn = null;
            OlItemAdapter olItemAdapter = null;
            OlFolderAdapter olFolderAdapter = null;

			try
			{
				//log event recieved
				if (TSSettingsEx.LogEnabled)
				{
					TSLogger.LogDebug("SynchronizerApp.::OlEventsHandler","Entering OnItemChanged...");
				}

				// The connection and both adapters are created inside the lock and closed in the
				// outer finally.
				lock (eventLockObject)
				{
                    conn = DBConnection.CreateConnection();
                    olItemAdapter = new OlItemAdapter(conn);
                    olFolderAdapter = new OlFolderAdapter(conn);

					OlFolder folder = null;
					
					//this object will represent the Outlook item, which is to be updated
					OlItem ilItem = null;

					try
					{
						// Items in the default store's Deleted Items are ignored.
						if (odItem.Folder.EntryID==OlData.OdSession.Instance.DeletedItemsEntryID && odItem.StoreID==OlData.OdSession.Instance.DefaultStoreID)
						{
                            return;
						}

						//Outlook uses COM, which is apartmental so a thread cannot cross another thread boundaries.
						//This is the reason why so many Session properties became null in the events. 
						//Because they are set in another thread. So we need to attach 
						//the CurrentSession static field to the new thread
						TSSession.CurrentSession.AttachThreadToSession();
						if (TSSettingsEx.LogEnabled)
						{
							TSLogger.LogData("SynchronizerApp.::OlEventsHandler","OnItemChanged");
						}

						//item id and folder item id
						int itemID=0, itemClassID=0, folderID=0;

                        // The folder must be mirrored; a zero folder ID ends the handler.
                        olFolderAdapter.GetItemIDAndClassID(odItem.Folder.EntryID, odItem.StoreID, ref folderID, ref itemClassID);
						if (folderID == 0)
						{
							//the parent doesnt exist in the DB - nothing to be done
							TSLogger.LogData("SynchronizerApp::OlEventsHandler::OnItemChanged", "Parent not exists");
							return;
						}

                        olItemAdapter.GetItemIDAndClassID(odItem.EntryID, odItem.StoreID, ref itemID, ref itemClassID);
						// An item with no database row is treated as new, for example one copied
						// out of a public folder. It is handed to OnItemAdded, which opens its own
						// connection.
						if (itemID == 0)
						{
							//this can happen, that it is being copied from publicfolder to another folder
							OnItemAdded(odItem);
							return;
						}

                        // The state is taken from the folder, not the item.
                        int state = getPublicShared(folderID);

						if (TSSettingsEx.LogEnabled)
						{
							TSLogger.LogData("SynchronizerApp.::OlEventsHandler", "Check last modified");
						}

						// Outlook gives the last-modification time as an OLE Automation date. For
						// example, 10:15:30.250 with UTCDiff 5.5 becomes 15:45:30, which is
						// compared with the stored time.
						DateTime olLastMod = DateTime.FromOADate(Convert.ToDouble(odItem.GetProperty(CDOConstants.CdoPR_LAST_MODIFICATION_TIME)));
                        // Outlook's last-modified time is shifted by the local UTC offset,
                        // minutes included, then milliseconds are dropped before comparing with
                        // the stored value.
                        if (OlItem.GetDateTimeWithoutMillisecs(olLastMod.AddHours(OlItem.UTCDiff)) == olItemAdapter.GetOlLastModified(itemID))
						{
							//last modified is the same - the event is awful
							if (TSSettingsEx.LogEnabled)
							{
								TSLogger.LogData("SynchronizerApp.::OlEventsHandler", "Last modified the same");
							}
							// Equal times mean nothing really changed. Only public or shared items
							// stop here, while private items are still queued, so property changes
							// that arrive with an unchanged time are not lost.
							if (state>0)
							{
								//else we miss item properties - ItemProperties : event not fired correctly
								return;
							}
						}

                        // The item's own ID is checked with the two-permission overload for Modify
                        // and Read. Failing it starts the rollback below.
                        if (state > 0 && !CheckPermissions(itemID, TSPermissions.Modify, TSPermissions.Read))
                        {
                            if (TSSettingsEx.LogEnabled)
                            {
                                TSLogger.LogData("SynchronizerApp.::OlEventsHandler", "get outlook item");
                            }

                            // The database copy of the item is loaded. If it is missing, nothing
                            // can be restored and the change is left as it is.
                            ilItem = OlItem.GetItem(odItem.EntryID, odItem.StoreID);
                            if (ilItem == null)
                            {
                                if (TSSettingsEx.LogEnabled)
                                {
                                    TSLogger.LogData("SynchronizerApp.::OlEventsHandler", "Item not found in DB: " + odItem.EntryID);
                                }

                                return;
                            }
                            folder = OlFolder.GetFolder(folderID);

                            // ilItem keeps the database version (the Outlook item's properties set on
                            // it would bring the forbidden change back with CreateInOutlook).
                            if (TSSettingsEx.LogEnabled)
                            {
                                TSLogger.LogData("SynchronizerApp.::OlEventsHandler", "not enough permissions -> restore the item");
                            }

                            // The rollback deletes the changed item from Outlook and recreates it
                            // from the database version.
                            ilItem.DeleteFromOutlook();
                            ilItem.CreateInOutlook();

                            // The user is told that the modification was refused, with
                            // administrator or owner wording chosen by state.
                            OutlookMessage("Modify", state, itemID);
                            return;
                        }

						if (TSSettingsEx.LogEnabled)
						{
							TSLogger.LogData("SynchronizerApp::OlEventsHandler::OnItemChanged", "Item EntryID: "+odItem.EntryID+", Folder EntryID: "+odItem.Folder.EntryID);
						}

                        // Allowed changes use the same "item added" resend code as new items, so
                        // the save thread uploads the current Outlook version.
                        olFolderAdapter.UpdateResendError(odItem.EntryID, odItem.StoreID, folderID, OlFolderAdapter.OlItemAddedNr);
                        OlResend.ActivateSaveItemThread();
					}
					catch(Exception ex)
					{
						TSLogger.LogError("SynchronizerApp::OlEventsHandler::OnItemChanged", ex);
					}
					finally
					{
						if (folder != null)
						{
							folder.Dispose(true);
							folder = null;
						}

						if (ilItem != null)
						{
							ilItem.Dispose();
							ilItem = null;
						}
					}
				}
			}
            finally
            {
                if (olItemAdapter != null) {
					olItemAdapter = null;
                }

                if (olFolderAdapter != null) {
					olFolderAdapter = null;
                }

                if (conn != null)
                {
                    conn.Dispose();
                    conn = null;
                }

				if (TSSettingsEx.LogEnabled)
				{
					TSLogger.LogDebug("SynchronizerApp.::OlEventsHandler","Leaving OnItemChanged...");
				}
			}
		}

		/*=======================================================================
			OnItemDeleted function
		  =======================================================================*/
		public static void OnItemDeleted (OlData.OdItem odItem)
		{
			// Adapts an OdItem event to the shared delete logic, taking the item's and folder's
			// IDs from the object.
			OnItemDeleted_Action(odItem.EntryID, odItem.StoreID, odItem.Folder.EntryID, odItem.Folder.StoreID);
		}

		
		/*=======================================================================
			OnItemDeleted2 function
		  =======================================================================*/
		public static void OnItemDeleted2 (string entryID, string storeID, string folderEntryID, string folderStoreID)
		{
			// Same delete logic for a caller that holds only the four ID strings.
			OnItemDeleted_Action(entryID, storeID, folderEntryID, folderStoreID);
		}

		/*=======================================================================
			OnItemDeleted_Action function
		  =======================================================================*/
		private static void OnItemDeleted_Action (string entryID, string storeID, string folderEntryID, string folderStoreID)
		{
            // Handles a deleted Outlook item. Forbidden deletions are undone from the database
            // copy; allowed ones are applied to the database item. The whole attempt is retried
            // when it throws.
            DBConnection conn = null;
            OlItemAdapter olItemAdapter = null;
            OlFolderAdapter olFolderAdapter = null;

			try
			{
				//log event recieved
				if (TSSettingsEx.LogEnabled)
				{
					TSLogger.LogDebug("SynchronizerApp.::OlEventsHandler","Entering OnItemDeleted...");
				}

                // The connection is opened before the lock, so it stays open across all retries.
                conn = DBConnection.CreateConnection();
                olItemAdapter = new OlItemAdapter(conn);
                olFolderAdapter = new OlFolderAdapter(conn);

				lock (eventLockObject)
				{
					// count holds the number of failed attempts; the loop allows at most five.
					int count=0;
					// Collects "1... 2... " markers for each failed attempt. They are written into
					// the final log line of a later successful attempt.
					string exceptionLog="";

					// Each pass repeats the whole lookup. A successful pass leaves through break
					// or return, and after the fifth failure count reaches 5 and the loop ends.
					while (count < 5)
					{
						try
						{

							if (TSSettingsEx.LogEnabled)
							{
								TSLogger.LogDebug("SynchronizerApp.::OlEventsHandler","Entered try-catch");
							}

							// Deletions in the default store's Deleted Items are ignored.
							if (folderEntryID==OlData.OdSession.Instance.DeletedItemsEntryID && folderStoreID==OlData.OdSession.Instance.DefaultStoreID)
							{
								if (TSSettingsEx.LogEnabled)
								{
									TSLogger.LogDebug("SynchronizerApp.::OlEventsHandler","entry and store ids empty. leaving.");
								}

								return;
							}

							//Outlook uses COM, which is apartmental so a thread cannot cross another thread boundaries.
							//This is the reason why so many Session properties became null in the events. 
							//Because they are set in another thread. So we need to attach 
							//the CurrentSession static field to the new thread
							TSSession.CurrentSession.AttachThreadToSession();

                            // Any queued add or change for this item is dropped first, so the save
                            // thread cannot upload an item that is being deleted.
                            olFolderAdapter.DeleteResendError(entryID, storeID);
							if (TSSettingsEx.LogEnabled)
							{
								TSLogger.LogDebug("SynchronizerApp.::OlEventsHandler","getting item id");
							}

                            int itemID = olItemAdapter.GetItemID(entryID, storeID);
							if (TSSettingsEx.LogEnabled)
							{
								TSLogger.LogDebug("SynchronizerApp.::OlEventsHandler", "itemid = "+itemID);
							}

                            int folderID = olFolderAdapter.GetItemID(folderEntryID, folderStoreID);
							if (TSSettingsEx.LogEnabled)
							{
								TSLogger.LogDebug("SynchronizerApp.::OlEventsHandler", "pid = "+folderID);
							}

							// If either the item or its folder is not mirrored, there is nothing
							// to delete in the database.
							if (itemID==0 || folderID==0)
							{
                                olFolderAdapter.DeleteResendError(entryID, storeID);

								if (TSSettingsEx.LogEnabled)
								{
									TSLogger.LogDebug("SynchronizerApp.::OlEventsHandler","Item or parent not found in DB");
								}

								return;
							}

							if (TSSettingsEx.LogEnabled)
							{
								TSLogger.LogDebug("SynchronizerApp.::OlEventsHandler","getting public shared state");
							}

							// Unlike the add and change handlers, the state here is taken from the
							// item's own ID.
							int state = getPublicShared(itemID);
							if (TSSettingsEx.LogEnabled)
							{
								TSLogger.LogDebug("SynchronizerApp.::OlEventsHandler","state = "+state);
							}

                            // The database copy is loaded before the permission check, because
                            // both the rollback and the allowed delete need it. It can be null.
                            OlItem ilItem = OlItem.GetItem(entryID, storeID);
							if (TSSettingsEx.LogEnabled)
							{
								TSLogger.LogDebug("SynchronizerApp.::OlEventsHandler","item retrieved");
							}

                            // Without Delete or FullControl rights on a public or shared item, the
                            // deletion is undone.
                            if (state > 0 && !CheckPermissions(itemID, TSPermissions.Delete, TSPermissions.FullControl))
                            {
								// The rollback is possible only when the item has a database copy.
								// Otherwise only the message is shown.
								if (ilItem != null)
								{
									if (TSSettingsEx.LogEnabled)
									{
										TSLogger.LogDebug("SynchronizerApp.::OlEventsHandler","itemd != null");
									}

									// Any remaining Outlook copy is cleared first, and the item is
									// then recreated from the database version.
									ilItem.DeleteFromOutlook();

									if (TSSettingsEx.LogEnabled)
									{
										TSLogger.LogDebug("SynchronizerApp.::OlEventsHandler","itemd deleted from outlook");
									}

                                    //there are insufficiendt permissions for synchronous deletion
                                    //the item is already deleted, we need to restore it!
                                    ilItem.CreateInOutlook();

                                    if (TSSettingsEx.LogEnabled)
                                    {
                                        TSLogger.LogDebug("SynchronizerApp.::OlEventsHandler", "item created in outlook");
                                    }

									ilItem.Dispose();

									if (TSSettingsEx.LogEnabled)
									{
										TSLogger.LogDebug("SynchronizerApp.::OlEventsHandler","item disposed");
									}

									ilItem = null;
								}

                                //send the output message
                                if (TSSettingsEx.LogEnabled)
                                {
                                    TSLogger.LogDebug("SynchronizerApp.::OlEventsHandler", "sending outlook message");
                                }

                                // The message is shown on the event thread, after the restore.
                                OutlookMessage("Delete", state, itemID);

                                if (TSSettingsEx.LogEnabled)
                                {
                                    TSLogger.LogDebug("SynchronizerApp.::OlEventsHandler", "message sent");
                                }

                                return;
                            }

							// For an allowed deletion, the database item is deleted if it exists.
							if (ilItem != null)
							{
								try
								{
									if (TSSettingsEx.LogEnabled)
									{
										TSLogger.LogDebug("SynchronizerApp.::OlEventsHandler","calling item delete");
									}

									// The database copy is deleted. A PermissionException from it
									// is handled below, separately from the retry catch.
									ilItem.Delete();

									if (TSSettingsEx.LogEnabled)
									{
										TSLogger.LogDebug("SynchronizerApp.::OlEventsHandler","item deleted");
									}
								}
								catch (PermissionException)
								{
									// When the delete is refused, ImportShareLite is called for
									// the item under its folder ID, with false as the last
									// argument, and the user gets the owner-worded notice.
									OlResendHelper resendHelper = new OlResendHelper();
									resendHelper.ImportShareLite(olFolderAdapter, entryID, storeID, folderID, false);

									// State 0 selects the owner wording, through the item's own
									// database ID.
									OutlookMessage("Delete", 0, ilItem.ItemID);
								}
							}

							if (TSSettingsEx.LogEnabled)
							{
								TSLogger.LogData("SynchronizerApp::OlEventsHandler::OnItemDeleted", exceptionLog+"Item EntryID: "+entryID+", Folder EntryID: "+folderEntryID);
							}

							// Success ends the retry loop.
							break;

							
						}
						catch(Exception ex)
						{
							TSLogger.LogDebug("SynchronizerApp.::OlEventsHandler","Oooooops. Exception!!!");
							// Each failure increments count and adds its marker, for example "1...
							// " after the first failure, before the loop tries again.
							if (count < 5)
							{
								count++;
								exceptionLog+=String.Format("{0}... ", count);
							}
							else
							{
								TSLogger.LogError("SynchronizerApp::OlEventsHandler::OnItemDeleted", ex);
							}
						}
					}
				}
			}
			finally
			{
                if (olItemAdapter != null) {
					olItemAdapter = null;
                }

                if (olFolderAdapter != null) {
					olFolderAdapter = null;
                }

                // Runs once after the lock is released, on every exit path, including when all
                // retries have failed.
                if (conn != null)
                {
                    conn.Dispose();
                    conn = null;
                }

				if (TSSettingsEx.LogEnabled)
				{
					TSLogger.LogDebug("SynchronizerApp.::OlEventsHandler","Leaving OnItemDeleted...");
				}
			}
		}
	}
}
