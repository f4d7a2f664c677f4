// Stand-in for the TeamServer server (not part of this code): the server's user licence rule (033
// UserTriggers.CheckUsersLicenses), which it applies to the users the remote adapters insert and change.
// The rule reads the server's licences through TeamServer.Licensing, which this assembly cannot reference
// (the clients' adapters it serves reference this one), so it is the server stand-in's, called by its name.
using System;
using System.Reflection;
using System.Runtime.ExceptionServices;
using TeamServer.Data;

namespace TeamServer.RemoteDataAdapters
{
	internal static class UserLicenses
	{
		/// <summary>
		/// Throws ApplicationLicenseVerificationFailedException when the server's licences do not allow
		/// the users of the account (second argument) as they are now.
		/// </summary>
		internal static void Check(DBConnection connection, int accountID)
		{
			try
			{
				Type.GetType("TeamServer.StandIn.LicensingAdapter, TeamServer.StandIn", true).GetMethod("CheckUsersLicenses").Invoke(null, new object[] { connection, accountID });
			}
			catch (TargetInvocationException e)
			{
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
		}
	}
}
