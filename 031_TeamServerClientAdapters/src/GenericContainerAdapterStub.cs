using System;
using System.Data;
using System.Reflection;
using TeamServer.Configuration;
using TeamServer.Interfaces;

namespace TeamServer.ClientAdapters
{
	public class GenericContainerAdapterStub : ItemAdapterStub, IGenericContainerAdapter
	{
        /// <summary>
        /// Set once in the constructor. It is looked up by name on GetType(), so a subclass still
        /// finds it as long as it inherits this interface. Being private, it is not replaced by a
        /// subclass's own _type.
        /// </summary>
        private Type _type;

        public GenericContainerAdapterStub(int classID):base(classID)
        {
            _type = this.GetType().GetInterface("IGenericContainerAdapter");
        }

        #region IGenericContainerAdapter Members

        public int HasChildren(int containerID)
        {
            return (int)Invoke(_type, "HasChildren", containerID);
        }

        public System.Data.DataTable GetChildContainers(int itemID)
        {
            return (DataTable)Invoke(_type, "GetChildContainers", itemID);
        }

		public System.Data.DataTable GetChildContainers(int itemID, string fieldList)
		{
			return (DataTable)Invoke(_type, "GetChildContainers", itemID, fieldList);
		}

		public System.Data.DataTable GetChildContainers(int itemID, string fieldList, string search_pattern)
		{
			return (DataTable)Invoke(_type, "GetChildContainers", itemID, fieldList, search_pattern);
		}

        public System.Data.DataTable GetChildItems(int containerID)
        {
            return (DataTable)Invoke(_type, "GetChildItems", containerID);
        }

        public System.Data.DataTable GetChildItems(int containerID, string fieldList)
        {
            return (DataTable)Invoke(_type, "GetChildItems", containerID, fieldList);
        }

		public System.Data.DataTable GetChildItems(int containerID, int[] IDs, string fieldList)
		{
			return (DataTable) Invoke(_type, "GetChildItems", containerID, IDs, fieldList);
		}

        /// <summary>
        /// Looks the overload up by its declared types and calls InvokeMethod itself. This way the
        /// (int, string, SQLFilterStruct[]) overload is chosen even when fieldList or filters is
        /// null and no type could be read from the value.
        /// </summary>
        public System.Data.DataTable GetChildItems(int containerID, string fieldList, SQLFilterStruct[] filters)
        {
            return (DataTable)
                InvokeMethod(_type, 
                             _type.GetMethod(
                                "GetChildItems",
                                new Type[]
                                 {
                                     typeof (Int32), 
                                     typeof (String), 
                                     typeof (SQLFilterStruct[])
                                 }),
                                 new object[] { containerID, fieldList, filters });
        }

        public System.Data.DataTable GetChildren(int containerID)
        {
            return (DataTable)Invoke(_type, "GetChildren", containerID);
        }

		public System.Data.DataTable GetChildren(int containerID, string fieldList)
		{
			return (DataTable)Invoke(_type, "GetChildren", containerID, fieldList);
		}

		public System.Data.DataTable GetChildren(int containerID, int classID)
		{
			return (DataTable)Invoke(_type, "GetChildren", containerID, classID);
		}

		public System.Data.DataTable GetChildren(int containerID, int classID, string fieldList)
		{
			return (DataTable)Invoke(_type, "GetChildren", containerID, classID, fieldList);
		}

		public System.Data.DataTable GetChildren(int containerID, int classID, string fieldList, string searchPattern)
		{
			return (DataTable)Invoke(_type, "GetChildren", containerID,classID,fieldList,searchPattern);
		}

        /// <summary>
        /// The two unpaged GetItems overloads share name and arity and differ only in the third
        /// argument's type. Unlike the filtered GetChildItems, they are passed by name without an
        /// explicit signature.
        /// </summary>
        public System.Data.DataSet GetItems(int classID, int parentID, System.Data.DataSet ds)
        {
            return (DataSet)Invoke(_type, "GetItems", classID, parentID, ds);
        }

        public System.Data.DataTable GetItems(int classID, int parentID, System.Data.DataTable dt)
        {
            return (DataTable)Invoke(_type, "GetItems", classID, parentID, dt);
        }

        // GetRootFolders and GetRootFolderID are IFolderAdapter's members (FolderAdapterStub).
        public System.Data.DataTable GetRootFolders(int userID)
        {
            // Resolved against IFolderAdapter rather than _type, so the name must exist on that
            // interface.
            return (DataTable)Invoke(typeof(IFolderAdapter), "GetRootFolders", userID);
        }

        public System.Data.DataSet GetChildrenData(int containerID, int classID)
        {
            return (DataSet)Invoke(_type, "GetChildrenData", containerID, classID);
        }

        public int GetRootFolderID()
        {
            // Same lookup as GetRootFolders, with an empty argument array for the parameterless
            // method.
            return (int)Invoke(typeof(IFolderAdapter), "GetRootFolderID", new object[]{});
        }

        public System.Data.DataTable GetItemsRecursive(int classID, int parentID)
        {
            return (DataTable)Invoke(_type, "GetItemsRecursive", classID, parentID);
        }

        /// <summary>
        /// The result is unboxed as long, so the remote method must return a long; a boxed int
        /// would fail this cast.
        /// </summary>
        public long GetSize(int itemID)
        {
            return (long)Invoke(_type, "GetSize", itemID);
        }
        #endregion

        #region Paged overloads
        /// <summary>
        /// The paged overloads are found by the caller's own signature (the out totalRowCount cannot
        /// be told from the values) and the count is read back from its slot after the call.
        /// </summary>
        private object InvokePaged(MethodBase caller, object[] parameters, out int totalRowCount)
        {
            // Builds the lookup signature from the caller's declared parameters. For the out slot
            // this yields the by-reference int type, which could not be produced from the boxed 0
            // placeholder.
            ParameterInfo[] info = caller.GetParameters();
            Type[] types = new Type[info.Length];
            for (int c = 0; c < info.Length; c++)
                types[c] = info[c].ParameterType;
            // The interface method must have the same name and parameter types as the calling stub
            // method. Renaming or reordering a stub overload breaks the lookup, and GetMethod then
            // passes null to InvokeMethod as the method.
            object result = InvokeMethod(_type, _type.GetMethod(caller.Name, types), parameters);
            // FindIndex picks the first out parameter. For GetChildItems(containerID, startRecord,
            // maxRecords, retrieveTotalRowCount, out totalRowCount, sort) that is index 4, so the
            // value left in parameters[4] after the call becomes the count. Every paged overload
            // here has exactly one out parameter; without one, FindIndex returns -1 and the
            // indexing throws.
            totalRowCount = Convert.ToInt32(parameters[Array.FindIndex(info, p => p.IsOut)]);
            return result;
        }

        /// <summary>
        /// Each paged overload passes itself via GetCurrentMethod, plus an argument array in its
        /// own declared order with 0 in the out slot. The array must stay in step with the
        /// signature, because InvokePaged reads the count from the out position.
        /// </summary>
        public DataTable GetChildContainers(int ItemID, int startRecord, int maxRecords, bool retrieveTotalRowCount, out int totalRowCount, string sort)
        {
            return (DataTable)InvokePaged(MethodBase.GetCurrentMethod(), new object[] { ItemID, startRecord, maxRecords, retrieveTotalRowCount, 0, sort }, out totalRowCount);
        }

        public DataTable GetChildContainers(int ItemID, string fieldList, int startRecord, int maxRecords, bool retrieveTotalRowCount, out int totalRowCount, string sort)
        {
            return (DataTable)InvokePaged(MethodBase.GetCurrentMethod(), new object[] { ItemID, fieldList, startRecord, maxRecords, retrieveTotalRowCount, 0, sort }, out totalRowCount);
        }

        public DataTable GetChildContainers(int ItemID, string fieldList, string search_pattern, int startRecord, int maxRecords, bool retrieveTotalRowCount, out int totalRowCount, string sort)
        {
            return (DataTable)InvokePaged(MethodBase.GetCurrentMethod(), new object[] { ItemID, fieldList, search_pattern, startRecord, maxRecords, retrieveTotalRowCount, 0, sort }, out totalRowCount);
        }

        public DataTable GetChildItems(int containerID, int startRecord, int maxRecords, bool retrieveTotalRowCount, out int totalRowCount, string sort)
        {
            return (DataTable)InvokePaged(MethodBase.GetCurrentMethod(), new object[] { containerID, startRecord, maxRecords, retrieveTotalRowCount, 0, sort }, out totalRowCount);
        }

        public DataTable GetChildItems(int containerID, string fieldList, int startRecord, int maxRecords, bool retrieveTotalRowCount, out int totalRowCount, string sort)
        {
            return (DataTable)InvokePaged(MethodBase.GetCurrentMethod(), new object[] { containerID, fieldList, startRecord, maxRecords, retrieveTotalRowCount, 0, sort }, out totalRowCount);
        }

        public DataTable GetChildItems(int containerID, string fieldList, SQLFilterStruct[] filterList, int startRecord, int maxRecords, bool retrieveTotalRowCount, out int totalRowCount, string sort)
        {
            return (DataTable)InvokePaged(MethodBase.GetCurrentMethod(), new object[] { containerID, fieldList, filterList, startRecord, maxRecords, retrieveTotalRowCount, 0, sort }, out totalRowCount);
        }

        /// <summary>
        /// Same as the previous overload plus a trailing where string. The out slot is still index
        /// 6, before sort and where.
        /// </summary>
        public DataTable GetChildItems(int containerID, string fieldList, SQLFilterStruct[] filterList, int startRecord, int maxRecords, bool retrieveTotalRowCount, out int totalRowCount, string sort, string where)
        {
            return (DataTable)InvokePaged(MethodBase.GetCurrentMethod(), new object[] { containerID, fieldList, filterList, startRecord, maxRecords, retrieveTotalRowCount, 0, sort, where }, out totalRowCount);
        }

        /// <summary>
        /// The count slot moves with the leading arguments: here it is index 6, after container,
        /// IDs, fieldList and the three paging values.
        /// </summary>
        public DataTable GetChildItems(int container, int[] IDs, string fieldList, int startRecord, int maxRecords, bool retrieveTotalRowCount, out int totalRowCount, string sort)
        {
            return (DataTable)InvokePaged(MethodBase.GetCurrentMethod(), new object[] { container, IDs, fieldList, startRecord, maxRecords, retrieveTotalRowCount, 0, sort }, out totalRowCount);
        }

        public DataTable GetChildren(int containerID, int startRecord, int maxRecords, bool retrieveTotalRowCount, out int totalRowCount, string sort)
        {
            return (DataTable)InvokePaged(MethodBase.GetCurrentMethod(), new object[] { containerID, startRecord, maxRecords, retrieveTotalRowCount, 0, sort }, out totalRowCount);
        }

        public DataTable GetChildren(int containerID, string fieldList, int startRecord, int maxRecords, bool retrieveTotalRowCount, out int totalRowCount, string sort)
        {
            return (DataTable)InvokePaged(MethodBase.GetCurrentMethod(), new object[] { containerID, fieldList, startRecord, maxRecords, retrieveTotalRowCount, 0, sort }, out totalRowCount);
        }

        public DataTable GetChildren(int containerID, int classID, int startRecord, int maxRecords, bool retrieveTotalRowCount, out int totalRowCount, string sort)
        {
            return (DataTable)InvokePaged(MethodBase.GetCurrentMethod(), new object[] { containerID, classID, startRecord, maxRecords, retrieveTotalRowCount, 0, sort }, out totalRowCount);
        }

        public DataTable GetChildren(int containerID, int classID, string fieldList, int startRecord, int maxRecords, bool retrieveTotalRowCount, out int totalRowCount, string sort)
        {
            return (DataTable)InvokePaged(MethodBase.GetCurrentMethod(), new object[] { containerID, classID, fieldList, startRecord, maxRecords, retrieveTotalRowCount, 0, sort }, out totalRowCount);
        }

        public DataTable GetChildren(int containerID, int classID, string fieldList, string searchPattern, int startRecord, int maxRecords, bool retrieveTotalRowCount, out int totalRowCount, string sort)
        {
            return (DataTable)InvokePaged(MethodBase.GetCurrentMethod(), new object[] { containerID, classID, fieldList, searchPattern, startRecord, maxRecords, retrieveTotalRowCount, 0, sort }, out totalRowCount);
        }

        /// <summary>
        /// Returns a DataSet rather than a DataTable; InvokePaged returns object, so only the cast
        /// differs.
        /// </summary>
        public DataSet GetChildrenData(int containerID, int classID, int startRecord, int maxRecords, bool retrieveTotalRowCount, out int totalRowCount, string sort)
        {
            return (DataSet)InvokePaged(MethodBase.GetCurrentMethod(), new object[] { containerID, classID, startRecord, maxRecords, retrieveTotalRowCount, 0, sort }, out totalRowCount);
        }

        /// <summary>
        /// Declares parentID before classID, the reverse of the unpaged GetItems. The array follows
        /// this declaration, and the lookup only sees two ints, so the interface method receives
        /// the values in this order.
        /// </summary>
        public DataSet GetItems(int parentID, int classID, DataSet ds, int startRecord, int maxRecords, bool retrieveTotalRowCount, out int totalRowCount, string sort)
        {
            return (DataSet)InvokePaged(MethodBase.GetCurrentMethod(), new object[] { parentID, classID, ds, startRecord, maxRecords, retrieveTotalRowCount, 0, sort }, out totalRowCount);
        }

        public DataTable GetItems(int parentID, int classID, DataTable table, int startRecord, int maxRecords, bool retrieveTotalRowCount, out int totalRowCount, string sort)
        {
            return (DataTable)InvokePaged(MethodBase.GetCurrentMethod(), new object[] { parentID, classID, table, startRecord, maxRecords, retrieveTotalRowCount, 0, sort }, out totalRowCount);
        }
        #endregion
    }
}
