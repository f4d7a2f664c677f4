/*
 * Describes, for .NET COM interop, an existing COM interface for a distribution-list item, so
 * managed code can call it through a runtime-callable wrapper. It exposes the item's fields and
 * actions plus a named list of members that can be added, removed and read by index. No managed
 * logic runs here: every member is InternalCall, so the runtime forwards each call to the COM
 * object. Strings cross as BSTR, object references cross as COM interfaces or IDispatch, and
 * Struct-marked objects cross as VARIANT. No InterfaceType attribute is given, so the interface is
 * treated as dual and callers may bind either by vtable slot or by DispId. No state is kept on the
 * managed side.
 */
namespace MOM
{
    using System;
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// ComImport marks the type as defined by COM, so the Guid must equal the interface identifier
    /// that the COM object answers QueryInterface with; if it differs, casting a COM object to this
    /// interface throws InvalidCastException. DefaultMember names Subject, which is the member
    /// given DispId 0. FHidden flags the interface as one that type-library browsers should not
    /// display.
    /// </summary>
    [System.Runtime.InteropServices.ComImport()]
    [System.Runtime.InteropServices.Guid("BE352892-C8FB-46FF-867C-BE6A82E2946B")]
    [System.Reflection.DefaultMember("Subject")]
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
    public interface DistListItem___v0
    {
        /// <summary>
        /// Members are declared in the order of the COM vtable, and early-bound calls on a dual
        /// interface use slot positions. Inserting, removing or reordering any member shifts every
        /// later slot even when the DispIds stay the same. m_varRDOmail is a read-write property
        /// typed as Redemption.RDOMail.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1073938474)]
        Redemption.RDOMail m_varRDOmail
        {
            // Each accessor repeats its property's DispId because late-bound calls look members up
            // by that number. Interface marshaling wraps the returned pointer in a
            // runtime-callable wrapper, and a null pointer comes back as null.
            [System.Runtime.InteropServices.DispIdAttribute(1073938474)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // The setter passes the managed reference in as an interface pointer; In marks the
            // data as flowing one way, into the COM object.
            [System.Runtime.InteropServices.DispIdAttribute(1073938474)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.InAttribute()]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            set;
        }
        
        /// <summary>
        /// The returned wrapper keeps a COM reference until it is finalized or
        /// Marshal.ReleaseComObject is called, so code that needs prompt release has to do it
        /// explicitly.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027112)]
        MOM.Application Application
        {
            [System.Runtime.InteropServices.DispIdAttribute(1745027112)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// The enum has no MarshalAs, so it crosses as its underlying integer and any number the
        /// COM side returns is accepted, even one with no named enum value.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027111)]
        MOM.OlObjectClass Class
        {
            [System.Runtime.InteropServices.DispIdAttribute(1745027111)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Session is read-only and returns the MOM.NameSpace interface through interface
        /// marshaling.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027110)]
        MOM.NameSpace Session
        {
            [System.Runtime.InteropServices.DispIdAttribute(1745027110)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Parent is typed object and marshaled as IDispatch, so callers must cast it to a concrete
        /// interface, and that cast performs a QueryInterface that can fail.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027109)]
        object Parent
        {
            [System.Runtime.InteropServices.DispIdAttribute(1745027109)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Actions and Attachments below are read-only and return interface wrappers, so each read
        /// may produce a wrapper that holds its own COM reference.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027108)]
        MOM.Actions Actions
        {
            [System.Runtime.InteropServices.DispIdAttribute(1745027108)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(1745027107)]
        MOM.Attachments Attachments
        {
            [System.Runtime.InteropServices.DispIdAttribute(1745027107)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// String properties are marshaled as BStr. On a get, the runtime turns the returned BSTR
        /// into a managed string and frees the BSTR; a null BSTR comes back as null.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027106)]
        string BillingInformation
        {
            [System.Runtime.InteropServices.DispIdAttribute(1745027106)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // On a set, the runtime builds a temporary BSTR from the managed string for the
            // duration of the call; assigning null sends a null BSTR.
            [System.Runtime.InteropServices.DispIdAttribute(1745027106)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.InAttribute()]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// Body is a read-write BSTR property; large text is copied in full on every get and set.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027105)]
        string Body
        {
            [System.Runtime.InteropServices.DispIdAttribute(1745027105)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(1745027105)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.InAttribute()]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// Categories is exposed here as a single BSTR. CategoriesCollection, at the end of the
        /// interface, exposes the same topic as a VBA.Collection under its own DispId.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027104)]
        string Categories
        {
            [System.Runtime.InteropServices.DispIdAttribute(1745027104)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(1745027104)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.InAttribute()]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// Companies is a read-write BSTR string, so any list it holds is packed into one string.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027103)]
        string Companies
        {
            [System.Runtime.InteropServices.DispIdAttribute(1745027103)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(1745027103)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.InAttribute()]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// ConversationIndex and ConversationTopic declare only getters, so assigning them does not
        /// compile.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027102)]
        string ConversationIndex
        {
            [System.Runtime.InteropServices.DispIdAttribute(1745027102)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(1745027101)]
        string ConversationTopic
        {
            [System.Runtime.InteropServices.DispIdAttribute(1745027101)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// DateTime members carry no MarshalAs, so they cross as a COM DATE (a day count held in a
        /// double) and arrive with no time-zone information attached.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027100)]
        System.DateTime CreationTime
        {
            [System.Runtime.InteropServices.DispIdAttribute(1745027100)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// EntryID is a read-only BSTR.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027099)]
        string EntryID
        {
            [System.Runtime.InteropServices.DispIdAttribute(1745027099)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// FormDescription is read-only and returns an interface wrapper.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027098)]
        MOM.FormDescription FormDescription
        {
            [System.Runtime.InteropServices.DispIdAttribute(1745027098)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// GetInspector is declared as a property despite its verb-like name, so C# reads it
        /// without parentheses; the value is an IDispatch object that callers must cast.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027097)]
        object GetInspector
        {
            [System.Runtime.InteropServices.DispIdAttribute(1745027097)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Importance is a read-write enum. C# does not check enum casts, so an out-of-range number
        /// can be assigned and it is left to the COM object to accept or reject it.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027096)]
        MOM.OlImportance Importance
        {
            [System.Runtime.InteropServices.DispIdAttribute(1745027096)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(1745027096)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.InAttribute()]
            set;
        }
        
        /// <summary>
        /// LastModificationTime is read-only and uses the same DATE conversion as CreationTime.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027095)]
        System.DateTime LastModificationTime
        {
            [System.Runtime.InteropServices.DispIdAttribute(1745027095)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Struct marshaling makes this a VARIANT, and its managed type depends on what the VARIANT
        /// holds: VT_UNKNOWN or VT_DISPATCH arrives as a COM object wrapper, and VT_EMPTY arrives
        /// as null.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027094)]
        object MAPIOBJECT
        {
            [System.Runtime.InteropServices.DispIdAttribute(1745027094)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// MessageClass is a read-write BSTR.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027093)]
        string MessageClass
        {
            [System.Runtime.InteropServices.DispIdAttribute(1745027093)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(1745027093)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.InAttribute()]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// Mileage is a string, not a number, so numeric values must be formatted by the caller.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027092)]
        string Mileage
        {
            [System.Runtime.InteropServices.DispIdAttribute(1745027092)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(1745027092)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.InAttribute()]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// bool without MarshalAs crosses as VARIANT_BOOL on a COM interface, where true is -1 and
        /// false is 0; the runtime converts both ways.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027091)]
        bool NoAging
        {
            [System.Runtime.InteropServices.DispIdAttribute(1745027091)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(1745027091)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.InAttribute()]
            set;
        }
        
        /// <summary>
        /// OutlookInternalVersion is a read-only 32-bit int, while OutlookVersion below returns its
        /// value as a BSTR string.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027090)]
        int OutlookInternalVersion
        {
            [System.Runtime.InteropServices.DispIdAttribute(1745027090)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(1745027089)]
        string OutlookVersion
        {
            [System.Runtime.InteropServices.DispIdAttribute(1745027089)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Saved has only a getter, so its value can be read but not assigned through this
        /// interface.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027088)]
        bool Saved
        {
            [System.Runtime.InteropServices.DispIdAttribute(1745027088)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Sensitivity is a read-write enum passed as its underlying integer, with the same lack of
        /// range checking as Importance.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027087)]
        MOM.OlSensitivity Sensitivity
        {
            [System.Runtime.InteropServices.DispIdAttribute(1745027087)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(1745027087)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.InAttribute()]
            set;
        }
        
        /// <summary>
        /// Size is a signed 32-bit int, so it cannot represent a value above int.MaxValue.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027086)]
        int Size
        {
            [System.Runtime.InteropServices.DispIdAttribute(1745027086)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// DispId 0 is the COM default member, matching the DefaultMember attribute on the
        /// interface. Late-bound callers that take the object's value without naming a member get
        /// Subject, and changing this DispId would break that.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(0)]
        string Subject
        {
            [System.Runtime.InteropServices.DispIdAttribute(0)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // The setter converts the string to a BSTR just like the other string setters.
            [System.Runtime.InteropServices.DispIdAttribute(0)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.InAttribute()]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// UnRead is a read-write VARIANT_BOOL, converted in the same way as NoAging.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027085)]
        bool UnRead
        {
            [System.Runtime.InteropServices.DispIdAttribute(1745027085)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(1745027085)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.InAttribute()]
            set;
        }
        
        /// <summary>
        /// UserProperties is read-only and returns an interface wrapper.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027084)]
        MOM.UserProperties UserProperties
        {
            [System.Runtime.InteropServices.DispIdAttribute(1745027084)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Methods have no PreserveSig, so the runtime turns a failing HRESULT into a .NET
        /// exception, such as COMException, instead of returning it. doClose takes an
        /// OlInspectorClose value passed as its underlying integer.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809385)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void doClose([System.Runtime.InteropServices.InAttribute()] MOM.OlInspectorClose SaveMode);
        
        /// <summary>
        /// Copy returns its result as an IDispatch object, so callers cast it to the item interface
        /// they need.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809386)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        object Copy();
        
        /// <summary>
        /// Delete takes no arguments and returns nothing; failure surfaces only as an exception.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809387)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Delete();
        
        /// <summary>
        /// Modal is Optional and crosses as a VARIANT. Passing Type.Missing sends the VARIANT that
        /// COM recognises as an omitted argument, while passing null sends an empty VARIANT, which
        /// is a different value.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809388)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Display([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] [System.Runtime.InteropServices.OptionalAttribute()] object Modal);
        
        /// <summary>
        /// DestFldr is passed as a MOM.MAPIFolder interface pointer, and the result comes back as
        /// an IDispatch object that callers must cast.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809389)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        object Move([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] MOM.MAPIFolder DestFldr);
        
        /// <summary>
        /// PrintOut and Save take no arguments; like the other methods, any failing HRESULT is
        /// raised as an exception.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809390)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void PrintOut();
        
        [System.Runtime.InteropServices.DispIdAttribute(1610809391)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Save();
        
        /// <summary>
        /// Path crosses as a BSTR. varType is an Optional VARIANT, so Type.Missing marks it as
        /// omitted and any other value is packed into a VARIANT by its managed type.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809392)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void SaveAs([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Path, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] [System.Runtime.InteropServices.OptionalAttribute()] object varType);
        
        /// <summary>
        /// DLName is a read-write BSTR property.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027083)]
        string DLName
        {
            [System.Runtime.InteropServices.DispIdAttribute(1745027083)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(1745027083)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.InAttribute()]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// MemberCount is a read-only int. GetMember takes a plain int index, and nothing here
        /// fixes the index base, so any loop pairing the two must follow the COM object's
        /// convention.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027082)]
        int MemberCount
        {
            [System.Runtime.InteropServices.DispIdAttribute(1745027082)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// CheckSum is a read-only int computed on the COM side.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027081)]
        int CheckSum
        {
            [System.Runtime.InteropServices.DispIdAttribute(1745027081)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Members crosses as a VARIANT, so its managed type follows the VARIANT's contents. A
        /// SAFEARRAY arrives as a .NET array and VT_EMPTY arrives as null.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027080)]
        object Members
        {
            [System.Runtime.InteropServices.DispIdAttribute(1745027080)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // On a set, the runtime builds the VARIANT from the value's managed type: a string
            // becomes VT_BSTR, an int becomes VT_I4, and an array becomes a SAFEARRAY.
            [System.Runtime.InteropServices.DispIdAttribute(1745027080)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.InAttribute()]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
            set;
        }
        
        /// <summary>
        /// OneOffMembers marshals exactly like Members, as a read-write VARIANT.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027079)]
        object OneOffMembers
        {
            [System.Runtime.InteropServices.DispIdAttribute(1745027079)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(1745027079)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.InAttribute()]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
            set;
        }
        
        /// <summary>
        /// Links is read-only and returns an interface wrapper.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027078)]
        MOM.Links Links
        {
            [System.Runtime.InteropServices.DispIdAttribute(1745027078)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// AddMembers and RemoveMembers take a whole MOM.Recipients interface, while AddMember and
        /// RemoveMember further down take a single MOM.Recipient.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809393)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void AddMembers([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] MOM.Recipients Recipients);
        
        [System.Runtime.InteropServices.DispIdAttribute(1610809394)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void RemoveMembers([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] MOM.Recipients Recipients);
        
        /// <summary>
        /// GetMember returns a MOM.Recipient interface wrapper for the given int index; an index
        /// the COM object rejects comes back as an exception.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809395)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        MOM.Recipient GetMember([System.Runtime.InteropServices.InAttribute()] int Index);
        
        /// <summary>
        /// DownloadState is a read-only enum passed as its underlying integer.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027077)]
        MOM.OlDownloadState DownloadState
        {
            [System.Runtime.InteropServices.DispIdAttribute(1745027077)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// ShowCategoriesDialog takes no arguments and returns nothing.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809396)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void ShowCategoriesDialog();
        
        /// <summary>
        /// The Recipient argument is passed as an interface pointer, so the caller's wrapper must
        /// implement MOM.Recipient on the COM side.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809397)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void AddMember([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] MOM.Recipient Recipient);
        
        [System.Runtime.InteropServices.DispIdAttribute(1610809398)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void RemoveMember([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] MOM.Recipient Recipient);
        
        /// <summary>
        /// ItemProperties is read-only and returns an interface wrapper.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027076)]
        MOM.ItemProperties ItemProperties
        {
            [System.Runtime.InteropServices.DispIdAttribute(1745027076)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// MarkForDownload is read-write and typed as the OlRemoteStatus enum.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027075)]
        MOM.OlRemoteStatus MarkForDownload
        {
            [System.Runtime.InteropServices.DispIdAttribute(1745027075)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(1745027075)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.InAttribute()]
            set;
        }
        
        /// <summary>
        /// IsConflict and AutoResolvedWinner are read-only VARIANT_BOOL values converted to bool.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027074)]
        bool IsConflict
        {
            [System.Runtime.InteropServices.DispIdAttribute(1745027074)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(1745027073)]
        bool AutoResolvedWinner
        {
            [System.Runtime.InteropServices.DispIdAttribute(1745027073)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Conflicts is read-only and returns an interface wrapper.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027072)]
        MOM.Conflicts Conflicts
        {
            [System.Runtime.InteropServices.DispIdAttribute(1745027072)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// get_Fields and set_Fields are declared as two ordinary methods, each with its own
        /// DispId, not as an indexed property, so C# calls them by name with an int PropTag. The
        /// value crosses as a VARIANT.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809400)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        object get_Fields([System.Runtime.InteropServices.InAttribute()] int PropTag);
        
        /// <summary>
        /// Value is marshaled as a VARIANT built from the argument's managed type, in the same way
        /// as the Members setter.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809401)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void set_Fields([System.Runtime.InteropServices.InAttribute()] int PropTag, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object Value);
        
        /// <summary>
        /// GUID crosses as a BSTR and ID as a VARIANT, so ID may be given as any type the runtime
        /// can pack into a VARIANT. The method returns an int.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809402)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        int GetIDsFromNames([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string GUID, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object ID);
        
        /// <summary>
        /// CategoriesCollection is the last member, so its vtable slot follows GetIDsFromNames. It
        /// returns a VBA.Collection interface wrapper.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027131)]
        VBA.Collection CategoriesCollection
        {
            [System.Runtime.InteropServices.DispIdAttribute(1745027131)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
	}
}
