namespace MOM
{
    using System;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Coclass interface of RecipientClass: its default interface, with the same IID as _Recipient,
    /// so that new Recipient() creates the class.
    /// </summary>
    [ComImport, Guid("5D418927-D649-536C-AD2E-958137A4EAC1"), CoClass(typeof(RecipientClass))]
    public interface Recipient : _Recipient
    {
    }

    /// <summary>
    /// Default interface of RecipientClass. Its members are those of Recipient___v0, which this
    /// version keeps unchanged.
    /// </summary>
    [ComImport, Guid("5D418927-D649-536C-AD2E-958137A4EAC1"), TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    public interface _Recipient : Recipient___v0
    {
    }

    public partial class RecipientClass
    {
        // The properties of Recipient___v0, which _Recipient extends.
        [DispId(1745027087)]
        public virtual extern Application Application { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027087)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        [DispId(1745027086)]
        public virtual extern OlObjectClass Class { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027086)] get; }
        [DispId(1745027085)]
        public virtual extern NameSpace Session { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027085)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        [DispId(1745027084)]
        public virtual extern object Parent { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027084)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
        [DispId(1745027083)]
        public virtual extern string Address { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027083)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(1745027082)]
        public virtual extern AddressEntry AddressEntry { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027082)] [return: MarshalAs(UnmanagedType.Interface)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027082)] [param: In] [param: MarshalAs(UnmanagedType.Interface)] set; }
        [DispId(1745027081)]
        public virtual extern string AutoResponse { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027081)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027081)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(1745027080)]
        public virtual extern OlDisplayType DisplayType { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027080)] get; }
        [DispId(1745027079)]
        public virtual extern string EntryID { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027079)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(1745027078)]
        public virtual extern int Index { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027078)] get; }
        [DispId(1745027077)]
        public virtual extern OlResponseStatus MeetingResponseStatus { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027077)] get; }
        [DispId(1745027076)]
        public virtual extern string Name { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027076)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(1745027075)]
        public virtual extern bool Resolved { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027075)] get; }
        [DispId(1745027074)]
        public virtual extern OlTrackingStatus TrackingStatus { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027074)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027074)] [param: In] set; }
        [DispId(1745027073)]
        public virtual extern System.DateTime TrackingStatusTime { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027073)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027073)] [param: In] set; }
        [DispId(1745027072)]
        public virtual extern int momType { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027072)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027072)] [param: In] set; }
    }
}
