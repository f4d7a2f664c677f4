/*
 * Client stubs for the generic, item and person adapter interfaces. Each forwards a call by method
 * name and arguments to BaseAdapterStub, which finds the interface method and routes it to the
 * server, the local store, or both. Each class caches its own interface Type in a private _type
 * field, so a method declared at one level is resolved on that level's interface, and its routing
 * attributes are read there. A few methods bypass the routing: deletes of negative IDs, and
 * permission queries for the thread's current user, go straight to the local adapter when local
 * data is in use. Calls whose parameter types cannot be taken from the argument values resolve the
 * MethodInfo themselves.
 */
using System;
using System.Data;
using System.Reflection;
using System.Threading;
using TeamServer.Interfaces;
using TeamServer.Configuration;
using TeamServer.Classes.Factory;

namespace TeamServer.ClientAdapters
{
	public class GenericAdapterStub : BaseAdapterStub, IGenericAdapter
	{
		/// <summary>
		/// Interface type that Invoke searches for the method; GetType() is the runtime class, so a
		/// subclass instance still gets IGenericAdapter here.
		/// </summary>
		private Type		_type;

		public GenericAdapterStub(int classID) : base(classID)
		{
			_type = this.GetType().GetInterface("IGenericAdapter");
		}
		/// <summary>
		/// A single int argument binds to the Invoke(Type, string, int) overload rather than the
		/// params one.
		/// </summary>
		public DataTable GetItem(int itemID)
		{
			return (DataTable)this.Invoke(_type, "GetItem", itemID);
		}
		public DataSet Update(DataSet ds)
		{
			return (DataSet)this.Invoke(_type, "Update", ds);
		}
		public DataSet CreateItem(DataSet ds)
		{
			return (DataSet)this.Invoke(_type, "CreateItem", ds);
		}
		public void Delete(int ID)
		{
			// With local data enabled, a negative ID is deleted only by the local adapter, with no
			// server call and no submit handling; any other ID follows Delete's attribute routing.
			if (ID < 0 && ClassFactory.UseLocalData)
				this.InvokeLocal(_type, _type.GetMethod("Delete", new Type[]{typeof(int)}), new object[]{ID}, this.classID, false);
			else
				this.Invoke(_type, "Delete", ID);
		}
		/// <summary>
		/// Empty: the stub keeps no adapter, since each local adapter is disposed inside
		/// InvokeLocal.
		/// </summary>
		public void Dispose()
		{
		}
		/// <summary>
		/// The class ID given to the constructor, which also chooses the adapters loaded for each
		/// call.
		/// </summary>
		public int ClassID
		{
			get { return classID; }
		}
	}

	public class ItemAdapterStub : GenericAdapterStub, IItemAdapter
	{
		/// <summary>
		/// Separate from the base class's private _type; holds IItemAdapter, which the methods
		/// below resolve against.
		/// </summary>
		private Type		_type;

		public ItemAdapterStub(int classID) : base(classID)
		{
			_type = this.GetType().GetInterface("IItemAdapter");
		}
		#region IItemAdapter Members

		public int Copy(int itemID, int parentID)
		{
			// Two ints take the params Invoke, which matches Copy(int, int) from the arguments'
			// runtime types.
			return (int)this.Invoke(_type, "Copy", itemID, parentID);
		}

		public int Copy(int itemID, int parentID, string name)
		{
			return (int)this.Invoke(_type, "Copy", itemID, parentID, name);
		}

		public void Move(int itemID, int parentID)
		{
			this.Invoke(_type, "Move", itemID, parentID);
		}

		public int Lock(int itemID, bool lockStatus)
		{
			// Convert.ToInt32 turns a null result, returned when no adapter ran, into 0 instead of
			// failing as an unboxing cast would.
			return Convert.ToInt32(this.Invoke(_type, "Lock", itemID, lockStatus));
		}
		public int GetAttachmentCount(int itemID)
		{
			return (int)this.Invoke(_type, "GetAttachmentCount", itemID);
		}

		public System.Collections.Hashtable GetChildrenAttachmentCount(int folderID)
		{
			return (System.Collections.Hashtable)this.Invoke(_type, "GetChildrenAttachmentCount", folderID);
		}

		public DataTable GetAttachments(int itemID, bool includeBody)
		{
			return (DataTable)this.Invoke(_type, "GetAttachments", itemID, includeBody);
		}

		/// <summary>
		/// fileSize travels in the argument array because the params Invoke would derive long, not
		/// long&amp;, and miss this overload.
		/// </summary>
		public byte[] DownloadAttachment(int itemID, int attachmentID, long offset, int count, ref long fileSize)
		{
			object[] parameters = new object[]{itemID, attachmentID, offset, count, fileSize};
			byte[] data = (byte[])this.InvokeMethod(_type, _type.GetMethod("DownloadAttachment", new Type[]{typeof(int), typeof(int), typeof(long), typeof(int), typeof(long).MakeByRefType()}), parameters);
			// Reflection writes the by-ref value back into parameters[4]; when both the server and
			// local passes run, the local pass writes last.
			fileSize = Convert.ToInt64(parameters[4]);
			return data;
		}

		public byte[] DownloadAttachment(int itemID, int attachmentID)
		{
			return (byte[])this.Invoke(_type, "DownloadAttachment", itemID, attachmentID);
		}

		public DataTable GetItems(int classID)
		{
			return (DataTable)this.Invoke(_type, "GetItems", classID);
		}

		public DataTable GetItems(int classID, string[] fieldNames)
		{
			// The string array becomes one element of parameters, so GetMethod looks for (int,
			// string[]).
			return (DataTable)this.Invoke(_type, "GetItems", classID, fieldNames);
		}

		public DataTable GetItems(int classID, string fieldList)
		{
			return (DataTable)this.Invoke(_type, "GetItems", classID, fieldList);
		}

		public DataTable GetItems(int classID, DataTable table)
		{
			return (DataTable)this.Invoke(_type, "GetItems", classID, table);
		}

		public DataSet GetItems(int classID, DataSet ds)
		{
			return (DataSet)this.Invoke(_type, "GetItems", classID, ds);
		}

		public DataTable GetItem(int itemID, string fieldList)
		{
			return (DataTable)this.Invoke(_type, "GetItem", itemID, fieldList);
		}

		public DataTable GetItem(int itemID, DataTable dataTable)
		{
			return (DataTable)this.Invoke(_type, "GetItem", itemID, dataTable);
		}

		public DataSet GetItem(int itemID, DataSet dataSet)
		{
			return (DataSet)this.Invoke(_type, "GetItem", itemID, dataSet);
		}
		public DataTable GetItem(int itemID, int Revision, string fields)
		{
			return (DataTable)this.Invoke(_type, "GetItem", itemID, Revision, fields);
		}
		public DataTable GetItem(int itemID, int Revision, DataTable table)
		{
			return (DataTable)this.Invoke(_type, "GetItem", itemID, Revision, table);
		}
		public DataSet GetWholeItem(int itemID)
		{
			return (DataSet)this.Invoke(_type, "GetWholeItem", itemID);
		}

		public DataSet GetWholeItems(int[] itemIDs)
		{
			// An int[] is not an object[], so it becomes the single element of parameters and
			// matches GetWholeItems(int[]).
			return (DataSet)this.Invoke(_type, "GetWholeItems", itemIDs);
		}

		public DataSet GetWholeItems(int[] itemIDs, int classID)
		{
			return (DataSet)this.Invoke(_type, "GetWholeItems", itemIDs, classID);
		}

		public int Exists(int itemID)
		{
			return (int)this.Invoke(_type, "Exists", itemID);
		}

		public int Exists(int parentID, string name, int classID)
		{
			return (int)this.Invoke(_type, "Exists", parentID, name, classID);
		}

		public System.Collections.Hashtable Exists(DataTable table, string idColumn)
		{
			return (System.Collections.Hashtable)this.Invoke(_type, "Exists", table, idColumn);
		}

		public System.Collections.Hashtable Exists(string tableName, DataTable table, string idColumn)
		{
			return (System.Collections.Hashtable)this.Invoke(_type, "Exists", tableName, table, idColumn);
		}

		public string GetNonDuplicateName(int parentID, string name, int classID)
		{
			return (string)this.Invoke(_type, "GetNonDuplicateName", parentID, name, classID);
		}

		public DataSet GetItemChanges(int itemID, DateTime since)
		{
			return (DataSet)this.Invoke(_type, "GetItemChanges", itemID, since);
		}
		public DataSet GetItemWhithHistory(int itemID, int revisionFrom, int revisionTill)
		{
			return (DataSet)this.Invoke(_type, "GetItemWhithHistory", itemID, revisionFrom, revisionTill);
		}
		public DataTable GetItemHistory(int itemID, int revisionFrom, int revisionTill)
		{
			return (DataTable)this.Invoke(_type, "GetItemHistory", itemID, revisionFrom, revisionTill);
		}
		public DataTable GetItemHistory(int itemID, string fieldList)
		{
			return (DataTable)this.Invoke(_type, "GetItemHistory", itemID, fieldList);
		}
		public DataTable GetItemHistory(int itemID, string fieldList, SQLFilterStruct[] filter)
		{
			// Resolved with an explicit type list so a null filter still finds the overload; the
			// params Invoke would call GetType on it.
			return (DataTable)this.InvokeMethod(_type, _type.GetMethod("GetItemHistory", new Type[]{typeof(int), typeof(string), typeof(SQLFilterStruct[])}), new object[]{itemID, fieldList, filter});
		}

		public void DeleteItem(int itemID, int Revision)
		{
			// Same local-only path for negative IDs as Delete, with Revision passed through
			// unchanged.
			if (itemID < 0 && ClassFactory.UseLocalData)
				this.InvokeLocal(_type, _type.GetMethod("DeleteItem", new Type[]{typeof(int), typeof(int)}), new object[]{itemID, Revision}, this.classID, false);
			else
				this.Invoke(_type, "DeleteItem", itemID, Revision);
		}
		public DataSet GetItem(int itemID, int revision, DataSet ds)
		{
			return (DataSet)this.Invoke(_type, "GetItem", itemID, revision, ds);
		}

		public DataSet GetItem(int itemID, int revision, int classID, DataSet dataSet)
		{
			return (DataSet)this.Invoke(_type, "GetItem", itemID, revision, classID, dataSet);
		}

		public byte[] GetAttachmentBody(int itemID, int attachmentID)
		{
			return (byte[])this.Invoke(_type, "GetAttachmentBody", itemID, attachmentID);
		}

		public string GetTableName()
		{
			// An explicit empty array yields an empty type list, selecting the parameterless
			// GetTableName.
			return (string)this.Invoke(_type, "GetTableName", new object[]{});
		}

		public void RestoreItemFromDeletedItems(int itemID)
		{
			this.Invoke(_type, "RestoreItemFromDeletedItems", itemID);
		}

		public void TrashItem(int itemID, int userID, int personalFolderID)
		{
			this.Invoke(_type, "TrashItem", itemID, userID, personalFolderID);
		}

		public DataTable Update(DataTable ds)
		{
			return (DataTable)this.Invoke(_type, "Update", ds);
		}

		public bool HasPermissions(int userID, int itemID, Configuration.TSPermissions accessMask)
		{
			// Convert.ToBoolean maps a null result to false.
			return Convert.ToBoolean(this.Invoke(_type, "HasPermissions", userID, itemID, accessMask));
		}

		public bool HasPermissions(int itemID, TSPermissions accessMask, TSPermissions parentMask)
		{
			return Convert.ToBoolean(this.Invoke(_type, "HasPermissions", itemID, accessMask, parentMask));
		}

		public int GetPermissions(int userID, int itemID)
		{
			// A query for the thread's current user is answered locally, passing class ID 1 to
			// InvokeLocal instead of this stub's classID, so the local adapter comes from that
			// class's ClassInfo.
			if (this.invokeLocal(userID))
				return (int)this.InvokeLocal(_type, _type.GetMethod("GetPermissions", new Type[]{typeof(int), typeof(int)}), new object[]{userID, itemID}, 1, false);
			return (int)this.Invoke(_type, "GetPermissions", userID, itemID);
		}

		/// <summary>
		/// True only when local data is in use and the thread's "CurrentUser" slot converts to
		/// userID; an empty slot converts to 0, so it then matches only user 0.
		/// </summary>
		private bool invokeLocal(int userID)
		{
			if (!ClassFactory.UseLocalData)
				return false;

			if (Convert.ToInt32(Thread.GetData(Thread.GetNamedDataSlot("CurrentUser"))) == userID)
				return true;
			return false;
		}

		public int GetEffectivePermissions(int userID, int itemID)
		{
			// Same current-user local shortcut as GetPermissions.
			if (this.invokeLocal(userID))
				return (int)this.InvokeLocal(_type, _type.GetMethod("GetEffectivePermissions", new Type[]{typeof(int), typeof(int)}), new object[]{userID, itemID}, 1, false);

			return (int)this.Invoke(_type, "GetEffectivePermissions", userID, itemID);
		}
		
		public int GetDenyPermissions(int userID, int folderID)
		{
			// Same current-user local shortcut, with folderID in the item position.
			if (this.invokeLocal(userID))
				return (int)this.InvokeLocal(_type, _type.GetMethod("GetDenyPermissions", new Type[]{typeof(int), typeof(int)}), new object[]{userID, folderID}, 1, false);
			return (int)this.Invoke(_type, "GetDenyPermissions", userID, folderID);
		}

		public int DeletePermissions(int userID, int itemID)
		{
			return (int)this.Invoke(_type, "DeletePermissions", userID, itemID);
		}
		public void SetPermissions(int userID, int itemID, Configuration.TSPermissions accessMask)
		{
			this.Invoke(_type, "SetPermissions", userID, itemID, accessMask);
		}
		/// <summary>
		/// Enum arguments keep their enum type, so GetMethod matches the TSPermissions parameters.
		/// </summary>
		public void SetPermissions(int userID, int folderID, TSPermissions allowPermissions, TSPermissions denyPermissions)
		{
			this.Invoke(_type, "SetPermissions", userID, folderID, allowPermissions, denyPermissions);
		}
		public DataTable GetPermissionOwners(int itemID)
		{
			return (DataTable)this.Invoke(_type, "GetPermissionOwners", itemID);
		}

		public bool MarkDeleted(bool markStatus, int itemID)
		{
			return Convert.ToBoolean(this.Invoke(_type, "MarkDeleted", markStatus, itemID));
		}
		public bool Publish(int itemID, bool publish, int userID)
		{
			return Convert.ToBoolean(this.Invoke(_type, "Publish", itemID, publish, userID));
		}
		public void UpdateName(int itemID, string name)
		{
			// Rejects a null or empty name before any adapter is called.
			if (name == null || name.Length == 0)
				throw new Exception("Invalid item name.");

			this.Invoke(_type, "UpdateName", itemID, name);
		}
		public void CheckForID(int oldID, int newID, DataSet resDS)
		{
			this.Invoke(_type, "CheckForID", oldID, newID, resDS);
		}
		#endregion
	}

	/// <summary>
	/// Person calls, resolved on IPersonAdapter through this class's own _type.
	/// </summary>
	public class PersonAdapterStub : ItemAdapterStub, IPersonAdapter
	{
		private Type		_type;

		public PersonAdapterStub(int ClassID) : base (ClassID)
		{
			_type = this.GetType().GetInterface("IPersonAdapter");
		}
		public DataTable LoadPhones(int PersonID)
		{
			return (DataTable)this.Invoke(_type, "LoadPhones", PersonID);
		}
		public DataTable LoadAddresses(int PersonID)
		{
			return (DataTable)this.Invoke(_type, "LoadAddresses", PersonID);
		}
		public DataTable LoadEMails(int PersonID)
		{
			return (DataTable) this.Invoke(_type, "LoadEMails", PersonID);
		}
		public void RelateToUser(int personID, int userID)
		{
			this.Invoke(_type, "RelateToUser", personID, userID);
		}
		public void UpdateDefaultEMail(int personID, string newMail)
		{
			// Never routed to any adapter; every call throws.
			throw new NotSupportedException();
		}
	}
}
