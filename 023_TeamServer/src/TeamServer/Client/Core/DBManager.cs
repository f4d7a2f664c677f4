/*
 * A static front over one ILocalDB that is created by ProviderFactory.CreateLocalDB on first use
 * and then shared by every caller in the process. Each public method forwards to that provider.
 * LocalDBStatus reads only a setting and never creates the provider.
 */
using System.Data;
using System.Configuration;
using TeamServer.Classes.Factory;
using TeamServer.Interfaces;
using TeamServer.Configuration;
using TeamServer.Logger;

namespace TeamServer.Client.Core
{
	public class DBManager
	{
		private static TeamServer.Interfaces.ILocalDB dbProvider;

		/// <summary>
		/// True only when the "DbProvider" setting exists and is not empty. Manager.Configure uses
		/// this value to decide whether local data is used.
		/// </summary>
		public static bool LocalDBStatus
		{
			get
			{
				string DbProvider = TSSettings.GetValue("DbProvider");
				return (DbProvider != null && DbProvider.Length > 0);
			}
		}

		protected static TeamServer.Interfaces.ILocalDB Provider
		{
			get
			{
				// The provider is created on first access and the same instance is reused for all
				// later calls.
				if (dbProvider == null)
				{
					dbProvider = ProviderFactory.CreateLocalDB();
				}

				return dbProvider;
			}
		}

		public static void ExecScript(string scriptPath, ConnectionStringSettings connSettings)
		{
			Provider.ExecScript(scriptPath, connSettings);
		}

		public static string CreateLocalDB(int userID, string login, string password)
		{
			return Provider.CreateLocalDB(userID, login, password);
		}

		public static void CorrectUser(DataSet userDS, string password)
		{
			// The provider always receives null as the password, whatever value is passed in.
			Provider.CorrectUser(userDS, null);
		}

		public static string GetDBName(int userID)
		{
			string result = Provider.GetDBName(userID);
			return result;
		}

		public static int GetUserID(string login)
		{
			return Provider.GetUserID(login);
		}

		public static void ClearUsers()
		{
			Provider.ClearUsers();
		}

		public static void ClearUser(int userID)
		{
			Provider.ClearUser(userID);
		}

		public static void ClearUser(string login)
		{
			Provider.ClearUser(login);
		}
	}
}
