using System;
using System.Collections;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Data.Common;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Microsoft.Win32;
using TalleLix.Common;
using TeamServer.Interfaces;
using Xunit;
using Configuration = TeamServer.Client.Core.Configuration;

namespace Setup.Tests
{
    /// <summary>
    /// The setup programs as installed: each runs from a folder of its own below Root (they find
    /// their files beside themselves), the libraries coming from bin/.
    /// </summary>
    public class SetupTests
    {
        const string Root = "/tmp/Setup.Tests";
        static readonly string Bin = Path.GetDirectoryName(typeof(SetupTests).Assembly.Location);

        static string Fresh(string name, params string[] files)
        {
            string dir = Path.Combine(Root, name);
            if (Directory.Exists(dir))
                Directory.Delete(dir, true);
            Directory.CreateDirectory(dir);
            foreach (string file in files)
                File.Copy(Path.Combine(Bin, file), Path.Combine(dir, Path.GetFileName(file)));
            return dir;
        }

        static object Scalar(string db, string sql)
        {
            using (DbConnection conn = DbProviderFactories.GetFactory("Mono.Data.Sqlite").CreateConnection())
            {
                conn.ConnectionString = "Data Source=" + db;
                conn.Open();
                DbCommand command = conn.CreateCommand();
                command.CommandText = sql;
                return command.ExecuteScalar();
            }
        }

        static string Setting(string file, string key)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(file);
            return doc.DocumentElement.SelectSingleNode("descendant::" + key).Attributes["value"].Value;
        }

        /// <summary>
        /// In the configurator's AppDomain: answers its dialogs as a user would -- the given server
        /// and an out-of-range port, then (after the refusal, whose text is kept) the given port.
        /// </summary>
        static void AnswerDialog()
        {
            Queue<string> answers = new Queue<string>((string[])AppDomain.CurrentDomain.GetData("answers"));
            Application.Idle += delegate
            {
                Form[] open = Application.OpenForms.Cast<Form>().ToArray();
                Form box = open.FirstOrDefault(f => f.GetType().Name == "MessageBoxForm");
                if (box != null)
                {
                    AppDomain.CurrentDomain.SetData("refused", box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
                    box.Close();
                }
                else if (open.Length > 0 && open[0].Visible && answers.Count > 0)
                {
                    if (answers.Count == 3)
                        open[0].Controls.Find("txtServerAddr", true)[0].Text = answers.Dequeue();
                    open[0].Controls.Find("txtTCPport", true)[0].Text = answers.Dequeue();
                    ((Button)open[0].Controls.Find("btnOK", true)[0]).PerformClick();
                }
            };
        }

        static void Collect()
        {
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }

        /// <summary>Runs the configurator on a new install folder (name) whose DB folder holds the upgrade
        /// scripts from version 0 up to scripts, with a user database TSUser7.mdb at version 0, and answers
        /// its dialog; refused is the message it refused an answer with.</summary>
        string RunSDKConfiger(string name, int scripts, out object refused)
        {
            string dir = Fresh(name, "TeamServer.ClientSDKConfig.exe", "TeamServer.ClientSDKConfig.exe.config", "Remote.config", "Settings.config");
            Directory.CreateDirectory(dir + "/DB");
            Directory.CreateDirectory(dir + "/user");
            foreach (string db in new[] { "TSMain.mdb", "TSUser.mdb", "shareliteTemplate.mdb" })
                File.Copy(Path.Combine(Bin, "DB", db), Path.Combine(dir, "DB", db));
            for (int i = 0; i < scripts; i++)
                File.WriteAllText(dir + "/DB/LocalUserDBUpdate_" + i + "_" + (i + 1) + ".sql", "-- version " + i + " to " + (i + 1) + "\nUPDATE tsDBInfo SET ParamValue = '" + (i + 1) + "'\nWHERE ParamName = 'DBVersion';\n");
            File.Copy(dir + "/DB/TSUser.mdb", dir + "/user/TSUser7.mdb");
            Scalar(dir + "/user/TSUser7.mdb", "UPDATE tsDBInfo SET ParamValue = '0' WHERE ParamName = 'DBVersion'");

            // The user's database folder (written through at once: the configurator's AppDomain reads the registry anew).
            RegistryKey key = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\braveBex\braveBex Exchange Server\ClientSDK");
            object userDbPath = key.GetValue("DBPath");
            key.SetValue("DBPath", dir + "/user");
            key.Flush();
            AppDomain domain = AppDomain.CreateDomain("sdk", null, new AppDomainSetup { ApplicationBase = Bin, ConfigurationFile = dir + "/TeamServer.ClientSDKConfig.exe.config" });
            try
            {
                domain.SetData("answers", new[] { "setup.example", "99999999999", "9123" });
                domain.DoCallBack(AnswerDialog);
                domain.ExecuteAssembly(dir + "/TeamServer.ClientSDKConfig.exe", new string[0]);
                refused = domain.GetData("refused");
            }
            finally
            {
                // Its closed forms are finalized while the domain's fonts still stand (at the unload Mono
                // may finalize a form after the default font and end the process).
                domain.DoCallBack(Collect);
                AppDomain.Unload(domain);
                if (userDbPath != null)
                    key.SetValue("DBPath", userDbPath);
                key.Close();
            }
            return dir;
        }

        [Fact]
        public void SDKConfigerWritesServerPortSettingsAndUpgradesUserDatabases()
        {
            object refused;
            string dir = RunSDKConfiger("sdk", 1, out refused);
            Assert.Equal("Port number is not valid!", refused);

            Configuration conf = Configuration.Load(dir + "/Remote.config");
            Assert.Equal("setup.example", conf.ServerAddress);
            Assert.Equal(new[] { "tcp 9123 True", "http 0 False" }, conf.Channels.Select(c => c.Protocol + " " + c.Port + " " + c.Active));
            Assert.Equal("DBProvider", Setting(dir + "/Settings.config", "DbProvider"));
            string dbDir = Setting(dir + "/Settings.config", "DBPath");
            Assert.True(File.Exists(dbDir + "/TSUser.mdb") && File.Exists(dbDir + "/TSMain.mdb"));
            Assert.EndsWith("DataSets", Setting(dir + "/Settings.config", "XmlSchemasPath"));
            Assert.Equal("1", Scalar(dir + "/user/TSUser7.mdb", "SELECT ParamValue FROM tsDBInfo WHERE ParamName = 'DBVersion'"));
        }

        /// <summary>An upgrade script beyond the shipped user database's version lies in the install
        /// folder: the user's database is carried to the shipped version and kept.</summary>
        [Fact]
        public void SDKConfigerKeepsAUserDatabaseWhenAScriptGoesBeyondTheShippedVersion()
        {
            object refused;
            string dir = RunSDKConfiger("sdk-beyond", 2, out refused);

            Assert.True(File.Exists(dir + "/user/TSUser7.mdb"));
            Assert.Equal("1", Scalar(dir + "/user/TSUser7.mdb", "SELECT ParamValue FROM tsDBInfo WHERE ParamName = 'DBVersion'"));
        }

        [Fact]
        public void InstallConfigerCopiesSDKServerAndChannelsIntoAddin()
        {
            string sdk = Fresh("installconfiger", "Remote.config");
            Configuration conf = Configuration.Load(sdk + "/Remote.config");
            conf.ServerAddress = "sdk.example";
            conf.Channels[0].Port = 9124;
            conf.Save(sdk + "/Remote.config");
            File.WriteAllText(sdk + "/Settings.config", "<configuration><settings><DbProvider value=\"DBProvider\"/></settings></configuration>");
            string addin = Path.Combine(sdk, "addin");
            Directory.CreateDirectory(addin);
            File.Copy(Bin + "/Remote.config", addin + "/Remote.config");
            File.Copy(Bin + "/TeamServer.Client.InstallationConfiger.dll", addin + "/TeamServer.Client.InstallationConfiger.dll");

            Process host = Process.Start(new ProcessStartInfo("mono", "InstallHost.exe " + sdk + " " + addin + "/TeamServer.Client.InstallationConfiger.dll") { WorkingDirectory = Bin, UseShellExecute = false });
            Assert.True(host.WaitForExit(60000) && host.ExitCode == 0);

            conf = Configuration.Load(addin + "/Remote.config");
            Assert.Equal("sdk.example", conf.ServerAddress);
            Assert.Equal(9124, conf.Channels.Single(c => c.Protocol == "tcp").Port);
            Assert.Equal("", Setting(addin + "/Settings.config", "DbProvider"));
        }

        /// <summary>
        /// The Synchronizer here is a double (the real one needs Outlook and an account): an OutshareSynchronizer.exe serving IRemoteOutShare
        /// at ipc://outshare/OutShare.rem that logs its starts (with arguments and process id) and
        /// the Close call, after which it exits.
        /// </summary>
        static string SynchronizerDouble(string dir)
        {
            string members = string.Concat(typeof(IRemoteOutShare).GetMethods().Select(m => string.Format("public {0} {1}({2}) {{ {3} }}\n",
                m.ReturnType == typeof(void) ? "void" : m.ReturnType.FullName, m.Name,
                string.Join(", ", m.GetParameters().Select(p => p.ParameterType.FullName + " " + p.Name)),
                m.Name == "Close" ? "Log(\"Close\"); new System.Threading.Timer(x => Environment.Exit(0), null, 200, 0);" : m.ReturnType == typeof(void) ? "" : "return default(" + m.ReturnType.FullName + ");")));
            string source = "using System; using System.Runtime.Remoting; using System.Runtime.Remoting.Channels; using System.Runtime.Remoting.Channels.Ipc;\n"
                + "class Synchronizer : MarshalByRefObject, TalleLix.Common.IRemoteOutShare {\n" + members
                + "static void Log(string s) { System.IO.File.AppendAllText(AppDomain.CurrentDomain.BaseDirectory + \"synchronizer.log\", s + \"\\n\"); }\n"
                + "static void Main(string[] args) { ChannelServices.RegisterChannel(new IpcServerChannel(\"outshare\"), false);\n"
                + "RemotingConfiguration.RegisterWellKnownServiceType(typeof(Synchronizer), \"OutShare.rem\", WellKnownObjectMode.Singleton);\n"
                + "Log(\"Start \" + string.Join(\" \", args) + \" \" + System.Diagnostics.Process.GetCurrentProcess().Id); System.Threading.Thread.Sleep(60000); } }";
            CompilerResults built = new Microsoft.CSharp.CSharpCodeProvider().CompileAssemblyFromSource(
                new CompilerParameters(new[] { "System.dll", "System.Runtime.Remoting.dll", Bin + "/OutShare.Common.dll" }, dir + "/OutshareSynchronizer.exe", false) { GenerateExecutable = true }, source);
            Assert.False(built.Errors.HasErrors, string.Join("\n", built.Errors.Cast<CompilerError>()));
            return dir + "/synchronizer.log";
        }

        [Fact]
        public void WizardChangeAccountClosesSynchronizerAndStartsItInWizardMode()
        {
            string dir = Fresh("wizardchangeaccount", "WizardChangeAccount.exe", "WizardChangeAccount.exe.config");
            string log = SynchronizerDouble(dir);
            // Mono names a process by its executable, for managed programs the runtime's; a copy of the
            // runtime named as the Synchronizer makes the running one findable by name, as on Windows.
            File.Copy(Process.GetCurrentProcess().MainModule.FileName, dir + "/OutshareSynchronizer");
            ProcessStartInfo synchronizer = new ProcessStartInfo(dir + "/OutshareSynchronizer", dir + "/OutshareSynchronizer.exe") { UseShellExecute = false };
            synchronizer.EnvironmentVariables["MONO_PATH"] = Bin;
            Process running = Process.Start(synchronizer);
            for (int i = 0; i < 100 && !File.Exists(log); i++)
                Thread.Sleep(100);

            ProcessStartInfo wizard = new ProcessStartInfo("mono", dir + "/WizardChangeAccount.exe") { UseShellExecute = false };
            wizard.EnvironmentVariables["MONO_PATH"] = Bin;
            wizard.EnvironmentVariables["LD_LIBRARY_PATH"] = Bin;
            Process change = Process.Start(wizard);
            Assert.True(change.WaitForExit(60000) && change.ExitCode == 0);
            for (int i = 0; i < 100 && File.ReadAllLines(log).Length < 3; i++)
                Thread.Sleep(100);

            string[] lines = File.ReadAllLines(log);
            Assert.True(running.HasExited);
            Assert.Equal(new[] { "Start ", "Close", "Start wizard" }, lines.Select(l => Regex.Replace(l, " [0-9]+$", "")));
            Process.GetProcessById(int.Parse(lines[2].Split(' ').Last())).Kill();
        }

        [Fact]
        public void SynchServiceStartPublishesSynchronizer()
        {
            if (Directory.Exists(Root + "/service"))
                Directory.Delete(Root + "/service", true);
            Directory.CreateDirectory(Root + "/service/d:"); // the service writes d:\file.txt (d:/file.txt under MONO_IOMAP)
            Environment.CurrentDirectory = Root + "/service";
            Type service = Type.GetType("TeamServer.Client.DataSynchronization.TeamServerSynchService, TeamServerSynchService", true);
            object instance = Activator.CreateInstance(service, true);
            service.GetMethod("OnStart", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(instance, new object[] { new string[0] });

            ChannelServices.RegisterChannel(new IpcClientChannel(new Hashtable { { "name", "test" } }, null), false);
            ISynchronization synchronizer = (ISynchronization)Activator.GetObject(typeof(ISynchronization), "ipc://synch/Synchronizer.rem");
            Assert.False(synchronizer.IsSynchronizationRunning);
            Assert.Contains("Synchronizer.rem", File.ReadAllText(Directory.GetFiles(Root + "/service", "*file.txt", SearchOption.AllDirectories).Single()));
        }

        /// <summary>The program started as a service (by mono-service, as by the service control
        /// manager) runs the service: its start publishes the Synchronizer.</summary>
        [Fact]
        public void SynchServiceProgramStartedAsAServiceStartsTheService()
        {
            string dir = Fresh("service-run");
            Directory.CreateDirectory(dir + "/d:");
            Directory.CreateDirectory(dir + "/tmp");
            ProcessStartInfo start = new ProcessStartInfo("mono-service", "--debug -d:" + dir + " -l:" + dir + "/lock " + Bin + "/TeamServerSynchService.exe") { UseShellExecute = false };
            start.EnvironmentVariables["TMPDIR"] = dir + "/tmp"; // its IPC socket, apart from this process's
            Process service = Process.Start(start);
            Func<string> written = () => string.Concat(Directory.GetFiles(dir, "*file.txt", SearchOption.AllDirectories).Select(File.ReadAllText));
            try
            {
                for (int i = 0; i < 300 && !written().Contains("Synchronizer.rem"); i++)
                    Thread.Sleep(100);
                Assert.Contains("Synchronizer.rem", written());
            }
            finally
            {
                service.Kill();
                service.WaitForExit();
            }
        }
    }
}
