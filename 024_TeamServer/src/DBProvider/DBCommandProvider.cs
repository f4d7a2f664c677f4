/*
 * Derives DBCommand for the DBProvider namespace without adding any behavior.
 */
using TeamServer.Data;
using System.Data;

namespace DBProvider
{
	public class DBCommandProviderAccess : DBCommand
	{
		///<exclude />
		public DBCommandProviderAccess(IDbCommand cmd)
			: base(cmd)
		{
		}
	}
}
