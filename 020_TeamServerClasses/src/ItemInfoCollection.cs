using System.Collections;
using System.Data;

using TeamServer.Configuration;

namespace TeamServer.Classes
{
	/// <summary>
	/// List of ItemInfo entries; Remove and IndexOf take the item ID, not a position.
	/// </summary>
	public class ItemInfoCollection : CollectionBase
	{
		public ItemInfo this[int index]
		{
			get { return (ItemInfo)List[index]; }
		}

		public int Add(ItemInfo info)
		{
			return List.Add(info);
		}

		public int Add(DataRow row)
		{
			return List.Add(new ItemInfo(row));
		}

		public void AddRange(DataTable table)
		{
			foreach (DataRow row in table.Rows)
				Add(row);
		}

		/// <summary>
		/// For rows without a ClassID column: each entry gets the given class.
		/// </summary>
		public void AddRange(DataTable table, Class itemClass)
		{
			foreach (DataRow row in table.Rows)
			{
				ItemInfo info = new ItemInfo(row);
				info.ClassID = (int)itemClass;
				Add(info);
			}
		}

		public int IndexOf(int itemID)
		{
			for (int i = 0; i < List.Count; i++)
			{
				if (this[i].ItemID == itemID)
					return i;
			}
			return -1;
		}

		public void Remove(int itemID)
		{
			int index = IndexOf(itemID);
			if (index >= 0)
				RemoveAt(index);
		}
	}
}
