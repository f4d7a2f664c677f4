/*
 * Connects synchronization callbacks for one folder list to SDK subscribers. Adding a handler to
 * any public event registers this object in the shared Synchronizer.events registry, keyed by the
 * parent's ID and the wrapped list, and removing a handler unregisters it. The handlers themselves
 * live in the private backing delegates. The overridden Invoke methods update the wrapped list and
 * then raise the matching event. ReleaseEvents clears every handler and unregisters, logging any
 * failure.
 */
using System;
using System.Collections.Generic;
using TeamServer.Configuration;
using TeamServer.Logger;
using TeamServer.Classes;
using System.Data;

namespace TeamServer.Client.SDK
{
	public class SynchFolderEvents : TeamServer.Client.DataSynchronization.ISynchEvents
	{
		#region Members
		private SyncFoldersList										list;
		#endregion

		#region Events
		private event SynchFoldersEvent _OnItemModified;
		private event SynchFolderEvent _OnItemDeleted;
		private event SynchFolderEvent _OnItemAdded;
		private event SynchFolderEvent _OnSynchStopped;
		#endregion

		#region Constructors
		public SynchFolderEvents(TSFoldersList list)
		{			
			// The wrapped list's ParentList.Parent.ID, together with the list itself, is the
			// registry key used by every Add and Remove below.
			this.list = new SyncFoldersList(list);
		}
		#endregion


		#region ISynchEvents Members
		/// <summary>
		/// Returns true only when all four backing delegates are null.
		/// </summary>
		public override bool IsEmpty()
		{
			return this._OnItemAdded == null && this._OnItemDeleted == null &&
				this._OnItemModified == null && this._OnSynchStopped == null;
		}

		internal void ReleaseEvents()
		{
			this._OnItemAdded = null;
			this._OnItemDeleted = null;
			this._OnItemModified = null;
			this._OnSynchStopped = null;

			try
			{				
				// Handlers are cleared before this call, so none remain even if Remove throws and
				// the error is only logged.
				DataSynchronization.Synchronizer.events.Remove(list.ParentList.Parent.ID, list);					
			}
			catch (Exception exc)
			{
				TSLogger.LogError("SynchronizerApp::SynchFolderEvents::ReleaseEvents", exc);
			}
		}
		#endregion

		#region Public
		public event SynchFoldersEvent								OnModified					
		{
			add
			{		
				DataSynchronization.Synchronizer.events.Add(this.list.ParentList.Parent.ID, this.list, this);					
			
				this._OnItemModified += value;
			}
			remove
			{			
				// Removing a handler from any one event unregisters this object, even if other
				// events still have handlers.
				DataSynchronization.Synchronizer.events.Remove(this.list.ParentList.Parent.ID, this.list);					
			
				this._OnItemModified -= value;
			}
		}
		
		public event SynchFolderEvent								OnDeleted					
		{
			add
			{					
				DataSynchronization.Synchronizer.events.Add(this.list.ParentList.Parent.ID, this.list, this);					
								
				this._OnItemDeleted += value;
			}
			remove
			{		
				DataSynchronization.Synchronizer.events.Remove(this.list.ParentList.Parent.ID, this.list);														

				this._OnItemDeleted -= value;
			}
		}
		
		public event SynchFolderEvent								OnSynchStopped				
		{
			add
			{					
				DataSynchronization.Synchronizer.events.Add(this.list.ParentList.Parent.ID, this.list, this);					

				this._OnSynchStopped += value;			
			}
			remove
			{			
				DataSynchronization.Synchronizer.events.Remove(this.list.ParentList.Parent.ID, this.list);						
			
				this._OnSynchStopped -= value;			
			}
		}
		
		public event SynchFolderEvent								OnAdded						
		{
			add
			{						
				DataSynchronization.Synchronizer.events.Add(this.list.ParentList.Parent.ID, this.list, this);						
								
				this._OnItemAdded += value;
			}
			remove
			{
				this._OnItemAdded -= value;								

				DataSynchronization.Synchronizer.events.Remove(this.list.ParentList.Parent.ID, this.list);						
			}
		}		
		#endregion

		#region Invokes

		protected override void InvokeItemAdded(TeamServer.Classes.TSItem	item)
		{
			try
			{			
				// Runs only when a handler exists and the item's ID is not yet in the parent list,
				// so a repeated add is ignored. The folder is built from a copy of the item's
				// DataSet, so it does not share rows with the item.
				if (this._OnItemAdded != null && list.ParentList.IndexOf(item.ItemID) == -1)					
				{							
					TSFolder		folder;

					folder = TSFolder.CreateFolder(new object[]{item.DataSet.Copy()} );

					list.ParentList.Add(folder);				

					this._OnItemAdded.Invoke(folder);
				}
			}
			catch (Exception exc)
			{
				TSLogger.LogError("SynchronizerApp::SynchFolderEvents::InvokeItemAdded", exc);
			}
		}

		protected override void InvokeItemDeleted(int	item			)
		{
			// An ID that is not in the list gives null, and the call returns without raising
			// anything.
			TSFolder	folder = (TSFolder)list.Contains(item);

			if (folder == null)
				return;

			// Handlers receive the folder before it is removed from the list and disposed, so they
			// should not keep a reference to it.
			if (this._OnItemDeleted != null)
				this._OnItemDeleted.Invoke(folder);

			list.ParentList.RemoveFromList(folder);	
			
			folder.Dispose();
			folder = null;
		}

		protected override void InvokeFolderStopSynch(int item)
		{			
			TSFolder	folder = (TSFolder)list.Contains(item);

			if (folder == null)
				return;

			// The folder is marked new with ItemID 0 and then removed from this list and from its
			// loaded parent's folders; failures in that second removal are swallowed. The event is
			// raised only after the lock is released.
			lock(folder)
			{					
				folder.genFolder.SetNew();				
				folder.genFolder.DataSet.Tables[Tables.ItemTable].Rows[0]["ItemID"] = 0;

				list.ParentList.RemoveFromList(folder);		

				try 
				{
					if (folder.IsParentLoaded && folder.Parent.IsFoldersListLoaded)
						folder.Parent.Folders.RemoveFromList(folder);
				}
				catch 
				{
				}			
			}

			if (this._OnSynchStopped != null)
				this._OnSynchStopped.Invoke(folder);
		}

		protected override void InvokeItemIDModified(object sdkItem, TeamServer.Classes.TSItem item, DataSet resDS)
		{
			if (sdkItem is TSFolder)
			{								
				lock(sdkItem)
				{
					// With a result DataSet, identifiers are applied from it. Without one, only
					// the first item-table row's ItemID is set to the server item's ID.
					if (resDS != null)						
						TeamServer.Classes.TSBasic.ApplyIdentifiers(((TSFolder)sdkItem).genFolder.DataSet, resDS);
					else
						((TSFolder)sdkItem).genFolder.DataSet.Tables[Tables.ItemTable].Rows[0]["ItemID"] = item.ItemID;
				}
			}
		}

		protected override void InvokeItemModified(object sdkItem, TeamServer.Classes.TSItem item, DataSet changes)
		{	
			if (sdkItem is TSFolder)
			{
				try
				{
					// The copy is updated first so that handlers receive both the old and the new
					// state. The original is updated only when a handler exists, and only after
					// the handlers return.
					TSFolder	origFolder = (TSFolder)sdkItem,
								moddFolder = origFolder.internalCopy();
												
					moddFolder.Update(item);

					if (this._OnItemModified != null)
					{							
						this._OnItemModified.Invoke(origFolder, moddFolder);					
					
						origFolder.Update(item);
					}
				}
				catch(Exception exc)
				{
					TSLogger.LogError("SynchronizerApp::SynchFolderEvents::InvokeItemModified", exc);
				}
			}									
		}
		#endregion
	}
}
