using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Threading;
using System.Windows.Forms;
using MapiStore;
using Shared.Tests;
using SynchronizerApp;
using TalleLix.Common;
using TalleLix.Init;
using TeamServer.Classes.Factory;
using TeamServer.Client.OutlookItems;
using TeamServer.Client.OutlookItems.OlData;
using TeamServer.Client.SDK;
using TeamServer.Configuration;
using TeamServer.Data;
using TeamServer.Interfaces;
using Xunit;
using static Shared.Tests.Forms;
using Outlook = OutlookProvider;

namespace Synchronizer.Tests
{
    /// <summary>
    /// The server stand-in and the Outlook stand-in; this process is the Synchronizer with an
    /// account: Administrator's local database made by TalleLix.Init with the public folders Team and
    /// Notices, mapped into the OutShare store.
    /// </summary>
    public class Fixture : StandInSession, IDisposable
    {
        public const string Root = "/tmp/Synchronizer.Tests";

        public Fixture() : base(Root)
        {
            // As Main does after TSSession.Initialize.
            ClassFactory.FolderClassInfo.SDKTypeAndAssemblyInfo = "TeamServer.Client.OutlookItems.OlFolder, TeamServer.Client.OutlookItems";
        }

        /// <summary>The program ends (its Exit) before the stand-ins.</summary>
        public new void Dispose()
        {
            if (OshMainForm.Start() != null)
            {
                OshMainForm.Exit();
                OshMainForm.Start().Dispose();
            }
            base.Dispose();
        }

        protected override void Prepare()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Root, "config"));
            OutlookHost.Host.Register(Path.Combine(Root, "Outlook"));
            TeamServer.Logger.TSLogger.Logger = new TeamServer.Logger.TSLogger(Path.Combine(Root, "Logs"));
        }
    }

    public partial class SynchronizerTests : IClassFixture<Fixture>
    {
        static TSSession session;
        static int team, notices;
        static OshMainForm form;
        static Fixture fixture;

        public SynchronizerTests(Fixture fixture)
        {
            SynchronizerTests.fixture = fixture;
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
        }


        /// <summary>One value read from, or one statement run on, the server's database; its values as parameters.</summary>
        static object Server(string sql, params object[] values)
        {
            return StandIn.Scalar("Data Source=" + Fixture.Root + "/data/TeamServer.db", sql, values);
        }

        /// <summary>The same on the user's local database.</summary>
        static object Local(string sql, params object[] values)
        {
            return StandIn.Scalar(TSSettingsEx.DbConnectionSettings.ConnectionString, sql, values);
        }

        /// <summary>An item of the class made on the server (by another client) through its remote adapter.</summary>
        static int ServerCreate(int classID, int parentID, string name, Action<DataSet> fill)
        {
            DataSet ds = ClassFactory.GetClassInfo(classID).DataSet;
            DataRow item = ds.Tables["tsItems"].NewRow();
            item["ItemID"] = -1; item["Revision"] = 1; item["ClassID"] = classID; item["Name"] = name;
            item["ParentID"] = parentID; item["OwnerID"] = 100; item["DateModified"] = DateTime.Now;
            ds.Tables["tsItems"].Rows.Add(item);
            fill(ds);
            return Convert.ToInt32(((IItemAdapter)ClassFactory.GetRemoteDataAdapter(classID)).CreateItem(ds).Tables["tsItems"].Rows[0]["ItemID"]);
        }

        static DataRow Row(DataSet ds, string table)
        {
            DataRow row = ds.Tables[table].NewRow();
            foreach (DataColumn column in ds.Tables[table].Columns)
                if (column.ColumnName.EndsWith("ItemID") || column.ColumnName.EndsWith("Revision"))
                    row[column] = column.ColumnName.EndsWith("ItemID") ? -1 : 1;
            ds.Tables[table].Rows.Add(row);
            return row;
        }

        /// <summary>
        /// The first call gives the process its account (as the wizard does) and joins the program
        /// as Main does: synchronization events, Outlook events, the IPC service, the tray form.
        /// </summary>
        static void Start()
        {
            if (session == null)
            {
                session = TSSession.Connect(@"TeamServer\Administrator", "secret", ConnectionModeEnum.Online);
                session.AttachThreadToSession();
                team = ServerCreate(3, 501, "Team", ds => Row(ds, "tsFolders")["SynchOn"] = true);
                notices = ServerCreate(3, 501, "Notices", ds => Row(ds, "tsFolders")["SynchOn"] = true);
                Assert.True(Init.InitializeDatabase(session));
                session.AttachThreadToSession();

                TSSession.SynchronizationEvents = new OutShareSyncEvents();
                OlDataEvents.ItemAdded += new OlDataEvents.ItemHandler(OlEventsHandler.OnItemAdded);
                OlDataEvents.ItemChanged += new OlDataEvents.ItemHandler(OlEventsHandler.OnItemChanged);
                OlDataEvents.ItemDeleted += new OlDataEvents.ItemHandler(OlEventsHandler.OnItemDeleted);
                OlDataEvents.FolderRemoved += new OlDataEvents.FolderRemoveHandler(OlEventsHandler.OnFolderRemove);
                typeof(OshMainForm).Assembly.GetType("SynchronizerApp.Program").GetMethod("ConfigureRPC", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
                form = new OshMainForm(3600, true);
                form.Show();
                Pump(() => OshMainForm.FormVisible);
            }
            session.AttachThreadToSession();
        }

        static Outlook.MAPIFolder TeamFolder(string name = "Team")
        {
            return OdSession.OlNS.Folders["OutShare Folders"].Folders["Public Folders"].Folders[name];
        }

        static Outlook.ContactItem OutlookContact(string lastName, string folder = "Team")
        {
            Outlook.Items items = TeamFolder(folder).Items;
            for (int i = 1; i <= items.Count; i++)
                if (items[i] is Outlook.ContactItem && ((Outlook.ContactItem)items[i]).LastName == lastName)
                    return (Outlook.ContactItem)items[i];
            return null;
        }

        /// <summary>One synchronization started by the call, waited for through the engine's events.</summary>
        static void Synchronize(Action start)
        {
            bool done = false;
            Exception failure = null;
            TeamServer.Client.SDK.Synchronization.SynchEvent complete = () => done = true;
            TeamServer.Client.SDK.Synchronization.SynchFailed failed = (id, e) => { failure = e; done = true; return false; };
            TSSession.SynchronizationEvents.OnSynchronizationComplete += complete;
            TSSession.SynchronizationEvents.OnSynchronizationFailed += failed;
            try
            {
                start();
                Pump(() => done);
            }
            finally
            {
                TSSession.SynchronizationEvents.OnSynchronizationComplete -= complete;
                TSSession.SynchronizationEvents.OnSynchronizationFailed -= failed;
            }
            Assert.Null(failure);
        }

        [Fact]
        public void ContactMadeOnTheServerAppearsInOutlookAfterTheTraysSynchronization()
        {
            Start();
            ServerContact(team, "Ann", "Lee", "ann@example.org");
            Synchronize(() => ((Button)form.Controls.Find("btnSynch", true)[0]).PerformClick());
            Outlook.ContactItem inOutlook = OutlookContact("Lee");
            Assert.NotNull(inOutlook);
            Assert.Equal("ann@example.org", inOutlook.Email1Address);
        }

        [Fact]
        public void ContactMadeInOutlookReachesTheServerAfterASynchronization()
        {
            Start();
            Outlook.ContactItem contact = (Outlook.ContactItem)TeamFolder().Items.Add(Outlook.OlItemType.olContactItem);
            contact.FirstName = "Bob"; contact.LastName = "Moss";
            contact.Save();
            // shareLite reports the new item; OlEventsHandler keeps it in the local database.
            Pump(() => OlItem.GetItem(contact.EntryID, TeamFolder().StoreID) != null);
            Synchronize(() => new RemoteOutShare().SynchronizeAll());
            Assert.Equal(1L, Convert.ToInt64(Server("SELECT COUNT(*) FROM tsOlContactItem WHERE LastName = ?", "Moss")));
        }

        /// <summary>A public folder the user may only read: a contact made there in Outlook is taken
        /// out again and the user is told whom to ask (OnModify).</summary>
        [Fact]
        public void ContactAddedToAReadOnlyPublicFolderIsUndoneWithItsDialog()
        {
            Start();
            Local("UPDATE tsACL SET AccessMask = 1, EffectiveAccessMask = 1 WHERE UserID = 100 AND ItemID = ?", notices);
            string told = Told(() =>
            {
                Outlook.ContactItem contact = (Outlook.ContactItem)TeamFolder("Notices").Items.Add(Outlook.OlItemType.olContactItem);
                contact.LastName = "Gray";
                contact.Save();
            });
            Assert.Contains("permissions to create", told);
            Assert.Contains("Your system administrator", told);
            Assert.Null(OutlookContact("Gray", "Notices"));
        }

        /// <summary>The add-in's hidden window as the add-in makes it (RemoteWnd: its title, a
        /// handle, never shown): the WParam of each WM_SEND that reaches its WndProc.</summary>
        class AddinWindow : Form
        {
            public readonly List<int> Received = new List<int>();

            public AddinWindow()
            {
                Text = RemoteWin.WindowName;
                CreateHandle();
            }

            protected override void WndProc(ref Message m)
            {
                if (m.Msg == RemoteWin.WM_SEND)
                    Received.Add(m.WParam.ToInt32());
                base.WndProc(ref m);
            }
        }

        /// <summary>The Synchronizer posts its state to the add-in's window, whose menus follow it:
        /// online, synchronization on, then off.</summary>
        [Fact]
        public void SynchronizationStateReachesTheAddinsWindow()
        {
            Start();
            using (AddinWindow addin = new AddinWindow())
            {
                Synchronize(() => new RemoteOutShare().SynchronizeAll());
                Pump(() => addin.Received.LastIndexOf(RemoteWin.CmdStopSynchronization) > addin.Received.IndexOf(RemoteWin.CmdStartSynchronization)
                    && addin.Received.IndexOf(RemoteWin.CmdStartSynchronization) >= 0);
                Assert.Contains(RemoteWin.CmdOnlineState, addin.Received);
                Assert.DoesNotContain(RemoteWin.CmdOfflineState, addin.Received);
            }
        }

        static IRemoteOutShare Remote()
        {
            if (ChannelServices.GetChannel("outshare client") == null)
                ChannelServices.RegisterChannel(new IpcClientChannel("outshare client", new BinaryClientFormatterSinkProvider()), false);
            return (IRemoteOutShare)Activator.GetObject(typeof(IRemoteOutShare), "ipc://outshare/OutShare.rem");
        }

        /// <summary>A running synchronization stopped from the tray and by the add-in over IPC.</summary>
        [Fact]
        public void RunningSynchronizationIsCancelledFromTheTrayAndOverIpc()
        {
            Start();
            Button cancel = (Button)form.Controls.Find("btnCancelSynch", true)[0];
            foreach (Action stop in new Action[] { cancel.PerformClick, () => Remote().CancelSynchronization() })
            {
                bool cancelled = false;
                SynchCancelledEvent handler = () => cancelled = true;
                TSSession.SynchronizationEvents.OnSynchronizationCancelled += handler;
                new RemoteOutShare().SynchronizeAll();
                Pump(() => cancel.Enabled);
                stop();
                Pump(() => cancelled && !SynchronizationManager.IsSynchronizationRunning());
                TSSession.SynchronizationEvents.OnSynchronizationCancelled -= handler;
            }
        }

        /// <summary>The About box the add-in asks for: the server stand-in gives no licence, so none is shown.</summary>
        [Fact]
        public void AboutBoxShowsNoLicences()
        {
            Start();
            string licences = null;
            using (Answer<Form>("", f => { if (f is AboutForm) licences = f.Controls.Find("lbl_SynchLicenses", true)[0].Text; }))
                new RemoteOutShare().ShowAboutBox();
            Assert.Equal("OutShare Synchronizer device licenses: 0", licences);
        }

        /// <summary>The add-in's calls over ipc://outshare/OutShare.rem.</summary>
        [Fact]
        public void IpcServiceAnswersTheAddinsQueriesAndSynchronizes()
        {
            Start();
            IRemoteOutShare remote = Remote();
            Assert.True(remote.IsOnline());
            Assert.False(remote.IsOfflineMode());
            Assert.False(remote.IsSynchronizationRunning());
            Assert.Contains("TSUser100.mdb", remote.GetConnectionString());
            Synchronize(() => remote.SynchronizeAll());
        }

        /// <summary>Clicks the named button of the first open dialog of type T as soon as it shows
        /// (with no name: closes every dialog, message boxes too).</summary>
        static System.Windows.Forms.Timer Answer<T>(string button, Action<T> seen = null) where T : Form
        {
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 200, Enabled = true };
            timer.Tick += (s, e) => Application.OpenForms.OfType<T>().Where(f => f.Modal).Take(button == "" ? 9 : 1).ToList().ForEach(f =>
            {
                seen?.Invoke(f);
                if (button == "") f.Close();
                else
                {
                    // Once: a second click while the first one's work pumps messages would act twice.
                    timer.Stop();
                    ((Button)f.Controls.Find(button, true)[0]).PerformClick();
                }
            });
            return timer;
        }

        [Fact]
        public void ReportABugZipsTheLogsIntoADraft()
        {
            Start();
            // An error to report: the report zips the error logs.
            TeamServer.Logger.TSLogger.LogError("Synchronizer.Tests", new Exception("A problem to report"));
            new RemoteOutShare().ReportABug();
            Bag draft = Profile.Logon(null).Default.GetDefaultFolder(16).Items.Last().Props;
            Assert.EndsWith(".zip", draft.List("Attachments").First().Str("FileName"));
        }
    }
}
