/*
 * Declares the COM interface behind an item collection so managed code can call it early-bound. It
 * carries read-only context properties, a few read/write values, and the retrieval, search, sort
 * and column methods. Those methods use the same DispIds as ItemsClass, so a late-bound call by id
 * reaches the same member. A ComImport interface is laid out in declaration order, so reordering
 * or inserting members would shift vtable slots. TypeLibTypeFlags.FHidden hides it from
 * type-library browsers.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace MOM {
  /// <summary>
  /// Represents a collection of items within a folder.
  /// </summary>
  [ComImport]
  [Guid("506BCA9B-7925-4473-990D-D17A7A797EFF")]
  [TypeLibType(TypeLibTypeFlags.FHidden)]
  public interface Items___v0 {
    /// <summary>
    /// Each property carries one DispId shared by its get and set accessors. IDispatch tells a read
    /// from a write by invoke kind, not by id.
    /// </summary>
    [DispId(1073938439)]
    short  i { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)][DispId(1073938439)]  get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)][DispId(1073938439)][param: In]  set; }

    [DispId(1073938442)]
    bool  isOK { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)][DispId(1073938442)]  get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)][DispId(1073938442)][param: In]  set; }

    /// <summary>
    /// Application and Session are read-only and come back as interface pointers wrapped in
    /// runtime-callable objects.
    /// </summary>
    [DispId(1745027079)]
    Application  Application { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)][DispId(1745027079)][return: MarshalAs(UnmanagedType.Interface)]  get; }

    [DispId(1745027078)]
    OlObjectClass  Class { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)][DispId(1745027078)]  get; }

    [DispId(1745027077)]
    NameSpace  Session { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)][DispId(1745027077)][return: MarshalAs(UnmanagedType.Interface)]  get; }

    /// <summary>
    /// Parent comes back as a plain IDispatch object, so its concrete type has to be reached by
    /// casting or late binding.
    /// </summary>
    [DispId(1745027076)]
    object  Parent { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)][DispId(1745027076)][return: MarshalAs(UnmanagedType.IDispatch)]  get; }

    /// <summary>
    /// Count is read-only, and the valid range of indexes for Item is decided by the COM object.
    /// </summary>
    [DispId(1745027075)]
    int  Count { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)][DispId(1745027075)]  get; }

    /// <summary>
    /// Index is a VARIANT sent by value, unlike ItemPropertiesClass.Item, which takes its index by
    /// reference.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    [DispId(1610809352)]
    [return: MarshalAs(UnmanagedType.IDispatch)]
    object Item([In][MarshalAs(UnmanagedType.Struct)] object Index);

    /// <summary>
    /// RawTable is a VARIANT unwrapped to object, so its runtime type depends on what the COM side
    /// puts in it.
    /// </summary>
    [DispId(1745027074)]
    object  RawTable { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)][DispId(1745027074)][return: MarshalAs(UnmanagedType.Struct)]  get; }

    [DispId(1745027073)]
    bool  IncludeRecurrences { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)][DispId(1745027073)]  get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)][DispId(1745027073)][param: In]  set; }

    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    [DispId(1610809353)]
    [return: MarshalAs(UnmanagedType.IDispatch)]
    object Add([In][Optional][MarshalAs(UnmanagedType.Struct)] object varType);

    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    [DispId(1610809354)]
    [return: MarshalAs(UnmanagedType.IDispatch)]
    object Find([In][MarshalAs(UnmanagedType.BStr)] string Filter);

    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    [DispId(1610809355)]
    [return: MarshalAs(UnmanagedType.IDispatch)]
    object FindNext();

    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    [DispId(1610809356)]
    [return: MarshalAs(UnmanagedType.IDispatch)]
    object GetFirst();

    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    [DispId(1610809357)]
    [return: MarshalAs(UnmanagedType.IDispatch)]
    object GetLast();

    /// <summary>
    /// GetNext takes no position argument, so successive calls rely on state held inside the COM
    /// object.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    [DispId(1610809358)]
    [return: MarshalAs(UnmanagedType.IDispatch)]
    object GetNext();

    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    [DispId(1610809359)]
    [return: MarshalAs(UnmanagedType.IDispatch)]
    object GetPrevious();

    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    [DispId(1610809360)]
    void Remove([In] int Index);

    /// <summary>
    /// ResetColumns and SetColumns return nothing, so their effect shows only through later calls
    /// on the same object.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    [DispId(1610809361)]
    void ResetColumns();

    /// <summary>
    /// Restrict returns an Items interface, so further Restrict, Sort or Find calls can be made on
    /// the result.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    [DispId(1610809362)]
    [return: MarshalAs(UnmanagedType.Interface)]
    Items Restrict([In][MarshalAs(UnmanagedType.BStr)] string Filter);

    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    [DispId(1610809363)]
    void SetColumns([In][MarshalAs(UnmanagedType.BStr)] string Columns);

    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    [DispId(1610809364)]
    void Sort([In][MarshalAs(UnmanagedType.BStr)] string Property, [In][Optional][MarshalAs(UnmanagedType.Struct)] object Descending);

    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    [DispId(1610809384)]
    [return: MarshalAs(UnmanagedType.BStr)]
    string TotalStrComp2([In][Out][MarshalAs(UnmanagedType.BStr)] ref string tmpStr);

    /// <summary>
    /// GetRDO hands back a Redemption RDOItems interface pointer, letting callers move from this
    /// interface to that library's item collection.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    [DispId(1610809394)]
    [return: MarshalAs(UnmanagedType.Interface)]
    Redemption.RDOItems GetRDO();
  }
}
