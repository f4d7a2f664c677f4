/*
 * Exposes a COM distribution-list item to managed code as a coclass that has no managed state of
 * its own. Each method is an extern InternalCall tagged with a DispId, so the runtime forwards the
 * call to the underlying COM object and marshals the arguments by the attributes shown. Events are
 * raised through the __DistListItem source interface.
 */
namespace MOM {
    using System;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    [Guid("C6FA8222-1540-452D-8E91-1F176CAFEDAD")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComSourceInterfaces("MOM.__DistListItem\0\0")]
    [DefaultMember("Subject")]
    [ComImport()]
    public partial class DistListItemClass : _DistListItem, DistListItem, __DistListItem_Event {
        
        /// <summary>
        /// SaveMode is passed as an OlInspectorClose enum value, which selects how the item is
        /// closed.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x60030029)]
        public virtual extern void doClose([In()] OlInspectorClose SaveMode);
        
        /// <summary>
        /// The result is marshaled as an IDispatch pointer and surfaces as a plain object, so
        /// callers must cast it.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x6003002a)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        public virtual extern object Copy();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x6003002b)]
        public virtual extern void Delete();
        
        /// <summary>
        /// Modal is marked Optional and marshaled as a VARIANT, so it can carry any COM-compatible
        /// value.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x6003002c)]
        public virtual extern void Display([In(), Optional(), MarshalAs(UnmanagedType.Struct)] object Modal);
        
        /// <summary>
        /// DestFldr is passed as a MAPIFolder interface pointer, and the returned item comes back
        /// as an IDispatch object.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x6003002d)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        public virtual extern object Move([In(), MarshalAs(UnmanagedType.Interface)] MAPIFolder DestFldr);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x6003002e)]
        public virtual extern void PrintOut();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x6003002f)]
        public virtual extern void Save();
        
        /// <summary>
        /// Path goes out as a BSTR, and the optional varType goes out as a VARIANT.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x60030030)]
        public virtual extern void SaveAs(
                            [In(), MarshalAs(UnmanagedType.BStr)] string Path, 
                            [In(), Optional(), MarshalAs(UnmanagedType.Struct)] object varType);
        
        /// <summary>
        /// Takes a whole Recipients collection, unlike AddMember, which takes a single Recipient.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x60030031)]
        public virtual extern void AddMembers([In(), MarshalAs(UnmanagedType.Interface)] Recipients Recipients);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x60030032)]
        public virtual extern void RemoveMembers([In(), MarshalAs(UnmanagedType.Interface)] Recipients Recipients);
        
        /// <summary>
        /// Returns the member at Index as a Recipient interface.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x60030033)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern Recipient GetMember([In()] int Index);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x60030034)]
        public virtual extern void ShowCategoriesDialog();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x60030035)]
        public virtual extern void AddMember([In(), MarshalAs(UnmanagedType.Interface)] Recipient Recipient);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x60030036)]
        public virtual extern void RemoveMember([In(), MarshalAs(UnmanagedType.Interface)] Recipient Recipient);
        
        /// <summary>
        /// Together with set_Fields, this forms an indexed property keyed by PropTag, with the
        /// value carried as a VARIANT.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x60030038)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object get_Fields([In()] int PropTag);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x60030039)]
        public virtual extern void set_Fields([In()] int PropTag, [In(), MarshalAs(UnmanagedType.Struct)] object Value);
        
        /// <summary>
        /// GUID is sent as a BSTR and ID as a VARIANT, and the COM method returns an int.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x6003003a)]
        public virtual extern int GetIDsFromNames(
                        [In(), MarshalAs(UnmanagedType.BStr)] string GUID, 
                        [In(), MarshalAs(UnmanagedType.Struct)] object ID);
    }
}
