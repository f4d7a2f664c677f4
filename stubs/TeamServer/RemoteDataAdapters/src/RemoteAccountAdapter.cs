// Stand-in for the TeamServer server (not part of this code): the account calls (IAccountAdapter) over
// the server's database, which holds the root account 1 and the domains registered since (RegisterAccount).
// The account is also the container adapter of its departments (the 025 ContainerAdapter of class Account).
using System;
using System.Collections;
using System.Data;
using TeamServer.Classes.Factory;
using TeamServer.Configuration;
using TeamServer.Data;
using TeamServer.DataAdapters;
using TeamServer.Interfaces;

namespace TeamServer.RemoteDataAdapters
{
	public class RemoteAccountAdapter : ContainerAdapter, IAccountAdapter
	{
		public RemoteAccountAdapter() : base((int)Class.Account) { }

		/// <summary>The account of the signed-in user.</summary>
		public DataSet GetCurrentAccount()
		{
			return GetAccount(UserTriggers.GetAccountID(Connection.CurrentUserID));
		}

		public DataSet GetAccount(int accountID)
		{
			return GetItem(accountID, ClassFactory.GetClassInfo(Class.Account).DataSet);
		}

		public int GetUsersFolderID(int accountID)
		{
			return new AccountTriggers(Connection, "tsAccounts").GetUsersFolderID(accountID);
		}

		/// <summary>
		/// Registers a new domain from the sign-up data (001 Account.Save; keys of AccountData): the account
		/// (its tsAccounts row with the company's name and web page and the administrator's e-mail), its Users
		/// folder, its groups (NewGroups), the company with its address, and the administrator: a person with
		/// the e-mail address and a user with the login, password and secret answer in the Users folder, member
		/// of Everyone and of the account's groups, with full control of the domain's items (as user 100 of the
		/// first domain's, TSServer.sql). It makes no licences, and the server's user licence rule
		/// (UserLicenses), applied when the administrator's user row is written, refuses him without them:
		/// nothing is kept. False when the domain name is taken.
		/// </summary>
		public bool RegisterAccount(Hashtable table)
		{
			string domain = (string)table[AccountData.CompanyDetails.Domain];
			if (!CheckDomainName(domain))
				return false;
			try
			{
				Connection.Open(this);
				Connection.BeginTransaction(this, IsolationLevel.ReadUncommitted);
				Register(table, domain);
				Connection.Commit(this);
				Connection.Close(this);
				return true;
			}
			catch
			{
				Connection.Rollback(this);
				Connection.Close(this);
				throw;
			}
		}

		private void Register(Hashtable table, string domain)
		{
			DateTime now = DateTime.Now;
			int accountID = Connection.GetNewID("tsItems"), userID = Connection.GetNewID("tsItems");
			string company = (string)table[AccountData.CompanyDetails.CompanyName], email = (string)table[AccountData.AdminData.Email];
			NewItem(accountID, Class.Account, 0, domain, accountID, userID, now);
			int usersFolderID = NewItem(Connection.GetNewID("tsItems"), Class.Folder, accountID, AccountTriggers.ACCOUNT_USERS_FOLDER_NAME, accountID, userID, now);
			ServerSql.Execute(Connection, "INSERT INTO tsFolders (ItemID, Revision, Builtin, DateCreated) VALUES (?, 1, 1, ?), (?, 1, 1, ?)", accountID, now, usersFolderID, now);
			ServerSql.Execute(Connection, "INSERT INTO tsAccounts (ItemID, Revision, Disabled, SelfDisable, ExtLinkValidityLimit, Type, CompanyName, WebPage," +
				" AdminMail, DefaultAdminID, BillingUserID) VALUES (?, 1, 0, 0, 0, 1, ?, ?, ?, ?, ?)", accountID, company,
				table[AccountData.CompanyDetails.CorporateWeb], email, userID, true.Equals(table[AccountData.AdminData.IsBilling]) ? (object)userID : null);
			foreach (int groupID in NewGroups(accountID, userID, now))
				ServerSql.Execute(Connection, "INSERT INTO tsUserInGroups (UserID, GroupID) VALUES (?, ?)", userID, groupID);
			ServerSql.Execute(Connection, "INSERT INTO tsUserInGroups (UserID, GroupID) VALUES (?, ?)", userID, (int)UserGroupType.Everyone);

			string firstName = (string)table[AccountData.AdminData.FirstName], lastName = (string)table[AccountData.AdminData.LastName];
			int personID = NewItem(Connection.GetNewID("tsItems"), Class.Person, usersFolderID, (firstName + " " + lastName).Trim(), accountID, userID, now);
			ServerSql.Execute(Connection, "INSERT INTO tsPersons (ItemID, Revision, FirstName, LastName, Title, JobTitle, DateCreated) VALUES (?, 1, ?, ?, ?, ?, ?)",
				personID, firstName, lastName, table[AccountData.AdminData.Title], table[AccountData.AdminData.JobTitle], now);
			ServerSql.Execute(Connection, "INSERT INTO tsMailAddresses (EntryID, ItemID, EAddress, Active) VALUES (?, ?, ?, 1)", Connection.GetNewID("tsMailAddresses"), personID, email);
			NewItem(userID, Class.User, usersFolderID, (string)table[AccountData.AdminData.Login], accountID, userID, now);
			ServerSql.Execute(Connection, "INSERT INTO tsUsers (ItemID, Revision, PWD, Description, DateCreated, AccountDisabled, PersonID, SecretQ, SecretA)" +
				" VALUES (?, 1, ?, ?, ?, 0, ?, ?, ?)", userID, RemoteUserAdapter.HashPassword((string)table[AccountData.AdminData.Password]), "Administrator", now,
				personID, Convert.ToString(table[AccountData.AdminData.SecretQuestion]), table[AccountData.AdminData.Answer]);
			UserLicenses.Check(Connection, accountID);

			if (!string.IsNullOrEmpty(company))
			{
				int companyID = NewItem(Connection.GetNewID("tsItems"), Class.Company, accountID, company, accountID, userID, now);
				ServerSql.Execute(Connection, "INSERT INTO tsAddresses (EntryID, ItemID, Street, City, StateID, CountryID, PostalCode) VALUES (?, ?, ?, ?, ?, ?, ?)",
					Connection.GetNewID("tsAddresses"), companyID, table[AccountData.CompanyAddress.Address], table[AccountData.CompanyAddress.City],
					table[AccountData.CompanyAddress.State], table[AccountData.CompanyAddress.Country], table[AccountData.CompanyAddress.Zip]);
				new RemoteCompanyAdapter().RelateToAccount(companyID, accountID);
			}
		}

		/// <summary>
		/// The groups of a new account, the kinds the first domain has (TSServer.sql): Administrators and Users,
		/// which UserTriggers.OnInsert joins a user of the account to (the console adds a department's users
		/// to its Users group), and Everyone, the group of its members.
		/// </summary>
		private int[] NewGroups(int accountID, int ownerID, DateTime now)
		{
			UserGroupType[] types = { UserGroupType.Administrators, UserGroupType.Users, UserGroupType.Everyone };
			string[] names = { "Administrators", "Users", "Everyone" };
			int[] groupIDs = new int[types.Length];
			for (int i = 0; i < types.Length; i++)
			{
				groupIDs[i] = NewItem(Connection.GetNewID("tsItems"), Class.UserGroup, accountID, names[i], accountID, ownerID, now);
				ServerSql.Execute(Connection, "INSERT INTO tsUserGroups (ItemID, Revision, GroupType) VALUES (?, 1, ?)", groupIDs[i], (int)types[i]);
			}
			return groupIDs;
		}

		/// <summary>A department made in the console (an account under the domain) gets the groups of an account.</summary>
		public override DataSet CreateItem(DataSet ds)
		{
			DataSet created = base.CreateItem(ds);
			foreach (DataRow row in created.Tables["tsItems"].Rows)
				NewGroups(Convert.ToInt32(row["ItemID"]), Connection.CurrentUserID, DateTime.Now);
			return created;
		}

		/// <summary>An item of the new domain in the tree (an account is a root), under the administrator's full control.</summary>
		private int NewItem(int itemID, Class itemClass, int parentID, string name, int accountID, int ownerID, DateTime now)
		{
			ServerSql.Execute(Connection, "INSERT INTO tsItems (ItemID, Revision, ClassID, OwnerID, ParentID, Name, DateModified, DateCreated," +
				" Published, Deleted, LockedBy, Indelible) VALUES (?, 1, ?, ?, ?, ?, ?, ?, 1, 0, 0, 1)", itemID, (int)itemClass, ownerID, parentID, name, now, now);
			if (parentID == 0)
				ServerSql.Execute(Connection, "INSERT INTO tsTree (ItemID, AncestorID, AncestorLevel) VALUES (?, ?, 1)", itemID, itemID);
			else
				new TreeAdapter(Connection).AddItem(itemID, parentID);
			ServerSql.Execute(Connection, "INSERT INTO tsACL (ItemID, UserID, AccessMask, EffectiveAccessMask, DenyAccessMask, AccountID) VALUES (?, ?, ?, 0, 0, ?)",
				itemID, ownerID, (int)DefaultPermissions.PublicFolder_Admin, accountID);
			return itemID;
		}

		/// <summary>True when no account has this name.</summary>
		public bool CheckDomainName(string name)
		{
			return Convert.ToInt32(ServerSql.Scalar(Connection, "SELECT COUNT(*) FROM tsItems WHERE ClassID = ? AND Name = ?", (int)Class.Account, name)) == 0;
		}

		/// <summary>True when no company of this country (any country for 0) has this name.</summary>
		public bool CheckCompanyName(string name, int country)
		{
			return Convert.ToInt32(ServerSql.Scalar(Connection, "SELECT COUNT(*) FROM tsItems WHERE ClassID = ? AND Name = ?" +
				" AND (? = 0 OR ItemID IN (SELECT ItemID FROM tsAddresses WHERE CountryID = ?))", (int)Class.Company, name, country, country)) == 0;
		}

		public DataTable LoadPhones(int accountID)
		{
			return new ItemInfoAdapter().FillPhones(accountID);
		}

		public DataTable LoadAddresses(int accountID)
		{
			return new ItemInfoAdapter().FillAddresses(accountID);
		}

		public DataTable LoadEMails(int accountID)
		{
			return new ItemInfoAdapter().FillEMails(accountID);
		}

		/// <summary>The account's phones, addresses and e-mail addresses (the company's, 030 TSCompany) are written as a person's are.</summary>
		protected override DataSet DoUpdate(DataSet ds)
		{
			DataSet result = base.DoUpdate(ds);
			result.Merge(new ItemInfoAdapter(Connection).Update(ds));
			return result;
		}

		/// <summary>Not called by the clients (020's TSAccount answers it for the root account itself).</summary>
		public int GetSharedFoldersViewType()
		{
			throw new NotSupportedException("GetSharedFoldersViewType is not served by this server.");
		}

		/// <summary>Reaching the server is the answer.</summary>
		public bool Ping()
		{
			return true;
		}

		public int GetUserID()
		{
			return Connection.CurrentUserID;
		}

		/// <summary>Moving a user or account between domains is not served by this server.</summary>
		public void RequestUserTransferTo(string targetAccountName, int userID)
		{
			throw new NotSupportedException("Transfers between domains are not served by this server.");
		}

		public void RequestAccountTransferTo(string targetAccountName)
		{
			throw new NotSupportedException("Transfers between domains are not served by this server.");
		}

		/// <summary>No transfer can be requested here, so none exists to accept.</summary>
		public void AcceptTransfer(int sourceID)
		{
			throw new ItemNotExistsException("There is no transfer " + sourceID + ".");
		}

		public void DeclineTransfer(int sourceID)
		{
			throw new ItemNotExistsException("There is no transfer " + sourceID + ".");
		}

		/// <summary>No transfer can be requested here: an empty table.</summary>
		public DataTable GetCurrentAccountTransfers()
		{
			return new DataTable("Transfers");
		}
	}
}
