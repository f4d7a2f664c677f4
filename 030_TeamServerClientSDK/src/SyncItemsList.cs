/*
 * Lets the synchronization layer test an item list. Contains resolves an id to its list entry or
 * null, and isMatchFilter decides whether an incoming item DataSet belongs in this list.
 */
using System;
using TeamServer.Interfaces;
using TeamServer.Classes;
using TeamServer.Logger;
using DS = System.Data;

namespace TeamServer.Client.SDK
{
	internal class SyncItemsList : ISynchronizable
	{
		#region Private fields
		TSItemsList parent;
		#endregion

		#region Internal properties
		internal TSItemsList ParentList
		{
			get
			{
				return parent;
			}
		}
		#endregion

		#region Constructors
		public SyncItemsList(TSItemsList parent)
		{
			this.parent = parent;
		}
		#endregion
		
		#region ISynchronizable Members
		public object Contains(int id)
		{
			int index = ParentList.IndexOf(id);
			if(index == -1)
				return null;
			else
				return ParentList[index];
		}

		public bool isMatchFilter(DS.DataSet item)
		{
			if (item.Tables["tsItems"].Rows.Count == 0)
				return false;
			// The folder list accepts only ClassID 3, so the item list rejects it.
			if (System.Convert.ToInt32(item.Tables["tsItems"].Rows[0]["ClassID"]) == 3)
				return false;

			if (ParentList.Parent.ItemFilter.IsEmpty)
				return true;
			// With a non-empty filter, the row is wrapped in a temporary TSItem just to run
			// Matches against the parent's ItemFilter.
			TSItem ni = new TSItem(new TeamServer.Classes.TSItem(item));
			return ni.Matches(ParentList.Parent.ItemFilter);
		}
		#endregion
	}
}
