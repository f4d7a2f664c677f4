/*
 * Gives the client SDK one place to read and change folder permissions and to list shared folders.
 * Each call is passed to a remote item or folder adapter that ClassFactory creates on first use
 * and caches. GetPermissionOwners splits the adapter's owner table into user groups, users found
 * in the session's user list, and external users. The shared-folder methods turn the adapter's
 * DataTables into TSFolder arrays or TSFolderHeader lists.
 */
using System;
using System.Collections.Generic;
using System.Data;
using TeamServer.Data;
using TeamServer.Classes.Factory;
using TeamServer.Configuration;
using TeamServer.Interfaces;
using TeamServer.Utils;

namespace TeamServer.Client.SDK
{
	public class TSAccessControl
	{
		#region Private Fields
		DBConnection conn;
		IItemAdapter remoteItemAdapter;
		IFolderAdapter localFolderAdapter;
		IFolderAdapter remoteFolderAdapter;
		#endregion


		#region Private Properties
		private DBConnection Connection
		{
			get
			{
				if(conn == null)
					conn = DBConnection.GetConnection();
				return conn;
			}
		}

		IItemAdapter RemoteItemAdapter
		{
			get
			{
				// The adapter is cached once created; if the factory result is not an
				// IItemAdapter, the field stays null and the next access asks the factory again.
				if(remoteItemAdapter == null)
					remoteItemAdapter = ClassFactory.GetRemoteDataAdapter(Class.Item) as IItemAdapter;
				return remoteItemAdapter;
			}
		}

		IFolderAdapter RemoteFolderAdapter
		{
			get
			{
				if(remoteFolderAdapter == null)
					remoteFolderAdapter = ClassFactory.GetRemoteDataAdapter(Class.Folder) as IFolderAdapter;
				return remoteFolderAdapter;
			}
		}
		#endregion

		#region Constructors / Destructor
		internal TSAccessControl()
		{
		}
		#endregion

		#region Set permissions
		/// <summary>
		/// Sets only the allow mask; the four-argument overloads also pass a deny mask.
		/// </summary>
		public void SetPermissions(int userID, int folderID, TSPermissions permissions)
		{
			RemoteItemAdapter.SetPermissions(userID, folderID, permissions);
		}

		public void SetPermissions(int userID, int folderID, TSPermissions allowPermissions, TSPermissions denyPermissions)
		{
			RemoteItemAdapter.SetPermissions(userID, folderID, allowPermissions, denyPermissions);
		}

		public void SetPermissions(TSUser user, TSFolder folder, TSPermissions permissions)
		{
			// These checks run before any remote call, so a null user or folder never reaches the
			// adapter.
			if(user == null)
				throw new Exception("Cannot set the permissions because user is not defined.");
			
			if(folder == null)
				throw new Exception("Cannot set the permissions because folder is not defined.");

			SetPermissions(user.ID, folder.ID, permissions);
		}

		public void SetPermissions(TSUser user, TSFolder folder, TSPermissions permissions, TSPermissions denyPermissions)
		{
			if(user == null)
				throw new Exception("Cannot set the permissions because user is not defined.");
			
			if(folder == null)
				throw new Exception("Cannot set the permissions because folder is not defined.");

			SetPermissions(user.ID, folder.ID, permissions, denyPermissions);
		}
		
		/// <summary>
		/// Group IDs go through the same adapter call as user IDs.
		/// </summary>
		public void SetPermissions(TSUserGroup userGroup, TSFolder folder, TSPermissions permissions)
		{
			RemoteItemAdapter.SetPermissions(userGroup.ID, folder.ID, permissions);
		}

		public void SetPermissions(TSUserGroup userGroup, TSFolder folder, TSPermissions permissions, TSPermissions denyPermissions)
		{
			RemoteItemAdapter.SetPermissions(userGroup.ID, folder.ID, permissions, denyPermissions);
		}
		#endregion

		#region Get permissions
		public TSPermissions Get(TSUser user, TSFolder folder)
		{
			return (TSPermissions)RemoteItemAdapter.GetPermissions(user.ID, folder.ID);
		}

		public TSPermissions GetPermissions(TSUserGroup userGroup, TSFolder folder)
		{
			return (TSPermissions)RemoteItemAdapter.GetPermissions(userGroup.ID, folder.ID);
		}


		/// <summary>
		/// Access and Deny return the stored masks; Effective asks the adapter for the mask it
		/// computes for that user and folder.
		/// </summary>
		public TSPermissions GetPermissions(int userID, int folderID, PermissionType type)
		{
			switch(type)
			{
				case PermissionType.Access:
					return (TSPermissions)RemoteItemAdapter.GetPermissions(userID, folderID);
				case PermissionType.Deny:
					return (TSPermissions)RemoteItemAdapter.GetDenyPermissions(userID, folderID);
				case PermissionType.Effective:
					return (TSPermissions)RemoteItemAdapter.GetEffectivePermissions(userID, folderID);
			}
			// Any other PermissionType value falls through to an empty mask.
			return 0;
		}


		public PermissionOwners GetPermissionOwners(TSFolder folder)
		{
			string userIDName = "UserID";
			string accessMaskName = "AccessMask";
			string accessMaskDenyName = "DenyAccessMask";
			string userClassIDName = "ClassID";

			// A null table means there is no owner data, so the caller gets null rather than an
			// empty PermissionOwners.
			DataTable table = RemoteItemAdapter.GetPermissionOwners(folder.ID);

			if(table == null)
				return null;

			TSAccount account = TSSession.CurrentSession.Administration;

			TSUsersList users = TSSession.CurrentSession.Administration.Users;

			PermissionOwners owners = new PermissionOwners();
			// The table is kept so that OwnerInfo can later build details for users that are not
			// in the session list.
			owners.usersInfo = table;

			// Group rows and user rows are told apart by ClassID; a group that GetUserGroup_ByID
			// cannot resolve is skipped, along with its masks.
			DataRow[] rows = table.Select(userClassIDName + " = " + (int)Class.UserGroup);

			int needUserToSearch;
			
			for(int i = 0; i < rows.Length; i++)
			{
				TSUserGroup group = account.GetUserGroup_ByID(Functions.GetNotNullInt(rows[i][userIDName]), true);
				if(group != null)
				{
					owners.userGroups.Add(group);
					owners.userGroupsAccessMasks.Add((TSPermissions)rows[i][accessMaskName]);
					owners.userGroupsDenyMasks.Add((TSPermissions)rows[i][accessMaskDenyName]);
				}
			}

			rows = table.Select(userClassIDName + " = " + (int)Class.User);

			for(int i = 0; i < rows.Length; i++)
			{
				// IndexOf returns -1 for an ID of 0 or an ID not in the session's user list; such
				// a row becomes an external user built from the same table by OwnerInfo.
				needUserToSearch = users.IndexOf(Functions.GetNotNullInt(rows[i][userIDName]));
				if(needUserToSearch >= 0)
				{
					owners.users.Add(users[needUserToSearch]);
					owners.usersAccessMasks.Add((TSPermissions)rows[i][accessMaskName]);
					owners.usersDenyMasks.Add((TSPermissions)rows[i][accessMaskDenyName]);
				}
				else
				{
					owners.externalUsers.Add(owners.OwnerInfo(Functions.GetNotNullInt(rows[i][userIDName])));
				}
			}

			return owners;
		}
		#endregion

		#region Shared Folders
		/// <summary>
		/// The lookup is by e-mail, so userID is passed as 0.
		/// </summary>
		public TSFolder[] GetSharedFolders(int folderID, string userEmail)
		{
			DataTable folders = RemoteFolderAdapter.GetSharedFolders(folderID, 0, userEmail);
			return loadSharedFolders(folders);
		}

		public TSFolder[] GetSharedFolders(int folderID, int userID)
		{
			// The lookup is by user ID, so the e-mail is passed as an empty string.
			DataTable folders = RemoteFolderAdapter.GetSharedFolders(folderID, userID, "");
			return loadSharedFolders(folders);
		}
		
		private TSFolder[] loadSharedFolders(DataTable table)
		{
			// A null table gives an empty array, never null.
			if(table == null)
				return new TSFolder[]{};
			TSFolder[] list = new TSFolder[table.Rows.Count];
			int index = 0;
			foreach(DataRow row in table.Rows)
			{
				// Each row becomes a TSFolder created from its ItemID, with the row's access,
				// allow and deny masks copied onto it.
				list[index] = TSFolder.CreateFolder(new object[]{ Convert.ToInt32(row["ItemID"]) });
				list[index].AccessPermissions = (TSPermissions)Convert.ToInt32(row["AccessMask"]);
				list[index].AllowPermissions = (TSPermissions)Convert.ToInt32(row["AllowPermission"]);
				list[index].DenyPermissions = (TSPermissions)Convert.ToInt32(row["DenyPermission"]);
				index++;
			}
			return list;
		}

		public TSFolder[] GetApplicationSharedFolders(int userID)
		{
			DataTable folders = RemoteFolderAdapter.GetApplicationSharedFolders(userID);
			// The whole table goes to CreateFolders in one call instead of row by row.
			TSFolder[] list = TSFolder.CreateFolders(new object[] { folders });
			return list;
		}

		public DataTable GetApplicationSharedFoldersTable(int userID)
		{
			return RemoteFolderAdapter.GetApplicationSharedFolders(userID);
		}

		public List<TSFolderHeader> GetSharedFolders(int userID)
		{
			DataTable folders = RemoteFolderAdapter.GetApplicationSharedFolders(userID);
			List<TSFolderHeader> list = new List<TSFolderHeader>();
			// A null table gives an empty list; each row becomes a lightweight header, not a
			// loaded folder.
			if(folders != null)
			{
				foreach(DataRow row in folders.Rows)
				{
					TSFolderHeader fld = new TSFolderHeader(row);
					list.Add(fld);
				}
			}
			return list;
		}
		#endregion
	}
}
