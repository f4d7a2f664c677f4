/*
 * Declares a dispatch-only COM interface that receives three notifications, each reached by its
 * DispId: an item added, an item changed and an item removed.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using __MIDL___MIDL_itf_MOM_0362_0002;
using __MIDL___MIDL_itf_MOM_0362_0084;

namespace MOM
{
	[Guid("E482AB9B-B63D-40AF-9532-ADC2608E1977")]
	[TypeLibType(4240)]
	[ComImport]
	[InterfaceType(2)]
	public interface __Results
	{
		/// <summary>
		/// Item is late-bound IDispatch passed by reference, and ItemRemove below passes no item at
		/// all.
		/// </summary>
		[DispId(1)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void ItemAdd([In][Out][MarshalAs(UnmanagedType.IDispatch)] ref object Item);

		[DispId(2)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void ItemChange([In][Out][MarshalAs(UnmanagedType.IDispatch)] ref object Item);

		[DispId(3)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void ItemRemove();
	}
}
