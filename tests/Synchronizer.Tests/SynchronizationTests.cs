using System;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using SynchronizerApp;
using TalleLix.Common;
using TalleLix.Init;
using TeamServer.Classes.Factory;
using TeamServer.Client.OutlookItems;
using TeamServer.Client.OutlookItems.OlData;
using TeamServer.Configuration;
using TeamServer.Data;
using TeamServer.Interfaces;
using Xunit;
using static Shared.Tests.Forms;
using Outlook = OutlookProvider;

namespace Synchronizer.Tests
{
    /// <summary>
    /// Synchronization both ways on the fixture of SynchronizerTests: Outlook items the Synchronizer
    /// did not see, items renumbered by their upload, server-side items, folders and changes.
    /// </summary>
    public partial class SynchronizerTests
    {
        /// <summary>A contact made in another user's Outlook, read as his Synchronizer reads it
        /// (OlContactItem from the Outlook item), for the given folder.</summary>
        static OlContactItem OtherUsersContact(int folderID, string firstName, string lastName, string email)
        {
            Outlook.MAPIFolder contacts = OdSession.OlNS.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderContacts);
            Outlook.ContactItem contact = (Outlook.ContactItem)contacts.Items.Add(Outlook.OlItemType.olContactItem);
            contact.FirstName = firstName; contact.LastName = lastName; contact.Email1Address = email;
            contact.Save();
            OdSession.Instance.ImportItem(contact.EntryID, contacts.StoreID);
            OlContactItem item = new OlContactItem(OdSession.Instance.GetOdItemFromID(contact.EntryID, contacts.StoreID), contact, firstName + " " + lastName, folderID);
            contact.Delete();
            return item;
        }

        /// <summary>The contact as another user's Synchronizer uploads it into the folder.</summary>
        static int ServerContact(int folderID, string firstName, string lastName, string email = null)
        {
            DataSet ds = OtherUsersContact(folderID, firstName, lastName, email).DataSet;
            return Convert.ToInt32(((IItemAdapter)ClassFactory.GetRemoteDataAdapter(25)).CreateItem(ds).Tables["tsItems"].Rows[0]["ItemID"]);
        }

        /// <summary>Another user's Outlook change of the server's contact, as his Synchronizer sends it.</summary>
        static void ServerChange(int id, int folderID, string firstName, string lastName, string email)
        {
            DataSet ds = OtherUsersContact(folderID, firstName, lastName, email).DataSet;
            ds.Tables["tsItems"].Rows[0]["ItemID"] = id;
            ((IItemAdapter)ClassFactory.GetRemoteDataAdapter(25)).Update(ds);
        }

        static Outlook.ContactItem NewOutlookContact(string lastName)
        {
            Outlook.ContactItem contact = (Outlook.ContactItem)TeamFolder().Items.Add(Outlook.OlItemType.olContactItem);
            contact.LastName = lastName;
            contact.Save();
            return contact;
        }

        /// <summary>A contact saved while the Synchronizer did not see it is found by the folder's
        /// resend, on the resend threads the started Synchronizer enables.</summary>
        [Fact]
        public void ContactOutlookSavedUnseenIsSentByTheFoldersResend()
        {
            Start();
            OlDataEvents.ItemAdded -= new OlDataEvents.ItemHandler(OlEventsHandler.OnItemAdded);
            Outlook.ContactItem contact;
            try
            {
                contact = NewOutlookContact("Cole");
            }
            finally
            {
                OlDataEvents.ItemAdded += new OlDataEvents.ItemHandler(OlEventsHandler.OnItemAdded);
            }
            Assert.Null(OlItem.GetItem(contact.EntryID, TeamFolder().StoreID));
            // The resend the program asks for a synchronized folder (OdSession.AddFoldersToEvents).
            using (DBConnection conn = DBConnection.CreateConnection())
                OlResend.Resend(team, OlFolder.GetFolder(team, conn).ConstructResendFilter());
            Pump(() => OlItem.GetItem(contact.EntryID, TeamFolder().StoreID) != null);
            Synchronize(() => new RemoteOutShare().SynchronizeAll());
            Assert.Equal(1L, Convert.ToInt64(Server("SELECT COUNT(*) FROM tsOlContactItem WHERE LastName = ?", "Cole")));
        }

        /// <summary>After its upload the contact has its server ID in every local table: Outlook's copy
        /// is found under it, and an edit in Outlook changes that item, here and on the server, instead of
        /// making another.</summary>
        [Fact]
        public void UploadedContactKeepsItsServerIdForOutlooksEdits()
        {
            Start();
            Outlook.ContactItem contact = NewOutlookContact("Hart");
            Pump(() => OlItem.GetItem(contact.EntryID, TeamFolder().StoreID) != null);
            Synchronize(() => new RemoteOutShare().SynchronizeAll());
            int serverID = Convert.ToInt32(Server("SELECT ItemID FROM tsOlContactItem WHERE LastName = ?", "Hart"));
            Assert.Equal(serverID, OlItem.GetItem(contact.EntryID, TeamFolder().StoreID).ItemID);

            // The Synchronizer takes an Outlook change by its modification time, in whole seconds.
            System.Threading.Thread.Sleep(1100);
            contact.Email1Address = "hart@example.org";
            contact.Save();
            Pump(() => "hart@example.org".Equals(Local("SELECT Email1Address FROM tsOlContactItem WHERE ItemID = ?", serverID)));
            Assert.Equal(1L, Convert.ToInt64(Local("SELECT COUNT(*) FROM tsOlContactItem WHERE LastName = ?", "Hart")));
            Synchronize(() => new RemoteOutShare().SynchronizeAll());
            Assert.Equal("hart@example.org", Server("SELECT Email1Address FROM tsOlContactItem WHERE ItemID = ?", serverID));
            Assert.Equal(1L, Convert.ToInt64(Server("SELECT COUNT(*) FROM tsOlContactItem WHERE LastName = ?", "Hart")));
        }

        /// <summary>A public folder made on the server as the console's New Folder makes it (saved again with its
        /// folder type).</summary>
        static int ConsoleFolder(string name)
        {
            TeamServer.Classes.TSFolder folder = (TeamServer.Classes.TSFolder)ClassFactory.CreateClass(Class.Folder);
            folder.DataAdapter = (IItemAdapter)ClassFactory.GetRemoteDataAdapter((int)Class.Folder);
            folder.Create(501, name);
            folder.Save();
            Assert.True(folder.Lock(true));
            folder.CustomProperties["FolderType"] = "2";
            folder.Save();
            folder.Lock(false);
            return folder.ItemID;
        }

        /// <summary>A public folder made as the console makes it and a contact another user puts there
        /// reach Outlook.</summary>
        [Fact]
        public void PublicFolderMadeAsTheConsoleDoesReachesOutlookWithItsContact()
        {
            Start();
            int id = ConsoleFolder("Projects");
            Synchronize(() => new RemoteOutShare().SynchronizeAll());
            Assert.NotNull(TeamFolder("Projects"));

            ServerContact(id, "Dee", "Park");
            Synchronize(() => new RemoteOutShare().SynchronizeAll());
            Assert.NotNull(OutlookContact("Park", "Projects"));
        }

        /// <summary>A contact added in Outlook to a public folder the console made after Init (the folder came
        /// down with a synchronization, with his rights on it) reaches the server.</summary>
        [Fact]
        public void ContactAddedInAPublicFolderMadeAfterInitReachesTheServer()
        {
            Start();
            ConsoleFolder("Minutes");
            Synchronize(() => new RemoteOutShare().SynchronizeAll());
            Outlook.ContactItem contact = (Outlook.ContactItem)TeamFolder("Minutes").Items.Add(Outlook.OlItemType.olContactItem);
            contact.LastName = "Lamb";
            // Without his rights the contact is taken out again, with a dialog (closed here).
            using (Answer<Form>(""))
            {
                contact.Save();
                Pump(() => OlItem.GetItem(contact.EntryID, TeamFolder("Minutes").StoreID) != null);
            }
            Synchronize(() => new RemoteOutShare().SynchronizeAll());
            Assert.Equal(1L, Convert.ToInt64(Server("SELECT COUNT(*) FROM tsOlContactItem WHERE LastName = ?", "Lamb")));
        }

        /// <summary>A folder and a contact made in Outlook in a public folder the console made have their creation
        /// date on the server after their upload, the contact under its name (the console lists them so).</summary>
        [Fact]
        public void FolderAndContactMadeInOutlookInAPublicFolderHaveTheirCreationDateOnTheServer()
        {
            Start();
            ConsoleFolder("Records");
            Synchronize(() => new RemoteOutShare().SynchronizeAll());
            // As the program's Main does, for this test.
            OlDataEvents.FolderAdd += new OlDataEvents.FolderAddHandler(OlEventsHandler.OnFolderAdd);
            try
            {
                TeamFolder("Records").Folders.Add("Sub", Outlook.OlDefaultFolders.olFolderContacts);
            }
            finally
            {
                OlDataEvents.FolderAdd -= new OlDataEvents.FolderAddHandler(OlEventsHandler.OnFolderAdd);
            }
            Outlook.ContactItem contact = (Outlook.ContactItem)TeamFolder("Records").Items.Add(Outlook.OlItemType.olContactItem);
            contact.FirstName = "Lou"; contact.LastName = "Lind";
            contact.Save();
            Pump(() => OlItem.GetItem(contact.EntryID, TeamFolder("Records").StoreID) != null);
            Synchronize(() => new RemoteOutShare().SynchronizeAll());
            Assert.IsType<DateTime>(Server("SELECT DateCreated FROM tsItems WHERE Name = ? AND ClassID = 3", "Sub"));
            Assert.IsType<DateTime>(Server("SELECT I.DateCreated FROM tsItems I JOIN tsOlItem O ON O.ItemID = I.ItemID WHERE O.Subject = ?", "Lou Lind"));
        }

        /// <summary>Another user's change of a contact in a synchronized public folder reaches Outlook.</summary>
        [Fact]
        public void ContactChangedOnTheServerIsChangedInOutlook()
        {
            Start();
            int id = ServerContact(team, "Fay", "Holt");
            Synchronize(() => new RemoteOutShare().SynchronizeAll());
            Assert.NotNull(OutlookContact("Holt"));

            // Changes within a second of the last synchronization count as seen by it.
            System.Threading.Thread.Sleep(1100);
            ServerChange(id, team, "Fay", "Holt", "fay@example.org");
            Synchronize(() => new RemoteOutShare().SynchronizeAll());
            Assert.Equal("fay@example.org", OutlookContact("Holt").Email1Address);
        }

        /// <summary>A contact another user deletes on the server goes from Outlook too.</summary>
        [Fact]
        public void ContactDeletedOnTheServerIsDeletedInOutlook()
        {
            Start();
            int id = ServerContact(team, "Eve", "Stone");
            Synchronize(() => new RemoteOutShare().SynchronizeAll());
            Assert.NotNull(OutlookContact("Stone"));

            ((ISynchronizationAdapter)ClassFactory.GetRemoteDataAdapter(TeamServer.Client.DataSynchronization.Synchronizer.SynchronizationClassGuid)).Delete(new[] { id });
            Synchronize(() => new RemoteOutShare().SynchronizeAll());
            Assert.Null(OutlookContact("Stone"));
        }

        /// <summary>The folder renamed on the server as the console renames it, after a second (changes within a
        /// second of the last synchronization count as seen by it).</summary>
        static void ServerRename(int id, string name)
        {
            System.Threading.Thread.Sleep(1100);
            TeamServer.Classes.TSFolder folder = (TeamServer.Classes.TSFolder)ClassFactory.CreateClass(Class.Folder);
            folder.DataAdapter = (IItemAdapter)ClassFactory.GetRemoteDataAdapter((int)Class.Folder);
            folder.Read(id);
            Assert.True(folder.Lock(true));
            folder.ItemName = name;
            folder.Save();
            folder.Lock(false);
        }

        /// <summary>A top-level public folder the console made, then renamed, is renamed in Outlook.</summary>
        [Fact]
        public void TopLevelPublicFolderRenamedOnTheServerIsRenamedInOutlook()
        {
            Start();
            int id = ConsoleFolder("Agenda");
            Synchronize(() => new RemoteOutShare().SynchronizeAll());
            Assert.NotNull(TeamFolder("Agenda"));
            ServerRename(id, "Agenda 2");
            Synchronize(() => new RemoteOutShare().SynchronizeAll());
            Assert.NotNull(TeamFolder("Agenda 2"));
        }

        /// <summary>After Init runs again over the same local database (the account wizard), a public folder the
        /// console made stays synchronized: a folder in it renamed on the server is renamed in Outlook.</summary>
        [Fact]
        public void PublicFolderStaysSynchronizedAfterInitRunsAgainAndARenameInItArrives()
        {
            Start();
            int id = ServerCreate(3, ConsoleFolder("Reports"), "Q1", ds => Row(ds, "tsFolders")["SynchOn"] = true);
            Synchronize(() => new RemoteOutShare().SynchronizeAll());
            // The wizard runs while the Synchronizer is closed; its Outlook session is opened again as at its start.
            OdSession.CloseInstance(true, 10);
            Assert.True(Init.InitializeDatabase(session));
            session.AttachThreadToSession();
            OdSession.RegistryForOutlookEvents();
            OlResend.StartThreads();
            ServerRename(id, "Q2");
            Synchronize(() => new RemoteOutShare().SynchronizeAll());
            Assert.Equal("Q2", TeamFolder("Reports").Folders[1].Name);
        }

        /// <summary>A folder another user makes in a synchronized public folder comes to Outlook; when he
        /// renames it, it is renamed there, and when he deletes it, it goes from Outlook.</summary>
        [Fact]
        public void FolderRenamedThenDeletedOnTheServerIsRenamedThenDeletedInOutlook()
        {
            Start();
            int id = ServerCreate(3, team, "Drafts", ds => Row(ds, "tsFolders")["SynchOn"] = true);
            Synchronize(() => new RemoteOutShare().SynchronizeAll());
            Assert.Equal("Drafts", TeamFolder().Folders[1].Name);

            ServerRename(id, "Plans");
            Synchronize(() => new RemoteOutShare().SynchronizeAll());
            Assert.Equal("Plans", TeamFolder().Folders[1].Name);

            ((ISynchronizationAdapter)ClassFactory.GetRemoteDataAdapter(TeamServer.Client.DataSynchronization.Synchronizer.SynchronizationClassGuid)).Delete(new[] { id });
            Synchronize(() => new RemoteOutShare().SynchronizeAll());
            Assert.Equal(0, TeamFolder().Folders.Count);
        }

        /// <summary>A contact changed both in Outlook and on the server (automatic resolution off) is
        /// listed as a conflict in the main window and resolved through its dialog.</summary>
        [Fact]
        public void ContactChangedOnBothSidesIsListedAndResolvedAsAConflict()
        {
            ChangedOnBothSides("Gus", "Reed", "gus@home.example.org", "gus@work.example.org");

            // The dialog offers the newer (the server's) values; Merge keeps them.
            MergeListed("Conflicts", "Reed");
            Assert.Equal("gus@work.example.org", OutlookContact("Reed").Email1Address);
        }

        /// <summary>A contact of the team folder whose e-mail address is changed in Outlook (local) and then on the
        /// server (automatic resolution off), and synchronized.</summary>
        static void ChangedOnBothSides(string first, string last, string local, string server)
        {
            Start();
            OutShareSettings.ConflictsAutoResolve = false;
            int id = ServerContact(team, first, last);
            Synchronize(() => new RemoteOutShare().SynchronizeAll());
            Outlook.ContactItem contact = OutlookContact(last);

            // Changes within a second of the last synchronization count as seen by it.
            System.Threading.Thread.Sleep(1100);
            contact.Email1Address = local;
            contact.Save();
            Pump(() => local.Equals(Local("SELECT Email1Address FROM tsOlContactItem WHERE ItemID = ?", id)));
            ServerChange(id, team, first, last, server);
            Synchronize(() => new RemoteOutShare().SynchronizeAll());
        }

        /// <summary>The first entry of the main window's list is of the kind and names the contact; Resolve...
        /// and its dialog's Merge (after choose, when given) take it off the list.</summary>
        static void MergeListed(string kind, string lastName, Action<ItemMerging> choose = null)
        {
            ListView conflicts = Find<ListView>(form, "lvConflicts");
            Pump(() => conflicts.Items.Count > 0);
            Assert.Equal(kind, conflicts.Items[0].Text);
            Assert.Contains(lastName, conflicts.Items[0].SubItems[1].Text);
            using (Answer<ItemMerging>("btnMerge", choose))
                Find<Button>(form, "btnResolve").PerformClick();
            Assert.Empty(conflicts.Items);
        }

        /// <summary>A contact made both in Outlook and on the server before a synchronization (automatic
        /// resolution off) is listed as a duplicate in the main window and resolved through its dialog.</summary>
        [Fact]
        public void ContactMadeOnBothSidesIsListedAndResolvedAsADuplicate()
        {
            Start();
            OutShareSettings.DuplicatesAutoResolve = false;
            Outlook.ContactItem contact = (Outlook.ContactItem)TeamFolder().Items.Add(Outlook.OlItemType.olContactItem);
            contact.FirstName = "Ida"; contact.LastName = "Wren";
            contact.Save();
            Pump(() => OlItem.GetItem(contact.EntryID, TeamFolder().StoreID) != null);
            ServerContact(team, "Ida", "Wren", "ida@example.org");
            Synchronize(() => new RemoteOutShare().SynchronizeAll());

            // The dialog fills the Outlook contact's empty e-mail address from the server's (Merge).
            MergeListed("Duplicates", "Wren");
            Assert.Equal("ida@example.org", OutlookContact("Wren").Email1Address);
            Synchronize(() => new RemoteOutShare().SynchronizeAll());
            // The Outlook contact took the server contact's ID: one contact on either side.
            Assert.Equal(1L, Convert.ToInt64(Server("SELECT COUNT(*) FROM tsOlContactItem WHERE LastName = ?", "Wren")));
            Assert.Equal(Server("SELECT ItemID FROM tsOlContactItem WHERE LastName = ?", "Wren"), Local("SELECT ItemID FROM tsOlContactItem WHERE LastName = ?", "Wren"));
        }

        /// <summary>A conflict resolved by hand: "Use Local Value" clicked on the row of the value changed
        /// in Outlook (the server's change is newer and offered) keeps that value.</summary>
        [Fact]
        public void ConflictMergedByHandKeepsTheLocalValueTicked()
        {
            ChangedOnBothSides("Kit", "Vale", "kit@home.example.org", "kit@work.example.org");

            MergeListed("Conflicts", "Vale", f =>
            {
                DataGridView grid = Find<DataGridView>(f, "dgvConflictValues");
                DataGridViewRow row = grid.Rows.Cast<DataGridViewRow>().Single(r => "kit@home.example.org".Equals(r.Cells["ColLocalValue"].Value));
                // The user's click on the check box.
                System.Drawing.Rectangle box = grid.GetCellDisplayRectangle(grid.Columns["ColUseLocal"].Index, row.Index, false);
                MouseEventArgs click = new MouseEventArgs(MouseButtons.Left, 1, box.X + box.Width / 2, box.Y + box.Height / 2, 0);
                foreach (string name in new[] { "OnMouseDown", "OnMouseUp", "OnMouseClick" })
                    typeof(DataGridView).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(grid, new object[] { click });
            });
            Assert.Equal("kit@home.example.org", OutlookContact("Vale").Email1Address);
        }

        /// <summary>A handler watching a folder for new items hears of a contact made there on the
        /// server, at the monitor's next check.</summary>
        [Fact]
        public void NewItemsMonitorOfAFolderTellsOfAContactMadeInIt()
        {
            Start();
            int[] created = null;
            Action<object, int[]> handler = (sender, ids) => created = ids;
            // The check runs below on a thread given the session; the monitor's own timer is set to
            // wait an hour.
            int frequency = TSSettings.SynchronizationFrequency;
            TSSettings.SynchronizationFrequency = 3600;
            TeamServer.Client.DataSynchronization.Synchronization.MonitorNewItems(true, team, handler);
            TSSettings.SynchronizationFrequency = frequency;
            try
            {
                System.Threading.Thread.Sleep(1100); // made after the monitor's start, to the second
                int id = ServerContact(team, "Nia", "Watched");
                object data = ((System.Collections.IDictionary)typeof(TeamServer.Client.DataSynchronization.Synchronization)
                    .GetField("ItemEvents", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null))[team];
                object monitor = data.GetType().GetField("synchronization").GetValue(data);
                System.Threading.Thread check = new System.Threading.Thread(() =>
                {
                    session.AttachThreadToSession();
                    typeof(TeamServer.Client.DataSynchronization.TSSynchronization).GetMethod("onTimer", BindingFlags.NonPublic | BindingFlags.Instance)
                        .Invoke(monitor, new object[] { null });
                });
                check.Start();
                Pump(() => !check.IsAlive);
                Assert.NotNull(created);
                Assert.Contains(id, created);
            }
            finally
            {
                TeamServer.Client.DataSynchronization.Synchronization.MonitorNewItems(false, team, handler);
            }
        }

        /// <summary>A custom properties table given without one of the class's fields gets that
        /// column typed for the field's values before its update.</summary>
        [Fact]
        public void CustomPropertiesTableWithoutAFieldGetsItsColumnForTheFieldsValues()
        {
            Start();
            DataTable table = new DataTable("tsCustomProperties");
            table.Columns.Add("EntryID", typeof(int));
            typeof(TeamServer.Client.DataSynchronization.SAdapters.SCPAdapter).GetMethod("MakeFullTable", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(TeamServer.Client.DataSynchronization.SAdapters.SCPAdapter)), new object[] { table });
            Assert.Equal(typeof(DateTime), table.Columns["DateCreated"].DataType);
            table.Rows.Add(1)["DateCreated"] = DateTime.Now;
        }
    }
}
