using System;
using System.Threading;

namespace TeamServer.Client.Security
{
	/// <summary>
	/// What the client tells the server with every remoting call (SecurityClientChannelSink sends it):
	/// one configuration per thread, kept in the thread's "ClientConfiguration" named data slot.
	/// </summary>
	[Serializable]
	public class ClientConfiguration
	{
		public string Login { get; set; }
		/// <summary>Identifies the user by ID when Login is empty.</summary>
		public string LoginID { get; set; }
		/// <summary>Null means no password.</summary>
		public string Password { get; set; }
		/// <summary>Set when the server returned a user handle (UserHC).</summary>
		public bool Authenticated { get; set; }
		public string AppGuid { get; set; }
		public string DevGuid { get; set; }
		public string AppVersion { get; set; }
		public string ProductVersion { get; set; }
		/// <summary>The user handle the server returned; also the call context's "User".</summary>
		public string UserHC { get; set; }
		/// <summary>Sent with the next call only: the server ends the session after it.</summary>
		public bool WantDisconnect { get; set; }
		/// <summary>A licence call, made before or without a sign-in.</summary>
		public bool Activate { get; set; }
		/// <summary>A registration call, made without a sign-in.</summary>
		public bool Register { get; set; }

		public static ClientConfiguration AppClientConfiguration
		{
			get
			{
				LocalDataStoreSlot slot = Thread.GetNamedDataSlot("ClientConfiguration");
				ClientConfiguration configuration = (ClientConfiguration)Thread.GetData(slot);
				if (configuration == null)
				{
					configuration = new ClientConfiguration();
					Thread.SetData(slot, configuration);
				}
				return configuration;
			}
		}
	}
}
