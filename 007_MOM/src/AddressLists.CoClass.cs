namespace MOM
{
    using System;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Coclass interface of AddressListsClass: its default interface, with the same IID as
    /// _AddressLists, so that new AddressLists() creates the class.
    /// </summary>
    [ComImport, Guid("F6631C2D-C82C-4288-9597-3CCCD3B2FBDF"), CoClass(typeof(AddressListsClass))]
    public interface AddressLists : _AddressLists
    {
    }

    public partial interface _AddressLists
    {
        Application Application { get; }
        OlObjectClass Class { get; }
        int Count { get; }
        object Parent { [return: MarshalAs(UnmanagedType.IDispatch)] get; }
        NameSpace Session { get; }
    }

    public partial class AddressListsClass
    {
        // The properties _AddressLists declares for OutlookProvider.
        public virtual extern Application Application { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        public virtual extern OlObjectClass Class { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        public virtual extern int Count { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        public virtual extern object Parent { [return: MarshalAs(UnmanagedType.IDispatch)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        public virtual extern NameSpace Session { [MethodImpl(MethodImplOptions.InternalCall)] get; }
    }

    /// <summary>
    /// One address book list, as _AddressLists.Item returns it; MOM has no creatable class for it.
    /// </summary>
    [ComImport, Guid("0D5E4B33-6927-5854-A0DA-CAB9C4A0DABC"), TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    public interface AddressList
    {
    }
}
