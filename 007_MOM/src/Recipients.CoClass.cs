namespace MOM
{
    using System;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Coclass interface of RecipientsClass: its default interface, with the same IID as
    /// _Recipients, so that new Recipients() creates the class.
    /// </summary>
    [ComImport, Guid("6D598953-F046-56E1-A178-D4FFAC9D76E0"), CoClass(typeof(RecipientsClass))]
    public interface Recipients : _Recipients
    {
    }

    /// <summary>
    /// Default interface of RecipientsClass: the methods the class implements and the properties
    /// OutlookProvider reads.
    /// </summary>
    [ComImport, Guid("6D598953-F046-56E1-A178-D4FFAC9D76E0"), TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    public interface _Recipients
    {
        [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1610809349)] [return: MarshalAs(UnmanagedType.Interface)]
        Recipient Item([In] [MarshalAs(UnmanagedType.Struct)] object Index);
        [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1610809350)] [return: MarshalAs(UnmanagedType.Interface)]
        Recipient Add([In] [MarshalAs(UnmanagedType.BStr)] string Name);
        [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1610809351)]
        void Remove([In] int Index);
        [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1610809352)]
        bool ResolveAll();
        int Count { get; }
        object Parent { [return: MarshalAs(UnmanagedType.IDispatch)] get; }
    }

    public partial class RecipientsClass
    {
        // The properties _Recipients declares for OutlookProvider.
        public virtual extern int Count { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        public virtual extern object Parent { [return: MarshalAs(UnmanagedType.IDispatch)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
    }
}
