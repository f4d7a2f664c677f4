using System;
using shareLite;

namespace TeamServer.Client.OutlookItems.OlData
{
	/// <summary>
	/// Summary description for OdFolders.
	/// </summary>
	public class OdFolders
	{
		private Folders folders;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="folders"></param>
		public OdFolders(Folders folders)
		{
			this.folders = folders;
		}

		/// <summary>
		/// Find folder.
		/// </summary>
		/// <param name="ID">
		/// FolderID.
		/// </param>
		/// <param name="entryID">
		/// EntryID.
		/// </param>
		/// <param name="storeID">
		/// StoreID.
		/// </param>
		/// <returns></returns>
		public OdFolder Find(string ID, string entryID, string storeID)
		{
			// Null is returned when the underlying find yields null, so callers can test the
			// result for null.
			var found = folders.Find(ID, entryID, storeID);
			if (found == null)
				return null;
			return new OdFolder(found);
		}
		
		/// <summary>
		/// Add new folder.
		/// </summary>
		/// <param name="entryID">
		/// EntryID.
		/// </param>
		/// <param name="storeID">
		/// StoreID.
		/// </param>
		/// <param name="ID">
		/// FolderID.
		/// </param>
		/// <param name="progress">
		/// Progress.
		/// </param>
		/// <returns></returns>
		public OdFolder Add(string entryID, string storeID, string ID, object progress)
		{
			// Each call creates a fresh wrapper around the added folder; two calls never share an
			// OdFolder instance.
			return new OdFolder(folders.Add(entryID, storeID, ID, progress));
		}
	}
}
