/*
 * Extends the container triggers for user-group items with membership and group-lookup queries.
 * Deleting a group refuses item 101, clears the group's permissions and recalculates them for its
 * members, and OnDelete removes its membership rows. Adding members skips users already in the
 * group and merges permissions afterwards. Group lookups find an account's group of a given
 * UserGroupType, and the last-administrator checks count only members whose accounts are enabled
 * and unexpired. SQL is written with '?' placeholders and passed through GetNormalizedCommandText
 * with the parameter names in order before the parameters are bound.
 */
using System;
using System.Collections;
using System.Data;
using TeamServer.Classes.Factory;
using TeamServer.Configuration;
using TeamServer.Interfaces;
namespace TeamServer.Data
{
	public class UserGroupTriggers : ContainerTriggers
	{
		private const string selectGroupByType = "SELECT I.ItemID FROM tsUserGroups AS UG, tsItems AS I  WHERE I.ParentID = ? AND UG.GroupType = ? AND I.ItemID = UG.ItemID";

		private const string selectAllGroups = " SELECT I.ItemID FROM tsUserGroups AS UG, tsItems AS I  WHERE I.ParentID = ? AND I.ItemID = UG.ItemID";

		private const string selectAllUsers = "SELECT UserID FROM tsUserInGroups WHERE GroupID = ?";

		/// <summary>
		/// Counts members of a group whose account is not disabled and whose expiration date is
		/// unset or later than the database's current time.
		/// </summary>
		private static readonly string sqlAdminCount = string.Format("  SELECT COUNT(*) AS AdminsCount\r\n                FROM {0} UIG, {1} U\r\n                WHERE GroupID = ? \r\n                    AND (U.AccountExpirationDate > getDate() OR U.AccountExpirationDate is NULL )\r\n                    AND U.AccountDisabled = 0 AND U.ItemID = UIG.UserID", "tsUserInGroups", "tsUsers");

		/// <summary>
		/// Finds groups of a given type whose parent item has the given ClassID and is listed in
		/// tsTree under the given ancestor.
		/// </summary>
		private static readonly string selectGroupsByTypeRecursive = string.Format("  SELECT UI.ItemID FROM {0} AS UG, {1} AS UI, {1} AS AI, {2} AS T\r\n                WHERE \r\n                T.AncestorID = ? AND T.ItemID = AI.ItemID AND AI.ClassID = ? AND\r\n                UI.ParentID = AI.ItemID AND UG.ItemID = UI.ItemID AND UG.GroupType = ?", "tsUserGroups", "tsItems", "tsTree");

		private UserTriggers userTriggers;

		private DBCommand cmdCheckUserInGroup;

		private DBCommand cmdGetUserGroupByType;

		/// <summary>
		/// The nested UserTriggers is created once and is given this trigger's current Connection
		/// on every access, so its queries run on the same connection.
		/// </summary>
		protected UserTriggers UserTriggers
		{
			get
			{
				if (this.userTriggers == null)
				{
					this.userTriggers = new UserTriggers("tsUsers");
				}
				this.userTriggers.Connection = this.Connection;
				return this.userTriggers;
			}
		}

		public UserGroupTriggers(string table)
			: base(5, table)
		{
		}

		public UserGroupTriggers(DBConnection conn, string table)
			: base(conn, 5, table)
		{
		}

		/// <summary>
		/// Item 101 is refused outright. For any other group, its permissions are cleared first,
		/// and only then is each member's effective permission set recalculated.
		/// </summary>
		public override void BeforeDelete(int ItemID)
		{
			if (ItemID == 101)
			{
				throw new Exception("Administrator group cannot be deleted.");
			}
			base.PermissionAdapter.ClearPermissions(ItemID);
			DataTable table = base.PermissionAdapter.GetUsersForGroup(ItemID);
			foreach (DataRow row in table.Rows)
			{
				base.PermissionAdapter.RecalculateEffectivePermissions((int)row["UserID"], ItemID);
			}
		}

		public override DataRow BeforeInsert(DataRow row, DataTable updatedTable)
		{
			DataRow dataRow = base.BeforeInsert(row, updatedTable);
			// A DBNull GroupType reads as 0, so it falls into the coercion below, as does a value
			// such as 107.
			int num = row["GroupType"] == DBNull.Value ? 0 : Convert.ToInt32(row["GroupType"]);
			// A missing GroupType or one outside 101 to 106 is coerced to General on both the source row and the
			// returned row.
			if (num < 101 || num > 106)
			{
				row["GroupType"] = UserGroupType.General;
				if (!dataRow.Table.Columns.Contains("GroupType"))
				{
					dataRow.Table.Columns.Add("GroupType", row.Table.Columns["GroupType"].DataType);
				}
				dataRow["GroupType"] = row["GroupType"];
			}
			return dataRow;
		}

		/// <summary>
		/// A null or DBNull count means the user is not a member.
		/// </summary>
		public bool UserBelongsToGroup(int userID, int groupID)
		{
			string commandText = $"SELECT COUNT(*) FROM {"tsUserInGroups"} WHERE UserID = ? AND GroupID = ?";
			commandText = this.Connection.GetNormalizedCommandText(commandText, "@UserID,@GroupID");
			DBCommand dBCommand = this.Connection.CreateDBCommand(commandText);
			dBCommand.AddParameter("@UserID", userID);
			dBCommand.AddParameter("@GroupID", groupID);
			object obj = dBCommand.ExecuteScalar();
			return obj != null && obj != DBNull.Value && Convert.ToInt32(obj) > 0;
		}

		public ArrayList UserBelongsToGroups(int userID, ArrayList groupsList)
		{
			int[] array = new int[groupsList.Count];
			groupsList.CopyTo(array);
			string commandText = $"SELECT GroupID FROM {"tsUserInGroups"} WHERE UserID = ? AND GroupID IN ({DBCommand.In2Parameters(ref array, "@ID")})";
			commandText = this.Connection.GetNormalizedCommandText(commandText, "@UserID");
			this.cmdCheckUserInGroup = this.Connection.CreateDBCommand(commandText);
			this.cmdCheckUserInGroup.AddParameter("@UserID", userID);
			this.cmdCheckUserInGroup.AddInParameters(ref array, "@ID");
			ArrayList arrayList = this.cmdCheckUserInGroup.ExecuteScalarReader(CommandBehavior.Default);
			return arrayList;
		}

		/// <summary>
		/// Looks up the account's group of the given type whose stored revision equals its item's
		/// revision, then tests membership in it; a null lookup result converts to group 0.
		/// </summary>
		public bool UserBelongsToGroup(int userID, int accountID, UserGroupType type)
		{
			string commandText = $"SELECT I.ItemID FROM {"tsUserGroups"} AS UG, {"tsItems"} AS I\r\n                        WHERE UG.ItemID = I.ItemID AND UG.Revision = I.Revision \r\n                            AND UG.GroupType = ? AND I.ParentID = ? ";
			commandText = this.Connection.GetNormalizedCommandText(commandText, "@GroupType,@ParentID");
			this.cmdGetUserGroupByType = this.Connection.CreateDBCommand(commandText);
			this.cmdGetUserGroupByType.AddParameter("@GroupType", (int)type);
			this.cmdGetUserGroupByType.AddParameter("@ParentID", accountID);
			int groupID = Convert.ToInt32(this.cmdGetUserGroupByType.ExecuteScalar());
			return this.UserBelongsToGroup(userID, groupID);
		}

		/// <summary>
		/// Returns the distinct groups of the user that sit directly under the current account; the
		/// user's own parent item must also be a direct child of that account. The IDs are
		/// formatted into the SQL text, not bound as parameters.
		/// </summary>
		public ArrayList UserBelongsToGroups(int userID)
		{
			string commandText = string.Format("  SELECT DISTINCT UIG.GroupID\r\n                        FROM {0} AS UIG, {1} AS UI, {1} AS FI, {1} AS GI\r\n                        WHERE UIG.UserID = UI.ItemID \r\n\t                        AND UI.ParentID = FI.ItemID \r\n\t                        AND FI.ParentID = {2} \r\n\t                        AND UIG.GroupID = GI.ItemID\r\n\t                        AND GI.ParentID = {2}\r\n\t                        AND UIG.UserID = {3} ", "tsUserInGroups", "tsItems", this.Connection.CurrentAccount, userID);
			DBCommand dBCommand = this.Connection.CreateDBCommand(commandText);
			return dBCommand.ExecuteScalarReader(CommandBehavior.Default);
		}

		/// <summary>
		/// Uses group 101 for account 1 and the account's Administrator group otherwise. Returns
		/// true only when the user is in that group and not disabled, and the active-member count
		/// is at most 1; for example, two enabled administrators make it false.
		/// </summary>
		public bool UserIsLastAdmin(int userID)
		{
			int accountID = this.UserTriggers.GetAccountID(userID);
			int num = 101;
			if (accountID != 1)
			{
				num = this.GetGroupByType(accountID, UserGroupType.Administrator);
			}
			if (!this.UserBelongsToGroup(userID, num))
			{
				return false;
			}
			if (this.UserTriggers.UserDisabled(userID))
			{
				return false;
			}
			int num2 = this.UsersCountInGroup(num);
			if (num2 > 1)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Counts through sqlAdminCount, so disabled and expired members are left out of the
		/// result.
		/// </summary>
		public int UsersCountInGroup(int groupID)
		{
			string commandText = sqlAdminCount;
			commandText = this.Connection.GetNormalizedCommandText(commandText, "@GroupID");
			DBCommand dBCommand = this.Connection.CreateDBCommand(commandText);
			dBCommand.AddParameter("@GroupID", groupID);
			return (int)dBCommand.ExecuteScalar();
		}

		public int GetGroupType(int groupID)
		{
			string commandText = $"SELECT GroupType FROM {"tsUserGroups"} WHERE ItemID = ?";
			commandText = this.Connection.GetNormalizedCommandText(commandText, "@ItemID");
			DBCommand dBCommand = this.Connection.CreateDBCommand(commandText);
			dBCommand.AddParameter("@ItemID", groupID);
			return Convert.ToInt32(dBCommand.ExecuteScalar());
		}

		public bool BeforeInsertUserToGroup(int groupID, int userID)
		{
			return !this.UserBelongsToGroup(userID, groupID);
		}

		public void BeforeInsertUserToGroup(DataTable table)
		{
			foreach (DataRow row in table.Rows)
			{
				// An Added row whose user is already in the group is accepted and becomes
				// unchanged, so it is not inserted again. Rows for new members stay Added.
				if (row.RowState != DataRowState.Deleted && row.RowState == DataRowState.Added && !this.BeforeInsertUserToGroup((int)row["GroupID"], (int)row["UserID"]))
				{
					row.AcceptChanges();
				}
			}
		}

		/// <summary>
		/// Merges permissions for every row of the table, whatever its row state.
		/// </summary>
		public void AfterInsertUserToGroup(DataTable table)
		{
			foreach (DataRow row in table.Rows)
			{
				this.AfterInsertUserToGroup((int)row["userID"], (int)row["GroupID"]);
			}
		}

		public void AfterInsertUserToGroup(int userID, int groupID)
		{
			this.PermissionAdapter.MergeUserPermissions(userID, groupID);
		}

		/// <summary>
		/// Throws LastAdminException only when the user is an enabled member, the group's
		/// active-member count is exactly 1, and the group is the Administrator group of the user's
		/// account. Every other removal passes.
		/// </summary>
		public void BeforeRemoveUserFromGroup(int userID, int groupID)
		{
			if (this.UserGroupTriggers.UserBelongsToGroup(userID, groupID) && !this.UserTriggers.UserDisabled(userID) && this.UserGroupTriggers.UsersCountInGroup(groupID) == 1)
			{
				int accountID = this.UserTriggers.GetAccountID(userID);
				int groupByType = this.UserGroupTriggers.GetGroupByType(accountID, UserGroupType.Administrator);
				if (groupByType == groupID)
				{
					throw new LastAdminException("Cannot remove the last user from the administrators user group.");
				}
			}
		}

		public void AfterRemoveUserFromGroup(int userID, int groupID)
		{
			this.PermissionAdapter.RecalculateEffectivePermissions(userID, groupID);
		}

		/// <summary>
		/// Removes every membership row of the deleted group.
		/// </summary>
		public override void OnDelete(int ItemID)
		{
			string commandText = "DELETE FROM tsUserInGroups WHERE GroupID = ?";
			commandText = this.Connection.GetNormalizedCommandText(commandText, "@GroupID");
			DBCommand dBCommand = this.Connection.CreateDBCommand(commandText);
			dBCommand.AddParameter("@GroupID", ItemID);
			dBCommand.ExecuteNonQuery();
		}

		/// <summary>
		/// Returns the ItemID of the first matching group, or 0 when the query yields null.
		/// </summary>
		public int GetGroupByType(int accountID, UserGroupType groupType)
		{
			string commandText = selectGroupByType;
			commandText = this.Connection.GetNormalizedCommandText(commandText, "@ParentID,@GroupType");
			DBCommand dBCommand = this.Connection.CreateDBCommand(commandText);
			dBCommand.AddParameter("@ParentID", accountID);
			dBCommand.AddParameter("@GroupType", (int)groupType);
			object obj = dBCommand.ExecuteScalar();
			if (obj == null)
			{
				return 0;
			}
			int result = Convert.ToInt32(obj);
			return result;
		}

		/// <summary>
		/// Collects all groups of the type under items with ClassID 21 found below accountID in
		/// tsTree.
		/// </summary>
		public ArrayList GetGroupsByTypeRecursive(int accountID, UserGroupType groupType)
		{
			string commandText = UserGroupTriggers.selectGroupsByTypeRecursive;
			commandText = this.Connection.GetNormalizedCommandText(commandText, "@AncestorID,@ClassID,@GroupType");
			DBCommand dBCommand = this.Connection.CreateDBCommand(commandText);
			dBCommand.AddParameter("@AncestorID", accountID);
			dBCommand.AddParameter("@ClassID", 21);
			dBCommand.AddParameter("@GroupType", (int)groupType);
			ArrayList arrayList = dBCommand.ExecuteScalarReader(CommandBehavior.Default);
			return arrayList;
		}

		public ArrayList GetAllGroups(int accountID)
		{
			string commandText = " SELECT I.ItemID FROM tsUserGroups AS UG, tsItems AS I  WHERE I.ParentID = ? AND I.ItemID = UG.ItemID";
			commandText = this.Connection.GetNormalizedCommandText(commandText, "@ParentID");
			DBCommand dBCommand = this.Connection.CreateDBCommand(commandText);
			dBCommand.AddParameter("@ParentID", accountID);
			ArrayList arrayList = dBCommand.ExecuteScalarReader(CommandBehavior.Default);
			return arrayList;
		}

		public ArrayList GetAllUsers(int userGroupID)
		{
			string commandText = "SELECT UserID FROM tsUserInGroups WHERE GroupID = ?";
			commandText = this.Connection.GetNormalizedCommandText(commandText, "@GroupID");
			DBCommand dBCommand = this.Connection.CreateDBCommand(commandText);
			dBCommand.AddParameter("@GroupID", userGroupID);
			ArrayList arrayList = dBCommand.ExecuteScalarReader(CommandBehavior.Default);
			return arrayList;
		}
	}
}
