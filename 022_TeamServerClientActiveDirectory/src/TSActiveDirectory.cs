using System;
using System.Collections;
using System.DirectoryServices;
using System.Data;
using PropertyCollection = System.DirectoryServices.PropertyCollection;

using TeamServer.Configuration;
using TeamServer.Classes;

namespace TeamServer.Client.ActiveDirectory
{
	/// <summary>
	/// Delegate for the <see cref="TSActiveDirectory.GroupExists"/>, <see cref="TSActiveDirectory.GroupNotExists"/> and <see cref="TSActiveDirectory.UserExists"/> events.
	/// </summary>
	public delegate void TSActiveDirectoryEventHandler(object sender, TSActiveDirectoryEventArgs e);

	/// <summary>
	/// Actions of the <see cref="TSActiveDirectory.GroupExists"/>, <see cref="TSActiveDirectory.GroupNotExists"/> and <see cref="TSActiveDirectory.UserExists"/> events.
	/// </summary>
	public enum TSActiveDirectoryAction
	{
		/// <summary>
		/// Cancel current importing. The action depends on event type (group/user)
		/// </summary>
		Cancel,
		/// <summary>
		/// Ignore importing. The action depends on event type (group/user)
		/// </summary>
		Ignore,
		/// <summary>
		/// Create a new item in the App.Server
		/// </summary>
		Create,
		/// <summary>
		/// Override properties of the current item in the App.Server
		/// </summary>
		Override
	}

	/// <summary>
	/// The declaration of the <see cref="TSActiveDirectory.GroupExists"/>, <see cref="TSActiveDirectory.GroupNotExists"/> and <see cref="TSActiveDirectory.UserExists"/> event arguments.
	/// </summary>
	public class TSActiveDirectoryEventArgs : EventArgs
	{
		private string message;
		/// <summary>
		/// The message
		/// </summary>
		public string Message{get{ return message;}}
		/// <summary>
		/// The action to process
		/// </summary>
		private TSActiveDirectoryAction action = TSActiveDirectoryAction.Ignore; 
		/// <summary>
		/// The action to process
		/// </summary>
		public TSActiveDirectoryAction Action 
		{ 
			get { return action; } 
			set { action = value; } 
		}

		/// <summary>
		/// The constructor
		/// </summary>
		/// <param name="message">The message of the exception</param>
		public TSActiveDirectoryEventArgs(string message){this.message = message;}
	}

	/// <summary>
	/// Imports users and user groups from the LDAP database.
	/// </summary>
	/// 
	public class TSActiveDirectory : System.ComponentModel.Component
	{
		#region Private Fields
			private TSActiveDirectoryEventHandler mGroupExists;
			private TSActiveDirectoryEventHandler mGroupNotExists;
			private TSActiveDirectoryEventHandler mUserExists;
		#endregion Private Fields

		#region Events
		/// <summary>
		/// Occurs when trying to create UserGroup with existing name		
		/// </summary>
		[System.ComponentModel.Description("Occurs when trying to create UserGroup with existing name")]
		public event TSActiveDirectoryEventHandler GroupExists
		{
			// Synchronized on an instance accessor locks the component itself, so add and remove
			// are serialized. Raising the event reads the field without that lock.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]			
			add {mGroupExists += value;}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]			
			remove {mGroupExists -= value;}
		}

		/// <summary>
		/// Occurs when trying to import Users with memberships if UserGroup does not exist
		/// </summary>
		[System.ComponentModel.Description("Occurs when trying to import Users with memberships if UserGroup does not exist")]
		public event TSActiveDirectoryEventHandler GroupNotExists
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add {mGroupNotExists += value;}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove {mGroupNotExists -= value;}
		}

		/// <summary>
		/// Occurs when trying to create User with existing pair of name - login		
		/// </summary>
		[System.ComponentModel.Description("Occurs when trying to create User with existing pair of name - login")]
		public event TSActiveDirectoryEventHandler UserExists
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add {mUserExists += value;}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove {mUserExists -= value;}
		}
		#endregion Events

		#region Private Fields
			/// <summary>
			/// Default AccountID value
			/// </summary>
			private int accountID = 1;
		#endregion Private Fields

		#region Public Fields
		/// <summary>
		/// The default account for new UserGroups
		/// </summary>
		public int AccountID
		{
			get
			{
				return accountID;
			}
			set
			{
				accountID = value;
			}
		}
		#endregion Private Fields

		#region Static Properties
			/// <summary>
			/// Getting the DictionaryBuilder class
			/// </summary>
			private static TSDictionaryBuilder DicBuilder
			{
				get
				{
					// The dictionaries are loaded on first use and cached in static fields for the
					// life of the process, shared by all instances. Later changes to them are not
					// picked up.
					if( dicBuilder == null )
					{
						dicBuilder = new TSDictionaryBuilder();
						dicBuilder.GetDictionaries();
					}
					return dicBuilder;
				}
			}

			/// <summary>
			/// Getting the TSDictionary class with Countries
			/// </summary>
			private static TSDictionary Countries
			{
				get
				{
					if( countries == null )
					{
						DataRow dr = DicBuilder.Get(1);
						countries = new TSDictionary();
						countries.LoadData( Convert.ToString(dr["FriendlyName"]) );
					}

					return countries;
				}
			}

			/// <summary>
			/// Getting the TSDictionary class with States
			/// </summary>
			private static TSDictionary States
			{
				get
				{
					if( states == null )
					{
						DataRow dr = DicBuilder.Get(2);
						states = new TSDictionary();
						states.LoadData( Convert.ToString(dr["FriendlyName"]) );
					}

					return states;
				}
			}
		#endregion Static Properties

		#region Initilization
			/// <summary>
			/// The constructor
			/// </summary>
			/// <param name="accountID">The default account for new User/UserGroup</param>
			public TSActiveDirectory(int accountID)
			{
				this.accountID = accountID;
			}
		
			/// <summary>
			/// The constructor
			/// </summary>
			public TSActiveDirectory() : this(1)
			{
			}
		
			/// <summary>
			/// Constructor.
			/// </summary>
			/// <param name="container">The container for auto dispose of the object</param>
			public TSActiveDirectory(System.ComponentModel.IContainer container)
			{
				///
				/// Required for Windows.Forms Class Composition Designer support
				///
				container.Add(this);
				// This overload does not chain to the int constructor, so AccountID keeps its
				// initial value of 1.
				InitializeComponent();
			}

			/// <summary>
			/// The Clean Up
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

			#region Component Designer generated code
			/// <summary>
			/// Required method for Designer support - do not modify
			/// the contents of this method with the code editor.
			/// </summary>
			private void InitializeComponent()
			{
				this.components = new System.ComponentModel.Container();
			}
			#endregion Component Designer generated code
		#endregion Initilization

		#region Private Methods

			/// <summary>
			/// Overrides properties of existing UserGroup
			/// </summary>
			/// <param name="group">The group for overriding</param>
			private TSUserGroup OnGroupExists(TSUserGroup group)
			{
				if( mGroupExists == null )
					return null;

				// With no handler, or any action other than Override, the existing group is left
				// untouched and null is returned.
				TSActiveDirectoryEventArgs e = new TSActiveDirectoryEventArgs(string.Format("An UserGroup \"{0}\" exists", group.ItemName));
				mGroupExists(this,e);

				string description;
				switch(e.Action)
				{
					case TSActiveDirectoryAction.Override:
						try
						{
							// Read reloads the stored group and would discard the imported
							// description, so it is captured first. Only the description is
							// overridden.
							description = group.Description;
							group.Read(group.ItemID);
							group.Description = description;
							group.Save();
							group.Read(group.ItemID);
							return group;
						}
						catch{throw;}
					default:
						return null;
				}

			}

			/// <summary>
			/// The handler of the <see cref="GroupNotExists"/> event
			/// </summary>
			/// <param name="e">The event data</param>
			private void OnGroupNotExists(TSActiveDirectoryEventArgs e)
			{
				if( mGroupNotExists != null )
					mGroupNotExists(this,e);
			}

			/// <summary>
			/// Checks of Item existence
			/// </summary>
			/// <param name="item">The item to check existence</param>
			/// <param name="level">The current string level</param>
			/// <returns>ItemID of the Item in the database on success or 0 otherwise</returns>
			private int CheckExistance(TSItem item, int level)
			{
				string name = item.ItemName;
				if( level > 0 )
				{
					// A positive level is appended as a numeric suffix, e.g. "Sales" at level 1 is
					// tested as "Sales 1".
					item.ItemName = item.ItemName+" "+level;
				}

				int ret = item.Exists();
				if( ret > 0 ) 
				{
					// Level -1 means attach rather than rename: the found ItemID is written into
					// the row and marked modified so a later save updates the stored item.
					if( level < 0 )
					{
						item.CurrentRow["ItemID"] = ret;
						item.SetModified();
						return ret;
					}

					// The base name is restored before recursing so suffixes never stack: if
					// "Sales 1" is taken, "Sales 2" is tried next, not "Sales 1 2".
					item.ItemName = name;
					return CheckExistance(item,++level);
				}

				// When no match is found, the item keeps the last name tried, suffix included, and
				// the non-positive result of Exists is returned.
				return ret;
			}

			/// <summary>
			/// Merges two objects
			/// </summary>
			/// <param name="item1">The first object to merge - object will be changed due to second one</param>
			/// <param name="item2">The second object to merge - object will have no chenges.</param>
			/// <returns><paramref name="item1"/> with properties of the <paramref name="item2"/></returns>
			private TSItem Merge(TSGenericClass item1, TSGenericClass item2)
			{
				// Objects of different classes are not merged, and item1 comes back unchanged.
				if( item1.ClassID != item2.ClassID )
					return item1;

				DataTable dt = item2.DataTable;
				DataRow dr1 = item1.CurrentRow;
				DataRow dr2 = item2.CurrentRow;
				foreach(DataColumn dc in dt.Columns)
				{
					// Every column the target also has is copied whenever the source value is not
					// a null reference. On the person path this means stored values replace
					// imported ones, and DBNull counts as a value here.
					if( dr1.Table.Columns.Contains(dc.ColumnName) && dr2[dc.ColumnName] != null)
					{
						dr1[dc.ColumnName] = dr2[dc.ColumnName];
					}
				}

				return item1;
			}

			/// <summary>
			/// Updates the Person info from the given person object
			/// </summary>
			/// <param name="user">A user to update</param>
			/// <param name="existingPesonID">The person id</param>
			private void UpdatePersonInfo(TSUser user, int existingPesonID)
			{
				// Reading the original data from the database
				TSPerson person = new TSPerson();			
				person.Read(existingPesonID);
				
				// Setting the ItemID and Revision into the user object to prevent identity problems
				user.PersonInfo.CurrentItemRow["ItemID"] = existingPesonID;
				user.PersonInfo.CurrentItemRow["Revision"] = person.Revision;
				
				// Merge the empty properties of the person with current ones
				Merge(user.PersonInfo, person);

				// SetModified makes the save write the merged row as an update. PersonID then
				// links the user to the stored person instead of a new one.
				user.PersonInfo.SetModified();
				user.CurrentRow["PersonID"] = existingPesonID;				
			}

			/// <summary>
			/// Overrides properties of existing User
			/// </summary>
			/// <param name="user">The User to override</param>
			private TSUser OnUserExists(TSUser user)
			{
				if( mUserExists == null )
					return null;

				TSActiveDirectoryEventArgs e = new TSActiveDirectoryEventArgs(string.Format("An User \"{0}\" exists", user.ItemName));
				mUserExists(this, e);

				object existingPesonID;
				switch(e.Action)
				{
					case TSActiveDirectoryAction.Override:
						try
						{
							// Override keeps the stored user's person when one is linked.
							// Otherwise the imported person data is saved as it is.
							existingPesonID=TSItem.GetItemProperty(user.ItemID, Class.User, "PersonID");
							if(existingPesonID != null)
							{
								UpdatePersonInfo(user, (int)existingPesonID);
							}

							user.SetModified();
							user.Save();
							user.Read(user.ItemID);
							return user;
						}
						catch{throw;}
					case TSActiveDirectoryAction.Create:
						try
						{
							// Create makes a second user instead: the name gets the first free
							// suffix counting from 1, e.g. "Ann Lee 1", before saving.
							CheckExistance(user,1);
							user.Save();
							return user;
						}
						catch{throw;}
					default:
						return null;
				}

			}
		#endregion Private Methods

		#region Public Static Methods
			/// <summary>
			/// Conver a string query into the valid patch for creation a DirectoryEntry
			/// </summary>
			/// <param name="query">Input string</param>
			/// <returns>LDAP path</returns>
			private static string GetPath(string query)
			{
				if( query.StartsWith("LDAP://", StringComparison.OrdinalIgnoreCase) )
					return query;

				return "LDAP://"+query;
			}

			/// <summary>
			/// Initializes a new instance of the <see cref="DirectoryEntry"/> class which describes the current domain.
			/// </summary>
			/// <returns><see cref="DirectoryEntry"/> of the current domain on success or <b>null</b> otherwise</returns>
			public static DirectoryEntry GetCurrentDomain()
			{
				// The parameterless DirectoryEntry binds to the current domain under the caller's
				// credentials.
				return new DirectoryEntry();
			}

			/// <summary>
			/// Initializes a new instance of the <see cref="DirectoryEntry"/> class using the specified LDAP server name
			/// </summary>
			/// <param name="server">The LDAP server name.</param>
			/// <returns><see cref="DirectoryEntry"/> of the server on success or <b>null</b> otherwise</returns>
			public static DirectoryEntry GetServer(string server)
			{
				// Get the LDAP path for the DirectoryEntry
				string path = GetPath(server);
				return new DirectoryEntry(path);
			}

			/// <summary>
			/// Initializes a new instance of the <see cref="DirectoryEntry"/> class using the specified domain specific parameters.
			/// </summary>
			/// <param name="server">The LDAP server name.</param>
			/// <param name="userName">The username of the user's account.</param>
			/// <param name="password">The user's password.</param>
			/// <returns><see cref="DirectoryEntry"/> of the server on success or <b>null</b> otherwise</returns>
			public static DirectoryEntry GetServer(string server, string userName, string password)
			{
				string path = GetPath(server);
				return new DirectoryEntry(path,userName,password);
			}

			/// <summary>
			/// Initializes a new instance of the <see cref="DirectoryEntry"/> class using the specified LDAP domain
			/// </summary>
			/// <param name="domain">The LDAP domain.</param>
			/// <returns><see cref="DirectoryEntry"/> of the domain on success or <b>null</b> otherwise</returns>
			public static DirectoryEntry GetDomain(string domain)
			{
				string path = GetPath(domain);
				return new DirectoryEntry(path);
			}

			/// <summary>
			/// Initializes a new instance of the <see cref="DirectoryEntry"/> class using the specified domain specific parameters.
			/// </summary>
			/// <param name="domain">The LDAP domain.</param>
			/// <param name="userName">The username of the user's account.</param>
			/// <param name="password">The user's password.</param>
			/// <returns><see cref="DirectoryEntry"/> of the domain on success or <b>null</b> otherwise</returns>
			public static DirectoryEntry GetDomain(string domain, string userName, string password)
			{
				string path = GetPath(domain);
				return new DirectoryEntry(path,userName,password);
			}

			/// <summary>
			/// Initializes a new instance of the <see cref="DirectoryEntry"/> class using the specified LDAP query
			/// </summary>
			/// <param name="query">The LDAP path for current DirectoryEntry.</param>
			/// <returns><see cref="DirectoryEntry"/> of the query on success or <b>null</b> otherwise</returns>
			public static DirectoryEntry GetObject(string query)
			{
				string path = GetPath(query);
				return new DirectoryEntry(path);
			}

			/// <summary>
			/// Initializes a new instance of the <see cref="DirectoryEntry"/> class using the specified domain specific parameters
			/// </summary>
			/// <param name="query">The LDAP path for current DirectoryEntry.</param>
			/// <param name="userName">The username of the user's account.</param>
			/// <param name="password">The user's password.</param>
			/// <returns><see cref="DirectoryEntry"/> of the query on success or <b>null</b> otherwise</returns>
			public static DirectoryEntry GetObject(string query, string userName, string password)
			{
				string path = GetPath(query);
				return new DirectoryEntry(path,userName,password);
			}

			/// <summary>
			/// Determines whether entry has children .
			/// </summary>
			/// <param name="entry">An entry to check</param>
			/// <returns>True if the <paramref name="entry"/> has children. False otherwise</returns>
			public static bool HasChildren(DirectoryEntry entry)
			{
				IEnumerator enumerator = entry.Children.GetEnumerator();

				// One MoveNext is enough to tell, so the children are never counted.
				return enumerator.MoveNext();
			}

			/// <summary>
			/// Determines the entry name
			/// </summary>
			/// <param name="entry">Entry to determine the name</param>
			/// <returns>The name of the entry on success or empty string otherwise</returns>
			public static string GetEntryName(DirectoryEntry entry)
			{
				string name = entry.Name;

				// This strips the attribute type from the relative name, e.g. "OU=Sales" gives
				// "Sales". A name without '=' comes back unchanged.
				int ind = name.IndexOf('=');
				if( ind >= 0 )
				{
					name = name.Substring(ind+1);
				}

				return name;
			}

			/// <summary>
			/// Determines an User by LDAP Entry
			/// </summary>
			/// <param name="entry">The Entry of the LDAP database</param>
			/// <returns>The <see cref="TSUser"/> object where Entry is a User. Otherwise <b>null</b> returned.</returns>
			public static TSUser GetUser(DirectoryEntry entry)
			{
				// Any exception while reading attributes makes the method return null instead of a
				// partial user.
				try
				{
					if( !entry.SchemaClassName.ToLower().Equals("user") ) 
						return null;

					PropertyCollection pc = entry.Properties;
					
					if( pc.Count == 0 || !pc.Contains("objectCategory")) 
						return null;

					// Check that the enrty is a person
					string val = pc["objectCategory"][0].ToString();
					// objectCategory holds a distinguished name, and only entries whose category
					// contains "person" are accepted.
					if(val.ToLower().IndexOf("person")==-1) 
						return null;
					

					TSUser user = new TSUser();
					user.New();
					user.ExpirationDate = TSCommon.MaximalDate;
					
					// Only the first value of each attribute is used, so further values of
					// multi-valued ones such as otherTelephone or otherMobile are ignored.
					if( pc.Contains("name") ){user.ItemName = pc["name"][0].ToString();}
					if( pc.Contains("sAMAccountName") ){user.Login = pc["sAMAccountName"][0].ToString();}

					TSPerson pi = user.PersonInfo;
					if( pc.Contains("givenName") ){pi.FirstName = pc["givenName"][0].ToString();}					
					if( pc.Contains("sn") ){pi.LastName = pc["sn"][0].ToString();}
					if( pc.Contains("initials") ){pi.MiddleName = pc["initials"][0].ToString();}
					if( pc.Contains("mailNickname") ){pi.NickName = pc["mailNickname"][0].ToString();}					
					if( pc.Contains("description") ){pi.Comment = pc["description"][0].ToString();}

					if( pc.Contains("telephoneNumber") ){pi.Details.AddPhone(TSPhone.ParseOutlookPhone(pc["telephoneNumber"][0].ToString()),PhoneTypesEnum.Tel);}
					if( pc.Contains("otherTelephone") ){pi.Details.AddPhone(TSPhone.ParseOutlookPhone(pc["otherTelephone"][0].ToString()),PhoneTypesEnum.Tel);}
					if( pc.Contains("homePhone") ){pi.Details.AddPhone(TSPhone.ParseOutlookPhone(pc["homePhone"][0].ToString()),PhoneTypesEnum.HomePhone);}
					if( pc.Contains("otherHomePhone") ){pi.Details.AddPhone(TSPhone.ParseOutlookPhone(pc["otherHomePhone"][0].ToString()),PhoneTypesEnum.HomePhone);}
					if( pc.Contains("mobile") ){pi.Details.AddPhone(TSPhone.ParseOutlookPhone(pc["mobile"][0].ToString()),PhoneTypesEnum.Mobile);}
					if( pc.Contains("otherMobile") ){pi.Details.AddPhone(TSPhone.ParseOutlookPhone(pc["otherMobile"][0].ToString()),PhoneTypesEnum.Mobile);}
					
					if( pc.Contains("facsimileTelephoneNumber") ){pi.Details.AddPhone(TSPhone.ParseOutlookPhone(pc["facsimileTelephoneNumber"][0].ToString()),PhoneTypesEnum.Fax);}
					if( pc.Contains("otherFacsimileTelephoneNumber") ){pi.Details.AddPhone(TSPhone.ParseOutlookPhone(pc["otherFacsimileTelephoneNumber"][0].ToString()),PhoneTypesEnum.Fax);}
					
					if( pc.Contains("ipPhone") ){pi.Details.AddPhone(TSPhone.ParseOutlookPhone(pc["ipPhone"][0].ToString()),PhoneTypesEnum.IpPhone);}
					if( pc.Contains("otherIpPhone") ){pi.Details.AddPhone(TSPhone.ParseOutlookPhone(pc["otherIpPhone"][0].ToString()),PhoneTypesEnum.IpPhone);}

					if( pc.Contains("co") || pc.Contains("st") || pc.Contains("l") || pc.Contains("streetAddress") || 
						pc.Contains("postalCode") || pc.Contains("postOfficeBox") )
					{
						TSAddressData ad = pi.Details.AddAddress();
						if( pc.Contains("postalCode") ){ad.PostalCode = pc["postalCode"][0].ToString();}
						// Both attributes fill PostalCode. When both are present, postOfficeBox
						// wins because it is written second.
						if( pc.Contains("postOfficeBox") ){ad.PostalCode = pc["postOfficeBox"][0].ToString();}
						if( pc.Contains("streetAddress") ){ad.Street = pc["streetAddress"][0].ToString();}

						// The country must be resolved before the state, because the state lookup
						// is filtered by ad.Country.
						if( pc.Contains("co") )
						{
							object co = pc["co"][0];
							// Single quotes are doubled so the value stays one string literal
							// inside the DataTable.Select filter.
							string co_value = Convert.ToString(co).Replace("'","''");
							if( co is string )
							{
								DataRow[] drc = Countries.DataTable.Select("Data = '"+co_value+"'");
								// When there is no match, Country keeps its previous value.
								if( drc.Length > 0 )
									ad.Country = Convert.ToInt32(drc[0]["EntryID"]);
							}
							else
							{
								try
								{
									// A non-string value is taken directly as a country ID. A
									// value that cannot be converted is ignored.
									ad.Country = Convert.ToInt32(co);
								}
								catch{}
							}
						}
						if( pc.Contains("st") )
						{
							object st = pc["st"][0];
							string st_value = Convert.ToString(st).Replace("'","''");
							if( st is string)
							{
								// An unknown state name sets State to 0, unlike an unknown
								// country, which leaves Country unchanged.
								DataRow[] drs = States.DataTable.Select("Data = '"+st_value+"' AND RefID = "+ad.Country);
								if( drs.Length > 0 )
									ad.State = Convert.ToInt32(drs[0]["EntryID"]);
								else
									ad.State = 0;
							}
							else
							{
								try
								{
									ad.State = Convert.ToInt32(pc["st"][0]);
								}
								catch{}
							}
						}
						if( pc.Contains("l") ){ad.City = pc["l"][0].ToString();}
					}

					if( pc.Contains("mail") )
					{
						// Only the first "mail" value is imported, and it is marked active.
						TSMailData md = pi.Details.AddEMail(pc["mail"][0].ToString());
						md.Active = true;
						md.TypeID = 0;
					}

					return user;
				}
				catch(Exception ) {}

				return null;
			}

			/// <summary>
			/// Determines UserGroup by an LDAP Entry
			/// </summary>
			/// <param name="entry">The Entry of the LDAP database</param>
			/// <returns>The <see cref="TSUserGroup"/> object where Entry is a UserGroup. Otherwise <b>null</b> returned.</returns>
			public static TSUserGroup GetUserGroup(DirectoryEntry entry)
			{
				if( !entry.SchemaClassName.ToLower().Equals("group") ) 
					return null;

				PropertyCollection pc = entry.Properties;
				
				if( pc == null || pc.Count == 0 ) 
					return null;

				TSUserGroup group = new TSUserGroup();
				group.New();

				if( pc.Contains("name") ) {group.ItemName = pc["name"][0].ToString();}
				if( pc.Contains("description") ) {group.Description = pc["description"][0].ToString();}

				return group;
			}

			/// <summary>
			/// Determines Users in UserGroup by an LDAP Entry
			/// </summary>
			/// <param name="entry">The Entry of the LDAP database</param>
			/// <returns>Array of the <see cref="TSUser"/> objects where Entry is a UserGroup. Otherwise <b>null</b> returned.</returns>
			public static TSUser[] GetUsersOfGroup(DirectoryEntry entry)
			{
				if( !entry.SchemaClassName.ToLower().Equals("group") ) 
					return null;

				PropertyCollection pc = entry.Properties;
				
				if( pc == null || pc.Count == 0 ) 
					return null;

				// Get Entry's memebers
				string property = "member";
				if( !pc.Contains(property) ) {return null;}
				PropertyValueCollection pvc = pc[property];
				// The method returns null, never an empty array, when there are no members or none
				// of them are users.
				if( pvc.Count == 0 ) {return null;}

				ArrayList users = new ArrayList();

				// Get the Entry by member's path and convert it into the TSUser object
				for(int i=0; i<pvc.Count; i++)
				{
					// Each member is bound on the group entry's server (its path up to the DN), with
					// default credentials, not those used for the group entry. Members that are not
					// person users, such as nested groups, are dropped because GetUser returns null for them.
					DirectoryEntry de = GetObject(entry.Path.Substring(0, entry.Path.IndexOf('/', 7) + 1) + pvc[i]);
					
					TSUser user = GetUser(de);
					if( user != null ){users.Add(user);}
				}
				
				TSUser[] users_arr = null;

				if( users.Count > 0 )
				{
					users_arr = new TSUser[users.Count];
					users.CopyTo(users_arr);
				}					
				
				users = null;

				return users_arr;
			}

			/// <summary>
			/// Determines UserGroup by an LDAP Entry
			/// </summary>
			/// <param name="entry">The Entry of the LDAP database</param>
			/// <returns>The <see cref="TSUserGroup"/> object where Entry is an OrganizationalUnit. Otherwise <b>null</b> returned.</returns>
			public static TSUserGroup GetOrganizationalUnit(DirectoryEntry entry)
			{
				if( !entry.SchemaClassName.ToLower().Equals("organizationalunit") ) 
					return null;

				TSUserGroup group = new TSUserGroup();
				group.New();
				group.ItemName = GetEntryName(entry);

				return group;
			}

			/// <summary>
			/// Determines Users in OrganizationalUnit by an LDAP Entry
			/// </summary>
			/// <param name="entry">The Entry of the LDAP database</param>
			/// <returns>Array of the <see cref="TSUser"/> objects where Entry is an OrganizationalUnit. Otherwise <b>null</b> returned.</returns>
			public static TSUser[] GetUsersOfOrganizationalUnit(DirectoryEntry entry)
			{
				if( !entry.SchemaClassName.ToLower().Equals("organizationalunit") ) 
					return null;

				ArrayList users = new ArrayList();

				// Get the Entry by member's path and convert it into the TSUser object
				foreach(DirectoryEntry de in entry.Children )
				{					
					TSUser user = GetUser(de);
					if( user != null ){users.Add(user);}
				}

				TSUser[] users_arr = null;

				if( users.Count > 0 )
				{
					users_arr = new TSUser[users.Count];
					users.CopyTo(users_arr);
				}					
				
				users = null;

				return users_arr;
			}

			/// <summary>
			/// Determintes all UserGroups which users are member of.
			/// </summary>
			/// <param name="entry">The Entry of the LDAP database</param>
			/// <returns>The array of <see cref="TSUserGroup"/> objects where Entry is a User. Otherwise <b>null</b> returned.</returns>
			public static TSUserGroup[] GetUserIsMemberOfGroups(DirectoryEntry entry)
			{
				if( !entry.SchemaClassName.ToLower().Equals("user") ) 
					return null;

				PropertyCollection pc = entry.Properties;
				
				if( pc == null || pc.Count == 0 ) 
					return null;

				// Get the Entry's groups
				string property = "memberOf";
				// memberOf does not list the primary group, so that membership is not imported.
				if( !pc.Contains(property) ) {return null;}
				PropertyValueCollection pvc = pc[property];
				if( pvc.Count == 0 ) {return null;}

				ArrayList groups = new ArrayList();

				// Get the Entry by users path and convert it into the TSUserGroup objct
				for(int i=0; i<pvc.Count; i++)
				{
					// Each group is bound on the user entry's server (its path up to the DN), with
					// default credentials, not those used for the user entry.
					DirectoryEntry de = GetObject(entry.Path.Substring(0, entry.Path.IndexOf('/', 7) + 1) + pvc[i]);
					
					TSUserGroup group = GetUserGroup(de);
					if( group != null ){groups.Add(group);}
				}
				
				TSUserGroup[] groups_arr = null;

				if( groups.Count > 0 )
				{
					groups_arr = new TSUserGroup[groups.Count];
					groups.CopyTo(groups_arr);
				}					
				
				return groups_arr;
			}
		#endregion Public Static Methods

		#region Public Methods
			/// <summary>
			/// Imports a UserGroup from LDAP. A new UserGroup will be account in App.Server. Uses <see cref="AccountID"/> for the creation.
			/// </summary>
			/// <param name="entry">The entry of the LDAP database</param>
			/// <returns></returns>
			public TSUserGroup ImportUserGroup(DirectoryEntry entry)
			{
				TSUserGroup group = GetUserGroup(entry);
				return _importUserGroup(group);
			}

			/// <summary>
			/// Imports a Users into a Project. a new Project will be accompied with uses
			/// </summary>
			/// <param name="entry">The entry of the LDAP database</param>
			/// <returns></returns>
			public TSUserGroup ImportOrganizationalUnit(DirectoryEntry entry)
			{
				TSUserGroup group = GetOrganizationalUnit(entry);				
				return _importUserGroup(group);
			}

			/// <summary>
			/// The implementation of the <see cref="ImportUserGroup"/> and <see cref="ImportOrganizationalUnit"/>
			/// </summary>
			/// <param name="group">The group to import</param>
			/// <returns>UserGroup object on success, <b>null</b> otherwise</returns>
			private TSUserGroup _importUserGroup(TSUserGroup group)
			{
				if( group == null )
					return null;

				// ParentID is set before Exists and Save, so both use the configured account.
				group.ParentID = accountID;
				int ret = group.Exists();
				if( ret == 0 )
				{
					try
					{
						group.Save();
						
						ret = group.ItemID;						
						group.Read(ret);
						return group;
					}
					catch{throw;}
				}
				// The stored ItemID lets OnGroupExists read the existing group. Without a handler
				// that call returns null.
				group.CurrentItemRow["ItemID"] = ret;
				return OnGroupExists(group);
			}

			/// <summary>
			/// Imports a User from LDAP. new User will be account in App.Server.
			/// </summary>
			/// <param name="entry">The entry of the LDAP database</param>
			/// <param name="withMemberShips">UserGroup memeberships will be imported if <b>true</b></param>
			/// <returns><see cref="TSUser"/> object is User has imported successfully, <b>null</b> otherwise.</returns>
			public TSUser ImportUser(DirectoryEntry entry, bool withMemberShips)
			{
				TSUser user = GetUser(entry);
				if( user == null )
					return null;
				// Level -1 binds PersonInfo to an existing matching person instead of renaming it.
				CheckExistance(user.PersonInfo, -1);

				int ret = user.Exists();
				int pid = user.PersonInfo.Exists();
				if(pid != 0){UpdatePersonInfo(user,pid);}

				if( ret == 0 )
				{
					user.Save();
					ret = user.ItemID;
					user.Read(ret);					
				}
				else
				{
					// Both rows carry the stored ItemID so that OnUserExists reads and saves the
					// existing user rather than inserting a new one.
					user.CurrentItemRow["ItemID"] = ret;
					user.CurrentRow["ItemID"] = ret;
					// This is null when no handler is attached or the action is neither Override
					// nor Create, and memberships are then skipped.
					user = OnUserExists(user);
				}

				if( user != null )
				{
					if( withMemberShips )
					{
						TSUserGroup[] groups = GetUserIsMemberOfGroups(entry);
						if( groups != null )
						{
							for(int i=0; i<groups.Length; i++)
							{
								TSUserGroup group = groups[i];
								group.ParentID = accountID;

								ret = group.Exists();
								if(ret != 0){group.Read(ret);}
								else
								{
									// The event args default to Ignore, so without a handler a
									// missing group is skipped and the user joins only groups that
									// already exist.
									TSActiveDirectoryEventArgs e = new TSActiveDirectoryEventArgs(string.Format("An UserGroup \"{0}\" does not exist", group.ItemName));
									OnGroupNotExists(e);

									switch(e.Action)
									{
										case TSActiveDirectoryAction.Create:										
											try
											{
												group.Save();
												group.Read(group.ItemID);
											}
											catch{group = null;}
											break;
										default:
											group = null;
											break;
									}
								}

								if( group != null )
								{
									group.AddUserToGroup(user);
								}
							}
						}
					}
				}

				return user;
			}

			/// <summary>
			/// Imports an Users existing in LDAP UserGroup. New Users will be account in App.Server. Uses the <see cref="AccountID"/> to do it.
			/// </summary>
			/// <param name="entry">The entry of the LDAP database</param>
			/// <returns>Array of the <see cref="TSUser"/> that has been imported</returns>
			public TSUser[] ImportUsersOfGroup(DirectoryEntry entry)
			{
				return ImportUsers(entry);
			}

			/// <summary>
			/// Imports an Users existing in LDAP Organizational Unit. New Users will be account in App.Server. Uses the <see cref="AccountID"/> to do it.
			/// </summary>
			/// <param name="entry">The entry of the LDAP database</param>
			/// <returns>Array of the <see cref="TSUser"/> that has been imported</returns>
			public TSUser[] ImportUsersOfOrganizationalUnit(DirectoryEntry entry)
			{
				return ImportUsers(entry);
			}

			/// <summary>
			/// Imports Users from the LDAP database. New Users will be account in App.Server
			/// </summary>
			/// <param name="entry">The Entry of the LDAP database</param>
			/// <returns>Array of the <see cref="TSUser"/> that has been imported</returns>
			public TSUser[] ImportUsers(DirectoryEntry entry)
			{
				// Determines Entry type
				TSUserGroup group = null;
				TSUser[] users = null;
				switch(entry.SchemaClassName.ToLower())
				{
					case "group":
						group = GetUserGroup(entry);
						users = GetUsersOfGroup(entry);
						break;
					case "organizationalunit":
						group = GetOrganizationalUnit(entry);
						users = GetUsersOfOrganizationalUnit(entry);
						break;
				}

				// Entries other than group or organizationalUnit leave both values null. A group
				// or unit with no importable users also returns null.
				if( group == null || users == null )
					return null;								

				group.ParentID = accountID;
				int parent = group.Exists();
				if( parent == 0 )
				{
					TSActiveDirectoryEventArgs e = new TSActiveDirectoryEventArgs(string.Format("An UserGroup \"{0}\" does not exist", group.ItemName));
					OnGroupNotExists(e);

					// Without a GroupNotExists handler the action stays Ignore, so users are still
					// imported but no group membership is written.
					switch(e.Action)
					{
						case TSActiveDirectoryAction.Create:
							try
							{							
								group.Save();	// [UserGroup] Users are not assigned.
								group.Read(group.ItemID);
								parent = group.ItemID;
							}
							catch{throw;}
							break;
						case TSActiveDirectoryAction.Ignore:
							parent = 0;
							break;
						default:
							// Cancel, or any action other than Create and Ignore, returns here
							// before any user is saved.
							return null;
					}
				}
				
				for(int i=0; i< users.Length; i++)
				{
					int ret = users[i].Exists();
					int pid = users[i].PersonInfo.Exists();
					if(pid != 0){UpdatePersonInfo(users[i],pid);}
					
					if( ret == 0 )
					{
						// Check UserID
						if( TSUser.ExistLogin(users[i].Login) )
						{
							users[i] = null;	// Does not matteres
							continue;
						}
						users[i].Save();
						ret = users[i].ItemID;						
					}
					// Existing users are only re-read here, and UserExists is not raised on this
					// path.
					users[i].Read(ret);
				}
				if( parent != 0 )
				{
					// All users assigned to the UserGroup
					group.Read(parent);
					group.AddUsersToGroup(users);					
					group.Save();
				}
				group = null;

				return users;
			}

			/// <summary>
			/// Recursively imports all objects from the LDAP tree
			/// </summary>
			/// <param name="entry">The entry of the LDAP database</param>
			/// <param name="recursive">Indicates if the import menas recursive</param>
			/// <returns>An arraylist of imported users</returns>
			public ArrayList ImportMembers(DirectoryEntry entry, bool recursive)
			{
				// Results are collected into one flat list, so a user reached through several
				// groups or units appears more than once.
				ArrayList list = new ArrayList();
				TSUser[] imported;

				switch(entry.SchemaClassName.ToLower())
				{
					case "user":
						// ImportUser may return null, and that null is added to the list as it is.
						list.Add(ImportUser(entry,true));
						return list;
					case "group":
						imported = ImportUsers(entry);
						if( imported != null ){list.AddRange(imported);}
						break;
					case "organizationalunit":
						imported = ImportUsers(entry);
						if( imported != null ){list.AddRange(imported);}
						break;
				}

				if( recursive )
				{
					foreach(DirectoryEntry de in entry.Children)
					{
						// User children are skipped because the group or unit import above already
						// covers them. Other child classes are descended into even when they are
						// not imported themselves.
						if(de.SchemaClassName.ToLower().Equals("user"))
							continue;
						list.AddRange(ImportMembers(de,recursive));
					}
				}

				return list;
			}
		#endregion Public Methods

		/// Required designer variable.
		private System.ComponentModel.IContainer components;

		#region Private Fields
		private static TSDictionaryBuilder dicBuilder;
		private static TSDictionary countries;
		private static TSDictionary states;
		#endregion Private Fields
	}

}
