using System;
using System.Data;


using TeamServer.Classes.Factory;

namespace TeamServer.Data
{
	public class BaseTrigger:UpdatedItemsTrigger, IItemTrigger, ITrigger
	{
		public BaseTrigger(int classID,string tableName):base(classID,tableName){}
		public BaseTrigger(DBConnection conn,int classID,string tableName):base(conn,classID,tableName){}

		
		#region ITrigger implementations

        public virtual void BeforeDelete(System.Data.DataSet ds)
		{
			// The table is picked by this trigger's table name. The per-table overload then
			// returns at once if there is no ItemID column.
			BeforeDelete(ds.Tables[table]);
		}
		public virtual void BeforeDelete(System.Data.DataTable table)
		{
            if (!table.Columns.Contains("ItemID"))
            {
                return;
            }
			foreach(System.Data.DataRow row in table.Rows)
			{
                // Reading a field of a row marked Deleted throws, so the row is restored to read
                // ItemID and then marked deleted again. Each row's hook runs before the row is
                // deleted.
                row.RejectChanges();
				BeforeDelete(Convert.ToInt32(row["ItemID"]));
				row.Delete();
			}
		}
		public virtual void BeforeDelete(int itemID)
		{
		}

		public virtual void OnDelete(System.Data.DataTable table)
		{
			//table may not contain ItemID
			if (! table.Columns.Contains("ItemID"))
				return;

			foreach(System.Data.DataRow row in table.Rows)
			{
				// As above: the deleted row is restored only long enough to read ItemID for the
				// per-item hook.
				row.RejectChanges();
				OnDelete(Convert.ToInt32(row["ItemID"]));
				row.Delete();
			}
		}
		public virtual void OnDelete(int ItemID){}

		public virtual void BeforeDeleteRevision(int itemID,int revision){}
		public virtual void OnDeleteRevision(int itemID,int revision){}

		
		public virtual System.Data.DataTable BeforeUpdate(System.Data.DataSet ds) 
		{ 
			System.Data.DataTable returnTable = ds.Tables[table];
			// Only the ID column is created here. The base per-row hook adds no rows, so any
			// report rows come from overrides.
			System.Data.DataTable updatedTable = new System.Data.DataTable(this.table);
			updatedTable.Columns.Add("ID",typeof(int));

			checkColumn(returnTable,"ItemSize","System.Int32");
			checkColumn(returnTable,"EditorID","System.Int32");
            checkColumn(returnTable, "DateCreated", "System.DateTime");

			foreach(System.Data.DataRow row in returnTable.Rows)
			{
				BeforeUpdate(row, updatedTable);

                // DateCreated is re-stamped on update only for classes that allow revisions.
                // Otherwise the row's date is written as it comes (the server keeps its stored one where
                // a client sends none).
                if (ClassFactory.GetClassInfo(classID).AllowRevisions)
                {
                    row["DateCreated"] = System.DateTime.Now;
                }
			}
			// EditorID and ItemSize are locked after stamping so later handlers on this table
			// cannot overwrite them. checkColumn clears this lock, so it must run before any write
			// to these columns.
			returnTable.Columns["EditorID"].ReadOnly=true;
			returnTable.Columns["ItemSize"].ReadOnly=true;

            return updatedTable;
		}
		public virtual void AfterUpdate(System.Data.DataTable dt){}
		/// <summary>
		/// Adds the column if it is missing, using a type given by its full name, such as
		/// "System.Int32". It always leaves the column writable.
		/// </summary>
		protected void checkColumn(System.Data.DataTable table, string column, string type )
		{
			if (!table.Columns.Contains(column))
			{
				table.Columns.Add(column,Type.GetType(type));
			}
			table.Columns[column].ReadOnly=false;
		}
		public virtual void BeforeUpdate(int ItemID)
		{
		}
		public virtual void BeforeUpdate(System.Data.DataRow row, System.Data.DataTable updatedTable)
		{
			//this will take case of if the user was wrong in setting item size, account will not be affected and item will be false
			row["ItemSize"] = Connection.CalculateSize(row);
			
			//Insert correct EditorID
			row["EditorID"] = Connection.CurrentUserID;

		    //Insert header about updated items (for info like friends, images for users)
			UpdatedItemsForUpdate(row);	
		}
        public virtual void AfterUpdate(System.Data.DataRow row) { }

        public virtual void OnInsert(DataSet ds)
        {
            OnInsert(ds.Tables[table]);
        }
        public virtual void OnInsert(System.Data.DataTable table)
        {
            foreach (System.Data.DataRow row in table.Rows)
            {
                OnInsert(row);
            }
        }
        public virtual void OnInsert(System.Data.DataRow row)
        {
        }

		public virtual System.Data.DataTable BeforeInsert(System.Data.DataSet ds) 
		{ 
			return BeforeInsert(ds.Tables[table]);
			
		}
		public virtual System.Data.DataTable 
            BeforeInsert(System.Data.DataTable table)
		{
            // The report table holds one row per inserted item, with the stamped values keyed by
            // the item's ItemID.
            System.Data.DataTable updatedTable = new System.Data.DataTable(table.TableName);
			updatedTable.Columns.Add("ID",typeof(int));
			updatedTable.Columns.Add("DateCreated",typeof(DateTime));
			updatedTable.Columns.Add("ItemSize",typeof(int));
			updatedTable.Columns.Add("EditorID",typeof(int));

			checkColumn(table,"DateCreated","System.DateTime");
			checkColumn(table,"ItemSize","System.Int32");
			checkColumn(table,"EditorID","System.Int32");

			// This is checked once for the whole table, since every row shares the same columns.
			bool hasRevision = table.Columns.Contains("Revision");

			foreach(System.Data.DataRow row in table.Rows)
			{				
				BeforeInsert(row, updatedTable);

				//allowing syncronous insert in offline mode, we need to control the revisions for syncs, so 
				//Revision control stage should be skipped for inserting with "From Server" dataset
				if(!DBConnection.IsFromServer(row["ItemID"]))
				{
					//if there is revision control get the number
				
					if(hasRevision)					
					{					
						// Every new local item starts at revision 1, whatever value the caller
						// supplied.
						row["Revision"] = 1;				
					}						
				}
			}

            return updatedTable;      
		}
		public virtual System.Data.DataRow BeforeInsert(System.Data.DataRow row, System.Data.DataTable updatedTable)
		{													
			//a new rows for update update for changestamp
			row["DateCreated"] = System.DateTime.Now;
			// Size is computed after DateCreated is set, so the size covers the stamped date as
			// well.
			row["ItemSize"] = Connection.CalculateSize(row);
			row["EditorID"] = Connection.CurrentUserID;

			System.Data.DataRow ubrow = null;
            // With no report table, nothing is recorded and null is returned.
            if (updatedTable != null)
            {
                ubrow = updatedTable.NewRow();
                ubrow["ID"] = row["ItemID"];
                ubrow["DateCreated"] = row["DateCreated"];
                ubrow["ItemSize"] = row["ItemSize"];
                ubrow["EditorID"] = row["EditorID"];
                updatedTable.Rows.Add(ubrow);
            }
			return ubrow;
		}		
		#endregion

		#region ReplaceParentID

		/// <summary>
		/// Changes the parentID of the row to correct
		/// User's folder when Cleint not part of the admin group
		/// If client is admin don't do anything
		/// </summary>
		/// <param name="row">data row to update</param>
		public int ReplaceParentID(DataRow row)
		{
			//get the current account ID
			int accountID = Connection.CurrentAccount;

			//set the user's connections to that object
			AccountTriggers.Connection = Connection;
			
			//get the users folder from the account
			int newParentID = AccountTriggers.GetUsersFolderID(accountID);

			// The folder is looked up even for admins, because the group check happens only in the
			// overload.
			return ReplaceParentID(row,newParentID);
		}
		public int ReplaceParentID(DataRow row, int newParentID)
		{
			//get the current user's ID
			int userID = Connection.CurrentUserID;

			// set the user's connection to the user object
			UserGroupTriggers.Connection = Connection;
			
			//if the client is part of admin group ignore this row
			if (UserGroupTriggers.UserBelongsToGroup(userID,101))				
			{
				// For admin group members the row is left untouched, and 0 tells the caller that
				// no folder was applied.
				return 0;
			}

			if(row!=null)
			{
				//if not admin change the parentID in the row
				row["ParentID"] = newParentID;
			}

			return newParentID;
		}

		/// <summary>
		/// Changes the parentID of all rows in dataset to correct
		/// User's folder when Cleint not part of the admin group
		/// If client is admin don't do anything
		/// </summary>
		/// <param name="ds">dataset </param>
		public int ReplaceParentID(DataSet ds)
		{
			//get the current account ID
			int accountID = Connection.CurrentAccount;

			//set the user's connections to that object
			AccountTriggers.Connection = Connection;
			
			//get the users folder from the account
			int newParentID = AccountTriggers.GetUsersFolderID(accountID);

			return ReplaceParentID(ds,newParentID);
		}
		public int ReplaceParentID(DataSet ds, int newParentID)
		{
			//get the current user's ID
			int userID = Connection.CurrentUserID;

			// set the user's connection to the user object
			UserGroupTriggers.Connection = Connection;
			
			//if the client is part of admin group ignore this row
			if (UserGroupTriggers.UserBelongsToGroup(userID,101))				
			{
				// Admins get 0 and the dataset is left unchanged.
				return 0;
			}

			// With no dataset the folder ID is still returned, so callers can apply it later.
			if(ds==null)
				return newParentID;

			//if not admin change the parentID in the row
			DataTable rows = ds.Tables["tsItems"];
			if(rows==null)
				return newParentID;

			foreach(DataRow row in rows.Rows)
			{
				row["ParentID"] = newParentID;
			}

			return newParentID;
		}

		#endregion
	}
}
