/*
 * Declares COM interop bindings in namespace MOM for a link collection, a folder object, and the
 * two dual interfaces Link___v0 and MAPIFolder___v0, so C# code can call these COM objects
 * early-bound through vtables or late-bound through IDispatch. No member has a managed body. Each
 * is extern with InternalCall, so the runtime forwards every call to the underlying COM object and
 * marshals arguments by the MarshalAs attributes: VARIANT for object parameters marked Struct,
 * IDispatch or interface pointers for object references, and BSTR for strings. The ComImport
 * classes use their GUID as the class identifier when created with new, and reach their members
 * through the interfaces they implement. Every failing HRESULT from the server reaches the caller
 * as an exception, and returned COM objects live under runtime callable wrappers and COM reference
 * counting.
 */
namespace MOM
{
    
    [System.Runtime.InteropServices.ComImport()]
    [System.Runtime.InteropServices.GuidAttribute("5F583411-8210-45C9-9C3D-03027C9340D1")]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public partial class LinksClass : _Links, Links
    {
        /// <summary>
        /// LinksClass uses ClassInterfaceType.None, so no class interface is generated and callers
        /// reach its members only through _Links and Links. Item passes Index as a VARIANT, so any
        /// variant-compatible value the caller supplies reaches the server with its type intact.
        /// Which index forms are accepted, and what happens on a bad index, is decided by the
        /// server.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(1610809349)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        public virtual extern Link Item([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] object Index);
        
        /// <summary>
        /// Add marshals Item as an IDispatch pointer, so the argument must be a COM object or a
        /// COM-visible managed object that can be exposed through IDispatch. The returned Link
        /// comes back as an interface pointer wrapped in a runtime callable wrapper.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(1610809350)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        public virtual extern Link Add([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object Item);
        
        /// <summary>
        /// Remove passes Index as a VARIANT exactly as Item does. It returns void, so a failure
        /// reported by the server is visible only as an exception built from the HRESULT.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(1610809351)]
        public virtual extern void Remove([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] object Index);
    }
    [System.Runtime.InteropServices.ComImport()]
    [System.Runtime.InteropServices.GuidAttribute("03EDE2D0-3790-4451-B047-50AF2E5884A9")]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Reflection.DefaultMemberAttribute("Name")]
    public partial class MAPIFolderClass : _MAPIFolder, MAPIFolder
    {
        /// <summary>
        /// MAPIFolderClass follows the same pattern, with DefaultMember Name marking Name as the
        /// default member for reflection-based late binding. Each method's DispId here equals the
        /// DispId of the same-named method in MAPIFolder___v0, so late-bound calls through either
        /// name the same server member. CopyTo passes the destination as a MAPIFolder interface
        /// pointer rather than a VARIANT.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(1610809371)]
        public virtual extern void CopyTo([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] MAPIFolder DestinationFolder);

        /// <summary>
        /// Delete takes no arguments and returns nothing. Its whole effect lives in the server, and
        /// a failure surfaces only as an exception.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(1610809372)]
        public virtual extern void Delete();

        /// <summary>
        /// Display has the same shape as Delete. Late-bound callers find it only by its DispId, so
        /// that number has to stay as declared.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(1610809373)]
        public virtual extern void Display();

        /// <summary>
        /// DisplayMode is Optional and marshaled as a VARIANT, so a caller may omit it and the
        /// interop layer then sends a missing-argument VARIANT instead of null. The result is typed
        /// object because it comes back as a raw IDispatch pointer; reach its members by casting or
        /// through dynamic.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(1610809374)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        public virtual extern object GetExplorer([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] object DisplayMode);
        
        /// <summary>
        /// MoveTo marshals DestinationFolder as a MAPIFolder interface pointer, the same way as
        /// CopyTo, and returns nothing.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(1610809375)]
        public virtual extern void MoveTo([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] MAPIFolder DestinationFolder);

        /// <summary>
        /// AddToPFFavorites takes no arguments, so nothing about where or how the entry is added
        /// can be set from this call.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(1610809376)]
        public virtual extern void AddToPFFavorites();

        /// <summary>
        /// fNoUI and Name are each Optional VARIANTs and can be omitted independently. An omitted
        /// one reaches the server as a missing-argument marker, not as null, which is how the
        /// server can tell an absent value from an explicit empty one.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(1610809377)]
        public virtual extern void AddToFavorites([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] object fNoUI, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] object Name);
        
        /// <summary>
        /// GetRules returns a VARIANT, so the managed result may be null, a boxed value or a COM
        /// wrapper depending on what the server puts in it. Check its runtime type before casting.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(1610809379)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
        public virtual extern object GetRules();
    }
}
namespace MOM
{
    /// <summary>
    /// Link___v0 is a ComImport interface, which defaults to dual, so its declaration order fixes
    /// the vtable slots that follow the IDispatch methods. Reordering, inserting or removing a
    /// member shifts every later slot and breaks early-bound calls. Each property accessor takes
    /// its own slot in the order declared.
    /// </summary>
    [System.Runtime.InteropServices.ComImport()]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FDual)]
    [System.Runtime.InteropServices.GuidAttribute("254ACD25-ECAC-4678-B797-FB9DD4CDC628")]
    public interface Link___v0
    {
        /// <summary>
        /// Application is read-only and returns an interface pointer, so the wrapper's lifetime
        /// follows COM reference counting.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1745027078)]
        Application Application { [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] [System.Runtime.InteropServices.DispId(1745027078)] get; }

        /// <summary>
        /// Class returns an OlObjectClass enum, which marshals as its underlying integer without
        /// any MarshalAs.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1745027077)]
        OlObjectClass Class { [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [System.Runtime.InteropServices.DispId(1745027077)] get; }

        /// <summary>
        /// Session is getter-only, so there is no setter slot for it in the vtable.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1745027076)]
        NameSpace Session { [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] [System.Runtime.InteropServices.DispId(1745027076)] get; }

        /// <summary>
        /// Parent is typed object because it is marshaled as IDispatch, so its concrete type is
        /// known only at run time.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1745027075)]
        object Parent { [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)] [System.Runtime.InteropServices.DispId(1745027075)] get; }

        /// <summary>
        /// Name is read-only on Link, unlike the read-write Name of MAPIFolder___v0. The BSTR it
        /// returns is converted to a managed string and freed by the marshaler.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1745027074)]
        string Name { [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] [System.Runtime.InteropServices.DispId(1745027074)] get; }

        /// <summary>
        /// momType has the same OlObjectClass type as Class but its own DispId and slot, so the
        /// server may return a different value for each.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1745027073)]
        OlObjectClass momType { [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [System.Runtime.InteropServices.DispId(1745027073)] get; }

        /// <summary>
        /// Item is a getter-only property here, not an indexed method as on LinksClass, and it
        /// returns an IDispatch pointer typed as object.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1745027072)]
        object Item { [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)] [System.Runtime.InteropServices.DispId(1745027072)] get; }

        /// <summary>
        /// GetRDO is the only method in Link___v0 and is declared last, so its slot follows all
        /// seven property getters. Its DispId lying in a different range from the properties does
        /// not change that slot order. It returns a Redemption.RDOLink interface pointer.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(1610809352)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        Redemption.RDOLink GetRDO();
    }
}
namespace MOM
{
    /// <summary>
    /// MAPIFolder___v0 follows the same vtable-order rule as Link___v0: every getter, setter and
    /// method takes a slot in declaration order, so inserting a member breaks early-bound calls.
    /// DefaultMember Name matches the DispId 0 given to Name, which is the standard default-value
    /// DispId for IDispatch clients.
    /// </summary>
    [System.Runtime.InteropServices.ComImport()]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FDual)]
    [System.Runtime.InteropServices.GuidAttribute("AB9FD94F-414D-4FC6-ABCE-1B556557AE8E")]
    [System.Reflection.DefaultMemberAttribute("Name")]
    public interface MAPIFolder___v0
    {
        /// <summary>
        /// m_varRDOfolder is read-write and so takes two slots, get and then set. The setter passes
        /// the folder as an interface pointer, so assigning null sends a null pointer to the
        /// server.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1073938460)]
        Redemption.RDOFolder m_varRDOfolder { [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] [System.Runtime.InteropServices.DispId(1073938460)] get; [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [System.Runtime.InteropServices.DispId(1073938460)] [param: System.Runtime.InteropServices.InAttribute()] [param: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] set; }

        /// <summary>
        /// Application, Class, Session and Parent have the same types as in Link___v0 but their own
        /// DispIds, which are meaningful only within this interface.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1745027098)]
        Application Application { [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] [System.Runtime.InteropServices.DispId(1745027098)] get; }

        [System.Runtime.InteropServices.DispId(1745027097)]
        OlObjectClass Class { [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [System.Runtime.InteropServices.DispId(1745027097)] get; }

        [System.Runtime.InteropServices.DispId(1745027096)]
        NameSpace Session { [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] [System.Runtime.InteropServices.DispId(1745027096)] get; }

        [System.Runtime.InteropServices.DispId(1745027095)]
        object Parent { [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)] [System.Runtime.InteropServices.DispId(1745027095)] get; }

        /// <summary>
        /// DefaultItemType is read-only and returns an OlItemType enum as its underlying integer.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1745027094)]
        OlItemType DefaultItemType { [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [System.Runtime.InteropServices.DispId(1745027094)] get; }

        /// <summary>
        /// DefaultMessageClass is getter-only and is returned as a BSTR.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1745027093)]
        string DefaultMessageClass { [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] [System.Runtime.InteropServices.DispId(1745027093)] get; }

        /// <summary>
        /// Description has both accessors, each with its own slot. The setter sends the managed
        /// string as a BSTR, so a null string arrives at the server as a null BSTR.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1745027092)]
        string Description { [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] [System.Runtime.InteropServices.DispId(1745027092)] get; [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [System.Runtime.InteropServices.DispId(1745027092)] [param: System.Runtime.InteropServices.InAttribute()] [param: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] set; }

        /// <summary>
        /// EntryID and StoreID are read-only strings. Nothing here parses or checks their format.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1745027091)]
        string EntryID { [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] [System.Runtime.InteropServices.DispId(1745027091)] get; }

        /// <summary>
        /// Each read of Folders or Items is a call into the server. The runtime reuses a single
        /// wrapper only when the server hands back the same COM identity.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1745027090)]
        Folders Folders { [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] [System.Runtime.InteropServices.DispId(1745027090)] get; }

        [System.Runtime.InteropServices.DispId(1745027089)]
        Items Items { [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] [System.Runtime.InteropServices.DispId(1745027089)] get; }

        /// <summary>
        /// Name carries DispId 0 on both accessors, so late-bound reads or writes of the folder
        /// object's default value go to Name.
        /// </summary>
        [System.Runtime.InteropServices.DispId(0)]
        string Name { [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] [System.Runtime.InteropServices.DispId(0)] get; [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [System.Runtime.InteropServices.DispId(0)] [param: System.Runtime.InteropServices.InAttribute()] [param: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] set; }

        [System.Runtime.InteropServices.DispId(1745027088)]
        string StoreID { [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] [System.Runtime.InteropServices.DispId(1745027088)] get; }

        /// <summary>
        /// Each read of UnReadItemCount is a call into the server and is marshaled as a 32-bit int.
        /// Nothing here caches the count, so two reads in a row can differ.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1745027087)]
        int UnReadItemCount { [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [System.Runtime.InteropServices.DispId(1745027087)] get; }

        /// <summary>
        /// CopyTo, Delete, Display, GetExplorer and MoveTo share DispIds with the same-named
        /// MAPIFolderClass methods. Their vtable slots come from where they sit among this
        /// interface's properties, not from those DispIds.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(1610809371)]
        void CopyTo([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] MAPIFolder DestinationFolder);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(1610809372)]
        void Delete();
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(1610809373)]
        void Display();

        /// <summary>
        /// GetExplorer has the same Optional DisplayMode and IDispatch result as on
        /// MAPIFolderClass.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(1610809374)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        object GetExplorer([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] object DisplayMode);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(1610809375)]
        void MoveTo([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] MAPIFolder DestinationFolder);

        /// <summary>
        /// UserPermissions returns a raw IDispatch typed as object, so it is reached only through
        /// casting or dynamic.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1745027086)]
        object UserPermissions { [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)] [System.Runtime.InteropServices.DispId(1745027086)] get; }

        /// <summary>
        /// bool properties without MarshalAs use the COM interop default, VARIANT_BOOL. WebViewOn
        /// has a getter and a setter slot.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1745027085)]
        bool WebViewOn { [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [System.Runtime.InteropServices.DispId(1745027085)] get; [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [System.Runtime.InteropServices.DispId(1745027085)] [param: System.Runtime.InteropServices.InAttribute()] set; }

        /// <summary>
        /// WebViewURL is a read-write BSTR and has the same null behaviour on set as Description.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1745027084)]
        string WebViewURL { [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] [System.Runtime.InteropServices.DispId(1745027084)] get; [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [System.Runtime.InteropServices.DispId(1745027084)] [param: System.Runtime.InteropServices.InAttribute()] [param: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] set; }

        [System.Runtime.InteropServices.DispId(1745027083)]
        bool WebViewAllowNavigation { [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [System.Runtime.InteropServices.DispId(1745027083)] get; [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [System.Runtime.InteropServices.DispId(1745027083)] [param: System.Runtime.InteropServices.InAttribute()] set; }

        /// <summary>
        /// AddToPFFavorites sits between WebViewAllowNavigation and AddressBookName in slot order,
        /// although its DispId groups it with the methods.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(1610809376)]
        void AddToPFFavorites();

        /// <summary>
        /// AddressBookName and ShowAsOutlookAB are each read-write and take two slots apiece.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1745027082)]
        string AddressBookName { [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] [System.Runtime.InteropServices.DispId(1745027082)] get; [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [System.Runtime.InteropServices.DispId(1745027082)] [param: System.Runtime.InteropServices.InAttribute()] [param: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] set; }

        [System.Runtime.InteropServices.DispId(1745027081)]
        bool ShowAsOutlookAB { [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [System.Runtime.InteropServices.DispId(1745027081)] get; [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [System.Runtime.InteropServices.DispId(1745027081)] [param: System.Runtime.InteropServices.InAttribute()] set; }

        /// <summary>
        /// FolderPath and FullFolderPath are separate getter-only strings with separate DispIds, so
        /// they can hold different values.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1745027080)]
        string FolderPath { [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] [System.Runtime.InteropServices.DispId(1745027080)] get; }

        /// <summary>
        /// AddToFavorites has two Optional VARIANT parameters, as on MAPIFolderClass, so either can
        /// be left out.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(1610809377)]
        void AddToFavorites([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] object fNoUI, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] object Name);

        /// <summary>
        /// InAppFolderSyncObject is a read-write VARIANT_BOOL.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1745027079)]
        bool InAppFolderSyncObject { [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [System.Runtime.InteropServices.DispId(1745027079)] get; [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [System.Runtime.InteropServices.DispId(1745027079)] [param: System.Runtime.InteropServices.InAttribute()] set; }

        /// <summary>
        /// CurrentView returns a View interface pointer, while Views below returns only an untyped
        /// IDispatch.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1745027078)]
        View CurrentView { [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] [System.Runtime.InteropServices.DispId(1745027078)] get; }

        [System.Runtime.InteropServices.DispId(1745027077)]
        bool CustomViewsOnly { [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [System.Runtime.InteropServices.DispId(1745027077)] get; [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [System.Runtime.InteropServices.DispId(1745027077)] [param: System.Runtime.InteropServices.InAttribute()] set; }

        [System.Runtime.InteropServices.DispId(1745027076)]
        object Views { [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)] [System.Runtime.InteropServices.DispId(1745027076)] get; }

        /// <summary>
        /// MAPIOBJECT has the same Redemption.RDOFolder type as m_varRDOfolder but is getter-only
        /// and has its own slot. Whether both return the same folder is up to the server.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1745027075)]
        Redemption.RDOFolder MAPIOBJECT { [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] [System.Runtime.InteropServices.DispId(1745027075)] get; }

        [System.Runtime.InteropServices.DispId(1745027074)]
        string FullFolderPath { [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] [System.Runtime.InteropServices.DispId(1745027074)] get; }

        /// <summary>
        /// IsSharePointFolder is getter-only and has no setter slot.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1745027073)]
        bool IsSharePointFolder { [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [System.Runtime.InteropServices.DispId(1745027073)] get; }

        /// <summary>
        /// ShowItemCount is a read-write OlShowItemCount enum that marshals as its underlying
        /// integer in both directions.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1745027072)]
        OlShowItemCount ShowItemCount { [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [System.Runtime.InteropServices.DispId(1745027072)] get; [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [System.Runtime.InteropServices.DispId(1745027072)] [param: System.Runtime.InteropServices.InAttribute()] set; }

        /// <summary>
        /// GetRules is declared last, so it holds the final vtable slot. It returns a VARIANT that
        /// can be null, a boxed value or a COM wrapper.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(1610809379)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
        object GetRules();
    }
}
