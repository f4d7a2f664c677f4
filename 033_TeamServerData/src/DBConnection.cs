/*
 * Wraps one OLE DB connection with counted nesting of opens and transactions, and holds per-thread
 * request context (user, account, licenses, GUIDs, client addresses) in thread-static fields and
 * named thread data slots. Instances come from Create, which asks ConnectionHash by connection
 * string, or from CreateNew, which builds a separate one. Every command made here is bound to the
 * wrapped connection and its current transaction. Adapter commands are generated from a schema
 * read with a TOP 0 query, new record IDs are reserved from the tsNextIDs counter table on a
 * separate connection, and schema methods emit CREATE, ALTER and DROP statements for class tables.
 * BeginTransaction/Commit/Rollback and Open/Close must be called in pairs, because the real end of
 * a transaction, and the hand-off in Close, happen only when their counters reach zero.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Collections;
using System.Data.OleDb;
using System.Threading;
using System.Text;
using System.Runtime.InteropServices;
using TeamServer.Classes.Factory;
using System.Net;

using TeamServer.Configuration;
using TeamServer.Server.Licenses;
using TeamServer.Logger;

namespace TeamServer.Data
{

    public class DBConnection
    {

        /// <summary>
        /// One process-wide monitor shared by every instance and thread; the property setters and
        /// the lazy user and folder lookups all take it.
        /// </summary>
        public static object _lock = new object();

        /// <summary>
        /// Only matches a counter row that is currently unlocked, so ExecuteNonQuery returning 1
        /// means this caller took the lock and 0 means the row is held by someone else or does not
        /// exist.
        /// </summary>
        protected const string LockStatus = "UPDATE tsNextIDs SET Locked = 1 WHERE TableName = ? and Locked = 0 ";
        protected const string UnLockUpdate = "UPDATE tsNextIDs SET Locked = 0 WHERE TableName = ?";
        /// <summary>
        /// Two statements in one batch with positional parameters in this order: table name,
        /// increment, table name. The SELECT reads NextID before the UPDATE advances it, so the
        /// value read is the first ID of the reserved block.
        /// </summary>
        protected const string GetIdForInsert = "SELECT NextID FROM tsNextIDs WHERE TableName = ?; UPDATE tsNextIDs SET NextID = NextID + ? WHERE TableName = ?;";
        protected const string ResetIdForInsert = "UPDATE tsNextIDs SET NextID = ? WHERE TableName = ?;";
        protected const string isContainerItem = "SELECT C.IsContainer FROM tsItems I , tsClasses  C WHERE I.ItemID = ? AND I.ClassID = C.ClassID";
        protected const string sqlGetClassName = "SELECT ClassName FROM tsClasses WHERE ClassID = ?";
        protected const string sqlGetTableName = "SELECT a.TableName FROM tsClasses a, tsItems b WHERE b.ItemID=? AND a.ClassID=b.ClassId";
        protected const string sqlGetClassId = "SELECT ClassID FROM tsItems WHERE ItemID=?";
        /// <summary>
        /// Adds a counter row whose first two columns come from parameters and whose third value is
        /// fixed at 0.
        /// </summary>
        protected const string sqlInsertCounter = "INSERT INTO tsNextIDs VALUES(?,?,0)";

        /// <summary>
        /// Cache for CurrentGuid, built on the first read and kept for the life of this instance.
        /// </summary>
        private byte[] dataGuid;



        /// <summary>
        /// Combines the thread's application GUID and device GUID byte by byte with XOR, giving a
        /// 16-byte value. Because the result is cached in dataGuid, changing CurrentAppGuid or
        /// CurrentDevGuid after the first read does not change what this instance returns.
        /// </summary>
        public byte[] CurrentGuid
        {
            get
            {
                if (dataGuid == null)
                {
                    byte[] appGuid;
                    byte[] devGuid;
                    int i;

                    System.Guid appGuidValue = CurrentAppGuid;
                    appGuid = appGuidValue.ToByteArray();
                    devGuid = CurrentDevGuid.ToByteArray();

                    dataGuid = new byte[appGuid.Length];

                    // Both arrays come from Guid.ToByteArray and are 16 bytes long, so indexing
                    // devGuid with appGuid's length stays in range. Example: bytes 0x0F and 0xF0
                    // give 0xFF.
                    for (i = 0; i < appGuid.Length; i++)
                    {
                        dataGuid[i] = Convert.ToByte(
                            (byte)(appGuid[i] ^ devGuid[i])
                            );
                    }
                }
                return dataGuid;
            }
        }


        /// <summary>
        /// Per-thread license objects for the request being served; ResetCurrentVariables clears
        /// all three.
        /// </summary>
        [ThreadStatic]
        public static volatile CALicense ClientAccessLicense;
        [ThreadStatic]
        public static volatile CAccLicense AccountLicense;
        [ThreadStatic]
        public static volatile CAppLicense ApplicationLicense;


        /// <summary>
        /// Per-thread cache of the user ID. Zero or a negative value means not loaded yet, and the
        /// getter reloads it from the "CurrentUser" slot.
        /// </summary>
        [ThreadStatic]
        static volatile int currentUser = 0;
        /// <summary>
        /// Reads lazily: on a cache value of zero or less, it takes the thread's "CurrentUser"
        /// named data slot. A missing slot value, or a value of 0, raises
        /// UnauthorizedAccessException, which CreateDBCommand catches when it fills in the
        /// command's user.
        /// </summary>
        public int CurrentUser
        {
            get
            {
                lock (_lock)
                {
                    if (currentUser <= 0)
                    {
                        object Obj = null;
                        LocalDataStoreSlot slot = Thread.GetNamedDataSlot("CurrentUser");
                        if (slot != null)
                            Obj = Thread.GetData(slot);
                        // A slot value that is not a boxed int would fail this cast with
                        // InvalidCastException rather than the authentication error.
                        if (Obj == null || (int)Obj == 0)
                        {
                            throw new UnauthorizedAccessException("User is not authenticated.");
                        }

                        currentUser = (int)Obj;

                    }
                }//lock
                return currentUser;
            }
            set
            {
                SetCurrentUser(value);
            }
        }//property

        /// <summary>
        /// Writes -1 to the cache, which the getter's &lt;= 0 check treats as not loaded, so the
        /// next CurrentUser read reloads from the "CurrentUser" slot.
        /// </summary>
        public static void SetCurrentUser(int i)
        {
            lock (_lock)
            {
                currentUser = -1;
            }
        }
        /// <summary>
        /// Copies the slot value into the cache right away. A missing or zero slot value leaves the
        /// cached user unchanged instead of throwing.
        /// </summary>
        public static void SetCurrentUser()
        {
            lock (_lock)
            {
                object Obj = null;
                LocalDataStoreSlot slot = Thread.GetNamedDataSlot("CurrentUser");

                if (slot != null)
                    Obj = Thread.GetData(slot);

                if (Obj != null && (int)Obj != 0) currentUser = (int)Obj;

            }
        }

        [ThreadStatic]
        static volatile int currentAccount = 1;
        /// <summary>
        /// Per-thread account ID; the setter never stores anything below 1.
        /// </summary>
        public static int CurrentAccount
        {
            get { return currentAccount; }
            set
            {
                lock (_lock)
                {
                    // Clamps to a minimum of 1: setting 0 or -5 stores 1, setting 7 stores 7.
                    if (value < 1)
                        currentAccount = 1;
                    else
                        currentAccount = value;
                }
            }
        }

        [ThreadStatic]
        static Guid currentAppGuid = Guid.Empty;
        /// <summary>
        /// Per-thread application GUID, one of the two inputs XORed by CurrentGuid.
        /// </summary>
        public static Guid CurrentAppGuid
        {
            get { return currentAppGuid; }
            set
            {
                lock (_lock)
                    currentAppGuid = value;
            }
        }

        [ThreadStatic]
        static Guid currentAppFolderGuid = Guid.Empty;
        /// <summary>
        /// Per-thread application folder GUID; it is only stored and reset here.
        /// </summary>
        public static Guid CurrentAppFolderGuid
        {
            get { return currentAppFolderGuid; }
            set
            {
                lock (_lock)
                    currentAppFolderGuid = value;
            }
        }


        [ThreadStatic]
        static Guid currentDeviceGuid = Guid.Empty;
        /// <summary>
        /// Per-thread device GUID, the second input XORed by CurrentGuid.
        /// </summary>
        public static Guid CurrentDevGuid
        {
            get { return currentDeviceGuid; }
            set
            {
                lock (_lock)
                    currentDeviceGuid = value;
            }
        }


        [ThreadStatic]
        static volatile IPAddress clientIPAddress = null;
        /// <summary>
        /// Per-thread client address; ResetCurrentVariables sets it back to null.
        /// </summary>
        public static IPAddress ClientIPAddress
        {
            get { return clientIPAddress; }
            set
            {
                lock (_lock)
                    clientIPAddress = value;
            }
        }

        [ThreadStatic]
        static volatile IPAddress clientIPAddressHeader = null;
        /// <summary>
        /// A second per-thread client address, kept apart from ClientIPAddress and reset to null
        /// with it.
        /// </summary>
        public static IPAddress ClientIPAddressHeader
        {
            get { return clientIPAddressHeader; }
            set
            {
                lock (_lock)
                    clientIPAddressHeader = value;
            }
        }

        /// <summary>
        /// Per-thread user type, NONE until a caller sets it.
        /// </summary>
        [ThreadStatic]
        public static volatile UserTypesEnum CurrentUserType = UserTypesEnum.NONE;
        [ThreadStatic]
        static volatile int appFolderID = 0;
        /// <summary>
        /// Loads lazily like CurrentUser, from the "AppFolderID" slot. A missing or zero value
        /// throws, and once a non-zero value is cached it is not read from the slot again until
        /// ResetCurrentVariables sets it back to 0.
        /// </summary>
        public int AppFolderID
        {
            get
            {
                lock (_lock)
                {
                    if (appFolderID == 0)
                    {
                        object Obj = null;
                        LocalDataStoreSlot slot = Thread.GetNamedDataSlot("AppFolderID");

                        if (slot != null)
                            Obj = Thread.GetData(slot);

                        if (Obj == null || (int)Obj == 0)
                        {
                            throw new Exception("Root folder could not be found.");
                        }
                        appFolderID = (int)Obj;
                    }
                }
                return appFolderID;
            }
        }


        /// <summary>
        /// Clears all per-thread context so a thread can serve another request. Fields are written
        /// directly, without taking _lock.
        /// </summary>
        public static void ResetCurrentVariables()
        {
            AccountLicense = null;
            appFolderID = 0;
            ApplicationLicense = null;
            ClientAccessLicense = null;
            clientIPAddress = null;
            clientIPAddressHeader = null;
            // Goes through the field, not the CurrentAccount setter, so the account becomes 0 here
            // rather than the setter's minimum of 1.
            currentAccount = 0;
            currentAppFolderGuid = Guid.Empty;
            currentAppGuid = Guid.Empty;
            currentDeviceGuid = Guid.Empty;
            currentUser = 0;
            CurrentUserType = UserTypesEnum.NONE;
            IsLinkConnection = false;
        }

        /// <summary>
        /// Per-thread flag, cleared by ResetCurrentVariables.
        /// </summary>
        [ThreadStatic]
        public static volatile bool IsLinkConnection = false;
        
        /*
		 * Member Variables
		 */
        protected IDbConnection oleDbConnection;
        /// <summary>
        /// Nesting depth of BeginTransaction calls. Only the call that brings it back to zero in
        /// Commit or Rollback ends the real transaction.
        /// </summary>
        protected int currentTransactionCount;
        protected IDbTransaction currentTransaction;

        /*
		 * Statements to drop default constraints
		 */
        private string scriptDrop = "ALTER TABLE {0} DROP CONSTRAINT {1}";
        /// <summary>
        /// Default-constraint name pattern: table tsUsers and field Email give DF__tsUsersEmail.
        /// CreateTable uses it when it adds a field's default, and the drop and add helpers use it
        /// to find that constraint again.
        /// </summary>
        private string constraintName = "DF__{0}{1}";
        /// <summary>
        /// One command reused by both default-constraint helpers; it is created on first use and
        /// its transaction is rebound on every call.
        /// </summary>
        private DBCommand cmdDefaultConstraint;

        public IDbTransaction Transaction
        {
            get
            {
                return currentTransaction;
            }
        }

        /// <summary>
        /// Uses the configured connection string from TSSettings.
        /// </summary>
        protected DBConnection()
            : this(TSSettings.ConnectionString)
        {
        }

        //constructor
        protected DBConnection(string connectionString)
        {
            oleDbConnection = new OleDbConnection(connectionString);
        }

        /// <summary>
        /// Closes the connection and removes its connection string from ConnectionHash when the
        /// object is collected. Errors are swallowed because an exception escaping a finalizer
        /// would terminate the process.
        /// </summary>
        ~DBConnection()
        {

            try
            {
                InternalClose();
                ConnectionHash.Remove(oleDbConnection.ConnectionString);
            }
            catch
            {
                //ignore
            }
        }


        /*
		 * Private Member Variables
		 */
        private ConnectionState previousConnState;
        /// <summary>
        /// Number of Open calls not yet matched by Close; Close hands the connection to
        /// ConnectionHash only when it drops to zero.
        /// </summary>
        private int opensCount;

        public ConnectionState State
        {
            get
            {
                return oleDbConnection.State;
            }
        }

        //returns db conn hash
        public static DBConnection Create(string connectionString)
        {
            // Gets the instance from ConnectionHash by connection string rather than building one,
            // so callers using the same string receive what ConnectionHash provides.
            return ConnectionHash.Get(connectionString);
        }

        //returns db conn hash
        public static DBConnection Create()
        {
            return Create(TSSettings.ConnectionString);
        }

        //returns newly created db conn 
        public static DBConnection CreateNew(string connectionString)
        {
            // Builds a separate instance without going through ConnectionHash; GetNewID relies on
            // this to keep its counter transaction apart from the caller's transaction.
            return new DBConnection(connectionString);
        }

        //returns newly created db conn
        public static DBConnection CreateNew()
        {
            return CreateNew(TSSettings.ConnectionString);
        }



        //returns  DbDATAAdapter
        public virtual DbDataAdapter CreateDataAdapter()
        {
            return new OleDbDataAdapter();
        }

        public virtual void RefreshCommandBuilder(DbCommandBuilder builder)
        {
            // The cast requires an OleDbCommandBuilder; any other builder type raises
            // InvalidCastException.
            OleDbCommandBuilder myCommands = (OleDbCommandBuilder)builder;
            myCommands.RefreshSchema();
        }

        /*
		 * This method accepts a SELECT command as a parameter and queries the
		 * database with a TOP 0 statement to create an empty datatable with the
		 * columns of the table. Next it passes that table as a parameter to the
		 * SetAdapterCommandsFromTable() method to create the UPDATE,
		 * INSERT, DELETE commands.
		 */
        public virtual void SetAdapterCommandsFromCommand(DbDataAdapter adapter, string commandText)
        {
            SetAdapterCommandsFromCommand(adapter, commandText, null);
        }

        /// <summary>
        /// Turns a caller's SELECT into a schema-only query, builds the adapter commands from it,
        /// then puts the original text back as the select command. Example: "SELECT a, b FROM
        /// tsItems i WHERE x = 1" is run as "SELECT TOP 0  a, b FROM tsItems i ", and the table is
        /// named tsItems.
        /// </summary>
        public virtual void SetAdapterCommandsFromCommand(DbDataAdapter adapter, string commandText, string[] primaryKeys)
        {
            // Only the first "SELECT" is used, matched case-insensitively; " TOP 0 " goes right
            // after its six letters.
            int wherePos = commandText.IndexOf("SELECT", StringComparison.InvariantCultureIgnoreCase);

            if (wherePos < 0) throw new Exception("Invalid SELECT statement structure. 'SELECT' is missing.");

            //SELECT TOP
            string newCommand = commandText.Insert(wherePos + 6, " TOP 0 ");

            //WHERE
            wherePos = newCommand.IndexOf("WHERE", StringComparison.InvariantCultureIgnoreCase);

            // Drops everything from the first "WHERE" on, so the schema query has no filter and no
            // parameters need binding.
            if (wherePos >= 0) newCommand = newCommand.Substring(0, wherePos);

            //FROM
            int fromPos = newCommand.IndexOf("FROM", StringComparison.InvariantCultureIgnoreCase);
            if (fromPos < 0) throw new Exception("Invalid SELECT statement structure. 'FROM' is missing.");

            char[] splitters = new char[] { ' ', ',', '\t', '\r', '\n', ';' };

            string[] tables;
            // The token after "FROM" becomes the table name. Splitting on spaces, commas, tabs,
            // line breaks and semicolons makes an alias or a second joined table a later token,
            // which is ignored.
            if (wherePos > fromPos + 4)
                tables = newCommand.Substring(fromPos + 4, wherePos - (fromPos + 4)).Split(splitters, StringSplitOptions.RemoveEmptyEntries);
            else
                tables = newCommand.Substring(fromPos + 4).Split(splitters, StringSplitOptions.RemoveEmptyEntries);

            if (tables == null || tables.Length == 0)
                throw new Exception("Could not parse the SELECT command for the table name.");

            DataTable table = new DataTable();
            table.TableName = tables[0];
            adapter.SelectCommand = (OleDbCommand)CreateDataCommand(newCommand);
            // Runs under the current transaction, which OLE DB needs when the connection has one
            // open.
            adapter.SelectCommand.Transaction = (OleDbTransaction)Transaction;
            adapter.Fill(table);

            // Fill with TOP 0 returns no rows; only the columns and their types are kept.
            table.Rows.Clear();

            // A listed key column that is not in the result throws, so a misspelled name fails
            // here rather than yielding wrong WHERE clauses later.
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

            // The same table serves as both the item table and the schema table, so every column
            // of the query takes part in the generated commands.
            SetAdapterCommandsFromTable(adapter, table, table);

            // The select command keeps the generated object but gets back the caller's full text,
            // WHERE clause included, for later Fill calls.
            adapter.SelectCommand.CommandText = commandText;
            table.Dispose();
        }

        /*
		 * This method accepts a tablename as a parameter and queries the
		 * database with a TOP 0 statement to create an empty datatable with the
		 * columns of the table. Next it passes that table as a parameter to the
		 * SetAdapterCommandsFromTable() method to create the UPDATE,
		 * INSERT, DELETE commands.
		 */
        public virtual void SetAdapterCommandsFromTable(DbDataAdapter adapter, string tableName)
        {
            SetAdapterCommandsFromTable(adapter, null, tableName);
        }

        /// <summary>
        /// Reads the full column list of tableName with a TOP 0 query and builds adapter commands
        /// for the columns that table also has. A null table means all columns are used.
        /// </summary>
        public virtual void SetAdapterCommandsFromTable(DbDataAdapter adapter, DataTable table, string tableName)
        {
            if (string.IsNullOrEmpty(tableName)) throw new Exception("Table name not specified.");

            // The table name is concatenated into the SQL text as it is given.
            IDbCommand selectCommand = CreateDataCommand(" SELECT  TOP 0  * FROM " + tableName);
            adapter.SelectCommand = (OleDbCommand)selectCommand;
            adapter.SelectCommand.Transaction = (OleDbTransaction)Transaction;

            //create dbTable
            DataTable dbTable = new DataTable();
            adapter.Fill(dbTable);
            // Clear removes any rows returned; the schema query is only there for the column list.
            dbTable.Clear();
            dbTable.TableName = tableName;

            SetAdapterCommandsFromTable(adapter, table, dbTable);
            dbTable.Dispose();
        }

        /*
		 * This method accepts a DataTable as a parameter. Create the UPDATE,
		 * INSERT, DELETE commands from this datatable for the DataAdapter.
		 */
        public virtual void SetAdapterCommandsFromTable(DbDataAdapter adapter, DataTable table)
        {
            SetAdapterCommandsFromTable(adapter, table, table.TableName);
        }

        /// <summary>
        /// Builds the adapter's SELECT, INSERT, UPDATE and DELETE with positional "?" parameters.
        /// Parameters must be added in the same order as the placeholders they fill, so SET values
        /// are added first and key values after them.
        /// </summary>
        private void SetAdapterCommandsFromTable(DbDataAdapter adapter, DataTable itemtable, DataTable dbTable)
        {
            if (dbTable == null || string.IsNullOrEmpty(dbTable.TableName)) throw new Exception("Table is either null or has no name.");
            // With no item table, the schema table supplies both the column list and the key
            // columns.
            if (itemtable == null) itemtable = dbTable;
            if (adapter == null) throw new Exception("Adapter is not set.");

            const string SELECT = " SELECT ";
            string COLUMNS = "";
            string FROM = " FROM " + dbTable.TableName;

            const string INSERT = " INSERT INTO ";
            const string INTO = " ( ";
            string INSERT_INTO = INSERT + dbTable.TableName + INTO;

            string INS_COLUMNS = "";

            const string VALUES = " ) VALUES ( ";

            const string RP = " ) ";
            const string UPDATE = " UPDATE ";
            string UPDATE_SET = UPDATE + dbTable.TableName + " SET ";

            const string WHERE = " WHERE ";
            string UPDATE_WHERE = WHERE;

            const string DELETE = " DELETE FROM ";
            string DELETE_WHERE = DELETE + dbTable.TableName + WHERE;



            COLUMNS = "";
            string INSERT_COLUMNS = "";
            string INSERT_PARAMS = "";
            string UPDATE_COLUMNS = "";

            // Each command is bound to the current transaction before any text exists; the text is
            // filled in after the loops.
            IDbCommand selectCommand = CreateDataCommand("");
            selectCommand.Transaction = Transaction;
            IDbCommand insertCommand = CreateDataCommand("");
            insertCommand.Transaction = Transaction;
            IDbCommand updateCommand = CreateDataCommand("");
            updateCommand.Transaction = Transaction;
            IDbCommand deleteCommand = CreateDataCommand("");
            deleteCommand.Transaction = Transaction;

            // Existing mappings are replaced so mappings from an earlier call do not remain.
            adapter.TableMappings.Clear();


            DataColumn column;

            DataTableMapping mapping = adapter.TableMappings.Add(itemtable.TableName, itemtable.TableName);
            mapping.ColumnMappings.Clear();
            OleDbParameter param;

            // Only columns of the schema table that the item table also has are included, in
            // schema order. Example: ItemID and Name on tsUsers give INSERT INTO tsUsers ( ItemID,
            // Name ) VALUES ( ?, ? ) and SET ItemID = ?, Name = ?.
            for (int x = 0; x < dbTable.Columns.Count; x++)
            {
                column = dbTable.Columns[x];

                if (itemtable.Columns.Contains(column.ColumnName))
                {
                    // The emptiness checks keep a comma from being written before the first
                    // included column when column 0 is missing from the item table.
                    if (x != 0)
                    {
                        if (!string.IsNullOrEmpty(COLUMNS)) COLUMNS += ", ";
                        if (!string.IsNullOrEmpty(INSERT_COLUMNS)) INSERT_COLUMNS += ", ";
                        if (!string.IsNullOrEmpty(INSERT_PARAMS)) INSERT_PARAMS += ", ";
                        if (!string.IsNullOrEmpty(UPDATE_COLUMNS)) UPDATE_COLUMNS += ", ";
                    }

                    COLUMNS += column.ColumnName;
                    INSERT_COLUMNS += column.ColumnName;
                    INSERT_PARAMS += "?";
                    UPDATE_COLUMNS += column.ColumnName + " = ? ";

                    mapping.ColumnMappings.Add(column.ColumnName, column.ColumnName);

                    // Insert and update each get their own parameter object because a parameter
                    // can belong to only one command's collection.
                    param = new OleDbParameter();
                    param.ParameterName = "@" + column.ColumnName;
                    param.OleDbType = DBCommand.ToOleDbType(column.DataType);
                    param.SourceColumn = column.ColumnName;

                    insertCommand.Parameters.Add(param);

                    param = new OleDbParameter();
                    param.ParameterName = "@" + column.ColumnName;
                    param.OleDbType = DBCommand.ToOleDbType(column.DataType);
                    param.SourceColumn = column.ColumnName;

                    updateCommand.Parameters.Add(param);
                }
            }//for x

            // UPDATE_WHERE has only " WHERE " at this point, so the statement is finished by the
            // key loop below.
            COLUMNS = SELECT + COLUMNS + FROM;
            INS_COLUMNS = INSERT_INTO + INSERT_COLUMNS + VALUES + INSERT_PARAMS + RP;
            UPDATE_WHERE = UPDATE_SET + UPDATE_COLUMNS + UPDATE_WHERE;

            // Key fallback order when the item table has no key: the key listed in ClassInfo for
            // this table name, then EntryID, then ItemID together with Revision, then ItemID
            // alone.
            if (itemtable.PrimaryKey.Length == 0)
            {
                ClassInfo info = ClassFactory.GetClassInfoByTableName(itemtable.TableName);
                if (info != null && info.PrimaryKey != null && info.PrimaryKey.Length > 0)
                {
                    DataColumn[] columns = new DataColumn[info.PrimaryKey.Length];
                    for (int i = 0; i < info.PrimaryKey.Length; i++)
                    {
                        columns[i] = itemtable.Columns[info.PrimaryKey[i]];
                    }

                    itemtable.PrimaryKey = columns;
                }
                else if (itemtable.Columns.Contains("EntryID"))
                {
                    // EntryID wins over ItemID when a table has both columns.
                    itemtable.PrimaryKey = new DataColumn[] { itemtable.Columns["EntryID"] };
                }
                else if (itemtable.Columns.Contains("ItemID"))
                {
                    if (itemtable.Columns.Contains("Revision"))
                    {
                        itemtable.PrimaryKey = new DataColumn[] { itemtable.Columns["ItemID"], itemtable.Columns["Revision"] };
                    }
                    else
                    {
                        itemtable.PrimaryKey = new DataColumn[] { itemtable.Columns["ItemID"] };
                    }
                }
            }


            // Key placeholders follow the SET placeholders in UPDATE and make up all of DELETE.
            // Example with key ItemID: UPDATE ... WHERE ItemID = ? gets a third parameter @ItemID,
            // and DELETE FROM tsUsers WHERE ItemID = ? gets one.
            for (int x = 0; x < itemtable.PrimaryKey.Length; x++)
            {
                if (x != 0)
                {
                    UPDATE_WHERE += " AND ";
                    DELETE_WHERE += " AND ";
                }
                UPDATE_WHERE += itemtable.PrimaryKey[x].ColumnName + " = ? ";
                DELETE_WHERE += itemtable.PrimaryKey[x].ColumnName + " = ? ";

                adapter.TableMappings.Add(itemtable.PrimaryKey[x].ColumnName, itemtable.PrimaryKey[x].ColumnName);

                // The key parameters use the current row value as their SourceColumn.
                param = new OleDbParameter();
                param.ParameterName = "@" + itemtable.PrimaryKey[x].ColumnName;
                param.OleDbType = DBCommand.ToOleDbType(itemtable.PrimaryKey[x].DataType);
                param.SourceColumn = itemtable.PrimaryKey[x].ColumnName;

                updateCommand.Parameters.Add(param);

                param = new OleDbParameter();
                param.ParameterName = "@" + itemtable.PrimaryKey[x].ColumnName;
                param.OleDbType = DBCommand.ToOleDbType(itemtable.PrimaryKey[x].DataType);

                param.SourceColumn = itemtable.PrimaryKey[x].ColumnName;

                deleteCommand.Parameters.Add(param);
            }

            selectCommand.CommandText = COLUMNS;
            insertCommand.CommandText = INS_COLUMNS;
            updateCommand.CommandText = UPDATE_WHERE;
            deleteCommand.CommandText = DELETE_WHERE;




            adapter.SelectCommand = (OleDbCommand)selectCommand;
            adapter.InsertCommand = (OleDbCommand)insertCommand;

            // With no key, rows cannot be addressed, so the adapter gets no UPDATE or DELETE and
            // the two unused commands are disposed; only inserts can be written back.
            if (itemtable.PrimaryKey == null || itemtable.PrimaryKey.Length == 0)
            {
                adapter.UpdateCommand = null;
                adapter.DeleteCommand = null;
                updateCommand.Dispose();
                deleteCommand.Dispose();
            }
            else
            {
                adapter.UpdateCommand = (OleDbCommand)updateCommand;
                adapter.DeleteCommand = (OleDbCommand)deleteCommand;
            }
        }

        /* returns  IDbCommand */
        public virtual IDbCommand CreateDataCommand(string sqlCommand)
        {
            // Plain OLE DB command tied to this connection and whichever transaction is open right
            // now; a transaction begun later is not attached to it.
            IDbCommand myCommand = new OleDbCommand(sqlCommand);
            myCommand.Connection = oleDbConnection;
            myCommand.Transaction = currentTransaction;
            // A timeout of 0 lets the command wait as long as the server takes.
            myCommand.CommandTimeout = 0;
            return myCommand;
        }

        /* returns  DbCommand */
        public virtual DBCommand CreateDBCommand(string sqlCommand, DataColumn[] columns, bool forUpdate)
        {
            // Adds one parameter per column, named after it, in the columns' order, which has to
            // match the "?" order in sqlCommand.
            DBCommand myCommand = CreateDBCommand(sqlCommand);

            foreach (DataColumn col in columns)
            {
                // For updates ItemID is left out, so a statement with forUpdate set must not have
                // a placeholder for it in the SET part.
                if (!forUpdate || col.ColumnName != "ItemID")
                    myCommand.AddParameter(col.ColumnName, col.DataType, col.ColumnName);
            }
            myCommand.CommandTimeout = 0;
            return myCommand;
        }

        public virtual DBCommand CreateDBCommand(string sqlCommand)
        {
            // Same binding as CreateDataCommand, but the command is wrapped by ProviderFactory
            // into a DBCommand that knows this connection.
            IDbCommand myCommand = new OleDbCommand(sqlCommand) as IDbCommand;
            myCommand.Connection = oleDbConnection;
            myCommand.Transaction = currentTransaction;

            DBCommand db = (DBCommand)ProviderFactory.CreateDBCommand(myCommand);
            db.DbConnection = this;

            // With no authenticated user on the thread CurrentUser throws; the error is ignored so
            // the command is still returned, only without the user set.
            try
            {
                db.User = CurrentUser;
            }
            catch (Exception)
            {
            }

            db.CommandTimeout = 0;
            return db;
        }

        /*
		 * This method returns a database trigger.
		 * Parameter:
		 * @classID --  the object definition identifier
		 * @table   --  the table mapped to the definition
		 */
        public virtual ITrigger GetTrigger(int classID, string tableName)
        {
            // Picks the trigger object for a class. NCFOLDER reuses the folder triggers, while
            // ITEM and NCCollection triggers are built without the table name.
            switch (classID)
            {
                case (int)DefinedClasses.ITEM:
                    return new ItemTriggers(this);
                case (int)DefinedClasses.USER:
                    return new UserTriggers(this, tableName);
                case (int)DefinedClasses.FOLDER:
                    return new FolderTriggers(this, tableName);
                case (int)DefinedClasses.USERGROUP:
                    return new UserGroupTriggers(this, tableName);
                case (int)DefinedClasses.Person:
                    return new PersonTriggers(this, tableName);

                case (int)DefinedClasses.FILE:
                    return new FileTriggers(this, tableName);

                case (int)DefinedClasses.NCCollection:
                    return new ClientAppUpdateTrigger(this);

                case (int)DefinedClasses.NCFOLDER:
                    return new FolderTriggers(this, tableName);

                case (int)DefinedClasses.ACCOUNT:
                    return new AccountTriggers(this, tableName);

                // Any other class gets the generic trigger, which is also handed the class ID.
                default:
                    return new BaseTrigger(this, classID, tableName);
            }

        }



        /*
		 * This method returns a SELECT string from
		 * the fields array ex: 'SELECT A, B, C'.
		 */
        public string FromSelect(string[] fields, string alias)
        {
            // An empty alias is treated like null; otherwise a dot is appended, so "t" becomes the
            // "t." prefix.
            if (alias != null)
            {
                if (alias.Length > 0)
                    alias += ".";
                else
                    alias = null;
            }

            // No fields selects all columns: "SELECT * " or, with alias t, "SELECT t.* ".
            if (fields == null || fields.Length == 0)
            {
                if (alias == null)
                    return "SELECT * ";
                else
                    return "SELECT " + alias + "* ";
            }
            // Example: fields A and B with alias t give "SELECT t.A, t.B", without a trailing
            // space.
            StringBuilder str = new StringBuilder("SELECT ");
            if (alias != null) str.Append(alias);
            str.Append(fields[0]);

            for (int x = 1; x < fields.Length; x++)
            {
                str.Append(", ");
                if (alias != null) str.Append(alias);
                str.Append(fields[x]);
            }
            return str.ToString();
        }

        /*
	     * This method returns a SELECT string from
	     * the fields array ex: 'SELECT A, B, C'.
	     */
        public string FormSelect(int classID, DataTable table, string alias)
        {
            // A class ID of 0 means no class filter, so every column of the table is listed.
            ClassInfo classInfo = null;
            if (classID != 0)
                classInfo = ClassFactory.GetClassInfo(classID);

            // Checked before the alias is processed, so an empty table gives "SELECT * " with no
            // alias prefix.
            if (table.Columns.Count == 0)
            {
                return "SELECT * ";
            }

            StringBuilder str = new StringBuilder("SELECT ");

            DataColumnCollection columns = table.Columns;

            if (alias != null)
            {
                if (alias.Length > 0)
                    alias += ".";
                else
                    alias = null;
            }

            if (alias != null) str.Append(alias);
            // The first column is always written, whether or not the class defines it; only the
            // columns after it go through the class filter.
            str.Append(columns[0]);

            for (int x = 1; x < columns.Count; x++)
            {
                // With class info, only columns that appear in the class's ClassFields collection
                // are kept.
                if (classInfo == null || classInfo.ClassFields.Contains(columns[x].ColumnName))
                {
                    str.Append(", ");
                    if (alias != null) str.Append(alias);
                    str.Append(columns[x].ColumnName);
                }
            }
            columns = null;

            return str.ToString();
        }

        //-----------------------------------------------------------------------
        public static int GetNewItemID()
        {
            // Reserves one ID from the tsItems counter row; a result of 0 would mean no ID was
            // returned.
            int[] ids = GetNewID("tsItems", null, "ItemID", 1);

            if (ids != null && ids.Length > 0)
                return ids[0];

            return 0;
        }


        /*
		 * This method gets the IDs for new records of the specified table
		 */
        #region GetNewID
        private static int[] GetNewID(string tableName, DataTable oldIDTable, string idFieldName, int count, DBConnection conn)
        {
            // Reserves a block of consecutive IDs from the tsNextIDs row of tableName using the
            // given connection and its own transaction, and returns them as an array.
            int resID = 0;
            int numTries = 0;
            int newIdCount = count;
            // With a table given, the count comes from its rows instead of the count argument.
            if (oldIDTable != null)
                newIdCount = oldIDTable.Rows.Count;

            if (oldIDTable != null)
            {
                for (int i = 0; i < oldIDTable.Rows.Count; i++)
                {

                    DataRow row = oldIDTable.Rows[i];
                    // Deleted rows are skipped without lowering the count, so they still count
                    // toward the IDs requested.
                    if (row.RowState == DataRowState.Deleted || row.RowState == DataRowState.Detached) continue;
                    int id = Convert.ToInt32(row[idFieldName]);
                    // Each Unchanged or Modified row already has an ID and lowers the count.
                    // Example: 5 rows, 2 Added and 3 Unchanged, reserve 2 IDs.
                    if (row.RowState != DataRowState.Added)
                        newIdCount--;
                }
            }//if


            int[] ids = new int[newIdCount];

            // Nothing to reserve returns an empty array without touching the counter table.
            if (newIdCount == 0)
                return ids;

            try
            {
                // On the first call this also opens the connection, since BeginTransaction opens
                // it when no transaction exists.
                conn.BeginTransaction();

                DBCommand dbCmd = conn.CreateDBCommand(LockStatus);
                dbCmd.AddParameter("TableName", DbType.String, tableName);

                // Up to 10 attempts 200 ms apart, about two seconds in all, to take the row lock
                // from whoever holds it.
                while (resID == 0 && numTries < 10)
                {
                    numTries++;
                    resID = dbCmd.ExecuteNonQuery();
                    if (resID == 0)
                        Thread.Sleep(200);
                }


                // The ID is read only when the lock was taken; otherwise resID stays 0 and the
                // busy error below is raised.
                if (resID > 0)
                {
                    try
                    {
                        // The counter is read and advanced by newIdCount in one batch. Example:
                        // NextID 100 and 3 IDs give 100, 101, 102, and NextID becomes 103.
                        DBCommand cmd = conn.CreateDBCommand(GetIdForInsert);
                        cmd.AddParameter("TableName", DbType.String, tableName);
                        cmd.AddParameter("CountIncrease", DbType.Int32, newIdCount);
                        cmd.AddParameter("TableName2", DbType.String, tableName);
                        cmd.Transaction = conn.Transaction;
                        // An exception from the ID read is swallowed and resID is cleared, so the
                        // "too busy" check below also catches a failed read.
                        resID = (int)cmd.ExecuteMultiCommandScalar();
                        cmd.Dispose();
                        cmd = null;
                    }
                    catch { resID = 0; }
                    finally
                    {
                        // The lock is released in finally, so a failed read still leaves the row
                        // unlocked.
                        dbCmd.CommandText = UnLockUpdate;
                        dbCmd.ExecuteNonQuery();
                    }
                }
                dbCmd.Dispose();
                dbCmd = null;
                // Commit ends the transaction, which also closes the connection through Close.
                conn.Commit();
            }
            catch
            {
                // Any failure rolls back the lock and counter changes before the exception is
                // rethrown.
                conn.Rollback();
                throw;
            }
            // resID is 0 both when the lock was never taken and when the read failed.
            if (resID == 0) throw new Exception("Unable to generate new IDs because server is too busy. Try again later.");

            int addcount = 0;
            // IDs are consecutive from the value read: resID, resID + 1, and so on up to resID +
            // newIdCount - 1.
            for (int i = 0; i < newIdCount; i++)
            {
                ids[i] = resID + addcount++;
            }
            return ids;
        }
        #endregion

        /*
		 * This method gets the IDs for new records of the specified table
		 */
        #region GetNewID
        public static int[] GetNewID(string tableName, DataTable oldIDTable, string idFieldName, int count)
        {
            int[] ids;
            // A separate connection keeps the counter update in its own transaction, committed
            // even if the caller's own transaction is later rolled back.
            DBConnection conn = CreateNew();
            conn.Open();
            try
            {
                ids = GetNewID(tableName, oldIDTable, idFieldName, count, conn);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // The connection is closed and disposed whether or not reservation succeeded.
                conn.oleDbConnection.Close();
                conn.Dispose();
            }
            return ids;
        }

        /*
		 * This method gets a single ID for a new record of the specified table
		 */
        public static int GetNewID(string tableName)
        {
            // No DataTable is passed, so idFieldName is never used and null is allowed.
            int[] ids = GetNewID(tableName, null, null, 1);
            if (ids != null && ids.Length > 0)
                return ids[0];
            return 0;
        }
        #endregion

        /// <summary>
        /// Registers a new counter row for tableName, starting at initValue and unlocked. The
        /// statement runs on the connection from Create(), not on this instance or its transaction.
        /// </summary>
        public void InsertCounter(string tableName, int initValue)
        {
            try
            {
                DBConnection c = DBConnection.Create();
                DBCommand cmd = c.CreateDBCommand(sqlInsertCounter);
                cmd.AddParameter("TableName", tableName);
                cmd.AddParameter("InitValue", initValue);

                cmd.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                throw e;
            }
        }


        public virtual void InvokeStoredProcedure(string procedureName, DbDataAdapter dataAdapter, ArrayList parameters)
        {
        }

        /// <summary>
        /// Maps a class to its default parent folder: users to RootFolder, user groups to
        /// ExternalUsersFolder, anything else to -1.
        /// </summary>
        private static int GetFolderFor(int classID)
        {
            switch (classID)
            {
                case (int)DefinedClasses.USER:
                    return (int)DefinedItems.RootFolder;
                case (int)DefinedClasses.USERGROUP:
                    return (int)DefinedItems.ExternalUsersFolder;
            }
            return -1;
        }

        /// <summary>
        /// Estimates a row's data size by summing per-value sizes and skipping nulls. Example: 5,
        /// "abc", a DateTime and DBNull give 4 + 3 + 8 = 15.
        /// </summary>
        public int CalculateSize(DataRow row)
        {
            int total = 0;
            foreach (object col in row.ItemArray)
            {
                if (col != null && !Convert.IsDBNull(col))
                {
                    // A DateTime counts as 8 bytes, a string as its character count, and an array
                    // as its element count.
                    if (col is DateTime)
                        total += 8;//time
                    else if (col.GetType() == Type.GetType("System.String"))
                        total += ((string)col).Length;
                    else if (col.GetType().IsArray)
                        total += ((Array)col).Length;
                    else
                    {
                        try
                        {
                            // Any other value counts at its unmanaged marshal size, such as 4 for
                            // an Int32; types that cannot be measured add nothing.
                            total += Marshal.SizeOf(col);
                        }
                        catch
                        {
                            total = total;
                        }
                    }
                }
            }
            return total;
        }

        private void SetDateNow(int ItemID)
        {
        }

        /// <summary>
        /// Looks up the IsContainer flag of the item's class through a join of tsItems and
        /// tsClasses.
        /// </summary>
        public bool IsContainer(int itemID)
        {
            DBCommand cmd = null;
            bool bIsContainer = false;
            try
            {
                cmd = this.CreateDBCommand(isContainerItem);
                cmd.AddParameter("ItemID", System.Data.DbType.Int32, itemID);
                // An item with no matching row gives a null scalar, which Convert.ToBoolean turns
                // into false.
                bIsContainer = Convert.ToBoolean(cmd.ExecuteScalar());
            }
            finally
            {
                if (cmd != null)
                    cmd.Dispose();
            }
            return bIsContainer;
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

        /// <summary>
        /// Reads the item's ClassID from tsItems.
        /// </summary>
        public int GetItemClass(int itemID)
        {
            DBCommand cmd = this.CreateDBCommand(sqlGetClassId);
            cmd.AddParameter("ItemID", itemID);
            object cid = cmd.ExecuteScalar();
            cmd.Dispose();
            cmd = null;
            // Convert.ToInt32 turns a null scalar into 0, so an unknown item gives class 0.
            return Convert.ToInt32(cid);
        }

        /// <summary>
        /// Finds the class table of an item through its ClassID; an unknown item gives null.
        /// </summary>
        public string GetItemClassTable(int itemID)
        {
            DBCommand cmd = this.CreateDBCommand(sqlGetTableName);
            cmd.AddParameter("ItemID", itemID);
            return (string)cmd.ExecuteScalar();
        }

        /// <summary>
        /// Reads the class name for a class ID; an unknown class gives null.
        /// </summary>
        public string nGetClassName(int classID)
        {
            DBCommand cmd = this.CreateDBCommand(sqlGetClassName);
            cmd.AddParameter("ClassID", DbType.Int32, classID);
            return (string)cmd.ExecuteScalar();
        }

        /// <summary>
        /// Drops the field's default constraint by its generated name, inside the current
        /// transaction. If no constraint has that name, the statement fails with a server error.
        /// </summary>
        private void DropDefaultConstraint(string tableName, string fieldName)
        {
            string defaultName = string.Format(constraintName, tableName, fieldName);

            if (cmdDefaultConstraint == null)
                cmdDefaultConstraint = this.CreateDBCommand("");

            cmdDefaultConstraint.CommandText = string.Format(scriptDrop, tableName, defaultName);
            // Rebound on each call because the transaction may have changed since the command was
            // created.
            cmdDefaultConstraint.Transaction = this.currentTransaction;

            cmdDefaultConstraint.ExecuteNonQuery();
        }

        /// <summary>
        /// Adds a named default constraint holding defaultValue as a quoted string literal.
        /// </summary>
        private void AddDefaultConstraint(string tableName, string fieldName, string defaultValue)
        {
            // Trailing whitespace is trimmed from the default before it is written into the SQL.
            defaultValue = defaultValue.TrimEnd();

            string defaultName = string.Format(constraintName, tableName, fieldName);

            if (cmdDefaultConstraint == null)
                cmdDefaultConstraint = this.CreateDBCommand("");
            else
                cmdDefaultConstraint.Parameters.Clear();

            StringBuilder str = new StringBuilder("ALTER TABLE ");
            str.Append(tableName);
            str.Append(" ADD CONSTRAINT ");
            str.Append(defaultName);
            str.Append(" DEFAULT ");
            str.Append("('");
            // Single quotes are doubled, so O'Neil becomes 'O''Neil' inside the literal.
            str.Append(defaultValue.Replace("'", "''"));
            str.Append("')");
            str.Append(" FOR ");
            str.Append(fieldName);

            cmdDefaultConstraint.CommandText = str.ToString();
            cmdDefaultConstraint.Transaction = this.currentTransaction;

            cmdDefaultConstraint.ExecuteNonQuery();
        }

        /// <summary>
        /// Drops a column, removing its default constraint first when the field has a default,
        /// because that constraint depends on the column.
        /// </summary>
        public void DropField(string tableName, FieldInfo field)
        {
            StringBuilder str = new StringBuilder("ALTER TABLE ");
            str.Append(tableName);

            string name = field.FieldName;
            string defValue = (string)field.DefaultValue;

            // A non-string DefaultValue would fail this cast with InvalidCastException rather than
            // being skipped.
            if (defValue != null)
            {
                DropDefaultConstraint(tableName, name);
            }

            str.Append(" DROP COLUMN ");
            str.Append(name);


            DBCommand cmd = this.CreateDBCommand(str.ToString());
            cmd.ExecuteNonQuery();
            cmd.Dispose();
            cmd = null;

        }

        /// <summary>
        /// Emits one ALTER TABLE statement for a changed field row, choosing ADD, ALTER COLUMN or
        /// DROP COLUMN from the row's state.
        /// </summary>
        private void AlterField(string tableName, DataRow field, DataTable Types, FieldInfo info)
        {
            StringBuilder str = new StringBuilder("ALTER TABLE ");
            str.Append(tableName);
            str.Append(" ");

            switch (field.RowState)
            {
                case DataRowState.Added:
                    str.Append(" ADD ");
                    break;
                case DataRowState.Modified:
                    if (info.IsBuiltin)
                    {
                        // Built-in fields cannot be altered: the pending edits are undone and no
                        // SQL is run.
                        field.RejectChanges();
                        return;
                    }

                    str.Append("ALTER COLUMN ");
                    break;
                case DataRowState.Deleted:
                    str.Append(" DROP COLUMN ");
                    break;
            }

            // A deleted row has no Current version, so its name is read from the Original version.
            str.Append(field["FieldName", field.RowState == DataRowState.Deleted ? DataRowVersion.Original : DataRowVersion.Current]);

            DataRow typeInfo;
            int DataTypeID;

            if (field.RowState != DataRowState.Deleted)
            {
                str.Append(" ");
                DataTypeID = Convert.ToInt32(field["DataTypeID"]);

                // Rows.Find needs Types to have a primary key on the data type ID.
                typeInfo = Types.Rows.Find((object)DataTypeID);

                if (typeInfo == null)
                    throw new Exception("Invalid data type ID: " + DataTypeID);

                str.Append(typeInfo["SqlType"].ToString());
                str.Append(" ");

                // Length is written as given. Example: nvarchar with Length "50" becomes "nvarchar
                // (50) NOT NULL" when AllowNull is false.
                if (!Convert.IsDBNull(field["Length"]))
                {
                    str.Append("(");
                    str.Append((string)field["Length"]);
                    str.Append(") ");
                }

                if (!Convert.ToBoolean(field["AllowNull"])) str.Append("NOT ");
                str.Append("NULL");
                str.Append(" ");

                // Only an added column gets its default inline; a modified column gets it
                // afterwards through AddDefaultConstraint, since ALTER COLUMN here carries no
                // default.
                if (field.RowState == DataRowState.Added && !Convert.IsDBNull(field["DefaultValue"]))
                {
                    str.Append("CONSTRAINT ");
                    str.Append(string.Format(constraintName, tableName, field["FieldName"]));
                    str.Append(" DEFAULT (");
                    str.Append("'");
                    str.Append(Convert.ToString(field["DefaultValue"]).Replace("'", "''"));
                    str.Append("'");
                    str.Append(")");
                }
            }

            DBCommand cmd = this.CreateDBCommand(str.ToString());
            cmd.ExecuteNonQuery();


            // Re-creates the default for an altered column; AlterTable has dropped the old
            // constraint before this runs.
            if (field.RowState == DataRowState.Modified && !field.IsNull("DefaultValue"))
                AddDefaultConstraint(tableName, (string)field["FieldName"], (string)field["DefaultValue"]);
        }

        /// <summary>
        /// Builds a CREATE TABLE for a class from its field rows, with a primary key on ItemID
        /// (plus Revision when revisions are allowed) and a foreign key to tsItems(ItemID).
        /// </summary>
        public void CreateTable(DataRow Class, DataRow[] Fields, DataTable Types)
        {
            DBCommand cmd = this.CreateDBCommand("");

            StringBuilder str = new StringBuilder("CREATE TABLE ");
            string TableName = (string)Class["TableName"];

            str.Append(TableName);
            str.Append(" ( ");

            DataRow typeInfo;
            int DataTypeID;

            foreach (DataRow field in Fields)
            {
                str.Append(field["FieldName"]);
                str.Append(" ");

                DataTypeID = Convert.ToInt32(field["DataTypeID"]);

                typeInfo = Types.Rows.Find((object)DataTypeID);

                if (typeInfo == null)
                    throw new Exception("Invalid data type ID: " + DataTypeID);

                str.Append(typeInfo["SQLType"].ToString());

                // The length is checked only for types whose AllowLength is true; for other types
                // it is silently left out.
                if (field["Length"] != DBNull.Value
                        && Convert.ToBoolean(typeInfo["AllowLength"]))
                {
                    string[] Values = ((string)field["Length"]).Split(',');
                    int val1 = 0, val2 = 0;
                    try
                    {
                        val1 = Convert.ToInt32(Values[0]);
                        val2 = Values.Length > 1 ? Convert.ToInt32(Values[1]) : 0;
                    }
                    catch { }
                    // Accepts "p" or "p,s" with p > 0 and s <= p: "10,2" passes, while "2,10",
                    // "0", "1,2,3" and text that does not parse (which leaves p at 0) throw.
                    if (Values.Length > 2 || (val2 > val1) || val1 == 0)
                        throw new Exception("Invalid Length or Precision for numeric field: " + (string)field["FieldName"]);

                    str.Append("(");
                    str.Append((string)field["Length"]);
                    str.Append(")");
                }

                str.Append(" ");

                if (!Convert.ToBoolean(field["AllowNull"])) str.Append("NOT ");
                str.Append("NULL");
                str.Append(" ");

                if (field["DefaultValue"] != DBNull.Value
                    && Convert.ToString(field["DefaultValue"]).Length > 0)
                {
                    str.Append(" DEFAULT ");
                    str.Append("'");
                    str.Append(Convert.ToString(field["DefaultValue"]).Replace("'", "''"));
                    str.Append("'");
                }
                str.Append(",");
            }

            // Removes the comma written after the last field before the constraints are appended.
            str.Remove(str.Length - 1, 1);

            // Every class table is keyed by ItemID, so the field rows must include an ItemID
            // column, and a Revision column when AllowRevisions is set.
            str.Append(", CONSTRAINT PK_" + TableName + " PRIMARY KEY (");
            str.Append("ItemID ");
            if (Convert.ToBoolean(Class["AllowRevisions"]))
            {
                str.Append(", ");
                str.Append("Revision");
            }

            str.Append(")");

            // Links each row to its item record, so rows can only exist for ItemIDs already
            // present in tsItems.
            str.Append(" ,CONSTRAINT FK_tsItems_" + TableName + " FOREIGN KEY (");
            str.Append("ItemID");
            str.Append(") REFERENCES " + "tsItems(" + "ItemID" + ") ");

            str.Append(" ) ");

            cmd.CommandText = str.ToString();
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// The table name goes into the SQL text unchanged.
        /// </summary>
        public void DropTable(string tableName)
        {
            DBCommand cmd = this.CreateDBCommand("DROP TABLE " + tableName);
            cmd.ExecuteNonQuery();
        }


        /// <summary>
        /// Applies each changed field row to the class table, dropping the field's existing default
        /// constraint before the column change.
        /// </summary>
        public void AlterTable(ClassInfo info, DataRow[] fields, DataTable Types)
        {
            bool hasDefault = false;
            string defValue;
            string tableName = info.TableName;
            FieldCollection Fields = info.ClassFields;
            FieldInfo fieldInfo;
            string name;

            foreach (DataRow field in fields)
            {
                if (field.RowState != DataRowState.Unchanged)
                {
                    // Deleted rows expose their name only through the Original version.
                    name = (string)field["FieldName", field.RowState == DataRowState.Deleted ? DataRowVersion.Original : DataRowVersion.Current];
                    fieldInfo = Fields[name];

                    // Any failure while reading the default or dropping its constraint is ignored,
                    // so the column change still runs.
                    try
                    {
                        defValue = (string)fieldInfo.DefaultValue;

                        hasDefault = (defValue != null);
                        if (hasDefault)
                        {
                            DropDefaultConstraint(tableName, name);
                        }
                    }
                    catch
                    {
                        //ignore
                    }
                    AlterField(tableName, field, Types, fieldInfo);
                }
            }
        }

        /// <summary>
        /// The default isolation level is ReadUncommitted, so reads can see changes that other
        /// transactions have not yet committed.
        /// </summary>
        public void BeginTransaction()
        {
            BeginTransaction(IsolationLevel.ReadUncommitted);
        }

        public void BeginTransaction(IsolationLevel level)
        {
            // Only the outermost call opens the connection and starts a real transaction; nested
            // calls just raise the depth.
            if (this.currentTransaction == null)
            {
                this.Open();

                this.currentTransaction = this.oleDbConnection.BeginTransaction(level);
            }

            this.currentTransactionCount++;
        }//BeginTransaction


        public void Commit()
        {
            if (this.currentTransaction == null)
                return;

            // Example: two BeginTransaction calls give depth 2; the first Commit drops it to 1 and
            // returns, and the second commits for real.
            if (--this.currentTransactionCount > 0)
                return;

            try
            {
                this.currentTransaction.Commit();
            }
            catch (Exception e)
            {
                TSLogger.LogError("DBConnection.Commit()", e);
                throw;
            }
            // After the outermost commit the connection goes through Close, matching the Open done
            // by BeginTransaction.
            Close();

            this.currentTransaction = null;
        } // Commit

        /// <summary>
        /// Counts down like Commit, so an inner Rollback does nothing until the outermost call,
        /// which rolls back all nested work together.
        /// </summary>
        public void Rollback()
        {
            if (this.currentTransaction == null)
                return;

            if (--this.currentTransactionCount > 0)
                return;

            try
            {
                this.currentTransaction.Rollback();
            }
            catch (Exception e)
            {
                TSLogger.LogError("DBConnection.Rollback()", e);
                throw;
            }
            Close();

            this.currentTransaction = null;
        }//Rollback


        /// <summary>
        /// Closes and disposes the underlying connection and removes its connection string from
        /// ConnectionHash. The null check makes a second call a no-op.
        /// </summary>
        public void Dispose()
        {
            if (this.oleDbConnection != null)
            {
                if (oleDbConnection.State != ConnectionState.Closed)
                    this.oleDbConnection.Close();

                // The connection string is read before Dispose and the null assignment, while the
                // object can still supply it.
                ConnectionHash.Remove(oleDbConnection.ConnectionString);
                this.oleDbConnection.Dispose();
                this.oleDbConnection = null;
            }
        }

        /// <summary>
        /// Every call counts toward opensCount, even when the connection is already open, so each
        /// Open needs a matching Close.
        /// </summary>
        public void Open()
        {
            opensCount++;

            if ((oleDbConnection.State & ConnectionState.Open) != ConnectionState.Open)
            {
                oleDbConnection.Open();
                // If the state is not Open right after Open(), the state is polled up to 20 times
                // 50 ms apart, about one second, without calling Open again; the method returns
                // after that even if it never opened.
                if ((oleDbConnection.State & ConnectionState.Open) != ConnectionState.Open)
                {
                    // retry 20 times if needed
                    for (int count = 0; count < 20; count++)
                    {
                        if ((oleDbConnection.State & ConnectionState.Open) == ConnectionState.Open)
                            break;
                        else
                            Thread.Sleep(50);
                    }
                }
            }
        }

        /// <summary>
        /// Counts down opens. Only at zero is the connection handed to
        /// ConnectionHash.ConnectionClose; extra Close calls keep the count at 0 and hand it over
        /// again.
        /// </summary>
        public void Close()
        {
            if (opensCount > 0)
                opensCount--;

            if (opensCount == 0)
            {
                ConnectionHash.ConnectionClose(this);
            }
        } // Close

        /// <summary>
        /// Closes the underlying connection at once, without looking at opensCount or
        /// ConnectionHash.
        /// </summary>
        internal void InternalClose()
        {
            if (this.oleDbConnection != null)
            {
                if ((this.oleDbConnection.State & ConnectionState.Open) == ConnectionState.Open)
                    this.oleDbConnection.Close();
            }
        }

        /// <summary>
        /// Looks for the user ID in tsUsers first and then in tsTempUsers, using the same parameter
        /// for both queries.
        /// </summary>
        public bool ExistsUser(int userID)
        {
            string sql = " SELECT COUNT(*) FROM tsUsers WHERE ItemID = ?";

            DBCommand cmd = CreateDBCommand(sql);
            cmd.AddParameter("UserID", userID);

            int iRes = (int)cmd.ExecuteScalar();

            // The second query runs only when tsUsers has no match; a match in either table
            // returns true.
            if (iRes == 0)
            {
                cmd.CommandText = " SELECT Count(*) FROM tsTempUsers WHERE ItemID = ? ";
                iRes = (int)cmd.ExecuteScalar();
            }
            cmd.Dispose();
            cmd = null;
            return (iRes > 0);

        }

        /// <summary>
        /// Diagnostic summary for logs: connection hash code, state, open count, transaction
        /// isolation level and transaction depth.
        /// </summary>
        public override string ToString()
        {
            string resFormat = "Connection {0}; State: {1}; Opened {2} times; Trans: {3}; TransOpens: {4};";

            return string.Format(resFormat,
                /*0*/oleDbConnection.GetHashCode(),
                /*1*/State,
                /*2*/opensCount,
                /*3*/(Transaction != null) ? "" + Transaction.IsolationLevel : "<NoTransaction>",
                /*4*/currentTransactionCount
                );

        }

    }
}
