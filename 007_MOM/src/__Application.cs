/*
 * Declares the dispatch-only source interface whose members are the application's events.
 * Parameters are passed by reference with In and Out, so values a handler writes back, such as
 * Cancel, flow to whoever raised the event. Each member has a matching delegate type with the same
 * parameters.
 */
namespace MOM
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using Redemption;
    using VBA;
    using Microsoft.Win32;

    /// <summary>
    /// InterfaceType 2 makes the interface dispatch-only, so members are reached by DispId through
    /// IDispatch rather than by vtable position.
    /// </summary>
    [Guid("ACA298BB-E440-4952-957B-C4C7D358C514")]
    [InterfaceType((short) 2)]
    [TypeLibType((short) 0x1090)]
    [ComImport]
    public interface __Application
    {
        /// <summary>
        /// Both arguments are ref, so the raiser sees any new Item reference or Cancel value the
        /// handler sets.
        /// </summary>
        [DispId(1), PreserveSig, MethodImpl(MethodImplOptions.InternalCall)]
        void ItemSend([In, Out, MarshalAs(UnmanagedType.IDispatch)] ref object Item, [In, Out] ref bool Cancel);
        [DispId(2), PreserveSig, MethodImpl(MethodImplOptions.InternalCall)]
        void NewMail();
        [DispId(3), MethodImpl(MethodImplOptions.InternalCall), PreserveSig]
        void Reminder([In, MarshalAs(UnmanagedType.IDispatch), Out] ref object Item);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(4), PreserveSig]
        void OptionsPagesAdd([In, MarshalAs(UnmanagedType.Interface), Out] ref PropertyPages Pages);
        [DispId(5), MethodImpl(MethodImplOptions.InternalCall), PreserveSig]
        void Startup();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(6), PreserveSig]
        void Quit();
        [MethodImpl(MethodImplOptions.InternalCall), PreserveSig, DispId(7)]
        void AdvancedSearchComplete([In, Out, MarshalAs(UnmanagedType.Interface)] ref Search SearchObject);
        [PreserveSig, MethodImpl(MethodImplOptions.InternalCall), DispId(8)]
        void AdvancedSearchStopped([In, MarshalAs(UnmanagedType.Interface), Out] ref Search SearchObject);
        [DispId(9), MethodImpl(MethodImplOptions.InternalCall), PreserveSig]
        void MAPILogonComplete();
        [PreserveSig, DispId(10), MethodImpl(MethodImplOptions.InternalCall)]
        void NewMailEx([In, Out, MarshalAs(UnmanagedType.BStr)] ref string EntryIDCollection);
    }

}
