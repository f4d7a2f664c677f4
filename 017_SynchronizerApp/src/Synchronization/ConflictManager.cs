/*
 * Resolves sync conflicts between a server item and its local counterpart: replace or keep the
 * local item, save a copy, or save the latest. The single-item internal overloads look up the
 * local item first, then call the two-item overloads.
 */
using System;

using TeamServer.Client.OutlookItems;
using TeamServer.Client.SDK;
using TeamServer.DataAdapters;
using TeamServer.Data;

namespace SynchronizerApp.Synchronization
{
  internal static class ConflictManager
  {
    /// <summary>
    /// Each thread lazily builds its own adapter and connection on first access.
    /// </summary>
    [ThreadStatic]
    private static ConflictAdapter adapter;
    private static ConflictAdapter Adapter
    {
      get 
      {
        if (adapter == null)
          adapter = new ConflictAdapter(DBConnection.CreateConnection());
        return adapter;
      }
    }

    public static void ReplaceLocal(TSItem serverItem, TSItem localItem)
    {
      if (localItem is OlItem && serverItem is OlItem)
        ((OlItem)localItem).ReplaceWith((OlItem)serverItem);
    }

    public static void LeaveLocal(TSItem item)
    {
      Adapter.LeaveLocal(item.ItemID, item.ClassID);
    }

    public static void SaveAsCopy(int itemID, int classID)
    {
      Adapter.SaveAsCopy(itemID, classID);
    }

    public static void SaveAsCopy(TSItem item, TSItem copy)
    {
      Adapter.SaveAsCopy(item.ItemID, item.ClassID);
      SynchEventsHandler.Items_OnAdded(copy);
    }

    public static void SaveLatest(int itemID, int classID)
    {
      Adapter.SaveLatest(itemID, classID);
    }

    public static void SaveLatest(TSItem serverItem, TSItem localItem)
    {
      // When the adapter returns false, the server item is passed to the add handler as a newly
      // added item.
      if (!Adapter.SaveLatest(serverItem.ItemID, serverItem.ClassID))
        SynchEventsHandler.Items_OnAdded(serverItem);
    }

    #region PRIVATE SECTION

    internal static void ReplaceLocal(TSItem item)
    {
      TSItem localItem = GetLocalItem(item);
      ReplaceLocal(item, localItem);
    }

    private static TSItem GetLocalItem(TSItem item)
    {
      DBConnection connection = DBConnection.CreateConnection();
      ConflictAdapter adapter = new ConflictAdapter(connection);
      // Uses its own short-lived connection, not the per-thread adapter, and disposes it after
      // reading the local ID.
      int localItemID = adapter.GetItemByReference(item.ItemID, item.Parent.ID);
      adapter = null;
      connection.Dispose();
      connection = null;

      return TSItem.CreateInstance(item.ClassID, localItemID);
    }

    internal static void SaveLatest(TSItem item)
    {
      SaveLatest(item, GetLocalItem(item));
    }

    internal static void SaveAsCopy(TSItem item)
    {
      // Argument order is swapped: the local item's IDs go to the adapter, and the server item is
      // announced as the added copy.
      SaveAsCopy(GetLocalItem(item), item);
    }
    #endregion
  }
}
