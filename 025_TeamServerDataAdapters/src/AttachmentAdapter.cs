/*
 * Moves item attachments between the database and ADO.NET DataSets: it reads rows from
 * tsAttachments joined with tsBodies, with or without the body column, and writes a DataSet's
 * attachment rows back. Attach adds a relation from the parent item table to the attachment table,
 * and UpdateAttachments uses that relation to copy each item's Revision onto its attachments. On
 * write, each row is first re-classified as added or modified by checking whether its EntryID is
 * already stored, new rows get IDs from a separate connection, and body reference counts are
 * adjusted through the FileTriggers obtained from the connection. All queries run on the
 * Connection property, which is created lazily unless a constructor or the setter supplies one.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Collections;

using TeamServer.Classes;
using TeamServer.Data;
using TeamServer.Classes.Factory;

namespace TeamServer.DataAdapters
{
	/// <summary>
	/// Reads and updates the attachments of items.
	/// </summary>
	public class AttachmentAdapter : IDisposable
	{
        #region Constants

        /// <summary>
        /// Name of the attachment table, used both in SQL text and as the DataSet table name the
        /// public methods look for.
        /// </summary>
        private const string      tableName          = "tsAttachments";

        /// <summary>
        /// Item table joined in GetChildrenAttachmentCount to find the children of a folder.
        /// </summary>
        private const string      dsItem             = "tsItems";
        private const string      tblBody            = "tsBodies";
        private const string      tblAttachment      = "tsAttachments";
        /// <summary>
        /// Name of the DataRelation that Attach creates; UpdateAttachments looks it up to reach the
        /// parent item row of each attachment.
        /// </summary>
        private const string		relAttachment		= "tsAttachments";

        /// <summary>
        /// Class ID passed with the table name to Connection.GetTrigger to obtain the FileTriggers
        /// that track body references.
        /// </summary>
        private const int         attachmentClassID  = 4;

        #endregion

        #region commands

        private DBCommand cmdInsertBody      = null;
        private DBCommand cmdSelectAttachments	= null;
		private DBCommand cmdSelectAttachmentsRev = null;
        private DBCommand cmdIncreaseReference = null;
        private DBCommand cmdDecreaseReference = null;
        private DBCommand cmdDeleteBody	    = null;
        private DBCommand cmdLoadBody	    = null;
        private DBCommand cmdUpdateAttachment	= null;
        private DBCommand cmdDeleteAttachment = null;

        #endregion

        #region private properties

        /// <summary>
        /// Builds a new update command on every get and overwrites cmdUpdateAttachment; each
        /// parameter is bound to the source column of the same name so an adapter can fill it from
        /// a row. The order Revision, Encoding, BodyID, CustomInfo, EntryID, ItemID matches both
        /// the ? placeholders and the name list given to GetNormalizedCommandText, and all three
        /// must change together.
        /// </summary>
        private DBCommand CmdUpdateAttachment
        {
            get
            {
                string sql;
                
                sql = "UPDATE " + AttachmentAdapter.tableName +
                    " SET Revision = ?, Encoding = ? , BodyID = ?, CustomInfo = ? WHERE EntryID = ? AND ItemID = ?";
              
                cmdUpdateAttachment  = Connection.CreateDBCommand( Connection.GetNormalizedCommandText( sql, "@Revision,@Encoding,@BodyID," +
                                                         "@CustomInfo,@EntryID,@ItemID"  ) ); 

                cmdUpdateAttachment.AddParameter( "@Revision", DbType.Int32, 4, "Revision" );
                cmdUpdateAttachment.AddParameter( "@Encoding",   DbType.String, 128, "Encoding" );
                cmdUpdateAttachment.AddParameter( "@BodyID",    DbType.Int32, 4, "BodyID" );
                cmdUpdateAttachment.AddParameter( "@CustomInfo",    DbType.String, 255, "CustomInfo" );   
                cmdUpdateAttachment.AddParameter( "@EntryID", DbType.Int32, 4, "EntryID" );
                cmdUpdateAttachment.AddParameter( "@ItemID", DbType.Int32, 4, "ItemID" );
                
                return cmdUpdateAttachment;
            }
        }

        /// <summary>
        /// Builds a fresh delete command on every get, keyed on both EntryID and ItemID, with
        /// parameters bound to the row columns of those names in placeholder order.
        /// </summary>
        private DBCommand CmdDeleteAttachment
        {
            get
            {
                string sql;

                sql = "DELETE FROM " + AttachmentAdapter.tableName + " WHERE EntryID = ? AND ItemID = ?";
                cmdDeleteAttachment  = Connection.CreateDBCommand( Connection.GetNormalizedCommandText( sql, "@EntryID,@ItemID") ); 

                cmdDeleteAttachment.AddParameter( "@EntryID", DbType.Int32, 4, "EntryID" );
                cmdDeleteAttachment.AddParameter( "@ItemID", DbType.Int32 ,4, "ItemID" );

                return cmdDeleteAttachment;
            }
        }

        #endregion

        #region Private methods		

        private void FreeCommands()
        {
        }
                  
        #endregion                                
        
        #region Properties

        /// <summary>
        /// Database connection for the internal use.
        /// </summary>
        public DBConnection Connection
        {
            // Takes DBConnection.GetConnection() the first time it is read with no connection set;
            // later reads reuse that instance until the setter replaces it.
            get
            {
                if (conn == null)
                {
                    conn = DBConnection.GetConnection();
                }
                return conn;
            }
            set
            {
                conn = value;
            }
        }

        /// <summary>
        /// Gets the database adapter helper instance.
        /// </summary>
        protected DbDataAdapterHelper DataAdapterHelper
        {
            get
            {
                // Created on first use and then shared by every query of this adapter.
                if (dataAdapterHelper == null)
                {
                    dataAdapterHelper = new DbDataAdapterHelper();
                }
                return dataAdapterHelper;
            }
        }
		
        #endregion

		#region Fields

		private DBConnection conn;

		private DbDataAdapterHelper dataAdapterHelper;

		/// <summary>
		/// Name of the DataSet table holding the items; Attach links its ItemID column to the
		/// attachment table's ItemID.
		/// </summary>
		private string parentTable = "";

		#endregion
		
		#region SQL

		/// <summary>
		/// Both SELECTs end with AND, so a filter such as one of the Where fragments below must be
		/// appended. This one joins each attachment to its body row for the body's EntryID and
		/// ItemSize but leaves the Body column out.
		/// </summary>
		private string sqlAttachmentWithoutBody = "SELECT tsAttachments.EntryID, tsBodies.EntryID AS BodyID , tsBodies.ItemSize AS AttachmentSize, ItemID, Revision, Encoding " + 
													", FileName, CustomInfo FROM tsAttachments, tsBodies " + 
													" WHERE tsAttachments.BodyID = tsBodies.EntryID AND ";
		/// <summary>
		/// Same join, but it also returns the Body column itself, so results can be large.
		/// </summary>
		private string sqlAttachmentWithBody    = " SELECT tsAttachments.EntryID, ItemID, Revision, Encoding " + 
													", Body,  ItemSize AS AttachmentSize, CustomInfo FROM tsAttachments, tsBodies WHERE tsAttachments.BodyID = tsBodies.EntryID AND ";

		private string WhereEntry				= "  tsAttachments.EntryID = ?";
		private string WhereItem				= "  ItemID = ?";
		/// <summary>
		/// The {0} is filled with the parameter list produced by DBCommand.In2Parameters.
		/// </summary>
		private string WhereItems				= "  ItemID IN ({0}) ";
		#endregion

		#region Constructor

		/// <summary>
		/// Leaves conn unset, so the first use of Connection takes one from
		/// DBConnection.GetConnection().
		/// </summary>
		public AttachmentAdapter(string parentTable)
		{
			this.parentTable = parentTable;
		}

		/// <summary>
		/// Uses the given connection for every query; a null conn makes Connection fall back to
		/// GetConnection as with the other constructor.
		/// </summary>
		public AttachmentAdapter(DBConnection conn, string parentTable)
		{
			this.conn = conn;
			this.parentTable = parentTable;
		}
		#endregion

		#region Public methods

        /// <summary>
        /// Attach a dataSet containing Attachments.
        /// </summary>
        /// <param name="ds">Dataser containing attachments</param>
        public void Attach (DataSet ds)
        {
            DataTable table;
            // Only fetches when the DataSet has no attachment table yet; an existing table is left
            // as it is.
            if (!ds.Tables.Contains(tableName))
            {
                //Get all Attachments documents and merge to the DataSet
                table = GetAttachments(0, true, ds.Tables[tableName]);
                // The fetched table is merged into ds, which copies its rows, and is then cleared
                // and disposed.
                if (table != null)
                {
                    ds.Merge(table);

                    table.Clear();
                    table.Dispose();
                    table = null;
                }
            }

            //Add the relations
            table = ds.Tables[tableName];
            // The relation is added at most once, under the same name as relAttachment, and only
            // when both tables are present. This Add overload also creates a unique constraint on
            // the parent ItemID and a foreign key on the child, so duplicate parent ItemIDs or
            // orphan attachment rows make it throw.
            if (table != null && !ds.Relations.Contains(tableName) && ds.Tables.Contains(parentTable))
            {
                DataColumn parent = ds.Tables[parentTable].Columns["ItemID"];
                DataColumn child  = table.Columns["ItemID"];
                ds.Relations.Add(tableName, parent, child);
            }

            table = null;
        }
		
        /// <summary>
        /// Builds the ID mapping returned by UpdateAttachments: ID holds the EntryID a row arrived
        /// with, and EntryID holds the one it was stored under.
        /// </summary>
        private DataTable UpdatedTable(string tableName)
        {
            DataTable updatedTable = new DataTable(tableName);
            updatedTable.Columns.Add("ID", typeof(int));
            updatedTable.Columns.Add("EntryID", typeof(int));
            return updatedTable;
        }

		/// <summary>
		/// Updates the Attachments defined in the DataSets tsAttachments table.
		/// </summary>
        public DataTable UpdateAttachments(DataSet ds)
        {
            DBConnection conn = Connection;
            DataTable resultTable;

            DBCommand cmdCount = null;
            try 
            {
                // With no attachment table in ds an empty mapping table comes back, whereas a run
                // that inserts nothing returns null at the end.
                resultTable = UpdatedTable("tsAttachments");
                //Check if the table exists
                if (!ds.Tables.Contains(tableName))
                    return resultTable;

                DataTable attachmentTable = ds.Tables[tableName];

                // BodyID and DateModified are added when missing because the adapter's SELECT and
                // the body reference step both read them.
                if (!attachmentTable.Columns.Contains("BodyID"))
                {
                    attachmentTable.Columns.Add("BodyID", Type.GetType("System.Int32"));
                }

                if (!attachmentTable.Columns.Contains("DateModified"))
                {
                    attachmentTable.Columns.Add("DateModified",Type.GetType("System.DateTime"));
                }   

                DbDataAdapter adapter = conn.CreateDataAdapter();

                try
                {
                    // One count query is prepared once and re-parameterised for each row.
                    cmdCount = conn.CreateDBCommand(conn.GetNormalizedCommandText(
                        string.Format("SELECT Count(*) FROM {0} WHERE EntryID = ? ", tableName), "@EntryID"));

                    foreach (DataRow dr in attachmentTable.Rows)
                    {
                        try
                        {
                            // Deleted rows are skipped so AcceptChanges cannot remove them; they
                            // are sent as deletes in the last pass.
                            if ( dr.RowState == DataRowState.Deleted || dr.RowState == DataRowState.Detached )
                                continue;

                            cmdCount.Parameters.Clear();
                            cmdCount.AddParameter("@EntryID", Convert.ToInt32(dr["EntryID"]));
                            int count = Convert.ToInt32(cmdCount.ExecuteScalar());
                            // The caller's row state is replaced by what the database holds:
                            // AcceptChanges makes the row Unchanged, which SetModified and
                            // SetAdded require. A row that arrived as Added with EntryID 17
                            // already stored gets count 1 and is sent as an update, and a Modified
                            // row whose EntryID is not stored is inserted. If the lookup throws,
                            // the row keeps its previous state.
                            dr.AcceptChanges();
                            if (count > 0)
                            {
                                dr.SetModified();
                            }
                            else
                            {
                                dr.SetAdded();
                            }
                        }
                        catch
                        {
                            
                        }
                    }

                    DataTable changedAttachment;

                    //Handle added attachments
                    changedAttachment = attachmentTable.GetChanges(DataRowState.Added);
                    // GetChanges returns a copy holding only the added rows, or null when there
                    // are none. The block edits and saves that copy, so the caller's rows keep
                    // their original EntryIDs, and resultTable is how the new IDs reach the
                    // caller.
                    if (changedAttachment != null)
                    {
                        int[] newIDs = null;
                        // IDs are reserved on a separate connection, one per added row, although
                        // rows whose EntryID already comes from the server do not consume one.
                        using(DBConnection tmpConn = DBConnection.CreateConnection())
                        {             
                            newIDs = tmpConn.GetNewID(tableName, changedAttachment, "EntryID", changedAttachment.Rows.Count);
                        }                       
                       
                        int newID = 0;
                        foreach (DataRow dr in changedAttachment.Rows)
                        {
                            // Rows.Find needs a primary key on the attachment table, and the
                            // relation created by Attach is needed to reach the parent item row
                            // whose Revision is copied below.
                            DataRow attachment = attachmentTable.Rows.Find(dr["EntryID"]).GetParentRow(ds.Relations[relAttachment]);
                            
                            DataRow resultRow = resultTable.NewRow();
                            
                            resultRow["ID"] = (int) dr["EntryID"];

                            // Only IDs that IsFromServer rejects are replaced, taking newIDs in
                            // order. With newIDs {120, 121}, a first non-server row with EntryID 5
                            // becomes 120 and yields the result row (5, 120), while a
                            // server-issued ID is kept and maps to itself.
                            if (!DBConnection.IsFromServer(dr["EntryID"]))
                                dr["EntryID"] = newIDs[newID++];
                                                   
                            // Runs after the ID is final, because it deletes any stored row with
                            // that EntryID and raises the reference count of the row's body.
                            OnInsertAttachment(dr);

                            dr["Revision"] = attachment["Revision"];
                            dr["DateModified"] = System.DateTime.Now;

                            resultRow["EntryID"] = dr["EntryID"];
                            resultTable.Rows.Add(resultRow);
                        }

                        conn.SetAdapterCommandsFromCommand(adapter, "SELECT EntryID, ItemID, Revision, Encoding, BodyID, DateModified, CustomInfo FROM tsAttachments");
                        DataAdapterHelper.UpdateDataTable(changedAttachment, adapter, conn);
                                               
                        changedAttachment.Clear();
                        changedAttachment.Dispose();
                        changedAttachment = null;
                    }

                    // Update only the attachments that are definetly changed.
                    changedAttachment = attachmentTable.GetChanges(DataRowState.Modified);
                    // Rows that the count check found already stored are saved one at a time,
                    // because each may move its body reference.
                    if (changedAttachment != null)
                    {
                        foreach (DataRow dr in changedAttachment.Rows)
                        {
                            try 
                            {
                                DataRow attachment = attachmentTable.Rows.Find(dr["EntryID"]).GetParentRow(ds.Relations[relAttachment]);
                                // The stored BodyID must be read before UpdateRows writes the new
                                // one; read afterwards, both sides of the comparison below would
                                // hold the new value.
                                int bodyID = LoadBodyID((int)dr["EntryID"]);

                                dr["Revision"] = attachment["Revision"];
                                dr["DateModified"] = DateTime.Now;

                                conn.SetAdapterCommandsFromCommand( adapter, "SELECT EntryID, ItemID, Revision, Encoding, " +
														                "BodyID, DateModified, CustomInfo" +
                                                                        " FROM tsAttachments");
								UpdateRows( adapter,new DataRow [1] {dr} );

                                // Update the reference count on the body
                                FileTriggers trigger =  (FileTriggers)conn.GetTrigger(attachmentClassID, tableName);
                                // If the body changed, the new body gains a reference and the
                                // previous one goes to DeleteBody.
                                if (Convert.ToInt32(dr["BodyID"]) != bodyID)
                                {
                                    // With stored BodyID 8 and row BodyID 9, body 9 is incremented
                                    // and body 8 is handed to DeleteBody; equal IDs leave both
                                    // counts untouched.
                                    trigger.IncreaseBodyReference(Convert.ToInt32(dr["BodyID"]));
                                    trigger.DeleteBody(bodyID);
                                }
                            }
                            catch
                            {
                                throw;
                            }
                        }
                    }

                    // Deleted rows were left alone by the re-classification loop, so this pass
                    // uses the deletions as the caller made them.
                    changedAttachment = attachmentTable.GetChanges(DataRowState.Deleted);
                    if (changedAttachment != null)
                    {
                        // Body will be handled by OnDeleteAttachment
                        conn.SetAdapterCommandsFromCommand( adapter, "SELECT EntryID, ItemID, Revision, Encoding, " +
														        "BodyID, DateModified, CustomInfo" +
														        " FROM tsAttachments");
                        DataAdapterHelper.UpdateDataTable(changedAttachment, adapter, Connection);
                            
                        changedAttachment.Clear();
                        changedAttachment.Dispose();
                        changedAttachment = null;
                    }

                }
                catch (Exception ex)
                {
                    FreeCommands();

                    // The BodyID column is removed from the caller's table on failure, whether or
                    // not it was added above, before the exception propagates.
                    attachmentTable.Columns.Remove("BodyID");
                    throw ex;
                }

                FreeCommands();

                // Null means no rows were inserted, even if updates or deletes were made.
                return (resultTable.Rows.Count > 0) ? resultTable : null;
            }
	        finally
	        {		
                // Runs on every exit path, including the early return when ds has no attachment
                // table.
                if (cmdCount != null)
                {
                    cmdCount.Dispose();
                    cmdCount = null;
                }
	        }
        }

        /// <summary>
        /// Passes the given rows to DataAdapterHelper.UpdateDataRows with the current Connection,
        /// so a single modified row can be saved on its own.
        /// </summary>
        private void UpdateRows(DbDataAdapter adapter, DataRow [] rows)
        {
            DataAdapterHelper.UpdateDataRows(rows, adapter, Connection);
        }

		/// <summary>
		/// Adds the attachments (documents) for the <B>ItemID</B> to a <see cref="System.Data.DataSet"/>.
		/// </summary>
		/// <param name="includeBody">If <see langword="true"/> the body is also attached. 
		/// <see langword="true"/> generates considerable network load.
        /// </param>
        [Obsolete("", true)]
		public DataTable GetAttachments(int itemID, bool includeBody)
		{
			// Item 0 yields null without a query. The Obsolete attribute has its error flag set,
			// so any call to this overload fails to compile.
			if (itemID == 0)
			{
				return null;
			}

            String sql;
            String sqlWhere = "tsAttachments.ItemID = ?";
            
            if (includeBody) 
                sql = sqlAttachmentWithBody + sqlWhere;
            else 
                sql = sqlAttachmentWithoutBody + sqlWhere;

            // The name list follows the ? placeholders in order, here only @ItemID.
            sql = Connection.GetNormalizedCommandText(sql,"@ItemID"); 
            DBCommand selectCommand    = Connection.CreateDBCommand(sql);
			selectCommand.AddParameter("@ItemID", itemID);

            // Retrieving the data
            DataTable attachmentTable = new DataTable(ClassFactory.AttachmentClassInfo.TableName);           
            DataAdapterHelper.FillDataTable(attachmentTable, selectCommand, Connection);
            selectCommand.Dispose();
            selectCommand = null;
                        
            return attachmentTable;
		}

        public DataTable GetAttachments(int itemID, bool includeBody, DataTable table)
        {
            if (itemID == 0)
            {
                return null;
            }

            String sql;
            String sqlWhere = "tsAttachments.ItemID = ?";
            
            if (includeBody) 
                sql = sqlAttachmentWithBody + sqlWhere;
            else 
                sql = sqlAttachmentWithoutBody + sqlWhere;

            sql = Connection.GetNormalizedCommandText(sql,"@ItemID"); 
            DBCommand selectCommand    = Connection.CreateDBCommand(sql);
            selectCommand.AddParameter("@ItemID", itemID);

            // Retrieving the data
            DataTable attachmentTable = table.Clone();
            DataAdapterHelper.FillDataTable(attachmentTable, selectCommand, Connection);
            selectCommand.Dispose();
            selectCommand = null;
                        
            return attachmentTable;
        }

        [Obsolete("", true)]
		public DataTable GetAttachments(int[] itemIDs, bool includeBody)
		{
			// In2Parameters supplies the list that fills {0} of WhereItems, and AddInParameters
			// binds the values; both use the same array and @ID prefix so the names line up.
			DBCommand cmd = Connection.CreateDBCommand("");
			
            if (includeBody)
            {
				cmd.CommandText = sqlAttachmentWithBody + 
							String.Format(WhereItems,DBCommand.In2Parameters( ref itemIDs, "@ID" ) );
            }
			else
            {
				cmd.CommandText = sqlAttachmentWithoutBody + 
							String.Format(WhereItems,DBCommand.In2Parameters( ref itemIDs, "@ID" ) );
				
			}
			cmd.AddInParameters( ref itemIDs, "@ID" );
		
			// Fills the table returned by ClassFactory.AttachmentClassInfo.DataTable.
			DataTable table = ClassFactory.AttachmentClassInfo.DataTable;
            DataAdapterHelper.FillDataTable(table, cmd, Connection);
            return table;
		}

        public DataTable GetAttachments(int[] itemIDs, bool includeBody, DataTable table)
        {
            DBCommand cmd = Connection.CreateDBCommand("");
			
            if (includeBody)
            {
				cmd.CommandText = sqlAttachmentWithBody + 
							String.Format(WhereItems,DBCommand.In2Parameters( ref itemIDs, "@ID" ) );
            }
            else
            {
				cmd.CommandText = sqlAttachmentWithoutBody + 
							String.Format(WhereItems,DBCommand.In2Parameters( ref itemIDs, "@ID" ) );
				
			}
			cmd.AddInParameters( ref itemIDs, "@ID" );
		
			// The rows go into an empty clone of the caller's table, which itself stays unchanged.
			DataTable table2 = table.Clone();
			
            DataAdapterHelper.FillDataTable(table2, cmd, Connection);
            return table2;
        }

		/// <summary>
		/// Fills the Body of an att in the DataSet ds
		/// </summary>
		/// <param name="AttachmentID">EntryID of Attachment</param>
		/// <param name="ItemID">Item the attachment belongs to</param>
		/// <param name="ds">Dataset with Attachment</param>
		/// <returns></returns>
		public int FillAttachmentBody(int AttachmentID, int ItemID, DataSet ds)
		{
			// Builds a new command on each call and stores it in cmdSelectAttachments. It selects
			// one attachment with its body by both EntryID and ItemID, so an attachment ID paired
			// with the wrong item matches nothing.
			cmdSelectAttachments	= Connection.CreateDBCommand( Connection.GetNormalizedCommandText (sqlAttachmentWithBody + WhereEntry + " AND " + WhereItem,"@EntryID,@ItemID"));
			cmdSelectAttachments.AddParameter( "@EntryID", DbType.Int32, 4, AttachmentID );
			cmdSelectAttachments.AddParameter( "@ItemID", DbType.Int32, 4, ItemID );
			
			DBCommand 		cmdAttachments		= cmdSelectAttachments;
			DbDataAdapter	adapterAttachments	= Connection.CreateDataAdapter();
			// Only the select command is set, so the adapter just reads; the rows go into ds
			// through DataAdapterHelper.FillDataSet, whose return value is passed back.
			adapterAttachments.SelectCommand	= cmdAttachments.Command;

			return DataAdapterHelper.FillDataSet(ds, adapterAttachments, Connection );
		}

		/// <summary>
		/// Fills the Body of each att in the DataSet ds
		/// </summary>
		/// <param name="ds">Dataset with Attachments</param>
		/// <returns></returns>
		public int FillAttachmentBodies(DataSet ds)
		{
			// A DataSet without the attachment table yields 0.
			if (!ds.Tables.Contains(tableName))
				return 0;

			int fillCount;
			int attachmentID;

			DataTable table = ds.Tables[tableName];
			
			fillCount = 0;
			// Makes one query per attachment row and returns the sum of the FillAttachmentBody
			// results. EntryID and ItemID are cast to int, so both columns must hold Int32 values.
			foreach (DataRow dr in table.Rows)
			{
				attachmentID = (int) dr["EntryID"];
				fillCount    += FillAttachmentBody(attachmentID, (int) dr["ItemID"], ds);
			}
			return fillCount;
		}

		/// <summary>
		/// Get the BodyID of the attchment specified by 'attachmentID'
		/// </summary>
		/// <param name="attachmentID"></param>
		/// <returns></returns>
		private int LoadBodyID(int attachmentID)
		{
			// The command is built once per adapter. On reuse, its connection and transaction are
			// rebound to what Connection holds now, so the read joins any transaction currently
			// open there.
			if (cmdLoadBody == null)
			{
				string sql = "SELECT BodyID FROM tsAttachments WHERE EntryID = ?";
				cmdLoadBody = Connection.CreateDBCommand(Connection.GetNormalizedCommandText(sql,"@EntryID"));				
                cmdLoadBody.AddParameter("@EntryID", DbType.Int32, 0);				
			}
			else
			{
				cmdLoadBody.Connection	= Connection.Connection;
				cmdLoadBody.Transaction	= Connection.Transaction;
			}
			cmdLoadBody.Parameter(0).Value = attachmentID;
			// With no matching attachment ExecuteScalar returns null, which Convert.ToInt32 turns
			// into 0.
			return Convert.ToInt32(cmdLoadBody.ExecuteScalar());
		}

		#region Trigger Method

		/// <summary>
		/// Called for each inserted row once its final EntryID is set. It deletes any stored
		/// attachment with that EntryID so the following insert does not collide, then raises that
		/// body's reference count through FileTriggers when the row has a body.
		/// </summary>
		private void OnInsertAttachment(DataRow attachment)
		{
			DBCommand cmdDeleteOld = Connection.CreateDBCommand(
				Connection.GetNormalizedCommandText(
				String.Format("DELETE FROM {0} WHERE EntryID = ?", tableName),"@EntryID") );

			cmdDeleteOld.AddParameter("@EntryID", (int) attachment["EntryID"]);
			try
			{
				cmdDeleteOld.ExecuteNonQuery();
			}
			catch
			{
				// In case someone is trying to upload a 'new' and the same attachment againg ... 
				// Ignore this message
			}

			// Rows with a null BodyID add no body reference.
			if (!attachment.IsNull("BodyID"))
			{
				FileTriggers  trigger = (FileTriggers)Connection.GetTrigger(attachmentClassID, tableName);
				trigger.IncreaseBodyReference((int) attachment["BodyID"]);
			}
		}

		/// <summary>
		/// Raises the reference count of one body through the same FileTriggers lookup that
		/// UpdateAttachments uses.
		/// </summary>
		private void IncreaseBodyReference (int bodyID)
		{
			FileTriggers trigger = (FileTriggers)Connection.GetTrigger(attachmentClassID, AttachmentAdapter.tableName);
            trigger.IncreaseBodyReference(bodyID);
		}
		#endregion

        /// <summary>
        /// Counts the stored attachments of one item, giving 0 when it has none; the command is
        /// disposed whether the query succeeds or throws.
        /// </summary>
        public int GetAttachmentCount(int itemID)
        {
            DBCommand cmdSelectCount = null;
            try
            {
                cmdSelectCount = Connection.CreateDBCommand(
                    Connection.GetNormalizedCommandText("SELECT COUNT(*) AS AttachmentCount FROM " + AttachmentAdapter.tableName + " WHERE ItemID = ?","@ItemID"));

                cmdSelectCount.AddParameter("@ItemID", itemID);

                int count = Convert.ToInt32(cmdSelectCount.ExecuteScalar());
                return count;
            }
            finally
            {
                if (cmdSelectCount != null)
                {
                    cmdSelectCount.Dispose();
                    cmdSelectCount = null;
                }            
            }
        }

        /// <summary>
        /// Maps each child item of folderID to its attachment count. Because of the inner join,
        /// children without attachments are missing rather than mapped to 0, so a missing key means
        /// 0. GROUP BY yields one row per ItemID, so Hashtable.Add never meets a duplicate key.
        /// </summary>
        public Hashtable GetChildrenAttachmentCount(int folderID)
        {
            DBCommand cmdSelect = Connection.CreateDBCommand(Connection.GetNormalizedCommandText(
                    string.Format(@"  SELECT I.ItemID, Count(I.ItemID) AS AttachmentCount
                    FROM {0} AS I, {1} AS A
                    WHERE I.ItemID = A.ItemID AND I.ParentID = ?
                    GROUP BY I.ItemID", dsItem, AttachmentAdapter.tableName ),"@ParentID"));

            cmdSelect.AddParameter("@ParentID", folderID);

            DataTable dt = new DataTable();
            DataAdapterHelper.FillDataTable(dt, cmdSelect, Connection);
            cmdSelect.Dispose();
            cmdSelect = null;

            Hashtable result = new Hashtable();

            foreach (DataRow dr in dt.Rows)
            {
                result.Add(Convert.ToInt32(dr["ItemID"]), Convert.ToInt32(dr["AttachmentCount"]));
            }

            dt.Clear();
            dt.Dispose();
            dt = null;

            return result;
        }
        #endregion

        #region IDisposable Members

		/// <summary>
		/// Implements the <see cref="IDisposable.Dispose()"/>
		/// </summary>
		public void Dispose()
		{
		}

		#endregion
	}
}
