/*
 * Wraps a COM coclass for a single address entry, exposing deletion, a details view, free/busy
 * lookup and updates. Each member is an InternalCall extern, so the runtime forwards every call to
 * the COM object and nothing is computed in managed code.
 */
namespace MOM
{
    using System;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [Guid("3F7E086C-673D-43CE-8DA2-97C410E65D15")]
    [DefaultMember("Name")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComImport]
    public class AddressEntryClass : _AddressEntry, AddressEntry
    {
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(0x6003000a)]
        public virtual extern void Delete();
        [DispId(0x6003000b)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void Details([Optional, In, MarshalAs(UnmanagedType.Struct)] object HWnd);
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x6003000c)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern string GetFreeBusy([In] DateTime Start, [In] int MinPerChar, [MarshalAs(UnmanagedType.Struct), In, Optional] object CompleteFormat);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(0x6003000d)]
        public virtual extern void Update([Optional, MarshalAs(UnmanagedType.Struct), In] object MakePermanent, [Optional, MarshalAs(UnmanagedType.Struct), In] object Refresh);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(0x6003000e)]
        public virtual extern void UpdateFreeBusy();
    }
}
