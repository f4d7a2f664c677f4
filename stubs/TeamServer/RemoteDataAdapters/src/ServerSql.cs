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

		/// <summary>
		/// Records the items a create made as new (tsUpdatedItems, status New), as the server's data layer
		/// does for every insert, so that the clients' synchronisation finds them
		/// (SynchronizationAdapter.GetNewItemsSince); 024's triggers leave out items with server IDs, as a
		/// client must.
		/// </summary>
		public static DataSet RecordNew(DBConnection connection, DataSet created)
		{
			foreach (DataRow row in created.Tables["tsItems"].Rows)
				Execute(connection, "INSERT INTO tsUpdatedItems (UserID, ItemID, ParentID, Status, DateCreated) SELECT ?, ItemID, ParentID, ?, ? FROM tsItems WHERE ItemID = ?",
					connection.CurrentUserID, (int)TeamServer.Configuration.UpdatedItemStatus.New, DateTime.Now, Convert.ToInt32(row["ItemID"]));
			return created;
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
