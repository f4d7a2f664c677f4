namespace MOM
{
    using System;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Coclass interface of RemindersClass: its default interface and event interface, with the
    /// same IID as _Reminders, so that new Reminders() creates the class.
    /// </summary>
    [ComImport, Guid("42533DA4-4B53-481B-BE87-BEB900C8E020"), CoClass(typeof(RemindersClass))]
    public interface Reminders : _Reminders, __Reminders_Event
    {
    }

    public partial interface _Reminders
    {
        int Count { get; }
        object Parent { [return: MarshalAs(UnmanagedType.IDispatch)] get; }
    }

    /// <summary>
    /// Event side of the __Reminders source interface, empty like __PostItem_Event: nothing here
    /// subscribes to these events; __Reminders_EventProvider and the sink helper keep the plumbing.
    /// </summary>
    [ComVisible(false), TypeLibType(TypeLibTypeFlags.FHidden)]
    public interface __Reminders_Event
    {
    }

    [ComVisible(false)]
    public delegate void __Reminders_ReminderAddEventHandler([In][Out][MarshalAs(UnmanagedType.Interface)] ref Reminder ReminderObject);

    [ComVisible(false)]
    public delegate void __Reminders_ReminderChangeEventHandler([In][Out][MarshalAs(UnmanagedType.Interface)] ref Reminder ReminderObject);

    [ComVisible(false)]
    public delegate void __Reminders_ReminderFireEventHandler([In][Out][MarshalAs(UnmanagedType.Interface)] ref Reminder ReminderObject);

    [ComVisible(false)]
    public delegate void __Reminders_SnoozeEventHandler([In][Out][MarshalAs(UnmanagedType.Interface)] ref Reminder ReminderObject);

    public partial class RemindersClass
    {
        // The properties _Reminders declares for OutlookProvider.
        public virtual extern int Count { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        public virtual extern object Parent { [return: MarshalAs(UnmanagedType.IDispatch)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
    }
}
