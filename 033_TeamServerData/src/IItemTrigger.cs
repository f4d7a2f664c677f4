namespace TeamServer.Data
{
	/// <summary>
	/// Trigger for items with revisions.
	/// </summary>
	public interface IItemTrigger : ITrigger
	{
		void BeforeDeleteRevision(int itemID, int revision);
		void OnDeleteRevision(int itemID, int revision);
	}
}
