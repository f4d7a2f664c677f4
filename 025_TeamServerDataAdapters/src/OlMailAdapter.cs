namespace TeamServer.DataAdapters
{
	using TeamServer.Data;
	/// <summary>
	/// Summary description for OlMailAdapter.
	/// </summary>
	public class OlMailAdapter: OlItemBaseAdapter
	{
		/// <summary>
		/// Binds mail records to class 23 in the base adapter.
		/// </summary>
		public OlMailAdapter()
		{
			ClassID = 23;
		}

		public OlMailAdapter(DBConnection conn): base(conn)
		{
			ClassID = 23;
		}
	}
}
