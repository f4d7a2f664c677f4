/*
 * Declares the managed face of a COM class: its extern methods have no managed body, and the
 * runtime forwards each call to the COM object created from the class GUID, matched by DispId or
 * interface slot.
 */
using System;
using System.Reflection.Emit;
using System.Runtime;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace MOM
{
	[ClassInterface(ClassInterfaceType.None)]
	[Guid("0DA9B7E5-2F1C-43C7-A992-E0A242FD2E8F")]
	[ComImport]
	public partial class RecipientClass : _Recipient, Recipient
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809360)]
		public virtual extern void Delete();
		
		/// <summary>
		/// CompleteFormat is an optional VARIANT, so C# callers may leave it out.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809361)]
		[return: MarshalAs(UnmanagedType.BStr)]
		public virtual extern string FreeBusy([In] DateTime Start, [In] int MinPerChar, [MarshalAs(UnmanagedType.Struct)][Optional][In] object CompleteFormat);
		
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809362)]
		public virtual extern bool Resolve();
		
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809364)]
		[return: MarshalAs(UnmanagedType.Interface)]
		public virtual extern Redemption.RDORecipient GetRDO();
	}
}
