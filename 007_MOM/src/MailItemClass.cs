/*
 * Exposes a COM mail-item object to managed code through a class with no managed method bodies.
 * Each extern member is marked InternalCall, so the runtime forwards the call to the underlying
 * COM object, and its DispId names the dispatch member it maps to. The class implements _MailItem,
 * MailItem and the __MailItem_Event interface. ComSourceInterfaces names __MailItem as its event
 * source.
 */
namespace MOM {
    using System;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, Guid("9EFCB5C1-F962-4F41-9274-672C0C62A1C6"), DefaultMember("Subject"), ClassInterface(ClassInterfaceType.None), ComSourceInterfaces("MOM.__MailItem\0\0")]
    public partial class MailItemClass : _MailItem, MailItem, __MailItem_Event {
        /// <summary>
        /// SaveMode is passed in as an OlInspectorClose enum value.
        /// </summary>
        [DispId(0x60030054), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void doClose([In] OlInspectorClose SaveMode);
        /// <summary>
        /// The result comes back as a bare IDispatch object, so callers must cast it to the
        /// interface they need.
        /// </summary>
        [DispId(0x60030055), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        public virtual extern object Copy();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030056)]
        public virtual extern void Delete();
        /// <summary>
        /// Modal is marshaled as a VARIANT and is Optional, so it can be left out.
        /// </summary>
        [DispId(0x60030057), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Display([In, Optional, MarshalAs(UnmanagedType.Struct)] object Modal);
        /// <summary>
        /// Like Copy, the result is an IDispatch object that needs a cast.
        /// </summary>
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030058)]
        public virtual extern object Move([In, MarshalAs(UnmanagedType.Interface)] MAPIFolder DestFldr);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030059)]
        public virtual extern void PrintOut();
        [DispId(0x6003005A), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Save();
        /// <summary>
        /// Path goes out as a BSTR; varType is an optional VARIANT.
        /// </summary>
        [DispId(0x6003005B), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SaveAs([In, MarshalAs(UnmanagedType.BStr)] string Path, [In, Optional, MarshalAs(UnmanagedType.Struct)] object varType);
        /// <summary>
        /// This getter and the setter below share DispId 0x68030019, so together they form one
        /// property; SpecialName marks them as accessors.
        /// </summary>
        [DispId(0x68030019), SpecialName, MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern MAPIFolder get_SaveSentMessageFolder();
        /// <summary>
        /// The setter accepts any IDispatch object, while the getter returns a MAPIFolder.
        /// </summary>
        [DispId(0x68030019), SpecialName, MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void set_SaveSentMessageFolder([In, MarshalAs(UnmanagedType.IDispatch)] object p0);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6003005C)]
        public virtual extern void ClearConversationIndex();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6003005D)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern MailItem Forward();
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(0x6003005E), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern MailItem Reply();
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6003005F)]
        public virtual extern MailItem ReplyAll();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030060)]
        public virtual extern void Send();
        [DispId(0x60030061), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void ShowCategoriesDialog();
        /// <summary>
        /// Unlike the property above, get_Fields and set_Fields have separate DispIds; both are
        /// keyed by an int PropTag and carry values as VARIANTs.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Struct)]
        [DispId(0x60030062), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern object get_Fields([In] int PropTag);
        [DispId(0x60030063), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void set_Fields([In] int PropTag, [In, MarshalAs(UnmanagedType.Struct)] object Value);
        /// <summary>
        /// The GUID string is marshaled as a BSTR, ID as a VARIANT, and the result is an int.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030064)]
        public virtual extern int GetIDsFromName([In, MarshalAs(UnmanagedType.BStr)] string GUID, [In, MarshalAs(UnmanagedType.Struct)] object ID);
        /// <summary>
        /// Returns the item as a Redemption.RDOMail interface pointer.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030067)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern Redemption.RDOMail GetRDO();
    }
}
