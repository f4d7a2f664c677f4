using System;

namespace OutShare.OlItems.Common
{
	/// <summary>
	/// The kind of an Outlook item as OlItem stores it (column ItemType, one byte); it picks the
	/// message class and the Delete routine.
	/// </summary>
	public enum OutlookItemType
	{
		olUnknown = 0,
		olMail = 1,
		olAppointment = 2,
		olContact = 3,
		olTask = 4,
		olMeetingRequest = 5,
		olMeetingResponsePositive = 6,
		olMeetingResponseNegative = 7,
		olMeetingResponseTentative = 8,
		olMeetingCancelled = 9,
		olMeetingResponse = 10,
		olJournalItem = 11,
		olNoteItem = 12,
		olReportItem = 13,

		Unknown = olUnknown,
		olNone = olUnknown,
		olDefaultFolder = olUnknown,
		olMailItem = olMail,
		olAppointmentItem = olAppointment,
		opItemAppointment = olAppointment,
		olContactItem = olContact,
		Contact = olContact,
		olTaskItem = olTask,
		Meeting = olMeetingRequest,
		olMeetingAccepted = olMeetingResponsePositive,
		olMeetingDeclined = olMeetingResponseNegative,
		olMeetingCanceled = olMeetingCancelled
	}

	// The enums below keep Outlook's numbers (the values Outlook and MAPI give and the stored columns
	// hold), so they convert to and from Outlook's enums by a cast.

	public enum OutlookSensitivity
	{
		olNormal = 0,
		olPersonal = 1,
		olPrivate = 2,
		olConfidential = 3,
		Normal = olNormal,
		Personal = olPersonal,
		Private = olPrivate,
		Confidential = olConfidential
	}

	public enum OutlookImportance
	{
		olImportanceNormal = 1
	}

	public enum OutlookFlagIcon
	{
		olNoFlagIcon = 0,
		low = olNoFlagIcon
	}

	public enum OutlookFlagStatus
	{
		Clear = 0
	}

	public enum OutlookBusyStatus
	{
		opFree = 0,
		opTentative = 1,
		opBusy = 2,
		opOutOfOffice = 3
	}

	public enum OutlookMeetingStatus
	{
		opMeetingStatusNonMeeting = 0
	}

	public enum OutlookNetMeetingType
	{
		opNetMeetingNetShow = 1
	}

	public enum OutlookRecurrenceState
	{
		opOccursOnce = 0
	}

	public enum OutlookRecurrenceType
	{
		olDaily = 0,
		olWeekly = 1,
		olMonthNth = 3,
		olYearly = 5,
		olYearNth = 6,
		opRecursDaily = olDaily
	}

	public enum OutlookResponseStatus
	{
		opResponseNone = 0
	}

	public enum OutlookTaskDelegationState
	{
	}

	public enum OutlookTaskOwnership
	{
	}

	public enum OutlookTaskResponse
	{
	}

	public enum OutlookTaskStatus
	{
	}

	public enum OutlookBodyFormat
	{
		Unspecified = 0
	}

	[Flags]
	public enum OutlookDaysOfWeek
	{
	}

	public enum OutlookRecipientType
	{
		olTo = 1,
		olCC = 2,
		olBCC = 3
	}
}
