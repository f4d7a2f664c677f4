namespace MOM
{
    using System;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Coclass interface of SearchClass: its default interface, with the same IID as _Search, so
    /// that new Search() creates the class.
    /// </summary>
    [ComImport, Guid("3ED1ACC8-90D2-4FE0-8DDE-711C09CCFB85"), CoClass(typeof(SearchClass))]
    public interface Search : _Search
    {
    }
}
