/*
 * Returns false when offline; otherwise returns the current session's connection check, called
 * with true.
 */
namespace TalleLix.User
{
	public static class Common
	{
		public static bool EnsureConnection()
		{
			if (!TeamServer.Classes.Factory.ClassFactory.Online)
				return false;
			return TeamServer.Client.SDK.TSSession.CurrentSession.CheckConnection(true);
		}
	}
}
