using System;
using System.Data;

using TeamServer.Classes.Factory;
using TeamServer.Configuration;
using TeamServer.Interfaces;

namespace TeamServer.Classes
{
	/// <summary>
	/// Entries (EntryID, Data and, in referring dictionaries, RefID) of one dictionary, read and
	/// written through the dictionary adapter by its friendly name.
	/// </summary>
	public class TSDictionary
	{
		private string name;
		private DataTable table;
		private IDictionaryData adapter;

		public TSDictionary()
		{
		}

		public DataTable DataTable
		{
			get { return table; }
		}

		private IDictionaryData Adapter
		{
			get
			{
				if (adapter == null)
					adapter = (IDictionaryData)ClassFactory.GetDataAdapter(ClassGUID.Dictionary);
				return adapter;
			}
		}

		public void GetData(string dicName)
		{
			name = dicName;
			table = Adapter.GetData(dicName);
		}

		public void LoadData(string dicName)
		{
			GetData(dicName);
		}

		private int NextEntryID()
		{
			int max = 0;
			foreach (DataRow row in table.Rows)
			{
				if (row.RowState != DataRowState.Deleted)
					max = Math.Max(max, Convert.ToInt32(row["EntryID"]));
			}
			return max + 1;
		}

		/// <summary>
		/// Adds the entry on the server and to the table; returns its ID.
		/// </summary>
		public int AddData(string data)
		{
			int entryID = NextEntryID();
			Adapter.AddData(name, entryID, data);
			AddRow(entryID, data).AcceptChanges();
			return entryID;
		}

		public int AddData(string data, int refID)
		{
			int entryID = NextEntryID();
			Adapter.AddData(name, entryID, data, refID);
			DataRow row = AddRow(entryID, data);
			row["RefID"] = refID;
			row.AcceptChanges();
			return entryID;
		}

		private DataRow AddRow(int entryID, string data)
		{
			DataRow row = table.NewRow();
			row["EntryID"] = entryID;
			row["Data"] = data;
			table.Rows.Add(row);
			return row;
		}

		public void RemoveData(int entryID)
		{
			Adapter.RemoveData(name, entryID);
			foreach (DataRow row in table.Select("EntryID = " + entryID))
			{
				row.Delete();
				row.AcceptChanges();
			}
		}

		/// <summary>
		/// Sends the entries changed in the table to the server.
		/// </summary>
		public void UpdateData()
		{
			DataTable changes = table.GetChanges();
			if (changes == null)
				return;
			Adapter.UpdateData(changes);
			table.AcceptChanges();
		}
	}
}
