/*
 * Keeps one cached DBConnection per thread for each exact connection string: Get returns the
 * cached one or creates and stores it, Remove drops it from the cache, and ConnectionClose closes
 * a connection.
 */
namespace TeamServer.Data
{
	using System;
	using System.Collections;
	using System.Runtime.CompilerServices;
	using TeamServer.Logger;

	/// <summary>
	/// Подключение per thread
	/// </summary>
	public abstract class ConnectionHash
	{
		/// <summary>
		/// Each thread gets its own table, and the initializer does not run for other threads, so
		/// the getter creates the table lazily.
		/// </summary>
		[ThreadStatic]
		private static volatile Hashtable _connections = null;

		private static Hashtable connections
		{
			get
			{
				if (_connections == null) _connections = new Hashtable();
				return _connections;
			}
		}
		/// <summary>
		/// Подключение к базе данных
		/// </summary>
		/// <returns></returns>
		public static DBConnection Get(string connString)
		{
			DBConnection conn = null;
			string connKey = connString;
			// Only identical connection strings share one connection.
			if (connections.ContainsKey(connKey))
			{
				conn = (DBConnection) connections[connKey];
			}
			else
			{
				conn = DBConnection.CreateNew(connString);
				connections.Add(connKey, conn);
			}
			return conn;
		}

		public static void Remove(string connString)
		{
			string connKey = connString;
			// Only forgets the cache entry and does not close the connection; a missing key is
			// ignored.
			connections.Remove(connKey);
		}

		private static string GetDBName(string connString)
		{
			// Example: "Data Source=srv\db;User=x" becomes "srv\db", then "db".
			string connKey = connString.Substring(connString.IndexOf("Data Source="));
			int end = connKey.IndexOf(";");
			if (end >= 0) connKey = connKey.Substring(0, end);
			connKey = connKey.Substring(connKey.LastIndexOf(@"\") + 1);
			return connKey;
		}

		public static void ConnectionClose(DBConnection conn)
		{
			conn.InternalClose();
		}
   }
}
