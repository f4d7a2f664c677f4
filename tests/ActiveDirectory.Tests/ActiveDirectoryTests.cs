using System;
using System.Collections;
using System.Diagnostics;
using System.DirectoryServices;
using System.IO;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using TeamServer.Classes;
using TeamServer.Classes.Factory;
using TeamServer.Client.ActiveDirectory;
using TeamServer.Client.Core;
using TeamServer.Client.Security;
using TeamServer.RemoteDataAdapters;
using Shared.Tests;
using Xunit;

namespace ActiveDirectory.Tests
{
    /// <summary>
    /// The directory stand-in (stubs/ActiveDirectory/start.sh: slapd with the seed domain on a free
    /// port) and the server stand-in on a free port, this process its client with the class factory
    /// online, signed in as Administrator (as the admin console's import dialog runs).
    /// </summary>
    public class DirectoryFixture : IDisposable
    {
        public readonly string Root = Path.Combine(Path.GetTempPath(), "ActiveDirectory.Tests", Guid.NewGuid().ToString("N"));
        public readonly string Domain;
        readonly Process server;

        public DirectoryFixture()
        {
            string bin = Path.GetDirectoryName(typeof(DirectoryFixture).Assembly.Location);
            Process slapd = Process.Start(new ProcessStartInfo("bash", Path.Combine(bin, "../stubs/ActiveDirectory/start.sh") + " " + Root + "/ldap")
                { UseShellExecute = false, RedirectStandardOutput = true });
            Domain = slapd.StandardOutput.ReadToEnd().Trim();
            slapd.WaitForExit();

            Configuration configuration;
            server = StandIn.Start(Root, "<XmlSchemasPath value=\"" + Root + "/DataSets\"/>", out configuration);
            ChannelServices.RegisterChannel(new TcpChannel(new Hashtable { { "timeout", 60000 } }, new SecurityClientChannelSinkProvider(), null), false);
            string url = string.Format("tcp://{0}:{1}/", configuration.ServerAddress, configuration.Channels[0].Port);
            foreach (Configuration.RemoteObject item in configuration.RemoteObjects)
            {
                Type type = Type.GetType(item.Type);
                if (type != null)
                    RemotingConfiguration.RegisterWellKnownClientType(type, url + item.Url);
            }
            ClientConfiguration client = ClientConfiguration.AppClientConfiguration;
            client.Login = "Administrator";
            client.Password = "secret";
            new RemoteUserAdapter().Verify("Administrator", "secret");
            ClassFactory.InitializeClassFactory(false);
            ClassFactory.WorkDisconnected = false;
            ClassFactory.ConfigureClasses();
        }

        /// <summary>The directory entry below the domain, e.g. "CN=Ann Lee,OU=Staff".</summary>
        public DirectoryEntry Entry(string name)
        {
            return TSActiveDirectory.GetObject(Domain.Replace("/DC=", "/" + name + ",DC="));
        }

        public void Dispose()
        {
            Process.GetProcessById(int.Parse(File.ReadAllText(Root + "/ldap/slapd.pid").Trim())).Kill();
            server.Kill();
            server.WaitForExit();
            Directory.Delete(Root, true);
        }
    }

    public class ActiveDirectoryTests : IClassFixture<DirectoryFixture>
    {
        readonly DirectoryFixture fixture;

        public ActiveDirectoryTests(DirectoryFixture fixture)
        {
            this.fixture = fixture;
        }

        /// <summary>
        /// A directory user becomes a server user with the account name as login, the person's names,
        /// mail, phones and address (country and state found in the server's dictionaries), and joins
        /// the groups it is a member of (made when GroupNotExists answers Create).
        /// </summary>
        [Fact]
        public void ImportUserCreatesTheUserOnTheServer()
        {
            TSActiveDirectory directory = new TSActiveDirectory();
            directory.GroupNotExists += (s, e) => e.Action = TSActiveDirectoryAction.Create;
            TSUser imported = directory.ImportUser(fixture.Entry("CN=Ann Lee,OU=Staff"), true);

            TSUser user = new TSUser();
            user.Read(imported.ItemID);
            TSItemDetails details = user.PersonInfo.Details;
            Assert.Equal(new[] { "alee", "Ann", "Lee", "ann.lee@example.com", "1;212;555-0101;", "1;917;555-0102;" },
                new[] { user.Login, user.PersonInfo.FirstName, user.PersonInfo.LastName, details.EMails[0].EMailAddress,
                    details.Phones[0].Phone, details.Phones[1].Phone });
            Assert.Equal(new object[] { "New York", "10001", 1, 1 },
                new object[] { details.Addresses[0].City, details.Addresses[0].PostalCode, details.Addresses[0].Country, details.Addresses[0].State });
            Assert.Single(user.UserAdapter.GetGroups(user.ItemID).Select("GroupID = " + TSUserGroup.Exists(1, "Sales")));
        }

        /// <summary>
        /// A directory group and its two members: the group is made on the server when GroupNotExists
        /// answers Create, and both members are imported into it.
        /// </summary>
        [Fact]
        public void ImportUsersOfGroupCreatesTheGroupWithItsMembers()
        {
            TSActiveDirectory directory = new TSActiveDirectory();
            directory.GroupNotExists += (s, e) => e.Action = TSActiveDirectoryAction.Create;

            TSUser[] users = directory.ImportUsersOfGroup(fixture.Entry("CN=Sales,OU=Staff"));

            Assert.Equal(new[] { "alee", "bstone" }, Array.ConvertAll(users, u => u.Login));
            int sales = TSUserGroup.Exists(1, "Sales");
            Assert.NotEqual(0, sales);
            foreach (TSUser user in users)
                Assert.Single(user.UserAdapter.GetGroups(user.ItemID).Select("GroupID = " + sales));
        }

        /// <summary>
        /// Importing an existing user raises UserExists: Ignore leaves it alone, Override saves the
        /// directory's data over the existing user.
        /// </summary>
        [Fact]
        public void ASecondImportOfAUserRaisesUserExists()
        {
            TSActiveDirectory directory = new TSActiveDirectory();
            DirectoryEntry carol = fixture.Entry("CN=Carol Diaz,OU=Staff");
            TSUser first = directory.ImportUser(carol, false);
            string message = null;
            TSActiveDirectoryAction action = TSActiveDirectoryAction.Ignore;
            directory.UserExists += (s, e) => { message = e.Message; e.Action = action; };

            Assert.Null(directory.ImportUser(carol, false));
            Assert.Equal("An User \"cdiaz\" exists", message);
            action = TSActiveDirectoryAction.Override;
            Assert.Equal(first.ItemID, directory.ImportUser(carol, false).ItemID);
        }
    }
}
