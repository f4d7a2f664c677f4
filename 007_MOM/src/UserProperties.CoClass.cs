namespace MOM
{
    using System;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Coclass interface of UserPropertiesClass: its default interface, with the same IID as
    /// _UserProperties, so that new UserProperties() creates the class.
    /// </summary>
    [ComImport, Guid("05478113-9118-48F8-A83B-F92BC389B1C2"), CoClass(typeof(UserPropertiesClass))]
    public interface UserProperties : _UserProperties
    {
    }

    public partial interface _UserProperties
    {
        int Count { get; }
        object Parent { [return: MarshalAs(UnmanagedType.IDispatch)] get; }
    }

    public partial class UserPropertiesClass
    {
        // The properties _UserProperties declares for OutlookProvider.
        public virtual extern int Count { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        public virtual extern object Parent { [return: MarshalAs(UnmanagedType.IDispatch)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
    }
}
