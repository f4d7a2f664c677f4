/*
 * Wraps a COM meeting-item coclass, identified by its GUID, so that managed code can call it.
 * Every member is an extern marked InternalCall, so the runtime forwards each call through COM to
 * the given DispId, and the class keeps no managed state of its own. Results come back as COM
 * interfaces or IDispatch objects that the interop layer wraps, and optional arguments travel as
 * VARIANTs.
 */
namespace MOM
{
    using System;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, Guid("66E13592-14EF-4374-85CE-FD395C991672"), DefaultMember("Subject"), ComSourceInterfaces("MOM.__MeetingItem\0\0"), ClassInterface((short) 0)]
    public partial class MeetingItemClass : _MeetingItem, MeetingItem, __MeetingItem_Event
    {
        [DispId(0x6003003A), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void doClose([In] OlInspectorClose SaveMode);
        /// <summary>
        /// The result is an IDispatch typed as object, so callers must cast it to the interface
        /// they need.
        /// </summary>
        [DispId(0x6003003B), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        public virtual extern object Copy();
        [DispId(0x6003003C), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Delete();
        /// <summary>
        /// Modal is optional and is marshaled as a VARIANT, so it may be left out.
        /// </summary>
        [DispId(0x6003003D), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Display([Optional, In, MarshalAs(UnmanagedType.Struct)] object Modal);
        /// <summary>
        /// The destination folder is passed as a COM interface pointer, and the moved item comes
        /// back as an IDispatch typed as object.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6003003E)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        public virtual extern object Move([MarshalAs(UnmanagedType.Interface), In] MAPIFolder DestFldr);
        [DispId(0x6003003F), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void PrintOut();
        [DispId(0x60030040), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Save();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030041)]
        public virtual extern void SaveAs([MarshalAs(UnmanagedType.BStr), In] string Path, [In, MarshalAs(UnmanagedType.Struct), Optional] object varType);
        /// <summary>
        /// The getter and setter share DispId 0x6803000F, so they form the two sides of one COM
        /// property. The setter accepts any IDispatch object, not only a MAPIFolder.
        /// </summary>
        [SpecialName, MethodImpl(MethodImplOptions.InternalCall), DispId(0x6803000F)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern MAPIFolder get_SaveSentMessageFolder();
        [DispId(0x6803000F), MethodImpl(MethodImplOptions.InternalCall), SpecialName]
        public virtual extern void set_SaveSentMessageFolder([In, MarshalAs(UnmanagedType.IDispatch)] object p0);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030042)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern MeetingItem Forward();
        /// <summary>
        /// AddToCalendar is passed straight through as a bool, and the result is returned as an
        /// AppointmentItem interface.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030043)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern AppointmentItem GetAssociatedAppointment([In] bool AddToCalendar);
        [DispId(0x60030044), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern MailItem Reply();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030045)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern MailItem ReplyAll();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030046)]
        public virtual extern void Send();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030047)]
        public virtual extern void ShowCategoriesDialog();
        /// <summary>
        /// Fields is read and written through separate DispIds, each keyed by the integer PropTag,
        /// and its values are carried as VARIANTs.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030049)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object get_Fields([In] int PropTag);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6003004A)]
        public virtual extern void set_Fields([In] int PropTag, [MarshalAs(UnmanagedType.Struct), In] object Value);
        /// <summary>
        /// GUID is marshaled as a BSTR and ID as a VARIANT, and the int result is returned
        /// directly.
        /// </summary>
        [DispId(0x6003004B), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern int GetIDsFromName([MarshalAs(UnmanagedType.BStr), In] string GUID, [MarshalAs(UnmanagedType.Struct), In] object ID);
    }
}
