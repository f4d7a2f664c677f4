namespace MOM
{
    using System;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Coclass interface of MailItemClass: its default interface and event interface, with the same
    /// IID as _MailItem, so that new MailItem() creates the class.
    /// </summary>
    [ComImport, Guid("1D14A0CE-2E8D-4728-BE5E-ED251A3AABD2"), CoClass(typeof(MailItemClass))]
    public interface MailItem : _MailItem, __MailItem_Event
    {
    }

    /// <summary>
    /// Event side of the __MailItem source interface, empty like __PostItem_Event: nothing here
    /// subscribes to these events; __MailItem_EventProvider and the sink helper keep the plumbing.
    /// </summary>
    [ComVisible(false), TypeLibType(TypeLibTypeFlags.FHidden)]
    public interface __MailItem_Event
    {
    }

    [ComVisible(false)]
    public delegate void __MailItem_CustomActionEventHandler([In] [Out] [MarshalAs(UnmanagedType.IDispatch)] ref object Action, [In] [Out] [MarshalAs(UnmanagedType.IDispatch)] ref object Response, [In] [Out] ref bool Cancel);

    [ComVisible(false)]
    public delegate void __MailItem_CustomPropertyChangeEventHandler([In] [Out] [MarshalAs(UnmanagedType.BStr)] ref string Name);

    [ComVisible(false)]
    public delegate void __MailItem_ForwardEventHandler([In] [Out] [MarshalAs(UnmanagedType.IDispatch)] ref object Forward, [In] [Out] ref bool Cancel);

    [ComVisible(false)]
    public delegate void __MailItem_PropertyChangeEventHandler([In] [Out] [MarshalAs(UnmanagedType.BStr)] ref string Name);

    [ComVisible(false)]
    public delegate void __MailItem_ReplyEventHandler([In] [Out] [MarshalAs(UnmanagedType.IDispatch)] ref object Response, [In] [Out] ref bool Cancel);

    [ComVisible(false)]
    public delegate void __MailItem_ReplyAllEventHandler([In] [Out] [MarshalAs(UnmanagedType.IDispatch)] ref object Response, [In] [Out] ref bool Cancel);

    [ComVisible(false)]
    public delegate void __MailItem_AttachmentAddEventHandler([In] [Out] [MarshalAs(UnmanagedType.Interface)] ref MOM.Attachment Attachment);

    [ComVisible(false)]
    public delegate void __MailItem_AttachmentReadEventHandler([In] [Out] [MarshalAs(UnmanagedType.Interface)] ref MOM.Attachment Attachment);

    [ComVisible(false)]
    public delegate void __MailItem_BeforeAttachmentSaveEventHandler([In] [Out] [MarshalAs(UnmanagedType.Interface)] ref MOM.Attachment Attachment, [In] [Out] ref bool Cancel);

    [ComVisible(false)]
    public delegate void __MailItem_BeforeDeleteEventHandler([In] [Out] [MarshalAs(UnmanagedType.IDispatch)] ref object Item, [In] [Out] ref bool Cancel);

    public partial class MailItemClass
    {
        // The properties of MailItem___v1, which _MailItem extends.
        [DispId(1073938516)]
        public virtual extern Redemption.RDOMail m_varRDOmail { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1073938516)] [return: MarshalAs(UnmanagedType.Interface)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1073938516)] [param: In] [param: MarshalAs(UnmanagedType.Interface)] set; }
        [DispId(1745027155)]
        public virtual extern Application Application { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027155)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        [DispId(1745027154)]
        public virtual extern OlObjectClass Class { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027154)] get; }
        [DispId(1745027153)]
        public virtual extern NameSpace Session { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027153)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        [DispId(1745027152)]
        public virtual extern object Parent { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027152)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
        [DispId(1745027151)]
        public virtual extern Actions Actions { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027151)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        [DispId(1745027150)]
        public virtual extern Attachments Attachments { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027150)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        [DispId(1745027149)]
        public virtual extern string BillingInformation { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027149)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027149)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(1745027148)]
        public virtual extern string Body { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027148)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027148)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(1745027147)]
        public virtual extern string Categories { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027147)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027147)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(1745027146)]
        public virtual extern string Companies { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027146)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027146)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(1745027145)]
        public virtual extern string ConversationIndex { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027145)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(1745027144)]
        public virtual extern string ConversationTopic { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027144)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(1745027143)]
        public virtual extern DateTime CreationTime { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027143)] get; }
        [DispId(1745027142)]
        public virtual extern string EntryID { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027142)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(1745027141)]
        public virtual extern FormDescription FormDescription { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027141)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        [DispId(1745027140)]
        public virtual extern object GetInspector { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027140)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
        [DispId(1745027139)]
        public virtual extern OlImportance Importance { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027139)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027139)] [param: In] set; }
        [DispId(1745027138)]
        public virtual extern DateTime LastModificationTime { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027138)] get; }
        [DispId(1745027137)]
        public virtual extern object MAPIOBJECT { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027137)] [return: MarshalAs(UnmanagedType.Struct)] get; }
        [DispId(1745027136)]
        public virtual extern string MessageClass { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027136)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027136)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(1745027135)]
        public virtual extern string Mileage { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027135)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027135)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(1745027134)]
        public virtual extern bool NoAging { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027134)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027134)] [param: In] set; }
        [DispId(1745027133)]
        public virtual extern int OutlookInternalVersion { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027133)] get; }
        [DispId(1745027132)]
        public virtual extern string OutlookVersion { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027132)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(1745027131)]
        public virtual extern bool Saved { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027131)] get; }
        [DispId(1745027130)]
        public virtual extern OlSensitivity Sensitivity { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027130)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027130)] [param: In] set; }
        [DispId(1745027129)]
        public virtual extern int Size { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027129)] get; }
        [DispId(0)]
        public virtual extern string Subject { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(1745027128)]
        public virtual extern bool UnRead { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027128)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027128)] [param: In] set; }
        [DispId(1745027127)]
        public virtual extern UserProperties UserProperties { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027127)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        [DispId(1745027126)]
        public virtual extern bool AlternateRecipientAllowed { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027126)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027126)] [param: In] set; }
        [DispId(1745027125)]
        public virtual extern bool AutoForwarded { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027125)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027125)] [param: In] set; }
        [DispId(1745027124)]
        public virtual extern string BCC { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027124)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027124)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(1745027123)]
        public virtual extern string CC { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027123)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027123)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(1745027122)]
        public virtual extern DateTime DeferredDeliveryTime { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027122)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027122)] [param: In] set; }
        [DispId(1745027121)]
        public virtual extern bool DeleteAfterSubmit { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027121)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027121)] [param: In] set; }
        [DispId(1745027120)]
        public virtual extern DateTime ExpiryTime { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027120)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027120)] [param: In] set; }
        [DispId(1745027119)]
        public virtual extern DateTime FlagDueBy { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027119)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027119)] [param: In] set; }
        [DispId(1745027118)]
        public virtual extern string FlagRequest { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027118)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027118)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(1745027117)]
        public virtual extern OlFlagStatus FlagStatus { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027117)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027117)] [param: In] set; }
        [DispId(1745027116)]
        public virtual extern string HTMLBody { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027116)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027116)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(1745027115)]
        public virtual extern bool OriginatorDeliveryReportRequested { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027115)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027115)] [param: In] set; }
        [DispId(1745027114)]
        public virtual extern bool ReadReceiptRequested { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027114)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027114)] [param: In] set; }
        [DispId(1745027113)]
        public virtual extern string ReceivedByEntryID { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027113)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(1745027112)]
        public virtual extern string ReceivedByName { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027112)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(1745027111)]
        public virtual extern string ReceivedOnBehalfOfEntryID { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027111)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(1745027110)]
        public virtual extern string ReceivedOnBehalfOfName { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027110)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(1745027109)]
        public virtual extern DateTime ReceivedTime { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027109)] get; }
        [DispId(1745027108)]
        public virtual extern bool RecipientReassignmentProhibited { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027108)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027108)] [param: In] set; }
        [DispId(1745027107)]
        public virtual extern Recipients Recipients { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027107)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        [DispId(1745027106)]
        public virtual extern bool ReminderSet { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027106)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027106)] [param: In] set; }
        [DispId(1745027105)]
        public virtual extern bool ReminderOverrideDefault { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027105)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027105)] [param: In] set; }
        [DispId(1745027104)]
        public virtual extern bool ReminderPlaySound { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027104)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027104)] [param: In] set; }
        [DispId(1745027103)]
        public virtual extern string ReminderSoundFile { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027103)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027103)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(1745027102)]
        public virtual extern DateTime ReminderTime { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027102)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027102)] [param: In] set; }
        [DispId(1745027101)]
        public virtual extern OlRemoteStatus RemoteStatus { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027101)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027101)] [param: In] set; }
        [DispId(1745027100)]
        public virtual extern string ReplyRecipientNames { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027100)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(1745027099)]
        public virtual extern Recipients ReplyRecipients { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027099)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        [DispId(1745027098)]
        public virtual extern string RTFBody { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027098)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027098)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(1745027096)]
        public virtual extern string SenderName { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027096)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(1745027095)]
        public virtual extern bool Sent { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027095)] get; }
        [DispId(1745027094)]
        public virtual extern DateTime SentOn { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027094)] get; }
        [DispId(1745027093)]
        public virtual extern string SentOnBehalfOfName { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027093)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027093)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(1745027092)]
        public virtual extern bool Submitted { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027092)] get; }
        [DispId(1745027091)]
        public virtual extern string momTo { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027091)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027091)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(1745027090)]
        public virtual extern string VotingOptions { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027090)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027090)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(1745027089)]
        public virtual extern string VotingResponse { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027089)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027089)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(1745027088)]
        public virtual extern Links Links { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027088)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        [DispId(1745027087)]
        public virtual extern ItemProperties ItemProperties { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027087)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        [DispId(1745027086)]
        public virtual extern OlBodyFormat BodyFormat { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027086)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027086)] [param: In] set; }
        [DispId(1745027085)]
        public virtual extern OlDownloadState DownloadState { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027085)] get; }
        [DispId(1745027084)]
        public virtual extern int InternetCodepage { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027084)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027084)] [param: In] set; }
        [DispId(1745027083)]
        public virtual extern OlRemoteStatus MarkForDownload { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027083)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027083)] [param: In] set; }
        [DispId(1745027082)]
        public virtual extern bool IsConflict { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027082)] get; }
        [DispId(1745027081)]
        public virtual extern bool IsIPFax { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027081)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027081)] [param: In] set; }
        [DispId(1745027080)]
        public virtual extern OlFlagIcon FlagIcon { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027080)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027080)] [param: In] set; }
        [DispId(1745027079)]
        public virtual extern bool HasCoverSheet { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027079)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027079)] [param: In] set; }
        [DispId(1745027078)]
        public virtual extern bool AutoResolvedWinner { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027078)] get; }
        [DispId(1745027077)]
        public virtual extern Conflicts Conflicts { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027077)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        [DispId(1745027076)]
        public virtual extern string SenderEmailAddress { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027076)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(1745027075)]
        public virtual extern string SenderEmailType { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027075)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(1745027074)]
        public virtual extern bool EnableSharedAttachments { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027074)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027074)] [param: In] set; }
        [DispId(1745027073)]
        public virtual extern OlPermission Permission { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027073)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027073)] [param: In] set; }
        [DispId(1745027072)]
        public virtual extern OlPermissionService PermissionService { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027072)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027072)] [param: In] set; }
        [DispId(1745027173)]
        public virtual extern VBA.Collection CategoriesCollection { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027173)] [return: MarshalAs(UnmanagedType.Interface)] get; }
    }
}
