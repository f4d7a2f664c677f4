using System;
using System.Collections.Generic;

using System.Diagnostics;
using System.Windows.Forms;
using Microsoft.Win32;

using TeamServer.Configuration;

using TeamServer.Data;
using TeamServer.Logger;

using TeamServer.Client.SDK;
using TeamServer.Utils;
using TeamServer.Utils.SystemMonitor;
using TalleLix.Common;
using System.Threading;

namespace TeamServer.Client.OutlookItems.OlData
{
    public class OdSession
    {
        private List<OutlookProvider.Folders> foldersForEvents = new List<OutlookProvider.Folders>();
        private List<OutlookProvider.Folders> foldersForAddEvents = new List<OutlookProvider.Folders>();
        private List<FolderRemoveEventHandler> folderRemoveEventHandlers = new List<FolderRemoveEventHandler>();

        #region Singleton
        private static object lockInstance = new object();
        private static volatile OdSession instance;
        private static bool needRegisterForOlEvents = false;

        [ThreadStatic]
        private static OlFolderAdapter _adapter = null;

        [ThreadStatic]
        private static OlItemAdapter _iadapter = null;

        private DBConnection conn;
        public  DBConnection Connection
        {
            get
            {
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
        private static OlFolderAdapter OFAdapter
        {
            get
            {
                if (_adapter == null)
                {
                    _adapter = new OlFolderAdapter();
                }
                return _adapter;
            }
        }
        private static OlItemAdapter OIAdapter
        {
            get
            {
                if (_iadapter == null)
                {
                    _iadapter = new OlItemAdapter();
                }
                return _iadapter;
            }
        }

        private OdSession()
        {
            InitOutlook();
        }

        private OutlookProvider.Application olApp;
        private OutlookProvider.NameSpace olNS;
        private string defaultPersonalFolderStore;
        private string deletedItemsEntryID;
        private int outlookVer;

        shareLite.Library library;
        OlDataEvents olDataEvents;
        shareLite.Session2 session;

        public void ImportItem(string entryID, string storeID)
        {
            if (session == null)
            {
                InitializeShareLite();
            }

            session.ImportItem(entryID, entryID, storeID);
        }

        public static bool Initialized
        {
            get
            {
                return instance != null;
            }
        }
    
        
        public static OdSession Instance
        {
            get
            {
                if (instance == null)
                {
                    lock (lockInstance)
                    {
                        if (instance == null)
                        {
                            instance = new OdSession();
                        }
                    }
                }
                return instance;
            }
        }

        internal void CancelResend(int folderID, string jobID, OlFolderAdapter olFolderAdapter)
        {
            if (session != null)
            {
                try
                {
                    ResendStatus.CancelResend(folderID, olFolderAdapter);

                    if (TSSettingsEx.LogEnabled)
                    {
                        TSLogger.LogData("Before OlData.CancelResend", "JobID = " + jobID);
                    }
                    OlResend.CancelResend(folderID, olFolderAdapter);
                }
                catch(Exception e)
                {
                    TSLogger.LogError("CancelResend " + jobID, e);
                }
            }
            if (TSSettingsEx.LogEnabled)
            {
                TSLogger.LogData("OlData.CancelResend OK", "JobID = " + jobID);
            }
        }

        /// <summary>
        /// Stops resend threads, then closes Outlook on a separate thread. Returns false only if
        /// the user picks No or an exception occurs; true otherwise.
        /// </summary>
        public static bool CloseInstance(bool silently, int waitSecs)
        {
            if (TSSettingsEx.LogEnabled)
            {
                TSLogger.LogData("OdSession::CloseInstance", "Begin");
            }
            OlResend.WakeUpThreads();
            OlResend.StopThreads();

            Thread threadClose = null;

            try
            {
                lock (lockInstance)
                {
                    int sec = 0;
                    threadClose = new Thread(new ThreadStart(CloseInstanceThread));
                    threadClose.Name = Functions.GetUniqueThreadName("CloseOutLookThread_");
                    threadClose.Start();

                    // Under the MAPI provider, only the close thread is waited on. Otherwise the
                    // loop below waits until no OUTLOOK process is left. Both loops check once per
                    // second, for up to waitSecs seconds per round.
                    if (OutlookProvider.ProviderFactory.Provider == OutlookProvider.OutlookProviderType.MAPI)
                    {
                        // A short pause lets a fast close finish before any progress bar or prompt
                        // is shown.
                        Thread.Sleep(500);
                        Application.DoEvents();
                        if (!threadClose.IsAlive)
                        {
                            return true;
                        }
                        while (true)
                        {
                            if (!silently)
                            {
                                Progress.ShowProgressBar("OlDataClose", "Disabling OutShare Synchronizer...", false, 20, ProgressBarStyle.Marquee, null);
                            }
                            // sec is not reset between rounds in this branch, so after a
                            // Cancel/retry the wait loop runs no more iterations and the prompt
                            // returns at once.
                            for (; threadClose.IsAlive && sec < waitSecs; sec++)
                            {
                                Thread.Sleep(1000);
                                Application.DoEvents();
                            }
                            Progress.HideProgressBar("OlDataClose", null);
                            if (!threadClose.IsAlive)
                            {
                                return true;
                            }

                            if (!silently)
                            {
                                DialogResult dr = MessageBox.Show(Properties.Resources.WRN_DISABLE_FORCELY,
                                                OutShareSettings.ProductName,
                                                MessageBoxButtons.YesNoCancel,
                                                MessageBoxIcon.Warning);

                                // The close thread may finish while the dialog is open. It is
                                // checked again so a finished close is not aborted or reported as
                                // forced.
                                if (!threadClose.IsAlive)
                                {
                                    return true;
                                }

                                if (dr == DialogResult.Yes)
                                {
                                    if (TSSettingsEx.LogEnabled)
                                    {
                                        TSLogger.LogData("OdSession::CloseInstance", "User selects to disable forcely");
                                    }

                                    try
                                    {
                                        if (threadClose != null && threadClose.IsAlive)
                                        {
                                            threadClose.Abort();
                                        }
                                    }
                                    catch
                                    { }

                                    try
                                    {
                                        ClearStaticData();
                                    }
                                    catch
                                    { }

                                    // Dropping the instance lets the next Instance call build a
                                    // new session rather than reuse a half-closed one.
                                    instance = null;
                                    return true;
                                }
                                else if (dr == DialogResult.No)
                                {
                                    if (TSSettingsEx.LogEnabled)
                                    {
                                        TSLogger.LogData("OdSession::CloseInstance", "User selects to not to Disable");
                                    }
                                    return false;
                                }
                                else
                                {
                                    if (TSSettingsEx.LogEnabled)
                                    {
                                        TSLogger.LogData("OdSession::CloseInstance", "User selects to retry Disabling");
                                    }
                                }
                            }
                            else
                            {
                                // In silent mode no prompt is shown; the method returns true even
                                // if the close thread is still running, and the finally block
                                // aborts it.
                                return true;    
                            }
                        }
                    }
                    Process[] proc = null;
                    while (true)
                    {
                        // The counter is reset each round here, so every Cancel/retry waits up to
                        // another waitSecs seconds.
                        sec = 0;
                        proc = Process.GetProcessesByName("OUTLOOK");
                        if (proc.Length > 0 && !silently)
                        {
                            Progress.ShowProgressBar("OlDataClose", "Disabling OutShare Synchronizer...", false, 20, ProgressBarStyle.Marquee, null);
                        }
                        for(;proc.Length > 0 && sec < waitSecs; sec++)
                        {
                            Thread.Sleep(1000);
                            Application.DoEvents();

                            proc = Process.GetProcessesByName("OUTLOOK");
                        } 
                        Progress.HideProgressBar("OlDataClose", null);
                        Application.DoEvents();
                        proc = Process.GetProcessesByName("OUTLOOK");
                        // Silent mode never prompts or kills; it reports success after the wait
                        // even if Outlook is still running.
                        if (proc.Length <= 0 || silently)
                        {
                            return true;
                        }

                        DialogResult dr = MessageBox.Show(Properties.Resources.WRN_CLOSE_OL_FORCELY,
                                            OutShareSettings.ProductName,
                                            MessageBoxButtons.YesNoCancel,
                                            MessageBoxIcon.Warning);

                        // The process may exit while the dialog is open. The list is read again so
                        // no kill is attempted when nothing is left.
                        proc = Process.GetProcessesByName("OUTLOOK");
                        if (proc.Length == 0)
                        {
                            return true;
                        }

                        if (dr == DialogResult.Yes)
                        {
                            if (TSSettingsEx.LogEnabled)
                            {
                                TSLogger.LogData("OdSession::CloseInstance", "User selects to kill Outlook");
                            }

                            try
                            {
                                if (threadClose != null && threadClose.IsAlive)
                                {
                                    threadClose.Abort();
                                }
                            }
                            catch
                            { }

                            try
                            {
                                ClearStaticData();
                            }
                            catch
                            { }

                            instance = null;

                            // Up to 3 kill rounds, each followed by about 300 ms of message
                            // pumping, stopping early once no OUTLOOK process remains. The method
                            // returns true whether or not the processes are gone.
                            for (int i = 0; i < 3; i++)
                            {
                                proc = Process.GetProcessesByName("OUTLOOK");
                                if (proc.Length == 0)
                                {
                                    return true;
                                }

                                try
                                {
                                    foreach (Process p in proc)
                                    {
                                        // Without rights nothing more can be done anyway, so
                                        // failures are ignored.
                                        try
                                        {//Если нет прав, то мы в любом случае ничего не можем сделать.
                                            p.Kill();
                                        }
                                        catch
                                        { }
                                    }
                                }
                                catch
                                { }
                                for (int j = 0; j < 3; j++)
                                {
                                    Application.DoEvents();
                                    Thread.Sleep(100);
                                }
                                
                            }

                            return true;
                        }
                        else if (dr == DialogResult.No)
                        {
                            if (TSSettingsEx.LogEnabled)
                            {
                                TSLogger.LogData("OdSession::CloseInstance", "User selects to not to kill Outlook");
                            }

                            return false;
                        }
                        else
                        {
                            if (TSSettingsEx.LogEnabled)
                            {
                                TSLogger.LogData("OdSession::CloseInstance", "User selects to retry closing outlook");
                            }
                        }
                    }
                }
            }
            catch(Exception e)
            {
                TSLogger.LogError("OlData.OdSession.CloseInstance", e);
                return false;
            }
            finally
            {
                try
                {
                    if (threadClose != null && threadClose.IsAlive)
                    {
                        threadClose.Abort();
                    }
                }
                catch
                { }

                try
                {
                    ClearStaticData();
                }
                catch
                { }

                instance = null;
            }
        }

        /// <summary>
        /// Runs on the close thread. It disposes the current instance and then clears the
        /// singleton. It reads instance without taking the lock.
        /// </summary>
        public static void CloseInstanceThread()
        {
            if (instance != null)
            {
                instance.Dispose();
                instance = null;
            }
        }

        /// <summary>
        /// Subscriptions are removed before logoff so no events arrive into a session that is
        /// closing. Each entry is handled in its own try block so one failing folder does not leave
        /// the others subscribed.
        /// </summary>
        private void Dispose()
        {
            try
            {
                try
                {
                    OutlookProvider.Folders fol = null;
                    for (int i = foldersForEvents.Count - 1; i >= 0; i--)
                    {
                        fol = foldersForEvents[i];
                        try
                        {
                            foldersForEvents.RemoveAt(i);
                            fol.FolderChange -= new OutlookProvider.FoldersEvents_FolderChangeEventHandler(OlDataEvents.Folders_FolderChange);
                            // Walks backwards so RemoveAt(i) does not shift entries still to be
                            // visited. folderRemoveEventHandlers[i] is paired with
                            // foldersForEvents[i] by position, so both lists must keep the same
                            // order and length.
                            fol.FolderRemove -= new OutlookProvider.FoldersEvents_FolderRemoveEventHandler(folderRemoveEventHandlers[i].Folders_FolderRemove);
                        }
                        catch (Exception e)
                        {
                            TSLogger.LogError("TeamServer.Client.OutlookItems::OdSession::Dispose", e);
                        }
                        
                    }
                    for (int i = foldersForAddEvents.Count - 1; i >= 0; i--)
                    {
                        fol = foldersForAddEvents[i];
                        try
                        {
                            foldersForAddEvents.RemoveAt(i);
                            fol.FolderAdd -= new OutlookProvider.FoldersEvents_FolderAddEventHandler(OlDataEvents.Folders_FolderAdd);
                        }
                        catch (Exception e)
                        {
                            TSLogger.LogError("TeamServer.Client.OutlookItems::OdSession::Dispose", e);
                        }
                    }
                }
                catch (Exception e)
                {
                    TSLogger.LogError("TeamServer.Client.OutlookItems::OdSession::Dispose", e);
                }

                if (TSSettingsEx.LogEnabled)
                {
                    TSLogger.LogData("TeamServer.Client.OutlookItems::OdSession::Dispose", "Before Outlook Dispose");
                }

                try
                {
                    olNS.Logoff();
                }
                catch (Exception ex)
                {
                    TSLogger.LogError("Error disconnecting from OutlookNameSpace...", ex);
                }
                // The namespace and application are disposed even when Logoff fails; Quit runs
                // after the namespace is released.
                olNS.Dispose();
                olApp.Quit();
                olApp.Dispose();

                if (TSSettingsEx.LogEnabled)
                {
                    TSLogger.LogData("TeamServer.Client.OutlookItems::OdSession::Dispose", "Outlook Dispose OK");
                }

                RSession.DisposeInstance();

                DisposeShareLite();
             }
             catch (Exception e)
             {
                TSLogger.LogError("TeamServer.Client.OutlookItems::OdSession::Dispose", e);
             }
        }

        private void DisposeShareLite()
        {

            try
            {
                if (TSSettingsEx.LogEnabled)
                {
                    TSLogger.LogData("TeamServer.Client.OutlookItems::OdSession::Dispose", "Before ShareLite Dispose");
                }

                OlDataEvents.itemsInResend.RemoveRange(0, OlDataEvents.itemsInResend.Count);

                olDataEvents = null;

                shareLite.Folders folders = null;

                if (session == null)
                {
                    return;
                }

                try
                {
                    folders = session.Folders;
                    // Always removes index 1 (the collection is 1-based) as many times as the
                    // starting count, so removals do not depend on indexes shifting.
                    for (int i = folders.Count; i > 0; i--)
                    {
                        try
                        {
                            folders.Remove(1);
                        }
                        catch
                        { }
                    }

                }
                catch { }

                Dispose(folders);
                folders = null;

                Dispose(session);
                session = null;

                try
                {
                    library.ForceLogoff();
                }
                catch { }
                // Kept in step with the increments in InitializeShareLite and Refresh. The
                // decrement happens even if ForceLogoff threw.
                Functions.ShareliteLogins--;
                Dispose(library);
                library = null;

                if (TSSettingsEx.LogEnabled)
                {
                    TSLogger.LogData("TeamServer.Client.OutlookItems::OdSession::Dispose", "ShareLite Dispose OK");
                }
            }
            catch (Exception e)
            {
                TSLogger.LogError("TeamServer.Client.OutlookItems::OdSession::DisposeSharelite", e);
            }
        }
        #endregion Singleton
        
        public static void Dispose(object o)
        {
            OutlookProvider.NameSpace.Dispose(o);
        }

        public static OutlookProvider.Application OlApp
        {
            get 
            {
                return Instance.olApp; 
            }
        }
        
        /// <summary>
        /// Every read first checks that Outlook still answers, and can replace the singleton.
        /// Callers should read this again rather than cache the returned namespace.
        /// </summary>
        public static OutlookProvider.NameSpace OlNS
        {
            get
            {
                lock (lockInstance)
                {
                    CheckOutlook();
                }
                return Instance.olNS;
            }
        }
        
        public string DefaultStoreID
        {
            get
            {
                return defaultPersonalFolderStore;
            }
        }

        /// <summary>
        /// The entry ID is loaded on first use and cached. On failure it stays null, so the next
        /// read tries again.
        /// </summary>
        public string DeletedItemsEntryID
        {
            get
            {
                if (deletedItemsEntryID == null)
                {
                    try
                    {
                        deletedItemsEntryID = olNS.GetDefaultFolder(OutlookProvider.OlDefaultFolders.olFolderDeletedItems).EntryID;
                    }
                    catch(Exception e)
                    {
                        TSLogger.LogError("OlData.cs/OdSession/DeletedItemsEntryID", e);
                        deletedItemsEntryID = null;
                    }
                }
                
                return deletedItemsEntryID;
            }
        }
        
        public int OutlookVersion
        {
            get
            {
                return outlookVer;
            }
        }
        
        public OlDataEvents OlEvents
        {
            get
            {
                return olDataEvents;
            }
        }

        /// <summary>
        /// A new wrapper is made on each read. It is null until InitializeShareLite has created a
        /// session.
        /// </summary>
        public OdFolders Folders
        {
            get
            {
                if(session == null)
                {
                    return null;
                }

                return new OdFolders(session.Folders);
            }
        }

        /// <summary>
        /// Does nothing if a session already exists. Each new session raises
        /// Functions.ShareliteLogins, which DisposeShareLite lowers again.
        /// </summary>
        public void InitializeShareLite()
        {
            if (session == null)
            {
                if (TSSettingsEx.LogEnabled)
                {
                    TSLogger.LogData("OdSession::InitializeShareLite", "Before InitializeShareLite");
                }

                if (Instance == null)
                {
                    throw new Exception("Instance == null");
                }

                olDataEvents = new OlDataEvents();
                library = new shareLite.Library();
                
                session = (shareLite.Session2)library.Logon((shareLite.IShareLiteExt)olDataEvents);
                Functions.ShareliteLogins++;

                shareLite.Options options = session.Options;
                int iCount = options.Count;
                // Options is indexed from 1. Only the first option named
                // IgnoreModificationTimeChanges is switched off, so modification-time changes are
                // reported.
                for(int i = 1; i <= iCount; i++)
                {
                    shareLite.Option opt = (shareLite.Option)options[i];
                    if (opt.Name == "IgnoreModificationTimeChanges")
                    {
                        opt.Value = false;
                        break;
                    }
                }
                
                if (TSSettingsEx.LogEnabled)
                {
                    TSLogger.LogData("OdSession", "InitializeShareLite OK");
                }
                
                
            }
        }

        /// <summary>
        /// Probes the namespace by reading its Application. On any failure the old data is cleared,
        /// a new singleton is made (its constructor already starts Outlook) and InitOutlook runs on
        /// it again. Events are registered again if a registration was done before.
        /// </summary>
        public static void CheckOutlook()
        {
            lock (lockInstance)
            {
                try
                {
                    if (Instance.olNS == null)
                    {
                        throw new Exception("Instance.olNS - Namespace is null");
                    }
                    OutlookProvider.Application olNSApp = Instance.olNS.Application;
                    olNSApp.Dispose();
                    olNSApp = null;
                }
                catch (Exception e)
                {
                    TSLogger.LogError("OdSession::CheckOutlook - getting OlNS.Application", e);
                    Instance.ClearData();
                    // Clearing the singleton makes the following Instance call build a new
                    // OdSession.
                    instance = null;
                    Instance.InitOutlook();
                    if (needRegisterForOlEvents)
                        RegistryForOutlookEvents();
                }
            }
        }

        public void ClearData()
        {
            ClearStaticData();
            olApp = null;
            olNS = null;
            defaultPersonalFolderStore = null;
            library = null;
            olDataEvents = null;
            session = null;
            foldersForEvents.Clear();
            foldersForAddEvents.Clear();
            folderRemoveEventHandlers.Clear();
        }

        private static void ClearStaticData()
        {
            OlDataEvents.itemsInResend.RemoveRange(0, OlDataEvents.itemsInResend.Count);
        }

        /// <summary>
        /// Reads the version number from the CurVer class name, e.g. "Outlook.Application.16" gives
        /// 16. If the key is missing or unreadable, 9 is returned.
        /// </summary>
        static private int GetOutlookVersionRegistry()
        {
            try
            {
                RegistryKey rk = Registry.ClassesRoot.OpenSubKey("Outlook.Application\\CurVer");

                int iVersion = Convert.ToInt32(rk.GetValue("", true).ToString().Replace("Outlook.Application.", ""));
                
                rk.Close();

                if (TSSettingsEx.LogEnabled)
                {
                    TSLogger.LogData("OutlookProvider: MOM mode. Outlook version " + iVersion, "");
                }

                return iVersion;
            }
            catch (Exception e)
            {
                TSLogger.LogError("TeamServer.Client.OutlookItems.OlData.OdSession.GetOutlookVersionRegistry()", e);
            }
            return 9;
        }

        /// <summary>
        /// Both the Inbox and, failing that, Contacts are tried for the default store ID. If both
        /// fail, the Contacts error is rethrown and construction of the session fails.
        /// </summary>
        private void InitOutlook()
        {
            if (TSSettingsEx.LogEnabled)
            {
                TSLogger.LogData("TeamServer.Client.OutlookItems::OdSession::InitOutlook", "Before Init Outlook");
            }
            if (TSSettingsEx.LogEnabled)
            {
                TSLogger.LogDebug("TeamServer.Client.OutlookItems::OdSession::InitOutlook", "Call Stack\n" + Environment.StackTrace);
            }


            olApp = new OutlookProvider.Application();
            olNS = olApp.GetNamespace("MAPI");

            outlookVer = GetOutlookVersionRegistry();

            TSLogger.Logger.Log("OutlookProvider: MOM mode. MOM version " + olApp.Version);
            TSLogger.Logger.Log("MOM log location is: " + olApp.LogLocation);
            TSLogger.Logger.Log("MOM log max size is: " + olApp.LogSize);
            TSLogger.Logger.Log("outlookVer: " + outlookVer);
            TSLogger.Logger.Log("----------------------------------------------------------------");
            TSLogger.LogData("OlData.cs/OdSession/InitOutlook()", "Start logon to Outlook Namespace");

            // Logon runs without a profile or password. Whether a new MAPI session is used comes
            // from the LogonToNewMapiSession setting, which defaults to true.
            olNS.Logon(System.Reflection.Missing.Value, System.Reflection.Missing.Value, false, Convert.ToBoolean(Configuration.TSSettings.GetValue("LogonToNewMapiSession", "true")));

            if (TSSettingsEx.LogEnabled)
            {
                TSLogger.LogData("OlData.cs/OdSession/InitOutlook()", "End logon to Outlook Namespace");
            }

            OutlookProvider.MAPIFolder folder = null;

            try
            {
                folder = olNS.GetDefaultFolder(OutlookProvider.OlDefaultFolders.olFolderInbox);
                defaultPersonalFolderStore = folder.StoreID;
            }
            catch (Exception e)
            {
                TSLogger.LogData("OlData.cs/OdSession/InitOutlook(): Inbox", e.Message);
                if (folder != null)
                {
                    folder.Dispose();
                }
                folder = null;
            }

            
            if (folder == null)
            {
                try
                {
                    folder = olNS.GetDefaultFolder(OutlookProvider.OlDefaultFolders.olFolderContacts);
                    defaultPersonalFolderStore = folder.StoreID;
                }
                catch (Exception e)
                {
                    TSLogger.LogError("OlData.cs/OdSession/InitOutlook(): Contacts", e);
                    if (folder != null)
                    {
                        folder.Dispose();
                    }
                    folder = null;
                    throw e;
                }
            }
            if (folder != null)
            {
                folder.Dispose();
                folder = null;
            }
            if (TSSettingsEx.LogEnabled)
            {
                TSLogger.LogData("TeamServer.Client.OutlookItems::OdSession::InitOutlook", "Init Outlook OK");
            }
        }

        private void OlNS_SendReceiveStart()
        {
            OlResend.SendReceiveStart();
        }

        private void OlNS_SendReceiveEnd()
        {
            OlResend.SendReceiveEnd();
        }

        
        public void ResendComplete(OlFolder folder)
        {
            System.Runtime.Remoting.Messaging.CallContext.FreeNamedDataSlot("ResendFolder");
            System.Runtime.Remoting.Messaging.CallContext.FreeNamedDataSlot("ResendItem");
        }

        /// <summary>
        /// Logs on again and replaces the session without disposing the old one, and raises the
        /// login counter each time.
        /// </summary>
        internal void Refresh()
        {
            try
            {
                session = (shareLite.Session2)library.Logon((shareLite.IShareLiteExt)olDataEvents);
                Functions.ShareliteLogins++;
            }
            catch(Exception e)
            {
                TSLogger.LogError("TeamServer.Client.OutlookItems::OlData::OdSession::Refresh", e);
            }
        }

        /// <summary>
        /// Returns null when Outlook cannot resolve the folder. Otherwise it makes sure the session
        /// knows the folder, then subscribes its parent's and its own subfolder collections.
        /// </summary>
        public OdFolder AddFolderToEvents(string entryID, string storeID)
        {
            OutlookProvider.MAPIFolder mApiFolder = null;
            OutlookProvider.MAPIFolder mApiFolderParent = null;

            try
            {
                mApiFolder = OlNS.GetFolderFromID(entryID, storeID);
            }
            catch
            { }

            if (mApiFolder == null)
            {
                return null;
            }

            if (session == null)
            {
                InitializeShareLite();
            }

            try
            {
                // The count is read only to probe whether the session still responds. If it
                // throws, the session is torn down and a new one is built below.
                int session_folders_count = session.Folders.Count;
            }
            catch
            {
                DisposeShareLite();
            }

            if (session == null)
            {
                InitializeShareLite();
            }

            shareLite.Folder sl_folder = null;
            try
            {
                sl_folder = session.Folders.Find(null, entryID, storeID);
            }
            catch (System.Runtime.InteropServices.COMException e)
            {
                // 0x80020003 is the member-not-found error; here it means the folder is not yet
                // known to the session, so it is added. Any other COM error is logged and
                // rethrown.
                if (e.ErrorCode == unchecked((int)0x80020003))
                {
                    try
                    {
                        sl_folder = session.Folders.Add(entryID, storeID, entryID, null);
                    }
                    catch (Exception ea)
                    {
                        TeamServer.Logger.TSLogger.LogError("TeamServer.Client.OutlookItems.OlData::OdSession::AddFolderToEvents session.Folders.Add", ea);
                        throw ea;
                    }
                }
                else
                {
                    TeamServer.Logger.TSLogger.LogError("TeamServer.Client.OutlookItems.OlData::OdSession::AddFolderToEvents", e);
                    throw e;
                }
            }

            try
            {
                mApiFolderParent = mApiFolder.Parent as OutlookProvider.MAPIFolder;
            }
            catch(Exception e)
            {
                TSLogger.LogData("OdSession/AddFolderToEvents()/getting parent", e.Message);
                mApiFolderParent = null;
            }

            if (mApiFolderParent != null)
            {
                if (mApiFolderParent != null)
                {

                    OutlookProvider.Folders folders = mApiFolderParent.Folders;
                    OutlookProvider.Folders subfolders = mApiFolder.Folders;
                    
                    // The parent's Folders collection is watched for change/remove, and the
                    // folder's own subfolder collection is watched for additions. Each is
                    // subscribed at most once, checked by the parent IDs.
                    AddFoldersToOlEvents(folders);

                    if (!SignedForOlEvents(subfolders, foldersForAddEvents))
                    {
                        foldersForAddEvents.Add(subfolders);
                        subfolders.FolderAdd += new OutlookProvider.FoldersEvents_FolderAddEventHandler(OlDataEvents.Folders_FolderAdd);
                    }
                }
            }

            
            // COM wrappers are released on every path that reaches here. The early return above
            // leaves nothing to release, because mApiFolder is null there.
            Dispose(mApiFolder);
            Dispose(mApiFolderParent);
            mApiFolderParent = null;
            mApiFolder = null;
            return new OdFolder(sl_folder);
        }

        public void AddFoldersToOlEvents(OutlookProvider.Folders folders)
        {
            if (!SignedForOlEvents(folders, foldersForEvents))
            {
                foldersForEvents.Add(folders);
                folders.FolderChange += new OutlookProvider.FoldersEvents_FolderChangeEventHandler(OlDataEvents.Folders_FolderChange);

                // The handler keeps the parent's entry and store IDs, captured at subscription
                // time, so a FolderRemove event can be traced to its parent even after the COM
                // object is no longer usable.
                FolderRemoveEventHandler handler = new FolderRemoveEventHandler(((OutlookProvider.MAPIFolder)folders.Parent).EntryID, ((OutlookProvider.MAPIFolder)folders.Parent).StoreID);
                // The handler is appended at the same position as the folder added above. Dispose
                // and RemoveFolderFromEvents find it again by that shared index.
                folderRemoveEventHandlers.Add(handler);
                folders.FolderRemove += new OutlookProvider.FoldersEvents_FolderRemoveEventHandler(handler.Folders_FolderRemove);
            }
        }

        public bool IsFolderSignedForEvents(string entryID, string storeID)
        {
            return SignedForOlEvents(entryID, storeID, foldersForAddEvents) >= 0;
        }
        
        private bool SignedForOlEvents(OutlookProvider.Folders folders, List<OutlookProvider.Folders> list)
        {
            OutlookProvider.MAPIFolder folder = (OutlookProvider.MAPIFolder)folders.Parent;
            bool value = SignedForOlEvents(folder.EntryID, folder.StoreID, list) > -1;
            folder = null;
            return value;
        }

        /// <summary>
        /// The cached parent IDs are compared, not the live Folders object, so a match is possible
        /// even after the underlying folder has gone stale.
        /// </summary>
        private int SignedForOlEvents(string entryID, string storeID, List<OutlookProvider.Folders> list)
        {
            for (int i = 0; i < list.Count; i++)
            {
                OutlookProvider.Folders folders = null;
                try
                {
                    folders = list[i];
                    // Returns the index of the first entry whose cached parent entry and store IDs
                    // both match, or -1. An entry that throws a COMException on access is dropped
                    // from the list and the index is stepped back, so the next entry is not
                    // skipped. A lookup can therefore shrink the list as a side effect.
                    if (folders.Cashed_ParentEntryID == entryID && folders.Cashed_ParentStoreID == storeID)
                    {
                        return i;
                    }
                }
                catch (System.Runtime.InteropServices.COMException)
                {
                    list.RemoveAt(i);
                    i--;
                }
            }
            return -1;
        }

        public void RemoveFolderFromEvents(OlFolder folder)
        {
            if (String.IsNullOrEmpty(folder.EntryID) || String.IsNullOrEmpty(folder.StoreID))
            {
                return;
            }
            OutlookProvider.Folders folders = null;
            try
            {
                // The FolderAdd subscription is keyed by the folder itself, while the
                // change/remove subscription below is keyed by its parent. Both lookups are needed
                // to undo what AddFolderToEvents set up.
                int index = SignedForOlEvents(folder.EntryID, folder.StoreID, foldersForAddEvents);
                if (index > -1)
                {
                    try
                    {
                        folders = foldersForAddEvents[index];
                        foldersForAddEvents.RemoveAt(index);
                        folders.FolderAdd -= new OutlookProvider.FoldersEvents_FolderAddEventHandler(OlDataEvents.Folders_FolderAdd);
                        Dispose(folders);
                        folders = null;
                    }
                    catch (Exception)
                    { }
                }
                if (folder.ParentOlFolder != null)
                {
                    index = SignedForOlEvents(folder.ParentOlFolder.EntryID, folder.ParentOlFolder.StoreID, foldersForEvents);
                    if (index > -1)
                    {
                        try
                        {
                            bool anyFound = false;
                            foreach (OlFolder olf in folder.ParentOlFolder.Folders)
                            {
                                if (SignedForOlEvents(olf.EntryID, olf.StoreID, foldersForAddEvents) > -1)
                                {
                                    anyFound = true;
                                    break;
                                }
                            }
                            // The parent's FolderChange/FolderRemove subscription is dropped only
                            // when no sibling is still subscribed for FolderAdd. One subscription
                            // on the parent's Folders serves all of its children.
                            if (!anyFound)
                            {
                                folders = foldersForEvents[index];
                                foldersForEvents.RemoveAt(index);
                                folders.FolderChange -= new OutlookProvider.FoldersEvents_FolderChangeEventHandler(OlDataEvents.Folders_FolderChange);
                                // The removal handler is read at the same index as the folder
                                // list. This holds only while foldersForEvents and
                                // folderRemoveEventHandlers are added and removed together;
                                // SignedForOlEvents can drop a stale entry from foldersForEvents
                                // alone, after which the two lists no longer line up.
                                folders.FolderRemove -= new OutlookProvider.FoldersEvents_FolderRemoveEventHandler(folderRemoveEventHandlers[index].Folders_FolderRemove);
                                Dispose(folders);
                                folders = null;
                            }
                        }
                        catch (Exception)
                        { }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        public void RemoveFolderFromEventsRecursive(OlFolder folder)
        {
            foreach (OlFolder subFolder in folder.Folders)
            {
                RemoveFolderFromEventsRecursive(subFolder);
            }
            RemoveFolderFromEvents(folder);
        }

        public void RemoveFolderFromSynchronization(OlFolder folder)
        {
            RemoveFolderFromEvents(folder);
            if (IsFolderPublicOrShared(folder.ID))
            {
                OFAdapter.SetSynchronizable(folder.ID, false);
            }
            else
            {
                OFAdapter.RemoveFromSynchronization(folder.ID, folder.Parent.ID);
            }
        }

        public void RemoveFolderFromSynchronizationRecursive(OlFolder folder)
        {
            RemoveFolderFromEventsRecursive(folder);
            if (IsFolderPublicOrShared(folder.ID))
            {

                OFAdapter.SetNotSynchronizableRecursive(folder.ID);
            }
            else
            {
                RemoveFolderFromSynchronizationProcessRecursive(folder);
            }
        }

        private void RemoveFolderFromSynchronizationProcessRecursive(OlFolder folder)
        {
            foreach (OlFolder folderSub in folder.Folders)
            {
                RemoveFolderFromSynchronizationRecursive(folderSub);
            }
            OFAdapter.RemoveFromSynchronization(folder.ID, folder.Parent.ID);
        }


        /// <summary>
        /// A folder counts as public or shared only when its title is exactly "Public Folders" or
        /// "Shared Folders". Such folders are only marked as not synchronizable; other folders are
        /// removed from synchronization.
        /// </summary>
        public bool IsFolderPublicOrShared(int id)
        {
            string sTitle = OFAdapter.IsFolderPublic(id);

            if (sTitle == "Public Folders" || sTitle == "Shared Folders")
            {
                return true;
            }
            return false;
        }
        

        public void AddEventHandler_OnItemAdd(OlDataEvents.ItemHandler ItemAdded)
        {
            OlDataEvents.ItemAdded += ItemAdded;
        }

        public void AddEventHandler_OnItemChanged(OlDataEvents.ItemHandler ItemChanged)
        {
            OlDataEvents.ItemChanged += ItemChanged;
        }

        public void AddEventHandler_OnItemDeleted(OlDataEvents.ItemHandler ItemDeleted)
        {
            OlDataEvents.ItemDeleted += ItemDeleted;
        }

        public OdItem GetOdItemFromID(string entryID, string storeID)
        {
            try
            {
                if (session == null)
                {
                    return null;
                }
                shareLite.Item item = session.GetItemFromID(null, entryID, storeID);

                return new OdItem(item);
            }
            catch
            {
                return null;
            }
        }

        public void LockItem(string entryID, string storeID, bool autoUnlock)
        {
            if (session != null)
            {
                session.LockItem(entryID, storeID, autoUnlock);
            }
        }

        public void UnlockItem(string entryID, string storeID)
        {
            if (session != null)
            {
                session.UnlockItem(entryID, storeID);
            }
        }

        /// <summary>
        /// Resolves the parent in Outlook, restoring missing ancestors recursively. For the public
        /// root, for folder 503 and for its direct children, the parent falls back to the "OutShare
        /// Folders" store.
        /// </summary>
        public OutlookProvider.MAPIFolder RestoreFolderInOutlook(OlFolder folder)
        {
            OutlookProvider.MAPIFolder mApiParent = null;
            string parentEntryID = "";
            string parentStoreID = "";
            try
            {
                if (folder.Parent != null)
                {
                    parentEntryID = ((OlFolder)folder.Parent).EntryID;
                    parentStoreID = ((OlFolder)folder.Parent).StoreID;
                    mApiParent = OlNS.GetFolderFromID(parentEntryID, parentStoreID);
                }
            }
            catch
            {
            }
           
            if (mApiParent == null)
            {
                if (folder.ID == TSSession.CurrentSession.RootFolder.PublicFolderID || folder.ID == 503 || (folder.Parent != null && folder.Parent.ID == 503))
                {
                    mApiParent = OlUtils.GetItem(OlNS.Folders, "OutShare Folders");
                }
                else
                {
                    mApiParent = RestoreFolderInOutlook(folder.ParentOlFolder);
                    if (mApiParent == null)
                    {
                        throw new Exception("Can not create folder in Outlook");
                    }
                }
            }
            return RestoreFolderInOutlook(folder, mApiParent);
        }

        public void RestoreFolderInOutlookRecursive(OlFolder folder)
        {
            RestoreFolderInOutlook(folder);
            RestoreFolderContentsInOutlook(folder);
            TSFoldersList subFolders = folder.Folders;
            foreach (OlFolder subFolder in subFolders)
            {
                RestoreFolderInOutlookRecursive(subFolder);
            }
        }

        public OutlookProvider.MAPIFolder RestoreFolderInOutlook(OlFolder folder, OutlookProvider.MAPIFolder mapiParent)
        {
            OutlookProvider.MAPIFolder mApiFolder = null;
            try
            {
                mApiFolder = OlNS.GetFolderFromID(folder.EntryID, folder.StoreID);
            }
            catch
            { }

            try
            {
                if (mApiFolder == null)
                {
                    try
                    {
                        mApiFolder = OlUtils.GetItem(mapiParent.Folders, folder.Name);
                    }
                    catch(Exception e)
                    {
                        TeamServer.Logger.TSLogger.LogError("TeamServer.Client.OutlookItems.OlData.OdSession->RestoreFolderInOutlook: Could not restore folder:" + folder.Name, e);
                    }
                    if (mApiFolder == null)
                    {
                        OutlookProvider.OlDefaultFolders folderType = OlFolder.ConvertFolderType(folder.FolderType);
                        // A missing sent-mail folder is created as an Inbox-type folder.
                        if (folderType == OutlookProvider.OlDefaultFolders.olFolderSentMail)
                        {
                            folderType = OutlookProvider.OlDefaultFolders.olFolderInbox;
                        }
                        mApiFolder = mapiParent.Folders.Add(folder.Name, folderType);
                    }
                    // A folder that had to be found or created gets its new IDs written back to
                    // both the object and the database.
                    folder.EntryID = mApiFolder.EntryID;
                    folder.StoreID = mApiFolder.StoreID;

                    OFAdapter.SetEntryIDAndStoreID(folder.ID, folder.EntryID, folder.StoreID);
                }
                else
                {
                    // A folder that still exists under a different parent is moved under the
                    // expected one.
                    if (mApiFolder.Parent is OutlookProvider.MAPIFolder && mapiParent != null)
                    {
                        if (((OutlookProvider.MAPIFolder)mApiFolder.Parent).EntryID != mapiParent.EntryID ||
                            ((OutlookProvider.MAPIFolder)mApiFolder.Parent).StoreID != mapiParent.StoreID)
                        {
                            mApiFolder.MoveTo(mapiParent);
                        }
                    }
                }

                AddFolderToEvents(folder.EntryID, folder.StoreID);
            }
            catch (Exception ex)
            {
                TeamServer.Logger.TSLogger.LogError("TeamServer.Client.OutlookItems.OlData.OdSession.RestoreFolderInOutlook", ex);
                return null;
            }
            return mApiFolder;
        }

        public void RestoreFolderContentsInOutlook(OlFolder folder)
        {
            Instance.AddFolderToEvents(folder.EntryID, folder.StoreID);
            
            foreach (TSItemHeader header in folder.Items)
            {
                ((OlItem)header.Item).CreateInOutlook();
            }
        }

        public static void AddFoldersToEvents(int parentID, OlFolderAdapter folderAdapter)
        {
            AddFoldersToEvents(parentID, false, folderAdapter);
        }

        /// <summary>
        /// Subscribes each stored folder under parentID that has both IDs. Each resend runs only
        /// when resendRequired is set and the folder resolved in Outlook. Sleeps
        /// TSSystemTimeMonitor.Delay before and after each row.
        /// </summary>
        public static void AddFoldersToEvents(int parentID, bool resendRequired, OlFolderAdapter olAdapter)
        {
            System.Data.DataTable dt = olAdapter.SelectEntryIDAndStoreIDsUnderParentID(parentID);

            if (dt == null)
            {
                return;
            }

            System.Threading.Thread.Sleep(TSSystemTimeMonitor.Delay);

            OdSession odSession = OdSession.Instance;

            string sEntryID = "";
            string sStoreID = "";
            foreach (System.Data.DataRow fRow in dt.Rows)
            {
                sEntryID = Convert.ToString(fRow["OlEntryID"]);
                sStoreID = Convert.ToString(fRow["OlStoreID"]);

                if (!String.IsNullOrEmpty(sEntryID) && !String.IsNullOrEmpty(sStoreID))
                {
                    OdFolder odf = odSession.AddFolderToEvents(sEntryID, sStoreID);
                    OlFolder folder = null;
                    try
                    {
                        if (odf != null)
                        {
                            if (resendRequired)
                            {
                                folder = OlFolder.GetFolder(Convert.ToInt32(fRow["ItemID"]), olAdapter.Connection);
                                if (TSSettingsEx.LogEnabled)
                                    TSLogger.LogData("SynchronizerApp::Program::AddFoldersToEvents", "Resend folder: " + folder.Name + " - " + folder.ID);
                                OlResend.Resend(Convert.ToInt32(fRow["ItemID"]), folder.ConstructResendFilter());
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        TSLogger.LogError("SynchronizerApp::Program::AddFoldersToEvents - folder.Resend", e);
                    }
                    finally
                    {
                        if (folder != null)
                        {
                            folder.Dispose(true);
                        }
                    }
                }
                System.Threading.Thread.Sleep(TSSystemTimeMonitor.Delay);
            }

            dt.Clear();
            dt.Dispose();
            dt = null;
        }

        public static bool RegistryForOutlookEvents()
        {
            bool resendRequired = false;
            return RegistryForOutlookEvents(ref resendRequired);
        }

        /// <summary>
        /// Sets needRegisterForOlEvents first, so that CheckOutlook registers again after a
        /// reconnect even if this call fails.
        /// </summary>
        public static bool RegistryForOutlookEvents(ref bool resendRequired)
        {
            needRegisterForOlEvents = true;

            try
            {
                OdSession odSession = OdSession.Instance;

                odSession.InitializeShareLite();
                System.Threading.Thread.Sleep(TSSystemTimeMonitor.Delay);
            }
            catch (Exception ex)
            {
                TSLogger.LogError("Initialize Sharelite", ex);
                return false;
            }

            int idPrivate = 0;
            int idPublic = 0;
            try
            {
                idPrivate = TSSession.CurrentSession.RootFolder.PrivateFolderID;
                if (idPrivate == 0)
                {
                    throw new Exception(Properties.Resources.ERR_PRIVATE_FOLDER_NOT_FOUND);
                }

                idPublic = TSSession.CurrentSession.RootFolder.PublicFolderID;
                if (idPublic == 0)
                {
                    throw new Exception(Properties.Resources.ERR_PUBLIC_FOLDER_NOT_FOUND);
                }

            }
            catch (Exception e)
            {
                TSLogger.LogError("OlData.OdSession::RegistryForOutlookEvents", e);
                MessageBox.Show(Properties.Resources.WRN_USER_FOLDERS_NOT_FOUND_IN_DATABASE,
                                Properties.Resources.WRN_CAPTION,
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);


                return false;
            }
                
            try
            {
                OdSession odSession = OdSession.Instance;

                try
                {
                    OutlookProvider.Folders fs = odSession.olNS.Folders;

                    int j = 1;

                    foreach (OutlookProvider.MAPIFolder mapi in fs)
                    {
                        if (mapi.Name == null)
                        {
                            TSLogger.LogData("OlData.OdSession::RegistryForOutlookEvents", "Bad PST found");
                        }
                        else
                        {
                            TSLogger.LogData("OlData.OdSession::RegistryForOutlookEvents", "PST #" + (j++) + " of " + fs.Count + ": " + mapi.Name);
                        }
                    }

                    odSession.AddFoldersToOlEvents(OlUtils.GetItem(odSession.olNS.Folders, "OutShare Folders").Folders);
                }
                catch(Exception e)
                {
                    TSLogger.LogError("OlData.OdSession::RegistryForOutlookEvents - can not found OutShare PST", e);
                    throw new Exception("Can not found OutShare PST");
                }
                
                try
                {
                    odSession.Folders.Find(null, Instance.DeletedItemsEntryID, Instance.DefaultStoreID);
                }
                catch (System.Runtime.InteropServices.COMException e)
                {
                    // Same member-not-found check as in AddFolderToEvents: the deleted-items
                    // folder is added to the session only if Find reports it missing.
                    if (e.ErrorCode == unchecked((int)0x80020003))
                    {
                        odSession.Folders.Add(odSession.DeletedItemsEntryID, odSession.DefaultStoreID, odSession.DeletedItemsEntryID, null);
                    }
                    else
                    {
                        TSLogger.LogError("TeamServer.Client.OutlookItems.OlData::OdSession::RegistryForOutlookEvents - Add DeletedItems Folder to events", e);
                        throw e;
                    }
                }

                DBConnection connection = DBConnection.CreateConnection();
                OlFolderAdapter fAdapter = new OlFolderAdapter(connection);
                OdSession.AddFoldersToEvents(idPrivate, resendRequired, fAdapter);
                // Only the private tree is resent; the flag is cleared before the public tree and
                // folder 503 are added.
                resendRequired = false;
                OdSession.AddFoldersToEvents(idPublic, fAdapter);
                OdSession.AddFoldersToEvents(503, fAdapter);
                
                fAdapter = null;
                connection.Dispose();
                connection = null;

                if (TSSettingsEx.LogEnabled)
                {
                    TSLogger.LogData("OlData.OdSession::RegistryForOutlookEvents", "Registry OK");
                }
                return true;
            }
            catch (Exception ex)
            {
                TSLogger.LogError("OlData.OdSession::RegistryForOutlookEvents", ex);
                MessageBox.Show(Properties.Resources.WRN_CANNOT_REGISTER_FOR_EVENTS,
                                Properties.Resources.WRN_CAPTION,
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);

                // If registration fails, the session is closed with prompts and a 15-second wait
                // per round.
                CloseInstance(false, 15);

                return false;
            }
        }
    }
}
