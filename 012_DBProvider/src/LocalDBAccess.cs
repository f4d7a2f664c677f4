namespace DBProvider
{
	using System;
	using System.Configuration;
	using System.Data;
	using System.Data.Common;
	using System.IO;
	using TeamServer.Configuration;
	using TeamServer.Data;
	using TeamServer.Interfaces;

	/// <summary>
	/// Base of TSLocalDB: the local admin database (TSMain) keeps the users who signed in here
	/// (tsItems/tsUsers rows) and registers each user's database in UsersDBs.
	/// </summary>
	public abstract class LocalDBAccess : ILocalDB
	{
		/// <summary>
		/// Admin table of the per-user databases (ItemID, DBName, WinUserSID, OlStoreID).
		/// </summary>
		public static readonly string TableUsersDBs = "UsersDBs";

		/// <summary>
		/// Name of the user database template; user 7's database is TSUser7.mdb.
		/// </summary>
		public static readonly string localUserDBName = "TSUser";

		private static string defaultStoreID;
		/// <summary>
		/// Default store ID of the Outlook profile, given by the Outlook layer
		/// (OdSession.Instance.DefaultStoreID) that this assembly does not reference; reading it
		/// before it is given throws, as reading it from Outlook would.
		/// </summary>
		public static string DefaultStoreID
		{
			get
			{
				if (defaultStoreID == null)
					throw new InvalidOperationException("Outlook has not given its default store ID.");
				return defaultStoreID;
			}
			set { defaultStoreID = value; }
		}

		public abstract string CreateLocalDB(int userID, string login, string password);

		/// <summary>
		/// Runs the SQL script file on the given database.
		/// </summary>
		public void ExecScript(string scriptPath, ConnectionStringSettings connSettings)
		{
			using (DBConnection conn = DBConnection.CreateConnection(connSettings))
				conn.CreateDBCommand(File.ReadAllText(scriptPath)).ExecuteNonQuery();
		}

		/// <summary>
		/// ID of the user with this login among the users stored in the admin database; 0 if none.
		/// </summary>
		public int GetUserID(string login)
		{
			return Convert.ToInt32(ExecAdmin(true, "SELECT I.ItemID FROM tsItems I, tsUsers U WHERE I.ItemID = U.ItemID AND I.Name = ?", login));
		}

		/// <summary>
		/// Name of the user's database registered for this Windows account; empty if none.
		/// </summary>
		public string GetDBName(int userID)
		{
			return Convert.ToString(ExecAdmin(true, "SELECT DBName FROM " + TableUsersDBs + " WHERE ItemID = ? AND WinUserSID = ?", userID, LocalDBUtils.WinUserSID));
		}

		public bool UserDBExists(int userID)
		{
			string name = GetDBName(userID);
			return name.Length > 0 && File.Exists(Path.Combine(TSSettings.UserDbDir, name + ".mdb"));
		}

		/// <summary>
		/// Stores the user's tsItems and tsUsers rows (as the server sent them) in the admin database,
		/// so that GetUserID finds the login.
		/// </summary>
		public void CorrectUser(DataSet userDS, string password)
		{
			DBConnection conn = DBConnection.CreateConnection(TSSettingsEx.AdminConnectionSettings);
			try
			{
				conn.Open(this);
				conn.BeginTransaction(this, IsolationLevel.ReadUncommitted);
				foreach (string tableName in new string[] { "tsItems", "tsUsers" })
				{
					DataTable table = userDS.Tables[tableName].Copy();
					table.AcceptChanges();
					foreach (DataRow row in table.Rows)
					{
						DBCommand cmd = conn.CreateDBCommand("DELETE FROM " + tableName + " WHERE ItemID = ?");
						cmd.AddParameter("@ItemID", row["ItemID"]);
						cmd.ExecuteNonQuery();
						row.SetAdded();
					}
					DbDataAdapter adapter = conn.CreateDataAdapter();
					conn.SetAdapterCommandsFromTable(adapter, table);
					adapter.Update(table);
				}
				conn.Commit(this);
			}
			catch
			{
				conn.Rollback(this);
				throw;
			}
			finally
			{
				conn.Close(this);
				conn.Dispose();
			}
		}

		public void ClearUsers()
		{
			ClearUser(-1);
		}

		/// <summary>
		/// Removes the user's rows (every user's for -1) from the admin database.
		/// </summary>
		public void ClearUser(int userID)
		{
			foreach (string tableName in new string[] { TableUsersDBs, "tsUsers", "tsItems" })
				ExecAdmin(false, "DELETE FROM " + tableName + " WHERE ItemID = ? OR ? = -1", userID, userID);
		}

		public void ClearUser(string login)
		{
			ClearUser(GetUserID(login));
		}

		private object ExecAdmin(bool scalar, string sql, params object[] values)
		{
			using (DBConnection conn = DBConnection.CreateConnection(TSSettingsEx.AdminConnectionSettings))
			{
				DBCommand cmd = conn.CreateDBCommand(sql);
				for (int i = 0; i < values.Length; i++)
					cmd.AddParameter("@P" + i, values[i]);
				return scalar ? cmd.ExecuteScalar() : cmd.ExecuteNonQuery();
			}
		}
	}
}
