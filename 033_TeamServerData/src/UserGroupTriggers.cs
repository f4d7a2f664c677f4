using System;
using System.Collections;
using System.Data;

using TeamServer.Utils;
using TeamServer.Configuration;
using TeamServer.Interfaces;

namespace TeamServer.Data {
	public class UserGroupTriggers : ContainerTriggers {
		private static DBCommand cmdCheckUserInGroup = null;
		readonly static string sqlAdminCount = 
            String.Format(@"  SELECT COUNT(*) AS AdminsCount
                FROM {0} UIG, {1} U
                WHERE GroupID = ? 
                    AND (U.AccountExpirationDate > getDate() OR U.AccountExpirationDate is NULL )
                    AND U.AccountDisabled = 0 AND U.ItemID = UIG.UserID"
                , UserGroupInUserAdapter.TableInfo.TableName, UserAdapter.TableInfo.TableName);

        // select the groups of a certain GroupType in the accounts below an ancestor
		readonly static string selectGroupsByTypeRecursive= 
            String.Format(@"  SELECT UI.ItemID FROM {0} AS UG, {1} AS UI, {1} AS AI, {2} AS T
                WHERE 
                T.AncestorID = ? AND T.ItemID = AI.ItemID AND AI.ClassID = ? AND
                UI.ParentID = AI.ItemID AND UG.ItemID = UI.ItemID AND UG.GroupType = ?"
                ,UserGroupAdapter.TableInfo.TableName
                ,ItemAdapter.TableInfo.TableName
                ,TreeAdapter.TableInfo.TableName);

        //select all the the groups in the system that have a certain GroupType and belong to the same account
		private const string selectGroupByType = 
		    "SELECT I.ItemID FROM tsUserGroups AS UG, tsItems AS I "+ 
		    " WHERE I.ParentID = ? AND UG.GroupType = ? AND I.ItemID = UG.ItemID";

        // Chose all groups of a parent
		private const string selectAllGroups = 
		    " SELECT I.ItemID FROM tsUserGroups AS UG, tsItems AS I " +
		    " WHERE I.ParentID = ? AND I.ItemID = UG.ItemID";

        // Choose all users from a group
		private const string selectAllUsers = 
		    "  SELECT UserID FROM tsUserInGroups WHERE GroupID = ? ";

		private static DBCommand cmdGetUserGroupByType = null;

		public UserGroupTriggers(DBConnection conn, string table) : base(conn, (int)TeamServerData.Classes.Items.ClassID.UserGroup, table){

            
		}

        
		/// <summary>
		/// Handle Delete Trigger
		/// </summary>
		public override void BeforeDelete(int ItemID){
			// The group is administrators on all views  permissions may not be deleted
			if(ItemID == (int)TeamServer.Configuration.UserGroupType.ADMINISTRATORS){
				throw new Exception("Administrator group cannot be deleted.");
			}
			PermissionAdapter.ClearPermissions( ItemID, conn);

            // recalcualte the effective permissions of the users of that group.
            DataTable affectedUsers = PermissionAdapter.getUsersForGroup(ItemID, conn);
            foreach (DataRow row in affectedUsers.Rows)
            {
                PermissionAdapter.RecalculateEffectivePermissions((int)row["UserID"], ItemID, conn);
            }
		}

        public override DataRow BeforeInsert(DataRow row, DataTable updatedTable)
        {
            DataRow dataRow = base.BeforeInsert(row, updatedTable);

            // Validate the group type 
            UserGroupType type = (UserGroupType)Convert.ToInt32(row["GroupType"]);
            if (type < UserGroupType.ADMINISTRATORS || type > UserGroupType.OTHERS)
            {
                row["GroupType"] = UserGroupType.OTHERS;
                if (!dataRow.Table.Columns.Contains("GroupType"))
                {
                    dataRow.Table.Columns.Add("GroupType", row.Table.Columns["GroupType"].DataType);
                }
                dataRow["GroupType"] = row["GroupType"];
            }
            return dataRow;
        }

		public bool UserBelongsToGroup(int userID, int groupID){
			return UserBelongsToGroup(userID, groupID, conn);
		}
		public static bool UserBelongsToGroup(int userID, int groupID, DBConnection conn){
			// Return true for all Sessions.
			if(conn.GetItemClass(userID) != (int)TeamServerData.Classes.Items.ClassID.User){
				return true;
			}
            DBCommand cmdCheckUserInGroup = conn.CreateDBCommand("SELECT COUNT(*) FROM tsUserInGroups WHERE UserID = ? AND GroupID = ?");
			cmdCheckUserInGroup.AddParameter("UserID", userID);
			cmdCheckUserInGroup.AddParameter("GroupID", groupID);
			return (int)cmdCheckUserInGroup.ExecuteScalar() > 0;
		}

		 
		/// <summary>
		/// Returns an arraylist of the group IDs on the list to which the user belongs
		/// </summary>
		/// <param name="userID"></param>
		/// <param name="groupsList"></param>
		/// <param name="conn"></param>
		/// <returns>ArrayList of the group IDs</returns>
		public static ArrayList UserBelongsToGroups(int userID, ArrayList groupsList, DBConnection conn){
			cmdCheckUserInGroup = conn.CreateDBCommand(
				string.Format(@"  SELECT GroupID FROM {0}
                    WHERE UserID = ? AND GroupID IN ({1})", UserGroupInUserAdapter.TableInfo.TableName, Functions.GetInParamtersString(groupsList)));
			cmdCheckUserInGroup.AddParameter("UserID", userID);			
			ArrayList values = cmdCheckUserInGroup.ExecuteScalarReader(CommandBehavior.Default);
			return values;
		}


		public bool UserBelongsToGroup(int userID, int accountID, TeamServer.Configuration.UserGroupType type){
			return UserBelongsToGroup(userID, accountID, type, conn);
		}
		public static bool UserBelongsToGroup(int userID, int accountID, TeamServer.Configuration.UserGroupType type, DBConnection conn){
				DBCommand cmdGetUserGroupByType = conn.CreateDBCommand(string.Format(
                    @"  SELECT I.ItemID FROM {0} AS UG, {1} AS I
                        WHERE UG.ItemID = I.ItemID AND UG.Revision = I.Revision 
                            AND UG.GroupType = ? AND I.ParentID = ? "
                    , UserGroupAdapter.TableInfo.TableName, ItemAdapter.TableInfo.TableName)
                    );
                cmdGetUserGroupByType.AddParameter("UG.GroupType", (int)type);
				cmdGetUserGroupByType.AddParameter("I.ParentID", accountID);
				

				int groupID = Convert.ToInt32(cmdGetUserGroupByType.ExecuteScalar());
				return UserBelongsToGroup(userID, groupID, conn);
		}
	

		/// <summary>
		/// Returns an arraylist of userGroupIDs to which a user belongs
		/// </summary>
		/// <param name="userID"></param>
		/// <param name="conn"></param>
		/// <returns>ArrayList of Groups for the user</returns>
		public static ArrayList UserBelongsToGroups(int userID, DBConnection conn){
			return conn.CreateDBCommand(string.Format(
					@"  SELECT DISTINCT UIG.GroupID
                        FROM {0} AS UIG, {1} AS UI, {1} AS FI, {1} AS GI
                        WHERE UIG.UserID = UI.ItemID 
	                        AND UI.ParentID = FI.ItemID 
	                        AND FI.ParentID = {2} 
	                        AND UIG.GroupID = GI.ItemID
	                        AND GI.ParentID = {2}
	                        AND UIG.UserID = {3} "
					,UserGroupInUserAdapter.TableInfo.TableName
					,ItemAdapter.TableInfo.TableName
					,DBConnection.CurrentAccount, userID)					
					
					).ExecuteScalarReader(CommandBehavior.Default);
		}


		public bool UserIsLastAdmin(int userID){
			return UserIsLastAdmin(userID, conn);
		}
		public static bool UserIsLastAdmin(int userID, DBConnection conn){			
			int accountID = UserTriggers.GetAccountID(userID, conn);
            
			int userGroupID = (int)UserGroupType.ADMINISTRATORS;
			if(accountID != 1){
                 userGroupID = UserGroupTriggers.GetGroupByType(accountID, UserGroupType.ADMINISTRATORS, conn);				
			}
			
			
            /* 
             * The following conditions must be met :
             * 1. the user belongs to an administrator group 
             * 2. the user is not disabled
             * 3. This is the last user in that group
             */


            if (!UserBelongsToGroup(userID, userGroupID, conn)) {
				return false;
			}
            
			if(UserTriggers.UserDisabled(userID, conn)){
				// if a user is disabled we assume that it is not an administrator in effect.
				return false;
			}

            int countAdmins = UserGroupTriggers.UsersCountInGroup(userGroupID, conn);			
            
			if(countAdmins > 1){
				return false;
			}

            
			return true;
		}

    

        public static int UsersCountInGroup(int groupID, DBConnection conn)
        {
            DBCommand adminCount =  conn.CreateDBCommand( sqlAdminCount);
			adminCount.AddParameter("GroupID", groupID);
			return (int)adminCount.ExecuteScalar();
        }


		public static int GetGroupType(int groupID, DBConnection conn){
			DBCommand cmdGetGroupType = conn.CreateDBCommand(
                string.Format (@"  SELECT GroupType FROM {0} WHERE ItemID = ?"
               , UserGroupAdapter.TableInfo.TableName));
			cmdGetGroupType.AddParameter("ItemID", groupID);			
			return Convert.ToInt32(cmdGetGroupType.ExecuteScalar());
		}
		


        #region  User In Group Triggers
        ////////////////////////////////////////////////////////////////////////////
        // User In Group triggers
        ////////////////////////////////////////////////////////////////////////////

        /// <summary>
        /// prevent a user from being inserted twice to a group.	
        /// </summary>
        /// <param name="groupID"></param>
        /// <param name="userID"></param>
        /// <returns></returns>
        public bool BeforeInsertUserToGroup(int groupID, int userID)
        {
            return !UserBelongsToGroup(userID, groupID);
        }



        /// <summary>
        /// Delete all rows for user already in group 
        /// </summary>
        /// <param name="table"></param>
        public void BeforeInsertUserToGroup(DataTable table)
        {            
            foreach (DataRow row in table.Rows)
            {
                if (row.RowState != DataRowState.Deleted &&
                    row.RowState == DataRowState.Added &&    
                    !BeforeInsertUserToGroup((int)row["GroupID"], (int)row["UserID"]))
                    row.AcceptChanges();
            }           
        }

        // After inserting a user to a group we merge the group's assigned permissions to the effective permission for this user
        public void AfterInsertUserToGroup(DataTable table)
        {
            foreach (DataRow row in table.Rows)
            {
                AfterInsertUserToGroup((int)row["userID"], (int)row["GroupID"]);
            }

        }

        public void AfterInsertUserToGroup(int userID, int groupID)
        {
            PermissionAdapter.MergeUserPermissions(userID, groupID, conn);
        }

        public void BeforeRemoveUserFromGroup(int userID, int groupID)
        {
            // The requirement is the we cannot remove the last user with admin privileges on this account
            if (UserBelongsToGroup(userID, groupID, conn) && !UserTriggers.UserDisabled(userID, conn) && UsersCountInGroup(groupID, conn) == 1)
            {
                int accountID = UserTriggers.GetAccountID(userID, conn);
                int adminGroup = UserGroupTriggers.GetGroupByType(accountID, UserGroupType.ADMINISTRATORS, conn);
                if (adminGroup == groupID)
                {
                    throw new LastAdminException("Cannot remove the last user from the administrators user group.");                    
                }
            }

        }

        public void AfterRemoveUserFromGroup(int userID, int groupID)
        {
            PermissionAdapter.RecalculateEffectivePermissions(userID, groupID, conn);
        }
        #endregion

        public override void OnDelete(int ItemID){
			DBCommand deleteAllUsers = conn.CreateDBCommand("DELETE FROM tsUserInGroups WHERE GroupID = ?");
			deleteAllUsers.AddParameter("GroupID", ItemID);
			deleteAllUsers.ExecuteNonQuery();
		}



		/// <summary>
		/// Returns a group ID for an account of a specified type
		/// </summary>
		/// <param name="accountID"></param>
		/// <param name="groupType"></param>
		/// <returns></returns>
		public static int GetGroupByType(int accountID, UserGroupType groupType, DBConnection conn){
			int groupID = -1;
			DBCommand cmdSelectGroupByType = conn.CreateDBCommand(selectGroupByType);			
			cmdSelectGroupByType.AddParameter("I.ParentID", accountID);
			cmdSelectGroupByType.AddParameter("UG.GroupType", (int)groupType);
			object oResult = cmdSelectGroupByType.ExecuteScalar();
            if (oResult == null)
            {
                return 0;
            }
			
			groupID = Convert.ToInt32(oResult);

			return groupID;
		}


		public static ArrayList GetGroupsByTypeRecursive(int accountID, UserGroupType groupType, DBConnection conn){
			DBCommand cmdSelectGroupsByTypeRecursive = conn.CreateDBCommand(selectGroupsByTypeRecursive);			
			cmdSelectGroupsByTypeRecursive.AddParameter("T.AncestorID", accountID);
			cmdSelectGroupsByTypeRecursive.AddParameter("AI.ClassID", (int)TeamServerData.Classes.Items.ClassID.Account);
			cmdSelectGroupsByTypeRecursive.AddParameter("UG.GroupType", (int)groupType);
			
			ArrayList values = cmdSelectGroupsByTypeRecursive.ExecuteScalarReader(CommandBehavior.Default);
			return values;
		}

		public static ArrayList GetAllGroups(int accountID, DBConnection conn){
			DBCommand cmdSelectGroupsByTypeRecursive = conn.CreateDBCommand(selectAllGroups);			
			cmdSelectGroupsByTypeRecursive.AddParameter("I.ParentID", accountID);
			
			
			ArrayList values = cmdSelectGroupsByTypeRecursive.ExecuteScalarReader(CommandBehavior.Default);
			return values;
		}

		public static ArrayList GetAllUsers(int userGroupID, DBConnection conn){
			DBCommand cmd = conn.CreateDBCommand(selectAllUsers);			
			cmd.AddParameter("GroupID", userGroupID);
			
			ArrayList values = cmd.ExecuteScalarReader(CommandBehavior.Default);
			return values;
		}


    }
}
