namespace MOM
{
    using System;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Coclass interface of JournalItemClass: its default interface and event interface, with the
    /// same IID as _JournalItem, so that new JournalItem() creates the class.
    /// </summary>
    [ComImport, Guid("17F21DF7-893C-4476-BC0C-9A304EB6A1F9"), CoClass(typeof(JournalItemClass))]
    public interface JournalItem : _JournalItem, __JournalItem_Event
    {
    }

    /// <summary>
    /// Event side of the __JournalItem source interface, empty like __PostItem_Event: nothing here
    /// subscribes to these events; __JournalItem_EventProvider and the sink helper keep the plumbing.
    /// </summary>
    [ComVisible(false), TypeLibType(TypeLibTypeFlags.FHidden)]
    public interface __JournalItem_Event
    {
    }

    [ComVisible(false)]
    public delegate void __JournalItem_CustomActionEventHandler([In, Out, MarshalAs(UnmanagedType.IDispatch)] ref object Action, [In, Out, MarshalAs(UnmanagedType.IDispatch)] ref object Response, [In, Out] ref bool Cancel);

    [ComVisible(false)]
    public delegate void __JournalItem_CustomPropertyChangeEventHandler([In, Out, MarshalAs(UnmanagedType.BStr)] ref string Name);

    [ComVisible(false)]
    public delegate void __JournalItem_ForwardEventHandler([In, Out, MarshalAs(UnmanagedType.IDispatch)] ref object Forward, [In, Out] ref bool Cancel);

    [ComVisible(false)]
    public delegate void __JournalItem_PropertyChangeEventHandler([In, Out, MarshalAs(UnmanagedType.BStr)] ref string Name);

    [ComVisible(false)]
    public delegate void __JournalItem_ReplyEventHandler([In, Out, MarshalAs(UnmanagedType.IDispatch)] ref object Response, [In, Out] ref bool Cancel);

    [ComVisible(false)]
    public delegate void __JournalItem_ReplyAllEventHandler([In, Out, MarshalAs(UnmanagedType.IDispatch)] ref object Response, [In, Out] ref bool Cancel);

    [ComVisible(false)]
    public delegate void __JournalItem_AttachmentAddEventHandler([In, Out, MarshalAs(UnmanagedType.Interface)] ref Attachment Attachment);

    [ComVisible(false)]
    public delegate void __JournalItem_AttachmentReadEventHandler([In, Out, MarshalAs(UnmanagedType.Interface)] ref Attachment Attachment);

    [ComVisible(false)]
    public delegate void __JournalItem_BeforeAttachmentSaveEventHandler([In, Out, MarshalAs(UnmanagedType.Interface)] ref Attachment Attachment, [In, Out] ref bool Cancel);

    [ComVisible(false)]
    public delegate void __JournalItem_BeforeDeleteEventHandler([In, Out, MarshalAs(UnmanagedType.IDispatch)] ref object Item, [In, Out] ref bool Cancel);

    public partial class JournalItemClass
    {
        // The properties of JournalItem___v0, which _JournalItem extends.
        [DispId(0x4003002F)]
        public virtual extern Redemption.RDOMail m_varRDOmail { [DispId(0x4003002F)] [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(0x4003002F)] [param: In] [param: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(0x6803002D)]
        public virtual extern Application Application { [DispId(0x6803002D)] [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(0x6803002C)]
        public virtual extern OlObjectClass Class { [DispId(0x6803002C)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(0x6803002B)]
        public virtual extern NameSpace Session { [DispId(0x6803002B)] [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(0x6803002A)]
        public virtual extern object Parent { [DispId(0x6803002A)] [return: MarshalAs(UnmanagedType.IDispatch)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(0x68030029)]
        public virtual extern Actions Actions { [DispId(0x68030029)] [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(0x68030028)]
        public virtual extern Attachments Attachments { [DispId(0x68030028)] [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(0x68030027)]
        public virtual extern string BillingInformation { [DispId(0x68030027)] [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(0x68030027)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(0x68030026)]
        public virtual extern string Body { [DispId(0x68030026)] [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(0x68030026)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(0x68030025)]
        public virtual extern string Categories { [DispId(0x68030025)] [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(0x68030025)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(0x68030024)]
        public virtual extern string Companies { [DispId(0x68030024)] [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(0x68030024)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(0x68030023)]
        public virtual extern string ConversationIndex { [DispId(0x68030023)] [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(0x68030022)]
        public virtual extern string ConversationTopic { [DispId(0x68030022)] [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(0x68030021)]
        public virtual extern System.DateTime CreationTime { [DispId(0x68030021)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(0x68030020)]
        public virtual extern string EntryID { [DispId(0x68030020)] [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(0x6803001F)]
        public virtual extern FormDescription FormDescription { [DispId(0x6803001F)] [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(0x6803001E)]
        public virtual extern object GetInspector { [DispId(0x6803001E)] [return: MarshalAs(UnmanagedType.IDispatch)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(0x6803001D)]
        public virtual extern OlImportance Importance { [DispId(0x6803001D)] [MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(0x6803001D)] [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(0x6803001C)]
        public virtual extern System.DateTime LastModificationTime { [DispId(0x6803001C)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(0x6803001B)]
        public virtual extern object MAPIOBJECT { [DispId(0x6803001B)] [return: MarshalAs(UnmanagedType.Struct)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(0x6803001A)]
        public virtual extern string MessageClass { [DispId(0x6803001A)] [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(0x6803001A)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(0x68030019)]
        public virtual extern string Mileage { [DispId(0x68030019)] [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(0x68030019)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(0x68030018)]
        public virtual extern bool NoAging { [DispId(0x68030018)] [MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(0x68030018)] [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(0x68030017)]
        public virtual extern int OutlookInternalVersion { [DispId(0x68030017)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(0x68030016)]
        public virtual extern string OutlookVersion { [DispId(0x68030016)] [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(0x68030015)]
        public virtual extern bool Saved { [DispId(0x68030015)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(0x68030014)]
        public virtual extern OlSensitivity Sensitivity { [DispId(0x68030014)] [MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(0x68030014)] [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(0x68030013)]
        public virtual extern int Size { [DispId(0x68030013)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(0)]
        public virtual extern string Subject { [DispId(0)] [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(0)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(0x68030012)]
        public virtual extern bool UnRead { [DispId(0x68030012)] [MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(0x68030012)] [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(0x68030011)]
        public virtual extern UserProperties UserProperties { [DispId(0x68030011)] [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(0x68030010)]
        public virtual extern string ContactNames { [DispId(0x68030010)] [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(0x68030010)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(0x6803000F)]
        public virtual extern bool DocPosted { [DispId(0x6803000F)] [MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(0x6803000F)] [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(0x6803000E)]
        public virtual extern bool DocPrinted { [DispId(0x6803000E)] [MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(0x6803000E)] [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(0x6803000D)]
        public virtual extern bool DocRouted { [DispId(0x6803000D)] [MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(0x6803000D)] [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(0x6803000C)]
        public virtual extern bool DocSaved { [DispId(0x6803000C)] [MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(0x6803000C)] [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(0x6803000B)]
        public virtual extern int Duration { [DispId(0x6803000B)] [MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(0x6803000B)] [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(0x6803000A)]
        public virtual extern System.DateTime momEnd { [DispId(0x6803000A)] [MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(0x6803000A)] [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(0x68030009)]
        public virtual extern string momType { [DispId(0x68030009)] [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(0x68030009)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(0x68030008)]
        public virtual extern Recipients Recipients { [DispId(0x68030008)] [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(0x68030007)]
        public virtual extern System.DateTime Start { [DispId(0x68030007)] [MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(0x68030007)] [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(0x68030006)]
        public virtual extern Links Links { [DispId(0x68030006)] [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(0x68030005)]
        public virtual extern OlDownloadState DownloadState { [DispId(0x68030005)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(0x68030004)]
        public virtual extern ItemProperties ItemProperties { [DispId(0x68030004)] [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(0x68030003)]
        public virtual extern OlRemoteStatus MarkForDownload { [DispId(0x68030003)] [MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(0x68030003)] [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(0x68030002)]
        public virtual extern bool IsConflict { [DispId(0x68030002)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(0x68030001)]
        public virtual extern bool AutoResolvedWinner { [DispId(0x68030001)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(0x68030000)]
        public virtual extern Conflicts Conflicts { [DispId(0x68030000)] [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(0x68030040)]
        public virtual extern VBA.Collection CategoriesCollection { [DispId(0x68030040)] [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
    }
}
