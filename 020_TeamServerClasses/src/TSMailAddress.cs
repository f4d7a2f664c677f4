/*
 * TSMailData reads and writes the columns of the e-mail row currently selected, checking each
 * column with IsValid first. TSMailAddress is the list over the item's tsMailAddresses table. Its
 * indexer repositions one shared TSMailData and returns it. A TableNewRow handler stamps each new
 * row with a temporary EntryID and, when the list was built from a TSItem, with that item's ID and
 * revision.
 */
using System;
using System.Data;
using System.ComponentModel;

namespace TeamServer.Classes
{
	#region public.class TSMailData
	/// <summary>
	/// Summary description for TSMailData.
	/// </summary>
	public class TSMailData : TSEntryData
	{
		internal TSMailData(DataTable table) : base(table)
		{
		}
		
		public string EMailAddress
		{
			// A missing or null value reads as an empty address; the other getters fall back to
			// null for DisplayAs, -1 for TypeID and false for Active.
			get { return (IsValid("EAddress") && CurrentRow["EAddress"]!=System.DBNull.Value)?CurrentRow["EAddress"].ToString():""; }
			set  { if(IsValid("EAddress")){CurrentRow["EAddress"]=value;} }
		}

		public string DisplayAs
		{
			get { return (IsValid("DisplayAs") && CurrentRow["DisplayAs"]!=System.DBNull.Value)?CurrentRow["DisplayAs"].ToString():null; }
			set  { if(IsValid("DisplayAs")){CurrentRow["DisplayAs"]=value;} }
		}

		public int TypeID
		{
			get { return (IsValid("AddrType") && CurrentRow["AddrType"]!=System.DBNull.Value)?Convert.ToInt32(CurrentRow["AddrType"]):-1; }
			set  { if(IsValid("AddrType")){CurrentRow["AddrType"]=value;} }
		}


		/// <summary>
		/// This property is for administrative use only and should not be changed.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public bool Active
		{
			get { return (IsValid("Active") && CurrentRow["Active"]!=System.DBNull.Value)?Convert.ToBoolean(CurrentRow["Active"]):false; }
			set  { if(IsValid("Active")){CurrentRow["Active"]=value;} }
		}
	}
	#endregion public.class TSMailData

	#region public.class TSMailAddress:TSEntryList
	/// <summary>
	/// Summary description for TSMailAddress.
	/// </summary>
	// Designer Support
    [DesignTimeVisible(true)]
	public class TSMailAddress:TSEntryList
	{
		#region Fields
		private TSItem tsItem;
		public const string EMAIL="EAddress";

		public TSMailData this[int idx]
		{
			get
			{
				// The same data object is returned every time, so a reference obtained earlier
				// moves to the new index as well.
				data.idx=idx;
				return (TSMailData)data;
			}
		}

		#endregion Fields

		#region OVERRIDES

		protected override void SetDefaults(System.Data.DataRow row)
		{
			// New rows start with empty strings for the address and display name.
			row[EMAIL]="";
			row["DisplayAs"]="";
		}

		protected override TSEntryData createEntryData()
		{
			return new TSMailData(table);
		}
		#endregion OVERRIDES

		#region Construction
		public TSMailAddress(DataTable table) : base(table)
		{
            // Registered on the table itself, so every row created with NewRow is stamped,
            // including rows not created through this class.
            table.TableNewRow += new DataTableNewRowEventHandler(this.table_TableNewRow);
		}

		public TSMailAddress(TSItem item):this(item.DataSet.Tables["tsMailAddresses"])
		{
			tsItem=item;
		}
		
		private void table_TableNewRow(object sender, DataTableNewRowEventArgs e)
		{
            e.Row["EntryID"] = this.TempID;
            if (this.tsItem != null)
            {
                e.Row["ItemID"] = this.tsItem.ItemID;
                e.Row["Revision"] = this.tsItem.Revision;
            }
        }
		#endregion Construction
	}
	#endregion public.class TSMailAddress
}
