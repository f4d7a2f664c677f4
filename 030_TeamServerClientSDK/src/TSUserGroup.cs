/*
 * Wraps one server-side user group for client code. Each instance holds a
 * TeamServer.Classes.TSUserGroup, which does the reading and saving, and the account the group
 * belongs to. Every instance shares one lazily created remote adapter. The wrapped item uses that
 * adapter to persist, and it also supplies child groups and member rows. Child groups and members
 * load on first access and again on Reload. Membership changes go through the wrapped item and are
 * then reported to the parent account.
 */
using System;
using System.Data;
using TeamServer.Classes;
using TeamServer.Interfaces;
using TeamServer.Classes.Factory;
using SysClasses = TeamServer.Classes;

namespace TeamServer.Client.SDK
{
	/// <remarks>
	/// [docgen]
	/// <distribution type='client'/>
	/// <abstract>
	/// This class encapsulates user groups, which are used to segment users, add permissions and allow additional functionality.
	/// </abstract>
	/// </remarks>
	public class TSUserGroup : TSGenericObject
	{
		private TeamServer.Classes.TSUserGroup	genGroup;

		/// <summary>
		/// Shared by all instances and created on first use, either by the UserGroupAdapter getter
		/// or by InitAdapters, whichever runs first.
		/// </summary>
		private static IUserGroupAdapter		userGroupAdapter;

		internal static IUserGroupAdapter		UserGroupAdapter
		{
			get
			{
				if(userGroupAdapter == null)
				{
					// If the factory returns something that isn't an IUserGroupAdapter, the cast
					// gives null and the next access tries again.
					userGroupAdapter = ClassFactory.GetRemoteDataAdapter(TeamServer.Configuration.Class.UserGroup) as IUserGroupAdapter;
				}

				return userGroupAdapter;
			}
		}


		private TSAccount						parent;
		/// <summary>
		/// These caches stay null until first loaded, and null is what triggers the load.
		/// </summary>
		private TSUserGroupsList				groups;
		private TSUsersList						users;
		private TSUsersInGroupList				usersInGroup;


		protected override TeamServer.Classes.TSItem GenericObject
		{
			get
			{
				return genGroup;
			}
		}

		#region Public properties

		public int ID
		{
			get
			{
				if(genGroup == null)
				{
					throw new Exception("User group not initialized");
				}

				return genGroup.UserGroupID;
			}
		}

		public string Name
		{
			get
			{
				if(genGroup == null)
				{
					throw new Exception("User group not initialized");
				}

				return genGroup.ItemName;
			}
			set
			{
				if(genGroup == null)
				{
					throw new Exception("User group is not initialized or you are trying to access root group.");
				}

				// Each assignment writes to the server at once, so setting both Name and
				// Description costs two saves.
				genGroup.ItemName = value;
				genGroup.Save();
			}
		}

		public string Description
		{
			get
			{
				if(genGroup == null)
				{
					throw new Exception("User group not initialized");
				}

				return genGroup.Description;
			}
			set
			{
				if(genGroup == null)
				{
					throw new Exception("User group is not initialized or you are trying to access root group.");
				}

				genGroup.Description = value;
				genGroup.Save();
			}
		}

		public GroupTypesEnum Type
		{
			get 
			{
				if(genGroup == null)
				{
					throw new Exception("User group not initialized");
				}

				// The cast is unchecked, so a stored value with no enum member, such as 100, comes
				// back as an unnamed GroupTypesEnum value.
				return (GroupTypesEnum) genGroup.GroupType;
			}
		}

		public TSAccount Parent
		{
			get 
			{
				return parent;
			}
		}

		public TSUserGroupsList Groups
		{
			get
			{
				if(groups == null)
				{
					// Loads the groups whose parent is this group, not the account's top-level
					// groups.
					groups = FillGroups(this.ID, ref groups, Parent);
				}

				return groups;
			}
		}

		public TSUsersInGroupList Users
		{
			get
			{
				if(usersInGroup == null)
				{
					// When the adapter returns no table, FillUsers leaves usersInGroup null and
					// this getter returns null.
					FillUsers();
				}

				return usersInGroup;
			}
		}

		internal TSUsersList SysUsers
		{
			get
			{
				if(users == null)
				{
					FillUsers();
				}
				return users;
			}
		}

		#endregion


		#region Constructors

		internal TSUserGroup(int id)
			: this(id, null)
		{
		}

		/// <summary>
		/// Reads an existing group by id through the shared adapter; parent may be null, as the
		/// single-argument overload passes.
		/// </summary>
		internal TSUserGroup(int id, TSAccount parent)
		{
			InitAdapters();
			this.parent = parent;
			InitGenGroup();
			if(genGroup == null)
			{
				throw new Exception("User group is not initialized.");
			}

			genGroup.Read(id);
		}

		/// <summary>
		/// Creates and saves a new group. Parent must not be null, because its ID becomes the new
		/// group's ParentID.
		/// </summary>
		internal TSUserGroup(string name, TSAccount parent)
		{
			InitAdapters();
			this.parent = parent;
			InitGenGroup();
			if(genGroup == null)
			{
				throw new Exception("User group is not initialized.");
			}

			genGroup.New();
			genGroup.ParentID = parent.ID;
			genGroup.ItemName = name;

			genGroup.Save();
		}

		/// <summary>
		/// Wraps an already built item as is, without reading it or assigning the adapter.
		/// </summary>
		internal TSUserGroup(TeamServer.Classes.TSUserGroup genGroup, TSAccount parent)
		{
			InitAdapters();
			this.parent = parent;
			this.genGroup = genGroup;
		}

		/// <summary>
		/// Builds the group from a row of a child listing, as FillGroups does, with no server read.
		/// </summary>
		internal TSUserGroup(DataRow row, TSAccount parent)
		{
			InitAdapters();
			this.parent = parent;

			genGroup = new TeamServer.Classes.TSUserGroup();
			genGroup.ImportData(row);

			if (UserGroupAdapter != null)
			{
				genGroup.DataAdapter = UserGroupAdapter;
			}

		}

		#endregion


		#region Private methods

		private void InitGenGroup()
		{
			genGroup = new TeamServer.Classes.TSUserGroup();
			if(genGroup == null)
			{
				throw new Exception("Could not initialize this user group.");
			}

			if (UserGroupAdapter != null)
			{
				genGroup.DataAdapter = UserGroupAdapter;
			}
		}

		private void InitAdapters()
		{
			if(userGroupAdapter == null)
			{
				userGroupAdapter = ClassFactory.GetRemoteDataAdapter(TeamServer.Configuration.Class.UserGroup) as IUserGroupAdapter;
			}
		}

		/// <summary>
		/// Fetches the children of class UserGroup under parentID and turns each row into a
		/// TSUserGroup. A null DataSet or a missing "tsItems" table throws.
		/// </summary>
		private static TSUserGroupsList FillGroups(int parentID, ref TSUserGroupsList groups, TSAccount account)
		{
			ClassFactory.GetClassInfo(TeamServer.Configuration.Class.UserGroup);

			DataSet groupData = null;
            try
            {
                DataTable items = null;
                try
                {
                    groupData = UserGroupAdapter.GetChildrenData(parentID, (int)TeamServer.Configuration.Class.UserGroup);

                    if (groupData == null)
                    {
                        throw new Exception("Failed to retrieve users from server.");
                    }

                    items = groupData.Tables["tsItems"];

                    if (items == null)
                    {
                        throw new Exception("Failed to retrieve users from server.");
                    }
                }
                catch (TeamServer.Interfaces.PermissionException)
                {
                    // Without permission to list children, the rows come from the table held by
                    // ClassFactory.ItemClassInfo instead of failing.
                    items = ClassFactory.ItemClassInfo.DataTable;
                }


                if (groups == null)
                {
                    groups = new TSUserGroupsList(account);
                }

                // The caller's list is cleared and refilled in place, so anyone holding that
                // instance sees the new groups. A new list is made only when null was passed.
                groups.Clear();
                foreach (DataRow row in items.Rows)
                {
                    // Uses the list's own Parent, which can differ from account when an existing
                    // list was passed in.
                    groups.Add(new TSUserGroup(row, groups.Parent));
                }

                items = null;
            }
            catch
            {
                throw;
            }
            finally
            {
                // Runs on success and on error alike, so the DataSet is disposed either way.
                if (groupData != null)
                {
                    groupData.Clear();
                    groupData.Dispose();
                    groupData = null;
                }
            }
			
			return groups;
		}

		private void FillUsers()
		{
			string toSubstruct;
			TSClassInfo user = TSSession.CurrentSession.Classes.Get(TeamServer.Configuration.Class.User);

			toSubstruct = "";
			toSubstruct += user.Field("ItemID");
			
			DataTable items = UserGroupAdapter.GetUsers(ID);
			if(items == null)
			{
				return;
			}

			if( usersInGroup == null )
			{
				usersInGroup = new TSUsersInGroupList(this);
			}

			usersInGroup.Clear();


			int id;
			TSUser sysUser;
			foreach(DataRow row in items.Rows)
			{
				// Each row must carry a UserID. A user the session's administration list already
				// knows is reused; otherwise a new TSUser is built from the ID.
				id = System.Convert.ToInt32(row["UserID"]);
				sysUser = TSSession.CurrentSession.Administration.Users.GetByID(id);
				if(sysUser == null)
				{
					sysUser = new TSUser(id);
				}
				usersInGroup.AddToList(sysUser);
			}
		}
		#endregion

		#region Public methods

		public void Reload()
		{
			if(genGroup != null)
			{
				genGroup.Refresh();
			}

			// ID throws when genGroup is null, so Reload on an uninitialized group skips the
			// refresh and then fails here.
			groups = FillGroups(ID, ref groups, Parent);		
			FillUsers();

			return;
		}

		internal bool Add(TSUser user)
		{
			if(genGroup == null)
			{
				throw new Exception("User group is not initialized.");
			}

			if(user == null)
			{
				return false;
			}

			// Users loads the member list on first use. A user already listed returns false with
			// no server call. Parent must be non-null for the notification. This method does not
			// change usersInGroup itself.
			if (Users.IndexOf(user.ID) == -1)
			{
				genGroup.AddUserToGroup(user.GenericUser);
				Parent.OnUserAdded(user, this);
			
				return true;
			}

			return false;
		}

		internal bool Remove(TSUser user)
		{
			if(genGroup == null)
			{
				throw new Exception("User group is not initialized.");
			}

			if(user == null)
			{
				return false;
			}

			// Mirrors Add: only a listed member is removed on the server and reported to Parent;
			// anyone else returns false.
			if (Users.IndexOf(user.ID) != -1)
			{
				genGroup.RemoveUserFromGroup(user.GenericUser);

				Parent.OnUserRemoved(user, this);

				return true;
			}

			return false;
		}

		/// <summary>
		/// Deletes the group; its member list, when loaded, stops following the account's events.
		/// </summary>
		public override void Delete()
		{
			base.Delete();
			if(usersInGroup != null)
				usersInGroup.Detach();
		}

		#endregion

		#region Overrides

		/// <see cref="Object.ToString()"/>
		public override string ToString()
		{
			if(genGroup == null)
			{
				return "<not initialized>";
			}

			// For a group named Sales with ID 7 this gives "[Sales (id: 7)]".
			return string.Format("[{0} (id: {1})]", Name, ID);
		}

		#endregion


		#region Public static methods

		public static TSUserGroupsList GetUserGroups(int parentID, ref TSUserGroupsList userGroups, TSAccount account)
		{
			return FillGroups(parentID, ref userGroups, account);
		}

		public static bool Exists(string name, int accountID)
		{
			// Any nonzero result from the adapter counts as existing.
			if(UserGroupAdapter.Exists(accountID, name, Convert.ToInt32(TeamServer.Configuration.Class.UserGroup))!=0)
				return true;
			else
				return false;
		}

		#endregion

		/// <summary>
		/// Aliases share values, so comparing Type with Administrators, AdministratorsGroup or
		/// ADMINISTRATORS_UG gives the same answer for a stored 101.
		/// </summary>
		public enum GroupTypesEnum
		{
			Administrators	= 101,
			Power			= 102,
			Limited			= 103,
			Users			= 104,
			Custom			= 106,
			// Names that the user library (003/015) uses
			AdministratorsGroup = Administrators,
			ADMINISTRATORS_UG = Administrators,
			// The group every member of an account is in (the enum lacks it), and the names the
			// console (004) uses for it, for the Users group that holds a department's users
			// (TSAccount.Users) and for the groups administrators make
			Everyone		= 105,
			All				= Everyone,
			Department		= Everyone,
			AdministratorsUserGroupType = Users,
			UsersUserGroupType = Custom
		}
	}
}
