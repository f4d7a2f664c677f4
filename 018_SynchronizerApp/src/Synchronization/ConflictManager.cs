/*
 * Resolves synchronization conflicts between a server version and a local version of an item by
 * replacing the local copy, keeping it, saving a copy or saving the latest. Calls go through one
 * ConflictAdapter per thread, made on first use. The internal overloads take only the server item,
 * find its local counterpart by reference lookup and then dispatch to the public overloads.
 */
using System;
using TeamServer.Client.SDK;
using TeamServer.Client.OutlookItems;
using TeamServer.Client.Data;
using TeamServer.Data;
using TeamServer.Interfaces.Data;
using TeamServer.DataAdapters;

namespace SynchronizerApp.Synchronization
{
    static class ConflictManager
    {
        /// <summary>
        /// ThreadStatic gives each thread its own adapter; a field initializer would run only once,
        /// so the getter creates it lazily per thread.
        /// </summary>
        [ThreadStatic ]
        static ConflictAdapter adapter;
        static ConflictAdapter Adapter
        {
            get 
            {
                if(adapter == null)
                    adapter = new ConflictAdapter();

                return ConflictManager.adapter;
            }            
        }

        public static void ReplaceLocal(TSItem serverItem, TSItem localItem)
        {
            // Only acts when both items are OlItem; any other pairing does nothing.
            if (localItem is OlItem && serverItem is OlItem)
            {
                ((OlItem)localItem).ReplaceWith((OlItem)serverItem);
            }
        }

        public static void LeaveLocal(TSItem item)
        {
            Adapter.LeaveLocal(item.ID, item.ClassID);
        }

        public static void SaveAsCopy(int itemID, int classID)
        {
            Adapter.SaveAsCopy(itemID, classID);
        }

        public static void SaveAsCopy(TSItem item, TSItem copy)
        {
            Adapter.SaveAsCopy(item.ID, item.ClassID);
            // After the adapter records the copy, the added event is raised for the copy so
            // subscribers see it.
            TeamServer.Client.OutlookItems.SynchEventsHandler.Items_OnAdded(copy);
        }

        public static void SaveLatest(int itemID, int classID)
        {
            Adapter.SaveLatest(itemID, classID);
        }

        public static void SaveLatest(TSItem serverItem, TSItem localItem)
        {            
            // The added notification is raised only when the adapter's SaveLatest returns false.
            if (false == Adapter.SaveLatest(serverItem.ID, serverItem.ClassID))
            {
                // in some cases item is already replaced
                // we need to notify its loader/handler/subscribers
                TeamServer.Client.OutlookItems.SynchEventsHandler.Items_OnAdded(serverItem);
            }          
        }

        /// <summary>
        /// Replace the local version of item on server version
        /// </summary>
        /// <param name="item">The server version of conflict item</param>
        internal static void ReplaceLocal(TSItem item)
        {
            TSItem localItem = getLocalItem(item);
            ReplaceLocal(item, localItem);
        }

        private static TSItem getLocalItem(TSItem item)
        {
            // Finds the local item ID that refers to the server item's ID within the same parent
            // folder.
            int localItemID = ConflictAdapter.GetItemByReference(item.ID, null, item.Parent.ID);
            TSItem localItem = TSItem.GetItem(localItemID, item.ClassID);
            return localItem;
        }

        internal static void SaveLatest(TSItem item)
        {
            SaveLatest(item, getLocalItem(item));
        }

        internal static void SaveAsCopy(TSItem item)
        {
            // The local item goes first as the item saved, and the server item is passed as the
            // copy that is announced as added.
            SaveAsCopy(getLocalItem(item), item);
        }
    }
}
