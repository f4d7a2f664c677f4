/*
 * Item triggers for the synchronizing client. Permission checks and the updated-items bookkeeping
 * hooks are overridden to do nothing, and a new item only gets an ACL entry for the current user.
 */
using System;
using System.Data;

using TeamServer.Interfaces;

using TeamServer.Configuration;
using TeamServer.Logger;
using TeamServer.Data;

using TeamServer.Classes;
namespace TeamServer.Client.DataSynchronization
{
	internal class SItemTrigger : ItemTriggers
	{

		public SItemTrigger(DBConnection conn) : base(conn)
		{
		}

		protected override void CheckPermissions(int itemID, TSPermissions permissions, TSPermissions parentPermissions, bool updateAnyway)
		{
		}

		public override void UpdatedItemsForDelete(int itemID)
		{
			
		}

		override protected void UpdatedItemsForInsert(DataRow row)
		{
			
		}

		override protected void UpdatedItemsForDelete(DataRow row)
		{
			
		}

		override protected void UpdatedItemsForUpdate(DataRow row)
		{
		}

		override protected void AddItemToACL(DataRow row)
		{		// Add me to the item's ACL
			// Skipped when the row has no AccessMask column; otherwise the mask is granted to the
			// current user on the row's ItemID.
			if (row.Table.Columns.Contains("AccessMask"))
				this.PermissionAdapter.SetPermissions(this.Connection.CurrentUserID, 
					Convert.ToInt32(row["ItemID"]), (TSPermissions)Convert.ToInt32(row["AccessMask"]));
		}
	}
}
