using TeamServer.Data;
using System.Data;

namespace DBProvider
{
	/// <summary>
	/// Exposes DBCommand under the DBProvider namespace with no added behavior.
	/// </summary>
	public class DBCommandProvider : DBCommand
	{
		///<exclude />
		public DBCommandProvider(IDbCommand cmd)
			: base(cmd)
		{
		}
	}
}
