using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using TeamServer.Classes.Factory;
using TeamServer.ClientAdapters;
using TeamServer.Client.Core;
using TeamServer.Configuration;
using TeamServer.Interfaces;
using Shared.Tests;
using Xunit;

namespace Client.Tests
{
    /// <summary>
    /// The server stand-in on a free loopback port with a fresh database, and this process as its client
    /// through 023's Manager (Remote.config, channels, remote types, class factory) as the programs use it.
    /// </summary>
    public class ClientFixture : IDisposable
    {
        public readonly string Root = Path.Combine(Path.GetTempPath(), "Client.Tests", Guid.NewGuid().ToString("N"));
        public readonly Manager Manager;
        readonly Process server;

        public ClientFixture()
        {
            Configuration configuration;
            server = StandIn.Start(Root, "<XmlSchemasPath value=\"" + Root + "/DataSets\"/>", out configuration);
            int port = configuration.Channels[0].Port;
            Manager = Manager.GetInstance();
        }

        public string Connect(string password)
        {
            string identifier = null;
            return Manager.ConnectServer(@"TeamServer\Administrator", password, Guid.NewGuid().ToString(), "1.0", "1.0", ref identifier);
        }

        public void Dispose()
        {
            server.Kill();
            server.WaitForExit();
            Directory.Delete(Root, true);
        }
    }

    public class ClientTests : IClassFixture<ClientFixture>
    {
        readonly ClientFixture fixture;

        public ClientTests(ClientFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void AdministratorConnectsAndAWrongPasswordIsRefused()
        {
            Assert.Throws<AuthorizationException>(() => fixture.Connect("wrong"));
            Assert.False(string.IsNullOrEmpty(fixture.Connect("secret")));
            Assert.True(ClassFactory.Online);
        }

        /// <summary>A [TSServer] call and a [TSGet] call (no local data) of a 031 stub reach the server.</summary>
        [Fact]
        public void StubRoutesCallsToTheServer()
        {
            fixture.Connect("secret");
            FolderAdapterStub folders = new FolderAdapterStub();
            Assert.Equal(1, folders.GetRootFolderID());
            Assert.Equal(1, folders.GetItem(503).Rows.Count);
        }

        /// <summary>A server adapter whose every call finds the session expired.</summary>
        class ExpiredSession : RealProxy
        {
            public ExpiredSession() : base(typeof(IFolderAdapter)) { }

            public override IMessage Invoke(IMessage msg)
            {
                return new ReturnMessage(new SessionExpiredException(), (IMethodCallMessage)msg);
            }
        }

        class ExpiredFolderStub : FolderAdapterStub
        {
            protected override IGenericAdapter LoadAdapter(int classID)
            {
                return (IGenericAdapter)new ExpiredSession().GetTransparentProxy();
            }
        }

        /// <summary>With no session-expired handler subscribed, a server call of an expired session fails with it.</summary>
        [Fact]
        public void AnExpiredSessionFailsTheCallWhenNoHandlerRenewsIt()
        {
            Assert.Throws<SessionExpiredException>(() => new ExpiredFolderStub().GetRootFolderID());
        }
    }
}
