/*
 * Declares a dispatch-only COM interface with six notifications about reminders: before one is
 * shown, and when one is added, changed, fired, removed or snoozed. The runtime routes each call
 * by its DispId, not by its name or order.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using __MIDL___MIDL_itf_MOM_0362_0002;
using __MIDL___MIDL_itf_MOM_0362_0108;

namespace MOM
{
	[Guid("4696F754-DBB0-4E92-941E-1C9D38711DE9")]
	[TypeLibType(4240)]
	[ComImport]
	[InterfaceType(2)]
	public interface __Reminders
	{
		/// <summary>
		/// Cancel is marshalled in and out, so a value the handler writes is returned to the
		/// caller.
		/// </summary>
		[DispId(1)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void BeforeReminderShow([In][Out] ref bool Cancel);

		/// <summary>
		/// ReminderObject is a typed Reminder interface pointer passed by reference, so a
		/// replacement object is marshalled back.
		/// </summary>
		[DispId(2)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void ReminderAdd([In][Out][MarshalAs(UnmanagedType.Interface)] ref Reminder ReminderObject);

		[DispId(3)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void ReminderChange([In][Out][MarshalAs(UnmanagedType.Interface)] ref Reminder ReminderObject);

		[DispId(4)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void ReminderFire([In][Out][MarshalAs(UnmanagedType.Interface)] ref Reminder ReminderObject);

		/// <summary>
		/// ReminderRemove carries no argument, unlike add, change, fire and snooze, which each pass
		/// a Reminder.
		/// </summary>
		[DispId(5)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void ReminderRemove();

		[DispId(6)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void Snooze([In][Out][MarshalAs(UnmanagedType.Interface)] ref Reminder ReminderObject);
	}
}
