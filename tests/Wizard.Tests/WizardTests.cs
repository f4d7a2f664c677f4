using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DBProvider;
using Shared.Tests;
using TalleLix.Common;
using TalleLix.Init;
using TalleLix.Login;
using TeamServer.Client.OutlookItems;
using TeamServer.Client.SDK;
using TeamServer.Configuration;
using TeamServer.Data;
using TeamServer.Interfaces;
using Wizard;
using WizardSynchAndSharing;
using Xunit;
using static Shared.Tests.Forms;

namespace Wizard.Tests
{
    /// <summary>
    /// The server stand-in (ann, user 900, to share with) and the Outlook stand-in; this process is
    /// the Synchronizer on its first run (no login name).
    /// </summary>
    public class Fixture : StandInSession
    {
        public const string Root = "/tmp/Wizard.Tests";

        public Fixture() : base(Root)
        {
        }

        // The Synchronizer's folders are 029 OlFolders (OlFolderTree casts the private folder).
        protected override string ClassesConfig(string shipped)
        {
            return shipped.Replace("TeamServer.Client.SDK.TSFolder, TeamServer.Client.SDK", "TeamServer.Client.OutlookItems.OlFolder, TeamServer.Client.OutlookItems");
        }

        protected override void Prepare()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Root, "config"));
            OutlookHost.Host.Register(Path.Combine(Root, "Outlook"));
            TeamServer.Logger.TSLogger.Logger = new TeamServer.Logger.TSLogger(Root + "-logs");
        }

        protected override void ServerStarted()
        {
            // The Administrator named by his address, as users are on import.
            string server = "Data Source=" + Root + "/data/TeamServer.db";
            StandIn.Scalar(server, "UPDATE tsItems SET Name = ? WHERE ItemID = 100", "admin@example.com");
            StandIn.Scalar(server, "INSERT INTO tsMailAddresses (EntryID, ItemID, EAddress, Active) SELECT 800, PersonID, ?, 1 FROM tsUsers WHERE ItemID = 100", "admin@example.com");
            StandIn.AddUser(Root, 900, "ann", "Ann", "Lee", "ann@example.com", "pw");
        }
    }

    public class WizardTests : IClassFixture<Fixture>, IDisposable
    {
        readonly List<string> shown = new List<string>();
        readonly System.Windows.Forms.Timer closer = new System.Windows.Forms.Timer { Interval = 200, Enabled = true };

        public WizardTests()
        {
            // The texts of message boxes are kept and the boxes closed.
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            closer.Tick += (s, e) => Application.OpenForms.Cast<Form>().Where(f => f.GetType().DeclaringType == typeof(MessageBox))
                .ToList().ForEach(f => { shown.Add((string)f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f)); f.Close(); });
        }

        public void Dispose()
        {
            closer.Dispose();
        }




        /// <summary>First run: as Program.RunWizard does, the account wizard's first page is advanced
        /// in code; the sign-in dialog logs in and remembers the password, the local database is
        /// initialized, Finish ends the wizard and the Synchronizer finds the user and his database.
        /// The next start (Program.Main in a domain of its own, as the Outlook launcher runs it, with
        /// its start-up progress window) signs in with the remembered password.</summary>
        [Fact]
        public void AccountWizardSignsInAndTheNextStartSignsInWithTheRememberedPassword()
        {
            TSSession.CloseSession();
            OutShareSettings.LoginName = "";
            WizardPage page = new SynchronizerApp.Registration.Page1();
            WizardTemplate wizard = WizardTemplate.StartWizard(page);
            OutShareSettings.ConnectionMode = true;
            using (Answer<LoginForm>(f =>
            {
                Find<TextBox>(f, "c_tbLogin").Text = "admin@example.com";
                Find<TextBox>(f, "c_tbPassword").Text = "secret";
                Find<CheckBox>(f, "c_cb_RememberPsw").Checked = true;
                Find<Button>(f, "c_btnLogin").PerformClick();
            }))
                wizard.btnNext_Click(wizard, null);
            Assert.True(page.loginSuccess);
            Assert.Equal("admin@example.com", OutShareSettings.LoginName);
            Button next = Find<Button>(wizard, "btnNext");
            Assert.True(next.Enabled);
            wizard.btnNext_Click(wizard, null);
            Assert.Equal(DialogResult.OK, wizard.DialogResult);
            int userID = ((LocalDBAccess)new TSLocalDB()).GetUserID(OutShareSettings.LoginName);
            Assert.Equal(100, userID);
            Assert.True(LocalDBUtils.UserDBExists(userID));
            Assert.Equal(new string[0], shown);

            string bin = Path.GetDirectoryName(typeof(Fixture).Assembly.Location);
            AppDomain program = AppDomain.CreateDomain("OutshareSynchronizer", null, new AppDomainSetup { ApplicationBase = bin,
                ConfigurationFile = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile });
            program.DoCallBack(PrepareProgram);
            // The program's main thread starts with no synchronization context, as a process's does.
            Thread main = new Thread(() =>
            {
                SynchronizationContext.SetSynchronizationContext(null);
                program.ExecuteAssembly(Path.Combine(bin, "OutshareSynchronizer.exe"), new string[0]);
            });
            main.Start();
            try
            {
                Pump(() =>
                {
                    program.DoCallBack(ReportSignedIn);
                    return (bool)program.GetData("signedIn");
                });
            }
            finally
            {
                program.DoCallBack(SynchronizerApp.OshMainForm.Exit);
                Assert.True(main.Join(TimeSpan.FromMinutes(1)));
            }
        }

        /// <summary>A domain's registration (001 Account.Save, as the sign-up calls it) is refused by the
        /// server for want of a client access licence for its administrator, and no domain is made.</summary>
        [Fact]
        public void DomainRegistrationIsRefusedWithoutAClientAccessLicence()
        {
            TSSession.CloseSession();
            AccessControl.Account account = new AccessControl.Account { FName = "Bob", LName = "Stone", Email = "bob@acme.com",
                CompanyName = "Acme Corp", OwnLogin = "bob", Password = "bobpass", Answer = "blue", IsTrial = true };
            account.DomainName = account.GenerateDomainName(account.CompanyName, account.FName, account.LName);
            Assert.True(account.IsDomainNameUnique());
            Assert.Equal("No valid Client Access License found.", Assert.Throws<ApplicationLicenseVerificationFailedException>(() => account.Save()).Message);
            Assert.True(account.IsDomainNameUnique());
        }

        /// <summary>In the program's domain, as the launcher does: the Outlook stand-in, and the
        /// stand-in server's Remote.config.</summary>
        static void PrepareProgram()
        {
            OutlookHost.Host.Register(Path.Combine(Fixture.Root, "Outlook"));
            TeamServer.Configuration.TSCommon.ConfigDir = Fixture.Root;
        }

        /// <summary>Online, and the login dialog has taken the sign-in's result and closed.</summary>
        static void ReportSignedIn()
        {
            Form login = (Form)typeof(LoginForm).GetField("form", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            AppDomain.CurrentDomain.SetData("signedIn", TSSession.CurrentSession != null
                && TSSession.CurrentSession.ConnectionState == ConnectionStateEnum.Online && login != null && login.IsDisposed);
        }

        static void SignedInAndInitialized()
        {
            if (TSSession.CurrentSession == null || TSSession.CurrentSession.ConnectionState != ConnectionStateEnum.Connected)
            {
                TSSession.Connect("admin@example.com", "secret", ConnectionModeEnum.Online);
                Assert.True(Init.InitializeDatabase(TSSession.CurrentSession));
            }
            TSSession.CurrentSession.AttachThreadToSession();
        }

        /// <summary>The synchronisation and sharing wizard from its first page: the default folders are
        /// picked, the first-synchronization filters set, the named folder shared with the Outlook contact
        /// of that address (Read), and the folders saved; returns the folder's ID.</summary>
        static int ShareWithTheWizard(string folderName, string firstName, string email)
        {
            SignedInAndInitialized();
            OutlookProvider.ContactItem contact = (OutlookProvider.ContactItem)new OutlookProvider.Application().GetNamespace("MAPI")
                .GetDefaultFolder(OutlookProvider.OlDefaultFolders.olFolderContacts).Items.Add(OutlookProvider.OlItemType.olContactItem);
            contact.FirstName = firstName;
            contact.Email1Address = email;
            contact.Save();
            WizardTemplate wizard = WizardTemplate.StartWizard(WizardStart.GetFirstPage());
            wizard.Show();
            wizard.btnNext_Click(wizard, null);                          // -> folders (Page3)
            wizard.btnNext_Click(wizard, null);                          // -> first-synch filters
            wizard.btnNext_Click(wizard, null);                          // -> folders to share
            TreeView tree = Find<TreeView>(StaticOlFolderTree.TreeView, "treeView1");
            TreeNode node = tree.Nodes[0].Nodes.Cast<TreeNode>().Single(n => n.Text == folderName);
            node.Checked = true;
            OlFolder folder = ((TalleLix.SDK.OlFolderTree.TreeNodeTag)node.Tag).folderInfo;
            wizard.btnNext_Click(wizard, null);                          // -> users
            TalleLix.User.TalleLixUsersPane pane = StaticOlFolderTree.UsersPane;
            ListView users = Find<ListView>(pane, "c_userList");
            // The pane selects its source itself once loaded (SetSelected, posted); the contact is picked after.
            Pump(() => Find<ComboBox>(pane, "c_combo_userSource").Items.Count > 1 && Find<ComboBox>(pane, "c_combo_userSource").SelectedIndex >= 0);
            Find<ComboBox>(pane, "c_combo_userSource").SelectedIndex = 0;             // Outlook's contacts
            Pump(() => users.VirtualMode && Enumerable.Range(0, users.Items.Count).Any(i => users.Items[i] != null && users.Items[i].Text.StartsWith(firstName)));
            users.SelectedIndices.Add(Enumerable.Range(0, users.Items.Count).First(i => users.Items[i].Text.StartsWith(firstName)));
            Find<Button>(wizard, "Add").PerformClick();
            Assert.Equal(1, Find<ListBox>(wizard, "c_listContacts").Items.Count);
            wizard.btnNext_Click(wizard, null);                          // -> permissions
            Find<CheckBox>(wizard, "ch_Read").Checked = true;
            wizard.btnNext_Click(wizard, null);                          // -> selected folders
            wizard.btnNext_Click(wizard, null);                          // -> save
            Button next = Find<Button>(wizard, "btnNext");
            Pump(() => next.Enabled);
            int folderID = folder.ID;
            wizard.btnNext_Click(wizard, null);
            Assert.Equal(DialogResult.OK, wizard.DialogResult);
            return folderID;
        }

        /// <summary>The synchronisation and sharing wizard shares the calendar with ann (Read) and
        /// saves: on the server the calendar exists and ann may read it.</summary>
        [Fact]
        public void SynchAndSharingWizardPicksFoldersSharesTheCalendarWithAUserAndSaves()
        {
            try
            {
                int calendarID = ShareWithTheWizard("Calendar", "Ann", "ann@example.com");
                Assert.Equal(new string[0], shown);
                Assert.Equal(TSPermissions.Read, TSSession.CurrentSession.AccessControl.GetPermissions(900, calendarID, PermissionType.Access) & TSPermissions.Read);
            }
            finally
            {
                TSSession.CloseSession();   // while this test's message boxes are still answered (the users pane's)
            }
        }

        /// <summary>Sharing a folder with an address that is no user's would make a temporary user of it:
        /// the server refuses him for want of a client access licence, the wizard shows the server's
        /// message, and the server holds no user of that address.</summary>
        [Fact]
        public void SharingWithAnAddressThatIsNoUsersIsRefusedWithoutAClientAccessLicence()
        {
            string server = "Data Source=" + Fixture.Root + "/data/TeamServer.db";
            long users = Convert.ToInt64(StandIn.Scalar(server, "SELECT COUNT(*) FROM tsUsers"));
            try
            {
                ShareWithTheWizard("Contacts", "Zoe", "zoe@example.com");
                Assert.Equal(new[] { "No valid Client Access License found." }, shown);
            }
            finally
            {
                TSSession.CloseSession();
            }
            Assert.Equal(users, Convert.ToInt64(StandIn.Scalar(server, "SELECT COUNT(*) FROM tsUsers")));
            Assert.Equal(0L, Convert.ToInt64(StandIn.Scalar(server, "SELECT COUNT(*) FROM tsItems WHERE Name = ?", "zoe@example.com")));
        }
    }
}
