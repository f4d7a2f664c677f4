using TeamServer.Configuration;

namespace TeamServer.Client.SDK
{
	/// <summary>
	/// Carries the actual state, which is only ever Online or Offline.
	/// </summary>
	public delegate void EventStateChangedHandler(ConnectionStateEnum state);

	/// <summary>
	/// Auto lets the connection state decide; Online and Offline force the mode.
	/// </summary>
	public enum ConnectionModeEnum
	{
		Auto     = 0,
		Online   = 1,
		Offline  = 2,
		// Names that the SDK's callers use
		Autodetect = Auto,
		SelectiveOnline = Online,
		tsConnectionTCPIP = Online,
		LocalDB = Offline
	}

	public enum ConnectionStateEnum
	{
		Online   = 0,
		Offline  = 1,
		// Names that the SDK's callers use
		Connected = Online,
		stateOnline = Online,
		tscs_Connected = Online,
		tsstConnected = Online,
		Disconnected = Offline,
		tsstDisconnected = Offline,
		Dead = Offline
	}
}
