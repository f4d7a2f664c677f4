/*
 * Declares two calls on a COM search object: one stops it, and Save takes a name as a BSTR and
 * returns a MAPIFolder interface.
 */
namespace MOM
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using Redemption;
    using VBA;

    [Guid("3ED1ACC8-90D2-4FE0-8DDE-711C09CCFB85")]
    [TypeLibType((short) 0x10d0)]
    [ComImport]
    public interface _Search
    {
        [DispId(0x6003000a)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void doStop();
        /// <summary>
        /// A failing HRESULT from Save is raised as an exception rather than returned.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6003000b)]
        [return: MarshalAs(UnmanagedType.Interface)]
        MAPIFolder Save([In, MarshalAs(UnmanagedType.BStr)] string Name);
    }
}
