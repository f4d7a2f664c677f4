using System;
using TeamServer.Interfaces;
using TeamServer.Classes;
using TeamServer.Logger;
using DS = System.Data;

namespace TeamServer.Client.SDK
{
	internal class SyncFoldersList : ISynchronizable
	{
		#region Private fields
		TSFoldersList parent;
		#endregion

		#region Internal properties
		internal TSFoldersList ParentList
		{
			get
			{
				return parent;
			}
		}
		#endregion

		#region Constructors
		internal SyncFoldersList(TSFoldersList parent)
		{
			this.parent = parent;
		}
		#endregion
		
		#region ISynchronizable Members

		/// <summary>
		/// Performs search for a folder with the specified id
		/// in this list. Logs an error for each folder that is
		/// not loaded and returns null if no folder matches
		/// </summary>
		/// <param name="id">Id of folder to search for</param>
		/// <returns>Object representing folder</returns>
		public object Contains(int id)
		{
			// Nothing is found once the owning object is dropped.
			if(parent.Parent.IsDropped)
				return null;

			foreach(TSFolder m in parent)
			{
				// A dropped folder is logged and skipped, and the scan goes on, so one bad entry
				// does not hide a later match.
				if(m.IsDropped)
				{
					TSLogger.LogError("SynchFoldersList.Contains on " + parent.Parent.Name + " " + parent.Parent.ID,new Exception("Item is not loaded " + id));
					// Something is bad here, how could the folder got to the collection uninitialized?
				}
				else
				{
					if(m.ID == id)
						return m;
				}
			}
			return null;
		}

		public bool isMatchFilter(DS.DataSet item)
		{
			// Accepts only ClassID 3, the records SyncItemsList refuses.
			if(item.Tables["tsItems"].Rows.Count == 0)
				return false;
			return Convert.ToInt32(item.Tables["tsItems"].Rows[0]["ClassID"]) == 3;
		}
		#endregion
	}
}
