/*
 * Declares the __Items dispatch event interface, which reports an item being added, changed or
 * removed under DispIds 1 to 3. Added and changed items arrive as IDispatch objects of unfixed
 * type.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace MOM {
    [TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FNonExtensible)]
    [Guid("AA829890-19B2-4809-9DBB-80212CC22BCB")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComImport()]
    public interface __Items {
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [DispId(1)]
        void ItemAdd(
            [In, Out, MarshalAs(UnmanagedType.IDispatch)] ref object Item);
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [DispId(2)]
        void ItemChange(
            [In, Out, MarshalAs(UnmanagedType.IDispatch)] ref object Item);
        /// <summary>
        /// ItemRemove passes nothing, matching the parameterless __Items_ItemRemoveEventHandler, so
        /// the removed item cannot be inspected here.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [DispId(3)]
        void ItemRemove();
    }
}
