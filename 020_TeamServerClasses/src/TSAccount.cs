/*
 * Exposes one account record from the "tsAccounts" table as typed properties, reading and writing
 * columns of CurrentRow (and of CurrentItemRow for the size). Most reads check the column with
 * IsValidForRead and fall back to a default such as "", null, 0 or TSCommon.MaximalDate. Most
 * writes go through IsValidForWrite and are silently dropped when it returns null. The item whose
 * ItemID is 1 gets fixed defaults from several getters, and their setters ignore writes for it.
 * UsersFolderID and Details call a remote adapter for class code 21 once and cache what they get,
 * so later reads don't reach the adapter again.
 */
using System;
using System.ComponentModel;
using TeamServer.Configuration;
using TeamServer.Interfaces;
using TeamServer.Classes.Factory;
using System.Data;

namespace TeamServer.Classes
{
	public class TSAccount: TSGenericClass
	{
		#region overridden
		/// <summary>
		/// Created on first use by the AccountAdapter property and reused afterwards; it is a
		/// different instance from the ones CreateAdapter returns.
		/// </summary>
		private IAccountAdapter accountAdapter;
		/// <summary>
		/// Stays null until Details is first read; once set, the phone, address and e-mail tables
		/// are not loaded again.
		/// </summary>
		protected TSItemDetails info;

		/// <summary>
		/// Summary description for Account.
		/// </summary>
		public TSAccount(System.ComponentModel.IContainer container) : base(container){}
		public TSAccount(): base() {}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override int TheClass{
			// The same code 21 is passed to ClassFactory.GetRemoteDataAdapter below, so the two
			// must stay in step.
			get{return 21;}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override int ClassID{
			get{return TheClass;}
		}

		/// <summary>
		/// The cast throws InvalidCastException if the factory's object for code 21 does not
		/// implement IAccountAdapter.
		/// </summary>
		private IAccountAdapter AccountAdapter
		{
			get
			{
				if(accountAdapter == null)
				{
					accountAdapter = (IAccountAdapter)ClassFactory.GetRemoteDataAdapter(21);
				}
				return accountAdapter;
			}
		}

		/// <summary>
		/// Returns a fresh adapter on each call. getUsersFolder casts this result to
		/// IAccountAdapter, so the object for code 21 must implement both interfaces.
		/// </summary>
		protected override IItemAdapter CreateAdapter()
		{
			return (IItemAdapter)ClassFactory.GetRemoteDataAdapter(21);
		}

		/// <summary>
		/// -1 means not fetched yet. If the lookup itself returns -1, every read repeats the remote
		/// call.
		/// </summary>
		private int usersFolderID = -1;
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public int UsersFolderID
		{
			get
			{
				if(usersFolderID == -1)
				{
					usersFolderID = getUsersFolder();
				}
				return usersFolderID;
			}
		}

		protected override string tableName
		{
			get
			{
				return "tsAccounts";
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int AccountType
		{
			get
			{
				// Unlike Description, this property neither checks reads nor checks writes. A
				// missing column makes the row indexer throw, and a DBNull value makes
				// Convert.ToInt32 throw.
				return Convert.ToInt32(CurrentRow["Type"]);
			}

			set
			{
				CurrentRow["Type"] = value;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public string Description
		{
			get
			{
				// An unreadable Description yields "", while CompanyName and WebPage yield null,
				// so callers must handle both conventions.
				if(IsValidForRead(CurrentRow,"Description"))
					return Convert.ToString(CurrentRow["Description"]);
				return "";
			}

			set
			{
				// IsValidForWrite returns the column name to write or null; on null the assignment
				// is discarded without error.
				string columnName = IsValidForWrite(CurrentRow,"Description");
				if(columnName != null)
					CurrentRow[columnName] = value;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public bool Disabled
		{
			get
			{
				return Convert.ToBoolean(CurrentRow["Disabled"]);
			}
			set
			{
				CurrentRow["Disabled"] = value;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public DateTime DisabledDate
		{
			get
			{
				// An unreadable date comes back as TSCommon.MaximalDate rather than null, so
				// callers compare against that value. The setter writes unchecked.
				if (!IsValidForRead(CurrentRow,"DisabledDate")) return TSCommon.MaximalDate;
				return Convert.ToDateTime(CurrentRow["DisabledDate"]);
			}
			set
			{
				CurrentRow["DisabledDate"] = value;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public string DisabledReason
		{
			get
			{
				if(IsValidForRead(CurrentRow,"DisabledReason"))
					return Convert.ToString(CurrentRow["DisabledReason"]);
				return "";
			}

			set
			{
				string columnName = IsValidForWrite(CurrentRow,"DisabledReason");
				if(columnName != null)
					CurrentRow[columnName] = value;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public string CompanyName
		{
			get
			{
				if(IsValidForRead(CurrentRow,"CompanyName"))
					return Convert.ToString(CurrentRow["CompanyName"]);
				return null;
			}
			set
			{
				string columnName = IsValidForWrite(CurrentRow,"CompanyName");
				if(columnName != null)
					CurrentRow[columnName] = value;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public string WebPage
		{
			get
			{
				if(IsValidForRead(CurrentRow,"WebPage"))
					return Convert.ToString(CurrentRow["WebPage"]);
				return null;
			}
			set
			{
				string columnName = IsValidForWrite(CurrentRow,"WebPage");
				if(columnName != null)
					CurrentRow[columnName] = value;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public int DefaultAdminID
		{
			get
			{
				// For ItemID 1 the getter reports 0 and the setter ignores the value; the same
				// guard appears in BillingPersonID, Size, UserSizeRestrict and the later
				// properties.
				if(this.ItemID == 1) return 0;
				if(IsValidForRead(CurrentRow,"DefaultAdminID"))
					return Convert.ToInt32(CurrentRow["DefaultAdminID"]);
				return 0;
			}
			set
			{
				if(this.ItemID == 1) return;
				string columnName = IsValidForWrite(CurrentRow,"DefaultAdminID");
				if(columnName != null)
					CurrentRow[columnName] = value;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public string DefaultAdminPhone
		{
			get
			{
				// Reads column AdminPhone; this property has no setter.
				if(IsValidForRead(CurrentRow,"AdminPhone"))
					return Convert.ToString(CurrentRow["AdminPhone"]);
				return null;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public string DefaultAdminEMail
		{
			get
			{
				if(IsValidForRead(CurrentRow,"AdminMail"))
					return Convert.ToString(CurrentRow["AdminMail"]);
				return null;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public int BillingPersonID
		{
			get
			{
				if(this.ItemID == 1) return 0;
				// The property name differs from its column, BillingUserID.
				if(IsValidForRead(CurrentRow,"BillingUserID"))
					return Convert.ToInt32(CurrentRow["BillingUserID"]);
				return 0;
			}
			set
			{
				if(this.ItemID == 1) return;
				string columnName = IsValidForWrite(CurrentRow,"BillingUserID");
				if(columnName != null)
					CurrentRow[columnName] = value;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public double Size
		{
			get
			{
				if(this.ItemID == 1) return 0;
				// Reads TotalSize from CurrentItemRow, not from CurrentRow like its neighbours.
				if(IsValidForRead(CurrentItemRow, "TotalSize"))
					return Convert.ToDouble(CurrentItemRow["TotalSize"]);
				return 0;
			}
			set
			{
				if(this.ItemID == 1) return;
				// Writability is checked against CurrentItemRow, and the value goes into
				// CurrentItemRow.
				string columnName = IsValidForWrite(CurrentItemRow,"TotalSize");
				if(columnName != null)
					CurrentItemRow[columnName] = value;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public int UserSizeRestrict
		{
			get
			{
				if(this.ItemID == 1) return 0;
				int retVal = 0;
				if(IsValidForRead(CurrentRow, "SizeRestriction"))
					retVal = Convert.ToInt32(CurrentRow["SizeRestriction"]);
				// Negative stored values are clamped, so a stored -5 reads as 0, the same as an
				// unset restriction.
				return Math.Max(0,retVal);
			}
			set
			{
				if(this.ItemID == 1) return;
				string columnName = IsValidForWrite(CurrentRow,"SizeRestriction");
				if(columnName != null)
				{
					// A value of 0 or less stores DBNull, which clears the limit and makes
					// IsUserSizeRestricted read false; for example, UserSizeRestrict = 0 removes
					// the restriction.
					if(value <= 0)
					{
						CurrentRow[columnName] = DBNull.Value;
					}
					else
					{
						CurrentRow[columnName] = value;
					}
				}
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public bool IsUserSizeRestricted
		{
			get
			{
				if(this.ItemID == 1) return false;
				// The account counts as restricted whenever SizeRestriction passes IsValidForRead,
				// whatever number it holds.
				if(IsValidForRead(CurrentRow, "SizeRestriction"))
					return true;
				return false;
			}
			set
			{
				if(this.ItemID == 1) return;
				// Only false is accepted: true throws, and false stores DBNull in SizeRestriction.
				// A limit is set through UserSizeRestrict.
				if(value)
				{
					throw new Exception(@"You may only remove size restriction using this property, by seting it to true.
                          Setting it to false causes an exception to be thrown. 
                          If you want to set size restriction, please use UserSizeRestrict property.");
				}
				string columnName = IsValidForWrite(CurrentRow,"SizeRestriction");
				if(columnName != null)
					CurrentRow[columnName] = DBNull.Value;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public bool AllowSelfDisable
		{
			get
			{
				// The && short-circuit stops an unreadable value from reaching Convert, so a
				// missing column reads as false.
				return IsValidForRead(CurrentRow,"SelfDisable") && Convert.ToBoolean(CurrentRow["SelfDisable"]);
			}
			set
			{
				string columnName = IsValidForWrite(CurrentRow,"SelfDisable");
				if(columnName != null)
					CurrentRow[columnName] = value;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public SharedFoldersViewTypesEnum SharedFoldersViewType
		{
			get
			{
				if(this.ItemID == 1) return SharedFoldersViewTypesEnum.FlatView;
				if(IsValidForRead(CurrentRow, "DefaultViewType"))
					return (SharedFoldersViewTypesEnum)Convert.ToInt32(CurrentRow["DefaultViewType"]);
				// Unlike the other getters there is no default here: an unreadable column throws,
				// and only ItemID 1 gets FlatView.
				throw new Exception("Could not read the default view type.");
			}
			set
			{
				if(this.ItemID == 1) return;
				string columnName = IsValidForWrite(CurrentRow,"DefaultViewType");
				if(columnName != null)
					CurrentRow[columnName] = (int)value;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public int ExternalLinkValidityLimit
		{
			get
			{
				if(this.ItemID == 1) return 0;
				if(IsValidForRead(CurrentRow,"ExtLinkValidityLimit"))
					return Convert.ToInt32(CurrentRow["ExtLinkValidityLimit"]);
				return 0;
			}
			set
			{
				if(this.ItemID == 1) return;
				string columnName = IsValidForWrite(CurrentRow,"ExtLinkValidityLimit");
				if(columnName != null)
				{
					// As with UserSizeRestrict, a value of 0 or less stores DBNull, and the getter
					// then returns 0.
					if(value <= 0)
					{
						CurrentRow[columnName] = DBNull.Value;
					}
					else
					{
						CurrentRow[columnName] = value;
					}
				}
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public TSItemDetails Details{
			get{
				// On first read this builds TSItemDetails over the DataSet and merges three tables
				// loaded for ItemID. info is assigned before the loads, so if one of them throws,
				// later reads return info without the remaining tables.
				if(info == null){
					info = new TSItemDetails(this.DataSet,this);
					DataTable tmpDataTable;

					tmpDataTable = this.AccountAdapter.LoadPhones(this.ItemID);
					TSBasic.MergeDataSet(this.dataSet,tmpDataTable);
					// Each temporary table is cleared and disposed after its merge, and the
					// variable is reused for the next load.
					tmpDataTable.Clear();
					tmpDataTable.Dispose();
					tmpDataTable = null;

					tmpDataTable = this.AccountAdapter.LoadAddresses(this.ItemID);
					TSBasic.MergeDataSet(this.dataSet,tmpDataTable);
					tmpDataTable.Clear();
					tmpDataTable.Dispose();
					tmpDataTable = null;

					tmpDataTable = this.AccountAdapter.LoadEMails(this.ItemID);
					TSBasic.MergeDataSet(this.dataSet,tmpDataTable);
					tmpDataTable.Clear();
					tmpDataTable.Dispose();
					tmpDataTable = null;
				}
				return info;
			}
		}

		#endregion

		#region methods

		public override int CreateItem()
		{
			// Adds nothing to the base behaviour.
			return base.CreateItem();
		}

		private int getUsersFolder()
		{
			// Uses a fresh adapter from CreateAdapter rather than the cached AccountAdapter.
			// UsersFolderID is its only caller, and it caches the result.
			IAccountAdapter accountAdapter = (IAccountAdapter)this.CreateAdapter();
			return accountAdapter.GetUsersFolderID(this.ItemID);
		}



		#endregion
	}
}
