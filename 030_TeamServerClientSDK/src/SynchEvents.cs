using System;
using System.IO;
using System.Data;

using TeamServer.Logger;
using TeamServer.Utils;
using TeamServer.Configuration;
using TeamServer.Interfaces;
using TeamServer.Classes;
using TeamServer.RemoteDataAdapters;

using TeamServer.Client.Security;

using TeamServer.Client.SDK.Synchronization;

namespace TeamServer.Client.SDK
{
	#region Events

	/// <summary>
	/// Informs client on synchronization start.
	/// </summary>	
	/// <remarks>
	/// Application is responsible for handling of asynchronous calls properly.
	/// </remarks>

	public class SynchEvents : TeamServer.Client.DataSynchronization.ISynchEventsEx
	{
		#region Events

		public event TeamServer.Client.SDK.ConflictEvent OnItemDuplicateReplaceLocal;

		public event TeamServer.Client.SDK.ConflictEvent OnItemConflict;
		
		public event TeamServer.Client.SDK.Synchronization.SynchFailed OnItemLockFailed;
		public event TeamServer.Client.SDK.Synchronization.SynchFailed OnItemSynchFailed;
		public event TeamServer.Client.SDK.Synchronization.SynchItemFailed OnItemSaveFailed;
		public event TeamServer.Client.SDK.Synchronization.SynchFailed OnItemDeleteFailed;
		public event TeamServer.Client.SDK.Synchronization.SynchFailed OnItemModifyFailed;

		public event TeamServer.Client.SDK.NameConflictEvent OnItemNameConflict;
		public event TeamServer.Client.SDK.IDModifiedEvent OnItemIDModified;

		public event TeamServer.Client.SDK.Synchronization.SynchIdEvent OnAccessDenied;

		public event TeamServer.Client.SDK.Synchronization.SynchFailed OnSynchronizationFailed;
		public event TeamServer.Client.SDK.Synchronization.SynchEvent OnSynchronizationComplete;
		public event TeamServer.Client.SDK.Synchronization.SynchEvent OnSynchronizationStarted;

		public event TeamServer.Client.SDK.Synchronization.SynchEvent OnConnectionFailed;

		public event TeamServer.Client.SDK.SynchCancelledEvent OnSynchronizationCancelled;

		public event TeamServer.Client.SDK.SynchProcessIDEvent OnFolderSynchronizing;
		public event TeamServer.Client.SDK.SynchProcessEvent OnFolderSynchronizationStarted;
		public event TeamServer.Client.SDK.SynchProcessIDEvent OnFolderSynchCompleted;

		public event TeamServer.Client.SDK.SynchFolderEvent OnPublicFolderAdded;
		public event TeamServer.Client.SDK.Synchronization.SynchIdEvent OnPublicItemDeleted;
		public event TeamServer.Client.SDK.SynchItemEvent OnPublicItemModified;

		public event TeamServer.Client.SDK.SynchFolderEvent OnSharedFolderAdded;
		public event TeamServer.Client.SDK.SynchItemEvent OnSharedItemAdded;
		public event TeamServer.Client.SDK.Synchronization.SynchIdEvent OnSharedItemDeleted;
		public event TeamServer.Client.SDK.SynchItemEvent OnSharedItemModified;

		public event TeamServer.Client.SDK.SynchItemEvent OnPrivateItemAdded;
		public event TeamServer.Client.SDK.Synchronization.SynchIdEvent OnPrivateItemDeleted;
		public event TeamServer.Client.SDK.SynchItemEvent OnPrivateItemModified;
		public event TeamServer.Client.SDK.Synchronization.SynchIdEvent OnPrivateFolderStopSynchronizing;
		public event TeamServer.Client.SDK.Synchronization.SynchIdEvent OnPublicFolderStopSynchronizing;
		public event TeamServer.Client.SDK.Synchronization.SynchIdEvent OnSharedFolderStopSynchronizing;

		public event TeamServer.Client.SDK.SynchFolderEvent OnFolderAdded;
		public event TeamServer.Client.SDK.SynchFoldersEvent OnFolderModified;
		public event TeamServer.Client.SDK.Synchronization.SynchIdEvent OnFolderDeleted;
		
		public event TeamServer.Client.SDK.SynchItemEvent OnItemAdded;
		public event TeamServer.Client.SDK.SynchItemEvent OnItemModified;
		public event TeamServer.Client.SDK.Synchronization.SynchIdEvent OnItemDeleted;

		public event TeamServer.Client.SDK.SynchProgressEvent DownloadProgress;
		public event TeamServer.Client.SDK.SynchProgressEvent UploadProgress;
		#endregion

		private string logFile = Path.Combine(TSCommon.ConfigDir, "synch.log");
		
		#region Log

		private StreamWriter logStream = null;
		
		/// <summary>
		/// Start trace log 
		/// </summary>
		private void StartLog()
		{
		}

		/// <summary>
		/// Traces log line.
		/// </summary>
		/// <param name="log">message</param>
		private void TraceLog(string log)
		{
		}

		/// <summary>
		/// Ends trace log execution
		/// </summary>
		private void EndLog()
		{
			if (logStream != null)
			{
				logStream.Close();
			}
		}

		/// <summary>
		/// Returns stream object created over the trace log
		/// </summary>
		/// <returns>stream object</returns>
		private FileStream SynchronizationLog()
		{
			// The file is opened read-only; the caller owns the returned stream and must close it.
			FileStream f = File.OpenRead(logFile);
			return f;
		}

		#endregion

		/// <summary>
		/// Notifies that synchronization connection was started.
		/// </summary>
		protected override void InvokeSynchronizationStarted()
		{
			if (OnSynchronizationStarted != null)
			{
				OnSynchronizationStarted();
			}
			// The trace log is started only after the start handlers have returned.
			StartLog();
		}

		/// <summary>
		/// Notifies that synchronization was stopped by request
		/// </summary>
		protected override void InvokeSynchronizationCancelled()
		{
			if (this.OnSynchronizationCancelled != null)
			{
				this.OnSynchronizationCancelled();
			}
		}

		/// <summary>
		/// Notifies that an item is about to be synchronized
		/// </summary>
		/// <param name="FolderID">parent folder identifier</param>
		/// <param name="Count">counter of synced items</param>
		/// <param name="Total">counter of items total</param>
		/// <param name="download">download if true, upload if false</param>
		protected override void InvokeSynchronizationProgress(int FolderID, int Count, int Total, bool download)
		{
			try
			{
				if (download)
				{
					if (this.DownloadProgress != null)
					{
						this.DownloadProgress(FolderID, Count, Total);
					}
				}
				else
				{
					if (this.UploadProgress != null)
					{
						this.UploadProgress(FolderID, Count, Total);
					}
				}
			}
			catch (Exception e) { TSLogger.LogError("SynchronizationProgressEvent", e); }
		}

		/// <summary>
		/// Notifies that access to an item was denied
		/// </summary>
		/// <param name="item">Item</param>
		protected override void InvokeAccessDenied(TeamServer.Classes.TSItem item)
		{
			if (this.OnAccessDenied != null)
			{
				// Handlers get the parent and item identifiers, not the item itself.
				this.OnAccessDenied(item.ParentID, item.ItemID);
			}

			TraceLog("access denied to item "+item.ItemID);
		}

		/// <summary>
		/// Notifies that license verification has failed
		/// </summary>
		/// <param name="ex"></param>
		protected override void InvokeLicenseVerificationFailed(Exception ex)
		{
			TSSession.OnLicenseVerificationFailed(ex);
		}
		
		/// <summary>
		/// Notifies that connection to the server was failed
		/// </summary>
		protected override void InvokeConnectionFailed()
		{
			// The session is told about the lost connection before client handlers run, so
			// handlers see the session already updated.
			TSSession.CurrentSession.OnConnectionFailed();
			
			if (this.OnConnectionFailed != null)
			{
				this.OnConnectionFailed();
			}

			TraceLog("connection failed ");
		}

		/// <summary>
		/// Notifies that synchronization was failed for an item 
		/// </summary>
		/// <param name="item">item that synchronization failed for</param>
		/// <param name="ex">the reason of synchronization failure</param>
		/// <returns>bool - to continue from fail or not</returns>
		protected override bool InvokeItemSynchFailed(TeamServer.Classes.TSItem item, Exception ex)
		{
			TraceLog("synchronization failed for item "+item.ItemID + ". reason : " + Functions.ExceptionToString(ex));
			if (this.OnItemSynchFailed != null)
			{
				return this.OnItemSynchFailed(item.ItemID, ex);
			}
			// With no handler, a failed item is reported as not to be continued.
			return false;
		}

		/// <summary>
		/// Notifies that item name is already used by another item on the server
		/// </summary>
		/// <param name="itemLocal">local item</param>
		/// <param name="itemServer">server item</param>
		/// <returns>decision</returns>
		protected override int InvokeItemNameConflict(TeamServer.Classes.TSItem itemLocal, TeamServer.Classes.TSItem itemServer)
		{
			TraceLog("item with name " + itemLocal.ItemName + " already exists on server");
			if (this.OnItemNameConflict != null)
			{
				// The handler receives new TSItem wrappers built from the engine's items, not the
				// engine's objects themselves.
				return this.OnItemNameConflict(new TSItem(itemLocal), new TSItem(itemServer));
			}
			// With no handler attached, the decision returned to the engine is 1.
			return 1;
		}

		/// <summary>
		/// Notifies that synchronization has failed 
		/// </summary>
		protected override void InvokeSynchronizationFailed(Exception ex)
		{
			if (this.OnSynchronizationFailed != null)
			{
				// Synchronization-wide failure is reported with 0 in place of an item identifier.
				this.OnSynchronizationFailed(0, ex);
			}
			// The trace log is closed after handlers run, on failure as well as on completion.
			EndLog();
		}

		/// <summary>
		/// Notifies that synchronization has completed
		/// </summary>
		protected override void InvokeSynchronizationComplete()
		{
			if (this.OnSynchronizationComplete != null)
			{
				this.OnSynchronizationComplete();
			}
			EndLog();
		}

		/// <summary>
		/// Notifies that saving of an item has failed
		/// </summary>
		/// <param name="item">item</param>
		/// <param name="ex">the reason of failure</param>
		/// <returns></returns>
		protected override bool InvokeItemSaveFailed(TeamServer.Classes.TSItem item, Exception ex)
		{
			TraceLog("item " + item.ItemID + " saving error. reason: " + Functions.ExceptionToString(ex));
			if (this.OnItemSaveFailed != null)
			{
				return this.OnItemSaveFailed(item, ex);
			}
			return false;
		}

		/// <summary>
		/// Notifies that updating of an item has failed
		/// </summary>
		/// <param name="itemID">item identifier</param>
		/// <param name="ex">the reason of failure</param>
		/// <returns></returns>
		protected override bool InvokeItemModifyFailed(int itemID, Exception ex)
		{
			TraceLog("item " + itemID+ " updating error. reason: " + Functions.ExceptionToString(ex));
			if (this.OnItemModifyFailed != null)
			{
				return this.OnItemModifyFailed(itemID, ex);
			}
			return false;
		}

		/// <summary>
		/// Notifies that deletion of an item has failed
		/// </summary>
		/// <param name="itemID">item identifier</param>
		/// <param name="ex">the reason of failure</param>
		/// <returns></returns>
		protected override bool InvokeItemDeleteFailed(int itemID, Exception ex)
		{
			TraceLog("item " + itemID+" can not be deleted. reason: " + Functions.ExceptionToString(ex));
			if (this.OnItemDeleteFailed != null)
			{
				return this.OnItemDeleteFailed(itemID, ex);
			}
			return false;
		}

		/// <summary>
		/// Notifies that an item was locked by another user
		/// </summary>
		/// <param name="itemID">item identifier</param>
		/// <param name="ex">the reason of failure</param>
		/// <returns></returns>
		protected override bool InvokeItemLockFailed(int itemID, Exception ex)
		{
			TraceLog("item " + itemID+ " is locked by another user: " + Functions.ExceptionToString(ex));
			if (this.OnItemLockFailed != null)
			{
				return this.OnItemLockFailed(itemID, ex);
			}
			return false;
		}
		
		/// <summary>
		/// Notifies that ID of the item was modified
		/// </summary>
		/// <param name="oldID">ID of the item locally</param>
		/// <param name="newID">New ID of the item</param>
		protected override void InvokeItemIDModified(int oldID, int newID)
		{
			if (OnItemIDModified != null) OnItemIDModified(oldID, newID);
		}

		protected override void InvokeItemAdded(TeamServer.Classes.TSItem item)
		{

			// Folders and other items go to different events: folders are wrapped with
			// TSFolder.CreateFolder, all other classes with TSItemHeader.CreateItem by their class
			// identifier.
			switch ((Class)item.ClassID)
			{
				case Class.folder:
					if (OnFolderAdded != null)
					{
						// The handler gets a wrapper over a copy of the DataSet, so changes it
						// makes do not reach the engine's own item. The wrapper is disposed right
						// after the handler returns, so handlers must not keep it.
						TSFolder folder = TSFolder.CreateFolder(item.DataSet.Copy());
						OnFolderAdded(folder);
						folder.Dispose();
						folder = null;
					}
					break;
				default:
					if (OnItemAdded != null)
					{
						TSItem tsitem = TSItemHeader.CreateItem(item.ClassID, item.DataSet.Copy());
						OnItemAdded(tsitem);
						tsitem.Dispose();
						tsitem = null;
					}
					break;
			}
		}

		protected override void InvokeItemDeleted(int parentID, int item)
		{
			if (OnItemDeleted != null)
			{
				this.OnItemDeleted(parentID, item);
			}
		}


		protected override void InvokeItemModified(TeamServer.Classes.TSItem itemNew, TeamServer.Classes.TSItem itemOld)
		{
			if (this.OnItemModified != null)
			{
				// Only non-folder items go to OnItemModified; folder changes are reported through
				// OnFolderModified below with both the old and new state.
				if (itemNew.ClassID != (int)Class.folder)
				{
					TSItem tsitem = TSItemHeader.CreateItem(itemNew.ClassID, itemNew.DataSet.Copy());
					// try/finally makes sure the wrapper is disposed even if the handler throws;
					// the exception still propagates to the engine.
					try
					{
						this.OnItemModified(tsitem);
					}
					finally
					{
						tsitem.Dispose();
						tsitem = null;
					}
				}
			}

			if (this.OnFolderModified != null)
			{
				if (itemNew.ClassID == (int)Class.folder)
				{
					TSFolder newfolder = TSFolder.CreateFolder(itemNew.DataSet.Copy());
					TSFolder oldfolder = TSFolder.CreateFolder(itemOld.DataSet.Copy());
					try
					{
						// The old folder is passed first and the new one second, which is the
						// reverse of this method's own parameter order.
						this.OnFolderModified(oldfolder, newfolder);
					}
					finally
					{
						newfolder.Dispose(true);
						newfolder = null;
						oldfolder.Dispose(true);
						oldfolder = null;
					}
				}
			}
		}

		protected override void InvokePrivateItemAdded(TeamServer.Classes.TSItem item)
		{
			if ((this.OnPrivateItemAdded != null) && (item.ClassID != (int)Class.folder))
			{
				// The wrapper created here is handed to the handler and never disposed by this
				// class, unlike InvokeItemAdded.
				this.OnPrivateItemAdded(TSItemHeader.CreateItem(item.ClassID, item.DataSet.Copy()));
			}
		}

		protected override void InvokePrivateItemDeleted(int parentID, int item)
		{
			if (this.OnPrivateItemDeleted != null)
			{
				this.OnPrivateItemDeleted(parentID, item);
			}
		}

		protected override void InvokePrivateItemModified(TeamServer.Classes.TSItem item)
		{
			if ((this.OnPrivateItemModified != null) && (item.ClassID != (int)Class.folder))
			{
				this.OnPrivateItemModified(TSItemHeader.CreateItem(item.ClassID, item.DataSet.Copy()));
			}
		}

		protected override void InvokePublicItemAdded(TeamServer.Classes.TSItem item)
		{
			// Only folders are reported as public additions; other public items added raise no
			// event here.
			if ((this.OnPublicFolderAdded != null) && (item is TeamServer.Classes.TSFolder))
			{
				DataSet dataSet = item.DataSet.Copy();
				TSFolder folder = TSFolder.CreateFolder(dataSet);

				this.OnPublicFolderAdded(folder);
				folder.Dispose();
				folder = null;
			}
		}

		protected override void InvokePublicItemDeleted(int parentID, int item)
		{
			if (this.OnPublicItemDeleted != null)
			{
				this.OnPublicItemDeleted(parentID, item);
			}
		}

		protected override void InvokePublicItemModified(TeamServer.Classes.TSItem item)
		{
			if ((this.OnPublicItemModified != null) && (item.ClassID != (int)Class.folder))
			{
				this.OnPublicItemModified(TSItemHeader.CreateItem(item.ClassID, item.DataSet.Copy()));
			}
		}

		protected override void InvokeSharedItemAdded(TeamServer.Classes.TSItem item)
		{
			// A shared addition goes to OnSharedFolderAdded for folders and to OnSharedItemAdded
			// for every other class; at most one of the two runs for a given item.
			if ((this.OnSharedFolderAdded != null) && (item.ClassID == (int)Class.folder))
			{
				TSFolder folder = TSFolder.CreateFolder(item.DataSet.Copy());
				this.OnSharedFolderAdded(folder);
				folder.Dispose();
				folder = null;
			}

			if ((this.OnSharedItemAdded != null) && (item.ClassID != (int)Class.folder))
			{
				TSItem tsitem = TSItemHeader.CreateItem(item.ClassID, item.DataSet.Copy());
				this.OnSharedItemAdded(tsitem);
				tsitem.Dispose();
				tsitem = null;
			}
		}

		protected override void InvokeSharedItemDeleted(int parentID, int item)
		{
			if (this.OnSharedItemDeleted != null)
			{
				this.OnSharedItemDeleted(parentID, item);
			}
		}

		protected override void InvokeSharedItemModified(TeamServer.Classes.TSItem item)
		{
			if ((this.OnSharedItemModified != null) && (item.ClassID != (int)Class.folder))
			{
				TSItem tsitem = TSItemHeader.CreateItem(item.ClassID, item.DataSet.Copy());
				this.OnSharedItemModified(tsitem);
				tsitem.Dispose();
				tsitem = null;
			}
		}

		/// <summary>
		/// Notifies that client has a stop synchronizing status.
		/// </summary>
		/// <param name="FolderID"></param>
		protected override void InvokeSharedFolderStopSynchronizing(int ParentID, int FolderID)
		{
			if (this.OnSharedFolderStopSynchronizing != null)
			{
				this.OnSharedFolderStopSynchronizing(ParentID, FolderID);
			}
		}

		protected override void InvokePublicFolderStopSynchronizing(int ParentID, int FolderID)
		{
			if (this.OnPublicFolderStopSynchronizing != null)
			{
				this.OnPublicFolderStopSynchronizing(ParentID, FolderID);
			}
		}

		protected override void InvokePrivateFolderStopSynchronizing(int ParentID, int FolderID)
		{
			if (this.OnPrivateFolderStopSynchronizing != null)
			{
				this.OnPrivateFolderStopSynchronizing(ParentID, FolderID);
			}
		}

		/// <summary>
		/// Notification about starting of folder synchronization
		/// </summary>
		/// <param name="folderID"></param>
		/// <param name="type"></param>
		/// <returns></returns>
		protected override bool InvokeFolderSynchStarted(int folderID, SynchronizationType type)
		{
			// The result defaults to true: with no handlers, or only handlers returning true,
			// synchronization of the folder goes on.
			bool result = true;
			try
			{
				if (this.OnFolderSynchronizationStarted != null)
				{
					// As in InvokeFolderSynchronizing, each handler is called one by one so that
					// every boolean result counts. Here all handlers run directly on the calling
					// thread with no marshalling to a control.
					Delegate[] delegates = this.OnFolderSynchronizationStarted.GetInvocationList();
					foreach (Delegate d in delegates)
					{
						object[] @params = new object[] { folderID, type };
						// Convert.ToBoolean of a null return gives false, so a handler returning
						// nothing also vetoes the folder.
						if (!Convert.ToBoolean(d.Method.Invoke(d.Target, (object[])@params))) result = false;
					}
				}
			}
			catch { }

			return result;
		}

		/// <summary>
		/// Notification about synchronization process of folder
		/// </summary>
		/// <param name="folderID"></param>
		/// <param name="server_client">boolean. If true - server to client, if false - client to serever</param>
		/// <param name="type">type of synchronization process</param>
		/// <returns>false if any handler returned false, otherwise true</returns>
		protected override bool InvokeFolderSynchronizing(int folderID, bool server_client, SynchronizationType type)
		{
			// The result starts as true and becomes false if any single handler returns false.
			// With no handlers attached the folder is synchronized.
			bool result = true;

			try
			{
				if (this.OnFolderSynchronizing != null)
				{
					// Each handler is called one by one, not through the multicast delegate, so
					// that every return value is seen. A multicast call would give back only the
					// last handler's result.
					Delegate[] delegates = this.OnFolderSynchronizing.GetInvocationList();
					foreach (Delegate d in delegates)
					{
						// A handler whose target is a Windows Forms control created on another
						// thread is marshalled through Control.Invoke, which blocks this thread
						// until the UI thread has run it and returns its result. Other handlers
						// run directly on the synchronization thread.
						if  ((d.Target is System.Windows.Forms.Control) && ((System.Windows.Forms.Control)d.Target).InvokeRequired)
						{
							// The third argument is always true here, whatever the handler's own
							// meaning for it.
							if (!Convert.ToBoolean((d.Target as System.Windows.Forms.Control).Invoke(d, new object[] { folderID, server_client, true, type })))
								result = false;
						}
						else
						{
							if (!Convert.ToBoolean(d.Method.Invoke(d.Target, new object[] { folderID, server_client, true, type }))) result = false;
						}
					}
				}
			}
			catch { }

			return result;
		}

		protected override void InvokeFolderSynchCompleted(int folderID, bool server_client, bool isOK, SynchronizationType type)
		{
			try
			{
				if (this.OnFolderSynchCompleted != null)
				{
					this.OnFolderSynchCompleted(folderID, server_client, isOK, type);
				}
			}
			catch { }
		}

		/// <summary>
		/// Notifies that item conflict has detected
		/// </summary>
		/// <param name="itemOld">base item</param>
		/// <param name="itemNew">item being modified</param>
		/// <returns>null - keep original copy, TSItem - replace item</returns>
		protected override TeamServer.Classes.TSItem InvokeItemConflict(TeamServer.Classes.TSItem itemOld, TeamServer.Classes.TSItem itemNew)
		{
			TraceLog("item conflict for item "+itemOld.ItemID);
			if (this.OnItemConflict != null)
			{
				TSItem result = null;
				result = this.OnItemConflict(new TSItem(itemOld), new TSItem(itemNew));
				// A null result from the handler keeps the original copy; otherwise the underlying
				// GenItem of the returned wrapper replaces the item.
				return (result == null)?null:result.GenItem;
			}
			// With no handler, the original copy is kept.
			return null;
		}

		protected override void InvokeDuplicateReplaceLocal(TeamServer.Classes.TSItem itemLocal, TeamServer.Classes.TSItem itemServer)
		{
			// Both wrappers are built before the handler check, so they are created even when
			// nobody listens.
			TSItem localItem = TSItemHeader.CreateItem(itemLocal.ClassID, itemLocal);
			TSItem serverItem = TSItemHeader.CreateItem(itemServer.ClassID, itemServer);
			if (this.OnItemDuplicateReplaceLocal != null)
			{
				this.OnItemDuplicateReplaceLocal(localItem, serverItem);
			}
		}		
	}

	#endregion
}
