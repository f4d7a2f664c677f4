/*
 * Serves a remote client's synchronization with the server database. It answers change queries:
 * new, updated, deleted and stop-synchronized items since a given time, per-folder change
 * summaries and the user's ACLs. It also removes stop-synchronized items and folders with all
 * their rows, renumbers client-side IDs, and writes submitted item changes back. All work goes
 * through one lazily created DBConnection, which the helper adapters are re-pointed at on every
 * access. Most ID queries return an int array whose first two slots hold the current clock ticks,
 * built by GetIDArray. Several multi-statement writes open the connection, start a ReadUncommitted
 * transaction and commit or roll back themselves, while the deletion helpers serialize on
 * DBConnection.LockObject.
 */
using System;
using System.Data.Common;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;

using TeamServer.Configuration;
using TeamServer.Logger;
using TeamServer.Classes;
using TeamServer.Interfaces;
using TeamServer.Classes.Factory;
using TeamServer.Data;

namespace TeamServer.DataAdapters
{
	/// <summary>
	///     This class provides item synchronization service between client and server.
	/// </summary>
	public class SynchronizationAdapter : MarshalByRefObject, ISynchronizationAdapter, IDisposable
	{
		/// <summary>
		/// Backing field for Connection; it is set by the second constructor or created on the
		/// first read of Connection, and Dispose drops it.
		/// </summary>
		private DBConnection conn;
		/// <summary>
		/// The first read while no connection is held fetches one from DBConnection.GetConnection.
		/// Every query here goes through this property, so assigning it redirects all later work,
		/// including the helper adapters below.
		/// </summary>
		public DBConnection Connection
		{
			get{ if(conn == null) 
				     conn = DBConnection.GetConnection(); 
				return conn; 
			} set {conn = value;}
		}
		private DbDataAdapterHelper dataAdapterHelper;
		/// <summary>
		/// Created once on first use and then kept; it fills DataTables from commands on the
		/// current Connection.
		/// </summary>
		protected DbDataAdapterHelper DataAdapterHelper
		{
			get	{
				if(dataAdapterHelper == null)
					dataAdapterHelper = new DbDataAdapterHelper();

				return dataAdapterHelper;
			}
		}
		private PermissionAdapter permissionAdapter;
		/// <summary>
		/// Created on first use, but its Connection is reassigned on every read. It therefore
		/// always follows this adapter's current Connection, even after the setter has replaced it.
		/// </summary>
		protected PermissionAdapter PermissionAdapter
		{
  		    get	
  		    {
				if(permissionAdapter == null)
					permissionAdapter = new PermissionAdapter();
				
				permissionAdapter.Connection = Connection;
				return permissionAdapter;
  		    }
		}
		private UserAdapter userAdapter;
		/// <summary>
		/// Same pattern as PermissionAdapter: a single instance, re-pointed at the current
		/// Connection each time it is read.
		/// </summary>
		protected UserAdapter UserAdapter
		{
			get	{
				if(userAdapter == null)
					userAdapter = new UserAdapter();

				userAdapter.Connection = Connection;
				return userAdapter;
			}
		}
		/// <summary>
		/// Assigned as CommandTimeout to most queries and deletes in this class; it is protected,
		/// so subclasses can change it.
		/// </summary>
		protected int longRunningCommandTimeout = 360;

		/// <summary>
		/// Column name used to read and write item IDs in result tables, such as the DeletedItems
		/// table and the row lookups in the deletion and merge code.
		/// </summary>
		public const string Col_ItemID = "ItemID";
		public const string Col_ItemState = "ItemState";

		private const string sql_getUpdatedFoldersInFolder = "SELECT DISTINCT F.ItemID FROM tsItems I, tsUpdatedItems U, tsUpdatedFields F \r\n\t             WHERE I.ItemID = U.ItemID AND U.Status = ? AND I.ItemID = F.ItemID \r\n\t\t\t\t AND F.DateModified > ? AND I.ParentID = ? AND I.ClassID = 3";
		/// <summary>
		/// Returns ItemID and ParentID pairs from tsUpdatedItems filtered by status and creation
		/// time. GetDeletedItemsSince(DateTime) runs it with the DELETED status and
		/// GetStopSynchFoldersSince(DateTime) with STOPSYNCH, and each appends its own ORDER BY.
		/// </summary>
		private const string sql_getDeleted = "SELECT I.ItemID, I.ParentID FROM tsUpdatedItems I WHERE I.Status = ? AND I.DateCreated > ? ";
		private const string sql_getDeletedFromParent = "SELECT DISTINCT U.ItemID, U.ParentID \r\n\t\t\t\t\tfrom tsUpdatedItems U inner join tsTree T \r\n\t\t\t\t\ton (T.ItemID = U.ParentID and T.AncestorID = ?)\r\n\t\t\t\t\t\t\t\t  WHERE  U.Status = ? AND DateCreated > ?";

		/// <summary>
		/// Selects item IDs that have tsUpdatedFields rows modified after the given time and a
		/// tsUpdatedItems row with the given status. GetUpdatedItemsSince(DateTime) and
		/// IsItemChanged both use it.
		/// </summary>
		private string sql_getUpdated = "SELECT DISTINCT F.ItemID FROM tsUpdatedItems U, tsUpdatedFields F \r\n\t                 WHERE U.Status = ? AND U.ItemID = F.ItemID AND F.DateModified > ?";
		/// <summary>
		/// Same as sql_getUpdated, but restricted to direct children of one parent; the markers
		/// bind in the order status, time, parent.
		/// </summary>
		private string sql_getUpdatedInFolder = "SELECT DISTINCT F.ItemID FROM tsItems I, tsUpdatedItems U, tsUpdatedFields F \r\n\t             WHERE I.ItemID = U.ItemID AND U.Status = ? AND I.ItemID = F.ItemID \r\n                 AND F.DateModified > ? AND I.ParentID = ?";
	
		//----------------------------------------------------------------------------------------
		/// <summary>
		/// Initializes a new instance of the SynchronizationAdapter.
		/// </summary>
		public SynchronizationAdapter()
		{
		}
		//----------------------------------------------------------------------------------------
		/// <summary>
		/// Initializes a new instance of the SynchronizationAdapter.
		/// <param name="conn">Connection</param>
		/// </summary>
		public SynchronizationAdapter(DBConnection conn)
		{
			// Keeps the caller's connection, so the Connection getter does not fetch one of its
			// own.
			this.conn = conn;
		}
		//----------------------------------------------------------------------------------------
		/// <summary>
		/// Releases resources.
		/// </summary>
		public void Dispose()
		{
			// The helper needs no disposal here, so only its reference is dropped.
			if(dataAdapterHelper != null)
				dataAdapterHelper = null;

			// The two helper adapters are disposed before their references are cleared; a later
			// read of their properties builds new ones.
			if(userAdapter != null)
			{
				userAdapter.Dispose();
				userAdapter = null;
			}
			
			if(permissionAdapter != null)
			{
				permissionAdapter.Dispose();
				permissionAdapter = null;
			}
			
			// The connection is only unreferenced: no Close or Dispose is called on it. A later
			// read of Connection fetches a connection from DBConnection.GetConnection again.
			if(conn != null)
			{
				conn = null;
			}
		}

		//----------------------------------------------------------------------------------------
		/// <summary>
		/// Gets new item IDs that were created after a certain date.
		/// </summary>
		/// <param name="parentID">Item's parent ID.</param>
		/// <param name="time">Creation Date and Time.</param>
		/// <returns></returns>
		public virtual int[] GetNewItemsSince(int parentID, DateTime time)
		{			
			// Returns direct children of parentID whose tsUpdatedItems row has the given status
			// and is newer than time, ordered below by creation date. The {0} slot widens the
			// status test.
			string sql = @" SELECT DISTINCT A.ItemID , UI.DateCreated FROM tsUpdatedItems UI, tsItems A 
							        WHERE A.ItemID = UI.ItemID  AND A.ParentID = ? 
                                    AND ((UI.Status = ? AND UI.DateCreated > ? ) {0})";

			// The OR sits inside the parenthesized status test. As a result, any item with a
			// negative ID under the parent is returned regardless of its status and creation date.
			sql = String.Format(sql, " OR (UI.ItemID < 0)");
			
			// GetNormalizedCommandText gets the parameter names in the order the ? markers appear,
			// so the AddParameter calls must follow that order: parent, status, time.
			DBCommand cmd = Connection.CreateDBCommand(Connection.GetNormalizedCommandText(sql, "@ParentID,@Status,@DateCreated"));
			
			cmd.AddParameter("@ParentID", parentID);
			cmd.AddParameter("@Status", (int)ItemActionsEnums.NEW);
			cmd.AddParameter("@DateCreated", time);
			int userId = Connection.CurrentUserID;
			// ORDER BY is appended only after the device and permission checks have been given the
			// command, so it ends up at the end of whatever text they leave.
			DeviceCheck(cmd, "UI");
			cmd.PermissionCheck(userId, cmd.CommandText, userId, TSPermissions.Read);
			
			cmd.CommandText += " ORDER BY UI.DateCreated ";
			cmd.CommandTimeout = longRunningCommandTimeout;
			
			// The result holds the clock ticks in its first two slots and the item IDs from index
			// 2 on.
			int[] res = GetIDArray(cmd);
			cmd.Dispose();
			cmd = null;
			return res;
		}

		//----------------------------------------------------------------------------------------
		/// <summary>
		/// Gets new folder IDs that were created after a certain date.
		/// </summary>
		/// <param name="parentID">Folder's parent ID.</param>
		/// <param name="time">Creation Date and Time.</param>
		/// <returns></returns>
		public int[] GetNewFoldersSince(int parentID, DateTime time)
		{	
			// Same as the item query but without the negative-ID clause, limited to children whose
			// ClassID equals TSClassID.Folder, and checked against View permission instead of
			// Read.
			string sql = @" SELECT DISTINCT A.ItemID , UI.DateCreated FROM tsUpdatedItems UI, tsItems A 
							         WHERE A.ItemID = UI.ItemID  AND A.ParentID = ? 
								     AND UI.Status = ? AND UI.DateCreated > ? 
								     AND A.ClassID = " + TSClassID.Folder;
			DBCommand cmd = Connection.CreateDBCommand(Connection.GetNormalizedCommandText(sql, "@ParentID,@Status,@DateCreated"));			

			cmd.AddParameter("@ParentID", parentID);
			cmd.AddParameter("@Status", (int)ItemActionsEnums.NEW);
			cmd.AddParameter("@DateCreated", time);
			DeviceCheck(cmd, "UI");		
			int userId = Connection.CurrentUserID;
			cmd.PermissionCheck(userId, cmd.CommandText, userId, TSPermissions.View);
			
			cmd.CommandText += " ORDER BY UI.DateCreated ";
			cmd.CommandTimeout = longRunningCommandTimeout;

			int[] res = GetIDArray(cmd);
			cmd.Dispose();
			cmd = null;
			return res;
		}

		//----------------------------------------------------------------------------------------
		/// <summary>
		/// Gets new item IDs that were created after a certain date.
		/// </summary>
		/// <param name="time">Creation Date and Time.</param>
		/// <returns></returns>
		public virtual int[] GetNewItemsSince(DateTime time)
		{
			// Unlike the parent-scoped overload, this returns new items anywhere in the store. It
			// appends no ORDER BY, so IDs come back in whatever order the database yields.
			string sql = @" SELECT DISTINCT UI.ItemID FROM tsUpdatedItems UI, tsItems A 
							      WHERE A.ItemID = UI.ItemID 
							      AND UI.Status = ? AND UI.DateCreated > ? ";
			DBCommand cmd = Connection.CreateDBCommand(Connection.GetNormalizedCommandText(sql, "@Status,@DateCreated"));
			
			cmd.AddParameter("@Status", (int)ItemActionsEnums.NEW);
			cmd.AddParameter("@DateCreated", time);
			DeviceCheck(cmd, "UI");	
			int userId = Connection.CurrentUserID;
			cmd.PermissionCheck(userId, cmd.CommandText, userId, TSPermissions.Read);
			
			cmd.CommandTimeout = longRunningCommandTimeout;

			int[] res = GetIDArray(cmd);
			cmd.Dispose();
			cmd = null;
			return res;
		}

		//----------------------------------------------------------------------------------------
		/// <summary>
		/// Gets all changes that ocurred after the specified time, for the given folder.
		/// </summary>
		/// <param name="folderID">Folder ID.</param>
		/// <param name="foldersOnly">Return only folders.</param>
		/// <param name="since">Changes after this Date and Time will be return.</param>
		/// <returns></returns>
		public virtual DataTable GetFolderChanges(int folderID, bool foldersOnly, DateTime since)
		{
			DBCommand cmd = null;
			int userId = Connection.CurrentUserID;
				
			// For each child of the folder, LastDateOfAnyChange takes the later of the newest
			// field change and the newest NEW record, and falls back to the item's DateModified
			// when both are null. For example, a field change at 10:05 and a NEW record at 10:00
			// give 10:05, while a NEW record at 10:00 alone gives 10:00. HAVING keeps items with a
			// qualifying change or NEW record, and negative-ID items that have no update row or
			// have a NEW status. "order by 3" sorts on LastDateOfAnyChange.
			string cmdText = @"select I.ItemID, I.ClassID,  iif(
		(max(F.DateModified) >= max(U_New.DateCreated)) or (max(F.DateModified) is not null and max(U_New.DateCreated) is null),
			max(F.DateModified),
 			iif(
				(max(F.DateModified) <  max(U_New.DateCreated)) or (max(F.DateModified) is null and max(U_New.DateCreated) is not null),
					max(U_New.DateCreated),
					max(I.DateModified)
				)
		) as LastDateOfAnyChange, max(U_New.DateCreated) as NewItemsCreatedDate,
            max(F.DateModified) as LastModifiedDate,
            max(U_Control.ItemID) as CheckOfUpdatedItems
            from (((tsItems I left join tsUpdatedItems U_Control on I.ItemID = U_Control.ItemID)
		            left join tsUpdatedItems U_New 
		            on (I.ItemID = U_New.ItemID and I.ParentID = U_New.ParentID and U_New.Status = " + ((int)ItemActionsEnums.NEW).ToString() + @" and U_New.DateCreated > ?
				            {0}
			            ))
			            left join tsUpdatedItems U_Mod 
			            on (I.ItemID = U_Mod.ItemID and I.ParentID = U_Mod.ParentID))
				            left join tsUpdatedFields F
				            on (I.ItemID = F.ItemID and F.DateModified > ?
						           {1}
					            ) {3}
        WHERE I.ParentID = @ParentID  {2} 
            group by I.ItemID, I.ClassID
            having (max(F.DateModified) is not null and (min(U_Mod.Status) = " + ((int)ItemActionsEnums.NEW).ToString() + " or max(U_Mod.Status) = " + ((int)ItemActionsEnums.NEW).ToString() + @"))
                or (max(U_New.DateCreated) is not null and (min(U_New.Status) = " + ((int)ItemActionsEnums.NEW).ToString() + " or max(U_New.Status) = " + ((int)ItemActionsEnums.NEW).ToString() + @"))  or (max(U_Control.ItemID) is null  and I.ItemID < 0  )
             or (I.ItemID < 0 and (min(U_Mod.Status) = " + ((int)ItemActionsEnums.NEW).ToString() + " or max(U_Mod.Status) = " + ((int)ItemActionsEnums.NEW).ToString() + 
			 " or min(U_New.Status) = " + ((int)ItemActionsEnums.NEW).ToString() + " or max(U_New.Status) = " + ((int)ItemActionsEnums.NEW).ToString() + @"))
            order by 3";


			// The command starts empty because its text is assembled below in three steps.
			cmd = Connection.CreateDBCommand("");
			
			// Format slots 0, 1 and 3 receive empty strings; slot 2 restricts rows to ClassID 3
			// when only folders are wanted.
			string sqlConditionOnClassID = foldersOnly ? " and I.ClassID = 3 " : "";

			cmdText = String.Format(cmdText, "", "", sqlConditionOnClassID, "");

			// Only the two ? markers become named parameters: first the U_New creation date, then
			// the field modification date. Both receive the same since value.
			cmdText = Connection.GetNormalizedCommandText(cmdText, "@DateCreated,@DateModified");
			
			// @ParentID is already a named token in the text, so the folder ID is substituted as
			// literal text rather than bound as a parameter.
			cmdText = cmdText.Replace("@ParentID", folderID.ToString());
			
			cmd.CommandText = cmdText;
			cmd.AddParameter("@DateCreated", since);
			cmd.AddParameter("@DateModified", since);
			
			cmd.CommandTimeout = longRunningCommandTimeout;

			DataTable dataTable = new DataTable();
			// The command is disposed even when the fill fails, and the exception still
			// propagates.
			try
			{
				DataAdapterHelper.FillDataTable(dataTable, cmd, Connection);
			}
			finally
			{
				cmd.Dispose();
				cmd = null;
			}
			return dataTable;
		}
		
		//----------------------------------------------------------------------------------------
		/// <summary>
		/// Gets the list of folders for which the specified folder is an ancestor of.
		/// </summary>
		/// <param name="folderID">Folder ID</param>
		/// <returns></returns>
		public virtual DataTable GetFoldersSynchData(int folderID)
		{
			// Delegates with recursively set to true.
			return GetFoldersSynchData(folderID, true);
		}

		/// <summary>
		/// Returns one row per folder in the tsTree subtree of folderID on which the current user
		/// has a tsACL row. Each row lists the folder's tree level, its tsFolders synchronization
		/// flags and dates, the user's AccessMask and several per-folder aggregates, ordered by
		/// tree level.
		/// </summary>
		public virtual DataTable GetFoldersSynchData(int folderID, bool recursively)
		{
			// The folder ID and the current user ID are concatenated into the text. Three
			// subqueries take the newest child tsUpdatedItems DateCreated per status value
			// (aliased LastDeleted, LastNew and LastStop). Others give the newest child field
			// change and counts of children whose ClassID is not 3, negative-ID children, and
			// child update rows with no creation date. TL joins each folder to its own tree row,
			// where AncestorID equals ItemID, to read its AncestorLevel.
			string commandText = String.Concat(
				"SELECT TL.AncestorLevel, Folder.ItemID, Folder.ParentID, Folder.Name, F.SynchOn,  A.AccessMask, (select max(UI.DateCreated)  from tsUpdatedItems  UI\r\n" +
				"\t\t\t\t\t\t\t        where \tFolder.ItemID = UI.ParentID and\tUI.Status = 1 {0}\r\n" +
				"\t\t\t\t\t\t\t        ) as LastDeleted,\r\n" +
				"\t        (select max(UI.DateCreated)  from tsUpdatedItems  UI\r\n" +
				"\t\t\t\t\t\t\t        where \tFolder.ItemID = UI.ParentID and\tUI.Status = 2 {0}\r\n" +
				"\t\t\t\t\t\t\t        ) as LastNew,\r\n" +
				"\t        (select max(UI.DateCreated)  from tsUpdatedItems  UI\r\n" +
				"\t\t\t\t\t\t\t        where \tFolder.ItemID = UI.ParentID and\tUI.Status = 16 {0}\r\n" +
				"\t\t\t\t\t\t\t        ) as LastStop,\r\n" +
				"\t        (select max(UI.DateModified) from tsUpdatedFields UI\r\n" +
				"\t\t\t\t        inner join tsItems Item  on UI.ItemID = Item.ItemID\r\n" +
				"\t\t\t\t\t\t\t        where\tFolder.ItemID = Item.ParentID {0}\r\n" +
				"\t\t\t\t\t\t\t        ) as LastChanged,\r\n" +
				"\t        (select count(*)  from tsItems  ITot\r\n" +
				"\t\t\t\t\t\t\t        where \tFolder.ItemID = ITot.ParentID AND ITot.ClassID <> 3 ) as TotalChildrenCount , (select count(*)  from tsItems  INeg\r\n" +
				"\t\t\t\t\t\t\t        where \tFolder.ItemID = INeg.ParentID and INeg.ItemID < 0) as NegativeChildrenCount,\r\n" +
				"\t    (select count(*)  from tsUpdatedItems  EMItems\r\n" +
				"\t\t\t\t\t\t\t    where \tFolder.ItemID = EMItems.ParentID and EMItems.DateCreated is NULL) as ItemsWithErrorMarkerCount ,\t \r\n" +
				"                F.SynchDateSC, F.SynchDateCS, F.SynchFolderSC  FROM (( (tsItems Folder inner join tsTree T on (Folder.ItemID = T.ItemID and T.AncestorID = ",
				folderID,
				" ))                     \r\n\t\t           inner join tsACL A on (Folder.ItemID = A.ItemID and A.UserID = ",
				Connection.CurrentUserID,
				"))\t \r\n" +
				"\t\t\t            inner join tsTree TL on (Folder.ItemID = TL.ItemID and TL.AncestorID = TL.ItemID)) \r\n" +
				"\t\t\t\t        inner join tsFolders F on (F.ItemID = Folder.ItemID) \t\t\r\n" +
				"                      where Folder.ClassID = 3   order by TL.AncestorLevel");

			int userId = Connection.CurrentUserID;

			DBCommand cmd = Connection.CreateDBCommand("");
			// Each {0} slot left in the concatenated text becomes an empty string, so no extra
			// condition is added to the subqueries.
			cmd.CommandText = String.Format(commandText, "");
			cmd.CommandTimeout = longRunningCommandTimeout;

			DataTable dataTable = new DataTable();
			try
			{
				DataAdapterHelper.FillDataTable(dataTable, cmd, Connection);
			}finally{
				cmd.Dispose();
				cmd = null;
			}
			return dataTable;
		}

		//----------------------------------------------------------------------------------------
		/// <summary>
		/// Converts ItemsIDs from DataReader to array with timestamp(two first elements of array are tics of timestamp)
		/// </summary>
		/// <param name="cmd">Command</param>
		/// <returns>Ids and timestamp as array</returns>
		protected int[] GetIDArray(DBCommand cmd)
		{
			// Passes 1 as the column argument of the two-argument overload.
			return GetIDArray(cmd, 1);
		}
		
		//----------------------------------------------------------------------------------------
		/// <summary>
		/// Converts ItemsIDs from DataReader to array with timestamp(two first elements of array are tics of timestamp)
		/// </summary>
		/// <param name="cmd">Command</param>
		/// <param name="paramN">Result Column Position</param>
		/// <returns>Ids and timestamp as array</returns>
		protected int[] GetIDArray(DBCommand cmd, int paramN)
		{
			// The clock is sampled before the query runs.
			long tics = DateTime.Now.Ticks;
					
			ArrayList list;
			// A null command yields an array that holds only the two tick slots.
			if(cmd != null)
				list = cmd.ExecuteScalarReader(CommandBehavior.Default, paramN);
			else
				list = new ArrayList();
				
			// Two leading slots are reserved for the tick count, and CopyTo fills from index 2.
			// Each list element must be a boxed int for the copy into int[] to succeed.
			int[] retVal = new int[list.Count+2];
			list.CopyTo(retVal, 2);
			list.Clear();
			list = null;
					
			// The 64-bit tick count is split into its low word, stored first, and its high word.
			// For ticks 0x0000000500000003, slot 0 gets 3 and slot 1 gets 5. The value is rebuilt
			// as ((long)slot1 << 32) | (uint)slot0, because the unchecked cast can make the low
			// half negative.
			retVal[0] = (int)(tics&0x00000000FFFFFFFF);
			// Convert.ToInt32 is checked, but the shifted high half of a current tick count stays
			// far below int.MaxValue, so it converts without overflow.
			retVal[1] = Convert.ToInt32((tics>>32)&0x00000000FFFFFFFF);
			return retVal;
		}
		
		//----------------------------------------------------------------------------------------
		/// <summary>
		/// Gets all updated item IDs since specified time.
		/// </summary>
		/// <param name="parentID">Folder ID</param>
		/// <param name="time">Time</param>
		/// <returns></returns>
		public virtual int[] GetUpdatedItemsSince(int parentID, DateTime time) 
		{
			int userID = this.Connection.CurrentUserID;

			DBCommand cmd = Connection.CreateDBCommand("");	
			// The parameter order matches the markers in sql_getUpdatedInFolder: status, time,
			// parent.
			cmd.CommandText = Connection.GetNormalizedCommandText(sql_getUpdatedInFolder,"@Status,@DateModified,@ParentID");
		
			cmd.AddParameter("@Status", (int)ItemActionsEnums.NEW);
			cmd.AddParameter("@DateModified", time);
			cmd.AddParameter("@ParentID", parentID);
			// Device filtering uses the tsUpdatedFields alias F. The permission check asks for
			// Read and Modify combined as flags.
			DeviceCheck(cmd, "F");
			cmd.PermissionCheck(userID, cmd.CommandText, userID, TSPermissions.Read | TSPermissions.Modify);
			cmd.CommandTimeout = longRunningCommandTimeout;			

			int[] res = GetIDArray(cmd);
			cmd.Dispose();
			cmd = null;
			return res;
		}
		
		//----------------------------------------------------------------------------------------
		/// <summary>
		/// Returns all update folders IDs.
		/// </summary>
		/// <param name="parentID">Parent Folder ID</param>
		/// <param name="time">Update since this Date and Time</param>
		/// <returns></returns>
		public int[] GetUpdatedFoldersSince(int parentID, DateTime time)
		{
			int userID = this.Connection.CurrentUserID;

			// Selects direct child folders of parentID with any field change after time. Unlike
			// the item queries, it does not consult the tsUpdatedItems status.
			string sql = @"select distinct  I.ItemID from tsUpdatedFields UF, tsItems I
					 where   UF.ItemID = I.ItemID
                        and I.ParentID = ? 
                        and UF.DateModified > ?
                        and I.ClassID = " + TSClassID.Folder;
			
			DBCommand cmd = Connection.CreateDBCommand(Connection.GetNormalizedCommandText(sql, "@ParentID,@DateModified"));
			// The permission check receives the raw text with ? markers, and runs before the
			// parameters are bound and before DeviceCheck.
			cmd.PermissionCheck(userID, sql, userID, TSPermissions.Read);
			
			cmd.AddParameter("@ParentID", parentID);
			cmd.AddParameter("@DateModified", time);
			DeviceCheck(cmd, "UF");
			cmd.CommandTimeout = longRunningCommandTimeout;			

			int[] res = GetIDArray(cmd);
			cmd.Dispose();
			cmd = null;
			return res;
		}
		
		//----------------------------------------------------------------------------------------
		/// <summary>
		/// Gets all updated item IDs since specified time.
		/// </summary>
		/// <param name="time">Time</param>
		/// <returns></returns>
		public virtual int[] GetUpdatedItemsSince(DateTime time) 
		{
			int userID = this.Connection.CurrentUserID;
			
			// The normalized text goes into an ISQLSelect, and the permission check receives that
			// object instead of command text. The command itself is created with empty text.
			ISQLSelect select = ProviderFactory.CreateSQLSelect();
			select.AddSelect(Connection.GetNormalizedCommandText(sql_getUpdated,"@Status,@DateCreated"));
			DBCommand cmd = Connection.CreateDBCommand("");	
			cmd.PermissionCheck(userID, select, userID, TSPermissions.Read);

			cmd.AddParameter("@Status", (int)ItemActionsEnums.NEW);
			cmd.AddParameter("@DateCreated", time);
			cmd.CommandTimeout = longRunningCommandTimeout;			

			int[] res = GetIDArray(cmd);
			cmd.Dispose();
			cmd = null;
			return res;
		}
		
		//----------------------------------------------------------------------------------------
		/// <summary>
		/// Gets ID of all deleted items since specified time.
		/// </summary>
		/// <param name="time">Time</param>
		/// <returns></returns>
		public int[] GetDeletedItemsSince(DateTime time)
		{
			int userID = this.Connection.CurrentUserID;
			
			// Shares sql_getDeleted with the stop-synchronization query; only the bound status
			// differs.
			DBCommand cmd = Connection.CreateDBCommand(Connection.GetNormalizedCommandText(sql_getDeleted, "@Status,@DateCreated"));

			cmd.AddParameter("@Status", (int)ItemActionsEnums.DELETED);
			cmd.AddParameter("@DateCreated", time);
			DeviceCheck(cmd, "I");
			cmd.CommandText += " ORDER BY I.ItemID DESC";
			cmd.CommandTimeout = longRunningCommandTimeout;			

			// The query selects ItemID and ParentID, and 2 is passed as the column argument.
			// GetACL(int[]) and MergeArrays read such arrays from index 2 in steps of two.
			int[] res = GetIDArray(cmd, 2);
			cmd.Dispose();
			cmd = null;
			return res;
		}

        //----------------------------------------------------------------------------------------
        public int[] GetStopSynchFoldersSince(DateTime time)
        {
            int userID = this.Connection.CurrentUserID;

            DBCommand cmd = Connection.CreateDBCommand(Connection.GetNormalizedCommandText(sql_getDeleted, "@Status,@DateCreated"));

            // Same query and ordering as GetDeletedItemsSince(DateTime), but bound to the
            // STOPSYNCH status.
            cmd.AddParameter("@Status", (int)ItemActionsEnums.STOPSYNCH);
            cmd.AddParameter("@DateCreated", time);
            DeviceCheck(cmd, "I");
            cmd.CommandText += " ORDER BY I.ItemID DESC";
            cmd.CommandTimeout = longRunningCommandTimeout;

            int[] res = GetIDArray(cmd, 2);
            cmd.Dispose();
            cmd = null;
            return res;
        }

        //----------------------------------------------------------------------------------------
        public DataTable GetStopSynchFolders(int folderID)
        {
            // Lists stop-synchronization records whose parent lies in the tsTree subtree of
            // folderID, ordered by ItemID. IsExist comes from a left join, so it is null when the
            // item no longer has a tsItems row.
            string sql = @"select distinct U.ItemID, U.ParentID, I.ItemID AS IsExist, U.DateCreated
                                from tsUpdatedItems U inner join tsTree T on U.ParentID = T.ItemID
                                    left join tsItems I on (I.ItemID = U.ItemID)
                                        where	Status = " + ((int)ItemActionsEnums.STOPSYNCH).ToString() + @"                 
                                        and	T.AncestorID = ?
                                        order by U.ItemID ";
        	
            sql = Connection.GetNormalizedCommandText(sql,"@FolderID");
            DBCommand cmd = Connection.CreateDBCommand(sql);
            cmd.AddParameter("@FolderID", folderID);
        	
            cmd.CommandTimeout = longRunningCommandTimeout;

            DataTable DataTable = new DataTable();
            DataAdapterHelper.FillDataTable(DataTable, cmd, Connection);

            cmd.Dispose();
            cmd = null;
            return DataTable;
        }

        //----------------------------------------------------------------------------------------
        public int[] GetStopSynchFoldersSince(int folderID, DateTime time)
        {
            // Matches records whose item itself lies under folderID in tsTree.
            // GetDeletedItemsSince(int, DateTime) instead matches on the parent.
            string sql = @"SELECT DISTINCT U.ItemID , U.ParentID from tsUpdatedItems U , tsTree T 
	                WHERE  Status = ? AND DateCreated > ? AND U.ItemID = T.ItemID 
  	                AND T.AncestorID = ? ";

            int userID = this.Connection.CurrentUserID;

            DBCommand cmd = null;
            try
            {
                cmd = Connection.CreateDBCommand(Connection.GetNormalizedCommandText(sql, "@Status,@DateCreated,@ParentID"));

                cmd.AddParameter("@Status", (int)ItemActionsEnums.STOPSYNCH);
                cmd.AddParameter("@DateCreated", time);
                cmd.AddParameter("@ParentID", folderID);
                DeviceCheck(cmd, "U");
                cmd.CommandText += " ORDER BY U.ItemID DESC";
                cmd.CommandTimeout = longRunningCommandTimeout;

                // The finally block disposes the command after GetIDArray has produced the return
                // value.
                return GetIDArray(cmd, 2);
            }

            finally
            {
                if (cmd != null)
                {
                    cmd.Dispose();
                    cmd = null;
                }
            }
        }

        //----------------------------------------------------------------------------------------
        /// <summary>
        /// Checks if the folder has subfolders that are marked for synchronization.
        /// </summary>
        /// <param name="folderID">Folder ID</param>
        /// <returns></returns> 
        private bool hasSynchSubfolders(int folderID)
        {
            // Looks for folders in the tsTree subtree of folderID with SynchOn set. Table names
            // enter through String.Format, then the markers become @AncestorID and @SynchOn. The
            // scalar result is converted to int, and any value above zero counts as found.
            string sql = @"SELECT F.ItemID FROM {0} F, {1} T 
                WHERE T.AncestorID = ? AND T.ItemID = F.ItemID AND F.SynchOn = ?";

            DBCommand cmd = Connection.CreateDBCommand(Connection.GetNormalizedCommandText(String.Format(sql, "tsFolders","tsTree"),"@AncestorID,@SynchOn"));
            
            cmd.AddParameter("@AncestorID", folderID);
            cmd.AddParameter("@SynchOn", true);
            cmd.CommandTimeout = longRunningCommandTimeout;

            int count = Convert.ToInt32(cmd.ExecuteScalar());
            cmd.Dispose();
            cmd = null;

            return count > 0;
        }

        //----------------------------------------------------------------------------------------
        /// <summary>
        /// Stops item synchronization.
        /// </summary>
        /// <param name="itemID">ItemID</param>
        public void StopSynchronize(int itemID)
        {
            // Non-recursive form.
            StopSynchronize(itemID, false);
        }

		//----------------------------------------------------------------------------------------
		/// <summary>
		/// Stops item synchronization.
		/// </summary>
		/// <param name="itemID">ItemID</param>
		/// <param name="recursive">Recursively stop synchronization on all subitems</param>
		public void StopSynchronize(int itemID, bool recursive)
		{		
			// Reads OwnerID, ParentID and ClassID as a single row; list[1] and list[2] below are
			// ParentID and ClassID.
			string sql = "SELECT OwnerID, ParentID, ClassID FROM tsItems WHERE ItemID = ?";
			DBCommand cmd = Connection.CreateDBCommand(Connection.GetNormalizedCommandText(sql,"@ItemID"));
			cmd.AddParameter("@ItemID", itemID);
			ArrayList list = cmd.ExecuteSingleRowReader();
			cmd.Dispose();
			cmd = null;
			
			// An unknown item ID ends the call with no change and no transaction opened.
			if(list.Count == 0)
				return;
			
			try
			{
				// All later changes run in one ReadUncommitted transaction; the catch rolls it
				// back, closes the connection and rethrows.
				Connection.Open(this);
				Connection.BeginTransaction(this, System.Data.IsolationLevel.ReadUncommitted);
				
				if(Convert.ToInt32(list[2]) == TSClassID.Folder)
				{
					// Turns synchronization off on the folder itself before its contents are
					// removed.
					sql = "UPDATE tsFolders SET SynchON = ? WHERE ItemID = ?";
				
					DBCommand cmd1 = Connection.CreateDBCommand(Connection.GetNormalizedCommandText(sql, "@SynchOn,@ItemID"));
					cmd1.AddParameter("@SynchOn", false);
					cmd1.AddParameter("@ItemID", itemID);
					cmd1.ExecuteNonQuery();
					cmd1.Dispose();
					cmd1 = null;

					// Application.DoEvents processes pending Windows messages between the database
					// steps.
					Application.DoEvents();

					// DeleteFolder receives the inverse of deleteFull. A recursive call always
					// passes true. A non-recursive call passes true when no descendant folder,
					// excluding the folder's own tree row, still has SynchOn set, and false
					// otherwise. For example, recursive false with two synchronized subfolders
					// gives deleteFull true and DeleteFolder(itemID, false).
					bool deleteFull = !recursive;
					if(!recursive)
					{
						string sql1 = @"SELECT COUNT(*) FROM tsFolders F, tsTree T WHERE 
                                F.ItemID = T.ItemID AND T.AncestorID = ? AND T.ItemID <> T.AncestorID AND
                                F.SynchOn = ?";
						DBCommand cmd2 = Connection.CreateDBCommand(Connection.GetNormalizedCommandText(sql1,"@ParentID,@SynchOn"));
						cmd2.AddParameter("@ParentID", itemID);
						cmd2.AddParameter("@SynchOn", true);
						deleteFull = !(Convert.ToInt32(cmd2.ExecuteScalar()) == 0);
						cmd2.Dispose();
						cmd2 = null;
						
						Application.DoEvents();
					}
					
					DeleteFolder(itemID, !deleteFull);
				}
				else
				{
                    // Non-folder items have their rows removed from every per-item and per-class
                    // table by Delete(int, int).
                    Delete(itemID, Convert.ToInt32(list[2]));
                    Application.DoEvents();
				}
					
                // The trigger records an update entry for the item under the ParentID read at the
                // start. That value had to be read up front, because the item's rows are already
                // gone at this point.
                UpdatedItemsTrigger trig = new UpdatedItemsTrigger(Connection, 1, "");

				trig.SetUpdated(itemID, Convert.ToInt32(list[1]), 0);

                Connection.Commit(this);
				Connection.Close(this);
			}
			catch(Exception ex)
			{
                // Rollback and Close run before the exception is passed on to the caller.
                Connection.Rollback(this);
				Connection.Close(this);
				throw ex;
			}
		}
		//----------------------------------------------------------------------------------------
		/// <summary>
		/// Stops synchronization for all items stored in the table.
		/// </summary>
		/// <param name="table">Data Table that contains one column with item IDs whose
		/// synchronization the method will stop.</param>
		/// <param name="columnName">DataTable Column Name that contains item ID.</param>
		/// <returns></returns>
		public DataTable StopSynchronize(DataTable table, string columnName)
		{
			// If any row holds a value that cannot be converted, RetrieveIDs returns null and this
			// method returns null without deleting anything.
			int[] IDs = RetrieveIDs(table, columnName);
			if(IDs == null)
				return null;

			// Takes the same path as Delete(DataTable, string): each ID is locked, deleted and
			// reported in a per-item state row.
			return Delete(IDs);
		}

		//----------------------------------------------------------------------------------------
		/// <summary>
		/// Deletes the folder and all its content from the server database without any 
		/// change check.
		/// </summary>
		/// <param name="folderID">Folder ID</param>
		/// <param name="recursive">Specifies whether to delete all subfolders' content or only the subfolders.</param>
		/// <returns>Returns <code>FALSE</code> if the folder could not be deleted because
		/// some subfolders had the SynchOn property set to <code>true</code> and <code>recursive</code> 
		/// parameter was set to <code>false</code>.</returns>  
		[Obsolete("Use DeleteFolder(int,bool)", true)]
		private bool deleteFolder(int folderID, bool recursive)
		{
			// Handles direct children only. Non-folder children are deleted at once, subfolders
			// are recursed into only when recursive is set, and every processed child ID is
			// collected for one status update.
			DataTable children = GetChildren(folderID);
			
			int classID;
			bool deleteFull = true;
			
			try
			{
				ArrayList stateUpdate = new ArrayList(children.Rows.Count);
				foreach(DataRow r in children.Rows)
				{
					classID  = Convert.ToInt32(r["ClassID"]);
					if(classID == TSClassID.Folder)
					{
						if(recursive)
						{
							// deleteFull accumulates with &=, so a single subfolder returning
							// false keeps it false for this folder as well.
							deleteFull &= deleteFolder(Convert.ToInt32(r[Col_ItemID]), recursive);
							stateUpdate.Add(r[Col_ItemID]);
						}
					}
					else
					{
						Delete(Convert.ToInt32(r[Col_ItemID]), classID);
						stateUpdate.Add(r[Col_ItemID]);
					}
				}

				// Add item status updated notification
				if(stateUpdate.Count > 0)
				{
					int[] ids = new int[stateUpdate.Count];
					stateUpdate.CopyTo(ids);
					
					// In2Parameters expands the ID array into the IN list and AddInParameters
					// binds the same IDs. One UPDATE then gives every collected child the current
					// time and the STOPSYNCH status.
					string sql = "UPDATE tsUpdatedItems SET DateCreated = ? , Status = ? WHERE\r\n                        ItemID IN ("
						+ DBCommand.In2Parameters(ref ids, "@ID") + ")";
					
					DBCommand cmd = Connection.CreateDBCommand(Connection.GetNormalizedCommandText(sql, "@DateCreated,@Status"));
					cmd.AddParameter("@DateCreated", DateTime.Now);
					cmd.AddParameter("@Status", (int)ItemActionsEnums.STOPSYNCH);
					cmd.AddInParameters(ref ids, "@ID");
					lock(DBConnection.LockObject)
					{
						cmd.ExecuteNonQuery();
					}
				}
			}
			finally
			{
				// The children table is cleared and disposed even if a delete throws.
				if(children != null)
				{
					children.Clear();
					children.Dispose();
					children = null;
				}
			}

			// The folder's own rows are removed only when deleteFull is still true and the call
			// was recursive.
			if(deleteFull)
			{
				if(recursive)
				{
					Delete(folderID, TSClassID.Folder);						
				}
			}
			
			return deleteFull;
		}
		
		//----------------------------------------------------------------------------------------
		/// <summary>
		/// Deletes rows from all database tables containing item information for
		/// the given classID.
		/// </summary>
		/// <param name="itemID">Item ID</param>
		/// <param name="classID">Item's Class IDID</param>
		private void Delete(int itemID, int classID)
		{
			// Removes every row that describes one item. Items found by the two ConflictAdapter
			// reference lookups are deleted first, with the same class ID. Those nested calls take
			// the lock again, which is allowed because a Monitor lock is re-entrant on the same
			// thread.
			lock(DBConnection.LockObject)
			{
				try
				{
					ClassInfo classInfo = ClassFactory.GetClassInfo(classID);
					ClassCollection bases = classInfo.BaseClasses;

					// Remove all references to the item
					ConflictAdapter refAdapter = new ConflictAdapter(Connection);
                    // Only nonzero lookup results are followed into a nested delete.
                    int masterRefID = refAdapter.GetItemByReference(itemID, 505);
                    int slaveRefID = refAdapter.GetItemByReference(itemID, 504);
                    if (masterRefID != 0)
                        Delete(masterRefID, classID);
                    if (slaveRefID != 0)
                        Delete(slaveRefID, classID);

					string sql = Connection.GetNormalizedCommandText(@"DELETE FROM {0} WHERE ItemID = ?", "@ItemID");
					string sql_bodyid = Connection.GetNormalizedCommandText(@"SELECT BodyID FROM tsAttachments WHERE ItemID = ?", "@ItemID");
					
					DBCommand cmd = Connection.CreateDBCommand("");
					cmd.CommandTimeout = longRunningCommandTimeout;
					cmd.AddParameter("@ItemID", itemID);
					cmd.CommandText = sql_bodyid;
					
					// The attachment's BodyID is read before tsAttachments is cleared, because
					// afterwards it could no longer be found. A result of 0 skips the tsBodies
					// delete.
					int bodyid = Convert.ToInt32(cmd.ExecuteScalar());
					string sql_deletebodyid = "DELETE FROM tsBodies WHERE EntryID = " + bodyid.ToString();

					// Tree rows where the item is an ancestor go first, then rows for the item
					// itself. The same command and its single @ItemID parameter are reused for
					// each table by swapping the text.
					cmd.CommandText = Connection.GetNormalizedCommandText("DELETE FROM tsTree WHERE AncestorID = ?", "@ItemID");
					cmd.ExecuteNonQuery();
					Application.DoEvents();
					
					cmd.CommandText = String.Format(sql, "tsTree");
					cmd.ExecuteNonQuery();
					Application.DoEvents();

					cmd.CommandText = String.Format(sql, "tsReferences");
					cmd.ExecuteNonQuery();
					Application.DoEvents();
					
					cmd.CommandText = String.Format(sql, "tsUpdatedFields");
					cmd.ExecuteNonQuery();
					Application.DoEvents();

					cmd.CommandText = String.Format(sql, "tsUpdatedItems");
					cmd.ExecuteNonQuery();
					Application.DoEvents();

					cmd.CommandText = String.Format(sql, "tsACL");
					cmd.ExecuteNonQuery();
					Application.DoEvents();
					
					cmd.CommandText = String.Format(sql, "tsAttachments");
					cmd.ExecuteNonQuery();
					Application.DoEvents();
					if(bodyid != 0)
					{
						cmd.CommandText = sql_deletebodyid;
						cmd.ExecuteNonQuery();
						Application.DoEvents();
					}
					
					cmd.CommandText = String.Format(sql, "tsCustomProperties");
					cmd.ExecuteNonQuery();
					Application.DoEvents();

					// The class's own table is cleared next, then each base class table from the
					// last BaseClasses entry back to the first. With two bases, bases[1] is
					// cleared before bases[0].
					cmd.CommandText = String.Format(sql, classInfo.TableName);
					cmd.ExecuteNonQuery();
					Application.DoEvents();
					
					for(int i = bases.Count; i > 0; i--)
					{
						cmd.CommandText = String.Format(sql, bases[i-1].TableName);
						cmd.ExecuteNonQuery();
						Application.DoEvents();
					}
					cmd.Dispose();
					cmd = null;
				}
				catch(Exception e)
				{
					// Errors are logged with the item and class IDs and rethrown unchanged.
					TSLogger.LogError("TeamServer.DataAdapters.SynchronizationAdapter::delete(" + itemID.ToString() + ", " + classID.ToString(), e);
					throw;
				}
			}
		}

		//----------------------------------------------------------------------------------------
		/// <summary>
		/// Deletes rows from all database tables containing information about the folder.
		/// </summary>
		/// <param name="folderID">Folder ID</param>
		/// <param name="recursive">Specifies whether to delete all subfolders' content or only the subfolders.</param>
		private void DeleteFolder(int folderID, bool recursive)
		{
			// Runs five steps in order under the shared lock. They are: related rows of the
			// children; the children's class tables; each subfolder through DeleteFolders, which
			// calls back here; the status update of the children; and finally the folder's own
			// rows. The recursive flag is only passed down to the subfolders.
			lock(DBConnection.LockObject)
			{
				DeleteRelatedItems(folderID);
				Application.DoEvents();
				
				DeleteItems(folderID);
				Application.DoEvents();
				
				DeleteFolders(folderID, recursive);
				Application.DoEvents();
				
				SetUpdatedItems(folderID);
				Application.DoEvents();
				
				Delete(folderID, TSClassID.Folder);
				Application.DoEvents();
			}
		}
	
		//----------------------------------------------------------------------------------------
		private string cmdText_DeleteTree;
		/// <summary>
		/// Each command text below is built on first use and cached per instance. Each one targets
		/// rows of a folder's direct children through a subquery on tsItems.ParentID.
		/// </summary>
		private string CommandText_DeleteTree
		{
			get
			{
				if (cmdText_DeleteTree == null)
				{
					// Removes tree rows where a child is either the item or the ancestor, so the
					// folder ID has to be bound twice.
					cmdText_DeleteTree = String.Format("DELETE FROM {0} WHERE (ItemID IN (SELECT ItemID FROM {1} WHERE ParentID = ?)) OR (AncestorID IN (SELECT ItemID FROM {1} WHERE ParentID = ?))", "tsTree", "tsItems");
				}
				return cmdText_DeleteTree;
			}
		}
		//----------------------------------------------------------------------------------------
		private string cmdText_DeleteReferences;
		private string CommandText_DeleteReferences
		{
			get
			{
				if (cmdText_DeleteReferences == null)
				{
					cmdText_DeleteReferences = String.Format("DELETE FROM {0} WHERE ItemID IN (SELECT ItemID FROM {1} WHERE ParentID = ?)", "tsReferences", "tsItems");
				}
				return cmdText_DeleteReferences;
			}
		}
		//----------------------------------------------------------------------------------------
		private string cmdText_DeleteUpdatedFields;
		private string CommandText_DeleteUpdatedFields
		{
			get
			{
				if (cmdText_DeleteUpdatedFields == null)
				{
					cmdText_DeleteUpdatedFields = String.Format("DELETE FROM {0} WHERE ItemID IN (SELECT ItemID FROM {1} WHERE ParentID = ?)", "tsUpdatedFields", "tsItems");
				}
				return cmdText_DeleteUpdatedFields;
			}
		}
		//----------------------------------------------------------------------------------------
		private string cmdText_DeleteUpdatedItems;
		private string CommandText_DeleteUpdatedItems
		{
			get
			{
				if (cmdText_DeleteUpdatedItems == null)
				{
					cmdText_DeleteUpdatedItems = String.Format("DELETE FROM {0} WHERE ItemID IN (SELECT ItemID FROM {1} WHERE ParentID = ?)", "tsUpdatedItems", "tsItems");
				}
				return cmdText_DeleteUpdatedItems;
			}
		}
		//----------------------------------------------------------------------------------------
		private string cmdText_DeleteACL;
		private string CommandText_DeleteACL
		{
			get
			{
				if (cmdText_DeleteACL == null)
				{
					cmdText_DeleteACL = String.Format("DELETE FROM {0} WHERE ItemID IN (SELECT ItemID FROM {1} WHERE ParentID = ?)", "tsACL", "tsItems");
				}
				return cmdText_DeleteACL;
			}
		}
		//----------------------------------------------------------------------------------------
		private string cmdText_DeleteAttachments;
		private string CommandText_DeleteAttachments
		{
			get
			{
				if (cmdText_DeleteAttachments == null)
				{
					cmdText_DeleteAttachments = String.Format("DELETE FROM {0} WHERE ItemID IN (SELECT ItemID FROM {1} WHERE ParentID = ?)", "tsAttachments", "tsItems");
				}
				return cmdText_DeleteAttachments;
			}
		}
		//----------------------------------------------------------------------------------------
		private string cmdText_DeleteBodies;
		private string CommandText_DeleteBodies
		{
			get
			{
				if (cmdText_DeleteBodies == null)
				{
					// Bodies are reached through the children's attachments, two subquery levels
					// deep.
					cmdText_DeleteBodies = String.Format("DELETE FROM {0} WHERE EntryID IN (SELECT BodyID FROM {1} WHERE ItemID IN (SELECT ItemID FROM {2} WHERE ParentID = ?))", "tsBodies", "tsAttachments", "tsItems");
				}
				return cmdText_DeleteBodies;
			}
		}
		//----------------------------------------------------------------------------------------
		private string cmdText_DeleteCustomProperties;
		private string CommandText_DeleteCustomProperties
		{
			get
			{
				if (cmdText_DeleteCustomProperties == null)
				{
					cmdText_DeleteCustomProperties = String.Format("DELETE FROM {0} WHERE ItemID IN (SELECT ItemID FROM {1} WHERE ParentID = ?)", "tsCustomProperties", "tsItems");
				}
				return cmdText_DeleteCustomProperties;
			}
		}
		//----------------------------------------------------------------------------------------
		/// <summary>
		/// Deletes related items from tsTree, tsReferences, tsUpdatedFields, tsUpdatedItems,
		/// tsACL, tsBodies, tsAttachments, tsCustomProperties tables for given parent ID.
		/// </summary>
		/// <param name="folderID">Folder ID</param>
		private void DeleteRelatedItems(int folderID)
		{
			// Clears the rows of the folder's direct children in tree, references, field changes,
			// update records, ACL, attachments, bodies and custom properties. Any exception is
			// logged and not rethrown, so DeleteFolder carries on with its next step.
			lock(DBConnection.LockObject)
			{
				try
				{
					// Delete from tsTree, tsReferences, tsUpdatedFields, tsUpdatedItems, tsACL
                    DBCommand cmd = Connection.CreateDBCommand("");
                    cmd.CommandTimeout = longRunningCommandTimeout;

                    // The tree delete has two markers, bound to the same folder ID as @ParentID
                    // and @ParentID2.
                    cmd.CommandText = Connection.GetNormalizedCommandText(CommandText_DeleteTree, "@ParentID,@ParentID2");
                    cmd.AddParameter("@ParentID", folderID);
                    cmd.AddParameter("@ParentID2", folderID);
                    cmd.ExecuteNonQuery();
                    Application.DoEvents();
                    
                    // Removing the second parameter leaves only @ParentID for the single-marker
                    // statements that follow.
                    cmd.Parameters.RemoveAt(1);
					cmd.CommandText = Connection.GetNormalizedCommandText(CommandText_DeleteReferences, "@ParentID");
					cmd.ExecuteNonQuery();
					Application.DoEvents();

					cmd.CommandText = Connection.GetNormalizedCommandText(CommandText_DeleteUpdatedFields, "@ParentID");
					cmd.ExecuteNonQuery();
					Application.DoEvents();

					cmd.CommandText = Connection.GetNormalizedCommandText(CommandText_DeleteUpdatedItems, "@ParentID");
					cmd.ExecuteNonQuery();
					Application.DoEvents();
					
					cmd.CommandText = Connection.GetNormalizedCommandText(CommandText_DeleteACL, "@ParentID");
					cmd.ExecuteNonQuery();
					Application.DoEvents();

					// Delete from tsBodies
					string strSQL = "SELECT BodyID FROM tsAttachments WHERE ItemID IN (SELECT ItemID FROM tsItems WHERE ParentID = ?)";
					// Body IDs are collected before the attachments are deleted, because the
					// attachment rows are what link children to their bodies.
					strSQL = Connection.GetNormalizedCommandText(strSQL, "@ParentID");
					
					DBCommand Command = Connection.CreateDBCommand(strSQL);
					Command.AddParameter("@ParentID", folderID);

					DataTable dtBodyIDs = new DataTable("BodyIDs");
					DataAdapterHelper.FillDataTable(dtBodyIDs, Command, Connection);
					Command.Dispose();
					Command = null;

					Application.DoEvents();

					cmd.CommandText = Connection.GetNormalizedCommandText(CommandText_DeleteAttachments, "@ParentID");
					cmd.ExecuteNonQuery();
					Application.DoEvents();

					// Each non-null body ID is deleted by one reused command whose first parameter
					// is overwritten per row.
					DataRowCollection rows = dtBodyIDs.Rows;
					if (rows.Count >0)
					{
						strSQL = "DELETE FROM tsBodies WHERE EntryID = ?";
						strSQL = Connection.GetNormalizedCommandText(strSQL, "@BodyID");
						
						DBCommand BodyDeleteCommand = Connection.CreateDBCommand(strSQL);
						BodyDeleteCommand.AddParameter("@BodyID",0);
						foreach (DataRow dr in rows)
						{
							if (!dr.IsNull(0))
							{
								BodyDeleteCommand.Parameter(0).Value = dr[0];
								BodyDeleteCommand.ExecuteNonQuery();
								Application.DoEvents();
							}
						}

						BodyDeleteCommand.Dispose();
						BodyDeleteCommand = null;
					}
					
					// Delete from tsCustomProperties
					cmd.CommandText = Connection.GetNormalizedCommandText(CommandText_DeleteCustomProperties, "@ParentID");
					cmd.ExecuteNonQuery();
					Application.DoEvents();

					cmd.Dispose();
					cmd = null;
				}

				catch (Exception exc)
				{
					TSLogger.LogError("TeamServer.DataAdapters.SynchronizationAdapter::DeleteRelatedItems(" + folderID.ToString(), exc);
				}
			}
		}
		//----------------------------------------------------------------------------------------
		private string cmdText_GetClassesInFolder;
		private string CommandText_GetClassesInFolder
		{
			get
			{
				if (cmdText_GetClassesInFolder == null)
				{
					// Selects the distinct class IDs of the folder's direct children other than
					// folders; DeleteItems clears one set of class tables per class found.
					cmdText_GetClassesInFolder = String.Format("SELECT DISTINCT ClassID FROM {0} WHERE ClassID <> {1} AND ParentID = ?", "tsItems", TSClassID.Folder);
				}
				return cmdText_GetClassesInFolder;
			}
		}
		//----------------------------------------------------------------------------------------
		/// <summary>
		/// Deletes data from all database tables containing information
		/// about items in the folder. The items will be deleted from
		/// tsItems table together with all parent tables.
		/// </summary>
		/// <param name="folderID">Folder ID</param>
		private void DeleteItems(int folderID)
		{
			// For each class present among the children, deletes the rows in the class table and
			// then in each base class table, last base first. Errors are logged and swallowed.
			lock(DBConnection.LockObject)
			{
				try
				{
					DBCommand sqlCommand = Connection.CreateDBCommand(Connection.GetNormalizedCommandText(CommandText_GetClassesInFolder, "@ParentID"));
					sqlCommand.CommandTimeout = longRunningCommandTimeout;

					sqlCommand.AddParameter("@ParentID", folderID);
					
					DbDataAdapter dbAA = Connection.CreateDataAdapter();
					dbAA.SelectCommand = sqlCommand.Command;
					
					DataTable res = new DataTable("Classes");

					DataAdapterHelper.FillDataTable(res, dbAA, Connection);
					
					// Delete from child tables
					ClassCollection classes = ClassFactory.RegisteredClasses;

					// Each DELETE finds its targets through tsItems, so the children's tsItems
					// rows must still exist when each class table is cleared. Parameter 0 carries
					// the class ID and parameter 1 the folder ID.
					string cmdTextDeleteFormatString = Connection.GetNormalizedCommandText("DELETE FROM {0} WHERE ItemID IN (SELECT ItemID FROM {1} WHERE ClassID = ? AND ParentID = ?)", "@ClassID,@ParentID");
					sqlCommand.Parameters.Clear();
					sqlCommand.AddParameter("@ClassID",DbType.Int32);
					sqlCommand.AddParameter("@ParentID",DbType.Int32, folderID);

					foreach(DataRow r in res.Rows)
					{	
						int clsID = Convert.ToInt32(r["ClassID"]);
						ClassInfo cInfo = classes.GetClassInfo(clsID);

						sqlCommand.CommandText = String.Format(cmdTextDeleteFormatString, cInfo.TableName, "tsItems");
						
						// Only the class ID changes per row; the folder ID bound above stays.
						sqlCommand.Parameter(0).Value = (object)clsID;
						sqlCommand.ExecuteNonQuery();

						ClassCollection items = cInfo.BaseClasses;
						for(int i = items.Count-1; i >= 0; i--)
						{
							sqlCommand.CommandText = String.Format(cmdTextDeleteFormatString, items[i].TableName, "tsItems");

							sqlCommand.ExecuteNonQuery();
							Application.DoEvents();
						}
					}
					sqlCommand.Dispose();
					sqlCommand = null;
				}
				catch (Exception exc)
				{
					TSLogger.LogError("TeamServer.DataAdapters.SynchronizationAdapter::DeleteItems(" + folderID.ToString(), exc);
				}
			}
		}
		//----------------------------------------------------------------------------------------
		private string cmdText_GetSubFolders;
		private string CommandText_GetSubFolders
		{
			get
			{
				if (cmdText_GetSubFolders == null)
				{
					// Selects the direct child folders of the given folder.
					cmdText_GetSubFolders = String.Format("SELECT ItemID FROM {0} WHERE ClassID = {1} AND ParentID = ?", "tsItems", TSClassID.Folder);
				}
				return cmdText_GetSubFolders;
			}
		}
		//----------------------------------------------------------------------------------------
		/// <summary>
		/// Deletes subfolder data from database.
		/// </summary>
		/// <param name="folderID">Folder ID</param>
		/// <param name="recursive">Delete with all subfolders</param>
		private void DeleteFolders(int folderID, bool recursive)
		{
			// Calls DeleteFolder for every direct subfolder, which reaches DeleteFolders again at
			// the next level down. The whole subtree is therefore removed depth first. Errors are
			// logged and not rethrown.
			lock(DBConnection.LockObject)
			{
				try
				{
					DBCommand cmd1 = Connection.CreateDBCommand(Connection.GetNormalizedCommandText(CommandText_GetSubFolders, "@ParentID"));
					
					cmd1.AddParameter("@ParentID", folderID);
										
					DataTable tbl = new DataTable("Folders");
					DataAdapterHelper.FillDataTable(tbl, cmd1, Connection);

					int itemID;
					foreach(DataRow r in tbl.Rows)
					{
						itemID = Convert.ToInt32(r[Col_ItemID]);
						DeleteFolder(itemID, recursive);
						Application.DoEvents();
					}
					cmd1.Dispose();
					cmd1 = null;
				}

				catch (Exception exc)
				{
					TSLogger.LogError("TeamServer.DataAdapters.SynchronizationAdapter::DeleteFolders(" + folderID.ToString(), exc);
				}
			}
		}

		//----------------------------------------------------------------------------------------
		private string cmdText_SetUpdatedItems;
		private string CommandText_SetUpdatedItems
		{
			get
			{
				if (cmdText_SetUpdatedItems == null)
				{
					// Stamps the current time and the STOPSYNCH status on the update records of
					// all direct children of a folder.
					cmdText_SetUpdatedItems = String.Format("UPDATE {0} SET DateCreated = ? , Status = ? WHERE ItemID IN (SELECT ItemID FROM {1} WHERE ParentID = ?)", "tsUpdatedItems", "tsItems");
				}
				return cmdText_SetUpdatedItems;
			}
		}
		//----------------------------------------------------------------------------------------
		/// <summary>
		/// Marks the items in the folder in the tsUpdatedItems table.
		/// </summary>
		/// <param name="folderID">Folder ID</param>
		private void SetUpdatedItems(int folderID)
		{
			// The parameter order matches the three markers: date, status, parent.
			DBCommand cmd = Connection.CreateDBCommand(Connection.GetNormalizedCommandText(CommandText_SetUpdatedItems, "@DateCreated,@Status,@ParentID"));
			cmd.AddParameter("@DateCreated", DbType.DateTime, (object)DateTime.Now);
			cmd.AddParameter("@Status", DbType.Int32, (object)(int)ItemActionsEnums.STOPSYNCH);
			cmd.AddParameter("@ParentID", DbType.Int32, (object)folderID);

			cmd.ExecuteNonQuery();
			Application.DoEvents();
		}
		
		//----------------------------------------------------------------------------------------
		/// <summary>
		/// Gets ID and ParentID of all deleted items since specified time.
		/// </summary>
		/// <param name="parentID">Parent ID</param>
		/// <param name="time">Time</param>
		/// <returns></returns>
		public virtual int[] GetDeletedItemsSince(int parentID, DateTime time)
		{
			// The parent ID is written into the text. A record matches when its parent lies in the
			// tsTree subtree of parentID, and each row contributes an ItemID and ParentID pair.
			string sql = @"SELECT DISTINCT U.ItemID, U.ParentID 
							from tsUpdatedItems U inner join tsTree T 
							on (T.ItemID = U.ParentID and T.AncestorID = " + parentID.ToString() + @")
							WHERE  U.Status = ? AND DateCreated > ?";

			sql = Connection.GetNormalizedCommandText(sql,"@Status,@DateCreated");
			int userID = Connection.CurrentUserID;
			DBCommand cmd = Connection.CreateDBCommand(sql);

			cmd.AddParameter("@Status", (int)ItemActionsEnums.DELETED);
			cmd.AddParameter("@DateCreated", time);
			DeviceCheck(cmd, "U");
			cmd.CommandTimeout = longRunningCommandTimeout;			

			int[] res = GetIDArray(cmd, 2);
			cmd.Dispose();
			cmd = null;
			return res;
		}
		
		//----------------------------------------------------------------------------------------
		// This method is used to change item's parent.
		//
		// When an item changes its parent we have to make two steps to let other owners of the item
		// see this change:
		// 1) change item's status to DELETED
		// 2) add a new record with a new parent and status = NEW
		//
		/// <summary>
		/// Moves item to a new parent.
		/// </summary>
		/// <param name="itemID">Item ID</param>
		/// <param name="newParentID">New Folder ID</param>
		public void MoveItem(int itemID, int newParentID)
		{
			// Every tsUpdatedItems row of the item is marked DELETED, whatever its parent, before
			// the single NEW row for the new parent is inserted.
			string sqlStatus = @"UPDATE tsUpdatedItems SET Status = ?, DateCreated  = ? WHERE ItemID = ?";
			sqlStatus = Connection.GetNormalizedCommandText(sqlStatus, "@Status,@DateCreated,@ItemID");

			DBCommand cmdStatus = Connection.CreateDBCommand(sqlStatus);
			cmdStatus.AddParameter("@Status", (int)ItemActionsEnums.DELETED);
			cmdStatus.AddParameter("@DateCreated", DateTime.Now);
			cmdStatus.AddParameter("@ItemID", itemID);
			cmdStatus.ExecuteNonQuery();
			cmdStatus.Dispose();
			cmdStatus = null;

			string sqlInsert = @" INSERT INTO tsUpdatedItems (ItemID, ParentID, UserID, Status, DateCreated) VALUES (?,?,?,?,?)";
			sqlInsert = Connection.GetNormalizedCommandText(sqlInsert, "@ItemID,@ParentID,@UserID,@Status,@DateCreated");
			
			DBCommand cmdInsert = Connection.CreateDBCommand(sqlInsert);
			
			// The new row is attributed to the current user and stamped by its own DateTime.Now
			// call, separate from the one above.
			cmdInsert.AddParameter("@ItemID", itemID);
			cmdInsert.AddParameter("@ParentID", newParentID);
			cmdInsert.AddParameter("@UserID", Connection.CurrentUserID);
			cmdInsert.AddParameter("@Status", (int)ItemActionsEnums.NEW);
			cmdInsert.AddParameter("@DateCreated", DateTime.Now);
			cmdInsert.ExecuteNonQuery();
			cmdInsert.Dispose();
			cmdInsert = null;
		}
		
		//----------------------------------------------------------------------------------------
		private DataTable GetItemAttachmentChanges(int itemID, DateTime time)
		{
			// Returns the item's attachments, each with the FileName of its body row when one
			// exists, through a left outer join.
			string sql = String.Format(@"SELECT A.*, B.FileName from {0} A LEFT OUTER JOIN {1} B 
                          ON A.BodyID = B.EntryID
                          WHERE A.ItemID = ?",
				"tsAttachments", "tsBodies");

			sql = Connection.GetNormalizedCommandText(sql,"@ItemID");

			DBCommand cmd = Connection.CreateDBCommand(sql);
			cmd.AddParameter("@ItemID", itemID);

			DataTable DataTable = new DataTable("tsAttachments");
			DataAdapterHelper.FillDataTable(DataTable, cmd, Connection);
			cmd.Dispose();
			cmd = null;

			return DataTable;
		}
		
		//----------------------------------------------------------------------------------------
		private DataTable GetItemCPChanges(int itemID, DateTime time)
		{
			// Returns only custom properties created after time.
			string sql = @" SELECT * FROM tsCustomProperties WHERE ItemID = ? AND DateCreated > ? ";
			sql = Connection.GetNormalizedCommandText(sql,"@ItemID,@DateCreated");

			DBCommand cmd = Connection.CreateDBCommand(sql);
			cmd.AddParameter("@ItemID", itemID);
			cmd.AddParameter("@DateCreated", time);
			cmd.CommandTimeout = longRunningCommandTimeout;			

			DataTable DataTable = new DataTable("tsCustomProperties");
			DataAdapterHelper.FillDataTable(DataTable, cmd, Connection);
			cmd.Dispose();
			cmd = null;

            return DataTable;
		}

		//----------------------------------------------------------------------------------------
		/// <summary>
		/// Gets item changes since specified Date and Time for the specified ItemID.
		/// </summary>
		/// <param name="itemID">Item ID.</param>
		/// <param name="time">Date and Time</param>
		/// <returns></returns>
		public DataSet GetItemChanges(int itemID, DateTime time) 
		{
			// The trigger lists the fields changed since time; when there are none, the method
			// returns null rather than an empty set.
			UpdatedItemsTrigger trig = new UpdatedItemsTrigger(Connection, 1, "");

			DataTable changed = trig.GetFieldsForUpdate(itemID, time);
			if(changed.Rows.Count == 0)
				return null;

			int classID = Connection.GetItemClassID(itemID); 
			// columnNames becomes a comma list that starts with A_ItemID and continues with every
			// changed FieldName, for example "A_ItemID,B_Name,B_Size".
			string columnNames = "A_ItemID";

			foreach(DataRow columns in changed.Rows)
			{
				columnNames += "," + columns["FieldName"];
			}

			ItemAdapter itemAdapter = new ItemAdapter(Connection);
			ClassInfo info = ClassFactory.GetClassInfo(classID);
			
			DataSet res = new DataSet("tsItems");
			
			// The item's own class is appended to its base classes, so the loop covers every table
			// of the item.
			ClassCollection col = info.BaseClasses;
			col.Add(info);			
 
			foreach(ClassInfo ci in col)
			{
				// The list is scanned backwards for the class's "alias_" prefix to gather its
				// changed columns into aliasSelect. For "A_ItemID,B_Name,B_Size" and alias B, the
				// first hit at index 16 gives Size. The next search, starting from index 16, finds
				// index 9 and gives Name, so aliasSelect becomes "ItemID,Size,Name".
				int pos = columnNames.LastIndexOf(ci.TableAlias + "_", columnNames.Length);
				int aliasLen = ci.TableAlias.Length + 1;

				DataTable data = null;
				string aliasSelect = null;
				if(pos == -1)
				{
					// A class without changed columns is still read, with ItemID alone, when its
					// ClassID is 1; any other such class is skipped.
					if(ci.ClassID == 1)
					{
						aliasSelect = Col_ItemID;
					}
					else
						continue;
				}
				else
				{
					while(pos >= 0)
					{
						if(aliasSelect == null)
							aliasSelect = Col_ItemID;

						int comma = columnNames.IndexOf( ",", pos);
						pos += aliasLen;

						// The column name runs from just after the prefix to the next comma, or to
						// the end of the list for the last entry.
						string colName = columnNames.Substring(pos, comma>0 ? comma - pos : columnNames.Length - pos);

						// A name that the list already starts with, or holds between commas, is
						// not added again.
						if(!aliasSelect.StartsWith(colName)  && !aliasSelect.Contains("," + colName + ","))
							aliasSelect = aliasSelect + "," + colName;

						// The search restarts at pos - aliasLen, the start of the current prefix,
						// and a match must end at or before that index. The same prefix is
						// therefore never found twice, and the loop ends at -1.
						pos = columnNames.LastIndexOf(ci.TableAlias + "_", pos - aliasLen);
					}
				}
				
				data = itemAdapter.GetItem(itemID, aliasSelect, ci.ClassID);

				// Tables of base classes other than class 1 are renamed to the item's table, and
				// every column except ItemID gets the alias prefix, so they merge into the item's
				// table as prefixed columns.
				if(ci.ClassID != 1 && ci.ClassID != info.ClassID)
				{
					data.TableName = info.TableName;
					foreach(DataColumn c in data.Columns)
					{
						if(c.ColumnName.ToLower() != Col_ItemID.ToLower())
							c.ColumnName = ci.TableAlias + "_" + c.ColumnName;
					}
					if(data.Columns.Count == 0)
						continue;
				}
				try
				{
					// ItemID is set as the primary key so that Merge combines the per-class tables
					// row by row. A failing merge is ignored and the next class is tried.
					data.PrimaryKey = new DataColumn [1] {data.Columns[Col_ItemID]};
					res.Merge(data);
				}
				catch{}
			}

			DataTable cpTable = GetItemCPChanges(itemID, time);
			if(cpTable!= null&&cpTable.Rows.Count>0)
				res.Tables.Add(cpTable);

			DataTable attachTable = GetItemAttachmentChanges(itemID, time);
			if(attachTable!= null&&attachTable.Rows.Count>0)
				res.Tables.Add(attachTable);

			// Items of class 10 also get the rows from ItemInfoAdapter.FillAll merged in.
			if(classID == 10)
			{
				ItemInfoAdapter adapter = new ItemInfoAdapter(Connection);
				res.Merge(adapter.FillAll(itemID));
				adapter = null;
			}

			return res;
		}
		//----------------------------------------------------------------------------------------
		/// <summary>
		/// Merges two arrays.
		/// </summary>
		/// <param name="list">List of IDs</param>
		/// <param name="array">Folder IDs and Date and Time since last synchronization</param>
		/// <returns></returns>
		private ArrayList MergeArrays(ArrayList list, int[] array)
		{
			// Walks the pairs in array from index 2, past the two tick slots. A pair is appended
			// when list.IndexOf of its first value is odd or -1. An ID not yet in the list gives
			// -1, whose remainder by 2 is -1, so its pair is added.
			for(int i = 2; i < array.Length; i+=2)
			{
				if(list.IndexOf(array[i])%2 != 0)
				{
					list.Add(array[i]);
					list.Add(array[i+1]);
				}
			}
			return list;				   
		}
		//----------------------------------------------------------------------------------------
		/// <summary>
		/// Gets children of the given folder
		/// </summary>
		/// <param name="folderID">FolderID</param>
		/// <returns></returns>
		private DataTable GetChildren(int folderID)
		{
			// Returns the direct children with their ClassID; these are the input for the
			// recursive deleteFolder.
			string sql = @"SELECT ClassID, ItemID FROM tsItems WHERE ParentID = ?";

			sql = Connection.GetNormalizedCommandText(sql,"@ParentID");

			DBCommand cmd = Connection.CreateDBCommand(sql);

			cmd.AddParameter("@ParentID", folderID);
			
			DataTable table = new DataTable();
			DataAdapterHelper.FillDataTable(table, cmd, Connection);
		
			cmd.Dispose();
			cmd = null;

			return table;
		}
		
		//----------------------------------------------------------------------------------------
		/// <summary>
		/// Gets all changed folder IDs since a certain date.
		/// </summary>
		/// <param name="root">Folder ID</param>
		/// <param name="since">Date and Time since last change.</param>
		/// <returns></returns>
        public int[] GetChangedFolders(int root, DateTime since)
		{
			// Selects folders in the tsTree subtree of root that either have a child with a field
			// change after since, or have an update record under them created after since. The {0}
			// and {1} slots are filled with empty conditions.
			string sql = "SELECT Folder.ItemID, Folder.ParentID\r\n" +
				"            FROM (tsItems Folder\r\n" +
				"\t            inner join tsTree T on (Folder.ItemID = T.ItemID and T.AncestorID = ?))    where Folder.ClassID = 3  and ( \r\n" +
				"\t            exists (select * from tsUpdatedFields UF\r\n" +
				"\t\t\t\t            inner join tsItems Item  on UF.ItemID = Item.ItemID\r\n" +
				"\t\t\t\t\t\t\t            where\tFolder.ItemID = Item.ParentID\r\n" +
				"\t\t\t\t\t\t\t            and\tUF.DateModified > ?             \r\n" +
				"\t\t\t\t\t\t\t            {0}\t\t            \r\n" +
				"\t\t            )\r\n" +
				"                 or\t\r\n" +
				"                  exists (select * from tsUpdatedItems  UI where Folder.ItemID = UI.ParentID \r\n" +
				"\t\t\t\t\t\t\t            and\tUI.DateCreated > ?\t{1})\r\n" +
				"                  )";

			string sqlConditionOnOwnerID = "";
			string sqlConditionOnClassID = "";

			sql = String.Format(sql, sqlConditionOnOwnerID, sqlConditionOnClassID);
			DBCommand cmd = Connection.CreateDBCommand(null);
			// The markers bind in order to the root ID and then to since twice, once for each
			// EXISTS test.
			sql = Connection.GetNormalizedCommandText(sql,"@AncestorID,@DateCreated,@DateCreated2");
			cmd.CommandText = sql;
			cmd.AddParameter("@AncestorID", root);
			cmd.AddParameter("@DateCreated", since);
            cmd.AddParameter("@DateCreated2", since);
			cmd.CommandTimeout = longRunningCommandTimeout;
			
			// Each result row contributes the folder's ItemID and ParentID.
			int[] res = GetIDArray(cmd, 2);
			cmd.Dispose();
			cmd = null;
			return res;
		}

		//----------------------------------------------------------------------------------------
		protected string sql_deviceCheck(string alias)
		{
			return  String.Format(" AND (({0}.UserDevGuid <> ? OR {0}.UserID <> ?) OR {0}.UserAppGuid <> ? ) ", alias);
		}
		
		protected void DeviceCheck(DBCommand cmd, string alias)
		{
		}

	  	//----------------------------------------------------------------------------------------
		/// <summary>
		/// Checks if the folder has any changes.
		/// </summary>
		/// <param name="folderID">Folder ID.</param>
		/// <param name="since">Date and Time.</param>
		/// <returns></returns>
		public bool IsFolderChanged(int folderID, DateTime since)
		{
			// Two stored procedures run in order. A positive count from the first returns true
			// without running the second; otherwise the second's count decides.
			int userID = this.Connection.CurrentUserID;
			string sqlCheckWasInserted = @"[dbo].[tsspIsFolderChangedPart1]";
			DBCommand command1 = Connection.CreateDBCommand(sqlCheckWasInserted);
			command1.CommandType = CommandType.StoredProcedure;

			command1.AddParameter("@Parent", folderID);
			command1.AddParameter("@DateCreated", since);
			DeviceCheck(command1, "I");
			int DB = Convert.ToInt32(command1.ExecuteScalar());
			command1.Dispose();
			command1 = null;

			if (DB > 0)
				return true;

			string sqlCheckWasUpdated = @"[dbo].[tsspIsFolderChangedPart2]";

			DBCommand command2 = Connection.CreateDBCommand(sqlCheckWasUpdated);
			command2.CommandType = CommandType.StoredProcedure;

			command2.AddParameter("@Parent", folderID);
			command2.AddParameter("@DateCreated", since);
			DeviceCheck(command2, "F");
            DB = Convert.ToInt32(command2.ExecuteScalar());
			command2.Dispose();
			command2 = null;

			return DB > 0;
		}

		//----------------------------------------------------------------------------------------
		public int IsItemChanged(int itemID, DateTime since)
		{
			// Reuses sql_getUpdated with an extra ItemID condition; the text from
			// ISQLSelect.ToString binds status, time and item ID in that order.
			ISQLSelect sql = ProviderFactory.CreateSQLSelect();
			
			sql.AddSelect(sql_getUpdated);
			sql.AddCondition("F.ItemID = ?");
			
			string sqlText = sql.ToString();
			sqlText = Connection.GetNormalizedCommandText(sqlText,"@Status,@DateCreated,@ItemID");
			
			DBCommand cmd = Connection.CreateDBCommand(sqlText);

			cmd.AddParameter("@Status", (int)ItemActionsEnums.NEW);
			cmd.AddParameter("@DateCreated", since);
			cmd.AddParameter("@ItemID", itemID);
			DeviceCheck(cmd, "F");
			
			object o = cmd.ExecuteScalar();
			cmd.Parameters.Clear();
			cmd.Dispose();
			cmd = null;

			// A null scalar counts as no match. The field-change check runs first, so an item both
			// changed and deleted since the time reports UPDATED, and an item with neither gives
			// 0.
			if(o != null)
				return (int)ItemActionsEnums.UPDATED;

			sqlText = @"SELECT I.ItemID, I.ParentID FROM tsUpdatedItems I WHERE I.Status = ? AND I.DateCreated > ?  AND ItemID = ?";
			
			sqlText = Connection.GetNormalizedCommandText(sqlText, "@Status,@DateCreated,@ItemID");
			
			cmd = Connection.CreateDBCommand(sqlText);

			cmd.AddParameter("@Status", (int)ItemActionsEnums.DELETED);
			cmd.AddParameter("@DateCreated", since);
			cmd.AddParameter("@ItemID", itemID);
			DeviceCheck(cmd, "I");
			
			o = cmd.ExecuteScalar();
			cmd.Dispose();
			cmd = null;

			if(o != null)
				return (int)ItemActionsEnums.DELETED;
			
			return 0;
		}
		
		//----------------------------------------------------------------------------------------
		/// <summary>
		/// Gets the current user's permissions for the specified items.
		/// </summary>
		/// <param name="folders">Folder IDs</param>
		/// <returns></returns>
		public DataTable GetACL(int[] folders)
		{
			// Adds an ItemID and AccessMask row for every other element of folders, starting at
			// index 2. For [ticksLow, ticksHigh, 7, 1, 9, 1], rows are made for 7 and 9.
			DataTable dt = new DataTable("tsItems");
			dt.Columns.Add(Col_ItemID, typeof(System.Int32));
			dt.Columns.Add("AccessMask", typeof(System.Int32));
			int userId = Connection.CurrentUserID;
			
			// let's start from 2 -> the first  elements in array are timestamp
			for(int i = 2; i < folders.Length; i+=2)
			{
				DataRow row = dt.NewRow();
				row[0] = folders[i];
				// Effective permissions come from PermissionAdapter, which is re-pointed at the
				// current connection on each read.
				row[1] = PermissionAdapter.GetEffectivePermissions(userId, folders[i]);
				
				dt.Rows.Add(row);
			}
			return dt;
		}
		
		/// <summary>
		/// Gets the current user's permissions for the specified items.
		/// </summary>
		/// <param name="reserved">Folder IDs</param>
		/// <returns></returns>
		public DataTable GetACL(int reserved)
		{
			int userId = Connection.CurrentUserID;
			// For each item under the ancestor given in reserved, returns AccessMask OR
			// EffectiveAccessMask from the tsACL row on the ancestor with the highest
			// AncestorLevel that has an entry for the user. Only masks containing every Read bit
			// are kept. The user ID fills the only format slot, {0}.
			string sqlForUserFolders = " select I.ItemID, (A.AccessMask | A.EffectiveAccessMask) as AccessMask\r\n"+
				"\t\t\t\t\tfrom tsItems I, tsTree T, tsACL A\r\n"+
				"\t\t\t\t\t where I.ItemID = T.ItemID and A.ItemID = T.AncestorID and A.UserID = {0} and ((A.AccessMask | A.EffectiveAccessMask) & "
				+ Convert.ToInt32(TSPermissions.Read) + ") = " + Convert.ToInt32(TSPermissions.Read) + " and T.AncestorLevel = \r\n" +
				"\t\t\t\t\t\t( select max(TT.AncestorLevel) from tsTree TT, tsACL AA where TT.ItemID = I.ItemID\r\n" +
				"\t\t\t\t\t\t\t\tand AA.ItemID = TT.AncestorID and AA.UserID = {0} and ((A.AccessMask | A.EffectiveAccessMask) & "
			+ Convert.ToInt32(TSPermissions.Read) + ") = " + Convert.ToInt32(TSPermissions.Read) + ") " +
			"\tand exists (select * from tsTree where tsTree.ItemID = I.ItemID and tsTree.AncestorID = ?)";

			// Trim drops the leading space before the text is normalized.
			sqlForUserFolders = string.Format(sqlForUserFolders, userId).Trim();
			DBCommand cmd = Connection.CreateDBCommand(Connection.GetNormalizedCommandText(sqlForUserFolders, "@AncestorID"));
			cmd.AddParameter("@AncestorID", reserved);
			cmd.CommandTimeout = longRunningCommandTimeout;

			DataTable dt = new DataTable("tsACL");
			DataAdapterHelper.FillDataTable(dt, cmd, Connection);
			cmd.Dispose();
			cmd = null;

            return dt;
		}

		//----------------------------------------------------------------------------------------
		/// <summary>
		/// Updates the specified item's ID with the new value.
		/// </summary>
		/// <param name="oldID">Old ID</param>
		/// <param name="newID">New ID</param>
		/// <param name="classID">ClassID</param>
		/// <param name="resDS">Attachment and Item Information</param>
		public void UpdateID(int oldID, int newID, int classID, DataSet resDS)
		{
			// The call does nothing only when the ID is unchanged and no dataset is supplied. With
			// equal IDs and a dataset, only the body, attachment and custom property renumbering
			// runs.
			if(oldID == newID && resDS == null)
				return;

			DataTable tblChanged = null, tblBodies = null, tblAttachments = null;
			
			if(resDS != null)
			{
				// Each table is optional; a missing one is simply not renumbered.
				tblAttachments = resDS.Tables.Contains("tsAttachments") ? resDS.Tables["tsAttachments"] : null;
				tblChanged = resDS.Tables.Contains("tsCustomProperties") ? resDS.Tables["tsCustomProperties"] : null;
				tblBodies = resDS.Tables.Contains("tsBodies") ? resDS.Tables["tsBodies"] : null;
			}
			
			lock(DBConnection.LockObject)
			{
				try
				{
					Connection.Open(this);
					Connection.BeginTransaction(this, System.Data.IsolationLevel.ReadUncommitted);

					// Rewrites the item's ID in tsItems, then the ParentID of its children, its
					// tsFolders row when it is a folder, its update records and their ParentIDs,
					// its ACL rows, and the tsTree AncestorID values.
					if(oldID != newID)
					{
						UpdateID("tsItems", oldID, newID);

						if(TSSettingsEx.LogEnabled)
							TSLogger.LogData("TeamServer.DataAdapters.SynchronizationAdapter::UpdateID", "Update ID from " + oldID + " to " + newID + " [" + Connection.ToString() + "]");
						
						UpdateID("tsItems", oldID, newID, "ParentID");

						if(classID == TSClassID.Folder)
						{
							UpdateID("tsFolders", oldID, newID);
						}

						// Any update records already held under newID are removed first, so that
						// after the rename only the records carried over from oldID exist for that
						// ID.
						DBCommand cmd = Connection.CreateDBCommand("DELETE FROM tsUpdatedItems WHERE ItemID = " + newID);
						cmd.ExecuteNonQuery();
						cmd.Dispose();
						cmd = null;

						UpdateID("tsUpdatedItems", oldID, newID);
						UpdateID("tsUpdatedItems", oldID, newID, "ParentID");
						
						// A failure while renaming ACL rows is ignored and the transaction
						// continues.
						try
						{
							UpdateID("tsACL", oldID, newID);
						}
						catch{}

						UpdateID("tsTree", oldID, newID, "AncestorID");
					}
					
					if(tblBodies != null)
					{
						foreach(DataRow r in tblBodies.Rows)
						{
							// Each row maps the value in its ID column to its EntryID. For a row
							// with ID 5 and EntryID 12, tsBodies rows whose EntryID is 5 become
							// 12.
							UpdateID("tsBodies", Convert.ToInt32(r["ID"]), Convert.ToInt32(r["EntryID"]), "EntryID");
						}
					}

					if(tblAttachments != null)
						foreach(DataRow r in tblAttachments.Rows)
						{
							UpdateID("tsAttachments", Convert.ToInt32(r["ID"]), Convert.ToInt32(r["EntryID"]), "EntryID");
						}

					if(tblChanged != null)
						foreach(DataRow r in tblChanged.Rows)
						{
							UpdateID("tsCustomProperties", Convert.ToInt32(r["ID"]), Convert.ToInt32(r["EntryID"]), "EntryID");
						}
					
					Connection.Commit(this);
					Connection.Close(this);
				}
				catch
				{
					Connection.Rollback(this);
					Connection.Close(this);
					throw;
				}
			}
		}
		
		//----------------------------------------------------------------------------------------
		/// <summary>
		/// Updates the specified item's ID with the new value.
		/// </summary>
		/// <param name="oldID">Old ID</param>
		/// <param name="newID">New ID</param>
		public void UpdateID(int oldID, int newID)
		{
			// Performs the same renumbering as the four-argument UpdateID, without the tsFolders
			// step and the dataset tables. It also runs in one transaction that is rolled back on
			// any error.
			if(oldID == newID)
				return;
				
			lock(DBConnection.LockObject)
			{
				try
				{
					Connection.Open(this);
					Connection.BeginTransaction(this, System.Data.IsolationLevel.ReadUncommitted);
					
					if(TSSettingsEx.LogEnabled)
						TSLogger.LogData("TeamServer.DataAdapters.SynchronizationAdapter::UpdateID", "Update ID from " + oldID + " to " + newID + " [" + Connection.ToString() + "]");
					
					UpdateID("tsItems", oldID, newID);
					UpdateID("tsItems", oldID, newID, "ParentID");
					
					DBCommand cmd = Connection.CreateDBCommand("DELETE FROM tsUpdatedItems WHERE ItemID = " + newID);
					cmd.ExecuteNonQuery();
					cmd.Dispose();
					cmd = null;

					UpdateID("tsUpdatedItems", oldID, newID);
					UpdateID("tsUpdatedItems", oldID, newID, "ParentID");
						
					try
					{
						UpdateID("tsACL", oldID, newID);
					}
					catch{}

					UpdateID("tsTree", oldID, newID, "AncestorID");
					
					Connection.Commit(this);
					Connection.Close(this);
				}
				catch
				{
					Connection.Rollback(this);
					Connection.Close(this);
					throw;
				}
			}
		}
		
		//----------------------------------------------------------------------------------------
		private void UpdateID(string tableName, int oldID, int newID)
		{
			// Targets the ItemID column.
			UpdateID(tableName, oldID, newID, Col_ItemID);
		}
		
		//----------------------------------------------------------------------------------------
		/// <summary>
		/// Updates record in the database with the new value for the given item ID.
		/// </summary>
		/// <param name="tableName">Table Name</param>
		/// <param name="oldID">Old ID</param>
		/// <param name="newID">New ID</param>
		/// <param name="FieldName">Item ID Column Name</param>
		public void UpdateID(string tableName, int oldID, int newID, string FieldName)
		{
			// The first marker binds newID and the second oldID, so ("tsItems", 7, 42, "ParentID")
			// runs UPDATE tsItems SET ParentID = 42 WHERE ParentID = 7. Table and column names are
			// formatted into the text.
			string cmdText = String.Format("UPDATE {0} SET {1} = ? WHERE {1} = ?", tableName, FieldName);
			
			DBCommand cmd = Connection.CreateDBCommand(Connection.GetNormalizedCommandText(cmdText, "@id,@id2"));
			
			cmd.AddParameter("@id", newID);
			cmd.AddParameter("@id2", oldID);
			
			// Only the execution runs under the shared lock; building and disposing the command
			// happen outside it.
			lock(DBConnection.LockObject)
			{
				cmd.ExecuteNonQuery();
			}
		
			cmd.Dispose();
			cmd = null;
		}

		//----------------------------------------------------------------------------------------
		/// <summary>
		/// Synchronizes custom properties for the given item.
		/// </summary>
		/// <param name="table">User's Custom Properties</param>
		/// <param name="cpTable">Customer Properties returned from the server.</param>
		private void SynchronizeCP(DataTable table, DataTable cpTable)
		{
			// Matches client custom properties to server ones by Name, with single quotes doubled
			// for the filter expression. A new name is imported as an added row; an existing one
			// receives the client's CPValue.
			DataRow[] rows;
			foreach(DataRow r in table.Rows)
			{
				rows = cpTable.Select("Name = '" + ((string)r["Name"]).Replace("'", "''") + "'");

				if(rows.Length == 0)
				{
					// SetAdded and SetModified only work on Unchanged rows, so AcceptChanges runs
					// first; ImportRow then carries the Added state into cpTable.
					r.AcceptChanges();
					r.SetAdded();
					cpTable.ImportRow(r);
				}
				else
				{
					rows[0]["CPValue"] = r["CPValue"];
				}
			}
		}

		//----------------------------------------------------------------------------------------
		/// <summary>
		/// Synchronizes attachments.
		/// </summary>
		/// <param name="table">Attachment List returned from Client</param>
		/// <param name="attTable">Attachment List returned from Server</param>
		private void SynchronizeAttachments(DataTable table, DataTable attTable)
		{
			// Client rows whose EntryID the server lacks are imported as added, and client rows
			// the server already has are marked modified in the client table. Server rows with no
			// client counterpart are then marked deleted.
			int entryID;
			DataRow[] rows;

			foreach(DataRow r in table.Rows)
			{
				entryID = Convert.ToInt32(r["EntryID"]);
				rows = attTable.Select("EntryID = " + entryID);
				
				if(rows.Length == 0)
				{
					r.AcceptChanges();
					r.SetAdded();
					attTable.ImportRow(r);
				}
				else
				{
					r.AcceptChanges();
					r.SetModified();
				}
			}
			
			foreach(DataRow r in attTable.Rows)
			{
				entryID = Convert.ToInt32(r["EntryID"]);
				rows = table.Select("EntryID = " + entryID);
				
				if(rows.Length == 0)
				{
					r.Delete();
				}
			}
		}
		
		//----------------------------------------------------------------------------------------
		/// <summary>
		/// Submits item changes to the server.
		/// </summary>
		/// <param name="ds">DataSet containing information about the item</param>
		/// <returns>Returns item information such as new ID</returns>
		public DataSet SubmitItemChanges(DataSet ds) 
		{
			DataSet retVal = new DataSet();
			// The item ID comes from the first tsItems row.
			int itemID = Convert.ToInt32(ds.Tables["tsItems"].Rows[0][Col_ItemID]);
			
			int classID = 0;
			// When the submitted table has no ClassID column, the class is looked up through a
			// separate connection that the using block disposes. A class ID of 0 is treated as a
			// missing item.
			if(ds.Tables["tsItems"].Columns.Contains("ClassID"))
				classID = Convert.ToInt32(ds.Tables["tsItems"].Rows[0]["ClassID"]);
			else
				using(DBConnection conn = DBConnection.CreateConnection())
					classID = conn.GetItemClassID(itemID);

			if(classID == 0)
				throw new ItemNotExistsException();

			ItemAdapter itemAdapter = (ItemAdapter)ClassFactory.GetLocalDataAdapter(classID);
			itemAdapter.Connection = Connection;
			
			// Locks the item for editing: results 0 and -1 raise the errors named in the messages,
			// and any other result continues.
			switch(itemAdapter.Lock(itemID, true))
			{
				case 0:throw new ItemSaveException("Item is locked by another user");
				case -1:throw new ItemSaveException("Not enough permissions to change the item");
			}

			DataSet original = null;
			
			try
			{	
				// The whole stored item is loaded as the base into which the submitted tables are
				// merged before saving.
				original = itemAdapter.GetWholeItem(itemID, classID);
				
				DataTable cpTable = original.Tables["tsCustomProperties"];
				DataTable attTable = original.Tables["tsAttachments"];


				ItemInfoAdapter adapter = new ItemInfoAdapter(this.Connection);
				DataTable infoTable = null;
				
				// Each submitted table is offered to ItemInfoAdapter first, and any table it
				// returns is merged into the result. Otherwise, a table that also exists in the
				// stored item is merged into it. Attachments and custom properties go through
				// their sync methods; other tables copy every shared column of the row for itemID.
				foreach(DataTable table in ds.Tables)
				{
					infoTable = adapter.SubmitChanges(table);
					if(infoTable != null)
					{
						retVal.Merge(infoTable);
					}
					else
					if(original.Tables.Contains(table.TableName))
					{
						if(table.TableName == "tsAttachments")
						{
							SynchronizeAttachments(table, attTable);
						}
						else if(table.TableName == "tsCustomProperties")
						{
							SynchronizeCP(table, cpTable);
						}
						else if(original.Tables.Contains(table.TableName))
						{
							DataRow[] r1 = table.Select(@"ItemID" + "  = " + itemID);
							
							// A submitted table with no row for the item is skipped.
							if(r1.Length == 0)
								continue;
							
							DataTable updateTable = original.Tables[table.TableName];
							DataRow[] r2 = updateTable.Select(@"ItemID" + "  = " + itemID);
					
							foreach(DataColumn cSrc in table.Columns)
								if(updateTable.Columns.Contains(cSrc.ColumnName))
									r2[0][cSrc.ColumnName] = r1[0][cSrc];
						}
					}
					else adapter.SubmitChanges(table);
				}

				try
				{
					// The merged stored item is saved in one Update call, and its result goes into
					// retVal. The lock is released whether the save succeeds or fails.
					DataSet result = itemAdapter.Update(original);

					retVal.Merge(result);
					itemAdapter.Lock(itemID, false);
					
					result.Clear();
					result.Dispose();
					result = null;
				}
				catch
				{
					itemAdapter.Lock(itemID, false);
					throw;
				}
				finally
				{
					adapter = null;
				}
			}
			catch(Exception e)
			{
				itemAdapter.Lock(itemID, false);
				throw e;
			}
			finally
			{
				// The loaded item and the class adapter are disposed on every path.
				if(original != null)
				{
					original.Clear();
					original.Dispose();
					original = null;
				}
				
				if(itemAdapter != null)
				{
					itemAdapter.Dispose();
					itemAdapter = null;
				}
			}
			return retVal;
		}

		//----------------------------------------------------------------------------------------
		/// <summary>
		/// Get all shared folders.
		/// </summary>
		/// <returns></returns>
		public DataTable GetShared() 
		{
			// Delegates to a FolderAdapter on the same connection and disposes it after the call.
			FolderAdapter adapter = new FolderAdapter(Connection);
			try
			{
				return adapter.GetSharedFolders();
			}
			catch
			{
				throw;
			}
			finally
			{
				if(adapter != null)
				{
					adapter.Dispose();
					adapter = null;
				}
			}
		}

		//----------------------------------------------------------------------------------------
		/// <summary>
		/// Get shared state.
		/// </summary>
		/// <param name="folderID">Folder ID</param>
		/// <returns></returns>
		public virtual DataTable GetSharedState(int folderID)
		{
			// The base implementation returns null; overrides can supply shared-state data.
			return null;
		}
		
		//----------------------------------------------------------------------------------------
		/// <summary>
		/// Gets free/busy changes since specified ID.
		/// </summary>
		/// <param name="parentID">Parent ID</param>
		/// <param name="since">Since</param>
		/// <returns></returns>
		public virtual DataTable GetFreeBusyChangesSince(int parentID, DateTime since)
		{
			// The base implementation returns an empty table with an empty name.
			return new DataTable("");
		}
		
		//----------------------------------------------------------------------------------------
		/// <summary>
		/// Gets folder type for specified ID.
		/// </summary>
		/// <param name="folderID">Folder ID</param>
		/// <returns>0 - unknow ; 1 - privat ; 2 - public ; 3 - shared</returns>
		public int FolderHierarhyType(int folderID)
		{
			// Reads the name of the item's ancestor at AncestorLevel 3. No such row gives 0;
			// "Public" in any letter case gives 2; the current user's ID as text gives 1; anything
			// else gives 3.
			string sql = String.Format(@"SELECT I.name FROM tsTree T, tsItems I WHERE T.itemID = ? AND T.AncestorLevel = 3 AND 
		                                    AncestorID = I.ItemID");
			DBCommand cmd = Connection.CreateDBCommand(Connection.GetNormalizedCommandText(sql,"@ItemID"));
			cmd.AddParameter("@ItemID", folderID);
			object obj = cmd.ExecuteScalar();
			cmd.Dispose();
			cmd = null;

			if(obj == null || obj == DBNull.Value)
				return 0;

			string res = Convert.ToString(obj);

			if(String.Compare(res, "Public", true) == 0)
				return 2;

			if(String.Compare(res, Connection.CurrentUserID.ToString(), true) == 0)
				return 1;

			return 3;
		}
		
		//----------------------------------------------------------------------------------------
		/// <summary>
		/// Checks whether it is allowed to share attachments for the given folder.
		/// </summary>
		/// <param name="folderID">Folder ID</param>
		/// <returns></returns>
		public bool AttachmentsShared(int folderID)
		{
			DBCommand cmd = Connection.CreateDBCommand(Connection.GetNormalizedCommandText("SELECT AttachmentsShared FROM tsFolders WHERE ItemID = ?","@ItemID"));
			cmd.AddParameter("@ItemID", folderID);
			object o = cmd.ExecuteScalar();
			cmd.Dispose();
			cmd = null;

			// A NULL AttachmentsShared value counts as allowed.
			if(o == DBNull.Value)
				return true;

			return Convert.ToBoolean(o);
		}

		//----------------------------------------------------------------------------------------
		/// <summary>
		/// Synchronize attachments and custom properties.
		/// </summary>
		/// <param name="itemOld">Old Data</param>
		/// <param name="itemNew">New Data</param>
		private void SynchronizeItems(DataSet itemOld, DataSet itemNew)
		{
			// Attachments of the stored item that the submitted item lacks are imported into the
			// submitted table and then deleted, so they reach the adapter's Update as deleted
			// rows.
			DataTable oldTable = itemOld.Tables["tsAttachments"];
			DataTable newTable = itemNew.Tables["tsAttachments"];

			if(oldTable != null)
				foreach(DataRow r in oldTable.Rows)
					if(newTable.Select("EntryID = " + r["EntryID"]).Length == 0)
					{
						newTable.ImportRow(r);
						DataRow[] rt = newTable.Select("EntryID = " + r["EntryID"]);
						rt[0].Delete();
					}

			// A stored custom property counts as present when the submitted table has its EntryID,
			// or its Name for the same ItemID. Only absent ones are imported and deleted.
			oldTable = itemOld.Tables["tsCustomProperties"];
			newTable = itemNew.Tables["tsCustomProperties"];

			if(oldTable != null)
				foreach(DataRow r in oldTable.Rows)
					if(newTable.Select("EntryID = " + r["EntryID"]).Length == 0
						&& newTable.Select("Name = '" + Convert.ToString(r["Name"]).Replace("'", "''") + "'  AND ItemID = " + r[Col_ItemID]).Length == 0)
					{
						newTable.ImportRow(r);
						DataRow[] rt = newTable.Select("EntryID = " + r["EntryID"]);
						rt[0].Delete();
					}
		}

		//----------------------------------------------------------------------------------------
		/// <summary>
		/// Synchronizes item, merges item changes with changes in the database and 
		/// updates the database according to the merged data.
		/// </summary>
		/// <param name="item">DataSet</param>
		/// <returns>Returns new DataSet</returns>
		public virtual DataSet SynchronizeItem(DataSet item)
		{
			// A dataset without a tsItems table, or with an empty one, returns null without
			// opening a transaction.
			if(!item.Tables.Contains("tsItems"))
				return null;

			DataTable table = item.Tables["tsItems"];
			if(table.Rows.Count == 0)
				return null;
			
			DBConnection conn = Connection;

			IItemAdapter adapter = null;
			DataSet retVal = null;
			DataSet original = null;
			List<int> list = new List<int>();
			try
			{
				conn.Open(this);
				conn.BeginTransaction(this, System.Data.IsolationLevel.ReadUncommitted);

				// The first row's class ID selects the adapter used for all rows.
				int classID = Convert.ToInt32(table.Rows[0]["ClassID"]);
				
				adapter = (IItemAdapter)ClassFactory.GetDataAdapter(classID);
				((ItemAdapter)adapter).Connection = conn;

				// Exists maps each ItemID to an action. Rows mapped to AddRequest are marked added
				// and all others modified, and only the modified IDs are collected so their stored
				// versions can be loaded.
				Hashtable exist = adapter.Exists(table, Col_ItemID);
				int id;

				foreach(DataRow r in table.Rows)
				{
					// Deleted and detached rows are left as they are.
					if(r.RowState == DataRowState.Deleted || r.RowState == DataRowState.Detached)
						continue;
					id = Convert.ToInt32(r[Col_ItemID]);

					r.AcceptChanges();
					if((ItemActionsEnums)exist[id] == ItemActionsEnums.AddRequest)
					    r.SetAdded();
				    else
					{
					    r.SetModified();
						list.Add(id);
					}
				}
				exist.Clear();
				exist = null;
			
				int[] ids = new int[list.Count];
				list.CopyTo(ids);
				
				// Stored versions are loaded only when at least one row is an update, so a
				// submission of only new items skips SynchronizeItems.
				if(ids.Length > 0)
					original = adapter.GetWholeItems(ids);
				
				ids = null;

				if(original != null)
					SynchronizeItems(original, item);

				// The adapter writes the marked rows inside the open transaction; any failure
				// rolls back and rethrows.
				retVal = adapter.Update(item);

				conn.Commit(this);
				conn.Close(this);
			}
			catch
			{
				conn.Rollback(this);
				conn.Close(this);
				throw;
			}
			finally
			{
				if(original != null)
				{
					original.Clear();
					original.Dispose();
					original = null;
				}

				if(list != null)
				{
					list.Clear();
					list = null;
				}
			}

			return retVal;
		}

		//----------------------------------------------------------------------------------------
		/// <summary>
		/// Gets the list of item IDs stored in the specified column.
		/// </summary>
		/// <param name="table">DataTable containing IDs</param>
		/// <param name="columnName">Column Name</param>
		/// <returns></returns>
		private int[] RetrieveIDs(DataTable table, string columnName)
		{				
			// Returns one ID per row, and an empty table gives an empty array. The first value
			// that cannot be converted is logged and makes the whole result null.
			int[] retVal = new int[table.Rows.Count];
			int count = 0;

			foreach(DataRow r in table.Rows)
			{
				try
				{
					retVal[count++] = Convert.ToInt32(r[columnName]); 
				}
				catch(Exception exc)
				{
					TSLogger.LogError("Unable to retrieve item ID from table. ID column's value: ", exc);	
					return null;
				}
			}
			return retVal;
		}
		
		//----------------------------------------------------------------------------------------
		/// <summary>
		/// Deletes items stored in the DataTable.
		/// </summary>
		/// <param name="table">Item Changes</param>
		/// <param name="columnName">Column Name</param>
		/// <returns></returns>
		public DataTable Delete(DataTable table, string columnName)
		{
			// Returns null when any ID cannot be read; otherwise returns the per-item result table
			// of Delete(int[]).
			int[] IDs = RetrieveIDs(table, columnName);
			if(IDs == null)
				return null;

			return Delete(IDs);
		}
		
		//----------------------------------------------------------------------------------------
		/// <summary>
		/// Deletes items with the given IDs.
		/// </summary>
		/// <param name="IDs">IDs of items to be deleted.</param>
		/// <returns></returns>
		public DataTable Delete(int[] IDs)
		{
			lock(DBConnection.LockObject)
			{
				// Result codes per ID: 1 when the item does not exist, 2 when it was locked and
				// deleted, 8 when Lock returned 0, and 4 when Lock returned -1 or any step threw.
				DataTable res = new DataTable("DeletedItems");
				res.Columns.Add(Col_ItemID, typeof(int));
				res.Columns.Add(Col_ItemState, typeof(int));

				ItemAdapter iAdapter = new ItemAdapter(Connection);
				DataRow row = null;

				// A null array gives an empty result table.
				if(IDs != null)
					foreach(int i in IDs)
					{
						row = res.NewRow();
						row[Col_ItemID] = i;
						try
						{
							if(iAdapter.Exists(i) == 0)
							{
								row[Col_ItemState] = 1; 
							}
							else
							{
								int stat = iAdapter.Lock(i, true);
								if(stat == -1)
								{
									row[Col_ItemState] = 4; 
								}
								else if(stat != 0)
								{
									iAdapter.Delete(i);
									row[Col_ItemState] = 2; 
								}
								else
								{
									row[Col_ItemState] = 8; 
								}
							}
						}
						catch 
						{
							row[Col_ItemState] = 4; 
						}
						finally
						{
							// The row is added and the lock released in finally, so every ID gets
							// a result row, including IDs that were never locked.
							res.Rows.Add(row);
							iAdapter.Lock(i, false);
						}
					}
				
				if(iAdapter != null)
				{
					iAdapter.Dispose();
					iAdapter = null;
				}

				return res;
			}
		}
	}
}
