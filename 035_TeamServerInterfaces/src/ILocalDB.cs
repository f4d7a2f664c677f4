/*
 * Manages per-user local databases: it resolves a login to a user ID and database name, creates
 * databases, runs scripts against a connection, and clears users.
 */
using System.Data;
using System.Configuration;

namespace TeamServer.Interfaces
{
    public interface ILocalDB
    {
        void ExecScript(string scriptPath, ConnectionStringSettings connSettings);
        int GetUserID(string login);
        string GetDBName(int userID);
        string CreateLocalDB(int userID, string login, string password);
        void CorrectUser(DataSet userDS, string password);
        void ClearUsers();

        void ClearUser(int userID);
        void ClearUser(string login);
    }
}
