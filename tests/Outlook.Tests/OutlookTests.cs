using System;
using System.IO;
using System.Reflection;
using OutlookProvider;
using Xunit;

namespace Outlook.Tests
{
    /// <summary>Outlook through OutlookProvider as the client code calls it, served by the MOM
    /// stand-in over a profile in a temporary folder emptied first.</summary>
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
            ContactItem c = NewContact(contacts, "Mira", "Holloway", "mira@example.org");

            Items found = contacts.Items.Restrict("[pairs][and][LastName,=,and]'Holloway'[MessageClass,=,and]'IPM.Contact'");
            Assert.Equal(1, found.Count);
            ContactItem hit = (ContactItem)found[1];
            hit.JobTitle = "Analyst";
            hit.Save();

            ContactItem back = (ContactItem)ns.GetItemFromID(c.EntryID, contacts.StoreID);
            Assert.Equal("Analyst", back.JobTitle);
            Assert.Equal("Mira Holloway", back.FullName);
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
    }
}
