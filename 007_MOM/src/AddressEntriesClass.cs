/*
 * Declares a managed wrapper for a COM coclass that holds address entries. It supports lookup by
 * index, adding entries, stepping through them with a cursor, and sorting. No method has a managed
 * body: ComImport together with InternalCall externs makes the runtime forward every call to the
 * COM object through the interfaces it implements, so all behaviour and state live on the COM
 * side.
 */
namespace MOM
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    /// <summary>
    /// ClassInterfaceType.None stops the runtime from generating a class interface, so COM sees
    /// only _AddressEntries and AddressEntries, and the Guid is the class identifier used for this
    /// coclass.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("FFBD12F8-3941-44BC-8302-1767FF72A35D")]
    [ComImport]
    public class AddressEntriesClass : _AddressEntries, AddressEntries
    {
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(0x60030006)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern AddressEntry Item([In, MarshalAs(UnmanagedType.Struct)] object Index);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(0x60030007)]
        public virtual extern AddressEntry Add([In, MarshalAs(UnmanagedType.BStr)] string strType, [In, MarshalAs(UnmanagedType.Struct), Optional] object Name, [Optional, In, MarshalAs(UnmanagedType.Struct)] object Address);
        [DispId(0x60030008)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern AddressEntry GetFirst();
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(0x60030009)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern AddressEntry GetLast();
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(0x6003000a)]
        public virtual extern AddressEntry GetNext();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(0x6003000b)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern AddressEntry GetPrevious();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(0x6003000c)]
        public virtual extern void Sort([Optional, In, MarshalAs(UnmanagedType.Struct)] object Property, [Optional, In, MarshalAs(UnmanagedType.Struct)] object Order);
    }
}
