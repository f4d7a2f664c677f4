using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DomainAdminShared.Dialogs;
using TalleLix.User;
using TeamServer.Client.SDK;
using TeamServer.Configuration;
using Shared.Tests;
using static Shared.Tests.Forms;
using Xunit;

namespace User.Tests
{
    /// <summary>
    /// The server stand-in on a free port for this process as the admin console (online, without a
    /// local database), signed in as Administrator; the Outlook stand-in registered in-process.
    /// </summary>
    public class Fixture : IDisposable
    {
        public const string Root = "/tmp/User.Tests";
        readonly Process server;

        public Fixture()
        {
            if (Directory.Exists(Root))
                Directory.Delete(Root, true);
            OutlookHost.Host.Register(Path.Combine(Root, "Outlook"));
            TeamServer.Logger.TSLogger.Logger = new TeamServer.Logger.TSLogger(Root);
            TeamServer.Client.Core.Configuration configuration;
            server = StandIn.Start(Root, "<DbProvider value=\"\"/>", out configuration);
            // The stand-in refuses to create users (no client access licence): the user a folder is shared with.
            StandIn.AddUser(Root, 900, "gina", "Gina", "", null, "pw");
            TSSession.Initialize(Root);
            TSSession.SetApplicationData(Guid.NewGuid(), "1.0");
            TSSession.Connect(@"TeamServer\Administrator", "secret", ConnectionModeEnum.Online).AttachThreadToSession();
        }

        /// <summary>The session is left open: closing it would tell the panes of the closed dialogs
        /// (still subscribed to the session's static event) to reload.</summary>
        public void Dispose()
        {
            server.Kill();
            server.WaitForExit();
        }
    }

    public class UserTests : IClassFixture<Fixture>, IDisposable
    {
        readonly List<string> shown = new List<string>();
        readonly System.Windows.Forms.Timer closer = new System.Windows.Forms.Timer { Interval = 200, Enabled = true };

        /// <summary>Message boxes are kept and closed.</summary>
        public UserTests()
        {
            closer.Tick += (s, e) => Application.OpenForms.Cast<Form>().Where(f => f.GetType().DeclaringType == typeof(MessageBox))
                .ToList().ForEach(f => { shown.Add((string)f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f)); f.Close(); });
        }

        public void Dispose()
        {
            closer.Dispose();
        }

        static object Call(object target, string method, params object[] args)
        {
            return target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, args);
        }

        static T Field<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
        }

        /// <summary>Contacts of these names in Outlook's default contacts folder, for one case; they are deleted after it.</summary>
        static List<OutlookProvider.ContactItem> AddContacts(IEnumerable<string> names)
        {
            OutlookProvider.MAPIFolder folder = new OutlookProvider.Application().GetNamespace("MAPI").GetDefaultFolder(OutlookProvider.OlDefaultFolders.olFolderContacts);
            List<OutlookProvider.ContactItem> added = new List<OutlookProvider.ContactItem>();
            foreach (string name in names)
            {
                OutlookProvider.ContactItem contact = (OutlookProvider.ContactItem)folder.Items.Add(OutlookProvider.OlItemType.olContactItem);
                contact.FirstName = name.Split(' ')[0];
                contact.LastName = name.Split(' ')[1];
                contact.Save();
                added.Add(contact);
            }
            return added;
        }

        /// <summary>Typing the name of the first contact of the (virtual, ascending) Outlook list selects it, with no error.</summary>
        [Fact]
        public void TypingTheFirstContactsNameSelectsIt()
        {
            List<OutlookProvider.ContactItem> added = AddContacts(new[] { "Adam Ant", "Bea Bold" });
            try
            {
                using (ImportUsersDialog dialog = new ImportUsersDialog())
                {
                    dialog.Show();
                    ListView contacts = Find<ListView>(dialog, "c_userList");
                    Pump(() => contacts.Items.Count >= 2);
                    Find<TextBox>(dialog, "c_tbTypeSearch").Text = "Adam Ant";
                    Assert.Empty(shown);
                    Assert.Equal(new[] { 0 }, contacts.SelectedIndices.Cast<int>());
                }
            }
            finally
            {
                added.ForEach(c => c.Delete());
            }
        }

        /// <summary>In a contacts folder of one contact, typing its name selects it, with no error.</summary>
        [Fact]
        public void TypingTheOnlyContactsNameSelectsIt()
        {
            OutlookProvider.MAPIFolder few = new OutlookProvider.Application().GetNamespace("MAPI").GetDefaultFolder(OutlookProvider.OlDefaultFolders.olFolderContacts)
                .Folders.Add("Few", OutlookProvider.OlDefaultFolders.olFolderContacts);
            OutlookProvider.ContactItem contact = (OutlookProvider.ContactItem)few.Items.Add(OutlookProvider.OlItemType.olContactItem);
            contact.FirstName = "Cy";
            contact.LastName = "Cole";
            contact.Save();
            try
            {
                using (ImportUsersDialog dialog = new ImportUsersDialog())
                {
                    dialog.Show();
                    ComboBox source = Find<ComboBox>(dialog, "c_combo_userSource");
                    Pump(() => source.Items.Cast<object>().Any(i => i.ToString().Trim() == "Few"));
                    source.SelectedIndex = source.Items.Cast<object>().ToList().FindIndex(i => i.ToString().Trim() == "Few");
                    ListView contacts = Find<ListView>(dialog, "c_userList");
                    Pump(() => contacts.Items.Count == 1);
                    Find<TextBox>(dialog, "c_tbTypeSearch").Text = "Cy Cole";
                    Assert.Empty(shown);
                    Assert.Equal(new[] { 0 }, contacts.SelectedIndices.Cast<int>());
                }
            }
            finally
            {
                few.Delete();
            }
        }

        /// <summary>The last contact is selected, then the list re-sorted by name: its row, out of view, is not drawn
        /// again, and the picker still reads the contact now in it.</summary>
        [Fact]
        public void AContactSelectedOutOfViewIsRead()
        {
            List<OutlookProvider.ContactItem> added = AddContacts(Enumerable.Range(10, 30).Select(i => "Ann Row" + i));
            try
            {
                using (ImportUsersDialog dialog = new ImportUsersDialog())
                {
                    dialog.Show();
                    ListView contacts = Find<ListView>(dialog, "c_userList");
                    Pump(() => contacts.Items.Count >= 30);
                    contacts.SelectedIndices.Add(contacts.Items.Count - 1);
                    TalleLixUsersPane pane = Field<TalleLixUsersPane>(dialog, "userPane");
                    Call(pane, "c_userList_ColumnClick", null, new ColumnClickEventArgs(0));
                    Application.DoEvents();
                    Assert.Equal("Ann Row10", pane.SelectedContacts.Single().Name);
                }
            }
            finally
            {
                added.ForEach(c => c.Delete());
            }
        }

        /// <summary>The contact picker with its import button opens the import dialog; the skip and
        /// domain dialogs open and give their answers.</summary>
        [Fact]
        public void FormsOpen()
        {
            List<string> opened = new List<string>();
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 1500, Enabled = true };
            timer.Tick += (s, e) =>
            {
                Form top = Application.OpenForms.Cast<Form>().Last();
                opened.Add(top.GetType().Name);
                if (top is SelectContactForm_withImport && opened.Count == 1)
                    top.BeginInvoke(new Action(() => top.Controls.Find("b_importUsers", true).Cast<Button>().Single().PerformClick()));
                else if (top is SkipDlg)
                    top.Controls.Find("c_btnSkipAll", true).Cast<Button>().Single().PerformClick();
                else
                    top.Close();
            };
            Assert.Null(SelectContactForm_withImport.SelectContacts(null, true, true, TalleLixUsersPane.ViewType.view_both));
            Assert.Equal(new[] { "SelectContactForm_withImport", "ImportUsersDialog", "SelectContactForm_withImport" }, opened);
            Assert.Equal(DialogResult.No, SkipDlg.Show(null, "Skip?"));
            using (DomainConnectFailedDialog dialog = new DomainConnectFailedDialog("example.com"))
            {
                Assert.Equal(DialogResult.Cancel, dialog.ShowDialog());
                Assert.Null(dialog.Domain);
            }
            timer.Dispose();
        }
    
        /// <summary>An Outlook contact picked on the Outlook tab is imported: the server refuses the user for
        /// want of a client access licence, the dialog shows it and lists no imported user.</summary>
        [Fact]
        public void OutlookContactImportIsRefusedWithoutAClientAccessLicence()
        {
            OutlookProvider.NameSpace ns = new OutlookProvider.Application().GetNamespace("MAPI");
            OutlookProvider.ContactItem contact = (OutlookProvider.ContactItem)ns.GetDefaultFolder(OutlookProvider.OlDefaultFolders.olFolderContacts).Items.Add(OutlookProvider.OlItemType.olContactItem);
            contact.FirstName = "Eve";
            contact.LastName = "Hart";
            contact.Email1Address = "eve@example.com";
            contact.Save();
            using (ImportUsersDialog dialog = new ImportUsersDialog())
            {
                dialog.Show();
                ListView contacts = dialog.Controls.Find("c_userList", true).Cast<ListView>().Single();
                Pump(() => contacts.Items.Count == 1);
                contacts.SelectedIndices.Add(0);
                Application.DoEvents();
                Call(dialog, "b_import_outlook_contact_Click", null, EventArgs.Empty);
                Pump(() => shown.Count == 1);
                Assert.Equal("No valid Client Access License found.", shown[0]);
                Assert.Empty(Field<ListView>(dialog, "lv_imported_users").Items);
                TSSession.CurrentSession.Administration.ReloadUsers();
                Assert.Null(TSSession.CurrentSession.Administration.Users["eve@example.com"]);
            }
        }
    
        /// <summary>On a calendar (the sharing pane's free/busy row first) a fuller right drops
        /// free/busy and keeps the read right it needs; free/busy alone is reported with the folder's view right.</summary>
        [Fact]
        public void PermissionListKeepsFreeBusyApartFromFullerRightsOnACalendar()
        {
            using (Form form = new Form())
            {
                PermissionList list = new PermissionList();
                form.Controls.Add(list);
                form.Show();
                list.Initialize(new[] { new PermissionList.PermissionListEntry("View Free/Busy", TSPermissions.ViewFreeBusy),
                    new PermissionList.PermissionListEntry(TSPermissions.Read), new PermissionList.PermissionListEntry(TSPermissions.Modify) },
                    (int)TSPermissions.ViewFreeBusy, 0);
                Call(list, "c_gridPermissions_CellClick", null, new DataGridViewCellEventArgs(1, 2));
                Assert.Equal(TSPermissions.Read | TSPermissions.Modify, (TSPermissions)list.AllowPermissions);
                Call(list, "c_gridPermissions_CellClick", null, new DataGridViewCellEventArgs(1, 0));
                Assert.Equal(TSPermissions.ViewFreeBusy | TSPermissions.View, (TSPermissions)list.AllowPermissions);
            }
        }
    
        /// <summary>The sharing pane opened on a folder lists who it is shared with and their rights, as the server has them.</summary>
        [Fact]
        public void SharingPaneListsTheUsersAFolderIsSharedWith()
        {
            TSSession.CurrentSession.AccessControl.SetPermissions(900, 501, TSPermissions.Read | TSPermissions.Modify);
            using (Form form = new Form())
            {
                SharingUsersPane pane = new SharingUsersPane();
                form.Controls.Add(pane);
                form.Show();
                pane.Initialize(new TeamServer.Client.OutlookItems.OlFolder(501));
                ListViewItem item = pane.c_listUsers.Items.Cast<ListViewItem>().Single();
                Assert.Equal(new[] { "Gina", @"R\M" }, new[] { item.Text, item.SubItems[1].Text });
                Assert.Equal(TSPermissions.Read | TSPermissions.Modify, ((TeamServer.Client.OutlookItems.Contact)pane.Contacts[item.Tag]).Permissions);
            }
        }

        /// <summary>Inherit checked for one user, then for another, then unchecked for the first: the
        /// first gets his own rights back, not those the second had.</summary>
        [Fact]
        public void UncheckingInheritGivesTheUserHisOwnRightsBack()
        {
            TSSession.CurrentSession.AccessControl.SetPermissions(900, 501, TSPermissions.Read | TSPermissions.Modify);
            using (Form form = new Form())
            {
                SharingUsersPane pane = new SharingUsersPane();
                form.Controls.Add(pane);
                form.Show();
                pane.Initialize(new TeamServer.Client.OutlookItems.OlFolder(501));
                pane.SetUser(TSSession.CurrentSession.CurrentUser, TSPermissions.Read, TSPermissions.None);
                CheckBox inherit = Field<CheckBox>(pane, "c_cb_inherit");
                ListViewItem gina = pane.c_listUsers.Items.Cast<ListViewItem>().Single(i => i.Text == "Gina");
                ListViewItem other = pane.c_listUsers.Items.Cast<ListViewItem>().Single(i => i != gina);
                Action<ListViewItem, bool> inheritFor = (item, on) =>
                {
                    pane.c_listUsers.SelectedItems.Clear();
                    item.Selected = true;
                    inherit.Checked = on;
                };
                inheritFor(gina, true);
                inheritFor(other, true);
                inheritFor(gina, false);
                Assert.Equal(TSPermissions.Read | TSPermissions.Modify, ((TeamServer.Client.OutlookItems.Contact)pane.Contacts[gina.Tag]).Permissions);
            }
        }
    }
}
