using System;
using System.Collections;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using System.Net;
using System.Security.Cryptography;
using System.Security.Principal;
using System.Threading;

using TeamServer.Classes.Factory;
using TeamServer.Configuration;
using TeamServer.Data;
using TeamServer.Interfaces;
using TeamServer.Logger;
using TeamServer.Utils;


namespace TeamServer.DataAdapters
{
    /// <summary>
    /// administration of users
    /// </summary>
    public class UserAdapter : ClassTableAdapter, IUserAdapter
    {
        private const string PERSONID = "PersonID";

        private string InsertUserSQL =
            "INSERT INTO " + TABLEUSERS + " (ItemID, Revision, PWD, Description, ItemSize, DateCreated, " +
            "AccountDisabled, EditorID, AccountExpirationDate) VALUES (?,?,?,?,?,?,?,?,?)";


        protected string sqlSelectUser = "SELECT * from " + TABLEUSERS;


        private string sqlWhereUser = " WHERE ItemID = ?";

        #region User Profile SQLs
        private const string tblUserProfile = "tsUserProfiles";
        private const string dsUserProfile = "tsUserProfiles";

        private DbDataAdapter userProfileAdapter;

        private string sqlSelectUserProfile =
                "SELECT EntryID, ItemID, ProfileName, XMLDescription " +
                "FROM " + tblUserProfile;

        private string sqlSelectUserProfileID =
                "SELECT EntryID, ItemID, ProfileName " +
                "FROM " + tblUserProfile;

        private string sqlUpdateUserProfile =
                "UPDATE " + tblUserProfile + " SET ProfileName = ?, " +
                "XMLDescription = ? WHERE ItemID = ? AND EntryID = ?";

        private string sqlSelectUserActiveProfileBody =
                "SELECT XMLDescription " +
                "FROM " + tblUserProfile + " , " + TABLEUSERS + " " +
                "WHERE " + TABLEUSERS + ".ItemID = ? AND " + TABLEUSERS + ".ActiveProfileID = " + tblUserProfile + ".EntryID";

        private string sqlSelectUserProfileBody =
                "SELECT XMLDescription " +
                "FROM tsUserProfiles " +
                "WHERE ItemID = ? AND EntryID = ?";
        #endregion

        private string sqlSetUserDetails =
                "UPDATE tsUsers SET PersonID = ? WHERE ItemID = ?";


        private string sqlIsUserExists = " SELECT COUNT(*) " +
                "FROM " + TABLEITEMS +
                " WHERE Name LIKE ? AND ParentID = ? AND ClassID = " + (int)TeamServer.Configuration.Class.User;

        private string selectAccountsEnding = " FROM " + TABLEITEMS + " AS I, " + TABLEACCOUNTS + " AS A " +
                                " WHERE I.Name = ? AND I.ClassID = " + (int)TeamServer.Configuration.Class.Account +
                                " AND        I.ItemID = A.ItemID AND I.Revision = A.Revision ";


        private readonly string selectUsersEnding =
                    string.Format("  FROM {0} as U, {1} AS M, {2} AS I \r\n" +
                            "                            WHERE M.EAddress = ? \r\n" +
                            "                            AND U.AccountDisabled = 0 \r\n" +
                            "                            AND (U.AccountExpirationDate IS NULL OR U.AccountExpirationDate > ?) \r\n" +
                            "                            AND U.PersonID = M.ItemID AND I.ItemID = U.ItemID ",
                                TABLEUSERS, TABLEMAILS, TABLEITEMS);


        public override string TableName => TABLEUSERS;


        public override DBConnection Connection
        {
            get
            {
                if (base.Connection == null)
                    base.Connection = DBConnection.GetConnection(TSSettingsEx.AdminConnectionSettings);

                return base.Connection;
            }
        }

        /// <summary>
        /// Create a user adapter instance with default connection
        /// </summary>
        public UserAdapter() : base((int)TeamServer.Configuration.Class.User)
        {
            CreateCommands();
        }

        /// <summary>
        /// Create a user adapter object and assign the passed connection to it
        /// </summary>
        /// <param name="conn"></param>
        public UserAdapter(DBConnection conn) : base((int)TeamServer.Configuration.Class.User, conn)
        {
            CreateCommands();
        }

        /// <summary>
        /// Create data commands
        /// </summary>
        private void CreateCommands()
        {
            //Insert command
            DBCommand insertCommand = Connection.CreateDBCommand(Connection.GetNormalizedCommandText(InsertUserSQL, "@ItemID,@Revision,@Password,@Description,@ItemSize,@DateCreated,@AccountDisabled,@EditorID,@AccountExpirationDate"));
            ((IDbDataAdapter)classTableAdapter).InsertCommand = (IDbCommand)insertCommand.Command;

            insertCommand.AddParameter("@ItemID", DbType.Int32, 32, ITEM);
            insertCommand.AddParameter("@Revision", DbType.Int32, 32, REVISION);
            insertCommand.AddParameter("@Password", DbType.Binary, 64, "Pwd");
            insertCommand.AddParameter("@Description", DbType.String, 32, "Description");
            insertCommand.AddParameter("@ItemSize", DbType.Int32, 32, "ItemSize");
            insertCommand.AddParameter("@DateCreated", DbType.DateTime, 32, DATECREATED);
            insertCommand.AddParameter("@AccountDisabled", DbType.Boolean, 1, "AccountDisabled");
            insertCommand.AddParameter("@EditorID", DbType.Int32, 32, EDITORID);
            insertCommand.AddParameter("@AccountExpirationDate", DbType.DateTime, 32, "AccountExpirationDate");

            //Select command
            DBCommand selectCommand = Connection.CreateDBCommand(sqlSelectUser);
            ((IDbDataAdapter)classTableAdapter).SelectCommand = (IDbCommand)selectCommand.Command;
        }

        /// <summary>
        /// Create new User Item
        /// </summary>
        /// <param name="userDS">user item dataset</param>
        /// <param name="personDS">person item dataset</param>
        public DataSet CreateItem(DataSet userDS, DataSet personDS)
        {
            DataSet ds = null;

            try
            {
                Connection.Open(this);
                // Person and user rows are written in one transaction, so a failure in either one
                // rolls back both.
                Connection.BeginTransaction(this, IsolationLevel.ReadUncommitted);

                //assign a temporary parent id to the user
                DataTable personTS = personDS.Tables[TABLEITEMS];
                // The person item must get its parent ID remapped before insert, or it would keep
                // the placeholder parent sent by the client.
                foreach (DataRow dr in personTS.Rows)
                    ((BaseTrigger)trigger).ReplaceParentID(dr);

                PersonAdapter personAdapter = new PersonAdapter(Connection);
                DataSet insertedPersonDS = personAdapter.CreateItem(personDS);

                //create a person in db
                int personID = Convert.ToInt32(insertedPersonDS.Tables[TABLEITEMS].Rows[0][ITEM]);

                // Only the first user row is linked; the method expects a single user per call.
                userDS.Tables[TABLEUSERS].Rows[0][PERSONID] = personID;

                //create a user in db
                ds = CreateItem(userDS);
                int userID = Convert.ToInt32(ds.Tables[TABLEITEMS].Rows[0][ITEM]);
                ds.Merge(insertedPersonDS);

                DataRow[] mailRowsActive;
                if (personDS.Tables.Contains(TABLEMAILS))
                {
                    // Only the first active e-mail is used to link a temporary user. If there is
                    // none, or no mail table, the link step is skipped.
                    mailRowsActive = personDS.Tables[TABLEMAILS].Select("Active = " + "1");
                    if (mailRowsActive.Length > 0)
                    {
                        LinkTemporaryUser(Convert.ToString(mailRowsActive[0]["EAddress"]), userID);
                    }
                }

                Connection.Commit(this);
                Connection.Close(this);
            }
            catch
            {
                // Rollback runs before Close so the transaction is not left open on the shared
                // connection; the original exception is then rethrown.
                Connection.Rollback(this);
                Connection.Close(this);
                throw;
            }

            return ds;
        }

        /// <summary>
        /// Updates the user and saves any changes made to the database.
        /// </summary>
        /// <param name="ds"></param>
        /// <returns></returns>
        protected override DataSet DoUpdate(DataSet ds)
        {
            // Profile changes are saved after the base item update, and the returned profile
            // table, if any, is added to the result.
            DataSet result = base.DoUpdate(ds);

            DataTable resultTable = UpdateProfiles(ds);
            if (resultTable != null)
            {
                result.Tables.Add(resultTable);
                resultTable = null;
            }
            return result;
        }

        /// <summary>
        /// returns gropu taht the username belongs
        /// </summary>
        /// <param name="UserID"></param>
        /// <returns></returns>
        public DataTable GetGroups(int UserID)
        {
            UserGroupAdapter userGroupAdapter = new UserGroupAdapter(Connection);
            return userGroupAdapter.GetUserGroups(UserID);
        }

        /// <summary>
        /// Add the user to the group
        /// </summary>
        /// <param name="userID"></param>
        /// <param name="groupID"></param>
        public void AddUserToGroup(int userID, int groupID)
        {
            UserGroupAdapter userGroupAdapter = new UserGroupAdapter(Connection);
            userGroupAdapter.AddUserToGroup(groupID, userID);
        }

        /// <summary>
        /// Remove the user from the group
        /// </summary>
        /// <param name="userID"></param>
        /// <param name="groupID"></param>
        public void RemoveUserFromGroup(int userID, int groupID)
        {
            UserGroupAdapter userGroupAdapter = new UserGroupAdapter(Connection);
            userGroupAdapter.RemoveUserFromGroup(groupID, userID);
        }

        /// The method should only be called from the remote adapter
        /// <summary>
        /// Reset User's password
        /// </summary>
        /// <param name="userID">User's ID</param>
        /// <param name="newPassword">New Password</param>
        public void ResetPassword(int userID, string newPassword)
        {
            throw new NotImplementedException("This method may only be called on remote adapter.");
        }

        /// <summary>
        /// Resets the password and, optionally, sends messge to the notification
        /// mailbox of the user stating the change.
        /// </summary>
        /// <param name="userID"></param>
        /// <param name="newPassword"></param>
        /// <param name="sendEMail"></param>
        public void ResetPassword(int userID, string newPassword, bool sendEMail)
        {
            throw new NotImplementedException("This method may only be called on remote adapter.");
        }

        /// <summary>
        /// Change the Password.
        /// </summary>
        /// <param name="userID"></param>
        /// <param name="oldPassword"></param>
        /// <param name="newPassword"></param>
        public bool ChangePassword(int userID, string oldPassword, string newPassword)
        {
            throw new NotImplementedException("This method may only be called on remote adapter.");
        }

        /// <summary>
        /// Changes the password and, optionally, sends messge to the notification
        /// mailbox of the user stating the change.
        /// </summary>
        /// <param name="userID"></param>
        /// <param name="oldPassword"></param>
        /// <param name="newPassword"></param>
        /// <param name="sendEMail"></param>
        /// <returns></returns>
        public bool ChangePassword(int userID, string oldPassword, string newPassword, bool sendEMail)
        {
            throw new NotImplementedException("This method may only be called on remote adapter.");
        }

        /// <summary>
        /// Get the preffered user login
        /// For authentication using Exchange, login will be "DOMAIN\JohnSmith"
        /// For Team server authentication, login will be just user name string literal
        /// </summary>
        /// <returns>user login</returns>
        public string GetLoginForUser(int userID)
        {
            string login = null;

            string defaultEMail = GetDefaultEMail(userID);
            // An empty address counts as missing, and Convert.ToString on a null scalar returns
            // empty, so a user without an active e-mail falls back to the item name.
            if (defaultEMail != null && defaultEMail.Length > 0)
            {
                //check whether email is unique
                string unqCommand = string.Format("SELECT Count(*) FROM {0} MA, {1} U WHERE EAddress = ? AND MA.itemID = U.PersonID", TABLEMAILS, TABLEUSERS);
                unqCommand = Connection.GetNormalizedCommandText(unqCommand, "@EMail");
                DBCommand cmd = Connection.CreateDBCommand(unqCommand);
                cmd.AddParameter("@EMail", defaultEMail);
                int count = Convert.ToInt32(cmd.ExecuteScalar());
                cmd.Dispose(); cmd = null;

                if (count == 1) //default email is unique
                    return defaultEMail;

                login = GetUserDomainName(userID);

                return login + @"\" + defaultEMail;
            }

            string loginCommand = string.Format("SELECT Name FROM {0} WHERE ItemID = ?", TABLEITEMS);
            loginCommand = Connection.GetNormalizedCommandText(loginCommand, "@ItemID");
            DBCommand loginCmd = Connection.CreateDBCommand(loginCommand);
            loginCmd.AddParameter("@ItemID", userID);
            string domainName = Convert.ToString(loginCmd.ExecuteScalar());
            loginCmd.Dispose(); loginCmd = null;

            login = GetUserDomainName(userID);
            // This fallback always has the form "domain\itemName", even when the user has no
            // e-mail at all.
            return login + @"\" + domainName;
        }

        /// This method will only be called on the remote adapter
        /// <summary>
        /// Verifies the user with the system.
        /// </summary>
        /// <param name="login">this is a properly formatted email address</param>
        /// <param name="password">Password entered, should be hashed</param>
        /// <returns>true if the login succeeded, false otherwise</returns>
        public bool Verify(string login, string password)
        {
            throw new NotImplementedException("This method may only be called on remote adapter.");
        }

        /// This method will only be called on the remote adapter
        /// <summary>
        /// Verifies the user with the system.
        /// </summary>
        /// <param name="login">this is a properly formatted email address</param>
        /// <param name="password">Password entered, should be hashed</param>
        /// <param name="byID">search by userID or emailAddress</param>
        /// <returns>true if the login succeeded, false otherwise</returns>
        public UserTypesEnum Verify(string login, string password, bool byID)
        {
            throw new NotImplementedException("This method may only be called on remote adapter.");
        }

        /// <summary>
        /// splits the login into the domain part and the user part
        /// </summary>
        /// <param name="login"></param>
        /// <returns></returns>
        private string[] _splitLogin(string login)
        {
            // Null or empty input gives two empty parts instead of failing in Substring.
            if (string.IsNullOrEmpty(login))
                return new string[] { "", "" };

            // A backslash takes priority; a forward slash is tried only when no backslash is
            // present.
            int separatorIndex = login.IndexOf("\\");
            if (separatorIndex == -1)
                separatorIndex = login.IndexOf("/");

            // Math.Max keeps the length at zero when no separator is found (index -1), so the
            // domain comes back empty rather than throwing.
            string domain = login.Substring(0, Math.Max(0, separatorIndex));
            // With no separator, separatorIndex + 1 is 0 and the whole login becomes the user
            // part; for example "ACME\jsmith" gives { "ACME", "jsmith" } and "jsmith" gives { "",
            // "jsmith" }.
            string user = login.Substring(separatorIndex + 1);

            return new string[] { domain, user };
        }

        /// <summary>
        /// reset and initialize parameters to the select command object of DataAdapter 
        /// </summary>
        /// <param name="select"></param>
        /// <param name="login"></param>
        /// <param name="accountID"></param>
        /// <returns></returns>
        private DBCommand _formSelectUser(DBCommand select, string login, int accountID)
        {
            //
            // Reset and initialize parameters
            //
            select.Parameters.Clear();

            // Looks up the user by name only inside the 'Users' folder (class 3) of the given
            // account, and only when the account is enabled and not yet expired. The parameters
            // must be added in the order the placeholders appear: parent, name, expiry date.
            string command = string.Format("SELECT I.ItemID \r\n" +
                    "                                    FROM {0} AS I ,{1} AS U,\r\n" +
                    "                                        (SELECT I1.ItemID FROM {0} AS I1 \r\n" +
                    "                                        WHERE I1.ParentID = ? AND I1.ClassID = 3 AND I1.Name = 'Users'\r\n" +
                    "                                        ) AS PI\r\n" +
                    "                    WHERE I.Name = ?\r\n" +
                    "                    AND  U.AccountDisabled = 0 \r\n" +
                    "                    AND (U.AccountExpirationDate IS NULL OR U.AccountExpirationDate > ?)\r\n" +
                    "                    AND I.ParentID = PI.ItemID AND I.ItemID = U.ItemID", TABLEITEMS, TABLEUSERS);

            command = Connection.GetNormalizedCommandText(command, "@ParentID,@Name,@AccountExpirationDate");
            select.CommandText = command;

            select.AddParameter("@ParentID", accountID);
            select.AddParameter("@Name", login);
            // The current time is compared with AccountExpirationDate, so an account stops
            // matching at the moment it expires; a NULL date means it never expires.
            select.AddParameter("@AccountExpirationDate", DateTime.Now);

            return select;
        }

        /// <summary>
        /// login method, authenticates the user supplied by user and password
        /// returns true if matched
        /// </summary>
        /// <param name="login">user email or user ID used for the authentication</param>
        /// <param name="password">the password, supplied by the user</param>
        /// <returns></returns>
        public UserTypesEnum Verify(string login, byte[] password)
        {
            throw new NotImplementedException("This method may only be called on remote adapter.");
        }

        /// <summary>
        /// Verifies the user by user ID
        /// </summary>
        /// <param name="login">user email or user ID used for the authentication</param>
        /// <param name="password">the password, supplied by the user</param>
        /// <returns></returns>
        public UserTypesEnum VerifyByID(string login, byte[] password)
        {
            throw new NotImplementedException("This method may only be called on remote adapter.");
        }

        /// <summary>
        /// Find account ID by account name
        /// </summary>
        /// <param name="domain">Account name</param>
        /// <returns>AccountID if the account name is valid</returns>
        private int FindAccountID(string domain)
        {
            if (TSSettingsEx.LogEnabled)
                TSLogger.Logger.Log(string.Format("FindAccountID (domain: {0})...", domain));

            // Without a domain the lookup falls back to the System account.
            int accountID = (int)FixedUser.System;

            if (domain != null && domain.Length > 0)
            {
                string command = "SELECT I.ItemID, A.Disabled " + selectAccountsEnding;
                command = Connection.GetNormalizedCommandText(command, "@Name");

                DBCommand select = Connection.CreateDBCommand(command);
                select.AddParameter("@Name", domain);
                ArrayList arr = select.ExecuteSingleRowReader();
                select.Dispose(); select = null;

                // The reader returns ItemID then Disabled; an unknown account and a disabled
                // account both raise the same not-found error.
                if ((arr.Count == 0) || (bool)arr[1]) //bool disabled
                    throw new AuthorizationException(TSResourceManager.GetStringResource("ERR_ACCOUNT_NOT_FOUND"));

                accountID = (int)arr[0];
            }

            if (TSSettingsEx.LogEnabled)
                TSLogger.Logger.Log(string.Format("Found account: {0}", accountID));

            return accountID;
        }

        /// <summary>
        /// Verify the user account by login
        /// </summary>
        /// <param name="domain">Account name</param>
        /// <param name="login">User login</param>
        /// <param name="password">User password</param>
        /// <returns></returns>
        protected UserTypesEnum VerifyByLogin(string domain, string login, byte[] password)
        {
            if (login.Length == 0)
                throw new AuthorizationException(TSResourceManager.GetStringResource("ERR_USERADAPTER_AUTHBYLOGIN"));

            if (TSSettingsEx.LogEnabled)
                TSLogger.Logger.Log(string.Format("VerifyByLogin: domain {0}; login {1};", domain, login));

            int accountID = FindAccountID(domain);

            DBCommand select = Connection.CreateDBCommand((string)null);
            select = _formSelectUser(select, login, accountID);

            string command0 = select.CommandText;

            //if password is null, it means Exchange account or Windows account verified in DB to have no password
            if (password != null)
            {
                command0 += " AND U.PWD = ? ";

                // The extra placeholder is appended after the three from _formSelectUser, so @PWD
                // must be the fourth parameter added.
                command0 = Connection.GetNormalizedCommandText(command0, "@PWD");
                select.CommandText = command0;
                select.AddParameter("@PWD", DbType.Binary, password);
            }
            else
            {
                select.CommandText += " AND U.PWD IS NULL";
            }

            object obj = null;

            try
            {
                obj = select.ExecuteScalar();
            }
            catch (Exception ex)
            {
                throw ex;
            }

            select.Dispose(); select = null;

            // No matching row means a bad name, a bad password, or a disabled or expired user; all
            // of these raise the same authorization error.
            if (obj == null)
                throw new AuthorizationException(TSResourceManager.GetStringResource("ERR_USERADAPTER_AUTHBYLOGIN"));

            int retUserID = obj == null ? 0 : (int)obj;

            // The verified user ID is stored in a named slot on the current thread, so only later
            // code running on this same thread can read it.
            LocalDataStoreSlot slot = Thread.GetNamedDataSlot("CurrentUserID");
            Thread.SetData(slot, retUserID);

            if (TSSettingsEx.LogEnabled)
                TSLogger.Logger.Log(string.Format("CurrentUserID set to: {0};", retUserID));

            if (retUserID == 0)
                return UserTypesEnum.None;

            return UserTypesEnum.ValidUser;
        }

        /// <summary>
        /// Verify the user account by email
        /// </summary>
        /// <param name="domain">Account name</param>
        /// <param name="login">User email</param>
        /// <param name="password">User password</param>
        /// <returns></returns>
        private UserTypesEnum VerifyByEMail(string domain, string login, byte[] password)
        {
            throw new NotImplementedException("This method may only be called on remote adapter.");
        }

        /// <summary>
        /// cleanup the record in tsTempUsers table if that row exists
        /// </summary>
        /// <param name="userID">userID</param>
        public void Disconnect(int userID)
        {
            string command =
                "UPDATE " + TABLEITEMS + " SET LockedBy = 0 " +
                "WHERE LockedBy = ?";

            command = Connection.GetNormalizedCommandText(command, "@LockedBy");

            DBCommand select = Connection.CreateDBCommand(command);

            select.AddParameter("@LockedBy", userID);
            select.ExecuteNonQuery();

            command = "SELECT Count(*) FROM " + TABLETEMPUSERS + " WHERE ItemID = ? ";
            command = Connection.GetNormalizedCommandText(command, "@ItemID");

            select.CommandText = command;
            select.Parameters.Clear();
            select.AddParameter("@ItemID", userID);

            int count = Convert.ToInt32(select.ExecuteScalar());
            // A user who still has a row in the temporary users table is deleted outright on
            // disconnect; items locked by the user are released first in either case.
            if (count > 0)
            {
                Delete(userID);
            }
        }

        /// <summary>
        /// Disconnect the user
        /// </summary>
        public void Disconnect()
        {
            try
            {
                // Errors are swallowed so that disconnecting can never throw to the caller.
                Disconnect(Connection.CurrentUserID);
            }
            catch { }
        }

        /// <summary>
        /// returns users for a specific group
        /// </summary>
        /// <param name="GroupID"></param>
        /// <param name="ds"></param>
        /// <param name="includeProfiles"></param>
        /// <param name="includeClients"></param>
        /// <param name="includePersonal"></param>
        /// <returns></returns>
        public int FillForGroup(int GroupID, DataSet ds, bool includeProfiles, bool includeClients, bool includePersonal)
        {
            return 0;
        }

        /// <summary>
        /// Sets the personal info for the user.
        /// </summary>
        /// <param name="userID">the ID of the user to set the personal info for</param>
        /// <param name="personInfoID">the ID of the personal info item for the user</param>
        public void SetPersonalInfo(int userID, int personInfoID)
        {
            // The caller needs both Create and SetPermissionsLocal permission on the user item before
            // PersonID can be changed.
            if (!PermissionAdapter.CheckPermissions(userID, TSPermissions.Create, TSPermissions.SetPermissionsLocal))
                throw new UnauthorizedAccessException("Insufficient permission to edit user info.");

            string command = sqlSetUserDetails;
            // The parameter order must match the placeholders in sqlSetUserDetails: PersonID
            // first, then the user ItemID.
            command = Connection.GetNormalizedCommandText(command, "@PersonID,@UserID");

            DBCommand setPersonalInfoCommand = Connection.CreateDBCommand(command);

            setPersonalInfoCommand.AddParameter("@PersonID", personInfoID);
            setPersonalInfoCommand.AddParameter("@UserID", userID);

            setPersonalInfoCommand.ExecuteNonQuery();
        }

        /// <summary>
        /// gets additionl users info
        /// </summary>
        /// <param name="ds"></param>
        private void GetUserAdditionalInfo(DataSet ds)
        {
            DataTable persontable = ds.Tables[TABLEUSERS];
            if (persontable == null)
                return;

            if (!persontable.Columns.Contains(PERSONID))
                return;

            string command =
                    "SELECT DISTINCT U.ItemID , P.Revision, P.FirstName, P.LastName, P.JobTitle , E.EAddress\r\n" +
                    "                    FROM {0} U, {3} IP, {1} P LEFT JOIN {2} E ON P.ItemID = E.ItemID AND E.Active = ?\r\n" +
                    "                    WHERE U.ItemID = ? AND P.ItemID = U.PersonID AND IP.ItemID = P.ItemID AND IP.Revision = P.Revision";

            command = string.Format(command, TABLEUSERS, TABLEPERSONS, TABLEMAILS, TABLEITEMS);

            command = Connection.GetNormalizedCommandText(command, "@Active,@ItemID");


            DBCommand select = Connection.CreateDBCommand(command);
            // The join keeps only active e-mail addresses; because it is a LEFT JOIN, a person
            // with no active e-mail still appears with a NULL EAddress.
            select.AddParameter("@Active", true);
            select.AddParameter("@ItemID", 0);

            DataTable table = new DataTable(TABLEPERSONS);

            foreach (DataRow rr in persontable.Rows)
            {
                // One command is reused for every user row; only the ItemID value changes, and all
                // results are added to a single Persons table.
                select.Parameter(1).Value = rr[ITEM];
                DataAdapterHelper.FillDataTable(table, select, Connection);
            }
            ds.Tables.Add(table);


            select.Dispose(); select = null;
        }

        /// <summary>
        /// Get the items for the specified classID 
        /// </summary>
        /// <param name="classID"></param>
        /// <param name="ds"></param>
        /// <returns></returns>
        public override DataSet GetItems(int classID, DataSet ds)
        {
            DataSet outputDS = base.GetItems(classID, ds);

            GetUserAdditionalInfo(outputDS);

            return outputDS;
        }

        /// <summary>
        /// sets the personal info for the user
        /// </summary>
        public void SetPersonalInfo(int userID, DataSet ds)
        {
            // Only the current user may set their own personal info; any other ID is ignored and
            // nothing happens.
            if (userID != Connection.CurrentUserID)
                return;

            PersonAdapter personAdapter = new PersonAdapter(Connection);

            // set the parentID to <personal info>
            DataTable itemTable = ds.Tables[TABLEITEMS];
            // The person item is forced under the personal-info folder whatever parent the caller
            // sent.
            itemTable.Rows[0][PARENT] = FolderType.PersonalInfo;

            int itemID = Convert.ToInt32(itemTable.Rows[0][ITEM]);
            SetPersonalInfo(userID, itemID); //set personalInfo to reference this record

            DataTable temp = personAdapter.GetItem(itemID);
            // If the person item already exists, every row is marked modified so it is updated;
            // otherwise every row is marked added so it is inserted.
            bool add = temp.Rows.Count > 0;

            //this might be an insert update, depending on whether the person information already 
            //existed before this call.
            foreach (DataTable tbl in ds.Tables)
            {
                foreach (DataRow dr in tbl.Rows)
                {
                    if (add)
                        dr.SetModified();
                    else
                        dr.SetAdded();
                }
            }

            personAdapter.Update(ds); //updates whatever if modified, or adds if inserted.
        }

        /// <summary>
        /// Get the user personal information
        /// </summary>
        /// <param name="userID">user id</param>
        /// <returns>DataSet containing Persons, Items info of the user</returns>
        public DataSet GetPersonalInfo(int userID)
        {
            string command = "SELECT PersonID FROM " + TABLEUSERS + " WHERE ItemID = ?";
            command = Connection.GetNormalizedCommandText(command, "@ItemID");

            DBCommand select = Connection.CreateDBCommand(command);

            select.AddParameter("@ItemID", userID);
            object obj = select.ExecuteScalar();

            // A NULL PersonID maps to 0, and 0 means the user has no personal info, so null is
            // returned.
            int itemID = obj == DBNull.Value ? 0 : Convert.ToInt32(obj);

            if (itemID == 0)
                return null;

            DataSet ds = null;
            using (PersonAdapter personAdapter = new PersonAdapter(Connection))
            {
                ds = personAdapter.GetItem(itemID, TeamServer.Classes.Factory.ClassFactory.GetClassInfo(TeamServer.Configuration.Class.PersonInfo).DataSet);
            }

            /*lets fill the items data now
             * we need to update items.lockedby etc. So we fill the items table manually
             * */
            ItemInfoAdapter itemAdapter = new ItemInfoAdapter(Connection);
            // Item rows are filled separately and merged in so that item fields such as LockedBy
            // come through with the person data.
            ds.Merge(itemAdapter.FillAll(itemID));
            itemAdapter = null;

            return ds;
        }

        /// <summary>
        /// return the entire info about the current user including personal info, and
        /// all the privelege info so that the tree can be completely built from this info
        /// </summary>
        /// <returns></returns>
        public virtual DataSet GetCurrentUserData()
        {
            ClassInfo ci = TeamServer.Classes.Factory.ClassFactory.GetClassInfo(TeamServer.Configuration.Class.User);

            DataSet ds = ci.DataSet;

            ClassInfo cii = ClassInfo;
            ClassCollection tCollection = cii.BaseClasses;
            // The user's own class is added after its base classes, so its table is filled last.
            tCollection.Add(cii);

            int userID = Connection.CurrentUserID;

            DataTable tt;
            // Constraints are off while the tables are merged one class at a time, because the
            // tables can be incomplete in between; they are checked again once merging ends.
            ds.EnforceConstraints = false;
            foreach (ClassInfo cInfo in tCollection)
            {
                if (ds.Tables.Contains(cInfo.TableName))
                {
                    tt = GetItem(userID, ds.Tables[cInfo.TableName], cInfo.ClassID, false);

                    if (tt != null)
                    {
                        ds.Merge(tt);
                        tt.Clear();
                        tt.Dispose();
                        tt = null;
                    }
                }
            }
            ds.EnforceConstraints = true;

            DataTable tsUsers = ds.Tables[TABLEUSERS];

            //if nothing found, return
            if (tsUsers == null || tsUsers.Rows.Count == 0)
                return ds;

            if (!tsUsers.Columns.Contains("isAdmin"))
                tsUsers.Columns.Add("isAdmin", typeof(int));

            if (!tsUsers.Columns.Contains("DomainName"))
                tsUsers.Columns.Add("DomainName", typeof(string));

            if (!tsUsers.Columns.Contains("Login"))
                tsUsers.Columns.Add("Login", typeof(string));

            if (!tsUsers.Columns.Contains("EMail"))
                tsUsers.Columns.Add("EMail", typeof(string));

            UserGroupTriggers triggers = (UserGroupTriggers)Connection.GetTrigger((int)TeamServer.Configuration.Class.UserGroup, "");

            IsAdminTypes isAdmin = IsAdminTypes.None;
            if (triggers.UserBelongsToGroup(userID, Connection.CurrentAccount, UserGroupType.Administrators))
                isAdmin = IsAdminTypes.IsAccountAdmin;

            tsUsers.Rows[0]["isAdmin"] = (int)isAdmin;

            GetUserAdditionalInfo(ds);

            return ds;
        }

        /// <summary>
        /// finds whether the specified login credential exists on the system or not
        /// </summary>
        /// <param name="login"></param>
        /// <returns></returns>
        public bool IsUserExists(string login)
        {
            throw new NotImplementedException("This method may only be called on remote adapter.");
        }

        /// <summary>
        /// disable/enable user account
        /// </summary>
        /// <param name="userID"></param>
        /// <param name="val"></param>
        public void DisableUser(int userID, bool val)
        {
            // Users may change their own account; anyone else needs membership in Administrators,
            // either of the current account or of the System account.
            if (Connection.CurrentUserID != userID &&
                !UserGroupTriggers.UserBelongsToGroup(Connection.CurrentUserID, Connection.CurrentAccount, UserGroupType.Administrators) &&
                !UserGroupTriggers.UserBelongsToGroup(Connection.CurrentUserID, (int)FixedUser.System, UserGroupType.Administrators))
            {
                throw new PermissionException("Not enough permissions to perform the operation");
            }

            if (Connection.CurrentUserID == userID) //disabling themselves
            {
                AccountTriggers accTriggers = new AccountTriggers(Connection, TABLEACCOUNTS);

                // A user disabling their own account is allowed only when the current account
                // permits self-disable.
                if (!accTriggers.GetAllowSelfDisable(Connection.CurrentAccount))
                    throw new SelfDisableException("User self disable is not allowed in this service account.");
            }

            //check if this is the last administrator.
            if (val && UserGroupTriggers.UserIsLastAdmin(userID))
                throw new LastAdminException("Cannot disable the last administrator. Please add another user to administrators group, before disabling this one.");

            string command = "UPDATE " + TABLEUSERS + " SET AccountDisabled = ? WHERE ItemID = ?";
            command = Connection.GetNormalizedCommandText(command, "@AccountDisabled,@ItemID");

            DBCommand select = Connection.CreateDBCommand(command);

            select.AddParameter("@AccountDisabled", val);
            select.AddParameter("@ItemID", userID);
            select.ExecuteNonQuery();
        }

        /// <summary>
        /// gets the DbDataAdapter for the UserProfiles table in the DB
        /// </summary>
        /// <returns></returns>
        private DbDataAdapter GetUserProfileAdapter()
        {
            // A cached adapter is reused, but its transaction is set again so it joins the
            // transaction now active.
            if (userProfileAdapter != null)
            {
                SetTransaction(userProfileAdapter);
                return userProfileAdapter;
            }

            userProfileAdapter = Connection.CreateDataAdapter();
            Connection.SetAdapterCommandsFromCommand(userProfileAdapter, sqlSelectUserProfile);

            //create the update command
            DBCommand updateCommand = Connection.CreateDBCommand(Connection.GetNormalizedCommandText(sqlUpdateUserProfile, "@Name,@ProfileName,@ItemID,@EntryID"));

            updateCommand.AddParameter("@Name", DbType.String, -1, "ProfileName");
            // Parameters are positional, so their order must match the SET and WHERE placeholders
            // in sqlUpdateUserProfile.
            updateCommand.AddParameter("@ProfileName", DbType.String, -1, "XMLDescription");
            updateCommand.AddParameter("@ItemID", DbType.Int32, 4, ITEM);
            updateCommand.AddParameter("@EntryID", DbType.Int32, 4, "EntryID");
            ((IDbDataAdapter)userProfileAdapter).UpdateCommand = (IDbCommand)updateCommand.Command;

            userProfileAdapter.UpdateCommand.Transaction =
                Connection.Transaction;

            return userProfileAdapter;
        }

        /// <summary>
        /// returns a new User Profile Table
        /// </summary>
        /// <returns></returns>
        public DataTable NewProfile()
        {
            DataTable Table = new DataTable(tblUserProfile);
            Table.Columns.Add("EntryID", System.Type.GetType("System.Int32"));
            // EntryID is the primary key of the returned table, so duplicate EntryIDs cannot be
            // added.
            Table.Constraints.Add("PK", Table.Columns[0], true);
            return Table;
        }

        /// <summary>
        /// Fills the datatable with all profiles with specified userID
        /// </summary>
        /// <param name="UserID"></param>
        /// <returns></returns>
        public DataTable FillProfiles(int UserID)
        {
            DataTable Table = NewProfile();
            string command = Connection.GetNormalizedCommandText(sqlSelectUserProfile + sqlWhereUser, "@ItemID");
            DBCommand cmd = Connection.CreateDBCommand(command);

            cmd.AddParameter("@ItemID", UserID);

            DataAdapterHelper.FillDataTable(Table, cmd, Connection);

            cmd.Dispose(); cmd = null;

            return Table;
        }

        /// <summary>
        /// returns the list of profiles available for delivery on the delivery
        /// client, which has just connected
        /// </summary>
        /// <param name="UserID"></param>
        /// <returns></returns>
        public DataTable FillProfileIDs(int UserID)
        {
            DataTable Table = NewProfile();
            string command = Connection.GetNormalizedCommandText(sqlSelectUserProfileID + sqlWhereUser, "@ItemID");
            DBCommand cmd = Connection.CreateDBCommand(command);

            cmd.AddParameter("@ItemID", UserID);

            DataAdapterHelper.FillDataTable(Table, cmd, Connection);

            cmd.Dispose(); cmd = null;

            return Table;
        }

        /// <summary>
        /// returns the userprofile with the specified body and ID
        /// </summary>
        /// <param name="UserID"></param>
        /// <param name="ProfileID"></param>
        /// <returns></returns>
        public string GetProfile(int UserID, int ProfileID)
        {
            DataTable table = NewProfile();
            string command = Connection.GetNormalizedCommandText(sqlSelectUserProfileBody, "@ItemID,@EntryID");
            DBCommand select = Connection.CreateDBCommand(command);

            select.AddParameter("@ItemID", UserID);
            select.AddParameter("@EntryID", ProfileID);
            object result = null;

            try
            {
                Connection.Open(this);
                result = select.ExecuteScalar();
            }
            finally
            {
                select.Dispose(); select = null;
                Connection.Close(this);
            }

            return (string)result;
        }

        /// <summary>
        /// Let's handle the profiles here
        /// </summary>
        /// <param name="ds"></param>
        public DataTable UpdateProfiles(DataSet ds)
        {
            // Returns null when the dataset has no profile table or that table has no pending
            // changes, so DoUpdate adds nothing.
            if (!ds.Tables.Contains(dsUserProfile)
                    || ds.Tables[dsUserProfile].GetChanges() == null)
                return null;

            return UpdateProfiles(ds.Tables[dsUserProfile]);
        }

        /// <summary>
        /// Update the User Profiles using dataset
        /// </summary>
        /// <param name="profileTable"></param>
        public DataTable UpdateProfiles(DataTable profileTable)
        {
            DataTable updated = UpdatedTable(dsUserProfile);
            foreach (DataRow dr in profileTable.Rows)
            {
                if (dr.RowState == DataRowState.Added)
                {
                    DataRow drUpdated = updated.NewRow();
                    // The client's temporary EntryID is recorded in "ID" before the insert trigger
                    // runs, and the EntryID assigned afterwards is recorded beside it, so callers
                    // can map old IDs to new ones.
                    drUpdated["ID"] = Convert.ToInt32(dr["EntryID"]);
                    ((UserTriggers)trigger).BeforeInsertUserProfile(dr);
                    drUpdated["EntryID"] = Convert.ToInt32(dr["EntryID"]);
                    updated.Rows.Add(drUpdated);
                }
            }

            DbDataAdapter adapter = GetUserProfileAdapter();
            // Only profile updates are configured on this adapter; added rows get their EntryID
            // from the trigger loop above.
            DataAdapterHelper.UpdateDataTable(profileTable, adapter, Connection);

            adapter.Dispose(); adapter = null;
            userProfileAdapter = null;
            return updated;
        }

        /// <summary>
        /// returns the currently active profile's body as a stringified XML
        /// </summary>
        /// <param name="UserID"></param>
        /// <returns></returns>
        public string GetActiveProfile(int UserID)
        {
            DataTable Table = NewProfile();
            string command = sqlSelectUserActiveProfileBody;
            command = Connection.GetNormalizedCommandText(command, "@ItemID");

            DBCommand cmd = Connection.CreateDBCommand(command);
            cmd.AddParameter("@ItemID", UserID);

            object result = null;

            try
            {
                Connection.Open(this);
                result = cmd.ExecuteScalar();
            }
            finally
            {
                Connection.Close(this);
                cmd.Dispose(); cmd = null;
            }

            return (string)result;
        }

        /// <summary>
        /// returns the updated body of the current profile on the server
        /// for the delivery client
        /// </summary>
        /// <param name="UserID"></param>
        /// <returns></returns>
        public string UpdateActiveProfile(int UserID)
        {
            return null;
        }

        /// <summary>
        /// deletes the user
        /// </summary>
        /// <param name="itemID"></param>
        protected internal override void BeforeDelete(int itemID)
        {
            ClassFactory.GetClassInfo(TeamServer.Configuration.Class.User);

            /*
             * Now, we get the PersonID and delete the 
             * person from persons table
             * */
            string command = "SELECT PersonID FROM " + TABLEUSERS + " WHERE ItemID = ?";
            command = Connection.GetNormalizedCommandText(command, "@ItemID");
            DBCommand select = Connection.CreateDBCommand(command);

            select.AddParameter("@ItemID", itemID);
            // A NULL PersonID converts to 0, and then the person delete is skipped.
            object personObj = select.ExecuteScalar();
            int personItemID = personObj == DBNull.Value ? 0 : Convert.ToInt32(personObj);

            if (personItemID != 0)
            {
                try
                {
                    // Failures deleting the person or the private folders are ignored, so the user
                    // itself can still be deleted.
                    Delete(personItemID);
                }
                catch
                {
                }
            }

            //Here, we delete the user's private folder

            FolderAdapter fa = new FolderAdapter(Connection);
            ArrayList resultIDs = fa.GetUserPrivateFolders(itemID);

            foreach (int fldItemID in resultIDs)
            {
                try
                {
                    Delete(fldItemID);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// user-specific changes need to be done to the transaction dataset before the insert is done
        /// </summary>
        /// <param name="ds"></param>
        protected override void BeforeInsert(DataSet ds)
        {
            ((BaseTrigger)trigger).ReplaceParentID(ds);

            //let's fix the personID stuff
            DataTable userTable = ds.Tables[TABLEUSERS];
            DataTable itemTable = ds.Tables[TABLEITEMS];

            PersonAdapter personAdapter = new PersonAdapter(Connection);

            if (userTable != null)
            {
                foreach (DataRow dr in userTable.Rows)
                {
                    bool create = true;

                    int itemID = Convert.ToInt32(dr[ITEM]);

                    if (!(dr[PERSONID] is DBNull))
                    {
                        // The existing PersonID counts only if that item can be found; otherwise a
                        // fresh person is created and linked.
                        DataTable persTable = GetItem(Convert.ToInt32(dr[PERSONID]));
                        if (persTable.Rows.Count > 0)
                            create = false;
                    }

                    if (create)
                    {
                        // Assumes the item row with the same ItemID and Revision is in the
                        // dataset; if it is missing, irows[0] throws.
                        DataRow[] irows = itemTable.Select(string.Format("ItemID = {0} AND Revision = {1}", Convert.ToInt32(dr[ITEM]), Convert.ToInt32(dr[REVISION])));
                        DataRow irow = irows[0];

                        DataSet personDS = ClassFactory.GetClassInfo((int)TeamServer.Configuration.Class.PersonInfo).DataSet;

                        DataRow itemRow = personDS.Tables[TABLEITEMS].NewRow();

                        // -1 is a temporary ID that is replaced when the person is created.
                        itemRow[ITEM] = -1; //temporary parent ID
                        itemRow[REVISION] = 1;
                        itemRow[NAME] = irow[NAME];
                        itemRow[PARENT] = irow[PARENT];
                        itemRow[CLASS] = (int)TeamServer.Configuration.Class.PersonInfo;
                        itemRow[OWNER] = irow[OWNER];
                        itemRow[PUBLISHED] = true;
                        itemRow[DELETED] = false;
                        itemRow[DATEMODIFIED] = System.DateTime.Now;
                        personDS.Tables[TABLEITEMS].Rows.Add(itemRow);

                        DataRow personRow = personDS.Tables[TABLEPERSONS].NewRow();
                        personRow[ITEM] = -1;
                        personRow[REVISION] = 1;
                        personDS.Tables[TABLEPERSONS].Rows.Add(personRow);

                        personDS = personAdapter.CreateItem(personDS); //finally create the item in the db

                        int personItemID = Convert.ToInt32(personDS.Tables[TABLEITEMS].Rows[0][ITEM]);
                        dr[PERSONID] = personItemID;
                    }
                }
            }


            // Runs after the PersonIDs are filled in, so the base insert already sees the linked
            // person.
            base.BeforeInsert(ds);
        }


        /// <summary>
        /// Default password Generator Engine provides the password
        /// for newly created login profile
        /// </summary>
        /// <returns></returns>
        public string GeneratePassword()
        {
            return PSWgen();
        }
        private string PSWgen()
        {
            // The result is always exactly 8 characters, built up by concatenation.
            string p = "";
            using (RandomNumberGenerator r = RandomNumberGenerator.Create())
            {
                for (int ii = 0; ii < 8; ii++)
                {
                    // Each of the 8 positions is a letter or a digit with equal odds, because the
                    // upper bound is exclusive and the call returns 0 or 1.
                    int i = NextRandom(r, 0, 2);
                    if (i == 1)
                    {
                        char ch;
                        while (true)
                        {
                            int c = NextRandom(r, 0, 2);
                            if (c == 1)
                            {
                                // With the exclusive upper bound this gives codes 97 to 121, so
                                // the last lowercase letter never appears.
                                ch = (char)NextRandom(r, 97, 122);
                            }
                            else
                            {
                                // With the exclusive upper bound this gives codes 65 to 89, so the
                                // last uppercase letter never appears.
                                ch = (char)NextRandom(r, 65, 90);
                            }
                            // Both ranges hold only letters, so the first pass always ends this
                            // loop; the check keeps it correct if the ranges are changed.
                            if (Char.IsLetter(ch))
                                break;
                        }
                        p = p + ch;
                    }
                    else
                    {
                        // The exclusive bound gives digits 0 to 8 only.
                        p = p + NextRandom(r, 0, 9).ToString();
                    }
                }
            }
            return p;
        }

        /// <summary>
        /// returns a cryptographically random number in the range [minValue, maxValue)
        /// </summary>
        private static int NextRandom(RandomNumberGenerator rng, int minValue, int maxValue)
        {
            byte[] buffer = new byte[4];
            rng.GetBytes(buffer);
            uint value = BitConverter.ToUInt32(buffer, 0);
            // Maps a 32-bit random value into [minValue, maxValue) by remainder, so maxValue
            // itself is never returned; for example NextRandom(r, 0, 9) yields 0 to 8 and
            // NextRandom(r, 97, 122) yields 97 to 121. maxValue must be greater than minValue, or
            // the divisor is zero or wraps.
            return minValue + (int)(value % (uint)(maxValue - minValue));
        }

        /// <summary>
        /// Create and set a new password, Then send the password via email
        /// </summary>
        /// <returns></returns>
        public bool SendLogin(string email)
        {
            throw new NotImplementedException("This method is for server adapter only");
        }

        /// The method should only be called from the remote adapter
        /// <summary>
        /// Send the registeration email and create
        /// a special registration token in tsUserRegistrations
        /// </summary>
        /// <param name="userID"></param>
        public void SendUserRegistrationEmail(int userID)
        {
            throw new NotImplementedException("This method may only be called on remote adapter.");
        }

        /// <summary>
        /// Create a new password and send
        /// that password to the user's default email
        /// </summary>
        public string[] SendPassword(int userID)
        {
            throw new NotImplementedException("This method is for server adapter only");
        }

        /// <summary>
        /// Create a new password and send
        /// that password to the user's default email
        /// </summary>
        /// <param name="login">user login</param>
        public string[] SendPassword(string login)
        {
            throw new NotImplementedException("This method is for server adapter only");
        }

        /// <summary>
        /// Reset User password, if the given 'login' and 'answer' matche
        /// </summary>
        /// <param name="login">User login</param>
        /// <param name="answer">User secrete answer</param>
        /// <param name="password"></param>
        public void ResetPassword(string login, string answer, string password)
        {
            ResetPassword(login, answer, password, true);
        }

        /// <summary>
        /// Reset User password, if the given 'login' and 'answer' matches
        /// </summary>
        /// <param name="login"></param>
        /// <param name="answer"></param>
        /// <param name="password"></param>
        /// <param name="sendEMail"></param>
        public void ResetPassword(string login, string answer, string password, bool sendEMail)
        {
            throw new NotImplementedException("This method is for server adapter only");
        }

        /// <summary>
        /// Find whether the secrete question answer matches, given user login
        /// </summary>
        /// <param name="login"></param>
        /// <param name="answer"></param>
        /// <returns></returns>
        public bool SecretQuestionAnswerIsCorrect(string login, string answer)
        {
            throw new NotImplementedException("This method is for server adapter only");
        }

        /// <summary>
        /// Get secrete question of the specified user
        /// </summary>
        public string GetSecreteQuestion(string login)
        {
            throw new NotImplementedException("This method is for server adapter only");
        }


        /// <summary>
        /// Get user account ID
        /// </summary>
        /// <param name="userID"></param>
        /// <returns></returns>
        public int GetAccountID(int userID)
        {
            return UserTriggers.GetAccountID(userID);
        }

        /// <summary>
        /// Find whether the speified user is disable, given user id
        /// </summary>
        /// <param name="userID"></param>
        /// <returns></returns>
        public bool UserDisabled(int userID)
        {
            return UserTriggers.UserDisabled(userID);
        }

        /// <summary>
        /// Get user's full name from db,  given user id
        /// </summary>
        /// <param name="userID"></param>
        /// <returns></returns>
        public string GetUserFullName(int userID)
        {
            string command = string.Format("  SELECT P.FirstName, P.LastName \r\n" +
                            "                    FROM {0} AS P , {1} AS U, {2} AS [PI]  WHERE U.ItemID = ? AND P.ItemID = U.PersonID" +
                            " AND [PI].ItemID = P.ItemID AND [PI].Revision = P.Revision ", TABLEPERSONS, TABLEUSERS, TABLEITEMS);

            command = Connection.GetNormalizedCommandText(command, "@UserID");
            DBCommand select = Connection.CreateDBCommand(command);
            select.AddParameter("@UserID", userID);
            ArrayList arr = select.ExecuteSingleRowReader();
            string retString = "";
            foreach (object obj in arr)
                retString += (!string.IsNullOrEmpty(retString) && !string.IsNullOrEmpty(Convert.ToString(obj)) ? " " : "") + obj;
            return retString;
        }

        /// <summary>
        /// Gets the default email address of the user from db,  given user id
        /// </summary>
        /// <param name="userID"></param>
        public string GetDefaultEMail(int userID)
        {
            string command = string.Format("SELECT EAddress FROM {0} AS U, {1} AS E" +
                                 "  WHERE U.ItemID = ? AND U.PersonID = E.ItemID AND E.Active = ?", TABLEUSERS, TABLEMAILS);

            command = Connection.GetNormalizedCommandText(command, "@ItemID,@Default");
            DBCommand select = Connection.CreateDBCommand(command);
            select.AddParameter("@ItemID", userID);
            select.AddParameter("@Default", true);

            // A missing row or a NULL address becomes an empty string, not null.
            string email = Convert.ToString(select.ExecuteScalar());
            select.Dispose(); select = null;

            return email;
        }

        /// <summary>
        /// returns the domain name of the specified user
        /// </summary>
        /// <param name="userID"></param>
        public string GetUserDomainName(int userID)
        {
            // The domain is the name of the user's grandparent item: user, then the folder holding
            // it, then that folder's parent.
            string command = string.Format("SELECT II.Name FROM {0} AS I, {0} AS II,  \r\n" +
                                     "\t                             (SELECT ParentID FROM tsItems WHERE ItemID = ?) AS UF\r\n" +
                                  "                                   WHERE I.ItemID = UF.ParentID AND I.ParentID = II.ItemID", TABLEITEMS);

            command = Connection.GetNormalizedCommandText(command, "@UserID");
            DBCommand select = Connection.CreateDBCommand(command);
            select.AddParameter("@UserID", userID);

            string domainName = Convert.ToString(select.ExecuteScalar());
            select.Dispose(); select = null;

            return domainName;
        }

        /// <summary>
        /// Get user's groups
        /// </summary>
        /// <param name="userID"></param>
        /// <returns></returns>
        public ArrayList UserBelongsToGroups(int userID)
        {
            UserGroupAdapter userGroupAdapter = new UserGroupAdapter(Connection);
            return userGroupAdapter.UserBelongsToGroups(userID);
        }

        /// <summary>
        /// Clears the current device GUID from the updated fields and
        /// updated items tables.
        /// </summary>
        public void RegisterClient()
        {
            string command = "UPDATE {0} SET UserDevGuid = 0 WHERE UserDevGuid = ?";
            command = Connection.GetNormalizedCommandText(command, "@UserDevGuid");

            // The same placeholder text is formatted twice, once per table; the GUID parameter
            // stays bound between the two runs.
            DBCommand cmd = Connection.CreateDBCommand( string.Format( command, TABLEUPDATEDFIELDS ));
            cmd.AddParameter("@UserDevGuid", Connection.CurrentDevGuid.ToByteArray());
            cmd.ExecuteNonQuery();

            cmd.CommandText = string.Format(command, TABLEUPDATEDITEMS);
            cmd.ExecuteNonQuery();

            cmd.Dispose();cmd = null;
        }

        /// <summary>
        /// Create a temporary user, with default purpose 'Sharing'
        /// </summary>
        /// <param name="email"></param>
        /// <returns></returns>
        public int CreateTemporaryUser(string email)
        {
            return CreateTemporaryUser(email, TemporaryUserPurposes.Sharing);
        }

        /// <summary>
        /// Create a temporary user for a purpose
        /// </summary>
        /// <param name="tmpUserName"></param>
        /// <param name="userPurpose"></param>
        /// <returns></returns>
        public int CreateTemporaryUser(string tmpUserName, TemporaryUserPurposes userPurpose)
        {
            throw new NotImplementedException("This method may only be called on remote adapter.");
        }

        /// <summary>
        /// this method makes the identification system work by 
        /// creating a permanent user for the user and removing the temporary
        /// user from the system
        /// </summary>
        /// <param name="email"></param>
        /// <param name="userID"></param>
        protected internal virtual void LinkTemporaryUser(string email, int userID)
        {
            throw new NotImplementedException("This method may only be called on remote adapter.");
        }

        /// <summary>
        /// calculates the total size of the user's resources
        /// returned result is in bytes
        /// </summary>
        /// <param name="userID"></param>
        /// <returns></returns>
        public long GetSize(int userID)
        {
            FolderAdapter fa = new FolderAdapter(Connection);
            ArrayList privFolders = fa.GetUserPrivateFolders(userID);
            long size = 0;

            foreach (int folderID in privFolders)
            {
                long folderSize = fa.GetSize(folderID);
                size += folderSize;
            }
            return size;
        }

        /// <summary>
        /// determines if there is already a user which has the specified email address
        /// </summary>
        /// <param name="email"></param>
        /// <returns></returns>
        public bool UserEmailExists(string email)
        {
            if (string.IsNullOrEmpty(email))
                throw new Exception("Email may not be null.");

            string command = string.Format("  SELECT Count(*) FROM {0} MA, {1} IP \r\n" +
                            "                    WHERE MA.ItemID = IP.ItemID AND IP.ClassID = 10 AND MA.EAddress = ?", TABLEMAILS, TABLEITEMS);

            command = Connection.GetNormalizedCommandText(command, "@EAddress");

            DBCommand cmd = Connection.CreateDBCommand(command);
            cmd.AddParameter("@EAddress", email.Trim());

            int count = Convert.ToInt32(cmd.ExecuteScalar());
            // Counts addresses that belong to items of class 10, with the input trimmed first.
            if (count <= 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// determines if the specific email address is 
        /// already associated with any other user.
        /// </summary>
        /// <param name="email"></param>
        /// <returns></returns>
        public EmailExistStateEnum UserEmailExists(string email, bool global)
        {
            throw new NotImplementedException("This method may only be called on remote adapter.");
        }

        /// <summary>
        /// determines if there is already a user which has the true
        /// email address and type
        /// </summary>
        /// <param name="email"></param>
        /// <returns></returns>
        public bool UserWithEmailExist(string email, bool includeCurrentAccount)
        {
            if (string.IsNullOrEmpty(email))
                throw new Exception("Email may not be null.");

            //  Check for EMail within the same account:
            DBCommand cmd = Connection.CreateDBCommand((string)null);
            string command = string.Format("  SELECT Count(*)\r\n" +
                            "                    FROM {0} AS MA, {1} AS IP, {1} AS FI\r\n" +
                            "                    WHERE MA.ItemID = IP.ItemID AND IP.ClassID = 10\r\n" +
                            "\t                    AND MA.EAddress = ? AND MA.AddrType = 0 AND Active = 1\r\n" +
                            "\t                    AND FI.ItemID = IP.ParentID", TABLEMAILS, TABLEITEMS);

            command = Connection.GetNormalizedCommandText(command, "@EAddress");
            cmd.AddParameter("@EAddress", email.Trim());

            // When excluding the current account, the extra placeholder comes after @EAddress and
            // is bound in that same order.
            if (!includeCurrentAccount)
            {
                command += " AND FI.ParentID <> ? ";
                command = Connection.GetNormalizedCommandText(command, "@ParentID");
                cmd.AddParameter("@ParentID", Connection.CurrentAccount);
            }
            cmd.CommandText = command;

            int count = Convert.ToInt32(cmd.ExecuteScalar());
            if (count <= 0)
            {
                return false;
            }
            return true;
        }

        //Checks if any user is over size
        public void CheckUserSizes()
        {
            string command = string.Format("SELECT ItemID FROM {0} WHERE ParentID = ? AND ClassID = ?", TABLEITEMS);
            command = Connection.GetNormalizedCommandText(command, "@ParentID,@ClassID");
            DBCommand select = Connection.CreateDBCommand(command);

            select.AddParameter("@ParentID", (int)FixedUser.System);
            select.AddParameter("@ClassID", (int)TeamServer.Configuration.Class.Account);

            DataTable tbl = new DataTable("Accounts");
            try
            {
                // If the account list cannot be read, nothing is checked; a failure for one
                // account does not stop the others.
                DataAdapterHelper.FillDataTable(tbl, select, Connection);
            }
            catch
            {
            }

            foreach (DataRow dr in tbl.Rows)
            {
                try
                {
                    CheckUserSizes(Convert.ToInt32(dr[ITEM]));
                }
                catch
                {
                }
            }
        }

        //Checks user sizes of a specific account
        internal void CheckUserSizes(int accountID)
        {
            throw new NotImplementedException("This method may only be called on remote adapter.");
        }

        internal enum SizeUpdateOperation
        {
            Add = 0,
            Subtract,
            Update
        }

        //returns -1 if the user cannot be found.
        internal long UpdateUserSize(int itemID, SizeUpdateOperation operation, long size)
        {
            // Always returns -1, which callers treat as user not found.
            return -1;
        }

        /// <summary>
        /// records login attempts for history and audit purposes, returns nothing now, may return value
        /// </summary>
        /// <param name="loginHistoryType">type of the log entry to record</param>
        /// <param name="userID">userID</param>
        /// <param name="appVersion">application version</param>
        /// <param name="productVersion">application product version</param>
        /// <param name="appGuidS">application GUID as string</param>
        /// <param name="webSessionID">ASP.Web session ID for web app</param>
        /// <param name="sessionID">session ID</param>
        /// <param name="comment">any comment to add, like exception code for logging errors.</param>
        public void AddLoginHistory(LoginHistoryTypes loginHistoryType, string sessionID, int userID,
            string webSessionID, string appGuidS, string productVersion, string appVersion, string comment)
        {
            throw new NotImplementedException("This method may only be called on remote adapter.");
        }
        /// <summary>
        /// records login attempts for history and audit purposes, returns nothing now, may return value
        /// </summary>
        /// <param name="loginHistoryType">type of the log entry to record</param>
        /// <param name="userID">userID</param>
        /// <param name="ipAddress">ipaddress of the logging in host</param>
        /// <param name="appVersion">application version</param>
        /// <param name="deviceGuid">the device GUID of the logging in device that was completely identified.
        /// this does not always have to be the device which requested the LogIn.</param>
        /// <param name="productVersion">application product version</param>
        /// <param name="appGuidS">application GUID as string</param>
        /// <param name="webSessionID">ASP.Web session ID for web app</param>
        /// <param name="sessionID">session ID</param>
        /// <param name="comment">any comment to add, like exception code for logging errors.</param>
        public void AddLoginHistory(LoginHistoryTypes loginHistoryType, string sessionID, int userID,
                IPAddress ipAddress, IPAddress ipAddressHdr,
                string webSessionID, string appGuidS, string deviceGuid, string productVersion,
                string appVersion, string comment)
        {
            throw new NotImplementedException("This method may only be called on remote adapter.");
        }

        /// <summary>
        /// This should be overriden to ignore re-calculating Users Account sizes
        /// </summary>
        /// <param name="ds"></param>
        protected override void RecalculateSize(DataSet ds)
        {
        }

        #region Local objects

        private static object historyLockObject = new object();
        private static int Class_TemporaryUsers = (int)TeamServer.Configuration.Class.TempUserInfo;

        public enum LoginHistoryTypes : int
        {
            Unknown = 0,
            Registration,
            SuccessLogin,
            LogOut_ByUser,
            LogOut_BySesExpired,
            LoginFailed,
            Ping,
            EmailValidityFailed,
            EmailValidityPassed,
            DeletingAccount,
            /// <summary>
            /// The value 101 stands apart from the sequence numbered from 0; a new value inserted
            /// before it shifts those numbers but not this one.
            /// </summary>
            RegularCall = 101
        }

        /// <summary>
        /// Temporary User creation purpose
        /// </summary>
        public enum TemporaryUserPurposes : int
        {
            /// <summary>
            /// A temporary user is created because someone wan't to share content with a specific email
            /// </summary>
            Sharing = 0,
            /// <summary>
            /// A temporary user is created for external access to Team Server using URL
            /// </summary>
            ExternalAccess
        }
        #endregion
    }
}
