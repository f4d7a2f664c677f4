using System.Data.Common;
using System.Data.SqlClient;
using System.Data.OleDb;

namespace TeamServer.Data
{
	public enum DbClient
	{
		OleDb,
		SqlServer,
		SQLite,
		// Names the data adapters (025) use: the SQL Server client, and Access (Jet) through OleDb
		MSSQL = SqlServer,
		Access = OleDb,
		// The name the synchronizer (026) uses
		SQLSERVER = SqlServer
	}
}
