/*
 * Reads and writes per-item custom property rows (name, value, revision range, creation date) in
 * tsCustomProperties and its archive table, through DBConnection commands and DbDataAdapterHelper
 * fills and updates. Read methods run a parameterised SELECT into a fresh DataTable, so the
 * adapter's own DataSet is only the empty schema that SetDataSetDef builds. Update is the main
 * write path: for each tsItems row in a submitted DataSet it gathers that item's live and deleted
 * property rows. Remaking reconciles those rows with the database by property name and assigns new
 * EntryIDs. Deletes, adds and modifications are then pushed in that order, and the item's
 * DateModified is stamped. DeleteRevision and GetLowHighRev move revision ranges when one revision
 * is removed.
 */
using System;
using System.Data;
using System.Data.Common;

namespace TeamServer.DataAdapters
{
	using TeamServer.Data;
	using TeamServer.Logger;
	using TeamServer.Classes.Factory;
	using TeamServer.Interfaces;
	
	/// <summary>
	/// DataAdapter for custom properties table
	/// </summary>
	public class CustomPropertyAdapter : IDisposable
	{
		/// <summary>
		/// Column names used to index rows both in tables filled from the SELECTs below and in
		/// tables written back through adapters, so they must match the database column names.
		/// </summary>
		public const string CPNAME = "Name";
		public const string CPVALUE = "CPValue";
		public const string REVFROM = "RevisionFrom";
		public const string REVTO = "RevisionTill";
		public const string DATECREATED = "DateCreated";
		public const string ENTRY = "EntryID";
		
		#region Members
		/// <summary>
		/// Holds the schema-only DataSet built by SetDataSetDef; replaced only through the ds
		/// setter and released in Dispose.
		/// </summary>
		private DataSet _ds = null;
		private DBConnection _conn = null;
		private DbDataAdapterHelper dataAdapterHelper = null;
		private int itemID;
		private int revision;
		#endregion

		#region Properties

		public DataSet ds 
		{
			set
			{
				// Any previous DataSet is cleared and disposed before the new one is taken, so a
				// caller must not keep using a set after replacing it here.
				if (this._ds != null)
				{
					this._ds.Clear();
					this._ds.Dispose();
					this._ds = null;
				}
				this._ds = value;
			}
			get
			{
				return this._ds;
			}
		}
		public DBConnection Connection
		{
			get
			{
				// If no connection was passed to a constructor, the first read obtains one from
				// DBConnection.GetConnection and every later command reuses it.
				if (_conn == null)
					_conn = DBConnection.GetConnection();
				return this._conn;
			}
			set
			{
				this._conn = value;
			}
		}

		DbDataAdapterHelper DataAdapterHelper
		{
			get
			{
				// Created on first use; every fill and adapter update in the class goes through
				// this one helper.
				if (this.dataAdapterHelper == null)
					this.dataAdapterHelper = new DbDataAdapterHelper();
				return this.dataAdapterHelper;
			}
		}
		public int ItemID
		{
			set{itemID = value;}
			get{return itemID;}
		}
		public int Revision
		{
			set{revision = value;}
			get{return revision;}
		}

		/// <summary>
		/// Return table from data set
		/// </summary>
		public  DataTable DataTable
		{
			// Looks the table up by dsTableName in ds. Dispose sets ds to null, so reading this
			// after Dispose throws.
			get { return this.ds.Tables[this.dsTableName]; }
		}

		public string TableName
		{
			get
			{
				// Used where the database table is meant: GetNewID calls, the mapping table built
				// in Remaking, and the lookup of the submitted table in Update.
				return "tsCustomProperties";
			}
		}

		protected string dsTableName
		{
			get
			{
				// Name given to in-memory tables; it is the same string as TableName.
				return "tsCustomProperties";
			}
		}
		#endregion

		#region SQL.Collect

		/// <summary>
		/// The '?' markers are bound in the order of the name list passed to
		/// GetNormalizedCommandText.
		/// </summary>
		private string sqlGetCPforItem = 
			"SELECT EntryID, ItemID, RevisionFrom, RevisionTill, Name, CPValue,DateCreated " +
			" FROM tsCustomProperties " +
			" WHERE ItemID  =  ?";
				
		/// <summary>
		/// {0} is replaced with the placeholder list that DBCommand.In2Parameters builds from the
		/// ID array, one entry per ID.
		/// </summary>
		private string sqlGetCPforItems = 
			"SELECT EntryID, ItemID, RevisionFrom, RevisionTill, Name, CPValue,DateCreated " +
			" FROM tsCustomProperties " +
			" WHERE ItemID IN ({0})";
				
		private string sqlLastRevision =
			"SELECT Revision " +
			" FROM tsItems" +
			" WHERE ItemID  =  ?";
		
		/// <summary>
		/// Takes current rows that start exactly at the requested revision, plus archive rows whose
		/// RevisionFrom..RevisionTill range covers it. For revision 5, an archive row spanning 3..6
		/// is included and one spanning 6..9 is not.
		/// </summary>
		private string sqlGetCPRevision = 
			@"SELECT EntryID, ItemID, RevisionFrom, RevisionTill, Name ,
			  CPValue, DateCreated 
			  FROM tsCustomProperties 
			  WHERE (ItemID = ?) AND (RevisionFrom = ?)
              UNION 
              SELECT EntryID, ItemID, RevisionFrom, RevisionTill, Name,
			  CPValue, DateCreated 
			  FROM tsCustomPropertiesArchive
			  WHERE (ItemID = ?) AND RevisionFrom <= ? AND RevisionTill >= ?";
		
		/// <summary>
		/// Reads the current table only; rows whose range ended before the requested revision are
		/// not returned.
		/// </summary>
		private string sqlGetCPRevision_Client = 
			@"SELECT EntryID, ItemID, RevisionFrom, RevisionTill, Name ,
			  CPValue, DateCreated 
			  FROM tsCustomProperties 
			  WHERE (ItemID = ?) AND (RevisionFrom = ?)";

		#endregion

		#region SQL Update

		/// <summary>
		/// Five parameters are bound in the order ItemID, date, ItemID, date, so both halves of the
		/// UNION use the same item and cutoff.
		/// </summary>
		private string sqlUpdData = 
			"SELECT EntryID, ItemID, RevisionFrom, RevisionTill, Name, CPValue, DateCreated " + 
			" FROM tsCustomProperties " +
			" WHERE ItemID  =  ? AND DateCreated > ? " + 
			"UNION " + 
			" SELECT EntryID, ItemID, RevisionFrom, RevisionTill, Name, CPValue, DateCreated " + 
			" FROM tsCustomPropertiesArchive WHERE ItemID  =  ? AND DateCreated > ?";

		
		/// <summary>
		/// Same shape as the date query, but keyed on RevisionFrom and sorted by RevisionTill.
		/// </summary>
		private string sqlUpdRevFrom =  
			"SELECT EntryID, ItemID, RevisionFrom, RevisionTill, Name, CPValue, DateCreated " + 
			" FROM tsCustomProperties " +
			" WHERE ItemID  =  ? AND RevisionFrom > ? " + 
			"UNION " + 
			"SELECT EntryID, ItemID, RevisionFrom, RevisionTill, Name, CPValue, DateCreated " + 
			" FROM tsCustomPropertiesArchive WHERE ItemID  =  ? AND RevisionFrom > ? ORDER BY RevisionTill";
		#endregion

		#region SQL.Add&Bild

		/// <summary>
		/// Seven markers, bound in the column order listed here by UpdateCustomProperties.
		/// </summary>
		private string sqlInsertCP = 
			"INSERT INTO tsCustomProperties" +
			" (EntryID, ItemID, RevisionFrom, RevisionTill, Name, CPValue, DateCreated)" +
			" VALUES (?,?,?,?,?,?,?)";
				
		/// <summary>
		/// Adapter select used to write added rows in Update.
		/// </summary>
		private string sqlBildUpdate = 
			"SELECT * FROM tsCustomProperties"; 
		
		/// <summary>
		/// Adapter select for the delete step of Update; only the key column is listed.
		/// </summary>
		private string sqlForDelete = "SELECT EntryID FROM tsCustomProperties";
		#endregion

		#region SQLUpdate
		/// <summary>
		/// Adapter select for modified rows in Update; it names only the key, the value and the
		/// creation date.
		/// </summary>
		private string sqlUpdNotRev = "SELECT EntryID,CPValue, DateCreated " +	
									  "FROM tsCustomProperties";
		#endregion

		#region SQL.Revision

		/// <summary>
		/// Every distinct revision boundary of the item from both tables, sorted ascending by the
		/// single column; GetLowHighRev depends on that order.
		/// </summary>
		private string sqlActRevision =
			"SELECT DISTINCT RevisionFrom FROM tsCustomProperties WHERE itemId=?" +
			"  UNION SELECT DISTINCT RevisionFrom FROM tsCustomPropertiesArchive WHERE itemId=?" +
			"  UNION SELECT DISTINCT RevisionTill FROM tsCustomPropertiesArchive WHERE itemId=? ORDER BY 1";		
		
		/// <summary>
		/// Moves current rows that start at the deleted revision so they start at the next higher
		/// boundary instead.
		/// </summary>
		private string sqlDelRev = "UPDATE tsCustomProperties SET RevisionFrom =? " + 
			"WHERE ItemID = ? and RevisionFrom = ?";
	
		/// <summary>
		/// These three pieces are joined in DeleteRevision with the item ID and the revision twice,
		/// and the closing parenthesis is appended there.
		/// </summary>
		private string sqlUpdForRevDel1 = "SELECT DISTINCT * FROM tsCustomPropertiesArchive WHERE ItemID =";
		private string sqlUpdForRevDel2 =  " AND (RevisionFrom = ";
		private string sqlUpdForRevDel3 =  " OR RevisionTill =";

		/// <summary>
		/// Copies one current row into the archive, with RevisionTill taken from the first
		/// parameter and everything else from the row.
		/// </summary>
		private string insArchiv = 
		"insert into tsCustomPropertiesArchive" + 
		" (EntryID, ItemID, RevisionFrom, RevisionTill, Name, CPValue, DateCreated)" + 
		" select EntryID, ItemID, RevisionFrom, ?, Name, CPValue, DateCreated" + 
		" from tsCustomProperties where entryID=?";
		#endregion
		
		#region ItemUpdate
		/// <summary>
		/// Run once per item in Update, and only after at least one property batch for that item
		/// was written.
		/// </summary>
		private string sqlUpdateParentItem = 
			"UPDATE tsItems" +
			" SET DateModified = ?" +
			" WHERE ItemID = ?";
		#endregion

		#region Constructors
		/// <summary>
		/// Revision defaults to 1. The connection is left empty here, so it is fetched lazily.
		/// </summary>
		public CustomPropertyAdapter()
		{
			this.Revision = 1;
			SetDataSetDef();
		}
		
		public CustomPropertyAdapter(DBConnection conn)
		{
			this.Revision = 1;
			this._conn = conn;
			SetDataSetDef();
		}

		/// <summary>
		/// The chained constructor stores the connection and builds the schema before the item is
		/// set and its rows are queried.
		/// </summary>
		public CustomPropertyAdapter(DBConnection conn, int itemID) : this(conn)
		{
			this.ItemID = itemID;
			this.Revision = 1;
			GetLast(ItemID);
		}

		public CustomPropertyAdapter(DBConnection conn, int itemID, int revision) : 
			this(conn, itemID)
		{
			// The chained constructor reset Revision to 1, so the requested revision is applied
			// afterwards.
			this.Revision = revision;
			GetLast(ItemID);
		}
		#endregion

		#region NewTable
		/// <summary>
		/// Returns a standalone table with the same seven columns as the DataSet table; it is not
		/// added to ds.
		/// </summary>
		public DataTable NewCustPropTable()
		{
			DataTable _dataTable = new DataTable(dsTableName);
			DataColumnCollection columns = _dataTable.Columns;
			
			columns.Add(ENTRY, Type.GetType("System.Int32"));
			columns.Add("ItemID", Type.GetType("System.Int32"));
			columns.Add(REVFROM, Type.GetType("System.Int32"));
			columns.Add(REVTO, Type.GetType("System.Int32"));
			columns.Add(CPNAME, Type.GetType("System.String"));
			columns.Add(CPVALUE, Type.GetType("System.String"));
			columns.Add(DATECREATED, Type.GetType("System.DateTime"));
			
			this.ds.AcceptChanges();
			return _dataTable;
		}
		#endregion

		#region DefDataSet
		private void SetDataSetDef()
		{
			// Assigning through the ds setter disposes any earlier set before the new schema is
			// built.
			this.ds = new DataSet("dsCP");
			DataTable _dataTable = this.ds.Tables.Add(dsTableName);
			DataColumnCollection columns = _dataTable.Columns;
			
			columns.Add(ENTRY, Type.GetType("System.Int32"));
			columns.Add("ItemID", Type.GetType("System.Int32"));
			columns.Add(REVFROM, Type.GetType("System.Int32"));
			columns.Add(REVTO, Type.GetType("System.Int32"));
			columns.Add(CPNAME, Type.GetType("System.String"));
			columns.Add(CPVALUE, Type.GetType("System.String"));
			columns.Add(DATECREATED, Type.GetType("System.DateTime"));

			this.ds.AcceptChanges();
		}
		#endregion

		#region GetLastRevision
		private int GetLastRevision(int itemID)
		{
			try
			{
				// Reads the item's current revision number from tsItems; the result is cast
				// directly to int.
				DBCommand comm = this.Connection.
					CreateDBCommand(this.Connection.GetNormalizedCommandText(this.sqlLastRevision, "@ItemID"));
				comm.AddParameter("@ItemID", itemID);
				return (int)comm.ExecuteScalar();
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}
		#endregion

		#region functions of filling
		public DataTable GetLast(int idItem)
		{
			// Each call fills a new table; ds is left untouched.
			DataTable table = new DataTable(dsTableName);
			string stm = this.sqlGetCPforItem;
			stm = this.Connection.GetNormalizedCommandText(stm, "@ItemID");
			DBCommand commGetCP = this.Connection.CreateDBCommand(stm);
			commGetCP.AddParameter("@ItemID", idItem);
			try
			{
				this.DataAdapterHelper.FillDataTable(table, commGetCP, this.Connection);
			}
			finally
			{
				// The command is disposed even when the fill throws.
				commGetCP.Dispose();
				commGetCP = null;
			}
			return table;
		}
		public DataTable GetLast(int [] idItems)
		{
			DataTable table = new DataTable(dsTableName);
			DBCommand commGetCP = 
				this.Connection.
				CreateDBCommand(
				string.Format(sqlGetCPforItems, DBCommand.In2Parameters(ref idItems, "@ID")));
			commGetCP.AddInParameters(ref idItems, "@ID");
			try
			{
				this.DataAdapterHelper.FillDataTable(table, commGetCP, this.Connection);
			}
			finally
			{
				commGetCP.Dispose();
				commGetCP = null;
			}
			return table;
		}


		//for view history revisions
		public DataTable GetRevision(int revision, int idItem)
		{
			DBCommand dbCommand = null;
			DataTable dt = null;
			try
			{
				// Uses the current-table-only query, so the result holds rows starting exactly at
				// the given revision and no archive rows.
				dbCommand = this.Connection.CreateDBCommand(sqlGetCPRevision_Client);
				dbCommand.AddParameter("ItemID1", idItem);
				dbCommand.AddParameter("RevisionFrom1", revision);
				dt = new DataTable("tsCustomProperties");
				this.DataAdapterHelper.FillDataTable(dt, dbCommand, this.Connection);
				dbCommand.Dispose();
				dbCommand = null;
				return dt; 
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}



		public void DeleteRevision(	int idItem, int RevisionID,
									int ExistLowRev, int ExistHighRev)
		{
			try
			{
				// Slots are [0] nearest lower boundary, [1] the revision being removed, [2]
				// nearest higher boundary; a slot stays 0 when no such boundary exists.
				int[] Value = new int[3];
				// Both neighbours at zero means the caller does not know them, so they are looked
				// up from the stored boundaries.
				if(ExistLowRev == 0 && ExistHighRev == 0)
				{
					Value = this.GetLowHighRev(RevisionID, idItem);
				}
				else
				{
					Value[0] = ExistLowRev;
					Value[1] = RevisionID;
					Value[2] = ExistHighRev;
				}
				// Step one: current rows that began at the removed revision now begin at the next
				// higher boundary (or 0 if there is none).
				DBCommand dbCommand = Connection.CreateDBCommand(
					Connection.GetNormalizedCommandText(sqlDelRev, "@NewRevFrom,@ItemId,@RevFrom"));
				dbCommand.AddParameter("@NewRevFrom", Value[2]);
				dbCommand.AddParameter("@ItemId", idItem);
				dbCommand.AddParameter("@RevFrom", RevisionID);
				dbCommand.ExecuteNonQuery();
				dbCommand.Dispose();
				dbCommand = null;

				DataTable dt = new DataTable();
				DbDataAdapter da = this.Connection.CreateDataAdapter();
				// The filter is built by concatenating the two integers, giving archive rows that
				// start or end at the removed revision.
				Connection.SetAdapterCommandsFromCommand(da, 
					sqlUpdForRevDel1 + idItem.ToString().Trim() + 
					sqlUpdForRevDel2 + RevisionID.ToString().Trim() + 
					sqlUpdForRevDel3 + RevisionID.ToString().Trim() + ")");
				DataAdapterHelper.FillDataTable(dt, da, Connection);
				foreach(DataRow dr in dt.Rows)
				{
					// A row spanning only the removed revision is deleted. With boundaries 2, 5
					// and 8 and revision 5 removed, a 5..5 row goes, a 5..8 row becomes 8..8, and
					// a 2..5 row becomes 2..2.
					if((int)dr[REVTO] == (int)dr[REVFROM])
					{
						dr.Delete();
						continue;
					}
					if((int)dr[REVFROM] == RevisionID)
					{
						dr[REVFROM] = Value[2];
						continue;
					}
					dr[REVTO] = Value[0];
				}
				// Deletions and edited ranges go back to the archive in one adapter update.
				DataAdapterHelper.UpdateDataTable(dt, da, Connection);
				da.Dispose();
				da = null;
				dt.Clear();
				dt.Dispose();
				dt = null;
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}
		#endregion

		#region functions-Client-Client

		public DataTable FillUpdated(DateTime dt)
		{
			try
			{
				DataTable dataTable = new DataTable(dsTableName);
				DBCommand commGetCP = this.Connection.
					CreateDBCommand(this.Connection.GetNormalizedCommandText(this.sqlUpdData, "@ItemID,@DateCreated,@ItemID1,@DateCreated1"));
				// The item comes from the ItemID property, not from a parameter, so ItemID must be
				// set through a constructor or the property before calling.
				commGetCP.AddParameter("@ItemID", DbType.Int32, this.ItemID);
				commGetCP.AddParameter("@DateCreated", DbType.DateTime, dt);
				commGetCP.AddParameter("@ItemID1", DbType.Int32, this.ItemID);
				commGetCP.AddParameter("@DateCreated1", DbType.DateTime, dt);
				this.DataAdapterHelper.FillDataTable(dataTable, commGetCP, this.Connection);
				commGetCP.Dispose(); 
				commGetCP = null;
				return dataTable;
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}
		#endregion

		#region functions-Client-Server

		public DataTable FillUpdated(int revisionFrom)
		{
			try
			{
				DataTable dataTable = new DataTable(dsTableName);
				DBCommand commGetCP = this.Connection.
					CreateDBCommand(this.Connection.GetNormalizedCommandText(this.sqlUpdRevFrom, "@ItemID,@RevisionFrom,@ItemID1,@RevisionFrom1"));
				commGetCP.AddParameter("@ItemID", DbType.Int32, this.ItemID);
				// Returns rows whose RevisionFrom is strictly greater than the argument; passing 3
				// returns rows starting at 4 and above.
				commGetCP.AddParameter("@RevisionFrom", DbType.Int32, revisionFrom);
				commGetCP.AddParameter("@ItemID1", DbType.Int32, this.ItemID);
				commGetCP.AddParameter("@RevisionFrom1", DbType.Int32, revisionFrom);
				this.DataAdapterHelper.FillDataTable(dataTable, commGetCP, this.Connection);
				commGetCP.Dispose();
				commGetCP = null;
				return dataTable;
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}

		public void FillUpdated(int RevFrom, int RevTill)
		{}
		#endregion

		#region functions-Server-Client
		public DataTable FillCustomProperties(int idItem)
		{
			// Same rows as GetLast for the item.
			return GetLast(idItem);
		}

		public void FillAllChangesForApp(int UserID, DateTime dt)
		{
		}

		#endregion

		#region functions-Update
		public DataTable Update(DataSet dscp)
		{
			// updates tsItems.DateModified for items whose properties changed
			DBCommand dbCommand = null;
			// One command is prepared for all items. Its parameters are declared without values,
			// and ExecuteNonQuery supplies date and item ID positionally for each item.
			dbCommand = Connection.CreateDBCommand(
				Connection.GetNormalizedCommandText(sqlUpdateParentItem, "@DateModified,@ItemID"));
			dbCommand.AddParameter("@DateModified", DbType.DateTime);
			dbCommand.AddParameter("@ItemID", DbType.Int32);

			int ActNum;
			bool changes;
			DataTable dtret = null;
			// Adds any field that the custom-properties class definition declares but the
			// submitted table lacks.
			this.MakeFullTable(dscp.Tables[TableName]);
			// Expects the submitted set to contain a tsItems table with ItemID, ClassID and
			// Revision columns, and a relation named tsCustomProperties from items to their
			// properties.
			foreach (DataRow dr in dscp.Tables["tsItems"].Rows)
			{
				changes = false;
				bool AllowRevisions = ClassFactory.GetClassInfo((int)dr["ClassID"]).AllowRevisions;
				ActNum = (int)dr["Revision"];
				DataTable dtBild = this.NewCustPropTable();
				DataTable dtTableNew = this.NewCustPropTable();
				DataTable dtDeleted = null;
				DataTable dtModified = null;
				try
				{
					DataRow[] drNew = dr.GetChildRows(dscp.Relations["tsCustomProperties"]);
					// Deleted rows are gathered separately by row state and item ID. ImportRow
					// keeps each row's state, so dtTableNew ends up holding both the live and the
					// deleted properties of this item.
					DataRow[] drDel = dscp.Tables["tsCustomProperties"].
						Select("ItemID = " + dr["ItemID"], "", DataViewRowState.Deleted);
					foreach(DataRow cpr in drNew)
					{
						dtTableNew.ImportRow(cpr);
					}
					foreach(DataRow cpr in drDel)
					{
						dtTableNew.ImportRow(cpr);
					}
							
					// dtret collects ID mapping rows across all items; Remaking returns null when
					// an item produces none, and only non-null results are merged.
					if(dtret == null)
					{
						dtret = this.Remaking(dtTableNew, dtBild, AllowRevisions, ActNum);
					}
					else
					{
						DataTable dtTest = this.Remaking(dtTableNew, dtBild, AllowRevisions, ActNum);
						if(dtTest != null)
						{
							dtret.Merge(dtTest);
							dtTest.Clear();
							dtTest.Dispose();
							dtTest = null;
						}
					}
					// Deletes are written before adds. Remaking can turn an existing same-name
					// database row into a deleted row next to an added replacement, so the old row
					// is removed before the new one is inserted.
					dtDeleted = dtTableNew.GetChanges(DataRowState.Deleted);
				
					if(dtDeleted != null)
					{
						DataTable dt = null;
						try
						{
							DbDataAdapter dda = this.Connection.CreateDataAdapter();
							this.Connection.SetAdapterCommandsFromCommand(dda, this.sqlForDelete);
							dt = dtTableNew.GetChanges(DataRowState.Deleted);
							this.DataAdapterHelper.UpdateDataTable(dt, dda, this.Connection);
							changes = true;
						}
						catch(DBConcurrencyException ex)
						{
							TSLogger.LogError("CustomPropertAdapter.cs:Update(DataSet)->Deleted", ex);
							throw ex;
						}
						finally
						{
							if(dt != null)
							{
								dt.Clear(); dt.Dispose();	dt = null;
							}
						}
					}
								
					// Added rows already carry their final EntryIDs, assigned in Remaking.
					if(dtTableNew.GetChanges(DataRowState.Added) != null)
					{
						DataTable dt = null;
						try
						{
							DbDataAdapter dda = this.Connection.CreateDataAdapter();
							this.Connection.SetAdapterCommandsFromCommand(dda, this.sqlBildUpdate);
							dt = dtTableNew.GetChanges(DataRowState.Added);
							this.DataAdapterHelper.UpdateDataTable(dt, dda, this.Connection);
							changes = true;
						}
						catch(DBConcurrencyException ex)
						{
							TSLogger.LogError("CustomPropertAdapter.cs:Update(DataSet)->Added", ex);
							throw ex;
						}
						finally
						{
							if(dt != null)
							{
								dt.Clear(); dt.Dispose();	dt = null;
							}
						}
					}

					dtModified = dtTableNew.GetChanges(DataRowState.Modified);
					if(dtModified != null)
					{
						try
						{
							DbDataAdapter dda = this.Connection.CreateDataAdapter();
							Connection.SetAdapterCommandsFromCommand(dda, this.sqlUpdNotRev);
							DataAdapterHelper.UpdateDataTable(dtModified, dda, this.Connection);
							changes = true;
						}
						catch(DBConcurrencyException ex)
						{
							TSLogger.LogError("CustomPropertAdapter.cs:Update(DataSet)->Modified", ex);
							throw ex;
						}
					}
					// The item's DateModified is only touched when at least one of the three
					// writes ran.
					if (changes)
					{
						dbCommand.ExecuteNonQuery(DateTime.Now, dr["ItemID"]);
					}
				}
				catch
				{
					throw;
				}
				finally
				{
					if(dtBild != null) {dtBild.Clear(); dtBild.Dispose(); dtBild = null;}
					if(dtDeleted != null) {dtDeleted.Clear(); dtDeleted.Dispose(); dtDeleted = null;}
					if(dtModified != null) {dtModified.Clear(); dtModified.Dispose(); dtModified = null;}
					if(dtTableNew != null) {dtTableNew.Dispose(); dtTableNew.Dispose(); dtTableNew = null;}
				}
			}
			if (dbCommand != null)
			{
				dbCommand.Dispose();
				dbCommand = null;
			}
			// Null when no item produced a mapping row.
			return dtret;
		}

		private DataTable Remaking(DataTable table, DataTable table1, bool AllowRevision, int Revision)
		{
			// Mapping table returned to the caller. Rows from the added-row path hold ID as the
			// final EntryID, EntryID as the incoming one, and Revision as the adapter's Revision.
			DataTable dt = new DataTable(this.TableName);
			dt.Columns.Add("ID", typeof(int));
			dt.Columns.Add(ENTRY, typeof(int));
			dt.Columns.Add("Revision", typeof(int));
			int num = 0;
			DataTable dtChange = table.Clone();
			foreach (DataRow dr in table.Rows)
			{
				if(dr.RowState != DataRowState.Deleted)
				{
					// Rows are matched to the database by property name within the item; the
					// returned EntryID is 0 when the name is not stored yet.
					int idCheck = Convert.ToInt32(dr[ENTRY]);
					int temp = check_property_exists(idCheck, 
						Convert.ToString(dr[CPNAME]),
						Convert.ToInt32(dr["ItemID"]));
					// An unknown name becomes a pure insert: AcceptChanges clears the old state so
					// that SetAdded can be applied.
					if(temp == 0)
					{
						dr.AcceptChanges();
						dr.SetAdded();
					}
					else if(temp != idCheck)
					{
						bool cr = true;
						cr = false;		//we work only with modefied fields
						// Because cr is forced false, this branch is taken only when the database
						// has the name and the incoming ID is negative. The row adopts the stored
						// ID and becomes an update; for example, -3 named Color with Color stored
						// as 17 becomes 17, and the mapping row gets ID -3 and EntryID 17.
						if(cr || (temp > 0 && idCheck < 0))
						{
							DataRow newRow = dt.NewRow();
							newRow["ID"] = dr[ENTRY];
							newRow[ENTRY] = temp;
							dt.Rows.Add(newRow);
							dr[ENTRY] = temp;
							dr.AcceptChanges();
							dr.SetModified();
						}
						else
						{
							// A positive ID that differs from the stored one: unless the stored
							// row is already being deleted in this batch, a stub carrying its ID
							// is queued for deletion, and the incoming row is inserted as new.
							DataRow[] row = table.Select("EntryID = " + temp, "", DataViewRowState.Deleted);
							if(row.Length == 0)
							{
								DataRow newRow = dtChange.NewRow();
								newRow[ENTRY] = temp;
								newRow[CPNAME] = dr[CPNAME];
								dtChange.Rows.Add(newRow);
							}
							dr.AcceptChanges();
							dr.SetAdded();
						}
					}
				}
			}
			foreach(DataRow dr in dtChange.Rows)
			{
				table.ImportRow(dr);
				// Each stub is imported and then turned into a Deleted row, so the stored
				// same-name property is removed by Update's delete step.
				DataRow[] arDR = table.Select("EntryID = " + Convert.ToInt32(dr[ENTRY]));
				if(arDR.Length > 0)
				{
					arDR[0].AcceptChanges();
					arDR[0].Delete();
				}
			}
			if(dtChange != null) {dtChange.Clear(); dtChange.Dispose(); dtChange = null;}
			{//add
				DataTable dtAdd = table.GetChanges(DataRowState.Added);
				if (dtAdd != null)
				{
					num += dtAdd.Rows.Count;
					dtAdd.Clear();
					dtAdd.Dispose();
					dtAdd = null;
				}
			}
			{//modified
				DataTable dtModified = table.GetChanges(DataRowState.Modified);
				try
				{
					if(dtModified != null)
					{
						// Every modified row gets one shared timestamp as its creation date.
						DateTime dtNow = DateTime.Now;
						foreach(DataRow drMod in dtModified.Rows)
						{
					
							DataRow[] drMods = table.Select("EntryID = " + drMod[ENTRY]);
							if(drMods.Length > 0)
							{
								drMods[0][DATECREATED] = dtNow;
							}
						}
					}
				}
				catch
				{
					throw;
				}
				finally
				{
					if(dtModified != null)
					{
						dtModified.Dispose();
						dtModified = null;
					}
				}
			}
			DataTable table3 = table.GetChanges(DataRowState.Added);
			try
			{
				if(table3 != null)
				{
					DataRow dr;
					// Added rows are taken in EntryID order, and GetNewID reserves one ID per row.
					DataRow[] drAl = table.Select("", ENTRY, DataViewRowState.Added);

					int [] temp = null;
					// New IDs, one per added row, handed out in EntryID order; taken on this
					// adapter's connection, inside the item update's transaction (a second
					// connection would wait on that transaction's lock).
					temp = Connection.GetNewID(this.TableName,table3,ENTRY, drAl.Length);
					int num5 = 0;
					foreach (DataRow dro in drAl)
					{
						dr = dt.NewRow();
						// IDs that DBConnection.IsFromServer accepts are kept; all others take the
						// next reserved ID, and the counter advances only for those.
						if(DBConnection.IsFromServer(dro[ENTRY]))
						{
							dr["ID"] = dro[ENTRY];
						}
						else
						{
							dr["ID"] = temp[num5++];
						}

						dr[ENTRY] = dro[ENTRY];
						dro[ENTRY] = dr["ID"];
						// The insert trigger runs after the row already holds its final EntryID.
						CustomPropertyTriggers trg = new CustomPropertyTriggers(this.Connection, TableName);
						trg.BeforeInsert(dro);
						// New rows are stored with range 1..0, as are updated rows below.
						dro[REVFROM] = 1;
						dro[REVTO] = 0;
						{
							dr["Revision"] = Revision;
						}
						dt.Rows.Add(dr);
					}
				}
			}
			catch
			{
				throw;
			}
			finally
			{
				if(table3 != null)
				{
					table3.Clear();
					table3.Dispose();
					table3 = null;
				}
			}
			//here return null if don't exist new rows. To dataadapter return only
			//added rows, not all rows
			{
				DataRow[] table4 = table.Select("", "EntryID", DataViewRowState.ModifiedCurrent);
				for(int i = 0; i < table4.Length; i++)
				{
					table4[i]["RevisionFrom"] = 1;
					table4[i]["RevisionTill"] = 0;
				}

				if(dt.Rows.Count == 0)
					return null;
			}
			return dt;
		}

		private int check_property_exists(int entryID, string cpName, int itemID)
		{
			// A null scalar converts to 0, which Remaking treats as a property that does not
			// exist; if several rows share the name, the first value returned is used.
			String strCheck = "SELECT EntryID FROM tsCustomProperties WHERE Name = ? AND ItemID = ?";
			DBCommand dbCommand = Connection.CreateDBCommand(
				Connection.GetNormalizedCommandText(strCheck, "@Name,@Item"));
			dbCommand.AddParameter("@Name", cpName);
			dbCommand.AddParameter("@Item", itemID);
			int idCheck = Convert.ToInt32(dbCommand.ExecuteScalar());
			return idCheck;
		}
		#endregion

		#region functions-Add
		public int UpdateCustomProperties(DataSet dscp)
		{
			// Only added rows are written; returns 0 when there are none or the property table is
			// absent.
			DataSet ds = dscp.GetChanges(DataRowState.Added);
			if( ds == null || !ds.Tables.Contains(TableName) )
			{
				return 0;
			}
			int temp = UpdateCustomProperties(ds.Tables[TableName]);
			return temp;
		}

		public int UpdateCustomProperties(DataTable dt)
		{
			DBCommand dbCommand = Connection.CreateDBCommand(
				Connection.GetNormalizedCommandText(this.sqlInsertCP, 
				"@EntryID,@ItemID,@RevisionFrom,@RevisionTill,@Name,@CPValue,@DateCreated"));
			
			int[] IDs = null;
			// One new ID is reserved per row and written back into the row, so the caller's table
			// ends up holding the stored EntryIDs and creation times.
			IDs = Connection.GetNewID(this.TableName, dt, ENTRY, dt.Rows.Count);
			int j = 0;
			foreach(DataRow dr in dt.Rows)
			{
				// Parameters are cleared and re-added for each row so that each insert binds only
				// that row's seven values.
				dbCommand.Parameters.Clear();
				dr[ENTRY] = IDs[j++];
				dr[CustomPropertyAdapter.DATECREATED] = DateTime.Now;
				dbCommand.AddParameter("@EntryID", Convert.ToInt32(dr[CustomPropertyAdapter.ENTRY]));
				dbCommand.AddParameter("@ItemID", Convert.ToInt32(dr["ItemID"]));
				dbCommand.AddParameter("@RevisionFrom", Convert.ToInt32(dr[CustomPropertyAdapter.REVFROM]));
				dbCommand.AddParameter("@RevisionTill", Convert.ToInt32(dr[CustomPropertyAdapter.REVTO]));
				dbCommand.AddParameter("@Name", Convert.ToString(dr[CustomPropertyAdapter.CPNAME]));
				dbCommand.AddParameter("@CPValue", Convert.ToString(dr[CustomPropertyAdapter.CPVALUE]));
				dbCommand.AddParameter("@DateCreated", Convert.ToDateTime(dr[CustomPropertyAdapter.DATECREATED]));
				dbCommand.ExecuteNonQuery();
			}
			// The result is 0 whatever the number of inserted rows.
			return 0;
		}
		#endregion

		#region MakeFullTable
		private DataTable MakeFullTable(DataTable table)
		{
			// Columns are only added, never removed or retyped, so existing columns and data stay
			// as they are.
			ClassInfo info = ClassFactory.CustomPropertiesClassInfo;
			FieldCollection fields = info.ClassFields;
			foreach(FieldInfo fn in fields)
			{
				if(!table.Columns.Contains(fn.FieldName))
				{
					table.Columns.Add(fn.FieldName, fn.GetDataType());
				}
			}
			return table;
		}
		#endregion

		#region ident union for delete items
		private Identifiers IdentUnion(Identifiers firstIdent, Identifiers secondIdent)
		{
			Identifiers temp = new Identifiers();
			// Null ID arrays are replaced with empty ones on the inputs themselves.
			if(firstIdent.IDs == null)
			{
				firstIdent.IDs = new IDPair[0];
			}
			if(secondIdent.IDs == null)
			{
				secondIdent.IDs = new IDPair[0];
			}
			// Result is the first list followed by the second; with 2 and 3 pairs, the second list
			// lands at indexes 2 to 4. TableName is taken from the first.
			temp.IDs = new IDPair[firstIdent.IDs.Length + secondIdent.IDs.Length];
			temp.TableName = firstIdent.TableName;
			for(int i = 0; i < firstIdent.IDs.Length; i++)
			{
				temp.IDs[i] = firstIdent.IDs[i];
			}
			for(int i = firstIdent.IDs.Length; i < temp.IDs.Length; i ++)
			{
				temp.IDs[i] = secondIdent.IDs[i - firstIdent.IDs.Length];
			}
			return temp;
		}
		#endregion

		#region Multi{Seemless}Revision
		private int[] GetLowHighRev(int delRevision, int idItem)
		{
			int[] intRet = new int[3];
			DataTable dt = new DataTable();
			DBCommand dbCommand = Connection.CreateDBCommand(
				Connection.GetNormalizedCommandText(sqlActRevision, "@idItem1,@idItem2,@idItem3"));
			dbCommand.AddParameter("@idItem1", idItem);
			dbCommand.AddParameter("@idItem2", idItem);
			dbCommand.AddParameter("@idItem3", idItem);
			DataAdapterHelper.FillDataTable(dt, dbCommand, Connection);
			dbCommand.Dispose();
			dbCommand = null;
			foreach(DataRow dr in dt.Rows)
			{
				// Rows arrive in ascending order, so slot 0 ends as the greatest boundary below,
				// and slot 2 keeps only the first one above. With boundaries 1, 3, 5 and 8 and
				// revision 5 removed, the result is [3, 5, 8].
				if((int)dr[0] < delRevision)
					intRet[0] = (int)dr[0];
				else
				{
					if((int)dr[0] == delRevision)
						intRet[1] = (int)dr[0];
					else
					{
						if(intRet[2] == 0)
							intRet[2] = (int)dr[0];
					}
				}
			}
			dt.Clear();
			dt.Dispose();
			dt = null;
			return intRet; 
		}
		#endregion

		#region IDisposable Members
		/// <summary>
		/// Only the DataSet is released; the connection and the helper are left as they are. A
		/// second call does nothing.
		/// </summary>
		public void Dispose()
		{
			if (this._ds != null)
			{
				this._ds.Clear();
				this._ds.Dispose();
				this._ds = null;
			}
		}
		#endregion
	}
}
