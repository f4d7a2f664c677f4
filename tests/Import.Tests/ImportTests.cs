using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using TeamServer.Classes;
using TeamServer.Classes.Factory;
using TeamServer.Client.Core;
using TeamServer.Client.Import;
using TeamServer.Client.Security;
using TeamServer.Configuration;
using TeamServer.ImportExport;
using TeamServer.Interfaces;
using TeamServer.RemoteDataAdapters;
using Shared.Tests;
using Xunit;

namespace Import.Tests
{
    /// <summary>
    /// The server stand-in on a free port with a fresh database, this process its client as in
    /// tests/Server.Tests, and the class factory working online (as the admin console does).
    /// </summary>
    public class ServerFixture : IDisposable
    {
        public readonly string Root = Path.Combine(Path.GetTempPath(), "Import.Tests", Guid.NewGuid().ToString("N"));
        readonly Process server;

        public ServerFixture()
        {
            Configuration configuration;
            server = StandIn.Start(Root, "<XmlSchemasPath value=\"" + Root + "/DataSets\"/>", out configuration);
            int port = configuration.Channels[0].Port;

            Hashtable properties = new Hashtable();
            properties.Add("timeout", 60000);
            ChannelServices.RegisterChannel(new TcpChannel(properties, new SecurityClientChannelSinkProvider(), null), false);
            string url = string.Format("tcp://{0}:{1}/", configuration.ServerAddress, port);
            foreach (Configuration.RemoteObject item in configuration.RemoteObjects)
            {
                Type type = Type.GetType(item.Type);
                if (type != null)
                    RemotingConfiguration.RegisterWellKnownClientType(type, url + item.Url);
            }
            SignIn();
            ClassFactory.InitializeClassFactory(false);
            ClassFactory.WorkDisconnected = false;
            ClassFactory.ConfigureClasses();
        }

        /// <summary>Signs the calling thread in as Administrator.</summary>
        public void SignIn()
        {
            ClientConfiguration configuration = ClientConfiguration.AppClientConfiguration;
            configuration.Login = @"TeamServer\Administrator";
            configuration.Password = "secret";
            configuration.Authenticated = false;
            new RemoteUserAdapter().Verify(@"TeamServer\Administrator", "secret");
        }

        public void Dispose()
        {
            server.Kill();
            server.WaitForExit();
            Directory.Delete(Root, true);
        }
    }

    public class ImportTests : IClassFixture<ServerFixture>
    {
        readonly ServerFixture fixture;

        public ImportTests(ServerFixture fixture)
        {
            this.fixture = fixture;
            fixture.SignIn();
        }

        /// <summary>
        /// A CSV file's users are refused by the server for want of a client access licence: the import
        /// throws the refusal and the server holds none; a file without a header throws; a missing file gives null.
        /// </summary>
        [Fact]
        public void CsvImportIsRefusedWithoutAClientAccessLicence()
        {
            string file = Path.Combine(fixture.Root, "users.csv");
            File.WriteAllText(file, "\"Last Name\",\"First Name\",Notes,\"E-mail Address\",\"E-mail Display Name\"\r\n"
                + "Lee,Ann,x,ann@example.com,\"Lee, Ann\"\r\n");

            Assert.Equal("No valid Client Access License found.", Assert.Throws<ApplicationLicenseVerificationFailedException>(() => UserImport.ImportFromCSV(file)).Message);
            Assert.False(((IUserAdapter)ClassFactory.GetRemoteDataAdapter(Class.User)).IsUserExists("ann@example.com"));
            File.WriteAllText(file, "");
            Assert.Equal("Header is empty or could not be retrieved.", Assert.Throws<Exception>(() => UserImport.ImportFromCSV(file)).Message);
            Assert.Null(UserImport.ImportFromCSV(Path.Combine(fixture.Root, "none.csv")));
        }

        /// <summary>
        /// A user's rows (tsItems of class User and tsUsers) handed to the item adapter, as a client
        /// calls it, are refused by the server for want of a client access licence, and nothing is stored.
        /// </summary>
        [Fact]
        public void UserRowsThroughTheItemAdapterAreRefusedWithoutAClientAccessLicence()
        {
            string server = "Data Source=" + fixture.Root + "/data/TeamServer.db";
            long items = Convert.ToInt64(StandIn.Scalar(server, "SELECT COUNT(*) FROM tsItems"));
            DataSet ds = ClassFactory.GetClassInfo(Class.User).DataSet;
            DataRow item = ds.Tables["tsItems"].NewRow();
            item["ItemID"] = -1; item["Revision"] = 1; item["ClassID"] = (int)Class.User; item["Name"] = "mallory";
            item["ParentID"] = 2; item["OwnerID"] = 100; item["DateModified"] = DateTime.Now;
            ds.Tables["tsItems"].Rows.Add(item);
            DataRow user = ds.Tables["tsUsers"].NewRow();
            user["ItemID"] = -1; user["Revision"] = 1; user["AccountDisabled"] = false; user["DateCreated"] = DateTime.Now;
            ds.Tables["tsUsers"].Rows.Add(user);

            Assert.Equal("No valid Client Access License found.", Assert.Throws<ApplicationLicenseVerificationFailedException>(() => Items.CreateItem(ds)).Message);
            Assert.Equal(items, Convert.ToInt64(StandIn.Scalar(server, "SELECT COUNT(*) FROM tsItems")));
            Assert.False(((IUserAdapter)ClassFactory.GetRemoteDataAdapter(Class.User)).IsUserExists("mallory"));
        }

        static IItemAdapter Items
        {
            get { return (IItemAdapter)ClassFactory.GetRemoteDataAdapter(Class.Item); }
        }

        static string Name(int itemID)
        {
            return Convert.ToString(Items.GetItem(itemID, "Name").Rows[0]["Name"]);
        }

        /// <summary>
        /// A dump of the server's tables restores a later renamed item; a single file (without a closing
        /// line end) goes up byte for byte and is imported into the table it is named after.
        /// </summary>
        [Fact]
        public void ExportedTablesImportBackIntoTheServer()
        {
            DataSet ds = ClassFactory.GetClassInfo(Class.Item).DataSet;
            DataRow row = ds.Tables["tsItems"].NewRow();
            row["ItemID"] = -1; row["Revision"] = 1; row["ClassID"] = (int)Class.Item; row["Name"] = "carol";
            row["ParentID"] = 501; row["OwnerID"] = 100; row["DateModified"] = DateTime.Now;
            ds.Tables["tsItems"].Rows.Add(row);
            int itemID = Convert.ToInt32(Items.CreateItem(ds).Tables["tsItems"].Rows[0]["ItemID"]);
            string dir = Path.Combine(fixture.Root, "export");
            ExportCSV export = new ExportCSV();
            export.ExportData(dir);
            Assert.Contains("\"carol\"", File.ReadAllText(Path.Combine(dir, "tsItems.csv")));

            Items.UpdateName(itemID, "dave");
            Assert.Equal("dave", Name(itemID));
            export.ImportData(dir);
            Assert.Equal("carol", Name(itemID));

            string file = Path.Combine(fixture.Root, "tsItems.csv");
            string[] lines = File.ReadAllLines(Path.Combine(dir, "tsItems.csv"));
            File.WriteAllText(file, lines[0] + "\r\n" + Array.Find(lines, l => l.Contains("\"carol\"")).Replace("\"carol\"", "\"erin\""));
            export.ImportFile(file);
            Assert.Equal("erin", Name(itemID));
        }
    }
}
