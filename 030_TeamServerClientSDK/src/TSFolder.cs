/*
 * Wraps one server-side folder record (genFolder) for SDK callers. The record is loaded by id,
 * from a DataSet or a DataRow, or created as a new named child. Child folders and child items are
 * fetched through the folder adapter on first access to Folders or Items, using the paging, sort
 * and where settings kept on the instance, and the adapter returns the total row count into the
 * same instance. Instances are built by reflection in CreateFolder/CreateFolders, using the SDK
 * type named in the folder class info or this type when none is set. In local-data mode the folder
 * subscribes to its child folder list's added, deleted and modified events, and must unsubscribe
 * before that list is replaced or disposed.
 */
using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using TeamServer.Utils;
using TeamServer.Configuration;
using TeamServer.Interfaces;
using TeamServer.Data;
using TeamServer.RemoteDataAdapters;
using TeamServer.Classes.Factory;
using System.Reflection;
using System.Threading;
using TeamServer.Logger;
using TeamServer.Client.DataSynchronization;

namespace TeamServer.Client.SDK
{
    public class TSFolder : TSGenericObject
    {
        #region Constants and Readonly variables
        
        /// <summary>
        /// Sentinel id: InitFromDB throws rather than reading a record with this id.
        /// </summary>
        public const int UNSPECIFIED = -1;

        #endregion

        #region Variables
        
        const string ROOT_NAME = "Root folder";
        /// <summary>
        /// Paging and ordering settings read by FillChildrenContainers and GetItemsFromAdapter on
        /// their next run; changing them does not reload anything until ReloadFolders, ReloadItems
        /// or Refresh is called.
        /// </summary>
        int startRecord;
        int maxRecords;
        bool retrieveTotalRowCount;
        /// <summary>
        /// Written as an out argument by whichever of the folder or item loads ran last, so it
        /// describes only that most recent query.
        /// </summary>
        int totalRowCount;
        string sort;
        string where;

        private TeamServer.Data.DBConnection conn;

        TeamServer.Interfaces.IFolderAdapter folderAdapter;
		
        /// <summary>
        /// Underlying record; most property getters throw "Item is not initialized." while it is
        /// null.
        /// </summary>
        protected internal TeamServer.Classes.TSFolder genFolder;

        /// <summary>
        /// Set when the folder is built from a DataRow; CustomFields and RefreshGenFolder reread
        /// the full record through the adapter and then clear it.
        /// </summary>
        protected bool needLoad;

        /// <summary>
        /// Cached after the first successful path lookup; a failed lookup leaves it null so the
        /// next read retries.
        /// </summary>
        string folderPath;

        TSFilter itemFilter;
        /// <summary>
        /// The field selection last applied, copied onto each child folder created in
        /// FillChildrenContainers and onto copies made by the copy constructor.
        /// </summary>
        internal string[] itemFieldsArray;
        TSItemFieldsList itemFields;
        TSCustomFields customFields;

        /// <summary>
        /// Aliases are resolved once per type from ClassFactory, and each column name is alias plus
        /// suffix; with an item alias X, ITEM_ID_COL is "X_ItemID". DATE_CREATED_COL uses the
        /// folder alias instead.
        /// </summary>
        static readonly string ITEM_ALIAS = ClassFactory.ItemClassInfo.TableAlias;
        static readonly string FOLDER_ALIAS = ClassFactory.GetClassInfo(Class.Folder).TableAlias;

        internal static readonly string ITEM_ID_COL = ITEM_ALIAS + "_ItemID";
        internal static readonly string PARENT_ID_COL = ITEM_ALIAS + "_ParentID";
        internal static readonly string CLASS_ID_COL = ITEM_ALIAS + "_ClassID";
        internal static readonly string NAME_COL = ITEM_ALIAS + "_Name";
        internal static readonly string DATE_CREATED_COL = FOLDER_ALIAS + "_DateCreated";
        internal static readonly string DATE_MODIFIED_COL = ITEM_ALIAS + "_DateModified";
        internal static readonly string REVISION_COL = ITEM_ALIAS + "_Revision";
        internal static readonly string OWNER_COL = ITEM_ALIAS + "_OwnerID";

        TSFolder parent;

        /// <summary>
        /// Shared by all instances and filled lazily by CreateFolder/CreateFolders on first use.
        /// </summary>
        static ClassInfo folderClassInfo;

        TSFoldersList _folders;
        TSItemsList items;
        bool isRoot;

        /// <summary>
        /// Handlers are kept so the same delegates can later be removed; a non-null
        /// hFolders_OnAdded also serves as the "already registered" flag.
        /// </summary>
        private SynchFolderEvent hFolders_OnAdded;
        private SynchFolderEvent hFolders_OnDeleted;
        private SynchFoldersEvent hFolders_OnModified;

        /// <summary>
        /// Attachment counts per child item id, fetched in one call on first AttachmentCount and
        /// reset to null on every item reload.
        /// </summary>
        Hashtable attachmentsCounts;

        #endregion

        #region Properties

        public int StartRowIndex
        {
            get { return startRecord; }
            set { startRecord = value; }
        }

        public int MaximumRows
        {
            get { return maxRecords; }
            set { maxRecords = value; }
        }

        public bool RetrieveTotalRowCount
        {
            get { return retrieveTotalRowCount; }
            set { retrieveTotalRowCount = value; }
        }

        public int TotalRowCount
        {
            get { return totalRowCount; }
        }

        public string Sort
        {
            get { return sort; }
            set { sort = value; }
        }

        /// <summary>
        /// Passed only to the child item query, never to the child folder query.
        /// </summary>
        public string Where
        {
            get { return where; }
            set { where = value; }
        }

        /// <summary>
        /// The getter opens a connection lazily. The setter also pushes the connection onto
        /// genFolder's data adapter cast to ItemAdapter, so genFolder must exist and its adapter
        /// must be of that type or the setter throws.
        /// </summary>
        public TeamServer.Data.DBConnection Connection
        {
            get
            {
                if (conn == null)
                {
                    conn = TeamServer.Data.DBConnection.GetConnection();
                }
                return conn;
            }
            set
            {
                conn = value;
                ((TeamServer.DataAdapters.ItemAdapter)genFolder.DataAdapter).Connection = conn;
            }
        }

        /// <summary>
        /// Created lazily through ClassFactory; the "as" cast yields null when the configured
        /// adapter does not implement IFolderAdapter, which is what the callers' null checks catch.
        /// </summary>
        public TeamServer.Interfaces.IFolderAdapter FolderAdapter
        {
            get
            {
                if (folderAdapter == null)
                {
                    folderAdapter = ClassFactory.GetDataAdapter(Class.Folder) as IFolderAdapter;
                }
                return folderAdapter;
            }
            set { folderAdapter = value; }
        }

        protected override TeamServer.Classes.TSItem GenericObject
        {
            get { return genFolder; }
        }

        protected bool NeedLoad
        {
            get { return needLoad; }
            set { needLoad = value; }
        }

        public int ID
        {
            get
            {
                if (genFolder == null)
                {
                    throw new Exception("Item is not initialized.");
                }
                return genFolder.ItemID;
            }
        }

        /// <summary>
        /// The setter rejects null or empty names, then saves at once with the record locked; the
        /// finally block releases the lock even when Save throws.
        /// </summary>
        public string Name
        {
            get
            {
                if (genFolder == null)
                {
                    throw new Exception("Item is not initialized.");
                }
                return genFolder.ItemName;
            }
            set
            {
                if (value == null || value.Length == 0)
                {
                    throw new Exception("Name cannot be null or of length 0");
                }
                genFolder.ItemName = value;
                genFolder.Lock(true);
                try
                {
                    genFolder.Save();
                }
                finally
                {
                    genFolder.Lock(false);
                }
            }
        }

        public DateTime DateCreated
        {
            get
            {
                if (genFolder == null)
                {
                    throw new Exception("Item is not initialized.");
                }
                return genFolder.DateCreated;
            }
        }

        public DateTime DateModified
        {
            get
            {
                if (genFolder == null)
                {
                    throw new Exception("Item is not initialized.");
                }
                return genFolder.DateModified;
            }
        }

        public int Owner
        {
            get
            {
                if (genFolder == null)
                {
                    throw new Exception("Item is not initialized.");
                }
                return genFolder.OwnerID;
            }
        }

        /// <summary>
        /// Takes the first element of the adapter's path-and-type result. Any exception, including
        /// one from ID when genFolder is null, falls back to Name without caching.
        /// </summary>
        public string FolderPath
        {
            get
            {
                try
                {
                    if (folderPath == null)
                    {
                        object[] pathandtype = FolderAdapter.GetFolderAccountPathAndType(ID);
                        folderPath = Convert.ToString(pathandtype[0]);
                    }
                    return folderPath;
                }
                catch
                {
                    return this.Name;
                }

            }
        }

        public int ParentID
        {
            get
            {
                if (genFolder == null)
                {
                    throw new Exception("Item is not initialized.");
                }
                return genFolder.ParentID;
            }
        }

        public bool IsParentLoaded
        {
            get
            {
                return parent != null;
            }
        }

        public bool IsFoldersListLoaded
        {
            get
            {
                return _folders != null;
            }
        }

        public bool IsItemsListLoaded
        {
            get
            {
                return items != null;
            }
        }

        /// <summary>
        /// Cached in the record's "AccessMask" property. On a miss, the current user's effective
        /// permissions are fetched and stored through the internal setter, so later reads skip the
        /// adapter.
        /// </summary>
        public TSPermissions AccessPermissions
        {
            get
            {
                if (genFolder == null)
                {
                    throw new Exception("Item is not initialized.");
                }
                object ret = genFolder.GetProperty("AccessMask");
                if (ret == null)
                {
                    ret = FolderAdapter.GetEffectivePermissions(TSSession.CurrentSession.CurrentUserID, ID);
                    AccessPermissions = (TSPermissions)ret;
                }
                return (TSPermissions)Convert.ToInt32(ret);
            }
            internal set
            {
                genFolder.SetProperty("AccessMask", Convert.ToInt32(value));
            }
        }

        /// <summary>
        /// Allow and deny masks read as 0 when never set; CreateFolders sets them from the query
        /// row.
        /// </summary>
        public TSPermissions AllowPermissions
        {
            get
            {
                if (genFolder == null)
                {
                    throw new Exception("Item is not initialized.");
                }
                object ret = genFolder.GetProperty("AllowPermission");
                if (ret == null)
                {
                    return (TSPermissions)0;
                }
                return (TSPermissions)Convert.ToInt32(ret);

            }
            internal set
            {
                genFolder.SetProperty("AllowPermission", Convert.ToInt32(value));
            }
        }

        public TSPermissions DenyPermissions
        {
            get
            {
                if (genFolder == null)
                {
                    throw new Exception("Item is not initialized.");
                }
                object ret = genFolder.GetProperty("DenyPermission");
                if (ret == null)
                {
                    return (TSPermissions)0;
                }
                return (TSPermissions)Convert.ToInt32(ret);

            }
            internal set
            {
                genFolder.SetProperty("DenyPermission", Convert.ToInt32(value));
            }
        }

        /// <summary>
        /// Never returns null: the getter creates an empty filter on demand, and assigning null
        /// installs a new empty one. The filter is applied on the next item load.
        /// </summary>
        public TSFilter ItemFilter
        {
            get
            {
                if (itemFilter == null)
                {
                    itemFilter = new TSFilter();
                }
                return itemFilter;
            }
            set
            {
                if (value != null)
                {
                    itemFilter = value;
                }
                else
                {
                    itemFilter = new TSFilter();
                }
            }
        }

        /// <summary>
        /// Filled by SetItemFields; the list's text form becomes the extra column list in
        /// GetItemsFromAdapter.
        /// </summary>
        public TSItemFieldsList ItemFields
        {
            get { return itemFields; }        
        }

        /// <summary>
        /// When the folder came from a partial DataRow, the full record is reread before custom
        /// fields are built over it, so the fields see every column.
        /// </summary>
        public TSCustomFields CustomFields
        {
            get
            {
                if (NeedLoad)
                {
                    genFolder.DataAdapter = FolderAdapter;
                    genFolder.Refresh();
                    NeedLoad = false;
                }
                if (customFields == null)                
                {
                    InitFields();
                }
                if (customFields == null)
                {
                    throw new Exception("Custom fields could not be initialized.");
                }
                return customFields;
            }
        }

        /// <summary>
        /// Returns null for a root folder or when ParentID is 0 or less. Otherwise it reads the
        /// parent once by id, and the parent is marked root when its own ParentID is 0 or less.
        /// </summary>
        public TSFolder Parent
        {
            get
            {
                if (isRoot)
                {
                    return null;
                }
                if (parent == null)
                {
                    if (genFolder.ParentID > 0)
                    {                        
                        parent = CreateFolder(new object[] {genFolder.ParentID});
                        parent.isRoot = parent.ParentID <= 0;
                    }                    
                }
                return parent;
            }
        }

        /// <summary>
        /// The constructor is chosen by the argument types, public or not: {int} reaches
        /// TSFolder(int id), and {row, folder} reaches the DataRow constructor. The int constructor
        /// always marks the result root, so callers recompute isRoot from ParentID afterwards.
        /// </summary>
        protected internal static TSFolder CreateFolder(params object[] args)
        {
            if (folderClassInfo == null) folderClassInfo = ClassFactory.FolderClassInfo;
            TypeAndAssembly ti = folderClassInfo.SDKTypeAndAssembly;
            Assembly a = null;
            if (ti == null)
            {
                ti = new TypeAndAssembly(typeof(TSFolder).FullName + "," + Assembly.GetExecutingAssembly().FullName);
                a = Assembly.GetExecutingAssembly();
            }
            else
            {
                a = Assembly.Load(ti.AssemblyName);
            }      
            Type t = a.GetType(ti.TypeName);
            return (TSFolder)Activator.CreateInstance(t, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, args, null);
        }

        /// <summary>
        /// Returns null unless args[0] is a DataTable. It builds one parentless folder per row and
        /// copies the three permission masks, so every row needs AccessMask, AllowPermission and
        /// DenyPermission columns; a DBNull there makes Convert.ToInt32 throw.
        /// </summary>
        protected internal static TSFolder[] CreateFolders(object[] args)
        {
            if (args == null || args.Length == 0)
            {
                return null;
            }
            if (!(args[0] is DataTable))
            {
                return null;
            }
            DataTable table = (DataTable)args[0];

            if (folderClassInfo == null) folderClassInfo = ClassFactory.FolderClassInfo;
            TypeAndAssembly ti = folderClassInfo.SDKTypeAndAssembly;
            Assembly a = null;
            if (ti == null)
            {
                ti = new TypeAndAssembly(typeof(TSFolder).FullName + "," + Assembly.GetExecutingAssembly().FullName);
                a = Assembly.GetExecutingAssembly();
            }
            else
            {
                a = Assembly.Load(ti.AssemblyName);
            }
            Type t = a.GetType(ti.TypeName);

            TSFolder[] folders = new TSFolder[table.Rows.Count];
            int i = 0;
            foreach (DataRow row in table.Rows)            
            {
                folders[i] = (TSFolder)Activator.CreateInstance(t,
                    BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
                    null,
                    new object[] { row, null },
                    null);
                folders[i].AccessPermissions = (TSPermissions)Convert.ToInt32(row["AccessMask"]);
                folders[i].AllowPermissions = (TSPermissions)Convert.ToInt32(row["AllowPermission"]);
                folders[i].DenyPermissions = (TSPermissions)Convert.ToInt32(row["DenyPermission"]);
                i++;
            }
            return folders;
        }

        /// <summary>
        /// The setter unsubscribes from the current list before replacing it, so assigning a new
        /// list or null never leaves this folder's handlers attached to the old list.
        /// </summary>
        private TSFoldersList folders
        {
            get
            {
                return _folders;
            }
            set
            {
                UnRegisterForFolderSynchEvents();
                _folders = value;
            }
        }
        
        /// <summary>
        /// Loads on first access, and reloads when the first child's name is empty, as when
        /// children were created without their name column.
        /// </summary>
        public TSFoldersList Folders
        {
            get
            {
                if (this.folders == null)
                {
                    FillChildrenContainers();
                }
                if (folders.Count > 0 && folders[0].Name.Length == 0)
                {
                    FillChildrenContainers();
                }
                return folders;
            }
        }

        /// <summary>
        /// Loaded on first access; after a failed load the field is null again, so the next access
        /// retries.
        /// </summary>
        public TSItemsList Items
        {
            get
            {
                if (items == null)
                {
                    FillChildrenItems();
                }
                return items;
            }
        }

        public bool IsRoot
        {
            get { return isRoot; }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// When the item is not a server folder, genFolder stays null and the guarded getters
        /// throw.
        /// </summary>
        protected internal TSFolder(TeamServer.Classes.TSItem tsFolder)
        {
            if (TSSettingsEx.LogEnabled) TSLogger.LogDebug("TSFolder.Constructor", "Classes.TSFolder: (" + (tsFolder != null ? tsFolder.ItemID.ToString() : "<null>") + ")");
            BaseInit();
            if (tsFolder is TeamServer.Classes.TSFolder)
            {
                genFolder = (TeamServer.Classes.TSFolder)tsFolder;
            }
        }

        protected internal TSFolder(TeamServer.Classes.TSItem tsFolder, TSFolder parent)
            : this(tsFolder)
        {
            this.parent = parent;
        }

        /// <summary>
        /// The tsItems lookup feeds only the log message, and its failure is ignored.
        /// </summary>
        protected internal TSFolder(DataSet ds)
        {
            if (TSSettingsEx.LogEnabled)
            {
                string id = "0";
                try { id = Convert.ToString(ds.Tables["tsItems"].Rows[0]["ItemID"]); }
                catch { }
                TSLogger.LogDebug("TSFolder.Constructor", "DataSet: (" + id + ")");
            }
            BaseInit();
            genFolder = (TeamServer.Classes.TSFolder)ClassFactory.CreateClass(TeamServer.Configuration.Class.Folder);
            genFolder.DataSet = ds;
        }

        /// <summary>
        /// Chains with a null parent and then marks the folder root.
        /// </summary>
        protected internal TSFolder(int id)
            : this(id, (TSFolder)null)
        {
            isRoot = true; //for the default constructor
        }

        /// <summary>
        /// Keeps the supplied connection for the Connection property and marks the folder root.
        /// </summary>
        protected internal TSFolder(int id, DBConnection conn)
        {
            isRoot = true;
            this.conn = conn;
            BaseInit();
            InitFromDB(id);
            parent = null;
        }

        protected internal TSFolder(int id, TSFolder parent)
        {
            if (TSSettingsEx.LogEnabled) TSLogger.LogDebug("TSFolder.Constructor", "int: (" + id + "), SDK.TSFolder: (" + (parent != null ? parent.ID.ToString() : "<null>")  + ")");
            BaseInit();
            InitFromDB(id);
            this.parent = parent;
        }

        /// <summary>
        /// The id used in the log comes from "A_ItemID" or, failing that, "ItemID". The row may
        /// hold only the columns its query asked for, such as the six FillChildrenContainers
        /// requests, so NeedLoad makes CustomFields reread the whole record.
        /// </summary>
        protected TSFolder(DataRow row, TSFolder parent)
        {
            if (TSSettingsEx.LogEnabled) {
                string id = "";
                try { id = Convert.ToString(row["A_ItemID"]); }
                catch { }
                if (String.IsNullOrEmpty(id))
                {
                    try { id = Convert.ToString(row["ItemID"]); }
                    catch { }
                }
                TSLogger.LogDebug("TSFolder.Constructor", "Datarow: (" + id + "), SDK.TSFolder: (" + (parent != null ? parent.ID.ToString() : "<null>")  + ")");
            }
            BaseInit();
            SetDataFromRow(row);
            NeedLoad = true;
            this.parent = parent;
        }

        /// <summary>
        /// Creates an unsaved record under the given parent, which must not be null because its ID
        /// is read; Save persists it.
        /// </summary>
        protected internal TSFolder(string name, TSFolder parent)
        {
            if (TSSettingsEx.LogEnabled) TSLogger.LogDebug("TSFolder.Constructor", "string: (" + name + "), SDK.TSFolder: (" + (parent != null ? parent.ID.ToString() : "<null>") + ")");
            BaseInit();
            genFolder = new TeamServer.Classes.TSFolder();
            if (genFolder == null)
            {
                throw new Exception("Unable to create folder.");
            }
            genFolder.New();
            genFolder.ItemName = name;
            genFolder.ParentID = parent.ID;
            this.parent = parent;
        }

        /// <summary>
        /// The record's DataSet is copied, so edits to the copy leave the source's data apart.
        /// BaseInit is not called, so the field list stays null unless the source had a field
        /// selection; the ItemFilter getter recreates the filter on demand.
        /// </summary>
        protected TSFolder(TSFolder folder)
        {
            if (TSSettingsEx.LogEnabled) TSLogger.LogDebug("TSFolder.Constructor", "SDK.TSFolder: (" + (parent != null ? parent.ID.ToString() : "<null>") + ")");
            genFolder = (TeamServer.Classes.TSFolder)ClassFactory.CreateClass(TeamServer.Configuration.Class.Folder);
            genFolder.DataSet = folder.genFolder.DataSet.Copy();

            itemFilter = null;
            itemFields = null;
            items = null;
            folders = null;

            RegisterForFolderSynchEvents();

            if (folder.itemFieldsArray != null) {
                SetItemFields(folder.itemFieldsArray);
            }
           
            
        }

        private void BaseInit()
        {
            itemFields = new TSItemFieldsList();
            itemFilter = new TSFilter();
        }

        #endregion

        #region Event processing

        /// <summary>
        /// Subscribes only in local-data mode, for a folder with a nonzero ID and a loaded child
        /// list, and only when no handlers are registered yet; the last check prevents double
        /// subscription across repeated loads.
        /// </summary>
        protected void RegisterForFolderSynchEvents()
        {
            if (ClassFactory.UseLocalData && this.ID != 0 && folders != null && hFolders_OnAdded == null)
            {
                hFolders_OnAdded = new SynchFolderEvent(Folders_OnAdded);
                hFolders_OnDeleted = new SynchFolderEvent(Folders_OnDeleted);
                hFolders_OnModified = new SynchFoldersEvent(Folders_OnModified);
                folders.OnAdded += hFolders_OnAdded;
                folders.OnDeleted += hFolders_OnDeleted;
                folders.OnModified += hFolders_OnModified;
            }
        }

        /// <summary>
        /// Clears the handler fields so a later RegisterForFolderSynchEvents can subscribe again.
        /// </summary>
        protected void UnRegisterForFolderSynchEvents()
        {
            if (folders != null && hFolders_OnAdded != null)
            {
                folders.OnAdded -= hFolders_OnAdded;
                folders.OnDeleted -= hFolders_OnDeleted;
                folders.OnModified -= hFolders_OnModified;
                hFolders_OnAdded = null;
                hFolders_OnDeleted = null;
                hFolders_OnModified = null;
            }
        }

        /// <summary>
        /// Finds the child by the old folder's ID and replaces its data with a copy of the new
        /// folder's DataSet. The child is locked during the swap, and IDs not in the list are
        /// ignored. Reading Folders may load the list first.
        /// </summary>
        protected virtual void Folders_OnModified(TSFolder folderOld, TSFolder folderNew)
        {
            int index = Folders.IndexOf(folderOld.ID);
            if (index < 0) return;

            lock(Folders[index])
            {
                Folders[index].genFolder.DataSet = folderNew.genFolder.DataSet.Copy();
            }
        }

        /// <summary>
        /// Removal is by name, so it matches the child whose name equals the deleted folder's
        /// current name.
        /// </summary>
        protected virtual void Folders_OnDeleted(TSFolder folder)
        {
            Folders.Remove(folder.Name);
        }

        /// <summary>
        /// Additions need no action here; subclasses may override.
        /// </summary>
        protected virtual void Folders_OnAdded(TSFolder folder)
        {
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Builds a fresh record and imports the row into it, with no adapter read.
        /// </summary>
        void SetDataFromRow(DataRow row)
        {
            genFolder = new TeamServer.Classes.TSFolder();
            genFolder.ImportRow(row);
        }

        /// <summary>
        /// Attaches the folder adapter before reading so the read goes through it.
        /// </summary>
        private void InitFromDB(int id)
        {
            if (id == UNSPECIFIED)
            {
                throw new Exception("Cannot get Class from server with unspecified ID.");
            }
            genFolder = (TeamServer.Classes.TSFolder)ClassFactory.CreateClass(TeamServer.Configuration.Class.Folder);
            genFolder.DataAdapter = FolderAdapter;
            genFolder.Read(id);
        }

        private void InitFields()
        {
            customFields = new TSCustomFields(genFolder);
        }
        
        /// <summary>
        /// Reuses the child list when present, releasing its events and clearing it; otherwise it
        /// creates one. It queries one page of children with six columns and turns each row into a
        /// child folder parented to this one, with the current field selection. It then subscribes
        /// for sync events, and the query table is disposed in finally whether or not loading
        /// succeeded.
        /// </summary>
        private void FillChildrenContainers()
        {
            DataTable childTable = null;
            DataRow dr = null;

            try
            {
                if (folders == null)
                {
                    folders = new TSFoldersList(this);
                }
                else
                {
                    folders.ReleaseEvents();
                    folders.Clear();
                }

                childTable = FolderAdapter.GetChildContainers(genFolder.ItemID, ITEM_ID_COL + "," + PARENT_ID_COL + "," + NAME_COL + "," + DATE_CREATED_COL + "," + DATE_MODIFIED_COL + "," + OWNER_COL, startRecord,maxRecords,retrieveTotalRowCount, out totalRowCount, sort);
                if (childTable == null)
                {
                    throw new Exception("Folders could not be loaded.");
                }

                TSFolder tf;

                for (int i = 0; i < childTable.Rows.Count; i++)
                {
                    dr = childTable.Rows[i];

                    tf = CreateFolder(new object[] { dr, this });
                    if (itemFieldsArray != null)
                    {
                        tf.SetItemFields(itemFieldsArray);
                    }
                    folders.AddToList(tf);
                }

                RegisterForFolderSynchEvents();
            }
            catch
            {
                throw;
            }
            finally
            {
                if (childTable != null)
                {
                    childTable.Clear();
                    childTable.Dispose();
                    childTable = null;
                }
            }
        }

        /// <summary>
        /// Any load failure leaves items null, so the next Items access retries, and rethrows
        /// wrapped with the original as inner exception.
        /// </summary>
        private void FillChildrenItems()
        {
            attachmentsCounts = null; //new attachments' counts will be retrieved in next call to AttachmentCount
            if (items == null)
            {
                items = new TSItemsList(this);
            }
            else
            {
                items.Clear();
            }
            try
            {
                GetItemsFromAdapter(ref items, itemFields, itemFilter);
            }
            catch (Exception e)
            {
                items = null;
                throw new Exception("Unable to retrieve data.", e);
            }
        }

        /// <summary>
        /// Requests five fixed columns plus any selected fields; with a field list of "X_Status"
        /// the column list ends ",X_Status". An empty filter is passed as null. Each row becomes an
        /// item header appended to the list the caller passed in.
        /// </summary>
        private void GetItemsFromAdapter(ref TSItemsList items, TSItemFieldsList itemFields, TSFilter itemFilter)
        {            
            string fields = itemFields.ToString();
            DataTable itemTable = null;
            DataRow dr = null;

            SQLFilterStruct[] filterArray = itemFilter.GenerateFilterArray();

            if (FolderAdapter == null)
            {
                throw new Exception("Folder adapter is not initialized.");
            }

            itemTable = FolderAdapter.GetChildItems(genFolder.ItemID,
                                                     ITEM_ID_COL + "," + PARENT_ID_COL + "," + CLASS_ID_COL + "," + NAME_COL  + ", " + DATE_MODIFIED_COL + (fields.Length > 0 ? "," + fields.ToString() : ""),
                                                     filterArray.Length > 0 ? filterArray : null, startRecord, maxRecords, retrieveTotalRowCount, out totalRowCount, sort, where);
            for (int i = 0; i < itemTable.Rows.Count; i++)
            {
                dr = itemTable.Rows[i];                
                TSItemHeader t = new TSItemHeader(this, dr, itemFields);                
                items.Add(t);
            }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Keeps the current name for the copy.
        /// </summary>
        public TSFolder Copy(int targetID)
        {
            return Copy(targetID, genFolder.ItemName);
        }

        /// <summary>
        /// The server performs the copy and returns the new id. The new folder is then read by that
        /// id and marked root from its own ParentID.
        /// </summary>
        public TSFolder Copy(int targetID, string name)
        {
            if (FolderAdapter == null)
            {
                throw new Exception("Folder adapter is not initialized.");
            }

            int newID = FolderAdapter.Copy(genFolder.ItemID, targetID, name);
            TSFolder t = CreateFolder(new object[] { newID });
            t.isRoot = t.ParentID <= 0;
            return t;
        }

        /// <summary>
        /// After the server move, the cached parent is replaced by a fresh read of the target
        /// folder.
        /// </summary>
        public void Move(int targetID)
        {
            if (FolderAdapter == null)
            {
                throw new Exception("Folder adapter is not initialized.");
            }
            FolderAdapter.Move(genFolder.ItemID, targetID);
            parent = CreateFolder(new object[] { targetID });
            parent.isRoot = parent.ParentID <= 0;
        }

        /// <summary>
        /// Deletes on the server by id, then drops the sync subscriptions.
        /// </summary>
        public override void Delete()
        {
            TeamServer.Classes.TSItem.DeleteItem(genFolder.ItemID);
            UnRegisterForFolderSynchEvents();
        }

        /// <summary>
        /// Saves through the folder adapter, then tries to subscribe, which succeeds only if the
        /// child list is loaded and the ID is nonzero.
        /// </summary>
        protected internal virtual void Save()
        {
            genFolder.DataAdapter = FolderAdapter;
            genFolder.Save();
            RegisterForFolderSynchEvents();
        }

        public void ReloadFolders()
        {
            FillChildrenContainers();
        }

        public void ReloadItems()
        {
            FillChildrenItems();
        }

        /// <summary>
        /// Reloads child folders, then child items, then lets the base class refresh.
        /// </summary>
        public override void Refresh()
        {
            ReloadFolders();
            ReloadItems();
            base.Refresh();
        }

        /// <summary>
        /// Rereads the whole record through the adapter and clears NeedLoad; does nothing while
        /// genFolder is null.
        /// </summary>
        protected virtual void RefreshGenFolder()
        {
            if (genFolder != null)
            {
                genFolder.DataAdapter = FolderAdapter;
                genFolder.Refresh();
                NeedLoad = false;
            }
        }

        /// <summary>
        /// Returns 0 for any id absent from the cached counts, including items from another folder.
        /// </summary>
        public int AttachmentCount(int itemID)
        {
            if (attachmentsCounts == null)
            {
                attachmentsCounts = FolderAdapter.GetChildrenAttachmentCount(genFolder.ItemID);
            }
            
            if (!attachmentsCounts.ContainsKey(itemID))
            {
                return 0;
            }

            return Convert.ToInt32(attachmentsCounts[itemID]);            
        }

        /// <summary>
        /// Requires an adapter, a session and a logged-in user; each missing one raises its own
        /// exception before the server check runs.
        /// </summary>
        public bool HasPermissions(TSPermissions permissions)
        {
            if (FolderAdapter == null)
            {
                throw new Exception("Folder adapter is not initialized.");
            }
            if (TSSession.CurrentSession == null)
            {
                throw new Exception("Session is not initialized.");
            }
            if (TSSession.CurrentSession.CurrentUserID == 0)
            {
                throw new Exception("Current user is not initialized.");
            }
            return FolderAdapter.HasPermissions(TSSession.CurrentSession.CurrentUserID, genFolder.ItemID, permissions);
        }

        #region Set Item Fields

        /// <summary>
        /// Prefixes names that lack an underscore with the class's table alias: with alias T,
        /// "Status" becomes "T_Status", while "T_Status" stays as is. The new selection is used on
        /// the next item load.
        /// </summary>
        public void SetItemFields(int classID, string[] fields)
        {
            if (fields == null)
            {
                throw new ArgumentException("Incorrect parameter: Field cannot be null!");
            }

            if (this.itemFields == null)
            {
                itemFields = new TSItemFieldsList();
            }
            else itemFields.Clear();

            itemFieldsArray = new string[fields.Length];
            for (int i = 0; i < fields.Length; i++)
            {
                string field = AddTableAlias(classID, fields[i]);
                itemFields.Add(new TSItemField(field));
                itemFieldsArray[i] = field;
            }
        }

        /// <summary>
        /// Stores the caller's array itself as itemFieldsArray, not a copy.
        /// </summary>
        public void SetItemFields(string[] fields)
        {
            if (fields == null)
            {
                throw new ArgumentException("Incorrect parameter: Field cannot be null!");
            }
            if (this.itemFields == null)
            {
                itemFields = new TSItemFieldsList();
            }
            else itemFields.Clear();

            for (int i = 0; i < fields.Length; i++)
            {
                itemFields.Add(new TSItemField(fields[i]));
            }
            itemFieldsArray = fields;
        }

        /// <summary>
        /// Splits on commas without trimming, so "a, b" yields "a" and " b".
        /// </summary>
        public void SetItemFields(string fields)
        {
            string[] fieldsArray = fields.Split(',');
            SetItemFields(fieldsArray);
        }
        #endregion

        /// <summary>
        /// Reads ID and Name, so it throws while genFolder is null.
        /// </summary>
        public override string ToString()
        {
            return "[(" + this.ID + ") " + this.Name + "]";
        }

        /// <summary>
        /// Any underscore anywhere in the name counts as an existing alias.
        /// </summary>
        private string AddTableAlias(int classID, string src)
        {
            ClassInfo ci = ClassFactory.GetClassInfo(classID);
            string tblAlias = ci.TableAlias;

            string srcWithAlias = (string)src.Clone();
            if (!srcWithAlias.Contains("_")) //no alias
            {
                srcWithAlias = tblAlias = tblAlias + "_" + srcWithAlias;
            }

            return srcWithAlias;
        }

        /// <summary>
        /// Runs a fresh query with the given filter and the current fields and paging, and keeps
        /// only the results whose ID is also in the loaded Items list, giving the intersection.
        /// Items must already be loaded, and totalRowCount is overwritten by this query.
        /// </summary>
        public TSItemsList Restrict(TSFilter itemFilter)
        {
            TSItemsList full = new TSItemsList(this);
            GetItemsFromAdapter(ref full, itemFields, itemFilter);

            TSItemsList ret = new TSItemsList(this);
            foreach (TSItemHeader item in full)
            {
                if (this.items.IndexOf(item.ID) != -1)
                {
                    ret.Add(item);
                }
            }
            return ret;
        }
        
        /// <summary>
        /// Goes through CreateFolder so the configured SDK type's copy constructor is used.
        /// </summary>
        internal TSFolder internalCopy()
        {
            return CreateFolder(new object[]{this});
        }

        /// <summary>
        /// Parent must resolve to a folder; reading its Folders may load that list.
        /// </summary>
        protected void AddToParent()
        {
            genFolder.ParentID = Parent.ID;
            this.Parent.Folders.Add(this);
        }

        /// <summary>
        /// Returns without action when the parent or its child list was never loaded, so removal
        /// never triggers a load.
        /// </summary>
        public void RemoveFromParent()
        {
            if (!IsParentLoaded)
            {
                return;
            }
            if (Parent.folders == null)
            {
                return;
            }
            Parent.Folders.Remove(this);
        }

        /// <summary>
        /// Swaps in the new record and drops both child lists so the next access reloads them for
        /// it; the folders setter also unsubscribes the old list.
        /// </summary>
        internal void Update(TeamServer.Classes.TSItem item)
        {
            if (item is TeamServer.Classes.TSFolder)
            {
                genFolder = (TeamServer.Classes.TSFolder)item;
                items = null;
                folders = null;
            }
            else
            {
                throw new Exception("Wrong type of initialization parameters.");
            }
        }

        public static List<TSFolder> ListFromDataSet(DataSet folders)
        {
            return null;
        }

        public override void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Stops if the folder is already dropped. It drops every loaded item header, releases list
        /// events and recursively disposes child folders, then clears the fields. Only a full
        /// dispose calls base.Dispose and releases genFolder; a partial one keeps the record, so ID
        /// and Name still work.
        /// </summary>
        public virtual void Dispose(bool full)
        {
            if (IsDropped) return;

            if (items != null)
            {
                items.ReleaseEvents();
                foreach (TSItemHeader item in items)
                {
                    item.DropItem();
                }
            }

            if (folders != null)
            {
                folders.ReleaseEvents();
                UnRegisterForFolderSynchEvents();
                foreach (TSFolder f in folders)
                {
                    f.Dispose(true);
                }
            }

            if (customFields != null)
            {
                customFields = null;
            }
            if (itemFields != null)
            {
                itemFields.Clear();
                itemFields = null;
            }
            if (itemFieldsArray != null)
            {
                itemFieldsArray = null;
            }
            if (itemFilter != null)
            {
                itemFilter.Clear();
                itemFilter = null;
            }

            items = null;
            folders = null;
            parent = null;

            if (full)
            {
                base.Dispose();
                genFolder = null;
            }
        }
        
        /// <summary>
        /// Walks up to the top ancestor first, so ancestors are disposed before this folder. The
        /// IsDropped check avoids disposing this folder again when it is already dropped.
        /// </summary>
        public virtual void DisposeWithParents()
        {
            if (parent != null)
            {
                parent.DisposeWithParents();
            }
            if (!IsDropped) Dispose(true);
        }

        #endregion

    }
}
