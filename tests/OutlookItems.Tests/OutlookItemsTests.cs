using System;
using System.Configuration;
using System.Data;
using TeamServer.Classes.Factory;
using Configuration = TeamServer.Client.Core.Configuration;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using DBProvider;
using TeamServer.Client.Core;
using TeamServer.Client.SDK;
using TeamServer.Configuration;
using TeamServer.Data;
using TeamServer.Interfaces;
using TalleLix.Init;
using Xunit;
using Outlook = OutlookProvider;

namespace OutlookItems.Tests
{
    public class Fixture : IDisposable
    {
        public const string Root = "/tmp/OutlookItems.Tests";
        readonly Process server;

        public Fixture()
        {
            if (Directory.Exists(Root))
                Directory.Delete(Root, true);
            string bin = Path.GetDirectoryName(typeof(Fixture).Assembly.Location);
            Directory.CreateDirectory(Path.Combine(Root, "DB"));
            foreach (string file in Directory.GetFiles(Path.Combine(bin, "DB")))
                File.Copy(file, Path.Combine(Root, "DB", Path.GetFileName(file)));
            OutlookHost.Host.Register(Path.Combine(Root, "Outlook"));
            // As the programs do at start-up (Init logs through TSLogger.Logger).
            TeamServer.Logger.TSLogger.Logger = new TeamServer.Logger.TSLogger(Root);
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            TSCommon.ConfigDir = bin;
            Configuration configuration = Configuration.Load();
            configuration.Channels.RemoveAll(c => c.Protocol != "tcp");
            configuration.Channels[0].Port = port;
            TSCommon.ConfigDir = Root;
            configuration.Save();
            File.Copy(Path.Combine(bin, "Classes.config"), Path.Combine(Root, "Classes.config"));
            File.WriteAllText(Path.Combine(Root, "Settings.config"), "<configuration><settings><DbProvider value=\"DBProvider\"/>"
                + "<XmlSchemasPath value=\"" + Root + "/DataSets\"/><FilesPath value=\"" + Root + "/Files\"/></settings></configuration>");

            server = Process.Start(new ProcessStartInfo("mono", "TeamServer.StandIn.exe -password secret -data " + Root + "/data -config " + Root + "/Remote.config")
                { WorkingDirectory = bin, UseShellExecute = false, RedirectStandardOutput = true });
            Assert.StartsWith("TeamServer stand-in ready", server.StandardOutput.ReadLine());

            ConnectionStringSettings admin = TSSettingsEx.ConnectionSettings(TSSettingsEx.AdminConnectionName);
            TSSettingsEx.AdminConnectionSettings = new ConnectionStringSettings(admin.Name, string.Format(admin.ConnectionString, Root + "/DB/TSMain.mdb"), admin.ProviderName);
            LocalDBAccess.DefaultStoreID = "store";
            TSSession.Initialize(Root);
            TSSession.SetApplicationData(Guid.NewGuid(), "1.0");
        }

        public void Dispose()
        {
            TSSession.CloseSession();
            server.Kill();
            server.WaitForExit();
            Directory.Delete(Root, true);
        }
    }

    public class OutlookItemsTests : IClassFixture<Fixture>
    {
        static int ServerFolder(int parentID, string name)
        {
            DataSet ds = ClassFactory.GetClassInfo(Class.Folder).DataSet;
            DataRow item = ds.Tables["tsItems"].NewRow();
            item["ItemID"] = -1; item["Revision"] = 1; item["ClassID"] = (int)Class.Folder; item["Name"] = name;
            item["ParentID"] = parentID; item["OwnerID"] = 100; item["DateModified"] = DateTime.Now;
            ds.Tables["tsItems"].Rows.Add(item);
            DataRow folder = ds.Tables["tsFolders"].NewRow();
            folder["ItemID"] = -1; folder["Revision"] = 1; folder["SynchOn"] = true;
            ds.Tables["tsFolders"].Rows.Add(folder);
            return Convert.ToInt32(((IItemAdapter)ClassFactory.GetRemoteDataAdapter(Class.Folder)).CreateItem(ds).Tables["tsItems"].Rows[0]["ItemID"]);
        }

        static object Local(string sql)
        {
            using (DBConnection conn = DBConnection.CreateConnection(TSSettingsEx.DbConnectionSettings))
                return conn.CreateDBCommand(sql).ExecuteScalar();
        }

        /// <summary>First run: the server's private and public trees reach the local database, and the
        /// public tree is made in the "OutShare Folders" store, each folder linked to its Outlook copy.</summary>
        [Fact]
        public void InitializeDatabaseCopiesTheServerTreesAndMakesTheOutShareStore()
        {
            TSSession session = TSSession.Connect("Administrator", "secret", ConnectionModeEnum.Online);
            session.AttachThreadToSession();
            int team = ServerFolder(501, "Team");
            int mine = ServerFolder(502, "Mine");
            Assert.True(Init.InitializeDatabase(session));
            Assert.Equal("Mine", Local("SELECT Name FROM tsItems WHERE ItemID = " + mine));
            string entryID = Convert.ToString(Local("SELECT OlEntryID FROM tsFolders WHERE ItemID = " + team));

            Outlook.NameSpace ns = new Outlook.Application().GetNamespace("MAPI");
            ns.Logon(System.Reflection.Missing.Value, System.Reflection.Missing.Value, false, true);
            Outlook.MAPIFolder store = ns.Folders["OutShare Folders"];
            Outlook.MAPIFolder copy = store.Folders["Public Folders"].Folders["Team"];
            Assert.Equal(copy.EntryID, entryID);
        }
    }
}
