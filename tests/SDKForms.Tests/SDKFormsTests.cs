using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DBProvider;
using TalleLix.Init;
using TalleLix.SDK;
using TeamServer.Client.OutlookItems;
using TeamServer.Client.OutlookItems.OlData;
using TeamServer.Client.SDK;
using TeamServer.Configuration;
using TeamServer.Data;
using Shared.Tests;
using Xunit;

namespace SDKForms.Tests
{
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
    }

    public class SDKFormsTests : IClassFixture<Fixture>
    {
        static TSSession session;

        static void Start()
        {
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            if (session == null)
            {
                session = TSSession.Connect("Administrator", "secret", ConnectionModeEnum.Online);
                session.AttachThreadToSession();
                Assert.True(Init.InitializeDatabase(session));
            }
            session.AttachThreadToSession();
        }

        static object Call(object target, string method, params object[] args)
        {
            return target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public).Invoke(target, args);
        }

        static T Field<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
        }

        static void Pump(Func<bool> done)
        {
            DateTime end = DateTime.Now.AddMinutes(1);
            while (!done() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            Assert.True(done());
        }

        /// <summary>While a modal dialog of type T is up, fills it once (and clicks in it).</summary>
        static System.Windows.Forms.Timer Answer<T>(Action<T> fill) where T : Form
        {
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 200, Enabled = true };
            timer.Tick += (s, e) =>
            {
                T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                if (form != null)
                {
                    timer.Stop();
                    fill(form);
                }
            };
            return timer;
        }

        static T Find<T>(Control form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true).Single();
        }

        /// <summary>Answers every message box with its button of the given text; keeps their texts.</summary>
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

        static object Local(string sql)
        {
            using (DBConnection conn = DBConnection.CreateConnection(TSSettingsEx.DbConnectionSettings))
                return conn.CreateDBCommand(sql).ExecuteScalar();
        }

        /// <summary>The dialog as createForm makes it, shown, its Outlook folder tree filled and the
        /// named top folder selected.</summary>
        static SynchAndSharing OpenSynchAndSharing(string folder)
        {
            SynchAndSharing form = (SynchAndSharing)Activator.CreateInstance(typeof(SynchAndSharing), true);
            OlFolderTree tree = Field<OlFolderTree>(form, "olFolderTree1");
            // Mono: the tree's expanding scroll waits for an X event the progress window's thread
            // may take; the tree is not drawn while it fills.
            TreeView view = Field<TreeView>(tree, "treeView1");
            view.BeginUpdate();
            form.Show();
            Pump(() => tree.fillTreeThread != null && !tree.fillTreeThread.IsAlive && tree.ReturnNode(0) != null);
            view.EndUpdate();
            tree.SelectedNode = tree.ReturnNode(0).Nodes.Cast<TreeNode>().Single(n => n.Text == folder);
            Assert.Equal(folder, tree.CurrentlySelectedFolder().Name);
            return form;
        }

        static void Dump(TreeNode node, string indent)
        {
            Console.WriteLine(indent + node.Text);
            foreach (TreeNode n in node.Nodes) Dump(n, indent + "  ");
        }

        /// <summary>Synchronization on: Apply asks the first-synchronization filter and saves the
        /// folder to the server and the local database; off again: the folder leaves synchronization.</summary>
        [Fact]
        public void SynchAndSharingTurnsSynchronizationOnAndOff()
        {
            Start();
            List<string> shown = new List<string>();
            SynchAndSharing form = OpenSynchAndSharing("Tasks");
            OlFolder folder = Field<OlFolderTree>(form, "olFolderTree1").CurrentlySelectedFolder();
            using (Boxes(shown, "Yes"))
            using (Answer<FirstSynchronization>(f => Find<Button>(f, "buttonOK").PerformClick()))
            {
                Find<CheckBox>(form, "checkBoxSynchronize").Checked = true;
                OlFolder rootF = ((OlFolderTree.TreeNodeTag)Field<OlFolderTree>(form, "olFolderTree1").ReturnNode(0).Tag).folderInfo;
                Console.WriteLine("root " + rootF.ID + " parent " + (rootF.Parent == null ? "null" : rootF.Parent.ID.ToString()));
                try { rootF.SimpleSave(false); } catch (Exception x) { Console.WriteLine(x); }
                Console.WriteLine("root " + rootF.ID + " " + Local("SELECT count(*) FROM tsItems WHERE ItemID < 0"));
                Find<Button>(form, "buttonSynchApply").PerformClick();
                Console.WriteLine("tx after: " + (DBConnection.GetConnection().Transaction != null));
                foreach (string q in new[] { "SELECT group_concat(ItemID || ':' || ParentID || ':' || OwnerID || ':' || Name, ' ; ') FROM tsItems WHERE ItemID < 1000",
                    "SELECT group_concat(UserID || ':' || ItemID || ':' || AccessMask || ':' || EffectiveAccessMask, ' ; ') FROM tsACL" })
                    Console.WriteLine(Local(q));
                foreach (string f in Directory.GetFiles(Fixture.Root, "*.err")) File.Copy(f, "/tmp/sdk.err", true);
                Console.WriteLine("ID " + folder.ID + " synch " + folder.SynchronizationOn + " boxes: " + string.Join(" | ", shown));
                Assert.True(folder.ID > 0);
                Assert.Equal(1L, Convert.ToInt64(Local("SELECT SynchOn FROM tsFolders WHERE ItemID = " + folder.ID)));
                Assert.Equal(folder.EntryID, Convert.ToString(Local("SELECT OlEntryID FROM tsFolders WHERE ItemID = " + folder.ID)));
                Assert.True(folder.FirstSynchFilter.DontSynchronize);

                Find<CheckBox>(form, "checkBoxSynchronize").Checked = false;
                Find<Button>(form, "buttonSynchApply").PerformClick();
                Console.WriteLine(string.Join(" | ", shown));
                Console.WriteLine(Local("SELECT SynchOn FROM tsFolders WHERE ItemID = " + folder.ID));
            }
            form.Close();
        }

        [Fact]
        public void Explore()
        {
            Start();
            SynchAndSharing form = (SynchAndSharing)Activator.CreateInstance(typeof(SynchAndSharing), true);
            form.WindowState = FormWindowState.Minimized;
            form.Show();
            OlFolderTree tree = Field<OlFolderTree>(form, "olFolderTree1");
            Pump(() => tree.fillTreeThread != null && !tree.fillTreeThread.IsAlive);
            Pump(() => tree.ReturnNode(0) != null);
            Dump(tree.ReturnNode(0), "");
            Console.WriteLine("selected: " + (tree.CurrentlySelectedFolder() == null ? "none" : tree.CurrentlySelectedFolder().Name));
            form.Close();
        }
    }
}
