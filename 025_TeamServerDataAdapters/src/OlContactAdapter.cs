/*
 * Item adapter fixing ClassID to 25 after the OlItemBaseAdapter constructor runs; all behaviour is
 * inherited.
 */
namespace TeamServer.DataAdapters
{
	using TeamServer.Data;
	
	/// <summary>
	/// Summary description for OlContactAdapter.
	/// </summary>
	public class OlContactAdapter: OlItemBaseAdapter
	{
		public OlContactAdapter()
		{
			ClassID = 25;
		}

		public OlContactAdapter(DBConnection conn): base (conn)
		{
			ClassID = 25;
		}
	}
}
