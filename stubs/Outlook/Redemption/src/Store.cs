// Stand-in for MAPI's message stores (the Outlook profile and its .pst files), which Outlook,
// MOM.dll, Redemption and shareLite all read and write and which cannot be had here. One profile
// folder lists the store files; each store is one XML file: its folder tree, and every item as a
// property bag keyed by Outlook property names (MessageClass, Subject, ...), MAPI tags ("0x0037")
// or named properties ("{guid}name").
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace MapiStore
{
    /// <summary>Property values: string, int, bool, double, DateTime, byte[], Bag, List&lt;Bag&gt;.</summary>
    public class Bag : Dictionary<string, object>
    {
        public Bag() : base(StringComparer.OrdinalIgnoreCase) { }

        public object Get(string name)
        {
            object v;
            return TryGetValue(name, out v) ? v : null;
        }

        public string Str(string name) { return Convert.ToString(Get(name)); }

        public List<Bag> List(string name)
        {
            List<Bag> l = Get(name) as List<Bag>;
            if (l == null)
                this[name] = l = new List<Bag>();
            return l;
        }

        /// <summary>Stores a value as one of the bag's types: enums as int, null removes.</summary>
        public void Set(string name, object v)
        {
            if (v == null || v is System.Reflection.Missing)
                Remove(name);
            else
                this[name] = v is Enum || v is short || v is byte || v is long || v is uint ? Convert.ToInt32(v)
                    : v is float || v is decimal ? Convert.ToDouble(v) : v;
        }

        public Bag Copy() { return FromXml(ToXml("b")); }

        public XElement ToXml(string element)
        {
            XElement e = new XElement(element);
            foreach (KeyValuePair<string, object> p in this)
            {
                object v = p.Value;
                string t = v is string ? "s" : v is int ? "i" : v is bool ? "b" : v is double ? "d" : v is DateTime ? "t"
                    : v is byte[] ? "x" : v is Bag ? "B" : "L";
                XElement pe = new XElement("p", new XAttribute("n", p.Key), new XAttribute("t", t));
                if (v is Bag) pe.Add(((Bag)v).ToXml("b"));
                else if (v is List<Bag>) pe.Add(((List<Bag>)v).Select(b => b.ToXml("b")));
                else if (v is DateTime) pe.Value = ((DateTime)v).ToString("o");
                else if (v is byte[]) pe.Value = Convert.ToBase64String((byte[])v);
                else pe.Value = Convert.ToString(v, CultureInfo.InvariantCulture);
                e.Add(pe);
            }
            return e;
        }

        public static Bag FromXml(XElement e)
        {
            Bag b = new Bag();
            foreach (XElement p in e.Elements("p"))
            {
                string s = p.Value;
                switch ((string)p.Attribute("t"))
                {
                    case "s": b[(string)p.Attribute("n")] = s; break;
                    case "i": b[(string)p.Attribute("n")] = int.Parse(s, CultureInfo.InvariantCulture); break;
                    case "b": b[(string)p.Attribute("n")] = bool.Parse(s); break;
                    case "d": b[(string)p.Attribute("n")] = double.Parse(s, CultureInfo.InvariantCulture); break;
                    case "t": b[(string)p.Attribute("n")] = DateTime.Parse(s, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind); break;
                    case "x": b[(string)p.Attribute("n")] = Convert.FromBase64String(s); break;
                    case "B": b[(string)p.Attribute("n")] = FromXml(p.Element("b")); break;
                    default: b[(string)p.Attribute("n")] = p.Elements("b").Select(FromXml).ToList(); break;
                }
            }
            return b;
        }
    }

    public enum Change { ItemAdded, ItemChanged, ItemRemoved, FolderAdded, FolderChanged, FolderRemoved }

    /// <summary>One change: Folder is where it happened (the item's folder, or the parent of the
    /// changed folder); OnlyTime tells a save that changed nothing but the modification time.</summary>
    public class Notice
    {
        public Change Kind;
        public Folder Folder;
        public Folder Subfolder;
        public Item Item;
        public bool OnlyTime;
    }

    public class Folder
    {
        public Store Store;
        public Folder Parent;
        public Bag Props = new Bag();
        public List<Folder> Folders = new List<Folder>();
        public List<Item> Items = new List<Item>();
        /// <summary>Event handlers the object models hung on this folder's subfolder collection.</summary>
        public Dictionary<string, Delegate> Sinks = new Dictionary<string, Delegate>();

        public string EntryID { get { return Props.Str("EntryID"); } }
        public string Name { get { return Props.Str("Name"); } }
        /// <summary>OlItemType of the items it holds: 0 mail, 1 appointment, 2 contact, 3 task, 4 journal, 5 note.</summary>
        public int ItemType { get { return Convert.ToInt32(Props.Get("DefaultItemType")); } }
        /// <summary>The OlDefaultFolders number when it is one of the store's default folders, else 0.</summary>
        public int DefaultFolder { get { return Convert.ToInt32(Props.Get("DefaultFolder")); } }

        /// <summary>The item types that OlDefaultFolders numbers stand for (Folders.Add takes them).</summary>
        public static int TypeOf(int defaultFolder)
        {
            switch (defaultFolder)
            {
                case 9: return 1;
                case 10: return 2;
                case 13: return 3;
                case 11: return 4;
                case 12: return 5;
                default: return 0;
            }
        }

        public Folder Add(string name, int itemType)
        {
            Folder f = new Folder { Store = Store, Parent = this };
            f.Props["EntryID"] = Profile.NewID();
            f.Props["Name"] = name;
            f.Props["DefaultItemType"] = itemType;
            Profile.Do(() =>
            {
                if (Folders.Any(x => string.Equals(x.Name, name, StringComparison.OrdinalIgnoreCase)))
                    throw new System.Runtime.InteropServices.COMException("A folder named " + name + " already exists.", unchecked((int)0x80040604));
                Folders.Add(f);
                Store.Index(f);
                Store.Save();
                Profile.Raise(new Notice { Kind = Change.FolderAdded, Folder = this, Subfolder = f });
            });
            return f;
        }

        public void SetProp(string name, object value)
        {
            Profile.Do(() =>
            {
                Props.Set(name, value);
                Store.Save();
                if (Parent != null)
                    Profile.Raise(new Notice { Kind = Change.FolderChanged, Folder = Parent, Subfolder = this });
            });
        }

        public void MoveTo(Folder dest)
        {
            Profile.Do(() =>
            {
                Folder old = Parent;
                old.Folders.Remove(this);
                Store.IndexTree(this, false);
                dest.Folders.Add(this);
                Parent = dest;
                Walk(f => f.Store = dest.Store);
                Store.IndexTree(this, true);
                old.Store.Save();
                dest.Store.Save();
                Profile.Raise(new Notice { Kind = Change.FolderRemoved, Folder = old, Subfolder = this });
                Profile.Raise(new Notice { Kind = Change.FolderAdded, Folder = dest, Subfolder = this });
            });
        }

        /// <summary>Moves the folder to its store's Deleted Items, or removes it when it is there.</summary>
        public void Delete()
        {
            Folder deleted = Store.GetDefaultFolder(3);
            if (deleted != null && deleted != this && !deleted.Contains(this))
            {
                MoveTo(deleted);
                return;
            }
            Profile.Do(() =>
            {
                Parent.Folders.Remove(this);
                Store.IndexTree(this, false);
                Store.Save();
                Profile.Raise(new Notice { Kind = Change.FolderRemoved, Folder = Parent, Subfolder = this });
            });
        }

        public bool Contains(Folder f)
        {
            for (Folder p = f.Parent; p != null; p = p.Parent)
                if (p == this)
                    return true;
            return false;
        }

        /// <summary>This folder and every folder under it.</summary>
        public void Walk(Action<Folder> a)
        {
            a(this);
            foreach (Folder f in Folders.ToList())
                f.Walk(a);
        }

        public string Path { get { return (Parent == null ? @"\\" : Parent.Path + @"\") + Name; } }

        /// <summary>A new item of the folder's kind (or of the message class given), not yet saved.</summary>
        public Item NewItem(string messageClass)
        {
            Item it = new Item { Folder = this };
            it.Props["MessageClass"] = messageClass ?? Item.ClassOf(ItemType);
            it.Props["Importance"] = 1;
            if (it.Props.Str("MessageClass").StartsWith("IPM.Appointment"))
            {
                DateTime start = DateTime.Today.AddMinutes(30 * Math.Ceiling((DateTime.Now - DateTime.Today).TotalMinutes / 30));
                it.Props["Start"] = start;
                it.Props["momEnd"] = start.AddMinutes(30);
                it.Props["Duration"] = 30;
                it.Props["BusyStatus"] = 2;
            }
            return it;
        }

        internal XElement ToXml()
        {
            return new XElement("Folder", Props.ToXml("b"), Folders.Select(f => f.ToXml()),
                Items.Select(i => i.Props.ToXml("Item")));
        }

        internal static Folder FromXml(XElement e, Store store, Folder parent)
        {
            Folder f = new Folder { Store = store, Parent = parent, Props = Bag.FromXml(e.Element("b")) };
            store.Index(f);
            foreach (XElement c in e.Elements("Folder"))
                f.Folders.Add(FromXml(c, store, f));
            foreach (XElement i in e.Elements("Item"))
            {
                Item it = new Item { Folder = f, Props = Bag.FromXml(i) };
                f.Items.Add(it);
                store.Index(it);
            }
            return f;
        }
    }

    public class Item
    {
        public Folder Folder;
        public Bag Props = new Bag();
        /// <summary>For an occurrence of a recurring appointment: its master and original start.</summary>
        public Item Master;
        public DateTime OriginalDate;

        public string EntryID { get { return Props.Str("EntryID"); } }
        public string MessageClass { get { return Props.Str("MessageClass"); } }
        public bool IsNew { get { return Master == null && !Folder.Items.Contains(this); } }

        public static string ClassOf(int itemType)
        {
            string[] classes = { "IPM.Note", "IPM.Appointment", "IPM.Contact", "IPM.Task", "IPM.Activity", "IPM.StickyNote", "IPM.Post", "IPM.DistList" };
            return itemType >= 0 && itemType < classes.Length ? classes[itemType] : classes[0];
        }

        /// <summary>Saves the given properties as this item's: a new item gets its EntryID and joins
        /// its folder. An occurrence is saved as an exception of its master.</summary>
        public void Save(Bag props)
        {
            Profile.Do(() =>
            {
                if (Master != null)
                {
                    SaveException(props, false);
                    return;
                }
                bool isNew = IsNew;
                DateTime now = DateTime.Now;
                string before = isNew ? null : Stamp(Props);
                props["LastModificationTime"] = now;
                if (isNew)
                {
                    props["EntryID"] = Profile.NewID();
                    props["CreationTime"] = now;
                }
                else
                {
                    // A save keeps the item's identity and what is kept beside it ("#..." properties:
                    // shareLite's ID, a recurring item's exceptions), which only the store writes.
                    props["EntryID"] = EntryID;
                    props.Set("CreationTime", Props.Get("CreationTime"));
                    foreach (string k in props.Keys.Where(k => k.StartsWith("#")).ToList())
                        props.Remove(k);
                    foreach (KeyValuePair<string, object> p in Props.Where(p => p.Key.StartsWith("#")))
                        props[p.Key] = p.Value;
                }
                Props = props.Copy();
                if (isNew)
                {
                    Folder.Items.Add(this);
                    Folder.Store.Index(this);
                }
                Folder.Store.Save();
                Profile.Raise(new Notice { Kind = isNew ? Change.ItemAdded : Change.ItemChanged, Folder = Folder, Item = this, OnlyTime = before == Stamp(Props) });
            });
        }

        /// <summary>Sets a property a library keeps beside the item ("#name"): no notice, no new
        /// modification time.</summary>
        public void SetHidden(string name, object value)
        {
            Profile.Do(() =>
            {
                Props.Set(name, value);
                Folder.Store.Save();
            });
        }

        public static Bag FileAttachment(string path, int type, int position, string displayName)
        {
            return new Bag
            {
                { "FileName", System.IO.Path.GetFileName(path) }, { "DisplayName", displayName ?? System.IO.Path.GetFileName(path) },
                { "Position", position }, { "momType", type }, { "Data", File.ReadAllBytes(path) }
            };
        }

        static string Stamp(Bag b)
        {
            Bag c = b.Copy();
            c.Remove("LastModificationTime");
            return c.ToXml("b").ToString();
        }

        void SaveException(Bag props, bool deleted)
        {
            List<Bag> exceptions = Master.Props.List("#Exceptions");
            exceptions.RemoveAll(x => (DateTime)x["OriginalDate"] == OriginalDate);
            Bag ex = new Bag { { "OriginalDate", OriginalDate }, { "Deleted", deleted } };
            if (!deleted)
                ex["Item"] = props.Copy();
            exceptions.Add(ex);
            Master.Save(Master.Props.Copy());
        }

        /// <summary>Moves the item to its store's Deleted Items, or removes it when it is there.</summary>
        public void Delete()
        {
            if (Master != null)
            {
                Profile.Do(() => SaveException(null, true));
                return;
            }
            if (IsNew)
                return;
            Folder deleted = Folder.Store.GetDefaultFolder(3);
            if (deleted != null && deleted != Folder)
            {
                MoveTo(deleted);
                return;
            }
            Profile.Do(() =>
            {
                Folder.Items.Remove(this);
                Folder.Store.Unindex(this);
                Folder.Store.Save();
                Profile.Raise(new Notice { Kind = Change.ItemRemoved, Folder = Folder, Item = this });
            });
        }

        public void MoveTo(Folder dest)
        {
            Profile.Do(() =>
            {
                Folder old = Folder;
                old.Items.Remove(this);
                old.Store.Unindex(this);
                Folder = dest;
                dest.Items.Add(this);
                dest.Store.Index(this);
                old.Store.Save();
                dest.Store.Save();
                Profile.Raise(new Notice { Kind = Change.ItemRemoved, Folder = old, Item = this });
                Profile.Raise(new Notice { Kind = Change.ItemAdded, Folder = dest, Item = this });
            });
        }
    }

    public class Store
    {
        public string Path;
        public string StoreID;
        public Folder Root;
        readonly Dictionary<string, object> ids = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        public string Name { get { return Root.Name; } }

        internal void Index(Folder f) { ids[f.EntryID] = f; }
        internal void Index(Item i) { ids[i.EntryID] = i; }
        internal void Unindex(Item i) { ids.Remove(i.EntryID); }

        /// <summary>Adds to or takes from the index a folder, its subfolders and their items.</summary>
        internal void IndexTree(Folder folder, bool add)
        {
            folder.Walk(f =>
            {
                foreach (object o in f.Items.Cast<object>().Concat(new[] { f }))
                    if (add)
                        ids[o is Item ? ((Item)o).EntryID : f.EntryID] = o;
                    else
                        ids.Remove(o is Item ? ((Item)o).EntryID : f.EntryID);
            });
        }

        public object Find(string entryID)
        {
            object o;
            return entryID != null && ids.TryGetValue(entryID, out o) ? o : null;
        }

        public Folder GetDefaultFolder(int defaultFolder)
        {
            return Root.Folders.FirstOrDefault(f => f.DefaultFolder == defaultFolder);
        }

        public void Save()
        {
            File.WriteAllText(Path, new XElement("Store", new XAttribute("StoreID", StoreID), Root.ToXml()).ToString());
        }

        /// <summary>Opens the store file, or makes it with the given folders (name, OlDefaultFolders
        /// number) when there is none yet.</summary>
        internal static Store Open(string path, string name, params object[] defaultFolders)
        {
            Store s = new Store { Path = path };
            if (File.Exists(path))
            {
                XElement e = XElement.Load(path);
                s.StoreID = (string)e.Attribute("StoreID");
                s.Root = Folder.FromXml(e.Element("Folder"), s, null);
                return s;
            }
            s.StoreID = "0000000038A1BB1005E5101AA1BB08002B2A56C2" + Guid.NewGuid().ToString("N").ToUpperInvariant();
            s.Root = new Folder { Store = s };
            s.Root.Props["EntryID"] = Profile.NewID();
            s.Root.Props["Name"] = name;
            s.Index(s.Root);
            for (int i = 0; i < defaultFolders.Length; i += 2)
            {
                Folder f = new Folder { Store = s, Parent = s.Root };
                f.Props["EntryID"] = Profile.NewID();
                f.Props["Name"] = defaultFolders[i];
                f.Props["DefaultFolder"] = defaultFolders[i + 1];
                f.Props["DefaultItemType"] = Folder.TypeOf((int)defaultFolders[i + 1]);
                s.Root.Folders.Add(f);
                s.Index(f);
            }
            Directory.CreateDirectory(System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(path)));
            s.Save();
            return s;
        }
    }

    /// <summary>The MAPI profile: a folder under Root holding profile.xml (the store files it
    /// mounts) and its default store Outlook.pst. One profile is open per process.</summary>
    public class Profile
    {
        /// <summary>Where profiles live; the host sets it, else Outlook's own place.</summary>
        public static string Root = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Microsoft", "Outlook");
        public static Profile Current;
        public static readonly object Sync = new object();
        /// <summary>Raised after each change, outside the store lock.</summary>
        public static event Action<Notice> Changed;

        public string Name;
        public string Dir;
        public List<Store> Stores = new List<Store>();
        public Store Default { get { return Stores[0]; } }

        [ThreadStatic] static List<Notice> pending;
        [ThreadStatic] static int depth;

        public static string NewID() { return "00000000" + Guid.NewGuid().ToString("N").ToUpperInvariant(); }

        /// <summary>Runs under the store lock; the changes it made are raised once the outermost
        /// call has left the lock, as a COM server raises its events after the call.</summary>
        public static T Call<T>(Func<T> f)
        {
            depth++;
            try
            {
                lock (Sync) return f();
            }
            finally
            {
                if (--depth == 0)
                    Flush();
            }
        }

        public static void Do(Action a) { Call<object>(() => { a(); return null; }); }

        internal static void Raise(Notice n)
        {
            (pending ?? (pending = new List<Notice>())).Add(n);
        }

        static void Flush()
        {
            while (pending != null)
            {
                List<Notice> p = pending;
                pending = null;
                foreach (Notice n in p)
                    foreach (Action<Notice> listener in Changed == null ? new Delegate[0] : Changed.GetInvocationList())
                        try
                        {
                            listener(n);
                        }
                        catch (Exception)
                        {
                            // A failing listener is passed over, as a COM server passes over a failing sink.
                        }
            }
        }

        public static bool Exists(string name) { return Directory.Exists(System.IO.Path.Combine(Root, name)); }

        /// <summary>Opens the named profile (null: the default one, "Outlook"), making it with its
        /// default store when it does not exist; later logons share the open profile.</summary>
        public static Profile Logon(string name)
        {
            return Call(() =>
            {
                if (Current != null)
                    return Current;
                Profile p = new Profile { Name = string.IsNullOrEmpty(name) ? "Outlook" : name };
                p.Dir = System.IO.Path.Combine(Root, p.Name);
                Directory.CreateDirectory(p.Dir);
                p.Stores.Add(Store.Open(System.IO.Path.Combine(p.Dir, "Outlook.pst"), "Personal Folders",
                    "Deleted Items", 3, "Inbox", 6, "Outbox", 4, "Sent Items", 5, "Calendar", 9, "Contacts", 10,
                    "Journal", 11, "Notes", 12, "Tasks", 13, "Drafts", 16, "Junk E-mail", 23));
                string list = System.IO.Path.Combine(p.Dir, "profile.xml");
                if (File.Exists(list))
                    foreach (XElement s in XElement.Load(list).Elements("Store"))
                        if (File.Exists((string)s.Attribute("Path")))
                            p.Stores.Add(Store.Open((string)s.Attribute("Path"), null));
                return Current = p;
            });
        }

        /// <summary>Mounts the store file at path, making it (with a Deleted Items folder) when absent.</summary>
        public Store AddStore(string path, string displayName)
        {
            return Call(() =>
            {
                Store s = Stores.FirstOrDefault(x => string.Equals(System.IO.Path.GetFullPath(x.Path), System.IO.Path.GetFullPath(path)));
                if (s != null)
                    return s;
                s = Store.Open(path, string.IsNullOrEmpty(displayName) ? "Personal Folders" : displayName, "Deleted Items", 3);
                Stores.Add(s);
                SaveList();
                return s;
            });
        }

        public void RemoveStore(Store s)
        {
            Do(() =>
            {
                if (s == Default)
                    throw new InvalidOperationException("The default store cannot be removed.");
                Stores.Remove(s);
                SaveList();
            });
        }

        void SaveList()
        {
            new XElement("Profile", Stores.Skip(1).Select(s => new XElement("Store", new XAttribute("Path", System.IO.Path.GetFullPath(s.Path)))))
                .Save(System.IO.Path.Combine(Dir, "profile.xml"));
        }

        /// <summary>The folder or item with this EntryID in the store with this StoreID (any store
        /// when none is given); MAPI_E_NOT_FOUND when there is none.</summary>
        public object Find(string entryID, object storeID)
        {
            return Call(() =>
            {
                string sid = storeID as string;
                foreach (Store s in Stores)
                    if (string.IsNullOrEmpty(sid) || string.Equals(s.StoreID, sid, StringComparison.OrdinalIgnoreCase))
                    {
                        object o = s.Find(entryID);
                        if (o != null)
                            return o;
                    }
                throw new System.Runtime.InteropServices.COMException("The object could not be found.", unchecked((int)0x8004010F));
            });
        }
    }

    /// <summary>MAPI property tags: the well-known ones are kept under their Outlook property names,
    /// named properties under "{guid}name", other tags under their hex id.</summary>
    public static class Tags
    {
        static readonly Dictionary<int, string> known = new Dictionary<int, string>
        {
            { 0x001A, "MessageClass" }, { 0x0037, "Subject" }, { 0x1000, "Body" }, { 0x3007, "CreationTime" },
            { 0x3008, "LastModificationTime" }, { 0x0039, "SentOn" }, { 0x0E06, "ReceivedTime" }, { 0x0C1A, "SenderName" },
            { 0x0C1E, "SenderEmailType" }, { 0x0C1F, "SenderEmailAddress" }, { 0x0FFF, "EntryID" }, { 0x0E08, "Size" }
        };
        static readonly List<string> names = new List<string>();

        /// <summary>The id (high word of the tag) of a named property, given for the process' life.</summary>
        public static int IdOfName(string guid, object name)
        {
            lock (names)
            {
                string key = "{" + guid.Trim('{', '}').ToUpperInvariant() + "}" + Convert.ToString(name, CultureInfo.InvariantCulture);
                int i = names.IndexOf(key);
                if (i < 0)
                {
                    names.Add(key);
                    i = names.Count - 1;
                }
                return (0x8000 + i) << 16;
            }
        }

        public static string Key(int tag)
        {
            int id = (tag >> 16) & 0xFFFF;
            string name;
            if (known.TryGetValue(id, out name))
                return name;
            lock (names)
                if (id >= 0x8000 && id - 0x8000 < names.Count)
                    return names[id - 0x8000];
            return "0x" + id.ToString("X4");
        }

        public static object Get(Bag b, int tag)
        {
            object v = b.Get(Key(tag));
            if (v is string && (tag & 0xFFFF) == 0x0102)
                v = Enumerable.Range(0, ((string)v).Length / 2).Select(i => Convert.ToByte(((string)v).Substring(i * 2, 2), 16)).ToArray();
            return v;
        }
    }
}
