/*
 * Maintains two change-tracking tables for item-like tables: tsUpdatedItems, with one status row
 * per item and parent, and tsUpdatedFields, with one row per changed field. A subclass passes its
 * connection, class ID and table name to the constructor. The class ID resolves the alias that
 * prefixes field names, and the table name is where stored rows are read for comparison.
 * UpdatedItemsForUpdate marks the item modified, loads its latest stored revision, compares it
 * column by column with the incoming row, and saves a field record for each difference through
 * lazily built adapters. The static AddUpdated, EditUpdated and SetUpdated write tsUpdatedItems
 * directly, and SetUpdated also flags ancestors when an item is modified.
 */
using System;
using System.Data;
using System.Collections;
using System.Data.Common;

using TeamServer.Configuration;
using TeamServer.Interfaces;
using TeamServer.Classes.Factory;
using TeamServer.Logger;

using TPermissions = TeamServer.Configuration.TSPermissions;
using TeamServer.Server.Licenses;

namespace TeamServer.Data
{

    ///<summary>
    /// Base class for triggers on tables as tsItems, tsEvents, tsNews, tsAttachments, tsPollOptions.
    ///</summary>
    public class UpdatedItemsTrigger
    {

        #region default members
        /// <summary>
        /// Connection shared by every command and adapter of this trigger and of its subclasses.
        /// </summary>
        protected DBConnection conn;
        protected string table;
        protected int classID;

        /// <summary>
        /// Filled on first use of classInfo; a subclass that assigns cInfo beforehand skips the
        /// lookup by classID.
        /// </summary>
        protected ClassInfo cInfo = null;
        private string pref = null;
        protected ClassInfo classInfo
        {
            get
            {
                if (cInfo == null)
                    cInfo = ClassFactory.GetClassInfo(this.classID);
                return cInfo;
            }
        }
        private string prefix
        {
            get
            {
                if (pref == null)
                    pref = classInfo.TableAlias + "_";
                return pref;
            }
        }

        public const string UITABLE = "tsUpdatedItems";
        public const string SUBMIT = "_SC";

        private DbDataAdapter uiAdapter;
        private DbDataAdapter ufAdapter;
        private DbDataAdapter iAdapter;

        /// <summary>
        /// Seven positional placeholders matching the column list; AddUpdated binds its parameters
        /// in this order.
        /// </summary>
        private const string sqlInsert = @"INSERT INTO tsUpdatedItems
                 (UserID, ItemID, ParentID, Status, DateCreated , UserDevGUID, UserAppGuid  ) VALUES (?, ?, ?, ?, ? , ? ,?)";
        /// <summary>
        /// Bound by position by EditUpdated: Status, DateCreated, UserDevGuid, UserAppGuid, ItemID,
        /// ParentID.
        /// </summary>
        private const string sqlUpdate = @"UPDATE tsUpdatedItems SET Status = ?, DateCreated = ?  , UserDevGuid = ? , UserAppGuid = ? WHERE ItemID = ? AND ParentID = ?";

        private string sql_selectUpdatedFields =
            "SELECT * FROM tsUpdatedFields WHERE ItemID = ?";

        public UpdatedItemsTrigger(DBConnection conn, int classID, string tableName)
        {
            this.conn = conn;
            this.table = tableName;
            this.classID = classID;
        }

        /// <summary>
        /// Adapter over tsUpdatedItems keyed on ItemID and ParentID, rebuilt whenever it or its
        /// SelectCommand is missing. GetItemForUpdate sets the select parameters by index, so their
        /// order must be kept.
        /// </summary>
        private DbDataAdapter UpdatedItemAdapter
        {
            get
            {
                if (this.uiAdapter == null || this.uiAdapter.SelectCommand == null)
                {
                    this.uiAdapter = this.conn.CreateDataAdapter();
                    this.conn.SetAdapterCommandsFromCommand(this.uiAdapter, "SELECT * FROM tsUpdatedItems WHERE ItemID = ? AND ParentID = ?", new string[] { "ItemID", "ParentID" });

                    IDbDataParameter p = this.uiAdapter.SelectCommand.CreateParameter();
                    p.ParameterName = "ItemID";
                    this.uiAdapter.SelectCommand.Parameters.Add(p);

                    IDbDataParameter p1 = this.uiAdapter.SelectCommand.CreateParameter();
                    p.ParameterName = "ParentID";
                    this.uiAdapter.SelectCommand.Parameters.Add(p1);

                }
                return this.uiAdapter;
            }
        }
        /// <summary>
        /// Adapter over tsUpdatedFields keyed on ItemID and FieldName, so Update can write both new
        /// and changed field rows. Its single select parameter, at index 0, is the ItemID.
        /// </summary>
        private DbDataAdapter UpdatedFieldsAdapter
        {
            get
            {
                if (this.ufAdapter == null || this.ufAdapter.SelectCommand == null)
                {
                    this.ufAdapter = this.conn.CreateDataAdapter();
                    this.conn.SetAdapterCommandsFromCommand(this.ufAdapter, this.sql_selectUpdatedFields, new string[] { "ItemID", "FieldName" });

                    IDbDataParameter p = this.ufAdapter.SelectCommand.CreateParameter();
                    p.ParameterName = "ItemID";
                    this.ufAdapter.SelectCommand.Parameters.Add(p);
                }
                return this.ufAdapter;
            }
        }

        /// <summary>
        /// Reads all rows of the trigger's table for one ItemID, covering every stored revision;
        /// GetItem picks the latest one.
        /// </summary>
        private DbDataAdapter ItemAdapter
        {
            get
            {
                if (this.iAdapter == null)
                {
                    this.iAdapter = conn.CreateDataAdapter();
                    IDbCommand selectCmd = conn.CreateDataCommand("SELECT  *" + " FROM " + this.table + " WHERE ItemID = ?");
                    IDbDataParameter p = selectCmd.CreateParameter();
                    p.ParameterName = "ItemID";
                    selectCmd.Parameters.Add(p);
                    this.iAdapter.SelectCommand = (DbCommand)selectCmd;
                }
                return this.iAdapter;
            }
        }

        #endregion


        /// <summary>
        /// Ensures the tsUpdatedItems row for the item under this parent has status usModified. A
        /// missing row is created with the current user, the device and app GUIDs and the time; an
        /// existing row only gets its status changed. The adapter's Update writes either case.
        /// </summary>
        private DataRow GetItemForUpdate(int itemID, int parent)
        {
            //ДАННЫХ НЕТ ОТМЕТИТЬ ИЗМЕНЕНИЕ
            DataRow row = null;
            DataTable dt = new DataTable();

            ((IDataParameter)this.UpdatedItemAdapter.SelectCommand.Parameters[0]).Value = itemID;
            ((IDataParameter)this.UpdatedItemAdapter.SelectCommand.Parameters[1]).Value = parent;


            if (this.UpdatedItemAdapter.Fill(dt) == 0)
            {
                row = dt.NewRow();
                row["ItemID"] = itemID;
                row["ParentID"] = parent;
                row["Status"] = UpdatedItemStatus.usModified;
                row["UserID"] = this.conn.CurrentUser;
                row["UserDevGuid"] = DBConnection.CurrentDevGuid.ToByteArray();
                row["UserAppGuid"] = DBConnection.CurrentAppGuid.ToByteArray();
                row["DateCreated"] = DateTime.Now;
                dt.Rows.Add(row);
            }
            else
            {
                row = dt.Rows[0];
                row["Status"] = UpdatedItemStatus.usModified;
            }
            this.UpdatedItemAdapter.Update(dt);
            return row;
        }

        /// <summary>
        /// Loads all field change rows of the item through the shared adapter, so they can be
        /// edited and written back with the same adapter.
        /// </summary>
        public DataTable GetFieldsForUpdate(int itemID)
        {
            DataTable updateFields = new DataTable();
            ((IDataParameter)this.UpdatedFieldsAdapter.SelectCommand.Parameters[0]).Value = itemID;
            this.UpdatedFieldsAdapter.Fill(updateFields);
            return updateFields;
        }
        /// <summary>
        /// Loads only the field rows changed after time, with 100 ms subtracted so rows stamped
        /// just before it are kept; for time T the filter is DateModified &gt; T − 100 ms. The
        /// adapter's SelectCommand is swapped for the filtered command and then restored along with
        /// its transaction, so later calls use the standard query again.
        /// </summary>
        public DataTable GetFieldsForUpdate(int itemID, DateTime time)
        {
            DataTable updateFields = new DataTable();
            DBCommand cmd = conn.CreateDBCommand(this.sql_selectUpdatedFields + " AND DateModified > ?");
            cmd.AddParameter("ItemID", itemID);
            cmd.AddParameter("DateModified", time.AddMilliseconds(-100));
            IDbCommand com = this.UpdatedFieldsAdapter.SelectCommand;
            this.UpdatedFieldsAdapter.SelectCommand = cmd.Command;
            this.UpdatedFieldsAdapter.SelectCommand.Transaction = cmd.Command.Transaction;
            UpdatedFieldsAdapter.Fill(updateFields);
            UpdatedFieldsAdapter.SelectCommand = (DbCommand)com;
            UpdatedFieldsAdapter.SelectCommand.Transaction = (DbTransaction)com.Transaction;

            return updateFields;
        }

        /// <summary>
        /// Returns the row with the highest Revision among the stored rows, or null when the item
        /// has none.
        /// </summary>
        private DataRow GetItem(int itemID)
        {
            DataTable dt = new DataTable();
            ((IDataParameter)this.ItemAdapter.SelectCommand.Parameters[0]).Value = itemID;
            ItemAdapter.Fill(dt);
            DataRow[] rows = dt.Select("Revision = MAX(Revision)");
            return rows.Length == 0 ? null : rows[0];
        }



        /// <summary>
        /// Case-insensitive test for the columns that are never recorded as changed fields.
        /// </summary>
        private bool IsBuiltin(string field)
        {
            string[] builtinFields = new string[] { "ItemSize", "DateCreated", "LockedBy" };
            foreach (string bfield in builtinFields)
                if (String.Compare(bfield, field, true) == 0)
                    return true;
            return false;
        }

        /// <summary>
        /// Records which columns of row differ from the latest stored revision. The tsUpdatedItems
        /// entry is touched only when the row has a nonzero ParentID. Each changed non-built-in
        /// column either gets a new tsUpdatedFields row or refreshes its existing rows, and all of
        /// them are saved in one adapter Update at the end.
        /// </summary>
        protected virtual void UpdatedItemsForUpdate(DataRow row)
        {
            int itemID = (int)row["ItemID"];
            int parentID = 0;
            if (row.Table.Columns.Contains("ParentID"))
                parentID = (int)row["ParentID"];
            int revision = (int)row["Revision"];
            if (parentID != 0)
                GetItemForUpdate(itemID, parentID);
            DataTable fieldUpdates = GetFieldsForUpdate(itemID);

            DataRow item = GetItem(itemID);
            // With no stored row, AcceptChanges followed by SetAdded turns the row into an Added
            // row, so it is inserted rather than updated, and no field records are written.
            if (item == null)
            {
                row.AcceptChanges();
                row.SetAdded();
                return;
            }

            string selectExpr = "ItemID = " + itemID.ToString() + " AND FieldName LIKE '{0}'";
            foreach (DataColumn column in row.Table.Columns)
            {
                // Values that differ as objects are compared again. Byte arrays are compared
                // element by element, with DBNull treated as an empty array. Other values are
                // compared by their string form, so a boxed int 5 and a boxed long 5 count as
                // equal.
                bool equal = row[column].Equals(item[column.ColumnName]);
                if (!equal)
                {
                    if (row[column].GetType() == typeof(byte[]))
                    {
                        byte[] arr1 = row[column] == System.DBNull.Value ? new byte[0] : (byte[])row[column];
                        byte[] arr2 = item[column.ColumnName] == DBNull.Value ? new byte[0] : (byte[])item[column.ColumnName];

                        if (arr1.Length == arr2.Length)
                        {
                            equal = true;
                            for (int i = 0; i < arr1.Length; ++i)
                                if (arr1[i] != arr2[i])
                                {
                                    equal = false;
                                    break;
                                }
                        }
                    }
                    else
                        equal = row[column].ToString() == item[column.ColumnName].ToString();

                }

                if (!equal && !IsBuiltin(column.ColumnName))
                {
                    // Looks for existing records with the prefixed field name, so a column that
                    // changes again reuses its record instead of getting a duplicate.
                    DataRow[] frows = fieldUpdates.Select(String.Format(selectExpr, prefix + column.ColumnName));
                    DataRow rrow;
                    if (frows.Length == 0)
                    {
                        rrow = fieldUpdates.NewRow();
                        rrow["ItemID"] = itemID; rrow["Revision"] = revision; rrow["FieldName"] = prefix + column.ColumnName; rrow["DateModified"] = DateTime.Now; rrow["UserID"] = conn.CurrentUser;
                        rrow["UserDevGuid"] = DBConnection.CurrentDevGuid.ToByteArray();
                        rrow["UserAppGuid"] = DBConnection.CurrentAppGuid.ToByteArray();
                        fieldUpdates.Rows.Add(rrow);
                    }
                    else
                    {
                        foreach (DataRow fileRow in frows)
                        {
                            fileRow["DateModified"] = DateTime.Now;
                            fileRow["Revision"] = revision;
                            fileRow["UserID"] = conn.CurrentUser;
                            fileRow["UserDevGuid"] = DBConnection.CurrentDevGuid.ToByteArray();
                            fileRow["UserAppGuid"] = DBConnection.CurrentAppGuid.ToByteArray();
                        }
                    }
                }
            }
            UpdatedFieldsAdapter.Update(fieldUpdates);
        }


        /// <summary>
        /// Добавляет запись связки изменений в tsUpdatedItems
        /// </summary>
        protected static void AddUpdated(int itemID, int parentID, int status, DBConnection conn)
        {
            // Plain insert with no existence check; the seven parameters follow the placeholder
            // order of sqlInsert.
            int userID = conn.CurrentUser;
            DBCommand ins = conn.CreateDBCommand(sqlInsert);
            ins.AddParameter("UserID", userID);
            ins.AddParameter("ItemID", itemID);
            ins.AddParameter("ParentID", parentID);
            ins.AddParameter("Status", status);
            ins.AddParameter("DateCreated", DateTime.Now);
            ins.AddParameter("DevGUID", DBConnection.CurrentDevGuid.ToByteArray());
            ins.AddParameter("AppGUID", DBConnection.CurrentAppGuid.ToByteArray());
            ins.ExecuteNonQuery();
            ins.Dispose();
            ins = null;
        }
        /// <summary>
        /// Обновляет запись связки изменений в tsUpdatedItems
        /// </summary>
        protected static void EditUpdated(int itemID, int parentID, int status, DBConnection conn)
        {
            // Parameters follow the placeholder order of sqlUpdate; rows for the same item under
            // other parents are not affected.
            DBCommand up = conn.CreateDBCommand(sqlUpdate);
            up.AddParameter("Status1", status);
            up.AddParameter("DateCreated1", DateTime.Now);
            up.AddParameter("DevGuid", DBConnection.CurrentDevGuid.ToByteArray());
            up.AddParameter("AppGuid", DBConnection.CurrentAppGuid.ToByteArray());
            up.AddParameter("ItemID2", itemID);
            up.AddParameter("ParentID2", parentID);
            up.ExecuteNonQuery();
            up.Dispose();
            up = null;
        }


        public static void SetUpdated(int itemID, int parentID, int status, DBConnection conn)
        {
            // Upserts the item's tsUpdatedItems status: an existing row is edited and a missing
            // one is added, while usUnmodified never writes anything. For usModified, every
            // ancestor of the item in tsTree that has a tsUpdatedItems row with a status other
            // than 2 is then set to 2.
            string strCheckExists = "SELECT COUNT(*) FROM tsUpdatedItems " +
                " WHERE ItemID = ? AND ParentID = ?";
            DBCommand cmd = conn.CreateDBCommand(strCheckExists);
            cmd.AddParameter("ItemID1", itemID);
            cmd.AddParameter("ParentID1", parentID);
            // The cast requires the COUNT result to come back as an int.
            int res = (int)cmd.ExecuteScalar();
            if (res > 0)
            {
                if (status != (int)UpdatedItemStatus.usUnmodified)
                    EditUpdated(itemID, parentID, status, conn);
            }
            else if (status != (int)UpdatedItemStatus.usUnmodified)
                AddUpdated(itemID, parentID, status, conn);
            cmd.Dispose();
            cmd = null;

            if (status == (int)UpdatedItemStatus.usModified)
            {
                cmd = conn.CreateDBCommand(
                    @"SELECT U.ItemID FROM tsTree T , tsUpdatedItems U WHERE 
                            T.ItemID = ? AND T.AncestorID = U.ItemID AND U.Status <> 2");
                cmd.AddParameter("ItemID", itemID);
                // Ancestor IDs are collected first, then a single update command is reused, with
                // its one parameter rebound for each ancestor.
                ArrayList ancestors = (ArrayList)cmd.ExecuteScalarReader(CommandBehavior.Default);
                DBCommand modify = conn.CreateDBCommand("UPDATE tsUpdatedItems SET Status = 2 WHERE ItemID = ?");
                modify.AddParameter("ItemID", 0);
                foreach (int ancestorID in ancestors)
                {
                    modify.Parameter(0).Value = ancestorID;
                    modify.ExecuteNonQuery();
                }
            }
        }
    }



}
