// Stand-in for the Outlook primary interop assembly (Microsoft.Office.Interop.Outlook) over a running
// Outlook, neither of which can be had here: the members 005 PSTManage, 009 AboutForm and the add-in
// (016) call, as managed classes over the MAPI store stand-in (Interop.Redemption, Store.cs). The
// explorers (Outlook's main windows) are objects with their command bars (office stand-in); a host
// opens them with Explorers.Add and switches their folder with CurrentFolder.
using System.Collections.Generic;
using System.Linq;
using MapiStore;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.Outlook
{
    public enum OlItemType
    {
        olMailItem = 0,
        olAppointmentItem = 1,
        olContactItem = 2,
        olTaskItem = 3,
        olJournalItem = 4,
        olNoteItem = 5,
        olPostItem = 6
    }

    public enum OlDefaultFolders
    {
        olFolderDeletedItems = 3,
        olFolderOutbox = 4,
        olFolderSentMail = 5,
        olFolderInbox = 6,
        olFolderCalendar = 9,
        olFolderContacts = 10,
        olFolderJournal = 11,
        olFolderNotes = 12,
        olFolderTasks = 13,
        olFolderDrafts = 16,
        olFolderJunk = 23
    }

    public enum OlAttachmentType
    {
        olByValue = 1,
        olByReference = 4,
        olEmbeddeditem = 5,
        olOLE = 6
    }

    /// <summary>The pages a host adds to an options or folder properties dialog.</summary>
    public class PropertyPages
    {
        readonly List<object> pages = new List<object>();

        public int Count { get { return pages.Count; } }

        public void Add(object Page, string Title) { pages.Add(Page); }
    }

    public delegate void ApplicationEvents_11_OptionsPagesAddEventHandler(PropertyPages Pages);

    public interface ApplicationEvents_11_Event
    {
        event ApplicationEvents_11_OptionsPagesAddEventHandler OptionsPagesAdd;
    }

    public class Application : ApplicationEvents_11_Event
    {
        readonly ExplorersClass explorers;

        public Application() { explorers = new ExplorersClass(this); }

        /// <summary>Outlook 2003's version: the command bar generation of explorers.</summary>
        public string Version { get { return "11.0.8312"; } }

        public NameSpace GetNamespace(string Type) { return new NameSpace(); }

        public NameSpace Session { get { return new NameSpace(); } }

        public Explorers Explorers { get { return explorers; } }

        /// <summary>The explorer opened last of those still open; null when none is.</summary>
        public Explorer ActiveExplorer() { return explorers.List.LastOrDefault(); }

        public event ApplicationEvents_11_OptionsPagesAddEventHandler OptionsPagesAdd;

        /// <summary>A new, unsaved item of the default folder of its type (mail: Drafts).</summary>
        public object CreateItem(OlItemType ItemType)
        {
            return new MailItem(Profile.Logon(null).Default.GetDefaultFolder(16).NewItem(Item.ClassOf((int)ItemType)));
        }
    }

    public delegate void NameSpaceEvents_OptionsPagesAddEventHandler(PropertyPages Pages, MAPIFolder Folder);

    public interface NameSpaceEvents_Event
    {
        event NameSpaceEvents_OptionsPagesAddEventHandler OptionsPagesAdd;
    }

    public class NameSpace : NameSpaceEvents_Event
    {
        public event NameSpaceEvents_OptionsPagesAddEventHandler OptionsPagesAdd;

        public MAPIFolder GetDefaultFolder(OlDefaultFolders FolderType)
        {
            Folder f = Profile.Logon(null).Default.GetDefaultFolder((int)FolderType);
            if (f == null)
                throw new System.Runtime.InteropServices.COMException("The folder could not be found.", unchecked((int)0x8004010F));
            return new MAPIFolder(f);
        }

        public void Logon(object Profile = null, object Password = null, object ShowDialog = null, object NewSession = null)
        {
            MapiStore.Profile.Logon(Profile as string);
        }

        /// <summary>The profile stays open for the process, as Outlook keeps it while it runs.</summary>
        public void Logoff() { }

        public void AddStore(object Store) { MapiStore.Profile.Logon(null).AddStore((string)Store, null); }

        public Folders Folders { get { return new Folders(); } }

        public IEnumerable<Store> Stores { get { return Profile.Logon(null).Stores.Select(s => new Store(s)); } }
    }

    /// <summary>A store of the profile: its file and root folder.</summary>
    public class Store
    {
        readonly MapiStore.Store s;

        internal Store(MapiStore.Store s) { this.s = s; }

        public string FilePath { get { return System.IO.Path.GetFullPath(s.Path); } }

        public MAPIFolder GetRootFolder() { return new MAPIFolder(s.Root); }
    }

    /// <summary>The stores of the profile, as their root folders.</summary>
    public class Folders
    {
        /// <summary>By position (from 1) or name.</summary>
        public MAPIFolder this[object Index]
        {
            get
            {
                List<MapiStore.Store> stores = Profile.Logon(null).Stores;
                MapiStore.Store s = Index is int ? stores[(int)Index - 1] : stores.FirstOrDefault(x => x.Name == (string)Index);
                if (s == null)
                    throw new System.Runtime.InteropServices.COMException("The folder could not be found.", unchecked((int)0x8004010F));
                return new MAPIFolder(s.Root);
            }
        }

        public MAPIFolder GetLast()
        {
            MapiStore.Store s = Profile.Logon(null).Stores.LastOrDefault();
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

        public string EntryID { get { return f.EntryID; } }

        public string StoreID { get { return f.Store.StoreID; } }

        public OlItemType DefaultItemType { get { return (OlItemType)f.ItemType; } }

        /// <summary>The parent folder; a store's root folder has the namespace for parent.</summary>
        public object Parent { get { return f.Parent == null ? (object)new NameSpace() : new MAPIFolder(f.Parent); } }

        public Items Items { get { return new Items(f); } }

        /// <summary>The same store folder.</summary>
        public override bool Equals(object obj) { return obj is MAPIFolder && ((MAPIFolder)obj).f == f; }

        public override int GetHashCode() { return f.GetHashCode(); }
    }

    /// <summary>The items of a folder, each through the one item wrapper of the stand-in (MailItem).</summary>
    public class Items
    {
        readonly Folder f;

        internal Items(Folder f) { this.f = f; }

        public int Count { get { return f.Items.Count; } }

        /// <summary>By position (from 1).</summary>
        public object this[object Index] { get { return new MailItem(f.Items[System.Convert.ToInt32(Index) - 1]); } }
    }

    /// <summary>The items selected in an explorer.</summary>
    public class Selection
    {
        internal readonly List<object> List = new List<object>();

        public int Count { get { return List.Count; } }

        /// <summary>By position (from 1).</summary>
        public object this[object Index] { get { return List[System.Convert.ToInt32(Index) - 1]; } }
    }

    public delegate void ExplorersEvents_NewExplorerEventHandler(Explorer Explorer);

    public interface Explorers
    {
        int Count { get; }
        Explorer Add(object Folder, object DisplayMode = null);
    }

    /// <summary>The open explorers of the application.</summary>
    public class ExplorersClass : Explorers
    {
        readonly Application app;
        internal readonly List<ExplorerClass> List = new List<ExplorerClass>();

        internal ExplorersClass(Application app) { this.app = app; }

        public int Count { get { return List.Count; } }

        public event ExplorersEvents_NewExplorerEventHandler NewExplorer;

        /// <summary>Opens an explorer on the folder; NewExplorer tells the add-ins.</summary>
        public Explorer Add(object Folder, object DisplayMode = null)
        {
            ExplorerClass e = new ExplorerClass(app, (MAPIFolder)Folder);
            List.Add(e);
            if (NewExplorer != null)
                NewExplorer(e);
            return e;
        }
    }

    public interface _Explorer
    {
        Application Application { get; }
        MAPIFolder CurrentFolder { get; set; }
        CommandBars CommandBars { get; }
        Selection Selection { get; }
        void Close();
    }

    public delegate void ExplorerEvents_10_BeforeFolderSwitchEventHandler(object NewFolder, ref bool Cancel);
    public delegate void ExplorerEvents_10_CloseEventHandler();

    public interface ExplorerEvents_10_Event
    {
        event ExplorerEvents_10_BeforeFolderSwitchEventHandler BeforeFolderSwitch;
        event ExplorerEvents_10_CloseEventHandler Close;
    }

    public interface Explorer : _Explorer, ExplorerEvents_10_Event
    {
    }

    /// <summary>An Outlook main window: its folder, selection and command bars (the menu bar with
    /// Outlook's own menus and the Standard toolbar).</summary>
    public class ExplorerClass : Explorer
    {
        readonly Application app;
        readonly CommandBars bars = new CommandBars();
        readonly Selection selection = new Selection();
        MAPIFolder folder;
        ExplorerEvents_10_CloseEventHandler close;

        internal ExplorerClass(Application app, MAPIFolder folder)
        {
            this.app = app;
            this.folder = folder;
            CommandBar menu = bars.Add("Menu Bar", MsoBarPosition.msoBarMenuBar, true, false);
            foreach (string caption in new[] { "&File", "&Edit", "&View", "&Go", "&Tools", "&Actions", "&Help" })
                menu.Controls.Add(MsoControlType.msoControlPopup, null, null, null, false).Caption = caption;
            bars.Add("Standard", MsoBarPosition.msoBarTop, false, false);
        }

        public Application Application { get { return app; } }

        public CommandBars CommandBars { get { return bars; } }

        public Selection Selection { get { return selection; } }

        /// <summary>Switching the folder asks BeforeFolderSwitch first, which may cancel it; the
        /// selection empties.</summary>
        public MAPIFolder CurrentFolder
        {
            get { return folder; }
            set
            {
                bool cancel = false;
                if (BeforeFolderSwitch != null)
                    BeforeFolderSwitch(value, ref cancel);
                if (cancel)
                    return;
                folder = value;
                selection.List.Clear();
            }
        }

        public event ExplorerEvents_10_BeforeFolderSwitchEventHandler BeforeFolderSwitch;

        public event ExplorerEvents_10_CloseEventHandler ExplorerEvents_10_Event_Close
        {
            add { close += value; }
            remove { close -= value; }
        }

        event ExplorerEvents_10_CloseEventHandler ExplorerEvents_10_Event.Close
        {
            add { close += value; }
            remove { close -= value; }
        }

        /// <summary>Closes the window: Close tells the add-ins, then it leaves the open explorers.</summary>
        public void Close()
        {
            if (close != null)
                close();
            ((ExplorersClass)app.Explorers).List.Remove(this);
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

        /// <summary>By position (from 1).</summary>
        public Attachment this[object Index] { get { return new Attachment(mail.List("Attachments")[System.Convert.ToInt32(Index) - 1]); } }

        public void Add(object Source, object Type = null, object Position = null, object DisplayName = null)
        {
            mail.List("Attachments").Add(Item.FileAttachment((string)Source, Type is OlAttachmentType ? (int)(OlAttachmentType)Type : 1,
                Position is int ? (int)Position : 0, DisplayName as string));
        }
    }

    public class Attachment
    {
        readonly Bag att;

        internal Attachment(Bag att) { this.att = att; }

        public string DisplayName { get { return att.Str("DisplayName"); } }
    }

    /// <summary>The changed or deleted occurrences of a recurring appointment (its "#Exceptions").</summary>
    public class Exceptions
    {
        readonly List<Bag> list;

        internal Exceptions(List<Bag> list) { this.list = list; }

        /// <summary>By position (from 1).</summary>
        public Exception this[object Index] { get { return new Exception(list[System.Convert.ToInt32(Index) - 1]); } }
    }

    public class Exception
    {
        readonly Bag ex;

        internal Exception(Bag ex) { this.ex = ex; }

        public System.DateTime OriginalDate { get { return (System.DateTime)ex.Get("OriginalDate"); } }
        public bool Deleted { get { return true.Equals(ex.Get("Deleted")); } }
    }

    /// <summary>The contacts an item is linked to (its "Links").</summary>
    public class Links
    {
        readonly List<Bag> list;

        internal Links(List<Bag> list) { this.list = list; }

        /// <summary>By position (from 1).</summary>
        public Link this[object Index] { get { return new Link(list[System.Convert.ToInt32(Index) - 1]); } }
    }

    public class Link
    {
        readonly Bag link;

        internal Link(Bag link) { this.link = link; }

        public string Name { get { return link.Str("Name"); } }
    }
}
