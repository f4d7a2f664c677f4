/*
 * Manages user groups kept in tsUserGroups and their members in tsUserInGroups. Each membership
 * change runs a parameterized SQL command while the group is held through Lock(groupID, true), and
 * releases it in a finally block. UserGroupTriggers hooks run around each insert or delete.
 * DoUpdate saves the group through the base adapter and then replays changed membership rows
 * through UpdateUsers, which calls AddUserToGroup and RemoveUserFromGroup. NewGroup and
 * NewUserInGroup build the in-memory tables that GetUsers and GetUserGroups fill, and most lookups
 * forward to UserGroupTriggers.
 */
namespace TeamServer.DataAdapters
{
	using System;
	using System.Data;
	using System.Data.Common;
	using TeamServer.Interfaces;
	using TeamServer.Data;
	using TeamServer.Configuration;
	using TeamServer.Classes.Factory;
	using System.Collections;

	/// <summary>
	/// Data adapter for user groups and their members.
	/// </summary>
	public class UserGroupAdapter : ContainerAdapter, IUserGroupAdapter
	{
		public override string TableName
		{
			get{return "tsUserGroups";}
		}

		public override string TableFriendlyName
		{
			get{return "tsUserGroups";}
		}
		/// <summary>
		/// Both constructors pass 5 to the base, the same class id NewGroup passes to
		/// ClassFactory.GetClassInfo; the second one binds to a given connection.
		/// </summary>
		public UserGroupAdapter():base(5){}
		public UserGroupAdapter(DBConnection conn):base(5, conn){}

		protected override void BeforeInsert(System.Data.DataSet ds)
		{
			base.BeforeInsert(ds);
		}

		

		/// <summary>
		/// Inserts each user who is not already a member, as checked by UserBelongsToGroup, so
		/// existing members are skipped instead of being inserted again. Unlike AddUserToGroup, it
		/// does not consult BeforeInsertUserToGroup. One command is built and reused, and only the
		/// user parameter changes per row.
		/// </summary>
		public void AddUsersToGroup(int groupID, int[] userIDs)
		{
			string sqlCommand = "INSERT INTO tsUserInGroups (UserID, GroupID) VALUES(?,?)";

			DBCommand dbCommand = Connection.CreateDBCommand(Connection.GetNormalizedCommandText(sqlCommand, "@UserID,@GroupID"));
			// The 0 is only an initial value; the loop overwrites it with each user id.
			dbCommand.AddParameter("@UserID", 0);
			dbCommand.AddParameter("@GroupID", groupID);

			try
			{
				Lock(groupID, true);

				foreach(int userID in userIDs)
					if (!UserGroupTriggers.UserBelongsToGroup(userID, groupID))
					{
						// Parameter 0 is @UserID, the first parameter added.
						dbCommand.Parameter(0).Value = userID;
						dbCommand.ExecuteNonQuery();
						UserGroupTriggers.AfterInsertUserToGroup(userID, groupID);
					}
			}
			catch(Exception e)
			{ throw e; }
			finally
			{
				dbCommand.Dispose();
				dbCommand = null;
	
				// The group is released even when an insert throws; rows inserted before the
				// failure remain.
				Lock(groupID, false);
			}
		}

		
		public void AddUserToGroup(int groupID, int userID)
		{
			string sqlCommand = "INSERT INTO tsUserInGroups (UserID, GroupID) VALUES(?,?)";

			DBCommand dbCommand = Connection.CreateDBCommand(Connection.GetNormalizedCommandText(sqlCommand, "@UserID,@GroupID"));
			dbCommand.AddParameter("@UserID", userID);
			dbCommand.AddParameter("@GroupID", groupID);

			Lock(groupID, true);
			try
			{
				// The insert and the After trigger run only when BeforeInsertUserToGroup returns
				// true; otherwise the call does nothing.
				if (UserGroupTriggers.BeforeInsertUserToGroup(groupID, userID))
				{
					dbCommand.ExecuteNonQuery();
					UserGroupTriggers.AfterInsertUserToGroup(userID, groupID);
				}
			}
			catch(Exception e)
			{ throw e; }
			finally
			{
				dbCommand.Dispose();
				dbCommand = null;

				Lock(groupID, false);

			}
		}

		/// <summary>
		/// Returns the total rows deleted, so a user who is not a member adds 0; for example,
		/// removing users 3 and 4 when only 3 belongs returns 1. The Before and After triggers fire
		/// for every id, members or not.
		/// </summary>
		public int RemoveUsersFromGroup(int groupID, int[] userIDs)
		{
			int count = 0;

			string sqlCommand = "DELETE FROM  tsUserInGroups WHERE UserID = ? AND GroupID = ?";

			DBCommand dbCommand = Connection.CreateDBCommand(Connection.GetNormalizedCommandText(sqlCommand, "@UserID,@GroupID"));
			dbCommand.AddParameter("@UserID", 0);
			dbCommand.AddParameter("@GroupID", groupID);

			Lock(groupID, true);
			try
			{
				foreach(int userID in userIDs)
				{
					dbCommand.Parameter(0).Value = userID;
					UserGroupTriggers.BeforeRemoveUserFromGroup(userID, groupID);
					count += dbCommand.ExecuteNonQuery();
					UserGroupTriggers.AfterRemoveUserFromGroup(userID, groupID);
				}
			}
			catch(Exception e)
			{ throw e; }
			finally
			{
				dbCommand.Dispose();
				dbCommand = null;

				Lock(groupID, false);
			}

			return count;
		}

		/// <summary>
		/// Returns the affected row count, which is 0 when the user was not in the group.
		/// </summary>
		public int RemoveUserFromGroup(int groupID, int userID)
		{
			int count;
			string sqlCommand = "DELETE FROM  tsUserInGroups WHERE UserID = ? AND GroupID = ?";
			DBCommand dbCommand = Connection.CreateDBCommand(Connection.GetNormalizedCommandText(sqlCommand, "@UserID,@GroupID"));
			dbCommand.AddParameter("@UserID", userID);
			dbCommand.AddParameter("@GroupID", groupID);

			Lock(groupID, true);
			try
			{
				UserGroupTriggers.BeforeRemoveUserFromGroup(userID, groupID);
				count = dbCommand.ExecuteNonQuery();
				UserGroupTriggers.AfterRemoveUserFromGroup(userID, groupID);
			}
			catch(Exception e)
			{ throw e; }
			finally
			{
				dbCommand.Dispose();
				dbCommand = null;

				Lock(groupID, false);
			}

			return count;
		}

		public void RemoveUserFromAllGroups(int userID)
		{
			// This adapter never performs this operation; every call throws.
			throw new Exception("This method is server-side only.");
		}

		/// <summary>
		/// Builds an empty group DataSet from the class info and adds a membership table, related
		/// so that each member row's GroupID refers to the group table's ITEM column.
		/// </summary>
		public DataSet NewGroup()
		{
			DataSet dsUsersGroup = ClassFactory.GetClassInfo(5).DataSet; 
			DataTable tblUserInGroup = NewUserInGroup();

			dsUsersGroup.Tables.Add(tblUserInGroup);
			dsUsersGroup.Relations.Add("tsUserGroupstsUserInGroups", dsUsersGroup.Tables["tsUserGroups"].Columns[ITEM], tblUserInGroup.Columns["GroupID"]);
			
			return dsUsersGroup;
		}
		protected DataTable NewUserInGroup()
		{
			DataTable tblUserInGroup = new DataTable("tsUserInGroups");

			DataColumn GroupID = tblUserInGroup.Columns.Add("GroupID", Type.GetType("System.Int32"));
			DataColumn UserID = tblUserInGroup.Columns.Add("UserID", Type.GetType("System.Int32"));
			tblUserInGroup.Columns.Add("UserName", Type.GetType("System.String"));

			// The composite primary key on (UserID, GroupID) lets a user appear only once per
			// group in memory.
			tblUserInGroup.Constraints.Add("PK", new DataColumn[]{UserID, GroupID}, true);

			return tblUserInGroup;
		}

		/// <summary>
		/// Saves the group rows through the base first, then applies only changed membership rows;
		/// a DataSet without tsUserInGroups skips that second step.
		/// </summary>
		protected override DataSet DoUpdate(DataSet ds)
		{
			DataSet retVal = base.DoUpdate(ds);

			if (!ds.Tables.Contains("tsUserInGroups"))
				return retVal;

			// GetChanges returns null when no membership row changed, hence the null check below.
			DataTable tblUsersGroup = ds.Tables["tsUserInGroups"].GetChanges();

			if (tblUsersGroup != null)
			{
				UpdateUsers(tblUsersGroup);
				tblUsersGroup.Clear();
				tblUsersGroup.Dispose();
				tblUsersGroup = null;
			}

			return retVal;
		}


		public void DeleteGroup(int groupID)
		{
			base.Delete(groupID);
		}


		/// <summary>
		/// Added rows go through AddUserToGroup, and deleted rows go through RemoveUserFromGroup.
		/// Modified and unchanged rows are ignored. The table is then handed to
		/// DataAdapterHelper.UpdateDataTable with an adapter whose commands come from the SELECT.
		/// </summary>
		public void UpdateUsers(DataTable usersInGroup)
		{
			string sqlCommand = "SELECT GroupID, UserID FROM tsUserInGroups";
			
			DbDataAdapter dbAdapter = Connection.CreateDataAdapter();
			Connection.SetAdapterCommandsFromCommand(dbAdapter, sqlCommand);
			
			foreach(DataRow row in usersInGroup.Rows)
			{
				switch (row.RowState)
				{
					case DataRowState.Added:
						AddUserToGroup((int)row["GroupID"], (int)row["UserID"]);
						// Accepting marks the row Unchanged, so the adapter update that follows
						// does not insert it a second time.
						row.AcceptChanges();
						break;
					case DataRowState.Deleted:
						// A deleted row's current values cannot be read, so it is restored first
						// to read GroupID and UserID; the delete itself is done by
						// RemoveUserFromGroup.
						row.RejectChanges();
						RemoveUserFromGroup((int)row["GroupID"], (int)row["UserID"]);
						break;
					case DataRowState.Modified:
						break;
					default: // DataRowState.UnChanged
						break;
				}
			}
	
			// UPDATE
			DataAdapterHelper.UpdateDataTable(usersInGroup, dbAdapter, Connection);

			dbAdapter.Dispose();
			dbAdapter = null;
		}

		/// <summary>
		/// Returns one row per group the user belongs to, with the group's Name taken from tsItems
		/// by matching ItemID to GroupID.
		/// </summary>
		public DataTable GetUserGroups(int userID)
		{
			DataTable tblUserInGroup = NewUserInGroup();

			// select all the groups the user belongs to
			string sqlCommand = string.Format("SELECT GroupID, UserID, {0}.Name FROM {1}, {0}  WHERE UserID = ? AND {0}.ItemID = {1}.GroupID", "tsItems", "tsUserInGroups");
			sqlCommand = Connection.GetNormalizedCommandText(sqlCommand, "@UserID");
			DBCommand dbCommand = Connection.CreateDBCommand(sqlCommand);
			dbCommand.AddParameter("@UserID", DbType.Int32, userID);

			DataAdapterHelper.FillDataTable(tblUserInGroup, dbCommand, Connection);

			dbCommand.Dispose();
			dbCommand = null;

			return tblUserInGroup;
		}

		/// <summary>
		/// Returns -1 instead of throwing when the query or the cast to int fails, so a negative
		/// value means an error, not a count.
		/// </summary>
		public int UserCount(int groupID)
		{
			int userCount;

			string sqlCommand = "SELECT COUNT(*) FROM tsUserInGroups WHERE GroupID = ?";
			DBCommand dbCommand = Connection.CreateDBCommand(Connection.GetNormalizedCommandText(sqlCommand, "@GroupID"));
			dbCommand.AddParameter("@GroupID", groupID);

			try
			{
				userCount = (int)dbCommand.ExecuteScalar();
			}
			catch
			{
				userCount = -1;
			}
			return userCount;
		}

		/// <summary>
		/// This lookup and the ones after it forward unchanged to UserGroupTriggers.
		/// </summary>
		public int GetGroupByType(int accountID, UserGroupType groupType)
		{
			return UserGroupTriggers.GetGroupByType(accountID, groupType);
		}
		public ArrayList GetGroupsByTypeRecursive(int accountID, UserGroupType groupType)
		{
			return UserGroupTriggers.GetGroupsByTypeRecursive(accountID, groupType);
		}
		public ArrayList GetAllGroups(int accountID)
		{
			return UserGroupTriggers.GetAllGroups(accountID);
		}
		public ArrayList GetAllUsers(int userGroupID)
		{
			return UserGroupTriggers.GetAllUsers(userGroupID);
		}
		public bool UserBelongsToGroup(int userID, int groupID)
		{
			return UserGroupTriggers.UserBelongsToGroup(userID, groupID);
		}
		public bool UserBelongsToGroup(int userID, int accountID, UserGroupType type)
		{
			return UserGroupTriggers.UserBelongsToGroup(userID, accountID, type);
		}

		/// <summary>
		/// Lists a group's members with login, first and last name and an email address. User and
		/// person items are matched at the same revision as their tsUsers and tsPersons rows. The
		/// left join keeps users who have no active address of type 0, and leaves EMail null for
		/// them.
		/// </summary>
		public DataTable GetUsers(int groupID)
		{
			string sqlCommand = "  SELECT UIG.GroupID, UIG.UserID, UI.[Name] AS Login, P.FirstName, P.LastName, MA.EAddress EMail\r\n" +
								"                            FROM {1} AS UIG, {0} AS UI, {2} AS U, {0} AS PI, {3} AS P \r\n" +
								"            \t                LEFT OUTER JOIN {4} AS MA ON MA.ItemID = P.ItemID AND MA.Revision = P.Revision AND MA.AddrType = {5} AND MA.Active = 1\r\n" +
								"                            WHERE \r\n" +
								"                                UIG.GroupID = ? AND \r\n" +
								"                                UI.ItemID = UIG.UserID AND\r\n" +
								"                                UI.ItemID = U.ItemID AND\r\n" +
								"                                PI.ItemID = U.PersonID AND\r\n" +
								"                                PI.ItemID = P.ItemID AND\r\n" +
								"                                PI.Revision = P.Revision AND\r\n" +
								"                                UI.Revision = U.Revision";
      		// Fills placeholders {0} to {5} with the table names and the address type 0 used in
      		// the join.
      		sqlCommand = string.Format(sqlCommand, "tsItems", "tsUserInGroups", "tsUsers", "tsPersons", "tsMailAddresses", 0);

			sqlCommand = Connection.GetNormalizedCommandText(sqlCommand, "@GroupID");

			DBCommand dbCommand = Connection.CreateDBCommand(sqlCommand);
			dbCommand.AddParameter("@GroupID", groupID);

			// The result goes into the membership table shape, the same one GetUserGroups returns.
			DataTable tblUserInGroup = NewUserInGroup();
			DataAdapterHelper.FillDataTable(tblUserInGroup, dbCommand, Connection);

			dbCommand.Dispose();
			dbCommand = null;

			return tblUserInGroup;
		}


		public ArrayList UserBelongsToGroups(int userID)
		{
			return UserGroupTriggers.UserBelongsToGroups(userID);
		}
		public ArrayList UserBelongsToGroups(int userID, ArrayList groupList)
		{
			return UserGroupTriggers.UserBelongsToGroups(userID, groupList);
		}
	}
}
