/*
 * Declares a COM-imported interface that lets managed code read, change and act on an
 * appointment-like item held in an unmanaged COM object; no member has a managed implementation. A
 * caller first gets a COM object and casts it to this interface, and the runtime then queries that
 * object for the listed GUID. From then on each property access or method call crosses into the
 * COM object. Strings travel as BSTR, dates as DATE, flags as VARIANT_BOOL and loosely typed
 * arguments as VARIANT. Properties pair a getter with an optional setter under one DispId, methods
 * carry their own DispIds, and several members return further interop interfaces such as
 * Recipients, RecurrencePattern or Redemption.RDOAppointmentItem. Nothing is cached on the managed
 * side, so each read fetches the value from the COM object at the moment of the call.
 */
namespace MOM
{
    /// <summary>
    /// ComImport tells the runtime that objects of this type are always COM objects reached through
    /// a runtime callable wrapper. Casting such a wrapper to this interface sends a QueryInterface
    /// for the GUID below, and the cast throws InvalidCastException when the object does not
    /// support it. No InterfaceType attribute is given, so the interface is treated as dual and
    /// early-bound calls use vtable slots in declaration order. Counting from zero, after the seven
    /// IUnknown and IDispatch slots, m_varRDOmail's getter takes slot 7, its setter slot 8 and
    /// Application's getter slot 9.
    /// </summary>
    [global::System.Runtime.InteropServices.ComImport]
    [global::System.Runtime.InteropServices.GuidAttribute("4F8165E8-0DCE-4E77-B935-D2CDAC6A15A0")]
    [global::System.Runtime.InteropServices.TypeLibTypeAttribute((short)16)]
    [global::System.Reflection.DefaultMemberAttribute("Subject")]
    public interface AppointmentItem___v0
    {
        /// <summary>
        /// Read/write reference to a Redemption.RDOAppointmentItem, the only property in this
        /// interface whose setter takes an interface pointer. GetRDO at the end returns the same
        /// type through a method instead, and nothing in these declarations says whether both give
        /// back the same underlying object.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1073938502)]
        Redemption.RDOAppointmentItem m_varRDOmail {
            // The getter receives an interface pointer, which the marshaler wraps in a runtime
            // callable wrapper. A null pointer from the COM side arrives as null, so callers need
            // to test the result before using it.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.DispIdAttribute(1073938502)]
            [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
            // The setter passes the wrapper's interface pointer inward only, as the In attribute
            // marks. Assigning null sends a null pointer and leaves it to the COM object to accept
            // or refuse it; a failing HRESULT surfaces as an exception.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.DispIdAttribute(1073938502)]
            [param: global::System.Runtime.InteropServices.InAttribute()]
            [param: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
            set;
        }
        
        /// <summary>
        /// Application is read-only, so assigning to it does not compile. The returned pointer is
        /// wrapped like every other Interface-marshaled result, and each read makes a fresh call
        /// into the COM object.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1745027140)]
        Application Application
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.DispIdAttribute(1745027140)]
            [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
        
        /// <summary>
        /// Class comes back as an OlObjectClass enum marshaled as its underlying integer. A C# enum
        /// can hold any value of that integer type, so a number with no named member can still
        /// appear here, and switches over it need a default branch.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1745027139)]
        OlObjectClass Class
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.DispIdAttribute(1745027139)]
            get;
        }
        
        /// <summary>
        /// Session returns a NameSpace interface pointer through a getter only. As with the other
        /// Interface-marshaled results, a null pointer from the COM object becomes null rather than
        /// an exception.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1745027138)]
        NameSpace Session
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.DispIdAttribute(1745027138)]
            [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
        
        /// <summary>
        /// Parent is typed object and marshaled as IDispatch, so callers receive a late-bound
        /// wrapper whose interface is not known at compile time. They must cast it or use dynamic
        /// to call into it, and a cast to an interface the object lacks throws
        /// InvalidCastException.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1745027137)]
        object Parent
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.DispIdAttribute(1745027137)]
            [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            get;
        }
        
        /// <summary>
        /// Actions returns a collection interface by pointer. Each access of the property makes a
        /// new COM call, so a loop that touches it repeatedly pays that cost each time unless the
        /// result is kept in a local.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1745027136)]
        Actions Actions
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.DispIdAttribute(1745027136)]
            [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
        
        /// <summary>
        /// Attachments has no setter, so the attachment collection as a whole cannot be replaced
        /// through this interface; only the returned interface pointer is available.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1745027135)]
        Attachments Attachments
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.DispIdAttribute(1745027135)]
            [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
        
        /// <summary>
        /// BillingInformation is the first string property, and every string member here behaves
        /// the same way. On a read, the returned BSTR is copied into a managed string and then
        /// freed. On a write, a BSTR is allocated for the call and freed afterwards, and a null
        /// managed string is sent as a null BSTR. The getter and setter share DispId 1745027134, so
        /// a late-bound caller reaches both through that one ID, and only the invoke kind, property
        /// get or property put, tells them apart.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1745027134)]
        string BillingInformation
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.DispIdAttribute(1745027134)]
            [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.DispIdAttribute(1745027134)]
            [param: global::System.Runtime.InteropServices.In()]
            [param: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// Body uses the same BSTR round trip as BillingInformation. The whole text is copied on
        /// every read and every write, so repeated reads of a long body each pay for a full copy.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1745027133)]
        string Body
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.DispIdAttribute(1745027133)]
            [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.DispIdAttribute(1745027133)]
            [param: global::System.Runtime.InteropServices.In()]
            [param: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// Categories is a single string. CategoriesCollection near the end of the interface
        /// exposes a VBA.Collection under its own DispId, and nothing on the managed side keeps the
        /// two views in step.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1745027132)]
        string Categories
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.DispIdAttribute(1745027132)]
            [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.DispIdAttribute(1745027132)]
            [param: global::System.Runtime.InteropServices.In()]
            [param: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// Companies is a read/write string with no format enforced by the marshaler; whatever text
        /// is assigned is passed unchanged to the COM object.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1745027131)]
        string Companies
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.DispIdAttribute(1745027131)]
            [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.DispIdAttribute(1745027131)]
            [param: global::System.Runtime.InteropServices.In()]
            [param: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// ConversationIndex has only a getter, so it can be read but not assigned through this
        /// interface. The value arrives as a managed string converted from a BSTR on each call.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1745027130)]
        string ConversationIndex
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.DispIdAttribute(1745027130)]
            [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        
        /// <summary>
        /// ConversationTopic is read-only like ConversationIndex, and its text is returned exactly
        /// as the COM object supplies it.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1745027129)]
        string ConversationTopic
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.DispIdAttribute(1745027129)]
            [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        
        /// <summary>
        /// CreationTime is a System.DateTime marshaled as an OLE Automation DATE, a double that
        /// counts days. The conversion runs on every read, and the resulting DateTime has an
        /// unspecified Kind, so it carries no time-zone information.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1745027128)]
        System.DateTime CreationTime
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.DispIdAttribute(1745027128)]
            get;
        }
        
        /// <summary>
        /// EntryID has only a getter. The text is returned as the COM object gives it, and the
        /// marshaler does no trimming or case change.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1745027127)]
        string EntryID
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.DispIdAttribute(1745027127)]
            [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        
        /// <summary>
        /// FormDescription returns another interface pointer, which is wrapped on each read. No
        /// setter exists.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1745027126)]
        FormDescription FormDescription
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.DispIdAttribute(1745027126)]
            [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
        
        /// <summary>
        /// GetInspector is declared as a property, not a method, despite its verb-like name, so C#
        /// callers read it without parentheses. It returns a late-bound IDispatch object that needs
        /// a cast or dynamic before use.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1745027125)]
        object GetInspector
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.DispIdAttribute(1745027125)]
            [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            get;
        }
        
        /// <summary>
        /// Importance is read/write as an OlImportance enum. The setter sends the enum's integer as
        /// it is, so a number cast into the enum without a named member reaches the COM object
        /// unchecked, and a refusal shows up only as an exception from the failing HRESULT.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1745027124)]
        OlImportance Importance
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.DispIdAttribute(1745027124)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.DispIdAttribute(1745027124)]
            [param: global::System.Runtime.InteropServices.In()]
            set;
        }
        
        /// <summary>
        /// LastModificationTime is read-only and goes through the same DATE conversion as
        /// CreationTime on each read.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1745027123)]
        System.DateTime LastModificationTime
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.DispIdAttribute(1745027123)]
            get;
        }
        
        /// <summary>
        /// MessageClass is a read/write string. Like every property pair in this interface, its
        /// getter and setter share a single DispId, here 1745027122.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1745027122)]
        string MessageClass
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.DispIdAttribute(1745027122)]
            [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.DispIdAttribute(1745027122)]
            [param: global::System.Runtime.InteropServices.In()]
            [param: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// Mileage is typed as a string, not a number, so any text can be stored. Code that parses
        /// it must handle values that are not numeric.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1745027121)]
        string Mileage
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.DispIdAttribute(1745027121)]
            [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.DispIdAttribute(1745027121)]
            [param: global::System.Runtime.InteropServices.In()]
            [param: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// NoAging is a bool marshaled as VARIANT_BOOL: writing true sends -1 and writing false
        /// sends 0. Reading converts the returned value back into a managed bool.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1745027120)]
        bool NoAging
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.DispIdAttribute(1745027120)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.DispIdAttribute(1745027120)]
            [param: global::System.Runtime.InteropServices.In()]
            set;
        }
        
        /// <summary>
        /// OutlookInternalVersion is a read-only 32-bit int. The marshaler passes through whatever
        /// number the COM object reports, with no range check.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1745027119)]
        int OutlookInternalVersion
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.DispIdAttribute(1745027119)]
            get;
        }
        
        /// <summary>
        /// OutlookVersion is the string counterpart, also read-only. The two are separate calls,
        /// and nothing here ties one value to the other.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1745027118)]
        string OutlookVersion
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.DispIdAttribute(1745027118)]
            [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        
        /// <summary>
        /// Saved has no setter, so it can only be observed. Nothing in this interface assigns it
        /// directly.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1745027117)]
        bool Saved
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.DispIdAttribute(1745027117)]
            get;
        }
        
        /// <summary>
        /// Sensitivity is an enum property and passes its integer through unchecked in both
        /// directions, the same way Importance does.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1745027116)]
        OlSensitivity Sensitivity
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.DispIdAttribute(1745027116)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.DispIdAttribute(1745027116)]
            [param: global::System.Runtime.InteropServices.In()]
            set;
        }
        
        /// <summary>
        /// Size is a read-only 32-bit int returned as the COM object reports it.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1745027115)]
        int Size
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.DispIdAttribute(1745027115)]
            get;
        }
        
        /// <summary>
        /// Subject holds DispId 0, the COM default-value ID, which matches the DefaultMember
        /// attribute on the interface. A late-bound call that names no member reaches this
        /// property. Both accessors carry the same ID, and the setter sends a BSTR.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(0)]
        string Subject
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.DispIdAttribute(0)]
            [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.DispIdAttribute(0)]
            [param: global::System.Runtime.InteropServices.In()]
            [param: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// UnRead is a read/write bool sent as VARIANT_BOOL, so assigning false sends 0 and
        /// assigning true sends -1.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1745027114)]
        bool UnRead
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.DispIdAttribute(1745027114)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.DispIdAttribute(1745027114)]
            [param: global::System.Runtime.InteropServices.In()]
            set;
        }
        
        /// <summary>
        /// UserProperties returns a collection interface pointer and has no setter.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1745027113)]
        UserProperties UserProperties
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.DispIdAttribute(1745027113)]
            [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
        
        /// <summary>
        /// doClose is the first method, and it passes SaveMode by value as the enum's integer. No
        /// method here uses PreserveSig, so a failing HRESULT is thrown as an exception rather than
        /// returned. Because doClose returns void, no return value is read back from the call.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(1610809413)]
        void doClose([global::System.Runtime.InteropServices.In()] OlInspectorClose SaveMode);
        
        /// <summary>
        /// Copy returns an IDispatch-marshaled object, so the caller gets a late-bound wrapper. To
        /// use it early-bound, the caller must cast it to a known interface, and a failed cast
        /// throws InvalidCastException.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(1610809414)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        object Copy();
        
        /// <summary>
        /// Delete takes no arguments and returns nothing. What further calls through the same
        /// wrapper do afterwards depends entirely on the COM object; these declarations do not
        /// constrain it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(1610809415)]
        void Delete();
        
        /// <summary>
        /// Display takes Modal as an optional VARIANT. When a C# caller omits it, Type.Missing is
        /// passed, which reaches the COM object as a missing-parameter VARIANT. Passing true or
        /// false sends a VARIANT_BOOL inside the VARIANT.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(1610809416)]
        void Display([global::System.Runtime.InteropServices.In(), global::System.Runtime.InteropServices.Optional(), global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object Modal);
        
        /// <summary>
        /// Move sends DestFldr as a MAPIFolder interface pointer and returns the result as a
        /// late-bound IDispatch object. Passing null sends a null pointer, and any refusal surfaces
        /// as an exception.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(1610809417)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        object Move([global::System.Runtime.InteropServices.In(), global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] MAPIFolder DestFldr);
        
        /// <summary>
        /// PrintOut takes no arguments and returns nothing, so its only visible result on the
        /// managed side is success or an exception.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(1610809418)]
        void PrintOut();
        
        /// <summary>
        /// Save has the same shape as PrintOut: no arguments, no return value, and failures
        /// reported only as exceptions.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(1610809419)]
        void Save();
        
        /// <summary>
        /// SaveAs sends Path as a BSTR and varType as an optional VARIANT. If a C# caller omits
        /// varType, Type.Missing is passed, so the COM object sees the parameter as absent rather
        /// than as zero.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(1610809420)]
        void SaveAs([global::System.Runtime.InteropServices.In(), global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string Path, [global::System.Runtime.InteropServices.In(), global::System.Runtime.InteropServices.Optional(), global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object varType);
        
        /// <summary>
        /// AllDayEvent starts a run of members that follow the same marshaling rules as those
        /// above. Since the dual vtable follows declaration order, inserting a member between
        /// existing ones shifts the slot of every member below it.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1745027112)]
        bool AllDayEvent
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.DispIdAttribute(1745027112)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.DispIdAttribute(1745027112)]
            [param: global::System.Runtime.InteropServices.In()]
            set;
        }
        
        /// <summary>
        /// BusyStatus is a read/write enum passed as its integer, unchecked in either direction.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1745027111)]
        OlBusyStatus BusyStatus
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.DispIdAttribute(1745027111)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.DispIdAttribute(1745027111)]
            [param: global::System.Runtime.InteropServices.In()]
            set;
        }
        
        /// <summary>
        /// Duration is a 32-bit int with get and set. The marshaler passes any int unchanged,
        /// negative values included, so any range check happens only in the COM object.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1745027110)]
        int Duration
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.DispIdAttribute(1745027110)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.DispIdAttribute(1745027110)]
            [param: global::System.Runtime.InteropServices.In()]
            set;
        }
        
        /// <summary>
        /// momEnd is a read/write DateTime. The setter converts it to a DATE double and the getter
        /// converts it back. The conversion ignores DateTimeKind, so a UTC value and a local value
        /// with the same clock reading send the same DATE.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1745027109)]
        System.DateTime momEnd
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.DispIdAttribute(1745027109)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.DispIdAttribute(1745027109)]
            [param: global::System.Runtime.InteropServices.In()]
            set;
        }
        
        /// <summary>
        /// IsOnlineMeeting is a read/write bool marshaled as VARIANT_BOOL.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1745027108)]
        bool IsOnlineMeeting
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.DispIdAttribute(1745027108)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.DispIdAttribute(1745027108)]
            [param: global::System.Runtime.InteropServices.In()]
            set;
        }
        
        /// <summary>
        /// IsRecurring has only a getter, so it can be read but not assigned through this
        /// interface.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1745027107)]
        bool IsRecurring
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.DispIdAttribute(1745027107)]
            get;
        }
        
        /// <summary>
        /// Location is a read/write string; the BSTR is copied in each direction on every access.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1745027106)]
        string Location
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.DispIdAttribute(1745027106)]
            [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.DispIdAttribute(1745027106)]
            [param: global::System.Runtime.InteropServices.In()]
            [param: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// MeetingStatus is a read/write enum passed as its underlying integer.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1745027105)]
        OlMeetingStatus MeetingStatus
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.DispIdAttribute(1745027105)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.DispIdAttribute(1745027105)]
            [param: global::System.Runtime.InteropServices.In()]
            set;
        }
        
        /// <summary>
        /// NetMeetingAutoStart is a read/write bool sent as VARIANT_BOOL.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1745027104)]
        bool NetMeetingAutoStart
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.DispIdAttribute(1745027104)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.DispIdAttribute(1745027104)]
            [param: global::System.Runtime.InteropServices.In()]
            set;
        }
        
        /// <summary>
        /// NetMeetingOrganizerAlias is a read/write string with no format enforced on the managed
        /// side.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1745027103)]
        string NetMeetingOrganizerAlias
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.DispIdAttribute(1745027103)]
            [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.DispIdAttribute(1745027103)]
            [param: global::System.Runtime.InteropServices.In()]
            [param: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// NetMeetingServer is a read/write string passed through unchanged in both directions.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1745027102)]
        string NetMeetingServer
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.DispIdAttribute(1745027102)]
            [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.DispIdAttribute(1745027102)]
            [param: global::System.Runtime.InteropServices.In()]
            [param: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// NetMeetingType is a read/write enum passed as its integer, with no check that the value
        /// has a named member.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1745027101)]
        OlNetMeetingType NetMeetingType
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.DispIdAttribute(1745027101)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.DispIdAttribute(1745027101)]
            [param: global::System.Runtime.InteropServices.In()]
            set;
        }
        
        /// <summary>
        /// OptionalAttendees is a single read/write string rather than a collection; Recipients
        /// below returns an interface instead. Nothing on the managed side keeps the two
        /// consistent.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1745027100)]
        string OptionalAttendees
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.DispIdAttribute(1745027100)]
            [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.DispIdAttribute(1745027100)]
            [param: global::System.Runtime.InteropServices.In()]
            [param: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// Organizer has only a getter, unlike the attendee strings around it, so it cannot be
        /// assigned through this interface.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1745027099)]
        string Organizer
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.DispIdAttribute(1745027099)]
            [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        
        /// <summary>
        /// Recipients returns a collection interface pointer and has no setter; a null pointer from
        /// the COM object arrives as null.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1745027098)]
        Recipients Recipients
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.DispIdAttribute(1745027098)]
            [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
        
        /// <summary>
        /// RecurrenceState is a read-only enum, so undefined integers can appear when it is read,
        /// just as with the other enum getters.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1745027097)]
        OlRecurrenceState RecurrenceState
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.DispIdAttribute(1745027097)]
            get;
        }
        
        /// <summary>
        /// ReminderMinutesBeforeStart is a read/write 32-bit int sent without checks. For example,
        /// 15 arrives as 15 and -5 arrives as -5, and the COM object alone decides whether to
        /// accept it.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1745027096)]
        int ReminderMinutesBeforeStart
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.DispIdAttribute(1745027096)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.DispIdAttribute(1745027096)]
            [param: global::System.Runtime.InteropServices.In()]
            set;
        }
        
        /// <summary>
        /// ReminderSet is a read/write bool marshaled as VARIANT_BOOL.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1745027095)]
        bool ReminderSet
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.DispIdAttribute(1745027095)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.DispIdAttribute(1745027095)]
            [param: global::System.Runtime.InteropServices.In()]
            set;
        }
        
        /// <summary>
        /// ReminderOverrideDefault is another read/write bool with the same -1 and 0 encoding.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1745027094)]
        bool ReminderOverrideDefault
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.DispIdAttribute(1745027094)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.DispIdAttribute(1745027094)]
            [param: global::System.Runtime.InteropServices.In()]
            set;
        }
        
        /// <summary>
        /// ReminderPlaySound is also a read/write bool and is set independently of
        /// ReminderSoundFile below.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1745027093)]
        bool ReminderPlaySound
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.DispIdAttribute(1745027093)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.DispIdAttribute(1745027093)]
            [param: global::System.Runtime.InteropServices.In()]
            set;
        }
        
        /// <summary>
        /// ReminderSoundFile is a read/write string. The marshaler does not check whether it names
        /// an existing file; the text is sent exactly as assigned.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1745027092)]
        string ReminderSoundFile
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.DispIdAttribute(1745027092)]
            [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.DispIdAttribute(1745027092)]
            [param: global::System.Runtime.InteropServices.In()]
            [param: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// ReplyTime is a read/write DateTime that goes through the DATE conversion in both
        /// directions.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1745027091)]
        System.DateTime ReplyTime
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.DispIdAttribute(1745027091)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.DispIdAttribute(1745027091)]
            [param: global::System.Runtime.InteropServices.In()]
            set;
        }
        
        /// <summary>
        /// RequiredAttendees is a read/write string, copied as a BSTR on every access.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1745027090)]
        string RequiredAttendees
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.DispIdAttribute(1745027090)]
            [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.DispIdAttribute(1745027090)]
            [param: global::System.Runtime.InteropServices.In()]
            [param: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// Resources is a read/write string that follows the same BSTR rules as the attendee
        /// strings.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1745027089)]
        string Resources
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.DispIdAttribute(1745027089)]
            [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.DispIdAttribute(1745027089)]
            [param: global::System.Runtime.InteropServices.In()]
            [param: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// ResponseRequested is a read/write bool sent as VARIANT_BOOL.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1745027088)]
        bool ResponseRequested
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.DispIdAttribute(1745027088)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.DispIdAttribute(1745027088)]
            [param: global::System.Runtime.InteropServices.In()]
            set;
        }
        
        /// <summary>
        /// ResponseStatus is a read-only enum; it can only be observed here.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1745027087)]
        OlResponseStatus ResponseStatus
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.DispIdAttribute(1745027087)]
            get;
        }
        
        /// <summary>
        /// Start is a read/write DateTime. It goes through the same DATE conversion as momEnd, and
        /// no Kind or zone information is carried across.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1745027086)]
        System.DateTime Start
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.DispIdAttribute(1745027086)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.DispIdAttribute(1745027086)]
            [param: global::System.Runtime.InteropServices.In()]
            set;
        }
        
        /// <summary>
        /// ClearRecurrencePattern takes no arguments and returns nothing; a failing HRESULT is
        /// thrown as an exception.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(1610809421)]
        void ClearRecurrencePattern();
        
        /// <summary>
        /// ForwardAsVcal returns a MailItem marshaled as an interface pointer. Unlike Copy and
        /// Move, its result is early-bound and can be used without a cast.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(1610809422)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        MailItem ForwardAsVcal();
        
        /// <summary>
        /// GetRecurrencePattern returns a RecurrencePattern interface pointer wrapped for managed
        /// use; a null pointer arrives as null.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(1610809423)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        RecurrencePattern GetRecurrencePattern();
        
        /// <summary>
        /// RecurrenceRangeEnd has only a getter and is converted from DATE on each read.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1745027085)]
        System.DateTime RecurrenceRangeEnd
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.DispIdAttribute(1745027085)]
            get;
        }
        
        /// <summary>
        /// Respond passes Response by value as the enum's integer. fNoUI and fAdditionalTextDialog
        /// are optional VARIANTs, and each one a C# caller omits is sent as Type.Missing. The
        /// result is a MeetingItem interface pointer, which is null if the COM object returns a
        /// null pointer.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(1610809424)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        MeetingItem Respond([global::System.Runtime.InteropServices.In()] OlMeetingResponse Response, [global::System.Runtime.InteropServices.In(), global::System.Runtime.InteropServices.Optional(), global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object fNoUI, [global::System.Runtime.InteropServices.In(), global::System.Runtime.InteropServices.Optional(), global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object fAdditionalTextDialog);
        
        /// <summary>
        /// Send takes no arguments and returns nothing, so a failing call shows up only as an
        /// exception.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(1610809425)]
        void Send();
        
        /// <summary>
        /// NetMeetingDocPathName is a read/write string that is passed unchanged; the marshaler
        /// does not check that it names a path.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1745027084)]
        string NetMeetingDocPathName
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.DispIdAttribute(1745027084)]
            [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.DispIdAttribute(1745027084)]
            [param: global::System.Runtime.InteropServices.In()]
            [param: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// NetShowURL is a read/write string sent as text, with no validation on the managed side.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1745027083)]
        string NetShowURL
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.DispIdAttribute(1745027083)]
            [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.DispIdAttribute(1745027083)]
            [param: global::System.Runtime.InteropServices.In()]
            [param: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// Links returns a collection interface pointer and has no setter.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1745027082)]
        Links Links
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.DispIdAttribute(1745027082)]
            [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
        
        /// <summary>
        /// ConferenceServerAllowExternal is a read/write bool marshaled as VARIANT_BOOL.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1745027081)]
        bool ConferenceServerAllowExternal
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.DispIdAttribute(1745027081)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.DispIdAttribute(1745027081)]
            [param: global::System.Runtime.InteropServices.In()]
            set;
        }
        
        /// <summary>
        /// ConferenceServerPassword is a read/write string. Its value travels as a plain BSTR copy
        /// in each direction and is held afterwards as an ordinary managed string.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1745027080)]
        string ConferenceServerPassword
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.DispIdAttribute(1745027080)]
            [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.DispIdAttribute(1745027080)]
            [param: global::System.Runtime.InteropServices.In()]
            [param: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// ItemProperties returns a collection interface pointer through a getter only.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1745027079)]
        ItemProperties ItemProperties
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.DispIdAttribute(1745027079)]
            [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
        
        /// <summary>
        /// DownloadState is a read-only enum, so undefined integer values can still appear when it
        /// is read.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1745027078)]
        OlDownloadState DownloadState
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.DispIdAttribute(1745027078)]
            get;
        }
        
        /// <summary>
        /// ShowCategoriesDialog takes no arguments and returns nothing; its effects happen entirely
        /// in the COM object.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(1610809426)]
        void ShowCategoriesDialog();

        /// <summary>
        /// InternetCodepage is a read/write 32-bit int passed without range checks.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1745027077)]
        int InternetCodepage
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.DispIdAttribute(1745027077)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.DispIdAttribute(1745027077)]
            [param: global::System.Runtime.InteropServices.In()]
            set;
        }
        
        /// <summary>
        /// MarkForDownload is a read/write OlRemoteStatus enum passed as its integer in both
        /// directions.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1745027076)]
        OlRemoteStatus MarkForDownload
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.DispIdAttribute(1745027076)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.DispIdAttribute(1745027076)]
            [param: global::System.Runtime.InteropServices.In()]
            set;
        }
        
        /// <summary>
        /// IsConflict has only a getter and returns a VARIANT_BOOL converted to bool.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1745027075)]
        bool IsConflict
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.DispIdAttribute(1745027075)]
            get;
        }
        
        /// <summary>
        /// MeetingWorkspaceURL is a read-only string returned as the COM object supplies it.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1745027074)]
        string MeetingWorkspaceURL
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.DispIdAttribute(1745027074)]
            [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        
        /// <summary>
        /// AutoResolvedWinner is a read-only bool, observed only through its getter.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1745027073)]
        bool AutoResolvedWinner
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.DispIdAttribute(1745027073)]
            get;
        }
        
        /// <summary>
        /// Conflicts returns a collection interface pointer and cannot be assigned.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1745027072)]
        Conflicts Conflicts
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.DispIdAttribute(1745027072)]
            [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
        
        /// <summary>
        /// get_Fields is an indexed value exposed as a plain method rather than an indexer, so C#
        /// callers write get_Fields(tag) directly. The result is a VARIANT converted to object. Its
        /// runtime type depends on what the COM object returns, so callers must check it before
        /// casting.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(1610809428)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct)]
        object get_Fields([global::System.Runtime.InteropServices.In()] int PropTag);
        
        /// <summary>
        /// set_Fields pairs with get_Fields under its own DispId and takes the same int PropTag. It
        /// sends Value as a VARIANT: a managed int becomes VT_I4, a string becomes VT_BSTR, and
        /// null becomes an empty VARIANT.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(1610809429)]
        void set_Fields([global::System.Runtime.InteropServices.In()] int PropTag, [global::System.Runtime.InteropServices.In(), global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object Value);
        
        /// <summary>
        /// GetIDsFromName sends GUID as a BSTR and ID as a VARIANT, so ID can hold either a string
        /// or a number. It returns a 32-bit int, the same type get_Fields and set_Fields take as
        /// PropTag.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(1610809430)]
        int GetIDsFromName([global::System.Runtime.InteropServices.In(), global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string GUID, [global::System.Runtime.InteropServices.In(), global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object ID);
        
        /// <summary>
        /// CategoriesCollection returns a VBA.Collection interface pointer. Its DispId 1745027159
        /// lies outside the run used by the other properties here, so it does not share an ID with
        /// any of them.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1745027159)]
        VBA.Collection CategoriesCollection
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.DispIdAttribute(1745027159)]
            [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
        
        /// <summary>
        /// GetRDO returns, through a method call, the same type that the m_varRDOmail property
        /// carries. As the last declared member, it takes the final vtable slot of this interface.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(1610809433)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        Redemption.RDOAppointmentItem GetRDO();
    }
}
