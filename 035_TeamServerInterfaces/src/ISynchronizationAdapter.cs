using System;
using System.Data;

namespace TeamServer.Interfaces
{
    /// <summary>
    /// Server queries used to compute what changed since a given time.
    /// </summary>
    public interface ISynchronizationAdapter
    {
        #region ACL
        ///Get ACLis from the specified folders and all their children (recursively)
        DataTable GetACL(int reserved);
        DataTable GetACL(int[] folders);
        #endregion

        #region GetItems Since
		/// <summary>
		/// Overloads without parentID cover all items instead of one subtree.
		/// </summary>
		int[]		GetDeletedItemsSince	 (int parentID, DateTime since);
		int[]		GetDeletedItemsSince	 (DateTime since);
		int[]		GetNewItemsSince		 (int parentID, DateTime since);
		int[]		GetNewFoldersSince		 (int parentID, DateTime since);
		int[]		GetNewItemsSince		 (DateTime since);
		int[]		GetUpdatedItemsSince	 (int parentID, DateTime since);
		int[]		GetUpdatedFoldersSince	 (int parentID, DateTime since);
		int[]		GetUpdatedItemsSince	 (DateTime since);

        #endregion

        #region stopsynch mark
		/// <summary>
		/// Returns folders marked to stop synchronizing after time, so the client can drop them.
		/// </summary>
		int[]		GetStopSynchFoldersSince (DateTime time);
		int[]		GetStopSynchFoldersSince (int parentID, DateTime time);
		DataTable	GetStopSynchFolders		 (int folderID);
		/// <summary>
		/// recursive also marks every subfolder; the one-argument overload marks only the item.
		/// </summary>
		void		StopSynchronize			 (int itemID, bool recursive);
		void		StopSynchronize			 (int itemID);
        
		#endregion

        #region Folder items, item changes, conflicts, id
		/// <summary>
		/// root limits the search to that subtree.
		/// </summary>
		int[]		GetChangedFolders		(int root, DateTime since);
        
        ///Returns revision number of the item if it has changed since the given date/time, otherwise returns 0.
		int			IsItemChanged			(int itemID, DateTime since);
        
		bool		IsFolderChanged			(int itemID, DateTime since);
		
		DataSet		GetItemChanges			(int itemID, DateTime since);
        
        ///Update all the references of the <paramref name="oldID"/> with <paramref name="newID"/>.
		void		UpdateID				(int oldID, int newID);

        ///Update all the references of the <paramref name="oldID"/> with <paramref name="newID"/>
        ///but wrap this procedure with transaction checking if record for(classID) exists in resID
        ///and then only update the references.
        void        UpdateID                (int oldID, int newID, int classID, DataSet resID);

		/// <summary>
		/// Returns the server's resulting IDs and conflicts for the client to apply.
		/// </summary>
		DataSet     SubmitItemChanges       (DataSet changes);
        #endregion

        #region FreeBusy

        DataTable	GetFreeBusyChangesSince	(int parentID, DateTime since);
		#endregion

        #region Folders and folders synch data, shared folders
		DataTable	GetShared				();
		DataTable	GetSharedState			(int folderID);

		DataTable	GetFoldersSynchData		(int folderID, bool recursively);
		DataTable	GetFoldersSynchData		(int folderID);
		
		DataTable	GetFolderChanges		(int folderID, bool foldersOnly, DateTime since);
                
#endregion

        #region SynchItem, Delete

        /// <summary>
		/// Synchronize item (1) gets new items (2) updates items (3) deletes items
		/// marked as deleted (4) gets acl of updated items
		/// </summary>
		/// <param name="item"></param>
		/// <returns></returns>
		DataSet SynchronizeItem(DataSet item);

		/// <summary>
		/// Returns rows that could not be deleted.
		/// </summary>
		DataTable	Delete			        (int[] IDs);
        
#endregion

    }
}
