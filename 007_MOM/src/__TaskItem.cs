/*
 * Declares a dispatch-only COM interface of sixteen item notifications with the same names,
 * DispIds and parameter lists as __PostItem. Its Guid is different, so COM tells the two
 * interfaces apart by identifier alone. Calls arrive through IDispatch by DispId, and the runtime
 * supplies each body. Most members carry a ref Cancel flag whose value returns to the caller,
 * while others pass names, attachments or late-bound objects both ways.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using __MIDL___MIDL_itf_MOM_0362_0002;
using __MIDL___MIDL_itf_MOM_0362_0097;

namespace MOM
{
	/// <summary>
	/// The Guid must match the interface identifier the COM source uses, and InterfaceType 2 limits
	/// the interface to IDispatch calls.
	/// </summary>
	[Guid("D0E3C813-B82A-401B-A707-A2612620A676")]
	[TypeLibType(4240)]
	[ComImport]
	[InterfaceType(2)]
	public interface __TaskItem
	{
		/// <summary>
		/// Dispatch ID 1 selects this member, and Cancel is copied back to the caller when the
		/// handler returns.
		/// </summary>
		[DispId(1)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void onOpen([In][Out] ref bool Cancel);

		/// <summary>
		/// Action and Response are IDispatch pointers passed both ways, so the caller sees any
		/// object the handler assigns.
		/// </summary>
		[DispId(2)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void CustomAction([In][Out][MarshalAs(UnmanagedType.IDispatch)] ref object Action, [In][Out][MarshalAs(UnmanagedType.IDispatch)] ref object Response, [In][Out] ref bool Cancel);

		/// <summary>
		/// Name is marshalled as a BSTR in both directions.
		/// </summary>
		[DispId(3)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void CustomPropertyChange([In][Out][MarshalAs(UnmanagedType.BStr)] ref string Name);

		[DispId(4)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void Forward([In][Out][MarshalAs(UnmanagedType.IDispatch)] ref object Forward, [In][Out] ref bool Cancel);

		[DispId(5)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void onClose([In][Out] ref bool Cancel);

		[DispId(6)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void PropertyChange([In][Out][MarshalAs(UnmanagedType.BStr)] ref string Name);

		/// <summary>
		/// Read takes no arguments and is the one member with nothing to marshal.
		/// </summary>
		[DispId(7)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void Read();

		[DispId(8)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void Reply([In][Out][MarshalAs(UnmanagedType.IDispatch)] ref object Response, [In][Out] ref bool Cancel);

		[DispId(9)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void ReplyAll([In][Out][MarshalAs(UnmanagedType.IDispatch)] ref object Response, [In][Out] ref bool Cancel);

		[DispId(10)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void Send([In][Out] ref bool Cancel);

		[DispId(11)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void onWrite([In][Out] ref bool Cancel);

		[DispId(12)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void BeforeCheckNames([In][Out] ref bool Cancel);

		/// <summary>
		/// The imported Attachment interface type is used instead of IDispatch, and the reference
		/// returns to the caller.
		/// </summary>
		[DispId(13)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void AttachmentAdd([In][Out][MarshalAs(UnmanagedType.Interface)] ref Attachment Attachment);

		[DispId(14)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void AttachmentRead([In][Out][MarshalAs(UnmanagedType.Interface)] ref Attachment Attachment);

		/// <summary>
		/// The handler receives both the Attachment and Cancel, and both are marshalled back
		/// afterward.
		/// </summary>
		[DispId(15)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void BeforeAttachmentSave([In][Out][MarshalAs(UnmanagedType.Interface)] ref Attachment Attachment, [In][Out] ref bool Cancel);

		/// <summary>
		/// Item is late-bound IDispatch, returned to the caller along with Cancel.
		/// </summary>
		[DispId(16)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void BeforeDelete([In][Out][MarshalAs(UnmanagedType.IDispatch)] ref object Item, [In][Out] ref bool Cancel);
	}
}
