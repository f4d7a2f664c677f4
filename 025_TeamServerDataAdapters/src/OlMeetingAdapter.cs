/*
 * Item adapter fixing ClassID to 26 after the OlItemBaseAdapter constructor runs; all behaviour is
 * inherited.
 */
namespace TeamServer.DataAdapters
{
	using TeamServer.Data;
	/// <summary>
	/// Summary description for OlMeetingAdapter.
	/// </summary>
	public class OlMeetingAdapter: OlItemBaseAdapter
	{
		public OlMeetingAdapter()
		{
			this.ClassID = 26;
		}

		public OlMeetingAdapter(DBConnection conn): base (conn)
		{
			this.ClassID = 26;
		}
	}
}
