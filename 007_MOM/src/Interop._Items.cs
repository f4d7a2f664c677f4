/*
 * Declares the COM dual interface through which managed code works with an item collection: it
 * indexes, adds, filters, walks and sorts items, and converts the collection to a Redemption
 * RDOItems object. The runtime supplies every method body. It maps each member to a COM vtable
 * slot in declaration order, and late-bound callers reach it by its DispId, so members must keep
 * both their order and their IDs. Most calls return bare IDispatch objects that callers cast
 * themselves.
 */
namespace MOM
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable), Guid("395B7151-DE92-4198-8C21-360FBFA4EF60")]
    public interface _Items : Items___v1
    {
        /// <summary>
        /// Index is marshalled as a VARIANT, so whatever type the caller boxes is passed through as
        /// is; Remove below takes a plain int instead.
        /// </summary>
        [DispId(0x60030008), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)][return: MarshalAs(UnmanagedType.IDispatch)]
        object Item([In, MarshalAs(UnmanagedType.Struct)] object Index);
        [DispId(0x60030009), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)][return: MarshalAs(UnmanagedType.IDispatch)]
        object Add([In, Optional, MarshalAs(UnmanagedType.Struct)] object varType);
        /// <summary>
        /// FindNext takes no filter, so the search it continues is held inside the COM object from
        /// an earlier Find on the same instance.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x6003000a)][return: MarshalAs(UnmanagedType.IDispatch)]
        object Find([In, MarshalAs(UnmanagedType.BStr)] string Filter);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x6003000b)][return: MarshalAs(UnmanagedType.IDispatch)]
        object FindNext();
        /// <summary>
        /// GetFirst, GetLast, GetNext and GetPrevious take no arguments, so the current position
        /// lives in the collection object and is shared by every caller using that instance.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x6003000c)][return: MarshalAs(UnmanagedType.IDispatch)]
        object GetFirst();
        [DispId(0x6003000d), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)][return: MarshalAs(UnmanagedType.IDispatch)]
        object GetLast();
        [DispId(0x6003000e), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)][return: MarshalAs(UnmanagedType.IDispatch)]
        object GetNext();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x6003000f)][return: MarshalAs(UnmanagedType.IDispatch)]
        object GetPrevious();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60030010)]
        void Remove([In] int Index);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60030011)]
        void ResetColumns();
        /// <summary>
        /// Unlike Find, Restrict returns a typed Items interface rather than IDispatch, so its
        /// result can be used without a cast.
        /// </summary>
        [DispId(0x60030012), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)][return: MarshalAs(UnmanagedType.Interface)]
        Items Restrict([In, MarshalAs(UnmanagedType.BStr)] string Filter);
        [DispId(0x60030013), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void SetColumns([In, MarshalAs(UnmanagedType.BStr)] string Columns);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60030014)]
        void Sort([In, MarshalAs(UnmanagedType.BStr)] string Property, [Optional, MarshalAs(UnmanagedType.Struct), In] object Descending);
        /// <summary>
        /// tmpStr is an in/out BSTR, so the callee may replace it; the new string is written back
        /// into the caller's variable as well as a string being returned.
        /// </summary>
        [DispId(0x60030028), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)][return: MarshalAs(UnmanagedType.BStr)]
        string TotalStrComp2([In, Out, MarshalAs(UnmanagedType.BStr)] ref string tmpStr);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60030032)][return: MarshalAs(UnmanagedType.Interface)]
        Redemption.RDOItems GetRDO();
    }
}
