namespace TeamServer.Data
{
	/// <summary>
	/// Adapter that deletes server items.
	/// </summary>
	public interface IServerItemAdapter
	{
		void DoDelete(int itemID, int classID);
	}
}
