/*
 * Account operations added to the generic adapter. It reads an account and its phones, addresses
 * and e-mails as tables, checks domain and company names, and registers an account from a
 * Hashtable. It also handles transfers of a user or a whole account to another account. Every
 * member carries the TSServer marker attribute.
 */
using System.Data;
using System.Collections;

namespace TeamServer.Interfaces
{
	#region Generic interface
	/// <summary>
	/// Account adapter interface.
	/// </summary>
	public interface IAccountAdapter : IGenericAdapter
	{
		//Account operations
		[TSServer]
		DataSet GetCurrentAccount();
		[TSServer]
		DataSet GetAccount(int accountID);
		
		[TSServer]
		int GetUsersFolderID(int accountID);
		[TSServer]
		bool RegisterAccount(Hashtable table);
		[TSServer]
		bool CheckDomainName(string name);
		[TSServer]
		bool CheckCompanyName(string name, int country);

		[TSServer]
		DataTable LoadPhones(int accountID);
		[TSServer]
		DataTable LoadAddresses(int accountID);
		[TSServer]
		DataTable LoadEMails(int accountID);

		[TSServer]
		int GetSharedFoldersViewType();

		[TSServer]
		bool Ping();

		[TSServer]
		int GetUserID();

		/// <summary>
		/// Transfers are requested here for one user or for the whole current account.
		/// GetCurrentAccountTransfers lists them, and AcceptTransfer or DeclineTransfer answer them
		/// by source ID.
		/// </summary>
		[TSServer]
		void RequestUserTransferTo(string targetAccountName, int userID);
		[TSServer]
		void RequestAccountTransferTo(string targetAccountName);
		[TSServer]
		void AcceptTransfer(int sourceID);
		[TSServer]
		void DeclineTransfer(int sourceID);
		[TSServer]
		DataTable GetCurrentAccountTransfers();
	}
	#endregion
}
