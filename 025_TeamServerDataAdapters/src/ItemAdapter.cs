using System;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.IO;

using TeamServer.Configuration;
using TeamServer.Logger;
using TeamServer.Classes;
using TeamServer.Data;
using TeamServer.Interfaces;

using TeamServer.Classes.Factory;
using TeamServer.Utils;

namespace TeamServer.DataAdapters {
	/// <summary>
	/// Derives from MarshalByRefObject, so remote callers work with this instance by reference. It
	/// implements the item, generic and server item adapter contracts plus IDisposable, and its
	/// virtual members (Create, the Before/After hooks, DoUpdate, getItem, PermitAttachments,
	/// Update) are the points where a class-specific adapter can change behaviour.
	/// </summary>
	public class ItemAdapter : MarshalByRefObject, IItemAdapter, IGenericAdapter, IServerItemAdapter, IDisposable {
		/// <summary>
		/// Column names of tsItems used as DataRow and DataColumn keys across the class;
		/// CopyDataTable compares ItemID and Revision ignoring case, while most other lookups use
		/// these strings as written.
		/// </summary>
		public const string
			ITEM = "ItemID",
			REVISION = "Revision",
			PARENT = "ParentID",
			NAME = "Name",
			CLASS = "ClassID",
			OWNER = "OwnerID",
			INDELIBLE = "Indelible",
			PUBLISHED = "Published",
			DELETED = "Deleted",
			DATEMODIFIED = "DateModified",
			ITEMSIZE = "ItemSize",
			TOTALSIZE = "TotalSize";

		protected static object splitDataSetLock = new object();
		
		/// <summary>
		/// Name given to the DataTables built by the history queries; getItemHistory also selects
		/// FROM this name, so setting it to another table makes history come from that table.
		/// </summary>
		public virtual string TableName {
			get { return this.tblName; }
			set { this.tblName = value; }
		}
        /// <summary>
        /// These table names double as DataSet table names and, through SplitDataSet, as relation
        /// names, so ds.Relations[tblCP] and GetChildRows(tblAttachment) only work because the
        /// names match.
        /// </summary>
        public const string tblItem = "tsItems";
		private const string tblCP = "tsCustomProperties";
		private const string tblAttachment = "tsAttachments";
		private const string tblTree = "tsTree";
		protected string tblName = tblItem;	
		
		public virtual string TableFriendlyName { get { return "tsItems"; } }

		public const string dsItem = "tsItems";

		/// <summary>
		/// ItemsClassID marks the base item class in the trigger lookup and in UpdateChanges;
		/// GroupClassID and UserClassID filter permission owners in GetPermissionOwners.
		/// </summary>
		private const int ItemsClassID = 1;
		private const int GroupClassID = 5;
		private const int UserClassID = 6;

		/// <summary>
		/// Select-all prefix for tsItems under alias I.
		/// </summary>
		private const string sqlAllItem = "SELECT I.* ";
		private const string sqlAllFromItem = sqlAllItem + " FROM tsItems I ";
		/// <summary>
		/// Appended to most WHERE templates to leave out rows flagged Deleted; {0} is filled with a
		/// table alias by string.Format, so the flag of that aliased table is tested.
		/// </summary>
		private string WhereSQL = " AND ({0}.Deleted = 0)";

		/// <summary>
		/// Each template below comes in two forms. Non-MSSQL clients get ? markers, which bind by
		/// the order parameters are added; MSSQL gets named parameters. Parameters must therefore
		/// be added in the order the markers appear; sqlLock, for example, needs LockedBy, ItemID
		/// and then LockedBy2.
		/// </summary>
		protected string WhereParentAndClassSQL {
			get { return Connection.DbClient != DbClient.MSSQL ? " FROM tsItems I WHERE A.ParentID = ? AND A.ClassID = ? " + WhereSQL : " FROM tsItems I WHERE A.ParentID = @ParentID AND A.ClassID = @ClassID " + WhereSQL; }
		}

		protected string WhereParentSQL {
			get { return Connection.DbClient != DbClient.MSSQL ? " WHERE {0}.ParentID = ? " + WhereSQL : " WHERE {0}.ParentID = @ParentID " + WhereSQL; }
		}

		protected string WhereParentContainerSQL {
			get { return Connection.DbClient != DbClient.MSSQL ? " FROM tsItems A, tsClasses b WHERE A.ParentID=? AND I.ClassID=b.ClassID AND b.IsContainer=1 " : " FROM tsItems A, tsClasses b WHERE A.ParentID=@ParentID AND I.ClassID=b.ClassID AND b.IsContainer=1 "; }
		}

		protected string WhereItemSQL {
			get { return Connection.DbClient != DbClient.MSSQL ? " WHERE {0}.ItemID = ? " + WhereSQL : " WHERE {0}.ItemID = @ItemID " + WhereSQL; }
		}
		
		protected string WhereClassSQL {
			get { return Connection.DbClient != DbClient.MSSQL ? " WHERE {0}.ClassID = ? " + WhereSQL : " WHERE {0}.ClassID = @ClassID " + WhereSQL; }
		}
		
		protected string sqlDelete {
			get { return Connection.DbClient != DbClient.MSSQL ? "DELETE FROM {0} WHERE ItemID = ?" : "DELETE FROM {0} WHERE ItemID = @ItemID"; }
		}

		/// <summary>
		/// Changes the Deleted flag only while the row is locked by the given user, so an
		/// affected-row count of 0 tells the caller it does not hold the lock.
		/// </summary>
		protected string sqlMarkDeletedItem {
			get { return Connection.DbClient != DbClient.MSSQL ? "UPDATE tsItems "
				+ " SET Deleted = ? WHERE ItemID = ? AND LockedBy = ?" : "UPDATE tsItems "
				+ " SET Deleted = @Deleted WHERE ItemID = @ItemID AND LockedBy = @LockedBy"; }
		}

		protected string sqlMarkDeletedParent {
			get { return Connection.DbClient != DbClient.MSSQL ? "UPDATE tsItems SET Deleted = ? WHERE ParentID = ?" : "UPDATE tsItems SET Deleted = @Deleted WHERE ParentID = @ParentID"; }
		}

		/// <summary>
		/// The OwnerID condition means only the owner can change Published; for anyone else the
		/// update matches no row.
		/// </summary>
		protected string sqlPublishItem {
			get { return Connection.DbClient != DbClient.MSSQL ? "UPDATE tsItems SET Published = ? WHERE ItemID = ? AND OwnerID = ?" : "UPDATE tsItems SET Published = @Published WHERE ItemID = @ItemID AND OwnerID = @OwnerID"; }
		}

		/// <summary>
		/// Takes the lock only when the item is free (0 or NULL) or already held by the same user,
		/// so locking twice is harmless; 0 affected rows means another user holds it or the item is
		/// missing. MSSQL needs a second named parameter for the repeated user ID.
		/// </summary>
		protected string sqlLock {
			get { return Connection.DbClient != DbClient.MSSQL ? "UPDATE tsItems SET LockedBy = ? WHERE ItemID = ? AND (LockedBy = 0 OR LockedBy = ? OR LockedBy IS NULL)" : "UPDATE tsItems SET LockedBy = @LockedBy WHERE ItemID = @ItemID AND (LockedBy = 0 OR LockedBy = @LockedBy2 OR LockedBy IS NULL)"; }
		}

		/// <summary>
		/// Same rule as sqlLock for a set of items; {0} receives the placeholder list built by
		/// DBCommand.In2Parameters.
		/// </summary>
		protected string sqlLockPacket {
			get { return Connection.DbClient != DbClient.MSSQL ? "UPDATE tsItems SET LockedBy = ? WHERE ItemID IN ({0}) AND (LockedBy = 0 OR LockedBy = ? OR LockedBy IS NULL)" : "UPDATE tsItems SET LockedBy = @LockedBy WHERE ItemID IN ({0}) AND (LockedBy = 0 OR LockedBy = @LockedBy2 OR LockedBy IS NULL)"; }
		}

		/// <summary>
		/// Clears the lock only if this user holds it or it is already 0; a lock held by someone
		/// else stays and the count is 0.
		/// </summary>
		protected string sqlUnLock {
			get { return Connection.DbClient != DbClient.MSSQL ? "UPDATE tsItems SET LockedBy = 0 WHERE (LockedBy = ? OR LockedBy = 0) AND ItemID = ?" : "UPDATE tsItems SET LockedBy = 0 WHERE (LockedBy = @LockedBy OR LockedBy = 0) AND ItemID = @ItemID"; }
		}

		/// <summary>
		/// Batch form of sqlUnLock over an ID list spliced into {0}.
		/// </summary>
		protected string sqlUnLockPacket {
			get { return Connection.DbClient != DbClient.MSSQL ? "UPDATE tsItems SET LockedBy = 0 WHERE (LockedBy = ? OR LockedBy = 0) AND ItemID IN ({0})" : "UPDATE tsItems SET LockedBy = 0 WHERE (LockedBy = @LockedBy OR LockedBy = 0) AND ItemID IN ({0})"; }
		}

		/// <summary>
		/// Optimistic revision bump: the row matches only when its stored revision equals the
		/// expected previous value and the item is locked by the user; UpdateRevision passes
		/// revision - 1 as that value.
		/// </summary>
		protected string sqlUpdateRevision {
			get { return Connection.DbClient != DbClient.MSSQL ? "UPDATE tsItems SET Revision = ? WHERE ItemID = ? AND Revision = ? AND LockedBy = ?" : "UPDATE tsItems SET Revision = @Revision WHERE ItemID = @ItemID AND Revision = @Revision2 AND LockedBy = @LockedBy"; }
		}

		/// <summary>
		/// Fixed tsItems insert with columns in the order ItemID, ClassID, OwnerID, ParentID, Name,
		/// Revision, DateModified, Published, which is also the order values must be bound for ?
		/// markers.
		/// </summary>
		protected string InsertItemsSQL {
			get { return Connection.DbClient != DbClient.MSSQL ? "INSERT INTO tsItems (ItemID,ClassID,OwnerID,ParentID,Name,Revision,DateModified,Published) VALUES(?,?,?,?,?,?,?,?)" : "INSERT INTO tsItems (ItemID,ClassID,OwnerID,ParentID,Name,Revision,DateModified,Published) VALUES(@ItemID,@ClassID,@OwnerID,@ParentID,@Name,@Revision,@DateModified,@Published)"; }
		}

		protected string sqlMoveItem {
			get { return Connection.DbClient != DbClient.MSSQL ? "UPDATE tsItems SET ParentID=? WHERE ItemID=?" : "UPDATE tsItems SET ParentID=@ParentID WHERE ItemID=@ItemID";	}
		}

		protected string sqlMoveRenameItem {
			get { return Connection.DbClient != DbClient.MSSQL ? "UPDATE tsItems SET ParentID=?, [Name]=? WHERE ItemID=?"
				: "UPDATE tsItems SET ParentID=@ParentID, [Name]=@Name WHERE ItemID=@ItemID";	}
		}

		/// <summary>
		/// Matches one specific revision of an item in the aliased table {0}.
		/// </summary>
		protected string WhereItemAndRev {
			get { return Connection.DbClient != DbClient.MSSQL ? " WHERE {0}.ItemID = ? AND {0}.Revision  = ?" : " WHERE {0}.ItemID = @ItemID AND {0}.Revision  = @Revision"; }
		}

		/// <summary>
		/// Both templates splice values into the text: {1} is an integer item ID or a list of
		/// parameter placeholders, not a marker.
		/// </summary>
		protected const string WhereItem2 = " WHERE {0}.ItemID = {1}";
		protected const string WhereItems = " WHERE {0}.ItemID IN ({1})";

		protected string WhereItem {
			get { return Connection.DbClient != DbClient.MSSQL ? " WHERE {0}.ItemID = ?" : " WHERE {0}.ItemID = @ItemID"; }
		}

		protected string WhereEntry {
			get { return Connection.DbClient != DbClient.MSSQL ? " WHERE EntryID = ?" : " WHERE EntryID = @EntryID"; }
		}

		/// <summary>
		/// Class this adapter currently works with; starts as the base item class 1.
		/// </summary>
		private int classID = 1;
		private ITrigger trigger;
		private DBConnection conn = null;

		/// <summary>
		/// Taken from DBConnection.GetConnection on first use unless a connection came through the
		/// constructor or the setter; every helper adapter and command uses this value, so
		/// assigning a new connection redirects all later work.
		/// </summary>
		public virtual DBConnection Connection {
			get {
				if (conn == null) {
					conn = DBConnection.GetConnection();
				}
				return conn;
			}

			set { conn = value; }
		}

		/// <summary>
		/// Created once on demand and reused for every fill and update in this instance.
		/// </summary>
		protected DbDataAdapterHelper DataAdapterHelper {
			get {
				if (dataAdapterHelper == null) {
					dataAdapterHelper = new DbDataAdapterHelper();
				}
				return dataAdapterHelper;
			}
		}
        private DbDataAdapterHelper dataAdapterHelper;

		/// <summary>
		/// Lazily created; the getter reassigns Connection on every access so the triggers follow
		/// whichever connection this adapter holds at that moment. The helper getters below use the
		/// same pattern.
		/// </summary>
		protected ItemTriggers ItemTriggers {
			get {
				if (itemTriggers == null) {
					itemTriggers = new ItemTriggers();
				}
				itemTriggers.Connection = this.Connection;
				return itemTriggers;
			}
		}
        private ItemTriggers itemTriggers;

		protected UserTriggers UserTriggers {
			get {
				if (userTriggers == null) {
					userTriggers = new UserTriggers("tsUsers");
				}
				userTriggers.Connection = this.Connection;
				return userTriggers;
			}
		}
        private UserTriggers userTriggers;

		protected UserGroupTriggers UserGroupTriggers {
			get {
				if (userGroupTriggers == null) {
					userGroupTriggers = new UserGroupTriggers("tsUserGroups");
				}
				userGroupTriggers.Connection = this.Connection;
				return userGroupTriggers;
			}
		}
        private UserGroupTriggers userGroupTriggers;

		protected PermissionAdapter PermissionAdapter {
			get {
				if (permissionAdapter == null) {
					permissionAdapter = new PermissionAdapter();
				}
				permissionAdapter.Connection = this.Connection;
				return permissionAdapter;
			}
		}
        private PermissionAdapter permissionAdapter;

		protected TreeAdapter TreeAdapter {
			get {
				if (treeAdapter == null) {
					treeAdapter = new TreeAdapter();
				}
				treeAdapter.Connection = Connection;
				return treeAdapter;
			}
		}
		private TreeAdapter treeAdapter;

		protected UserAdapter UserAdapter {
			get {
				if (userAdapter == null) {
					userAdapter = new UserAdapter();
				}
				userAdapter.Connection = Connection;
				return userAdapter;
			}
		}
		private UserAdapter userAdapter;

		protected SynchronizationAdapter SynchronizationAdapter {
			get {
				if (synchronizationAdapter == null) {
					synchronizationAdapter = new SynchronizationAdapter();
				}
				synchronizationAdapter.Connection = Connection;
				return synchronizationAdapter;
			}
		}
		private SynchronizationAdapter synchronizationAdapter;

		/// <summary>
		/// A changed class ID drops the cached ClassInfo so the next ClassInfo read reloads it from
		/// ClassFactory; assigning the same value keeps the cache.
		/// </summary>
		public int ClassID {
			get { return classID; }
			set {
				if (classID != value) {
					classID = value;
					classInfo = null;
				}
			}
		}

		/// <summary>
		/// Loaded from ClassFactory on first read after each class change.
		/// </summary>
		protected ClassInfo ClassInfo {
			get {
				if (classInfo == null) {
					classInfo = ClassFactory.GetClassInfo(ClassID);
				}
				return classInfo;
			}
		}
		private ClassInfo classInfo;

		/// <summary>
		/// When true, CheckPermissions returns true, GetItem and GetItems skip their
		/// permission-filtered commands, Lock skips its checks and GetNewRevision skips the modify
		/// check. Triggers copy the value when GetTrigger creates them, so a later change does not
		/// reach a trigger already made.
		/// </summary>
		bool doNotCheckPermissions = false;
		public bool DoNotCheckPermissions {
			set { doNotCheckPermissions = value; }
		}

		/// <summary>
		/// Each method that uses one of these fields assigns it a freshly created command rather
		/// than reusing an earlier one.
		/// </summary>
		protected DBCommand cmdMarkDelItem = null;
		protected DBCommand cmdLockItem = null;
		protected DBCommand cmdUnLockItem = null;
		protected DBCommand cmdLockItems = null;
		protected DBCommand cmdUnLockItems = null;
		protected DBCommand cmdUpdateRevision = null;
		protected DBCommand cmdMoveItem = null;
		protected DBCommand cmdMoveRenameItem = null;
		protected DbDataAdapter dataAdapter = null;

		// Supply Custom Properties with new Attachments property
		private CustomPropertyAdapter _cpAdapter = null;
		/// <summary>
		/// Same lazy pattern as the other helpers, but the instance can also be replaced through
		/// the setter; Dispose disposes whichever instance is held at that time.
		/// </summary>
		protected CustomPropertyAdapter CustomPropertyAdapter {
			get {
				if (_cpAdapter == null) {
					_cpAdapter = new CustomPropertyAdapter();
				}
				_cpAdapter.Connection = this.Connection;
				return _cpAdapter; 
			}
			set {
				_cpAdapter = value;
			}
		}
		private AttachmentAdapter atAdapter;
		/// <summary>
		/// Bound to tsItems, created on demand, given this adapter's connection on every access,
		/// replaceable through the setter and disposed in Dispose.
		/// </summary>
		protected AttachmentAdapter AttachmentAdapter {
			get {
				if (atAdapter == null) {
					atAdapter = new AttachmentAdapter("tsItems");
				}
				atAdapter.Connection = this.Connection;
				return atAdapter; 
			}
			set { atAdapter = value; }
		}
		// end attachment support

		protected DbDataAdapter referenceAdapter = null;	
		/// <summary>
		/// Hold the commands built by Command_GetItemPC and Command_GetItem until GetItem(int,
		/// DataTable, int, bool) disposes them in its finally block.
		/// </summary>
		private DBCommand
			cmdGetItemPC = null,
			cmdGetItem = null;

		/// <summary>
		/// Created once for the base item class and tsItems, then cached; the cast needs the
		/// trigger from Connection.GetTrigger to be an ItemTriggers so its connection can be
		/// refreshed on each access.
		/// </summary>
		private ITrigger Trigger {
			get {
				if (trigger == null) {
					trigger = GetTrigger(ItemsClassID, tblItem);
				}
				((ItemTriggers)trigger).Connection = Connection;
				return trigger;
			}
		}

		/// <summary>
		/// Asks the connection for a trigger on every call, without caching, and copies the current
		/// DoNotCheckPermissions value into it.
		/// </summary>
		protected virtual ITrigger GetTrigger(int classID, string tableName) {
			ITrigger trigger = Connection.GetTrigger(classID, tableName);
			trigger.DoNotCheckPermissions = doNotCheckPermissions;
			return trigger;
		}

		public ItemAdapter() {
		}

		/// <summary>
		/// Uses the given connection instead of the lazily obtained default.
		/// </summary>
		public ItemAdapter(DBConnection conn) {
			this.conn = conn;
		}

		/// <summary>
		/// Created once from the connection and shared; each caller assigns the Select, Insert or
		/// Update command it needs just before use, so the adapter keeps whichever command was
		/// assigned last.
		/// </summary>
		protected DbDataAdapter DataAdapter {
			get {
				if (dataAdapter == null) {
					dataAdapter = Connection.CreateDataAdapter();
				}
				return dataAdapter; 
			}
		}

		#region Service methods

		/// <summary>
		/// Empty hook; UpdateName calls it after setting ClassID and before changing the name.
		/// </summary>
		protected virtual void Create() {
		}

		/// <summary>
		/// Copies the rows of a joined table into the class's own table schema. Each target column
		/// is filled from the source column named ColumnPrefix plus the target name, else from a
		/// column with the bare name; ItemID and Revision always come from the unprefixed source
		/// columns. With ColumnPrefix pre, target Name is read from preName if present, otherwise
		/// from Name. Target columns found in neither form are removed, and each row's added,
		/// modified or deleted state is carried over.
		/// </summary>
		private DataTable CopyDataTable(ClassInfo classInfo, DataTable srcTable) {
			DataTable res = classInfo.DataTable;
			res.Locale = srcTable.Locale;
			if (res == null || res.Columns.Count == 0) {
				return res;
			}
			if (srcTable == null || srcTable.Columns.Count == 0 || srcTable.Rows.Count == 0) {
				return res;
			}
			DataColumnCollection srcColumns = srcTable.Columns;
			DataRowCollection srcRows = srcTable.Rows;
			DataColumnCollection trgColumns = res.Columns;
			DataRowCollection trgRows = res.Rows;
			string prefix = classInfo.ColumnPrefix;
			foreach (DataRow srcRow in srcRows) {
				DataRowState state = srcRow.RowState;
				// A deleted row's values cannot be read, so its deletion is undone and it is
				// marked modified while copying; the saved state makes the switch below delete it
				// again.
				if (state == DataRowState.Deleted) {
					srcRow.RejectChanges();
					srcRow.SetModified();
				}
                DataRow trgRow = res.NewRow();
				int colCount = trgColumns.Count;
				// Walks the columns backwards because columns the source lacks are removed during
				// the loop, which would shift later indices in a forward walk; removal happens on
				// the first row, so later rows see the reduced schema.
				for (int i=colCount - 1; i>=0; --i) {
					DataColumn trgCol = trgColumns[i];
					string sourceName = prefix + trgCol.ColumnName;
					try {
						if (string.Compare(trgCol.ColumnName, ITEM, true) == 0 && srcColumns.Contains(ITEM)) {
							trgRow[trgCol] = srcRow[ITEM];
						}
						else if (string.Compare(trgCol.ColumnName, REVISION, true) == 0 && srcColumns.Contains(REVISION)) {
							trgRow[trgCol] = srcRow[REVISION];
						}
						else if (srcColumns.Contains(sourceName)) {
							// Null source values are skipped, leaving the target column at its
							// default.
							if (!srcRow.IsNull(sourceName)) {
								trgRow[trgCol] = srcRow[sourceName];
							}
						}
						else if (srcColumns.Contains(trgCol.ColumnName)) {
							if (!srcRow.IsNull(trgCol.ColumnName)) {
								trgRow[trgCol] = srcRow[trgCol.ColumnName];
							}
						}
						else {
							// The column is not present in table: remove it
							trgColumns.Remove(trgCol);
						}
					}
					catch (Exception) {
						throw;
					}
				}
				// The new row is accepted first because SetAdded and SetModified only work on
				// unchanged rows; the saved source state then picks the state to apply.
				trgRows.Add(trgRow);
				trgRow.AcceptChanges();
				switch (state) {
					case DataRowState.Added:
						trgRow.SetAdded();
						break;
					case DataRowState.Modified:
						trgRow.SetModified();
						break;
					case DataRowState.Deleted:
						// The source row was restored above, so it is deleted again, and the
						// target row is deleted too so both carry the deletion.
						srcRow.Delete();
						trgRow.Delete();
						break;
					default:
						break; // do nothing by default
				}
			}
			return res;
		}
			
		/// <summary>
		/// Splits a joined table into per-class tables. If the table name belongs to a registered
		/// class, the split follows that class and its base classes; otherwise ClassFactory derives
		/// the base classes from the table itself. An empty dictionary means the table is not a
		/// joined class table, which SplitDataSet then copies whole.
		/// </summary>
		private Dictionary<ClassInfo, DataTable> SplitJoinedDataTable(DataTable joinedTable) {
			Dictionary<ClassInfo, DataTable> res = new Dictionary<ClassInfo, DataTable>();
			if (joinedTable == null || joinedTable.Columns == null) {
				return res;
			}
			ClassInfo containerInfo = ClassFactory.GetClassInfoByTableName(joinedTable.TableName);
			if (containerInfo != null) {
				return SplitJoinedDataTable(joinedTable, containerInfo.ClassID);
			}
			ClassCollection coll = ClassFactory.GetBaseClasses(joinedTable);
			if (coll == null) {
				return res;
			}
			foreach(ClassInfo classInfo in coll) {
				DataTable trgTable = CopyDataTable(classInfo, joinedTable);
				res.Add(classInfo, trgTable);
			}
			return res;
		}

		/// <summary>
		/// Splits for one class: each base class table first, then the class's own table, each
		/// built with CopyDataTable. An unknown class ID gives an empty dictionary.
		/// </summary>
		private Dictionary<ClassInfo, DataTable> SplitJoinedDataTable(DataTable joinedTable, int classID) {
			Dictionary<ClassInfo, DataTable> res = new Dictionary<ClassInfo, DataTable>();
			if (joinedTable == null || joinedTable.Columns == null) {
				return res;
			}
			ClassInfo classInfo = ClassFactory.GetClassInfo(classID);
			if (classInfo == null) {
				return res;
			}
			ClassCollection baseClasses = classInfo.BaseClasses;
			if (baseClasses != null) {
				foreach (ClassInfo baseClassInfo in baseClasses) {
					DataTable baseTable = CopyDataTable(baseClassInfo, joinedTable);
					res.Add(baseClassInfo, baseTable);
				}
			}
			DataTable table = CopyDataTable(classInfo, joinedTable);
			res.Add(classInfo, table);
			return res;
		}

		/// <summary>
		/// Builds a new DataSet with one table per class and the relations the later steps look up
		/// by name. Plain tables are copied and related to tsItems by ItemID; split class tables
		/// are chained in the order first met, each related to the previous class table by (ItemID,
		/// Revision). If the split yields tables T1, T2, T3 in that order, relation T2 links T1 to
		/// T2 and relation T3 links T2 to T3. classInfos receives each class once, in that same
		/// order.
		/// </summary>
		protected DataSet SplitDataSet(DataSet ds, out ClassCollection classInfos) {
			classInfos = new ClassCollection();
			DataSet resDS = new DataSet();
			DataTable prevTable = null;

			foreach(DataTable aJoinedTable in ds.Tables) {
				Dictionary<ClassInfo, DataTable> dataTables = SplitJoinedDataTable(aJoinedTable);
				if (dataTables.Count == 0) { // It's not a joined table				
					DataTable table = aJoinedTable.Copy();
					table.Locale = resDS.Locale;
					resDS.Merge(table);
					table.Clear();
					table.Dispose();
					table = null;
					// tsItems will be always merged first
					if (aJoinedTable.TableName.Equals(tblItem) == false) {
						// Every plain table other than tsItems is related to tsItems by ItemID,
						// which needs tsItems already present in the result. Naming the relation
						// after the child table lets later code reach it with
						// ds.Relations[tableName].
						DataRelation tsItemsRelation = resDS.Relations.Add (
							resDS.Tables[tblItem].Columns[ITEM],
							resDS.Tables[aJoinedTable.TableName].Columns[ITEM]
							);
						tsItemsRelation.RelationName = aJoinedTable.TableName;
					}
					continue;
				}
				// Splitting joined table
				foreach(ClassInfo classInfo in dataTables.Keys) {
					DataTable table = dataTables[classInfo];
					resDS.Locale = table.Locale;
					resDS.Merge(table);
					table.Clear();
					table.Dispose();
					table = null;
					DataTable resTable = resDS.Tables[classInfo.TableName];
					// Check if this is a container
					if (aJoinedTable.Columns.Contains("_SC") && !resTable.Columns.Contains("_SC")) {
						// Carries the _SC column into every split table when the joined table had
						// it, so the later checks for _SC on tsItems still find it.
						resTable.Columns.Add("_SC");
					}
					// Relations are added only the first time a class is met, so a second joined
					// table of the same class adds no duplicate relation; prevTable keeps the last
					// new class table so the chain runs on across all joined tables.
					if (!classInfos.Contains(classInfo.ClassGUID)) {
						classInfos.Add(classInfo);
						if (prevTable != null) {
							DataRelation tbRelation = resDS.Relations.Add (
								new DataColumn[] { prevTable.Columns[ITEM], prevTable.Columns[REVISION] },
								new DataColumn [] { resTable.Columns[ITEM], resTable.Columns[REVISION] } );
							tbRelation.RelationName = resTable.TableName;
						}
						prevTable = resTable;
					}
				}
				dataTables.Clear();
			}
			return resDS;
		}

		/// <summary>
		/// Runs before any write to check that the current user may modify every changed item, and
		/// gives newly added rows Revision 1. An item counts as changed when its tsItems row is not
		/// unchanged, when the child-row scans report a change, or when a row reached along the
		/// class relation chain is modified. A changed item needs the permission bit tested with
		/// mask 2, or failing that ModifyOwn plus ownership; otherwise a PermissionException aborts
		/// the whole update.
		/// </summary>
		internal virtual bool GetNewRevision(DataSet ds, ClassCollection classes) {
			DBConnection conn = Connection;
			bool hasChangedChildren = false, res = false;
			try {
				int userID = conn.CurrentUserID;
				int itemID;
				DataTable mainTable = ds.Tables[tblItem];
				foreach (DataRow mainRow in mainTable.Rows) {
					if (mainRow.RowState == DataRowState.Deleted)
						continue;
					hasChangedChildren = false;
					itemID = (int)mainRow[ITEM];
					// New items start at revision 1 and skip the check here; with
					// DoNotCheckPermissions set they fall through, but the check below is skipped
					// for them too.
					if (mainRow.RowState == DataRowState.Added && !doNotCheckPermissions) {
						mainRow[REVISION] = 1;
						continue;
					}
					// The tsCustomProperties relation exists only when SplitDataSet related that
					// table to tsItems; the scan stops at the first row that is not unchanged.
					if (ds.Tables.Contains(tblCP)) {
						DataRow[] rows = mainRow.GetChildRows(ds.Relations[tblCP]);
						foreach (DataRow row in rows) {
							hasChangedChildren = row.RowState != DataRowState.Unchanged;
							if (hasChangedChildren)
								break;
						}
					}
					// Same scan over attachment rows through the tsAttachments relation.
					if (ds.Tables.Contains(tblAttachment)) {
						// Check attachments
						DataRow[] rows = mainRow.GetChildRows(ds.Relations[tblAttachment]);
						foreach (DataRow row in rows) {
							hasChangedChildren = row.RowState != DataRowState.Unchanged;
							if (hasChangedChildren)
								break;
						}
					}

					// Check if this item is a part of a bigger compound
					DataRow trgRow = mainRow;
					// Walks down the class relation chain built by SplitDataSet: for each class
					// whose relation starts at the current row's table, it looks at the first
					// child row, stops if that row is modified and otherwise steps down to it, so
					// the next class relation is tested from there.
					if (!hasChangedChildren) {
						foreach (ClassInfo classInfo in classes) {
							if (ds.Relations.Contains(classInfo.TableName)) {
								DataRelation relation = ds.Relations[classInfo.TableName];
								if (relation.ParentTable == trgRow.Table) {
									DataRow[] rows = trgRow.GetChildRows(ds.Relations[classInfo.TableName]);
									if (rows.Length > 0) {
										hasChangedChildren = rows[0].RowState == DataRowState.Modified;
										if (hasChangedChildren) {
											break;
										}
										// Go downward before checking up
										trgRow = rows[0];
									}
								}
							}
						}
					}

					// The check is skipped when tsItems carries _SC, and for every row when
					// DoNotCheckPermissions is set.
					if (hasChangedChildren || (mainRow.RowState != DataRowState.Unchanged)) {
						if (!doNotCheckPermissions && !mainRow.Table.Columns.Contains("_SC")) {
							// Effective permissions for the current user come from
							// PermissionAdapter; the note below explains the fallback taken when
							// the bit tested with 2 is clear.
							int perms = GetEffectivePermissions(userID, itemID);
							if ((perms & 2) == 0) {
								// Change permissions are not set: only the owner with owner permissions may modify the item
								if (!PermissionAdapter.HasPermissions((TSPermissions)perms, TSPermissions.ModifyOwn) || Convert.ToInt32(mainRow[OWNER]) != userID) {
									throw new PermissionException("You have no permission to modify the item " + itemID);
								}
							}
						}
					}
				}
			}
			catch (Exception e) {
				throw e;
			}
			return res;
		}

		/// <summary>
		/// Reads the class from the database first; the overload below does the work without
		/// permission or indelibility checks and without opening a transaction.
		/// </summary>
		public void DoDelete(int itemID) {
			DoDelete(itemID, Connection.GetItemClassID(itemID));
		}

		/// <summary>
		/// Removes an item's rows from its own class table and every base class table. The class
		/// list is built as base classes followed by the class, and walked from last to first, so
		/// the class's own table goes first. The class's local adapter gets BeforeDelete and
		/// AfterDelete around the whole run, and each table's trigger gets BeforeDelete and
		/// OnDelete around its own DELETE. One command is reused with only its text changing, since
		/// the ItemID parameter is the same for every table. An unknown class throws before
		/// anything is deleted.
		/// </summary>
		public virtual void DoDelete(int itemID, int classID) {
			ClassInfo classInfo = ClassFactory.GetClassInfo(classID);
			if (classInfo == null) {
				throw new Exception(string.Format("The item cannot be deleted: its Class is unknown. itemID={0}, classID={1}", itemID, classID));
			}

			ClassCollection classes = classInfo.BaseClasses;
			if (classes == null)
				classes = new ClassCollection();
			classes.Add(classInfo);

			DBCommand delCmd = Connection.CreateDBCommand("");
			delCmd.AddParameter("@ItemID", DbType.Int32, itemID);

			// The cast expects ClassFactory to return an ItemAdapter for the class; its connection
			// is set so its hooks run on this connection and transaction.
			ItemAdapter classAdapter = (ItemAdapter)ClassFactory.GetLocalDataAdapter(classID);
			classAdapter.Connection = Connection;
			classAdapter.BeforeDelete(itemID);
			for (int i=classes.Count-1; i>=0; --i) {
				ITrigger trigger = GetTrigger(classes[i].ClassID, classes[i].TableName);
				trigger.BeforeDelete(itemID);

				string sqlDel = string.Format(sqlDelete, classes[i].TableName);
				delCmd.CommandText = sqlDel;
				delCmd.ExecuteNonQuery();
				trigger.OnDelete(itemID);
			}
			classAdapter.AfterDelete(itemID);
			delCmd.Dispose();
			delCmd = null;
			classAdapter.Dispose();
			classAdapter = null;
			TSLogger.LogDebug("ItemAdapter.DoDelete", string.Format("Item deleted: itemID={0}, classID={1}", itemID, classID));
		}

		/// <summary>
		/// Deletes one revision of a versioned item. It checks Modify or ModifyOwn permission,
		/// reads the item's class and current revision, requires a class that allows revisions and
		/// a stored row for the requested revision, then finds the neighbours: the highest revision
		/// below and the lowest above. DeleteRevision then runs inside its own transaction.
		/// Example: with revisions 1, 2 and 3 and current 3, deleting 3 gives previous 2 and no
		/// next; deleting 2 gives previous 1 and next 3.
		/// </summary>
		public virtual void DeleteItem(int itemID, int revision) {
			DBConnection conn = Connection;
			object prevRev = null, nextRev = null;
			string sqlRevision;

			if (Connection.DbClient != DbClient.MSSQL) {
				sqlRevision = " SELECT MAX(Revision) FROM {0} WHERE ItemID = ? AND Revision < ? ";
			} else {
				sqlRevision = " SELECT MAX(Revision) FROM {0} WHERE ItemID = @ItemID AND Revision < @Revision ";
			}
			
			string sqlMaxRev;
			if (Connection.DbClient != DbClient.MSSQL) {
				sqlMaxRev = " SELECT MIN(Revision) FROM {0} WHERE itemID = ? AND Revision > ? ";
			} else {
				sqlMaxRev = " SELECT MIN(Revision) FROM {0} WHERE ItemID = @ItemID AND Revision > @Revision ";
			}

			string sqlCheck;
			if (Connection.DbClient != DbClient.MSSQL) {
				sqlCheck = " SELECT Revision FROM {0} WHERE ItemID = ? AND Revision = ?";
			} else {
				sqlCheck = " SELECT Revision FROM {0} WHERE ItemID = @ItemID AND Revision = @Revision";
			}

			if (!PermissionAdapter.CheckPermissions(itemID,
				TSPermissions.Modify,
				TSPermissions.ModifyOwn)) {
				throw new PermissionException("You do not have enough permission to delete this item.");
			}

			DataTable table = new DataTable();
			// Reads ItemID, ClassID and Revision for the item through ClassFactory's item select;
			// no row means the item does not exist.
			ISQLSelect sql = ClassFactory.GetSelectCommandText("ItemID, ClassID, Revision", true);
			sql.AddCondition(string.Format(WhereItem, ClassFactory.ItemClassInfo.TableAlias));
			DBCommand select = conn.CreateDBCommand("");
			select.CommandText = sql.ToString();

			select.AddParameter("@ItemID", DbType.Int32, itemID);
			if (DataAdapterHelper.FillDataTable(table, select, conn) == 0) {
				throw new Exception("ASSERT Exception: there is no such item in the system.");
			}
			select.Dispose();
			select = null;
			int classID = Convert.ToInt32(table.Rows[0][CLASS]);
			int curRevision = Convert.ToInt32(table.Rows[0][REVISION]);
			ClassInfo info = ClassFactory.GetClassInfo(classID);
			if (!info.AllowRevisions) {
				throw new Exception("Item Class does not support versioning.");
			}
			
			// One command serves the three revision queries because all of them take ItemID then
			// Revision in the same order; only the text changes between runs.
			select = conn.CreateDBCommand("");
			select.AddParameter("@ItemID", DbType.Int32, itemID);
			select.AddParameter("@Revision", DbType.Int32, revision);
			select.CommandText = string.Format(sqlCheck, info.TableName);
			if (select.ExecuteScalar() == null) {
				throw new Exception("The requested item revision does not exist.");
			}
			select.CommandText = string.Format(sqlRevision, info.TableName);
			prevRev = select.ExecuteScalar();
			select.CommandText = string.Format(sqlMaxRev, info.TableName);
			nextRev = select.ExecuteScalar();
			// MAX and MIN return DBNull when no revision lies on that side; both become null,
			// which DeleteRevision reads as no neighbour.
			if (nextRev == DBNull.Value) {
				nextRev = null;
			}
			if (prevRev == DBNull.Value) {
				prevRev = null;
			}
			select.Dispose();
			select = null;
			// The class itself is appended after its base classes, so DeleteRevision, walking
			// backwards, starts at the class's own table.
			ClassCollection classes = info.BaseClasses;
			classes.Add(info);
			
			try {
				conn.Open(this);
				conn.BeginTransaction(this, System.Data.IsolationLevel.ReadUncommitted);
				DeleteRevision(itemID, revision, classes, prevRev, Convert.ToInt32(curRevision), nextRev);
				conn.Commit(this);
				conn.Close(this);
			}
			catch (Exception e) {
				conn.Rollback(this);
				conn.Close(this);
				throw e;
			}
		}

		/// <summary>
		/// Deletes one revision across the class chain, walking from the last class to the first.
		/// Versioned tables lose the row of that revision, wrapped by the trigger's
		/// BeforeDeleteRevision and OnDeleteRevision. A table without revisions is touched only
		/// when the deleted revision is the current one, and then its Revision is set to prevRev;
		/// otherwise the walk stops at the first such table. The current revision can be deleted
		/// only while another revision remains. The custom property adapter then removes that
		/// revision's values, given the neighbours.
		/// </summary>
		virtual protected void DeleteRevision(int itemID, int revision, ClassCollection classes, object prevRev, int curRev, object nextRev) {
			DBConnection conn = Connection;
			bool toUpdate = false;

			if (revision == curRev) {
				if (prevRev == null && nextRev == null) {
					throw new Exception("Cannot delete the last revision of item. Delete the whole item instead.");
				}
				toUpdate = true;
			}
			
			string sqlUpdate;
			if (Connection.DbClient != DbClient.MSSQL) {
				sqlUpdate = "UPDATE {0}  SET Revision = ? WHERE ItemID = ?";
			} else {
				sqlUpdate = "UPDATE {0}  SET Revision = @Revision WHERE ItemID = @ItemID";
			}

			string sqlDelRev;
			if (Connection.DbClient != DbClient.MSSQL) {
				sqlDelRev = "DELETE FROM {0} WHERE ItemID = ? AND Revision = ?";
			} else {
				sqlDelRev = "DELETE FROM {0} WHERE ItemID = @ItemID AND Revision = @Revision";
			}

			DBCommand updateCmd = conn.CreateDBCommand("");
			// prevRev is null when no earlier revision exists; Convert.ToInt32 turns null into 0,
			// and the same holds for nextRev in the custom property call at the end.
			updateCmd.AddParameter("@Revision", DbType.Int32, Convert.ToInt32(prevRev));
			updateCmd.AddParameter("@ItemID", DbType.Int32, itemID);
			DBCommand delete = conn.CreateDBCommand("");
			delete.AddParameter("@ItemID", DbType.Int32, itemID);
			delete.AddParameter("@Revision", DbType.Int32, revision);
			
			BeforeDelete(itemID, revision);
			for (int i = classes.Count - 1; i>=0; --i) {
				if (!classes[i].AllowRevisions) {
					if (!toUpdate) {
						break;
					}
					updateCmd.CommandText = string.Format(sqlUpdate, classes[i].TableName);
					updateCmd.ExecuteNonQuery();
				}
				else {
					IItemTrigger trigger = (IItemTrigger)GetTrigger(classes[i].ClassID, classes[i].TableName);
					trigger.BeforeDeleteRevision(itemID, revision);
					delete.CommandText = string.Format(sqlDelRev, classes[i].TableName);
					delete.ExecuteNonQuery();
					trigger.OnDeleteRevision(itemID, revision);
				}
			}
			AfterDelete(itemID, revision);
			updateCmd.Dispose();
			updateCmd = null;
			delete.Dispose();
			delete = null;

			this.CustomPropertyAdapter.DeleteRevision(itemID, revision, Convert.ToInt32(prevRev), Convert.ToInt32(nextRev));
		}

		/// <summary>
		/// Moves an item out of Deleted Items back to the parent recorded in tsUpdatedItems,
		/// without the synchronization adapter; a missing record reads as 0 through Convert.ToInt32
		/// of null and throws.
		/// </summary>
		public void RestoreItemFromDeletedItems(int itemID) {
			string sqlParentID;
			if (Connection.DbClient != DbClient.MSSQL) {
				sqlParentID = "SELECT ParentID FROM tsUpdatedItems WHERE ItemID = ?";
			} else {
				sqlParentID = "SELECT ParentID FROM tsUpdatedItems WHERE ItemID = @ItemID";
			}
			DBCommand getDelParent = Connection.CreateDBCommand(sqlParentID);
			getDelParent.AddParameter("@ItemID", DbType.Int32, itemID);
			int parentID = 0;
			parentID = Convert.ToInt32(getDelParent.ExecuteScalar());
			getDelParent.Dispose();
			getDelParent = null;
			if (parentID == 0) {
				throw new Exception(string.Format("Item {0} not found in tsUpdatedItems", itemID));
			}
			Move(itemID, parentID, false);
			if (TSSettingsEx.LogEnabled) {
				TSLogger.LogData("TeamServer.DataAdapters::RestoreItemFromDeletedItems", string.Format("Item {0} moved from Deleted Items to {1}.", itemID, parentID));
			}
		}

		/// <summary>
		/// Two-step delete. An item outside the user's Deleted Items folder is moved into it after
		/// permission and indelibility checks; an item already in that folder is deleted for good,
		/// together with its tsUpdatedItems rows of status 1 or 2. CreateDeletedItemsFolder
		/// supplies the folder ID that both branches compare against.
		/// </summary>
		public void TrashItem(int itemID, int userID, int personalFolderID) {
			if (TSSettingsEx.LogEnabled) {
				TSLogger.LogData("TeamServer.DataAdapters::TrashItem", string.Format("User {0} deletes item {1}", userID, itemID));
			}
			DBConnection conn = Connection;
			FolderAdapter folderAdapter = new FolderAdapter(conn);
			int delFolID = folderAdapter.CreateDeletedItemsFolder(userID, personalFolderID);
			string sql;
			if (Connection.DbClient != DbClient.MSSQL) {
				sql = "SELECT ParentID FROM {0} WHERE ItemID = ?";
			} else {
				sql = "SELECT ParentID FROM {0} WHERE ItemID = @ItemID";
			}
			sql = string.Format(sql, tblItem);
			DBCommand selectFolder = conn.CreateDBCommand(sql);
			selectFolder.AddParameter("@ItemID", DbType.Int32, itemID);
			int delParentID = Convert.ToInt32(selectFolder.ExecuteScalar());
			selectFolder.Dispose();
			selectFolder = null;

			if (delParentID == delFolID) {
				// Delete runs its own permission and indelibility checks inside a transaction
				// before removing the rows.
				Delete(itemID);
				if (Connection.DbClient != DbClient.MSSQL) {
					sql = "DELETE FROM tsUpdatedItems WHERE ItemID = ? and Status in (?, ?)";
				} else {
					sql = "DELETE FROM tsUpdatedItems WHERE ItemID = @ItemID and Status in (@Status1, @Status2)";
				}
				DBCommand updatedItID = conn.CreateDBCommand(sql);
				updatedItID.AddParameter("@ItemID", DbType.Int32, itemID);
				updatedItID.AddParameter("@Status1", DbType.Int32, 1);
				updatedItID.AddParameter("@Status2", DbType.Int32, 2);
				updatedItID.ExecuteNonQuery();
				updatedItID.Dispose();
				updatedItID = null;
				if (TSSettingsEx.LogEnabled) {
					TSLogger.LogData("TeamServer.DataAdapters::TrashItem", string.Format("Item {0} deleted permanently.", itemID));
				}
			}
			else {
				if (!CheckPermissions(itemID, TSPermissions.Modify, TSPermissions.ModifyOwn)) {
					throw new PermissionException("You have no permission to delete the item.");
				}
				// ignoreIndelible is a local false, so indelible items are always refused here.
				bool ignoreIndelible = false;
				if (IsItemIndelible(itemID) && !ignoreIndelible) {
					throw new Exception("You may not delete indelible items.");
				}
				// Moves without the synchronization adapter, as RestoreItemFromDeletedItems does
				// on the way back.
				Move(itemID, delFolID, false);
				if (TSSettingsEx.LogEnabled) {
					TSLogger.LogData("TeamServer.DataAdapters::TrashItem", string.Format("Item {0} moved from {1} to Deleted Items ({2}).", itemID, delParentID, delFolID));
				}
			}
		}

		/// <summary>
		/// Reads the class from the database, then deletes with the checks of the overload below.
		/// </summary>
		public virtual void Delete(int itemID) {
			int classID = Connection.GetItemClassID(itemID);
			Delete(itemID, classID);
		}

		/// <summary>
		/// Deletes a whole item in one transaction: the permission check (Modify and ModifyOwn
		/// passed as item and parent masks) and the indelibility check run inside the transaction,
		/// then DoDelete removes every class table row. Any failure is rolled back, logged as an
		/// error and rethrown.
		/// </summary>
		public virtual void Delete(int itemID, int classID) {
			DBConnection conn = Connection;
			try {
				conn.Open(this);
				conn.BeginTransaction(this, System.Data.IsolationLevel.ReadUncommitted);
				if (!CheckPermissions(itemID, TSPermissions.Modify, TSPermissions.ModifyOwn)) {
					throw new PermissionException("You have no permission to delete the item.");
				}
				bool ignoreIndelible = false;
				if (IsItemIndelible(itemID) && !ignoreIndelible) {
					throw new Exception("You may not delete indelible items.");
				}
				DoDelete(itemID, classID);
				conn.Commit(this);
				conn.Close(this);
			}
			catch (Exception e) {
				conn.Rollback(this);
				conn.Close(this);
				TSLogger.LogError("ItemAdapter/Delete()", e);
				throw e;
			}
		}

		/// <summary>
		/// Reads the Indelible flag; a missing item gives null, which Convert.ToBoolean turns into
		/// false.
		/// </summary>
		private bool IsItemIndelible(int itemID) {
			DBConnection conn = Connection;
			string sql;
			if (Connection.DbClient != DbClient.MSSQL) {
				sql = "SELECT Indelible FROM {0} WHERE ItemID = ? ";
			} else {
				sql = "SELECT Indelible FROM {0} WHERE ItemID = @ItemID ";
			}
			sql = string.Format(sql, tblItem);
			DBCommand cmd = conn.CreateDBCommand(sql);
			cmd.AddParameter("@ItemID", DbType.Int32, itemID);
			object value = cmd.ExecuteScalar();
			cmd.Dispose();
			cmd = null;
			return Convert.ToBoolean(value);
		}

		/// <summary>
		/// Sets or clears the soft Deleted flag after a permission check; returns false when no row
		/// matched, which includes the case where the current user does not hold the lock.
		/// </summary>
		public bool MarkDeleted(bool mark, int itemID) {
			DBConnection conn = Connection;
			int userID = conn.CurrentUserID;
			if (!CheckPermissions(itemID, TSPermissions.Modify, TSPermissions.ModifyOwn)) {
				throw new PermissionException("You do not have enough permission to perform this operation.");
			}
			cmdMarkDelItem = conn.CreateDBCommand(sqlMarkDeletedItem);
			cmdMarkDelItem.AddParameter("@Deleted", DbType.Boolean, mark);
			cmdMarkDelItem.AddParameter("@ItemID", DbType.Int32, itemID);
			cmdMarkDelItem.AddParameter("@LockedBy", DbType.Int32, userID);
			int res = cmdMarkDelItem.ExecuteNonQuery();
			cmdMarkDelItem.Dispose();
			cmdMarkDelItem = null;
			return res > 0;
		}

		/// <summary>
		/// Stores the publishing user's ID in Published when publishing and 0 when not; returns
		/// false when the user is not the owner or the item is missing.
		/// </summary>
		public bool Publish(int itemID, bool publish, int userID) {
			DBCommand cmdPublish = Connection.CreateDBCommand(sqlPublishItem);
			cmdPublish.AddParameter("@Published", publish ? userID : 0);
			cmdPublish.AddParameter("@ItemID", DbType.Int32, itemID);
			cmdPublish.AddParameter("@OwnerID", DbType.Int32, userID);
			int res = cmdPublish.ExecuteNonQuery();
			cmdPublish.Dispose();
			cmdPublish = null;
			return res > 0;
		}

		/// <summary>
		/// Returns the affected-row count: 1 when the lock is taken or already held by this user, 0
		/// when someone else holds it or the item is missing.
		/// </summary>
		protected int _lock(int userID, int itemID) {
			DBConnection conn = Connection;
			cmdLockItem = conn.CreateDBCommand(sqlLock);
			cmdLockItem.AddParameter("@LockedBy", DbType.Int32, userID);
			cmdLockItem.AddParameter("@ItemID", DbType.Int32, itemID);
			cmdLockItem.AddParameter("@LockedBy2", DbType.Int32, userID);
			int res = cmdLockItem.ExecuteNonQuery();
			cmdLockItem.Dispose();
			cmdLockItem = null;
			return res;
		}

		/// <summary>
		/// Locks every ID found in idColumn with one UPDATE ... IN statement; In2Parameters makes
		/// the placeholder list and AddInParameters adds one parameter per ID. The two user ID
		/// parameters are created with 0 and set by index after the ID parameters are added. An
		/// empty ID list skips the statement and returns 0; otherwise the count of rows locked is
		/// returned.
		/// </summary>
		protected int _lock(int userID, DataTable table, string idColumn) {
			DBConnection conn = Connection;
			int locked = 0;
			cmdLockItems = conn.CreateDBCommand("");
			cmdLockItems.AddParameter("@LockedBy", DbType.Int32, 0);
			cmdLockItems.AddParameter("@LockedBy2", DbType.Int32, 0);
			string ids = DBCommand.In2Parameters(table, idColumn, "@ID");
			if (!String.IsNullOrEmpty(ids)) {
				cmdLockItems.CommandText = string.Format(sqlLockPacket, ids);
				cmdLockItems.AddInParameters(table, idColumn, "@ID");
				cmdLockItems.Parameter(0).Value = userID;
				cmdLockItems.Parameter(1).Value = userID;
				locked = cmdLockItems.ExecuteNonQuery();
			}
			cmdLockItems.Dispose();
			cmdLockItems = null;
			return locked;
		}
		protected int _unlock(int userID, int itemID) {
			DBConnection conn = Connection;
			cmdUnLockItem = conn.CreateDBCommand(sqlUnLock);
			cmdUnLockItem.AddParameter("@LockedBy", DbType.Int32, userID);
			cmdUnLockItem.AddParameter("@ItemID", DbType.Int32, itemID);
			int rows = cmdUnLockItem.ExecuteNonQuery();
			cmdUnLockItem.Dispose();
			cmdUnLockItem = null;
			return rows;
		}

		/// <summary>
		/// Batch counterpart of _unlock; an empty ID list returns 0 before any statement runs.
		/// </summary>
		protected int _unlock(int userID, DataTable table, string idColumn) {
			DBConnection conn = Connection;
			cmdUnLockItems = conn.CreateDBCommand("");
			cmdUnLockItems.AddParameter("@LockedBy", DbType.Int32, 0);
			string ids = DBCommand.In2Parameters(table, idColumn, "@ID");
            if (String.IsNullOrEmpty(ids)) {
				return 0;
			}
			cmdUnLockItems.CommandText = string.Format(sqlUnLockPacket, ids);
			cmdUnLockItems.AddInParameters(table, idColumn, "@ID");
			cmdUnLockItems.Parameter(0).Value = userID;
			int locked = cmdUnLockItems.ExecuteNonQuery();
			cmdUnLockItems.Dispose();
			cmdUnLockItems = null;
			return locked;
		}

		/// <summary>
		/// Locks or unlocks every item listed in the table. Locking first checks permission row by
		/// row and throws on the first refusal, before anything is locked; unlocking needs no
		/// check. A null table does nothing.
		/// </summary>
		public void Lock(DataTable table, string idColumn, bool lockStatus) {
			if (table == null) {
				return;
			}
			DBConnection conn = Connection;
			int userID = conn.CurrentUserID;

			if (!doNotCheckPermissions) {
				foreach (DataRow row in table.Rows) {
					if (lockStatus) {
						// need to check permission to lock
						if (!CheckPermissions(Convert.ToInt32(row[idColumn]), TSPermissions.Modify, TSPermissions.ModifyOwn)) {
							throw new Exception("Could not lock items.");
						}
					}
				}
			}
			if (lockStatus == true) {
				_lock(userID, table, idColumn);
				return;
			}
			_unlock(userID, table, idColumn);
		}
		/// <summary>
		/// Permission gate used by most write paths; DoNotCheckPermissions short-circuits it to
		/// true.
		/// </summary>
		protected bool CheckPermissions(int itemID, TSPermissions permissions, TSPermissions parentPermissions) {
			if (doNotCheckPermissions) {
				return true;
			}
			return PermissionAdapter.CheckPermissions(itemID, permissions, parentPermissions);
		}

		/// <summary>
		/// Returns -1 when locking is refused for lack of permission, otherwise the affected-row
		/// count from _lock or _unlock, where 0 means the lock belongs to someone else or the item
		/// is missing.
		/// </summary>
		public int Lock(int itemID, bool lockStatus) {
			DBConnection conn = Connection;
			int userID = conn.CurrentUserID;

			int res;
			// need to check permission to lock
			if (lockStatus && !CheckPermissions(itemID, TSPermissions.Modify, TSPermissions.ModifyOwn)) {
                return -1;
			}

			if (lockStatus == true) {
				res = _lock(userID, itemID);
			}
			else {
				res = _unlock(userID, itemID);
			}

			return res;
		}

		public int Copy(int itemID, int parentID) {
			return Copy(itemID, parentID, null);
		}

		/// <summary>
		/// Runs DoCopy in its own transaction and returns the new item's ID; a null name keeps the
		/// original name.
		/// </summary>
		public int Copy(int itemID, int parentID, string name) {
			int newID = 0;
			try {
				Connection.Open(this);
				Connection.BeginTransaction(this, System.Data.IsolationLevel.ReadUncommitted);
				newID = DoCopy(itemID, parentID, name, null, null);
				Connection.Commit(this);
				Connection.Close(this);
			}
			catch (Exception e) {
				Connection.Rollback(this);
				Connection.Close(this);
				throw e;
			}
			return newID;
		}

		/// <summary>
		/// Copies an item into a folder by loading it whole and saving it back as new. Every row in
		/// every table is marked added (AcceptChanges first, since SetAdded needs an unchanged
		/// row); the main row gets ItemID -1, the new parent and optionally a new name.
		/// Update(DataSet) then writes it, and the new ID is read from the first tsItems row of the
		/// result. The target must be a container, and TreeAdapter.IsChildOf(parentID, itemID) must
		/// be false.
		/// </summary>
		virtual internal int DoCopy(int itemID, int parentID, string name, DataTable cpTable, DataTable attTable) {
			int classID;
			int newID = 0;
			try {
				if (!Connection.IsContainer(parentID)) {
					throw new ArgumentException("Copy error: you can only copy to folders", PARENT);
				}
				if (TreeAdapter.IsChildOf(parentID, itemID)) {
					throw new CircularDependencyException("Cannot copy a folder to own of its child folders.");
				}

				classID = Connection.GetItemClassID(itemID);
				DataSet ds = GetWholeItem(itemID, classID);
				DataTable mainTable = ds.Tables[tblItem];
				foreach (DataTable table in ds.Tables) {
					foreach(DataRow row in table.Rows) {
						row.AcceptChanges();
						row.SetAdded();
					}
				}
				if (name != null) {
					mainTable.Rows[0][NAME] = name;
				}
				// An ID not found in tsItems makes CheckDataTable treat the row as new, unless an
				// item with the same parent, name and class already exists there.
				mainTable.Rows[0][ITEM] = -1;
				mainTable.Rows[0][PARENT] = parentID;
				// Example: a stored property entry 57 becomes -57.
				if (cpTable == null && ds.Tables.Contains(tblCP)) {
					// The copy's properties take client-side IDs, so new server IDs are given on insert.
					foreach (DataRow row in ds.Tables[tblCP].Rows) {
						row["EntryID"] = -Convert.ToInt32(row["EntryID"]);
					}
				}
				
				// The attachment and property tables passed in map a row ID, looked up through the
				// copied table's primary key, to the EntryID to use; IDs not found leave the
				// copied row unchanged.
				if (attTable != null) {
					DataTable trgAttachments = ds.Tables[tblAttachment];
					foreach(DataRow row in attTable.Rows) {
						DataRow trgRow = trgAttachments.Rows.Find(row["ID"]);
						if (trgRow != null) {
							trgRow["EntryID"] = row["EntryID"];
						}
					}
				}
				
				if (cpTable != null) {
					DataTable trgProps = ds.Tables[tblCP];
					foreach(DataRow row in cpTable.Rows) {
						DataRow trgRow = trgProps.Rows.Find(row["ID"]);
						if (trgRow != null) {
							trgRow["EntryID"] = row["EntryID"];
						}
					}
				}
				
				// Update does the existence check, split, permission check and insert on the
				// prepared set.
				DataSet resDS = Update(ds);
				foreach(DataTable table in resDS.Tables) {
					if (table.TableName == tblItem && table.Rows.Count > 0) {
						newID = Convert.ToInt32(table.Rows[0][ITEM]);
						break;
					}
				}
			}
			catch (OleDbException e) {
				// This OLE DB error code is reported as a duplicate-name error; any other OLE DB
				// error is rethrown as it is.
				if (e.ErrorCode == -2147217873) { // -2147217873 - Multiple-step OLE DB operation generated errors 
					throw new DuplicateNameException(string.Format("Item {0} and of the same type already exists in the folder.", name));
				}
				else {
					throw e;
				}
			}
			return newID;
		}

		public void Move(int itemID, int parentID) {
			Move(itemID, parentID, true); // move in synchronization by default
		}

		/// <summary>
		/// Reparents an item and updates the tree in one transaction, optionally mirroring the move
		/// in the synchronization adapter. The circular and container checks run before the
		/// transaction opens.
		/// </summary>
		public void Move(int itemID, int parentID, bool moveInSynchronizationAdapter) {
			DBConnection conn = Connection;
		
			if (TreeAdapter.IsChildOf(parentID, itemID)) {
				throw new CircularDependencyException("Cannot move a folder to one of its child folders.");
			}
			if (!conn.IsContainer(parentID)) {
				throw new ArgumentException("Move error: you can only move to folders", PARENT);
			}

			try {
				conn.Open(this);
				conn.BeginTransaction(this, System.Data.IsolationLevel.ReadUncommitted);

				cmdMoveItem = conn.CreateDBCommand(sqlMoveItem);
				cmdMoveItem.AddParameter("@ParentID", DbType.Int32, parentID);
				cmdMoveItem.AddParameter("@ItemID", DbType.Int32, itemID);
				cmdMoveItem.ExecuteNonQuery();
				// The tree update follows the row update inside the same transaction, so a failure
				// in either rolls both back.
				TreeAdapter.MoveItem(itemID, parentID); // adjust the tree

				if (moveInSynchronizationAdapter) {	// move in synchronization
					SynchronizationAdapter.MoveItem(itemID, parentID);
				}

				conn.Commit(this);
				conn.Close(this);
			}
			catch (OleDbException e) {
				conn.Rollback(this);
				conn.Close(this);
				if (e.ErrorCode == -2147217873) { // -2147217873 - Multiple-step OLE DB operation generated errors 
					throw new DuplicateNameException("Item of the same name and of the same type already exists in the folder.");
				}
				else {
					throw e;
				}
			}
			catch (Exception e) {
				conn.Rollback(this);
				conn.Close(this);
				throw e;
			}
			finally {
				cmdMoveItem.Dispose();
				cmdMoveItem = null;
			}
		}

		/// <summary>
		/// Same as Move, but also renames and always mirrors the move in the synchronization
		/// adapter; a duplicate name under the new parent surfaces as DuplicateNameException
		/// through the OLE DB error code check.
		/// </summary>
		public void Move(int itemID, int parentID, string newName) {
			DBConnection conn = Connection;
		
			if (TreeAdapter.IsChildOf(parentID, itemID)) {
				throw new CircularDependencyException("Cannot move a folder to one of its child folders.");
			}
			if (!conn.IsContainer(parentID)) {
				throw new ArgumentException("Move error: you can only move to folders", PARENT);
			}

			try {
				conn.Open(this);
				conn.BeginTransaction(this, System.Data.IsolationLevel.ReadUncommitted);

				cmdMoveRenameItem = conn.CreateDBCommand(sqlMoveRenameItem);
				cmdMoveRenameItem.AddParameter("@ParentID", DbType.Int32, parentID);
				cmdMoveRenameItem.AddParameter("@Name", DbType.String, newName);
				cmdMoveRenameItem.AddParameter("@ItemID", DbType.Int32, itemID);
				cmdMoveRenameItem.ExecuteNonQuery();
				TreeAdapter.MoveItem(itemID, parentID); // adjust the tree
				SynchronizationAdapter.MoveItem(itemID, parentID);	// move in synchronization

				conn.Commit(this);
				conn.Close(this);
			}
			catch (OleDbException e) {
				conn.Rollback(this);
				conn.Close(this);
				if (e.ErrorCode == -2147217873) { // -2147217873 - Multiple-step OLE DB operation generated errors 
					throw new DuplicateNameException("Item of the same name and of the same type already exists in the folder.");
				}
				else {
					throw e;
				}
			}
			catch (Exception e) {
				conn.Rollback(this);
				conn.Close(this);
				throw e;
			}
			finally {
				cmdMoveRenameItem.Dispose();
				cmdMoveRenameItem = null;
			}
		}

		public void IncreaseRevision(int ItemID, int Revision, int UserID) {
		}

		/// <summary>
		/// increments the revisions of an item
		/// </summary>
		public void UpdateRevision(int itemID, int revision, int userID) {
			// Succeeds only when the stored revision is revision - 1 and the item is locked by
			// userID; for revision 5 the row must hold 4. A database error is rolled back and
			// swallowed here, which leaves rows at 0, so it also ends in ItemSaveException.
			DBConnection conn = Connection;
			int rows = 0;
			try {
				conn.Open(this);
				conn.BeginTransaction(this, System.Data.IsolationLevel.ReadUncommitted);
				cmdUpdateRevision = conn.CreateDBCommand(sqlUpdateRevision);
				cmdUpdateRevision.AddParameter("@Revision", DbType.Int32, revision);
				cmdUpdateRevision.AddParameter("@ItemID", DbType.Int32, itemID);
				cmdUpdateRevision.AddParameter("@Revision2", DbType.Int32, revision - 1);
				cmdUpdateRevision.AddParameter("@LockedBy", DbType.Int32, userID);
				rows = cmdUpdateRevision.ExecuteNonQuery();
				conn.Commit(this);
				conn.Close(this);
			}
			catch {
				conn.Rollback(this);
				conn.Close(this);
			}
			finally {
				cmdUpdateRevision.Dispose();
				cmdUpdateRevision = null;
			}
			if (rows == 0) {
				throw new ItemSaveException("Cannot update the item: the revision is expired or the item is not locked.");
			}
		}

		/// <summary>
		/// Builds an empty table of int ID and EntryID columns under the given name.
		/// </summary>
		internal DataTable UpdatedTable(string tableName) {
			DataTable table = new DataTable(tableName);
			table.Columns.Add("ID", typeof(int));
			table.Columns.Add("EntryID", typeof(int));
			return table;
		}

		/// <summary>
		/// Writes the child tables after the item rows: custom properties first, then attachments,
		/// collecting each adapter's returned table of changed keys. Attachment rows of items for
		/// which PermitAttachments is false are accepted in memory, so they no longer show as
		/// changes when UpdateAttachments reads the set. The base PermitAttachments always allows,
		/// so only an override makes this filter act.
		/// </summary>
		virtual protected DataSet DoUpdate(DataSet ds) {
			DataSet res = new DataSet();

			DataTable updated = null;
			// Update child tables (custom props and attachments)
			if (ds.Tables.Contains(this.CustomPropertyAdapter.TableName) && ds.Tables[this.CustomPropertyAdapter.TableName].Rows.Count > 0) {
				updated = this.CustomPropertyAdapter.Update(ds);
				if (updated != null && updated.Rows.Count > 0) {
					res.Tables.Add(updated);
				}
			}
			// Reject attachments if the user has no permission to attach
			foreach (DataRow itemRow in ds.Tables[tblItem].Rows) {
				// GetChildRows by name needs the tsAttachments relation that SplitDataSet creates.
				if (!PermitAttachments(Convert.ToInt32(itemRow[ITEM]), Connection.CurrentUserID)) {
					// Reject changes
					DataRow[] attRows = itemRow.GetChildRows(tblAttachment);
					foreach (DataRow attRow in attRows) {
						attRow.AcceptChanges();
					}
				}
			}
			if (ds.Tables.Contains(tblAttachment) && ds.Tables[tblAttachment].Rows.Count > 0) {
				updated = AttachmentAdapter.UpdateAttachments(ds);
				if (updated != null && updated.Rows.Count > 0) {
					res.Tables.Add(updated);
				}
			}
			return res;
		}

		/// <summary>
		/// Deletes in the database each tsItems row marked deleted in the set, then removes that
		/// row from the table.
		/// </summary>
		public void UpdateDeleted(DataSet ds) {
			DataTable mainTable = ds.Tables[tblItem];
			if (mainTable == null) {
				return;
			}
			// Iterates a snapshot because accepting a deleted row removes it from the collection.
			foreach(DataRow row in new ArrayList(mainTable.Rows)) {
				if (row.RowState == DataRowState.Deleted) {
					// A deleted row's ItemID cannot be read until its deletion is undone.
					row.RejectChanges();
					DoDelete(Convert.ToInt32(row[ITEM]));
					// Deleting and accepting detaches the row, so the set no longer reports it as
					// a pending change.
					row.Delete();
					row.AcceptChanges();
				}
			}
		}

		/// <summary>
		/// Inserts added rows table by table in the order of classes, which SplitDataSet builds as
		/// classes are first met. For each table the trigger's BeforeInsert runs first and may
		/// return a table of checked values for the result; an INSERT built from the class fields
		/// present then writes the added rows, and the trigger's OnInsert runs per row.
		/// BeforeInsert and AfterInsert hooks wrap the run.
		/// </summary>
		virtual public DataSet UpdateNew(ClassCollection classes, DataSet ds) {
			DataSet res = new DataSet();
			DBConnection conn = Connection;
			int userID = conn.CurrentUserID;

			BeforeInsert(ds);

			DbDataAdapter classAdapter = this.DataAdapter;
			foreach(ClassInfo info in classes) {
				if (ds.Tables.Contains(info.TableName)) {
					DataTable table = ds.Tables[info.TableName];
					// If a class table in the set has no added rows, the method returns the result
					// so far and skips the remaining classes and AfterInsert.
					if (table.GetChanges(DataRowState.Added) == null) {
						return res;
					}
					ITrigger trigger = GetTrigger(info.ClassID, info.TableName);
					// The added rows are taken after the trigger runs, so changes it makes to them
					// are part of the insert.
					DataTable checkedTable = trigger.BeforeInsert(table);
					DataTable addTable = table.GetChanges(DataRowState.Added);
					DBCommand cmdTable = GetInsertCommand(addTable, info);
					classAdapter.InsertCommand = cmdTable.Command;
					DataAdapterHelper.UpdateDataTable(addTable, classAdapter, conn);
					// OnInsert sees the rows of the change copy after the adapter has written
					// them.
					foreach(DataRow row in addTable.Rows) {
						trigger.OnInsert(row);
					}
					if (checkedTable != null) {
						res.Tables.Add(checkedTable);
					}
					addTable.Clear();
					addTable.Dispose();
					addTable = null;
				}
			}
			AfterInsert(ds);
			return res;
		}

		protected DBCommand CreateInsertCommand(DataTable table, ClassInfo info) {
			DataColumn[] columns = GetTableColumns(table, info.ClassID);
			StringBuilder sbColumns = new StringBuilder();
			StringBuilder sbValues = new StringBuilder();
			// iterate through all columns of the table and form the SQL
			foreach (DataColumn col in columns) {
				if (sbColumns.Length > 0) {
					sbColumns.Append(",");
					sbValues.Append(",");
				}
				sbColumns.Append(col.ColumnName);
				if (Connection.DbClient != DbClient.MSSQL) {
					sbValues.Append ("?");
				}
				else {
					// SQL parameters can only start from @
					sbValues.Append ("@" + col.ColumnName);
				}
			}

			string sql = "INSERT INTO {0} ({1}) VALUES ({2})";
			sql = string.Format(sql, info.TableName, sbColumns.ToString(), sbValues.ToString()); 
			
			sbColumns.Length = 0;
			sbColumns = null;
			sbValues.Length = 0;
			sbValues = null;

			DBCommand cmd = Connection.CreateDBCommand(sql, columns, false);
			return cmd;
		}

		/// <summary>
		/// Keeps the table's columns that are fields of the class, in table column order; an
		/// unknown class gives an empty array.
		/// </summary>
		private DataColumn[] GetTableColumns(DataTable table, int classID) {
			ArrayList columns = new ArrayList();
			ClassInfo classInfo = ClassFactory.GetClassInfo(classID);
			if (classInfo == null) {
				return new DataColumn[0];
			}
			FieldCollection fields = classInfo.ClassFields;
			for(int i=0; i<table.Columns.Count; ++i) {
				if (fields.Contains(table.Columns[i].ColumnName)) {
					columns.Add(table.Columns[i]);
				}
			}
			DataColumn[] resArray = new DataColumn[columns.Count];
			columns.CopyTo(resArray);
			columns.Clear();
			columns = null;
			return resArray;
		}

		/// <summary>
		/// Same filter with the named columns left out.
		/// </summary>
		private DataColumn[] GetTableColumns(DataTable table, int classID, string[] excludeFields) {
			List<string> excls = new List<string>(excludeFields);
			ArrayList columns = new ArrayList();
			ClassInfo classInfo = ClassFactory.GetClassInfo(classID);
			if (classInfo == null) {
				return new DataColumn[0];
			}
			FieldCollection fields = classInfo.ClassFields;
			foreach (DataColumn column in table.Columns) {
				if (!excls.Contains(column.ColumnName) && fields.Contains(column.ColumnName)) {
					columns.Add(column);
				}
			}
			DataColumn[] resArray = new DataColumn[columns.Count];
			columns.CopyTo(resArray);
			columns.Clear();
			columns = null;
			return resArray;
		}

		/// <summary>
		/// Returns the names of columns that are class fields or contain an underscore after the
		/// first character, the alias-prefixed form such as A_ItemID. A name starting with an
		/// underscore, such as _SC, is kept only if it is a class field. A null class gives null.
		/// </summary>
		protected string[] GetFieldList(ClassInfo classInfo, DataTable table) {
			if (classInfo == null) {
				return null;
			}
			List<string> columns = new List<string>();
			FieldCollection fields = classInfo.ClassFields;
			DataColumnCollection tableColumns = table.Columns;
			foreach (DataColumn tableColumn in tableColumns) {
				string columnName = tableColumn.ColumnName;
				int underPos = columnName.IndexOf('_');
				if (fields.Contains(columnName) || underPos > 0) {
					columns.Add(columnName);
				}
			}
			string[] resArray = columns.ToArray();
			columns.Clear();
			columns = null;
			return resArray;
		}

		/// <summary>
		/// Comma-joins all column names; columns ItemID and Name give ItemID,Name.
		/// </summary>
		protected string GetFieldList(DataTable table) {
			StringBuilder sb = new StringBuilder();
			DataColumnCollection tableColumns = table.Columns;
			int count = tableColumns.Count;
			for (int i=0; i<count;++i) {
				if (i > 0) {
					sb.Append(",");
				}
				sb.Append(tableColumns[i].ColumnName);
			}
			return sb.ToString();
		}

		protected DBCommand CreateUpdateCommand(DataTable table, int classID) {
			return GetUpdateCommand(table, ClassFactory.GetClassInfo(classID));
		}

		/// <summary>
		/// Builds a DELETE keyed on the table's primary key columns except Revision, with
		/// parameters reading Original row values and names upper-cased; returns null when the
		/// table has no primary key or only Revision.
		/// </summary>
		protected DBCommand GetDeleteCommand(DataTable dataTable, ClassInfo classInfo) {
			DataColumn[] keys = dataTable.PrimaryKey;
			if (keys.Length == 0) {
				return null;
			}
			Dictionary<string, DataColumn> keyFields = new Dictionary<string,DataColumn>();
			string colName;
			foreach(DataColumn key in keys) {
				colName = key.ColumnName.ToUpper();
				if (colName == REVISION.ToUpper()) {
					continue;
				}
				keyFields.Add(key.ColumnName, key);
			}
			if (keyFields.Count == 0) {
				return null;
			}
			DBCommand resCmd = Connection.CreateDBCommand(null);
			StringBuilder sb = new StringBuilder("DELETE FROM ");
			sb.Append("[" + classInfo.TableName.ToUpper() + "]");
			sb.Append(" WHERE ");
			int i = 0;
			foreach (string key in keyFields.Keys) {
				string colKey = key.ToUpper();
				if (i++ > 0) {
					sb.Append(" AND ");
				}
				if (Connection.DbClient == DbClient.MSSQL)
					sb.Append("([" + colKey + "]=@" + colKey +  ")");
				else
					sb.Append("([" + colKey + "]=?)");

				DbParameter param = resCmd.AddParameter ("@" + colKey, DBCommand.ToDbType(keyFields[key].DataType));
				param.SourceColumn = colKey;
				param.SourceVersion = System.Data.DataRowVersion.Original;
			}
			resCmd.CommandType = System.Data.CommandType.Text;
			resCmd.CommandText = sb.ToString();
			sb = null;
			return resCmd;
		}

		protected DBCommand GetInsertCommand(DataTable dataTable, ClassInfo classInfo) {
			DataColumn[] keys = dataTable.PrimaryKey;

			DBCommand resCmd = Connection.CreateDBCommand(null);
			StringBuilder sb1 = new StringBuilder();
			StringBuilder sb2 = new StringBuilder();
			string colKey;
			DataColumnCollection dataColumns = dataTable.Columns;
			string tableName = classInfo.TableName.ToUpper();
			string paramName;
			foreach (FieldInfo field in classInfo.ClassFields) {
				if (dataColumns.Contains(field.FieldName)) {
					colKey = field.FieldName.ToUpper();
					paramName = "@" + colKey;
					if (sb1.Length > 0) {
						sb1.Append(",");
					}
					sb1.Append("[" + colKey + "]");
					if (sb2.Length > 0) {
						sb2.Append(",");
					}
					if (Connection.DbClient == DbClient.MSSQL)
						sb2.Append(paramName);
					else
						sb2.Append("?");

					DbParameter param = resCmd.AddParameter (paramName, DBCommand.ToDbType(dataColumns[field.FieldName].DataType));
					param.SourceColumn = colKey;
					param.SourceVersion = System.Data.DataRowVersion.Current;
				}
			}

			StringBuilder sb = new StringBuilder("INSERT INTO ");
			sb.Append("[" + tableName + "]");
			sb.Append(" (" + sb1.ToString() + ")");
			sb.Append(" VALUES (" + sb2.ToString() + ")");

			resCmd.CommandType = System.Data.CommandType.Text;
			resCmd.CommandText = sb.ToString();
			sb = null;
			return resCmd;
		}

		protected DBCommand GetUpdateCommand(DataTable dataTable, ClassInfo classInfo) {
			DataColumn[] keys = dataTable.PrimaryKey;
			if (keys.Length == 0) {
				return null;
			}
			Dictionary<string, DataColumn> keyFields = new Dictionary<string,DataColumn>();
			string colName;
			foreach(DataColumn key in keys) {
				colName = key.ColumnName.ToUpper();
				if (colName == REVISION.ToUpper()) {
					continue;
				}
				keyFields.Add(key.ColumnName, key);
			}
			if (keyFields.Count == 0) {
				return null;
			}

			DBCommand resCmd = Connection.CreateDBCommand(null);
			StringBuilder sb1 = new StringBuilder();
			string colKey;
			DataColumnCollection dataColumns = dataTable.Columns;
			foreach (FieldInfo field in classInfo.ClassFields) {
				if (dataColumns.Contains(field.FieldName) && !keyFields.ContainsKey(field.FieldName) ) {
					if (sb1.Length > 0) {
						sb1.Append(",");
					}
					colKey = field.FieldName.ToUpper();
					if (Connection.DbClient == DbClient.MSSQL)
						sb1.Append("[" + colKey + "]=@" + field.FieldName);
					else
						sb1.Append("[" + colKey + "]=?");

					// SET parameter types come from the class field's declared data type, not from
					// the DataColumn type.
					DbParameter param = resCmd.AddParameter ("@" + field.FieldName, DBCommand.ToDbType(DataTypes.GetNETType(field.DataType)));
					param.SourceColumn = colKey;
					param.SourceVersion = System.Data.DataRowVersion.Current;
				}
			}

			StringBuilder sb = new StringBuilder("UPDATE ");
			sb.Append("[" + classInfo.TableName.ToUpper() + "]");
			sb.Append(" SET " + sb1.ToString());
			sb.Append(" WHERE ");
			int i = 0;
			foreach (string key in keyFields.Keys) {
				colName = key.ToUpper();
				if (i++ > 0) {
					sb.Append(" AND ");
				}
				if (Connection.DbClient == DbClient.MSSQL)
					sb.Append("([" + colName + "]=@" + key + "_Key" +  ")");
				else
					sb.Append("([" + colName + "]=?)");

				DbParameter param = resCmd.AddParameter ("@" + key + "_Key", DBCommand.ToDbType(keyFields[key].DataType));
				param.SourceColumn = colName;
				param.SourceVersion = System.Data.DataRowVersion.Original;
			}
			resCmd.CommandType = System.Data.CommandType.Text;
			resCmd.CommandText = sb.ToString();
			sb = null;
			return resCmd;
		}
		
		/// <summary>
		/// Writes modified rows class by class. For the base item class and versioned classes, each
		/// changed row's Revision is recorded by ID in the checked table (the trigger's own table
		/// when it returned one), which goes into the result. Before the base item class is
		/// written, OwnerID, Indelible, ClassID and ParentID are dropped from the change copy, so
		/// this path cannot alter them. BeforeUpdate and AfterUpdate wrap the run.
		/// </summary>
		virtual public DataSet UpdateChanges(ClassCollection classes, DataSet ds) {
			DataSet res = new DataSet();
			DataTable table;

			DataTable checkedTable = null;
			BeforeUpdate(ds);

			foreach(ClassInfo info in classes) {
				if (ds.Tables.Contains(info.TableName)) {
					table = ds.Tables[info.TableName];
					ITrigger trigger = GetTrigger(info.ClassID, info.TableName);
					// The trigger receives the whole DataSet, not just this class table, and may
					// return a table to report back.
					checkedTable = trigger.BeforeUpdate(ds);

					DataTable changedTable = table.GetChanges(DataRowState.Modified);
					if (changedTable != null) {
						if (info.ClassID == ItemsClassID || info.AllowRevisions) {
							if (checkedTable == null) {
								checkedTable = new DataTable(info.TableName);
								checkedTable.Columns.Add("ID", typeof(int));
							}
							if (!checkedTable.Columns.Contains(REVISION)) {
								checkedTable.Columns.Add(REVISION, typeof(int));
							}

							foreach(DataRow chRow in changedTable.Rows) {
								// The lookup reuses an existing entry for the same item, so each
								// ID appears once, holding the latest Revision.
								DataRow[] rows = checkedTable.Select("ID=" + chRow[ITEM]);
								DataRow newRow;
								if (rows.Length == 0) {
									newRow = checkedTable.NewRow();
								}
								else {
									newRow = rows[0];
								}
								newRow["ID"] = chRow[ITEM];
								newRow[REVISION] = chRow[REVISION];
								if (rows.Length == 0) {
									checkedTable.Rows.Add(newRow);
								}
							}
						}

						DBCommand cmdUpdate = null;
						if (info.ClassID == ItemsClassID) {
							if (changedTable.Columns.Contains(OWNER)) {
								changedTable.Columns.Remove(OWNER);
							}
							if (changedTable.Columns.Contains(INDELIBLE)) {
								changedTable.Columns.Remove(INDELIBLE);
							}
							if (changedTable.Columns.Contains(CLASS)) {
								changedTable.Columns.Remove(CLASS);
							}
							if (changedTable.Columns.Contains(PARENT)) {
								changedTable.Columns.Remove(PARENT);
							}
						}

						cmdUpdate = CreateUpdateCommand(changedTable, info.ClassID);
						DataAdapter.UpdateCommand = cmdUpdate.Command;
						try {
							DataAdapterHelper.UpdateDataTable(changedTable, DataAdapter, Connection);
							changedTable.Clear();
							changedTable.Dispose();
							changedTable = null;
						}
						catch {
							throw;
						}
						if (checkedTable != null) {
							res.Tables.Add(checkedTable);
						}
						trigger = null;
					}
				}
			}
			AfterUpdate(ds);
			return res;
		}

		public int FillCustomPropUpdates(int ItemID, int Revision, DataSet ds) {
			return 0;
		}

		public virtual DataSet CreateItem(DataSet ds) {
			return Update(ds);
		}

		/// <summary>
		/// Builds one table per Identifiers entry, named after its table, with rows of new ID, old
		/// ID and new revision.
		/// </summary>
		internal DataSet MakeResultDataSet(ArrayList identifiers) {
			DataSet res = new DataSet();
			DataTable proto = new DataTable();
			proto.Columns.Add("IDNew", typeof(int));
			proto.Columns.Add("IDOld", typeof(int));
			proto.Columns.Add(REVISION, typeof(int));
			
			foreach (Identifiers identifier in identifiers) {
				DataTable table = proto.Clone();
				table.TableName = identifier.TableName;
				res.Tables.Add(table);
				foreach (IDPair idPair in identifier.IDs) {
					table.Rows.Add(new object[]{idPair.NewID, idPair.OldID, idPair.NewRev});
				}
			}
			return res;
		}

		/// <summary>
		/// Copies the list into an array and clears the list that was passed in.
		/// </summary>
		private Identifiers[] MakeIDArray(ArrayList identifiers) {
			Identifiers[] idArray = new Identifiers[identifiers.Count];
			identifiers.CopyTo(idArray);
			identifiers.Clear();
			identifiers = null;
			return idArray;
		}

		private void DeleteItem(DataSet ds) {
			UpdateDeleted(ds);
		}

		/// <summary>
		/// Updates specified table
		/// <param name="table">DataTable to update may be from a joined table</param>
		/// <returns>DataTable with keys changed</returns>
		/// </summary>
		public virtual DataTable Update(DataTable table) {
			// Single-table entry point: the table is merged into a fresh item-class DataSet and
			// routed by name. tsItems goes through Update(DataSet) and returns the result's
			// tsItems table; tsAttachments goes to the attachment adapter; tsCustomProperties
			// first loads the owning item, read with a permission check, so Update has a tsItems
			// row for the properties. Any other name returns null.
			DataSet ds = ClassFactory.ItemClassInfo.DataSet;
			ds.Merge(table);
			DataTable res = null;
			if (string.Compare(table.TableName, tblItem) == 0) {
				DataSet retDS = Update(ds);
				res = retDS.Tables[tblItem].Copy();
				retDS.Clear();
				retDS.Dispose();
				retDS = null;
			}
			else if (string.Compare(table.TableName, tblAttachment) == 0) {
				res = UpdateAttachments(ds);
			}
			else if (string.Compare(table.TableName, tblCP) == 0) {
				// The table needs at least one row here, since the item ID is read from row 0.
				int itemID = Convert.ToInt32(table.Rows[0][ITEM]);
				// need to fill with all parent info
				DataTable mainTable = GetItem(itemID);
				AttachCustomProperties(ds);
				ds.Merge(mainTable);
				ds.Merge(table);
				mainTable.Clear();
				mainTable.Dispose();
				mainTable = null;
				DataSet retDS = Update(ds);
				res = retDS.Tables[tblCP].Copy();
				retDS.Clear();
				retDS.Dispose();
				retDS = null;
			}
			return res;
		}

        /// <summary>
        /// This is the main method which updates or creates the necessary data
        /// </summary>
        /// <param name="dataSet">
        /// The input dataset with all DataTables and DataRelations merged and configured
        /// </param>
        /// <returns>Returned keys of inserted tables</returns>
		public virtual DataSet Update(DataSet dataSet) {
			// Returns null for a null set; otherwise the returned set holds the ID mapping from
			// CheckDataTable plus whatever the insert, update and child-table steps report.
			if (dataSet == null) {
				return null;
			}

			DataSet ds = null;
			DataSet resDS = new DataSet();
			DataTable table = null;
			ClassCollection classes = null;
			DBConnection conn = Connection;

			try {
				conn.Open(this);
				conn.BeginTransaction(this, System.Data.IsolationLevel.ReadUncommitted);
				// Work is done on a copy, so the caller's DataSet keeps its row states even when
				// the update fails.
				ds = dataSet.Copy();
				
				table = ds.Tables["tsItems"];
				// Runs before SplitDataSet so row states are decided on the joined tsItems table,
				// and its ID mapping enters the result first.
				DataTable checkedDT = CheckDataTable (table);
				resDS.Merge(checkedDT);
				checkedDT.Clear();
				checkedDT.Dispose();
				checkedDT = null;

				// From here on ds holds the split per-class tables, and classes lists the classes
				// in relation order.
				ds = SplitDataSet(ds, out classes);

				table = ds.Tables[tblItem];

				if (ds.HasErrors) {
					throw new Exception("DataSet contains errors.");
				}

				// Taken before the inserts run, so it reflects the modified rows CheckDataTable
				// produced.
				DataTable changedMainTable = table.GetChanges(DataRowState.Modified);
				try {
					bool hasCheckedOutItems = true;
					// When tsItems has _SC the flag stays true, so UpdateChanges always runs.
					if (!table.Columns.Contains("_SC")) {
						hasCheckedOutItems = GetNewRevision(ds, classes);
					}

					// New items
					if (table.GetChanges(DataRowState.Added) != null) {
						// Inserts run before updates and deletes, so new item rows exist before
						// the other steps.
						DataSet resDS1 = UpdateNew(classes, ds);
						resDS.Merge(resDS1);
						resDS1.Clear();
						resDS1.Dispose();
						resDS1 = null;
					}

					// Changed items
					if (hasCheckedOutItems || changedMainTable != null
						|| (ds.Tables.Contains(tblCP) && ds.Tables[tblCP].GetChanges() != null)) {
							DataSet resDS1 = UpdateChanges(classes, ds);
							resDS.Merge(resDS1);
							resDS1.Clear();
							resDS1.Dispose();
							resDS1 = null;
					}

					// Deleted items
					if (table.GetChanges(DataRowState.Deleted) != null) {
						// UpdateDeleted works on a set holding only the deleted rows, leaving ds
						// itself untouched by that step.
						DataSet dsChanges = ds.GetChanges(DataRowState.Deleted);
						UpdateDeleted(dsChanges);
						dsChanges.Clear();
						dsChanges.Dispose();
						dsChanges = null;
					}

					// Child tables are written last, after the item rows they belong to.
					DataSet resDS2 = DoUpdate(ds);
					resDS.Merge(resDS2);
					resDS2.Clear();
					resDS2.Dispose();
					resDS2 = null;

					ds.AcceptChanges();
				}
				catch (OleDbException e) {
					if (e.ErrorCode == -2147217873) { // -2147217873 - Multiple-step OLE DB operation generated errors 
						throw new DuplicateNameException("Item with the same name and of the same type already exists in this folder.");
					}
					else {
						throw e;
					}
				}
				catch (Exception e) {
					throw e;
				}
				finally {
					if (changedMainTable != null) {
						changedMainTable.Clear();
						changedMainTable.Dispose();
						changedMainTable = null;
					}
				}

				conn.Commit(this);
				conn.Close(this);
			}
			catch (Exception e) {
				conn.Rollback(this);
				conn.Close(this);
				// Only when the low byte of the logger detail setting is fully set is the input
				// set written as XML, decoded as ASCII, into the debug log; errors while dumping
				// are ignored.
				if (((int)LoggerSettingsClass.LoggerSettings.Details & 0xFF) == 0xFF) {
					MemoryStream dataSetWriteStream = null;
					string additionalInfo = "";
					try {
						dataSetWriteStream = new MemoryStream();
						if (dataSet != null) {
							dataSet.WriteXml(dataSetWriteStream);
							System.Text.Encoding asciiEncod = System.Text.Encoding.ASCII;
							additionalInfo += asciiEncod.GetString(dataSetWriteStream.ToArray());
						}
					}
					catch { // nothing if not possible, just an enhancement
					}
					finally {
						dataSetWriteStream.Dispose();
						dataSetWriteStream = null;
					}
					TSLogger.LogDebug("ItemAdapter.Update(DataSet)", "Failed to update item." + (String.IsNullOrEmpty(additionalInfo)? "" : "\r\n" + additionalInfo) + (e != null ? "\r\n" + e.Message : ""));
				}
				throw e;
			}
			finally {
				if (ds != null) {
					ds.Clear();
					ds.Dispose();
					ds = null;
				}
			}
			return resDS;
		}

		// looks through all column IDs, selects all others which match the ID and checks for Exists
		private DataTable CheckDataTable(DataTable mainTable) {
			// Decides per tsItems row whether it is an insert or an update, and resolves name
			// clashes. States are reset by AcceptChanges and set again: IDs found in tsItems
			// become modified; unknown IDs become added unless an item with the same parent, name
			// and class exists, in which case the row becomes an update of that item, its ItemID
			// is rewritten and (old ID, existing ID) goes into the returned table. Example:
			// incoming ID -5 named A in folder 10, with item 42 named A of that class there, gives
			// result row ID -5, ItemID 42.
			DataTable res = new DataTable (mainTable.TableName);
			res.Columns.Add("ID", typeof(int));
			res.Columns.Add(ITEM, typeof(int));

			Hashtable existsItems = Exists("tsItems", mainTable, ITEM);
			foreach (DataRow row in mainTable.Rows) {
				if (row.RowState == DataRowState.Deleted || row.RowState == DataRowState.Detached)
					continue;

				int itemID = Convert.ToInt32(row[ITEM]);
				bool exists = false;

				row.AcceptChanges();

				// A new item is checked for an item of the same name, class and folder
				int item_exits = 0;
				// exists is true here when the ID is not in tsItems; only such rows are checked
				// for a same-name item.
				exists = (ItemActionsEnums)existsItems[itemID] == ItemActionsEnums.AddRequest;
				if (exists) {
					item_exits = Exists(Convert.ToInt32(row[PARENT]), Convert.ToString(row[NAME]), Convert.ToInt32(row[CLASS]));
				}
				DataRow soloRow = null;
				// A row becomes an update when its ID exists, or when a different item with the
				// same parent, name and class was found.
				if (!exists || (item_exits != 0 && item_exits != itemID)) {
					exists = false;
					row.SetModified();
					if (item_exits != 0 && itemID != item_exits) {
						soloRow = res.NewRow();
						soloRow["ID"] = itemID;
						soloRow[ITEM] = item_exits;
						res.Rows.Add(soloRow);
						row[ITEM] = item_exits;
					}
                }
				else {
					exists = true;
					row.SetAdded();
				}
				// Child rows follow their item: all become added for a new item; for an existing
				// item they become modified, except custom property and attachment rows, which
				// keep their own states so only entries actually changed are written.
				foreach (DataRelation rel in mainTable.ChildRelations) {
					bool isRowModified = rel.ChildTable.TableName != tblCP && rel.ChildTable.TableName != tblAttachment;
					DataRow[] childRows = rel.ChildTable.Select("ItemID = " + itemID);
					foreach (DataRow childRow in childRows) {
						if (exists) {
							childRow.AcceptChanges();
							childRow.SetAdded();
						}
						else if (isRowModified) {
							childRow.AcceptChanges();
							childRow.SetModified();
						}
					}
				}
			}
			existsItems.Clear();
			existsItems = null;
			return res;
		}

		/// <summary>
		/// Keeps entries whose key part before the first underscore equals, ignoring case, the
		/// current class's alias; keys without an underscore are dropped. With alias P, P_Name is
		/// kept and Q_Name or Name is not.
		/// </summary>
		internal virtual Hashtable GetCurrentFieldList(Hashtable values) {
			Hashtable res = new Hashtable();
			IDictionaryEnumerator dictvals = values.GetEnumerator();
			ClassInfo curClassInfo = ClassFactory.GetClassInfo(ClassID);
			while (dictvals.MoveNext()) {
				string key = dictvals.Key.ToString();
				if (key.Contains("_")) {
					key = key.Substring(0, key.IndexOf("_"));
					if (string.Compare(key, curClassInfo.TableAlias, true) == 0) {
						res.Add(dictvals.Key, dictvals.Value);
					}
				}
			}
			return res;
		}
#endregion

		#region Special methods for correct insertion

		/// <summary>
		/// Hands the insert to ItemTriggers on this adapter's connection.
		/// </summary>
		internal void InsertManually(string tableName, Hashtable values) {
			ItemTriggers.InsertManually(tableName, values);
		}
#endregion

		#region Custom property interface
		/// <summary>
		/// Adds an empty custom property table keyed by EntryID and relates it to tsItems by ItemID
		/// under the name tsItemstsCustomProperties; a set that already has the table is left
		/// alone, and tsItems must already be in the set.
		/// </summary>
		public void AttachCustomProperties(DataSet ds) {
			if (ds.Tables.Contains(tblCP)) {
				return;
			}
			DataTable cp = ds.Tables.Add(tblCP);
			DataColumn colItemCP = cp.Columns.Add(ITEM, System.Type.GetType("System.Int32"));
			DataColumn colEntryID = cp.Columns.Add("EntryID", System.Type.GetType("System.Int32"));
			cp.Constraints.Add("PK", colEntryID, true);
			ds.Relations.Add("tsItemstsCustomProperties", ds.Tables["tsItems"].Columns[ITEM], colItemCP);
		}

		// Updated from table, known by the CPAdapter -------------------------------
		public int FillCustomProperties(int itemID, int revision, DataSet ds) {
			return 0;
		}

		// Updated from table, known by the CPAdapter -------------------------------
		public DataTable GetCustomPropertirs(int itemID) {
			// Returns the latest custom property values the property adapter holds for the item.
			return CustomPropertyAdapter.GetLast(itemID);
		}
#endregion

		#region Acessing database

		public virtual DataTable GetItems(int classID, string[] fields)  {
			StringBuilder sb = new StringBuilder();
			int colCount;
			for (colCount = 0; colCount<fields.Length; ++colCount) {
				if (colCount > 0) {
					sb.Append(",");
				}
				sb.Append(fields[colCount]);
			}
			string res = sb.ToString();
			res = null;
			return GetItems(classID, res);
		}

		/// <summary>
		/// Returns a set shaped like ds with the class's items filled into its tsItems table,
		/// selecting only the columns that table defines.
		/// </summary>
		public virtual DataSet GetItems(int classID, DataSet ds)  {
			DataSet res = ds.Clone();
			DataTable table = GetItems(classID, res.Tables[tblItem]);
			if (table != null) {
				res.Merge(table);
				table.Clear();
				table.Dispose();
				table = null;
			}
			return res;
		}

		public virtual DataTable GetItems(int classID, DataTable table) {
			return GetItems(classID, GetFieldList(table));
		}

		/// <summary>
		/// Selects items of one class through ClassFactory's item select; PermissionCheck receives
		/// the user ID and the select to build the final text, and the ClassID parameter is added
		/// after that.
		/// </summary>
		public virtual DataTable GetItems(int classID, string fields) {
			DBCommand cmdGetItems = Connection.CreateDBCommand("");
			DataTable res = new DataTable(tblItem);
			int userID = Connection.CurrentUserID;

			ISQLSelect sql = ClassFactory.GetSelectCommandText(fields, true);
			sql.AddCondition(string.Format(WhereClassSQL, ClassFactory.ItemClassInfo.TableAlias));
			cmdGetItems.PermissionCheck(userID, sql, userID);

			cmdGetItems.AddParameter("@ClassID", DbType.Int32, classID);

			DataAdapterHelper.FillDataTable(res, cmdGetItems, Connection);

			sql = null;

			cmdGetItems.Dispose();
			cmdGetItems = null;
			return res;
		}

		/// <summary>
		/// Selects the columns of the item class's default table.
		/// </summary>
		public virtual DataTable GetItems(int classID) {
			return GetItems(classID, ClassFactory.ItemClassInfo.DataTable);
		}
		public virtual int FillUpdated(int userID, DataSet ds) {
			return 0;
		}

		public virtual int FillTree(int userID, int parentID, byte liveStatus, DataSet ds) {
			return 0;
		}

		[Obsolete("GetWholeItem(int, int)", true)]
		public virtual DataSet GetWholeItem(int itemID) {
			int classID = Connection.GetItemClassID(itemID);
			if (classID == 0) {
				throw new ItemNotExistsException();
			}
			return GetWholeItem(itemID, classID);
		}

		/// <summary>
		/// Loads an item with all its class tables, then custom properties and attachments. The
		/// class DataSet supplies the schema; when it has no custom property table, one is attached
		/// if the property adapter returns values.
		/// </summary>
		public virtual DataSet GetWholeItem(int itemID, int classID) {
			DataSet res = ClassFactory.GetClassInfo(classID).DataSet;
			res = GetItem(itemID, -1, classID, res);
			if (!res.Tables.Contains(tblCP)) {
                // try to get all custom property values
                this.CustomPropertyAdapter.Connection = Connection;
				DataTable cpTable = CustomPropertyAdapter.GetLast(itemID);
				if (cpTable != null) {
					AttachCustomProperties(res);
					res.Merge(cpTable);
					cpTable.Clear();
					cpTable.Dispose();
					cpTable = null;
				}
			}
			if (!res.Tables.Contains(tblAttachment)) {
				// try to get all attachments
				DataTable attachments = GetAttachments(itemID, false, res.Tables[tblAttachment]);
				if (attachments != null) {
					res.Merge(attachments);
					AttachAttachments(res);
					attachments.Clear();
					attachments.Dispose();
					attachments = null;
				}
			}
			return res;
		}

		[Obsolete("GetWholeItems(int[], int)", true)]
		public virtual DataSet GetWholeItems(int[] itemIDs) {
			if (itemIDs == null || itemIDs.Length == 0) {
				return null;
			}
			int classID = Connection.GetItemClassID(itemIDs[0]);
			if (classID == 0) {
				throw new ItemNotExistsException();
			}
			return GetWholeItems(itemIDs, classID);
		}

		/// <summary>
		/// Multi-item version of GetWholeItem over the same schema.
		/// </summary>
		public virtual DataSet GetWholeItems(int[] itemIDs, int classID) {
			DataSet res = ClassFactory.GetClassInfo(classID).DataSet;
			res = getItems(itemIDs, classID, res);
			if (!res.Tables.Contains(tblCP)) {
				DataTable cpTable = CustomPropertyAdapter.GetLast(itemIDs);
				if (cpTable != null) {
					AttachCustomProperties(res);
					res.Merge(cpTable);
					cpTable.Clear();
					cpTable.Dispose();
					cpTable = null;
				}
			}
			if (!res.Tables.Contains(tblAttachment)) {
				// try to get all attachments
				DataTable attachments = GetAttachments(itemIDs, false, res.Tables[tblAttachment]);
				if (attachments != null) {
					res.Merge(attachments);
					AttachAttachments(res);
					attachments.Clear();
					attachments.Dispose();
					attachments = null;
				}
			}
			return res;
		}

		// The operations TSFilter makes: the only ones, beside a field of the filter's class, that ApplyFilter puts into the SQL text
		private static readonly string[] FilterOperations = { "= ?", "<> ?", "> ?", ">= ?", "< ?", "<= ?", "LIKE ?", "NOT LIKE ?" };

		// Additional sql applied in GetItemHistory only
		protected string ApplyFilter(DBCommand select, ISQLSelect sql, SQLFilterStruct[] filterList, bool lastRevision)  {
			// Appends filter conditions to the select as SQL text with bound values. Each filter
			// with conditions joins its class table once to alias A by ItemID, and by Revision too
			// when lastRevision is set, then adds AND (field op ...) with one parameter per
			// condition. The field must belong to its class and each operation must be in
			// FilterOperations after trimming and upper-casing, else ArgumentException. A null
			// list returns the text unchanged. Alias P, field Name and LIKE ? give AND (P.Name
			// LIKE ? ) with parameter P_Name0.
			string nameStr, nameDB;
			string res = sql.ToString();
			if (filterList != null) {
				StringBuilder sb = new StringBuilder();
				foreach (SQLFilterStruct filter in filterList) {
					if (filter.Conditions.Count == 0) {
						continue;
					}
					ClassInfo fClassInfo = ClassFactory.GetClassInfo(filter.ClassID);
					if (!sql.TableExists(fClassInfo.TableName + " " + fClassInfo.TableAlias)) {
						sql.AddTable(fClassInfo.TableName + " " + fClassInfo.TableAlias);
						if (lastRevision)
							sql.AddCondition(string.Format("{0}.ItemID = A.ItemID AND {0}.Revision = A.Revision", fClassInfo.TableAlias));
						else
							sql.AddCondition(string.Format("{0}.ItemID = A.ItemID", fClassInfo.TableAlias));
					}
					sb.Append(" AND (");
					int undPos = filter.FieldName.IndexOf('_');
					if (undPos == -1) {
						nameStr = ClassFactory.GetClassInfo(filter.ClassID).TableAlias;
						nameDB = nameStr + "." + filter.FieldName;
						nameStr += '_' + filter.FieldName;
					}
					else {
						// A field written as Alias_Field is split at the first underscore: X_Title
						// becomes X.Title and is checked against the class registered under alias
						// X.
						nameDB = filter.FieldName.Substring(0, undPos) + "." + filter.FieldName.Substring(undPos + 1);
						nameStr = filter.FieldName;
					}
					ClassInfo nameInfo = undPos == -1 ? fClassInfo : ClassFactory.GetClassInfoByAlias(filter.FieldName.Substring(0, undPos));
					if (nameInfo == null || nameInfo.ClassFields == null || !nameInfo.ClassFields.Contains(filter.FieldName.Substring(undPos + 1))) {
						throw new ArgumentException("The field name does not belong to the class specified: " + filter.FieldName, "filterList");
					}
					for (int i = 0; i < filter.Conditions.Count; ++i) {
						if (i > 0) {
							sb.Append(" AND ");
						}
						sb.Append(nameDB);
						sb.Append(" ");
						// Only listed operations reach the text; condition values never do, they
						// go in as typed parameters.
						if (Array.IndexOf(FilterOperations, Convert.ToString(filter.Operations[i]).Trim().ToUpper()) == -1) {
							throw new ArgumentException("Unknown filter operation: " + filter.Operations[i], "filterList");
						}
						sb.Append(filter.Operations[i]);
						object condition = filter.Conditions[i];
						select.AddTypedParameter(nameStr + i, condition.GetType(), condition);
					}
					sb.Append(" )");
				}
				// The select text is taken again after the joins were added, so the extra tables
				// and join conditions are part of the result.
				sb.Insert(0, sql.ToString());
				return sb.ToString();
			}
			return res;
		}

		public DataTable GetItemHistory(int itemID, string fieldList) {
			return GetItemHistory(itemID, fieldList, null);
		}

		/// <summary>
		/// Returns history rows for one item after a Read check on effective permissions. A null
		/// field list takes the class's full field list; A_ItemID is always put first and spaces
		/// are removed before the list is split at commas.
		/// </summary>
		public DataTable GetItemHistory(int itemID, string fieldList, SQLFilterStruct[] filter) {
			DBConnection conn = Connection;
			int classID = conn.GetItemClassID(itemID);
			
			int userID = conn.CurrentUserID;
			TSPermissions permMask = (TSPermissions)GetEffectivePermissions(userID, itemID);

			if (!PermissionAdapter.HasPermissions(permMask, TSPermissions.Read)) {
				throw new PermissionException("You do not have enough permission to read the item " + itemID);
			}

			if (fieldList == null) {
				fieldList = ClassFactory.GetClassInfo(classID).FieldList;
			}
			fieldList = "A_ItemID," + fieldList;
			fieldList = fieldList.Replace(" ", "");
			ClassInfo info = ClassFactory.GetClassInfo(classID);
			ISQLSelect sql = ClassFactory.GetSelectCommandText(fieldList.Split(','), info, false);
			// The item ID is an int, so it is written into the text through WhereItem2 rather than
			// bound.
			sql.AddCondition(string.Format(WhereItem2, ClassFactory.ItemClassInfo.TableAlias, itemID));
			DBCommand cmdGetItemHistory = conn.CreateDBCommand (sql.ToString());
			cmdGetItemHistory.CommandText = ApplyFilter(cmdGetItemHistory, sql, filter, false);
			DataTable res = new DataTable(TableName);
			DataAdapterHelper.FillDataTable(res, cmdGetItemHistory, conn);
			sql = null;
			cmdGetItemHistory.Dispose();
			cmdGetItemHistory = null;
			return res;
		}

		/// <summary>
		/// Reads revisions revisionFrom through revisionTill inclusive from TableName, ordered by
		/// revision. The command is created with the WHERE part alone and gets its full text
		/// afterwards; parameters are added as ItemID, From, Till to match the ? order.
		/// </summary>
		protected DataTable getItemHistory(int itemID, int revisionFrom, int revisionTill) {
			DataTable res = new DataTable(TableName);
			string where;
			if (Connection.DbClient != DbClient.MSSQL) {
				where = " WHERE ItemID = ? AND Revision >= ? AND Revision <= ? ORDER BY Revision";
			}
			else {
				where = " WHERE ItemID = @ItemID AND Revision >= @RevisionFrom AND Revision <= @RevisionTill ORDER BY Revision";
			}
			DBCommand cmdGetItemHistory = Connection.CreateDBCommand(where);
			cmdGetItemHistory.AddParameter("@ItemID", DbType.Int32, itemID);
			cmdGetItemHistory.AddParameter("@RevisionFrom", DbType.Int32, revisionFrom);
			cmdGetItemHistory.AddParameter("@RevisionTill", DbType.Int32, revisionTill);
			cmdGetItemHistory.CommandText = Connection.GetSelectCommandText((string[])null, "") + " FROM " + TableName + where;
			DataAdapterHelper.FillDataTable(res, cmdGetItemHistory, Connection);
			cmdGetItemHistory.Dispose();
			cmdGetItemHistory = null;
			return res;
		}
		
		public DataTable GetItemHistory(int itemID, int revisionFrom, int revisionTill) {
			return getItemHistory(itemID, revisionFrom, revisionTill);
		}

		/// <summary>
		/// Reads the tsItems row through the permission-checked command; zero rows throws
		/// PermissionException, so a missing item and an unreadable one look the same.
		/// </summary>
		public DataTable GetItem(int itemID) {
			DBCommand cmdGetItem = Command_GetItemPC;
			cmdGetItem.Parameter(0).Value = itemID;
			DbDataAdapter adapter = DataAdapter;
			adapter.SelectCommand = cmdGetItem.Command;
			DataTable res = ClassFactory.ItemClassInfo.DataTable;
			int rowCount = DataAdapterHelper.FillDataTable(res, adapter, Connection);
			if (rowCount == 0) {
				throw new PermissionException("You have no permission to read the item (" + itemID + ")");
			}
			return res;
		}

		/// <summary>
		/// Builds a new permission-checked select of one tsItems row on every access, with an unset
		/// ItemID parameter at index 0, and keeps it in cmdGetItemPC for later disposal.
		/// </summary>
		private DBCommand Command_GetItemPC {
			get {
				ClassInfo info = ClassFactory.ItemClassInfo;
				string query;
				if (Connection.DbClient != DbClient.MSSQL) {
					query = info.SelectCommandText + " WHERE ({0}.ItemID = ?)";
				} else {
					query = info.SelectCommandText + " WHERE ({0}.ItemID = @ItemID)";
				}
				query = string.Format(query, info.TableAlias);
				int userID = Connection.CurrentUserID;
				cmdGetItemPC = Connection.CreateDBCommand("");
				cmdGetItemPC.PermissionCheck(userID, query, userID);
				cmdGetItemPC.AddParameter ("@ItemID", DbType.Int32);
				return cmdGetItemPC;
			}
		}

		/// <summary>
		/// Same select without the permission check, kept in cmdGetItem.
		/// </summary>
		private DBCommand Command_GetItem {
			get {
				ClassInfo info = ClassFactory.ItemClassInfo;
				string query;
				if (Connection.DbClient != DbClient.MSSQL) {
					query = info.SelectCommandText + " WHERE ({0}.ItemID = ?)";
				} else {
					query = info.SelectCommandText + " WHERE ({0}.ItemID = @ItemID)";
				}
				query = string.Format(query, info.TableAlias);
				cmdGetItem = Connection.CreateDBCommand(query);
				cmdGetItem.AddParameter ("@ItemID", DbType.Int32);
				return cmdGetItem;
			}
		}

		/// <summary>
		/// Fills a clone of table with one item's row from the given class's table. Class 1 uses
		/// the prebuilt tsItems commands, with or without the permission check; other classes build
		/// a select from the columns GetFieldList accepts. Zero rows throws only when checking,
		/// otherwise an empty table is returned; an unknown class returns null. The prebuilt
		/// commands are disposed in the finally block.
		/// </summary>
		public virtual DataTable GetItem(int itemID, DataTable table, int classID, bool performCheck) {
			// DoNotCheckPermissions overrides the caller's request for a check.
			performCheck = performCheck && !doNotCheckPermissions;
			DataTable res = table.Clone();
			DBCommand cmd = null;
			try {
				if (classID == 1 && performCheck != false) {
					cmd = Command_GetItemPC;
					cmd.Parameter(0).Value = itemID;
				} else if (classID == 1 && !performCheck) { //default class and not perform check 
                    cmd = Command_GetItem;
					cmd.Parameter(0).Value = itemID;
                } else { // for other classes
                    ClassInfo info = ClassFactory.GetClassInfo(classID);
                    if (info == null) {
                        return null;
                    }
					string[] fieldList = GetFieldList(info, res);
					ISQLSelect select = ClassFactory.GetSelectCommandText(fieldList, info, true);
					select.AddCondition(string.Format(WhereItem2, info.TableAlias, itemID));
					cmd = Connection.CreateDBCommand("");
					if (performCheck) {
						cmd.PermissionCheck(Connection.CurrentUserID, select, Connection.CurrentUserID);
					}
					else {
						cmd.CommandText = select.ToString();
					}
				}
				int rowCount = DataAdapterHelper.FillDataTable(res, cmd, Connection);
				if (rowCount == 0) {
					if (performCheck) {
						throw new PermissionException("You have no permission to read the item (" + itemID + ")");
					}
				}
			}
			finally {
				if (cmd != null) {
					cmd = null;
				}
				if (cmdGetItemPC != null)  {
					cmdGetItemPC.Dispose();
					cmdGetItemPC = null;
				}
				if (cmdGetItem != null)  {
				cmdGetItem.Dispose();
				cmdGetItem = null;
				}
			}
			return res;
		}

		public virtual DataTable GetItem(int itemID, string fieldList) {
			return GetItem(itemID, fieldList, 1);
		}

		/// <summary>
		/// Selects the listed fields of one class's item through PermissionCheck; spaces are
		/// stripped before the list is split at commas.
		/// </summary>
		public virtual DataTable GetItem(int itemID, string fieldList, int classID) {
			ClassInfo info = ClassFactory.GetClassInfo(classID);
			DataTable res = new DataTable(info.TableName);
			int userID = Connection.CurrentUserID;
			fieldList = fieldList.Replace(" ", "");
			ISQLSelect sql = ClassFactory.GetSelectCommandText(fieldList.Split(','), info, true);
			sql.AddCondition(string.Format(WhereItem2, info.TableAlias, itemID));
			DBCommand cmdGetItem = Connection.CreateDBCommand("");
			cmdGetItem.PermissionCheck(userID, sql, userID);
			DataAdapterHelper.FillDataTable(res, cmdGetItem, Connection);
			sql = null;
			cmdGetItem.Dispose();
			cmdGetItem = null;
			return res;
		}

		/// <summary>
		/// Prefers the table name registered for ClassID; only when that is missing or empty is
		/// tsClasses queried, which returns null when it has no row.
		/// </summary>
		public string GetTableName() {
			string tableName = null;
			ClassInfo ci = ClassFactory.RegisteredClasses.GetClassInfo(ClassID);
			if (ci != null) {
				tableName = ci.TableName;
			}

			if (string.IsNullOrEmpty(tableName)) {
				DBCommand getTable = null;
				try {
					// SELECT TableName FROM tsClasses WHERE ClassID = @ClassID
					string sqlString;
					if (Connection.DbClient != DbClient.MSSQL) {
						sqlString = "SELECT TableName FROM tsClasses WHERE ClassID = ?";
					} else {
						sqlString = "SELECT TableName FROM tsClasses WHERE ClassID = @ClassID";
					}				
					getTable = Connection.CreateDBCommand(sqlString);
					getTable.AddParameter("@ClassID", (int)this.classID);
					string table = (string)getTable.ExecuteScalar();
					return table;
				}
				finally {
					if (getTable != null) {
						getTable.Dispose();
						getTable = null;
					}
				}
			}
			else {
				return tableName;
			}
		}

		//ds should have at least tsItems
		protected virtual DataSet getItem(int itemID, int classID, DataSet ds) {
			// Fills each class table of the item present in ds's schema: its base classes, then
			// the class. Only the first table filled is read with a permission check; later ones
			// are read without. Constraints stay off while tables are merged one at a time and are
			// turned back on at the end, which throws if the merged rows break a relation.
			// Attachments and the latest custom properties are added when the schema has their
			// tables.
			bool isFirst = true;
			ClassInfo classInfo = ClassFactory.GetClassInfo(classID);
			ClassCollection classes = classInfo.BaseClasses;
			classes.Add(ClassFactory.GetClassInfo(classID));
			DataSet res = ds.Clone();
			res.EnforceConstraints = false;
			foreach (ClassInfo info in classes) {
				if (res.Tables.Contains(info.TableName)) {
					DataTable table = GetItem(itemID, res.Tables[info.TableName], info.ClassID, isFirst);
					if (table != null) {
						res.Merge(table);
						table.Clear();
						table.Dispose();
						table = null;
					}
					isFirst = false;
				}
			}
			res.EnforceConstraints = true;
			// Retreive attachments
			if (res.Tables.Contains(tblAttachment)) {
				DataTable table = GetAttachments(itemID, false, res.Tables[tblAttachment]);
				if (table != null) {
					res.Merge(table);
					table.Clear();
					table.Dispose();
					table = null;
				}
			}
			// Retreive custom properties
			if (res.Tables.Contains(tblCP)) {
				DataTable table = CustomPropertyAdapter.GetLast(itemID);
				if (table != null) {
					res.Merge(table);
					table.Clear();
					table.Dispose();
					table = null;
				}
			}
			return res;
		}

		//ds should have at least tsItems
		protected virtual DataSet getItems(int[] itemIDs, int classID, DataSet ds) {
			// Multi-item version of getItem with the same permission and constraint handling.
			bool isFirst = true;
			ClassInfo classInfo = ClassFactory.GetClassInfo(classID);
			ClassCollection classes = classInfo.BaseClasses;
			classes.Add(ClassFactory.GetClassInfo(classID));
			DataSet res = ds.Clone();
			res.EnforceConstraints = false;
			foreach (ClassInfo info in classes) {
				if (res.Tables.Contains(info.TableName)) {
					DataTable table = GetItems(itemIDs, res.Tables[info.TableName], info.ClassID, isFirst);
					if (table != null) {
						res.Merge(table);
						table.Clear();
						table.Dispose();
						table = null;
					}
					isFirst = false;
				}
			}
			res.EnforceConstraints = true;
			// Retreive attachments
			if (res.Tables.Contains(tblAttachment)) {
				DataTable table = GetAttachments(itemIDs, false, res.Tables[tblAttachment]);
				if (table != null) {
					res.Merge(table);
					table.Clear();
					table.Dispose();
					table = null;
				}
			}
			// retreive custom properties
			if (res.Tables.Contains(tblCP)) {
				DataTable table = CustomPropertyAdapter.GetLast(itemIDs);
				if (table != null) {
					res.Merge(table);
					table.Clear();
					table.Dispose();
					table = null;
				}
			}
			return res;
		}

		/// <summary>
		/// Sets ClassID from the database, which also drops the cached ClassInfo; 0 means the item
		/// does not exist.
		/// </summary>
		public virtual DataSet GetItem(int itemID, DataSet ds) {
			ClassID = Connection.GetItemClassID(itemID);
			if (ClassID == 0) {
				throw new ItemNotExistsException("The item specified does not exist.");
			}
			return getItem(itemID, ClassID, ds);
		}

		public virtual DataSet GetItem(int itemID, int revision, int classID, DataSet ds) {
			return getItem(itemID, classID, ds);
		}

		public virtual DataTable GetItem(int itemID, DataTable table) {
			return GetItem(itemID, table, 1);
		}

		public DataTable GetItem(int itemID, DataTable table, int classID) {
			// just for GetWholeItem only
			return GetItem(itemID, table, classID, true);
		}

		/// <summary>
		/// Reads several items of one class with one IN (...) select over per-ID parameters; the
		/// selected columns are those of table that are class fields or alias-prefixed names.
		/// Returns null for an unknown class, and the command is disposed in every case.
		/// </summary>
		public virtual DataTable GetItems(int[] itemIDs, DataTable table, int classID, bool performCheck) {
			DataTable res = table.Clone();
			DBCommand select = null;
			try {
				ArrayList fieldList = new ArrayList();
				bool check = performCheck && !doNotCheckPermissions;
				ClassInfo info = ClassFactory.GetClassInfo(classID);
				if (info == null) {
					return null;
				}
				FieldCollection fields = info.ClassFields;
				string colName; int underPos;
				for (int i = 0; i < res.Columns.Count; ++i) {
					colName = res.Columns[i].ColumnName;
					underPos = colName.IndexOf('_');
					if (fields.Contains(colName) || underPos > 0) {
						fieldList.Add(res.Columns[i].ColumnName);
					}
				}
				string[] resFields = new string[fieldList.Count];
				fieldList.CopyTo(resFields);
				ISQLSelect sql = ClassFactory.GetSelectCommandText(resFields, info, true);
				sql.AddCondition(string.Format(WhereItems, info.TableAlias, DBCommand.In2Parameters(ref itemIDs, "@ID")));
				select = Connection.CreateDBCommand("");
				select.AddInParameters(ref itemIDs, "@ID");
				if (check) {
					select.PermissionCheck(Connection.CurrentUserID, sql, Connection.CurrentUserID);
				}
				else {
					select.CommandText = sql.ToString();
				}
				sql = null;
				DataAdapterHelper.FillDataTable(res, select, Connection);
				return res;
			}
			finally {
				if (select != null)  {
					select.Dispose();
					select = null;
				}
			}
		}

		/// <summary>
		/// Builds a view of an older revision: the current tsItems row with Revision overwritten by
		/// the requested number, plus that revision's custom properties and, if permitted,
		/// attachments. An empty tsItems result returns the empty clone at once.
		/// </summary>
		public virtual DataSet GetItem(int itemID, int revision, DataSet ds) {
			DataSet res = ds.Clone();
			// Fill tsItems
			if (res.Tables.Contains(tblItem)) {
				DataTable table = res.Tables[tblItem];
				table = GetItem(itemID, table);
				if (table.Rows.Count == 0) {
					table.Dispose();
					table = null;
					return res;
				}
				if (table.Columns.Contains(REVISION)) {
					table.Rows[0][REVISION] = revision;
				}
				if (table != null) {
					res.Merge(table);
					table.Clear();
					table.Dispose();
					table = null;
				}
			}
			
			// Fill custom properties
			if (res.Tables.Contains(tblCP)) {
				DataTable table = CustomPropertyAdapter.GetRevision(revision, itemID);
				if (table != null) {
					res.Merge(table);
					table.Clear();
					table.Dispose();
					table = null;
				}
			}
			
			// Fill attachments
			if (res.Tables.Contains(tblAttachment) && PermitAttachments(itemID, Connection.CurrentUserID)) {
				DataTable table = AttachmentAdapter.GetAttachments(itemID, false, res.Tables[tblAttachment]);
				if (table != null) {
					res.Merge(table);
					table.Clear();
					table.Dispose();
					table = null;
				}
			}
			return res;
		}

		/// <summary>
		/// Hook for refusing attachment access per item and user; the base allows all.
		/// </summary>
		protected virtual bool PermitAttachments(int itemID, int userID) {
			return true;
		}

		/// <summary>
		/// Array form; the base returns the IDs unchanged.
		/// </summary>
		protected virtual int[] PermitAttachments(int[] itemIDs, int userID) {
			return itemIDs;
		}

		// Updated from table, known by the CPAdapter -------------------------------
		public virtual DataTable GetItem(int itemID, int revision, DataTable table) {
			// Only the custom property table keeps revisions here; any other table name throws.
			DataTable res = table.Clone();

			if (res.TableName == tblCP)
				res = CustomPropertyAdapter.GetRevision(revision, itemID);
			else
				throw new ArgumentException("The table specified does not contain revision information.", "Wrong interface");
			return res;
		}
	
		public virtual DataTable GetItem(int itemID, int revision, string fields) {
			throw new ArgumentException("The table specified does not contain revision information.", "Wrong interface");
		}

		/// <summary>
		/// Loads rows of the table named dataTable.TableName into it, selecting every column it
		/// defines; maxRecords of 0 or less loads all rows, otherwise one page starting at
		/// startRecord.
		/// </summary>
		public System.Data.DataTable Fill(int startRecord, int maxRecords, System.Data.DataTable dataTable) {
			if (dataTable == null || dataTable.Columns.Count == 0 || String.IsNullOrEmpty(dataTable.TableName)) {
				throw new Exception("DataTable's Schema is missing.");
			}

			DBCommand selectAll = GetSelectCommand(dataTable);

			if (selectAll == null) {
				selectAll = GetSelectCommand(dataTable);
			}
			return Fill(startRecord, maxRecords, dataTable, selectAll);
		}
		
		/// <summary>
		/// Builds SELECT [c1],[c2] FROM [Table] from the schema; columns ItemID and Name of tsItems
		/// give SELECT [ItemID],[Name] FROM [tsItems].
		/// </summary>
		private DBCommand GetSelectCommand(System.Data.DataTable dataTable) {
			if (dataTable == null || dataTable.Columns.Count == 0 || string.IsNullOrEmpty(dataTable.TableName)) {
				throw new Exception("DataTable's Schema is missing.");
			}

			StringBuilder query = new StringBuilder();
			DataColumnCollection colls = dataTable.Columns;
			foreach (DataColumn col in colls) {
				if (query.Length > 0) {
					query.Append(",");
				}
				query.Append("[").Append(col).Append("]");
			}

			query.Insert(0, "SELECT ");
			query.Append(" FROM ").Append("[").Append(dataTable.TableName).Append("]");

			DBCommand cmd = Connection.CreateDBCommand(query.ToString());
			query.Length = 0;
			query = null;
			return cmd;
		}

		/// <summary>
		/// Uses the shared DataAdapter; missing columns are added to the table, and loaded rows
		/// overwrite pending changes in it.
		/// </summary>
		public System.Data.DataTable Fill(int startRecord, int maxRecords, System.Data.DataTable dataTable, DBCommand command) {
			DataAdapter.SelectCommand = command.Command;
			DataAdapter.MissingSchemaAction = MissingSchemaAction.Add;
			DataAdapter.FillLoadOption = LoadOption.OverwriteChanges;

			if (maxRecords <= 0) {
				DataAdapter.Fill(dataTable);
			}
			else {
				DataAdapter.Fill(startRecord, maxRecords, dataTable);				
			}
			
			return dataTable;
		}

		/// <summary>
		/// Counts the rows a command would return by wrapping its text in a COUNT(*) subquery, and
		/// puts the original text back even if the count fails.
		/// </summary>
		public int GetRecordCount(DBCommand command) {
			int result = 0;
			string query = command.CommandText;
			try {
				//From: SELECT * FROM [ImageProperty]
				//To: SELECT COUNT(*) AS RecordCount FROM (SELECT * FROM [ImageProperty]) A
				string sqlString = "SELECT COUNT(*) AS RecordCount FROM ({0}) A";
				command.CommandText = string.Format(sqlString, query);
				result = Convert.ToInt32(command.ExecuteScalar());
			}
			finally {
				command.CommandText = query;
			}
			return result;
		}

		public int FillChildren(int userID, int parentID, string[] fields, DataSet ds) {
			DBConnection conn = Connection;
			string fieldList = conn.GetSelectCommandText(fields, "I");
			ISQLSelect sql = ProviderFactory.CreateSQLSelect();
			sql.AddSelect(fieldList);
			DBCommand cmd = conn.CreateDBCommand("");
			cmd.PermissionCheck(conn.CurrentUserID, sql, conn.CurrentUserID);
			cmd.AddParameter("@ParentID", DbType.Int32, parentID);
			DbDataAdapter Adap = conn.CreateDataAdapter();
			Adap.SelectCommand = cmd.Command;
			int rowCount = DataAdapterHelper.FillDataSet(ds, Adap, conn);
			Adap.Dispose();
			Adap = null;
			sql = null;
			cmd.Dispose();
			cmd = null;
			return rowCount;
		}

		/// <summary>
		/// Fills ds in the same way as FillChildren and returns the row count.
		/// </summary>
		public int FillChildrenContainers(int userID, int parentID, string[] fields, DataSet ds) {
			DBConnection conn = Connection;
			DBCommand cmd = conn.CreateDBCommand("");
			string fieldList = conn.GetSelectCommandText(fields, "I");
			ISQLSelect sql = ProviderFactory.CreateSQLSelect();
			sql.AddSelect(fieldList);
			cmd.PermissionCheck(conn.CurrentUserID, sql, conn.CurrentUserID);
			cmd.AddParameter("@ParentID", DbType.Int32, parentID);
			DbDataAdapter Adap = conn.CreateDataAdapter();
			Adap.SelectCommand = cmd.Command;
			int rowCount = DataAdapterHelper.FillDataSet(ds, Adap, conn);
			Adap.Dispose();
			Adap = null;
			sql = null;
			cmd.Dispose();
			cmd = null;
			return rowCount;
		}

		/// <summary>
		/// Builds a new existence query for one ID on each access, with the SQL normalized for the
		/// client.
		/// </summary>
		private DBCommand Command_ItemExists1 {
			get {
				string query = "SELECT ItemID FROM tsItems WHERE ItemID = ?";
				query = Connection.GetNormalizedCommandText(query, "@ItemID");
				cmdItemExists1 = Connection.CreateDBCommand(query);
				cmdItemExists1.AddParameter("@ItemID", DbType.Int32);
				
				return cmdItemExists1;
			}
		}
		private DBCommand cmdItemExists1 = null;

		/// <summary>
		/// Returns 0 for an unknown item without any permission check; for a known one returns its
		/// ID, or throws PermissionException unless the user has Read directly or Read combined
		/// with ByParent.
		/// </summary>
		public int Exists(int itemID) {
			DBCommand cmd = Command_ItemExists1;
			cmd.Parameter(0).Value = itemID;
			int exists = Convert.ToInt32(cmd.ExecuteScalar());
			cmdItemExists1.Dispose();
			cmdItemExists1 = null;
			if (exists == 0) {
				return 0;
			}
			TSPermissions permissions = (TSPermissions)PermissionAdapter.GetEffectivePermissions(Connection.CurrentUserID, itemID);
			if (!PermissionAdapter.HasPermissions(permissions, TSPermissions.Read)
				&& !PermissionAdapter.HasPermissions(permissions, (TSPermissions.ByParent | TSPermissions.Read))) {
				throw new PermissionException();
			}
			return exists;
		}

		private DBCommand Command_ItemExists2 {
			get {
				string query = "SELECT ItemID FROM {0} WHERE ParentID = ? AND Name = ? AND ClassID = ?";
				query = Connection.GetNormalizedCommandText(query, "@ParentID,@Name,@ClassID");
				cmdItemExists2 = Connection.CreateDBCommand (string.Format(query, tblItem));
				cmdItemExists2.AddParameter("@ParentID", DbType.Int32);
				cmdItemExists2.AddParameter("@Name", DbType.String);
				cmdItemExists2.AddParameter("@ClassID", DbType.Int32);
				return cmdItemExists2;
			}
		}
		private DBCommand cmdItemExists2 = null;

		/// <summary>
		/// Returns the ID of an item with that parent, name and class, or 0 when none, since
		/// Convert.ToInt32 turns a missing row into 0.
		/// </summary>
		public virtual int Exists(int parentID, string name, int classID) {
			DBCommand cmd = Command_ItemExists2;
			cmd.Parameter(0).Value = parentID;
			cmd.Parameter(1).Value = name;
			cmd.Parameter(2).Value = classID;
			int exists = Convert.ToInt32(cmd.ExecuteScalar());
			cmdItemExists2.Dispose();
			cmdItemExists2 = null;
			return exists;
		}

		/// <summary>
		/// Classifies each row's ID with one Exists(int) call per row: found gives
		/// OverWriteRequest, not found AddRequest, and an exception after the ID was read gives
		/// Failed. Rows whose ID is 0 or cannot be read are left out, and a repeated ID keeps its
		/// first result.
		/// </summary>
		public Hashtable Exists(DataTable table, string idColumnName) {
			Hashtable res = new Hashtable();
			DataRowCollection rows = table.Rows;
			foreach (DataRow row in rows) {
				ItemActionsEnums action;
				int itemID = 0;
				try {
					itemID = Convert.ToInt32(row[idColumnName]);
					if (Exists(itemID) != 0) {
						action = ItemActionsEnums.OverWriteRequest;
					}
					else {
						action = ItemActionsEnums.AddRequest;
					}
				}
				catch {
					action = ItemActionsEnums.Failed;
				}
				if (itemID != 0 && !res.ContainsKey(itemID)) {
					res.Add(itemID, action);
				}
			}
			return res;
		}

		/// <summary>
		/// Classifies IDs in batches: every non-deleted row's ID starts as AddRequest and switches
		/// to OverWriteRequest when a SELECT ... IN finds it in dbTableName. IDs are written into
		/// the text as integers, at most 100 per query; for 250 rows, queries run after rows 100
		/// and 200 and at the last row with 50 IDs. A repeated ID in the table makes Hashtable.Add
		/// throw.
		/// </summary>
		public Hashtable Exists(string dbTableName, DataTable table, string idColumnName) {
			Hashtable res = new Hashtable();
			if (table == null || table.Rows.Count == 0) {
				return res;
			}
			string query = "SELECT {0} FROM {1} WHERE {0} IN ({2})";
			DBCommand select = Connection.CreateDBCommand("");
			StringBuilder idString = new StringBuilder();
			int pCount = 0;
			int maxItems = 100;
			DataTable values = new DataTable();
			int rowCount = table.Rows.Count;
			DataRowCollection tableRows = table.Rows;
			for (int i=0; i<rowCount; i++) {
				DataRow row = tableRows[i];
				int itemID = 0;
				if (row.RowState != DataRowState.Deleted) {
					itemID = Convert.ToInt32(row[idColumnName]);
					res.Add(itemID, ItemActionsEnums.AddRequest);
					if (pCount > 0) {
						idString.Append(",");
					}
					idString.Append(Convert.ToInt32(row[idColumnName]));
					pCount++;
				}
				// A batch is also sent at the last row even when that row was deleted, as long as
				// it holds IDs.
				if (pCount == maxItems || i >= rowCount-1) {
					if (pCount > 0) {
						select.CommandText = string.Format(query, idColumnName, dbTableName, idString.ToString());
						DataAdapterHelper.FillDataTable(values, select, Connection);
						pCount = 0;
						idString.Length = 0;
						// values is not cleared between batches, so earlier matches are applied
						// again; Remove followed by Add leaves them as they were.
						foreach(DataRow aRow in values.Rows) {
							int itemID2 = Convert.ToInt32(aRow[idColumnName]);
							res.Remove(itemID2);
							res.Add(itemID2, ItemActionsEnums.OverWriteRequest);
						}
					}
				}
			}
			select.Dispose();
			select = null;
			return res;
		}

		/// <summary>
		/// Suggests a name not yet used in a folder by numbering it as name&lt;n&gt;. It reads the
		/// largest matching name by MAX among names equal to name or of the form name&lt;...&gt;,
		/// and increments the number inside the last brackets. No match returns name; a plain match
		/// Report gives Report&lt;1&gt;; a largest match Report&lt;3&gt; gives Report&lt;4&gt;;
		/// Report&lt;0&gt; gives Report&lt;1&gt;.
		/// </summary>
		public string GetNonDuplicateName(int parentID, string name, int classID) {
			string query;
			if (Connection.DbClient != DbClient.MSSQL) {
				query = "SELECT MAX(name) FROM tsItems WHERE ParentID= ? AND ClassID = ? AND Name LIKE ? OR Name LIKE ?";
			} else {
				query = "SELECT MAX(name) FROM tsItems WHERE ParentID= @ParentID AND ClassID = @ClassID AND Name LIKE @Name OR Name LIKE @Name2";
			}
			DBCommand cmdName = Connection.CreateDBCommand(query);
			cmdName.AddParameter("@ParentID", DbType.Int32, parentID);
			cmdName.AddParameter("@ClassID", DbType.Int32, classID);
			cmdName.AddParameter("@Name", DbType.String, name);
			cmdName.AddParameter("@Name2", DbType.String, name + "<%>");
			object result = cmdName.ExecuteScalar();
			cmdName.Dispose();
			cmdName = null;
			if (result == null || result == DBNull.Value) {
				return name;
			}
			string numStr = (string)result;
			int pos = numStr.LastIndexOf('<');
			int pos2 = numStr.LastIndexOf('>');
			// Without a well-formed <...> pair the match is treated as the plain name.
			if (pos < 0 || pos2 < 0 || pos2 < pos) {
				return name + "<1>";
			}
            string val1 = numStr.Substring(pos + 1, pos2 - pos - 1);
			// Text between the brackets that is not a number makes Convert.ToInt32 throw.
			int num = Convert.ToInt32(val1);
			if (num == 0) {
				return name + "<1>";
			}
			return name + "<" + (num + 1) + ">";
		}

		#region Attachment support
		protected DataTable UpdateAttachments(DataSet ds) {
			return AttachmentAdapter.UpdateAttachments(ds);
		}

		public void AttachAttachments(DataSet ds) {
			AttachmentAdapter.Attach(ds);
		}

		[Obsolete("", true)]
		public virtual DataTable GetAttachments(int itemID, bool includeBody) {
			if (0 == itemID) {
				return null;
			}
			if (PermitAttachments(itemID, Connection.CurrentUserID)) {
				return AttachmentAdapter.GetAttachments(itemID, includeBody);
			}
			return null;
		}

		/// <summary>
		/// Returns null for item 0 or when PermitAttachments refuses; otherwise the attachment
		/// adapter fills rows shaped like table.
		/// </summary>
		public virtual DataTable GetAttachments(int itemID, bool includeBody, DataTable table) {
			if (0 == itemID) {
				return null;
			}
			if (PermitAttachments(itemID, Connection.CurrentUserID)) {
				return AttachmentAdapter.GetAttachments(itemID, includeBody, table);
			}
			return null;
		}

		[Obsolete("", true)]
		public virtual DataTable GetAttachments(int[] itemIDs, bool includeBody) {
			int[] idList = PermitAttachments(itemIDs, Connection.CurrentUserID);
			if (idList.Length > 0) {
				return AttachmentAdapter.GetAttachments(idList, includeBody);
			}
			return null;
		}


		/// <summary>
		/// Only the IDs kept by PermitAttachments are queried; null when none remain.
		/// </summary>
		public virtual DataTable GetAttachments(int[] itemIDs, bool includeBody, DataTable table) {
			int[] idList = PermitAttachments(itemIDs, Connection.CurrentUserID);
			if (idList.Length > 0) {
				return AttachmentAdapter.GetAttachments(idList, includeBody, table);
			}
			return null;
		}

		/* Attachment methods */
		public int GetAttachmentCount(int itemID) {
			// Read permission is required; refusal raises UnauthorizedAccessException rather than
			// PermissionException.
			if (!PermissionAdapter.CheckPermissions(itemID, TSPermissions.Read)) {
				throw new UnauthorizedAccessException();
			}
			return AttachmentAdapter.GetAttachmentCount(itemID);
		}

		/// <summary>
		/// Same Read check on the folder, then per-child attachment counts from the attachment
		/// adapter.
		/// </summary>
		public Hashtable GetChildrenAttachmentCount(int folderID) {
			if (!PermissionAdapter.CheckPermissions(folderID, TSPermissions.Read)) {
				throw new UnauthorizedAccessException();
			}
			return AttachmentAdapter.GetChildrenAttachmentCount(folderID);
		}
		#endregion

		/// <summary>
		/// Tests the mask against the user's effective permissions as PermissionAdapter combines
		/// them.
		/// </summary>
		public bool HasPermissions(int userID, int itemID, TSPermissions accessMask) {
			TSPermissions permissions = (TSPermissions)PermissionAdapter.GetEffectivePermissions(userID, itemID);
			return PermissionAdapter.HasPermissions(permissions, accessMask);
		}

		public bool HasPermissions(int itemID, TSPermissions accessMask) {
			return HasPermissions(Connection.CurrentUserID, itemID, accessMask);
		}

		/// <summary>
		/// Goes through CheckPermissions, so DoNotCheckPermissions makes it return true.
		/// </summary>
		public bool HasPermissions(int itemID, TSPermissions accessMask, TSPermissions parentMask) {
			return CheckPermissions(itemID, accessMask, parentMask);
		}

		private DBCommand Command_GetOwner {
			get {
				string sql;
				if (Connection.DbClient != DbClient.MSSQL) {
					sql = "SELECT OwnerID FROM {0} WHERE ItemID = ?";
				} else {
					sql = "SELECT OwnerID FROM {0} WHERE ItemID = @ItemID";
				}
				sql = string.Format(sql, tblItem);
				cmdGetOwner = Connection.CreateDBCommand(sql);
				cmdGetOwner.AddParameter("@ItemID", DbType.Int32);
				
				return cmdGetOwner;
			}
		}
		private DBCommand cmdGetOwner = null;

		/// <summary>
		/// Reads OwnerID; a missing item gives 0.
		/// </summary>
		private int GetOwner(int itemID) {
			DBCommand cmd = Command_GetOwner;
			cmd.Parameter(0).Value = itemID;
			int owner = Convert.ToInt32(cmd.ExecuteScalar());
			cmdGetOwner.Dispose();
			cmdGetOwner = null;
			return owner;
		}

		public int GetEffectivePermissions(int userID, int itemID) {
			return PermissionAdapter.GetEffectivePermissions(userID, itemID);
		}

		public int GetPermissions(int userID, int itemID) {
			return PermissionAdapter.GetPermissions(userID, itemID);
		}

		public int GetDenyPermissions(int userID, int folderID) {
			return PermissionAdapter.GetDenyPermissions(userID, folderID);
		}

		public int DeletePermissions(int userID, int itemID) {
			return PermissionAdapter.DeletePermissions(userID, itemID);
		}

		public void SetPermissions(int userID, int folderID, TSPermissions allowPermissions, TSPermissions denyPermissions) {
			PermissionAdapter.SetPermissions(userID, folderID, allowPermissions, denyPermissions);
		}

		public void SetPermissions(int userID, int itemID, TSPermissions accessMask) {
			PermissionAdapter.SetPermissions(userID, itemID, accessMask);
		}

		/// <summary>
		/// Lists who holds permissions on an item, with account and name details. User rows (class
		/// 6) get details from GetUserData and group rows (class 5) from GetGroupData, and a group
		/// entry inherited from another item, where AncestorID differs, gets ByParent added to its
		/// AccessMask. AncestorID is then dropped, UserID becomes the key and the details are
		/// merged onto the matching rows.
		/// </summary>
		public DataTable GetPermissionOwners(int itemID) {
			DataTable table = PermissionAdapter.GetPermissionsOwners(itemID);
			DataRow[] rows = table.Select("ClassID = " + UserClassID);
			DataTable resTable = new DataTable("Data");
			foreach(DataRow row in rows) {
				// Each call returns a clone of resTable's schema with data, and the merge adds any
				// new columns along with the rows.
				resTable.Merge(GetUserData((int)row["UserID"], resTable));
			}
			rows = table.Select("ClassID = " + GroupClassID);
			foreach(DataRow row in rows) {
				resTable.Merge(GetGroupData((int)row["UserID"], resTable));
				if (Convert.ToInt32(row["AncestorID"]) != itemID) {
					row["AccessMask"] = (int)(Convert.ToInt32(row["AccessMask"]) |  (int)TSPermissions.ByParent);
				}
			}
			table.Columns.Remove("AncestorID");
			table.PrimaryKey = new DataColumn[]{table.Columns["UserID"]};
			// With AddWithKey the detail columns are added and rows are matched on the UserID key,
			// so each owner row gains its details.
			table.Merge(resTable, false, MissingSchemaAction.AddWithKey);
			
			resTable.Clear();
			resTable.Dispose();
			resTable = null;

			return table;
		}

		private DBCommand Command_GetUserData {
			get {
				string sql;
				if (Connection.DbClient != DbClient.MSSQL) {
					// The first half of the UNION returns a user with its person names, active
					// mail address and, as account, the parent of its parent item; the second half
					// returns an item of ClassID 2 with its name as EAddress and the other columns
					// null. Both halves take the same ID.
					sql = @"SELECT UPP.ItemID AS AccountID, UPP.Name AS AccountName, MA.EAddress, P.FirstName, P.LastName, P.Title, U.ItemID AS UserID
	                        FROM tsitems IP, tsItems I, tsUsers U, tsItems UP, tsItems UPP, tsPersons P LEFT OUTER JOIN tsMailAddresses MA ON MA.ItemID = P.ItemID AND MA.Active = 1
                            WHERE U.ItemID = I.ItemID AND U.PersonID = P.ItemID And I.ItemID = ? AND IP.ItemID = P.ItemID AND IP.Revision = P.Revision AND UP.ItemID = I.ParentID AND UPP.ItemID = UP.ParentID
                        UNION SELECT NULL AS AccountID, NULL As AccountName, I.Name AS EAddress, NULL AS FirstName, NULL AS LastName, NULL AS Title, I.ItemID AS UserID
	                        FROM tsItems I WHERE I.ItemID = ? AND I.ClassID = 2";
				} else {
					sql = @"SELECT UPP.ItemID AS AccountID, UPP.Name AS AccountName, MA.EAddress, P.FirstName, P.LastName, P.Title, U.ItemID AS UserID
	                        FROM tsitems IP, tsItems I, tsUsers U, tsItems UP, tsItems UPP, tsPersons P LEFT OUTER JOIN tsMailAddresses MA ON MA.ItemID = P.ItemID AND MA.Active = 1
                            WHERE U.ItemID = I.ItemID AND U.PersonID = P.ItemID And I.ItemID = @ID AND IP.ItemID = P.ItemID AND IP.Revision = P.Revision AND UP.ItemID = I.ParentID AND UPP.ItemID = UP.ParentID
                        UNION SELECT NULL AS AccountID, NULL As AccountName, I.Name AS EAddress, NULL AS FirstName, NULL AS LastName, NULL AS Title, I.ItemID AS UserID
	                        FROM tsItems I WHERE I.ItemID = @ID2 AND I.ClassID = 2";
				}
				
				cmdGetUserData = Connection.CreateDBCommand(sql);
				cmdGetUserData.AddParameter("@ID", DbType.Int32);
				cmdGetUserData.AddParameter("ID2", DbType.Int32);

				return cmdGetUserData;
			}
		}
		private DBCommand cmdGetUserData = null;

		/// <summary>
		/// Fills a clone of table's schema; both parameters receive userID, one for each half of
		/// the UNION.
		/// </summary>
		public DataTable GetUserData(int userID, DataTable table) {
			int classID = Connection.GetItemClassID(userID);
			DBCommand cmd = Command_GetUserData;
			cmd.Parameter(0).Value = userID;
			cmd.Parameter(1).Value = userID;

			DataTable resTable = table.Clone();
			DataAdapterHelper.FillDataTable(resTable, cmd, Connection);
			cmdGetUserData.Dispose();
			cmdGetUserData = null;
			return resTable;
		}

		private DBCommand getGroupCommand;

		/// <summary>
		/// Returns a group with its own name as FirstName, its parent's name as LastName and its
		/// level-1 tree ancestor as the account.
		/// </summary>
		private string CommandText_GetGroupData {
			get {
				return Connection.DbClient != DbClient.MSSQL ? 
					@"SELECT  AI.ItemID AS AccountID , AI.Name AS AccountName,  UPP.Name AS LastName, U.ItemID AS UserID, I.Name AS FirstName
	                FROM tsItems I, tsUserGroups U,  tsItems UPP, tsTree T, tsItems AI
                    WHERE U.ItemID = I.ItemID AND I.ItemID = ? AND UPP.ItemID = I.ParentID  AND 
	                T.ItemID = I.ItemID AND T.AncestorLevel = 1 AND  AI.ItemID = T.AncestorID" :
					@"SELECT  AI.ItemID AS AccountID , AI.Name AS AccountName,  UPP.Name AS LastName, U.ItemID AS UserID, I.Name AS FirstName
	                FROM tsItems I, tsUserGroups U,  tsItems UPP, tsTree T, tsItems AI
                    WHERE U.ItemID = I.ItemID AND I.ItemID = @ItemID AND UPP.ItemID = I.ParentID  AND 
	                T.ItemID = I.ItemID AND T.AncestorLevel = 1 AND  AI.ItemID = T.AncestorID";
				}
		}
	
		public DataTable GetGroupData(int groupID, DataTable table) {
			getGroupCommand = Connection.CreateDBCommand (CommandText_GetGroupData);
			getGroupCommand.AddParameter("@ItemID", DbType.Int32, groupID);

			DataTable resTable = table.Clone();
			DataAdapterHelper.FillDataTable(resTable, getGroupCommand, Connection);
			getGroupCommand.Dispose();
			getGroupCommand = null;
			return resTable;
		}

		/// <summary>
		/// Requires Read on the item, then loads the attachment body through the attachment adapter
		/// and returns the Body of the first row; no row raises an exception.
		/// </summary>
		public byte[] DownloadAttachment(int itemID, int attachmentID) {
			TSPermissions permissions = (TSPermissions)GetEffectivePermissions(Connection.CurrentUserID, itemID);
			if (!PermissionAdapter.HasPermissions(permissions, TSPermissions.Read)) {
				throw new PermissionException();
			}
			DataSet ds = new DataSet();
			byte[] res = null;
			try {
				if (AttachmentAdapter.FillAttachmentBody(attachmentID, itemID, ds) == 0) {
					throw new Exception("There is no such attachment in the system.");
				}
				res = (byte[])ds.Tables[0].Rows[0]["Body"];
			}
			catch {
				throw;
			}
			finally {
				if (ds != null) {
					ds.Clear();
					ds.Dispose();
					ds = null;
				}
			}
			return res;
		}

		/// <summary>
		/// Requires Read; the query returns a body only when an attachment of this item references
		/// it, so a body ID of another item yields null because ExecuteScalar finds no row.
		/// </summary>
		public byte[] GetAttachmentBody(int itemID, int bodyID) {
			TSPermissions permissions = (TSPermissions)GetEffectivePermissions(Connection.CurrentUserID, itemID);
			if (!PermissionAdapter.HasPermissions(permissions, TSPermissions.Read)) {
				throw new PermissionException();
			}
			string sql = "SELECT Body FROM tsBodies WHERE EntryID = ? AND EntryID IN (SELECT BodyID FROM tsAttachments WHERE ItemID = ?)";
			sql = Connection.GetNormalizedCommandText(sql, "@EntryID,@ItemID");
			DBCommand cmd = Connection.CreateDBCommand (sql);
			cmd.AddParameter("@EntryID", DbType.Int32, bodyID);
			cmd.AddParameter("@ItemID", DbType.Int32, itemID);
			byte[] body = (byte[])cmd.ExecuteScalar();
			cmd.Dispose();
			cmd = null;
			return body;
		}

		/// <summary>
		/// Reads one chunk of an attachment body. The attachment must be listed for the item;
		/// fileSize is read from tsBodies only when the caller passes 0, and comes back through ref
		/// so later chunks skip that query. RetrieveBLOB then reads count bytes starting at offset.
		/// </summary>
		public byte[] DownloadAttachment(int itemID, int attachmentID, long offset, int count, ref long fileSize) {
			TSPermissions permissions = (TSPermissions)GetEffectivePermissions(Connection.CurrentUserID, itemID);
			if (!PermissionAdapter.HasPermissions(permissions, TSPermissions.Read)) {
				throw new PermissionException();
			}
			DataTable table = ClassFactory.AttachmentClassInfo.DataTable;
			DataTable resTable = AttachmentAdapter.GetAttachments(itemID, false, table);
			DataRow[] rows = resTable.Select("EntryID = " + attachmentID);
			if (rows.Length == 0) {
				throw new ArgumentException("The attachment does not belong to the specified item: ", "AttachmentID");
			}
			int bodyID = Convert.ToInt32(rows[0]["BodyID"]);
			if (fileSize == 0) { // only one time
				string query;
				if (Connection.DbClient != DbClient.MSSQL) {
					query = "SELECT ItemSize FROM tsBodies WHERE EntryID = ?";
				} else {
					query = "SELECT ItemSize FROM tsBodies WHERE EntryID = @EntryID";
				}
				DBCommand cmdSize = Connection.CreateDBCommand(query);
				cmdSize.AddParameter("@EntryID", DbType.Int32, bodyID);
				fileSize = Convert.ToInt64(cmdSize.ExecuteScalar());
				cmdSize.Dispose();
				cmdSize = null;
			}
			DBCommand updateCmd = Connection.CreateDBCommand("");
			byte[] res = updateCmd.RetrieveBLOB(bodyID, offset, count, (long)fileSize);			
			updateCmd.Dispose();
			updateCmd = null;
			return res;
		}
		
		/// <summary>
		/// Get all changes after some specific date on item.
		/// </summary>
		/// <param name="itemID">Item to check</param>
		/// <param name="since">Date since when we check for changes</param>
		/// <returns>DataSet as an updateDS parameter for SyncTeamServer.</returns>
		public DataSet GetItemChanges(int itemID, DateTime since) {
			// Delegates to a new SynchronizationAdapter on this connection.
			SynchronizationAdapter syncAdapter = new SynchronizationAdapter(Connection);
			DataSet resultNewDataset = syncAdapter.GetItemChanges(itemID, since);
			syncAdapter = null;
			return resultNewDataset;
		}

		/// <summary>
		/// Renames through the normal update path: reads the tsItems row with a permission check,
		/// sets ClassID from it, calls the Create hook, changes Name and saves with
		/// Update(DataTable), which routes by the table's name.
		/// </summary>
		public void UpdateName(int itemID, string name) {
			DataTable table = GetItem(itemID);
			if (table.Rows.Count == 0) {
				throw new PermissionException("You have no permission to update the item " + itemID);
			}
			ClassID = (int)table.Rows[0][CLASS];
			Create();
			table.Rows[0][NAME] = name;
			Update(table);
			table.Clear();
			table.Dispose();
			table = null;
		}

		/// <summary>
		/// Returns the item's level-1 ancestor from tsTree, 0 when there is none, and 1 in place of
		/// SpecialIDs.SystemUsers.
		/// </summary>
		public int GetAccountID(int itemID) {
			string sql;
			if (Connection.DbClient != DbClient.MSSQL) {
				sql = "SELECT T.AncestorID FROM {0} AS T WHERE T.ItemID = ? AND T.AncestorLevel = ?";
			} else {
				sql = "SELECT T.AncestorID FROM {0} AS T WHERE T.ItemID = @ItemID AND T.AncestorLevel = @AncestorLevel";
			}
			sql = string.Format(sql, tblTree);
			DBCommand cmd = Connection.CreateDBCommand(sql);
			cmd.AddParameter("@ItemID", itemID);
			cmd.AddParameter("@AncestorLevel", 1);
			object ouObj = cmd.ExecuteScalar();
			cmd.Dispose();
			cmd = null;
			int res = ouObj != null ? Convert.ToInt32(ouObj): 0;
			if (res == (int)SpecialIDs.SystemUsers) {
				return 1;
			}
			return res;
		}

		/// <summary>
		/// Returns the item's Name, an empty string when no row is found (Convert.ToString of
		/// null), and null when the query throws.
		/// </summary>
		public string GetName(int itemID) {
			string sql;
			if (Connection.DbClient != DbClient.MSSQL) {
				sql = "SELECT [Name] FROM {0} AS I WHERE I.ItemID = ?";
			} else {
				sql = "SELECT [Name] FROM {0} AS I WHERE I.ItemID = @ItemID";
			}
			sql = string.Format(sql, tblItem);
			DBCommand cmd = Connection.CreateDBCommand(sql);
			cmd.AddParameter("@ItemID", itemID);
			try {
				return Convert.ToString(cmd.ExecuteScalar());
			}
			catch {
				return null;
			}
			finally {
				cmd.Dispose();
				cmd = null;
			}
		}

		/// <summary>
		/// Empty hooks: DoDelete calls the item-level pair on the class's local adapter around
		/// deleting all tables, and DeleteRevision calls the revision-level pair around its table
		/// walk.
		/// </summary>
		protected internal virtual void BeforeDelete(int ItemID) {
		}

		protected internal virtual void AfterDelete(int ItemID) {
		}

		protected virtual void BeforeDelete(int itemID, int revision) {
		}

		protected virtual void AfterDelete(int itemID, int revision) {
		}

		/// <summary>
		/// Both the insert and update hooks recompute TotalSize of each tsItems row before any row
		/// is written.
		/// </summary>
		protected virtual void BeforeInsert(DataSet ds) {
			RecalculateSize(ds);
		}

		protected virtual void AfterInsert(DataSet ds) {
		}

		protected internal virtual void BeforeUpdate(DataSet ds) {
			RecalculateSize(ds);
		}

		protected internal virtual void AfterUpdate(DataSet ds) {
		}

		/// <summary>
		/// Writes RecalculateSize(row) into TotalSize of every row in the set's tsItems table; a
		/// set without tsItems is left alone.
		/// </summary>
		protected virtual void RecalculateSize(DataSet ds) {
			DataTable table = ds.Tables[tblItem];
			if (table == null) {
				return;
			}
			foreach (DataRow row in table.Rows) {
				row[TOTALSIZE] = RecalculateSize(row);
			}
		}

		private int RecalculateSize(DataRow row) {
			return 0;
		}

		/// <summary>
		/// Writes one item's TotalSize, sent as a double parameter.
		/// </summary>
		protected void UpdateSize(int itemID, long itemSize) {
			string sql;
			if (Connection.DbClient != DbClient.MSSQL) {
				sql = "UPDATE {0} SET {1} = ? WHERE ItemID = ?";
			} else {
				sql = "UPDATE {0} SET {1} = @TOTALSIZE WHERE ItemID = @ItemID";
			}
			sql = string.Format(sql, tblItem, TOTALSIZE);
			DBCommand cmd = conn.CreateDBCommand (sql);
			cmd.AddParameter("@TOTALSIZE", DbType.Double, (double)itemSize);
			cmd.AddParameter("@ItemID", DbType.Int32, itemID);
			cmd.ExecuteNonQuery();
			cmd.Dispose();
			cmd = null;
		}

		/// <summary>
		/// Strips every column except ItemID and TotalSize (the index steps back after each
		/// removal), then lets the connection build adapter commands from that reduced table and
		/// writes the sizes.
		/// </summary>
		protected void UpdateSizes(DataTable table) {
			int tableColumnCount = table.Columns.Count;
			for (int i = 0; i < tableColumnCount; ++i) {
				if (string.Compare(table.Columns[i].ColumnName, ITEM, StringComparison.InvariantCultureIgnoreCase) != 0
					&& string.Compare(table.Columns[i].ColumnName, TOTALSIZE, StringComparison.InvariantCultureIgnoreCase) != 0) {
					table.Columns.RemoveAt(i);
					--i;
				}
			}
			DbDataAdapter adap = Connection.CreateDataAdapter();
			conn.SetAdapterCommandsFromTable(adap, table);
			DataAdapterHelper.UpdateDataTable(table, adap, Connection);
			adap.Dispose();
			adap = null;
		}

		/// <summary>
		/// Adds a string column holding each row's path: the names of its tsTree ancestors at level
		/// depth or deeper, joined with delim in ascending level order. Ancestors Acc at level 1
		/// and Docs at level 2, with depth 1 and delim /, give Acc/Docs. Arguments are validated
		/// first, and the path column must not exist yet. A row whose lookup fails gets an empty
		/// path.
		/// </summary>
		internal DataTable AddPathColumn(DataTable table, string idColumnName, string pathColumnName, string delim, int depth) {
			DBConnection conn = Connection;
			if (depth < 0) {
				throw new Exception("Depth may not be negative.");
			}
			if (String.IsNullOrEmpty(idColumnName)) {
				throw new Exception("ID column name may not be empty.");
			}
			if (String.IsNullOrEmpty(pathColumnName)) {
				throw new Exception("Path column name may not be empty.");
			}
			if (string.IsNullOrEmpty(delim)) {
				throw new Exception("Delimeter must be set.");
			}
			if (table == null || table.Columns.Count == 0) {
				throw new Exception("Table is not initialized or has no columns.");
			}
			if (!table.Columns.Contains(idColumnName)) {
				throw new Exception("Table does not contain the ID column.");
			}
			if (table.Columns.Contains(pathColumnName)) {
				throw new Exception("Table already contains the path column.");
			}
			table.Columns.Add(pathColumnName, typeof(string));
			string query;
			if (Connection.DbClient != DbClient.MSSQL) {
				query = @"SELECT I.[Name] AS ItemName FROM {0} AS I, {1} AS T 
                    WHERE I.ItemID = T.AncestorID AND T.AncestorLevel >= ? AND T.ItemID = ?
                    ORDER BY T.AncestorLevel ASC";
			} else {
				query = @"SELECT I.[Name] AS ItemName FROM {0} AS I, {1} AS T 
                    WHERE I.ItemID = T.AncestorID AND T.AncestorLevel >= @AncestorLevel AND T.ItemID = @ItemID
                    ORDER BY T.AncestorLevel ASC";
			}

			query = string.Format(query, tblItem, tblTree);
			DBCommand select = conn.CreateDBCommand(query);
			select.AddParameter("@AncestorLevel", DbType.Int32, depth);
			select.AddParameter("@ItemID", DbType.Int32, 0);
			DataTable tmpTable = new DataTable("TMP");
			foreach (DataRow row in table.Rows) {
				string val = "";
				// Rows of the previous item are cleared before each fill, and the one command is
				// reused with only the ItemID value changing.
				tmpTable.Rows.Clear();
				try {
					select.Parameter(1).Value = Convert.ToInt32(row[idColumnName]);
					DataAdapterHelper.FillDataTable(tmpTable, select, conn);
					int i = 0;
					foreach(DataRow tmpRow in tmpTable.Rows) {
						if (i > 0) {
							val += delim;
						}
						val += Convert.ToString(tmpRow["ItemName"]);
						++i;
					}
				}
				catch {
				}
				row[pathColumnName] = val;
			}
			tmpTable.Clear();
			tmpTable.Dispose();
			tmpTable = null;
			select.Dispose();
			select = null;
			return table;
		}

		/// <summary>
		/// Passes an ID change to the synchronization adapter together with the class read for
		/// oldID; an unknown oldID does nothing.
		/// </summary>
		public void CheckForID(int oldID, int newID, DataSet resDS) {
			int classID = Connection.GetItemClassID(oldID);
			if (classID == 0) {
				return;
			}			
			SynchronizationAdapter syncAdapter = new SynchronizationAdapter(Connection);
			syncAdapter.UpdateID(oldID, newID, classID, resDS);
			syncAdapter = null;
		}
		#endregion

        #region IDisposable Members

		/// <summary>
		/// Disposes the shared data adapter, the reference adapter and the attachment and custom
		/// property adapters, setting each field to null.
		/// </summary>
		public virtual void Dispose() {
			if (dataAdapter != null) {
				dataAdapter.Dispose();
				dataAdapter = null;
			}
			if (referenceAdapter != null) {
				referenceAdapter.Dispose();
				referenceAdapter = null;
			}
			if (atAdapter != null) {
				atAdapter.Dispose();
				atAdapter = null;
			}
			if (_cpAdapter != null) {
				_cpAdapter.Dispose();
				_cpAdapter = null;
			}
        }

        #endregion
    }
}
