using System;
using System.Collections.Generic;
using OutShare.OlItems.Common;

namespace TeamServer.Client.OutlookItems.Sharing
{
    /// <summary>
    /// Serialized with the sharing settings. Every property reads and writes the CalendarFilter
    /// held in calendarFilter, which is the same object as the base class's filter.
    /// </summary>
    [Serializable()]
    public class OlCalendarFilter : OlContactFilter
    {
        /// <summary>
        /// Typed alias of the base filter. SetFilter must keep it pointing at the same object, or
        /// the base and calendar settings will drift apart.
        /// </summary>
        private OutShare.OlItems.Common.OlFilters.Sharing.CalendarFilter calendarFilter;

        /// <summary>
        /// Makes the base class hold a CalendarFilter, so the casts in the constructor and
        /// SetFilter succeed.
        /// </summary>
        protected override Filter createFilter()
        {
            return new OutShare.OlItems.Common.OlFilters.Sharing.CalendarFilter();
        }
     
        public bool BirthdaysOfMyContacts
        {
            get {  return calendarFilter.birthdaysOfMyContacts; }
            set { calendarFilter.birthdaysOfMyContacts = value; }
        }
        public bool ShareCalendarEventsRelated
        {
            get {  return calendarFilter.shareCalendarEventsRelated; }
            set { calendarFilter.shareCalendarEventsRelated = value; }
        }
        public bool Related
        {
            get { return calendarFilter.related; }
            set { calendarFilter.related = value; }
        }
        public string CalendarEvents
        {
            get { return calendarFilter.calendarEvents; }
            set { calendarFilter.calendarEvents = value; }
        }
        public bool ShareCalendarEventsWithLabels
        {
            get {return calendarFilter.shareCalendarEventsWithLabels;  }
            set {calendarFilter.shareCalendarEventsWithLabels = value;  }
        }
        public bool IncludeLabels
        {
            get { return calendarFilter.includeLabels;  }
            set { calendarFilter.includeLabels = value;  }
        }
        /// <summary>
        /// When no list is stored, this returns a new empty list that is not kept, so adding to it
        /// changes nothing. Assign the list back through the setter instead.
        /// </summary>
        public List<int> Labels
        {
            get
            {
                if (calendarFilter.labels == null)
                    return new List<int>();
                else
                    return calendarFilter.labels;
            }
            set { calendarFilter.labels = value; }
        }

        /// <summary>
        /// The cast assumes the base constructor has already filled this.filter through
        /// createFilter. Birthdays start out hidden, so a new filter's summary already reads "Do
        /// not share: Birthdays".
        /// </summary>
        public OlCalendarFilter()
            : base()
        {
            calendarFilter = (OutShare.OlItems.Common.OlFilters.Sharing.CalendarFilter)this.filter;

            calendarFilter.birthdaysOfMyContacts = true;
            calendarFilter.shareCalendarEventsRelated = false;
            calendarFilter.shareCalendarEventsWithLabels = false;
            calendarFilter.related = false;
            calendarFilter.labels = new List<int>();
            calendarFilter.includeLabels = false;
            calendarFilter.calendarEvents = null;
        }

        /// <summary>
        /// Builds a summary with one line per active rule, separated by CRLF. A rule whose list or
        /// text is empty is left out even if its flag is set.
        /// </summary>
        public override String ToString()
        {
            String ret = "";

            try
            {
                if (Attachment || PrivateItems || Body || calendarFilter.birthdaysOfMyContacts)
                {
                    ret += "Do not share: ";
                    if (Attachment)
                        ret += "Attachments, ";
                    if (PrivateItems)
                        ret += "Private items, ";
                    if (Body)
                        ret += "Body, ";
                    if (calendarFilter.birthdaysOfMyContacts)
                        ret += "Birthdays, ";
                    // Removes the trailing ", ". For example, "Do not share: Body, " becomes "Do
                    // not share: Body".
                    ret = ret.Substring(0, ret.Length - 2);
                }
                if (ShareWithCategories && !String.IsNullOrEmpty(Categories))
                {
                    if (ret != "") ret += "\r\n";
                    ret += "Share Calendar items whose categories ";
                    if (Include)
                        ret += "include: ";
                    else
                        ret += "exclude: ";
                    ret += Categories;
                }
                if (ShareCalendarEventsRelated && !String.IsNullOrEmpty(calendarFilter.calendarEvents))
                {
                    if (ret != "") ret += "\r\n";
                    ret += "Share Calendar items ";
                    if (calendarFilter.related)
                        ret += "related to: ";
                    else
                        ret += "not related to: ";
                    ret += calendarFilter.calendarEvents;
                }
                // Each label value is used as an index into OlAppointmentItem.LabelsArray, so
                // stored labels must be valid indices.
                if (calendarFilter.shareCalendarEventsWithLabels && calendarFilter.labels.Count > 0)
                {
                    if (ret != "") ret += "\r\n";
                    ret += "Share Calendar items whose labels ";
                    if (calendarFilter.includeLabels)
                        ret += "include: ";
                    else
                        ret += "exclude: ";
                    foreach (int lbl in calendarFilter.labels)
                    {
                        ret += OlAppointmentItem.LabelsArray[lbl] + "; ";
                    }
                    // Removes the trailing "; " left by the last label.
                    ret = ret.Substring(0, ret.Length - 2);
                }
            }
            catch (Exception)
            {

            }
            return ret;
        }

        /// <summary>
        /// Unlike the constructor, this turns birthday hiding off and sets Labels to null instead
        /// of an empty list.
        /// </summary>
        public override void ClearFilters()
        {
            Attachment = false;
            Body = false;
            PrivateItems = false;
            Categories = null;
            Include = false;
            ShareWithCategories = false;
            BirthdaysOfMyContacts = false;
            ShareCalendarEventsRelated = false;
            Related = false;
            CalendarEvents = null;
            ShareCalendarEventsWithLabels = false;
            IncludeLabels = false;
            Labels = null;
        }

        /// <summary>
        /// Scalar settings are copied. Labels hands over the stored list itself when one exists, so
        /// the clone and the source share it.
        /// </summary>
        public override object Clone()
        {
            OlCalendarFilter nCalendarFilter = new OlCalendarFilter();
            nCalendarFilter.Attachment = Attachment;
            nCalendarFilter.Body = Body;
            nCalendarFilter.Categories = Categories;
            nCalendarFilter.Include = Include;
            nCalendarFilter.PrivateItems = PrivateItems;
            nCalendarFilter.ShareWithCategories = ShareWithCategories;
            nCalendarFilter.BirthdaysOfMyContacts = BirthdaysOfMyContacts;
            nCalendarFilter.CalendarEvents = CalendarEvents;
            nCalendarFilter.IncludeLabels = IncludeLabels;
            nCalendarFilter.Labels = Labels;
            nCalendarFilter.Related = Related;
            nCalendarFilter.ShareCalendarEventsRelated = ShareCalendarEventsRelated;
            nCalendarFilter.ShareCalendarEventsWithLabels = ShareCalendarEventsWithLabels;
            return nCalendarFilter;
        }

        /// <summary>
        /// Keeps the typed alias on the newly assigned filter object.
        /// </summary>
        internal override void SetFilter(Filter filter)
        {
            base.SetFilter(filter);
            this.calendarFilter = (OutShare.OlItems.Common.OlFilters.Sharing.CalendarFilter)filter;
        }
    }
}
