/*
 * Declares the __JournalItem dispatch event interface, letting managed sinks receive sixteen
 * events that the COM source invokes by DispId through IDispatch. Its members, arguments and
 * DispIds are identical to those of __DocumentItem, and only the interface ID differs, so a sink
 * is matched by that ID and not by its shape. Events with a ref Cancel let the handler's value
 * flow back to the source. The runtime supplies all method bodies.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace MOM {
    /// <summary>
    /// These flags hide the interface from browsers, allow IDispatch calls and fix the member list.
    /// The Guid below must equal the ID the source advertises for these events.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FNonExtensible)]
    [Guid("DCBC200F-7197-4247-9B9C-AE9D0B60ECCB")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComImport()]
    public interface __JournalItem {
        /// <summary>
        /// DispId 1 must stay as it is, because Invoke finds members by these numbers and not by
        /// name.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [DispId(1)]
        void onOpen(
            [In, Out] ref bool Cancel);
        /// <summary>
        /// Action and Response are untyped IDispatch objects passed by reference, so a handler may
        /// replace them.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [DispId(2)]
        void CustomAction(
            [In, Out, MarshalAs(UnmanagedType.IDispatch)] ref object Action,
            [In, Out, MarshalAs(UnmanagedType.IDispatch)] ref object Response,
            [In, Out] ref bool Cancel);
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [DispId(3)]
        void CustomPropertyChange(
            [In, Out, MarshalAs(UnmanagedType.BStr)] ref string Name);
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [DispId(4)]
        void Forward(
            [In, Out, MarshalAs(UnmanagedType.IDispatch)] ref object Forward,
            [In, Out] ref bool Cancel);
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [DispId(5)]
        void onClose(
            [In, Out] ref bool Cancel);
        /// <summary>
        /// Like CustomPropertyChange at DispId 3, this gets the property name as a BSTR converted
        /// to a string.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [DispId(6)]
        void PropertyChange(
            [In, Out, MarshalAs(UnmanagedType.BStr)] ref string Name);
        /// <summary>
        /// Read has no parameters and so cannot be cancelled through this call.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [DispId(7)]
        void Read();
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [DispId(8)]
        void Reply(
            [In, Out, MarshalAs(UnmanagedType.IDispatch)] ref object Response,
            [In, Out] ref bool Cancel);
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [DispId(9)]
        void ReplyAll(
            [In, Out, MarshalAs(UnmanagedType.IDispatch)] ref object Response,
            [In, Out] ref bool Cancel);
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [DispId(10)]
        void Send(
            [In, Out] ref bool Cancel);
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [DispId(11)]
        void onWrite(
            [In, Out] ref bool Cancel);
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [DispId(12)]
        void BeforeCheckNames(
            [In, Out] ref bool Cancel);
        /// <summary>
        /// Attachment crosses as its own interface pointer rather than as a generic IDispatch
        /// object.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [DispId(13)]
        void AttachmentAdd(
            [In, Out, MarshalAs(UnmanagedType.Interface)] ref Attachment Attachment);
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [DispId(14)]
        void AttachmentRead(
            [In, Out, MarshalAs(UnmanagedType.Interface)] ref Attachment Attachment);
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [DispId(15)]
        void BeforeAttachmentSave(
            [In, Out, MarshalAs(UnmanagedType.Interface)] ref Attachment Attachment,
            [In, Out] ref bool Cancel);
        /// <summary>
        /// Item is the IDispatch object about to be deleted, and Cancel is returned to the source
        /// with it.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [DispId(16)]
        void BeforeDelete(
            [In, Out, MarshalAs(UnmanagedType.IDispatch)] ref object Item,
            [In, Out] ref bool Cancel);
    }
}
