/*
 * Keeps the change-tracking tables current for one item table. tsUpdatedItems marks each
 * item/parent pair with a status, and tsUpdatedFields holds one row per changed field name with
 * its revision and modification time. UpdatedItemsForUpdate takes a row that is about to be saved
 * and marks its pair Modified. It then loads the stored row with the highest revision and records
 * each column whose value differs. SetUpdated sets an explicit status instead: it removes the mark
 * when the status is None and carries a Deleted status to tsTree ancestors. All queries go through
 * the Connection property, which is filled lazily, and the helper adapters are handed that same
 * connection on every read.
 */
using System;
using System.Data;
using System.Data.Common;

using TeamServer;

using TeamServer.Configuration;
using TeamServer.Classes.Factory;
using TeamServer.Interfaces;
using TeamServer.Logger;
using TeamServer.Utils;


namespace TeamServer.Data {
	public class UpdatedItemsTrigger : IDisposable
	{

		//
		// utility constansts
		//
		public const string UITABLE  = "tsUpdatedItems";
		/// <summary>
		/// When a row's table has a column with this name, UpdatedItemsForUpdate returns at once
		/// and records nothing for that row.
		/// </summary>
		public const string SUBMIT   = "_SC";

		//
		// Instance variables
		//
		private DBConnection conn = null;
		private DbDataAdapterHelper dataAdapterHelper = null;
		private bool doNotCheckPermissions = false;
		protected string table;
		protected int    classID;
		protected ClassInfo cInfo = null;
		private   string pref = null;
		private TreeAdapter treeAdapter = null;
		private  UserGroupTriggers userGroupTriggers = null;
		private  PermissionAdapter permissionAdapter = null;
		private  AccountTriggers accountTriggers = null;
		/// <summary>
		/// Without a connection from the constructor or the setter, the first read takes one from
		/// DBConnection.GetConnection() and keeps it for later calls.
		/// </summary>
		public    DBConnection Connection {
			get {
				if (conn == null) {
					conn = DBConnection.GetConnection();
				}
				return conn;
			}
			set {
				conn = value;
			}
		}

		protected DbDataAdapterHelper DataAdapterHelper {
			get {
				if (dataAdapterHelper == null) {
					dataAdapterHelper = new DbDataAdapterHelper();
				}
				return dataAdapterHelper;
			}
		}
		public bool DoNotCheckPermissions 
		{
			get {return doNotCheckPermissions;}
			set {doNotCheckPermissions = value;}
		}

		/// <summary>
		/// Looked up from classID on first use and cached, so classID must be set before the first
		/// read.
		/// </summary>
		protected ClassInfo classInfo 
		{
			get {
				if (cInfo == null) {
					cInfo = ClassFactory.GetClassInfo(classID);
				}
				return cInfo;
			}
		}
		/// <summary>
		/// Cached table alias plus an underscore, put in front of every column name stored in
		/// tsUpdatedFields.
		/// </summary>
		private string  prefix
		{
			get {
				if (pref == null) {
					pref = classInfo.TableAlias + "_";
				}
				return pref;
			}
		}

		/// <summary>
		/// The adapter is created once but gets the current Connection on every read, so it follows
		/// a connection later assigned through the setter; the three properties below work the same
		/// way.
		/// </summary>
		protected TreeAdapter TreeAdapter
		{
			get
			{
				if (treeAdapter == null)
				{
					treeAdapter = new TreeAdapter();
				}
				treeAdapter.Connection = this.Connection;
				return treeAdapter;
			}
		}

		protected UserGroupTriggers UserGroupTriggers
		{
			get
			{
				if (userGroupTriggers == null)
				{
					userGroupTriggers = new UserGroupTriggers("tsUserGroups" );
				}
				userGroupTriggers.Connection = this.Connection;
				return this.userGroupTriggers ;

			}
		}

		protected PermissionAdapter PermissionAdapter
		{
			get
			{
				if (permissionAdapter == null)
				{
					permissionAdapter = new PermissionAdapter();
				}
				permissionAdapter.Connection = this.Connection;
				return this.permissionAdapter;
			}
		}

		protected AccountTriggers AccountTriggers
		{
			get
			{
				if (accountTriggers == null)
				{
					accountTriggers = new AccountTriggers("tsAccounts"  );
				}
				accountTriggers.Connection = this.Connection;
				return this.accountTriggers;
			}
		}

		/// <summary>
		/// The single ? placeholder takes an ItemID. The statement also serves as the adapter's
		/// select command when tsUpdatedFields is saved.
		/// </summary>
		private string	sql_selectUpdatedFields = 
			"SELECT * FROM tsUpdatedFields WHERE ItemID = ?";
		private const	string sqlInsert =
				"INSERT INTO tsUpdatedItems\r\n "+
				"                 (UserID, ItemID, ParentID, Status, DateCreated  ) VALUES (?, ?, ?, ?, ? )";
		private const	string	sqlUpdate =
				"UPDATE tsUpdatedItems SET Status = ?, DateCreated = ?  WHERE ItemID = ? AND ParentID = ?";

		/// <summary>
		/// Without a connection argument, the Connection getter supplies one on first use.
		/// </summary>
		public UpdatedItemsTrigger(int classID, string tableName){
			table = tableName ; this.classID = classID;
		}
		public UpdatedItemsTrigger(DBConnection conn, int classID, string tableName){
			this.conn = conn; table = tableName ; this.classID = classID;
		}
		public void Dispose (){
		}

		/// <summary>
		/// Makes sure a tsUpdatedItems row exists for the pair and has the status Modified, then
		/// saves it at once.
		/// </summary>
		private DataRow  GetItemForUpdate(int itemID, int parentID){

			DataRow upItemRow = null;
			DataTable upItems = new DataTable();
			DBConnection conn = Connection;

			// get itemsForUpdate: pair { parentID, ItemID }
			string sql= conn.GetNormalizedCommandText(
				"SELECT * FROM tsUpdatedItems WHERE ItemID = ? AND ParentID = ?","@ItemID,@ParentID");
			DBCommand chk = conn.CreateDBCommand(sql);
			chk.AddParameter("@ItemID", DbType.Int32, itemID );
			chk.AddParameter("@ParentID", DbType.Int32, parentID );

			int rows = DataAdapterHelper.FillDataTable(upItems, chk, conn);
			chk.Dispose();
			chk = null;

			// There is no row yet, so a new one records the current user and the present time.
			if   (rows == 0) {

				upItemRow = upItems.NewRow();
				upItemRow["ItemID"] = itemID;
				upItemRow["ParentID"] = parentID;
				upItemRow["Status"] = UpdatedItemStatus.Modified;
				upItemRow["UserID"] = Connection.CurrentUserID;
				upItemRow["DateCreated"] = DateTime.Now;
				upItems.Rows.Add(upItemRow);

			} else  {

				upItemRow = upItems.Rows[0];
				upItemRow["Status"] = UpdatedItemStatus.Modified;
				// An existing row keeps its DateCreated and only gets the current time when that
				// field is null.
				if (upItemRow.IsNull("DateCreated")) upItemRow["DateCreated"] = DateTime.Now;
			}

			// save tsUpdatedItems
			System.Data.Common.DbDataAdapter da = conn.CreateDataAdapter();
			// ItemID and ParentID are passed as the key columns from which the adapter builds its
			// write commands.
			conn.SetAdapterCommandsFromCommand(da,
				conn.GetNormalizedCommandText("SELECT * FROM tsUpdatedItems WHERE ItemID = ? AND ParentID = ?",
				"@ItemID,@ParentID"), 
				new string[] { "ItemID", "ParentID" } );

			DataAdapterHelper.UpdateDataTable(upItems, da, conn);
			da.Dispose();
			da = null;

			return upItemRow;

		}

		public DataTable GetFieldsForUpdate(int itemID) {

			// Returns null rather than an empty table for item 0; UpdatedItemsForUpdate never gets
			// here with 0 because it returns earlier.
			if (itemID ==0) return null;

			DataTable updTable = new DataTable();

			DBConnection conn = this.Connection;

			string sqlString = conn.GetNormalizedCommandText(sql_selectUpdatedFields,"@ItemID");
			DBCommand  upd = conn.CreateDBCommand(sqlString);
			upd.AddParameter("@ItemID", DbType.Int32, itemID);

			DataAdapterHelper.FillDataTable(updTable, upd, conn);
			upd.Dispose();
			upd = null;
			return updTable;
		}
		/// <summary>
		/// Returns only the field rows modified after the given time, with the bound lowered by 100
		/// ms.
		/// </summary>
		public DataTable GetFieldsForUpdate(int itemID, DateTime time) {

			DataTable updTable = new DataTable();

			DBConnection conn = this.Connection;
			string sqlString = sql_selectUpdatedFields + " AND DateModified > ?" ;
			sqlString = conn.GetNormalizedCommandText(sqlString,"@ItemID,@DateModified");
			DBCommand  upd = conn.CreateDBCommand(sqlString);
			upd.AddParameter("@ItemID", itemID);
                        // subtract 100 ms from time to compensate for ACCESS timestamping
                        upd.AddParameter("@DateModified", time.AddMilliseconds(- 100));

			DataAdapterHelper.FillDataTable(updTable, upd, conn);
			upd.Dispose();
			upd = null;
			return updTable;
		}
		/// <summary>
		/// Loads every stored revision of the item and returns the row with the highest Revision,
		/// or null when the table has no row for itemID.
		/// </summary>
		private  DataRow GetItem(int itemID){

			DataTable	upItems = new DataTable();
			DBConnection conn = Connection;

			DBCommand chk = conn.CreateDBCommand(
				conn.GetNormalizedCommandText("SELECT * FROM " + table + " WHERE ItemID = ?","@ItemID")
				);
			chk.AddParameter("@ItemID", DbType.Int32, itemID );

			DataAdapterHelper.FillDataTable(upItems, chk, conn);
			chk.Dispose();
			chk = null;

			// get max Revision
			DataRow[] rows = upItems.Select("Revision = MAX(Revision)");
			if (rows.Length  == 0) {
				return null;
			}
			return rows[0];
		}
		/// <summary>
		/// These field names are matched without regard to case and are never recorded as changed.
		/// </summary>
		private bool IsBuiltin(string field){
			string[] builtins = {	"ItemSize", "DateCreated", "LockedBy" } ;

			foreach(string b in builtins) {
				if (string.Compare(b,field,true) == 0) return true;
			}
			return false;
		}
		/// <summary>
		/// Compares the incoming row column by column against the stored highest revision and
		/// writes the names of changed columns to tsUpdatedFields.
		/// </summary>
		protected virtual void UpdatedItemsForUpdate(DataRow row){

			if(row.Table.Columns.Contains(SUBMIT)) return; // do not update updateTable

			int itemID = (int) row["ItemID"];
			if (itemID == 0) return ; //don't update new items

			// A table without a ParentID column leaves parentID at 0, and then no tsUpdatedItems
			// mark is made.
			int parentID = 0;
			if(row.Table.Columns.Contains("ParentID"))
				parentID = (int) row["ParentID"];
			int revision = (int) row["Revision"];

			if (parentID != 0) GetItemForUpdate(itemID, parentID);

			// itemID is not 0 here, so this returns a table and not null.
			DataTable updTable = GetFieldsForUpdate(itemID);
			DataRow oldRow = GetItem(itemID);
			if (oldRow == null)
			{	//this table row was just inserted into DB
				// SetAdded only works on a row whose state is Unchanged, so AcceptChanges must
				// come first; the row ends up in the Added state.
				row.AcceptChanges();
				row.SetAdded();
				return;
			}
			// {0} is filled per column with the prefixed name, which the LIKE matches literally
			// unless it holds % or _ wildcards.
			string filter = "ItemID = " + itemID + " AND FieldName LIKE '{0}'";
			foreach(DataColumn col in row.Table.Columns) {
				// The row and the stored row are matched by column name; a column the stored
				// table lacks (a client's extra column) records no change.
				if (!oldRow.Table.Columns.Contains(col.ColumnName)) continue;
				// Equals is not enough by itself: arrays are compared by reference, and boxed
				// values of different numeric types never match.
				bool eq = 	row[col].Equals(oldRow[col.ColumnName])	;
                if (!eq
                    && row[col].GetType() == typeof(byte[]))
                {   // if byte arrays compare values
                    // Only reached when the current value is a byte array. A stored null counts as
                    // an empty array, so an empty array saved over a null counts as unchanged.
                    byte[] cur = row[col] == DBNull.Value ? new Byte[0] : (byte[])row[col];
                    byte[] old = oldRow[col.ColumnName] == DBNull.Value ? new Byte[0] : (byte[])oldRow[col.ColumnName];
                    if (cur.Length == old.Length)
                    {
                        eq = true;
                        int i;
                        for (i = 0; i < cur.Length; i++)
                        {
                            if (cur[i] != old[i])
                            {
                                eq = false;
                                break;
                            }
                        }
                    }
                }
                // compare objects fails for Decimal and Int32 type
                else if (!eq ) 
					eq = row[col].ToString() == oldRow[col.ColumnName].ToString();
  
                // For example, if an Int32 5 is compared with a Decimal 5, Equals fails but both
                // print as "5", so the column is not recorded.
                if(!eq && ! IsBuiltin(col.ColumnName)) {
					
					// A field already recorded gets its rows updated in place, so no duplicate row
					// is made for a field.
					DataRow[] oldFields = updTable.Select(string.Format(filter,prefix + col.ColumnName)) ;
					if (oldFields.Length == 0) {
						DataRow newField = updTable.NewRow();
						newField["ItemID"] = itemID;
						newField["Revision"] = revision;
						newField["FieldName"] = prefix + col.ColumnName;
						newField["DateModified"] = DateTime.Now ;
						updTable.Rows.Add(newField);
					}
					else
						foreach(DataRow r in  oldFields) {
                            r["DateModified"] = DateTime.Now;
                            r["Revision"] = revision;
                        }

				}
			}
			// Nothing is written unless at least one field row exists, whether new or loaded.
			if (updTable != null && updTable.Rows.Count > 0) {
				DBConnection conn = Connection;
				DbDataAdapter da = conn.CreateDataAdapter();
				string cmd = conn.GetNormalizedCommandText(sql_selectUpdatedFields,"@ItemID");
				// ItemID and FieldName together identify a tsUpdatedFields row when the adapter
				// writes it back.
				conn.SetAdapterCommandsFromCommand(da, cmd, new string [] {"ItemID", "FieldName"} );
				DataAdapterHelper.UpdateDataTable(updTable, da, conn);
				da.Dispose();
				da = null;
			}
		}

		/// <summary>
		/// Inserts a mark that records the current user and the present time as DateCreated.
		/// </summary>
		protected void AddUpdated(int itemID, int parentID, int status) 
		{

			int userID = Connection.CurrentUserID;
			DBCommand cmdInsert = Connection.CreateDBCommand(
					Connection.GetNormalizedCommandText(sqlInsert,"@UserID,@ItemID,@ParentID,@Status,@DateCreated,@DevGUID,@AppGUID")
				);
			cmdInsert.AddParameter("@UserID", userID);
			cmdInsert.AddParameter("@ItemID", itemID);
			cmdInsert.AddParameter("@ParentID", parentID);
			cmdInsert.AddParameter("@Status", status);
			cmdInsert.AddParameter("@DateCreated", DateTime.Now);
			cmdInsert.ExecuteNonQuery();
			cmdInsert.Dispose();
			cmdInsert = null;
		}

		/// <summary>
		/// Overwrites the status of the pair and sets DateCreated to the present time.
		/// </summary>
		protected void EditUpdated(int itemID, int parentID, int status)
		{
			DBCommand cmdUpdate = Connection.CreateDBCommand(
					Connection.GetNormalizedCommandText(sqlUpdate,"@Status1,@DateCreated1,@ItemID2,@ParentID2")
					);
			cmdUpdate.AddParameter("@Status1", status);
			cmdUpdate.AddParameter("@DateCreated1", DateTime.Now);
			cmdUpdate.AddParameter("@ItemID2", itemID);
			cmdUpdate.AddParameter("@ParentID2", parentID);
			cmdUpdate.ExecuteNonQuery();
			cmdUpdate.Dispose();
			cmdUpdate = null;

		}
	
		/// <summary>
		/// Set ItemID as Updated
		/// If status is Deleted, then all elements that have ItemID as ancestor
		/// get chedked as Deleted.
		/// </summary>
		public void SetUpdated(int itemID, int parentID, int status) 	{
			// See if this update in the database
			string sqlString = Connection.GetNormalizedCommandText(
				"SELECT COUNT(*) FROM tsUpdatedItems " +
				" WHERE ItemID = ? AND ParentID = ?","@ItemID1,@ParentID1");

			// The count decides between three paths: edit the mark, delete it, or add a new one.
			DBCommand chk = Connection.CreateDBCommand(sqlString);
			chk.AddParameter("@ItemID1", itemID);
			chk.AddParameter("@ParentID1", parentID);
			// When a mark exists, a status of None removes it and any other status overwrites it.
			if ((int)chk.ExecuteScalar() > 0)
			{
				if (status != (int)UpdatedItemStatus.None)
					EditUpdated(itemID, parentID, status);
				else
					DeleteUpdated(itemID, parentID);
			}
			else
				// a Client ItemID has better be added by a client, because otherwise
				// the item will never be transfered to the client and the item
				// will never be marked as Added at the client, possibly resulting
				// in a conflict when it is added at the server later.
				if (DBConnection.IsFromServer(itemID) && status != (int)UpdatedItemStatus.None)
					AddUpdated(itemID, parentID, status);

			// The count command is disposed only after the add, edit or delete step is done.
			chk.Dispose();
			chk = null;
		
			// A deletion spreads to tsUpdatedItems rows whose item is an ancestor of itemID in
			// tsTree and whose status is not 2. The same status value 2 is written to them. The
			// item's own tree row (every item is its own ancestor) is left out: its mark stays
			// Deleted, which the synchronisation looks for.
			if (status == (int)UpdatedItemStatus.Deleted)
			{
				// Delete all children...
				DBCommand childrenCmd = Connection.CreateDBCommand(Connection.GetNormalizedCommandText(
					"SELECT U.ItemID FROM tsTree T, tsUpdatedItems U " +
					" WHERE T.ItemID = ? AND T.AncestorID = U.ItemID AND T.AncestorID <> T.ItemID AND U.Status <> 2","@ItemID"));
				childrenCmd.AddParameter("@ItemID", itemID);
				DataTable children = new DataTable("ItemIDs");
				int rows = DataAdapterHelper.FillDataTable(children, childrenCmd, Connection);
				childrenCmd.Dispose();
				childrenCmd = null;
				if (rows > 0)
				{
					DBCommand childDeleteCmd = Connection.CreateDBCommand(
						Connection.GetNormalizedCommandText("UPDATE tsUpdatedItems SET Status = 2 WHERE ItemID = ?","@ItemID"));
					// One command is prepared here and run once per row found, with only the
					// parameter value changing each time.
					childDeleteCmd.AddParameter("@ItemID", 0);
					foreach (DataRow dr in children.Rows)
					{
						// Convert.ToInt32 accepts whatever numeric type the provider returns for
						// the ItemID column.
						childDeleteCmd.Parameter(0).Value = Convert.ToInt32(dr[0]);
						childDeleteCmd.ExecuteNonQuery();
					}
					childDeleteCmd.Dispose();
					childDeleteCmd = null;
				}
				children.Clear();
				children.Dispose();
				children = null;
			}
		}
		/// <summary>
		/// Removes the tsUpdatedItems mark for one item/parent pair.
		/// </summary>
		private void DeleteUpdated(int itemID, int parentID) {
			DBCommand cmdDel = null;
			try {
				string sqlString = "DELETE FROM tsUpdatedItems" +
					" WHERE ItemID = ? AND ParentID = ?" ;
				// Uses the conn field directly. SetUpdated, the only caller, reads Connection
				// first, so the field is already filled.
				cmdDel = conn.CreateDBCommand(sqlString);

				cmdDel.AddParameter("ItemID", itemID);
				cmdDel.AddParameter("ParentID", parentID);
				cmdDel.ExecuteNonQuery();
			}
			finally {
				if (cmdDel != null) {
					cmdDel.Dispose();
					cmdDel = null;
				}
			}
		}

	}
}
