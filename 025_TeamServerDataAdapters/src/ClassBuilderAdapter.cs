/*
 * Reads and writes class definitions (rows of tsClasses) and their field definitions (rows of
 * tsClassFields) through two DbDataAdapters that share one lazily obtained DBConnection. The
 * constructor builds the insert, update and delete commands once, using named @ placeholders for
 * Access and positional ? placeholders for other clients. The read methods reuse cached DBCommand
 * fields: they rebind each one to the current connection and transaction, rebuild its text from a
 * field list checked by CheckFieldList, and fill a DataTable or DataSet. Update applies the
 * deleted, then the added, then the modified rows of a DataSet inside one transaction, then alters
 * physical tables and commits. Through all of this it keeps the in-memory ClassFactory registry in
 * step with the database.
 */
using System;
using System.Collections;
using System.Data;
using System.Text;
using System.Text.RegularExpressions;
using TeamServer.Interfaces;
using TeamServer.Data;
using TeamServer.Classes.Factory;
using TeamServer.Configuration;
using TeamServer.Utils;
using System.ComponentModel;

namespace TeamServer.DataAdapters
{
    /// <summary>
    /// This class is responsible for filling datasets with class and field values
    /// </summary>
    public class ClassBuilderAdapter : System.MarshalByRefObject, IClassBuilderAdapter, IGenericAdapter
    {
        /// <summary>
        /// Adapter for class rows. Its table mapping sends the default "Table" source to tsClasses,
        /// so fills land in and updates read from a table of that name. Each read method swaps its
        /// SelectCommand. The insert command is attached in the constructor, and the update and
        /// delete commands are attached just before each write.
        /// </summary>
        private System.Data.Common.DbDataAdapter classBuildAdapter = null;
        /// <summary>
        /// Adapter for field rows, mapped to tsClassFields. The constructor attaches its update and
        /// insert commands. UpdateChanges and UpdateDeleted also attach the delete command, and
        /// every FillFields overload replaces its SelectCommand.
        /// </summary>
        private System.Data.Common.DbDataAdapter fieldBuildAdapter = null;

        // DataSet table names
        const string dsClass = "tsClasses";
        /// <summary>
        /// The same string is used in UpdateNew as the name of the class-to-field DataRelation, so
        /// a DataSet passed to the write methods must name that relation tsClassFields.
        /// </summary>
        const string dsField = "tsClassFields";

        // Table names
        const string tblClass = "tsClasses";
        /// <summary>
        /// Besides naming the table, UpdateNew also passes this value to GetChildRows as a relation
        /// name.
        /// </summary>
        protected const string tblField = "tsClassFields";

        // Relation names
        const string relClassField = "tsClassFields";

        // Predefined SQL

        protected DBCommand cmdSelect = null;

        /// <summary>
        /// Cached select commands, created on first use and later only rebound. Overloads share
        /// them: GetClass and Fill(int, string) both use cmdSelectClass, and both FillBuiltIn
        /// overloads use cmdSelectClassBI. So whichever method runs first decides how the shared
        /// command and its parameter are created.
        /// </summary>
        protected DBCommand cmdSelectClass = null;
        protected DBCommand cmdSelectClassGUID = null;
        protected DBCommand cmdSelectClassName = null;

        /// <summary>
        /// cmdSelectClasses backs Fill(int[], string), cmdSelectClassBI backs the FillBuiltIn
        /// overloads, and cmdSelectClassEx backs FillExtensions.
        /// </summary>
        protected DBCommand cmdSelectClasses = null;
        protected DBCommand cmdSelectClassBI = null;
        protected DBCommand cmdSelectClassEx = null;


        protected DBCommand cmdSelectClassField = null;
        protected DBCommand cmdSelectClassFieldMultiple = null;
        /// <summary>
        /// Write commands built once in the constructor and rebound to the current connection and
        /// transaction before each use.
        /// </summary>
        protected DBCommand cmdUpdateClass = null;
        protected DBCommand cmdInsertClass = null;
        protected DBCommand cmdInsertField = null;
        protected DBCommand cmdDeleteField = null;
        protected DBCommand cmdDeleteClass = null;
        protected DBCommand cmdUpdateField = null;

        protected virtual string sqlSelectClassField
        {
            get
            {
                return "SELECT * FROM tsClassFields WHERE ClassID = ?";
            }
        }

        /// <summary>
        /// The {0} placeholder receives the output of Functions.GetInParametersString for the
        /// requested class IDs in FillFields(int[]).
        /// </summary>
        protected virtual string sqlSelectClassFieldMultiple
        {
            get
            {
                return "SELECT * FROM tsClassFields WHERE ClassID IN ({0})";
            }
        }

        /// <summary>
        /// Backing field for the Connection property. UpdateNew, Fill(string) and FillFields
        /// declare locals of the same name that hide it.
        /// </summary>
        DBConnection conn = null;
        /// <summary>
        /// Gets ID of the class used by this Adapter
        /// </summary>
        /// <value></value>
        public int ClassID
        {
            get
            {
                return 15;
            }
        }

        private DbDataAdapterHelper dataAdapterHelper = null;
        /// <summary>
        /// Creates the helper on first access and reuses it for every fill and update made by this
        /// instance.
        /// </summary>
        private DbDataAdapterHelper DataAdapterHelper
        {
            get
            {
                if (dataAdapterHelper == null)
                    dataAdapterHelper = new DbDataAdapterHelper();
                return dataAdapterHelper;
            }
        }

        DataTable types = null;

        /// <summary>
        /// Cached data types
        /// </summary>
        private DataTable DataTypes
        {
            // Loads tsDataTypes on the first access only. Later calls return the same table until
            // Dispose clears it. The table is handed to CreateTable and AlterTable when physical
            // tables are built or changed.
            get
            {
                if (types == null)
                {
                    types = new DataTable("DataTypes");
                    DBCommand cmdTypeSelect = null;
                    try
                    {
                        string sqlSelectTypes = "SELECT * FROM tsDataTypes";
                        cmdTypeSelect = Connection.CreateDBCommand(sqlSelectTypes);
                        this.DataAdapterHelper.FillDataTable(types, cmdTypeSelect, this.Connection);
                        // Marks EntryID as the primary key, so rows can be looked up by key and
                        // duplicate EntryID values are rejected.
                        types.Constraints.Add("PK", types.Columns["EntryID"], true);
                    }
                    finally
                    {
                        // The temporary command is disposed in the finally block, so it is
                        // released whether or not the fill succeeded.
                        if (cmdTypeSelect != null)
                        {
                            cmdTypeSelect.Dispose();
                            cmdTypeSelect = null;
                        }
                    }
                }
                return types;
            }
        }

        /// <summary>
        /// Returns the cached table itself, so rows a caller adds or removes are seen by every
        /// later caller and by table creation.
        /// </summary>
        public DataTable GetDataTypes()
        {
            return DataTypes;
        }

        public DBConnection Connection
        {
            get
            {
                // The connection comes from DBConnection.GetConnection on first use. The setter
                // can inject another one; methods that run later pick it up because they rebind
                // their commands to Connection.Connection and Connection.Transaction before
                // running them.
                if (conn == null)
                    conn = DBConnection.GetConnection(TSSettingsEx.DbConnectionSettings);
                return conn;
            }
            set
            {
                conn = value;
            }
        }

        /// <summary>
        /// Gets table name
        /// </summary>
        /// <value></value>
        public string TableName
        {
            get
            {
                return "tsClasses";
            }
        }

        /// <summary>
        /// Reads Connection while building the commands, so constructing an instance already
        /// obtains the default connection. The setter can replace it only afterwards.
        /// </summary>
        public ClassBuilderAdapter()
        {
            classBuildAdapter = Connection.CreateDataAdapter();
            // Without this mapping the adapter would fill and update a table named "Table" instead
            // of tsClasses.
            classBuildAdapter.TableMappings.Add("Table", tblClass);

            fieldBuildAdapter = Connection.CreateDataAdapter();
            fieldBuildAdapter.TableMappings.Add("Table", tblField);

            string cmdText = null;

            // The Access and non-Access texts differ only in placeholder style. For ? placeholders
            // the parameters are matched by position, so the AddParameter calls below must follow
            // the order of the placeholders in the text.
            if (Connection.DbClient == DbClient.Access)
            {
                cmdText = "UPDATE tsClasses SET Description = @Description, AllowRevisions = @AllowRevisions, IsContainer = @IsContainer WHERE ClassID = @ClassID";
            }
            else
            {
                cmdText = "UPDATE tsClasses SET Description = ?, AllowRevisions = ?, IsContainer = ? WHERE ClassID = ?";
            }
            cmdUpdateClass = Connection.CreateDBCommand(cmdText);

            cmdUpdateClass.AddParameter("@Description", DbType.String, 0, "Description");
            cmdUpdateClass.AddParameter("@AllowRevisions", DbType.Boolean, 0, "AllowRevisions");
            cmdUpdateClass.AddParameter("@IsContainer", DbType.Boolean, 0, "IsContainer");
            // ClassID is added last because it fills the WHERE placeholder, which comes after the
            // three SET placeholders.
            cmdUpdateClass.AddParameter("@ClassID", DbType.Int32, 4, "ClassID");

            // The field update changes only the descriptive and typing columns. FieldName and
            // Builtin are not in the SET list, so an update never renames a field or changes its
            // built-in flag.
            if (Connection.DbClient == DbClient.Access)
            {
                cmdText = "UPDATE tsClassFields SET FriendlyName = @FriendlyName, AllowNull = @AllowNull, DefaultValue = @DefaultValue, Description = @Description, DataTypeID = @DataTypeID, Length = @Length WHERE FieldID = @FieldID";
            }
            else
            {
                cmdText = "UPDATE tsClassFields SET FriendlyName = ?, AllowNull = ?, DefaultValue = ?, Description = ?, DataTypeID = ?, Length = ? WHERE FieldID = ?";
            }
            cmdUpdateField = Connection.CreateDBCommand(cmdText);

            cmdUpdateField.AddParameter("@FriendlyName", DbType.String, 0, "FriendlyName");
            cmdUpdateField.AddParameter("@AllowNull", DbType.Boolean, 0, "AllowNull");
            cmdUpdateField.AddParameter("@DefaultValue", DbType.String, 0, "DefaultValue");
            cmdUpdateField.AddParameter("@Description", DbType.String, 0, "Description");
            cmdUpdateField.AddParameter("@DataTypeID", DbType.Int32, 4, "DataTypeID");
            cmdUpdateField.AddParameter("@Length", DbType.String, 4, "Length");
            cmdUpdateField.AddParameter("@FieldID", DbType.Int32, 4, "FieldID");

            // Only the field adapter gets its update command here. The class adapter receives
            // cmdUpdateClass later, in UpdateChanges.
            fieldBuildAdapter.UpdateCommand = cmdUpdateField.Command;

            // Twelve columns and twelve parameters. The parameters are added below in the same
            // order as the column list, which the positional form needs.
            if (Connection.DbClient == DbClient.Access)
            {
                cmdText = "INSERT INTO tsClasses (ClassID, ClassGUID, BaseClassID, OwnerID, ClassName, TableName," +
                    "Builtin,AllowRevisions,Description,isContainer, isItemClass, TableAlias) " +
                    "VALUES(@ClassID,@ClassGUID,@BaseClassID,@OwnerID,@ClassName,@TableName,@Builtin," +
                    "@AllowRevisions,@Description,@IsContainer,@IsItemClass,@TableAlias)";
            }
            else
            {
                cmdText = "INSERT INTO tsClasses (ClassID, ClassGUID, BaseClassID, OwnerID, ClassName ,TableName," +
                    "Builtin,AllowRevisions,Description,isContainer, isItemClass, TableAlias) " +
                    "VALUES(?,?,?,?,?,?,?,?,?,?,?,?)";
            }
            cmdInsertClass = Connection.CreateDBCommand(cmdText);

            cmdInsertClass.AddParameter("@ClassID", DbType.Int32, 4, "ClassID");
            cmdInsertClass.AddParameter("@ClassGUID", DbType.String, 36, "ClassGUID");
            cmdInsertClass.AddParameter("@BaseClassID", DbType.Int32, 4, "BaseClassID");
            cmdInsertClass.AddParameter("@OwnerID", DbType.Int32, 4, "OwnerID");
            cmdInsertClass.AddParameter("@ClassName", DbType.String, 50, "ClassName");
            cmdInsertClass.AddParameter("@TableName", DbType.String, 50, "TableName");
            cmdInsertClass.AddParameter("@Builtin", DbType.Boolean, 1, "Builtin");
            cmdInsertClass.AddParameter("@AllowRevisions", DbType.Boolean, 1, "AllowRevisions");
            cmdInsertClass.AddParameter("@Description", DbType.String, 128, "Description");
            cmdInsertClass.AddParameter("@IsContainer", DbType.Boolean, 1, "IsContainer");
            cmdInsertClass.AddParameter("@IsItemClass", DbType.Boolean, 1, "IsItemClass");
            cmdInsertClass.AddParameter("@TableAlias", DbType.String, 8, "TableAlias");

            // Attached now so UpdateNew and the adapter updates in CreateItem and Update can
            // insert class rows without further setup.
            classBuildAdapter.InsertCommand = cmdInsertClass.Command;

            if (Connection.DbClient == DbClient.Access)
            {
                // Ten columns. The field IDs and class IDs come from the rows being inserted, not
                // from the database.
                cmdText = "INSERT INTO tsClassFields (FieldID, ClassID, Builtin, FieldName, FriendlyName, DataTypeID, Length, AllowNull, DefaultValue, Description) VALUES (@FieldID,@ClassID,@Builtin,@FieldName,@FriendlyName,@DataTypeID,@Length,@AllowNull,@DefaultValue,@Description)";
            }
            else
            {
                cmdText = "INSERT INTO tsClassFields (FieldID, ClassID, Builtin, FieldName, FriendlyName, DataTypeID, Length, AllowNull, DefaultValue, Description) VALUES (?,?,?,?,?,?,?,?,?, ?)";
            }
            cmdInsertField = Connection.CreateDBCommand(cmdText);


            cmdInsertField.AddParameter("@FieldID", DbType.Int32, 4, "FieldID");
            cmdInsertField.AddParameter("@ClassID", DbType.Int32, 4, "ClassID");
            cmdInsertField.AddParameter("@Builtin", DbType.Boolean, 1, "Builtin");
            cmdInsertField.AddParameter("@FieldName", DbType.String, 50, "FieldName");
            cmdInsertField.AddParameter("@FriendlyName", DbType.String, 50, "FriendlyName");

            cmdInsertField.AddParameter("@DataTypeID", DbType.Int32, 32, "DataTypeID");
            cmdInsertField.AddParameter("@Length", DbType.String, 32, "Length");
            cmdInsertField.AddParameter("@AllowNull", DbType.Boolean, 1, "AllowNull");
            cmdInsertField.AddParameter("@DefaultValue", DbType.String, 32, "DefaultValue");
            cmdInsertField.AddParameter("@Description", DbType.String, 32, "Description");

            // Attached now so new field rows can be inserted in the same update pass as their
            // classes.
            fieldBuildAdapter.InsertCommand = cmdInsertField.Command;



            // The Builtin = 0 condition means this statement never removes a built-in field, even
            // when its row is marked deleted.
            if (Connection.DbClient == DbClient.Access)
            {
                cmdText = "DELETE FROM tsClassFields WHERE FieldID = @FieldID AND Builtin = 0";
            }
            else
            {
                cmdText = "DELETE FROM tsClassFields WHERE FieldID = ? AND Builtin = 0";
            }
            // Built here but attached to the field adapter only in UpdateChanges and
            // UpdateDeleted.
            cmdDeleteField = Connection.CreateDBCommand(cmdText);

            cmdDeleteField.AddParameter("@FieldID", DbType.Int32, 4, "FieldID");

            // Two statements in one command. The class's field rows are removed first, then the
            // class row itself, but only when the class is not built-in. Both placeholders take
            // the same ClassID.
            if (Connection.DbClient == DbClient.Access)
            {
                cmdText = "DELETE FROM tsClassFields WHERE ClassID = @FieldClassID;" +
                    "DELETE FROM tsClasses WHERE ClassID = @ClassID and Builtin = 0;";
            }
            else
            {
                cmdText = "DELETE FROM tsClassFields WHERE ClassID = ?;" +
                    "DELETE FROM tsClasses WHERE ClassID = ? and Builtin = 0;";
            }
            cmdDeleteClass = Connection.CreateDBCommand(cmdText);

            // ClassID is added twice because each of the two statements has its own placeholder.
            cmdDeleteClass.AddParameter("@FieldClassID", DbType.Int32, 4, "ClassID");
            cmdDeleteClass.AddParameter("@ClassID", DbType.Int32, 4, "ClassID");

            // The trigger object lives as long as the adapter. Its Connection is reassigned before
            // every BeforeUpdate or BeforeDelete call.
            trigger = new ClassBuildTriggers(Connection);
        }

        #region Single item operations

        /// <summary>
        /// This method returns class provided class ID
        /// </summary>
        /// <param name="classID">ID of a class</param>
        public DataTable GetItem(int classID)
        {
            return GetClass(classID);
        }

        /// <summary>
        /// This method returns class ID based one class GUID
        /// </summary>
        /// <param name="classGUID">GUID of a class</param>
        /// <returns>Class ID</returns>
        public int GetClassID(Guid classGUID)
        {
            // Looks up a class's ID by its GUID text. Convert.ToString on a Guid gives the
            // 36-character hyphenated form. Returns 0 when no row matches or the value is DBNull,
            // which is why CheckExistance treats 0 as "not found". The (int) cast needs the scalar
            // to be a boxed Int32; any other numeric type throws InvalidCastException.
            string sql = null;
            if (Connection.DbClient == DbClient.Access)
            {
                sql = "SELECT ClassID FROM tsClasses WHERE ClassGUID LIKE @ClassGUID";
            }
            else
            {
                sql = "SELECT ClassID FROM tsClasses WHERE ClassGUID LIKE ?";
            }
            DBCommand cmd = Connection.CreateDBCommand(sql);
            cmd.AddParameter("@ClassGUID", Convert.ToString(classGUID));
            object classID = cmd.ExecuteScalar();
            if ((classID != null) && (classID != DBNull.Value))
                return (int)classID;
            return 0;
        }

        /// <summary>
        /// This method performs a GetClassID operation and checks it output,
        /// returning false if invalid value is returned
        /// </summary>
        /// <param name="classGUID">GUID of a class</param>
        /// <returns>True if class exists, otherwise false</returns>
        public bool CheckExistance(Guid classGUID)
        {
            // Each call runs a database query, so looping over many GUIDs costs one round trip per
            // GUID.
            return (GetClassID(classGUID) != 0);
        }

        /// <summary>
        /// This method returns class definition for requested class
        /// </summary>
        /// <param name="classID">ID of a class</param>
        /// <returns></returns>
        public DataTable GetClass(int classID)
        {
            return GetClass(classID, null);
        }

        /// <summary>
        /// This method returns class definition for requested class
        /// </summary>
        /// <param name="classGUID">GUID of a class</param>
        /// <returns></returns>
        public DataTable GetClass(Guid classGUID)
        {
            // An unknown GUID yields ID 0, so the following query looks up ClassID 0 instead of
            // failing.
            int classID = GetClassID(classGUID);
            return GetClass(classID, null);
        }

        /// <summary>
        /// This method returns class definition for requested class
        /// </summary>
        /// <param name="classID">ID of a class</param>
        /// <param name="fieldList">list of fields</param>
        public DataTable GetClass(int classID, string fieldList)
        {
            // Requires only that the current user exists, not any group membership. The result
            // table is named after TableName.
            if (!Connection.ExistsUser(Connection.CurrentUserID))
            {
                throw new UnauthorizedAccessException();
            }
            System.Data.DataTable result = new DataTable(this.TableName);

            // The first call creates cmdSelectClass with its @ClassID parameter. Later calls,
            // including calls that follow Fill(int, string), rebind it and set the parameter
            // value.
            if (cmdSelectClass == null)
            {
                if (fieldList == null)
                    fieldList = "*";

                string sqlSelectClass = null;
                if (Connection.DbClient == DbClient.Access)
                {
                    sqlSelectClass = "SELECT {0} FROM tsClasses WHERE ClassID = @ClassID";
                }
                else
                {
                    sqlSelectClass = "SELECT {0} FROM tsClasses WHERE ClassID = ?";
                }
                sqlSelectClass = string.Format(sqlSelectClass, CheckFieldList(fieldList));

                cmdSelectClass = Connection.CreateDBCommand(sqlSelectClass);
                cmdSelectClass.AddParameter("@ClassID", classID);
            }
            else
            {
                cmdSelectClass.Connection = Connection.Connection;
                cmdSelectClass.Transaction = Connection.Transaction;
                ((IDbDataParameter)cmdSelectClass.Parameters["@ClassID"]).Value = classID;
            }
            // The text is rebuilt on every call, so this call's field list applies even when the
            // cached command was created with another one. For example, fieldList "ClassID,
            // ClassName" on a non-Access client gives "SELECT ClassID, ClassName FROM tsClasses
            // WHERE ClassID = ?".
            cmdSelectClass.CommandText = string.Format(Connection.DbClient == DbClient.Access ? "SELECT {0} FROM tsClasses WHERE ClassID = @ClassID" : "SELECT {0} FROM tsClasses WHERE ClassID = ?", CheckFieldList(fieldList ?? "*"));

            classBuildAdapter.SelectCommand = cmdSelectClass.Command;
            DataAdapterHelper.FillDataTable(result, classBuildAdapter, Connection);
            return result;
        }

        /// <summary>
        /// Adds a missing column with the type named by its string. An existing column keeps its
        /// type. In both cases the column is made writable so it can receive values before the rows
        /// are inserted.
        /// </summary>
        protected void checkColumn(DataTable table, string column, string type)
        {
            if (!table.Columns.Contains(column))
                table.Columns.Add(column, Type.GetType(type));
            table.Columns[column].ReadOnly = false;
        }

        /// <summary>
        /// Prepares added class rows for insertion. It binds the insert commands, makes sure the
        /// columns the insert statements read are present, drops rows for classes whose GUID
        /// already exists, creates the physical table of each remaining new class, and registers
        /// that class with ClassFactory. The actual row inserts are done afterwards by the caller.
        /// </summary>
        protected Identifiers[] UpdateNew(DataSet ds)
        {
            Identifiers[] ids = new Identifiers[2];
            DBConnection conn = this.Connection;

            try
            {
                ArrayList newFields = new ArrayList();
                ArrayList newClasses = new ArrayList();

                classBuildAdapter.InsertCommand.Connection = conn.Connection;
                classBuildAdapter.InsertCommand.Transaction = conn.Transaction;
                fieldBuildAdapter.InsertCommand.Connection = conn.Connection;
                fieldBuildAdapter.InsertCommand.Transaction = conn.Transaction;

                ids[0].TableName = tblField;
                ids[1].TableName = tblClass;

                DataTable classes = ds.Tables[dsClass];
                DataTable fields = ds.Tables[dsField];
                // The class and field insert statements read these columns, so they are added when
                // a DataSet built on the client lacks them.
                checkColumn(classes, "Builtin", "System.Boolean");
                checkColumn(fields, "Builtin", "System.Boolean");
                checkColumn(classes, "TableName", "System.String");
                checkColumn(classes, "TableAlias", "System.String");
                checkColumn(classes, "IsItemClass", "System.Boolean");

                // The first pass runs over every class row, before any table is created, so
                // classes that already exist never reach CreateTable.
                foreach (DataRow rowClass in ds.Tables[dsClass].Rows) //	Insert all classes
                {
                    if (rowClass.RowState == DataRowState.Added)
                    {
                        // ClassGUID must hold a string here. The cast throws InvalidCastException
                        // for any other type, and a string that is not a GUID makes the Guid
                        // constructor throw FormatException.
                        System.Guid guid = new Guid((string)rowClass["ClassGUID"]);
                        // Accept changes if class has already existed.
                        if (CheckExistance(guid))
                        {
                            // AcceptChanges turns Added rows into Unchanged ones, so the later
                            // loops and the adapter updates skip this class and its fields rather
                            // than inserting them again.
                            rowClass.AcceptChanges();
                            DataRow[] fields_ = rowClass.GetChildRows(ds.Relations[dsField]);
                            foreach (DataRow rowField in fields_)
                                rowField.AcceptChanges();
                        }
                    }
                }

                foreach (DataRow row in classes.Rows)
                {
                    DataRow[] childFields;

                    if (row.RowState == DataRowState.Added)
                    {
                        // Takes the child rows through the first relation in the DataSet, which
                        // must be the class-to-field relation.
                        childFields = row.GetChildRows(ds.Relations[0]);

                        if (childFields == null)
                            throw new Exception("Wrong class information");
                        else // Else create the table and all the columns.
                            conn.CreateTable(row, childFields, DataTypes);
                    }
                }

                // Instantiate new classes
                foreach (DataRow row in classes.Rows)
                    if (row.RowState == DataRowState.Added)
                    {
                        // Registers the class only if ClassFactory does not already know its ID,
                        // so a class is never registered twice.
                        if (ClassFactory.GetClassInfo(Convert.ToInt32(row["ClassID"])) == null)
                            ClassFactory.RegisterClass(row, row.GetChildRows(tblField));
                    }

                // Index 0 carries the field table's identifiers and index 1 the class table's.
                // Update's error handler finds the class entries by TableName.
                ids[0].IDs = MakeIDArray(newFields);
                ids[1].IDs = MakeIDArray(newClasses);
            }
            catch (Exception ex) { throw ex; }
            return ids;
        }

        /// <summary>
        /// Copies the list into a typed array, so a list of n items gives an array of n, and an
        /// empty list gives an empty array. Each element must be an IDPair, or the cast throws
        /// InvalidCastException. The list passed in is cleared.
        /// </summary>
        private IDPair[] MakeIDArray(ArrayList pairs)
        {
            IDPair[] ids = new IDPair[pairs.Count];
            for (int i = 0; i < pairs.Count; i++)
                ids[i] = (IDPair)pairs[i];
            pairs.Clear();
            pairs = null;
            return ids;
        }

        /// <summary>
        /// Runs the update trigger first, then refreshes the ClassFactory registration of every
        /// class row in the set, then writes the class rows, and only then writes the field rows.
        /// Each command is rebound to the current connection and transaction just before its
        /// adapter runs.
        /// </summary>
        protected void UpdateChanges(DataSet ds)
        {
            trigger.Connection = Connection;
            trigger.BeforeUpdate(ds);

            cmdUpdateClass.Connection = Connection.Connection;
            cmdUpdateClass.Transaction = Connection.Transaction;
            classBuildAdapter.UpdateCommand = cmdUpdateClass.Command;

            foreach (DataRow row in ds.Tables[dsClass].Rows)
            {
                // The (int) cast needs ClassID to be an Int32 value. The registration is refreshed
                // before the database write, not after it.
                ClassFactory.UpdateClassRegistration(ClassFactory.GetClassInfo((int)row["ClassID"]));
            }

            DataAdapterHelper.UpdateDataSet(ds, classBuildAdapter, Connection);

            cmdUpdateField.Connection = Connection.Connection;
            cmdUpdateField.Transaction = Connection.Transaction;
            cmdInsertField.Connection = Connection.Connection;
            cmdInsertField.Transaction = Connection.Transaction;
            cmdDeleteField.Connection = Connection.Connection;
            cmdDeleteField.Transaction = Connection.Transaction;

            // All three field commands are attached, so field rows in any of the changed states in
            // this set can be written in one pass.
            fieldBuildAdapter.UpdateCommand = cmdUpdateField.Command;
            fieldBuildAdapter.InsertCommand = cmdInsertField.Command;
            fieldBuildAdapter.DeleteCommand = cmdDeleteField.Command;
            DataAdapterHelper.UpdateDataSet(ds, fieldBuildAdapter, Connection);
        }

        /// <summary>
        /// Deletes field rows first, then class rows. The class pass uses cmdDeleteClass, which
        /// also removes the remaining fields of each non-built-in class.
        /// </summary>
        protected void UpdateDeleted(DataSet ds)
        {
            trigger.Connection = Connection;
            trigger.BeforeDelete(ds);

            cmdDeleteClass.Connection = Connection.Connection;
            cmdDeleteClass.Transaction = Connection.Transaction;
            classBuildAdapter.DeleteCommand = cmdDeleteClass.Command;

            cmdDeleteField.Connection = Connection.Connection;
            cmdDeleteField.Transaction = Connection.Transaction;
            fieldBuildAdapter.DeleteCommand = cmdDeleteField.Command;
            try
            {
                DataAdapterHelper.UpdateDataSet(ds, fieldBuildAdapter, Connection);
            }
            catch { throw; }
            try
            {
                foreach (DataRow row in ds.Tables[dsClass].Rows)
                {
                    // A row in the Deleted state cannot be read, so RejectChanges restores it long
                    // enough to read ClassID and unregister the class. Delete then marks it
                    // deleted again so the class adapter issues the delete.
                    row.RejectChanges();
                    ClassFactory.RemoveClass((int)row["ClassID"]);
                    // Delete on a row that was not newly added only marks it, so the collection
                    // being enumerated keeps its count.
                    row.Delete();
                }
                DataAdapterHelper.UpdateDataSet(ds, classBuildAdapter, Connection);
            }
            catch { throw; }
        }


        /// <summary>
        /// This method creates a new dataset for class creation wizard
        /// </summary>
        /// <param name="empty">True to create an empty dataset,
        /// false to also Add class information to it</param>
        public DataSet NewItem(bool empty)
        {
            // Builds a DataSet with one tsClasses table keyed on ClassID. When empty is false, the
            // field list comes from that table's own columns, which at this point are just
            // ClassID. The merged query is therefore "SELECT ClassID FROM tsClasses WHERE ClassID
            // = ?" with the value 0.
            DataSet ds = new DataSet();
            DataTable table = ds.Tables.Add(dsClass);
            DataColumn dataCol = table.Columns.Add("ClassID", Type.GetType("System.Int32"));
            table.Constraints.Add("PK", dataCol, true);

            dataCol = null;
            if (!empty)
                table.Merge(Fill(0, table));
            table = null;
            return ds;
        }

        /// <summary>
        /// This method inserts a new item into the storage (database)
        /// </summary>
        /// <param name="ds">The dataset which is used to create an item</param>
        /// <returns>The dataset containing result information</returns>
        public virtual DataSet CreateItem(DataSet ds)
        {
            // Only members of an Administrators group pass CheckPermissions. Any other caller gets
            // UnauthorizedAccessException before the connection is opened.
            if (!CheckPermissions(Connection.CurrentUserID))
            {
                throw new UnauthorizedAccessException();
            }

            Identifiers[] ids;

            try
            {
                Connection.Open(this);
                // Everything below, including table creation in UpdateNew, runs inside this
                // transaction, so a failure rolls back the row inserts made through the
                // connection.
                Connection.BeginTransaction(this, IsolationLevel.ReadUncommitted);

                ids = UpdateNew(ds);

                // UpdateNew and earlier reads may have left adapter commands bound to another
                // connection object or to no transaction. Every command that is set is pointed at
                // the current connection and transaction, and commands that were never assigned
                // are skipped by the null checks.
                if (classBuildAdapter.DeleteCommand != null) classBuildAdapter.DeleteCommand.Connection = this.Connection.Connection;
                if (classBuildAdapter.InsertCommand != null) classBuildAdapter.InsertCommand.Connection = this.Connection.Connection;
                if (classBuildAdapter.UpdateCommand != null) classBuildAdapter.UpdateCommand.Connection = this.Connection.Connection;
                if (classBuildAdapter.SelectCommand != null) classBuildAdapter.SelectCommand.Connection = this.Connection.Connection;

                if (fieldBuildAdapter.DeleteCommand != null) fieldBuildAdapter.DeleteCommand.Connection = this.Connection.Connection;
                if (fieldBuildAdapter.InsertCommand != null) fieldBuildAdapter.InsertCommand.Connection = this.Connection.Connection;
                if (fieldBuildAdapter.UpdateCommand != null) fieldBuildAdapter.UpdateCommand.Connection = this.Connection.Connection;
                if (fieldBuildAdapter.SelectCommand != null) fieldBuildAdapter.SelectCommand.Connection = this.Connection.Connection;


                if (classBuildAdapter.DeleteCommand != null) classBuildAdapter.DeleteCommand.Transaction = Connection.Transaction;
                if (classBuildAdapter.InsertCommand != null) classBuildAdapter.InsertCommand.Transaction = Connection.Transaction;
                if (classBuildAdapter.UpdateCommand != null) classBuildAdapter.UpdateCommand.Transaction = Connection.Transaction;
                if (classBuildAdapter.SelectCommand != null) classBuildAdapter.SelectCommand.Transaction = Connection.Transaction;

                if (fieldBuildAdapter.DeleteCommand != null) fieldBuildAdapter.DeleteCommand.Transaction = Connection.Transaction;
                if (fieldBuildAdapter.InsertCommand != null) fieldBuildAdapter.InsertCommand.Transaction = Connection.Transaction;
                if (fieldBuildAdapter.UpdateCommand != null) fieldBuildAdapter.UpdateCommand.Transaction = Connection.Transaction;
                if (fieldBuildAdapter.SelectCommand != null) fieldBuildAdapter.SelectCommand.Transaction = Connection.Transaction;


                // Class rows are written before field rows, so each field's parent class row is
                // inserted first.
                DataAdapterHelper.UpdateDataSet(ds, classBuildAdapter, Connection);
                DataAdapterHelper.UpdateDataSet(ds, fieldBuildAdapter, Connection);
                Connection.Commit(this);
                Connection.Close(this);
            }
            catch (Exception ex) { Connection.Rollback(this); Connection.Close(this); throw ex; }
            // Runs only after a successful commit. When an exception is thrown, this line is not
            // reached.
            ClassFactory.ConfigureClasses();
            return MakeResultDataSet(new ArrayList(ids));
        }

        /// <summary>
        /// Fills the dataset used for result values
        /// </summary>
        /// <param name="identifiers">List of generated identifiers</param>
        /// <returns>Dataset prepared for transmission</returns>
        private DataSet MakeResultDataSet(ArrayList identifiers)
        {
            // Make an empty DataSet structure for returning new IDs.
            DataSet ds = new DataSet();

            // Template with the columns every result table shares. It is cloned once per
            // Identifiers entry, and each clone is named after that entry's TableName.
            DataTable dt = new DataTable();

            dt.Columns.Add("IDNew", typeof(int));
            dt.Columns.Add("IDOld", typeof(int));
            dt.Columns.Add("Revision", typeof(int));

            foreach (Identifiers ident in identifiers)
            {
                DataTable tbl = dt.Clone();
                tbl.TableName = ident.TableName;
                ds.Tables.Add(tbl);
                foreach (IDPair id in ident.IDs)
                {
                    // Columns follow the template's order. An IDPair with NewID 20, OldID -1 and
                    // NewRev 1 becomes the row [20, -1, 1]. Two entries with the same TableName
                    // would make Tables.Add throw DuplicateNameException.
                    tbl.Rows.Add(new object[] { id.NewID, id.OldID, id.NewRev });
                }
            }
            return ds;
        }


        /// <summary>
        /// This method deletes specified item from the storage
        /// </summary>
        /// <param name="classID">ID of an item to be deleted</param>
        public virtual void Delete(int classID)
        {
            // Same administrator check as CreateItem. The trigger and the ClassFactory removal run
            // inside the transaction, before the row is deleted.
            if (!CheckPermissions(Connection.CurrentUserID))
            {
                throw new UnauthorizedAccessException();
            }

            try
            {
                Connection.Open(this);
                Connection.BeginTransaction(this, IsolationLevel.ReadUncommitted);
                trigger.Connection = Connection;
                trigger.BeforeDelete(classID);
                ClassFactory.RemoveClass(classID);
                DBCommand cmd;
                string sql;
                // Unlike cmdDeleteClass, this statement has no Builtin condition and does not
                // touch tsClassFields.
                if (Connection.DbClient == DbClient.Access)
                {
                    sql = "DELETE FROM tsClasses WHERE ClassID = @ClassID";
                }
                else
                {
                    sql = "DELETE FROM tsClasses WHERE ClassID = ?";
                }
                cmd = Connection.CreateDBCommand(sql);

                cmd.AddParameter("@ClassID", classID);
                cmd.ExecuteNonQuery();
                cmd.Dispose();
                cmd = null;

                Connection.Commit(this);
                Connection.Close(this);
            }
            catch (Exception ex) { Connection.Rollback(this); Connection.Close(this); throw ex; }
        }

        /// <summary>
        /// This method updated and detected changes in a provided DataSet object
        /// </summary>
        /// <param name="ds">The dataset contaning information about changes</param>
        public DataSet Update(DataSet ds)
        {
            // Applies the deleted rows first, then the added rows, then the modified rows, each
            // from its own GetChanges copy, all inside one transaction. It then alters the
            // physical tables of existing classes and accepts the changes. Returns null when there
            // was nothing to do or nothing was added; otherwise it returns the result DataSet
            // built from the new identifiers.
            Identifiers[] ids = null;
            DataSet ds2 = null;

            if (ds.HasErrors)
            {
                throw new Exception("DataSet contains errors.");
            }

            // A DataSet without pending changes returns null without opening the connection.
            if (!(ds.HasChanges()))
                return null;
            try
            {
                Connection.Open(this);
                Connection.BeginTransaction(this, IsolationLevel.ReadUncommitted);

                if (ds.HasChanges(DataRowState.Deleted))
                {
                    // GetChanges copies the deleted rows into a separate DataSet. The copy is
                    // cleared and disposed afterwards, so the caller's DataSet keeps its row
                    // states until AcceptChanges runs below.
                    ds2 = ds.GetChanges(DataRowState.Deleted);
                    UpdateDeleted(ds2);
                    ds2.Clear();
                    ds2.Dispose();
                    ds2 = null;
                }

                if (ds.HasChanges(DataRowState.Added))
                {
                    ds2 = ds.GetChanges(DataRowState.Added);
                    // ids is set only on this path. The error handler uses it to unregister
                    // classes added here if a later step fails, and the return at the end uses it
                    // to decide between null and a result DataSet.
                    ids = UpdateNew(ds2);

                    // The same rebinding as in CreateItem, needed because UpdateNew and the delete
                    // pass may have left adapter commands on another connection or transaction.
                    if (classBuildAdapter.DeleteCommand != null) classBuildAdapter.DeleteCommand.Connection = this.Connection.Connection;
                    if (classBuildAdapter.InsertCommand != null) classBuildAdapter.InsertCommand.Connection = this.Connection.Connection;
                    if (classBuildAdapter.UpdateCommand != null) classBuildAdapter.UpdateCommand.Connection = this.Connection.Connection;
                    if (classBuildAdapter.SelectCommand != null) classBuildAdapter.SelectCommand.Connection = this.Connection.Connection;

                    if (fieldBuildAdapter.DeleteCommand != null) fieldBuildAdapter.DeleteCommand.Connection = this.Connection.Connection;
                    if (fieldBuildAdapter.InsertCommand != null) fieldBuildAdapter.InsertCommand.Connection = this.Connection.Connection;
                    if (fieldBuildAdapter.UpdateCommand != null) fieldBuildAdapter.UpdateCommand.Connection = this.Connection.Connection;
                    if (fieldBuildAdapter.SelectCommand != null) fieldBuildAdapter.SelectCommand.Connection = this.Connection.Connection;


                    if (classBuildAdapter.DeleteCommand != null) classBuildAdapter.DeleteCommand.Transaction = Connection.Transaction;
                    if (classBuildAdapter.InsertCommand != null) classBuildAdapter.InsertCommand.Transaction = Connection.Transaction;
                    if (classBuildAdapter.UpdateCommand != null) classBuildAdapter.UpdateCommand.Transaction = Connection.Transaction;
                    if (classBuildAdapter.SelectCommand != null) classBuildAdapter.SelectCommand.Transaction = Connection.Transaction;

                    if (fieldBuildAdapter.DeleteCommand != null) fieldBuildAdapter.DeleteCommand.Transaction = Connection.Transaction;
                    if (fieldBuildAdapter.InsertCommand != null) fieldBuildAdapter.InsertCommand.Transaction = Connection.Transaction;
                    if (fieldBuildAdapter.UpdateCommand != null) fieldBuildAdapter.UpdateCommand.Transaction = Connection.Transaction;
                    if (fieldBuildAdapter.SelectCommand != null) fieldBuildAdapter.SelectCommand.Transaction = Connection.Transaction;

                    DataAdapterHelper.UpdateDataSet(ds2, classBuildAdapter, Connection);
                    DataAdapterHelper.UpdateDataSet(ds2, fieldBuildAdapter, Connection);
                    ds2.Clear();
                    ds2.Dispose();
                    ds2 = null;
                }

                if (ds.HasChanges(DataRowState.Modified))
                {
                    ds2 = ds.GetChanges(DataRowState.Modified);
                    UpdateChanges(ds2);
                    ds2.Clear();
                    ds2.Dispose();
                    ds2 = null;
                }

                ClassInfo classInfo;

                foreach (DataRow row in ds.Tables[dsClass].Rows)
                {
                    // Reading a value from a Deleted row throws DeletedRowInaccessibleException,
                    // so those rows are skipped before ClassID is read.
                    if (row.RowState == DataRowState.Deleted) continue;
                    classInfo = ClassFactory.GetClassInfo((int)row["ClassID"]);
                    // Added rows are excluded because UpdateNew already built their tables with
                    // CreateTable. Only registered classes that existed before have their tables
                    // altered to match their current field rows.
                    if (classInfo != null && row.RowState != DataRowState.Added && row.RowState != DataRowState.Deleted)
                        Connection.AlterTable(classInfo, row.GetChildRows(ds.Relations[0]), DataTypes);
                }

                // Accepted only after every write has succeeded. If anything throws earlier, the
                // caller's DataSet keeps its pending changes and can be sent again.
                ds.AcceptChanges();
                Connection.Commit(this);
                Connection.Close(this);
            }
            catch (Exception ex) { Connection.Rollback(this); Connection.Close(this); if (ids != null) { foreach (Identifiers ident in ids) { if (ident.TableName == tblClass) { foreach (IDPair id in ident.IDs) ClassFactory.RemoveClass(id.NewID); } } } throw ex; }
            if (ids == null)
                return null;
            else
                return MakeResultDataSet(new ArrayList(ids));
        }

        #endregion

        #region Multiple items operations

        /// <summary>
        /// Fills the definition of a class with the columns of the specified table
        /// </summary>
        /// <param name="classID"></param>
        /// <param name="table"></param>
        public DataTable Fill(int classID, DataTable table)
        {
            // The field list is made of the table's column names. A table with columns ClassID and
            // ClassName gives "ClassID,ClassName".
            return Fill(classID, BuildFieldList(table));
        }

        public DataTable Fill(int classID, string fieldList)
        {
            // Shares cmdSelectClass with GetClass. The first caller creates it, with empty text
            // and the @ClassID parameter. The text is rebuilt here on every call, and a null or
            // empty list becomes *.
            DataTable table = new DataTable(tblClass);

            if (cmdSelectClass == null)
            {
                cmdSelectClass = Connection.CreateDBCommand("");
                cmdSelectClass.AddParameter("@ClassID", classID);
            }
            else
            {
                cmdSelectClass.Connection = Connection.Connection;
                cmdSelectClass.Transaction = Connection.Transaction;
                ((IDbDataParameter)cmdSelectClass.Parameters["@ClassID"]).Value = classID;
            }

            string sqlSelectClass = null;
            if (Connection.DbClient == DbClient.Access)
            {
                sqlSelectClass = "SELECT {0} FROM tsClasses WHERE ClassID = @ClassID";
            }
            else
            {
                sqlSelectClass = "SELECT {0} FROM tsClasses WHERE ClassID = ?";
            }
            if (string.IsNullOrEmpty(fieldList))
                fieldList = "*";
            sqlSelectClass = string.Format(sqlSelectClass, CheckFieldList(fieldList));
            cmdSelectClass.CommandText = sqlSelectClass;
            classBuildAdapter.SelectCommand = cmdSelectClass.Command;
            DataAdapterHelper.FillDataTable(table, classBuildAdapter, Connection);
            return table;
        }

        public DataTable Fill(int[] classIDs, string fieldList)
        {
            // Selects the classes whose IDs are in classIDs, with the IN list built by
            // Functions.GetInParametersString. Here only null becomes * (inside GetSelect). An
            // empty string goes straight to CheckFieldList, which rejects it with
            // ArgumentException.
            DataTable table = new DataTable(tblClass);

            if (cmdSelectClasses == null)
            {
                cmdSelectClasses = Connection.CreateDBCommand("");
            }
            else
            {
                cmdSelectClasses.Connection = Connection.Connection;
                cmdSelectClasses.Transaction = Connection.Transaction;
            }

            string sqlSelectClass = " WHERE ClassID IN ({0})";

            cmdSelectClasses.CommandText = GetSelect(fieldList, string.Format(sqlSelectClass, Functions.GetInParametersString(classIDs)));
            classBuildAdapter.SelectCommand = cmdSelectClasses.Command;
            DataAdapterHelper.FillDataTable(table, classBuildAdapter, Connection);
            return table;
        }


        /// <summary>
        /// Fills the definition of a class
        /// </summary>
        /// <param name="classID"></param>
        public DataTable Fill(int classID)
        {
            return Fill(classID, (string)null);
        }

        /// <summary>
        /// Fills the definitions of the specified classes
        /// </summary>
        public DataTable Fill(int[] classIDs)
        {
            return Fill(classIDs, null);
        }

        /// <summary>
        /// Lets to get class definition by class GUID, by fields list.
        /// </summary>
        /// <param name="classGUID">GUID of a required class.</param>
        /// <param name="fieldList">A list of required fields.
        /// For example: "ClassID, ClassGUID, ClassName".</param>
        /// <returns>A <see cref="DataRow"/> object with requested class definition.</returns>
        public DataRow FillClass(Guid classGUID, string fieldList)
        {
            // Returns the first row of the first table when the fill reports at least one record,
            // and null when no class has that GUID. The comparison uses = rather than the LIKE
            // used by GetClassID.
            if (!Connection.ExistsUser(Connection.CurrentUserID))
            {
                throw new UnauthorizedAccessException();
            }

            DataSet dset = new DataSet();

            if (cmdSelectClassGUID == null)
            {
                cmdSelectClassGUID = Connection.CreateDBCommand("");
                cmdSelectClassGUID.AddParameter("@ClassGUID", classGUID);
            }
            else
            {
                cmdSelectClassGUID.Connection = Connection.Connection;
                cmdSelectClassGUID.Transaction = Connection.Transaction;
                ((IDbDataParameter)cmdSelectClassGUID.Parameters["@ClassGUID"]).Value = classGUID.ToString();
            }


            string sqlSelectClassGUID = null;
            if (Connection.DbClient == DbClient.Access)
            {
                sqlSelectClassGUID = "SELECT {0} FROM tsClasses WHERE ClassGUID = @ClassGUID";
            }
            else
            {
                sqlSelectClassGUID = "SELECT {0} FROM tsClasses WHERE ClassGUID = ?";
            }
            if (string.IsNullOrEmpty(fieldList))
                fieldList = "*";
            sqlSelectClassGUID = string.Format(sqlSelectClassGUID, CheckFieldList(fieldList));
            cmdSelectClassGUID.CommandText = sqlSelectClassGUID;
            classBuildAdapter.SelectCommand = cmdSelectClassGUID.Command;
            if (DataAdapterHelper.FillDataSet(dset, classBuildAdapter, Connection) > 0)
                return dset.Tables[0].Rows[0];
            else
                return null;
        }

        /// <summary>
        /// Returns the number of classes that have a specified owner ID; always 0.
        /// </summary>
        public int FillForOwner(int OwnerID, DataSet ds)
        {
            // Leaves ds untouched.
            return 0;
        }

        /// <summary>
        /// Lets to get class definitions by base class, by fields list.
        /// </summary>
        /// <param name="classID">ID of a base class.</param>
        /// <param name="fieldList">A list of required fields.
        /// For example: "ClassID, ClassGUID, ClassName".</param>
        /// <returns>A <see cref="DataTable"/> object with requested class definitions.</returns>
        public DataTable FillExtensions(int classID, string fieldList)
        {
            // Selects every class whose BaseClassID equals classID. On reuse the parameter is
            // reached by index 0 because it is the command's only parameter.
            if (!Connection.ExistsUser(Connection.CurrentUserID))
            {
                throw new UnauthorizedAccessException();
            }
            DataTable result = new DataTable(this.TableName);
            if (cmdSelectClassEx == null)
            {
                cmdSelectClassEx = Connection.CreateDBCommand("");
                cmdSelectClassEx.AddParameter("@BaseClassID", classID);
            }
            else
            {
                cmdSelectClassEx.Connection = Connection.Connection;
                cmdSelectClassEx.Transaction = Connection.Transaction;
                ((IDbDataParameter)cmdSelectClassEx.Parameters[0]).Value = classID;
            }

            string sqlSelectClassEx = null;
            if (Connection.DbClient == DbClient.Access)
            {
                sqlSelectClassEx = "SELECT {0} FROM tsClasses WHERE BaseClassID = @BaseClassID";
            }
            else
            {
                sqlSelectClassEx = "SELECT {0} FROM tsClasses WHERE BaseClassID = ?";
            }
            if (string.IsNullOrEmpty(fieldList))
                fieldList = "*";
            sqlSelectClassEx = string.Format(sqlSelectClassEx, CheckFieldList(fieldList));
            cmdSelectClassEx.CommandText = sqlSelectClassEx;
            classBuildAdapter.SelectCommand = cmdSelectClassEx.Command;
            DataAdapterHelper.FillDataTable(result, classBuildAdapter, Connection);
            return result;
        }

        /// <summary>
        /// Lets to get class definitions by base class.
        /// </summary>
        /// <param name="classID">ID of a base class.</param>
        /// <returns>A <see cref="DataTable"/> object with requested class definitions.</returns>
        public DataTable FillExtensions(int classID)
        {
            return FillExtensions(classID, null);
        }

        /// <summary>
        /// Fills a DataSet with built-in classes definitions.
        /// </summary>
        /// <param name="ds">A DataSet object for fill it with classes definitions.</param>
        /// <returns>Count of records.</returns>
        public int FillBuiltIn(DataSet ds)
        {
            // Fills ds with every class whose Builtin flag is true and returns the record count
            // reported by FillDataSet. The command is built with * only when cmdSelectClassBI does
            // not exist yet; when it exists, only its connection, transaction and parameter value
            // are reset here.
            if (!Connection.ExistsUser(Connection.CurrentUserID))
            {
                throw new UnauthorizedAccessException();
            }

            if (cmdSelectClassBI == null)
            {
                string sqlSelectClassBI = null;
                if (Connection.DbClient == DbClient.Access)
                {
                    sqlSelectClassBI = "SELECT {0} FROM tsClasses WHERE Builtin = @Builtin";
                }
                else
                {
                    sqlSelectClassBI = "SELECT {0} FROM tsClasses WHERE Builtin = ?";
                }
                string fieldList = "*";
                sqlSelectClassBI = string.Format(sqlSelectClassBI, fieldList);
                cmdSelectClassBI = Connection.CreateDBCommand(sqlSelectClassBI);
                cmdSelectClassBI.AddParameter("@BuiltIn", true);
            }
            else
            {
                cmdSelectClassBI.Connection = Connection.Connection;
                cmdSelectClassBI.Transaction = Connection.Transaction;
                ((IDbDataParameter)cmdSelectClassBI.Parameters["@BuiltIn"]).Value = true;
            }
            classBuildAdapter.SelectCommand = cmdSelectClassBI.Command;
            return DataAdapterHelper.FillDataSet(ds, classBuildAdapter, Connection);
        }

        /// <summary>
        /// Fills built-in or user classes with the columns of the specified table
        /// </summary>
        public DataTable FillBuiltIn(bool builtIn, DataTable table)
        {
            string fieldList = BuildFieldList(table);
            return FillBuiltIn(builtIn, fieldList);
        }

        /// <summary>
        /// Template shared by GetSelect and Fill(string). {0} receives a checked field list.
        /// </summary>
        string sqlSelect = "SELECT {0} FROM tsClasses";

        /// <summary>
        /// Appends sqlWhere directly after the table name, so the where text must start with a
        /// space. A null list with " WHERE ClassID IN (...)" gives "SELECT * FROM tsClasses WHERE
        /// ClassID IN (...)".
        /// </summary>
        private string GetSelect(string fieldList, string sqlWhere)
        {
            if (fieldList == null)
                fieldList = "*";
            return string.Format(sqlSelect, CheckFieldList(fieldList)) + sqlWhere;
        }

        /// <summary>
        /// Every comma-separated item must be optional spaces, then * or a name that starts with a
        /// letter or underscore and continues with letters, digits or underscores, then optional
        /// spaces. "ClassID, ClassName" passes, but "t.ClassID", "ClassID AS X" and "" throw
        /// ArgumentException. The string is returned unchanged. A null argument fails at Split, so
        /// callers replace null with "*" first.
        /// </summary>
        private static string CheckFieldList(string fieldList)
        {
            foreach (string field in fieldList.Split(','))
            {
                if (!Regex.IsMatch(field, @"^\s*(\*|[A-Za-z_][A-Za-z0-9_]*)\s*$"))
                    throw new ArgumentException("Invalid field list.", "fieldList");
            }
            return fieldList;
        }

        /// <summary>
        /// Fills built-in or user classes
        /// </summary>
        /// <returns></returns>
        public DataTable FillBuiltIn(bool builtIn)
        {
            return FillBuiltIn(builtIn, (string)null);
        }

        /// <summary>
        /// Selects built-in classes when builtIn is true and user classes when it is false. A null
        /// or empty list becomes *, and the text is rebuilt on every call.
        /// </summary>
        public DataTable FillBuiltIn(bool builtIn, string fields)
        {
            if (!Connection.ExistsUser(Connection.CurrentUserID))
            {
                throw new UnauthorizedAccessException();
            }
            DataTable result = new DataTable(this.TableName);
            if (cmdSelectClassBI == null)
            {
                cmdSelectClassBI = Connection.CreateDBCommand("");
                cmdSelectClassBI.AddParameter("@BuiltIn", builtIn);
            }
            else
            {
                cmdSelectClassBI.Connection = Connection.Connection;
                cmdSelectClassBI.Transaction = Connection.Transaction;
                ((IDbDataParameter)cmdSelectClassBI.Parameters["@BuiltIn"]).Value = builtIn;
            }
            string cmd = null;
            if (Connection.DbClient == DbClient.Access)
            {
                cmd = "SELECT {0} FROM tsClasses WHERE Builtin = @Builtin";
            }
            else
            {
                cmd = "SELECT {0} FROM tsClasses WHERE Builtin = ?";
            }
            if (string.IsNullOrEmpty(fields))
                fields = "*";
            cmd = string.Format(cmd, CheckFieldList(fields));
            cmdSelectClassBI.CommandText = cmd;
            classBuildAdapter.SelectCommand = cmdSelectClassBI.Command;
            DataAdapterHelper.FillDataTable(result, classBuildAdapter, Connection);
            return result;
        }

        /// <summary>
        /// Builds a comma separated list of the column names of a table
        /// </summary>
        public string BuildFieldList(DataTable table)
        {
            // Joins the column names with commas and no spaces. A table with no columns gives an
            // empty string, which Fill(int, string) turns into * but Fill(string) passes to
            // CheckFieldList, where it is rejected.
            StringBuilder builder = new StringBuilder();

            for (int i = 0; i < table.Columns.Count; i++)
            {
                if (i > 0)
                    builder.Append(",");
                builder.Append(table.Columns[i].ColumnName);
            }

            return builder.ToString();
        }

        public DataTable Fill(DataTable table)
        {
            return Fill(this.BuildFieldList(table));
        }


        /// <summary>
        /// Fills dataset with all classes
        /// </summary>
        /// <returns>A datatable that contains all classes in the storage</returns>
        public DataTable Fill()
        {
            //This is pretty much a very simple table operation
            return Fill((string)null);
        }

        /// <summary>
        /// Fills a DataTable with classes definitions according to specified fields list
        /// </summary>
        /// <param name="fieldList">List of fields to Add into the data table</param>
        public DataTable Fill(string fieldList)
        {
            // Selects every class without a WHERE clause. Only null becomes *; an empty string is
            // rejected by CheckFieldList.
            DBConnection conn = Connection;

            if (!conn.ExistsUser(conn.CurrentUserID))
            {
                throw new UnauthorizedAccessException();
            }
            DataTable result = new DataTable(TableName);
            if (cmdSelect == null)
            {
                cmdSelect = conn.CreateDBCommand("");
            }
            else
            {
                cmdSelect.Connection = conn.Connection;
                cmdSelect.Transaction = conn.Transaction;
            }

            if (fieldList == null)
                fieldList = "*";
            cmdSelect.CommandText = string.Format(sqlSelect, CheckFieldList(fieldList));

            classBuildAdapter.SelectCommand = cmdSelect.Command;
            DataAdapterHelper.FillDataTable(result, classBuildAdapter, conn);
            return result;
        }


        /// <summary>
        /// Fills the fields of the specified class
        /// </summary>
        /// <param name="classID"></param>
        /// <returns></returns>
        public DataTable FillFields(int classID)
        {
            // On the first call the query text is normalized for the @ClassID name before the
            // command is created. Later calls only rebind the command and set the parameter value.
            // The result table is named tsClassFields.
            DBConnection conn = Connection;
            if (!conn.ExistsUser(conn.CurrentUserID))
            {
                throw new UnauthorizedAccessException();
            }
            DataTable result = new DataTable(tblField);
            if (cmdSelectClassField == null)
            {
                string sqlSelectClassFields = this.sqlSelectClassField;
                sqlSelectClassFields = conn.GetNormalizedCommandText(sqlSelectClassFields, "@ClassID");
                cmdSelectClassField = conn.CreateDBCommand(sqlSelectClassFields);
                cmdSelectClassField.AddParameter("@ClassID", classID);
            }
            else
            {
                cmdSelectClassField.Connection = conn.Connection;
                cmdSelectClassField.Transaction = conn.Transaction;
                ((IDbDataParameter)cmdSelectClassField.Parameters["@ClassID"]).Value = classID;
            }
            fieldBuildAdapter.SelectCommand = cmdSelectClassField.Command;
            DataAdapterHelper.FillDataTable(result, fieldBuildAdapter, conn);
            return result;
        }

        /// <summary>
        /// Fills the fields of the specified classes
        /// </summary>
        /// <param name="classIDs"></param>
        /// <returns></returns>
        public DataTable FillFields(int[] classIDs)
        {
            // Fills the fields of all requested classes with one IN query. The command text is
            // rebuilt from classIDs on every call.
            DBConnection conn = Connection;
            if (!conn.ExistsUser(conn.CurrentUserID))
            {
                throw new UnauthorizedAccessException();
            }
            DataTable result = new DataTable(tblField);
            if (cmdSelectClassFieldMultiple == null)
            {
                cmdSelectClassFieldMultiple = conn.CreateDBCommand("");
            }
            else
            {
                cmdSelectClassFieldMultiple.Connection = conn.Connection;
                cmdSelectClassFieldMultiple.Transaction = conn.Transaction;
            }
            cmdSelectClassFieldMultiple.CommandText = string.Format(sqlSelectClassFieldMultiple, Functions.GetInParametersString(classIDs));
            fieldBuildAdapter.SelectCommand = cmdSelectClassFieldMultiple.Command;
            DataAdapterHelper.FillDataTable(result, fieldBuildAdapter, conn);
            return result;
        }

        /// <summary>
        /// Fills the fields of the specified class into the given table
        /// </summary>
        /// <param name="classID"></param>
        /// <param name="table"></param>
        public DataTable FillFields(int classID, DataTable table)
        {
            // Fills the caller's table and returns that same instance, so a caller can fill fields
            // into a table that already has columns and constraints.
            if (!Connection.ExistsUser(Connection.CurrentUserID))
            {
                throw new UnauthorizedAccessException();
            }
            if (cmdSelectClassField == null)
            {
                string sqlSelectClassFieldsParam;
                if (Connection.DbClient == DbClient.Access)
                {
                    sqlSelectClassFieldsParam = string.Format(this.sqlSelectClassField, "@ClassID");
                }
                else
                {
                    sqlSelectClassFieldsParam = string.Format(this.sqlSelectClassField, "?");
                }
                cmdSelectClassField = Connection.CreateDBCommand(sqlSelectClassFieldsParam);
                cmdSelectClassField.AddParameter("@ClassID", classID);
            }
            else
            {
                cmdSelectClassField.Connection = conn.Connection;
                cmdSelectClassField.Transaction = conn.Transaction;
                ((IDbDataParameter)cmdSelectClassField.Parameters["@ClassID"]).Value = classID;
            }
            fieldBuildAdapter.SelectCommand = cmdSelectClassField.Command;
            DataAdapterHelper.FillDataTable(table, fieldBuildAdapter, Connection);
            return table;
        }

        /// <summary>
        /// Fills a list of fields into a dataset, based on a list of classes in it.
        /// </summary>
        /// <param name="dset"></param>
        public DataTable FillFields(DataSet dset)
        {
            // Works on a copy, so the DataSet passed in is never changed. Returns null when the
            // copy has no tsClassFields table. Otherwise one query runs per class row, and the
            // results for all classes accumulate in the copy's field table. For example, class
            // rows with IDs 3 and 7 produce two fills into the same table.
            if (!Connection.ExistsUser(Connection.CurrentUserID))
            {
                throw new UnauthorizedAccessException();
            }

            int count = 0;
            DataSet dset1 = dset.Copy();
            if (!dset1.Tables.Contains("tsClassFields"))
                return null;

            if (cmdSelectClassField == null)
            {
                string sqlSelectClassFieldsParam;
                if (Connection.DbClient == DbClient.Access)
                {
                    sqlSelectClassFieldsParam = string.Format(this.sqlSelectClassField, "@ClassID");
                }
                else
                {
                    sqlSelectClassFieldsParam = string.Format(this.sqlSelectClassField, "?");
                }
                cmdSelectClassField = Connection.CreateDBCommand(sqlSelectClassFieldsParam);
                cmdSelectClassField.AddParameter("@ClassID", 0);
            }
            else
            {
                cmdSelectClassField.Connection = Connection.Connection;
                cmdSelectClassField.Transaction = Connection.Transaction;
            }

            fieldBuildAdapter.SelectCommand = cmdSelectClassField.Command;

            //	Go through all class add field for each of them.
            foreach (DataRow row in dset1.Tables["tsClasses"].Rows)
            {
                // The parameter is set by position, so the command must have been created with
                // @ClassID as its only parameter.
                cmdSelectClassField.Parameter(0).Value = row["ClassID"];
                count += DataAdapterHelper.FillDataTable(dset1.Tables["tsClassFields"], fieldBuildAdapter, Connection);
            }

            return dset1.Tables["tsClassFields"];
        }

        /// <summary>
        /// Fills a table with all available fields
        /// </summary>
        public DataTable FillFields()
        {
            // Builds a new command on every call instead of caching one. The primary key on
            // FieldID is added after the fill, so duplicate FieldID values coming from the query
            // would make the constraint fail.
            if (!Connection.ExistsUser(Connection.CurrentUserID))
            {
                throw new UnauthorizedAccessException();
            }
            DataTable table = new DataTable(tblField);
            DBCommand cmdSelectAllFields = Connection.CreateDBCommand("SELECT * FROM tsClassFields");
            fieldBuildAdapter.SelectCommand = cmdSelectAllFields.Command;
            DataAdapterHelper.FillDataTable(table, fieldBuildAdapter, Connection);
            table.Constraints.Add("PK", table.Columns["FieldID"], true);
            return table;
        }


        /// <summary>
        /// This method returns a field id based on the classId
        /// </summary>
        /// <param name="classID">Class to search in</param>
        /// <param name="fieldName">Field to find</param>
        /// <returns>FieldID</returns>
        public int GetFieldID(int classID, string fieldName)
        {
            // Reads from the in-memory ClassFactory registry, not the database. An unknown classID
            // makes GetClassInfo return null, so this line then throws NullReferenceException.
            return ClassFactory.GetClassInfo(classID).ClassFields[fieldName].FieldID;
        }

        /// <summary>
        /// Checks permissions of the specified user to create new classes
        /// </summary>
        /// <param name="userID">User to be checked</param>
        private bool CheckPermissions(int userID)
        {
            // Only members of Administrators, of the current account or of the System account, may
            // create or delete classes.
            UserGroupTriggers userGroups = new UserGroupTriggers(Connection, "tsUserGroups");
            // The check stops at the first group that matches. The System account's Administrators
            // group is queried only when the user is not an administrator of the current account.
            return userGroups.UserBelongsToGroup(userID, Connection.CurrentAccount, UserGroupType.Administrators) ||
                userGroups.UserBelongsToGroup(userID, FixedUser.System, UserGroupType.Administrators);
        }

        /// <summary>
        /// Created in the constructor. UpdateChanges, UpdateDeleted and Delete set its Connection
        /// before each call.
        /// </summary>
        ClassBuildTriggers trigger = null;

        private void Publish(int classID)
        {
        }

        #endregion

        /// <summary>
        /// Clean resources
        /// </summary>
        public void Dispose()
        {
            // Releases the two adapters and the cached data-type table and clears the fields.
            // After this, any read or write on this instance fails because the adapters are null.
            // The connection itself is not closed here; the write methods open and close it around
            // each transaction.
            if (classBuildAdapter != null)
            {
                classBuildAdapter.Dispose();
                classBuildAdapter = null;
            }
            if (fieldBuildAdapter != null)
            {
                fieldBuildAdapter.Dispose();
                fieldBuildAdapter = null;
            }
            if (types != null)
            {
                types.Clear();
                types.Dispose();
                types = null;
            }
        }
    }
}
