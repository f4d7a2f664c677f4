// Stand-in for the TeamServer server (not part of this code): the remote folder adapter's (025's
// FolderAdapter on the server's database, RemoteAdapters.cs) sharing calls the OutShare programs make through
// IOshFolderAdapter; a share is the user's (or group's) tsACL row on the folder.
using System;
using System.Data;
using OutShare.OlItems.Common;
using TeamServer.Configuration;
using TeamServer.DataAdapters;
using TeamServer.Interfaces;

namespace TeamServer.RemoteDataAdapters
{
	public partial class RemoteFolderAdapter : IOshFolderAdapter, IFolderAdapter
	{
		public DataTable GetUsersByEmail(string email)
		{
			DataTable users = ServerSql.Table(Connection, "Users", "SELECT DISTINCT U.ItemID FROM tsUsers U, tsMailAddresses M" +
				" WHERE M.ItemID = U.PersonID AND M.EAddress = ?", email);
			users.Columns.Add("Domain", typeof(string));
			users.Columns.Add("FullName", typeof(string));
			UserAdapter userAdapter = new UserAdapter(Connection);
			foreach (DataRow user in users.Rows)
			{
				user["Domain"] = userAdapter.GetUserDomainName(Convert.ToInt32(user["ItemID"]));
				user["FullName"] = userAdapter.GetUserFullName(Convert.ToInt32(user["ItemID"]));
			}
			users.AcceptChanges();
			return users;
		}

		/// <summary>
		/// The folders shared with a user: those he has his own tsACL entry on, with its rights
		/// (the console's user details, 030 TSAccessControl.GetSharedFolders).
		/// </summary>
		public new DataTable GetApplicationSharedFolders(int userID)
		{
			return ServerSql.Table(Connection, "Folders", "SELECT I.ItemID, I.ParentID, I.Name, I.OwnerID, I.DateModified, I.DateCreated," +
				" L.AccessMask, L.AccessMask AS AllowPermission, L.DenyAccessMask AS DenyPermission FROM tsItems I, tsACL L" +
				" WHERE L.ItemID = I.ItemID AND L.UserID = ? AND I.ClassID = ? AND I.Deleted = 0", userID, (int)Class.Folder);
		}

		/// <summary>The folder's owner, or who may set its permissions, may share it.</summary>
		private int CheckMayShare(int folderID)
		{
			int owner = Convert.ToInt32(ServerSql.Scalar(Connection, "SELECT OwnerID FROM tsItems WHERE ItemID = ?", folderID));
			int current = Connection.CurrentUserID;
			if (owner != current && !TeamServer.Data.PermissionAdapter.HasPermissions((TSPermissions)GetEffectivePermissions(current, folderID), TSPermissions.SetPermissionsLocal))
				throw new PermissionException("You have no permission to share the folder " + folderID);
			return owner;
		}

		public void ShareFolder(int userID, int folderID, int permissions)
		{
			CheckMayShare(folderID);
			if (permissions == (int)TSPermissions.None)
				ServerSql.Execute(Connection, "DELETE FROM tsACL WHERE ItemID = ? AND UserID = ?", folderID, userID);
			else
				PermissionAdapter.SetPermissions(userID, folderID, (TSPermissions)permissions, TSPermissions.None, false);
		}

		public void ShareFolder(string userName, int folderID, int permissions)
		{
			CheckMayShare(folderID);
			int separator = userName.IndexOf('\\');
			string domain = separator < 0 ? null : userName.Substring(0, separator);
			string email = userName.Substring(separator + 1);
			DataRow[] users = GetUsersByEmail(email).Select();
			bool shared = false;
			foreach (DataRow user in users)
			{
				if (domain != null && string.Compare(Convert.ToString(user["Domain"]), domain, StringComparison.OrdinalIgnoreCase) != 0)
					continue;
				ShareFolder(Convert.ToInt32(user["ItemID"]), folderID, permissions);
				shared = true;
			}
			if (shared)
				return;
			object tempUserID = ServerSql.Scalar(Connection, "SELECT T.ItemID FROM tsTempUsers T, tsItems I WHERE I.ItemID = T.ItemID AND I.Name = ?", email);
			ShareFolder(tempUserID == null ? new RemoteUserAdapter().CreateTemporaryUser(email) : Convert.ToInt32(tempUserID), folderID, permissions);
		}

		public void StopSharing(int folderID)
		{
			ServerSql.Execute(Connection, "DELETE FROM tsACL WHERE ItemID = ? AND UserID <> ?", folderID, CheckMayShare(folderID));
		}

		/// <summary>Each folder under the folder gets the folder's shares in place of its own (its owner's row stays).</summary>
		public void SetSameSharing(int folderID)
		{
			int owner = CheckMayShare(folderID);
			const string Subfolders = "SELECT T.ItemID FROM tsTree T, tsItems I WHERE T.AncestorID = ? AND T.ItemID <> T.AncestorID AND I.ItemID = T.ItemID AND I.ClassID = ?";
			ServerSql.Execute(Connection, "DELETE FROM tsACL WHERE ItemID IN (" + Subfolders + ") AND UserID <> (SELECT OwnerID FROM tsItems WHERE ItemID = tsACL.ItemID)",
				folderID, (int)Class.Folder);
			ServerSql.Execute(Connection, "INSERT INTO tsACL (ItemID, UserID, AccessMask, EffectiveAccessMask, DenyAccessMask, AccountID)" +
				" SELECT I.ItemID, A.UserID, A.AccessMask, A.EffectiveAccessMask, A.DenyAccessMask, A.AccountID FROM tsTree T, tsItems I, tsACL A" +
				" WHERE T.AncestorID = ? AND T.ItemID <> T.AncestorID AND I.ItemID = T.ItemID AND I.ClassID = ? AND A.ItemID = T.AncestorID" +
				" AND A.UserID <> ? AND A.UserID <> I.OwnerID", folderID, (int)Class.Folder, owner);
		}
	}
}
