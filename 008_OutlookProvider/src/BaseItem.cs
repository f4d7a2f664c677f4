using System;

namespace OutlookProvider
{
    /// <summary>
    /// Base of the item wrappers: the members every Outlook item has, which each wrapper forwards to
    /// its own MOM item, and the factory that picks the wrapper for a raw MOM item.
    /// </summary>
    public abstract class BaseItem : IDisposable
    {
        private bool disposed;

        protected abstract object momObject { get; set; }

        public abstract string Subject { get; set; }
        public abstract string Body { get; set; }
        public abstract DateTime CreationTime { get; }
        public abstract DateTime LastModificationTime { get; }

        public abstract void Save();
        public abstract void SaveAs(string Path, object varType);
        public abstract object get_Fields(int PropTag);
        public abstract void set_Fields(int PropTag, object Value);
        public abstract int GetIDsFromNames(string GUID, object ID);

        /// <summary>
        /// Wraps a raw MOM item in the wrapper of its kind; null or an object of no known item kind
        /// gives null.
        /// </summary>
        public static BaseItem CreateItem(object obj)
        {
            if (obj == null)
                return null;
            if (obj is MOM.MailItem)
                return new MailItem(obj);
            if (obj is MOM.ContactItem)
                return new ContactItem(obj);
            if (obj is MOM.AppointmentItem)
                return new AppointmentItem(obj);
            if (obj is MOM.MeetingItem)
                return new MeetingItem(obj);
            if (obj is MOM.TaskItem)
                return new TaskItem(obj);
            if (obj is MOM.JournalItem)
                return new JournalItem(obj);
            if (obj is MOM.NoteItem)
                return new NoteItem(obj);
            if (obj is MOM.PostItem)
                return new PostItem(obj);
            if (obj is MOM.DistListItem)
                return new DistListItem(obj);
            if (obj is MOM.DocumentItem)
                return new DocumentItem(obj);
            return null;
        }

        /// <summary>
        /// Releases the wrapped COM item the way NameSpace.Dispose(object) releases raw objects; a
        /// second call does nothing.
        /// </summary>
        public void Dispose()
        {
            if (disposed)
                return;
            NameSpace.Dispose(momObject);
            disposed = true;
        }
    }
}
