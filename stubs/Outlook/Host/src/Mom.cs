// Stand-in for the product's native MOM.dll COM server (an Outlook-like object model over MAPI),
// which cannot be had here: the server objects behind the MOM interop's interfaces, over the MAPI
// store stand-in (Interop.Redemption, Store.cs). They answer the members OutlookProvider (008)
// calls; simple properties are read from and written to the object's property bag by name.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using MapiStore;

namespace OutlookHost
{
    abstract class MomObject
    {
        /// <summary>The MOM coclass (or interface) the object's proxy stands for.</summary>
        public abstract Type MomType { get; }
        /// <summary>Event handlers hooked on the object through its event interface.</summary>
        public virtual Dictionary<string, Delegate> Sinks { get { return null; } }

        protected static Profile P { get { return Profile.Logon(null); } }

        protected static COMException NotFound(string what)
        {
            return new COMException("The attempted operation failed. An object could not be found: " + what, unchecked((int)0x8004010F));
        }
    }

    /// <summary>An object whose simple properties live in a bag; unset ones read as Outlook gives
    /// them: "", 0, false, and 1/1/4501 for dates.</summary>
    abstract class MomBag : MomObject
    {
        internal abstract Bag Props { get; }

        public virtual object Get(string name, Type t)
        {
            object v = Props.Get(name);
            if (v != null)
                return v;
            return t == typeof(string) ? "" : t == typeof(DateTime) ? (object)new DateTime(4501, 1, 1) : null;
        }

        public virtual void Set(string name, object v) { Props.Set(name, v); }
    }

    class MomApplication : MomObject
    {
        public static readonly MomApplication Instance = new MomApplication();
        public override Type MomType { get { return typeof(MOM.ApplicationClass); } }

        public string Name { get { return "MOM"; } }
        public string Version { get { return "1.4.0"; } }
        public string LogLocation { get; set; }
        public int LogSize { get; set; }
        public MomNameSpace Session { get { return new MomNameSpace(); } }
        public MomNameSpace GetNamespace(string type) { return new MomNameSpace(); }

        /// <summary>A new item of that type for its default folder (mail and posts for Drafts).</summary>
        public MomItem CreateItem(object type)
        {
            int t = Convert.ToInt32(type);
            int[] folders = { 16, 9, 10, 13, 11, 12, 16, 10 };
            return new MomItem(P.Default.GetDefaultFolder(folders[t]).NewItem(Item.ClassOf(t)));
        }

        /// <summary>The server lives as long as the process that hosts it.</summary>
        public void Quit() { }
    }

    class MomNameSpace : MomObject
    {
        public override Type MomType { get { return typeof(MOM.NameSpaceClass); } }

        public MomApplication Application { get { return MomApplication.Instance; } }
        public MomApplication Parent { get { return MomApplication.Instance; } }
        public string momType { get { return "MAPI"; } }
        public MomFolders Folders { get { return new MomFolders(null); } }

        public void Logon(object profile = null, object password = null, object showDialog = null, object newSession = null)
        {
            Profile.Logon(profile as string);
        }

        /// <summary>The profile stays open for the process, as Outlook keeps it while it runs.</summary>
        public void Logoff() { }

        public MomFolder GetDefaultFolder(object type)
        {
            Folder f = P.Default.GetDefaultFolder(Convert.ToInt32(type));
            if (f == null)
                throw NotFound("default folder " + type);
            return new MomFolder(f);
        }

        public MomFolder GetFolderFromID(string entryID, object storeID = null)
        {
            Folder f = P.Find(entryID, storeID) as Folder;
            if (f == null)
                throw NotFound(entryID);
            return new MomFolder(f);
        }

        public MomItem GetItemFromID(string entryID, object storeID = null)
        {
            Item it = P.Find(entryID, storeID) as Item;
            if (it == null)
                throw NotFound(entryID);
            return new MomItem(it);
        }

        public void AddStore(object store) { P.AddStore((string)store, null); }
        public void AddStoreEx(object store, object type) { P.AddStore((string)store, null); }
        public void AddStoreEx2(object store, object type, string displayName) { P.AddStore((string)store, displayName); }
        public void RemoveStore(MomFolder folder) { P.RemoveStore(folder.F.Store); }
    }

    /// <summary>The subfolders of a folder, or the stores of the profile (their root folders).</summary>
    class MomFolders : MomObject
    {
        static readonly Dictionary<string, Delegate> storeSinks = new Dictionary<string, Delegate>();
        readonly Folder parent;
        int cursor;

        public MomFolders(Folder parent) { this.parent = parent; }

        public override Type MomType { get { return typeof(MOM.FoldersClass); } }
        public override Dictionary<string, Delegate> Sinks { get { return parent != null ? parent.Sinks : storeSinks; } }

        List<Folder> List { get { return parent != null ? parent.Folders : P.Stores.Select(s => s.Root).ToList(); } }

        public int Count { get { return List.Count; } }
        public object Parent { get { return parent != null ? (object)new MomFolder(parent) : new MomNameSpace(); } }

        public MomFolder Item(object index)
        {
            List<Folder> l = List;
            Folder f = index is string ? l.FirstOrDefault(x => string.Equals(x.Name, (string)index, StringComparison.OrdinalIgnoreCase))
                : Convert.ToInt32(index) >= 1 && Convert.ToInt32(index) <= l.Count ? l[Convert.ToInt32(index) - 1] : null;
            if (f == null)
                throw NotFound(Convert.ToString(index));
            return new MomFolder(f);
        }

        /// <summary>type is an OlDefaultFolders number naming the kind of items; none or
        /// olFolderTopLevel gives the parent's kind.</summary>
        public MomFolder Add(string name, object type = null)
        {
            if (parent == null)
                throw new COMException("Stores are added through NameSpace.AddStore.", unchecked((int)0x80004001));
            int df = type == null || type is System.Reflection.Missing ? 0 : Convert.ToInt32(type);
            return new MomFolder(parent.Add(name, df == 0 ? parent.ItemType : Folder.TypeOf(df)));
        }

        public MomFolder GetFirst() { return At(cursor = 0); }
        public MomFolder GetNext() { return At(++cursor); }
        public MomFolder GetLast() { return At(cursor = Count - 1); }
        public MomFolder GetPrevious() { return At(--cursor); }
        public void Remove(int index) { List[index - 1].Delete(); }

        MomFolder At(int i)
        {
            List<Folder> l = List;
            return i >= 0 && i < l.Count ? new MomFolder(l[i]) : null;
        }

        /// <summary>Raises FolderAdd/FolderChange/FolderRemove on the Folders collections hooked on
        /// the folder where a folder changed, as the COM server's connection points would.</summary>
        public static void Raise(Notice n)
        {
            string ev = n.Kind == Change.FolderAdded ? "FolderAdd" : n.Kind == Change.FolderChanged ? "FolderChange"
                : n.Kind == Change.FolderRemoved ? "FolderRemove" : null;
            Delegate d = null;
            if (ev != null)
                lock (Profile.Sync)
                    (n.Folder != null ? n.Folder.Sinks : storeSinks).TryGetValue(ev, out d);
            if (d == null)
                return;
            foreach (Delegate h in d.GetInvocationList())
                try
                {
                    h.DynamicInvoke(ev == "FolderRemove" ? new object[0] : new[] { Dispatch.Out(new MomFolder(n.Subfolder), typeof(MOM.MAPIFolder)) });
                }
                catch (System.Reflection.TargetInvocationException)
                {
                }
        }
    }

    class MomFolder : MomBag
    {
        internal readonly Folder F;

        public MomFolder(Folder f) { F = f; }

        public override Type MomType { get { return typeof(MOM.MAPIFolderClass); } }
        internal override Bag Props { get { return F.Props; } }
        public override void Set(string name, object v) { F.SetProp(name, v); }

        public string StoreID { get { return F.Store.StoreID; } }
        public MomFolders Folders { get { return new MomFolders(F); } }
        public MomItems Items { get { return new MomItems(F, null); } }
        public object Parent { get { return F.Parent != null ? (object)new MomFolder(F.Parent) : new MomNameSpace(); } }
        public int DefaultItemType { get { return F.ItemType; } }
        public string DefaultMessageClass { get { return Item.ClassOf(F.ItemType); } }
        public string FolderPath { get { return F.Path; } }
        public string FullFolderPath { get { return F.Path; } }
        public int UnReadItemCount { get { return F.Items.Count(i => true.Equals(i.Props.Get("UnRead"))); } }
        public void MoveTo(MomFolder destination) { F.MoveTo(destination.F); }
        public void Delete() { F.Delete(); }
    }

    /// <summary>A folder's items, live, narrowed by Restrict and ordered by Sort.</summary>
    class MomItems : MomObject
    {
        readonly Folder folder;
        readonly Func<Bag, bool> filter;
        string sort;
        bool descending;

        public MomItems(Folder folder, Func<Bag, bool> filter)
        {
            this.folder = folder;
            this.filter = filter;
        }

        public override Type MomType { get { return typeof(MOM.ItemsClass); } }

        List<Item> List
        {
            get
            {
                IEnumerable<Item> l = folder.Items.Where(i => filter == null || filter(i.Props));
                if (sort != null)
                    l = descending ? l.OrderByDescending(i => MomItem.Value(i.Props, sort), Filter.Order) : l.OrderBy(i => MomItem.Value(i.Props, sort), Filter.Order);
                return l.ToList();
            }
        }

        public int Count { get { return List.Count; } }
        public object Parent { get { return new MomFolder(folder); } }
        /// <summary>The items as the rows of a MAPI table (Redemption's MAPITable reads them).</summary>
        public object RawTable { get { return List; } }

        public MomItem Item(object index)
        {
            List<Item> l = List;
            Item it = index is string ? l.FirstOrDefault(i => i.Props.Str("Subject") == (string)index)
                : Convert.ToInt32(index) >= 1 && Convert.ToInt32(index) <= l.Count ? l[Convert.ToInt32(index) - 1] : null;
            if (it == null)
                throw NotFound(Convert.ToString(index));
            return new MomItem(it);
        }

        /// <summary>type: an OlItemType or a message class; none gives the folder's kind.</summary>
        public MomItem Add(object type = null)
        {
            return new MomItem(folder.NewItem(type as string ?? MapiStore.Item.ClassOf(type == null || type is System.Reflection.Missing ? folder.ItemType : Convert.ToInt32(type))));
        }

        public MomItem Find(string filter)
        {
            Func<Bag, bool> f = Filter.Parse(filter);
            Item it = List.FirstOrDefault(i => f(i.Props));
            return it == null ? null : new MomItem(it);
        }

        public MomItems Restrict(string filter)
        {
            Func<Bag, bool> f = Filter.Parse(filter), before = this.filter;
            return new MomItems(folder, before == null ? f : b => before(b) && f(b)) { sort = sort, descending = descending };
        }

        public void Sort(string property, object descending = null)
        {
            sort = property.Trim('[', ']');
            this.descending = true.Equals(descending);
        }
    }

    /// <summary>An open item: it works on a copy of the stored properties until Save.</summary>
    class MomItem : MomBag
    {
        /// <summary>Message class, OlObjectClass and MOM coclass of each kind of item; the last is the default.</summary>
        static readonly object[][] kinds =
        {
            new object[] { "IPM.Contact", 40, typeof(MOM.ContactItemClass) }, new object[] { "IPM.DistList", 69, typeof(MOM.DistListItemClass) },
            new object[] { "IPM.Appointment", 26, typeof(MOM.AppointmentItemClass) }, new object[] { "IPM.Schedule.Meeting", 53, typeof(MOM.MeetingItemClass) },
            new object[] { "IPM.Task", 48, typeof(MOM.TaskItemClass) }, new object[] { "IPM.Activity", 42, typeof(MOM.JournalItemClass) },
            new object[] { "IPM.StickyNote", 44, typeof(MOM.NoteItemClass) }, new object[] { "IPM.Post", 45, typeof(MOM.PostItemClass) },
            new object[] { "IPM.Document", 41, typeof(MOM.DocumentItemClass) }, new object[] { "IPM.Note", 43, typeof(MOM.MailItemClass) }
        };
        /// <summary>The recipient lines, each the recipients of one type (1 To, 2 CC, 3 BCC).</summary>
        static readonly Dictionary<string, int> lines = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase)
        {
            { "To", 1 }, { "momTo", 1 }, { "CC", 2 }, { "BCC", 3 }, { "RequiredAttendees", 1 }, { "OptionalAttendees", 2 }, { "Resources", 3 }
        };
        static readonly string[] nameParts = { "FirstName", "MiddleName", "LastName", "Suffix" };

        internal readonly Item It;
        internal readonly Bag Work;
        bool dirty;

        public MomItem(Item it)
        {
            It = it;
            Work = it.Props.Copy();
        }

        internal override Bag Props { get { return Work; } }

        object[] Kind
        {
            get { return kinds.FirstOrDefault(k => Work.Str("MessageClass").StartsWith((string)k[0], StringComparison.OrdinalIgnoreCase)) ?? kinds.Last(); }
        }

        public int Class { get { return (int)Kind[1]; } }
        public override Type MomType { get { return (Type)Kind[2]; } }

        /// <summary>Properties that Outlook derives from others, then the bag.</summary>
        internal static object Value(Bag b, string name)
        {
            if (name.EndsWith("-U"))
                name = name.Substring(0, name.Length - 2);
            int type;
            if (lines.TryGetValue(name, out type))
                return string.Join("; ", ((b.Get("Recipients") as List<Bag>) ?? new List<Bag>())
                    .Where(r => Convert.ToInt32(r.Get("momType")) == type).Select(r => r.Str("Name")));
            if (name.Equals("FullName", StringComparison.OrdinalIgnoreCase))
                return string.Join(" ", nameParts.Select(b.Str).Where(s => s != ""));
            if (name.Equals("RecurrenceRangeEnd", StringComparison.OrdinalIgnoreCase))
            {
                Bag p = b.Get("Recurrence") as Bag;
                return p == null ? b.Get("momEnd") : true.Equals(p.Get("NoEndDate")) ? DateTime.MaxValue : p.Get("PatternEndDate");
            }
            return b.Get(name);
        }

        public override object Get(string name, Type t)
        {
            object v = Value(Work, name);
            return v ?? base.Get(name, t);
        }

        public override void Set(string name, object v)
        {
            dirty = true;
            int type;
            if (lines.TryGetValue(name, out type))
            {
                List<Bag> l = Work.List("Recipients");
                l.RemoveAll(r => Convert.ToInt32(r.Get("momType")) == type);
                foreach (string n in Convert.ToString(v).Split(';').Select(s => s.Trim()).Where(s => s != ""))
                    l.Add(new Bag { { "Name", n }, { "Address", n }, { "momType", type } });
                return;
            }
            if (name == "FullName")
            {
                // Outlook parses a full name into its parts; "John Smith" is FirstName John, LastName Smith.
                string[] w = Convert.ToString(v).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string part in nameParts)
                    Work.Remove(part);
                Work.Set("LastName", w.LastOrDefault());
                if (w.Length > 1)
                    Work.Set("FirstName", string.Join(" ", w.Take(w.Length - 1)));
                return;
            }
            Work.Set(name, v);
            // Start moves End by the duration; End or Duration set the other.
            if (name == "Start" && Work.Get("Duration") != null)
                Work["momEnd"] = ((DateTime)v).AddMinutes(Convert.ToInt32(Work["Duration"]));
            else if (name == "momEnd" && Work.Get("Start") is DateTime)
                Work["Duration"] = (int)((DateTime)v - (DateTime)Work["Start"]).TotalMinutes;
            else if (name == "Duration" && Work.Get("Start") is DateTime)
                Work["momEnd"] = ((DateTime)Work["Start"]).AddMinutes(Convert.ToInt32(v));
        }

        internal void Touch() { dirty = true; }

        public string EntryID { get { return It.Master != null ? It.Master.EntryID : Work.Str("EntryID"); } }
        public MomFolder Parent { get { return new MomFolder((It.Master ?? It).Folder); } }
        public bool Saved { get { return !dirty && !It.IsNew; } }
        public int Size { get { return Work.ToXml("b").ToString().Length; } }

        public void Save()
        {
            // Outlook gives a contact made without a subject its full name as subject.
            if (Class == 40 && Work.Str("Subject") == "")
                Work.Set("Subject", Value(Work, "FullName"));
            It.Save(Work);
            dirty = false;
        }

        public void Delete() { It.Delete(); }

        public MomItem Move(MomFolder destination)
        {
            It.MoveTo(destination.F);
            return new MomItem(It);
        }

        public object get_Fields(int propTag) { return Tags.Get(Work, propTag); }

        public void set_Fields(int propTag, object value)
        {
            Work.Set(Tags.Key(propTag), value);
            dirty = true;
        }

        public int GetIDsFromName(string guid, object id) { return Tags.IdOfName(guid, id); }
        public int GetIDsFromNames(string guid, object id) { return Tags.IdOfName(guid, id); }

        public MomList Attachments { get { return new MomList(this, Work, "Attachments", typeof(MOM.AttachmentsClass)); } }
        public MomList Recipients { get { return new MomList(this, Work, "Recipients", typeof(MOM.RecipientsClass)); } }
        public MomList UserProperties { get { return new MomList(this, Work, "UserProperties", typeof(MOM.UserPropertiesClass)); } }
        public MomList ItemProperties { get { return new MomList(this, Work, "ItemProperties", typeof(MOM.ItemPropertiesClass)); } }
        public MomList Links { get { return new MomList(this, Work, "Links", typeof(MOM.LinksClass)); } }

        public VBA.Collection CategoriesCollection
        {
            get { return new VBA.CollectionClass(Work.Str("Categories").Split(',').Select(s => s.Trim()).Where(s => s != "")); }
        }

        /// <summary>Outlook keeps a contact's picture as the attachment ContactPicture.jpg.</summary>
        public bool HasPicture { get { return Attachments.L.Any(a => a.Str("FileName") == "ContactPicture.jpg"); } }

        public void AddPicture(string path)
        {
            RemovePicture();
            Bag a = Item.FileAttachment(path, 1, 0, "ContactPicture.jpg");
            a["FileName"] = "ContactPicture.jpg";
            Work.List("Attachments").Add(a);
        }

        public void RemovePicture()
        {
            Dirty(() => Attachments.L.RemoveAll(a => a.Str("FileName") == "ContactPicture.jpg"));
        }

        void Dirty(Action a)
        {
            a();
            dirty = true;
        }

        public bool IsRecurring { get { return It.Master != null || Work.Get("Recurrence") != null; } }

        /// <summary>0 not recurring, 1 master, 2 occurrence, 3 changed occurrence (exception).</summary>
        public int RecurrenceState
        {
            get
            {
                if (It.Master == null)
                    return Work.Get("Recurrence") != null ? 1 : 0;
                return MomPattern.ExceptionAt(It.Master.Props, It.OriginalDate) != null ? 3 : 2;
            }
        }

        /// <summary>The item's pattern; asking for it makes the item recurring (weekly on its start's
        /// day), as in Outlook.</summary>
        public MomPattern GetRecurrencePattern()
        {
            Bag p = Work.Get("Recurrence") as Bag;
            if (p == null)
            {
                DateTime start = Work.Get("Start") as DateTime? ?? Work.Get("StartDate") as DateTime? ?? DateTime.Today;
                DateTime end = Work.Get("momEnd") as DateTime? ?? start;
                Work["Recurrence"] = p = new Bag
                {
                    { "RecurrenceType", 1 }, { "Interval", 1 }, { "DayOfWeekMask", 1 << (int)start.DayOfWeek },
                    { "PatternStartDate", start.Date }, { "StartTime", start }, { "EndTime", end },
                    { "Duration", (int)(end - start).TotalMinutes }, { "NoEndDate", true }
                };
                dirty = true;
            }
            return new MomPattern(this, p);
        }

        public void ClearRecurrencePattern() { Dirty(() => Work.Remove("Recurrence")); }
    }

    /// <summary>A collection kept in a bag as a list: recipients, attachments, user and item
    /// properties, links, or a pattern's exceptions.</summary>
    class MomList : MomObject
    {
        static readonly Dictionary<string, Type> elements = new Dictionary<string, Type>
        {
            { "Attachments", typeof(MOM.AttachmentClass) }, { "Recipients", typeof(MOM.RecipientClass) },
            { "UserProperties", typeof(MOM.UserPropertyClass) }, { "ItemProperties", typeof(MOM.ItemPropertyClass) },
            { "Links", typeof(MOM.LinkClass) }, { "#Exceptions", typeof(MOM.Exception) }
        };
        internal readonly MomItem Owner;
        readonly Bag bag;
        internal readonly string Name;
        readonly Type type;

        public MomList(MomItem owner, Bag bag, string name, Type type)
        {
            Owner = owner;
            this.bag = bag;
            Name = name;
            this.type = type;
        }

        public override Type MomType { get { return type; } }
        internal Type ElementType { get { return elements[Name]; } }
        internal List<Bag> L { get { return bag.Get(Name) as List<Bag> ?? new List<Bag>(); } }

        public int Count { get { return L.Count; } }
        public MomItem Parent { get { return Owner; } }

        public MomElement Item(object index)
        {
            List<Bag> l = L;
            Bag b = index is string ? l.FirstOrDefault(x => string.Equals(x.Str("Name"), (string)index, StringComparison.OrdinalIgnoreCase))
                : Convert.ToInt32(index) >= 1 && Convert.ToInt32(index) <= l.Count ? l[Convert.ToInt32(index) - 1] : null;
            if (b == null)
                throw new IndexOutOfRangeException("Array index out of bounds.");
            return new MomElement(this, b);
        }

        public MomElement Find(string name, object custom = null)
        {
            Bag b = L.FirstOrDefault(x => string.Equals(x.Str("Name"), name, StringComparison.OrdinalIgnoreCase));
            return b == null ? null : new MomElement(this, b);
        }

        /// <summary>Recipients.Add(name); Attachments.Add(path, type, position, displayName);
        /// UserProperties/ItemProperties.Add(name, type, ...).</summary>
        public MomElement Add(object a, object b = null, object c = null, object d = null)
        {
            Bag e;
            if (Name == "Recipients")
                e = new Bag { { "Name", a }, { "Address", a }, { "momType", 1 } };
            else if (Name == "Attachments")
                e = MapiStore.Item.FileAttachment((string)a, b is int || b is Enum ? Convert.ToInt32(b) : 1, c is int ? (int)c : 0, d as string);
            else
                e = new Bag { { "Name", a }, { "momType", Convert.ToInt32(b) } };
            bag.List(Name).Add(e);
            Owner.Touch();
            return new MomElement(this, e);
        }

        public void Remove(object index)
        {
            L.RemoveAt(Convert.ToInt32(index) - 1);
            Owner.Touch();
        }

        public bool ResolveAll() { return true; }
    }

    /// <summary>One recipient, attachment, user/item property, link or exception of an item.</summary>
    class MomElement : MomBag
    {
        readonly MomList list;
        readonly Bag b;

        public MomElement(MomList list, Bag b)
        {
            this.list = list;
            this.b = b;
        }

        public override Type MomType { get { return list.ElementType; } }
        internal override Bag Props { get { return b; } }

        public override void Set(string name, object v)
        {
            base.Set(name, v);
            list.Owner.Touch();
        }

        public MomItem Parent { get { return list.Owner; } }
        public int Index { get { return list.L.IndexOf(b) + 1; } }
        public void Delete()
        {
            list.L.Remove(b);
            list.Owner.Touch();
        }

        /// <summary>Recipients are taken as typed: there is no address book to resolve them against.</summary>
        public bool Resolve() { return true; }
        public bool Resolved { get { return b.Str("Address") != ""; } }
        public bool IsUserProperty { get { return true; } }
        public int Size { get { return b.Get("Data") is byte[] ? ((byte[])b["Data"]).Length : 0; } }
        public void SaveAsFile(string path) { File.WriteAllBytes(path, (byte[])b.Get("Data") ?? new byte[0]); }

        /// <summary>An exception's changed occurrence.</summary>
        public MomItem AppointmentItem
        {
            get
            {
                if (true.Equals(b.Get("Deleted")))
                    throw new COMException("The occurrence was deleted.", unchecked((int)0x80004005));
                return MomPattern.Occurrence(list.Owner, (DateTime)b["OriginalDate"]);
            }
        }
    }

    class MomPattern : MomBag
    {
        readonly MomItem item;
        readonly Bag p;

        public MomPattern(MomItem item, Bag p)
        {
            this.item = item;
            this.p = p;
        }

        public override Type MomType { get { return typeof(MOM.RecurrencePatternClass); } }
        internal override Bag Props { get { return p; } }

        public override void Set(string name, object v)
        {
            base.Set(name, v);
            if (name == "Occurrences" || name == "PatternEndDate")
                p["NoEndDate"] = false;
            item.Touch();
        }

        /// <summary>The changed and deleted occurrences, which are saved with the master as they are made.</summary>
        public MomList Exceptions { get { return new MomList(item, item.It.Props, "#Exceptions", typeof(MOM.ExceptionsClass)); } }

        internal static Bag ExceptionAt(Bag master, DateTime originalDate)
        {
            return ((master.Get("#Exceptions") as List<Bag>) ?? new List<Bag>()).FirstOrDefault(x => (DateTime)x["OriginalDate"] == originalDate);
        }

        /// <summary>The occurrence that starts then: the saved exception, or the master moved to that start.</summary>
        public MomItem GetOccurrence(DateTime startDate) { return Occurrence(item, startDate); }

        internal static MomItem Occurrence(MomItem master, DateTime start)
        {
            Bag ex = ExceptionAt(master.It.Props, start);
            if (ex != null && true.Equals(ex.Get("Deleted")))
                throw new COMException("The occurrence was deleted.", unchecked((int)0x80004005));
            Bag props = ex != null ? ((Bag)ex["Item"]).Copy() : master.It.Props.Copy();
            if (ex == null)
            {
                props.Remove("Recurrence");
                props["Start"] = start;
                props["momEnd"] = start.AddMinutes(Convert.ToInt32(props.Get("Duration")));
            }
            return new MomItem(new Item { Folder = master.It.Folder, Master = master.It, OriginalDate = start, Props = props });
        }
    }

    /// <summary>MOM's filters: "[pairs][and|or]" then terms "[Prop,op,conj]'value'" (terms taken two by
    /// two, each pair joined by its first term's conj, the pairs by the leading and/or); and Outlook's
    /// "[Prop] op 'value' And|Or ...". Dates compare to the minute, text without case.</summary>
    static class Filter
    {
        class Term
        {
            public string Prop, Op, Conj, Value;
        }

        public static readonly IComparer<object> Order = Comparer<object>.Create((a, b) =>
            a is IComparable && a != null && b != null && a.GetType() == b.GetType() ? ((IComparable)a).CompareTo(b)
                : string.Compare(Convert.ToString(a), Convert.ToString(b), StringComparison.CurrentCultureIgnoreCase));

        public static Func<Bag, bool> Parse(string s)
        {
            List<Term> terms = new List<Term>();
            bool pairs = false, any = false;
            int i = 0;
            while (i < s.Length)
            {
                if (char.IsWhiteSpace(s[i]))
                    i++;
                else if (s[i] == '[')
                {
                    int e = s.IndexOf(']', i);
                    string inner = s.Substring(i + 1, e - i - 1);
                    i = e + 1;
                    string low = inner.Trim().ToLowerInvariant();
                    if (low == "pairs" || low == "and" || low == "or")
                    {
                        pairs |= low == "pairs";
                        any = low == "or" || (any && low == "pairs");
                        continue;
                    }
                    string[] parts = inner.Split(',');
                    Term t = new Term { Prop = parts[0].Trim() };
                    while (i < s.Length && char.IsWhiteSpace(s[i]))
                        i++;
                    if (parts.Length > 1)
                    {
                        t.Op = parts[1].Trim();
                        t.Conj = parts.Length > 2 ? parts[2].Trim().ToLowerInvariant() : null;
                    }
                    else
                    {
                        int o = i;
                        while (i < s.Length && "<>=".IndexOf(s[i]) >= 0)
                            i++;
                        t.Op = s.Substring(o, i - o);
                    }
                    while (i < s.Length && char.IsWhiteSpace(s[i]))
                        i++;
                    t.Value = ReadValue(s, ref i);
                    terms.Add(t);
                }
                else
                {
                    int o = i;
                    while (i < s.Length && char.IsLetter(s[i]))
                        i++;
                    if (i == o)
                        throw new COMException("Cannot parse condition: " + s, unchecked((int)0x80020009));
                    if (terms.Count > 0)
                        terms[terms.Count - 1].Conj = s.Substring(o, i - o).ToLowerInvariant();
                }
            }
            return b =>
            {
                List<bool> r = terms.Select(t => Test(b, t)).ToList();
                if (pairs)
                {
                    List<bool> g = new List<bool>();
                    for (int k = 0; k < r.Count; k += 2)
                        g.Add(k + 1 == r.Count ? r[k] : terms[k].Conj == "or" ? r[k] || r[k + 1] : r[k] && r[k + 1]);
                    return any ? g.Any(x => x) : g.All(x => x);
                }
                bool result = false, and = true;
                for (int k = 0; k < r.Count; k++)
                {
                    and &= r[k];
                    if (k == r.Count - 1 || terms[k].Conj == "or")
                    {
                        result |= and;
                        and = true;
                    }
                }
                return result || r.Count == 0;
            };
        }

        static string ReadValue(string s, ref int i)
        {
            if (i < s.Length && s[i] == '\'')
            {
                System.Text.StringBuilder v = new System.Text.StringBuilder();
                for (i++; i < s.Length; i++)
                {
                    if (s[i] == '\'' && (i + 1 >= s.Length || s[i + 1] != '\''))
                    {
                        i++;
                        break;
                    }
                    if (s[i] == '\'')
                        i++;
                    v.Append(s[i]);
                }
                return v.ToString();
            }
            int o = i;
            while (i < s.Length && s[i] != '[' && !char.IsWhiteSpace(s[i]))
                i++;
            return s.Substring(o, i - o);
        }

        static bool Test(Bag b, Term t)
        {
            object v = MomItem.Value(b, t.Prop);
            int c;
            DateTime d;
            bool flag;
            double n;
            if (v is DateTime && DateTime.TryParse(t.Value, out d))
            {
                DateTime x = (DateTime)v;
                c = new DateTime(x.Year, x.Month, x.Day, x.Hour, x.Minute, 0).CompareTo(new DateTime(d.Year, d.Month, d.Day, d.Hour, d.Minute, 0));
            }
            else if (v is bool && bool.TryParse(t.Value, out flag))
                c = ((bool)v).CompareTo(flag);
            else if ((v is int || v is double) && double.TryParse(t.Value, NumberStyles.Any, CultureInfo.CurrentCulture, out n))
                c = Convert.ToDouble(v).CompareTo(n);
            else
                c = string.Compare(Convert.ToString(v), t.Value, StringComparison.CurrentCultureIgnoreCase);
            switch (t.Op)
            {
                case "=": return c == 0;
                case "<>": return c != 0;
                case ">": return c > 0;
                case "<": return c < 0;
                case ">=": return c >= 0;
                case "<=": return c <= 0;
                default: throw new COMException("Unknown operator in condition: " + t.Op, unchecked((int)0x80020009));
            }
        }
    }
}
