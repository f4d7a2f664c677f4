/*
 * Declares a COM collection of user properties. An entry is looked up by a VARIANT index or by
 * name, added by name and OlUserPropertyType, or removed by integer position. Each call is
 * forwarded to the underlying COM object.
 */
namespace MOM
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using Redemption;
    using VBA;

    [TypeLibType((short) 0x10d0)]
    [Guid("05478113-9118-48F8-A83B-F92BC389B1C2"), ComImport]
    public partial interface _UserProperties
    {
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030005)]
        [return: MarshalAs(UnmanagedType.Interface)]
        UserProperty Item([In, MarshalAs(UnmanagedType.Struct)] object Index);
        /// <summary>
        /// AddToFolderFields and DisplayFormat are optional; any that are omitted go out as
        /// missing-argument VARIANTs.
        /// </summary>
        [DispId(0x60030006), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        UserProperty Add([In, MarshalAs(UnmanagedType.BStr)] string Name, [In] OlUserPropertyType iType, [In, Optional, MarshalAs(UnmanagedType.Struct)] object AddToFolderFields, [In, Optional, MarshalAs(UnmanagedType.Struct)] object DisplayFormat);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030007)]
        [return: MarshalAs(UnmanagedType.Interface)]
        UserProperty Find([In, MarshalAs(UnmanagedType.BStr)] string Name, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Custom);
        /// <summary>
        /// Unlike Item, Remove takes a plain int, so a name or other boxed value cannot be passed
        /// here.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030008)]
        void Remove([In] int Index);
    }
}
