using System;
using OutShare.OlItems.Common;

namespace TeamServer.Client.OutlookItems.OlFilters.FirstSynch
{
    /// <summary>
    /// What the first synchronization of a folder leaves out: with DontSynchronize, mail older than
    /// RestrictDate, appointments whose recurrence ended before it, and completed tasks
    /// (OlFolder.ConstructResendFilter). Kept with the folder as a serialized custom property.
    /// </summary>
    [Serializable]
    public class FirstSynchFilter : ICloneable
    {
        public const int DefaultDaysInTrial = 30;
        public const int DefaultDaysEmail = 30;
        public const int DefaultDaysCalendar = 30;

        private bool dontSynchronize;
        private int days;
        private DateTime restrictDate = DateTime.MinValue;

        public bool DontSynchronize
        {
            get { return dontSynchronize; }
            set { dontSynchronize = value; }
        }

        /// <summary>
        /// Setting the days fixes RestrictDate that many days back from now.
        /// </summary>
        public int Days
        {
            get { return days; }
            set
            {
                days = value;
                restrictDate = DateTime.Now.AddDays(-value);
            }
        }

        public DateTime RestrictDate
        {
            get { return restrictDate; }
        }

        public FirstSynchFilter()
        {
        }

        /// <summary>
        /// The default filter of a folder type: mail and calendar restricted to their default days,
        /// tasks without the completed ones.
        /// </summary>
        public FirstSynchFilter(OlFolderType folderType)
        {
            dontSynchronize = true;
            if (folderType == OlFolderType.OlFolderCalendar)
                Days = DefaultDaysCalendar;
            else if (folderType != OlFolderType.OlFolderTasks)
                Days = DefaultDaysEmail;
        }

        public static FirstSynchFilter FirstSynchFilterTrial()
        {
            FirstSynchFilter filter = new FirstSynchFilter();
            filter.DontSynchronize = true;
            filter.Days = DefaultDaysInTrial;
            return filter;
        }

        public object Clone()
        {
            return this.MemberwiseClone();
        }

        public string ToString(OlFolderType folderType)
        {
            if (!dontSynchronize)
                return "";
            if (folderType == OlFolderType.OlFolderTasks)
                return "Do not synchronize completed tasks";
            if (folderType == OlFolderType.OlFolderCalendar)
                return "Do not synchronize appointments ended before " + restrictDate.ToShortDateString();
            return "Do not synchronize items older than " + restrictDate.ToShortDateString();
        }
    }
}
