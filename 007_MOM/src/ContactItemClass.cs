/*
 * Wraps a COM contact item. Its methods close, copy, delete, display, move, print and save the
 * item, return a MailItem from ForwardAsVcard, show a categories dialog, add or remove a picture,
 * read and write values keyed by an int PropTag, and return a Redemption RDOContactItem.
 * ComSourceInterfaces names MOM.__ContactItem as the event source, in a string ending in two null
 * characters. This lets handlers attached through __ContactItem_Event receive events the COM
 * object raises. Every method here is extern and runs inside the COM object.
 */
namespace MOM {
    using System.Runtime.InteropServices;
    
    
    [System.Reflection.DefaultMemberAttribute("Subject")]
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("16DB1444-24B2-455C-AFBF-C1B4790759A8")]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.ComSourceInterfacesAttribute("MOM.__ContactItem\0\0")]
    public partial class ContactItemClass : _ContactItem, ContactItem, __ContactItem_Event {
        
        /// <summary>
        /// SaveMode crosses as the integer behind OlInspectorClose. The name doClose stands as
        /// written.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610809497)]
        public virtual extern void doClose([System.Runtime.InteropServices.InAttribute()] OlInspectorClose SaveMode);
        
        /// <summary>
        /// The copy comes back as a bare IDispatch typed object, so callers must cast it to the
        /// item interface they expect.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        [System.Runtime.InteropServices.DispIdAttribute(1610809498)]
        public virtual extern object Copy();
        
        /// <summary>
        /// The call runs entirely in the COM object; no managed code executes.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610809499)]
        public virtual extern void Delete();
        
        /// <summary>
        /// Modal is optional. If it is omitted from C#, Type.Missing is sent as a missing-parameter
        /// VARIANT.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610809500)]
        public virtual extern void Display([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] object Modal);
        
        /// <summary>
        /// DestFldr is passed as an interface pointer. The result is an IDispatch typed object that
        /// callers must cast.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        [System.Runtime.InteropServices.DispIdAttribute(1610809501)]
        public virtual extern object Move([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] MAPIFolder DestFldr);
        
        /// <summary>
        /// PrintOut takes no arguments.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610809502)]
        public virtual extern void PrintOut();
        
        /// <summary>
        /// Save takes no arguments.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610809503)]
        public virtual extern void Save();
        
        /// <summary>
        /// Path is required and sent as a BSTR. varType is an optional VARIANT, replaced by
        /// Type.Missing when left out.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610809504)]
        public virtual extern void SaveAs([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string Path, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] object varType);
        
        /// <summary>
        /// The returned MailItem is a runtime-wrapped COM interface pointer.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        [System.Runtime.InteropServices.DispIdAttribute(1610809505)]
        public virtual extern MailItem ForwardAsVcard();
        
        /// <summary>
        /// ShowCategoriesDialog takes no arguments and returns nothing.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610809506)]
        public virtual extern void ShowCategoriesDialog();
        
        /// <summary>
        /// The picture path is sent inward as a BSTR.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610809507)]
        public virtual extern void AddPicture([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string Path);
        
        /// <summary>
        /// RemovePicture takes no arguments.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610809508)]
        public virtual extern void RemovePicture();
        
        /// <summary>
        /// Reads a value keyed by an int PropTag. It comes back as a VARIANT, so its managed type
        /// depends on what the COM side returns.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
        [System.Runtime.InteropServices.DispIdAttribute(1610809510)]
        public virtual extern object get_Fields([System.Runtime.InteropServices.InAttribute()] int PropTag);
        
        /// <summary>
        /// Takes the same kind of int key as get_Fields, plus a value that the runtime packs into a
        /// VARIANT from its managed type.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610809511)]
        public virtual extern void set_Fields([System.Runtime.InteropServices.InAttribute()] int PropTag, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] object Value);
        
        /// <summary>
        /// GUID is sent as a BSTR and ID as a VARIANT. The int result comes straight from the COM
        /// object.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610809512)]
        public virtual extern int GetIDsFromName([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string GUID, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] object ID);
        
        /// <summary>
        /// Returns an interface pointer that the runtime wraps as Redemption.RDOContactItem.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        [System.Runtime.InteropServices.DispIdAttribute(1610809515)]
        public virtual extern Redemption.RDOContactItem GetRDO();
    }
}
