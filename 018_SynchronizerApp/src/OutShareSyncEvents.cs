/*
 * Routes free/busy rows coming out of synchronization into Outlook appointment creation,
 * overriding only the free/busy transfer step of the base event handler.
 */
namespace SynchronizerApp
{
	#region imports

	using Microsoft.Win32;
	using System.Windows.Forms;
	using TeamServer.Client.OutlookItems;
	using TeamServer.Client.SDK;
	using TeamServer.Interfaces;
	using System.Data;
	#endregion

	public class OutShareSyncEvents : SynchEvents
	{
		protected override void TransferFreeBusyItem(int parentID, DataRow row, bool isNew, IItemAdapter synchAdapter) 
		{
			// Forwards all four arguments unchanged, so the callee makes the new-versus-existing
			// choice through isNew.
			OlAppointmentItem.CreateFreeBusyItem(parentID, row, isNew, synchAdapter);
		}
	}
}
