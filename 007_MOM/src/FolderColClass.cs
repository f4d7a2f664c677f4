/*
 * Lets managed code drive a COM-creatable keyed collection. Objects go in through Add with an
 * optional string key and are looked up by subject, display name or name. They are changed,
 * removed, rebuilt or swapped by index. Every member is extern with runtime InternalCall, so the
 * CLR forwards each call to the COM object and no logic runs here. With ClassInterfaceType.None,
 * callers reach the members only through the implemented interfaces.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace MOM {
  [ComImport]
  [Guid("56801E0A-5C58-4A04-82D5-4B4CCB8DFEA1")]
  [TypeLibType(TypeLibTypeFlags.FCanCreate)]
  [ClassInterface(ClassInterfaceType.None)]
  public class FolderColClass : _FolderCol, FolderCol, System.Collections.IEnumerable {
    /// <summary>
    /// Both arguments are marshaled by reference, as a VARIANT and a BSTR, so whatever the COM side
    /// leaves in Obj or sKey is copied back into the caller's variables when the call returns.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [DispId(1610809349)]
    public virtual extern void Add([In][Out][MarshalAs(UnmanagedType.Struct)] ref object Obj, [In][Out][Optional][MarshalAs(UnmanagedType.BStr)] ref string sKey);

    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [DispId(1610809350)]
    [return: MarshalAs(UnmanagedType.Struct)]
    public virtual extern object SetItem([In][Out][MarshalAs(UnmanagedType.Struct)] ref object tmpItem, [In] int Index);

    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [DispId(1610809351)]
    [return: MarshalAs(UnmanagedType.Struct)]
    public virtual extern object GetBySubject([In][MarshalAs(UnmanagedType.BStr)] string Subject);

    /// <summary>
    /// GetBySubject and GetByName return a VARIANT unwrapped to object. This one returns a typed
    /// Attachment interface pointer, so the caller gets it without a cast.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [DispId(1610809352)]
    [return: MarshalAs(UnmanagedType.Interface)]
    public virtual extern Attachment GetByDisplayName([In][MarshalAs(UnmanagedType.BStr)] string DisplayName);

    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [DispId(1610809353)]
    [return: MarshalAs(UnmanagedType.Struct)]
    public virtual extern object GetByName([In][MarshalAs(UnmanagedType.BStr)] string Name);

    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [DispId(1610809354)]
    public virtual extern void Remove([In][Out] ref int Index);

    /// <summary>
    /// DispId -4 is the COM new-enum member. The custom marshaler wraps the IEnumVARIANT it returns
    /// as an IEnumerator, which is what lets foreach walk this class through IEnumerable.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [TypeLibFunc(TypeLibFuncFlags.FHidden)]
    [DispId(-4)]
    [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    public virtual extern System.Collections.IEnumerator GetEnumerator();

    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [DispId(1610809355)]
    public virtual extern void Class_Initialize();

    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [DispId(1610809357)]
    public virtual extern void Rebuild([In][Out] ref int Index);

    /// <summary>
    /// Both indexes go in and out, so the caller's variables hold whatever the COM side wrote once
    /// the call returns.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [DispId(1610809358)]
    public virtual extern void Exchange([In][Out] ref int Index1, [In][Out] ref int Index2);
  }
}
