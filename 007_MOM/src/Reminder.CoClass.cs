namespace MOM
{
    using System;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Coclass interface of ReminderClass: its default interface, with the same IID as _Reminder,
    /// so that new Reminder() creates the class.
    /// </summary>
    [ComImport, Guid("49E78BCC-3B4D-5F05-BBC7-C037AEA2D5D0"), CoClass(typeof(ReminderClass))]
    public interface Reminder : _Reminder
    {
    }

    /// <summary>
    /// Default interface of ReminderClass: the methods the class implements and the properties
    /// OutlookProvider reads.
    /// </summary>
    [ComImport, Guid("49E78BCC-3B4D-5F05-BBC7-C037AEA2D5D0"), TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    public interface _Reminder
    {
        [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1610809353)]
        void Dismiss();
        [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1610809354)]
        void Snooze([In] [Optional] [MarshalAs(UnmanagedType.Struct)] object SnoozeTime);
        string Caption { get; }
        bool IsVisible { get; }
        object Item { [return: MarshalAs(UnmanagedType.IDispatch)] get; }
        DateTime NextReminderDate { get; }
        DateTime OriginalReminderDate { get; }
        object Parent { [return: MarshalAs(UnmanagedType.IDispatch)] get; }
    }

    public partial class ReminderClass
    {
        // The properties _Reminder declares for OutlookProvider.
        public virtual extern string Caption { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        public virtual extern bool IsVisible { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        public virtual extern object Item { [return: MarshalAs(UnmanagedType.IDispatch)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        public virtual extern DateTime NextReminderDate { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        public virtual extern DateTime OriginalReminderDate { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        public virtual extern object Parent { [return: MarshalAs(UnmanagedType.IDispatch)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
    }
}
