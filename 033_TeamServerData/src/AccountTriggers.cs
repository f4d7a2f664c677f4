namespace TeamServer.Data
{
	using System;

    /// <summary>
    /// Class created to implement features inherited from the ContainerTriggers class
    /// </summary>
	public class AccountTriggers: ContainerTriggers
	{
		/// <summary>
		/// The connection and table are passed on to ContainerTriggers, with 5 as the class ID.
		/// </summary>
		public AccountTriggers(DBConnection conn, string table) : base(conn, 5, table) //5 = AccountClassID
		{
        }

        public const string ACCOUNT_USERS_FOLDER_NAME = "Users";

        /// <summary>
        /// Gets the account users folder ID.
        /// </summary>
        /// <param name="accountID">The account ID.</param>
        /// <param name="conn">The connection.</param>
        /// <returns>UsersFolderID or 0 if no entry exists.</returns>
        public static int GetUsersFolderID(int accountID, DBConnection conn)
        {
            DBCommand cmd = conn.CreateDBCommand("");

            // ClassID 3 is fixed in the SQL text, while the parent and name are positional
            // parameters added in the same order as their markers.
            cmd.CommandText = string.Format("  SELECT ItemID FROM {0} \r\n" +
                                            "                    WHERE ParentID = ? AND ClassID = {1} AND Name = ? ",
                                            "tsItems", 3);

            cmd.AddParameter("ParentID", accountID);
            cmd.AddParameter("Name", ACCOUNT_USERS_FOLDER_NAME);

            object val = cmd.ExecuteScalar();

            // ExecuteScalar returns null when there are no rows. A DBNull value would make
            // Convert.ToInt32 throw.
            if (val == null)
            {
                return 0;
            }
            return Convert.ToInt32(val);
        }

        /// <summary>
        /// Gets the account application folder ID.
        /// </summary>
        /// <param name="accountID">The account ID.</param>
        /// <param name="appFolderGuid">The GUID of the application folder.</param>
        /// <param name="conn">The connection.</param>
        /// <returns>ApplicationFolderID or 0 if no entry exists.</returns>
        public static int GetApplicationFolderID(int accountID, Guid appFolderGuid, DBConnection conn)
        {
            // Unlike the users-folder lookup, there is no ClassID filter here, so any child whose
            // name matches is returned.
            DBCommand cmd = conn.CreateDBCommand("");

            cmd.CommandText = string.Format("  SELECT ItemID FROM {0} \r\n" +
                                            "                    WHERE ParentID = ?  AND Name = ? ",
                                            "tsItems");

            cmd.AddParameter("ParentID", accountID);
            // Goes through the Guid overload, so the folder is matched by the GUID's string form.
            cmd.AddParameter("Name", appFolderGuid);

            object val = cmd.ExecuteScalar();

            if (val == null)
            {
                return 0;
            }
            return Convert.ToInt32(val);
        }

        
        /// <summary>
        /// Gets the account AllowSelfDisable.
        /// </summary>
        /// <param name="accountID">The account ID.</param>
        /// <param name="conn">The connection.</param>
        /// <returns>AllowSelfDisableFlag</returns>
        public static bool GetAllowSelfDisable(int accountID, DBConnection conn)
        {
            DBCommand cmd = conn.CreateDBCommand(string.Format("  SELECT SelfDisable FROM {0} \r\n" +
                                            "                    WHERE ItemID = ? ", "tsAccounts"));

            cmd.AddParameter("ItemID", accountID);

            object val = cmd.ExecuteScalar();

            // A missing account reads as false. A NULL column value becomes DBNull, which
            // also reads as false.
            if (val == null || val == DBNull.Value)
            {
                return false;
            }
            return Convert.ToBoolean(val);
        }

        /// <summary>
        /// Gets the account ExtLinkValidityLimit.
        /// </summary>
        /// <param name="accountID">The account ID.</param>
        /// <param name="conn">The connection.</param>
        /// <returns>ExtLinkValidityLimit</returns>
        public static int GetExtLinkValidityLimit(int accountID, DBConnection conn)
        {
            DBCommand cmd = conn.CreateDBCommand(string.Format("  SELECT ExtLinkValidityLimit FROM {0} \r\n" +
                                            "                    WHERE ItemID = ? ", "tsAccounts"));

            cmd.AddParameter("ItemID", accountID);

            object val = cmd.ExecuteScalar();

            // A missing account gives 0. A NULL column value becomes DBNull, which
            // also gives 0.
            if (val == null || val == DBNull.Value)
            {
                return 0;
            }
            return Convert.ToInt32(val);
        }

	}
}
