using System;
using System.Collections;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Remoting.Messaging;
using System.Threading;
using TeamServer.Classes.Factory;
using TeamServer.Client.Core;
using TeamServer.Client.Security;
using TeamServer.Configuration;
using TeamServer.Interfaces;
using TeamServer.RemoteDataAdapters;
using Shared.Tests;
using Xunit;

namespace Server.Tests
{
    /// <summary>
    /// The server stand-in as a process on a free loopback port, with a fresh database, and this process
    /// as its client, set up as 023's Manager does: Remote.config, a TcpChannel with the security sink
    /// and every remote object registered as a well-known client type.
    /// </summary>
    public class ServerFixture : IDisposable
    {
        public readonly string Root = Path.Combine(Path.GetTempPath(), "Server.Tests", Guid.NewGuid().ToString("N"));
        public string ServerURL, LicensingUrl;
        readonly Process server;

        public ServerFixture()
        {
            Configuration configuration;
            server = StandIn.Start(Root, "<XmlSchemasPath value=\"" + Root + "/DataSets\"/>", out configuration);
            int port = configuration.Channels[0].Port;

            configuration = Configuration.Load();
            Hashtable properties = new Hashtable();
            properties.Add("timeout", 60000);
            ChannelServices.RegisterChannel(new TcpChannel(properties, new SecurityClientChannelSinkProvider(), null), false);
            ServerURL = string.Format("{0}://{1}:{2}/", configuration.Channels[0].Protocol, configuration.ServerAddress, port);
            foreach (Configuration.RemoteObject item in configuration.RemoteObjects)
            {
                Type type = Type.GetType(item.Type);
                if (item.Url == "RemoteLicensingAdapter.rem")
                    LicensingUrl = ServerURL + item.Url;
                else if (type != null)
                    RemotingConfiguration.RegisterWellKnownClientType(type, ServerURL + item.Url);
            }
        }

        public void Dispose()
        {
            server.Kill();
            server.WaitForExit();
            Directory.Delete(Root, true);
        }
    }

    public class ServerTests : IClassFixture<ServerFixture>
    {
        readonly ServerFixture fixture;

        public ServerTests(ServerFixture fixture)
        {
            this.fixture = fixture;
        }

        static IUserAdapter SignIn(string password)
        {
            ClientConfiguration configuration = ClientConfiguration.AppClientConfiguration;
            configuration.Login = "Administrator";
            configuration.Password = password;
            configuration.Authenticated = false;
            return new RemoteUserAdapter();
        }

        [Fact]
        public void AdministratorIsVerifiedAndGetsAUserHandle()
        {
            CallContext.FreeNamedDataSlot("User");
            Assert.True(SignIn("secret").Verify("Administrator", "secret"));
            Assert.False(string.IsNullOrEmpty(Convert.ToString(CallContext.GetData("User"))));
            Assert.True(ClientConfiguration.AppClientConfiguration.Authenticated);
        }

        [Fact]
        public void WrongPasswordIsRefusedAndGivesNoData()
        {
            Assert.Throws<AuthorizationException>(() => SignIn("wrong").Verify("Administrator", "wrong"));
            Assert.Throws<UnauthorizedAccessException>(() => ((IFolderAdapter)new RemoteFolderAdapter()).GetItem(503));
        }

        /// <summary>A thread without credentials works through the user handle (as the SDK attaches threads) until a disconnect.</summary>
        [Fact]
        public void UserHandleSignsInAnotherThreadUntilDisconnect()
        {
            SignIn("secret").Verify("Administrator", "secret");
            object handle = CallContext.GetData("User");
            Exception error = null;
            Thread thread = new Thread(() =>
            {
                CallContext.SetData("User", handle);
                IUserAdapter users = new RemoteUserAdapter();
                try
                {
                    Assert.Equal(1, users.GetItem(100).Rows.Count);
                    ClientConfiguration.AppClientConfiguration.WantDisconnect = true;
                    users.Disconnect();
                    Assert.Throws<UnauthorizedAccessException>(() => users.GetItem(100));
                }
                catch (Exception e) { error = e; }
            });
            thread.Start();
            thread.Join();
            Assert.Null(error);
        }

        [Fact]
        public void FolderIsCreatedAndReadThroughTheRemoteFolderAdapter()
        {
            SignIn("secret").Verify("Administrator", "secret");
            ClassFactory.InitializeClassFactory(false);
            ClassFactory.WorkDisconnected = false;
            ClassFactory.ConfigureClasses();
            DataSet folder = ClassFactory.GetClassInfo(Class.Folder).DataSet;
            DataRow item = folder.Tables["tsItems"].NewRow();
            item["ItemID"] = -1; item["Revision"] = 1; item["ClassID"] = (int)Class.Folder; item["Name"] = "Projects";
            item["ParentID"] = 503; item["OwnerID"] = 100; item["DateModified"] = DateTime.Now;
            folder.Tables["tsItems"].Rows.Add(item);
            DataRow folderRow = folder.Tables["tsFolders"].NewRow();
            folderRow["ItemID"] = -1; folderRow["Revision"] = 1;
            folder.Tables["tsFolders"].Rows.Add(folderRow);

            IFolderAdapter folders = (IFolderAdapter)ClassFactory.GetRemoteDataAdapter(Class.Folder);
            int id = Convert.ToInt32(folders.CreateItem(folder).Tables["tsItems"].Rows[0]["ItemID"]);
            Assert.True(id >= 1000);
            Assert.Equal("Projects", folders.GetWholeItem(id).Tables["tsItems"].Rows[0]["Name"]);
        }

        [Fact]
        public void LicenceActivationIsRefused()
        {
            ILicenseActivationAdapter licensing = (ILicenseActivationAdapter)Activator.GetObject(typeof(ILicenseActivationAdapter), fixture.LicensingUrl);
            Assert.Throws<LicenseVerificationFailedException>(() => licensing.ActivateLicense(Guid.NewGuid().ToString(), new byte[] { 1 }));
        }
    }
}
