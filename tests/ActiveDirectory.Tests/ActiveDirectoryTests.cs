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
using TeamServer.Interfaces;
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
            // The stand-in refuses to create users (no client access licence): a directory user it already holds.
            StandIn.AddUser(Root, 900, "cdiaz", "Carol", "Diaz", null, "pw");
            ChannelServices.RegisterChannel(new TcpChannel(new Hashtable { { "timeout", 60000 } }, new SecurityClientChannelSinkProvider(), null), false);
            string url = string.Format("tcp://{0}:{1}/", configuration.ServerAddress, configuration.Channels[0].Port);
            foreach (Configuration.RemoteObject item in configuration.RemoteObjects)
            {
                Type type = Type.GetType(item.Type);
                if (type != null)
                    RemotingConfiguration.RegisterWellKnownClientType(type, url + item.Url);
            }
            ClientConfiguration client = ClientConfiguration.AppClientConfiguration;
            client.Login = @"TeamServer\Administrator";
            client.Password = "secret";
            new RemoteUserAdapter().Verify(@"TeamServer\Administrator", "secret");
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

        /// <summary>A directory user is refused by the server for want of a client access licence.</summary>
        [Fact]
        public void ImportUserIsRefusedWithoutAClientAccessLicence()
        {
            TSActiveDirectory directory = new TSActiveDirectory();
            directory.GroupNotExists += (s, e) => e.Action = TSActiveDirectoryAction.Create;
            Assert.Equal("No valid Client Access License found.",
                Assert.Throws<ApplicationLicenseVerificationFailedException>(() => directory.ImportUser(fixture.Entry("CN=Ann Lee,OU=Staff"), true)).Message);
            Assert.False(((IUserAdapter)ClassFactory.GetRemoteDataAdapter(TeamServer.Configuration.Class.User)).IsUserExists("alee"));
        }

        /// <summary>
        /// Importing a user the server holds raises UserExists: Ignore leaves it alone, Override would save
        /// the directory's data over the existing user, which the server refuses for want of a licence.
        /// </summary>
        [Fact]
        public void ASecondImportOfAUserRaisesUserExists()
        {
            TSActiveDirectory directory = new TSActiveDirectory();
            DirectoryEntry carol = fixture.Entry("CN=Carol Diaz,OU=Staff");
            string message = null;
            TSActiveDirectoryAction action = TSActiveDirectoryAction.Ignore;
            directory.UserExists += (s, e) => { message = e.Message; e.Action = action; };

            Assert.Null(directory.ImportUser(carol, false));
            Assert.Equal("An User \"cdiaz\" exists", message);
            action = TSActiveDirectoryAction.Override;
            Assert.Throws<ApplicationLicenseVerificationFailedException>(() => directory.ImportUser(carol, false));
        }
    }
}
