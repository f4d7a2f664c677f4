namespace TeamServer.DataAdapters
{
	using System;
	using System.Data;
	
	using TeamServer;
	using TeamServer.Utils;
	using TeamServer.Data;
	using TeamServer.Logger;
	using TeamServer.Classes;
	using TeamServer.Configuration;
	using TeamServer.Classes.Factory;

	public abstract class OlItemBaseAdapter : ItemAdapter
	{
		#region Constructors
		public OlItemBaseAdapter() : base()
		{
			ClassID = 22;
		}

		public OlItemBaseAdapter(DBConnection conn) : base(conn)
		{
			ClassID = 22;
		}
		#endregion

		#region GetItem Methods
		/// <summary>
		/// Get (select) a record from the correct table
		/// </summary>
		/// <param name="itemID">ID of the item (G/L Trans, A/R Invoice, Customer,ect)</param>
		/// <param name="table">buffer table structure for client</param>
		/// <param name="classID">ID (index) of the ClassInfo</param>
		/// <param name="performCheck">used in the base class only</param>
		/// <returns>A table that contains the record requested</returns>
		public override DataTable GetItem(int itemID, DataTable table, int classID, bool performCheck)
		{
			// Only a request for this adapter's own class is served here; any other class ID is
			// handed to the general loader with the caller's check.
			if (classID != ClassID)
				return base.GetItem(itemID, table, classID, performCheck);
			
			return this.GetItem_Internal(itemID, table, classID);
		}

		/// <summary>
		/// Get (select) a record from the correct table
		/// </summary>
		/// <param name="itemID">ID of the item (G/L Trans, A/R Invoice, Customer,ect)</param>
		/// <param name="table">buffer table structure for client</param>
		/// <param name="classID">ID (index) of the ClassInfo</param>
		/// <returns>A table that contains the record requested</returns>
		private DataTable GetItem_Internal(int itemID, DataTable table, int classID)
		{
			#region Class Info
			ClassInfo cls = ClassFactory.GetClassInfo(classID);
			// An unknown class ID yields null instead of an empty table.
			if(cls == null)
				return null;
			#endregion
			
			#region Fields
			string[] fields = GetFieldList(cls,table);
			#endregion

			ISQLSelect select = ClassFactory.GetSelectCommandText(
				fields, 
				cls, 
				true);

			#region Select Statement
			// The item number is bound as a parameter rather than written into the SQL text, and
			// the condition is qualified by the table alias.
			select.AddCondition(string.Format(" WHERE {0}.ItemID = ?", cls.TableAlias));
			#endregion

			#region Execute
			DBCommand cmd = Connection.CreateDBCommand(select.ToString());
			cmd.AddParameter(ITEM, DbType.Int32, itemID);

			// The caller's table only supplies the column layout; rows are loaded into a copy, so
			// the passed table stays unchanged.
			DataTable data = table.Clone();
			DataAdapterHelper.FillDataTable(data, cmd, Connection);
			cmd.Dispose();
			cmd = null;
			select = null;

			return data;
			#endregion
		}
		#endregion
	}
}
