namespace DBProvider
{
	using TeamServer.Configuration;
	using TeamServer.Data;
	using TeamServer.Logger;
	using System;
	using System.Data;
	using System.IO;
using System.Security.Principal;
    using System.Configuration;

	/// <summary>
	/// LocalDBAccess implements all operations which perform LocalDB access.
	/// </summary>
	public class TSLocalDB: LocalDBAccess
	{
		#region Public methods
		/// <summary>
		/// Create and prepare (fill some initial data) dedicated userDB for the 
		/// personal OutlookStore.
		/// </summary>
		/// <param name="userID">Current user ID.</param>
		/// <param name="login">Current user login.</param>
		/// <param name="password">Current user password.</param>
		/// <returns>User DB name.</returns>
		public override string CreateLocalDB(int userID, string login, string password)
		{
			string		storeID		=	DefaultStoreID;
			string		uDBName		=	localUserDBName + userID.ToString();
			string		mDBName		=	localUserDBName + ".mdb";
			string		uDBFile		=	Path.Combine(TSSettings.UserDbDir, uDBName + ".mdb");
			string		uDbFile2	=	Path.Combine(TSSettings.UserDbDir, shareliteDB + userID.ToString() + ".mdb");

			#region Prepare new user DB file
			//	1. Delete old UserDB if any

			try
			{
				//--- Delete file if exists
				if(File.Exists(uDBFile) == true)
					File.Delete(uDBFile);

				//--- Delete file if exists
                if(File.Exists(uDbFile2) == true)
					File.Delete(uDbFile2);

				//	2. Copy MainDB to new UserDb
				
				mDBName			=	Path.Combine(TSSettings.MainDbDir, mDBName);

				if(File.Exists(mDBName) == false)
					throw (new Exception("Product Installation is corrupt."		+ 
												"\nPlease reinstall."));

				// The copy starts from the template, so the per-user rows below are written into a
				// fresh file. If either old file is locked, the delete throws and the copy never
				// runs.
				File.Copy(mDBName, uDBFile);
			}
			catch
			{
				// Any failure deleting the old files, finding the template or copying it is
				// reported as this same installation message; the original exception is discarded.
				throw (new Exception("Product Installation is corrupt."		+ 
											"\nPlease reinstall."));
			}

			#endregion Prepare new user DB file

			//##### 2 part: update TeamServerAdmin.UsersDB
			//##### 3 part: update new created UserDB

			DBConnection	dbAdminCon	= null;
			DBConnection	dbUserCon	= null;
			DBCommand		dbCmd		= null;

			try
			{
				#region Refresh UsersDB in ADMIN database

				dbAdminCon	= DBConnection.CreateConnection(TSSettingsEx.AdminConnectionSettings); 
				dbAdminCon.Open(this);
				dbAdminCon.BeginTransaction(this, IsolationLevel.ReadUncommitted);

				// Drops every other user ID's row for this Windows account, so each Windows
				// account keeps at most one row, the one for userID.
				dbCmd		= dbAdminCon.CreateDBCommand("DELETE FROM " 		+ 
															TableUsersDBs		+ 
															" WHERE ItemID <> " + userID.ToString() + 
															" AND WinUserSID = '" + LocalDBUtils.SqlText(LocalDBUtils.WinUserSID) + "'");
				dbCmd.ExecuteNonQuery();

				dbCmd.CommandText	=	"SELECT COUNT(*) FROM "  + TableUsersDBs	+ 
										" WHERE ItemID = "		+ userID.ToString() + 
										" AND WinUserSID = '" + LocalDBUtils.SqlText(LocalDBUtils.WinUserSID) + "'";

				// After the DELETE above, this count is 0 or the number of rows for this user ID
				// and account; it chooses between UPDATE and INSERT so the row is not duplicated.
				int		iRecordsExist	=	Convert.ToInt32(dbCmd.ExecuteScalar());

				if(iRecordsExist > 0)
					dbCmd.CommandText	=	"UPDATE " + TableUsersDBs	+ 
											" SET DBName = '"			+ LocalDBUtils.SqlText(uDBName)	+ 
											"', OlStoreID = '"			+ LocalDBUtils.SqlText(storeID)	+ 
											"' WHERE ItemID = "			+ userID.ToString() + 
											" AND WinUserSID = '" + LocalDBUtils.SqlText(LocalDBUtils.WinUserSID) + "'";
				else
					dbCmd.CommandText	=	"INSERT INTO " + TableUsersDBs	+ 
											" (ItemID, DBName, WinUserSID, OlStoreID) VALUES ("	+ userID.ToString()	+ 
											", '"		+ LocalDBUtils.SqlText(uDBName) + "'"	+ 
											", '"		+ LocalDBUtils.SqlText(LocalDBUtils.WinUserSID) + "'"	+ 
											", '"		+ LocalDBUtils.SqlText(storeID) + "')";
				dbCmd.ExecuteNonQuery();

				dbCmd.Dispose();	dbCmd = null;
				// The admin change is committed before the user DB is filled. If a later step
				// fails, the admin row stays pointing at a database file that the catch block
				// deletes.
				dbAdminCon.Commit(this);
				dbAdminCon.Close(this);
				#endregion Refresh UsersDB in ADMIN database 
				#region Fill User DB


				// The stored connection string is a format string: {0} takes the new user DB file
				// path and {1} the admin password. The result replaces the shared
				// DbConnectionSettings, so later code that reads it opens this user's DB.
				ConnectionStringSettings csettings = TSSettingsEx.ConnectionSettings(TSSettingsEx.UserConnectionName);
				string connString = String.Format(csettings.ConnectionString, uDBFile, TSSettings.DbAdminPsw);
				TSSettingsEx.DbConnectionSettings = new ConnectionStringSettings(csettings.Name, connString, csettings.ProviderName);
 
 

				dbUserCon	= DBConnection.CreateConnection(TSSettingsEx.DbConnectionSettings); 
				dbUserCon.Open(this);
				dbUserCon.BeginTransaction(this, IsolationLevel.ReadUncommitted);				

				dbCmd		= dbUserCon.CreateDBCommand(null);			
				// Seeds default ACL rows for the new user: items 1, 501 and 503 get mask 25, items
				// 2, 502, 504 and 505 get mask 14719, and every effective mask starts at 0. The
				// seven inserts run in one transaction, so either all of them are stored or none are.
				dbCmd.CommandText	=	string.Format("INSERT INTO {0} (ItemID, UserID, AccessMask, EffectiveAccessMask) " + 
									"VALUES (1, {1}, {2}, 0)", "tsACL", userID, 25);
				dbCmd.ExecuteNonQuery();
				
				dbCmd.CommandText	=	string.Format("INSERT INTO {0} (ItemID, UserID, AccessMask, EffectiveAccessMask) " + 
									"VALUES (2, {1}, {2}, 0)", "tsACL", userID, 14719);
				dbCmd.ExecuteNonQuery();
				dbCmd.CommandText	=	string.Format("INSERT INTO {0} (ItemID, UserID, AccessMask, EffectiveAccessMask) " + 
									"VALUES (501, {1}, {2}, 0)", "tsACL", userID, 25);
				dbCmd.ExecuteNonQuery();
				dbCmd.CommandText	=	string.Format("INSERT INTO {0} (ItemID, UserID, AccessMask, EffectiveAccessMask) " + 
									"VALUES (502, {1}, {2}, 0)", "tsACL", userID, 14719);
				dbCmd.ExecuteNonQuery();
				dbCmd.CommandText	=	string.Format("INSERT INTO {0} (ItemID, UserID, AccessMask, EffectiveAccessMask) " + 
									"VALUES (503, {1}, {2}, 0)", "tsACL", userID, 25);
				dbCmd.ExecuteNonQuery();		
				dbCmd.CommandText	=	string.Format("INSERT INTO {0} (ItemID, UserID, AccessMask, EffectiveAccessMask) " + 
									"VALUES (504, {1}, {2}, 0)", "tsACL", userID, 14719);
				dbCmd.ExecuteNonQuery();		
				dbCmd.CommandText	=	string.Format("INSERT INTO {0} (ItemID, UserID, AccessMask, EffectiveAccessMask) " + 
									"VALUES (505, {1}, {2}, 0)", "tsACL", userID, 14719);
				dbCmd.ExecuteNonQuery();				
				dbCmd.Dispose();	dbCmd = null;
				dbUserCon.Commit(this);
				dbUserCon.Close(this);

				#endregion Fill User DB		

			}
			catch(Exception ex)
			{
				// The admin connection is still non-null here even after a successful commit and
				// close, so Rollback and Close may be called on an already finished connection
				// when the user DB step fails.
				if(dbAdminCon != null)
				{
					dbAdminCon.Rollback(this);
					dbAdminCon.Close(this);
				}

				if(dbUserCon != null)
				{
					dbUserCon.Rollback(this);
					dbUserCon.Close(this);
				}

                TSLogger.LogError("DBProvider.TSLocalDB.CreateLocalDB", ex);
               
				#region Delete already created DB if error
				// Only the copied file is removed; the sharelite file was already deleted earlier
				// and is not recreated.
				if(File.Exists(uDBFile) == true)
					File.Delete(uDBFile);
				#endregion Delete already created DB if error

				// Rethrowing with throw ex resets the stack trace to this line; the logged
				// exception keeps the original.
				throw (ex);
			}
			finally
			{
				if(dbCmd != null)		{dbCmd.Dispose();	 dbCmd = null;}
				if(dbAdminCon != null)	{dbAdminCon.Dispose();	dbAdminCon = null;}
				if(dbUserCon != null)	{dbUserCon.Dispose();	dbUserCon = null;}
			}
			#region Return result
			// Returns the name without its .mdb extension, for example "prefix" plus userID 7
			// gives "prefix7".
			return	uDBName;
			#endregion Return result
		}
		#endregion Public methods
		/// <summary>
		/// ShareLite database name prefix
		/// </summary>
		public static readonly string shareliteDB = "sharelite";
	}

	/// <summary>
	/// LocalDBUtils.
	/// </summary>
	public static class LocalDBUtils
	{
        public enum Status
        {
            /// <summary>
            /// Create new personal store
            /// </summary>
            CanCreate,
            /// <summary>
            /// Store already are used by other user that linked to this PC
            /// </summary>
            PSTUsedByOtherUser,
            /// <summary>
            /// Another store already are used by this user
            /// </summary>
            AnotherPSTUsed,
            /// <summary>
            /// Unknown error
            /// </summary>
            UnknownError,
            /// <summary>
            /// Error while loads data from outlook
            /// </summary>
            ErrorFromOutlook,
            // Names that 013 LoginForm uses
            PSTDedicated = PSTUsedByOtherUser,
            OtherPST = AnotherPSTUsed,
            OutlookLocked = ErrorFromOutlook
        }

        /// <summary>
        /// SID of the current Windows account; Mono has no SIDs and gives the account name instead.
        /// </summary>
        internal static string WinUserSID
        {
            get
            {
                WindowsIdentity identity = WindowsIdentity.GetCurrent();
                try { return identity.User.Value; }
                catch (NotImplementedException) { return identity.Name; }
            }
        }

        /// <summary>
        /// Escapes a value for use inside a quoted SQL string literal.
        /// </summary>
        internal static string SqlText(string value)
        {
            // Doubling quotes, as in O'Neil becoming O''Neil, keeps the value inside the quoted
            // SQL literal. Null passes through as null, and concatenation then adds nothing
            // between the quotes.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Check Personal store status
        /// <returns>User personal store status</returns>
        /// </summary>
        public static Status CanCreate(int userID)
        {
            string storeID = "";

            // check if errors with outlook
            try
            {
                // Reading the default store can throw; that case is reported separately from
                // database errors.
                storeID = LocalDBAccess.DefaultStoreID;
            }
            catch (Exception ex)
            {
                TSLogger.LogError("DBProvider.LocalDBUtils.CanCreate", ex);
                return Status.ErrorFromOutlook;
            }

            DBConnection dbCon = null;
            DBCommand dbCmd = null;
            int records = 0;
            try
            {
                // connect to db
                dbCon = DBConnection.CreateConnection(TSSettingsEx.AdminConnectionSettings);

                //select count records with current store id and different user id and win user id
                dbCmd = dbCon.CreateDBCommand("SELECT COUNT(ItemID) FROM " + LocalDBAccess.TableUsersDBs + " WHERE OlStoreID = '" + SqlText(storeID.ToString()) + "'" + " AND ItemID <> " + userID + " AND WinUserSID <> '" + SqlText(LocalDBUtils.WinUserSID) + "'");
                records = Convert.ToInt32(dbCmd.ExecuteScalar());
                if (records > 0)
                {
                    TSLogger.LogData("DBProvider.LocalDBUtils.CanCreate", Status.PSTUsedByOtherUser.ToString());
                    return Status.PSTUsedByOtherUser;
                }

                //select count record with current user id and different store id and different win user id
                dbCmd.CommandText = "SELECT COUNT(ItemID) FROM " + LocalDBAccess.TableUsersDBs + " WHERE OlStoreID <> '" + SqlText(storeID.ToString()) + "'" + " AND ItemID = " + userID + " AND WinUserSID <> '" + SqlText(LocalDBUtils.WinUserSID) + "'";
                records = Convert.ToInt32(dbCmd.ExecuteScalar());
                if (records > 0)
                {
                    TSLogger.LogData("DBProvider.LocalDBUtils.CanCreate", Status.AnotherPSTUsed.ToString());
                    return Status.AnotherPSTUsed;
                }

                TSLogger.LogData("DBProvider.LocalDBUtils.CanCreate", Status.CanCreate.ToString());
                // Creation is allowed only when both counts are zero.
                return Status.CanCreate;
            }
            catch (Exception e)
            {
                TSLogger.LogError("DBProvider.LocalDBUtils.CanCreate", e);
                return Status.UnknownError;
            }
            finally
            {
                if(dbCmd != null)  { dbCmd.Dispose();  dbCmd = null; }
                if(dbCon != null)  { dbCon.Dispose();  dbCon = null; }
            }
        }

        /// <summary>
        /// Check if personal store can be created
        /// </summary>
        /// <returns>true if personal sotres wasnt created yet</returns>
        public static bool CanCreateNew()
        {
            // This read is outside the try, so an error here reaches the caller instead of
            // returning false.
            string storeID = LocalDBAccess.DefaultStoreID;

            DBConnection dbCon = null;
            DBCommand dbCmd = null;
            int records = 0;
            try
            {
                // connect to db
                dbCon = DBConnection.CreateConnection(TSSettingsEx.AdminConnectionSettings);

                //select count records with current store id and different win user id
                dbCmd = dbCon.CreateDBCommand("SELECT COUNT(ItemID) FROM " + LocalDBAccess.TableUsersDBs + " WHERE OlStoreID = '" + SqlText(storeID.ToString()) + "'" + " AND WinUserSID <> '" + SqlText(LocalDBUtils.WinUserSID) + "'");
                records = Convert.ToInt32(dbCmd.ExecuteScalar());
                if (records > 0)
                {
                    TSLogger.LogData("DBProvider.LocalDBUtils.CanCreateNew", "false");
                    return false;
                }

                TSLogger.LogData("DBProvider.LocalDBUtils.CanCreateNew", "true");
                return true;
            }
            catch (Exception e)
            {
                TSLogger.LogError("DBProvider.LocalDBUtils.CanCreateNew", e);
                // Any error is reported as "cannot create", the same result as a store that is
                // already in use.
                return false;
            }
            finally
            {
                if(dbCmd != null)	   { dbCmd.Dispose();  dbCmd = null; }
                if(dbCon != null)	   { dbCon.Dispose();  dbCon = null; }
            }
        }

        /// <summary>
        /// Find store id for current windows user id
        /// </summary>
        /// <returns></returns>
        public static string GetUserStoreID()
        {
			DBConnection	dbCon	= null;
			DBCommand		dbCmd	= null;			
			string			result	= null;

			try
			{
				dbCon	= DBConnection.CreateConnection(TSSettingsEx.AdminConnectionSettings); 
				dbCmd	= dbCon.CreateDBCommand("SELECT OlStoreID FROM " 			+ 
													LocalDBAccess.TableUsersDBs		+ 
													" WHERE WinUserSID = '"	+ 
													SqlText(LocalDBUtils.WinUserSID)	+
													"'");
				// ExecuteScalar returns only the first row. When nothing matches, the null result
				// becomes an empty string, which is the same value returned on error.
				result	= Convert.ToString(dbCmd.ExecuteScalar());
			}
			catch(Exception e)
			{
				TSLogger.LogError("DBProvider.LocalDBUtils.GetUserStoreID", e);
				result	= "";
			}
			finally
			{
				if(dbCmd != null)  { dbCmd.Dispose();  dbCmd = null; }
				if(dbCon != null)  { dbCon.Dispose();  dbCon = null; }
			}
			return	result;
		}

		/// <summary>
		/// Checks if user database exists.
		/// </summary>
		/// <param name="login">Registered user login</param>
		/// <returns>True if exists.</returns>
		public static bool UserDBExists(string login)
		{
            try
            {
                TSLocalDB l = new TSLocalDB();
                int userID = l.GetUserID(login);

                TSLogger.LogData("DBProvider.LocalDBUtils.UserDBExists", "login=" + login + "; userID=" + userID);
                // A user ID of 0 is treated as an unknown login, and the database check is
                // skipped.
                if (userID == 0)
                    return false;

                return l.UserDBExists(userID);
            }
            catch (Exception e)
            {
                TSLogger.LogError("DBProvider.LocalDBUtils.UserDBExists", e);
                return false;
            }
		}

		/// <summary>
		/// Connection string of the user's database (TSUser{id}.mdb in UserDbDir), made from the
		/// UserDbConnectionString template as the programs make it.
		/// </summary>
		public static string GetUserConnString(int userID)
		{
			ConnectionStringSettings settings = TSSettingsEx.ConnectionSettings(TSSettingsEx.UserConnectionName);
			return string.Format(settings.ConnectionString, Path.Combine(TSSettings.UserDbDir, LocalDBAccess.localUserDBName + userID + ".mdb"), TSSettings.DbAdminPsw);
		}

		/// <summary>
		/// Checks if user database exists.
		/// </summary>
		/// <param name="userID">Registered user ID.</param>
		/// <returns>True if exists.</returns>
		public static bool UserDBExists(int userID)
		{
			try
			{
				TSLocalDB	l = new TSLocalDB();
				return		l.UserDBExists(userID);
			}
			catch(Exception e)
			{
				TSLogger.LogError("DBProvider.LocalDBUtils.UserDBExists", e);

				return	false;
			}
		}

	}

    /// <summary>
    /// DBCommandProvider is a wrapper over ADOCmd object.
    /// </summary>
    public class DBCommandProvider : DBCommandProviderAccess
    {
        public DBCommandProvider(System.Data.IDbCommand cmd)
            : base(cmd)
        {
        }
    }

    /// <summary>
    /// A wrapper for SELECT SQL statement.
    /// </summary>
	public class SQLSelectProvider : SelectProviderAccess
    {
        public SQLSelectProvider()
        {
        }

        public SQLSelectProvider(string sqlSelect)
            : base(sqlSelect)
        {
        }
    }


}
