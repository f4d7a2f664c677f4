/*
 * Represents a contact item whose fields live in columns of the current row and are read and
 * written through get_property and set_property. Phones, addresses and e-mail addresses load
 * lazily into the same DataSet on the first read of Details. Reload clears that cache, and Refresh
 * merges another DataSet into all three tables. The constructors choose a local or remote person
 * adapter. CreateItem can link the new contact to a user through RelatedUser, and
 * UpdateDefaultEMail writes to the server first and then, when local data is in use, to the local
 * store.
 */
using System;
using System.ComponentModel;
using System.Data;
using TeamServer.Interfaces;
using TeamServer.Configuration;
using TeamServer.Classes.Factory;

namespace TeamServer.Classes
{
	public class TSPerson : TSGenericClass
	{
		#region Properties
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public override int TheClass { get { return (int)TeamServer.Configuration.Class.Contact; } }

		public const string LASTNAME = "LastName";
		public const string FIRSTNAME = "FirstName";
		public const string OCCUPATION = "JobTitle";

		private TSItemDetails info;

		protected override string tableName
		{
			get
			{
				// With a ClassID of 0 the contact table name is fixed; otherwise the base class
				// decides.
				if (base.ClassID == 0)
					return "tsPersons";
				return base.tableName;
			}
		}
		/// <summary>
		/// Gets details of this contact
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public TSItemDetails Details
		{
			get
			{
				// Built once. Each detail table is loaded by ItemID, merged into the contact's
				// DataSet and then disposed, so the data lives on only as the merged copy. Reload
				// sets info back to null, and the next read loads all three tables again.
				if (info == null)
				{
					info = new TSItemDetails(DataSet, this);
					DataTable table = PersonAdapter.LoadPhones(ItemID);
					TSBasic.MergeDataSet(dataSet, table);
					table.Dispose();

					table = PersonAdapter.LoadAddresses(ItemID);
					TSBasic.MergeDataSet(dataSet, table);
					table.Dispose();

					table = PersonAdapter.LoadEMails(ItemID);
					TSBasic.MergeDataSet(dataSet, table);
					table.Dispose();
				}
				return info;
			}
		}
		/// <summary>
		/// Creates appropriate Data Adapter
		/// </summary>
		protected IPersonAdapter CreateAdapter()
		{
			// The factory is keyed by this instance's ClassID; a result that is not an
			// IPersonAdapter comes back as null.
			return ClassFactory.GetDataAdapter(this.ClassID) as IPersonAdapter;
		}

		/// <summary>
		/// Gets instance of this classes Data Adapter
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public IPersonAdapter PersonAdapter
		{
			get
			{
				// This is a direct cast, so a DataAdapter that is not an IPersonAdapter throws
				// InvalidCastException here instead of returning null.
				return (IPersonAdapter)( DataAdapter);
			}
		}

		/// <summary>
		/// RelatedUser is read only by CreateItem, which links the new contact to this user ID when
		/// it is greater than 0.
		/// </summary>
		private int userID;
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public int RelatedUser
		{
			get
			{
				return userID;
			}
			set
			{
				userID = value;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public string FirstName
		{
			get
			{
				return Convert.ToString(get_property(CurrentRow, FIRSTNAME));
			}
			set
			{
				set_property(CurrentRow, FIRSTNAME, value);
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public string LastName
		{
			get
			{
				return Convert.ToString(get_property(CurrentRow, LASTNAME));
			}
			set
			{
				set_property(CurrentRow, LASTNAME, value);
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public string MiddleName
		{
			get
			{
				return Convert.ToString(get_property(CurrentRow, "MiddleName"));
			}
			set
			{
				set_property(CurrentRow, "MiddleName", value);
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public DateTime Birthday
		{
			get
			{
				DateTime d = Convert.ToDateTime(get_property(CurrentRow, "Birthday"));
				// Dates before TSCommon.MinimalDate are clamped to it, both when read and when
				// written.
				if (d < TSCommon.MinimalDate)
					return TSCommon.MinimalDate;
				else
					return d;
			}
			set
			{
				if (value < TSCommon.MinimalDate)
					set_property(CurrentRow, "Birthday", TSCommon.MinimalDate);
				else
					set_property(CurrentRow, "Birthday", value);
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public string Profession
		{
			get
			{
				return Convert.ToString(get_property(CurrentRow, "Profession"));
			}
			set
			{
				set_property(CurrentRow, "Profession", value);
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public string IM_Address
		{
			get
			{
				return Convert.ToString(get_property(CurrentRow, "IMAddress"));
			}
			set
			{
				set_property(CurrentRow, "IMAddress", value);
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public string JobTitle
		{
			get
			{
				return Convert.ToString(get_property(CurrentRow, OCCUPATION));
			}
			set
			{
				set_property(CurrentRow, OCCUPATION, value);
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public string Title
		{
			get
			{
				return Convert.ToString(get_property(CurrentRow, "Title"));
			}
			set
			{
				set_property(CurrentRow, "Title", value);
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public string Language
		{
			get
			{
				return Convert.ToString(get_property(CurrentRow, "PersLanguage"));
			}
			set
			{
				set_property(CurrentRow, "PersLanguage", value);
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public char Gender
		{
			get
			{
				return Convert.ToChar(get_property(CurrentRow, "Gender"));
			}
			set
			{
				set_property(CurrentRow, "Gender", value);
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public string NickName
		{
			get
			{
				return Convert.ToString(get_property(CurrentRow, "NickName"));
			}
			set
			{
				set_property(CurrentRow, "NickName", value);
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public int Goverment_ID_Number
		{
			// The getter and the setter both use the column "GovernmentIDNumber".
			get
			{
				return Convert.ToInt32(get_property(CurrentRow, "GovernmentIDNumber"));
			}
			set
			{
				set_property(CurrentRow, "GovernmentIDNumber", value);
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public int Organizational_ID_Number
		{
			// The getter and the setter both use the column "OrganizationalIDNumber".
			get
			{
				return Convert.ToInt32(get_property(CurrentRow, "OrganizationalIDNumber"));
			}
			set
			{
				set_property(CurrentRow, "OrganizationalIDNumber", value);
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public bool IsPrivate
		{
			get
			{
				return Convert.ToBoolean(get_property(CurrentRow, "IsPrivate"));
			}
			set
			{
				// This setter writes the column directly rather than through set_property.
				CurrentRow["IsPrivate"] = value;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public string Spouse
		{
			get
			{
				return Convert.ToString(get_property(CurrentRow, "Spouse"));
			}
			set
			{
				set_property(CurrentRow, "Spouse", value);
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public string Children
		{
			get
			{
				return Convert.ToString(get_property(CurrentRow, "Children"));
			}
			set
			{
				set_property(CurrentRow, "Children", value);
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public string Comment
		{
			get
			{
				return Convert.ToString(get_property(CurrentRow, "Comment"));
			}
			set
			{
				set_property(CurrentRow, "Comment", value);
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public string WebPage
		{
			get
			{
				return Convert.ToString(get_property(CurrentRow, "WebPage"));
			}
			set
			{
				set_property(CurrentRow, "WebPage", value);
			}
		}
		#endregion

		#region Methods

		#region Ctors
		public TSPerson(IContainer container)
			: base(container)
		{
			// The tables are built only at design time.
			if (DesignMode)
			{
				TSItemDetails details = Details;	// Make sure tables are created
			}
		}

		public TSPerson()
			: base()
		{
			// The parameterless form always uses the remote adapter.
			DataAdapter = ClassFactory.GetRemoteDataAdapter(this.ClassID) as TeamServer.Interfaces.IItemAdapter;
		}

		
		public TSPerson(int OwnerID)
			: base(OwnerID)
		{
		}

		public TSPerson(bool isLocalMode)
			: base()
		{
			// The local adapter is used only when the factory allows local data and the caller
			// asks for local mode; in every other case the remote adapter is used.
			if (ClassFactory.UseLocalData && isLocalMode)
			{
				DataAdapter = ClassFactory.GetLocalDataAdapter(this.ClassID) as TeamServer.Interfaces.IItemAdapter;
			}
			else
			{
				DataAdapter = ClassFactory.GetRemoteDataAdapter(this.ClassID) as TeamServer.Interfaces.IItemAdapter;
			}
		}
		#endregion

		#region Misc
		public override void Reload()
		{
			// Clearing info makes the next read of Details reload phones, addresses and e-mails.
			info = null;
			base.Reload();
		}
		#endregion
		#region Static methods
		public static DataTable GetAllItems()
		{
			return TSItem.GetAllItems((int)TeamServer.Configuration.Class.Contact);
		}

		public static DataTable GetAllItems(string fieldList)
		{
			return  TSItem.GetAllItems((int)TeamServer.Configuration.Class.Contact, fieldList);
		}
		#endregion		
		#region Database related
		/// <summary>
		/// Creates a new item and saves it in the DB.
		/// </summary>
		/// <returns>ItemID of a newly crreated item</returns>
		public override int CreateItem()
		{
			// The base call creates the item and sets ItemID, which RelateToUser needs, so the
			// order matters.
			base.CreateItem();
			if (userID > 0)
				this.PersonAdapter.RelateToUser(ItemID, userID);
			return ItemID;
		}
		public static int Exists(int parentID, string name)
		{
			return TSItem.Exists(parentID, name, (int)Class.Contact);
		}
		#endregion

		#region New
		/// <summary>
		/// Updates firm email for this contact
		/// </summary>
		/// <param name="newMail"></param>
		public void UpdateDefaultEMail(string newMail)
		{
			// The default e-mail can only be changed while online.
			if (!ClassFactory.Online)
				throw new Exception("Can not update default user email while offilne. Please, connect to server and try again");
			IPersonAdapter  remoteAdapter =  ClassFactory.GetRemoteDataAdapter((int)Class.Contact) as IPersonAdapter;
			// If the remote update throws, the local store is never touched. When it succeeds and
			// local data is on, the same change goes to the local adapter, but only if one exists.
			remoteAdapter.UpdateDefaultEMail(this.ItemID,newMail);
			if (ClassFactory.UseLocalData)
			{
				IPersonAdapter localAdapter = (IPersonAdapter)ClassFactory.GetLocalDataAdapter((int)Class.Contact);
				if (localAdapter != null)
					localAdapter.UpdateDefaultEMail(this.ItemID,newMail);
			}
		}
		/// <summary>
		/// Refreshes contact data set with another contact DataSet
		/// </summary>
		/// <param name="ds"></param>
		public override void Refresh(System.Data.DataSet ds)
		{
			base.Refresh (ds);
			TSItemDetails details = Details;	// Make sure tables are created
			// Reading Details first ensures the three target tables exist before rows are copied
			// into them.
			RefreshTable(DataSet.Tables["tsMailAddresses"], ds.Tables["tsMailAddresses"]);
			RefreshTable(DataSet.Tables["tsAddresses"], ds.Tables["tsAddresses"]);
			RefreshTable(DataSet.Tables["tsPhones"], ds.Tables["tsPhones"]);
		}
		/// <summary>
		/// Copies values for the same columns from the source to the same collumn in the target.
		/// If target row does not exist, then its created there
		/// </summary>
		/// <param name="target"></param>
		/// <param name="source"></param>
		private void RefreshTable(DataTable target, DataTable source)
		{
			if (source == null) return;
			foreach (DataRow sr in source.Rows)
			{
				try
				{
					// Rows.Find looks the row up by the target table's primary key using the
					// source EntryID. A missing row is imported whole. An existing row gets every
					// column whose name the source also has, and other target columns keep their
					// values.
					DataRow tr = target.Rows.Find(sr["EntryID"]);
					if (tr == null)
						target.ImportRow(sr);
					else
					{
						foreach (DataColumn col in target.Columns)
						{
							if (source.Columns.Contains(col.ColumnName))
								tr[col] = sr[col.ColumnName];
						}
					}
				}
				catch (Exception)
				{
				}
			}
		}


		#endregion

		#endregion
	}
}
