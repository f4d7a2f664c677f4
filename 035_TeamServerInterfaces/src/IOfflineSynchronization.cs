/*
 * Exchanges DataSets with a client application identified by ID, and has calls that mark the start
 * and end of a synchronization.
 */
using System.Data;

namespace TeamServer.Interfaces
{
	public interface IOfflineSynchronization
	{
		DataSet SetItemsUpdates(int ClientAppID, DataSet DeltaDS);
		DataSet GetUpdatedItemList (int AppID);
		DataSet GetUpdates (DataSet dsSynItems);
		void SetSynchronizationStart (int AppId);
		void SetSynchronizationEnd (int AppId);
		
		DataSet ExportToApp (int AppId);
		void ImportFromApp (DataSet ClientAppDS);
	}
}
