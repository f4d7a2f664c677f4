/*
 * Declares callbacks for synchronization start, stop and online-state changes.
 */
namespace TalleLix.Common
{
	public interface IRemoteAddin
	{
		void SynchronizationStart();
		void SynchronizationStop();

		void OnlineStateChanges(bool isOnline);
	}
}
