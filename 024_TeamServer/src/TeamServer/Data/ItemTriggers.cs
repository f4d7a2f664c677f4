using System;
using System.Data;
using TeamServer.Interfaces;
using TeamServer.Configuration;

namespace TeamServer.Data
{
	public class ItemTriggers:  UpdatedItemsTrigger, IItemTrigger, ITrigger 
	{

		DBCommand cmdDeleteCustomProperties;
		DBCommand cmdDeleteCustomPropertiesArchive;
		DBCommand cmdDeleteReferences;
		DBCommand cmdDeleteUpdatedFields;
		DBCommand cmdSelectBogyID;
		DBCommand cmdDeleteAttachments;
		DBCommand cmdGetParent;
		DBCommand cmdUpdatedItemsForDelete;
		DBCommand cmdItemExists;

		// CONSTRUCTOR 
		public ItemTriggers() : base(1, "tsItems")
		{

		}

		public ItemTriggers(DBConnection conn): base(conn, 1, "tsItems")
		{

		}

		protected virtual void CheckPermissions(int itemID, TSPermissions permissions, TSPermissions parentPermissions, bool updateAnyway )
		{
			if (parentPermissions !=  TSPermissions.None)
			{
				if (! this.PermissionAdapter.CheckPermissions(itemID, permissions, parentPermissions) && ! updateAnyway)
				{ 
					throw new PermissionException("You have no permission to " + permissions.ToString().ToLower() + " the item " + itemID);
				}
			}
			else if (! this.PermissionAdapter.CheckPermissions(itemID, permissions) && ! updateAnyway)
			{
				throw new PermissionException("You have no permission to " + permissions.ToString().ToLower() + " the item " + itemID);
			}

		}

		

        /// <summary>
		/// Manage System Deleted Event to Execute Business Rules
		/// </summary>
	
		public void BeforeDelete(DataSet ds)
		{
			BeforeDelete(ds.Tables["tsItems"]);
		}

		public void BeforeDelete(DataTable table)
		{
			foreach	(DataRow row in table.Rows)
			{
				BeforeDelete(row);
			}
		}

		public void BeforeDelete(DataRow row)
		{
			if (row.RowState != DataRowState.Deleted)
				return;
			
			row.RejectChanges();	
    				
			int itemID = Convert.ToInt32(row["ItemID"]);
			int ownerID = Convert.ToInt32(row["OwnerID"]);

			BeforeDelete(itemID);
			UpdatedItemsForDelete(row);
			
			row.Delete();
		}

		public void BeforeDelete(int itemID)
		{
            bool updateAnyway = this.UserGroupTriggers.UserBelongsToGroup(Connection.CurrentUserID, 101);
			CheckPermissions(itemID, TSPermissions.Delete, TSPermissions.DeleteOwn, updateAnyway);

			UpdatedItemsForDelete(itemID);
			DeleteItemFromACL(itemID);
			DeleteItemFromTree(itemID);
			DeleteUpdatedFields(itemID);
			DeleteCustomProperties(itemID);
			DeleteReferences(itemID);
			DeleteAttachments(itemID);
		}

		public void OnDelete(DataTable table)
		{

		}

		public void OnDelete(int itemID)
		{
		}

		public virtual void BeforeDeleteRevision(int itemID, int revision)
		{}
		public virtual void OnDeleteRevision(int itemID, int revision)
		{}




		DBCommand Command_DeleteCustomProperties
		{
			get
			{
				string commandText; 
				if ( Connection.DbClient == DbClient.SqlServer)
				{
					commandText = "DELETE FROM {0} WHERE ItemID = @ItemID";
				}
				else
				{
					commandText = "DELETE FROM {0} WHERE ItemID = ?";
				}	
				commandText = String.Format(commandText, "tsCustomProperties");
				this.cmdDeleteCustomProperties = Connection.CreateDBCommand(commandText);
				this.cmdDeleteCustomProperties.AddParameter("@ItemID", DbType.Int32);
				return cmdDeleteCustomProperties;
			}
		}

		DBCommand Command_DeleteCustomPropertiesArchive
		{
			get
			{
				string commandText; 
				if ( Connection.DbClient == DbClient.SqlServer)
				{
					commandText = "DELETE FROM {0} WHERE ItemID = @ItemID";
				}
				else
				{
					commandText = "DELETE FROM {0} WHERE ItemID = ?";
				}	
				commandText = String.Format(commandText, "tsCustomPropertiesArchive");
				this.cmdDeleteCustomPropertiesArchive = Connection.CreateDBCommand(commandText);
				this.cmdDeleteCustomPropertiesArchive.AddParameter("@ItemID", DbType.Int32);
				return cmdDeleteCustomPropertiesArchive;
			}
		}
		/// <summary>
		/// Delete custom properties instances from database
		/// </summary>
		public void DeleteCustomProperties (int itemID)
		{
			DBCommand dbCommand = Command_DeleteCustomProperties;

			dbCommand.Parameter(0).Value = itemID;

			dbCommand.ExecuteNonQuery();
		}
		DBCommand Command_DeleteReferences
		{
			get
			{
				string commandText; 
				if ( Connection.DbClient == DbClient.SqlServer)
				{
					commandText = "DELETE FROM {0} WHERE ItemID = @ItemID";
				}
				else
				{
					commandText = "DELETE FROM {0} WHERE ItemID = ?";
				}	
				commandText = String.Format(commandText, "tsReferences");
				this.cmdDeleteReferences = Connection.CreateDBCommand(commandText);
				this.cmdDeleteReferences.AddParameter("@ItemID", DbType.Int32);
				return cmdDeleteReferences;
			}
		}

		/// <summary>
		/// Delete references of the item from database
		/// </summary>
		public void DeleteReferences (int itemID)
		{
			DBCommand dbCommand = Command_DeleteReferences;

			dbCommand.Parameter(0).Value = itemID;

			dbCommand.ExecuteNonQuery();
		}
		DBCommand Command_DeleteUpdatedFields
		{
			get
			{
				string commandText; 
				if ( Connection.DbClient == DbClient.SqlServer)
				{
					commandText = "DELETE FROM {0} WHERE ItemID = @ItemID";
				}
				else
				{
					commandText = "DELETE FROM {0} WHERE ItemID = ?";
				}	
				commandText = String.Format(commandText, "tsUpdatedFields");
				this.cmdDeleteUpdatedFields = Connection.CreateDBCommand(commandText);
				this.cmdDeleteUpdatedFields.AddParameter("@ItemID", DbType.Int32);
				return cmdDeleteUpdatedFields;
			}
		}

		public void DeleteUpdatedFields(int itemID)
		{
			DBCommand dbCommand = Command_DeleteUpdatedFields;

			dbCommand.Parameter(0).Value = itemID;

			dbCommand.ExecuteNonQuery();
		}
		DBCommand Command_SelectBogyID
		{
			get
			{
				string commandText; 
				if ( Connection.DbClient == DbClient.SqlServer)
				{
					commandText = "SELECT BodyID FROM {0} WHERE ItemID = @ItemID";
				}
				else
				{
					commandText = "SELECT BodyID FROM {0} WHERE ItemID = ?";
				}	
				commandText = String.Format(commandText, "tsAttachments");
				this.cmdSelectBogyID = Connection.CreateDBCommand(commandText);
				this.cmdSelectBogyID.AddParameter("@ItemID", DbType.Int32);
				return cmdSelectBogyID;
			}
		}

		DBCommand Command_DeleteAttachments
		{
			get
			{
				string commandText; 
				if ( Connection.DbClient == DbClient.SqlServer)
				{
					commandText = "DELETE FROM {0} WHERE ItemID = @ItemID";
				}
				else
				{
					commandText = "DELETE FROM {0} WHERE ItemID = ?";
				}	
				commandText = String.Format(commandText, "tsAttachments");
				this.cmdDeleteAttachments = Connection.CreateDBCommand(commandText);
				this.cmdDeleteAttachments.AddParameter("ItemID", DbType.Int32);
				return cmdDeleteAttachments;
			}
		}

		public void DeleteAttachments(int itemID)
		{
			// -------------- Before Delete
			DBCommand dbCommand = Command_SelectBogyID;

			dbCommand.Parameter(0).Value = itemID;

			DataTable dt = new DataTable("BodyIDs");
			DataAdapterHelper.FillDataTable(dt, dbCommand, Connection);
			dbCommand.Dispose();
			dbCommand = null;

			// -------------- On Delete
			dbCommand = Command_DeleteAttachments;

			dbCommand.Parameter(0).Value = itemID;

			dbCommand.ExecuteNonQuery();
		
			FileTriggers ft = new FileTriggers(Connection, "tsAttachments");
			
			foreach	(DataRow row in dt.Rows)
			{
				if (! row.IsNull(0))
				{
					ft.DeleteBody(Convert.ToInt32(row[0]));
				}
			}
			dt.Clear();
			dt.Dispose();
			dt = null;
		}

 
		/// <summary>
		/// Manage System Updated Before Events to Execute Business Rules
		/// </summary>
		public virtual DataTable BeforeUpdate(DataSet ds)
		{
			DataTable dt = new DataTable();
			dt.Columns.Add("ID", typeof(Int32));
			DataTable dtItems = ds.Tables["tsItems"];
			dtItems.Columns["DateModified"].ReadOnly = false;
			foreach (DataRow row in dtItems.Rows)
			{
				BeforeUpdate(row, dt);
			}
			if (dt.Rows.Count == 0)
			{
				dt.Dispose();
				dt = null;
			}
			return dt;
		}

		public virtual void AfterUpdate(DataTable dt)
		{
		}
		
		public void BeforeUpdate( DataRow row, DataTable updatedTable)
		{
			if (! DoNotCheckPermissions && ! row.Table.Columns.Contains(ItemTriggers.SUBMIT) )
			{
				CheckPermissions((int)row["ItemID"], TSPermissions.Modify, TSPermissions.ModifyOwn,false);
			}

			row["DateModified"]	= DateTime.Now;
			row["LockedBy"]			= Connection.CurrentUserID;

			UpdatedItemsForUpdate(row);
		}

		public virtual void BeforeUpdate(int itemID)
		{
		}

		public virtual DataTable BeforeInsert(DataSet ds)
		{
            return BeforeInsert(ds.Tables["tsItems"]);
		}
		//! A modified table containing modified items and added will always be returned
		public virtual DataTable BeforeInsert(DataTable table)
		{
			DataTable dt = new DataTable(table.TableName);
			dt.Columns.Add("ID", typeof(Int32));
			dt.Columns.Add("ItemID", typeof(Int32));
			dt.Columns.Add("Revision", typeof(Int32));
			dt.Columns.Add("DateModified", typeof(DateTime));
            
			DataTable changes = table.GetChanges(DataRowState.Added);
			if (changes == null)
				return dt;
			int[] newIDs = null;
			
			// On the triggers' own connection: a second connection to the database file waits for
			// the write lock of the transaction this insert runs in.
			newIDs = Connection.GetNewID("tsItems", table, "ItemID", changes.Rows.Count);

			int j = 0;
			int parentID =0;
			bool updateTree;
			DataRow newrow;
			foreach	(DataRow row in table.Rows)
			{
				//Add only added rows
				if (row.RowState == DataRowState.Added )
				{
					newrow = dt.NewRow();
					dt.Rows.Add(newrow);
					newrow["ID"] = row["ItemID"];
                    
                    //If package check new id else check new id for each row. Packages may contain items with IDs generated from server
                    if (DBConnection.IsFromServer(row["ItemID"]))
                    {
                        newrow["ItemID"] = row["ItemID"];
                    }
                    else
                    {
                        newrow["ItemID"] = newIDs[j++];
                    }

					updateTree = false;
					if (parentID != Convert.ToInt32(row["ParentID"]))
					{
						updateTree = true;
						parentID = Convert.ToInt32 (row["ParentID"]);
					}
					if (this.DoNotCheckPermissions)
					{
						updateTree = false;
					}
					BeforeInsert(row, dt, updateTree);
				}
			}

			return dt;
		}


		public virtual DataRow BeforeInsert( DataRow row, DataTable updatedDataTable)
		{
			return BeforeInsert(row, updatedDataTable, true);
		}
		public virtual DataRow BeforeInsert( DataRow row, DataTable updatedDataTable, bool checkPermissions)
		{
			if ( ! row.Table.Columns.Contains(ItemTriggers.SUBMIT) )
			{
				if (checkPermissions)
				{
					CheckPermissions( Convert.ToInt32( row["ParentID"]), TSPermissions.Create, TSPermissions.None,false);
				}
			}
			//Check if item is updated from itemmanager procedure due to locking resolution
			DataRow newChanges;

			DataRow[] drs = updatedDataTable.Select("ID = " + Convert.ToInt32( row["ItemID"]));
			if ( drs != null && drs.Length > 0 ) //The new item is loacked
			{
				newChanges = drs[0];
				row["ItemID"] =newChanges["ItemID"];
			}
			else
			{
				// Add to updated items table
				newChanges = updatedDataTable.NewRow();
				updatedDataTable.Rows.Add(newChanges);
				newChanges["ID"] = row["ItemID"];
				if (! DBConnection.IsFromServer(row["ItemID"]))
				{
					int id;
					id = Connection.GetNewItemID();
					if (id == 0) 
					{
						throw new ArgumentOutOfRangeException("GetNewItemID","Locking: Timeout");
					}
					row["ItemID"] = id;
					newChanges["ItemID"] = id;
				}
			}

			if (!DBConnection.IsFromServer(row["ItemID"]))
			{
				row["DateModified"] = DateTime.Now;
				row["Revision"] = 1;
				row["OwnerID"] = Connection.CurrentUserID;

				if (row.IsNull("Published"))
				{
					row["Published"] = false;
				}

				//Product does not allow empty names
				if (Convert.ToString(row["Name"]).Trim().Length == 0)
				{
					throw new Exception("The name of item cannot be empty. Name the item before saving it in server.");
				}

				//If class ClassInfo.GenerateUniqueName is true then modify name to include itemid
				TeamServer.Classes.Factory.ClassInfo cl;
				
				cl = TeamServer.Classes.Factory.ClassFactory.GetClassInfo(Convert.ToInt32(row["ClassID"]));
				if (cl.GenerateUniqueName )
				{
					string sql;
					DBCommand cmd;
					if ( Connection.DbClient == DbClient.SqlServer)
					{
						sql = @"SELECT ItemID FROM tsItems WHERE ParentID = @ParentID AND Name = @Name AND ClassID = @ClassID";
					}
					else
					{
						sql = @"SELECT ItemID FROM tsItems WHERE ParentID = ? AND Name = ? AND ClassID = ?";
					}
					cmd = Connection.CreateDBCommand(sql);
					cmd.AddParameter("@ParentID", row["ParentID"]);
					cmd.AddParameter("@Name", row["Name"]);
					cmd.AddParameter("@ClassID", row["ClassID"]);
					if ( Convert.ToInt32(cmd.ExecuteScalar()) != 0)
					{
						row["Name"] = Convert.ToString(row["Name"]) + row["ItemID"];
						if (! newChanges.Table.Columns.Contains("Name"))
						{
							newChanges.Table.Columns.Add("Name", row["Name"].GetType());
						}
						newChanges["Name"] = row["Name"];
					}
				}
			}
			else
			{
				if (row["DateModified"] == DBNull.Value)
				{
					row["DateModified"] = DateTime.Now;
				}
				if (row["OwnerID"] == DBNull.Value || Convert.ToInt32(row["OwnerID"])== 0)
				{
					row["OwnerID"] = Connection.CurrentUserID;
				}
              
			}
            
			newChanges["Revision"]		= row["Revision"];
			newChanges["DateModified"]	= row["DateModified"];
            
			return newChanges;			
		}

		public void OnInsert(DataSet ds)
		{
			OnInsert(ds.Tables["tsItems"]);
		}

		public void OnInsert(DataTable table)
		{
			foreach	(DataRow row in table.Rows)
			{
				OnInsert(row);
			}
		}

		public void OnInsert(DataRow row)
		{
            AddItemToTree(row);
            AddItemToACL(row);
            UpdatedItemsForInsert(row);
		}

		protected virtual void AddItemToACL(DataRow row)
		{
			//Add only conteiners to ACL. Other elements will inherit ACL from parent
			if ( TeamServer.Classes.Factory.ClassFactory.GetClassInfo ((int)row["ClassID"]).IsContainer == false)
			{
				return;
			}

			int itemID = (int)row["ItemID"];
			int parentID = (int)row["ParentID"];

            // if mask save is requested allow it
            if (row.Table.Columns.Contains("AccessMask") && row["AccessMask"] != DBNull.Value)
            {
                this.PermissionAdapter.AddPermissions(Connection.CurrentUserID, itemID, (TSPermissions)Convert.ToInt32(row["AccessMask"]));
            }
			else
            {
                //assign Full control at least to owner 
                int ownerUserID = (int)row["OwnerID"];
                this.PermissionAdapter.AddPermissions(ownerUserID, itemID, TSPermissions.FullControl);
            }
		}

		//! Add an item below the specified parentID in tree
		private  void AddItemToTree(DataRow row)
		{
			int itemID = (int)row["ItemID"];
			int parentID = (int)row["ParentID"];
            this.TreeAdapter.AddItem(itemID, parentID);
		}

		private  void DeleteItemFromACL(int itemID)
		{
            this.PermissionAdapter.DeletePermissions(itemID); 
		}

		private  void DeleteItemFromACL(DataRow row)
		{
			int itemID = (int)row["ItemID"];
			DeleteItemFromACL(itemID);
		}

		protected virtual void UpdatedItemsForInsert(System.Data.DataRow row)
		{
		    //Don't care if package is modified. It will be synchronized
            if (DBConnection.IsFromServer(row["ItemID"]))
            {
                return;
            }
            
			int itemID = (int)row["ItemID"];
			int parentID = (int)row["ParentID"];
			AddUpdated(itemID, parentID, (int)ItemStatus.New);
		}

		DBCommand Command_GetParent
		{
			get
			{
				string commandText; 
				if ( Connection.DbClient == DbClient.SqlServer)
				{
					commandText = "SELECT ParentID FROM {0} WHERE ItemID = @ItemID";
				}
				else
				{
					commandText = "SELECT ParentID FROM {0} WHERE ItemID = ?";
				}	
				commandText = String.Format(commandText, "tsItems");
				this.cmdGetParent = Connection.CreateDBCommand(commandText);
				this.cmdGetParent.AddParameter("ItemID", DbType.Int32);
				return cmdGetParent;
			}
		}

		int GetParent(int itemID)
		{
			DBCommand dbCommand = Command_GetParent;
			dbCommand.Parameter(0).Value = itemID;
			return Convert.ToInt32(dbCommand.ExecuteScalar());
		}

		DBCommand Command_UpdatedItemsForDelete
		{
			get
			{
				string commandText; 
				if ( Connection.DbClient == DbClient.SqlServer)
				{
					commandText = "DELETE FROM {0} WHERE ItemID = @ItemID";
				}
				else
				{
					commandText = "DELETE FROM {0} WHERE ItemID = ?";
				}	
				commandText = String.Format(commandText, "tsUpdatedFields");
				this.cmdUpdatedItemsForDelete = Connection.CreateDBCommand(commandText);
				this.cmdUpdatedItemsForDelete.AddParameter("@ItemID", DbType.Int32);
				return cmdUpdatedItemsForDelete;
			}
		}

		public virtual void UpdatedItemsForDelete(int itemID)
		{
			int userID =Connection.CurrentUserID;
            
			int parentID = GetParent(itemID);
            
			int status = (int)ItemStatus.Deleted;

			DBCommand dbCommand = Command_UpdatedItemsForDelete;

			dbCommand.Parameter(0).Value = itemID;

			dbCommand.ExecuteNonQuery();


			SetUpdated(itemID, parentID, status);
		}

		protected virtual void UpdatedItemsForDelete(System.Data.DataRow row)
		{
			int userID = (int)row["OwnerID"];
			int itemID = (int)row["ItemID"];
			int parentID = (int)row["ParentID"];
			int status = (int)ItemStatus.Deleted;
            
			string sql;
			DBCommand cmd;
            		
			if ( Connection.DbClient == DbClient.SqlServer)
			{
				sql = @"IF EXISTS (SELECT * FROM tsUpdatedItems WHERE ItemID = @ItemID1) UPDATE tsUpdatedItems SET Status = @Status1, DateModified = @DateModified1 WHERE ItemID = @ItemID2 " +
                    @"ELSE INSERT INTO tsUpdatedItems (UserID, ItemID, ParentID, Status,DateModified) VALUES (@UserID3, @ItemID3, @ParentID3, @Status3, @DateModified2)";
			}
			else
			{
				sql = @"IF EXISTS (SELECT * FROM tsUpdatedItems WHERE ItemID = ? ) UPDATE tsUpdatedItems SET Status = ?, DateModified = ? WHERE ItemID = ?  " +
					@"ELSE INSERT INTO tsUpdatedItems (UserID, ItemID, ParentID, Status,DateModified) VALUES (?, ?, ?, ?,?)";
			}
			cmd = Connection.CreateDBCommand(sql);
										
			cmd.AddParameter("@ItemID1", itemID);
			cmd.AddParameter("@Status1", status);
			cmd.AddParameter("@DateModified1", DateTime.Now);
			cmd.AddParameter("@ItemID2", itemID);
			cmd.AddParameter("@UserID3"	, userID);
			cmd.AddParameter("@ItemID3", itemID);
			cmd.AddParameter("@ParentID3", parentID);
			cmd.AddParameter("@Status3", status);
			cmd.AddParameter("@DateModified2", DateTime.Now);
			cmd.ExecuteNonQuery();
			cmd.Dispose();
			cmd = null;
		}

		private  void DeleteItemFromTree(int itemID)
		{
			this.TreeAdapter.DeleteItem(itemID); 
		}

		private  void DeleteItemFromTree(DataRow row)
		{
			int itemID = (int)row["ItemID"];
			DeleteItemFromTree(itemID);
		}

		private void ChangeACLForItemOwner(DataRow row)
		{
			int ownerID = (int)row["OwnerID"];
			int itemID = (int)row["ItemID"];

			this.PermissionAdapter.ChangeOwnership(ownerID, itemID);
			
		}

		private void MoveItemInTree(DataRow row)
		{
		}

		public void InsertManually(string tableName, System.Collections.Hashtable values)
		{
			DBCommand dbCommand = Connection.CreateDBCommand("");

			System.Collections.IDictionaryEnumerator iDE = values.GetEnumerator();
			string name, sql, sql1="", sql2="";

			int i = 0;
			while ( iDE.MoveNext())
			{
				name = iDE.Key.ToString();
				if (i > 0)
				{
					sql1 += ", ";	
					sql2 += ", ";	
				}
				
				sql1 += name;
				if ( Connection.DbClient == DbClient.SqlServer)
				{
					sql2 +=  "@" + name;
				}
				else
				{
					sql2 += "?";	
				}

				dbCommand.AddParameter("@" + name, iDE.Value);

				i++;
			}

			// Example insert into tsItems (Name, StreetID ) values ( @Name, @StreetID)
			dbCommand.CommandText = "INSERT INTO " + tableName + " ( " + sql1 + " ) VALUES ( " + sql2 + " ) ";

			dbCommand.ExecuteNonQuery();
		}

		DBCommand Command_ItemExists
		{
			get
			{
				string commandText; 
				if ( Connection.DbClient == DbClient.SqlServer)
				{
					commandText = "SELECT ItemID FROM {0} WHERE ParentID = @ParentID AND Name = @Name AND ClassID = @ClassID";
				}
				else
				{
					commandText = "SELECT ItemID FROM {0} WHERE ParentID = ? AND Name = ? AND ClassID = ?";
				}	
			this.cmdItemExists = Connection.CreateDBCommand(String.Format(commandText, "tsItems"));
			this.cmdItemExists.AddParameter("@ParentID", DbType.Int32);
			this.cmdItemExists.AddParameter("@Name", DbType.String);
			this.cmdItemExists.AddParameter("@ClassID", DbType.Int32);
				return cmdItemExists;
			}
		}
		public int Exists(int parentID, string name, int classID)
		{
			DBCommand dbCommand = Command_ItemExists;

			dbCommand.Parameter(0).Value = parentID;
			dbCommand.Parameter(1).Value = name;
			dbCommand.Parameter(2).Value = classID;

			int num = Convert.ToInt32(dbCommand.ExecuteScalar());
			cmdItemExists.Dispose();
			cmdItemExists = null;
			return num;
		}
	}


	
}
