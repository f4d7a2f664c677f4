namespace MOM
{
    using System;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Coclass interface of PostItemClass: its default interface, with the same IID as _PostItem,
    /// so that new PostItem() creates the class.
    /// </summary>
    [ComImport, Guid("A4D9BEBA-08B3-5179-AEE0-B538E63D7C7C"), CoClass(typeof(PostItemClass))]
    public interface PostItem : _PostItem
    {
    }

    /// <summary>
    /// Default interface of PostItemClass. Its members are those of PostItem___v0, which this
    /// version keeps unchanged.
    /// </summary>
    [ComImport, Guid("A4D9BEBA-08B3-5179-AEE0-B538E63D7C7C"), TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable), DefaultMember("Subject")]
    public interface _PostItem : PostItem___v0
    {
    }

    [ComVisible(false)]
    public delegate void __PostItem_CustomActionEventHandler([In][Out][MarshalAs(UnmanagedType.IDispatch)] ref object Action, [In][Out][MarshalAs(UnmanagedType.IDispatch)] ref object Response, [In][Out] ref bool Cancel);

    [ComVisible(false)]
    public delegate void __PostItem_CustomPropertyChangeEventHandler([In][Out][MarshalAs(UnmanagedType.BStr)] ref string Name);

    [ComVisible(false)]
    public delegate void __PostItem_ForwardEventHandler([In][Out][MarshalAs(UnmanagedType.IDispatch)] ref object Forward, [In][Out] ref bool Cancel);

    [ComVisible(false)]
    public delegate void __PostItem_PropertyChangeEventHandler([In][Out][MarshalAs(UnmanagedType.BStr)] ref string Name);

    [ComVisible(false)]
    public delegate void __PostItem_ReplyEventHandler([In][Out][MarshalAs(UnmanagedType.IDispatch)] ref object Response, [In][Out] ref bool Cancel);

    [ComVisible(false)]
    public delegate void __PostItem_ReplyAllEventHandler([In][Out][MarshalAs(UnmanagedType.IDispatch)] ref object Response, [In][Out] ref bool Cancel);

    [ComVisible(false)]
    public delegate void __PostItem_AttachmentAddEventHandler([In][Out][MarshalAs(UnmanagedType.Interface)] ref Attachment Attachment);

    [ComVisible(false)]
    public delegate void __PostItem_AttachmentReadEventHandler([In][Out][MarshalAs(UnmanagedType.Interface)] ref Attachment Attachment);

    [ComVisible(false)]
    public delegate void __PostItem_BeforeAttachmentSaveEventHandler([In][Out][MarshalAs(UnmanagedType.Interface)] ref Attachment Attachment, [In][Out] ref bool Cancel);

    [ComVisible(false)]
    public delegate void __PostItem_BeforeDeleteEventHandler([In][Out][MarshalAs(UnmanagedType.IDispatch)] ref object Item, [In][Out] ref bool Cancel);

    public partial class PostItemClass
    {
        // The properties of PostItem___v0, which _PostItem extends.
        [DispId(1073938478)]
        public virtual extern Redemption.RDOMail m_varRDOmail { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1073938478)] [return: MarshalAs(UnmanagedType.Interface)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1073938478)] [param: In] [param: MarshalAs(UnmanagedType.Interface)] set; }
        [DispId(1745027116)]
        public virtual extern Application Application { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027116)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        [DispId(1745027115)]
        public virtual extern OlObjectClass Class { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027115)] get; }
        [DispId(1745027114)]
        public virtual extern NameSpace Session { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027114)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        [DispId(1745027113)]
        public virtual extern object Parent { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027113)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
        [DispId(1745027112)]
        public virtual extern Actions Actions { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027112)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        [DispId(1745027111)]
        public virtual extern Attachments Attachments { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027111)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        [DispId(1745027110)]
        public virtual extern string BillingInformation { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027110)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027110)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(1745027109)]
        public virtual extern string Body { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027109)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027109)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(1745027108)]
        public virtual extern string Categories { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027108)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027108)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(1745027107)]
        public virtual extern string Companies { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027107)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027107)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(1745027106)]
        public virtual extern string ConversationIndex { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027106)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(1745027105)]
        public virtual extern string ConversationTopic { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027105)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(1745027104)]
        public virtual extern DateTime CreationTime { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027104)] get; }
        [DispId(1745027103)]
        public virtual extern string EntryID { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027103)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(1745027102)]
        public virtual extern FormDescription FormDescription { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027102)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        [DispId(1745027101)]
        public virtual extern object GetInspector { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027101)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
        [DispId(1745027100)]
        public virtual extern OlImportance Importance { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027100)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027100)] [param: In] set; }
        [DispId(1745027099)]
        public virtual extern DateTime LastModificationTime { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027099)] get; }
        [DispId(1745027098)]
        public virtual extern object MAPIOBJECT { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027098)] [return: MarshalAs(UnmanagedType.Struct)] get; }
        [DispId(1745027097)]
        public virtual extern string MessageClass { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027097)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027097)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(1745027096)]
        public virtual extern string Mileage { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027096)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027096)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(1745027095)]
        public virtual extern bool NoAging { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027095)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027095)] [param: In] set; }
        [DispId(1745027094)]
        public virtual extern int OutlookInternalVersion { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027094)] get; }
        [DispId(1745027093)]
        public virtual extern string OutlookVersion { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027093)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(1745027092)]
        public virtual extern bool Saved { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027092)] get; }
        [DispId(1745027091)]
        public virtual extern OlSensitivity Sensitivity { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027091)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027091)] [param: In] set; }
        [DispId(1745027090)]
        public virtual extern int Size { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027090)] get; }
        [DispId(0)]
        public virtual extern string Subject { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(1745027089)]
        public virtual extern bool UnRead { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027089)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027089)] [param: In] set; }
        [DispId(1745027088)]
        public virtual extern UserProperties UserProperties { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027088)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        [DispId(1745027087)]
        public virtual extern DateTime ExpiryTime { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027087)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027087)] [param: In] set; }
        [DispId(1745027086)]
        public virtual extern string HTMLBody { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027086)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027086)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(1745027085)]
        public virtual extern DateTime ReceivedTime { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027085)] get; }
        [DispId(1745027084)]
        public virtual extern string SenderName { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027084)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(1745027083)]
        public virtual extern DateTime SentOn { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027083)] get; }
        [DispId(1745027082)]
        public virtual extern Links Links { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027082)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        [DispId(1745027081)]
        public virtual extern ItemProperties ItemProperties { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027081)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        [DispId(1745027080)]
        public virtual extern OlBodyFormat BodyFormat { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027080)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027080)] [param: In] set; }
        [DispId(1745027079)]
        public virtual extern OlDownloadState DownloadState { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027079)] get; }
        [DispId(1745027078)]
        public virtual extern int InternetCodepage { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027078)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027078)] [param: In] set; }
        [DispId(1745027077)]
        public virtual extern OlRemoteStatus MarkForDownload { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027077)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027077)] [param: In] set; }
        [DispId(1745027076)]
        public virtual extern bool IsConflict { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027076)] get; }
        [DispId(1745027075)]
        public virtual extern bool AutoResolvedWinner { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027075)] get; }
        [DispId(1745027074)]
        public virtual extern Conflicts Conflicts { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027074)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        [DispId(1745027073)]
        public virtual extern string SenderEmailAddress { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027073)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(1745027072)]
        public virtual extern string SenderEmailType { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027072)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(1745027135)]
        public virtual extern VBA.Collection CategoriesCollection { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027135)] [return: MarshalAs(UnmanagedType.Interface)] get; }
    }
}
