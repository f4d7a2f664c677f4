using System;
using System.Data;

namespace TeamServer.Classes
{
	/// <summary>
	/// One phone row of an item: the number as one string and its PhoneTypesEnum value.
	/// </summary>
	public class TSPhoneData : TSEntryData
	{
		internal TSPhoneData(DataTable table) : base(table)
		{
		}

		public string Phone
		{
			get { return (IsValid("Phone") && CurrentRow["Phone"] != System.DBNull.Value) ? CurrentRow["Phone"].ToString() : ""; }
			set { if (IsValid("Phone")) { CurrentRow["Phone"] = value; } }
		}

		public int Type
		{
			get { return (IsValid("PhoneType") && CurrentRow["PhoneType"] != System.DBNull.Value) ? Convert.ToInt32(CurrentRow["PhoneType"]) : -1; }
			set { if (IsValid("PhoneType")) { CurrentRow["PhoneType"] = value; } }
		}
	}
}
