/*
 * Exposes the COM ItemProperty class to .NET, and the runtime forwards its Delete member straight
 * to the COM object.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace MOM {
  [ComImport]
  [Guid("DF8F32DF-E7AF-4BDF-BD75-4B356320F8DF")]
  [ClassInterface(ClassInterfaceType.None)]
  public class ItemPropertyClass : _ItemProperty, ItemProperty
  {
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [DispId(1610809355)]
    public virtual extern void Delete();
  }
}
