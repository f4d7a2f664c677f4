namespace MOM
{
    using System;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Coclass interface of RecurrencePatternClass: its default interface, with the same IID as
    /// _RecurrencePattern, so that new RecurrencePattern() creates the class.
    /// </summary>
    [ComImport, Guid("5E010AAD-9A0B-53E7-9E09-A260659634E1"), CoClass(typeof(RecurrencePatternClass))]
    public interface RecurrencePattern : _RecurrencePattern
    {
    }

    /// <summary>
    /// Default interface of RecurrencePatternClass: the methods the class implements and the
    /// properties OutlookProvider reads.
    /// </summary>
    [ComImport, Guid("5E010AAD-9A0B-53E7-9E09-A260659634E1"), TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    public interface _RecurrencePattern
    {
        [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1610809362)] [return: MarshalAs(UnmanagedType.Interface)]
        AppointmentItem GetOccurrence([In] System.DateTime StartDate);
        int DayOfMonth { get; set; }
        OlDaysOfWeek DayOfWeekMask { get; set; }
        int Duration { get; set; }
        DateTime EndTime { get; set; }
        Exceptions Exceptions { get; }
        int Instance { get; set; }
        int Interval { get; set; }
        int MonthOfYear { get; set; }
        bool NoEndDate { get; set; }
        int Occurrences { get; set; }
        DateTime PatternEndDate { get; set; }
        DateTime PatternStartDate { get; set; }
        OlRecurrenceType RecurrenceType { get; set; }
        DateTime StartTime { get; set; }
    }

    public partial class RecurrencePatternClass
    {
        // The properties _RecurrencePattern declares for OutlookProvider.
        public virtual extern int DayOfMonth { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern OlDaysOfWeek DayOfWeekMask { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern int Duration { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern DateTime EndTime { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern Exceptions Exceptions { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        public virtual extern int Instance { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern int Interval { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern int MonthOfYear { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern bool NoEndDate { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern int Occurrences { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern DateTime PatternEndDate { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern DateTime PatternStartDate { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern OlRecurrenceType RecurrenceType { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern DateTime StartTime { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
    }
}
