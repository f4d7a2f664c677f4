/*
 * Starts the synchronizer as a single desktop instance. Main uses named mutexes to keep a second
 * copy from running, sets up logging, checks that three COM libraries load, and points the admin
 * and per-user local databases at their files. It runs the setup wizard whenever the login name,
 * the user record, the user database or the folder check is not in order. After any wizard run the
 * process relaunches itself with the RestartingApplication argument instead of going on. Otherwise
 * it opens an IPC remoting endpoint, logs in to the local database, wires Outlook data events to
 * their handlers and runs the main form.
 */
using System;
using System.Windows.Forms;
using System.Reflection;
using System.Data;
using System.Diagnostics;
using System.Threading;
using Outlook = OutlookProvider;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Collections;
using System.Security.Principal;

using OutlookItems = TeamServer.Client.OutlookItems;
using Redemption;
using shareLite;
using System.Runtime.Remoting.Contexts;
using TalleLix.Common;
using TeamServer.Utils;
using System.Configuration;
using System.IO;
using TeamServer.Classes.Factory;
using TeamServer.Client.SDK;
using SynchronizerApp.AddinConnectivity;
using TeamServer.Client.OutlookItems.OlData;
using TeamServer.Logger;
using TeamServer.Configuration;
using DBProvider;

namespace SynchronizerApp
{
    static class Program
    {
        #region Imports

        /// <summary>
        /// File name of the admin database, combined with TSSettings.MainDbDir to build the admin
        /// connection string.
        /// </summary>
        private static readonly string localAdminDB = "TSMain.mdb";
        /// <summary>
        /// Format for a user database file name; the user's local ID fills the slot, so ID 7 gives
        /// TSUser7.mdb inside TSSettings.UserDbDir.
        /// </summary>
        private static readonly string localUserDBName = "TSUser{0}.mdb";
        /// <summary>
        /// Formatted into both the admin and the user connection strings, and also stored in
        /// TSSettings.DbAdminPsw during startup.
        /// </summary>
        private static readonly string adminPsw = "<db-password>";


        /// <summary>
        /// Set to false by RunWizard when the wizard ends with OK; it is internal so other classes
        /// of the assembly can read or set it.
        /// </summary>
        internal static bool resendRequired = false;
        /// <summary>
        /// Startup progress window shared by Main and RunWizard; whichever closes it sets it to
        /// null, so each close is guarded by a null check.
        /// </summary>
        static TalleLix.Common.Progress.ProgressEvents startingProgressForm = null;


        /// <summary>
        /// PostMessage queues the message and returns without waiting; it is used to ask a running
        /// instance to show itself.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("User32.dll")]
        public static extern long PostMessage(int hWnd, int Msg, int wParam, int lParam);
        /// <summary>
        /// SendMessage waits for the target window's reply; CheckForOutlook reads that reply as its
        /// answer.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("User32.dll")]
        public static extern IntPtr SendMessage(int hWnd, int Msg, int wParam, int lParam);
        /// <summary>
        /// Returns 0 when no window matches; callers pass null as the class name and match only on
        /// the window title.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("User32.dll")]
        public static extern int FindWindow(string strClassName, string strWindowName);

        #endregion

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // Held open for the whole run and closed in the outer finally; while any handle to the
            // named mutex exists, a new instance sees it as taken.
            Mutex mut = null;
            // Starts as true so that if creating the mutex throws, startup goes on as if this were
            // the first instance.
            bool sessionRetrieved = true;
            #region Run Only Once Code
            {
                try
                {
                    string mutexGuid = "braveBex Corporation, OutShare Synchronizer";
                    // The mutex is not owned; only its existence matters. The out flag is false
                    // when another process already created a mutex with this name.
                    mut = new Mutex(false, mutexGuid, out sessionRetrieved);

                }
                catch (Exception ex)
                { }

                try
                {
                    Application.EnableVisualStyles();
                    Application.SetCompatibleTextRenderingDefault(true);
                }
                catch
                { }

            }
            #endregion

            // Receives the same arguments this process started with.
            TSVistaSupport.RegisterApplicationForRestart(args);

            // Passed to the main form and used as minutes for the disabled-mode delay: 60000 ms ×
            // 2 = 120000 ms, so two minutes.
            int d = 2;
            bool startSynch = true;

            bool restartingApplication = false;
            // A relaunch made at the end of a wizard run passes exactly this single argument, and
            // the single-instance checks below are skipped. The process that started it may still
            // hold the mutex while it exits.
            if (args.Length == 1 && args[0] == "RestartingApplication")
                restartingApplication = true;

            try
            {
                #region Run Only Once Code Again

                if (!restartingApplication)
                {
                    // Runs for every launch except an explicit wizard launch. If another process
                    // holds the wizard-change-account mutex open, this launch signals the existing
                    // main window and quits.
                    if (args.Length == 0 || (args[0].ToLower() != "wizard"))
                    {
                        Mutex mut1 = null;
                        bool wizardSessionRetrieved = false;
                        try
                        {
                            string mutexGuid1 = "braveBex Corporation, OutShare Synchronizer WizardChangeAccount";
                            mut1 = new Mutex(false, mutexGuid1, out wizardSessionRetrieved);
                            // False means some other process already has this name open, so this
                            // launch only brings that instance forward.
                            if (!wizardSessionRetrieved)
                            {
                                //synchronizer found, should be bring to front
                                try
                                {
                                    int RemoteWnd = FindWindow(null, SynchResources.MAIN_FORM_NAME);
                                    PostMessage(RemoteWnd, OshMainForm.MSG_SHOW, 0, 0);
                                }
                                catch (Exception ex)
                                { }

                                // The finally below still runs and closes this handle, and the
                                // outer finally releases the main mutex.
                                return;

                            }
                        }
                        catch (Exception ex)
                        {

                        }
                        finally
                        {
                            // This handle is closed at once whether or not another process was
                            // found, so this process never keeps the wizard mutex itself.
                            if (mut1 != null)
                            {
                                mut1.Close();
                                mut1 = null;
                            }
                        }
                    }


                }
                #endregion
                if (!restartingApplication)
                {
                    // Another instance already holds the main mutex, so its window is told to show
                    // itself and this launch ends without starting anything.
                    if (!sessionRetrieved)
                    {
                        //synchronizer found, should be bring to front
                        try
                        {
                            int RemoteWnd = FindWindow(null, SynchResources.MAIN_FORM_NAME);
                            PostMessage(RemoteWnd, OshMainForm.MSG_SHOW, 0, 0);
                        }
                        catch (Exception ex)
                        { }

                        return;
                    }
                }


                // Names the main thread for the logs only if the runtime has not named it already.
                if (string.IsNullOrEmpty(Thread.CurrentThread.Name))
                    Thread.CurrentThread.Name = Functions.GetUniqueThreadName("MainThread_");

                // With disabled the synchronizer starts without synchronizing: it waits two
                // minutes, shows no progress window, and the main form gets startSynch as false.
                if (args.Length > 0 && args[0].ToLower() == "disabled")
                {
                    startSynch = false;
                    Thread.Sleep(60000 * d);
                }
                else
                {
                    // Under Mono the first WindowsFormsSynchronizationContext of the process carries
                    // every form's background-worker replies (the login's) to its thread, so it is
                    // made here, on the main thread, before the progress thread makes its form.
                    SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
                    // The progress form stays open until startup reaches the main form or the
                    // wizard; RunWizard, the normal path and the outer finally each close it.
                    startingProgressForm = TalleLix.Common.Progress.ShowProgress(null, SynchResources.PROGRESS_SYNCHRONIZER_STARTING,
                        100, ProgressBarStyle.Marquee, true, false);
                }

                // Holds a settings-read failure until the logger exists, so the error can be
                // written after the start banner.
                Exception cramException = null;
                try
                {
                    try
                    {
                        TeamServer.Logger.LoggerSettingsClass.ReadSettings();
                    }
                    catch (Exception ex)
                    {
                        cramException = ex;
                    }
                    finally
                    {
                        // The logger is created in finally so that logging works even when reading
                        // the logger settings failed.
                        TSLogger.Logger = new TSLogger(OutShareSettings.AllUsersDir);
                    }

                    // The start banner is written only when the configured detail level is not
                    // zero.
                    if (LoggerSettingsClass.LoggerSettings.Details != (TeamServer.Logger.LogDetailsEnum)0)
                    {
                        string onlyVersion = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
                        TSLogger.Logger.Log("----------------------------------------------------------------");
                        TSLogger.Logger.Log("SynchronizerApp " + onlyVersion + " Started: " + DateTime.Now.ToString()
                            + " (" + DateTime.Now.ToUniversalTime().ToString("yyyy.MM.dd HH:mm:ss") + " UTC)");
                        TSLogger.Logger.Log("OutShare version " + OutShareSettings.OutShareVersion);
                        TSLogger.Logger.Log("----------------------------------------------------------------");
                    }

                    if (cramException != null)
                        TSLogger.LogError("Program.cs/Main()/ReadSettings()", cramException);
                }
                catch (Exception ex)
                {
                    try { TSLogger.LogError("Program.cs/Main()", ex); }
                    catch { }
                }

                // Stops startup when any required COM library is missing or fails to load;
                // CheckDlls has already shown the user why.
                if (!CheckDlls())
                    return;

                // The local databases (DBProvider) record the user's Outlook store, which Outlook gives.
                LocalDBAccess.DefaultStoreID = OutlookItems.OlData.OdSession.Instance.DefaultStoreID;

                bool isFormShown = false;
                try
                {
                    // The configured admin connection string is a template; it is formatted with
                    // the full path of the admin database and the password, then stored back as
                    // the admin settings.
                    ConnectionStringSettings adminConnection = TSSettingsEx.AdminConnectionSettings;

                    string localAdminFullName = Path.Combine(TSSettings.MainDbDir, localAdminDB);
                    string adminConStr = string.Format(adminConnection.ConnectionString, localAdminFullName, adminPsw);
                    TSSettingsEx.AdminConnectionSettings = new ConnectionStringSettings(
                         adminConnection.Name, adminConStr, adminConnection.ProviderName);

                    TSSettings.DbAdminPsw = adminPsw;


                    // The session is initialized before the class factory override and the
                    // application data are set.
                    TSSession.Initialize();
                    // The Synchronizer's folders are Outlook folders (029 OlFolder), whatever folder type the
                    // programs' shared Classes.config names.
                    ClassFactory.FolderClassInfo.SDKTypeAndAssemblyInfo = "TeamServer.Client.OutlookItems.OlFolder, TeamServer.Client.OutlookItems";

                    TSSession.SetApplicationData(OutShareSettings.OutShareGuid, OshMainForm.ApplicationVersion, OutShareSettings.OutShareVersion);


                    // An explicit wizard launch runs the wizard first; Abort or Cancel ends the
                    // process, and any other result goes on to the later checks.
                    if (args.Length > 0 && (args[0].ToLower() == "wizard"))
                    {
                        TSLogger.LogData("SynchronizerApp.Program::Main", "wizard parameter");
                        isFormShown = true;
                        DialogResult wizardRes = RunWizard();
                        if (wizardRes == DialogResult.Abort)
                        {
                            return;
                        }
                        if (wizardRes == DialogResult.Cancel)
                        {
                            return;
                        }
                    }

                    // Marks the synchronizer to start disabled, matching the delay already taken
                    // above.
                    if (args.Length > 0 && args[0].ToLower() == "disabled")
                    {
                        TSLogger.LogData("SynchronizerApp.Program::Main", "disabled parameter");
                        OshSynchronizer.StartDisabled = true;
                    }
                    // The install argument is only logged; startup otherwise takes the normal
                    // path.
                    if (args.Length > 0 && args[0].ToLower() == "install")
                    {
                        TSLogger.LogData("SynchronizerApp.Program::Main", "install parameter");
                    }


                    // With no saved login name there is nothing to look up, so the wizard runs.
                    // Cancel closes the session only when the wizard also left no login name
                    // behind.
                    if (string.IsNullOrEmpty(OutShareSettings.LoginName))
                    {
                        TSLogger.LogData("SynchronizerApp.Program::Main", "LoginName IsNullOrEmpty");
                        isFormShown = true;
                        DialogResult loginRes = RunWizard();
                        if (loginRes == DialogResult.Abort)
                        {
                            return;
                        }
                        if (loginRes == DialogResult.Cancel)
                        {
                            if (string.IsNullOrEmpty(OutShareSettings.LoginName))
                                TSSession.CloseSession();
                            return;
                        }
                    }


                    // A result of 0 means the login name has no user record in the local admin
                    // database; that case runs the wizard and then looks the user up again.
                    int userID = ((LocalDBAccess)new TSLocalDB()).GetUserID(OutShareSettings.LoginName);
                    if (userID == 0)
                    {
                        TSLogger.LogData("SynchronizerApp.Program::Main", "userID == 0");
                        isFormShown = true;
                        DialogResult userRes = RunWizard();
                        if (userRes == DialogResult.Abort)
                        {
                            return;
                        }
                        if (userRes == DialogResult.Cancel)
                        {
                            if (string.IsNullOrEmpty(OutShareSettings.LoginName))
                                TSSession.CloseSession();
                            return;
                        }

                        userID = ((LocalDBAccess)new TSLocalDB()).GetUserID(OutShareSettings.LoginName);
                    }
                    // Only a known user gets a user connection string, built from the user
                    // connection template. For example, user ID 7 gives TSUser7.mdb in UserDbDir,
                    // formatted with the password.
                    if (userID != 0)
                    {
                        adminConnection = TSSettingsEx.ConnectionSettings(TSSettingsEx.UserConnectionName);
                        string userDBName = Path.Combine(TSSettings.UserDbDir, string.Format(localUserDBName, userID.ToString()));
                        string userConStr = string.Format(adminConnection.ConnectionString, userDBName, adminPsw);
                        TSSettingsEx.DbConnectionSettings = new ConnectionStringSettings(
                                adminConnection.Name, userConStr, adminConnection.ProviderName);
                    }

                    // Checked even when userID is still 0. A missing user database runs the
                    // wizard, and Cancel closes the session when the database is still missing for
                    // the login name.
                    if (!LocalDBUtils.UserDBExists(userID))
                    {
                        TSLogger.LogData("SynchronizerApp.Program::Main", "UserDB for: " + OutShareSettings.LoginName + ", not Exists");
                        isFormShown = true;
                        DialogResult dlgRes = RunWizard();
                        if (dlgRes == DialogResult.Abort)
                        {
                            return;
                        }
                        if (dlgRes == DialogResult.Cancel)
                        {
                            if (!LocalDBUtils.UserDBExists(OutShareSettings.LoginName))
                                TSSession.CloseSession();
                            return;
                        }

                        // After the wizard the user ID is read again and the user connection
                        // string rebuilt, because the wizard may have created or changed the user.
                        userID = ((LocalDBAccess)new TSLocalDB()).GetUserID(OutShareSettings.LoginName);

                        if (userID != 0)
                        {
                            adminConnection = TSSettingsEx.ConnectionSettings(TSSettingsEx.UserConnectionName);
                            string userDBName =
                                Path.Combine(TSSettings.UserDbDir, string.Format(localUserDBName, userID.ToString()));
                            string userConStr = string.Format(adminConnection.ConnectionString, userDBName, adminPsw);
                            TSSettingsEx.DbConnectionSettings = new ConnectionStringSettings(
                                adminConnection.Name, userConStr, adminConnection.ProviderName);
                        }

                    }

                    // The remoting endpoint and the local login are set up before the folder
                    // check, which runs against the logged-in local session.
                    ConfigureRPC();
                    LoginLocal();
                    CheckFoldersResult checkFolderResult = CheckFolders();
                    switch (checkFolderResult)
                    {
                        // The user chose to repair the folders through the wizard; after it
                        // succeeds the class factory is switched to local data and remoting and
                        // login are done again.
                        case CheckFoldersResult.NotOK:
                            TSLogger.LogData("SynchronizerApp.Program::Main", "CheckFoldersResult.NotOK");
                            isFormShown = true;
                            DialogResult dRes = RunWizard();
                            if (dRes == DialogResult.Abort)
                            {
                                return;
                            }
                            if (DialogResult.Cancel == dRes)
                            {
                                return;
                            }

                            ClassFactory.UseLocalData = true;

                            ConfigureRPC();
                            LoginLocal();
                            break;

                        // The user cancelled the folder warning, so startup ends; the finally
                        // still releases the progress form and the mutex.
                        case CheckFoldersResult.ExitApplication:
                            return;

                        default:
                            break;
                    }

                    // Any wizard run on this path ends this process and starts a fresh one with
                    // RestartingApplication, so the full startup runs again without the
                    // single-instance checks.
                    if (isFormShown)
                    {
                        Process.Start(Application.ExecutablePath, "RestartingApplication");
                        Application.Exit();
                        return;
                    }


                    // From here on startup continues only when no wizard was shown.
                    TSSession.SynchronizationEvents = new OutShareSyncEvents();

                    // The Outlook data events are wired to their handlers before the main form
                    // starts its message loop.
                    OlDataEvents.ItemAdded += new OlDataEvents.ItemHandler(OlEventsHandler.OnItemAdded);
                    OlDataEvents.ItemChanged += new OlDataEvents.ItemHandler(OlEventsHandler.OnItemChanged);
                    OlDataEvents.ItemDeleted += new OlDataEvents.ItemHandler(OlEventsHandler.OnItemDeleted);
                    OlDataEvents.FolderAdd += new OlDataEvents.FolderAddHandler(OlEventsHandler.OnFolderAdd);
                    OlDataEvents.FolderChanged += new OlDataEvents.FolderChangeHandler(OlEventsHandler.OnFolderChange);
                    OlDataEvents.FolderRemoved += new OlDataEvents.FolderRemoveHandler(OlEventsHandler.OnFolderRemove);

                    OlDataEvents.ItemDeleted2 += new OlDataEvents.ItemHandler2(OlEventsHandler.OnItemDeleted2);

                    // Only the three listed values change the synchronization type; any other
                    // value leaves SynchronizationManager's current type unchanged.
                    switch (OutShareSettings.SynchronizeDataType)
                    {
                        case OutShareSettings.SynchronizeData.All:
                            SynchronizationManager.SynchronizationType = SynchronizationTypeEnum.All;
                            break;
                        case OutShareSettings.SynchronizeData.Archieve:
                            SynchronizationManager.SynchronizationType = SynchronizationTypeEnum.Archieve;
                            break;
                        case OutShareSettings.SynchronizeData.Custom:
                            SynchronizationManager.SynchronizationType = SynchronizationTypeEnum.Custom;
                            break;
                    }
                    SynchronizationManager.SynchronizationTimeout = OutShareSettings.SynchronizationPeriod;
                    // Connection mode true means online, so the class factory works offline
                    // exactly when connection mode is false.
                    ClassFactory.WorkOffline = !OutShareSettings.ConnectionMode;
                    RemoteConnectWnd.Init();

                    // The progress window is closed here so it does not stay above the main form,
                    // which blocks the thread inside Application.Run.
                    if (startingProgressForm != null)
                    {
                        startingProgressForm.Close();
                        startingProgressForm = null;
                    }


                    Application.Run(new OshMainForm(d, startSynch));
                }
                catch (Exception ex)
                {
                    TSLogger.LogError("SynchronizerApp::Program::Main", ex);
                    // Errors are logged, and the message box is shown only when the main form did
                    // not ask for a forced exit.
                    if (!OshMainForm.ForceExit)
                    {
                        MessageBox.Show(string.Format(SynchResources.ERR_CRITICAL_ERR, ex.Message),
                            SynchResources.WRN_CAPTION,
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }

                try
                {
                    // Writes the end banner only at a non-zero detail level; any failure of the
                    // logger at shutdown is ignored.
                    if (LoggerSettingsClass.LoggerSettings.Details != (TeamServer.Logger.LogDetailsEnum)0)
                    {
                        TSLogger.Logger.Log("----------------------------------------------------------------");
                        TSLogger.Logger.Log("SynchronizerApp Ended: " + DateTime.Now.ToString());
                        TSLogger.Logger.Log("----------------------------------------------------------------");
                    }
                }
                catch
                { }

            }
            catch (Exception ex)
            {
                // Catches anything thrown outside the inner handlers, such as in the
                // single-instance checks or CheckDlls, and shows only its message.
                MessageBox.Show(ex.Message);
            }
            finally
            {
                // Runs on every exit path, including the early returns, so the progress window
                // never outlives Main.
                if (startingProgressForm != null)
                {
                    startingProgressForm.Close();
                    startingProgressForm = null;
                }

                #region Run Only Once Code Again
                // Closing the handle releases the single-instance guard, so a later launch or a
                // relaunched process can start normally.
                if (mut != null)
                {
                    mut.Close();
                    mut = null;
                }
                #endregion
            }
        }

        /// <summary>
        /// Opens an IPC server channel named outshare. The authorizedGroup property is set to the
        /// current Windows account name, so only that account can connect. Each call to
        /// OutShare.rem gets a new RemoteOutShare instance, because the mode is SingleCall. Any
        /// failure, including registering a channel that already exists, is swallowed, and startup
        /// goes on without the endpoint.
        /// </summary>
        private static void ConfigureRPC()
        {
            try
            {
                IDictionary channelProperties = new Hashtable();
                channelProperties["portName"] = "outshare";
                using (WindowsIdentity currentIdentity = WindowsIdentity.GetCurrent())
                {
                    channelProperties["authorizedGroup"] = currentIdentity.Name;
                }
                IpcServerChannel channel = new IpcServerChannel(channelProperties, null);
                ChannelServices.RegisterChannel(channel, false);
                // define remote object
                RemotingConfiguration.RegisterWellKnownServiceType(typeof(RemoteOutShare),
                       "OutShare.rem", WellKnownObjectMode.SingleCall);
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Checks three COM libraries in the same way: the file must exist in the Windows system
        /// folder, and then an object from it must be created. The first failure shows a message,
        /// logs the error and returns false, so later libraries are not checked. A missing file
        /// asks the user to reinstall; a load failure asks the user to restart Outlook and the
        /// synchronizer.
        /// </summary>
        static bool CheckDlls()
        {
            string systemFolderName = System.Environment.GetFolderPath(System.Environment.SpecialFolder.System);
            if (!File.Exists(Path.Combine(systemFolderName, "Redemption.dll")))
            {
                TSLogger.LogData("CheckDlls()", "Cannot find Redemption.dll file.");
                MessageBox.Show("Cannot find Redemption.dll file. " + SynchResources.WRN_REINSTALL,
                OutShareSettings.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            try
            {
                Redemption.RDOSession rsession = new RDOSessionClass();
                // A null logon opens the default profile; the counter goes up after logon and down
                // after logoff, so it is balanced when the test ends.
                rsession.Logon(null, null, null, null, null, null);
                Functions.RedemptionLogins++;
                rsession.Logoff();
                Functions.RedemptionLogins--;
                OutlookItems.OlData.OdSession.Dispose(rsession);
                rsession = null;
            }
            catch (Exception ex)
            {
                TSLogger.LogError("CheckDlls()/Cannot load Redemption.dll file.", ex);
                MessageBox.Show("Cannot load Redemption.dll file.\r\n" + SynchResources.WRN_RESTART_OUTL_AND_SYNCHR,
                                  OutShareSettings.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            if (!File.Exists(Path.Combine(systemFolderName, "MOM.dll")))
            {
                TSLogger.LogData("CheckDlls()", "Cannot find MOM.dll file.");
                MessageBox.Show("Cannot find MOM.dll file. " + SynchResources.WRN_REINSTALL, OutShareSettings.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);

                return false;
            }
            try
            {
                // Proves the Outlook provider works by logging on to the MAPI namespace and
                // opening the Inbox, then releasing every object in reverse order.
                Outlook.Application objOL = new Outlook.Application();
                Outlook.NameSpace objNS = objOL.GetNamespace("MAPI");
                TSLogger.LogData("Program.cs/CheckDlls()", "Start logon to Outlook Namespace");
                // The last argument comes from the LogonToNewMapiSession setting, default "true";
                // a value that is not a boolean string makes Convert.ToBoolean throw, which is
                // reported as a failure to load MOM.dll.
                objNS.Logon(System.Reflection.Missing.Value, System.Reflection.Missing.Value, false,
                    System.Convert.ToBoolean(
                    TSSettings.GetValue("LogonToNewMapiSession", "true")));
                TSLogger.LogData("Program.cs/CheckDlls()", "End logon to Outlook Namespace");
                Outlook.MAPIFolder oFolder = objNS.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderInbox);
                oFolder.Dispose();
                oFolder = null;
                objNS.Logoff();
                objNS.Dispose();
                objNS = null;
                objOL.Dispose();
                objOL = null;
            }
            catch (Exception ex)
            {
                TSLogger.LogError("CheckDlls()/Cannot load MOM.dll file.", ex);
                MessageBox.Show("Cannot load MOM.dll file.\r\n" + SynchResources.WRN_RESTART_OUTL_AND_SYNCHR
                    , OutShareSettings.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            if (!File.Exists(Path.Combine(systemFolderName, "shareLite.dll")))
            {
                TSLogger.LogData("CheckDlls()", "Cannot find shareLite.dll file.");
                MessageBox.Show("Cannot find shareLite.dll file. " + SynchResources.WRN_REINSTALL, OutShareSettings.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            try
            {
                // Creating the library object is the whole test; it is released at once.
                shareLite.Library lib = new shareLite.LibraryClass();
                OutlookItems.OlData.OdSession.Dispose(lib);
                lib = null;
            }
            catch (Exception ex)
            {
                TSLogger.LogError("CheckDlls()/Cannot load shareLite.dll file", ex);
                MessageBox.Show("Cannot load shareLite.dll file. \r\n" + SynchResources.WRN_RESTART_OUTL_AND_SYNCHR,
                       OutShareSettings.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);

                return false;
            }

            return true;
        }

        /// <summary>
        /// OK lets startup continue, NotOK sends it through the wizard, and ExitApplication ends
        /// the process.
        /// </summary>
        enum CheckFoldersResult
        {
            OK,
            NotOK,
            ExitApplication
        }
        /// <summary>
        /// Runs the folder check through OlResend and discards its log table. Only a Failed result
        /// asks the user: Yes maps to NotOK, Cancel to ExitApplication, and No falls through to OK
        /// like any other result.
        /// </summary>
        static CheckFoldersResult CheckFolders()
        {
            DataTable logTable = null;
            OutlookItems.FoldersCheckingResult folderCheckResult = OutlookItems.OlResend.CheckFolders(out logTable);
            if (logTable != null)
            {
                logTable.Clear();
                logTable.Dispose();
                logTable = null;
            }

            if (folderCheckResult == OutlookItems.FoldersCheckingResult.Failed)
            {
                DialogResult dialogResult = MessageBox.Show(SynchResources.WRN_CHECK_FOLDERS_FAILED,
                      SynchResources.WRN_CAPTION, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);

                if (TSSettingsEx.LogEnabled)
                    TSLogger.LogData("SynchronizerApp/Program.cs/CheckFolders()", "dialogResult = " + dialogResult.ToString());

                if (dialogResult == DialogResult.Yes)
                {
                    return CheckFoldersResult.NotOK;
                }
                else if (dialogResult == DialogResult.Cancel)
                {
                    return CheckFoldersResult.ExitApplication;
                }
            }

            return CheckFoldersResult.OK;
        }

        /// <summary>
        /// Connects the session by login name with no password in local-database mode; it always
        /// returns true.
        /// </summary>
        internal static bool LoginLocal()
        {
            TSSession.Connect(OutShareSettings.LoginName, null, ConnectionModeEnum.LocalDB);
            return true;
        }

        /// <summary>
        /// Runs the account wizard and returns its dialog result, or Cancel when the user will not
        /// close Outlook or the first page's login fails.
        /// </summary>
        public static DialogResult RunWizard()
        {
            // The progress window is closed first so it does not cover the wizard.
            if (startingProgressForm != null)
            {
                startingProgressForm.Close();
                startingProgressForm = null;
            }

            // With any provider other than Redemption the wizard needs Outlook closed, and the
            // user's refusal becomes Cancel.
            if (Outlook.NameSpace.Provider != Outlook.OutlookProviderType.Redemption)
            {
                if (!FindAndCloseOutlook())
                    return DialogResult.Cancel;
            }

            TSLogger.LogData("SynchronizerApp.Program::RunWizard", "Wizard change account started");

            Wizard.WizardPage page = new Registration.Page1();

            Wizard.WizardTemplate wizardForm = Wizard.WizardTemplate.StartWizard(page);

            // Connection mode is forced online before the simulated Next click, which performs the
            // first page's login; the dialog is shown only if that login succeeded.
            OutShareSettings.ConnectionMode = true;
            wizardForm.btnNext_Click(wizardForm, null);
            DialogResult dRes = DialogResult.None;
            if (page.loginSuccess)
                dRes = wizardForm.ShowDialog();
            else
                dRes = DialogResult.Cancel;

            // A completed wizard clears the pending resend flag.
            if (dRes == DialogResult.OK)
                resendRequired = false;
            return dRes;
        }

        /// <summary>
        /// Keeps asking until Outlook is no longer detected (true) or the user presses Cancel
        /// (false).
        /// </summary>
        public static bool FindAndCloseOutlook()
        {
            while (CheckForOutlook())
            {
                if (MessageBox.Show("Outlook is still running. Please close all Outlook forms and try again.",
                    OutShareSettings.ProductName, MessageBoxButtons.RetryCancel, MessageBoxIcon.Warning) ==
                    DialogResult.Cancel)
                    return false;
            }
            return true;
        }
        /// <summary>
        /// Finds a helper window by its exact title; no window means Outlook is not running.
        /// Otherwise a message is sent with wParam 7, and a reply greater than zero counts as
        /// Outlook running.
        /// </summary>
        private static bool CheckForOutlook()
        {
            int RemoteWnd = FindWindow(null, "OutShareRemoteWindow_45845");
            if (RemoteWnd == 0)
                return false;
            IntPtr result = SendMessage(RemoteWnd, 1040, 7, 0);
            return ((int)result) > 0;
        }
    }
}
