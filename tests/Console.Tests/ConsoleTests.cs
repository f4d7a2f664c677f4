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
using static Shared.Tests.Forms;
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
            server = StandIn.Start(Root, "<DbProvider value=\"\"/>", out configuration,
                shipped => File.ReadAllText(Path.Combine(Path.GetDirectoryName(typeof(MainForm).Assembly.Location), "DomainAdminConsoleConfigs", "Classes.config")));
            // The stand-in refuses to create users (no client access licence): the users the tests need.
            StandIn.AddUser(Root, 900, "#900", "Ann", "Lee", "ann@example.com", "pw");
            StandIn.AddUser(Root, 910, "#910", "Bob", "Ray", "bob@example.com", "pw");
            StandIn.AddUser(Root, 920, "#920", "Cy", "Dee", "cy@example.com", "pw");
            StandIn.AddUser(Root, 930, "#930", "Dan", "Ode", "dan@example.com", "pw");
            TSSession.Initialize(Root);
            TeamServer.Logger.TSLogger.Logger = new TeamServer.Logger.TSLogger(Root + "/logs");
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
        readonly List<KeyValuePair<Type, Action<Form>>> queue = new List<KeyValuePair<Type, Action<Form>>>();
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
                    else if (queue.Count > 0 && queue[0].Key.IsInstanceOfType(form))
                    {
                        // The answer runs from the dialog's own message loop, so dialogs it opens
                        // are answered too.
                        done.Add(form);
                        Action<Form> answer = queue[0].Value;
                        queue.RemoveAt(0);
                        form.BeginInvoke(answer, form);
                    }
            };
        }

        public void Add<T>(Action<T> answer) where T : Form
        {
            queue.Add(new KeyValuePair<Type, Action<Form>>(typeof(T), f => answer((T)f)));
        }

        public bool Empty { get { return queue.Count == 0; } }

        public void Dispose()
        {
            timer.Dispose();
        }
    }

    public class ConsoleTests : IClassFixture<ConsoleFixture>, IDisposable
    {
        /// <summary>The stand-in's Administrator, a user of its domain TeamServer.</summary>
        const string Admin = @"TeamServer\Administrator";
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
            Pump(() => !MainForm.IsOnline() || ((TreeNode)Field(form, "Node_DepsAndUsers")).Tag is TSAccount);
        }

        [Fact]
        public void AdministratorSignsIn()
        {
            Start(Admin, "wrong", "secret");
            Assert.Equal(new[] { "Could not connect with give user name and/or password." }, answers.Messages);
            Assert.True(TSSession.CurrentSession.CurrentUser.IsAdministrator);
           
            object settings = typeof(MainForm).Assembly.GetType("DomainAdminConsole.Properties.Settings").GetProperty("Default").GetValue(null);
            Assert.Equal(Admin, settings.GetType().GetProperty("LastLogin").GetValue(settings));
            // He is listed among the domain's users (Everyone, the list shown first) with his name.
            Assert.Contains("Administrator", List("lv_users").Items.Cast<ListViewItem>().Select(i => i.Text));
        }

        [Fact]
        public void DepartmentsAreMadeRenamedAndDeleted()
        {
            Start(Admin, "secret");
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
            Start(Admin, "secret");
            Click("tsmi_domainList_newUserGroup_Click");
            // The list ends the label edit it began on the new row with the typed name.
            ListViewItem group = List("lv_departments").Items.Cast<ListViewItem>().Single(i => i.Text == "User group");
            Click("lv_departments_AfterLabelEdit", new LabelEditEventArgs(group.Index, "Editors"));
            TSAccount account = TSSession.CurrentSession.Administration;
            account.ReloadUserGroups();
            Assert.NotNull(account.UserGroups.Cast<TSUserGroup>().Single(g => g.Name == "Editors"));
            Assert.Contains("Everyone", account.UserGroups.Cast<TSUserGroup>().Select(g => g.Name));

            Click("tsmi_domainList_delete_Click");
            account.ReloadUserGroups();
            Assert.Equal(new[] { "Are you sure you want to delete the user group Editors?" }, answers.Messages);
            Assert.DoesNotContain("Editors", account.UserGroups.Cast<TSUserGroup>().Select(g => g.Name));
        }

        static string[] Outbox(string to)
        {
            string folder = Path.Combine(ConsoleFixture.Root, "data", "Outbox");
            return Directory.Exists(folder) ? Directory.GetFiles(folder).Select(File.ReadAllText).Where(m => m.StartsWith("To: " + to)).ToArray() : new string[0];
        }

        static TSUser User(string email)
        {
            return TSSession.CurrentSession.Administration.Users.Cast<TSUser>().Single(u => u.EMail == email);
        }

        static int ServerCount(string sql, params object[] values)
        {
            return Convert.ToInt32(StandIn.Scalar("Data Source=" + ConsoleFixture.Root + "/data/TeamServer.db", sql, values));
        }

        /// <summary>
        /// New User, after a user group was made and deleted in the same run: the server refuses the user
        /// for want of a client access licence, the dialog shows it and stays, and no user is left on the
        /// server or in the account's list.
        /// </summary>
        [Fact]
        public void NewUserIsRefusedWithoutAClientAccessLicence()
        {
            Start(Admin, "secret");
            Click("tsmi_domainList_newUserGroup_Click");
            Row("lv_departments", "User group");
            Click("lv_departments_SelectedIndexChanged", EventArgs.Empty);
            Click("tsmi_domainList_delete_Click");
            int users = ServerCount("SELECT COUNT(*) FROM tsItems WHERE ClassID IN (6, 10)");
            answers.Add<NewUserDialog>(d =>
            {
                foreach (string[] field in new[] { new[] { "tb_email", "eve@example.com" }, new[] { "tb_first_name", "Eve" }, new[] { "tb_last_name", "Poe" },
                    new[] { "tb_password", "pw" }, new[] { "tb_confirm", "pw" } })
                    Find<TextBox>(d, field[0]).Text = field[1];
                Find<Button>(d, "b_ok").PerformClick();
                Assert.True(d.Visible);
                Find<Button>(d, "b_cancel").PerformClick();
            });
            Click("addUserNewToolStripMenuItem_Click");
            Assert.Equal("No valid Client Access License found.", answers.Messages.Last());
            Assert.Equal(users, ServerCount("SELECT COUNT(*) FROM tsItems WHERE ClassID IN (6, 10)"));
            Assert.DoesNotContain("eve@example.com", TSSession.CurrentSession.Administration.Users.Cast<TSUser>().Select(u => u.EMail));
            Assert.False(form.IsDisposed);
        }

        [Fact]
        public void UsersAreNotDisabledWithoutAClientAccessLicenceAndGetNewPasswordsByMail()
        {
            Start(Admin, "secret");
            Row("lv_users", "Ann Lee");
            Click("tsmi_user_disableUser_Click");
            Assert.Equal(new[] { "No valid Client Access License found." }, answers.Messages);
            TSSession.CurrentSession.Administration.ReloadUsers();
            Assert.False(User("ann@example.com").Disabled);

            Answer<ResetPasswordDialog>("b_ok", "tb_password", "new", "tb_confirm", "new");
            Click("tsmi_user_resetPassword_Click");
            Assert.Single(Outbox("ann@example.com"));
        }

        [Fact]
        public void NonAdministratorIsRefused()
        {
            Start("bob@example.com", "pw");
            Assert.Equal(new[] { "Only administrators are allowed to use Service Account Administration Console." }, answers.Messages);
            Assert.False(MainForm.IsOnline());
        }

        [Fact]
        public void UserIsDeleted()
        {
            Start(Admin, "secret");
            Row("lv_users", "Dan Ode");
            Click("tsmi_user_deleteUser_Click");
            Assert.Equal(new[] { "Are you sure you want to delete the user Dan Ode?" }, answers.Messages);
            Assert.Equal(0, ServerCount("SELECT COUNT(*) FROM tsItems WHERE ItemID IN (930, 1930)"));
            Assert.DoesNotContain("Dan Ode", List("lv_users").Items.Cast<ListViewItem>().Select(i => i.Text));
        }

        /// <summary>A department made in the console takes a user through its Add User button, and gives him up.</summary>
        [Fact]
        public void DepartmentTakesAUser()
        {
            Start(Admin, "secret");
            Answer<DepartmentDetailsDialog>("b_ok", "tb_name", "Support");
            Click("newDepartmentToolStripMenuItem_Click");
            Row("lv_departments", "Support");
            Click("lv_departments_SelectedIndexChanged", EventArgs.Empty);
            answers.Add<AddUserToDepartmentDialog>(d =>
            {
                DataGridView all = Find<DataGridView>(d, "dgv_allUsers");
                int row = all.Rows.Cast<DataGridViewRow>().Single(r => Convert.ToString(r.Cells[2].Value) == "Cy Dee").Index;
                d.GetType().GetMethod("dgv_allUsers_CellClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(d, new object[] { all, new DataGridViewCellEventArgs(0, row) });
                Find<Button>(d, "b_add").PerformClick();
            });
            Click("b_users_add_Click");
            TSAccount support = TSSession.CurrentSession.Administration.Departments["Support"];
            Assert.Contains(920, support.UserGroups.Cast<TSUserGroup>().SelectMany(g => g.Users.Cast<TSUser>()).Select(u => u.ID));

            Row("lv_users", "Cy Dee");
            Click("tsmi_user_removeFromDepartment_Click");
            Assert.Empty(answers.Messages.Where(m => !m.StartsWith("Are you sure")));
        }

        /// <summary>The domain's web settings are stored and read back.</summary>
        [Fact]
        public void WebSettingsAreStored()
        {
            Start(Admin, "secret");
            answers.Add<WebSettingsDialog>(d =>
            {
                Find<NumericUpDown>(d, "nud_validity").Value = 14;
                Find<Button>(d, "b_ok").PerformClick();
            });
            Click("webSettingsToolStripMenuItem_Click");
            answers.Add<WebSettingsDialog>(d =>
            {
                Assert.Equal(14, Find<NumericUpDown>(d, "nud_validity").Value);
                d.Close();
            });
            Click("webSettingsToolStripMenuItem_Click");
            Assert.Empty(answers.Messages);
        }

        [Fact]
        public void UserDetailsAreShownOnEveryTabTheirChangeRefusedAndThePasswordSent()
        {
            Start(Admin, "secret");
            Row("lv_users", "Cy Dee");
            answers.Add<UserDetailsViewDialog>(d =>
            {
                TabControl tabs = Find<TabControl>(d, "tabControl1");
                // Without a licence (the stand-in has none) the licences tab cannot be read: it says so, and the dialog goes on.
                for (int i = tabs.TabCount - 1; i >= 0; i--)
                    try { tabs.SelectedIndex = i; }
                    catch (Exception e) { answers.Messages.Add(tabs.TabPages[i].Text + ": " + e.Message); }
                Find<TextBox>(d, "tb_occupation").Text = "Sales";
                Find<TextBox>(d, "tb_im_address").Text = "cy.dee";
                Find<Button>(d, "b_send_psw").PerformClick();
                Find<Button>(d, "b_ok").PerformClick();
                Assert.True(d.Visible);
                Find<Button>(d, "b_cancel").PerformClick();
            });
            Click("tsmi_user_openToolStripMenuItem_Click");
            Pump(() => !Application.OpenForms.OfType<UserDetailsViewDialog>().Any());
            Assert.Single(Outbox("cy@example.com"));
            Assert.Equal(new[] { "Invalid dataset passed as a parameter", "Cy Dee\r\nThe password was sent to cy@example.com.",
                "An error occured while saving the user.\r\nNo valid Client Access License found." }, answers.Messages);
        }

        [Fact]
        public void PublicFoldersAreMadeRenamedMovedSharedAndDeleted()
        {
            Start(Admin, "secret");
            TreeNode root = NewFolders("Docs", "Archive");
            ListViewItem docs = Row("lv_data", "Docs");
            Click("lv_data_AfterLabelEdit", new LabelEditEventArgs(docs.Index, "Papers"));
            Assert.Equal("Papers", ((TSFolder)docs.Tag).Name);
            Click("tsmi_data_cut_Click");
            Select(root, "Archive");
            Click("tsmi_data_paste_Click");
            TSFolder archive = (TSFolder)Tree.SelectedNode.Tag;
            archive.ReloadFolders();
            Assert.Equal("Papers", archive.Folders[0].Name);
            // Just the folder cut from the list leaves its place in the tree.
            Assert.Same(Tree, root.TreeView);
            Assert.Equal(new[] { "Archive" }, root.Nodes.Cast<TreeNode>().Select(n => n.Text));

            Tree.SelectedNode = root;
            Pump(() => true);
            Row("lv_data", "Archive");
            string[] permissions = null;
            answers.Add<FolderPermissionsDialog>(d =>
            {
                permissions = Find<DataGridView>(d, "c_gridPermissions").Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[0].Value).ToArray();
                Find<Button>(d, "b_ok").PerformClick();
            });
            Click("tsmi_data_permissions_Click");
            Assert.Equal(new[] { "Read", "Modify", "Create", "Modify Own", "Delete", "Delete Own", "Set Permissions (Department)",
                "Set Permissions (Service Account)", "Set Web Access" }, permissions);
            Click("tsmi_data_delete_Click");
            TSFolder folder = TSSession.CurrentSession.RootFolder.PublicFolder;
            folder.ReloadFolders();
            Assert.Equal(0, folder.Folders.Count);
            Assert.Equal(new[] { "Are you sure you want to delete the folder Archive?" }, answers.Messages);
        }

        /// <summary>
        /// An Outlook item of the class in the folder, as the Synchronizer puts it on the server (through
        /// its class's remote adapter): its row in the items table and the class's (whose columns carry
        /// their tables' aliases: A7_Subject ...), locked by lockedBy (0: by no one).
        /// </summary>
        static void OutlookItem(int classID, string table, string subject, int parentID, int lockedBy)
        {
            System.Data.DataSet ds = TeamServer.Classes.Factory.ClassFactory.GetClassInfo(classID).DataSet;
            foreach (System.Data.DataTable t in new[] { "tsItems", table }.Select(t => ds.Tables[t]))
            {
                System.Data.DataRow row = t.NewRow();
                foreach (System.Data.DataColumn column in t.Columns)
                    if (column.ColumnName.EndsWith("ItemID") || column.ColumnName.EndsWith("Revision") || column.ColumnName.EndsWith("Subject"))
                        row[column] = column.ColumnName.EndsWith("ItemID") ? -1 : column.ColumnName.EndsWith("Revision") ? (object)1 : subject;
                t.Rows.Add(row);
            }
            System.Data.DataRow item = ds.Tables["tsItems"].Rows[0];
            item["ClassID"] = classID; item["Name"] = subject; item["ParentID"] = parentID; item["OwnerID"] = 100; item["DateModified"] = DateTime.Now;
            item["LockedBy"] = lockedBy;
            ((TeamServer.Interfaces.IItemAdapter)TeamServer.Classes.Factory.ClassFactory.GetRemoteDataAdapter(classID)).CreateItem(ds);
        }

        /// <summary>
        /// Outlook items the Synchronizer put into a public folder (a contact, and a mail left locked by the
        /// Administrator) are renamed, copied into another folder and unlocked from the console's list, on
        /// the server through the items' adapters there (the console keeps no database); an item gone from
        /// the server meanwhile is not renamed.
        /// </summary>
        [Fact]
        public void OutlookItemsAreRenamedCopiedAndUnlocked()
        {
            Start(Admin, "secret");
            TreeNode root = NewFolders("Items", "Archive");
            TSFolder folder = (TSFolder)Row("lv_data", "Items").Tag, archive = (TSFolder)Row("lv_data", "Archive").Tag;
            OutlookItem(25, "tsOlContactItem", "Eve", folder.ID, 0);
            OutlookItem(23, "tsOlMailItem", "Hello", folder.ID, 100);
            Select(root, "Items");

            Click("lv_data_AfterLabelEdit", new LabelEditEventArgs(Row("lv_data", "Eve").Index, "Eva"));
            Assert.Equal(1, ServerCount("SELECT COUNT(*) FROM tsOlItem WHERE Subject = ? AND ItemID IN (SELECT ItemID FROM tsItems WHERE ParentID = ?)", "Eva", folder.ID));
            Row("lv_data", "Hello");
            Click("tsmi_data_unlock_Click");
            Assert.Equal(0, ServerCount("SELECT COUNT(*) FROM tsItems WHERE ParentID = ? AND LockedBy <> 0", folder.ID));
            Assert.Equal(new[] { "Eva/", "Hello/" }, List("lv_data").Items.Cast<ListViewItem>().Select(i => i.Text + "/" + i.SubItems[2].Text).OrderBy(t => t));

            Row("lv_data", "Hello");
            Click("tsmi_data_copy_Click");
            Select(root, "Archive");
            Click("tsmi_data_paste_Click");
            Assert.Equal(new[] { "Hello" }, List("lv_data").Items.Cast<ListViewItem>().Select(i => i.Text));
            Assert.Equal(1, ServerCount("SELECT COUNT(*) FROM tsItems WHERE ParentID = ? AND ClassID = ?", archive.ID, 23));
            Assert.Empty(answers.Messages);

            // The copy, deleted on the server meanwhile, is not renamed: the console says so.
            TeamServer.Classes.TSItem.DeleteItem(((TSItemHeader)Row("lv_data", "Hello").Tag).ID);
            Click("lv_data_AfterLabelEdit", new LabelEditEventArgs(Row("lv_data", "Hello").Index, "Gone"));
            Assert.StartsWith("Could not rename the item.", Assert.Single(answers.Messages));
            DeleteFolders(root, "Items", "Archive");
        }

        [Fact]
        public void PublicFolderIsCopiedAndPasted()
        {
            Start(Admin, "secret");
            TreeNode root = NewFolders("Docs", "Archive");
            Row("lv_data", "Docs");
            Click("tsmi_data_copy_Click");
            Select(root, "Archive");
            Click("tsmi_data_paste_Click");
            TSFolder archive = (TSFolder)Tree.SelectedNode.Tag;
            archive.ReloadFolders();
            Assert.Equal("Docs", archive.Folders[0].Name);
            Assert.NotEqual(((TSFolder)root.Nodes.Cast<TreeNode>().Single(n => n.Text == "Docs").Tag).ID, archive.Folders[0].ID);
            Assert.Empty(answers.Messages);
            DeleteFolders(root, "Docs", "Archive");
        }

        /// <summary>
        /// Deleting the last folder of the tree from the tree's selection (Board/Plans, Board then the
        /// last): the node before it is selected, and no error is shown.
        /// </summary>
        [Fact]
        public void LastFolderOfTheTreeIsDeletedFromTheTree()
        {
            Start(Admin, "secret");
            TreeNode board = Select(NewFolders("Board"), "Board");
            Answer<NewFolderDialog>("b_ok", "tb_name", "Plans");
            Click("tsmi_data_newFolder_Click");
            Select(board, "Plans");
            Click("tsmi_data_delete_Click");
            Assert.Same(board, Tree.SelectedNode);
            Click("tsmi_data_delete_Click");
            Assert.NotNull(Tree.SelectedNode);
            Assert.Equal(new[] { "Are you sure you want to delete the folder Plans?", "Are you sure you want to delete the folder Board?" }, answers.Messages);
        }

        /// <summary>Public folders made through the New Folder dialog under the Public Folders node, which is returned.</summary>
        TreeNode NewFolders(params string[] names)
        {
            TreeNode root = (TreeNode)Field(form, "Node_PublicFolders");
            Tree.SelectedNode = root;
            Pump(() => true);
            foreach (string name in names)
            {
                Answer<NewFolderDialog>("b_ok", "tb_name", name);
                Click("tsmi_data_newFolder_Click");
            }
            return root;
        }

        void DeleteFolders(TreeNode root, params string[] names)
        {
            Tree.SelectedNode = root;
            Pump(() => true);
            foreach (string name in names)
            {
                Row("lv_data", name);
                Click("tsmi_data_delete_Click");
            }
        }

        [Fact]
        public void WebAccessLinksAreListedSentUpdatedAndDeleted()
        {
            Start(Admin, "secret");
            TreeNode root = NewFolders("Site");
            int linkID = Convert.ToInt32(TSExternalAccess.CreateLink(((TSFolder)Row("lv_data", "Site").Tag).ID,
                TSSession.CurrentSession.CurrentUserID, DateTime.Now.AddDays(5)).Rows[0]["EntryID"]);
            DateTime expires = DateTime.Today.AddDays(9);
            answers.Add<ExternalLinkManagementDialog>(d =>
            {
                DataGridViewRow row = Find<DataGridView>(d, "dgv_externalLinks").Rows[0];
                Assert.Equal(new object[] { "Site", "Active" }, new[] { row.Cells["ItemName"].Value, row.Cells["Status"].Value });
                Assert.IsAssignableFrom<System.Drawing.Image>(row.Cells["Type"].Value);
                answers.Add<SetWebAcc.SendURL>(u =>
                {
                    Assert.Equal(row.Cells["URL"].Value, Find<TextBox>(u, "tb_url").Text);
                    Find<Button>(u, "b_cancel").PerformClick();
                });
                Find<Button>(d, "b_sendLink").PerformClick();
                Find<DateTimePicker>(d, "dtp_expirationDate").Value = expires;
                Find<Button>(d, "b_updateExpiration").PerformClick();
                Assert.Equal(expires, Convert.ToDateTime(TSExternalAccess.GetLinkByID(linkID).Rows[0]["ExpirationDate"]));
                Find<Button>(d, "b_deleteURL").PerformClick();
                Assert.Equal(0, TSExternalAccess.GetLinkByID(linkID).Rows.Count);
                Find<Button>(d, "b_close").PerformClick();
            });
            Click("manageWebAccessToolStripMenuItem_Click");
            Assert.Equal(new[] { "Do you want to delete the web access link to Site ?" }, answers.Messages);
            DeleteFolders(root, "Site");
        }

        /// <summary>
        /// A recursive import of the directory stand-in's OU Staff reaches each of its three users, the
        /// server refuses each for want of a client access licence, the console shows why, and the import
        /// returns; the OU's progress window is not the one each user's import closes.
        /// </summary>
        [Fact]
        public void OrganizationalUnitIsImportedRecursively()
        {
            string bin = Path.GetDirectoryName(typeof(ConsoleTests).Assembly.Location), ldap = Path.Combine(ConsoleFixture.Root, "ldap");
            Process slapd = Process.Start(new ProcessStartInfo("bash", Path.Combine(bin, "../stubs/ActiveDirectory/start.sh") + " " + ldap)
                { UseShellExecute = false, RedirectStandardOutput = true });
            string domain = slapd.StandardOutput.ReadToEnd().Trim();
            slapd.WaitForExit();
            try
            {
                Start(Admin, "secret");
                answers.Add<DomainAdminShared.Dialogs.ImportUsersDialog>(d =>
                {
                    // As a user would, starts once the Outlook contacts tab has loaded (its progress window closed).
                    System.Windows.Forms.Timer wait = new System.Windows.Forms.Timer { Interval = 100, Enabled = true };
                    wait.Tick += delegate
                    {
                        if (Application.OpenForms.OfType<TalleLix.Common.Progress>().Any(f => f.Visible))
                            return;
                        wait.Dispose();
                        TabPage directory = Find<TabPage>(d, "tp_active_directory");
                        ((TabControl)directory.Parent).SelectedTab = directory;
                        Find<TextBox>(d, "tb_domain").Text = domain;
                        Find<Button>(d, "b_connect").PerformClick();
                        Find<CheckBox>(d, "chb_recursive").Checked = true;
                        TreeView tree = Find<TreeView>(d, "trv_domain_users");
                        tree.SelectedNode = tree.Nodes.Cast<TreeNode>().Single(n => n.Text.StartsWith("Staff"));
                        Find<Button>(d, "b_import_domain_users").PerformClick();
                        Find<Button>(d, "b_close").PerformClick();
                    };
                });
                Click("importUsersToolStripMenuItem_Click");
                TSSession.CurrentSession.Administration.ReloadUsers();
                int imported = TSSession.CurrentSession.Administration.Users.Cast<TSUser>().Count(u => new[] { "alee", "bstone", "cdiaz" }.Contains(u.Login));
                Assert.Equal(0, imported);
                Assert.Equal(3, answers.Messages.Count(m => m.Contains("No valid Client Access License found.")));
            }
            finally
            {
                Process.GetProcessById(int.Parse(File.ReadAllText(ldap + "/slapd.pid").Trim())).Kill();
            }
        }

        [Fact]
        public void LicencesAreShownAndActivationIsRefused()
        {
            Start(Admin, "secret");
            Select((TreeNode)Field(form, "Node_Domain"), "Licenses");
            Assert.True(Find<Panel>(form, "p_licenses").Visible);
            answers.Add<ActivateLicenseDialog>(d =>
            {
                Find<TextBox>(d, "tb_order").Text = "ORDER-1";
                Find<Button>(d, "b_activate").PerformClick();
                Assert.True(d.Visible);
                Find<Button>(d, "b_cancel").PerformClick();
            });
            Click("b_os_reactivate_Click");
            Assert.Equal(new[] { "Licence activation is not available on this server." }, answers.Messages);
        }

        [Fact]
        public void CompanyDetailsAreSaved()
        {
            Start(Admin, "secret");
            answers.Add<CompanyDetailsDialog>(d =>
            {
                Find<TextBox>(d, "tb_company_name").Text = "Example Ltd";
                Find<TextBox>(d, "tb_email").Text = "office@example.com";
                Find<CheckBox>(d, "chb_allow_self_disable").Checked = true;
                Find<Button>(d, "b_ok").PerformClick();
            });
            Click("companyDetailsToolStripMenuItem_Click");
            TSAccount account = TSSession.CurrentSession.Administration;
            account.Refresh();
            Assert.Equal("Example Ltd", TSSession.CurrentSession.Company.Name);
            Assert.True(TSSession.CurrentSession.AccountSettings.AllowSelfDisable);
            form.Dispose();
            TSSession.CloseSession();
            Start(Admin, "secret");
            string email = null;
            answers.Add<CompanyDetailsDialog>(d =>
            {
                email = Find<TextBox>(d, "tb_email").Text;
                Find<Button>(d, "b_cancel").PerformClick();
            });
            Click("companyDetailsToolStripMenuItem_Click");
            Assert.Equal("office@example.com", email);
            Assert.Empty(answers.Messages);
        }

        /// <summary>The size limit ticked in Company Details is stored and shown again; unticked, it is cleared.</summary>
        [Fact]
        public void SizeLimitIsStoredAndCleared()
        {
            foreach (bool restricted in new[] { true, false })
            {
                Start(Admin, "secret");
                answers.Add<CompanyDetailsDialog>(d =>
                {
                    Find<CheckBox>(d, "chb_size_restricted").Checked = restricted;
                    Find<NumericUpDown>(d, "nud_size").Value = 500;
                    Find<Button>(d, "b_ok").PerformClick();
                    // Refused, the dialog stays with its message.
                    if (d.Visible)
                        d.Close();
                });
                Click("companyDetailsToolStripMenuItem_Click");
                form.Dispose();
                TSSession.CloseSession();
                Start(Admin, "secret");
                object[] shown = null;
                answers.Add<CompanyDetailsDialog>(d =>
                {
                    shown = new object[] { Find<CheckBox>(d, "chb_size_restricted").Checked, Find<NumericUpDown>(d, "nud_size").Value };
                    Find<Button>(d, "b_cancel").PerformClick();
                });
                Click("companyDetailsToolStripMenuItem_Click");
                form.Dispose();
                TSSession.CloseSession();
                Assert.Equal(new object[] { restricted, restricted ? 500m : 0m }, shown);
            }
            Assert.Empty(answers.Messages);
        }

        [Fact]
        public void TransferInvitationIsMailedAndTransferRequestIsRefused()
        {
            Start(Admin, "secret");
            answers.Add<DomainTransferDialog>(d =>
            {
                Find<TextBox>(d, "tb_email").Text = "dan@other.com";
                Find<Button>(d, "b_invite").PerformClick();
                Find<TextBox>(d, "tb_target").Text = "Other";
                Find<Button>(d, "b_request").PerformClick();
                Find<Button>(d, "b_close").PerformClick();
            });
            Click("domainTransferToolStripMenuItem_Click");
            Assert.Equal("The invitation was sent to dan@other.com.", answers.Messages[0]);
            Assert.StartsWith("Transfers between domains are not served", answers.Messages[1]);
            Assert.Single(Outbox("dan@other.com"));
        }

        /// <summary>A department made through New Department, selected in the tree.</summary>
        TSAccount NewDepartment(string name)
        {
            Answer<DepartmentDetailsDialog>("b_ok", "tb_name", name);
            Click("newDepartmentToolStripMenuItem_Click");
            return (TSAccount)Select((TreeNode)Field(form, "Node_DepsAndUsers"), name).Tag;
        }

        /// <summary>Edit > Add User > Existing on the selected department, ticking these users.</summary>
        void AddExisting(params string[] names)
        {
            answers.Add<AddUserToDepartmentDialog>(d =>
            {
                DataGridView all = Find<DataGridView>(d, "dgv_allUsers");
                foreach (string name in names)
                    d.GetType().GetMethod("dgv_allUsers_CellClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(d, new object[] { all,
                        new DataGridViewCellEventArgs(0, all.Rows.Cast<DataGridViewRow>().Single(r => Convert.ToString(r.Cells[2].Value) == name).Index) });
                Find<Button>(d, "b_add").PerformClick();
            });
            Click("addUserExistingToolStripMenuItem_Click");
        }

        /// <summary>After a group of a department was deleted, users are still added to the department.</summary>
        [Fact]
        public void UsersAreAddedToADepartmentAfterOneOfItsGroupsWasDeleted()
        {
            Start(Admin, "secret");
            TSAccount department = NewDepartment("Sales EU");
            Click("tsmi_domainList_newUserGroup_Click");
            Row("lv_departments", "User group");
            Click("lv_departments_SelectedIndexChanged", EventArgs.Empty);
            Click("tsmi_domainList_delete_Click");
            Select((TreeNode)Field(form, "Node_DepsAndUsers"), "Sales EU");
            AddExisting("Ann Lee", "Bob Ray");
            Assert.Empty(answers.Messages.Where(m => !m.StartsWith("Are you sure")));
            Assert.Equal(2, ServerCount("SELECT COUNT(*) FROM tsUserInGroups WHERE UserID IN (900, 910) AND GroupID = ?",
                department.UserGroups.GetByType(TSUserGroup.GroupTypesEnum.Users).ID));
            Click("tsmi_domain_deleteDepartment_Click");
        }

        /// <summary>
        /// Users added through Edit > Add User > Existing leave the department by Remove from Department,
        /// chosen in the department's own list and in the domain's list on the department's row.
        /// </summary>
        [Fact]
        public void DepartmentMembersAreRemoved()
        {
            Start(Admin, "secret");
            TSAccount department = NewDepartment("Service");
            AddExisting("Ann Lee", "Cy Dee");
            Row("lv_users", "Ann Lee");
            Click("tsmi_user_removeFromDepartment_Click");
            Tree.SelectedNode = (TreeNode)Field(form, "Node_DepsAndUsers");
            Pump(() => true);
            Row("lv_departments", "Service");
            Click("lv_departments_SelectedIndexChanged", EventArgs.Empty);
            Row("lv_users", "Cy Dee");
            Click("tsmi_user_removeFromDepartment_Click");
            Assert.Equal(0, ServerCount("SELECT COUNT(*) FROM tsUserInGroups WHERE UserID IN (900, 920) AND GroupID IN (SELECT ItemID FROM tsItems WHERE ParentID = ?)", department.ID));
            Assert.Empty(answers.Messages.Where(m => !m.StartsWith("Are you sure")));
            Select((TreeNode)Field(form, "Node_DepsAndUsers"), "Service");
            Click("tsmi_domain_deleteDepartment_Click");
        }

        /// <summary>View User Permissions ticks Read on a public folder the user may read.</summary>
        [Fact]
        public void ReadOnAPublicFolderIsTicked()
        {
            Start(Admin, "secret");
            TreeNode root = NewFolders("Notes");
            StandIn.Scalar("Data Source=" + ConsoleFixture.Root + "/data/TeamServer.db", "INSERT INTO tsACL (ItemID, UserID, AccessMask, EffectiveAccessMask, DenyAccessMask, AccountID)" +
                " VALUES (?, 910, 1, 1, 0, 1)", ((TSFolder)Row("lv_data", "Notes").Tag).ID);
            Tree.SelectedNode = (TreeNode)Field(form, "Node_DepsAndUsers");
            Pump(() => true);
            Row("lv_users", "Bob Ray");
            string[] ticked = null;
            answers.Add<UserDetailsViewDialog>(d =>
            {
                ticked = Find<DataGridView>(d, "c_gridPermissions").Rows.Cast<DataGridViewRow>().Where(r => Convert.ToBoolean(r.Cells[1].Value)).Select(r => (string)r.Cells[0].Value).ToArray();
                Find<Button>(d, "b_cancel").PerformClick();
            });
            Click("tsmi_user_viewPermissions_Click");
            Assert.Equal(new[] { "Read" }, ticked);
            DeleteFolders(root, "Notes");
        }
    }
}
