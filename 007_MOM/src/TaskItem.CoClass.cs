namespace MOM
{
    using System;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Event side of the __TaskItem source interface, empty like __PostItem_Event: nothing here
    /// subscribes to these events; __TaskItem_EventProvider and the sink helper keep the plumbing.
    /// </summary>
    [ComVisible(false), TypeLibType(TypeLibTypeFlags.FHidden)]
    public interface __TaskItem_Event
    {
    }

    [ComVisible(false)]
    public delegate void __TaskItem_onOpenEventHandler([In][Out] ref bool Cancel);

    [ComVisible(false)]
    public delegate void __TaskItem_CustomActionEventHandler([In][Out][MarshalAs(UnmanagedType.IDispatch)] ref object Action, [In][Out][MarshalAs(UnmanagedType.IDispatch)] ref object Response, [In][Out] ref bool Cancel);

    [ComVisible(false)]
    public delegate void __TaskItem_CustomPropertyChangeEventHandler([In][Out][MarshalAs(UnmanagedType.BStr)] ref string Name);

    [ComVisible(false)]
    public delegate void __TaskItem_ForwardEventHandler([In][Out][MarshalAs(UnmanagedType.IDispatch)] ref object Forward, [In][Out] ref bool Cancel);

    [ComVisible(false)]
    public delegate void __TaskItem_onCloseEventHandler([In][Out] ref bool Cancel);

    [ComVisible(false)]
    public delegate void __TaskItem_PropertyChangeEventHandler([In][Out][MarshalAs(UnmanagedType.BStr)] ref string Name);

    [ComVisible(false)]
    public delegate void __TaskItem_ReadEventHandler();

    [ComVisible(false)]
    public delegate void __TaskItem_ReplyEventHandler([In][Out][MarshalAs(UnmanagedType.IDispatch)] ref object Response, [In][Out] ref bool Cancel);

    [ComVisible(false)]
    public delegate void __TaskItem_ReplyAllEventHandler([In][Out][MarshalAs(UnmanagedType.IDispatch)] ref object Response, [In][Out] ref bool Cancel);

    [ComVisible(false)]
    public delegate void __TaskItem_SendEventHandler([In][Out] ref bool Cancel);

    [ComVisible(false)]
    public delegate void __TaskItem_onWriteEventHandler([In][Out] ref bool Cancel);

    [ComVisible(false)]
    public delegate void __TaskItem_AttachmentAddEventHandler([In][Out][MarshalAs(UnmanagedType.Interface)] ref Attachment Attachment);

    [ComVisible(false)]
    public delegate void __TaskItem_AttachmentReadEventHandler([In][Out][MarshalAs(UnmanagedType.Interface)] ref Attachment Attachment);

    [ComVisible(false)]
    public delegate void __TaskItem_BeforeAttachmentSaveEventHandler([In][Out][MarshalAs(UnmanagedType.Interface)] ref Attachment Attachment, [In][Out] ref bool Cancel);

    [ComVisible(false)]
    public delegate void __TaskItem_BeforeDeleteEventHandler([In][Out][MarshalAs(UnmanagedType.IDispatch)] ref object Item, [In][Out] ref bool Cancel);

    public partial class TaskItemClass
    {
        // The properties of TaskItem, which _TaskItem extends.
        [DispId(1073938499)]
        public virtual extern Redemption.RDOMail m_varRDOmail { [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall), DispId(1073938499)] get; [param: In, MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall), DispId(1073938499)] set; }
        [DispId(1745027138)]
        public virtual extern Application Application { [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027138)] get; }
        [DispId(1745027137)]
        public virtual extern OlObjectClass Class { [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027137)] get; }
        [DispId(1745027136)]
        public virtual extern NameSpace Session { [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027136)] get; }
        [DispId(1745027135)]
        public virtual extern object Parent { [return: MarshalAs(UnmanagedType.IDispatch)] [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027135)] get; }
        [DispId(1745027134)]
        public virtual extern Actions Actions { [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027134)] get; }
        [DispId(1745027133)]
        public virtual extern Attachments Attachments { [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027133)] get; }
        [DispId(1745027132)]
        public virtual extern string BillingInformation { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027132)] get; [param: In, MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027132)] set; }
        [DispId(1745027131)]
        public virtual extern string Body { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027131)] get; [param: In, MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027131)] set; }
        [DispId(1745027130)]
        public virtual extern string Categories { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027130)] get; [param: In, MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027130)] set; }
        [DispId(1745027129)]
        public virtual extern string Companies { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027129)] get; [param: In, MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027129)] set; }
        [DispId(1745027128)]
        public virtual extern string ConversationIndex { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027128)] get; }
        [DispId(1745027127)]
        public virtual extern string ConversationTopic { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027127)] get; }
        [DispId(1745027126)]
        public virtual extern DateTime CreationTime { [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027126)] get; }
        [DispId(1745027125)]
        public virtual extern string EntryID { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027125)] get; }
        [DispId(1745027124)]
        public virtual extern FormDescription FormDescription { [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027124)] get; }
        [DispId(1745027123)]
        public virtual extern object GetInspector { [return: MarshalAs(UnmanagedType.IDispatch)] [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027123)] get; }
        [DispId(1745027122)]
        public virtual extern OlImportance Importance { [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027122)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027122)] set; }
        [DispId(1745027121)]
        public virtual extern DateTime LastModificationTime { [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027121)] get; }
        [DispId(1745027120)]
        public virtual extern object MAPIOBJECT { [return: MarshalAs(UnmanagedType.Struct)] [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027120)] get; }
        [DispId(1745027119)]
        public virtual extern string MessageClass { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027119)] get; [param: In, MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027119)] set; }
        [DispId(1745027118)]
        public virtual extern string Mileage { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027118)] get; [param: In, MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027118)] set; }
        [DispId(1745027117)]
        public virtual extern bool NoAging { [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027117)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027117)] set; }
        [DispId(1745027116)]
        public virtual extern int OutlookInternalVersion { [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027116)] get; }
        [DispId(1745027115)]
        public virtual extern string OutlookVersion { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027115)] get; }
        [DispId(1745027114)]
        public virtual extern bool Saved { [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027114)] get; }
        [DispId(1745027113)]
        public virtual extern OlSensitivity Sensitivity { [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027113)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027113)] set; }
        [DispId(1745027112)]
        public virtual extern int Size { [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027112)] get; }
        [DispId(0)]
        public virtual extern string Subject { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall), DispId(0)] get; [param: In, MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall), DispId(0)] set; }
        [DispId(1745027111)]
        public virtual extern bool UnRead { [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027111)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027111)] set; }
        [DispId(1745027110)]
        public virtual extern UserProperties UserProperties { [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027110)] get; }
        [DispId(1745027109)]
        public virtual extern int ActualWork { [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027109)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027109)] set; }
        [DispId(1745027108)]
        public virtual extern string CardData { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027108)] get; [param: In, MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027108)] set; }
        [DispId(1745027107)]
        public virtual extern bool Complete { [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027107)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027107)] set; }
        [DispId(1745027106)]
        public virtual extern string Contacts { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027106)] get; [param: In, MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027106)] set; }
        [DispId(1745027105)]
        public virtual extern string ContactNames { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027105)] get; [param: In, MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027105)] set; }
        [DispId(1745027104)]
        public virtual extern DateTime DateCompleted { [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027104)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027104)] set; }
        [DispId(1745027103)]
        public virtual extern OlTaskDelegationState DelegationState { [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027103)] get; }
        [DispId(1745027102)]
        public virtual extern string Delegator { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027102)] get; }
        [DispId(1745027101)]
        public virtual extern DateTime DueDate { [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027101)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027101)] set; }
        [DispId(1745027100)]
        public virtual extern bool IsRecurring { [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027100)] get; }
        [DispId(1745027099)]
        public virtual extern int Ordinal { [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027099)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027099)] set; }
        [DispId(1745027098)]
        public virtual extern string Owner { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027098)] get; [param: In, MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027098)] set; }
        [DispId(1745027097)]
        public virtual extern OlTaskOwnership Ownership { [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027097)] get; }
        [DispId(1745027096)]
        public virtual extern int PercentComplete { [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027096)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027096)] set; }
        [DispId(1745027095)]
        public virtual extern Recipients Recipients { [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027095)] get; }
        [DispId(1745027094)]
        public virtual extern DateTime ReminderTime { [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027094)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027094)] set; }
        [DispId(1745027093)]
        public virtual extern bool ReminderSet { [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027093)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027093)] set; }
        [DispId(1745027092)]
        public virtual extern bool ReminderOverrideDefault { [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027092)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027092)] set; }
        [DispId(1745027091)]
        public virtual extern bool ReminderPlaySound { [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027091)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027091)] set; }
        [DispId(1745027090)]
        public virtual extern string ReminderSoundFile { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027090)] get; [param: In, MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027090)] set; }
        [DispId(1745027089)]
        public virtual extern OlTaskResponse ResponseState { [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027089)] get; }
        [DispId(1745027088)]
        public virtual extern string Role { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027088)] get; [param: In, MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027088)] set; }
        [DispId(1745027087)]
        public virtual extern string SchedulePlusPriority { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027087)] get; [param: In, MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027087)] set; }
        [DispId(1745027086)]
        public virtual extern DateTime StartDate { [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027086)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027086)] set; }
        [DispId(1745027085)]
        public virtual extern OlTaskStatus Status { [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027085)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027085)] set; }
        [DispId(1745027084)]
        public virtual extern string StatusOnCompletionRecipients { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027084)] get; [param: In, MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027084)] set; }
        [DispId(1745027083)]
        public virtual extern string StatusUpdateRecipients { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027083)] get; [param: In, MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027083)] set; }
        [DispId(1745027082)]
        public virtual extern bool TeamTask { [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027082)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027082)] set; }
        [DispId(1745027081)]
        public virtual extern int TotalWork { [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027081)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027081)] set; }
        [DispId(1745027080)]
        public virtual extern DateTime RecurrenceRangeEnd { [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027080)] get; }
        [DispId(1745027079)]
        public virtual extern Links Links { [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027079)] get; }
        [DispId(1745027078)]
        public virtual extern OlDownloadState DownloadState { [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027078)] get; }
        [DispId(1745027077)]
        public virtual extern ItemProperties ItemProperties { [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027077)] get; }
        [DispId(1745027076)]
        public virtual extern int InternetCodepage { [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027076)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027076)] set; }
        [DispId(1745027075)]
        public virtual extern OlRemoteStatus MarkForDownload { [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027075)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027075)] set; }
        [DispId(1745027074)]
        public virtual extern bool IsConflict { [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027074)] get; }
        [DispId(1745027073)]
        public virtual extern bool AutoResolvedWinner { [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027073)] get; }
        [DispId(1745027072)]
        public virtual extern Conflicts Conflicts { [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027072)] get; }
        [DispId(1745027161)]
        public virtual extern VBA.Collection CategoriesCollection { [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027161)] get; }
    }
}
