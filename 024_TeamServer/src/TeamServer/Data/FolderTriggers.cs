/*
 * Finds and creates folder items of class 3 on top of the container trigger base. It looks up an
 * account's application folder, named by a GUID, and can create it together with a child folder
 * named Public. Each creation writes a tsItems row, then a tsFolders row with the same new ID,
 * then adds the item to the tree under its parent. Lookups and inserts go through a new
 * ItemTriggers built on this instance's connection.
 */
using System;
using System.Data;
using System.Collections;

using TeamServer.Configuration;
using TeamServer.Utils;
using TeamServer.Logger;
using TeamServer.Data;

namespace TeamServer.Data
{
	public class FolderTriggers:ContainerTriggers
	{
		public const string PUBLIC_FOLDER_NAME = "Public";
		
		public FolderTriggers(string tableName):base(3, tableName){}

		public FolderTriggers(DBConnection conn, string tableName):base(conn, 3, tableName){}
		
		public override void BeforeDelete(DataSet ds)
		{
			base.BeforeDelete (ds);
		}

		public override void OnInsert(DataRow row)
		{
			base.OnInsert(row);
		}

		/// <summary>
		/// Returns 0 for account 1. Returns 0 when no match exists and either needCreate is false
		/// or the GUID is empty. Otherwise it returns the found or newly created folder ID; for
		/// example, needCreate true, no match and a non-empty GUID leads to
		/// CreateApplicationFolder.
		/// </summary>
		public int GetAppFolderID(bool needCreate, int accountID, Guid appFolderGuid)
		{
			int currentUserAccountID = Connection.CurrentUserID;
			if (accountID == 1) return 0;

			int ret = Exists(accountID, appFolderGuid.ToString(), 3);
			
			if (ret == 0)
			{
				if (needCreate)
				{
					if (appFolderGuid.CompareTo(Guid.Empty) == 0)
					{
						return 0;
					}
					ret = CreateApplicationFolder(accountID, appFolderGuid);
				}
			}

			return ret;
		}

		/// <summary>
		/// Both arguments are unused: the search is always under parent 1 for the name "Public
		/// Folders".
		/// </summary>
		public int GetPublicFolderID(int accountID, Guid appFolderGuid)
		{			
			return Exists(1, "Public Folders", 3);			
		}

		/// <summary>
		/// Takes the new ID from a separate short-lived connection, while the inserts run on this
		/// instance's connection. Returns the application folder's ID, not the Public subfolder's.
		/// </summary>
		public int CreateApplicationFolder(int accountID, Guid applicationGuid)
		{
			Hashtable h = new Hashtable();
			int itemID=0;
			using (DBConnection conn = DBConnection.CreateConnection())
			{
				// Asks for one ID, so element 0 is the only one.
				itemID = conn.GetNewID("tsItems", null, null, 1)[0];
			}
			h.Add("ItemID", itemID);
			h.Add("Revision", 1);
			h.Add("Name", Convert.ToString(applicationGuid));
			h.Add("LockedBy", 0);
			h.Add("ClassID", 3);
			h.Add("OwnerID", Connection.CurrentUserID);
			h.Add("ParentID", accountID);
			h.Add("Published", true);
			h.Add("Deleted", false);
			h.Add("Indelible", 1);
			h.Add("DateModified", DateTime.Now);
			InsertManually("tsItems", h);
			
			h.Clear();
			h.Add("ItemID", itemID);
			h.Add("Revision", 1);
			h.Add("Builtin", 1);
			h.Add("DateCreated", DateTime.Now);
			InsertManually("tsFolders", h);			
			h.Clear();
			
			TreeAdapter.AddItem(itemID, accountID);

			int rootApplicationFolderID = itemID;
			UserGroupTriggers.GetGroupByType(accountID, UserGroupType.PERSONAL_READ);
			// The returned ID of the Public subfolder is discarded.
			itemID = CreateApplicationPublicFolder(accountID, rootApplicationFolderID);
				
			return rootApplicationFolderID;
		}
		
		
		/// <summary>
		/// Builds the same two rows as CreateApplicationFolder, but named PUBLIC_FOLDER_NAME and
		/// parented to appFolderID.
		/// </summary>
		public int CreateApplicationPublicFolder(int accountID, int appFolderID)
		{
			Hashtable h = new Hashtable(); 
			int itemID=0;
			using (DBConnection conn = DBConnection.CreateConnection())
			{
				itemID = conn.GetNewID("tsItems", null, null, 1)[0];
			}
			h.Add("ItemID", itemID);
			h.Add("Revision", 1);
			h.Add("Name", PUBLIC_FOLDER_NAME);
			h.Add("LockedBy", 0);
			h.Add("ClassID", 3);
			h.Add("OwnerID", Connection.CurrentUserID);
			h.Add("ParentID", appFolderID);
			h.Add("Published", true);
			h.Add("Deleted", false);
			h.Add("Indelible", 1);
			h.Add("DateModified", DateTime.Now);
			InsertManually("tsItems", h);
			
			h.Clear();
			h.Add("ItemID", itemID);
			h.Add("Revision", 1);
			h.Add("Builtin", 1);
			h.Add("DateCreated", DateTime.Now);
			InsertManually("tsFolders", h);
			h.Clear();
			
			TreeAdapter.AddItem(itemID, appFolderID);
			
			UserGroupTriggers.GetGroupByType(accountID, UserGroupType.PERSONAL_READ);
			UserGroupTriggers.GetGroupByType(accountID, UserGroupType.PERSONAL_MODIFY);

			return itemID;
		}
		
		public int Exists(int parentID, string name, int classID)
		{
			return new ItemTriggers(Connection).Exists(parentID, name, classID);
		}
		
		internal void InsertManually(string tableName, Hashtable values)
		{
			new ItemTriggers(Connection).InsertManually(tableName, values);
		}
	}
}
