// Stand-in for the TeamServer server (not part of this code): a .NET Remoting host on this machine.
// On first start it makes its SQLite database from the shipped schema (bin/DB/TSSchema.sql, TSSeed.sql)
// and its own tables (bin/DB/TSServer.sql): one domain (TeamServer, an account under the root) with its
// user Administrator in the Administrators groups. The calls it serves keep the server's user licence rule (ServerConnection).
// It opens the channels of the clients' Remote.config on 127.0.0.1 and serves each remote object there.
//
//   mono TeamServer.StandIn.exe -password <Administrator's password> [-data <folder>] [-config <Remote.config>]
//
// -data: the database (TeamServer.db), the server's Settings.config and Classes.config, the log and
// the Outbox folder of the mail it would send (default: TeamServerData beside the exe). -config: the
// remoting configuration (default: Remote.config beside the exe). The password is the Administrator's
// from then on; it is needed on first start.
using System;
using System.Collections;
using System.Configuration;
using System.Data.Common;
using System.IO;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Http;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Serialization.Formatters;
using System.Threading;
using System.Xml;
using TeamServer.Classes.Factory;
using TeamServer.Configuration;
using TeamServer.Data;
using TeamServer.Logger;
using TeamServer.RemoteDataAdapters;

namespace TeamServer.StandIn
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			string bin = AppDomain.CurrentDomain.BaseDirectory;
			string password = Option(args, "-password", null);
			string data = Path.GetFullPath(Option(args, "-data", Path.Combine(bin, "TeamServerData")));
			string config = Path.GetFullPath(Option(args, "-config", Path.Combine(bin, "Remote.config")));
			string database = Path.Combine(data, "TeamServer.db");
			if (password == null && !File.Exists(database))
			{
				Console.Error.WriteLine("usage: mono TeamServer.StandIn.exe -password <password> [-data <folder>] [-config <Remote.config>]");
				return 2;
			}

			Directory.CreateDirectory(data);
			TSLogger.Logger = new TSLogger(data);
			Outbox.Folder = Path.Combine(data, "Outbox");
			TSCommon.ConfigDir = data;
			if (!File.Exists(Path.Combine(data, "Settings.config")))
				File.WriteAllText(Path.Combine(data, "Settings.config"), "<configuration><settings><DbProvider value=\"DBProvider\"/>" +
					"<XmlSchemasPath value=\"" + Path.Combine(data, "DataSets") + "\"/><FilesPath value=\"" + Path.Combine(data, "Files") + "\"/></settings></configuration>");
			// The clients' classes, but the server's users are handled by its own user adapter, not the clients' ClientUserAdapter.
			if (!File.Exists(Path.Combine(data, "Classes.config")))
				File.WriteAllText(Path.Combine(data, "Classes.config"), File.ReadAllText(Path.Combine(bin, "Classes.config")).Replace(
					"TeamServer.DataAdapters.ClientUserAdapter, TeamServer.DataAdapters", typeof(RemoteUserAdapter).FullName + ", TeamServer.RemoteDataAdapters"));

			ConnectionStringSettings settings = new ConnectionStringSettings(TSSettingsEx.DefaultConnectionName, "Data Source=" + database, "Mono.Data.Sqlite");
			TSSettingsEx.DbConnectionSettings = settings;
			TSSettingsEx.AdminConnectionSettings = settings;
			if (!File.Exists(database))
				CreateDatabase(settings, Path.Combine(bin, "DB"));

			// The set-up runs as the Administrator.
			Thread.SetData(Thread.GetNamedDataSlot("CurrentUserID"), 100);
			Thread.SetData(Thread.GetNamedDataSlot("AppFolderID"), (int)DefaultIDs.RootFolder);
			ClassFactory.InitializeClassFactory(true);
			ClassFactory.WorkDisconnected = false;
			ClassFactory.ConfigureClasses();
			if (password != null)
				new RemoteUserAdapter().ResetPassword(100, password, false);

			XmlDocument remoting = new XmlDocument();
			remoting.Load(config);
			foreach (XmlElement channel in remoting.SelectNodes("/configuration/Channels/Channel"))
				OpenChannel(channel.GetAttribute("protocol"), int.Parse(channel.GetAttribute("port")));
			foreach (XmlElement remoteObject in remoting.SelectNodes("/configuration/RemoteObjects/RemoteObject"))
			{
				string typeName = remoteObject.GetAttribute("type").Split(',')[0].Trim();
				Type type = typeName == "TeamServer.Licensing.RemoteLicensingAdapter" ? typeof(LicensingAdapter)
					: typeof(RemoteUserAdapter).Assembly.GetType(typeName, true);
				RemotingConfiguration.RegisterWellKnownServiceType(type, remoteObject.GetAttribute("url"), WellKnownObjectMode.SingleCall);
			}

			Console.WriteLine("TeamServer stand-in ready: " + database);
			Thread.Sleep(Timeout.Infinite);
			return 0;
		}

		private static string Option(string[] args, string name, string defaultValue)
		{
			int i = Array.IndexOf(args, name);
			return i >= 0 && i + 1 < args.Length ? args[i + 1] : defaultValue;
		}

		/// <summary>Runs the shipped schema and seed, then the server's own script.</summary>
		private static void CreateDatabase(ConnectionStringSettings settings, string scripts)
		{
			using (DbConnection connection = DbProviderFactories.GetFactory(settings.ProviderName).CreateConnection())
			{
				connection.ConnectionString = settings.ConnectionString;
				connection.Open();
				foreach (string script in new string[] { "TSSchema.sql", "TSSeed.sql", "TSServer.sql" })
					using (DbCommand command = connection.CreateCommand())
					{
						command.CommandText = File.ReadAllText(Path.Combine(scripts, script));
						command.ExecuteNonQuery();
					}
			}
		}

		/// <summary>A tcp or http channel on 127.0.0.1 whose calls pass the security sink, then the binary formatter.</summary>
		private static void OpenChannel(string protocol, int port)
		{
			IDictionary properties = new Hashtable();
			properties["name"] = protocol;
			properties["port"] = port;
			properties["bindTo"] = "127.0.0.1";
			BinaryServerFormatterSinkProvider formatter = new BinaryServerFormatterSinkProvider();
			formatter.TypeFilterLevel = TypeFilterLevel.Full;
			SecurityServerChannelSinkProvider security = new SecurityServerChannelSinkProvider();
			security.Next = formatter;
			if (protocol == "tcp")
				ChannelServices.RegisterChannel(new TcpServerChannel(properties, security), false);
			else if (protocol == "http")
				ChannelServices.RegisterChannel(new HttpServerChannel(properties, security), false);
		}
	}
}
