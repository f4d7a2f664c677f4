using TeamServer.Configuration;

namespace TeamServer.Client.DataSynchronization
{
	/// <summary>
	/// The permission groups a folder's AccessMask is tested against when it is synchronized.
	/// </summary>
	internal static class PermissionsDialogEx
	{
		[System.Flags]
		internal enum PermissionsEnum
		{
			// The user may have the folder's items: read them, or create, modify or delete them (all or
			// his own); a synchronized folder's items come down with any of these (SynchronizeFolderSC)
			HasWritePermissions = (int)(TSPermissions.Read | TSPermissions.Create | TSPermissions.Modify | TSPermissions.Delete | TSPermissions.ModifyOwn | TSPermissions.DeleteOwn),
			// The folder is shared with the user for its free/busy information
			HasSharedPermissions = (int)TSPermissions.ViewFreeBusy
		}
	}
}
