/*
 * Maps Outlook items, identified by an entry ID and store ID pair, to database item rows and reads
 * or writes per-item Outlook columns. Each query has a private property that builds a new
 * DBCommand on the current Connection with positional parameters. The public method sets the
 * values by index, executes the command, and disposes it through the field in a finally block, so
 * no command is reused. Connection, ItemAdapter and UpdatedItemsTrigger are created lazily. Most
 * methods swallow exceptions and return a default (0, false, null, empty strings or
 * DateTime.MaxValue.Date), so a failure looks the same as a missing row. The synchronization
 * methods delete local-only items, and mark server items through the trigger when the current user
 * owns them.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using System.Collections;

using TeamServer.Data;
using TeamServer.DataAdapters;
using TeamServer.Interfaces;
using TeamServer.Client.SDK;
using TeamServer.Logger;

using TeamServer.Configuration;
using TeamServer.Classes.Factory;

using OutShare.OlItems.Common;
using Common = OutShare.OlItems.Common;

namespace TeamServer.Client.OutlookItems
{
	/// <summary>
	/// TableName and the synchronization methods are virtual, so a subclass can redirect every
	/// query that formats {0} with TableName; the ItemBin, last-modified and unread queries name
	/// tsOlItem literally and are not affected.
	/// </summary>
	public class OlItemAdapter
	{
		/// <summary>
		/// Default table returned by TableName and substituted for {0} in the formatted queries.
		/// </summary>
		public const string OlItemTableName = "tsOlItem";

		#region Constructors
		/// <summary>
		/// Constructor.
		/// </summary>
		public OlItemAdapter(){}
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="conn"></param>
        public OlItemAdapter(DBConnection conn)
		{
			// Goes through the property setter, so passing null leaves the lazy fallback in the
			// getter in effect.
			this.Connection = conn;
		}
		#endregion
		#region Properties
		DBConnection conn = null;
		public DBConnection Connection
		{
			get 
            {
                // With no connection supplied, or after null was assigned, the getter falls back
                // to DBConnection.GetConnection and caches the result so later reads share it.
                if (conn == null)
                {
                    conn = DBConnection.GetConnection();
                }

                return conn;
            }
            set
            {
                conn = value;
            }
		}
        DbDataAdapterHelper dataAdapterHelper = null;
        protected DbDataAdapterHelper DataAdapterHelper
        {
            get 
            {
                // Created on first use; only GetItemInfo uses it, to fill a DataTable.
                if (dataAdapterHelper == null)
                {
                    dataAdapterHelper = new DbDataAdapterHelper();
                }

                return dataAdapterHelper;
            }
        }
		TeamServer.DataAdapters.ItemAdapter itemAdapter = null;
		public TeamServer.DataAdapters.ItemAdapter ItemAdapter
		{
			get 
            {
                if (itemAdapter == null)
                {
                    // Built once through ClassFactory for the Item class and converted with as.
                    itemAdapter = ClassFactory.GetDataAdapter(TeamServer.Configuration.Class.Item) as TeamServer.DataAdapters.ItemAdapter;
                }
                // Reassigned on every read so the adapter follows a Connection that changed after
                // it was created.
                itemAdapter.Connection = Connection;

                return itemAdapter;
            }
            set { itemAdapter = value; }
		}
		UpdatedItemsTrigger updatedItemsTrigger = null;
        protected UpdatedItemsTrigger UpdatedItemsTrigger
        {
            get
            {
                if (updatedItemsTrigger == null)
                {
                    // Created once for the Item class; as with ItemAdapter, the connection is
                    // re-pointed on every read below.
                    updatedItemsTrigger = new UpdatedItemsTrigger((int)Class.Item, null);
                }
                updatedItemsTrigger.Connection = this.Connection;

                return updatedItemsTrigger;
            }
        }
		/// <summary>
		/// Overriding this changes the table for every query built with string.Format and {0}.
		/// </summary>
		public virtual string TableName
		{
            get { return OlItemTableName; }
		}
        #endregion
		#region ItemExists
		private DBCommand cmdItemExists = null; 
		/// <summary>
		/// The ? markers are positional, so the AddParameter calls below must follow their order:
		/// entry ID first, store ID second.
		/// </summary>
		const string SelectItemExists = "SELECT COUNT(*) FROM {0} WHERE OlEntryID = ? AND OlStoreID = ?";
        private DBCommand Command_ItemExists
		{
			get
			{
				// Every read of this property creates a new command and overwrites the field, so a
				// method reads it once and relies on its finally block to dispose it.
				cmdItemExists = Connection.CreateDBCommand(string.Format(SelectItemExists, TableName));
				// Entry ID
				cmdItemExists.AddParameter("EntryID", DbType.String);
				// Store ID
				cmdItemExists.AddParameter("StoreID", DbType.String);

				return cmdItemExists;
			}		
		}
        
        public bool ItemExists(string entryID, string storeID)
        {
            try
            {
                DBCommand c = Command_ItemExists;
                c.Parameter(0).Value = entryID;
                c.Parameter(1).Value = storeID;

                // Any count above zero means at least one row matches the pair; duplicates still
                // give true.
                int res = Convert.ToInt32(c.ExecuteScalar());
                if (res > 0)
                {
                    return true;
                }

                return false;
            }
            catch (Exception)
            {
                // Errors are reported as if the item did not exist.
                return false;
            }
            finally
            {
                // Disposed through the field, which holds the same command as the local c; nulling
                // it leaves no disposed command behind.
                if (cmdItemExists != null)
                {
                    cmdItemExists.Dispose();
                    cmdItemExists = null;
                }
            }
        }
		#endregion
        #region GetItemID
		const string SelectItemIDByEntryIDAndStoreID = "SELECT ItemID FROM {0} WHERE OlEntryID = ? AND OlStoreID = ?";
        DBCommand cmdGetItemID = null;
        private DBCommand Command_GetItemID
		{
			get
			{
				cmdGetItemID = Connection.CreateDBCommand(string.Format(SelectItemIDByEntryIDAndStoreID, TableName));
                cmdGetItemID.AddParameter("EntryID", DbType.String);
                cmdGetItemID.AddParameter("StoreID", DbType.String);

				return cmdGetItemID;
			}		
		}

        public int GetItemID(string entryID, string storeID)
        {
            // this is the queue, we will not deal with items
            if (!ClassFactory.UseLocalData)
            {
                return 0;
            }
            try
            {
                DBCommand c = Command_GetItemID;
                c.Parameter(0).Value = entryID;
                c.Parameter(1).Value = storeID;

                object obj = c.ExecuteScalar();
                // ExecuteScalar gives null when no row matches and DBNull when the column is NULL;
                // both map to 0, as do errors, so 0 cannot separate not found from failure.
                if (obj == DBNull.Value || obj == null)
                {
                    return 0;
                }

                return Convert.ToInt32(obj);
            }
            catch
            {
                return 0;
            }
            finally
            {
                if (cmdGetItemID != null)
                {
                    cmdGetItemID.Dispose();
                    cmdGetItemID = null;
                }
            }
        }
		#endregion
        #region GetItemIDAndClassID
        /// <summary>
        /// Joins tsItems (A) with the Outlook table (A7) on ItemID, so a pair only resolves when
        /// both rows exist; the class ID comes from tsItems.
        /// </summary>
        const string SelectItemIDAndClassIDByEntryIDAndStoreID = "SELECT A.ItemID, A.ClassID FROM tsItems A, {0} A7 WHERE A.ItemID = A7.ItemID AND A7.OlEntryID = ? AND A7.OlStoreID = ?";
        DBCommand cmdGetItemIDAndClassID = null;
        private DBCommand Command_GetItemIDAndClassID
		{
			get
			{
				cmdGetItemIDAndClassID = Connection.CreateDBCommand(string.Format(SelectItemIDAndClassIDByEntryIDAndStoreID, TableName));
                cmdGetItemIDAndClassID.AddParameter("EntryID", DbType.String);
                cmdGetItemIDAndClassID.AddParameter("StoreID", DbType.String);

				return cmdGetItemIDAndClassID;
			}		
		}

        /// <summary>
        /// Gets item ID and class from the DB
        /// based on its EntryID and StoreID.
        /// </summary>
        /// <param name="entryID">Entry ID</param>
        /// <param name="storeID">Store ID</param>
        /// <param name="itemID">Item ID</param>
        /// <param name="classID">Class ID</param>
        public void GetItemIDAndClassID(string entryID, string storeID, 
            ref int itemID, ref int classID)
        {
            // Reset before anything else so every early return or swallowed error leaves both
            // outputs at 0.
            itemID = classID = 0;
        
            // this is the queue, we will not deal with items
            if (!ClassFactory.UseLocalData)
            {
                return;
            }
            try
            {
                DBCommand c = Command_GetItemIDAndClassID;
			    c.Parameter(0).Value = entryID;
                c.Parameter(1).Value = storeID;

                ArrayList values = null;
                try
                {
                    // Reads the first row's column values into an ArrayList; a reader failure
                    // becomes ItemNotExistsException, which the outer empty catch absorbs, leaving
                    // the outputs at 0.
                    values = c.ExecuteSingleRowReader();
                }
                catch (Exception)
                {
                    throw new ItemNotExistsException();
                }
                finally
                {
                    // Disposed in the inner finally, before the values are used, so the outer
                    // block has no cleanup of its own.
                    cmdGetItemIDAndClassID.Dispose();
                    cmdGetItemIDAndClassID = null;
                }

                // Index order follows the SELECT list: ItemID, then ClassID; an empty list leaves
                // both outputs at 0.
                if (values.Count > 0)
                {
                    itemID = Convert.ToInt32(values[0]);
                    classID = Convert.ToInt32(values[1]);
                }
                values.Clear();
                values = null;

            }
            catch{}
        }
        #endregion
        #region Get Item Compleate Info
        /// <summary>
        /// A.* returns the tsItems columns only, although the match is made on the Outlook table.
        /// </summary>
        const string SelectItemInfoByEntryIDAndStoreID = "SELECT A.* FROM tsItems A, {0} A7 WHERE A.ItemID = A7.ItemID AND A7.OlEntryID = ? AND A7.OlStoreID = ?";
        DBCommand cmdGetItemInfo = null;
        private DBCommand Command_GetItemInfo
        {
            get
            {
                cmdGetItemInfo = Connection.CreateDBCommand(string.Format(SelectItemInfoByEntryIDAndStoreID, TableName));
                cmdGetItemInfo.AddParameter("EntryID", DbType.String);
                cmdGetItemInfo.AddParameter("StoreID", DbType.String);

                return cmdGetItemInfo;
            }
        }

        public DataTable GetItemInfo(string entryID, string storeID)
        {
            DBCommand c = null;
            try
            {
                c = Command_GetItemInfo;
                c.Parameter(0).Value = entryID;
                c.Parameter(1).Value = storeID;
                DataTable table = new DataTable();
                // The helper fills the table from the command on this Connection; any exception on
                // the way returns null instead of a table.
                DataAdapterHelper.FillDataTable(table, c, Connection);
                return table;
            }
            catch
            {
                return null;
            }
            finally
            {
                if (cmdGetItemInfo != null)
                {
                    cmdGetItemInfo.Dispose();
                    cmdGetItemInfo = null;
                }
            }
        }
        #endregion
		#region Set EntryIDAndStoreID
		/// <summary>
		/// Keyed by ItemID; when no row has that ID the update changes nothing and no error is
		/// raised.
		/// </summary>
		const string UpdateItemEntryIDAndStoreID = "UPDATE {0}  SET OlEntryID = ?, OlStoreID = ? WHERE ItemID = ?";
		DBCommand cmdSetEntryIDAndStoreID = null;
        private DBCommand Command_SetEntryIDAndStoreID
		{
			get
			{
				cmdSetEntryIDAndStoreID = Connection.CreateDBCommand(string.Format(UpdateItemEntryIDAndStoreID, TableName));
                // EntryID
                DbParameter p = cmdSetEntryIDAndStoreID.AddParameter("EntryID", DbType.String);
                // Both ID parameters accept NULL so empty values can be stored as database NULL.
                p.IsNullable = true;
                // storeid
                DbParameter pp = cmdSetEntryIDAndStoreID.AddParameter("StoreID", DbType.String);
                pp.IsNullable = true;
                // item id
                DbParameter ppp = cmdSetEntryIDAndStoreID.AddParameter("ItemID", DbType.Int32);
                ppp.IsNullable = false;

				return cmdSetEntryIDAndStoreID;
			}		
		}

        public void SetEntryIDAndStoreID(int itemID, string entryID, string storeID)
        {
            DBCommand c = null;
            try
            {
                c = Command_SetEntryIDAndStoreID;
                // Null and empty strings are both written as DBNull; for example
                // SetEntryIDAndStoreID(5, "", "abc") stores NULL and "abc" on item 5.
                if (String.IsNullOrEmpty(entryID))
                {
                    c.Parameter(0).Value = System.DBNull.Value;
                }
                else
                {
                    c.Parameter(0).Value = entryID;
                }
                if (String.IsNullOrEmpty(storeID))
                {
                    c.Parameter(1).Value = System.DBNull.Value;
                }
                else
                {
                    c.Parameter(1).Value = storeID;
                }
                // Third marker in the statement, so the item ID is set last even though it is the
                // first argument.
                c.Parameter(2).Value = itemID;
                c.ExecuteNonQuery();
            }
            catch (Exception eep)
            {
                // This is the only method that logs its error instead of silently swallowing it;
                // the caller still sees no failure.
                TSLogger.LogError(@"TeamServer.Client.OutlookItems.OlItemAdapter::SetEntry", eep);
            }
            finally
            {
                if (cmdSetEntryIDAndStoreID != null)
                {
                    cmdSetEntryIDAndStoreID.Dispose();
                    cmdSetEntryIDAndStoreID = null;
                }
            }
        }
        #endregion
		#region Get EntryIDAndStoreID
		const string SelectEntryIDAndStoreIDByItemID = "SELECT OlEntryID, OlStoreID FROM {0}  WHERE ItemID = ?";
		DBCommand cmdGetEntryIDAndStoreID = null;
        private DBCommand Command_GetEntryIDAndStoreID
		{
			get
			{
				cmdGetEntryIDAndStoreID = Connection.CreateDBCommand(string.Format(SelectEntryIDAndStoreIDByItemID, TableName));
                cmdGetEntryIDAndStoreID.AddParameter("ItemID", DbType.Int32);

				return cmdGetEntryIDAndStoreID;
			}		
		}

        /// <summary>
        /// A reader error sets both outputs to empty strings, but a missing or short row leaves the
        /// caller's values unchanged.
        /// </summary>
        public void GetEntryIDAndStoreID(int itemID, ref string entryID, ref string storeID)
        {
            try
            {      
                DBCommand c = Command_GetEntryIDAndStoreID;
                c.Parameter(0).Value = itemID;
                ArrayList arr = null;
                try
                {
                    arr = c.ExecuteSingleRowReader();
                }
                catch (Exception)
                {
                    // The return runs inside try, so the finally below still disposes the command.
                    entryID = "";
                    storeID = "";
                    return;
                }
                finally
                {
                    // Disposed before the values are read, since they are already copied into arr.
                    cmdGetEntryIDAndStoreID.Dispose();
                    cmdGetEntryIDAndStoreID = null;
                }

                // Fewer than two values returns without touching the ref arguments.
                if (arr == null || arr.Count < 2)
                {
                    return;
                }
                
                // Convert.ToString turns a DBNull column into an empty string, so a NULL ID comes
                // back as "".
                entryID = Convert.ToString(arr[0]);
                storeID = Convert.ToString(arr[1]);
            }
            catch
            {
            }
        }
        #endregion

        #region Remove from synchronization
        #region GetItemOwner
		/// <summary>
		/// Always reads tsItems directly; TableName is not used here.
		/// </summary>
		const string SelectItemOwner = " SELECT OwnerID FROM tsItems WHERE ItemID = ?";
		DBCommand cmdGetItemOwner = null;
        private DBCommand Command_GetItemOwner
		{
			get
			{
				cmdGetItemOwner = Connection.CreateDBCommand(SelectItemOwner);
				// Item ID
				cmdGetItemOwner.AddParameter("ItemID", DbType.Int32);

				return cmdGetItemOwner;
			}		
		}

		/// <summary>
		/// Protected so subclasses can check ownership; a missing row (null converts to 0) and a
		/// NULL or failing read (caught) all return 0.
		/// </summary>
		protected int GetItemOwner(int itemID)
		{
            DBCommand c = null;
			try
			{
				c = Command_GetItemOwner;
				c.Parameter(0).Value = itemID;

				return Convert.ToInt32(c.ExecuteScalar());
			}
			catch
			{
				return 0;
			}
			finally
			{
				if (cmdGetItemOwner != null)
				{
					cmdGetItemOwner.Dispose();
					cmdGetItemOwner = null;
				}
			}
		}
        #endregion
        #region Return to synchronization
        /// <summary>
        /// For local-only items this returns false and does nothing; for server items it returns
        /// true and marks the item New only when the current user owns it, so an owner mismatch
        /// still returns true.
        /// </summary>
        public virtual bool ReturnToSynchronization(int itemID, int parentID)
        {
            try
            {
                if (!DBConnection.IsFromServer(itemID))
                {
                    return false;
                }
                int owner;
                owner = GetItemOwner(itemID);
                // Because GetItemOwner returns 0 on failure, the item is only marked after a
                // failed read if the current user ID is also 0.
                if (owner == TSSession.CurrentSession.CurrentUserID)
                {
                    UpdatedItemsTrigger.SetUpdated(itemID, parentID, (int)UpdatedItemStatus.New);
                }
                return true;
            }
            catch
            {
                return false;
            }
        }
        #endregion
		/// <summary>
		/// Removes an item from synchronization and deletes it from the database 
        /// if it did not come from the server.
		/// </summary>
		/// <param name="itemID">Item ID</param>
		/// <param name="parentID">Parent ID</param>
		/// <returns>true if the item was not deleted yet, false otherwise,
		/// This way the users knows if it is needed to perform additional deletion 
		/// operations from synchronization when this method returns</returns>
        public virtual bool RemoveFromSynchronization(int itemID, int parentID)
		{
            try
            {
                // An item that did not come from the server is deleted outright and false is
                // returned, as the summary describes; nothing is sent to the trigger.
                if (!DBConnection.IsFromServer(itemID))
                {
                    ItemAdapter.Connection = Connection;
                    ItemAdapter.Delete(itemID);
                    return false;
                }

                int owner;
                owner = GetItemOwner(itemID);
                if (owner == TSSession.CurrentSession.CurrentUserID)
                {
                    // A server item is not deleted here; it is marked Deleted for synchronization
                    // and true tells the caller that further deletion steps remain.
                    UpdatedItemsTrigger.SetUpdated(itemID, parentID, (int)UpdatedItemStatus.Deleted);
                }
                return true;
            }
            catch
            {
                // An exception also returns false, the same value as a completed local delete.
                return false;
            }
		}
        /// <summary>
        /// Same flow as the two-argument overload, but passes classID through to
        /// ItemAdapter.Delete.
        /// </summary>
        public virtual bool RemoveFromSynchronization(int itemID, int classID, int parentID)
        {
            try
            {
                if (!DBConnection.IsFromServer(itemID))
                {
                    ItemAdapter.Delete(itemID, classID);
                    return false;
                }

                int owner;
                owner = GetItemOwner(itemID);
                if (owner == TSSession.CurrentSession.CurrentUserID)
                {
                    UpdatedItemsTrigger.SetUpdated(itemID, parentID, (int)UpdatedItemStatus.Deleted);
                }
                return true;
            }
            catch
            {
                return false;
            }
        }
        #endregion
        #region Item Bin
        /// <summary>
        /// Uses tsOlItem literally instead of TableName.
        /// </summary>
        const string SelectItemBin = "SELECT ItemBin FROM tsOlItem WHERE ItemID = ?";
        DBCommand cmdGetItemBin = null;
        private DBCommand Command_GetItemBin
		{
			get
			{
				cmdGetItemBin = Connection.CreateDBCommand(SelectItemBin);
				// Item ID
				cmdGetItemBin.AddParameter("ItemID", DbType.Int32);

				return cmdGetItemBin;
			}		
		}
        public byte[] GetItemBin(int id)
        {
            DBCommand c = null;
            try
            {
                c = Command_GetItemBin;
                c.Parameter(0).Value = id;
                object o = c.ExecuteScalar();

                // A missing row gives null, which casts to a null array; a DBNull column fails the
                // cast and the catch returns null, so null covers no row, NULL and error.
                byte[] res = (byte[])o;
                return res;
            }
            catch
            {
                return null;
            }
            finally
            {
                if (cmdGetItemBin != null)
                {
                    cmdGetItemBin.Dispose();
                    cmdGetItemBin = null;
                }
            }
        }
        #endregion
        #region Set Ol last modified
        DBCommand cmdSetOlLastModified = null;
        private DBCommand Command_SetOlLastModified
        {
            get
            {
                // The column name comes from OlItem and the statement is rebuilt on every read of
                // the property.
                string updateOlLastModifiedTime = "UPDATE tsOlItem SET " + OlItem.LastModificationTimeColName + " = ? WHERE ItemID = ?";
                cmdSetOlLastModified = Connection.CreateDBCommand(updateOlLastModifiedTime);
                // lastModificationDate / DateTime
                cmdSetOlLastModified.AddParameter("LastModificationTime", DbType.DateTime);
                // ItemID / int
                cmdSetOlLastModified.AddParameter("ItemID", DbType.Int32);
                
                return cmdSetOlLastModified;
            }
        }

        public void SetOlLastModified(DateTime date, int itemID)
        {
            DBCommand c = null;
            try
            {
                c = Command_SetOlLastModified;
                // Date goes first and item ID second, matching the order of the ? markers.
                c.Parameter(0).Value = date;
                c.Parameter(1).Value = itemID;
                c.ExecuteNonQuery();
            }
            catch
            {
            }
            finally
            {
                if (cmdSetOlLastModified != null)
                {
                    cmdSetOlLastModified.Dispose();
                    cmdSetOlLastModified = null;
                }
            }
        }
        #endregion
        #region Get Ol Last Modified
		DBCommand cmdGetOlLastModified = null;
        private DBCommand Command_GetOlLastModified
		{
			get
			{
                string selectOlLastModified = "SELECT " + OlItem.LastModificationTimeColName + " FROM tsOlItem WHERE ItemID = ?";
                cmdGetOlLastModified = Connection.CreateDBCommand(selectOlLastModified);
				// Item ID
				cmdGetOlLastModified.AddParameter("ItemID", DbType.Int32);

				return cmdGetOlLastModified;
			}		
		}

        /// <summary>
        /// DateTime.MaxValue.Date serves as the result for no row, a NULL column
        /// (Convert.ToDateTime throws on DBNull) or any error.
        /// </summary>
        public DateTime GetOlLastModified(int itemID)
        {
            DBCommand c = null;
            try
            {
                c = Command_GetOlLastModified;
                c.Parameter(0).Value = itemID;
                object o = c.ExecuteScalar();
                if (o == null)
                {
                    return DateTime.MaxValue.Date;
                }
                return Convert.ToDateTime(o);
            }
            catch
            {
                return DateTime.MaxValue.Date;
            }
            finally
            {
                if (cmdGetOlLastModified != null)
                {
                    cmdGetOlLastModified.Dispose();
                    cmdGetOlLastModified = null;
                }
            }
        }
        #endregion
        #region Is Read
        DBCommand cmdGetUnRead = null;
        private DBCommand Command_GetUnRead
		{
			get
			{
                // The column name comes from OlItem.UnReadColName; the stored value is returned as
                // read.
                string selectUnRead = "SELECT " + OlItem.UnReadColName + " FROM tsOlItem WHERE ItemID = ?";
                cmdGetUnRead = Connection.CreateDBCommand(selectUnRead);
				// Item ID
				cmdGetUnRead.AddParameter("ItemID", DbType.Int32);

				return cmdGetUnRead;
			}		
		}

        public bool GetUnRead(int itemID)
        {
            DBCommand c = null;
            try
            {
                c = Command_GetUnRead;
                c.Parameter(0).Value = itemID;
                // Convert.ToBoolean gives false for a null result (no row), and a DBNull value
                // throws into the catch, so false also covers missing data and errors.
                return Convert.ToBoolean(c.ExecuteScalar());
            }
            catch
            {
                return false;
            }
            finally
            {
                if (cmdGetUnRead != null)
                {
                    cmdGetUnRead.Dispose();
                    cmdGetUnRead = null;
                }
            }
        }
        #endregion
        #region Get EntryIDAndStoreIDAndType
        const string SelectEntryIDAndStoreIDAndTypeByItemID = "SELECT OlEntryID, OlStoreID , ItemType FROM {0}  WHERE ItemID = ?";
        DBCommand cmdGetEntryIDAndStoreIDAndType = null;
        private DBCommand Command_GetEntryIDAndStoreIDAndType
        {
            get
            {
                cmdGetEntryIDAndStoreIDAndType = Connection.CreateDBCommand(string.Format(SelectEntryIDAndStoreIDAndTypeByItemID, TableName));
                cmdGetEntryIDAndStoreIDAndType.AddParameter("ItemID", DbType.Int32);

                return cmdGetEntryIDAndStoreIDAndType;
            }
        }

        /// <summary>
        /// Outputs are reset to empty strings and Unknown before the query, so every early exit
        /// leaves these defaults.
        /// </summary>
        public void GetEntryIDAndStoreIDAndType(int itemID, ref string entryID, ref string storeID, ref Common.OutlookItemType type)
        {
            entryID = "";
            storeID = "";
            type = Common.OutlookItemType.Unknown;
            // Built outside the try, so an error while creating the command reaches the caller,
            // unlike in the other methods.
            DBCommand c = Command_GetEntryIDAndStoreIDAndType;
            try
            {
                c.Parameter(0).Value = itemID;
                ArrayList arr = null;
                try
                {
                    arr = c.ExecuteSingleRowReader();
                }
                catch (Exception)
                {
                    return;
                }

                // All three columns are required; a short row keeps the defaults set above.
                if (arr == null || arr.Count < 3)
                {
                    return;
                }

                entryID = Convert.ToString(arr[0]);
                storeID = Convert.ToString(arr[1]);
                // The stored integer is cast to the enum as is; a number with no named member is
                // kept unchanged.
                type = (Common.OutlookItemType)Convert.ToInt32(arr[2]);
            }
            catch
            {
            }
            finally
            {
                // Cleanup sits in the outer finally here, so it also runs after the early returns
                // inside try.
                if (cmdGetEntryIDAndStoreIDAndType != null)
                {
                    cmdGetEntryIDAndStoreIDAndType.Dispose();
                    cmdGetEntryIDAndStoreIDAndType = null;
                }
            }
        }
        #endregion
        #region Compare names
        /// <summary>
        /// Joins tsItems (I) with the Outlook table (T) to read the item name for the pair.
        /// </summary>
        const string SelectItemNameByEntryIDAndStoreID = "SELECT I.Name FROM tsItems I, {0} T WHERE I.ItemID = T.ItemID AND T.OlEntryID = ? AND T.OlStoreID = ?";
        DBCommand cmdCompareNames = null;
        private DBCommand Command_CompareNames
        {
            get
            {
                cmdCompareNames = Connection.CreateDBCommand(string.Format(SelectItemNameByEntryIDAndStoreID, TableName));
                cmdCompareNames.AddParameter("EntryID", DbType.String);
                cmdCompareNames.AddParameter("StoreID", DbType.String);

                return cmdCompareNames;
            }
        }
        /// <summary>
        /// Returns false only when a stored name exists and differs; no row or an error gives true.
        /// </summary>
        public bool CompareNames(string entryID, string storeID, string name)
        {
            DBCommand c = null;
            try
            {
                c = Command_CompareNames;
                c.Parameter(0).Value = entryID;
                c.Parameter(1).Value = storeID;
                object o = c.ExecuteScalar();
                // No matching row is treated as a match.
                if (o == null)
                {
                    return true;
                }
                // Ordinal, case-sensitive comparison: stored "Report" against "report" gives
                // false, and a NULL name converts to "" so it only matches an empty name.
                if (name == Convert.ToString(o))
                {
                    return true;
                }
                return false;
            }
            catch
            {
                return true;
            }
            finally
            {
                if (cmdCompareNames != null)
                {
                    cmdCompareNames.Dispose();
                    cmdCompareNames = null;
                }
            }
        }
        #endregion
    }
}
