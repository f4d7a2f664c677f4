namespace MOM
{
    using System;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Coclass interface of ResultsClass: its default interface and event interface, with the same
    /// IID as _Results, so that new Results() creates the class.
    /// </summary>
    [ComImport, Guid("76F0909C-C05D-43CB-8350-8246849BD751"), CoClass(typeof(ResultsClass))]
    public interface Results : _Results, __Results_Event
    {
    }

    public partial interface _Results
    {
        int Count { get; }
        OlItemType DefaultItemType { get; set; }
        object Parent { [return: MarshalAs(UnmanagedType.IDispatch)] get; }
        object RawTable { [return: MarshalAs(UnmanagedType.Struct)] get; }
    }

    /// <summary>
    /// Event side of the __Results source interface, empty like __PostItem_Event: nothing here
    /// subscribes to these events; __Results_EventProvider and the sink helper keep the plumbing.
    /// </summary>
    [ComVisible(false), TypeLibType(TypeLibTypeFlags.FHidden)]
    public interface __Results_Event
    {
    }

    [ComVisible(false)]
    public delegate void __Results_ItemAddEventHandler([In][Out][MarshalAs(UnmanagedType.IDispatch)] ref object Item);

    [ComVisible(false)]
    public delegate void __Results_ItemChangeEventHandler([In][Out][MarshalAs(UnmanagedType.IDispatch)] ref object Item);

    public partial class ResultsClass
    {
        // The properties _Results declares for OutlookProvider.
        public virtual extern int Count { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        public virtual extern OlItemType DefaultItemType { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern object Parent { [return: MarshalAs(UnmanagedType.IDispatch)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        public virtual extern object RawTable { [return: MarshalAs(UnmanagedType.Struct)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
    }
}
