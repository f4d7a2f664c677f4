namespace MOM
{
    using System;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Coclass interface of ItemPropertiesClass: its default interface, with the same IID as
    /// _ItemProperties, so that new ItemProperties() creates the class.
    /// </summary>
    [ComImport, Guid("4E1C5AB1-A0A7-48AE-9577-026621750A3C"), CoClass(typeof(ItemPropertiesClass))]
    public interface ItemProperties : _ItemProperties
    {
    }

    public partial interface _ItemProperties
    {
        int Count { get; }
        object Parent { [return: MarshalAs(UnmanagedType.IDispatch)] get; }
    }

    public partial class ItemPropertiesClass
    {
        // The properties _ItemProperties declares for OutlookProvider.
        public virtual extern int Count { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        public virtual extern object Parent { [return: MarshalAs(UnmanagedType.IDispatch)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
    }
}
