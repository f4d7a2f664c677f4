namespace TeamServer.Client.DataSynchronization
{
	/// <summary>
	/// Synchronization proxy.
	/// </summary>
	internal class SynchronizationProxy
	{
	}
}
