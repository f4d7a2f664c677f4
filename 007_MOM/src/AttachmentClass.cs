/*
 * Wraps a COM attachment object so managed code can call it. Creating an instance makes the
 * runtime create the COM object from the class GUID. Each extern method has no managed body; the
 * runtime forwards the call to the COM object through the attachment interfaces the class
 * implements.
 */
namespace MOM {
    using System.Runtime.InteropServices;
    
    
    [System.Reflection.DefaultMemberAttribute("DisplayName")]
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("B9B9032E-C180-43D6-B9E3-246251683187")]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public partial class AttachmentClass : _Attachment, Attachment {
        
        /// <summary>
        /// Nothing runs in managed code here: the runtime routes the call into the COM object
        /// behind the wrapper.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610809354)]
        public virtual extern void Delete();
        
        /// <summary>
        /// Path is sent to the COM side as a BSTR and flows in one direction only; a null string
        /// arrives there as a null BSTR.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610809355)]
        public virtual extern void SaveAsFile([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string Path);
    }
}
