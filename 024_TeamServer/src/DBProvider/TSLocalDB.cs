/*
 * Implements ILocalDB so that each method returning a string hands back the one value stored in
 * TSSettings under the key DbConnectionString, whatever user ID, login, password, path or name is
 * passed; GetUserID returns 0 for any login.
 */
using System.Data;
using System.Data.OleDb;

using TeamServer.Interfaces;	

namespace DBProvider
{
    public class TSLocalDB : ILocalDB
	{

    public TSLocalDB()
		{
		}

		public string GetUserConnString(int userID)
		{
  		return TeamServer.Configuration.TSSettings.GetValue("DbConnectionString");
		}

		public string ConstructConnString(string dbPath, string dbName)
		{
      return TeamServer.Configuration.TSSettings.GetValue("DbConnectionString");
		}

    public string CreateLocalDB(int userID, string login, string password) 
    {
      return TeamServer.Configuration.TSSettings.GetValue("DbConnectionString");
    }

		public string GetAdminConnString()
		{
      return TeamServer.Configuration.TSSettings.GetValue("DbConnectionString");
		}

		public void CorrectUser(DataSet userDS, string password)
		{

		}

		public void ExecScript(string scriptPath, string connStr)
		{
			
		}

		/// <summary>
		/// Callers get the whole connection string here, not a bare database name, so any parsing
		/// of a name from it happens elsewhere.
		/// </summary>
		public string GetDBName(int userID)
		{
      return TeamServer.Configuration.TSSettings.GetValue("DbConnectionString");
		}

		public int GetUserID(string login)
		{
			return 0;
		}

    public void ClearUsers()
    {

    }

    public void ClearUser(int userID)
    {

    }

    public void ClearUser(string login)
    {

    }

	}
}
