/*
 * DBCommand subclass that adds nothing and hands the command to the base.
 */
namespace DBProvider
{
	using System.Data;
    using TeamServer.Data;

    public class DBCommandProvider : TeamServer.Data.DBCommand
	{
		public DBCommandProvider( IDbCommand cmd) : base( cmd)
		{
		}

	}
}
