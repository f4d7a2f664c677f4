/*
 * Tracks which folders have a resend under way and raises static events as it progresses.
 * EventResendArgs carries a folder's IDs and progress counts. ResendStatus is a lazily created
 * singleton whose Hashtable of folder IDs is guarded by locking that instance. RegisterFolder adds
 * a folder and raises ResendInit, OnResendProgress raises ResendProcess or ResendComplete, and
 * CancelResend or completion removes the folder, while UpdateID rekeys entries when the session
 * reports an ID change.
 */
using System;
using System.Collections;
using TeamServer.Client.SDK;

namespace TeamServer.Client.OutlookItems
{
	/// <summary>
	/// Summary description for Events.
	/// </summary>
	public class EventResendArgs : EventArgs
	{
		public int FolderID;
		public string EntryID;
		public string StoreID;
		public int Current = 0;
		public int Total;
		public bool synchronizeOnce = true;
		public EventResendArgs()
		{
			FolderID = 0;
		}
		public EventResendArgs(OlFolder folder)
		{
			this.FolderID = folder.ID;
			this.EntryID = folder.EntryID;
			this.StoreID = folder.StoreID;
		}
		public EventResendArgs(int FolderID, string EntryID, string StoreID)
		{
			this.FolderID = FolderID;
			this.EntryID = EntryID;
			this.StoreID = StoreID;
		}
		public EventResendArgs(int FolderID, string EntryID, string StoreID, bool SynchronizeOnce) : this(FolderID, EntryID, StoreID)
		{
			synchronizeOnce = SynchronizeOnce;
		}
		public EventResendArgs(int FolderID, string EntryID, string StoreID, int Current, int Total) : this(FolderID, EntryID, StoreID)
		{
			this.Current = Current;
			this.Total = Total;
		}
	}

	public class ResendStatus
	{
		private static object resendLock = new object();
		private static ResendStatus resendStatus = null;

		/// <summary>
		/// Keys are folder IDs; values are added as null here, and UpdateID carries whatever value
		/// is stored across to the new key.
		/// </summary>
		private Hashtable resendFolders = new Hashtable();
		
		public static ResendStatus GetResendStatus()
		{
			lock(resendLock){
				if(resendStatus == null) {
					resendStatus = new ResendStatus();
				}
				return resendStatus;
			}
		}
		protected ResendStatus()
		{
			// The constructor runs only inside GetResendStatus under resendLock, so this
			// subscription is made once for the singleton.
			TSSession.SynchronizationEvents.OnItemIDModified += new IDModifiedEvent(UpdateID);
		}

		public static event EventHandler ResendStart;
		public static event EventHandler ResendInit;
		public static event EventHandler ResendProcess;
		public static event EventHandler ResendComplete;

		public static void CancelResend(int folderID, OlFolderAdapter olAdapter)
		{
			ResendStatus status = GetResendStatus();

			lock(status){
				if(status.resendFolders.Contains(folderID)) {
					status.resendFolders.Remove(folderID);
				}
			}
		}

		public static bool IsResendInProgress(int folderID, TeamServer.Data.DBConnection conn)
		{
			return OlResend.IsResend(folderID, conn );
		}
		
		internal static int OnResendProgress(int FolderID, string EntryID, string StoreID, int Count, int Total, bool synchronizeOnce, OlFolderAdapter olFolderAdapter)
		{
			EventResendArgs ars = new EventResendArgs(FolderID, EntryID, StoreID);
			ars.Current = Count;
			ars.Total = Total;
			ars.synchronizeOnce = synchronizeOnce;
			
			ResendStatus status;

			// Reaching or passing Total, for example Count 10 of Total 10, counts as completion.
			// Exceptions from ResendComplete handlers are swallowed, so the folder is still
			// removed.
			if(Count >= Total) {
				if(ResendComplete != null) {
					try{
						ResendComplete(FolderID, ars);
					} catch {
					}
				}
				status = GetResendStatus();
				lock(status){
					if(status.resendFolders.Contains(FolderID)){
						status.resendFolders.Remove(FolderID);
					}
				}
			}
			else {
				status = GetResendStatus();
				lock(status){
					if(!status.resendFolders.Contains(FolderID)){
						// get the current itemId from entryId and storeId
						FolderID = olFolderAdapter.GetItemID(EntryID, StoreID);

						if(!status.resendFolders.Contains(FolderID))
							status.resendFolders.Add(FolderID, null);
					}
				}
				
				if(ResendProcess != null) {
					ResendProcess(FolderID, ars);
				}
			}
			return ars.FolderID;
		}

		internal static void UpdateID(int oldID, int newID)
		{
			ResendStatus status = GetResendStatus();
			object o;
			lock(status){
				if(status.resendFolders.Contains(oldID)) {
					o = status.resendFolders[oldID];
					status.resendFolders.Remove(oldID);
					// Hashtable.Add throws if newID is already a key.
					status.resendFolders.Add(newID, o);
				}
			}
		}
				
		internal static void RegisterFolder(OlFolder folder)
		{
			ResendStatus status = GetResendStatus();
			lock(status){
				if(!status.resendFolders.Contains(folder.ID)) {
					status.resendFolders.Add(folder.ID, null);
				}
				// ResendInit is raised while the lock is still held, with the folder ID as sender.
				if(ResendInit != null) {
					ResendInit(folder.ID, new EventResendArgs(folder));
				}
			}
		}
	}
}
