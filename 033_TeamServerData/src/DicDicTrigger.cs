/*
 * Implements ITrigger without behavior: each delete, update and insert hook returns without
 * touching its input, and each hook that returns a value returns null. Several members are
 * explicit interface implementations, so they can only be called through an ITrigger reference.
 */
namespace TeamServer.Data
{
	using System.Data;
    using TeamServer.Classes;

	public class DicDicTrigger : ITrigger
	{
		public DicDicTrigger()
		{ }

        #region ITrigger Members


        // Delete
        public void BeforeDelete( DataSet ds)
        { 
        
        }
        
        public void BeforeDelete(DataTable table)
        {
        }

        void ITrigger.BeforeDelete(int ItemID)
        {
        }

        void ITrigger.OnDelete(DataTable table)
        {
        }

        void ITrigger.OnDelete(int ItemID)
        {
        }

        // Update
        public DataTable BeforeUpdate( DataSet ds)
        {
            return null;
        }

        public virtual void AfterUpdate( DataTable dt)
        { }

        void ITrigger.BeforeUpdate(int ItemID)
        {
        }




        // Insert
        public void OnInsert(DataSet ds)
        {
        }

        public void OnInsert(DataRow row)
        {
        }

        public void OnInsert(DataTable table)
        {
        }

        /// <summary>
        /// Returns null rather than the given table, so a caller that uses the result has to handle
        /// null.
        /// </summary>
        public DataTable BeforeInsert(DataTable table)
        {
            return null;
        }

        public DataTable BeforeInsert(DataSet ds)
        {
            return null;
        }

        public DataRow BeforeInsert(DataRow row, DataTable updatedDataTable)
        {
            return null;
        }
       #endregion
    }
}
