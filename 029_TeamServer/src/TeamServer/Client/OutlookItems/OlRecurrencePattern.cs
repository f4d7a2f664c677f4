/*
 * Holds a copy of an Outlook appointment's recurrence rule that can be built from a live Outlook
 * RecurrencePattern, rebuilt from a binary-serialized byte array, and written back onto an Outlook
 * pattern. Date and time values are stored shifted by the machine's whole-hour offset from UTC and
 * shifted back when read, except for dates on the OlItem.MaxDate day, which are kept as MaxDate.
 * Writing back applies each field in its own try block and logs failures through TSLogger, so one
 * rejected value does not stop the rest. It then replays per-occurrence exceptions by deleting or
 * re-timing the matching occurrences. Deserialization is limited by OlRecurrencePatternBinder to a
 * fixed list of types.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using OutShare.OlItems.Common;
using TeamServer.Logger;
using OutlookProvider;
using Exception = System.Exception;

namespace TeamServer.Client.OutlookItems
{
	/// <summary>
	/// Every instance field, including timeZoneDiff and patternExceptions, is written by
	/// BinaryFormatter, so a serialized pattern carries the offset of the machine that wrote it.
	/// </summary>
	[Serializable]
	public class OlRecurrencePattern
	{
		/// <summary>
		/// The four date fields (endTime, patternEndDate, patternStartDate, startTime) hold values
		/// already shifted by timeZoneDiff, so read them through their properties to get local
		/// times back. The other fields are kept exactly as set.
		/// </summary>
		private int dayOfMonth;
		private OutlookDaysOfWeek dayOfWeekMask;
		private int duration;
		private DateTime endTime;
		private int instance;
		private int interval;
		private int monthOfYear;
		private bool noEndDate;
		private int occurrences;
		private DateTime patternEndDate;
		private DateTime patternStartDate;
		private OutlookRecurrenceType recurrenceType;
		private DateTime startTime;

		public int DayOfMonth
		{
			get { return this.dayOfMonth; }
			set { this.dayOfMonth = value; }
		}

		public OutlookDaysOfWeek DayOfWeekMask
		{
			get { return this.dayOfWeekMask; }
			set { this.dayOfWeekMask = value; }
		}

		public int Duration
		{
			get { return this.duration; }
			set { this.duration = value; }
		}

		public DateTime EndTime
		{
			get
			{
				// A stored date whose day equals OlItem.MaxDate comes back as MaxDate itself,
				// dropping any time of day. Any other date is shifted back by -timeZoneDiff hours.
				if (this.endTime.Date == OlItem.MaxDate)
					return OlItem.MaxDate;
				else
					return this.endTime.AddHours(-timeZoneDiff);
			}
			// Example at UTC+2: timeZoneDiff is -2, so setting 10:00 stores 08:00, and the getter
			// adds 2 hours to give 10:00 again.
			set
			{
				if (value.Date == OlItem.MaxDate)
					this.endTime = OlItem.MaxDate;
				else
					this.endTime = value.AddHours(timeZoneDiff);
			}
		}

		public int Instance
		{
			get { return this.instance; }
			set { this.instance = value; }
		}

        public int Interval
        {
            get { return this.interval; }
            set { this.interval = value; }
        }

        public int MonthOfYear
        {
            get { return this.monthOfYear; }
            set { this.monthOfYear = value; }
        }

        public bool NoEndDate
        {
            get { return this.noEndDate; }
            set { this.noEndDate = value; }
        }

        public int Occurrences
        {
            get { return this.occurrences; }
            set { this.occurrences = value; }
        }

        public DateTime PatternEndDate
        {
            get
            {
                // Unlike EndTime and StartTime, the result is truncated to midnight with .Date
                // after shifting back, so any time of day set here is not returned.
                if (this.patternEndDate.Date == OlItem.MaxDate)
                    return OlItem.MaxDate;
                else
                    return this.patternEndDate.AddHours(-timeZoneDiff).Date;
            }
            set
            {
                if (value.Date == OlItem.MaxDate)
                    this.patternEndDate = OlItem.MaxDate;
                else
                    this.patternEndDate = value.AddHours(timeZoneDiff);
            }
        }

        public DateTime PatternStartDate
        {
            get
            {
                // Same rule as PatternEndDate: shifted back, then cut to the date.
                if (this.patternStartDate.Date == OlItem.MaxDate)
                    return OlItem.MaxDate;
                else
                    return this.patternStartDate.AddHours(-timeZoneDiff).Date;
            }
            set
            {
                if (value.Date == OlItem.MaxDate)
                    this.patternStartDate = OlItem.MaxDate;
                else
                    this.patternStartDate = value.AddHours(timeZoneDiff);
            }
        }

        public OutlookRecurrenceType RecurrenceType
        {
            get { return this.recurrenceType; }
            set { this.recurrenceType = value; }
        }

        public DateTime StartTime
        {
            get
            {
                if (this.startTime.Date == OlItem.MaxDate)
                    return OlItem.MaxDate;
                else
                    return this.startTime.AddHours(-timeZoneDiff);
            }
            set
            {
                if (value.Date == OlItem.MaxDate)
                    this.startTime = OlItem.MaxDate;
                else
                    this.startTime = value.AddHours(timeZoneDiff);
            }
        }

        /// <summary>
        /// The list is shared by reference, because the setter stores the given list instead of a
        /// copy.
        /// </summary>
        public List<OlException> PatternExceptions
        {
            get { return this.patternExceptions; }
            set { this.patternExceptions = value; }
        }

        private List<OlException> patternExceptions = new List<OlException>();

        /// <summary>
        /// Computed from the local clock when the object is created as UTC minus local time,
        /// rounded to whole hours, e.g. -2 at UTC+2 and 5 at UTC-5. A half-hour zone such as
        /// UTC+5:30 gives -5.5, which Math.Round's default to-even rounding turns into -6.
        /// </summary>
        private int timeZoneDiff = (int)Math.Round((DateTime.Now.ToUniversalTime() - DateTime.Now).TotalHours);

        /// <summary>
        /// OlRecurrencePattern constructor
        /// </summary>
        public OlRecurrencePattern()
        {
        }
        
        /// <summary>
		/// OlRecurrencePattern constructor
		/// </summary>
		/// <param name="rp">RecurrencePattern object to get info from</param>
		public OlRecurrencePattern(RecurrencePattern rp)
		{
            //exceptions
            patternExceptions = new List<OlException>();
            // The date property setters below read this value, so it has to be set before them.
            timeZoneDiff = (int)Math.Round((DateTime.Now.ToUniversalTime() - DateTime.Now).TotalHours);

			// Non-date members are copied straight into backing fields, while the four date values
			// below go through their property setters so they are stored shifted by timeZoneDiff.
			dayOfMonth = rp.DayOfMonth;
			// Enum casts keep the underlying number, so the Outlook enum and the OutShare enum
			// convert value for value.
			dayOfWeekMask = (OutShare.OlItems.Common.OutlookDaysOfWeek)rp.DayOfWeekMask;
			duration = rp.Duration;
			EndTime = (rp.EndTime.Date != OlItem.OutlookWrongDate) ? rp.EndTime : OlItem.OutlookWrongDate;
			instance = rp.Instance;
			interval = rp.Interval;
			monthOfYear = rp.MonthOfYear;
			noEndDate = rp.NoEndDate;
			occurrences = rp.Occurrences;
            PatternEndDate = (rp.PatternEndDate != OlItem.OutlookWrongDate) ? rp.PatternEndDate : OlItem.OutlookWrongDate;
            PatternStartDate = (rp.PatternStartDate != OlItem.OutlookWrongDate) ? rp.PatternStartDate : OlItem.OutlookWrongDate;
			recurrenceType = (OutShare.OlItems.Common.OutlookRecurrenceType)rp.RecurrenceType;
            StartTime = (rp.StartTime != OlItem.OutlookWrongDate) ? rp.StartTime : OlItem.OutlookWrongDate;

            Exceptions excs = rp.Exceptions;
            if (excs != null)
            {
                // Outlook collections are 1-based, so the index runs from 1 through Count
                // inclusive. A null Exceptions collection leaves the list empty.
                for (int i = 1; i <= excs.Count; i++)
                {
                    patternExceptions.Add(new OlException(OlUtils.GetItem(excs, i)));
                }
            }          
		}

        /// <summary>
        /// OlRecurrencePattern constructor
        /// </summary>
        /// <param name="serializedPattern">Serializable pattern object</param>
        public OlRecurrencePattern(byte [] serializedPattern)
        {
            // If deserialization throws, or the binder refuses a type, the exception is swallowed
            // and the object keeps whatever was set before the failure. When deserialization
            // itself fails, that means default field values and an empty exception list.
            try
            {
                using (MemoryStream ms = new MemoryStream(serializedPattern))
                {
                    BinaryFormatter format = new BinaryFormatter();
                    // The binder rejects any type outside its list before an object of that type
                    // is created.
                    format.Binder = new OlRecurrencePatternBinder();
                    OlRecurrencePattern pattern = (OlRecurrencePattern)format.Deserialize(ms);

                    dayOfMonth = pattern.DayOfMonth;
                    dayOfWeekMask = pattern.DayOfWeekMask;
                    duration = pattern.Duration;
                    // Dates are read through the deserialized object's getters, which undo its own
                    // stored offset. They are then re-stored through this object's setters with
                    // the current machine's offset, so a pattern written in another time zone is
                    // converted, to the whole hour.
                    EndTime = pattern.EndTime;
                    instance = pattern.Instance;
                    interval = pattern.Interval;
                    monthOfYear = pattern.MonthOfYear;
                    noEndDate = pattern.NoEndDate;
                    occurrences = pattern.Occurrences;
                    PatternEndDate = pattern.PatternEndDate;
                    PatternStartDate = pattern.PatternStartDate;
                    recurrenceType = pattern.RecurrenceType;
                    StartTime = pattern.StartTime;
                    // The deserialized list object itself is adopted, not copied.
                    patternExceptions = pattern.PatternExceptions;
                }
            }
            catch {}
        }

        /// <summary>
        /// Copies only the recurrence type into Outlook pattern
        /// </summary>
        /// <param name="rp">Outlook pattern</param>
        public void TouchOutlookPattern(RecurrencePattern rp)
        {
            try
            {
                // Only the recurrence type is written, and an enum value Outlook rejects is logged
                // instead of thrown.
                rp.RecurrenceType = (OutlookProvider.OlRecurrenceType)RecurrenceType;
            }
            catch (Exception ex)
            {
                TSLogger.LogError("OlRecurrencePattern::TouchOutlookPattern() - Invalid RecurrenceType value", ex);
            }
        }

		/// <summary>
		/// Transfers contents of this object into the RecurrencePattern object
		/// </summary>
		/// <param name="rp">The Recurrence Pattern object to fill.</param>
		public void SetOutlookPattern(RecurrencePattern rp)
		{
            // Each property is written in a separate try block, so a value Outlook rejects is
            // logged and skipped while the remaining ones are still applied.
            try
            {
                // Dates before OlItem.OutlookWrongDate are passed through. Anything at or after it
                // is replaced by OutlookWrongDate itself.
                rp.PatternEndDate = (this.PatternEndDate < OlItem.OutlookWrongDate) ? PatternEndDate : OlItem.OutlookWrongDate;
            }
            catch (Exception ex) 
            {
                TSLogger.LogError("Invalid PatternEndDate value", ex);
            }

            try
            {
                rp.PatternStartDate = (this.PatternStartDate < OlItem.OutlookWrongDate) ? PatternStartDate : OlItem.OutlookWrongDate;
            }
            catch (Exception ex)
            {
                TSLogger.LogError("Invalid PatternStartDate value", ex);
            }

            try
            {
                rp.DayOfMonth = DayOfMonth;
            }
            catch (Exception ex)
            {
                TSLogger.LogError("Invalid DayOfMonth value", ex);
            }

            try
            {
                // DayOfWeekMask is written only for daily, weekly, month-Nth and year-Nth types.
                // For other types the Outlook pattern's mask is left untouched.
                if ((RecurrenceType == OutlookRecurrenceType.olDaily) ||
                    (RecurrenceType == OutlookRecurrenceType.olMonthNth) ||
                    (RecurrenceType == OutlookRecurrenceType.olWeekly) ||
                    (RecurrenceType == OutlookRecurrenceType.olYearNth))
                {
                    rp.DayOfWeekMask = (OutlookProvider.OlDaysOfWeek)DayOfWeekMask;
                }
            }
            catch (Exception ex)
            {
                TSLogger.LogError("Invalid DayOfWeekMask value", ex);
            }

            try
            {
                rp.Duration = Duration;
            }
            catch (Exception ex)
            {
                TSLogger.LogError("Invalid Duration value", ex);
            }

            try
            {
                rp.EndTime = (this.EndTime < OlItem.OutlookWrongDate) ? EndTime : OlItem.OutlookWrongDate;
            }
            catch (Exception ex)
            {
                TSLogger.LogError("Invalid EndTime value", ex);
            }

            try
            {
                rp.Interval = Interval;
            }
            catch (Exception ex)
            {
                TSLogger.LogError("Invalid Interval value", ex);
            }

            try
            {
                // MonthOfYear is written only for yearly and year-Nth patterns.
                if ((RecurrenceType == OutlookRecurrenceType.olYearly) ||
                    (RecurrenceType == OutlookRecurrenceType.olYearNth))
                {
                    if (MonthOfYear > 0) // otherwise exception is thrown
                    {
                        rp.MonthOfYear = MonthOfYear;
                    }
                }
            }
            catch (Exception ex)
            {
                TSLogger.LogError("Invalid MonthOfYear value", ex);
            }

            try
            {
                rp.NoEndDate = NoEndDate;
            }
            catch (Exception ex)
            {
                TSLogger.LogError("Invalid NoEndDate value", ex);
            }

            try
            {
                rp.Occurrences = Occurrences;
            }
            catch (Exception ex)
            {
                TSLogger.LogError("Invalid Occurrences value", ex);
            }

            try
            {
                rp.RecurrenceType = (OutlookProvider.OlRecurrenceType)RecurrenceType;
            }
            catch (Exception ex)
            {
                TSLogger.LogError("Invalid RecurrenceType value", ex);
            }

            try
            {
                rp.StartTime = (this.StartTime < OlItem.OutlookWrongDate) ? StartTime : OlItem.OutlookWrongDate;
            }
            catch (Exception ex)
            {
                TSLogger.LogError("Invalid StartTime value", ex);
            }

            try
            {
                // Instance applies only to the two Nth-occurrence types and is otherwise left as
                // Outlook has it.
                if ((RecurrenceType == OutlookRecurrenceType.olMonthNth) ||
                    (RecurrenceType == OutlookRecurrenceType.olYearNth))
                {
                    rp.Instance = Instance;
                }
            }
            catch (Exception ex)
            {
                TSLogger.LogError("Invalid Instance value", ex);
            }

            try
            {
                AppointmentItem ai = null;

                // One try block wraps the whole loop. If any occurrence lookup or delete throws,
                // the remaining exceptions are not applied and a single error is logged.
                foreach (OlException ol in PatternExceptions)
                {
                    // The occurrence is found by its original date, so the pattern written above
                    // must produce an occurrence on that date for this lookup to succeed.
                    ai = rp.GetOccurrence(ol.OriginalDate);
                    if (ol.Deleted)
                    {
                        ai.Delete();
                    }
                    else
                    {
                        // A null item leaves the occurrence's times unchanged.
                        OlAppointmentItem olai = ol.GetItem();
                        if (olai != null)
                        {
                            try
                            {
                                // Start and End are clamped like the pattern dates and set
                                // independently, so a rejected Start does not block End.
                                ai.Start = (olai.Start < OlItem.OutlookWrongDate) ? olai.Start : OlItem.OutlookWrongDate;
                            }
                            catch (Exception ex)
                            {
                                TSLogger.LogError("Invalid Occurrence Start value", ex);
                            }
                            try
                            {
                                ai.End = (olai.End < OlItem.OutlookWrongDate) ? olai.End : OlItem.OutlookWrongDate;
                            }
                            catch (Exception ex)
                            {
                                TSLogger.LogError("Invalid Occurrence End value", ex);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                TSLogger.LogError("Invalid OlException", ex);
            }
		}
	}

	/// <summary>
	/// Binds only the types a stored recurrence pattern holds (the pattern, its exceptions and
	/// enums, and an exception's appointment); any other type in the stream is refused.
	/// </summary>
	internal sealed class OlRecurrencePatternBinder : SerializationBinder
	{
		/// <summary>
		/// Types are matched by exact Type equality through Array.IndexOf, so derived classes and
		/// other generic instantiations are refused too. List&lt;OlException&gt; is listed because
		/// the pattern serializes its exception list.
		/// </summary>
		private static readonly Type[] allowedTypes = { typeof(OlRecurrencePattern), typeof(OlException),
			typeof(List<OlException>), typeof(OutlookDaysOfWeek), typeof(OutlookRecurrenceType), typeof(OlAppointmentItem) };

		public override Type BindToType(string assemblyName, string typeName)
		{
			// With throwOnError false, a name that cannot be resolved yields null, which the same
			// check refuses like an unlisted type.
			Type type = Type.GetType(typeName + ", " + assemblyName, false);
			if (type == null || Array.IndexOf(allowedTypes, type) < 0)
				throw new SerializationException("Type not allowed in a recurrence pattern: " + typeName);
			return type;
		}
	}
}
