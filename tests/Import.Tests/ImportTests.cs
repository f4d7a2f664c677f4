using System;
using System.Collections;
using System.Collections.Generic;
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
            configuration.Login = "Administrator";
            configuration.Password = "secret";
            configuration.Authenticated = false;
            new RemoteUserAdapter().Verify("Administrator", "secret");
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
        /// Columns are taken by their Outlook titles in any order, a quoted field keeps its comma, the first
        /// address names the account, and a user without one is named after its ID.
        /// </summary>
        [Fact]
        public void CsvImportCreatesTheUsersOnTheServer()
        {
            string file = Path.Combine(fixture.Root, "users.csv");
            File.WriteAllText(file, "\"Last Name\",\"First Name\",Notes,\"E-mail Address\",\"E-mail Display Name\"\r\n"
                + "Lee,Ann,x,ann@example.com,\"Lee, Ann\"\r\n"
                + "Stone,Bob,y,,\r\n");

            List<TSUser> users = UserImport.ImportFromCSV(file);

            Assert.Equal(2, users.Count);
            TSUser ann = new TSUser(), bob = new TSUser();
            ann.Read(users[0].ItemID);
            bob.Read(users[1].ItemID);
            Assert.Equal("ann@example.com", ann.ItemName);
            Assert.Equal(new[] { "Ann", "Lee" }, new[] { ann.PersonInfo.FirstName, ann.PersonInfo.LastName });
            TSMailData mail = ann.PersonInfo.Details.EMails[0];
            Assert.Equal(new[] { "ann@example.com", "Lee, Ann" }, new[] { mail.EMailAddress, mail.DisplayAs });
            Assert.True(mail.Active);
            Assert.Equal("#" + bob.ItemID, bob.ItemName);
            Assert.Equal("Bob", bob.PersonInfo.FirstName);
            Assert.Null(UserImport.ImportFromCSV(Path.Combine(fixture.Root, "none.csv")));
        }

        static string Name(int userID)
        {
            TSUser user = new TSUser();
            user.Read(userID);
            return user.ItemName;
        }

        /// <summary>
        /// A dump of the server's tables restores a later renamed user; a single file (without a closing
        /// line end) goes up byte for byte and is imported into the table it is named after.
        /// </summary>
        [Fact]
        public void ExportedTablesImportBackIntoTheServer()
        {
            TSUser user = new TSUser();
            user.New();
            user.ItemName = "carol";
            user.PersonInfo.FirstName = "Carol";
            user.Save();
            string dir = Path.Combine(fixture.Root, "export");
            ExportCSV export = new ExportCSV();
            export.ExportData(dir);
            Assert.Contains("\"carol\"", File.ReadAllText(Path.Combine(dir, "tsItems.csv")));

            user.ItemName = "dave";
            user.Save();
            Assert.Equal("dave", Name(user.ItemID));
            export.ImportData(dir);
            Assert.Equal("carol", Name(user.ItemID));

            string file = Path.Combine(fixture.Root, "tsItems.csv");
            string[] lines = File.ReadAllLines(Path.Combine(dir, "tsItems.csv"));
            File.WriteAllText(file, lines[0] + "\r\n" + Array.Find(lines, l => l.Contains("\"carol\"")).Replace("\"carol\"", "\"erin\""));
            export.ImportFile(file);
            Assert.Equal("erin", Name(user.ItemID));
        }
    }
}
