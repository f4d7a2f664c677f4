namespace MOM
{
    using System;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Coclass interface of FolderColClass: its default interface, with the same IID as _FolderCol,
    /// so that new FolderCol() creates the class.
    /// </summary>
    [ComImport, Guid("1E8A7033-25B0-4527-AE45-863A90102E04"), CoClass(typeof(FolderColClass))]
    public interface FolderCol : _FolderCol
    {
    }
}
