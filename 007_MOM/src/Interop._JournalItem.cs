/*
 * Declares the COM dual interface for a journal item. It gives managed code close, copy, delete,
 * move and save operations, display and printing, reply and forward, a timer pair, and raw field
 * access by integer tag. Every body is supplied by the runtime, which binds each member to a
 * vtable slot in declaration order and to its DispId for late binding. Replies and forwards come
 * back typed as MailItem, while Copy and Move return untyped IDispatch objects.
 */
namespace MOM
{
    using System;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable), DefaultMember("Subject"), Guid("17F21DF7-893C-4476-BC0C-9A304EB6A1F9")]
    public interface _JournalItem : JournalItem___v0
    {
        /// <summary>
        /// SaveMode is an enum and is marshalled as its underlying integer, so its values must line
        /// up with the COM type's own constants.
        /// </summary>
        [DispId(0x6003002e), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void doClose([In] OlInspectorClose SaveMode);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x6003002f)][return: MarshalAs(UnmanagedType.IDispatch)]
        object Copy();
        [DispId(0x60030030), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Delete();
        /// <summary>
        /// Modal is optional; when a C# caller leaves it out, Type.Missing is passed, and COM
        /// receives it as a missing-parameter VARIANT.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60030031)]
        void Display([In, Optional, MarshalAs(UnmanagedType.Struct)] object Modal);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60030032)][return: MarshalAs(UnmanagedType.IDispatch)]
        object Move([In, MarshalAs(UnmanagedType.Interface)] MAPIFolder DestFldr);
        [DispId(0x60030033), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void PrintOut();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60030034)]
        void Save();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60030035)]
        void SaveAs([In, MarshalAs(UnmanagedType.BStr)] string Path, [Optional, MarshalAs(UnmanagedType.Struct), In] object varType);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60030036)][return: MarshalAs(UnmanagedType.Interface)]
        MailItem Forward();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60030037)][return: MarshalAs(UnmanagedType.Interface)]
        MailItem Reply();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60030038)][return: MarshalAs(UnmanagedType.Interface)]
        MailItem ReplyAll();
        /// <summary>
        /// StartTimer and StopTimer pass no data in or out, so any state they change is kept in the
        /// COM object for this item.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60030039)]
        void StartTimer();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x6003003a)]
        void StopTimer();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x6003003b)]
        void ShowCategoriesDialog();
        /// <summary>
        /// get_Fields and set_Fields form an indexed accessor pair keyed by an integer PropTag;
        /// values cross as VARIANTs, so the caller boxes on write and must check the returned type
        /// on read.
        /// </summary>
        [DispId(0x6003003d), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)][return: MarshalAs(UnmanagedType.Struct)]
        object get_Fields([In] int PropTag);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x6003003e)]
        void set_Fields([In] int PropTag, [In, MarshalAs(UnmanagedType.Struct)] object Value);
        /// <summary>
        /// The GUID arrives as a BSTR and ID as a VARIANT, so ID can be any boxed type; the result
        /// is a plain int.
        /// </summary>
        [DispId(0x6003003f), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        int GetIDsFromName([In, MarshalAs(UnmanagedType.BStr)] string GUID, [In, MarshalAs(UnmanagedType.Struct)] object ID);
    }
}
