using System;
using System.Configuration;
using System.Data;
using TeamServer.Classes.Factory;
using Configuration = TeamServer.Client.Core.Configuration;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using DBProvider;
using TeamServer.Client.Core;
using TeamServer.Client.SDK;
using TeamServer.Client.Updates;
using TeamServer.Configuration;
using TeamServer.Data;
using TeamServer.Interfaces;
using Shared.Tests;
using Xunit;

namespace SDK.Tests
{
    public class SdkFixture : StandInSession
    {
        public const string Root = "/tmp/SDK.Tests";

        public SdkFixture() : base(Root)
        {
        }

        // The stand-in refuses to create users (no client access licence): the user the tests share with.
        protected override void ServerStarted()
        {
            StandIn.AddUser(Root, 900, "bob", "Bob", "Ray", null, "pw");
        }
    }

    public class SDKTests : IClassFixture<SdkFixture>
    {
        static TSSession Connect()
        {
            TSSession session = TSSession.Connect(@"TeamServer\Administrator", "secret", ConnectionModeEnum.Online);
            session.AttachThreadToSession();
            return session;
        }

        [Fact]
        public void AdministratorConnectsAndAWrongPasswordIsRefused()
        {
            Assert.Throws<AuthorizationException>(() => TSSession.Connect(@"TeamServer\Administrator", "wrong", ConnectionModeEnum.Online));
            TSSession session = Connect();
            Assert.Equal(ConnectionStateEnum.Online, session.ConnectionState);
            Assert.Equal(100, session.CurrentUserID);
            Assert.Equal(@"TeamServer\Administrator", session.CurrentUser.Login);
        }

        /// <summary>An item made by the bare constructor, which sets up no synchronization events.</summary>
        class BareItem : TSItem { }

        [Fact]
        public void AnItemWithoutSynchronizationEventsTakesAModifiedHandler()
        {
            SynchItemsEvent handler = (itemOld, itemNew, changes) => { };
            BareItem item = new BareItem();
            item.OnModified += handler;
            item.OnModified -= handler;
        }

        [Fact]
        public void TheClassListKeepsTheOutlookContactClass()
        {
            Assert.Equal(25, Connect().Classes.List()["OlContactItem"].ID);
        }

        /// <summary>An item made on the server (by another client) through the remote adapter of its class.</summary>
        static int ServerCreate(Class cls, int parentID, string name)
        {
            DataSet ds = ClassFactory.GetClassInfo(cls).DataSet;
            DataRow item = ds.Tables["tsItems"].NewRow();
            item["ItemID"] = -1; item["Revision"] = 1; item["ClassID"] = (int)cls; item["Name"] = name;
            item["ParentID"] = parentID; item["OwnerID"] = 100; item["DateModified"] = DateTime.Now;
            ds.Tables["tsItems"].Rows.Add(item);
            if (cls == Class.Folder)
            {
                DataRow folder = ds.Tables["tsFolders"].NewRow();
                folder["ItemID"] = -1; folder["Revision"] = 1; folder["SynchOn"] = true;
                ds.Tables["tsFolders"].Rows.Add(folder);
            }
            IItemAdapter adapter = (IItemAdapter)ClassFactory.GetRemoteDataAdapter(cls);
            return Convert.ToInt32(adapter.CreateItem(ds).Tables["tsItems"].Rows[0]["ItemID"]);
        }

        static object Local(string sql, params object[] values)
        {
            return StandIn.Scalar(TSSettingsEx.DbConnectionSettings.ConnectionString, sql, values);
        }

        /// <summary>One synchronisation, waited for through the session's synchronisation events.</summary>
        static void SynchronizeOnce()
        {
            ManualResetEvent done = new ManualResetEvent(false);
            Exception failure = null;
            TeamServer.Client.SDK.Synchronization.SynchEvent complete = () => done.Set();
            TeamServer.Client.SDK.Synchronization.SynchFailed failed = (id, e) => { failure = e; done.Set(); return false; };
            TSSession.SynchronizationEvents.OnSynchronizationComplete += complete;
            TSSession.SynchronizationEvents.OnSynchronizationFailed += failed;
            SynchronizationManager.SynchronizeOnce();
            // The synchroniser reports its end through this (UI) thread's messages, as in a program.
            DateTime end = DateTime.Now.AddMinutes(2);
            while (!done.WaitOne(100) && DateTime.Now < end)
                System.Windows.Forms.Application.DoEvents();
            bool finished = done.WaitOne(0);
            TSSession.SynchronizationEvents.OnSynchronizationComplete -= complete;
            TSSession.SynchronizationEvents.OnSynchronizationFailed -= failed;
            Assert.True(finished);
            Assert.Null(failure);
        }

        [Fact]
        public void ServerChangesReachTheLocalDatabaseAndLocalChangesTheServer()
        {
            TSSession session = Connect();
            Assert.Equal(502, session.RootFolder.PrivateFolderID);
            int folderID = ServerCreate(Class.Folder, 502, "Projects");
            int itemID = ServerCreate(Class.Item, folderID, "Plan");
            SynchronizeOnce();
            Assert.Equal("Projects", Local("SELECT Name FROM tsItems WHERE ItemID = ?", folderID));
            Assert.Equal("Plan", Local("SELECT Name FROM tsItems WHERE ItemID = ?", itemID));

            // The next synchronisation gives the folder the server's permissions; an item made in it
            // through the SDK reaches the server with the one after.
            SynchronizeOnce();
            TSFolder folder = session.RootFolder.PrivateFolder.Folders.GetByID(folderID);
            folder.Items.Add("Notes", (int)Class.Item).Item.Save();
            SynchronizeOnce();
            Assert.NotEqual(0, ((IItemAdapter)ClassFactory.GetRemoteDataAdapter(Class.Item)).Exists(folderID, "Notes", (int)Class.Item));
        }

        [Fact]
        public void GroupCreatedThroughAdministrationExistsOnTheServer()
        {
            TSSession session = Connect();
            TSUserGroup group = session.Administration.UserGroups.Add("Editors");
            Assert.True(group.ID > 0);
            Assert.True(TSUserGroup.Exists("Editors", session.Administration.ID));
        }

        [Fact]
        public void SettingAnEMailTypeDropsOnlyTheOtherAddressesOfThatType()
        {
            StandIn.AddUser(SdkFixture.Root, 910, "carl", "Carl", "Moe", "carl@example.com", "pw");
            StandIn.Scalar("Data Source=" + SdkFixture.Root + "/data/TeamServer.db",
                "INSERT INTO tsMailAddresses (EntryID, ItemID, EAddress, AddrType, Active) VALUES (1911, 1910, 'moe@example.com', 0, 1), (1912, 1910, 'home@example.com', 1, 1)");
            TSEMails mails = Connect().Administration.Users.GetByID(910).PersonalInfo.EMails;
            Assert.Equal(3, mails.Count);

            mails.Set(0, "new@example.com", "Carl", true);
            Assert.Equal(2, mails.Count);
            Assert.Equal("new@example.com", mails.GetByType(0)[0].EMailAddress);
            Assert.Equal("home@example.com", mails.GetByType(1)[0].EMailAddress);
        }

        [Fact]
        public void AFilterConditionOnABaseClassFieldTargetsTheBaseClass()
        {
            Connect();
            TeamServer.Utils.TSFilter filter = new TeamServer.Utils.TSFilter();
            filter.Add((int)Class.Folder, "Name", TeamServer.Utils.TSFilter.OperationsEnum.Equal, "Plan");
            Assert.Equal((int)Class.Item, filter.GenerateFilterArray()[0].ClassID);
        }

        [Fact]
        public void AdministratorGrantsAnotherUserReadOnAFolder()
        {
            TSSession session = Connect();
            int folderID = ServerCreate(Class.Folder, 502, "Shared");
            session.AccessControl.SetPermissions(900, folderID, TSPermissions.Read);
            Assert.Equal(TSPermissions.Read, session.AccessControl.GetPermissions(900, folderID, PermissionType.Access) & TSPermissions.Read);
        }

        /// <summary>
        /// An application's update check (006 Updater, the user's notification Notify) offers the updates the
        /// server has for it after the installed version (an upgrade of 1.0 to 2.0, which is also a full
        /// install of 2.0), and the one the user picks is saved for the updater.
        /// </summary>
        [Fact]
        public void UpdatesOfTheServerAreOfferedAndTheChoiceIsSaved()
        {
            Connect();
            Guid application = Guid.NewGuid();
            string server = "Data Source=" + SdkFixture.Root + "/data/TeamServer.db", folder = SdkFixture.Root + "/Planner";
            StandIn.Scalar(server, "INSERT INTO tsItems (ItemID, Revision, ClassID, OwnerID, ParentID, Name, DateCreated, Published, Deleted, LockedBy, Indelible)" +
                " VALUES (950, 1, 20, 100, 1, 'Planner', ?, 1, 0, 0, 0), (951, 1, 18, 100, 950, 'Planner 2.0', ?, 1, 0, 0, 0)", DateTime.Now.AddDays(-1), DateTime.Now);
            StandIn.Scalar(server, "INSERT INTO tsClientAppFolders (ItemID, AppGuid) VALUES (950, ?)", application.ToString());
            StandIn.Scalar(server, "INSERT INTO tsClientAppUpdates (ItemID, Revision, VersionInfo, Version, VersionAfter, SubVersion, Length) VALUES (951, 1, '2.0', 1, 2, '0', 1200)");
            string offered = null;
            Forms.Answer<Form>(form =>
            {
                offered = form.Text + ": " + Forms.Find<TextBox>(form, "tb_Upgrade").Text + " " + Forms.Find<TextBox>(form, "tb_Install").Text;
                Forms.Find<RadioButton>(form, "rb_Install").Checked = true;
                Forms.Find<Button>(form, "b_Install").PerformClick();
            });

            Assert.Equal(Updater.UPDATES_SELECTED, new Updater(application, "1.0", folder, Updater.NotifyTypesEnum.Notify).SelectUpdates());
            Assert.Equal("Select updates for Planner (1.0): 2.0 (1200bytes). 2.0 (1200bytes).", offered);
            Assert.Equal("951:1;", File.ReadAllText(folder + "/Update/" + application + ".sel"));
        }
    }
}
