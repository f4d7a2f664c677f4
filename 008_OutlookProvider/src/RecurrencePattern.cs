using System;

namespace OutlookProvider
{
    public class RecurrencePattern
    {
        private MOM.RecurrencePattern momRecurrencePattern;

        internal RecurrencePattern(object obj)
        {
            momRecurrencePattern = (MOM.RecurrencePattern)obj;
        }

        public int DayOfMonth
        {
            get { return momRecurrencePattern.DayOfMonth; }
            set { momRecurrencePattern.DayOfMonth = value; }
        }

        public OlDaysOfWeek DayOfWeekMask
        {
            get { return (OlDaysOfWeek)momRecurrencePattern.DayOfWeekMask; }
            set { momRecurrencePattern.DayOfWeekMask = (MOM.OlDaysOfWeek)value; }
        }

        public int Duration
        {
            get { return momRecurrencePattern.Duration; }
            set { momRecurrencePattern.Duration = value; }
        }

        public DateTime EndTime
        {
            get { return momRecurrencePattern.EndTime; }
            set { momRecurrencePattern.EndTime = value; }
        }

        public int Instance
        {
            get { return momRecurrencePattern.Instance; }
            set { momRecurrencePattern.Instance = value; }
        }

        public int Interval
        {
            get { return momRecurrencePattern.Interval; }
            set { momRecurrencePattern.Interval = value; }
        }

        public int MonthOfYear
        {
            get { return momRecurrencePattern.MonthOfYear; }
            set { momRecurrencePattern.MonthOfYear = value; }
        }

        public bool NoEndDate
        {
            get { return momRecurrencePattern.NoEndDate; }
            set { momRecurrencePattern.NoEndDate = value; }
        }

        public int Occurrences
        {
            get { return momRecurrencePattern.Occurrences; }
            set { momRecurrencePattern.Occurrences = value; }
        }

        public DateTime PatternEndDate
        {
            get { return momRecurrencePattern.PatternEndDate; }
            set { momRecurrencePattern.PatternEndDate = value; }
        }

        public DateTime PatternStartDate
        {
            get { return momRecurrencePattern.PatternStartDate; }
            set { momRecurrencePattern.PatternStartDate = value; }
        }

        public OlRecurrenceType RecurrenceType
        {
            get { return (OlRecurrenceType)momRecurrencePattern.RecurrenceType; }
            set { momRecurrencePattern.RecurrenceType = (MOM.OlRecurrenceType)value; }
        }

        public DateTime StartTime
        {
            get { return momRecurrencePattern.StartTime; }
            set { momRecurrencePattern.StartTime = value; }
        }

        /// <summary>
        /// Null when the pattern has no exceptions collection.
        /// </summary>
        public Exceptions Exceptions
        {
            get { return (Exceptions)NameSpace.WrapObject(momRecurrencePattern.Exceptions); }
        }

        public AppointmentItem GetOccurrence(DateTime StartDate)
        {
            return new AppointmentItem(momRecurrencePattern.GetOccurrence(StartDate));
        }
    }
}
