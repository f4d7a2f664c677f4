/*
 * Applies user-specific rules around the generic item triggers of the base class for rows in
 * tsUsers. Before a delete it blocks removing the last administrator, then clears the user's
 * client, profile, group-membership and license-assignment rows. Before an update it drops the
 * password and secret columns and rejects account-setting changes by non-administrators. After an
 * insert it adds the user to the Everyone group and to the account's administrator and default
 * groups, then grants permissions. The group and permission helpers are pointed at this trigger's
 * connection just before each use.
 */
using System;
using System.Data;
using System.Data.Common;

using TeamServer.Configuration;
using TeamServer.Logger;
using TeamServer.Interfaces;
using TeamServer.Utils;
using TeamServer.Classes.Factory;

namespace TeamServer.Data
{
	public class UserTriggers : BaseTrigger 
	{
		private const int DefaultGroupID = 3;

		#region Private Sql Queries
		private string sqlDeleteUserClients = "DELETE FROM tsUserClients Where ItemID = ?";
		private string sqlDeleteUserProfiles = "DELETE FROM tsUserProfiles Where ItemID = ?";
		private string sqlDeleteUserFromGroups = "DELETE FROM tsUserInGroups Where UserID = ?";
		private string sqlDeleteUserLicAssigns = "UPDATE tsLicAssign SET UserID = NULL WHERE UserID = ?";
		/// <summary>
		/// Counts users that are not disabled and not expired as of the first parameter, and whose
		/// parent item's parent is the second parameter. That is the same grandparent relation
		/// GetAccountID reads, so it counts the enabled users of one account.
		/// </summary>
		private string sqlEnabledUsersCount = string.Format(
			@"SELECT Count(*)
                FROM {0} as U, {1} as I, {1} AS FI
                WHERE U.AccountDisabled = 0 
	                AND ( U.AccountExpirationDate is NULL OR U.AccountExpirationDate > ? )
	                AND U.ItemID = I.ItemID AND FI.ItemID = I.ParentID AND FI.ParentID = ?",
			"tsUsers",
			"tsItems");

		/// <summary>
		/// Has no WHERE clause, so the parameter value is written to every user row.
		/// </summary>
		private string sqlDisableAllUsers = " UPDATE tsUsers SET AccountDisabled = ? ";
		#endregion

		public UserTriggers(string table) : base((int) MetaBase.UserType, table){}

		public UserTriggers(DBConnection conn, string table) : base(conn, (int) MetaBase.UserType, table){}

		#region Base Triggers Overrides

		public override void BeforeDelete(int ItemID) 
		{
			//check to see if we are allowd to delete it
			UserGroupTriggers.Connection = Connection;
			// Only non-administrators are stopped from deleting the last administrator; an
			// administrator's delete skips this check.
			bool isUserAdmin = UserGroupTriggers.UserBelongsToGroup(base.Connection.CurrentUserID, (int) UserGroupType.Admin);

			if (!isUserAdmin && UserGroupTriggers.UserIsLastAdmin(ItemID))
				throw new LastAdminException("Cannot delete the last administrator.");

			//lets clean the tsUserClients Table, remove delete constraint from there
			object[] param = new object[]{ItemID};
			DBCommand cmd = base.Connection.CreateDBCommand("");
			cmd.CommandText = base.Connection.GetNormalizedCommandText(sqlDeleteUserClients, "@UserID");
			cmd.AddParameter("@UserID", ItemID);
			cmd.ExecuteNonQuery(param);

			//delete user profiles
			cmd.CommandText = base.Connection.GetNormalizedCommandText(sqlDeleteUserProfiles, "@UserID");
			cmd.ExecuteNonQuery (param);
			//delete user groups
			cmd.CommandText = base.Connection.GetNormalizedCommandText(sqlDeleteUserFromGroups, "@UserID");
			cmd.ExecuteNonQuery (param);

			//set to null the asigment of licences (restrict from trigger)
			cmd.CommandText = base.Connection.GetNormalizedCommandText(sqlDeleteUserLicAssigns, "@UserID");
			// License assignments are kept and detached from the user instead of deleted.
			cmd.ExecuteNonQuery (param);

			//do your code first, call the base trigger
			base.BeforeDelete (ItemID);
			// Permissions are cleared only after the dependent rows are removed and the base
			// delete logic has run.
			PermissionAdapter.Connection = Connection;
			PermissionAdapter.ClearPermissions(ItemID);
		}
		
		public override void BeforeUpdate(int ItemID)
		{
		}
		public override DataRow BeforeInsert (DataRow row, DataTable updatedDataTable)
		{
			DataRow r = base.BeforeInsert (row, updatedDataTable);

			// Only a DBNull AccountDisabled is defaulted to false, and the value is also copied
			// into the row the base returned, adding the column to that row's table if it lacks
			// it.
			if (row["AccountDisabled"].GetType() == System.Type.GetType("System.DBNull"))
			{
				row["AccountDisabled"] = false;

				if (!r.Table.Columns.Contains("AccountDisabled"))
					r.Table.Columns.Add("AccountDisabled", row["AccountDisabled"].GetType());

				r["AccountDisabled"] = row["AccountDisabled"];
			}			

			return r;
		}

		public void BeforeInsertUserProfile (DataRow row)
		{
			int entryID = 0;
			// The new ID comes from a separate connection that the using block disposes before the
			// ID is written to EntryID.
			using (DBConnection conn = DBConnection.CreateConnection())
			{
				entryID = Convert.ToInt32(conn.GetNewID("tsUserProfiles", (DataTable)null, (string)null, 1));
			}
			row["EntryID"] = entryID;
		}

		public override DataTable BeforeUpdate(DataSet ds)
		{
			// remove the columns as those cannot be modified anyway
			DataTable updatedTable = ds.Tables["tsUsers"];
			// With these columns gone, the dataset path never writes password or secret data, and
			// the row-level PWD check below is skipped.
			if (updatedTable.Columns.Contains ("PWD"))
				updatedTable.Columns.Remove ("PWD");
			
			if (updatedTable.Columns.Contains ("SecretQ"))
				updatedTable.Columns.Remove ("SecretQ");

			if (updatedTable.Columns.Contains ("SecretA"))
				updatedTable.Columns.Remove ("SecretA");
            
			return base.BeforeUpdate (ds);
		}
		
		public override void BeforeUpdate(DataRow row, DataTable updatedTable)
		{
			// allow the updating only if the user who does the operation is member of the
			// administrators group
			DBConnection conn = Connection;
            
			UserGroupTriggers.Connection = conn;
			// Unlike BeforeDelete, this membership check also passes the current account.
			bool isAdmin = UserGroupTriggers.UserBelongsToGroup(conn.CurrentUserID, Connection.CurrentAccount, UserGroupType.Admin);

			int itemID = Convert.ToInt32(row["ItemID"]);

			string sqlQuery = base.Connection.GetNormalizedCommandText (string.Format(@" SELECT AccountDisabled, AccountExpirationDate,Name, U.PWD FROM {0} AS U, {1} AS I
                   WHERE I.ItemID = ? AND I.ItemID = U.ItemID", "tsUsers", "tsItems"), "@ItemID");
			
			DBCommand cmd = conn.CreateDBCommand(sqlQuery);
			cmd.AddParameter("@ItemID", itemID);
			
			DbDataAdapter da = conn.CreateDataAdapter();
			da.SelectCommand = cmd.Command;

			DataTable dt = new DataTable();
			DataAdapterHelper.FillDataTable(dt, da, Connection);

			// If no stored user matches the ItemID, the method returns without running the base
			// update trigger.
			if (dt.Rows.Count == 0)
				return;

			int accountDisabled = Convert.ToInt32(row["AccountDisabled"]);

			DataTable tabel = row.Table;
			bool hasAccountDisabled = tabel.Columns.Contains("AccountDisabled");
			bool isAccountDisabled = false;
			// object.Equals compares the incoming value with the stored one, so a column that is
			// present but unchanged passes.
			if (hasAccountDisabled && 
				!object.Equals(row["AccountDisabled"], dt.Rows[0]["AccountDisabled"]))
			{
				isAccountDisabled = true;
			}
			
			// Administrators may change all four fields; for anyone else, each field whose column
			// is present and differs from the stored value throws.
			if (!isAdmin)
			{
				if (isAccountDisabled)
				{						
					throw new AuthorizationException("Insufficient privileges to change user account settings.");
				}

				if (tabel.Columns.Contains("AccountExpirationDate") &&
					!object.Equals(row["AccountExpirationDate"], dt.Rows[0]["AccountExpirationDate"]))
				{
					throw new AuthorizationException("Insufficient privileges to change user account settings.");
				}

				if (tabel.Columns.Contains("Name") && !object.Equals(row["Name"], dt.Rows[0]["Name"]))
				{
					throw new AuthorizationException("Insufficient privileges to change user account settings.");
				}

				if (tabel.Columns.Contains("PWD") && !object.Equals(row["PWD"], dt.Rows[0]["PWD"]))
				{
					throw new AuthorizationException("Insufficient privileges to change user account settings.");
				}
			}

			// The base trigger runs only after every authorization check has passed.
			base.BeforeUpdate(row, updatedTable);

			da.Dispose();
			da = null;
			cmd.Dispose();
			cmd = null;
			tabel = null;
			dt.Clear();
			dt.Dispose();
			dt = null;
		}
		
		public override void AfterUpdate(DataRow row)
		{
		}

		public override void OnInsert(DataRow row) 
		{
			DBConnection conn = Connection;

			int userID = Convert.ToInt32(row["ItemID"]);
			// A DBNull PersonID becomes 0, which later skips the person permission grant.
			int personID = Convert.ToInt32(row["PersonID"]  is System.DBNull ? 0 : row["PersonID"]);

			UserGroupTriggers.Connection = conn;
			// Every user joins Everyone first, with the before hook, then the insert, then the
			// after hook in that order.
			UserGroupTriggers.BeforeInsertUserToGroup((int)UserGroupType.Everyone,userID);
			
			DBCommand cmd = conn.CreateDBCommand(
                Connection.GetNormalizedCommandText("INSERT INTO tsUserInGroups (UserID, GroupID) VALUES(?,?)", "@UserID,@GroupID" ));

			cmd.AddParameter("@UserID", userID);
			cmd.AddParameter("@GroupID", (int)UserGroupType.Everyone);
			cmd.ExecuteNonQuery();
			
			UserGroupTriggers.AfterInsertUserToGroup(userID,(int)UserGroupType.Everyone);

			// get the accountID and assign the user to the account administrators group and the
			// default group of the account, where those exist
			int accountID = GetAccountID(userID);

			// GetAccountID returns 0 when no account is found; values of 1 or less skip the
			// account group assignments.
			if (accountID >  1)
			{
				// A result of 0 means the account has no group of that type, and no membership row
				// is inserted.
				int accountAdministrator = UserGroupTriggers.GetGroupByType(accountID, UserGroupType.AccountAdministrator);

				if (accountAdministrator != 0)
				{
					// Parameters are cleared before reuse so the insert binds exactly the new user
					// and group pair.
					cmd.Parameters.Clear();
					cmd.AddParameter("@UserID", userID);
					cmd.AddParameter("@GroupID", accountAdministrator);
					cmd.ExecuteNonQuery();
					UserGroupTriggers.AfterInsertUserToGroup(userID,accountAdministrator);
				}

				accountAdministrator = UserGroupTriggers.GetGroupByType(accountID, UserGroupType.Default);

				if (accountAdministrator != 0)
				{
					cmd.Parameters.Clear();
					cmd.AddParameter("@UserID", userID);
					cmd.AddParameter("@GroupID", accountAdministrator);
					cmd.ExecuteNonQuery();
					UserGroupTriggers.AfterInsertUserToGroup(userID,accountAdministrator);
				}
			}

			PermissionAdapter.Connection = conn;
			if (personID > 0)
			{
				// Gives the user read and modify rights on their linked person item.
				PermissionAdapter.SetPermissions(userID, personID, (TSPermissions.Read | TSPermissions.Modify));
			}
			// assign write for itself.
			if (userID > 0)
			{
				// Gives the user read and modify rights on their own user item.
				PermissionAdapter.SetPermissions(userID, userID, (TSPermissions.Read | TSPermissions.Modify));
			}
		}
		#endregion

		/// <summary>
		/// Returns the grandparent of the user's item. For example, user 42 under item 10, whose
		/// parent is 5, yields 5; no row logs a message and yields 0.
		/// </summary>
		public int GetAccountID(int userID)
		{
			string sql = string.Format(
				@"SELECT F.ParentID FROM {0} AS F, {0} AS U WHERE U.ParentID = F.ItemID AND U.ItemID = ?", "tsItems");
			sql = Connection.GetNormalizedCommandText(sql, "@ItemID");
			
			DBCommand cmd = Connection.CreateDBCommand(sql);
			cmd.AddParameter("@ItemID", userID);
			
			object o = cmd.ExecuteScalar();

			cmd.Dispose();
			cmd = null;

			if (o == null)
			{
				TSLogger.LogData("TeamServer.Data.UserTriggers", string.Format("Could not find account for the userID = {0}", userID));
				return 0;
			}

			return Convert.ToInt32(o);
		}

		public bool UserDisabled(int userID)
		{
			DBCommand cmd = Connection.CreateDBCommand("");
			cmd.CommandText = Connection.GetNormalizedCommandText(string.Format(
				@"  SELECT U.AccountDisabled
                    FROM {0} AS U 
                    WHERE U.ItemID = ?", "tsUsers"), "@ItemID");
			cmd.AddParameter("@ItemID", userID);
			object res = cmd.ExecuteScalar();
			// A user with no row is reported as not disabled.
			if (res == null)
				return false;

			return Convert.ToBoolean(res);
		}
	}
}
