/*
 * Implements ITrigger with every hook doing nothing. Delete, update and insert notifications
 * return without touching their arguments, and each method that returns a DataTable or DataRow
 * returns null. DoNotCheckPermissions is a plain stored flag, false until set.
 */
using System.Data;
using TeamServer;
using TeamServer.Configuration;
using TeamServer.Classes.Factory;

namespace TeamServer.Data
{
	///<exclude />
	public class DicDicTrigger : ITrigger
	{
		public DicDicTrigger()
		{
		}

		private bool doNotCheckPermissions = false;
		public bool DoNotCheckPermissions
		{
			get
			{
				return this.doNotCheckPermissions;
			}
			set
			{
				this.doNotCheckPermissions = value;
			}
		}


		#region ITrigger Members

		public void BeforeDelete(DataSet ds)
		{
		}

		public void BeforeDelete(DataTable table)
		{

		}

		/// <summary>
		/// Explicit implementations, so these members can be called only through an ITrigger
		/// reference.
		/// </summary>
		void ITrigger.BeforeDelete(int itemID)
		{

		}

		void ITrigger.OnDelete(DataTable table)
		{

		}

		void ITrigger.OnDelete(int ItemID)
		{
		}

		public DataTable BeforeUpdate(DataSet ds)
		{ return null; }

		void ITrigger.BeforeUpdate(int ItemID)
		{
		}

		public void OnInsert(DataSet ds)
		{
		}

		public void OnInsert(DataRow row)
		{
		}

		public void OnInsert(DataTable table)
		{
		}

		public DataTable BeforeInsert(DataTable table)
		{ return null; }

		public DataTable BeforeInsert(DataSet ds)
		{ return null; }

		public DataRow BeforeInsert(DataRow row, DataTable updatedDataTable)
		{ return null; }

		public virtual void AfterUpdate(DataTable dt)
		{ }

		#endregion
	}
}
