/*
 * Imports the recurrence-pattern COM coclass and routes GetOccurrence through _RecurrencePattern
 * and RecurrencePattern. DefaultMember names RecurrenceType as the member that late-bound callers
 * reach when they call the object with no member name.
 */
#pragma warning disable 1591

namespace MOM
{
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Reflection.DefaultMemberAttribute("RecurrenceType")]
    [System.Runtime.InteropServices.GuidAttribute("C4DE92A1-FAFF-4F4B-9BD2-F512376F9F06")]
    [System.Runtime.InteropServices.ComImport()]
    public partial class RecurrencePatternClass : _RecurrencePattern, RecurrencePattern
    {
        /// <summary>
        /// StartDate crosses as an OLE Automation DATE, and the match comes back as an
        /// AppointmentItem interface.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610809362)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        public virtual extern AppointmentItem GetOccurrence([System.Runtime.InteropServices.InAttribute()] System.DateTime StartDate);
    }
}
