using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DomainAdminConsole;
using DomainAdminConsole.Dialogs;
using Shared.Tests;
using TeamServer.Client.SDK;
using Xunit;
using Configuration = TeamServer.Client.Core.Configuration;

namespace Console.Tests
{
    /// <summary>
    /// The server stand-in on a free port (its Remote.config in Root) for this process as the console:
    /// the client core is set up on it before MainForm's init points the settings at the console's own
    /// DomainAdminConsoleConfigs.
    /// </summary>
    public class ConsoleFixture : IDisposable
    {
        public const string Root = "/tmp/Console.Tests";
        readonly Process server;

        public ConsoleFixture()
        {
            if (Directory.Exists(Root))
                Directory.Delete(Root, true);
            Configuration configuration;
            server = StandIn.Start(Root, "<DbProvider value=\"\"/>", out configuration);
            TSSession.Initialize(Root);
            TeamServer.Logger.TSLogger.Logger = new TeamServer.Logger.TSLogger("/tmp/console/logs");
        }

        public void Dispose()
        {
            TSSession.CloseSession();
            server.Kill();
            server.WaitForExit();
        }
    }

    /// <summary>
    /// Answers the modal dialogs the console opens, on its own message loop: each queued answer takes
    /// the next dialog of its type; message boxes are recorded and closed with OK/Yes (or No when told).
    /// </summary>
    public class Answers : IDisposable
    {
        readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100, Enabled = true };
        readonly List<Func<Form, bool>> queue = new List<Func<Form, bool>>();
        readonly HashSet<Form> done = new HashSet<Form>();
        public readonly List<string> Messages = new List<string>();
        public string Button = "Yes";

        public Answers()
        {
            timer.Tick += delegate
            {
                done.RemoveWhere(f => !f.Visible);
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.Modal && !done.Contains(f)).ToList())
                    if (form.GetType().DeclaringType == typeof(MessageBox))
                    {
                        done.Add(form);
                        Messages.Add((string)form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form));
                        Button button = form.Controls.OfType<Button>().FirstOrDefault(b => b.Text.Replace("&", "") == Button)
                            ?? form.Controls.OfType<Button>().First(b => b.Text.Replace("&", "") == "OK");
                        button.PerformClick();
                    }
                    else if (queue.Count > 0 && queue[0](form))
                    {
                        done.Add(form);
                        queue.RemoveAt(0);
                    }
            };
        }

        public void Add<T>(Action<T> answer) where T : Form
        {
            queue.Add(f => { if (!(f is T)) return false; answer((T)f); return true; });
        }

        public bool Empty { get { return queue.Count == 0; } }

        public void Dispose()
        {
            timer.Dispose();
        }
    }

    public class ConsoleTests : IClassFixture<ConsoleFixture>, IDisposable
    {
        readonly Answers answers = new Answers();
        MainForm form;

        public ConsoleTests()
        {
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            TSSession.CloseSession();
        }

        public void Dispose()
        {
            if (form != null)
                form.Dispose();
            answers.Dispose();
        }

        public static T Find<T>(Control form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true).Single();
        }

        static object Field(object target, string name)
        {
            return target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
        }

        /// <summary>Runs a handler of the window as its menu or button would (or with the given event).</summary>
        void Click(string handler, EventArgs e = null)
        {
            typeof(MainForm).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, e ?? EventArgs.Empty });
            Pump(() => answers.Empty);
        }

        TreeView Tree { get { return Find<TreeView>(form, "tv_main"); } }

        /// <summary>Selects the tree node with this text below the node (as the user clicks it).</summary>
        TreeNode Select(TreeNode parent, string text)
        {
            parent.Expand();
            TreeNode node = parent.Nodes.Cast<TreeNode>().Single(n => n.Text == text);
            Tree.SelectedNode = node;
            Click("tv_main_NodeMouseClick", new TreeNodeMouseClickEventArgs(node, MouseButtons.Right, 1, 0, 0));
            return node;
        }

        /// <summary>Fills a dialog's text boxes (name, text pairs) and clicks its button.</summary>
        void Answer<T>(string button, params string[] fields) where T : Form
        {
            answers.Add<T>(d =>
            {
                for (int i = 0; i < fields.Length; i += 2)
                    Find<TextBox>(d, fields[i]).Text = fields[i + 1];
                Find<Button>(d, button).PerformClick();
            });
        }

        /// <summary>Runs the message loop until done (or a minute passed).</summary>
        static void Pump(Func<bool> done)
        {
            DateTime end = DateTime.Now.AddMinutes(1);
            do
            {
                Application.DoEvents();
                Thread.Sleep(20);
            } while (!done() && DateTime.Now < end);
            Assert.True(done());
        }

        /// <summary>Starts the console's window for the login, signing in through its sign-in dialog.</summary>
        void Start(string login, params string[] passwords)
        {
            foreach (string password in passwords)
                answers.Add<ConnectDialog>(d =>
                {
                    Find<TextBox>(d, "tb_password").Text = password;
                    Find<Button>(d, password == null ? "b_cancel" : "b_ok").PerformClick();
                });
            form = new MainForm(login);
            form.Show();
            Pump(() => answers.Empty && Field(form, "Node_DepsAndUsers") != null);
            Pump(() => TSSession.CurrentSession == null || ((TreeNode)Field(form, "Node_DepsAndUsers")).Tag is TSAccount);
        }

        [Fact]
        public void AdministratorSignsIn()
        {
            Start("Administrator", "wrong", "secret");
            Assert.Equal(new[] { "Could not connect with give user name and/or password." }, answers.Messages);
            Assert.True(TSSession.CurrentSession.CurrentUser.IsAdministrator);
           
            object settings = typeof(MainForm).Assembly.GetType("DomainAdminConsole.Properties.Settings").GetProperty("Default").GetValue(null);
            Assert.Equal("Administrator", settings.GetType().GetProperty("LastLogin").GetValue(settings));
        }

        [Fact]
        public void DepartmentsAreMadeRenamedAndDeleted()
        {
            Start("Administrator", "secret");
            TreeNode users = (TreeNode)Field(form, "Node_DepsAndUsers");
            Answer<DepartmentDetailsDialog>("b_ok", "tb_name", "Sales", "tb_description", "Sells");
            Click("newDepartmentToolStripMenuItem_Click");
            TreeNode node = Select(users, "Sales");
            Answer<DepartmentDetailsDialog>("b_ok", "tb_description", "Sells more");
            Click("propertiesDepartmentToolStripMenuItem_Click");
            Click("tv_main_AfterLabelEdit", new NodeLabelEditEventArgs(node, "Marketing"));
            TSAccount account = TSSession.CurrentSession.Administration;
            account.ReloadDepartments();
            Assert.Equal("Sells more", account.Departments["Marketing"].Description);

            Click("tsmi_domain_deleteDepartment_Click");
            account.ReloadDepartments();
            Assert.Equal(0, account.Departments.Count);
            Assert.Empty(answers.Messages.Where(m => !m.StartsWith("Are you sure")));
        }

        ListView List(string name) { return Find<ListView>(form, name); }

        /// <summary>Selects the row with this text in a list of the window.</summary>
        ListViewItem Row(string list, string text)
        {
            ListViewItem item = List(list).Items.Cast<ListViewItem>().Single(i => i.Text == text);
            List(list).SelectedItems.Clear();
            item.Selected = true;
            Pump(() => true);
            return item;
        }

        [Fact]
        public void UserGroupsAreMadeRenamedAndDeleted()
        {
            Start("Administrator", "secret");
            Click("tsmi_domainList_newUserGroup_Click");
            ListViewItem group = Row("lv_departments", "User group");
            Click("lv_departments_AfterLabelEdit", new LabelEditEventArgs(group.Index, "Editors"));
            TSAccount account = TSSession.CurrentSession.Administration;
            account.ReloadUserGroups();
            Assert.NotNull(account.UserGroups.Cast<TSUserGroup>().Single(g => g.Name == "Editors"));

            Click("tsmi_domainList_delete_Click");
            account.ReloadUserGroups();
            Assert.Equal(new[] { "Are you sure you want to delete the user group Editors?" }, answers.Messages);
            Assert.DoesNotContain("Editors", account.UserGroups.Cast<TSUserGroup>().Select(g => g.Name));
        }
    }
}
