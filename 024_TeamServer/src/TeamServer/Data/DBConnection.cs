/*
 * Wraps an ADO.NET connection whose provider comes from connection-string settings, and keeps one
 * instance per connection name in a cache private to each thread, so code on a thread that asks
 * GetConnection for the same name shares one object. Because that object is shared, Open, Close,
 * BeginTransaction, Commit and Rollback record the owner object and the calling method, and only
 * the matching caller actually closes, commits or rolls back; nested callers join whatever is
 * already open. On top of this sit helpers that derive DataAdapter commands from table schemas,
 * hand out blocks of IDs from the tsNextIDs counter table, and build CREATE, ALTER and DROP
 * statements for class tables. Statement text uses named @ placeholders for SQL Server and
 * positional ? for every other provider.
 */
using System;
using System.Text;
using System.Data;
using System.Diagnostics;
using System.Collections;
using System.Configuration;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using TeamServer.Logger;
using TeamServer.Configuration;
using TeamServer.Classes.Factory;
using System.Data.Common;
using FieldInfo = TeamServer.Classes.Factory.FieldInfo;

namespace TeamServer.Data
{
	/// <summary>
	/// The instance also caches user, folder and GUID values read from thread data slots; those
	/// caches are guarded by a static lock shared by every instance.
	/// </summary>
	public class DBConnection : IDisposable
	{
        /// <summary>
        /// Also the pause, in milliseconds, between retries in Open; CLIENT_POOL_END is 1000, the
        /// threshold IsFromServer compares IDs against.
        /// </summary>
        const int CLIENT_POOL_START = 500;
        public const int CLIENT_POOL_END = CLIENT_POOL_START * 2;

        /// <summary>
        /// ThreadStatic gives each thread its own dictionary, and a field initializer would run for
        /// only one thread, so the property below creates it lazily; locking it therefore only
        /// orders calls made on the same thread.
        /// </summary>
        [ThreadStatic]
        private static volatile Dictionary<string, DBConnection> connections;
        private static Dictionary<string, DBConnection> Connections
        {
            get
            {
                if (connections == null)
                {
                    connections = new Dictionary<string, DBConnection>();
                }
                return connections;
            }
        }

        #region Client Connection properties
		/// <summary>
		/// Null and DBNull count as not from the server; any other value goes through
		/// Convert.ToInt32, so 999 gives false and 1000 gives true. GetNewID uses this to leave
		/// rows that already hold such IDs out of its allocation.
		/// </summary>
		public static bool IsFromServer(object item)
		{
			if (item == null || item == System.DBNull.Value)
				return false;
            return (Convert.ToInt32(item) >= CLIENT_POOL_END);
		}
		
		private byte[] dataGuid;
		/// <summary>
		/// Computed once on first read by XOR-ing the 16 bytes of the application GUID with those
		/// of the device GUID, then returned from the cache on every later read.
		/// </summary>
		public byte[] CurrentGuid
		{
			get
			{
				if (dataGuid == null)
				{
					byte[] a, b;
					int i;

					{
						Guid appGuid = CurrentAppGuid;
						a = appGuid.ToByteArray();
					}
					b = CurrentDevGuid.ToByteArray();
					this.dataGuid = new byte[a.Length];
					for(i=0;i<a.Length;i++)
					{
						// The XOR of two bytes fits in 0..255, so Convert.ToByte cannot overflow
						// here.
						this.dataGuid[i] = Convert.ToByte(a[i] ^ b[i]);
					}
				}
				return dataGuid;
			}
		}
				
		private int currentUserID;
		/// <summary>
		/// Loads the user ID from the thread's named data slot only while the cached value is zero
		/// or negative, then keeps returning the cached value.
		/// </summary>
		public int CurrentUserID
		{
			get
			{
				lock (_lock)
				{
					if (this.currentUserID <= 0)
					{
						object userID = null;
						// GetNamedDataSlot creates the slot on first use, so GetData returns null
						// until some code on this thread has stored a value there.
						LocalDataStoreSlot slot = System.Threading.Thread.GetNamedDataSlot("CurrentUserID");
						if(slot != null)
							userID = System.Threading.Thread.GetData(slot);

                        // No value or a zero in the slot means the thread carries no authenticated
                        // user; the cast expects a boxed int and throws for any other type.
                        if (userID == null || ((int)userID) == 0)
                            throw new UnauthorizedAccessException("User is not authenticated.");

						this.currentUserID = (int) userID;
					}
					return currentUserID;
				}
			}
			set
			{
				this.SetCurrentUser(value);
			}
		}

		/// <summary>
		/// Marks the cached user ID as unset (-1), so the next CurrentUserID read reloads it from
		/// the thread slot.
		/// </summary>
		public void SetCurrentUser(int i)
		{
			lock (_lock)
			{
				this.currentUserID = -1;
			}
		}

		/// <summary>
		/// Copies the thread slot's user ID into the cache when it holds a nonzero value; with no
		/// value or zero the previous cache stays and nothing is thrown, unlike the CurrentUserID
		/// getter.
		/// </summary>
		public void SetCurrentUser()
		{
			lock (_lock)
			{
				object userID = null;
				LocalDataStoreSlot slot = System.Threading.Thread.GetNamedDataSlot("CurrentUserID");
				if(slot != null)
					userID = System.Threading.Thread.GetData(slot);

				if (userID != null && ((int)userID) != 0)
					this.currentUserID = (int) userID;
			}
		}

		/// <summary>
		/// Starts at 1 and no member here changes it; IsInPublic passes it to
		/// FolderTriggers.GetAppFolderID.
		/// </summary>
		private int currentAccount = 1;
		public TeamServer.Configuration.UserTypesEnum CurrentUserType;
		public int CurrentAccount 
		{
			get
			{
				return currentAccount;
			}
		}

		private Guid currentAppGuid = Guid.Empty;
		public Guid CurrentAppGuid 
		{
			get
			{
				return currentAppGuid;
			}
		}

		private Guid currentAppFolderGuid = Guid.Empty;
		public Guid CurrentAppFolderGuid
		{
			get
			{
				return currentAppFolderGuid;
			}
		}

		private Guid currentDeviceGuid = Guid.Empty;
		public Guid CurrentDevGuid 
		{
			get
			{
				return currentDeviceGuid;
			}
		}
		#endregion

		#region Database Connection properties

		#region AppFolderID	
		int appFolderID = 0;
		/// <summary>
		/// Same lazy pattern as CurrentUserID but keyed on zero: the first read on an instance
		/// takes the ID from the "AppFolderID" thread slot and throws when it is missing or zero;
		/// later reads return the cached value.
		/// </summary>
		public int AppFolderID
		{
			get
			{
				lock (_lock)
				{
					if (appFolderID == 0)
					{
						object folderID = null;
						LocalDataStoreSlot slot = System.Threading.Thread.GetNamedDataSlot("AppFolderID");
						if(slot != null)
							folderID = System.Threading.Thread.GetData(slot);

						if(folderID == null || (int)folderID == 0)
							throw new Exception("Root folder could not be found.");

						appFolderID = (int) folderID;
					}
				}
				return appFolderID;
			}
		}
		#endregion

		public bool IsLinkConnection;

		#region Connection
		/// <summary>
		/// Only an OleDbConnection or SqlConnection is recognised; any other provider, such as
		/// SQLite, falls back to OleDb, which is why those paths build positional ? placeholders
		/// instead of named ones.
		/// </summary>
		public DbClient DbClient
		{
			get
			{
				if(this.connection is System.Data.OleDb.OleDbConnection)
					return DbClient.OleDb;
                if (this.connection is System.Data.SqlClient.SqlConnection)
                    return DbClient.SqlServer;

				return DbClient.OleDb;
			}
		}
		#endregion

		public string GetNormalizedCommandText(string commandText, string parameterNames)
		{
			switch (this.DbClient)
			{
				case DbClient.OleDb:
					return commandText;
				case DbClient.SqlServer:
					string[] parameters = parameterNames.Split(new char[] { ','}, StringSplitOptions.RemoveEmptyEntries);
					foreach (string parameter in parameters)
					{
						string p = parameter;
						// A name already found in the text, compared case-insensitively, consumes
						// no placeholder, and the loop stops once no ? remains, so surplus names
						// are ignored.
						if (commandText.IndexOf(p, StringComparison.OrdinalIgnoreCase) < 0)
						{
							int idx = commandText.IndexOf('?');
							if (idx == -1)
								break;
							
							if (!p.StartsWith("@"))
								p = "@" + p;

							commandText = commandText.Substring(0, idx) + p + commandText.Substring(idx + 1);
						}
					}
					return commandText;
				default:
					return commandText;
			}
		}
		/// <summary>
		/// Set to null after an unexpected close or a failed Open; after that this instance cannot
		/// reopen and a new one must come from GetConnection.
		/// </summary>
		protected DbConnection connection;
		public DbConnection Connection
		{
			get
			{
				return this.connection;	
			}
		}

		/// <summary>
		/// Set only by BeginTransaction and cleared by Commit or Rollback from the same owner;
		/// CreateDataCommand attaches it to every command created while it is set.
		/// </summary>
		protected DbTransaction currentTransaction = null;
		public DbTransaction Transaction
		{
			get
			{
				return this.currentTransaction;
			}
		}

		public ConnectionState State
		{
			get
			{
				return this.connection.State;
			}
		}
		#endregion

		#region Constructors / Destructors
		protected DBConnection() : 
            this(TSSettingsEx.DbConnectionSettings)
		{
		}

		protected DBConnection(string connectionName) : 
			this(TSSettingsEx.ConnectionSettings(connectionName))
		{}

		/// <summary>
		/// A connection string still containing "{0}" is an unfilled template, so construction
		/// stops before any connection is created. The provider factory is resolved here, so an
		/// unknown provider name fails in the constructor.
		/// </summary>
		protected DBConnection(ConnectionStringSettings connectionSettings)
		{
			connectionName = connectionSettings.Name;
			connectionString = connectionSettings.ConnectionString;

			if (connectionString.Contains("{0}"))
				throw new Exception("DBConnection.ConnectionString is not initialized for " + connectionName);

			providerName = connectionSettings.ProviderName;

			connection = this.DbProviderFactory.CreateConnection();
			connection.ConnectionString = connectionString;
            // The StateChange subscription lets the instance notice a connection that drops while
            // an owner still holds it.
            connection.StateChange += new StateChangeEventHandler(Connection_StateChange);
		}

        /// <summary>
        /// Acts only when the connection leaves Open. Close(owner) clears connectionSignature
        /// before closing, so a close it performs is ignored here; a broken state, or a close while
        /// an Open or transaction stamp is still set, is treated as unexpected: it is logged, both
        /// stamps are cleared, the instance leaves this thread's cache and the underlying
        /// connection is disposed and nulled.
        /// </summary>
        void Connection_StateChange(object sender, StateChangeEventArgs e)
        {
            if (e.OriginalState == ConnectionState.Open)
            {
                if ((e.CurrentState & ConnectionState.Broken) == ConnectionState.Broken ||
                    connectionSignature != null || transactionSignature != null)
                {
                    TSLogger.LogData("TeamServer.Data.DBConnection::Connection_StateChange", "Unexpected connection closing. State is " + connection.State.ToString());
                    this.connectionSignature = null;
                    this.transactionSignature = null;
                    Connections.Remove(this.connectionName);
                    // Removing a freshly created delegate works because delegate equality compares
                    // target and method, not the delegate instance.
                    connection.StateChange -= new StateChangeEventHandler(Connection_StateChange);
                    connection.Dispose();
                    connection = null;
                }
            }
        }

		/// <summary>
		/// Does not remove the instance from the thread cache; RemoveConnection does both.
		/// </summary>
		public void Dispose()
		{
			connection.StateChange -= new StateChangeEventHandler(Connection_StateChange);
			connection.Dispose();
		}

		/// <summary>
		/// The CreateConnection overloads return a new, uncached instance each time, unlike
		/// GetConnection, which shares one per name and thread.
		/// </summary>
		public static DBConnection CreateConnection()
		{
			return new DBConnection();
		}

		public static DBConnection CreateConnection(string connectionName)
		{
			return new DBConnection(connectionName);
		}

		public static DBConnection CreateConnection(ConnectionStringSettings connectionSettings)
		{
			return new DBConnection(connectionSettings);
		}

		/// <summary>
		/// A connection for the given connection string, with the provider of DbConnectionSettings
		/// (used by ConnectionHash).
		/// </summary>
		public static DBConnection CreateNew(string connectionString)
		{
			// The new instance keeps the default settings' name and provider but is not added to
			// the cache.
			ConnectionStringSettings settings = TSSettingsEx.DbConnectionSettings;
			return new DBConnection(new ConnectionStringSettings(settings.Name, connectionString, settings.ProviderName));
		}

		/// <summary>
		/// Closes without the owner check. If an Open stamp is still set, the StateChange handler
		/// sees this as an unexpected close, so the instance is disposed and dropped from this
		/// thread's cache.
		/// </summary>
		internal void InternalClose()
		{
			if (connection != null && (connection.State & ConnectionState.Open) == ConnectionState.Open)
				connection.Close();
		}

		/// <summary>
		/// The cache key is the Name of the default connection settings.
		/// </summary>
		public static DBConnection GetConnection()
		{
            return GetConnection(TSSettingsEx.DbConnectionSettings);
		}

		/// <summary>
		/// Returns the cached instance for this thread and name, creating and caching one on first
		/// request; callers on the same thread therefore share open state and transaction.
		/// </summary>
		public static DBConnection GetConnection(string connectionName)
		{
			DBConnection conn = null;

			lock (Connections)
			{
				if (Connections.TryGetValue(connectionName, out conn))
					return conn;
			    conn = new DBConnection(connectionName);
			    Connections.Add(connectionName, conn);
				return conn;
			}
		}

		/// <summary>
		/// Removes the entry stored under the instance's name and disposes the instance passed in.
		/// </summary>
		public static void RemoveConnection(DBConnection conn)
		{
			lock (Connections)
			{
				Connections.Remove(conn.connectionName);
				conn.Dispose();
			}
		}

		/// <summary>
		/// Same caching as the name-based overload, keyed by settings.Name; if an entry already
		/// exists under that name, the given settings are not used.
		/// </summary>
		public static DBConnection GetConnection(ConnectionStringSettings connectionSettings)
		{
			DBConnection conn = null;
			
			lock (Connections)
			{
				if (Connections.TryGetValue(connectionSettings.Name, out conn))
					return conn;
 
				conn = new DBConnection(connectionSettings);
			    Connections.Add(connectionSettings.Name, conn);

				return conn;
			}
		}
		#endregion

        public static object LockObject = new object();

		#region Helper functions
		public virtual DbDataAdapter CreateDataAdapter()
		{
			return DbProviderFactory.CreateDataAdapter();
		}

		/// <summary>
		/// Only an OleDbCommandBuilder is accepted; any other builder type makes the cast throw
		/// InvalidCastException.
		/// </summary>
		public virtual void RefreshCommandBuilder(DbCommandBuilder builder)
		{
			System.Data.OleDb.OleDbCommandBuilder ceBuilder = (System.Data.OleDb.OleDbCommandBuilder)builder;
			ceBuilder.RefreshSchema();
		}

        /// <summary>
        /// Format for DropDefaultConstraint: {0} is the table, {1} the already quoted constraint
        /// name.
        /// </summary>
        string scriptDrop = "ALTER TABLE {0} DROP CONSTRAINT {1}";
		
		public virtual void SetAdapterCommandsFromCommand(DbDataAdapter adapter, string commandText)
		{
			SetAdapterCommandsFromCommand(adapter, commandText, null);
		}

		/// <summary>
		/// Derives the table name from the query, loads its schema, optionally replaces the key,
		/// builds the adapter's four commands and finally puts the full query back as the select
		/// text. For "SELECT a, b FROM tsItems I WHERE ItemID = ?" the part before WHERE is "SELECT
		/// a, b FROM tsItems I ", the tokens after FROM are "tsItems" and "I", and the schema table
		/// is named "tsItems". The restored select command gets no parameters here, so the caller
		/// must add any its WHERE clause needs.
		/// </summary>
		public virtual void SetAdapterCommandsFromCommand(DbDataAdapter adapter, string commandText, string[] primaryKeys)
		{
			//in commandText eliminam partea cu parametrii de cautare si a seturilor
			int whereIndex = commandText.IndexOf("SELECT", StringComparison.InvariantCultureIgnoreCase);
			if (whereIndex < 0)
				throw new Exception("Invalid SELECT statement structure. 'SELECT' is missing.");

			string sqlTable = commandText;
			whereIndex = sqlTable.IndexOf("WHERE", StringComparison.InvariantCultureIgnoreCase);
			if (whereIndex >= 0)
				sqlTable = sqlTable.Substring(0, whereIndex);

			int index = sqlTable.IndexOf("FROM", StringComparison.InvariantCultureIgnoreCase);
			if (index < 0)
				throw new Exception("Invalid SELECT statement structure. 'FROM' is missing.");


			char[] trimChars = new char[] { ' ', ',', '\t', '\r', '\n', ';' };
			string[] tokens;
			// When WHERE was found sqlTable already ends at it, so both branches take the rest
			// after "FROM"; without WHERE, whereIndex is -1 and the second branch runs.
			if (whereIndex > index + 4)
				tokens = sqlTable.Substring(index + 4, whereIndex - (index + 4)).Split(trimChars, StringSplitOptions.RemoveEmptyEntries);
			else
				tokens = sqlTable.Substring(index + 4).Split(trimChars, StringSplitOptions.RemoveEmptyEntries);

            if (tokens == null || tokens.Length == 0)
                throw new Exception("Could not parse the SELECT command for the table name.");

			// Only the first token is used as the table name; an alias or later joined tables are
			// ignored.
			DataTable table = new DataTable(tokens[0]);

			DBCommand cmd = CreateDBCommand(sqlTable);
			DbDataAdapter adp = this.CreateDataAdapter();
			adp.SelectCommand = cmd.Command;
            adp.MissingSchemaAction = MissingSchemaAction.AddWithKey;
			// The schema comes from the query without its WHERE clause, so no parameter values are
			// needed; AddWithKey brings in the key columns the database reports.
			adp.FillSchema(table, SchemaType.Source);
            adp.Dispose();
            adp = null;
            cmd.Dispose();
            cmd = null;

            // Requested key columns replace whatever key FillSchema found; a name missing from the
            // schema aborts the whole call.
            if (primaryKeys != null && primaryKeys.Length > 0)
            {
                DataColumn[] keys = new DataColumn[primaryKeys.Length];
                for (int i = 0; i < primaryKeys.Length; i++)
                {
                    if (table.Columns.Contains(primaryKeys[i]))
                        keys[i] = table.Columns[primaryKeys[i]];
                    else
                        throw new Exception("Table does not contain the column that that is asked to be made a Primary Key.");
                }

                table.PrimaryKey = keys;
            }

			// The same table is passed as both item and database table, so every schema column
			// takes part in the commands.
			SetAdapterCommandsFromTable(adapter, table, table);

			adapter.SelectCommand.CommandText = commandText;
			table.Dispose();
            table = null;
		}

		public virtual void SetAdapterCommandsFromTable(DbDataAdapter adapter, string tableName)
		{
			this.SetAdapterCommandsFromTable(adapter, null, tableName);
		}
		public virtual void SetAdapterCommandsFromTable(DbDataAdapter adapter, DataTable table)
		{
			this.SetAdapterCommandsFromTable(adapter, table, table.TableName);
		}
		/// <summary>
		/// The database schema is read fresh for tableName; when table is null the schema table
		/// itself supplies the columns, otherwise only those of its columns that also exist in the
		/// database are used.
		/// </summary>
		public virtual void SetAdapterCommandsFromTable(DbDataAdapter adapter, DataTable table, string tableName)
		{
            if (string.IsNullOrEmpty(tableName))
                throw new Exception("Table name not specified.");

			// FillSchema reads only the schema, so the query needs no row limit (SQLite has no TOP).
			DBCommand cmd = CreateDBCommand(" SELECT * FROM " + tableName);
			adapter.SelectCommand = cmd.Command;
			
			DataTable tableDb = new DataTable(tableName);
            adapter.MissingSchemaAction = MissingSchemaAction.AddWithKey;
			adapter.FillSchema(tableDb, SchemaType.Source);
			this.SetAdapterCommandsFromTable(adapter, table, tableDb);
			tableDb.Dispose();
		}

		private void SetAdapterCommandsFromTable(DbDataAdapter adapter, DataTable itemTable, DataTable dbTable)
		{
			if (adapter == null)
				throw new Exception("Adapter is not set.");
			if (dbTable == null || string.IsNullOrEmpty(dbTable.TableName))
				throw new Exception("Table is either null or has no name.");

			if (itemTable == null)
				itemTable = dbTable;

			// SELECT statement
			string selectCmdText = 	"SELECT {0} FROM " + dbTable.TableName;

			// INSERT statement
			string insertCmdText = 	"INSERT INTO "+ dbTable.TableName +" ({0}) VALUES ({1})";

			// UPDATE statement
			string updateCmdText = 	"UPDATE "+ dbTable.TableName +" SET {0} WHERE ";

			// DELETE statement
			string deleteCmdText = 	"DELETE FROM "+ dbTable.TableName +" WHERE ";

			StringBuilder cmdTextInsFields = new StringBuilder();
			StringBuilder cmdTextInsParams = new StringBuilder();
			StringBuilder cmdTextUpdParams = new StringBuilder();
			StringBuilder cmdTextMisc = new StringBuilder();

			DBCommand selectCmd = CreateDBCommand("");
			DBCommand insertCmd = CreateDBCommand("");
			DBCommand updateCmd = CreateDBCommand("");
			DBCommand deleteCmd = CreateDBCommand("");

			// Clears existing mappings so a reused adapter maps only the current item table's
			// columns.
			adapter.TableMappings.Clear();
			DataTableMapping dbMapping = adapter.TableMappings.Add(itemTable.TableName, itemTable.TableName);
			dbMapping.ColumnMappings.Clear();

			DataColumnCollection dbTableColumns = dbTable.Columns;
			DataColumnCollection itemTableColumns = itemTable.Columns;
			foreach (DataColumn dbTableColumn in dbTableColumns)
			{
				if (itemTableColumns.Contains(dbTableColumn.ColumnName))
				{
					if (cmdTextInsFields.Length > 0) 
					{
						cmdTextInsFields.Append(",");
						cmdTextInsParams.Append(",");
						cmdTextUpdParams.Append(",");
						cmdTextMisc.Append(",");
					}

					cmdTextInsFields.Append(dbTableColumn.ColumnName);
					cmdTextInsParams.Append(dbTableColumn.ColumnName);

					if (this.DbClient == DbClient.SqlServer)
					{
						cmdTextMisc.Append("@" + dbTableColumn.ColumnName);
						cmdTextUpdParams.Append(dbTableColumn.ColumnName).Append("=@" + dbTableColumn.ColumnName);
					}
					else
					{
						cmdTextMisc.Append("?");
						cmdTextUpdParams.Append(dbTableColumn.ColumnName).Append("=?");
					}

					dbMapping.ColumnMappings.Add(dbTableColumn.ColumnName, dbTableColumn.ColumnName);

					// Insert and update get one value parameter per column, bound to the source
					// column of the same name; the update's key parameters are appended later,
					// after all SET parameters, matching the text order.
					insertCmd.AddParameter("@" + dbTableColumn.ColumnName, dbTableColumn.DataType, dbTableColumn.ColumnName);
					updateCmd.AddParameter("@" + dbTableColumn.ColumnName, dbTableColumn.DataType, dbTableColumn.ColumnName);
				}
			} // for each column in dbTable

			selectCmdText = String.Format(selectCmdText, cmdTextInsFields.ToString());
			insertCmdText = String.Format(insertCmdText, cmdTextInsParams.ToString(), cmdTextMisc.ToString());
			updateCmdText = String.Format(updateCmdText, cmdTextUpdParams.ToString());

            // The key is chosen in this order: the key the table already has, then the one of the
            // class ClassFactory registers for the table name, then EntryID, then ItemID together
            // with Revision when both exist, or ItemID alone. The key found is stored on
            // itemTable, so the caller's table is changed.
            if (itemTable.PrimaryKey.Length == 0)
            {
                ClassInfo tableClassInfo = ClassFactory.GetClassInfoByTableName(itemTable.TableName);
                if (tableClassInfo != null && tableClassInfo.PrimaryKey != null && tableClassInfo.PrimaryKey.Length > 0)
                {
                    DataColumn[] primaryKey = new DataColumn[tableClassInfo.PrimaryKey.Length];
                    for (int i = 0; i < tableClassInfo.PrimaryKey.Length; i++)
                        primaryKey[i] = itemTableColumns[tableClassInfo.PrimaryKey[i]];
                    itemTable.PrimaryKey = primaryKey;
                }
                else
                {
                    if (itemTableColumns.Contains("EntryID"))
                        itemTable.PrimaryKey = new DataColumn[] { itemTable.Columns["EntryID"] };
                    else if (itemTableColumns.Contains("ItemID"))
                    {
                        if (itemTableColumns.Contains("Revision"))
                            itemTable.PrimaryKey = new DataColumn[] { itemTable.Columns["ItemID"], itemTable.Columns["Revision"] };
                        else
                            itemTable.PrimaryKey = new DataColumn[] { itemTable.Columns["ItemID"] };
                    }
                }
            }

            for (int i = 0; i < itemTable.PrimaryKey.Length; i++)
            {
                if (i != 0)
                {
                    updateCmdText += " AND ";
                    deleteCmdText += " AND ";
                }

                DataColumn itemTableColumn = itemTable.PrimaryKey[i];
                if (this.DbClient == DbClient.SqlServer)
                {
                    // Key placeholders carry a _Key suffix so they differ from the SET parameter
                    // of the same column.
                    updateCmdText += itemTableColumn.ColumnName + "=@" + itemTableColumn.ColumnName + "_Key";
                    deleteCmdText += itemTableColumn.ColumnName + "=@" + itemTableColumn.ColumnName + "_Key";
                }
                else
                {
                    updateCmdText += itemTableColumn.ColumnName + "=?";
                    deleteCmdText += itemTableColumn.ColumnName + "=?";
                }

                adapter.TableMappings.Add(itemTableColumn.ColumnName, itemTableColumn.ColumnName);

                // Key parameters are bound to the same source column as the SET parameters of that
                // column.
                updateCmd.AddParameter("@" + itemTableColumn.ColumnName + "_Key", itemTableColumn.DataType, itemTableColumn.ColumnName);
                deleteCmd.AddParameter("@" + itemTableColumn.ColumnName + "_Key", itemTableColumn.DataType, itemTableColumn.ColumnName);
            }

			// set CommandTexts for all the created commands
			selectCmd.CommandText = selectCmdText;
			insertCmd.CommandText = insertCmdText;
			updateCmd.CommandText = updateCmdText;
			deleteCmd.CommandText = deleteCmdText;

			adapter.SelectCommand = selectCmd.Command;
			adapter.InsertCommand = insertCmd.Command;
			// With no key found, the adapter gets no update or delete command, so it can only
			// insert new rows.
			if (itemTable.PrimaryKey == null || itemTable.PrimaryKey.Length == 0)
			{
				adapter.UpdateCommand = null;
				updateCmd.Dispose();
				updateCmd = null;
				adapter.DeleteCommand = null;
				deleteCmd.Dispose();
				deleteCmd = null;
			}
			else
			{
				adapter.UpdateCommand = updateCmd.Command;
				adapter.DeleteCommand = deleteCmd.Command;
			}
		}

		/// <summary>
		/// Binds the command to the current connection and, if one is active, to the current
		/// transaction; a command created before BeginTransaction is not enlisted later by this
		/// method.
		/// </summary>
		public DbCommand CreateDataCommand(string commandText)
		{
			DbCommand cmd = this.DbProviderFactory.CreateCommand();
			cmd.CommandText = commandText;
			cmd.CommandType = CommandType.Text;
			cmd.Connection = this.connection;
			if (this.currentTransaction != null)
				cmd.Transaction = this.currentTransaction;
			
			return cmd;
		}

		/// <summary>
		/// Wraps the provider command through ProviderFactory into a DBCommand tied to this
		/// instance, with a 60-second timeout.
		/// </summary>
		public virtual DBCommand CreateDBCommand(string commandText)
		{
			DbCommand cmd = CreateDataCommand(commandText);
			
			DBCommand r;
			r = (DBCommand)ProviderFactory.CreateDBCommand(cmd);
			r.DBConnection = this;
			r.CommandTimeout = 60;
			return r;
		}

		/// <summary>
		/// Adds one parameter per column, named after the column without an @ prefix; with
		/// forUpdate the ItemID column is left out.
		/// </summary>
		public virtual DBCommand CreateDBCommand(string commandText, DataColumn[] columns, bool forUpdate)
		{
			DBCommand command = this.CreateDBCommand(commandText);
			foreach (DataColumn column in columns)
				if (!forUpdate || column.ColumnName != "ItemID")
					command.AddParameter(column.ColumnName, column.DataType, column.ColumnName);
			
			return command;
		}
		#endregion

		/// <summary>
		/// Class IDs 1, 3, 4, 5, 6 and 10 get their dedicated trigger classes, ID 1 without a table
		/// name; any other ID gets a BaseTrigger for that class and table.
		/// </summary>
		public virtual ITrigger GetTrigger(int classID, string tableName)
		{
			switch (classID)
			{
                case 1:
                    return new ItemTriggers(this);
                case 6:
                    return new UserTriggers(this, tableName);
                case 3:
                    return new FolderTriggers(this, tableName);
                case 5:
                    return new UserGroupTriggers(this, tableName);
                case 10:
                    return new PersonTriggers(this, tableName);
                case 4:
                    return new FileTriggers(this, tableName);
                default:
                    return new BaseTrigger(this, classID, tableName);
			}
		}

        /// <summary>
        /// An empty alias is handled like null; a non-empty one gains a dot and prefixes every
        /// field. Fields {"Name","Size"} with alias "T" give "SELECT T.Name, T.Size", which ends
        /// without a space, while the "*" forms end with one.
        /// </summary>
        public string GetSelectCommandText(string[] fields, string alias)
        {
            if (alias != null)
            {
                if (alias.Length > 0)
                    alias += ".";
                else
                    alias = null;
            }
            if (fields == null || fields.Length == 0)
            {
                if (alias == null)
                    return "SELECT * ";
                else
                    return "SELECT " + alias + "* ";
            }
            
            StringBuilder sb = new StringBuilder("SELECT ");
            if (alias != null)
                sb.Append(alias);
            sb.Append(fields[0]);
            for (int i = 1; i < fields.Length; i++)
            {
                sb.Append(", ");
                if (alias != null)
                    sb.Append(alias);
                sb.Append(fields[i]);
            }
            return sb.ToString();
        }
        
		/// <summary>
		/// Includes the first column always and each further column only when no class is given
		/// (classID 0) or the class's fields contain it; columns are joined by "," with no space. A
		/// table with no columns yields "SELECT * " without the alias. For columns ItemID, Name and
		/// Temp with alias "T", where the class lacks Temp, the result is "SELECT T.ItemID,T.Name".
		/// </summary>
		public string GetSelectCommandText(int classID, DataTable table, string alias)
		{
			ClassInfo info = null;
			
			if (classID != 0)
                info = ClassFactory.GetClassInfo(classID);

			if (table.Columns.Count == 0)
				return "SELECT * ";

			StringBuilder sb = new StringBuilder("SELECT ");
			DataColumnCollection columns = table.Columns;

			if (alias != null) 
			{
				if (alias.Length > 0)
					alias += ".";
				else 
					alias = null;
			}

			if (alias != null) sb.Append(alias);
			sb.Append(columns[0]);
			for (int i = 1; i < columns.Count; i++)
			{
				if (info == null || info.ClassFields.Contains(columns[i].ColumnName))
				{
                    sb.Append(",");
				    if (alias != null) sb.Append(alias);
				    sb.Append(columns[i].ColumnName);
				}
			}
			columns = null;

			return sb.ToString();
		}

		/// <summary>
		/// Gets the new item ID for the tsItems table.
		/// </summary>
		public int GetNewItemID()
		{
			// The ItemID name serves only the oldIDTable check, and that table is null here, so a
			// single ID is drawn from the tsItems counter.
			int[] newIDs = GetNewID("tsItems", null, "ItemID", 1);
			if(newIDs != null && newIDs.Length > 0)
				return newIDs[0];

			return 0;
		}

		/// <summary>
		/// Gets the new entry ID for a custom class table.
		/// </summary>
		public int GetNewID(string tableName)
		{
			int[] newIDs = GetNewID(tableName, null, null, 1);
			if(newIDs != null && newIDs.Length > 0)
				return newIDs[0];
			else
				return 0;
		}

		/// <summary>
		/// Allocates IDs from the tsNextIDs row for tableName, which counts downward: the counter
		/// drops by the number of IDs needed and the value before the drop is handed out in
		/// descending order. With NextID 500 and three IDs needed, the row becomes 497 and the
		/// result is {500, 499, 498}.
		/// </summary>
		public int[] GetNewID(string tableName, DataTable oldIDTable, string idFieldName, int count)
		{
			int nextID = 0;
			// With no table, count decides how many IDs are made; with a table, its rows decide,
			// less every live row whose ID IsFromServer already accepts.
			int countIncrease = count;
			
			if (oldIDTable != null)
			{
				countIncrease = oldIDTable.Rows.Count;
			}

			if (oldIDTable != null)
			{
				for (int i = 0; i < oldIDTable.Rows.Count; i++)
				{
					DataRow oldIDRow = oldIDTable.Rows[i];
					if (oldIDRow.RowState == DataRowState.Deleted || oldIDRow.RowState == DataRowState.Detached)
						continue;

					object oldID = oldIDRow[idFieldName];
					if (DBConnection.IsFromServer(oldID))
						countIncrease--;
				}
			}

			int[] newIDs = new int[countIncrease];

			// Nothing is needed, so the empty array returns without touching the database.
			if (countIncrease == 0)
				return newIDs;

			DBConnection conn = this;
			DBCommand cmdLock = null;;
			DBCommand cmdSelect = null;
			try
			{
				// Open and BeginTransaction record this method as owner; if another caller already
				// opened the connection or started a transaction, both calls return early, the
				// Commit and Close below do not match that owner and do nothing, and the counter
				// update becomes part of the outer transaction.
				conn.Open(this);
				// SQLite refuses ReadUncommitted, and BeginTransaction then falls back to
				// ReadCommitted.
				conn.BeginTransaction(this, IsolationLevel.ReadUncommitted);

				string strUpdate = "UPDATE tsNextIDs SET NextID = NextID - ? WHERE TableName = ?";
				strUpdate = GetNormalizedCommandText(strUpdate, "@CountIncrease,@TableName");

				cmdSelect = conn.CreateDBCommand(strUpdate);
				cmdSelect.AddParameter("@CountIncrease", DbType.Int32, countIncrease);
				cmdSelect.AddParameter("@TableName", DbType.String, tableName);
				// Decrementing first, inside the transaction, reserves the block before the value
				// is read back.
				cmdSelect.ExecuteNonQuery();

				string strSelect = "SELECT NextID FROM tsNextIDs WHERE TableName = ?";
				strSelect = GetNormalizedCommandText(strSelect, "@TableName");

				cmdSelect = conn.CreateDBCommand(strSelect);
				cmdSelect.AddParameter("@TableName", DbType.String, tableName);
				object result = cmdSelect.ExecuteScalar();
				// A missing tsNextIDs row leaves nextID at 0, which ends in the exception below
				// even though the transaction committed.
				if (result != null && result != DBNull.Value)
					nextID = Convert.ToInt32(result) + countIncrease;
				conn.Commit(this);
				conn.Close(this);
			}
			catch
			{
				// Any failure rolls back and closes, again only for the matching owner, and is
				// reported through the generic exception below rather than rethrown.
				nextID = 0;
				conn.Rollback(this);
				conn.Close(this);
			}
			finally
			{
				if (cmdSelect != null)
				{
					cmdSelect.Dispose();
					cmdSelect = null;
				}
				if (cmdLock != null)
				{
					cmdLock.Dispose();
					cmdLock = null;
				}
			}

			if (nextID == 0)
				throw new Exception("Unable to generate new IDs because server is too busy. Try again later.");

			int diff = 0;
			// The array is new and all zero, so every slot is filled: slot i gets nextID - i.
			for (int i = 0; i < countIncrease; i++)
			{
				if (newIDs[i] == 0)
				{
					newIDs[i] = nextID - diff;
					diff++;
				}
			}
			return newIDs;
		}

		private DBCommand cmdInsertCounter;
		/// <summary>
		/// Builds a fresh command on every read and keeps it in cmdInsertCounter so InsertCounter's
		/// finally block can dispose it; the third value inserted is the constant 0.
		/// </summary>
		private DBCommand Command_InsertCounter
		{
			get
			{
				string strInsert;
                if (this.DbClient == DbClient.SqlServer)
                    strInsert = "INSERT INTO tsNextIDs VALUES(@TableName,@InitValue,0)";
                else
                    strInsert = "INSERT INTO tsNextIDs VALUES(?,?,0)";

				cmdInsertCounter = CreateDBCommand(strInsert);
				cmdInsertCounter.AddParameter("@TableName", DbType.String);				// index = 0
				cmdInsertCounter.AddParameter("@InitValue", DbType.Int32);				// index = 1

				return cmdInsertCounter;
			}
		}
		/// <summary>
		/// Adds a tsNextIDs row for tableName starting at initValue; parameters are set by
		/// position, table name first, matching the placeholder order.
		/// </summary>
		public void InsertCounter(string tableName, int initValue)
		{
			try
			{
				DBCommand cmdInsert = this.Command_InsertCounter;

				cmdInsert.Parameter(0).Value = tableName;
				cmdInsert.Parameter(1).Value = initValue;
				cmdInsert.ExecuteNonQuery();
			}
			catch (Exception ex)
			{
				throw ex;
			}
			finally
			{
				if (cmdInsertCounter != null)
				{
					cmdInsertCounter.Dispose();
					cmdInsertCounter = null;
				}
			}
		}

		public virtual void InvokeStoredProcedure(string procedureName, DbDataAdapter dataAdapter, ArrayList parameters)
		{
		}

		private static int GetFolderFor(int classID)
		{
			switch (classID)
			{
				case 6: 
					return 3;		//user accounts resides in Administrative Folder
                case 5:
                    return 6;		//usergroups resides in user groups folder
				default:
					return -1;
			}
		}

		/// <summary>
		/// Estimates a row's size in bytes: nulls add nothing, a DateTime 8, a string its character
		/// count, an array its element count, and anything else Marshal.SizeOf, or nothing when
		/// that throws. A row of (int 7, "abc", a DateTime, DBNull) gives 4 + 3 + 8 = 15.
		/// </summary>
		public int CalculateSize(DataRow row)
		{
			int size=0;
			foreach(object v in row.ItemArray)
			{
				if(v==null || Convert.IsDBNull(v))
				{
						continue;
				}

				if(v is DateTime)
				{
					size+=8;
					continue;
				}
				if(v.GetType()==System.Type.GetType("System.String"))
				{
					size+=((string) v).Length;
					continue;
				}

				if(v.GetType().IsArray)
				{
					size +=((System.Array) v).Length;
					continue;
				}

				try
				{
					size +=Marshal.SizeOf(v);
				}
				catch
				{
					size = size;
				}
			}
			return size;
		}

		private void SetDateNow(int ItemID)
		{
		}

		/// <summary>
		/// Built once per instance; on later reads the cached command is rebound to the current
		/// connection and transaction, because the connection may have been replaced and a
		/// transaction begun since it was created.
		/// </summary>
		private DBCommand cmdIsContainer;
		private DBCommand Command_IsContainer
		{
			get
			{
				if (cmdIsContainer == null)
				{
					string cmdText;
					if (this.DbClient == DbClient.SqlServer)
                        cmdText = "SELECT C.IsContainer FROM tsItems I, tsClasses C WHERE I.ItemID = @ItemID AND I.ClassID = C.ClassID";
					else
                        cmdText = "SELECT C.IsContainer FROM tsItems I, tsClasses C WHERE I.ItemID = ? AND I.ClassID = C.ClassID";
					cmdIsContainer = CreateDBCommand(cmdText);
					cmdIsContainer.AddParameter("@ItemID", DbType.Int32);
				}
				else
				{
					cmdIsContainer.Connection = this.Connection;
					cmdIsContainer.Transaction = this.Transaction;
				}
				return cmdIsContainer;
			}
		}
		/// <summary>
		/// An unknown item makes ExecuteScalar return null, which Convert.ToBoolean turns into
		/// false.
		/// </summary>
		public bool IsContainer(int itemID)
		{
			bool result = false;

			DBCommand cmdIsContainer = Command_IsContainer;
		
			cmdIsContainer.Parameter(0).Value = itemID;
			result = Convert.ToBoolean(cmdIsContainer.ExecuteScalar());
			
			return result;
		}

		/// <summary>
		/// Counts tsTree rows linking the item to an ancestor named "Public" whose parent is the
		/// application folder found by FolderTriggers; any such row means the item lies under that
		/// folder. Parameters are added in the order Name, ParentID, ItemID, matching the ?
		/// positions.
		/// </summary>
		public bool IsInPublic(int itemID)
		{
			string strQuery;
			if (this.DbClient == DbClient.SqlServer)
				strQuery = "SELECT COUNT(*) FROM {0} T, {1} F WHERE F.ItemID = T.AncestorID AND F.[Name] = @Name AND F.ParentID = @ParentID AND T.ItemID = @ItemID";
			else
				strQuery = "SELECT COUNT(*) FROM {0} T, {1} F WHERE F.ItemID = T.AncestorID AND F.[Name] = ? AND F.ParentID = ? AND T.ItemID = ?";
			DBCommand cmd = CreateDBCommand(string.Format(strQuery, "tsTree", "tsItems"));
			cmd.AddParameter("@Name", "Public");

			FolderTriggers trgAppFolder = new FolderTriggers(this, "tsFolders");
			trgAppFolder.Connection = this;
			int folderID = trgAppFolder.GetAppFolderID(false, this.CurrentAccount, this.CurrentAppFolderGuid);
			
			cmd.AddParameter("@ParentID", folderID);
			cmd.AddParameter("@ItemID", itemID);
			
			int count = Convert.ToInt32(cmd.ExecuteScalar());

			cmd.Dispose();
			cmd = null;

			if (count != 0)
				return true;
			else
				return false;
		}

		private string FindInDictionary(int DictionaryID, string EntryName)
		{
			return "";
		}

		private int GetDictionaryID(string DictionaryName)
		{
			return 0;
		}

		private string GetDictionaryTable(string DictionaryName)
		{
			return "";
		}

		private string GetDictionaryTable(int DictionaryID)
		{
			return "";
		}

		private DBCommand cmdGetItemClassID;
		private DBCommand Command_GetItemClassID
		{
			get
			{
				if (cmdGetItemClassID == null)
				{
					string cmdText;
                    if (this.DbClient == DbClient.SqlServer)
                        cmdText = "SELECT ClassID FROM tsItems WHERE ItemID=@ItemID";
                    else
                        cmdText = "SELECT ClassID FROM tsItems WHERE ItemID=?";
					cmdGetItemClassID = CreateDBCommand(cmdText);
					cmdGetItemClassID.AddParameter("@ItemID", DbType.Int32);
				}
				else
				{
					cmdGetItemClassID.Connection = this.Connection;
					cmdGetItemClassID.Transaction = this.Transaction;
				}
				return cmdGetItemClassID;
			}
		}
		/// <summary>
		/// Uses the cached command; an item with no row gives a null scalar, which Convert.ToInt32
		/// turns into 0.
		/// </summary>
		public int GetItemClassID(int itemID)
		{
			DBCommand cmdItemClass = Command_GetItemClassID;
			cmdItemClass.Parameter(0).Value = itemID;
			object result = cmdItemClass.ExecuteScalar();
			return Convert.ToInt32(result);
		}

		/// <summary>
		/// Returns null when the item or its class has no row.
		/// </summary>
		public string GetItemClassTable(int itemID)
		{
			string cmdText;
            if (this.DbClient == DbClient.SqlServer)
                cmdText = "SELECT a.TableName FROM tsClasses a, tsItems b WHERE b.ItemID=@ItemID AND a.ClassID=b.ClassID";
            else
                cmdText = "SELECT a.TableName FROM tsClasses a, tsItems b WHERE b.ItemID=? AND a.ClassID=b.ClassID";
			DBCommand cmd = CreateDBCommand(cmdText);
			cmd.AddParameter("@ItemID", itemID);
			return (string) cmd.ExecuteScalar();
		}

		public string GetClassName(int classID)
		{
			string cmdText;
            if (this.DbClient == DbClient.SqlServer)
                cmdText = "SELECT ClassName FROM tsClasses WHERE ClassID = @ClassID";
            else
                cmdText = "SELECT ClassName FROM tsClasses WHERE ClassID = ?";
			DBCommand cmd = CreateDBCommand(cmdText);
			cmd.AddParameter("@ClassID", DbType.Int32, classID);
			return (string) cmd.ExecuteScalar();
		}

		/// <summary>
		/// Default-constraint names are "DF__" followed by table and field, e.g. "DF__OrdersStatus"
		/// for table Orders and field Status; AlterField uses the same pattern, so drop and add
		/// agree on the name.
		/// </summary>
		string constraintName = "DF__{0}{1}";
		DBCommand cmdDefaultConstraint;

		/// <summary>
		/// Brackets the name and doubles any closing bracket inside it, so "a]b" becomes "[a]]b]".
		/// </summary>
		private static string QuoteIdentifier(string name)
		{
			return "[" + name.Replace("]", "]]") + "]";
		}
		/// <summary>
		/// Shares one cached command with AddDefaultConstraint, rebinding it to the current
		/// connection and transaction on reuse. The table name is inserted as given, unquoted.
		/// </summary>
		private void DropDefaultConstraint(string tableName, string fieldName)
		{
			string constraintName = string.Format(this.constraintName, tableName, fieldName);
			if (cmdDefaultConstraint == null)
			{
				cmdDefaultConstraint = CreateDBCommand("");
			} 
			else {
				cmdDefaultConstraint.Connection = this.Connection;
				cmdDefaultConstraint.Transaction = this.Transaction;
			}

			cmdDefaultConstraint.CommandText = string.Format(this.scriptDrop, tableName, QuoteIdentifier(constraintName));
			cmdDefaultConstraint.ExecuteNonQuery();
		}
		private void AddDefaultConstraint(string tableName, string fieldName, string defaultValue)
		{
			// Trailing whitespace is trimmed and the value is written as a string literal with
			// single quotes doubled, so O'Neil becomes DEFAULT ('O''Neil').
			defaultValue = defaultValue.TrimEnd();
			
			string constraintName = string.Format(this.constraintName, tableName, fieldName);
			if (cmdDefaultConstraint == null)
			{
				cmdDefaultConstraint = CreateDBCommand("");
			} 
			else {
				cmdDefaultConstraint.Connection = this.Connection;
				cmdDefaultConstraint.Transaction = this.Transaction;
				cmdDefaultConstraint.Parameters.Clear();
			}
			StringBuilder sb = new StringBuilder("ALTER TABLE ");
			sb.Append(tableName);
			sb.Append(" ADD CONSTRAINT ");
			sb.Append(QuoteIdentifier(constraintName));
			sb.Append(" DEFAULT ('");
			sb.Append(defaultValue.Replace("'", "''"));
			sb.Append("') FOR ");
			sb.Append(QuoteIdentifier(fieldName));
			cmdDefaultConstraint.CommandText = sb.ToString();

			cmdDefaultConstraint.ExecuteNonQuery();
		}

		/// <summary>
		/// SQL Server will not drop a column still bound to a default constraint, so the constraint
		/// goes first whenever the field has a default value; the cast expects DefaultValue to be a
		/// string or null.
		/// </summary>
		public void DropField(string tableName, FieldInfo field)
		{
			int fieldID = field.FieldID;

			StringBuilder sb = new StringBuilder("ALTER TABLE ");
			sb.Append(tableName);

			string fieldName = field.FieldName;

			string v0 = (string)field.DefaultValue;
			if (v0 != null)
				DropDefaultConstraint(tableName, fieldName);

			sb.Append(" DROP COLUMN ");
			sb.Append(QuoteIdentifier(fieldName));

			DBCommand cmd = CreateDBCommand(sb.ToString());
			cmd.ExecuteNonQuery();
			cmd.Dispose();
			cmd = null;
		}

		/// <summary>
		/// Turns one field row into ALTER TABLE ... ADD, ALTER COLUMN or DROP COLUMN by its row
		/// state; a modified built-in field has its changes rejected and nothing is executed. An
		/// added row "Price" with SqlType decimal, Length "10,2", AllowNull false and DefaultValue
		/// 0 gives roughly "ALTER TABLE T  ADD [Price] decimal (10,2) NOT NULL CONSTRAINT
		/// [DF__TPrice] DEFAULT ('0')".
		/// </summary>
		private void AlterField(string tableName, DataRow row, DataTable Types, FieldInfo info)
		{
			StringBuilder sb = new StringBuilder("ALTER TABLE ");
			sb.Append(tableName);
			sb.Append(" ");

			switch (row.RowState)
			{
				case DataRowState.Added:
					sb.Append(" ADD ");
					break;
				case DataRowState.Modified:
					int fieldID = (int)row["FieldID"];
					if (info.IsBuiltin)
					{
						row.RejectChanges();
						return;
					}
					sb.Append("ALTER COLUMN ");
					break;
				case DataRowState.Deleted:
					sb.Append(" DROP COLUMN ");
					break;
			}

			// A deleted row has no current version, so its name is read from the original.
			sb.Append(QuoteIdentifier(Convert.ToString(row["FieldName", row.RowState == DataRowState.Deleted ? DataRowVersion.Original : DataRowVersion.Default])));

			if (row.RowState != DataRowState.Deleted) 
			{
				sb.Append(" ");

				int typeID = Convert.ToInt32(row["DataTypeID"]);
				DataRow type = Types.Rows.Find(typeID);
				if (type == null)
					throw new Exception("Invalid data type ID: " + typeID);

				sb.Append(type["SqlType"].ToString());

				sb.Append(" ");			// space

				if (!Convert.IsDBNull(row["Length"])) 
				{
					// Length holds "length" or "length,precision"; more than two parts is
					// rejected, and each part must parse as an integer.
					string[] lengthTokens = ((string)row["Length"]).Split(new char[]{','});
					if (lengthTokens.Length > 2)
						throw new Exception("Invalid Length or Precision for field: " + Convert.ToString(row["FieldName"]));
					sb.Append("(");
					sb.Append(Convert.ToInt32(lengthTokens[0]));
					if (lengthTokens.Length > 1)
					{
						sb.Append(",");
						sb.Append(Convert.ToInt32(lengthTokens[1]));
					}
					sb.Append(") ");
				}

				if (!Convert.ToBoolean(row["AllowNull"])) 
					sb.Append("NOT ");
				sb.Append("NULL ");

				// Only an added column gets its default inline; ALTER COLUMN cannot carry a
				// constraint, so a modified column's default is re-added after the statement runs.
				if (row.RowState == DataRowState.Added && !Convert.IsDBNull(row["DefaultValue"]))
				{
					sb.Append("CONSTRAINT ");
					sb.Append(QuoteIdentifier(string.Format(this.constraintName, tableName, row["FieldName"])));
					sb.Append(" DEFAULT ('");
					sb.Append(Convert.ToString(row["DefaultValue"]).Replace("'", "''"));
					sb.Append("')");
				}
			}


			DBCommand cmd = CreateDBCommand(sb.ToString());
			cmd.ExecuteNonQuery();

			// AlterTable drops the old default before calling here, so the re-added constraint
			// does not collide with it.
			if ((row.RowState == DataRowState.Modified && !row.IsNull("DefaultValue")))
				this.AddDefaultConstraint(tableName, (string)row["FieldName"], (string)row["DefaultValue"]);
		}

		/// <summary>
		/// Builds and runs one CREATE TABLE from the field rows, with a primary key on ItemID, plus
		/// Revision when the class allows revisions, and a foreign key to tsItems(ItemID) that
		/// cascades updates. The field rows must therefore include ItemID, and Revision when
		/// needed; default values are not written here.
		/// </summary>
		public void CreateTable(DataRow Class, DataRow[] Fields, DataTable Types)
		{
			DBCommand cmd = CreateDBCommand("");
			StringBuilder command = new StringBuilder("CREATE TABLE ");
			string tableName = (string)Class["TableName"];
			command.Append(tableName);
			command.Append(" ( ");

			foreach (DataRow field in Fields) 
			{
				command.Append(QuoteIdentifier(Convert.ToString(field["FieldName"])));
				command.Append(" ");

				int typeID = Convert.ToInt32(field["DataTypeID"]);
				DataRow type = Types.Rows.Find(typeID);
				if (type == null)
					throw new Exception("Invalid data type ID: " + typeID);

				command.Append(type["SQLType"].ToString());
				// A length is written only when the type allows one; "10,2" passes, while "2,10"
				// (precision above length), "0", or a non-number, which leaves length at 0, is
				// rejected. The text is then written as given.
				if (field["Length"] != System.DBNull.Value && Convert.ToBoolean(type["AllowLength"]))
				{
					string[] tokens = ((string)field["Length"]).Split(new char[]{','});
					int length = 0, precision = 0;
					try
					{
						length = Convert.ToInt32(tokens[0]);
						precision = tokens.Length > 1 ? Convert.ToInt32(tokens[1]) : 0;
					}
					catch {}
					if (tokens.Length > 2 || precision > length || length == 0)
						throw new Exception("Invalid Length or Precision for numeric field: " + (string)field["FieldName"]);

					command.Append("(");
					command.Append((string)field["Length"]);
					command.Append(")");
				}
				command.Append(" ");

				if (!Convert.ToBoolean(field["AllowNull"]))
					command.Append("NOT ");
				command.Append("NULL ");

				command.Append(",");

			}
			// Removes the comma after the last column before the constraints are appended.
			command.Remove(command.Length - 1,1);

			command.Append(", CONSTRAINT PK_");
			command.Append(tableName);
			command.Append(" PRIMARY KEY (ItemID ");		// add ItemID to PRIMARY KEY
			if (Convert.ToBoolean(Class["AllowRevisions"]))
				command.Append(", Revision");			// add Revision if needed
			command.Append(")");

			command.Append(" ,CONSTRAINT FK_tsItems_");
			command.Append(tableName);
			command.Append(" FOREIGN KEY (ItemID) REFERENCES tsItems(ItemID) ");
			command.Append(" ON UPDATE CASCADE ");
			command.Append(" ) ");				// end of table creation statement

            cmd.CommandText = command.ToString();
			cmd.ExecuteNonQuery();
			
		}

		public void DropTable(string tableName)
		{
			// The table name is inserted unquoted.
			DBCommand cmd = CreateDBCommand("DROP TABLE " + tableName);
			cmd.ExecuteNonQuery();
		}

		/// <summary>
		/// For every changed field row, drops the existing default constraint first, so ALTER or
		/// DROP COLUMN is not blocked by it, then hands the row to AlterField. Any failure while
		/// looking up the field's info or dropping its default is swallowed, so the change itself
		/// still runs; names of deleted rows come from their original version.
		/// </summary>
		public void AlterTable(ClassInfo info, DataRow[] fields, DataTable Types)
		{
			bool bDefaultConstraintExists=false;

			string tableName = info.TableName;
			FieldCollection Fields = info.ClassFields;

			foreach (DataRow row in fields) 
			{
				if (row.RowState != DataRowState.Unchanged)
				{
					DataRowVersion version = row.RowState == DataRowState.Deleted ? DataRowVersion.Original : DataRowVersion.Default;
					int FieldID = (int)row["FieldID", version];
					string FieldName = (string)row["FieldName", version];

					FieldInfo Info = (FieldInfo)Fields[FieldName];
					
					try
					{
						string v0 = (string)Info.DefaultValue;
						bDefaultConstraintExists = (v0 != null);

						if (bDefaultConstraintExists)
						{
                            string fieldName = (string)row["FieldName", version];
							DropDefaultConstraint(tableName, fieldName);
						}
					}
					catch {}

					this.AlterField(tableName, row, Types, Info);
					FieldName = (string)row["FieldName", version];
				}
			}
		}

		/// <summary>
		/// Owner stamps in the form "ownerHash:TypeName(method signature)"; connectionSignature is
		/// set by Open and transactionSignature by BeginTransaction, and only a caller producing
		/// the same stamp can close, commit or roll back.
		/// </summary>
		private string connectionSignature = null;
		private string transactionSignature = null;
		private string connectionName;
		private string connectionString;
		private string providerName;

		private DbProviderFactory providerFactory;
		/// <summary>
		/// Resolved once: an empty or System.Data.SqlClient name, in any case, selects
		/// SqlClientFactory and fills in the name; anything else goes through DbProviderFactories,
		/// and for Mono.Data.Sqlite SqliteSupport.Prepare also runs.
		/// </summary>
		private DbProviderFactory DbProviderFactory
		{
			get
			{
				if (providerFactory == null)
				{
					string v0 = providerName;
 					if (string.IsNullOrEmpty(v0) || string.Compare(v0, "System.Data.SqlClient",true)==0)
 					{
						if (string.IsNullOrEmpty(v0))
							providerName = "System.Data.SqlClient";
                        providerFactory = System.Data.SqlClient.SqlClientFactory.Instance;
 					}
                    else
                    {
	                    providerFactory = DbProviderFactories.GetFactory(v0);
	                    if (v0 == "Mono.Data.Sqlite")
		                    SqliteSupport.Prepare();
                    }
				}
				return providerFactory;
			}
		}

        /// <summary>
        /// Static, so it serializes the cached user and folder lookups across every instance and
        /// thread.
        /// </summary>
        private static object _lock = new object();

		/// <summary>
		/// Only the first Open while no owner is recorded does work; nested calls return at once,
		/// so only the outer owner's Close closes. A connection that is not Closed and has no owner
		/// gets no stamp, and then no Close call will close it. Does nothing once the connection
		/// has been disposed and nulled.
		/// </summary>
		public void Open(object owner)
		{
			if (connectionSignature != null)
				return;

			if (connection == null)
				return;

            if (connection.State == ConnectionState.Closed)
            {
                // Restores the stored connection string if it has become empty since construction.
                if (string.IsNullOrEmpty(connection.ConnectionString))
                    connection.ConnectionString = connectionString;

				connection.Open();
				// SQLite keeps the schema's relations (ON UPDATE CASCADE) only when asked, per connection.
				// It reads uncommitted, as the transactions ask (ReadUncommitted), so a read on another
				// connection of the shared cache does not wait for a save's table locks.
				if (providerName == "Mono.Data.Sqlite")
					CreateDataCommand("PRAGMA foreign_keys = ON; PRAGMA read_uncommitted = 1").ExecuteNonQuery();
                // For OleDb, ResetState refreshes State from the underlying connection so the
                // checks below see its real status.
                if (connection is System.Data.OleDb.OleDbConnection)
                {
                    (connection as System.Data.OleDb.OleDbConnection).ResetState();
                }
                if ((connection.State & ConnectionState.Open) != ConnectionState.Open)
                {
                    // Up to ten further checks 500 ms apart, about five seconds in all, before the
                    // open is treated as failed.
                    for (int i = 0; i < 10; i++)
                    {
                        if (connection is System.Data.OleDb.OleDbConnection)
                        {
                            (connection as System.Data.OleDb.OleDbConnection).ResetState();
                        }
                        if ((connection.State & ConnectionState.Open) == ConnectionState.Open)
                            break;
                        Thread.Sleep(CLIENT_POOL_START);
                    }
                }

                if (connection is System.Data.OleDb.OleDbConnection)
                {
                    (connection as System.Data.OleDb.OleDbConnection).ResetState();
                }
                if (connection.State == ConnectionState.Open)
				{
					// The stamp uses frame 1, the method that called Open, so Close must later
					// come from that same method with the same owner object.
					StackTrace st = new StackTrace();

					// Get the caller function
					StackFrame callerFunction = st.GetFrame(1);
					MethodBase callerMethod = callerFunction.GetMethod();
					this.connectionSignature = owner.GetHashCode() + ":" + callerMethod.ReflectedType.Name + "(" + callerMethod.ToString() + ")";
				}
				else
				{
					// A connection that still will not open is logged, taken out of this thread's
					// cache and disposed, so the next GetConnection builds a new one.
					TSLogger.LogData("TeamServer.Data.DBConnection::Open", "Cannot open connection. State is " + connection.State.ToString());
                    this.connectionSignature = null;
                    this.transactionSignature = null;
                    Connections.Remove(this.connectionName);
                    connection.Dispose();
                    connection = null;
                }
			}
        }

		/// <summary>
		/// Closes only when the caller's stamp matches the one Open recorded; any other caller
		/// returns silently. Closing with an active transaction throws, and the stamp is cleared
		/// before Close so the StateChange handler does not treat the close as unexpected.
		/// </summary>
		public void Close(object owner)
		{
            if (connection == null)
                return;

            if (connection.State == ConnectionState.Closed)
                return;

            if (connectionSignature == null)
                return;

			if (connection.State == ConnectionState.Open)
			{
				StackTrace st = new StackTrace();

				// Get the caller function
				StackFrame callerFunction = st.GetFrame(1);
				MethodBase callerMethod = callerFunction.GetMethod();
				string signature = owner.GetHashCode() + ":" + callerMethod.ReflectedType.Name + "(" + callerMethod.ToString() + ")";
				if (string.Compare(signature,connectionSignature,false)==0)
				{
					if (this.currentTransaction != null)
						throw new Exception("DBConnection.Close(): Cannot close Connection - has active Transaction!");
					this.connectionSignature = null;
					this.connection.Close();
				}
			}
		}

		/// <summary>
		/// Starts a transaction only when none exists; inside an existing one the call does
		/// nothing, so the caller's work joins the outer transaction and its own Commit or Rollback
		/// will not match the stamp.
		/// </summary>
		public void BeginTransaction(object owner, IsolationLevel level)
		{
			if (this.currentTransaction != null)
				return;
			if (this.transactionSignature != null)
				return;

			// SQLite takes only ReadCommitted and Serializable; a level it refuses (ReadUncommitted)
			// becomes ReadCommitted (the connection reads uncommitted from Open).
			try { this.currentTransaction = this.connection.BeginTransaction(level); }
			catch (ArgumentException) { this.currentTransaction = this.connection.BeginTransaction(IsolationLevel.ReadCommitted); }

			StackTrace st = new StackTrace();

			// Get the caller function
			StackFrame callerFunction = st.GetFrame(1);
			MethodBase callerMethod = callerFunction.GetMethod();
			this.transactionSignature = owner.GetHashCode() + ":" + callerMethod.ReflectedType.Name + "(" + callerMethod.ToString() + ")";
		}

		/// <summary>
		/// Commits only for the stamp recorded by BeginTransaction, then disposes and clears the
		/// transaction; other callers' Commit is ignored.
		/// </summary>
		public void Commit(object owner)
		{
			if (this.currentTransaction == null)
				return;
			if (this.transactionSignature == null)
				return;

			StackTrace st = new StackTrace();

			// Get the caller function
			StackFrame callerFunction = st.GetFrame(1);
			MethodBase callerMethod = callerFunction.GetMethod();

			string signature = owner.GetHashCode() + ":" + callerMethod.ReflectedType.Name + "(" + callerMethod.ToString() + ")";
			if (string.Compare(signature, this.transactionSignature, false) == 0)
			{
				this.transactionSignature = null;
				this.currentTransaction.Commit();
				this.currentTransaction.Dispose();
				this.currentTransaction = null;
			}
		}

		/// <summary>
		/// As with Commit, an inner caller's Rollback is ignored, so undoing the work is left to
		/// the outer owner.
		/// </summary>
		public void Rollback(object owner)
		{
			if (this.currentTransaction == null)
				return;
			if (this.transactionSignature == null)
				return;

			StackTrace st = new StackTrace();

			// Get the caller function
			StackFrame callerFunction = st.GetFrame(1);
			MethodBase callerMethod = callerFunction.GetMethod();
			
			string signature = owner.GetHashCode() + ":" + callerMethod.ReflectedType.Name + "(" + callerMethod.ToString() + ")";
			if (string.Compare(signature,this.transactionSignature,false)==0)
			{
				this.transactionSignature = null;
				this.currentTransaction.Rollback();
				this.currentTransaction.Dispose();
				this.currentTransaction = null;
			}
		}

		/// <summary>
		/// Reads CurrentUserID, so it throws UnauthorizedAccessException instead of returning false
		/// when the thread has no authenticated user.
		/// </summary>
		public bool ExistsUser(int userID)
		{
			return this.CurrentUserID == userID;
		}
		
		/// <summary>
		/// Example output: "Connection 12345; State: Open; Trans: ReadCommitted".
		/// </summary>
		public override string ToString()
		{
			return string.Format("Connection {0}; State: {1}; Trans: {2}",
				this.connection.GetHashCode(),
				this.State,
				this.Transaction != null ?
				"" + Transaction.IsolationLevel : "<NoTransaction>");
		}
    }
}
