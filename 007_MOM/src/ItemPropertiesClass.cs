/*
 * Wraps a COM collection of ItemProperty objects. Item fetches one by an index sent as a
 * by-reference VARIANT, Add creates one from a name and an OlUserPropertyType, and Remove drops
 * one by integer position.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace MOM {
  [ComImport]
  [Guid("AC2843A7-3A9F-4174-A8C8-58612B89E321")]
  [ClassInterface(ClassInterfaceType.None)]
  public partial class ItemPropertiesClass : _ItemProperties, ItemProperties
  {
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [DispId(1610809349)]
    [return: MarshalAs(UnmanagedType.Interface)]
    public virtual extern ItemProperty Item([In][Out][MarshalAs(UnmanagedType.Struct)] ref object Index);

    /// <summary>
    /// An omitted AddToFolderFields or DisplayFormat argument is sent as Type.Missing, which COM
    /// receives as a missing VARIANT rather than a value.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [DispId(1610809350)]
    [return: MarshalAs(UnmanagedType.Interface)]
    public virtual extern ItemProperty Add([In][MarshalAs(UnmanagedType.BStr)] string Name,
      [In] OlUserPropertyType iType,
      [In][Optional][MarshalAs(UnmanagedType.Struct)] object AddToFolderFields,
      [In][Optional][MarshalAs(UnmanagedType.Struct)] object DisplayFormat);

    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [DispId(1610809351)]
    public virtual extern void Remove([In] int Index);
  }
}
