/*
 * Declares the read contract for container items such as folders, and inherits the item and
 * generic adapter members. Most queries come in pairs: a plain form, and a paged form that adds
 * the same tail of startRecord, maxRecords, retrieveTotalRowCount, out totalRowCount and sort.
 * Children can be read as child containers, child items, or all children. They can be narrowed by
 * a field list, a search pattern, SQLFilterStruct filters, a where string, an ID array or a class
 * ID. Results come back as a DataTable, or as a DataSet for the data and DataSet-based forms.
 */
using System.Data;

namespace TeamServer.Interfaces
{
	/// <summary>
	/// Use this interface for things like folders - items that can (optionaly) contain other
	/// items from different classes.
	/// </summary>
	public interface IGenericContainerAdapter : IItemAdapter, IGenericAdapter
	{
		/// <summary>
		/// Returns an int, not a bool, so callers must compare the value rather than use it as a
		/// condition.
		/// </summary>
		[TSGet]
		int HasChildren(int containerID);

		[TSGet]
		DataTable GetChildContainers(int ItemID);

		[TSGet]
		DataTable GetChildContainers(int ItemID, int startRecord, int maxRecordsthis, bool retrieveTotalRowCount, out int totalRowCount, string sort);
		
		[TSGet]
		DataTable GetChildContainers(int ItemID, string fieldList);

		[TSGet]
		DataTable GetChildContainers(int ItemID, string fieldList, int startRecord, int maxRecords, bool retrieveTotalRowCount, out int totalRowCount, string sort);
		
		[TSGet]
		DataTable GetChildContainers(int ItemID, string fieldList, string search_pattern);

		[TSGet]
		DataTable GetChildContainers(int ItemID, string fieldList, string search_pattern, int startRecord, int maxRecords, bool retrieveTotalRowCount, out int totalRowCount, string sort);
		
		[TSGet]
		DataTable GetChildItems(int containerID);

		[TSGet]
		DataTable GetChildItems(int containerID, int startRecord, int maxRecords, bool retrieveTotalRowCount, out int totalRowCount, string sort);
		
		[TSGet]
		DataTable GetChildItems(int containerID, string fieldList);

		[TSGet]
		DataTable GetChildItems(int containerID, string fieldList, int startRecord, int maxRecords, bool retrieveTotalRowCount, out int totalRowCount, string sort);
		
		[TSGet]
		DataTable GetChildItems(int containerID, string fieldList, SQLFilterStruct[] filterList);

		[TSGet]
		DataTable GetChildItems(int containerID, string fieldList, SQLFilterStruct[] filterList, int startRecord, int maxRecords, bool retrieveTotalRowCount, out int totalRowCount, string sort);

		/// <summary>
		/// This is the only overload that adds a where string after sort, and it has no unpaged
		/// counterpart.
		/// </summary>
		[TSGet]
		DataTable GetChildItems(int containerID, string fieldList, SQLFilterStruct[] filterList, int startRecord, int maxRecords, bool retrieveTotalRowCount, out int totalRowCount, string sort, string where);

		/// <summary>
		/// Limits the result to the children whose IDs are listed in the array; the first parameter
		/// is named container here rather than containerID.
		/// </summary>
		[TSGet]
		DataTable GetChildItems(int container, int[] IDs, string fieldList);
		
		[TSGet]
		DataTable GetChildItems(int container, int[] IDs, string fieldList, int startRecord, int maxRecords, bool retrieveTotalRowCount, out int totalRowCount, string sort);
		
		[TSGet]
		DataTable GetChildren(int containerID);

		[TSGet]
		DataTable GetChildren(int containerID, int startRecord, int maxRecords, bool retrieveTotalRowCount, out int totalRowCount, string sort);

		[TSGet]
		DataTable GetChildren(int containerID, string fieldList);
		
		[TSGet]
		DataTable GetChildren(int containerID, string fieldList, int startRecord, int maxRecords, bool retrieveTotalRowCount, out int totalRowCount, string sort);		
		
		[TSGet]
		DataTable GetChildren(int containerID, int classID);

		[TSGet]
		DataTable GetChildren(int containerID, int classID, int startRecord, int maxRecords, bool retrieveTotalRowCount, out int totalRowCount, string sort);

		[TSGet]
		DataTable GetChildren(int containerID, int classID, string fieldList);
		
		[TSGet]
		DataTable GetChildren(int containerID, int classID, string fieldList, int startRecord, int maxRecords, bool retrieveTotalRowCount, out int totalRowCount, string sort);
		
		[TSGet]
		DataTable GetChildren(int containerID, int classID, string fieldList, string searchPattern);
		
		[TSGet]
		DataTable GetChildren(int containerID, int classID, string fieldList, string searchPattern, int startRecord, int maxRecords, bool retrieveTotalRowCount, out int totalRowCount, string sort);
		
		/// <summary>
		/// Takes the same arguments as GetChildren(containerID, classID) but returns a DataSet
		/// instead of a DataTable.
		/// </summary>
		[TSGet]
		DataSet GetChildrenData(int containerID, int classID);

		[TSGet]
		DataSet GetChildrenData(int containerID, int classID, int startRecord, int maxRecords, bool retrieveTotalRowCount, out int totalRowCount, string sort);
		
		/// <summary>
		/// The caller passes in a DataSet, or a DataTable in the next pair, together with parentID
		/// and classID, and gets back the same type it passed in.
		/// </summary>
		[TSGet]
		DataSet GetItems(int parentID, int classID, DataSet ds);
		
		[TSGet]
		DataSet GetItems(int parentID, int classID, DataSet ds, int startRecord, int maxRecords, bool retrieveTotalRowCount, out int totalRowCount, string sort);
		
		[TSGet]
		DataTable GetItems(int parentID, int classID, DataTable table);
		
		[TSGet]
		DataTable GetItems(int parentID, int classID, DataTable table, int startRecord, int maxRecords, bool retrieveTotalRowCount, out int totalRowCount, string sort);
        
        [TSGet]
        long GetSize(int itemID);

        /// <summary>
        /// This is the only member without TSGet, and it takes classID before parentID, the reverse
        /// of the GetItems overloads above, so check the argument order when calling it.
        /// </summary>
        DataTable GetItemsRecursive(int classID, int parentID);
	}
}
