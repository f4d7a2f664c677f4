using System;
using System.Data;
using System.Collections;
using TeamServer.Configuration;

namespace TeamServer.Interfaces
{
	/// <summary>
	/// Operations shared by every item kind: copy, move, lock, delete, attachments, history and
	/// permissions.
	/// </summary>
	public interface IItemAdapter : IGenericAdapter
	{
        #region Copy,move,lock,exists,mark deleted, update, AddUpdate names
        /// <summary>
		/// Copies item from one place to another. Destination parent is required.
		/// </summary>
		/// <param name="itemID"></param>
		/// <param name="parentID"></param>
		/// <returns>ID of the newly created item</returns>
		[TSSubmit]
		int Copy(int itemID, int parentID);

		/// <summary>
		/// Copies item from one place to another. Destination parent and new Item name are required.
		/// </summary>
		/// <param name="itemID"></param>
		/// <param name="parentID"></param>
		/// <param name="name">Name for copied item</param>	
		/// <returns>ID of the newly created item</returns>
		[TSSubmit]
		int Copy(int itemID, int parentID, string name);

		/// <summary>
		/// Moves item from one place to another. Destination parent is required.
		/// </summary>
		/// <param name="itemID"></param>
		/// <param name="parentID"></param>
		[TSSubmit]
		void Move(int itemID, int parentID);

		/// <summary>
		///  Locks an item for syncrhonization. No changes are allowed while the item is locked.
		///	</summary>
		/// <param name="itemID"></param>
		/// <param name="lockStatus"></param>
		/// <returns>
		///	1 - status changed
		///	0 - status is the same as requested
		///	-1 - status cannot be changed, because item has been modified during synchronization
		/// </returns>
		[TSSubmit]
		int Lock(int itemID, bool lockStatus);

		/// <summary>
		/// Mark item as 'deleted'. Deleted items are not visible, but the
		/// are still there for whose permissions allow viewing the deleted items
		/// </summary>
		/// <param name="markStatus"></param>
		/// <param name="itemID"></param>
		/// <returns></returns>
		[TSServer]
		bool	MarkDeleted	 (bool markStatus, int itemID);


		/// <summary>
		/// Publishes item.
		/// </summary>
		/// <param name="itemID">Item to be published</param>
		/// <param name="publish">Publish yes/no</param>
		/// <param name="userID">User ID</param>
		/// <returns>true in case if item is published by requested person, otherwise false</returns>
		[TSServer]
		bool Publish(int itemID, bool publish, int userID);

        #endregion

        #region Attachments
        /// <summary>
		///	Gets number of files attached to the item
		/// </summary>
		/// <param name="itemID"> The ID of the item, which attachments are counted</param>
		[TSGet]
		int	GetAttachmentCount(int itemID);

		/// <summary>
		///	Gets info for number of files attached to the item
		/// </summary>
		/// <param name="folderID"> The ID of the folder, which attachments are counted</param>
		[TSGet]
		Hashtable GetChildrenAttachmentCount(int folderID);

		/// <summary>
		///	Gets info for all attachments (with or without their body) of the specified item
		/// </summary>
		/// <param name="itemID"> the ID of the item, which attachments we need</param>
        [TSGet]
		DataTable	GetAttachments(int itemID, bool includeBody);

		/// <summary>
		///	Gets body of the attachment with the specified ID and attached to the specified item
		/// </summary>
		/// <param name="itemID">the ID of the item, which attachments we need</param>
		/// <param name="attachmentID">the ID of the attachment</param>
		byte[] GetAttachmentBody(int itemID, int attachmentID);

		/// <summary>
		///	Gets body of the attachment with the specified ID and attached to the specified item
		/// </summary>
		/// <param name="itemID">the ID of the item, which attachments we need</param>
		/// <param name="attachmentID">the ID of the attachment</param>
		[TSGet]	
		byte[] DownloadAttachment(int itemID, int attachmentID);

		/// <summary>
		///	Gets body of the attachment with the specified ID
		/// </summary>
		/// <param name="itemID">the ID of the item, which attachments we need</param>
		/// <param name="attachmentID">the ID of the attachment</param>
		/// <param name="offset">The download offset (0  - start)</param>
		/// <param name="count">The length of chunk that needs to be downloaded</param>
		[TSGet]	
		byte[] DownloadAttachment(int itemID, int attachmentID, long offset, int count, ref long fileSize);
        
        #endregion

        #region GetItems etc
        /// <summary>
		/// Gets items by class
		/// </summary>
		/// <param name="classID"></param>
		/// <returns>DataTable object, contains information about all items of this class</returns>
		[TSGet]	
		DataTable	GetItems(int classID);

		/// <summary>
		/// Gets some items by class
		/// </summary>
		/// <param name="classID">ClassID</param>
		/// <param name="fieldNames">list of fields to be shown</param>
		/// <returns>DataTable object, contains information about all items of this class</returns>
		[TSGet]	
		DataTable	GetItems(int classID, string[] fieldNames);

		/// <summary>
		/// Gets some items by class
		/// </summary>
		/// <param name="classID">ClassID</param>
		/// <param name="fieldList"></param>
		/// <returns>DataTable object, contains information about all items of this class</returns>
		[TSGet]	
		DataTable	GetItems(int classID, string fieldList);

		/// <summary>
		/// Gets all items from a class, obeying a set of criteria.
		/// </summary>
		/// <param name="classID">ClassID</param>
		/// <param name="table"></param>
		/// <returns>DataTable object, contains information about all items of this class</returns>
		[TSGet]	
		DataTable	GetItems(int classID, DataTable table);

		/// <summary>
		/// Gets some items by class
		/// </summary>
		/// <param name="classID">ClassID</param>
		/// <returns>DataTable object, contains information about specified items</returns>
		[TSGet]	
		DataSet		GetItems(int classID, DataSet ds);
    
		/// <summary>
		///	Gets some data about item with the specified item ID. Item is the topmost one.
		///	Fields are specified by the client
		///</summary>
		/// <param name="itemID">The item which data we want to receive</param>
		/// <param name="fieldList">Comma-separated list of columns to be gotten</param>
		///<returns>
		/// The method returns DataTable object, that contains some data about the item
		///</returns>
		[TSGet]
		DataTable	GetItem(int itemID, string fieldList);
		
		/// <summary>
		///	Gets some data about item with the specified item ID. Item is the topmost one.
		///	Fields are specified by the client
		///</summary>
		/// <param name="itemID">The item which data we want to receive</param>
		/// <param name="dataTable">Just fields names are to be taken from this table's columns</param>
		///<returns>
		/// The method returns DataTable object, that contains some data about the item
		///</returns>
		[TSGet]
		DataTable	GetItem(int itemID, DataTable dataTable);

		/// <summary>
		///	Gets some data about item with the specified item ID. Item is the topmost one.
		///	Fields are specified by the client
		///</summary>
		/// <param name="itemID">The item which data we want to receive</param>
		/// <param name="dataSet">Just fields names are to be taken from this dataset's tables</param>
		///<returns>
		/// The method returns DataSet object, that contains some data about the item
		///</returns>
		[TSGet]
		DataSet		GetItem(int itemID, DataSet dataSet);

		/// <summary>
		///	Gets some data about item with the specified item ID. Item is the topmost one.
		///	Fields are specified by the client
		///</summary>
		/// <param name="itemID">The item, which data we want to receive</param>
		/// <param name="revision">Revision if</param>
		/// <param name="dataSet">Just fields names are to be taken from this dataset's tables</param>
		///<returns>
		/// The method returns dataset that contains some data about the item
		///</returns>
		[TSGet]
		DataSet		GetItem(int itemID, int revision, int classID, DataSet dataSet);

		/// <summary>
		///	Gets some data about item with the specified item ID and revision. Item is the topmost one.
		///	Fields are specified by the client
		///</summary>
		/// <param name="itemID">The ID of the item which data we want to receive</param>
		/// <param name="revision">The revision of the item</param>
		/// <param name="fields">comma separated list of fields to be displayed</param>
		///<returns>
		/// The method returns DataTable object, that contains some data about the item
		///</returns>
		[TSGet]
		DataTable	GetItem(int itemID, int revision, string fields);

		/// <summary>
		///	Gets some data about item with the specified item ID and revision.
		/// Item is the topmost one. Fields are specified by the client
		///</summary>
		/// <param name="itemID">The ID of the item which data we want to receive</param>
		/// <param name="revision">The revision of the item</param>
		/// <param name="table">Just fields names are to be taken from this table's columns</param>
		///<returns>
		/// The method returns DataTable object, that contains some data about the item
		///</returns>
		[TSGet]
		DataTable	GetItem(int itemID, int revision, DataTable table);

		/// <summary>
		///	Gets all class according data about person with the specified person ID. Person is the topmost one.
		///	Fields are specified by the client
		///</summary>
		/// <param name="itemID">The item which data we want to receive</param>
		///<returns>
		/// The method returns DataSet object, that contains all data when the person is the most recent class
		///</returns>
		[TSGet]
		DataSet		GetWholeItem(int itemID);

		/// <summary>
		///	Gets for all person items from array all according class data. Person is the topmost class.
		///	Fields are specified by the client
		///</summary>
		/// <param name="itemIDs">array of items which details we want to receive</param>
		///<returns>
		/// The method returns DataSet object, that contains all data when the person is the most recent class
		///</returns>
		[TSGet]
		DataSet		GetWholeItems(int[] itemIDs);
		/// <summary>
		/// Same as the overload above, but data is gathered as for the given class rather than the
		/// person class.
		/// </summary>
		[TSGet]
		DataSet		GetWholeItems(int[] itemIDs, int classID);
		#endregion

		#region Exists
		/// <summary>
        /// Check if item exists.
        /// </summary>
        /// <param name="itemID">ID of the item</param>
        [TSGet]
        int         Exists(int itemID);

        /// <summary>
		/// Check if item with the specified name and classID exist in the specified container.
		/// </summary>
		/// <param name="parentID">The ID of the container</param>
		/// <param name="name">The name of the item</param>
		/// <param name="classID">The ID of the class</param>
		/// <returns>ItemID if item exists 0 - false</returns>
		[TSSubmit]
		int         Exists(int parentID, string name, int classID);
        
        /// <summary>
		/// Check if items exist.
		/// </summary>
		/// <param name="table">DataTable holding ItemIDs</param>
		/// <param name="idColumn">The name of the column holding ItemIDs</param>
		/// <returns>Hashtable in which keys are ItemIDs and values are booleans representing existence.</returns>
		[TSGet]
		Hashtable Exists(DataTable table, string idColumn);
		
		/// <summary>
		/// Get all Items from a particular class that exist.
		/// </summary>
		/// <param name="tableName">Name of the class</param>
		/// <param name="table">Table with IDs</param>
		/// <param name="idColumnName">Column with IDs</param>
		/// <returns>Hashtable in which keys are ItemIDs and values are booleans representing existence.</returns>
		[TSGet]
		Hashtable Exists(string tableName, DataTable table, string idColumnName);

		/// <summary>
		/// Marked both TSGet and TSServer, so it is usable on either access path. Returns a name
		/// not already taken by an item of that class in the parent.
		/// </summary>
		[TSGet]
		[TSServer]
		string GetNonDuplicateName(int parentID, string name, int classID);
		#endregion

        #region Get deleted items (TrashBin), item changes etc

        /// <summary>
		///	Retrieves changes that were made to item with given ID since the specified time
		/// </summary>
		/// <param name="itemID">ID of the item we want to obtain history of</param>
		/// <param name="since">Time from when to receive history</param>
		[TSServer]
		DataSet		GetItemChanges(int itemID, DateTime since);
		
		/// <summary>
		/// Returns the changes between the two revisions given.
		/// </summary>
		[TSServer]
		DataTable	GetItemHistory(int itemID, int revisionFrom, int revisionTill);

		/// <summary>
		///	Retrieves history of changes that were made to item with given ID.
		/// </summary>
		/// <param name="itemID">ID of the item we want to obtain history of</param>
		/// <param name="fieldList">Comma-separates list of fields to be shown</param>
		/// <returns>DataTable with fields of the given item</returns>
		[TSServer]
		DataTable	GetItemHistory(int itemID, string fieldList);


		/// <summary>
		///	Retrieves history of changes that were made to item with given ID.
		/// </summary>
		///	<param name="itemID">ID of the item we want to obtain history of</param>
		///	<param name="fieldList">Comma-separates list of fields to be shown</param>
		///	<param name="filterList"> List of SQLFilterStruct objects listing the filters</param>
		/// <returns>DataTable with fields of the given item</returns>
		[TSServer]
		DataTable	GetItemHistory(int itemID, string fieldList, SQLFilterStruct[] filterList);

		/// <summary>
		/// Reverses MarkDeleted or TrashItem so the item becomes visible again.
		/// </summary>
		[TSServer]
		void RestoreItemFromDeletedItems(int itemID);
        #endregion

        #region update/delete
		/// <summary>
		/// Move item to trash.
		/// </summary>
		/// <param name="itemID"></param>
		/// <param name="userID"></param>
		/// <param name="personalFolderID"></param>
		[TSServer]
		void TrashItem(int itemID, int userID, int personalFolderID);

		/// <summary>
		/// Remove from the items an item with the specified ID.
		/// </summary>
		/// <param name="ItemID"> ID of the item to be deleted</param>
		/// <param name="Revision"> Revision of the item to be deleted </param>
		[TSServer]
		void DeleteItem(int ItemID, int Revision);

		/// <summary>
		/// Returns the given revision of the item, shaped by the tables in ds.
		/// </summary>
		[TSServer]
		DataSet GetItem(int itemID, int revision, DataSet ds);

        ///<summary>
		///	Updates items with the specified data
		///</summary>
		///<param name="ds"> The table with the updated data (name of the table is taken from the ObjectClass attribute)</param>
		///<returns>
		/// The method returns a DataTable object empty in case of successfull updating or a table
		/// with rows that should be re-processed by the client in different case.
		///</returns>
		[TSSubmit]
		DataTable	Update(DataTable ds);

		///<summary>
		/// Updates logical name of the item
		///</summary>
		///<param name="itemID">The ID of the item, which name must be updated</param>
		///<param name="name">The new name of the item</param>
		///
		[TSSubmit]
		void UpdateName(int itemID, string name);
        #endregion

        #region Permissions
        /// <summary>
        /// True when the user's rights on the item include every bit of accessMask.
        /// </summary>
        [TSServer]
		bool HasPermissions(int userID, int itemID, TSPermissions accessMask);
		
		/// <summary>
		/// Has no userID, so it checks the current caller. parentMask is tested against the item's
		/// parent as well as accessMask against the item.
		/// </summary>
		[TSServer]
		bool HasPermissions(int itemID, TSPermissions accessMask, TSPermissions parentMask);

		/// <summary>
		/// Lists the users and groups that hold explicit permissions on the item.
		/// </summary>
		[TSServer]
		DataTable GetPermissionOwners(int itemID);

		/// <summary>
		/// Returns only the permissions set directly for this user on the item, as a TSPermissions
		/// bit mask in an int.
		/// </summary>
		[TSServer]
		int	GetPermissions(int userID, int itemID);

		/// <summary>
		/// Unlike GetPermissions, this gives the rights that finally apply after inheritance and
		/// group membership.
		/// </summary>
		[TSServer]
		int	GetEffectivePermissions(int userID, int itemID);
		
		/// <summary>
		/// Deny bits override allow bits, so the caller must check them apart from the allowed
		/// mask.
		/// </summary>
		[TSServer]
		int	GetDenyPermissions(int userID, int folderID);
		
		/// <summary>
		/// Returns an int count of rows removed, which may be zero when nothing was set.
		/// </summary>
		[TSSubmit]
		int	DeletePermissions(int userID, int itemID);

		[TSSubmit]
		[TSServer]
		void SetPermissions(int userID, int itemID, TSPermissions accessMask);

		/// <summary>
		/// Allow and deny masks are stored separately, so one bit set in both leaves the deny in
		/// force.
		/// </summary>
		[TSSubmit]
		[TSServer]
		void SetPermissions(int userID, int folderID, TSPermissions allowPermissions, TSPermissions denyPermissions);
		
		#endregion

		///<summary>
		///	A method to check if some item has its real ID. 
		///	It is used, for example, when the same data is inserted into one class table 
		/// and related table. In createItem the both operations are wrapped into the same
		/// transaction and if it is not committed the both operations must be rollbacked.
		///</summary>
		///<param name="oldID">The ID that we have to check: it name is saved in the dataset, that
		/// is sent back to the client. If the dataset has no such ID it is ignored</param>
		///<param name="newID">The new ID of the table.</param>
		[TSGet]
		void CheckForID(int oldID, int newID, DataSet resDS);
        /// <summary>
        /// No access attribute, so it is not marked for remote calls.
        /// </summary>
        string GetTableName();
    }
}
