/*
 * Declares deletion of an item given its item id and class id.
 */
namespace TeamServer.Data
{
	public interface IServerItemAdapter
	{
		void DoDelete(int itemID, int classID);
	}
}
