namespace TeamServer.Classes
{
	using System;
	using System.ComponentModel;
	using System.Data;

	using TeamServer.Interfaces;
	using TeamServer.Logger;
	using TeamServer.Configuration;
	using TeamServer.Classes.Factory;

	/// <summary>
	/// Represents a group of users.
	/// </summary>
	public class TSUserGroup : TeamServer.Classes.TSFolder
	{
		/// <summary>
		/// Cache of loaded users keyed by user ID; only filled by LoadUsersToHastable and never
		/// cleared by Reload, so removed members stay cached until removed through this object.
		/// </summary>
		private System.Collections.Hashtable Users;

		public TSUserGroup (System.ComponentModel.IContainer container) : base(container)
		{
			Users = new System.Collections.Hashtable();
		}

		/// <summary>
		/// The class ID for this type of item
		/// </summary>
		[Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override int TheClass
		{
			// Class ID 5 must match the ID passed to ClassFactory and TSItem in this class, or
			// lookups would return another item type.
			get {return 5; }
		}

		/// <summary>
		/// The class ID for this type of item
		/// </summary>
		[Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override int ClassID
		{
			get {return TheClass; }
		}
						
		/// <summary>
		/// Define the main table so we have access to columns as properties
		/// </summary>
		protected override string tableName { get { return "tsUserGroups";}}		

		/// <summary>
		/// Create an object that implements <c>IItemAdapter</c>
		/// </summary>
		protected IItemAdapter CreateAdapter()
		{
			// Same class ID as TheClass; the factory picks the adapter by this number.
			return (IItemAdapter)ClassFactory.GetRemoteDataAdapter(5);
		}		

		#region Properties

		/// <summary>
		/// Gets the ID of this user group
		/// </summary>
		public int UserGroupID { get {return ItemID;}}


		/// <summary>
		/// Gets the type of this group
		/// </summary>
		public int GroupType
		{
			get { return Convert.ToInt32(get_property(CurrentRow, "GroupType")); }
		}

		[Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public TeamServer.Interfaces.IUserGroupAdapter UserGroupAdapter
		{
			get 
			{ 
                // The cast is done once and kept; a DataAdapter that does not implement
                // IUserGroupAdapter fails here with an invalid cast.
                if (adapter == null)
                    adapter = (TeamServer.Interfaces.IUserGroupAdapter)DataAdapter;
				return adapter; 
			}
		}

		private TeamServer.Interfaces.IUserGroupAdapter adapter;

		/// <summary>
		/// Description of the group.
		/// </summary>
		public string Description
		{
			get { return Convert.ToString(get_property(CurrentRow, "Description")); }
            set { set_property(CurrentRow, "Description", value); }
		}

		#endregion
		#region Constructors & destructors
		
		/// <summary>
		/// Constructs a user group
		/// </summary>
		public TSUserGroup() : base()
		{
            Users = new System.Collections.Hashtable();
            // New groups are placed under parent item 3 by default.
            parentID = 3;
		}

		#endregion
		#region Attributes

		/// <summary>
		/// -1 means not yet asked; the result is cached and Reload does not reset it.
		/// </summary>
		private int hasChildGroups = -1;
		public bool HasChildGroups()
		{
			// A count above zero means the group has child groups.
			if (hasChildGroups<0) hasChildGroups = ((IGenericContainerAdapter)UserGroupAdapter).HasChildren(ItemID);			
			return hasChildGroups>0;
		}

		
		/// <summary>
		/// Get the number of users in this group
		/// </summary>
		/// <returns>number of users</returns>
		private int userCount = -1;
		public int UserCount()
		{
			// Cached after the first call; Reload resets it to -1 so the next call asks the
			// adapter again.
			if (userCount<0) userCount = UserGroupAdapter.UserCount(ItemID);
			return userCount;
		}

		/// <summary>
		/// Retrieve list of users belonging to this group
		/// </summary>
		public DataTable GetUsersTable()
		{
			return UserGroupAdapter.GetUsers(ItemID);
		}

		/// <summary>
		/// Fill hasthable with users
		/// </summary>
		protected void LoadUsersToHastable()
		{
			TSUser user;
			int id;
			DataTable UsersTable = GetUsersTable();
			foreach(DataRow Row in UsersTable.Rows)
			{
				// Deleted rows cannot be read, so they are skipped.
				if (Row.RowState==DataRowState.Deleted) continue;
				
				id = (int)Row["UserID"];
				// Users already cached are not read again, so repeated calls only load new
				// members.
				if (!Users.ContainsKey(id))
				{
					user = new TSUser();
					user.Read(id);
					Users.Add(id, user);
				}
			}
		}

		/// <summary>
		/// Returns the list of users in this group
		/// </summary>
		/// <returns>array of users</returns>
		public TeamServer.Classes.TSUser[] GetUsers()
		{
			// Loads before copying, so the array holds every member returned by the adapter plus
			// any still cached.
			LoadUsersToHastable();

			TSUser[] users = new TSUser[Users.Count];
			Users.Values.CopyTo(users, 0);

			return users;
		}

		/// <summary>
		/// Add a list of users to this group
		/// </summary>
		/// <param name="users">list of users to add</param>
		public void AddUsersToGroup(TeamServer.Classes.TSUser[] users)
		{
			if (users==null) return;

			// A null entry leaves 0 in its slot, so the adapter receives ID 0 for it.
			int[] ids = new int[users.Length];
			for(int i=0; i<users.Length;i++)
				if (users[i]!=null) ids[i] = users[i].ItemID;
			UserGroupAdapter.AddUsersToGroup(ItemID, ids);
			ids = null;
		}
		
		public void AddUserToGroup(TeamServer.Classes.TSUser user)
		{
			UserGroupAdapter.AddUserToGroup(ItemID, user.ItemID);
		}

		/// <summary>
		/// Remove a list of users from this group
		/// </summary>
		/// <param name="users">list of users to remove</param>
		public void RemoveUsersFromGroup(TeamServer.Classes.TSUser[] users)
		{
			// Unlike AddUsersToGroup, a null array or null entry throws here.
			int[] ids = new int[users.Length];
			for(int i=0; i<users.Length;i++)
				ids[i] = users[i].ItemID;
			UserGroupAdapter.RemoveUsersFromGroup(ItemID, ids);
			// Keeps the cache in step with the removal so GetUsers does not return removed users.
			foreach(int id in ids) if (Users.Contains(id)) Users.Remove(id);
			ids = null;
		}
		
		public void RemoveUserFromGroup(TeamServer.Classes.TSUser user)
		{
			UserGroupAdapter.RemoveUserFromGroup(ItemID, user.ItemID);
            if (Users.Contains(user.ItemID))
                Users.Remove(user.ItemID);
		}

		public override void Reload()
		{
			// Only the user count is reset; the child group flag and user cache keep their values.
			userCount = -1;
			base.Reload ();
		}

		#endregion
        #region Static methods
        /// <summary>
        /// Provides a list of all items in the database
        /// </summary>
        public static DataTable GetAllItems()
        {
            return TSItem.GetAllItems(5);
        }

        /// <summary>
        /// Provides a list of all items in the database
        /// </summary>
        public static DataTable GetAllItems(string fieldList)
        {
            return TSItem.GetAllItems(5, fieldList);
        }


        /// <summary>
        /// Checks for an item of class 5 with this name under the given parent.
        /// </summary>
        public static int Exists(int parentID, string name)
        {
            return TSItem.Exists(parentID, name, 5);
        }

        #endregion
    }
}
