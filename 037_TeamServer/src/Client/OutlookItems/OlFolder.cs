/*
 * Wraps a server folder with typed access to its sharing and synchronization settings, and loads
 * the list of users and groups it is shared with. Flags and types are kept either as genFolder
 * properties or as string CustomFields values. Both accessors load the folder on first use while
 * NeedLoad is set, through InitializeProperties. The DataRow constructor defers loading and caches
 * only the folder type, while the name constructor reuses an existing child folder or prepares a
 * new one. GetSharedUsers fills SharedUsers and SharedGroups from the session's permission owners,
 * and ResetSharedUsersData empties them again.
 */
using System;
using System.Collections.Generic;
using TeamServer.Client.SDK;
using TeamServer.Client.OutlookItems;
using System.Data;
using TeamServer.Logger;
using OutShare.OlItems.Common;
using TeamServer.Interfaces;
using TeamServer.Classes;

namespace TeamServer.Client.OutlookItems
{
    public class OlFolder : TeamServer.Client.SDK.TSFolder
    {

        public enum FolderSavingState
        {
            Free = 0,
            Busy = 1
        };

        /// <summary>
        /// Setting keys: the SynchOn, SharingOn, BodyShared and AttachmentsShared values go to
        /// genFolder properties, while the filter flags, folder type and default item type go into
        /// CustomFields as strings.
        /// </summary>
        public const string synchOnPropName = "SynchOn";
        public const string sharingOnPropName = "SharingOn";
        public const string synchFilterOnPropName = "SynchFilterOn";
        public const string sharingFilterOnPropName = "SharingFilterOn";
        public const string synchFilterPropName = "SynchFilter";
        public const string firstSynchFilterPropName = "FirstSynchFilter";
        public const string sharingFilterPropName = "SharingFilter";
        public const string defaultItemTypePropName = "DefaultItemType";
        
        public const string folderTypePropName = "FolderType";
        public const string synchOnColName = "SynchOn";
        public const string sharingOnColName = "SharingOn";
        public const string bodySharedColName = "BodyShared";
        public const string attachmentsSharedColName = "AttachmentsShared";

        /// <summary>
        /// Cached folder type, filled from the data row by the DataRow constructor; FolderType
        /// returns it while the folder is not yet loaded, or when the stored value can't be parsed.
        /// </summary>
        private OlFolderType _folderType = OlFolderType.olFolderOther;

        /// <summary>
        /// Hides the base member so that every access first loads the folder if NeedLoad is still
        /// set; all the genFolder-backed settings below rely on this.
        /// </summary>
        protected internal TeamServer.Classes.TSFolder genFolder
        {
            get
            {
                if (NeedLoad)
                    RefreshGenFolder();
                return base.genFolder;
            }
        }

        /// <summary>
        /// Same lazy load as genFolder, so reading or writing any custom-field setting first loads
        /// the folder when needed.
        /// </summary>
        public TSCustomFields CustomFields
        {
            get
            {
                if (NeedLoad)
                    InitializeProperties();
                return base.CustomFields;
            }
        }

        public OlFolder ParentOlFolder
        {
            get 
            {
                // Null when there is no parent; an InvalidCastException if the parent is some
                // other TSFolder type.
                return (OlFolder)Parent;
            }
        }

        public bool SynchFilterOn
        {
            get
            {
                // An exception from the lookup or the conversion yields false, so a missing or
                // malformed flag reads as off.
                try
                {
                    return Convert.ToBoolean(this.CustomFields[synchFilterOnPropName]);
                }
                catch
                {
                }
                return false;
            }
            set
            {
                // Stored as "True"/"False" via bool.ToString, which Convert.ToBoolean reads back.
                this.CustomFields[synchFilterOnPropName] = value.ToString();
            }
        }

        public bool SharingFilterOn
        {
            get
            {
                try
                {
                    return Convert.ToBoolean(this.CustomFields[sharingFilterOnPropName]);
                }
                catch
                {
                }
                return false;
            }
            set
            {
                this.CustomFields[sharingFilterOnPropName] = value.ToString();
            }
        }

        public bool SynchronizationOn
        {
            get
            {
                // Unlike the custom-field flags there is no try here, so GetProperty errors reach
                // the caller; a null property value converts to false.
                return Convert.ToBoolean(genFolder.GetProperty(synchOnPropName));
            }
            set
            {
                // Turning synchronization off also turns sharing off first, but turning it on
                // leaves sharing as it was.
                if (!value)
                    SharingOn = false;
                genFolder.SetProperty(synchOnPropName, value);
            }
        }

        public bool SharingOn
        {
            get
            {
                return Convert.ToBoolean(genFolder.GetProperty(sharingOnPropName));
            }
            set
            {
                genFolder.SetProperty(sharingOnPropName, value);
            }
        }
        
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

        public OlFolderType FolderType
        {
            get
            {
                if (NeedLoad)
                {
                    // Only an uncached olFolderOther prompts a CustomFields read; a type cached
                    // from the row is returned without touching CustomFields, e.g. CPValue 6 gives
                    // (OlFolderType)6 directly.
                    if (_folderType == OlFolderType.olFolderOther)
                    {
                        object folderTypeObj = CustomFields[folderTypePropName];
                        if (folderTypeObj != null)
                        {
                            _folderType = (OlFolderType)Convert.ToInt32(folderTypeObj);
                        }
                        else
                        {
                            _folderType = OlFolderType.olFolderOther;
                        }
                    }
                    return _folderType;
                }
                // Once loaded, a missing value reads as olFolderOther and an unparsable one falls
                // back to the cached _folderType.
                try
                {
                    if (CustomFields[folderTypePropName] == null)
                    {
                        return OlFolderType.olFolderOther;
                    }
                    return (OlFolderType)Convert.ToInt32(CustomFields[folderTypePropName]);
                }
                catch
                {
                    return _folderType;
                }
            }
            set
            {
                // Stored as the enum's decimal integer, e.g. underlying value 6 is saved as "6".
                CustomFields[folderTypePropName] = Convert.ToInt32(value).ToString();
            }
        }

        private OutlookItemType DefaultItemType
        {
            get
            {
                try
                {
                    // A null value converts to 0 without throwing, so a missing entry gives the
                    // item type with value 0; only an unparsable string reaches OlTypeNone.
                    return (OutlookItemType)Convert.ToInt32(CustomFields[defaultItemTypePropName]);
                }
                catch
                {
                    return OutlookItemType.OlTypeNone;
                }
            }
            set
            {
                CustomFields[defaultItemTypePropName] = ((Int32)value).ToString();
            }
        }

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

        #region Shared Users

        /// <summary>
        /// Null until InitSharedUsers or GetSharedUsers runs; SharedUsers hands out this list
        /// itself, so callers see and edit the same instance.
        /// </summary>
        private List<Contact> contacts;

        public List<Contact> SharedUsers
        {
            get
            {
                return contacts;
            }
        }

        private List<Contact> groupContacts;

        public List<Contact> SharedGroups
        {
            get
            {
                return groupContacts;
            }
        }

        public void ResetSharedUsersData()
        {
            // Clearing before dropping the reference also empties any list a caller got earlier
            // from SharedUsers or SharedGroups.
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

        public void InitSharedUsers()
        {
            contacts = new List<Contact>();
            groupContacts = new List<Contact>();
        }

        /// <summary>
        /// Builds fresh lists from the session's permission owners; if fetching or sizing fails it
        /// returns silently, leaving the previous lists in place.
        /// </summary>
        public void GetSharedUsers()
        {
            PermissionOwners p = null;

            try
            {
                p = TSSession.CurrentSession.AccessControl.GetPermissionOwners(this);
                contacts = new List<Contact>(p.users.Count);
                groupContacts = new List<Contact>(p.userGroups.Count);
            }
            catch (Exception)
            {
                return;
            }


            // users, usersAccessMasks and usersDenyMasks are parallel lists read by the same
            // index; the current user is skipped, so users [A, me, B] yield contacts A and B with
            // masks from indexes 0 and 2.
            for (int userInd = 0; userInd < p.users.Count; userInd++)
            {
                if (p.users[userInd].ID != TSSession.CurrentSession.CurrentUser.ID)
                {
                    Contact newRecord = new Contact(p.users[userInd]);
                    newRecord.Permissions = p.usersAccessMasks[userInd];
                    newRecord.DenyPermissions = p.usersDenyMasks[userInd];

                    // Reset after the permission assignments so that freshly loaded entries start
                    // out unmodified.
                    newRecord._wasChanged = false;

                    contacts.Add(newRecord);
                }
            }

            for (int groupInd = 0; groupInd < p.userGroups.Count; groupInd++)
            {
                TSUserGroup group = p.userGroups[groupInd];
                Contact newRecord = new Contact(group.Parent, group);
                newRecord.Permissions = p.userGroupsAccessMasks[groupInd];
                newRecord.DenyPermissions = p.userGroupsDenyMasks[groupInd];

                newRecord._wasChanged = false;

                groupContacts.Add(newRecord);
            }

            // External owners go into SharedUsers alongside regular users, not into SharedGroups.
            foreach (PermissionOwners.Info permOwner in p.externalUsers)
            {
                // An owner with an account is a subscriber shown by full name; without one, an
                // email contact named by its address.
                string fullName = permOwner.AccountID > 0 ? permOwner.FullName : permOwner.EMail;
                Contact con = new Contact(fullName);
                con.EMail = permOwner.EMail;
                // Prefixes the account name, e.g. account "Sales" with mail "x@y" gives
                // "Sales\x@y".
                if (permOwner.AccountName.Length > 0) con.EMail = permOwner.AccountName + '\\' + con.EMail;
                con.UserID = permOwner.UserID;
                con.type = permOwner.AccountID > 0 ? Contact.ContactType.TSSubscriber : Contact.ContactType.Email;
                con.Permissions = permOwner.AccessMask;
                con.DenyPermissions = permOwner.DenyMask;
                con.AccountID = permOwner.AccountID;
                con.AccountName = permOwner.AccountName;

                con._wasChanged = false;

                contacts.Add(con);
            }
        }

        #endregion


        protected void Initialize()
        {
        }

        public OlFolder(TSItem tsFolder) : base(tsFolder)
        {
            this.InitializeProperties();
            this.Initialize();
        }

        /// <summary>
        /// Leaves the folder unloaded (NeedLoad) so properties are fetched on first access.
        /// </summary>
        public OlFolder(DataRow row, OlFolder parent)
            : base(row, parent)
        {
            this.Initialize();
            NeedLoad = true;


            try
            {
                // The row may carry one custom property pair; only a CPName matching "FolderType"
                // (case-insensitive) is cached, and missing columns or bad values are ignored.
                if (string.Compare(Convert.ToString(row["CPName"]), folderTypePropName, StringComparison.InvariantCultureIgnoreCase) == 0)
                {
                    _folderType = (OlFolderType)Convert.ToInt32(row["CPValue"]);
                }
            }
            catch (Exception)
            {
            }
        }

        public OlFolder(TSItem tsFolder, OlFolder parent)
            : base(tsFolder, parent)
        {
            this.InitializeProperties();
            this.Initialize();
        }
            

        /// <summary>
        /// Initializes OlFolder instance by borrowed DataSet
        /// </summary>
        /// <param name="ds">Folder DataSet</param>
        public OlFolder(DataSet ds) : base(ds)
        {
            this.InitializeProperties();
            this.Initialize();
        }

        private OlFolder(OlFolder folder)
            : base(folder)
        {
            this.InitializeProperties();
        }

        /// <summary>
        /// Chains with a null parent.
        /// </summary>
        public OlFolder(int id) : this(id, null)
        {
        }

        public OlFolder(int id, OlFolder parent)
            : base(id, parent)
        {
            this.InitializeProperties();
            this.Initialize();
        }

        public OlFolder(string name, OlFolder parent)
            : base(name, parent)
        {
            // Requires a non-null parent; an existing child with this name is read in place of
            // creating a duplicate.
            bool createNewFolder = parent.Folders[name] == null;
            if (!createNewFolder)
            {
                try
                {
                    this.genFolder.Read(parent.Folders[name].ID);
                }
                catch (ItemNotExistsException)
                {
                    try
                    {
                        parent.Folders.Remove(name);
                    }
                    catch
                    {

                    }
                    createNewFolder = true;
                }
            }
            if (createNewFolder)
            {
                // Prepares a new item with this name under the parent's ID.
                this.genFolder.New();
                this.genFolder.ItemName = name;
                this.genFolder.ParentID = parent.ID;
            }
        }

        private void InitializeFilters()
        {
        }

        /// <summary>
        /// Routes refresh through InitializeProperties, which calls the base implementation
        /// directly, so the override doesn't recurse into itself.
        /// </summary>
        protected override void RefreshGenFolder()
        {
            this.InitializeProperties();
        }

        public void InitializeProperties()
        {
            if (NeedLoad)
                base.RefreshGenFolder();
        }

        private void SetCustomProps()
        {
        }

        protected void Load()
        {
            // Re-reads the item by its current ID before refreshing the properties.
            this.genFolder.Read(this.genFolder.ItemID);
            this.InitializeProperties();
            this.Initialize();
        }

        public static OlFolder GetFolder(int folderID)
        {
            // Zero is treated as no folder and returns null without a lookup.
            if (folderID == 0)
                return null;

            try
            {
                // The cast fails if createFolder returns some other folder type; that lands in the
                // general catch below.
                return (OlFolder)createFolder(folderID);
            }
            catch (ConnectionException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                // Connection failures reach the caller even when wrapped; any other failure,
                // including a wrong type, yields null.
                if (ex.InnerException is ConnectionException)
                    throw ex.InnerException;

            }
            return null;
        }
    }
}
