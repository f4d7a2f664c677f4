using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using TalleLix.Init;
using TalleLix.SDK;
using TalleLix.User;
using TeamServer.Classes.Factory;
using TeamServer.Client.OutlookItems;
using TeamServer.Client.SDK;
using TeamServer.Configuration;
using TeamServer.Data;
using TeamServer.Interfaces;
using Shared.Tests;
using Xunit;
using static Shared.Tests.Forms;
using Xunit.Abstractions;
using Xunit.Sdk;

namespace SDKForms.Tests
{
    /// <summary>
    /// The stand-in and this process as the Synchronizer beside the Outlook stand-in
    /// (StandInSession; folders are 029 OlFolders as the Synchronizer's Classes.config makes them),
    /// the user folders (XDG_CONFIG_HOME) below Root. User 900 (ann) is the one folders are shared with.
    /// </summary>
    public class Fixture : StandInSession
    {
        public const string Root = "/tmp/SDKForms.Tests";

        public Fixture() : base(Root)
        {
        }

        protected override string ClassesConfig(string shipped)
        {
            return shipped.Replace("TeamServer.Client.SDK.TSFolder, TeamServer.Client.SDK", "TeamServer.Client.OutlookItems.OlFolder, TeamServer.Client.OutlookItems");
        }

        protected override void Prepare()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Root, "config"));
            OutlookHost.Host.Register(Path.Combine(Root, "Outlook"));
            TeamServer.Logger.TSLogger.Logger = new TeamServer.Logger.TSLogger(Root);
        }

        protected override void ServerStarted()
        {
            StandIn.AddUser(Root, 900, "ann", "Ann", "Lee", null, "pw");
        }
    }

    /// <summary>By name: the sharing test runs before synchronization is turned off on Tasks, which
    /// (its last synchronized folder) puts the store's root up for deletion on the server.</summary>
    public class ByName : ITestCaseOrderer
    {
        public IEnumerable<TTestCase> OrderTestCases<TTestCase>(IEnumerable<TTestCase> testCases) where TTestCase : ITestCase
        {
            return testCases.OrderBy(t => t.TestMethod.Method.Name);
        }
    }

    [TestCaseOrderer("SDKForms.Tests.ByName", "SDKForms.Tests")]
    public class SDKFormsTests : IClassFixture<Fixture>
    {
        static TSSession session;
        static int team;

        public static object Server(string sql, params object[] values)
        {
            return StandIn.Scalar("Data Source=" + Fixture.Root + "/data/TeamServer.db", sql, values);
        }

        static object Local(string sql, params object[] values)
        {
            return StandIn.Scalar(TSSettingsEx.DbConnectionSettings.ConnectionString, sql, values);
        }

        /// <summary>One session for the class; the first call makes the public folder "Team" on the
        /// server and runs Init.InitializeDatabase, as the Synchronizer's first start does.</summary>
        static void Start()
        {
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            if (session == null)
            {
                session = TSSession.Connect(@"TeamServer\Administrator", "secret", ConnectionModeEnum.Online);
                session.AttachThreadToSession();
                DataSet ds = ClassFactory.GetClassInfo(Class.Folder).DataSet;
                DataRow item = ds.Tables["tsItems"].NewRow();
                item["ItemID"] = -1; item["Revision"] = 1; item["ClassID"] = (int)Class.Folder; item["Name"] = "Team";
                item["ParentID"] = 501; item["OwnerID"] = 100; item["DateModified"] = DateTime.Now;
                ds.Tables["tsItems"].Rows.Add(item);
                DataRow folder = ds.Tables["tsFolders"].NewRow();
                folder["ItemID"] = -1; folder["Revision"] = 1; folder["SynchOn"] = true;
                ds.Tables["tsFolders"].Rows.Add(folder);
                // A mail folder, as the folders made in Outlook's "OutShare Folders" are.
                DataRow type = ds.Tables["tsCustomProperties"].NewRow();
                type["EntryID"] = -1; type["ItemID"] = -1; type["RevisionFrom"] = 1; type["Name"] = "FolderType"; type["CPValue"] = "4"; type["DateCreated"] = DateTime.Now;
                ds.Tables["tsCustomProperties"].Rows.Add(type);
                team = Convert.ToInt32(((IItemAdapter)ClassFactory.GetRemoteDataAdapter(Class.Folder)).CreateItem(ds).Tables["tsItems"].Rows[0]["ItemID"]);
                Assert.True(Init.InitializeDatabase(session));
            }
            session.AttachThreadToSession();
        }

        static T Field<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
        }




        /// <summary>Answers every message box with its button of the given text (else closes it) and
        /// keeps their texts.</summary>
        static System.Windows.Forms.Timer Boxes(List<string> shown, string answer)
        {
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 200, Enabled = true };
            timer.Tick += (s, e) => Application.OpenForms.Cast<Form>().Where(f => f.GetType().DeclaringType == typeof(MessageBox)).ToList().ForEach(f =>
            {
                shown.Add((string)f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f));
                Button b = f.Controls.OfType<Button>().FirstOrDefault(x => x.Text.Replace("&", "") == answer);
                if (b != null) b.PerformClick(); else f.Close();
            });
            return timer;
        }

        /// <summary>The SetPermissionsDlg answer: ann added to its users pane (read rights, as the
        /// pane's Add does), then OK.</summary>
        static System.Windows.Forms.Timer AddAnn()
        {
            return Answer<SetPermissionsDlg>(d =>
            {
                Field<SharingUsersPane>(d, "c_usersPane").SetUser(new Contact(session.Administration.Users.GetByID(900)), "900");
                Find<Button>(d, "c_btnOK").PerformClick();
            });
        }

        /// <summary>The dialog as createForm makes it, shown, its Outlook folder tree filled and the
        /// named top folder selected.</summary>
        static SynchAndSharing OpenSynchAndSharing(string folder)
        {
            SynchAndSharing form = (SynchAndSharing)Activator.CreateInstance(typeof(SynchAndSharing), true);
            OlFolderTree tree = Field<OlFolderTree>(form, "olFolderTree1");
            // Mono: the tree's expanding scroll waits for an X event that the progress window's
            // thread may take; the tree is not drawn while it fills.
            TreeView view = Field<TreeView>(tree, "treeView1");
            view.BeginUpdate();
            form.Show();
            Pump(() => tree.fillTreeThread != null && !tree.fillTreeThread.IsAlive && tree.ReturnNode(0) != null);
            view.EndUpdate();
            tree.SelectedNode = tree.ReturnNode(0).Nodes.Cast<TreeNode>().Single(n => n.Text == folder);
            Assert.Equal(folder, tree.CurrentlySelectedFolder().Name);
            return form;
        }

        static OlFolder Selected(SynchAndSharing form)
        {
            return Field<OlFolderTree>(form, "olFolderTree1").CurrentlySelectedFolder();
        }

        /// <summary>Synchronization on: Apply asks the first-synchronization filter and saves the
        /// folder, linked to its Outlook folder, in the local database; off again (confirmed): the
        /// folder leaves synchronization.</summary>
        [Fact]
        public void SynchAndSharingTurnsSynchronizationOnAndOff()
        {
            Start();
            List<string> shown = new List<string>();
            SynchAndSharing form = OpenSynchAndSharing("Tasks");
            OlFolder folder = Selected(form);
            using (Boxes(shown, "Yes"))
            using (Answer<FirstSynchronization>(f => Find<Button>(f, "buttonOK").PerformClick()))
            {
                Find<CheckBox>(form, "checkBoxSynchronize").Checked = true;
                Find<Button>(form, "buttonSynchApply").PerformClick();
                Assert.Equal(1L, Convert.ToInt64(Local("SELECT SynchOn FROM tsFolders WHERE ItemID = ?", folder.ID)));
                Assert.Equal(folder.EntryID, Convert.ToString(Local("SELECT OlEntryID FROM tsFolders WHERE ItemID = ?", folder.ID)));
                Assert.True(folder.FirstSynchFilter.DontSynchronize);

                Find<CheckBox>(form, "checkBoxSynchronize").Checked = false;
                Find<Button>(form, "buttonSynchApply").PerformClick();
            }
            Assert.Contains(shown, s => s.StartsWith("Disable Synchronization"));
            Assert.False(folder.SynchronizationOn);
            Assert.NotEqual(1L, Convert.ToInt64(Local("SELECT SynchOn FROM tsFolders WHERE ItemID = ?", folder.ID)));
            form.Close();
        }

        /// <summary>The synchronization filter is changed in SynchFilters (private calendar items
        /// left out), shown on the form and saved with the folder.</summary>
        [Fact]
        public void SynchAndSharingTheSynchronizationFilterIsEditedAndSaved()
        {
            Start();
            SynchAndSharing form = OpenSynchAndSharing("Calendar");
            using (Answer<FirstSynchronization>(f => Find<Button>(f, "buttonOK").PerformClick()))
            using (Answer<SynchFilters>(f => { Find<CheckBox>(f, "checkBoxPrivateItems").Checked = true; Find<Button>(f, "buttonOK").PerformClick(); }))
            {
                Find<CheckBox>(form, "checkBoxSynchronize").Checked = true;
                Find<Button>(form, "buttonSynchChange").PerformClick();
                Assert.Contains("rivate", Find<TextBox>(form, "textBoxSynchronizationFilters").Text);
                Find<Button>(form, "buttonSynchApply").PerformClick();
            }
            OlFolder saved = OlFolder.GetFolder(Selected(form).ID, DBConnection.CreateConnection());
            Assert.True(saved.SynchronizationOn);
            Assert.True(((TeamServer.Client.OutlookItems.Synchronization.OlCalendarFilter)saved.SynchFilter).PrivateItems);
            form.Close();
        }

        /// <summary>Outlook's Junk E-mail folder, which the tree looks up from Outlook 2003 on (the
        /// version Outlook registers), is not one to pick.</summary>
        [Fact]
        public void SynchAndSharingTheJunkFolderIsNotPicked()
        {
            Start();
            SynchAndSharing form = OpenSynchAndSharing("Calendar");
            OlFolderTree tree = Field<OlFolderTree>(form, "olFolderTree1");
            tree.SelectedNode = tree.ReturnNode(0).Nodes.Cast<TreeNode>().Single(n => n.Text == "Junk E-mail");
            Assert.Equal("Calendar", tree.CurrentlySelectedFolder().Name);
            form.Close();
        }

        /// <summary>One synchronisation, waited for through the session's synchronisation events.</summary>
        static void SynchronizeOnce()
        {
            ManualResetEvent done = new ManualResetEvent(false);
            TeamServer.Client.SDK.Synchronization.SynchEvent complete = () => done.Set();
            TeamServer.Client.SDK.Synchronization.SynchFailed failed = (id, e) => { done.Set(); return false; };
            TSSession.SynchronizationEvents.OnSynchronizationComplete += complete;
            TSSession.SynchronizationEvents.OnSynchronizationFailed += failed;
            SynchronizationManager.SynchronizeOnce();
            Pump(() => done.WaitOne(0));
            TSSession.SynchronizationEvents.OnSynchronizationComplete -= complete;
            TSSession.SynchronizationEvents.OnSynchronizationFailed -= failed;
        }

        /// <summary>The first folder synchronized (with it the store's root), synchronized once;
        /// sharing on, ann added in SetPermissionsDlg, Apply: the server gives ann read rights on
        /// it; sharing off (confirmed) takes them away.</summary>
        [Fact]
        public void SynchAndSharingSharesAFolderWithPermissionsAndStops()
        {
            Start();
            List<string> shown = new List<string>();
            SynchAndSharing form = OpenSynchAndSharing("Contacts");
            OlFolder folder = Selected(form);
            Find<CheckBox>(form, "checkBoxSynchronize").Checked = true;
            Find<Button>(form, "buttonSynchApply").PerformClick();
            SynchronizeOnce();
            Find<TabControl>(form, "tabControl1").SelectedTab = Field<TabPage>(form, "tabPage2");
            using (Boxes(shown, "Yes"))
            using (AddAnn())
            {
                Find<CheckBox>(form, "checkBoxSharingPermitAccess").Checked = true;
                Find<Button>(form, "buttonSharingSetPermissions").PerformClick();
                Find<Button>(form, "buttonSharingApply").PerformClick();
                Assert.Equal((long)TSPermissions.Read, Convert.ToInt64(Server("SELECT AccessMask FROM tsACL WHERE UserID = 900 AND ItemID = ?", folder.ID)));

                Find<CheckBox>(form, "checkBoxSharingPermitAccess").Checked = false;
                Find<Button>(form, "buttonSharingApply").PerformClick();
            }
            Assert.Contains(shown, s => s.StartsWith("Stop Sharing"));
            Assert.Null(Server("SELECT AccessMask FROM tsACL WHERE UserID = 900 AND ItemID = ?", folder.ID));
            form.Close();
        }

        /// <summary>The public-folder dialog as createForm makes it, the folder "Team" selected.</summary>
        static PublicFolderDlg OpenPublicFolderDlg(out TreeNode node)
        {
            PublicFolderDlg form = (PublicFolderDlg)Activator.CreateInstance(typeof(PublicFolderDlg), true);
            form.Show();
            TreeView tree = Field<TreeView>(form, "c_treeView");
            node = tree.Nodes[0].Nodes.Cast<TreeNode>().SelectMany(n => n.Nodes.Cast<TreeNode>()).Single(n => n.Text == "Team");
            tree.SelectedNode = node;
            return form;
        }

        /// <summary>"Do not synchronize" (confirmed) takes the public folder out of this computer's
        /// synchronization; cleared again, the folder is synchronized and restored in Outlook.</summary>
        [Fact]
        public void PublicFolderDlgDoNotSynchronizeAndBack()
        {
            Start();
            List<string> shown = new List<string>();
            TreeNode node;
            PublicFolderDlg form = OpenPublicFolderDlg(out node);
            OlFolder folder = (OlFolder)node.Tag;
            CheckBox dontSynch = Find<CheckBox>(form, "c_cb_DontSynch");
            Assert.False(dontSynch.Checked);
            using (Boxes(shown, "Yes"))
            {
                // The box toggles before its Click handler runs, as a mouse click does.
                dontSynch.Checked = true;
                form.GetType().GetMethod("c_cb_DontSynch_CheckedChanged", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { dontSynch, EventArgs.Empty });
                Assert.False(folder.SynchronizationOn);
                Assert.Equal(0L, Convert.ToInt64(Local("SELECT SynchOn FROM tsFolders WHERE ItemID = ?", team)));

                dontSynch.Checked = false;
                form.GetType().GetMethod("c_cb_DontSynch_CheckedChanged", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { dontSynch, EventArgs.Empty });
            }
            Assert.Equal(2, shown.Count);
            Assert.True(folder.SynchronizationOn);
            Assert.Equal(1L, Convert.ToInt64(Local("SELECT SynchOn FROM tsFolders WHERE ItemID = ?", team)));
            Assert.Equal("Team", TeamServer.Client.OutlookItems.OlData.OdSession.OlNS.GetFolderFromID(folder.EntryID, folder.StoreID).Name);
            form.Close();
        }

        /// <summary>Set Permissions on a public folder: ann added in SetPermissionsDlg, OK: the server
        /// gives her read rights on it.</summary>
        [Fact]
        public void PublicFolderDlgSetsPermissions()
        {
            Start();
            TreeNode node;
            PublicFolderDlg form = OpenPublicFolderDlg(out node);
            using (AddAnn())
                Find<Button>(form, "c_btn_SetPermissions").PerformClick();
            Assert.Equal((long)TSPermissions.Read, Convert.ToInt64(Server("SELECT AccessMask FROM tsACL WHERE UserID = 900 AND ItemID = ?", team)));
            form.Close();
        }

        /// <summary>A label typed in that the label list lacks is saved with a calendar's sharing filter:
        /// the filter is shown again, with its known labels.</summary>
        [Fact]
        public void SharingSettingsCalendarShowsAFilterWithAnUnknownLabelAgain()
        {
            using (Form form = new Form())
            {
                TalleLix.SDK.SharingSettingsUserControls.SharingSettingsCalendar settings = new TalleLix.SDK.SharingSettingsUserControls.SharingSettingsCalendar();
                form.Controls.Add(settings);
                form.Show();
                settings.FillFields(new TeamServer.Client.OutlookItems.Sharing.OlCalendarFilter(), null, null);
                TextBox labels = (TextBox)settings.GetType().GetField("textBox3", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(settings);
                labels.Text = OlAppointmentItem.LabelsArray[1] + "; Errands";
                settings.FillFields(settings.ReturnFilter(), null, null);
                Assert.Equal(OlAppointmentItem.LabelsArray[1], labels.Text);
            }
        }
    }
}
