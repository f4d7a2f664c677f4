using TeamServer.Classes.Factory;
using TeamServer.Data;

namespace DBProvider 
{
	/// <summary>
	/// Helper class which is contained in a specified configuration assembly
	/// </summary>
	public class SelectProviderAccess : SQLSelect
	{
		/// <summary>
		/// Constructor which calls the base class' constructor
		/// </summary>
		public SelectProviderAccess() 
		{
		}



		/// <summary>
		/// Constructor which  parses SELECT statement 
		/// </summary>
		/// <param name="sqlSelect">SQL SELECT statement to be parsed</param>
		public SelectProviderAccess(string sqlSelect) : base(sqlSelect) 
		{
		}
	}
}
