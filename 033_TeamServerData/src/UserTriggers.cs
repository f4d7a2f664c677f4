/*
 * Keeps user records and their dependent data consistent. Deleting a user first removes their
 * client, profile and group-membership rows and unlinks license assignments, then runs the base
 * delete and clears permissions. Dataset updates have password and secret columns stripped, and
 * each row update compares incoming values against stored ones to block unauthorized changes and
 * to fire license events when a user is disabled or enabled. Inserting a user checks client and
 * account licenses against the enabled-user count, then adds group memberships and permissions and
 * raises the license event for the new user. Static helpers look up a user's account and disabled
 * state.
 */
namespace TeamServer.Data {
	using System;
	using System.Data;
	using TeamServer.Interfaces;
	using TeamServer.Utils ;
	using TeamServer.Configuration ;
    	using TeamServer.Logger;
using TeamServer.Server;
using TeamServer.Server.Licenses;

	/// <summary>
	/// Integrity triggers for the tsUsers table
	/// </summary>

	public class UserTriggers : BaseTrigger 	{
		private const int DefaultGroupID = 3;
		private const int UsersClassID = 6;
		private const int UserGroupsClassID = 5;
		private const int SAGroupID = 101;
		private const int AllUsersGroupID = 105;
		private const int AdministratorUserID = 100;
		private const int RootAccountID = 1;
		private string sqlDeleteUserClients =  "DELETE FROM tsUserClients Where ItemID = ?";
		private string sqlDeleteUserProfiles =  "DELETE FROM tsUserProfiles Where ItemID = ?";
		private string sqlDeleteUserFromGroups =  "DELETE FROM tsUserInGroups Where UserID = ?";
		private string sqlDeleteUserLicAssigns =  "UPDATE tsLicAssign SET UserID = NULL WHERE UserID = ?";
		/// <summary>
		/// Counts users of one account that are not disabled and not expired at the given time; a
		/// user counts when its item's parent item has the account as its ParentID. The first
		/// parameter is the current time and the second the account ID.
		/// </summary>
		private string sqlEnabledUsersCount =string.Format(
											@"SELECT Count(*)
                FROM {0} as U, {1} as I, {1} AS FI
                WHERE U.AccountDisabled = 0 
	                AND ( U.AccountExpirationDate is NULL OR U.AccountExpirationDate > ? )
	                AND U.ItemID = I.ItemID AND FI.ItemID = I.ParentID AND FI.ParentID = ?", "tsUsers", "tsItems");
		/// <summary>
		/// Without a WHERE clause this touches every row of tsUsers; DisableAllUsers appends one to
		/// target a single user.
		/// </summary>
		private string sqlDisableAllUsers = " UPDATE tsUsers SET AccountDisabled = ? ";

		
		public UserTriggers(DBConnection conn, string table) : base(conn, UsersClassID, table)
		{
		}

		/// <summary>
		/// Performs checks before deleting a row from a users table.
		/// </summary>
		/// <param name="ItemID">An id of the user that's going to be deleted.</param>
		public override void BeforeDelete(int ItemID)
		{
			// The last-admin check is skipped when the current user belongs to the SAGroupID
			// group; for anyone else, deleting the last administrator throws before anything is
			// removed.
			if (!UserGroupTriggers.UserBelongsToGroup(conn .CurrentUser, SAGroupID, conn) )  
				if (UserGroupTriggers.UserIsLastAdmin(ItemID, conn)) 
				throw new LastAdminException("Cannot delete the last administrator."); 
			// The same one-element array holding ItemID is passed to each of the four statements
			// below, and each statement has one placeholder.
			object [] dummy = new object[1];
			//remove user's clients:
			dummy[0] = ItemID;

			DBCommand cmd = conn.CreateDBCommand("");
			cmd.CommandText = this.sqlDeleteUserClients;
			cmd.AddParameter("UserID", ItemID);
			cmd.ExecuteNonQuery(dummy);

			//remove user's profiles:
			cmd.CommandText = this.sqlDeleteUserProfiles;
			cmd.ExecuteNonQuery(dummy);

			//remove user's membership
			cmd.CommandText = this.sqlDeleteUserFromGroups;
			cmd.ExecuteNonQuery(dummy);

			//remove licenses
			cmd.CommandText = this.sqlDeleteUserLicAssigns;
			cmd.ExecuteNonQuery(dummy);

			// Dependent rows are removed before the base delete, and permissions are cleared after
			// it.
			base.BeforeDelete(ItemID);

			PermissionAdapter.ClearPermissions (ItemID, conn);
		}

		/// <summary>
		/// Performs checks before updating a row in a users table.
		/// </summary>
		/// <param name="ItemID">An id of the user that's going to be updated.</param>
		public override void BeforeUpdate (int ItemID)
		{
		}

		public override DataRow BeforeInsert(DataRow row, DataTable updatedDataTable)
		{
			DataRow result = base.BeforeInsert (row, updatedDataTable);
			// A DBNull AccountDisabled defaults to false and is copied into the row returned by
			// the base trigger, adding the column to that row's table if it lacks it. The returned
			// row is that base result, not the incoming one.
			if (row["AccountDisabled"].GetType() == System.Type.GetType("System.DBNull"))
			{
				row["AccountDisabled"] = false;
				if (!result.Table.Columns.Contains("AccountDisabled"))
					result.Table.Columns.Add("AccountDisabled", row["AccountDisabled"].GetType());
				result["AccountDisabled"] = row["AccountDisabled"];
			}
			return result;
		}

		public void BeforeInsertUserProfile (DataRow row)
		{
			row ["EntryID"] = DBConnection.GetNewID ("tsUserProfiles", null, null, 1);
		}



		/// <summary>
		/// PWD, SecretQ and SecretA are removed from the tsUsers table before the base update, so a
		/// dataset update never writes them; the dataset must contain tsUsers.
		/// </summary>
		public override DataTable BeforeUpdate(DataSet ds)
		{
			DataTable table = ds.Tables["tsUsers"];

			if (table .Columns .Contains ("PWD"))
				table.Columns.Remove("PWD");
			
			if (table .Columns .Contains ("SecretQ"))
				table.Columns.Remove("SecretQ");
			
			if (table .Columns .Contains ("SecretA"))
				table.Columns.Remove("SecretA");
			
			return base .BeforeUpdate (ds);
		}

		

		public override void BeforeUpdate (DataRow row, DataTable updatedTable)
		{
			// The stored values are read for the edited row and are
			// compared with the incoming ones.
			bool isAdmin = new UserGroupTriggers (conn, "") .UserBelongsToGroup (conn.CurrentUser, DBConnection.CurrentAccount, UserGroupType .SuperAdministrators);
			

			string sql = string.Format (
				@" SELECT AccountDisabled, AccountExpirationDate,Name, U.PWD FROM {0} AS U, {1} AS I
                   WHERE I.ItemID = ? AND I.ItemID = U.ItemID", "tsUsers", "tsItems");
					
			// isAdmin above means membership in the current account's SuperAdministrators group.
			System.Data.Common.DbDataAdapter da = conn.CreateDataAdapter();
			DBCommand cmd = conn.CreateDBCommand(sql);
			cmd.AddParameter("I.ItemID", Convert.ToInt32 (row ["ItemID"]));
			da.SelectCommand = cmd.Command;
			da.SelectCommand.Transaction = cmd.Command.Transaction;
			DataTable current = new DataTable();
			da.Fill(current);
			// With no stored row for the edited user, every check and the base update are
			// skipped.
			if (current.Rows.Count == 0) 
				return;

			if (row.Table.Columns.Contains ("AccountDisabled"))
				Convert.ToInt32 (row ["AccountDisabled"]);

			DataTable rowTable = row.Table;
			bool columnExists = rowTable .Columns .Contains ("AccountDisabled");
			bool isBlockChanged = false;
			if (columnExists)
			{
				// The values are compared as booleans.
				if (Convert.ToBoolean (row["AccountDisabled"]) != Convert.ToBoolean (current.Rows[0]["AccountDisabled"]))
					isBlockChanged = true;
			}

			int editedUserID = Convert .ToInt32 (row ["ItemID"]);

			// A non-admin may save the row only when AccountDisabled (compared as boolean),
			// AccountExpirationDate, Name and PWD all equal the stored values; a column absent
			// from the row is not checked.
			if (!isAdmin)
			{
				//only the ADMIN can modify the following fields: AccountDisabled, AccountExpiration, Password, Name
				if (isBlockChanged)
					throw new AuthorizationException("Insufficient privileges to change user account settings.");
				if (rowTable .Columns .Contains ("AccountExpirationDate")
					&& !object.Equals (row["AccountExpirationDate"], current.Rows[0]["AccountExpirationDate"]))
						throw new AuthorizationException("Insufficient privileges to change user account settings.");
				if (rowTable .Columns .Contains ("Name")
					&& !object.Equals (row["Name"], current.Rows[0]["Name"]))
						throw new AuthorizationException("Insufficient privileges to change user account settings.");
				if (rowTable .Columns .Contains ("PWD")
					 && !object.Equals (row["PWD"], current.Rows[0]["PWD"]))
						throw new AuthorizationException("Insufficient privileges to change user account settings.");
			}


			//licenses
			if (isBlockChanged)
			{
				// A non-admin changing AccountDisabled has already thrown, so this branch runs
				// only for admins. Disabling by someone outside the SAGroupID group is still
				// refused for self-disable when the account forbids it, and for the last
				// administrator; after that, the DisablingUser license event fires. Enabling fires
				// EnablingUser with no further checks.
				if (Convert .ToBoolean (row ["AccountDisabled"]))
				{//now the user becomes blocked
					bool isSA = UserGroupTriggers .UserBelongsToGroup (conn .CurrentUser, SAGroupID, conn);
					if (!isSA)
					{
						if ((conn .CurrentUser == editedUserID)
							&& !AccountTriggers .GetAllowSelfDisable ( DBConnection .CurrentAccount , conn))
								throw new SelfDisableException ("User self disable is not allowed in this service account.");

						if (UserGroupTriggers .UserIsLastAdmin (editedUserID, conn))
							throw new LastAdminException ("Cannot disable the last administrator.");
					}
					LicensesContainer.ReleaseAutoAssignEvent ( editedUserID, TeamServer.Server.Licenses .LicensesContainer .AutoAssignEventsEnum.DisablingUser, conn);
				}
				else
				{//now the user becomes unblocked
					LicensesContainer.ReleaseAutoAssignEvent ( editedUserID, TeamServer.Server.Licenses.LicensesContainer .AutoAssignEventsEnum.EnablingUser, conn);
				}
			}

			// The base update runs only after every check has passed.
			base.BeforeUpdate (row, updatedTable);

			da.Dispose ();
			cmd.Dispose ();
			rowTable.Dispose ();
			current.Dispose ();
		}

		/// <summary>
		/// Licenses are checked before the base AfterUpdate, so enabling users beyond the licensed
		/// count fails here.
		/// </summary>
		public override void AfterUpdate(DataRow row)
		{
			CheckUsersLicenses ();
			base.AfterUpdate(row);
		}

		/// <summary>
		/// The license check runs first, so an insert over the limit throws before any group or
		/// permission row is written.
		/// </summary>
		public override void OnInsert(DataRow row)
		{
			CheckUsersLicenses ();

			int userID = Convert.ToInt32(row["ItemID"]);

			int personID = Convert.ToInt32 (row["PersonID"] is DBNull ? 0: row ["PersonID"]);

			//add the user to all users group
			UserGroupTriggers ugt = (UserGroupTriggers) conn.GetTrigger (UserGroupsClassID, "");

			// The user joins the AllUsersGroupID group through the group trigger's before and
			// after hooks, which wrap a direct insert into tsUserInGroups.
			ugt .BeforeInsertUserToGroup (AllUsersGroupID, userID);

			DBCommand cmd = conn.CreateDBCommand("INSERT INTO tsUserInGroups (UserID, GroupID) VALUES(?,?)");
			cmd.AddParameter("UserID", userID);
			cmd.AddParameter("GroupID", AllUsersGroupID);
			cmd.ExecuteNonQuery();

			ugt .AfterInsertUserToGroup (userID, AllUsersGroupID);

			int accountID = GetAccountID ( userID, conn);
			// GetAccountID returns 0 when no account is found, so both that case and RootAccountID
			// skip this block. Otherwise the user is also added to the account's WebClients and
			// Administrators groups when each exists (a group ID of 0 means none), reusing the
			// insert command with fresh parameters.
			if (accountID > 1) 
			{
				int groupID = UserGroupTriggers.GetGroupByType (accountID, UserGroupType.WebClients, conn);
				if (groupID != 0)
				{
					cmd.Parameters.Clear();
					cmd.AddParameter("UserID", userID);
					cmd.AddParameter("GroupID", groupID);
					cmd.ExecuteNonQuery();
					ugt.AfterInsertUserToGroup (userID,  groupID);
				}
				groupID = UserGroupTriggers.GetGroupByType (accountID, UserGroupType.Administrators, conn);
				if (groupID != 0)
				{
					cmd.Parameters.Clear();
					cmd.AddParameter("UserID", userID);
					cmd.AddParameter("GroupID", groupID);
					cmd.ExecuteNonQuery();
					ugt.AfterInsertUserToGroup (userID,  groupID);
				}
			}

			// A DBNull PersonID became 0 above, so no person gets permissions; a positive PersonID
			// gets read-write rights on the new user, and a user with a positive ID gets them on
			// itself.
			if (personID > 0)
			{
				//the person gets all permissions on the new user:
				PermissionAdapter.SetPermissions(userID, personID, TSPermissions.ReadWrite, conn);
			}
			if (userID > 0)
				PermissionAdapter.SetPermissions(userID, userID, TSPermissions.ReadWrite, conn);
			

			
			TeamServer.Server.Licenses.LicensesContainer.ReleaseAutoAssignEvent (userID, LicensesContainer .AutoAssignEventsEnum.AddingUser, conn);
		}

		/// <summary>
		/// The account is found two levels up the item tree, as the ParentID of the user's parent
		/// item. With no result, the lookup is logged and 0 is returned.
		/// </summary>
		public static int GetAccountID (int userID, DBConnection conn)
		{
			DBCommand cmd = conn.CreateDBCommand ("");
			cmd.CommandText = string.Format (
				@"  SELECT F.ParentID 
                    FROM {0} AS F, {0} AS U 
                    WHERE U.ParentID = F.ItemID AND U.ItemID = ?", "tsItems");

			cmd.AddParameter ("U.ItemID", userID);
			object accountID = cmd.ExecuteScalar ();
			if (accountID == null) 
			{
				TSLogger.LogData ("TeamServer.Data.UserTriggers", string .Format ("Could not find account for the userID = {0}", userID ));
				return 0;
			}
			return Convert.ToInt32 (accountID);
		}

		/// <summary>
		/// A user with no tsUsers row is reported as not disabled.
		/// </summary>
		public static bool UserDisabled (int userID, DBConnection conn)
		{
			DBCommand cmd = conn.CreateDBCommand ("");
			cmd.CommandText = string.Format (
				@"  SELECT U.AccountDisabled
                    FROM {0} AS U 
                    WHERE U.ItemID = ?", "tsUsers");

			cmd.AddParameter ("U.ItemID", userID);
			object res = cmd.ExecuteScalar ();
			if (res == null)
				return false;

			return Convert.ToBoolean (res);
		}

		//This is being done to validate client CALs in case of terminal session usage.
		private void CheckUsersLicenses()
		{
			// First the enabled users are counted. The client access license must then exist and
			// be valid, and an invalid trial license is reported as expired. For Enterprise and
			// Trial licenses a LicenseCount above 0 caps the count: a count of 10 allows 10
			// enabled users and rejects 11, while 0 means no cap. Accounts other than
			// RootAccountID repeat the existence, validity and cap checks against the account
			// license.
			int usersCount = 0;
			
			//FB33132 - COUNT ONLY ENABLED USERS
			usersCount = CountEnabledUsers ();
				
			if (DBConnection.ClientAccessLicense == null) 
				throw new ApplicationLicenseVerificationFailedException("No valid Client Access License found.");

			if ( !((License)DBConnection.ClientAccessLicense).IsValid)
			{
				if (((License)DBConnection.ClientAccessLicense).ModeType != License.LicenseModeTypeEnum .Trial)
					throw new ApplicationLicenseVerificationFailedException("No valid Client Access License found.");

				throw new ApplicationLicenseVerificationFailedException("Trial license has expired.");
			}
			
			if (((License)DBConnection.ClientAccessLicense).ModeType == License.LicenseModeTypeEnum .Enterprise
				|| ((License)DBConnection.ClientAccessLicense).ModeType == License.LicenseModeTypeEnum .Trial)
				if (((License)DBConnection.ClientAccessLicense).LicenseCount > 0 &&
					usersCount > ((License)DBConnection.ClientAccessLicense).LicenseCount)
					throw new ApplicationLicenseVerificationFailedException("Users limit was exceeded.");
			
			if (DBConnection.CurrentAccount != RootAccountID)
			{
				if (DBConnection.AccountLicense == null ) 
					throw new ApplicationLicenseVerificationFailedException("No valid Account License found.");

				if ( !((License)DBConnection.AccountLicense).IsValid)
				{
					if (((License)DBConnection.AccountLicense).ActivationInfo .HasExpired)
					{
						throw new ApplicationLicenseVerificationFailedException("Account license has expired.");
					}
					throw new ApplicationLicenseVerificationFailedException("No valid Account License found.");
				}
				if (((License)DBConnection.AccountLicense).LicenseCount > 0 &&
					usersCount > ((License)DBConnection.AccountLicense).LicenseCount)
					throw new ApplicationLicenseVerificationFailedException("You cannot create a new user, as users' limit for {0}your Service Account has been exceeded.");
			}
		}

		/// <summary>
		/// All users are disabled first and AdministratorUserID is re-enabled second; the order
		/// matters, since the first statement has no WHERE clause and would otherwise leave the
		/// administrator disabled.
		/// </summary>
		public void DisableAllUsers ()
		{
			DBCommand cmd = conn.CreateDBCommand (this.sqlDisableAllUsers);
			cmd.AddParameter ("AccountDisabled", 1);
			cmd.ExecuteNonQuery ();

			cmd = conn.CreateDBCommand (this.sqlDisableAllUsers + " WHERE ItemID = ? ");
			cmd.AddParameter ("AccountDisabled", 0);
			cmd.AddParameter ("ItemID", AdministratorUserID);
			cmd.ExecuteNonQuery();
		}

		/// <summary>
		/// Counts enabled, unexpired users of DBConnection.CurrentAccount as of the current local
		/// time.
		/// </summary>
		public int CountEnabledUsers ()
		{
			DBCommand cmd = conn.CreateDBCommand (this.sqlEnabledUsersCount);
			cmd.AddParameter ("AccountExpirationDate", DateTime.Now);
			cmd.AddParameter ("FI.ParentID", DBConnection .CurrentAccount);
			return (int)cmd.ExecuteScalar ();
		}


	}
}
