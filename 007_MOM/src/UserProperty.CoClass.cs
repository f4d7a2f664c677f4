namespace MOM
{
    using System;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Coclass interface of UserPropertyClass: its default interface, with the same IID as
    /// _UserProperty, so that new UserProperty() creates the class.
    /// </summary>
    [ComImport, Guid("272BA49A-2601-4A2F-8948-36C1535308C7"), CoClass(typeof(UserPropertyClass))]
    public interface UserProperty : _UserProperty
    {
    }

    public partial interface _UserProperty
    {
        string Formula { get; set; }
        bool IsUserProperty { get; }
        string Name { get; }
        object Parent { [return: MarshalAs(UnmanagedType.IDispatch)] get; }
        string ValidationFormula { get; set; }
        string ValidationText { get; set; }
        [DispId(0)]
        object Value { [return: MarshalAs(UnmanagedType.Struct)] get; [param: MarshalAs(UnmanagedType.Struct)] set; }
        OlUserPropertyType momType { get; }
    }

    public partial class UserPropertyClass
    {
        // The properties _UserProperty declares for OutlookProvider.
        public virtual extern string Formula { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern bool IsUserProperty { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        public virtual extern string Name { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        public virtual extern object Parent { [return: MarshalAs(UnmanagedType.IDispatch)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        public virtual extern string ValidationFormula { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern string ValidationText { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(0)]
        public virtual extern object Value { [return: MarshalAs(UnmanagedType.Struct)] [MethodImpl(MethodImplOptions.InternalCall)] get; [param: MarshalAs(UnmanagedType.Struct)] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern OlUserPropertyType momType { [MethodImpl(MethodImplOptions.InternalCall)] get; }
    }
}
