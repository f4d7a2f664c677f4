using System;
using System.Collections;
using System.Data;

using TeamServer.Configuration;

namespace TeamServer.Data
{
	/// <summary>
	/// Triggers for folder items.
	/// </summary>
	public class FolderTriggers : ContainerTriggers
	{
		/// <summary>
		/// Name of public folder
		/// </summary>
		public const string PUBLIC_FOLDER_NAME = "Public";

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="conn">Connection</param>
		/// <param name="tableName">Table name</param>
		public FolderTriggers(DBConnection conn, string tableName) : base(conn, (int)DBObjectClasses.Folder, tableName)
		{
		}

		/// <summary>
		/// See base class
		/// </summary>
		public override void BeforeDelete(DataSet ds)
		{
			base.BeforeDelete (ds);
		}

		/// <summary>
		/// See base class
		/// </summary>
		public override void OnInsert(DataRow row) 
		{
			base.OnInsert (row);
		}

		/// <summary>
		/// Gets public application folder ID
		/// </summary>
		/// <param name="Connection">Connection</param>
		/// <param name="accountID">Account id</param>
		/// <param name="appFolderGuid">Application guid</param>
		/// <returns></returns>
		public static int GetPublicFolderID(DBConnection Connection, int accountID, Guid appFolderGuid)
		{
			int appFolder;
			int pubFolder;

			//if we are not admin - get or create dbobject hierarchy	
			if(accountID != (int)SysObjectIDs.AdminGroup)
			{
				appFolder = Exists(accountID, appFolderGuid.ToString(), (int)DBObjectClasses.Folder, Connection);
				if(appFolder == 0)
				{
					if(appFolderGuid.CompareTo(Guid.Empty) == 0)
					{
						appFolder = accountID;
					}							
					else
					{
						appFolder = CreateApplicationFolder(accountID, appFolderGuid, Connection);
					}
				}			

				//now get or create public folder
				pubFolder = appFolder;
				if(appFolder != (int)SysObjectIDs.AdminGroup)
				{
					pubFolder = Exists(appFolder, PUBLIC_FOLDER_NAME, (int)DBObjectClasses.Folder, Connection);
					if(pubFolder == 0)
					{
						pubFolder = CreateApplicationPublicFolder(accountID, appFolder, Connection);
						if(pubFolder == 0)
						{
							return 0;
						}
					}
				}
			}
			else
			{
				pubFolder = (int)SysObjectIDs.AdminGroup; //here root
			}

			return pubFolder;
		}

		/// <summary>
		/// Gets application folder ID
		/// </summary>
		/// <param name="Connection">Connection</param>
		/// <param name="needCreate">If true creates folder if it doesn't exist</param>
		/// <param name="accountID">Account id</param>
		/// <param name="appFolderGuid">Application guid</param>
		/// <returns></returns>
		public static int GetAppFolderID(DBConnection Connection, bool needCreate, int accountID, Guid appFolderGuid)
		{
			int folderID;

			//check account identity 
			if(accountID == (int)SysObjectIDs.AdminGroup)
			{	
				return 0;
			}

			//get folder
			folderID = Exists(accountID, appFolderGuid.ToString(), (int)DBObjectClasses.Folder, Connection);
			if(folderID == 0)
			{
				//create folder if required
				if(needCreate)
				{				
					if(appFolderGuid.CompareTo(Guid.Empty) == 0)
					{
						return 0;
					}							
					else
					{
						folderID = CreateApplicationFolder(accountID, appFolderGuid, Connection);
					}					
				}
			}

			return folderID;
		}

		/// <summary>
		/// Creates application folder
		/// </summary>
		/// <param name="accountID">Account id</param>
		/// <param name="applicationGuid">Application guid</param>
		/// <param name="Connection">Connection</param>
		/// <returns></returns>
		public static int CreateApplicationFolder(int accountID, Guid applicationGuid, DBConnection Connection)
		{
			Hashtable values = new Hashtable();

			//client app folder
			int folderID = DBConnection.GetNewID("tsItems", null, null,1)[0];

			//tsItems
			//ItemID 
			values.Add("ItemID", folderID);
			//Revision
			values.Add("Revision", (int)1);
			//name
			values.Add("Name", Convert.ToString(applicationGuid));
			//lockedby
			values.Add("LockedBy", (int)0);
			//class id
			values.Add("ClassID", (int)DBObjectClasses.Folder);
			//owner id
			values.Add("OwnerID", Connection.CurrentUser);
			//parent id
			values.Add("ParentID", accountID);
			//published
			values.Add("Published", true);
			//deleted
			values.Add("Deleted", false);
			//indelible
			values.Add("Indelible", (int)1);
			//datemodified
			values.Add("DateModified", DateTime.Now);
			//insert in tsItems
			InsertManually("tsItems", values, Connection);
			values.Clear();

			//tsFolders
			//ItemID 
			values.Add("ItemID", folderID);
			//Revision
			values.Add("Revision", (int)1);
			//builtin
			values.Add("Builtin", (int)1);
			//datecreated
			values.Add("DateCreated", DateTime.Now);
			//insert in tsFolders
			InsertManually("tsFolders", values, Connection);
			values.Clear();

			//tstree			
			TreeAdapter.AddItem(folderID, accountID, Connection);

			//permissions
			int clientAppFolderID = folderID;
			int administratorsGroup = -1;
			
			administratorsGroup = UserGroupTriggers.GetGroupByType(accountID, UserGroupType.DBObjectAdministrators, Connection);
			PermissionAdapter.UpdateUserGroupPermissions(administratorsGroup, folderID, (TSPermissions)((int)TSPermissions.Use + (int)TSPermissions.List + (int)TSPermissions.Read + (int)TSPermissions.Update + (int)TSPermissions.Delete + (int)TSPermissions.PermissionSet + (int)TSPermissions.SupportsDragDrop), Connection);

			//administrators permissions
			PermissionAdapter._setPermissions(administratorsGroup, folderID, (TSPermissions)((int)TSPermissions.Use + (int)TSPermissions.List + (int)TSPermissions.Read + (int)TSPermissions.Update + (int)TSPermissions.Delete + (int)TSPermissions.PermissionSet + (int)TSPermissions.SupportsDragDrop), Connection);
			PermissionAdapter.UpdateUserGroupPermissions(administratorsGroup, folderID, (TSPermissions)((int)TSPermissions.Use + (int)TSPermissions.List + (int)TSPermissions.Read + (int)TSPermissions.Update + (int)TSPermissions.Delete + (int)TSPermissions.PermissionSet + (int)TSPermissions.SupportsDragDrop), Connection);

			//public folder for clientAppFolder
			folderID = CreateApplicationPublicFolder(accountID, clientAppFolderID, Connection);

			return clientAppFolderID;
		}

		/// <summary>
		/// Creates application public folder
		/// </summary>
		/// <param name="accountID">Account id</param>
		/// <param name="appFolderID">Application folder id</param>
		/// <param name="Connection">Connection</param>
		/// <returns></returns>
		public static int CreateApplicationPublicFolder(int accountID, int appFolderID, DBConnection Connection)
		{
			Hashtable values = new Hashtable();

			//public folder
			int folderID = DBConnection.GetNewID("tsItems", null, null,1)[0];

			//tsItems
			//ItemID 
			values.Add("ItemID", folderID);
			//Revision
			values.Add("Revision", (int)1);
			//name
			values.Add("Name", PUBLIC_FOLDER_NAME);
			//lockedby
			values.Add("LockedBy", (int)0);
			//class id
			values.Add("ClassID", (int)DBObjectClasses.Folder);
			//owner id
			values.Add("OwnerID", Connection.CurrentUser);
			//parent id
			values.Add("ParentID", appFolderID);
			//published
			values.Add("Published", true);
			//deleted
			values.Add("Deleted", false);
			//indelible
			values.Add("Indelible", (int)1);
			//datemodified
			values.Add("DateModified", DateTime.Now);
			//insert in tsItems
			InsertManually("tsItems", values, Connection);
			values.Clear();

			//tsFolders
			//ItemID 
			values.Add("ItemID", folderID);
			//Revision
			values.Add("Revision", (int)1);
			//builtin
			values.Add("Builtin", (int)1);
			//datecreated
			values.Add("DateCreated", DateTime.Now);
			//insert in tsFolders
			InsertManually("tsFolders", values, Connection);
			values.Clear();

			//tstree			
			TreeAdapter.AddItem(folderID, appFolderID, Connection);

			//permissions
			int administratorsGroup = -1;
			int usersGroup = -1;

			administratorsGroup = UserGroupTriggers.GetGroupByType(accountID, UserGroupType.DBObjectAdministrators, Connection);
			usersGroup = UserGroupTriggers.GetGroupByType(accountID, UserGroupType.DBObjectUsers, Connection);
			PermissionAdapter.UpdateUserGroupPermissions(administratorsGroup, folderID, (TSPermissions)((int)TSPermissions.Use + (int)TSPermissions.List + (int)TSPermissions.Read + (int)TSPermissions.Update + (int)TSPermissions.Delete + (int)TSPermissions.PermissionSet + (int)TSPermissions.SupportsDragDrop), Connection);

			//administrators permissions
			PermissionAdapter._setPermissions(administratorsGroup, folderID, (TSPermissions)((int)TSPermissions.Use + (int)TSPermissions.List + (int)TSPermissions.Read + (int)TSPermissions.Update + (int)TSPermissions.Delete + (int)TSPermissions.PermissionSet + (int)TSPermissions.SupportsDragDrop), Connection);
			PermissionAdapter.UpdateUserGroupPermissions(administratorsGroup, folderID, (TSPermissions)((int)TSPermissions.Use + (int)TSPermissions.List + (int)TSPermissions.Read + (int)TSPermissions.Update + (int)TSPermissions.Delete + (int)TSPermissions.PermissionSet + (int)TSPermissions.SupportsDragDrop), Connection);

			//users permissions
			PermissionAdapter._setPermissions(usersGroup, folderID, (TSPermissions)((int)TSPermissions.List + (int)TSPermissions.Read), Connection);
			PermissionAdapter.UpdateUserGroupPermissions(usersGroup, folderID, (TSPermissions)((int)TSPermissions.List + (int)TSPermissions.Read), Connection);
		
			return folderID;
		}

		/// <summary>
		/// Checks if folder exists with such name
		/// </summary>
		/// <param name="parentID">Parent id</param>
		/// <param name="name">Name</param>
		/// <param name="classID">Class id</param>
		/// <param name="Connection">Connection</param>
		/// <returns></returns>
		public static int Exists(int parentID, string name, int classID, DBConnection Connection)
		{			
			return ItemTriggers.Exists(parentID, name, classID, Connection);
		}

		/// <summary>
		/// Inserts values into table directly
		/// </summary>
		/// <param name="tableName">Table name</param>
		/// <param name="values">Column values</param>
		/// <param name="Connection">Connection</param>
		internal static void InsertManually(string tableName, Hashtable values, DBConnection Connection)
		{
			ItemTriggers.InsertManually(tableName, values, Connection);
		}
	}
}
