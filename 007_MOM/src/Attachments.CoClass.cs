namespace MOM
{
    using System;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Coclass interface of AttachmentsClass: its default interface, with the same IID as
    /// _Attachments, so that new Attachments() creates the class.
    /// </summary>
    [ComImport, Guid("688B8574-4F09-4613-8379-163DE5E0C72B"), CoClass(typeof(AttachmentsClass))]
    public interface Attachments : _Attachments
    {
    }

    public partial interface _Attachments
    {
        int Count { get; }
        object Parent { [return: MarshalAs(UnmanagedType.IDispatch)] get; }
    }

    public partial class AttachmentsClass
    {
        // The properties _Attachments declares for OutlookProvider.
        public virtual extern int Count { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        public virtual extern object Parent { [return: MarshalAs(UnmanagedType.IDispatch)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
    }
}
