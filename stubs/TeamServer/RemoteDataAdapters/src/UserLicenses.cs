// Stand-in for the TeamServer server (not part of this code): where the server applies its user licence
// rule (033 UserTriggers.CheckUsersLicenses) to the users the remote adapters insert and change. The rule
// reads the server's licences through TeamServer.Licensing, which this assembly cannot reference (the
// clients' adapters it serves reference this one), so the server stand-in sets it when it starts.
using System;
using TeamServer.Data;

namespace TeamServer.RemoteDataAdapters
{
	public static class UserLicenses
	{
		/// <summary>
		/// Throws ApplicationLicenseVerificationFailedException when the server's licences do not allow
		/// the users of the account (second argument) as they are now.
		/// </summary>
		public static Action<DBConnection, int> Check;
	}
}
