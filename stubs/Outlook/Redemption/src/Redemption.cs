// Stand-in for the Redemption library (an Outlook/MAPI COM library), which cannot
// be had here. It holds the types the MOM interop (007) names and the members the client code calls
// (RDOSession, the address book, RDOMail with its recipients and attachments, MAPITable, MAPIUtils,
// SafeContactItem), working over the MAPI store stand-in (Store.cs).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MapiStore;

namespace Redemption
{
    public interface RDOMail
    {
        RDORecipients Recipients { get; }
        RDOAttachments Attachments { get; }
        void Delete(object DeleteFlags = null);
    }

    public interface RDOAppointmentItem { }

    public interface RDOContactItem { }

    public interface RDOFolder { }

    public interface RDOItems { }

    public interface RDOLink { }

    public interface RDORecipient
    {
        string Name { get; }
        string Address { get; }
    }

    public interface RDORecipients
    {
        int Count { get; }
        RDORecipient Item(object Index);
        void Clear();
        RDORecipient AddEx(string Name, object Address = null, object AddressType = null, object Type = null);
    }

    public interface RDOAttachment
    {
        string FileName { get; }
        string DisplayName { get; }
        int Position { get; }
        int Type { get; }
        void SaveAsFile(string Path);
    }

    public interface RDOAttachments
    {
        int Count { get; }
        RDOAttachment this[object Index] { get; }
    }

    public class RDOSession
    {
        public bool LoggedOn { get; private set; }

        public void Logon(object ProfileName = null, object Password = null, object ShowDialog = null,
            object NewSession = null, object ParentWindowHandle = null, object NoMailbox = null)
        {
            Profile.Logon(ProfileName as string);
            LoggedOn = true;
        }

        public void Logoff() { LoggedOn = false; }

        public RDOMail GetMessageFromID(string EntryIDMessage, object EntryIDStore = null, object Flags = null)
        {
            Item it = Profile.Logon(null).Find(EntryIDMessage, EntryIDStore) as Item;
            if (it == null)
                throw new System.Runtime.InteropServices.COMException("Not a message.", unchecked((int)0x80070057));
            return new Mail(it);
        }

        public RDOAddressBook AddressBook { get { return new RDOAddressBook(); } }
    }

    public class RDOSessionClass : RDOSession { }

    public class RDOAddressBook
    {
        /// <summary>There is no address book window here: the recipients given come back as chosen.</summary>
        public RDORecipients ShowAddressBook(object Recipients = null, object Title = null, object OneAddress = null,
            object ForceResolution = null, object RecipLists = null, object ToLabel = null, object CcLabel = null,
            object BccLabel = null, object ParentWindow = null)
        {
            return (RDORecipients)Recipients ?? new Recipients(new Bag());
        }
    }

    /// <summary>An open message: its properties are read from the store when opened.</summary>
    class Mail : RDOMail
    {
        readonly Item item;
        readonly Bag props;

        public Mail(Item item)
        {
            this.item = item;
            props = item.Props.Copy();
        }

        public RDORecipients Recipients { get { return new Recipients(props); } }
        public RDOAttachments Attachments { get { return new Attachments(props); } }
        public void Delete(object DeleteFlags = null) { item.Delete(); }
    }

    class Recipient : RDORecipient
    {
        internal Bag b;
        public string Name { get { return b.Str("Name"); } }
        public string Address { get { return b.Str("Address"); } }
    }

    class Recipients : RDORecipients
    {
        readonly List<Bag> list;
        public Recipients(Bag mail) { list = mail.List("Recipients"); }
        public int Count { get { return list.Count; } }
        public RDORecipient Item(object Index) { return new Recipient { b = list[Convert.ToInt32(Index) - 1] }; }
        public void Clear() { list.Clear(); }

        public RDORecipient AddEx(string Name, object Address = null, object AddressType = null, object Type = null)
        {
            Bag b = new Bag { { "Name", Name }, { "momType", Type is int ? (int)Type : 1 } };
            b.Set("Address", Address as string);
            list.Add(b);
            return new Recipient { b = b };
        }
    }

    class Attachment : RDOAttachment
    {
        internal Bag b;
        public string FileName { get { return b.Str("FileName"); } }
        public string DisplayName { get { return b.Str("DisplayName"); } }
        public int Position { get { return Convert.ToInt32(b.Get("Position")); } }
        public int Type { get { return Convert.ToInt32(b.Get("momType")); } }
        public void SaveAsFile(string Path) { File.WriteAllBytes(Path, (byte[])b.Get("Data") ?? new byte[0]); }
    }

    class Attachments : RDOAttachments
    {
        readonly List<Bag> list;
        public Attachments(Bag mail) { list = mail.List("Attachments"); }
        public int Count { get { return list.Count; } }
        public RDOAttachment this[object Index] { get { return new Attachment { b = list[Convert.ToInt32(Index) - 1] }; } }
    }

    public interface SafeContactItem { }

    public class SafeContactItemClass : SafeContactItem { }

    public interface _IMAPITable
    {
        /// <summary>The table's source: a folder's Items.RawTable.</summary>
        object Item { get; set; }
        object Columns { get; set; }
        int RowCount { get; }
        void GoToFirst();
        /// <summary>The next row as one value per column (binary ones as arrays of bytes), null past the end.</summary>
        object GetRow();
    }

    public interface MAPITable : _IMAPITable { }

    public class MAPITableClass : MAPITable
    {
        List<Item> rows = new List<Item>();
        int next;

        public object Item
        {
            get { return rows; }
            set { rows = ((IEnumerable<Item>)value).ToList(); next = 0; }
        }

        public object Columns { get; set; }
        public int RowCount { get { return rows.Count; } }
        public void GoToFirst() { next = 0; }

        public object GetRow()
        {
            if (next >= rows.Count)
                return null;
            Item it = rows[next++];
            return ((IEnumerable<object>)Columns).Select(c => (string)c == "EntryID"
                ? (object)Enumerable.Range(0, it.EntryID.Length / 2).Select(i => (object)Convert.ToByte(it.EntryID.Substring(i * 2, 2), 16)).ToArray()
                : it.Props.Get((string)c)).ToArray();
        }
    }

    public interface MAPIUtils
    {
        void Cleanup();
    }

    public class MAPIUtilsClass : MAPIUtils
    {
        /// <summary>Nothing is cached to release: every change is already in the store files.</summary>
        public void Cleanup() { }
    }
}
