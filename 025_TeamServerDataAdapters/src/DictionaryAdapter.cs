using System;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using System.Data.SqlClient;

using TeamServer.Configuration;
using TeamServer.Data;
using TeamServer.Interfaces;

namespace TeamServer.DataAdapters
{
	/// <summary>
	/// The DictionaryAdapter uses key-value pairs to retrieve the data contained in the dictionaries. 
	/// When we ask the server for the contents of a dictionary "",  the client 
	/// recieves the table containing the dictionarys public id and data(refInt dependent
	/// on dictionary).
	/// </summary>
	/// <remarks>
	/// Dictionaries wird created on the client-side
	/// by the dictionary creator.
	/// Dictionaries in server must befolow certain rules and must contain the 
	/// fields: EntryID and Data.
	/// Changes in the database schema must always be applied through the 
	/// method GetData() and AddiDictionary().
	/// </remarks>
	public class DictionaryAdapter : System.MarshalByRefObject, IDictionaryData
	{
		protected DbDataAdapter dicAdapter;
		protected string tableName;
		protected int dicID;


		public string TableName
		{
			get { return tableName; }
		}
		public int ClassID
		{
			// Dictionaries are not tied to an item class, so the class ID is always 0.
			get	{ return 0; }
		}
		#region DictionaryAdapter Connection

		private DBConnection conn;
		public DBConnection Connection
		{
			get
			{
				if(conn == null)
				{
					// The connection is created on first use and then reused for the lifetime of
					// this adapter.
					conn = DBConnection.GetConnection();
				}
				return conn;
			}
		}

		#endregion
		
		#region DictionaryAdapter DataAdapterHelper

		DbDataAdapterHelper dataAdapterHelper;
		private DbDataAdapterHelper DataAdapterHelper
		{
			get
			{
				if(dataAdapterHelper == null)
				{
					dataAdapterHelper = new DbDataAdapterHelper();
				}
				return dataAdapterHelper;
			}
		}

		#endregion

		// used to get the name from the FriendlyName
		// This FriendlyName is known from the Client where the DictionaryID is unknow.
		private string sqlGetDicName = "SELECT TableName FROM tsDictionaries WHERE FriendlyName = ?";
		// used to get the ID from the Name
		// The DictionaryID it used to recognice Dictionary in all inserts caused by decentralization.
		private string sqlGetDicID = "SELECT EntryID FROM tsDictionaries WHERE FriendlyName = ?";
		
		// Prefix needs to be there.
		private string prefix = "tsDic";
		private string tblDataTypes = "tsDataTypes";

		// The insertString expects the ID values (column1, 2, 3 ) are already indexed ( primary-key)
		private string sqlInsert2 = "(EntryID,Data) values(?,?)";
		private string sqlInsert3 = "(EntryID,Data,RefID) values(?,?,?)";

		public DictionaryAdapter()
		{
			conn = DBConnection.GetConnection();
			dicAdapter = this.Connection.CreateDataAdapter();
		}

		/// <summary>
		/// This constructor sets up nothing, so dicAdapter stays null and any later read or update
		/// through this instance fails.
		/// </summary>
		public DictionaryAdapter(int DictionaryID)
		{
		}

		public DictionaryAdapter(string DictionaryName)
		{
			// The fetched table is discarded, so this constructor only checks that the dictionary
			// exists. dicAdapter is created first so that GetData and later calls can use it.
			dicAdapter = this.Connection.CreateDataAdapter();
			this.GetData(DictionaryName);
		}
		
		/// <summary>
		/// Gets the name for the Table in the database of a certing friendly name.
		/// </summary>
		/// <param name="FriendlyName">The Friendly name of the Dictionary</param>
		/// <returns>The name of the table in the database.</returns>
		private string GetTableName (string FriendlyName)
		{
			DBCommand getDicName = Connection.CreateDBCommand(Connection.GetNormalizedCommandText(sqlGetDicName, "@FriendlyName"));
			getDicName.AddParameter("@FriendlyName",FriendlyName.Trim());
			object dicName = getDicName.ExecuteScalar();
			// An unknown friendly name raises ArgumentException instead of returning null.
			if(dicName == null)
				throw new ArgumentException("The dictionary " + FriendlyName + " does not exist in the system." );
			return (string)dicName;
		}

		// The ID ( FriendlyName(replaced from FriendlyName in case of decentralization) the hint for the Client server )
		// is matched with a certain accossiated table in the DataBase. When INSERTING data into DataTables, we use
		// the coresponding Database Table (named after this ID) to insert data into.
		/// <summary>
		/// Gets the ID for the Name of the Dictionary.
		/// </summary>
		/// <param name="FriendlyName">The Friendly Name of the Dictionary</param>
		/// <returns>The id for the Dictionary</returns>
		private int GetIdForFN(string FriendlyName)
		{
			DBCommand getDicID = Connection.CreateDBCommand(Connection.GetNormalizedCommandText(sqlGetDicID, "@FriendlyName"));
			getDicID.AddParameter("@FriendlyName", FriendlyName);
			// The unboxing cast throws NullReferenceException when no dictionary has this friendly
			// name, and InvalidCastException when EntryID is not an Int32.
			return (int)getDicID.ExecuteScalar();
		}

		public int Fill(DataSet ds)
		{
			return 0;
		}
		public int Fill(string EntryName, DataSet ds)
		{
			return 0;
		}
		
		public void BeforeInsert(DataSet ds)
		{
		}
		
		public void BeforeInsert(DataRow row)
		{
		}

		public void UpdateData(DataTable data)
		{
			try
			{
				Connection.Open(this);
				Connection.BeginTransaction(this, IsolationLevel.ReadUncommitted);
				string name = data.TableName;
				// The DataTable name must be the dictionary's friendly name; it is mapped to the
				// physical table through tsDictionaries.
				string tableName = this.GetTableName(name);

				string sql = "SELECT * FROM " + tableName;
				// Follow procedure for updating new values.
				Connection.SetAdapterCommandsFromTable(dicAdapter, tableName);
				//Setup the a transaction to commit all at once

				DataAdapterHelper.UpdateDataTable(data, dicAdapter, Connection);
				Connection.Commit(this);
				Connection.Close(this);
			}
			catch(Exception ex)
			{
				Connection.Rollback(this);
				Connection.Close(this);
				throw ex;
			}
		}
		// Get the table containing information on the available system datatypes.
		public DataTable GetDataTypes()
		{
			DataTable tbl = new DataTable(tblDataTypes);

			try
			{
				Connection.Open(this);
				string sql = "SELECT * FROM " + tblDataTypes;
				DBCommand getDicData = Connection.CreateDBCommand(sql);
				dicAdapter.SelectCommand = getDicData.Command;
				DataAdapterHelper.FillDataTable(tbl, dicAdapter, Connection);
				if(tbl.Columns.Contains("EntryID"))
				{
					// The primary key on EntryID is added only when the column exists, which makes
					// Rows.Find by EntryID possible.
					tbl.Constraints.Add("PK", tbl.Columns["EntryID"], true);
				}
			}
			finally
			{
				Connection.Close(this);
			}
			return tbl;
		}

		/// <summary>
		/// Gets dictionary data from server.
		/// </summary>
		/// <param name="dicName">The dictionary to retrieve from the server</param>
		/// <returns>A table like: [Name,DefVal,DefValType,Length,CanEdit] </returns>
		/// <remarks>The scheme for the table depends upon its method of creation.
		/// Full size of the data in Teamserver is about 2000 characters.
		/// </remarks>
		public DataTable GetData(string dicName)
		{
			try
			{
				Connection.Open(this);
				DataTable tbl = new DataTable(dicName);
				// The physical table name is looked up twice, so GetData runs two queries against
				// tsDictionaries.
				string sql = "SELECT * FROM " + (this.GetTableName(dicName).ToString().Trim());
				this.Connection.SetAdapterCommandsFromTable(dicAdapter, this.GetTableName(dicName).ToString().Trim());
				DataAdapterHelper.FillDataTable(tbl, dicAdapter, Connection);
				Connection.Close(this);
				return tbl;
			}
			catch(Exception ex)
			{
				Connection.Close(this);
				throw ex;
			}
		}

		/// <summary>
		/// Returns the data value of the entry in a dictionary.
		/// </summary>
		/// <param name="dictionary">The dictionary to get the value from.</param>
		/// <param name="entryID">The ID of the entry in the dictionary.</param>
		/// <returns>The data value of the entry.</returns>
		public string GetData(string dictionary, int entryID)
		{
			DBCommand gd = Connection.CreateDBCommand(Connection.GetNormalizedCommandText("SELECT Data FROM " + GetTableName(dictionary) + " WHERE EntryID = ?", "@EntryID"));
			gd.AddParameter("@EntryID", entryID);
			return (string)gd.ExecuteScalar();
		}

		// Add data to a dictionary
		public void AddData(string dicName, int key, string rValue)
		{
			try
			{
				Connection.Open(this);
				Connection.BeginTransaction(this, IsolationLevel.ReadUncommitted);
				// The target table is the prefix plus the dictionary ID, for example ID 12 gives
				// "tsDic12". The caller supplies the key, so a key that already exists fails on
				// the primary key and the transaction is rolled back.
				DBCommand addDicData = Connection.CreateDBCommand(Connection.GetNormalizedCommandText("INSERT INTO " + this.prefix + this.GetIdForFN(dicName).ToString().Trim() + this.sqlInsert2, "@Key,@Data"));
				addDicData.AddParameter("@Key", key) ;
				addDicData.AddParameter("@Data", rValue) ;
				addDicData.ExecuteNonQuery();
				Connection.Commit(this);
				Connection.Close(this);
			}
			catch(Exception ex)
			{
				Connection.Rollback(this);
				Connection.Close(this);
				throw ex;
			}
		}

		public void AddData(string dicName, int key, string rValue, int fk)
		{
			try
			{
				Connection.Open(this);
				Connection.BeginTransaction(this, IsolationLevel.ReadUncommitted);
				// This overload also writes RefID, so the dictionary table must have that column.
				DBCommand addDicData = Connection.CreateDBCommand(Connection.GetNormalizedCommandText("INSERT INTO " + this.prefix + this.GetIdForFN(dicName).ToString().Trim() + this.sqlInsert3, "@Key,@Data,@RefID"));
				addDicData.AddParameter("@Key", key) ;
				addDicData.AddParameter("@Data", rValue) ;
				addDicData.AddParameter("@RefID", fk) ;
				addDicData.ExecuteNonQuery();
				Connection.Commit(this);
				Connection.Close(this);
			}
			catch(Exception ex)
			{
				Connection.Rollback(this);
				Connection.Close(this);
				throw ex;
			}
		}
		// Remove data from dictionary
		public void RemoveData(string dicName, int key)
		{
			try
			{
				Connection.Open(this);
				Connection.BeginTransaction(this, IsolationLevel.ReadUncommitted);
				// Removing a key that does not exist deletes nothing and raises no error.
				DBCommand addDicData = Connection.CreateDBCommand(Connection.GetNormalizedCommandText("DELETE FROM " + this.prefix + this.GetIdForFN(dicName).ToString().Trim() + " WHERE EntryID = ?", "@EntryID"));
				addDicData.AddParameter("@EntryID", key);
				addDicData.ExecuteNonQuery();
				Connection.Commit(this);
				Connection.Close(this);
			}
			catch(Exception ex)
			{
				Connection.Rollback(this);
				Connection.Close(this);
				throw ex;
			}
		}
		#region IDataAdapter Members

		public DataSet Update(DataSet ds)
		{
			// Each table is updated and committed in its own transaction, so a failure in a later
			// table does not undo tables already written.
			foreach(DataTable dt in ds.Tables)
			{
				this.UpdateData(dt);
			}
			return null;
		}

		public DataTable GetItem(int entryID)
		{
			return null;
		}

		public DataSet CreateItem(DataSet ds)
		{
			this.Update(ds);
			return null;
		}

		public void Delete(int ID)
		{
		}
		public void Dispose ()
		{
			// Dispose can be called more than once because the adapter is nulled after disposal.
			if(dicAdapter != null)
			{
				dicAdapter.Dispose();
				dicAdapter = null;
			}
		}
		#endregion
	}
}
