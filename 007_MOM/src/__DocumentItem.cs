/*
 * Declares the __DocumentItem dispatch event interface, through which managed code receives
 * sixteen events that a COM source raises by calling IDispatch::Invoke with each member's DispId.
 * The source calls a sink with the listed arguments. Most events carry a ref Cancel flag, and
 * because it is marshaled in and out, the handler's answer goes back to the source. The runtime
 * supplies every method body, so nothing here runs managed code. Handler delegates such as
 * __DocumentItem_SendEventHandler mirror the members' parameters.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace MOM {
    /// <summary>
    /// FHidden hides the interface from type browsers, FDispatchable makes it callable through
    /// IDispatch, and FNonExtensible fixes its member set. The Guid below is the interface ID, and
    /// it must equal the one the event source advertises or a sink will not be matched.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FNonExtensible)]
    [Guid("EDBD8669-720F-41B4-B6B9-F4DCD161B742")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComImport()]
    public interface __DocumentItem {
        /// <summary>
        /// InternalCall with PreserveSig has the runtime route the call through COM and keep the
        /// void signature as declared. DispId 1 is the number the source sends with Invoke, so
        /// renumbering breaks dispatch. Because Cancel is [In, Out], a value the handler sets
        /// travels back to the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [DispId(1)]
        void onOpen(
            [In, Out] ref bool Cancel);
        /// <summary>
        /// Action and Response arrive as IDispatch pointers whose types are not fixed here, which
        /// is why they are declared as object. Passing them by ref lets a handler hand back a
        /// replacement.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [DispId(2)]
        void CustomAction(
            [In, Out, MarshalAs(UnmanagedType.IDispatch)] ref object Action,
            [In, Out, MarshalAs(UnmanagedType.IDispatch)] ref object Response,
            [In, Out] ref bool Cancel);
        /// <summary>
        /// Name crosses the boundary as a BSTR and is converted to and from a managed string in
        /// both directions.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [DispId(3)]
        void CustomPropertyChange(
            [In, Out, MarshalAs(UnmanagedType.BStr)] ref string Name);
        /// <summary>
        /// The parameter Forward shares the method's name; inside an implementation it refers to
        /// the dispatch object, not the method.
        /// </summary>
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
        /// PropertyChange uses the same BSTR handling as CustomPropertyChange, but under DispId 6.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [DispId(6)]
        void PropertyChange(
            [In, Out, MarshalAs(UnmanagedType.BStr)] ref string Name);
        /// <summary>
        /// Read takes no arguments and so has no Cancel flag; the matching
        /// __DocumentItem_ReadEventHandler is parameterless too.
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
        /// Attachment is marshaled as an Interface pointer rather than IDispatch, so it crosses as
        /// the Attachment type declared in this namespace.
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
        /// Item is an IDispatch object because the type of the item being deleted is not fixed.
        /// Cancel comes last here, as it does in every cancellable member.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [DispId(16)]
        void BeforeDelete(
            [In, Out, MarshalAs(UnmanagedType.IDispatch)] ref object Item,
            [In, Out] ref bool Cancel);
    }
}
