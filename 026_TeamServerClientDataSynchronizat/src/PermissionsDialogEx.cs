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
			// The user may change the folder's items: create, modify or delete (all or his own)
			HasWritePermissions = (int)(TSPermissions.Create | TSPermissions.Modify | TSPermissions.Delete | TSPermissions.ModifyOwn | TSPermissions.DeleteOwn),
			// The folder is shared with the user for its free/busy information
			HasSharedPermissions = (int)TSPermissions.ViewFreeBusy
		}
	}
}
