using System.Data;

namespace TeamServer.Data
{
	/// <summary>
	/// Interface for table triggers.
	/// </summary>
	public interface ITrigger
	{
		#region BeforeDelete triggers before real deletion occurss
		/// <summary>
		/// BeforeDelete trigger works before objects are DELETED from DataBase.
		/// Rows for deletion have to be collected before DataTable was deleted.
		/// Relations can reference these rows.
		/// </summary>
		/// <param name="ds">DataSet containing DataRows that have to be deleted</param>
		void BeforeDelete(DataSet ds);
        
		/// <summary>
		/// BeforeDelete trigger works before rows are DELETED from DataBase.
		/// </summary>
		/// <param name="table">DataTable containing DataRows that have to be deleted</param>
		void BeforeDelete(DataTable table);

		/// <summary>
		/// BeforeDelete trigger works before table is DELETED from DataBase.
		/// Table is deleted also instance table and child tables
		/// </summary>
		/// <param name="ItemID">Item ID</param>
		void BeforeDelete(int ItemID);

		#endregion

		#region OnDelete triggers after actual deletion occurs		
		/// <summary>
		/// OnDelete trigger works after objects are deleted from DataBase
		/// Rows deleted. 
		/// </summary>
		/// <param name="table">DataTable containing DataRows that had been deleted</param>
		void OnDelete(DataTable table);
		/// <summary>
		/// OnDelete trigger works after objects are deleted from DataBase
		/// Table deleted.
		/// </summary>
		/// <param name="ItemID">Item ID</param>
		void OnDelete(int ItemID);

		#endregion

		#region BeforeUpdate triggers before real update occurs		
	    /// <summary>
		/// BeforeUpdate trigger tracks row updates. It works after all valid rows are collected, but before updates are realy made in DB
		/// Note!
		/// This trigger is called once when update is taking place and once before the action of SetPublication function
		/// when object publications is updated.
		/// </summary>
		/// <param name="ds">DataSet that will be used for updates</param>
		/// <returns>DataTable with additional modified by trigger rows that have to be updated</returns>
		DataTable BeforeUpdate(DataSet ds);
        		
		/// <summary>
		/// BeforeUpdate trigger tracks table updates. It works before tables are realy made in DB.
		/// </summary>
		void BeforeUpdate(int ItemID);
		#endregion

		#region AfterUpdate triggers after real update occurs		
		/// <summary>
		/// AfterUpdate trigger tracks row updates. It works after rows are really made in DB.
		/// </summary>
		/// <param name="dt">DataTable with updated rows</param>
		void AfterUpdate(DataTable dt);
		#endregion

		#region OnInsert triggers on object new row inserts		
		/// <summary>
		/// OnInsert trigger tracks row inserts. It works after rows are actualy inserted in DB.
		/// AutoIncrement properties will be updated after all object relations were updated.
		/// </summary>
		/// <param name="ds">DataSet containing inserted DataRows</param>
		void OnInsert(DataSet ds);

		/// <summary>
		/// OnInsert trigger tracks row inserts. It works after rows are actualy inserted in DB.
		/// </summary>
		/// <param name="dt">DataTable containing inserted DataRows</param>
		void OnInsert(DataTable dt);

		/// <summary>
		/// OnInsert trigger tracks row inserts. It works after rows are actualy inserted in DB.
		/// </summary>
		/// <param name="row">DataRow being inserted</param>
		void OnInsert(DataRow row);
		#endregion

		#region BeforeInsert triggers on new object inserts
		/// <summary>
		/// BeforeInsert trigger tracks inserts by working before inserts do take place in DB
		/// </summary>
		/// <param name="ds">DataSet containing inserted by user rows</param>
		/// <returns></returns>
		DataTable BeforeInsert(DataSet ds);

		/// <summary>
		/// BeforeInsert trigger tracks inserts by working before inserts do take place in DB.
		/// </summary>
		/// <param name="dt">DataTable containing inserted by user rows</param>
		/// <returns>DataTable added by or with changed rows by trigger</returns>
		DataTable BeforeInsert(DataTable dt);

		/// <summary>
		/// BeforeInsert trigger works on a single row before it is inserted in DB.
		/// </summary>
		/// <param name="row">DataRow being inserted</param>
		/// <param name="updatedDataT">DataTable being updated</param>
		/// <returns>DataRow to insert</returns>
		DataRow BeforeInsert(DataRow row, DataTable updatedDataT);
		#endregion
	}
}
