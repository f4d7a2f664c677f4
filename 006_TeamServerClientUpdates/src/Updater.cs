/*
 * Decides which application updates to install and records that choice on disk. SelectUpdates
 * reads the cached update table from <SDK dir>\Updates\<guid>.xml and asks the IComponentsAdapter
 * for rows newer than the installed ItemID/Revision. It merges and re-saves those rows, trims
 * leading rows up to the installed one, and splits the rest into same-version updates, version
 * upgrades and fresh installs. The notification type, forced in the constructor or stored under
 * NotifyType in TSSettings, decides whether a dialog asks the user or AutoSelectUpdates picks; the
 * chosen list is written as "id:revision;" pairs to <app dir>\Update\<guid>.sel. CheckUpdates
 * reads that file back, reselects when it or the cache is empty, and compares the last entry with
 * currentUpdateID/currentUpdateRevision, shared fields that init_ID_Rev must refresh before each
 * use.
 */
using System;
using System.Data;
using System.Collections;
using System.Windows.Forms;
using System.IO;
using System.Reflection;
using System.Drawing.Text;
using System.Drawing.Drawing2D;
using System.Text;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;

using TeamServer.Interfaces;
using TeamServer.RemoteDataAdapters;
using TeamServer.Utils;
namespace TeamServer.Client.Updates
{
    /// <summary>
    /// Provides means to fetch and select updates.
    /// </summary>
    public class Updater
    {
        #region UpdaterStub

        /// <summary>
        /// Derives from MarshalByRefObject so initService can register it as a well-known client
        /// type; once registered, constructing it returns a proxy to the IPC endpoint instead of a
        /// local instance.
        /// </summary>
        public class UpdaterStub : MarshalByRefObject
        {
            public UpdaterStub()
            {
            }
        }

        #endregion

        #region public enum NotifyTypesEnum

        /// <summary>
        /// Reflects user notification choices about updates.
        /// </summary>
        public enum NotifyTypesEnum
        {
            /// <summary>
            /// User was already notified and made choice not to install any of updates or
            /// selected "Never show again" option. 
            /// </summary>
            Never=0,

            /// <summary>
            /// User was already notified and made choice to install one of updates.
            /// </summary>
            Auto=1,

            /// <summary>
            /// User was not notified at all or made choice to be notified again.
            /// </summary>
            Notify=2,

            /// <summary>
            /// Notification settings are not stored locally.
            /// </summary>
            None=3,

            // Names the SDK configuration dialog (030 AppConfiguration) uses.
            ALWAYS=Auto,
            NEVER=Never,
            NOTIFY=Notify
        };

        #endregion

        #region Constants
        /// <summary>
        /// Shares the value -1 with UPDATES_TURNED_OFF, so the two cannot be told apart by value.
        /// </summary>
        public const int UNSPECIFIED=-1;

        /// <summary>
        /// SelectUpdates returns one of UPDATES_TURNED_OFF, NO_NEW_UPDATES_FOUND, UPDATES_SELECTED
        /// or NO_UPDATES_SELECTED; CheckUpdates stops on every one except UPDATES_SELECTED.
        /// </summary>
        public const int UPDATES_TURNED_OFF=-1;

        public const int NO_NEW_UPDATES_FOUND=-2;

        public const int UPDATES_SELECTED=0;

        public const int NO_UPDATES_SELECTED=1;

        public const int DEFAULT_VERSION=0;
        /// <summary>
        /// initVersion assigns this when the version string is empty or has nothing after its first
        /// dot, e.g. "3" or "3.".
        /// </summary>
        public const string DEFAULT_SUB_VERSION="0";

        /// <summary>
        /// Stored under KEY_NAME_NOTIFY_TYPE in TSSettings; NotificationStringToType compares
        /// against these strings ignoring case.
        /// </summary>
        public const string KEY_VALUE_NOTIFY_TYPE_AUTO="Auto";

        public const string KEY_VALUE_NOTIFY_TYPE_NEVER="Never";

        public const string KEY_VALUE_NOTIFY_TYPE_NOTIFY="Notify";

        public const string KEY_NAME_NOTIFY_TYPE="NotifyType";

        /// <summary>
        /// Selection file format: each entry is ItemID, DELIM_LOCAL, Revision, DELIM_GLOBAL, e.g.
        /// "12:3;14:1;".
        /// </summary>
        private const char DELIM_GLOBAL=';';
        private const char DELIM_LOCAL=':';
        private const string UPDATES_DIR="Updates";
        #endregion 

        #region Private Variables
        private Guid appGuid=Guid.Empty;
        /// <summary>
        /// Filled from the cached table's name and shown in the selection dialog.
        /// </summary>
        private string appName = "";
        private string appVersion="";
        private string appPath=null;

        /// <summary>
        /// None means no override, so GetNotificationType falls back to the stored NotificationType
        /// setting.
        /// </summary>
        private NotifyTypesEnum forcedNotifyType = NotifyTypesEnum.None;

        /// <summary>
        /// Integer part before the first dot of the version string; currentSubVerstion keeps
        /// everything after it, so "2.1.9" gives 2 and "1.9".
        /// </summary>
        private int currentVersion=0;
        private string currentSubVerstion="";
        /// <summary>
        /// Set by init_ID_Rev from the cached row matching the version; -1 means no such row was
        /// found. CheckUpdates, GetRecentUpdate, DropOldUpdates and both parsers read these two
        /// fields, so they must be refreshed whenever the table changes.
        /// </summary>
        private int currentUpdateID=-1;
        private int currentUpdateRevision=-1;

        /// <summary>
        /// Overwritten in the constructor with "&lt;appGuid&gt;.sel", giving each application GUID
        /// its own selection file.
        /// </summary>
        private string UPDATES_FILENAME = "selected";
        #endregion

        /// <summary>
        /// Source of new update rows; created by initAdapter and checked for null in
        /// RetrieveNewUpdates.
        /// </summary>
        private IComponentsAdapter adapter;

        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="appGuid">Application identifier.</param>
        /// <param name="version">Application version(e.g. 2.1.9)</param>
        public Updater(Guid appGuid, string version)
            :this(appGuid, version, null)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="appGuid">Application identifier.</param>
        /// <param name="version">Application version(e.g. 2.1.9)</param>
        /// <param name="appPath">Application directory path(e.g. "c:\program files\MyApplication")</param>
        public Updater(Guid appGuid, string version, string appPath)
            : this(appGuid, version, appPath, NotifyTypesEnum.None)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="appGuid">Application identifier.</param>
        /// <param name="version">Application version(e.g. 2.1.9)</param>
        public Updater(Guid appGuid, string version, string appPath, NotifyTypesEnum notifyType)
        {
            this.appGuid = appGuid;
            UPDATES_FILENAME = appGuid.ToString() + ".sel";
            this.appVersion = version;
            this.appPath = appPath;
            this.forcedNotifyType = notifyType;
            // initVersion must have run before any init_ID_Rev call, because that method compares
            // rows against currentVersion and currentSubVerstion; errors in initService are
            // swallowed, so construction does not fail there.
            initAdapter();
            initService();
            initVersion(version);
        }

        private void initAdapter()
        {
            adapter = new RemoteComponentsAdapter();
        }

        private void initService()
        {
            try
            {
                IpcClientChannel channel = new IpcClientChannel();
                try
                {
                    // ChannelServices throws a RemotingException when a channel with the same name
                    // is already registered, so a second Updater in one process ignores that error
                    // and keeps the existing channel.
                    ChannelServices.RegisterChannel(channel);
                }
                catch
                {
                }
                RemotingConfiguration.RegisterWellKnownClientType(typeof(UpdaterStub), "ipc://updater/Updater.rem");
            }
            catch
            {
            }
        }

        private void initVersion(string version)
        {
            if (version == null || version.Length == 0)
            {
                currentVersion=0;
                currentSubVerstion=DEFAULT_SUB_VERSION;
                return;
            }
            // With no dot the whole string is the integer part, e.g. "7" gives curl = 1, equal to
            // its length.
            int curl=version.IndexOf(".");
            if (curl < 0)
                curl = version.Length;
            try
            {
                // A non-numeric integer part, such as "beta.2", leaves currentVersion at its
                // previous value (0 on the first call) because the exception is swallowed.
                currentVersion=int.Parse(version.Substring(0, curl));
            }
            catch
            {
            }
            // Only text after the dot counts as the sub-version: "2.1.9" yields "1.9", while "3."
            // has curl+1 equal to the length and falls through to DEFAULT_SUB_VERSION.
            if (curl+1 < version.Length)
            {
                currentSubVerstion=version.Substring(curl+1);
                return;
            }
            currentSubVerstion=DEFAULT_SUB_VERSION;
        }

        private void init_ID_Rev(DataTable table)
        {
            // Reset first so that a null table, or a table with no matching row, leaves both at
            // -1, which DropOldUpdates takes as a signal to keep every row.
            currentUpdateID=-1;
            currentUpdateRevision=-1;
            if (table == null)
            {
                return;
            }
            foreach(DataRow row in table.Rows)
            {
                // The first row whose VERSION_COLUMN equals the integer part and whose
                // SUBVERSION_COLUMN equals the sub-version (ignoring case) wins; the break ignores
                // later duplicates.
                if ( currentVersion==Functions.GetNotNullInt(row[UpdateStruct.VERSION_COLUMN])
                    && string.Compare( currentSubVerstion,
                    Functions.GetNotNullString(row[UpdateStruct.SUBVERSION_COLUMN]), true) ==0)
                {
                    currentUpdateID = Functions.GetNotNullInt(row[UpdateStruct.UPDATE_ID_COLUMN], -1);
                    currentUpdateRevision = Functions.GetNotNullInt(row[UpdateStruct.REVISION_COLUMN], -1);
                    break;
                }
            }
        }
        #endregion

        /// <summary>
        /// Checks for new updates for application and 
        /// creates new IUpdater object to manage updates.
        /// </summary>
        public void CheckUpdates()
        {
            // Null when the selection file does not exist; an empty array when it exists but holds
            // no entries.
            UpdateStruct[] toInstall=GetUpdatesToInstall();
            DataTable table = ReadLocalUpdates();
            if ( table != null )
                this.appName = table.TableName;
            int state;
            // A fresh selection is made when the selection file or the local cache is missing or
            // empty; otherwise the stored selection is reused.
            if ( toInstall == null || toInstall.Length == 0 || table == null || table.Rows.Count == 0)
            {
                state = SelectUpdates();
                if ( state == UPDATES_TURNED_OFF || state == NO_NEW_UPDATES_FOUND || state == NO_UPDATES_SELECTED)
                {
                    return;
                }
                toInstall = GetUpdatesToInstall();
                if ( toInstall == null || toInstall.Length == 0)
                {
                    throw new Exception("Error retrieving updates.");
                }
            }
            // table is the cache read before any SelectUpdates call above; if it was null, both
            // current values become -1, so any selected entry with ItemID of 0 or more passes the
            // checks below.
            init_ID_Rev(table);
            UpdateStruct lastUpdate= toInstall[toInstall.Length - 1];
            if ( lastUpdate.ItemID < currentUpdateID )
            {
                return ;
            }
            // Proceeds for a higher ItemID, or for the same ItemID with a higher Revision; with
            // installed 5/2, a last selected 5/3 or 6/1 proceeds, 5/2 does nothing and 4/x returns
            // above.
            if ( (lastUpdate.ItemID == currentUpdateID && lastUpdate.Revision > currentUpdateRevision) 
                || lastUpdate.ItemID > currentUpdateID)
            {
                string appDir = GetAppDir();
                // Because initService registered UpdaterStub as a well-known client type, this
                // constructor call yields a proxy to the IPC updater endpoint, which is then
                // viewed through IUpdater.
                IUpdater service = (IUpdater)new UpdaterStub();
            }
        }

        /// <summary>
        /// Fetches new updates available for application, selects(depending on user preferences) and saves them locally.
        /// </summary>
        public int SelectUpdates()
        {
            // Only Never stops here; Auto and Notify both fetch and cache new rows before
            // choosing.
            NotifyTypesEnum notifyType=GetNotificationType();
            if ( notifyType == NotifyTypesEnum.Never )
            {
                return UPDATES_TURNED_OFF;
            }
            // The installed ItemID/Revision must be known before GetRecentUpdate, which looks that
            // row up by those two values.
            DataTable localTable=ReadLocalUpdates();
            init_ID_Rev(localTable);

            // When there is no cache or no matching row, a newly constructed UpdateStruct is used,
            // and the adapter is queried from that object's ItemID and Revision.
            UpdateStruct lastUpdate = GetRecentUpdate(localTable);
            DataTable newTable = adapter.GetNewUpdates(appGuid, lastUpdate.ItemID, lastUpdate.Revision);

            DataTable resultTable;
            if ( newTable != null && newTable.Rows.Count > 0)
            {
                // New rows are saved to disk before selection, so a later run finds them even if
                // the user declines everything.
                resultTable = MergeUpdates(localTable, newTable);
                WriteLocalUpdates(resultTable);
            }
            else
            {
                resultTable = localTable;
            }
            // Recomputed because the merged table may now contain the row matching the installed
            // version when the local cache did not.
            init_ID_Rev(resultTable);
            // Strips leading rows up to the one matching the installed update (see DropOldUpdates
            // for the exact stop rule) before the lists are built.
            DropOldUpdates(resultTable);
            if ( resultTable == null || resultTable.Rows.Count == 0 )
            {
                return NO_NEW_UPDATES_FOUND;
            }
            appName = resultTable.TableName;
            ArrayList updatesList = ParseUpdates(resultTable);
            ArrayList upgradesList = ParseUpgrades(resultTable);
            ArrayList installsList = ParseInstalls(resultTable);
            UpdateStruct[] selectedUpdates;
            // Every type other than Notify selects without asking, through AutoSelectUpdates.
            if ( notifyType == NotifyTypesEnum.Notify)
            {
                selectedUpdates = UserSelectUpdates(updatesList, upgradesList, installsList);
            } 
            else
            {
                selectedUpdates = AutoSelectUpdates(updatesList, upgradesList, installsList);
            }
            // The file is rewritten even when nothing was chosen; it is left empty, so
            // CheckUpdates finds no stored selection next time.
            SetUpdatesToInstall(selectedUpdates);
            if ( selectedUpdates == null || selectedUpdates.Length == 0 )
            {
                return NO_UPDATES_SELECTED;
            }
            return UPDATES_SELECTED;
        }

        public string GetUpdateDir()
        {
            // Selection files live in an "Update" folder beside the application, separate from the
            // "Updates" folder under the SDK directory that holds the cached table.
            string res =GetAppDir() + "\\Update";
            return res;
        }

        private string Normalize(string path)
        {
            if ( path.StartsWith("file:///"))
                path = path.Substring(8);
            return path;
        }
        public string GetAppDir()
        {
            string res="";
            if (appPath == null || appPath.Length == 0)
            {
                // GetCallingAssembly returns the assembly of the method that called GetAppDir, so
                // calls from inside Updater, such as GetUpdateDir, resolve to this assembly's own
                // folder, while an outside caller gets its own.
                Assembly caller=Assembly.GetCallingAssembly();
                res=Path.GetDirectoryName(Normalize(caller.CodeBase));
            }
            else
            {
                // A path given to the constructor takes precedence and also goes through
                // Normalize, so a file URI is accepted too.
                res = Normalize((string)appPath.Clone());
            }
            return res;
        }

        public string GetSDKDir()
        {
            string sdkDir = TeamServer.Configuration.TSSettings.SDKDirectory;
            return sdkDir;
        }

        public static NotifyTypesEnum NotificationType
        {
            get 
            {
                // A missing setting is written back as Notify, so the first check on a machine
                // asks the user and later reads find a stored value.
                string sNotifyType = TeamServer.Configuration.TSSettings.GetValue(KEY_NAME_NOTIFY_TYPE);
                if (sNotifyType == null)
                {
                    sNotifyType = KEY_VALUE_NOTIFY_TYPE_NOTIFY;
                    TeamServer.Configuration.TSSettings.SetValue(KEY_NAME_NOTIFY_TYPE,
                        sNotifyType);
                }
                return NotificationStringToType(sNotifyType);
            }
            set
            {
                // NotificationTypeToString stores None, which has no string of its own, as "Auto".
                string sNotifyType = NotificationTypeToString(value);
                TeamServer.Configuration.TSSettings.SetValue(KEY_NAME_NOTIFY_TYPE,
                    sNotifyType);
            }
        }

        public NotifyTypesEnum GetNotificationType()
        {
            // A type forced in the constructor overrides the stored setting; choices saved later
            // through SetNotificationtype do not change this instance while it is forced.
            if ( forcedNotifyType != NotifyTypesEnum.None )
            {
                return forcedNotifyType;
            }
            return NotificationType;
            
        }
        public bool SetNotificationtype(NotifyTypesEnum notifyType)
        {
            // Writes the shared TSSettings value, which every Updater without a forced type reads.
            NotificationType = notifyType;
            return true;
        }

        private string GetUpdatesToInstallFilePath()
        {
            string filePath = string.Format("{0}\\{1}",GetUpdateDir(), UPDATES_FILENAME); 
            return filePath;
        }

        private UpdateStruct[] GetUpdatesToInstall()
        {
            UpdateStruct[] res;
            FileInfo file = new FileInfo(GetUpdatesToInstallFilePath());
            if ( !file.Exists)
            {
                return null;
            }
            // Lines are concatenated without a separator, so an entry split across lines is
            // rejoined before splitting on DELIM_GLOBAL.
            StreamReader reader = new StreamReader(file.FullName, Encoding.ASCII);
            string line="";
            string buffer="";
            while ((line = reader.ReadLine())!=null)
            {
                buffer+=line;
            }
            reader.Close();
            // Empty pieces are dropped, so the trailing ';' written by SetUpdatesToInstall adds no
            // entry: "12:3;14:1;" gives (12,3) and (14,1).
            string[] globalSplit = buffer.Split(new char[] { DELIM_GLOBAL }, StringSplitOptions.RemoveEmptyEntries);
            res = new UpdateStruct[globalSplit.Length];
            string[] localSplit;
            UpdateStruct updStruct;
            for(int i=0; i<globalSplit.Length; i++)
            {
                localSplit = globalSplit[i].Split(new char[] { DELIM_LOCAL }, StringSplitOptions.RemoveEmptyEntries);
                updStruct = new UpdateStruct();
                // A piece without exactly two parts, or a part that fails int.Parse, keeps the
                // values of a freshly constructed UpdateStruct for the affected fields; the entry
                // still takes its slot in the array.
                if ( localSplit.Length == 2)
                {
                    try
                    {
                        updStruct.ItemID=int.Parse(localSplit[0]);
                    }
                    catch
                    {
                    }
                    try
                    {
                        updStruct.Revision=int.Parse(localSplit[1]);
                    }
                    catch
                    {
                    }
                }
                res[i]=updStruct;
            }
            return res;
        }

        private bool SetUpdatesToInstall(UpdateStruct[] updates)
        {
            FileInfo file = new FileInfo(GetUpdatesToInstallFilePath());
            if ( !file.Directory.Exists)
            {
                file.Directory.Create();
            }
            // Opened with append set to false, so each call replaces the previous selection; a
            // null array produces an empty file.
            StreamWriter writer = new StreamWriter(file.FullName, false, Encoding.ASCII);
            if ( updates != null )
            {
                for(int i=0; i<updates.Length; i++)
                {
                    writer.Write(string.Format("{0}{1}{2}{3}",
                        updates[i].ItemID.ToString(), DELIM_LOCAL.ToString(),
                        updates[i].Revision.ToString(), DELIM_GLOBAL.ToString()) );
                }
            }
            writer.Close();
            return true;
        }

        private UpdateStruct GetRecentUpdate(DataTable table)
        {
            UpdateStruct res; 
            if ( table == null || table.Rows.Count == 0 )
            {
                res = new UpdateStruct();
            }
            else
            {
                // Looks up the installed row by the values init_ID_Rev found; the first match is
                // converted, and no match yields a new UpdateStruct, as an empty table does.
                DataRow[] rows = table.Select( 
                    string.Format("ItemID = {0} AND Revision = {1}",
                    currentUpdateID, currentUpdateRevision) );
                if ( rows == null || rows.Length == 0 )
                {
                    res = new UpdateStruct();
                }
                else
                {
                    res = UpdateStruct.CreateFromRow(rows[0]);
                }
            }
            return res;
        }

        private string GetUpdatesTableFilePath(Guid appGuid)
        {
            // One cache file per application GUID: <SDK dir>\Updates\<appGuid>.xml.
            string filePath = string.Format("{0}\\{1}\\{2}.xml",
                GetSDKDir(), UPDATES_DIR, appGuid.ToString() );
            return filePath;
        }

        private DataTable RetrieveNewUpdates(int lastUpdateID, int lastUpdateRevision)
        {
            // Unlike SelectUpdates, which calls the adapter directly, this wrapper reports a
            // missing adapter with an exception.
            if ( adapter == null)
            {
                throw new Exception("Updates service is not properly configured for the application.");
            }
            DataTable table = adapter.GetNewUpdates(appGuid, lastUpdateID, lastUpdateRevision);
            return table;
        }

        private DataTable MergeUpdates(DataTable existingUpdates, DataTable newUpdates)
        {
            // With no cache, the new table is returned as is rather than copied.
            if ( existingUpdates == null ) return newUpdates;
            // The copy leaves the caller's table unchanged; DataTable.Merge then matches incoming
            // rows to existing ones by primary key when the table has one, and appends them
            // otherwise.
            DataTable resTable = existingUpdates.Copy();
            if ( newUpdates != null )
                resTable.Merge( newUpdates);
            return resTable;
        }

        private DataTable ReadLocalUpdates()
        {
            FileInfo file = new FileInfo(GetUpdatesTableFilePath(appGuid));
            DataSet res=null;
            if ( file.Exists)
            {
                res = new DataSet();
                // A missing file yields null, and only the first table in the XML is used.
                res.ReadXml(file.FullName);
            }
            if (res == null || res.Tables == null || res.Tables.Count == 0)
            {
                return null;
            }
            return res.Tables[0];
        }

        private void WriteLocalUpdates(DataTable updatesTable)
        {
            FileInfo file = new FileInfo(GetUpdatesTableFilePath(appGuid));
            if ( file.Exists)
            {
                file.Delete();
            }
            if ( ! file.Directory.Exists)
            {
                // The Updates folder under the SDK directory is created on the first write.
                file.Directory.Create();
            }
            DataSet ds = new DataSet();
            // DataTableCollection.Add rejects a table that already belongs to another DataSet, so
            // the table passed here must not have one; the Copy made in MergeUpdates has none.
            ds.Tables.Add(updatesTable);
            // WriteSchema stores column types and the table name, so ReadLocalUpdates gets typed
            // columns back and the name survives as the application name.
            ds.WriteXml(file.FullName, XmlWriteMode.WriteSchema);
        }

        private void DropOldUpdates(DataTable updatesTable)
        {
            // Without an installed row every cached row is kept; this also covers a null table,
            // since init_ID_Rev sets both values to -1 for null.
            if ( currentUpdateID == -1 || currentUpdateRevision == -1 )
            {
                return;
            }
            int updateID=-1;
            int updateRevision=-1;
            // Rows are removed from the front until a removed row matches either the installed
            // ItemID or the installed Revision, and that row is removed too. With installed 5/2
            // and rows 3/1, 4/1, 5/2, 6/1, the first three go and 6/1 remains.
            do
            {
                if (updatesTable.Rows.Count > 0)
                {
                    DataRow row = updatesTable.Rows[0];
                    updateID = Functions.GetNotNullInt(row[UpdateStruct.UPDATE_ID_COLUMN]);
                    updateRevision = Functions.GetNotNullInt(row[ UpdateStruct.REVISION_COLUMN]);
                    updatesTable.Rows.RemoveAt(0);
                }
            }
            while ( updateID != currentUpdateID && updateRevision != currentUpdateRevision );
        }

        private ArrayList ParseUpdates(DataTable updatesTable)
        {
            ArrayList res = new ArrayList();
            int verBefore, verAfter, updateID, updateRev;
            foreach(DataRow row in updatesTable.Rows)
            {
                verBefore = Functions.GetNotNullInt(row[ UpdateStruct.VERSION_BEFORE_COLUMN ]);
                verAfter = Functions.GetNotNullInt(row[ UpdateStruct.VERSION_COLUMN]);
                updateID = Functions.GetNotNullInt(row[ UpdateStruct.UPDATE_ID_COLUMN]);
                updateRev = Functions.GetNotNullInt(row[ UpdateStruct.REVISION_COLUMN]);
                // Same-version updates: VERSION_BEFORE equals VERSION, the item is the installed
                // one and its revision is higher; with installed 5/2, a row with ID 5, revision 3
                // and both versions 4 is picked.
                if ( verBefore == verAfter && currentUpdateID == updateID
                    && currentUpdateRevision < updateRev)
                {
                    res.Add( UpdateStruct.CreateFromRow(row) );
                }
            }
            return res;
        }

        /// <summary>
        /// Builds a chain of version-raising rows. It holds the row reaching the highest version
        /// above currVersion as a candidate; when a later version-raising row has an ItemID above
        /// currUpdateID while a candidate is held, the candidate is emitted, currVersion and
        /// currUpdateID advance to it, and that row is examined again. Any candidate left is added
        /// at the end.
        /// </summary>
        private ArrayList ParseUpgrades(DataTable updatesTable)
        {
            ArrayList res = new ArrayList();
            int verBefore, verAfter, updateID;
            int row_index=0;
            DataRow row=null;
            DataRow updRow=null;
            int currVersion = this.currentVersion;
            int currUpdateID = this.currentUpdateID;
            bool excluded = false;
            while ( row_index < updatesTable.Rows.Count)
            {
                row = updatesTable.Rows[row_index];
                verBefore = Functions.GetNotNullInt(row[UpdateStruct.VERSION_BEFORE_COLUMN]);
                verAfter = Functions.GetNotNullInt(row[UpdateStruct.VERSION_COLUMN]);
                updateID = Functions.GetNotNullInt(row[UpdateStruct.UPDATE_ID_COLUMN]);
                Functions.GetNotNullInt(row[UpdateStruct.REVISION_COLUMN]);
                // Rows that do not raise the version are skipped entirely.
                if ( verBefore < verAfter )
                {
                    // continue skips row_index++, so this row is checked again against the
                    // advanced values. Installed version 2, ID 10, rows A (ID 11, 2→3) and B (ID
                    // 12, 3→4): A becomes the candidate, B emits A and advances to 11/3, then B
                    // becomes the candidate and is added at the end, giving [A, B].
                    if ( updateID > currUpdateID && updRow != null) 
                    {
                        res.Add(UpdateStruct.CreateFromRow(updRow));
                        excluded = true;
                        currUpdateID = Functions.GetNotNullInt(updRow[UpdateStruct.UPDATE_ID_COLUMN]);
                        currVersion = Functions.GetNotNullInt(updRow[UpdateStruct.VERSION_COLUMN]);
                        updRow = null;
                        continue;
                    }
                    else if ( verAfter > currVersion)
                    {
                        // Among qualifying rows, the candidate is replaced only by a row reaching
                        // a strictly higher version.
                        if ( updRow == null 
                            || Functions.GetNotNullInt(row[UpdateStruct.VERSION_COLUMN]) > 
                            Functions.GetNotNullInt(updRow[UpdateStruct.VERSION_COLUMN]))
                        {
                            updRow=row;
                            excluded = false;
                        }
                    }
                }

                row_index ++;
            }
            // A candidate still held after the last row is added; updRow is cleared whenever one
            // is emitted, so no row is added twice.
            if ( !excluded && updRow != null)
            {
                res.Add( UpdateStruct.CreateFromRow(updRow));
            }
            return res;
        }

        /// <summary>
        /// Walks rows from last to first, and each row above the installed version with revision 1
        /// replaces the list's content. The result holds at most one row, the earliest such row in
        /// table order: installed version 2 with rows v3/r1 then v4/r1 yields v3.
        /// </summary>
        private ArrayList ParseInstalls(DataTable updatesTable)
        {
            ArrayList res = new ArrayList();
            int version, revision;
            version = -1;
            for(int i=updatesTable.Rows.Count-1; i>=0; i--)
            {
                DataRow row = updatesTable.Rows[i];
                version = Functions.GetNotNullInt(row[UpdateStruct.VERSION_COLUMN]);
                revision = Functions.GetNotNullInt(row[UpdateStruct.REVISION_COLUMN]);
                if ( currentVersion < version && revision == 1)
                {
                    res.Clear();
                    res.Add( UpdateStruct.CreateFromRow(row) );
                }
            }
            return res;
        }

        /// <summary>
        /// A null list yields null and an empty list an empty array; SelectUpdates treats both as
        /// nothing selected.
        /// </summary>
        private UpdateStruct[] ConvertUpdatesArray(ArrayList arr)
        {
            if ( arr == null)
            {
                return null;
            }
            UpdateStruct[] res = new UpdateStruct[ arr.Count ];
            for(int i=0; i<arr.Count; i++)
            {
                res[i] = (UpdateStruct)arr[i];
            }
            return res;
        }

        /// <summary>
        /// When any upgrade or install exists, the last upgrade's Version is compared with the last
        /// install's, and the upgrade chain wins only if it is strictly higher, so ties go to
        /// installs. Plain updates are chosen only when both of the other lists are empty.
        /// </summary>
        private UpdateStruct[] AutoSelectUpdates(ArrayList updatesArray, ArrayList upgradesArray, ArrayList installsArray)
        {
            if ( (installsArray != null && installsArray.Count > 0) 
                || (upgradesArray != null && upgradesArray.Count > 0) )
            {
                UpdateStruct upgrade=null, install=null;
                if ( upgradesArray != null && upgradesArray.Count > 0 )
                {
                    upgrade = (UpdateStruct)upgradesArray[ upgradesArray.Count-1];
                }
                else
                {
                    // An empty side is compared through the Version of a freshly constructed
                    // UpdateStruct.
                    upgrade = new UpdateStruct();
                }
                if ( installsArray != null && installsArray.Count > 0)
                {
                    install = (UpdateStruct)installsArray[installsArray.Count-1];
                }
                else
                {
                    install = new UpdateStruct();
                }
                if ( upgrade.Version > install.Version )
                {
                    return ConvertUpdatesArray(upgradesArray);
                }
                // If the installs list is empty here, it converts to an empty array, which
                // SelectUpdates reports as NO_UPDATES_SELECTED.
                return ConvertUpdatesArray(installsArray);
            }
            if ( updatesArray != null && updatesArray.Count > 0)
            {
                return ConvertUpdatesArray(updatesArray);
            }
            return null;
        }

        private UpdateStruct[] UserSelectUpdates(ArrayList updatesArray, ArrayList upgradesArray, ArrayList installsArray)
        {
            UpdateStruct[] res=null;
            // With no candidates at all, no dialog is shown.
            if ( ( updatesArray == null || updatesArray.Count == 0 )
                && (upgradesArray == null || upgradesArray.Count == 0) 
                && ( installsArray == null || installsArray.Count == 0) )
            {
                return null;
            }
            UpdatesUserSelectionForm form = new UpdatesUserSelectionForm(appName, appVersion);
            form.SetUpdates(updatesArray);
            form.SetUpgrades(upgradesArray);
            form.SetInstalls(installsArray );

            // ShowDialog blocks until the user closes the form, so SelectUpdates waits for the
            // user's choice.
            form.ShowDialog();

            if ( form.DialogResult == DialogResult.OK )
            {
                // Choosing never to be asked again after accepting stores Auto, so later checks
                // select without the dialog.
                if ( form.NeverAskAgain)
                {
                    SetNotificationtype(NotifyTypesEnum.Auto);
                }
                if ( form.Selection == UpdatesUserSelectionForm.SelectionEnum.Update )
                {
                    res = ConvertUpdatesArray(updatesArray);
                }
                else if (form.Selection == UpdatesUserSelectionForm.SelectionEnum.Upgrade )
                {
                    res = ConvertUpdatesArray(upgradesArray);
                }
                else if ( form.Selection == UpdatesUserSelectionForm.SelectionEnum.Install )
                {
                    res = ConvertUpdatesArray(installsArray);
                }
            }
            else if ( form.NeverAskAgain)
            {
                // Closing without OK but with never ask again stores Never, which makes later
                // SelectUpdates calls return UPDATES_TURNED_OFF.
                SetNotificationtype(NotifyTypesEnum.Never);
            }
            return res;
        }

        private static string NotificationTypeToString(NotifyTypesEnum notifyType)
        {
            string res="";
            switch(notifyType)
            {
                case NotifyTypesEnum.Auto:
                    res=KEY_VALUE_NOTIFY_TYPE_AUTO;
                    break;
                case NotifyTypesEnum.Notify:
                    res=KEY_VALUE_NOTIFY_TYPE_NOTIFY;
                    break;
                case NotifyTypesEnum.Never:
                    res=KEY_VALUE_NOTIFY_TYPE_NEVER;
                    break;
                // None, and any value outside the three named cases, is stored as "Auto".
                default:
                    res=KEY_VALUE_NOTIFY_TYPE_AUTO;
                    break;
            }
            return res;
        }

        private static NotifyTypesEnum NotificationStringToType(string notifyTypeStr)
        {
            // Null or unrecognised strings map to Auto; comparisons ignore case, so "notify" reads
            // as Notify.
            NotifyTypesEnum res = NotifyTypesEnum.Auto;
            if ( string.Compare(notifyTypeStr, KEY_VALUE_NOTIFY_TYPE_AUTO, true) == 0 )
            {
                res = NotifyTypesEnum.Auto;
            }
            else if ( string.Compare(notifyTypeStr, KEY_VALUE_NOTIFY_TYPE_NEVER, true) == 0)
            {
                res = NotifyTypesEnum.Never;
            }
            else if ( string.Compare(notifyTypeStr, KEY_VALUE_NOTIFY_TYPE_NOTIFY, true) == 0)
            {
                res = NotifyTypesEnum.Notify;
            }
            return res;
        }
    }//class Updater
}//namespace

#region Settings helpers class
namespace TeamServer_Client_Updates.Properties
{
    internal class Resources
    {
        private static System.Resources.ResourceManager _resMgr;
        private static System.Globalization.CultureInfo _resCulture;
        
        internal Resources() {}
        
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                // Built on the first read and cached in a static field; unlike Settings.Value, no
                // lock is taken.
                if ((_resMgr == null))
                {
                    System.Resources.ResourceManager temp = new System.Resources.ResourceManager("Resources", typeof(Resources).Assembly);
                    _resMgr = temp;
                }
                return _resMgr;
            }
        }
        
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public static System.Globalization.CultureInfo Culture
        {
            get
            {
                return _resCulture;
            }
            set
            {
                _resCulture = value;
            }
        }
    }

    /// <summary>
    /// Exposes a single Settings instance through Value.
    /// </summary>
    public class Settings: System.Configuration.ApplicationSettingsBase
    {
        private static Settings m_Value;
        public static Settings Value
        {
            get
            {
                // Double-checked locking: the unlocked test avoids taking the monitor once the
                // instance exists, and the second test inside the lock stops two threads that both
                // saw null from creating two instances.
                if (m_Value == null)
                {
                    System.Threading.Monitor.Enter(m_SyncObject);
                    try
                    {
                        if (m_Value == null)
                        {
                            m_Value = new Settings();
                        }
                    }
                    finally
                    {
                        System.Threading.Monitor.Exit(m_SyncObject);
                    }
                }
                
                return m_Value;
            }

        }

        /// <summary>
        /// Static field initializers run before any static member is first used, so the lock object
        /// exists by the time Value is read, even though it is declared after it.
        /// </summary>
        private static object m_SyncObject = new object();
    }
}
#endregion
