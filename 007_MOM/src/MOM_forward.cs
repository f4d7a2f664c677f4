/*
 * Declares dual COM interfaces for address entries, address lists, the application root,
 * attachments and appointment items, so .NET code can call a COM server through them. Each member
 * carries a DispId that must match the server's. Strings cross as BSTR, optional or loosely typed
 * arguments as VARIANT, and results as interface or IDispatch pointers wrapped by the runtime.
 * Objects flow from one interface to the next: the application interface hands out namespaces,
 * items and searches, while appointment items return mail, meeting and recurrence objects.
 */
namespace MOM
{
    using System;
    using System.Reflection;
    using System.Runtime.InteropServices;

    /// <summary>
    /// FDual makes the interface callable both through its vtable and through IDispatch. In a
    /// ComImport interface the declared member order sets the vtable slots, so reordering or
    /// inserting members misroutes early-bound calls. DefaultMember names Name as the member used
    /// when a late-bound caller gives none.
    /// </summary>
    [ComImport, DefaultMember("Name"), TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable), Guid("24032E07-4378-4249-8B60-8B510EE28E1A")]
    public interface _AddressEntry
    {
        [DispId(0x6003000A)]
        void Delete();
        [DispId(0x6003000B)]
        void Details([Optional, MarshalAs(UnmanagedType.Struct), In] object HWnd);
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x6003000C)]
        string GetFreeBusy([In] DateTime Start, [In] int MinPerChar, [Optional, MarshalAs(UnmanagedType.Struct), In] object CompleteFormat);
        /// <summary>
        /// Both flags are optional VARIANTs, so an omitted argument is sent as missing rather than
        /// as false.
        /// </summary>
        [DispId(0x6003000D)]
        void Update([Optional, MarshalAs(UnmanagedType.Struct), In] object MakePermanent, [Optional, MarshalAs(UnmanagedType.Struct), In] object Refresh);
        [DispId(0x6003000E)]
        void UpdateFreeBusy();
    }

    [ComImport, TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable), Guid("D1FCC21A-20F5-4E86-A3A3-F48FB6F5B3D3")]
    public interface _AddressEntries
    {
        [DispId(0x60030006)]
        [return: MarshalAs(UnmanagedType.Interface)]
        AddressEntry Item([MarshalAs(UnmanagedType.Struct), In] object Index);
        [DispId(0x60030007)]
        [return: MarshalAs(UnmanagedType.Interface)]
        AddressEntry Add([In, MarshalAs(UnmanagedType.BStr)] string strType, [Optional, MarshalAs(UnmanagedType.Struct), In] object Name, [Optional, MarshalAs(UnmanagedType.Struct), In] object Address);
        /// <summary>
        /// GetFirst, GetLast, GetNext and GetPrevious take no arguments, so any current position
        /// they move through is held by the COM object, not by this interface.
        /// </summary>
        [DispId(0x60030008)]
        [return: MarshalAs(UnmanagedType.Interface)]
        AddressEntry GetFirst();
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(0x60030009)]
        AddressEntry GetLast();
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(0x6003000A)]
        AddressEntry GetNext();
        [DispId(0x6003000B)]
        [return: MarshalAs(UnmanagedType.Interface)]
        AddressEntry GetPrevious();
        /// <summary>
        /// Property and Order are both optional VARIANTs, so the COM object decides what to do when
        /// either is left out.
        /// </summary>
        [DispId(0x6003000C)]
        void Sort([Optional, MarshalAs(UnmanagedType.Struct), In] object Property, [Optional, MarshalAs(UnmanagedType.Struct), In] object Order);
    }

    [ComImport, TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable), Guid("F6631C2D-C82C-4288-9597-3CCCD3B2FBDF")]
    public partial interface _AddressLists
    {
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(0x60030005)]
        AddressList Item([MarshalAs(UnmanagedType.Struct), In] object Index);
    }

    [ComImport, Guid("D368AEB5-0398-4127-A412-8D8E3E54B68D"), TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    public interface _Application : Application___v2
    {
        /// <summary>
        /// Members returning IDispatch surface as plain object. Callers must cast the result to a
        /// specific interface, and a cast the object does not support fails there with an
        /// InvalidCastException.
        /// </summary>
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [DispId(0x6003000F)]
        object ActiveExplorer();
        [DispId(0x60030010)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object ActiveInspector();
        /// <summary>
        /// The OlItemType enum crosses as its underlying integer value.
        /// </summary>
        [DispId(0x60030011)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object CreateItem([In] OlItemType ItemType);
        [DispId(0x60030012)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object CreateItemFromTemplate([In, MarshalAs(UnmanagedType.BStr)] string TemplatePath, [Optional, MarshalAs(UnmanagedType.Struct), In] object InFolder);
        [DispId(0x60030013)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object CreateObject([In, MarshalAs(UnmanagedType.BStr)] string ObjectName);
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(0x60030014)]
        NameSpace GetNamespace([In, MarshalAs(UnmanagedType.BStr)] string strType);
        [DispId(0x60030015)]
        void Quit();
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [DispId(0x60030016)]
        object ActiveWindow();
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [DispId(0x60030017)]
        object CopyFile([In, MarshalAs(UnmanagedType.BStr)] string FilePath, [In, MarshalAs(UnmanagedType.BStr)] string DestFolderPath);
        /// <summary>
        /// Only Scope is required; Filter, SearchSubFolders and Tag are optional VARIANTs.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(0x60030018)]
        Search AdvancedSearch([In, MarshalAs(UnmanagedType.BStr)] string Scope, [Optional, MarshalAs(UnmanagedType.Struct), In] object Filter, [Optional, MarshalAs(UnmanagedType.Struct), In] object SearchSubFolders, [Optional, MarshalAs(UnmanagedType.Struct), In] object Tag);
        /// <summary>
        /// A bool with no MarshalAs in a COM interface is marshalled as VARIANT_BOOL.
        /// </summary>
        [DispId(0x60030019)]
        bool IsSearchSynchronous([In, MarshalAs(UnmanagedType.BStr)] string LookInFolders);
        [DispId(0x6003001a)]
        void GetNewNickNames([MarshalAs(UnmanagedType.Struct), In] object pvar);
        /// <summary>
        /// DispIds need not be contiguous; each value must equal the server's own, whatever gaps
        /// lie between them.
        /// </summary>
        [DispId(0x6003001E)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Items MyItems();
    }

    [ComImport, Guid("CA6FD2DD-4EF4-451F-B710-02A0AA2B146C"), TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable), DefaultMember("DisplayName")]
    public interface _Attachment : Attachment___v1
    {
        [DispId(0x6003000A)]
        void Delete();
        [DispId(0x6003000B)]
        void SaveAsFile([In, MarshalAs(UnmanagedType.BStr)] string Path);
    }

    [ComImport, TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable), Guid("688B8574-4F09-4613-8379-163DE5E0C72B")]
    public partial interface _Attachments
    {
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(0x60030005)]
        Attachment Item([MarshalAs(UnmanagedType.Struct), In] object Index);
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(0x60030006)]
        Attachment Add([In, MarshalAs(UnmanagedType.Struct)] object Source, [Optional, MarshalAs(UnmanagedType.Struct), In] object varType, [Optional, MarshalAs(UnmanagedType.Struct), In] object Position, [Optional, MarshalAs(UnmanagedType.Struct), In] object DisplayName);
        /// <summary>
        /// Like the other Remove methods, this one accepts only an int index, unlike Item's
        /// VARIANT.
        /// </summary>
        [DispId(0x60030007)]
        void Remove([In] int Index);
    }

    [ComImport, DefaultMember("Subject"), Guid("58AB67CB-F17A-4905-B637-966F03E080D4"), TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    public interface _AppointmentItem : AppointmentItem___v2
    {
        /// <summary>
        /// SaveMode crosses as the integer value of OlInspectorClose.
        /// </summary>
        [DispId(0x60030045)]
        void doClose([In] MOM.OlInspectorClose SaveMode);
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [DispId(0x60030046)]
        object Copy();
        [DispId(0x60030047)]
        void Delete();
        [DispId(0x60030048)]
        void Display([Optional, MarshalAs(UnmanagedType.Struct), In] object Modal);
        /// <summary>
        /// The destination folder goes in as an interface pointer, and the moved item comes back as
        /// IDispatch, so it needs a cast before use.
        /// </summary>
        [DispId(0x60030049)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Move([In, MarshalAs(UnmanagedType.Interface)] MAPIFolder DestFldr);
        [DispId(0x6003004a)]
        void PrintOut();
        [DispId(0x6003004b)]
        void Save();
        /// <summary>
        /// Attribute order inside the brackets does not matter; varType is still an optional
        /// VARIANT.
        /// </summary>
        [DispId(0x6003004c)]
        void SaveAs([In, MarshalAs(UnmanagedType.BStr)] string Path, [MarshalAs(UnmanagedType.Struct), Optional, In] object varType);
        [DispId(0x6003004d)]
        void ClearRecurrencePattern();
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(0x6003004e)]
        MailItem ForwardAsVcal();
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(0x6003004f)]
        RecurrencePattern GetRecurrencePattern();
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(0x60030050)]
        MeetingItem Respond([In] OlMeetingResponse Response, [In, Optional, MarshalAs(UnmanagedType.Struct)] object fNoUI, [Optional, MarshalAs(UnmanagedType.Struct), In] object fAdditionalTextDialog);
        [DispId(0x60030051)]
        void Send();
        [DispId(0x60030052)]
        void ShowCategoriesDialog();
        /// <summary>
        /// get_Fields and set_Fields are separate methods with their own DispIds rather than one C#
        /// property. Both are keyed on the same integer PropTag, and the value crosses as a
        /// VARIANT, so any boxed type passes through.
        /// </summary>
        [DispId(0x60030054)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object get_Fields([In] int PropTag);
        [DispId(0x60030055)]
        void set_Fields([In] int PropTag, [MarshalAs(UnmanagedType.Struct), In] object Value);
        /// <summary>
        /// GUID is sent as a BSTR and ID as a VARIANT, and the int result is returned directly.
        /// </summary>
        [DispId(0x60030056)]
        int GetIDsFromName([In, MarshalAs(UnmanagedType.BStr)] string GUID, [MarshalAs(UnmanagedType.Struct), In] object ID);
        /// <summary>
        /// The result is typed as an interface from the Redemption namespace, so this declaration
        /// depends on that library's interop types being referenced.
        /// </summary>
        [DispId(0x60030059)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Redemption.RDOAppointmentItem GetRDO();
    }
}
