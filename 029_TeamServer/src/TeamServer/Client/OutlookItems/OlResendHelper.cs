/*
 * Gathers the helpers that resend work shares. It loads an Outlook folder record, with a second
 * lookup through the folder adapter if the first fails. It checks whether an item still exists in
 * Outlook, and imports a missing item while recording or clearing its resend error. It tracks
 * which item IDs are already in a batch through the shared static list OlDataEvents.itemsInResend,
 * and saves a batch of item rows in one transaction. IsItemInResendList both tests and registers
 * an ID, so callers later release IDs through RemoveFromResendList. Most failures are logged and
 * become null, false or nothing, but SaveBatch rethrows.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Threading;
using TeamServer.Client.OutlookItems.OlData;
using TeamServer.Data;
using TeamServer.DataAdapters;
using TeamServer.Interfaces;
using TeamServer.Logger;
using TeamServer.Utils.SystemMonitor;
using Microsoft.Win32;

namespace TeamServer.Client.OutlookItems
{
    /// <summary>
    /// created to help with ReExport threads and single resend events, ContactsOutlookSynch....
    /// this class consolidates these methods in one shared place
    /// </summary>
    public class OlResendHelper
    {
        /// <summary>
        /// Any exception from OlFolder.GetFolder is logged and turned into null, so callers must
        /// test the result for null.
        /// </summary>
        public OlFolder GetOlFolder(int folderID, DBConnection conn)
        {
            OlFolder olFolder = null;
            try
            {
                olFolder = OlFolder.GetFolder(folderID, conn);
            }
            catch (Exception ex)
            {
                TSLogger.LogError("TeamServer.Client.OutlookItems.OlResendThread::GetOlFolder - OlFolder.GetFolder: FolderID = " + folderID, ex);
                olFolder = null;
            }
            return olFolder;
        }

        /// <summary>
        /// Tries folderID first and, only when that gives null, resolves the ID again from the
        /// folder's entry ID and store ID and tries once more. Example: a stale folderID 42 fails,
        /// GetItemID returns 57, and folder 57 is loaded.
        /// </summary>
        public OlFolder GetOlFolder(OlFolderAdapter folderAdapter, int folderID, string folderEntryID, string storeID, DBConnection conn)
        {
            OlFolder olFolder = GetOlFolder(folderID, conn);

            if (olFolder == null)
            {
                // Overwrites the parameter, so both the retry and its error log use the resolved
                // ID, whatever value GetItemID returns.
                folderID = folderAdapter.GetItemID(folderEntryID, storeID);
                try
                {
                    olFolder = OlFolder.GetFolder(folderID, conn);
                }
                catch (Exception ex)
                {
                    TSLogger.LogError("TeamServer.Client.OutlookItems.OlResendThread::GetOlFolder2 - OlFolder.GetFolder: FolderID = " + folderID, ex);
                    olFolder = null;
                }
            }
            return olFolder;
        }

        /// <summary>
        /// returns apprpriate item or null
        /// </summary>
        public object IsInOutlook(string entryID, string storeID)
        {
            object item;

            try
            {
                // Every exception from GetItemFromID, including the one for an item that no longer
                // exists, becomes null, so null means either "not found" or "lookup failed".
                item = OdSession.OlNS.GetItemFromID(entryID, storeID);
            }
            catch (Exception )
            {
                item = null;
            }
            return item;
        }

        /// <summary>
        /// An item OdSession already knows is returned at once, and its resend error is left
        /// untouched. Otherwise the item is imported and looked up again. A failing import, or an
        /// import after which the item still can't be found, records a resend error against
        /// folderID. A successful import clears the error only when handleDeletingErrors is set.
        /// </summary>
        public OdItem ImportShareLite(OlFolderAdapter olFolderAdapter, string entryID, string storeID, int folderID, bool handleDeletingErrors)
        {
            OdSession hitInfo = OdSession.Instance;
            OdItem odItem;

            odItem = hitInfo.GetOdItemFromID(entryID, storeID);
            if (odItem == null)
            {
                try
                {
                    hitInfo.ImportItem(entryID, storeID);
                    if (handleDeletingErrors)
                    {
                        olFolderAdapter.DeleteResendError(entryID, storeID);
                    }
                }
                catch (Exception ex)
                {
                    olFolderAdapter.UpdateResendError(entryID, storeID, folderID, OlFolderAdapter.ResendErrorNr);
                    TSLogger.LogError("TeamServer.Client.OutlookItems.OlResendThread.ImportShareLite/ImportItem entryID = " + entryID, ex);
                    return null;
                }
                // The item is fetched again because ImportItem gives back nothing that this method
                // uses.
                odItem = hitInfo.GetOdItemFromID(entryID, storeID);

                if (odItem == null)
                {
                    olFolderAdapter.UpdateResendError(entryID, storeID, folderID, OlFolderAdapter.ResendErrorNr);
                }


            }
            return odItem;
        }

        #region Resend errors


        /// <summary>
        /// Marks each item in values with a resend error for folderID, pausing
        /// TSSystemTimeMonitor.Delay between writes. The first exception ends the loop, so later
        /// items stay unmarked. Elements must be item_info, or the foreach cast throws.
        /// </summary>
        private void UpdateResendErrorsPack(OlFolderAdapter folderAdapter, ArrayList values, string storeID, int folderID)
        {
            try
            {
                foreach (item_info item in values)
                {
                    folderAdapter.UpdateResendError(item.EntryID, storeID, folderID, OlFolderAdapter.ResendErrorNr);
                    Thread.Sleep(TSSystemTimeMonitor.Delay);
                }
            }
            catch (Exception ex)
            {
                TSLogger.LogError("TeamServer.Client.OutlookItems.OlResendThread::UpdateResendErrorsPack", ex);
            }
        }

        /// <summary>
        /// Clears errors with the same loop but no pause. A failure stops at that item and is only
        /// logged.
        /// </summary>
        public void DeleteResendErrorsPack(OlFolderAdapter folderAdapter, ArrayList values, string storeID)
        {
            try
            {
                foreach (item_info item in values)
                {
                    folderAdapter.DeleteResendError(item.EntryID, storeID);
                }
            }
            catch (Exception ex)
            {
                TSLogger.LogError("TeamServer.Client.OutlookItems.OlResendThread::UpdateResendErrorsPack", ex);
            }
        }

        #endregion


        #region Batches

        /// <summary>
        /// A test-and-add under the shared list's lock. True means another batch already holds the
        /// ID. False means this call has just registered it, or an exception was logged. Example:
        /// the first call with "A" adds it and returns false, and later calls return true until "A"
        /// is removed.
        /// </summary>
        public bool IsItemInResendList(string shareLiteItemID)
        {
            try
            {
                lock (OlData.OlDataEvents.itemsInResend)
                {
                    if (OlData.OlDataEvents.itemsInResend.Contains(shareLiteItemID))
                    {
                        //item in batch - don't process it again
                        return true;
                    }
                    else
                    {
                        //add it to list
                        OlData.OlDataEvents.itemsInResend.Add(shareLiteItemID);
                    }
                }
                return false;
            }
            catch (Exception err)
            {
                TSLogger.LogError("OlResendThread/IsItemInResendList()", err);
                return false;
            }
        }

        /// <summary>
        /// Takes each item's ID, not its EntryID, out of the shared list under the same lock, so no
        /// other thread sees a half-updated list.
        /// </summary>
        public void RemoveFromResendList(ArrayList collection)
        {
            try
            {
                lock (OlDataEvents.itemsInResend)
                {
                    foreach (item_info item in collection)
                    {
                        if (OlData.OlDataEvents.itemsInResend.Contains(item.ID))
                        {
                            OlData.OlDataEvents.itemsInResend.Remove(item.ID);
                        }
                    }
                }
            }
            catch (Exception err)
            {
                TSLogger.LogError("OlResendThread/RemoveFromResendList(), collection", err);
            }
        }

        public void RemoveFromResendList(string id)
        {
            try
            {
                lock (OlDataEvents.itemsInResend)
                {
                    if (OlData.OlDataEvents.itemsInResend.Contains(id))
                    {
                        OlData.OlDataEvents.itemsInResend.Remove(id);
                    }
                }
            }
            catch (Exception err)
            {
                TSLogger.LogError("OlResendThread/RemoveFromResendList, string()", err);
            }
        }

        #endregion

        /// <summary>
        /// An empty DataSet returns 0 without opening a connection, so 0 can mean either that
        /// nothing was saved or that SaveBatch found no parent ID.
        /// </summary>
        public int SendBatch(int folderID, string folderEntryID, string storeID, DataSet dataSet, IItemAdapter itemLocalAdapter, OlFolderAdapter olFolderAdapter, DBConnection conn)
        {
            if (dataSet.Tables.Count == 0 || dataSet.Tables[0].Rows.Count == 0)
            {
                return 0;
            }
            int newFolderID = SaveBatch(folderID, folderEntryID, storeID, dataSet, itemLocalAdapter, olFolderAdapter, conn);

            return newFolderID;
        }


        private int SaveBatch(int folderID, string folderEntryID, string storeID, DataSet dataSet, IItemAdapter itemLocalAdapter, OlFolderAdapter olFolderAdapter, DBConnection conn)
        {
            int id;
            // Holding the global DBConnection.LockObject keeps other holders of that lock out from
            // open to commit or rollback.
            lock (DBConnection.LockObject)
            {
                try
                {
                    conn.Open(this);
                    conn.BeginTransaction(this, IsolationLevel.ReadUncommitted);

                    //here item on lite is still not saved, and we need it's id
                    id = olFolderAdapter.GetItemID(folderEntryID, storeID);
                    // With an ID of 0 the rows keep their own ParentID. Otherwise every row of the
                    // "tsItems" table, which must exist, is pointed at the looked-up folder item.
                    if (id != 0)
                    {
                        DataRowCollection rows = dataSet.Tables["tsItems"].Rows;
                        foreach (DataRow row in rows)
                        {
                            row["ParentID"] = id;
                        }
                    }
                    itemLocalAdapter.Update(dataSet);
                    conn.Commit(this);
                    conn.Close(this);
                    return id;
                }
                catch (Exception ex)
                {
                    // Any failure rolls back and closes the connection before the exception goes
                    // to the caller, so no transaction is left open.
                    conn.Rollback(this);
                    conn.Close(this);
                    throw ex;
               }
            }
        }
    }
}
