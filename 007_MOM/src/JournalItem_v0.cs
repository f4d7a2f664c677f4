#pragma warning disable 1591

namespace MOM
{
    using System;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// DispInterface JournalItem
    /// </summary>
    [ComImport()]
    [Guid("38AEB624-F922-4149-AAF6-25DDC7DC186E")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    [DefaultMember("Subject")]
    public interface JournalItem___v0
    {
        
        /// <summary>
        /// Holds a Redemption RDOMail reference on the dispatched object. Reads and writes both go
        /// through the same DispId, so the getter and setter ids must stay equal to the property
        /// id. The value crosses as an interface pointer, not as a VARIANT.
        /// </summary>
        [DispId(0x4003002F)]
        Redemption.RDOMail m_varRDOmail
        {
            // Returns the interface pointer wrapped by the runtime; a null pointer from the server
            // arrives as null.
            [DispId(0x4003002F)]
            [return: MarshalAs(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;

            // [In] means the setter only sends the reference; nothing is marshaled back to the
            // caller.
            [DispId(0x4003002F)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            set;
        }
        
        /// <summary>
        /// Read-only: with no setter declared, assigning it from C# fails at compile time rather
        /// than at the server.
        /// </summary>
        [DispId(0x6803002D)]
        Application Application
        {
            [DispId(0x6803002D)]
            [return: MarshalAs(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Enum-typed values such as this one cross as their underlying integer, so the .NET enum
        /// members must carry the same numbers the server uses.
        /// </summary>
        [DispId(0x6803002C)]
        OlObjectClass Class
        {
            [DispId(0x6803002C)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        [DispId(0x6803002B)]
        NameSpace Session
        {
            [DispId(0x6803002B)]
            [return: MarshalAs(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Parent is typed as plain object and returned as IDispatch, so callers must cast it or
        /// use late binding to reach its members.
        /// </summary>
        [DispId(0x6803002A)]
        object Parent
        {
            [DispId(0x6803002A)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        [DispId(0x68030029)]
        Actions Actions
        {
            [DispId(0x68030029)]
            [return: MarshalAs(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        [DispId(0x68030028)]
        Attachments Attachments
        {
            [DispId(0x68030028)]
            [return: MarshalAs(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// String properties are marshaled as BSTRs in both directions; the runtime allocates and
        /// frees the BSTR copies, so callers work only with .NET strings.
        /// </summary>
        [DispId(0x68030027)]
        string BillingInformation
        {
            [DispId(0x68030027)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;

            // The setter's [In] parameter sends a fresh BSTR copy of the .NET string; changes the
            // server makes to that copy are not seen by the caller.
            [DispId(0x68030027)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            set;
        }
        
        [DispId(0x68030026)]
        string Body
        {
            [DispId(0x68030026)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;

            [DispId(0x68030026)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            set;
        }
        
        [DispId(0x68030025)]
        string Categories
        {
            [DispId(0x68030025)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;

            [DispId(0x68030025)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            set;
        }
        
        [DispId(0x68030024)]
        string Companies
        {
            [DispId(0x68030024)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;

            [DispId(0x68030024)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            set;
        }
        
        [DispId(0x68030023)]
        string ConversationIndex
        {
            [DispId(0x68030023)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        [DispId(0x68030022)]
        string ConversationTopic
        {
            [DispId(0x68030022)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// DateTime values cross as OLE Automation dates, which carry no time-zone information.
        /// </summary>
        [DispId(0x68030021)]
        System.DateTime CreationTime
        {
            [DispId(0x68030021)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        [DispId(0x68030020)]
        string EntryID
        {
            [DispId(0x68030020)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Like the other interface-typed members, the result is wrapped in a runtime callable
        /// wrapper that keeps the server object alive while .NET code holds it.
        /// </summary>
        [DispId(0x6803001F)]
        FormDescription FormDescription
        {
            [DispId(0x6803001F)]
            [return: MarshalAs(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Declared as a property, so reading it performs a dispatch property get on its DispId;
        /// the result is an untyped IDispatch object.
        /// </summary>
        [DispId(0x6803001E)]
        object GetInspector
        {
            [DispId(0x6803001E)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        [DispId(0x6803001D)]
        OlImportance Importance
        {
            [DispId(0x6803001D)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;

            [DispId(0x6803001D)]
            [param: In()]
            [MethodImpl(MethodImplOptions.InternalCall)]
            set;
        }
        
        [DispId(0x6803001C)]
        System.DateTime LastModificationTime
        {
            [DispId(0x6803001C)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Returned as a VARIANT (UnmanagedType.Struct) and surfaced as object; its runtime type
        /// depends on what the server puts in that VARIANT.
        /// </summary>
        [DispId(0x6803001B)]
        object MAPIOBJECT
        {
            [DispId(0x6803001B)]
            [return: MarshalAs(UnmanagedType.Struct)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        [DispId(0x6803001A)]
        string MessageClass
        {
            [DispId(0x6803001A)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;

            [DispId(0x6803001A)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            set;
        }
        
        [DispId(0x68030019)]
        string Mileage
        {
            [DispId(0x68030019)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;

            [DispId(0x68030019)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            set;
        }
        
        /// <summary>
        /// bool members marshal as VARIANT_BOOL on this dispinterface, so the server's true value
        /// of -1 arrives as true and false as 0.
        /// </summary>
        [DispId(0x68030018)]
        bool NoAging
        {
            [DispId(0x68030018)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;

            [DispId(0x68030018)]
            [param: In()]
            [MethodImpl(MethodImplOptions.InternalCall)]
            set;
        }
        
        [DispId(0x68030017)]
        int OutlookInternalVersion
        {
            [DispId(0x68030017)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        [DispId(0x68030016)]
        string OutlookVersion
        {
            [DispId(0x68030016)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        [DispId(0x68030015)]
        bool Saved
        {
            [DispId(0x68030015)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        [DispId(0x68030014)]
        OlSensitivity Sensitivity
        {
            [DispId(0x68030014)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;

            [DispId(0x68030014)]
            [param: In()]
            [MethodImpl(MethodImplOptions.InternalCall)]
            set;
        }
        
        [DispId(0x68030013)]
        int Size
        {
            [DispId(0x68030013)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// DispId 0 is the dispatch default member, matching the DefaultMember attribute on the
        /// interface, so late-bound callers that read the object's value without naming a member
        /// get Subject.
        /// </summary>
        [DispId(0)]
        string Subject
        {
            [DispId(0)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;

            [DispId(0)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            set;
        }
        
        [DispId(0x68030012)]
        bool UnRead
        {
            [DispId(0x68030012)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;

            [DispId(0x68030012)]
            [param: In()]
            [MethodImpl(MethodImplOptions.InternalCall)]
            set;
        }
        
        [DispId(0x68030011)]
        UserProperties UserProperties
        {
            [DispId(0x68030011)]
            [return: MarshalAs(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Methods use the same InternalCall mechanism as properties: the call is dispatched by
        /// DispId and the enum argument crosses as an integer.
        /// </summary>
        [DispId(0x6003002E)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void doClose([In()] OlInspectorClose SaveMode);
        
        /// <summary>
        /// Returns the new copy as an untyped IDispatch object; cast it to the expected interface
        /// before use.
        /// </summary>
        [DispId(0x6003002F)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        object Copy();
        
        [DispId(0x60030030)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Delete();
        
        /// <summary>
        /// Modal is optional and passed as a VARIANT; from C# pass Type.Missing to omit it, which
        /// the runtime sends as a missing-argument VARIANT.
        /// </summary>
        [DispId(0x60030031)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Display([In()] [Optional()] [MarshalAs(UnmanagedType.Struct)] object Modal);
        
        /// <summary>
        /// Takes the destination folder as an interface pointer and returns the result as an
        /// untyped IDispatch object.
        /// </summary>
        [DispId(0x60030032)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        object Move([In()] [MarshalAs(UnmanagedType.Interface)] MAPIFolder DestFldr);
        
        [DispId(0x60030033)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void PrintOut();
        
        [DispId(0x60030034)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Save();
        
        /// <summary>
        /// Path is sent as a BSTR; varType follows the same optional VARIANT convention as Modal in
        /// Display.
        /// </summary>
        [DispId(0x60030035)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SaveAs([In()] [MarshalAs(UnmanagedType.BStr)] string Path, [In()] [Optional()] [MarshalAs(UnmanagedType.Struct)] object varType);
        
        [DispId(0x68030010)]
        string ContactNames
        {
            [DispId(0x68030010)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;

            [DispId(0x68030010)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            set;
        }
        
        [DispId(0x6803000F)]
        bool DocPosted
        {
            [DispId(0x6803000F)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;

            [DispId(0x6803000F)]
            [param: In()]
            [MethodImpl(MethodImplOptions.InternalCall)]
            set;
        }
        
        [DispId(0x6803000E)]
        bool DocPrinted
        {
            [DispId(0x6803000E)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;

            [DispId(0x6803000E)]
            [param: In()]
            [MethodImpl(MethodImplOptions.InternalCall)]
            set;
        }
        
        [DispId(0x6803000D)]
        bool DocRouted
        {
            [DispId(0x6803000D)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;

            [DispId(0x6803000D)]
            [param: In()]
            [MethodImpl(MethodImplOptions.InternalCall)]
            set;
        }
        
        [DispId(0x6803000C)]
        bool DocSaved
        {
            [DispId(0x6803000C)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;

            [DispId(0x6803000C)]
            [param: In()]
            [MethodImpl(MethodImplOptions.InternalCall)]
            set;
        }
        
        /// <summary>
        /// Duration is a plain int that crosses unchanged; its unit is set by the server, not by
        /// this declaration.
        /// </summary>
        [DispId(0x6803000B)]
        int Duration
        {
            [DispId(0x6803000B)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;

            [DispId(0x6803000B)]
            [param: In()]
            [MethodImpl(MethodImplOptions.InternalCall)]
            set;
        }
        
        /// <summary>
        /// momEnd, like Start, is a read-write DateTime that crosses as an OLE Automation date.
        /// </summary>
        [DispId(0x6803000A)]
        System.DateTime momEnd
        {
            [DispId(0x6803000A)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;

            [DispId(0x6803000A)]
            [param: In()]
            [MethodImpl(MethodImplOptions.InternalCall)]
            set;
        }
        
        [DispId(0x68030009)]
        string momType
        {
            [DispId(0x68030009)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;

            [DispId(0x68030009)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            set;
        }
        
        /// <summary>
        /// Read-only collection property; the returned wrapper is a live reference to the server's
        /// collection, not a .NET list.
        /// </summary>
        [DispId(0x68030008)]
        Recipients Recipients
        {
            [DispId(0x68030008)]
            [return: MarshalAs(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        [DispId(0x68030007)]
        System.DateTime Start
        {
            [DispId(0x68030007)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;

            [DispId(0x68030007)]
            [param: In()]
            [MethodImpl(MethodImplOptions.InternalCall)]
            set;
        }
        
        /// <summary>
        /// Forward, Reply and ReplyAll each return a typed MailItem interface pointer rather than
        /// IDispatch, so no cast is needed on the result.
        /// </summary>
        [DispId(0x60030036)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        MailItem Forward();
        
        [DispId(0x60030037)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        MailItem Reply();
        
        [DispId(0x60030038)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        MailItem ReplyAll();
        
        /// <summary>
        /// StartTimer and StopTimer take no arguments and return nothing; a failure HRESULT from
        /// the server surfaces as a .NET exception mapped from that HRESULT.
        /// </summary>
        [DispId(0x60030039)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void StartTimer();
        
        [DispId(0x6003003A)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void StopTimer();
        
        [DispId(0x68030006)]
        Links Links
        {
            [DispId(0x68030006)]
            [return: MarshalAs(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Read-only enum value; like other enums here it is the server's integer cast to
        /// OlDownloadState, so an undefined number still arrives without error.
        /// </summary>
        [DispId(0x68030005)]
        OlDownloadState DownloadState
        {
            [DispId(0x68030005)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        [DispId(0x6003003B)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void ShowCategoriesDialog();
        
        [DispId(0x68030004)]
        ItemProperties ItemProperties
        {
            [DispId(0x68030004)]
            [return: MarshalAs(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Read-write enum property; the setter sends the enum's integer value to the server as an
        /// [In] argument.
        /// </summary>
        [DispId(0x68030003)]
        OlRemoteStatus MarkForDownload
        {
            [DispId(0x68030003)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;

            [DispId(0x68030003)]
            [param: In()]
            [MethodImpl(MethodImplOptions.InternalCall)]
            set;
        }
        
        [DispId(0x68030002)]
        bool IsConflict
        {
            [DispId(0x68030002)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        [DispId(0x68030001)]
        bool AutoResolvedWinner
        {
            [DispId(0x68030001)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        [DispId(0x68030000)]
        Conflicts Conflicts
        {
            [DispId(0x68030000)]
            [return: MarshalAs(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// get_Fields and set_Fields are declared as separate methods with their own DispIds rather
        /// than as an indexed property, so C# calls them directly; PropTag selects the field and
        /// the value travels as a VARIANT.
        /// </summary>
        [DispId(0x6003003D)]
        [return: MarshalAs(UnmanagedType.Struct)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        object get_Fields([In()] int PropTag);
        
        /// <summary>
        /// Value is passed in only; the VARIANT is built from the .NET object's runtime type, so
        /// for example a boxed int goes as an integer VARIANT.
        /// </summary>
        [DispId(0x6003003E)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void set_Fields([In()] int PropTag, [In()] [MarshalAs(UnmanagedType.Struct)] object Value);
        
        /// <summary>
        /// Both arguments are inputs; GUID crosses as a BSTR and ID as a VARIANT, and the int
        /// result comes straight back from the server.
        /// </summary>
        [DispId(0x6003003F)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        int GetIDsFromName([In()] [MarshalAs(UnmanagedType.BStr)] string GUID, [In()] [MarshalAs(UnmanagedType.Struct)] object ID);
        
        /// <summary>
        /// Returns a VBA Collection interface pointer, which the runtime wraps so the collection
        /// can be used through its interop interface.
        /// </summary>
        [DispId(0x68030040)]
        VBA.Collection CategoriesCollection
        {
            [DispId(0x68030040)]
            [return: MarshalAs(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
    }
}
