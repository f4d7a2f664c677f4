/*
 * Supplies default trigger behaviour for item tables held in ADO.NET DataSets. Delete, update and
 * insert hooks fan out from a DataSet to the table named by the inherited table field, then to
 * each row, then to a per-item method that subclasses override. Update and insert stamp each row
 * with its size, editor and, where it applies, its creation time through the shared connection.
 * Insert also copies those values into a separate result table keyed by ID. Static ReplaceParentID
 * helpers move rows under the current account's user folder unless the current user is in group
 * 101.
 */
using System;
using System.Data;

using TeamServer.Classes.Factory;

namespace TeamServer.Data{
    /// <summary>
    /// BaseTrigger contains static methods used by many classes and provides virtual methods to be overriden in subclasses.
    /// </summary>
    public class BaseTrigger : UpdatedItemsTrigger, IItemTrigger, ITrigger{
        public BaseTrigger(DBConnection conn, int classID, string tableName) : base(conn, classID, tableName){}
        public virtual void BeforeDelete(DataSet ds){
            BeforeDelete(ds.Tables[table]);
        }
        /// <summary>
        /// Returns without doing anything when the table has no ItemID column. For each row,
        /// RejectChanges runs first because a row already marked deleted cannot give its current
        /// ItemID; the row is then read, passed to the per-item hook and marked deleted again.
        /// </summary>
        public virtual void BeforeDelete(DataTable table){
            if (!table.Columns.Contains("ItemID")){
                return;
            }
            foreach (DataRow row in table.Rows){
                row.RejectChanges();
                BeforeDelete(Convert.ToInt32(row["ItemID"]));
                row.Delete();
            }
        }
        public virtual void BeforeDelete(int ItemID){}
        /// <summary>
        /// Uses the same restore, hook and re-delete sequence as BeforeDelete, but calls the
        /// per-item OnDelete.
        /// </summary>
        public virtual void OnDelete(DataTable table){
            if (!table.Columns.Contains("ItemID")){
                return;
            }
            foreach (DataRow row in table.Rows){
                row.RejectChanges();
                OnDelete(Convert.ToInt32(row["ItemID"]));
                row.Delete();
            }
        }
        public virtual void OnDelete(int ItemID){}
        public virtual void BeforeDeleteRevision(int itemID, int revision){}
        public virtual void OnDeleteRevision(int itemID, int revision){}
        // update
        public virtual DataTable BeforeUpdate(DataSet ds){
            // Only an ID column is added to the result table here, and the row-level BeforeUpdate
            // below adds no rows to it, so overrides decide what it holds.
            DataTable table = ds.Tables[this.table];;
            DataTable updatedTable = new DataTable(this.table);
            updatedTable.Columns.Add("ID", typeof(int));
            // checkColumn adds any missing stamp column and clears ReadOnly so the loop can write
            // it; EditorID and ItemSize are locked again after the loop.
            checkColumn(table, "ItemSize", typeof(int).FullName);
            checkColumn(table, "EditorID", typeof(int).FullName);
            checkColumn(table, "DateCreated", typeof(DateTime).FullName);
            foreach (DataRow row in table.Rows){
                BeforeUpdate(row, updatedTable);
                // DateCreated is refreshed on update only for classes whose class info allows
                // revisions; otherwise the stored value stays.
                if (ClassFactory.GetClassInfo(this.classID).AllowRevisions){
                    row["DateCreated"] = DateTime.Now;
                }
            }
            // Any later write to these two columns then raises an exception.
            table.Columns["EditorID"].ReadOnly = true;
            table.Columns["ItemSize"].ReadOnly = true;
            return updatedTable;
        }
        public virtual void AfterUpdate(DataTable dt){}
        public virtual void BeforeUpdate(int ItemID){}
        public virtual void BeforeUpdate(DataRow row, DataTable updatedTable){
            // The size is computed by the connection from the row's contents and the editor is the
            // connection's current user; the base UpdatedItemsForUpdate then receives the stamped
            // row.
            row["ItemSize"] = conn.CalculateSize(row);
            row["EditorID"] = conn.CurrentUser;
            UpdatedItemsForUpdate(row);
        }
        public virtual void AfterUpdate(DataRow row){}
        // insert
        public virtual void OnInsert(DataSet ds){
            OnInsert(ds.Tables[table]);
        }
        public virtual void OnInsert(DataTable table){
            foreach (DataRow row in table.Rows){
                OnInsert(row);
            }
        }
        public virtual void OnInsert(DataRow row){}
        public virtual DataTable BeforeInsert(DataSet ds){
            return BeforeInsert(ds.Tables[table]);
        }
        /// <summary>
        /// type is a full type name such as System.Int32, resolved with Type.GetType; an existing
        /// column is kept but made writable.
        /// </summary>
        protected void checkColumn(DataTable table, string column, string type){
            if (!table.Columns.Contains(column)){
                table.Columns.Add(column, Type.GetType(type));
            }
            table.Columns[column].ReadOnly = false;
        }
        public virtual DataTable BeforeInsert(DataTable table){
            DataTable updatedTable = new DataTable(table.TableName);
            updatedTable.Columns.Add("ID", typeof(int));
            updatedTable.Columns.Add("DateCreated", typeof(DateTime));
            updatedTable.Columns.Add("ItemSize", typeof(int));
            updatedTable.Columns.Add("EditorID", typeof(int));
            checkColumn(table, "DateCreated", typeof(DateTime).FullName);
            checkColumn(table, "ItemSize", typeof(int).FullName);
            checkColumn(table, "EditorID", typeof(int).FullName);
            // Revision is set to 1 only after the row hook runs, so a value set inside
            // BeforeInsert(row, ...) is overwritten.
            bool hasRevisionColumn = table.Columns.Contains("Revision");
            foreach (DataRow row in table.Rows){
                BeforeInsert(row, updatedTable);
                if (hasRevisionColumn){
                    row["Revision"] = 1;
                }
            }
            return updatedTable;
        }
        /// <summary>
        /// When updatedTable is null the row is still stamped but null is returned; otherwise a row
        /// holding ItemID as ID plus the three stamps is appended and returned.
        /// </summary>
        public virtual DataRow BeforeInsert(DataRow row, DataTable updatedTable){
            row["DateCreated"] = DateTime.Now;
            row["ItemSize"] = conn.CalculateSize(row);
            row["EditorID"] = conn.CurrentUser;
            DataRow updatedRow = null;
            if (updatedTable != null){
                updatedRow = updatedTable.NewRow();
                updatedRow["ID"] = row["ItemID"];
                updatedRow["DateCreated"] = row["DateCreated"];
                updatedRow["ItemSize"] = row["ItemSize"];
                updatedRow["EditorID"] = row["EditorID"];
                updatedTable.Rows.Add(updatedRow);
            }
            return updatedRow;
        }
        /// <summary>
        /// Looks up the user folder for the current account, then returns whatever the
        /// explicit-parent overload returns.
        /// </summary>
        public static int ReplaceParentID(DataRow row, DBConnection conn){
            int account = DBConnection.CurrentAccount;
            int newParent = AccountTriggers.GetUsersFolderID(account, conn);
            return ReplaceParentID(row, newParent, conn);
        }
        public static int ReplaceParentID(DataRow row, int newParentID, DBConnection conn){
            int currentUser = conn.CurrentUser;
            // Members of group 101 keep their row unchanged and get 0 back. For anyone else
            // ParentID is set when a row is given, and the new ID is returned even for a null row.
            if (UserGroupTriggers.UserBelongsToGroup(currentUser, 101, conn)){
                return 0;
            }
            if (row != null)
                row["ParentID"] = newParentID;
            return newParentID;
        }
        public static int ReplaceParentID(DataSet ds, DBConnection conn){
            int account = DBConnection.CurrentAccount;
            int newParent = AccountTriggers.GetUsersFolderID(account, conn);
            return ReplaceParentID(ds, newParent, conn);
        }
        public static int ReplaceParentID(DataSet ds, int newParentID, DBConnection conn){
            int currentUser = conn.CurrentUser;
            if (UserGroupTriggers.UserBelongsToGroup(currentUser, 101, conn)){
                return 0;
            }
            // A null DataSet or a missing tsItems table still returns newParentID without changing
            // anything; other tables in the DataSet are left alone.
            if (ds == null) return newParentID;
            DataTable table = ds.Tables["tsItems"];
            if (table == null) return newParentID;
            foreach (DataRow row in table.Rows){
                row["ParentID"] = newParentID;
            }
            return newParentID;
        }
    }
}
