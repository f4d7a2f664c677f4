/*
 * Holds the metadata for one class: its ids, table name and alias, field list and
 * type-and-assembly strings. From that metadata it lazily builds SQL SELECT text, DataTable and
 * DataSet schemas with keys and relations, and their XML schema strings, caching each result. The
 * base-class chain is resolved recursively through ClassFactory.GetClassInfo and ordered from the
 * farthest ancestor down to the direct base. The joined SELECT, the joined table and the item
 * DataSet all walk that chain in the same order. Fields are loaded on demand through
 * ClassFactory.ReadDbClassInfo when they are still null. The public DataSet, DataTable and
 * DataTable_Joined getters return structure-only clones, so callers never touch the cached
 * instances.
 */
using System;
using System.Data;
using System.Text;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Xml;

using TeamServer.Configuration;

namespace TeamServer.Classes.Factory
{
    /// <summary>
    /// Implements IDisposable with a virtual Dispose that the finalizer also calls; cached tables
    /// and data sets are released only when they are replaced through the private dataSet and
    /// dataTable properties.
    /// </summary>
    public class ClassInfo : IDisposable
    {
        /// <summary>
        /// Some ids get special handling below: 1 is the root Item class, 6 adds a UserProfile
        /// relation, 16 is used for the ClassFields table, and 17 and 19 switch on
        /// GenerateUniqueName.
        /// </summary>
        private int classID;
        private Guid classGUID;
        private int baseClassID;
        private int ownerID;
        private string className;
        private string tableName;
        private string tableAlias;
        private bool isBuiltin;
        private bool allowRevisions;
        private string description;
        private bool isItemClass;
        private bool isContainer;
        private bool isPrivate;
        private TypeAndAssembly sdkTypeAndAssembly;
        private TypeAndAssembly classTypeAndAssembly;
        private TypeAndAssembly localDataAdapterTypeAndAssembly;
        private TypeAndAssembly remoteDataAdapterTypeAndAssembly;
        private string columnPrefix;
        private FieldCollection fields;
        private string fieldList;
        private string fieldList_Joined;
        private ClassCollection baseClasses;
        private string sqlSelectText;
        private string sqlSelectText_Joined;
        /// <summary>
        /// Locale, namespace and prefix applied to every table and data set built here; null means
        /// inherit on first read (see DataSetLocale).
        /// </summary>
        private CultureInfo dsLocale;
        private string dsNamespace;
        private string dsPrefix;
        private string dataSetXmlSchema;
        private DataSet _dataSet;
        private string dataTableXmlSchema;
        private DataTable _dataTable;
        /// <summary>
        /// Serializes lazy creation of the cached dataSet and dataTable in the DataSet and
        /// DataTable getters; the lock is taken on this thread again when CreateDataSet reads
        /// DataTable, which is allowed because Monitor locks are reentrant.
        /// </summary>
        private Object dataSetLock = new Object();
        private DataTable dataTable_Joined;
        private DataTable dataTableWithData;        // not used

        /// <summary>
        /// Assigning here clears and disposes the previous DataSet before storing the new one, so a
        /// replaced schema is released; assigning null disposes it and leaves the cache empty.
        /// </summary>
        private DataSet dataSet
        {
            get { return _dataSet; }
            set
            {
                if (_dataSet != null)
                {
                    _dataSet.Clear();
                    _dataSet.Dispose();
                    _dataSet = null;
                }
                _dataSet = value;
            }
        }

        /// <summary>
        /// Same replace-and-dispose rule as dataSet, applied to the cached single-class table that
        /// carries the keys from AddConstraints.
        /// </summary>
        private DataTable dataTable
        {
            get { return _dataTable; }
            set
            {
                if (_dataTable != null)
                {
                    _dataTable.Clear();
                    _dataTable.Dispose();
                    _dataTable = null;
                }
                _dataTable = value;
            }
        }

        public int ClassID
        {
            get { return classID; }
            set { classID = value; }
        }

        public Guid ClassGUID
        {
            get { return classGUID; }
            set { classGUID = value; }
        }

        public bool IsPrivate
        {
            get { return isPrivate; }
            set { isPrivate = value; }
        }

        /// <summary>
        /// Matches only this class's own fields, by exact case-sensitive name, and returns the
        /// prefixed column name; for example alias "Doc" and field "Title" give "Doc_Title", the
        /// same name GetFieldList_Joined and AddColumns(table, true) produce.
        /// </summary>
        private string FindField(string fieldName)
        {
            if (fields == null)
                return null;
            foreach (FieldInfo fieldInfo in fields)
            {
                if (fieldInfo.FieldName == fieldName)
                    return TableAlias + "_" + fieldName;
            }
            return null;
        }

        /// <summary>
        /// Looks in this class first and then through BaseClasses from the farthest ancestor down,
        /// returning the first hit, so a name defined at several levels resolves to this class or
        /// else to the topmost ancestor that has it; null when no level has the field.
        /// </summary>
        public string Field(string fieldName)
        {
            string field = FindField(fieldName);
            if (field != null)
                return field;
            ClassCollection collection = BaseClasses;
            if (collection == null)
                return null;
            foreach (ClassInfo baseClass in collection)
            {
                field = baseClass.FindField(fieldName);
                if (field != null)
                    return field;
            }
            return null;
        }

        public int BaseClassID
        {
            get { return baseClassID; }
            set { baseClassID = value; }
        }

        public int OwnerID
        {
            get { return ownerID; }
            set { ownerID = value; }
        }

        public string ClassName
        {
            get { return className; }
            set { className = value; }
        }

        public bool IsItemClass
        {
            get { return isItemClass; }
            set { isItemClass = value; }
        }

        /// <summary>
        /// The chain is built once and cached, and each read returns a clone, so callers can change
        /// the collection freely; a class without a base gets a fresh empty collection, and its
        /// chain is rebuilt on each read because the cache stays null.
        /// </summary>
        public ClassCollection BaseClasses
        {
            get
            {
                if (baseClasses == null)
                    GetBaseClasses();
                if (baseClasses != null)
                    return baseClasses.Clone();
                return new ClassCollection();
            }
        }

        public string TableName
        {
            get { return tableName; }
            set { tableName = value; }
        }

        /// <summary>
        /// Falls back to tableName on the first read and then keeps that value, so a later
        /// TableName change does not alter an alias that has already been read.
        /// </summary>
        public string TableAlias
        {
            get
            {
                if (tableAlias == null)
                    tableAlias = tableName;
                return tableAlias;
            }
            set { tableAlias = value; }
        }

        /// <summary>
        /// Cached on first read with no setter, so it reflects the alias at that moment; alias
        /// "Doc" gives "Doc_".
        /// </summary>
        public string ColumnPrefix
        {
            get
            {
                if (columnPrefix == null)
                    columnPrefix = TableAlias + "_";
                return columnPrefix;
            }
        }

        public bool IsBuiltin
        {
            get { return isBuiltin; }
            set { isBuiltin = value; }
        }

        public bool AllowRevisions
        {
            get { return allowRevisions; }
            set { allowRevisions = value; }
        }

        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        public bool IsContainer
        {
            get { return isContainer; }
            set { isContainer = value; }
        }

        /// <summary>
        /// True only for class ids 17 and 19; every other id returns false.
        /// </summary>
        public bool GenerateUniqueName
        {
            get
            {
                switch (classID)
                {
                    case 17: return true;
                    case 19: return true;
                    default: return false;
                }
            }
        }

        /// <summary>
        /// The holder object is created on first use by either accessor, so reading or writing the
        /// string never hits a null holder.
        /// </summary>
        public string ClassTypeAndAssemblyInfo
        {
            get
            {
                if (classTypeAndAssembly == null)
                    classTypeAndAssembly = new TypeAndAssembly();
                return classTypeAndAssembly.TypeAndAssemblyInfo;
            }
            set
            {
                if (classTypeAndAssembly == null)
                    classTypeAndAssembly = new TypeAndAssembly();
                classTypeAndAssembly.TypeAndAssemblyInfo = value;
            }
        }

        public string SDKTypeAndAssemblyInfo
        {
            get
            {
                if (sdkTypeAndAssembly == null)
                    sdkTypeAndAssembly = new TypeAndAssembly();
                return sdkTypeAndAssembly.TypeAndAssemblyInfo;
            }
            set
            {
                if (sdkTypeAndAssembly == null)
                    sdkTypeAndAssembly = new TypeAndAssembly();
                sdkTypeAndAssembly.TypeAndAssemblyInfo = value;
            }
        }

        public string LocalDataAdapterInfo
        {
            get
            {
                if (localDataAdapterTypeAndAssembly == null)
                    localDataAdapterTypeAndAssembly = new TypeAndAssembly();
                return localDataAdapterTypeAndAssembly.TypeAndAssemblyInfo;
            }
            set
            {
                if (localDataAdapterTypeAndAssembly == null)
                    localDataAdapterTypeAndAssembly = new TypeAndAssembly();
                localDataAdapterTypeAndAssembly.TypeAndAssemblyInfo = value;
            }
        }

        public string RemoteDataAdapterInfo
        {
            get
            {
                if (remoteDataAdapterTypeAndAssembly == null)
                    remoteDataAdapterTypeAndAssembly = new TypeAndAssembly();
                return remoteDataAdapterTypeAndAssembly.TypeAndAssemblyInfo;
            }
            set
            {
                if (remoteDataAdapterTypeAndAssembly == null)
                    remoteDataAdapterTypeAndAssembly = new TypeAndAssembly();
                remoteDataAdapterTypeAndAssembly.TypeAndAssemblyInfo = value;
            }
        }

        /// <summary>
        /// Returns the raw holder, which stays null until one of the string accessors above or a
        /// constructor that takes type info has created it.
        /// </summary>
        public TypeAndAssembly ClassTypeAndAssembly
        {
            get { return classTypeAndAssembly; }
        }

        public TypeAndAssembly LocalDataAdapterTypeAndAssembly
        {
            get { return localDataAdapterTypeAndAssembly; }
        }

        public TypeAndAssembly RemoteDataAdapterTypeAndAssembly
        {
            get { return remoteDataAdapterTypeAndAssembly; }
        }

        public TypeAndAssembly SDKTypeAndAssembly
        {
            get { return sdkTypeAndAssembly; }
        }

        /// <summary>
        /// Setting this does not clear the cached field lists, SELECT texts or tables built from
        /// the earlier fields.
        /// </summary>
        public FieldCollection ClassFields
        {
            get { return fields; }
            set { fields = value; }
        }

        /// <summary>
        /// Built once by GetFieldList and cached; see that method for the format.
        /// </summary>
        public string FieldList
        {
            get
            {
                if (fieldList == null)
                    GetFieldList();
                return fieldList;
            }
        }

        /// <summary>
        /// Dots become underscores in the cached list, so "T.Name,T.Size" reads as "T_Name,T_Size".
        /// </summary>
        public string FieldList_Underlined
        {
            get
            {
                if (fieldList == null)
                    GetFieldList();
                return fieldList.Replace('.', '_');
            }
        }

        public string FieldList_Joined
        {
            get
            {
                if (fieldList_Joined == null)
                    GetFieldList_Joined();
                return fieldList_Joined;
            }
        }

        /// <summary>
        /// Builds the data set on first use under dataSetLock and returns a structure-only clone;
        /// returns null when CreateDataSet could not build it, for example because no fields could
        /// be loaded.
        /// </summary>
        public DataSet DataSet
        {
            get
            {
                lock (dataSetLock)
                {
                    if (dataSet == null)
                        CreateDataSet();
                    if (dataSet == null)
                        return null;
                    return dataSet.Clone();
                }
            }
        }

        /// <summary>
        /// Class name, id and "Class" joined; className "Document" with id 5 gives
        /// "Document5Class", and DataSetXmlSchemaName gives "Document5Class.xsd".
        /// </summary>
        public string DataSetName
        {
            get { return className + ClassID + "Class"; }
        }

        public string DataSetXmlSchemaName
        {
            get { return DataSetName + ".xsd"; }
        }

        /// <summary>
        /// Setting parses the schema into a new cached DataSet and disposes the old one, so a later
        /// DataSet read clones the parsed schema instead of building one from metadata.
        /// </summary>
        public string DataSetXmlSchema
        {
            get { return dataSetXmlSchema; }
            set
            {
                dataSetXmlSchema = value;
                dataSet = new DataSet();
                dataSet.ReadXmlSchema(new XmlTextReader(new StringReader(dataSetXmlSchema)));
            }
        }

        public DataTable DataTable
        {
            get
            {
                lock (dataSetLock)
                {
                    if (dataTable == null)
                        CreateDataTable();
                    if (dataTable == null)
                        return null;
                    return dataTable.Clone();
                }
            }
        }

        /// <summary>
        /// Besides caching the parsed table, it copies the table's locale, namespace and prefix
        /// into the fields that DataSetLocale, DataSetNamespace and DataSetPrefix read, so those no
        /// longer fall back to the Item class.
        /// </summary>
        public string DataTableXmlSchema
        {
            get { return dataTableXmlSchema; }
            set
            {
                dataTableXmlSchema = value;
                dataTable = new DataTable();
                dataTable.ReadXmlSchema(new XmlTextReader(new StringReader(dataTableXmlSchema)));
                dsLocale = dataTable.Locale;
                dsNamespace = dataTable.Namespace;
                dsPrefix = dataTable.Prefix;
            }
        }

        /// <summary>
        /// Same pattern without the "Class" suffix; className "Document" with id 5 gives
        /// "Document5.xsd".
        /// </summary>
        public string DataTableXmlSchemaName
        {
            get { return className + ClassID + ".xsd"; }
        }

        [Obsolete("There is no alternative.", true)]
        public DataTable DataTableWithData
        {   // this is used to store data in the DataTable object, currently not being used
            get { return dataTableWithData; }
            set
            {
                if (dataTableWithData != null)
                {
                    dataTableWithData.Clear();
                    dataTableWithData.Dispose();
                    dataTableWithData = null;
                }
                dataTableWithData = value;
            }
        }

        /// <summary>
        /// Both directions work on the cached dataTable field directly, so that table must already
        /// exist, built by the DataTable getter or the schema setter; setting adds a constraint
        /// named "PK_" plus the table name.
        /// </summary>
        public string[] PrimaryKey
        {
            get { return GetPrimaryKey(); }
            set { SetPrimaryKey(value); }
        }

        /// <summary>
        /// Built once from the chain with prefixed column names and returned as a clone; unlike
        /// DataTable, this is not taken under dataSetLock.
        /// </summary>
        public DataTable DataTable_Joined
        {
            get
            {
                if (dataTable_Joined == null)
                    CreateDataTable_Joined();
                if (dataTable_Joined == null)
                    return null;
                return dataTable_Joined.Clone();
            }
        }

        /// <summary>
        /// Class 1 defaults to en-US and every other class inherits the Item class's value through
        /// ClassFactory.ItemClassInfo, so the lookup chains once to class 1; the result is cached
        /// per instance.
        /// </summary>
        public CultureInfo DataSetLocale()
        {
            if (dsLocale == null)
            {
                if (classID == 1)
                    dsLocale = new CultureInfo("en-US");
                else
                    dsLocale = ClassFactory.ItemClassInfo.DataSetLocale();
            }
            return dsLocale;
        }

        /// <summary>
        /// Same inheritance as DataSetLocale; class 1 defaults to the empty string and others copy
        /// the Item class's value on first read.
        /// </summary>
        public string DataSetNamespace
        {
            get
            {
                if (dsNamespace == null)
                {
                    if (classID == 1)
                        dsNamespace = "";
                    else
                        dsNamespace = ClassFactory.ItemClassInfo.DataSetNamespace;
                }
                return dsNamespace;
            }
        }

        /// <summary>
        /// Same inheritance as DataSetNamespace, with the empty string as the default for class 1.
        /// </summary>
        public string DataSetPrefix
        {
            get
            {
                if (dsPrefix == null)
                {
                    if (classID == 1)
                        dsPrefix = "";
                    else
                        dsPrefix = ClassFactory.ItemClassInfo.DataSetPrefix;
                }
                return dsPrefix;
            }
        }

        /// <summary>
        /// Lazily generated; MakeDefaultSelectCommandText leaves it null while ClassID is 0 or
        /// less, so the getter then returns null and tries again next time; setting null forces
        /// regeneration on the next read.
        /// </summary>
        public string SelectCommandText
        {
            get
            {
                if (sqlSelectText == null)
                    MakeDefaultSelectCommandText();
                return sqlSelectText;
            }
            set { sqlSelectText = value; }
        }

        /// <summary>
        /// Lazily generated across the base-class chain; a value set here replaces the generated
        /// text until it is set back to null.
        /// </summary>
        public string SelectCommandText_Joined
        {
            get
            {
                if (sqlSelectText_Joined == null)
                    MakeDefaultSelectCommandText_Joined();
                return sqlSelectText_Joined;
            }
            set { sqlSelectText_Joined = value; }
        }

        public ClassInfo()
        { }

        /// <summary>
        /// Only the id, name and GUID are set; every other value is filled later by property
        /// setters or by ClassFactory.ReadDbClassInfo.
        /// </summary>
        public ClassInfo(int classID, string className, Guid classGUID)
            : this()
        {
            this.classID = classID;
            this.className = className;
            this.classGUID = classGUID;
        }

        /// <summary>
        /// Goes through the ClassTypeAndAssemblyInfo setter, so the type holder exists right after
        /// construction.
        /// </summary>
        public ClassInfo(int classID, string className, string classTypeAndAssemblyInfo, Guid classGUID)
            : this()
        {
            this.classID = classID;
            this.className = className;
            ClassTypeAndAssemblyInfo = classTypeAndAssemblyInfo;
            this.classGUID = classGUID;
        }

        /// <summary>
        /// Recursion example: C's base is B, B's base is A, and A's base id is 0; A yields null, B
        /// yields [A], and C first inserts B giving [B], then inserts B's chain in front giving [A,
        /// B]; the recursion stops only at a base id of 0 or an id the factory cannot resolve.
        /// </summary>
        private void GetBaseClasses()
        {
            if (baseClassID == 0)
            {   // this class has no base class, therefore no basee classes
                baseClasses = null;
                return;
            }
            // return a collection of classInfo objects for those classes which are base classes
            ClassInfo baseClass = ClassFactory.GetClassInfo(baseClassID);
            // When the factory cannot resolve the id, baseClasses stays null, so BaseClasses
            // returns an empty collection and repeats the lookup on the next read.
            if (baseClass != null)
            {
                baseClasses = new ClassCollection();
                baseClasses.Insert(baseClass, 0);   // this insert adds the baseClass to the beginning
                ClassCollection baseClassCollection = baseClass.BaseClasses;    // get basees from class one up in the chain
                if (baseClassCollection != null)
                {
                    ClassInfo[] backupBaseClasses = baseClassCollection.GetAll();
                    if (backupBaseClasses != null)
                        baseClasses.InsertRange(backupBaseClasses, 0);  // insert at the beginning
                }
            }
        }

        /// <summary>
        /// Joins alias-qualified field names in the order fields.Values enumerates them; alias "T"
        /// with fields Name and Size gives "T.Name,T.Size", and a null or empty field set gives
        /// "T.*".
        /// </summary>
        private void GetFieldList()
        {
            string alias = TableAlias + ".";
            if (fields == null || fields.Count == 0)
            {
                fieldList = alias + "*";
                return;
            }
            ICollection fieldCollection = fields.Values;
            FieldInfo[] fieldArray = new FieldInfo[fieldCollection.Count];
            fieldCollection.CopyTo(fieldArray, 0);
            StringBuilder fieldListBuilder = new StringBuilder();
            fieldListBuilder.Append(alias + fieldArray[0].FieldName);
            for (int i = 1; i < fieldArray.Length; ++i)
                fieldListBuilder.Append("," + alias + fieldArray[i].FieldName);
            fieldList = fieldListBuilder.ToString();
        }

        /// <summary>
        /// Like GetFieldList, but each column also gets an alias with the class prefix, so alias
        /// "T" gives "T.Name T_Name,T.Size T_Size"; classes of different tables in one joined
        /// SELECT then cannot collide, and an empty field set still gives "T.*" without aliases.
        /// </summary>
        private void GetFieldList_Joined()
        {
            string alias = TableAlias + ".";
            string underscore = " " + ColumnPrefix;
            if (fields == null || fields.Count == 0)
            {
                fieldList_Joined = alias + "*";
                return;
            }
            ICollection fieldCollection = fields.Values;
            FieldInfo[] fieldArray = new FieldInfo[fieldCollection.Count];
            fieldCollection.CopyTo(fieldArray, 0);
            StringBuilder fieldListBuilder = new StringBuilder();
            fieldListBuilder.Append(alias + fieldArray[0].FieldName + underscore + fieldArray[0].FieldName);
            for (int i = 1; i < fieldArray.Length; ++i)
                fieldListBuilder.Append("," + alias + fieldArray[i].FieldName + underscore + fieldArray[i].FieldName);
            fieldList_Joined = fieldListBuilder.ToString();
        }

        /// <summary>
        /// Produces, for table "Docs" with alias "T", "SELECT T.Name,T.Size FROM Docs T"; when the
        /// table name equals the alias it simply repeats.
        /// </summary>
        public void MakeDefaultSelectCommandText()
        {
            if (ClassID <= 0)
                return; // can't do this until we have the ClassInfo for the Class
            StringBuilder sql = new StringBuilder("SELECT ");
            sql.Append(FieldList);
            sql.Append(" FROM ");
            sql.Append(tableName);
            sql.Append(" ");
            sql.Append(TableAlias);
            sqlSelectText = sql.ToString();
        }

        /// <summary>
        /// Puts the ancestors first and this class last, selects every class's prefixed columns,
        /// and chains each table to the one before it; for A (alias a) and B (alias b) the result
        /// reads "SELECT a.ItemID a_ItemID,...,b.X b_X FROM A a INNER JOIN B b ON
        /// a.ItemID=b.ItemID", with "AND a.Revision=b.Revision" added when both have Revision.
        /// </summary>
        public void MakeDefaultSelectCommandText_Joined()
        {
            StringBuilder fieldListBuilder = new StringBuilder();
            // This local shadows the cached baseClasses field and holds a clone, so adding this
            // class below does not change the cached chain.
            ClassCollection baseClasses = BaseClasses;
            ClassCollection joinedClasses = null;
            if (baseClasses == null)
            {
                joinedClasses = new ClassCollection();
            }
            else
                joinedClasses = baseClasses.Clone();
            joinedClasses.Add(this);
            foreach (ClassInfo classInfo in joinedClasses)
            {
                if (fieldListBuilder.Length > 0)
                    fieldListBuilder.Append(",");
                fieldListBuilder.Append(classInfo.FieldList_Joined);
            }
            fieldListBuilder.Insert(0, "SELECT ");
            fieldListBuilder.Append(" FROM ");
            fieldListBuilder.Append(joinedClasses[0].TableName);
            fieldListBuilder.Append(" ");
            fieldListBuilder.Append(joinedClasses[0].TableAlias);
            for (int i = 1; i < joinedClasses.Count; ++i)
            {
                ClassInfo parentClass = joinedClasses[i - 1];
                ClassInfo childClass = joinedClasses[i];
                // Every class in the chain must have its fields loaded, because Contains is called
                // on both collections without a null check.
                FieldCollection parentMetaFields = parentClass.ClassFields;
                FieldCollection childMetaFields = childClass.ClassFields;
                // When either side of a pair lacks ItemID, no JOIN clause is written for that
                // pair.
                if (parentMetaFields.Contains("ItemID") && childMetaFields.Contains("ItemID"))
                {   // suitable to inner join
                    fieldListBuilder.Append(" INNER JOIN " + childClass.TableName);
                    fieldListBuilder.Append(" ");
                    fieldListBuilder.Append(childClass.TableAlias);
                    fieldListBuilder.Append(" ON " + parentClass.TableAlias + ".ItemID");
                    fieldListBuilder.Append("=" + childClass.TableAlias + ".ItemID");
                    if (parentMetaFields.Contains("Revision") && childMetaFields.Contains("Revision"))
                    {
                        fieldListBuilder.Append(" AND " + parentClass.TableAlias + ".Revision");
                        fieldListBuilder.Append("=" + childClass.TableAlias + ".Revision");
                    }
                }
            }
            sqlSelectText_Joined = fieldListBuilder.ToString();
            fieldListBuilder.Length = 0;
            fieldListBuilder = null;
        }

        /// <summary>
        /// Loads fields from the database when needed and returns leaving the cache as it was if
        /// none arrive; otherwise builds unprefixed columns, then keys (which need the columns to
        /// exist, or SetConstraint throws), then writes the schema so it includes those keys.
        /// </summary>
        public void CreateDataTable()
        {   // create a DataTable object from MetaFields and XML MetaData of the ClassInfo
            if (fields == null)
            {   // read from the database
                ClassFactory.ReadDbClassInfo(this);
                if (fields == null)
                    return;
            }
            dataTable = new DataTable(tableName);
            dataTable.Locale = DataSetLocale();
            dataTable.Namespace = DataSetNamespace;
            dataTable.Prefix = DataSetPrefix;
            AddColumns(dataTable, false);
            AddConstraints();
            // create xml schema for data table
            XmlWriterSettings options = new XmlWriterSettings();
            options.CheckCharacters = false;
            options.Encoding = Encoding.UTF8;
            options.Indent = true;
            options.OmitXmlDeclaration = true;
            options.CloseOutput = true;
            StringBuilder builder = new StringBuilder();
            XmlWriter writer = XmlWriter.Create(builder, options);
            dataTable.WriteXmlSchema(writer);
            dataTableXmlSchema = builder.ToString();
            writer.Close();
            writer = null;
        }

        /// <summary>
        /// Builds an uncached table from another class's already loaded fields, using this class's
        /// locale, namespace and prefix; it adds no keys, never reads the database, and returns
        /// null when that class has no fields.
        /// </summary>
        public DataTable CreateDataTable(ClassInfo classInfo)
        {
            FieldCollection fields = classInfo.ClassFields;
            if (fields == null)
                return null;
            DataTable table = new DataTable(classInfo.TableName);
            table.Locale = DataSetLocale();
            table.Namespace = DataSetNamespace;
            table.Prefix = DataSetPrefix;
            AddColumns(table, fields);
            return table;
        }

        /// <summary>
        /// Every field becomes an element-mapped column; the default value is cast to string and
        /// its trailing spaces are trimmed, so a non-string default throws InvalidCastException,
        /// and a duplicate field name throws from the column collection.
        /// </summary>
        public void AddColumns(DataTable table, FieldCollection fields)
        {
            DataColumnCollection tableColumns = table.Columns;
            foreach (FieldInfo field in fields)
            {
                DataColumn column = new DataColumn(field.FieldName, field.GetDataType());
                column.AllowDBNull = field.AllowNull;
                column.ColumnMapping = MappingType.Element;
                if (field.FriendlyName != null)
                    column.Caption = field.FriendlyName;
                if (field.DefaultValue != null)
                    column.DefaultValue = ((string)field.DefaultValue).TrimEnd();
                tableColumns.Add(column);
            }
        }

        /// <summary>
        /// Adds this instance's fields to the given table, which may belong to another class; with
        /// withPrefix, names become, for example, "Item_Revision", so several classes can share one
        /// table; fields must be non-null, and defaults are copied without trimming.
        /// </summary>
        public void AddColumns(DataTable table, bool withPrefix)
        {   // this will join ClassInfo derived from BaseClasses to compose a DataTable that includes columns for those base Classes
            DataColumnCollection tableColumns = table.Columns;
            string prefix = "";
            if (withPrefix)
                prefix = ColumnPrefix;
            foreach (FieldInfo field in fields)
            {
                DataColumn column = new DataColumn(prefix + field.FieldName, field.GetDataType());
                column.AllowDBNull = field.AllowNull;
                column.ColumnMapping = MappingType.Element;
                if (field.FriendlyName != null)
                    column.Caption = field.FriendlyName;
                if (field.DefaultValue != null)
                    column.DefaultValue = field.DefaultValue;
                tableColumns.Add(column);
            }
        }

        /// <summary>
        /// Item's own GUID gets key ItemID plus unique ItemID+Revision; other item classes get key
        /// EntryID plus unique ItemID when an EntryID column exists, else key ItemID when revisions
        /// are off, else key ItemID+Revision; classes that are not item classes get no keys.
        /// </summary>
        private void AddConstraints()
        {
            if (ClassGUID.Equals(TeamServer.Configuration.ClassGUID.Item))
            {
                // Primary key on ItemID and Unique on ItemID + Revision
                SetPrimaryKey(new string[] { "ItemID" });
                SetUniqueConstraint(new string[] { "ItemID", "Revision" });
            }
            else if (isItemClass)
            {   // Item revision detail class with key on ItemID + Revision
                // "EntryID" is a magic column name and implies primary key
                if (dataTable.Columns.Contains("EntryID"))
                {   // Primary key on EntryID and Unique on ItemID
                    SetPrimaryKey(new string[] { "EntryID" });
                    SetUniqueConstraint(new string[] { "ItemID" });
                }
                else if (!allowRevisions)
                    SetPrimaryKey(new string[] { "ItemID" });   // Primary key on ItemID, no support for revisions
                else
                    SetPrimaryKey(new string[] { "ItemID", "Revision" });   // Primary key on ItemID + Revision
            }
        }

        /// <summary>
        /// Returns without building when fields are null, since it does not read the database;
        /// columns are added class by class from the farthest ancestor to this class, each with
        /// that class's own prefix, so every class in the chain needs loaded fields.
        /// </summary>
        private void CreateDataTable_Joined()
        {
            if (fields == null)
                return;
            dataTable_Joined = new DataTable(tableName);
            dataTable_Joined.Locale = DataSetLocale();
            dataTable_Joined.Namespace = DataSetNamespace;
            dataTable_Joined.Prefix = DataSetPrefix;
            ClassCollection baseClasses = BaseClasses;
            ClassCollection joinedClasses = null;
            if (baseClasses == null)
            {
                joinedClasses = new ClassCollection();
            }
            else
                joinedClasses = baseClasses.Clone();
            joinedClasses.Add(this);
            foreach (ClassInfo classInfo in joinedClasses)
                classInfo.AddColumns(dataTable_Joined, true);
        }

        /// <summary>
        /// Returns column names in key order; a table without a key yields an empty array from
        /// DataTable.PrimaryKey, giving an empty name array.
        /// </summary>
        private string[] GetPrimaryKey()
        {
            DataColumn[] primaryKeyColumns = dataTable.PrimaryKey;
            if (primaryKeyColumns == null)
                return null;
            string[] primaryKey = new string[primaryKeyColumns.Length];
            for (int i = 0; i < primaryKeyColumns.Length; ++i)
                primaryKey[i] = primaryKeyColumns[i].ColumnName;
            return primaryKey;
        }

        /// <summary>
        /// Constraints are named after the table with "PK_" or "UC_" in front, so each table can
        /// hold one of each; adding a second constraint with the same name throws.
        /// </summary>
        private void SetPrimaryKey(string[] columnNames)
        {
            SetConstraint("PK_" + tableName, columnNames, true);
        }

        private void SetUniqueConstraint(string[] columnNames)
        {
            SetConstraint("UC_" + tableName, columnNames, false);
        }

        /// <summary>
        /// Every name is resolved before anything is added, so a missing column throws
        /// ArgumentException without leaving a partial constraint; with primaryKey true, the
        /// framework also makes the new unique constraint the table's primary key.
        /// </summary>
        private void SetConstraint(string name, string[] columnNames, bool primaryKey)
        {
            DataColumnCollection tableColumns = dataTable.Columns;
            DataColumn[] columns = new DataColumn[columnNames.Length];
            for (int i = 0; i < columnNames.Length; ++i)
            {
                if (!tableColumns.Contains(columnNames[i]))
                    throw new ArgumentException(string.Format("The {0} does not contain the {1}", tableName, columnNames[i]));
                columns[i] = tableColumns[columnNames[i]];
            }
            dataTable.Constraints.Add(name, columns, primaryKey);
        }

        /// <summary>
        /// Relates the two tables on their primary keys; when the key lengths differ, as with an
        /// Item key [ItemID] and a child key [ItemID, Revision], it relates them on ItemID+Revision
        /// instead. The relation goes into the cached dataSet, which must be assigned first, and is
        /// named after the child table.
        /// </summary>
        private void AddRelation(DataTable parentTable, DataTable childTable)
        {
            DataColumn[]  parentKey, childKey;
            parentKey = parentTable.PrimaryKey;
            childKey = childTable.PrimaryKey;
            if (childKey.Length != parentKey.Length)
            {
                parentKey = new DataColumn[2] { parentTable.Columns["ItemID"], parentTable.Columns["Revision"] };
                childKey = new DataColumn[2] { childTable.Columns["ItemID"], childTable.Columns["Revision"] };
            }
            // create the relation
            DataRelation relate = dataSet.Relations.Add(parentKey, childKey);
            relate.RelationName = childTable.TableName;
        }

        /// <summary>
        /// Builds the cached data set and its XML schema. A class that is not an item class gets
        /// its own table (plus the ClassFields table for the class builder); an item class gets the
        /// Item table, its own table widened with the base classes' prefixed columns, and the
        /// attachment and custom-property tables, all related by ItemID.
        /// </summary>
        public void CreateDataSet()
        {   // create a DataSet object and its XML Schema for the class based on metadata
            XmlWriterSettings options = new XmlWriterSettings();
            options.CheckCharacters = false;
            options.ConformanceLevel = ConformanceLevel.Document;
            options.Encoding = Encoding.UTF8;
            options.Indent = true;
            options.OmitXmlDeclaration = true;
            options.CloseOutput = true;
            StringBuilder builder = new StringBuilder();
            XmlWriter writer = XmlWriter.Create(builder, options);
            if (fields == null)
            {   // read from the database
                ClassFactory.ReadDbClassInfo(this);
                if (fields == null)
                    return;
            }
            if (!isItemClass)
            {   // a single table data set based on the table columns
                // The property returns a clone, so the cached keyed table stays outside this data
                // set; a DataTable can belong to only one DataSet at a time.
                DataTable table = DataTable; // use the property, not the field
                if (table == null)
                    return;
                dataSet = new DataSet(DataSetName);
                dataSet.Locale = DataSetLocale();
                dataSet.Namespace = DataSetNamespace;
                dataSet.Prefix = DataSetPrefix;
                dataSet.Tables.Add(table);
                // For the class builder, a ClassFields table (id 16) is read from the database and
                // related on ClassID, so each class row leads to its field rows.
                if (ClassGUID.Equals(TeamServer.Configuration.ClassGUID.ClassBuilder))
                {
                    ClassInfo fieldClassInfo = new ClassInfo(16, "ClassFields", TeamServer.Configuration.ClassGUID.ClassFields);
                    ClassFactory.ReadDbClassInfo(fieldClassInfo);
                    DataTable fieldTable = fieldClassInfo.DataTable;
                    dataSet.Tables.Add(fieldTable);
                    // Keys are set on the clones here, so the relation's parent column is unique.
                    table.PrimaryKey = new DataColumn[] { table.Columns["ClassID"] };
                    fieldTable.PrimaryKey = new DataColumn[] { fieldTable.Columns["FieldID"] };
                    DataRelation relation = dataSet.Relations.Add(table.Columns["ClassID"], fieldTable.Columns["ClassID"]);
                    relation.RelationName = fieldTable.TableName;
                }
                dataSet.WriteXmlSchema(writer);
                dataSetXmlSchema = builder.ToString();
                writer.Close();
                writer = null;
            }
            else
            {   // this is an Item class, either virtual or actual
                DataTable itemDataTable = null;
                ClassCollection classCollection = BaseClasses;
                DataTable priorTable = null;
                // This clone is the table that receives the base classes' prefixed columns below,
                // so the cached unprefixed table is not changed.
                DataTable table = DataTable; // use the property, not the field
                if (table == null)
                    return;
                dataSet = new DataSet(DataSetName);
                dataSet.Locale = DataSetLocale();
                dataSet.Namespace = DataSetNamespace;
                dataSet.Prefix = DataSetPrefix;
                // Class 1 is the Item table itself. For any other item class, its chain must
                // contain class 1, because itemDataTable is dereferenced after the loop.
                if (ClassID == 1)
                {
                    itemDataTable = table;
                }
                else
                {   // join columns of base tables until we get to the Item table, which needs to be the first table in the data set
                    // Example: a chain [Item(1), Doc] for class Spec adds the Item table alone,
                    // then appends Doc's columns to Spec's table as "Doc_..."; priorTable is still
                    // null when Item is reached, so only the later call relates Item to Spec.
                    foreach (ClassInfo classInfo in classCollection)
                    {
                        if (classInfo.ClassID == 1)
                        {
                            itemDataTable = classInfo.DataTable; // use the property, not the field
                            dataSet.Tables.Add(itemDataTable);
                            if (priorTable != null)
                                AddRelation(priorTable, itemDataTable);
                            priorTable = itemDataTable;
                        }
                        else
                            classInfo.AddColumns(table, true);  // table with prefixed column names
                    }
                }
                dataSet.Tables.Add(table);
                if (priorTable != null)
                    AddRelation(priorTable, table);
                // make relations, all item classes will have the ItemID relation
                {   // scoping block
                    // ItemID on the Item table is the parent column for every extra relation added
                    // below.
                    DataColumn itemDataKeyColumn = itemDataTable.Columns["ItemID"];
                    if (ClassID == 6)
                    {   // this sets up the specific UserProfile class as a data relation to pick
                        // up the extra attributes added to the design of the UserProfile class
                        DataTable priorTableUniqueNameData = ClassFactory.GetClassInfo(TeamServer.Configuration.ClassGUID.UserProfile).DataTable;
                        dataSet.Tables.Add(priorTableUniqueNameData);
                        dataSet.Relations.Add(priorTableUniqueNameData.TableName, itemDataKeyColumn, priorTableUniqueNameData.Columns["ItemID"]);
                    }
                    // For ClassProperties subsystem support, couple more class designs to set up as data relations
                    {
                        // Each DataTable read returns a fresh clone, so every data set gets its
                        // own copies of the attachment and custom-property tables.
                        DataTable attachmentDataTable = ClassFactory.AttachmentClassInfo.DataTable;
                        dataSet.Tables.Add(attachmentDataTable);
                        DataTable customPropertiesDataTable = ClassFactory.CustomPropertiesClassInfo.DataTable;
                        dataSet.Tables.Add(customPropertiesDataTable);
                        DataColumn attachmentDataForeignKeyColumn = attachmentDataTable.Columns["ItemID"];
                        dataSet.Relations.Add(attachmentDataTable.TableName, itemDataKeyColumn, attachmentDataForeignKeyColumn);
                        DataColumn customPropertiesDataForeignKeyColumn = customPropertiesDataTable.Columns["ItemID"];
                        dataSet.Relations.Add(customPropertiesDataTable.TableName, itemDataKeyColumn, customPropertiesDataForeignKeyColumn);
                        dataSet.WriteXmlSchema(writer);
                        dataSetXmlSchema = builder.ToString();
                        writer.Close();
                        writer = null;
                    }
                }
            }
        }

        /// <summary>
        /// Scalars are copied. The data set, base-class collection and joined table are cloned,
        /// while fields and the type-and-assembly holders are shared references. The cached
        /// dataTable and both XML schema strings are left null, so the copy rebuilds them lazily.
        /// </summary>
        public ClassInfo Clone()
        {
            ClassInfo classInfo = new ClassInfo(classID, className, classGUID);
            // Assigning through the private property disposes nothing here, because the new
            // instance starts with no data set.
            classInfo.dataSet = dataSet != null ? dataSet.Clone() : null;
            classInfo.baseClassID = baseClassID;
            classInfo.ownerID = ownerID;
            classInfo.tableName = tableName;
            classInfo.tableAlias = tableAlias;
            classInfo.isBuiltin = isBuiltin;
            classInfo.allowRevisions = allowRevisions;
            classInfo.description = description;
            classInfo.isItemClass = isItemClass;
            classInfo.isContainer = isContainer;
            classInfo.isPrivate = isPrivate;
            classInfo.sdkTypeAndAssembly = sdkTypeAndAssembly;
            classInfo.localDataAdapterTypeAndAssembly = localDataAdapterTypeAndAssembly;
            classInfo.remoteDataAdapterTypeAndAssembly = remoteDataAdapterTypeAndAssembly;
            classInfo.classTypeAndAssembly = classTypeAndAssembly;
            classInfo.columnPrefix = columnPrefix;
            classInfo.fields = fields;
            classInfo.fieldList = fieldList;
            classInfo.fieldList_Joined = fieldList_Joined;
            classInfo.baseClasses = baseClasses != null ? baseClasses.Clone() : null;
            classInfo.sqlSelectText = sqlSelectText;
            classInfo.sqlSelectText_Joined = sqlSelectText_Joined;
            classInfo.dsLocale = dsLocale;
            classInfo.dsNamespace = dsNamespace;
            classInfo.dsPrefix = dsPrefix;
            classInfo.dataTable_Joined = dataTable_Joined != null ? dataTable_Joined.Clone() : dataTable_Joined;
            classInfo.dataTableWithData = dataTableWithData != null ? dataTableWithData.Clone() : dataTableWithData;
            return classInfo;
        }

        /// <summary>
        /// Has no body here; being virtual, an override in a subclass is also what the finalizer
        /// runs.
        /// </summary>
        public virtual void Dispose()
        {
        }

        ~ClassInfo()
        {
            Dispose();
        }
    }
}
