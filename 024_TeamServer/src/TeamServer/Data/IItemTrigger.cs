/*
 * Adds per-revision delete hooks, called before and after a revision is removed.
 */
namespace TeamServer.Data
{
	public interface IItemTrigger:ITrigger
	{
		void BeforeDeleteRevision(int itemID, int revision);
		void OnDeleteRevision(int itemID, int revision);
	}
}
