/*
 * Wraps one MOM.AppointmentItem so it can be used through the BaseItem type. The constructor and
 * the momObject override both store that object in a single field, and every property and method
 * reads, writes or calls a member on it. Strings, numbers, dates and MOM enums pass straight
 * through. Members that return other objects build a fresh wrapper around the returned object on
 * each call, except Parent and Recipients, which go through NameSpace.WrapObject. No call order is
 * needed beyond the wrapped object being set, because no other field is read.
 */
using System;
using System.Security;


namespace OutlookProvider
{
	/// <summary>
	/// AppointmentItem class
	/// </summary>
	public	class AppointmentItem : BaseItem
	{
        private bool disposed;

		/// <summary>
		/// The wrapped appointment. Every member dereferences it, so if it is null, any property
		/// access or method call throws NullReferenceException.
		/// </summary>
		private MOM.AppointmentItem momAppointmentItem;
		/// <summary>
		/// Lets code typed as BaseItem get or replace the same field the constructor sets. The
		/// setter casts before assigning, so a value of another type throws InvalidCastException
		/// and leaves the current object in place.
		/// </summary>
		protected override object momObject
		{
			get
			{
				return this.momAppointmentItem;
			}
			set
			{
				this.momAppointmentItem = (MOM.AppointmentItem)value;
			}
		}

		/// <summary>
		/// Only code in this assembly can create the wrapper. The argument is cast at once, so a
		/// wrong type fails here rather than on the first property access.
		/// </summary>
		internal AppointmentItem(object obj)
		{
			this.momAppointmentItem = (MOM.AppointmentItem)obj;
		}	

		#region Properties
		/// <summary>
		/// Like the other plain properties below, this forwards get and set to the wrapped member
		/// of the same name, with no caching or checks. A read therefore reflects the wrapped
		/// object's state at that moment.
		/// </summary>
		public string	BillingInformation	
		{
			get{return this.momAppointmentItem.BillingInformation;}
			set{this.momAppointmentItem.BillingInformation = value;}
		}

		public string	Categories	
		{
			get{return this.momAppointmentItem.Categories;}
			set{this.momAppointmentItem.Categories = value;}
		}

		public string	Companies	
		{
			get{return this.momAppointmentItem.Companies;}
			set{this.momAppointmentItem.Companies = value;}
		}

		public MOM.OlImportance	Importance	
		{
			get{return this.momAppointmentItem.Importance;}
			set{MOM.OlImportance eValue = value; this.momAppointmentItem.Importance = eValue;}
		}

		public string	MessageClass	
		{
			get{return this.momAppointmentItem.MessageClass;}
			set{this.momAppointmentItem.MessageClass = value;}
		}

		public string	Mileage	
		{
			get{return this.momAppointmentItem.Mileage;}
			set{this.momAppointmentItem.Mileage = value;}
		}

		public bool	NoAging	
		{
			get{return this.momAppointmentItem.NoAging;}
			set{this.momAppointmentItem.NoAging = value;}
		}

		public override string	Subject	
		{
			get{return this.momAppointmentItem.Subject;}
			set{this.momAppointmentItem.Subject = value;}
		}

		public bool	UnRead	
		{
			get{return this.momAppointmentItem.UnRead;}
			set{this.momAppointmentItem.UnRead = value;}
		}

		public bool	AllDayEvent	
		{
			get{return this.momAppointmentItem.AllDayEvent;}
			set{this.momAppointmentItem.AllDayEvent = value;}
		}

		public MOM.OlBusyStatus	BusyStatus	
		{
			get{return this.momAppointmentItem.BusyStatus;}
			set{MOM.OlBusyStatus eValue = value; this.momAppointmentItem.BusyStatus = eValue;}
		}

		/// <summary>
		/// No range check is made here: any int, including zero or a negative value, is handed to
		/// the wrapped object, which decides whether to accept it.
		/// </summary>
		public int	Duration	
		{
			get{return this.momAppointmentItem.Duration;}
			set{this.momAppointmentItem.Duration = value;}
		}

		/// <summary>
		/// The wrapped member behind End is named momEnd, not End, so both accessors must keep
		/// using that name.
		/// </summary>
		public System.DateTime End
		{
			get{return this.momAppointmentItem.momEnd;}
			set{this.momAppointmentItem.momEnd = value;}
		}

		public bool	IsOnlineMeeting	
		{
			get{return this.momAppointmentItem.IsOnlineMeeting;}
			set{this.momAppointmentItem.IsOnlineMeeting = value;}
		}

		public string	Location	
		{
			get{return this.momAppointmentItem.Location;}
			set{this.momAppointmentItem.Location = value;}
		}

		public MOM.OlMeetingStatus	MeetingStatus	
		{
			get{return this.momAppointmentItem.MeetingStatus;}
			set{MOM.OlMeetingStatus eValue = value; this.momAppointmentItem.MeetingStatus = eValue;}
		}

		public bool	NetMeetingAutoStart	
		{
			get{return this.momAppointmentItem.NetMeetingAutoStart;}
			set{this.momAppointmentItem.NetMeetingAutoStart = value;}
		}

		public string	NetMeetingServer	
		{
			get{return this.momAppointmentItem.NetMeetingServer;}
			set{this.momAppointmentItem.NetMeetingServer = value;}
		}

		public MOM.OlNetMeetingType	NetMeetingType	
		{
			get{return this.momAppointmentItem.NetMeetingType;}
			set{MOM.OlNetMeetingType eValue = value; this.momAppointmentItem.NetMeetingType = eValue;}
		}

		/// <summary>
		/// As with Duration, the int is passed on unchecked.
		/// </summary>
		public int	ReminderMinutesBeforeStart	
		{
			get{return this.momAppointmentItem.ReminderMinutesBeforeStart;}
			set{this.momAppointmentItem.ReminderMinutesBeforeStart = value;}
		}

		public bool	ReminderOverrideDefault	
		{
			get{return this.momAppointmentItem.ReminderOverrideDefault;}
			set{this.momAppointmentItem.ReminderOverrideDefault = value;}
		}

		public bool	ReminderPlaySound	
		{
			get{return this.momAppointmentItem.ReminderPlaySound;}
			set{this.momAppointmentItem.ReminderPlaySound = value;}
		}

		public bool	ReminderSet	
		{
			get{return this.momAppointmentItem.ReminderSet;}
			set{this.momAppointmentItem.ReminderSet = value;}
		}

		public string	ReminderSoundFile	
		{
			get{return this.momAppointmentItem.ReminderSoundFile;}
			set{this.momAppointmentItem.ReminderSoundFile = value;}
		}

		public System.DateTime ReplyTime
		{
			get{return this.momAppointmentItem.ReplyTime;}
			set{this.momAppointmentItem.ReplyTime = value;}
		}

		public bool	ResponseRequested	
		{
			get{return this.momAppointmentItem.ResponseRequested;}
			set{this.momAppointmentItem.ResponseRequested = value;}
		}

		public System.DateTime Start
		{
			get{return this.momAppointmentItem.Start;}
			set{this.momAppointmentItem.Start = value;}
		}

		public string	NetMeetingDocPathName	
		{
			get{return this.momAppointmentItem.NetMeetingDocPathName;}
			set{this.momAppointmentItem.NetMeetingDocPathName = value;}
		}

		public string	NetShowURL	
		{
			get{return this.momAppointmentItem.NetShowURL;}
			set{this.momAppointmentItem.NetShowURL = value;}
		}

		public bool	ConferenceServerAllowExternal	
		{
			get{return this.momAppointmentItem.ConferenceServerAllowExternal;}
			set{this.momAppointmentItem.ConferenceServerAllowExternal = value;}
		}

		public string	ConferenceServerPassword	
		{
			get{return this.momAppointmentItem.ConferenceServerPassword;}
			set{this.momAppointmentItem.ConferenceServerPassword = value;}
		}

		public int	InternetCodepage	
		{
			get{return this.momAppointmentItem.InternetCodepage;}
			set{this.momAppointmentItem.InternetCodepage = value;}
		}

		public MOM.OlRemoteStatus	MarkForDownload	
		{
			get{return this.momAppointmentItem.MarkForDownload;}
			set{MOM.OlRemoteStatus eValue = value; this.momAppointmentItem.MarkForDownload = eValue;}
		}

		public MOM.OlSensitivity	Sensitivity	
		{
			get{return this.momAppointmentItem.Sensitivity;}
			set{MOM.OlSensitivity eValue = value; this.momAppointmentItem.Sensitivity = eValue;}
		}

		/// <summary>
		/// A new Application wrapper is built on every read, so two reads never return the same
		/// reference and reference equality between them is false.
		/// </summary>
		public Application	Application	
		{
			get{return new Application(this.momAppointmentItem.Application);}
		}

		public MOM.OlObjectClass	Class	
		{
			get{return this.momAppointmentItem.Class;}
		}

		/// <summary>
		/// Same pattern as Application: a new NameSpace wrapper is built around the wrapped Session
		/// on each read.
		/// </summary>
		public NameSpace	Session	
		{
			get{return new NameSpace(this.momAppointmentItem.Session);}
		}

		/// <summary>
		/// The parent goes through NameSpace.WrapObject rather than a fixed wrapper constructor.
		/// The result is typed only as object, so callers must test its type before using it.
		/// </summary>
		public object 	Parent	
		{
			get{return NameSpace.WrapObject(this.momAppointmentItem.Parent);}
		}

		public override System.DateTime CreationTime
		{
			get{return this.momAppointmentItem.CreationTime;}
		}

		public string	EntryID	
		{
			get{return this.momAppointmentItem.EntryID;}
		}

		/// <summary>
		/// Returned as the raw object from the wrapped item, without any wrapper.
		/// </summary>
		public object 	GetInspector	
		{
			get{return this.momAppointmentItem.GetInspector;}
		}

		public override System.DateTime LastModificationTime
		{
			get{return this.momAppointmentItem.LastModificationTime;}
		}

		/// <summary>
		/// Typed long, while Size below is int; callers should not assume the two share a type.
		/// </summary>
		public long	OutlookInternalVersion	
		{
			get{return this.momAppointmentItem.OutlookInternalVersion;}
		}

		public string	OutlookVersion	
		{
			get{return this.momAppointmentItem.OutlookVersion;}
		}

		public bool	Saved	
		{
			get{return this.momAppointmentItem.Saved;}
		}

		/// <summary>
		/// Typed int here, whereas the journal wrapper exposes Size as long.
		/// </summary>
		public int	Size	
		{
			get{return this.momAppointmentItem.Size;}
		}

		/// <summary>
		/// Each read builds a new UserProperties wrapper; changes go through whichever instance is
		/// used, since all wrap the object returned by the wrapped item at that moment.
		/// </summary>
		public UserProperties	UserProperties	
		{
			get{return new UserProperties(this.momAppointmentItem.UserProperties);}
		}

		public bool	IsRecurring	
		{
			get{return this.momAppointmentItem.IsRecurring;}
		}

		public MOM.OlRecurrenceState	RecurrenceState	
		{
			get{return this.momAppointmentItem.RecurrenceState;}
		}

		public MOM.OlResponseStatus	ResponseStatus	
		{
			get{return this.momAppointmentItem.ResponseStatus;}
		}

		public Links	Links	
		{
			get{return new Links(this.momAppointmentItem.Links);}
		}

		public ItemProperties	ItemProperties	
		{
			get{return new ItemProperties(this.momAppointmentItem.ItemProperties);}
		}

		public MOM.OlDownloadState	DownloadState	
		{
			get{return this.momAppointmentItem.DownloadState;}
		}

		public bool	IsConflict	
		{
			get{return this.momAppointmentItem.IsConflict;}
		}

		public string	MeetingWorkspaceURL	
		{
			get{return this.momAppointmentItem.MeetingWorkspaceURL;}
		}


		public bool	AutoResolvedWinner	
		{
			get{return this.momAppointmentItem.AutoResolvedWinner;}
		}

		public string	ConversationIndex	
		{
			get{return this.momAppointmentItem.ConversationIndex;}
		}

		public string	ConversationTopic	
		{
			get{return this.momAppointmentItem.ConversationTopic;}
		}

		public string	OptionalAttendees	
		{
			get{return this.momAppointmentItem.OptionalAttendees;}
			set{this.momAppointmentItem.OptionalAttendees = value;}
		}

		public string	RequiredAttendees	
		{
			get{return this.momAppointmentItem.RequiredAttendees;}
			set{this.momAppointmentItem.RequiredAttendees = value;}
		}

		public string	Resources	
		{
			get{return this.momAppointmentItem.Resources;}
			set{this.momAppointmentItem.Resources = value;}
		}

		public override string	Body	
		{
			get{return this.momAppointmentItem.Body;}
			set{this.momAppointmentItem.Body = value;}
		}		

		public string	NetMeetingOrganizerAlias	
		{
			get{return this.momAppointmentItem.NetMeetingOrganizerAlias;}
			set{this.momAppointmentItem.NetMeetingOrganizerAlias = value;}
		}

		public Attachments	Attachments	
		{
			get{return new Attachments(this.momAppointmentItem.Attachments);}
		}

		public string	Organizer	
		{
			get{return this.momAppointmentItem.Organizer;}
		}

		/// <summary>
		/// Unlike the other collection properties, this goes through NameSpace.WrapObject and then
		/// casts. If that method returns anything that is not a Recipients, the cast throws
		/// InvalidCastException.
		/// </summary>
		public Recipients	Recipients	
		{
			get{return (Recipients)NameSpace.WrapObject(this.momAppointmentItem.Recipients);}
		}

		#endregion Properties

		#region Methods
		/// <summary>
		/// Forwards to the wrapped member named doClose, not Close, passing the save mode
		/// unchanged.
		/// </summary>
		public void	Close(MOM.OlInspectorClose SaveMode)	
		{
			MOM.OlInspectorClose eValue = SaveMode;
			this.momAppointmentItem.doClose(eValue);
		}

		public void	Delete()	
		{
			this.momAppointmentItem.Delete();
		}

		public void	Display(object Modal)	
		{
			this.momAppointmentItem.Display(Modal);
		}

		public void	PrintOut()	
		{
			this.momAppointmentItem.PrintOut();
		}

		/// <summary>
		/// Overrides the BaseItem member, so a call made through a BaseItem reference reaches the
		/// wrapped appointment's Save.
		/// </summary>
		public override void	Save()	
		{
			this.momAppointmentItem.Save();
		}

		/// <summary>
		/// Path and varType are passed on unchanged; any checking of the path or format is left to
		/// the wrapped object.
		/// </summary>
		public override void	SaveAs(string Path, object varType)	
		{
			this.momAppointmentItem.SaveAs(Path, varType);
		}

		public void	ClearRecurrencePattern()	
		{
			this.momAppointmentItem.ClearRecurrencePattern();
		}

		public void	Send()	
		{
			this.momAppointmentItem.Send();
		}
		
		public void	ShowCategoriesDialog()	
		{
			this.momAppointmentItem.ShowCategoriesDialog();
		}

		/// <summary>
		/// Returns the copy exactly as the wrapped object gives it, without wrapping it, unlike
		/// ForwardAsVcal or GetRecurrencePattern.
		/// </summary>
		public object 	Copy()	
		{
			return this.momAppointmentItem.Copy();
		}

		/// <summary>
		/// Reads DestFldr.momMAPIFolder before calling, so a null DestFldr throws
		/// NullReferenceException and nothing is moved. The moved item comes back unwrapped.
		/// </summary>
		public object 	Move(MAPIFolder DestFldr)	
		{
			return this.momAppointmentItem.Move(DestFldr.momMAPIFolder);
		}

		/// <summary>
		/// The vCal message returned by the wrapped object is wrapped in a new MailItem on each
		/// call.
		/// </summary>
		public MailItem 	ForwardAsVcal()	
		{
			return new MailItem(this.momAppointmentItem.ForwardAsVcal());
		}

		public RecurrencePattern		GetRecurrencePattern()	
		{
			return new RecurrencePattern(this.momAppointmentItem.GetRecurrencePattern());
		}

		/// <summary>
		/// The two object flags are handed through as they are. The returned meeting object is
		/// wrapped in a new MeetingItem.
		/// </summary>
		public MeetingItem 	Respond(MOM.OlMeetingResponse Response, object fNoUI, object fAdditionalTextDialog)	
		{
			MOM.OlMeetingResponse eValue = Response;
			return new MeetingItem(this.momAppointmentItem.Respond(eValue, fNoUI, fAdditionalTextDialog));
		}

		/// <summary>
		/// PropTag is passed unchanged, and the value comes back as the raw object the wrapped item
		/// returns.
		/// </summary>
		public override object 	get_Fields(int PropTag)	
		{
			return this.momAppointmentItem.get_Fields(PropTag);
		}

		public override void   set_Fields(int PropTag, object Value)	
		{
			this.momAppointmentItem.set_Fields(PropTag, Value);
		}

		/// <summary>
		/// Forwards to the wrapped member GetIDsFromName (singular). The GUID and ID arguments are
		/// passed unchanged, and the int result is returned as given.
		/// </summary>
		public override int 	GetIDsFromNames(string GUID, object ID)	
		{
			return this.momAppointmentItem.GetIDsFromName(GUID, ID);
		}
		#endregion Methods
	}
}
