using System;
using System.Collections.Generic;
using System.Data;
using TeamServer.Interfaces;
using TeamServer.RemoteDataAdapters;

namespace DomainAdminConsole
{
	/// <summary>
	/// Transfers of service accounts and users between service accounts, through the server's account
	/// adapter: the ones pending for the current account, accepting or declining them, and asking for
	/// this account to be moved.
	/// </summary>
	public class DomainTransferClass
	{
		public enum TransferTypesEnum
		{
			Account = 0,
			User = 1
		}

		/// <summary>
		/// One pending transfer, from a row of IAccountAdapter.GetCurrentAccountTransfers.
		/// </summary>
		public class DomainTransferItemClass
		{
			public int SourceID;
			public TransferTypesEnum TransferType;
			public string AccountName;
			public string UserFirstName;
			public string UserLastName;
		}

		private IAccountAdapter accountAdapter = new RemoteAccountAdapter();

		public List<DomainTransferItemClass> GetCurrentAccountTransfers()
		{
			List<DomainTransferItemClass> transfers = new List<DomainTransferItemClass>();
			foreach (DataRow row in accountAdapter.GetCurrentAccountTransfers().Rows)
			{
				DomainTransferItemClass transfer = new DomainTransferItemClass();
				transfer.SourceID = Convert.ToInt32(row["SourceID"]);
				transfer.TransferType = (TransferTypesEnum)Convert.ToInt32(row["TransferType"]);
				transfer.AccountName = Convert.ToString(row["AccountName"]);
				transfer.UserFirstName = Convert.ToString(row["UserFirstName"]);
				transfer.UserLastName = Convert.ToString(row["UserLastName"]);
				transfers.Add(transfer);
			}
			return transfers;
		}

		public void AcceptAccountTransfer(DomainTransferItemClass transfer)
		{
			accountAdapter.AcceptTransfer(transfer.SourceID);
		}

		public void DeclineAccountTransfer(DomainTransferItemClass transfer)
		{
			accountAdapter.DeclineTransfer(transfer.SourceID);
		}

		public void RequestAccountTransfer(string targetAccountName)
		{
			accountAdapter.RequestAccountTransferTo(targetAccountName);
		}
	}
}
