/*
 * Wraps a COM coclass for a collection of address lists, whose only member here, Item, forwards an
 * index VARIANT to the COM object and returns the matching list as a wrapped interface.
 */
namespace MOM
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ClassInterface(ClassInterfaceType.None)]
    [Guid("6A1AAAD2-A18B-423A-B867-4A5B5C2CCDD5")]
    [ComImport]
    public partial class AddressListsClass : _AddressLists, AddressLists
    {
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(0x60030005)]
        public virtual extern AddressList Item([In, MarshalAs(UnmanagedType.Struct)] object Index);
    }
}
