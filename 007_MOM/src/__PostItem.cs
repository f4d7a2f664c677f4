/*
 * Declares a dispatch-only COM interface through which a COM object calls managed code with
 * sixteen notifications about an item. They cover opening, closing, writing, sending, replying,
 * forwarding, reading, property changes, name checks, attachment handling and deletion. Each
 * member is reached by its DispId rather than by its position, and the runtime supplies every
 * call, so no member has a managed body. Eleven of the members take a Cancel flag by reference, so
 * a value the implementer sets travels back to the caller.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using __MIDL___MIDL_itf_MOM_0362_0002;
using __MIDL___MIDL_itf_MOM_0362_0090;

namespace MOM
{
	/// <summary>
	/// ComImport with this Guid makes the runtime treat the interface as an existing COM interface
	/// with that identifier. InterfaceType 2 means IDispatch only, so calls arrive through Invoke
	/// by dispatch ID. TypeLibType 4240 combines the hidden, nonextensible and dispatchable flags.
	/// </summary>
	[Guid("9EDC53E5-0239-4A4E-8831-C05670E72AB6")]
	[TypeLibType(4240)]
	[ComImport]
	[InterfaceType(2)]
	public interface __PostItem
	{
		/// <summary>
		/// DispId 1 is the number a dispatch caller uses to reach this member, and renumbering any
		/// DispId here would send calls to the wrong handler. Cancel is marshalled both ways, so
		/// writing true in the handler is visible to the caller after return.
		/// </summary>
		[DispId(1)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void onOpen([In][Out] ref bool Cancel);

		/// <summary>
		/// Action and Response are marshalled as IDispatch pointers and, being ref, are marshalled
		/// back on return, so the implementer can replace them.
		/// </summary>
		[DispId(2)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void CustomAction([In][Out][MarshalAs(UnmanagedType.IDispatch)] ref object Action, [In][Out][MarshalAs(UnmanagedType.IDispatch)] ref object Response, [In][Out] ref bool Cancel);

		/// <summary>
		/// Name arrives as a BSTR converted to a managed string, and a new value assigned to it is
		/// converted back on return.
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
		/// Read is the only member here with no parameters, so nothing is marshalled in either
		/// direction.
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
		/// Attachment is passed as a typed interface pointer rather than as late-bound IDispatch,
		/// so the handler gets a typed reference.
		/// </summary>
		[DispId(13)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void AttachmentAdd([In][Out][MarshalAs(UnmanagedType.Interface)] ref Attachment Attachment);

		[DispId(14)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void AttachmentRead([In][Out][MarshalAs(UnmanagedType.Interface)] ref Attachment Attachment);

		[DispId(15)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void BeforeAttachmentSave([In][Out][MarshalAs(UnmanagedType.Interface)] ref Attachment Attachment, [In][Out] ref bool Cancel);

		/// <summary>
		/// Item comes as late-bound IDispatch, and both it and Cancel are returned to the caller
		/// after the handler runs.
		/// </summary>
		[DispId(16)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void BeforeDelete([In][Out][MarshalAs(UnmanagedType.IDispatch)] ref object Item, [In][Out] ref bool Cancel);
	}
}
