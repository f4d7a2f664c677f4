/*
 * Server-side license model over a DataSet. Its tsLicenses table holds the license in the first
 * row, and its tsLicAssign table holds one row per seat. The constructor binds the tables and row,
 * wraps the row for activation data, and then grows or shrinks the seat table to LicCount.
 * Properties read and write columns of the license row directly; nothing here saves them.
 * AssignmentInformation wraps a single seat row and clears LastAccess on every change of owner.
 */
using System;
using System.Data;


namespace TeamServer.Server.Licenses
{
	public class License
	{
		#region Public Enums

		/// <summary>
		/// Auto Assign options
		/// </summary>
		public enum AutoAssignEnum
		{
			/// <summary>
			/// No auto-assigns
			/// </summary>
			None = 0,
			/// <summary>
			/// Add assignments when user is created
			/// </summary>
			AddOnUserCreate = 1,
			/// <summary>
			/// Add assignments when user is enabled
			/// </summary>
			AddOnUserEnable = 2,
			/// <summary>
			/// Remove assignments when user is disabled / deleted
			/// </summary>
			AutoRemove = 4,
			// Users the admin console (004) auto-assigns by e-mail, by domain and by security layer
			Email = 8,
			Domain = 16,
			SecurityLayer = 32
		}

		/// <summary>
		/// These are plain codes, not flags. CAppLicense reports AccAppL (2), and checkAssigns
		/// skips CAL (1).
		/// </summary>
		public enum LicenseTypeEnum
		{
			CAL = (int)(0x1),
			AccL = (int)(0x3),
			AccAppL = (int)(0x2)
		}

		/// <summary>
		/// Several names share a value: Mixed, UserDevice and PerUserSalePerScheduler all equal
		/// PerUserDevice (5) and compare equal to it. AppLicense's factory maps 1, 2, 4 and 5, and
		/// returns null for 3.
		/// </summary>
		public enum LicenseModeTypeEnum
		{
			PerUser = (int)0x1,
			PerDevice = (int)0x2,
			PerConnection = (int)0x3,
			Trial = (int)0x4,
			PerUserDevice = (int)0x5,
			// Names that the admin console (004) uses
			User = PerUser,
			NamedUser = PerUser,
			Device = PerDevice,
			UserDevice = PerUserDevice,
			Mixed = PerUserDevice,
			PerUserSalePerScheduler = PerUserDevice,
			TrialMode = Trial
		}

		#endregion

		/// <summary>
		/// Set by initLicInfo: licTable is tsLicenses, licAssignTable is tsLicAssign, and licRow is
		/// the first tsLicenses row. Subclasses read and write all three directly.
		/// </summary>
		protected DataTable licTable;
		protected DataTable licAssignTable;
		protected DataRow licRow;

		//dataSet: collection of tables used for licenses
		private DataSet dataSet;

		public DataSet DataSet
		{
			get{return dataSet;}
		}

		public virtual LicenseTypeEnum Type
		{
			get{ return (LicenseTypeEnum)Convert.ToInt32( licRow["Type"] ); }
		}

		public virtual LicenseModeTypeEnum ModeType
		{
			get{ return (LicenseModeTypeEnum)Convert.ToInt32( licRow["ModeType"]); }
		}

		public virtual Guid AppGuid
		{
			get{ 
				// A DBNull column gives Guid.Empty. Otherwise the Guid constructor parses the text
				// and throws FormatException if the text is not a GUID.
				if( licRow.IsNull("AppGUID") )
					return Guid.Empty;
				return new Guid( Convert.ToString(licRow["AppGUID"]) );
			}
		}

		public virtual int AccountID
		{
			get{ return Convert.ToInt32( licRow["AccountID"]); }
		}

		/// <summary>
		/// Missing values get different defaults: LicCount and AutoAssign read as 0, while
		/// SizeLimit reads as -1.
		/// </summary>
		public virtual int LicenseCount
		{
			get{ 
				if( licRow["LicCount"] is DBNull)
					return 0;
				return Convert.ToInt32(licRow["LicCount"]); }
		}


		public virtual int SizeLimit
		{
			get
			{
				if( licRow["SizeLimit"] is DBNull)
					return -1;
				return Convert.ToInt32( licRow["SizeLimit"] );
			}
		}

		public virtual int AutoAssign
		{
			get{ 
				if( licRow["AutoAssign"] is DBNull) return 0;
				return Convert.ToInt32(licRow["AutoAssign"]); }
			set{ licRow["AutoAssign"] = value; }
		}

		/// <summary>
		/// True only when every bit of val is set. With AutoAssign 5 (AddOnUserCreate |
		/// AutoRemove), AutoRemove gives 5 &amp; 4 = 4 and true, while AddOnUserEnable gives 5
		/// &amp; 2 = 0 and false. None is always true.
		/// </summary>
		public bool HasAutoAssign(AutoAssignEnum val)
		{
			return (AutoAssign & (int)val) == (int)val;
		}

		public bool IsValid
		{
			get{ return Convert.ToBoolean(licRow["IsValid"]); }
		}

		public virtual string MinVersion	//Minimum Version of application	
		{
			get 
			{ 
				if ( licRow.IsNull("MinVersion") )
					return null;
				return Convert.ToString( licRow["MinVersion"] );
			}
		}
		
		public virtual string MaxVersion	//Maximum Version of application	
		{
			get 
			{ 
				if ( licRow.IsNull("MaxVersion") )
					return null;
				return Convert.ToString( licRow["MaxVersion"] );
			}
		}

		public string CRC
		{
			get{ return Convert.ToString(licRow["CRC"]);}
			set{ licRow["CRC"]=value;}
		}


		protected int LicenseID
		{
			get{ return Convert.ToInt32(licRow["EntryID"]);}
		}

		/// <summary>
		/// Gets a data table containing license details (assignments)
		/// </summary>
		protected DataTable DetailsTable
		{
			get{ return licAssignTable; }
		}

		private ActivationInformation activationInfo;

		public ActivationInformation ActivationInfo
		{
			get
			{ 
				// Rebuilt from the current licRow whenever the field is null.
				if( activationInfo == null)
					initActivationInfo();

				return activationInfo;
			}
		}

		public bool IsActivated
		{
			get
			{ 
				if (ActivationInfo == null)
				{
					throw new Exception("Activation information was not loaded properly");
				}

				return ActivationInfo.IsActivated; 
			}
		}
		#region ctor-s

		/// <summary>
		/// Constructor: instantiate from a dataset
		/// </summary>
		/// <param name="ds">License dataset</param>
		public License(DataSet ds)
		{
			if( ds == null )
				throw new Exception("Could not initialize license");
			// Order matters: checkAssigns reads Type, ModeType, LicenseCount and licAssignTable,
			// which all need initLicInfo to have run first.
			dataSet = ds;
			initLicInfo(ds);
			initActivationInfo();
			checkAssigns();
		}

		//Init internal license info

		private void initLicInfo(DataSet ds)
		{
			if( ds==null )
				throw new Exception("Invalid dataset passed as a parameter");

			licTable = ds.Tables["tsLicenses"];
			if( licTable == null || licTable.Rows.Count == 0)
				throw new Exception("Invalid dataset passed as a parameter");

			licAssignTable = ds.Tables["tsLicAssign"];
			// A license needs at least one seat row to load, even though checkAssigns may add rows
			// up to LicCount afterwards. Refresh hits the same check.
			if( licAssignTable == null || licAssignTable.Rows.Count == 0)
				throw new Exception("Invalid dataset passed as a parameter");

			licRow = licTable.Rows[0];
		}

		//Init internal activation info

		private void initActivationInfo()
		{
			activationInfo = new ActivationInformation(licRow);
		}
		#endregion

		#region Assignment checks

		/// <summary>
		/// Check that the number of assignments matches the license count
		/// </summary>
		private void checkAssigns()
		{
			// CAL licenses and Trial mode keep their seat table exactly as loaded.
			if( Type == LicenseTypeEnum.CAL)
				return;

			if( ModeType == LicenseModeTypeEnum.Trial )
				return;

			// Counts rows in CurrentRows state (added, modified or unchanged, not deleted) and
			// resizes only when that count differs from LicenseCount.
			DataRow []docRows = licAssignTable.Select("",null,DataViewRowState.CurrentRows);

			if( LicenseCount < docRows.Length )
			{
				dropAssigns();
			}
			else if( LicenseCount > docRows.Length )
			{
				addAssigns();
			}
		}

		//Drops excess assignments
		private void dropAssigns()
		{
			// Trims from the end. With LicCount 3 and 5 rows, RemoveAt takes the last two rows out
			// of the table instead of marking them Deleted.
			while( licAssignTable.Rows.Count > LicenseCount )
			{
				licAssignTable.Rows.RemoveAt(licAssignTable.Rows.Count - 1);
			}
		}

		//Adds missing assignments
		private void addAssigns()
		{
			while( licAssignTable.Rows.Count < LicenseCount )
			{
				// New seats carry only LicID (this license's EntryID) and Reserved 0, leaving
				// UserID, DevGUID and UserGroupID unset. With LicCount 5 and 3 rows, two such rows
				// are added.
				DataRow newRow = licAssignTable.NewRow();
				newRow["LicID"] = LicenseID;
				newRow["Reserved"] = 0;
				licAssignTable.Rows.Add(newRow);
			}
		}
		#endregion

		#region Methods
		/// <summary>
		/// Activate Tsn license, but do not Save it
		/// </summary>
		public void Activate()
		{
			Activate(DateTime.Now);			
		}

		public void Activate(DateTime date)
		{
			// An already activated license keeps its first activation time. The change is made
			// only in licRow.
			if (!IsActivated)
			{
				ActivationInfo.ActivationTime = date;
			}			
		}
				
		/// <summary>
		/// Update structure with the new data
		/// </summary>
		/// <param name="ds">License dataset</param>
		public void Refresh(DataSet ds)
		{
			if( ds == null )
				throw new Exception("Could not initialize license");
			// Rebinds the tables and activation info but, unlike the constructor, does not run
			// checkAssigns or replace the DataSet property's value.
			initLicInfo(ds);
			initActivationInfo();
		}
		#endregion

		#region ActivationInformation class
		public class ActivationInformation
		{
			DataRow dataRow;

			/// <summary>
			/// Time of activation
			/// </summary>
			public DateTime ActivationTime
			{
				get 
				{
					if (dataRow["ActivationTime"] == DBNull.Value)
					{
						// An unset time reads as DateTime.MinValue here, whereas the client-side
						// AppLicense throws.
						return DateTime.MinValue;
					}
					return Convert.ToDateTime(dataRow["ActivationTime"]);
				}
				internal set
				{
					dataRow["ActivationTime"] = value;
				}
			}
			
			public bool NeverExpires
			{
				get { return Convert.ToInt32(dataRow["Duration"])==-1; }
			}

			public DateTime ExpirationTime
			{
				get { return ActivationTime.Add(Duration); }
			}

			/// <summary>
			/// License duration
			/// </summary>
			public TimeSpan Duration
			{
				get { return new TimeSpan(DurationDays,0,0,0); }
			}

			public int DurationDays
			{
				get { return Convert.ToInt32(dataRow["Duration"]); }
			}

			public bool IsActivated
			{
				get 
				{
					if (dataRow["ActivationTime"] is DBNull) return false;
					return true;
				}
			}

			public bool HasExpired
			{
				get 
				{ 
					// Checks run in this order: a never-expiring or not-yet-activated license is
					// not expired, and a stored MinValue counts as expired. Otherwise, a license
					// activated 10 days ago with Duration 30 expires 20 days ahead, giving false.
					if (NeverExpires) return false;
					if (!IsActivated) return false;
					if (ActivationTime == DateTime.MinValue) return true;
					if (ExpirationTime > DateTime.Now) return false;
					return true;
				}
			}

			internal ActivationInformation(DataRow row)
			{
				dataRow = row;
			}
		}
		#endregion

		#region AssignmentInformation class
		/// <summary>
		/// Assignment information class
		/// </summary>
		public class AssignmentInformation
		{
			private DataRow row;

			public int ID
			{
				get{ 
					// Null columns in a seat row read as 0, Guid.Empty or DateTime.MinValue.
					// CAppLicense relies on this, for example testing DevGuid == Guid.Empty to
					// find rows with no device.
					if( row["EntryID"]==DBNull.Value)
						return 0;
					return Convert.ToInt32( row["EntryID"]); 
				}
			}
			
			public int UserID
			{
				get{ 
					if( row["UserID"] == DBNull.Value )
						return 0;
					return Convert.ToInt32( row["UserID"] ); 
				}
			}

			public Guid DevGuid
			{
				get
				{ 
					if( row["DevGUID"] == DBNull.Value )
						return Guid.Empty;
					return new Guid( Convert.ToString( row["DevGUID"])); 
				}
			}

			public int UserGroupID
			{
				get
				{ 
					if( row["UserGroupID"] == DBNull.Value)
						return 0;
					return Convert.ToInt32( row["UserGroupID"] ); 
				}
			}

			public DateTime LastAccessTime
			{
				get
				{
					if( row["LastAccess"] == DBNull.Value )
						return DateTime.MinValue;
					return Convert.ToDateTime( row["LastAccess"] );
				}
				set
				{
					row["LastAccess"] = value;
				}
			}

			internal AssignmentInformation( DataRow row)
			{
				this.row = row;
			}
			
			/// <summary>
			/// Assign to a user
			/// </summary>
			/// <param name="userID">User ID</param>
			public void AssignToUser(int userID)
			{
				// Each change of owner writes the row directly and resets LastAccess to DBNull, so
				// LastAccessTime reads MinValue until it is set again.
				row["UserID"] = userID;
				row["LastAccess"] = DBNull.Value;
			}
			
			/// <summary>
			/// Remove assignment from a user
			/// </summary>
			public void RemoveFromUser()
			{
				row["UserID"] = DBNull.Value;
				row["LastAccess"] = DBNull.Value;
			}
			
			/// <summary>
			/// Assign to a device
			/// </summary>
			/// <param name="devGuid">Device GUID</param>
			public void AssignToDevice(string devGuid)
			{
				// Parses with the Guid constructor, so a null or malformed string throws before
				// the row changes.
				AssignToDevice( new Guid(devGuid) );
				row["LastAccess"] = DBNull.Value;
			}

			public void AssignToDevice(Guid devGuid)
			{
				row["DevGUID"] = devGuid;
				row["LastAccess"] = DBNull.Value;
			}


			/// <summary>
			/// Remove assignment to a device
			/// </summary>
			public void RemoveFromDevice()
			{
				row["DevGUID"] = DBNull.Value;
				row["LastAccess"] = DBNull.Value;
			}

			public void AssignToUserGroup( int userGroupID )
			{
				row["UserGroupID"] = userGroupID;
				row["LastAccess"] = DBNull.Value;
			}

			public void RemoveFromUserGroup() 
			{
				row["UserGroupID"] = DBNull.Value;
				row["LastAccess"] = DBNull.Value;
			}

			//Converts DataRow to AssignmentInformation
			public static AssignmentInformation[] GetFromRows(DataRow []rows)
			{
				// Keeps the input order, so rows selected with LastAccess DESC stay newest first.
				AssignmentInformation []arr = new AssignmentInformation[rows.Length];
				for( int i=0; i<rows.Length; i++)
				{
					arr[i] = new AssignmentInformation( rows[i] );
				}
				return arr;
			}
		}
		#endregion
	}
}
