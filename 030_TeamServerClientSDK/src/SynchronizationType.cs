using System;
using TeamServer.Configuration;


namespace TeamServer.Client.SDK
{
	/// <summary>
	/// Delegate that is used to implement a callback routine that performs folders synchronization.
	/// </summary>
	public delegate bool SynchProcessEvent(int folderID, SynchronizationType type);
	/// <summary>
	/// server_client gives the direction of the transfer and isSuccess reports its outcome.
	/// </summary>
	public delegate bool SynchProcessIDEvent(int folderID, bool server_client, bool isSuccess, SynchronizationType type);

	/// <summary>
	/// Sets when folder synchronisation runs: at once, on a schedule, or only when the user asks.
	/// </summary>
	public enum SynchronizationTypeEnum
	{
		Immediate		= 0,
		Periodically	= 1,
		UserRequest		= 2,
		// What the synchronizer programs synchronize, which the enum lacks: everything, a filtered
		// part, the archive, the items without their content, only the content
		All				= 3,
		Custom			= 4,
		Archieve		= 5,
		NoContent		= 6,
		OnlyContent		= 7,
		// Names of the same in other programs
		Full			= All,
		SynchronizeAll	= All,
		SynchronizeWithFilter = Custom,
		SynchMetadataOnly = NoContent,
	}
}
