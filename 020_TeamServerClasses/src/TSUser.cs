/*
 * Represents a user account stored as an item of the User class and tied to a TSPerson contact
 * through the PersonID column. PersonInfo loads that contact lazily or creates a blank one.
 * CreateItem sends the user and contact datasets to the server in one call, then applies the
 * returned identifiers to both. Update saves the contact before the user so PersonID is current. A
 * password set on an unsaved user is held back until Save. Group membership, login and e-mail
 * checks, and password generation go through IUserAdapter.
 */
using System;
using System.ComponentModel;
using System.Data;
using TeamServer.Interfaces;
using TeamServer.Configuration;
using TeamServer.Classes.Factory;

namespace TeamServer.Classes
{
	public class TSUser : TSGenericClass
	{
		#region Properties
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override int TheClass { get { return (int)TeamServer.Configuration.Class.User; } }

		protected override IItemAdapter CreateAdapter()
		{
			// User data always comes from the remote adapter, whatever LocalMode says.
			return ClassFactory.GetRemoteDataAdapter((int)TeamServer.Configuration.Class.User) as IItemAdapter;
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public override int ClassID
		{
			get
			{
				return TheClass;
			}
		}
		protected override string tableName
		{
			get
			{
				// The table name is fixed unless the base class reports the User class; ClassID
				// itself is overridden above to always return it.
				if (base.ClassID != (int)TeamServer.Configuration.Class.User)
					return "tsUsers";
				return base.tableName;
			}
		}
		
		protected TSUserProfile profiles;

		/// <summary>
		/// LocalMode only affects which adapter the contact built by PersonInfo uses.
		/// </summary>
		public bool LocalMode;

		private int passwordLength = 64;

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public TSUserProfile Profiles
		{
			get
			{
				if (profiles == null)
					profiles = new TSUserProfile(ItemID, this);
				return profiles;
			}
		}

		private IUserAdapter adapter = null;

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IUserAdapter UserAdapter
		{
			get
			{
				if (adapter == null)
					adapter = DataAdapter as IUserAdapter;
				return adapter;
			}
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string Login
		{
			get
			{
				return ItemName;
			}
			set
			{
				ItemName = value;
			}
		}

		public bool ChangePassword(string oldPassword, string newPassword)
		{
			// For an unsaved new row there is no server record yet, so the password is stored in
			// _password and true is returned; Save sends it later.
			if (CurrentItemRow.RowState != DataRowState.Added)
				return UserAdapter.ChangePassword(ItemID, oldPassword, newPassword);
			else
			{
				_password = newPassword;
				return true;
			}
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public DateTime ExpirationDate
		{
			get
			{
				if (this.IsValidForRead(CurrentRow, "AccountExpirationDate"))
					return Convert.ToDateTime(CurrentRow["AccountExpirationDate"]);
				else
					return new DateTime(9998, 12, 31); // 9999 is too big for SQL Server
			}
			set
			{
				CurrentRow["AccountExpirationDate"] = value;
			}
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string Description
		{
			get
			{
				if (this.IsValidForRead(CurrentRow, "Description"))
					return (string)CurrentRow["Description"];
				else
					return "Not Loaded";
			}
			set
			{
				// IsValidForWrite returns the column name to write, or null to skip the write; the
				// value goes to the returned name.
				string setField = this.IsValidForWrite(CurrentRow, "Description");
				if (setField != null)
					CurrentRow[setField] = value;
			}
		}


		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public bool Disabled
		{
			get
			{
				return this.IsValidForRead(CurrentRow, "AccountDisabled") && (Convert.ToBoolean(CurrentRow["AccountDisabled"]));
			}
			set
			{ 
				string setField = this.IsValidForWrite(CurrentRow, "AccountDisabled");
				if (setField != null)
					CurrentRow[setField] = value;
			}
		}

		public double Size
		{
			get
			{
				// TotalSize is read from CurrentItemRow, not CurrentRow, and -1 means it is not
				// available.
				if (IsValidForRead(CurrentItemRow, "TotalSize"))
					return Convert.ToDouble(CurrentItemRow["TotalSize"]);
				else
					return -1;
			}
		}


		protected int PersonID
		{
			get
			{
				if (this.IsValidForRead(CurrentRow, "PersonID"))
					return Convert.ToInt32(CurrentRow["PersonID"]);
				else
					return 0;
			}

			set
			{
				string setField = this.IsValidForWrite(CurrentRow, "PersonID");
				if (setField != null)
					CurrentRow[setField] = value;
			}
		}

		protected TSPerson info;

		private void CreatePersonalInfo()
		{
			// A new TSPerson using the remote adapter is made only when info is null. The contact
			// is then started with New(), placed in the same parent as the user and given a GUID
			// as its name, and RelatedUser is set so its CreateItem links it to this user.
			if (info == null)
				info = new TSPerson();
			info.New();
			info.ParentID = this.ParentID;
			info.ItemName = Guid.NewGuid().ToString();
			info.RelatedUser = ItemID;
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public TSPerson PersonInfo
		{
			get
			{
				if (info == null)
				{
					info = new TSPerson(LocalMode);

					try
					{
						// A PersonID of 0 or below skips the read. If no contact row results, or
						// anything throws, a blank contact is set up on the instance built with
						// LocalMode just above. Either way, PersonID is set to the contact's
						// ItemID.
						int tmp = PersonID;
						if (tmp > 0)
							info.Read(tmp);
						if (info.DataTable.Rows.Count == 0)
							CreatePersonalInfo();
					}
					catch
					{
						CreatePersonalInfo();
					}
					PersonID = info.ItemID;
				}
				return info;
			}
		}
		#endregion

		#region Methods

		#region Ctors
		public TSUser(IContainer container)
			: base(container)
		{
		}
		public TSUser()
			: base()
		{
			// New and loaded users default to the Users container as parent.
			parentID = (int)ContainerClass.Users;
		}
		public TSUser(int UserID)
			: base(UserID)
		{
			parentID = (int)ContainerClass.Users;
		}
		public TSUser(int UserID, DataSet ds)
			: base(UserID)
		{
			DataSet = ds;
			CurrentRowIndex = 0;
			parentID = (int)ContainerClass.Users;
		}
		#endregion

		#region Misc
		/// <summary>
		/// Creates a dataset
		/// </summary>
		protected override void CreateDataSet()
		{
			base.CreateDataSet();

			if (DesignMode == true)
				return;

			// Outside design mode, profiles are reset to a set bound to this user with ID 0.
			profiles = new TSUserProfile(0, this);
		}
		#endregion

		#region Database related
		private string _password=null;
		/// <summary>
		/// Save all changes made to the dataset
		/// </summary>
		public override void Save()
		{
			base.Save();
			if (_password != null)
			{
				// The pending password is cleared before the call, so it is sent once, with no old
				// password. If that call throws, a later Save does not retry it.
				string pendingPassword = _password;
				_password = null;
				ChangePassword(null, pendingPassword);
			}
		}

		/// <summary>
		/// Gets groups this user belongs to.
		/// </summary>
		/// <returns>A DataTable containing group names (both ItemName and DisplayName)</returns>
		public DataTable GetGroups()
		{
			return UserAdapter.GetGroups(ItemID);
		}

		/// <summary>
		/// Adds user to the specified group
		/// </summary>
		/// <param name="groupID">Group ID</param>
		public void AddToGroup(int groupID)
		{
			UserAdapter.AddUserToGroup(ItemID, groupID);
		}

		/// <summary>
		/// Removes user from the specified group
		/// </summary>
		/// <param name="groupID">Group to remove user from</param>
		public void RemoveFromGroup(int groupID)
		{
			UserAdapter.RemoveUserFromGroup(ItemID, groupID);
		}

		public void SetActiveProfile(int profileID)
		{
			// The profile is resolved through Profiles and only its ID is stored in the row; it is
			// saved by a later Update or Save.
			this.CurrentRow["ActiveProfileID"] = this.Profiles.Get(profileID).ProfileID;
		}
		#endregion

		#region New
		/// <summary>
		/// Updates this, and all related objects
		/// </summary>
		public override void Update()
		{
			if (info != null)
			{
				// The contact is saved first, and its ItemID is copied into PersonID so that the
				// base update stores the current link.
				if (info.DataSet.HasChanges())
					info.Update();
				PersonID = info.ItemID;
			}

			base.Update();
		}
		/// <summary>
		/// Reloads user related data
		/// </summary>
		public override void Reload()
		{
			base.Reload();
			if (info != null)
				info.Reload();
		}
		/// <summary>
		/// Creates a new item and saves it in the DB.
		/// </summary>
		/// <returns>ItemID of a newly crreated item</returns>
		public override int CreateItem()
		{
			// This returns 0 when there is no dataset, and the current ItemID when no row is in
			// the Added state.
			if (dataSet == null)
				return 0;
			if (DataTable.GetChanges(DataRowState.Added) == null)
				return ItemID;
			int existing = 0;
			try
			{
				// A failing duplicate check counts as 0, meaning no existing user.
				existing = Exists();
			}
			catch{}
			if (existing != 0)
				throw new System.Data.DuplicateNameException("User with such login already exists in the folder.");
			// A new row's ItemID is set to -1 before both datasets are prepared.
			if (CurrentItemRow.RowState == DataRowState.Added)
				ItemID = -1;
			PrepareDataSetForUpdate();
			// The contact is read through PersonInfo, which creates it when it has not been
			// used yet. Both datasets are sent together in a single CreateItem call.
			PersonInfo.PrepareDataSetForUpdate();

			DataSet ds = UserAdapter.CreateItem(dataSet, info.DataSet);
			// The returned dataset carries the new identifiers. The contact's are applied first so
			// that PersonID can take its ItemID before the user's identifiers are applied.
			info.ApplyIdentifiers(ds);
			this.PersonID = info.ItemID;

			this.ApplyIdentifiers(ds);
			return (int)CurrentRow["ItemID"];
		}
		#endregion

		#region Static methods
		public static DataTable GetAllItems()
		{
			return TSItem.GetAllItems((int)TeamServer.Configuration.Class.User);
		}

		public static DataTable GetAllItems(string fieldList)
		{
			string list = fieldList;
			list.Split(',');
			return TSItem.GetAllItems((int)TeamServer.Configuration.Class.User, fieldList);
		}

		public static bool ExistLogin(string login)
		{
			// ExistLogin and UserWithEmailExist use the adapter the factory chooses, while
			// GeneratePassword and SendPassword always ask the remote adapter.
			IUserAdapter adapter = ClassFactory.GetDataAdapter(TeamServer.Configuration.Class.User) as IUserAdapter;
			return adapter.IsUserExists(login);
		}

		public static bool UserWithEmailExist(string email, bool includeCurrentAccount)
		{
			IUserAdapter adapter = ClassFactory.GetDataAdapter(TeamServer.Configuration.Class.User) as IUserAdapter;
			return adapter.UserWithEmailExist(email, includeCurrentAccount);
		}

		public static int Exists(int parentID, string name)
		{
			return TSItem.Exists(parentID, name, 5);
		}
		public static int Exists(string name)
		{
			return TSItem.Exists((int)ContainerClass.Users, name, 5);
		}
		public static string GeneratePassword()
		{
			IUserAdapter adapter = ClassFactory.GetRemoteDataAdapter((int)Class.User) as IUserAdapter;
			return adapter.GeneratePassword();
		}

		public static string[] SendPassword(int userID)
		{
			IUserAdapter adapter = ClassFactory.GetRemoteDataAdapter((int)TeamServer.Configuration.Class.User) as IUserAdapter;
			return adapter.SendPassword(userID);
		}
		#endregion

		#endregion
	}
}
