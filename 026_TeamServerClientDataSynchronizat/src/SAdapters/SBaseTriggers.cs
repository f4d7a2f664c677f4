/*
 * Default trigger hooks that a synchronization item adapter runs around inserts, updates and
 * deletes of one class's table. Each DataSet-level entry picks out the table named at
 * construction, walks its rows and hands each row or ItemID to a virtual hook that subclasses
 * override; most of those hooks are empty here. Before an insert, each row is stamped with the
 * creation time, a computed size and the current user from the shared connection, and the stamped
 * values are collected into a result table keyed by ItemID. Before an update, the stamped columns
 * are ensured and opened for writing. Classes that allow revisions get a fresh DateCreated, and
 * EditorID and ItemSize are then locked read-only.
 */
using System;
using System.Data;

using TeamServer.Configuration;
using TeamServer.Interfaces;
using TeamServer.Data;
using TeamServer.Utils;

using TeamServer.Classes;
using TeamServer.Classes.Factory;


namespace TeamServer.Client.DataSynchronization.SAdapters
{
    public class SBaseTriggers : ITrigger
    {
        /// <summary>
        /// Connection shared with subclasses; it supplies the size calculation and the current user
        /// ID stamped on inserted rows.
        /// </summary>
        protected DBConnection conn;

        /// <summary>
        /// Used in BeforeUpdate to look up class info, such as whether revisions are allowed.
        /// </summary>
        protected int classID;

        /// <summary>
        /// Name of the table that the DataSet overloads pick out of the incoming DataSet.
        /// </summary>
        protected string table;

        private DbDataAdapterHelper dataAdapterHelper;

        private bool doNotCheckPermissions;

        /// <summary>
        /// Created on first access and then reused for the life of this trigger.
        /// </summary>
        protected DbDataAdapterHelper DataAdapterHelper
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

        public bool DoNotCheckPermissions
        {
            get { return doNotCheckPermissions; }
            set { doNotCheckPermissions = value; }
        }

        public SBaseTriggers(DBConnection conn, int classID, string tableName)
        {
            this.table = tableName;
            this.conn = conn;
            this.classID = classID;
        }

        #region ITrigger Members

        public virtual void BeforeDelete(DataSet ds)
        {
            BeforeDelete(ds.Tables[table]);
        }

        /// <summary>
        /// Not virtual, so a subclass cannot override it.
        /// </summary>
        public void AfterUpdate(DataTable dt) { }

        /// <summary>
        /// Nothing happens for tables without an ItemID column. A row in deleted state throws when
        /// its current values are read, so RejectChanges makes ItemID readable for the per-ID hook.
        /// Delete then puts the row back into deleted state so the deletion still goes through.
        /// </summary>
        public virtual void BeforeDelete(DataTable table)
        {
            if (!table.Columns.Contains("ItemID"))
                return;

            foreach (DataRow row in table.Rows)
            {
                row.RejectChanges();
                BeforeDelete(Convert.ToInt32(row["ItemID"]));
                row.Delete();
            }
        }

        public virtual void BeforeDelete(int itemID)
        {
        }

        public virtual void BeforeDelete(int itemID, int classID)
        {
        }

        /// <summary>
        /// Uses the same reject, call hook, re-delete sequence as BeforeDelete(DataTable), but
        /// hands each ItemID to OnDelete(int).
        /// </summary>
        public virtual void OnDelete(DataTable table)
        {
            if (!table.Columns.Contains("ItemID"))
                return;

            foreach (DataRow row in table.Rows)
            {
                row.RejectChanges();
                OnDelete(Convert.ToInt32(row["ItemID"]));
                row.Delete();
            }
        }

        public virtual void OnDelete(int ItemID)
        {
        }

        public virtual void BeforeDeleteRevision(int itemID, int revision)
        {
        }

        public virtual void OnDeleteRevision(int itemID, int revision)
        {
        }

        /// <summary>
        /// The returned table starts with only an ID column and gets rows only if a per-row
        /// override adds them.
        /// </summary>
        public virtual DataTable BeforeUpdate(DataSet ds)
        {
            DataTable updatedTable = ds.Tables[table];
            DataTable resTable = new DataTable(table);
            resTable.Columns.Add("ID", typeof(int));

            // These columns must exist and be writable before the per-row hook and the DateCreated
            // stamp run. checkColumn also clears the read-only flag that an earlier BeforeUpdate
            // left on EditorID and ItemSize.
            checkColumn(updatedTable, "ItemSize", "System.Int32");
            checkColumn(updatedTable, "EditorID", "System.Int32");
            checkColumn(updatedTable, "DateCreated", "System.DateTime");
            foreach (DataRow row in updatedTable.Rows)
            {
                BeforeUpdate(row, resTable);

                // Only classes whose class info allows revisions get DateCreated reset to now;
                // other classes keep the incoming value.
                if (ClassFactory.GetClassInfo(classID).AllowRevisions)
                {
                    row["DateCreated"] = DateTime.Now;
                }
            }

            // Locked after the loop so the hooks can still write these columns; later writes to
            // them in this table throw ReadOnlyException.
            updatedTable.Columns["EditorID"].ReadOnly = true;
            updatedTable.Columns["ItemSize"].ReadOnly = true;

            return resTable;
        }

        public virtual void BeforeUpdate(int ItemID)
        {
        }

        public virtual void BeforeUpdate(DataRow row, DataTable updatedTable)
        {
        }

        public virtual void OnInsert(DataSet ds)
        {
            OnInsert(ds.Tables[table]);
        }

        public virtual void OnInsert( DataTable table)
        {
            foreach (DataRow row in table.Rows)
            {
                OnInsert(row);
            }
        }

        public virtual void OnInsert(DataRow row)
        {
        }

        public virtual DataTable BeforeInsert(DataSet ds)
        {
            return BeforeInsert(ds.Tables[table]);
        }

        /// <summary>
        /// Adds the column when it is missing, resolving its type from a full type name such as
        /// System.Int32. ReadOnly is cleared whether or not the column was added.
        /// </summary>
        protected void checkColumn(DataTable table, string column, string type)
        {
            if (!table.Columns.Contains(column))
            {
                table.Columns.Add(column, Type.GetType(type));
            }
            table.Columns[column].ReadOnly = false;
        }

        public virtual DataTable BeforeInsert(DataTable table)
        {
            //the new id table
            DataTable resTable = new DataTable();
            
            // These four columns match the values that BeforeInsert(DataRow, DataTable) copies
            // into each result row.
            resTable.Columns.Add("ID", typeof(int));
            resTable.Columns.Add("DateCreated", typeof(DateTime));
            resTable.Columns.Add("ItemSize", typeof(int));
            resTable.Columns.Add("EditorID", typeof(int));

            checkColumn(table, "DateCreated", "System.DateTime");
            checkColumn(table, "ItemSize", "System.Int32");
            checkColumn(table, "EditorID", "System.Int32");
            // Checked once outside the loop; when the table has a Revision column, every inserted
            // row starts at revision 1.
            bool addR = table.Columns.Contains("Revision");
            foreach (DataRow row in table.Rows)
            {
                BeforeInsert(row, resTable);
                if (addR)
                    row["Revision"] = 1;
            }

            return resTable;
        }

        //Synchro on the client side(updte stuffs)
        public virtual DataRow BeforeInsert(DataRow row, DataTable updatedTable)
        {
            // The row is stamped in place. When a result table is given, a copy of the stamped
            // values keyed by the row's ItemID is appended and returned; with a null table nothing
            // is appended and null is returned.
            row["DateCreated"] = DateTime.Now;
            //ComputeItemSize
            row["ItemSize"] = conn.CalculateSize(row);
            row["EditorID"] = conn.CurrentUserID; //the current user

            DataRow resRow = null;

            if (updatedTable != null)
            {
                resRow = updatedTable.NewRow();
                resRow["ID"] = row["ItemID"];
                resRow["DateCreated"] = row["DateCreated"];
                resRow["ItemSize"] = row["ItemSize"];
                resRow["EditorID"] = row["EditorID"];
                updatedTable.Rows.Add(resRow);
            }

            return resRow;
        }

        #endregion
    }
}
