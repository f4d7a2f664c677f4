namespace MOM
{
    using System;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Coclass interface of LinkClass: its default interface, with the same IID as _Link, so that
    /// new Link() creates the class.
    /// </summary>
    [ComImport, Guid("A5922203-D7EF-42EF-AD73-C12F3117AAFC"), CoClass(typeof(LinkClass))]
    public interface Link : _Link
    {
    }

    public partial class LinkClass
    {
        // The properties of Link___v0, which _Link extends.
        [DispId(1745027078)]
        public virtual extern Application Application { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] [DispId(1745027078)] get; }
        [DispId(1745027077)]
        public virtual extern OlObjectClass Class { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027077)] get; }
        [DispId(1745027076)]
        public virtual extern NameSpace Session { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] [DispId(1745027076)] get; }
        [DispId(1745027075)]
        public virtual extern object Parent { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.IDispatch)] [DispId(1745027075)] get; }
        [DispId(1745027074)]
        public virtual extern string Name { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] [DispId(1745027074)] get; }
        [DispId(1745027073)]
        public virtual extern OlObjectClass momType { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027073)] get; }
        [DispId(1745027072)]
        public virtual extern object Item { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.IDispatch)] [DispId(1745027072)] get; }
    }
}
