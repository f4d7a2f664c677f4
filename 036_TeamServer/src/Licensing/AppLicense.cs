/*
 * Client-side read view of one application's license. A factory loads the license DataSet through
 * an ILicenseAdapter, reads ModeType from the first tsLicenses row, and builds either this class
 * or a subclass whose used and free seat counts come from the tsLicAssign rows. Most properties
 * read columns of that first row, and the nested ActivationInformation reads activation time and
 * duration from the same row. The adapter is kept in a static field and Save sends the assignment
 * table back through it, so Save uses whichever adapter the latest GetApplicationLicense call was
 * given.
 */
using System;
using System.Data;
using LicenseModeType = TeamServer.Server.Licenses.License.LicenseModeTypeEnum;

namespace TeamServer.Licensing
{
	public class AppLicense : IDisposable
	{
		private DataRow dataRow;
		private int id;
		private Guid AppGuid; //App Guid

		private ActivationInformation activationInfo;

		/// <summary>
		/// Static, so one adapter is shared by every AppLicense, and each GetApplicationLicense
		/// call replaces it.
		/// </summary>
		private static ILicenseAdapter adapter;

		protected DataTable dataTable;
		protected DataTable licTable;

		/// <summary>
		/// Get a TeamServerNetwork license for the specified application GUID
		/// </summary>
		/// <param name="appGUID">The application</param>
		/// <returns>Application license</returns>
		public static AppLicense GetApplicationLicense(string appGUID )
		{
			// Defaults to a new LicenseAdapterStub, which then becomes the shared adapter that
			// Save uses.
			return GetApplicationLicense(appGUID, new LicenseAdapterStub());
		}

		/// <summary>
		/// Get a TeamServerNetwork license for the specified application GUID
		/// </summary>
		/// <param name="appGUID">The guid of the application</param>
		/// <param name="iadapter">The adapter used to load and save the license</param>
		/// <returns>Application license</returns>
		public static AppLicense GetApplicationLicense(string appGUID, ILicenseAdapter iadapter)
		{
			adapter = iadapter;
			DataSet ds = adapter.GetAccAppLicense(appGUID);
			if( ds == null )
				return null;

			// A missing or empty tsLicenses table returns null here, whereas the constructor
			// throws for the same case.
			if( !ds.Tables.Contains("tsLicenses") || ds.Tables["tsLicenses"].Rows.Count==0 )
				return null;

			int ModeType = Convert.ToInt32( ds.Tables["tsLicenses"].Rows[0]["ModeType"] );
			// Mode 4 (Trial) gets the base class, whose used and free counts are always 0. Mode 3
			// (PerConnection) and any unknown value fall through to null.
			switch(ModeType)
			{
				case (int)LicenseModeType.PerDevice:
					return new PerDeviceLicense(ds);
				case (int)LicenseModeType.PerUser:
					return new PerUserLicense(ds);
				case (int)LicenseModeType.Trial :
					return new AppLicense(ds);
				case (int)LicenseModeType.PerUserDevice:
					return new PerUserDeviceLicense(ds);
			}
			return null;
		}

		//Initialize license object using preloaded DataSet
		internal AppLicense(DataSet ds)
		{
			dataTable = ds.Tables["tsLicenses"];
			if( dataTable==null || dataTable.Rows.Count==0)
				throw new Exception("Invaild dataset passed as a parameter");

			// Null when the DataSet has no tsLicAssign table. DetailsTable, Save, Dispose and the
			// subclasses' seat counts all read this field.
			licTable = ds.Tables["tsLicAssign"];

			dataRow = dataTable.Rows[0];

			// ActivationInfo stays null when the IsValid column is false, so callers test for null
			// before using it.
			if (isValid)
			{
				activationInfo = new ActivationInformation(dataRow);
			}			
		}

		public ActivationInformation ActivationInfo
		{
			get { return activationInfo; }
		}

		public DataTable DetailsTable
		{
			get { return licTable; }
		}

		#region Properties that access license table columns

		/// <summary>
		/// A flag that indicates whether a client license is valid or not
		/// </summary>
		public bool isValid
		{
			get
			{
				return Convert.ToBoolean(dataRow["IsValid"]);
			}
		}

		public string MinVersion
		{
			get 
			{
				if ( dataRow.IsNull("MinVersion") )
					return null;
				return Convert.ToString( dataRow["MinVersion"] );
			}
		}

		public string MaxVersion
		{
			get 
			{ 
				if ( dataRow.IsNull("MaxVersion") )
					return null;
				return Convert.ToString( dataRow["MaxVersion"] );
			}
		}

		public LicenseType Type
		{
			get { return (LicenseType)Convert.ToInt32(dataRow["ModeType"]); }
		}

		public int LicenseCount
		{
			get { return Convert.ToInt32(dataRow["LicCount"]); }
		}

		/// <summary>
		/// Value used for Trial licenses. The mode subclasses override both counts by counting
		/// tsLicAssign rows.
		/// </summary>
		public virtual int UsedLicenseCount
		{
			get{ return 0; }
		}

		public virtual int FreeLicenseCount
		{
			get{ return 0; }
		}


		#endregion

		#region Methods
		/// <summary>
		/// Sends only the assignment table. A copy goes into a fresh DataSet, and the adapter must
		/// return a DataSet with a table of the same name. A copy of that table replaces licTable,
		/// which lets the returned DataSet be disposed.
		/// </summary>
		public void Save()
		{
			DataSet ds = new DataSet();
			ds.Tables.Add(licTable.Copy());
			ds = adapter.UpdateLicense(ds);
			licTable = ds.Tables[licTable.TableName].Copy();
			ds.Dispose();
		}

		#endregion

		#region IDisposable Members

		public virtual void Dispose()
		{
			licTable.Dispose();
			dataTable.Dispose();
		}

		#endregion
		#region ActivationInformation class
		/// <summary>
		/// Unlike the server's License.ActivationInformation, ActivationTime here throws when the
		/// column is DBNull, so ExpirationTime throws too. ExpirationTimeString checks the column
		/// first and returns "Undefined" instead.
		/// </summary>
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
						throw new Exception("The application is not activated");
					}
					return Convert.ToDateTime(dataRow["ActivationTime"]);
				}
			}
			
			public bool IsNeverExpires
			{
				// A stored Duration of -1 marks a license with no end; ExpirationTime does not
				// look at this flag.
				get { return Convert.ToInt32(dataRow["Duration"])==-1; }
			}

			public DateTime ExpirationTime
			{
				get { return ActivationTime.Add(Duration); }
			}

			public string ExpirationTimeString
			{
				get 
				{ 
					if(dataRow["ActivationTime"] == DBNull.Value)
						return "Undefined";
					else
					{
						DateTime dt = ActivationTime;
						return dt.Add(Duration).ToShortDateString();
					}
				}
			}

			/// <summary>
			/// License duration
			/// </summary>
			public TimeSpan Duration
			{
				// Counts whole days only: Duration 30 gives a 30-day span, and ExpirationTime is
				// ActivationTime plus that span.
				get { return new TimeSpan(DurationDays,0,0,0); }
			}

			public int DurationDays
			{
				get { return Convert.ToInt32(dataRow["Duration"]); }
			}

			public ActivationInformation(DataRow row)
			{
				dataRow = row;
			}
		}
		#endregion
	}
}
