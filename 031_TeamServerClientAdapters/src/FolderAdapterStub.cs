/*
 * Exposes IFolderAdapter through a stub built on GenericContainerAdapterStub, passing a fixed 3 to
 * the base constructor. Each public method hands the interface type, the method name and its
 * arguments to the inherited Invoke and casts the result. There is no InvokeMethod override here,
 * so the base class decides how calls are routed.
 */
using System;
using System.Data;
using TeamServer.Classes.Factory;
using TeamServer.Configuration;
using TeamServer.Interfaces;

namespace TeamServer.ClientAdapters
{
	public class FolderAdapterStub: GenericContainerAdapterStub, IFolderAdapter
	{
		/// <summary>
		/// IFolderAdapter, located by name on the runtime type; every forwarded call targets it.
		/// </summary>
		private Type _type;

		public FolderAdapterStub():base(3)
		{

			_type = GetType().GetInterface("IFolderAdapter");
		}
		#region Члены IFolderAdapter

		public DataSet GetPublicFolder()
		{
			return (DataSet) Invoke(_type, "GetPublicFolder");
		}

		public DataSet GetPrivateFolder()
		{
			return (DataSet) Invoke(_type, "GetPrivateFolder");
		}

		public DataTable GetSharedFolders()
		{
			return (DataTable)Invoke(_type, "GetSharedFolders");
		}

		public DataTable GetSharedFolders(int userID)
		{
			return (DataTable) Invoke(_type, "GetSharedFolders", userID);
		}

		public DataSet GetFoldersRecursive(int parentID)
		{
			return (DataSet) Invoke(_type, "GetFoldersRecursive", parentID);
		}

		public object[] GetFolderAccountPathAndType(int folderID)
		{
			return (object[]) Invoke(_type, "GetFolderAccountPathAndType", folderID);
		}

		/// <summary>
		/// Unboxing to int throws if the call yields null or a boxed value of another type.
		/// </summary>
		public int GetPublicFolderID()
		{
			return (int) Invoke(_type, "GetPublicFolderID");
		}

		public DataTable GetSharedFolders(int rootID, int userID, string userEmail)
		{
			return (DataTable) Invoke(_type, "GetSharedFolders", rootID, userID, userEmail);
		}

		public DataTable GetApplicationSharedFolders(int userID)
		{
			return (DataTable) Invoke(_type, "GetApplicationSharedFolders", userID);
		}

		public int GetPrivateFolderID(int userID)
		{
			return (int) Invoke(_type, "GetPrivateFolderID", userID);
		}

		public int GetDeletedItemsFolderID(int userID)
		{
			return (int) Invoke(_type, "GetDeletedItemsFolderID", userID);
		}

		public int CreateDeletedItemsFolder(int userID, int personalFolderID)
		{
			return (int) Invoke(_type, "CreateDeletedItemsFolder", userID, personalFolderID);
		}

		/// <summary>
		/// Any result from Invoke is discarded.
		/// </summary>
		public void EmptyDeletedItemsFolder(int userID, int personalFolderID)
		{
			Invoke(_type, "EmptyDeletedItemsFolder", userID, personalFolderID);
		}
		#endregion

	}
}
