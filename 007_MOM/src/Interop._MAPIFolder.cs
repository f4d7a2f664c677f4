/*
 * Declares the COM dual interface for a folder. It lets managed code copy or move the folder under
 * another folder, delete and display it, open an explorer on it, add it to favorites and read its
 * rules. The runtime supplies every body and binds each member by declaration order and by DispId.
 */
namespace MOM
{
    using System;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable), Guid("15574803-C6CE-4A11-96E8-5AE35FE19967"), DefaultMember("Name")]
    public interface _MAPIFolder : MAPIFolder___v0
    {
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x6003001b)]
        void CopyTo([In, MarshalAs(UnmanagedType.Interface)] MAPIFolder DestinationFolder);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x6003001c)]
        void Delete();
        [DispId(0x6003001d), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Display();
        /// <summary>
        /// DisplayMode is an optional VARIANT, and the result is an untyped IDispatch that callers
        /// must cast themselves.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x6003001e)][return: MarshalAs(UnmanagedType.IDispatch)]
        object GetExplorer([Optional, MarshalAs(UnmanagedType.Struct), In] object DisplayMode);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x6003001f)]
        void MoveTo([In, MarshalAs(UnmanagedType.Interface)] MAPIFolder DestinationFolder);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60030020)]
        void AddToPFFavorites();
        /// <summary>
        /// Both arguments are optional VARIANTs; omitting either one from C# passes Type.Missing in
        /// its place.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60030021)]
        void AddToFavorites([Optional, In, MarshalAs(UnmanagedType.Struct)] object fNoUI, [Optional, In, MarshalAs(UnmanagedType.Struct)] object Name);
        /// <summary>
        /// GetRules returns a VARIANT rather than an interface, so the type of the boxed value is
        /// decided by the COM side and must be checked before use.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60030023)][return: MarshalAs(UnmanagedType.Struct)]
        object GetRules();
    }
}
