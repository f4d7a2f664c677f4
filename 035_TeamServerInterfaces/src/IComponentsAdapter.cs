/*
 * Container adapter for client applications and their updates, all marked TSServer.
 */
namespace TeamServer.Interfaces
{
	using System;
	using System.Data;

	#region Generic interface
	/// <summary>
	/// Component adapter interface.
	/// </summary>
	public interface IComponentsAdapter : IGenericContainerAdapter
	{
		/// <summary>
		/// The caller passes the last update ID and revision it holds for the application GUID.
		/// </summary>
		[TSServer]
		DataTable GetNewUpdates(Guid appGuid, int lastUpdateID, int lastUpdateRevision);

		[TSServer]
		DataTable GetClientApplications();
		[TSServer]
		DataTable GetClientAppUpdates(int appID);
		/// <summary>
		/// The four overloads differ only in an optional folder GUID and an optional description
		/// and trial duration.
		/// </summary>
		[TSServer]
		int CreateClientApplication(string name, Guid guid);
		[TSServer]
		int CreateClientApplication(string name, Guid guid, Guid folderGuid);
		[TSServer]
		int CreateClientApplication(string name, Guid guid, string Description, int TrialDuration);
		[TSServer]
		int CreateClientApplication(string name, Guid guid, Guid folderGuid, string Description, int TrialDuration);
	}
	#endregion
}
