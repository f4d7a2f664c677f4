namespace MOM
{
    using System;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Coclass interface of DistListItemClass: its default interface and event interface, with the
    /// same IID as _DistListItem, so that new DistListItem() creates the class.
    /// </summary>
    [ComImport, Guid("0D9190BB-DBB8-4FAB-AB1B-BEBC0EE13748"), CoClass(typeof(DistListItemClass))]
    public interface DistListItem : _DistListItem, __DistListItem_Event
    {
    }

    /// <summary>
    /// Event side of the __DistListItem source interface, empty like __PostItem_Event: nothing here
    /// subscribes to these events; __DistListItem_EventProvider and the sink helper keep the plumbing.
    /// </summary>
    [ComVisible(false), TypeLibType(TypeLibTypeFlags.FHidden)]
    public interface __DistListItem_Event
    {
    }

    [ComVisible(false)]
    public delegate void __DistListItem_CustomActionEventHandler([In] [Out] [MarshalAs(UnmanagedType.IDispatch)] ref object Action, [In] [Out] [MarshalAs(UnmanagedType.IDispatch)] ref object Response, [In] [Out] ref bool Cancel);

    [ComVisible(false)]
    public delegate void __DistListItem_CustomPropertyChangeEventHandler([In] [Out] [MarshalAs(UnmanagedType.BStr)] ref string Name);

    [ComVisible(false)]
    public delegate void __DistListItem_ForwardEventHandler([In] [Out] [MarshalAs(UnmanagedType.IDispatch)] ref object Forward, [In] [Out] ref bool Cancel);

    [ComVisible(false)]
    public delegate void __DistListItem_PropertyChangeEventHandler([In] [Out] [MarshalAs(UnmanagedType.BStr)] ref string Name);

    [ComVisible(false)]
    public delegate void __DistListItem_ReplyEventHandler([In] [Out] [MarshalAs(UnmanagedType.IDispatch)] ref object Response, [In] [Out] ref bool Cancel);

    [ComVisible(false)]
    public delegate void __DistListItem_ReplyAllEventHandler([In] [Out] [MarshalAs(UnmanagedType.IDispatch)] ref object Response, [In] [Out] ref bool Cancel);

    [ComVisible(false)]
    public delegate void __DistListItem_AttachmentAddEventHandler([In] [Out] [MarshalAs(UnmanagedType.Interface)] ref Attachment Attachment);

    [ComVisible(false)]
    public delegate void __DistListItem_AttachmentReadEventHandler([In] [Out] [MarshalAs(UnmanagedType.Interface)] ref Attachment Attachment);

    [ComVisible(false)]
    public delegate void __DistListItem_BeforeAttachmentSaveEventHandler([In] [Out] [MarshalAs(UnmanagedType.Interface)] ref Attachment Attachment, [In] [Out] ref bool Cancel);

    [ComVisible(false)]
    public delegate void __DistListItem_BeforeDeleteEventHandler([In] [Out] [MarshalAs(UnmanagedType.IDispatch)] ref object Item, [In] [Out] ref bool Cancel);

    public partial class DistListItemClass
    {
        // The properties of DistListItem___v0, which _DistListItem extends.
        [DispId(1073938474)]
        public virtual extern Redemption.RDOMail m_varRDOmail { [DispId(1073938474)] [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(1073938474)] [MethodImpl(MethodImplOptions.InternalCall)] [param: In] [param: MarshalAs(UnmanagedType.Interface)] set; }
        [DispId(1745027112)]
        public virtual extern MOM.Application Application { [DispId(1745027112)] [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(1745027111)]
        public virtual extern MOM.OlObjectClass Class { [DispId(1745027111)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(1745027110)]
        public virtual extern MOM.NameSpace Session { [DispId(1745027110)] [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(1745027109)]
        public virtual extern object Parent { [DispId(1745027109)] [return: MarshalAs(UnmanagedType.IDispatch)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(1745027108)]
        public virtual extern MOM.Actions Actions { [DispId(1745027108)] [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(1745027107)]
        public virtual extern MOM.Attachments Attachments { [DispId(1745027107)] [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(1745027106)]
        public virtual extern string BillingInformation { [DispId(1745027106)] [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(1745027106)] [MethodImpl(MethodImplOptions.InternalCall)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(1745027105)]
        public virtual extern string Body { [DispId(1745027105)] [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(1745027105)] [MethodImpl(MethodImplOptions.InternalCall)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(1745027104)]
        public virtual extern string Categories { [DispId(1745027104)] [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(1745027104)] [MethodImpl(MethodImplOptions.InternalCall)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(1745027103)]
        public virtual extern string Companies { [DispId(1745027103)] [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(1745027103)] [MethodImpl(MethodImplOptions.InternalCall)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(1745027102)]
        public virtual extern string ConversationIndex { [DispId(1745027102)] [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(1745027101)]
        public virtual extern string ConversationTopic { [DispId(1745027101)] [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(1745027100)]
        public virtual extern System.DateTime CreationTime { [DispId(1745027100)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(1745027099)]
        public virtual extern string EntryID { [DispId(1745027099)] [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(1745027098)]
        public virtual extern MOM.FormDescription FormDescription { [DispId(1745027098)] [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(1745027097)]
        public virtual extern object GetInspector { [DispId(1745027097)] [return: MarshalAs(UnmanagedType.IDispatch)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(1745027096)]
        public virtual extern MOM.OlImportance Importance { [DispId(1745027096)] [MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(1745027096)] [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }
        [DispId(1745027095)]
        public virtual extern System.DateTime LastModificationTime { [DispId(1745027095)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(1745027094)]
        public virtual extern object MAPIOBJECT { [DispId(1745027094)] [return: MarshalAs(UnmanagedType.Struct)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(1745027093)]
        public virtual extern string MessageClass { [DispId(1745027093)] [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(1745027093)] [MethodImpl(MethodImplOptions.InternalCall)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(1745027092)]
        public virtual extern string Mileage { [DispId(1745027092)] [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(1745027092)] [MethodImpl(MethodImplOptions.InternalCall)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(1745027091)]
        public virtual extern bool NoAging { [DispId(1745027091)] [MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(1745027091)] [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }
        [DispId(1745027090)]
        public virtual extern int OutlookInternalVersion { [DispId(1745027090)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(1745027089)]
        public virtual extern string OutlookVersion { [DispId(1745027089)] [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(1745027088)]
        public virtual extern bool Saved { [DispId(1745027088)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(1745027087)]
        public virtual extern MOM.OlSensitivity Sensitivity { [DispId(1745027087)] [MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(1745027087)] [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }
        [DispId(1745027086)]
        public virtual extern int Size { [DispId(1745027086)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(0)]
        public virtual extern string Subject { [DispId(0)] [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(0)] [MethodImpl(MethodImplOptions.InternalCall)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(1745027085)]
        public virtual extern bool UnRead { [DispId(1745027085)] [MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(1745027085)] [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }
        [DispId(1745027084)]
        public virtual extern MOM.UserProperties UserProperties { [DispId(1745027084)] [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(1745027083)]
        public virtual extern string DLName { [DispId(1745027083)] [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(1745027083)] [MethodImpl(MethodImplOptions.InternalCall)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(1745027082)]
        public virtual extern int MemberCount { [DispId(1745027082)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(1745027081)]
        public virtual extern int CheckSum { [DispId(1745027081)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(1745027080)]
        public virtual extern object Members { [DispId(1745027080)] [return: MarshalAs(UnmanagedType.Struct)] [MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(1745027080)] [MethodImpl(MethodImplOptions.InternalCall)] [param: In] [param: MarshalAs(UnmanagedType.Struct)] set; }
        [DispId(1745027079)]
        public virtual extern object OneOffMembers { [DispId(1745027079)] [return: MarshalAs(UnmanagedType.Struct)] [MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(1745027079)] [MethodImpl(MethodImplOptions.InternalCall)] [param: In] [param: MarshalAs(UnmanagedType.Struct)] set; }
        [DispId(1745027078)]
        public virtual extern MOM.Links Links { [DispId(1745027078)] [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(1745027077)]
        public virtual extern MOM.OlDownloadState DownloadState { [DispId(1745027077)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(1745027076)]
        public virtual extern MOM.ItemProperties ItemProperties { [DispId(1745027076)] [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(1745027075)]
        public virtual extern MOM.OlRemoteStatus MarkForDownload { [DispId(1745027075)] [MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(1745027075)] [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }
        [DispId(1745027074)]
        public virtual extern bool IsConflict { [DispId(1745027074)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(1745027073)]
        public virtual extern bool AutoResolvedWinner { [DispId(1745027073)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(1745027072)]
        public virtual extern MOM.Conflicts Conflicts { [DispId(1745027072)] [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(1745027131)]
        public virtual extern VBA.Collection CategoriesCollection { [DispId(1745027131)] [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
    }
}
