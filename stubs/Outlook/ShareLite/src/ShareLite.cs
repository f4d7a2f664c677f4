// Stand-in for shareLite (braveBex's COM library that watches registered Outlook folders for an
// extension and carries their items as binary streams), which cannot be had here. A session works
// over the MAPI store stand-in (Interop.Redemption, Store.cs): it reports to its extension the adds,
// changes and removals of items in its registered folders, keeps each item's shareLite ID beside the
// item ("#shareLite.ID"), and reads and writes items as streams.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Xml.Linq;
using MapiStore;

namespace shareLite
{
    /// <summary>What the library calls back in the product (029's OlDataEvents).</summary>
    public interface IShareLiteExt
    {
        string DatabasePath { get; }
        string ProductCode { get; }
        void onFolderReceived(Folder folder, string tag);
        void onItemAdded(Item item, ref bool ignoreEvent);
        void onItemChanged(Item item, ref bool ignoreEvent);
        void onItemDeleted(Item item, ref bool ignoreEvent);
        void onItemReceived(Item item, string tag, ref bool ignoreEvent);
        void onItemResend(Item item, string jobID, ref bool ignoreEvent);
        void onPostprocess(string itemID, string storeID);
    }

    public class Library
    {
        readonly List<Session2> sessions = new List<Session2>();

        /// <summary>A session (a Session2) reporting to ext.</summary>
        public object Logon(IShareLiteExt ext)
        {
            Session2 s = new Session2(ext);
            sessions.Add(s);
            return s;
        }

        /// <summary>Ends every session of this library: they report nothing more.</summary>
        public void ForceLogoff()
        {
            foreach (Session2 s in sessions)
                s.Close();
            sessions.Clear();
        }
    }

    public class LibraryClass : Library { }

    public class Session2
    {
        internal readonly IShareLiteExt Ext;
        readonly Dictionary<string, bool> locks = new Dictionary<string, bool>();
        MapiStore.Item quiet;

        internal Session2(IShareLiteExt ext)
        {
            Ext = ext;
            Folders = new Folders(this);
            Options = new Options();
            Profile.Logon(null);
            Profile.Changed += OnChange;
        }

        public Folders Folders { get; private set; }
        public Options Options { get; private set; }

        internal void Close() { Profile.Changed -= OnChange; }

        static MapiStore.Item Find(string entryID, string storeID)
        {
            MapiStore.Item it = Profile.Logon(null).Find(entryID, storeID) as MapiStore.Item;
            if (it == null)
                throw new COMException("Not an item: " + entryID, unchecked((int)0x80020003));
            return it;
        }

        /// <summary>The item, when shareLite knows it (it was imported, created or reported).</summary>
        public Item GetItemFromID(string ID, string EntryID, string StoreID)
        {
            MapiStore.Item it = Find(EntryID, StoreID);
            if (it.Props.Get("#shareLite.ID") == null)
                throw new COMException("The item is not known to shareLite: " + EntryID, unchecked((int)0x80020003));
            return new Item(this, it);
        }

        /// <summary>Makes an existing Outlook item known under the ID given (a new one when none).</summary>
        public void ImportItem(string ID, string EntryID, string StoreID)
        {
            Find(EntryID, StoreID).SetHidden("#shareLite.ID", ID ?? Guid.NewGuid().ToString("N"));
        }

        /// <summary>Changes to a locked item are not reported; an auto-unlock lock ends with the first.</summary>
        public void LockItem(string EntryID, string StoreID, bool autoUnlock)
        {
            lock (locks)
                locks[EntryID + "|" + StoreID] = autoUnlock;
        }

        public void UnlockItem(string EntryID, string StoreID)
        {
            lock (locks)
                locks.Remove(EntryID + "|" + StoreID);
        }

        /// <summary>Runs a change the session makes itself, which it does not report.</summary>
        internal void Quietly(MapiStore.Item it, Action a)
        {
            quiet = it;
            try
            {
                a();
            }
            finally
            {
                quiet = null;
            }
        }

        void OnChange(Notice n)
        {
            if (n.Item == null || n.Item == quiet || !Folders.Has(n.Folder))
                return;
            string key = n.Item.EntryID + "|" + n.Folder.Store.StoreID;
            lock (locks)
            {
                bool auto;
                if (locks.TryGetValue(key, out auto))
                {
                    if (auto)
                        locks.Remove(key);
                    return;
                }
            }
            if (n.Kind == Change.ItemChanged && n.OnlyTime && true.Equals(Options.Value("IgnoreModificationTimeChanges")))
                return;
            if (n.Kind != Change.ItemRemoved && n.Item.Props.Get("#shareLite.ID") == null)
                n.Item.SetHidden("#shareLite.ID", Guid.NewGuid().ToString("N"));
            Item item = new Item(this, n.Item, n.Folder);
            bool ignore = false;
            if (n.Kind == Change.ItemAdded)
                Ext.onItemAdded(item, ref ignore);
            else if (n.Kind == Change.ItemChanged)
                Ext.onItemChanged(item, ref ignore);
            else
                Ext.onItemDeleted(item, ref ignore);
            if (!ignore)
                Ext.onPostprocess(item.ID, item.StoreID);
        }
    }

    /// <summary>The session's registered folders, 1-based.</summary>
    public class Folders
    {
        readonly Session2 session;
        readonly List<Folder> list = new List<Folder>();

        internal Folders(Session2 session) { this.session = session; }

        public int Count { get { return list.Count; } }

        internal bool Has(MapiStore.Folder f)
        {
            lock (list)
                return list.Any(x => x.F == f);
        }

        internal Folder Of(MapiStore.Folder f)
        {
            lock (list)
                return list.FirstOrDefault(x => x.F == f) ?? new Folder(session, f, f.EntryID);
        }

        /// <summary>DISP_E_MEMBERNOTFOUND (0x80020003) when the folder is not registered.</summary>
        public Folder Find(string ID, string EntryID, string StoreID)
        {
            lock (list)
            {
                Folder f = list.FirstOrDefault(x => ID != null ? x.ID == ID
                    : string.Equals(x.EntryID, EntryID, StringComparison.OrdinalIgnoreCase) && string.Equals(x.StoreID, StoreID, StringComparison.OrdinalIgnoreCase));
                if (f == null)
                    throw new COMException("The folder is not registered.", unchecked((int)0x80020003));
                return f;
            }
        }

        /// <summary>Registers the folder under ID and runs its first job: each item it holds is
        /// given its shareLite ID and offered to the extension as a resend, then the folder is
        /// reported received.</summary>
        public Folder Add(string EntryID, string StoreID, string ID, object progress)
        {
            MapiStore.Folder sf = Profile.Logon(null).Find(EntryID, StoreID) as MapiStore.Folder;
            if (sf == null)
                throw new COMException("Not a folder: " + EntryID, unchecked((int)0x80020003));
            Folder f = new Folder(session, sf, ID ?? EntryID);
            lock (list)
                list.Add(f);
            string job = Guid.NewGuid().ToString("N");
            List<MapiStore.Item> items = Profile.Call(() =>
            {
                foreach (MapiStore.Item it in sf.Items.Where(i => i.Props.Get("#shareLite.ID") == null))
                    it.Props["#shareLite.ID"] = Guid.NewGuid().ToString("N");
                sf.Store.Save();
                return sf.Items.ToList();
            });
            foreach (MapiStore.Item it in items)
            {
                bool ignore = false;
                session.Ext.onItemResend(new Item(session, it, sf), job, ref ignore);
            }
            session.Ext.onFolderReceived(f, job);
            return f;
        }

        public void Remove(object Index)
        {
            lock (list)
                list.RemoveAt(Convert.ToInt32(Index) - 1);
        }
    }

    public class Folder
    {
        readonly Session2 session;
        internal readonly MapiStore.Folder F;

        internal Folder(Session2 session, MapiStore.Folder f, string id)
        {
            this.session = session;
            F = f;
            ID = id;
        }

        public string ID { get; private set; }
        public string EntryID { get { return F.EntryID; } }
        public string StoreID { get { return F.Store.StoreID; } }

        /// <summary>Makes an Outlook item in the folder from a stream, known under id (a new one when none).</summary>
        public Item CreateItem(object bin, object id)
        {
            MapiStore.Item it = F.NewItem(null);
            Bag props = Item.FromStream((byte[])bin);
            props["#shareLite.ID"] = id as string ?? Guid.NewGuid().ToString("N");
            session.Quietly(it, () => it.Save(props));
            return new Item(session, it);
        }
    }

    public interface IItem
    {
        string ID { get; }
        string EntryID { get; }
        string StoreID { get; }
        /// <summary>The item as bytes; setting it and Submit replaces the item's properties.</summary>
        object Stream { get; set; }
        void Submit();
        object GetProperty(uint PropTag);
        /// <summary>MAPI property tags the Stream leaves out from now on.</summary>
        void SetExcludedProps(ref Array Props);
        Folder Folder { get; }
    }

    public class Item : IItem
    {
        readonly Session2 session;
        readonly MapiStore.Item it;
        readonly MapiStore.Folder folder;
        byte[] stream;
        Array excluded = new object[0];

        internal Item(Session2 session, MapiStore.Item it, MapiStore.Folder folder = null)
        {
            this.session = session;
            this.it = it;
            this.folder = folder ?? it.Folder;
        }

        public string ID { get { return it.Props.Str("#shareLite.ID"); } }
        public string EntryID { get { return it.EntryID; } }
        public string StoreID { get { return folder.Store.StoreID; } }
        public Folder Folder { get { return session.Folders.Of(folder); } }

        public object Stream
        {
            get
            {
                if (stream != null)
                    return stream;
                Bag b = Visible(it.Props);
                foreach (object tag in excluded)
                    b.Remove(Tags.Key(unchecked((int)Convert.ToUInt32(tag))));
                return Encoding.UTF8.GetBytes(b.ToXml("Item").ToString());
            }
            set { stream = (byte[])value; }
        }

        public void Submit()
        {
            if (stream != null)
                session.Quietly(it, () => it.Save(FromStream(stream)));
            stream = null;
        }

        /// <summary>A MAPI property by tag; dates as OLE automation dates, as MAPI gives PT_SYSTIME.</summary>
        public object GetProperty(uint PropTag)
        {
            object v = Tags.Get(it.Props, unchecked((int)PropTag));
            return v is DateTime ? ((DateTime)v).ToOADate() : v;
        }

        public void SetExcludedProps(ref Array Props)
        {
            excluded = Props;
        }

        static Bag Visible(Bag b)
        {
            Bag c = b.Copy();
            foreach (string k in c.Keys.Where(k => k.StartsWith("#")).ToList())
                c.Remove(k);
            return c;
        }

        internal static Bag FromStream(byte[] bin)
        {
            Bag b = Bag.FromXml(XElement.Parse(Encoding.UTF8.GetString(bin)));
            b.Remove("EntryID");
            return b;
        }
    }

    public class Options
    {
        readonly List<Option> list = new List<Option> { new Option { Name = "IgnoreModificationTimeChanges", Value = true } };

        public int Count { get { return list.Count; } }
        /// <summary>1-based.</summary>
        public object this[object Index] { get { return list[Convert.ToInt32(Index) - 1]; } }

        internal object Value(string name) { return list.First(o => o.Name == name).Value; }
    }

    public class Option
    {
        public string Name { get; set; }
        public object Value { get; set; }
    }
}
