// Stand-in for the Outlook primary interop assembly (Microsoft.Office.Interop.Outlook) over a running
// Outlook, neither of which can be had here: the members 005 PSTManage and 009 AboutForm call, as
// managed classes over the MAPI store stand-in (Interop.Redemption, Store.cs).
using System.Linq;
using MapiStore;

namespace Microsoft.Office.Interop.Outlook
{
    public enum OlItemType
    {
        olMailItem = 0
    }

    public enum OlAttachmentType
    {
        olByValue = 1,
        olByReference = 4,
        olEmbeddeditem = 5,
        olOLE = 6
    }

    public class Application
    {
        public NameSpace GetNamespace(string Type) { return new NameSpace(); }

        /// <summary>A new, unsaved item of the default folder of its type (mail: Drafts).</summary>
        public object CreateItem(OlItemType ItemType)
        {
            return new MailItem(Profile.Logon(null).Default.GetDefaultFolder(16).NewItem(Item.ClassOf((int)ItemType)));
        }
    }

    public class NameSpace
    {
        public void Logon(object Profile = null, object Password = null, object ShowDialog = null, object NewSession = null)
        {
            MapiStore.Profile.Logon(Profile as string);
        }

        /// <summary>The profile stays open for the process, as Outlook keeps it while it runs.</summary>
        public void Logoff() { }

        public void AddStore(object Store) { MapiStore.Profile.Logon(null).AddStore((string)Store, null); }

        public Folders Folders { get { return new Folders(); } }
    }

    /// <summary>The stores of the profile, as their root folders.</summary>
    public class Folders
    {
        public MAPIFolder GetLast()
        {
            Store s = Profile.Logon(null).Stores.LastOrDefault();
            return s == null ? null : new MAPIFolder(s.Root);
        }
    }

    public class MAPIFolder
    {
        readonly Folder f;

        internal MAPIFolder(Folder f) { this.f = f; }

        public string Name
        {
            get { return f.Name; }
            set { f.SetProp("Name", value); }
        }
    }

    public class MailItem
    {
        readonly Item item;
        readonly Bag work;

        internal MailItem(Item item)
        {
            this.item = item;
            work = item.Props.Copy();
        }

        public string Subject
        {
            get { return work.Str("Subject"); }
            set { work.Set("Subject", value); }
        }

        public string Body
        {
            get { return work.Str("Body"); }
            set { work.Set("Body", value); }
        }

        /// <summary>The recipients of type To, "; " between them.</summary>
        public string To
        {
            get { return string.Join("; ", work.List("Recipients").Where(r => r.Get("momType") as int? == 1).Select(r => r.Str("Name"))); }
            set
            {
                work.List("Recipients").RemoveAll(r => r.Get("momType") as int? == 1);
                foreach (string n in (value ?? "").Split(';').Select(s => s.Trim()).Where(s => s != ""))
                    work.List("Recipients").Add(new Bag { { "Name", n }, { "Address", n }, { "momType", 1 } });
            }
        }

        public Attachments Attachments { get { return new Attachments(work); } }

        /// <summary>There is no Outlook window to open the message in: it is kept in its folder
        /// (Drafts) for the user to send, as closing the window with Save would.</summary>
        public void Display(object Modal = null) { item.Save(work); }
    }

    public class Attachments
    {
        readonly Bag mail;

        internal Attachments(Bag mail) { this.mail = mail; }

        public void Add(object Source, object Type = null, object Position = null, object DisplayName = null)
        {
            mail.List("Attachments").Add(Item.FileAttachment((string)Source, Type is OlAttachmentType ? (int)(OlAttachmentType)Type : 1,
                Position is int ? (int)Position : 0, DisplayName as string));
        }
    }
}
