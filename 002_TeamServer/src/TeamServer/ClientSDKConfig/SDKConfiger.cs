/*
 * Configures a client SDK installation, either as a setup Installer or as a standalone program,
 * and prepares everything the client needs before it can connect to the server. Main chooses by
 * its first argument: Install, OnCommitted or Uninstall run the setup actions, and anything else
 * runs Start with a connection dialog. Start is the main path. It resolves the database folder
 * from the per-user registry, sets up logging, reads the dialog values into fields and writes them
 * to Remote.config. It then edits Settings.config through SetSettingsValue and makes sure a device
 * GUID exists under the machine registry key. When offline support is on, it also copies template
 * databases and upgrades older user databases. Each upgrade follows a chain of SQL scripts:
 * GetUpdateFiles finds the chain, and DoUpdate runs it through ExecScript, one transaction per
 * script.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Configuration.Install;
using Win32 = Microsoft.Win32;
using System.IO;
using System.Xml;
using System.Windows.Forms;
using System.Data.Common;
using System.Configuration;
using TeamServer.Configuration;
using TeamServer.Data;
using System.Diagnostics;
using System.Reflection;
using System.Security.AccessControl;
using System.Security.Principal;
using TeamServer.Logger;
using System.Collections.Generic;

namespace TeamServer.ClientSDKConfig
{
    /// <summary>
    /// RunInstaller(true) lets installer tooling find and instantiate this class, so the Install,
    /// Commit and Uninstall overrides run as setup custom actions.
    /// </summary>
    [RunInstaller(true)]
    public class SDKConfiger : System.Configuration.Install.Installer
    {
        /// <summary>
        /// Start fills serverAddress and the four port/flag fields from the ConnectionToServer
        /// dialog, then copies them into the tcp and http channels of Remote.config.
        /// </summary>
        private string serverAddress = "";
        private int portTCP;
        private bool isTCP;
        private int portHTTP;
        private bool isHTTP;
        private string installDir = "";
        /// <summary>
        /// ExecScript throws away the accumulated SQL text when it begins with this prefix, so it
        /// only removes comment lines that start a new statement.
        /// </summary>
        private string commentSymbols = "--";
        /// <summary>
        /// Start and OnCommitted both resolve this name against a folder next to the executing
        /// assembly, so the file must ship with the binaries.
        /// </summary>
        private static string remotingFileName = "Remote.config";
        private static string settingsFileName = "Settings.config";

        public static string REG_KEY_SOFTWARE = "SOFTWARE";
        public static string REG_KEY_COMPANY_NAME = "braveBex";
        public static string REG_KEY_PRODUCT_NAME = "braveBex Exchange Server";
        public static string REG_KEY_CLIENT_SDK = "ClientSDK";
        public static string KEY_NAME_DEV_GUID = "DeviceGUID";
        public static string KEY_NAME_SERVER_INSTALL_GUID = "ServerGUID";
        public static string KEY_NAME_DB_PATH = "DBPath";

        /// <summary>
        /// Gives SOFTWARE\company\product\ClientSDK. The same subkey path is opened under
        /// HKEY_CURRENT_USER for the database path and under HKEY_LOCAL_MACHINE for the device
        /// GUID.
        /// </summary>
        private static string sdkKey = String.Format("{0}\\{1}\\{2}\\{3}", REG_KEY_SOFTWARE, REG_KEY_COMPANY_NAME, REG_KEY_PRODUCT_NAME, REG_KEY_CLIENT_SDK);

        public SDKConfiger()
        {
            InitializeComponent();
        }

        [STAThread]
        private static int Main(string[] args)
        {
            // Only the three installer actions set this flag. On a failure it turns the exit code
            // into 902 instead of 0, so a calling setup can tell the action failed.
            bool bSetupMode = false;

            string installAction = "?";
            try
            {
                SDKConfiger configer = new SDKConfiger();
                try
                {
                    // If there are no arguments, args[0] throws and the catch sets an empty
                    // action, which falls through to the interactive default branch.
                    installAction = Convert.ToString(args[0]);
                }
                catch { installAction = ""; }

                switch (installAction)
                {
                    case "OnCommitted":                        
                        bSetupMode = true;
                        configer.OnCommitted();
                        return 0;
                    case "Install":
                        bSetupMode = true;
                        configer.Install(false);
                        return 0;
                    case "Uninstall":
                        bSetupMode = true;
                        configer.Uninstall();
                        return 0;
                    default:
                        {
                            // Offline support stays on unless the first argument is exactly
                            // "online". For example, "offline", any other word or no argument at
                            // all keeps the local database copy and upgrade steps.
                            bool offlineSupport = true;                            
                            if (args.Length > 0)
                            {
                                try { offlineSupport = Convert.ToString(args[0]) != "online"; }
                                catch { }
                            }                            
                            // Start returns false only when the user cancels the dialog, so 1
                            // means configured and 0 means cancelled.
                            if (configer.Start(offlineSupport, true, false))
                                return 1;
                            else
                                return 0;                            
                        }
                }
            }
            catch (SystemException ex)
            {
                try { TSLogger.LogError("SDKConfiger::Main. installAction = " + installAction, ex); }
                catch { }
                // The error is shown to the user as well as logged, because the program may run
                // with no console.
                MessageBox.Show(ex.ToString() + "\n" + ex.StackTrace + "\ninstallAction = " + installAction);

                if (bSetupMode)
                    return 902;
                else
                    return 0;
            }
        }
       

        /// <summary>
        /// Reads Settings.config from the executable's folder, sets one key's value attribute and
        /// saves the file. Each call is a full load-modify-save, so several calls in a row each
        /// rewrite the whole file.
        /// </summary>
        private void SetSettingsValue(string key, string value)
        {
            string filePath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), settingsFileName);
            if (!File.Exists(filePath)) throw new Exception("Settings.config file does not exist.");
            XmlDocument doc = new XmlDocument();
            doc.Load(filePath);
            XmlNode rootNode = doc.DocumentElement;
            // The descendant axis matches the first element with this name at any depth under the
            // root. A missing key is added as a new child of the root. For example,
            // SetSettingsValue("DBPath", "C:\\x") on a file without DBPath appends <DBPath
            // value="C:\\x" />.
            XmlNode node = rootNode.SelectSingleNode("descendant::" + key);
            if (node == null)
            {
                //create it
                XmlElement newEl = doc.CreateElement(key);
                XmlAttribute valueAttr = doc.CreateAttribute("value");
                valueAttr.Value = value;
                newEl.Attributes.Append(valueAttr);
                rootNode.AppendChild(newEl);
            }
            else
            {
                // If the element exists but has no value attribute, one is added first, so the
                // assignment below always has a target.
                XmlAttribute valueAttr = node.Attributes["value"];
                if (valueAttr == null)
                {
                    //create it
                    valueAttr = doc.CreateAttribute("value");
                    node.Attributes.Append(valueAttr);
                }
                node.Attributes["value"].Value = value;
            }
            doc.Save(filePath);
        }

        /// <summary>
        /// Reads the per-user database folder. It returns null when the key is missing or reading
        /// fails, and Start treats that the same as an empty value.
        /// </summary>
        private static string GetDBPathFromRegistry()
        {
            try
            {
                Microsoft.Win32.RegistryKey reg = Microsoft.Win32.Registry.CurrentUser;
                string keyName = sdkKey;
                Microsoft.Win32.RegistryKey rk = reg.OpenSubKey(keyName);
                if (rk == null)
                    return null;

                return (string)rk.GetValue(KEY_NAME_DB_PATH);
            }
            catch(Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Opens the per-user key for writing, or creates it if absent, and stores the database
        /// folder. A failed write is wrapped in an exception that names the value.
        /// </summary>
        private static void SetDBPathToRegistry(string dbPath)
        {
            Microsoft.Win32.RegistryKey reg = Microsoft.Win32.Registry.CurrentUser;
            string keyName = sdkKey;
            Microsoft.Win32.RegistryKey rk = reg.OpenSubKey(keyName, true);
                        
            if (rk == null)
                rk = reg.CreateSubKey(keyName);

            if (rk == null)
                throw new Exception(String.Format("Error creating registry key '{0}' name: '{1}'", rk.ToString(), sdkKey));

            try
            {
                rk.SetValue(KEY_NAME_DB_PATH, dbPath);
            }
            catch (Exception e)
            {
                throw new Exception(String.Format("Error setting value to registry key '{0}' name: '{1}'", rk.ToString(), KEY_NAME_DB_PATH), e);
            }            
        }

        /// <summary>
        /// The offlineSupport flag decides whether local databases are copied and upgraded. The
        /// showDialog flag decides both whether the dialog appears and whether Remote.config is
        /// saved. The install flag is passed only to the dialog. The method returns false only on a
        /// cancelled dialog. Any other error is logged and rethrown.
        /// </summary>
        private bool Start(bool offlineSupport, bool showDialog, bool install)
        {            
            try
            {
                // Shared data such as logs, DataSets and the copied databases goes under
                // CommonApplicationData. The default registry database folder sits under the
                // per-user ApplicationData instead.
                string appDataPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                appDataPath = Path.Combine(appDataPath, "braveBex\\OutShare");

                string dbPath = GetDBPathFromRegistry();
                // When no path is registered, the per-user default is written back to the
                // registry. Later runs then reuse the same folder even if the default changes.
                if (string.IsNullOrEmpty(dbPath))
                {
                    dbPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "braveBex\\OutShare\\DB");
                    SetDBPathToRegistry(dbPath);                    
                }

                // Setting files destinations
                if (!Directory.Exists(appDataPath))
                    Directory.CreateDirectory(appDataPath);

                if (!Directory.Exists(dbPath))
                    Directory.CreateDirectory(dbPath);

                // Logging setup failures are swallowed, so configuration can still go ahead
                // without a working log. ReadSettings runs before the logger is built so the
                // Details level below is known.
                try
                {
                    LoggerSettingsClass.ReadSettings();
                    TSLogger.Logger = new TSLogger(appDataPath);
                    if (LoggerSettingsClass.LoggerSettings.Details != LogDetailsEnum.None)
                    {
                        TSLogger.Logger.Log("----------------------------------------------------------------");
                        TSLogger.Logger.Log("SDKConfiger::Start: " + DateTime.Now.ToString());
                        TSLogger.Logger.Log("----------------------------------------------------------------");
                    }                        
                }catch { }

                installDir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

                // When showDialog is false, as in the installer path, the dialog is never shown,
                // but its properties are still read. The saved settings then come from whatever
                // values the dialog starts with.
                ConnectionToServer dlg = new ConnectionToServer(install);
                if (showDialog && dlg.ShowDialog() != DialogResult.OK)
                    return false;
     
                portTCP = dlg.PortTCP;
                isTCP = dlg.IsTCP;
                portHTTP = dlg.PortHTTP;
                isHTTP = dlg.IsHTTP;
                serverAddress = dlg.ServerAddress;


                #region read and save Remote.config
                {
                    string filePath = Path.Combine(installDir, remotingFileName);
                    // Remote.config must already exist next to the executable. Its absence stops
                    // Start with FileNotFoundException before any Settings.config or database
                    // work.
                    if (!File.Exists(filePath)) throw new FileNotFoundException("Remoting configuration file does not exists.");
                    TeamServer.Client.Core.Configuration conf = TeamServer.Client.Core.Configuration.Load(filePath);
                    conf.ServerAddress = serverAddress;
                    // One channel entry each is built for tcp and http, carrying its own port and
                    // active flag. SetChannel is called once per protocol.
                    TeamServer.Client.Core.Configuration.Channel ch = new TeamServer.Client.Core.Configuration.Channel();
                    ch.Protocol = "tcp";
                    ch.Port = portTCP;
                    ch.Active = isTCP;
                    conf.SetChannel(ch);
                    ch = new TeamServer.Client.Core.Configuration.Channel();
                    ch.Protocol = "http";
                    ch.Port = portHTTP;
                    ch.Active = isHTTP;
                    conf.SetChannel(ch);
                    // Only interactive runs save the file. Installer runs load and change it but
                    // leave the file on disk as it was.
                    if (showDialog)
                    {
                        conf.Save(filePath);
                        try { TSLogger.LogData("SDKConfiger::Start", "Remote Config Save OK"); }
                        catch { }
                    }
                    else
                        try { TSLogger.LogData("SDKConfiger::Start", "Remote Config Save skipped."); }
                        catch { }
                }
                #endregion

                // In online mode the DbProvider setting is cleared to an empty value.
                if (!offlineSupport)                
                    SetSettingsValue("DbProvider", "");                


                #region generate GUID for new Config SDK

                // The device GUID is created only once: an existing value in the machine registry
                // is kept. The returned new GUID is not used here.
                string guid = getDevGuidFromRegistry();

                //it's new class id, if not done -> do it
                if (guid == null || guid == "")
                    setDevGuidToRegistry();

                #endregion

                #region copy DataSets files

                // A failure to create the DataSets folder is only logged and never stops
                // configuration.
                try
                {
                    string DataSetsDestPath = Path.Combine(appDataPath, "DataSets");
                    try
                    {
                        if (!Directory.Exists(DataSetsDestPath))
                        {
                            Directory.CreateDirectory(DataSetsDestPath);
                            TSLogger.LogData("SDKConfiger::Start", string.Format("DataSets dir created OK ({0})", DataSetsDestPath));
                        }
                    }
                    catch (Exception ex)
                    {
                        TSLogger.LogError(String.Format("SDKConfiger::Start - DataSets dir creating ({0})", DataSetsDestPath), ex);
                    }
                }
                catch (Exception ex)
                {
                    try { TSLogger.LogError("SDKConfiger::Start::Copy DataSets", ex); }
                    catch { }
                }

                #endregion

                
                if (offlineSupport)
                {
                    #region copy empty DBs
                    string sourcePath = "", targetPath = "";

                    // This DB folder lies under the shared application data path. It is separate
                    // from the registered per-user dbPath, and both are scanned for user databases
                    // below.
                    string appDataDBPath = Path.Combine(appDataPath, "DB");
                    // DB destination dir
                    if (!Directory.Exists(appDataDBPath))
                    {
                        Directory.CreateDirectory(appDataDBPath);
                    }
                    
                    string installDBPath = Path.Combine(installDir, "DB");

                    // Copy empty share's templates
                        try
                        {
                            // Copy shareliteTemplate.mdb to DB destination dir
                            File.Copy(Path.Combine(installDBPath, "shareliteTemplate.mdb")
                                , Path.Combine(appDataDBPath, "shareliteTemplate.mdb"), true);

                        }
                        catch (Exception ex)
                        {
                            TSLogger.LogError("SDKConfiger::Start::Copy shareliteTemplate.mdb", ex);
                            throw ex;
                        }

                    #region TSMain.mdb

                    // Copy TSMain.mdb to application's data dir if not exists TSMain
                    // Copy TSMain.mdb to application's data dir if TSMain[installVersion] < TSMain in install path

                    sourcePath = Path.Combine(installDBPath, "TSMain.mdb");

                    string desctPath = Path.Combine(appDataDBPath, "TSMain.mdb");

                    // GetDBVersion returns 0 for a file it cannot read, so an unreadable
                    // destination counts as oldest and is replaced. For example, destination
                    // version 3 and source version 5 leads to a copy, while 5 and 5 does not.
                    if (!File.Exists(desctPath) || GetDBVersion(desctPath) < GetDBVersion(sourcePath))
                    {
                        try
                        {                       
                            File.Copy(sourcePath, desctPath, true);                            
                        }
                        catch (Exception ex)
                        {
                            TSLogger.LogError("SDKConfiger::Start::Copy TSMain.mdb", ex);
                            throw ex;
                        }
                    }

                    #endregion

                    #region TSUser.mdb
                    
                    
                    List<string> updateFiles = null;
                    int userDBVersion = 0;

                    // Set default UserDB Path
                    sourcePath = Path.Combine(installDBPath, "TSUser.mdb");
                    // The version of the shipped TSUser.mdb is the target that every existing user
                    // database is upgraded to.
                    int newUserDBVersion = GetDBVersion(sourcePath);

                       // Update All Current User DB in DB destination dir
                        // Clear incorrect update files
                       foreach (string currUserDBPath in Directory.GetFiles(appDataDBPath, "TSUser*.mdb"))
                       {
                           userDBVersion = GetDBVersion(currUserDBPath);

                           if (userDBVersion < newUserDBVersion)
                           {
                               updateFiles = GetUpdateFiles(installDBPath, userDBVersion, newUserDBVersion, "User");

                               if (updateFiles == null || updateFiles.Count == 0 || !DoUpdate(currUserDBPath, updateFiles))
                               {
                                   TSLogger.LogData("SDKConfiger::Start", "Cannot upgrade " + currUserDBPath);
                                   //then delete - becouse incorrect
                                   try
                                   {
                                       File.Delete(currUserDBPath);
                                   }
                                   catch (Exception ex)
                                   {
                                       TSLogger.LogError("SDKConfiger::Start::Delete " + currUserDBPath, ex);
                                       throw ex;
                                   }
                               }
                           }
                       }

                       // Update All Current User DB in Config path
                       foreach (string currUserDBPath in Directory.GetFiles(dbPath, "TSUser*.mdb"))
                       {
                           userDBVersion = GetDBVersion(currUserDBPath);

                           if (userDBVersion < newUserDBVersion)
                           {
                               updateFiles = GetUpdateFiles(installDBPath, userDBVersion, newUserDBVersion, "User");

                               if (updateFiles == null || updateFiles.Count == 0 || !DoUpdate(currUserDBPath, updateFiles))
                               {
                                   TSLogger.LogData("SDKConfiger::Start", "Cannot upgrade " + currUserDBPath);
                                   //then delete - becouse incorrect
                                   try
                                   {
                                       File.Delete(currUserDBPath);
                                   }
                                   catch (Exception ex)
                                   {
                                       TSLogger.LogError("SDKConfiger::Start::Delete " + currUserDBPath, ex);
                                       throw ex;
                                   }
                               }
                           }
                       }


                       // Copy TSUser.mdb to DB destination dir if not exists TSUser
                       // Copy TSUser.mdb to DB destination dir if TSUser[installVersion] < TSUser in install path
                       desctPath = Path.Combine(appDataDBPath, "TSUser.mdb");
                       // Runs after the upgrade passes. It restores TSUser.mdb from the install
                       // folder if the file was missing, was deleted above or is still older than
                       // the target.
                       if (!File.Exists(desctPath) || GetDBVersion(desctPath) < newUserDBVersion)
                       {
                              try
                              {
                                 File.Copy(sourcePath, desctPath, true);
                              }
                              catch (Exception ex)
                               {
                                  TSLogger.LogError("SDKConfiger::Start::Copy TSUser.mdb", ex);
                                  throw ex;
                               }
                        }
                    
                    #endregion

                    try { TSLogger.LogData("SDKConfiger::Start", "DBs Copy OK"); }
                    catch { }

                    // Points the client at the shared DB folder that now holds the copied
                    // databases.
                    SetSettingsValue("DBPath", appDataDBPath);
                    #endregion
                }


                #region Save Configure Settings.config file

                // Adding DataSetsFilesPath
                SetSettingsValue("XmlSchemasPath", Path.Combine(appDataPath, "DataSets"));
                // Adding FilesPath
                SetSettingsValue("FilesPath", Path.Combine(appDataPath, "Files"));

                try { TSLogger.LogData("SDKConfiger::Start", "Settings Config Save OK"); }
                catch { }
                #endregion
                try
                {
                    if (LoggerSettingsClass.LoggerSettings.Details != LogDetailsEnum.None)
                    {
                        TSLogger.Logger.Log("----------------------------------------------------------------");
                        TSLogger.Logger.Log("SDKConfiger::Ended: " + DateTime.Now.ToString());
                        TSLogger.Logger.Log("----------------------------------------------------------------");
                    }
                }
                catch { }                
                return true;
            }
            catch (Exception ex)
            {
                try { TSLogger.LogError("SDKConfiger::Start", ex); }
                catch { }
                // The exception is rethrown after logging, so callers such as Main and Install see
                // the failure.
                throw ex;
            }
        }

        /// <summary>
        /// Runs the scripts in the given order and stops at the first failure. Each script commits
        /// in its own transaction, so scripts that already succeeded stay applied when a later one
        /// fails.
        /// </summary>
        private bool DoUpdate(string dbPath, List<string> updateFiles)
        {
            foreach (string updateFile in updateFiles)
            {
                if (!ExecScript(updateFile, GetConnStr(dbPath)))
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Update scripts are named Local{dbType}DBUpdate_{from}_{to}.sql. Starting at
        /// currDBVersion, the method follows each file's "to" number to the next file. For example,
        /// with current version 3, target 5 and files _3_4.sql and _4_5.sql, it returns both in
        /// that order. It returns null if the chain never reaches the target, including when no
        /// first file exists, or if anything throws.
        /// </summary>
        private List<string> GetUpdateFiles(string installDBPath, int currDBVersion, int newUserDBVersion, string dbType)
        {                
            try
            {
                List<string> updateFiles = new List<string>();
                string[] files = null;
                string updatePatern = "Local" + dbType + "DBUpdate_";

                int prevUserDBVersion = 0;
                string currUpdFileVers = null;
                int l = 0;

                //find first update file
                files = Directory.GetFiles(installDBPath, updatePatern + currDBVersion.ToString() + "_*.sql",
                                            SearchOption.TopDirectoryOnly);

                while (prevUserDBVersion != newUserDBVersion && files.Length > 0)
                {
                    // If several files start from the same version, the first one returned by the
                    // directory listing is taken.
                    currUpdFileVers = files[0];
                    updateFiles.Add(currUpdFileVers);
                    // The target version is the text between the last underscore and ".sql". In
                    // LocalUserDBUpdate_4_5.sql that is 5, which becomes the next starting
                    // version.
                    l = currUpdFileVers.LastIndexOf('_') + 1;
                    prevUserDBVersion = Convert.ToInt32(currUpdFileVers.Substring(l, currUpdFileVers.IndexOf(".sql") - l));
                    files = Directory.GetFiles(installDBPath, updatePatern + prevUserDBVersion.ToString() + "_*.sql",
                                                   SearchOption.TopDirectoryOnly);
                    
                }

                if (prevUserDBVersion != newUserDBVersion)
                    return null;

                return updateFiles;
            }
            catch (Exception ex)
            {
                try { TSLogger.LogError("SDKConfiger::GetUpdateFile", ex); }
                catch { }
                return null;
            }
        }

        /// <summary>
        /// Runs a SQL script file against one database inside a single transaction. It returns true
        /// after a commit. On any error it rolls back, closes, logs and returns false, so the
        /// script applies as a whole or not at all.
        /// </summary>
        public bool ExecScript(string scriptPath, string connStr)
        {
            DbConnection conn = null;
            DbTransaction trans = null;
            try
            {
                conn = DBConnection.CreateNew(connStr).Connection;
                conn.Open();

                trans = conn.BeginTransaction();

                DbCommand command = conn.CreateCommand();
                command.Transaction = trans;
                command.CommandText = "";

                using (StreamReader reader = new StreamReader(scriptPath))
                {
                    // Lines are accumulated until the text ends with ';', and then run as one
                    // statement. For example, "UPDATE t" then "SET a=1;" runs as "UPDATE t\nSET
                    // a=1;". Any text after the last semicolon is never executed.
                    while (reader.Peek() > 0)
                    {
                        // add to command text for every line
                        command.CommandText = command.CommandText + reader.ReadLine().TrimEnd();

                        // The check looks at the accumulated text rather than the raw line. A "--"
                        // line that follows part of a statement is therefore kept as part of that
                        // statement.
                        if (command.CommandText.StartsWith(commentSymbols))
                        {
                            command.CommandText = "";
                            continue;
                        }

                        // if command text ends with ';' then exceute nonquery and delete command text for next command
                        if (command.CommandText.EndsWith(";"))
                        {
                            command.ExecuteNonQuery();
                            command.CommandText = "";
                        }
                        // else add newline for readability
                        else if (!String.IsNullOrEmpty(command.CommandText))
                        {
                            // Blank lines add nothing, because an empty command gets no newline.
                            command.CommandText = command.CommandText + '\n';
                        }
                    }
                }

                trans.Commit();
                conn.Close();

                return true;
            }
            catch (Exception ex)
            {
                if (trans != null)
                    trans.Rollback();
                if (conn != null)
                    conn.Close();
                TSLogger.LogError("SDKConfiger::ExecScript", ex);
                return false;
            }
        }

        private string GetConnStr(string dbPath)
        {
            // The local databases open through the provider of the user database connection
            // (the program's config), as TSLocalDB opens them.
            ConnectionStringSettings csettings = TSSettingsEx.ConnectionSettings(TSSettingsEx.UserConnectionName);
            // The configured connection string is a format template: {0} becomes the database file
            // path and {1} the admin password.
            return String.Format(csettings.ConnectionString, dbPath, TSSettings.DbAdminPsw);
        }

        /// <summary>
        /// Reads the DBVersion row of tsDBInfo as an integer. Any failure, such as a missing file,
        /// a missing table or non-numeric text, gives 0, so callers treat such a database as older
        /// than every shipped version.
        /// </summary>
        private int GetDBVersion(string sourcePath)
        {
            DbConnection conn = null;
            try
            {
                conn = DBConnection.CreateNew(GetConnStr(sourcePath)).Connection;
                conn.Open();

                DbCommand command = conn.CreateCommand();
                command.CommandText = @"SELECT ParamValue FROM tsDBInfo WHERE ParamName = 'DBVersion'";
                string strVersion = Convert.ToString(command.ExecuteScalar());

                conn.Close();

                return int.Parse(strVersion);

            }
            catch (Exception)
            {
                conn.Close();
                return 0;
            }
        }



        /// <summary>
        /// Reads the device GUID from the machine-wide registry key. It returns null when the key
        /// or value is missing or the read fails.
        /// </summary>
        private static string getDevGuidFromRegistry()
        {
            Microsoft.Win32.RegistryKey reg = Microsoft.Win32.Registry.LocalMachine;
            string keyName = sdkKey;
            Microsoft.Win32.RegistryKey rk = reg.OpenSubKey(keyName);

            if (rk == null)
                return null;

            try
            {
                return (string)rk.GetValue(KEY_NAME_DEV_GUID);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Creates the machine-wide key if needed, stores a newly generated GUID as a string and
        /// returns it.
        /// </summary>
        private static string setDevGuidToRegistry()
        {
            Microsoft.Win32.RegistryKey reg = Microsoft.Win32.Registry.LocalMachine;
            string keyName = sdkKey;


            Microsoft.Win32.RegistryKey rk = reg.OpenSubKey(keyName, true);
            
            if (rk == null)
                rk = reg.CreateSubKey(keyName);

            if (rk == null)
                throw new Exception(String.Format("Error creating registry key '{0}' name: '{1}'", rk.ToString() ));

            Guid guid = Guid.NewGuid();

            try
            {
                rk.SetValue(KEY_NAME_DEV_GUID, guid.ToString());
            }
            catch(Exception e)
            {
                throw new Exception(String.Format("Error setting value to registry key '{0}' name: '{1}'", rk.ToString(), KEY_NAME_DEV_GUID), e);
            }

            return guid.ToString();
        }
        

        #region Installation methods

        /// <summary>
        /// Installer entry point. It runs the base installer steps first and then configures,
        /// reading the offline setting from the install context.
        /// </summary>
        public override void Install(IDictionary stateSaver)
        {
            base.Install(stateSaver);
            Install(true);
        }

        public void Install(bool getOfflineSupportFromContext)
        {
            bool offlineSupport;
            // Any non-empty offlineSupport context parameter turns offline support on. A missing
            // parameter converts to an empty string and turns it off. The Main path passes false
            // and so always uses offline support.
            if (getOfflineSupportFromContext)
                offlineSupport = Convert.ToString(this.Context.Parameters["offlineSupport"]) != "";
            else
                offlineSupport = true;

            // Start runs without a dialog here, so the remoting file is not saved, and errors
            // reach setup as exceptions.
            if (!Start(offlineSupport, false,true))
                throw new System.Configuration.Install.InstallException("Installation canceled.");
        }

        protected override void OnCommitted(System.Collections.IDictionary savedState)
        {
            base.OnCommitted(savedState);
            this.OnCommitted();
        }

        /// <summary>
        /// Registers the updater's remote adapter in the Updater folder's Remote.config and saves
        /// the file. It then checks that the update executable is present, reporting its absence
        /// only through a message box.
        /// </summary>
        protected void OnCommitted()
        {
            string setupPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            string path = Path.Combine(setupPath, "Updater");
            string remotingFilePath = Path.Combine(path, remotingFileName);
            if (!File.Exists(remotingFilePath)) throw new FileNotFoundException("Remoting configuration file does not exists.");
            TeamServer.Client.Core.Configuration conf = TeamServer.Client.Core.Configuration.Load(remotingFilePath);
            TeamServer.Client.Core.Configuration.RemoteObject ro = new TeamServer.Client.Core.Configuration.RemoteObject();
            ro.Type = "TeamServer.Client.Updater.RemoteAdapter, TeamServer.Client.Updater";
            ro.Url = "FileAdapter.rem";
            conf.RemoteObjects.Add(ro);
            conf.Save(remotingFilePath);

            path = Path.Combine(path, "TeamServer.Client.UpdateApp.exe");
            if (!File.Exists(path))
            {
                MessageBox.Show("Some installation files could not be found!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }   

        #endregion

        #region Uninstallation methods

        public override void Uninstall(IDictionary savedState)
        {
            base.Uninstall(savedState);
            Uninstall();
        }

        /// <summary>
        /// Removes the shared DataSets and Files folders and ignores any failure. The databases and
        /// registry entries are left in place.
        /// </summary>
        public void Uninstall()
        {
            // Delete datasets folder
            string appDataPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            appDataPath = Path.Combine(appDataPath, "braveBex\\OutShare");
            string DataSetsDestPath = Path.Combine(appDataPath, "DataSets");
            string FilesDestPath = Path.Combine(appDataPath, "Files");
            try { Directory.Delete(DataSetsDestPath, true); }
            catch { }
            try { Directory.Delete(FilesDestPath, true); }
            catch { }
        }

        #endregion


        #region Component Designer generated code

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }

        #endregion
    }
}
