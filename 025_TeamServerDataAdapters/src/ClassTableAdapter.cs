using System;
using System.Data;
using System.Data.Common;

using TeamServer.Interfaces;
using TeamServer.Data;
using TeamServer.Utils;
using TeamServer.Classes.Factory;
using TeamServer.Configuration;

namespace TeamServer.DataAdapters
{
	/// <summary>
	/// A class for accessing only a class tables columns.
	/// </summary>
	public class ClassTableAdapter: ItemAdapter, IDisposable
	{
		public const string DATECREATED = "DateCreated";
		public const string EDITORID = "EditorID";
		public const string ITEMSIZE = "ItemSize";

		// Table names and the folder class under the names the adapters below use
		public const string TABLEITEMS = Tables.ItemTable, TS_ITEMS = Tables.ItemTable, table_items = Tables.ItemTable,
			TABLEUSERS = Tables.User, TS_USERS = Tables.User, TABLEPERSONS = Tables.Person, TS_PERSONS = Tables.Person,
			TABLEMAILS = Tables.MailAddress, TABLEACCOUNTS = Tables.Account, TABLETEMPUSERS = "tsTempUsers",
			TABLEUPDATEDITEMS = "tsUpdatedItems", TABLEUPDATEDFIELDS = Tables.UpdatedField, TS_FOLDERS = Tables.Folder,
			TS_TREE = Tables.Tree, TS_ACL = Tables.ACL, TS_CUSTOM_PROPERTIES = Tables.CustomProperties,
			table_custProps = Tables.CustomProperties, table_Classes = Tables.Classes, CP_FOLDER_TYPE = "FolderType";
		public const int FOLDER = (int)Class.Folder;

		protected string className;
		
		protected string tableName;
		protected string tableFriendlyName;

		protected DBCommand selectItemCommand;

		//Any class revision row will be returned with this Select-From statement for an ItemID.
		protected virtual string sqlSelectItem
		{
			get
			{
				return "SELECT CT.* FROM " + TableName + " CT " + string.Format(sqlInnerJoinLastRevision, "LR", "CT");
			}
		}

		//Delete data from current class.
		protected string sqlDeleteItem;

		//Delete the item but one revision.
		protected string sqlDeleteItemRev;

		//The select statement to get the last revision of an item ID joined with item table.
		protected string sqlInnerJoinLastRevision =" INNER JOIN (SELECT ItemID, Revision, Deleted from tsItems ) AS {0}  ON {1}.revision = {0}.revision and {1}.ItemID = {0}.ItemID  WHERE {1}.ItemID = ? ";
		
		//The select statement to get the a revision of an item id;
		private string sqlWhereItemAndRevision= " {0}.ItemID = ? AND {0}.Revision = ?";

		//Any structure adapter operates on a specific class.
		private DbDataAdapter _classTableAdapter;
		private ITrigger _trigger;

		/// <summary>
		/// Any structure adapter operates on a specific class.
		/// </summary>
		protected DbDataAdapter classTableAdapter
		{
			get { 
				if(_classTableAdapter == null)
				{
					// The delete statements are built here, on first access to the adapter, so
					// sqlDeleteItem and sqlDeleteItemRev stay null until classTableAdapter has
					// been read once.
					sqlDeleteItem = Connection.GetNormalizedCommandText("DELETE FROM " + TableName + " WHERE ItemID = ?", "@ItemID");
					sqlDeleteItemRev = Connection.GetNormalizedCommandText("DELETE FROM " + TableName + " WHERE ItemID = ? AND Revision = ?", "@ItemID,@Revision");
					
					// sqlSelectItem fills the {0}/{1} placeholders of
					// sqlInnerJoinLastRevision with string.Format before the
					// command text is normalized.
					selectItemCommand = Connection.CreateDBCommand(Connection.GetNormalizedCommandText(sqlSelectItem, "@ItemID"));
					selectItemCommand.AddParameter("@ItemID", DbType.Int32, ITEM);
					_classTableAdapter = Connection.CreateDataAdapter();
					_classTableAdapter.SelectCommand = selectItemCommand.Command;
					// The default "Table" result is mapped to TableName so that a Fill lands in
					// the table named after this class rather than in a generic "Table".
					_classTableAdapter.TableMappings.Add("Table", TableName);
				}
				return _classTableAdapter;
			} 
		}

		/// <summary>
		/// Gets the trigger for the class
		/// </summary>
		protected ITrigger trigger
		{
			get 
			{
				if(_trigger == null)
				{
					// The trigger is resolved once per adapter for the ClassID and TableName
					// current at that moment; changing ClassID later does not refresh it.
					_trigger = Connection.GetTrigger(ClassID, TableName);
				}
				return _trigger;
			}
		}

		/// <summary>
		/// Get the name of the Class table of the Item.
		/// </summary>
		/// <returns>The Item name or Null if it does not exist.</returns>
		public override string TableName
		{
			get
			{
				// The name is cached on first read, so a ClassID change after this point does not
				// change TableName.
				if(tableName == null)
					tableName = GetTableName();
				return tableName;
			}
		}

		/// <summary>
		/// Gets the table friendly name of the Item.
		/// </summary>
		/// <returns>The friendly name for the class of the item.</returns>
		public override string TableFriendlyName 
		{
			get
			{
				if(tableFriendlyName == null)
					tableFriendlyName = ClassInfo.ClassName;
				return tableFriendlyName;
			}
		}
		
		/// <summary>
		/// Contructor. Will throw an exception if the configurated Data Adapter cannot be mapped.
		/// </summary>
		/// <param name="classID"></param>
		public ClassTableAdapter(int classID) : base()
		{
			ClassID = classID;
			Create();
		}
		
		/// <summary>
		/// Contructor. Will throw an exception if the configurated Data Adapter cannot be mapped.
		/// </summary>
		/// <param name="classID"></param>
		public ClassTableAdapter(int classID, DBConnection conn) : base(conn)
		{
			ClassID = classID;
			Create();
		}

		/// <summary>
		/// Contructor. Will throw an exception if the configurated Data Adapter cannot be mapped.
		/// </summary>
		/// <param name="classType"></param>
		public ClassTableAdapter(Class classType, DBConnection conn) : this((int)classType, conn)
		{
		}
        
		/// <summary>
		/// This function should check if the tableadapter allows the class for which the table adapter is used.
		/// </summary>
		/// <param name="id">The id of a class table.</param>
		/// <returns>True if the table it allowed. False if not allowed.</returns>
		protected virtual bool CheckForClass(int id)
		{
			return (id == ClassID);
		}

		/// <summary>
		/// Updates the datatable, returning a new, updated, table.
		/// This class depends heavily upon that the datatable actually has a complete primary key.
		/// If the primary key is not there, we are doomed. 
		/// 
		/// We have to get a complete dataset, because the class may have 1:n (and n:n) relations to
		/// other datatables.
		/// </summary>
		/// <param name="table">The DataTable with changes.</param>
		/// <returns>The updated DataTable.</returns>
		public override System.Data.DataTable Update(System.Data.DataTable table)
		{
			// do not update our own "tsItems" table.
			if(string.Compare(table.TableName, this.TableName) == 0)
			{
				// WARNING: We assume, that our table has a primary key.

				// we are using the complete DataSet
				DataSet ds = ClassInfo.DataSet;
				// Only the first row is read for the item ID, so the table must hold at least one
				// row, and every row is treated as belonging to that item. An empty table throws
				// here.
				int itemID = System.Convert.ToInt32(table.Rows[0][ITEM]);
				//Merge the item into dataset
				DataTable item = base.GetItem(itemID);
				// The tsItems row is merged before the class table so that the merged DataSet
				// holds the parent row that the class rows relate to.
				ds.Merge(item);
				ds.Merge(table);
				
				// This calls the DataSet overload, which opens its own transaction. The copy below
				// is taken before the result is disposed, so the caller keeps a table that still
				// holds its data.
				DataSet result = this.Update(ds); // someone else's responsibility.
				// ok, we should have a modified version of our table. The client 
				// can then select the "FirstForm" table, which will contain what
				// he needs.
				DataTable rTable = result.Tables[TableName].Copy();

				item.Clear();
				item.Dispose();
				item = null;
				ds.Clear();
				ds.Dispose();
				ds = null;
				result.Clear();
				result.Dispose();
				result = null;

				return rTable;
			}
			// if the table passed in was not our table, pass the request on to the base
			// class version. It will merge the table into our DataSet, and require
			// this version again to finish the operation.
			return base.Update (table);
		}

		/// <summary>
		/// Get the datatable representing the class.
		/// </summary>
		/// <param name="itemID">The row to retrieve from the table.</param>
		/// <returns>A datatable with the row.</returns>
		public DataTable GetItem(int ItemID)
		{
			int classId = Connection.GetItemClassID(ItemID);
			ClassInfo classInfo = ClassFactory.GetClassInfo(classId);

			//If class is null prepare to process the itemadapter.
			if(classInfo == null)
			{
				return new DataTable();
			}
			DataTable mDT = classInfo.DataTable;
			return this.GetItem(ItemID, -1, mDT);
		}

		/// <summary>
		/// Gets a single item from the datastore.
		/// </summary>
		/// <param name="itemID">The <see cref="ItemInfo" /> id of the item to retrieve.</param>
		/// <param name="table">The <see cref="DataTable" /> to put the results into.</param>
		/// <returns></returns>
		public override DataTable GetItem(int itemID, DataTable table)
		{
			// ClassID is overwritten with the class of the requested item, so later calls on this
			// adapter operate on that class.
			ClassID = Connection.GetItemClassID(itemID);
			// If the structure of data requested for an item is contained within 
			// the tsItems table then we will get the data using the optimized method
			// that does not join any other tables.
			string tb = GetTableName();
			// A tsItems table is read with class 1 instead of the item's own class, which avoids
			// joining the class table.
			if(table.TableName == "tsItems")
			{
				return GetItem(itemID, table, 1);
			}
			return GetItem(itemID, table, ClassID);
		}
		
		public override DataSet GetItems(int classID, DataSet ds)
		{
			DataSet result = base.GetItems(classID, ds);
			
			DataTable tbl = result.Tables["tsItems"];
			DataTable data;
			foreach (DataRow dataRow in tbl.Rows)
			{
				// Each listed item is fetched at its own revision through GetItemHistory, with the
				// revision passed as both bounds, and merged into the result one table at a time.
				data = this.GetItem(System.Convert.ToInt32(dataRow[ITEM]), System.Convert.ToInt32(dataRow[REVISION]));
				if(data != null)
				{
					result.Merge(data);
					//By cleaning and disposing the DataTable fit less data in the memory... duh...
					data.Clear();
					data.Dispose();
					data = null;
				}
			}
			return result;
		}

		
		/// <summary>
		/// Gets a single item with a given revision from the datastore.
		/// </summary>
		/// <param name="itemID">The <see cref="ItemInfo" /> id of the item to retrieve.</param>
		/// <param name="revision">The revision to get.</param>
		/// <returns></returns>
		public override DataSet GetItem(int itemID, int revision, DataSet ds)
		{
			DataSet result = base.GetItem(itemID, revision, ds);

			// The result is built in an empty clone of ds, so the caller's DataSet is not filled.
			DataSet overAgain = ds.Clone();
			//Merge into original dataset to get new IDs down to the children
			if(result != null)
			{
				overAgain.Merge(result);
				//By cleaning and disposing the DataTable fit less data in the memory... duh...
				result.Clear();
				result.Dispose();
				result = null;
			}

			DataTable data;
			//For every table
			foreach (DataTable dt in ds.Tables)
			{
				// tsItems was already filled by the base call above, and tsAttachments is left to
				// the base class, so both are skipped here.
				if(dt.TableName == "tsItems" || dt.TableName == "tsAttachments")
					continue;

				//Pull a new table
				data = this.GetItem(itemID, revision, dt);
				if(data != null)
				{
					overAgain.Merge(data);
					//By cleaning and disposing the DataTable fit less data in the memory... duh...
					data.Clear();
					data.Dispose();
					data = null;
				}
			}

			return overAgain;				
		}

		/// <summary>
		/// Get a single table from the datastore, with a given revision.
		/// </summary>
		/// <param name="itemID">The <see cref="ItemInfo" /> id of the item to retrieve.</param>
		/// <param name="Revision">The revision of the item to retrieve.</param>
		/// <param name="table">The table to retrieve, the columns correspond to the columns fetched.</param>
		/// <returns>The resulting DataTable</returns>
		public override DataTable GetItem(int itemID, int Revision, DataTable table)
		{
			//Handle Custom properties.
			if(table.TableName == "tsCustomProperties")
				return base.GetItem (itemID, Revision, table);

			System.Text.StringBuilder strFields = new System.Text.StringBuilder();
			// The column list is joined with commas, for example columns ItemID and Name give
			// "ItemID,Name". Only these fields are requested from the database.
			for(int i= 0; i < table.Columns.Count; i++)
			{
				if(i > 0)
					strFields.Append(",");
				strFields.Append(table.Columns[i].ColumnName);
			}
			return this.GetItem (itemID, Revision, strFields.ToString());
		}

		/// <summary>
		/// Get a single Item, a single revision of the itemID.
		/// Fetching the whole row
		/// if no revision exists we do not fill any data, eventhough we contain an empty table for our 
		/// data structure.
		/// </summary>
		/// <param name="itemID">The <see cref="ItemInfo" /> id of the item to retrieve.</param>
		/// <param name="revision">The revision of the item to retrieve.</param>
		/// <returns>THe resulting DataTable</returns>
		public override DataTable GetItem(int itemID, int revision, string fields)
		{
			
			DBConnection conn = Connection;
			DBCommand command = conn.CreateDBCommand("");
			int classID = conn.GetItemClassID(itemID);
			
			command.AddParameter("@ItemID", itemID);
			string alias = ClassFactory.GetClassInfo(classID).TableAlias;
			// If the data requested for a class does not cover all fields of a class we must 
			// exclude our selectCommandText and get the data from the full table structure of the requested fields.

			ISQLSelect selectCommandText = ClassFactory.GetSelectCommandText(ClassFactory.GetFieldNames(fields), ClassFactory.GetClassInfo(classID), (revision <= 0));
			
			// A revision of zero or less means no fixed revision: only the item ID is filtered,
			// and the select command is built for the last revision.
			if(revision > 0)
			{
				selectCommandText.AddCondition(string.Format(Connection.GetNormalizedCommandText(sqlWhereItemAndRevision, "@ItemID,@Revision"), alias));
				command.AddParameter("@Revision", revision);
			}
			else
			{
				selectCommandText.AddCondition(Connection.GetNormalizedCommandText(string.Format(" {0}.ItemID = ? ", alias), "@ItemID"));
			}
			// The permission filter is applied to the select for the current user before filling.
			command.PermissionCheck(conn.CurrentUserID, selectCommandText, conn.CurrentUserID);
			
			DataTable mainTable = new DataTable(ClassFactory.GetClassInfo(classID).TableName);

			int adapterResult = DataAdapterHelper.FillDataTable(mainTable, command, Connection);
			command.Dispose();
			command = null;
			// Zero filled rows is reported as missing read permission, so an item or revision that
			// does not exist raises the same exception.
			if(adapterResult == 0)
			{
				throw new Exception("You have no permission to read the item (" + itemID + ")");
			}
			
			return mainTable;
		}

		/// <summary>
		/// Gets the level of an Item including its class defined data.
		/// </summary>
		/// <param name="ItemID">The item to retrieve information for.</param>
		/// <returns>A datatable with the information.</returns>
		public DataTable GetItem(int ItemID, int Revision)
		{
			return this.GetItemHistory(ItemID, Revision, Revision);
		}
		
		/// <summary>
		/// Updates a dataset following constraints.
		/// We follow the structures of a given adapter. This adapter will
		/// modify the dataset table: tsItems in respect of following the 
		/// integrity of the class table data base.
		/// 
		/// The derived class cannot know what the applicable class row name
		/// actually is. The successive derived classes will have this constant.
		/// </summary>
		/// <param name="ds">The dataset to be updated</param>
		/// <returns>An updated DataSet with respect to newly inserted rows</returns>
		protected override DataSet DoUpdate(DataSet ds)
		{
			// WARNING: We do not allow updates partially, if and only if we have an 
			// item ID supplied. Every row in the DataSet that has an itemid of < 0 will 
			// be inserted into the ItemTable (tsItem) before processing the corresponding
			// datable in the DataSet.
			// 
			// This behavior is by design, and this class will not handle itemID < 0.
			return 	base.DoUpdate(ds);
		}
		
		public override DataSet Update(DataSet ds)
		{
			DataSet mResult = null;
			DBConnection conn = Connection;
			try
			{
				conn.Open(this);
				// ReadUncommitted lets reads inside this update see rows written but not yet
				// committed by other transactions.
				conn.BeginTransaction(this, IsolationLevel.ReadUncommitted);
				mResult = base.Update(ds);
				// Update and remove attachments and related
				if(ClassInfo.AllowRevisions)
				{
					DataTable currentTable = ds.Tables[TableName];
					if (currentTable == null)
					{
						conn.Commit(this);
						conn.Close(this);
						return mResult;
					}
					// Deleted rows are taken from ds after base.Update has run, so they are
					// handled as extra deletes in the same transaction.
					DataTable deleted = currentTable.GetChanges(DataRowState.Deleted);

					DataRelation relation = ds.Relations["tsItems" + TableName];
					if(deleted != null)
					{
						try
						{
							foreach(DataRow delRow in deleted.Rows)
							{
								// RejectChanges restores the row values so that ItemID and
								// Revision can be read; fields of a row in the Deleted state
								// cannot be read.
								delRow.RejectChanges();
								DeleteItem((int)delRow[ITEM], (int)delRow[REVISION]);
							}
						}
						catch(Exception mex)
						{
							throw mex;
						}
					}
					// End Update and remove attachments and related
				}
				// The early return for a missing class table above commits and closes on
				// its own.
				conn.Commit(this);
				conn.Close(this);
			}
			catch(Exception ex)
			{
				// Any failure rolls back the whole update, including the per-revision deletes,
				// before the exception is rethrown.
				conn.Rollback(this);
				conn.Close(this);
				throw ex;
			}
			return mResult;
		}
		
		/// <summary>
		/// Used to associate a transaction with the select Command, and the insert command if
		/// they exists. My PostgreSQL implementation does not implement transaction through the
		/// Transaction attribute on the Update method. Therefore I do it manually using the
		/// associateTransaction()
		/// </summary>
		protected void SetTransaction(System.Data.Common.DbDataAdapter adapter)
		{
			// Each command gets the current connection transaction so that selects and writes run
			// inside it.
			IDbDataAdapter ada = adapter;
			// Any command is allowed to be null. IDbDataAdapter specifies them as being optional.
			if(ada.SelectCommand != null)
				ada.SelectCommand.Transaction = (IDbTransaction)Connection.Transaction;
			if(ada.DeleteCommand != null)
				ada.DeleteCommand.Transaction = (IDbTransaction)Connection.Transaction;
			if(ada.UpdateCommand != null)
				ada.UpdateCommand.Transaction = (IDbTransaction)Connection.Transaction;
			if(ada.InsertCommand != null)
				ada.InsertCommand.Transaction = (IDbTransaction)Connection.Transaction;
		}

		/// <summary>
		/// Dispose overload. Be aware that the ClassTableAdapter combines IDisposable.Dispose() and ITDispose.Dispose() methods.
		/// </summary>
		public override void Dispose ()
		{
			base.Dispose ();
		}
	}
}
