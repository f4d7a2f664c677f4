/*
 * Declares a COM-imported reminder collection. The runtime forwards its Item and Remove calls, by
 * DispId, to the underlying COM object.
 */
namespace MOM
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using Redemption;
    using VBA;

    [Guid("42533DA4-4B53-481B-BE87-BEB900C8E020")]
    [TypeLibType((short) 0x10d0)]
    [ComImport]
    public partial interface _Reminders
    {
        /// <summary>
        /// Index crosses as a VARIANT, so any boxed value may be passed.
        /// </summary>
        [DispId(0x60030005)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Reminder Item([In, MarshalAs(UnmanagedType.Struct)] object Index);
        /// <summary>
        /// A failing HRESULT from the COM object surfaces as a thrown exception.
        /// </summary>
        [DispId(0x60030006)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Remove([In, MarshalAs(UnmanagedType.Struct)] object Index);
    }
}
