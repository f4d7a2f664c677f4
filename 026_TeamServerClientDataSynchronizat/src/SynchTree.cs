/*
 * Finds what changed in a folder tree since the last synchronization time and queues one change
 * set per folder. OnUpdate then drains that queue and raises FolderUpdatedEvent for each entry.
 * Synchronize(int) picks the folders to check: only the root when not recursive, otherwise the
 * folders the adapter reports as changed. It builds a SynchTreeEventArgs for each folder that has
 * changes and then moves lastSynchUpdatedTime forward. The updatedFolders list is shared by
 * Synchronize and OnUpdate, so it only has entries to raise after a Synchronize call.
 */
using System;
using TeamServer.Client.Core;
using TeamServer.Classes;
using System.Runtime.Remoting;
using TeamServer.Classes.Factory;
using TeamServer.Interfaces;
using TeamServer.Logger;
using System.Data;
using System.Collections;
using TeamServer.Configuration;



namespace TeamServer.Client.DataSynchronization
{
	/// <summary>
	/// Holds the ID of one folder and the arrays of created, updated and deleted item IDs found for
	/// it, stored as passed in.
	/// </summary>
	public class SynchTreeEventArgs : SynchEventArgs
	{
        
		int[] newitems;
		int[] deleteditems;
		int[] updateditems;
	
        public int[] Deleted
		{
			get
			{
				return deleteditems;
			}
		}
		public int[] Updated
		{
			get
			{
				return updateditems;
			}
		}
		public int[] Created
		{
			get
			{
				return newitems;
			}			
		}
		public SynchTreeEventArgs(int id, int[] new_i, int[] updated_i, int[] deleted_i):base(id)
		{
            deleteditems = deleted_i;
            newitems = new_i;
            updateditems = updated_i;
		}
	
	}
	public class TSTreeSynchronization :TSSynchronization
	{
		/// <summary>
		/// Queue of SynchTreeEventArgs, added to by Synchronize and emptied in first-in-first-out
		/// order by OnUpdate.
		/// </summary>
		private ArrayList updatedFolders = new ArrayList();
		/// <summary>
		/// Fires when a folder was updated
		/// </summary>

		public event EventHandler FolderUpdatedEvent;


		private int root;
		/// <summary>
		/// When false, Synchronize checks only the root folder and does not ask the adapter for
		/// changed folders.
		/// </summary>
		private bool recursive;
		public TSTreeSynchronization(int rootID)
		{
			
			root = rootID;
			recursive = true;
		}


		public TSTreeSynchronization(int rootID,bool recursively)
		{
			
			root = rootID;
			recursive = recursively;
		}

		protected override bool Synchronize()
		{
			return Synchronize(root);
		}

		protected override void OnUpdate()
		{
			while(updatedFolders.Count > 0)
			{
				SynchTreeEventArgs args = (SynchTreeEventArgs)updatedFolders[0];
				// Each entry is removed before its handler runs, so it is raised at most once, and
				// the queue is emptied even when nothing is subscribed.
				updatedFolders.RemoveAt(0);
				if(FolderUpdatedEvent != null)
					FolderUpdatedEvent(this,args);
			}
		}

		public SynchTreeEventArgs SynchronizeFolder(int folderID)
		{
			// Created IDs are requested without a folder ID, while updated and deleted IDs are
			// filtered by folderID.
			int[] created = Adapter.GetNewItemsSince(lastSynchUpdatedTime);
			int[] updated = Adapter.GetUpdatedItemsSince(folderID,lastSynchUpdatedTime);
			int[] deleted = Adapter.GetDeletedItemsSince(folderID,lastSynchUpdatedTime);
			
			// Returns null when all three arrays are empty, for example 0+0+0; Synchronize skips
			// such folders.
			if(created.Length+updated.Length+deleted.Length == 0)
				return null;
			
			return new SynchTreeEventArgs(folderID,created,updated,deleted);
		}

		public int[] GetUpdatedItems(int parentID)
		{
			// The time is read before the query, so changes made while the query runs fall after
			// the new timestamp.
			DateTime now = DateTime.Now;
			int[] updated = Adapter.GetUpdatedItemsSince(parentID,lastSynchUpdatedTime);
			lastSynchUpdatedTime = now;
			return updated;
		}

		public bool SynchronizeFolder(TSFolder folder)
		{
			// Changes are measured from the folder's own DateModified, not from
			// lastSynchUpdatedTime.
			DateTime lastChild = folder.DateModified;
			ItemInfoCollection collection;
			DataTable table;
			try
			{
				collection = folder.GetChildren();
			
				IItemAdapter ida = (IItemAdapter) ClassFactory.GetRemoteDataAdapter(ClassFactory.ItemClassInfo);
			
				int[] created = this.Adapter.GetNewItemsSince(lastChild);
				foreach(int id in created)
				{
					table = ida.GetItem(id,"ItemID, ParentID, Name, ClassID");
					object parent = table.Rows[0]["ParentID"];
					// New items whose ParentID is null or points to another folder are not added
					// to this collection.
					if(parent == DBNull.Value || Convert.ToInt32(parent) != folder.ItemID)
						continue;
					collection.Add(table.Rows[0]);
				}
				
				int[] updated = this.Adapter.GetUpdatedItemsSince(folder.ItemID,lastChild);
				int k;
				foreach(int id in updated)
				{
					k = collection.IndexOf(id);
                    if (k != -1)
						collection[k].IsChanged = UpdatedItemStatus.Updated;
				}

				int[] deleted = this.Adapter.GetDeletedItemsSince(folder.ItemID,lastChild);
				foreach(int id in deleted)
					collection.Remove(id);

				// Skipped created items still count toward the result, and any exception above
				// makes the method return false.
				return  (deleted.Length +updated.Length+created.Length) >0;
			}
			catch
			{
				return false;
			}
		}

		public bool Synchronize(int rootFolderID)
		{
			bool updated = false;
			int[] updatedIDs = new int[]{rootFolderID};
			if(recursive)
				updatedIDs =  Adapter.GetChangedFolders(rootFolderID,lastSynchUpdatedTime);
			SynchTreeEventArgs args;
			
			foreach(int id in updatedIDs)
			{
				args = SynchronizeFolder(id);
				if(args != null)
				{
					updatedFolders.Add(args);
					updated = true;
				}
			}
				
			lastSynchUpdatedTime = DateTime.Now;
			return updated;
		}
	}
}
