// Stand-in for the TeamServer server (not part of this code): the remote adapters that are the 025
// adapters themselves, running on the server's database. The clients create them as remoting proxies
// (Classes.config remoteAdapter, or new RemoteXxxAdapter()); the server stand-in serves them.
using System;
using System.Data;
using TeamServer.Configuration;
using TeamServer.Data;
using TeamServer.DataAdapters;
using TeamServer.Interfaces;

namespace TeamServer.RemoteDataAdapters
{
	/// <summary>
	/// The server sets and reads the permissions of any user (the administrator's AccessControl), where
	/// the client-side PermissionAdapter lets a user change and read only their own.
	/// </summary>
	public class RemoteItemAdapter : ItemAdapter, IItemAdapter
	{
		public override DataSet CreateItem(DataSet ds)
		{
			return ServerSql.RecordNew(Connection, base.CreateItem(ds));
		}

		public new void SetPermissions(int userID, int itemID, TSPermissions accessMask)
		{
			PermissionAdapter.SetPermissions(userID, itemID, accessMask, 0, true);
		}

		public new void SetPermissions(int userID, int itemID, TSPermissions accessMask, TSPermissions denyMask)
		{
			PermissionAdapter.SetPermissions(userID, itemID, accessMask, denyMask, true);
		}

		public new int GetPermissions(int userID, int itemID)
		{
			return PermissionAdapter.GetFullPermissions(userID, itemID)[(int)TeamServer.Data.PermissionAdapter.FullPermissionsIndices.Access];
		}

		/// <summary>
		/// Every user and group with rights on the item (the client-side PermissionAdapter gives only the
		/// current user's row), with their masks as ints, and each one's data as ItemAdapter adds it.
		/// </summary>
		public new DataTable GetPermissionOwners(int itemID)
		{
			DataTable owners = new DataTable("Owners");
			foreach (string column in new[] { "ClassID", "AccessMask", "DenyAccessMask", "UserID" })
				owners.Columns.Add(column, typeof(int));
			DBCommand command = ServerSql.Command(Connection, "SELECT I.ClassID, A.AccessMask, A.DenyAccessMask, A.UserID FROM tsACL A, tsItems I" +
				" WHERE A.ItemID = ? AND I.ItemID = A.UserID AND A.AccessMask <> 0 AND A.AccessMask <> ?", itemID, (int)TSPermissions.Ownership);
			try { new DbDataAdapterHelper().FillDataTable(owners, command, Connection); }
			finally { command.Dispose(); }

			DataTable data = new DataTable("Data");
			data.Columns.Add("UserID", typeof(int));
			foreach (DataRow row in owners.Rows)
				data.Merge((int)row["ClassID"] == (int)Class.UserGroup ? GetGroupData((int)row["UserID"], data) : GetUserData((int)row["UserID"], data));
			owners.PrimaryKey = new DataColumn[] { owners.Columns["UserID"] };
			owners.Merge(data, false, MissingSchemaAction.AddWithKey);
			return owners;
		}
	}

	public partial class RemoteFolderAdapter : FolderAdapter
	{
		/// <summary>A first start (Init) takes the Private Folder's folders as the user's own: his own only,
		/// as his synchronization of it does (RemoteSynchronizationAdapter.OwnFoldersOnly).</summary>
		public new DataSet GetFoldersRecursive(int parentID)
		{
			DataSet folders = base.GetFoldersRecursive(parentID);
			for (int i = folders.Tables.Count - 1; i >= 0; i--)
				if (folders.Tables[i].Columns.Contains("ItemID"))
					RemoteSynchronizationAdapter.OwnFoldersOnly(Connection, parentID, folders.Tables[i]);
			return folders;
		}

		public override DataSet CreateItem(DataSet ds)
		{
			return ServerSql.RecordNew(Connection, base.CreateItem(ds));
		}

		/// <summary>A folder comes with the caller's rights on it (AccessMask), as the server's reads of items
		/// joined with his permissions give them (025's permission-checked read gives them itself); the
		/// Synchronizer keeps them for a folder it brings down (026 TransferItem).</summary>
		public override DataSet GetWholeItem(int itemID, int classID)
		{
			DataSet folder = base.GetWholeItem(itemID, classID);
			DataColumn accessMask = new DataColumn("AccessMask", typeof(int));
			accessMask.DefaultValue = GetEffectivePermissions(Connection.CurrentUserID, itemID);
			if (!folder.Tables["tsItems"].Columns.Contains(accessMask.ColumnName))
				folder.Tables["tsItems"].Columns.Add(accessMask);
			return folder;
		}

		/// <summary>A name in the Private Folder is looked for among the caller's own folders there, as in the
		/// private folder a server keeps for each user (GetPrivateFolderID): another user's folder of that name
		/// is not his, and his upload of a new one (ItemAdapter.Update) is no change of it.</summary>
		public override int Exists(int parentID, string name, int classID)
		{
			if (parentID != base.Exists((int)DefaultIDs.RootFolder, "Private Folder", (int)Class.Folder))
				return base.Exists(parentID, name, classID);
			return Convert.ToInt32(ServerSql.Scalar(Connection, "SELECT ItemID FROM tsItems WHERE ParentID = ? AND Name = ? AND ClassID = ? AND OwnerID = ?",
				parentID, name, classID, Connection.CurrentUserID));
		}
	}

	public class RemoteOlMailAdapter : OlMailAdapter
	{
		public override DataSet CreateItem(DataSet ds)
		{
			return ServerSql.RecordNew(Connection, base.CreateItem(ds));
		}
	}

	public class RemoteOlCalendarAdapter : OlCalendarAdapter
	{
		public override DataSet CreateItem(DataSet ds)
		{
			return ServerSql.RecordNew(Connection, base.CreateItem(ds));
		}
	}

	public class RemoteOlContactAdapter : OlContactAdapter
	{
		public override DataSet CreateItem(DataSet ds)
		{
			return ServerSql.RecordNew(Connection, base.CreateItem(ds));
		}
	}

	public class RemoteOlMeetingAdapter : OlMeetingAdapter
	{
		public override DataSet CreateItem(DataSet ds)
		{
			return ServerSql.RecordNew(Connection, base.CreateItem(ds));
		}
	}

	public class RemoteOlTaskAdapter : OlTaskAdapter
	{
		public override DataSet CreateItem(DataSet ds)
		{
			return ServerSql.RecordNew(Connection, base.CreateItem(ds));
		}
	}

	public class RemoteFileAdapter : FileAdapter { }

	public class RemoteUserGroupAdapter : UserGroupAdapter { }

	public class RemotePersonAdapter : PersonAdapter { }

	public class RemoteClassBuilderAdapter : ClassBuilderAdapter { }

	public class RemoteDictionaryAdapter : DictionaryAdapter { }

	public class RemoteDictionaryBuilderAdapter : DictionaryBuilderAdapter { }

	public class RemoteImportExportAdapter : ImportExportAdapter { }

	public class RemoteSynchronizationAdapter : SynchronizationAdapter, ISynchronizationAdapter
	{
		/// <summary>
		/// The folders other users share with the caller, which his Synchronizer brings down under Shared
		/// Folders: folders of the Private Folder he does not own with a tsACL row of his own (ShareFolder's),
		/// and its rights (AccessMask); 025's GetShared lists a client's own Shared Folders.
		/// </summary>
		public new DataTable GetShared()
		{
			DataTable shared = new DataTable("Folders");
			shared.Columns.Add("AccessMask", typeof(int));
			DBCommand command = ServerSql.Command(Connection, "SELECT I.Name, I.ItemID, I.ParentID, I.OwnerID, I.DateModified, F.DateCreated, F.SynchOn, A.AccessMask" +
				" FROM tsItems I, tsFolders F, tsACL A, tsTree T, tsItems P WHERE F.ItemID = I.ItemID AND A.ItemID = I.ItemID AND A.UserID = ? AND A.AccessMask <> 0" +
				" AND I.OwnerID <> A.UserID AND I.Deleted = 0 AND T.ItemID = I.ItemID AND T.AncestorID = P.ItemID AND I.ItemID <> P.ItemID AND P.ParentID = ? AND P.Name = ?",
				Connection.CurrentUserID, (int)DefaultIDs.RootFolder, "Private Folder");
			try { new DbDataAdapterHelper().FillDataTable(shared, command, Connection); }
			finally { command.Dispose(); }
			return shared;
		}

		/// <summary>
		/// This server keeps every user's own folders in its one Private Folder, where each user has his
		/// own on a server: a user's synchronization of it takes his own folders; another's there that he
		/// has rights on is shared with him (GetShared).
		/// </summary>
		public override DataTable GetFoldersSynchData(int folderID, bool recursively)
		{
			return OwnFoldersOnly(Connection, folderID, base.GetFoldersSynchData(folderID, recursively));
		}

		public override DataTable GetFolderChanges(int folderID, bool foldersOnly, DateTime since)
		{
			return OwnFoldersOnly(Connection, folderID, base.GetFolderChanges(folderID, foldersOnly, since));
		}

		internal static DataTable OwnFoldersOnly(DBConnection Connection, int folderID, DataTable rows)
		{
			if (folderID == Convert.ToInt32(ServerSql.Scalar(Connection, "SELECT ItemID FROM tsItems WHERE ParentID = ? AND Name = ?", (int)DefaultIDs.RootFolder, "Private Folder")))
				foreach (DataRow row in rows.Select())
					if (Convert.ToInt32(ServerSql.Scalar(Connection, "SELECT OwnerID FROM tsItems WHERE ItemID = ?", Convert.ToInt32(row["ItemID"]))) != Connection.CurrentUserID)
						rows.Rows.Remove(row);
			return rows;
		}
	}

	/// <summary>ClassFactory's remote adapter of the classes made with the class builder.</summary>
	public class RemoteGenericExtensionAdapter : GenericExtensionAdapter { }

	/// <summary>
	/// Companies: items whose phones, addresses and e-mail addresses are kept like a person's.
	/// </summary>
	public class RemoteCompanyAdapter : ItemAdapter, ICompanyAdapter
	{
		public DataTable LoadPhones(int companyID)
		{
			return new ItemInfoAdapter().FillPhones(companyID);
		}

		public DataTable LoadAddresses(int companyID)
		{
			return new ItemInfoAdapter().FillAddresses(companyID);
		}

		public DataTable LoadEMails(int companyID)
		{
			return new ItemInfoAdapter().FillEMails(companyID);
		}

		/// <summary>Records the company as the account's (a tsReferences row of type Company).</summary>
		public void RelateToAccount(int companyID, int accountID)
		{
			ServerSql.Execute(Connection, "DELETE FROM tsReferences WHERE ItemID = ? AND ReferenceType = ?", accountID, (int)Class.Company);
			ServerSql.Execute(Connection, "INSERT INTO tsReferences (ItemID, ReferenceID, ReferenceType) VALUES (?, ?, ?)",
				accountID, companyID, (int)Class.Company);
		}
	}
}
