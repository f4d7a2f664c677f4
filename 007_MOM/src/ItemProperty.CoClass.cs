namespace MOM
{
    using System;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Coclass interface of ItemPropertyClass: its default interface, with the same IID as
    /// _ItemProperty, so that new ItemProperty() creates the class.
    /// </summary>
    [ComImport, Guid("159E3B7D-F32A-44B5-A9CB-28F60E518377"), CoClass(typeof(ItemPropertyClass))]
    public interface ItemProperty : _ItemProperty
    {
    }
}
