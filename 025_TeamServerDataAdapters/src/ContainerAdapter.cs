/*
 * Reads and writes items of container classes in a hierarchical item store. It lists the children
 * of a parent, optionally narrowed by class, container flag, name pattern, field list and page,
 * and fills typed data sets across a class's base-class tables. It also writes newly added item
 * trees, moves items and recursively copies subtrees, and sums the sizes of descendants. Queries
 * are built as text, their placeholders are normalised for the connection's provider, and
 * parameters are added in the same order as the names given to that normalisation. Many reads pass
 * through PermissionCheck for the current user and then share one pattern: an optional count, no
 * fill when that count is zero, an appended ORDER BY, then a fill of all rows or of one page.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.Common;
using System.Reflection;
using TeamServer.Classes.Factory;
using TeamServer.Configuration;
using TeamServer.Data;
using TeamServer.DataAdapters;
using TeamServer.Interfaces;
using TeamServer.Utils;

namespace TeamServer.DataAdapters
{
    /// <summary>
    /// Container operations on top of the class-table adapter it derives from; it overrides
    /// UpdateNew and DoCopy so that they handle a whole item tree rather than one item.
    /// </summary>
    public class ContainerAdapter : ClassTableAdapter, IGenericContainerAdapter
    {
        /// <summary>
        /// Template for per-ancestor size sums: {0} is the tree table, {1} the items table, {2} to
        /// {6} the five class IDs whose items are left out of the sum, and {7} extra text appended
        /// to WHERE. Each tree row that pairs an item with an ancestor adds that item's TotalSize
        /// to the ancestor's total, and GROUP BY yields one row per ancestor.
        /// </summary>
        protected const string sizesSQLStr = @"  SELECT Sum(I.TotalSize) AS TotalSize, T.AncestorID AS ItemID
                FROM {0} AS T, {1} AS I
                WHERE I.ItemID = T.ItemID AND I.ClassID NOT IN ({2},{3},{4},{5},{6}) {7}
            	GROUP BY T.AncestorID";
        /// <summary>
        /// Uses the template with an empty {7}, so every ancestor is summed, then joins the sums to
        /// tsItems and keeps only ancestors whose ClassID equals the single parameter, returning
        /// each one's ItemID and total.
        /// </summary>
        protected static readonly string sql_getSizes = string.Format(@"  SELECT S.TotalSize, I.ItemID
                FROM {0} AS I, ({1}) AS S 
                WHERE I.ItemID = S.ItemID AND I.ClassID = ?", "tsItems", string.Format(sizesSQLStr, "tsTree", "tsItems", 
                    (int)Class.Class_Library, (int)Class.Class_Project, (int)Class.Class_Application, (int)Class.Class_User, (int)Class.Class_SourceControl, ""));
        protected static readonly string sql_getSize = string.Format(sizesSQLStr, "tsTree", "tsItems", 
                (int)Class.Class_Library, (int)Class.Class_Project, (int)Class.Class_Application, (int)Class.Class_User, (int)Class.Class_SourceControl, " AND T.AncestorID = ?");

        /// <summary>
        /// The constructors only pass the class, as an ID or an enum value, and an optional
        /// connection to the base adapter.
        /// </summary>
        public ContainerAdapter(int classID) : base(classID) { }
        public ContainerAdapter(int classID, DBConnection conn) : base(classID, conn) { }
        public ContainerAdapter(Class classType, DBConnection conn) : base(classType, conn) { }

        #region IGenericContainerAdapter Members

        /// <summary>
        /// Unpaged form: start 0 and max 0 mean every row, with no count taken and no sort added.
        /// </summary>
        public DataSet GetItems(int parentID, int classID, DataSet ds)
        {
            int totalRowCount;           
            return this.GetItems(parentID, classID, ds, 0, 0, false, out totalRowCount,null);
        }

        /// <summary>
        /// Fills a copy of the caller's schema with the children of parentID, loading each table of
        /// the class hierarchy that the schema contains. Constraints stay off while the tables are
        /// merged one by one, so rows whose related rows have not arrived yet are accepted; turning
        /// them back on at the end validates the whole set and throws if merged rows break a key or
        /// relation. When several tables are filled, totalRowCount keeps only the count of the last
        /// one.
        /// </summary>
        public DataSet GetItems(int parentID, int classID, DataSet ds, int startRecord, int maxRecords, bool retrieveTotalRowCount, out int totalRowCount, string sort)
        {
            totalRowCount = 0;
            ClassInfo classInfo = ClassFactory.GetClassInfo(classID);
            // The class itself is appended to its base classes, so the loops visit the base
            // classes first and the class last.
            ClassCollection classes = classInfo.BaseClasses;
            classes.Add(classInfo);
            
            // Clone copies the tables, columns and constraints but no rows, so the caller's ds is
            // never filled.
            DataSet result = ds.Clone(); 
            result.EnforceConstraints = false;

            foreach(ClassInfo ci in classes)
            {
                if(result.Tables.Contains(ci.TableName))
                {
                    DataTable ciTable = FillTable(parentID, classID, ci, startRecord, maxRecords, retrieveTotalRowCount, out totalRowCount, sort);

                    if( ciTable != null)
                    {
                        // Merge matches rows by primary key where the table has one; the temporary
                        // table is then cleared and disposed, because its rows now live in result.
                        result.Merge(ciTable);
                        ciTable.Clear();
                        ciTable.Dispose();
                        ciTable = null;
                    }
                }
            }

            // A base class joined into the class's own table (an account's tsFolders columns, C_)
            // fills its prefixed columns there.
            DataTable joined = result.Tables[classInfo.TableName];
            // Receives FillTable's count, which stays 0 because the call below passes false for
            // counting.
            int baseCount;
            foreach(ClassInfo ci in classes)
            {
                // Skips a base class that has its own table in the schema, since that table was
                // merged above. It also skips a base class whose prefixed ItemID column (for
                // example "C_ItemID" for prefix "C_") is absent from the class's table.
                if(joined == null || result.Tables.Contains(ci.TableName) || !joined.Columns.Contains(ci.ColumnPrefix + ITEM))
                    continue;
                // Each base row is matched to the joined rows by ItemID. For every base column
                // that also exists under the prefix, for example Name as C_Name, the value is
                // copied into the matching row.
                DataTable ciTable = FillTable(parentID, classID, ci, startRecord, maxRecords, false, out baseCount, sort);
                foreach(DataRow row in ciTable.Rows)
                    foreach(DataRow target in joined.Select(ITEM + " = " + row[ITEM]))
                    {
                        foreach(DataColumn col in ciTable.Columns)
                            if(joined.Columns.Contains(ci.ColumnPrefix + col.ColumnName))
                                target[ci.ColumnPrefix + col.ColumnName] = row[col];
                        // Accepting the change keeps the filled row Unchanged, so a later update
                        // does not treat the copied base values as edits of the joined row.
                        target.AcceptChanges();
                    }
            }

            result.EnforceConstraints = true;
            return result;
        }

        /// <summary>
        /// Unpaged form of the DataTable overload below.
        /// </summary>
        public DataTable GetItems(int parentID, int classID, DataTable table)
        {
            int totalRowCount;
            return GetItems(parentID, classID, table, 0, 0, false, out totalRowCount, null);
        }

        /// <summary>
        /// Reads only the item class's own columns for the children of parentID with a matching
        /// ClassID, by delegating to FillTable with ClassFactory.ItemClassInfo; the result is the
        /// new table that FillTable creates.
        /// </summary>
        public DataTable GetItems(int parentID, int classID, DataTable table, int startRecord, int maxRecords, bool retrieveTotalRowCount, out int totalRowCount, string sort)
        {
            return this.FillTable(parentID, classID, ClassFactory.ItemClassInfo, startRecord, maxRecords, retrieveTotalRowCount, out totalRowCount, sort);
        }

        /// <summary>
        /// Descendants the current user may see: View and Read are both required.
        /// </summary>
        public virtual DataTable GetItemsRecursive(int classID, int parentID)
        {
            return this.GetItemsRecursive(classID, parentID, Connection.CurrentUserID, 
                TSPermissions.View | TSPermissions.Read);
        }

        /// <summary>
        /// Passes no excluded permissions and exactMatch false to the fuller overload.
        /// </summary>
        public virtual DataTable GetItemsRecursive(int classID, int parentID, int userID, TSPermissions permissions)
        {
            return this.GetItemsRecursive(classID, parentID, userID, permissions, (TSPermissions)0, false);
        }
        
        /// <summary>
        /// Passes null fields, so only the item fields and the class's creation date are selected.
        /// </summary>
        public virtual DataTable GetItemsRecursive(int classID, int parentID, int userID, TSPermissions permissions, TSPermissions excludePermissions, bool exactMatch)
        {
            return this.GetItemsRecursive(classID, parentID, userID, permissions, excludePermissions, exactMatch, null);
        }

        /// <summary>
        /// Returns every descendant of parentID of class classID, found through the tsTree ancestor
        /// rows rather than direct ParentID links. Each row carries the item fields, the class
        /// table's DateCreated renamed to "&lt;alias&gt;_DateCreated", and any extra fields. The
        /// select starts from the Class_Element command, joins the class table on ItemID and joins
        /// tsTree with the ancestor as a parameter; PermissionCheck then applies the userID,
        /// required, excluded and exact-match rules.
        /// </summary>
        public virtual DataTable GetItemsRecursive(int classID, int parentID, int userID, TSPermissions permissions, TSPermissions excludePermissions, bool exactMatch, string fields)
        {
            DBCommand permissionsCommand = Connection.CreateDBCommand("");

            DataTable resTable = new DataTable(table_items);
            string itemTableAlias = ClassFactory.ItemClassInfo.TableAlias;
            ClassInfo classInfo = ClassFactory.GetClassInfo(classID);

            string CAClassItemsIDField = itemTableAlias + ".ItemID";
            string selectCommandFieldList = ClassFactory.ItemClassInfo.FieldList;
            // The alias keeps the class table's date apart from any item column with the same
            // name.
            selectCommandFieldList += "," + classInfo.TableAlias + ".DateCreated AS " + classInfo.TableAlias + "_DateCreated";
            if(fields != null)
                selectCommandFieldList += "," + fields;

            //SELECT I.<All items fields>, C.<All class specific fields> FROM tsItems I, <Container class tables> C WHERE C.ItemID = I.ItemID AND T.AncestorID = <containerID> AND ClassID = <classid> - For each requested container class

            ISQLSelect fullSelectCommand = ClassFactory.GetSelectCommandText(selectCommandFieldList, Class.Class_Element/*first container class*/);

            fullSelectCommand.AddCondition(string.Format(WhereClassSQL, itemTableAlias));
            fullSelectCommand.AddInnerJoin(classInfo.TableName + " " + classInfo.TableAlias, classInfo.TableName + " " + classInfo.TableAlias, CAClassItemsIDField + " = " + classInfo.TableAlias + ".ItemID");
            // Joining tsTree with AncestorID = ? returns the whole subtree below parentID, not
            // only its direct children.
            fullSelectCommand.AddInnerJoin("tsItems " + itemTableAlias, "tsTree T", CAClassItemsIDField + " = T.ItemID AND T.AncestorID = ?");

            // The command was created with empty text, and its final text is read back from it
            // after PermissionCheck; normalisation runs only afterwards, so the placeholders in
            // the checked text are converted too.
            permissionsCommand.PermissionCheck(userID, fullSelectCommand, userID, permissions, excludePermissions, exactMatch);
            permissionsCommand.CommandText = Connection.GetNormalizedCommandText(permissionsCommand.CommandText, "@ClassID,@ParentID");
            // Parameters are added in the order of the names given to the normalisation above.
            permissionsCommand.AddParameter("@ClassID", classID);
            permissionsCommand.AddParameter("@ParentID", parentID);

            // The adapter's SelectCommand is replaced, so whatever select it held before this call
            // is gone.
            DbDataAdapter adapter = this.DataAdapter;
            adapter.SelectCommand = permissionsCommand.Command;
            this.DataAdapterHelper.FillDataTable(resTable, adapter, this.Connection);
            return resTable;
        }

        /// <summary>
        /// Unpaged form: every row, no count and no sort.
        /// </summary>
        public virtual DataTable FillTable(int parentID, int classID, ClassInfo info)
        {
            int totalRowCount;
            return this.FillTable(parentID, classID, info, 0, 0, false, out totalRowCount, null);
        }

        /// <summary>
        /// Fills a new table, named after info's table, with the children of parentID of class
        /// classID. For the item class the ClassID and ParentID filter applies to its own alias.
        /// For any other class, that class's table is joined to table_items as A on both ItemID and
        /// Revision, so only class rows of the revision recorded in the item row come back. The
        /// current user's permission check is applied, then the shared count, sort and page steps
        /// run.
        /// </summary>
        public virtual DataTable FillTable(int parentID, int classID, ClassInfo info, int startRecord, int maxRecords, bool retrieveTotalRowCount, out int totalRowCount, string sort)
        {
            totalRowCount = 0;
            DataTable resTable = new DataTable(info.TableName);
            string tableAlias = info.TableAlias;

            string selectText = string.Empty;
            if (tableAlias == ClassFactory.ItemClassInfo.TableAlias)
                selectText = info.SelectCommandText + string.Format(@" WHERE {0}.ClassID = ? AND {0}.ParentID = ?", tableAlias);
            else
                selectText = info.SelectCommandText + string.Format(@", {0} A WHERE A.ClassID = ? AND A.ParentID = ?
                                                   AND A.ItemID = {1}.ItemID AND A.Revision = {1}.Revision", table_items, tableAlias);
            
            selectText = this.Connection.GetNormalizedCommandText(selectText, "@ClassID,@ParentID");

            DBCommand sqlCommand = this.Connection.CreateDBCommand(selectText);
            sqlCommand.AddParameter("@ClassID", classID);
            sqlCommand.AddParameter("@ParentID", parentID);

            int userID = this.Connection.CurrentUserID;
            sqlCommand.PermissionCheck(userID, selectText, userID);

            DbDataAdapter adapter = this.DataAdapter;
            adapter.SelectCommand = sqlCommand.Command;

            // Counting happens before the sort is appended, so the counted command never carries
            // ORDER BY.
            if (retrieveTotalRowCount)
            {
                totalRowCount = GetRecordCount(sqlCommand);
            }

            // The fill is skipped only when a count was requested and came back zero; with
            // retrieveTotalRowCount false it always runs.
            if (!retrieveTotalRowCount || (retrieveTotalRowCount && totalRowCount > 0))
            {
                // A sort such as "Name DESC" becomes " ORDER BY Name DESC", while one that already
                // starts with ORDER BY, in any case, is appended unchanged.
                if (!string.IsNullOrEmpty(sort))
                {
                    if (!sort.ToUpper().StartsWith("ORDER BY"))
                        sort = " ORDER BY " + sort;
                    adapter.SelectCommand.CommandText += sort;
                }

                // A maxRecords of zero or less means no paging. Otherwise DbDataAdapter.Fill skips
                // the first startRecord rows and keeps at most maxRecords; for example, start 20
                // and max 10 keep rows 21 to 30 of the sorted result.
                if (maxRecords <= 0)
                {
                    this.DataAdapterHelper.FillDataTable(resTable, adapter, this.Connection);
                }
                else
                {
                    adapter.Fill(startRecord, maxRecords, resTable);
                }
            }

            return resTable;
        }

        /// <summary>
        /// Unpaged form with a field list chosen by the caller.
        /// </summary>
        public virtual DataTable GetItems(int parentID, int classID, string fields)
        {
            int totalRowCount;
            return GetItems(parentID, classID, fields, 0, 0, false, out totalRowCount, null);
        }

        /// <summary>
        /// Follows the same steps as FillTable, but the select list comes from the fields argument
        /// on top of the Class_Element select, and the table is always named table_items.
        /// </summary>
        public virtual DataTable GetItems(int parentID, int classID, string fields, int startRecord, int maxRecords, bool retrieveTotalRowCount, out int totalRowCount, string sort)
        {
            totalRowCount = 0;
            DataTable resTable = new DataTable(table_items);

            ClassInfo info = ClassFactory.ItemClassInfo;
            string tableAlias = info.TableAlias;

            string selectText = ClassFactory.GetSelectCommandText(fields, Class.Class_Element).ToString() + string.Format(@" WHERE {0}.ClassID = ? AND {0}.ParentID = ?", tableAlias);

            DBCommand sqlCommand = this.Connection.CreateDBCommand(this.Connection.GetNormalizedCommandText(selectText, "@ClassID,@ParentID"));
            sqlCommand.AddParameter("@ClassID", classID);
            sqlCommand.AddParameter("@ParentID", parentID);

            int userID = this.Connection.CurrentUserID;
            sqlCommand.PermissionCheck(userID, selectText, userID);

            DbDataAdapter adapter = this.DataAdapter;
            adapter.SelectCommand = sqlCommand.Command;

            if (retrieveTotalRowCount)
            {
                totalRowCount = GetRecordCount(sqlCommand);
            }

            if (!retrieveTotalRowCount || (retrieveTotalRowCount && totalRowCount > 0))
            {
                if (!string.IsNullOrEmpty(sort))
                {
                    if (!sort.ToUpper().StartsWith("ORDER BY"))
                        sort = " ORDER BY " + sort;
                    adapter.SelectCommand.CommandText += sort;
                }

                if (maxRecords <= 0)
                {
                    this.DataAdapterHelper.FillDataTable(resTable, adapter, this.Connection);
                }
                else
                {
                    adapter.Fill(startRecord, maxRecords, resTable);
                }
            }

            return resTable;
        }

        #endregion

        /// <summary>
        /// Writes each Added row of table_items one item at a time through the base UpdateNew,
        /// passing a one-item copy of the data set. That copy holds the item row, its rows in each
        /// class table and its custom-property child rows. After each write the new ItemID is
        /// copied back into ds and the row is accepted, and rows in ds whose parent was the old ID
        /// get the new one. A parent must therefore come before its children in table_items for
        /// them to be written under its new ID.
        /// </summary>
        public override DataSet UpdateNew(ClassCollection classes, DataSet ds)
        {
            DataSet updateDataSet = ds.Clone();
            DataSet resultDataSet = new DataSet();

            DataTable rowTable;
            DataRow[] containerRows;

            foreach (DataRow item in ds.Tables[table_items].Rows)
            {
                // Clear empties every table of the clone, so each pass sends only the current
                // item.
                updateDataSet.Clear();

                // Rows in any other state are skipped.
                if (item.RowState == DataRowState.Added)
                {
                    updateDataSet.Tables[table_items].ImportRow(item);

                    // The row of each class table below tsItems (an account's tsFolders and tsAccounts
                    // rows, not only the last class's), found by the item's ID.
                    containerRows = new DataRow[0];
                    foreach (ClassInfo info in classes)
                    {
                        // table_items is skipped because the item row was imported above; each
                        // other class table contributes the rows whose ITEM equals this item's ID.
                        if (info.TableName == table_items)
                            continue;
                        rowTable = ds.Tables[info.TableName];
                        containerRows = rowTable.Select(ITEM + " = " + item[ITEM]);

                        foreach (DataRow row in containerRows)
                        {
                            updateDataSet.Tables[rowTable.TableName].ImportRow(row);
                        }
                    }

                    // Custom properties are found through the relation named after
                    // table_custProps, not by an ID search.
                    rowTable = ds.Tables[table_custProps];
                    containerRows = item.GetChildRows(rowTable.TableName);

                    foreach (DataRow row in containerRows)
                    {
                        updateDataSet.Tables[rowTable.TableName].ImportRow(row);
                    }

                    // The ID before the write, for example a temporary -3 on a new row, is kept so
                    // that children still pointing to it can be found.
                    int oldItemID = Convert.ToInt32(item[ITEM]);

                    // The new ID is read from updateDataSet after this call, so the base update
                    // has to leave the stored ItemID in the imported row.
                    DataSet newUpdateDataSet = base.UpdateNew(classes, updateDataSet);

                    item[ITEM] = updateDataSet.Tables[table_items].Rows[0][ITEM];
                    // Accepting the item row stops it counting as Added on a later save.
                    item.AcceptChanges();
                    foreach (DataRow row in containerRows)
                        row.AcceptChanges();

                    // Example: old ID -3 becomes 57, and every ds row with PARENT = -3 gets PARENT
                    // = 57 before its own turn in this loop.
                    DataRow[] childrenParentID = ds.Tables[table_items].Select(PARENT + " = " + oldItemID);
                    foreach (DataRow row in childrenParentID)
                    {
                        row[PARENT] = updateDataSet.Tables[table_items].Rows[0][ITEM];
                    }

                    resultDataSet.Merge(newUpdateDataSet);
                }
            }

            DataTable resultItemsTable = resultDataSet.Tables[table_items];
            DataTable itemsTable = ds.Tables[table_items];

            // PARENT may be missing from the returned table, so it is added and filled from ds by
            // matching ItemID, which works because ds now holds the new IDs.
            if (!resultItemsTable.Columns.Contains(PARENT))
                resultItemsTable.Columns.Add(PARENT, typeof(int));
            foreach (DataRow row in resultItemsTable.Rows)
            {
                DataRow[] rr = itemsTable.Select("ItemID = " + row[ITEM]);
                if (rr.Length > 0)
                    row[PARENT] = rr[0][PARENT];
            }
            return resultDataSet;            
        }

        /// <summary>
        /// Moves each row of table_items under the ID in its PARENT column. All moves run inside
        /// one ReadUncommitted transaction that is committed after the last one; on an exception it
        /// is rolled back, the connection is closed and the exception is thrown again. Open,
        /// BeginTransaction, Commit, Rollback and Close all take this adapter as owner.
        /// </summary>
        public void Move(DataSet ds)
        {
            try
            {
                this.Connection.Open(this);
                this.Connection.BeginTransaction(this, IsolationLevel.ReadUncommitted);
                foreach (DataRow row in ds.Tables[table_items].Rows)
                {
                    this.Move((int)row[ITEM], (int)row[PARENT]);
                }
                this.Connection.Commit(this);
                this.Connection.Close(this);
            }
            catch (Exception ex)
            {
                this.Connection.Rollback(this);
                this.Connection.Close(this);
                throw ex;
            }
        }

        /// <summary>
        /// Copies the item through the base DoCopy, then copies each direct child under the new
        /// copy. For each child it creates the adapter of the child's own class by reflection and
        /// calls its DoCopy, so containers further down recurse the same way to any depth. An
        /// exception stops the copy at the first child the current user cannot read; children
        /// copied before it are not undone here.
        /// </summary>
        internal override int DoCopy(int itemID, int parentID, string name, DataTable cpTable, DataTable attTable)
        {
            DataTable childTable = new DataTable();

            int newItemID = base.DoCopy(itemID, parentID, name, cpTable, attTable);
            // Lists the direct children of the source item, not of the copy, together with their
            // classes; this query applies no permission filter, and each child's Read permission
            // is checked one by one below.
            string selectText = this.Connection.GetNormalizedCommandText(@"SELECT I.ItemID, I.ClassID FROM tsItems I" +
                                  @"   WHERE I.ParentID = ?", "@ParentID");

            DBCommand adapterCommand = this.Connection.CreateDBCommand(selectText);
            adapterCommand.AddParameter("@ParentID", itemID);
            this.DataAdapterHelper.FillDataTable(childTable, adapterCommand, this.Connection);
            adapterCommand.Dispose();
            adapterCommand = null;
            
            foreach (DataRow row in childTable.Rows)
            {
                int childItemID = Convert.ToInt32(row[ITEM]);

                // Effective permissions are computed for the current user on the child item
                // itself.
                TSPermissions perms = (TSPermissions)this.PermissionAdapter.GetEffectivePermissions(this.Connection.CurrentUserID, childItemID);

                if (!PermissionAdapter.HasPermissions(perms, TSPermissions.Read))
                {
                    throw new Exception("You have no permission to read the contents of container.");
                }

                int childClassID = Convert.ToInt32(row[CLASS]);
                // The child class's info names the assembly and type of its adapter. The type name
                // is matched ignoring case and constructed with the connection as its only
                // argument, so the child copy runs on the same connection. The created object must
                // derive from ItemAdapter or the cast throws.
                TypeAndAssembly assemblyInfo = ClassFactory.GetClassInfo(childClassID).LocalDataAdapterTypeAndAssembly;
                Assembly assembly = Assembly.Load(assemblyInfo.AssemblyName);
                ItemAdapter childAdapter = (ItemAdapter)assembly.CreateInstance(
                    assemblyInfo.TypeName, true, BindingFlags.CreateInstance, null,
                    new object[1] { this.Connection }, null, null);
                childAdapter.DoCopy(childItemID, newItemID, null, cpTable, attTable);
            }
            childTable.Clear();
            childTable.Dispose();
            childTable = null;

            return newItemID;
        }

        /// <summary>
        /// Counts the direct children of an item by ParentID; HasChildren runs it through the
        /// permission check.
        /// </summary>
        protected string sqlHasChildren = "SELECT count(*) FROM tsItems I WHERE I.ParentID = ?";
        protected string sqlGetParent = "SELECT ParentID FROM tsItems WHERE ItemID=?";
        protected string sqlClassID = "SELECT ClassID FROM tsItems WHERE ItemID=?";

        /// <summary>
        /// Returns the number of direct children counted by the permission-checked query, 0 when
        /// there are none, and -1 when opening or running the query throws. The finally block
        /// closes the connection on every path, including the -1 return.
        /// </summary>
        public int HasChildren(int itemID)
        {
            DBCommand adapterCommand = this.Connection.CreateDBCommand(this.Connection.GetNormalizedCommandText(sqlHasChildren, "@ItemID"));
            adapterCommand.AddParameter("@ItemID", itemID);
            adapterCommand.PermissionCheck(this.Connection.CurrentUserID, sqlHasChildren, this.Connection.CurrentUserID);
            
            int hasChildren = 0;
            try
            {
                this.Connection.Open(this);
                hasChildren = Convert.ToInt32(adapterCommand.ExecuteScalar());
            }
            catch
            {
                return -1;
            }
            finally
            {
                this.Connection.Close(this);
            }

            return hasChildren;
        }

        public DataTable GetParent()
        {
            return null;
        }

        /// <summary>
        /// Reads the ParentID of itemID with a plain scalar query, without opening the connection
        /// itself or checking permissions, and unboxes the result to int.
        /// </summary>
        public int GetParentID(int itemID)
        {
            DBCommand parentAdapter = this.Connection.CreateDBCommand(this.Connection.GetNormalizedCommandText(sqlGetParent, "@ItemID"));
            parentAdapter.AddParameter("@ItemID", itemID);
            return (int)parentAdapter.ExecuteScalar();
        }

        /// <summary>
        /// Child filters: {0} is the item alias, filled in later by string.Format. The ItemID
        /// &lt;&gt; ParentID test drops an item that is recorded as its own parent from its own
        /// child list.
        /// </summary>
        string sqlWhereParent = " WHERE {0}.ParentID = ? AND {0}.ItemID <> {0}.ParentID";
        /// <summary>
        /// The same filter plus ClassID; GetChildItems uses it with parameter names specific to
        /// each class.
        /// </summary>
        string sqlWhereParentAndClass = " WHERE {0}.ParentID = ? AND {0}.ItemID <> {0}.ParentID AND {0}.ClassID = ? ";
        string sqlGetChildContainers = " INNER JOIN tsClasses CLASSES ON CLASSES.ClassID = {0}.ClassID AND CLASSES.IsContainer = ?";
        string sqlUserRootFolders = "select F.ItemID, T.AncestorID, T.AncestorLevel , (A.AccessMask | A.EffectiveAccessMask) as AccessMask \r\n" +
            "\t\t\tfrom tsFolders F, tsTree T, tsACL A, tsItems I \r\n" +
            "\t\t\twhere F.ItemID = T.ItemID and F.ItemID = I.ItemID and A.ItemID = T.AncestorID \r\n" +
            "\t\t\t\tand A.UserID = ? and ((A.AccessMask | A.EffectiveAccessMask) <> 0 ) \r\n" +
            "\t\t\t\tand NOT EXISTS \r\n" +
            "\t    \t\t\t\t(select AA.ItemID \r\n" +
            "\t\t\t\t\t\tfrom tsACL AA \r\n" +
            "\t\t\t\t\t\twhere AA.ItemID = I.ParentID and F.ItemID != I.ParentID and AA.UserID = ? and ((A.AccessMask | A.EffectiveAccessMask) <> 0 ) ) \r\n" +
            "\t\t\t\tand EXISTS \r\n" +
            "\t\t\t\t\t(select TT.AncestorID \r\n" +
            "\t\t\t\t\tfrom tsTree TT  \r\n" +
            "\t\t\t\t\twhere TT.ItemID = F.ItemID and TT.AncestorID = ? ) \r\n" +
            "\t\t\t\tand T.AncestorLevel =  \r\n" +
            "\t\t\t\t\t(select max(TT.AncestorLevel) \r\n" +
            "\t\t\t\t\t\tfrom tsTree TT, tsACL AA, tsItems II \r\n" +
            "\t\t\t\t\t\twhere TT.ItemID = F.ItemID and II.ItemID = F.ItemID \r\n" +
            "\t\t\t\t\t\t\tand AA.ItemID = TT.AncestorID and AA.UserID = ? and ((A.AccessMask | A.EffectiveAccessMask) <> 0 ) )";
        /// <summary>
        /// Finds the item named by the parameter that belongs to the applications-folder class and
        /// sits directly under item 1.
        /// </summary>
        string sql_selectAppFolderID = string.Format(" SELECT ItemID FROM tsItems WHERE Name = ?  AND ClassID = {0} AND ParentID = 1", (int)Class.Class_Applications_Folder);

        #region private functions

        /// <summary>
        /// Returns the "ItemID" token, either from the root member or from the string passed
        /// </summary>
        /// <param name="fieldList"></param>
        private string getItemID(ref string fieldList)
        {
            // Searches a lower-cased copy, so any returned token is lower-case as well.
            string input = fieldList.ToLower();
            int ind = input.IndexOf("itemid");
            if (ind == -1)
            {
                // When the list has no ItemID, the column is appended to the caller's string
                // through ref and the plain ITEM name is returned.
                fieldList += ",ItemID";
                return ITEM;
            }
            else
            {
                // now we have to move forward to the right to check if the item is not something + itemid
                input.Replace(" ", "");
                // Walks left from the match to index 0 or a comma, and right to the end or the
                // next comma, then returns the text in between; for example "itemid,name" gives
                // "itemid".
                int ind1 = ind;
                while (ind > 0 && input[ind] != ',')
                    ind--;
                while (ind1 < input.Length && input[ind1] != ',')
                    ind1++;
                return input.Substring(ind, ind1 - ind);                
            }
        }

        #endregion

        public virtual DataTable GetChildItems(int parentID, int container, int classIDFilter, string fieldList, SQLFilterStruct[] filterList)
        {
            int totalRowCount;
            return GetChildItems(parentID, container, classIDFilter, fieldList, filterList, 0, 0, false, out totalRowCount, null);
        }
        
        /// <summary>
        /// Passes a null where clause.
        /// </summary>
        public virtual DataTable GetChildItems(int parentID, int container, int classIDFilter, string fieldList, SQLFilterStruct[] filterList, int startRecord, int maxRecords, bool retrieveTotalRowCount, out int totalRowCount, string sort)
        {
            return GetChildItems(parentID, container, classIDFilter, fieldList, filterList, startRecord, maxRecords, retrieveTotalRowCount, out totalRowCount, sort, null);
        }

        /// <summary>
        /// Lists the children of parentID into one table keyed on the item ID column. A positive
        /// classIDFilter selects a single class; otherwise a query finds the distinct classes of
        /// the children, narrowed by container 0 (non-containers) or 1 (containers), while any
        /// other value, such as -1, keeps all. With fieldList null, each class is queried and
        /// filled separately and merged into the table, and one page is shared across the classes.
        /// With a field list, the per-class selects are joined by UNION ALL into a single query
        /// that is counted, sorted and paged once.
        /// </summary>
        public virtual DataTable GetChildItems(int parentID, int container, int classIDFilter, string fieldList, SQLFilterStruct[] filterList, int startRecord, int maxRecords, bool retrieveTotalRowCount, out int totalRowCount, string sort, string where)
        {
            totalRowCount = 0;

            string itemIDName = ITEM;

            // When the list contains "A_ItemID", that column becomes the key instead of ITEM.
            if ( fieldList != null && fieldList.Contains("A_ItemID") )
            {
                itemIDName = "A_ItemID";
            }

            DataTable table = new DataTable();
            if (!table.Columns.Contains(itemIDName))
                table.Columns.Add(itemIDName, typeof(int));
            // The primary key makes Merge combine rows with the same ID instead of adding
            // duplicates.
            table.PrimaryKey = new DataColumn[1] {table.Columns[itemIDName] };

            //################################################################
            // create a table with all the parameters, to be used for nesting,
            // instead because the DataTable is created from the original table used
            // to contain all results, which has already items from other classtables
            // added --> when a row is added, a check to the primary key is performed
            // and containing items, i.e. having the same ItemID would not be added
            DataTable table2 = table.Copy();
            //##########

            ArrayList classIDs = null;

            if (classIDFilter > 0)
            {
                classIDs = new ArrayList();
                classIDs.Add(classIDFilter);
            }
            else
            {
                DBCommand getClassIDs = this.Connection.CreateDBCommand(
                    this.Connection.GetNormalizedCommandText(string.Format(@"SELECT DISTINCT I.ClassID FROM {0} AS I, {1} AS C " +
                        "WHERE I.ClassID = C.ClassID AND I.ParentID = ? ", 
                        table_items, table_Classes), "@ParentID"));
                getClassIDs.AddParameter("@ParentID", parentID);

                if (container == 0 || container == 1)
                {
                    getClassIDs.CommandText += this.Connection.GetNormalizedCommandText(@" AND C.IsContainer = ? ", "@IsContainer");
                    // container 1 is bound as true and 0 as false.
                    getClassIDs.AddParameter("@IsContainer", container > 0 ? true : false);
                }

                classIDs = getClassIDs.ExecuteScalarReader(CommandBehavior.Default);
            }

            string itemsIDsSelectCommand = null;

            // select all the table classes and query all tables in class asc order
            foreach (int classID in classIDs)
            {
                int totalRowCountSpecified = 0;

                string[] fieldNamesArray = null;

                if( fieldList != null )
                {
                  // GetFieldNames returns the fields this class has out of the requested list, and
                  // each requested name is then checked against them.
                  fieldNamesArray = ClassFactory.GetFieldNames(fieldList, classID);

                  string[] fieldNames = fieldList.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

                  for (int i = 0; i < fieldNames.Length; i++)
                  {
                        string current = fieldNames[i];
                        // Only the text after the first space is kept; for example " Name", taken
                        // from splitting "ItemID, Name", becomes "Name".
                        int indOfWhitespace = current.IndexOf(" ");
                        if (indOfWhitespace >= 0)
                            current = current.Substring(indOfWhitespace + 1);
                    
                      bool flag = false;
                      foreach( string item in fieldNamesArray )
                      {
                          if (String.Compare(current, item, true) == 0)
                          {
                              flag = true;
                              break;
                          }
                      }
                      
                      // A field this class lacks becomes "NULL as Field", so every class's select
                      // has the same columns in the same order and the selects can be joined by
                      // UNION ALL.
                      if (flag)
                            fieldNames[i] = current;
                      else
                            fieldNames[i] = "NULL as " + current;
                  }

                  fieldNamesArray = fieldNames;
                }

                DataTable dataTable2 = null;
                if( fieldList == null )
                {
                    dataTable2 = table2.Copy();
                }

                DBCommand adapterCommand = Connection.CreateDBCommand("");

                string selectCommand = null;

                ISQLSelect cmdText = ProviderFactory.CreateSQLSelect();

                // Without a field list the full item select is used and the table is named
                // table_items; with a list, the table takes the name of the first class queried.
                if (fieldList == null)
                {
                    cmdText.AddSelect(ClassFactory.ItemClassInfo.SelectCommandText);

                    if (table.TableName.Length == 0)
                        table.TableName = table_items;
                }
                else
                {
                    ClassInfo ci = ClassFactory.GetClassInfo(classID);

                    if (table.TableName.Length == 0)
                        table.TableName = ci.TableName;
                    cmdText = ClassFactory.GetSelectCommandText(fieldNamesArray, ci, true);                   
                }

                string tableAlias = ClassFactory.ItemClassInfo.TableAlias;

                // Parameter names carry the class ID, for example @ParentID12 and @ClassID12, so
                // the selects of several classes can share one UNION ALL command without clashing.
                // The {0} left in the condition is replaced by the item alias in the
                // PermissionCheck call below.
                cmdText.AddCondition(this.Connection.GetNormalizedCommandText(this.sqlWhereParentAndClass, "@ParentID" + classID + ",@ClassID" + classID));
                                
                if (!string.IsNullOrEmpty(where))
                {
                    // The caller's where text is added as written, as one more condition.
                    cmdText.AddCondition(where);
                }

                // Parameters go on this command only when it runs on its own; for the union they
                // are added once, to the combined command, after the loop.
                if (fieldList == null)
                {
                    adapterCommand.AddParameter("@ParentID" + classID, DbType.Int32, (object)parentID);
                    adapterCommand.AddParameter("@ClassID" + classID, DbType.Int32, classID);
                }

                selectCommand = ApplyFilter(adapterCommand, cmdText, filterList, true);
                
                int currentUserID = this.Connection.CurrentUserID;
                adapterCommand.PermissionCheck(currentUserID, string.Format(selectCommand,tableAlias), currentUserID);

                // Adds the class as a constant column; for example "SELECT I.Name ..." becomes
                // "SELECT 12 AS CurrentClassID, I.Name ...", so each row shows which class query
                // produced it.
                string command = adapterCommand.Command.CommandText;
                if (command.ToUpper().StartsWith("SELECT"))
                    adapterCommand.Command.CommandText = command.Insert("SELECT".Length, string.Format(" {0} AS CurrentClassID, ", classID));

                if (fieldList == null)
                {
                    DbDataAdapter adapter3 = this.DataAdapter;
                    adapter3.SelectCommand = adapterCommand.Command;
                    // The per-class count is also needed for paging, because it shifts the start
                    // for the next class; the caller's total is the sum over all classes.
                    if (retrieveTotalRowCount || maxRecords > 0)
                    {
                         totalRowCountSpecified = GetRecordCount(adapterCommand);
                         totalRowCount += totalRowCountSpecified;
                    }
                    // sort gains its ORDER BY prefix on the first class, so later classes append
                    // it unchanged.
                    if (!retrieveTotalRowCount || (retrieveTotalRowCount && totalRowCountSpecified > 0))
                    {
                         if (!string.IsNullOrEmpty(sort))
                         {
                             if (!sort.TrimStart().ToUpper().StartsWith("ORDER BY"))
                                 sort = " ORDER BY " + sort;
                             adapter3.SelectCommand.CommandText += sort;
                         }

                         if (maxRecords <= 0)
                         {
                             DataAdapterHelper.FillDataTable(dataTable2, adapter3, Connection);
                         }
                         else
                         {
                             // One page over all the classes: rows of the classes before count towards its start and length.
                             if (startRecord < totalRowCountSpecified && table.Rows.Count < maxRecords)
                                 adapter3.Fill(startRecord, maxRecords - table.Rows.Count, dataTable2);
                             // Example: startRecord 5, maxRecords 10, class A with 3 rows and
                             // class B with 20. A reads nothing and the start drops to 2, then B
                             // fills 10 rows starting from its third row.
                             startRecord = Math.Max(0, startRecord - totalRowCountSpecified);
                         }
                    }

                    // Merge adds this class's rows to the keyed table; a row whose ID is already
                    // present is merged into that row.
                    table.Merge(dataTable2);
                }
                else if (itemsIDsSelectCommand == null)
                    itemsIDsSelectCommand = adapterCommand.Command.CommandText;
                else
                    itemsIDsSelectCommand += " UNION ALL " + adapterCommand.Command.CommandText;

                adapterCommand.Dispose();
                adapterCommand = null;
            }

            // The combined query runs once, with parameters added class by class in the same order
            // as the selects in the union.
            if (fieldList != null)
            {
                if (itemsIDsSelectCommand != null)                    
                {
                    DBCommand c = Connection.CreateDBCommand(itemsIDsSelectCommand);
                    foreach (int classID in classIDs)
                    {
                        c.AddParameter("@ParentID" + classID, DbType.Int32, (object)parentID);
                        c.AddParameter("@ClassID" + classID, DbType.Int32, classID);
                    }

                    DbDataAdapter itemsAdapter = DataAdapter;
                    itemsAdapter.SelectCommand = c.Command;

                    if (retrieveTotalRowCount)
                    {
                        // Here the count covers the whole union, and the sort and page below also
                        // apply to the combined result.
                        totalRowCount = this.GetRecordCount(c);
                    }

                    if (!retrieveTotalRowCount || (retrieveTotalRowCount && totalRowCount > 0))
                    {
                        if (!string.IsNullOrEmpty(sort))
                        {
                            if (!sort.ToUpper().StartsWith("ORDER BY"))
                                sort = " ORDER BY " + sort;
                            itemsAdapter.SelectCommand.CommandText += sort;
                        }

                        if (maxRecords <= 0)
                        {
                            DataAdapterHelper.FillDataTable(table, itemsAdapter, Connection);
                        }
                        else
                        {
                            itemsAdapter.Fill(startRecord, maxRecords, table);
                        }
                    }

                    itemsAdapter.Dispose();
                    itemsAdapter = null;
                    c.Dispose();
                    c = null;                    
                }

                // Each token of the list, split on commas and spaces, is added as a string column
                // when missing, so requested columns exist even when no rows or no classes came
                // back; for example "ItemID, Name" adds Name if the query returned none.
                string[] fieldNamesArray = fieldList.Split(new char[2] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string s in fieldNamesArray)
                {
                    if (!table.Columns.Contains(s))
                        table.Columns.Add(s, typeof(string));
                }
            }
            return table;
        }

        /// <summary>
        /// Child containers only (container 1), with all fields and no filter.
        /// </summary>
        public virtual DataTable GetChildContainers(int parentID)
        {
            int totalRowCount;
            return GetChildContainers(parentID, 0, 0, false, out totalRowCount,null);
        }

        public virtual DataTable GetChildContainers(int parentID, int startRecord, int maxRecords, bool retrieveTotalRowCount, out int totalRowCount, string sort)
        {
            return GetChildItems(parentID, 1, 0, null/* null - get all fields*/, null/*filterList*/, startRecord, maxRecords, retrieveTotalRowCount, out totalRowCount, sort);
        }

        public virtual DataTable GetChildContainers(int parentID, string fieldList)
        {
            int totalRowCount;
            return GetChildContainers(parentID, fieldList, 0, 0, false, out totalRowCount, null);
        }

        /// <summary>
        /// The same, with a field list.
        /// </summary>
        public virtual DataTable GetChildContainers(int parentID, string fieldList, int startRecord, int maxRecords, bool retrieveTotalRowCount, out int totalRowCount, string sort)
        {
            return GetChildItems(parentID, 1, 0, fieldList/* null - get all fields*/, null/*filterList*/, startRecord, maxRecords, retrieveTotalRowCount, out totalRowCount, sort);
        }

        public virtual DataTable GetChildContainers(int parentID, string fieldList, string search_pattern)
        {
            int totalRowCount;
            return GetChildContainers(parentID, fieldList, search_pattern, 0, 0, false, out totalRowCount, null);
        }

        /// <summary>
        /// Filters with LIKE on the element class's name field, binding search_pattern as a
        /// parameter exactly as given, so SQL wildcards such as % and _ apply.
        /// </summary>
        public virtual DataTable GetChildContainers(int parentID, string fieldList, string search_pattern, int startRecord, int maxRecords, bool retrieveTotalRowCount, out int totalRowCount, string sort)
        {
            SQLFilterStruct filter;
            filter.ClassID = (int)Class.Class_Element;
            filter.ShortFieldName = NAME;
            filter.Operations = new ArrayList(new string[] { @"LIKE ?" });
            filter.Conditions = new ArrayList(new object[] { search_pattern });
            
            return GetChildItems(parentID, 1, 0, fieldList, new SQLFilterStruct[] {filter}, startRecord, maxRecords, retrieveTotalRowCount, out totalRowCount, sort);
        }

        /// <summary>
        /// All children (container -1), of every class, with all fields.
        /// </summary>
        public System.Data.DataTable GetChildren(int containerID)
        {
            int totalRowCount;
            return GetChildren(containerID, 0, 0, false, out totalRowCount, null);
        }

        public System.Data.DataTable GetChildren(int containerID, int startRecord, int maxRecords, bool retrieveTotalRowCount, out int totalRowCount, string sort)
        {
            return GetChildItems(containerID, -1/* -1 = Items are all */, 0, null/* null - get all fields*/, null/*filterList*/, startRecord, maxRecords, retrieveTotalRowCount, out totalRowCount, sort);
        }

        public System.Data.DataTable GetChildren(int containerID, string fieldList)
        {
            int totalRowCount;
            return GetChildren(containerID, fieldList, 0, 0, false, out totalRowCount, null);
        }

        public System.Data.DataTable GetChildren(int containerID, string fieldList, int startRecord, int maxRecords, bool retrieveTotalRowCount, out int totalRowCount, string sort)
        {
            return GetChildItems(containerID, -1/* -1 = Items are all */, 0, fieldList/* null - get all fields*/, null/*filterList*/, startRecord, maxRecords, retrieveTotalRowCount, out totalRowCount, sort);
        }

        public System.Data.DataSet GetChildrenData(int containerID, int classID)
        {
            int totalRowCount;
            return GetChildrenData(containerID, classID, 0, 0, false, out totalRowCount, null);
        }

        /// <summary>
        /// Builds the field list from the joined field lists of each base class followed by the
        /// class's own, with commas between, for example "A,B" and "C,D" giving "A,B,C,D". It reads
        /// the children of classID with that list and passes the single table to SplitDataSet; the
        /// class collection SplitDataSet hands back is discarded.
        /// </summary>
        public System.Data.DataSet GetChildrenData(int containerID, int classID, int startRecord, int maxRecords, bool retrieveTotalRowCount, out int totalRowCount, string sort)
        {
            string fieldList = "";
            ClassInfo ci = ClassFactory.GetClassInfo(classID);
            ClassCollection bc = ci.BaseClasses;
            DataSet resdata = new DataSet(ci.TableName);
            
            foreach(ClassInfo cinfo in bc )
            {
                fieldList += cinfo.FieldList_Joined;
                fieldList += ",";
            }
            
            fieldList += ci.FieldList_Joined;

            DataTable resTable = GetChildren(containerID,classID,fieldList,startRecord,maxRecords,retrieveTotalRowCount,out totalRowCount, sort);
            resTable.TableName = ci.TableName;
            resdata.Tables.Add(resTable);

            ClassCollection cc = null;
            resdata = SplitDataSet(resdata,out cc);
            cc = null;

            return resdata;
        }


        /// <summary>
        /// Turns shell wildcards into SQL LIKE ones, for example "doc*.t?t" into "doc%.t_t"; null
        /// stays null.
        /// </summary>
        private string NormaliseSearchPattern(string search_pattern)
        {
            if (search_pattern == null)
                return null;

            search_pattern = search_pattern.Replace('*','%');
            return search_pattern.Replace('?', '_');
        }

        public virtual DataTable GetChildItems(int parentID, string fieldList)
        {
            int totalRowCount;
            return GetChildItems(parentID, fieldList, 0, 0, false, out totalRowCount, null);
        }

        public virtual DataTable GetChildItems(int parentID, string fieldList, int startRecord, int maxRecords, bool retrieveTotalRowCount, out int totalRowCount, string sort)
        {
            return GetChildItems(parentID, fieldList, null/*filterList*/, startRecord, maxRecords, retrieveTotalRowCount, out totalRowCount, sort);
        }

        public virtual DataTable GetChildItems(int parentID)
        {
            int totalRowCount;
            return GetChildItems(parentID, 0, 0, false, out totalRowCount, null);
        }

        public virtual DataTable GetChildItems(int parentID, int startRecord, int maxRecords, bool retrieveTotalRowCount, out int totalRowCount, string sort)
        {
            return GetChildItems(parentID, (string)null, startRecord, maxRecords, retrieveTotalRowCount, out totalRowCount, sort);
        }



        public virtual DataTable GetChildItems(int containerID, string fieldList, SQLFilterStruct[] filterList)
        {
            int totalRowCount;
            return GetChildItems(containerID, fieldList, filterList, 0, 0, false, out totalRowCount, null);
        }

        /// <summary>
        /// Passes container 0 and class filter 0, so only children of non-container classes are
        /// returned.
        /// </summary>
        public virtual DataTable GetChildItems(int containerID, string fieldList, SQLFilterStruct[] filterList, int startRecord, int maxRecords, bool retrieveTotalRowCount, out int totalRowCount, string sort)
        {
            return GetChildItems(containerID, 0, 0, fieldList, filterList, startRecord, maxRecords, retrieveTotalRowCount, out totalRowCount, sort);
        }

        public virtual DataTable GetChildItems(int containerID, string fieldList, SQLFilterStruct[] filterList, int startRecord, int maxRecords, bool retrieveTotalRowCount, out int totalRowCount, string sort, string where)
        {
            return GetChildItems(containerID, 0, 0, fieldList, filterList, startRecord, maxRecords, retrieveTotalRowCount, out totalRowCount, sort, where);
        }

        public virtual DataTable GetChildItems(int container, int[] IDs, string fieldList)
        {
            int totalRowCount;
            return GetChildItems(container, IDs, fieldList, 0, 0, false, out totalRowCount, null);
        }

        /// <summary>
        /// Reads the listed IDs that are direct children of container, after checking Read on the
        /// container and throwing PermissionException when it is missing. Listed IDs with a
        /// different parent are simply not returned. fieldList is placed as written into the SELECT
        /// list, with table_items aliased as I. When the ID string comes back empty, no query runs
        /// and the returned table has no columns.
        /// </summary>
        public virtual DataTable GetChildItems(int container, int[] IDs, string fieldList, int startRecord, int maxRecords, bool retrieveTotalRowCount, out int totalRowCount, string sort)
        {
            totalRowCount = 0;

            string itemIDName = ITEM;
            string parentIDName = PARENT;

            if (!this.PermissionAdapter.CheckPermissions(container, TSPermissions.Read))
            {
                throw new PermissionException("You have not permissions to get requested items");
            }

            DataTable table = new DataTable();
            string stringIDs = Functions.GetInParametersString(IDs);

            if (!string.IsNullOrEmpty(stringIDs))
            {
                if (!table.Columns.Contains(itemIDName))
                    table.Columns.Add(itemIDName, typeof(int));

                table.PrimaryKey = new DataColumn[1] { table.Columns[itemIDName] };

                // The ID list is spliced into the text, and the parent is the only bound
                // parameter.
                string selectText = string.Format(@"  SELECT {0} FROM {1} AS I
                    WHERE {2} IN ({3}) AND {4} = ? ", fieldList, table_items, itemIDName, stringIDs, parentIDName);
                DBCommand adapterCommand = Connection.CreateDBCommand(Connection.GetNormalizedCommandText(selectText, "@ParentID"));
                adapterCommand.AddParameter("@ParentID", container);
               
                DbDataAdapter adapter = DataAdapter;
                adapter.SelectCommand = adapterCommand.Command;

                if (retrieveTotalRowCount)
                {
                    totalRowCount = GetRecordCount(adapterCommand);
                }

                if (!retrieveTotalRowCount || (retrieveTotalRowCount && totalRowCount > 0))
                {
                    if (!string.IsNullOrEmpty(sort))
                    {
                        if (!sort.ToUpper().StartsWith("ORDER BY"))
                            sort = " ORDER BY " + sort;
                        adapter.SelectCommand.CommandText += sort;
                    }
                    if (maxRecords <= 0)
                    {
                        DataAdapterHelper.FillDataTable(table, adapter, Connection);
                    }
                    else
                    {
                        adapter.Fill(startRecord, maxRecords, table);
                    }
                }

                adapterCommand.Dispose();
                adapterCommand = null;
            }

            return table;
        }

        /// <summary>
        /// Children of one class, of every container kind, with all fields.
        /// </summary>
        public virtual DataTable GetChildren(int parentID, int classID)
        {
            int totalRowCount;
            return GetChildItems(parentID, -1/*all items*/, classID, null, null, 0, 0, false, out totalRowCount, null);
        }

        public virtual DataTable GetChildren(int parentID, int classID, int startRecord, int maxRecords, bool retrieveTotalRowCount, out int totalRowCount, string sort)
        {
            return GetChildItems(parentID, -1/*all items*/, classID, null/*FieldsList*/, null/*filterList*/, startRecord, maxRecords, retrieveTotalRowCount, out totalRowCount, sort);
        }

        public DataTable GetChildren(int parentID, int classID, string fieldList)
        {
            int totalRowCount;
            return GetChildren(parentID, classID, fieldList, 0, 0, false, out totalRowCount, null);
        }

        public DataTable GetChildren(int parentID, int classID, string fieldList, int startRecord, int maxRecords, bool retrieveTotalRowCount, out int totalRowCount, string sort)
        {
            return GetChildItems(parentID, -1, classID, fieldList, null, startRecord, maxRecords, retrieveTotalRowCount, out totalRowCount, sort);
        }

        public virtual DataTable GetChildren(int parentID, int classID, string fieldList, string search_pattern)
        {
            int totalRowCount;
            return GetChildren(parentID, classID, fieldList, search_pattern, 0, 0, false, out totalRowCount, null);
        }

        /// <summary>
        /// Combines a Name LIKE filter with a single class.
        /// </summary>
        public virtual DataTable GetChildren(int parentID, int classID, string fieldList, string search_pattern, int startRecord, int maxRecords, bool retrieveTotalRowCount, out int totalRowCount,string sort)
        {
            SQLFilterStruct filter;
            filter.ClassID = (int)Class.Class_Element;
            filter.ShortFieldName = NAME;
            filter.Operations = new ArrayList(new string[] { @"LIKE ?" });
            filter.Conditions = new ArrayList(new object[] { search_pattern });

            return GetChildItems(parentID, -1/* -1 = Items are all */, classID, fieldList, new SQLFilterStruct[] { filter }, startRecord, maxRecords, retrieveTotalRowCount, out totalRowCount, sort);
        }

        #region IGenericContainerAdapter Members


        /// <summary>
        /// Returns the ID of the application folder named appGuidString under item 1, or 1 when no
        /// such folder is found or the query throws.
        /// </summary>
        public int GetAppFolderID(string appGuidString)
        {
            int goToFolderID = 1; //user's root folder - for new user should be retrieved from inf.Folder

            string appSelectSQL = sql_selectAppFolderID;
            appSelectSQL = this.Connection.GetNormalizedCommandText(appSelectSQL, "@Name");

            DBCommand cmd = Connection.CreateDBCommand(appSelectSQL);
            cmd.AddParameter("@Name", appGuidString);

            try
            {
                object retObject = cmd.ExecuteScalar();
                if (retObject != null)
                {
                    // The result is unboxed directly to int, so any other boxed type throws here
                    // and the catch keeps 1.
                    goToFolderID = (int)retObject; //user's root folder - for new user should be retrieved from inf.Folder
                }
            }
            catch (Exception x)
            {
                //nothing to do

            }

            return goToFolderID;
        }
        #endregion


        #region IGenericContainerAdapter Members


        /// <summary>
        /// Returns the summed TotalSize of the items below itemID, leaving out the Class_Library,
        /// Class_Project, Class_Application, Class_User and Class_SourceControl items, or 0 when
        /// the result is null or the query throws.
        /// </summary>
        public long GetSize(int itemID)
        {
            DBCommand cmd = Connection.CreateDBCommand(Connection.GetNormalizedCommandText(
                sql_getSize, "@AncestorID"));
            cmd.AddParameter("@AncestorID", itemID);

            long size = 0;
            try
            {
                object o = cmd.ExecuteScalar();
                if (o != null)
                {
                    // The scalar is unboxed as a double and truncated, for example 2048.0 to 2048;
                    // any other boxed type throws, and the catch leaves 0.
                    size = (long)(double)o;
                }
            }
            catch (Exception x)
            {
                //nothing to do 

            }

            return size;
        }

        #endregion

    }
}
