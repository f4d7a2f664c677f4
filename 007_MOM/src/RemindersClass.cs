/*
 * Imports the reminders collection coclass for lookup and removal, and names __Reminders as its
 * event source, so handlers attached through __Reminders_Event are connected to the COM object's
 * events. The ComSourceInterfaces string separates interface names with null characters and ends
 * with two of them.
 */
#pragma warning disable 1591

namespace MOM
{
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.ComSourceInterfacesAttribute("MOM.__Reminders\0\0")]
    [System.Runtime.InteropServices.GuidAttribute("1D47E0C9-59AD-46DA-A966-5543458F99FA")]
    [System.Runtime.InteropServices.ComImport()]
    public partial class RemindersClass : _Reminders, Reminders, __Reminders_Event
    {
        /// <summary>
        /// Index is a VARIANT, and the result is wrapped as a Reminder interface.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610809349)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        public virtual extern Reminder Item([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] object Index);
        
        /// <summary>
        /// Remove takes a VARIANT like Item, not an int as in RecipientsClass, so it accepts the
        /// same kind of argument as Item.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610809350)]
        public virtual extern void Remove([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] object Index);
    }
}
