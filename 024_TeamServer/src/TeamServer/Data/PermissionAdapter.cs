/*
 * Reads and writes tsACL rows that link a user or group ID to an item through three masks:
 * AccessMask (granted directly), EffectiveAccessMask (merged in from groups) and DenyAccessMask.
 * Every query runs on the lazily created Connection. Most methods build their SQL twice, with
 * named @ parameters for SQL Server and positional ? markers otherwise, so parameters must be
 * added in the same order as the markers. When an item has no row of its own, lookups fall back to
 * its parent's row unless the item is a container. OptRecalculateUserPermissions brings group
 * rights to a user: it zeroes effective masks, ORs each group's masks back in through
 * MergeUserPermissions, then deletes rows left empty.
 */
using System;
using System.Data;
using System.Collections;

using System.Data.Common; 

using TeamServer.Configuration;
using TeamServer.Logger;


namespace TeamServer.Data
{
	/// <summary>
	/// Each instance keeps its own DBConnection and its own lazily built helpers. The only static
	/// members are the two SQL format strings, so instances share no mutable state.
	/// </summary>
	public class PermissionAdapter : IDisposable
	{
		#region queries definitions

		/// <summary>
		/// Format string with {0} for the user ID. The static constructor sets it once, and both
		/// GetSqlStringForDerivedTable overloads fill it in.
		/// </summary>
		private static string SqlDerivedTable;
		/// <summary>
		/// Format string with {0} for the user ID and {1} for a mask value.
		/// GetSqlStringForDerivedTable_PermittedItems fills it in.
		/// </summary>
		private static string SqlDerivedTable_PermittedItems;

		/// <summary>
		/// Runs once, before the class is first used. The TSPermissions flag values are read at
		/// that moment and written into the SQL text as plain numbers; no other code shown here
		/// assigns either string.
		/// </summary>
		static PermissionAdapter() 
		{
			// Builds the derived table of items a user may see, with the user ID left as {0} for
			// String.Format. The first branch takes items whose own ACL row for the user grants
			// Read, View or LocateItem. The second branch takes items whose parent's
			// row grants Read or LocateItem. Each bit is tested with integer division and %
			// rather than a bitwise AND. For example, with mask 6 and flag 2, 6 / 2 = 3 and
			// 3 % 2 = 1, so the bit is set. This works only while each flag is a
			// single power of two.
			SqlDerivedTable = " SELECT DISTINCT ACL.ItemID, ACL.AccessMask, ACL.AllowPermission, ACL.DenyPermission FROM " +
				"( " +
				"SELECT I.ItemID, A.AccessMask, A.AccessMask AS AllowPermission, A.DenyAccessMask AS DenyPermission" +
				" FROM tsItems I, tsACL A " +
				" WHERE I.ItemID = A.ItemID AND " +
                " (((ABS(A.AccessMask) / " + Convert.ToInt32(TSPermissions.Read) + ") % 2) = 1" +
                " OR " +
                " ((ABS(A.AccessMask) / " + Convert.ToInt32(TSPermissions.View) + ") % 2) = 1" +
                " OR " +
                " ((ABS(A.AccessMask) / " + Convert.ToInt32(TSPermissions.LocateItem) + ") % 2) = 1)" +
                " AND A.UserID = {0}   " + 


				" UNION " +
				"SELECT I.ItemID, A.AccessMask, A.AccessMask AS AllowPermission, A.DenyAccessMask AS DenyPermission" +
				" FROM tsItems I, tsACL A " +
				" WHERE I.ParentID = A.ItemID AND " +
			   "(((ABS(A.AccessMask) / " + Convert.ToInt32(TSPermissions.Read) + ") % 2) = 1 "+
			    " OR ((ABS(A.AccessMask) / " + Convert.ToInt32(TSPermissions.LocateItem) + ") % 2) = " + "1 )" +
				" AND A.UserID = {0} and not exists (SELECT II.ItemID " +
										"FROM tsItems II, tsACL AA " +
										"WHERE (II.ItemID = I.ItemID and AA.ItemID = I.ItemID) ) " +
			") AS ACL ";

			// {0} is the user ID and {1} is the numeric value of the requested mask. Both are
			// written into the SQL text by String.Format, not bound as parameters. The second
			// branch joins tsUserInGroups on A.UserID = G.GroupID and filters on the member G.UserID = {0}.
			SqlDerivedTable_PermittedItems = 
                "SELECT DISTINCT ItemID FROM ( " +
                "SELECT A.ItemID FROM tsACL A WHERE (A.UserID = {0}) AND ((abs(A.AccessMask) / {1}) % 2) " +
                "UNION SELECT A.ItemID FROM tsACL A INNER JOIN tsUserInGroups G ON A.UserID = G.GroupID WHERE G.UserID = {0} AND ((abs(A.AccessMask) / {1}) % 2) ) AS ACL";
		}

		#endregion

		#region properties

		/// <summary>
		/// Stays null until Connection is first read, unless the second constructor or the setter
		/// supplies a connection.
		/// </summary>
		DBConnection conn = null;
		/// <summary>
		/// Every query in this class runs on this connection. Its DbClient picks the SQL dialect,
		/// and its CurrentUserID and CurrentAccount drive the permission checks. The first read
		/// calls DBConnection.GetConnection.
		/// </summary>
		public DBConnection Connection
		{
			get
			{ 
				if (conn == null) 
					conn = DBConnection.GetConnection();
                return conn;
            }
			// Assigning null makes the next read fetch a connection from
			// DBConnection.GetConnection again.
			set
			{
				conn = value;
			}
		}

		DbDataAdapterHelper dataAdapterHelper = null;
		/// <summary>
		/// Created on first use and kept for the life of the instance. Every FillDataTable and
		/// UpdateDataTable call in this class goes through it.
		/// </summary>
		private DbDataAdapterHelper DataAdapterHelper
		{
			get
			{
				if (dataAdapterHelper == null)
				{
					dataAdapterHelper = new DbDataAdapterHelper();
				}
				
				return dataAdapterHelper;
			}
		}

		UserTriggers userTriggers = null;
		/// <summary>
		/// Built on first use for the Users table name, then reused.
		/// </summary>
		protected UserTriggers UserTriggers
		{
			get
			{
				if (userTriggers == null)
				{
					userTriggers = new UserTriggers(TSTableNames.Users);
				}
				return userTriggers;
			}
		}

		UserGroupTriggers userGroupTriggers = null;
		/// <summary>
		/// Built on first use. The recalculation methods reassign its Connection before each use,
		/// so group lookups run on this adapter's connection.
		/// </summary>
		protected UserGroupTriggers UserGroupTriggers
		{
			get
			{
				if (userGroupTriggers == null)
				{
					userGroupTriggers = new UserGroupTriggers(TSTableNames.UserGroups);
				}
				return userGroupTriggers;
			}
		}

		#endregion

		#region constructor & implementation of "IDisposable"

		/// <summary>
		/// Leaves conn null, so Connection fetches a connection on first use.
		/// </summary>
		public PermissionAdapter()
		{
		}
		
		/// <summary>
		/// All queries use the given connection. A null argument behaves like the parameterless
		/// constructor.
		/// </summary>
		public PermissionAdapter(DBConnection conn)
		{
			this.conn = conn;
		}

		/// <summary>
		/// Does no work. The connection and the helpers created here are neither closed nor
		/// released by this method.
		/// </summary>
		public void Dispose()
		{
			// nothing to clear
		}

		#endregion

		/// <summary>
		/// Slot positions in the arrays built by the private GetFullPermissions. Access holds
		/// AccessMask, Effective holds EffectiveAccessMask, and Deny holds the bitwise complement
		/// of DenyAccessMask.
		/// </summary>
		public enum FullPermissionsIndices
		{
			Access = 0,
			Effective = 1,
			Deny = 2
		}

		#region AddPermissions

		/// <summary>
		/// Delegates with a deny mask of 0, so the whole access mask is granted.
		/// </summary>
		public int AddPermissions(int userID, int itemID, TSPermissions accessMask)
		{
			return AddPermissions(userID, itemID, accessMask, 0);
		}
		/// <summary>
		/// Tries UpdatePermissions first and inserts only when no row for this user and item was
		/// changed. Returns 1 after a successful update; otherwise returns the row count of the
		/// insert.
		/// </summary>
		public int AddPermissions(int userID, int itemID, TSPermissions accessMask, TSPermissions denyMask)
		{
			if (UpdatePermissions(userID, itemID, (int) accessMask, (int) denyMask) == 0)
				return AddPermissions(userID, itemID, (int) accessMask);
			else
				return 1;
		}

		public void AddInheritedPermissionsToChildren(int userID, int parentID, int accessMask, DataTable groupTable)
		{
			AddInheritedPermissionsToChildren(userID, parentID, accessMask, 0, groupTable);
		}
		public void AddInheritedPermissionsToChildren(int userID, int parentID, int accessMask, int denyMask, DataTable groupTable)
		{
		}

		public void AddInheritedPermissions(int itemID, int parentID)
		{
		}

		#endregion

		#region setpermissions
		/// <summary>
		/// Delegates with a deny mask of 0.
		/// </summary>
		public void SetPermissions(int userID, int itemID, TSPermissions accessMask)
		{
			SetPermissions(userID, itemID, accessMask, 0);
		}
		/// <summary>
		/// Acts only for the logged-in user; any other userID returns without writing. The
		/// requested mask is ORed with the current effective permissions, so this overload can add
		/// rights but never remove them, and it always recurses. Example: effective 4 and a request
		/// of 1 store 5.
		/// </summary>
		public void SetPermissions(int userID, int itemID, TSPermissions accessMask, TSPermissions denyMask)
		{
			if (userID != Connection.CurrentUserID)
				return;
			TSPermissions oldPermissions = (TSPermissions)GetEffectivePermissions(Connection.CurrentUserID, itemID);
			
			SetPermissions(userID, itemID, accessMask | oldPermissions, denyMask, true);
		}
		/// <summary>
		/// Writes directly, with no current-user check and no merging with the old rights.
		/// </summary>
		public void SetPermissions(int userID, int itemID, TSPermissions accessMask, TSPermissions denyMask, bool recursive)
		{
			UpdateUserPermissions(userID, itemID, accessMask, denyMask, recursive);
		}

		#endregion

		#region updatepermissions

		/// <summary>
		/// Always returns 1, whether the row was updated or inserted.
		/// </summary>
		public int UpdateUserPermissions(int userID, int itemID, TSPermissions accessMask, TSPermissions denyMask, bool recursive)
		{
			UpdatePermissionsForUser(userID, itemID, (int) accessMask, (int) denyMask, recursive);
			return 1;
		}

		/// <summary>
		/// Walks the item's ancestors from the highest ID down. An ancestor is cleared when it
		/// holds nothing but View (optionally marked inherited) and the user has no
		/// non-zero AccessMask on any of its descendants.
		/// </summary>
		void DeleteParentViewPermissions(int userID, int itemID)
		{
			string sql;
			// Get the ancestors list ordered by id (in descending order)
			if (Connection.DbClient == DbClient.SqlServer)
				sql = " SELECT AncestorID FROM tsTree WHERE ItemID = @ItemID ORDER BY AncestorID DESC";
			else
				sql = " SELECT AncestorID FROM tsTree WHERE ItemID = ? ORDER BY AncestorID DESC";

			// The ancestor list is filled once before the loop. Any row whose AncestorID is the
			// item itself is skipped inside the loop.
			DBCommand cmd = Connection.CreateDBCommand(sql);
			cmd.AddParameter("@ItemID", itemID);
			DataTable ancestors = new DataTable("AncestorIDs");
			DataAdapterHelper.FillDataTable(ancestors, cmd, Connection);
			cmd.Dispose(); cmd = null;

			// now we check to see if we can remove read perm from parents
			if (Connection.DbClient == DbClient.SqlServer)
				sql = @"SELECT COUNT(*) FROM tsACL ACL, tsTree T WHERE T.AncestorID = @AncestorID AND T.ItemID = ACL.ItemID AND ACL.UserID = @UserID AND ACL.AccessMask <> 0 AND T.ItemID <> T.AncestorID";
			else
				sql = @"SELECT COUNT(*) FROM tsACL ACL, tsTree T WHERE T.AncestorID = ? AND T.ItemID = ACL.ItemID AND ACL.UserID = ? AND ACL.AccessMask <> 0 AND T.ItemID <> T.AncestorID";


			// Built once and reused for every ancestor. Only the first parameter changes per pass,
			// and the itemID given here is overwritten before the first run. The query counts the
			// user's non-zero rows strictly below the ancestor.
			DBCommand checkPermCmd = Connection.CreateDBCommand(sql);
			checkPermCmd.AddParameter("@AncestorID", itemID);
			checkPermCmd.AddParameter("@UserID", userID);

			int itemToCheck;
			TSPermissions parentPermissions;
			foreach (DataRow ancestorRow in ancestors.Rows)
			{
				itemToCheck = Convert.ToInt32(ancestorRow[0]);

										 
				if (itemToCheck == itemID)
					continue;

				// GetPermissions returns 0 for anyone but the logged-in user. For an ancestor
				// without its own row, it reads the parent's AccessMask unless the ancestor is a
				// container.
				parentPermissions = (TSPermissions)GetPermissions(userID, itemToCheck);

				// Only an exact match counts. Any other bit, such as Read, keeps the
				// ancestor's row as it is.
				if (parentPermissions == TSPermissions.View || (TSPermissions.View | TSPermissions.ByParent) == parentPermissions)
				{
					checkPermCmd.Parameter(0).Value = itemToCheck;
					// A count of zero means no descendant row needs the ancestor. Its AccessMask
					// is then set to 0 without recursion, and a row holding 0 is inserted if none
					// exists.
					if (Convert.ToInt32(checkPermCmd.ExecuteScalar()) == 0)
					{
						SetPermissions(userID, itemToCheck, 0, 0, false);
					}
				}
			}

			checkPermCmd.Dispose(); checkPermCmd = null;

			ancestors.Clear(); ancestors.Dispose(); ancestors = null;
		}
		
		/// <summary>
		/// Delegates with a deny mask of 0.
		/// </summary>
		public int UpdateUserGroupPermissions(int userGroupID, int itemID, TSPermissions accessMask)
		{			
			return UpdateUserGroupPermissions(userGroupID, itemID, accessMask, 0);
		}

		public int UpdateUserGroupPermissions(int userGroupID, int itemID, TSPermissions accessMask, TSPermissions denyMask)
		{
			return 0;
		}


		#endregion

		#region	RecalculateEffectivePermissions

		// used to recalculate users effective permissions
		public void RecalculateEffectivePermissions(int userID, int exceptGroupID, int itemID)
		{

		}
		
		public void RecalculateEffectivePermissions(int userID, int addGroupID)
		{


		}

		/// <summary>
		/// Rebuilds the user's effective masks under the current account in three steps that must
		/// run in order: zero EffectiveAccessMask, OR every group's masks back in, then delete rows
		/// left empty. Zeroing must come first because MergeUserPermissions only ORs bits in, so a
		/// right lost by leaving a group would otherwise remain.
		/// </summary>
		public void OptRecalculateUserPermissions(int userID)
		{
			string sql;
			if (Connection.DbClient == DbClient.SqlServer)
			{
				// Resets only rows on items of the UserGroup class that tsTree lists under
				// Connection.CurrentAccount. All other rows keep their effective mask, and the
				// merge still ORs into them.
				sql = @"UPDATE {0} SET EffectiveAccessMask = 0 FROM {1} AS I, {2} AS T
                    WHERE {0}.UserID = @UserID AND I.ItemID = {0}.ItemID AND I.ClassID = @ClassID AND T.ItemID = I.ItemID AND T.AncestorID = @AncestorID";				
			}
			else
			{
				sql = @"UPDATE {0} SET EffectiveAccessMask = 0 FROM {1} AS I, {2} AS T
                    WHERE {0}.UserID = ? AND I.ItemID = {0}.ItemID AND I.ClassID = ? AND T.ItemID = I.ItemID AND T.AncestorID = ?";		
			}
			// Only the table names are formatted into the text; the IDs stay bound parameters.
			sql = string.Format(sql, TSTableNames.ACL, TSTableNames.Items, TSTableNames.Tree);

			DBCommand cmd = Connection.CreateDBCommand(sql);
			cmd.AddParameter("@UserID", userID);
			cmd.AddParameter("@ClassID", (int)TSObjectKind.UserGroup);
			// Parameters are added in the order of the ? markers: user, class, ancestor.
			cmd.AddParameter("@AncestorID", Connection.CurrentAccount);
			
			cmd.ExecuteNonQuery();

			
			// Points the triggers at this adapter's connection before the membership lookup.
			this.UserGroupTriggers.Connection = Connection;
			ArrayList userGroups = UserGroupTriggers.UserBelongsToGroups(userID);
			foreach (int groupID in userGroups)
			{
				MergeUserPermissions(userID, groupID);
			}

			// Deletes rows left with no rights, together with the inherited-only empty rows
			// beneath them.
			DeleteEmptyPermissions(userID);
		}

		/// <summary>
		/// Runs the same three steps as the one-argument overload, but zeroes only this item's row
		/// before merging all of the user's groups again.
		/// </summary>
		public void OptRecalculateUserPermissions(int userID, int itemID)
		{
			string sql;
			if (Connection.DbClient == DbClient.SqlServer)
			{
				sql = "UPDATE {0} SET EffectiveAccessMask = 0 WHERE UserID = @UserID AND ItemID = @ItemID";
			}
			else
			{
                sql = "UPDATE {0} SET EffectiveAccessMask = 0 WHERE UserID = ? AND ItemID = ?";
			}
			// Table name formatted into the text; the user and item stay bound parameters.
			sql = string.Format(sql, TSTableNames.ACL);

			DBCommand cmd = Connection.CreateDBCommand(sql);
			cmd.AddParameter("@UserID", userID);
			cmd.AddParameter("@ItemID", itemID);
			
			cmd.ExecuteNonQuery();

			
			this.UserGroupTriggers.Connection = Connection;
			ArrayList userGroups = UserGroupTriggers.UserBelongsToGroups(userID);
			foreach (int groupID in userGroups)
			{
				MergeUserPermissions(userID, groupID);
			}

			DeleteEmptyPermissions(userID);
		}

		/// <summary>
		/// Copies one group's rights into a user's EffectiveAccessMask. Phase one loads every item
		/// in the subtrees of items the group has rows on, plus the group's row where one exists.
		/// It resolves each item's mask as its own AccessMask or else the mask already resolved for
		/// its parent. Phase two loads the user's rows, ORs each resolved mask into them or adds
		/// new rows, and saves everything in one adapter update.
		/// </summary>
		public void MergeUserPermissions(int userID, int userGroupID)
		{
			DbDataAdapter adapter = Connection.CreateDataAdapter();
			
			string groupSql;
			if (Connection.DbClient == DbClient.SqlServer)
			{
                // Limits items to the listed ClassID values. The outer join leaves AccessMask null
                // where the group has no row, and the tsTree ancestor at AncestorLevel 1 is
                // returned as AccountID. Sorting by ParentID does not guarantee parents before
                // children, which is why the loop below may skip a row and return to it.
                groupSql = @"SELECT II.ItemID, I.ParentID, I.[Name], A.AccessMask, A.EffectiveAccessMask, A.DenyAccessMask,
                        T.AncestorID AS AccountID
                    FROM  ( SELECT DISTINCT T.ItemID
		                FROM {0} A inner JOIN {1} T ON A.ItemID = T.AncestorID, {2} AS I WHERE A.UserID = @UserID1 
                            AND I.ItemID = T.ItemID AND I.ClassID IN ( 3, 5, 21 ) ) AS II 
	                    LEFT OUTER JOIN {0} A ON A.ItemID = II.ItemID AND A.UserID = @UserID2
	                    INNER JOIN {2} I ON I.ItemID = II.ItemID
                    	INNER JOIN {1} T ON T.ItemID = I.ItemID AND T.AncestorLevel = 1
                    ORDER BY I.ParentID ASC";
			}
			else
			{
				groupSql = @"SELECT II.ItemID, I.ParentID, I.[Name], A.AccessMask, A.EffectiveAccessMask, A.DenyAccessMask,
                        T.AncestorID AS AccountID
                    FROM  ( SELECT DISTINCT T.ItemID
		                FROM {0} A inner JOIN {1} T ON A.ItemID = T.AncestorID, {2} AS I WHERE A.UserID = ? 
                            AND I.ItemID = T.ItemID AND I.ClassID IN ( 3, 5, 21 ) ) AS II 
	                    LEFT OUTER JOIN {0} A ON A.ItemID = II.ItemID AND A.UserID = ?
	                    INNER JOIN {2} I ON I.ItemID = II.ItemID
                    	INNER JOIN {1} T ON T.ItemID = I.ItemID AND T.AncestorLevel = 1
                    ORDER BY I.ParentID ASC";
			}

            groupSql = string.Format(groupSql, TSTableNames.ACL, TSTableNames.Tree, TSTableNames.Items);
			
			DBCommand cmd = Connection.CreateDBCommand(groupSql);
			// The same group ID fills both markers. The first selects the subtrees; the second
			// picks the group's row on each item.
			cmd.AddParameter("@UserID1", userGroupID);
			cmd.AddParameter("@UserID2", userGroupID);
			adapter.SelectCommand = cmd.Command;

			DataTable dtGroupPerm = new DataTable("GroupPermissions");
            DataAdapterHelper.FillDataTable(dtGroupPerm, adapter, Connection);

			int currentAwaitingItemID = 0;
			
			DataRow drGroupPerm = null;
			DataRow drTmpGroup;
			DataRow[] drGroupPermParents;
			// Maps an ItemID to a two-element array holding the resolved mask and the AccountID.
			Hashtable itemsWithUserPermissions = new Hashtable();
			int currentIndex = 0;
			int lastParentIDProcessed = 0;
			// Row count at the last inheritance step. It bounds how many consecutive skips mean
			// that no progress is possible.
			int lastRowCount = dtGroupPerm.Rows.Count;
			// Counts consecutive rows skipped without progress. Resolving a row resets it to 0.
			int sleepingIndex = 0;

			// Each pass either resolves and removes the row at currentIndex or steps past it.
			// Removing a row shifts the next one into the same index, so currentIndex advances
			// only on a skip. Example with rows in the order A (own mask 4), C (no row, parent B),
			// B (no row, parent A): A is stored; C is skipped; B takes 4 from A; the index wraps
			// to 0 and C takes 4 from B.
			while(dtGroupPerm.Rows.Count > 0)
			{
				drGroupPerm = dtGroupPerm.Rows[currentIndex];
								
				if (drGroupPerm["AccessMask"] is DBNull )
				{		
					
					currentAwaitingItemID = Convert.ToInt32(drGroupPerm["ItemID"]);
					lastParentIDProcessed = Convert.ToInt32(drGroupPerm["ParentID"]);

					// A child inherits its parent's resolved mask but keeps its own AccountID.
					if (itemsWithUserPermissions.ContainsKey(lastParentIDProcessed))
					{
						// Hashtable.Add throws ArgumentException when the ItemID is already
						// stored, so a repeated item in the result stops the merge.
						itemsWithUserPermissions.Add(currentAwaitingItemID, new int[]{((int[])itemsWithUserPermissions[lastParentIDProcessed])[0], Convert.ToInt32(drGroupPerm["AccountID"])});

						dtGroupPerm.Rows.Remove(drGroupPerm);

						sleepingIndex = 0;
						lastRowCount = dtGroupPerm.Rows.Count;

					}
					else
					{
						// The parent has not been resolved yet, so step past this row and retry it
						// on a later pass.
						sleepingIndex++;
						currentIndex++;
					}

				}
				else
				{
					// A row the group holds directly uses its own AccessMask, whatever its parent
					// holds.
					itemsWithUserPermissions.Add(Convert.ToInt32(drGroupPerm["ItemID"]), new int[]{Convert.ToInt32(drGroupPerm["AccessMask"]), Convert.ToInt32(drGroupPerm["AccountID"])});

					dtGroupPerm.Rows.Remove(drGroupPerm);
					
					sleepingIndex = 0;

				}

				// Wraps to the first row. Once the table is empty this also resets the index to 0,
				// just before the loop ends.
				if (currentIndex >= dtGroupPerm.Rows.Count)
				{
					currentIndex = 0;
				}

				// More consecutive skips than there were rows at the last inheritance means a full
				// pass made no progress. An item whose parent never resolves therefore ends the
				// merge with an exception instead of looping forever.
				if (sleepingIndex > lastRowCount)
				{
					throw new Exception("Lock detected. Could not recalculated user permissions.");
				}
			}
			

			string userSql;
			if (Connection.DbClient == DbClient.SqlServer)
			{
				userSql = string.Format("SELECT * FROM {0} WHERE UserID = @UserID", TSTableNames.ACL);
			}
			else
			{
                userSql = string.Format("SELECT * FROM {0} WHERE UserID = ?", TSTableNames.ACL);
			}

			// Reuses the same command for the user's rows, clearing its old parameters first.
			cmd.Parameters.Clear();
			cmd.CommandText = userSql;
			cmd.AddParameter("@UserID", userID);

			// The adapter's UpdateCommand, which is extended below, comes from this call.
			Connection.SetAdapterCommandsFromTable(adapter, TSTableNames.ACL);
			adapter.SelectCommand = cmd.Command;

			// add the UserID to the where clause
			if (Connection.DbClient == DbClient.SqlServer)
			{
				// The extra condition limits each update to the row whose UserID matches the
				// DataRow being saved.
				adapter.UpdateCommand.CommandText += @" AND UserID = @UserID2";
			}
			else
			{
				adapter.UpdateCommand.CommandText += @" AND UserID = ?";
			}
			
			// SourceColumn binds this parameter to the UserID column of each changed DataRow, so
			// it takes that row's value when the update runs.
			DbParameter p = adapter.UpdateCommand.CreateParameter();
			p.ParameterName = "@UserID2";
			p.DbType = DBCommand.ToDbType(typeof(int));
			p.SourceColumn = "UserID";
			adapter.UpdateCommand.Parameters.Add(p);

			DataTable currUserPermissions = new DataTable(TSTableNames.ACL);
			DataAdapterHelper.FillDataTable(currUserPermissions, adapter, Connection);

			foreach (int itemID in itemsWithUserPermissions.Keys)
			{
				// DataTable.Select searches the rows in memory, including rows added earlier in
				// this loop.
				drGroupPermParents = currUserPermissions.Select("ItemID = " + itemID);
				int[] currentPermise = (int[]) itemsWithUserPermissions[itemID];

				// The user has no row yet. The new row gets AccessMask 0, so the user holds the
				// item only through the group.
				if (drGroupPermParents == null || drGroupPermParents.Length == 0)
				{					
					drTmpGroup = currUserPermissions.NewRow();
					drTmpGroup["ItemID"] = itemID;
					drTmpGroup["UserID"] = userID;
					drTmpGroup["AccessMask"] = 0;
					drTmpGroup["EffectiveAccessMask"] = currentPermise[0];
					// -1 has every bit set, so ~DenyAccessMask is 0 and the (DenyAccessMask &
					// FullControl) test used when deleting empty rows matches.
					drTmpGroup["DenyAccessMask"] = -1;
					drTmpGroup["AccountID"] = currentPermise[1];
					currUserPermissions.Rows.Add(drTmpGroup);
				}
				else if (drGroupPermParents.Length == 1)
				{
					drTmpGroup = drGroupPermParents[0];
					// ORing keeps rights that came from other groups or earlier merges. Example:
					// effective 2 merged with a group mask of 4 gives 6.
					drTmpGroup["EffectiveAccessMask"] = Convert.ToInt32(drTmpGroup["EffectiveAccessMask"]) | currentPermise[0];
				}
				else
				{
					// More than one matching row stops the merge before anything is written.
					throw new Exception("More than one row on one user for one item. L'impossible??");
				}
			}

			// Sends every new and changed row in one adapter update, using the commands prepared
			// above.
			DataAdapterHelper.UpdateDataTable(currUserPermissions, adapter, Connection);

			adapter.Dispose(); adapter = null;
			cmd.Dispose(); cmd = null;
			dtGroupPerm.Clear(); dtGroupPerm.Dispose(); dtGroupPerm = null;
			currUserPermissions.Clear(); currUserPermissions.Dispose(); currUserPermissions = null;


		}

		#endregion

		#region DeletePermissions

		/// <summary>
		/// Removes the rows of every user and group on the item and returns how many rows were
		/// deleted.
		/// </summary>
		public int DeletePermissions(int itemID)
		{
			string sql;
			if (Connection.DbClient == DbClient.SqlServer)
			{
				sql = "DELETE FROM tsACL WHERE (ItemID = @ItemID)";
			}
			else
			{
				sql = "DELETE FROM tsACL WHERE (ItemID = ?)";
			}

			DBCommand cmd = Connection.CreateDBCommand(sql);
			cmd.AddParameter("@ItemID", itemID);
			int result = cmd.ExecuteNonQuery();

			cmd.Dispose(); cmd = null;

			return result;
		}

		/// <summary>
		/// Returns 0 without deleting when userID is not the logged-in user. Otherwise returns the
		/// number of rows deleted.
		/// </summary>
		public int DeletePermissions(int userID, int itemID)
		{	
			//only currentLoggedInUser can delete
			if (userID != Connection.CurrentUserID)
				return 0;

			// do the delete
			string sql;
			if (Connection.DbClient == DbClient.SqlServer)
			{
				sql = "DELETE FROM tsACL WHERE (ItemID = @ItemID) AND (UserID = @UserID)";
			}
			else
			{
				sql = "DELETE FROM tsACL WHERE (ItemID = ?) AND (UserID = ?)";
			}
		
			DBCommand cmd = Connection.CreateDBCommand(sql);
			cmd.AddParameter("@ItemID", itemID);
			cmd.AddParameter("@UserID", userID);
			int result = cmd.ExecuteNonQuery();

			cmd.Dispose(); cmd = null;

			return result;
		}

		#endregion

		#region	getpermissions

		/// <summary>
		/// Returns 0 for any user but the logged-in one. Otherwise returns the user's AccessMask on
		/// the item, falling back to the parent's for a non-container that has no row.
		/// </summary>
		public int GetPermissions(int userID, int itemID)
		{
			if (userID != Connection.CurrentUserID)
				return 0;
				
			return GetUserPermissions(userID, itemID);
		}

		/// <summary>
		/// Returns the three-slot array from the item's own row. For a non-container with no row,
		/// it returns the one-slot array from GetFullParentPermissions instead.
		/// </summary>
		public int[] GetFullPermissions(int userID, int itemID)
		{
			return GetFullUserPermissions(userID, itemID);
		}

		/// <summary>
		/// Looks up the item's ParentID and returns the effective permissions on that parent. A
		/// null scalar converts to 0, so a missing item leads to a query for ID 0.
		/// </summary>
		public int GetEffectiveParentPermissions(int userID, int itemID)
		{
			string getPermParentsSql = 
				" SELECT ParentID FROM tsItems AS I WHERE I.ItemID = ? ";
			// The SQL is written once with ? markers and handed to GetNormalizedCommandText along
			// with the parameter names, instead of keeping two dialect strings.
			getPermParentsSql = Connection.GetNormalizedCommandText(getPermParentsSql, "@ItemID");

			DBCommand cmd = Connection.CreateDBCommand(getPermParentsSql);
			cmd.AddParameter("@ItemID", itemID);
			int parentItemID = Convert.ToInt32(cmd.ExecuteScalar());
	
			return GetEffectivePermissions(userID, parentItemID);
		}

		/// <summary>
		/// Returns AccessMask | EffectiveAccessMask from the user's row on the item. For a
		/// non-container with no row, the parent's row is used instead. Example: AccessMask 4 and
		/// EffectiveAccessMask 2 give 6. When no row is found, deny stays 0 and the result is 0.
		/// </summary>
		public int GetEffectivePermissions(int userID, int itemID)
		{
			string sql = null;
			DBCommand cmd = null;
			int ret = 0;
			int accessMask = 0;
			int deny = 0;

			try
			{
				cmd = Connection.CreateDBCommand("");
				if (Connection.IsContainer(itemID))
				{

					// Containers are read from their own row only, with no parent fallback.
					sql = "SELECT AccessMask, EffectiveAccessMask FROM tsACL WHERE UserID = ? AND ItemID = ? ";
					sql = Connection.GetNormalizedCommandText(sql, "@UserID,@ItemID");

                    cmd.CommandText = sql;
					cmd.AddParameter("@UserID", userID);
					cmd.AddParameter("@ItemID", itemID);
				}
				else
				{					
					// OrderNr puts the item's own row ahead of its parent's, and only the first
					// row is read, so the parent's row counts only when the item has none.
					sql = @"SELECT AccessMask, EffectiveAccessMask, 1 AS OrderNr
                            FROM tsACL 
                            WHERE UserID = ? AND ItemID = ? 
                        UNION
                            SELECT AccessMask, EffectiveAccessMask, 2 AS OrderNr
                            FROM tsACL A, tsItems I 
						    WHERE A.UserID = ? AND A.ItemID = I.ParentID AND I.ItemID = ?
                        ORDER BY OrderNr ASC";

					sql = Connection.GetNormalizedCommandText(sql, "@UserID,@ItemID,@UserID2,@ItemID2");

					cmd.CommandText = sql;
					cmd.AddParameter("@UserID", userID);
					cmd.AddParameter("@ItemID", itemID);
					cmd.AddParameter("@UserID2", userID);
					cmd.AddParameter("@ItemID2", itemID);
				}

				DataTable result = null;

				try
				{
					result = new DataTable();
					int i = DataAdapterHelper.FillDataTable(result, cmd, Connection);

					if (i > 0)
					{
						DataRow r = result.Rows[0];

						accessMask = Convert.ToInt32(r[0]);
						ret = Convert.ToInt32(r[1]);
						// -1 has every bit set, so the AND below keeps every bit of the combined
						// mask.
						deny = -1;

					}
				}
				finally
				{
					if (result != null)
					{
						result.Clear();
						result.Dispose();
						result = null;
					}
				}
			}
			finally
			{
				if (cmd != null)
				{
					cmd.Dispose(); cmd = null;
				}
			}

			return (accessMask | ret) & deny;
		}

		#endregion

		#region GetDenyPermissions

		/// <summary>
		/// Inverted denied permission
		/// </summary>
		int GetParentDenyPermissions(int userID, Object itemID)
		{
			// Returns the complement of the parent's DenyAccessMask, so a set bit in the result
			// marks a right that is not denied.
			string getPermParentsSql = 
				"SELECT ~DenyAccessMask AS DenyAccessMask FROM tsACL A, tsItems I " +
				" where A.UserID = ? AND \r\n " +
				" A.ItemID = I.ParentID AND I.ItemID = ?";
			getPermParentsSql = Connection.GetNormalizedCommandText(getPermParentsSql, "@userID,@itemID");

			DBCommand cmd = Connection.CreateDBCommand(getPermParentsSql);
			cmd.AddParameter("@userID", userID);
			cmd.AddParameter("@itemID", itemID);
			Object accessMask = cmd.ExecuteScalar();
			if (accessMask == null)
			{
				// When the parent has no row for the user, this fixed value is returned instead.
				return 127;
			}
			else
			{
				return Convert.ToInt32(accessMask);
			}
		}

		/// <summary>
		/// Returns the AccessMask of the user's row on the item's parent, or 0 when there is none.
		/// </summary>
		public int GetParentPermissions(int userID, int itemID)
		{
			string getPermParentsSql = 
				"SELECT AccessMask FROM tsACL A, tsItems I " +
				" WHERE A.UserID = ? AND \r\n " +
				" A.ItemID = I.ParentID AND I.ItemID = ?";
			getPermParentsSql = Connection.GetNormalizedCommandText(getPermParentsSql, "@userID,@itemID");

			DBCommand cmd = Connection.CreateDBCommand(getPermParentsSql);
			cmd.AddParameter("@userID", userID);
			cmd.AddParameter("@itemID", itemID);
			Object accessMask = cmd.ExecuteScalar();
			if (accessMask == null)
				return 0;

			return Convert.ToInt32(accessMask);
		}


		/// <summary>
		/// Fills only the Access slot, so Effective and Deny are out of range on the one-element
		/// array returned. No parent row gives {0}.
		/// </summary>
		public int[] GetFullParentPermissions(int userID, int itemID)
		{
			string getPermParentsSql = 
				"SELECT AccessMask " +
				" FROM tsACL A, tsItems I " +
				" WHERE A.UserID = ? AND " +
				" A.ItemID = I.ParentID AND I.ItemID = ?";
			getPermParentsSql = Connection.GetNormalizedCommandText(getPermParentsSql, "@userID,@itemID");

			DBCommand cmd = Connection.CreateDBCommand(getPermParentsSql);
			cmd.AddParameter("@userID", userID);
			cmd.AddParameter("@itemID", itemID);
			DataTable result = new DataTable();
			int index = DataAdapterHelper.FillDataTable(result, cmd, Connection);
			cmd.Dispose(); cmd = null;
			int[] fullMask = new int[1];
		
			if (index == 0) {
				result.Clear(); result.Dispose(); result = null;
				return fullMask;
			}

			DataRow row = result.Rows[0];
			fullMask[(int)FullPermissionsIndices.Access] = Convert.ToInt32(row[0]);

			result.Clear();result.Dispose(); result = null;

			return fullMask;
		}

		public DataTable GetPermissionsOwners(int itemID)
		{
			return GetPermissionsOwners(itemID, false);
		}

		/// <summary>
		/// Returns the logged-in user's row on the item as ClassID, AccessMask and UserID. The
		/// table is empty when that mask is 0 or exactly Ownership.
		/// </summary>
		public DataTable GetPermissionsOwners(int itemID, bool includeTempUsers)
		{				
			string tempSQL = 
				"SELECT " + ((int)TSObjectKind.User).ToString() + 
				" AS ClassID, A.AccessMask, A.UserID \r\n " +
                "   FROM tsACL A \r\n\t\t\t WHERE A.ItemID = ? AND A.UserID = ? \r\n                 " +
                " AND A.AccessMask <> " + 0 + " AND A.AccessMask <> " + ((int)TSPermissions.Ownership).ToString();
			
			string accountSQL = Connection.GetNormalizedCommandText(tempSQL, "@ItemID,@UserID");

			DBCommand cmd = Connection.CreateDBCommand(accountSQL);

			cmd.AddParameter("@ItemID", itemID);
			cmd.AddParameter("@UserID", Connection.CurrentUserID);

			DataTable itemsTable = new DataTable();
			DataAdapterHelper.FillDataTable(itemsTable, cmd, Connection);
			
			cmd.Dispose(); cmd = null;
		
			return itemsTable;
		}

		#endregion

		#region check

		/// <summary>
		/// Checks on behalf of Connection.CurrentUserID.
		/// </summary>
		public bool CheckPermissions(int ItemID, TSPermissions permissions)
		{
			return CheckPermissions(Connection.CurrentUserID, ItemID, permissions);
		}

		public bool CheckPermissions(int ItemID, TSPermissions permissions, TSPermissions parentPermissions)
		{
			return CheckPermissions(Connection.CurrentUserID, ItemID, permissions, parentPermissions);
		}

		/// <summary>
		/// True when the effective mask holds every requested bit. A request of 0 is always true.
		/// </summary>
		public bool CheckPermissions(int userID, int ItemID, TSPermissions permissions)
		{
			// try checking permissions (the fast way)
			TSPermissions effectivePermissions = (TSPermissions)GetEffectivePermissions(userID, ItemID);

			return HasPermissions(effectivePermissions, permissions);

		}

		/// <summary>
		/// Falls back to owner rights when the direct check fails. The item's owner must be the
		/// logged-in user and must hold parentPermissions on the item's parent.
		/// </summary>
		public bool CheckPermissions(int userID, int ItemID, TSPermissions permissions, TSPermissions parentPermissions)
		{
			// try checking permissions (the fast way)
			if (!CheckPermissions(userID, ItemID, permissions))
			{
				// fast check failed, try parent permissions (owner rights)
				if (!HasOwnerPermissions(ItemID, parentPermissions))
				{
					// both fast and parent check failed
					return false;
				}
			}
			return true;	
		}

		/// <summary>
		/// Requires every bit of accessMask. Example: permissions 5 with accessMask 4 gives 5 &amp;
		/// 4 = 4, true; accessMask 6 gives 5 &amp; 6 = 4, false.
		/// </summary>
		public static bool HasPermissions(TSPermissions permissions, TSPermissions accessMask)
		{
			return (permissions & accessMask) == accessMask;
		}

		public void ChangeOwnership(int newOwnerID, int itemID)
		{

		}

		#endregion

		#region GetSqlStringForDerivedTable

		/// <summary>
		/// Gets sql string containing the items permitted to the user.
		/// </summary>
		public static string GetSqlStringForDerivedTable (int userID)
		{
			// Writes the user ID into the SQL text. The returned fragment ends in an alias, so it
			// is meant to sit in a FROM clause.
			return String.Format(SqlDerivedTable, userID);
		}

		public static string GetSqlStringForDerivedTable (string userIDplaceHolder)
		{
			// Inserts the string exactly as given, such as a column name or a parameter marker of
			// the outer query.
			return String.Format(SqlDerivedTable, userIDplaceHolder);
		}

		public static string GetSqlStringForDerivedTable_PermittedItems (int userID, TSPermissions accessMask)
		{
            // Writes the mask as its integer value. The division test treats it as one bit, which
            // holds only for a single power-of-two flag.
            return String.Format(SqlDerivedTable_PermittedItems, userID, Convert.ToInt32(accessMask));
		}

		#endregion

		/// <summary>
		/// Copies the logged-in user's AccessMask from one item to another without its Ownership
		/// bits, then sets the target's EffectiveAccessMask from the user's groups.
		/// </summary>
		public void CopyPermissions(int itemFrom, int itemTo)
		{
			int userID = Connection.CurrentUserID;
			int permissions = GetPermissions(userID, itemFrom);
			// remove owner permissions
			if ((permissions & (int) TSPermissions.Ownership) != 0)
				permissions ^= (int) TSPermissions.Ownership ;
            			
			// This int overload inserts directly, skipping the update attempt that the public
			// overloads make.
			AddPermissions(userID, itemTo, permissions);
			OptUpdateEffectivePermissions(userID, itemTo);
		}

		/// <summary>
		/// Owner rights apply only when the item row exists (two values returned) and its OwnerID
		/// is the logged-in user. That user's effective rights on the parent then decide the
		/// result.
		/// </summary>
		private bool HasOwnerPermissions(int itemID, TSPermissions permis)
		{
			ArrayList items = GetItemsParentAndOwner(itemID);
			if (items.Count == 2 && Convert.ToInt32(items[0]) == Connection.CurrentUserID)
			{
				if (HasPermissions((TSPermissions)GetEffectivePermissions(Connection.CurrentUserID, Convert.ToInt32(items[1])) ,  permis))
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Returns [OwnerID, ParentID] for the item, or an empty list when the item has no row.
		/// </summary>
		public ArrayList GetItemsParentAndOwner(int itemID)
		{
			string sql;
			if (Connection.DbClient == DbClient.SqlServer)
			{
				sql = "SELECT OwnerID, ParentID FROM {0} WHERE ItemID = @ItemID";
			}
			else
			{
                sql = "SELECT OwnerID, ParentID FROM {0} WHERE ItemID = ?";
			}
			sql = string.Format(sql, TSTableNames.Items);

			DBCommand cmd = Connection.CreateDBCommand(sql);
			cmd.AddParameter("@ItemID", itemID);

			DataTable itemParentTable = new DataTable();
			int i = DataAdapterHelper.FillDataTable(itemParentTable, cmd, Connection);
			
			cmd.Dispose(); cmd = null;

			ArrayList ret = new ArrayList();
		
			if (i > 0)
			{
				DataRow r = itemParentTable.Rows[0];
				ret.Add(Convert.ToInt32(r[0]));
				ret.Add(Convert.ToInt32(r[1]));
			}

			itemParentTable.Clear();itemParentTable.Dispose(); itemParentTable = null;

			return ret;
		}
		
		/// <summary>
		/// Returns the item's OwnerID. A failing query is logged and gives 0.
		/// </summary>
		public int GetItemsOwner(int itemID)
		{	
			string sql;
			if (Connection.DbClient == DbClient.SqlServer)
			{
				sql = "SELECT OwnerID FROM {0} WHERE ItemID = @ItemID";
			}
			else
			{
                sql = "SELECT OwnerID FROM {0} WHERE ItemID = ?";
			}
			sql = string.Format(sql, TSTableNames.Items);

			DBCommand cmd = Connection.CreateDBCommand(sql);
			cmd.AddParameter("@ItemID", itemID);
			int i = 0;
			try
			{
				i = Convert.ToInt32(cmd.ExecuteScalar());
			}
			catch(Exception e)
			{
				TSLogger.LogError(string.Format("Permission adapter->GetItemsOwner: ({0})", itemID), e);
			}
			cmd.Dispose(); cmd = null;
			return i;
		}

		#region private methods

		// ======================================================================
		// Start of private implementation
		// ======================================================================

		#region AddPermission

		private int AddPermissions(int userID, int itemID, int accessMask)
		{
			return AddPermissions(userID, itemID, accessMask, 0);
		}
		/// <summary>
		/// Inserts a new row with EffectiveAccessMask 0 and AccessMask = accessMask &amp;
		/// ~denyMask, first turning -1 into FullControl. Example: access 7 and deny 2 store 7 &amp;
		/// ~2 = 5.
		/// </summary>
		private int AddPermissions(int userID, int itemID, int accessMask, int denyMask)
		{
			if (accessMask == -1)
				accessMask = (int)TSPermissions.FullControl;

			string sql;
			if (Connection.DbClient == DbClient.SqlServer)
			{
				sql = "INSERT INTO tsACL (ItemID, UserID, AccessMask, EffectiveAccessMask) VALUES (@ItemID, @UserID, @AccessMask, 0)";
			}
			else
			{
				sql = "INSERT INTO tsACL (ItemID, UserID, AccessMask, EffectiveAccessMask) VALUES (?, ?, ?, 0)";
			}

			DBCommand cmd = Connection.CreateDBCommand(sql);
			cmd.AddParameter("@ItemID", itemID);
			cmd.AddParameter("@UserID", userID);
			cmd.AddParameter("@AccessMask", System.Data.DbType.Int32, (uint)(accessMask & ~denyMask));
			
			int result = cmd.ExecuteNonQuery();
			cmd.Dispose(); cmd = null;

			return result;
		}
		#endregion

		#region UpdateEffectivePermissions

		/// <summary>
		/// Walks depth-first through the user's rows on the folder's children, then their children.
		/// Each call loads one level, so the recursion depth follows the folder depth.
		/// </summary>
		private void UpdateEffectivePermissionsToChildren(int userID, int folderID, int addGroupID)
		{				
			string sql;
			if (Connection.DbClient == DbClient.SqlServer)
			{
				sql = @"SELECT I.ItemID FROM tsACL A, tsItems I " +
					" WHERE " +
					" A.UserID = @UserID AND I.ParentID = @ParentID AND A.ItemID = I.ItemID ";
			}
			else
			{
				sql = @"SELECT I.ItemID FROM tsACL A, tsItems I " +
					" WHERE " +
					" A.UserID = ? AND I.ParentID = ? AND A.ItemID = I.ItemID ";
			}
			DBCommand cmd = Connection.CreateDBCommand(sql);
			cmd.AddParameter("@UserID", userID);
			cmd.AddParameter("@ParentID", folderID);

			DataTable items = new DataTable();
			DataAdapterHelper.FillDataTable(items, cmd, Connection);
			cmd.Dispose(); cmd = null;

			foreach(DataRow row in items.Rows)
			{
				// The (int) unboxing cast needs the column to come back as Int32; any other
				// numeric type throws InvalidCastException.
				int itemID = (int)row["ItemID"];
				RecalculateEffectivePermissions(userID, addGroupID, itemID);
				UpdateEffectivePermissionsToChildren(userID, itemID, addGroupID);
			}		
		}
		#endregion

		#region	GetPermission
		
		/// <summary>
		/// The SQL inverts DenyAccessMask, so set bits in the value read are the rights that are
		/// not denied.
		/// </summary>
		private bool GetDenyPermissions(int userID, object itemID, ref int permissions)
		{
			string sql;
			if (Connection.DbClient == DbClient.SqlServer)
			{
				sql = @"SELECT ~DenyAccessMask AS DenyAccessMask FROM tsACL WHERE UserID = @UserID AND ItemID = @ItemID";
			}
			else
			{
				sql = @"SELECT ~DenyAccessMask AS DenyAccessMask FROM tsACL WHERE UserID = ? AND ItemID = ?";
			}
			DBCommand cmd = Connection.CreateDBCommand(sql);
			cmd.AddParameter("@UserID", userID);
			cmd.AddParameter("@ItemID", itemID);

			object data = cmd.ExecuteScalar();
			// The default stays FullControl when no row exists, and the method returns false.
			permissions = (int)TSPermissions.FullControl;
			if (data == null)
				return false;
			

			// The unboxing cast needs the scalar to be an Int32.
			permissions =  (int)data;			
			return true;

		}

		/// <summary>
		/// Reads the user's own AccessMask. No row returns false and sets permissions to 0.
		/// </summary>
		private bool GetPermissions(int userID, int itemID, ref int permissions)
		{
			string sql;
			if (Connection.DbClient == DbClient.SqlServer)
			{
				sql = @"SELECT AccessMask FROM tsACL WHERE UserID = @UserID AND ItemID = @ItemID";
			}
			else
			{
				sql = @"SELECT AccessMask FROM tsACL WHERE UserID = ? AND ItemID = ?";
			}
			DBCommand cmd = Connection.CreateDBCommand(sql);
			cmd.AddParameter("@UserID", userID);
			cmd.AddParameter("@ItemID", itemID);

			object data = cmd.ExecuteScalar();
			permissions = 0;
			if (data == null)
				return false;
			
			permissions =  (int)data;			
			return true;
		}

		/// <summary>
		/// Fills the three slots from the user's own row, inverting the deny mask. A null array is
		/// allocated first. With no row or fewer than three columns, it returns false and leaves
		/// the slots as they were.
		/// </summary>
		private bool GetFullPermissions(int userID, int itemID, ref int[] permissions)
		{			
			string sql;
			if (Connection.DbClient == DbClient.SqlServer)
			{
				sql = @"SELECT AccessMask, EffectiveAccessMask, DenyAccessMask FROM tsACL WHERE UserID = @UserID AND ItemID = @ItemID";
			}
			else
			{
				sql = @"SELECT AccessMask, EffectiveAccessMask, DenyAccessMask FROM tsACL WHERE UserID = ? AND ItemID = ? ";
			}
			DBCommand cmd = Connection.CreateDBCommand(sql);
			cmd.AddParameter("@UserID", userID);
			cmd.AddParameter("@ItemID", itemID);

			ArrayList data = cmd.ExecuteSingleRowReader();
			if (permissions == null)
			{
				permissions = new int[3];
			}
			if (data == null || data.Count < 3)
				return false;
			
			permissions[(int)FullPermissionsIndices.Access] = Convert.ToInt32(data[0]);
			permissions[(int)FullPermissionsIndices.Effective] = Convert.ToInt32(data[1]);
			permissions[(int)FullPermissionsIndices.Deny] = ~Convert.ToInt32(data[2]);			
			return true;
		}

		/// <summary>
		/// Falls back to the parent's AccessMask only for a non-container without its own row. A
		/// container without a row gives 0.
		/// </summary>
		private int GetUserPermissions(int userID, int itemID)
		{
			int permissions = 0;
			if (!GetPermissions(userID, itemID, ref permissions) && !Connection.IsContainer(itemID))
			{
				return GetParentPermissions(userID, itemID);
			}
			return permissions;
		}

		/// <summary>
		/// Starts from FullControl, which is returned for a container without a row. A
		/// non-container without a row uses the parent's inverted deny mask instead.
		/// </summary>
		public int GetDenyPermissions(int userID, int itemID)
		{
			int permissions = (int)TSPermissions.FullControl; // all permissions denied
			if (!GetDenyPermissions(userID, itemID, ref permissions) && !Connection.IsContainer(itemID))
			{
				return GetParentDenyPermissions(userID, itemID);
			}
			return permissions;
		}

		/// <summary>
		/// Uses the same fallback rule as GetUserPermissions.
		/// </summary>
		private int[] GetFullUserPermissions(int userID, int itemID)
		{			
			int[] permissions = new int[3];
			if (!GetFullPermissions(userID, itemID, ref permissions) && !Connection.IsContainer(itemID))
			{
				return GetFullParentPermissions(userID, itemID);
			}
			return permissions;
		}

		private int GetUserGroupPermissions(int userGroupID, int itemID)
		{
			int userGroupRead = 0;
			return userGroupRead;
		}

		private int[] GetFullUserGroupPermissions(int userGroupID, int itemID)
		{
			int[] read = new int[0];
			return read;
		}
	
		/// <summary>
		/// Works depth-first. For each child of itemID whose row holds exactly ByParent and no
		/// effective rights, the child's own children are cleared before the child's row is
		/// deleted.
		/// </summary>
		private void DeleteInheritedEmptyPermissions(int itemID, int userID)
		{
			DataTable result = new DataTable();	
			
			string delSql;
			if (Connection.DbClient == DbClient.SqlServer)
			{
				delSql = "DELETE FROM tsACL WHERE ItemID = @ItemID AND UserID = @UserID";
			}
			else
			{
				delSql = "DELETE FROM tsACL WHERE ItemID = ? AND UserID = ?";
			}
			DBCommand deleteCmd = Connection.CreateDBCommand(delSql);
			deleteCmd.AddParameter("@ItemID", 0);
			deleteCmd.AddParameter("@UserID", userID);

			string sql = null;

			if (Connection.DbClient == DbClient.SqlServer)
			{
				sql = @"SELECT A.itemID FROM tsACL A, tsItems I 
                    WHERE UserID = @UserID AND AccessMask = " + (int)TSPermissions.ByParent + " AND EffectiveAccessMask = 0 AND I.ParentID = @ParentID AND I.ItemID = A.ItemID";
			}
			else
			{
				sql = @"SELECT A.itemID FROM tsACL A, tsItems I 
                    WHERE UserID = ? AND AccessMask = " + (int)TSPermissions.ByParent + " AND EffectiveAccessMask = 0 AND I.ParentID = ? AND I.ItemID = A.ItemID";
			}

			DBCommand cmd = Connection.CreateDBCommand(sql);
			cmd.AddParameter("@UserID", userID);
			cmd.AddParameter("@ParentID", itemID);

			DataAdapterHelper.FillDataTable(result, cmd, Connection);
			foreach (DataRow row in result.Rows)
			{
				DeleteInheritedEmptyPermissions((int)row["ItemID"], userID);
				// delete inherited permissions without rights 
				deleteCmd.ExecuteNonQuery(new object[]{(int)row["ItemID"],userID});
			}
			cmd.Dispose(); cmd = null;
			deleteCmd.Dispose(); deleteCmd = null;
		}
		
		/// <summary>
		/// Finds the user's rows with both masks 0 and every FullControl bit set in DenyAccessMask.
		/// It clears the inherited-only rows below each one, then deletes those rows in one
		/// statement. A row with DenyAccessMask -1, as MergeUserPermissions writes, passes the deny
		/// test.
		/// </summary>
		private void DeleteEmptyPermissions(int userID)
		{
			string sql;

			if (Connection.DbClient == DbClient.SqlServer)
			{
				sql = " SELECT itemID FROM tsACL " +
					" WHERE UserID = @UserID AND AccessMask = 0 AND EffectiveAccessMask = 0 AND " +
					" (DenyAccessMask & " + (int)TSPermissions.FullControl + " ) = " + (int)TSPermissions.FullControl;
			}
			else
			{
				sql = " SELECT itemID FROM tsACL " +
					" WHERE UserID = ? AND AccessMask = 0 AND EffectiveAccessMask = 0 AND " +
					" (DenyAccessMask & " + (int)TSPermissions.FullControl + " ) = " + (int)TSPermissions.FullControl;
			}

			DataTable empty = new DataTable();
			DBCommand cmd = Connection.CreateDBCommand(sql);
			cmd.AddParameter("@UserID", userID);
			DataAdapterHelper.FillDataTable(empty, cmd, Connection);
			foreach (DataRow row in empty.Rows)
			{
				DeleteInheritedEmptyPermissions((int)row["ItemID"], userID);
			}

			// delete empty permissions
			string sqlDel;
			if (Connection.DbClient == DbClient.SqlServer)
			{
				sqlDel = "DELETE FROM tsACL WHERE UserID = @UserID " +
					" AND AccessMask = 0 AND EffectiveAccessMask = 0 AND (DenyAccessMask &  " + (int)TSPermissions.FullControl + ") = " + (int)TSPermissions.FullControl;
			}
			else
			{
				sqlDel = "DELETE FROM tsACL WHERE UserID = ? " +
					" AND AccessMask = 0 AND EffectiveAccessMask = 0 AND (DenyAccessMask &  " + (int)TSPermissions.FullControl + ") = " + (int)TSPermissions.FullControl;
			}
			DBCommand delete = Connection.CreateDBCommand(sqlDel);
			delete.AddParameter("@UserID", userID);
			delete.ExecuteNonQuery();

			empty.Clear();
			empty.Dispose(); empty = null;

			cmd.Dispose(); cmd = null;
			delete.Dispose(); delete = null;
		}

		#endregion
		
		#region GetUsersForGroup

		internal DataTable GetUsersForGroup(int groupID)
		{		
			return new DataTable();
		}

		#endregion
		/// <summary>
		/// Returns one GroupID row for each group the user belongs to.
		/// </summary>
		DataTable GetGroupsForUser(int userID)
		{
			string sqlUserMemberOf;
			if (Connection.DbClient == DbClient.SqlServer)
			{
				sqlUserMemberOf = string.Format("SELECT GroupID FROM {0} WHERE UserID = @UserID", TSTableNames.UserInGroups);
			}
			else
			{
				sqlUserMemberOf = string.Format("SELECT GroupID FROM {0} WHERE UserID = ?", TSTableNames.UserInGroups);
			}

			DBCommand cmd = Connection.CreateDBCommand(sqlUserMemberOf);
			cmd.AddParameter("@UserID", userID);

			DbDataAdapter adapter = Connection.CreateDataAdapter();
			adapter.SelectCommand = cmd.Command;

			DataTable dtUsers = new DataTable();
            DataAdapterHelper.FillDataTable(dtUsers, adapter, Connection);

			return dtUsers;
		}

		
		#region GetInheritedAclforUser

		/// <summary>
		/// Returns UserID and ItemID of the user's rows on every item that tsTree lists under
		/// itemID.
		/// </summary>
		private DataTable GetInheritedAclForUser(int userID, int itemID)
		{
			string sql;
			if (Connection.DbClient == DbClient.SqlServer)
			{
				sql = "SELECT A.UserID, A.ItemID FROM {0} A, {1} T WHERE A.UserID = @UserID AND A.ItemID = T.ItemID AND T.AncestorID = @AncestorID";
			}
			else
			{
				sql = "SELECT A.UserID, A.ItemID FROM {0} A, {1} T WHERE A.UserID = ? AND A.ItemID = T.ItemID AND T.AncestorID = ?";
			}
			sql = string.Format(sql, TSTableNames.ACL, TSTableNames.Tree);

			DBCommand cmd = Connection.CreateDBCommand(sql);
			cmd.AddParameter("@UserID", userID);
			cmd.AddParameter("@AncestorID", itemID);

			DataTable acl = new DataTable();
			DataAdapterHelper.FillDataTable(acl, cmd, Connection);
			cmd.Dispose(); cmd = null;

			
			return acl;
		}

		/// <summary>
		/// Returns all of the user's rows along with their AccessMask.
		/// </summary>
		private DataTable GetInheritedAclForUser(int userID)
		{
			string sql;
			if (Connection.DbClient == DbClient.SqlServer)
			{
				sql = "SELECT UserID, ItemID, AccessMask FROM {0} WHERE UserID = @UserID";
			}
			else
			{
				sql = "SELECT UserID, ItemID, AccessMask FROM {0} WHERE UserID = ?";
			}
			sql = string.Format(sql, TSTableNames.ACL);

			DBCommand cmd = Connection.CreateDBCommand(sql);
			cmd.AddParameter("@UserID", userID);

			DataTable acl = new DataTable();
			DataAdapterHelper.FillDataTable(acl, cmd, Connection);
			cmd.Dispose(); cmd = null;
			
			return acl;
		}

		#endregion

	
		#region UpdateEffectiveMask

		/// <summary>
		/// Sets EffectiveAccessMask on the user's row for the item, with -1 meaning FullControl. If
		/// no row matched, a row with AccessMask None is added and the update runs again.
		/// </summary>
		private void UpdateEffectiveMask(int userID, int folderID, int accessMask)
		{

			if (accessMask == -1)
				accessMask = (int)TSPermissions.FullControl;

			string sql;
			if (Connection.DbClient == DbClient.SqlServer)
			{
				sql = @"UPDATE {0} SET EffectiveAccessMask = @EffectiveMask WHERE UserID = @UserID AND
                    ItemID = @ItemID";
			}
			else
			{
				sql = @"UPDATE {0} SET EffectiveAccessMask = ? WHERE UserID = ? AND
                    ItemID = ?";
			}
            sql = string.Format(sql, TSTableNames.ACL);

			DBCommand cmd = Connection.CreateDBCommand(sql);
			cmd.AddParameter("@EffectiveMask", accessMask);
			cmd.AddParameter("@UserID", userID);
			cmd.AddParameter("@ItemID", folderID);
			int x = cmd.ExecuteNonQuery();

			if (x == 0)
			{
				AddPermissions(userID, folderID, TSPermissions.None);
				UpdateEffectiveMask(userID,folderID,accessMask);
			}
			cmd.Dispose(); cmd = null;
		}

		#endregion
		

		#region Update


		/// <summary>
		/// Updates the row or inserts it when none exists. In both cases it then calls
		/// AddInheritedPermissionsToChildren when recursive is true.
		/// </summary>
		private void UpdatePermissionsForUser(int userID, int itemID, int accessMask, int denyMask, bool recursive)
		{
			if (UpdatePermissions(userID, itemID, accessMask, denyMask) == 0)
			{
				AddPermissions(userID, itemID, (TSPermissions) accessMask, (TSPermissions) denyMask);
				if (recursive)
				{
					AddInheritedPermissionsToChildren(userID, itemID, accessMask, denyMask, (DataTable)null);
				}
			}
			else
			{
				if (recursive)
				{
					AddInheritedPermissionsToChildren(userID, itemID, accessMask, denyMask, (DataTable)null);
				}
			}
		}
		/// <summary>
		/// Overwrites AccessMask with accessMask &amp; ~denyMask, with -1 meaning FullControl, and
		/// returns the number of rows changed; 0 tells callers to insert. DenyAccessMask itself is
		/// not written.
		/// </summary>
		private int UpdatePermissions(int userID, int itemID, int accessMask, int denyMask)
		{

			if (accessMask == -1)
				accessMask = (int)TSPermissions.FullControl;

			string sql;
			if (Connection.DbClient == DbClient.SqlServer)
			{
				sql = "UPDATE tsACL SET AccessMask = @AccessMask WHERE (ItemID = @ItemID) AND (UserID = @UserID)";
			}
			else
			{
				sql = "UPDATE tsACL SET AccessMask = ? WHERE (ItemID = ?) AND (UserID = ?)";
			}

			DBCommand cmd = Connection.CreateDBCommand(sql);
			cmd.AddParameter("@AccessMask", System.Data.DbType.Int32, (uint)(accessMask & ~denyMask));			
			cmd.AddParameter("@ItemID", itemID);
			cmd.AddParameter("@UserID", userID);
			
			int result = cmd.ExecuteNonQuery();
			cmd.Dispose(); cmd = null;

			return result;
		}

		/// <summary>
		/// Pushes a mask down to the user's rows in parentID's subtree. Only rows that already
		/// carry the ByParent bit change, and only where the item's parent has some row, for any
		/// user, without ByParent.
		/// </summary>
		private void UpdateInheritedPermissions(int userID, int parentID, int accessMask, bool isEffective)
		{
			if (accessMask == -1)
				accessMask = (int)TSPermissions.FullControl;

			// A plain View grant is not pushed down as an inherited AccessMask.
			if (!isEffective && (accessMask == (int)TSPermissions.View))
				return;

			string sql;
			if (Connection.DbClient == DbClient.SqlServer)
			{
				sql = @"UPDATE {0} SET {1} = @AccessMask 
                    WHERE UserID = @UserID AND ((AccessMask & @AccessMaskCheck) <> 0) 
                    AND ItemID IN 
	                (SELECT I.ItemID FROM tsTree T , tsItems I WHERE AncestorID = @ParentID AND I.ItemID = T.ItemID 
		            AND 
		            EXISTS (SELECT * FROM tsACL A WHERE A.ItemID = I.ParentID AND ((A.AccessMask & @AccessMaskCheck2) = 0)))";
			}
			else
			{
                sql = @"UPDATE {0} SET {1} = ? 
                    WHERE userID = ? AND  ((AccessMask & ?) <> 0) 
                    AND ItemID IN 
	                (SELECT I.ItemID FROM tsTree T , tsItems I WHERE AncestorID = ? AND I.ItemID = T.ItemID 
		            AND 
		            EXISTS (SELECT * FROM tsACL A WHERE A.ItemID = I.ParentID AND ((A.AccessMask & ?) = 0)))";
			}


			// Inherited AccessMask values keep the ByParent marker; for example, Read|View is
			// stored as Read|View|ByParent. EffectiveAccessMask is written without it.
			if (!isEffective)
				accessMask |= (int)TSPermissions.ByParent;

			// isEffective picks the column to write, EffectiveAccessMask or AccessMask.
			sql = string.Format(sql, TSTableNames.ACL, isEffective ? "EffectiveAccessMask" : "AccessMask");

			// The five parameters follow the order of the ? markers: mask, user, check, parent,
			// check.
			DBCommand cmd = Connection.CreateDBCommand(sql);
			cmd.AddParameter("@AccessMask", accessMask);
			cmd.AddParameter("@UserID", userID);
			cmd.AddParameter("@AccessMaskCheck", (int)TSPermissions.ByParent);
			cmd.AddParameter("@ParentID", parentID);
			cmd.AddParameter("@AccessMaskCheck2", (int)TSPermissions.ByParent);
			
			cmd.ExecuteNonQuery();
			cmd.Dispose(); cmd = null;
		}

		#endregion

		#region OptUpdateEffectivePermissions

		/// <summary>
		/// Sets the user's EffectiveAccessMask on folderID to the OR of the masks each of the
		/// user's groups holds on one ancestor of the folder. For each group, that ancestor is the
		/// one with the highest AncestorLevel among those where the group has a row.
		/// </summary>
		private void OptUpdateEffectivePermissions(int userID, int folderID)
		{
			string sql;

			if (Connection.DbClient == DbClient.SqlServer)
			{
                sql = @"SELECT G.GroupID, A.AccessMask from
                        {0} G left join {1} A on G.GroupID = A.UserID, {2} T
                    WHERE A.itemID = T.ancestorID and T.ItemID = @ItemID1  
                        AND ancestorlevel = (SELECT MAX(ancestorlevel) FROM 
                            ( SELECT A.ItemID, T.AncestorLevel, A.AccessMask from {1} A , {2} T WHERE 
                                userID = G.GroupID and A.itemID = T.ancestorID and T.ItemID = @ItemID2 AND  
                                EXISTS (SELECT * from tsACL WHERE itemID = T.ancestorID) ) as AA 
                            ) AND G.UserID = @UserID";
			}
			else
			{
                sql = @"SELECT G.GroupID, A.AccessMask from
                        {0} G left join {1} A on G.GroupID = A.UserID, {2} T
                    WHERE A.itemID = T.ancestorID and T.ItemID = ?  
                        AND ancestorlevel = (SELECT MAX(ancestorlevel) FROM 
                            ( SELECT A.ItemID, T.AncestorLevel, A.AccessMask from {1} A , {2} T WHERE 
                                userID = G.GroupID and A.itemID = T.ancestorID and T.ItemID = ? AND  
                                EXISTS (SELECT * from tsACL WHERE itemID = T.ancestorID) ) as AA 
                            ) AND G.UserID = ?";
			}

            sql = string.Format(sql, TSTableNames.UserInGroups, TSTableNames.ACL, TSTableNames.Tree);

			DBCommand cmd = Connection.CreateDBCommand(sql);
			// Parameter order follows the markers: item, item, user.
			cmd.AddParameter("@ItemID1", folderID);
			cmd.AddParameter("@ItemID2", folderID);
			cmd.AddParameter("@UserID", userID);
			
			DataTable result = new DataTable();

			try
			{
				DataAdapterHelper.FillDataTable(result, cmd, Connection);

				int accessMask = 0;

				// A group without a row gives a null mask and adds nothing. Example: masks 4 and 1
				// give 5. With no rows the result is 0, and 0 is still written.
				foreach (DataRow row in result.Rows)
				{
					object am = row["AccessMask"];
					if (!(am is DBNull))
					{
						accessMask |= Convert.ToInt32(am);
					}
				}

				UpdateEffectiveMask(userID, folderID, accessMask);
			}
			finally
			{
				if (cmd != null)
				{
					cmd.Dispose(); cmd = null;
				}
				if (result != null)
				{
					result.Clear(); result.Dispose(); result = null;
				}
			}
		}

		#endregion


		#region Helper methods (security)

		/// <summary>
		/// Classifies how the logged-in user relates to targetUserID. Returns AsSysAdmin when
		/// CurrentAccount is 1, and AsOwner for the user's own record or a shared group value.
		/// Returns AsSibling when both sides have values but none match, and AsSysAdmin again when
		/// either side has none.
		/// </summary>
		private TSPermissions GetRequiredPermissionsLevel(int targetUserID)
		{
			if (Connection.CurrentAccount == 1)
			{
				// access as SysAdmin
				return TSPermissions.AsSysAdmin;
			}
			if (targetUserID == Connection.CurrentUserID)
			{
				// self access of own account record
				return TSPermissions.AsOwner;
			}
			string sql;
			if (Connection.DbClient == DbClient.SqlServer)
			{
				// Selects the item with ClassID 21 that tsTree lists under the current account and
				// that is the parent of group items the given user belongs to, where that parent
				// is CurrentAccount.
				sql = @"SELECT I.ItemID 
                FROM {0} AS I,
                    (  
	                    SELECT DISTINCT I1.ParentID 
                        FROM {1} AS UG1, {0} AS I1, {2} AS UIG 
                        WHERE I1.ParentID = @ParentID AND I1.ItemID = UG1.ItemID 
                                AND UIG.GroupID = I1.ItemID AND UIG.UserID = @UserID
                    ) AS UG, 
                    {3} AS T 
                WHERE I.ClassID = @ClassID 
                        AND UG.ParentID = I.ItemID 
                        AND T.ItemID = I.ItemID 
                        AND T.AncestorID = @AncestorID";
			}
			else
			{
                sql = @"SELECT I.ItemID 
                FROM {0} AS I,
                    (  
	                    SELECT DISTINCT I1.ParentID 
                        FROM {1} AS UG1, {0} AS I1, {2} AS UIG 
                        WHERE I1.ParentID = ? AND I1.ItemID = UG1.ItemID 
                                AND UIG.GroupID = I1.ItemID AND UIG.UserID = ? 
                    ) AS UG, 
                    {3} AS T 
                WHERE I.ClassID = ? 
                        AND UG.ParentID = I.ItemID 
                        AND T.ItemID = I.ItemID 
                        AND T.AncestorID = ?";
			}
			
			string sqlTmp = sql;
			sql = string.Format(sqlTmp, TSTableNames.Items, TSTableNames.UserGroups, TSTableNames.UserInGroups, TSTableNames.Tree);
			
			DBCommand cmd = Connection.CreateDBCommand(sql);
			cmd.AddParameter("@ParentID", Connection.CurrentAccount);
			cmd.AddParameter("@UserID", Connection.CurrentUserID);
			cmd.AddParameter("@ClassID", 21);
			cmd.AddParameter("@AncestorID", Connection.CurrentAccount);

			ArrayList currentSystemGroupTree = cmd.ExecuteSingleRowReader();
			
			// The command is reused for the next query, so the old parameters are cleared first.
			cmd.Parameters.Clear();
			
			cmd.CommandText = Connection.GetNormalizedCommandText(string.Format(" SELECT ClassID FROM {0} WHERE ItemID = ? ", TSTableNames.Items), "@ItemID");
			cmd.AddParameter("@ItemID", targetUserID);
			// A missing item converts to 0 and is treated as not a user.
			bool isUser = ((int)TSObjectKind.User) == Convert.ToInt32(cmd.ExecuteScalar());

			cmd.Parameters.Clear();
			if (isUser)
			{
				// For a user target, the group query runs again with the target in place of the
				// logged-in user.
				cmd.CommandText = sql;
				cmd.AddParameter("@ParentID", Connection.CurrentAccount);
				cmd.AddParameter("@UserID", targetUserID);
				cmd.AddParameter("@ClassID", 21);
				cmd.AddParameter("@AncestorID", Connection.CurrentAccount);
			}
			else
			{
				// For any other target, its ParentID is used for the comparison.
				if (Connection.DbClient == DbClient.SqlServer)
				{
					sqlTmp = string.Format("SELECT ParentID FROM {0} WHERE ItemID = @ItemID", TSTableNames.Items);
				}
				else
				{
					sqlTmp = string.Format("SELECT ParentID FROM {0} WHERE ItemID = ?", TSTableNames.Items);
				}
				cmd.CommandText = sqlTmp;
				cmd.AddParameter("@ItemID", targetUserID);
			}

			
			
			ArrayList targetUserTree = cmd.ExecuteSingleRowReader();
			bool isChildOfCurrentGroup = false;
			// A Count of 0 on either side skips the comparison and returns AsSysAdmin.
			bool haveCommonGroups = currentSystemGroupTree.Count > 0 && targetUserTree.Count > 0;

			if (haveCommonGroups)
			{
				int catID = 0, ccatID = 0;

				// Compares the front values of the two lists and drops the smaller one, which
				// finds a common value when both lists are in ascending order. Example: [5, 9] and
				// [7, 9] drop 5, then 7, then match on 9.
				while (currentSystemGroupTree.Count > 0 && targetUserTree.Count > 0)
				{
					catID = Convert.ToInt32(currentSystemGroupTree[0]);
					ccatID = Convert.ToInt32(targetUserTree[0]);

					if (catID == ccatID)
					{
						isChildOfCurrentGroup = true;
						break;
					}
					if (catID < ccatID)
					{
						// current group item is unique
						currentSystemGroupTree.RemoveAt(0);
					}
					else
					{
						// target user group is unique
						targetUserTree.RemoveAt(0);
					}
				}
				if (isChildOfCurrentGroup)
				{
					return TSPermissions.AsOwner;
				}
				return TSPermissions.AsSibling;
			}
			return TSPermissions.AsSysAdmin;
		}

		#endregion
		
		internal int ClearPermissions(int userID)
		{
			return 0;
		}

		#endregion
	}


}
