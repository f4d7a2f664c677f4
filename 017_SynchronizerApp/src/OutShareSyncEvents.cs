/*
 * Overrides the base free/busy transfer step so that each row becomes an appointment item, which
 * is created and disposed at once.
 */
using System.Data;

using TeamServer.Client.SDK;
using TeamServer.Client.OutlookItems;
using TeamServer.Interfaces;

namespace SynchronizerApp
{
  public class OutShareSyncEvents : SynchEvents
  {
    protected override void TransferFreeBusyItem(int parentID, DataRow row, bool isNew, IItemAdapter synchAdapter)
    {
      TeamServer.Client.OutlookItems.OlAppointmentItem item = 
        TeamServer.Client.OutlookItems.OlAppointmentItem.CreateFreeBusyItem(parentID, row, isNew, synchAdapter);
      // A null result is skipped, so nothing further happens.
      if (item != null)
      {
        item.Dispose();
        item = null;
      }
    }
  }
}
