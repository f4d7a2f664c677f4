/*
 * Retries saving items listed in the folder adapter's saved-errors list, on a BackgroundWorker
 * thread. Start launches a run unless send/receive is active or the session is uninitialized; a
 * Start that arrives while a run is busy sets startPending, and OnRunWorkerCompleted restarts the
 * run once. Each run reads the error rows and reopens the Outlook folder only when the folder ID
 * changes. For each row it checks that the item still exists in Outlook and imports it, then saves
 * it and deletes its error record, or raises the retry count if the save fails. Between steps
 * CanSleep pauses the run while Sleep has been requested, until WakeUp signals resetEvent or
 * SleepTimeout expires. Both adapters share one lazily created connection, which is disposed when
 * each run completes.
 */
using System;
using System.Threading;
using System.ComponentModel;
using System.Data;

using TeamServer.Logger;
using TeamServer.Classes;
using TeamServer.Configuration;
using TeamServer.Data;
using TeamServer.Utils;
using TeamServer.Client.SDK;
using TeamServer.Client.OutlookItems.OlData;

namespace TeamServer.Client.OutlookItems 
{
    /// <summary>
    /// Thread for creating and saving items
    /// </summary>
    public class OlSaveItemThread : BackgroundWorker 
    {
        /// <summary>
        /// Set by Sleep and read by CanSleep; it is cleared by WakeUp or once the wait in CanSleep
        /// ends.
        /// </summary>
        private bool sleepPending = false;
        /// <summary>
        /// Set when Start cannot launch a run at once; OnRunWorkerCompleted consumes it to start
        /// exactly one more run.
        /// </summary>
        private bool startPending = false;

        /// <summary>
        /// WakeUp signals this event to end a CanSleep wait early; being auto-reset, one Set
        /// releases one wait and the event returns to unsignaled.
        /// </summary>
        private AutoResetEvent resetEvent;

        /// <summary>
        /// Stays null until the getter loads the configured value or the setter assigns one.
        /// </summary>
        private int? millisecondsTimeout = null;

        private DBConnection conn = null;
        private OlItemAdapter olItemAdapter = null;
        private OlFolderAdapter olFolderAdapter = null;
        private OlResendHelper resendHelper = null;

        // Thread timeout in milliseconds; the setter takes minutes
        public int SleepTimeout
        {
            get 
            {
                // The first read caches TSSettingsEx.ThreadTimeout as is, with no conversion from
                // minutes.
                if (!this.millisecondsTimeout.HasValue)
                    this.millisecondsTimeout = TSSettingsEx.ThreadTimeout;
                return this.millisecondsTimeout.Value; 
            }
            set 
            {
                // Input is clamped: any negative value means an infinite wait, and values above 30
                // become 30 minutes. For example, 5 gives 5 * 60000 = 300000 ms, and 0 gives 0 ms,
                // so a pending sleep returns at once.
                if (value < 0)
                    value = -1;
                else if (value > 30)
                    value = 30;
                
                this.millisecondsTimeout = value < 0 ? Timeout.Infinite : value * (60 * 1000);
            }
        }

        // Database connection for adapter access
        private DBConnection Connection
        {
            get 
            { 
                // Created on first use and reused for the whole run; OnRunWorkerCompleted disposes
                // it and nulls it, so the next run opens a new one.
                if (this.conn == null)
                    this.conn = DBConnection.CreateConnection(); 
                return conn;
            }
        }

        public OlItemAdapter OlItemAdapter
        {
            get
            {
                if (olItemAdapter == null)
                    olItemAdapter = new OlItemAdapter();
                // The connection is reassigned on every get, so a cached adapter never keeps a
                // connection that has already been disposed.
                olItemAdapter.Connection = this.Connection;
                return olItemAdapter;
            }
        }

        public OlFolderAdapter OlFolderAdapter
        {
            get
            {
                if (olFolderAdapter == null)
                    olFolderAdapter = new OlFolderAdapter();
                olFolderAdapter.Connection = this.Connection;
                return olFolderAdapter;
            }
        }

        private OlResendHelper ResendHelper
        {
            get
            {
                if (this.resendHelper == null)
                    this.resendHelper = new OlResendHelper();
                return this.resendHelper;
            }
        }

        internal OlSaveItemThread(): base()
        {
            base.WorkerReportsProgress = true;
            base.WorkerSupportsCancellation = true;
            // The event starts unsignaled, so the first pending sleep blocks until WakeUp or the
            // timeout.
            resetEvent = new AutoResetEvent(false);
        }

        internal void Start()
        {
            // Calls rejected here do not set startPending, so they are dropped rather than
            // deferred.
            if (OlResend.IsSendReceive() || !OlData.OdSession.Initialized)
                return;

            try
            {
                // RunWorkerAsync throws if the worker is already busy; the catch covers a run
                // becoming busy between this check and the call, and defers the start instead.
                if (!base.IsBusy)
                    base.RunWorkerAsync();
                else
                    this.startPending = true;
            }
            catch 
            {
                this.startPending = true;
            }
        }

        internal void Stop()
        {
            // Only requests cancellation; ThreadFunction notices it after its next CanSleep and
            // ends with e.Cancel set.
            base.CancelAsync();
        }

        internal void Sleep()
        {
            // Takes effect at the next CanSleep call inside the running loop, not immediately.
            this.sleepPending = true;
        }

        internal void WakeUp()
        {
            // Signals only while a sleep is pending, so a WakeUp with no pending sleep leaves the
            // event unsignaled for later waits.
            if (this.sleepPending)
            {
                this.sleepPending = false;
                resetEvent.Set();
            }
        }

        private void CanSleep()
        {
            // A fixed delay, then DoEvents to pump this thread's message queue, before checking
            // for a pending sleep.
            System.Threading.Thread.Sleep(TeamServer.Utils.SystemMonitor.TSSystemTimeMonitor.Delay);                    
            System.Windows.Forms.Application.DoEvents();

            if (this.sleepPending)
            {
                // The flag is cleared whether the wait was signaled or timed out, so each Sleep
                // call pauses at most one wait.
                resetEvent.WaitOne(SleepTimeout, true);
                this.sleepPending = false;
            }
        }
 
        protected sealed override void OnDoWork(DoWorkEventArgs e)
        {
            // Pool threads are reused and keep their names, so a name is assigned only the first
            // time.
            if (Thread.CurrentThread.Name == null)
                Thread.CurrentThread.Name = Functions.GetUniqueThreadName("SaveItemThread_");
            try
            {
                ThreadFunction(e);    
            }
            catch (Exception ex)
            {
                // Exceptions are logged and swallowed here, so RunWorkerCompleted never sees an
                // Error from this run.
                TSLogger.LogError("OlSaveItemThread.OnDoWork(e)", ex);
            }
        }

        protected override void OnRunWorkerCompleted(RunWorkerCompletedEventArgs e)
        {
            // Drops the run's connection; the adapter getters attach a fresh one on the next run.
            if (this.conn != null)
            {
                this.conn.Dispose();
                this.conn = null;
            }

            // When a start is pending, the worker restarts instead of raising RunWorkerCompleted,
            // so subscribers are notified only after the last queued run.
            if (this.startPending)
            {
                this.startPending = false;
                base.RunWorkerAsync();
            }
            else
                base.OnRunWorkerCompleted(e);
        }

        private void ThreadFunction(DoWorkEventArgs e)
        {
            CanSleep();
           
            if (base.CancellationPending)
            {
                e.Cancel = true;
                return;
            }

            // Without a session the run returns without setting a result.
            if (TSSession.CurrentSession == null)
                return;

            TSSession.CurrentSession.AttachThreadToSession();
            
            // Database connection
            DBConnection conn = this.Connection;

            OlItemAdapter itemAdapter = this.OlItemAdapter;
            OlFolderAdapter fAdapter = this.OlFolderAdapter;
            // Permission checks are turned off on the cached adapter and remain off for later
            // runs.
            itemAdapter.ItemAdapter.DoNotCheckPermissions = true;

            try
            {
                if (TSSettingsEx.LogEnabled)
                    TSLogger.LogData(@"TeamServer.Client.OutlookItems.OlSaveItemThread::ThreadFunction", "Start");

                DataTable dtItems = null;
                OlFolder olFolder = null;
                try
                {
                    CanSleep();
                    if (base.CancellationPending)
                    {
                        e.Cancel = true;
                        return;
                    }

                    dtItems = fAdapter.GetSavedErrorsList();
                    System.Threading.Thread.Sleep(TeamServer.Utils.SystemMonitor.TSSystemTimeMonitor.Delay);
                    // An empty or missing list ends the run early; the finally blocks still run.
                    if (dtItems == null || dtItems.Rows.Count == 0)
                    {
                        return;
                    }

                    OdItem odItem = null;
                    object olItem = null;
                    string olEntryID;
                    string olStoreID;
                    int nFolderID = 0;
                    int nLastFolderID = 0;
                    string folderEntryID;

                    bool bProcess;

                    foreach (DataRow drItem in dtItems.Rows)
                    {
                        CanSleep();
                        if (base.CancellationPending)
                        {
                            e.Cancel = true;
                            return;
                        }

                        nFolderID = System.Convert.ToInt32(drItem["FolderID"]);
                        System.Convert.ToInt32(drItem["ErrorType"]);

                        // Get StoreID
                        olStoreID = System.Convert.ToString(drItem["OlStoreID"]);

                        // Get EntryID
                        olEntryID = System.Convert.ToString(drItem["OlEntryID"]);

                        folderEntryID = System.Convert.ToString(drItem["FolderEntryID"]);

                        // Rows missing any of the three IDs are skipped and left in the error
                        // list.
                        if (string.IsNullOrEmpty(folderEntryID) || string.IsNullOrEmpty(olStoreID) || string.IsNullOrEmpty(olEntryID))
                            continue;

                        // Consecutive rows with the same folder reuse the open folder. For
                        // example, folder IDs 7, 7, 9 open folder 7 once and then folder 9. A null
                        // olFolder forces another attempt after a failed open.
                        if (nLastFolderID != nFolderID || olFolder == null)
                        {
                            nLastFolderID = nFolderID;

                            if (olFolder != null)
                                ((TSGenericObject)olFolder).Dispose();

                            olFolder = ResendHelper.GetOlFolder(fAdapter, nFolderID, folderEntryID, olStoreID, conn);
                            // The folder could not be resolved, so the row is skipped and its
                            // error record kept; the next row for that folder tries again.
                            if (olFolder == null)
                            {
                                continue;
                            }
                        }

                        if (TSSettingsEx.LogEnabled)
                            TSLogger.LogData(@"TeamServer.Client.OutlookItems.OlSaveItemThread - CreateAndSave item Started", @"entryID = " + olEntryID);

                        olItem = this.ResendHelper.IsInOutlook(olEntryID, olStoreID);
                        // The item no longer exists in Outlook, so its error record is deleted and
                        // not retried.
                        if (olItem == null)
                        {
                            fAdapter.DeleteResendError(olEntryID, olStoreID);
                            continue;
                        }

                        odItem = this.ResendHelper.ImportShareLite(fAdapter, olEntryID, olStoreID, nFolderID, false);
                        if (odItem != null)
                        {

                            // Items already on the resend list are not saved here; in both
                            // branches the item ID is removed from the list afterwards.
                            if (!this.ResendHelper.IsItemInResendList(odItem.ID))
                            {
                                try
                                {
                                    // Check if item is still in the error list
                                    bProcess = fAdapter.ErrorExists(olEntryID, olStoreID);

                                    if (bProcess)
                                    {
                                        // Create new item, save it and remove it from resend list
                                        // Save to database...
                                        OlItem.CreateAndSave(odItem, olFolder, olItem, itemAdapter, fAdapter);
                                        
                                        if (TSSettingsEx.LogEnabled)
                                            TSLogger.LogData(@"TeamServer.Client.OutlookItems.OlSaveItemThread - CreateAndSave Success", @"entryID = " + olEntryID + " storeID = " + olStoreID + "odItem.ID = " + odItem.ID.ToString());

                                        fAdapter.DeleteResendError(olEntryID, olStoreID);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // increment nr of tries for resending
                                    fAdapter.UpdateResendError(olEntryID, olStoreID, nFolderID, OlFolderAdapter.OlItemAddedNr);

                                    try
                                    {
                                        // Logging is guarded so that a failure while formatting or
                                        // writing the log cannot abort the loop.
                                        TSLogger.LogError(@"TeamServer.Client.OutlookItems.OlSaveItemThread - CreateAndSave entryID = " + olEntryID + " storeID = " + olStoreID + "odItem.ID = " + odItem.ID.ToString(), ex);
                                    }
                                    catch { }
                                }

                                ResendHelper.RemoveFromResendList(odItem.ID);
                            }
                            else
                            {
                                ResendHelper.RemoveFromResendList(odItem.ID);
                            }

                            // The imported item and the Outlook item are released after each row,
                            // before the next one is processed.
                            OdSession.Dispose((object)odItem);
                            odItem = null;
                        }

                        OdSession.Dispose(olItem);
                        olItem = null;
                    }

                    dtItems.Clear();
                    dtItems.Dispose();
                    dtItems = null;

                    // A result is set only when the loop finishes without cancellation or an
                    // exception.
                    e.Result = "OlSaveItemThread has finished!";
                }
                catch (Exception ex)
                {
                    TSLogger.LogError("OlSaveItemThread/ThreadFunction", ex);
                }
                finally
                {
                    // Runs on every exit, including early returns and cancellation, so the last
                    // opened folder is always disposed.
                    if (olFolder != null)
                    {
                        ((TSGenericObject)olFolder).Dispose();
                        olFolder = null;
                    }
                }
            }
            catch (Exception ex)
            {
                TSLogger.LogError("OlSaveItemThread/ThreadFunction", ex);
            }
            finally
            {
                // Only the local references are cleared; the adapters stay cached in their fields
                // for the next run.
                if (itemAdapter != null)
                    itemAdapter = null;
                if (fAdapter != null)
                    fAdapter = null;

                if (TSSettingsEx.LogEnabled)
                    TSLogger.LogData(@"TeamServer.Client.OutlookItems.OlSaveItemThread::ThreadFunction", "End");
            }
        }
    }
}
