using System;
using System.Data;
using System.Data.Common;

using TeamServer.Data;
using TeamServer.Configuration;
using TeamServer.Interfaces;
using TeamServer.Logger;
using TeamServer.Classes;
using TeamServer.Classes.Factory;
using TeamServer.Utils;

namespace TeamServer.Client.DataSynchronization.SAdapters
{
    public class SCPAdapter
    {
        #region Attributes

        public DataSet ds;
        private DBConnection conn;
        private DbDataAdapter adapter;
        private DbDataAdapter archAdapter;
        private string sqlGetCPforItem = 
			"SELECT EntryID, ItemID, RevisionFrom, RevisionTill, Name, CPValue,DateCreated " +
			" FROM tsCustomProperties " +
			" WHERE ItemID  =  ?";
		private string sqlLastRevision=
			"SELECT Revision" +
			" FROM tsItems WHERE ItemID  =  ?";
		private string sqlGetCPRevision = 
			"SELECT EntryID, ItemID, RevisionFrom, RevisionTill, Name ,\r\n\t\t\t " +
			" CPValue, DateCreated \r\n\t\t\t " +
			" FROM tsCustomProperties \r\n\t\t\t " +
			" WHERE (ItemID  =  ?) AND (RevisionFrom <=  ?)\r\n              UNION \r\n              " +
			" SELECT EntryID, ItemID, RevisionFrom, RevisionTill, Name,\r\n\t\t\t " +
			" CPValue, DateCreated \r\n\t\t\t " +
			" FROM tsCustomPropertiesArchive\r\n\t\t\t " +
			" WHERE (ItemID  =  ?) AND RevisionFrom  <= ?  AND  RevisionTill > =  ?";
		private string sqlUpdData =
			"SELECT EntryID, ItemID, RevisionFrom, RevisionTill, Name, CPValue, DateCreated " + 
			" FROM tsCustomProperties " +
			" WHERE ItemID  =  ? AND DateCreated > ? " +
			"UNION " + 
			"SELECT EntryID, ItemID, RevisionFrom, RevisionTill, Name, CPValue, DateCreated " +
			" FROM tsCustomPropertiesArchive WHERE ItemID  =  ? AND DateCreated > ?"  ;

		private string sqlUpdRevFrom =
			"SELECT EntryID, ItemID, RevisionFrom, RevisionTill, Name, CPValue, DateCreated " + 
			" FROM tsCustomProperties " +
			" WHERE ItemID  =  ? AND RevisionFrom > ? " +
			"UNION " + 
			"SELECT EntryID, ItemID, RevisionFrom, RevisionTill, Name, CPValue, DateCreated " +
			" FROM tsCustomPropertiesArchive WHERE ItemID  =  ? AND RevisionFrom > ? " +
			" ORDER BY RevisionTill";

		private string sqlInsertCP = 
			"INSERT INTO tsCustomProperties (EntryID, ItemID, RevisionFrom, RevisionTill, Name, CPValue, DateCreated) " +
			" VALUES (?,?,?,?,?,?,?)";

		private string sqlBildUpdate = "SELECT * FROM tsCustomProperties";

		private string sqlForDelete = "SELECT EntryID FROM tsCustomProperties";

		private string sqlUpdNotRev = "SELECT EntryID,CPValue FROM tsCustomProperties";

		private string sqlActRevision = 
			"SELECT DISTINCT RevisionFrom FROM tsCustomProperties WHERE itemId=? " +				
			" union " +
			" SELECT DISTINCT RevisionFrom FROM tsCustomPropertiesArchive WHERE itemId=? " +
			" union " +
			" SELECT DISTINCT RevisionTill FROM tsCustomPropertiesArchive WHERE itemId=? " +
			" ORDER BY 1";
		
		private string	sqlDelRev = 
			"UPDATE tsCustomProperties SET RevisionFrom =? WHERE ItemID = ? and RevisionFrom = ?" ;

		private string		sqlUpdForRevDel1=
			"SELECT DISTINCT * FROM tsCustomPropertiesArchive WHERE ItemID =";
		private string		sqlUpdForRevDel2=
			" AND (RevisionFrom = ";
		private string		sqlUpdForRevDel3=
			" OR RevisionTill =";

		private string		insArchiv = 
			"insert into tsCustomPropertiesArchive (EntryID, ItemID, RevisionFrom, RevisionTill, Name, CPValue, DateCreated) "+
			"select EntryID, ItemID, RevisionFrom, ?, Name, CPValue, DateCreated "+
			"from tsCustomProperties where entryID=?" ;

		private string		sqlUpdateParentItem =
			"UPDATE tsItems SET DateModified = ? WHERE ItemID = ?";

        private int itemID;
		private int		revision;

		protected CustomPropertyTriggers trigger;
		private DbDataAdapterHelper dataAdapterHelper;

        #endregion Attributes
		
        #region Public Properties

        public int ItemID
        {
            get { return itemID; }
            set { itemID = value; }
        }
		public int Revision
		{
			get {return revision;}
			set {revision = value;}
		}
        public DataTable DataTable
        {
            get { return ds.Tables[dsTableName]; }
        }
        public string TableName
        {
            get { return "tsCustomProperties"; }
        }

		#endregion

        #region Private Properties
		protected string dsTableName
		{
			get { return "tsCustomProperties"; }
		}

		private DbDataAdapterHelper DataAdapterHelper
		{
			get 
			{
				if (dataAdapterHelper == null) dataAdapterHelper = new DbDataAdapterHelper();
				return dataAdapterHelper;
			}
		}

		#endregion

        //********************** Methodes

		#region Constructors and internals

        /// <summary>
        /// Constructor. Creating one own connection to Sql-Server
        /// </summary>
        public SCPAdapter()
        {			
			Revision = 1;
			conn = DBConnection.GetConnection();
			trigger = new CustomPropertyTriggers(conn, this.TableName);

            adapter  = conn.CreateDataAdapter();
            archAdapter = conn.CreateDataAdapter();
			SetDataSetDef();
		}

        /// <summary>
        /// Constructor. Using external connection to Sql-Server.
        /// </summary>
        /// <param name="dbconn">DBConnection to Sql-Server database</param>
        public SCPAdapter(DBConnection dbconn)
        {
            Revision = 1;
            conn = dbconn;
            trigger = new CustomPropertyTriggers(conn, this.TableName);

            adapter = conn.CreateDataAdapter();
            archAdapter = conn.CreateDataAdapter();

            SetDataSetDef();
        }		

        /// <summary>
        /// Constructor. Using external connection to Sql-Server.
        /// Fill custom properties table with custom properties for Item with it's last revision.
        /// </summary>
        /// <param name="itemID">ID of Item for which custom properties are needed.</param>
        /// <param name="dbconn">DBConnection to Sql-Server database</param>
        public SCPAdapter(int itemID, DBConnection dbconn)
            : this(dbconn)
        {
            this.ItemID = itemID;
            Revision = 1;
            GetLast(ItemID);
        }

        /// <summary>
        /// Constructor. Using external connection to Sql-Server.
        /// Fill custom properties table with custom properties for Item with custom revision number.
        /// </summary>
        /// <param name="itemID">ID of Item for which custom properties are needed.</param>
        /// <param name="revision">Revision number of Item for which custom properties are needed.</param>
        /// <param name="dbconn">DBConnection to Sql-Server database</param>
        public SCPAdapter(int itemID, int revision, DBConnection dbconn)
            : this(itemID, dbconn)
        {
            Revision = revision;
            // Loads the rows valid at the revision number set here.
            GetRevision(Revision, ItemID);
        } 

		#endregion

		#region Custom Methods
	
        /// <summary>
        /// Create new custom properties table.
        /// </summary>
        /// <returns>New Customproperties datatable</returns>
		public DataTable NewCustPropTable()
		{
			DataTable table = new DataTable(dsTableName);
			table.Columns.Add("EntryID",System.Type.GetType("System.Int32"));
			table.Columns.Add("ItemID",System.Type.GetType("System.Int32"));
			table.Columns.Add("RevisionFrom",System.Type.GetType("System.Int32"));
			table.Columns.Add("RevisionTill",System.Type.GetType("System.Int32"));
			table.Columns.Add("Name",System.Type.GetType("System.String"));
			table.Columns.Add("CPValue",System.Type.GetType("System.String"));
			table.Columns.Add("DateCreated",System.Type.GetType("System.DateTime"));
			// Accepts pending changes on the adapter's own DataSet, not on the new table, which is
			// not added to it.
			ds.AcceptChanges();
			return table;
		}

		private void SetDataSetDef()
		{
			ds = new DataSet("dsCP");

			ds.Tables.Add(dsTableName);
			this.DataTable.Columns.Add("EntryID",System.Type.GetType("System.Int32"));
			this.DataTable.Columns.Add("ItemID",System.Type.GetType("System.Int32"));
			this.DataTable.Columns.Add("RevisionFrom",System.Type.GetType("System.Int32"));
			this.DataTable.Columns.Add("RevisionTill",System.Type.GetType("System.Int32"));
			this.DataTable.Columns.Add("Name",System.Type.GetType("System.String"));
			this.DataTable.Columns.Add("CPValue",System.Type.GetType("System.String"));
			this.DataTable.Columns.Add("DateCreated", System.Type.GetType("System.DateTime"));

			ds.AcceptChanges();
		}

        /// <summary>
        /// Get last revision number for item.
        /// </summary>
        /// <param name="itemID">ID of Item for which revision number is needed.</param>
        /// <returns></returns>
        private int getLastRevision(int itemID)
        {
            try
            {
                DBCommand SelCom = conn.CreateDBCommand(sqlLastRevision);
                SelCom.AddParameter("ItemID", itemID);
                
                // Throws if the item has no row, because a null result cannot be cast to int.
                return (int)SelCom.ExecuteScalar();
            }
            catch(Exception ex)
            {
                throw ex;
            }
        }

		#endregion Custom methods
       #region database access
 
        /// <summary>
        /// Fill custom proeprties table with custom properties for Item with it's last revision.
        /// </summary>
        /// <param name="idItem">ID of Item for which custom properties are needed.</param>
        public DataTable GetLast(int idItem)
        {
			try
			{
                // A local DataSet with this name hides the field ds; the result is copied out of
                // it.
                DataSet ds = new DataSet(dsTableName);
                ds.Tables.Add(dsTableName);
				DBCommand SelCom = conn.CreateDBCommand(sqlGetCPforItem);  
				adapter.SelectCommand = SelCom.Command;
				adapter.SelectCommand.Transaction = SelCom.Command.Transaction;
				IDbCommand cmd = adapter.SelectCommand;

				//Fill selcommand
				IDbDataParameter p = cmd.CreateParameter();
				p.ParameterName = "ItemID";
				p.DbType = DbType.Int32;
				p.Value = idItem;
				cmd.Parameters.Add(p);

				this.DataAdapterHelper.FillDataTable(ds.Tables[dsTableName], adapter, conn);
                // A copy is returned, so callers cannot change the adapter's own rows.
                return ds.Tables[dsTableName].Copy();
			}
			catch (Exception ex)
			{
				throw ex;
			}
        }    	
        /// <summary>
		/// Fill custom proeprties table with custom properties for Item and revision number.
		/// </summary>
		/// <param name="idItem">ID of Item for which custom properties are needed.</param>
		/// <param name="revision">Revision number for which custom properties are needed.</param>
		public DataTable GetRevision(int revision, int idItem)
		{
			try
			{                    
                // The archive half of the query needs the revision twice, so five positional
                // values are bound in placeholder order.
                DBCommand SelCom = conn.CreateDBCommand(sqlGetCPRevision);  	
				SelCom.AddParameter("ItemID1", idItem);
				SelCom.AddParameter("RevisionFrom1", revision);

				SelCom.AddParameter("ItemID2", idItem);
				SelCom.AddParameter("RevisionFrom2", revision);
				SelCom.AddParameter("RevisionTill2", revision);

				// Filling custom propeties table
				DataTable table = new DataTable("tsCustomProperties");

				adapter.SelectCommand = SelCom.Command;
				adapter.SelectCommand.Transaction = SelCom.Command.Transaction;

				DataAdapterHelper.FillDataTable(table, adapter, conn);
				return table;
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}    	
		/// <summary>
		/// Choose custom property record between wich must be delete and correct RevisionFrom and RevisionTill column in the record.
		/// </summary>
		/// <param name="idItem">ID of Item for which custom properties are needed.</param> 
		/// <param name="RevisionID">RevNumber = RevisionFrom=RevisionTill for delete custom properties record.</param>
		public void DeleteRevision(
            int idItem, int RevisionID, int ExistLowRev, int ExistHighRev)
		{
			try
			{
                int[] revMassiv=new int[3];

                // Zeros for both bounds mean the caller lets the database find the neighbouring
                // revisions.
                if (ExistLowRev == 0 && ExistHighRev == 0)
                {
                    revMassiv = GetLowHighRev(RevisionID, idItem);
                }
                else
                {
                    revMassiv[0] = ExistLowRev;
                    revMassiv[1] = RevisionID;
                    revMassiv[2] = ExistHighRev;
                }

                DBCommand SelCom = conn.CreateDBCommand(sqlDelRev);
                // Live rows that began at the deleted revision now begin at the next higher one.
                SelCom.AddParameter("NewRevFrom",revMassiv[2]);
                SelCom.AddParameter("ItemId",idItem);
                SelCom.AddParameter("RevFrom",RevisionID);
                SelCom.ExecuteNonQuery();
                DataTable table = new DataTable();
				
				// The item and revision are built straight into the SQL text here, not passed as
				// parameters.
				conn.SetAdapterCommandsFromCommand(this.adapter,sqlUpdForRevDel1+
                    idItem.ToString().Trim()+sqlUpdForRevDel2+RevisionID.ToString().Trim()+
                    sqlUpdForRevDel3+RevisionID.ToString().Trim()+")");

                DataAdapterHelper.FillDataTable(table, adapter, conn);				
				foreach (DataRow r in table.Rows)
				{
					// Archive rows that covered only the deleted revision are removed; rows
					// starting there move up, and rows ending there move down to the lower bound.
					if ((int)r["RevisionTill"] == (int)r["RevisionFrom"])
						r.Delete();
					else if ((int)r["RevisionFrom"] == RevisionID)
						r["RevisionFrom"] = revMassiv[2];
					else
						r["RevisionTill"] = revMassiv[0];
				}				
                
                adapter.Update(table);
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}
        /// <summary>
        /// Fill dataset with updated custom properties for Item.
        /// </summary>
        /// <param name="dt">DateTime of last checkin.</param>
		public DataTable FillUpdated(DateTime dt)
		{
			try
			{    
                DataSet ds = new DataSet(dsTableName);
                ds.Tables.Add(dsTableName);
                // Sets the update query as the select command and adds parameters to it;
                // their order must match the placeholders, since they bind by position.
                DBCommand SelCom = conn.CreateDBCommand(sqlUpdData);
                adapter.SelectCommand = SelCom.Command;
                adapter.SelectCommand.Transaction = SelCom.Command.Transaction;
                IDbCommand cmd = adapter.SelectCommand;
   
				//Fill Select command 
                IDbDataParameter p = cmd.CreateParameter();
                p.ParameterName = "ItemID";
				p.DbType = DbType.Int32;
				p.Value = itemID;
				cmd.Parameters.Add(p);

				p = cmd.CreateParameter();
				p.ParameterName = "DateCreated";
				p.DbType = DbType.DateTime;
				p.Value = dt;
				cmd.Parameters.Add(p);

				p = cmd.CreateParameter();
				p.ParameterName = "ItemID1";
				p.DbType = DbType.Int32;
				p.Value = itemID;
				cmd.Parameters.Add(p);

				p = cmd.CreateParameter();
				p.ParameterName = "DateCreated1";
				p.DbType = DbType.DateTime;
				p.Value = dt;
				cmd.Parameters.Add(p);

				DataAdapterHelper.FillDataTable(ds.Tables[dsTableName], adapter, conn);
				return ds.Tables[dsTableName];
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}
		/// <summary>
		/// Fill DataSet with updated custom properties for Item and revision number.
		/// </summary>
        /// <param name="revisionFrom"></param>
		public DataTable FillUpdated(int revisionFrom)
		{           
			try
			{
                DataSet ds = new DataSet(dsTableName);
                ds.Tables.Add(dsTableName);
                DBCommand SelCom = conn.CreateDBCommand(sqlUpdRevFrom);
                adapter.SelectCommand = SelCom.Command;
                adapter.SelectCommand.Transaction = SelCom.Command.Transaction;
                IDbCommand cmd = adapter.SelectCommand;

				//Fill Select command 
				IDbDataParameter p = cmd.CreateParameter();
				p.ParameterName = "ItemID";
				p.DbType = DbType.Int32;
				p.Value = ItemID;
				IDbDataParameter p1 = cmd.CreateParameter();
				p1.ParameterName = "RevisionFrom";
				p1.DbType = DbType.Int32;
				p1.Value = revisionFrom;
				IDbDataParameter p2 = cmd.CreateParameter();
				p2.ParameterName = "ItemID1";
				p2.DbType = DbType.Int32;
				p2.Value = ItemID;
				IDbDataParameter p3 = cmd.CreateParameter();
				p3.ParameterName = "RevisionFrom1";
				p3.DbType = DbType.Int32;
				p3.Value = revisionFrom;

				// Parameters are added in the order of the placeholders: item, revision, item,
				// revision.
				cmd.Parameters.Add(p);
				cmd.Parameters.Add(p1);
				cmd.Parameters.Add(p2);
				cmd.Parameters.Add(p3);
				
				DataAdapterHelper.FillDataTable(ds.Tables[dsTableName], adapter, conn);
				return ds.Tables[dsTableName];
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}
        /// <summary>
        /// Fill DataSet with updated custom properties for Item and revision number.
        /// </summary>
        /// <param name="RevFrom">First Revision number.</param>
        /// <param name="RevTill">Second Revision number.</param>
		public void FillUpdated(int RevFrom, int RevTill)
		{		}
        /// <summary>
        /// Returns Custom properties for item.
        /// </summary>
        /// <param name="idItem">ID of selected Item</param>
        /// <returns>Custom Properties datatable</returns>
		public DataTable FillCustomProperties(int idItem)
		{
			return this.GetLast(idItem);
		}
		/// <summary>
		/// Fill DataSet with updated custom properties for Item and revision number.
		/// </summary>
		public void FillAllChangesForApp(int UserID, DateTime dt)
		{			
		}

        /// <summary>
        /// Update DataSet with custom properties in Server database with custom property Adapter.
        /// </summary>
        /// <param name="dscp">DataSet for custom properites</param>
        /// <returns>Datatable permission denied</returns>
		public DataTable Update(DataSet dscp)
		{			
            DBCommand updItem = conn.CreateDBCommand(sqlUpdateParentItem); // for updating parent item
            updItem.AddParameter("DateModified", DbType.DateTime);
            updItem.AddParameter("ItemID", DbType.Int32);


			DataTable table;
			MakeFullTable(dscp.Tables[TableName]);

            bool flag;
			DataTable permissiondenied = null;

            DBCommand archCom;
			DataTable deletedCP2;

            // start for Custom properties per container item
            foreach (DataRow dr in dscp.Tables["tsItems"].Rows)
            {
                DataRow r = dr;
                flag = false;
                bool AllowRev=ClassFactory.GetClassInfo((int)r["ClassID"]).AllowRevisions;
                int Revision=(int)r["Revision"];

                // WE ARE FORMING THE RECORDS BACKUP
                table = NewCustPropTable();
                deletedCP2 = NewCustPropTable();
                DataRow[] childRows = r.GetChildRows(dscp.Relations["tsCustomProperties"]);
                // Deleted rows no longer show up as child rows, so they are picked up separately
                // by item and row state.
                DataRow[] childDeletedRows = dscp.Tables["tsCustomProperties"].Select("ItemID = " + r["ItemID"], "", DataViewRowState.Deleted);
                foreach(DataRow row in childRows)
				{
                    deletedCP2.ImportRow(row);
				}
                foreach (DataRow row in childDeletedRows)
                {
                    deletedCP2.ImportRow(row);
                }
                // Remaking rewrites deletedCP2 into the rows to write back and fills table with
                // the old values to archive. Only the result for the last item is kept and
                // returned.
                permissiondenied = Remaking(deletedCP2, table, AllowRev, Revision);

                // Archives the old values before the live rows are deleted, added or changed, so
                // the archive copy is taken from rows that still exist.
                archCom = conn.CreateDBCommand(insArchiv);
                archCom.AddParameter("RevisionTill",DbType.Int32);
				archCom.AddParameter("EntryID",DbType.Int32);
                archCom.Transaction = conn.Transaction;
				foreach (DataRow _R in table.Rows)
				{
					// RevisionTill comes from Remaking, where it is the item revision minus one;
					// revision 5 archives old values as valid up to 4.
					archCom.Parameter("RevisionTill").Value = _R["RevisionTill"];
					archCom.Parameter("EntryID").Value = _R["EntryId"];					
					archCom.ExecuteNonQuery();
				}
				
				DataTable test=deletedCP2.GetChanges(DataRowState.Deleted);
				if(test!= null)
				{
					// Each kind of change gets its own adapter commands, built from a select that
					// names only the columns that kind of change needs.
					conn.SetAdapterCommandsFromCommand(this.adapter,sqlForDelete);
					adapter.Update(deletedCP2.GetChanges(DataRowState.Deleted));
					flag=true;
				}

				if(deletedCP2.GetChanges(DataRowState.Added)!= null)					
				{
					conn.SetAdapterCommandsFromCommand(this.adapter,sqlBildUpdate);
					adapter.Update(deletedCP2.GetChanges(DataRowState.Added));
					flag=true;
				}

				if(deletedCP2.GetChanges(DataRowState.Modified)!=null)
				{
					conn.SetAdapterCommandsFromCommand(this.adapter,sqlUpdNotRev);
					adapter.Update(deletedCP2.GetChanges(DataRowState.Modified));
					flag=true;
				}

				// if something was changed we should update item
                if (flag)
                {
                    // The parent item's DateModified is moved only when at least one property row
                    // was written, which is what the client poll compares against.
                    updItem.ExecuteNonQuery(DateTime.Now, r["ItemID"]);
                }
            }
			updItem.Dispose();
			
			return permissiondenied;
		}
		
        /// <summary>
        /// Forming tables for deleted,old,updated and inserted records of Customproperties
        /// </summary>
        /// <param name="table">Customproperties with all changes</param>
        /// <param name="table1">Table for old records</param>
        /// <param name="AllowRevision">Does class allow revisions</param>
        /// <param name="Revision">Current revision</param>
        /// <returns></returns>
        private DataTable Remaking(DataTable table, DataTable table1, bool AllowRevision, int Revision)
		{
			DataTable CPtable = new DataTable(TableName);
			CPtable.Columns.Add("ID", typeof(int));
			CPtable.Columns.Add("EntryID", typeof(int));
			CPtable.Columns.Add("Revision", typeof(int));
            int count = 0;
			
			if(table.GetChanges(DataRowState.Added)!=null)
				count +=  table.GetChanges(DataRowState.Added).Rows.Count;

			// With revisions, every deleted or modified row is first re-added unchanged and then
			// marked deleted, so the old row leaves the live table; modified and added rows come
			// back as new rows starting at the current revision.
			if (AllowRevision)
			{
				DataTable temp = table.Copy();//table with customproperties for modifing to archive 
				table.Clear();
				table.AcceptChanges();
				if(temp.GetChanges(DataRowState.Modified)!=null)
				count +=  temp.GetChanges(DataRowState.Modified).Rows.Count;

				DataTable changes = temp.GetChanges(DataRowState.Deleted);
				if(changes != null)
				{
					// RejectChanges brings back the original values of deleted or modified rows,
					// which are the values that go to the archive.
					changes.RejectChanges();
					foreach(DataRow row in changes.Rows)
					{
						table.Rows.Add(row.ItemArray);
					}
				}
				table.AcceptChanges();

				changes = temp.GetChanges(DataRowState.Modified);
				if(changes != null)
				{
					changes.RejectChanges();
					foreach(DataRow row in changes.Rows)
					{
						table.Rows.Add(row.ItemArray);
					}
				}
				table.AcceptChanges();

				foreach(DataRow row in table.Rows)
				{
					// The archived copy ends one revision before the current one; RevisionTill 0
					// marks a live row.
					row["RevisionTill"]=Revision -1;
					table1.Rows.Add(row.ItemArray);
					row.Delete();
				}

				if(temp.GetChanges(DataRowState.Modified) != null)
				{
                    foreach(DataRow r in temp.GetChanges(DataRowState.Modified).Rows)
					{
						DataRow row = CPtable.NewRow();
						row["ID"]=(int)r["EntryID"];
                    
						// The trigger runs before the row is copied, so any values it sets end up
						// in the new live row.
						trigger.BeforeInsert(r);
                    
						row["EntryID"]=(int)r["EntryID"];
						row["Revision"]=Revision;
						r["RevisionFrom"]=Revision;
						r["RevisionTill"]=0;
						table.Rows.Add(r.ItemArray);

						CPtable.Rows.Add(row);
					}
				}
				if(temp.GetChanges(DataRowState.Added) != null)
				{
                    foreach(DataRow r in temp.GetChanges(DataRowState.Added).Rows)
					{
						DataRow row = CPtable.NewRow();
						row["ID"]=(int)r["EntryID"];
                    
						trigger.BeforeInsert(r);
						
						row["EntryID"]=(int)r["EntryID"];
						row["Revision"]=Revision;
						r["RevisionFrom"]=Revision;
						r["RevisionTill"]=0;
						table.Rows.Add(r.ItemArray);

						CPtable.Rows.Add(row);
					}
				}
			} 
			else  // no revision
			{
				// Without revisions, rows are changed in place and always keep the range 1 to 0,
				// so no history is kept.
				if(table.GetChanges(DataRowState.Added)!=null)
                {
					
					DataRow[] testAdded = table.Select("","EntryID",DataViewRowState.Added); 
					foreach(DataRow r in testAdded)
                    {
                        DataRow row=CPtable.NewRow();
                        row["ID"]=(int)r["EntryID"];
                    
						trigger.BeforeInsert(r);
                        r["RevisionFrom"]=1;
						r["RevisionTill"]=0;
                        
                        row["EntryID"]=(int)r["EntryID"];
                        row["Revision"]=Revision;
                        CPtable.Rows.Add(row);
					}
                }
				DataRow[] test = table.Select("","EntryID",DataViewRowState.ModifiedCurrent);
				for(int i=0;i<test.Length;i++)
				{
					test[i]["RevisionFrom"]=1;
					test[i]["RevisionTill"]=0;
				}
			}
			// Returns null when no rows were added or changed.
			if(CPtable.Rows.Count == 0)
				return null;

			return CPtable;
		}
		/// <summary>
		/// Synchronize data in Microsoft SQl server with data from SDataSynchronization.
		/// </summary>
		/// <param name="dscp">DataSet for custom properites</param>
		/// <param name="db">Connection to Sql-Server database</param>
		/// <returns></returns>
		public int UpdateCustomProperties(DataSet dscp, DBConnection db)
		{

			// Only added rows are inserted; the method returns 0 both when it writes rows and when
			// it has nothing to write.
			DataSet temp = dscp.GetChanges(DataRowState.Added);
			if (temp == null || !temp.Tables.Contains(TableName))
                return 0;

			
			DBCommand ins = db.CreateDBCommand(sqlInsertCP );
			adapter.InsertCommand = ins.Command;
			//Get New ID
			int[] temp_ids = db.GetNewID(TableName, temp.Tables[TableName], "EntryID", 
				temp.Tables[TableName].Rows.Count);
			int index = 0;
			foreach (DataRow r in temp.Tables[TableName].Rows)
			{
				r["EntryID"] = temp_ids[index++];
				// DateCreated is the client clock at save time, which is what the date-based
				// FillUpdated compares against.
				r["DateCreated"] = DateTime.Now;
			}

			//Fill InserCommand Parameter
			ins.AddParameter("EntryID", DbType.Int32, 4, "EntryID");
			ins.AddParameter("ItemID", DbType.Int32, 4, "ItemID");
			ins.AddParameter("RevisionFrom", DbType.Int32, 4, "RevisionFrom");
			ins.AddParameter("RevisionTill", DbType.Int32, 4, "RevisionTill");
			ins.AddParameter("Name", DbType.String, 50, "Name");
			ins.AddParameter("CPValue", DbType.String, 50, "CPValue");
			ins.AddParameter("DateCreated", DbType.DateTime, 8, "DateCreated");
			ins.Transaction = db.Transaction;
			adapter.Update(temp.Tables[TableName]);
			return 0;
		}
		
	
		#endregion
        #region private methods

        /// <summary>
        /// This method checks if the passed table contains all the columns
        /// defined for the custom properties class.
        /// If the table does not contain a column then the method adds the
        /// column to the table.
        /// </summary>
        /// <param name="table">Custom properties table to be checked.</param>
        /// <returns>Table containing all the needed columns in the passed table.</returns>
        private DataTable MakeFullTable(DataTable table)
        {
            ClassInfo cpClassInfo = ClassFactory.CustomPropertiesClassInfo;
            FieldCollection fields;
            fields = cpClassInfo.ClassFields;
            foreach(FieldInfo fi in fields)
            {
                if(!table.Columns.Contains(fi.FieldName))
                {
                    // Adds the column with the type of the field's values.
                    table.Columns.Add(fi.FieldName, fi.GetDataType());
                }
            }
            
            return table;
        }
		
		/// <summary>
		/// Performs union of two Identifier structures.
		/// </summary>
		/// <returns>Identifiers structure</returns>
		private Identifiers IdentUnion(Identifiers firstIdent, Identifiers secondIdent)
		{
			Identifiers union = new Identifiers();
			// Missing ID arrays count as empty, so the union just joins both lists, first list
			// first.
			if(firstIdent.IDs==null) firstIdent.IDs=new IDPair[0];
			if(secondIdent.IDs==null) secondIdent.IDs=new IDPair[0];
			IDPair[] all = new IDPair[firstIdent.IDs.Length+secondIdent.IDs.Length] ;
			union.IDs = all;
			union.TableName = (string)firstIdent.TableName;
			for(int i=0;i<firstIdent.IDs.Length;i++)
				all[i]=firstIdent.IDs[i];
			for(int i = firstIdent.IDs.Length; i< all.Length;i++)
				all[i]=secondIdent.IDs[i - firstIdent.IDs.Length];
			
			return union;
		}

        /// <summary>
        /// Looking for high and low revision numbers.
        /// </summary>
        /// <param name="delRevision">The deleted revision.</param>
        /// <param name="idItem">ID of Item for which revision numbers are getting.</param>
        /// <returns>Revision number array.
        /// Element 0 - Low revision number; 
        /// Element 1 - Deleted revision; 
        /// Element 2 - High revision number.</returns>
		private int[] GetLowHighRev(int delRevision, int idItem)
		{
			int[] RevNumber = new int[3];
			DataTable VarTab = new DataTable();

            DBCommand SelCom = conn.CreateDBCommand(this.sqlActRevision);   
			SelCom.AddParameter("idItem1", idItem);
			SelCom.AddParameter("idItem2", idItem);
			SelCom.AddParameter("idItem3", idItem);
			this.adapter.SelectCommand = SelCom.Command;
			this.adapter.SelectCommand.Transaction = SelCom.Command.Transaction;

			DataAdapterHelper.FillDataTable(VarTab, adapter, conn);

			foreach(DataRow dr in VarTab.Rows)
			{
				// Rows arrive in ascending order, so the low value ends as the largest revision
				// below the deleted one and the high value as the first above it. For 2, 4, 7, 9
				// and deleting 7: low 4, high 9. Zero means none was found.
				if((int)dr[0]<delRevision)
					RevNumber[0] = (int)dr[0];
				else if((int)dr[0]==delRevision)
					RevNumber[1] = (int)dr[0];
				else if(RevNumber[2] == 0)
					RevNumber[2] = (int)dr[0];
			}
			return RevNumber;
		}
        #endregion

    }
}
