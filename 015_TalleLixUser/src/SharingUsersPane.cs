/*
 * Shows the users and groups a folder is shared with in a list, with a permission editor for the
 * selected entry, and writes the edits back to the folder. One of the Initialize overloads fills
 * Contacts first: from the folder's shared users (fetched from the server when missing), from a
 * table passed in, or empty. MergeContacts then folds in further tables. Add, Remove, the editor
 * and the inherit box change Contact objects in Contacts, mirror them into list rows and set
 * wasChanged. UpdateFolder copies those masks into the folder's SharedUsers, and ApplyPermissions
 * adds changed contacts to the folder and calls Share, rolling back if it fails.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using TalleLix.Common;
using TeamServer.Classes;
using TeamServer.Classes.Factory;
using TeamServer.Client.SDK;
using TeamServer.Client.OutlookItems;
using TeamServer.Configuration;
using TeamServer.Interfaces;
using TeamServer.Logger;
using TeamServer.RemoteDataAdapters;
using TeamServer.Utils;
using OutShare.OlItems.Common;
using TSFolder = TeamServer.Client.SDK.TSFolder;
using TSUser = TeamServer.Client.SDK.TSUser;
using TSUserGroup = TeamServer.Client.SDK.TSUserGroup;
using Client = TeamServer.Client;

namespace TalleLix.User
{
	/// <summary>
	/// User control listing the users and groups a folder is shared with, plus a permission editor
	/// for the selected entry. Contacts holds every entry by key, and each list item's Tag holds
	/// that same key. Entries set to None stay in Contacts but are not listed, so later saves
	/// can still see the removal.
	/// </summary>
	public class SharingUsersPane : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Shared by every pane and built on first use. Its four image keys are the ones imageKey
		/// returns.
		/// </summary>
		private static ImageList user_Images = null;
		public static ImageList User_Images
		{
			get
			{
				if( user_Images == null )
				{
					user_Images = new ImageList();
					user_Images.Images.Add( "internalUser" , IconResources.internalUser );
					user_Images.Images.Add( "externalUser" , IconResources.externalUser );
					user_Images.Images.Add( "unknownUser" , IconResources.unknownUser );
					user_Images.Images.Add( "groups" , IconResources.groups );
				}
				return user_Images;
			}
		}

		/// <summary>
		/// Null unless tsFolder is an OlFolder. ApplyPermissions reads it without a check, so it
		/// needs a folder set by Initialize.
		/// </summary>
		private OlFolder olFolder
		{
			get
			{
				if( this.tsFolder is OlFolder )
				{
					return (OlFolder)tsFolder;
				}
				return null;
			}
		}

		/// <summary>
		/// Editor rows for non-advanced panes. InitPermissions picks this array or adminPermissions
		/// from Advanced, and for calendars it adds a Free/Busy row in front.
		/// </summary>
		static PermissionList.PermissionListEntry[] simplePermissions = new PermissionList.PermissionListEntry[] {
			new PermissionList.PermissionListEntry( TeamServer.Configuration.TSPermissions.Read ),
			new PermissionList.PermissionListEntry( TeamServer.Configuration.TSPermissions.Modify ),
			new PermissionList.PermissionListEntry( TeamServer.Configuration.TSPermissions.Create ),
			new PermissionList.PermissionListEntry( TeamServer.Configuration.TSPermissions.Delete ) };
		/// <summary>
		/// Editor rows for advanced panes: the four simple rights plus own-item, permission-setting
		/// and web-access rights.
		/// </summary>
		static PermissionList.PermissionListEntry[] adminPermissions = new PermissionList.PermissionListEntry[] {
			new PermissionList.PermissionListEntry( TeamServer.Configuration.TSPermissions.Read ),
			new PermissionList.PermissionListEntry( TeamServer.Configuration.TSPermissions.Modify ),
			new PermissionList.PermissionListEntry( TeamServer.Configuration.TSPermissions.Create ),
			new PermissionList.PermissionListEntry( "Modify Own", TeamServer.Configuration.TSPermissions.ModifyOwn ),	  
			new PermissionList.PermissionListEntry( TeamServer.Configuration.TSPermissions.Delete ),
			new PermissionList.PermissionListEntry( "Delete Own", TeamServer.Configuration.TSPermissions.DeleteOwn ),	  
			new PermissionList.PermissionListEntry( "Set Permissions (Department)", TeamServer.Configuration.TSPermissions.SetPermissionsLocal ),	  	  
			new PermissionList.PermissionListEntry( "Set Permissions (Service Account)", TeamServer.Configuration.TSPermissions.SetPermissionsGlobal ),	  	  	  
			new PermissionList.PermissionListEntry( "Set Web Access", TeamServer.Configuration.TSPermissions.SetPermissionsExternal ) };	  

		static private IOshFolderAdapter _serverAdapter = null;
		
		/// <summary>
		/// Created once, on first use, from the class factory and cast to the folder adapter
		/// interface. The Add handler uses it to look up users by e-mail.
		/// </summary>
		static public IOshFolderAdapter serverAdapter
		{
			get
			{
				if( _serverAdapter == null ) _serverAdapter = (IOshFolderAdapter)ClassFactory.GetRemoteDataAdapter( 3 );
				return _serverAdapter;
			}
		}


		/// <summary>
		/// Fallback allow mask for unchecking "Inherit from parent" when no pair was saved for that
		/// entry. InitPermissions resets it to ViewFreeBusy for calendars and Modify otherwise; the
		/// deny fallback keeps its default value.
		/// </summary>
		TSPermissions allowPerms_beforeSetParent = TSPermissions.Modify;
		TSPermissions denyPerms_beforeSetParent;
		/// <summary>
		/// Maps a list item's Tag to a two-element array {allow, deny}, saved when inheritance is
		/// switched on.
		/// </summary>
		private Hashtable permsBeforeSetParent = new Hashtable();

		public TSFolder tsFolder;

		/// <summary>
		/// Null until an Initialize overload runs. MergeContacts and Initialize(OlFolder) use null
		/// as the "not yet filled" signal.
		/// </summary>
		public Hashtable Contacts = null;

		private TeamServer.Client.SDK.EventStateChangedHandler connectionHandler;
		private System.EventHandler permissionsChangedHandler;

		private bool _advanced = false;
		private bool _selfShow = false;
		
		public TalleLixUsersPane.ViewType ViewType = TalleLixUsersPane.ViewType.view_both;

		/// <summary>
		/// Each event is unsubscribed before it is subscribed, so this instance holds at most one
		/// subscription of each handler. The Add button starts disabled only when a session exists
		/// and is not connected; with no session it stays enabled.
		/// </summary>
		public SharingUsersPane()
		{
			InitializeComponent();
			c_listUsers.SmallImageList			= User_Images;

			permissionsChangedHandler			= new System.EventHandler( c_permissions_PermissionsChanged );
			c_permissions.PermissionsChanged	-= permissionsChangedHandler;
			c_permissions.PermissionsChanged	+= permissionsChangedHandler;

			if( TSSession.CurrentSession != null && TSSession.CurrentSession.ConnectionState != ConnectionStateEnum.tscs_Connected )
			{
				c_brnAddUser.Enabled			= false;
			}

			connectionHandler					= new TeamServer.Client.SDK.EventStateChangedHandler( TSSession_ConnectionStateChanged );
			TSSession.ConnectionStateChanged	-= connectionHandler;
			TSSession.ConnectionStateChanged	+= connectionHandler;
		}

		/// <summary>
		/// Must be set before Initialize: InitPermissions reads it to choose the editor rows, and
		/// Initialize(OlFolder) lists shared groups only when it is true. Turning it on also limits
		/// the contact picker to users; turning it off leaves ViewType unchanged.
		/// </summary>
		public bool Advanced
		{
			get
			{
				return _advanced;
			}
			set 
			{
				c_permissions.EnableDeny = value;
				c_cb_inherit.Visible = value;
				if ( value ) ViewType = TalleLixUsersPane.ViewType.view_users;
				_advanced = value;
			}
		}
		
		public bool SelfShow
		{
			get
			{
				return _selfShow;
			}
			set 
			{
				_selfShow = value;
			}
		}

		private bool wasChanged = false;

		/// <summary>
		/// Maps directly to the checkbox's visibility, the same flag the Advanced setter changes.
		/// </summary>
		public bool InheritFromParent
		{
			get { return c_cb_inherit.Visible; }
			set { c_cb_inherit.Visible = value; }
		}


		public bool WasChanged { get { return wasChanged;} }
		int	administratorsUG_ID = 0;

		public event System.EventHandler UsersChanged;
		
		/// <summary>
		/// Raised with null event args. Every path that marks the pane dirty through here also sets
		/// wasChanged, which UpdateFolder and ApplyPermissions check.
		/// </summary>
		private void OnUsersChanged()
		{
			wasChanged = true;
			if( UsersChanged != null )
			{
				UsersChanged(this, null );
			}
		}

		/// <summary>
		/// After a reset Contacts is null again, so the next Initialize(OlFolder) reloads from the
		/// folder instead of returning early.
		/// </summary>
		public void Reset()
		{
			if( Contacts == null ) return;
			Contacts = null;
			c_listUsers.Items.Clear();
			wasChanged = false;
		}

		#region Form logic - permissions

		/// <summary>
		/// Uses only the first selected row and looks it up through its Tag; null when nothing is
		/// selected.
		/// </summary>
		protected Client.OutlookItems.Contact SelectedContact
		{
			get 
			{ 
				if( c_listUsers.SelectedItems.Count == 0 ) return null;
				return (Client.OutlookItems.Contact)this.Contacts[ c_listUsers.SelectedItems[0].Tag ];
			}
		}

		/// <summary>
		/// Copies the editor's allow and deny masks into the selected contact and refreshes the
		/// row's permission column.
		/// </summary>
		private void c_permissions_PermissionsChanged(object sender, System.EventArgs e)
		{
			// Apply permissions holder
			Client.OutlookItems.Contact contact = this.SelectedContact;

			if( contact == null ) return; // Unknown users!
			contact.Permissions			= (TSPermissions) c_permissions.AllowPermissions;
			contact.DenyPermissions	= (TSPermissions) c_permissions.DenyPermissions;
			c_listUsers.SelectedItems[0].SubItems[1].Text = contact.StringPermissions;
			wasChanged = true;
			OnUsersChanged();
		}

		/// <summary>
		/// Initialization method without folder or contact provided.
		/// </summary>
		/// <param name="isCalendar"></param>
		public void Initialize(bool isCalendar)
		{

			// Starts with an empty table, so SetUser and Add can work without a folder.
			Contacts = new Hashtable();
			administratorsUG_ID = 0;
		
			if ( TSSession.CurrentSession !=  null && TSSession.CurrentSession.Administration != null ){
				TSUserGroup ug = TSSession.CurrentSession.Administration.UserGroups.GetByType (  TSUserGroup.GroupTypesEnum.ADMINISTRATORS_UG );
				if ( ug != null){
					administratorsUG_ID = ug.ID;
				}		        
			}
			
			// The administrators group ID guards the Remove button against removing that group; a
			// zero ID means the lookup failed.
			if ( administratorsUG_ID == 0)
				throw new Exception("Session is not established or unable to retrieve administrators user group.");

			c_listUsers.SelectedIndexChanged += new System.EventHandler( c_listUsers_SelectedIndexChanged );

			InitPermissions(isCalendar);

		}

		/// <summary>
		/// Initialization method that takes a folder for editting properties.
		/// </summary>
		/// <param name="folder"></param>
		public void Initialize(OlFolder folder)
		{
			// Rows are sorted while they are filled, and sorting is switched off at the end so
			// rows added later stay where they are put.
			c_listUsers.Sorting				= System.Windows.Forms.SortOrder.Ascending;

			// A non-null Contacts means another call already filled the pane, so the folder is not
			// reloaded over it.
			if( Contacts != null ) return; // already done in MergeContacts

			tsFolder						= folder;
			wasChanged						= false;

			InitPermissions(folder.FolderType == OlFolderType.olCalendarFolder);

			c_listUsers.Items.Clear();

/************************************** Downloading info from server ****************************************************/
			while( folder.SharedUsers == null )
			{
				// The loop repeats while the folder has no shared users. If connected, it fetches
				// them and stops early if another call already filled them. If disconnected, it
				// refreshes the enabled state and gives up.
				if( Common.EnsureConnection() )
				{
					if( folder.SharedUsers != null ) break;
					try
					{
						folder.GetSharedUsers();
					}
					catch( Exception exc )
					{
						// On a fetch error the pane is disabled and Contacts stays null, so a
						// later Initialize(OlFolder) call tries again.
						MessageBox.Show( IconResources.IDD_WRN_USERLOAD );
						c_permissions.Enabled	= false;
						c_listUsers.Enabled		= false;
						return;
					}
				}
				else
				{
					TSSession_ConnectionStateChanged( TSSession.CurrentSession.ConnectionState );
					if( TSSession.CurrentSession.ConnectionState != ConnectionStateEnum.tscs_Connected ) break;
				}
			}

/************************************** Filling the UI **************************************************************/
			Contacts							= new Hashtable();

			if( folder.SharedUsers != null)
			{
				foreach( Client.OutlookItems.Contact contact in folder.SharedUsers )
				{
					// Shared users are keyed by their numeric user ID as a string.
					this.SetUser( contact, contact.UserID.ToString() );
				}
			}

			// Groups are added only in advanced mode, with the same kind of key as users.
			if( this.Advanced && folder.SharedGroups != null )
			{
				foreach( Client.OutlookItems.Contact contact in folder.SharedGroups )
				{
					this.SetUser( contact, contact.UserID.ToString() );
				}
			}

			if( c_listUsers.Items.Count > 0 )
			{
				c_listUsers.Items[0].Selected = true;
			}
			else
			{
				// With no rows there is nothing to edit, so the editor is disabled.
				c_permissions.Enabled = false;
			}

			c_listUsers.SelectedIndexChanged	+= new System.EventHandler( c_listUsers_SelectedIndexChanged );
			c_listUsers.Sorting				= System.Windows.Forms.SortOrder.None;

		}

		/// <summary>
		/// Rebuilds the pane from a table passed in, keeping its keys (as strings) instead of
		/// reading the folder's shared users. A null table falls back to loading from the folder.
		/// </summary>
		public void Initialize(OlFolder folder, System.Collections.Hashtable contacts )
		{
			c_listUsers.Sorting				= System.Windows.Forms.SortOrder.Ascending;

			if( contacts == null )
			{
				this.Initialize( folder );
				return;
			}

			tsFolder							= folder;
			InitPermissions(folder.FolderType == OlFolderType.olCalendarFolder);

			Contacts							= new Hashtable();
			c_listUsers.Items.Clear();
			foreach( object key in contacts.Keys )
			{
				this.SetUser( (Client.OutlookItems.Contact)contacts[key], key.ToString() );
			}

			if( c_listUsers.Items.Count > 0 )
			{
				c_listUsers.Items[0].Selected = true;
			}
			else
			{
				c_permissions.Enabled = false;
			}

			// Marked changed because the contents came from outside the folder's saved state, so
			// UpdateFolder and ApplyPermissions will not skip them.
			wasChanged							= true;
			c_listUsers.Sorting				= System.Windows.Forms.SortOrder.None;
		}

		/// <summary>
		/// For a calendar the Free/Busy row goes first and the rest shift down one: the 4 simple
		/// rows become 5, and the 9 admin rows become 10.
		/// </summary>
		private void InitPermissions(bool isCalendar)
		{
			PermissionList.PermissionListEntry[] entries	= this.Advanced? adminPermissions : simplePermissions;
			if( isCalendar )
			{
				PermissionList.PermissionListEntry[] freeBusy	= new PermissionList.PermissionListEntry[ entries.Length + 1 ];
				entries.CopyTo( freeBusy, 1 );
				freeBusy[0] = new PermissionList.PermissionListEntry( "View Free/Busy", TSPermissions.ViewFreeBusy );
				entries							= freeBusy;
			}

			c_permissions.Initialize(entries, 0, 0 );
			allowPerms_beforeSetParent = isCalendar? TSPermissions.ViewFreeBusy : TSPermissions.Modify;
		}
		#endregion

		#region Connection handling
		/// <summary>
		/// Unsubscribes from the static session event here as well as in Dispose.
		/// </summary>
		~SharingUsersPane()
		{
			TSSession.ConnectionStateChanged -= this.connectionHandler;
		}

		/// <summary>
		/// Enables or disables every child control according to the connection state. On reconnect
		/// the editor and inherit box are enabled again whatever the selection.
		/// </summary>
		private void TSSession_ConnectionStateChanged(ConnectionStateEnum state)
		{
			bool enabled							= state == ConnectionStateEnum.tscs_Connected;
			
			foreach( Control item in this.Controls )
			{
				item.Enabled						= enabled;
			}

			this.c_brnAddUser.Enabled				= enabled;
			this.c_btnRemoveUser.Enabled			= enabled;
			this.c_listUsers.Enabled				= enabled;
		}
		#endregion
		
		/// <summary>
		/// True when Contacts is empty or every entry is at None. Contacts must already be set by
		/// an Initialize call.
		/// </summary>
		public bool IsEmpty()
		{
			foreach( object key in Contacts.Keys )
			{
				if( ((Client.OutlookItems.Contact)Contacts[key]).Permissions != TSPermissions.None )
				return false;
			}			
			
			return true;
		}
		
		/// <summary>
		/// Sets the user in user list. If user already present, just updates permissions.
		/// </summary>
		/// <param name="user"></param>
		public void SetUser( Client.SDK.TSUser user , TSPermissions allowMask, TSPermissions denyMask )
		{
			Client.OutlookItems.Contact contact = new Client.OutlookItems.Contact( user, allowMask, denyMask );
			// Keyed by the contact's ID, not by the user ID string that Initialize(OlFolder) uses.
			this.SetUser( contact, contact.ID );
		}
		/// <summary>
		/// Sets the user in user list. If user already present, just updates permissions.
		/// </summary>
		/// <param name="contact"></param>
		public void SetUser(Client.OutlookItems.Contact contact, string key)
		{
			// A key already present leaves the stored contact unchanged, including its
			// permissions.
			if( Contacts.ContainsKey( key ) )
			{
				return;
			}
			
			Contacts.Add( key, contact );
			
			// Entries at None are stored but get no row, matching how Remove leaves entries
			// behind.
			if( contact.Permissions == TSPermissions.None ) return;
			
			AddItem( contact, key );
		}

		/// <summary>
		/// Reads Domain, ItemID and FullName from a row of GetUsersByEmail. With no domain, the
		/// passed contact itself gets the ItemID and is returned. With the session's own domain, a
		/// known local user gives a fresh contact. Otherwise a domain contact is built whose name
		/// falls back from FullName to the passed name and then to the e-mail.
		/// </summary>
		private Client.OutlookItems.Contact updateContact( Client.OutlookItems.Contact contact, DataRow row )
		{

			string domain					= Convert.ToString( row[ "Domain" ] ).ToUpper();
			Client.OutlookItems.Contact newContact	= null;
			if( domain == null || domain.Length == 0 )
			{
				contact.UserID				= Convert.ToInt32( row[ "ItemID" ] );
				return contact;
			}
			
			if( TSSession.CurrentSession.Administration.Name == domain )
			{
				TSUser user					= TSSession.CurrentSession.Administration.Users.GetByID(Convert.ToInt32( row[ "ItemID" ] ) );
				if( user != null )
				{	
					newContact	= new Client.OutlookItems.Contact( user );
					return newContact;
				}
			}
			newContact = new Client.OutlookItems.Contact( domain, contact );
			if( Convert.ToString( row["FullName"] ).Length == 0 )
			{
				newContact.Name		= contact.Name;
			}else
			{
				newContact.Name		= Convert.ToString( row["FullName"] );
			}
			if( newContact.Name.Length == 0 ) newContact.Name = newContact.EMail;
			newContact.UserID	= Convert.ToInt32( row[ "ItemID" ] );
			return newContact;
		}

		/// <summary>
		/// For each picked contact: blank-e-mail entries may be skipped, new entries are added
		/// (unknown e-mails are first looked up on the server), and existing entries at None are
		/// restored. The last row touched is selected and the list is re-sorted. Any exception ends
		/// the whole pass with a generic error box.
		/// </summary>
		public void c_brnAddUser_Click(object sender, System.EventArgs e)
		{
			try
			{
				Hashtable contactsTable		= SelectContactForm.SelectContacts( this.ParentForm, this.Advanced, this.SelfShow, ViewType );
				
				if( contactsTable == null ) return;
				
				int firstAdded				= -1;
				bool skipNoEmail			= false;
				foreach( object key in contactsTable.Keys )
				{
					string keyStr				= key.ToString();
					Client.OutlookItems.Contact contact= (Client.OutlookItems.Contact)contactsTable[key];
				
					if( contact.type == Client.OutlookItems.Contact.ContactType.BAD_EMAIL )
					{
						// Yes skips this contact and No skips it and every later one without
						// asking again. Any other answer leaves the loop and stops processing the
						// rest.
						if( contact.EMail == null || contact.EMail.Trim().Length == 0 )
						{
							if( skipNoEmail ) continue;
							switch( SkipDlg.Show( this.ParentForm, string.Format(IconResources.IDD_SHARINGPANE_NOEMAIL, contact.Name ) ) )
							{
								case DialogResult.Yes:
									continue;
								case DialogResult.No:
									skipNoEmail		= true;
									continue;
							}
							break;
						}
					}
				
					if( this.Contacts[keyStr] == null )
					{
						// Marked changed before the lookup, so even a contact skipped later leaves
						// the pane dirty.
						OnUsersChanged();
						if( contact.type == Client.OutlookItems.Contact.ContactType.BAD_EMAIL )
						{
							DataTable users = null;
							// A ConnectionException goes straight to the Retry/Cancel prompt, and
							// other errors are logged first. Cancel leaves users null, and the
							// contact is skipped.
							do
							{
								try
								{
									users				= serverAdapter.GetUsersByEmail( contact.EMail );
									break;
								}
								catch( ConnectionException exc )
								{
									continue;
								}
								catch( Exception exc )
								{
									TSLogger.LogError( "SharingUsersPane.SetUser. GetUsersByEmail", exc );
								}
							}while( MessageBox.Show( this.ParentForm, IconResources.IDD_SHARINGPANE_ERRCONTACT, this.ParentForm.Text, MessageBoxButtons.RetryCancel ) == DialogResult.Retry );
							
							
							if( users == null ) continue;
							if( users.Rows.Count > 0 )
							{
								/* Since there can be many users covered by one, add them all!! */
								bool taklerFound	= false;
								foreach( DataRow user in users.Rows )
								{
									Client.OutlookItems.Contact addedContact = this.updateContact( contact, user );
									bool addItem = true;
									// The signed-in user is never added, only noted. If that user
									// was the sole match, the handler stops with an error.
									if( addedContact.UserID != TSSession.CurrentSession.CurrentUserID )
									{
										int itemID			= addedContact.UserID;
										// The key is the plain item ID when that key already
										// exists; otherwise the domain is appended. For example,
										// ItemID 42 in domain D gives "42" if "42" is taken and
										// "42D" if not.
										keyStr = itemID.ToString();
										if( this.Contacts[ keyStr ] != null )
										{
											keyStr = addedContact.UserID.ToString();
										}else
										{
											keyStr += Convert.ToString( user[ "Domain" ] );
										}
										if( this.Contacts[ keyStr ] != null )
										{
											// An existing entry that still has rights is neither
											// changed nor listed again. One at None takes the
											// new rights and is listed again.
											if(((Client.OutlookItems.Contact)Contacts[ keyStr ]).Permissions != TSPermissions.None ) addItem = false;
											else
											{
												((Client.OutlookItems.Contact)Contacts[ keyStr ]).Permissions = addedContact.Permissions;
											}
											((Client.OutlookItems.Contact)Contacts[ keyStr ]).type = addedContact.type;
										}else
										{
											this.Contacts.Add( keyStr , addedContact );
										}
										if( addItem )
										{
											ListViewItem lItem = this.AddItem( addedContact, keyStr );
											firstAdded = lItem.Index;	
										}
									}
									else
									{
										taklerFound = true;
									}
								}
								// Only a single match that was the current user aborts. With
								// several matches the current user is silently skipped.
								if( users.Rows.Count == 1 )
								{
									if( taklerFound )
									{
										MessageBox.Show( this.ParentForm, IconResources.ERR_CANNOT_SHARE_FOLDER_TO_SELF, this.ParentForm.Text );
										return;
									}
								}
								if( users.Rows.Count > 1 )
								{
									MessageBox.Show( this, string.Format(IconResources.IDD_EMAIL_HAS_MORE_THAN_ONE_USER, contact.EMail ), this.ParentForm.Text );
								}
								// Clearing contact keeps the unresolved original from being added
								// as well. With zero matching rows it stays set and is added under
								// the picker's key.
								contact = null;
							}
						}
						if( contact != null )
						{
							this.Contacts.Add( keyStr , contact );
							ListViewItem lItem = this.AddItem( contact, keyStr );
							firstAdded = lItem.Index;
						}
					}else
					{
						// Already known: an entry left at None by Remove returns with Modify.
						// Either way its row becomes the selection target.
						Client.OutlookItems.Contact tsContact	= (Client.OutlookItems.Contact)Contacts[ keyStr ];
						if( tsContact.Permissions == TSPermissions.None )
						{
							tsContact.Permissions	= TSPermissions.Modify;
							this.AddItem( tsContact , keyStr );
						}
						// FindItemWithText matches the first row whose text begins with the
						// contact's display text.
						firstAdded = this.c_listUsers.FindItemWithText( ((object)tsContact).ToString() ).Index;
					}
				}
				if( firstAdded >= 0 )
				{
					// Indices are taken before sorting switches to ascending, so they point at
					// rows as they were at that moment.
					c_listUsers.SelectedIndices.Clear();
					c_listUsers.SelectedIndices.Add( firstAdded );
				}
				c_listUsers.Sorting				= System.Windows.Forms.SortOrder.Ascending;

			}catch( System.Exception exc )
			{
				MessageBox.Show( IconResources.ERR_RETRIEVING_USER_FROM_SERVER, IconResources.IDD_WRN_CAPTION );
			}
		}

		
		private void RecognizeContact( Client.OutlookItems.Contact contact )
		{
		}

		/// <summary>
		/// Column 0 shows the contact's text and icon, and the Tag holds the Contacts key that
		/// every handler uses to find the entry again. Column 1 shows the permission string.
		/// </summary>
		private ListViewItem AddItem(Client.OutlookItems.Contact contact, object key )
		{
			ListViewItem lItem		= new ListViewItem( contact.ToString(), imageKey(contact) );
			lItem.Tag				= key;
			lItem.SubItems.Add( contact.StringPermissions );
			c_listUsers.Items.Add( lItem );
			return lItem;
		}

		/// <summary>
		/// Returns one of the four User_Images keys by contact type; any other type gets "" and no
		/// icon.
		/// </summary>
		private string imageKey(Client.OutlookItems.Contact contact )
		{
			switch( contact.type )
			{
				case Contact.ContactType.TS_GROUP:
					return "groups";
				case Contact.ContactType.BAD_EMAIL:
					return "unknownUser";
				case Contact.ContactType.OUTSIDE_USER:
					return "externalUser";
				case Client.OutlookItems.Contact.ContactType.TS_USER:
					return "internalUser";
			}
			return "";
		}


		/// <summary>
		/// Asks once, naming the contact for one row or giving the count for several, then removes
		/// the rows. The administrators group is never removed.
		/// </summary>
		private void c_btnRemoveUser_Click(object sender, System.EventArgs e)
		{
			if( c_listUsers.SelectedItems.Count == 0 ) 	return;
			if( c_listUsers.SelectedItems.Count == 1 )
			{
  				ListViewItem li		= c_listUsers.SelectedItems[ 0 ];
				Client.OutlookItems.Contact contact = (Client.OutlookItems.Contact)Contacts[ li.Tag ];
				if(  contact.type == Client.OutlookItems.Contact.ContactType.TS_GROUP && Convert.ToInt32(contact.ID) == administratorsUG_ID )
				{
					MessageBox.Show( this.ParentForm, "User group of type Administrators cannot be removed from the list." , this.ParentForm.Text , MessageBoxButtons.OK, MessageBoxIcon.Warning );
					return;
				}
				if( MessageBox.Show( this, string.Format( IconResources.IDD_WRN_REMOVEUSER, 
					((Client.OutlookItems.Contact)Contacts[ li.Tag ]).Name ), 
					this.ParentForm.Text, 
					MessageBoxButtons.YesNo, MessageBoxIcon.Warning ) == DialogResult.No ) return;
			}else
			{
				if( MessageBox.Show( this, string.Format( IconResources.IDD_WRN_REMOVEUSERS, 
					c_listUsers.SelectedItems.Count ), 
					this.ParentForm.Text, 
					MessageBoxButtons.YesNo, MessageBoxIcon.Warning ) == DialogResult.No ) return;
			}

			int firstEliminated = -1;
			foreach( ListViewItem li in c_listUsers.SelectedItems )
			{
				Client.OutlookItems.Contact contact = (Client.OutlookItems.Contact)Contacts[ li.Tag ];
				if( contact.type == Client.OutlookItems.Contact.ContactType.TS_GROUP && Convert.ToInt32(contact.ID) == administratorsUG_ID )
				{
					MessageBox.Show(  "User group of type Administrators cannot be removed from the list." , this.ParentForm.Text , MessageBoxButtons.OK, MessageBoxIcon.Warning );
					continue;
				}

				// The next selection is the row just above the removed one, or the first row. For
				// example, removing index 3 selects 2, and removing index 0 or 1 selects 0 if any
				// rows remain. If none remain it stays -1 and nothing is selected.
				firstEliminated		= li.Index;
				c_listUsers.Items.Remove( li );
				firstEliminated--;
				if( firstEliminated <= 0 && c_listUsers.Items.Count > 0 )
					firstEliminated			= 0;

				// Kept in Contacts at None so UpdateFolder and MergeContacts treat it as
				// removed.
				contact.Permissions	= TSPermissions.None;
				

			}
			
			this.c_listUsers.SelectedIndices.Clear();
			if( firstEliminated >= 0 )
			{
				c_listUsers.SelectedIndices.Add( firstEliminated );
			}
			OnUsersChanged();
		}

		/// <summary>
		/// Updates RightHolder, thus updates Permissions themselves.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void c_listUsers_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if( c_listUsers.SelectedItems.Count == 0 )
			{
				c_permissions.Enabled				= false;
				c_permissions.SetPermissions("", TSPermissions.None, TSPermissions.None );
			}else if( c_listUsers.SelectedItems.Count > 1 )
			{
				// If the editor is already disabled it was cleared earlier, so repeated
				// multi-select events return at once.
				if( !c_permissions.Enabled ) return;
				c_permissions.SetPermissions("", TSPermissions.None, TSPermissions.None );
				c_permissions.Enabled				= false;
				c_cb_inherit.Enabled				= false;
			}else
			{
				c_permissions.Enabled				= true;
				ListViewItem lItem					= c_listUsers.SelectedItems[0];
				Client.OutlookItems.Contact contact = (Client.OutlookItems.Contact)Contacts[ lItem.Tag ];
				c_cb_inherit.Enabled				= false;
				c_permissions.SetPermissions( contact.Name, contact.Permissions, contact.DenyPermissions );
				// The flag is lowered while Checked is set in code, because CheckedChanged runs
				// c_cb_inherit_Click, which would otherwise treat this as a user toggle.
				c_cb_inherit_ok						= false;
				// The ByParent bit in the allow mask marks rights taken from the parent, and
				// the editor stays read-only for them.
				if(((int)contact.Permissions & (int)TSPermissions.ByParent) != 0 )
				{
					c_cb_inherit.Checked				= true;
					c_permissions.Enabled				= false;
				}else
				{
					c_cb_inherit.Checked				= false;
					c_permissions.Enabled				= true;
				}
				c_cb_inherit.Enabled				= true;
				c_cb_inherit_ok						= true;
				// Deny rights are editable only in advanced mode and never for groups.
				c_permissions.EnableDeny			= this.Advanced && !( contact.type == Client.OutlookItems.Contact.ContactType.TS_GROUP );
			}
		}

		/// <summary>
		/// Writes the pane's masks into the folder's SharedUsers. Nothing happens unless the pane
		/// changed or the folder has a SharedUsers list.
		/// </summary>
		public void UpdateFolder( OlFolder folder )
		{
			if( !wasChanged ) return;
			/* 1. Rules that were not in changed rules are removed */
			Hashtable deletedItems	= (Hashtable)Contacts.Clone();
			if( folder.SharedUsers != null )
			{

				/* 2. Rules updated */
				foreach( Client.OutlookItems.Contact contact in folder.SharedUsers )
				{
					// Looked up by the folder contact's ID, so it only matches entries whose
					// Contacts key equals that ID.
					Client.OutlookItems.Contact changedUser = (Client.OutlookItems.Contact)Contacts[ contact.ID ];
					if( changedUser != null ) // Was not removed
					{
						contact.Permissions					= changedUser.Permissions;
						contact.DenyPermissions				= changedUser.DenyPermissions;
						deletedItems.Remove( contact.ID );
					}
				}
				/* 3. Those that were not updated - created */
				foreach( object key in deletedItems.Keys )
				{
					// New entries with rights join SharedUsers. Entries at None are dropped
					// from Contacts altogether.
					if( ((Client.OutlookItems.Contact)deletedItems[key]).Permissions != TSPermissions.None  ) // Was not removed
					{
						folder.SharedUsers.Add( (Client.OutlookItems.Contact)deletedItems[key] );
					}else
					{
						Contacts.Remove( key );
					}
				}
			}
			// Only the clone is cleared; the contacts it held stay in Contacts and SharedUsers.
			deletedItems.Clear();
			deletedItems				= null;
		}

		
		/// <summary>
		/// Merges parameter contacts with list.
		/// </summary>
		/// <param name="contacts"></param>
		public void MergeContacts( OlFolder folder, System.Collections.Hashtable	contacts )
		{
			if( Contacts == null )
			{
				this.Initialize( folder, contacts );
				return;
			}

			// Adding new
			foreach ( object key in contacts.Keys )
			{
				if( Contacts[key] == null )
				{
					this.SetUser( (Client.OutlookItems.Contact)contacts[ key ], key.ToString() );
					wasChanged	= true;
				}else
				{
					Client.OutlookItems.Contact contact = (Client.OutlookItems.Contact)contacts[key];
					Client.OutlookItems.Contact target		= (Client.OutlookItems.Contact)Contacts[key];

					target. Permissions					= contact.Permissions;
					target.DenyPermissions				= contact.DenyPermissions;


					// Rows are found by display text (first row starting with it), not by Tag.
					ListViewItem lItem					= this.c_listUsers.FindItemWithText( target.ToString() );
					if( lItem != null )
					{
						if( contact.Permissions == TSPermissions.None )
						{
							this.c_listUsers.Items.Remove( lItem );
							this.wasChanged	= true;
						}else
						{
							// Marks the pane changed when the editor's masks differ from the
							// merged ones.
							if( c_permissions.AllowPermissions !=  (int)target.Permissions  || c_permissions.DenyPermissions != (int)target.DenyPermissions ) this.wasChanged = true;
							lItem.SubItems[1].Text = target.StringPermissions;
						}
					}else if( contact.Permissions != TSPermissions.None )
					{
						this.AddItem( contact, key );
					}

				}
			}
			// Update currently selected item.
			if( c_listUsers.SelectedItems.Count > 0 )
			{
				Client.OutlookItems.Contact contact = (Client.OutlookItems.Contact)this.Contacts[ c_listUsers.SelectedItems[0].Tag ];
				c_permissions.AllowPermissions = (int)contact.Permissions;
				c_permissions.DenyPermissions  = (int)contact.DenyPermissions;
			}
		}

		#region Inheritence
		/// <summary>
		/// Lowered by the selection handler while it sets the checkbox in code, so
		/// c_cb_inherit_Click ignores those changes.
		/// </summary>
		private bool c_cb_inherit_ok	= true;

		/// <summary>
		/// Wired to the checkbox's CheckedChanged. It switches the selected entry between its own
		/// masks and the parent folder's masks, which are marked with ByParent. The editor is
		/// read-only while inherited.
		/// </summary>
		private void c_cb_inherit_Click(object sender, System.EventArgs e)
		{
			if( !c_cb_inherit_ok ) return;
			if( c_listUsers.SelectedItems.Count == 0 ) return;
			ListViewItem lItem					= c_listUsers.SelectedItems[0];
			Client.OutlookItems.Contact contact = (Client.OutlookItems.Contact)Contacts[ lItem.Tag ];

			c_permissions.Enabled				= !c_cb_inherit.Checked;

			if( c_cb_inherit.Checked )
			{

				// Keeps the editor's masks so unchecking can restore them. One pair is kept per
				// contact.
				permsBeforeSetParent[ lItem.Tag ]	= new TSPermissions[] { (TSPermissions)this.c_permissions.AllowPermissions, (TSPermissions)this.c_permissions.DenyPermissions };

				// Inherited rights are the parent folder's allow and deny for this contact, each
				// ORed with ByParent. Needs tsFolder and its Parent.
				contact.Permissions					= TSPermissions.ByParent |
					TSSession.CurrentSession.AccessControl.GetPermissions( Convert.ToInt32( contact.ID ) , tsFolder.Parent.ID, PermissionType.Allow );
				contact.DenyPermissions				= TSPermissions.ByParent|
					TSSession.CurrentSession.AccessControl.GetPermissions( Convert.ToInt32( contact.ID ) , tsFolder.Parent.ID, PermissionType.Deny );
				// The per-contact flag that ApplyPermissions uses to pick which entries to add to
				// the folder.
				contact._wasChanged						= true;

				c_permissions.DenyPermissions		= (int)contact.DenyPermissions;
				c_permissions.AllowPermissions		= (int)contact.Permissions;

			}else
			{
				TSPermissions[] saved				= (TSPermissions[])permsBeforeSetParent[ lItem.Tag ];
				// Restores the pair saved when inheritance was switched on; without one, the
				// calendar/non-calendar defaults set by InitPermissions apply.
				contact.Permissions					= saved != null ? saved[0] : allowPerms_beforeSetParent;
				contact.DenyPermissions				= saved != null ? saved[1] : denyPerms_beforeSetParent;
				contact._wasChanged						= true;

				c_permissions.DenyPermissions		= (int)contact.DenyPermissions;
				c_permissions.AllowPermissions		= (int)contact.Permissions;

			}
			c_listUsers.SelectedItems[0].SubItems[1].Text = contact.StringPermissions;
			OnUsersChanged();
		}
		
		/// <summary>
		/// Called when folder sharing information has been modified.
		/// </summary>
		public void ApplyPermissions()
		{

			// An unchanged pane sends nothing to the server.
			if( !this.wasChanged ) return;

			foreach( object key in Contacts.Keys )
			{
				Client.OutlookItems.Contact contact = (Client.OutlookItems.Contact)Contacts[key];
				if( contact._wasChanged )
				{
					
					if( contact.type == Client.OutlookItems.Contact.ContactType.TS_USER && !olFolder.SharedUsers.Contains( contact ) )
					{
						olFolder.SharedUsers.Add( contact );
					}
					if( contact.type == Client.OutlookItems.Contact.ContactType.TS_GROUP && !olFolder.SharedGroups.Contains( contact ) )
					{
						olFolder.SharedGroups.Add( contact );
					}
				}
			}

			try
			{
				olFolder.Share();
			}
			catch (Exception e)
			{
				MessageBox.Show( IconResources.IDD_ERR_SETPERMISSIONS + e.Message );
				TSLogger.LogError( "TalleLix.User::PermissionList::c_gridPermissions_SizeChanged", e );
				olFolder.Rollback();
			}
					
		}

		#endregion

		private void groupBox1_Enter(object sender, System.EventArgs e)
		{
		}

		private void label2_Click(object sender, System.EventArgs e)
		{
		}

		private void groupBox2_Enter(object sender, System.EventArgs e)
		{
		
		}

		private void c_cb_inherit_CheckedChanged(object sender, System.EventArgs e)
		{
		
		}
		/// <summary>
		/// Culture-sensitive comparison through string.CompareTo; a null first argument throws.
		/// </summary>
		public int compareAscending(string c1,string c2)
		{
			return c1.CompareTo(c2);
		}
		/// <summary>
		/// Same comparison with the arguments swapped, giving the reverse order.
		/// </summary>
		public int compareDescending(string c1,string c2)
		{
			return c2.CompareTo(c1);
		}
		/// <summary>
		/// Starts false, so the first click on the user column sorts descending and the next sorts
		/// ascending.
		/// </summary>
		private bool domainAscending = false;
		private void c_listUsers_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
		{
			try
			{
				if( e.Column == 0 )
				{
					if( domainAscending )
						c_listUsers.Sorting = System.Windows.Forms.SortOrder.Ascending;
					else
						c_listUsers.Sorting = System.Windows.Forms.SortOrder.Descending;
				}
			}
			catch
			{ 
			}
			// Toggled on every header click, including clicks on the permissions column, so a
			// click there flips the next user-column order.
			domainAscending=!domainAscending;
		}
		#region Component Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// Unsubscribing from the static session event stops the session from keeping this
				// disposed control alive.
				TSSession.ConnectionStateChanged -= this.connectionHandler;
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion


		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.CheckBox c_cb_inherit;
		public PermissionList c_permissions;
		private System.Windows.Forms.Button c_btnRemoveUser;
		private System.Windows.Forms.Button c_brnAddUser;
		public System.Windows.Forms.ListView c_listUsers;
		private System.Windows.Forms.ColumnHeader columnUser;
		private System.Windows.Forms.ColumnHeader columnPermissions;
		private System.Windows.Forms.Label label2;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ToolTip toolTip1;


		/// <summary>
		/// Builds the list, editor, buttons and inherit checkbox. The checkbox's CheckedChanged
		/// runs c_cb_inherit_Click, so Checked changes made in code reach that handler too.
		/// </summary>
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
			this.c_permissions = new TalleLix.User.PermissionList();
			this.toolTip1 = new System.Windows.Forms.ToolTip( this.components );
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point( 0, 0 );
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size( 100, 23 );
			this.label1.TabIndex = 0;
			this.label1.Text = "label1";
			// 
			// c_cb_inherit
			// 
			this.c_cb_inherit.AutoSize = true;
			this.c_cb_inherit.Location = new System.Drawing.Point( 9, 165 );
			this.c_cb_inherit.Name = "c_cb_inherit";
			this.c_cb_inherit.Size = new System.Drawing.Size( 111, 17 );
			this.c_cb_inherit.TabIndex = 15;
			this.c_cb_inherit.Text = "Inherit from parent";
			this.toolTip1.SetToolTip( this.c_cb_inherit, "Inherit all permissions set for parent folder" );
			this.c_cb_inherit.UseVisualStyleBackColor = true;
			this.c_cb_inherit.Visible = false;
			this.c_cb_inherit.CheckedChanged += new System.EventHandler( this.c_cb_inherit_Click );
			// 
			// c_btnRemoveUser
			// 
			this.c_btnRemoveUser.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.c_btnRemoveUser.Location = new System.Drawing.Point( 246, 161 );
			this.c_btnRemoveUser.Name = "c_btnRemoveUser";
			this.c_btnRemoveUser.Size = new System.Drawing.Size( 80, 23 );
			this.c_btnRemoveUser.TabIndex = 13;
			this.c_btnRemoveUser.Text = "Remove";
			this.c_btnRemoveUser.Click += new System.EventHandler( this.c_btnRemoveUser_Click );
			// 
			// c_brnAddUser
			// 
			this.c_brnAddUser.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.c_brnAddUser.Location = new System.Drawing.Point( 160, 161 );
			this.c_brnAddUser.Name = "c_brnAddUser";
			this.c_brnAddUser.Size = new System.Drawing.Size( 80, 23 );
			this.c_brnAddUser.TabIndex = 12;
			this.c_brnAddUser.Text = "Add...";
			this.c_brnAddUser.Click += new System.EventHandler( this.c_brnAddUser_Click );
			// 
			// c_listUsers
			// 
			this.c_listUsers.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.c_listUsers.Columns.AddRange( new System.Windows.Forms.ColumnHeader[] {
            this.columnUser,
            this.columnPermissions} );
			this.c_listUsers.FullRowSelect = true;
			this.c_listUsers.HideSelection = false;
			this.c_listUsers.Location = new System.Drawing.Point( 9, 27 );
			this.c_listUsers.Name = "c_listUsers";
			this.c_listUsers.Size = new System.Drawing.Size( 316, 129 );
			this.c_listUsers.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.c_listUsers.TabIndex = 11;
			this.c_listUsers.UseCompatibleStateImageBehavior = false;
			this.c_listUsers.View = System.Windows.Forms.View.Details;
			this.c_listUsers.SelectedIndexChanged += new System.EventHandler( this.c_listUsers_SelectedIndexChanged );
			this.c_listUsers.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler( this.c_listUsers_ColumnClick );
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
			this.label2.Location = new System.Drawing.Point( 11, 11 );
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size( 60, 13 );
			this.label2.TabIndex = 10;
			this.label2.Text = "Share with:";
			// 
			// c_permissions
			// 
			this.c_permissions.AllowPermissions = 0;
			this.c_permissions.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.c_permissions.DenyPermissions = 0;
			this.c_permissions.Location = new System.Drawing.Point( 9, 195 );
			this.c_permissions.Name = "c_permissions";
			this.c_permissions.Size = new System.Drawing.Size( 318, 140 );
			this.c_permissions.TabIndex = 14;
			// 
			// SharingUsersPane
			// 
			this.Controls.Add( this.c_cb_inherit );
			this.Controls.Add( this.c_permissions );
			this.Controls.Add( this.c_btnRemoveUser );
			this.Controls.Add( this.c_brnAddUser );
			this.Controls.Add( this.c_listUsers );
			this.Controls.Add( this.label2 );
			this.Name = "SharingUsersPane";
			this.Size = new System.Drawing.Size( 336, 348 );
			this.SizeChanged += new System.EventHandler( this.SharingUsersPane_SizeChanged );
			this.ResumeLayout( false );
			this.PerformLayout();

		}

		private void SharingUsersPane_SizeChanged( object sender, System.EventArgs e )
		{
			// Keeps the user column filling the list beside the 75-wide permissions column; with
			// the designer width of 316 it becomes 219.
			this.columnUser.Width		= this.c_listUsers.Width - 97;
		}
	}
}
