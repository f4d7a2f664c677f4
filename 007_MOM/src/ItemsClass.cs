/*
 * Exposes a COM item collection whose lookups return items as IDispatch-backed objects. Items can
 * be reached by index, by adding one of an optional type, by filtered search, or by first, last,
 * next and previous walks. Restrict returns another Items interface, so filters can be chained.
 * SetColumns, ResetColumns and Sort return nothing, so their effect lives in the object's own
 * state. GetRDO returns a Redemption RDOItems interface. __Items is declared as the event source,
 * so COM events arrive through __Items_Event.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace MOM {
  [ComImport]
  [Guid("62AF6560-9486-46CB-9C3F-075B5B3D60E2")]
  [ClassInterface(ClassInterfaceType.None)]
  [ComSourceInterfaces("MOM.__Items\0\0")]
  public partial class ItemsClass : _Items, Items, __Items_Event {
    /// <summary>
    /// The result is an IDispatch pointer seen as object. To reach its members, cast it to a
    /// concrete item interface or use late binding.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [DispId(1610809352)]
    [return: MarshalAs(UnmanagedType.IDispatch)]
    public virtual extern object Item([In][MarshalAs(UnmanagedType.Struct)] object Index);

    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [DispId(1610809353)]
    [return: MarshalAs(UnmanagedType.IDispatch)]
    public virtual extern object Add([In][Optional][MarshalAs(UnmanagedType.Struct)] object varType);

    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [DispId(1610809354)]
    [return: MarshalAs(UnmanagedType.IDispatch)]
    public virtual extern object Find([In][MarshalAs(UnmanagedType.BStr)] string Filter);

    /// <summary>
    /// FindNext takes no filter, so the items it returns depend only on state the COM object keeps
    /// between calls.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [DispId(1610809355)]
    [return: MarshalAs(UnmanagedType.IDispatch)]
    public virtual extern object FindNext();

    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [DispId(1610809356)]
    [return: MarshalAs(UnmanagedType.IDispatch)]
    public virtual extern object GetFirst();

    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [DispId(1610809357)]
    [return: MarshalAs(UnmanagedType.IDispatch)]
    public virtual extern object GetLast();

    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [DispId(1610809358)]
    [return: MarshalAs(UnmanagedType.IDispatch)]
    public virtual extern object GetNext();

    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [DispId(1610809359)]
    [return: MarshalAs(UnmanagedType.IDispatch)]
    public virtual extern object GetPrevious();

    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [DispId(1610809360)]
    public virtual extern void Remove([In] int Index);

    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [DispId(1610809361)]
    public virtual extern void ResetColumns();

    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [DispId(1610809362)]
    [return: MarshalAs(UnmanagedType.Interface)]
    public virtual extern Items Restrict([In][MarshalAs(UnmanagedType.BStr)] string Filter);

    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [DispId(1610809363)]
    public virtual extern void SetColumns([In][MarshalAs(UnmanagedType.BStr)] string Columns);

    /// <summary>
    /// When Descending is omitted, it is sent as Type.Missing, which COM receives as a missing
    /// VARIANT.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [DispId(1610809364)]
    public virtual extern void Sort([In][MarshalAs(UnmanagedType.BStr)] string Property, [In][Optional][MarshalAs(UnmanagedType.Struct)] object Descending);

    /// <summary>
    /// tmpStr is passed by reference as a BSTR. After the call it holds whatever the COM side wrote
    /// back, independent of the returned string.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [DispId(1610809384)]
    [return: MarshalAs(UnmanagedType.BStr)]
    public virtual extern string TotalStrComp2([In][Out][MarshalAs(UnmanagedType.BStr)] ref string tmpStr);

    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [DispId(1610809394)]
    [return: MarshalAs(UnmanagedType.Interface)]
    public virtual extern Redemption.RDOItems GetRDO();
  }
}
