namespace MOM
{
    using System;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Coclass interface of AddressEntriesClass: its default interface, with the same IID as
    /// _AddressEntries, so that new AddressEntries() creates the class.
    /// </summary>
    [ComImport, Guid("D1FCC21A-20F5-4E86-A3A3-F48FB6F5B3D3"), CoClass(typeof(AddressEntriesClass))]
    public interface AddressEntries : _AddressEntries
    {
    }
}
