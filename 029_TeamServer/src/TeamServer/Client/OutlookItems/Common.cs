/*
 * Wraps an OutShare Filter object that limits what item data is synchronized or shared, and picks
 * the concrete wrapper class from an Outlook folder type. The constructor gets the wrapped object
 * through the virtual createFilter, so each subclass supplies its own filter type before its own
 * constructor runs. Subclasses then keep a typed reference to that same object and expose its
 * fields as properties. SetFilter swaps the wrapped object, Serialize turns it into Base64 text,
 * and Check applies the attachment rule to an item.
 */
using System;
using System.Collections.Generic;

namespace TeamServer.Client.OutlookItems
{
    /// <summary>
    /// Holds a recipient's display name and email address; both stay null until set.
    /// </summary>
    public class OlRecipient
    {
        private string name;
        private string email;
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public string Email
        {
            get { return email; }
            set { email = value; }
        }
    }

    /// <summary>
    ///  Represents a filter to be applied to a limit the size of the information
    ///  to be synchronized or shared between the client and the server.
    ///  This class can be used depending on the object this filter is implemented in.
    /// The filter will be based in a specific folder type.
    /// </summary>
    [Serializable]
    public class OlFilter : ICloneable
    {
        #region Variables

        /// <summary>
        /// The wrapped filter object; every property here and in subclasses reads and writes its
        /// fields, so subclasses must replace it through SetFilter to keep their typed references
        /// in step.
        /// </summary>
        public OutShare.OlItems.Common.Filter filter;

        #endregion

        #region static methods
        /// <summary>
        /// Uses the same folder-to-class mapping as CreateSynchFilter but forces Attachment to true
        /// on the result; unlisted folder types leave filter null, so the Attachment step is
        /// skipped and null is returned.
        /// </summary>
        public static OlFilter CreateTrialSychFilter(OutShare.OlItems.Common.OlFolderType ftype)
        {
            OlFilter filter = null;

            switch (ftype)
            {
                case OutShare.OlItems.Common.OlFolderType.olFolderCalendar:
                    filter = new TeamServer.Client.OutlookItems.Synchronization.OlCalendarFilter();
                    break;
                case OutShare.OlItems.Common.OlFolderType.olFolderTasks:
                    filter = new TeamServer.Client.OutlookItems.Synchronization.OlTaskFilter();
                    break;
                case OutShare.OlItems.Common.OlFolderType.olFolderInbox:
                case OutShare.OlItems.Common.OlFolderType.olFolderDrafts:
                case OutShare.OlItems.Common.OlFolderType.olFolderSentMail:
                case OutShare.OlItems.Common.OlFolderType.olNotes:
                    filter = new TeamServer.Client.OutlookItems.Synchronization.OlMailFilter();
                    break;
                case OutShare.OlItems.Common.OlFolderType.olFolderContacts:
                    filter = new TeamServer.Client.OutlookItems.Synchronization.OlContactFilter();
                    break;
            }

            if (filter != null)
                filter.Attachment = true;

            return filter;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Passes through to the wrapped attachment flag; when true, Check removes an item's loaded
        /// attachments.
        /// </summary>
        public bool Attachment
        { get { return filter.attachment; } set { filter.attachment = value; } }
        #endregion


		/// <summary>
		/// Called from the base constructor before any subclass constructor body runs, so an
		/// override cannot rely on subclass fields; it only returns the object type the subclass
		/// will cast.
		/// </summary>
		protected virtual OutShare.OlItems.Common.Filter createFilter()
		{
			return new OutShare.OlItems.Common.Filter();
		}

        #region Constructors

        public OlFilter()
		{
            filter = createFilter();
			filter.attachment = true;
        }

        /// <summary>
        /// Returns a Synchronization wrapper; inbox, drafts, sent mail and notes share the mail
        /// filter, and any other folder type gives null.
        /// </summary>
        public static OlFilter CreateSynchFilter(OutShare.OlItems.Common.OlFolderType ftype)
        {
            switch (ftype)
            {
                case OutShare.OlItems.Common.OlFolderType.olFolderCalendar:
                    return new TeamServer.Client.OutlookItems.Synchronization.OlCalendarFilter();
                case OutShare.OlItems.Common.OlFolderType.olFolderTasks:
                    return new TeamServer.Client.OutlookItems.Synchronization.OlTaskFilter();
                case OutShare.OlItems.Common.OlFolderType.olFolderInbox:
                case OutShare.OlItems.Common.OlFolderType.olFolderDrafts:
                case OutShare.OlItems.Common.OlFolderType.olFolderSentMail:
                case OutShare.OlItems.Common.OlFolderType.olNotes:
                    return new TeamServer.Client.OutlookItems.Synchronization.OlMailFilter();
                case OutShare.OlItems.Common.OlFolderType.olFolderContacts:
                    return new TeamServer.Client.OutlookItems.Synchronization.OlContactFilter();

                default:
                    return null;
            }

        }

        /// <summary>
        /// Unlike the synchronization mapping, inbox, drafts and notes map to Incoming while sent
        /// mail gets its own Sent class; other types give null.
        /// </summary>
        public static OlFilter CreateSharingFilter(OutShare.OlItems.Common.OlFolderType ftype)
        {
            switch (ftype)
            {
                case OutShare.OlItems.Common.OlFolderType.olFolderCalendar:
                    return new TeamServer.Client.OutlookItems.Sharing.OlCalendarFilter();
                case OutShare.OlItems.Common.OlFolderType.olFolderTasks:
                    return new TeamServer.Client.OutlookItems.Sharing.OlTaskFilter();
                case OutShare.OlItems.Common.OlFolderType.olFolderInbox:
                case OutShare.OlItems.Common.OlFolderType.olFolderDrafts:
                case OutShare.OlItems.Common.OlFolderType.olNotes:
                    return new TeamServer.Client.OutlookItems.Sharing.Incoming();
                case OutShare.OlItems.Common.OlFolderType.olFolderSentMail:
                    return new TeamServer.Client.OutlookItems.Sharing.Sent();
                case OutShare.OlItems.Common.OlFolderType.olFolderContacts:
                    return new TeamServer.Client.OutlookItems.Sharing.OlContactFilter();

                default:
                    return null;
            }

        }

        #endregion

		/// <summary>
		/// The base class has no description and returns null; subclasses build a readable summary.
		/// </summary>
		public override string ToString()
        {
            return null;
        }

        public virtual void ClearFilters()
        {
            filter.attachment = false;
        }

        #region implemented methods

        /// <summary>
        /// Produces a plain OlFilter with only the attachment flag copied; subclasses override this
        /// to copy their own fields.
        /// </summary>
        public virtual object Clone()
        {
            OlFilter f = new OlFilter();
            f.Attachment = this.Attachment;

            return f;
        }
        #endregion

        #region OlFilter Members

        /// <summary>
        /// When the flag is set and attachments are loaded, removes entry 0 until the count reaches
        /// zero; the item is never rejected, since the result is always true.
        /// </summary>
        public virtual bool Check(OlItem item)
        {
            if (Attachment == true && item.AttachmentsLoaded == true)
            {
                while (item.Attachments.Count != 0)
                {
                    item.Attachments.Remove(0);
                }
            }

            return true;
        }

        #endregion

        #region OlFilter Members

        /// <summary>
        /// Binary-serializes only the wrapped filter object, not this wrapper, and returns Base64
        /// text; the finally block closes the stream even if serialization throws.
        /// </summary>
        public virtual string Serialize()
        {
            System.IO.MemoryStream memoryStream = new System.IO.MemoryStream();
            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter binaryFormatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();

            byte[] bytes = null;

            try
            {
                binaryFormatter.Serialize(memoryStream, filter);

                bytes = new byte[memoryStream.Length];
                // Writing leaves the position at the end, so the stream is rewound before the
                // bytes are read back.
                memoryStream.Seek(0, System.IO.SeekOrigin.Begin);

                memoryStream.Read(bytes, 0, (int)memoryStream.Length);
                return Convert.ToBase64String(bytes);
            }
            finally
            {
                memoryStream.Close();
            }
        }

		/// <summary>
		/// Replaces the wrapped object; subclass overrides call this first and then re-cast, so the
		/// argument must match the subclass's filter type.
		/// </summary>
		internal virtual void SetFilter(OutShare.OlItems.Common.Filter filter)
		{
			this.filter = filter;
		}

        #endregion
    }

}
