using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using DBProvider;
using TalleLix.Common;
using TalleLix.Login;
using TeamServer.Client.SDK;
using TeamServer.Configuration;
using Shared.Tests;
using Xunit;
using static Shared.Tests.Forms;
using Configuration = TeamServer.Client.Core.Configuration;

namespace Login.Tests
{
    /// <summary>
    /// The stand-in and this process as the Synchronizer with its local database (StandInSession);
    /// the user's folders (XDG_CONFIG_HOME) below Root. The Administrator is named by his address
    /// admin@example.com (as users are named by their addresses on import); user 900
    /// (ann@example.com) is the one who forgets her password; user 910 (cy@example.com) is named "#910"
    /// as the console names the users it makes; user 920 (di@example.com) loses the server.
    /// </summary>
    public class LoginFixture : StandInSession
    {
        public const string Root = "/tmp/Login.Tests";

        public LoginFixture() : base(Root)
        {
        }

        protected override void Prepare()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Root, "config"));
        }

        protected override void ServerStarted()
        {
            // The Administrator named by his address, as users are on import.
            string server = "Data Source=" + Root + "/data/TeamServer.db";
            StandIn.Scalar(server, "UPDATE tsItems SET Name = ? WHERE ItemID = 100", "admin@example.com");
            StandIn.Scalar(server, "INSERT INTO tsMailAddresses (EntryID, ItemID, EAddress, Active) SELECT 800, PersonID, ?, 1 FROM tsUsers WHERE ItemID = 100", "admin@example.com");
            StandIn.AddUser(Root, 900, "ann", "Ann", "Lee", "ann@example.com", "pw");
            StandIn.AddUser(Root, 910, "#910", "Cy", "Dee", "cy@example.com", "pw");
            StandIn.AddUser(Root, 920, "di", "Di", "Fay", "di@example.com", "pw");
        }
    }

    public class LoginTests : IClassFixture<LoginFixture>, IDisposable
    {
        readonly List<string> shown = new List<string>();
        static readonly ResourceManager strings = new ResourceManager("TalleLix.Login.resources", typeof(LoginForm).Assembly);
        readonly System.Windows.Forms.Timer closer = new System.Windows.Forms.Timer { Interval = 200, Enabled = true };
        readonly LoginFixture fixture;

        public LoginTests(LoginFixture fixture)
        {
            this.fixture = fixture;
            // The forms' background workers report back to this thread, through its message loop;
            // the texts of message boxes are kept and the boxes closed.
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            closer.Tick += (s, e) => Application.OpenForms.Cast<Form>().Where(f => f.GetType().DeclaringType == typeof(MessageBox))
                .ToList().ForEach(f => { shown.Add((string)f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f)); f.Close(); });
            TSSession.CloseSession();
            OutShareSettings.LoginName = "admin@example.com";
            OutShareSettings.RememberPassword = false;
        }

        public void Dispose()
        {
            closer.Dispose();
        }



        static LoginForm Type(string password)
        {
            Assert.Equal(LoginForm.Connecting, LoginForm.Connect());
            LoginForm form = Application.OpenForms.OfType<LoginForm>().Single();
            Find<TextBox>(form, "c_tbPassword").Text = password;
            return form;
        }

        /// <summary>Signs in, remembers the password (encrypted in synch.bin), and signs in with it alone.</summary>
        [Fact]
        public void AdministratorLogsInAndTheRememberedPasswordLogsInAgain()
        {
            File.Delete(Path.Combine(OutShareSettings.UserDir, "synch.bin"));
            LoginForm form = Type("secret");
            Find<CheckBox>(form, "c_cb_RememberPsw").Checked = true;
            Find<Button>(form, "c_btnLogin").PerformClick();
            Pump(() => form.IsDisposed);
            Assert.Equal(DialogResult.OK, form.DialogResult);
            Assert.Equal(100, TSSession.CurrentSession.CurrentUserID);
            Assert.DoesNotContain("secret", File.ReadAllText(Path.Combine(OutShareSettings.UserDir, "synch.bin")));

            TSSession.CloseSession();
            Assert.Equal(LoginForm.Connecting, LoginForm.Connect());
            Pump(() => TSSession.CurrentSession != null);
            Assert.Equal(100, TSSession.CurrentSession.CurrentUserID);
            Assert.Empty(shown);
        }

        /// <summary>A user named "#910" signs in with his address: the login kept for his next start is
        /// one the login form takes, and that start signs him in.</summary>
        [Fact]
        public void AUsersNextStartSignsInWithTheLoginKept()
        {
            OutShareSettings.LoginName = "cy@example.com";
            LoginForm form = Type("pw");
            Find<Button>(form, "c_btnLogin").PerformClick();
            Pump(() => form.IsDisposed);
            Assert.Equal("cy@example.com", OutShareSettings.LoginName);

            TSSession.CloseSession();
            form = Type("pw");
            Find<Button>(form, "c_btnLogin").PerformClick();
            Pump(() => form.IsDisposed);
            Assert.Equal(910, TSSession.CurrentSession.CurrentUserID);
            Assert.Empty(shown);
            TSSession.CloseSession();
        }

        [Fact]
        public void WrongPasswordIsToldAndClearedAndTheFormStays()
        {
            LoginForm form = Type("wrong");
            Find<Button>(form, "c_btnLogin").PerformClick();
            Pump(() => shown.Count == 1);
            Assert.Equal(strings.GetString("WRN_UNAUTHORIZEDLOGIN"), shown[0]);
            Assert.Equal("", Find<TextBox>(form, "c_tbPassword").Text);
            Assert.True(form.Visible);
            Assert.Null(TSSession.CurrentSession);
            form.Close();
        }

        /// <summary>Forgot your password? &gt; Send: the dialog (modal, as the login form opens it)
        /// mails a new password and stays, offering Log In, which closes it with OK.</summary>
        [Fact]
        public void SendPasswordMailsANewPasswordToTheUsersAddressAndOffersToLogIn()
        {
            string outbox = Path.Combine(LoginFixture.Root, "data", "Outbox");
            ForgetPswForm form = new ForgetPswForm(null, false);
            Button ok = Find<Button>(form, "c_btn_OK");
            string beforeSend = null;
            string[] afterSend = null;
            using (Answer<ForgetPswForm>(f =>
            {
                beforeSend = ok.Text;
                Find<TextBox>(f, "c_tbLogin").Text = "ann";
                ok.PerformClick();
            }))
            using (System.Windows.Forms.Timer logIn = new System.Windows.Forms.Timer { Interval = 200, Enabled = true })
            {
                // Log In is clicked a tick after the sent message was answered, once the send has
                // finished, as a user would.
                logIn.Tick += (s, e) =>
                {
                    if (afterSend != null)
                        ok.PerformClick();
                    else if (shown.Count == 1)
                        afterSend = new[] { ok.Text, shown[0], form.Visible.ToString() };
                };
                Assert.Equal(DialogResult.OK, form.ShowDialog());
            }
            Assert.Equal("Send", beforeSend);
            Assert.Equal(new[] { "Log In", strings.GetString("FPF_PASSWORSENT"), "True" }, afterSend);
            string mail = File.ReadAllText(Directory.GetFiles(outbox, "*.eml").Single());
            Assert.Contains("To: ann@example.com", mail);
            Assert.Contains("Your password: ", mail);
            Assert.Contains("ann@example.com", Find<Label>(form, "c_lblGreeting2").Text);
            form.Dispose();
        }

        /// <summary>Signed in with "Try to reconnect", the session goes offline when a call finds the
        /// stand-in stopped, and its monitor (every ReconnectionPeriod minutes, here at once) signs in
        /// again when the stand-in is back.</summary>
        [Fact]
        public void StoppedServerSendsTheSessionOfflineAndItsReturnBringsItBackOnline()
        {
            OutShareSettings.TryToReconnect = true;
            OutShareSettings.ReconnectionPeriod = 0;
            OutShareSettings.LoginName = "di@example.com";
            LoginForm form = Type("pw");
            Find<Button>(form, "c_btnLogin").PerformClick();
            Pump(() => form.IsDisposed);
            fixture.Server(false);
            try
            {
                Assert.Throws<TeamServer.Interfaces.ConnectionException>(() => new TeamServer.ClientAdapters.FolderAdapterStub().GetRootFolderID());
                Assert.Equal(ConnectionStateEnum.Offline, TSSession.CurrentSession.ConnectionState);
            }
            finally
            {
                fixture.Server(true);
            }
            Pump(() => TSSession.CurrentSession.ConnectionState == ConnectionStateEnum.Online);
            TSSession.CloseSession();
        }
    }
}
