namespace MOM
{
    using System;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Coclass interface of AttachmentClass: its default interface, with the same IID as
    /// _Attachment, so that new Attachment() creates the class.
    /// </summary>
    [ComImport, Guid("CA6FD2DD-4EF4-451F-B710-02A0AA2B146C"), CoClass(typeof(AttachmentClass))]
    public interface Attachment : _Attachment
    {
    }

    public partial class AttachmentClass
    {
        // The properties of Attachment___v1, which _Attachment extends.
        [DispId(1745027081)]
        public virtual extern Application Application { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027081)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        [DispId(1745027080)]
        public virtual extern OlObjectClass Class { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027080)] get; }
        [DispId(1745027079)]
        public virtual extern NameSpace Session { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027079)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        [DispId(1745027078)]
        public virtual extern object Parent { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027078)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
        [DispId(0)]
        public virtual extern string DisplayName { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(1745027077)]
        public virtual extern string FileName { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027077)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(1745027076)]
        public virtual extern int Index { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027076)] get; }
        [DispId(1745027075)]
        public virtual extern string PathName { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027075)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(1745027074)]
        public virtual extern int Position { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027074)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027074)] [param: In] set; }
        [DispId(1745027073)]
        public virtual extern OlAttachmentType momType { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027073)] get; }
        [DispId(1745027072)]
        public virtual extern int Size { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027072)] get; }
        [DispId(1745027085)]
        public virtual extern string AsText { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027085)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027085)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(1745027084)]
        public virtual extern object AsArray { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027084)] [return: MarshalAs(UnmanagedType.Struct)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027084)] [param: In] [param: MarshalAs(UnmanagedType.Struct)] set; }
    }
}
