// Stand-in for the TeamServer server (not part of this code): the client application updates
// (IComponentsAdapter) over the server's database. Update items (class 18, tsClientAppUpdates) lie in
// their application's folder (class 20, tsClientAppFolders with the application's AppGuid).
using System;
using System.Data;
using TeamServer.Configuration;
using TeamServer.DataAdapters;
using TeamServer.Interfaces;

namespace TeamServer.RemoteDataAdapters
{
	public class RemoteComponentsAdapter : ContainerAdapter, IComponentsAdapter
	{
		public RemoteComponentsAdapter() : base((int)Class.ComponentUpdates) { }

		/// <summary>
		/// The application's updates made after the given one (all of them for 0), and the given one
		/// when it has a newer revision, oldest first, in a table named after the application.
		/// </summary>
		public DataTable GetNewUpdates(Guid appGuid, int lastUpdateID, int lastUpdateRevision)
		{
			string application = Convert.ToString(ServerSql.Scalar(Connection,
				"SELECT I.Name FROM tsItems I, tsClientAppFolders C WHERE C.ItemID = I.ItemID AND C.AppGuid = ?", appGuid.ToString()));
			return ServerSql.Table(Connection, application,
				"SELECT I.ItemID, I.Revision, I.Name, I.DateCreated, U.Version, U.VersionAfter, U.SubVersion, U.Length FROM tsItems I, tsClientAppUpdates U, tsClientAppFolders C" +
				" WHERE I.ClassID = ? AND U.ItemID = I.ItemID AND C.ItemID = I.ParentID AND C.AppGuid = ?" +
				" AND (I.DateCreated > IFNULL((SELECT DateCreated FROM tsItems WHERE ItemID = ?), '') OR (I.ItemID = ? AND I.Revision > ?))" +
				" ORDER BY I.DateCreated", (int)Class.ComponentUpdates, appGuid.ToString(), lastUpdateID, lastUpdateID, lastUpdateRevision);
		}

		// The calls below are not made by the clients (only 031's stub passes them on).
		public DataTable GetClientApplications()
		{
			throw new NotSupportedException("GetClientApplications is not served by this server.");
		}

		public DataTable GetClientAppUpdates(int appID)
		{
			throw new NotSupportedException("GetClientAppUpdates is not served by this server.");
		}

		public int CreateClientApplication(string name, Guid guid)
		{
			throw new NotSupportedException("CreateClientApplication is not served by this server.");
		}

		public int CreateClientApplication(string name, Guid guid, Guid folderGuid)
		{
			throw new NotSupportedException("CreateClientApplication is not served by this server.");
		}

		public int CreateClientApplication(string name, Guid guid, string Description, int TrialDuration)
		{
			throw new NotSupportedException("CreateClientApplication is not served by this server.");
		}

		public int CreateClientApplication(string name, Guid guid, Guid folderGuid, string Description, int TrialDuration)
		{
			throw new NotSupportedException("CreateClientApplication is not served by this server.");
		}
	}
}
