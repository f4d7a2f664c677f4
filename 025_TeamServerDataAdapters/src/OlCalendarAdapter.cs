/*
 * Sets ClassID to 24 in both constructors and otherwise behaves as OlItemBaseAdapter.
 */
using TeamServer.Interfaces;
using TeamServer.Data;
using TeamServer.Classes.Factory;

namespace TeamServer.DataAdapters
{
	public class OlCalendarAdapter : OlItemBaseAdapter
	{
		public OlCalendarAdapter() 
		{
			ClassID = 24;
		}
		public OlCalendarAdapter(DBConnection conn) : base(conn)
		{
			ClassID = 24;
		}
	}
}
