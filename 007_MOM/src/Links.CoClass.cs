namespace MOM
{
    using System;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Coclass interface of LinksClass: its default interface, with the same IID as _Links, so that
    /// new Links() creates the class.
    /// </summary>
    [ComImport, Guid("CB201924-8762-4395-9CF5-BE3C8CAE59AE"), CoClass(typeof(LinksClass))]
    public interface Links : _Links
    {
    }

    public partial interface _Links
    {
        int Count { get; }
    }

    public partial class LinksClass
    {
        // The properties _Links declares for OutlookProvider.
        public virtual extern int Count { [MethodImpl(MethodImplOptions.InternalCall)] get; }
    }
}
