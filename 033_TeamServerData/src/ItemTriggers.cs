/*
 * Enforces permissions and keeps related tables consistent whenever rows of tsItems are inserted,
 * updated or deleted, and offers static lookups on items. On insert, BeforeInsert maps each client
 * row ID to a new server ItemID, checks create permission on the parent, stamps revision, owner
 * and date, and renames clashing names; OnInsert then adds the item to the tree, the ACL and the
 * updated-items list. On update, each row is checked for update permission and stamped with time
 * and user. On delete, the row is briefly restored so its values can be read, checked for delete
 * permission, its dependent rows are removed, it is marked deleted and then deleted again.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.Common;

using TeamServer.Configuration;
using TeamServer.Classes.Factory;
using TeamServer.Interfaces;

using TPermissions = TeamServer.Configuration.TSPermissions;
using ITrigger = TeamServer.Data.ITrigger;


namespace TeamServer.Data
{
    ///<summary>
    /// Trigger class for item tables as tsItems, tsEvents, tsNews
    ///</summary>
    public class ItemTriggers : UpdatedItemsTrigger, IItemTrigger, ITrigger
    {
        /// <summary>
        /// Positional query used by BeforeInsert and Exists; the three ? placeholders are bound in
        /// AddParameter order, so parameters must be added as ParentID, Name, ClassID.
        /// </summary>
        protected const string sqlIsItemExists = "SELECT ItemID FROM " +
            "tsItems WHERE ParentID = ? AND Name = ? AND ClassID = ?";
        public ItemTriggers(DBConnection conn)
            : base(conn, 1, "tsItems")
        {
        }

        /// <summary>
        /// With tpNone as parentPermissions only the item's own permission is checked; otherwise
        /// both are passed to the adapter. When updateAnyway is true the check still runs but a
        /// failure is ignored instead of throwing PermissionException.
        /// </summary>
        protected virtual void CheckPermissions(int itemID, TPermissions permissions, TPermissions parentPermissions, bool updateAnyway)
        {
            if (parentPermissions != TPermissions.tpNone)
            {
                if (!PermissionAdapter.CheckPermissions(itemID, permissions, parentPermissions, conn) && !updateAnyway)
                    throw new PermissionException("You have no permission to " + permissions.ToString().ToLower() + " the item " + itemID);
            }
            else
            {
                if (!PermissionAdapter.CheckPermissions(itemID, permissions, conn) && !updateAnyway)
                    throw new PermissionException("You have no permission to " + permissions.ToString().ToLower() + " the item " + itemID);
            }
        }

        #region ITrigger Members

        public void BeforeDelete(DataSet ds)
        {
            BeforeDelete(ds.Tables["tsItems"]);
        }
        public void BeforeDelete(DataTable table)
        {
            // Every row is passed on; the row overload ignores rows that are not marked Deleted.
            foreach (DataRow row in table.Rows)
                BeforeDelete(row);
        }
        public void BeforeDelete(DataRow row)
        {
            if (row.RowState != DataRowState.Deleted)
                return;
            // A Deleted row's current values cannot be read, so the deletion is undone to read
            // ItemID, OwnerID, ParentID and ClassID, and redone at the end so the row is still
            // deleted when the changes are saved.
            row.RejectChanges();

            int itemID = Convert.ToInt32(row["ItemID"]);
            int ownerID = Convert.ToInt32(row["OwnerID"]);
            // With a ClassID the related data is removed once for that class; without one the
            // class is looked up first.
            if (!row.IsNull("ClassID"))
                BeforeDelete(itemID, (int)row["ClassID"]);
            else
                BeforeDelete(itemID);
            // Writes the deleted status from the row's own values, upserting into tsUpdatedItems
            // after the cleanup above has run.
            UpdatedItemsForDelete(row);
            row.Delete();
        }
        public void BeforeDelete(int itemID, int classID)
        {
            // Members of group 101 get true here, which lets them delete even when the permission
            // check fails.
            bool context = UserGroupTriggers.UserBelongsToGroup(conn.CurrentUser, 101, conn);
            // The permission check comes before any cleanup, so a refused delete throws before
            // dependent data is touched.
            CheckPermissions(itemID, TPermissions.tpDelete, TPermissions.tpDeleteFromAny, context);
            // Reads the ParentID from tsItems, so it has to run while the item row still exists in
            // the database.
            UpdatedItemsForDelete(itemID);
            DeleteItemFromACL(itemID);
            DeleteItemFromTree(itemID);
            DeleteUpdatedFields(itemID);
            DeleteCustomProperties(itemID);
            DeleteReferences(itemID);
            DeleteAttachments(itemID);
        }

        public void BeforeDelete(int itemID)
        {
            // Looks up the class of an item known only by ID and then runs the same cleanup as the
            // two-argument overload.
            int classID = conn.GetItemClass(itemID);
            BeforeDelete(itemID, classID);
        }

        public void OnDelete(DataTable table)
        {

        }
        public void OnDelete(int itemID)
        {

        }

        #region IItemTrigger Members
        /// <summary>
        /// Revision deletion does nothing for plain items; derived triggers can override these
        /// hooks.
        /// </summary>
        public virtual void BeforeDeleteRevision(int itemID, int revision)
        {

        }
        public virtual void OnDeleteRevision(int itemID, int revision)
        {
        }

        /// <summary>
        /// Removes both the current and the archived custom properties of the item, each with its
        /// own command.
        /// </summary>
        public void DeleteCustomProperties(int ItemID)
        {
            string sql = " DELETE FROM tsCustomProperties WHERE ItemID = ?";
            DBCommand del = conn.CreateDBCommand(sql);
            del.AddParameter("ItemID", ItemID);
            del.ExecuteNonQuery();
            del.Dispose();
            del = null;

            sql = " DELETE FROM tsCustomPropertiesArchive WHERE ItemID = ?";
            del = conn.CreateDBCommand(sql);
            del.AddParameter("ItemID", ItemID);
            del.ExecuteNonQuery();
            del.Dispose();
            del = null;

        }
        public void DeleteReferences(int ItemID)
        {
            string sql = "DELETE FROM tsReferences Where ItemID = ?";
            DBCommand del = conn.CreateDBCommand(sql);
            del.AddParameter("ItemID", ItemID);
            del.ExecuteNonQuery();
            del.Dispose();
            del = null;
        }
        public void DeleteUpdatedFields(int ItemID)
        {
            string sql = "DELETE FROM tsUpdatedFields Where ItemID = ?";
            DBCommand del = conn.CreateDBCommand(sql);
            del.AddParameter("ItemID", ItemID);
            del.ExecuteNonQuery();
            del.Dispose();
            del = null;
        }
        /// <summary>
        /// The BodyID values are read before the attachment rows are deleted, because afterwards
        /// they could no longer be found; the same command is reused with new text and keeps its
        /// ItemID parameter.
        /// </summary>
        public void DeleteAttachments(int ItemID)
        {
            string sql = "SELECT BodyID FROM tsAttachments WHERE ItemID = ?";
            DBCommand del = conn.CreateDBCommand(sql);
            del.AddParameter("ItemID", ItemID);
            ArrayList bodies = (ArrayList)del.ExecuteScalarReader(CommandBehavior.SingleResult);
            del.CommandText = "DELETE FROM tsAttachments WHERE ItemID = ?";
            del.ExecuteNonQuery();
            //Delete logless bodies
            FileTriggers fileTrigger = new FileTriggers(conn, "tsAttachments");
            foreach (object body in bodies)
            {
                // Attachments without a body are skipped; each other body is removed through a
                // FileTriggers instance bound to tsAttachments.
                if (body != System.DBNull.Value)
                {
                    int body_ = Convert.ToInt32(body);
                    fileTrigger.DeleteBody(body_);
                }
            }
            del.Dispose();
            del = null;
        }

        /// <summary>
        /// DateModified is made writable so the row overload can stamp it. The row overload adds
        /// nothing to the inserted table, so this implementation always returns null.
        /// </summary>
        public virtual DataTable BeforeUpdate(DataSet ds)
        {
            DataTable inserted = new DataTable();
            inserted.Columns.Add("ID", typeof(int));
            DataTable table = ds.Tables["tsItems"];
            table.Columns["DateModified"].ReadOnly = false;
            // Every row in the table goes through the row overload, whatever its state.
            foreach (DataRow row in table.Rows)
            {
                BeforeUpdate(row, inserted);
            }
            if (inserted.Rows.Count == 0)
                inserted = null;
            return inserted;
        }

        public virtual void AfterUpdate(DataTable dt)
        {
        }

        public void BeforeUpdate(DataRow row, DataTable updatedTable)
        {
            // Updates need tpUpdate or tpUpdateFromAny on the item and, unlike deletes, have no
            // group override.
            CheckPermissions((int)row["ItemID"], TPermissions.tpUpdate, TPermissions.tpUpdateFromAny, false);
            row["DateModified"] = DateTime.Now;
            // Records the current user in LockedBy along with the modification time.
            row["LockedBy"] = conn.CurrentUser;
            //update tsUpdatedItems and tsUpdatedFields
            UpdatedItemsForUpdate(row);
        }

        public virtual void BeforeUpdate(int itemID)
        {
        }

        public virtual DataTable BeforeInsert(DataSet ds)
        {
            return BeforeInsert(ds.Tables["tsItems"]);
        }

        /// <summary>
        /// Builds the table returned to the caller that maps each temporary ID (ID) to its new
        /// server ItemID, plus the assigned Revision, DateModified and, if renamed, Name.
        /// </summary>
        public virtual DataTable BeforeInsert(DataTable table)
        {
            DataTable updatedTable = new DataTable(table.TableName);
            updatedTable.Columns.Add("ID", typeof(int));
            updatedTable.Columns.Add("ItemID", typeof(int));
            updatedTable.Columns.Add("Revision", typeof(int));
            updatedTable.Columns.Add("DateModified", typeof(DateTime));

            // GetChanges returns null when no rows were added, and an empty mapping table is
            // returned in that case.
            DataTable changes = table.GetChanges(DataRowState.Added);
            if (changes == null)
                return updatedTable;
            // One new ID is reserved for each added row before any row is processed.
            int[] ids = DBConnection.GetNewID("tsItems", table, "ItemID", changes.Rows.Count);
            int c1 = 0;
            DataRow updatedRow;
            foreach (DataRow row in table.Rows)
            {
                if (row.RowState == DataRowState.Added)
                {
                    updatedRow = updatedTable.NewRow();
                    updatedTable.Rows.Add(updatedRow);
                    updatedRow["ID"] = row["ItemID"];
                    // IDs are paired with added rows in table order; for temporary IDs -1 and -2
                    // and reserved IDs {500, 501}, the mapping rows become (-1, 500) and (-2,
                    // 501).
                    updatedRow["ItemID"] = ids[c1++];
                    BeforeInsert(row, updatedTable);
                }
            }
            return updatedTable;
        }

        public virtual DataRow BeforeInsert(DataRow row, DataTable updatedDataTable)
        {
            // Create permission is checked on the parent folder, not on the new item, and cannot
            // be overridden.
            CheckPermissions(Convert.ToInt32(row["ParentID"]), TPermissions.tpCreate, TPermissions.tpNone, false);
            DataRow newDataRow;
            // When a mapping row for this temporary ID already exists, its reserved ItemID is
            // copied into the row; otherwise a mapping row is created and a new ID is requested
            // here.
            DataRow[] selectResult = updatedDataTable.Select("ID = " + Convert.ToInt32(row["ItemID"]));
            if (selectResult != null && selectResult.Length > 0)
            {
                newDataRow = selectResult[0];
                row["ItemID"] = newDataRow["ItemID"];

            }
            else
            {
                newDataRow = updatedDataTable.NewRow();
                updatedDataTable.Rows.Add(newDataRow);

                newDataRow["ID"] = row["ItemID"];
                int newID = DBConnection.GetNewItemID();
                // A returned ID of 0 is treated as a lock timeout.
                if (newID == 0)
                    throw new ArgumentOutOfRangeException("GetNewItemID", "Locking: Timeout");
                row["ItemID"] = newID;
                newDataRow["ItemID"] = newID;
            }

            row["DateModified"] = DateTime.Now;
            // Every new item starts at revision 1, owned by the current user.
            row["Revision"] = 1;
            row["OwnerID"] = conn.CurrentUser;

            if (row["Published"] == DBNull.Value)
            {
                row["Published"] = false;
            }
            // A DBNull name converts to an empty string, so a missing name and a blank name are
            // both rejected here, after the ItemID has been assigned.
            if (Convert.ToString(row["Name"]).Trim().Length == 0)
            {
                throw new Exception(@"The name of item cannot be empty. Name the item before saving it in server.");
            }


            // Only classes flagged GenerateUniqueName are checked for a sibling with the same name
            // and class.
            ClassInfo cInfo = ClassFactory.GetClassInfo(Convert.ToInt32(row["ClassID"]));
            if (cInfo.GenerateUniqueName)
            {
                string strQuery = sqlIsItemExists;
                DBCommand cmd = conn.CreateDBCommand(strQuery);
                cmd.AddParameter("ParentID", row["ParentID"]);
                cmd.AddParameter("Name", row["Name"]);
                cmd.AddParameter("ClassID", row["ClassID"]);
                // ExecuteScalar yields null when no row matches, which converts to 0, so any
                // nonzero result means a clash.
                if (Convert.ToInt32(cmd.ExecuteScalar()) != 0)
                {
                    // The new ItemID is appended to the name, so "Report" with ItemID 500 becomes
                    // "Report500".
                    row["Name"] = row["Name"] + Convert.ToString(row["ItemID"]);
                    // The Name column is added to the mapping table only when a rename happens, so
                    // the caller learns the changed name.
                    if (!newDataRow.Table.Columns.Contains("Name"))
                        newDataRow.Table.Columns.Add("Name", row["Name"].GetType());
                    newDataRow["Name"] = row["Name"];
                }
            }

            // Copies the server-side values back so the caller can update its own copy of the row.
            newDataRow["Revision"] = row["Revision"];
            newDataRow["DateModified"] = row["DateModified"];
            return newDataRow;
        }

        public void OnInsert(DataSet ds)
        {
            OnInsert(ds.Tables["tsItems"]);
        }

        public void OnInsert(DataTable table)
        {
            foreach (DataRow row in table.Rows)
                OnInsert(row);
        }

        /// <summary>
        /// Runs after the row has its server ItemID: the tree entry comes first, then the ACL, then
        /// the updated-items record.
        /// </summary>
        public void OnInsert(DataRow row)
        {
            AddItemToTree(row);
            AddItemToACL(row);
            UpdatedItemsForInsert(row);
        }

        protected virtual void AddItemToACL(DataRow row)
        {
            ClassInfo cInfo = ClassFactory.GetClassInfo((int)row["ClassID"]);
            // Only container classes get ACL entries, and the owner receives all permissions on
            // the new item.
            if (!cInfo.IsContainer)
                return;
            int itemID = (int)row["ItemID"];
            int parentID = (int)row["ParentID"];
            int ownerID = (int)row["OwnerID"];
            PermissionAdapter.AddPermissions(ownerID, itemID, TPermissions.allPermissions, conn);
        }
        private void AddItemToTree(DataRow row)
        {
            int itemID = (int)row["ItemID"];
            int parentID = (int)row["ParentID"];
            TreeAdapter.AddItem(itemID, parentID, conn);
        }

        private void DeleteItemFromACL(int itemID)
        {
            PermissionAdapter.DeletePermissions(itemID, conn);
        }
        private void DeleteItemFromACL(DataRow row)
        {
            int itemID = (int)row["ItemID"];
            DeleteItemFromACL(itemID);
        }

        protected virtual void UpdatedItemsForInsert(DataRow row)
        {
            // A new item is recorded as modified under its parent.
            UpdatedItemsTrigger.AddUpdated((int)row["ItemID"], (int)row["ParentID"], (int)UpdatedItemStatus.usModified, conn);
        }

        private int getParent(int itemID)
        {
            string sqlSelectParent = "SELECT ParentID FROM tsItems WHERE ItemID = ?";
            DBCommand selectParent = conn.CreateDBCommand(sqlSelectParent);
            selectParent.AddParameter("ItemID", itemID);
            // Returns 0 when the item has no row, because the null scalar converts to 0.
            return Convert.ToInt32(selectParent.ExecuteScalar());
        }

        /// <summary>
        /// Clears the item's updated-field records and then sets its status to deleted under the
        /// parent read from tsItems.
        /// </summary>
        public virtual void UpdatedItemsForDelete(int itemID)
        {
            int ownerID = conn.CurrentUser;
            int parentID = getParent(itemID);
            int status = (int)UpdatedItemStatus.usDeleted;
            string sql = " DELETE FROM tsUpdatedFields WHERE ItemID = ?";
            DBCommand del = conn.CreateDBCommand(sql);
            del.AddParameter("ItemID", itemID);

            del.ExecuteNonQuery();
            UpdatedItemsTrigger.SetUpdated(itemID, parentID, status, conn);

        }
        protected virtual void UpdatedItemsForDelete(DataRow row)
        {

            int ownerID = (int)row["OwnerID"];
            int itemID = (int)row["ItemID"];
            int parentID = (int)row["ParentID"];
            int status = (int)UpdatedItemStatus.usDeleted;

            // A single IF EXISTS statement either updates the existing tsUpdatedItems row or
            // inserts a new one.
            string sql = "IF EXISTS (SELECT * FROM tsUpdatedItems WHERE ItemID = ? ) UPDATE tsUpdatedItems SET Status = ?, DateModified = ? WHERE ItemID = ? " +
                " ELSE INSERT INTO tsUpdatedItems (UserID, ItemID, ParentID, Status,DateModified) VALUES (?, ?, ?, ?,?)";

            DBCommand ins = conn.CreateDBCommand(sql);
            // The placeholders are positional, so the nine parameters must follow their order in
            // the SQL text: ItemID, Status and DateModified for the UPDATE and ItemID for its
            // WHERE, then UserID, ItemID, ParentID, Status and DateModified for the INSERT; the
            // names are only labels.
            ins.AddParameter("ItemID1", itemID);
            ins.AddParameter("Status1", status);
            ins.AddParameter("DateModified1", DateTime.Now);
            ins.AddParameter("ItemID2", itemID);
            ins.AddParameter("UserID3", ownerID);
            ins.AddParameter("ItemID3", itemID);
            ins.AddParameter("ParentID3", parentID);
            ins.AddParameter("Status3", status);
            ins.AddParameter("DateModified2", DateTime.Now);
            ins.ExecuteNonQuery();
            ins.Dispose();
            ins = null;
        }
        private void DeleteItemFromTree(int itemID)
        {
            TreeAdapter.DeleteItem(itemID, conn);
        }
        private void DeleteItemFromTree(DataRow row)
        {
            int itemID = (int)row["ItemID"];
            DeleteItemFromTree(itemID);
        }
        private void ChangeACLForItemOwner(DataRow row)
        {
            int owner = (int)row["OwnerID"];
            int itemID = (int)row["ItemID"];
            PermissionAdapter.ChangeOwnership(owner, itemID, conn);
        }
        private void MoveItemInTree(DataRow row)
        {
        }
        #endregion

        #endregion

        /// <summary>
        /// Builds an INSERT from the hashtable. Each key becomes a column and a ? placeholder in
        /// the same loop step that binds its value, so columns, placeholders and parameters stay in
        /// the same order. That order is whatever the Hashtable enumerates; {Name, ParentID} yields
        /// "( Name, ParentID ) VALUES ( ?, ? )".
        /// </summary>
        public static void InsertManually(string tableName, Hashtable values, DBConnection Connection)
        {
            DBCommand cmd = Connection.CreateDBCommand("");

            IDictionaryEnumerator valuesEnum = values.GetEnumerator();
            int c = 0;
            string key;
            string cols = "";
            string vals = "";
            while (valuesEnum.MoveNext())
            {
                key = valuesEnum.Key.ToString();
                cmd.AddParameter(Convert.ToString(valuesEnum.Key), valuesEnum.Value);
                if (c > 0)
                {
                    cols += ", ";
                    vals += ", ";
                }
                cols += key;
                vals += "?";
                c++;
            }
            cmd.CommandText = " INSERT INTO " + tableName + " ( " + cols + " ) VALUES ( " + vals + " ) ";
            cmd.ExecuteNonQuery();
        }
        /// <summary>
        /// Finds the item's ancestor at the Account level in the tree table, or 0 when there is
        /// none. If that ancestor is ITSAccountsRoot, Root is returned instead.
        /// </summary>
        public static int GetAccountID(int itemID, DBConnection conn)
        {
            DBCommand getAccount = conn.CreateDBCommand("");
            getAccount.CommandText = String.Format(
                @"  SELECT T.AncestorID 
                    FROM {0} AS T 
                    WHERE T.ItemID = ? AND T.AncestorLevel = ?", TeamServer.Configuration.Tables.Tree);
            getAccount.AddParameter("T.ItemID", itemID);
            getAccount.AddParameter("T.AncestorLevel", (int)SpecialLevels.Account);
            object accountID = getAccount.ExecuteScalar();
            int accountID_ = accountID != null ? Convert.ToInt32( accountID): 0;
             return accountID_ == (int)SpecialFolders.ITSAccountsRoot ? (int)SpecialFolders.Root : accountID_;
        }

        /// <summary>
        /// When no item matches, the null scalar converts to an empty string; null is returned only
        /// when the query throws.
        /// </summary>
        public static string GetName(int itemID, DBConnection conn)
        {
            DBCommand getName = conn.CreateDBCommand("");
            getName.CommandText = String.Format(
                 @"  SELECT [Name] 
                    FROM {0} AS I 
                    WHERE I.ItemID = ?", TeamServer.Configuration.Tables.Items);
            getName.AddParameter("I.ItemID", itemID);
            try
            {
                return Convert.ToString(getName.ExecuteScalar());
            }
            catch {return null;}
           
        }
        /// <summary>
        /// Returns the ItemID of a matching item under the parent, or 0 when none exists.
        /// </summary>
        public static int Exists(int parentID, string name, int classID, DBConnection Connection)
        {
            DBCommand exists = Connection.CreateDBCommand(sqlIsItemExists);
            exists.AddParameter("ParentID", parentID);
            exists.AddParameter("Name", name);
            exists.AddParameter("ClassID", classID);
            int itemID = Convert.ToInt32(exists.ExecuteScalar());
            exists.Dispose();
            return itemID;
        }
        /// <summary>
        /// Counts tree rows that link the item to an ancestor named "Public" that sits directly in
        /// the current application folder, found from DBConnection's current account and app folder
        /// GUID; any such row means the item is public.
        /// </summary>
        public static bool IsInPublic(int itemID, DBConnection Connection)
        {
            DBCommand items = Connection.CreateDBCommand(
                string.Format(
                  @"  SELECT Count(*)
                    FROM {0} as t, {1} as fi
                    WHERE fi.itemid = t.ancestorid and
                        fi.[name] = ? and fi.parentid = ? and t.itemid = ?
                ", TeamServer.Configuration.Tables.Tree, TeamServer.Configuration.Tables.Items)

                );
            items.AddParameter("fi.[name]", "Public");
            items.AddParameter("fi.parentid", FolderTriggers.GetAppFolderID(Connection,false,DBConnection.CurrentAccount,DBConnection.CurrentAppFolderGuid));
            items.AddParameter("t.itemid", itemID);

            int results = Convert.ToInt32(items.ExecuteScalar());
            items.Dispose();
            if (results != 0)
                return true;
            return false;
        }

    }
}
