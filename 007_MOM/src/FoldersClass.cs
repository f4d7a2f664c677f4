/*
 * Hands managed code a COM folder collection that yields MAPIFolder objects by index or key, by
 * first, last, next and previous walks, and by creating a folder from a name. ComSourceInterfaces
 * names __Folders as the event source, terminated by the double null the attribute's list format
 * needs. That is why the class also implements __Folders_Event, so events raised by the COM object
 * reach .NET handlers.
 */
using System.CodeDom.Compiler;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace MOM {
  [ComImport]
  [Guid("20CD605E-CE94-4725-8BA1-BA57084C24F3")]
  [ComSourceInterfaces("MOM.__Folders\0\0")]
  [TypeLibType(TypeLibTypeFlags.FCanCreate)]
  [ClassInterface(ClassInterfaceType.None)]
  public partial class FoldersClass : _Folders, Folders, __Folders_Event
  {
    /// <summary>
    /// IndexKey is a VARIANT, so a number or a string can be passed. How it is read is up to the
    /// COM object.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [DispId(1610809351)]
    [return: MarshalAs(UnmanagedType.Interface)]
    public virtual extern MAPIFolder Item([In][MarshalAs(UnmanagedType.Struct)] object IndexKey);

    /// <summary>
    /// The varType default is a compile-time constant copied into each call site. Changing it here
    /// affects callers only once they are recompiled.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [DispId(1610809352)]
    [return: MarshalAs(UnmanagedType.Interface)]
    public virtual extern MAPIFolder Add([In][MarshalAs(UnmanagedType.BStr)] string Name, [In] OlDefaultFolders varType = OlDefaultFolders.olFolderTopLevel);

    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [DispId(1610809353)]
    [return: MarshalAs(UnmanagedType.Interface)]
    public virtual extern MAPIFolder GetFirst();

    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [DispId(1610809354)]
    [return: MarshalAs(UnmanagedType.Interface)]
    public virtual extern MAPIFolder GetLast();

    /// <summary>
    /// GetNext and GetPrevious take no argument, so what they return depends only on state the COM
    /// object keeps between calls.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [DispId(1610809355)]
    [return: MarshalAs(UnmanagedType.Interface)]
    public virtual extern MAPIFolder GetNext();

    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [DispId(1610809356)]
    [return: MarshalAs(UnmanagedType.Interface)]
    public virtual extern MAPIFolder GetPrevious();

    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [DispId(1610809357)]
    public virtual extern void Remove([In] int Index);
  }
}
