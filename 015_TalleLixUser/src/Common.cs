namespace TalleLix.User
{
	using TeamServer.Client.SDK;
	using System.Windows.Forms;
	using TeamServer.Classes.Factory;
	
	/// <summary>
	/// Class provides common functions.
	/// </summary>
	public static class Common
	{
		/// <summary>
		/// Ensures connection to TeamPlace is active.
		/// </summary>
		/// <returns>True if TeamPlace is available; False otherwise.</returns>
		public static bool EnsureConnection()
		{
			//check if client's online
			if (!ClassFactory.Online) return false;
			// The server round trip is attempted only after the offline check passes, so an
			// offline client never reaches the server. The result is returned as given.
			return TSSession.CurrentSession.CheckConnection(true);
		}
	}
}
