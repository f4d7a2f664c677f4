// Stand-in for the TeamServer server (not part of this code): the user calls that 025's UserAdapter
// leaves to the remote adapter (sign-in, passwords, secret question, temporary users, login history),
// over the server's database. The clients call them through IUserAdapter, which this class
// re-implements, so these members take the place of 025's.
using System;
using System.Data;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using TeamServer.Configuration;
using TeamServer.Data;
using TeamServer.DataAdapters;
using TeamServer.Interfaces;
using TeamServer.Logger;
using TeamServer.Utils;

namespace TeamServer.RemoteDataAdapters
{
	public class RemoteUserAdapter : UserAdapter, IUserAdapter
	{
		private const string UsersOfLogin = "SELECT U.ItemID FROM tsUsers U, tsItems I WHERE I.ItemID = U.ItemID AND I.ClassID = 6" +
			" AND (I.Name = ? OR U.PersonID IN (SELECT ItemID FROM tsMailAddresses WHERE EAddress = ?))";
		private const string ValidUser = " AND U.AccountDisabled = 0 AND (U.AccountExpirationDate IS NULL OR U.AccountExpirationDate > ?)";

		/// <summary>What tsUsers.PWD holds for a password: its SHA-512 hash; no password is null.</summary>
		public static byte[] HashPassword(string password)
		{
			if (string.IsNullOrEmpty(password))
				return null;
			using (SHA512 sha = SHA512.Create())
				return sha.ComputeHash(Encoding.UTF8.GetBytes(password));
		}

		private static int SignedInUserID
		{
			get { return Convert.ToInt32(Thread.GetData(Thread.GetNamedDataSlot("CurrentUserID"))); }
		}

		/// <summary>
		/// Signs in a login (user name, domain\user name or e-mail address) or, without one, a user ID;
		/// returns the user's ID, which is then the thread's CurrentUserID. Throws AuthorizationException.
		/// </summary>
		public int SignIn(string login, string loginID, string password)
		{
			if (!string.IsNullOrEmpty(login))
				Verify(login, HashPassword(password));
			else
				VerifyByID(loginID, HashPassword(password));
			return SignedInUserID;
		}

		/// <summary>
		/// Checks the login and password (the security sink checked the call's credentials already; when
		/// they failed the call has no user) and records the sign-in; an empty login stands for the user
		/// the call's LoginID signed in.
		/// </summary>
		public new bool Verify(string login, string password)
		{
			if (!string.IsNullOrEmpty(login))
			{
				try
				{
					Verify(login, HashPassword(password));
				}
				catch (AuthorizationException)
				{
					AddLoginHistory(LoginHistoryTypes.LoginFailed, null, 0, null, null, null, null, login);
					throw;
				}
				AddLoginHistory(LoginHistoryTypes.SuccessLogin, null, SignedInUserID, null, null, null, null, login);
				return true;
			}
			if (SignedInUserID == 0)
				throw new AuthorizationException(TSResourceManager.GetStringResource("ERR_USERADAPTER_AUTHBYID"));
			return true;
		}

		public new UserTypesEnum Verify(string login, byte[] password)
		{
			int separator = login.IndexOfAny(new char[] { '\\', '/' });
			string domain = separator < 0 ? "" : login.Substring(0, separator);
			string user = login.Substring(separator + 1);
			if (user.IndexOf('@') < 0)
				return VerifyByLogin(domain, user, password);

			return VerifyUser(UsersOfLogin.Replace("I.Name = ? OR ", ""), password, "ERR_USERADAPTER_UNABLEAUTHBYEMAIL", user);
		}

		public new UserTypesEnum VerifyByID(string login, byte[] password)
		{
			int userID;
			if (!int.TryParse(login, out userID))
				throw new AuthorizationException(TSResourceManager.GetStringResource("ERR_USERADAPTER_AUTHBYID"));
			return VerifyUser("SELECT U.ItemID FROM tsUsers U WHERE U.ItemID = ?", password, "ERR_USERADAPTER_AUTHBYID", userID);
		}

		/// <summary>The one enabled, unexpired user the query finds with this password becomes CurrentUserID.</summary>
		private UserTypesEnum VerifyUser(string query, byte[] password, string error, object key)
		{
			query += ValidUser + (password == null ? " AND U.PWD IS NULL" : " AND U.PWD = ?");
			DataTable users = password == null ? ServerSql.Table(Connection, "tsUsers", query, key, DateTime.Now)
				: ServerSql.Table(Connection, "tsUsers", query, key, DateTime.Now, password);
			if (users.Rows.Count == 0)
				throw new AuthorizationException(TSResourceManager.GetStringResource(error));
			if (users.Rows.Count > 1)
				throw new NotUniqueAuthorizationException(TSResourceManager.GetStringResource(error));
			Thread.SetData(Thread.GetNamedDataSlot("CurrentUserID"), Convert.ToInt32(users.Rows[0][0]));
			return UserTypesEnum.ValidUser;
		}

		/// <summary>The user whose name or e-mail address is login, enabled or not; throws AuthorizationException.</summary>
		private int FindUser(string login)
		{
			DataTable users = ServerSql.Table(Connection, "tsUsers", UsersOfLogin, login, login);
			if (users.Rows.Count == 0)
				throw new AuthorizationException(TSResourceManager.GetStringResource("ERR_USERADAPTER_UNABLEAUTHBYEMAIL"));
			if (users.Rows.Count > 1)
				throw new NotUniqueAuthorizationException(TSResourceManager.GetStringResource("ERR_USERADAPTER_UNABLEAUTHBYEMAIL"));
			return Convert.ToInt32(users.Rows[0][0]);
		}

		private bool IsAdministrator(int userID)
		{
			return UserGroupTriggers.UserBelongsToGroup(userID, (int)DefaultIDs.UserGroup_Administrators);
		}

		/// <summary>Administrators may set any user's password, a user only his own.</summary>
		private void CheckMayChange(int userID)
		{
			int current = Connection.CurrentUserID;
			if (current != userID && !IsAdministrator(current))
				throw new UnauthorizedAccessException("Insufficient permission to change the password.");
		}

		private bool PasswordIs(int userID, string password)
		{
			byte[] hash = HashPassword(password);
			string query = "SELECT COUNT(*) FROM tsUsers WHERE ItemID = ? AND PWD " + (hash == null ? "IS NULL" : "= ?");
			return Convert.ToInt32(hash == null ? ServerSql.Scalar(Connection, query, userID) : ServerSql.Scalar(Connection, query, userID, hash)) > 0;
		}

		/// <summary>Stores the password and, when asked, mails it to the user's default address.</summary>
		private void SetPassword(int userID, string password, bool sendEMail)
		{
			ServerSql.Execute(Connection, "UPDATE tsUsers SET PWD = ? WHERE ItemID = ?", HashPassword(password), userID);
			string email = GetDefaultEMail(userID);
			if (sendEMail && email.Length > 0)
				Outbox.Send(email, "Your password", "Your login: " + GetLoginForUser(userID) + "\r\nYour password: " + password);
		}

		public new bool ChangePassword(int userID, string oldPassword, string newPassword)
		{
			return ChangePassword(userID, oldPassword, newPassword, false);
		}

		/// <summary>
		/// False when the old password is wrong; without an old password only an administrator may set
		/// one (a new user's first password).
		/// </summary>
		public new bool ChangePassword(int userID, string oldPassword, string newPassword, bool sendEMail)
		{
			CheckMayChange(userID);
			if (oldPassword == null ? !IsAdministrator(Connection.CurrentUserID) : !PasswordIs(userID, oldPassword))
				return false;
			SetPassword(userID, newPassword, sendEMail);
			return true;
		}

		public new void ResetPassword(int userID, string newPassword)
		{
			ResetPassword(userID, newPassword, true);
		}

		public new void ResetPassword(int userID, string newPassword, bool sendEMail)
		{
			if (!IsAdministrator(Connection.CurrentUserID))
				throw new UnauthorizedAccessException("Only an administrator may reset a password.");
			SetPassword(userID, newPassword, sendEMail);
		}

		public new void ResetPassword(string login, string answer, string password)
		{
			ResetPassword(login, answer, password, true);
		}

		/// <summary>Called without a sign-in: the answer to the user's secret question stands for the password.</summary>
		public new void ResetPassword(string login, string answer, string password, bool sendEMail)
		{
			if (!SecretQuestionAnswerIsCorrect(login, answer))
				throw new AuthorizationException(TSResourceManager.GetStringResource("ERR_USERADAPTER_WRONGANSWER"));
			SetPassword(FindUser(login), password, sendEMail);
		}

		public new bool SecretQuestionAnswerIsCorrect(string login, string answer)
		{
			return Convert.ToInt32(ServerSql.Scalar(Connection, "SELECT COUNT(*) FROM tsUsers WHERE ItemID = ? AND SecretA = ?", FindUser(login), answer)) > 0;
		}

		public new string GetSecreteQuestion(string login)
		{
			return Convert.ToString(ServerSql.Scalar(Connection, "SELECT SecretQ FROM tsUsers WHERE ItemID = ?", FindUser(login)));
		}

		public new bool IsUserExists(string login)
		{
			return Convert.ToInt32(ServerSql.Scalar(Connection, "SELECT COUNT(*) FROM tsItems WHERE Name = ? AND ClassID = 6", login)) > 0;
		}

		/// <summary>
		/// A new password mailed to the user's default address: returns the user's name and that
		/// address, or null for it (and no new password) when the user has none.
		/// </summary>
		public new string[] SendPassword(int userID)
		{
			CheckMayChange(userID);
			return MailNewPassword(userID);
		}

		/// <summary>Called without a sign-in (forgotten password): the password goes only to the user's own address.</summary>
		public new string[] SendPassword(string login)
		{
			return MailNewPassword(FindUser(login));
		}

		private string[] MailNewPassword(int userID)
		{
			string email = GetDefaultEMail(userID);
			if (email.Length > 0)
				SetPassword(userID, GeneratePassword(), true);
			return new string[] { GetUserFullName(userID), email.Length > 0 ? email : null };
		}

		/// <summary>Mails their logins to the users with this e-mail address; false when there are none.</summary>
		public new bool SendLogin(string email)
		{
			DataTable users = ServerSql.Table(Connection, "tsUsers", UsersOfLogin.Replace("I.Name = ? OR ", ""), email);
			foreach (DataRow user in users.Rows)
				Outbox.Send(email, "Your login", "Your login: " + GetLoginForUser(Convert.ToInt32(user[0])));
			return users.Rows.Count > 0;
		}

		public new void SendUserRegistrationEmail(int userID)
		{
			string email = GetDefaultEMail(userID);
			if (email.Length == 0)
				throw new ArgumentException(TSResourceManager.GetStringResource("ERR_USERADAPTER_NOEMAIL"));
			Outbox.Send(email, "Your registration", "You are registered with the domain " + GetUserDomainName(userID) +
				".\r\nYour login: " + GetLoginForUser(userID));
		}

		public new int CreateTemporaryUser(string email)
		{
			return CreateTemporaryUser(email, TemporaryUserPurposes.Sharing);
		}

		/// <summary>
		/// A user without password in the Users folder of the signed-in user's account and the Everyone
		/// group, listed in tsTempUsers (Disconnect deletes it); the purpose is not stored. He is a new
		/// user: the licence rule applies when his row is written, in the call's transaction.
		/// </summary>
		public new int CreateTemporaryUser(string tmpUserName, TemporaryUserPurposes userPurpose)
		{
			try
			{
				Connection.Open(this);
				Connection.BeginTransaction(this, IsolationLevel.ReadUncommitted);
				int accountID = GetAccountID(Connection.CurrentUserID);
				int usersFolderID = new AccountTriggers(Connection, "tsAccounts").GetUsersFolderID(accountID);
				int userID = Connection.GetNewID("tsItems");
				DateTime now = DateTime.Now;
				ServerSql.Execute(Connection, "INSERT INTO tsItems (ItemID, Revision, ClassID, OwnerID, ParentID, Name, DateModified, DateCreated," +
					" Published, Deleted, LockedBy, Indelible) VALUES (?, 1, ?, ?, ?, ?, ?, ?, 0, 0, 0, 0)", userID, (int)Class.User, userID, usersFolderID, tmpUserName, now, now);
				ServerSql.Execute(Connection, "INSERT INTO tsUsers (ItemID, Revision, DateCreated, AccountDisabled, PersonID) VALUES (?, 1, ?, 0, 0)", userID, now);
				UserLicenses.Check(Connection, accountID);
				ServerSql.Execute(Connection, "INSERT INTO tsTempUsers (ItemID) VALUES (?)", userID);
				ServerSql.Execute(Connection, "INSERT INTO tsUserInGroups (UserID, GroupID) VALUES (?, ?)", userID, (int)UserGroupType.Everyone);
				new TreeAdapter(Connection).AddItem(userID, usersFolderID);
				Connection.Commit(this);
				Connection.Close(this);
				return userID;
			}
			catch
			{
				Connection.Rollback(this);
				Connection.Close(this);
				throw;
			}
		}

		/// <summary>
		/// A temporary user made earlier for the new user's e-mail (content shared with that address)
		/// hands its permissions to the new user and is deleted.
		/// </summary>
		protected override void LinkTemporaryUser(string email, int userID)
		{
			object tempUserID = ServerSql.Scalar(Connection, "SELECT T.ItemID FROM tsTempUsers T, tsItems I WHERE I.ItemID = T.ItemID AND I.Name = ?", email);
			if (tempUserID == null)
				return;
			ServerSql.Execute(Connection, "UPDATE tsACL SET UserID = ? WHERE UserID = ?", userID, Convert.ToInt32(tempUserID));
			Delete(Convert.ToInt32(tempUserID));
		}

		public new void AddLoginHistory(LoginHistoryTypes loginHistoryType, string sessionID, int userID,
			string webSessionID, string appGuidS, string productVersion, string appVersion, string comment)
		{
			AddLoginHistory(loginHistoryType, sessionID, userID, null, null, webSessionID, appGuidS, null, productVersion, appVersion, comment);
		}

		/// <summary>One tsLoginHistory row.</summary>
		public new void AddLoginHistory(LoginHistoryTypes loginHistoryType, string sessionID, int userID,
			IPAddress ipAddress, IPAddress ipAddressHdr, string webSessionID, string appGuidS, string deviceGuid,
			string productVersion, string appVersion, string comment)
		{
			ServerSql.Execute(Connection, "INSERT INTO tsLoginHistory (HistoryType, SessionID, UserID, IPAddress, IPAddressHdr, WebSessionID," +
				" AppGuid, DevGuid, ProductVersion, AppVersion, Comment, DateCreated) VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?)",
				(int)loginHistoryType, sessionID, userID, Convert.ToString(ipAddress), Convert.ToString(ipAddressHdr), webSessionID,
				appGuidS, deviceGuid, productVersion, appVersion, comment, DateTime.Now);
		}

		/// <summary>
		/// The signed-in user's data, his name being the login he signs in with (GetLoginForUser: his
		/// e-mail address, or domain\e-mail or domain\name), the form the clients keep for the next sign-in.
		/// </summary>
		public override DataSet GetCurrentUserData()
		{
			DataSet data = base.GetCurrentUserData();
			foreach (DataRow user in data.Tables["tsItems"].Select("ItemID = " + Connection.CurrentUserID))
				user["Name"] = GetLoginForUser(Connection.CurrentUserID);
			data.AcceptChanges();
			return data;
		}

		/// <summary>
		/// Before a user is deleted, as 025's UserAdapter.BeforeDelete: his person goes, and his private folder
		/// (FolderAdapter.GetPrivateFolderID), which 025 leaves the server to find (GetUserPrivateFolders is
		/// "for serverside only"); a failure to delete either does not keep the user.
		/// </summary>
		protected override void BeforeDelete(int itemID)
		{
			int personID = Convert.ToInt32(ServerSql.Scalar(Connection, "SELECT PersonID FROM tsUsers WHERE ItemID = ?", itemID));
			foreach (int id in new int[] { personID, new FolderAdapter(Connection).GetPrivateFolderID(itemID) })
				if (id != 0)
					try { Delete(id); }
					catch (Exception e) { TSLogger.LogError("RemoteUserAdapter.BeforeDelete", e); }
		}

		/// <summary>Disabling or enabling a user changes his row: the licence rule applies after it, in its transaction.</summary>
		public new void DisableUser(int userID, bool val)
		{
			try
			{
				Connection.Open(this);
				Connection.BeginTransaction(this, IsolationLevel.ReadUncommitted);
				base.DisableUser(userID, val);
				UserLicenses.Check(Connection, GetAccountID(Connection.CurrentUserID));
				Connection.Commit(this);
				Connection.Close(this);
			}
			catch
			{
				Connection.Rollback(this);
				Connection.Close(this);
				throw;
			}
		}
	}
}
