namespace MOM
{
    using System;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Default interface of NameSpaceClass. NameSpace (Interop.NameSpaceAndNoteItem.cs) declares its members
    /// under the same IID.
    /// </summary>
    [ComImport, Guid("97B03F64-1889-457A-A7D6-FC74A8466AF1"), TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable), DefaultMember("momType")]
    public interface _NameSpace : NameSpace
    {
    }

    /// <summary>
    /// Event side of the __NameSpace source interface, empty like __PostItem_Event: nothing here
    /// subscribes to these events; __NameSpace_EventProvider and the sink helper keep the plumbing.
    /// </summary>
    [ComVisible(false), TypeLibType(TypeLibTypeFlags.FHidden)]
    public interface __NameSpace_Event
    {
    }

    /// <summary>
    /// Source interface of NameSpaceClass's one event, which __NameSpace_SinkHelper implements.
    /// </summary>
    [ComImport, Guid("3302AA3D-8DDE-4D21-B905-14995D657B9C"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FNonExtensible)]
    public interface __NameSpace
    {
        [DispId(1), MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        void OptionsPagesAdd([In, Out, MarshalAs(UnmanagedType.Interface)] ref PropertyPages Pages, [In, Out, MarshalAs(UnmanagedType.Interface)] ref MAPIFolder Folder);
    }

    [ComVisible(false)]
    public delegate void __NameSpace_OptionsPagesAddEventHandler([In, Out, MarshalAs(UnmanagedType.Interface)] ref PropertyPages Pages, [In, Out, MarshalAs(UnmanagedType.Interface)] ref MAPIFolder Folder);

    public partial class NameSpaceClass
    {
        // The properties of NameSpace, which _NameSpace extends.
        [DispId(1745027082)]
        public virtual extern MOM.Application Application { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027082)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        [DispId(1745027081)]
        public virtual extern MOM.OlObjectClass Class { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027081)] get; }
        [DispId(1745027080)]
        public virtual extern MOM.NameSpace Session { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027080)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        [DispId(1745027079)]
        public virtual extern object Parent { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027079)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
        [DispId(1745027078)]
        public virtual extern MOM.Recipient CurrentUser { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027078)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        [DispId(1745027077)]
        public virtual extern MOM.Folders Folders { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027077)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        [DispId(0)]
        public virtual extern string momType { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(1745027076)]
        public virtual extern MOM.AddressLists AddressLists { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027076)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        [DispId(1745027075)]
        public virtual extern MOM.SyncObjects SyncObjects { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027075)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        [DispId(1745027074)]
        public virtual extern bool Offline { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027074)] get; }
        [DispId(1745027073)]
        public virtual extern object MAPIOBJECT { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027073)] [return: MarshalAs(UnmanagedType.Struct)] get; }
        [DispId(1745027072)]
        public virtual extern MOM.OlExchangeConnectionMode ExchangeConnectionMode { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027072)] get; }
    }
}
