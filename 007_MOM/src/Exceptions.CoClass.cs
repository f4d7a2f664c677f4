namespace MOM
{
    using System;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Coclass interface of ExceptionsClass: its default interface, with the same IID as
    /// _Exceptions, so that new Exceptions() creates the class.
    /// </summary>
    [ComImport, Guid("D625D84D-FD6C-43CC-9855-E5CD875CD980"), CoClass(typeof(ExceptionsClass))]
    public interface Exceptions : _Exceptions
    {
    }

    public partial interface _Exceptions
    {
        int Count { get; }
    }

    public partial class ExceptionsClass
    {
        // The properties _Exceptions declares for OutlookProvider.
        public virtual extern int Count { [MethodImpl(MethodImplOptions.InternalCall)] get; }
    }

    /// <summary>
    /// One changed or deleted occurrence of a recurring item, as _Exceptions.Item returns it; MOM
    /// has no creatable class for it.
    /// </summary>
    [ComImport, Guid("C8D49B7A-9C1E-52D0-85BE-E1E355900F38"), TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    public interface Exception
    {
        AppointmentItem AppointmentItem { get; }
        bool Deleted { get; }
        DateTime OriginalDate { get; }
    }
}
