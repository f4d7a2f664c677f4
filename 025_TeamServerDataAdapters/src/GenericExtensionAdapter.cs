/*
 * Serves item requests for any class by passing each call to a ClassTableAdapter built for that
 * item's class on the inherited connection. Callers give the class id directly, or the item id is
 * looked up to find its class first. A new table adapter is made on every call, so no per-class
 * state is kept here.
 */
using System;
using System.Data;

using TeamServer.Data;
using TeamServer.Interfaces;

namespace TeamServer.DataAdapters
{
	public class GenericExtensionAdapter: ItemAdapter, IGenericClassAdapter
	{
		public GenericExtensionAdapter() : base()
		{
		}

		public GenericExtensionAdapter(DBConnection conn) : base(conn)
		{
		}

		private ClassTableAdapter Adapter(int classID) 
		{
			return new ClassTableAdapter(classID, Connection);
		}

		/// <summary>
		/// Finds the item's class in the database; a class id of 0 means the item is missing, and
		/// that raises ArgumentException.
		/// </summary>
		private ClassTableAdapter AdapterByItem(int itemID)
		{
			int classID = Connection.GetItemClassID(itemID);
			if (classID == 0)
				throw new ArgumentException("The item " + itemID + " does not exist in the system.");
			return Adapter(classID);
		}

		public override DataSet GetItem(int itemID, System.Data.DataSet ds)
		{
			return AdapterByItem(itemID).GetItem(itemID, ds);
		}
		/// <summary>
		/// Skips the class lookup when the caller already knows the class.
		/// </summary>
		public DataSet GetItem(int itemID, System.Data.DataSet ds, int classID)
		{
			return Adapter(classID).GetItem(itemID, ds);
		}

		public override DataTable GetItem(int itemID, DataTable table)
		{
			return AdapterByItem(itemID).GetItem(itemID, table);
		}

		public override DataSet GetItems(int classID, DataSet ds)
		{
			return Adapter(classID).GetItems(classID, ds);
		}

		public override DataTable GetItems(int classID, DataTable table)
		{
			return Adapter(classID).GetItems(classID, table);
		}

		public override void Delete(int itemID)
		{
			AdapterByItem(itemID).Delete(itemID);
		}

		public override void DeleteItem(int itemID, int revision) 
		{
			AdapterByItem(itemID).DeleteItem(itemID, revision);
		}

		/// <summary>
		/// Reads the class id from the first tsItems row, stores it in the inherited ClassID, and
		/// returns it; it returns 0 for an empty table and throws when the table is missing.
		/// </summary>
		private int ExtractClass(DataSet ds) 
		{
			DataTable itemsTable = ds.Tables["tsItems"];
			if (itemsTable == null) 
				throw new ArgumentException("Invalid DataSet for creating ", "tsItems table not found");
			if (itemsTable.Rows.Count == 0)
				return 0;
			DataRow classRow = ds.Tables["tsItems"].Rows[0];
			// A deleted row's values can't be read, so the row is restored with RejectChanges to
			// read the class, then deleted again to keep its Deleted state.
			if (classRow.RowState == DataRowState.Deleted)
			{
				classRow.RejectChanges();
				ClassID = Convert.ToInt32(classRow[CLASS]);
				classRow.Delete();
			}
			else
				ClassID = Convert.ToInt32(classRow[CLASS]);
			return ClassID;
		}

		public override DataTable GetItem(int itemID, int revision, string fields)
		{
			return AdapterByItem(itemID).GetItem(itemID, revision, fields);
		}

		public override DataSet GetItem(int itemID, int revision, DataSet ds)
		{
			return AdapterByItem(itemID).GetItem(itemID, revision, ds);
		}
		public override DataTable GetItem(int itemID, int revision, DataTable table)
		{
			return AdapterByItem(itemID).GetItem(itemID, revision, table);
		}
		public override DataTable GetItem(int itemID, string fieldList)
		{
			return AdapterByItem(itemID).GetItem(itemID, fieldList);
		}
	}
}
