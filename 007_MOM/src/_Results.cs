/*
 * Wraps a COM result collection whose items come back as late-bound IDispatch objects. Items are
 * reached either by a VARIANT index or by stepping to the first, last, next or previous one. The
 * interface holds no fields, so any position the stepping calls share is kept by the COM object.
 */
namespace MOM
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using Redemption;
    using VBA;

    [Guid("76F0909C-C05D-43CB-8350-8246849BD751")]
    [TypeLibType((short) 0x10d0)]
    [ComImport]
    public partial interface _Results
    {
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030007)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Item([In, MarshalAs(UnmanagedType.Struct)] object Index);
        [DispId(0x60030008)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object GetFirst();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030009)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object GetLast();
        /// <summary>
        /// Returns an IDispatch reference, which callers cast or query for the type they need.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6003000a)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object GetNext();
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6003000b)]
        object GetPrevious();
        [DispId(0x6003000c)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void ResetColumns();
        [DispId(0x6003000d)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetColumns([In, MarshalAs(UnmanagedType.BStr)] string Columns);
        /// <summary>
        /// Descending may be omitted; a C# caller who leaves it out sends a missing-argument
        /// VARIANT rather than false.
        /// </summary>
        [DispId(0x6003000e), MethodImpl(MethodImplOptions.InternalCall)]
        void Sort([In, MarshalAs(UnmanagedType.BStr)] string Property, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Descending);
    }

}
