/*
 * Drives background resending of folder contents between the local database and Outlook, and
 * repairs the state around it. The static constructor wires three workers. When a resend worker
 * completes, it asks the database for its next folder and starts again. When the save-item worker
 * completes, it restarts the resend workers. Work chains this way until no folder is returned,
 * synchronization is disabled or the application closes. A send/receive nesting counter puts the
 * resend workers to sleep and blocks new starts while above zero. Other routines check that stored
 * folders still open in MAPI, report database items missing from Outlook as deleted, and retry
 * recorded resend errors in batches, polling a cancel queue that CancelResend fills.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using TeamServer.Classes;
using TeamServer.Classes.Factory;
using TeamServer.Client.OutlookItems;
using TeamServer.Client.OutlookItems.OlData;
using TeamServer.Client.SDK;
using TeamServer.Configuration;
using TeamServer.Data;
using TeamServer.Interfaces;
using TeamServer.Logger;
using TeamServer.Utils.SystemMonitor;
using Redemption;
using OutlookProvider;
using Exception = System.Exception;
using System.Reflection;

namespace TeamServer.Client.OutlookItems
{
  public static class OlResend
  {
    /// <summary>
    /// Set through AppClosingEvent; once true, the completion handlers and StartThread stop
    /// chaining further work.
    /// </summary>
    private static bool appClosingEvent = false;
    private static OlResendHelper ResendHelper;
    public static OlResendThread ResendThread1;
    public static OlResendThread ResendThread2;
    internal static OlSaveItemThread SaveItemThread;
    public static OlShortResend ShortResend;
    internal static object DataBaseLock = new object();
    /// <summary>
    /// Maximum number of ResendErrorNr rows per batch in ProcessResendErrors, read once when the
    /// type initializes from the ClientPacketSize setting, with 4 passed as the default.
    /// </summary>
    internal static int PacketSize = TSSettings.GetIntValue("ClientPacketSize", 4);
    /// <summary>
    /// Maps a folder ID to the number of errors reported through AddFolderError since its last
    /// RemoveFolderError; the table also serves as the lock for that bookkeeping.
    /// </summary>
    private static Hashtable folderErrors = new Hashtable();
    /// <summary>
    /// Set once HandleMapiErrorSituation has acted; from then on AddFolderError ignores every call,
    /// and nothing in this class sets it back.
    /// </summary>
    private static bool restartIsOn = false;

    /// <summary>
    /// Folder IDs queued by CancelResend and drained by ProcessResendErrors, which checks the queue
    /// before each error row.
    /// </summary>
    private static Queue<int> cancelQueue = new Queue<int>();

    /// <summary>
    /// Gate for StartThread and StartThreads: while false, neither of them starts any worker.
    /// </summary>
    private static bool synchronizerEnabled = false;

    /// <summary>
    /// These two locks serialize CheckFolders and ProcessDeletedItems respectively, so each runs
    /// one call at a time, though the two may overlap each other.
    /// </summary>
    private static object lockFoldersChecking = new object();
    private static object lockDeletedItems = new object();

    public static bool AppClosingEvent
    {
      private get
      {
        return appClosingEvent;
      }
      set
      {
        appClosingEvent = value;
        // Only a change to true acts: all three workers get a cancellation request, and their
        // completion handlers then see the flag and do not chain new work. Setting false neither
        // cancels nor restarts anything.
        if (appClosingEvent)
        {
          ResendThread1.CancelAsync();
          ResendThread2.CancelAsync();
          SaveItemThread.CancelAsync();
        }
      }
    }

    public static bool SynchronizerEnabled
    {
      get { return synchronizerEnabled; }
      set { synchronizerEnabled = value; }
    }

    static OlResend()
    {
      ResendHelper = new OlResendHelper();

      // The completion handlers must be attached before any Start call, because completion is what
      // hands each worker its next folder.
      ResendThread1 = new OlResendThread();
      ResendThread1.DoWork += new System.ComponentModel.DoWorkEventHandler(ResendThread1_DoWork);
      ResendThread1.ProgressChanged += new ProgressChangedEventHandler(ResendThread1_ProgressChanged);
      ResendThread1.RunWorkerCompleted += new RunWorkerCompletedEventHandler(ResendThread1_RunWorkerCompleted);

      ResendThread2 = new OlResendThread();
      ResendThread2.ProgressChanged += new ProgressChangedEventHandler(ResendThread2_ProgressChanged);
      ResendThread2.RunWorkerCompleted += new RunWorkerCompletedEventHandler(ResendThread2_RunWorkerCompleted);

      SaveItemThread = new OlSaveItemThread();
      SaveItemThread.ProgressChanged += new ProgressChangedEventHandler(SaveItemThread_ProgressChanged);
      SaveItemThread.RunWorkerCompleted += new RunWorkerCompletedEventHandler(SaveItemThread_RunWorkerCompleted);

      ShortResend = new OlShortResend();
    }

    private static void ResendThread1_DoWork(object sender, DoWorkEventArgs e)
    {
    }



    /// <summary>
    /// Raised for progress of either resend worker, with the string "ResendThread1" or
    /// "ResendThread2" as sender so subscribers can tell them apart; SaveItemThread progress is not
    /// forwarded.
    /// </summary>
    public static event EventHandler<ProgressChangedEventArgs> ProgressChanged;
    private static void ResendThread1_ProgressChanged(object sender, ProgressChangedEventArgs e)
    {
      if (ProgressChanged != null)
        ProgressChanged("ResendThread1", e);
    }
    private static void ResendThread1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
      // A worker that finished normally at once picks up its next folder; closing or a cancelled
      // run ends the chain. The sender is passed on so the same worker keeps its own
      // current-folder fields.
      if (AppClosingEvent)
        return;

      if (e.Cancelled)
        return;

      OlResendThread resendThread = sender as OlResendThread;
      if (resendThread == null)
        return;
      StartThread(resendThread);
    }
    private static void ResendThread2_ProgressChanged(object sender, ProgressChangedEventArgs e)
    {
      if (ProgressChanged != null)
        ProgressChanged("ResendThread2", e);
    }
    private static void ResendThread2_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
      // Same chaining as for ResendThread1: the worker that just finished is handed its next
      // folder.
      if (AppClosingEvent)
        return;

      if (e.Cancelled)
        return;

      OlResendThread resendThread = sender as OlResendThread;
      if (resendThread == null)
        return;
      StartThread(resendThread);
    }
    private static void SaveItemThread_ProgressChanged(object sender, ProgressChangedEventArgs e)
    {
    }
    private static void SaveItemThread_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
      // When the save-item worker finishes normally, the resend workers are started again through
      // StartThreads(false), which leaves SaveItemThread itself idle until something else starts
      // it.
      if (AppClosingEvent)
        return;

      if (e.Cancelled)
        return;

      StartThreads(false);
    }

    /// <summary>
    /// Picks the next folder for one worker and starts it. The folder query runs under
    /// DBConnection.LockObject and receives the current folder of both workers. A result of exactly
    /// six values is read as folder ID, entry ID and store ID at indices 0 to 2, with a last-resend
    /// time at index 4. The worker starts only when the ID is not zero, so a null or short result,
    /// or ID 0, ends the chain for that worker.
    /// </summary>
    private static void StartThread(OlResendThread resendThread)
    {
      try
      {
        if (AppClosingEvent)
          return;

        if (!SynchronizerEnabled)
          return;

        if (TSSession.CurrentSession == null)
          return;

        ArrayList resendData = null;
        int currentResendFolderID = 0;
        DBConnection conn;
        lock(DBConnection.LockObject)
        {
          conn = DBConnection.CreateConnection();
          OlFolderAdapter adapter = new OlFolderAdapter(conn);
          resendData = adapter.GetResendFolder(ResendThread1.CurrentResendFolderID, ResendThread1.CurrentFolderEntryID, ResendThread1.CurrentFolderStoreID, ResendThread2.CurrentResendFolderID, ResendThread2.CurrentFolderEntryID, ResendThread2.CurrentFolderStoreID);
          if (resendData != null)
            if (resendData.Count == 6)
            {
              // The worker's current-folder fields are set inside the lock before it starts, so
              // IsResend and the other worker's next query already see this folder as taken.
              currentResendFolderID = Convert.ToInt32(resendData[0]);
              resendThread.CurrentResendFolderID = currentResendFolderID;
              resendThread.CurrentFolderEntryID = Convert.ToString(resendData[1]);
              resendThread.CurrentFolderStoreID = Convert.ToString(resendData[2]);
            }
          adapter = null;
          conn.Dispose();
          conn = null;
        }

        try
        {
          // This check runs only after the ID check, so a null resendData never reaches Count
          // here.
          if (currentResendFolderID != 0)
            if (resendData.Count == 6)
            {
              string condition = "";
              // A DBNull or null last-resend time becomes an empty string. Otherwise it becomes
              // the short date plus hour and minute: a time of 9:07 gives the culture's short date
              // followed by " 09:07". The worker receives this string in place of the DateTime.
              if (resendData[4] != DBNull.Value && resendData[4] != null)
              {
                DateTime lastResend = (DateTime)resendData[4];
                condition = string.Format("{0} {1:D2}:{2:D2}", lastResend.ToShortDateString(), lastResend.Hour, lastResend.Minute);
              }
              resendData[4] = condition;

              resendThread.Start(resendData);
              System.Threading.Thread.Sleep(TSSystemTimeMonitor.Delay);
            }
        }
        catch (SystemException ex)
        {
          TSLogger.LogError("TeamServer.Client.OutlookItems.OlResendThread::ThreadFunction/ExecuteResend", ex);
          // When a start fails, the worker's folder fields are cleared so that IsResend and later
          // folder queries no longer treat this folder as held by it.
          resendThread.CurrentResendFolderID = 0;
          resendThread.CurrentFolderEntryID = "";
          resendThread.CurrentFolderStoreID = "";
        }
      }
      catch (Exception ex)
      {
        TSLogger.LogError("OlResend/ThreadFunction", ex);
      }
    }
    public static void StartThreads()
    {
      StartThreads(true);
    }
    /// <summary>
    /// Starts ResendThread1 when the ThreadCount setting is at least 1 and ResendThread2 when it is
    /// at least 2; a count of 0 starts nothing. SaveItemThread starts only on the public path
    /// (startAll true), not when the save-item worker's own completion calls this. Nothing starts
    /// while synchronization is disabled, a send/receive is running or OdSession is not
    /// initialized.
    /// </summary>
    private static void StartThreads(bool startAll)
    {
      if (!SynchronizerEnabled)
        return;

      int threadCount = TSSettingsEx.ThreadCount;
      if (IsSendReceive() || !OlData.OdSession.Initialized)
        return;

      if (TSSettingsEx.LogEnabled)
        TSLogger.LogData("TeamServer.Client.OutlookItems.OlResend.StartThreads", "Start Resend Threads");
      try
      {
        if (threadCount > 0)
        {
          ResendThread1.Start(null);
          System.Threading.Thread.Sleep(0);
          if (threadCount > 1)
          {
            ResendThread2.Start(null);
          }
          System.Threading.Thread.Sleep(0);
          if (startAll)
          {
            SaveItemThread.Start();
            System.Threading.Thread.Sleep(0);
          }
        }
      }
      catch (Exception ex)
      {
        TSLogger.LogError("OlResend/StartThreads()", ex);
      }
    }

    /// <summary>
    /// Repeats stop requests to all three workers and to SynchronizationManager, sleeping 200 ms
    /// and pumping window messages after each. Each round takes about 0.8 s, so the whole wait
    /// lasts about 16 s at most. Pumping lets callbacks posted to the calling thread run while it
    /// waits. The loop returns after the last round even if a worker is still busy, and
    /// SynchronizationManager is not part of the idle check.
    /// </summary>
    public static void StopThreads()
    {
      try
      {
        int attempts = 20;
        do
        {
          ResendThread1.Stop();
          System.Threading.Thread.Sleep(200);
          System.Windows.Forms.Application.DoEvents();
          ResendThread2.Stop();
          System.Threading.Thread.Sleep(200);
          System.Windows.Forms.Application.DoEvents();
          SaveItemThread.Stop();
          System.Threading.Thread.Sleep(200);
          System.Windows.Forms.Application.DoEvents();
          SynchronizationManager.Stop();
          System.Threading.Thread.Sleep(200);
          System.Windows.Forms.Application.DoEvents();
        }
        while (--attempts > 0 && !CheckThreadsStopped());
        if (TSSettingsEx.LogEnabled)
          TSLogger.LogData("TeamServer.Client.OutlookItems.OlResend.StopThreads", "Stop Resend Threads");
      }
      catch (Exception ex)
      {
        TSLogger.LogError("OlResend/StopThreads()", ex);
      }
    }
    /// <summary>
    /// Sleep and WakeUp reach the two resend workers only; SaveItemThread is left as it is.
    /// SendReceiveStart and SendReceiveEnd call these methods, and both Resend overloads call
    /// WakeUpThreads before starting workers.
    /// </summary>
    public static void SleepThreads()
    {
      try
      {
        ResendThread1.Sleep();
        ResendThread2.Sleep();

        if (TSSettingsEx.LogEnabled)
          TSLogger.LogData("TeamServer.Client.OutlookItems.OlResend.SleepThreads", "Sleep Resend Threads");
      }
      catch (Exception ex)
      {
        TSLogger.LogError("OlResend/SleepThreads()", ex);
      }
    }
    public static void WakeUpThreads()
    {
      try
      {
        ResendThread1.WakeUp();
        ResendThread2.WakeUp();

        if (TSSettingsEx.LogEnabled)
          TSLogger.LogData("TeamServer.Client.OutlookItems.OlResend.WakeUpThreads", "Wake Up Resend Threads");
      }
      catch (Exception ex)
      {
        TSLogger.LogError("OlResend/WakeUpThreads()", ex);
      }
    }
    /// <summary>
    /// Looks only at the three workers, not at SynchronizationManager.
    /// </summary>
    public static bool CheckThreadsStopped()
    {
      return
        !ResendThread1.IsBusy &&
        !ResendThread2.IsBusy &&
        !SaveItemThread.IsBusy;
    }

    /// <summary>
    /// Nesting depth of send/receive: SendReceiveStart increments it, and SendReceiveEnd decrements
    /// it but not below zero. Example: two starts and then one end leave 1, so the workers stay
    /// asleep; the second end brings it to 0 and wakes them.
    /// </summary>
    static int sendReceiveCount = 0;
    public static void SetSendReceiveCount(int count)
    {
      sendReceiveCount = 0;
    }
    public static void SendReceiveStart()
    {
      sendReceiveCount++;
      // Only the outermost start puts the workers to sleep; nested starts just deepen the count.
      if (sendReceiveCount == 1)
      {
        if (TSSettingsEx.LogEnabled)
          TSLogger.LogData("TeamServer.Client.OutlookItems.OlResend.SendReceiveStart", "Start");

        SleepThreads();
      }
    }
    public static void SendReceiveEnd()
    {
      if (sendReceiveCount > 0)
        sendReceiveCount--;

      // Wakes the workers whenever the count ends at zero, including after an end that had no
      // matching start.
      if (sendReceiveCount <= 0)
      {
        if (TSSettingsEx.LogEnabled)
          TSLogger.LogData("TeamServer.Client.OutlookItems.OlResend.SendReceiveEnd", "Stop");

        WakeUpThreads();
      }
    }
    public static bool IsSendReceive()
    {
      return sendReceiveCount > 0;
    }
    public static void Resend(int folderID, string condition)
    {
      Resend(folderID, condition, true);
    }

    /// <summary>
    /// Stores the resend condition for the folder, using "empty" for null, under
    /// DBConnection.LockObject, the same lock StartThread holds while querying. With startThreads
    /// it then shows the resend notice, wakes the workers and starts them.
    /// </summary>
    public static void Resend(int folderID, string condition, bool startThreads)
    {
      DBConnection conn = DBConnection.CreateConnection();
      OlFolderAdapter adapter = new OlFolderAdapter(conn);
      lock(DBConnection.LockObject)
      {
        if (condition == null)
          condition = "empty";
        adapter.WriteResendCondition(folderID, condition);
      }
      adapter = null;
      conn.Dispose();
      conn = null;
      if (startThreads)
      {
        TalleLix.Common.Baloon.Show(TalleLix.Common.BaloonMessage.TeamServerResend);
        WakeUpThreads();
        StartThreads();
      }
    }

    /// <summary>
    /// Stores the folder's last-resend time. With startThreads it also stops every worker through
    /// StopThreads before starting them again, so this call can block the caller for StopThreads'
    /// full wait.
    /// </summary>
    public static void Resend(int folderID, DateTime lastResend, bool startThreads)
    {
      lock (DBConnection.LockObject)
      {
        DBConnection conn = DBConnection.CreateConnection();
        OlFolderAdapter adapter = new OlFolderAdapter(conn);
        adapter.WriteLastResend(folderID, lastResend);
        adapter = null;
        conn.Dispose();
        conn = null;
      }
      if (startThreads)
      {
        TalleLix.Common.Baloon.Show(TalleLix.Common.BaloonMessage.TeamServerResend);
        WakeUpThreads();
        StopThreads();
        StartThreads();
      }
    }
    /// <summary>
    /// Resolves the folder ID from the Outlook entry and store IDs through the supplied adapter,
    /// then cancels as in the overload below.
    /// </summary>
    public static void CancelResend(string entryID, string storeID, OlFolderAdapter olFolderAdapter)
    {
      int folderID = olFolderAdapter.GetItemID(entryID, storeID);

      CancelResend(folderID, olFolderAdapter);
    }
    /// <summary>
    /// Asks both resend workers to drop the folder, clears its stored resend errors and queues the
    /// ID for ProcessResendErrors to see before its next row. It also stops SynchronizationManager
    /// if it is running. The short sleep and the message pumps give the workers and the UI time to
    /// react before returning.
    /// </summary>
    public static void CancelResend(int folderID, OlFolderAdapter olFolderAdapter)
    {
      ResendThread1.CancelResend(folderID, olFolderAdapter);
      System.Windows.Forms.Application.DoEvents();
      ResendThread2.CancelResend(folderID, olFolderAdapter);
      System.Windows.Forms.Application.DoEvents();
      
      olFolderAdapter.CancelResendErrors(folderID);

      // ProcessResendErrors clears the whole queue at its next check, so an ID queued for a folder
      // that is not being processed is dropped the next time any run checks.
      cancelQueue.Enqueue(folderID);

      if (SynchronizationManager.IsSynchronizationRunning())
        SynchronizationManager.Stop();

      System.Threading.Thread.Sleep(200);
      System.Windows.Forms.Application.DoEvents();
    }

    public static bool IsResend(int folderID)
    {
      return IsResend(folderID, null);
    }

    /// <summary>
    /// A folder held by either resend worker counts as resending without a database query; only
    /// otherwise is the adapter asked, using the supplied connection (null from the one-argument
    /// overload).
    /// </summary>
    public static bool IsResend(int folderID, DBConnection conn)
    {
      if (ResendThread1.CurrentResendFolderID == folderID || 
        ResendThread2.CurrentResendFolderID == folderID)
        return true;

      OlFolderAdapter adapter = new OlFolderAdapter(conn);
      bool isResend = adapter.IsResendFolder(folderID);
      adapter = null;
      return isResend;
    }

    /// <summary>
    /// Starts the save-item worker unless a send/receive is in progress; unlike StartThreads, it
    /// does not look at SynchronizerEnabled.
    /// </summary>
    public static void ActivateSaveItemThread()
    {
      if (!IsSendReceive())
      {
        SaveItemThread.Start();
      }
    }

    /// <summary>
    /// Counts errors per folder and hands over to HandleMapiErrorSituation once a folder keeps
    /// failing. Trace: the first call stores 1, calls two to ten raise it to 10, and the eleventh
    /// finds 10 and calls the handler. If the handler returns true, restartIsOn blocks every later
    /// call. If it returns false, the count stays at 10, so the next error tries again.
    /// </summary>
    internal static void AddFolderError(int folderID)
    {
      lock (folderErrors)
      {
        if (restartIsOn)
          return;

        try
        {
          if (!folderErrors.ContainsKey(folderID))
            folderErrors.Add(folderID, 1);
          else
          {
            int count = Convert.ToInt32(folderErrors[folderID]);
            if (count < 10)
              folderErrors[folderID] = ++count;
            else
              restartIsOn = HandleMapiErrorSituation();
          }
        }
        catch (Exception ex)
        {
          TSLogger.LogError("OlResend.AddFolderError()", ex);
        }
      }
    }
    /// <summary>
    /// Clears the folder's count, so its next error starts again at 1.
    /// </summary>
    internal static void RemoveFolderError(int folderID)
    {
      lock (folderErrors)
      {
        try
        {
          if (folderErrors.ContainsKey(folderID))
          {
            folderErrors.Remove(folderID);
          }
        }
        catch (Exception ex)
        {
          TSLogger.LogError("OlResend.RemoveGetFolderError()", ex);
        }
      }
    }

    /// <summary>
    /// Restarts the synchronizer, asking the user first only when the previous failure is recent.
    /// The previous failure time is read from LastMapiFailedTime and overwritten with the current
    /// time before deciding. With no stored time it restarts at once. A time less than
    /// AutoRestartTimeOut minutes old (15 passed as default) shows a Yes/No warning: Yes restarts,
    /// No starts the change-account wizard. An older time restarts directly. Example: stored 10:00,
    /// timeout 15, now 10:10 gives 10:15 &gt; 10:10, so the prompt appears.
    /// </summary>
    private static bool HandleMapiErrorSituation()
    {
      try
      {
        int timeOut = TSSettings.GetIntValue("AutoRestartTimeOut", 15);
        string failedTime = TalleLix.Common.CommonFunctions.GetRegistryKeyValue("LastMapiFailedTime");
        TalleLix.Common.CommonFunctions.SetRegistryKeyValue("LastMapiFailedTime", DateTime.Now.ToString());
        if (string.IsNullOrEmpty(failedTime))
        {
          TalleLix.Common.CommonFunctions.RestartSynchronizer();

          if (TSSettingsEx.LogEnabled)
            TSLogger.LogData("OlResend/HandleMapiErrorSituation()", "First Auto Restart");
          return true;
        }

        // The stored string is parsed with Convert.ToDateTime; a parse failure falls into the
        // catch and returns false.
        if (Convert.ToDateTime(failedTime).AddMinutes(timeOut) > DateTime.Now)
        {
          if (TSSettingsEx.LogEnabled)
            TSLogger.LogData("OlResend/HandleMapiErrorSituation()", "show WRN_CHECK_FOLDERS_FAILED");
          if (MessageBox.Show(Client.OutlookItems.Properties.Resources.WRN_CHECK_FOLDERS_FAILED, Client.OutlookItems.Properties.Resources.WRN_CAPTION, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
          {
            TalleLix.Common.CommonFunctions.StartWizardChangeAccount();
            if (TSSettingsEx.LogEnabled)
              TSLogger.LogData("OlResend/HandleMapiErrorSituation()", "Auto Restart and start Wizard, by User request");
          }
          else
          {
            TalleLix.Common.CommonFunctions.RestartSynchronizer();
            if (TSSettingsEx.LogEnabled)
              TSLogger.LogData("OlResend/HandleMapiErrorSituation()", "Auto Restart, by User request");
          }
        }
        else
        {
          TalleLix.Common.CommonFunctions.RestartSynchronizer();
          if (TSSettingsEx.LogEnabled)
            TSLogger.LogData("OlResend/HandleMapiErrorSituation()", "Auto Restart");
        }
        // Every path that ran without an exception returns true, including the wizard choice,
        // which tells AddFolderError the situation was handled.
        return true;
      }
      catch (Exception ex)
      {
        TSLogger.LogError("OlResend/HandleMapiErrorSituation()", ex);
        return false;
      }
    }

    /// <summary>
    /// Tests whether each folder with stored Outlook entry and store IDs still opens through a
    /// fresh Outlook MAPI logon. On return, folders holds only the rows that failed. It is null
    /// with Validated when no such folder exists, and null with NotValidated when loading fails.
    /// Example: five folders of which two fail to open give HasErrors with two rows; five failures
    /// give AllFailed; none give Validated with an empty table.
    /// </summary>
    public static FoldersCheckingResult CheckFolders(out DataTable folders)
    {
      lock (lockFoldersChecking)
      {
        folders = null;

        DBConnection conn = null;
        DBCommand command = null;
        DbDataAdapterHelper adapter = null;
        String SQL = "SELECT ItemID, OlEntryID, OlStoreID " +
          "FROM tsFolders " +
          "WHERE OlEntryID IS NOT NULL AND OlStoreID IS NOT NULL";
        try
        {
          folders = new DataTable("Folders");
          conn = DBConnection.CreateConnection();
          command = conn.CreateDBCommand(SQL);
          adapter = new DbDataAdapterHelper();
          adapter.FillDataTable(folders, command, conn);
        }
        catch (Exception ex)
        {
          TSLogger.LogError("OlResend.CheckFolders(): Filling table", ex);
          if (folders != null)
          {
            folders.Clear();
            folders.Dispose();
            folders = null;
          }
          // On this path the table is disposed and set to null, so the caller gets no partly
          // filled table.
          return FoldersCheckingResult.NotValidated;
        }
        finally
        {
          if (adapter != null) adapter = null;
          if (command != null)
          {
            command.Dispose();
            command = null;
          }
          if (conn != null)
          {
            conn.Dispose();
            conn = null;
          }
        }
        if (folders == null || folders.Rows.Count == 0)
        {
          if (folders != null)
          {
            folders.Clear();
            folders.Dispose();
            folders = null;
          }
          return FoldersCheckingResult.Validated;
        }

        OutlookProvider.Application olApp = null;
        NameSpace olNS = null;
        OutlookProvider.MAPIFolder folder = null;
        int foldersCount = folders.Rows.Count;
        try
        {
          // A separate Outlook application and namespace are created just for this check and quit
          // in finally, apart from OdSession.
          olApp = new OutlookProvider.Application();
          olNS = olApp.GetNamespace("MAPI");
          if (TSSettingsEx.LogEnabled)
            TSLogger.LogData("OlResend.CheckFolders()", "Start logon to Outlook Namespace");
          // The fourth Logon argument comes from the LogonToNewMapiSession setting, with "true"
          // passed as the default; Missing.Value leaves the profile and password arguments
          // omitted.
          olNS.Logon(Missing.Value, Missing.Value, false, Convert.ToBoolean(TSSettings.GetValue("LogonToNewMapiSession", "true")));
          if (TSSettingsEx.LogEnabled)
            TSLogger.LogData("OlResend.CheckFolders()", "End logon to Outlook Namespace");

          string itemID = "";
          foreach (DataRow row in folders.Rows)
          {
            itemID = row[0].ToString();
            string entryID = row[1].ToString();
            string storeID = row[2].ToString();
            try
            {
              // A folder that opens has its row marked deleted. A failing folder keeps its row and
              // is only logged, so the loop goes on past errors.
              folder = olNS.GetFolderFromID(entryID, storeID);
              row.Delete();
              if (TSSettingsEx.LogEnabled)
                TSLogger.LogData("OlResend.CheckFolders()", "Folder is OK, FolderID = " + itemID.ToString());
            }
            catch (Exception ex)
            {
              TSLogger.LogError("OlResend.CheckFolders(): MapiFolder - FolderID = " + itemID + ", EntryID = " + entryID + ", StoreID = " + storeID, ex);
            }
            finally
            {
              if (folder != null)
              {
                NameSpace.Dispose(folder);
                folder = null;
              }
            }
            itemID = entryID = storeID = "";
          }
        }
        catch (Exception ex)
        {
          TSLogger.LogError("OlResend.CheckFolders(): Counting Errors", ex);
          // An error outside the per-folder handling, such as a failed logon, returns NotValidated
          // while folders still holds the loaded rows.
          return FoldersCheckingResult.NotValidated;
        }
        finally
        {
          if (olNS != null)
          {
            olNS.Logoff();
            olNS.Dispose();
            olNS = null;
          }
          if (olApp != null)
          {
            olApp.Quit();
            olApp.Dispose();
            olApp = null;
          }
        }
        // AcceptChanges drops the rows marked deleted, leaving only failed folders. Comparing
        // their number with the original count then picks the result.
        folders.AcceptChanges();

        if (folders.Rows.Count == 0)
          return FoldersCheckingResult.Validated;
        else if (folders.Rows.Count == foldersCount)
          return FoldersCheckingResult.AllFailed;
        else return FoldersCheckingResult.HasErrors;
      }
    }
    /// <summary>
    /// Deletes items from Db that have been deleted in Outlook and whose deletion has not been registered
    /// </summary>
    public static void ProcessDeletedItems(int folderID)
    {
      // Loads the entry IDs of every database item whose parent is this folder. It then reads the
      // EntryID column of the folder's MAPI contents table and removes each match from a sorted
      // view. Whatever is left is reported through OlDataEvents.onItemDeleted2. The method returns
      // early with nothing reported when the folder cannot be resolved, has no database items or
      // cannot be opened in the session's namespace. It also returns early when every database
      // item is matched.
      lock (lockDeletedItems)
      {
        int tsItemCount = 0;
        int olItemCount = 0;
        int deletedItemCount = 0;
        // Start time for the duration written to the debug log in finally, which runs on every
        // return path.
        var dtStart = new TimeSpan(DateTime.Now.Ticks);
        DBConnection conn = null;
        DBCommand command = null;
        DbDataAdapterHelper adapter = null;
        DataTable tsItems = null;
        DataView tsItemsView = null;
        OlFolder folder = null;
        OlFolderAdapter folderAdapter = null;
        OutlookProvider.MAPIFolder olFolder = null;
        MAPITable olItems = null;
        try
        {
          conn = DBConnection.CreateConnection();
          folderAdapter = new OlFolderAdapter(conn);
          folder = ResendHelper.GetOlFolder(folderAdapter, folderID, null, null, conn);
          if (folder == null)
            return;

          string folderEntryID = folder.EntryID;
          string folderStoreID = folder.StoreID;
          string SQL = "SELECT O.OlEntryID " +
            "FROM tsItems I, tsOlItem O " +
            "WHERE O.ItemID = I.ItemID AND I.ParentID = ?";
          command = conn.CreateDBCommand(SQL);
          command.AddParameter("ParentID", DbType.Int32, folderID);
          tsItems = new DataTable();
          adapter = new DbDataAdapterHelper();
          adapter.FillDataTable(tsItems, command, conn);
          // The command and connection are released right after the query, before the slower MAPI
          // scan; finally then skips them because they are already null.
          if (adapter != null) adapter = null;
          if (command != null)
          {
            command.Dispose();
            command = null;
          }
          if (conn != null)
          {
            conn.Dispose();
            conn = null;
          }
          System.Threading.Thread.Sleep(TSSystemTimeMonitor.Delay);
          System.Windows.Forms.Application.DoEvents();
          if (tsItems.Rows.Count == 0)
            return;

          tsItemsView = tsItems.DefaultView;
          // DataView.Find searches on the Sort key, so the sort on OlEntryID must be set before
          // the lookups below.
          tsItemsView.Sort = "OlEntryID";
          System.Threading.Thread.Sleep(TSSystemTimeMonitor.Delay);
          System.Windows.Forms.Application.DoEvents();
          tsItemCount = tsItems.Rows.Count;
          olItems = new MAPITableClass();
          try
          {
            // The folder opens through OdSession's namespace; any failure here ends the method
            // without reporting deletions.
            olFolder = OlData.OdSession.OlNS.GetFolderFromID(folderEntryID, folderStoreID);
            ((_IMAPITable)olItems).Item = (object)(olFolder.Items.RawTable);
            System.Threading.Thread.Sleep(TSSystemTimeMonitor.Delay);
            System.Windows.Forms.Application.DoEvents();
            olItemCount = ((_IMAPITable)olItems).RowCount;
          }
          catch (Exception)
          {
            return;
          }

          try
          {
            ((_IMAPITable)olItems).Columns = (object)(new[] { "EntryID" });
            ((_IMAPITable)olItems).GoToFirst();
            object retValue;
            while ((retValue = (object)((_IMAPITable)olItems).GetRow()) != null)
            {
              object[] values = (retValue as object[])[0] as object[];
              // A lookup matches only when the stored OlEntryID equals the hex string built from
              // these bytes.
              string olEntryID = GetEntryID(values);
              int index = tsItemsView.Find(olEntryID);
              if (index != -1)
              {
                // Matched rows are deleted from the view, so what remains after the scan is the
                // set of database items not found in Outlook. If nothing remains, there is nothing
                // to report.
                tsItemsView.Delete(index);
                if (tsItemsView.Count == 0)
                  return;
              }
              System.Threading.Thread.Sleep(TSSystemTimeMonitor.Delay);
              System.Windows.Forms.Application.DoEvents();
            }
            deletedItemCount = tsItemsView.Count;
            string storeID = folderStoreID;
            // Each leftover item is reported with the folder's store ID as its own store. A
            // failure on one item is swallowed, so the rest are still processed.
            foreach (DataRowView deletedItem in tsItemsView)
            {
              string olEntryID = Convert.ToString(deletedItem[0]);
              try
              {
                OlData.OlDataEvents.onItemDeleted2(olEntryID, storeID, folderEntryID, folderStoreID);
              }
              catch
              { }
              System.Threading.Thread.Sleep(TSSystemTimeMonitor.Delay);
              System.Windows.Forms.Application.DoEvents();
            }
          }
          catch (Exception)
          {
          }
        }
        finally
        {
          if (tsItemsView != null)
          {
            tsItemsView.Dispose();
            tsItemsView = null;
          }
          if (tsItems != null)
          {
            tsItems.Clear();
            tsItems.Dispose();
            tsItems = null;
          }
          if (adapter != null) adapter = null;
          if (command != null)
          {
            command.Dispose();
            command = null;
          }
          if (conn != null)
          {
            conn.Dispose();
            conn = null;
          }
          if (folder != null)
          {
            folder.Dispose();
            folder = null;
          }
          if (folderAdapter != null) folderAdapter = null;
          if (olFolder != null)
          {
            olFolder.Dispose();
            olFolder = null;
          }
          if (olItems != null) olItems = null;
          var dtEnd = new TimeSpan(DateTime.Now.Ticks);
          string message = string.Format("FolderID: {0}: DataTable RowCount: {1}: MAPITable RowCount: {2}: Deleted RowCount: {3}: Time: {4}",
            folderID, tsItemCount, olItemCount, deletedItemCount, new TimeSpan(dtEnd.Add(-dtStart).Ticks).Milliseconds);
          if (TSSettingsEx.LogEnabled)
            TSLogger.LogDebug("OlResend.ProcessDeletedItems()", message);
        }
      }
    }
    /// <summary>
    /// Hex-encodes the byte values as two uppercase digits per byte, high nibble first. Example:
    /// values 0x0A and 0xF3 give "0AF3", and an empty array gives "". Each element must be a boxed
    /// byte, because the cast unboxes it.
    /// </summary>
    private static string GetEntryID(object[] bytes)
    {
      string entryID = "";
      for (int i = 0; i < bytes.Length; i++)
      {
        int b = (byte)bytes[i];
        int hi = (b & 0xf0) >> 4;
        int low = (b & 0xf);
        char ch1 = GetCharFromHex(hi);
        char ch2 = GetCharFromHex(low);
        entryID += new string(new char[] { ch1, ch2 });
      }
      return entryID;
    }
    /// <summary>
    /// Maps 0 to 15 onto '0' to '9' and 'A' to 'F'. The nibbles from GetEntryID are always in that
    /// range, so the space fallback is not reached from there.
    /// </summary>
    private static char GetCharFromHex(int hex)
    {
      switch (hex)
      {
        case 0:
          return '0';
        case 1:
          return '1';
        case 2:
          return '2';
        case 3:
          return '3';
        case 4:
          return '4';
        case 5:
          return '5';
        case 6:
          return '6';
        case 7:
          return '7';
        case 8:
          return '8';
        case 9:
          return '9';
        case 10:
          return 'A';
        case 11:
          return 'B';
        case 12:
          return 'C';
        case 13:
          return 'D';
        case 14:
          return 'E';
        case 15:
          return 'F';
      }
      return ' ';
    }
    /// <summary>
    /// Retries the resend errors stored for one folder. ResendErrorNr rows are reloaded from
    /// Outlook and collected in one DataSet, which is sent in batches through an item adapter for
    /// the batch's class. CreateInOutlookErrorNr rows recreate the stored item in Outlook. A row's
    /// error record is deleted when it succeeds or no longer applies, and kept on failure. Returns
    /// false only when a cancel for this folder is seen before a row; otherwise true, even after
    /// logged errors.
    /// </summary>
    public static bool ProcessResendErrors(int folderID)
    {
      OlFolder folder = null;
      DataSet newOlItems = new DataSet();
      ArrayList batchItemsInfo = new ArrayList();
      DBConnection conn = DBConnection.CreateConnection();
      IItemAdapter itemAdapter = null;
      IFileAdapter fileAdapter = null;
      OlFolderAdapter folderAdapter = null;
      OlItemAdapter itemAdapter2 = null;
      // packetCount counts ResendErrorNr rows in the current batch, count is the total number of
      // rows, classID is the class of the pending batch (0 before the first item), and errorType
      // keeps the type of the last row read.
      int packetCount = 0; int count = 0; int classID = 0; int errorType = 0;
      // itemID counts processed rows starting at 1 and is compared with count to spot the last
      // row.
      int itemID = 0;
      int errorItemID = 0;
      OdItem odItem = null;
      OlItem olItem = null;
      DataSet itemDataSet;
      object olItemObj = null;

      string entryID = ""; string storeID = ""; string folderEntryID = "";
      // Next temporary key for custom-property EntryIDs. It starts at -1 and only decreases during
      // a call, so keys stay distinct across batches.
      int olItemID = -1;


      try
      {

        itemAdapter = null;
        folderAdapter = new OlFolderAdapter(conn);
        itemAdapter2 = new OlItemAdapter(conn);
        fileAdapter = (IFileAdapter)ClassFactory.GetLocalDataAdapter(4);
        ((TeamServer.DataAdapters.ItemAdapter)fileAdapter).Connection = conn;
        folderAdapter.DeleteOldErrors();
        DataTable resendErrors = folderAdapter.GetResendErrorsList(folderID);
        System.Threading.Thread.Sleep(TSSystemTimeMonitor.Delay);
        System.Windows.Forms.Application.DoEvents();

        if (resendErrors == null || resendErrors.Rows.Count == 0)
          return true;

        // The folder is resolved once from the first row's folder entry and store IDs. If the
        // first row lacks them, folder stays null and the first ResendErrorNr row ends the method
        // with true.
        if (!resendErrors.Rows[0].IsNull("FolderEntryID") && !resendErrors.Rows[0].IsNull("OlStoreID"))
          if (!string.IsNullOrEmpty(resendErrors.Rows[0]["FolderEntryID"].ToString()))
          {
            folderEntryID = Convert.ToString(resendErrors.Rows[0]["FolderEntryID"]);
            storeID = Convert.ToString(resendErrors.Rows[0]["OlStoreID"]);
            folder = ResendHelper.GetOlFolder(folderAdapter,folderID, folderEntryID, storeID, conn);
            if (folder == null)
              return true;
          }
        
        if (TSSettingsEx.LogEnabled)
          TSLogger.LogData("OlResend.ProcessResendErrors)", "Folder ID = " + folderID.ToString() + " Errors Count = " + resendErrors.Rows.Count.ToString());

        count = resendErrors.Rows.Count;
        foreach (DataRow row in resendErrors.Rows)
        {
          System.Threading.Thread.Sleep(TSSystemTimeMonitor.Delay);
          System.Windows.Forms.Application.DoEvents();
          // A queued cancel for this folder ends the run with false before the row is handled. IDs
          // queued for other folders are discarded here and have no further effect.
          lock (cancelQueue)
          {
            if (cancelQueue.Contains(folderID))
            {
              cancelQueue.Clear();
              newOlItems.Clear();
              newOlItems.Dispose();
              newOlItems = null;
              return false;
            }
            if (cancelQueue.Count > 0)
              cancelQueue.Clear();
          }
          try
          {
            ++itemID;

            // Null columns become 0 or empty strings. storeID and folderEntryID are taken from
            // each row, and the next batch send and progress report use them.
            if (row.IsNull("ErrorType"))
              errorType = 0;
            else errorType = Convert.ToInt32(row["ErrorType"]);

            if (row.IsNull("OlStoreID"))
              storeID = "";
            else storeID = Convert.ToString(row["OlStoreID"]);

            if (row.IsNull("FolderEntryID"))
              folderEntryID = "";
            else folderEntryID = Convert.ToString(row["FolderEntryID"]);

            if (errorType == OlFolderAdapter.ResendErrorNr)
            {
              if (folder == null)
              {
                newOlItems.Clear();
                newOlItems.Dispose();
                newOlItems = null;
                if (TSSettingsEx.LogEnabled)
                  TSLogger.LogData("OlResend.ProcessResendErrors",
                      "Folder Is Null (error type 1) (FolderID = " + folderID + ")");
                return true;
              }
              if (!row.IsNull("OlEntryID"))
                entryID = Convert.ToString(row["OlEntryID"]);
              else
              {
                // A row without an entry ID cannot be retried: its error is deleted by the empty
                // entry ID and store, and continue skips the batch and progress steps, so
                // packetCount does not count it.
                entryID = "";
                folderAdapter.DeleteResendError(entryID, storeID);

                if (TSSettingsEx.LogEnabled)
                  TSLogger.LogData("OlResend.ProcessResendErrors",
                      "EntryID empty (FolderID = " + folderID + ")");
                continue;
              }
              // An item no longer in Outlook only has its error record dropped. Otherwise the item
              // is imported and, unless it is already in the resend list, prepared for the batch.
              olItemObj = ResendHelper.IsInOutlook(entryID, storeID);
              if (olItemObj == null)
                folderAdapter.DeleteResendError(entryID, storeID);
              else
              {
                odItem = ResendHelper.ImportShareLite(folderAdapter, entryID, storeID, folderID, true);
                if (odItem != null)
                {
                  try
                  {
                    if (!ResendHelper.IsItemInResendList(odItem.ID))
                    {
                      olItem = OlItem.GetItemForResend(folder, odItem, olItemObj, itemAdapter2, folderAdapter);
                      if (olItem != null)
                      {
                        // All items in one batch must share a class, because a single item adapter
                        // for that class sends the whole DataSet. When the class changes, the
                        // pending batch goes out first with the adapter for the previous ClassID. This
                        // adapter replaces the earlier reference without disposing it; only the
                        // last one is disposed in finally.
                        if (classID != 0 && classID != olItem.ClassID)
                        {
                          itemAdapter = (IItemAdapter)ClassFactory.GetLocalDataAdapter(classID);
                          ((TeamServer.DataAdapters.ItemAdapter)itemAdapter).DoNotCheckPermissions = true;
                          ((TeamServer.DataAdapters.ItemAdapter)itemAdapter).Connection = conn;
                          // The pending batch is sent with the current row's folder and store IDs.
                          // Then its error records, resend-list entries and packetCount are
                          // cleared before this row's item is added.
                          int folderChanged = ResendHelper.SendBatch(folderID, folderEntryID, storeID, newOlItems, itemAdapter, folderAdapter, conn);
                          System.Threading.Thread.Sleep(TSSystemTimeMonitor.Delay);
                          System.Windows.Forms.Application.DoEvents();
                          ResendHelper.DeleteResendErrorsPack(folderAdapter,batchItemsInfo, storeID);
                          if (folderChanged != 0 && folderChanged != folderID)
                          {
                            folderID = folderChanged;
                            if (folder != null) folder.Dispose(true);
                            folder = ResendHelper.GetOlFolder(folderAdapter, folderChanged, folderEntryID, storeID, conn);
                          }
                          newOlItems.Clear();
                          newOlItems.Reset();
                          ResendHelper.RemoveFromResendList(batchItemsInfo);
                          batchItemsInfo.Clear();
                          packetCount = 0;
                        }
                        classID = olItem.ClassID;
                        itemDataSet = olItem.GetDataSetAndPrepare(fileAdapter);
                        // An item not yet in the database (ItemID 0) gets a temporary negative key
                        // from packetCount: -1 when packetCount is 0, -2 when it is 1, so keys
                        // differ within a batch. Resetting the row to Added after AcceptChanges
                        // marks it as new for the send. The class table's A7_ItemID gets the same
                        // key, so the two rows stay linked.
                        if (Convert.ToInt32(itemDataSet.Tables["tsItems"].Rows[0]["ItemID"]) == 0)
                        {
                          itemDataSet.Tables["tsItems"].Rows[0]["ItemID"] = -1 * (packetCount + 1);
                          itemDataSet.Tables["tsItems"].Rows[0].AcceptChanges();
                          itemDataSet.Tables["tsItems"].Rows[0].SetAdded();
                          ClassInfo classInfo = ClassFactory.GetClassInfo(olItem.ClassID);
                          if (itemDataSet.Tables.Contains(classInfo.TableName))
                          {
                            DataTable classTable =
                              itemDataSet.Tables[classInfo.TableName];
                            classTable.Rows[0]["A7_ItemID"] = -1 * (packetCount + 1);
                            classTable.Rows[0].AcceptChanges();
                            classTable.Rows[0].SetAdded();
                          }
                        }
                        DataRowCollection atts = itemDataSet.Tables["tsAttachments"].Rows;
                        // Attachment EntryIDs are copied from BodyID, and custom properties get
                        // decreasing negative EntryIDs from olItemID. Deleted rows are skipped
                        // because their values cannot be written.
                        foreach (DataRow r in atts)
                          if (r.RowState != DataRowState.Deleted)
                            r["EntryID"] = r["BodyID"];
                        DataRowCollection customProps = itemDataSet.Tables["tsCustomProperties"].Rows;
                        foreach (DataRow r in customProps)
                          if (r.RowState != DataRowState.Deleted)
                            r["EntryID"] = olItemID--;


                        // Merge adds this item's tables to the pending batch. batchItemsInfo keeps
                        // the item ID and entry ID so the batch's error records and resend-list
                        // entries can be cleared after sending.
                        newOlItems.Merge(itemDataSet);

                        try
                        {
                          batchItemsInfo.Add(new item_info(odItem.ID, entryID));
                        }
                        catch (Exception ex)
                        {
                          TSLogger.LogError("OlResendThread.resendFunction (batchItemsInfo.Add) ", ex);
                          throw ex;
                        }

                        itemDataSet.Dispose();
                      }
                      else
                      {
                        if (TSSettingsEx.LogEnabled)
                          TSLogger.LogData("TeamServer.Client.OutlookItems.OlResend.CheckResendErrors/CreateInOutlook", "olItem is null (FolderID = " + folderID + ")");
                        folderAdapter.DeleteResendError(entryID, storeID);
                      }
                    }
                  }
                  catch (Exception ex)
                  {
                    // On failure the item leaves the resend list and its error record is updated
                    // as ResendErrorNr, so it stays for a later retry.
                    ResendHelper.RemoveFromResendList(odItem.ID);
                    folderAdapter.UpdateResendError(entryID, storeID, folderID, OlFolderAdapter.ResendErrorNr);

                    if (TSSettingsEx.LogEnabled)
                    {
                      TSLogger.LogError("OlResend.ProcessResendErrors, onItemResend EntryID: " + odItem.EntryID + " ; Folder Name = " + folder.Name + " ; Folder EntryID = " + folder.EntryID, ex);
                    }
                  }
                  finally
                  {
                    if (olItem != null)
                    {
                      olItem.Dispose();
                      olItem = null;
                    }
                  }
                  // odItem and the Outlook object are released for every imported row, whether or
                  // not it joined the batch.
                  OdSession.Dispose(odItem);
                  odItem = null;
                }
                OdSession.Dispose(olItemObj);
                olItemObj = null;
              }
            }
            else if (errorType == OlFolderAdapter.CreateInOutlookErrorNr)
            {
              // CreateInOutlookErrorNr rows use the row's database ItemID. The error is deleted
              // when CreateInOutlook returns true or the item no longer loads, and kept when it
              // returns false or throws.
              errorItemID = Convert.ToInt32(row["ItemID"]);
              try
              {
                if (olItem != null)
                {
                  olItem.Dispose();
                  olItem = null;
                }
                olItem = (OlItem)TeamServer.Client.SDK.TSItem.GetItem(errorItemID);
                if (olItem != null)
                {
                  if (olItem.CreateInOutlook())
                    folderAdapter.DeleteResendError(errorItemID);
                }
                else
                {
                  if (TSSettingsEx.LogEnabled)
                    TSLogger.LogData("OlResend.ProcessResendErrors/CreateInOutlook", "item (" + errorItemID + ") == null");

                  folderAdapter.DeleteResendError(errorItemID);
                }
              }
              catch (Exception ex)
              {
                TSLogger.LogError("OlResend.ProcessResendErrors/CreateInOutlook", ex);
              }
              finally
              {
                if (olItem != null)
                {
                  olItem.Dispose();
                  olItem = null;
                }
              }
              errorItemID = 0;
            }

            if (errorType == OlFolderAdapter.ResendErrorNr)
            {
              // This check runs after the row's item was added and before packetCount is
              // incremented. Trace with PacketSize 4 and every row importing: rows 1 to 4 raise
              // packetCount to 4. Row 5 is added with key -5, and then all five items are sent.
              // packetCount is reset and raised to 1 for that same row, so later batches hold four
              // rows. itemID >= count also sends on the last row.
              if (packetCount >= PacketSize || itemID >= count)
              {
                if (newOlItems.Tables.Count > 0)
                {
                  itemAdapter = (IItemAdapter)ClassFactory.GetLocalDataAdapter(classID);
                  ((TeamServer.DataAdapters.ItemAdapter)itemAdapter).DoNotCheckPermissions = true;
                  ((TeamServer.DataAdapters.ItemAdapter)itemAdapter).Connection = conn;
                  int folderChanged = ResendHelper.SendBatch(folderID, folderEntryID, storeID, newOlItems, itemAdapter, folderAdapter, conn);
                  System.Threading.Thread.Sleep(TSSystemTimeMonitor.Delay);
                  System.Windows.Forms.Application.DoEvents();
                  ResendHelper.DeleteResendErrorsPack(folderAdapter, batchItemsInfo, storeID);
                  // SendBatch may return a different folder ID; the method then carries on under
                  // that ID and reloads folder for it.
                  if (folderChanged != 0 && folderChanged != folderID)
                  {
                    folderID = folderChanged;
                    if (folder != null) folder.Dispose(true);
                    folder = ResendHelper.GetOlFolder(folderAdapter, folderChanged, folderEntryID, storeID, conn);
                  }

                  newOlItems.Clear();
                  newOlItems.Reset();
                  ResendHelper.RemoveFromResendList(batchItemsInfo);
                  batchItemsInfo.Clear();
                }
                packetCount = 0;
              }
            }
            if (errorType == OlFolderAdapter.ResendErrorNr)
            {
              // Progress for ResendErrorNr rows is reported once per batch, when packetCount is 0,
              // while other rows report on every row. OnResendProgress returns the folder ID to
              // continue with, which replaces folderID.
              if (packetCount == 0)
              {
                try
                {
                  folderID = ResendStatus.OnResendProgress(folderID, folderEntryID, storeID, itemID, count, false, folderAdapter);
                }
                catch (Exception ex)
                {
                  TSLogger.LogError("OlResend.ProcessResendErrors/OnResendProgress", ex);
                }
              }
              ++packetCount;
            }
            else
            {
              try
              {
                folderID = ResendStatus.OnResendProgress(folderID, folderEntryID, storeID, itemID, count, false, folderAdapter);
              }
              catch (Exception ex)
              {
                TSLogger.LogError("OlResend.ProcessResendErrors/OnResendProgress", ex);
              }
            }
          }
          catch (Exception ex)
          {
            TSLogger.LogError("OlResend.ProcessResendErrors", ex);
          }
          finally
          {
            if (olItem != null)
            {
              olItem.Dispose();
              olItem = null;
            }
          }
        }

        // errorType still holds the last row's type here, so this final send of pending items and
        // the closing progress report (count of count) run only when that row was a ResendErrorNr
        // row.
        if (errorType == OlFolderAdapter.ResendErrorNr)
        {
          if (newOlItems.Tables.Count > 0)
          { 
            itemAdapter = (IItemAdapter)ClassFactory.GetLocalDataAdapter(classID);
            ((TeamServer.DataAdapters.ItemAdapter)itemAdapter).DoNotCheckPermissions = true;
            ((TeamServer.DataAdapters.ItemAdapter)itemAdapter).Connection = conn;
            int folderChanged = ResendHelper.SendBatch(folderID, folderEntryID, storeID, newOlItems, itemAdapter, folderAdapter, conn);
            ResendHelper.DeleteResendErrorsPack(folderAdapter, batchItemsInfo, storeID);
            if (folderChanged != 0 && folderChanged != folderID)
            {
              folderID = folderChanged;
            }
          }
          try
          {
            folderID = ResendStatus.OnResendProgress(folderID, folderEntryID, storeID, count, count, false, folderAdapter);
          }
          catch (Exception ex)
          {
            TSLogger.LogError("OlResend.ProcessResendErrors/OnResendProgress,Full", ex);
          }
        }
      }
      catch (Exception ex)
      {
        TSLogger.LogError("OlResend.ProcessResendErrors", ex);
      }
      finally
      {
        if (folder != null)
        {
          folder.Dispose(true);
          folder = null;
        }
        // Items of an unsent batch are taken off the resend list on every exit path, including
        // cancellation and errors.
        ResendHelper.RemoveFromResendList(batchItemsInfo);
        if (newOlItems != null)
          newOlItems.Dispose();
        newOlItems = null;
        batchItemsInfo.Clear();
        batchItemsInfo = null;
        if (itemAdapter != null)
        {
          ((IGenericAdapter)itemAdapter).Dispose();
          itemAdapter = null;
        }
        if (fileAdapter != null)
        {
          ((IGenericAdapter)fileAdapter).Dispose();
          fileAdapter = null;
        }
        folderAdapter = null;
        itemAdapter2 = null;
        if (conn != null)
        {
          conn.Dispose();
          conn = null;
        }
      }

      return true;
    }

  }
}
