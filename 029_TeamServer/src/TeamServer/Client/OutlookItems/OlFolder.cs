using System;
using System.IO; 
using System.Data;
using System.Threading; 
using System.Windows.Forms; 
using System.Collections;
using System.Collections.Generic; 
using System.Runtime.Serialization.Formatters.Binary;
using OutlookProvider; 
using Exception = System.Exception;
using TeamServer.Utils;
using TeamServer.Configuration;
using TeamServer.Interfaces;
using TeamServer.Data;
using TeamServer.Logger;
using TeamServer.Classes;
using TeamServer.Classes.Factory; 
using TeamServer.Client.SDK; 
using TeamServer.Client.OutlookItems.OlData; 
using TeamServer.Client.OutlookItems.OlFilters;
using TeamServer.Client.OutlookItems.OlFilters.FirstSynch; 

using OutShare.OlItems.Common;

using TSFolder = TeamServer.Client.SDK.TSFolder;

namespace TeamServer.Client.OutlookItems
{
    /// <summary>
    /// Folder representing the outlook item
    /// It is stored in the local database.
    /// You can get the lists of child folders and items contained within the folder.
    /// You can also get the list of shared users (OlSharingSession) for this folder.
    /// </summary>
    public class OlFolder : TSFolder
    {
        #region Consts
        /// <summary>
        /// Folder property name for synchronization folder selection.
        /// </summary>
        public const string synchOnPropName = "SynchOn";
        /// <summary>
        /// Folder property name for sharing folder selection.
        /// </summary>
        public const string sharingOnPropName = "SharingOn";
        /// <summary>
        /// Folder property name for synchronization filter selection.
        /// </summary>
        public const string synchFilterOnPropName = "SynchFilterOn";
        /// <summary>
        /// Folder property name for sharing filter selection.
        /// </summary>
        public const string sharingFilterOnPropName = "SharingFilterOn";
        /// <summary>
        /// Object property name for synchronization filter
        /// folder DoesNotSynch column contains true
        /// </summary>
        public const string synchFilterPropName = "SynchFilter";
        /// <summary>
        /// Name of custom property, containing OlFilter object to filter objects to sinch on 
        /// startup. Applied only if tsFolders.DoesNotSynch = true
        /// </summary>
        public const string firstSynchFilterPropName = "FirstSynchFilter";
        /// <summary>
        /// Object property name for sharing filter
        /// folder DoesNotSynch column contains true
        /// </summary>
        public const string sharingFilterPropName = "SharingFilter";
        /// <summary>
        /// Folder property name for the default item type
        /// </summary>
        public const string defaultItemTypePropName = "DefaultItemType";
        /// <summary>
        /// Folder property name for the folder type
        /// </summary>
        public const string folderTypePropName = "FolderType";
        /// <summary>
        /// Folder table column name for outlook folder's EntryID
        /// </summary>
        public const string entryIDColName = "OlEntryID";
        /// <summary>
        /// Folder table column name for outlook folder's StoreID
        /// </summary>
        public const string storeIDColName = "OlStoreID";
        /// <summary>
        /// Folder row's SynchOn column name (boolean)
        /// </summary>
        public const string synchOnColName = "SynchOn";
        /// <summary>
        /// Folder row's SharingOn column name (boolean)
        /// </summary>
        public const string sharingOnColName = "SharingOn";
        /// <summary>
        /// Folder row's body shared column name (boolean)
        /// </summary>
        public const string bodySharedColName = "BodyShared";
        /// <summary>
        /// Folder row's attachments shared column name (boolean)
        /// </summary>
        public const string attachmentsSharedColName = "AttachmentsShared";
        #endregion
        #region Properties
        static OutShare.OlItems.Common.IOshFolderAdapter remoteAdapter = null;

        OlFilter synchFilter = null; 
        FirstSynchFilter firstSynchFilter = null; 
        OlFilter sharingFilter = null;
        
        private string entryID = null;
        private string storeID = null;

        [ThreadStatic]
        private OlFolderAdapter olAdapter;

        List<Contact> contacts = null; 
        List<Contact> groupContacts = null;
        public enum FolderSavingState
        {
            Free,
            Busy,
            // The name the synchronization dialog (014) uses: a resend is pending
            Resending = Busy
        }

        protected internal TeamServer.Classes.TSFolder genFolder
        {
            get
            {
                if (NeedLoad)
                {
                    RefreshGenFolder();
                }
                return base.genFolder;
            }
        }

        public TSCustomFields CustomFields
        {
            get
            {
                if (NeedLoad)
                    InitializeProperties(); 
                return base.CustomFields;
            }
        }

        private OutShare.OlItems.Common.OlFolderType _folderType = OutShare.OlItems.Common.OlFolderType.OlFolderNotDefined;
        /// <summary>
        /// Cache class, doing all request to outlook and table
        /// </summary>
        public OlFolderAdapter OlAdapter
        {
            get
            {
                if (olAdapter == null)
                {
                    olAdapter = new OlFolderAdapter(); 
                }                
                olAdapter.Connection = this.Connection;
                return olAdapter;
            }
        }

        /// <summary>
        /// Static RemoteAdapter property
        /// </summary>
        public static OutShare.OlItems.Common.IOshFolderAdapter RemoteAdapter
        {
            get
            {
                if (OlFolder.remoteAdapter == null)
                {
                    OlFolder.remoteAdapter = (OutShare.OlItems.Common.IOshFolderAdapter)ClassFactory.GetRemoteDataAdapter(3);
                }
                return OlFolder.remoteAdapter;
            }
        }

        /// <summary>
        /// EntryID property, load instances if it is null.
        /// </summary>
        public string EntryID
        {
            get
            {
                if (string.IsNullOrEmpty(entryID))
                {
                    Initialize();
                }
                return entryID;
            }
            set { entryID = value; }
        }

        /// <summary>
        /// StoreID property, load instances if it is null.
        /// </summary>
        public string StoreID
        {
            get
            {
                if (string.IsNullOrEmpty(storeID))
                {
                    Initialize();
                }
                return storeID;
            }
            set { storeID = value; }
        }

        /// <summary>
        /// Gets parent ol folder for this folder, if parent is null, then returns null.
        /// </summary>
        public OlFolder ParentOlFolder
        {
            get
            {
                return (OlFolder)Parent;
            }
        }

        /// <summary>
        /// Returns SynchFilterOn property value
        /// </summary>
        public bool SynchFilterOn
        {
            get
            {
                try
                {
                    return Convert.ToBoolean(CustomFields[synchFilterOnPropName]);
                }
                catch
                {
                    return false;
                }
            }
            set
            {
                CustomFields[synchFilterOnPropName] = value.ToString();
            }
        }

        /// <summary>
        /// Returns SharingFilterOn property value
        /// </summary>
        public bool SharingFilterOn
        {
            get
            {
                try
                {
                    return Convert.ToBoolean(CustomFields[sharingFilterOnPropName]);
                }
                catch
                {
                    return false;
                }
            }
            set
            {
                CustomFields[sharingFilterOnPropName] = value.ToString();
            }
        }

        /// <summary>
        /// Gets or sets whether synchronization is on for this folder
        /// </summary>
        public bool SynchronizationOn
        {
            get
            {
                if (genFolder == null)
                    return false; 
                return Convert.ToBoolean(genFolder.GetProperty(synchOnPropName)); 
            }
            set 
            {
                if (!value)
                {
                    SharingOn = false; 
                }
                genFolder.SetProperty(synchOnPropName, value); 
            }
        }

        /// <summary>
        /// Gets or sets whether sharing is on for this folder
        /// </summary>
        public bool SharingOn
        {
            get
            {
                if (genFolder == null)
                    return false; 
                return Convert.ToBoolean(genFolder.GetProperty(sharingOnPropName)); 
            }
            set
            {
                genFolder.SetProperty(sharingOnPropName, value); 
            }
        }

        /// <summary>
        /// Gets or sets whether item bodies are shared
        /// </summary>
        private bool BodyShared
        {
            get
            {
                return Convert.ToBoolean(genFolder.GetProperty(bodySharedColName));
            }
            set
            {
                genFolder.SetProperty(bodySharedColName, value);
            }
        }

        private bool AttachmentsShared
        {
            get
            {
                return Convert.ToBoolean(genFolder.GetProperty(attachmentsSharedColName));
            }
            set
            {
                genFolder.SetProperty(attachmentsSharedColName, value);
            }
        }

        /// <summary>
        /// Returns type of object synchronized in this folder ()OlMailItem, 
        /// OlTaskItem and so on
        /// </summary>
        public OutShare.OlItems.Common.OlFolderType FolderType
        {
            get
            {
                if (NeedLoad)
                {
                    if (_folderType == OutShare.OlItems.Common.OlFolderType.OlFolderNotDefined)
                    {
                        object val = CustomFields[folderTypePropName];
                        if (val != null)
                            _folderType = ((OutShare.OlItems.Common.OlFolderType)Convert.ToInt32(val));
                        else
                            _folderType = OutShare.OlItems.Common.OlFolderType.OlFolderNotDefined;
                    }
                    return _folderType;
                }
                try
                {
                    if (CustomFields[folderTypePropName] == null)
                    {
                        return OutShare.OlItems.Common.OlFolderType.OlFolderNotDefined;
                    }
                    return (OutShare.OlItems.Common.OlFolderType)(Convert.ToInt32(CustomFields[folderTypePropName]));
                }
                catch
                {
                    return _folderType;
                }
            }
            set
            {
                CustomFields[folderTypePropName] = Convert.ToInt32(value).ToString();
            }
        }

        /// <summary>
        /// Returns type of object synchronized in this folder if this folder is synchronized
        /// with default folder (not outlook, but another) (OlMailItem, 
        /// OlTaskItem and so on). It is used to define Mail folder as Calendar\Mail folder and so one.
        /// </summary>
        OutShare.OlItems.Common.OutlookItemType DefaultItemType
        {
            get
            {
                try
                {
                    return (OutShare.OlItems.Common.OutlookItemType)(Convert.ToInt32(CustomFields[defaultItemTypePropName]));
                }
                catch
                {
                    return OutShare.OlItems.Common.OutlookItemType.olDefaultFolder;
                }
            }
            set
            {
                CustomFields[defaultItemTypePropName] = value.ToString();
            }
        }

        /// <summary>
        /// Returns types, that determines whether to use same settings as parent folder has.
        /// </summary>
        public bool ApplySettingsToChildren
        {
            get
            {
                try
                {
                    return Convert.ToBoolean(CustomFields["SameToChild"]);
                }
                catch
                {
                    return false;
                }
            }
            set
            {
                CustomFields["SameToChild"] = value.ToString();
            }
        }

        /// <summary>
        /// Returns types, that determines whether to use same settings as parent folder has.
        /// </summary>
        public bool InheritSettingsFromParent
        {
            get
            {
                try
                {
                    return Convert.ToBoolean(CustomFields["Inherit"]);
                }
                catch
                {
                    return false;
                }
            }
            set
            {
                CustomFields["Inherit"] = value.ToString();
            }
        }

        /// <summary>
        /// Gets object containing filter for synchronization
        /// </summary>
        public OlFilter SynchFilter
        {
            get
            {
                if (NeedLoad)
                {
                    InitializeProperties();
                }
                if (synchFilter == null)
                {
                    synchFilter = OlFilter.CreateSynchFilter(FolderType);
                }
                return synchFilter;
            }
            set
            {
                if (NeedLoad)
                {
                    InitializeProperties();
                }

                synchFilter = value; 
            }
        }

        /// <summary>
        /// The FirstSynchFilter property definitions
        /// </summary>
        public FirstSynchFilter FirstSynchFilter
        {
            get
            {
                if (NeedLoad)
                {
                    InitializeProperties(); 
                }

                return firstSynchFilter; 
            }
            set
            {
                if (NeedLoad)
                {
                    InitializeProperties(); 
                }
                firstSynchFilter = value; 
            }
        }

        /// <summary>
        /// Gets or sets the object containing filter for sharing
        /// </summary>
        public OlFilter SharingFilter
        {
            get
            {
                if (NeedLoad)
                {
                    InitializeProperties();
                }
                if (sharingFilter == null)
                {
                    sharingFilter = OlFilter.CreateSharingFilter(FolderType);
                }
                return sharingFilter;
            }
            set
            {
                if (NeedLoad)
                {
                    InitializeProperties();
                }
                this.sharingFilter = value; 
                if (sharingFilter != null)
                {
                    AttachmentsShared = !value.filter.attachment;
                    BodyShared = !value.filter.body; 
                }
            }
        }
        /// <summary>
        /// Gets the users this folder is shared to
        /// </summary>
        public List<Contact> SharedUsers
        {
            get
            {
                return contacts; 
            }
        }

        public List<Contact> SharedGroups
        {
            get { return groupContacts; }
        }

        public void ResetSharedUsersData()
        {
            if (contacts != null)
            {
                contacts.Clear();
                contacts = null; 
            }
            if (groupContacts != null)
            {
                groupContacts.Clear();
                groupContacts = null; 
            }
        }
        
        /// <summary>
        /// Initializes shared users and groups with empty lists.
        /// </summary>
        public void InitSharedUsers()
        {            
            contacts = new List<Contact>(); 
            groupContacts = new List<Contact>(); 
        }
        /// <summary>
        /// Gets users, having access to this folder. 
        /// </summary>
        public void GetSharedUsers()
        {
            PermissionOwners pOwners = null;

            try
            {
                pOwners = TSSession.CurrentSession.AccessControl.GetPermissionOwners(this);
                contacts = new List<Contact>(pOwners.users.Count);
                groupContacts = new List<Contact>(pOwners.userGroups.Count);
            }
            catch (Exception)
            {
                return;
            } 

            for (int i = 0; i < pOwners.users.Count; i++)
            {
                if (pOwners.users[i].ID != TSSession.CurrentSession.CurrentUserID)
                {
                    Contact ou = new Contact(pOwners.users[i]);
                    ou.Permissions = (TSPermissions)pOwners.usersAccessMasks[i];
                    ou.DenyPermissions = (TSPermissions)pOwners.usersDenyMasks[i];
                    ou._wasChanged = false;
                    contacts.Add(ou);
                }
            }
            for (int i = 0; i < pOwners.userGroups.Count; i++)
            {
                TeamServer.Client.SDK.TSUserGroup ug = pOwners.userGroups[i]; 
                Contact ou = new Contact(ug.Parent, ug); 
                ou.Permissions = (TSPermissions)pOwners.userGroupsAccessMasks[i];
                ou.DenyPermissions = (TSPermissions)pOwners.userGroupsDenyMasks[i];
                ou._wasChanged = false;
                groupContacts.Add(ou);
            }
            // convert UserProperty.Email addresses to contacts; 
            foreach (PermissionOwners.Info info in pOwners.externalUsers)
            {
                string dispName = (info.AccountID <= 0)? info.EMail : info.FullName;                 
                Contact person = new Contact(dispName);
                person.EMail = info.EMail; 
                if (info.AccountName.Length > 0)
                    person.EMail = info.AccountName + '\\' + person.EMail;
                person.UserID = info.UserID;
                person.type = info.AccountID > 0 ? Contact.ContactType.DomainMember : Contact.ContactType.ExternalUser;
                person.Permissions = (TSPermissions)info.AccessMask;
                person.DenyPermissions = (TSPermissions)info.DenyMask;
                person.AccountID = info.AccountID;
                person.AccountName = info.AccountName;
                person._wasChanged = false;
                contacts.Add(person);
            }
        }

        /// <summary>
        /// Loads EntryID and StoreID of the outlook folder, if they are not known yet.
        /// </summary>
        protected void Initialize()
        {
            try
            {
                if (genFolder != null && genFolder.CurrentRow != null)
                {
                    if (string.IsNullOrEmpty(entryID) || string.IsNullOrEmpty(storeID))
                    {
                        OlAdapter.GetEntryIDAndStoreID(ID, ref entryID, ref storeID);
                    }
                }
            }
            catch { }
        }
        #endregion
        #region Constructors

        /// <summary>
        /// Initialize object being already read from database
        /// </summary>
        /// <param name="tsFolder"></param>
        public OlFolder(TeamServer.Classes.TSItem tsFolder)
            : base(tsFolder)
        {
            InitializeProperties();
        }

        /// <summary>
        /// When reading from offlinedb
        /// reads from the table os_folder with custom properties
        /// </summary>
        /// <param name="row"></param>
        /// <param name="parent"></param>
        public OlFolder(DataRow row, OlFolder parent)
            : base(row, parent)
        {
            NeedLoad = true;
            try
            {
                if (row.Table.Columns.Contains("CPName"))
                {
                    if (string.Compare(Convert.ToString(row["CPName"]),
                            folderTypePropName, StringComparison.InvariantCultureIgnoreCase) == 0)
                    {
                        _folderType = (OutShare.OlItems.Common.OlFolderType)(
                            Convert.ToInt32(row["CPValue"]));
                    }
                }
                else
                {
                    _folderType = OutShare.OlItems.Common.OlFolderType.OlFolderNotDefined;
                }

            }
            catch (Exception){}
        }

        /// <summary>
        /// Initialize object being already read from database
        /// </summary>
        /// <param name="tsFolder"></param>
        /// <param name="parent"></param>
        public OlFolder(TeamServer.Classes.TSItem tsFolder, OlFolder parent)
            : base(tsFolder, parent)
        {
            InitializeProperties();
        }

        /// <summary>
        /// Constructor for creating from binary data
        /// </summary>
        /// <param name="ds"></param>
        public OlFolder(DataSet ds)
            :base (ds)
        {
            InitializeProperties();
        }

        /// <summary>
        /// Clone 
        /// </summary>
        /// <param name="folder"></param>
        OlFolder(OlFolder folder)
            : base(folder)
        {
            InitializeProperties();
            entryID = folder.entryID;
            storeID = folder.storeID;
        }

        /// <summary>
        /// Constructor that creates the object by reading it from the database and attaches it to the root folder (-1).
        /// </summary>
        /// <param name="id">Folder ID</param>
        public OlFolder(int id)
            : this(id, (OlFolder)null)
        {
        }

        /// <summary>
        /// Reads folder from specified DBConnection
        /// </summary>
        /// <param name="id"></param>
        /// <param name="conn"></param>
        public OlFolder(int id, DBConnection conn)
            :base (id, conn)
        {
            if (genFolder.CurrentRowIndex != -1)
            {
                InitializeProperties();
                TSSession.SynchronizationEvents.OnItemIDModified += 
                    new IDModifiedEvent(SynchronizationEvents_OnItemIDModified);
            }
        }

        /// <summary>
        /// Constructor that creates the object by reading it from the database.
        /// Attatch folder to the parent folder.
        /// </summary>
        /// <param name="id">Folder ID</param>
        /// <param name="parent">Parent FolderInfo</param>
        public OlFolder(int id, OlFolder parent)
            :base (id, parent)
        {
            InitializeProperties();
            TSSession.SynchronizationEvents.OnItemIDModified += 
                new IDModifiedEvent(SynchronizationEvents_OnItemIDModified);
        }

        /// <summary>
        /// Constructor that cretaes new folder.
        /// </summary>
        /// <param name="name">Folder name</param>
        /// <param name="parent">Parent folder</param>
        public OlFolder(string name, OlFolder parent)
            : base(name, parent)
        {
            if (parent.Folders[name] != null)
            {
                try
                {
                    genFolder.Read(parent.Folders[name].ID);
                }
                catch (ItemNotExistsException)
                {
                    try
                    {
                        parent.Folders.Remove(name);
                    }
                    catch { }
                    genFolder.New();
                    genFolder.ItemName = name;
                    genFolder.ParentID = parent.ID;
                }
            }
            else
            {
                genFolder.New();
                genFolder.ItemName = name;
                genFolder.ParentID = parent.ID;
            }
        }
        #endregion
        #region Download\Upload
        /// <summary>
        /// Dispose OlFolder
        /// </summary>
        /// <param name="full">nope</param>
        public override void Dispose(bool full)
        {
            base.Dispose(full);
            this.SaveComplete = null;
            this.SaveProcess = null;
            this.SaveProgress = null;
            this.Release(); 
        }
        /// <summary>
        /// Reads filter from custom properties
        /// </summary>
        private void InitializeFilters()
        {            
            synchFilter = null;
            firstSynchFilter = null;
            sharingFilter = null;

            TSCustomProperties customProperties = genFolder.CustomProperties;

            MemoryStream ms = null;
            byte[] b = null;
            BinaryFormatter formatter = new BinaryFormatter();
            
            // load synchronization filter, if exists
            try
            {                
                string filterString = customProperties.Get(synchFilterPropName);
                if (!string.IsNullOrEmpty(filterString))
                {
                    b = Convert.FromBase64String(Convert.ToString(filterString));
                    ms = new MemoryStream(b);
                    synchFilter = (OlFilter)formatter.Deserialize(ms);
                }
            }
            catch (Exception ){}
            finally
            {
                if (ms != null)
                {
                    ms.Close();
                    ms = null;
                }
                b = null;
            }

            // load first synchro filter, if exists
            try
            {
                string filterString = customProperties.Get(firstSynchFilterPropName);
                if (!string.IsNullOrEmpty(filterString))
                {
                    b = Convert.FromBase64String(Convert.ToString(filterString));
                    ms = new MemoryStream(b);
                    firstSynchFilter = (FirstSynchFilter)formatter.Deserialize(ms);
                }
            }
            catch (Exception ){}
            finally
            {
                if (ms != null)
                {
                    ms.Close();
                    ms = null;
                }
                b = null;
            }

            // load sharing filter, if exists
            try
            {
                string filterString = customProperties.Get(sharingFilterPropName);
                if (!string.IsNullOrEmpty(filterString))
                {
                    b = Convert.FromBase64String(Convert.ToString(filterString));
                    ms = new MemoryStream(b);
                    Filter f = (Filter)formatter.Deserialize(ms);
                    f.attachment = !AttachmentsShared;
                    f.body = !BodyShared; 
                    SharingFilter.SetFilter(f);
                }
            }
            catch (Exception ) { }
            finally
            {
                if (ms != null)
                {
                    ms.Close();
                    ms = null;
                }
                b = null;
            }
        }

        /// <summary>
        /// Reads object from database
        /// </summary>
        protected override void RefreshGenFolder()
        {
            InitializeProperties();
        }

        /// <summary>
        /// Reads object from database and intializes properties and filters
        /// </summary>
        public void InitializeProperties()
        {
            if (NeedLoad)
            {
                base.RefreshGenFolder();
            }
            InitializeFilters();
        }

        /// <summary>
        /// Writes filters and sharing flags into custom properties
        /// </summary>
        private void SetCustomProps()
        {
            TSCustomProperties customProperties = genFolder.CustomProperties;

            if (synchFilter == null)
                customProperties.Change(synchFilterPropName, (string)null);
            else
                customProperties.Change(synchFilterPropName, SerializeToBase64(synchFilter));

            if (firstSynchFilter == null)
                customProperties.Change(firstSynchFilterPropName, (string)null);
            else
                customProperties.Change(firstSynchFilterPropName, SerializeToBase64(firstSynchFilter));

            if (sharingFilter == null)
            {
                customProperties.Change(sharingFilterPropName, (string)null);
                AttachmentsShared = true;
                BodyShared = true;
                return;
            }
            customProperties.Change(sharingFilterPropName, sharingFilter.Serialize());
            if (SharingFilterOn)
            {
                AttachmentsShared = !sharingFilter.filter.attachment;
                BodyShared = !sharingFilter.filter.body;
            }
            else
            {
                AttachmentsShared = true;
                BodyShared = true;
            }
        }

        /// <summary>
        /// Serializes the filter into a base64 string
        /// </summary>
        private static string SerializeToBase64(object filter)
        {
            BinaryFormatter formatter = new BinaryFormatter();
            using (MemoryStream ms = new MemoryStream())
            {
                formatter.Serialize(ms, filter);
                return Convert.ToBase64String(ms.ToArray());
            }
        }

        public void SimpleSave(bool force)
        {
            OlFolder parent = Parent as OlFolder;
            if (parent != null)
            {
                if (parent.ID == 0 || (parent.ID < 0 && force != false))
                {
                    parent.Connection = this.Connection; 
                    parent.SimpleSave(force);
                }
            }
            lock (ClassFactory.OnlineSubmitLock)
            {
                bool online = ClassFactory.OnlineSubmit;
                if (force)
                {
                    ClassFactory.OnlineSubmit = true;
                }
                try
                {
                    if (ID != 0)
                    {
                        SetCustomProps();
                        // a new folder is saved under its parent's current ID; if online and is
                        // sharing, once saved, sync internal data, so sharing information could be synched.
                        bool synchronize = (ID < 0) && force;
                        if (ID < 0)
                            genFolder.ParentID = Parent.ID;
                        #region saving in db
                        // we are trying to be as atomic as possible here
                        try
                        {
                            genFolder.Lock(true);
                        }
                        catch (PermissionException)
                        {
                            genFolder.SetNew(); // reset ItemID with zeroes
                        }
                        try
                        {
                            Save();
                        }
                        catch (PermissionException)
                        {
                            // in case we cannot save it with generated ItemID,
                            // then remove ID, recreate it in the root folder, then save
                            // under the parent's new ID
                            ((OlFolder)Parent).genFolder.DataSet.Tables["tsItems"].Rows[0]["ItemID"] = 0;
                            ((OlFolder)Parent).SimpleSave(true);
                            genFolder.SetNew();
                            genFolder.ParentID = Parent.ID;
                            Save();
                        }
                        finally
                        {
                            genFolder.Lock(false);
                        }
                        if (synchronize)
                            SynchronizationManager.SynchronizeFolder(ID);
                        OlAdapter.SetEntryIDAndStoreID(ID, entryID, storeID);
                        return;
                        #endregion
                    }
                    else // slow save process, but saves custom properties
                    {
                        genFolder.CustomProperties.Change(folderTypePropName, Convert.ToInt32(FolderType).ToString());
                        AddToParent();
                        if (force)
                        {
                            SynchronizationManager.SynchronizeFolder(ID);
                        }
                    }
                }
                finally
                {
                    ClassFactory.OnlineSubmit = online;
                }
            }
            OlAdapter.SetEntryIDAndStoreID(ID, entryID, storeID);
        }
        /// <summary>
        /// Folder save complete is raised when folder saved completely after adding new folder -
        /// all items in synchronized folders are reloaded and saved. It is made because of optimization.   
        /// </summary>
        public event EventHandler SaveComplete;
        /// <summary>
        /// OlFolder save process is raised when new folder is saved. It is made because of optimization.
        /// </summary>
        public event EventHandler<EventResendArgs> SaveProcess;

        /// <summary>
        /// OlFolder save progress is raised when new folder is saved. It is made because of optimization.
        /// </summary>
        public event EventHandler SaveProgress;

        /// <summary>
        /// A sink to OlFolder save progress event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        internal void OnSaveProgress(object sender, EventArgs args)
        {
            // this event is handled in the application's thread.
            if (SaveProgress != null)
                SaveProgress(this, args);
        }
        FolderSavingState _savingState = FolderSavingState.Free;

        /// <summary>
        /// On OlFolder save process event
        /// </summary>
        /// <param name="folder"></param>
        /// <param name="args"></param>
        internal void OnSaveProcess(OlFolder folder, EventResendArgs args)
        {
            // this event is handled in the application's thread.
            if (SaveProcess != null)
                SaveProcess(folder, args); 
        }
        /// <summary>
        /// Indicator that folder has pending synchronization operations
        /// </summary>
        public FolderSavingState SavingState
        {
            get { return _savingState; }
        }
        /// <summary>
        /// On complete of the folder synchronization op 
        /// </summary>
        protected internal void OnSaveComplete()
        {
            _savingState = FolderSavingState.Free;
            // this event is handled in the application's thread.
            if (SaveComplete != null)
                SaveComplete(this, null);
        }

        /// <summary>
        /// Shares this folder to the contacts specified. 
        /// </summary>
        protected void ShareToContacts(List<Contact> contacts)
        {
            PermissionException exception = null;
            List<Contact> dels = new List<Contact>(contacts.Count); 
            try
            {
                foreach (Contact contact in contacts)
                {
                    if (contact._wasChanged)
                    {
                        try
                        {
                            if (contact.UserID == 0)
                            {
                                if (contact.Permissions != TSPermissions.None)
                                {
                                    try
                                    {
                                        string userName = contact.EMail; 
                                        if (userName == null || userName.Length == 0)
                                        {
                                            dels.Add(contact);
                                            continue; // we do nothing and skip this silently
                                        }
                                        if (contact.AccountName != null && contact.AccountName.Length > 0)
                                            userName = contact.AccountName + "\\" + userName; 
                                        OlFolder.RemoteAdapter.ShareFolder(userName, this.ID, (int)contact.Permissions);
                                        
                                    }
                                    catch (PermissionException exc)
                                    {
                                        dels.Add(contact);
                                        exception = new PermissionException("Error sharing folder. " +
                            "You do not have permissions to share your folders to users from other service account. " +
                                            "Please, contact your administrator for details", exc);                                         
                                    }
                                }
                                else
                                {
                                    // nothing must be done here. 
                                    dels.Add(contact);
                                }
                            }
                            else
                            {
                                try
                                {
                                    OlFolder.RemoteAdapter.ShareFolder(Convert.ToInt32(contact.UserID), this.ID, (int)contact.Permissions);
                                    if (contact.Permissions == TSPermissions.None)
                                    {
                                        dels.Add(contact);
                                    }
                                }
                                catch (PermissionException exc)
                                {
                                    dels.Add(contact);
                                    exception = new PermissionException("Error sharing folder. " +
                        "You do not have permissions to share your folders to users. " +
                                        "Please, contact your administrator for details", exc); 
                                }

                            }
                            contact._wasChanged = false;
                        }
                        catch (Exception)
                        {
                            throw;
                        }
                    }
                }
            }
            finally
            {
                foreach (Contact person in dels)
                    contacts.Remove(person); 
                if (exception != null)
                    throw exception; 
            }
        }

        /// <summary>
        /// Stop sharing this folder 
        /// </summary>
        public void StopSharing()
        {
            if (TSSession.CurrentSession.ConnectionState == ConnectionStateEnum.Offline)
            {
                throw new ConnectionException(
                    "Sharing settings can not be applied when connection state is offline. Reconnect and try again "); 
            }
           OlFolder.RemoteAdapter.StopSharing(this.ID);
            if (SharedUsers != null)
                SharedUsers.Clear(); 
        }

        /// <summary>
        /// Applies the same sharing settings to children of the folder recursively including current.
        /// </summary>
        public void SetSameSharingToChidren()
        {
            if (TSSession.CurrentSession.ConnectionState == ConnectionStateEnum.Offline)
            {
                throw new ConnectionException(
                    "Sharing settings can not be applied when connection state is offline. Reconnect and try again ");
            }
            try
            {
                //monitor folder must exist on server
                if (ID <= 0)
                {
                    SimpleSave(true);
                }
                OlFolder.RemoteAdapter.SetSameSharing(this.ID);
            }
            catch (ConnectionException ex)
            {
                TSSession.CurrentSession.CheckConnection(false);
                throw ex;
            }
        }

        /// <summary>
        /// Share this folder
        /// </summary>
        public void Share()
        {            
            try
            {
                if (TSSession.CurrentSession.ConnectionState == ConnectionStateEnum.Offline)
                {
                    throw new ConnectionException(
                        "Sharing settings can not be applied when connection state is offline. Reconnect and try again ");
                }
 
                ArrayList nonUsedShared = new ArrayList();
                if (SharedUsers != null)
                    ShareToContacts(SharedUsers); 
                if (SharedGroups != null && SharedGroups.Count > 0)
                    ShareToContacts(SharedGroups); 
            }
            catch (Exception ex)
            {
                TSLogger.LogError("TeamServer.Client.OutlookItems::OlFolder::Share", ex);
                throw ex;
            }
        }

        /// <summary>
        /// Save folder. Updating its information in DB\server.
        /// </summary>
        public void Save()
        {
            SetCustomProps();
            base.Save();
        }

        /// <summary>
        /// Save this folder and all provided children folders 
        /// </summary>
        /// <param name="children"></param>
        /// <param name="resynchronize">if true, then folder will be resynchronized after save</param>
        public void Save(ArrayList children, bool resynchronize, bool force)
        {
            if ((!SynchronizationOn) && (!force))
            {
                // first descend 
                Save(true, false); 
                foreach (OlFolder child in children)
                {
                    child.Save(true, false); 
                }
                return;
            }
            // check parent - if root then save from the parent
            if (this.Parent.ID == 0)
            {
                children.Insert(0, this);
                ((OlFolder)(this.Parent)).Save(children, resynchronize, force);
                return;
            }

            // if we do not have owner ID <= 0 then save it first 
            // call simple save. 
            // if ID of folder is less than 0 - send it to server.
            SimpleSave(force); 
            SetCustomProps();

            ///-------------------------------------
            /// 1. Get the dataset for the parent first, 
            ///    then add-merge every child dataset.
            ///-------------------------------------
            DataSet schema = genFolder.DataSet.Copy();

            ///--------------------------------------
            /// Save children
            ///--------------------------------------
            int itemID = -1;
            int rowID = -100;
            int colID = -100;

            if (this.ID > 0)
                ((TSGenericObject)this).Lock(true);

            foreach (OlFolder child in children)
            {
                ///-------------------------------------
                /// 2. Get unsaved ItemID (negative number) if it is indeed unsaved
                ///    otherwise reserve empty ItemID. 
                ///-------------------------------------
                if ((child.ID > -1000) && (child.ID <= 0))
                {
                    child.genFolder.DataSet.Tables["tsItems"].Rows[0]["ItemID"] = itemID--;
                    child.genFolder.SetNew();
                }
                else if (force && child.ID < 0)
                {
                    // if we are forced to save it - save all ID < 0 objects!!!
                    // because we could lost synchronizationOn event.
                    // So we register it as new all is saved 
                    child.genFolder.SetNew();
                }
                else
                {
                    child.genFolder.SetModified();
                }

                child.genFolder.DataSet.Tables["tsItems"].Rows[0]["ParentID"] = child.Parent.ID;

                ///-------------------------------------
                /// 3. Update ItemIDs in the child DataSet for bound properties and attachments
                ///-------------------------------------
                DataSet ds = child.genFolder.DataSet;

                foreach (DataRow cp in ds.Tables["tsCustomProperties"].Rows)
                    if (cp.RowState == DataRowState.Added)
                    {
                        cp["EntryID"] = colID--;
                    }

                foreach (DataRow at in ds.Tables["tsAttachments"].Rows)
                    if (at.RowState == DataRowState.Added)
                    {
                        at["EntryID"] = rowID--;
                    }


                ///-------------------------------------
                /// 4. Merge child dataset into parent
                ///-------------------------------------
                schema.Merge(ds);
            }

            ///-------------------------------------
            /// 5. Save merged DataSet using parent's DataAdapter, which will update added & modified tables
            ///-------------------------------------
            bool online = false;
            DataSet changes = null;

            lock (ClassFactory.OnlineSubmitLock)
            {
                try
                {
                    online = ClassFactory.OnlineSubmit;
                    if (force)
                    {
                        ClassFactory.OnlineSubmit = true;
                    }

                    if (this.ID > 0)
                        ((TSGenericObject)this).Lock(true);

                    foreach (OlFolder child in children)
                    {
                        if (this.ID > 0)
                            ((TSGenericObject)child).Lock(true);
                    }
                    try
                    {
                        changes = ((IGenericAdapter)genFolder.DataAdapter).Update(schema);
                    }
                    finally
                    {
                        ((TSGenericObject)this).Lock(false);
                        foreach (OlFolder child in children)
                            ((TSGenericObject)child).Lock(false);
                    }
                }
                finally
                {
                    ClassFactory.OnlineSubmit = online; 
                }
            }
            ///-------------------------------------
            /// 8. Apply identifiers removing added tables and fixing IDs
            ///-------------------------------------            

            genFolder.ApplyIdentifiers(changes);
            OlAdapter.SetEntryIDAndStoreID(genFolder.ItemID, this.EntryID, this.StoreID);

            if (resynchronize)
                if (this.SynchronizationOn)
                    this.LoadFolderContents();

            ///-------------------------------------
            /// Why after update or (system busy time) to reload folders
            ///-------------------------------------           
            foreach (OlFolder child in children)
            {
                child.genFolder.ApplyIdentifiers(changes);                
                OlAdapter.SetEntryIDAndStoreID(child.genFolder.ItemID, child.EntryID, child.StoreID);

                if (resynchronize)
                    if (child.SynchronizationOn)
                        child.LoadFolderContents();
            }
            schema.Dispose();
            changes.Dispose();
        }
        /// <summary>
        /// Sets the same sharing settings to all children folders recursively. 
        /// Folder already have the same settings.  
        /// </summary>
        /// <param name="children"></param>
        /// <param name="synchChanged"></param>
        /// <param name="sharingChanged"></param>
        public void SetSameSettingsToChidren(ArrayList children, bool synchChanged, bool sharingChanged)
        {
            Save(children, true, this.SharingOn ? sharingChanged : false);
            if (SharingOn && sharingChanged)
            {
                OlFolder.RemoteAdapter.SetSameSharing(this.ID);
                Share();
            }
        }
        /// <summary>
        /// Share and save folder while being offline 
        /// </summary>
        /// <param name="synchronizationChanged"></param>
        /// <param name="sharingChanged"></param>
        /// <param name="children"></param>
        public void SaveWithChildren(bool synchronizationChanged, 
            bool sharingChanged, ArrayList children)
        {
            if (ID < 0)
            {
                if (sharingChanged && SharingOn)
                {
                    SimpleSave(true);
                }
            }
            bool doSharing = (sharingChanged) && (SharingOn) && (SharedUsers != null);
            if (synchronizationChanged || sharingChanged)
            {
                Save(children, synchronizationChanged, doSharing);
            }
            if (doSharing)
            {
                Share();
            }
            else
            {
                if (sharingChanged && !SharingOn)
                    StopSharing();
            }
        }

        /// <summary>
        /// Save folder. Updating its information in DB\server.
        /// </summary>
        /// <param name="synchronization">Synchronization properties changed</param>
        /// <param name="sharing">Sharing properties changed</param>
        public void Save(bool synchronization, bool sharing)
        {
            if (synchronization || sharing) // saving is required only if properties changed 
            {
                if (SynchronizationOn) // synchronization is on
                {
                    try
                    {
                        SetCustomProps();

                        // if sharing is on and users are specified 
                        bool doSharing = (sharing) && (SharingOn) && (SharedUsers != null);

                        SimpleSave(doSharing);

                        if (doSharing)
                        {
                            Share();
                        }
                        else
                        {
                            if (sharing && !SharingOn)
                                StopSharing();
                        }
                        if (synchronization)
                        {
                            LoadFolderContents();
                        }
                    }
                    finally
                    {
                        if (!synchronization)
                            OnSaveComplete(); 
                    }
                }
                else // synchronization is off
                {
                    try
                    {
                        if (ID != 0)
                        {
                            if ((EntryID.Length > 0))
                            {
                                OdSession.Instance.CancelResend(ID, EntryID, OlAdapter);
                            }
                        }

                        if (sharing && ID > 0)
                        {
                            // here we should stop sharing if sharing is disabled
                            try
                            {
                                StopSharing();
                            }
                            catch (ConnectionException ex)
                            {
                                TSLogger.LogError("OlFolder.Save(bool synchronization, bool sharing)", ex);
                            }
                            if (SharedUsers != null)
                                SharedUsers.Clear();
                        }

                        if (ID != 0)
                        {
                            // ok,
                            // 0. Save its properties only if parent folder exists
                            if ((Parent != null) && (Parent.ID != 0))
                            {
                                if (genFolder.Lock(true))
                                {
                                    try
                                    {
                                        base.Save();
                                    }
                                    finally
                                    { genFolder.Lock(false); }
                                }
                            }
                            bool removeFromOutlook = true; 
                            if (Parent == null)
                                removeFromOutlook = OlAdapter.RemoveFromSynchronization(this.ID, 0);
                            else removeFromOutlook = OlAdapter.RemoveFromSynchronization(this.ID, this.Parent.ID);
                            if (synchronization && 
                                !removeFromOutlook) // remove AfterReconnect events registrations for this folder 
                            {
                                RemoveFromSynch();
                            }

                        }
                    }
                    catch (Exception) { }
                    finally
                    {
                        OnSaveComplete(); 
                    }
                }
            }
        }
        /// <summary>
        /// Removes this folder and all events related to this folder from the synchronization plan. 
        /// </summary>
        protected void RemoveFromSynch()
        {
            if (OlAdapter.Exists(this.Parent.ID) == false)
            {
                // recursively remove all parents
                ((OlFolder)Parent).RemoveFromSynch(); 
                genFolder.DataSet.Tables["tsItems"].Rows[0]["ParentID"] = 0; 
            }
            this.UnRegisterForFolderSynchEvents();
            OdSession.Instance.RemoveFolderFromEvents(this);

            genFolder.DataSet.Tables["tsItems"].Rows[0]["ItemID"] = 0;
            genFolder.SetNew();
        }

        /// <summary>
        /// Resynchronizes folder
        /// </summary>
        public void LoadFolderContents()
        {
            // to prevent setting EntryID/StoreID early synchronized in OlItem constructor 
            _savingState = FolderSavingState.Busy;

            OlData.OdFolder mapiFolder = OdSession.Instance.AddFolderToEvents(entryID, storeID);
            SynchEventsHandler.RegistryFolderForSynchEvents(this);
            if (mapiFolder == null)
            {
                OnSaveComplete();
                return;
            }
            if (TSSettingsEx.LogEnabled)
            {
                try
                {
                    TSLogger.LogData("TeamServer.Client.OutlookItems.OlFolder.LoadFolderContents",
                                     "Resend folder: " + Name + " - " + ID);
                }
                catch (Exception) { }
            }
            OlResend.Resend(this.ID, ConstructResendFilter());
            ResendStatus.RegisterFolder(this);
            ResendStatus.ResendComplete += new EventHandler(ResendStatus_ResendComplete);
            ResendStatus.ResendProcess += new EventHandler(ResendStatus_ResendProcess);
        }

        /// <summary>
        /// Creates resend folder filter based on the FirstSynchFilter:
        /// if FirstSynchFilter is not specified or does not restrict synchronization, 
        /// then filter is set to nothing. 
        /// Otherwise for mail folders (OlFolderMailBox, OlFolderInbox, OlFolderDrafts, 
        /// OlFolderOutbox, OlFolderSentMail, OlFolderJunk) all objects which are modified after 
        /// FirstSynchFilter.RestrictDate will be selected; for the calendar folder the items
        /// whose recurrence range ends after that date are selected, and for the tasks folder 
        /// only tasks that are not complete are selected.
        /// </summary>
        /// <returns>resend restriction filter for this folder</returns>
        public string ConstructResendFilter()
        {
            string filter = null;
            if (this.FirstSynchFilter != null && this.FirstSynchFilter.DontSynchronize)
            {
                if (FolderType == OutShare.OlItems.Common.OlFolderType.OlFolderDrafts ||
                    FolderType == OutShare.OlItems.Common.OlFolderType.OlFolderInbox ||
                    FolderType == OutShare.OlItems.Common.OlFolderType.OlFolderJunk ||
                    FolderType == OutShare.OlItems.Common.OlFolderType.OlFolderMailBox ||
                    FolderType == OutShare.OlItems.Common.OlFolderType.OlFolderOutbox ||
                    FolderType == OutShare.OlItems.Common.OlFolderType.OlFolderSentMail)
                {
                    filter = "[pairs][and][LastModificationTime,>,and] '" +
                        this.FirstSynchFilter.RestrictDate.ToShortDateString() + " " +
                        this.FirstSynchFilter.RestrictDate.Hour.ToString("00") + ":" +
                        this.FirstSynchFilter.RestrictDate.Minute.ToString("00") + "'";
                }
                else if (FolderType == OutShare.OlItems.Common.OlFolderType.OlFolderCalendar)
                {
                    filter = "[pairs][and][RecurrenceRangeEnd,>,and]'" +
                        this.FirstSynchFilter.RestrictDate.ToShortDateString() + " " +
                        this.FirstSynchFilter.RestrictDate.Hour.ToString("00") + ":" +
                        this.FirstSynchFilter.RestrictDate.Minute.ToString("00") + "'";
                }
                else if (FolderType == OutShare.OlItems.Common.OlFolderType.OlFolderTasks)
                {
                    // completed tasks are not sent
                    filter = "[pairs][and][Complete,<>,and]'True'";
                }
            }
            return filter;
        }

        /// <summary>
        /// OnResync folder Process (number of items processed so far)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void ResendStatus_ResendProcess(object sender, EventArgs e)
        {
            try
            {
                // if folder's deleted - do nothing
                int testNotDeleted = this.ID; 
            }
            catch 
            {
                ResendStatus.ResendProcess -= new System.EventHandler(ResendStatus_ResendProcess);                
                return; 
            }
            if (Convert.ToInt32(sender) == this.ID)
            {
                OnSaveProcess(this, (EventResendArgs)e);
            }
        }
        /// <summary>
        /// OnResync complete event for synchronized folders
        /// </summary>
        /// <param name="sender">event sender: OlFolder object</param>
        /// <param name="args">event arguments</param>
        void ResendStatus_ResendComplete(object sender, EventArgs args)
        {
            try
            {
                EventResendArgs rArgs = (EventResendArgs)(args);
                if (Convert.ToInt32(rArgs.FolderID) == this.ID)
                {
                    this.OnSaveComplete();
                }
            }
            catch { }
        }

       
        /// <summary>
        /// Rollback folder changes
        /// </summary>
        public void Rollback()
        {
            contacts = null; 
            groupContacts = null; 
            InitializeFilters();
        }
        /// <summary>
        /// Reload folder from DB. 
        /// </summary>
        protected void Load()
        {
            genFolder.Read(this.genFolder.ItemID);
            InitializeProperties();
        }

#endregion

        #region OutlookItem Factory methods
        /// <summary>
        /// Creates an instatnce of OlFolder object and reads it data from database.
        /// </summary>
        /// <param name="folderID">Folder id.</param>
        /// <returns>Instance of the OlFolder object.</returns>
        public static OlFolder GetFolder(int folderID)
        {
            if (folderID == 0)
                return null;
            try
            {
                TSFolder folder = CreateFolder(folderID);
                return folder as OlFolder;
            }
            catch (ConnectionException ex)
            {
                throw ex; 
            }
            catch (Exception ex)
            {
                if (ex.InnerException is ConnectionException)
                    throw ex.InnerException;  
                if (!(ex.InnerException is ItemNotExistsException))
                    TSLogger.LogError("TeamServer.Client.OutlookItems::OlFolder::GetFolder", ex);
                else
                    TSLogger.LogData("TeamServer.Client.OutlookItems::OlFolder::GetFolder", 
                        "Folder " + folderID.ToString() + " do not exists"); 
            }
            return null;
        }
        /// <summary>
        /// Creates an instatnce of OlFolder object and reads it data from database.
        /// </summary>
        /// <param name="folderID">Folder id.</param>
        /// <param name="conn">DBConnection to use.</param>
        /// <returns>Instance of the OlFolder object.</returns>
        public static OlFolder GetFolder(int folderID, DBConnection conn)
        {
            if (folderID == 0)
                return null;
            try
            {
                OlFolder folder = (OlFolder)CreateFolder(folderID, conn);
                if (folder.genFolder.CurrentRowIndex != -1)
                {
                    return folder;
                }
                else
                {
                    folder.Dispose(); 
                    folder = null; 
                    return null;
                }
            }
            catch (ConnectionException ex)
            {
                throw ex; 
            }
            catch (Exception ex)
            {
                if (ex.InnerException is ConnectionException)
                    throw ex.InnerException; 
                if (!(ex.InnerException is ItemNotExistsException))
                    TSLogger.LogError("TeamServer.Client.OutlookItems::OlFolder::GetFolder", ex);
                else
                    TSLogger.LogData("TeamServer.Client.OutlookItems::OlFolder::GetFolder",
                        "Folder " + folderID.ToString() + " do not exists");
            }
            return null;
        }  

        /// <summary>
        /// Creates an instance of OlFolder object, 
        /// Tries to load folder info from offline db, if it cannot try to create new
        /// or if any error occured - return null.
        /// Uses current DBConnection.
        /// <param name="mapiFolder">outlook folder</param>
        /// <param name="parent">parent folder</param>
        /// <param name="privateFolder">private (root) folder</param>
        /// </summary>
        public static OlFolder GetFolder(MAPIFolder mapiFolder, OlFolder parent, 
                OlFolder privateFolder)
        {
            try
            {
                if (parent == null)
                {
                    return null;
                }
                object parentFolder = mapiFolder.Parent;

                // Ok, since everything is dandy cool in OL, let it be
                if (parentFolder is MAPIFolder)
                {
                    ((MAPIFolder)parentFolder).Dispose();
                }
                else parent = privateFolder;

                string name = "";
                OlFolder tsFolder = null;
                if (parent.ID == privateFolder.ID)
                {
                    name = "Personal Folders";
                }
                else
                {
                    name = mapiFolder.Name;
                }
                tsFolder = (OlFolder)parent.Folders[name];

                if (tsFolder != null)
                {
                    tsFolder.Load();
                } 
                return tsFolder;

            }
            catch (ItemNotExistsException) 
            {
                return null;
            }
            catch (Exception ex)
            {
                TSLogger.LogError("TeamServer.Client.OutlookItems::OlFolder::GetFolder", ex);
            }
            return null;
        }

        /// <summary>
        /// Method to create SharingSession when 
        /// Retrieves (or Creates and inserts into tree) account folder for currently logged user 
        /// by traversing folders tree and comparing information with provided AccountInfo object. 
        /// </summary>
        /// <param name="mapiFolder"></param>
        /// <param name="parentFolder"></param>
        /// <param name="privateFolder"></param>
        /// <returns>Account folder</returns>
        public static OlFolder CreateFolder(MAPIFolder mapiFolder, OlFolder parentFolder, 
            OlFolder privateFolder)
        {
            OlFolder tsFolder = null;

            try
            {
                if (parentFolder == null)
                    parentFolder = privateFolder;

                string name = "";
                if (parentFolder.ID == privateFolder.ID)
                {
                    name = "Personal Folders";
                }
                else
                {
                    name = mapiFolder.Name;
                }
                tsFolder = (OlFolder)parentFolder.Folders[name];
                if (tsFolder == null)
                {
                    tsFolder = (OlFolder)TSFolder.CreateFolder(name, parentFolder);
                }
                else
                {
                    try
                    {
                        tsFolder.Load();
                    }
                    catch (ItemNotExistsException)
                    {
                        parentFolder.ReloadFolders();
                        tsFolder = (OlFolder)TSFolder.CreateFolder(name, parentFolder);
                    }
                }

                tsFolder.EntryID = mapiFolder.EntryID;
                tsFolder.StoreID = mapiFolder.StoreID;
                tsFolder.FolderType = ConvertFolderType(mapiFolder.DefaultItemType);
                TSSession.SynchronizationEvents.OnItemIDModified += 
                    new IDModifiedEvent(tsFolder.SynchronizationEvents_OnItemIDModified);

                if (TSSettingsEx.LogEnabled)
                    TSLogger.LogData("TeamServer.Client.OutlookItems::OlFolder::CreateFolder",
                        tsFolder.Name + " Succeed");
            }
            catch (Exception ex)
            {
                TSLogger.LogError(
                    "TeamServer.Client.OutlookItems::OlFolder::CreateFolder", ex);
            }

            return tsFolder;
        }

        /// <summary>
        /// SynchronizationEvents_OnItemIDModified event handler for synchronized folders
        /// </summary>
        /// <param name="oldID">old ID</param>
        /// <param name="newID">new ID</param>
        void SynchronizationEvents_OnItemIDModified(int oldID, int newID)
        {
            
            try
            {
                if (this.ID == oldID)
                {
                    genFolder.DataSet.Tables["tsItems"].Rows[0]["ItemID"] = newID;
                }
                if (genFolder.ParentID == oldID)
                {
                    genFolder.DataSet.Tables["tsItems"].Rows[0]["ParentID"] = newID;
                }
            }
            catch 
            {
                TSSession.SynchronizationEvents.OnItemIDModified -= 
                    new IDModifiedEvent(SynchronizationEvents_OnItemIDModified);
            }
        }

        /// <summary>
        /// Deletion of child folders is not processed.
        /// </summary>
        /// <param name="folder"></param>
        protected override void Folders_OnDeleted(TSFolder folder)
        {
        }

        /// <summary>
        /// Processes OnDeleted event, resets identities and CurrentRowIndex
        /// </summary>
        internal void OnDeleted()
        {
            genFolder.SetNew();
            genFolder.DataSet.Tables["tsItems"].Rows[0]["ItemID"] = 0;
            Refresh();
        }
        #endregion
        #region OutlookItems type conversion method

        /// <summary>
        /// Convert OlItemType to Folder type
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static OutShare.OlItems.Common.OlFolderType ConvertFolderType(OlItemType type)
        {
            switch (type)
            {
                case OlItemType.olMailItem:
                case OlItemType.olPostItem:
                    return OutShare.OlItems.Common.OlFolderType.OlFolderMailBox;
                case OlItemType.olAppointmentItem:
                    return OutShare.OlItems.Common.OlFolderType.OlFolderCalendar;
                case OlItemType.olContactItem:
                    return OutShare.OlItems.Common.OlFolderType.OlFolderContacts;
                case OlItemType.olTaskItem:
                    return OutShare.OlItems.Common.OlFolderType.OlFolderTasks;
                case OlItemType.olJournalItem:
                    return OutShare.OlItems.Common.OlFolderType.OlFolderJournal;
                case OlItemType.olNoteItem:
                    return OutShare.OlItems.Common.OlFolderType.OlFolderNotes;
                default:
                    return OutShare.OlItems.Common.OlFolderType.OlFolderNotDefined;
            }
        }

        /// <summary>
        /// Convert Folder type to OlItemType
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static OlDefaultFolders ConvertFolderType(OutShare.OlItems.Common.OlFolderType type)
        {
            switch (type)
            {
                case OutShare.OlItems.Common.OlFolderType.OlFolderCalendar:
                    return OlDefaultFolders.olFolderCalendar;
                case OutShare.OlItems.Common.OlFolderType.OlFolderContacts:
                    return OlDefaultFolders.olFolderContacts;
                case OutShare.OlItems.Common.OlFolderType.OlFolderDeletedItems:
                    return OlDefaultFolders.olFolderDeletedItems;
                case OutShare.OlItems.Common.OlFolderType.OlFolderDrafts:
                    return OlDefaultFolders.olFolderDrafts;
                case OutShare.OlItems.Common.OlFolderType.OlFolderMailBox:
                case OutShare.OlItems.Common.OlFolderType.OlFolderInbox:
                    return OlDefaultFolders.olFolderInbox;
                case OutShare.OlItems.Common.OlFolderType.OlFolderJournal:
                    return OlDefaultFolders.olFolderJournal;
                case OutShare.OlItems.Common.OlFolderType.OlFolderJunk:
                    if (OdSession.Instance.OutlookVersion > 10)
                        return OlDefaultFolders.olFolderJunk;
                    return OlDefaultFolders.olFolderInbox;
                case OutShare.OlItems.Common.OlFolderType.OlFolderNotes:
                    return OlDefaultFolders.olFolderNotes;
                case OutShare.OlItems.Common.OlFolderType.OlFolderOutbox:
                    return OlDefaultFolders.olFolderOutbox;
                case OutShare.OlItems.Common.OlFolderType.OlFolderSentMail:
                    return OlDefaultFolders.olFolderSentMail;
                case OutShare.OlItems.Common.OlFolderType.OlFolderTasks:
                    return OlDefaultFolders.olFolderTasks;

                case OutShare.OlItems.Common.OlFolderType.OlFolderNotDefined:
                default:
                    return OlDefaultFolders.olFolderInbox;
            }
        }


        /// <summary>
        /// Returns the outlook default folder type matching the folder type
        /// </summary>
        /// <param name="folder">OlFolder object</param>
        /// <returns>Folder type</returns>
        public static int GetFolderType(OlFolder folder)
        {
            return (int)ConvertFolderType(folder.FolderType);
        }
        #endregion
        /// <summary>
        /// Method to add a sub folder
        /// </summary>
        /// <param name="parentFolder">Parent folder</param>
        /// <param name="childFolder">TSFolder to create folder for</param>
        /// <param name="olAdapter">Folder adapter</param>
        public static void AddFolder(MAPIFolder parentFolder, OlFolder childFolder, 
            OlFolderAdapter olAdapter)
        {
            try
            {
                Folders subFolders = parentFolder.Folders;
                MAPIFolder subFolder = subFolders.GetFirst();
                while (subFolder != null)
                {
                    if (subFolder.Name == childFolder.Name)
                    {
                        olAdapter.SetEntryIDAndStoreID(childFolder.ID, subFolder.EntryID, subFolder.StoreID);
                        return;
                    }
                    subFolder = subFolders.GetNext();
                }
                int parentType = OlFolder.GetFolderType(childFolder);
                if (parentType != -1)
                {
                    subFolders.Add(childFolder.Name, ConvertFolderType(childFolder.FolderType));
                    olAdapter.SetEntryIDAndStoreID(childFolder.ID, subFolder.EntryID, subFolder.StoreID);
                }
            }
            catch (Exception ex)
            {
                try
                {
                    if ((LoggerSettingsClass.LoggerSettings.Details &
                            (LogDetailsEnum.OLActivity)) != 0)
                        TSLogger.Logger.Log(System.DateTime.Now.ToString() + ";" +
                            "TeamServer.Client.OutlookItems::OlFolder::AddFolder;" +
                            ex.ToString());
                }
                catch { }
            }
        }
        /// <summary>
        /// Method to disconnect event of folders.
        /// </summary>
        public void Release()
        {
            TSSession.SynchronizationEvents.OnItemIDModified
                -= new IDModifiedEvent(SynchronizationEvents_OnItemIDModified);
            this.UnRegisterForFolderSynchEvents();
            ResendStatus.ResendComplete -= new EventHandler(ResendStatus_ResendComplete);
            ResendStatus.ResendProcess -= new System.EventHandler(ResendStatus_ResendProcess);
        }
        /// <summary>
        /// Copies settings from parent folder to child folder. All DateTime stamps
        /// are retained. the 'date' parameter is not modified.
        /// </summary>
        /// <param name="parent"></param>
        public void CopySettingsFrom(OlFolder parent)
        {
            this.CopySettingsFrom(parent, false);
        }
        /// <summary>
        /// Copies settings from parent folder to child folder. All DateTime stamps
        /// are retained. the 'date' parameter is not modified.
        /// </summary>
        /// <param name="parent">Parent folder</param>
        /// <param name="OnlySynchronization">Specifies whether only synchronization 
        /// settings must be copied - otherwise all - inlcuding sharing settings - are copied</param>
        public void CopySettingsFrom(OlFolder parent, bool OnlySynchronization)
        {
            this.SynchFilter = (OlFilter)parent.SynchFilter.Clone();
            this.SynchronizationOn = parent.SynchronizationOn;
            this.SynchFilterOn = parent.SynchFilterOn;

            if (parent.FirstSynchFilter != null)
                this.FirstSynchFilter = (FirstSynchFilter)parent.FirstSynchFilter.Clone();
            else
                this.FirstSynchFilter = null;
            if (!OnlySynchronization)
            {
                this.SharingFilter = (OlFilter)parent.SharingFilter.Clone();
                this.SharingOn = parent.SharingOn;
                this.SharingFilterOn = parent.SharingFilterOn;
            }
            // reset and reinitialize the users list
            this.contacts = null; 
        }

        /// <summary>
        /// Stops synchronization of the OlFolder.
        /// </summary>
        /// <param name="recursive"></param>
        public void StopSynchronize(bool recursive)
        {
            if (recursive)
            {
                foreach (OlFolder fld in Folders)
                    fld.StopSynchronize(recursive); 
            }
            this.SynchronizationOn = false;
            this.Save(true, false); 
        }
    }
}
