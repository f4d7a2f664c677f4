/*
 * Asks the adapter about each item of a held collection and marks every item that changed since
 * the last synchronization time. OnUpdate raises one collection-wide event.
 */
using System;
using TeamServer.Client.Core;
using TeamServer.Classes.Factory;
using TeamServer.Classes;
using System.Runtime.Remoting;
using TeamServer.Interfaces;
using TeamServer.Configuration;
using TeamServer.Logger;

namespace TeamServer.Client.DataSynchronization
{
	public class TSItemCollectionSynchronization :TSSynchronization
	{
		public event EventHandler CollectionUpdatedEvent;
		private ItemInfoCollection collection;
		public TSItemCollectionSynchronization(ItemInfoCollection items)
		{
			collection = items;
		}

		protected override bool Synchronize()
		{
			ISynchronizationAdapter adapter = Adapter; 
			bool updated = false;
			UpdatedItemStatus status;
			foreach(ItemInfo item in collection)
			{
				// The adapter returns an int that is cast to a status. No leaves the item
				// untouched; any other value overwrites IsChanged and makes the result true.
				status = (UpdatedItemStatus)adapter.IsItemChanged(item.ItemID,lastSynchUpdatedTime);
				if(status != UpdatedItemStatus.No)
				{
					item.IsChanged = status;
					updated = true;
				}
			}
			return updated;
		}
		protected override void OnUpdate()
		{
			if(CollectionUpdatedEvent != null)
				CollectionUpdatedEvent(this,null);
		}
	}
}
