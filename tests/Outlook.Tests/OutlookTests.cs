using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using OutlookProvider;
using Xunit;

namespace Outlook.Tests
{
    /// <summary>Outlook through OutlookProvider as the client code calls it, served by the MOM and
    /// shareLite stand-ins over a profile in a temporary folder emptied first.</summary>
    public class OutlookTests
    {
        static readonly NameSpace ns;

        static OutlookTests()
        {
            string profiles = Path.Combine(Path.GetTempPath(), "Outlook.Tests");
            if (Directory.Exists(profiles))
                Directory.Delete(profiles, true);
            OutlookHost.Host.Register(profiles);
            ns = new Application().GetNamespace("MAPI");
            ns.Logon(Missing.Value, Missing.Value, false, true);
        }

        static MAPIFolder NewFolder(string name)
        {
            return ns.GetDefaultFolder(OlDefaultFolders.olFolderContacts).Folders.Add(name, OlDefaultFolders.olFolderContacts);
        }

        static ContactItem NewContact(MAPIFolder folder, string first, string last, string email)
        {
            ContactItem c = (ContactItem)folder.Items.Add(OlItemType.olContactItem);
            c.FirstName = first;
            c.LastName = last;
            c.Email1Address = email;
            c.Save();
            return c;
        }

        [Fact]
        public void ContactIsFoundByRestrictChangedAndReadBackByEntryID()
        {
            MAPIFolder contacts = ns.GetDefaultFolder(OlDefaultFolders.olFolderContacts);
            ContactItem c = NewContact(contacts, "Ada", "Lovelace", "ada@example.org");

            Items found = contacts.Items.Restrict("[pairs][and][LastName,=,and]'Lovelace'[MessageClass,=,and]'IPM.Contact'");
            Assert.Equal(1, found.Count);
            ContactItem hit = (ContactItem)found[1];
            hit.JobTitle = "Analyst";
            hit.Save();

            ContactItem back = (ContactItem)ns.GetItemFromID(c.EntryID, contacts.StoreID);
            Assert.Equal("Analyst", back.JobTitle);
            Assert.Equal("Ada Lovelace", back.FullName);
        }

        [Fact]
        public void FiltersJoinTermsInPairsAndCompareDatesToTheMinute()
        {
            MAPIFolder f = NewFolder("Filters");
            NewContact(f, "Grace", "Hopper", "grace@example.org");
            NewContact(f, "Alan", "Turing", "alan@example.org");
            // (FirstName and LastName) or (Email1 or MessageClass = ''): the e-mail pair matches Turing.
            Assert.Equal(2, f.Items.Restrict("[pairs][or][FirstName,=,and]'Grace'[LastName,=,and]'Hopper'[Email1Address,=,or]'alan@example.org'[MessageClass,=]''").Count);
            Assert.Equal(0, f.Items.Restrict("[pairs][and][FirstName,=,and]'Grace'[LastName,=,and]'Turing'").Count);
            string now = DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToString("HH:mm");
            Assert.Equal(2, f.Items.Restrict("[pairs][and][LastModificationTime,>=,and] '" + now + "'").Count);
            Assert.Equal("Alan Turing", ((ContactItem)f.Items.Find("[FullName]>='Al' And [FullName]<'B'")).FullName);
        }

        [Fact]
        public void AddingASubfolderRaisesFolderAdd()
        {
            Folders subfolders = NewFolder("Parent").Folders;
            string added = null;
            subfolders.FolderAdd += folder => added = folder.Name;
            subfolders.Add("Child", OlDefaultFolders.olFolderContacts);
            Assert.Equal("Child", added);
        }

        class Extension : shareLite.IShareLiteExt
        {
            public readonly List<string> Log = new List<string>();
            public string DatabasePath { get { return ""; } }
            public string ProductCode { get { return ""; } }
            public void onFolderReceived(shareLite.Folder folder, string tag) { }
            public void onItemAdded(shareLite.Item item, ref bool ignoreEvent) { Log.Add("added " + item.EntryID); }
            public void onItemChanged(shareLite.Item item, ref bool ignoreEvent) { Log.Add("changed " + item.EntryID); }
            public void onItemDeleted(shareLite.Item item, ref bool ignoreEvent) { Log.Add("deleted " + item.EntryID); }
            public void onItemReceived(shareLite.Item item, string tag, ref bool ignoreEvent) { }
            public void onItemResend(shareLite.Item item, string jobID, ref bool ignoreEvent) { }
            public void onPostprocess(string itemID, string storeID) { }
        }

        [Fact]
        public void ShareLiteReportsAddAndChangeInRegisteredFolders()
        {
            MAPIFolder f = NewFolder("Shared");
            Extension ext = new Extension();
            shareLite.Session2 session = (shareLite.Session2)new shareLite.Library().Logon(ext);
            session.Folders.Add(f.EntryID, f.StoreID, f.EntryID, null);

            ContactItem c = NewContact(f, "Edsger", "Dijkstra", "ed@example.org");
            c.JobTitle = "Professor";
            c.Save();
            Assert.Equal(new[] { "added " + c.EntryID, "changed " + c.EntryID }, ext.Log);
            Assert.Equal("IPM.Contact", session.GetItemFromID(null, c.EntryID, f.StoreID).GetProperty(0x001A001E));

            // A save that changes nothing but the time is not reported; a locked item's next change is not either.
            c.Save();
            session.LockItem(c.EntryID, f.StoreID, true);
            c.Body = "locked";
            c.Save();
            c.Body = "reported";
            c.Save();
            Assert.Equal(3, ext.Log.Count);
        }
    }
}
