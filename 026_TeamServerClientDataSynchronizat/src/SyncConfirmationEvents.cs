/*
 * Routes synchronization notifications from the sync engine to listeners. ISynchEvents and
 * ISynchEventsEx are base classes whose virtual hooks do nothing and return default answers, and
 * listeners override only the hooks they need. SynchronizationEvents holds one optional root
 * listener, set through SetRootEvents, and a two-level table that maps a parent ID to subscriber
 * objects and then to their ISynchEvents. Most On* methods log when logging is enabled, call the
 * root listener first and then the subscribers registered under the affected parent.
 * OnSynchronizationStarted stores the history ID that the later failure and completion calls
 * record against, so it should run before them.
 */
using System;
using System.Data;
using TeamServer.Interfaces;
using TeamServer.Classes;
using TeamServer.Configuration;
using System.Collections;
using TeamServer.Logger;
using TeamServer.Client.DataSynchronization.SAdapters;

namespace TeamServer.Client.DataSynchronization
{

	#region ISynchEvents class

	/// <summary>
	/// Per-subscriber hooks that SynchronizationEvents calls for items under a registered parent;
	/// every body here is empty.
	/// </summary>
	public class ISynchEvents
	{

		/// <summary>
		/// sdkItem is the non-null object the subscriber's own Contains returned for the old ID,
		/// and resDS is passed through unchanged from OnItemIDModified.
		/// </summary>
		virtual protected internal void InvokeItemIDModified(object sdkItem, TSItem item, DataSet resDS)
		{
		}


		/// <summary>
		/// OnItemModified always passes null for changes.
		/// </summary>
		virtual protected internal void InvokeItemModified(object sdkItem, TSItem item, DataSet changes)
		{
		}

		virtual protected internal void InvokeItemDeleted(int item)
		{
		}

		virtual protected internal void InvokeItemAdded(TSItem item)
		{
		}

		virtual protected internal void InvokeFolderStopSynch(int item)
		{
		}

        /// <summary>
        /// Remove drops a subscriber only when this returns true, so with this base value a Remove
        /// call leaves the entry registered.
        /// </summary>
        public virtual bool IsEmpty()
        {
            return false;
        }


       
	}
	#endregion

	#region ISynchEventsEx class

	/// <summary>
	/// Hooks for the single root listener; the defaults keep the new item on conflict, report false
	/// for every failure, let folders proceed, and answer Cancel to name conflicts.
	/// </summary>
	public class ISynchEventsEx : ISynchEvents
	{
		
		virtual protected internal void InvokeSynchronizationCancelled()
		{
		}

		virtual protected internal void InvokeSynchronizationStarted()
		{
		}

		virtual protected internal void InvokeSynchronizationProgress(int FolderID, int Count, int Total, bool download)
		{
		}

		/// <summary>
		/// OnItemConflict returns whatever this returns, so the default makes the new item win.
		/// </summary>
		virtual protected internal TSItem InvokeItemConflict(TSItem itemOld, TSItem itemNew)
		{
			return itemNew;
		}

		/// <summary>
		/// The value goes back unchanged through OnItemLockFailed; the other failure hooks below
		/// follow the same pattern.
		/// </summary>
		virtual protected internal bool InvokeItemLockFailed(int itemID, Exception ex)
		{
			return false;
		}
		virtual protected internal bool InvokeItemSaveFailed(TSItem item, Exception ex)
		{
			return false;
		}

		virtual protected internal bool InvokeItemDeleteFailed(int itemID, Exception ex)
		{
			return false;
		}

		virtual protected internal bool InvokeItemSynchFailed(TSItem itemID, Exception ex)
		{
			return false;
		}

		virtual protected internal void InvokeSynchronizationFailed(Exception ex)
		{
		}

		virtual protected internal bool InvokeItemModifyFailed(int itemID, Exception ex)
		{
			return false;
		}

		virtual protected internal void InvokeAccessDenied(TSItem item)
		{
		}

		virtual protected internal void InvokeSynchronizationComplete()
		{
		}

		virtual protected internal void InvokeConnectionFailed()
		{
		}

		virtual protected internal void InvokeLicenseVerificationFailed(Exception ex)
		{
		}

		/// <summary>
		/// Cancel equals EventResultValue.LeaveLocal; when names are equal, OnItemNameConflict then
		/// appends "(1)" to the local item's name.
		/// </summary>
		virtual protected internal int InvokeItemNameConflict(TSItem itemLocal, TSItem itemServer)
		{
			return (int) System.Windows.Forms.DialogResult.Cancel;
		}


		/// <summary>
		/// Overload of the base InvokeItemModified that takes the new and old items rather than a
		/// subscriber's object.
		/// </summary>
		virtual protected internal void InvokeItemModified(TSItem itemNew, TSItem itemOld)
		{
		}

		virtual protected internal void InvokeItemDeleted(int parentID, int itemID)
		{
		}

		virtual protected internal void InvokeSharedFolderStopSynchronizing(int ParentID, int FolderID)
		{
		}

		virtual protected internal void InvokePublicFolderStopSynchronizing(int ParentID, int FolderID)
		{
		}

		virtual protected internal void InvokePrivateFolderStopSynchronizing(int ParentID, int FolderID)
		{
		}

		virtual protected internal void InvokePublicItemModified(TSItem item)
		{
		}

		virtual protected internal void InvokeSharedItemModified(TSItem item)
		{
		}

		virtual protected internal void InvokePrivateItemModified(TSItem item)
		{
		}

		virtual protected internal void InvokePublicItemDeleted(int parentID, int itemID)
		{
		}

		virtual protected internal void InvokeSharedItemDeleted(int parentID, int itemID)
		{
		}

		virtual protected internal void InvokePrivateItemDeleted(int parentID, int itemID)
		{
		}

		virtual protected internal void InvokePublicItemAdded(TSItem item)
		{
		}

		virtual protected internal void InvokeSharedItemAdded(TSItem item)
		{
		}

		virtual protected internal void InvokePrivateItemAdded(TSItem item)
		{
		}

		virtual protected internal void InvokeFolderSynchCompleted(int folderID, Boolean server_client, Boolean isOK, SynchronizationType type)
		{
		}

		/// <summary>
		/// OnFolderSynchronizing returns this value to its caller, and it also returns true when no
		/// root is set.
		/// </summary>
		virtual protected internal bool InvokeFolderSynchronizing(int folderID, Boolean server_client, SynchronizationType type)
		{
			return true;
		}

		

		virtual protected internal bool InvokeFolderSynchStarted(int folderID, SynchronizationType type)
		{
			return true;
		}

        /// <summary>
        /// Keeps false, so a root listener that is also registered as a subscriber is never removed
        /// by Remove.
        /// </summary>
        public override bool IsEmpty()
        {
            return false;
        }

        /// <summary>
        /// ID-only overload, used for the root listener, which receives no subscriber object or
        /// result DataSet.
        /// </summary>
        virtual protected internal void InvokeItemIDModified(int oldID, int newID)
        {
        }

        virtual protected internal void TransferFreeBusyItem(int parentID, System.Data.DataRow row, bool isNew, IItemAdapter synchAdapter)
        {
        }

        virtual protected internal void InvokeDuplicateReplaceLocal(TSItem itemLocal, TSItem itemServer)
        {
        }
    }
	#endregion

	#region SynchronizationEvents

	/// <summary>
	/// Deriving from MarshalByRefObject lets remoting callers use one instance by reference instead
	/// of a copy.
	/// </summary>
	public class SynchronizationEvents :  MarshalByRefObject
	{
		/// <summary>
		/// Decisions OnItemNameConflict returns (dialog results): replace the local item by the
		/// server's, or keep the local one (Cancel, renamed when the names are equal) beside it.
		/// </summary>
		public enum EventResultValue{ReplaceLocal=(int)System.Windows.Forms.DialogResult.OK,LeaveLocal=(int)System.Windows.Forms.DialogResult.Cancel}

		/// <summary>
		/// Set by OnSynchronizationStarted from the history adapter; it stays at its last value (0
		/// initially) if that call fails or never runs, and failure and completion records use it
		/// as is.
		/// </summary>
		private int synchID;
		private SHistoryAdapter historyAdapter;

		/// <summary>
		/// The adapter is created on first use, so no instance exists until some history call needs
		/// it.
		/// </summary>
		public SHistoryAdapter HistoryAdapter
		{
			get
			{
				if (historyAdapter == null)
					historyAdapter = new SHistoryAdapter();

				return historyAdapter;
			}
		}

		public SynchronizationEvents()
		{}
		/// <summary>
		/// While null, every root hook is skipped and the methods fall back to the same defaults
		/// the base hooks give.
		/// </summary>
		ISynchEventsEx rootEvents;

		public void SetRootEvents(ISynchEventsEx events)
		{
			rootEvents = events;
		}

		/// <summary>
		/// Outer key is the parent ID; its value is an inner Hashtable from subscriber object to
		/// its ISynchEvents. Dispatch casts subscriber keys to ISynchronizable.
		/// </summary>
		Hashtable subscribers = new Hashtable();

		/// <summary>
		/// The first registration of a subscriber under a parent wins; a later Add with other
		/// events for the same pair is ignored.
		/// </summary>
		public void Add(int parentID, Object subscriber, ISynchEvents events)
		{
			if (!subscribers.Contains(parentID))
			{
				Hashtable h = new Hashtable();
				h.Add(subscriber, events);
				subscribers.Add(parentID, h);
			}
			else
			{
				Hashtable h = (Hashtable)subscribers[parentID];
				if (!h.Contains(subscriber))
				{
					h.Add(subscriber, events);
				}
			}
		}

		/// <summary>
		/// An entry is removed only if its events report IsEmpty; the parent's table is then
		/// dropped once it holds no subscribers.
		/// </summary>
		public void Remove(int parentID, object subscriber)
		{
			if (!subscribers.Contains(parentID))
				return;

			Hashtable h = (Hashtable)subscribers[parentID];

			if (!h.Contains(subscriber))
				return;

			ISynchEvents se = (ISynchEvents)h[subscriber];


			if (se.IsEmpty())
			{
				h.Remove(subscriber);

				if (h.Count == 0)
				{
					subscribers.Remove(parentID);
				}
			}
		}

		/// <summary>
		/// Returns the subscribers of parent object
		/// </summary>
		private Hashtable getTarget(int parentID)
		{
			if (!subscribers.Contains(parentID))
				return null;

			return (Hashtable)subscribers[parentID];
		}

		

		/// <summary>
		/// The target table is fetched by the item's parent before any remapping, so subscribers of
		/// the parent are found even if the parent is itself being renumbered.
		/// </summary>
		internal void OnItemIDModified(TSItem item, int oldID, DataSet resDS)
		{

			if (rootEvents != null)
				rootEvents.InvokeItemIDModified(oldID, item.ItemID);

			Hashtable target = getTarget(item.ParentID);

			// Subscribers registered with the old ID as their parent move to the new ID. For
			// example, an entry under 5 moves to 120 when an item changes from ID 5 to 120.
			// Hashtable.Add throws if 120 already has an entry, and that happens outside the try.
			if (subscribers.Contains(oldID))
			{
				Object o = subscribers[oldID];
				subscribers.Remove(oldID);

				subscribers.Add(item.ItemID, o);

			}

			if (target == null)
				return;

			try
			{
				// Each subscriber is asked whether it holds the old ID, and only those that return
				// an object are told. Exceptions from one handler are swallowed so the remaining
				// subscribers still run.
				foreach (ISynchronizable sub in target.Keys)
				{
					Object sdkItem = sub.Contains(oldID);
					if (sdkItem != null)
					{
						ISynchEvents synch = (ISynchEvents)target[sub];
						try
						{
							synch.InvokeItemIDModified(sdkItem, item, resDS);
						}
						catch
						{
						}
					}

				}
			}
			catch (Exception ex)
			{
				TSLogger.LogError("SynchronizationEvents::OnItemIDModified", ex);
			}
		}

		/// <summary>
		/// Formats as name(ID), e.g. "Report(42)"; any exception while reading, such as a null
		/// item, leaves "&lt;unknown&gt;" so logging never fails.
		/// </summary>
		private string ItemToString(TSItem item)
		{
			string str = "<unknown>";

			try
			{
				str = item.ItemName + "(" + item.ItemID + ")";
			}
			catch
			{
			}

			return str;

		}

		public void OnDuplicateReplaceLocal(TSItem itemLocal, TSItem itemServer)
		{
			if (TSSettingsEx.LogEnabled)
				TSLogger.LogData("DataSynchronization.SynchronizationEvents::OnDuplicateReplaceLocal", String.Format("Local: {0}, Server: {1}", ItemToString(itemLocal), ItemToString(itemServer)));

			if (rootEvents != null)
			{
				rootEvents.InvokeDuplicateReplaceLocal(itemLocal, itemServer);
			}
		}

		/// <summary>
		/// The int type is cast to SynchronizationType; a value matching none of the three cases
		/// reaches only the generic root hook.
		/// </summary>
		public void OnItemModified(int parentID, TSItem itemNew, TSItem itemOld, int type)
		{
			if (TSSettingsEx.LogEnabled)
				TSLogger.LogData("DataSynchronization.SynchronizationEvents::OnItemModified", String.Format("New: {0}, Old: {1}", ItemToString(itemNew), ItemToString(itemOld)));

			if (rootEvents != null)
			{
				rootEvents.InvokeItemModified(itemNew, itemOld);

				switch((SynchronizationType)type)
				{
					case SynchronizationType.stShared:
						rootEvents.InvokeSharedItemModified(itemNew);
						break;
					case SynchronizationType.stPublic:
						rootEvents.InvokePublicItemModified(itemNew);
						break;
					case SynchronizationType.stPrivate:
						rootEvents.InvokePrivateItemModified(itemNew);
						break;
				}
			}

			Hashtable target = getTarget(parentID);

			if (target == null)
				return;

			try
			{
				// Subscribers are matched by the new ID. There is no per-handler catch, so an
				// exception ends the loop for the rest and is only logged.
				foreach (ISynchronizable sub in target.Keys)
				{
					Object sdkItem = sub.Contains(itemNew.ItemID);
					if (sdkItem != null)
					{
						ISynchEvents synch = (ISynchEvents)target[sub];
						synch.InvokeItemModified(sdkItem, itemNew, null);
					}
				}
			}
			catch (Exception ex)
			{
				TSLogger.LogError("SynchronizationEvents::OnItemModified", ex);
			}
		}

		/// <summary>
		/// The root gets the generic deletion hook and then the one for the synchronization type.
		/// </summary>
		public void OnItemDeleted(int parentID, int itemID, int type)
		{
			if (TSSettingsEx.LogEnabled)
				TSLogger.LogData("DataSynchronization.SynchronizationEvents::OnItemDeleted", itemID.ToString());

			if (rootEvents != null)
			{
				rootEvents.InvokeItemDeleted(parentID, itemID);

				switch((SynchronizationType)type)
				{
					case SynchronizationType.stShared:
						rootEvents.InvokeSharedItemDeleted(parentID, itemID);
						break;
					case SynchronizationType.stPublic:
						rootEvents.InvokePublicItemDeleted(parentID, itemID);
						break;
					case SynchronizationType.stPrivate:
						rootEvents.InvokePrivateItemDeleted(parentID, itemID);
						break;
				}
			}
			try
			{
				Hashtable target = getTarget(parentID);

				if (target == null)
					return;
			
				// Handlers are copied out first so a handler that changes the table, e.g. via
				// Remove, cannot break the enumeration. Every subscriber of the parent is told,
				// whether or not it holds the item.
				ArrayList al = new ArrayList();
			
				foreach (ISynchronizable sub in target.Keys)
				{
					al.Add(target[sub]);
				}
			
				foreach (ISynchEvents sub in al)
				{
					try
					{
						sub.InvokeItemDeleted(itemID);
					}
					catch
					{
					}
				}
			}
			catch (Exception ex)
			{
				TSLogger.LogError("SynchronizationEvents::OnItemDeleted", ex);
			}
		}

		/// <summary>
		/// Unlike the other notifications, the root gets only the type-specific hook here, with no
		/// generic call.
		/// </summary>
		public void OnFolderStopSynchronizing(int parentID, int folderID, SynchronizationType type)
		{
			if (TSSettingsEx.LogEnabled)
				TSLogger.LogData("DataSynchronization.SynchronizationEvents::OnFolderStopSynchronizing", folderID.ToString());

			if (rootEvents != null)
			{
				switch(type)
				{
					case SynchronizationType.stShared:
						rootEvents.InvokeSharedFolderStopSynchronizing(parentID, folderID);
						break;
					case SynchronizationType.stPublic:
						rootEvents.InvokePublicFolderStopSynchronizing(parentID, folderID);
						break;
					case SynchronizationType.stPrivate:
						rootEvents.InvokePrivateFolderStopSynchronizing(parentID, folderID);
						break;
				}
			}

            try
            {
                Hashtable target = getTarget(parentID);

                if (target == null)
                    return;

                ArrayList al = new ArrayList();

                foreach (ISynchronizable sub in target.Keys)
                {
                    al.Add(target[sub]);
                }

                foreach (ISynchEvents sub in al)
                {
                    try
                    {
                        sub.InvokeFolderStopSynch(folderID);
                    }
                    catch
                    {
                    }
                }
            }
            catch (Exception ex)
            {
				TSLogger.LogError("SynchronizationEvents.OnFolderStopSynchronizing", ex);
            }
		}

		/// <summary>
		/// Only subscribers whose filter accepts the item's DataSet are told; an exception from a
		/// filter or handler stops the remaining ones and is logged.
		/// </summary>
		public void OnItemAdded(int parentID, TSItem item, int type)
		{

			if (TSSettingsEx.LogEnabled)
				TSLogger.LogData("DataSynchronization.SynchronizationEvents::OnItemAdded", ItemToString(item));
			if (rootEvents != null)
			{
				rootEvents.InvokeItemAdded(item);

				switch((SynchronizationType)type)
				{
					case SynchronizationType.stShared:
						rootEvents.InvokeSharedItemAdded(item);
						break;
					case SynchronizationType.stPublic:
						rootEvents.InvokePublicItemAdded(item);
						break;
					case SynchronizationType.stPrivate:
						rootEvents.InvokePrivateItemAdded(item);
						break;
				}
			}
            try
            {
                Hashtable target = getTarget(parentID);
                if (target == null)
                    return;

                ArrayList al = new ArrayList();

                foreach (ISynchronizable sub in target.Keys)
                {
                    bool match = sub.isMatchFilter(item.DataSet);
                    if (match)
                        al.Add((ISynchEvents)target[sub]);
                }

                foreach (ISynchEvents sub in al)
                {
                    sub.InvokeItemAdded(item);
                }
            }
            catch (Exception ex)
            {
                TSLogger.LogError("SynchronizationEvents.OnItemAdded", ex);
            }
		}

		/// <summary>
		/// Progress goes only to the root; subscribers are not told.
		/// </summary>
		public void OnSynchronizationProgress(int folderID, int N, int Total, bool download)
		{
			if (rootEvents != null)
				rootEvents.InvokeSynchronizationProgress(folderID, N, Total, download);
		}


		/// <summary>
		/// Returns false when no root is set, the same as the base hook's default.
		/// </summary>
		public Boolean OnItemSynchFailed(TSItem item, Exception ex)
		{
			if (rootEvents == null)
				return false;

			return rootEvents.InvokeItemSynchFailed(item, ex);
		}

		public TSItem OnItemConflict(TSItem itemOld, TSItem itemNew)
		{

			if (TSSettingsEx.LogEnabled)
				TSLogger.LogData("DataSynchronization.SynchronizationEvents::OnItemConflict", String.Format("Old: {0}, New: {1}", ItemToString(itemOld), ItemToString(itemNew)));
			// With no root listener the new item is returned, matching the base default.
			if (rootEvents == null)
				return itemNew;

			return rootEvents.InvokeItemConflict(itemOld, itemNew);
		}

		/// <summary>
		/// Maps the exception type to a history status, checked in this order; for example, a
		/// RemotingTimeoutException records Failed_ConnError, and an unmatched type records
		/// Failed_UnknownError.
		/// </summary>
		public void SynchronizationFailed(Exception ex)
		{
			SStatus pStatus = SStatus.Failed_UnknownError;		

			if (ex is AccountSizeLimitException)
			{
				pStatus =  SStatus.Failed_AccountSize;
			}
			else if (ex is LicenseVerificationFailedException)
			{
				pStatus =  SStatus.Failed_License;
			}
			else if (ex is ConnectionException || ex is System.Runtime.Remoting.RemotingTimeoutException)
			{
				pStatus = SStatus.Failed_ConnError;
			}
			else if (ex is SynchronizationFatalException)
			{
				pStatus = SStatus.Failed_UserRequest;
			}

			// A failing history write is ignored so the root listener is still notified.
			try
			{
				HistoryAdapter.SynchronizationFailed(this.synchID, pStatus, ex.ToString());
			}
			catch
			{
			}

			if (rootEvents != null)
				rootEvents.InvokeSynchronizationFailed(ex);
		}

		public bool OnItemDeleteFailed(int itemID, Exception ex)
		{
			if (rootEvents != null)
			{
				return rootEvents.InvokeItemDeleteFailed(itemID, ex);
			}
			return false;
		}

		public bool OnItemLockFailed(int itemID, Exception ex)
		{
			if (rootEvents != null)
			{
				return rootEvents.InvokeItemLockFailed(itemID, ex);
			}
			return false;
		}

		public bool OnItemSaveFailed(TSItem item, Exception ex)
		{
			if (rootEvents != null)
			{
				return rootEvents.InvokeItemSaveFailed(item, ex);
			}
			return false;
		}

		public void OnAccessDenied(TSItem item)
		{
			if (rootEvents != null)
				rootEvents.InvokeAccessDenied(item);
		}

		/// <summary>
		/// If the history call throws, synchID keeps its previous value and the start is still
		/// announced.
		/// </summary>
		public void OnSynchronizationStarted()
		{
			try
			{
				this.synchID = HistoryAdapter.SynchronizationStarted();
			}
			catch
			{}

			if (rootEvents != null)
			{
				try
				{
					rootEvents.InvokeSynchronizationStarted();
				}
				catch
				{}
			}
		}

		public void OnSynchronizationComplete()
		{
			// This history call has no catch, so an exception here propagates and the root is not
			// notified.
			HistoryAdapter.SynchronizationCompleted(this.synchID);

			if (rootEvents != null)
			{
				try
				{
					rootEvents.InvokeSynchronizationComplete();
				}
				catch
				{
				}
			}
		}

		public void OnSynchronizationCancelled()
		{
			if (rootEvents != null)
			{
				try
				{
					rootEvents.InvokeSynchronizationCancelled();
				}
				catch
				{
				}
			}

		}

		public void OnLicenseVerificationFailed(Exception ex)
		{
			if (rootEvents != null)
			{
				try
				{
					rootEvents.InvokeLicenseVerificationFailed(ex);
				}
				catch{}
			}
		}

		public void OnConnectionFailed()
		{
			// Records the connection failure against the current synchID, always with the fixed
			// text "Socket exception".
			HistoryAdapter.SynchronizationFailed(this.synchID , SStatus.Failed_ConnError, "Socket exception");

			if (rootEvents != null)
			{
				try
				{
					rootEvents.InvokeConnectionFailed();
				}
				catch{}
			}
		}
		
		/// <summary>
		/// Cancel is the answer when no root is set. With Cancel and exactly equal names, e.g. both
		/// "Budget", the local item becomes "Budget(1)" and Cancel is returned. An OK answer, or
		/// names that differ, leave both names unchanged.
		/// </summary>
		public int OnItemNameConflict(TSItem itemLocal, TSItem itemServer)
		{
			int res = (int) System.Windows.Forms.DialogResult.Cancel;
			if (rootEvents != null)
			{
				res = rootEvents.InvokeItemNameConflict(itemLocal, itemServer);
			}
            if (res == (int)System.Windows.Forms.DialogResult.Cancel && itemLocal.ItemName == itemServer.ItemName)
            {
                itemLocal.ItemName = itemLocal.ItemName + "(1)";
            }

			return res;	
		}

		/// <summary>
		/// Forwarded only to the root listener; subscribers are not told.
		/// </summary>
		public void OnFolderSynchCompleted(int folderID, Boolean server_client, Boolean isOK, SynchronizationType type)
		{
			if (rootEvents != null)
			{
				rootEvents.InvokeFolderSynchCompleted(folderID, server_client, isOK, type);
			}
		}

		public bool OnFolderSynchStarted(int folderID, SynchronizationType type)
		{
			if (TSSettingsEx.LogEnabled)
				TSLogger.LogData("DataSynchronization.SynchronizationEvents::OnFolderSynchStarted", folderID.ToString());

			// No root means true, the base default, for the caller.
			if (rootEvents == null)
				return true;

			return rootEvents.InvokeFolderSynchStarted(folderID, type);
		}

		public bool OnFolderSynchronizing(int folderID, Boolean server_client, SynchronizationType type)
		{
			if (TSSettingsEx.LogEnabled)
				TSLogger.LogData("DataSynchronization.SynchronizationEvents::OnFolderSynchronizing", folderID.ToString());

			if (rootEvents == null)
				return true;

			return rootEvents.InvokeFolderSynchronizing(folderID, server_client, type);
		}

        /// <summary>
        /// Forwarded only when a root listener is set; otherwise the row is not passed to any
        /// listener.
        /// </summary>
        internal void TransferFreeBusyItem(int parentID, DataRow row, bool isNew, IItemAdapter synchAdapter)
        {
            if (rootEvents != null)
            {
                rootEvents.TransferFreeBusyItem(parentID, row, isNew, synchAdapter);
            }
        }
	}
	#endregion
}
