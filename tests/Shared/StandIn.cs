using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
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

            Process server = Process.Start(new ProcessStartInfo("mono", "TeamServer.StandIn.exe -password secret -data " + root + "/data -config " + root + "/Remote.config")
                { WorkingDirectory = bin, UseShellExecute = false, RedirectStandardOutput = true });
            Assert.StartsWith("TeamServer stand-in ready", server.StandardOutput.ReadLine());
            return server;
        }
    }
}
