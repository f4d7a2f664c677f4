/*
 * Mirrors server-side folder and item events into Outlook through the MAPI session in
 * OlData.OdSession, using the OlFolderAdapter and OlItemAdapter tables to map each server ID to an
 * Outlook entry ID and store ID. Folder handlers find or create the matching Outlook folder,
 * record its IDs in both the database and the OlFolder object, and register it for Outlook events
 * when synchronization is on. Shared folders are placed under a lazily located "Shared Folders"
 * folder: in mode 1 a folder per owner, in mode 2 a subfolder per folder kind. The MAPI folder
 * handles are cached in static fields, so they live for the life of the process. Missing ancestors
 * are created first, by recursion on the parent, before a child is added beneath them.
 */
using System;
using System.Collections;
using System.Threading;
using System.Windows.Forms;
using OutlookProvider;
using Exception = System.Exception;
using TeamServer.Client.OutlookItems;
using TeamServer.Client.SDK;
using TeamServer.Configuration;
using TeamServer.Data;
using TeamServer.Logger;
using OutShare.OlItems.Common;
using MessageBox = System.Windows.Forms.MessageBox;
using TalleLix.Common;

namespace TeamServer.Client.OutlookItems
{
	public class SynchEventsHandler
	{
		/// <summary>
		/// Bit tested in OlFolder.AllowPermissions by OnSharedFolderAdded. A folder with neither
		/// this bit nor DIRECTORY_PERMISSION set is not created in Outlook.
		/// </summary>
		private const int MAIL_ENABLED_PERMISSION = 1;
		/// <summary>
		/// Second AllowPermissions bit. For example, a value of 257 has both bits set, 256 has only
		/// this one, and 0 has neither.
		/// </summary>
		private const int DIRECTORY_PERMISSION = 256;

		/// <summary>
		/// Cached by the SharedMapiFolder getter. It stays null until "OutShare Folders\Shared
		/// Folders" is found.
		/// </summary>
		private static MAPIFolder _sharedMapiFolder = null;  // Shared root folder in Outlook
        /// <summary>
        /// Each of these per-kind caches is filled on first access by its property. The folder is
        /// looked up under SharedMapiFolder and created if absent.
        /// </summary>
        private static MAPIFolder _sharedJournalFolder = null;
        private static MAPIFolder _sharedTaskFolder = null;
        private static MAPIFolder _sharedMailFolder = null;
        private static MAPIFolder _sharedCalendarFolder = null;
        private static MAPIFolder _sharedContactFolder = null;
        private static MAPIFolder _sharedNoteFolder = null;

		public static void OnSynchronizationStarted()
		{
		}

		public static void OnSynchronizationComplete()
		{
		}

		public static void OnSynchronizationFailed(Exception ex)
		{
		}

		public static void Folders_OnModified(TSFolder folderOld, TSFolder folderNew)
		{

            // Only Outlook-backed folders carry an adapter and Outlook IDs, so any other folder
            // type is ignored.
            if (!(folderOld is OlFolder))
                return;

			OlFolder oldFolder = (OlFolder) folderOld;            
			OlFolderAdapter adapter = oldFolder.OlAdapter;

            //Private root folder or absolute root 
			string isPublic = adapter.IsFolderPublic(folderNew.ID);
            if (isPublic != "Shared Folders" && isPublic != "Public Folders")
            {
                if (folderOld is OlFolder && folderNew is OlFolder)
                {
                    // if synchronization has changed to ON, synchronize items
                    if (!((OlFolder)folderOld).SynchronizationOn && ((OlFolder)folderNew).SynchronizationOn)
                    {
                        ((OlFolder)folderNew).LoadFolderContents();
                    }
                }
            }

			try
			{
				// A rename is the only change pushed to Outlook. The Outlook folder is found
				// through the IDs stored for the new folder's server ID.
				if(folderOld.Name != folderNew.Name)
				{
					string entryID = null;
					string storeID = null;

					adapter.GetEntryIDAndStoreID(folderNew.ID, ref entryID, ref storeID);
					
					// A folder that was never mirrored has no stored IDs, so there is nothing to
					// rename.
					if(!string.IsNullOrEmpty(entryID)
                        && !string.IsNullOrEmpty(storeID))
					{
                        MAPIFolder entry =OlData.OdSession.OlNS.GetFolderFromID(entryID, storeID);
						entry.Name = folderNew.Name;
						// The MAPI handle is released through the session right after the rename.
						OlData.OdSession.Dispose(entry);
						entry = null;
					}
				}
			}
			catch (Exception ex)
			{
				TSLogger.LogError("SynchronizerApp::SynchEventsHandler::Folders_OnModified", ex);
			}
		}

		public static void Folders_OnDeleted(int parentID, int folderID)
		{
		}

		public static void Folders_OnAdded(TSFolder folder)
		{
            try
            {
                // The finally block still disposes the folder and its parents on these early
                // returns.
                OlFolder olFolder = folder as OlFolder;
                if (olFolder == null)
                    return;

                OlFolderAdapter adapter = olFolder.OlAdapter;
                // shared folders are skipped here
                if (adapter.IsFolderPublic(folder.ID) == "Shared Folders")
                    return;

                try
                {
                    int parentId = folder.ParentID;
                    // A folder directly under the private root is not created. It is bound to the
                    // parent of the default Inbox, together with the default store ID, so the
                    // existing top of the mailbox stands in for it.
                    if (parentId == TSSession.CurrentSession.RootFolder.PrivateFolderID)
                    {
                        MAPIFolder newFolder = OlData.OdSession.OlNS.GetDefaultFolder(OlDefaultFolders.olFolderInbox);
                        adapter.SetEntryIDAndStoreID(folder.ID, ((MAPIFolder)newFolder.Parent).EntryID, OlData.OdSession.Instance.DefaultStoreID);
                        olFolder.EntryID = ((MAPIFolder)newFolder.Parent).EntryID;
                        olFolder.StoreID = OlData.OdSession.Instance.DefaultStoreID;
                    }
                    else
                    {
                        // Otherwise the parent must already be mirrored. Its stored IDs locate the
                        // Outlook parent, and AddFolder reuses or creates a child of the same
                        // name.
                        string parentEntryId = "";
                        string parentStoreId = "";
                        adapter.GetEntryIDAndStoreID(parentId, ref parentEntryId, ref parentStoreId);

                        MAPIFolder parentFolder = OlData.OdSession.OlNS.GetFolderFromID(parentEntryId, parentStoreId);
                        AddFolder(parentFolder, (OlFolder)folder);
                    }

                    RegistryFolderForSynchEvents(folder);
                    // Uses the EntryID and StoreID that the branch above has just written onto the
                    // folder.
                    OlData.OdSession.Instance.AddFolderToEvents(((OlFolder)folder).EntryID, ((OlFolder)folder).StoreID);
                }
                catch (Exception ex)
                {
                    TSLogger.LogError("SynchronizerApp::SynchEventsHandler::Folders_OnAdded", ex);
                }
            }
            finally
            {
                if (folder != null)
                    folder.DisposeWithParents();
            }
		}

		public static void Items_OnModified(TSGenericObject item)
		{
			try
			{
				// Non-Outlook items are ignored. An Outlook item is written back to Outlook on
				// every server-side change.
				if (item is OlItem)
				{
					((OlItem)item).CreateInOutlook();
				}
			}
			catch (Exception ex)
			{
				TSLogger.LogError("SynchronizerApp::SynchEventsHandler::Items_OnModified", ex);
			}
		}

		public static void Items_OnDeleted(int parentID, int itemID)
		{
			DBConnection conn = null;
			OlItemAdapter adapter = null;

			try
			{
				string entryId = "";
				string storeId = "";
				OutlookItemType itemType = OutlookItemType.olNone;
				// A fresh connection is opened for this lookup and is disposed in the finally
				// block, whatever the outcome.
				conn = DBConnection.CreateConnection();
				adapter = new OlItemAdapter(conn);

				adapter.GetEntryIDAndStoreIDAndType(itemID, ref entryId, ref storeId, ref itemType);

				// An item with no stored entry ID was never written to Outlook, so nothing is
				// deleted.
				if (entryId.Length == 0)
                    return;

				// The stored item type chooses which Outlook class performs the delete. Journal,
				// note and report items, and any unlisted type, are left in Outlook.
				switch (itemType)
				{
					case OutlookItemType.olAppointmentItem:
						OlAppointmentItem.DeleteFromOutlook(entryId, storeId);
						break;
					case OutlookItemType.olContactItem:
						OlContactItem.DeleteFromOutlook(entryId, storeId);
						break;
					case OutlookItemType.olMailItem:
						OlMailItem.DeleteFromOutlook(entryId, storeId);
						break;
					// All five meeting message types are removed through the meeting-item class.
					case OutlookItemType.olMeetingAccepted:
					case OutlookItemType.olMeetingCanceled:
					case OutlookItemType.olMeetingDeclined:
					case OutlookItemType.olMeetingRequest:
					case OutlookItemType.olMeetingResponse:
						OlMeetingItem.DeleteFromOutlook(entryId, storeId);
						break;
					case OutlookItemType.olTaskItem:
						OlTaskItem.DeleteFromOutlook(entryId, storeId);
						break;
					case OutlookItemType.olJournalItem:
						break;
					case OutlookItemType.olNoteItem:
						break;
					case OutlookItemType.olReportItem:
						break;
				}
			}
			catch (Exception ex)
			{
				TSLogger.LogError("SynchronizerApp::SynchEventsHandler::Items_OnDeleted", ex);
			}
			finally
			{
				if (adapter != null)
				adapter = null;
				if (conn != null)
				{
					conn.Dispose();
					conn = null;
				}
			}
		}

		public static void Items_OnAdded(TSItem item)
		{
			try
			{
				if (item is OlItem)
				{
					((OlItem) item).CheckForDuplicates();
                    System.Windows.Forms.Application.DoEvents();
					((OlItem)item).CreateInOutlook();
					System.Windows.Forms.Application.DoEvents();
				}
			}
			catch (Exception ex)
			{
				TSLogger.LogError("SynchronizerApp::SynchEventsHandler::Items_OnAdded", ex);
			}
		}

		// return localItem if localItem is newer than serverItem
		public static TSItem OnItemConflict(TSItem localItem, TSItem serverItem)
		{
			try
			{
				// Only items with ClassID 10 or 3 are resolved by modification time. For any other
				// class, and on any exception, null is returned.
				if (localItem.ClassID == 10 
					|| localItem.ClassID == 3)
				{
					// Strictly newer wins, so equal times favour the server. For example, local
					// 10:05 against server 10:00 returns localItem, while 10:00 against 10:00
					// returns serverItem.
					if (localItem.DateModified > serverItem.DateModified)
					{
						return localItem;
					}
					else
					{
						return serverItem;
					}
				}
				else
				{
					return null;
				}
			}
			catch (Exception ex)
			{
				TSLogger.LogError("SynchronizerApp::SynchEventsHandler::OnItemConflict", ex);
				return null;
			}
		}

		internal static OutlookProvider.MAPIFolder SharedMapiFolder
		{
			get
			{
				try
				{
					// Looks for the top-level "OutShare Folders" folder in the namespace, then its
					// "Shared Folders" child. Any failure, including a missing root, is swallowed
					// and leaves the field null, so the next access searches again.
					if(_sharedMapiFolder == null)
					{
                        OutlookProvider.MAPIFolder rootFolder = GetChildFolder(OlData.OdSession.OlNS.Folders, "OutShare Folders");

                        _sharedMapiFolder = GetChildFolder(rootFolder.Folders, "Shared Folders");
					}
				}
				catch
				{
				}
                
                return _sharedMapiFolder;
			}
		}

        internal static MAPIFolder SharedJournalFolder
        {
            get
            {
                // Reuses an existing "Journal" child of the shared root, or adds one with the
                // journal default type. The result is cached, so later calls make no MAPI lookups.
                if (_sharedJournalFolder == null)
                {
                    _sharedJournalFolder = GetChildFolder(SharedMapiFolder.Folders, "Journal");
                    if (_sharedJournalFolder == null)
                        _sharedJournalFolder = SharedMapiFolder.Folders.Add("Journal", OlDefaultFolders.olFolderJournal);
                }
                return _sharedJournalFolder;
            }
        }

        internal static MAPIFolder SharedCalendarFolder
        {
            get
            {
                if (_sharedCalendarFolder == null)
                {
                    // Same find-or-create pattern with the name "Calendar" and the calendar type.
                    _sharedCalendarFolder = GetChildFolder(SharedMapiFolder.Folders, "Calendar");
                    if (_sharedCalendarFolder == null)
                        _sharedCalendarFolder = SharedMapiFolder.Folders.Add("Calendar", OlDefaultFolders.olFolderCalendar);
                }
                return _sharedCalendarFolder;
            }
        }

        internal static MAPIFolder SharedContactFolder
        {
            get
            {
                if (_sharedContactFolder == null)
                {
                    // Same find-or-create pattern with the name "Contacts" and the contacts type.
                    _sharedContactFolder = GetChildFolder(SharedMapiFolder.Folders, "Contacts");
                    if (_sharedContactFolder == null)
                        _sharedContactFolder = SharedMapiFolder.Folders.Add("Contacts", OlDefaultFolders.olFolderContacts);
                }
                return _sharedContactFolder;
            }
        }

        internal static MAPIFolder SharedMailFolder
        {
            get
            {
                if (_sharedMailFolder == null)
                {
                    // Mail, posts, generic and journal shared folders all land here. The folder is
                    // created with the Inbox type.
                    _sharedMailFolder = GetChildFolder(SharedMapiFolder.Folders, "EMails and Posts");
                    if (_sharedMailFolder == null)
                        _sharedMailFolder = SharedMapiFolder.Folders.Add("EMails and Posts", OlDefaultFolders.olFolderInbox);
                }
                return _sharedMailFolder;
            }
        }

        internal static MAPIFolder SharedNoteFolder
        {
            get
            {
                if (_sharedNoteFolder == null)
                {
                    // Same find-or-create pattern with the name "Notes" and the notes type.
                    _sharedNoteFolder = GetChildFolder(SharedMapiFolder.Folders, "Notes");
                    if (_sharedNoteFolder == null)
                        _sharedNoteFolder = SharedMapiFolder.Folders.Add("Notes", OlDefaultFolders.olFolderNotes);                    
                }
                return _sharedNoteFolder;
            }
        }
	
        internal static MAPIFolder SharedTaskFolder
        {
            get
            {
                if (_sharedTaskFolder == null)
                {
                    // Same find-or-create pattern with the name "Tasks" and the tasks type.
                    _sharedTaskFolder = GetChildFolder(SharedMapiFolder.Folders, "Tasks");
                    if (_sharedTaskFolder == null)
                        _sharedTaskFolder = SharedMapiFolder.Folders.Add("Tasks", OlDefaultFolders.olFolderTasks);
                }
                return _sharedTaskFolder;
            }
        }		
		/// <summary>
		/// Search for a folder's child with specified name
		/// </summary>
		/// <param name="folders">Collection of child folders to search</param>
		/// <param name="childName">Name of child folder to search</param>
		/// <returns>Child folder or null</returns>
		public static MAPIFolder GetChildFolder(OutlookProvider.Folders folders, string childName)
		{
			// Walks the collection with GetFirst/GetNext and returns the first folder whose name
			// matches exactly. String == compares ordinally, so "tasks" does not match "Tasks".
			for(OutlookProvider.MAPIFolder folder = folders.GetFirst(); folder != null;	folder = folders.GetNext())
			{
				if(folder.Name == childName)
				{
					return folder;
				}
			}
			return null;
		}

		/// <summary>
		/// Add folder to Mapi
		/// </summary>
		/// <param name="parentFolder">Parent Mapi folder</param>
		/// <param name="childFolder">Child to add</param>		
		public static MAPIFolder AddFolder(MAPIFolder parentFolder, OlFolder childFolder)
		{
			// Passing null makes the overload below use the server folder's own name.
			return AddFolder(parentFolder, childFolder, null);
		}

		public static MAPIFolder AddFolder(MAPIFolder parentFolder, OlFolder childFolder, string name)
		{
			if(name == null)
			{
				// An explicit name lets callers file a folder under another label.
				// CreateOutlookFolder uses this to name a folder after its owner.
				name = childFolder.Name;
			}
			OlFolderAdapter adapter = childFolder.OlAdapter;

			// An existing child with the same name is adopted rather than duplicated. Its IDs are
			// written to the database and to the OlFolder, so later lookups by server ID find it.
			MAPIFolder child = GetChildFolder(parentFolder.Folders, name);
			if(child != null)
			{	
				adapter.SetEntryIDAndStoreID(childFolder.ID, child.EntryID, child.StoreID);

				childFolder.EntryID = child.EntryID;
				childFolder.StoreID = child.StoreID;

                // add to events
                if (childFolder.SynchronizationOn)
                {
                    childFolder.LoadFolderContents();
                    OlData.OdSession.Instance.AddFolderToEvents(childFolder.EntryID, childFolder.StoreID);
                }

                // Yields the rest of the thread's time slice before returning.
                Thread.Sleep(0);
				return child;
			}
				
			OlDefaultFolders odfType = OlFolder.ConvertFolderType(childFolder.FolderType);
			// A sent-mail folder type is created as an inbox-type folder.
			if(odfType == OlDefaultFolders.olFolderSentMail)
				odfType = OlDefaultFolders.olFolderInbox;
			MAPIFolder newFolder = parentFolder.Folders.Add(name, odfType);

			// Stores the new folder's IDs in the database and on the object, mirroring the adopt
			// path above.
			adapter.SetEntryIDAndStoreID(childFolder.ID, newFolder.EntryID, newFolder.StoreID);
				
			childFolder.EntryID = newFolder.EntryID;
			childFolder.StoreID = newFolder.StoreID;

            // add to events
            if (childFolder.SynchronizationOn)
            {
                OlData.OdSession.Instance.AddFolderToEvents(newFolder.EntryID, newFolder.StoreID);
            }

            return newFolder;
		}

		public static void SynchronizationEvents_OnSharedItemAdded(TSItem item)
		{
			string parentEntryID = null;
			string parentStoreID = null;

			DBConnection conn = null;
			OlFolderAdapter adapter = null;
			try
			{
				// The connection is used only to read the parent's stored IDs. It is disposed
				// before any Outlook work starts.
				conn = DBConnection.GetConnection();
				adapter = new OlFolderAdapter(conn);
				adapter.GetEntryIDAndStoreID(item.ParentID, ref parentEntryID, ref parentStoreID);
			}
			finally
			{
				if (adapter != null)
					adapter = null;
				if (conn != null)
				{
					conn.Dispose();
					conn = null;
				}
			}

            // The parent folder is built in Outlook only when it has no stored entry ID yet.
            // CreateOutlookFolder then creates any missing ancestors as well.
            if (string.IsNullOrEmpty(parentEntryID))
                CreateFolder((OlFolder)item.Parent);
		}

		public static void SynchronizationEvents_OnSharedItemDeleted(int parentID, int itemID)
		{
			if (TSSettingsEx.LogEnabled)
			{
				TSLogger.LogData("TeamServer.Client.OutlookItems.SynchEventsHandler/SynchronizationEvents_OnSharedItemDeleted()", "Catch event ParentID = " + parentID.ToString() + " itemID " + itemID.ToString());
			}

			try
			{
				// itemID is looked up as a folder ID. When no folder has that ID, the event is
				// only logged.
				OlFolder folder = OlFolder.GetFolder(itemID);
				if (folder != null)
                {
                    // Remove from events
                    OlData.OdSession.Instance.RemoveFolderFromEventsRecursive(folder);

					DeleteSharedFolder(folder); 
                }
				else
				{
					if (TSSettingsEx.LogEnabled)
					{
						TSLogger.LogDebug("TeamServer.Client.OutlookItems.SynchEventsHandler/SynchronizationEvents_OnSharedItemDeleted()", "OlFolder ITEM IS NULL ParentID = " + parentID.ToString() + " itemID " + itemID.ToString());
					}
				}
			}
			catch (Exception ex)
			{
				TSLogger.LogError("TeamServer.Client.OutlookItems.SynchEventsHandler/SynchronizationEvents_OnSharedItemDeleted()", ex);
			}
        }

		//deletes a shared folder without checking if its empty
		private static bool DeleteSharedFolder(OlFolder folder)
		{
			try
			{
                // Returns true once a folder with an entry ID is reached, even if both deletes
                // throw. Returns false only for null, or for an unmirrored folder with no mirrored
                // descendant.
                if (folder == null)
                    return false;

				//recurse if entry id empty until folder found
				if (folder.EntryID.Length == 0)
				{
					// An unmirrored folder is skipped and its children are tried in order. The
					// loop stops at the first child that reports true, so at most one branch is
					// deleted.
					foreach (OlFolder children in folder.Folders)
					{
                        if (DeleteSharedFolder(children))
						    return true;
					}
					return false; //return false in case there is nothing to do
				}
                else
                {
                    // The second Delete runs even when the first succeeded. Its error, if any, is
                    // only logged.
                    MAPIFolder outlookFolder = OlData.OdSession.OlNS.GetFolderFromID(folder.EntryID, folder.StoreID);
                    if (outlookFolder != null)
                    {
                        if (TSSettingsEx.LogEnabled)
                        {
                            TSLogger.LogData("TeamServer.Client.OutlookItems.SynchEventsHandler/DeleteSharedFolder() Deleting MAPI folder", "Folder Name = " + outlookFolder.Name);
                        }

                        //We try deleting it twice in case the first attempt fails
                        try
                        {
                            outlookFolder.Delete();
                        }
                        catch (Exception ex)
                        {
                            TSLogger.LogError("TeamServer.Client.OutlookItems.SynchEventsHandler/DeleteSharedFolder() 1 try to delete", ex);
                        }
                        try
                        {
                            outlookFolder.Delete();
                        }
                        catch (Exception ex)
                        {
                            TSLogger.LogError("TeamServer.Client.OutlookItems.SynchEventsHandler/DeleteSharedFolder() 2 try to delete", ex);
                        }
                    }
                }
			}
			catch (Exception ex)
			{
				TSLogger.LogError("TeamServer.Client.OutlookItems.SynchEventsHandler/DeleteSharedFolder()", ex);
			}
			return true;
		}

		public static void OnSharedFolderAdded(TSFolder item)
		{
            OlFolder folder = null;
			try
			{
				if(item is OlFolder)
                {
                    folder = (OlFolder)item;
                    // Folders with neither permission bit are not created in Outlook. Their flag
                    // is inherited from the parent, except under parent 503, where it is forced
                    // on. The flag is stored and the method returns.
                    if (((int)folder.AllowPermissions & MAIL_ENABLED_PERMISSION) == 0 && ((int)folder.AllowPermissions & DIRECTORY_PERMISSION) == 0)
                    {
                        if (folder.ParentID != 503)
                        {
                            folder.SynchronizationOn = folder.OlAdapter.IsSynchronizarionOn(folder.ParentID);
                        }
                        else
                            folder.SynchronizationOn = true; 

                        folder.OlAdapter.SetSynchronizable(folder.ID, folder.SynchronizationOn);

                        return;
                    }

                    // isSynchronizationOn also writes the folder's flag and, when the parent is
                    // off, removes the folder from synchronization.
                    if (!isSynchronizationOn(folder))
                        return;

                    folder.OlAdapter.SetSynchronizable(folder.ID, true);

                    string _userName = "";
                    string _folderRelativePath = "";
                    // Builds the owner's name and the Outlook path that the confirmation dialog
                    // shows. Only the two ref values are used here.
                    ConstructOutlookFolders((OlFolder)folder.Parent, ref _userName, ref _folderRelativePath);

                    SharingConfirmDlg confirmDlg = new SharingConfirmDlg(_userName, folder.Name, _folderRelativePath, (int)folder.FolderType);
                    // Only a Yes answer creates the folder in Outlook. Any other result turns
                    // synchronization off and removes the folder from synchronization.
                    if (confirmDlg.ShowDialog() == DialogResult.Yes)
                        CreateFolder(folder);
                    else
                    {
                        folder.SynchronizationOn = false;
                        folder.OlAdapter.RemoveFromSynchronization(folder.ID, folder.ParentID);
                    }
				}
			}
			catch (Exception ex)
			{
				TSLogger.LogError("SynchronizerApp::SynchEventsHandler::OnSharedFolderAdded", ex);
			}
            finally
            {
                // The folder is disposed with its parents whether the method returns early,
                // finishes, or throws.
                if (folder != null)
                    folder.DisposeWithParents();
            }
		}

        private static void CreateFolder(OlFolder folder)
        {
            CreateOutlookFolder(folder);
        }

		// Constructs array of all outlook folders for specified folder
        private static ArrayList ConstructOutlookFolders(OlFolder folder, ref string userName, ref string folderPath)
        {
            // The server root has no FolderType custom field, which ends the upward recursion with
            // an empty list and unchanged refs.
            if (folder.CustomFields["FolderType"] == null) //teamserver root folder 
                return new ArrayList();

            if (((OlFolder)folder.Parent).EntryID.Length == 0)
            {
                // Below an unmirrored parent, ordinary folders recurse to their parent first and
                // then append "\" plus their own name. The path therefore grows from the top down.
                if (folder.FolderType != OlFolderType.USR_SHARED_FOLDER)
                {
                    ArrayList folders = ConstructOutlookFolders((OlFolder)folder.Parent, ref userName, ref folderPath);
                    folderPath = folderPath + "\\" + folder.Name;
                    folders.Add(folder);
                    return folders;
                }

                // A shared-user folder's parent name is taken as the owner's name, and the path is
                // rooted at the shared folder.
                userName = folder.Parent.Name;

                if (OutShareSettings.SharedFolderType == 1)
                {
                    // For example, with the shared root named "Shared Folders" and owner "Alice",
                    // the path becomes "Shared Folders\Alice". A child "Sub" then gives "Shared
                    // Folders\Alice\Sub".
                    folderPath = SharedMapiFolder.Name + "\\" + userName;
                    ArrayList folders = new ArrayList();
                    folders.Add(folder);
                    return folders;
                }

                if (OutShareSettings.SharedFolderType == 2)
                {
                    // In mode 2 the path goes through the per-kind subfolder, and the list holds
                    // the folder-type value instead of the folder. Other modes, and types not
                    // listed, fall through and return null.
                    switch (folder.FolderType)
                    {
                        case OlFolderType.CALENDER_FOLDER:
                            folderPath = SharedMapiFolder.Name + "\\Calendar\\" + userName;
                            ArrayList folders = new ArrayList();
                            folders.Add(OlFolderType.CALENDER_FOLDER);
                            return folders;
                        case OlFolderType.CONTACTS_FOLDER:
                            folderPath = SharedMapiFolder.Name + "\\Contacts\\" + userName;
                            folders = new ArrayList();
                            folders.Add(OlFolderType.CONTACTS_FOLDER);
                            return folders;
                        case OlFolderType.MAIL_FOLDER:
                        case OlFolderType.POSTS_FOLDER:
                        case OlFolderType.USR_FOLDER:
                        case OlFolderType.JOURNAL_FOLDER:
                            folderPath = SharedMapiFolder.Name + "\\EMails and Posts\\" + userName;
                            folders = new ArrayList();
                            folders.Add(OlFolderType.USR_FOLDER);
                            return folders;
                        case OlFolderType.NOTES_FOLDER:
                            folderPath = SharedMapiFolder.Name + "\\Notes\\" + userName;
                            folders = new ArrayList();
                            folders.Add(OlFolderType.NOTES_FOLDER);
                            return folders;
                        case OlFolderType.TASK_FOLDER:
                            folderPath = SharedMapiFolder.Name + "\\Tasks\\" + userName;
                            folders = new ArrayList();
                            folders.Add(OlFolderType.TASK_FOLDER);
                            return folders;
                        case OlFolderType.RSS_FOLDER:
                            folderPath = SharedMapiFolder.Name + "\\Journal\\" + userName;
                            folders = new ArrayList();
                            folders.Add(OlFolderType.RSS_FOLDER);
                            return folders;
                    }
                }  
            }
            else
            {
                // The recursion continues upward even when the parent is mirrored. A shared-user
                // folder met on this path overwrites userName with its parent's name.
                OlFolder parentFolder = (OlFolder)folder.Parent;
                ArrayList folders = ConstructOutlookFolders((OlFolder)folder.Parent, ref userName, ref folderPath);
                folderPath = folderPath + "\\" + folder.Name;
                folders.Add(folder);

                if (folder.FolderType == OlFolderType.USR_SHARED_FOLDER)
                    userName = folder.Parent.Name;

                return folders;
            }

            return null;
        }

		private static MAPIFolder CreateOutlookFolder(OlFolder folder)
		{
			OlFolderAdapter adapter = folder.OlAdapter;

			// our root folder has no type
			MAPIFolder newParentFolder = null;
			// The server root maps to the shared root folder itself and is not marked
			// synchronizable.
			if (folder.CustomFields["FolderType"] == null)//teamserver root folder 
				return SharedMapiFolder;

			// Marks each folder along the created chain as synchronizable before its Outlook
			// folder is made.
			adapter.SetSynchronizable(folder.ID, true);

			if (((OlFolder)folder.Parent).EntryID.Length == 0)
			{
                // An ordinary folder under an unmirrored parent creates the parent chain first and
                // is then added under the result at the end.
                if (folder.FolderType != OlFolderType.USR_SHARED_FOLDER)
                {
                    newParentFolder = CreateOutlookFolder((OlFolder)folder.Parent);
                }
                else
                {
                    if (OutShareSettings.SharedFolderType == 1)
                    {
                        // Mode 1 puts the shared-user folder directly under the shared root, named
                        // after its parent, which is the owner.
                        return AddFolder(SharedMapiFolder, folder, folder.Parent.Name);
                    }

                    if (OutShareSettings.SharedFolderType == 2)
                    {
                        // Mode 2 files the folder by kind under the matching shared subfolder,
                        // keeping its own name. Types not listed, or other modes, leave
                        // newParentFolder null, and the method returns null.
                        switch (folder.FolderType)
                        {
                            case OlFolderType.CALENDER_FOLDER:
                                return AddFolder(SharedCalendarFolder, folder);
                            case OlFolderType.CONTACTS_FOLDER:
                                return AddFolder(SharedContactFolder, folder);
                            case OlFolderType.MAIL_FOLDER:
                            case OlFolderType.POSTS_FOLDER:
                            case OlFolderType.USR_FOLDER:
                            case OlFolderType.JOURNAL_FOLDER:
                                return AddFolder(SharedMailFolder, folder);
                            case OlFolderType.NOTES_FOLDER:
                                return AddFolder(SharedNoteFolder, folder);
                            case OlFolderType.TASK_FOLDER:
                                return AddFolder(SharedTaskFolder, folder);
                            case OlFolderType.RSS_FOLDER:
                                return AddFolder(SharedJournalFolder, folder);
                        }
                    }
                }
			}
			else
			{
				OlFolder parentFolder = (OlFolder)folder.Parent;

				try
				{
					// A mirrored parent is resolved from its stored IDs. If the lookup throws or
					// returns null, the parent is rebuilt recursively.
					newParentFolder = OlData.OdSession.OlNS.GetFolderFromID(parentFolder.EntryID, parentFolder.StoreID);
				}
				catch
				{
					newParentFolder = null;
				}

				if (newParentFolder == null)
					newParentFolder = CreateOutlookFolder(parentFolder);
			}

			if (newParentFolder == null)
				return null;

			return AddFolder(newParentFolder, folder);
		}

		/// <summary>
		/// Checks if synchronizazion is currently ON for parentFolder of specified folder
		/// by checking if parent folder is synchronized in Outlook
		/// </summary>
		/// <param name="folder">Folder to be checked for sychronization</param>
		/// <returns>True if folder is synchronized</returns>
		private static bool isSynchronizationOn(OlFolder folder)
		{
            // The parent's stored synchronization state decides this folder's flag. When the
            // parent is off, the folder is also removed from synchronization.
            if (!folder.OlAdapter.IsSynchronizarionOn(folder.ParentID))
            {
                folder.SynchronizationOn = false;
                folder.OlAdapter.RemoveFromSynchronization(folder.ID, folder.ParentID);

                return false;
            }
            else
            {
                folder.SynchronizationOn = true;
                return true;
            }
		}

		/// <summary>
		/// Callled when add of new folder synchronized in public folders
		/// </summary>
		public static void OnPublicFolderAdded(TSFolder item)
		{
			// A public folder simply copies its parent's synchronization state into the database.
			// Nothing is created in Outlook here.
			OlFolder claimedItem = item as OlFolder;

			if(claimedItem != null)
			{
				//Check if synchronization on for parent folder
				bool syncOn = claimedItem.OlAdapter.IsSynchronizarionOn(item.ParentID);
				claimedItem.OlAdapter.SetSynchronizable(item.ID, syncOn);
			}
		}

        public static void RegistryFolderForSynchEvents(TSFolder tsFolder)
        {
        }

	}
}
