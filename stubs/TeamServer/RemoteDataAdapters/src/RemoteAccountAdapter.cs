// Stand-in for the TeamServer server (not part of this code): the account calls (IAccountAdapter) over
// the server's database, which holds one domain, the root account 1. The account is also the
// container adapter of its departments (the 025 ContainerAdapter of class Account).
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

		/// <summary>The stand-in serves one domain; it registers no new ones.</summary>
		public bool RegisterAccount(Hashtable table)
		{
			throw new NotSupportedException("This server holds one domain and registers no new accounts.");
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

		/// <summary>With one domain there is no other domain to move a user or account to.</summary>
		public void RequestUserTransferTo(string targetAccountName, int userID)
		{
			throw new NotSupportedException("This server holds one domain; there is no domain to transfer to.");
		}

		public void RequestAccountTransferTo(string targetAccountName)
		{
			throw new NotSupportedException("This server holds one domain; there is no domain to transfer to.");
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
