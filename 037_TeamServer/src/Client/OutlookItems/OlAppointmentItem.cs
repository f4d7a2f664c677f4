using System;
using System.Data;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.IO;
using TeamServer.Client.SDK;
using TeamServer.Classes;
using TeamServer.Logger;
using OutShare.OlItems.Common;

namespace TeamServer.Client.OutlookItems
{
  [Serializable]
  public class OlAppointmentItem : OlItem
  {
		#region static variables
		/// <summary>
		/// GUID for the OlAppointmentItem class
		/// </summary>
		public static readonly string classGUID = "5C24A2C6-E651-4710-8E9B-0A4E389E2874";
		/// <summary>
		/// Classid in the table tblClasses
		/// </summary>
		public static readonly int classID = 24;
		/// <summary>
		/// Column for All Day Event value of the OlAppointmentItem
		/// </summary>
		public static readonly string AllDayEventColName = "AllDayEvent";
		/// <summary>
		/// Column for Organizer value of the OlAppointmentItem
		/// </summary>
		public const string OrganizerColName = "Organizer";
		/// <summary>
		/// Column for Start value of the OlAppointmentItem
		/// </summary>
		public static readonly string StartColName = "StartTime";
		/// <summary>
		/// Column for End value of the OlAppointmentItem
		/// </summary>
		public static readonly string EndColName = "EndTime";
		/// <summary>
		/// Column for Duration value of the OlAppointmentItem
		/// </summary>
		public static readonly string DurationColName = "Duration";
		/// <summary>
		/// Column for Is Recurring value of the OlAppointmentItem
		/// </summary>
		public static readonly string IsRecurringColName = "IsRecurring";
		/// <summary>
		/// Column for Location value of the OlAppointmentItem
		/// </summary>
		public static readonly string LocationColName = "Location";
		/// <summary>
		/// Column for Meeting Status value of the OlAppointmentItem
		/// </summary>
		public static readonly string MeetingStatusColName = "MeetingStatus";
		/// <summary>
		/// Column for Is Online Meeting value of the OlAppointmentItem
		/// </summary>
		public static readonly string IsOnlineMeetingColName = "IsOnlineMeeting";
		/// <summary>
		/// Column for NetMeeting Auto Start value of the OlAppointmentItem
		/// </summary>
		public static readonly string NetMeetingAutoStartColName = "NetMeetingAutoStart";
		/// <summary>
		/// Column for NetMeeting Doc Path Name value of the OlAppointmentItem
		/// </summary>
		public static readonly string NetMeetingDocPathNameColName = "NetMeetingDocPathName";
		/// <summary>
		/// Column for NetMeeting Organizer Alias value of the OlAppointmentItem
		/// </summary>
		public static readonly string NetMeetingOrganizerAliasColName = "NetMeetingOrganizerAlias";
		/// <summary>
		/// Column for NetMeeting Server value of the OlAppointmentItem
		/// </summary>
		public static readonly string NetMeetingServerColName = "NetMeetingServer";
		/// <summary>
		/// Column for NetMeeting Type value of the OlAppointmentItem
		/// </summary>
		public static readonly string NetMeetingTypeColName = "NetMeetingType";
		/// <summary>
		/// Column for NetShow URL value of the OlAppointmentItem
		/// </summary>
		public static readonly string NetShowURLColName = "NetShowURL";
		/// <summary>
		/// Column for Reminder Set value of the OlAppointmentItem
		/// </summary>
		public static readonly string ReminderSetColName = "ReminderSet";
		/// <summary>
		/// Column for Reminder Minutes Before Start value of the OlAppointmentItem
		/// </summary>
		public static readonly string ReminderMinutesBeforeStartColName = "ReminderMinutesBeforeStart";
		/// <summary>
		/// Column for Required Attendees value of the OlAppointmentItem
		/// </summary>
		public static readonly string RequiredAttendeesColName = "RequiredAttendees";
		/// <summary>
		/// Column for Optional Attendees value of the OlAppointmentItem
		/// </summary>
		public static readonly string OptionalAttendeesColName = "OptionalAttendees";
		/// <summary>
		/// Column for Resources value of the OlAppointmentItem
		/// </summary>
		public static readonly string ResourcesColName = "Resources";
		/// <summary>
		/// Column for Response Requested value of the OlAppointmentItem
		/// </summary>
		public static readonly string ResponseRequestedColName = "ResponseRequested";
		/// <summary>
		/// Column for Response Status value of the OlAppointmentItem
		/// </summary>
		public static readonly string ResponseStatusColName = "ResponseStatus";
		/// <summary>
		/// Column for Recurrence State value of the OlAppointmentItem
		/// </summary>
		public static readonly string RecurrenceStateColName = "RecurrenceState";
		/// <summary>
		/// Column for Reply Time value of the OlAppointmentItem
		/// </summary>
		public static readonly string ReplyTimeColName = "ReplyTime";
		/// <summary>
		/// Column for Busy Status value of the OlAppointmentItem
		/// </summary>
		public static readonly string BusyStatusColName = "BusyStatus";
		/// <summary>
		/// Column for Is Birthday value of the OlAppointmentItem
		/// </summary>
		public static readonly string IsBirthdayColName = "IsBirthday";
		/// <summary>
		/// Column for Label value of the OlAppointmentItem
		/// Text values for labels are internal - they cannot be changed
		/// </summary>
		public static readonly string LabelNrColName = "LabelNr";
		/// <summary>
		/// Column for recurrence Pattern of calendar appointment or meeting
		/// in XML format
		/// </summary>
		public static readonly string RecurrencePatternStrColName = "RecurrencePatternStr";
		/// <summary>
		/// Column for recurrence Pattern structure
		/// </summary>
		public static readonly string RecurrencePatternColName = "RecurrencePattern";
		/// <summary>
		/// Column for the start time of recurring appointments and
		/// meetings for the Outlook TimeZone (NOT the UTC time)
		/// </summary>
		public static readonly string RecurrenceStartTimeColName = "RecurrenceStartTime";
		/// <summary>
		/// Column for the end time of recurring appointments and
		/// meetings for the Outlook TimeZone
		/// </summary>
		public static readonly string RecurrenceEndTimeColName = "RecurrenceEndTime";
		/// <summary>
		/// Column for the Recurrence type of an appointment.
		/// </summary>
		public static readonly string RecurrenceTypeColName = "RecurrenceType";
		/// <summary>
		/// Column for Required Attendees Display Name of the OlAppointmentItem
		/// </summary>
		public static readonly string RequiredAttendeesDisplayColName = "RequiredAttendeesDisplay";
		/// <summary>
		/// Column for Optional Attendees Display Name of the OlAppointmentItem
		/// </summary>
		public static readonly string OptionalAttendeesDisplayColName = "OptionalAttendeesDisplay";
		/// <summary>
		/// Column for Resources Display Name of the OlAppointmentItem
		/// </summary>
		public static readonly string ResourcesDisplayColName = "ResourcesDisplay";
		/// <summary>
		/// Array with the string values for Outlook labels. This labels are internal.
		/// They cannot be changed.
		/// </summary>
		public static string[] LabelsArray = { 
      "None", 
      "Important",       
      "Business", 
      "Personal", 
      "Vacation", 
      "Must Attend", 
      "Travel Required", 
      "Needs Preparation", 
      "Birthday", 
      "Anniversary", 
      "Phone Call" 
      };
		#endregion

    #region private class members
    /// <summary>
    /// TheOrganizer of the calendar reminder
    /// Read-only.
    /// Varies depending on the value of the ResponseStatus property:
    /// olResponseOrganized (the Organizer should be the current user) 
    /// olResponseAccepted/
    /// olResponseDeclined/
    /// olResponseNone - the Organizer should be the user specified in the To line of
    /// the incoming appointment or meeting response message.)
    /// Stored as a MAPI PR_SENT_REPRESENTING_NAME property.
    /// </summary>
    private string organizer;
		/// <summary>
		/// Indicates whether the appointment or meeting lasts all day (without regard
		/// to specific time zone).
		/// Range from 12:00 am to 11:59:00 pm
		/// Stored as a MAPI PR_IPM_APPOINTMENT_ALLDAYEVENT_TAG property.
		/// </summary>
    private bool allDayEvent;
		/// <summary>
		/// Specifies the start time for the calendar item.
    /// Stored as a MAPI PR_START_DATE property.
		/// </summary>
    private DateTime start;
		/// <summary>
		/// Specifies the end time for the calendar item.
    /// Stored as a MAPI PR_END_DATE property.
		/// </summary>
    private DateTime end;
		/// <summary>
		/// The duration time (in minutes) for this calendar item
    /// Stored as a MAPI PR_IPM_APPOINTMENT_DURATION property
		/// </summary>
    private int duration;
    /// <summary>
    /// True if the appointment is recurring
    /// Read-only.
    /// Outlook uses this property to update the values of the other properties
    /// in this table or to display recurring appointments at a default time (midnight 
    /// on the current date).
    /// Stored as a PR_ISRECURRING MAPI property.
    /// </summary>
    private bool isRecurring;
		/// <summary>
		/// Specifies the location of this calendar item.
    /// Stored as a MAPI PR_IPM_APPOINTMENT_LOCATION property.
		/// </summary>
    private string location;
		/// <summary>
		/// Specifies the meeting status for the appointment. This property can
		/// have one of the the following values OutlookMeetingStatus.
		/// Stored as a MAPI PR_IPM_APPOINTMENT_BUSYSTATUS property.
		/// </summary>
    private OutlookMeetingStatus meetingStatus;
		/// <summary>
		/// True: The meeting is an Exchange Instant Messaging Meeting
		/// or an Exchange Conference Meeting
		/// False: All other meetings
		/// Stored as a MAPI PR_CONFERENCING_TYPE property
		/// </summary>
    private bool isOnlineMeeting;
		/// <summary>
		/// True: NetMeeting starts automatically with the meeting
		/// False: The user must manually start NetMeeting for the meeting to start
		/// Stored as a MAPI PR_AUTO_START_CHECK property
		/// </summary>
    private bool netMeetingAutoStart;
		/// <summary>
		/// The path to the directory that contains the documents for the NetMeeting
		/// Stored as a MAPI PR_OL_DOCUMENT_PATH property
		/// </summary>
    private string netMeetingDocPathName;
		/// <summary>
		/// The name of the meeting organizer
		/// Stored as a MAPI PR_OL_SERVER_LOGON_NAME property
		/// </summary>
    private string netMeetingOrganizerAlias;
		/// <summary>
		/// The server where the NetMeeting resides (server can be
		/// specified by name (netmtg.microsoft.com) or by IP address
		/// (123.456.879.12))
		/// Stored as a MAPI PR_OL_SERVER_NAME property
		/// </summary>
    private string netMeetingServer;
		/// <summary>
		/// Indicates the version of NetMeeting (olNetMeeting or olNetShow) associated with 
		/// this Exchange Instant Messaging or Exchange Conference meeting
		/// Stored as a MAPI PR_OL_CONFERENCE_SERVER_ALLOW property
		/// </summary>
    private OutlookNetMeetingType netMeetingType;
		/// <summary>
		/// The URL for the meeting if the type of the meeting is olNetShow
		/// Stored as a MAPI PR_OL_SERVER_LOCATION property
		/// </summary>
    private string netShowURL;
		/// <summary>
		/// True: A reminder is set for the appointment or meeting
		/// False: A reminder is not set for the appointment or meeting
		/// Stored as a MAPI PR_IPM_APPOINTMENT_FLAG_REMINDER property
		/// </summary>
    private bool reminderSet;
		/// <summary>
		/// Stores how many minutes before the start of the meeting to remind the
		/// user so the user can prepare.
		/// Stored as a MAPI PR_IPM_APPOINTMENT_REMINDER_MINUTES_BEFORE_START property
		/// </summary>
    private int reminderMinutesBeforeStart;
		/// <summary>
		/// List of email addresses for required attendees for the meeting
		/// Each address is prefixed by "; " and the whole list also ends with a "; "
    /// This is added by the constructor and removed over the get method.
		/// Stored as a MAPI PR_IPM_APPOINTMENT_REQUIRED_ATTENDEES_TO property
		/// </summary>
    private string requiredAttendees;
		/// <summary>
		/// List of email addresses for optional attendees for the meeting
		/// Each address is prefixed by "; " and the whole list also ends with a "; "
    /// This is added by the constructor and removed over the get method.
		/// Stored as a MAPI PR_IPM_APPOINTMENT_OPTIONAL_ATTENDEES_TO property
		/// </summary>
    private string optionalAttendees;
		/// <summary>
		/// List of email addresses for resources for the meeting
		/// Each address is prefixed by "; " and the whole list also ends with a "; "
    /// This is added by the constructor and removed over the get method.
		/// Stored as a MAPI PR_IPM_APPOINTMENT_RESOURCES property
		/// </summary>
    private string resources;
		/// <summary>
		/// True: Response to an appointment or meeting is requested.
		/// False: Response to an appointment or meeting is not requested
		/// Stored as a MAPI PR_READ_RECEIPT_REQUESTED property
		/// </summary>
    private bool responseRequested;
		/// <summary>
		/// Specifies whether the recipient has accepted, tentatively accepted,
		/// declined the invitation, or not responded to the invitation.
		/// Stored as a MAPI PR_RESPONSE_STATUS property
		/// </summary>
    private OutlookResponseStatus responseStatus;
		/// <summary>
		/// Indicates what type of response the recipient sent for the appointment or meeting.
		/// One of the olRecurrenceState available values.
		/// Stored as a MAPI PR_APPT_RECUR_SUBTYPE property
		/// </summary>
    private OutlookRecurrenceState recurrenceState;
		/// <summary>
		/// The date and time that a response was sent for this meeting
		/// Stored as a MAPI PR_PR_APPT_REPLY_TIME property
		/// </summary>
    private DateTime replyTime;
		/// <summary>
		/// Indicates the busy status of the associated item. One of the following
		/// olBusyStatus values: olBusy, olFree, olOutOfOffice, olTentative, olWorkingElsewhere
		/// </summary>
    private OutlookBusyStatus busyStatus;
		/// <summary>
		/// Indicates whether the associated appointment is an all-day birthday event.
		/// If true, Outlook will add the event at the top of a time bar when using BCM.
		/// Non-persistent.
		/// </summary>
    private bool isBirthday;
		/// <summary>
		/// User defined property of the appointment with a specified color.
		/// Label number in Team Server should be between 0 and 10.
		/// All values outside this range will be changed to 0.
		/// The corresponding Text values from the Outlook labels are in the labelsArray.
    /// The default value for labelNr is 0 indexed in the LabelsArray[0].
		/// </summary>
    private byte labelNr;
		/// <summary>
		/// The recurrence pattern of calendar appointment or meeting.
    /// If a user creates a recurrence pattern using TDO, the server runs a routine
    /// conversion to another recurrence pattern format in XML that is readable by Outlook.
		/// Stored in the PR_RECURRENCE_TYPE MAPI property.
		/// </summary>
    private string recurrencePatternStr;
    /// <summary>
    /// The start time of recurring appointments and meetings for the Outlook TimeZone
    /// Stored in the PR_START_DATE MAPI property.
    /// </summary>
    private DateTime recurrenceStartTime;
    /// <summary>
    /// The end time of recurring appointments and
    /// meetings for the Outlook TimeZone
    /// Stored in the PR_END_DATE MAPI property.
    /// </summary>
    private DateTime recurrenceEndTime;
    /// <summary>
    /// The Recurrence type of an appointment.
    /// Stored in the PR_RECURRENCE_TYPE MAPI property.
    /// </summary>
    private OutlookRecurrenceType recurrenceType = OutlookRecurrenceType.OlRecursNone;
		/// <summary>
		/// List of email addresses for required attendees for the meeting
		/// Each address is prefixed by "; " and the whole list also ends with a ";"
    /// Not used for the meeting request.
    /// This values must be set only for appointments. The meeting must have 
    /// a dynamically built value parsed from everyone in the UserID table
    /// with access to the meeting and fetched only when needed.
		/// Stored as a MAPI PR_DISPLAY_TO property 
		/// </summary>
    private string requiredAttendeesDisplay;
		/// <summary>
		/// List of email addresses for optional attendees for the meeting
		/// Each address is prefixed by "; " and the whole list also ends with a ";"
 	  /// Not used for the meeting request.
    /// This values must be set only for appointments. The meeting must have 
    /// a dynamically built value parsed from everyone in the UserID table
    /// with access to the meeting and fetched only when needed.
		/// Stored as a MAPI PR_DISPLAY_CC property 
		/// </summary>
    private string optionalAttendeesDisplay;
		/// <summary>
		/// List of email addresses for resources for the meeting
		/// Each address is prefixed by "; " and the whole list also ends with a ("; ")
    /// Not used for the meeting request.
    /// This values must be set only for appointments. The meeting must have 
    /// a dynamically built value parsed from everyone in the UserID table
    /// with access to the meeting and fetched only when needed.
		/// Stored as a MAPI PR_DISPLAY_BCC property 
		/// </summary>
    private string resourcesDisplay;
    #endregion

    #region public class properties

    /// <summary>
    /// The Organizer of the calendar reminder
    /// Read-only.
    /// Varies depending on the value of the ResponseStatus property:
    /// olResponseOrganized (the Organizer should be the current user) 
    /// olResponseAccepted/
    /// olResponseDeclined/
    /// olResponseNone - the Organizer should be the user specified in the To line of
    /// the incoming appointment or meeting response message.)
    /// Stored as a MAPI PR_SENT_REPRESENTING_NAME property.
    /// </summary>
    public string Organizer
    {
      get
      {
        return organizer;
      }
      set
      {
        organizer = value;
      }
    }
    /// <summary>
    /// Indicates whether the appointment or meeting lasts all day (without regard
    /// to specific time zone).
    /// Range from 12:00 am to 11:59:00 pm
    /// All day events do not reside in any time string, so that they do not 
    /// conflict with appointments and meetings. They appear at the top of the 
    /// daily calendar
    /// Stored as a MAPI PR_IPM_APPOINTMENT_ALLDAYEVENT_TAG property.
    /// </summary>
    public bool AllDayEvent
    {
      get
      {
        return allDayEvent;
      }
      set
      {
        allDayEvent = value;
      }
    }
		/// <summary>
		/// Specifies the start time of the calendar item.
		/// </summary>
    public DateTime Start
    {
        get
        {
          return start;
        }
        set
        {
          start = value;
        }
    }
		/// <summary>
		/// Specifies the end time of the calendar item.
		/// </summary>
    public DateTime End
    {
        get
        {
          return end;
        }
        set
        {
          end = value;
        }
    }
		/// <summary>
		/// The duration time for this calendar item
		/// </summary>
    public int Duration
    {
        get
        {
          return duration;
        }
        set
        {
          duration = value;
        }
    }
    /// <summary>
    /// True if the appointment is recurring
    /// Read-only.
    /// Outlook uses this property to update the values of the other properties
    /// in this table or to display recurring appointments at a default time (midnight 
    /// on the current date).
    /// Stored as a MAPI PR_ISRECURRING MAPI property.
    /// </summary>
    public bool IsRecurring
    {
        get
        {
          return isRecurring;
        }
        set
        {
          isRecurring = value;
        }
    }
		/// <summary>
		/// Specifies the location of this calendar item.
		/// </summary>
    public string Location
    {
        get
        {
          return location;
        }
        set
        {
          location =value;
        }
    }
    /// <summary>
    /// Specifies the meeting status for the appointment. This property can
    /// have one of the following values OutlookMeetingStatus.
    /// </summary>
    public OutlookMeetingStatus MeetingStatus
    {
      get
      {
        return meetingStatus;
      }
      set
      {
        meetingStatus = value;
      }
    }
    /// <summary>
    /// True: The meeting is an Exchange Instant Messaging Meeting
    /// or an Exchange Conference Meeting
    /// False: All other meetings
    /// </summary>
    public bool IsOnlineMeeting
    {
      get
      {
        return isOnlineMeeting;
      }
      set
      {
        isOnlineMeeting = value;
      }
    }
    /// <summary>
    /// True: NetMeeting starts automatically with the meeting
    /// False: The user must manually start NetMeeting for the meeting to start
    /// Stored as a MAPI PR_AUTO_START_CHECK property
    /// </summary>
    public bool NetMeetingAutoStart
    {
      get
      {
        return netMeetingAutoStart;
      }
      set
      {
        netMeetingAutoStart = value;
      }
    }
    /// <summary>
    /// The path to the directory that contains the documents for the NetMeeting.
    /// Stored as a MAPI PR_OL_DOCUMENT_PATH property
    /// </summary>
    public string NetMeetingDocPathName
    {
      get
      {
        return netMeetingDocPathName;
      }
      set
      {
        netMeetingDocPathName = value;
      }
    }
    /// <summary>
    /// The name of the meeting organizer.
    /// Stored as a MAPI PR_OL_SERVER_LOGON_NAME property
    /// </summary>
    public string NetMeetingOrganizerAlias
    {
      get
      {
        return netMeetingOrganizerAlias;
      }
      set
      {
        netMeetingOrganizerAlias = value;
      }
    }
    /// <summary>
    /// The server where the NetMeeting resides (server can be
    /// specified by name (netmtg.microsoft.com) or by IP address
    /// (123.456.879.12))
    /// Stored as a MAPI PR_OL_SERVER_NAME property
    /// </summary>
    public string NetMeetingServer
    {
      get
      {
        return netMeetingServer;
      }
      set
      {
        netMeetingServer = value;
      }
    }
    /// <summary>
    /// Indicates the version of NetMeeting (olNetMeeting or olNetShow) associated with 
    /// this Exchange Instant Messaging or Exchange Conference meeting.
    /// Stored as a MAPI PR_OL_CONFERENCE_SERVER_ALLOW property
    /// </summary>
    public OutlookNetMeetingType NetMeetingType
    {
      get
      {
        return netMeetingType;
      }
      set
      {
        netMeetingType = value;
      }
    }
    /// <summary>
    /// The URL for the meeting if the type of the meeting is olNetShow
    /// Stored as a MAPI PR_OL_SERVER_LOCATION property
    /// </summary>
    public string NetShowURL
    {
      get
      {
        return netShowURL;
      }
      set
      {
        netShowURL = value;
      }
    }
    /// <summary>
    /// True: A reminder is set for the appointment or meeting
    /// False: A reminder is not set for the appointment or meeting
    /// Stored as a MAPI PR_IPM_APPOINTMENT_FLAG_REMINDER property
    /// </summary>
    public bool ReminderSet
    {
      get
      {
        return reminderSet;
      }
      set
      {
        reminderSet = value;
      }
    }
    /// <summary>
    /// Stores how many minutes before the start of the meeting to remind the
    /// user so the user can prepare.
    /// Stored as a MAPI PR_IPM_APPOINTMENT_REMINDER_MINUTES_BEFORE_START property
    /// </summary>
    public int ReminderMinutesBeforeStart
    {
      get
      {
        return reminderMinutesBeforeStart;
      }
      set
      {
        reminderMinutesBeforeStart = value;
      }
    }
		/// <summary>
		/// List of email addresses for required attendees for the meeting
		/// Each address is prefixed by "; " and the whole list also ends with a ";"
		/// Stored as a MAPI PR_IPM_APPOINTMENT_REQUIRED_ATTENDEES_TO property 
		/// </summary>
    public string RequiredAttendees
    {
      get
      {
        // A null field is returned as null without any delimiter handling.
        if (requiredAttendees == null)
        {
          return requiredAttendees;
        }
        // The getter removes the leading and trailing "; " that the setter adds. The trimmed text
        // is written back to the field, so the field no longer holds the wrapped form after a get.
        // For example, "; a@x; b@y; " is returned as "a@x; b@y".
        if (requiredAttendees.StartsWith("; "))
        {
          requiredAttendees = requiredAttendees.Substring(2);
        }
        if (requiredAttendees.EndsWith("; "))
        {
          requiredAttendees= requiredAttendees.Substring(0, requiredAttendees.Length-2);
        }
        return requiredAttendees;
      }
      set
      {
        // Null and empty values are stored as given, without delimiters.
        requiredAttendees = value;
        // A non-empty value is wrapped as "; list; ". For example, "a@x" becomes "; a@x; ". A
        // value that already has either delimiter is not wrapped again on that side.
        if (!String.IsNullOrEmpty(requiredAttendees))
        {
          // The test uses value, not the field. This only matters for the trailing check after the
          // prefix has been added, and there both give the same result because the prefix does not
          // change the end of the string.
          if (!value.StartsWith("; "))
          {
            requiredAttendees = "; " + requiredAttendees;
          }
          if (!value.EndsWith("; "))
          {
            requiredAttendees = requiredAttendees + "; ";
          }
        }
      }
    }
    /// <summary>
    /// List of email addresses for optional attendees for the meeting
    /// Each address is prefixed by "; " and the whole list also ends with a ";"
    /// Stored as a MAPI PR_IPM_APPOINTMENT_OPTIONAL_ATTENDEES_TO property 
    /// </summary>
    public string OptionalAttendees
    {
      get
      {
        // The null, trimming and write-back behaviour here is the same as for RequiredAttendees.
        if (optionalAttendees == null)
        {
          return optionalAttendees;
        }
        if (optionalAttendees.StartsWith("; "))
        {
          optionalAttendees = optionalAttendees.Substring(2);
        }
        if (optionalAttendees.EndsWith("; "))
        {
          optionalAttendees= optionalAttendees.Substring(0, optionalAttendees.Length-2);
        }
        return optionalAttendees;
      }
      set
      {
        // The wrapping rules here are the same as for RequiredAttendees. Null and empty values are
        // kept unwrapped.
        optionalAttendees = value;
        if (!String.IsNullOrEmpty(optionalAttendees))
        {
          if (!value.StartsWith("; "))
          {
            optionalAttendees = "; " + optionalAttendees;
          }
          if (!value.EndsWith("; "))
          {
            optionalAttendees = optionalAttendees + "; ";
          }
        }
      }
    }
		/// <summary>
		/// List of email addresses for resources for the meeting
		/// Each address is prefixed by "; " and the whole list also ends with a ";"
		/// Stored as a MAPI PR_IPM_APPOINTMENT_RESOURCES property 
		/// </summary>
    public string Resources
    {
      get
      {
        // The null, trimming and write-back behaviour here is the same as for RequiredAttendees.
        if (resources == null)
        {
          return resources;
        }
        if (resources.StartsWith("; "))
        {
          resources = resources.Substring(2);
        }
        if (resources.EndsWith("; "))
        {
          resources = resources.Substring(0, resources.Length-2);
        }
        return resources;
      }
      set
      {
        // The wrapping rules here are the same as for RequiredAttendees.
        resources = value;
        if (!String.IsNullOrEmpty(resources))
        {
          if (!value.StartsWith("; "))
          {
            resources = "; " + resources;
          }
          if (!value.EndsWith("; "))
          {
            resources = resources + "; ";
          }
        }
      }
    }
    /// <summary>
    /// True: Response to an appointment or meeting is requested.
    /// False: Response to an appointment or meeting is not requested.
    /// Stored as a MAPI PR_READ_RECEIPT_REQUESTED property
    /// </summary>
    public bool ResponseRequested
    {
      get
      {
        return responseRequested;
      }
      set
      {
        responseRequested = value;
      }
    }
    /// <summary>
    /// Specifies whether the recipient has accepted, tentatively accepted,
    /// declined the invitation, or not responded to the invitation.
    /// Stored as a MAPI PR_RESPONSE_STATUS property
    /// </summary>
    public OutlookResponseStatus ResponseStatus
    {
      get
      {
        return responseStatus;
      }
      set
      {
        responseStatus = value;
      }
    }
    /// <summary>
    /// Indicates what type of response the recipient sent for the appointment or meeting.
    /// Read-only.
    /// One of the olRecurrenceState available values.
    /// Stored as a MAPI PR_APPT_RECUR_SUBTYPE property
    /// </summary>
    public OutlookRecurrenceState RecurrenceState
    {
      get
      {
        return recurrenceState;
      }
      set
      {
        recurrenceState = value;
      }
    }
    /// <summary>
    /// The date and time that a response was sent for this meeting
    /// Stored as a MAPI PR_PR_APPT_REPLY_TIME property
    /// </summary>
    public DateTime ReplyTime
    {
      get
      {
        return replyTime;
      }
      set
      {
        replyTime = value;
      }
    }
    /// <summary>
    /// Indicates the busy status of the associated item. One of the following
    /// olBusyStatus values: olBusy, olFree, olOutOfOffice, olTentative, olWorkingElsewhere
    /// </summary>
    public OutlookBusyStatus BusyStatus
    {
      get
      {
        return busyStatus;
      }
      set
      {
        busyStatus = value;
      }
    }
    /// <summary>
    /// Indicates whether the associated appointment is an all-day birthday event.
    /// If true, Outlook will add the event at the top of a time bar when using BCM.
    /// Non-persistent.
    /// </summary>
    public bool IsBirthday
    {
      get
      {
        return isBirthday;
      }
      set
      {
        isBirthday = value;
      }
    }

    /// <summary>
    /// User defined property of the appointment.
    /// </summary>
    public string Label
    {
      get
      {
        try
        {
          // labelNr can exceed 10 when it is loaded from storage or deserialized, because those
          // paths bypass the LabelNr setter. The out-of-range index then falls to the catch, which
          // returns "None".
          return LabelsArray[(int)(labelNr)];
        }
        catch
        {
          return LabelsArray[0];
        }
      }
      set
      {
        try
        {
          // Array.IndexOf returns -1 for an unknown or null label and 0 for "None". Both cases
          // store 0. The match is exact and case-sensitive, so "business" stores 0.
          int idx = Array.IndexOf(LabelsArray, value);
          if (idx > 0)
            labelNr = Convert.ToByte(idx);
          else
            labelNr = 0;
        }
        catch
        {
            labelNr = 0;
        }
      }
    }
    /// <summary>
    /// Label number in Team Server should be between 0 and 10.
    /// All values outside this range will be changed to 0.
    /// The corresponding Text values from the Outlook labels are in the labelsArray.
    /// The default value for labelNr is 0 indexed in the LabelsArray[0].
    /// </summary>
    public byte LabelNr
    {
      get
      {
        return labelNr;
      }
      set
      {
        // Values from 0 to 10 match the eleven entries in LabelsArray. Anything above 10 is stored
        // as 0. A byte can never be negative.
        labelNr = (value < 0 || value > 10) ? (byte)0 : value;
      }
    }

    /// <summary>
    /// The recurrence pattern of calendar appointment or meeting.
    /// If a user creates a recurrence pattern using TDO, the server runs a routine
    /// conversion to another recurrence pattern format in XML that is readable by Outlook.
    /// Stored in the PR_RECURRENCE_TYPE MAPI property.
    /// </summary>
    public string RecurrencePatternStr
    {
      get
      {
        return recurrencePatternStr;
      }
      set
      {
        recurrencePatternStr = value;
      }
    }
    /// <summary>
    /// The start time of recurring appointments and meetings for the Outlook TimeZone
    /// Stored in the PR_START_DATE MAPI property.
    /// </summary>
    public DateTime RecurrenceStartTime
    {
      get
      {
        return recurrenceStartTime;
      }
      set
      {
        recurrenceStartTime = value;
      }
    }
    /// <summary>
    /// The end time of recurring appointments and
    /// meetings for the Outlook TimeZone
    /// Stored in the PR_END_DATE MAPI property.
    /// </summary>
    public DateTime RecurrenceEndTime
    {
      get
      {
        return recurrenceEndTime;
      }
      set
      {
        recurrenceEndTime = value;
      }
    }
    /// <summary>
    /// The recurrence type of an appointment.
    /// Stored in the PR_RECURRENCE_TYPE MAPI property.
    /// </summary>
    public OutlookRecurrenceType RecurrenceType
    {
      get
      {
        return recurrenceType;
      }
      set
      {
        recurrenceType = value;
      }
    }
		/// <summary>
		/// List of email addresses for required attendees for the meeting
		/// Each address is prefixed by "; " and the whole list also ends with a "; "
    /// Not used for the meeting request.
    /// This values must be set only for appointments. The meeting must have 
    /// a dynamically built value parsed from everyone in the UserID table
    /// with access to the meeting and fetched only when needed.
		/// Stored as a MAPI PR_DISPLAY_TO property 
		/// </summary>
    public string RequiredAttendeesDisplay
    {
      get
      {
        return requiredAttendeesDisplay;
      }
      set
      {
        requiredAttendeesDisplay = value;
      }
    }
		/// <summary>
		/// List of email addresses for optional attendees for the meeting
		/// Each address is prefixed by "; " and the whole list also ends with a "; "
    /// Not used for the meeting request.
    /// This values must be set only for appointments. The meeting must have 
    /// a dynamically built value parsed from everyone in the UserID table
    /// with access to the meeting and fetched only when needed.
		/// Stored as a MAPI PR_DISPLAY_CC property 
		/// </summary>
    public string OptionalAttendeesDisplay
    {
      get
      {
        return optionalAttendeesDisplay;
      }
      set
      {
        optionalAttendeesDisplay = value;
      }
    }
		/// <summary>
		/// List of email addresses for resources for the meeting
		/// Each address is prefixed by "; " and the whole list also ends with a ("; ")
    /// Not used for the meeting request.
    /// This values must be set only for appointments. The meeting must have 
    /// a dynamically built value parsed from everyone in the UserID table
    /// with access to the meeting and fetched only when needed.
		/// Stored as a MAPI PR_DISPLAY_BCC property 
		/// </summary>
    public string ResourcesDisplay
    {
      get
      {
        return resourcesDisplay;
      }
      set
      {
        resourcesDisplay = value;
      }
    }
    #endregion

    #region private constructors
    /// <summary>
    /// Deserialization constructor for the serialization of the
    /// OlAppointmentItem class to TSD through binary serialization.
    /// </summary>
    /// <param name="si"></param>
    /// <param name="context"></param>
    protected OlAppointmentItem(System.Runtime.Serialization.SerializationInfo si, 
      System.Runtime.Serialization.StreamingContext context)
      : base(si, context)
    {
      #region try deserialization
      // Each field is read in its own try block. An entry missing from an older stream then falls
      // back to a default without stopping the other fields from loading.
      try
      {
        organizer = si.GetString(OrganizerColName);
      }
      catch
      {
        organizer = null;
      }
      try
      {
        allDayEvent = si.GetBoolean(AllDayEventColName);
      }
      catch
      {
        allDayEvent = false;
      }
      try
      {
        start = si.GetDateTime(StartColName);
      }
      catch
      {
        // A missing time defaults to the date part of DateTime.MaxValue rather than to
        // DateTime.MinValue. InitializeProperties uses the same fallback.
        start = DateTime.MaxValue.Date;
      }
      try
      {
        end = si.GetDateTime(EndColName);
      }
      catch
      {
        end = DateTime.MaxValue.Date;
      }
      try
      {
        duration = si.GetInt32(DurationColName);
      }
      catch
      {
        duration = 0;
      }
      try
      {
        isRecurring = si.GetBoolean(IsRecurringColName);
      }
      catch
      {
        isRecurring = false;
      }
      try
      {
        location = si.GetString(LocationColName);
      }
      catch
      {
        location = null;
      }
      try
      {
        // The enum values are written as bytes in GetObjectData and read back as Int32 here.
        // SerializationInfo converts the stored byte when it is read.
        meetingStatus = (OutlookMeetingStatus)si.GetInt32(MeetingStatusColName);
      }
      catch
      {
        meetingStatus = OutlookMeetingStatus.olNonMeeting;
      }
      try
      {
        isOnlineMeeting = si.GetBoolean(IsOnlineMeetingColName);
      }
      catch
      {
        isOnlineMeeting = false;
      }
      try
      {
        netMeetingAutoStart = si.GetBoolean(NetMeetingAutoStartColName);
      }
      catch
      {
        netMeetingAutoStart = false;
      }
      try
      {
        netMeetingDocPathName = si.GetString(NetMeetingDocPathNameColName);
      }
      catch
      {
        netMeetingDocPathName = null;
      }
      try
      {
        netMeetingOrganizerAlias = si.GetString(NetMeetingOrganizerAliasColName);
      }
      catch
      {
        netMeetingOrganizerAlias = null;
      }
      try
      {
        netMeetingServer = si.GetString(NetMeetingServerColName);
      }
      catch
      {
        netMeetingServer = null;
      }
      try
      {
        netMeetingType = (OutlookNetMeetingType)si.GetInt32(NetMeetingTypeColName);
      }
      catch
      {
        netMeetingType = OutlookNetMeetingType.olNetMeeting;
      }
      try
      {
        netShowURL = si.GetString(NetShowURLColName);
      }
      catch
      {
        netShowURL = null;
      }
      try
      {
        reminderSet = si.GetBoolean(ReminderSetColName);
      }
      catch
      {
        reminderSet = false;
      }
      try
      {
        reminderMinutesBeforeStart = si.GetInt32(ReminderMinutesBeforeStartColName);
      }
      catch
      {
        reminderMinutesBeforeStart = 0;
      }
      try
      {
        requiredAttendees = si.GetString(RequiredAttendeesColName);
      }
      catch
      {
        requiredAttendees = null;
      }
      try
      {
        optionalAttendees = si.GetString(OptionalAttendeesColName);
      }
      catch
      {
        optionalAttendees = null;
      }
      try
      {
        resources = si.GetString(ResourcesColName);
      }
      catch
      {
        resources = null;
      }
      try
      {
        responseRequested = si.GetBoolean(ResponseRequestedColName);
      }
      catch
      {
        responseRequested = false;
      }
      try
      {
        responseStatus = (OutlookResponseStatus)si.GetInt32(ResponseStatusColName);
      }
      catch
      {
        responseStatus = OutlookResponseStatus.olResponseNone;
      }
      try
      {
        recurrenceState = (OutlookRecurrenceState)si.GetInt32(RecurrenceStateColName);
      }
      catch
      {
        recurrenceState = OutlookRecurrenceState.olApptNotRecurring;
      }
      try
      {
        replyTime = si.GetDateTime(ReplyTimeColName);
      }
      catch
      {
        replyTime = DateTime.MaxValue.Date;
      }
      try
      {
        busyStatus = (OutlookBusyStatus)si.GetInt32(BusyStatusColName);
      }
      catch
      {
        busyStatus = OutlookBusyStatus.olBusy;
      }
      try
      {
        isBirthday = si.GetBoolean(IsBirthdayColName);
      }
      catch
      {
        isBirthday = false;
      }
      try
      {
        // LabelNr is taken unvalidated from the stream. A value above 10 is tolerated by the Label
        // getter, which falls back to "None".
        labelNr = si.GetByte(LabelNrColName);
      }
      catch
      {
        labelNr = 0;
      }
      try
      {
        recurrencePatternStr = si.GetString(RecurrencePatternStrColName);
      }
      catch
      {
        recurrencePatternStr = null;
      }
      try
      {
        recurrenceStartTime = si.GetDateTime(RecurrenceStartTimeColName);
      }
      catch
      {
        recurrenceStartTime = DateTime.MaxValue.Date;
      }
      try
      {
        recurrenceEndTime = si.GetDateTime(RecurrenceEndTimeColName);
      }
      catch
      {
        recurrenceEndTime = DateTime.MaxValue.Date;
      }
      try
      {
        // RecurrenceType is written as a byte, and GetByte must match that.
        recurrenceType = (OutlookRecurrenceType)si.GetByte(RecurrenceTypeColName);
      }
      catch
      {
        recurrenceType = OutlookRecurrenceType.OlRecursNone;
      }
      try
      {
        requiredAttendeesDisplay = si.GetString(RequiredAttendeesDisplayColName);
      }
      catch
      {
        requiredAttendeesDisplay = null;
      }
      try
      {
        optionalAttendeesDisplay = si.GetString(OptionalAttendeesDisplayColName);
      }
      catch
      {
        optionalAttendeesDisplay = null;
      }
      try
      {
        resourcesDisplay = si.GetString(ResourcesDisplayColName);
      }
      catch
      {
        resourcesDisplay = null;
      }
      #endregion try deserialization

    }
    #endregion

    #region constructors
    /// <summary>
    /// Base constructor for the OlAppointmentItem from an existing DataSetroup.
		/// The new object is deserialized from a DataSetroup. This constructor
		/// does not check security or 
		/// locking issues. The public method should hadle them. This is a
		/// private constructor available to TDO to use to create the class
		/// members from the TSObjectCollection property. It uses the
		/// TSObjectFactory.TypesCollection hash table of TDO type constructors
		/// to create member objects from the DataSetroup and is
    /// recursive. he HandleTSCollection() method of the TSObjectFactory
    /// class will use this constructor  too to fill the 
    /// TSListItemObj.TSObjectCollection.
    /// </summary>
    /// <param name="ds">DataSet containing table rows for this object</param>
    protected internal OlAppointmentItem(DataSet ds)
      : base(ds)
    {
      // The base constructor fills GenItem first. Only after that can InitializeProperties copy
      // its properties into the fields.
      InitializeProperties();
    }
		/// <summary>
		/// Basic constructor for the OlAppointmentItem from an header ID.
		/// This constructor does not check security or locking issues. 
		/// The public method should handle them.
		/// The new object is created from data in the database. This is a private 
		/// constructor available to TDO to use to create the class members 
		/// from the TSObjectCollection property. It uses the
		/// TSObjectFactory.TypesCollection hash table of TDO type constructors
		/// to create member objects from the DataSetroup and is
    /// recursive. Any collection objects in this object will use the other
    /// constructor too to fill the 
    /// TSListItemObj.TSObjectCollection.
		/// </summary>
		/// <param name="id">Unique database ID of a TeamServer document</param>
    protected internal OlAppointmentItem(int id) : base(id) { InitializeProperties(); }
    /// <summary>
    /// Overloaded constructor. This should be used only
    /// when there are more than one revision of the document present.
    /// This constructor does not check security or
    /// locking issues. The public method should hadle them.
    /// The new object is created from data in the database.
    /// This is a private constructor available to TDO to use to create the class
    /// members from the TSObjectCollection property.
    /// It uses the TSObjectFactory.TypesCollection hash table of TDO type
    /// constructors to create member objects from the DataSetroup and is
    /// recursive. Any collection objects in this object will use the other
    /// constructor too to fill the 
    /// TSListItemObj.TSObjectCollection.
    /// </summary>
    /// <param name="id">Unique database ID of a TeamServerobject</param>
    /// <param name="revision">The revision to load. Default is 0 for the latest revision</param>
    protected internal OlAppointmentItem(int id, int revision) : base(id, revision) { InitializeProperties(); }
    /// <summary>
    /// Header based constructor. A default revision (the latest) will be loaded.
    /// This constructor does not check security or locking
    /// issues. The public method should handle them.
    /// The new object is created from data in the database. This is a
    /// private constructor available to TDO to use to create the class members
    /// from the TSObjectCollection property. It uses the
    /// TSObjectFactory.TypesCollection hash table of TDO type constructors to
    /// create member objects from the DataSetroup and is
    /// recursive. Any collection objects in this object will use the other
    /// constructor too to fill the 
    /// TSListItemObj.TSObjectCollection.
    /// </summary>
    /// <param name="header">TSItemHeader object used to gather basic info about the object</param>
    protected internal OlAppointmentItem(TSItemHeader header)
      : base(header) { InitializeProperties(); }
    /// <summary>
    /// Header based constructor. The object here is created never from DB.
    /// This constructor does not check security or locking issues.
    /// The public method should handle them.
    /// The new object is created from data in the database.
    /// This is a private constructor available to TDO to use to create the class
    /// members from the TSObjectCollection property. 
    /// It uses the TSObjectFactory.TypesCollection hash table of TDO type constructors
    /// to create member objects from the DataSetroup and is
    /// recursive. Any collection objects in this object will use the other
    /// constructor too to fill the 
    /// TSListItemObj.TSObjectCollection.
    /// </summary>
    /// <param name="header">TSItemHeader object used to gather basic info about the object</param>
    /// <param name="revision">TSItemHeader object used to gather basic info about the object</param>
    protected internal OlAppointmentItem(TSItemHeader header, int revision)
      : base(header, revision) { InitializeProperties(); }
		/// <summary>
		/// Base constructor intialization from an existing TSItem object. 
		/// </summary>
		/// <param name="GenItem">Supplies the base TSItem object for the TDO</param>
    protected internal OlAppointmentItem(TSItem GenItem) : base(GenItem) { InitializeProperties(); }

    /// <summary>
    /// New object constructor
    /// </summary>
    /// <param name="name">String that will be the item's name</param>
    /// <param name="classID">ID of the type of ojbect this is being created as</param>
    /// <param name="header">A header object to set the new item's header equal to</param>
    protected internal OlAppointmentItem(string name, int classID, TSItemHeader header)
      : base(name, classID, header)
    {
    }
    /// <summary>
    /// New object constructor
    /// </summary>
    /// <param name="name">String that will be the item's name</param>
    /// <param name="classID">ID of the type of ojbect this is being created as</param>
    /// <param name="parentID">DocumentID of the folder that will parent this object</param>
    protected internal OlAppointmentItem(string name, int classID, int parentID)
      : base(name, classID, parentID)
    {
    }
    #endregion
    #region TDO public methods
    /// <summary>
    /// Serialization method. Serializes the object into the DataSetroup.
    /// </summary>
    /// <param name="si"></param>
    /// <param name="context"></param>
    public override void GetObjectData(System.Runtime.Serialization.SerializationInfo si,
      System.Runtime.Serialization.StreamingContext context)
    {
      // The base data must be added first. Each name can be added to SerializationInfo only once,
      // and the column names below must not clash with names the base class uses.
      base.GetObjectData(si, context);
      si.AddValue(OrganizerColName, organizer);
      si.AddValue(AllDayEventColName, allDayEvent);
      si.AddValue(StartColName, start);
      si.AddValue(EndColName, end);
      si.AddValue(DurationColName, duration);
      si.AddValue(IsRecurringColName, isRecurring);
      si.AddValue(LocationColName, location);
      // The enums are narrowed to byte. An enum value above 255 would wrap around during this
      // cast.
      si.AddValue(MeetingStatusColName, (byte)meetingStatus);
      si.AddValue(IsOnlineMeetingColName, isOnlineMeeting);
      si.AddValue(NetMeetingAutoStartColName, netMeetingAutoStart);
      si.AddValue(NetMeetingDocPathNameColName, netMeetingDocPathName);
      si.AddValue(NetMeetingOrganizerAliasColName, netMeetingOrganizerAlias);
      si.AddValue(NetMeetingServerColName, netMeetingServer);
      si.AddValue(NetMeetingTypeColName, (byte)netMeetingType);
      si.AddValue(NetShowURLColName, netShowURL);
      si.AddValue(ReminderSetColName, reminderSet);
      si.AddValue(ReminderMinutesBeforeStartColName, reminderMinutesBeforeStart);
      // Null attendee lists are written as empty strings. After a round trip, a null list comes
      // back as "", not null.
      si.AddValue(RequiredAttendeesColName, requiredAttendees==null ? "" : requiredAttendees);
      si.AddValue(OptionalAttendeesColName, optionalAttendees == null ? "" : optionalAttendees);
      si.AddValue(ResourcesColName, resources == null ? "" : resources);
      si.AddValue(ResponseRequestedColName, responseRequested);
      si.AddValue(ResponseStatusColName, (byte)responseStatus);
      si.AddValue(RecurrenceStateColName, (byte)recurrenceState);
      si.AddValue(ReplyTimeColName, replyTime);
      si.AddValue(BusyStatusColName, (byte)busyStatus);
      si.AddValue(IsBirthdayColName, isBirthday);
      // The raw labelNr is written, including any value above 10 that came in through loading.
      si.AddValue(LabelNrColName, labelNr);
      si.AddValue(RecurrencePatternStrColName, recurrencePatternStr);
      si.AddValue(RecurrenceStartTimeColName, recurrenceStartTime);
      si.AddValue(RecurrenceEndTimeColName, recurrenceEndTime);
      si.AddValue(RecurrenceTypeColName, (byte)recurrenceType);
      si.AddValue(RequiredAttendeesDisplayColName, requiredAttendeesDisplay == null ? "" : requiredAttendeesDisplay);
      si.AddValue(OptionalAttendeesDisplayColName, optionalAttendeesDisplay == null ? "" : optionalAttendeesDisplay); 
      si.AddValue(ResourcesDisplayColName, resourcesDisplay == null ? "" : resourcesDisplay);
    }
    /// <summary>
    /// Virtual initialization method. Initializes the private members
    /// to the public values store in the TSItem object.
    /// </summary>
    public override void InitializeProperties()
    {
      #region retrieve properties
      // The base properties must be loaded first because GenItem is used below.
      base.InitializeProperties();
      try
      {
        // Convert.ToString turns a null or DBNull property into "", so the null in the catch is
        // reached only when GetProperty throws.
        organizer = Convert.ToString(GenItem.GetProperty(OrganizerColName));
      }
      catch
      {
        organizer = null;
      }
      try
      {
        // Convert.ToBoolean returns false for null, but throws for DBNull or text it cannot parse.
        // In that case the catch sets false.
        allDayEvent = Convert.ToBoolean(GenItem.GetProperty(AllDayEventColName));
      }
      catch
      {
        allDayEvent = false;
      }
      try
      {
        // A DBNull or unparsable value throws and falls back to the date part of
        // DateTime.MaxValue. A null property gives DateTime.MinValue without reaching the catch.
        start = Convert.ToDateTime(GenItem.GetProperty(StartColName));
      }
      catch
      {
        start = DateTime.MaxValue.Date;
      }
      try
      {
        end = Convert.ToDateTime(GenItem.GetProperty(EndColName));
      }
      catch
      {
        end = DateTime.MaxValue.Date;
      }
      try
      {
        duration = Convert.ToInt32(GenItem.GetProperty(DurationColName));
      }
      catch
      {
        duration = 0;
      }
      try
      {
        isRecurring = Convert.ToBoolean(GenItem.GetProperty(IsRecurringColName));
      }
      catch
      {
        isRecurring = false;
      }
      try
      {
        location = Convert.ToString(GenItem.GetProperty(LocationColName));
      }
      catch
      {
        location = null;
      }
      try
      {
        // The stored value is cast to the enum without any range check, so an unknown number is
        // kept as an undefined enum value.
        meetingStatus = (OutlookMeetingStatus)Convert.ToInt32(GenItem.GetProperty(MeetingStatusColName));
      }
      catch
      {
        meetingStatus = OutlookMeetingStatus.olNonMeeting;
      }
      try
      {
        isOnlineMeeting = Convert.ToBoolean(GenItem.GetProperty(IsOnlineMeetingColName));
      }
      catch
      {
        isOnlineMeeting = false;
      }
      try
      {
        netMeetingAutoStart = Convert.ToBoolean(GenItem.GetProperty(NetMeetingAutoStartColName));
      }
      catch
      {
        netMeetingAutoStart = false;
      }
      try
      {
        netMeetingDocPathName = Convert.ToString(GenItem.GetProperty(NetMeetingDocPathNameColName));
      }
      catch
      {
        netMeetingDocPathName = null;
      }
      try
      {
        netMeetingOrganizerAlias = Convert.ToString(GenItem.GetProperty(NetMeetingOrganizerAliasColName));
      }
      catch
      {
        netMeetingOrganizerAlias = null;
      }
      try
      {
        netMeetingServer = Convert.ToString(GenItem.GetProperty(NetMeetingServerColName));
      }
      catch
      {
        netMeetingServer = null;
      }
      try
      {
        netMeetingType = (OutlookNetMeetingType)Convert.ToInt32(GenItem.GetProperty(NetMeetingTypeColName));
      }
      catch
      {
        netMeetingType = OutlookNetMeetingType.olNetMeeting;
      }
      try
      {
        netShowURL = Convert.ToString(GenItem.GetProperty(NetShowURLColName));
      }
      catch
      {
        netShowURL = null;
      }
      try
      {
        reminderSet = Convert.ToBoolean(GenItem.GetProperty(ReminderSetColName));
      }
      catch
      {
        reminderSet = false;
      }
      try
      {
        reminderMinutesBeforeStart = Convert.ToInt32(GenItem.GetProperty(ReminderMinutesBeforeStartColName));
      }
      catch
      {
        reminderMinutesBeforeStart = 0;
      }
      try
      {
        requiredAttendees = Convert.ToString(GenItem.GetProperty(RequiredAttendeesColName));
      }
      catch
      {
        requiredAttendees = null;
      }
      try
      {
        optionalAttendees = Convert.ToString(GenItem.GetProperty(OptionalAttendeesColName));
      }
      catch
      {
        optionalAttendees = null;
      }
      try
      {
        resources = Convert.ToString(GenItem.GetProperty(ResourcesColName));
      }
      catch
      {
        resources = null;
      }
      try
      {
        responseRequested = Convert.ToBoolean(GenItem.GetProperty(ResponseRequestedColName));
      }
      catch
      {
        responseRequested = false;
      }
      try
      {
        responseStatus = (OutlookResponseStatus)Convert.ToInt32(GenItem.GetProperty(ResponseStatusColName));
      }
      catch
      {
        responseStatus = OutlookResponseStatus.olResponseNone;
      }
      try
      {
        recurrenceState = (OutlookRecurrenceState)Convert.ToInt32(GenItem.GetProperty(RecurrenceStateColName));
      }
      catch
      {
        recurrenceState = OutlookRecurrenceState.olApptNotRecurring;
      }
      try
      {
        replyTime = Convert.ToDateTime(GenItem.GetProperty(ReplyTimeColName));
      }
      catch
      {
        replyTime = DateTime.MaxValue.Date;
      }
      try
      {
        busyStatus = (OutlookBusyStatus)Convert.ToInt32(GenItem.GetProperty(BusyStatusColName));
      }
      catch
      {
        busyStatus = OutlookBusyStatus.olBusy;
      }
      try
      {
        isBirthday = Convert.ToBoolean(GenItem.GetProperty(IsBirthdayColName));
      }
      catch
      {
        isBirthday = false;
      }
      try
      {
        // Convert.ToByte throws for a value above 255 or below 0, and the catch then sets 0.
        // Values from 11 to 255 are accepted here, since the LabelNr range rule is not applied.
        labelNr = Convert.ToByte(GenItem.GetProperty(LabelNrColName));
      }
      catch
      {
        labelNr = 0;
      }
      try
      {
        recurrencePatternStr = Convert.ToString(GenItem.GetProperty(RecurrencePatternStrColName));
      }
      catch
      {
        recurrencePatternStr = null;
      }
      try
      {
        recurrenceStartTime = Convert.ToDateTime(GenItem.GetProperty(RecurrenceStartTimeColName));
      }
      catch
      {
        recurrenceStartTime = DateTime.MaxValue.Date;
      }
      try
      {
        recurrenceEndTime = Convert.ToDateTime(GenItem.GetProperty(RecurrenceEndTimeColName));
      }
      catch
      {
        recurrenceEndTime = DateTime.MaxValue.Date;
      }
      try
      {
        // Convert.ToByte limits the stored recurrence type to the range 0 to 255. Anything outside
        // that range becomes OlRecursNone.
        recurrenceType = (OutlookRecurrenceType)Convert.ToByte(GenItem.GetProperty(RecurrenceTypeColName));
      }
      catch
      {
        recurrenceType = OutlookRecurrenceType.OlRecursNone;
      }
      try
      {
        requiredAttendeesDisplay = Convert.ToString(GenItem.GetProperty(RequiredAttendeesDisplayColName));
      }
      catch
      {
        requiredAttendeesDisplay = null;
      }
      try
      {
        optionalAttendeesDisplay = Convert.ToString(GenItem.GetProperty(OptionalAttendeesDisplayColName));
      }
      catch
      {
        optionalAttendeesDisplay = null;
      }
      try
      {
        resourcesDisplay = Convert.ToString(GenItem.GetProperty(ResourcesDisplayColName));
      }
      catch
      {
        resourcesDisplay = null;
      }
      #endregion retrieve properties
    }
    /// <summary>
    /// Save method to be implemented by the internal TDO children. Saves the
    /// values of the member variables to the TSItem object
    /// </summary>
    public override void SaveProperties()
    {
      try
      {

        // Base properties are saved first, and then each field is copied into GenItem. If one
        // SetProperty call fails, the rest are skipped and the exception is rethrown.
        base.SaveProperties();
        GenItem.SetProperty(OrganizerColName, organizer);
        GenItem.SetProperty(AllDayEventColName, allDayEvent);
        GenItem.SetProperty(StartColName, start);
        GenItem.SetProperty(EndColName, end);
        GenItem.SetProperty(DurationColName, duration);
        GenItem.SetProperty(IsRecurringColName, isRecurring);
        GenItem.SetProperty(LocationColName, location);
        // Convert.ToByte throws OverflowException for an enum value above 255. That exception goes
        // through the logging catch below.
        GenItem.SetProperty(MeetingStatusColName, Convert.ToByte(meetingStatus));
        GenItem.SetProperty(IsOnlineMeetingColName, isOnlineMeeting);
        GenItem.SetProperty(NetMeetingAutoStartColName, netMeetingAutoStart);
        GenItem.SetProperty(NetMeetingDocPathNameColName, netMeetingDocPathName);
        GenItem.SetProperty(NetMeetingOrganizerAliasColName, netMeetingOrganizerAlias);
        GenItem.SetProperty(NetMeetingServerColName, netMeetingServer);
        GenItem.SetProperty(NetMeetingTypeColName, Convert.ToByte(netMeetingType));
        GenItem.SetProperty(NetShowURLColName, netShowURL);
        GenItem.SetProperty(ReminderSetColName, reminderSet);
        GenItem.SetProperty(ReminderMinutesBeforeStartColName, reminderMinutesBeforeStart);
        // Null attendee and display lists are saved as "". Reloading then yields "", not null.
        GenItem.SetProperty(RequiredAttendeesColName, requiredAttendees == null ? "" : requiredAttendees);
        GenItem.SetProperty(OptionalAttendeesColName, optionalAttendees == null ? "" : optionalAttendees);
        GenItem.SetProperty(ResourcesColName, resources == null ? "" : resources);
        GenItem.SetProperty(ResponseRequestedColName, responseRequested);
        GenItem.SetProperty(ResponseStatusColName, Convert.ToByte(responseStatus));
        GenItem.SetProperty(RecurrenceStateColName, Convert.ToByte(recurrenceState));
        GenItem.SetProperty(ReplyTimeColName, replyTime);
        GenItem.SetProperty(BusyStatusColName, Convert.ToByte(busyStatus));
        GenItem.SetProperty(IsBirthdayColName, isBirthday);
        // LabelNr is saved as stored, without being clamped to the range 0 to 10.
        GenItem.SetProperty(LabelNrColName, labelNr);
        GenItem.SetProperty(RecurrencePatternStrColName, recurrencePatternStr);
        GenItem.SetProperty(RecurrenceStartTimeColName, recurrenceStartTime);
        GenItem.SetProperty(RecurrenceEndTimeColName, recurrenceEndTime);
        GenItem.SetProperty(RecurrenceTypeColName, Convert.ToByte(recurrenceType));
        GenItem.SetProperty(RequiredAttendeesDisplayColName, requiredAttendeesDisplay == null ?
          "" : requiredAttendeesDisplay);
        GenItem.SetProperty(OptionalAttendeesDisplayColName, optionalAttendeesDisplay == null ?
          "" : optionalAttendeesDisplay);
        GenItem.SetProperty(ResourcesDisplayColName, resourcesDisplay == null ? "" : resourcesDisplay);
      }
      catch (Exception exc)
      {
        // Logging is wrapped in its own try block, so a logger failure cannot replace the original
        // exception.
        try
        {
          // The error is logged only when the LogInternalTDOErrors bit is set in the logger's
          // detail flags.
          if ((LoggerSettingsClass.LoggerSettings.Details & TSLoggerFilterCodes.LogInternalTDOErrors) !=
            TSLoggerFilterCodes.LogNone)
          {
            TSLogger.Logger.Log(DateTime.Now.ToString() + ";TeamServer.Client.OutlookItems::OlAppointmentItem::Save;"
              + exc.ToString());
          }
        }
        catch{}
        // The original exception always reaches the caller, whether or not it was logged.
        throw exc;
      }
    }
    #endregion TDO public methods

    #region Internal class public methods
    /// <summary>
    /// Internal method to deserialize the recurrence pattern structure
    /// from the corresponding property.
    /// </summary>
    /// <returns>
    /// OlRecurrencePattern structure object of the deserialized object
    /// </returns>
    public OlRecurrencePattern GetRecurrencePattern()
    {
      try
      {
        // The stored pattern is a BinaryFormatter blob kept in the RecurrencePattern property.
        // That is a different property from RecurrencePatternStr, which holds the XML form. A
        // missing property gives null, and so does anything that cannot be cast to byte[], because
        // the catch below swallows the cast failure.
        byte[] buffer = (byte[])GenItem.GetProperty(OlAppointmentItem.RecurrencePatternColName);
        if (buffer == null)
          return null;
        using (MemoryStream ms = new MemoryStream(buffer))
        {
          BinaryFormatter bf = new BinaryFormatter();
          // The binder must be attached before Deserialize is called. Without it, the formatter
          // resolves any type name found in the stream. With it, a type outside the allowed set
          // throws SerializationException, and this method turns that into a null return.
          bf.Binder = new RecurrencePatternBinder();
          Object obj = bf.Deserialize(ms);
          // The cast fails when the stream's root object is not an OlRecurrencePattern. The catch
          // then returns null, so callers cannot tell an absent pattern from an unreadable one.
          return (OlRecurrencePattern)obj;
        }
      }
      catch
      {
        // Every failure ends here with null: a bad cast, a truncated stream, a type refused by the
        // binder, or a missing property.
        return null;
      }
    }

    /// <summary>
    /// Restricts the types that may be read from a stored recurrence pattern.
    /// </summary>
    private sealed class RecurrencePatternBinder : SerializationBinder
    {
      /// <summary>
      /// This is called once for each type named in the stream, including nested field types, not
      /// only for the root object.
      /// </summary>
      public override Type BindToType(string assemblyName, string typeName)
      {
        // Passing false as the second argument makes an unresolvable name return null instead of
        // throwing. That null is rejected on the next line, together with the types that fail
        // IsAllowed.
        Type type = Type.GetType(typeName + ", " + assemblyName, false);
        if (type == null || !IsAllowed(type))
          throw new SerializationException("Type not allowed in a recurrence pattern: " + typeName);
        return type;
      }

      /// <summary>
      /// The rule is recursive. Arrays are judged by their element type, and generic types by every
      /// type argument. For example, List&lt;DateTime&gt; passes, while List&lt;T&gt; of a type
      /// outside these assemblies and outside the simple types listed below fails.
      /// </summary>
      private static bool IsAllowed(Type type)
      {
        // For a jagged array such as int[][], the check recurses twice before it reaches int.
        if (type.IsArray)
          return IsAllowed(type.GetElementType());
        if (type.IsGenericType)
        {
          Type definition = type.GetGenericTypeDefinition();
          // Only Nullable<> and the mscorlib System.Collections.Generic types are accepted as
          // generic definitions. Checking both the assembly and the namespace means a type that
          // merely uses that namespace name in another assembly is refused.
          if (definition != typeof(Nullable<>) &&
            (type.Assembly != typeof(object).Assembly || type.Namespace != "System.Collections.Generic"))
            return false;
          // A generic type is accepted only when all of its arguments pass too. For example,
          // Dictionary<string, int> passes because both string and int are accepted.
          foreach (Type argument in type.GetGenericArguments())
          {
            if (!IsAllowed(argument))
              return false;
          }
          return true;
        }
        // Any type declared in the assembly of OlRecurrencePattern or OutlookRecurrenceType is
        // accepted. Adding types to those assemblies therefore widens what this binder lets
        // through.
        if (type.Assembly == typeof(OlRecurrencePattern).Assembly ||
          type.Assembly == typeof(OutlookRecurrenceType).Assembly)
          return true;
        // The fallback list covers the primitive and simple value types a pattern's fields use.
        // Any other type, such as object or a non-generic collection, is refused.
        return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(DateTime) ||
          type == typeof(TimeSpan) || type == typeof(decimal);
      }
    }

    /// <summary>
    /// Returns a list of custom info for attachments to this appointment.
    /// If the exceptionNr is 0, the non-exception attachment numbers are 
    /// returned.
    /// </summary>
    /// <param name="exceptionNr">
    /// The index of the recurrence exception to this appointment.
    /// </param>
    /// <returns></returns>
    public List<int> GetAttachmentsIndexes(int exceptionNr)
    {
      // The result holds the index of each attachment whose CustomInfo gives exceptionNr, in
      // attachment order. When nothing matches, the list is empty, never null.
      List<int> index = new List<int>();
      int firstchrpos = 0;
      int secondchrpos = 0;
      int thirdchrpos = 0;
      int currindex = 0;
      try
      {
        for (int i = 0; i < Attachments.Count; i++)
        {
          // CustomInfo is read as ';'-separated fields, and the third field is taken as the
          // exception number. For example, "a;b;12;c" gives 12 and "a;b;7" gives 7. An entry with
          // fewer than two ';' is skipped.
          if (!String.IsNullOrEmpty(Attachments[i].CustomInfo))
          {
            firstchrpos = Attachments[i].CustomInfo.IndexOf(';');
            if (firstchrpos > -1)
            {
              secondchrpos = Attachments[i].CustomInfo.IndexOf(';', firstchrpos + 1);
              if (secondchrpos > -1)
              {
                // The search starts after the second separator. When a third ';' is found, only
                // the text between the second and third separators is parsed.
                thirdchrpos = Attachments[i].CustomInfo.IndexOf(';', secondchrpos + 1);
                if (thirdchrpos > -1)
                {
                  try
                  {
                    // The length is thirdchrpos - secondchrpos - 1. For "a;b;12;c", the positions
                    // are 1, 3 and 6, so Substring(4, 2) gives "12".
                    currindex = int.Parse(Attachments[i].CustomInfo.Substring(secondchrpos + 1, (thirdchrpos - secondchrpos - 1)));
                    if (currindex == exceptionNr)
                      index.Add(i);
                  }
                  catch { continue; }
                }
                else
                {
                  try
                  {
                    // With no third separator, the rest of the string after the second ';' is
                    // parsed.
                    currindex = int.Parse(Attachments[i].CustomInfo.Substring(secondchrpos + 1));
                    if (currindex == exceptionNr)
                      index.Add(i);
                  }
                  catch { continue; }
                }
              }
            }
          }
        }
      }
      catch (Exception) { }
      return index;
    }
    #endregion Internal class public methods

    public override string ToString()
    {
      string res = "";
      // The base text, if any, comes first on its own line, then the location if it is not empty,
      // then the start and end times.
      if (!String.IsNullOrEmpty (base.ToString ()))
        res += base.ToString() + "\r\n";
      if (!String.IsNullOrEmpty (Location))
        res = res + Location + "\r\n";
      res += "Start time" + Start.ToString ();
      res += "\r\nEnd time" + End.ToString ();
      return res;
    }
  }
}
