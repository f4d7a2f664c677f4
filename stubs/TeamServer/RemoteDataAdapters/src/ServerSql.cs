// Stand-in for the TeamServer server (not part of this code): the statements the server-only calls run
// on the server's database, with their values as positional parameters.
using System;
using System.Data;
using TeamServer.Data;

namespace TeamServer.RemoteDataAdapters
{
	public static class ServerSql
	{
		public static DBCommand Command(DBConnection connection, string sql, params object[] values)
		{
			DBCommand command = connection.CreateDBCommand(sql);
			for (int i = 0; i < values.Length; i++)
			{
				object value = values[i] ?? DBNull.Value;
				command.AddParameter("@p" + i, value == DBNull.Value ? DbType.String : DBCommand.ToDbType(value.GetType()), value);
			}
			return command;
		}

		public static object Scalar(DBConnection connection, string sql, params object[] values)
		{
			DBCommand command = Command(connection, sql, values);
			try { return command.ExecuteScalar(); }
			finally { command.Dispose(); }
		}

		public static int Execute(DBConnection connection, string sql, params object[] values)
		{
			DBCommand command = Command(connection, sql, values);
			try { return command.ExecuteNonQuery(); }
			finally { command.Dispose(); }
		}

		public static DataTable Table(DBConnection connection, string tableName, string sql, params object[] values)
		{
			DataTable table = new DataTable(tableName);
			DBCommand command = Command(connection, sql, values);
			try { new DbDataAdapterHelper().FillDataTable(table, command, connection); }
			finally { command.Dispose(); }
			return table;
		}
	}
}
