/*
 * Imports a creatable search coclass: FCanCreate lets new SearchClass() create the COM object by
 * the CLSID in the Guid attribute. doStop and Save are routed through _Search and Search.
 */
#pragma warning disable 1591

namespace MOM
{
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate)]
    [System.Runtime.InteropServices.GuidAttribute("45C8F3CF-B221-4011-BBBF-CAA04571CD91")]
    [System.Runtime.InteropServices.ComImport()]
    public class SearchClass : _Search, Search
    {
        /// <summary>
        /// doStop takes no arguments and returns nothing, so failures show up only as exceptions.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610809354)]
        public virtual extern void doStop();
        
        /// <summary>
        /// Name crosses as a BSTR, and the result comes back as a MOM.MAPIFolder interface wrapper.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610809355)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        public virtual extern MOM.MAPIFolder Save([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string Name);
    }
}
