using System;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Text;

using TeamServer.Logger;
using TeamServer.Data;
using TeamServer.Interfaces;

namespace TeamServer.DataAdapters
{
    /// <summary>
    /// Adapter for the dictionary builder.
    /// </summary>
    public class DictionaryBuilderAdapter : MarshalByRefObject, IDictionaryBuilderAdapter, IGenericAdapter
    {
        #region Properties

        /// <summary>
        /// This adapter always reports class ID 0.
        /// </summary>
        public int ClassID
        {
            get {return 0;}
        }

        /// <summary>
        /// Database connection for the internal use.
        /// </summary>
        public DBConnection Connection
        {
            get
            {
                // The connection is created on first use, so every member shares the one instance
                // per adapter.
                if (conn == null)
                {
                    conn = DBConnection.GetConnection();
                }
                return conn;
            }
        }

        /// <summary>
        /// Gets the database adapter helper instance.
        /// </summary>
        private DbDataAdapterHelper DataAdapterHelper
        {
            get
            {
                if (dataAdapterHelper == null)
                {
                    dataAdapterHelper = new DbDataAdapterHelper();
                }
                return dataAdapterHelper;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Takes one ID from the tsDictionaries counter on a separate short-lived connection, so
        /// the allocation does not join or wait on the caller's transaction.
        /// </summary>
        private int GetNewID()
        {
            int dicID;
            using( DBConnection tmpConn = DBConnection.CreateConnection())
            {             
                dicID = tmpConn.GetNewID(dicDicTableName, null, null, 1)[0];
            }
            return dicID;
        }

        /// <summary>
        /// Gets the ID for a specified Dictionary using the given Dictionary FN.
        /// </summary>
        /// <param name="FriendlyName">Name of the dictionary by which to search.</param>
        /// <returns>The ID for the Dictionary with the specified name.</returns>
        private int GetIDForFN(string FriendlyName)
        {
            try
            {
                DBCommand cmd = Connection.CreateDBCommand(Connection.GetNormalizedCommandText(sqlGetDicID, "@FriendlyName"));
                cmd.AddParameter("@FriendlyName", FriendlyName);
                return (int) cmd.ExecuteScalar(); 
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
	
		#endregion

        #region IDictionaryBuilderAdapter Members

		public DataSet FillForOwner()
		{
			return null;
		}

		/// <summary>
		/// Removes the Dictionary with the Dictionary ID from the dicionary Dictionary table.
		/// Drops the Dictionary table.
		/// </summary>
		public  void Remove(int dicID)
		{
			// Steps run in this order in one transaction: the reference check, then the
			// owner-checked delete of the registry row, then the table drop, then the tsNextIDs
			// cleanup. Any failure rolls back all of them.
			try
			{
				//Open the connection, start a transaction
				Connection.Open( this );
				Connection.BeginTransaction( this, IsolationLevel.ReadUncommitted );
		
				//Get the table name for the Dictionary
				string DicTable = prefix + dicID.ToString().Trim();
		
                // Check, whether refferenced count is greater than 0
                DBCommand commCount = Connection.CreateDBCommand(Connection.GetNormalizedCommandText(sqlGetRefferencedCount, "@EntryID"));
                commCount.AddParameter("@EntryID", dicID);
                    
                int refCount = Convert.ToInt32(commCount.ExecuteScalar());
                // A dictionary that other dictionaries point to through RefID cannot be removed.
                if (refCount > 0)
                {
                    throw new Exception("Cannot delete the dictionary: some other dictionaries are referenced to this one. To delete this dictionary, remove the references first.");
                }
                
                // delete the row from the dicionary table
                commCount = Connection.CreateDBCommand( Connection.GetNormalizedCommandText(sqlDelDicId,"@EntryID,@UserID"));
                //delete the row from the Dictionary dicionary table by the Dictionary ID
				commCount.AddParameter( "@EntryID", dicID);	
				// The delete matches both EntryID and OwnerID, so only the owner's row is removed.
				int userID     = Connection.CurrentUserID;
                commCount.AddParameter("@UserID", userID);

                int deletedNo  = commCount.ExecuteNonQuery();

                // Zero rows means either no such ID or another user's dictionary, and both stop
                // the removal before the table is dropped.
                if (deletedNo == 0)
                {
                    throw new Exception("This dictionary does not exist or you have no permission for this operation.");
                }

				DBCommand cmd = Connection.CreateDBCommand( "DROP TABLE " + DicTable );
				cmd.ExecuteNonQuery();

				// Removes the ID counter row registered under this table name by CreateNew.
				cmd = Connection.CreateDBCommand(Connection.GetNormalizedCommandText(sqlDelNextRec,"@FriendlyName"));
				cmd.AddParameter( "@FriendlyName", DicTable);			
				cmd.ExecuteNonQuery();

				
				//End the transaction and close the connection
				Connection.Commit( this );
				Connection.Close( this );
			}
			catch(Exception ex)
			{
				//Rollback transaction and close the connection
				Connection.Rollback(this);
				Connection.Close(this);

				throw ex;
			}
		}

		/// <summary>
		/// Runs the lookup and the removal under the same connection and transaction.
		/// </summary>
		public void Remove(string FriendlyName)
		{
			try
			{
				//Open the connection, start a transaction
				Connection.Open( this );
				Connection.BeginTransaction( this, IsolationLevel.ReadUncommitted );

				//Get the DicID for the friendly name
				int dicID = GetIDForFN(FriendlyName);
		
				// Remove(int) opens, commits and closes on the same connection for the same owner.
				Remove(dicID);
		
				//End the transaction and close the connection
				Connection.Commit( this );
				Connection.Close( this );
			}
			catch(Exception ex)
			{
				//Rollback transaction and close the connection
				Connection.Rollback(this);
				Connection.Close(this);

				throw ex;
			}
		}

		// Creates a new table and inserts a record with a newly generated ID into the DicDictionary table.
		public int CreateNew(string dicFriendlyName, string description, int refferedDictionary)
		{
			try
			{
                //Open the connection, start a transaction
                Connection.Open(this);
                // The new ID comes from a separate connection, so a rollback here leaves that ID
                // consumed.
                Connection.BeginTransaction(this, IsolationLevel.ReadUncommitted);
               
                // Create a new row in the dictionary dicionary table
                int dicID = GetNewID();
                string dicTable = prefix + dicID.ToString().Trim();

                StringBuilder sbCreate = new StringBuilder(sqlCreateFirst);
                sbCreate.Append(prefix);
                sbCreate.Append(dicID);

                // Any positive refferedDictionary adds a RefID column to the new table. Zero or
                // less creates the table without it.
                if (refferedDictionary > 0)
                {
                    sbCreate.Append(sqlCreateDicFK);
                }
                else
                {
                    sbCreate.Append(sqlCreateDic);
                }

                DBCommand cmd = Connection.CreateDBCommand(sbCreate.ToString());
						
                cmd.ExecuteNonQuery();

                // Register the Dictionary
                DBCommand cmdInsert = Connection.CreateDBCommand(Connection.GetNormalizedCommandText(sqlRegistrDic,"@EntryID,@TableName,@FriendlyName"+
                        ",@OwnerID,@Description,@RefID"));

                cmdInsert.AddParameter("@EntryID", dicID);
                cmdInsert.AddParameter("@TableName", dicTable);
                cmdInsert.AddParameter("@FriendlyName", dicFriendlyName);
                cmdInsert.AddParameter("@OwnerID", Connection.CurrentUserID);
                cmdInsert.AddParameter("@Description", description);
                cmdInsert.AddParameter("@RefID", refferedDictionary);

                cmdInsert.ExecuteNonQuery();
						
                // Registers a counter for the new table, which Remove deletes from tsNextIDs.
                Connection.InsertCounter(dicTable, 1);
						
                //End the transaction and close the connection
                Connection.Commit( this );
                Connection.Close( this );

			    return dicID;
            }
			catch(Exception ex)
			{
				//Rollback transaction and close the connection
				Connection.Rollback(this);
				Connection.Close(this);

				throw ex;
			}
		}

		public bool IsDictionaryExist(string dicFriendlyName)
		{
			DBCommand cmdGetID = Connection.CreateDBCommand(Connection.GetNormalizedCommandText(sqlExistDic, "@FriendlyName"));
			cmdGetID.AddParameter("@FriendlyName", dicFriendlyName);

			int i = Convert.ToInt32(cmdGetID.ExecuteScalar());

			// A friendly name counts as existing when at least one registry row has it.
			if(i > 0)
				return true;
			else
				return false;
		}

		// Returns the Dictionary List - FriendlyName, TableName and DictionaryID.
        public DataTable GetDicList(string inclInName, string inclInDescr)
        {
            // Only a user the connection knows may list dictionaries.
            if (!Connection.ExistsUser(Connection.CurrentUserID)) 
                throw new UnauthorizedAccessException();            
            
            DataTable tblDic = new DataTable(tableName);
		    string resultSQL = sqlDicList;
            string paramNames = null;
            // With both filters given they are joined by OR, so a row matching either one is
            // returned.
            if (inclInName != null)
            {
                resultSQL +=" WHERE FriendlyName LIKE ?";
                paramNames = "@Name";
                if (inclInDescr != null)
                {
                    resultSQL +=" OR Description LIKE ?";
                    paramNames += ",@Descr";
                }
            }
            else
            {
                if (inclInDescr != null)
                {
                    resultSQL +=" WHERE Description LIKE ?";
                    paramNames = "@Descr";
                }
            }
		    // Without filters there are no placeholders, so the SQL is used as written.
		    DBCommand cmd = Connection.CreateDBCommand(paramNames == null ? resultSQL : Connection.GetNormalizedCommandText(resultSQL, paramNames));
            if (inclInName != null)
                cmd.AddParameter("@Name", "%" + inclInName + "%");
            if (inclInDescr != null)
                cmd.AddParameter("@Descr", "%" + inclInDescr + "%");
		    dicDictionaryAdapter.SelectCommand = cmd.Command;
            DataAdapterHelper.FillDataTable(tblDic, dicDictionaryAdapter, Connection);                          
		    return tblDic;
        }
	
	    public int CreateNew(string dicFriendlyName, string description, string refDicName){
           // A null reference name gives RefID 0, so the table is created without a RefID column.
           int refID = refDicName == null ? 0 : GetIDForFN(refDicName);           
           return CreateNew( dicFriendlyName,  description,  refID);
        }

        public void Update(String oldicName, String dicName, String description, int refDicID)
        {
			try
			{
                //Open the connection, start a transaction
				Connection.Open( this );
				Connection.BeginTransaction( this, IsolationLevel.ReadUncommitted );

				// The old friendly name selects the row. The new name, description and RefID
				// replace its values.
				DBCommand cmd = Connection.CreateDBCommand( Connection.GetNormalizedCommandText(sqlupdDicRef , "@dicName,@description,@refDicID,@oldicName"));
				cmd.AddParameter( "", dicName);
				cmd.AddParameter( "@description", description);
				cmd.AddParameter( "@refDicID", refDicID );
				cmd.AddParameter( "@oldicName", oldicName );
                cmd.ExecuteNonQuery();
						
				//End the transaction and close the connection
				Connection.Commit( this );
				Connection.Close( this );
			}
			catch(Exception ex)
			{
				//Rollback transaction and close the connection
				Connection.Rollback(this);
				Connection.Close(this);

				throw ex;
			}
        }
		/// <summary>
		/// Reads a row from the Dictionary Dictionary TABLE and creates a new Data Set object for the 
		/// dicionary Data with the fields(columns), which can be treated like the Dictionary Entries.
		/// </summary>
		public DataSet Read(int DictionaryID)
		{
			// The result holds a single table named after the registry table, with at most the row
			// for this ID.
			DataSet DicDataSet = new DataSet();			

			DataTable dicDicTable = new DataTable(tableName);
			DicDataSet.Tables.Add( dicDicTable );

			DBCommand cmd = Connection.CreateDBCommand( Connection.GetNormalizedCommandText(sqlGetDicByID, "@EntryID"));
			cmd.AddParameter( "@EntryID", DictionaryID);
			dicDictionaryAdapter.SelectCommand = cmd.Command;

			DataAdapterHelper.FillDataTable(dicDicTable, dicDictionaryAdapter, Connection);
			
			return DicDataSet;
		}

		/// <summary>
		/// Reads a row from the Dictionary Dictionary TABLE and creates a new Data Set object for the 
		/// dicionary Data with the fields(columns), which can be treated like the Dictionary Entries.
		/// </summary>
		public DataTable Read(string DictionaryName)
		{			
			DataTable dt = new DataTable(tableName);
			
			DBCommand cmd = Connection.CreateDBCommand( Connection.GetNormalizedCommandText(sqlGetDicByRef, "@FriendlyName"));
			cmd.AddParameter( "@FriendlyName", DictionaryName);

			DataAdapterHelper.FillDataTable(dt, cmd, Connection);

			cmd.Dispose();
			cmd = null;
			
			return dt;
		}
		
		public DataSet Update(DataSet ds)
		{
			// Only the first table is processed. The method always returns null.
			DataTable dt = ds.Tables[0];
			
			foreach (DataRow dr in dt.Rows)
			{
				switch(dr.RowState)
				{
					case DataRowState.Added:
						CreateNew(Convert.ToString(dr["FriendlyName"]), 
							Convert.ToString(dr["Description"]), (string) null);
					break;

					case DataRowState.Deleted:
						// A deleted row cannot be read, so it is restored first to get its
						// EntryID.
						dr.RejectChanges();
						Remove((int)dr["EntryID"]);

						break;

					case DataRowState.Modified:
						throw new NotImplementedException();
				}
			}

			// All row states are accepted after the loop, including for rows that were skipped.
			ds.AcceptChanges();

			return null;
		}

		public DataTable GetItem(int ID)
		{
			DataSet ds = Read(ID);
			if (ds!= null && ds.Tables.Count > 0)                
				return ds.Tables[0];
			return null;
		}

		public DataSet CreateItem(DataSet ds)
		{			    
            // Only the first added row is created, because the loop stops after it. The method
            // returns null.
            foreach (DataRow dr in ds.Tables[0].Rows)
			{
                if (dr.RowState ==  DataRowState.Added)
                {
                    
                    // A DBNull RefID becomes 0, which means no reference.
                    int refID = dr["RefID"]==System.DBNull.Value ? 0: Convert.ToInt32(dr["RefID"]);    
                    
                    CreateNew(Convert.ToString(dr["FriendlyName"]), 
							Convert.ToString(dr["Description"]), refID);   
                    break;
                }                                                
			}
            return null;
		}

		public void Delete(int ID)
		{            
            Remove(ID);
		}

		#endregion
	
        #region IDisposable Members

		/// <summary>
		/// Local resources must be released  <see cref="IDisposable.Dispose()"/>.
		/// </summary>
		public void Dispose()
		{
			// Releases the shared data adapter. The connection is not closed here.
			if (dicDictionaryAdapter != null)
			{
				dicDictionaryAdapter.Dispose();
				dicDictionaryAdapter = null;

			}
		}

		#endregion
		
		#region Fields

		public const string		dicDicTableName			= "tsDictionaries";
        private string          tableName               = dicDicTableName;
        /// <summary>
        /// Prefix for each dictionary's own table name.
        /// </summary>
        private string          prefix                  = "zsDic";

		private string			sqlCreateFirst			= "CREATE TABLE dbo.";
		private string			sqlCreateDic			= " (EntryID INTEGER NOT NULL PRIMARY KEY, Data VARCHAR (256))";
        private string          sqlCreateDicFK          = " (EntryID INTEGER NOT NULL PRIMARY KEY, Data VARCHAR (256),RefID INTEGER )";        

        private string          sqlGetRefferencedCount  = "SELECT COUNT(*) FROM tsDictionaries WHERE RefID = ?";

        private string          sqlRegistrDic           = "INSERT INTO tsDictionaries (EntryID, TableName, FriendlyName, OwnerID"+
                                                            ", Description, RefID) VALUES(?,?,?,?,?,?)";

        string sqlDicList = "SELECT * FROM tsDictionaries";

        private string          sqlDelDicId             = "DELETE FROM tsDictionaries WHERE EntryID = ? AND OwnerID = ?";
 
        private string          sqlDelNextRec           = "DELETE FROM tsNextIDs WHERE TableName = ? ";

        private string          sqlExistDic             = "SELECT COUNT(*) FROM tsDictionaries WHERE FriendlyName = ?";

        private string          sqlGetDicID             = "SELECT EntryID FROM tsDictionaries WHERE FriendlyName = ?";

        private string          sqlGetDicByRef          = "SELECT * FROM tsDictionaries WHERE FriendlyName = ?";

        private string          sqlGetDicByID           = "SELECT * FROM tsDictionaries WHERE EntryID = ?";

        private string          sqlupdDicRef            = "UPDATE tsDictionaries SET FriendlyName = ? , Description = ? , RefID = ? WHERE FriendlyName =?";

        private DBConnection	conn;

		private DbDataAdapterHelper  dataAdapterHelper  = null;
		
		protected DbDataAdapter  dicDictionaryAdapter  = null;
		protected DicDicTrigger  trigger               = null;

		#endregion

		#region CTOR

		public DictionaryBuilderAdapter()
		{
            // The connection is needed first, because the data adapter is created from it.
            conn               = DBConnection.GetConnection();                       
			dicDictionaryAdapter = Connection.CreateDataAdapter();
		}

		#endregion
	}
}
