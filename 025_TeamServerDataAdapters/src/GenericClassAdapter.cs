/*
 * Deletes, reads and saves rows of any class's own table, using ClassFactory's class info for the
 * table name and select text. DoDelete runs the base delete first, then the class trigger's
 * BeforeDelete, then the row delete and then OnDelete. GetWholeItem reads the basic item row to
 * find the item's class, then merges that row with the class-specific row into the class's
 * DataSet. Each instance caches one data adapter and one trigger.
 */
namespace TeamServer.DataAdapters
{
	using System;
	using System.Data;
	using System.Data.Common;
	using TeamServer.Data;
	using TeamServer.Classes.Factory;
	using TeamServer.Interfaces;

	/// <summary>
	/// Adapter for items of any registered class.
	/// </summary>
	public class GenericClassAdapter : ItemAdapter, IGenericClassAdapter
	{
		private DbDataAdapter adapter = null;
		/// <summary>
		/// Created on first use and then kept; UpdateNew resets its commands on every call, so one
		/// adapter serves every class.
		/// </summary>
		private DbDataAdapter Adapter
		{
			get 
			{
				if (adapter == null)
				{
					adapter = Connection.CreateDataAdapter();
				}
				return adapter;
			}
		}
		private int prevClassID = -1;
		private TeamServer.Data.ITrigger prevTrigger;
		/// <summary>
		/// A single-entry cache: a repeated classID returns the stored trigger and ignores
		/// tableName, while a new classID replaces the stored one. A null tableName is looked up
		/// from the class info.
		/// </summary>
		private ITrigger Trigger(int classID, string tableName)
		{
			if (prevTrigger != null && prevClassID == classID)
				return prevTrigger;

			if (tableName == null)
				tableName = ClassFactory.GetClassInfo(classID).TableName; 
			prevTrigger = Connection.GetTrigger(classID, tableName);
			prevClassID = classID;
			return prevTrigger;
		}

		private string sqlDelete = "DELETE FROM {0} WHERE ItemID = ?";
		public GenericClassAdapter()
		{
		}
		public GenericClassAdapter(DBConnection conn) : base(conn)
		{
		}

		public override void DoDelete(int itemID, int classID)
		{
			base.DoDelete (itemID, classID);
			string tableName = ClassFactory.GetClassInfo(classID).TableName;
			ITrigger trigger = Trigger(classID, tableName);
			trigger.BeforeDelete(itemID);


			// {0} becomes the class table, and the ? placeholder is normalized to @ItemID so the
			// parameter binds.
			string sqlCommand = string.Format(this.sqlDelete, tableName);
			DBCommand command = Connection.CreateDBCommand(Connection.GetNormalizedCommandText(sqlCommand, "@ItemID"));
			command.AddParameter("@ItemID", itemID);
			command.ExecuteNonQuery();

			trigger.OnDelete(itemID);
		}

		private void UpdateNew(DataRow[] data, int classID, string tableName)
		{
			string sqlCommand = ClassFactory.GetClassInfo(classID).SelectCommandText;
			Connection.SetAdapterCommandsFromCommand(Adapter, sqlCommand);
			DataAdapterHelper.UpdateDataRows(data, Adapter, Connection);
		}


		public DataTable GetItem(int classID, int itemID)
		{
			// Appends a WHERE ItemID filter to the class's select text and fills the DataTable
			// taken from the class info.
			ClassInfo classInfo = ClassFactory.GetClassInfo(classID);
			DataTable vData = classInfo.DataTable;

			// get item info from class
			DBCommand sqlItemClass = Connection.CreateDBCommand(classInfo.SelectCommandText + Connection.GetNormalizedCommandText(" WHERE ItemID = ? ", "@ItemID"));
			sqlItemClass.AddParameter("@ItemID", itemID);

			DataAdapterHelper.FillDataTable(vData, sqlItemClass, Connection);
			sqlItemClass.Dispose();
			sqlItemClass = null;

			return vData;
		}
		public DataTable GetItem(int itemID)
		{
			int classID = Connection.GetItemClassID(itemID);
			return GetItem(classID, itemID);
		}

		public override DataSet GetWholeItem(int itemID)
		{
			DataTable vBasic = base.GetItem(itemID);
			// An unknown item yields an empty DataSet instead of an exception.
			if (vBasic.Rows.Count == 0)
				return new DataSet();

			int prmClass = System.Convert.ToInt32(vBasic.Rows[0][CLASS]);

			DataSet vAll = ClassFactory.GetClassInfo(prmClass).DataSet;
			DataTable vData = GetItem(prmClass, itemID);

			vAll.Merge(vBasic);
			vAll.Merge(vData);

			return vAll;
		}
	}
}
