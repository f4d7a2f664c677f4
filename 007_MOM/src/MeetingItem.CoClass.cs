namespace MOM
{
    using System;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Coclass interface of MeetingItemClass: its default interface and event interface, with the
    /// same IID as _MeetingItem, so that new MeetingItem() creates the class.
    /// </summary>
    [ComImport, Guid("8582AFB1-ADD6-5073-8EF3-03CAAFD7C55F"), CoClass(typeof(MeetingItemClass))]
    public interface MeetingItem : _MeetingItem, __MeetingItem_Event
    {
    }

    /// <summary>
    /// Default interface of MeetingItemClass. Its members are those of MeetingItem___v0, which this
    /// version keeps unchanged.
    /// </summary>
    [ComImport, Guid("8582AFB1-ADD6-5073-8EF3-03CAAFD7C55F"), TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable), DefaultMember("Subject")]
    public interface _MeetingItem : MeetingItem___v0
    {
    }

    /// <summary>
    /// Event side of the __MeetingItem source interface, empty like __PostItem_Event: nothing here
    /// subscribes to these events; __MeetingItem_EventProvider and the sink helper keep the plumbing.
    /// </summary>
    [ComVisible(false), TypeLibType(TypeLibTypeFlags.FHidden)]
    public interface __MeetingItem_Event
    {
    }

    [ComVisible(false)]
    public delegate void __MeetingItem_CustomActionEventHandler([In] [Out] [MarshalAs(UnmanagedType.IDispatch)] ref object Action, [In] [Out] [MarshalAs(UnmanagedType.IDispatch)] ref object Response, [In] [Out] ref bool Cancel);

    [ComVisible(false)]
    public delegate void __MeetingItem_CustomPropertyChangeEventHandler([In] [Out] [MarshalAs(UnmanagedType.BStr)] ref string Name);

    [ComVisible(false)]
    public delegate void __MeetingItem_ForwardEventHandler([In] [Out] [MarshalAs(UnmanagedType.IDispatch)] ref object Forward, [In] [Out] ref bool Cancel);

    [ComVisible(false)]
    public delegate void __MeetingItem_PropertyChangeEventHandler([In] [Out] [MarshalAs(UnmanagedType.BStr)] ref string Name);

    [ComVisible(false)]
    public delegate void __MeetingItem_ReplyEventHandler([In] [Out] [MarshalAs(UnmanagedType.IDispatch)] ref object Response, [In] [Out] ref bool Cancel);

    [ComVisible(false)]
    public delegate void __MeetingItem_ReplyAllEventHandler([In] [Out] [MarshalAs(UnmanagedType.IDispatch)] ref object Response, [In] [Out] ref bool Cancel);

    [ComVisible(false)]
    public delegate void __MeetingItem_AttachmentAddEventHandler([In] [Out] [MarshalAs(UnmanagedType.Interface)] ref MOM.Attachment Attachment);

    [ComVisible(false)]
    public delegate void __MeetingItem_AttachmentReadEventHandler([In] [Out] [MarshalAs(UnmanagedType.Interface)] ref MOM.Attachment Attachment);

    [ComVisible(false)]
    public delegate void __MeetingItem_BeforeAttachmentSaveEventHandler([In] [Out] [MarshalAs(UnmanagedType.Interface)] ref MOM.Attachment Attachment, [In] [Out] ref bool Cancel);

    [ComVisible(false)]
    public delegate void __MeetingItem_BeforeDeleteEventHandler([In] [Out] [MarshalAs(UnmanagedType.IDispatch)] ref object Item, [In] [Out] ref bool Cancel);

    public partial class MeetingItemClass
    {
        // The properties of MeetingItem___v0, which _MeetingItem extends.
        [DispId(1073938491)]
        public virtual extern Redemption.RDOMail m_varRDOmail { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1073938491)] [return: MarshalAs(UnmanagedType.Interface)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1073938491)] [param: In] [param: MarshalAs(UnmanagedType.Interface)] set; }
        [DispId(1745027129)]
        public virtual extern Application Application { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027129)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        [DispId(1745027128)]
        public virtual extern OlObjectClass Class { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027128)] get; }
        [DispId(1745027127)]
        public virtual extern NameSpace Session { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027127)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        [DispId(1745027126)]
        public virtual extern object Parent { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027126)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
        [DispId(1745027125)]
        public virtual extern Actions Actions { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027125)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        [DispId(1745027124)]
        public virtual extern Attachments Attachments { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027124)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        [DispId(1745027123)]
        public virtual extern string BillingInformation { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027123)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027123)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(1745027122)]
        public virtual extern string Body { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027122)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027122)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(1745027121)]
        public virtual extern string Categories { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027121)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027121)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(1745027120)]
        public virtual extern string Companies { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027120)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027120)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(1745027119)]
        public virtual extern string ConversationIndex { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027119)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(1745027118)]
        public virtual extern string ConversationTopic { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027118)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(1745027117)]
        public virtual extern DateTime CreationTime { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027117)] get; }
        [DispId(1745027116)]
        public virtual extern string EntryID { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027116)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(1745027115)]
        public virtual extern FormDescription FormDescription { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027115)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        [DispId(1745027114)]
        public virtual extern object GetInspector { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027114)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
        [DispId(1745027113)]
        public virtual extern OlImportance Importance { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027113)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027113)] [param: In] set; }
        [DispId(1745027112)]
        public virtual extern DateTime LastModificationTime { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027112)] get; }
        [DispId(1745027111)]
        public virtual extern object MAPIOBJECT { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027111)] [return: MarshalAs(UnmanagedType.Struct)] get; }
        [DispId(1745027110)]
        public virtual extern string MessageClass { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027110)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027110)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(1745027109)]
        public virtual extern string Mileage { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027109)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027109)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(1745027108)]
        public virtual extern bool NoAging { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027108)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027108)] [param: In] set; }
        [DispId(1745027107)]
        public virtual extern int OutlookInternalVersion { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027107)] get; }
        [DispId(1745027106)]
        public virtual extern string OutlookVersion { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027106)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(1745027105)]
        public virtual extern bool Saved { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027105)] get; }
        [DispId(1745027104)]
        public virtual extern OlSensitivity Sensitivity { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027104)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027104)] [param: In] set; }
        [DispId(1745027103)]
        public virtual extern int Size { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027103)] get; }
        [DispId(0)]
        public virtual extern string Subject { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(1745027102)]
        public virtual extern bool UnRead { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027102)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027102)] [param: In] set; }
        [DispId(1745027101)]
        public virtual extern UserProperties UserProperties { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027101)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        [DispId(1745027100)]
        public virtual extern bool AutoForwarded { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027100)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027100)] [param: In] set; }
        [DispId(1745027099)]
        public virtual extern DateTime DeferredDeliveryTime { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027099)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027099)] [param: In] set; }
        [DispId(1745027098)]
        public virtual extern bool DeleteAfterSubmit { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027098)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027098)] [param: In] set; }
        [DispId(1745027097)]
        public virtual extern DateTime ExpiryTime { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027097)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027097)] [param: In] set; }
        [DispId(1745027096)]
        public virtual extern DateTime FlagDueBy { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027096)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027096)] [param: In] set; }
        [DispId(1745027095)]
        public virtual extern string FlagRequest { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027095)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027095)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(1745027094)]
        public virtual extern OlFlagStatus FlagStatus { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027094)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027094)] [param: In] set; }
        [DispId(1745027093)]
        public virtual extern bool OriginatorDeliveryReportRequested { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027093)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027093)] [param: In] set; }
        [DispId(1745027092)]
        public virtual extern DateTime ReceivedTime { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027092)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027092)] [param: In] set; }
        [DispId(1745027091)]
        public virtual extern Recipients Recipients { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027091)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        [DispId(1745027090)]
        public virtual extern bool ReminderSet { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027090)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027090)] [param: In] set; }
        [DispId(1745027089)]
        public virtual extern DateTime ReminderTime { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027089)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027089)] [param: In] set; }
        [DispId(1745027088)]
        public virtual extern Recipients ReplyRecipients { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027088)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        [DispId(1745027086)]
        public virtual extern string SenderName { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027086)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(1745027085)]
        public virtual extern bool Sent { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027085)] get; }
        [DispId(1745027084)]
        public virtual extern DateTime SentOn { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027084)] get; }
        [DispId(1745027083)]
        public virtual extern bool Submitted { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027083)] get; }
        [DispId(1745027082)]
        public virtual extern Links Links { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027082)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        [DispId(1745027081)]
        public virtual extern OlDownloadState DownloadState { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027081)] get; }
        [DispId(1745027080)]
        public virtual extern ItemProperties ItemProperties { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027080)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        [DispId(1745027079)]
        public virtual extern OlRemoteStatus MarkForDownload { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027079)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027079)] [param: In] set; }
        [DispId(1745027078)]
        public virtual extern bool IsConflict { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027078)] get; }
        [DispId(1745027077)]
        public virtual extern string MeetingWorkspaceURL { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027077)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(1745027076)]
        public virtual extern OlFlagIcon FlagIcon { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027076)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027076)] [param: In] set; }
        [DispId(1745027075)]
        public virtual extern bool AutoResolvedWinner { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027075)] get; }
        [DispId(1745027074)]
        public virtual extern Conflicts Conflicts { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027074)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        [DispId(1745027073)]
        public virtual extern string SenderEmailAddress { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027073)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(1745027072)]
        public virtual extern string SenderEmailType { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027072)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(1745027148)]
        public virtual extern VBA.Collection CategoriesCollection { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027148)] [return: MarshalAs(UnmanagedType.Interface)] get; }
    }
}
