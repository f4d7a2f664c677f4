// Stand-in for the TeamServer server (not part of this code): what the server answers to the clients'
// TeamServer.Licensing.RemoteLicensingAdapter (served at its Remote.config url; Mono names the client's
// class in each call, so the server's adapter is that class with its calls overridden). It makes no licences:
// every activation, retrieval and licence update is refused, and the licences it reads (tsLicenses with
// their tsLicAssign rows, which nothing here writes) are empty tables. The server's user licence rule
// (CheckUsersLicenses) reads the same licences, so it refuses every new or changed user.
using System;
using System.Data;
using TeamServer.Configuration;
using TeamServer.Data;
using TeamServer.Interfaces;
using TeamServer.Licensing;
using TeamServer.RemoteDataAdapters;
using TeamServer.Server.Licenses;

namespace TeamServer.StandIn
{
	public class LicensingAdapter : RemoteLicensingAdapter
	{
		private const string Refused = "Licence activation is not available on this server.";

		public override void RetrieveLicense(string orderID, string appGuid)
		{
			throw new LicenseVerificationFailedException(Refused);
		}

		public override void RetrieveLicense(string accountName, string orderID, string appGuid)
		{
			throw new LicenseVerificationFailedException(Refused);
		}

		public override void RetrieveLicense(int accountID, string orderID, string appGuid)
		{
			throw new LicenseVerificationFailedException(Refused);
		}

		public override void ActivateLicense(string appGuid, byte[] activationCode)
		{
			throw new LicenseVerificationFailedException(Refused);
		}

		/// <summary>The version of the server stand-in.</summary>
		public override Version GetServerVersion()
		{
			return typeof(LicensingAdapter).Assembly.GetName().Version;
		}

		/// <summary>The account licence of the signed-in user's account.</summary>
		public override DataSet GetAccLicense()
		{
			return Licenses(DBConnection.GetConnection(), "Type = ? AND AccountID = ?", (int)License.LicenseTypeEnum.AccL, SignedInAccount());
		}

		/// <summary>The licence of an application for the signed-in user's account.</summary>
		public override DataSet GetAccAppLicense(string appGuid)
		{
			return Licenses(DBConnection.GetConnection(), "Type = ? AND AccountID = ? AND AppGUID = ?", (int)License.LicenseTypeEnum.AccAppL, SignedInAccount(), appGuid);
		}

		public override DataSet GetAccAppLicense(Guid appGuid)
		{
			return GetAccAppLicense(appGuid.ToString());
		}

		public override DataSet UpdateLicense(DataSet dataSet)
		{
			throw new LicenseVerificationFailedException("Licences cannot be changed on this server.");
		}

		private static int SignedInAccount()
		{
			return new RemoteUserAdapter().GetAccountID(DBConnection.GetConnection().CurrentUserID);
		}

		/// <summary>The licences the condition selects (tsLicenses) and their assignments (tsLicAssign).</summary>
		private static DataSet Licenses(DBConnection connection, string condition, params object[] values)
		{
			string licenses = " FROM tsLicenses WHERE " + condition;
			DataSet dataSet = new DataSet();
			dataSet.Tables.Add(ServerSql.Table(connection, LicTableConst.tableLic, "SELECT *" + licenses, values));
			dataSet.Tables.Add(ServerSql.Table(connection, LicTableConst.tableLicAssign,
				"SELECT * FROM tsLicAssign WHERE LicID IN (SELECT EntryID" + licenses + ")", values));
			return dataSet;
		}

		/// <summary>
		/// The server's user licence rule, as 033 UserTriggers.CheckUsersLicenses applies it after each
		/// insert and update of a user: the server's client access licence, and for an account other than
		/// the root account its account licence, must be valid and allow the account's enabled users.
		/// </summary>
		public static void CheckUsersLicenses(DBConnection connection, int accountID)
		{
			int usersCount = Convert.ToInt32(ServerSql.Scalar(connection, "SELECT COUNT(*) FROM tsUsers U, tsItems I, tsItems FI" +
				" WHERE U.AccountDisabled = 0 AND (U.AccountExpirationDate IS NULL OR U.AccountExpirationDate > ?)" +
				" AND U.ItemID = I.ItemID AND FI.ItemID = I.ParentID AND FI.ParentID = ?", DateTime.Now, accountID));

			DataSet licenses = Licenses(connection, "Type = ?", (int)License.LicenseTypeEnum.CAL);
			CALicense clientAccessLicense = licenses.Tables[0].Rows.Count == 0 ? null : new CALicense(licenses);
			if (clientAccessLicense == null)
				throw new ApplicationLicenseVerificationFailedException("No valid Client Access License found.");
			if (!clientAccessLicense.IsValid)
			{
				if (clientAccessLicense.ModeType != License.LicenseModeTypeEnum.Trial)
					throw new ApplicationLicenseVerificationFailedException("No valid Client Access License found.");
				throw new ApplicationLicenseVerificationFailedException("Trial license has expired.");
			}
			// 033 names an Enterprise mode beside Trial here; a CALicense's mode is PerUser, PerConnection or Trial.
			if (clientAccessLicense.ModeType == License.LicenseModeTypeEnum.Trial
				&& clientAccessLicense.LicenseCount > 0 && usersCount > clientAccessLicense.LicenseCount)
				throw new ApplicationLicenseVerificationFailedException("Users limit was exceeded.");

			if (accountID != (int)DefaultIDs.RootFolder)
			{
				licenses = Licenses(connection, "Type = ? AND AccountID = ?", (int)License.LicenseTypeEnum.AccL, accountID);
				CAccLicense accountLicense = licenses.Tables[0].Rows.Count == 0 ? null : new CAccLicense(licenses);
				if (accountLicense == null)
					throw new ApplicationLicenseVerificationFailedException("No valid Account License found.");
				if (!accountLicense.IsValid)
				{
					if (accountLicense.ActivationInfo.HasExpired)
						throw new ApplicationLicenseVerificationFailedException("Account license has expired.");
					throw new ApplicationLicenseVerificationFailedException("No valid Account License found.");
				}
				if (accountLicense.LicenseCount > 0 && usersCount > accountLicense.LicenseCount)
					throw new ApplicationLicenseVerificationFailedException("You cannot create a new user, as users' limit for {0}your Service Account has been exceeded.");
			}
		}
	}
}
