/*
 * Declares the COM dual interface for a collection of links, whose runtime-supplied members look
 * up, add and remove Link entries.
 */
namespace MOM
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, Guid("CB201924-8762-4395-9CF5-BE3C8CAE59AE"), TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    public partial interface _Links
    {
        /// <summary>
        /// Item and Remove both take the index as a VARIANT, while Add accepts any IDispatch object
        /// and returns a typed Link rather than a bare object.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60030005)][return: MarshalAs(UnmanagedType.Interface)]
        Link Item([MarshalAs(UnmanagedType.Struct), In] object Index);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60030006)][return: MarshalAs(UnmanagedType.Interface)]
        Link Add([In, MarshalAs(UnmanagedType.IDispatch)] object Item);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60030007)]
        void Remove([In, MarshalAs(UnmanagedType.Struct)] object Index);
    }
}
