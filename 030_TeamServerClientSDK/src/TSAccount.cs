using System;
using System.Windows.Forms;
using System.Data;
using System.Collections;
using TeamServer.Classes;
using TeamServer.Classes.Factory;
using TeamServer.Configuration;
using TeamServer.Interfaces;
using TeamServer.RemoteDataAdapters;

namespace TeamServer.Client.SDK
{
	/// <summary>
	/// An account represents a security system. An account usually is attached to a domain.
	/// </summary>
	public class TSAccount : TSGenericObject
	{ 
		/// <summary>
		/// Values are cast straight from the stored AccountType integer, so each number must match
		/// what the server stores; new accounts created here are always Department.
		/// </summary>
		public enum AccountTypeEnum
		{
			Domain = 1,
			Department = 2,
			// Name that the console (004) uses for the service account itself
			Perconal = Domain,
		}
			
		#region Runtime Variables
		/// <summary>
		/// Adapters and lists are created on first use and cached for the lifetime of this object.
		/// </summary>
		private IAccountAdapter accAdapter = null;
		private IUserAdapter usersAdapter = null;
		private TeamServer.Classes.TSAccount genAccount = null;
		private TSAccount parent = null;
		private TSUserGroupsList userGroups = null;
		private TSUsersList users = null;
		private TSAccountsList departments = null;
		#endregion

		#region Adapters
		/// <summary>
		/// Provides access to the remote adapter object.
		/// </summary>
		internal IAccountAdapter AccAdapter
		{
			get 
			{ 
				if( accAdapter == null )
					accAdapter = new RemoteAccountAdapter();

				return accAdapter; 
			}
		}

		/// <summary>
		///  Provides a container adapter which shall be used for all container operations like getting users from a department.
		/// </summary>
		private IGenericContainerAdapter ContainerAdapter
		{
			get { return (IGenericContainerAdapter)AccAdapter; }
		}

		/// <summary>
		/// Provides access to the remote adapter object.
		/// </summary>
		internal IUserAdapter UsersAdapter
		{
			get 
			{ 
				if( usersAdapter == null )
					usersAdapter = ClassFactory.GetRemoteDataAdapter(Class.User) as IUserAdapter;

				return usersAdapter; 
			}
		}
		#endregion

		#region Constructors
		/// <summary>
		/// Loads the account of the current session; a null result falls back to a new, unsaved
		/// account named after the user's domain.
		/// </summary>
		internal TSAccount()
		{
			DataSet ds = AccAdapter.GetCurrentAccount();
			InitFromData(ds);
		}

		internal TSAccount(int accountID)
		{
			InitFromData(AccAdapter.GetAccount(accountID));
		}

		internal TSAccount(DataSet ds)
		{
			InitFromData(ds);
		}

		/// <summary>
		/// Builds a new, unsaved department in memory only; nothing is sent to the server here.
		/// </summary>
		internal TSAccount(string name, int parentID)
		{
			genAccount = new TeamServer.Classes.TSAccount();
			if( genAccount == null )
				throw new Exception("Could not create new account.");

			genAccount.New();
			genAccount.ParentID = parentID;
			genAccount.ItemName = name;
			genAccount.AccountType = (int)AccountTypeEnum.Department;
			genAccount.Disabled = false;
		}

		/// <summary>
		/// A null parent gives parent ID 0, which the Parent property treats as "no parent".
		/// </summary>
		internal TSAccount(string name, TSAccount parent) : this(name, parent != null ? parent.ID : 0)
		{
			this.parent = parent;
		}

		/// <summary>
		/// Used when filling departments, so the row is imported without a further server call.
		/// </summary>
		internal TSAccount(DataRow row, TSAccount parent)
		{
			genAccount = new TeamServer.Classes.TSAccount();
			if( genAccount == null )
				throw new Exception("User is not initialized.");

			genAccount.ImportData(row);
			this.parent = parent;
		}

		private void InitFromData(DataSet ds)
		{
			genAccount = new TeamServer.Classes.TSAccount();
			if( genAccount == null )
				throw new Exception("Cannot create account object.");

			// Null data is not an error: the account becomes a new item named after the current
			// user's domain.
			if( ds == null )
			{
				genAccount.New();
				genAccount.ItemName = TSSession.CurrentSession.CurrentUser.DomainName;
				return;
			}

			genAccount.DataSet = ds;
		}
		#endregion

		#region Properties
		/// <summary>
		/// Throws rather than returning null, so every property below fails loudly if no account
		/// object was ever created.
		/// </summary>
		internal TeamServer.Classes.TSAccount GenAccount
		{
			get 
			{ 
				if( genAccount == null )
					throw new Exception("Account object is not loaded and cannot be accessed.");
				
				return genAccount; 
			}
		}

		protected override TeamServer.Classes.TSItem GenericObject { get {return GenAccount;} }

		/// <summary>
		/// The ID of the account.
		/// </summary>
		public int ID
		{ get { return GenAccount.ItemID; } }

		/// <summary>
		/// Gets/sets the name of the account.
		/// </summary>
		public string Name
		{ 
			get { return GenAccount.ItemName; }
			set { GenAccount.ItemName = value; }            
		}		

		/// <summary>
		/// The date the account was created.
		/// </summary>
		public DateTime DateCreated
		{ get { return GenAccount.DateCreated; } }

		/// <summary>
		/// The date the account was modified last time.
		/// </summary>
		public DateTime DateModified
		{ get { return GenAccount.DateModified; } }

		public int UsersFolderID
		{
			get { return GenAccount.UsersFolderID; }
		}

		public AccountTypeEnum AccountType
		{
			get { return (AccountTypeEnum)(GenAccount.AccountType); }
		}

		internal int ParentID
		{
			get { return GenAccount.ParentID; }
		}

		public string Description
		{
			get
			{
				return GenAccount.Description;
			}
			set
			{
				GenAccount.Description = value;
			}
		}
		
		/// <summary>
		/// Returns true if the current user is allowed to edit the web access settings.
		/// </summary>
		public bool WebAccessEditEnabled
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// If true the users of the accounts will be denied from logging in.
		/// </summary>
		public bool Disabled
		{ get { return GenAccount.Disabled; } }

		public DateTime DisabledDate
		{
			get
			{				
				return GenAccount.DisabledDate;				
			}
		}
		public string DisabledReason
		{
			get
			{				
				return GenAccount.DisabledReason;				
			}
		}

		/// <summary>
		/// Returns the administrator for the current account.
		/// </summary>
		public TSUser Administrator
		{
			get
			{
				return TSSession.CurrentSession.Administration.Users.GetByID( GenAccount.DefaultAdminID );
			}
		}

		/// <summary>
		/// Returns the phone number of the administrator.
		/// </summary>
		public string AdministratorPhone
		{
			get
			{
				return GenAccount.DefaultAdminPhone;
			}
		}

		/// <summary>
		/// Returns the e-mail address of the administrator.
		/// </summary>
		public string AdministratorMail
		{
			get
			{
				return GenAccount.DefaultAdminEMail;
			}
		}

		/// <summary>
		/// Returns the billing person for the current account.
		/// </summary>
		public TSUser BillingPerson
		{
			get
			{
				return TSSession.CurrentSession.Administration.Users.GetByID( GenAccount.BillingPersonID );
			}
		}

		/// <summary>
		/// If the account is a department account, then it has a parent account.
		/// </summary>
		public TSAccount Parent
		{
			get
			{
				// The parent is fetched from the server once and cached; IDs of 0 or below mean no
				// parent and return null.
				if( parent == null && GenAccount.ParentID > 0 )
					parent = new TSAccount(GenAccount.ParentID);

				return parent;
			}
		}

		/// <summary>
		/// Returns the list of user groups associated with the account.
		/// </summary>
		public TSUserGroupsList UserGroups
		{
			get 
			{
				if( userGroups == null )
					FillUserGroups();

				return userGroups; 
			}
		}

		/// <summary>
		/// Returns the list of users associated with the account.
		/// </summary>
		public TSUsersList Users
		{
			get 
			{	
				// Account 1 and domain accounts keep their own user list; departments instead
				// return the members of their group of type Users, or null if they have none.
				if( ID == 1 || this.AccountType == AccountTypeEnum.Domain )
				{
					if( users == null )
						FillUsers();

					return users;
				}
				else
				{
					TSUserGroup ug = this.UserGroups.GetByType( TSUserGroup.GroupTypesEnum.Users );
					if( ug != null )
						return ug.Users;
					else
						return null;
				}				
			}
		}

		/// <summary>
		/// Returns a list of departments associated with the current account.
		/// </summary>
		public TSAccountsList Departments
		{
			get 
			{ 
				if( departments == null )
					FillDepartments();

				return departments; 
			}
		}
		#endregion

		#region Methods
		public void ResetPassword(TSUser user, string newPassword)
		{
			UsersAdapter.ResetPassword(user.ID, newPassword);
		}

		public void ResetPassword(TSUser user, string newPassword, bool sendEMail)
		{
			UsersAdapter.ResetPassword(user.ID, newPassword, sendEMail);
		}

		/// <summary>
		/// Returns the user group given by its ID from the current account.
		/// </summary>
		/// <param name="userGroupID">User group of the account to search for.</param>
		/// <param name="recursive">Set this to true if search shall be performed recursively for all departments.</param>
		/// <returns>The user group, if found, otherwise null.</returns>
		public TSUserGroup GetUserGroup_ByID(int userGroupID, bool recursive)
		{
			// With recursive false only this account's groups are searched; with true the
			// departments are searched depth first and the first match wins.
			if( this.UserGroups == null)
				return null;

			TSUserGroup ug = this.UserGroups.GetByID(userGroupID);

			if( ug != null || recursive == false )
				return ug;

			if( this.Departments == null )
				return null;

			// if ug still is null and the recursive flag is set, then we'll continue with the departments
			foreach( TSAccount acc in this.Departments )
			{
				if( acc.UserGroups != null )
				{
					ug = acc.GetUserGroup_ByID(userGroupID, true);
					if( ug != null )								
						return ug;
				}
			}

			return null;
		}

		/// <summary>
		/// Each reload goes back to the server regardless of what is cached.
		/// </summary>
		public void ReloadLists()
		{
			ReloadUsers();
			ReloadUserGroups();
			ReloadDepartments();
		}

		public void ReloadDepartments()
		{
			FillDepartments();
		}

		public void ReloadUsers()
		{
			FillUsers();
		}

		public void ReloadUserGroups()
		{
			FillUserGroups();
		}

		internal TSAccount Create(string name)
		{
			TSAccount acc = new TSAccount(name, this);
			return acc;
		}

		/// <summary>
		/// Sets the admin for this account.
		/// </summary>
		/// <param name="admin">The administrator for this account.</param>
		public void SetDefaultAdmin(TSUser admin)
		{
			// Only the ID is copied into the account data; nothing is saved to the server here.
			if( admin == null )
				throw new Exception("Admin parameter may not be null.");

			GenAccount.DefaultAdminID = admin.ID;
		}
		public void SetBillingPerson(TSUser user)
		{
			if( user == null )
				throw new Exception("User parameter may not be null.");
		
			GenAccount.BillingPersonID = user.ID;
		}		
		#endregion
		
		/// <summary>
		/// Override string representation of the object.
		/// </summary>
		public override string ToString()
		{
			// Checks the field, not GenAccount, so ToString never throws on an uninitialised
			// account.
			if( genAccount == null)
				return "<not initialized>";

			return string.Format("[{0} (id: {1})]", Name, ID);
		}

		

		public string GeneratePassword()
		{
			return TSUser.GeneratePassword();
		}

		public string[] SendPassword(TSUser user)
		{
			return TSUser.SendPassword(user);
		}
		#region Filling Objects
		
		private void FillUserGroups()
		{
			// The current list is passed by reference so it can be refilled rather than replaced.
			this.userGroups = TSUserGroup.GetUserGroups(this.ID, ref this.userGroups, this);			
		}

		private void FillUsers() 
		{
			ClassInfo ci = ClassFactory.GetClassInfo(Class.User);
			DataSet ds = null;
			try
			{
				DataTable dt = null;
				// try to get items from the container
				try
				{
					// DoEvents around the blocking server call keeps the interface responsive, but
					// lets other UI handlers run in the middle of this method.
					Application.DoEvents();
					// Users are fetched for the whole class, not for this account's container as
					// departments are.
					ds =  UsersAdapter.GetItems((int)Class.User, ci.DataSet);
					Application.DoEvents();

					// check if the server returned what we asked for
					if( ds == null )
						throw new Exception("Failed to retrieve users from server.");

					dt = ds.Tables[Tables.ItemTable];
					if( dt == null )
						throw new Exception("Failed to retrieve users from server.");

				}
				// the container could not be enumerated - permissions probably don't allow it.
				// use the normal container - which should be full and has no status enabled
				catch( PermissionException )
				{
					// On a permission failure the shared item table is used instead, and no person
					// table is available, so users are built without person rows.
					dt = ClassFactory.ItemClassInfo.DataTable;
				}

				// if the client object does not exist yet, then create it
				if( this.users == null )
					this.users = new TSUsersList(this);

				// The existing list object is cleared and reused so holders of the reference see
				// the new contents.
				this.users.Clear();
				
				DataTable dtPersons = null;
				DataRow drPerson = null;
				
				if( ds != null && ds.Tables.Contains(Tables.Person))
					dtPersons = ds.Tables[Tables.Person];
				

			
				foreach(DataRow dru in dt.Rows)
				{		
				
					// find a person for this user
					if( dtPersons != null )
					{
						// Picks the highest revision of the person row for this user; for example
						// revisions 1 and 3 give revision 3. No match gives a null person.
						DataRow[] res = dtPersons.Select("ItemID = " + dru[TSItemFields.ItemID], "Revision DESC");
						drPerson =  res.Length > 0 ? res[0] : null;
					}
					
					// create the user
					users.Add( new TSUser(dru, drPerson) );

					// let the gui update
					Application.DoEvents();
				}
				
				// --------- BUGFIX -------
				// Dispose all problematic tables
				dtPersons = null;

				// do not clear the datatable from within the const
				dt = null;	
			}
			catch
			{
				throw;
			}			
			finally
			{
				// Only the downloaded data set is cleared and disposed; the shared fallback table
				// is never touched here.
				if( ds != null )
				{
					ds.Clear();
					ds.Dispose();
					ds = null;
				}
			}
		}

		private void FillDepartments()
		{
			ClassInfo ci = ClassFactory.GetClassInfo(Class.Account);
			DataSet dsCont = null;
			try
			{
				// Departments are read as child accounts of this account's ID through the
				// container adapter.
				dsCont = ContainerAdapter.GetItems( this.ID, (int)Class.Account, ci.DataSet );
				if( dsCont == null )
					throw new Exception("Failed to retrieve departments from server.");

				DataTable dtCont = dsCont.Tables[Tables.ItemTable];
				if( dtCont == null )
					throw new Exception("Failed to retrieve departments from server.");

				// if the client object does not exist yet, then create it
				if( this.departments == null )
					this.departments = new TSAccountsList(this);
				else
					this.departments.Clear(); //else clear all items

				foreach(DataRow dr in dtCont.Rows)
				{					
					// create each account, the account is always part of the current account
					departments.Add( new TSAccount(dr, this) );
				}

				// do not clear the datatable from within the const
				dtCont = null;				
			}
			catch
			{
				throw;
			}
			finally
			{
				if( dsCont != null )
				{
					dsCont.Clear();
					dsCont.Dispose();
					dsCont = null;
				}
			}
		}

		public void SendRegistrationEmail(TSUser user)
		{
			// get the user's adapter
			IUserAdapter adp = (IUserAdapter) ClassFactory.GetRemoteDataAdapter(Class.User);
			// If no user adapter is available the mail is silently skipped.
			if( adp != null )
				adp.SendUserRegistrationEmail(user.ID);
		}
		#endregion

		#region Events
		public delegate void EventUserCreatedHandler( TSUser user, ArrayList groups);
		public delegate void EventUserDeletedHandler( TSUser user);
		public delegate void EventUserDeleteCanceledHandler( TSUser user);
		public delegate void EventUserAddedHandler( TSUser user, TSUserGroup userGroup);
		public delegate void EventUserRemovedHandler( TSUser user, TSUserGroup userGroup);

		/// <summary>
		/// These three events are static, so handlers receive notifications from every account and
		/// stay subscribed until removed.
		/// </summary>
		static public event EventUserCreatedHandler UserCreated;
		static public event EventUserDeletedHandler UserDeleted;
		static public event EventUserDeletedHandler UserDeleteCanceled;
		public event EventUserAddedHandler UserAdded;
		public event EventUserRemovedHandler UserRemoved;

		internal void OnUserCreated(TSUser user, ArrayList groups)
		{	
			if( UserCreated != null )
			{									
				// Handlers are called one at a time so a Control handler can be marshalled to its
				// own UI thread; others run on the calling thread.
				Delegate[] delegates = UserCreated.GetInvocationList();

				for(int i = 0; i < delegates.Length; i++ )
				{
					// if the type of the delegate is derived from System.Windows.Forms.Control and that object
					// needs an invoke to the forms thread then use that to invoke the delegate
					if( delegates[i].Target is System.Windows.Forms.Control && ((System.Windows.Forms.Control)delegates[i].Target).InvokeRequired == true)
						((Control)delegates[i].Target).Invoke(delegates[i], new object[] { user, groups} );
					else
						delegates[i].Method.Invoke(delegates[i].Target, new object[] { user, groups} );				
				}
			}
		}

		internal void OnUserDeleted(TSUser user)
		{				
			if( UserDeleted != null )
			{									
				Delegate[] delegates = UserDeleted.GetInvocationList();

				for(int i = 0; i < delegates.Length; i++ )
				{
					// if the type of the delegate is derived from System.Windows.Forms.Control and that object
					// needs an invoke to the forms thread then use that to invoke the delegate
					if( delegates[i].Target is System.Windows.Forms.Control && ((System.Windows.Forms.Control)delegates[i].Target).InvokeRequired == true)
						((Control)delegates[i].Target).Invoke(delegates[i], new object[] { user} );
					else
						delegates[i].Method.Invoke(delegates[i].Target, new object[] { user} );				
				}
			}
		}

		internal void OnUserDeleteCancelled(TSUser user)
		{
			if( UserDeleteCanceled != null )
			{									
				Delegate[] delegates = UserDeleteCanceled.GetInvocationList();

				for(int i = 0; i < delegates.Length; i++ )
				{
					// if the type of the delegate is derived from System.Windows.Forms.Control and that object
					// needs an invoke to the forms thread then use that to invoke the delegate
					if( delegates[i].Target is System.Windows.Forms.Control && ((System.Windows.Forms.Control)delegates[i].Target).InvokeRequired == true)
						((Control)delegates[i].Target).Invoke(delegates[i], new object[] { user} );
					else
						delegates[i].Method.Invoke(delegates[i].Target, new object[] { user } );				
				}
			}
		}

		internal void OnUserAdded(TSUser user, TSUserGroup userGroup)
		{	
			
			if( this.UserAdded != null )
			{									
				Delegate[] delegates = UserAdded.GetInvocationList();

				for(int i = 0; i < delegates.Length; i++ )
				{
					// if the type of the delegate is derived from System.Windows.Forms.Control and that object
					// needs an invoke to the forms thread then use that to invoke the delegate
					if( delegates[i].Target is System.Windows.Forms.Control && ((System.Windows.Forms.Control)delegates[i].Target).InvokeRequired == true)
						((Control)delegates[i].Target).Invoke(delegates[i], new object[] { user, userGroup} );
					else
						delegates[i].Method.Invoke(delegates[i].Target, new object[] { user, userGroup} );				
				}
			}
		}

		internal void OnUserRemoved(TSUser user, TSUserGroup userGroup)
		{	
			if( this.UserRemoved != null )
			{									
				Delegate[] delegates = UserRemoved.GetInvocationList();

				for(int i = 0; i < delegates.Length; i++ )
				{
					// if the type of the delegate is derived from System.Windows.Forms.Control and that object
					// needs an invoke to the forms thread then use that to invoke the delegate
					if( delegates[i].Target is System.Windows.Forms.Control && ((System.Windows.Forms.Control)delegates[i].Target).InvokeRequired == true)
						((Control)delegates[i].Target).Invoke(delegates[i], new object[] { user, userGroup} );
					else
						delegates[i].Method.Invoke(delegates[i].Target, new object[] { user, userGroup} );				
				}
			}
		}	
		#endregion 
	}
}
