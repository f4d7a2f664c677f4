namespace MOM
{
    using System;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Coclass interface of AddressEntryClass: its default interface, with the same IID as
    /// _AddressEntry, so that new AddressEntry() creates the class.
    /// </summary>
    [ComImport, Guid("24032E07-4378-4249-8B60-8B510EE28E1A"), CoClass(typeof(AddressEntryClass))]
    public interface AddressEntry : _AddressEntry
    {
    }
}
