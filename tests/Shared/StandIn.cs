using System;
using System.Data.Common;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using Xunit;
using Configuration = TeamServer.Client.Core.Configuration;
using TSCommon = TeamServer.Configuration.TSCommon;

namespace Shared.Tests
{
    /// <summary>
    /// Starts the server stand-in with a fresh database on a free loopback port for a client whose
    /// config folder is root: the shipped Remote.config on that port with its tcp channel only, the
    /// shipped Classes.config (as classesConfig changes it) and a Settings.config with the given keys.
    /// </summary>
    public static class StandIn
    {
        public static Process Start(string root, string settings, out Configuration configuration, Func<string, string> classesConfig = null)
        {
            string bin = Path.GetDirectoryName(typeof(StandIn).Assembly.Location);
            Directory.CreateDirectory(root);
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            TSCommon.ConfigDir = bin;
            configuration = Configuration.Load();
            configuration.Channels.RemoveAll(c => c.Protocol != "tcp");
            configuration.Channels[0].Port = port;
            TSCommon.ConfigDir = root;
            configuration.Save();
            string classes = File.ReadAllText(Path.Combine(bin, "Classes.config"));
            File.WriteAllText(Path.Combine(root, "Classes.config"), classesConfig == null ? classes : classesConfig(classes));
            File.WriteAllText(Path.Combine(root, "Settings.config"), "<configuration><settings>" + settings + "</settings></configuration>");
            return Run(root);
        }

        /// <summary>The stand-in of root started (again) on its port and database.</summary>
        public static Process Run(string root)
        {
            Process server = Process.Start(new ProcessStartInfo("mono", "TeamServer.StandIn.exe -password secret -data " + root + "/data -config " + root + "/Remote.config")
                { WorkingDirectory = Path.GetDirectoryName(typeof(StandIn).Assembly.Location), UseShellExecute = false, RedirectStandardOutput = true });
            Assert.StartsWith("TeamServer stand-in ready", server.StandardOutput.ReadLine());
            return server;
        }

        /// <summary>
        /// Puts a user of the stand-in's one domain into its database as test data (its licence rule
        /// refuses to create users): item userID named login in the domain's Users folder (2), his person
        /// userID + 1000 (a server ID: the client takes IDs below 1000 as its own and renumbers them) with
        /// the names and, when given, the default e-mail address, both owned by the Administrator (100)
        /// with his full control, as the seed's items; member of Everyone (105), with the rights the server
        /// gives a new user on his own items; the password as its SHA-512 hash. He may read the Users
        /// folder (2), his person's folder, which his synchronisation takes for his personal data, and read
        /// and create in Public Folders (501) and Private Folder (502): a synchronisation lists only the
        /// folders the user has a tsACL row of his own on, and uploads a local folder not listed as new.
        /// </summary>
        public static void AddUser(string root, int userID, string login, string firstName, string lastName, string email, string password)
        {
            using (DbConnection connection = DbProviderFactories.GetFactory("Mono.Data.Sqlite").CreateConnection())
            {
                connection.ConnectionString = "Data Source=" + root + "/data/TeamServer.db";
                connection.Open();
                int personID = userID + 1000;
                DateTime now = DateTime.Now;
                Execute(connection, "INSERT INTO tsItems (ItemID, Revision, ClassID, OwnerID, ParentID, Name, DateModified, DateCreated, Published, Deleted, LockedBy, Indelible)" +
                    " VALUES (?, 1, 6, 100, 2, ?, ?, ?, 1, 0, 0, 0), (?, 1, 10, 100, 2, ?, ?, ?, 1, 0, 0, 0)",
                    userID, login, now, now, personID, (firstName + " " + lastName).Trim(), now, now);
                Execute(connection, "INSERT INTO tsUsers (ItemID, Revision, PWD, DateCreated, AccountDisabled, PersonID) VALUES (?, 1, ?, ?, 0, ?)",
                    userID, SHA512.Create().ComputeHash(Encoding.UTF8.GetBytes(password)), now, personID);
                Execute(connection, "INSERT INTO tsPersons (ItemID, Revision, FirstName, LastName, DateCreated) VALUES (?, 1, ?, ?, ?)", personID, firstName, lastName, now);
                if (email != null)
                    Execute(connection, "INSERT INTO tsMailAddresses (EntryID, ItemID, EAddress, AddrType, Active) VALUES (?, ?, ?, 0, 1)", personID, personID, email);
                Execute(connection, "INSERT INTO tsUserInGroups (UserID, GroupID) VALUES (?, 105)", userID);
                foreach (int itemID in new[] { userID, personID })
                {
                    Execute(connection, "INSERT INTO tsTree (ItemID, AncestorID, AncestorLevel) SELECT ?, AncestorID, AncestorLevel FROM tsTree WHERE ItemID = 2" +
                        " UNION ALL SELECT ?, ?, MAX(AncestorLevel) + 1 FROM tsTree WHERE ItemID = 2", itemID, itemID, itemID);
                    Execute(connection, "INSERT INTO tsACL (ItemID, UserID, AccessMask, EffectiveAccessMask, DenyAccessMask, AccountID) VALUES (?, ?, 3, 0, 0, 1), (?, 100, 14719, 0, 0, 1)",
                        itemID, userID, itemID);
                }
                Execute(connection, "INSERT INTO tsACL (ItemID, UserID, AccessMask, EffectiveAccessMask, DenyAccessMask, AccountID) VALUES (2, ?, 17, 0, 0, 1), (501, ?, 25, 0, 0, 1), (502, ?, 25, 0, 0, 1)",
                    userID, userID, userID);
            }
        }

        /// <summary>One value read from, or one statement run on, a SQLite database; its values as parameters.</summary>
        public static object Scalar(string connectionString, string sql, params object[] values)
        {
            using (DbConnection connection = DbProviderFactories.GetFactory("Mono.Data.Sqlite").CreateConnection())
            {
                connection.ConnectionString = connectionString;
                connection.Open();
                return Execute(connection, sql, values);
            }
        }

        static object Execute(DbConnection connection, string sql, params object[] values)
        {
            using (DbCommand command = connection.CreateCommand())
            {
                command.CommandText = sql;
                foreach (object value in values)
                {
                    DbParameter parameter = command.CreateParameter();
                    parameter.Value = value;
                    command.Parameters.Add(parameter);
                }
                return command.ExecuteScalar();
            }
        }
    }
}
