/*
 * Declares an empty internal interface, marked with COM interop attributes, which the event
 * provider class in this namespace implements.
 */
#pragma warning disable 1591

namespace MOM {
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4160)))]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(((short)(1)))]
    [System.Runtime.InteropServices.GuidAttribute("f85dac3b-9247-4b21-919d-b44330b245cb")]
    internal interface __PostItem_Event {
    }
}

#pragma warning restore 1591
