// Stand-in for the TeamServer server (not part of this code): the server's connection to its database on
// the thread of each client's call (the security sink puts it in the place of the one 024 keeps a thread).
// Its user table's trigger applies the server's user licence rule (UserLicenses) to each tsUsers row that
// an adapter inserts or changes, whichever adapter carries it, in the call's transaction, as 033's
// UserTriggers.OnInsert and AfterUpdate do.
using System.Collections;
using System.Configuration;
using System.Data;
using System.Reflection;
using TeamServer.Configuration;
using TeamServer.Data;
using TeamServer.Interfaces;

namespace TeamServer.RemoteDataAdapters
{
	public class ServerConnection : DBConnection
	{
		private ServerConnection(ConnectionStringSettings settings) : base(settings) { }

		/// <summary>Makes the calling thread's connection (DBConnection.GetConnection) the server's.</summary>
		public static void Use()
		{
			IDictionary connections = (IDictionary)typeof(DBConnection).GetProperty("Connections", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null, null);
			ConnectionStringSettings settings = TSSettingsEx.DbConnectionSettings;
			if (!(connections[settings.Name] is ServerConnection))
				connections[settings.Name] = new ServerConnection(settings);
		}

		public override ITrigger GetTrigger(int classID, string tableName)
		{
			return classID == (int)Class.User ? new ServerUserTriggers(this, tableName) : base.GetTrigger(classID, tableName);
		}

		private class ServerUserTriggers : UserTriggers
		{
			public ServerUserTriggers(DBConnection conn, string table) : base(conn, table) { }

			/// <summary>The rule applies to the account's users with the new user, before he joins his groups.</summary>
			public override void OnInsert(DataRow row)
			{
				UserLicenses.Check(Connection, GetAccountID(Connection.CurrentUserID));
				base.OnInsert(row);
			}

			/// <summary>
			/// 025 calls no trigger after it writes a changed user row, so the rule applies here, to the
			/// account's users as the change leaves them: the row's enabled state and expiry, which the rule
			/// counts, are written first.
			/// </summary>
			public override void BeforeUpdate(DataRow row, DataTable updatedTable)
			{
				base.BeforeUpdate(row, updatedTable);
				if (row.RowState != DataRowState.Modified)
					return;
				ServerSql.Execute(Connection, "UPDATE tsUsers SET AccountDisabled = ? WHERE ItemID = ?", row["AccountDisabled"], row["ItemID"]);
				if (row.Table.Columns.Contains("AccountExpirationDate"))
					ServerSql.Execute(Connection, "UPDATE tsUsers SET AccountExpirationDate = ? WHERE ItemID = ?", row["AccountExpirationDate"], row["ItemID"]);
				UserLicenses.Check(Connection, GetAccountID(Connection.CurrentUserID));
			}
		}
	}
}
