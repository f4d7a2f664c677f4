/*
 * Holds an Outlook meeting item's fields as typed private values that are loaded from, and saved
 * back to, named properties on the generic item behind it. InitializeProperties reads each column
 * from GenItem on its own, with a fallback value if that read fails. SaveProperties writes the
 * same columns back after the base class has saved its own. Most constructors load the fields
 * right after base construction; the two that take a name and classID do not. To, Cc and Bcc are
 * kept wrapped in "; " delimiters when set and unwrapped when read.
 */
using System;
using System.Reflection;
using TeamServer.Configuration;
using TeamServer.Interfaces;
using TeamServer.Classes;
using TeamServer.Client.SDK;

namespace TeamServer.Client.OutlookItems
{
	public class OlMeetingItem : OlItem
	{
		#region columnNames
		/// <summary>
		/// These strings are the property keys used by both InitializeProperties and
		/// SaveProperties, so changing one changes where that field is read from and written to.
		/// </summary>
		public static readonly string AllDayEventColName = "AllDayEvent";
		public static readonly string StartColName = "StartTime";
		public static readonly string EndColName = "EndTime";
		public static readonly string DurationColName = "Duration";
		public static readonly string IsRecurringColName = "IsRecurring";
		public static readonly string LocationColName = "Location";
		public static readonly string MeetingStatusColName = "MeetingStatus";
		public static readonly string ReminderSetColName = "ReminderSet";
		public static readonly string ReminderTimeColName = "ReminderTime";
		public static readonly string FlagDueByColName = "FlagDueBy";
		public static readonly string FlagRequestColName = "FlagRequest";
		public static readonly string FlagStatusColName = "FlagStatus";
		public static readonly string FlagIconColName = "FlagIcon";
		public static readonly string ReceivedTimeColName = "ReceivedTime";
		public static readonly string SenderNameColName = "SenderName";
		public static readonly string SenderEmailAddressColName = "SenderEmailAddress";
		public static readonly string SenderEmailTypeColName = "SenderEmailType";
		public static readonly string SentColName = "Sent";
		public static readonly string SentOnColName = "SentOn";
		public static readonly string SubmittedColName = "Submitted";
		public static readonly string ToColName = "ToAddress";
		public static readonly string CcColName = "Cc";
		public static readonly string BccColName = "Bcc";
		public static readonly string ToDisplayColName = "ToDisplay";
		public static readonly string CcDisplayColName = "CcDisplay";
		public static readonly string BccDisplayColName = "BccDisplay";
		#endregion

		public static readonly string classGUID = "6B1A6B6B-500A-4e67-9742-931AEE6CABE7";

		public static readonly int classID = 26;

		/// <summary>
		/// Backing fields hold whatever InitializeProperties loaded or a setter assigned; nothing
		/// is pushed to GenItem until SaveProperties runs.
		/// </summary>
		private bool allDayEvent;
		private DateTime start, end;
		private int duration;
		private bool isRecurring;
		private string location;
		private OutShare.OlItems.Common.OutlookMeetingStatus meetingStatus;
		private bool reminderSet;
		private DateTime reminderTime;
		private DateTime flagDueBy;
		private string flagRequest;
		private OutShare.OlItems.Common.OutlookFlagStatus flagStatus;
		private OutShare.OlItems.Common.OutlookFlagIcon flagIcon;
		private DateTime receivedTime;
		private string senderName;
		private string senderEmailAddress;
		private string senderEmailType;
		private bool sent;
		private DateTime sentOn;
		private bool submitted;
		/// <summary>
		/// The to, cc and bcc fields can be in two forms: wrapped as "; a; b; " after a setter, or
		/// unwrapped after a getter or after loading, because InitializeProperties assigns the
		/// stored string directly.
		/// </summary>
		private string to;
		private string cc;
		private string bcc;
		private string toDisplay;
		private string ccDisplay;
		private string bccDisplay;

		#region Properties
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
		public string Location
		{
			get
			{
				return location;
			}
			set
			{
				location = value;
			}
		}
		public OutShare.OlItems.Common.OutlookMeetingStatus MeetingStatus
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
		public DateTime ReminderTime
		{
			get
			{
				return reminderTime;
			}
			set
			{
				reminderTime = value;
			}
		}
		public DateTime FlagDueBy
		{
			get
			{
				return flagDueBy;
			}
			set
			{
				flagDueBy = value;
			}
		}
		public string FlagRequest
		{
			get
			{
				return flagRequest;
			}
			set
			{
				flagRequest = value;
			}
		}
		public OutShare.OlItems.Common.OutlookFlagStatus FlagStatus
		{
			get
			{
				return flagStatus;
			}
			set
			{
				flagStatus = value;
			}
		}
		public OutShare.OlItems.Common.OutlookFlagIcon FlagIcon
		{
			get
			{
				return flagIcon;
			}
			set
			{
				flagIcon = value;
			}
		}
		public DateTime ReceivedTime
		{
			get
			{
				return receivedTime;
			}
			set
			{
				receivedTime = value;
			}
		}
		public string SenderName
		{
			get
			{
				return senderName;
			}
			set
			{
				senderName = value;
			}
		}
		public string SenderEmailAddress
		{
			get
			{
				return senderEmailAddress;
			}
			set
			{
				senderEmailAddress = value;
			}
		}
		public string SenderEmailType
		{
			get
			{
				return senderEmailType;
			}
			set
			{
				senderEmailType = value;
			}
		}
		public bool Sent
		{
			get
			{
				return sent;
			}
			set
			{
				sent = value;
			}
		}
		public DateTime SentOn
		{
			get
			{
				return sentOn;
			}
			set
			{
				sentOn = value;
			}
		}
		public bool Submitted
		{
			get
			{
				return submitted;
			}
			set
			{
				submitted = value;
			}
		}
		/// <summary>
		/// The getter strips one leading "; " and one trailing "; " and writes the result back into
		/// the field. For example, "; a@x; b@y; " becomes "a@x; b@y" and stays that way until the
		/// next set; a null or empty value is returned unchanged.
		/// </summary>
		public string To
		{
			get
			{
				if (string.IsNullOrEmpty(to))
				{
					return to;
				}
				if (to.StartsWith("; "))
				{
					to = to.Substring(2);
				}
				if (to.EndsWith("; "))
				{
					to = to.Substring(0, to.Length - 2);
				}

				return to;
			}
			// The setter wraps the value so it both starts and ends with "; ". For example, "a@x"
			// becomes "; a@x; ", and "; a@x" becomes "; a@x; ". Both checks test the incoming
			// value, not the partly wrapped field; null or empty values are stored as given.
			set
			{
				to = value;
				if (!string.IsNullOrEmpty(to))
				{
					if (!value.StartsWith("; "))
					{
						to = "; " + to;
					}

					if (!value.EndsWith("; "))
					{
						// Appends the trailing delimiter to the field that already holds the
						// prefix.
						to = to += "; ";
					}
				}
			}
		}
		/// <summary>
		/// Uses the same unwrap-on-read, wrap-on-write pattern as To, including writing the
		/// stripped form back into the field.
		/// </summary>
		public string Cc
		{
			get
			{
				if (string.IsNullOrEmpty(cc))
				{
					return cc;
				}
				if (cc.StartsWith("; "))
				{
					cc = cc.Substring(2);
				}
				if (cc.EndsWith("; "))
				{
					cc = cc.Substring(0, cc.Length - 2);
				}

				return cc;
			}
			set
			{
				cc = value;
				if (!string.IsNullOrEmpty(cc))
				{
					if (!value.StartsWith("; "))
					{
						cc = "; " + cc;
					}

					if (!value.EndsWith("; "))
					{
						cc = cc += "; ";
					}
				}
			}
		}
		/// <summary>
		/// Uses the same "; " handling as To and Cc. What SaveProperties stores depends on whether
		/// this getter ran after the last set.
		/// </summary>
		public string Bcc
		{
			get
			{
				if (string.IsNullOrEmpty(bcc))
				{
					return bcc;
				}
				if (bcc.StartsWith("; "))
				{
					bcc = bcc.Substring(2);
				}
				if (bcc.EndsWith("; "))
				{
					bcc = bcc.Substring(0, bcc.Length - 2);
				}

				return bcc;
			}
			set
			{
				bcc = value;
				if (!string.IsNullOrEmpty(bcc))
				{
					if (!value.StartsWith("; "))
					{
						bcc = "; " + bcc;
					}

					if (!value.EndsWith("; "))
					{
						bcc = bcc += "; ";
					}
				}
			}
		}
		/// <summary>
		/// The display variants are plain pass-through values with no delimiter handling;
		/// SaveProperties writes "" for them when they are null.
		/// </summary>
		public string ToDisplay
		{
			get
			{
				return toDisplay;
			}
			set
			{
				toDisplay = value;
			}
		}
		public string CcDisplay
		{
			get
			{
				return ccDisplay;
			}
			set
			{
				ccDisplay = value;
			}
		}
		public string BccDisplay
		{
			get
			{
				return bccDisplay;
			}
			set
			{
				bccDisplay = value;
			}
		}
		#endregion

		#region TeamOutlook Constructors
		/// <summary>
		/// Each loading constructor lets the base class set up GenItem and then fills the typed
		/// fields from it, so the properties reflect stored values right after construction.
		/// </summary>
		protected internal OlMeetingItem(System.Data.DataSet ds)
            : base(ds)
        {
			InitializeProperties();
        }
        protected internal OlMeetingItem(int id)
			: base(id)
		{
			InitializeProperties();
		}
        protected internal OlMeetingItem(int id, int revision)
            : base(id, revision)
        {
			InitializeProperties();
		}
        protected internal OlMeetingItem(TSItemHeader header)
            : base(header)
        {
			InitializeProperties();
        }
        protected internal OlMeetingItem(TSItemHeader header, int revision)
            : base(header, revision)
        {
			InitializeProperties();
        }
        protected internal OlMeetingItem(TSItem GenItem)
            : base(GenItem)
        {
			InitializeProperties();
        }
        /// <summary>
        /// These two constructors don't call InitializeProperties themselves, so the fields keep
        /// their CLR defaults (false, 0, null, DateTime.MinValue) until they are set.
        /// </summary>
        protected internal OlMeetingItem(string name, int classID, TSItemHeader header)
            : base(name, classID, header)
        {
        }
        protected internal OlMeetingItem(string name, int classID, int parentID)
            : base(name, classID, parentID)
        {
        }
		#endregion

		#region internal methods
		/// <summary>
		/// The base class is initialized first so GenItem is available. Each field then has its own
		/// try/catch, so one bad value only resets that field. Fallbacks are false for flags, 0 for
		/// Duration, null for strings and DateTime.MaxValue.Date for times. If GetProperty returns
		/// null, Convert yields false, 0, DateTime.MinValue or "" without throwing, so the catch
		/// fallbacks apply only when the call or the conversion throws.
		/// </summary>
		public override void InitializeProperties()
		{
			base.InitializeProperties();

			try
			{
				// A stored "True"/"False" string or a numeric value both convert. Text that isn't
				// a boolean throws and falls back to false.
				this.allDayEvent = Convert.ToBoolean(this.GenItem.GetProperty(AllDayEventColName));
			}
			catch
			{
				this.allDayEvent = false;
			}
			try
			{
				this.start = Convert.ToDateTime(this.GenItem.GetProperty(StartColName));
			}
			catch
			{
				// MaxValue.Date, which is midnight of the last representable day, marks a start
				// time that couldn't be read.
				this.start = DateTime.MaxValue.Date;
			}
			try
			{
				this.end = Convert.ToDateTime(this.GenItem.GetProperty(EndColName));
			}
			catch
			{
				this.end = DateTime.MaxValue.Date;
			}
			try
			{
				this.duration = Convert.ToInt32(this.GenItem.GetProperty(DurationColName));
			}
			catch
			{
				this.duration = 0;
			}
			try
			{
				this.isRecurring = Convert.ToBoolean(this.GenItem.GetProperty(IsRecurringColName));
			}
			catch
			{
				this.isRecurring = false;
			}
			try
			{
				this.location = Convert.ToString(this.GenItem.GetProperty(LocationColName));
			}
			catch
			{
				this.location = null;
			}
			try
			{
				// The cast from int has no range check, so any stored integer becomes an enum
				// value, even one with no named member.
				this.meetingStatus = (OutShare.OlItems.Common.OutlookMeetingStatus)Convert.ToInt32(this.GenItem.GetProperty(MeetingStatusColName));
			}
			catch
			{
				// An unreadable status falls back to the enum's default value.
				this.meetingStatus = default(OutShare.OlItems.Common.OutlookMeetingStatus);
			}
			try
			{
				this.reminderSet = Convert.ToBoolean(this.GenItem.GetProperty(ReminderSetColName));
			}
			catch
			{
				this.reminderSet = false;
			}
			try
			{
				this.reminderTime = Convert.ToDateTime(this.GenItem.GetProperty(ReminderTimeColName));
			}
			catch
			{
				this.reminderTime = DateTime.MaxValue.Date;
			}
			try
			{
				this.flagDueBy = Convert.ToDateTime(this.GenItem.GetProperty(FlagDueByColName));
			}
			catch
			{
				this.flagDueBy = DateTime.MaxValue.Date;
			}
			try
			{
				this.flagRequest = Convert.ToString(this.GenItem.GetProperty(FlagRequestColName));
			}
			catch
			{
				this.flagRequest = null;
			}
			try
			{
				// An unreadable flag status falls back to the explicit no-flag member rather than
				// to the enum default.
				this.flagStatus = (OutShare.OlItems.Common.OutlookFlagStatus)Convert.ToInt32(this.GenItem.GetProperty(FlagStatusColName));
			}
			catch
			{
				this.flagStatus = OutShare.OlItems.Common.OutlookFlagStatus.olNoFlag;
			}
			try
			{
				this.flagIcon = (OutShare.OlItems.Common.OutlookFlagIcon)Convert.ToInt32(this.GenItem.GetProperty(FlagIconColName));
			}
			catch
			{
				this.flagIcon = OutShare.OlItems.Common.OutlookFlagIcon.olNoFlagIcon;
			}
			try
			{
				this.receivedTime = Convert.ToDateTime(this.GenItem.GetProperty(ReceivedTimeColName));
			}
			catch
			{
				this.receivedTime = DateTime.MaxValue.Date;
			}
			try
			{
				this.senderName = Convert.ToString(this.GenItem.GetProperty(SenderNameColName));
			}
			catch
			{
				this.senderName = null;
			}
			try
			{
				this.senderEmailAddress = Convert.ToString(this.GenItem.GetProperty(SenderEmailAddressColName));
			}
			catch
			{
				this.senderEmailAddress = null;
			}
			try
			{
				this.senderEmailType = Convert.ToString(this.GenItem.GetProperty(SenderEmailTypeColName));
			}
			catch
			{
				this.senderEmailType = null;
			}
			try
			{
				this.sent = Convert.ToBoolean(this.GenItem.GetProperty(SentColName));
			}
			catch
			{
				this.sent = false;
			}
			try
			{
				this.sentOn = Convert.ToDateTime(this.GenItem.GetProperty(SentOnColName));
			}
			catch
			{
				this.sentOn = DateTime.MaxValue.Date;
			}
			try
			{
				this.submitted = Convert.ToBoolean(this.GenItem.GetProperty(SubmittedColName));
			}
			catch
			{
				this.submitted = false;
			}
			try
			{
				// Loaded recipients are stored as read, without "; " wrapping; the first read
				// through To strips any delimiters the stored text already has.
				this.to = Convert.ToString(this.GenItem.GetProperty(ToColName));
			}
			catch
			{
				this.to = null;
			}
			try
			{
				this.cc = Convert.ToString(this.GenItem.GetProperty(CcColName));
			}
			catch
			{
				this.cc = null;
			}
			try
			{
				this.bcc = Convert.ToString(this.GenItem.GetProperty(BccColName));
			}
			catch
			{
				this.bcc = null;
			}
			try
			{
				this.toDisplay = Convert.ToString(this.GenItem.GetProperty(ToDisplayColName));
			}
			catch
			{
				this.toDisplay = null;
			}
			try
			{
				this.ccDisplay = Convert.ToString(this.GenItem.GetProperty(CcDisplayColName));
			}
			catch
			{
				this.ccDisplay = null;
			}
			try
			{
				this.bccDisplay = Convert.ToString(this.GenItem.GetProperty(BccDisplayColName));
			}
			catch
			{
				this.bccDisplay = null;
			}
		}

		/// <summary>
		/// The base properties are saved first. Each typed field is then written under its column
		/// name, and the fields are written directly rather than through the getters.
		/// </summary>
		public override void SaveProperties()
		{
			try
			{
				base.SaveProperties();

				this.GenItem.SetProperty(AllDayEventColName, this.allDayEvent);
				this.GenItem.SetProperty(StartColName, this.start);
				this.GenItem.SetProperty(EndColName, this.end);
				this.GenItem.SetProperty(DurationColName, this.duration);
				this.GenItem.SetProperty(IsRecurringColName, this.isRecurring);
				this.GenItem.SetProperty(LocationColName, this.location);
				// Enums are stored as bytes. Convert.ToByte throws OverflowException if the
				// underlying value is outside 0–255, and that exception reaches the catch below.
				this.GenItem.SetProperty(MeetingStatusColName, Convert.ToByte(this.meetingStatus));
				this.GenItem.SetProperty(ReminderSetColName, this.reminderSet);
				this.GenItem.SetProperty(ReminderTimeColName, this.reminderTime);
				this.GenItem.SetProperty(FlagDueByColName, this.flagDueBy);
				// Location, FlagRequest, SenderName and SenderEmailType are passed through even
				// when null, while the address and display fields below are replaced with "" when
				// null.
				this.GenItem.SetProperty(FlagRequestColName, this.flagRequest);
				this.GenItem.SetProperty(FlagStatusColName, Convert.ToByte(this.flagStatus));
				this.GenItem.SetProperty(FlagIconColName, Convert.ToByte(this.flagIcon));
				this.GenItem.SetProperty(ReceivedTimeColName, this.receivedTime);
				this.GenItem.SetProperty(SenderNameColName, this.senderName);
				this.GenItem.SetProperty(SenderEmailAddressColName, this.senderEmailAddress == null ? "" : this.senderEmailAddress);
				this.GenItem.SetProperty(SenderEmailTypeColName, this.senderEmailType);
				this.GenItem.SetProperty(SentColName, this.sent);
				this.GenItem.SetProperty(SentOnColName, this.sentOn);
				this.GenItem.SetProperty(SubmittedColName, this.submitted);
				// Writes the field as it stands: the wrapped "; …; " form if To was set and not
				// read since, or the unwrapped form otherwise.
				this.GenItem.SetProperty(ToColName, this.to == null ? "" : this.to);
				this.GenItem.SetProperty(CcColName, this.cc == null ? "" : this.cc);
				this.GenItem.SetProperty(BccColName, this.bcc == null ? "" : this.bcc);
				this.GenItem.SetProperty(ToDisplayColName, this.toDisplay == null ? "" : this.toDisplay);
				this.GenItem.SetProperty(CcDisplayColName, this.ccDisplay == null ? "" : this.ccDisplay);
				this.GenItem.SetProperty(BccDisplayColName, this.bccDisplay == null ? "" : this.bccDisplay);
			}
			catch (Exception ex)
			{
				// log message
				try
				{
					// Logging only happens when the MessageContent bit is set in the logger detail
					// flags. Any failure while logging is swallowed so the save failure itself
					// still reaches the caller.
					if ((TeamServer.Logger.LoggerSettingsClass.LoggerSettings.Details & TeamServer.Interfaces.TSLoggerDetailLevel.MessageContent) != 0)
					{
						TeamServer.Logger.TSLogger.Logger.Log(DateTime.Now.ToString() +
							";TeamServer.Client.OutlookItems::OlMeetingItem::Save;" + ex.ToString());
					}
				}
				catch
				{
					// do nothing
				}
				// The save error is always rethrown after the optional log entry, so callers see
				// the failure even when nothing was logged.
				throw ex;
			}
		}
		#endregion

		/// <summary>
		/// Builds a text summary. The base text, sender email, sender name and To are appended only
		/// when non-empty, and the received time is always appended last.
		/// </summary>
		public override string ToString()
		{
			string returnString = "";
			if (!string.IsNullOrEmpty(base.ToString()))
			{
				returnString += base.ToString();
			}
			if (!string.IsNullOrEmpty(this.SenderEmailAddress))
			{
				returnString += "\r\nSender Email: " + this.SenderEmailAddress;
			}
			if (!string.IsNullOrEmpty(this.SenderName))
			{
				returnString += "\r\nSender Name: " + this.SenderName;
			}
			// Reading To here goes through the getter, which also unwraps the stored to field as a
			// side effect. For example, "; a@x; " prints as "To: a@x" and the field is left as
			// "a@x".
			if (!string.IsNullOrEmpty(this.To))
			{
				returnString += "\r\nTo: " + this.To + "\r\n";
			}
			// If ReceivedTime couldn't be loaded, this prints the MaxValue.Date fallback.
			returnString += "\r\nReceived: " + this.ReceivedTime.ToString();
			return returnString;
		}
	}
}
