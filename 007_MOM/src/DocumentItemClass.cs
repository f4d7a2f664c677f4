/*
 * Declares a COM-imported class whose methods have no managed bodies: each extern, InternalCall
 * member is forwarded by the runtime to the wrapped COM object and matched by its DispId, and
 * these are the same DispIds that DocumentItem___v0 gives its methods of the same names. Subject
 * is named the default member, and __DocumentItem is named as the event source interface.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace MOM
{
	[ClassInterface(ClassInterfaceType.None)]
	[Guid("AAD07538-7F09-406E-BE8D-8CF58C74057D")]
	[ComSourceInterfaces("MOM.__DocumentItem\0\0")]
	[DefaultMember("Subject")]
	[ComImport]
	public partial class DocumentItemClass : _DocumentItem, DocumentItem, __DocumentItem_Event
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809388)]
		public virtual extern void ShowCategoriesDialog();

		[DispId(1610809380)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void doClose([In] OlInspectorClose SaveMode);

		/// <summary>
		/// Copy hands back an IDispatch pointer, seen in .NET as a plain object that callers cast
		/// or use late bound.
		/// </summary>
		[DispId(1610809381)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		public virtual extern object Copy();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809382)]
		public virtual extern void Delete();

		/// <summary>
		/// Modal crosses as a VARIANT and may be left out by callers.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809383)]
		public virtual extern void Display([In][Optional][MarshalAs(UnmanagedType.Struct)] object Modal);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		[DispId(1610809384)]
		public virtual extern object Move([MarshalAs(UnmanagedType.Interface)] [In] MAPIFolder DestFldr);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809385)]
		public virtual extern void PrintOut();

		[DispId(1610809386)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void Save();

		[DispId(1610809387)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void SaveAs([MarshalAs(UnmanagedType.BStr)] [In] string Path, [MarshalAs(UnmanagedType.Struct)] [Optional] [In] object varType);

		/// <summary>
		/// get_Fields and set_Fields together read and write one value keyed by an integer PropTag,
		/// carried as a VARIANT, under two separate DispIds.
		/// </summary>
		[DispId(1610809390)]
		[return: MarshalAs(UnmanagedType.Struct)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern object get_Fields([In] int PropTag);

		[DispId(1610809391)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void set_Fields([In] int PropTag, [In][MarshalAs(UnmanagedType.Struct)] object Value);

		/// <summary>
		/// GUID is passed as a BSTR string rather than a System.Guid, and ID as a VARIANT.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809392)]
		public virtual extern int GetIDsFromName([MarshalAs(UnmanagedType.BStr)][In] string GUID, [In][MarshalAs(UnmanagedType.Struct)] object ID);
	}
}
