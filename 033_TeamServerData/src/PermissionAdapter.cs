/*
 * Maintains per-user and per-group rows in the tsACL table and derives effective access from them.
 * Each row holds three masks: an explicit AccessMask, an EffectiveAccessMask merged from the
 * user's groups, and a DenyAccessMask stored as the complement of the deny bits, so effective
 * access is (AccessMask | EffectiveAccessMask) & DenyAccessMask. Public entry points such as
 * AddPermissions and SetPermissions write a row and then walk owners, group members, child
 * containers and ancestors so that inherited rows and merged group masks stay in step. Reads fall
 * back from a non-container item to its parent, and for groups to the ancestor row with the
 * highest AncestorLevel. Every call works on the DBConnection passed in, and in debug builds
 * _setPermissions asserts that it carries a transaction.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Collections;
using System.Collections.Generic;

using TeamServer.Data;
using TeamServer.Configuration;
using TeamServer.Interfaces;
using TeamServer.Utils;
using TSLog = TeamServer.Logger.TSLogger;

namespace TeamServer.Data
{
    /// <summary>
    /// All members are static; callers pass the DBConnection on every call, and the only shared
    /// state is the SQL text fixed once by the static constructor.
    /// </summary>
    public class PermissionAdapter
    {
        #region Members

        /// <summary>
        /// Query template whose {0} placeholder is filled with a user ID by
        /// GetSqlStringForDerivedTable; assigned in the static constructor.
        /// </summary>
        private static string SqlDerivedTable;
        /// <summary>
        /// Template with {0} for the user ID and {1} for the required access mask, filled by
        /// GetSqlStringForDerivedTable_PermittedItems.
        /// </summary>
        private static string SqlDerivedTable_PermittedItems;

        /// <summary>
        /// Positional query taking the account ID, a user ID, a class ID and the account ID again,
        /// in that order; GetRequiredPermissionsLevel binds its parameters in exactly this order.
        /// </summary>
        private static readonly string sqlSelectAccByUser;

        /// <summary>
        /// Returns the ParentID of the item bound to its single parameter; used when the target of
        /// a permission change is not of the user class.
        /// </summary>
        private static readonly string sqlSelectAccByGroup;

        /// <summary>
        /// All bits set. As an access mask it is swapped for ALL_PERMISSIONS_NO_DENY before any
        /// write; written straight into the stored DenyAccessMask column it means no bit is denied,
        /// since that column holds the complement of the deny bits.
        /// </summary>
        private const int ALL_PERMISSIONS = -1;
        /// <summary>
        /// Written in place of an access mask equal to ALL_PERMISSIONS by addPermissions,
        /// updatePermissions and updateEffectiveMask. It is also the bit set tested in the stored
        /// deny column by deleteEmptyPermissions and by the container branch of
        /// GetPermissionsOwners.
        /// </summary>
        private const int ALL_PERMISSIONS_NO_DENY = 14719;
        /// <summary>
        /// Returned by GetParentDenyPermissions when the parent has no row for the user, and the
        /// bit set tested against the stored deny column in the non-container branch of
        /// GetPermissionsOwners.
        /// </summary>
        private const int BASIC_ALL_PERMISSIONS = 127;

        /// <summary>
        /// Positions in the int[3] arrays returned by GetFullPermissions and its helpers. Unlike
        /// the stored column, the Deny slot holds the deny bits themselves: every reader applies ~
        /// to DenyAccessMask before storing it there, which lets _setPermissions compare it
        /// directly with a caller's denyMask.
        /// </summary>
        public enum FullPermissionsIndices
        {
            Access = 0, 
            Effective = 1, 
            Deny = 2, 
        }

        #endregion Members

        #region Public methods

        /// <summary> Grants all permissions to a user on a certain item </summary>
        /// <param name="userID">ID of the user who gets permissions </param>
        /// <param name="itemID">ID of the item on which the user gets permissions </param>
        /// <param name="conn">The connection</param>		
        public static int AddPermissions(int userID, int itemID, TSPermissions accessMask, DBConnection conn)
        {
            // A zero deny mask is stored as its complement, -1, so the new row denies nothing.
            return AddPermissions(userID, itemID, accessMask, (TSPermissions)0, conn);
        }

        /// <summary> Grants all permissions to a user on a certain item </summary>
        /// <param name="userID">ID of the user who gets permissions</param>
        /// <param name="itemID">ID of the item on which the user gets permissions</param>
        /// <param name="conn">The connection</param>		
        public static int AddPermissions(int userID, int itemID, TSPermissions accessMask, TSPermissions denyMask, DBConnection conn)
        {
            int userClassID;
            int assignedUserID;

            // Only a scratch output for get_permissions; the loop below uses the boolean result,
            // not this value.
            int somePermissions = 0;

            // Get the owners of the item to see if we have to update their permissions
            DataTable ownersTable = GetPermissionsOwners(itemID, conn);

            // The owner list above was read before this insert. The new row starts with
            // EffectiveAccessMask 0, and RecalculateEffectivePermissions then fills in the
            // group-derived part for the granted user.
            addPermissions(userID, itemID, (int)accessMask, (int)denyMask, conn);
            RecalculateEffectivePermissions(userID, 0, itemID, conn);

            DataTable tblUsers;
            int nUserID;
            // Every other owner of the item gets a row if it lacks one, plus a fresh merged group
            // mask. Group owners are expanded to their members; the granted user is skipped in
            // both branches because its row was just handled.
            foreach (DataRow dr in ownersTable.Rows)
            {
                assignedUserID = (int)dr["UserID"];
                if (assignedUserID != userID)
                {
                    // GetItemClass picks the branch; owners of any other class fall into the
                    // default case and are left untouched.
                    userClassID = conn.GetItemClass(assignedUserID);
                    switch (userClassID)
                    {
                        case ITEM_CLASS.USERGROUP:
                            tblUsers = getUsersForGroup(assignedUserID, conn);
                            foreach (DataRow groupUser in tblUsers.Rows)
                            {
                                nUserID = (int)groupUser["UserID"];
                                if (nUserID != userID)
                                {	// Update all other group users
                                    if (!get_permissions(nUserID, itemID, ref somePermissions, conn))
                                    {	// If it is not present we need to add acl 
                                        // A member without a row gets one marked INHERITED that
                                        // carries the member's AccessMask on the item's parent.
                                        // For example, a parent mask of 5 gives 5 | INHERITED.
                                        // OptUpdateEffectivePermissions then fills in the row's
                                        // EffectiveAccessMask.
                                        addPermissions(nUserID, itemID, PERMISSIONS.INHERITED | GetParentPermissions(nUserID, itemID, conn), conn);
                                    }
                                    OptUpdateEffectivePermissions(nUserID, itemID, conn);
                                }
                            }
                            break;
                        case ITEM_CLASS.USER:
                            int parentPermissions;
                            // Same as the group branch, for a single user owner: create an
                            // inherited row from the parent's mask if none exists, then merge the
                            // user's group masks into it.
                            if (!get_permissions(assignedUserID, itemID, ref somePermissions, conn))
                            {	// If it is not present we need to add acl 
                                parentPermissions = GetParentPermissions(assignedUserID, itemID, conn);
                                addPermissions(assignedUserID, itemID, PERMISSIONS.INHERITED | parentPermissions, conn);
                            }
                            OptUpdateEffectivePermissions(assignedUserID, itemID, conn);
                            break;
						default:
							break;
                    }
                }
            }

            // Always returns 1, whatever the owner loop did.
            return 1;
        }

        public static void AddInheritedPermissionsToChildren(int userID, int parentID, int accessMask, DBConnection conn, DataTable groupTable)
        {
            AddInheritedPermissionsToChildren(userID, parentID, accessMask, 0, conn, groupTable);
        }
        /// <summary>
        /// Walks the container subtree under parentID depth first and pushes accessMask, with the
        /// INHERITED bit added, into the user's rows. A child that already carries an explicit row
        /// (no INHERITED bit) is left alone together with its whole subtree, so an explicit grant
        /// stops propagation on that branch.
        /// </summary>
        public static void AddInheritedPermissionsToChildren(int userID, int parentID, int accessMask, int denyMask, DBConnection conn, DataTable groupTable)
        {
            int itemID;

            string sqlSelect;

            object aclAccessMask;

            // Loaded once at the top of the walk and handed down through the recursive calls.
            if (groupTable == null)
            {
                groupTable = getGroupsForUser(userID, conn);
            }
            DBCommand cmd = conn.CreateDBCommand("");
            // Only children whose class is a container are returned. The LEFT JOIN keeps children
            // without a row for the user and gives them DBNull in AccessMask, which is how the
            // loop tells missing rows from existing ones. Values bind by position: the user first,
            // then the parent.
            sqlSelect = @"  SELECT I.ItemID, A.AccessMask, A.DenyAccessMask
                    FROM tsItems I INNER JOIN tsClasses C on (C.ClassID = I.ClassID AND C.isContainer <> 0)
	                    LEFT JOIN tsACL A on (I.ItemID = A.ItemID and A.UserID = ?)
                    WHERE  I.ParentID = ?";
            cmd.AddParameter("UserID", userID);
            cmd.AddParameter("ItemID", parentID);
            DbDataAdapter daUser = conn.CreateDataAdapter();
            DataTable tblUser = new DataTable();
            cmd.CommandText = sqlSelect;
            daUser.SelectCommand = cmd.Command;
            daUser.Fill(tblUser);

            foreach (DataRow dr in tblUser.Rows)
            {
                itemID = (int)dr["ItemID"];
                // Skips an item listed as its own child, which would otherwise recurse into
                // itself.
                if (itemID != parentID)
                {
                    aclAccessMask = dr["AccessMask"];
                    if (aclAccessMask is DBNull)
                    {
                        // With a zero mask this child gets no row. The recursive call still passes
                        // INHERITED alone, which is non-zero, so grandchildren without rows do get
                        // an INHERITED-only row.
                        if (accessMask != 0)
                        {
                            addPermissions(userID, itemID, accessMask | PERMISSIONS.INHERITED, denyMask, conn);
                        }
                        AddInheritedPermissionsToChildren(userID, itemID, accessMask | PERMISSIONS.INHERITED, denyMask, conn, groupTable);
                        OptUpdateEffectivePermissions(userID, itemID, conn);
                    }
                    else
                    {
                        int aclPermissions = Convert.ToInt32(aclAccessMask);
                        // Only rows still marked INHERITED are overwritten and descended into;
                        // explicit rows end the walk on that branch.
                        if ((aclPermissions & PERMISSIONS.INHERITED) != 0)
                        {
                            updatePermissionsForUser(userID, itemID, accessMask | PERMISSIONS.INHERITED, denyMask, true, conn);
                            AddInheritedPermissionsToChildren(userID, itemID, accessMask | PERMISSIONS.INHERITED, denyMask, conn, groupTable);
                            OptUpdateEffectivePermissions(userID, itemID, conn);
                        }
                    }
                }
            }
            cmd.Dispose();
            tblUser.Dispose();
        }

        /// <summary> Inherits all parent permissions for an item </summary>
        /// <param name="itemID">ID of the item that should inherit the permissions</param>
        /// <param name="parentID">ID of the items parent</param>
        public static void AddInheritedPermissions(int itemID, int parentID, DBConnection conn)
        {
            string sqlStr;
            // Fetch the parent's ACL
            sqlStr = string.Format("SELECT * from {0} WHERE itemID = ?", TeamServer.Configuration.TABLE.ACL);
            System.Data.Common.DbDataAdapter aclAdapter = conn.CreateDataAdapter();
            // The adapter's commands are built from the SELECT text; the parent ID is then bound
            // as its only parameter.
            conn.SetAdapterCommandsFromCommand(aclAdapter, sqlStr);

            System.Data.IDbDataParameter idParentID = aclAdapter.SelectCommand.CreateParameter();
            idParentID.DbType = DbType.Int32;
            idParentID.Value = parentID;
            aclAdapter.SelectCommand.Parameters.Add(idParentID);

            DataTable aclTable = new DataTable();
            aclAdapter.Fill(aclTable);

            // Each parent row except the current user's is re-targeted to itemID with the
            // INHERITED bit added. Calling AcceptChanges and then SetAdded marks each edited row
            // as new, so Update issues INSERTs for itemID instead of UPDATEs against the parent's
            // rows. The current user's row stays unchanged and is not written.
            foreach (DataRow aclRow in aclTable.Rows)
            {
                if ((int)aclRow["UserID"] != conn.CurrentUser)
                {
                    aclRow["AccessMask"] = (int)aclRow["AccessMask"] | PERMISSIONS.INHERITED;
                    aclRow["ItemID"] = itemID;
                    aclRow.AcceptChanges();
                    aclRow.SetAdded();
                }
            }
            aclAdapter.Update(aclTable);
        }

        /// <summary> Change some permissions for a user on a certain item </summary>
        /// <param name="userID">ID of the user whos permissions should be changed</param>
        /// <param name="itemID">ID of the item which accessmask should be changed</param>
        /// <param name="accessMask">New access mask</param>
        /// <param name="conn">The connection</param>		
        public static void SetPermissions(int userID, int itemID, TSPermissions accessMask, DBConnection conn)
        {
            // Overload with no denied bits.
            SetPermissions(userID, itemID, accessMask, (TSPermissions)0, conn);
        }
        public static void SetPermissions(int userID, int itemID, TSPermissions accessMask, TSPermissions denyMask, DBConnection conn)
        {
            // Members of the administrator group skip the check. Everyone else must already hold,
            // on the item itself, every bit of the level that GetRequiredPermissionsLevel demands
            // for changing the target's rights.
            if (!UserGroupTriggers.UserBelongsToGroup(conn.CurrentUser, UserTriggers.GetAccountID(conn.CurrentUser, conn), UserGroupType.ADMINISTRATOR_USERS, conn))
            {

                TSPermissions currentUserPermissions = (TSPermissions)GetEffectivePermissions(conn.CurrentUser, itemID, conn);
                TSPermissions grantedPermissions = GetRequiredPermissionsLevel(userID, conn);

                if (!HasPermissions(currentUserPermissions, grantedPermissions))
                {
                    throw new PermissionException("You have no rights to change permissions for the item");
                }
            }
            // Runs for administrators and for callers who passed the check, with recursion into
            // child containers enabled.
            _setPermissions(userID, itemID, accessMask, denyMask, conn);
        }
        /// <summary>
        /// Chooses the permission a caller needs to change targetUserID's rights, and the order of
        /// checks matters. Account 1 always needs MODIFY_ROOT_USERS, and a user changing their own
        /// rights needs WRITE. Otherwise, a target whose list shares an ID with the caller's list
        /// needs WRITE, and two non-empty lists without a shared ID need MODIFY_ACCOUNT_USERS. If
        /// either list is empty, MODIFY_ROOT_USERS is required.
        /// </summary>
        private static TSPermissions GetRequiredPermissionsLevel(int targetUserID, DBConnection conn)
        {
            // Super Admin Can set middle Admin's permission as granted
            if (DBConnection.CurrentAccount == 1)
            {
                return TSPermissions.MODIFY_ROOT_USERS;
            }

            // Any user can Change his Permission
            if (targetUserID == conn.CurrentUser)
            {
                return TSPermissions.WRITE;
            }

            System.Collections.ArrayList currentUserSummary;
            System.Collections.ArrayList targetUserGroup;

            // Values bind by position and must follow the placeholder order of sqlSelectAccByUser:
            // account, user, class, account.
            DBCommand cmd = conn.CreateDBCommand("");
            cmd.CommandText = sqlSelectAccByUser;
            cmd.AddParameter("I1.ParentID", DBConnection.CurrentAccount);
            cmd.AddParameter("UIG.UserID", conn.CurrentUser);
            cmd.AddParameter("I.ClassID", 21);
            cmd.AddParameter("T.AncestorID", DBConnection.CurrentAccount);
            currentUserSummary = cmd.ExecuteSingleRowReader();

            cmd.Parameters.Clear();
            // Reuses the same command with cleared parameters; the target's class decides whether
            // it is summarised like a user or by its own ParentID.
            cmd.CommandText = String.Format(" SELECT ClassID FROM {0} WHERE ItemID = ? ", TeamServer.Configuration.TABLE.ITEMS);
            cmd.AddParameter("ItemID", targetUserID);
            // Any class other than ITEM_CLASS.USER, groups included, takes the else branch below.
            bool isUser = Convert.ToInt32(cmd.ExecuteScalar()) == ITEM_CLASS.USER;

            cmd.Parameters.Clear();

            if (isUser)
            {
                cmd.CommandText = sqlSelectAccByUser;

                cmd.AddParameter("I1.ParentID", DBConnection.CurrentAccount);
                cmd.AddParameter("UIG.UserID", targetUserID);
                cmd.AddParameter("I.ClassID", 21);
                cmd.AddParameter("T.AncestorID", DBConnection.CurrentAccount);

                targetUserGroup = cmd.ExecuteSingleRowReader();
            }
            else
            {
                // User Grousp is for Global use so, no Account ID restriction 
                cmd.CommandText = sqlSelectAccByGroup;
                cmd.AddParameter("I.ItemID", targetUserID);
                targetUserGroup = cmd.ExecuteSingleRowReader();
            }


            bool matchingGrp = false;
            // Both lists need entries for a comparison; otherwise the method falls through to the
            // highest level.
            bool hasGroup = currentUserSummary.Count > 0 && targetUserGroup.Count > 0;


            if (hasGroup)
            {

                int i = 0, j = 0;

                // Walks both lists like a merge: compare the heads, drop the smaller one, stop on
                // equality. Example: caller [4, 9] and target [7, 9]. 4 < 7 drops 4, then 9 > 7
                // drops 7, then 9 == 9 sets matchingGrp. This finds a shared ID whenever both
                // lists are in ascending order.
                while (currentUserSummary.Count > 0 && targetUserGroup.Count > 0)
                {
                    i = Convert.ToInt32(currentUserSummary[0]);
                    j = Convert.ToInt32(targetUserGroup[0]);

                    if (i == j)
                    {
                        matchingGrp = true;
                        break;
                    }
                    else
                    {
                        if (i < j)
                        {
                            currentUserSummary.RemoveAt(0);
                        }
                        else
                        {
                            targetUserGroup.RemoveAt(0);
                        }
                    }
                }

                if (matchingGrp)
                {
                    return TSPermissions.WRITE;
                }
                else
                {
                    return TSPermissions.MODIFY_ACCOUNT_USERS;
                }
            }
            return TSPermissions.MODIFY_ROOT_USERS;
        }
        /// <summary>
        /// Overload with no denied bits.
        /// </summary>
        public static void _setPermissions(int userID, int itemID, TSPermissions accessMask, DBConnection conn)
        {
            _setPermissions(userID, itemID, accessMask, (TSPermissions)0, conn);
        }
        /// <summary>
        /// Overload with recursion into child containers switched on.
        /// </summary>
        public static void _setPermissions(int userID, int itemID, TSPermissions accessMask, TSPermissions denyMask, DBConnection conn)
        {
            _setPermissions(userID, itemID, accessMask, denyMask, true, conn);
        }
        /// <summary>
        /// Sets a user's or group's explicit masks on an item without any rights check. The
        /// recursive flag only affects the user branch, where it controls whether the new mask is
        /// pushed into child containers.
        /// </summary>
        public static void _setPermissions(int userID, int itemID, TSPermissions accessMask, TSPermissions denyMask, bool recursive, DBConnection conn)
        {
            // In debug builds, execution stops here if conn has no transaction.
            System.Diagnostics.Debug.Assert(conn.Transaction != null);

            DBCommand cmd = null;
            string sqlstr = null;
            TSPermissions accessMaskCopy = accessMask;

            try
            {
                // Fetch current row values before doing the update
                int[] fullPermissions = GetFullPermissions(userID, itemID, conn);

                // Nothing to do when both the explicit access and the deny bits already match.
                // fullPermissions holds deny bits, not the stored complement, so its Deny slot
                // compares directly with denyMask.
                if ((int)accessMask == fullPermissions[(int)FullPermissionsIndices.Access] && (int)denyMask == fullPermissions[(int)FullPermissionsIndices.Deny])
                {
                    return;
                }

                // When all access is being removed, VIEW is kept in accessMaskCopy if any class-3
                // descendant still has a positive ACL for this user. The access mask passed on below
                // is this copy.
                if (accessMaskCopy == (TSPermissions)0)
                {
                    // Counts this user's rows with a positive AccessMask on class-3 items strictly
                    // below itemID; the tree's self row is excluded by itemid <> ancestorid.
                    sqlstr = string.Format(
                        @"  SELECT count(*)
                        FROM {0} as i, {1} as t
	                        left outer join tsACL as acl on acl.itemid = t.itemid and acl.userid = ?
                        WHERE t.ancestorid = ? and t.itemid <> t.ancestorid and t.itemid = i.itemid 
                            and i.classid = ?  and acl.accessmask > 0
                    ", TABLE.ITEMS, TABLE.TREE);

                    cmd = conn.CreateDBCommand(sqlstr);
                    cmd.AddParameter("acl.userid", userID);
                    cmd.AddParameter("t.ancestorid", itemID);
                    cmd.AddParameter("i.classid", 3);

                    int eContentCount = Convert.ToInt32(cmd.ExecuteScalar());
                    if (eContentCount > 0)
                    {
                        accessMaskCopy = TSPermissions.VIEW;
                    }
                }

                // Groups and users are written differently. A group row is stored or deleted as
                // given. A user row may resolve INHERITED from the parent, and afterwards prunes
                // ancestor VIEW rows and empty rows.
                if (conn.GetItemClass(userID) == ITEM_CLASS.USERGROUP)
                {
                    UpdateUserGroupPermissions(userID, itemID, accessMaskCopy, denyMask, conn);
                }
                else
                {
                    UpdateUserPermissions(userID, itemID, accessMaskCopy, denyMask, recursive, conn);
                }

                // The test uses the original accessMask, so when a zero request was turned into
                // VIEW above, no ancestor rows are added.
                if (ItemTriggers.IsInPublic(itemID, conn) && accessMask != 0)
                {
                    // we should make sure that the user can see the directories leading up to a folder we give permissions to
                    sqlstr = string.Format(
                        @"  SELECT t.AncestorID as ItemID, acl.UserID, acl.AccessMask, acl.EffectiveAccessMask, acl.DenyAccessMask, acl.AccountID
                                FROM tsTree as t
	                                left outer join tsACL as acl on acl.itemid = t.ancestorid and acl.userid = ?
                                    WHERE t.ItemID = ? AND AncestorLevel >= 3 AND t.ItemID <> t.AncestorID
                                    ORDER BY t.AncestorID DESC
                            ");

                    // cmd is null when the zero-mask count query did not run; otherwise that
                    // command is reused with its parameters cleared.
                    if (cmd == null)
                    {
                        cmd = conn.CreateDBCommand(sqlstr);
                    }
                    else
                    {
                        cmd.CommandText = sqlstr;
                        cmd.Parameters.Clear();
                    }

                    // Bound by position: the user for the LEFT JOIN, then the item whose ancestors
                    // are listed.
                    cmd.AddParameter("acl.userid", userID);
                    cmd.AddParameter("ItemID", itemID);

                    System.Data.Common.DbDataAdapter row = conn.CreateDataAdapter();
                    System.Data.DataTable tbl = new DataTable();

                    try
                    {
                        row.SelectCommand = cmd.Command;
                        row.Fill(tbl);

                        for (int i = 0; i < tbl.Rows.Count; i++)
                        {
                            DataRow rw = tbl.Rows[i];
                            // No acl row for the user on this ancestor: add one with view permissions
                            if ((rw["UserID"] is DBNull) || (rw["AccessMask"] is DBNull))
                            {
                                // New rows get VIEW only, no effective mask, a stored deny of -1
                                // (nothing denied) and the current account. Calling AcceptChanges
                                // and then SetAdded makes Update insert them.
                                rw["UserID"] = userID;
                                rw["AccessMask"] = PERMISSIONS.VIEW;
                                rw["EffectiveAccessMask"] = 0;
                                rw["DenyAccessMask"] = ALL_PERMISSIONS;
                                rw["AccountID"] = DBConnection.CurrentAccount;
                                rw.AcceptChanges();
                                rw.SetAdded();
                            }
                            else
                            {
                                // An existing row keeps its bits and gains VIEW; SetModified makes
                                // Update write it back.
                                rw["AccessMask"] = (TSPermissions)(Convert.ToInt32(rw["AccessMask"]) | PERMISSIONS.VIEW);
                                rw.AcceptChanges();
                                rw.SetModified();

                            }
                        }

                        // ItemID and UserID are set as the key before SetAdapterCommandsFromTable
                        // builds the adapter's tsACL commands from this table.
                        tbl.PrimaryKey = new DataColumn[] { tbl.Columns["ItemID"], tbl.Columns["UserID"] };
                        conn.SetAdapterCommandsFromTable(row, tbl, TABLE.ACL);
                        row.Update(tbl);
                    }
                    catch
                    {
                        throw;
                    }
                    finally
                    {
                        if (tbl != null) tbl.Dispose();
                        if (row != null) row.Dispose();
                    }
                }
            }
            catch
            {
                throw;
            }
            finally
            {
                if (cmd != null)
                {
                    cmd.Dispose();
                }
            }
        }

        /// <summary>
        /// Writes a user's own row. A mask with the INHERITED bit is replaced by the parent's
        /// AccessMask plus INHERITED: a request for INHERITED with parent mask 5 stores 5 |
        /// INHERITED, and a parent without a row gives INHERITED alone. Always returns 1.
        /// </summary>
        public static int UpdateUserPermissions(int userID, int itemID, TSPermissions accessMask, TSPermissions denyMask, bool recursive, DBConnection conn)
        {
            if (((int)accessMask & PERMISSIONS.INHERITED) != 0)
            {
                accessMask = (TSPermissions)GetParentPermissions(userID, itemID, conn);
                accessMask |= TSPermissions.INHERITED;
            }

            updatePermissionsForUser(userID, itemID, (int)accessMask, (int)denyMask, recursive, conn);
            // Removing all rights also clears VIEW-only rows on ancestors that no longer lead to
            // anything the user can access.
            if (accessMask == TSPermissions.NO_PERMISSIONS)
            {
                deleteParentViewPermissions(userID, itemID, conn);
            }

            // Finally drops every row of this user that grants, merges and denies nothing.
            deleteEmptyPermissions(userID, conn);

            return 1;
        }

        /// <summary>
        /// Visits every ancestor of itemID, highest ID first. It clears the user's row on an
        /// ancestor when that row is exactly VIEW or INHERITED | VIEW and the user holds no
        /// non-zero AccessMask on any item below that ancestor.
        /// </summary>
        private static void deleteParentViewPermissions(int userID, int itemID, DBConnection Connection)
        {
            string sqlStr;

            sqlStr = "SELECT AncestorID FROM tsTree WHERE ItemID = ? ORDER BY AncestorID DESC";
            DBCommand cmd = Connection.CreateDBCommand(sqlStr);
            cmd.AddParameter("ItemID", itemID);

            ArrayList col = cmd.ExecuteScalarReader(System.Data.CommandBehavior.Default);

            // The first parameter slot still holds the ItemID bound above; the loop overwrites it
            // with each ancestor ID, and userID becomes the second slot to match the ACL.userID
            // placeholder.
            cmd.CommandText = @"SELECT COUNT(*) FROM tsACL ACL, tsTree T WHERE T.AncestorID = ? AND T.ItemID = ACL.ItemID
                            AND ACL.userID = ? AND ACL.AccessMask != 0 AND T.ItemID != T.AncestorID";

            cmd.AddParameter("userID", userID);

            foreach (int parentID in col)
            {
                // tsTree lists the item itself among its ancestors; that row is skipped.
                if (parentID != itemID)
                {
                    TSPermissions parentPermissions = (TSPermissions)GetPermissions(userID, parentID, Connection);

                    if (parentPermissions == TSPermissions.VIEW || parentPermissions == (TSPermissions.INHERITED | TSPermissions.VIEW))
                    {
                        cmd.Parameter(0).Value = parentID;

                        if (Convert.ToInt32(cmd.ExecuteScalar()) == 0)
                        {
                            // The clear goes through _setPermissions without recursion, so the
                            // same zero-mask handling applies to the ancestor, including the
                            // class-3 VIEW check.
                            _setPermissions(userID, parentID, (TSPermissions)0, (TSPermissions)0, false, Connection);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Overload with no denied bits.
        /// </summary>
        public static int UpdateUserGroupPermissions(int userGroupID, int itemID, TSPermissions accessMask, DBConnection conn)
        {
            return UpdateUserGroupPermissions(userGroupID, itemID, accessMask, (TSPermissions)0, conn);
        }
        /// <summary>
        /// Writes a group's row. Requesting INHERITED deletes the group's row on the item and
        /// returns 0, so later reads resolve to the group's row on an ancestor, picked by highest
        /// AncestorLevel. Otherwise the row is updated or inserted, each member's effective mask on
        /// the item is recomputed, and the method returns 1.
        /// </summary>
        public static int UpdateUserGroupPermissions(int userGroupID, int itemID, TSPermissions accessMask, TSPermissions denyMask, DBConnection conn)
        {
            if (((int)accessMask & PERMISSIONS.INHERITED) != 0)
            {
                DeletePermissions(userGroupID, itemID, conn);
                return 0;
            }

            // updatePermissions returns the affected row count; 0 means the group had no row here
            // yet.
            if (updatePermissions(userGroupID, itemID, (int)accessMask, (int)denyMask, conn) == 0)
            {
                addPermissions(userGroupID, itemID, (int)accessMask, (int)denyMask, conn);
            }

            // Now, let's update all related users
            DataTable ur = getUsersForGroup(userGroupID, conn);
            foreach (DataRow dr in ur.Rows)
            {
                RecalculateEffectivePermissions((int)dr["UserID"], 0, itemID, conn);
            }

            return 1;
        }

        /// <summary>
        /// Rebuilds one user's effective mask on one item from the user's groups. When the user's
        /// explicit access there is zero, a row with zero access and the current deny bits is
        /// written first. In a public area the user's access is then pushed into child containers.
        /// </summary>
        public static void RecalculateEffectivePermissions(int userID, int exceptGroupID, int itemID, DBConnection conn)
        {
            DataTable groupTable = getGroupsForUser(userID, conn);
            int[] permissionsFromParent;

            // For a non-container without its own row, these values come from the parent's row.
            permissionsFromParent = GetFullPermissions(userID, itemID, conn);
            if (permissionsFromParent[(int)FullPermissionsIndices.Access] == 0)
            {
                if (updatePermissions(userID, itemID, permissionsFromParent[(int)FullPermissionsIndices.Access], (int)permissionsFromParent[(int)FullPermissionsIndices.Deny], conn) == 0)
                {
                    addPermissions(userID, itemID, permissionsFromParent[(int)FullPermissionsIndices.Access], (int)permissionsFromParent[(int)FullPermissionsIndices.Deny], conn);
                }
            }
            OptUpdateEffectivePermissions(userID, itemID, conn);

            if (ItemTriggers.IsInPublic(itemID, conn))
            {
                AddInheritedPermissionsToChildren(userID, itemID, permissionsFromParent[(int)FullPermissionsIndices.Access], conn, groupTable);
            }
        }

        /// <summary>
        /// Recomputes a user's effective masks after group changes. Each item where one of the
        /// user's groups has a row is recalculated and pushed down to child containers. When
        /// addGroupID is non-zero, each row of that group is also recalculated and carried into
        /// descendants that already hold a row for the user. Empty rows are dropped at the end.
        /// </summary>
        public static void RecalculateEffectivePermissions(int userID, int addGroupID, DBConnection conn)
        {
            int fullPermissionItemID;

            // Gather all of users groupermissions...

            DataTable groupTable = getGroupsForUser(userID, conn);

            DataTable permissionTable = new DataTable();
            DBCommand cmd;
            DbDataAdapter daPermissions;

            // LEFT JOIN from membership to ACL: a group without any row yields one row with DBNull
            // ItemID, which the loop skips.
            cmd = conn.CreateDBCommand(string.Format(@"  SELECT G.GroupID, A.UserID, A.ItemID, A.AccessMask
                    FROM {0} G left join {1} A on A.UserID = G.GroupID
                    WHERE G.UserID = ?", TABLE.USERS_IN_GROUPS, TABLE.ACL));
            cmd.AddParameter("G.UserID", userID);

            daPermissions = conn.CreateDataAdapter();
            daPermissions.SelectCommand = cmd.Command;
            daPermissions.Fill(permissionTable);

            foreach (DataRow groupRow in permissionTable.Rows)
            {
                object aclItemID = groupRow["ItemID"];
                if (!(aclItemID is DBNull))
                {
                    fullPermissionItemID = (int)aclItemID;
                    RecalculateEffectivePermissions(userID, 0, fullPermissionItemID, conn);
                    // Children of the item receive the user's AccessMask on the item's parent, as
                    // returned by GetParentPermissions (0 when that parent has no row).
                    AddInheritedPermissionsToChildren(userID, fullPermissionItemID, GetParentPermissions(userID, fullPermissionItemID, conn), conn, groupTable);
                }
            }
            if (addGroupID != 0)
            {
                // Reads all rows of the added group, whatever their item.
                permissionTable = getInheritedAclForUser(addGroupID, conn);
                foreach (DataRow permissionRow in permissionTable.Rows)
                {
                    fullPermissionItemID = (int)permissionRow["ItemID"];
                    RecalculateEffectivePermissions(userID, 0, fullPermissionItemID, conn);
                    updateEffectivePermissionsToChildren(userID, fullPermissionItemID, addGroupID, conn);
                }
            }
            deleteEmptyPermissions(userID, conn);
        }
        /// <summary>
        /// Resets the user's effective masks on class-3 items inside the current account's tree to
        /// 0. It then ORs each group's masks back in with MergeUserPermissions and drops empty
        /// rows. The reset must come first because MergeUserPermissions only ORs into existing
        /// effective masks.
        /// </summary>
        public static void OptRecalculateUserPermissions(int userID, DBConnection conn)
        {
            string sqlStr;
            // Values bind by position: user, class 3, current account.
            sqlStr = string.Format(
                @"  UPDATE {0}
                        SET EffectiveAccessMask = 0
                FROM {1} AS I, {2} AS T
                WHERE {0}.UserID = ? AND I.ItemID = {0}.ItemID AND I.ClassID = ? AND T.ItemID = I.ItemID 
	                AND T.AncestorID = ?", TABLE.ACL, TABLE.ITEMS, TABLE.TREE);

            DBCommand cmd = conn.CreateDBCommand(sqlStr);
            cmd.AddParameter("UserID", userID);
            cmd.AddParameter("ClassID", 3);
            cmd.AddParameter("AncestorID", DBConnection.CurrentAccount);
            cmd.ExecuteNonQuery();

            ArrayList groups = UserGroupTriggers.UserBelongsToGroups(userID, conn);
            foreach (int groupID in groups)
            {
                MergeUserPermissions(userID, groupID, conn);
            }
            deleteEmptyPermissions(userID, conn);
        }
        /// <summary>
        /// Same reset for a single item. The merge that follows still walks every item reachable
        /// from each group's rows, so rows other than itemID can gain bits.
        /// </summary>
        public static void OptRecalculateUserPermissions(int userID, int itemID, DBConnection conn)
        {
            string sqlStr;
            sqlStr = string.Format(
                @"  UPDATE {0}
                        SET EffectiveAccessMask = 0
                WHERE UserID = ? AND ItemID = ? ", TABLE.ACL);

            DBCommand cmd = conn.CreateDBCommand(sqlStr);
            cmd.AddParameter("UserID", userID);
            cmd.AddParameter("ItemID", itemID);
            cmd.ExecuteNonQuery();

            ArrayList groups = UserGroupTriggers.UserBelongsToGroups(userID, conn);
            foreach (int groupID in groups)
            {
                MergeUserPermissions(userID, groupID, conn);
            }
            deleteEmptyPermissions(userID, conn);
        }

        /// <summary>
        /// ORs one group's access into a user's EffectiveAccessMask on each item of class 3, 5 or
        /// 21 that lies at or below an item where the group has a row. Items with their own group
        /// row use its AccessMask; the rest take the value already resolved for their parent, so a
        /// mask flows down the tree. Missing user rows are created with zero access and no denied
        /// bits.
        /// </summary>
        public static void MergeUserPermissions(int userID, int userGroupID, DBConnection conn)
        {
            DbDataAdapter ad = conn.CreateDataAdapter();
            // II lists the distinct items under any item carrying a group row. The outer joins add
            // the group's own row if present, the parent, and the level-1 ancestor, which is read
            // as AccountID.
            string sqlMergeAclGroup =
                string.Format(
                @"  SELECT II.ItemID, I.ParentID, I.[Name], A.AccessMask, A.EffectiveAccessMask, A.DenyAccessMask,
                        T.AncestorID AS AccountID
                    FROM  ( 
		                SELECT DISTINCT T.ItemID
		                FROM {0} A inner JOIN {1} T ON A.ItemID = T.AncestorID  , {2} AS I 		                WHERE A.UserID = ?  AND I.ItemID = T.ItemID AND I.ClassID IN ( 3, 5, 21 ) 	                ) AS II 
	                    LEFT OUTER JOIN {0} A ON A.ItemID = II.ItemID AND A.UserID = ?
	                    INNER JOIN {2} I ON I.ItemID = II.ItemID
                    	INNER JOIN {1} T ON T.ItemID = I.ItemID AND T.AncestorLevel = 1
                    ORDER BY I.ParentID ASC", TABLE.ACL, TABLE.TREE, TABLE.ITEMS);

            DBCommand cmDistinctGroup = conn.CreateDBCommand(sqlMergeAclGroup);
            // The same group ID is bound twice, once for each placeholder in the query, by
            // position.
            cmDistinctGroup.AddParameter("A.UserID", userGroupID);
            cmDistinctGroup.AddParameter("A.UserID", userGroupID);
            ad.SelectCommand = cmDistinctGroup.Command;
            ad.SelectCommand.Transaction = cmDistinctGroup.Command.Transaction;
            DataTable aacInserted = new DataTable("GroupPermissions");
            ad.Fill(aacInserted);
            int taggedItem = 0;
            DataRow groupPermissionRow = null;
            DataRow rw;
            DataRow[] usrRows = null;
            Hashtable itemTable;
            itemTable = new Hashtable();

            // The loop moves aacInserted into itemTable, mapping each item to [access mask,
            // account]. A row without a group mask is resolved only once its parent is in the
            // table; otherwise aacIndex moves on and the row is retried on a later pass, wrapping
            // to 0 at the end. Example: rows X (own mask 5), Y (parent Z), Z (parent X). X is
            // stored, Y is skipped, Z takes 5 from X, then Y takes 5 from Z.
            int aacIndex = 0;
            int parentID = 0;
            int grpRows = aacInserted.Rows.Count;
            int rowWatchDog = 0;
            while (aacInserted.Rows.Count > 0)
            {
                groupPermissionRow = aacInserted.Rows[aacIndex];
                if (groupPermissionRow["AccessMask"] is DBNull)
                {
                    taggedItem = Convert.ToInt32(groupPermissionRow["ItemID"]);
                    parentID = Convert.ToInt32(groupPermissionRow["ParentID"]);
                    if (itemTable.ContainsKey(parentID))
                    {
                        itemTable.Add(taggedItem, new int[] { ((int[])itemTable[parentID])[(int)FullPermissionsIndices.Access], Convert.ToInt32(groupPermissionRow["AccountID"]) });
                        aacInserted.Rows.Remove(groupPermissionRow);
                        rowWatchDog = 0;
                        grpRows = aacInserted.Rows.Count;
                    }
                    else
                    {
                        rowWatchDog++;
                        aacIndex++;
                    }
                }
                else
                {
                    itemTable.Add(Convert.ToInt32(groupPermissionRow["ItemID"]), new int[] { Convert.ToInt32(groupPermissionRow["AccessMask"]), Convert.ToInt32(groupPermissionRow["AccountID"]) });
                    aacInserted.Rows.Remove(groupPermissionRow);
                    rowWatchDog = 0;
                }

                if (aacIndex >= aacInserted.Rows.Count)
                {
                    aacIndex = 0;
                }
                // rowWatchDog counts skips since the last resolved row. Once it exceeds grpRows, a
                // pass has made no progress, for example when a parent is not in the result at
                // all, and the method throws instead of looping forever.
                if (rowWatchDog > grpRows)
                {
                    throw new Exception("Lock detected. Could not recalculated user permissions.");
                }
            }

            // Second phase: load each existing row of the user so the merged masks can be applied
            // in memory and written back in one Update.
            string userTableStr = string.Format(@"  SELECT * 
                    FROM {0} A
                    WHERE A.UserID = ?", TABLE.ACL);
            cmDistinctGroup.Parameters.Clear();
            cmDistinctGroup.CommandText = userTableStr;


            cmDistinctGroup.AddParameter("A.UserID", userID);

            // The adapter's commands are built from the table definition first; the select command
            // is then replaced with the user-filtered query.
            conn.SetAdapterCommandsFromTable(ad, TABLE.ACL);
            ad.SelectCommand = cmDistinctGroup.Command;
            ad.SelectCommand.Transaction = cmDistinctGroup.Command.Transaction;
            // The generated UPDATE is narrowed to the row's user by appending a UserID condition
            // and an OleDb parameter that takes its value from each row's UserID column.
            ad.UpdateCommand.CommandText = ad.UpdateCommand.CommandText + "AND UserID = ?";
            System.Data.OleDb.OleDbParameter selOleDbParameter =
                new System.Data.OleDb.OleDbParameter();

            selOleDbParameter.ParameterName = "@UserID";
            selOleDbParameter.OleDbType = DBCommand.ToOleDbType(System.Type.GetType("System.Int32"));
            selOleDbParameter.SourceColumn = "UserID";
            ad.UpdateCommand.Parameters.Add(selOleDbParameter);
            DataTable dt = new DataTable("tsACL");
            ad.Fill(dt);

            foreach (int itemKey in itemTable.Keys)
            {
                // Filters the loaded user rows by item; at most one row is expected per item.
                usrRows = dt.Select("ItemID = " + itemKey);
                int[] values = ((int[])itemTable[itemKey]);
                if (usrRows == null || usrRows.Length == 0)
                {
                    // New rows grant nothing themselves: AccessMask 0, the group mask as
                    // EffectiveAccessMask, a stored deny of -1 so nothing is denied, and the
                    // account from the query.
                    rw = dt.NewRow();
                    rw["ItemID"] = itemKey;
                    rw["UserID"] = userID;
                    rw["AccessMask"] = 0;
                    rw["EffectiveAccessMask"] = values[0];
                    rw["DenyAccessMask"] = ALL_PERMISSIONS;
                    rw["AccountID"] = values[1];
                    dt.Rows.Add(rw);
                }
                else if (usrRows.Length == 1)
                {
                    rw = usrRows[0];
                    // OR keeps bits already merged from other groups: an existing effective mask
                    // of 2 and a group mask of 5 give 7.
                    rw["EffectiveAccessMask"] = Convert.ToInt32(rw["EffectiveAccessMask"]) | values[0];
                }
                else
                {
                    throw new Exception("More than one row on one user for one item. L'impossible??");
                }
            }
            // Writes the added and changed user rows; rows for items the merge did not touch are
            // unchanged and not written.
            ad.Update(dt);

            ad.Dispose();
            cmDistinctGroup.Dispose();
            aacInserted.Dispose();
            dt.Dispose();
        }

        /// <summary> Deletes all user accessed to a certain item </summary>
        /// <param name="itemID">ID of the item which will be affected</param>	
        public static int DeletePermissions(int itemID, DBConnection conn)
        {
            // Removes every user's and group's row on the item and returns how many rows were
            // deleted.
            string sqlstr = "DELETE FROM tsACL WHERE (ItemID = ?)";

            DBCommand cmd = conn.CreateDBCommand(sqlstr);
            cmd.AddParameter("ItemID", itemID);
            int res = cmd.ExecuteNonQuery();

            cmd.Dispose();
            cmd = null;

            return res;
        }

        /// <summary> Deletes a certain users acccess 	to a certain item </summary>
        /// <param name="userID">ID of the user whos permissions will be deleted</param>
        /// <param name="itemID"> ID of the item the user should loose its permissions to</param>
        public static int DeletePermissions(int userID, int itemID, DBConnection conn)
        {
            // Returns the number of rows deleted, 0 when the user had no row on the item.
            string sqlstr = "DELETE FROM tsACL WHERE (ItemID = ?) AND (UserID = ?)";
            DBCommand cmd = conn.CreateDBCommand(sqlstr);
            cmd.AddParameter("ItemID", itemID);
            cmd.AddParameter("UserID", userID);

            int res = cmd.ExecuteNonQuery();
            cmd.Dispose();
            cmd = null;

            return res;
        }


        /// <summary>
        /// Gets a user or user grops explicitly specified permission to a certain item
        /// </summary>
        /// <param name="userID">ID of the user or user group </param>
        /// <param name="itemID">ID of the item</param>		
        /// <returns>The items permissions, or 0x0 if none specified</returns>
        /// <remarks>If a user group is passed as userID the ItemID must be the ID of a folder or the root folder</remarks>
        public static int GetPermissions(int userID, int itemID, DBConnection conn)
        {
            // Find out if it's a user or a  user group
            int itemClass = conn.GetItemClass(userID);

            // Users and guests read their own row, falling back to the parent's for
            // non-containers. Groups read their row on the ancestor with the highest
            // AncestorLevel. Any other class throws.
            switch (itemClass)
            {
                case ITEM_CLASS.USER:
                case ITEM_CLASS.GUEST:
                    return getUserPermissions(userID, itemID, conn);
                case ITEM_CLASS.USERGROUP:
                    return getUserGroupPermissions(userID, itemID, conn);
                default:
                    throw new Exception("Invalid user identifier + (" + userID + ")");
            }
        }
        /// <summary>
        /// Returns deny bits, not the stored complement; getDenyPermissions supplies the fallbacks
        /// when no row exists.
        /// </summary>
        public static int GetDenyPermissions(int userID, int folderID, DBConnection conn)
        {
            return getDenyPermissions(userID, folderID, conn);
        }

        /// <summary>
        /// Returns [access, effective, deny bits], indexed by FullPermissionsIndices and chosen by
        /// the same class rules as GetPermissions; a missing row yields zeros.
        /// </summary>
        public static int[] GetFullPermissions(int userID, int itemID, DBConnection conn)
        {
            int itemClass = conn.GetItemClass(userID);

            switch (itemClass)
            {
                case ITEM_CLASS.USER:
                case ITEM_CLASS.GUEST:
                    return getFullUserPermissions(userID, itemID, conn);
                case ITEM_CLASS.USERGROUP:
                    return getFullUserGroupPermissions(userID, itemID, conn);
                default:
                    throw new Exception("Invalid user identifier + (" + userID + ")");
            }
        }

        /// <summary>
        /// Gets a user or user group's effective permissions to the parent of a certain item
        /// </summary>
        /// <param name="userID">ID of the user or user group </param>
        /// <param name="itemID">ID of the item</param>		
        /// <returns>The effective permissions on the item's parent</returns>
        public static int GetEffectiveParentPermissions(int userID, int itemID, DBConnection conn)
        {
            // Looks up the parent and returns the effective permissions there, with the same
            // container and fallback rules as GetEffectivePermissions.
            string sqlstr = " SELECT ParentID FROM tsItems AS I WHERE I.ItemID = ? ";
            DBCommand cmd = conn.CreateDBCommand(sqlstr);
            cmd.AddParameter("ItemID", itemID);
            int parentID = Convert.ToInt32(cmd.ExecuteScalar());
            return GetEffectivePermissions(userID, parentID, conn);
        }

        /// <summary>
        /// Gets a user or user group's effective permissions to a certain item
        /// </summary>
        /// <param name="userID">ID of the user or user group</param>
        /// <param name="itemID">ID of the item</param>		
        /// <returns>Returns the user's effective permissions
        /// regardless of implicit through ownership or specified</returns>
        public static int GetEffectivePermissions(int userID, int itemID, DBConnection conn)
        {
            string sqlstr;

            sqlstr = null;
            int permissionMask = 0, effectiveMask = 0, denyMask = 0;
            DBCommand cmd = null;

            try
            {

                cmd = conn.CreateDBCommand("");
                // For a container only its own row counts. For any other item the UNION returns
                // the item's own row first and the parent's row second. Only the first row read is
                // used, so the parent applies only when the item has no row.
                if (conn.IsContainer(itemID))
                {
                    sqlstr = @"  SELECT AccessMask, EffectiveAccessMask, DenyAccessMask 
                        FROM tsACL 
                        WHERE UserID = ? AND ItemID = ? ";

                    cmd.CommandText = sqlstr;
                    cmd.AddParameter("UserID", userID);
                    cmd.AddParameter("ItemID", itemID);
                }
                else
                {
                    sqlstr = @"  (   
                            SELECT AccessMask, EffectiveAccessMask, DenyAccessMask, 1 AS OrderNr 
                            FROM tsACL 
                            WHERE UserID = ? AND ItemID = ?
                        ) 
                        UNION   
                        (   
                            SELECT AccessMask, EffectiveAccessMask, DenyAccessMask, 2 AS OrderNr
                            FROM tsACL A, tsItems I 
						    WHERE A.UserID = ? AND A.ItemID = I.ParentID AND I.ItemID = ?
                        )
                        ORDER BY OrderNr ASC";

                    // Four positional values for the two halves of the UNION: user and item, then
                    // user and item again.
                    cmd.CommandText = sqlstr;
                    cmd.AddParameter("UserID", userID);
                    cmd.AddParameter("ItemID", itemID);
                    cmd.AddParameter("A.UserID", userID);
                    cmd.AddParameter("I.ItemID", itemID);

                }
                // The command opens the connection here and closes it in the finally block below,
                // after the reader is closed.
                cmd.OpenConnection();
                System.Data.IDataReader reader = cmd.ExecuteReader(CommandBehavior.SingleResult);

                try
                {
                    if (reader.Read())
                    {
                        permissionMask = reader.GetInt32(0);
                        effectiveMask = reader.GetInt32(1);
                        denyMask = reader.GetInt32(2);
                    }
                }
                finally
                {
                    if (reader != null)
                    {
                        reader.Close();
                    }

                    cmd.CloseConnection();
                }
            }
            finally
            {
                if (cmd != null)
                {
                    cmd.Dispose();
                }
            }
            // With no row every mask stays 0 and the result is 0. Otherwise the stored
            // DenyAccessMask, which holds the complement of the deny bits, removes denied bits.
            // Example: access 5, effective 2 and deny bits 4 give (5 | 2) & ~4 = 3.
            return (permissionMask | effectiveMask) & denyMask;
        }

        /// <summary>
        /// Returns the parent's deny bits for the user (its stored column inverted), or
        /// BASIC_ALL_PERMISSIONS when the parent has no row.
        /// </summary>
        private static int GetParentDenyPermissions(int userID, object itemID, DBConnection conn)
        {
            string sqlstr = @"SELECT ~DenyAccessMask AS DenyAccessMask FROM tsACL A, tsItems I  where A.UserID = ? AND 
                 A.ItemID = I.ParentID AND I.ItemID = ?";

            DBCommand cmd = conn.CreateDBCommand(sqlstr);
            cmd.AddParameter("userID", userID);
            cmd.AddParameter("itemID", itemID);

            object obj = cmd.ExecuteScalar();
            if (obj == null) { return BASIC_ALL_PERMISSIONS; }

            return Convert.ToInt32(obj);
        }
        /// <summary>
        /// Returns the user's explicit AccessMask on the item's parent, or 0 when there is no such
        /// row; effective and deny masks are ignored.
        /// </summary>
        public static int GetParentPermissions(int userID, int itemID, DBConnection conn)
        {
            string sqlstr = @"SELECT AccessMask FROM tsACL A, tsItems I  where A.UserID = ? AND 
                 A.ItemID = I.ParentID AND I.ItemID = ?";

            DBCommand cmd = conn.CreateDBCommand(sqlstr);
            cmd.AddParameter("userID", userID);
            cmd.AddParameter("itemID", itemID);

            object obj = cmd.ExecuteScalar();
            if (obj == null) { return 0; }

            return Convert.ToInt32(obj);
        }

        /// <summary>
        /// Three-mask variant of GetParentPermissions; the result stays all zero unless exactly
        /// three columns come back.
        /// </summary>
        public static int[] GetFullParentPermissions(int userID, int itemID, DBConnection conn)
        {
            string sqlstr = @"SELECT AccessMask, EffectiveAccessMask, DenyAccessMask 
                    FROM tsACL A, tsItems I  where A.UserID = ? AND 
                        A.ItemID = I.ParentID AND I.ItemID = ?";

            DBCommand cmd = conn.CreateDBCommand(sqlstr);
            cmd.AddParameter("userID", userID);
            cmd.AddParameter("itemID", itemID);

            ArrayList values = cmd.ExecuteSingleRowReader();
            int[] permissions = new int[3] { 0, 0, 0 };

            if (values != null && values.Count == 3)
            {
                permissions[(int)FullPermissionsIndices.Access] = Convert.ToInt32(values[0]);
                permissions[(int)FullPermissionsIndices.Effective] = Convert.ToInt32(values[1]);
                permissions[(int)FullPermissionsIndices.Deny] = ~Convert.ToInt32(values[2]);
            }
            return permissions;

        }

        /// <summary>
        /// Gets all users for a certain resource or Item.
        /// </summary>
        /// <param name="itemID">The ID of the item. </param>		
        /// <returns>A table with ID of all users that has some access too the item. </returns>
        public static DataTable GetPermissionsOwners(int itemID, DBConnection conn)
        {
            return GetPermissionsOwners(itemID, conn, false);
        }

        /// <summary>
        /// Gets all users for a certain resource or Item.
        /// </summary>
        /// <param name="itemID">The ID of the item. </param>		
        /// <returns>A table with ID of all users that has some access too the item. </returns>
        public static DataTable GetPermissionsOwners(int itemID, DBConnection conn, bool includeTempUsers)
        {
            string sqlstr = "";
            DBCommand cmd;
            DataTable permissions;
            DbDataAdapter daPermissions;
            // Container branch. It returns users or guests whose Name contains '@' with a row on
            // the item itself, plus groups with a row on the ancestor-or-self that has the highest
            // AncestorLevel among those carrying that group's row. Rows with AccessMask NONE are
            // left out. Rows that are exactly INHERITED or VIEW are kept only if some bit of
            // ALL_PERMISSIONS_NO_DENY is denied. DenyAccessMask is returned as deny bits.
            if (conn.IsContainer(itemID))
            {
                sqlstr =
                    @"	SELECT " + ITEM_CLASS.USER + @" AS ClassID, A.AccessMask, ~A.DenyAccessMask AS DenyAccessMask, A.UserID , A.ItemID AS AncestorID
						FROM tsACL A, (SELECT * FROM tsItems Where ClassID = " + ITEM_CLASS.USER + @" OR (ClassID = " + ITEM_CLASS.GUEST + " AND Name LIKE '%@%' )) AS U " +
                    @"WHERE (A.UserID = U.ItemID) AND A.ItemID = ?  " +
                    @"  AND A.AccessMask <> " + PERMISSIONS.NONE + @" AND ((A.AccessMask <> " + PERMISSIONS.INHERITED + @" AND A.AccessMask <> " + PERMISSIONS.VIEW + @" ) OR (A.DenyAccessMask " +
                    @" & " + ALL_PERMISSIONS_NO_DENY + @") <> " + ALL_PERMISSIONS_NO_DENY + @")" +
                    @"	UNION 
						SELECT " + ITEM_CLASS.USERGROUP + @" AS ClassID, A.AccessMask, ~A.DenyAccessMask AS DenyAccessMask, A.UserID, T.AncestorID 
						FROM tsUserGroups G, tsACL A, tsTree T 
						WHERE A.UserID = G.ItemID AND A.ItemID = T.AncestorID AND T.ItemID = ? AND 
                        A.AccessMask <> " + PERMISSIONS.NONE + @" AND ((A.AccessMask <> " + PERMISSIONS.INHERITED + @" AND A.AccessMask <> " + PERMISSIONS.VIEW + @") OR (A.DenyAccessMask " +
                    @" & " + ALL_PERMISSIONS_NO_DENY + @") <> " + ALL_PERMISSIONS_NO_DENY + @") AND T.AncestorLevel = 
						(Select MAX(TT.AncestorLevel) from tsTree TT, tsACL AA where TT.AncestorID = AA.ItemID 
								AND AA.UserID = A.UserID AND TT.ItemID = ?)";
            }
            else
            {
                // Non-container branch. User rows are taken from the item's parent, and the group
                // part uses the same ancestor search. The deny test uses BASIC_ALL_PERMISSIONS,
                // and DenyAccessMask is returned as stored, not inverted.
                sqlstr = @"	SELECT " + ITEM_CLASS.USER + @" AS ClassID, A.AccessMask, A.DenyAccessMask, A.UserID ,A.ItemID AS AncestorID
						FROM tsItems I, tsACL A, (SELECT * FROM tsItems Where ClassID = " + ITEM_CLASS.USER + @" OR (ClassID = " + ITEM_CLASS.GUEST + " AND Name LIKE '%@%') ) AS U " +
                    @"WHERE A.UserID = U.ItemID AND I.ItemID = ? AND A.ItemID = I.ParentID AND A.AccessMask <> " + PERMISSIONS.NONE + @" AND A.AccessMask <> " + PERMISSIONS.INHERITED +
                    @"AND (A.AccessMask <> " + PERMISSIONS.NONE + @" OR (A.DenyAccessMask " +
                    @" & " + BASIC_ALL_PERMISSIONS + @") <> " + BASIC_ALL_PERMISSIONS + @")" +
                    @"	UNION 
						SELECT " + ITEM_CLASS.USERGROUP + @" AS ClassID, A.AccessMask, A.DenyAccessMask, A.UserID , T.AncestorID
						FROM tsUserGroups G, tsACL A, tsTree T 
						WHERE A.UserID = G.ItemID AND A.ItemID = T.AncestorID AND T.ItemID = ? AND (A.AccessMask <> " + PERMISSIONS.NONE + @" OR (A.DenyAccessMask " +
                    @" & " + BASIC_ALL_PERMISSIONS + @") <> " + BASIC_ALL_PERMISSIONS + @") AND T.AncestorLevel = 
							( SELECT MAX(TT.AncestorLevel) from tsTree TT, tsACL AA where TT.AncestorID = AA.ItemID 
								AND AA.UserID = A.UserID AND TT.ItemID = ?)";
            }

            cmd = conn.CreateDBCommand(sqlstr);
            // Both queries have three placeholders, and all of them take the item ID; values bind
            // by position, so the names are only labels.
            cmd.AddParameter("ItemID1", itemID);
            cmd.AddParameter("ItemID2", itemID);
            cmd.AddParameter("ItemID3", itemID);

            permissions = new DataTable();
            daPermissions = conn.CreateDataAdapter();
            daPermissions.SelectCommand = cmd.Command;
            daPermissions.SelectCommand.Transaction = cmd.Command.Transaction;
            daPermissions.Fill(permissions);
            cmd.Dispose();
            daPermissions.Dispose();

            return permissions;
        }

        /// <summary>
        /// Checks a certain users access to a certain item
        /// </summary>		
        /// <param name="ItemID">The ID of the item </param>
        /// <param name="permissions">The required permissions </param>
        public static bool CheckPermissions(int ItemID, TSPermissions permissions, DBConnection conn)
        {
            // Checks the connection's current user.
            return CheckPermissions(conn.CurrentUser, ItemID, permissions, conn);
        }
        public static bool CheckPermissions(int ItemID, TSPermissions permissions, TSPermissions parentPermissions, DBConnection conn)
        {
            return CheckPermissions(conn.CurrentUser, ItemID, permissions, parentPermissions, conn);
        }

        /// <summary> Checks a certain users access to a certain item </summary>
        /// <param name="userID">ID of the user</param>
        /// <param name="ItemID">The ID of the item </param>
        /// <param name="permissions">The required permissions </param>
        ///  <param name="conn">The connection</param>
        public static bool CheckPermissions(int userID, int ItemID, TSPermissions permissions, DBConnection conn)
        {
            // Passes only when every requested bit is in the effective mask computed by
            // GetEffectivePermissions.
            TSPermissions effectivePermissions = (TSPermissions)GetEffectivePermissions(userID, ItemID, conn);
            return HasPermissions(effectivePermissions, permissions);
        }
        public static bool CheckPermissions(int userID, int ItemID, TSPermissions permissions, TSPermissions parentPermissions, DBConnection conn)
        {
            // Falls back to ownership: the check also passes if the connection's current user owns
            // the item and holds parentPermissions on its parent. Ownership is tested for
            // conn.CurrentUser, not for userID.
            if (!CheckPermissions(userID, ItemID, permissions, conn) && !HasOwnerPermissions(ItemID, parentPermissions, conn))
            {
                return false;
            }
            return true;
        }

        public static bool HasPermissions(TSPermissions permissions, TSPermissions accessMask)
        {
            // Every requested bit must be present. Permissions 7 with required 5 give 5 == 5,
            // true; required 8 gives 0, false. A required mask of 0 always passes.
            return (permissions & accessMask) == accessMask;
        }

        public static void ChangeOwnership(int newOwnerID, int itemID, DBConnection conn)
        {
        }

        public static string GetSqlStringForDerivedTable(int userID)
        {
            // Substitutes the user ID into the template. The query lists each item where the
            // user's own row grants some TS_ALL_PERMISSIONS bit. It also lists non-container items
            // that have no row for the user but whose parent does. Each row reports the computed
            // mask and the raw columns, with deny shown as deny bits.
            return string.Format(SqlDerivedTable, userID);
        }
        public static string GetSqlStringForDerivedTable_PermittedItems(int userID, TSPermissions accessMask)
        {
            // Lists items on which the user, directly or through any group, has every bit of
            // accessMask in AccessMask & DenyAccessMask. Example: accessMask 3 with AccessMask 7
            // and deny bits 4 gives 7 & ~4 = 3, which passes. Effective masks are not consulted.
            return string.Format(SqlDerivedTable_PermittedItems, userID, (int)accessMask);
        }

        public static void CopyPermissions(int itemFrom, int itemTo, DBConnection conn)
        {
            // Only the current user's own mask is copied; other users' rows on itemFrom are not.
            int userID = conn.CurrentUser;

            int accessMask = GetPermissions(userID, itemFrom, conn);
            // XOR clears the INHERITED bit only because the bit was just seen to be set; for
            // example INHERITED | 5 becomes 5, so the copy becomes an explicit grant.
            if ((accessMask & PERMISSIONS.INHERITED) != 0)
            {
                accessMask ^= PERMISSIONS.INHERITED;
            }

            // After the insert, the group-derived effective mask is filled in for the new row.
            addPermissions(userID, itemTo, accessMask, conn);
            OptUpdateEffectivePermissions(userID, itemTo, conn);
        }

        #endregion Public methods

        #region Private methods

        /// <summary>
        /// True only when the item's owner is the connection's current user and that user holds
        /// every bit of permis on the item's parent.
        /// </summary>
        private static bool HasOwnerPermissions(int itemID, TSPermissions permis, DBConnection conn)
        {
            ArrayList cols = GetItemsParentAndOwner(itemID, conn);

            if (cols.Count == 2 && Convert.ToInt32(cols[0]) == conn.CurrentUser)
            {
                if (HasPermissions((TSPermissions)GetEffectivePermissions(conn.CurrentUser, Convert.ToInt32(cols[1]), conn), permis))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the owner ID and the parent ID, in that order, as read by HasOwnerPermissions.
        /// </summary>
        public static ArrayList GetItemsParentAndOwner(int itemID, DBConnection conn)
        {
            DBCommand cmd1 = conn.CreateDBCommand(String.Format(@" SELECT OwnerID, ParentID FROM {0} WHERE ItemID = ? ", TABLE.ITEMS));
            cmd1.AddParameter("ItemID", itemID);
            ArrayList cols = cmd1.ExecuteSingleRowReader();
            cmd1.Dispose();
            return cols;

        }
        /// <summary>
        /// Returns 0 when the lookup throws; the error is logged with the item ID.
        /// </summary>
        public static int GetItemsOwner(int itemID, DBConnection conn)
        {
            DBCommand cmd1 = conn.CreateDBCommand(String.Format(@" SELECT OwnerID FROM {0} WHERE ItemID = ? ", TABLE.ITEMS));
            cmd1.AddParameter("ItemID", itemID);
            int ownerID = 0;
            try
            {
                ownerID = Convert.ToInt32(cmd1.ExecuteScalar());
            }
            catch (Exception ex)
            {
                TSLog.LogError(String.Format("Permission adapter->GetItemsOwner: ({0})", itemID), ex);
            }
            cmd1.Dispose();
            return ownerID;

        }

        /// <summary> Grants all default permissions to a user on a certain item </summary>
        /// <param name="userID">ID of the user who gets permissions</param>
        /// <param name="itemID">ID of the item on which the user gets permissions</param>
        /// <param name="conn">The connection</param>		
        /// <param name="accessMask">The accesses given to the user</param>
        private static int addPermissions(int userID, int itemID, int accessMask, DBConnection conn)
        {
            // No denied bits.
            return addPermissions(userID, itemID, accessMask, (int)0, conn);
        }

        /// <summary> Grants all default permissions to a user on a certain item </summary>
        /// <param name="userID">ID of the user who gets permissions</param>
        /// <param name="itemID">ID of the item on which the user gets permissions</param>
        /// <param name="conn">The connection</param>		
        /// <param name="accessMask">The accesses given to the user</param>
        private static int addPermissions(int userID, int itemID, int accessMask, int denyMask, DBConnection conn)
        {
            if (accessMask == ALL_PERMISSIONS)
            {
                accessMask = ALL_PERMISSIONS_NO_DENY;
            }

            int accountID;

            string sqlstr = @"( SELECT AncestorID FROM tsTree WHERE ItemID = ? AND AncestorLevel = 1)";
            string commonSql = "INSERT INTO tsACL (ItemID, UserID, AccessMask, EffectiveAccessMask, DenyAccessMask, AccountID) VALUES (?, ?, ?, 0, ?, ?)";

            DBCommand cmd = conn.CreateDBCommand(sqlstr);
            cmd.AddParameter("ItemID", itemID);

            accountID = Convert.ToInt32(cmd.ExecuteScalar());

            cmd.CommandText = commonSql;
            cmd.Parameters.Clear();
            cmd.AddParameter("ItemID", itemID);
            cmd.AddParameter("UserID", userID);
            cmd.AddParameter("AccessMask", accessMask);
            cmd.AddParameter("DenyAccessMask", ~denyMask);
            cmd.AddParameter("AccountID", accountID);

            int res = cmd.ExecuteNonQuery();

            cmd.Dispose();
            cmd = null;

            return res;
        }

        /// <summary> Recalculates the effective permissions of a user on all child items that have an acl.</summary>
        /// <param name="folderID">Id of parent</param>
        private static void updateEffectivePermissionsToChildren(int userID, int folderID, int addGroupID, DBConnection conn)
        {
            // Recalculates the effective mask on each child of folderID that has a row for this
            // user, then descends into that child; a child without a row ends the descent on that
            // branch.
            DBCommand cmd = conn.CreateDBCommand("");

            string sqlstr = @"SELECT I.ItemID FROM tsACL A, tsItems I  WHERE 
                                A.UserID = ? AND I.ParentID = ? AND A.ItemID = I.ItemID ";
            cmd.CommandText = sqlstr;
            cmd.AddParameter("UserID", userID);
            cmd.AddParameter("ParentID", folderID);

            DataTable childrenTable = new DataTable();
            DbDataAdapter childrenAdapter = conn.CreateDataAdapter();
            childrenAdapter.SelectCommand = cmd.Command;
            childrenAdapter.SelectCommand.Transaction = cmd.Command.Transaction;
            childrenAdapter.Fill(childrenTable);
            childrenAdapter.Dispose();
            cmd.Dispose();
            int id;

            foreach (DataRow dr in childrenTable.Rows)
            {
                id = (int)dr["ItemID"];

                // Recalculate the mask and post it
                RecalculateEffectivePermissions(userID, addGroupID, id, conn);
                updateEffectivePermissionsToChildren(userID, id, addGroupID, conn);
            }
        }
        /// <summary>
        /// Returns true and the deny bits (the stored column inverted) when the row exists;
        /// otherwise returns false with ALL_PERMISSIONS_NO_DENY left in permissions.
        /// </summary>
        private static bool get_deny_permissions(int userID, object itemID, ref int permissions, DBConnection conn)
        {
            string sqlstr = "SELECT ~DenyAccessMask AS DenyAccessMask FROM tsACL WHERE UserID = ? AND ItemID = ? ";
            DBCommand cmd = conn.CreateDBCommand(sqlstr);
            cmd.AddParameter("UserID", userID);
            cmd.AddParameter("ItemID", itemID);

            object obj = cmd.ExecuteScalar();
            permissions = ALL_PERMISSIONS_NO_DENY;

            if (obj == null)
            {
                return false;
            }
            else
            {
                permissions = (int)obj;
            }
            return true;
        }
        /// <summary>
        /// Returns false and 0 when the user has no row on the item; the boolean lets callers tell
        /// a missing row from a zero mask.
        /// </summary>
        private static bool get_permissions(int userID, int itemID, ref int permissions, DBConnection conn)
        {
            string sqlstr = "SELECT AccessMask FROM tsACL WHERE UserID = ? AND ItemID = ? ";
            DBCommand cmd = conn.CreateDBCommand(sqlstr);
            cmd.AddParameter("UserID", userID);
            cmd.AddParameter("ItemID", itemID);

            object obj = cmd.ExecuteScalar();
            permissions = 0;

            if (obj == null)
            {
                return false;
            }
            permissions = (int)obj;
            return true;
        }
        /// <summary>
        /// Fills the caller's array, allocating one when it is null. On a missing row it returns
        /// false and leaves the array as it was.
        /// </summary>
        private static bool get_fullPermissions(int userID, int itemID, ref int[] permissions, DBConnection conn)
        {
            string sqlstr = "SELECT AccessMask, EffectiveAccessMask, DenyAccessMask FROM tsACL WHERE UserID = ? AND ItemID = ? ";
            DBCommand cmd = conn.CreateDBCommand(sqlstr);
            cmd.AddParameter("UserID", userID);
            cmd.AddParameter("ItemID", itemID);

            ArrayList cols = cmd.ExecuteSingleRowReader();
            if (permissions == null)
                permissions = new int[3];

            if (cols == null || cols.Count < 3)
                return false;

            permissions[(int)FullPermissionsIndices.Access] = Convert.ToInt32(cols[0]);
            permissions[(int)FullPermissionsIndices.Effective] = Convert.ToInt32(cols[1]);
            permissions[(int)FullPermissionsIndices.Deny] = ~Convert.ToInt32(cols[2]);

            return true;
        }
        /// <summary>
        /// Own row first. A non-container without one falls back to the parent's AccessMask, while
        /// a container without one yields 0.
        /// </summary>
        private static int getUserPermissions(int userID, int itemID, DBConnection conn)
        {
            int permissions = 0;
            if (!get_permissions(userID, itemID, ref permissions, conn))
            {
                if (!conn.IsContainer(itemID))
                {
                    return GetParentPermissions(userID, itemID, conn);
                }
            }
            return permissions;
        }
        /// <summary>
        /// Same fallback as getUserPermissions, for deny bits: own row, then the parent for
        /// non-containers. A container with no row yields ALL_PERMISSIONS_NO_DENY.
        /// </summary>
        private static int getDenyPermissions(int userID, int itemID, DBConnection conn)
        {
            int permissions = ALL_PERMISSIONS_NO_DENY;
            if (!get_deny_permissions(userID, itemID, ref permissions, conn))
            {
                if (!conn.IsContainer(itemID))
                {
                    return GetParentDenyPermissions(userID, itemID, conn);
                }
            }
            return permissions;
        }

        /// <summary>
        /// Own three masks first, then the parent's for non-containers; a container without a row
        /// yields zeros.
        /// </summary>
        private static int[] getFullUserPermissions(int userID, int itemID, DBConnection conn)
        {
            int[] permissions = new int[3];
            if (!get_fullPermissions(userID, itemID, ref permissions, conn))
            {
                if (!conn.IsContainer(itemID))
                {
                    return GetFullParentPermissions(userID, itemID, conn);
                }
            }
            return permissions;
        }

        /// <summary>
        /// A group's mask comes from its row on the ancestor-or-self of itemID with the highest
        /// AncestorLevel among those where the group has a row; no such row gives 0. Four
        /// positional values: group, item, group, item.
        /// </summary>
        private static int getUserGroupPermissions(int userGroupID, int itemID, DBConnection conn)
        {
            string sqlstr = @"SELECT A.AccessMask from tsACL A , tsTree T WHERE 
	                    userID  = ? and A.itemID = T.ancestorID and T.ItemID = ?  
	                    AND ancestorlevel
		                    = 
		                    (SELECT MAX(ancestorlevel) FROM 
	                        ( SELECT A.ItemID, T.AncestorLevel, A.AccessMask from tsACL A , tsTree T WHERE 
		                    userID  = ? and A.itemID = T.ancestorID and T.ItemID = ? AND  
			                    EXISTS (SELECT * from tsACL WHERE itemID = T.ancestorID)
		                    ) as AA ) ";

            DBCommand cmd = conn.CreateDBCommand(sqlstr);
            cmd.AddParameter("UserID", userGroupID);
            cmd.AddParameter("ItemID", itemID);
            cmd.AddParameter("UserID2", userGroupID);
            cmd.AddParameter("ItemID2", itemID);

            object obj = cmd.ExecuteScalar();
            if (obj != null)
            {
                return (int)obj;
            }
            return 0;
        }
        /// <summary>
        /// Same ancestor search as getUserGroupPermissions, returning all three masks with deny
        /// inverted; the result is zeros when no row matches.
        /// </summary>
        private static int[] getFullUserGroupPermissions(int userGroupID, int itemID, DBConnection conn)
        {
            string sqlstr = @"  SELECT A.AccessMask, A.EffectiveAccessMask, A.DenyAccessMask 
                    FROM tsACL A, tsTree T 
                    WHERE   userID  = ?   AND   A.itemID = T.ancestorID   AND   T.ItemID = ?  
		                    AND ancestorlevel
			                    = 
			                    (   SELECT MAX(ancestorlevel) 
			                        FROM 
			                        (   SELECT A.ItemID, T.AncestorLevel, A.AccessMask 
			                            FROM tsACL A , tsTree T 
			                            WHERE userID  = ?   AND   A.itemID = T.ancestorID   AND   T.ItemID = ? 
				                            AND EXISTS 
					                            (   SELECT * 
					                                FROM tsACL 
					                                WHERE itemID = T.ancestorID 
					                            ) 
			                        ) AS AA 
			                    ) 
                    ";

            DBCommand cmd = conn.CreateDBCommand(sqlstr);
            cmd.AddParameter("UserID", userGroupID);
            cmd.AddParameter("ItemID", itemID);
            cmd.AddParameter("UserID2", userGroupID);
            cmd.AddParameter("ItemID2", itemID);

            int[] permissions = new int[3] { 0, 0, 0 };
            ArrayList cols = cmd.ExecuteSingleRowReader();
            if (cols != null && cols.Count == 3)
            {
                permissions[(int)FullPermissionsIndices.Access] = Convert.ToInt32(cols[0]);
                permissions[(int)FullPermissionsIndices.Effective] = Convert.ToInt32(cols[1]);
                permissions[(int)FullPermissionsIndices.Deny] = ~Convert.ToInt32(cols[2]);
            }
            return permissions;
        }
        /// <summary>
        /// Depth first below itemID, deletes this user's rows that are exactly INHERITED with no
        /// effective mask. Each child's subtree is cleared before the child's own row is removed; a
        /// child whose row does not match stops the descent there.
        /// </summary>
        private static void deleteInheritedEmptyPermissions(int itemID, int userID, DBConnection conn)
        {
            DataTable permissionTable;
            DbDataAdapter permissionAdapter;
            int childItemID;

            permissionTable = new DataTable();
            permissionAdapter = conn.CreateDataAdapter();

            DBCommand cmd = conn.CreateDBCommand("");
            DBCommand cmdD = conn.CreateDBCommand("DELETE FROM tsACL WHERE ItemID = ? AND UserID = ?");
            // The item value bound here is replaced on each ExecuteNonQuery call, which receives
            // the child and user IDs as values.
            cmdD.AddParameter("ItemID", 0);
            cmdD.AddParameter("UserID", userID);

            string sqlstr = "SELECT A.itemID FROM tsACL A, tsItems I " +
                "WHERE UserID = ? AND AccessMask = " + PERMISSIONS.INHERITED + " AND EffectiveAccessMask = 0 AND I.ParentID = ? AND I.ItemID = A.ItemID";

            cmd.CommandText = sqlstr;
            cmd.AddParameter("userID", userID);
            cmd.AddParameter("parentID", itemID);

            permissionAdapter.SelectCommand = cmd.Command;
            permissionAdapter.SelectCommand.Transaction = cmd.Command.Transaction;
            permissionAdapter.Fill(permissionTable);

            foreach (DataRow dr in permissionTable.Rows)
            {
                childItemID = (int)dr["ItemID"];
                deleteInheritedEmptyPermissions(childItemID, userID, conn);
                cmdD.ExecuteNonQuery(childItemID, userID);
            }
            permissionAdapter.Dispose();
            cmd.Dispose();
            cmdD.Dispose();

            return;
        }
        /// <summary>
        /// Finds the user's rows that grant nothing explicitly or through groups and deny no bit of
        /// ALL_PERMISSIONS_NO_DENY. It clears inherited empty rows below each of them, then deletes
        /// those rows in one statement.
        /// </summary>
        private static void deleteEmptyPermissions(int userID, DBConnection conn)
        {
            string sqlstr = @" SELECT itemID FROM tsACL 
                          WHERE UserID = ? AND AccessMask = 0 AND EffectiveAccessMask = 0 AND 
                          (DenyAccessMask & " + ALL_PERMISSIONS_NO_DENY + @" ) = " + ALL_PERMISSIONS_NO_DENY;

            DataTable permissionTable = new DataTable();
            DbDataAdapter permissionAdapter = conn.CreateDataAdapter();

            DBCommand cmd = conn.CreateDBCommand(sqlstr);
            cmd.AddParameter("userID", userID);
            permissionAdapter.SelectCommand = cmd.Command;
            permissionAdapter.SelectCommand.Transaction = cmd.Command.Transaction;
            permissionAdapter.Fill(permissionTable);

            foreach (DataRow dr in permissionTable.Rows)
            {
                deleteInheritedEmptyPermissions((int)dr["ItemID"], userID, conn);
            }

            sqlstr = @"DELETE FROM tsACL WHERE UserID = ? 
                        AND AccessMask = 0 AND EffectiveAccessMask = 0 AND (DenyAccessMask &  " + ALL_PERMISSIONS_NO_DENY + ") = " + ALL_PERMISSIONS_NO_DENY;

            DBCommand delCmd = conn.CreateDBCommand(sqlstr);
            delCmd.AddParameter("UserID", userID);
            delCmd.ExecuteNonQuery();
            permissionTable.Dispose();
            permissionAdapter.Dispose();
            cmd.Dispose();
            delCmd.Dispose();
        }

        /// <summary>
        /// Member IDs of a group, one UserID per row.
        /// </summary>
        internal static DataTable getUsersForGroup(int groupID, DBConnection conn)
        {
            string sqlstr = string.Format("SELECT UserID FROM {0} WHERE GroupID = ? ", TeamServer.Configuration.TABLE.USERS_IN_GROUPS);
            DBCommand cmd = conn.CreateDBCommand(sqlstr);
            cmd.AddParameter("GroupID", groupID);

            DbDataAdapter ad = conn.CreateDataAdapter();
            ad.SelectCommand = cmd.Command;
            DataTable dt = new DataTable();
            ad.Fill(dt);
            

            ad.Dispose();
            cmd.Dispose();

            return dt;
        }
        /// <summary>
        /// IDs of the groups the user belongs to, one GroupID per row.
        /// </summary>
        private static DataTable getGroupsForUser(int userID, DBConnection conn)
        {
            string sqlstr = string.Format("SELECT GroupID FROM {0} WHERE UserID = ? ", TeamServer.Configuration.TABLE.USERS_IN_GROUPS);
            DBCommand cmd = conn.CreateDBCommand(sqlstr);
            cmd.AddParameter("UserID", userID);

            DbDataAdapter ad = conn.CreateDataAdapter();
            ad.SelectCommand = cmd.Command;
            ad.SelectCommand.Transaction = cmd.Command.Transaction;
            DataTable dt = new DataTable();
            ad.Fill(dt);

            return dt;
        }

        /// <summary>
        /// Rows of userID on itemID and on every item below it in tsTree.
        /// </summary>
        private static DataTable getInheritedAclForUser(int userID, int itemID, DBConnection conn)
        {
            // Gets all defined permissions for a user which is inherited from a certain item

            DBCommand cmd = conn.CreateDBCommand("");
            string sqlstr = string.Format("SELECT A.UserID, A.ItemID FROM {0} A, {1} T WHERE A.UserID = ? " +
                "AND A.ItemID = T.ItemID AND T.AncestorID = ?", TeamServer.Configuration.TABLE.ACL, TeamServer.Configuration.TABLE.TREE);
            cmd.CommandText = sqlstr;
            cmd.AddParameter("UserID", userID);
            cmd.AddParameter("AncestorID", itemID);

            DbDataAdapter ad = conn.CreateDataAdapter();
            ad.SelectCommand = cmd.Command;
            ad.SelectCommand.Transaction = cmd.Command.Transaction;
            DataTable dt = new DataTable();
            ad.Fill(dt);
            ad.Dispose();
            cmd.Dispose();

            return dt;
        }
        /// <summary>
        /// Every row of userID, with its item and explicit mask; RecalculateEffectivePermissions
        /// reads a group's rows through it.
        /// </summary>
        private static DataTable getInheritedAclForUser(int userID, DBConnection conn)
        {
            // Gets all defined permissions for a user

            DBCommand cmd = conn.CreateDBCommand("");
            string sqlstr = string.Format("SELECT UserID, ItemID, AccessMask FROM {0} WHERE UserID = ? ", TeamServer.Configuration.TABLE.ACL);
            cmd.CommandText = sqlstr;
            cmd.AddParameter("UserID", userID);

            DbDataAdapter ad = conn.CreateDataAdapter();
            ad.SelectCommand = cmd.Command;
            ad.SelectCommand.Transaction = cmd.Command.Transaction;
            DataTable aacInserted = new DataTable();
            ad.Fill(aacInserted);
            ad.Dispose();
            cmd.Dispose();

            return aacInserted;
        }

        /// <summary>
        /// Sets only the EffectiveAccessMask. When no row exists, the public AddPermissions inserts
        /// a zero-access row, which also refreshes the item's other owners. The update then runs
        /// again and finds the new row, so the recursion stops.
        /// </summary>
        private static void updateEffectiveMask(int userID, int folderID, int accessMask, DBConnection conn)
        {
            if (accessMask == ALL_PERMISSIONS)
            {
                accessMask = ALL_PERMISSIONS_NO_DENY;
            }
            string sqlstr = string.Format(@"UPDATE {0} SET EffectiveAccessMask = ? 
                  WHERE UserID = ? AND ItemID = ?", TeamServer.Configuration.TABLE.ACL);

            DBCommand cmd = conn.CreateDBCommand(sqlstr);
            cmd.AddParameter("EffectiveMask", accessMask);
            cmd.AddParameter("UserID", userID);
            cmd.AddParameter("ItemID", folderID);
            int res = cmd.ExecuteNonQuery();

            if (res == 0)
            {
                AddPermissions(userID, folderID, (TSPermissions)0, conn);
                updateEffectiveMask(userID, folderID, accessMask, conn);
            }
        }
        /// <summary>
        /// Updates first, and inserts through the public AddPermissions when no row exists; in
        /// either case the recursive flag controls the push into child containers.
        /// </summary>
        private static void updatePermissionsForUser(int userID, int itemID, int accessMask, int denyMask, bool recursive, DBConnection conn)
        {
            if (updatePermissions(userID, itemID, accessMask, denyMask, conn) == 0)
            {
                AddPermissions(userID, itemID, (TSPermissions)accessMask, (TSPermissions)denyMask, conn);
                if (recursive)
                {
                    AddInheritedPermissionsToChildren(userID, itemID, accessMask, denyMask, conn, null);
                }
            }
            else if (recursive)
            {
                AddInheritedPermissionsToChildren(userID, itemID, accessMask, denyMask, conn, null);
            }
        }

        /// <summary> Change some permissions for a user on a certain item </summary>
        /// <param name="userID">ID of the user whos permissions should be changed</param>
        /// <param name="itemID">ID of the item which accessmask should be changed</param>
        /// <param name="accessMask">New access mask</param>		
        private static int updatePermissions(int userID, int itemID, int accessMask, int denyMask, DBConnection conn)
        {
            if (accessMask == ALL_PERMISSIONS)
            {
                accessMask = ALL_PERMISSIONS_NO_DENY;
            }

            string sqlstr = "   UPDATE tsACL SET AccessMask = ?, DenyAccessMask = ? " +
                            "                    WHERE (ItemID = ?) AND (UserID = ?) ";

            DBCommand cmd = conn.CreateDBCommand(sqlstr);
            cmd.AddParameter("AccessMask", accessMask);
            cmd.AddParameter("DenyAccessMask", ~denyMask);
            cmd.AddParameter("ItemID", itemID);
            cmd.AddParameter("UserID", userID);

            int res = cmd.ExecuteNonQuery();

            cmd.Dispose();
            cmd = null;

            return res;
        }
        /// <summary>
        /// Sets AccessMask (with INHERITED added) or EffectiveAccessMask on the user's rows below
        /// parentID, limited to items whose parent has some row lacking the INHERITED bit. A plain
        /// VIEW mask is not written to AccessMask.
        /// </summary>
        private static void updateInheritedPermissions(int userID, int parentID, int accessMask, bool isEffective, DBConnection conn)
        {
            if (accessMask == ALL_PERMISSIONS)
            {
                accessMask = ALL_PERMISSIONS_NO_DENY;
            }
            if (!isEffective && accessMask == PERMISSIONS.VIEW)
            {
                return;
            }

            DBCommand cmd = conn.CreateDBCommand("");

            string sqlstr = @"UPDATE {0} Set {1} = ? 
                    WHERE userID = ? AND " + cmd.CheckBitMask("AccessMask") + @" 
                    AND ItemID IN 
	                (SELECT I.ItemID FROM tsTree T , tsItems I WHERE AncestorID = ? AND I.ItemID = T.ItemID 
		            AND 
		            EXISTS (SELECT * FROM tsACL A WHERE A.ItemID = I.ParentID AND ((A.AccessMask & ?) = 0)))";
            if (!isEffective)
            {
                accessMask |= PERMISSIONS.INHERITED;
            }

            cmd.CommandText = string.Format(sqlstr, TeamServer.Configuration.TABLE.ACL, isEffective ? "EffectiveAccessMask" : "AccessMask");
            // Five positional values: the new mask, the user, INHERITED for the test built by
            // CheckBitMask, the parent, and INHERITED again for the parent-row test.
            cmd.AddParameter("AccessMask", accessMask);
            cmd.AddParameter("UserID", userID);
            cmd.AddParameter("AccessMaskCheck", PERMISSIONS.INHERITED);
            cmd.AddParameter("ParentID", parentID);
            cmd.AddParameter("AccessMaskCheck2", PERMISSIONS.INHERITED);

            cmd.ExecuteNonQuery();

            cmd.Dispose();
        }

        /// <summary>
        /// Sets the user's effective mask on folderID to the OR of the user's groups' masks,
        /// reading each group from its row on the ancestor-or-self with the highest AncestorLevel.
        /// For example, groups giving 1 and 4 write 5. With no group rows, 0 is written.
        /// </summary>
        private static void OptUpdateEffectivePermissions(int userID, int folderID, DBConnection conn)
        {
            DBCommand cmd = conn.CreateDBCommand(string.Format(
                @"  SELECT G.GroupID, A.AccessMask from
                        {0} G left join {1} A on G.GroupID = A.UserID, {2} T
                    WHERE A.itemID = T.ancestorID and T.ItemID = ?  
                        AND ancestorlevel
	                        = 
	                        (SELECT MAX(ancestorlevel) FROM 
                            ( SELECT A.ItemID, T.AncestorLevel, A.AccessMask from {1} A , {2} T WHERE 
	                        userID = G.GroupID and A.itemID = T.ancestorID and T.ItemID = ? AND  
		                        EXISTS (SELECT * from tsACL WHERE itemID = T.ancestorID)
	                        ) as AA ) 
                        AND G.UserID = ?",
                        TABLE.USERS_IN_GROUPS, TABLE.ACL, TABLE.TREE));

            // Positional values: the folder, the folder again for the subquery, then the user.
            cmd.AddParameter("T.ItemID", folderID);
            cmd.AddParameter("T.ItemID", folderID);
            cmd.AddParameter("G.UserID", userID);

            DbDataAdapter ad = conn.CreateDataAdapter();
            ad.SelectCommand = cmd.Command;

            DataTable dt = new DataTable();
            int accessMask;

            try
            {
                ad.Fill(dt);
                accessMask = 0;
                object obj;
                foreach (DataRow dr in dt.Rows)
                {
                    obj = dr["AccessMask"];
                    if (!(obj is DBNull))
                    {
                        accessMask |= Convert.ToInt32(obj);
                    }
                }
                updateEffectiveMask(userID, folderID, accessMask, conn);
            }
            finally
            {
                if (ad != null) ad.Dispose();
                if (dt != null) dt.Dispose();
            }

            return;
        }

        /// <summary>
        /// Removes every row of the user or group on any item and returns the count.
        /// </summary>
        internal static int ClearPermissions(int userID, DBConnection conn)
        {
            string sqlstr = "DELETE FROM tsACL WHERE (UserID = ?)";

            DBCommand cmd = conn.CreateDBCommand(sqlstr);
            cmd.AddParameter("UserID", userID);
            int res = cmd.ExecuteNonQuery();

            cmd.Dispose();
            cmd = null;

            return res;
        }

        #endregion Private methods

        #region Static initalizer

        /// <summary>
        /// Builds the SQL templates once before first use; the readonly fields can only be assigned
        /// here.
        /// </summary>
        static PermissionAdapter()
        {
            SqlDerivedTable =
                @"  select I.ItemID, ((A.AccessMask | A.EffectiveAccessMask) & A.DenyAccessMask) as AccessMask, 
                    A.AccessMask AS AllowPermission, ~A.DenyAccessMask AS DenyPermission, A.EffectiveAccessMask AS EffectivePermission
			    from tsItems I, tsACL A 
			    where I.ItemID = A.ItemID and A.UserID = {0} and (((A.AccessMask | A.EffectiveAccessMask) & A.DenyAccessMask) & " + Convert.ToInt32(TSPermissions.TS_ALL_PERMISSIONS) + @") <> 0
			    union 
			    select I.ItemID, ((A.AccessMask | A.EffectiveAccessMask) & A.DenyAccessMask) as AccessMask, 
                    A.AccessMask AS AllowPermission, ~A.DenyAccessMask AS DenyPermission, A.EffectiveAccessMask AS EffectivePermission
			    from tsItems I, tsACL A ,tsClasses C
				where I.ParentID = A.ItemID  AND C.ClassID = I.ClassID AND C.IsContainer = 0 AND
                    A.UserID = {0} and (((A.AccessMask | A.EffectiveAccessMask) & A.DenyAccessMask) & " + Convert.ToInt32(TSPermissions.TS_ALL_PERMISSIONS) + @") <> 0
			        and not exists (select II.ItemID 
			                        from tsItems II, tsACL AA 
			                        where (II.ItemID = I.ItemID and AA.ItemID = I.ItemID  and AA.userID = {0}) ) ";


            // Above we will try to fetch the acl of each item and we will exclude
            // those items that have their own ACL because they do have the same
            // permissions as above...

            SqlDerivedTable_PermittedItems = @"SELECT DISTINCT ItemID FROM ( 
		        SELECT A.ItemID FROM tsACL A WHERE (A.UserID = {0}) AND ((A.AccessMask & A.DenyAccessMask) & {1} = {1})
		            UNION 
		        SELECT A.ItemID FROM tsACL A INNER JOIN tsUserInGroups G ON A.UserID = G.GroupID WHERE G.UserID = {0} AND
		            ((A.AccessMask & A.DenyAccessMask) & {1} = {1})
		        ) AS ACL";


            // The inner query takes the distinct ParentID of groups directly under the account
            // that the user belongs to, which by its own filter is the account ID. The outer query
            // returns that item only if it has the class passed as the third value and a tree row
            // with the account as ancestor. Any ID it returns is therefore the account ID itself.
            string UserSummary =
                string.Format(
                    @"  SELECT I.ItemID 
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
                        AND T.AncestorID = ? 
            ",
            TeamServer.Configuration.TABLE.ITEMS,
            TeamServer.Configuration.TABLE.USERS_GROUP,
            TeamServer.Configuration.TABLE.USERS_IN_GROUPS,
            TeamServer.Configuration.TABLE.TREE);
            sqlSelectAccByUser = UserSummary;

            sqlSelectAccByGroup = string.Format(@"  SELECT I.ParentID 
                FROM {0} AS I 
                WHERE I.ItemID = ? 
            ", TeamServer.Configuration.TABLE.ITEMS);


        }

        #endregion Static initalizer
    }
}
