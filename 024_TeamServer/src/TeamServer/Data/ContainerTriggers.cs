/*
 * Before a container item is deleted by ID, its direct children are read from tsItems by ParentID
 * and each is deleted through the data adapter of its own class. The adapter type comes from the
 * class factory and is created by reflection on the trigger's connection. The DataSet delete hook
 * and the insert hook add no work of their own.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using TeamServer.Configuration;
using System.Reflection;	
using TeamServer.Classes.Factory;
using TeamServer.Logger;

namespace TeamServer.Data
{

	public class ContainerTriggers :BaseTrigger
		
	{
		public ContainerTriggers(int classID, string TableName)
				: base(classID, TableName)
		{
		}
		public ContainerTriggers(DBConnection Conn, int classID, string TableName)
				: base(Conn, classID, TableName)
		{
		}

        /// <summary>
        /// The DataSet overload does nothing, so children are removed only when the ID-based
        /// overload runs.
        /// </summary>
        public override void BeforeDelete(DataSet ds)
		{
		}

        public override void BeforeDelete(int ItemID )
        {
            int ChildItemID;
            int ChildClassID;

            // We need to get all the children of this item.  We do this 
            // by running a SQL query and a DataTable object.
            DataTable dt = new DataTable("Parent");
            
            string sql;
            
            // SQL Server gets the named @ParentID placeholder and other clients get a positional
            // ?, while the same parameter is added by name in both cases.
            if (Connection.DbClient == DbClient.SqlServer)
            {
                sql = @"SELECT ItemID, ClassID, OwnerID FROM tsItems WHERE ParentID = @ParentID";
            }
            else
            {
                sql = @"SELECT ItemID, ClassID, OwnerID FROM tsItems WHERE ParentID = ?";

            }
            
            DBCommand com = Connection.CreateDBCommand(sql);

            com.AddParameter("@ParentID", ItemID);
            
            DataAdapterHelper.FillDataTable(dt, com, Connection);

            com.Dispose();
            com = null;

            // Load the permission set
            this.PermissionAdapter.GetEffectivePermissions(Connection.CurrentUserID, ItemID);

            // Iterate for each child
            foreach(DataRow row in dt.Rows)
            {
                ChildItemID = Convert.ToInt32(row["ItemID"]);
                ChildClassID = Convert.ToInt32(row["ClassID"]);

                // Get the data adapter type
                ClassInfo info = ClassFactory.GetClassInfo(ChildClassID);
                TypeAndAssembly ta = info.LocalDataAdapterTypeAndAssembly;
                // When the child's class declares no local adapter, the first base class's adapter
                // is used instead.
                if ( ta == null )
                    ta = info.BaseClasses[0].LocalDataAdapterTypeAndAssembly;

                IServerItemAdapter adapter;
                
                Assembly asm = Assembly.Load(ta.AssemblyName);
                // Type name matching ignores case, and this trigger's Connection is passed as the
                // only constructor argument, so each child delete uses the same connection.
                adapter = (IServerItemAdapter)asm.CreateInstance(ta.TypeName, true, BindingFlags.CreateInstance, null, new object[] { Connection }, null, null);
                adapter.DoDelete(ChildItemID, ChildClassID);
 
            }

            dt.Clear();
            dt.Dispose();
            dt = null;
        }

		public override void OnInsert(DataRow row)
		{
            // Call our base object first
            base.OnInsert(row);
		}

        
    }
}
