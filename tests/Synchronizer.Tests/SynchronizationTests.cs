using System;
using System.Data;
using SynchronizerApp;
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
        static object Server(string sql, params object[] values)
        {
            using (DBConnection conn = DBConnection.CreateConnection(new System.Configuration.ConnectionStringSettings("server", "Data Source=" + Fixture.Root + "/data/TeamServer.db", "Mono.Data.Sqlite")))
            {
                DBCommand command = conn.CreateDBCommand(sql);
                for (int i = 0; i < values.Length; i++)
                    command.AddParameter("@p" + i, values[i]);
                return command.ExecuteScalar();
            }
        }

        /// <summary>The item stream another user's Outlook gives a contact (as his Synchronizer reads it).</summary>
        static byte[] ContactBin(string firstName, string lastName, string email = null)
        {
            Outlook.MAPIFolder contacts = OdSession.OlNS.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderContacts);
            Outlook.ContactItem contact = (Outlook.ContactItem)contacts.Items.Add(Outlook.OlItemType.olContactItem);
            contact.FirstName = firstName; contact.LastName = lastName; contact.Email1Address = email;
            contact.Save();
            OdSession.Instance.ImportItem(contact.EntryID, contacts.StoreID);
            byte[] bin = OdSession.Instance.GetOdItemFromID(contact.EntryID, contacts.StoreID).Bin;
            contact.Delete();
            return bin;
        }

        /// <summary>A contact as another user's Synchronizer uploads it into the folder.</summary>
        static int ServerContact(int folderID, string firstName, string lastName)
        {
            return ServerCreate(25, folderID, firstName + " " + lastName, ds =>
            {
                DataRow contact = Row(ds, "tsOlContactItem");
                contact["A7_ItemBin"] = ContactBin(firstName, lastName);
                contact["A7_ItemType"] = (int)OutShare.OlItems.Common.OutlookItemType.olContact;
                contact["FirstName"] = firstName; contact["LastName"] = lastName;
            });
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

        static object Local(string sql, params object[] values)
        {
            using (DBConnection conn = DBConnection.CreateConnection())
            {
                DBCommand command = conn.CreateDBCommand(sql);
                for (int i = 0; i < values.Length; i++)
                    command.AddParameter("@p" + i, values[i]);
                return command.ExecuteScalar();
            }
        }

        /// <summary>A public folder made as the console makes it (saved again with its folder type)
        /// and a contact another user puts there reach Outlook.</summary>
        [Fact]
        public void PublicFolderMadeAsTheConsoleDoesReachesOutlookWithItsContact()
        {
            Start();
            TeamServer.Classes.TSFolder folder = (TeamServer.Classes.TSFolder)ClassFactory.CreateClass(Class.Folder);
            folder.DataAdapter = (IItemAdapter)ClassFactory.GetRemoteDataAdapter((int)Class.Folder);
            folder.Create(501, "Projects");
            folder.Save();
            Assert.True(folder.Lock(true));
            folder.CustomProperties["FolderType"] = "2";
            folder.Save();
            folder.Lock(false);
            Synchronize(() => new RemoteOutShare().SynchronizeAll());
            Assert.NotNull(TeamFolder("Projects"));

            ServerContact(folder.ItemID, "Dee", "Park");
            Synchronize(() => new RemoteOutShare().SynchronizeAll());
            Assert.NotNull(OutlookContact("Park", "Projects"));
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
            TeamServer.Classes.TSItem item = (TeamServer.Classes.TSItem)ClassFactory.CreateClass(25);
            item.DataAdapter = (IItemAdapter)ClassFactory.GetRemoteDataAdapter(25);
            item.Read(id);
            Assert.True(item.Lock(true));
            item.DataSet.Tables["tsOlContactItem"].Rows[0]["A7_ItemBin"] = ContactBin("Fay", "Holt", "fay@example.org");
            item.Save();
            item.Lock(false);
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
    }
}
