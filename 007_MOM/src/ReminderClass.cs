/*
 * Imports the reminder COM coclass and routes its two actions, Dismiss and Snooze, through
 * _Reminder and Reminder. Neither returns a value, so failures show up only as exceptions.
 */
#pragma warning disable 1591

namespace MOM
{
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.GuidAttribute("A00140CE-D813-4CE3-A89F-4D31F9343B99")]
    [System.Runtime.InteropServices.ComImport()]
    public partial class ReminderClass : _Reminder, Reminder
    {
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610809353)]
        public virtual extern void Dismiss();
        
        /// <summary>
        /// SnoozeTime is an optional VARIANT; pass System.Type.Missing to leave it out.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610809354)]
        public virtual extern void Snooze([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] object SnoozeTime);
    }
}
