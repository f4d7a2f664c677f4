/*
 * Keeps an Outlook appointment's fields in a server-side record and moves them in both directions
 * between that record and Outlook. Each typed property reads or writes a named column through the
 * base indexer, and the same names serve as keys for custom serialization. SetProperties and
 * SetProps copy a live Outlook appointment, including recipients, recurrence data and attachments,
 * into the record. CreateInOutlook goes the other way: it writes the stored binary content into
 * the target folder, then reapplies fields, recipients and attachments through the Outlook object
 * model. Attachments travel as files on disk, each tagged with a "position;type;exception" string
 * so recurrence exceptions get theirs back. CheckForDuplicates links a record to a matching
 * Outlook item, and CreateFreeBusyItem builds busy-period placeholders from data rows.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Windows.Forms;

using TeamServer.Configuration;
using TeamServer.Classes;
using TeamServer.Classes.Factory;
using TeamServer.Client.SDK;
using TeamServer.Client.OutlookItems.OlData;

using OutlookProvider;
using Exception = System.Exception;
using Application = System.Windows.Forms.Application;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Serialization;
using System.IO;
using System.Runtime.InteropServices;

using TeamServer.Interfaces;
using OutShare.OlItems.Common;
using System.Reflection;

using System.Threading;
using TalleLix.Common;
using TeamServer.Logger;
using TeamServer.Client.OutlookItems.Properties;
using TeamServer.Utils;
using TeamServer.Utils.SystemMonitor;

namespace TeamServer.Client.OutlookItems
{
    /// <summary>
    /// The class serializes itself through GetObjectData and a protected (SerializationInfo,
    /// StreamingContext) constructor, so the two must stay in step. Each value written by name in
    /// GetObjectData is read back by the same name in the constructor. A name that is missing on
    /// read falls back to a default instead of failing the whole load.
    /// </summary>
    [Serializable]
    public class OlAppointmentItem : OlItem
    {        
        #region Exceptions attatchments class

        /// <summary>
        /// Holds the attachments copied off one recurrence exception while CreateInOutlook replaces
        /// the item's content. dir is a temporary folder under TSSettings.FilesPath holding the
        /// saved files, and it is deleted once the files have been re-added. attsList describes
        /// each saved file by path, type, position and display name.
        /// </summary>
        private struct ExceptionsAttachments
        {
            /// <summary>
            /// This is the only key used to find the matching exception again after the rewrite. It
            /// is compared with ==, so an exception whose start time changed in between gets none
            /// of its saved files back.
            /// </summary>
            public DateTime start;
            public List<AttachmentInfo> attsList;
            public string dir;
        }

        #endregion


        #region Constants

        public static readonly string classGUID = "5C24A2C6-E651-4710-8E9B-0A4E389E2874";
        /// <summary>
        /// Passed to the base constructors and to ClassFactory.CreateClass in CreateFreeBusyItem,
        /// marking new and loaded records as this appointment type.
        /// </summary>
        public static readonly int classID = 24;

        #endregion


        /// <summary>
        /// A label's position in this array is the number stored in LabelNr. Label reads
        /// LabelsArray[LabelNr], and its setter stores the index found here. "Travel Required" is
        /// therefore label 6 and "Phone Call" is label 10. Reordering or inserting entries would
        /// change the meaning of numbers already stored; only appending leaves them intact.
        /// </summary>
        public static string[] LabelsArray = new string[]{"None", "Important", "Business",
        "Personal", "Vacation", "Must Attend",
        "Travel Required", "Needs Preparation", "Birthday",
        "Anniversary", "Phone Call"};
		


        #region Data Class

        /// <summary>
        /// Each name is used as the column key for the base indexer behind the matching property
        /// below. It is also the entry name in GetObjectData and in the deserializing constructor.
        /// For RecurrencePattern it is the property name passed to GenItem.GetProperty. Renaming
        /// one changes all of these at once.
        /// </summary>
        public static readonly string AllDayEventColName = "AllDayEvent";
        public static readonly string StartColName = "StartTime";
        public static readonly string EndColName = "EndTime";
        public static readonly string DurationColName = "Duration";
        public static readonly string IsRecurringColName = "IsRecurring";
        public static readonly string LocationColName = "Location";
        public static readonly string MeetingStatusColName = "MeetingStatus";
        public static readonly string IsOnlineMeetingColName = "IsOnlineMeeting";
        public static readonly string NetMeetingAutoStartColName = "NetMeetingAutoStart";
        public static readonly string NetMeetingDocPathNameColName = "NetMeetingDocPathName";
        public static readonly string NetMeetingOrganizerAliasColName = "NetMeetingOrganizerAlias";
        public static readonly string NetMeetingServerColName = "NetMeetingServer";
        public static readonly string NetMeetingTypeColName = "NetMeetingType";
        public static readonly string NetShowURLColName = "NetShowURL";
        public static readonly string ReminderSetColName = "ReminderSet";
        public static readonly string ReminderMinutesBeforeStartColName = "ReminderMinutesBeforeStart";
        public static readonly string RequiredAttendeesColName = "RequiredAttendees";
        public static readonly string OptionalAttendeesColName = "OptionalAttendees";
        public static readonly string ResourcesColName = "Resources";
        public static readonly string ResponseRequestedColName = "ResponseRequested";
        public static readonly string ResponseStatusColName = "ResponseStatus";
        public static readonly string RecurrenceStateColName = "RecurrenceState";
        public static readonly string ReplyTimeColName = "ReplyTime";
        public static readonly string BusyStatusColName = "BusyStatus";
        public static readonly string IsBirthdayColName = "IsBirthday";
        public static readonly string LabelNrColName = "LabelNr";
        public static readonly string RecurrencePatternStrColName = "RecurrencePatternStr";
        public static readonly string RecurrencePatternColName = "RecurrencePattern";
        public static readonly string RecurrenceStartTimeColName = "RecurrenceStartTime";
        public static readonly string RecurrenceEndTimeColName = "RecurrenceEndTime";
        public static readonly string RecurrenceTypeColName = "RecurrenceType";
        public static readonly string RequiredAttendeesDisplayColName = "RequiredAttendeesDisplay";
        public static readonly string OptionalAttendeesDisplayColName = "OptionalAttendeesDisplay";
        public static readonly string ResourcesDisplayColName = "ResourcesDisplay";
        public const string OrganizerColName = "Organizer";

        /// <summary>
        /// Convert.ToString turns a null column value into an empty string, so the string
        /// properties of this class never hand back null from a null column.
        /// </summary>
        public string Organizer
        {
            get { return Convert.ToString(this[OrganizerColName]); }
            set { this[OrganizerColName] = value; }
        }

        /// <summary>
        /// Convert.ToBoolean gives false for a null column value, so a flag that was never set
        /// reads as false.
        /// </summary>
        public bool AllDayEvent
        {
            get { return Convert.ToBoolean(this[AllDayEventColName]); }
            set { this[AllDayEventColName] = value; }
        }
        /// <summary>
        /// Convert.ToDateTime gives DateTime.MinValue for a null column. The constructors and
        /// SetProps instead use DateTime.MaxValue.Date or OlItem.MaxDate as their "no date" value,
        /// so MinValue here means the column was never filled.
        /// </summary>
        public DateTime Start
        {
            get { return Convert.ToDateTime(this[StartColName]); }
            set { this[StartColName] = value; }
        }
        public DateTime End
        {
            get { return Convert.ToDateTime(this[EndColName]); }
            set { this[EndColName] = value; }
        }
        /// <summary>
        /// A null column reads as 0 through Convert.ToInt32.
        /// </summary>
        public int Duration
        {
            get { return Convert.ToInt32(this[DurationColName]); }
            set { this[DurationColName] = value; }
        }
        public bool IsRecurring
        {
            get { return Convert.ToBoolean(this[IsRecurringColName]); }
            set { this[IsRecurringColName] = value; }
        }
        public string Location
        {
            get { return Convert.ToString(this[LocationColName]); }
            set { this[LocationColName] = value; }
        }
        /// <summary>
        /// The enum is stored as is, but read back through Convert.ToInt32 and a cast. Any integer
        /// found in the column therefore comes back as this enum type, whether or not a member has
        /// that value.
        /// </summary>
        public OutlookMeetingStatus MeetingStatus
        {
            get { return (OutlookMeetingStatus)(Convert.ToInt32(this[MeetingStatusColName])); }
            set { this[MeetingStatusColName] = value; }
        }
        public bool IsOnlineMeeting
        {
            get { return Convert.ToBoolean(this[IsOnlineMeetingColName]); }
            set { this[IsOnlineMeetingColName] = value; }
        }
        public bool NetMeetingAutoStart
        {
            get { return Convert.ToBoolean(this[NetMeetingAutoStartColName]); }
            set { this[NetMeetingAutoStartColName] = value; }
        }
        public string NetMeetingDocPathName
        {

            get { return Convert.ToString(this[NetMeetingDocPathNameColName]); }
            set { this[NetMeetingDocPathNameColName] = value; }
        }
        public string NetMeetingOrganizerAlias
        {
            get { return Convert.ToString(this[NetMeetingOrganizerAliasColName]); }
            set { this[NetMeetingOrganizerAliasColName] = value; }
        }
        public string NetMeetingServer
        {
            get { return Convert.ToString(this[NetMeetingServerColName]); }
            set { this[NetMeetingServerColName] = value; }
        }
        public OutlookNetMeetingType NetMeetingType
        {
            get { return (OutlookNetMeetingType)(Convert.ToInt32(this[NetMeetingTypeColName])); }
            set { this[NetMeetingTypeColName] = value; }
        }
        public string NetShowURL
        {
            get { return Convert.ToString(this[NetShowURLColName]); }
            set { this[NetShowURLColName] = value; }
        }
        public bool ReminderSet
        {
            get { return Convert.ToBoolean(this[ReminderSetColName]); }
            set { this[ReminderSetColName] = value; }
        }
        public int ReminderMinutesBeforeStart
        {
            get { return Convert.ToInt32(this[ReminderMinutesBeforeStartColName]); }
            set { this[ReminderMinutesBeforeStartColName] = value; }
        }
        public string RequiredAttendees
        {
            get
            {
                // The stored form carries "; " before and after the list, and the getter strips
                // one of each. For example, "; a; b; " reads as "a; b". An empty column gives "",
                // and a value made only of "; " gives "".
                string a = Convert.ToString(this[RequiredAttendeesColName]);
                if (a.StartsWith("; "))
                    a = a.Substring(2);
                if (a.EndsWith("; "))
                    a = a.Substring(0, a.Length - 2);
                return a;
            }
            set
            {
                // Adds the wrappers only where they are missing, so "a; b" is stored as "; a; b; "
                // and "; a; b; " is stored unchanged. Null or empty input is stored as it is,
                // without wrappers.
                string a = value;
                if (!String.IsNullOrEmpty(a))
                {
                    if (!value.StartsWith("; "))
                        a = "; " + a;
                    if (!value.EndsWith("; "))
                        a = a + "; ";
                }
                this[RequiredAttendeesColName] = a;
            }
        }
        public string OptionalAttendees
        {
            get
            {
                // Strips one leading and one trailing "; " in the same way as RequiredAttendees,
                // so "; x; " reads as "x".
                string a = Convert.ToString(this[OptionalAttendeesColName]);
                if (a.StartsWith("; "))
                    a = a.Substring(2);
                if (a.EndsWith("; "))
                    a = a.Substring(0, a.Length - 2);
                return a;
            }
            set
            {
                string a = value;
                if (!String.IsNullOrEmpty(a))
                {
                    if (!value.StartsWith("; "))
                        a = "; " + a;
                    if (!value.EndsWith("; "))
                        a = a + "; ";
                }
                this[OptionalAttendeesColName] = value;
            }
        }
        public string Resources
        {
            get
            {
                // Same stripping as the other attendee lists: a value stored as "; room1; " reads
                // as "room1".
                string a = Convert.ToString(this[ResourcesColName]);
                if (a.StartsWith("; "))
                    a = a.Substring(2);
                if (a.EndsWith("; "))
                    a = a.Substring(0, a.Length - 2);
                return a;
            }
            set
            {
                string a = value;
                if (!String.IsNullOrEmpty(a))
                {
                    if (!value.StartsWith("; "))
                        a = "; " + a;
                    if (!value.EndsWith("; "))
                        a = a + "; ";
                }
                this[ResourcesColName] = value;
            }
        }
        public bool ResponseRequested
        {
            get { return Convert.ToBoolean(this[ResponseRequestedColName]); }
            set { this[ResponseRequestedColName] = value; }
        }
        public OutlookResponseStatus ResponseStatus
        {
            get { return (OutlookResponseStatus)(Convert.ToInt32(this[ResponseStatusColName])); }
            set { this[ResponseStatusColName] = value; }
        }
        public OutlookRecurrenceState RecurrenceState
        {
            get { return (OutlookRecurrenceState)(Convert.ToInt32(this[RecurrenceStateColName])); }
            set { this[RecurrenceStateColName] = value; }
        }
        public DateTime ReplyTime
        {
            get { return Convert.ToDateTime(this[ReplyTimeColName]); }
            set { this[ReplyTimeColName] = value; }
        }
        public OutlookBusyStatus BusyStatus
        {
            get { return (OutlookBusyStatus)(Convert.ToInt32(this[BusyStatusColName])); }
            set { this[BusyStatusColName] = value; }
        }
        public bool IsBirthday
        {
            get { return Convert.ToBoolean(this[IsBirthdayColName]); }
            set { this[IsBirthdayColName] = value; }
        }
        public string Label
        {
            get
            {
                // A LabelNr above 10 makes the array index throw. The exception is caught here, so
                // the getter yields "None" instead of failing.
                try
                {
                    return LabelsArray[LabelNr];
                }
                catch
                {
                    return LabelsArray[0];
                }
            }
            set
            {
                // Array.IndexOf returns -1 for unknown text and 0 for "None", and both leave the
                // number at 0. Only a positive index is stored; for example, "Vacation" stores 4.
                // Matching is exact and case-sensitive, so "vacation" also stores 0.
                byte newLabelNr = 0;
                try
                {
                    int index = Array.IndexOf(LabelsArray, value);
                    if (index > 0)
                        newLabelNr = Convert.ToByte(index);
                }
                catch
                {
                    newLabelNr = 0;
                }
                LabelNr = newLabelNr;
            }
        }
        public byte LabelNr
        {
            get { return Convert.ToByte(this[LabelNrColName]); }
            set { this[LabelNrColName] = value; }
        }
        public string RecurrencePatternStr
        {
            get { return Convert.ToString(this[RecurrencePatternStrColName]); }
            set { this[RecurrencePatternStrColName] = value; }
        }
        public byte[] RecurrencePattern
        {
            // The as-cast yields null for a missing or non-array value instead of throwing. When
            // set by SetProperties, this holds the BinaryFormatter output of
            // GetSerializedRecurrencePattern.
            get { return this[RecurrencePatternColName] as byte[]; }
            set { this[RecurrencePatternColName] = value; }
        }
        public DateTime RecurrenceStartTime
        {
            // SetProps first fills this with the item's own Start. For recurring items,
            // SetProperties then replaces it with the pattern's start date.
            get { return Convert.ToDateTime(this[RecurrenceStartTimeColName]); }
            set { this[RecurrenceStartTimeColName] = value; }
        }
        public DateTime RecurrenceEndTime
        {
            get { return Convert.ToDateTime(this[RecurrenceEndTimeColName]); }
            set { this[RecurrenceEndTimeColName] = value; }
        }
        public OutlookRecurrenceType RecurrenceType
        {
            get { return (OutlookRecurrenceType)(Convert.ToInt32(this[RecurrenceTypeColName])); }
            set { this[RecurrenceTypeColName] = value; }
        }
        public string RequiredAttendeesDisplay
        {
            get { return Convert.ToString(this[RequiredAttendeesDisplayColName]); }
            set { this[RequiredAttendeesDisplayColName] = value; }
        }
        public string OptionalAttendeesDisplay
        {
            get { return Convert.ToString(this[OptionalAttendeesDisplayColName]); }
            set { this[OptionalAttendeesDisplayColName] = value; }
        }
        public string ResourcesDisplay
        {
            get { return Convert.ToString(this[ResourcesDisplayColName]); }
            set { this[ResourcesDisplayColName] = value; }
        }

        #endregion


        #region Constructors

        /// <summary>
        /// The base constructor reads the inherited entries first. Each value below is then read in
        /// its own try/catch, because SerializationInfo throws when a named entry is absent. A
        /// stream written without one of these names still loads, with that field set to the value
        /// in its catch. Dates fall back to DateTime.MaxValue.Date, the same value CreateInOutlook
        /// treats as "no reply time". Strings fall back to null, which the string getters later
        /// read as "".
        /// </summary>
        protected OlAppointmentItem(SerializationInfo si, StreamingContext context)
            :
            base(si, context)
		{
            #region get properies from serialization info

            
            #region (ITM) Organizer

            try { this.Organizer = si.GetString(OrganizerColName); }
            catch { this.Organizer = null; }

            #endregion


            #region (ITM) All day

            try { this.AllDayEvent = si.GetBoolean(AllDayEventColName); }
            catch { this.AllDayEvent = false; }

            #endregion


            #region (ITM) Start

            try { this.Start = si.GetDateTime(StartColName); }
            catch { this.Start = DateTime.MaxValue.Date; }
            
            #endregion


            #region (ITM) End

            try { this.End = si.GetDateTime(EndColName); }
            catch { this.End = DateTime.MaxValue.Date; }


            #endregion


            #region (ITM) Duration

            try { this.Duration = si.GetInt32(DurationColName); }
            catch { this.Duration = 0; }

            #endregion


            #region (ITM) IsRecurring

            try { this.IsRecurring = si.GetBoolean(IsRecurringColName); }
            catch { this.IsRecurring = false; }

            #endregion


            #region (ITM) Location

            try { this.Location = si.GetString(LocationColName); }
            catch { this.Location = null; }

            #endregion


            #region (ITM) MeetingStatus

            // GetObjectData writes the enum fields as bytes, and GetInt32 here converts the stored
            // byte back to an int. If the entry is missing or cannot be converted, the field falls
            // back to opMeetingStatusNonMeeting.
            try { this.MeetingStatus = (OutlookMeetingStatus)si.GetInt32(MeetingStatusColName); }
            catch { this.MeetingStatus = OutlookMeetingStatus.opMeetingStatusNonMeeting; }

            #endregion


            #region (ITM) IsOnlineMeeting

            try { this.IsOnlineMeeting = si.GetBoolean(IsOnlineMeetingColName); }
            catch { this.IsOnlineMeeting = false; }

            #endregion


            #region (ITM) NetMeetingAutoStart

            try { this.NetMeetingAutoStart = si.GetBoolean(NetMeetingAutoStartColName); }
            catch { this.NetMeetingAutoStart = false; }

            #endregion


            #region (ITM) NetMeetingDocPathName

            try { this.NetMeetingDocPathName = si.GetString(NetMeetingDocPathNameColName); }
            catch { this.NetMeetingDocPathName = null; }

            #endregion


            #region (ITM) NetMeetingOrganizerAlias

            try { this.NetMeetingOrganizerAlias = si.GetString(NetMeetingOrganizerAliasColName); }
            catch { this.NetMeetingOrganizerAlias = null; }

            #endregion


            #region (ITM) NetMeetingServer

            try { this.NetMeetingServer = si.GetString(NetMeetingServerColName); }
            catch { this.NetMeetingServer = null; }

            #endregion


            #region (ITM) NetMeetingType

            // A missing entry falls back to opNetMeetingNetShow rather than to zero.
            try { this.NetMeetingType = (OutlookNetMeetingType)si.GetInt32(NetMeetingTypeColName); }
            catch { this.NetMeetingType = OutlookNetMeetingType.opNetMeetingNetShow; }

            #endregion


            #region (ITM) NetShowURL

            try { this.NetShowURL = si.GetString(NetShowURLColName); }
            catch { this.NetShowURL = null; }

            #endregion


            #region (ITM) ReminderSet

            try { this.ReminderSet = si.GetBoolean(ReminderSetColName); }
            catch { this.ReminderSet = false; }

            #endregion


            #region (ITM) ReminderMinutesBeforeStart

            try { this.ReminderMinutesBeforeStart = si.GetInt32(ReminderMinutesBeforeStartColName); }
            catch { this.ReminderMinutesBeforeStart = 0; }

            #endregion


            #region (ITM) RequredAttendees

            // GetObjectData writes the unwrapped list returned by the getter. Assigning through
            // the property here puts the "; " wrappers back on, so "a; b" is stored as "; a; b; "
            // again.
            try { this.RequiredAttendees = si.GetString(RequiredAttendeesColName); }
            catch { this.RequiredAttendees = null; }

            #endregion


            #region (ITM) OptionalAttendees

            try { this.OptionalAttendees = si.GetString(OptionalAttendeesColName); }
            catch { this.OptionalAttendees = null;}

            #endregion


            #region (ITM) Resources

            try { this.Resources = si.GetString(ResourcesColName); }
            catch { this.Resources = null; }

            #endregion


            #region (ITM) ResponseRequested

            try { this.ResponseRequested = si.GetBoolean(ResponseRequestedColName); }
            catch { this.ResponseRequested = false; }

            #endregion


            #region (ITM) ResponseStatus

            try { this.ResponseStatus = (OutlookResponseStatus)si.GetInt32(ResponseStatusColName); }
            catch { this.ResponseStatus = OutlookResponseStatus.opResponseNone; }

            #endregion


            #region (ITM) RecurrenceState

            // A missing entry falls back to opOccursOnce; the recurrence type below falls back to
            // opRecursDaily.
            try { this.RecurrenceState = (OutlookRecurrenceState)si.GetInt32(RecurrenceStateColName); }
            catch { this.RecurrenceState = OutlookRecurrenceState.opOccursOnce; }

            #endregion


            #region (ITM) ReplyTime

            try { this.ReplyTime = si.GetDateTime(ReplyTimeColName); }
            catch { this.ReplyTime = DateTime.MaxValue.Date; }

            #endregion


            #region (ITM) BusyStatus

            try { this.BusyStatus = (OutlookBusyStatus)si.GetInt32(BusyStatusColName); }
            catch { this.BusyStatus = OutlookBusyStatus.opFree; }
            
            #endregion


            #region (ITM) IsBirthday

            try { this.IsBirthday = si.GetBoolean(IsBirthdayColName); }
            catch { this.IsBirthday = false; }

            #endregion


            #region (ITM) LabelNr

            // LabelNr is read as a byte, matching the byte property type it is written from.
            try { this.LabelNr = si.GetByte(LabelNrColName); }
            catch { this.LabelNr = 0; }

            #endregion


            #region (ITM) RecurrencePatternStr

            try { this.RecurrencePatternStr = si.GetString(RecurrencePatternStrColName); }
            catch { this.RecurrencePatternStr = null; }

            #endregion
            

            #region (ITM) RecurrenceStartTime

            try { this.RecurrenceStartTime = si.GetDateTime(RecurrenceStartTimeColName); }
            catch { this.RecurrenceStartTime = DateTime.MaxValue.Date; }

            #endregion


            #region (ITM) RecurrenceEndTime

            try { this.RecurrenceEndTime = si.GetDateTime(RecurrenceEndTimeColName); }
            catch { this.RecurrenceEndTime = DateTime.MaxValue.Date; }

            #endregion


            #region (ITM) RecurrenceType

            // Read with GetByte, matching the byte cast GetObjectData uses when it writes this
            // value.
            try { this.RecurrenceType = (OutlookRecurrenceType)si.GetByte(RecurrenceTypeColName); }
            catch { this.RecurrenceType = OutlookRecurrenceType.opRecursDaily; }

            #endregion


            #region (ITM) RequredAttendeesDisplay

            try { this.RequiredAttendeesDisplay = si.GetString(RequiredAttendeesDisplayColName); }
            catch { this.RequiredAttendeesDisplay = null; }

            #endregion


            #region (ITM) OptionalAttendeesDisplay

            try { this.OptionalAttendeesDisplay = si.GetString(OptionalAttendeesDisplayColName); }
            catch { this.OptionalAttendeesDisplay = null; }

            #endregion


            #region (ITM) ResourcesDisplay

            try { this.ResourcesDisplay = si.GetString(ResourcesDisplayColName); }
            catch { this.ResourcesDisplay = null; }

            #endregion
            
            #endregion
        }


        #region new

        /// <summary>
		/// OlItem will be created in OlDB;
        /// parameters are null / -1 / empty string
		/// </summary>
		/// <param name="odItem">OutlookItem info</param>
		/// <param name="outlookItem">set null to get from odItem</param>
		/// <param name="name">set null to get from outlookItem</param>
        /// <param name="parentID">set -1 to get from outlookItem</param>
		public OlAppointmentItem(OdItem odItem, object outlookItem
			, string name, int parentID)
			: base(name, OlAppointmentItem.classID, parentID)
		{
            // SetProperties uses an as-cast and returns false without touching any field when
            // outlookItem is not an AppointmentItem, which includes null. In that case the new
            // item keeps only what the base constructor set.
            this.SetProperties(odItem, outlookItem);
		}


        /// <summary>
        /// OlItem will be created in OlDB;
        /// parameters are null / "" / -1
        /// </summary>
        /// <param name="odItem"></param>
        /// <param name="outlookItem"></param>
        /// <param name="name"></param>
        /// <param name="parent">can be null</param>
        public OlAppointmentItem(OdItem odItem, object outlookItem
            , string name, OlFolder parent)
            : base(name, OlAppointmentItem.classID, parent)
        {
            // Fills the fields the same way as the parentID overload above; here the parent is
            // handed to the base constructor as an object.
            this.SetProperties(odItem, outlookItem);
        }
        #endregion //new

        #region Create from dataset

        /// <summary>
        /// Initialize Appointment from dataset
        /// </summary>
        /// <param name="ds"></param>
        protected internal OlAppointmentItem(DataSet ds)
            :base(ds)
        {

        }
        #endregion
        #region generic creation

        /// <summary>
        /// GenericClass will be obtained from db
        /// </summary>
        /// <param name="itemID">TSItem ID</param>
        internal OlAppointmentItem(int itemID)
            : base(itemID, -1, OlAppointmentItem.classID)
        {
        }

        /// <summary>
        /// GenericClass will be obtained from db
        /// </summary>
        /// <param name="itemID">TSItem ID</param>
        /// <param name="revision">revision</param>
        internal OlAppointmentItem(int itemID, int revision)
            : base(itemID, revision, OlAppointmentItem.classID)
        {
        }

        /// <summary>
        /// GenericClass will be obtained from db
        /// </summary>
        /// <param name="itemID">TSItem ID</param>
        /// <param name="revision">revision</param>
        /// <param name="classID">class ID</param>
        protected internal OlAppointmentItem(int itemID, int revision, int classID)
            : base(itemID, revision, classID)
        {
        }

        /// <summary>
        /// GenericClass inherits TSItemHeader info
        /// </summary>
        /// <param name="header">TSItem</param>
        protected internal OlAppointmentItem(TSItemHeader header)
            : base(header)
        {
        }

        /// <summary>
        /// GenericClass inherits TSItemHeader info
        /// </summary>
        /// <param name="header">TSItem</param>
        /// <param name="revision">revision</param>
        protected internal OlAppointmentItem(TSItemHeader header, int revision)
            : base(header, revision)
        {
        }

        /// <summary>
        /// Creates OlItem from TSItem
        /// </summary>
        /// <param name="GenItem"></param>
        protected internal OlAppointmentItem(TeamServer.Classes.TSItem GenItem)
            : base(GenItem)
        {
        }
        #endregion

        #region for dump

        /// <summary>
        /// Call to new Item.
        /// </summary>
        /// <param name="name">"" - generate</param>
        /// <param name="classID"></param>
        /// <param name="header">TSItemHeader</param>
        protected internal OlAppointmentItem(string name, int classID, TSItemHeader header)
            : base(name, classID, header)
        {
        }

        /// <summary>
        /// Call to new Item
        /// </summary>
        /// <param name="name">"" - generate</param>
        /// <param name="classID"></param>
        /// <param name="parentID"></param>
        protected internal OlAppointmentItem(string name, int classID, int parentID)
            : base(name, classID, parentID)
        {
        }

		#endregion
		#endregion Constructors

		#region Serialize

		/// <summary>
		/// Populates a SerializationInfo with the data needed to serialize the target object.
		/// </summary>
		/// <param name="si">The SerializationInfo to populate with data.</param>
		/// <param name="context">The destination of the serialization.</param>
		public override void GetObjectData(SerializationInfo si, StreamingContext context)
		{
			// Inherited entries go in first, mirroring the deserializing constructor, which runs
			// the base constructor before it reads these names.
			base.GetObjectData(si, context);

            #region store properties in serialization info
            #region (ITM) Organizer

            si.AddValue(OrganizerColName, this.Organizer);

            #endregion


            #region (ITM) AllDayEvent

            si.AddValue(AllDayEventColName, this.AllDayEvent);

            #endregion


            #region (ITM) Start

            si.AddValue(StartColName, this.Start);

            #endregion


            #region (ITM) End

            si.AddValue(EndColName, this.End);

            #endregion


            #region (ITM) Duration

            si.AddValue(DurationColName, this.Duration);

            #endregion


            #region (ITM) IsRecurring

            si.AddValue(IsRecurringColName, this.IsRecurring);

            #endregion


            #region (ITM) Location

            si.AddValue(LocationColName, this.Location);

            #endregion


            #region (ITM) MeetingStatus

            // Enum values are cast to byte before being stored. Only values from 0 to 255 come
            // back unchanged through the deserializing constructor.
            si.AddValue(MeetingStatusColName, (byte)(int)this.MeetingStatus);

            #endregion


            #region (ITM) IsOnlineMeeting
            
            si.AddValue(IsOnlineMeetingColName, this.IsOnlineMeeting);

            #endregion


            #region (ITM) NetMeetingAutoStart

            si.AddValue(NetMeetingAutoStartColName, this.NetMeetingAutoStart);

            #endregion


            #region (ITM) NetMeetingDocPathName

            si.AddValue(NetMeetingDocPathNameColName, this.NetMeetingDocPathName);

            #endregion


            #region (ITM) NetMeetingOrganizerAlias

            si.AddValue(NetMeetingOrganizerAliasColName, this.NetMeetingOrganizerAlias);

            #endregion


            #region (ITM) NetMeetingServer

            si.AddValue(NetMeetingServerColName, this.NetMeetingServer);

            #endregion


            #region (ITM) NetMeetingType

            si.AddValue(NetMeetingTypeColName, (byte)(int)this.NetMeetingType);

            #endregion


            #region (ITM) NetShowURL

            si.AddValue(NetShowURLColName, this.NetShowURL);

            #endregion


            #region (ITM) ReminderSet

            si.AddValue(ReminderSetColName, this.ReminderSet);

            #endregion


            #region (ITM) ReminderMinutesBeforeStart

            si.AddValue(ReminderMinutesBeforeStartColName, this.ReminderMinutesBeforeStart);

            #endregion


            #region (ITM) RequiredAttendees

            // The value written is the list without its outer "; " wrappers, because it goes
            // through the getter. The constructor's setter call restores the wrappers on load.
            si.AddValue(RequiredAttendeesColName, this.RequiredAttendees == null ? "" : this.RequiredAttendees);

            #endregion


            #region (ITM) OptionalAttendees

            si.AddValue(OptionalAttendeesColName, this.OptionalAttendees == null ? "" : this.OptionalAttendees);

            #endregion


            #region (ITM) Resources

            si.AddValue(ResourcesColName, this.Resources == null ? "" : this.Resources);

            #endregion


            #region (ITM) ResponseRequested

            si.AddValue(ResponseRequestedColName, this.ResponseRequested);

            #endregion


            #region (ITM) ResponseStatus

            si.AddValue(ResponseStatusColName, (byte)(int)this.ResponseStatus);

            #endregion


            #region (ITM) RecurrenceState

            si.AddValue(RecurrenceStateColName, (byte)(int)this.RecurrenceState);

            #endregion


            #region (ITM) ReplyTime

            si.AddValue(ReplyTimeColName, this.ReplyTime);

            #endregion


            #region (ITM) BusyStatus

            si.AddValue(BusyStatusColName, (byte)(int)this.BusyStatus);
            
            #endregion


            #region (ITM) IsBirthday

            si.AddValue(IsBirthdayColName, this.IsBirthday);

            #endregion


            #region (ITM) LabelNr

            // LabelNr is already a byte, so it is written without a cast and read back with
            // GetByte.
            si.AddValue(LabelNrColName, this.LabelNr);

            #endregion


            #region (ITM) RecurrencePatternStr

            si.AddValue(RecurrencePatternStrColName, this.RecurrencePatternStr);

            #endregion


            #region (ITM) RecurrenceStartTime

            si.AddValue(RecurrenceStartTimeColName, this.RecurrenceStartTime);

            #endregion


            #region (ITM) RecurrenceEndTime

            si.AddValue(RecurrenceEndTimeColName, this.RecurrenceEndTime);

            #endregion


            #region (ITM) RecurrenceType

            // Stored as a byte, matching the GetByte read in the deserializing constructor.
            si.AddValue(RecurrenceTypeColName, (byte)(int)this.RecurrenceType);

            #endregion


            #region (ITM) RequredAttendeesDisplay

            // Null is replaced by "" so the display strings always have an entry to read back.
            si.AddValue(RequiredAttendeesDisplayColName, this.RequiredAttendeesDisplay == null ? "" : this.RequiredAttendeesDisplay);

            #endregion


            #region (ITM) OptionalAttendeesDisplay

            si.AddValue(OptionalAttendeesDisplayColName, this.OptionalAttendeesDisplay == null ? "" : this.OptionalAttendeesDisplay);

            #endregion


            #region (ITM) ResourcesDisplay

            si.AddValue(ResourcesDisplayColName, this.ResourcesDisplay == null ? "" : this.ResourcesDisplay);

            #endregion
            #endregion
        }
        #endregion

        internal OlAppointmentItem CreateDumpItem(OutlookProvider.AppointmentItem item)
        {
            return null;
        }

        /// <summary>
        /// Builds or updates a placeholder appointment from a free/busy data row, saves it through
        /// synchAdapter, then writes it into Outlook in free/busy mode. The row must supply ItemID,
        /// UserName, the Bin column, StartTime, EndTime and IsRecurring, plus RecurrencePattern
        /// when IsRecurring is true. Any failure in these steps is logged and turned into a null
        /// result, so callers get either the saved item or null.
        /// </summary>
        public static OlAppointmentItem CreateFreeBusyItem(int parentID, DataRow row
                , bool isNew, IItemAdapter synchAdapter)
        {
            OlAppointmentItem returnedItem = null;

            try
            {
                #region Get OlItem if isNew = false

                if (!isNew)
                {
                    try
                    {
                        // For an existing record, a load by ItemID is tried. Any failure is
                        // swallowed and leaves returnedItem null, which falls through to creating
                        // a fresh record under the same ItemID.
                        returnedItem = new OlAppointmentItem(Convert.ToInt32(row["ItemID"]));
                    }
                    catch { }
                }
                #endregion


                #region If new - create OlItem

                if (returnedItem == null)
                {
                    // A new record comes from the class factory, so it carries this classID. The
                    // row's ItemID and the caller's parentID go into the first tsItems row before
                    // it is wrapped. isNew is forced to true so the save below marks the record as
                    // new even if the caller passed false.
                    TeamServer.Classes.TSItem genItem = (TeamServer.Classes.TSItem)ClassFactory.CreateClass(OlAppointmentItem.classID);
                    genItem.New();
                    genItem.DataSet.Tables["tsItems"].Rows[0]["ItemID"] = row["ItemID"];
                    genItem.DataSet.Tables["tsItems"].Rows[0]["ParentID"] = parentID;

                    genItem.SetAsSubmitted();
                    returnedItem = new OlAppointmentItem(genItem);
                    isNew = true;
                }

                #endregion


                #region Set OutlookAppointment fields

                // The binary content comes straight from the row. A DBNull value there makes this
                // cast throw, which ends in the catch and a null result.
                returnedItem.Bin = (byte[])row[BinColName];


                #region Subject

                string prefix;
                // The subject is the row's UserName followed by a suffix chosen from the record's
                // BusyStatus. For example, opOutOfOffice gives "<UserName> Out Of Office period".
                // Any status not listed here falls back to " Busy period", the same suffix as
                // opBusy.
                switch (returnedItem.BusyStatus)
                {
                    case OutlookBusyStatus.opBusy:
                        prefix = " Busy period";
                        break;
                    case OutlookBusyStatus.opFree:
                        prefix = " Free period";
                        break;
                    case OutlookBusyStatus.opOutOfOffice:
                        prefix = " Out Of Office period";
                        break;
                    case OutlookBusyStatus.opTentative:
                        prefix = " Tentative period";
                        break;
                    default:
                        prefix = " Busy period";
                        break;
                }
                returnedItem.Subject = Convert.ToString(row["UserName"]) + prefix;
                #endregion


                #region Body

                // The body is cleared, so a placeholder never carries text from the source item.
                returnedItem.Body = "";
                #endregion

                
                #region Start
                returnedItem.Start = Convert.ToDateTime(row[OlAppointmentItem.StartColName]);
                #endregion


                #region End
                returnedItem.End = Convert.ToDateTime(row[OlAppointmentItem.EndColName]);
                #endregion


                #region IsRecurring
                returnedItem.IsRecurring = Convert.ToBoolean(row[OlAppointmentItem.IsRecurringColName]);
                #endregion


                #region Name
                // A fresh random name is generated on every call, including when an existing
                // record is updated.
                returnedItem.Name = "IPM.Appointment" +Guid.NewGuid().ToString();
                #endregion


                #region RecurrencePattern

                // Pattern bytes are copied only for recurring rows, with a DBNull column becoming
                // null. For a one-off row, whatever pattern the record already held is left
                // untouched.
                if (returnedItem.IsRecurring)
                {
                    returnedItem.RecurrencePattern = row.IsNull(OlAppointmentItem.RecurrencePatternColName) ?
                        null : (byte[])row[OlAppointmentItem.RecurrencePatternColName];
                }
                #endregion
                
                #region Save OlItem

                try
                {
                    // SetNew or SetModified chooses the kind of write Save performs, and the
                    // adapter is swapped to synchAdapter so the write goes through the caller's
                    // connection. Lock(false) in the finally block releases the record lock even
                    // when Save throws.
                    if (isNew)
                        returnedItem.GenItem.SetNew();
                    else
                        returnedItem.GenItem.SetModified();

                    returnedItem.GenItem.DataAdapter = synchAdapter;

                    ((TSGenericObject)returnedItem).Save();
                }
                finally
                {
                    ((TSGenericObject)returnedItem).Lock(false);
                }
                #endregion
                // Written into Outlook with temporary=false and freeBusy=true, so only the
                // subject, the unread flag and the recurrence pattern are applied (see
                // CreateInOutlook). The bool result is not checked, so the item is returned even
                // when Outlook creation failed.
                returnedItem.CreateInOutlook(false, true);
                #endregion                
            }
            catch (Exception exception)
            {
                TSLogger.LogError("SynchronizerApp::OutShareSyncEvents::TransferFreeBusyItem", exception);
                return null;
            }
            return returnedItem;
        }

        #region Set properties / Attachemnts

        /// <summary>
        /// Fills the record from a live Outlook appointment in this order: size, base fields,
        /// appointment fields via SetProps, recurrence data, then attachments. The order matters.
        /// OlItemSize must be set before SetAttachments, which may subtract attachment sizes from
        /// it. SetProps must run before the recurrence block, which overwrites the recurrence start
        /// and end that SetProps fills from Start and End.
        /// </summary>
        public override bool SetProperties(OdItem odItem, object outlookItem)
        {
            AppointmentItem appointment = outlookItem as AppointmentItem;
            // Anything that is not an AppointmentItem, including null, returns false with no field
            // changed.
            if (appointment == null) return false;


            #region OlItemSize

            this.OlItemSize = appointment.Size;

            #endregion
            

            #region BaseItem
            
            base.SetProperties(odItem, outlookItem);
                        
            #endregion


            #region OlAppointmentItem

            this.SetProps(appointment, appointment);
            
            #region RecurrencePattern

            // Reset to "" first so a non-recurring item does not keep a pattern string from an
            // earlier read. RecurrencePattern below likewise becomes null, because
            // GetSerializedRecurrencePattern returns null for a null pattern.
            this.RecurrencePatternStr = "";
            
            OutlookProvider.RecurrencePattern recurrencePattern = null;
            if (appointment.IsRecurring)
            {
                this.RecurrencePatternStr = NamedProps.GetAppointmentRecurrencePatternStr(appointment);
                recurrencePattern = appointment.GetRecurrencePattern();
                // The Outlook recurrence type is cast straight to the shared enum, so the two
                // enums must keep the same numeric values.
                this.RecurrenceType = (OutShare.OlItems.Common.OutlookRecurrenceType)recurrencePattern.RecurrenceType;
                this.RecurrenceStartTime = recurrencePattern.PatternStartDate;
                // An open-ended series is stored with an end of DateTime.MaxValue.Date, the same
                // "no date" value the deserializing constructor uses.
                if (!recurrencePattern.NoEndDate)
                    this.RecurrenceEndTime = recurrencePattern.PatternEndDate;
                else
                    this.RecurrenceEndTime = DateTime.MaxValue.Date;
            }

            this.RecurrencePattern = GetSerializedRecurrencePattern(recurrencePattern);
            #endregion


            #region Attachments

            // The pattern is passed on so that attachments of recurrence exceptions are collected
            // too. For a non-recurring item it is null, and only the root attachments are handled.
            this.SetAttachments(appointment.Attachments, recurrencePattern, this.Parent as OlFolder);
            #endregion
            #endregion

            return true;
        }

        #region Changes

        /// <summary>
        /// 
        /// </summary>
        /// <param name="odItem"></param>
        /// <param name="outlookItem"></param>
        /// <param name="parent">Special parameter for autoarchive</param>
        /// <returns></returns>
        public override bool HasChanges(OdItem odItem, object outlookItem, OlFolder parent)
        {
            // Reports true unless the Outlook item has the same EntryID, the same modification
            // time and the same unread flag as the record. Even when all three match, it reports
            // true if the folder's attachment filter disagrees with what the record holds. That
            // means either the record holds attachments while the filter now excludes them, or the
            // record is marked as having attachments excluded while the filter no longer excludes
            // them. Only then does it return false.
            if (odItem.EntryID == this.EntryID)
            {
                OutlookProvider.AppointmentItem newItem = outlookItem as OutlookProvider.AppointmentItem;
                // Milliseconds are stripped because SetProps stores LastModificationTime through
                // the same helper. Without this, an Outlook time of 10:15:30.480 would never equal
                // the stored 10:15:30.000.
                if (OlItem.GetDateTimeWithoutMillisecs(newItem.LastModificationTime) ==
                        this.LastModificationTime &&
                    newItem.UnRead == this.UnRead)
                {
                    bool saveAtts =
                           parent.SynchFilterOn && parent.SynchFilter.Attachment;

                    if (saveAtts && this.Attachments.Count > 0)
                        return true;
                    if (!saveAtts && Convert.ToBoolean(this.CustomFields[AttachmentsExcludedPropName]))
                        return true;
                   
                    if (TSSettingsEx.LogEnabled)
                        TSLogger.LogDebug("TeamServer.Client.OutlookItems.OlAppointmentItem::SetProps",
                            "no changes in " + this.EntryID + " // " + this.ItemID);

					return false;
                }
            }
            return true;
        }

        #endregion


        /// <summary>
        /// Copies scalar fields, normalized dates, recipients, the recurrence flag and the label
        /// from the appointment into the record. It does not fetch recurrence dates or attachments;
        /// SetProperties handles those afterwards.
        /// </summary>
        public void SetProps(AppointmentItem appointment, AppointmentItem safeAppointment)
        {
            this.ItemType = OutlookItemType.opItemAppointment;
            this.Body = appointment.Body;
            this.Importance = (OutShare.OlItems.Common.OutlookImportance)appointment.Importance;
            this.Categories = GetCategories(appointment.Categories);
            this.Sensitivity = (OutShare.OlItems.Common.OutlookSensitivity)appointment.Sensitivity;
            this.Subject = appointment.Subject;
            // The subject prefix is read through a raw MAPI property tag with get_Fields, and
            // Convert.ToString turns a missing value into "".
            this.SubjectPrefix = Convert.ToString(appointment.get_Fields(CDOConstants.PR_SUBJECT_PREFIX));
            this.UnRead = appointment.UnRead;


            #region Dates

            // Both dates are stored without milliseconds so that HasChanges can compare them with
            // Outlook values stripped the same way.
            this.LastModificationTime = OlItem.GetDateTimeWithoutMillisecs(appointment.LastModificationTime);
            this.CreationTime = OlItem.GetDateTimeWithoutMillisecs(appointment.CreationTime);
            #endregion


            #region Links

            this.Links = GetLinks(appointment.Links);
            #endregion

            this.Organizer = appointment.Organizer;

            #region Props

            this.AllDayEvent = appointment.AllDayEvent;
            // Outlook's placeholder date is replaced by OlItem.MaxDate. The same value also goes
            // into RecurrenceStartTime, which SetProperties overwrites for recurring items; End is
            // treated the same way below.
            DateTime checkDate = (appointment.Start !=
                OlItem.OutlookWrongDate) ? appointment.Start : OlItem.MaxDate;
            this.Start = checkDate;
            this.RecurrenceStartTime = checkDate;

            checkDate = (appointment.End !=
                OlItem.OutlookWrongDate) ? appointment.End : OlItem.MaxDate;
            this.End = checkDate;
            this.RecurrenceEndTime = checkDate;

            this.Duration = appointment.Duration;
            this.Location = appointment.Location;
            this.MeetingStatus = (OutShare.OlItems.Common.OutlookMeetingStatus)appointment.MeetingStatus;
            this.IsOnlineMeeting = appointment.IsOnlineMeeting;
            this.NetMeetingAutoStart = appointment.NetMeetingAutoStart;
            this.NetMeetingDocPathName = appointment.NetMeetingDocPathName;
            this.NetMeetingOrganizerAlias = appointment.NetMeetingOrganizerAlias;
            this.NetMeetingServer = appointment.NetMeetingServer;
            this.NetMeetingType = (OutShare.OlItems.Common.OutlookNetMeetingType)appointment.NetMeetingType;
            this.NetShowURL = appointment.NetShowURL;
            this.ReminderSet = appointment.ReminderSet;
            this.ReminderMinutesBeforeStart = appointment.ReminderMinutesBeforeStart;

            string reqAtt = "";
            string reqAttDisp = "";
            string optAtt = "";
            string optAttDisp = "";
            string res = "";
            string resDisp = "";
            if (appointment.Recipients != null)
            {
                // Outlook recipient collections are indexed from 1, hence the range 1..Count. To
                // recipients go to the required list, CC to the optional list and BCC to the
                // resources list; any other type is skipped. AddRecipient appends into the two ref
                // strings of each pair.
                for (int i = 1; i <= appointment.Recipients.Count; i++)
                {
                    switch (appointment.Recipients[i].Type)
                    {
                        case (int)OutlookRecipientType.olTo:
                            this.AddRecipient(appointment.Recipients[i], ref reqAtt, ref reqAttDisp);
                            break;
                        case (int)OutlookRecipientType.olCC:
                            this.AddRecipient(appointment.Recipients[i],ref optAtt, ref optAttDisp);
                            break;
                        case (int)OutlookRecipientType.olBCC:
                            this.AddRecipient(appointment.Recipients[i], ref res, ref resDisp);
                            break;
                    }
                }
            }

            // A leading "; " is added only to a non-empty list. The RequiredAttendees setter then
            // adds the trailing "; " if it is missing, giving the wrapped form that the getter
            // strips.
            if (!String.IsNullOrEmpty(reqAtt))            
                reqAtt = "; " + reqAtt;            
            this.RequiredAttendees = reqAtt;
            this.RequiredAttendeesDisplay = reqAttDisp;

            if (!String.IsNullOrEmpty(optAtt))
                optAtt = "; " + optAtt;
            this.OptionalAttendees = optAtt;
            this.OptionalAttendeesDisplay = optAttDisp;

            if (!String.IsNullOrEmpty(res))
                res = "; " + res;
            this.Resources = res;
            this.ResourcesDisplay = resDisp;

            this.ResponseRequested = appointment.ResponseRequested;
            this.ResponseStatus = (OutShare.OlItems.Common.OutlookResponseStatus)appointment.ResponseStatus;
            this.RecurrenceState = (OutShare.OlItems.Common.OutlookRecurrenceState)appointment.RecurrenceState;            
            // Outlook's placeholder reply time becomes DateTime.MaxValue.Date, and a real one is
            // stored without milliseconds. CreateInOutlook turns MaxValue.Date back into the
            // placeholder when writing to Outlook.
            this.ReplyTime = appointment.ReplyTime == OlItem.OutlookWrongDate ? DateTime.MaxValue.Date :
                OlItem.GetDateTimeWithoutMillisecs(appointment.ReplyTime) ;
            this.BusyStatus = (OutShare.OlItems.Common.OutlookBusyStatus)appointment.BusyStatus;


            // Both flags are reset first so that rereading an item that stopped recurring clears
            // them. IsBirthday becomes true only for a yearly series whose Subject, set a few
            // lines above, ends with "'s Birthday". A weekly series with that subject stays false.
            this.IsBirthday = false;
            this.IsRecurring = false;
            OutlookProvider.RecurrencePattern recurrencePattern = null;
            if (appointment.IsRecurring)
            {
                this.IsRecurring = true;
                recurrencePattern = appointment.GetRecurrencePattern();

                if (Subject.EndsWith("'s Birthday") && recurrencePattern.RecurrenceType == OutlookProvider.OlRecurrenceType.olRecursYearly)
                    this.IsBirthday = true;
                else
                    this.IsBirthday = false;
            }

            // The label number comes from a named property and goes through Convert.ToByte. A
            // value above 255 would throw out of SetProps.
            this.LabelNr = Convert.ToByte(NamedProps.GetAppointmentLabel(appointment));
            #endregion
        }

        /// <summary>
        /// Resets current attachments and set
        /// new ones form Attachments object;
        /// If parent folder has no filter on attachments -
        /// saves atts to Storage folder and sets metadata
        /// </summary>
        /// <param name="attachments"></param>
        /// <param name="recurrencePattern"></param>
        /// <param name="parent"></param>
        public void SetAttachments(Attachments attachments, OutlookProvider.RecurrencePattern recurrencePattern, OlFolder parent)
        {
            // All current attachments are cleared first by removing the first entry until the list
            // is empty, so the record ends up holding only what this call adds.
            while (this.Attachments.Count != 0)
            {
                this.Attachments.Remove(0);
            }

            int attsSize = 0;
            if (attachments != null)
            {
                attsSize = attachments.Count;
                // When the folder's synch filter excludes attachments, none are stored. The record
                // is flagged with AttachmentsExcludedPropName = "True", and OlItemSize is reduced
                // by the attachment sizes, never going below zero. For example, 50000 minus 20000
                // and 40000 gives 0. The early return also skips the exception attachments further
                // down.
                if (parent.SynchFilterOn && parent.SynchFilter.Attachment)
                {
                    this.CustomFields[AttachmentsExcludedPropName] = true.ToString();
                    int itemSize = this.OlItemSize;
                    for (int i = 1; i <= attachments.Count; i++)
                    {
                        itemSize -= attachments[i].Size;
                    }
                    if (itemSize < 0)
                        itemSize = 0;
                    this.OlItemSize = itemSize;
                    
                    return;
                }

                OutlookProvider.Attachment attachment = null;
                for (int i = 1; i <= attachments.Count; i++)
                {
                    attachment = OlUtils.GetItem(attachments, i);
                    // For a recurring item, an embedded-item attachment at position 0 is left out.
                    // Every other root attachment is saved with exception number 0.
                    if (!this.IsRecurring || attachment.Position != 0 || attachment.Type != OlAttachmentType.olEmbeddeditem)
                        this.AddAttachment(attachment);
                }
                // Removing the flag tells HasChanges and CreateInOutlook that the attachments are
                // now held in the record itself.
                this.CustomFields.Remove(AttachmentsExcludedPropName);
            }

            if (recurrencePattern != null)
            {
                OutlookProvider.Exceptions exceptions = recurrencePattern.Exceptions;
                if (exceptions != null)
                {
                    // Exception i (1-based) tags its attachments with i. Deleted exceptions are
                    // skipped but still counted, so the tag is the exception's index in Outlook's
                    // Exceptions collection, not a count of kept exceptions. This block runs even
                    // when attachments is null.
                    for (int i = 1; i <= exceptions.Count; i++)
                    {
                        if (!OlUtils.GetItem(exceptions, i).Deleted)
                        {
                            Attachments atts = OlUtils.GetItem(exceptions, i).AppointmentItem.Attachments;
                            if (atts != null)
                            {
                                for (int j = 1; j <= atts.Count; j++)
                                {
                                    attsSize++;
                                    this.AddAttachment(OlUtils.GetItem(atts, j), i);
                                }
                            }
                        }
                    }
                }
            }
        }

        public override void AddAttachment(OutlookProvider.Attachment att)
        {
            // Root-item attachments always carry exception number 0.
            this.AddAttachment(att, 0);
        }

        /// <summary>
        /// Saves the attachment to a temporary folder and adds it to the item
        /// </summary>
        /// <param name="att">
        /// 
        /// att params must be initialized already:
        ///     att.Position
        ///     att.Type
        /// </param>
        /// <param name="exceptionNr">
        /// exceptionNr = 0 - attachment for root item, 
        /// exceptionNr = 1, 2, ... ++
        /// </param>
        public virtual void AddAttachment(Attachment att, int exceptionNr)
        {
            // A null attachment is ignored without any side effect.
            if (att == null)
                return;

            try
            {
                string sDocPath = TSSettings.FilesPath;
                string sFilePath;

                Guid tmpguid = Guid.NewGuid();
                // Each attachment gets its own new GUID folder under FilesPath, so two attachments
                // with the same FileName do not overwrite each other.
                sFilePath = Path.Combine(sDocPath, tmpguid.ToString());
                Directory.CreateDirectory(sFilePath);
                sFilePath = Path.Combine(sFilePath, att.FileName);

                att.SaveAsFile(sFilePath);

                TeamServer.Client.SDK.TSAttachment tsAtt = this.Attachments.Add(sFilePath);
                // CustomInfo is "Position;Type;exceptionNr", with Type written as its integer
                // code. For example, position 120, type code 1 and exception 3 give "120;1;3".
                // CreateInOutlook and GetAttachmentsIndexes parse it back by splitting at the
                // semicolons. Failures in saving or adding are logged and swallowed, so a failed
                // attachment is simply absent.
                tsAtt.CustomInfo = att.Position + ";" + (int)att.Type +
                    ";" + exceptionNr;
            }
            catch (Exception e)
            {
                TSLogger.LogError("TeamServer.Client.OutlookItems::OlAppointmentItem::AddAttachment", e);
            }
        }

        public byte[] GetSerializedRecurrencePattern(OutlookProvider.RecurrencePattern recurrencePattern)
        {
            // Returns null when there is no pattern. Otherwise the Outlook pattern is wrapped in
            // OlRecurrencePattern and written with BinaryFormatter; GetRecurrencePattern reverses
            // this with OlRecurrencePatternBinder.
            if (recurrencePattern == null)
                return null;
            using (MemoryStream mem = new MemoryStream())
            {
                BinaryFormatter bf = new BinaryFormatter();
                bf.Serialize(mem, new OlRecurrencePattern(recurrencePattern));
                return mem.GetBuffer();
            }
        }

        #endregion //Set properties / Attachemnts

        #region Delete / Create

        public override void DeleteFromOutlook()
        {
            // Delegates to the static overload with this record's stored Outlook ids.
            OlAppointmentItem.DeleteFromOutlook(this.EntryID, this.StoreID);
        }

        public static void DeleteFromOutlook(string EntryID, string StoreID)
        {
            // If the item cannot be found by its ids, the method returns without deleting
            // anything. Otherwise it locks the item, deletes it, locks again and calls Delete a
            // second time inside a try. An item the first call did not remove gets another
            // attempt, while the second call on an item already gone fails quietly. Lock failures
            // are ignored, and any other error is logged, never thrown.
            try
            {
                AppointmentItem item = null;
                try
                {
                    item =
                        (OutlookProvider.AppointmentItem)OdSession.OlNS.GetItemFromID(EntryID, StoreID);
                }
                catch 
                { 
                    //it means that exception was throwed because itemFromID FAILED;
                    //it means that we should not delete this item;
                    return; 
                }

                #region Lock MessageClass

                try
                {
                    OdSession.Instance.LockItem(EntryID, StoreID, true);
                }
                catch
                {
                }
                #endregion


                item.Delete();
                
                #region Lock MessageClass

                try
                {
                    OdSession.Instance.LockItem(EntryID, StoreID, true);
                }
                catch
                {
                }
                #endregion


                #region If item was not deleted
                try
                {
                    item.Delete();
                }
                catch { }
                #endregion


                OdSession.Dispose(item);
                item = null;
            }
            catch (Exception exception)
            {
                TSLogger.LogError("TeamServer.Client.OutlookItems.OlAppointmentItem::DeleteFromOutlook", exception);
            }
        }

        public override bool CreateInOutlook()
        {
            TSPermissions perms = this.Parent.AccessPermissions;
            // freeBusy is true only when the parent's permissions include ViewFreeBusy but not
            // Create. ViewFreeBusy alone gives true; Create together with ViewFreeBusy gives
            // false, and so does Create alone.
            return this.CreateInOutlook(false,

                //добавление и предсинхронизация ФБ реализована вызовом
                //CreateInOutlook(false, true),
                //аргумент freeBusy = true ;
                //если же пришли сюда, то это стандартная синхронизация,
                //поэтому freeBusy = false,
                ((perms & TSPermissions.Create) != TSPermissions.Create) &&
                     ((perms & TSPermissions.ViewFreeBusy) == TSPermissions.ViewFreeBusy)
                );
        }

        public override bool CreateInOutlook(bool temporary)
        {
            TSPermissions perms = this.Parent.AccessPermissions;
            // Same freeBusy derivation as the parameterless overload, with temporary passed
            // through unchanged.
            return this.CreateInOutlook(temporary,

                //добавление и предсинхронизация ФБ реализована вызовом
                //CreateInOutlook(false, true),
                //аргумент freeBusy = true ;
                //если же пришли сюда, то это стандартная синхронизация,
                //поэтому freeBusy = false,
                ((perms & TSPermissions.Create) != TSPermissions.Create) &&
                    ((perms & TSPermissions.ViewFreeBusy) == TSPermissions.ViewFreeBusy)
                );
        }
        
        

        /// <summary>
        /// Creates Item in Outlook; 
        /// Outlook props are from same class in OlDB;
        /// parent folder is from same class in OlDB;
        /// JUST renews OlID and SiteID
        /// </summary>
        /// <returns>success</returns>
        /// temporary = true -  creates item in "Deleted Items" folder of
        /// defauld Outlook message store
        
        /// freeBusy = true - sets flags and methods in such way, such will not
        /// run Synchronizer from same machine, when we are transfering
        /// Free-Busy informaton for another friends;
        
        /// be carefull in DEBUG MODE with aroused exceptions !
        public bool CreateInOutlook(bool temporary, bool freeBusy)
        {
            // The Outlook objects held in these locals are released in the finally block.
            // SourceItemBin keeps the target item's previous binary content so it can be written
            // back if every update attempt fails.
            AppointmentItem olItem = null;
            AppointmentItem olItemInMySQLBin = null;
            OutlookProvider.RecurrencePattern recurrencePattern = null;
            List<AttachmentInfo> attsList = null;
            List<ExceptionsAttachments> eAttsList = null;
            string tmpDirForAtts = null;
            AppointmentItem olExceptionItem = null;
            TeamServer.Client.OutlookItems.OlData.OdItem odItemInOutlook = null;
            
            byte[] SourceItemBin = null;
            string entryID = null;
            string storeID = null;
            int parentID = 0;
            
            try
            {
                // parentID is read before anything can throw, so the error path at the end can
                // still report it through UpdateCreateInOutlookError.
                parentID = this.GenericObject.ParentID;
                if (TSSettingsEx.LogEnabled)
                    TSLogger.LogData("TeamServer.Client.OutlookItems.OlAppointmentItem::CreateInOutlook",
                        this.ItemID.ToString() + ", parentID = " + parentID);

                #region GET PARENT FOLDER ID

                // A temporary item goes into the Deleted Items folder of the default store.
                // Otherwise the target folder's ids come from the folder adapter for parentID.
                if (temporary)
                {
                    entryID = OdSession.Instance.DeletedItemsEntryID;
                    storeID = OdSession.Instance.DefaultStoreID;
                }
                else
                {
                    this.OlFolderAdapter.GetEntryIDAndStoreID(parentID, ref entryID, ref storeID);
                }
                // Each Sleep(TSSystemTimeMonitor.Delay) plus DoEvents pair pauses after an Outlook
                // step and lets the UI thread process pending messages. The pattern recurs
                // throughout this method.
                Thread.Sleep(TSSystemTimeMonitor.Delay);
                Application.DoEvents();
                #endregion


                #region Check that parent Folder EntryID and StoreID are valid

                // Empty ids throw. The outer catch logs the error, records it for non-temporary
                // items, and the method returns false.
                if (string.IsNullOrEmpty(entryID) || string.IsNullOrEmpty(storeID))
                {
                    TSLogger.LogError("TeamServer.Client.OutlookItems.OlAppointmentItem::CreateInOutlook",
                        new Exception("Parent Folder EntryID or StoreID are empty"));
                    throw new Exception("Parent EntryID or StoreID is empty");
                }
                #endregion


                #region Get atts from item in MySQL

                // This runs only when attachments were excluded from the record and the item
                // already exists in Outlook. In that case the Outlook copy is the only place they
                // exist, so they are saved to temporary folders before the item's content is
                // replaced below.
                if (!temporary && !String.IsNullOrEmpty(this.EntryID) &&
                    !String.IsNullOrEmpty(this.StoreID) && Convert.ToBoolean(this.CustomFields[AttachmentsExcludedPropName]))
                {
                    olItemInMySQLBin = (AppointmentItem)OdSession.OlNS.GetItemFromID(this.EntryID, this.StoreID);
                    Thread.Sleep(TSSystemTimeMonitor.Delay);
                    Application.DoEvents();


                    #region root item atts

                    Attachments atts = olItemInMySQLBin.Attachments;
                    if (atts.Count > 0)
                    {
                        attsList = new List<AttachmentInfo>();
                        tmpDirForAtts = Path.Combine(TSSettings.FilesPath, Guid.NewGuid().ToString());
                        Directory.CreateDirectory(tmpDirForAtts);
                        this.SaveAttsInList(attsList, atts, tmpDirForAtts);
                        Thread.Sleep(TSSystemTimeMonitor.Delay);
                        Application.DoEvents();
                    }
                    OdSession.Dispose(atts);
                    atts = null;
                    #endregion


                    #region exceptions

                    // For a recurring item, each non-deleted exception that has attachments gets
                    // its own entry, keyed by the exception's Start. This lets the files go back
                    // to the same exception after the rewrite.
                    if (this.IsRecurring)
                    {
                        eAttsList = new List<ExceptionsAttachments>();
                        recurrencePattern = olItemInMySQLBin.GetRecurrencePattern();
                        Exceptions exceptions = recurrencePattern.Exceptions;
                        for (int i = 1; i <= exceptions.Count; i++)
                        {
                            if (!exceptions[i].Deleted)
                            {
                                olExceptionItem = exceptions[i].AppointmentItem;
                                atts = olExceptionItem.Attachments;
                                if (atts.Count > 0)
                                {
                                    ExceptionsAttachments eAtts = new ExceptionsAttachments();
                                    eAtts.start = olExceptionItem.Start;
                                    eAtts.attsList = new List<AttachmentInfo>();
                                    eAtts.dir = Path.Combine(TSSettings.FilesPath, Guid.NewGuid().ToString());
                                    Directory.CreateDirectory(eAtts.dir);
                                    this.SaveAttsInList(eAtts.attsList, atts, eAtts.dir);
                                    eAttsList.Add(eAtts);
                                }
                                OdSession.Dispose(atts);
                                atts = null;
                                OdSession.Dispose(olExceptionItem);
                                olExceptionItem = null;
                            }

                            Thread.Sleep(TSSystemTimeMonitor.Delay);
                            Application.DoEvents();
                        }
                        OdSession.Dispose(exceptions);
                        exceptions = null;
                        OdSession.Dispose(recurrencePattern);
                        recurrencePattern = null;
                    }
                    #endregion //exceptions


                    OdSession.Dispose(atts);
                    atts = null;
                    OdSession.Dispose(olItemInMySQLBin);
                    olItemInMySQLBin = null;
                }
                #endregion //get atts from item in MySQL
                

                #region Try to get target item

                // An existing Outlook item is reused only if it still sits in the target folder.
                // One found elsewhere is dropped, and a new item is created in the target instead.
                // A lookup error is logged and treated the same way.
                if (!temporary && !String.IsNullOrEmpty(this.EntryID) && !String.IsNullOrEmpty(this.StoreID))
                {
                    try
                    {
                        odItemInOutlook = OdSession.Instance.GetOdItemFromID(this.EntryID, this.StoreID);
                        if (odItemInOutlook != null)
                        {
                            if (odItemInOutlook.Folder.EntryID != entryID ||
                                odItemInOutlook.Folder.StoreID != storeID)
                            {
                                odItemInOutlook = null;
                            }
                        }
                    }
                    catch (Exception exception)
                    {
                        TSLogger.LogError("TeamServer.Client.OutlookItems.OlAppointmentItem::CreateInOutlook", exception);
                        odItemInOutlook = null;
                    }
                    Thread.Sleep(TSSystemTimeMonitor.Delay);
                    Application.DoEvents();
                }
                #endregion //try to get target item


                #region Update / Create in Outlook

                // Update path: the item is locked, its current Bin is copied into SourceItemBin
                // for possible restoration, and this record's Bin is written and submitted. Create
                // path: the target folder is found by its ids, and a new item is created from this
                // record's Bin.
                if (odItemInOutlook != null)
                {
                    OdSession.Instance.LockItem(odItemInOutlook.EntryID, odItemInOutlook.StoreID, true);
                    SourceItemBin = new byte[odItemInOutlook.Bin.Length];
                    odItemInOutlook.Bin.CopyTo(SourceItemBin, 0);
                    odItemInOutlook.Bin = this.Bin;
                    odItemInOutlook.Submit();
                }
                else
                {
                    OdFolders folders = OdSession.Instance.Folders;
                    if (folders != null)
                    {
                        OdFolder folder = folders.Find(null, entryID, storeID);
                        odItemInOutlook = folder.CreateItem(this.Bin, null);
                        odItemInOutlook.Submit();
                    }
                }
                Thread.Sleep(TSSystemTimeMonitor.Delay);
                Application.DoEvents();
                #endregion //update / create in outlook                

                #region Set OlID and SiteID

                // Temporary items are never recorded. Otherwise the new Outlook ids are stored
                // through the adapter and on this object, so later calls update the same item.
                if (!temporary)
                {
                    this.OlItemAdapter.SetEntryIDAndStoreID(this.ItemID,
                        odItemInOutlook.EntryID, odItemInOutlook.StoreID);
                    this.EntryID = odItemInOutlook.EntryID;
                    this.StoreID = odItemInOutlook.StoreID;
                }
                #endregion


                #region Update in Outlook
                DateTime trn;
                // Makes up to two attempts. A null lookup or any exception inside the body moves
                // on to the next attempt. Success returns true at once, and the finally block
                // still runs its cleanup.
                for (int attempt = 0; attempt < 2; attempt++)
                {
                    try
                    {
                        olItem = (OutlookProvider.AppointmentItem)OdSession.OlNS.GetItemFromID(
                            odItemInOutlook.EntryID, odItemInOutlook.StoreID);
                        if (olItem == null)
                            continue;

                        Thread.Sleep(TSSystemTimeMonitor.Delay);
                        Application.DoEvents();

                        // This pattern object is used both to reapply the stored recurrence and
                        // later to reach the exceptions.
                        if (this.IsRecurring)
                            recurrencePattern = olItem.GetRecurrencePattern();

                        #region Public OlItem properties
                        // The subject is never overwritten for Private items, and it is only
                        // written when it differs.
                        if (olItem.Subject != this.Subject &&
                            this.Sensitivity != OutlookSensitivity.Private) olItem.Subject = this.Subject;
                        
                        if (this.IsRecurring)
                        {
                            if (freeBusy)
                            {
                                //Icons color for free bysy viewer depends on it.
                                olItem.UnRead = true;
                            }
                            
                            // The stored pattern bytes are rebuilt into an OlRecurrencePattern.
                            // Free/busy mode applies it with SetOutlookPattern, and normal mode
                            // with TouchOutlookPattern. Nothing happens when the column is null or
                            // DBNull.
                            object patternBin = base.GenItem.GetProperty(RecurrencePatternColName);
                            if (patternBin != System.DBNull.Value && patternBin != null)
                            {
                                OlRecurrencePattern tsRecurrrencePatter = new
                                    OlRecurrencePattern((byte[])patternBin);
                                if (freeBusy)
                                    tsRecurrrencePatter.SetOutlookPattern(recurrencePattern);
                                else
                                    tsRecurrrencePatter.TouchOutlookPattern(recurrencePattern);
                            }
                        }

                        // Everything from here up to the save runs only outside free/busy mode.
                        // Free/busy items therefore get just the subject, the unread flag and the
                        // recurrence pattern.
                        if (!freeBusy)
                        {
                            // The folder kind text is compared with the exact strings "Shared
                            // Folders" and "Public Folders". Any other value is treated as a
                            // private folder, where UnRead follows the record.
                            string checkFolderPublic = this.OlFolderAdapter.IsFolderPublic(parentID);
                            if (checkFolderPublic == "Shared Folders")
                            {
                                olItem.UnRead = true;
                                OlFolder folder = (OlFolder)this.Parent;
                                // In a shared folder whose sharing filter hides bodies, the item
                                // body is replaced by the BODY_NOT_SHARED resource text. For a
                                // recurring item, the body of every non-deleted exception
                                // occurrence is replaced too.
                                if (folder.SharingFilterOn &&
                                    folder.SharingFilter.filter.body)
                                {
                                    olItem.Body = TeamServer.Client.OutlookItems.Properties.Resources.BODY_NOT_SHARED;
                                    if (this.IsRecurring)
                                    {
                                        AppointmentItem exceptionAItem = null;
                                        Exceptions occurrenceExceptions = recurrencePattern.Exceptions;
                                        for (int i_exceptions = 1; i_exceptions <= occurrenceExceptions.Count; i_exceptions++)
                                        {
                                            if (!OlUtils.GetItem(occurrenceExceptions, i_exceptions).Deleted)
                                            {
                                                // The occurrence is found by the exception's Start
                                                // through GetOccurrence and saved on its own, apart
                                                // from the master item's save.
                                                exceptionAItem = recurrencePattern.GetOccurrence(OlUtils.GetItem(occurrenceExceptions, i_exceptions).AppointmentItem.Start);
                                                exceptionAItem.Body = TeamServer.Client.OutlookItems.Properties.Resources.BODY_NOT_SHARED;

                                                exceptionAItem.Save();
                                            }
                                            Thread.Sleep(TSSystemTimeMonitor.Delay);
                                            Application.DoEvents();
                                        }
                                    }
                                }
                                else
                                {
                                    // The stored body is written only when Outlook's body is empty
                                    // and the record's is not, or when PropsChanged equals "True".
                                    // If both bodies are non-empty and the flag is unset,
                                    // Outlook's body is left alone.
                                    if (
                                        (String.IsNullOrEmpty(olItem.Body) &&
                                            !String.IsNullOrEmpty(this.Body)) ||
                                                this.CustomFields[OlItem.PropsChanged] ==
                                                    true.ToString())
                                    {
                                        olItem.Body = this.Body;
                                    }
                                }
                            }
                            else
                            {
                                if (checkFolderPublic == "Public Folders")
                                {
                                    olItem.UnRead = true;
                                }
                                else
                                {
                                    olItem.UnRead = this.UnRead;
                                }

                                if (
                                    (String.IsNullOrEmpty(olItem.Body) &&
                                        !String.IsNullOrEmpty(this.Body)) ||
                                            this.CustomFields[OlItem.PropsChanged] ==
                                                true.ToString())
                                {
                                    olItem.Body = this.Body;
                                }
                            }


                            #region Here goes everything else

                            // The remaining fields are copied only when PropsChanged equals
                            // "True". Otherwise Outlook keeps its own values for them.
                            if (this.CustomFields[OlItem.PropsChanged] == true.ToString())
                            {
                                olItem.Importance = (MOM.OlImportance)this.Importance;
                                olItem.Categories = this.GetOlCategories();
                                olItem.Sensitivity = (MOM.OlSensitivity)this.Sensitivity;

                                #region props

                                olItem.Location = this.Location;
                                olItem.MeetingStatus = (MOM.OlMeetingStatus)this.MeetingStatus;
                                olItem.IsOnlineMeeting = this.IsOnlineMeeting;
                                olItem.NetMeetingAutoStart = this.NetMeetingAutoStart;
                                olItem.NetMeetingDocPathName = this.NetMeetingDocPathName;
                                olItem.NetMeetingOrganizerAlias = this.NetMeetingOrganizerAlias;
                                olItem.NetMeetingServer = this.NetMeetingServer;
                                olItem.NetMeetingType = (MOM.OlNetMeetingType)this.NetMeetingType;
                                olItem.NetShowURL = this.NetShowURL;
                                olItem.ReminderSet = this.ReminderSet;
                                olItem.ReminderMinutesBeforeStart = this.ReminderMinutesBeforeStart;

                                olItem.ResponseRequested = this.ResponseRequested;
                                // DateTime.MaxValue.Date, which SetProps stores for Outlook's
                                // placeholder, is turned back into OlItem.OutlookWrongDate here.
                                olItem.ReplyTime = (this.ReplyTime.Date == DateTime.MaxValue.Date) ?
                                    OlItem.OutlookWrongDate : this.ReplyTime;
                                olItem.BusyStatus = (MOM.OlBusyStatus)this.BusyStatus;
								

								
                                NamedProps.SetAppointmentLabel(olItem, this.LabelNr);
                                #endregion

                                Thread.Sleep(TSSystemTimeMonitor.Delay);
                                Application.DoEvents();
                            }
                            #endregion //here goes everything else


                            #region Set Recipients

                            // Recipients are added only when the Outlook item has none and at
                            // least one stored list is non-empty. Each list is split at "; " with
                            // empty entries removed, and each name is added as To, CC or BCC,
                            // matching the mapping in SetProps. For example, "a; b" in
                            // RequiredAttendees adds two To recipients.
                            if (olItem.Recipients.Count == 0 && RequiredAttendees.Length + OptionalAttendees.Length + Resources.Length > 0)
                            {
                                string[] ras = RequiredAttendees.Split(new string[1] { "; " }, StringSplitOptions.RemoveEmptyEntries);
                                string[] oas = OptionalAttendees.Split(new string[1] { "; " }, StringSplitOptions.RemoveEmptyEntries);
                                string[] responses = Resources.Split(new string[1] { "; " }, StringSplitOptions.RemoveEmptyEntries);
                                Recipient recipient = null;
                                foreach (string recipientString in ras)
                                {
                                    recipient = olItem.Recipients.Add(recipientString);
                                    recipient.Type = (int)OutlookRecipientType.olTo;
                                }
                                Thread.Sleep(TSSystemTimeMonitor.Delay);
                                Application.DoEvents();

                                foreach (string recipientString in oas)
                                {
                                    recipient = olItem.Recipients.Add(recipientString);
                                    recipient.Type = (int)OutlookRecipientType.olCC;
                                }
                                Thread.Sleep(TSSystemTimeMonitor.Delay);
                                Application.DoEvents();

                                foreach (string recipientString in responses)
                                {
                                    recipient = olItem.Recipients.Add(recipientString);
                                    recipient.Type = (int)OutlookRecipientType.olBCC;
                                }
                                Thread.Sleep(TSSystemTimeMonitor.Delay);
                                Application.DoEvents();
                            }
                            #endregion



                            //Attachments

                            Exceptions exceptions = null;
                            // Attachments come from one of two sources. If files were saved from
                            // the existing Outlook item earlier (attsList and eAttsList), those
                            // are used. Otherwise the attachments held in the record are used.
                            if (attsList != null || eAttsList != null)
                            {
                                #region copy item atts

                                if (attsList != null)
                                {
                                    foreach (AttachmentInfo att in attsList)
                                    {
                                        try
                                        {
                                            OdSession.Instance.LockItem(odItemInOutlook.EntryID, odItemInOutlook.StoreID, true);
                                            // Each add locks the item first. A failure is logged
                                            // and rethrown, which ends this attempt and moves to
                                            // the next one.
                                            olItem.Attachments.Add(att.Path, att.Type, att.Position, att.DisplayName);
                                        }
                                        catch (Exception exception)
                                        {
                                            TSLogger.LogError(
                                                "AppointmentItem / CreateInOutlook / Attatchments.Add ( " +
                                                    att.Path + " , " + att.Type + " , " + att.Position +
                                                " , " + att.DisplayName + " ) ", exception);
                                            throw exception;
                                        }
                                        Thread.Sleep(TSSystemTimeMonitor.Delay);
                                        Application.DoEvents();
                                    }
                                    // After the root files are re-added, their temporary folder is
                                    // removed; deletion errors are ignored.
                                    attsList.Clear();
                                    attsList = null;

                                    try
                                    {
                                        Directory.Delete(tmpDirForAtts, true);
                                    }
                                    catch { }
                                }
                                #endregion //copy item atts

                                #region copy exceptions atts

                                if (this.IsRecurring && eAttsList != null)
                                {
                                    // Each non-deleted exception is matched to the saved lists by
                                    // exact start time, and only matching files are attached to
                                    // it.
                                    exceptions = recurrencePattern.Exceptions;
                                    if (exceptions != null)
                                    {
                                        for (int i = 1; i <= exceptions.Count; i++)
                                        {
                                            if (!exceptions[i].Deleted)
                                            {
                                                olExceptionItem = exceptions[i].AppointmentItem;
                                                trn = olExceptionItem.Start;

                                                foreach (ExceptionsAttachments eAtts in eAttsList)
                                                {
                                                    if (trn == eAtts.start)
                                                    {
                                                        foreach (AttachmentInfo att in eAtts.attsList)
                                                        {
                                                            try
                                                            {
                                                                OdSession.Instance.LockItem(odItemInOutlook.EntryID, odItemInOutlook.StoreID, true);
                                                                olExceptionItem.Attachments.Add(att.Path, att.Type, att.Position, att.DisplayName);
                                                            }
                                                            catch (Exception exception)
                                                            {
                                                                TSLogger.LogError(
                                                                    "AppointmentItem / CreateInOutlook (Exceptions attatchments) / Attatchments.Add ( " +
                                                                        att.Path + " , " + att.Type + " , " + att.Position +
                                                                    " , " + att.DisplayName + " ) ", exception);
                                                                throw exception;
                                                            }
                                                        }
                                                    }

                                                    Thread.Sleep(TSSystemTimeMonitor.Delay);
                                                    Application.DoEvents();
                                                }
                                                OdSession.Dispose(olExceptionItem);
                                                olExceptionItem = null;
                                            }

                                            Thread.Sleep(TSSystemTimeMonitor.Delay);
                                            Application.DoEvents();
                                        }
                                    }
                                    // Every saved exception folder is deleted afterwards, whether
                                    // or not any exception matched it.
                                    foreach (ExceptionsAttachments eAtts in eAttsList)
                                    {
                                        try
                                        {
                                            Directory.Delete(eAtts.dir, true);
                                        }
                                        catch { }

                                        Thread.Sleep(TSSystemTimeMonitor.Delay);
                                        Application.DoEvents();
                                    }
                                }
                                #endregion //copy exceptions atts
                            }
                            else
                            {
                                if (this.IsRecurring && recurrencePattern != null)
                                    exceptions = recurrencePattern.Exceptions;
                                // Defaults used when an attachment has no usable CustomInfo:
                                // bodyType 1, op_type 1, exception 0 (root).
                                int bodyType = 1;
                                int op_type = 1;
                                int isRecurringAppointmentAttachment = 0;
                                int p_type_length = 0;
                                int p_pos_length = 0;

                                string sAtt_Info = null;
                                // CustomInfo is parsed field by field. For "0;1;2", the first
                                // field 0 is raised to 1 and kept in bodyType, 1 goes into
                                // op_type, and 2 into isRecurringAppointmentAttachment. The
                                // attachment then goes to exception 2. Parse errors leave the
                                // defaults in place.
                                for (int l = 0; l < this.Attachments.Count; l++)
                                {
                                    sAtt_Info = Attachments[l].CustomInfo;
                                    if (!String.IsNullOrEmpty(sAtt_Info))
                                    {
                                        p_type_length = sAtt_Info.IndexOf(';');
                                        if (p_type_length > 0)
                                        {
                                            p_pos_length = sAtt_Info.IndexOf(';', p_type_length + 1);

                                            try
                                            {
                                                bodyType = int.Parse(sAtt_Info.Substring(0, p_type_length));
                                                bodyType = bodyType > 0 ? bodyType : 1;

                                                if (p_pos_length < 0)
                                                {
                                                    op_type = int.Parse(sAtt_Info.Substring(p_type_length + 1));
                                                }
                                                else
                                                {
                                                    op_type = int.Parse(sAtt_Info.Substring(p_type_length + 1, p_pos_length - p_type_length - 1));

                                                    p_type_length = p_pos_length;
                                                    p_pos_length = sAtt_Info.IndexOf(';', p_type_length + 1);

                                                    if (p_pos_length > -1)
                                                    {
                                                        isRecurringAppointmentAttachment = int.Parse(sAtt_Info.Substring(p_type_length + 1, p_pos_length - p_type_length - 1));
                                                    }
                                                    else
                                                    {
                                                        isRecurringAppointmentAttachment = int.Parse(sAtt_Info.Substring(p_type_length + 1));
                                                    }
                                                }
                                            }
                                            catch { }
                                        }
                                    }

                                    // The file is copied from its LocalPath into FilesPath under
                                    // its bare FileName, overwriting any file of that name, and
                                    // this copy is what Outlook attaches.
                                    string filename = Path.Combine(TSSettings.FilesPath, this.Attachments[l].FileName);
                                    string path = this.Attachments[l].LocalPath;
                                    File.Copy(path, filename, true);
                                    Thread.Sleep(TSSystemTimeMonitor.Delay);
                                    Application.DoEvents();

                                    // A positive exception number attaches the file to that
                                    // exception by its 1-based index, provided the item is
                                    // recurring and has exceptions. Otherwise the file goes on the
                                    // master item.
                                    if (this.IsRecurring && exceptions != null && exceptions.Count > 0 && isRecurringAppointmentAttachment > 0)
                                    {
                                        if (isRecurringAppointmentAttachment > 0)
                                        {
                                            try
                                            {
                                                OdSession.Instance.LockItem(odItemInOutlook.EntryID, odItemInOutlook.StoreID, true);
                                                OlUtils.GetItem(exceptions, isRecurringAppointmentAttachment).AppointmentItem.Attachments.
                                                    Add(filename, op_type, bodyType, this.Attachments[l].FileName);
                                            }
                                            catch (Exception exception)
                                            {
                                                try
                                                {
                                                    TSLogger.LogError(
                                                        "AppointmentItem / CreateInOutlook 3 / Attatchments.Add ( " +
                                                            filename + " , " + op_type + " , " + bodyType +
                                                            " , " + this.Attachments[l].FileName + " ) ", exception);
                                                }
                                                catch { }
                                                throw exception;
                                            }
                                            Thread.Sleep(TSSystemTimeMonitor.Delay);
                                            Application.DoEvents();
                                        }
                                    }
                                    else
                                    {
                                        try
                                        {
                                            OdSession.Instance.LockItem(odItemInOutlook.EntryID, odItemInOutlook.StoreID, true);
                                            olItem.Attachments.Add(filename, op_type, bodyType,
                                                this.Attachments[l].FileName);
                                        }
                                        catch (Exception exception)
                                        {
                                            try
                                            {
                                                TSLogger.LogError(
                                                    "OlAppointmentItem / CreateInOutlook 4 / Attatchments.Add ( " +
                                                    filename + " , " + op_type + " , " + bodyType + " , " + this.Attachments
                                                        [l].FileName + " ) ", exception);
                                            }
                                            catch { }
                                            throw exception;
                                        }

                                        Thread.Sleep(TSSystemTimeMonitor.Delay);
                                        Application.DoEvents();
                                    }

                                    
                                    #region try to delete tmp attachment from storage

                                    // Both the attached copy and the source file are deleted after
                                    // attaching; failures are logged only.
                                    try
                                    {
                                        File.Delete(filename);
                                    }
                                    catch (Exception exception)
                                    {
                                        TSLogger.LogError("TeamServer.Client.OutlookItems::AppointmentItem::CreateInOutlook - Delete tmp Attachment", exception);

                                    }
                                    Thread.Sleep(TSSystemTimeMonitor.Delay);
                                    Application.DoEvents();

                                    #endregion


                                    #region try to delete tmp attachment from temp folder

                                    try
                                    {
                                        File.Delete(path);
                                    }
                                    catch (Exception exception)
                                    {
                                        TSLogger.LogError("TeamServer.Client.OutlookItems::AppointmentItem::CreateInOutlook - Delete tmp Attachment", exception);
                                    }
                                    Thread.Sleep(TSSystemTimeMonitor.Delay);
                                    Application.DoEvents();
                                    #endregion

                                    // Reset so the next attachment without valid CustomInfo does
                                    // not inherit this one's values.
                                    bodyType = 1;
                                    op_type = 1;
                                    isRecurringAppointmentAttachment = 0;
                                }
                            }
                            OdSession.Dispose(exceptions);
                            exceptions = null;
                        }
                        #endregion //public OlItem properties

                        // The item is locked and saved. For a non-temporary item, Outlook's
                        // resulting modification time is then stored for this ItemID.
                        OdSession.Instance.LockItem(odItemInOutlook.EntryID, odItemInOutlook.StoreID, true);
                        olItem.Save();

                        Thread.Sleep(TSSystemTimeMonitor.Delay);
                        Application.DoEvents();
                        if (!temporary)
                        {
                            this.OlItemAdapter.SetOlLastModified(olItem.LastModificationTime, this.ItemID);
                        }

                        OdItem trnOdItem = null;
                        try
                        {
                            // When PropsChanged is set, the base fields are reread from the saved
                            // Outlook item and the record is saved under a lock. The flag is then
                            // removed, so later runs skip the full field copy. Errors here are
                            // only logged and do not change the true result.
                            if (this.CustomFields[OlItem.PropsChanged] == true.ToString())
                            {
                                trnOdItem = OdSession.Instance.GetOdItemFromID(this.EntryID, this.StoreID);
                                base.SetProperties(trnOdItem, null);
                                if (((TSGenericObject)this).Lock(true))
                                {
                                    try
                                    {
                                        ((TSGenericObject)this).Save();
                                    }
                                    finally
                                    {
                                        ((TSGenericObject)this).Lock(false);
                                    }
                                    Thread.Sleep(TSSystemTimeMonitor.Delay);
                                    Application.DoEvents();
                                }
                                this.CustomFields.Remove(OlItem.PropsChanged);
                            }
                        }
                        catch (Exception exception)
                        {
                            TSLogger.LogError("TeamServer.Client.OutlookItems.OlAppointmentItem::CreateInOutlook", exception);
                        }
                        finally
                        {
                            if (trnOdItem != null)
                            {
                                OdSession.Dispose(trnOdItem);
                                trnOdItem = null;
                            }
                        }

                        return true;
                    }
                    catch (Exception exception)
                    {
                        TSLogger.LogError("TeamServer.Client.OutlookItems.OlAppointmentItem::CreateInOutlook", exception);
                    }
                    // Reached only after an exception in this attempt. The Outlook object is
                    // released before the next try.
                    OdSession.Dispose(olItem);
                    olItem = null;
                }


                #region return Body

                // After both attempts have failed, the target's previous binary content is written
                // back, so an existing item does not keep the half-applied content. The throw
                // below then leads into the error path.
                if (SourceItemBin != null)
                {
                    OdSession.Instance.LockItem(odItemInOutlook.EntryID, odItemInOutlook.StoreID, true);
                    odItemInOutlook.Bin = SourceItemBin;
                    odItemInOutlook.Submit();
                }
                #endregion //return Body
                #endregion //update in Outlook

                Thread.Sleep(TSSystemTimeMonitor.Delay);
                Application.DoEvents();
                throw new Exception("Can not create the Item in Outlook");
            }
            catch (Exception exception)
            {
                TSLogger.LogError("TeamServer.Client.OutlookItems.OlAppointmentItem::CreateInOutlook", exception);

                // A non-temporary failure is reported through UpdateCreateInOutlookError with the
                // ItemID, parentID and storeID. A failure of that report is itself only logged.
                if (!temporary)
                {
                    try
                    {
                        this.OlFolderAdapter.UpdateCreateInOutlookError(this.ItemID, parentID, storeID);
                    }
                    catch (Exception e)
                    {
                        TSLogger.LogError("TeamServer.Client.OutlookItems.OlAppointmentItem::CreateInOutlook", e);
                    }
                    Thread.Sleep(TSSystemTimeMonitor.Delay);
                    Application.DoEvents();
                }
            }
            finally
            {
                #region DISPOSE

                if (olItem != null)
                {
                    #region remove temporary item
                    
                    // A temporary item is shown with Display(true), which blocks until it is
                    // closed, and is then deleted; a failed delete is ignored.
                    if (temporary)
                    {
                        olItem.Display(true);

                        try
                        {
                            olItem.Delete();
                        }
                        catch { }
                    }
                    #endregion


                    OdSession.Dispose(olItem);
                    olItem = null;
                }

                if (odItemInOutlook != null)
                {
                    OdSession.Dispose(odItemInOutlook);
                    odItemInOutlook = null;
                }

                if (SourceItemBin != null)
                {
                    SourceItemBin = null;
                }
                Thread.Sleep(TSSystemTimeMonitor.Delay);
                Application.DoEvents();
                #endregion //dispose
            }
            // Reached only through the catch block, since every success path returns true earlier.
            return false;
        }

        /// <summary>
        /// Searches Outlook folder for full coincidence with data in current item;
        /// fill OlIDs for finded item in Outlook;
        /// must be called when storage OlID is empty;
        /// if more than 1 occurence is finded  - will return false
        /// </summary>
        /// <returns></returns>
        public override bool CheckForDuplicates()
        {
            // Looks in the parent folder for an Outlook appointment matching this record. If it
            // finds one not yet linked to any record, it links this record to it and imports it.
            // Returns true only in that case; every other outcome, including errors, returns
            // false.
            OutlookProvider.MAPIFolder folder = null;
            OutlookProvider.AppointmentItem oItem = null;
            OutlookProvider.Items foundItems = null;
            StringBuilder condition = new StringBuilder();

            try
            {
                #region Get parent folder

                string entryID = null;
                string storeID = null;
                this.OlFolderAdapter.GetEntryIDAndStoreID(this.Parent.ID, ref entryID, ref storeID);
                Thread.Sleep(TSSystemTimeMonitor.Delay);
                Application.DoEvents();

                if (TSSettingsEx.LogEnabled)
                {
                    try
                    {
                        TSLogger.LogData("TeamServer.Client.OutlookItems.OlAppointmentItem::CheckForDuplicates",
                            this.ItemID.ToString() + ", parentID = " + this.Parent.ID.ToString() + ", EntryID=" + this.EntryID);
                    }
                    catch { }
                }

                // Without valid parent ids there is nowhere to search, so the method logs and
                // returns false.
                if (string.IsNullOrEmpty(entryID) || string.IsNullOrEmpty(storeID))
                {
                    TSLogger.LogError("TeamServer.Client.OutlookItems.OlAppointmentItem::CheckForDuplicates",
                        new Exception("Parent Folder EntryID or StoreID are empty"));
                    return false;
                }

                folder = OdSession.OlNS.GetFolderFromID(entryID, storeID);
                Thread.Sleep(TSSystemTimeMonitor.Delay);
                Application.DoEvents();
                #endregion


                #region Condition optimization

                #region Get properties for optimized condition

                //subject
                string subject = this.NormalizedSubject();

                //Start
                DateTime start = this.Start;

                //End
                DateTime end = this.End;

                #endregion

                #region Build condition

                #region Subject restricted items

                // The filter is built in OutlookProvider's restriction syntax. The subject clause
                // tests both Subject and Subject-U against the normalized subject, joined by "or".
                if (!String.IsNullOrEmpty(subject))
                {
                    condition.Append("[Subject,=,or]")
                                .Append(subject)
                                .Append("[Subject-U,=]")
                                .Append(subject);
                }
                #endregion


                #region Start items

                // The Start clause is added only for a real date. Its time is cut to hours and
                // minutes after the current culture's short date, so a start of 9:05:40
                // contributes "'<short date> 09:05'".
                if (start.Date != OlItem.MaxDate
                    && start.Date != OlItem.OutlookWrongDate)
                {
                    condition.Append("[Start,=,and]'")
                        .Append(start.ToShortDateString())
                        .Append(" ")
                        .Append(start.Hour.ToString("00"))
                        .Append(":")
                        .Append(start.Minute.ToString("00"))
                        .Append("'");
                }
                #endregion


                #region End items

                // The End clause is added only when something is already in the filter, so an end
                // time alone never forms a filter.
                if (end.Date != OlItem.MaxDate
                    && end.Date != OlItem.OutlookWrongDate
                    && condition.Length > 0)
                {
                    condition.Append("[momEnd,=,and]'")
                        .Append(end.ToShortDateString())
                        .Append(" ")
                        .Append(end.Hour.ToString("00"))
                        .Append(":")
                        .Append(end.Minute.ToString("00"))
                        .Append("'");
                }
                #endregion //end items

                Thread.Sleep(TSSystemTimeMonitor.Delay);
                Application.DoEvents();
                #endregion //build condition

                #endregion //condition optimization

                //let's don't search for empty items - it is not actual for a long time;
                if (condition.Length == 0)
                {
                    if (TSSettingsEx.LogEnabled)
                        TSLogger.LogData("TeamServer.Client.OutlookItems.OlAppointmentItem::CheckForDuplicates",
                            "return false (Empty filter)");
                    return false;
                }
            
                #region Search

                // The prefix is added only after the emptiness check, so an empty filter is
                // detected from the clauses alone.
                condition.Insert(0, "[pairs][and]");
                if (TSSettingsEx.LogEnabled)
                    TSLogger.LogDebug("TeamServer.Client.OutlookItems.OlAppointmentItem::CheckForDuplicates",
                        "Condition =" + condition);

                
                foundItems = folder.Items.Restrict(condition.ToString());
                Thread.Sleep(TSSystemTimeMonitor.Delay);
                Application.DoEvents();

                string errStr = "";
                // Found items are indexed from 1. A candidate must have exactly this record's
                // Subject, since the filter used the normalized form. Its EntryID must also not
                // already map to a stored item (GetItemID == 0). The first such candidate wins,
                // even if more would qualify, and an ImportItem failure does not change the true
                // result.
                for (int i = 1; i <= foundItems.Count; i++)
                {
                    try
                    {
                        try
                        {
                            oItem = (OutlookProvider.AppointmentItem)OlUtils.GetItem(foundItems, i);
                            if (oItem == null) continue;
                            Thread.Sleep(TSSystemTimeMonitor.Delay);
                            Application.DoEvents();

                            if (TSSettingsEx.LogEnabled)
                                TSLogger.LogData("TeamServer.Client.OutlookItems.OlAppointmentItem::CheckForDuplicates",
                                    "Duplicate #" + i + " of " + foundItems.Count + "; EntryID=" + oItem.EntryID);
                            if (oItem.Subject == this.Subject)
                            {
                                if (TSSettingsEx.LogEnabled)
                                    TSLogger.LogData("TeamServer.Client.OutlookItems.OlAppointmentItem::CheckForDuplicates item.Subject == subject",
                                        "Duplicate #" + i + " of " + foundItems.Count + "; EntryID=" + oItem.EntryID);
                                if (this.OlItemAdapter.GetItemID(oItem.EntryID, storeID) == 0)
                                {
                                    Thread.Sleep(TSSystemTimeMonitor.Delay);
                                    Application.DoEvents();

                                    if (TSSettingsEx.LogEnabled)
                                        TSLogger.LogData("TeamServer.Client.OutlookItems.OlAppointmentItem::CheckForDuplicates OlAdapter.GetItemID == 0",
                                                "Duplicate #" + i + " of " + foundItems.Count + "; EntryID=" + oItem.EntryID);
                                    this.OlItemAdapter.SetEntryIDAndStoreID(this.ItemID, oItem.EntryID, storeID);
                                    this.EntryID = oItem.EntryID;
                                    this.StoreID = storeID;
                                    try
                                    {
                                        OdSession.Instance.ImportItem(oItem.EntryID, storeID);
                                    }
                                    catch (Exception e)
                                    {
                                        TSLogger.LogData("TeamServer.Client.OutlookItems.OlAppointmentItem::CheckForDuplicates ImportItem", e.Message);
                                        errStr = errStr + " (Exception in ImportItem was catched)";
                                    }

                                    Thread.Sleep(TSSystemTimeMonitor.Delay);
                                    Application.DoEvents();

                                    if (TSSettingsEx.LogEnabled)
                                        TSLogger.LogData("TeamServer.Client.OutlookItems.OlAppointmentItem::CheckForDuplicates", "return true" + errStr);
                                    return true;
                                }
                            }
                            else
                            {
                                if (TSSettingsEx.LogEnabled)
                                    TSLogger.LogData("TeamServer.Client.OutlookItems.OlAppointmentItem::CheckForDuplicates OlAdapter.GetItemID != 0",
                                            "Duplicate #" + i + " of " + foundItems.Count + "; EntryID=" + oItem.EntryID);
                            }

                        }
                        catch (Exception e)
                        {
                            TSLogger.LogError("TeamServer.Client.OutlookItems.OlAppointmentItem::CheckForDuplicates after Restrict", e);
                            errStr = errStr + " (Exception at step #" + i + " of " + foundItems.Count + ")";
                        }
                    }
                    finally
                    {
                        // Each candidate is released in this inner finally block before the next
                        // one is fetched.
                        OdSession.Dispose(oItem);
                        oItem = null;
                    }
                    Thread.Sleep(TSSystemTimeMonitor.Delay);
                    Application.DoEvents();
                }
                if (TSSettingsEx.LogEnabled)
                    TSLogger.LogData("TeamServer.Client.OutlookItems.OlAppointmentItem::CheckForDuplicates", "return false (no duplicates found)" + errStr);
                return false;
                #endregion
            }
            catch (Exception e)
            {
                TSLogger.LogError("TeamServer.Client.OutlookItems.OlAppointmentItem::CheckForDuplicates; filter=" + condition, e);
                return false;
            }
            finally
            {
                OdSession.Dispose(oItem);
                oItem = null;
                OdSession.Dispose(foundItems);
                foundItems = null;
                OdSession.Dispose(folder);
                folder = null;
                // The builder is emptied here, after the outer catch has already included it in
                // its log text.
                condition.Length = 0;
                condition = null;
            }
        }
        #endregion

        #region Serialization / De-serialization

        public OlRecurrencePattern GetRecurrencePattern()
        {
            // Reads the pattern bytes from the record and deserializes them with
            // OlRecurrencePatternBinder. Returns null when there are no bytes, and also on any
            // failure, including a DBNull value, which fails the byte[] cast.
            try
            {
                byte[] buffer = (byte[])base.GenItem.GetProperty(RecurrencePatternColName);
                if (buffer == null)
                    return null;
                using (MemoryStream mem = new MemoryStream(buffer))
                {
                    BinaryFormatter bf = new BinaryFormatter();
                    bf.Binder = new OlRecurrencePatternBinder();
                    Object recurrencePattern = bf.Deserialize(mem);
                    return (OlRecurrencePattern)recurrencePattern;
                }
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Returns the numbers (indexes in Attachments) of the attachments stored with the given exception;
        /// </summary>
        /// <param name="exceptionNr">-1 - item, 0 - root, 1+ - exception #</param>
        /// <returns></returns>
        public List<int> GetAttachmentsIndexes(int exceptionNr)
        {
            // Returns the 0-based positions in Attachments whose CustomInfo carries the requested
            // exception number. The number is taken from after the second semicolon, so "120;1;3"
            // matches exceptionNr 3. Entries with fewer than two semicolons or a non-numeric third
            // field are skipped, and an empty list comes back when nothing matches.
            List<int> indexes = new List<int>();
            
            int p_type_length = 0;
            int p_pos_length = 0;
            int attExceptionNr = 0;
            try
            {
                for (int i = 0; i < this.Attachments.Count; i++)
                {
                    if (!String.IsNullOrEmpty(this.Attachments[i].CustomInfo))
                    {
                        p_type_length = this.Attachments[i].CustomInfo.IndexOf(';');
                        if (p_type_length > -1)
                        {
                            p_type_length = this.Attachments[i].CustomInfo.IndexOf(';', p_type_length + 1);
                            if (p_type_length > -1)
                            {
                                p_pos_length = this.Attachments[i].CustomInfo.IndexOf(';', p_type_length + 1);
                                if (p_pos_length > -1)
                                {
                                    try
                                    {
                                        attExceptionNr = int.Parse(
                                            this.Attachments[i].CustomInfo.Substring(p_type_length + 1,
                                                p_pos_length - p_type_length - 1));
                                        if (attExceptionNr == exceptionNr)
                                            indexes.Add(i);
                                    }
                                    catch { continue; }
                                }
                                else
                                {
                                    try
                                    {
                                        attExceptionNr = int.Parse(
                                            this.Attachments[i].CustomInfo.Substring(p_type_length + 1));
                                        if (attExceptionNr == exceptionNr)
                                            indexes.Add(i);
                                    }
                                    catch { }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                TSLogger.LogError("TeamServer.Client.OutlookItems.OlAppointmentItem::GetAttachmentsIndexes", e);
            }
            return indexes;
        }
        #endregion

        public override string ToString()
        {
            // Builds the base text and the Location, each followed by a line break when non-empty.
            // Then come "Start time" and "End time", each followed directly by its date in the
            // current culture's format.
            string retVal = "";
            if (!String.IsNullOrEmpty(base.ToString()))
            {
                retVal += base.ToString() + "\r\n";
            }

            if (!String.IsNullOrEmpty(this.Location))
            {
                retVal += this.Location + "\r\n";
            }
            retVal += "Start time" + this.Start.ToString();
            retVal += "\r\nEnd time" + this.End.ToString();
            return retVal;
        }
    }
}
