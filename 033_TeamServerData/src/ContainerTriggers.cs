/*
 * Deletes a container's contents by handing each direct child item to the data adapter registered
 * for that child's class. The DataSet-level BeforeDelete is overridden to do nothing, so the
 * per-item BeforeDelete(int) does the work when it is called with a container ID.
 */
using System;
using System.Data;
using System.Reflection;

using TeamServer.Classes.Factory;

namespace TeamServer.Data
{
	public class ContainerTriggers : BaseTrigger
	{
		public ContainerTriggers(DBConnection Conn, int classID, string TableName) 
            : base(Conn, classID, TableName) {}

		public override void BeforeDelete(DataSet ds)
        {
		}

        // Deletes all items that are in the container
		public override void BeforeDelete(int ItemID)
		{
			// delete from items table - it will do the rest
			int childID, childClassID;

			// read items
			DataTable childItems = new DataTable();
			// Only direct children, whose ParentID equals the container, are read; deeper levels
			// are left to each child's own adapter deletion.
			string sqlSelect = "SELECT I.ItemID, I.ClassID, I.OwnerID FROM tsItems I "
				+ "  WHERE I.ParentID = ?";
			DBCommand selectCmd = conn.CreateDBCommand(sqlSelect);
			selectCmd.AddParameter("ParentID", ItemID);
			System.Data.Common.DbDataAdapter adapter = conn.CreateDataAdapter();

			adapter.SelectCommand = selectCmd.Command;
			adapter.SelectCommand.Transaction = selectCmd.Command.Transaction;
			adapter.Fill(childItems);
			adapter.Dispose();
			selectCmd.Dispose();

			PermissionAdapter.GetEffectivePermissions(conn.CurrentUser, ItemID, conn);

			// delete items 
			ClassInfo ci;
			TypeAndAssembly ta;
			Assembly ass;
			IServerItemAdapter adp;
			foreach (DataRow row in childItems.Rows){
				childID = Convert.ToInt32(row["ItemID"]);
				childClassID = Convert.ToInt32(row["ClassID"]);
				ci = ClassFactory.GetClassInfo(childClassID);
				ta = ci.LocalDataAdapterTypeAndAssembly;
				// A class without its own local adapter falls back to the first base class's
				// adapter. The adapter type is loaded by assembly name and built with the
				// connection as its only constructor argument.
				if (ta == null)
					ta = ci.BaseClasses[0].LocalDataAdapterTypeAndAssembly;
				ass = Assembly.Load(ta.AssemblyName);

				// this is a hack, but it works: we are creating adapter from here
				adp = (IServerItemAdapter)ass.CreateInstance(
					ta.TypeName, true,
					System.Reflection.BindingFlags.CreateInstance,
					null, new object[]{conn}, null, null);

				// perform the actual deletion
				adp.DoDelete(childID, childClassID);
			}

			childItems.Clear();
			childItems.Dispose();
			childItems = null;

		}

		public override void OnInsert(DataRow row)
		{
			base.OnInsert(row);
		}
	}
}
