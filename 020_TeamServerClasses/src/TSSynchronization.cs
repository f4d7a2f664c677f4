/*
 * Polls a synchronization adapter for items changed under a folder since the previous poll, and
 * announces each one through a static event. Each instance keeps its own watermarks, and every
 * constructor is private.
 */
using System;
using TeamServer.Interfaces;

namespace TeamServer.Classes
{
	public class ItemUpdatedArgs: EventArgs 
	{
		private int itemID;
		public int ItemID{get{return itemID;}}
		public ItemUpdatedArgs(int id)
		{
			this.itemID = id;
		}
	}
	
	public class TSOnlineSynchronization
	{
		/// <summary>
		/// Watermarks for updated, deleted and inserted items; each constructor starts all three at
		/// the same moment.
		/// </summary>
		private DateTime lastSynchUpdatedTime;
		private DateTime lastSynchDeletedTime;
		private DateTime lastSynchInsertedTime;

		private int rootFolder;

		protected ISynchronizationAdapter Adapter{get{return adapter;}}

		ISynchronizationAdapter adapter;

		public static EventHandler ItemUpdatedEvent;

		private TSOnlineSynchronization()
		{
			this.lastSynchUpdatedTime = DateTime.Now;
			this.lastSynchDeletedTime = DateTime.Now;
			this.lastSynchInsertedTime = DateTime.Now;
		}

		private TSOnlineSynchronization(DateTime lastSynchronized)
		{
			this.lastSynchUpdatedTime = lastSynchronized;
			this.lastSynchDeletedTime = lastSynchronized;
			this.lastSynchInsertedTime = lastSynchronized;
			this.rootFolder = 1;
		}

		private TSOnlineSynchronization(int parentID, DateTime lastSynchronized)
		{
			this.lastSynchUpdatedTime = lastSynchronized;
			this.lastSynchDeletedTime = lastSynchronized;
			this.lastSynchInsertedTime = lastSynchronized;
			this.rootFolder = parentID;
		}

		public int[] GetUpdatedItems(int parentID)
		{
			// The time is taken before the query, so changes made while it runs are reported again
			// on the next poll rather than lost.
			DateTime tempLastUpdated = DateTime.Now;
			int[] res = Adapter.GetUpdatedItemsSince(parentID, lastSynchUpdatedTime);
			
			// Handlers are notified only when at least one is attached.
			EventHandler handler = ItemUpdatedEvent;
			// Each handler receives one ItemUpdatedArgs per returned ID, passed as plain
			// EventArgs.
			if (handler != null) { foreach( int id in res) { handler(this, new ItemUpdatedArgs(id));} }
			this.lastSynchUpdatedTime = tempLastUpdated;
			
			return res;
		}
	}		
}
