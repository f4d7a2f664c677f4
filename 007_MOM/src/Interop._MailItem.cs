/*
 * Declares the COM dual interface for a mail item. It covers close, copy, delete, move and save,
 * display and printing, sending, reply and forward, a SaveSentMessageFolder property, clearing the
 * conversation index, raw field access by integer tag, and conversion to a Redemption RDOMail.
 * Bodies are supplied by the runtime, which binds each member to a vtable slot in declaration
 * order and to its DispId, so members must keep their order and IDs. Most members mirror those of
 * the journal item interface under different DispIds.
 */
namespace MOM
{
    using System;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, DefaultMember("Subject"), Guid("1D14A0CE-2E8D-4728-BE5E-ED251A3AABD2"), TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    public interface _MailItem : MailItem___v1
    {
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60030054)]
        void doClose([In] OlInspectorClose SaveMode);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60030055)][return: MarshalAs(UnmanagedType.IDispatch)]
        object Copy();
        [DispId(0x60030056), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Delete();
        [DispId(0x60030057), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Display([In, Optional, MarshalAs(UnmanagedType.Struct)] object Modal);
        [DispId(0x60030058), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)][return: MarshalAs(UnmanagedType.IDispatch)]
        object Move([In, MarshalAs(UnmanagedType.Interface)] MAPIFolder DestFldr);
        [DispId(0x60030059), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void PrintOut();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x6003005a)]
        void Save();
        /// <summary>
        /// Path is a required BSTR and varType is an optional VARIANT; leaving varType out from C#
        /// passes Type.Missing.
        /// </summary>
        [DispId(0x6003005b), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void SaveAs([In, MarshalAs(UnmanagedType.BStr)] string Path, [Optional, MarshalAs(UnmanagedType.Struct), In] object varType);
        /// <summary>
        /// get_ and set_SaveSentMessageFolder share DispId 0x68030019 and are marked SpecialName,
        /// so they act as the two halves of one COM property; the getter returns a typed
        /// MAPIFolder, but the setter accepts any IDispatch object.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), SpecialName, DispId(0x68030019)][return: MarshalAs(UnmanagedType.Interface)]
        MAPIFolder get_SaveSentMessageFolder();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x68030019), SpecialName]
        void set_SaveSentMessageFolder([In, MarshalAs(UnmanagedType.IDispatch)] object p0);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x6003005c)]
        void ClearConversationIndex();
        [DispId(0x6003005d), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)][return: MarshalAs(UnmanagedType.Interface)]
        MailItem Forward();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x6003005e)][return: MarshalAs(UnmanagedType.Interface)]
        MailItem Reply();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x6003005f)][return: MarshalAs(UnmanagedType.Interface)]
        MailItem ReplyAll();
        /// <summary>
        /// Send takes and returns nothing, so success shows only as the call returning; a failing
        /// HRESULT surfaces as an exception.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60030060)]
        void Send();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60030061)]
        void ShowCategoriesDialog();
        /// <summary>
        /// Values are read and written as VARIANTs keyed by an integer PropTag, so the caller boxes
        /// on write and must check the returned type on read.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60030062)][return: MarshalAs(UnmanagedType.Struct)]
        object get_Fields([In] int PropTag);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60030063)]
        void set_Fields([In] int PropTag, [In, MarshalAs(UnmanagedType.Struct)] object Value);
        [DispId(0x60030064), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        int GetIDsFromName([In, MarshalAs(UnmanagedType.BStr)] string GUID, [In, MarshalAs(UnmanagedType.Struct)] object ID);
        /// <summary>
        /// Unlike most members here, the result is typed as a Redemption RDOMail interface, so no
        /// cast from IDispatch is needed.
        /// </summary>
        [DispId(0x60030067), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)][return: MarshalAs(UnmanagedType.Interface)]
        Redemption.RDOMail GetRDO();
    }
}
