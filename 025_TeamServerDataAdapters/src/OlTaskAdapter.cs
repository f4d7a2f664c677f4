/*
 * Task adapter that reuses the inherited single-item lookup, keyed to class ID 27.
 */
namespace TeamServer.DataAdapters
{
	using TeamServer.Data;


	public class OlTaskAdapter : OlItemBaseAdapter
	{
		#region Constructors
		public OlTaskAdapter() : base()
		{
			// Runs after the base sets 22, so only class 27 takes the direct select.
			ClassID = 27;
		}

		public OlTaskAdapter(DBConnection conn) : base(conn)
		{
			ClassID = 27;
		}
		#endregion
	}
}
