// Stand-in for the TeamServer server (not part of this code): what the server answers to the clients'
// TeamServer.Licensing.RemoteLicensingAdapter (served at its Remote.config url; Mono names the client's
// class in each call, so the server's adapter is that class with its calls overridden). It makes no licences:
// every activation, retrieval and licence update is refused, and the licences it reads (tsLicenses with
// their tsLicAssign rows, which nothing here writes) are empty tables.
using System;
using System.Data;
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
			return Licenses("", (int)License.LicenseTypeEnum.AccL);
		}

		/// <summary>The licence of an application for the signed-in user's account.</summary>
		public override DataSet GetAccAppLicense(string appGuid)
		{
			return Licenses(" AND AppGUID = ?", (int)License.LicenseTypeEnum.AccAppL, appGuid);
		}

		public override DataSet GetAccAppLicense(Guid appGuid)
		{
			return GetAccAppLicense(appGuid.ToString());
		}

		public override DataSet UpdateLicense(DataSet dataSet)
		{
			throw new LicenseVerificationFailedException("Licences cannot be changed on this server.");
		}

		/// <summary>The account's licences of a type (tsLicenses) and their assignments (tsLicAssign).</summary>
		private static DataSet Licenses(string filter, int type, params object[] values)
		{
			DBConnection connection = DBConnection.GetConnection();
			int accountID = new RemoteUserAdapter().GetAccountID(connection.CurrentUserID);
			object[] parameters = new object[values.Length + 2];
			parameters[0] = type;
			parameters[1] = accountID;
			values.CopyTo(parameters, 2);
			string licenses = " FROM tsLicenses WHERE Type = ? AND AccountID = ?" + filter;
			DataSet dataSet = new DataSet();
			dataSet.Tables.Add(ServerSql.Table(connection, LicTableConst.tableLic, "SELECT *" + licenses, parameters));
			dataSet.Tables.Add(ServerSql.Table(connection, LicTableConst.tableLicAssign,
				"SELECT * FROM tsLicAssign WHERE LicID IN (SELECT EntryID" + licenses + ")", parameters));
			return dataSet;
		}
	}
}
