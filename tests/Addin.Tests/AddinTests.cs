using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Threading;
using System.Windows.Forms;
using Extensibility;
using Microsoft.Office.Core;
using Microsoft.Win32;
using OutShareAddin;
using TalleLix.Common;
using Xunit;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace Addin.Tests
{
    /// <summary>Test double of the Synchronizer's IPC service, published in an AppDomain of its own
    /// (as the Synchronizer is another process; Mono names every IPC channel "unix", so one domain
    /// cannot hold the client and the server channel): writes each call to Calls, online and idle.</summary>
    public class SynchronizerDouble : MarshalByRefObject, IRemoteOutShare
    {
        public static readonly string Calls = Path.Combine(AddinFixture.Dir, "calls.txt");
        public static readonly string ConnectionString = "Data Source=" + Path.Combine(AddinFixture.Dir, "user.db");

        public static void Publish()
        {
            ChannelServices.RegisterChannel(new IpcServerChannel("outshare"), false);
            RemotingServices.Marshal(new SynchronizerDouble(), "OutShare.rem");
        }

        static void Call(string name, params object[] args)
        {
            lock (Calls)
                File.AppendAllText(Calls, name + "(" + string.Join(",", args) + ")\n");
        }

        public override object InitializeLifetimeService() { return null; }
        public void SynchronizeAll() { Call("SynchronizeAll"); }
        public void SynchronizeCurrentFolder(string Fid, string sId, string folderName) { Call("SynchronizeCurrentFolder", Fid, sId, folderName); }
        public void CancelSynchronization() { Call("CancelSynchronization"); }
        public void SynchAndSharing(string folderID, string storeID, int tab) { Call("SynchAndSharing", folderID, storeID, tab); }
        public void PublicFolderProperties(string folderID, string storeID) { Call("PublicFolderProperties", folderID, storeID); }
        public void SetWebAccess(string entryID, string storeID, string Name, string path) { Call("SetWebAccess", entryID, storeID, Name, path); }
        public void WebAccessManagment() { Call("WebAccessManagment"); }
        public void OutShareSettings(int activeTab) { Call("OutShareSettings", activeTab); }
        public void ServiceAccountAdministrator() { Call("ServiceAccountAdministrator"); }
        public bool Check(string storeID) { return true; }
        public void Close() { Call("Close"); }
        public bool IsItemSynchronized(string EntryID, string StoreID) { return false; }
        public bool IsSetSynchronizePrivateFolders() { return true; }
        public bool IsOnline() { return true; }
        public void StartSynchronizationWizard() { Call("StartSynchronizationWizard"); }
        public void OutlookExplorerClosed() { Call("OutlookExplorerClosed"); }
        public void OutlookExplorerOpened() { Call("OutlookExplorerOpened"); }
        public void ShowAboutBox() { Call("ShowAboutBox"); }
        public void ReportABug() { Call("ReportABug"); }
        public void OutShareHelp() { Call("OutShareHelp"); }
        public bool IsSynchronizationRunning() { return false; }
        public bool IsImmediateSynchronization() { return false; }
        public bool IsOfflineMode() { return false; }
        public void EnableSynchronizer() { Call("EnableSynchronizer"); }
        public void Activate() { Call("Activate"); }
        public string GetConnectionString() { return ConnectionString; }
    }

    /// <summary>Outlook with one explorer on the Calendar and the add-in loaded; the Synchronizer's
    /// IPC service is the test double, and a process named OutshareSynchronizer stands for its
    /// process (Windows names a process after its exe; here it is a copy of sleep).</summary>
    public class AddinFixture : IDisposable
    {
        public static readonly string Dir = "/tmp/Addin.Tests";
        public readonly Outlook.Application App;
        public readonly Outlook.ExplorerClass Explorer;
        public readonly Outlook.MAPIFolder Calendar;
        public readonly Connect Addin = new Connect();
        readonly Process synchronizerProcess;

        public AddinFixture()
        {
            if (Directory.Exists(Dir))
                Directory.Delete(Dir, true);
            Directory.CreateDirectory(Dir);
            MapiStore.Profile.Root = Path.Combine(Dir, "profile");
            AppDomain.CreateDomain("Synchronizer", null, AppDomain.CurrentDomain.SetupInformation).DoCallBack(SynchronizerDouble.Publish);
            File.Copy("/bin/sleep", Path.Combine(Dir, "OutshareSynchronizer"));
            synchronizerProcess = Process.Start(Path.Combine(Dir, "OutshareSynchronizer"), "600");


            App = new Outlook.Application();
            Calendar = App.Session.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderCalendar);
            UserDb(Calendar);
            Explorer = (Outlook.ExplorerClass)App.Explorers.Add(Calendar);
            Array custom = new object[0];
            Addin.OnConnection(App, ext_ConnectMode.ext_cm_Startup, null, ref custom);
            Addin.OnStartupComplete(ref custom);
            Wait(() => Button(Explorer, "Menu Bar/OutShare/Synchronization/Synchronize All").Enabled);
        }

        /// <summary>The Synchronizer's user database with the Calendar set for synchronization.</summary>
        static void UserDb(Outlook.MAPIFolder folder)
        {
            using (DbConnection c = DbProviderFactories.GetFactory("Mono.Data.Sqlite").CreateConnection())
            {
                c.ConnectionString = SynchronizerDouble.ConnectionString;
                c.Open();
                DbCommand cmd = c.CreateCommand();
                cmd.CommandText = "CREATE TABLE tsFolders (ItemID int, OlEntryID text, OlStoreID text, SynchOn bit);" +
                    "CREATE TABLE tsTree (ItemID int, AncestorID int);" +
                    "INSERT INTO tsFolders VALUES (7, ?, ?, 1);";
                foreach (string value in new[] { folder.EntryID, folder.StoreID })
                {
                    DbParameter parameter = cmd.CreateParameter();
                    parameter.Value = value;
                    cmd.Parameters.Add(parameter);
                }
                cmd.ExecuteNonQuery();
            }
        }

        public static CommandBarControl Button(Outlook.Explorer explorer, string path)
        {
            string[] p = path.Split('/');
            CommandBarControls controls = explorer.CommandBars[p[0]].Controls;
            for (int i = 1; i < p.Length - 1; i++)
                controls = ((CommandBarPopup)controls.Cast<CommandBarControl>().First(c => c.Caption.Replace("&", "") == p[i])).Controls;
            return controls[p[p.Length - 1]];
        }

        public static void Wait(Func<bool> done)
        {
            for (int i = 0; i < 100 && !done(); i++)
                Thread.Sleep(100);
            Assert.True(done());
        }

        public void Dispose()
        {
            synchronizerProcess.Kill();
        }
    }

    public class AddinTests : IClassFixture<AddinFixture>
    {
        readonly AddinFixture f;

        public AddinTests(AddinFixture f) { this.f = f; }

        /// <summary>Clicks the button and waits for the call it makes to reach the Synchronizer.</summary>
        void Click(string path, string call)
        {
            File.Delete(SynchronizerDouble.Calls);
            AddinFixture.Button(f.Explorer, path).Execute();
            call = call.Replace("{folder}", f.Calendar.EntryID + "," + f.Calendar.StoreID);
            AddinFixture.Wait(() => File.Exists(SynchronizerDouble.Calls) && File.ReadAllLines(SynchronizerDouble.Calls).Contains(call));
        }

        [Theory]
        [InlineData("OutShare/Synchronize All", "SynchronizeAll()")]
        [InlineData("Menu Bar/OutShare/Synchronization/Synchronize All", "SynchronizeAll()")]
        [InlineData("Menu Bar/OutShare/Synchronization/Synchronize Current Folder", "SynchronizeCurrentFolder({folder},Calendar)")]
        [InlineData("Menu Bar/OutShare/Synchronization/Synchronization Wizard...", "StartSynchronizationWizard()")]
        [InlineData("OutShare/Synchronization and Sharing", "SynchAndSharing({folder},1)")]
        [InlineData("OutShare/Share Folder", "SynchAndSharing({folder},2)")]
        [InlineData("OutShare/Web Link", "SetWebAccess({folder},Calendar,\\Personal Folders)")]
        [InlineData("OutShare/Public Folder Properties", "PublicFolderProperties({folder})")]
        [InlineData("Menu Bar/OutShare/Web Access Management...", "WebAccessManagment()")]
        [InlineData("Menu Bar/OutShare/Settings/My Profile...", "OutShareSettings(2)")]
        [InlineData("Menu Bar/OutShare/Settings/My Users...", "OutShareSettings(3)")]
        [InlineData("Menu Bar/OutShare/Settings/Synchronization Process...", "OutShareSettings(0)")]
        [InlineData("Menu Bar/OutShare/Settings/Advanced Settings...", "OutShareSettings(1)")]
        [InlineData("Menu Bar/OutShare/Help/Report a Bug...", "ReportABug()")]
        [InlineData("Menu Bar/OutShare/Help/Activate...", "Activate()")]
        public void CommandReachesSynchronizer(string button, string call)
        {
            Click(button, call);
        }

        /// <summary>A folder Outlook keeps for itself (Deleted Items) is not shared: the add-in says so
        /// in a message box and the Synchronizer is not called.</summary>
        [Fact]
        public void SharingOutlooksOwnFolderIsRefused()
        {
            List<string> boxes = new List<string>();
            File.Delete(SynchronizerDouble.Calls);
            f.Explorer.CurrentFolder = f.App.Session.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderDeletedItems);
            try
            {
                using (new System.Threading.Timer(_ =>
                {
                    foreach (Form box in Application.OpenForms.Cast<Form>().Where(x => x.Modal).ToList())
                        box.BeginInvoke(new Action(() => { boxes.Add(box.Text); box.Close(); }));
                }, null, 500, 500))
                    AddinFixture.Button(f.Explorer, "OutShare/Share Folder").Execute();
            }
            finally
            {
                f.Explorer.CurrentFolder = f.Calendar;
            }
            Assert.Equal(new[] { "braveBex OutShare" }, boxes);
            Assert.False(File.Exists(SynchronizerDouble.Calls) && File.ReadAllText(SynchronizerDouble.Calls).Contains("SynchAndSharing"));
        }

        /// <summary>The menu follows the state the Synchronizer posts to the add-in's hidden window
        /// (WM 1040: 1/2 synchronization on/off, 3/6 online/offline).</summary>
        [Fact]
        public void MenuFollowsSynchronizerState()
        {
            Form window = (Form)typeof(RemoteWnd).GetField("window", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            Action<int> post = w => typeof(RemoteWnd).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(window, new object[] { Message.Create(window.Handle, 1040, (IntPtr)w, IntPtr.Zero) });
            CommandBarControl all = AddinFixture.Button(f.Explorer, "Menu Bar/OutShare/Synchronization/Synchronize All");
            CommandBarControl cancel = AddinFixture.Button(f.Explorer, "Menu Bar/OutShare/Synchronization/Cancel Synchronization");
            CommandBarControl wizard = AddinFixture.Button(f.Explorer, "Menu Bar/OutShare/Synchronization/Synchronization Wizard...");
            Assert.True(all.Enabled && !cancel.Enabled);

            post(1);
            Assert.True(!all.Enabled && cancel.Enabled);
            Click("Menu Bar/OutShare/Synchronization/Cancel Synchronization", "CancelSynchronization()");
            post(2);
            Assert.True(all.Enabled && !cancel.Enabled);

            post(6);
            Assert.False(all.Enabled || wizard.Enabled);
            post(3);
            Assert.True(all.Enabled && wizard.Enabled);
        }

        /// <summary>A new explorer gets the menus; closing it leaves the add-in's explorers.</summary>
        [Fact]
        public void NewExplorerGetsMenus()
        {
            FieldInfo explorers = typeof(Connect).GetField("myActiveExplorers", BindingFlags.NonPublic | BindingFlags.Static);
            Outlook.Explorer second = f.App.Explorers.Add(f.App.Session.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderInbox));
            Assert.Equal(2, ((ActiveExplorers)explorers.GetValue(null)).ExplorersCount);
            Assert.NotNull(AddinFixture.Button(second, "Menu Bar/OutShare/Help/About OutShare..."));
            second.Close();
            Assert.Equal(1, ((ActiveExplorers)explorers.GetValue(null)).ExplorersCount);
        }

        /// <summary>Service account administration starts the console from the SDK folder.</summary>
        [Fact]
        public void ServiceAccountAdministrationStartsConsole()
        {
            string sdk = Path.Combine(AddinFixture.Dir, "sdk"), started = Path.Combine(sdk, "started");
            Directory.CreateDirectory(sdk);
            File.WriteAllText(Path.Combine(sdk, "DomainAdminConsole.exe"), "#!/bin/sh\ntouch " + started + "\n");
            Process.Start("chmod", "+x " + Path.Combine(sdk, "DomainAdminConsole.exe")).WaitForExit();
            const string key = @"HKEY_LOCAL_MACHINE\SOFTWARE\braveBex\braveBex Exchange Server\ClientSDK";
            object old = Registry.GetValue(key, "SDKInstallDir", null);
            Registry.SetValue(key, "SDKInstallDir", sdk);
            try
            {
                AddinFixture.Button(f.Explorer, "Menu Bar/OutShare/Service Account Administration...").Execute();
                AddinFixture.Wait(() => File.Exists(started));
            }
            finally
            {
                if (old != null)
                    Registry.SetValue(key, "SDKInstallDir", old);
                else
                    using (RegistryKey k = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\braveBex\braveBex Exchange Server\ClientSDK", true))
                        k.DeleteValue("SDKInstallDir");
            }
        }

        /// <summary>The folder rules the commands check, read from the Synchronizer's database.</summary>
        [Fact]
        public void FolderRulesFromUserDatabase()
        {
            LocalDBAdapter db = new LocalDBAdapter(SynchronizerDouble.ConnectionString);
            string eid = f.Calendar.EntryID, sid = f.Calendar.StoreID;
            Assert.True(db.IsFolderSynchronizable(eid, sid));
            Assert.True(db.IsFolderAbleToSynchronize(eid, sid));
            Assert.False(db.IsFolderAbleToSynchronizeAndNotSet(eid, sid));
            Assert.True(db.IsFolderLinked(eid, sid));
            Assert.False(db.IsFolderAbleToSynchronize("unknown", sid));
        }
    }
}
