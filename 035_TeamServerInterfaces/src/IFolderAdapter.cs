/*
 * Folder container operations: the public, private and shared folders, root folder IDs for the
 * account or a user, and recursive folder trees. It also finds, creates and empties a user's
 * deleted-items folder, and returns a folder's account path and type as an object array.
 */
using System.Data;

namespace TeamServer.Interfaces
{
	#region Generic interface
	/// <summary>
	/// Folder adapter interface.
	/// </summary>
	public interface IFolderAdapter : IGenericContainerAdapter
	{
		[TSGet]
		DataSet		GetPublicFolder();
		[TSGet]
		DataSet		GetPrivateFolder();
		[TSGet]
		DataTable	GetSharedFolders();

		[TSServer]
		int			GetRootFolderID();
		[TSServer]
		int			GetPublicFolderID();
		[TSServer]
		int			GetPrivateFolderID(int userID);
		[TSGet]
		DataTable	GetRootFolders(int userID);
		[TSGet]
		DataSet		GetFoldersRecursive(int parentID);
		[TSServer]
		DataTable	GetSharedFolders(int rootID, int userID, string userEmail);

		[TSGet]
		int			GetDeletedItemsFolderID(int userID);
		/// <summary>
		/// Both this and EmptyDeletedItemsFolder need the user's personal folder ID as well as the
		/// user ID.
		/// </summary>
		[TSGet]
		int			CreateDeletedItemsFolder(int userID, int personalFolderID);
		[TSGet]
		void		EmptyDeletedItemsFolder(int userID, int personalFolderID);

		[TSGet]
		object[]	GetFolderAccountPathAndType(int folderID);

		[TSGet]
		DataTable	GetApplicationSharedFolders(int userID);
	}
	#endregion
}
