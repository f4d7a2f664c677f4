using System;
using System.Configuration;
using System.Data;
using System.IO;
using DBProvider;
using TeamServer.Configuration;
using TeamServer.Data;
using Xunit;

namespace Data.Tests
{
    /// <summary>
    /// The folders of app.config (AdminDbPath with the templates of bin/DB, UserDbPath) below Root,
    /// a Settings.config naming the provider assembly, and the shipped Classes.config.
    /// </summary>
    static class Env
    {
        public const string Root = "/tmp/Data.Tests";
        static int run;

        static Env()
        {
            if (Directory.Exists(Root))
                Directory.Delete(Root, true);
            string bin = Path.GetDirectoryName(typeof(Env).Assembly.Location);
            Directory.CreateDirectory(Path.Combine(Root, "DB"));
            foreach (string file in Directory.GetFiles(Path.Combine(bin, "DB")))
                File.Copy(file, Path.Combine(Root, "DB", Path.GetFileName(file)));
            File.Copy(Path.Combine(bin, "Classes.config"), Path.Combine(Root, "Classes.config"));
            File.WriteAllText(Path.Combine(Root, "Settings.config"), "<configuration><settings><DbProvider value=\"DBProvider\"/>"
                + "<XmlSchemasPath value=\"" + Root + "/DataSets\"/></settings></configuration>");
            TSCommon.ConfigDir = Root;
            LocalDBAccess.DefaultStoreID = "store-A";
        }

        /// <summary>
        /// A fresh admin database (a new copy of the TSMain.mdb template: SQLite keeps a file once
        /// opened in its shared cache, so each test gets new files) and a new user ID, whose user
        /// database CreateLocalDB makes.
        /// </summary>
        public static int FreshDatabases()
        {
            int n = ++run;
            string admin = Path.Combine(Root, "TSMain" + n + ".mdb");
            File.Copy(Path.Combine(Root, "DB", "TSMain.mdb"), admin);
            ConnectionStringSettings s = TSSettingsEx.ConnectionSettings(TSSettingsEx.AdminConnectionName);
            TSSettingsEx.AdminConnectionSettings = new ConnectionStringSettings(s.Name, string.Format(s.ConnectionString, admin), s.ProviderName);
            return 1000 + n;
        }

        public static object Scalar(string sql, params object[] values)
        {
            using (DBConnection conn = DBConnection.CreateConnection(TSSettingsEx.AdminConnectionSettings))
            {
                DBCommand command = conn.CreateDBCommand(sql);
                for (int i = 0; i < values.Length; i++)
                    command.AddParameter("@p" + i, values[i]);
                return command.ExecuteScalar();
            }
        }
    }

    public class LocalDBTests
    {
        [Fact]
        public void CreateLocalDBMakesTheUserDatabaseFromTheTemplateAndRegistersIt()
        {
            int user = Env.FreshDatabases();

            Assert.Equal("TSUser" + user, new TSLocalDB().CreateLocalDB(user, "u", "pwd"));

            Assert.True(LocalDBUtils.UserDBExists(user));
            Assert.Equal("store-A", LocalDBUtils.GetUserStoreID());
            Assert.Equal(1, Convert.ToInt32(Env.Scalar("SELECT COUNT(*) FROM UsersDBs")));
            using (DBConnection conn = DBConnection.CreateConnection(TSSettingsEx.DbConnectionSettings))
            {
                DBCommand command = conn.CreateDBCommand("SELECT COUNT(*) FROM tsACL WHERE UserID = ?");
                command.AddParameter("@p", user);
                Assert.Equal(7, Convert.ToInt32(command.ExecuteScalar()));
            }
        }

        [Fact]
        public void CorrectUserStoresTheServersUserRowsSoThatTheLoginIsFoundUntilCleared()
        {
            int user = Env.FreshDatabases();
            DataSet ds = new DataSet();
            DataTable items = ds.Tables.Add("tsItems"), users = ds.Tables.Add("tsUsers");
            items.PrimaryKey = new[] { items.Columns.Add("ItemID", typeof(int)) };
            items.Columns.Add("Name");
            users.PrimaryKey = new[] { users.Columns.Add("ItemID", typeof(int)) };
            items.Rows.Add(user, "u");
            users.Rows.Add(user);
            TSLocalDB local = new TSLocalDB();
            Assert.Equal(0, local.GetUserID("u"));

            local.CorrectUser(ds, null);
            local.CorrectUser(ds, null);
            Assert.Equal(user, local.GetUserID("u"));

            local.ClearUser("u");
            Assert.Equal(0, local.GetUserID("u"));
        }

        [Fact]
        public void CanCreateRefusesAStoreThatAnotherWindowsAccountUses()
        {
            int user = Env.FreshDatabases();
            Assert.Equal(LocalDBUtils.Status.CanCreate, LocalDBUtils.CanCreate(user));

            Env.Scalar("INSERT INTO UsersDBs (ItemID, DBName, WinUserSID, OlStoreID) VALUES (?, ?, ?, ?)", 9, "TSUser9", "other", "store-A");
            Assert.Equal(LocalDBUtils.Status.PSTUsedByOtherUser, LocalDBUtils.CanCreate(user));
        }
    }
}
