/*
 * Declares the dispatch-only event interface of an appointment item, reached by DispId through
 * IDispatch. Most events carry a by-reference bool Cancel, and their object and attachment
 * arguments are by-reference interface pointers, so whatever a handler assigns is marshaled back
 * to the raiser. Read is the only event with no parameters.
 */
namespace MOM
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using Redemption;
    using VBA;

    /// <summary>
    /// InterfaceType 2 makes the interface dispatch-only, so DispIds rather than declaration order
    /// decide which event is invoked; here they run from 1 to 16.
    /// </summary>
    [TypeLibType((short) 0x1090)]
    [InterfaceType((short) 2), Guid("C1CB29C4-6926-4A96-9977-A1035216F37E")]
    [ComImport]
    public interface __AppointmentItem
    {
        [PreserveSig, DispId(1), MethodImpl(MethodImplOptions.InternalCall)]
        void onOpen([In, Out] ref bool Cancel);
        /// <summary>
        /// Action, Response and Cancel are all by reference, so a handler can hand back a different
        /// Response object as well as set Cancel.
        /// </summary>
        [PreserveSig, DispId(2), MethodImpl(MethodImplOptions.InternalCall)]
        void CustomAction([In, MarshalAs(UnmanagedType.IDispatch), Out] ref object Action, [In, MarshalAs(UnmanagedType.IDispatch), Out] ref object Response, [Out, In] ref bool Cancel);
        /// <summary>
        /// Name carries the changed custom property's name as a BSTR, also by reference.
        /// </summary>
        [PreserveSig, DispId(3), MethodImpl(MethodImplOptions.InternalCall)]
        void CustomPropertyChange([In, Out, MarshalAs(UnmanagedType.BStr)] ref string Name);
        /// <summary>
        /// The Forward parameter shares the method's name and holds the forwarded item as
        /// IDispatch.
        /// </summary>
        [PreserveSig, DispId(4), MethodImpl(MethodImplOptions.InternalCall)]
        void Forward([In, MarshalAs(UnmanagedType.IDispatch), Out] ref object Forward, [Out, In] ref bool Cancel);
        [DispId(5), MethodImpl(MethodImplOptions.InternalCall), PreserveSig]
        void onClose([In, Out] ref bool Cancel);
        [DispId(6), MethodImpl(MethodImplOptions.InternalCall), PreserveSig]
        void PropertyChange([In, Out, MarshalAs(UnmanagedType.BStr)] ref string Name);
        [PreserveSig, DispId(7), MethodImpl(MethodImplOptions.InternalCall)]
        void Read();
        [PreserveSig, MethodImpl(MethodImplOptions.InternalCall), DispId(8)]
        void Reply([In, Out, MarshalAs(UnmanagedType.IDispatch)] ref object Response, [Out, In] ref bool Cancel);
        [PreserveSig, DispId(9), MethodImpl(MethodImplOptions.InternalCall)]
        void ReplyAll([In, Out, MarshalAs(UnmanagedType.IDispatch)] ref object Response, [Out, In] ref bool Cancel);
        [PreserveSig, MethodImpl(MethodImplOptions.InternalCall), DispId(10)]
        void Send([In, Out] ref bool Cancel);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(11), PreserveSig]
        void onWrite([In, Out] ref bool Cancel);
        [PreserveSig, MethodImpl(MethodImplOptions.InternalCall), DispId(12)]
        void BeforeCheckNames([In, Out] ref bool Cancel);
        /// <summary>
        /// AttachmentAdd and AttachmentRead carry only the Attachment and, unlike
        /// BeforeAttachmentSave, offer no Cancel parameter.
        /// </summary>
        [PreserveSig, DispId(13), MethodImpl(MethodImplOptions.InternalCall)]
        void AttachmentAdd([In, Out, MarshalAs(UnmanagedType.Interface)] ref Attachment Attachment);
        [PreserveSig, DispId(14), MethodImpl(MethodImplOptions.InternalCall)]
        void AttachmentRead([Out, MarshalAs(UnmanagedType.Interface), In] ref Attachment Attachment);
        [PreserveSig, DispId(15), MethodImpl(MethodImplOptions.InternalCall)]
        void BeforeAttachmentSave([Out, MarshalAs(UnmanagedType.Interface), In] ref Attachment Attachment, [Out, In] ref bool Cancel);
        [DispId(0x10), PreserveSig, MethodImpl(MethodImplOptions.InternalCall)]
        void BeforeDelete([Out, In, MarshalAs(UnmanagedType.IDispatch)] ref object Item, [In, Out] ref bool Cancel);
    }
}
