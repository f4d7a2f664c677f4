/*
 * Callbacks a data layer can run around deletes, updates and inserts of datasets, tables, rows or
 * single item ids, plus a flag for skipping permission checks; some methods return tables or rows.
 */
using System.Data;

namespace TeamServer.Data
{
	public interface ITrigger
	{		
		bool DoNotCheckPermissions
		{
			get;
			set;
	    }
		void BeforeDelete(DataSet ds);

		void BeforeDelete(DataTable table);
		void BeforeDelete(int itemID);
		
		void OnDelete(DataTable table);
		void OnDelete(int itemID);

		DataTable BeforeUpdate(DataSet ds);
		void BeforeUpdate(int itemID);
		void AfterUpdate(DataTable dt);

		void OnInsert(DataSet ds);
		void OnInsert(DataTable dt);
		void OnInsert(DataRow row);

		DataTable BeforeInsert(DataSet ds);
		DataTable BeforeInsert(DataTable dt);
		DataRow BeforeInsert(DataRow row, DataTable updatedDataT);			
	}
}
