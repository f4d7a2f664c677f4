using System;
using System.Data;

using TeamServer.Configuration;

namespace TeamServer.Classes
{
	/// <summary>
	/// Name/value pairs of an item, kept as rows of its tsCustomProperties table; changes are
	/// saved with the item.
	/// </summary>
	public class TSCustomProperties : TSEntryList
	{
		private TSItem item;

		public TSCustomProperties(TSItem item) : base(item.DataSet.Tables[Tables.CustomProperties])
		{
			this.item = item;
		}

		public string this[string name]
		{
			get { return Get(name); }
			set
			{
				if (Get(name) == null)
					Add(name, value);
				else
					Change(name, value);
			}
		}

		private DataRow Find(string name)
		{
			foreach (DataRow row in table.Rows)
			{
				if (row.RowState != DataRowState.Deleted && Convert.ToString(row["Name"]) == name)
					return row;
			}
			return null;
		}

		/// <summary>
		/// Value of the property, or null when the item has none of that name.
		/// </summary>
		public string Get(string name)
		{
			DataRow row = Find(name);
			if (row == null || row.IsNull("CPValue"))
				return null;
			return Convert.ToString(row["CPValue"]);
		}

		public void Add(string name, string value)
		{
			DataRow row = table.NewRow();
			row["EntryID"] = TempID;
			row["ItemID"] = item.ItemID;
			row["RevisionFrom"] = item.Revision;
			row["Name"] = name;
			row["CPValue"] = value;
			row["DateCreated"] = DateTime.Now;
			table.Rows.Add(row);
		}

		/// <summary>
		/// Sets the value of the property; one the item does not have yet is added (the folders'
		/// filters are written this way, 029 OlFolder.SetCustomProps).
		/// </summary>
		public void Change(string name, string value)
		{
			DataRow row = Find(name);
			if (row != null)
				row["CPValue"] = value;
			else if (value != null)
				Add(name, value);
		}

		public void Remove(string name)
		{
			DataRow row = Find(name);
			if (row != null)
				row.Delete();
		}
	}
}
