namespace MOM
{
    using System;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Coclass interface of AppointmentItemClass: its default interface and event interface, with
    /// the same IID as _AppointmentItem, so that new AppointmentItem() creates the class.
    /// </summary>
    [ComImport, Guid("58AB67CB-F17A-4905-B637-966F03E080D4"), CoClass(typeof(AppointmentItemClass))]
    public interface AppointmentItem : _AppointmentItem, __AppointmentItem_Event
    {
    }

    [ComVisible(false)]
    public delegate void __AppointmentItem_CustomActionEventHandler([In, MarshalAs(UnmanagedType.IDispatch), Out] ref object Action, [In, MarshalAs(UnmanagedType.IDispatch), Out] ref object Response, [Out, In] ref bool Cancel);

    [ComVisible(false)]
    public delegate void __AppointmentItem_CustomPropertyChangeEventHandler([In, Out, MarshalAs(UnmanagedType.BStr)] ref string Name);

    [ComVisible(false)]
    public delegate void __AppointmentItem_ForwardEventHandler([In, MarshalAs(UnmanagedType.IDispatch), Out] ref object Forward, [Out, In] ref bool Cancel);

    [ComVisible(false)]
    public delegate void __AppointmentItem_PropertyChangeEventHandler([In, Out, MarshalAs(UnmanagedType.BStr)] ref string Name);

    [ComVisible(false)]
    public delegate void __AppointmentItem_ReplyEventHandler([In, Out, MarshalAs(UnmanagedType.IDispatch)] ref object Response, [Out, In] ref bool Cancel);

    [ComVisible(false)]
    public delegate void __AppointmentItem_ReplyAllEventHandler([In, Out, MarshalAs(UnmanagedType.IDispatch)] ref object Response, [Out, In] ref bool Cancel);

    [ComVisible(false)]
    public delegate void __AppointmentItem_AttachmentReadEventHandler([Out, MarshalAs(UnmanagedType.Interface), In] ref Attachment Attachment);

    [ComVisible(false)]
    public delegate void __AppointmentItem_BeforeAttachmentSaveEventHandler([Out, MarshalAs(UnmanagedType.Interface), In] ref Attachment Attachment, [Out, In] ref bool Cancel);

    [ComVisible(false)]
    public delegate void __AppointmentItem_BeforeDeleteEventHandler([Out, In, MarshalAs(UnmanagedType.IDispatch)] ref object Item, [In, Out] ref bool Cancel);

    public partial class AppointmentItemClass
    {
        // The properties of AppointmentItem___v2, which _AppointmentItem extends.
        [DispId(1073938502)]
        public virtual extern Redemption.RDOAppointmentItem m_varRDOmail { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1073938502)] [return: MarshalAs(UnmanagedType.Interface)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1073938502)] [param: In] [param: MarshalAs(UnmanagedType.Interface)] set; }
        [DispId(1745027140)]
        public virtual extern Application Application { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027140)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        [DispId(1745027139)]
        public virtual extern OlObjectClass Class { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027139)] get; }
        [DispId(1745027138)]
        public virtual extern NameSpace Session { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027138)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        [DispId(1745027137)]
        public virtual extern object Parent { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027137)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
        [DispId(1745027136)]
        public virtual extern Actions Actions { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027136)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        [DispId(1745027135)]
        public virtual extern Attachments Attachments { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027135)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        [DispId(1745027134)]
        public virtual extern string BillingInformation { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027134)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027134)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(1745027133)]
        public virtual extern string Body { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027133)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027133)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(1745027132)]
        public virtual extern string Categories { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027132)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027132)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(1745027131)]
        public virtual extern string Companies { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027131)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027131)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(1745027130)]
        public virtual extern string ConversationIndex { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027130)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(1745027129)]
        public virtual extern string ConversationTopic { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027129)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(1745027128)]
        public virtual extern DateTime CreationTime { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027128)] get; }
        [DispId(1745027127)]
        public virtual extern string EntryID { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027127)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(1745027126)]
        public virtual extern FormDescription FormDescription { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027126)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        [DispId(1745027125)]
        public virtual extern object GetInspector { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027125)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
        [DispId(1745027124)]
        public virtual extern OlImportance Importance { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027124)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027124)] [param: In] set; }
        [DispId(1745027123)]
        public virtual extern DateTime LastModificationTime { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027123)] get; }
        [DispId(1745027122)]
        public virtual extern string MessageClass { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027122)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027122)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(1745027121)]
        public virtual extern string Mileage { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027121)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027121)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(1745027120)]
        public virtual extern bool NoAging { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027120)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027120)] [param: In] set; }
        [DispId(1745027119)]
        public virtual extern int OutlookInternalVersion { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027119)] get; }
        [DispId(1745027118)]
        public virtual extern string OutlookVersion { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027118)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(1745027117)]
        public virtual extern bool Saved { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027117)] get; }
        [DispId(1745027116)]
        public virtual extern OlSensitivity Sensitivity { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027116)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027116)] [param: In] set; }
        [DispId(1745027115)]
        public virtual extern int Size { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027115)] get; }
        [DispId(0)]
        public virtual extern string Subject { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(1745027114)]
        public virtual extern bool UnRead { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027114)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027114)] [param: In] set; }
        [DispId(1745027113)]
        public virtual extern UserProperties UserProperties { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027113)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        [DispId(1745027112)]
        public virtual extern bool AllDayEvent { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027112)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027112)] [param: In] set; }
        [DispId(1745027111)]
        public virtual extern OlBusyStatus BusyStatus { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027111)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027111)] [param: In] set; }
        [DispId(1745027110)]
        public virtual extern int Duration { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027110)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027110)] [param: In] set; }
        [DispId(1745027109)]
        public virtual extern DateTime momEnd { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027109)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027109)] [param: In] set; }
        [DispId(1745027108)]
        public virtual extern bool IsOnlineMeeting { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027108)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027108)] [param: In] set; }
        [DispId(1745027107)]
        public virtual extern bool IsRecurring { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027107)] get; }
        [DispId(1745027106)]
        public virtual extern string Location { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027106)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027106)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(1745027105)]
        public virtual extern OlMeetingStatus MeetingStatus { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027105)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027105)] [param: In] set; }
        [DispId(1745027104)]
        public virtual extern bool NetMeetingAutoStart { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027104)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027104)] [param: In] set; }
        [DispId(1745027103)]
        public virtual extern string NetMeetingOrganizerAlias { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027103)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027103)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(1745027102)]
        public virtual extern string NetMeetingServer { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027102)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027102)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(1745027101)]
        public virtual extern OlNetMeetingType NetMeetingType { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027101)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027101)] [param: In] set; }
        [DispId(1745027100)]
        public virtual extern string OptionalAttendees { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027100)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027100)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(1745027099)]
        public virtual extern string Organizer { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027099)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(1745027098)]
        public virtual extern Recipients Recipients { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027098)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        [DispId(1745027097)]
        public virtual extern OlRecurrenceState RecurrenceState { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027097)] get; }
        [DispId(1745027096)]
        public virtual extern int ReminderMinutesBeforeStart { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027096)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027096)] [param: In] set; }
        [DispId(1745027095)]
        public virtual extern bool ReminderSet { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027095)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027095)] [param: In] set; }
        [DispId(1745027094)]
        public virtual extern bool ReminderOverrideDefault { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027094)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027094)] [param: In] set; }
        [DispId(1745027093)]
        public virtual extern bool ReminderPlaySound { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027093)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027093)] [param: In] set; }
        [DispId(1745027092)]
        public virtual extern string ReminderSoundFile { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027092)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027092)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(1745027091)]
        public virtual extern DateTime ReplyTime { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027091)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027091)] [param: In] set; }
        [DispId(1745027090)]
        public virtual extern string RequiredAttendees { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027090)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027090)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(1745027089)]
        public virtual extern string Resources { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027089)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027089)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(1745027088)]
        public virtual extern bool ResponseRequested { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027088)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027088)] [param: In] set; }
        [DispId(1745027087)]
        public virtual extern OlResponseStatus ResponseStatus { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027087)] get; }
        [DispId(1745027086)]
        public virtual extern DateTime Start { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027086)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027086)] [param: In] set; }
        [DispId(1745027085)]
        public virtual extern DateTime RecurrenceRangeEnd { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027085)] get; }
        [DispId(1745027084)]
        public virtual extern string NetMeetingDocPathName { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027084)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027084)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(1745027083)]
        public virtual extern string NetShowURL { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027083)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027083)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(1745027082)]
        public virtual extern Links Links { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027082)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        [DispId(1745027081)]
        public virtual extern bool ConferenceServerAllowExternal { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027081)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027081)] [param: In] set; }
        [DispId(1745027080)]
        public virtual extern string ConferenceServerPassword { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027080)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027080)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(1745027079)]
        public virtual extern ItemProperties ItemProperties { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027079)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        [DispId(1745027078)]
        public virtual extern OlDownloadState DownloadState { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027078)] get; }
        [DispId(1745027077)]
        public virtual extern int InternetCodepage { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027077)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027077)] [param: In] set; }
        [DispId(1745027076)]
        public virtual extern OlRemoteStatus MarkForDownload { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027076)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027076)] [param: In] set; }
        [DispId(1745027075)]
        public virtual extern bool IsConflict { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027075)] get; }
        [DispId(1745027074)]
        public virtual extern string MeetingWorkspaceURL { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027074)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(1745027073)]
        public virtual extern bool AutoResolvedWinner { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027073)] get; }
        [DispId(1745027072)]
        public virtual extern Conflicts Conflicts { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027072)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        [DispId(1745027159)]
        public virtual extern VBA.Collection CategoriesCollection { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027159)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        public virtual extern event __AppointmentItem_onOpenEventHandler onOpen;
        public virtual extern event __AppointmentItem_CustomActionEventHandler CustomAction;
        public virtual extern event __AppointmentItem_CustomPropertyChangeEventHandler CustomPropertyChange;
        public virtual extern event __AppointmentItem_ForwardEventHandler Forward;
        public virtual extern event __AppointmentItem_onCloseEventHandler onClose;
        public virtual extern event __AppointmentItem_PropertyChangeEventHandler PropertyChange;
        public virtual extern event __AppointmentItem_ReadEventHandler Read;
        public virtual extern event __AppointmentItem_ReplyEventHandler Reply;
        public virtual extern event __AppointmentItem_ReplyAllEventHandler ReplyAll;
        public virtual extern event __AppointmentItem_SendEventHandler Send;
        public virtual extern event __AppointmentItem_onWriteEventHandler onWrite;
        public virtual extern event __AppointmentItem_BeforeCheckNamesEventHandler BeforeCheckNames;
        public virtual extern event __AppointmentItem_AttachmentAddEventHandler AttachmentAdd;
        public virtual extern event __AppointmentItem_AttachmentReadEventHandler AttachmentRead;
        public virtual extern event __AppointmentItem_BeforeAttachmentSaveEventHandler BeforeAttachmentSave;
        public virtual extern event __AppointmentItem_BeforeDeleteEventHandler BeforeDelete;
        // The Send event of __AppointmentItem_Event takes the name Send on this class, so the Send
        // method is implemented per interface (_AppointmentItem's in AppointmentItemClass.cs).
        [DispId(1610809425)] [MethodImpl(MethodImplOptions.InternalCall)]
        extern void AppointmentItem___v2.Send();
    }
}
