/*
 * Declares the managed view of a COM recipient interface, so .NET code can read and change a
 * recipient object held by the COM server. Nothing is implemented here: a COM object cast to this
 * interface is queried by the IID in the Guid attribute, and the runtime forwards each accessor or
 * method call to that object. Properties expose the recipient's identity, address, resolution and
 * tracking state. Resolve and Delete act on the recipient, and GetRDO returns a
 * Redemption.RDORecipient. With no InterfaceType attribute the interface is dual, so callers reach
 * members both by vtable slot in declaration order and by dispatch id.
 */
#pragma warning disable 1591

namespace MOM
{
    /// <summary>
    /// FHidden only hides the interface from type browsers; casting to it and calling through it
    /// work as usual.
    /// </summary>
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
    [System.Runtime.InteropServices.GuidAttribute("29BEB4FE-47E5-488F-8789-E013BCA92CD2")]
    [System.Runtime.InteropServices.ComImport()]
    public interface Recipient___v0
    {
        /// <summary>
        /// The property dispatch ids count down by one per member, from Application to momType, and
        /// each must stay unique in the interface; vtable slots follow declaration order, so
        /// inserting or reordering members shifts every later slot and sends early-bound calls to
        /// the wrong function.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027087)]
        Application Application
        {
            // The getter returns a COM interface pointer, which the runtime wraps so it can be
            // used as Application; the DispId is repeated on the accessor so late-bound and
            // early-bound calls reach the same member.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1745027087)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
        
        /// <summary>
        /// OlObjectClass is an enum, so it crosses as its underlying integer with no MarshalAs
        /// needed.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027086)]
        OlObjectClass Class
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1745027086)]
            get;
        }
        
        /// <summary>
        /// Session comes back as an interface pointer wrapped as NameSpace.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027085)]
        NameSpace Session
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1745027085)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
        
        /// <summary>
        /// Parent is typed object and marshalled as IDispatch, so callers get an untyped wrapper
        /// and must cast it to a known interface or call it late-bound.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027084)]
        object Parent
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1745027084)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            get;
        }
        
        /// <summary>
        /// Address has only a getter, and the BSTR it returns is converted to a managed string.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027083)]
        string Address
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1745027083)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        
        /// <summary>
        /// AddressEntry is the only interface-typed property here that can also be set; the setter
        /// passes the wrapper's interface pointer one way, into the COM object.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027082)]
        AddressEntry AddressEntry
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1745027082)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1745027082)]
            [param: System.Runtime.InteropServices.InAttribute()]
            [param: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            set;
        }
        
        /// <summary>
        /// AutoResponse is read-write, and the string crosses as a BSTR in both directions.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027081)]
        string AutoResponse
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1745027081)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1745027081)]
            [param: System.Runtime.InteropServices.InAttribute()]
            [param: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// DisplayType is a read-only enum that crosses as its integer value.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027080)]
        OlDisplayType DisplayType
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1745027080)]
            get;
        }
        
        /// <summary>
        /// EntryID is read-only through this interface and is returned as a BSTR.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027079)]
        string EntryID
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1745027079)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        
        /// <summary>
        /// Index is a read-only int taken straight from the COM object.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027078)]
        int Index
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1745027078)]
            get;
        }
        
        /// <summary>
        /// MeetingResponseStatus is a read-only enum and has no setter here.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027077)]
        OlResponseStatus MeetingResponseStatus
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1745027077)]
            get;
        }
        
        /// <summary>
        /// Name is read-only; to change which entry the recipient points at, AddressEntry has a
        /// setter.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027076)]
        string Name
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1745027076)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        
        /// <summary>
        /// As a COM member, the bool is marshalled as a VARIANT_BOOL by default.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027075)]
        bool Resolved
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1745027075)]
            get;
        }
        
        /// <summary>
        /// TrackingStatus is read-write, and the setter's In attribute makes the enum value a
        /// one-way input.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027074)]
        OlTrackingStatus TrackingStatus
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1745027074)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1745027074)]
            [param: System.Runtime.InteropServices.InAttribute()]
            set;
        }
        
        /// <summary>
        /// System.DateTime crosses as an OLE Automation DATE in both directions, converted by the
        /// runtime on each get and set.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027073)]
        System.DateTime TrackingStatusTime
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1745027073)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1745027073)]
            [param: System.Runtime.InteropServices.InAttribute()]
            set;
        }
        
        /// <summary>
        /// momType is a read-write int passed with no conversion.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027072)]
        int momType
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1745027072)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1745027072)]
            [param: System.Runtime.InteropServices.InAttribute()]
            set;
        }
        
        /// <summary>
        /// Delete has no arguments and no result, so the only sign of failure is the exception the
        /// runtime raises from an error HRESULT.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610809360)]
        void Delete();
        
        /// <summary>
        /// Start crosses as a DATE and MinPerChar as an int; CompleteFormat is an optional VARIANT,
        /// so a caller can leave it out by passing System.Type.Missing. The result is a BSTR.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610809361)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string FreeBusy([System.Runtime.InteropServices.InAttribute()] System.DateTime Start, [System.Runtime.InteropServices.InAttribute()] int MinPerChar, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] object CompleteFormat);
        
        /// <summary>
        /// Resolve returns a bool, and Resolved exposes the same kind of value as a property.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610809362)]
        bool Resolve();
        
        /// <summary>
        /// GetRDO returns an interface pointer that the runtime wraps as Redemption.RDORecipient.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610809364)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        Redemption.RDORecipient GetRDO();
    }
}
