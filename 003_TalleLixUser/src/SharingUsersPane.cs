/*
 * Provides a Windows Forms pane that edits who a folder is shared with and what each user or group
 * may do there. Initialize must run first: it creates the Contacts table, and each list row points
 * into that table through its Tag key. Users come in through SetUser or the Add button, which can
 * look up e-mail contacts on the server. Selecting a row loads that contact's allow and deny masks
 * into the PermissionList, and the list's PermissionsChanged event writes edits back. Removing a
 * user only sets its permissions to AccessNothing and keeps it in the table. New additions,
 * removals and permission edits raise UsersChanged and set WasChanged.
 */
using System;
using TeamServer.Client.SDK;
using TeamServer.Client.OutlookItems;
using TeamServer.Configuration;
using Microsoft.Win32;
using System.Collections;
using System.Windows.Forms;
using OutShare.OlItems.Common;
using HierarchyItems;
using StringsTable;
using StringsTable.OutShare;
using System.ComponentModel;

namespace TalleLix.User
{
	public class SharingUsersPane : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Permission rows offered when Advanced is off. InitPermissions picks this set or the
		/// admin set, so Advanced must be set before Initialize.
		/// </summary>
		private static PermissionList.PermissionListEntry[] simplePermissions = new PermissionList.PermissionListEntry[]
		{				
				new PermissionList.PermissionListEntry(TSPermissions.CreateItems),  
				new PermissionList.PermissionListEntry(TSPermissions.ReadItems), 
				new PermissionList.PermissionListEntry(TSPermissions.EditAll),
                new PermissionList.PermissionListEntry(TSPermissions.DeleteAll)				
		};
		/// <summary>
		/// Permission rows offered when Advanced is on. This set adds the own-item, set-permissions
		/// and web-access entries to the four simple ones.
		/// </summary>
		private static PermissionList.PermissionListEntry[] adminPermissions = new PermissionList.PermissionListEntry[]
		{				
				new PermissionList.PermissionListEntry(TSPermissions.CreateItems), 
				new PermissionList.PermissionListEntry(TSPermissions.ReadItems), 
				new PermissionList.PermissionListEntry(TSPermissions.EditAll),
				new PermissionList.PermissionListEntry("Modify Own", TSPermissions.EditOwned),
                new PermissionList.PermissionListEntry(TSPermissions.DeleteAll),
				new PermissionList.PermissionListEntry("Delete Own", TSPermissions.DeleteOwned),
				new PermissionList.PermissionListEntry("Set Permissions (Department)", TSPermissions.SetPermissions_Department),
				new PermissionList.PermissionListEntry("Set Permissions (Service Account)", TSPermissions.SetPermissions_ServiceAccount),
				new PermissionList.PermissionListEntry("Set Web Access", TSPermissions.Set_Web_Access)
		};
		/// <summary>
		/// Deny mask restored when inherit is unchecked and no saved masks exist for that row. It
		/// is never assigned, so it keeps the enum's default value.
		/// </summary>
		private TSPermissions denyPerms_beforeSetParent;
		public TSFolder tsFolder;
        static private ImageList user_Images = null;
        /// <summary>
        /// Shared by every pane and created on first use through serverAdapter.
        /// </summary>
        static private IOshFolderAdapter _serverAdapter;
		private EventStateChangedHandler connectionHandler = null;
		private System.EventHandler permissionsChangedHandler = null;
        /// <summary>
        /// Maps each list item's Tag key to its Contact. Removed users stay here with
        /// AccessNothing, which lets a later re-add reuse the same object.
        /// </summary>
        public Hashtable Contacts = null;
        
		private bool _advanced;
		private bool _selfShow;
		
		/// <summary>
		/// Allow mask restored when inherit is unchecked and no saved masks exist for that row.
		/// InitPermissions resets it to ViewFreeBusy for calendars or ReadItems otherwise.
		/// </summary>
		private TSPermissions allowPerms_beforeSetParent = TSPermissions.ReadItems;
		/// <summary>
		/// Maps a list item's Tag to a two-element array of allow then deny masks. The masks are
		/// captured when inherit is checked, so that unchecking can restore them.
		/// </summary>
		private Hashtable permsBeforeSetParent = new Hashtable();

		private bool wasChanged = false; // share access list wasChanged
		// holds ID of the administrators user group required to remove user at runtime
		private int administratorsUG_ID = 0; 

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.CheckBox c_cb_inherit;
		public PermissionList c_permissions;
		private System.Windows.Forms.Button c_btnRemoveUser;
		private System.Windows.Forms.Button c_brnAddUser;
		public System.Windows.Forms.ListView c_listUsers;
		private System.Windows.Forms.ColumnHeader columnUser;
		private System.Windows.Forms.ColumnHeader columnPermissions;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ToolTip toolTip1;
		
		#region Static members

		/// <summary>
		/// Builds the shared image list once. The keys here must match the strings that imageKey
		/// returns.
		/// </summary>
		public static ImageList User_Images
		{
			get
			{
                if (user_Images == null)
                {
                    user_Images = new ImageList();

                    user_Images.Images.Add("internalUser", IconResources.internalUser);
                    user_Images.Images.Add("externalUser", IconResources.externalUser);
                    user_Images.Images.Add("unknownUser", IconResources.unknownUser);
                    user_Images.Images.Add("groups", IconResources.groups);
                }
					
				return user_Images;
			}
		}

        /// <summary>
        /// Gives the folder as an OlFolder, or null when tsFolder is another TSFolder type.
        /// </summary>
        private OlFolder olFolder
        {
            get { return tsFolder is OlFolder ? (OlFolder)tsFolder : null; }
       }
		#endregion

        public static IOshFolderAdapter serverAdapter
        {
			get
			{
                if (_serverAdapter == null)
                    _serverAdapter = (IOshFolderAdapter)TeamServer.Classes.Factory.ClassFactory.GetRemoteDataAdapter(3);
				return _serverAdapter;
			}
		}

        public OutShareUsersPane.ViewType ViewType = OutShareUsersPane.ViewType.view_both;

		#region constructor
        public SharingUsersPane()
        {
            InitializeComponent();
            c_listUsers.SmallImageList = User_Images;

            // setup event handlers for componets
            permissionsChangedHandler = new System.EventHandler(this.c_permissions_PermissionsChanged);
            // Removing the handler before adding it makes sure it is never subscribed twice.
            c_permissions.PermissionsChanged -= permissionsChangedHandler;
            c_permissions.PermissionsChanged += permissionsChangedHandler;

            // When there is no session at all, the Add button stays enabled.
            if (TSSession.CurrentSession != null && TSSession.CurrentSession.ConnectionState != ConnectionStateEnum.stateOnline)
            {
                c_brnAddUser.Enabled = false;
            }
            connectionHandler = new EventStateChangedHandler(TSSession_ConnectionStateChanged);
            // TSSession.ConnectionStateChanged is static, so the session holds this pane through
            // the handler until Dispose removes it.
            TSSession.ConnectionStateChanged -= connectionHandler;
            TSSession.ConnectionStateChanged += connectionHandler;
        }
		#endregion

		#region public properties
		public bool Advanced
		{
			get
			{
				return _advanced;
			}
			set
			{
				// Turns on deny editing, shows the inherit box and limits the contact picker to
				// users. Turning Advanced off hides the box again but does not restore ViewType.
				c_permissions.EnableDeny = value;
				c_cb_inherit.Visible = value;
                if (value) ViewType = OutShareUsersPane.ViewType.view_users;
				_advanced = value;
			}
		}

		public bool SelfShow
		{
			get
			{
				return _selfShow;
			}
			set{ _selfShow = value;}
		}

		public bool InheritFromParent
		{
			get
			{
				// Only shows or hides the checkbox and never reads or changes its checked state.
				return c_cb_inherit.Visible;
			}
			set
			{
				c_cb_inherit.Visible = value;
			}
		}

		public bool WasChanged
		{
			get{return wasChanged;}
		}
		/// <summary>
		/// Guards c_cb_inherit_Click. It is false while the selection handler sets Checked in code,
		/// so only user clicks change permissions.
		/// </summary>
		private bool c_cb_inherit_ok = true;
		#endregion

		#region public methods

        public event EventHandler UsersChanged;
        private void OnUsersChanged()
        {
            // Sets the flag before notifying, so listeners that read WasChanged already see true.
            wasChanged = true;
            if (null != UsersChanged)
            {
                UsersChanged(this, null);
            }
        }
        public void Reset()
		{
			// Does nothing on a pane that is not initialized or was already reset. Otherwise it
			// drops the table so that Initialize can rebuild it.
			if(Contacts == null)
				return;
			Contacts = null;
			c_listUsers.Items.Clear();
			wasChanged = false;
		}
		protected Contact SelectedContact
		{
			get
			{
				// Follows the first selected row's Tag into Contacts. It gives null when nothing
				// is selected.
				return c_listUsers.SelectedItems.Count == 0 ? null : (Contact)Contacts[c_listUsers.SelectedItems[0].Tag];
			}
		}
		#region events
		/// <summary>
		/// Fired by the permission editor. It copies both masks onto the selected contact and
		/// updates that row's Permissions column. With nothing selected the edit is ignored.
		/// </summary>
		private void c_permissions_PermissionsChanged(object sender, System.EventArgs e)
		{
			Contact c = SelectedContact;
			if(c == null)
				return;
			c.Permissions = (TSPermissions)this.c_permissions.AllowPermissions;
			c.DenyPermissions = (TSPermissions)this.c_permissions.DenyPermissions;
            // modify permissions item in the list
            c_listUsers.SelectedItems[0].SubItems[1].Text = c.StringPermissions;
			wasChanged = true;
            OnUsersChanged();
		}
		#endregion

		public void Initialize(bool isCalendar)
		{
			// Any contacts added before are discarded here.
			Contacts = new Hashtable();
			// cache Administrators User Group ID
			administratorsUG_ID = 0;
			if (TSSession.CurrentSession != null && TSSession.CurrentSession.Administration != null)
			{
				TSUserGroup ug = TSSession.CurrentSession.Administration.UserGroups.GetByType(TSUserGroup.GroupTypesEnum.typeAdministrators);
				if(ug != null)
					administratorsUG_ID = ug.ID;
			}

			// Any failure to find the Administrators group, including no session, ends setup with
			// an exception. Remove depends on this ID to protect that group.
			if(administratorsUG_ID == 0)
				throw new Exception("Session is not established or unable to retrieve administrators user group.");
			this.c_listUsers.SelectedIndexChanged +=new EventHandler(c_listUsers_SelectedIndexChanged);
			InitPermissions(isCalendar);

		}

		private void InitPermissions(bool isCalendar)
		{
			// In calendar mode the editor gets one more row than the chosen set. For example, the
			// four simple entries become five, with "View Free/Busy" at index 0 and the rest
			// shifted down by one.
			PermissionList.PermissionListEntry[] perms = Advanced ? adminPermissions : simplePermissions;
			if(isCalendar)
			{
				PermissionList.PermissionListEntry[] perms2 = new PermissionList.PermissionListEntry[perms.Length+1];
				perms.CopyTo(perms2, 1);
				perms2[0] = new PermissionList.PermissionListEntry("View Free/Busy", TSPermissions.ViewFreeBusy);
				perms = perms2;
			}
			this.c_permissions.Initialize(perms, 0, 0);
			allowPerms_beforeSetParent = isCalendar ? TSPermissions.ViewFreeBusy : TSPermissions.ReadItems;
			
		}

		~SharingUsersPane()
		{
			TSSession.ConnectionStateChanged -= connectionHandler;
		}

		void TSSession_ConnectionStateChanged(ConnectionStateEnum state)
		{
			// Any state other than online disables every child control. Reconnecting enables them
			// again.
			bool enable = (state == ConnectionStateEnum.stateOnline) ;
			foreach(Control c in this.Controls)
				c.Enabled = enable;
			c_brnAddUser.Enabled = enable;
			c_btnRemoveUser.Enabled = enable;
			c_listUsers.Enabled = enable;
		}

		#region Users and groups processing
		/// <summary>
		/// Needs Initialize to have run. The result is true when the table is empty or every
		/// contact, removed ones included, has AccessNothing.
		/// </summary>
		public bool IsEmpty()
		{
			foreach(object key in Contacts.Keys)
				if (((Contact)Contacts[key]).Permissions != TSPermissions.AccessNothing)
					return false;
			return true;
		}
		public void SetUser(TSUser user, TSPermissions allowMask, TSPermissions denyMask)
		{
            Contact c = new Contact(user, allowMask, denyMask);
			// Uses the contact's ID as the table key.
			SetUser(c, c.ID);
		}
		// set user using Contact name
		// key used in adding item to hashtable must be unique and is defined by caller
		public void SetUser(Contact contact, string key)
		{
			// A key that is already present is ignored, and the earlier contact and row are kept.
			if(Contacts.ContainsKey(key))
				return;

			// The contact is stored even when it is not listed, so later adds with the same key
			// find it.
			Contacts.Add(key, contact);

			// If we added user with no Access Flags on (members of Owner's group) don't add him to the list
			if ( contact.Permissions == TSPermissions.AccessNothing)
				return;

			AddItem(contact, key);
		}

        /// <summary>
        /// Turns one server row into a contact. With an empty Domain, the given contact gets the
        /// row's ItemID and is returned as is. If the domain matches the session's administration
        /// name and that user exists, a Contact built from the TSUser is returned. Otherwise a new
        /// domain contact is made whose name comes from FullName, else the contact's name, else its
        /// e-mail.
        /// </summary>
        private Contact updateContact(Contact contact, System.Data.DataRow row)
        {
            // Both the empty check and the comparison with Administration.Name use this
            // upper-cased domain.
            string domainName = Convert.ToString(row["Domain"]).ToUpper();
            Contact retVal = null;
            if (domainName == null || domainName.Length == 0)
            {
                contact.UserID = Convert.ToInt32(row["ItemID"]);
                return contact;
            }
            if (TSSession.CurrentSession.Administration.Name == domainName)
            {
                TSUser u = TSSession.CurrentSession.Administration.Users.GetByID(Convert.ToInt32(row["ItemID"]));
                if (u != null)
                {
                    retVal = new Contact(u);
                    return retVal;
                }

            }

            retVal = new Contact(domainName, contact);
            // If we taken fullname from the server - use it.
            // Otherwise use contact name
            if (Convert.ToString(row["FullName"]).Length == 0)
                retVal.Name = contact.Name;
            else retVal.Name = Convert.ToString(row["FullName"]);
            // if we still don't have a name see if we have retrived Email address
            if (retVal.Name.Length == 0) retVal.Name = retVal.EMail;
            retVal.UserID = Convert.ToInt32(row["ItemID"]);
            return retVal;

        }

        /// <summary>
        /// Opens the contact picker and adds each returned entry. E-mail contacts are first
        /// resolved on the server, and each matching account may become its own row. The last row
        /// added or found ends up selected, and any exception shows one retrieval-error message.
        /// </summary>
        public void c_brnAddUser_Click(object sender, System.EventArgs e)
        {
            try
            {
                Hashtable users;     
                if (Advanced)
                {
                    users = SelectContactForm_withImport.SelectContacts((Form)this.ParentForm, Advanced, SelfShow, ViewType);
                }
                else
                {
                    users = SelectContactForm.SelectContacts((Form)this.ParentForm, Advanced, SelfShow, ViewType);
                }
                
                if(users == null)
                {
                    return;
                }
                int addedItem = -1; // index of last added item
                // Once the user picks No in the skip dialog, later e-mail contacts with no address
                // are skipped without asking again.
                bool skipUsersWithoutEmail = false;
                foreach (object users_enum in users.Keys)
                {
                    string key = users_enum.ToString();

                    Contact contact = (Contact)users[users_enum];
                    if (contact.type == Contact.ContactType.ctEmail)
                    {
                        if (contact.EMail == null || contact.EMail.Trim().Length == 0)
                        {
                            if (skipUsersWithoutEmail)
                                continue;
                            else
                            {
                                // Yes skips only this contact and No skips all later ones as well.
                                // Any other result breaks out of the foreach and leaves the
                                // remaining picked contacts unprocessed.
                                switch (SkipDlg.Show((Form)this.ParentForm, String.Format(IconResources.IDD_SHARINGPANE_NOEMAIL, contact.Name)))
                                {
                                    case DialogResult.Yes:
                                        continue;
                                    case DialogResult.No:
                                        skipUsersWithoutEmail = true;
                                        continue;
                                }
                                break;
                            }
                        }
                    }

                    // Keys not in the table mean a new contact. A key that is already there, even
                    // one removed earlier, goes to the reactivation branch below.
                    if (Contacts[key] == null)
                    {
                        OnUsersChanged();
                        if (contact.type == Contact.ContactType.ctEmail)
                        {
                            // try to retrieve user name from server by email                        
                            System.Data.DataTable usersFromServer = null;
                            // On success the break leaves the loop without a prompt. Any exception
                            // shows a Retry/Cancel box, and Cancel leaves usersFromServer null, so
                            // this contact is skipped.
                            do
                            {
                                try
                                {
                                    usersFromServer = serverAdapter.GetUsersByEmail(contact.EMail);
                                    break;
                                }
                                catch (TeamServer.Interfaces.ConnectionException)
                                {
                                }
                                catch (System.Exception exc) 
                                {
                                    TeamServer.Logger.TSLogger.LogError("SharingUsersPane.SetUser. GetUsersByEmail", exc);
                                }
                            }
                            while (MessageBox.Show(this.ParentForm, 
                                (IconResources.IDD_SHARINGPANE_ERRCONTACT), this.ParentForm.Text, 
                                MessageBoxButtons.RetryCancel) == DialogResult.Retry);

                            if (usersFromServer == null) continue;
                            if (usersFromServer.Rows.Count > 0)
                            {
                                bool hasCurrentUser = false;
                                foreach (System.Data.DataRow row in usersFromServer.Rows)
                                {
                                    Contact ct = updateContact(contact, row);
                                    bool addItemToList = true;
                                    // Rows for the signed-in user are never listed, since a folder
                                    // cannot be shared with oneself.
                                    if (ct.UserID == ((TSUser)TSSession.CurrentSession.CurrentUser).ID)
                                    {
                                        hasCurrentUser = true;
                                        continue;
                                    }
                                    // The user ID alone is the key if that key is already in the
                                    // table, or the ID followed by the row's Domain otherwise. For
                                    // example, ID 42 becomes "42" when "42" exists, or 42 plus the
                                    // domain text when it does not.
                                    key = ct.UserID.ToString();
                                    if (null != Contacts[ct.UserID.ToString()])
                                    {
                                        key = ct.UserID.ToString();
                                    }
                                    else
                                        key += Convert.ToString(row["Domain"]);
                                    if (Contacts[key] != null)
                                    {
                                        // An existing entry that still has access is not listed
                                        // twice. A removed one gets the new permissions back and
                                        // is listed again.
                                        if (((Contact)Contacts[key]).Permissions != TSPermissions.AccessNothing)
                                        {
                                            addItemToList = false;
                                        }
                                        else
                                            ((Contact)Contacts[key]).Permissions = ct.Permissions;
                                        ((Contact)Contacts[key]).type = ct.type;
                                    }
                                    else
                                        Contacts.Add(key, ct);
                                    // If we added user with no Access Flags on (members of Owner's group) don't add him to the list
                                    if (addItemToList)
                                    {
                                        ListViewItem lvi = AddItem(ct, key);
                                        addedItem = lvi.Index;
                                    }
                                }
                                // When the only match is the signed-in user, a message is shown
                                // and the method returns. That skips any later picked contacts and
                                // the final selection and sort.
                                if (usersFromServer.Rows.Count == 1)
                                {
                                    if (hasCurrentUser)
                                    {
                                        MessageBox.Show(this.ParentForm, IconResources.ERR_CANNOT_SHARE_FOLDER_TO_SELF,
                                            this.ParentForm.Text);
                                        return;
                                    }
                                }
                                if (usersFromServer.Rows.Count > 1)
                                {
                                    MessageBox.Show(this, String.Format(IconResources.IDD_EMAIL_HAS_MORE_THAN_ONE_USER,
                                        contact.EMail),
                                        this.ParentForm.Text);
                                }
                                // all contact items from server have been processed
                                contact = null;
                            }
                        }
                    	if(contact != null)
                    	{
                            Contacts.Add(key, contact);

                            ListViewItem lvi = AddItem(contact, key);
                            addedItem = lvi.Index;
                        }
                    }
                    else
                    {
                        // If user already exists in the share list it was not
                        // removed from there when user pressed Remove - simply permissions were set to zero 
                        // so keep the same object to preserve this history
                        Contact retContact = (Contact)Contacts[key];
                        // user selected particular user that was not added to this folder
                        // we cannot call AddUser because it will reset the username, which is already stored
                        if (retContact.Permissions == TSPermissions.AccessNothing)
                        {
                            retContact.Permissions = (TSPermissions)TSPermissions.ReadItems;
                            AddItem(retContact, key);
                        }
                        // Finds the existing row by its display text so it can be selected below.
                        addedItem = c_listUsers.FindItemWithText(retContact.ToString()).Index;
                    }

                }
                if (addedItem >= 0)
                {
                    c_listUsers.SelectedIndices.Clear();
                    // as the new item has to get selected - simulate the click
                    this.c_listUsers.SelectedIndices.Add(addedItem);
                }
                // Re-applies ascending order after the additions, even if a column click had left
                // it descending.
                c_listUsers.Sorting = SortOrder.Ascending;
            }
            catch(Exception)
            {
                MessageBox.Show(IconResources.ERR_RETRIEVING_USER_FROM_SERVER, IconResources.IDD_WRN_CAPTION);
            }
		}
		private ListViewItem AddItem(Contact c, object key)
		{
			// The image key depends on the contact type. An empty key leaves the row without an
			// icon.
			ListViewItem l = new ListViewItem(c.ToString(), imageKey(c));
			// The Tag holds the table key, which is how every handler finds the Contact for a row.
			l.Tag = key;
			l.SubItems.Add(c.StringPermissions);
			this.c_listUsers.Items.Add(l);
            return l;
		}
		#endregion

		#region buttons event handlers
		/// <summary>
		/// Asks for confirmation and then removes the selected rows. Each removed contact stays in
		/// Contacts with AccessNothing so that a later add can reuse it. The Administrators group
		/// is refused both in the single check and again inside the loop for multi-selection.
		/// </summary>
		private void c_btnRemoveUser_Click(object sender, System.EventArgs e)
		{
			if(c_listUsers.SelectedItems.Count == 0)
				return;

			if(c_listUsers.SelectedItems.Count == 1)
			{
				ListViewItem li = c_listUsers.SelectedItems[0];
				Contact contact = (Contact)Contacts[li.Tag];
				// check if user group to be removed is the administrators group
				if(contact.type == Contact.ContactType.ctUserGroup && Convert.ToInt32(contact.ID) == administratorsUG_ID)
				{
					MessageBox.Show(this.ParentForm, "User group of type Administrators cannot be removed from the list.", this.ParentForm.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return;
				}

				if(MessageBox.Show(this, String.Format(IconResources.IDD_WRN_REMOVEUSER, ((Contact)Contacts[li.Tag]).Name), this.ParentForm.Text, MessageBoxButtons.YesNo,
					MessageBoxIcon.Exclamation) == DialogResult.No)
					return;
			}
            else if (MessageBox.Show(this, String.Format(IconResources.IDD_WRN_REMOVEUSERS, c_listUsers.SelectedItems.Count), this.ParentForm.Text, MessageBoxButtons.YesNo,
                MessageBoxIcon.Exclamation) == DialogResult.No)
                return;

			int newSelection = -1;
			foreach(ListViewItem li in c_listUsers.SelectedItems)
			{
				Contact contact = (Contact)Contacts[li.Tag];

				// check if user group to be removed is the administrators group
				if(contact.type == Contact.ContactType.ctUserGroup && Convert.ToInt32(contact.ID) == administratorsUG_ID)
				{
					MessageBox.Show("User group of type Administrators cannot be removed from the list.", this.ParentForm.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					continue;
				}
				// The next selection is the removed row's index minus one, clamped to 0 while rows
				// remain. For example, removing index 3 selects 2, removing index 0 or 1 selects
				// 0, and removing the last row leaves -1, so nothing is selected.
				newSelection = li.Index;
				c_listUsers.Items.Remove(li);
				if((newSelection -= 1) <= 0 && c_listUsers.Items.Count > 0)
					newSelection = 0;
				// Setting permissions to zero, rather than deleting the entry, is what marks the
				// user as removed.
				contact.Permissions = (TSPermissions)TSPermissions.AccessNothing;
			}

			// select user near the one removed
			this.c_listUsers.SelectedIndices.Clear();
			if(newSelection >= 0)
				this.c_listUsers.SelectedIndices.Add(newSelection);

            OnUsersChanged();
		}

		/// <summary>
		/// No selection clears and disables the editor. A multi-selection does the same unless the
		/// editor is already disabled. A single selection loads that contact, sets the inherit box
		/// without triggering its handler, and allows deny editing only in Advanced mode for
		/// non-group contacts.
		/// </summary>
		private void c_listUsers_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(c_listUsers.SelectedItems.Count == 0)
			{
				c_permissions.Enabled = false;
				c_permissions.SetPermissions("", TSPermissions.AccessNothing, TSPermissions.AccessNothing);
			}
			else if(c_listUsers.SelectedItems.Count > 1)
			{
				if(!c_permissions.Enabled)
					return;
				c_permissions.SetPermissions("", TSPermissions.AccessNothing, TSPermissions.AccessNothing);
				c_permissions.Enabled = false;
				c_cb_inherit.Enabled = false;
			}
			else
			{
				c_permissions.Enabled = true;
				ListViewItem li = c_listUsers.SelectedItems[0];
				Contact contact = (Contact)Contacts[li.Tag];

				c_cb_inherit.Enabled = false;
				c_permissions.SetPermissions(contact.Name, contact.Permissions, contact.DenyPermissions);
                c_cb_inherit_ok = false;
                // A contact whose allow mask has the Inherit bit gets the box checked and the
                // editor locked.
                if (((int)contact.Permissions & (int)TSPermissions.Inherit) != 0)
                {
                    c_cb_inherit.Checked = true;
                    c_permissions.Enabled = false;
                }
                else
                {
                    c_cb_inherit.Checked = false;
                    c_permissions.Enabled = true;
                }
                c_cb_inherit.Enabled = true;
                c_cb_inherit_ok = true;
				c_permissions.EnableDeny =  Advanced && (contact.type != Contact.ContactType.ctUserGroup);
			}
		}

		/// <summary>
		/// Wired to CheckedChanged. Checking saves the editor's current masks and replaces the
		/// contact's masks with Inherit combined with the parent folder's allow and deny entries
		/// for this contact. Unchecking restores the saved masks, or the defaults if none were
		/// saved.
		/// </summary>
		private void c_cb_inherit_Click(object sender, System.EventArgs e)
		{
			if(!c_cb_inherit_ok)
				return;
			if(this.c_listUsers.SelectedItems.Count == 0)
				return;

			ListViewItem li = this.c_listUsers.SelectedItems[0];
			Contact contact = (Contact)Contacts[li.Tag];
			c_permissions.Enabled = !c_cb_inherit.Checked;
			
			if(this.c_cb_inherit.Checked)
			{
                permsBeforeSetParent[li.Tag] = new TSPermissions[] { (TSPermissions)c_permissions.AllowPermissions, (TSPermissions)c_permissions.DenyPermissions };
				// Needs a session and a tsFolder with a parent. The contact ID is parsed as an
				// integer for the access-control lookup.
				contact.Permissions = (TSPermissions)(TSPermissions.Inherit | TSSession.CurrentSession.AccessControl.Get(Convert.ToInt32(contact.ID), tsFolder.Parent.ID, PermissionType.ptAllow));
				contact.DenyPermissions = (TSPermissions)(TSPermissions.Inherit | TSSession.CurrentSession.AccessControl.Get(Convert.ToInt32(contact.ID), tsFolder.Parent.ID, PermissionType.ptDeny));
                contact._wasChanged = true;
				c_permissions.DenyPermissions	= (int)contact.DenyPermissions;
                c_permissions.AllowPermissions = (int)contact.Permissions;

			}
			else
			{
				TSPermissions[] saved = (TSPermissions[])permsBeforeSetParent[li.Tag];
				contact.Permissions = saved != null ? saved[0] : allowPerms_beforeSetParent;
				contact.DenyPermissions = saved != null ? saved[1] : denyPerms_beforeSetParent;
                contact._wasChanged = true;
                c_permissions.DenyPermissions = (int)contact.DenyPermissions;
                c_permissions.AllowPermissions = (int)contact.Permissions;

			}
			
			// modify permissions item in the list
			this.c_listUsers.SelectedItems[0].SubItems[1].Text = contact.StringPermissions;
			
			OnUsersChanged();
		}
		#endregion

		#region sort
		public int compareAscending(String c1, String c2)
		{
			return c1.CompareTo(c2);
		}
		public int compareDescending(String c1, String c2)
		{	
			return c2.CompareTo(c1);
		}
		bool domainAscending = false;
		/// <summary>
		/// Only the first column sorts. Clicks alternate between descending and ascending, starting
		/// with descending. The flag flips on every click, including clicks on other columns.
		/// </summary>
		private void c_listUsers_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
		{
			try
			{
				int column = e.Column;

				if(column == 0)
				{
					if(domainAscending)
						c_listUsers.Sorting = SortOrder.Ascending;
					else
						c_listUsers.Sorting = SortOrder.Descending;
				}
			}
			catch{}
			domainAscending = !domainAscending;
		}
		#endregion
		#endregion

		#region private methods

		/// <summary>
		/// Chooses the User_Images key for the contact's type.
		/// </summary>
		private string imageKey(Contact contact)
		{
			switch(contact.type)
			{
				case TeamServer.Client.OutlookItems.Contact.ContactType.ctUserGroup:
                    return "groups";
				case TeamServer.Client.OutlookItems.Contact.ContactType.ctEmail:
                    return "unknownUser";
				case TeamServer.Client.OutlookItems.Contact.ContactType.ctExternalUser:
                    return "externalUser";
				case Contact.ContactType.ctUser:
                    return "internalUser";
				default:
					return String.Empty;
			}
		}

		private void SharingUsersPane_SizeChanged(object sender, System.EventArgs e)
		{
			// Keeps the user column 97 pixels narrower than the list. For example, a list width of
			// 316 gives 219.
			columnUser.Width = c_listUsers.Width - 97;
		}
		#endregion

		#region Component Designer generated code

		protected override void Dispose(bool disposing)
		{
			if(disposing)
				TSSession.ConnectionStateChanged -= connectionHandler;
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.label1 = new System.Windows.Forms.Label();
			this.c_cb_inherit = new System.Windows.Forms.CheckBox();
			this.c_btnRemoveUser = new System.Windows.Forms.Button();
			this.c_brnAddUser = new System.Windows.Forms.Button();
			this.c_listUsers = new System.Windows.Forms.ListView();
			this.columnUser = new System.Windows.Forms.ColumnHeader();
			this.columnPermissions = new System.Windows.Forms.ColumnHeader();
			this.label2 = new System.Windows.Forms.Label();
			this.c_permissions = new PermissionList();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(0, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(100, 23);
			this.label1.TabIndex = 0;
			this.label1.Text = "label1";
			// 
			// c_cb_inherit
			// 
			this.c_cb_inherit.AutoSize = true;
			this.c_cb_inherit.Location = new System.Drawing.Point(9, 165);
			this.c_cb_inherit.Name = "c_cb_inherit";
			this.c_cb_inherit.Size = new System.Drawing.Size(111, 17);
			this.c_cb_inherit.TabIndex = 15;
			this.c_cb_inherit.Text = "Inherit from parent";
			this.toolTip1.SetToolTip(this.c_cb_inherit, "Inherit all permissions set for parent folder");
			this.c_cb_inherit.UseVisualStyleBackColor = true;
			this.c_cb_inherit.Visible = false;
			this.c_cb_inherit.CheckedChanged += new System.EventHandler(this.c_cb_inherit_Click);
			// 
			// c_btnRemoveUser
			// 
			this.c_btnRemoveUser.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.c_btnRemoveUser.Location = new System.Drawing.Point(246, 161);
			this.c_btnRemoveUser.Name = "c_btnRemoveUser";
			this.c_btnRemoveUser.Size = new System.Drawing.Size(80, 23);
			this.c_btnRemoveUser.TabIndex = 13;
			this.c_btnRemoveUser.Text = "Remove";
			this.c_btnRemoveUser.Click += new System.EventHandler(this.c_btnRemoveUser_Click);
			// 
			// c_brnAddUser
			// 
			this.c_brnAddUser.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.c_brnAddUser.Location = new System.Drawing.Point(160, 161);
			this.c_brnAddUser.Name = "c_brnAddUser";
			this.c_brnAddUser.Size = new System.Drawing.Size(80, 23);
			this.c_brnAddUser.TabIndex = 12;
			this.c_brnAddUser.Text = "Add...";
			this.c_brnAddUser.Click += new System.EventHandler(this.c_brnAddUser_Click);
			// 
			// c_listUsers
			// 
			this.c_listUsers.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.c_listUsers.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
				this.columnUser,
				this.columnPermissions});
			this.c_listUsers.FullRowSelect = true;
			this.c_listUsers.HideSelection = false;
			this.c_listUsers.Location = new System.Drawing.Point(9, 27);
			this.c_listUsers.Name = "c_listUsers";
			this.c_listUsers.Size = new System.Drawing.Size(316, 129);
			this.c_listUsers.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.c_listUsers.TabIndex = 11;
			this.c_listUsers.UseCompatibleStateImageBehavior = false;
			this.c_listUsers.View = System.Windows.Forms.View.Details;
			this.c_listUsers.SelectedIndexChanged += new System.EventHandler(this.c_listUsers_SelectedIndexChanged);
			this.c_listUsers.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.c_listUsers_ColumnClick);
			// 
			// columnUser
			// 
			this.columnUser.Text = "User Name";
			this.columnUser.Width = 236;
			// 
			// columnPermissions
			// 
			this.columnPermissions.Text = "Permissions";
			this.columnPermissions.Width = 75;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(11, 11);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(60, 13);
			this.label2.TabIndex = 10;
			this.label2.Text = "Share with:";
			// 
			// c_permissions
			// 
			this.c_permissions.AllowPermissions = 0;
			this.c_permissions.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.c_permissions.DenyPermissions = 0;
			this.c_permissions.Location = new System.Drawing.Point(9, 195);
			this.c_permissions.Name = "c_permissions";
			this.c_permissions.Size = new System.Drawing.Size(318, 140);
			this.c_permissions.TabIndex = 14;
			// 
			// SharingUsersPane
			// 
			this.Controls.Add(this.c_cb_inherit);
			this.Controls.Add(this.c_permissions);
			this.Controls.Add(this.c_btnRemoveUser);
			this.Controls.Add(this.c_brnAddUser);
			this.Controls.Add(this.c_listUsers);
			this.Controls.Add(this.label2);
			this.Name = "SharingUsersPane";
			this.Size = new System.Drawing.Size(336, 348);
			this.SizeChanged += new System.EventHandler(this.SharingUsersPane_SizeChanged);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

	}
}
