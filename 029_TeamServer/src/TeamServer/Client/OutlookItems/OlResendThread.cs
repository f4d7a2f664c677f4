/*
 * Resends the items of one Outlook folder on a background worker thread. Start passes six folder
 * settings, OnDoWork attaches the thread to the current session and unpacks them, and
 * ResendFunction opens the folder, narrows its items by an optional condition and a last-resend
 * date, sorts them by modification time and walks them one by one. Each valid item is imported,
 * turned into a DataSet through OlItem, given temporary negative IDs and merged into a batch of
 * one item class; ResendHelper.SendBatch gets the batch when the class changes, when it reaches
 * OlResend.PacketSize rows, and once after the loop. Each CanSleep call in ResendFunction pauses,
 * may block after Sleep until WakeUp or SleepTimeout, and is followed by a CancellationPending
 * check for Stop, while CancelResend queues a folder ID that ends only that folder's run. The
 * lazily built connection and adapters share one DBConnection, which OnRunWorkerCompleted
 * disposes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using OutlookProvider;
using Exception = System.Exception;
using TeamServer.Classes;
using TeamServer.Classes.Factory;
using TeamServer.Client.SDK;
using TeamServer.Configuration;
using TeamServer.Data;
using TeamServer.DataAdapters;
using TeamServer.Interfaces;
using TeamServer.Logger;
using TeamServer.Utils;
using TeamServer.Utils.SystemMonitor;

namespace TeamServer.Client.OutlookItems
{
    public class OlResendThread : System.ComponentModel.BackgroundWorker
    {
        #region declarations
        /// <summary>
        /// Shared by every instance because it is static. Add is called when an Outlook item or an
        /// imported share is obtained in the item loop, and Remove when one is disposed, so the
        /// collector can force a garbage collection once the count of live COM handles passes its
        /// thresholds of 756 and 1024.
        /// </summary>
        private static readonly HandleCollector handleCollector = new HandleCollector("HandleCollector#1", 756, 1024);

        #region private and internal
        /// <summary>
        /// Set when ResendFunction starts and whenever the server reports a new folder ID; reset to
        /// 0 after a full run, a folder cancel and at completion. It is volatile so CancelResend,
        /// called from another thread, reads the worker's latest value when deciding whether to
        /// queue a cancel.
        /// </summary>
        internal volatile int CurrentResendFolderID = 0;
        /// <summary>
        /// Like the store ID below, this is only cleared to empty in the code shown: after a full
        /// run, on a folder cancel and in OnRunWorkerCompleted.
        /// </summary>
        internal volatile string CurrentFolderEntryID = "";
        internal volatile string CurrentFolderStoreID = "";
        /// <summary>
        /// Set by Sleep and cleared either by WakeUp or by CanSleep once its wait ends, so one
        /// Sleep call causes at most one wait.
        /// </summary>
        private bool sleepPending;
        /// <summary>
        /// Use WaitOne to wait until the item is ontified.
        /// Use Set to notify a waiting thread.
        /// </summary>
        private System.Threading.AutoResetEvent resetEvent;
        /// <summary>
        /// Filled by RetrieveOutlookItemProps; an empty entryID tells the item loop to skip the
        /// item, and LastModifTime is the value written by WriteLastResend after a batch is sent.
        /// </summary>
        internal struct OutlookItemProps
        {
            public String entryID;
            public DateTime LastModifTime;
        };

        /// <summary>
        /// Decides if the thread can sleep or not - for TeamServer synchronization
        /// </summary>
        private void CanSleep()
        {
            // The fixed delay and DoEvents run on every call, before the pending-sleep check, so a
            // loop that calls CanSleep between Outlook calls is throttled even when no Sleep was
            // requested.
            System.Threading.Thread.Sleep(TSSystemTimeMonitor.Delay);
            System.Windows.Forms.Application.DoEvents();
            if (sleepPending)
            {
                // Returns when WakeUp sets the event or when SleepTimeout elapses; the result is
                // ignored, so both cases resume the same way. With a timeout of 300000 the worker
                // resumes after five minutes at most, and with Timeout.Infinite only WakeUp
                // resumes it.
                resetEvent.WaitOne(SleepTimeout, true);
                // Cleared here as well as in WakeUp so that, after a timeout, the next CanSleep
                // does not wait again until Sleep is called once more.
                sleepPending = false;
            }
        }
        #endregion private and internal

        #region properties and fields
        #region SleepTimeout
        /// <summary>
        /// Null until the getter first runs; the setter stores milliseconds here, already converted
        /// from minutes.
        /// </summary>
        private int? millisecondsTimeout = null;

        /// <summary>
        /// Sleep time for ResendThread
        /// </summary>
        public int SleepTimeout
        {
            get
            {
                if (!millisecondsTimeout.HasValue)
                {
                    // The settings value is stored and returned without conversion, so it is used
                    // as milliseconds by WaitOne, unlike the minutes taken by the setter.
                    millisecondsTimeout = TSSettingsEx.ThreadTimeout;
                }

                return millisecondsTimeout.Value;
            } 
            // The setter takes minutes, not milliseconds. A negative value becomes Timeout.Infinite,
            // so a sleep lasts until WakeUp, and any value above 30 is capped to 30. For example, 5
            // gives 300000 ms.
            set
            {
                if (value < 0)
                {
                    value = -1;
                }
                else if (value > 30)
                {
                    value = 30;
                }

                //from minutes to milliseconds
                millisecondsTimeout = value < 0 ? System.Threading.Timeout.Infinite : value * 60 * 1000; 
            }
        }
        #endregion SleepTimeout

        #region ResendHelper
        /// <summary>
        /// Created on first use and kept for the life of this worker, so its resend list carries
        /// over from one run to the next.
        /// </summary>
        private OlResendHelper resendHelper = null;
        private OlResendHelper ResendHelper
        {
            get
            {
                if (resendHelper == null)
                {
                    resendHelper = new OlResendHelper();
                }
                return resendHelper;
            }
        }
        #endregion ResendHelper

        #region Connection
        /// <summary>
        /// Created on first use and disposed and set to null in OnRunWorkerCompleted, so each run
        /// gets a fresh connection through the getter.
        /// </summary>
        private DBConnection connection;
        private DBConnection Connection
        {
            get
            {
                if (connection == null)
                {
                    connection = DBConnection.CreateConnection();
                }
                return connection;
            }
        }
        #endregion Connection

        #region OlFolderAdapter
        /// <summary>
        /// The adapter instance lives across runs, but its Connection is reassigned on every get,
        /// so after OnRunWorkerCompleted disposes the old connection the next get hands it the new
        /// one.
        /// </summary>
        private OlFolderAdapter olFolderAdapter = null;
        /// <summary>
        /// OlFolderAdapter instance
        /// </summary>
        public OlFolderAdapter OlFolderAdapter
        {
            get
            {
                if (olFolderAdapter == null)
                {
                    olFolderAdapter = new OlFolderAdapter();
                }
                olFolderAdapter.Connection = Connection;
                return olFolderAdapter;
            }
        }
        #endregion OlFolderAdapter

        #region OlItemAdapter
        /// <summary>
        /// Same pattern as OlFolderAdapter: one instance kept, Connection refreshed on each get so
        /// it never points at a disposed connection.
        /// </summary>
        private OlItemAdapter olItemAdapter = null;
        /// <summary>
        /// OlItemAdapter instance
        /// </summary>
        public OlItemAdapter OlItemAdapter
        {
            get
            {
                if (olItemAdapter == null)
                {
                    olItemAdapter = new OlItemAdapter();
                }
                olItemAdapter.Connection = Connection;
                return olItemAdapter;
            }
        }
        #endregion OlItemAdapter

        #region FileAdapter
        /// <summary>
        /// Obtained from ClassFactory for Class.File; the getter casts it to ItemAdapter to set the
        /// connection, so the factory must return an ItemAdapter-derived object or the get throws
        /// InvalidCastException.
        /// </summary>
        private IFileAdapter fileAdapter = null;
        /// <summary>
        /// FileAdapter instance
        /// </summary>
        public IFileAdapter FileAdapter
        {
            get
            {
                if (fileAdapter == null)
                {
                    fileAdapter = (IFileAdapter)ClassFactory.GetLocalDataAdapter(Class.File);
                }
                ((ItemAdapter)fileAdapter).Connection = Connection;
                return fileAdapter;
            }
        }
        #endregion FileAdapter
        #endregion properties and fields

        #endregion declarations

        #region construct

        /// <summary>
        /// Both flags must be on: ReportProgress at the end of a run throws
        /// InvalidOperationException without WorkerReportsProgress, and CancelAsync throws the same
        /// without WorkerSupportsCancellation. The event starts unsignalled, so the first wait in
        /// CanSleep blocks until WakeUp or the timeout.
        /// </summary>
        internal OlResendThread()
        {
            //notifiing thread
            this.WorkerReportsProgress = true;
            //allows user interface to cancel thread
            this.WorkerSupportsCancellation = true;

            resetEvent = new System.Threading.AutoResetEvent(false);
        }
        #endregion construct

        /// <summary>
        /// Ignored while a run is active, because RunWorkerAsync throws when the worker is busy.
        /// The list must hold six entries in this order: folder ID, entry ID, store ID, restrict
        /// condition, last resend date and the no-start-sync flag; any other count makes OnDoWork
        /// do nothing.
        /// </summary>
        internal void Start(
            System.Collections.ArrayList folderProp)
        {
            if (!this.IsBusy)
            {
                this.RunWorkerAsync(folderProp);
            }
        }

        /// <summary>
        /// Only sets CancellationPending; ResendFunction stops at its next check after CanSleep. A
        /// worker blocked in CanSleep is not woken by this, so the stop waits for WakeUp or
        /// SleepTimeout.
        /// </summary>
        internal void Stop()
        {
            this.CancelAsync();
        }

        /// <summary>
        /// Only raises the flag; the worker pauses at its next CanSleep call, not at once.
        /// </summary>
        internal void Sleep()
        {
            sleepPending = true;
        }
        
        /// <summary>
        /// Signals only when a sleep is pending. If this runs before the worker reaches WaitOne,
        /// the flag is cleared so CanSleep skips the wait, and the auto-reset event stays signalled
        /// until a later wait consumes it.
        /// </summary>
        internal void WakeUp()
        {
            if (sleepPending)
            {
                sleepPending = false;
                resetEvent.Set();
            }
        }

        #region folders
        /// <summary>
        /// Guards the cancel queue while the item loop reads and clears it.
        /// </summary>
        private object cancelLock = new object();
        /// <summary>
        /// Folder IDs queued by CancelResend. The loop checks it before each item: a match for the
        /// current folder ends that run, and any other IDs are discarded.
        /// </summary>
        private Queue<int> cancel = new Queue<int>();

        /// <summary>
        /// Thread callback
        /// </summary>
        protected sealed override void OnDoWork(System.ComponentModel.DoWorkEventArgs e)
        {
            // With no session the worker returns at once, before attaching or naming the thread,
            // and e.Result stays null.
            if (TSSession.CurrentSession == null)
            {
                return;
            }
            // Attached before any database or Outlook access, so all work below runs in the
            // session's context.
            TSSession.CurrentSession.AttachThreadToSession();
            
            // BackgroundWorker runs on thread-pool threads that may be reused; a thread's Name can
            // be set only once, so it is assigned only when still null.
            System.Threading.Thread.CurrentThread.Priority = System.Threading.ThreadPriority.Lowest;
            if (System.Threading.Thread.CurrentThread.Name == null)
                System.Threading.Thread.CurrentThread.Name = Functions.GetUniqueThreadName("ResendThread_");

            // Every exception, including those rethrown by ResendFunction after logging, is
            // swallowed here, so RunWorkerCompleted never sees an Error from this worker.
            try
            {
                ArrayList folderProp = e.Argument as ArrayList;
                // Convert maps null entries to 0, an empty string or false, so a null entry does
                // not throw here; a list of any other length is ignored.
                if ((folderProp != null) && (folderProp.Count == 6))
                {
                    this.ResendFunction(
                        Convert.ToInt32(folderProp[0]),
                        Convert.ToString(folderProp[1]),
                        Convert.ToString(folderProp[2]),
                        Convert.ToString(folderProp[3]),
                        Convert.ToString(folderProp[4]),
                        Convert.ToBoolean(folderProp[5]),
                        e);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Adds nothing to the base behaviour; progress is raised to handlers unchanged.
        /// </summary>
        protected override void OnProgressChanged(System.ComponentModel.ProgressChangedEventArgs e)
        {
            base.OnProgressChanged(e);
        }

        /// <summary>
        /// Runs after every run, whether it finished, returned early or was cancelled. The
        /// connection is disposed and nulled so the lazy getter builds a new one next time, the
        /// folder identity is cleared, and memory is freed after handlers have run.
        /// </summary>
        protected override void OnRunWorkerCompleted(System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            if (connection != null)
            {
                connection.Dispose();
                connection = null;
            }
            this.CurrentResendFolderID = 0;
            this.CurrentFolderEntryID = "";
            this.CurrentFolderStoreID = "";
            base.OnRunWorkerCompleted(e);

            TSSystemMemory.FreePhysicalMemory();
        }

        /// <summary>
        /// Works in phases: load the local folder, open the Outlook folder, restrict, sort, then
        /// loop over items building and sending batches, and finish with a full progress report and
        /// a reset of the folder's resend condition. Each phase is followed by CanSleep and a
        /// CancellationPending check that sets e.Cancel and returns; the finally block releases the
        /// folder, dataset, batch list, MAPI folder and item adapter on every exit.
        /// </summary>
        private void ResendFunction(
            int folderID,
            string folderEntryID,
            string storeID,
            string condition,
            string lastResendDate,
            bool noStartSyncAfterResend,
            System.ComponentModel.DoWorkEventArgs e)
        {
            // Lets completion handlers get the folder settings back; when the run ends with
            // e.Cancel set, reading Result in RunWorkerCompletedEventArgs throws
            // InvalidOperationException.
            e.Result = e.Argument;
            this.CanSleep();
            if (this.CancellationPending)
            {
                e.Cancel = true;
                return;
            }

            // Published before any slow Outlook call so CancelResend can match this folder from
            // the start of the run.
            this.CurrentResendFolderID = folderID;
            OlFolder folder = null;
            OutlookProvider.MAPIFolder mapiFolder = null;
            // The same connection the adapter properties hand out, so folder, item and file
            // adapters and the batch adapters all work on one DBConnection.
            DBConnection conn = Connection;
            IFileAdapter fileAdapter = null;
            ItemAdapter itemAdapter = null;
            // Holds the merged rows of the batch being built; it is cleared and reset after every
            // send so the next batch starts with no tables.
            DataSet resDataSet = new DataSet();
            // Records an item_info with share ID and entry ID for each item merged into the
            // current batch, so those IDs can be removed from the resend list after a send or in
            // the finally block.
            ArrayList batchItemsInfo = new ArrayList();

            try
            {
                DateTime startTS = DateTime.Now;
                OlFolderAdapter folderAdapter = this.OlFolderAdapter;
                OlItemAdapter itemAdapt = this.OlItemAdapter;
                fileAdapter = this.FileAdapter;

                // A null folder ends the run before anything is marked, so the resend condition
                // stays as it was.
                folder = ResendHelper.GetOlFolder(folderAdapter, folderID, folderEntryID, storeID, conn);
                if (folder == null)
                {
                    if (TSSettingsEx.LogEnabled)
                        TSLogger.LogData("TeamServer.Client.OutlookItems.OlResendThread::ResendFunction", "GetOlFolder - folder == null: FolderID = " + folderID);
                    return;
                }
                // When the folder record found has a different ID than requested, the ItemID of
                // its generic folder is used from here on, and published as the current folder.
                if (folder.ID != folderID)
                {
                    folderID = ((TeamServer.Classes.TSItem)folder.genFolder).ItemID;
                    this.CurrentResendFolderID = folderID;
                }
                CanSleep();
                if (this.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }

                OutlookProvider.Items items = null;
                try
                {
                    // Opens the Outlook folder by entry and store ID. On success any recorded
                    // folder error is cleared; on failure the error is recorded and the worker
                    // pauses one second before returning without resetting the resend condition.
                    mapiFolder = OlData.OdSession.OlNS.GetFolderFromID(folderEntryID, storeID);
                    items = mapiFolder.Items;
                    OlResend.RemoveFolderError(folderID);
                    System.Threading.Thread.Sleep(TSSystemTimeMonitor.Delay);
                }
                catch (Exception ex)
                {
                    TSLogger.LogError("TeamServer.Client.OutlookItems.OlResendThread::ResendFunction/mapiFolder - FolderID = " + folderID, ex);
                    OlResend.AddFolderError(folderID);
                    System.Threading.Thread.Sleep(1000);
                    return;
                }
                CanSleep();
                if (this.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }

                if (TSSettingsEx.LogEnabled)
                {
                    TSLogger.LogData("TeamServer.Client.OutlookItems.OlResendThread::ResendFunction/StartRestrict",
                        DateTime.Now.ToLongTimeString() + " ; FolderID = " + folderID + " ; Folder Name = " + folder.Name + " ; Items Count = " + items.Count);
                }

                // Keeps the text of whichever restrict was last attempted so the catch below logs
                // it; "Undefined" means neither filter was tried.
                string conditionText = "Undefined";
                try
                {
                    // A condition of five characters or fewer is ignored, so "abc" leaves items
                    // unfiltered. When both filters apply, the date restrict below runs on the
                    // result of this one.
                    if (!String.IsNullOrEmpty(condition) && condition.Length > 5)
                    {
                        conditionText = condition;
                        items = items.Restrict(conditionText);
                        System.Threading.Thread.Sleep(TSSystemTimeMonitor.Delay);

                        if (TSSettingsEx.LogEnabled)
                        {
                            TSLogger.LogData("TeamServer.Client.OutlookItems.OlResendThread::ResendFunction/RestrictCondition",
                                DateTime.Now.ToLongTimeString() + " ; " + "Condition = " + condition + " ; " +
                                "FolderID = " + folderID + " ; Folder Name = " + folder.Name + " ; Items Count = " + items.Count);
                        }
                    }
                    if (!String.IsNullOrEmpty(lastResendDate))
                    {
                        // Limits items to those whose LastModificationTime is at or after
                        // lastResendDate; the date text is inserted between the quotes exactly as
                        // received.
                        conditionText = "[pairs][and][LastModificationTime,>=,and]'" + lastResendDate + "'";
                        System.Threading.Thread.Sleep(TSSystemTimeMonitor.Delay);

                        if (TSSettingsEx.LogEnabled)
                            TSLogger.LogDebug("TeamServer.Client.OutlookItems.OlResendThread::ResendFunction", "Condition =" + conditionText);

                        items = items.Restrict(conditionText);
                        System.Threading.Thread.Sleep(TSSystemTimeMonitor.Delay);

                        if (TSSettingsEx.LogEnabled)
                        {
                            TSLogger.LogData("TeamServer.Client.OutlookItems.OlResendThread::ResendFunction/RestrictLastResendDate",
                                DateTime.Now.ToLongTimeString() + " ; " + "LastResendDate = " + lastResendDate + " ; " +
                                "FolderID = " + folderID + " ; Folder Name = " + folder.Name + " ; Items Count = " + items.Count);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A failed restrict ends the run without cancelling and without resetting the
                    // resend condition, so the folder keeps its pending resend state.
                    TSLogger.LogError("TeamServer.Client.OutlookItems.OlResendThread::ResendFunction/Restrict ; Condition = " + conditionText, ex);
                    return;
                }
                CanSleep();
                if (this.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }

                try
                {
                    // Items are visited in modification-time order, which makes the time written
                    // by WriteLastResend after each send follow the loop's progress. A failed sort
                    // is only logged and the loop runs over the unsorted items.
                    items.Sort("LastModificationTime", null);
                    System.Threading.Thread.Sleep(TSSystemTimeMonitor.Delay);

                    if (TSSettingsEx.LogEnabled)
                    {
                        TSLogger.LogData("TeamServer.Client.OutlookItems.OlResendThread::ResendFunction/Sort",
                            DateTime.Now.ToLongTimeString() + " ; " +
                            "FolderID = " + folderID + " ; Folder Name = " + folder.Name);
                    }
                }
                catch (Exception ex)
                {
                    TSLogger.LogError("TeamServer.Client.OutlookItems.OlResendThread::ResendFunction/Sort after Restrict ;", ex);
                }
                CanSleep();
                if (this.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }

                // k is the item's position in the current batch, reset to 0 after each send; count
                // is the number of items visited, including skipped ones, and becomes -1 on a
                // folder cancel; localItemID hands out negative IDs for custom property rows, -1,
                // -2 and so on, across the whole run.
                int k = 0;
                int count = 0;
                int localItemID = -1;

                // An empty folder with the no-start-sync flag just resets its resend condition.
                // Without the flag an empty folder goes on to the final progress report and reset
                // below.
                if (items.Count == 0 && noStartSyncAfterResend)
                {
                    folderAdapter.ResetResendConditionAndLastResend(folderID);
                    if (TSSettingsEx.LogEnabled)
                    {
                        TSLogger.LogData("TeamServer.Client.OutlookItems.OlResendThread::ResendFunction/ResetResendConditionAndLastResend ItemsCount = 0 && NoStartSyncAfterResend so return;", "FolderID = " + folderID.ToString());
                    }
                    return;
                }
                OlData.OdItem ShareProvider = null;
                OlItem olItem = null;

                OlResendThread.OutlookItemProps outlookItemProps = new OlResendThread.OutlookItemProps();

                double avgResItemTime = 0;
                double avgSendTime = 0;
                long tcAvg = 0;
                long tcSendAvg = 0;
                // 0 means no item class has been seen yet, so the first item never triggers a
                // class-change send.
                int intLastClassID = 0;

                // The Outlook collection is 1-based, and items.Count is read again on each pass.
                for (var i = 1; i <= items.Count; i++)
                {
                    CanSleep();
                    if (this.CancellationPending)
                    {
                        e.Cancel = true;
                        return;
                    }
                    TimeSpan itemStartTS = new TimeSpan(DateTime.Now.Ticks);
                    count++;

                    // A match breaks the loop rather than returning, so rows already collected are
                    // still sent and the final progress and reset below still run; e.Cancel stays
                    // false in that case.
                    lock (cancelLock)
                    {
                        if (cancel.Contains(folderID))
                        {
                            cancel.Clear();

                            this.CurrentResendFolderID = 0;
                            this.CurrentFolderEntryID = "";
                            this.CurrentFolderStoreID = "";

                            count = -1;

                            this.CancelAsync();
                            break;
                        }
                        else if (cancel.Count > 0)
                        {
                            cancel.Clear();
                        }
                    }

                    OutlookProvider.BaseItem baseItem = null;

                    try
                    {
                        // An item that cannot be fetched is logged and skipped; the collector is
                        // counted only after a successful fetch.
                        baseItem = items[i];
                        handleCollector.Add();
                    }
                    catch (Exception ex)
                    {
                        TSLogger.LogError("ResendFunction/ getting item", ex);
                        continue;
                    }

                    // Returns an empty entryID for item types it does not handle or when reading
                    // fails, which skips the import below.
                    outlookItemProps = RetrieveOutlookItemProps(folderAdapter, baseItem, storeID, folderID);

                    //if item valid
                    if (!String.IsNullOrEmpty(outlookItemProps.entryID))
                    {
                        // Returns null when the item cannot be imported; the item is then passed
                        // over without building a row.
                        ShareProvider = ResendHelper.ImportShareLite(folderAdapter, outlookItemProps.entryID, storeID, folderID, false);
                        handleCollector.Add();

                        this.CanSleep();
                        if (this.CancellationPending)
                        {
                            e.Cancel = true;
                            return;
                        }

                        if (TSSettingsEx.LogEnabled)
                        {
                            TSLogger.LogDebug("OlResendThread.ResendFunction/ImportShareLite", "entryID = " + outlookItemProps.entryID +
                                                                     " StoreID = " + storeID + "FolderID = " + folderID);
                        }

                        if (ShareProvider != null)
                        {
                            try
                            {
                                string shareID = ShareProvider.ID;
                                // An item whose share ID is already in the helper's resend list is
                                // not converted again. When GetItemForResend gives null, the ID is
                                // removed from the list so a later pass can try it.
                                if (!ResendHelper.IsItemInResendList(shareID))
                                {
                                    //resend item to olItem
                                    olItem = OlItem.GetItemForResend(folder, ShareProvider, baseItem, itemAdapt, folderAdapter);

                                    this.CanSleep();
                                    if (this.CancellationPending)
                                    {
                                        e.Cancel = true;
                                        return;
                                    }

                                    if (TSSettingsEx.LogEnabled)
                                    {
                                        TSLogger.LogData("OlResendThread.ResendFunction/OlDataEvents_ItemResend success", "entryID = " + outlookItemProps.entryID +
                                                                                 " StoreID = " + storeID + "FolderID = " + folderID);
                                    }

                                    if (olItem == null)
                                    {
                                        ResendHelper.RemoveFromResendList(shareID);
                                        if (TSSettingsEx.LogEnabled)
                                        {
                                            TSLogger.LogData("OlResendThread.ResendFunction/olItem is null", "entryID = " + outlookItemProps.entryID);
                                        }
                                    }
                                    else
                                    {
                                        // A batch holds rows of a single class only. When the
                                        // class changes, the collected rows are sent with an
                                        // adapter for the previous class, and the batch starts again
                                        // with k set to 0.
                                        if (intLastClassID != 0 && intLastClassID != olItem.ClassID)
                                        {
                                            if (itemAdapter != null)
                                            {
                                                itemAdapter.Dispose();
                                            }
                                            // The factory is asked for the class ID held before
                                            // the current item, because resDataSet still holds
                                            // only that class's rows.
                                            itemAdapter = (ItemAdapter)ClassFactory.GetLocalDataAdapter(intLastClassID);
                                            itemAdapter.Connection = conn;
                                            itemAdapter.DoNotCheckPermissions = true;

                                            int newFolderID = 0;
                                            try
                                            {
                                                // SendBatch returns a folder ID; a nonzero one that
                                                // differs from the current ID replaces it, and the
                                                // local folder is reloaded for that ID.
                                                newFolderID = ResendHelper.SendBatch(folderID, folderEntryID, storeID, resDataSet, itemAdapter, folderAdapter, conn);

                                                if (newFolderID != 0 && newFolderID != folderID)
                                                {
                                                    folderID = newFolderID;
                                                    this.CurrentResendFolderID = newFolderID;
                                                    if (folder != null)
                                                    {
                                                        folder.Dispose(true);
                                                    }
                                                    folder = ResendHelper.GetOlFolder(folderAdapter, newFolderID, folderEntryID, storeID, conn);
                                                }
                                                // Written under the shared connection lock. The time
                                                // stored is that of the current item, whose rows are
                                                // merged only after this send.
                                                lock (DBConnection.LockObject)
                                                {
                                                    folderAdapter.WriteLastResend(folderID, outlookItemProps.LastModifTime);
                                                }
                                            }
                                            catch (Exception)
                                            {
                                                // A failed send records the error against the
                                                // current item's entry ID; the batch is still
                                                // cleared below, so its rows are not retried in this
                                                // run.
                                                folderAdapter.UpdateResendError(outlookItemProps.entryID, storeID, folderID, OlFolderAdapter.ResendErrorNr);
                                            }

                                            // Clear removes the rows and Reset removes the tables
                                            // and schema, so the next Merge builds tables for the
                                            // new class from scratch.
                                            resDataSet.Clear();
                                            resDataSet.Reset();
                                            ResendHelper.RemoveFromResendList(batchItemsInfo);
                                            batchItemsInfo.Clear();
                                            itemAdapter.Dispose();
                                            itemAdapter = null;

                                            k = 0;
                                            TSSystemMemory.FreePhysicalMemory();
                                        }
                                        
                                        intLastClassID = olItem.ClassID;
                                        DataSet newDataSet = olItem.GetDataSetAndPrepare(fileAdapter);

                                        // An ItemID of 0 gets a temporary negative ID unique
                                        // within the batch: the first item after a send, with k at
                                        // 0, gets -1, the next -2. AcceptChanges comes first
                                        // because SetAdded works only on an Unchanged row, and
                                        // SetAdded makes the row be treated as an insert.
                                        DataRow tsItem = newDataSet.Tables["tsItems"].Rows[0];
                                        if (Convert.ToInt32(tsItem["ItemID"]) == 0)
                                        {
                                            tsItem["ItemID"] = -(k + 1);
                                            tsItem.AcceptChanges();
                                            tsItem.SetAdded();

                                            // The class table's A7_ItemID gets the same temporary
                                            // ID so its row stays linked to the tsItems row.
                                            ClassInfo classInfo = ClassFactory.GetClassInfo(olItem.ClassID);
                                            if (newDataSet.Tables.Contains(classInfo.TableName))
                                            {
                                                DataTable table = newDataSet.Tables[classInfo.TableName];
                                                tsItem = table.Rows[0];
                                                tsItem["A7_ItemID"] = -(k + 1);
                                                tsItem.AcceptChanges();
                                                tsItem.SetAdded();
                                            }
                                        }

                                        // Deleted rows are skipped because reading their values
                                        // throws DeletedRowInaccessibleException; each remaining
                                        // attachment takes its BodyID as EntryID.
                                        DataRowCollection attachmentRows = newDataSet.Tables["tsAttachments"].Rows;
                                        foreach (DataRow rowAtt in attachmentRows)
                                        {
                                            if (rowAtt.RowState != DataRowState.Deleted)
                                            {
                                                rowAtt["EntryID"] = rowAtt["BodyID"];
                                            }
                                        }
                                        // Custom property rows get EntryIDs from localItemID,
                                        // which keeps decreasing across batches, so two batches
                                        // never reuse the same value.
                                        DataRowCollection propertiesRows = newDataSet.Tables["tsCustomProperties"].Rows;
                                        foreach (DataRow rowProp in propertiesRows)
                                        {
                                            if (rowProp.RowState != DataRowState.Deleted)
                                            {
                                                rowProp["EntryID"] = localItemID--;
                                            }
                                        }
                                        // The item's rows join the batch and its own DataSet is
                                        // released at once, keeping only one copy in memory.
                                        resDataSet.Merge(newDataSet);
                                        newDataSet.Clear();
                                        newDataSet.Dispose();
                                        newDataSet = null;
                                        try
                                        {
                                            // A failure here is logged and rethrown to the
                                            // per-item catch below, which records a resend error
                                            // for the item.
                                            batchItemsInfo.Add(new item_info(shareID, outlookItemProps.entryID));
                                        }
                                        catch(Exception ex)
                                        {
                                            TSLogger.LogError("OlResendThread.resendFunction (batchItemsInfo.Add) ", ex);
                                            throw ex;
                                        }
                                        ((TSGenericObject)olItem).Dispose();
                                        olItem = null;
                                    }

                                    try
                                    {
                                        // Progress is reported for every tenth visited item,
                                        // counting skipped ones, but only when that item passed
                                        // the resend-list check. ResendStatus returns the folder
                                        // ID to use; if it differs from the published ID, or the
                                        // loaded folder reports a different ID, the folder is
                                        // reloaded.
                                        if (count % 10 == 0)
                                        {
                                            folderID = ResendStatus.OnResendProgress(folderID, folderEntryID, storeID, count, items.Count, false, folderAdapter);
                                            int changedFolderID = 0;
                                            if (this.CurrentResendFolderID != folderID)
                                            {
                                                changedFolderID = folderID;
                                            }
                                            else if (((TSGenericClass)folder.genFolder).CurrentRow != null && folder.ID != folderID)
                                            {
                                                changedFolderID = folder.ID;
                                            }

                                            if (changedFolderID != 0)
                                            {
                                                if (folder != null)
                                                {
                                                    folder.Dispose(true);
                                                    folder = null;
                                                }
                                                folderID = changedFolderID;
                                                folder = ResendHelper.GetOlFolder(folderAdapter, folderID, folderEntryID, storeID, conn);
                                                this.CurrentResendFolderID = folderID;
                                            }
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        TSLogger.LogError("TeamServer.Client.OutlookItems.OlResendThread::ResendFunction/OnResendProgress", ex);
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                // Any failure in converting one item is recorded and logged, each
                                // in its own try so neither can escape, and the item's OlItem is
                                // released; the loop then goes on with the next item.
                                try
                                {
                                    folderAdapter.UpdateResendError(outlookItemProps.entryID, storeID, folderID, OlFolderAdapter.ResendErrorNr);
                                }
                                catch { }

                                try
                                {
                                    TSLogger.LogError(
                                            "TeamServer.Client.OutlookItems.OlResendThread::ResendFunction,onItemResend EntryID: " + ShareProvider.EntryID +
                                            " ; Folder Name = " + folder.Name + " ; Folder EntryID = " + folder.EntryID, ex);
                                }
                                catch { }

                                if (olItem != null)
                                {
                                    ((TSGenericObject)olItem).Dispose();
                                    olItem = null;
                                }
                            }
                            //release object
                            OlData.OdSession.Dispose(ShareProvider);
                            // The share is released after both the success and failure paths, and
                            // the collector count is lowered to match.
                            ShareProvider = null;
                            handleCollector.Remove();
                        }
                        //release object from items collection
                        if (baseItem != null)
                        {
                            baseItem.Dispose();
                            baseItem = null;
                            handleCollector.Remove();
                        }
                    }

                    var itemEndTS = new TimeSpan(DateTime.Now.Ticks);
                    // A running average of per-item time in ticks, with tcAvg as its sample count.
                    avgResItemTime = TSDebugHelper.GetAvg(avgResItemTime, (itemEndTS).Add(-itemStartTS).Ticks, ++tcAvg);

                    // Sends when the first table of the merged set reaches OlResend.PacketSize
                    // rows. The adapter built here is kept and reused for later size-based sends
                    // while the class stays the same; a class change disposes it.
                    if (resDataSet.Tables.Count > 0
                        && resDataSet.Tables[0].Rows.Count >= OlResend.PacketSize)
                    {
                        var lastSendStart = new TimeSpan(DateTime.Now.Ticks);
                        if (itemAdapter == null && intLastClassID != 0)
                        {
                            itemAdapter = (ItemAdapter)ClassFactory.GetLocalDataAdapter(intLastClassID);
                            itemAdapter.Connection = conn;
                            itemAdapter.DoNotCheckPermissions = true;
                        }
                        try
                        {
                            // Same handling as the class-change send: a new folder ID reloads the
                            // folder, then the last resend time is written under the connection
                            // lock.
                            int newFolderID = ResendHelper.SendBatch(folderID, folderEntryID, storeID, resDataSet, itemAdapter, folderAdapter, conn);
                                
                            if ((newFolderID != 0) && (newFolderID != folderID))
                            {
                                folderID = newFolderID;
                                this.CurrentResendFolderID = newFolderID;
                                if (folder != null)
                                {
                                    folder.Dispose(true);
                                    folder = null;
                                }
                                folder = ResendHelper.GetOlFolder(folderAdapter, newFolderID, folderEntryID, storeID, conn);
                            }

                            System.Threading.Thread.Sleep(TSSystemTimeMonitor.Delay);
                            
                            lock (DBConnection.LockObject)
                            {
                                folderAdapter.WriteLastResend(folderID, outlookItemProps.LastModifTime);
                            }
                        }
                        catch (Exception)
                        {
                            // As for the class-change send, a failure marks the current item and
                            // the batch is still cleared.
                            folderAdapter.UpdateResendError(outlookItemProps.entryID, storeID, folderID, OlFolderAdapter.ResendErrorNr);
                        }
                        k = 0;
                        var tcaSendEnd = new TimeSpan(DateTime.Now.Ticks);
                        avgSendTime = TSDebugHelper.GetAvg(avgSendTime, tcaSendEnd.Add(-lastSendStart).Ticks, ++tcSendAvg);    
                        resDataSet.Clear();
                        resDataSet.Reset();
                        ResendHelper.RemoveFromResendList(batchItemsInfo);
                        batchItemsInfo.Clear();
                        TSSystemMemory.FreePhysicalMemory();
                    }
                    // k is 0 after the run's first item and after each send, so progress is also
                    // reported at those points. For example, after the first item k is 0, progress
                    // is reported and k becomes 1, so the next new item gets ID -2.
                    if (k == 0)
                    {
                        // Only logged: count can pass items.Count when the collection shrinks
                        // while the loop runs.
                        if (count > items.Count)
                        {
                            if (TSSettingsEx.LogEnabled)
                            {
                                TSLogger.LogData("TeamServer.Client.OutlookItems.OlResendThread::ResendFunction/Count > Total",
                                    "count = " + count + " > total = " + items.Count + " ; Items.Count = " + items.Count + " ; FolderID = " + folderID + " ; Folder Name = " + folder.Name);
                            }
                        }
                        try
                        {
                            folderID = ResendStatus.OnResendProgress(folderID, folderEntryID, storeID, count, items.Count, false, folderAdapter);
                            int changedFolderID = 0;
                            if (this.CurrentResendFolderID != folderID)
                            {
                                changedFolderID = folderID;
                            }
                            else if (((TSGenericClass)folder.genFolder).CurrentRow != null && folder.ID != folderID)
                            {
                                changedFolderID = folder.ID;
                            }

                            if (changedFolderID != 0)
                            {
                                if (folder != null)
                                {
                                    folder.Dispose(true);
                                    folder = null;
                                }
                                folderID = changedFolderID;
                                folder = ResendHelper.GetOlFolder(folderAdapter, folderID, folderEntryID, storeID, conn);
                                this.CurrentResendFolderID = folderID;
                            }
                        }
                        catch (Exception ex)
                        {
                            TSLogger.LogError("TeamServer.Client.OutlookItems.OlResendThread::ResendFunction/OnResendProgress", ex);
                        }
                    }
                    k++;
                }
                // After the loop, including after a folder cancel, the rows left in resDataSet are
                // sent with an adapter for the last class seen.
                if (itemAdapter == null && intLastClassID != 0)
                {
                    itemAdapter = (ItemAdapter)ClassFactory.GetLocalDataAdapter(intLastClassID);
                    itemAdapter.Connection = conn;
                    itemAdapter.DoNotCheckPermissions = true;
                }
                if (resDataSet.Tables.Count > 0)
                {
                    if (resDataSet.Tables[0].Rows.Count > 0)
                    {
                        try
                        {
                            int newFolderID = ResendHelper.SendBatch(folderID, folderEntryID, storeID, resDataSet, itemAdapter, folderAdapter, conn);
                            // Here only the ID is replaced; the loaded folder object is not
                            // reloaded.
                            if (newFolderID != 0 && newFolderID != folderID)
                            {
                                folderID = newFolderID;
                                this.CurrentResendFolderID = folderID;
                            }
                        }
                        catch (Exception)
                        {
                            folderAdapter.UpdateResendError(outlookItemProps.entryID, storeID, folderID, OlFolderAdapter.ResendErrorNr);
                        }
                    }
                }
                System.Threading.Thread.Sleep(TSSystemTimeMonitor.Delay);

                try
                {
                    // The 100 percent report goes out only for a non-empty folder; the final
                    // ResendStatus call passes the inverse of the no-start-sync flag.
                    int totalCount = items.Count;
                    if (totalCount != 0)
                    {
                        this.ReportProgress(
                            (int)Convert.ChangeType(100, typeof(int)),
                            new int[]
                            {
                                totalCount,
                                totalCount,
                                0
                            });
                    }

                    folderID = ResendStatus.OnResendProgress(folderID, folderEntryID, storeID, totalCount, totalCount, !noStartSyncAfterResend, folderAdapter);
                    System.Threading.Thread.Sleep(TSSystemTimeMonitor.Delay);
                }
                catch (Exception ex)
                {
                    TSLogger.LogError("TeamServer.Client.OutlookItems.OlResendThread::ResendFunction/OnResendProgress,Full", ex);
                }
                DateTime ts2 = DateTime.Now;
                TimeSpan diff = ts2.Subtract(startTS);
                if (TSSettingsEx.LogEnabled)
                {
                    TSLogger.LogData("TeamServer.Client.OutlookItems.OlResendThread::ResendFunction/Statistics",
                                      "Time: " + diff.Hours + " h " + diff.Minutes + " m " + diff.Seconds + " s " + diff.Milliseconds + " ms" +
                                      " ; Total Items Count = " + items.Count + " ; FolderID = " + folderID + " ; Folder Name = " + folder.Name);
                }
                // Reached only when the run gets through the loop, so early returns and
                // cancellations leave the resend condition and last resend date in place for the
                // folder.
                folderAdapter.ResetResendConditionAndLastResend(folderID);
                if (TSSettingsEx.LogEnabled)
                {
                    TSLogger.LogData("TeamServer.Client.OutlookItems.OlResendThread::ResendFunction/ResetResendConditionAndLastResend", "FolderID = " + folderID.ToString());
                }
                // Cleared here as well as at completion, so the folder stops being current before
                // RunWorkerCompleted handlers run.
                this.CurrentResendFolderID = 0;
                this.CurrentFolderEntryID = "";
                this.CurrentFolderStoreID = "";
                OlData.OdSession.Dispose(items);
                items = null;
            }
            catch (Exception ex)
            {
                // Logged and rethrown; OnDoWork then swallows it, but the finally block below
                // still releases everything.
                TSLogger.LogError("TeamServer.Client.OutlookItems.OlResendThread::ResendFunction", ex);
                throw ex;
            }
            finally
            {
                // Runs on every exit, including each cancellation return.
                if (folder != null)
                {
                    folder.Dispose(true);
                    folder = null;
                }

                // IDs of items in a batch that was never sent are removed from the helper's resend
                // list, so a later run on this worker does not skip them.
                ResendHelper.RemoveFromResendList(batchItemsInfo);
                resDataSet.Dispose();
                resDataSet = null;
                batchItemsInfo.Clear();
                batchItemsInfo = null;

                if (mapiFolder != null)
                {
                    OlData.OdSession.Dispose(mapiFolder);
                    mapiFolder = null;
                }
                if (itemAdapter != null)
                {
                    itemAdapter.Dispose();
                    itemAdapter = null;
                }
            }
        }

        /// <summary>
        /// Updates ParentID to actual ID if item was local added
        /// </summary>
        private void UpdateParentID(int oldID, int newID)
        {
            // Acts only when a temporary negative ID is replaced by a positive one: from -3 to
            // 1205 the tsItems ParentID values are updated, while an old ID of 0 or above, or a
            // new ID of 0 or below, does nothing.
            if (oldID < 0 && newID > 0)
            {
                if (TSSettingsEx.LogEnabled)
                {
                    TSLogger.LogData("OlResendThread::updateParentID", "Update ParentID from " + oldID.ToString() + " to " + newID.ToString());
                }
                SynchronizationAdapter syncAdapter = new SynchronizationAdapter(Connection);
                syncAdapter.UpdateID("tsItems", oldID, newID, "ParentID");
                syncAdapter = null;
            }
        }

        internal void CancelResend(int folderID, OlFolderAdapter olFolderAdapter)
        {
            // A cancel is queued only for the folder being resent right now; the item loop sees it
            // at its next item, so the restrict and sort phases are not interrupted. The resend
            // condition is reset in either case, so a folder that is not running loses its pending
            // resend state too.
            if (folderID == this.CurrentResendFolderID)
            {
                this.cancel.Enqueue(folderID);
            }
            olFolderAdapter.ResetResendConditionAndLastResend(folderID);
        }

        internal OlResendThread.OutlookItemProps RetrieveOutlookItemProps(OlFolderAdapter folderAdapter, object item, string StoreID, int FolderID)
        {
            // Defaults to an empty entryID and TSCommon.MinimalDate, which is returned for any
            // item that is not one of the five types checked.
            OlResendThread.OutlookItemProps itemProps;
            itemProps.entryID = "";
            itemProps.LastModifTime = TSCommon.MinimalDate;

            try
            {
                // The first matching type wins; each branch reads EntryID before
                // LastModificationTime.
                if (item is OutlookProvider.AppointmentItem)
                {
                    itemProps.entryID = ((AppointmentItem)item).EntryID;
                    itemProps.LastModifTime = ((AppointmentItem)item).LastModificationTime;
                }
                else if (item is OutlookProvider.ContactItem)
                {
                    itemProps.entryID = ((ContactItem)item).EntryID;
                    itemProps.LastModifTime = ((ContactItem)item).LastModificationTime;
                }
                else if (item is OutlookProvider.MailItem)
                {
                    itemProps.entryID = ((MailItem)item).EntryID;
                    itemProps.LastModifTime = ((MailItem)item).LastModificationTime;
                }
                else if (item is OutlookProvider.MeetingItem)
                {
                    itemProps.entryID = ((MeetingItem)item).EntryID;
                    itemProps.LastModifTime = ((MeetingItem)item).LastModificationTime;
                }
                else if (item is OutlookProvider.TaskItem)
                {
                    itemProps.entryID = ((TaskItem)item).EntryID;
                    itemProps.LastModifTime = ((TaskItem)item).LastModificationTime;
                }
            }
            catch (Exception ex)
            {
                // If the entry ID was read before the failure, the error is recorded for it; the
                // ID is then cleared so the caller skips the item.
                if (!String.IsNullOrEmpty(itemProps.entryID))
                {
                    folderAdapter.UpdateResendError(itemProps.entryID, StoreID, FolderID, OlFolderAdapter.ResendErrorNr);
                }
                TSLogger.LogError("TeamServer.Client.OutlookItems.OlResendThread.RetrieveOutlookItemProps", ex);
                itemProps.entryID = "";
            }
            return itemProps;
        }
        #endregion folders
    }
}
