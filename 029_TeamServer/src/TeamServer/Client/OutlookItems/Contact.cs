using System;
using TeamServer.Client.SDK;
using TeamServer.Configuration;

namespace TeamServer.Client.OutlookItems
{
    /// <summary>
    /// A sharing recipient, which can be a user, group, contact or server contact, with allow and
    /// deny permission masks.
    /// </summary>
    public class Contact
    {
        #region public structures
        public enum ContactType { user, group, contact, server_contact, DomainMember = user, ExternalUser = server_contact,
            TS_USER = user, TS_GROUP = group, OUTSIDE_USER = server_contact, BAD_EMAIL = contact,
            // Names that the synchronization and sharing wizard (042) uses: a user of the server
            // directory, an Outlook contact not (yet) known on the server, a group, an external user
            Local = user, User = user, Outsource = contact, Pending = contact, Group = group, External = server_contact };
        #endregion

        #region private data members
        private string _name;
        private string _email;
        private string _occupation;
        private string _displayName;
        private int _userID;
        private int _accountID;
        private string _account;
        public string _entryID;
        public string _storeID;
        public bool _wasChanged;

        private ContactType _type;
        public TSPermissions _permissions;
        public TSPermissions _denyPermissions;

        private OutlookProvider.ContactItem olContact;
        private Redemption.SafeContactItem _sci;
        #endregion

        #region public data members
        public Object Tag;
        public int AccountID
        {
            get { return _accountID; }
            set { _accountID = value; }
        }

        public string AccountName
        {
            get { return _account; }
            set { _account = value; }
        }

        private Redemption.SafeContactItem safeContact
        {
            get
            {
                if (_sci == null)
                    _sci = new Redemption.SafeContactItemClass();
                return _sci;
            }
        }

        /// <summary>
        /// Deny wins over allow. If READ is both allowed and denied, READ is not shown.
        /// </summary>
        public string StringPermissions
        {
            get
            {
                TSPermissions permissions = this.Permissions & (~this.DenyPermissions);

                return TSCommon.PermissionsToString(permissions);
            }
        }

        /// <summary>
        /// Also true for groups, because the group constructor stores the group ID in _userID.
        /// </summary>
        public bool IsUser
        {
            get
            {
                return _userID != 0;
            }
        }

        /// <summary>
        /// _wasChanged is set only when the value actually differs, and it is never cleared here.
        /// </summary>
        public TSPermissions Permissions
        {
            get { return _permissions; }
            set { if (_permissions != value) _wasChanged = true; _permissions = value; }
        }

        public TSPermissions DenyPermissions
        {
            get { return _denyPermissions; }
            set { if (_denyPermissions != value) _wasChanged = true; _denyPermissions = value; }
        }

        public ContactType type
        {
            get { return this._type; }
            set { this._type = value; }
        }

        public string EMail
        {
            get { return _email; }
            set { _email = value; }
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public string Occupation
        {
            get { return _occupation; }
            set { _occupation = value; }
        }

        public string DisplayName
        {
            get { return _displayName; }
            set { _displayName = value; }
        }
        /// <summary>
        /// The numeric user or group ID when there is one, otherwise the Outlook entry ID.
        /// </summary>
        public string ID
        {
            get
            {
                if (_userID != 0)
                    return System.Convert.ToString(_userID);
                else
                    return _entryID;
            }
        }

        public int UserID
        {
            get { return _userID; }
            set { _userID = value; }
        }
        #endregion

        #region constructors
        /// <summary>
        /// The e-mail is qualified as "account\email" and the account is recorded. Because of the
        /// chained constructor, the type is server_contact.
        /// </summary>
        public Contact(string account, Contact c)
            : this(c)
        {
            _email = account + "\\" + c._email;
            _account = account;
        }
        /// <summary>
        /// Always produces a server_contact marked as changed, whatever type the source had.
        /// </summary>
        public Contact(Contact c)
        {
            this._name = c._name;
            this._occupation = c._occupation;
            this._email = c._email;
            this._userID = c._userID;
            this._accountID = c._accountID;
            this._account = c._account;
            this._entryID = c._entryID;
            this._storeID = c._storeID;

            Permissions = c.Permissions;
            DenyPermissions = c.DenyPermissions;

            this._type = ContactType.server_contact;
            _wasChanged = true;
        }

        public Contact(string name)
        {
            this._name = name;
            this._occupation = "";
            this._email = "";
            this._userID = 0;
            this._accountID = 0;
            this._entryID = "";

            Permissions = TSPermissions.Read;

            this._type = ContactType.contact;
            _wasChanged = true;
        }

        public Contact(TSAccount account, TSUserGroup group)
        {
            this._name = group.Name;
            this._occupation = group.Description;

            Permissions = TSPermissions.Read;

            this._userID = group.ID;
            this._account = account.Name;
            this._type = ContactType.group;
            _wasChanged = true;
        }

        /// <summary>
        /// The type is never assigned here, so it keeps the enum default, which is user.
        /// </summary>
        public Contact(TSUser user)
        {
            this._email = user.EMail;
            this._name = user.FullName;
            this._userID = user.ID;
            this._occupation = user.Occupation;
            this._accountID = TSSession.CurrentSession.Administration.ID;
            this._entryID = "";

            Permissions = TSPermissions.Read;
            _wasChanged = true;
        }


        public Contact(TSUser user, TSPermissions allowP, TSPermissions denyP)
        {
            this._email = user.EMail;
            this._name = user.FullName;
            this._userID = user.ID;
            this._occupation = user.Occupation;
            this._accountID = TSSession.CurrentSession.Administration.ID;
            this._entryID = "";

            Permissions = allowP;
            DenyPermissions = denyP;
            type = ContactType.user;
            // Reset after the property setters, because contacts loaded with existing permissions
            // start out unchanged.
            _wasChanged = false;
        }

        /// <summary>
        /// _wasChanged is left to the Permissions setter, so it becomes true only if READ differs
        /// from the default mask.
        /// </summary>
        public Contact(string Name, string StoreID, string EntryID)
        {
            this._name = Name;
            Permissions = TSPermissions.Read;
            _storeID = StoreID;
            _entryID = EntryID;
            type = ContactType.contact;
        }
        #endregion

        /// <summary>
        /// Groups are shown as "account\name". Others are shown as "name (email);occupation", with
        /// empty parts left out.
        /// </summary>
        public override String ToString()
        {
            if (type == ContactType.group)
                return _account + "\\" + _name;

            string r = _name;
            if (!String.IsNullOrEmpty(_email)) r += " (" + _email + ")";
            if (!String.IsNullOrEmpty(_occupation)) r += ";" + _occupation;

            return r;
        }

        internal void SetTalleLixUser(int[] p)
        {

        }
    }
}
