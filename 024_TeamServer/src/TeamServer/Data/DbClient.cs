using System.Data.Common;
using System.Data.SqlClient;
using System.Data.OleDb;

namespace TeamServer.Data
{
	public enum DbClient
	{
		OleDb,
		SqlServer,
		SQLite
	}
}
