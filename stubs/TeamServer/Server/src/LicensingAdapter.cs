// Stand-in for the TeamServer server (not part of this code): what the server answers to the clients'
// TeamServer.Licensing.RemoteLicensingAdapter (served at its Remote.config url). It makes no licences:
// every activation and retrieval is refused.
using System;
using TeamServer.Interfaces;

namespace TeamServer.StandIn
{
	public class LicensingAdapter : MarshalByRefObject, ILicenseActivationAdapter
	{
		private const string Refused = "Licence activation is not available on this server.";

		public void RetrieveLicense(string orderID, string appGuid)
		{
			throw new LicenseVerificationFailedException(Refused);
		}

		public void RetrieveLicense(string accountName, string orderID, string appGuid)
		{
			throw new LicenseVerificationFailedException(Refused);
		}

		public void RetrieveLicense(int accountID, string orderID, string appGuid)
		{
			throw new LicenseVerificationFailedException(Refused);
		}

		public void ActivateLicense(string appGuid, byte[] activationCode)
		{
			throw new LicenseVerificationFailedException(Refused);
		}

		/// <summary>The version of the server stand-in.</summary>
		public Version GetServerVersion()
		{
			return typeof(LicensingAdapter).Assembly.GetName().Version;
		}
	}
}
