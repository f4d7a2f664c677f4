namespace MOM
{
    using System;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Coclass interface of DocumentItemClass: its default interface and event interface, with the
    /// same IID as _DocumentItem, so that new DocumentItem() creates the class.
    /// </summary>
    [ComImport, Guid("F3B93FE1-D227-4F30-B504-C1C6D6F00763"), CoClass(typeof(DocumentItemClass))]
    public interface DocumentItem : _DocumentItem, __DocumentItem_Event
    {
    }

    /// <summary>
    /// Event side of the __DocumentItem source interface, empty like __PostItem_Event: nothing here
    /// subscribes to these events; __DocumentItem_EventProvider and the sink helper keep the plumbing.
    /// </summary>
    [ComVisible(false), TypeLibType(TypeLibTypeFlags.FHidden)]
    public interface __DocumentItem_Event
    {
    }

    [ComVisible(false)]
    public delegate void __DocumentItem_CustomActionEventHandler([In, Out, MarshalAs(UnmanagedType.IDispatch)] ref object Action, [In, Out, MarshalAs(UnmanagedType.IDispatch)] ref object Response, [In, Out] ref bool Cancel);

    [ComVisible(false)]
    public delegate void __DocumentItem_CustomPropertyChangeEventHandler([In, Out, MarshalAs(UnmanagedType.BStr)] ref string Name);

    [ComVisible(false)]
    public delegate void __DocumentItem_ForwardEventHandler([In, Out, MarshalAs(UnmanagedType.IDispatch)] ref object Forward, [In, Out] ref bool Cancel);

    [ComVisible(false)]
    public delegate void __DocumentItem_PropertyChangeEventHandler([In, Out, MarshalAs(UnmanagedType.BStr)] ref string Name);

    [ComVisible(false)]
    public delegate void __DocumentItem_ReplyEventHandler([In, Out, MarshalAs(UnmanagedType.IDispatch)] ref object Response, [In, Out] ref bool Cancel);

    [ComVisible(false)]
    public delegate void __DocumentItem_ReplyAllEventHandler([In, Out, MarshalAs(UnmanagedType.IDispatch)] ref object Response, [In, Out] ref bool Cancel);

    [ComVisible(false)]
    public delegate void __DocumentItem_AttachmentAddEventHandler([In, Out, MarshalAs(UnmanagedType.Interface)] ref Attachment Attachment);

    [ComVisible(false)]
    public delegate void __DocumentItem_AttachmentReadEventHandler([In, Out, MarshalAs(UnmanagedType.Interface)] ref Attachment Attachment);

    [ComVisible(false)]
    public delegate void __DocumentItem_BeforeAttachmentSaveEventHandler([In, Out, MarshalAs(UnmanagedType.Interface)] ref Attachment Attachment, [In, Out] ref bool Cancel);

    [ComVisible(false)]
    public delegate void __DocumentItem_BeforeDeleteEventHandler([In, Out, MarshalAs(UnmanagedType.IDispatch)] ref object Item, [In, Out] ref bool Cancel);

    public partial class DocumentItemClass
    {
        // The properties of DocumentItem___v0, which _DocumentItem extends.
        [DispId(1073938469)]
        public virtual extern Redemption.RDOMail m_varRDOmail { [DispId(1073938469)] [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1073938469)] [param: MarshalAs(UnmanagedType.Interface)] [param: In] set; }
        [DispId(1745027107)]
        public virtual extern Application Application { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] [DispId(1745027107)] get; }
        [DispId(1745027106)]
        public virtual extern OlObjectClass Class { [DispId(1745027106)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(1745027105)]
        public virtual extern NameSpace Session { [DispId(1745027105)] [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        [DispId(1745027104)]
        public virtual extern object Parent { [DispId(1745027104)] [return: MarshalAs(UnmanagedType.IDispatch)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(1745027103)]
        public virtual extern Actions Actions { [return: MarshalAs(UnmanagedType.Interface)] [DispId(1745027103)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(1745027102)]
        public virtual extern Attachments Attachments { [DispId(1745027102)] [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(1745027101)]
        public virtual extern string BillingInformation { [return: MarshalAs(UnmanagedType.BStr)] [DispId(1745027101)] [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027101)] [param: MarshalAs(UnmanagedType.BStr)] [param: In] set; }
        [DispId(1745027100)]
        public virtual extern string Body { [DispId(1745027100)] [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027100)] [param: MarshalAs(UnmanagedType.BStr)] [param: In] set; }
        [DispId(1745027099)]
        public virtual extern string Categories { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027099)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027099)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(1745027098)]
        public virtual extern string Companies { [DispId(1745027098)] [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(1745027098)] [param: MarshalAs(UnmanagedType.BStr)] [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(1745027097)]
        public virtual extern string ConversationIndex { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] [DispId(1745027097)] get; }
        [DispId(1745027096)]
        public virtual extern string ConversationTopic { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027096)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(1745027095)]
        public virtual extern DateTime CreationTime { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027095)] get; }
        [DispId(1745027094)]
        public virtual extern string EntryID { [DispId(1745027094)] [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(1745027093)]
        public virtual extern FormDescription FormDescription { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] [DispId(1745027093)] get; }
        [DispId(1745027092)]
        public virtual extern object GetInspector { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.IDispatch)] [DispId(1745027092)] get; }
        [DispId(1745027091)]
        public virtual extern OlImportance Importance { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027091)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027091)] set; }
        [DispId(1745027090)]
        public virtual extern DateTime LastModificationTime { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027090)] get; }
        [DispId(1745027089)]
        public virtual extern object MAPIOBJECT { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)] [DispId(1745027089)] get; }
        [DispId(1745027088)]
        public virtual extern string MessageClass { [return: MarshalAs(UnmanagedType.BStr)] [DispId(1745027088)] [MethodImpl(MethodImplOptions.InternalCall)] get; [param: MarshalAs(UnmanagedType.BStr)] [param: In] [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027088)] set; }
        [DispId(1745027087)]
        public virtual extern string Mileage { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027087)] get; [DispId(1745027087)] [param: MarshalAs(UnmanagedType.BStr)] [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(1745027086)]
        public virtual extern bool NoAging { [DispId(1745027086)] [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [DispId(1745027086)] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(1745027085)]
        public virtual extern int OutlookInternalVersion { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027085)] get; }
        [DispId(1745027084)]
        public virtual extern string OutlookVersion { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027084)] get; }
        [DispId(1745027083)]
        public virtual extern bool Saved { [DispId(1745027083)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(1745027082)]
        public virtual extern OlSensitivity Sensitivity { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027082)] get; [param: In] [DispId(1745027082)] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(1745027081)]
        public virtual extern int Size { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027081)] get; }
        [DispId(0)]
        public virtual extern string Subject { [DispId(0)] [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(0)] [param: MarshalAs(UnmanagedType.BStr)] [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(1745027080)]
        public virtual extern bool UnRead { [DispId(1745027080)] [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [DispId(1745027080)] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(1745027079)]
        public virtual extern UserProperties UserProperties { [DispId(1745027079)] [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(1745027078)]
        public virtual extern Links Links { [DispId(1745027078)] [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        [DispId(1745027077)]
        public virtual extern OlDownloadState DownloadState { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027077)] get; }
        [DispId(1745027076)]
        public virtual extern ItemProperties ItemProperties { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027076)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        [DispId(1745027075)]
        public virtual extern OlRemoteStatus MarkForDownload { [DispId(1745027075)] [MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(1745027075)] [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(1745027074)]
        public virtual extern bool IsConflict { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027074)] get; }
        [DispId(1745027073)]
        public virtual extern bool AutoResolvedWinner { [DispId(1745027073)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(1745027072)]
        public virtual extern Conflicts Conflicts { [DispId(1745027072)] [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(1745027121)]
        public virtual extern VBA.Collection CategoriesCollection { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] [DispId(1745027121)] get; }
    }
}
