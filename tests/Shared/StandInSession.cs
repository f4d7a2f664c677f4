using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using DBProvider;
using TeamServer.Client.SDK;
using TeamServer.Configuration;
using Configuration = TeamServer.Client.Core.Configuration;

namespace Shared.Tests
{
    /// <summary>
    /// The server stand-in on a free port with a fresh database, and this process as a client
    /// program with a local database: app.config's folders below root (the database templates of
    /// bin/DB in AdminDbPath), Remote.config, Classes.config and a Settings.config naming the local
    /// database provider (StandIn.Start), then TSSession.Initialize as programs call it. Prepare
    /// runs before the server starts, ServerStarted before the session is initialised.
    /// </summary>
    public class StandInSession : IDisposable
    {
        readonly string root;
        Process server;

        public StandInSession(string root)
        {
            this.root = root;
            if (Directory.Exists(root))
                Directory.Delete(root, true);
            string bin = Path.GetDirectoryName(typeof(StandInSession).Assembly.Location);
            Directory.CreateDirectory(Path.Combine(root, "DB"));
            foreach (string file in Directory.GetFiles(Path.Combine(bin, "DB")))
                File.Copy(file, Path.Combine(root, "DB", Path.GetFileName(file)));
            Prepare();
            Configuration configuration;
            server = StandIn.Start(root, "<DbProvider value=\"DBProvider\"/><XmlSchemasPath value=\"" + root + "/DataSets\"/><FilesPath value=\"" + root
                + "/Files\"/>", out configuration, ClassesConfig);
            ServerStarted();
            Join(root);
        }

        /// <summary>This AppDomain as a client program of the stand-in started with this root.</summary>
        public static void Join(string root)
        {
            ConnectionStringSettings admin = TSSettingsEx.ConnectionSettings(TSSettingsEx.AdminConnectionName);
            TSSettingsEx.AdminConnectionSettings = new ConnectionStringSettings(admin.Name, string.Format(admin.ConnectionString, root + "/DB/TSMain.mdb"), admin.ProviderName);
            LocalDBAccess.DefaultStoreID = "store";
            TSSession.Initialize(root);
            TSSession.SetApplicationData(Guid.NewGuid(), "1.0");
        }

        protected virtual string ClassesConfig(string shipped)
        {
            return shipped;
        }

        protected virtual void Prepare()
        {
        }

        protected virtual void ServerStarted()
        {
        }

        /// <summary>Stops the stand-in, or starts it again.</summary>
        public void Server(bool running)
        {
            if (running)
                server = StandIn.Run(root);
            else
            {
                server.Kill();
                server.WaitForExit();
            }
        }

        public void Dispose()
        {
            TSSession.CloseSession();
            server.Kill();
            server.WaitForExit();
            Directory.Delete(root, true);
        }
    }
}
