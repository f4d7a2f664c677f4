/*
 * Declares the __Folders dispatch event interface, whose source reports a folder being added,
 * changed or removed under DispIds 1 to 3. The add and change events pass the MAPIFolder as an
 * interface pointer by reference.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace MOM {
    [TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FNonExtensible)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [Guid("3C642E11-C244-44AC-8859-6972CE055E9D")]
    [ComImport()]
    public interface __Folders {
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [DispId(1)]
        void FolderAdd(
            [In, Out, MarshalAs(UnmanagedType.Interface)] ref MAPIFolder Folder);
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [DispId(2)]
        void FolderChange(
            [In, Out, MarshalAs(UnmanagedType.Interface)] ref MAPIFolder Folder);
        /// <summary>
        /// FolderRemove carries no argument, so a handler learns only that some folder left, not
        /// which one.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [DispId(3)]
        void FolderRemove();
    }
}
