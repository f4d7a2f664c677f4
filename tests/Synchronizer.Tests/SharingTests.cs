using System;
using System.Data;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using OutShare.OlItems.Common;
using SynchronizerApp;
using TeamServer.Classes.Factory;
using TeamServer.Client.OutlookItems.OlData;
using TeamServer.Client.Security;
using TeamServer.Configuration;
using TeamServer.Interfaces;
using Xunit;
using static Shared.Tests.Forms;
using Outlook = OutlookProvider;

namespace Synchronizer.Tests
{
    /// <summary>
    /// Sharing between users on the fixture of SynchronizerTests: ann (user 900, test data) shares a
    /// folder of hers with the Administrator, whose Synchronizer this process is.
    /// </summary>
    public partial class SynchronizerTests
    {
        /// <summary>Runs the calls as ann's program makes them: on a thread of her own, whose calls
        /// carry her credentials (the client's per-thread ClientConfiguration).</summary>
        static T AsAnn<T>(Func<T> calls)
        {
            if (Convert.ToInt64(Server("SELECT COUNT(*) FROM tsUsers WHERE ItemID = 900")) == 0)
                Shared.Tests.StandIn.AddUser(Fixture.Root, 900, "ann", "Ann", "Lee", "ann@example.com", "pw");
            T result = default(T);
            Exception failure = null;
            Thread thread = new Thread(() =>
            {
                ClientConfiguration.AppClientConfiguration.Login = @"TeamServer\ann";
                ClientConfiguration.AppClientConfiguration.Password = "pw";
                try { result = calls(); }
                catch (Exception e) { failure = e; }
            });
            thread.Start();
            Pump(() => !thread.IsAlive);
            if (failure != null)
                throw new Exception("ann's call failed", failure);
            return result;
        }

        /// <summary>A contacts folder of ann's on the server, shared with the Administrator with the given rights.</summary>
        static int AnnsSharedFolder(string name, TSPermissions rights)
        {
            return AsAnn(() =>
            {
                int id = ServerCreate(3, 502, name, ds =>
                {
                    ds.Tables["tsItems"].Rows[0]["OwnerID"] = 900;
                    Row(ds, "tsFolders")["SynchOn"] = true;
                    DataRow type = ds.Tables["tsCustomProperties"].NewRow();
                    type["EntryID"] = -1; type["ItemID"] = -1; type["RevisionFrom"] = 1; type["Name"] = "FolderType";
                    type["CPValue"] = ((int)OlFolderType.OlFolderContacts).ToString(); type["DateCreated"] = DateTime.Now;
                    ds.Tables["tsCustomProperties"].Rows.Add(type);
                });
                // The SDK's share (OlFolder.ShareToContacts).
                ((IOshFolderAdapter)ClassFactory.GetRemoteDataAdapter(3)).ShareFolder(100, id, (int)rights);
                return id;
            });
        }

        /// <summary>The Administrator's synchronization, answering Yes when asked to synchronize a
        /// shared folder; returns what he was asked.</summary>
        static string SynchronizeSayingYes()
        {
            string asked = null;
            using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 200, Enabled = true })
            {
                timer.Tick += (s, e) => Application.OpenForms.OfType<TeamServer.Client.OutlookItems.SharingConfirmDlg>().ToList()
                    .ForEach(f => { asked = f.Controls.OfType<Label>().First().Text; ((Button)f.AcceptButton).PerformClick(); });
                Synchronize(() => new RemoteOutShare().SynchronizeAll());
            }
            return asked;
        }

        /// <summary>The Outlook folder of that name under the OutShare store's Shared Folders, at any depth.</summary>
        static Outlook.MAPIFolder SharedOutlookFolder(string name, Outlook.MAPIFolder under = null)
        {
            under = under ?? OdSession.OlNS.Folders["OutShare Folders"].Folders["Shared Folders"];
            for (int i = 1; i <= under.Folders.Count; i++)
            {
                Outlook.MAPIFolder found = under.Folders[i].Name == name ? under.Folders[i] : SharedOutlookFolder(name, under.Folders[i]);
                if (found != null)
                    return found;
            }
            return null;
        }

        /// <summary>A folder ann shares with the Administrator (Read) comes down into his Shared Folders
        /// with its rights, not as a folder of his own in the Private Folder they both use on this server;
        /// he is asked whether to synchronize it, and Yes makes it in Outlook.</summary>
        [Fact]
        public void FolderSharedByAnotherUserComesDownIntoSharedFoldersWithItsRights()
        {
            Start();
            int folder = AnnsSharedFolder("Ann's Contacts", TSPermissions.Read);
            Assert.Contains("\"Ann's Contacts\"", SynchronizeSayingYes());
            Assert.Equal(503L, Convert.ToInt64(Local("SELECT ParentID FROM tsItems WHERE ItemID = ?", folder)));
            Assert.Equal((long)TSPermissions.Read, Convert.ToInt64(Local("SELECT AccessMask FROM tsACL WHERE UserID = 100 AND ItemID = ?", folder)));
            Assert.NotNull(SharedOutlookFolder("Ann's Contacts"));
        }

        /// <summary>A folder ann shares with the Administrator with Read alone, holding one contact of
        /// hers, brought down by his synchronization; its Outlook folder.</summary>
        static Outlook.MAPIFolder ReadOnlySharedFolderInOutlook(string name, string lastName)
        {
            int folder = AnnsSharedFolder(name, TSPermissions.Read);
            // Read as ann's Synchronizer reads her Outlook contact (the Administrator has no copy of her folder yet).
            DataSet contact = OtherUsersContact(team, "Joe", lastName, null).DataSet;
            contact.Tables["tsItems"].Rows[0]["ParentID"] = folder;
            AsAnn(() => ((IItemAdapter)ClassFactory.GetRemoteDataAdapter(25)).CreateItem(contact));
            SynchronizeSayingYes();
            return SharedOutlookFolder(name);
        }

        /// <summary>What the user is told (OnModify, closed) after the Outlook change.</summary>
        static string Told(Action change)
        {
            string told = null;
            using (System.Windows.Forms.Timer closer = new System.Windows.Forms.Timer { Interval = 200, Enabled = true })
            {
                closer.Tick += (s, e) => Application.OpenForms.OfType<SynchronizerApp.ConfirmationDlg.OnModify>().ToList()
                    .ForEach(f => { told = f.Controls.Find("label1", true)[0].Text + f.Controls.Find("label2", true)[0].Text; f.Close(); });
                change();
                Pump(() => told != null);
            }
            return told;
        }

        /// <summary>The items of a folder shared with Read alone come down into Outlook too.</summary>
        [Fact]
        public void ItemsOfAReadOnlySharedFolderReachOutlook()
        {
            Start();
            Outlook.Items items = ReadOnlySharedFolderInOutlook("Ann's Friends", "Quill").Items;
            Assert.Equal(1, items.Count);
            Assert.Equal("Quill", ((Outlook.ContactItem)items[1]).LastName);
        }

        /// <summary>A contact deleted in Outlook from a folder shared with him with Read alone is put
        /// back, and the user is told.</summary>
        [Fact]
        public void ContactDeletedFromAReadOnlySharedFolderIsRestoredWithItsDialog()
        {
            Start();
            Outlook.MAPIFolder folder = ReadOnlySharedFolderInOutlook("Ann's Club", "Pike");
            string told = Told(() => ((Outlook.ContactItem)folder.Items[1]).Delete());
            Assert.Contains("permissions to delete", told);
            Pump(() => folder.Items.Count == 1);
            Assert.Equal("Pike", ((Outlook.ContactItem)folder.Items[1]).LastName);
        }

        /// <summary>A contact added or changed in Outlook in a folder shared with him with Read alone is
        /// undone, and the user is told.</summary>
        [Fact]
        public void ContactAddedOrChangedInAReadOnlySharedFolderIsUndoneWithItsDialog()
        {
            Start();
            Outlook.MAPIFolder folder = ReadOnlySharedFolderInOutlook("Ann's Team", "Reed");
            string told = Told(() =>
            {
                Outlook.ContactItem added = (Outlook.ContactItem)folder.Items.Add(Outlook.OlItemType.olContactItem);
                added.LastName = "Gray";
                added.Save();
            });
            Assert.Contains("permissions to create", told);
            Pump(() => folder.Items.Count == 1);

            Outlook.ContactItem changed = (Outlook.ContactItem)folder.Items[1];
            System.Threading.Thread.Sleep(1100);
            told = Told(() => { changed.Email1Address = "reed@example.org"; changed.Save(); });
            Assert.Contains("permissions to modify", told);
            Pump(() => ((Outlook.ContactItem)folder.Items[1]).Email1Address != "reed@example.org");
        }
    }
}
