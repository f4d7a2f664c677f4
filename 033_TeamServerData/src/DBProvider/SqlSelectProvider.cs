/// <summary>
/// Summary description for SQLSelectProvider.
/// </summary>
namespace DBProvider
{
	public class SQLSelectProvider : TeamServer.Data.SQLSelect
	{
		public SQLSelectProvider() : base()
		{
		}

		public SQLSelectProvider(string sqlSelect)
			: base(sqlSelect)
		{
		}
	}
}
