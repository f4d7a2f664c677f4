using System;
using System.IO;
using OutShare.OlItems.Common;
using Shared.Tests;
using SynchronizerApp;
using TeamServer.Classes.Factory;
using TeamServer.Client.OutlookItems;
using TeamServer.Client.OutlookItems.OlData;
using TeamServer.Client.SDK;
using Xunit;
using Outlook = OutlookProvider;

namespace Synchronizer.Tests
{
    /// <summary>Another user's Synchronizer on the fixture of SynchronizerTests.</summary>
    public partial class SynchronizerTests
    {
        /// <summary>ann's first sign-in (in a domain of its own, as her Synchronizer is a process of its
        /// own) makes her local database with her person; her first synchronisation finds it there and
        /// keeps it, so that the next one finds it too.</summary>
        [Fact]
        public void AnotherUsersSynchronisationsSucceed()
        {
            Start();
            AsAnn(() =>
            {
                AppDomain program = AppDomain.CreateDomain("ann", null, AppDomain.CurrentDomain.SetupInformation);
                program.DoCallBack(AnnsSynchronisations);
                AppDomain.Unload(program);
                return 0;
            });
        }

        static void AnnsSynchronisations()
        {
            StandInSession.Join(Fixture.Root);
            TSSession.Connect(@"TeamServer\ann", "pw", ConnectionModeEnum.Online).AttachThreadToSession();
            Synchronize(SynchronizationManager.SynchronizeOnce);
            Synchronize(SynchronizationManager.SynchronizeOnce);
            Assert.NotNull(Local("SELECT ItemID FROM tsPersons WHERE ItemID = 1900"));
        }

        /// <summary>ann's own folders, made as her Synchronization wizard makes them from her Outlook (its
        /// Personal Folders and Contacts, where she then makes Hal Ames), reach the server as hers, though the
        /// Administrator's Personal Folders is in the one Private Folder this server keeps for both; his
        /// synchronization goes on without them.</summary>
        [Fact]
        public void AnotherUsersOwnFoldersReachTheServerAsHers()
        {
            Start();
            if (Server("SELECT ItemID FROM tsItems WHERE ParentID = 502 AND Name = ?", "Personal Folders") == null)
                ServerCreate(3, 502, "Personal Folders", ds => Row(ds, "tsFolders")["SynchOn"] = true);
            AsAnn(() =>
            {
                AppDomain program = AppDomain.CreateDomain("ann", null, AppDomain.CurrentDomain.SetupInformation);
                program.DoCallBack(AnnsOwnFolders);
                AppDomain.Unload(program);
                return 0;
            });
            Assert.Equal(900L, Convert.ToInt64(Server("SELECT F.OwnerID FROM tsItems C, tsItems F, tsOlContactItem O WHERE O.ItemID = C.ItemID"
                + " AND O.LastName = ? AND F.ItemID = C.ParentID AND F.Name = ?", "Ames", "Contacts")));
            Assert.Equal(2L, Convert.ToInt64(Server("SELECT COUNT(*) FROM tsItems WHERE ParentID = 502 AND Name = ?", "Personal Folders")));
            Synchronize(() => new RemoteOutShare().SynchronizeAll());
            Assert.Null(Local("SELECT ItemID FROM tsItems WHERE OwnerID = 900 AND Name = ?", "Personal Folders"));
        }

        static void AnnsOwnFolders()
        {
            OutlookHost.Host.Register(Path.Combine(Fixture.Root, "ann"));
            TeamServer.Logger.TSLogger.Logger = new TeamServer.Logger.TSLogger(Path.Combine(Fixture.Root, "ann", "Logs"));
            StandInSession.Join(Fixture.Root);
            ClassFactory.FolderClassInfo.SDKTypeAndAssemblyInfo = "TeamServer.Client.OutlookItems.OlFolder, TeamServer.Client.OutlookItems";
            TSSession.Connect(@"TeamServer\ann", "pw", ConnectionModeEnum.Online).AttachThreadToSession();
            OlDataEvents.ItemAdded += new OlDataEvents.ItemHandler(OlEventsHandler.OnItemAdded);
            // Her wizard's defaults, as its folder tree (OlFolderTree) makes the folders and Page_Save saves them.
            Outlook.MAPIFolder contacts = OdSession.OlNS.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderContacts);
            OlFolder privateFolder = (OlFolder)TSSession.CurrentSession.RootFolder.PrivateFolder;
            OlFolder root = OlFolder.CreateFolder((Outlook.MAPIFolder)contacts.Parent, null, privateFolder);
            root.FolderType = OlFolderType.olRootFolder;
            OlFolder folder = OlFolder.CreateFolder(contacts, root, privateFolder);
            folder.FolderType = OlFolderType.OlFolderContacts;
            folder.SynchronizationOn = true;
            folder.Save(true, false);
            Outlook.ContactItem contact = (Outlook.ContactItem)contacts.Items.Add(Outlook.OlItemType.olContactItem);
            contact.FirstName = "Hal"; contact.LastName = "Ames";
            contact.Save();
            Forms.Pump(() => OlItem.GetItem(contact.EntryID, contacts.StoreID) != null);
            Synchronize(SynchronizationManager.SynchronizeOnce);
            Synchronize(SynchronizationManager.SynchronizeOnce);
        }
    }
}
