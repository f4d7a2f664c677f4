/*
 * Declares how .NET code sees two COM types, a session-level NameSpace object and a note item, and
 * calls them through COM interop. The NameSpace interface fixes each member's slot order, dispatch
 * ID and marshaling. NameSpaceClass is an imported COM class split over two partial declarations,
 * and its extern methods reuse the interface's DispIds and signatures, so a call on an instance
 * goes straight to the COM object. NoteItemClass follows the same pattern for note items, adding
 * item actions and field access by integer property tag. No managed logic runs here, and warning
 * CS1591 (missing XML comments on public members) is switched off.
 */
#pragma warning disable 1591

namespace MOM
{
    /// <summary>
    /// Wrapper interface for COM Component MOM.NameSpace
    /// </summary>
    [global::System.Runtime.InteropServices.ComImport()]
    [global::System.Runtime.InteropServices.TypeLibTypeAttribute(global::System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
    [global::System.Runtime.InteropServices.Guid("97B03F64-1889-457A-A7D6-FC74A8466AF1")]
    [global::System.Reflection.DefaultMemberAttribute("momType")]
    public partial interface NameSpace
    {
        /// <summary>
        /// This ComImport interface has no InterfaceTypeAttribute, so it is treated as dual. The
        /// runtime maps each member to a vtable slot by its position in the declaration. Inserting,
        /// removing or reordering any member shifts every later slot and sends calls to the wrong
        /// COM method. The property and its getter carry the same DispId, which is the ID used when
        /// the member is reached through IDispatch.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1745027082)]
        MOM.Application Application
        {
            // InternalCall means the getter has no managed body, and the runtime forwards the call
            // to the COM object. MarshalAs Interface hands back the result as a COM interface
            // pointer, which the caller receives wrapped as MOM.Application.
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.DispIdAttribute(1745027082)]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
        /// <summary>
        /// Class returns an OlObjectClass enum. With no MarshalAs, the value crosses as its
        /// underlying integer, so it can hold numbers that match no named enum member.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1745027081)]
        MOM.OlObjectClass Class
        {
            // Has no return MarshalAs because an enum needs none; the integer is returned as is.
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.DispIdAttribute(1745027081)]
            get;
        }
        /// <summary>
        /// Session is typed as this same NameSpace interface, so the object it returns supports
        /// every member declared here.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1745027080)]
        MOM.NameSpace Session
        {
            // The session comes back as an interface pointer, so the caller gets a COM object
            // wrapper, not a managed instance.
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.DispIdAttribute(1745027080)]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
        /// <summary>
        /// Parent is typed object and marshaled as IDispatch, so its concrete interface is not
        /// fixed by this signature. Callers test or cast it with is or as against the interface
        /// they expect; a failed cast means the COM object does not support that interface.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1745027079)]
        object Parent
        {
            // IDispatch marshaling gives the caller an object that also allows late-bound calls by
            // name.
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.DispIdAttribute(1745027079)]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            get;
        }
        /// <summary>
        /// CurrentUser returns a Recipient, the same interface that CreateRecipient and
        /// GetRecipientFromID produce.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1745027078)]
        MOM.Recipient CurrentUser
        {
            // Returned as an interface pointer typed MOM.Recipient.
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.DispIdAttribute(1745027078)]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
        /// <summary>
        /// Folders returns a Folders collection object as an interface pointer.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1745027077)]
        MOM.Folders Folders
        {
            // Same getter pattern as the other interface-typed properties: InternalCall, a
            // matching DispId and an Interface return.
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.DispIdAttribute(1745027077)]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
        /// <summary>
        /// momType has DispId 0, the COM dispatch ID for an object's default value, and matches
        /// DefaultMemberAttribute("momType") on the interface. So a late-bound call that names no
        /// member, such as Type.InvokeMember with an empty name, resolves to this property.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(0)]
        string momType
        {
            // The result arrives from COM as a BSTR and is converted to a managed string.
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.DispIdAttribute(0)]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        /// <summary>
        /// AddressLists returns the address list collection as an interface pointer.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1745027076)]
        MOM.AddressLists AddressLists
        {
            // Getter follows the shared pattern: no body, forwarded to COM, result typed as
            // MOM.AddressLists.
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.DispIdAttribute(1745027076)]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
        /// <summary>
        /// CreateRecipient is the first method. Method DispIds count up from 1610809355, while the
        /// property DispIds above count down from 1745027082. Each value must stay equal to the
        /// matching one in NameSpaceClass. RecipientName is an in-only BSTR, so changes the callee
        /// makes are not copied back.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(1610809355)]
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        MOM.Recipient CreateRecipient(
            [global::System.Runtime.InteropServices.InAttribute()]
                [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
                    string RecipientName);
        /// <summary>
        /// FolderType crosses as the integer of its OlDefaultFolders value, and the folder comes
        /// back as a MAPIFolder interface pointer.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(1610809356)]
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        MOM.MAPIFolder GetDefaultFolder(
            [global::System.Runtime.InteropServices.InAttribute()]
                    MOM.OlDefaultFolders FolderType);
        /// <summary>
        /// EntryIDStore is Optional and marshaled as a VARIANT (UnmanagedType.Struct on an object
        /// parameter). Passing Type.Missing sends it as a not-provided argument. Any other value is
        /// wrapped in a VARIANT of its own type; a string, for example, becomes a BSTR VARIANT.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(1610809357)]
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        MOM.MAPIFolder GetFolderFromID(
            [global::System.Runtime.InteropServices.InAttribute()]
                [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
                    string EntryIDFolder,
            [global::System.Runtime.InteropServices.InAttribute()]
                [global::System.Runtime.InteropServices.OptionalAttribute()]
                [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)]
                    object EntryIDStore);
        /// <summary>
        /// GetItemFromID returns IDispatch as object because the item's interface depends on what
        /// the ID refers to. Callers cast the result to the interface they expect, such as
        /// NoteItem, and a failed cast means the item is of another kind.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(1610809358)]
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        object GetItemFromID(
            [global::System.Runtime.InteropServices.InAttribute()]
                [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
                    string EntryIDItem,
            [global::System.Runtime.InteropServices.InAttribute()]
                [global::System.Runtime.InteropServices.OptionalAttribute()]
                [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)]
                    object EntryIDStore);
        /// <summary>
        /// EntryID is an in-only BSTR, and the result is a Recipient interface pointer.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(1610809359)]
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        MOM.Recipient GetRecipientFromID(
            [global::System.Runtime.InteropServices.InAttribute()]
                [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
                    string EntryID);
        /// <summary>
        /// Recipient crosses as an interface pointer and FolderType as an integer. The argument
        /// order matches the COM signature and must not be swapped.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(1610809360)]
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        MOM.MAPIFolder GetSharedDefaultFolder(
            [global::System.Runtime.InteropServices.InAttribute()]
                [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
                    MOM.Recipient Recipient,
            [global::System.Runtime.InteropServices.InAttribute()]
                    MOM.OlDefaultFolders FolderType);
        /// <summary>
        /// Logoff takes no arguments and returns nothing, so any effect stays inside the COM
        /// object.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(1610809361)]
        void Logoff();
        /// <summary>
        /// Logon takes four Optional VARIANT arguments, and each can be left as Type.Missing.
        /// Because the parameters are typed object, a C# bool is wrapped as a VARIANT_BOOL and a
        /// string as a BSTR before the call.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(1610809362)]
        void Logon(
            [global::System.Runtime.InteropServices.InAttribute()]
                [global::System.Runtime.InteropServices.OptionalAttribute()]
                [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)]
                    object Profile,
            [global::System.Runtime.InteropServices.InAttribute()]
                [global::System.Runtime.InteropServices.OptionalAttribute()]
                [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)]
                    object Password,
            [global::System.Runtime.InteropServices.InAttribute()]
                [global::System.Runtime.InteropServices.OptionalAttribute()]
                [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)]
                    object ShowDialog,
            [global::System.Runtime.InteropServices.InAttribute()]
                [global::System.Runtime.InteropServices.OptionalAttribute()]
                [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)]
                    object NewSession);
        /// <summary>
        /// PickFolder takes no arguments and returns the folder as a MAPIFolder interface pointer.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(1610809363)]
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        MOM.MAPIFolder PickFolder();
        /// <summary>
        /// RefreshRemoteHeaders takes no arguments and returns nothing.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(1610809364)]
        void RefreshRemoteHeaders();
        /// <summary>
        /// SyncObjects continues the property DispId sequence even though it is declared after
        /// methods. Vtable slots follow declaration order, not DispId order, so this member has to
        /// stay where it is.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1745027075)]
        MOM.SyncObjects SyncObjects
        {
            // The getter repeats the property's DispId and returns a SyncObjects interface
            // pointer.
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.DispIdAttribute(1745027075)]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
        /// <summary>
        /// Store is a required VARIANT with no Optional attribute, so callers must pass a value,
        /// which is wrapped according to its managed type.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(1610809365)]
        void AddStore(
            [global::System.Runtime.InteropServices.InAttribute()]
                [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)]
                    object Store);
        /// <summary>
        /// AddStoreEx adds an OlStoreType argument, passed as its integer value after the Store
        /// VARIANT.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(1610809366)]
        void AddStoreEx(
            [global::System.Runtime.InteropServices.InAttribute()]
                [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)]
                    object Store,
            [global::System.Runtime.InteropServices.InAttribute()]
                    MOM.OlStoreType iType);
        /// <summary>
        /// AddStoreEx2 takes Store, iType and Name in that fixed order. Name crosses as an in-only
        /// BSTR.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(1610809367)]
        void AddStoreEx2(
            [global::System.Runtime.InteropServices.InAttribute()]
                [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)]
                    object Store,
            [global::System.Runtime.InteropServices.InAttribute()]
                    MOM.OlStoreType iType,
            [global::System.Runtime.InteropServices.InAttribute()]
                [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
                    string Name);
        /// <summary>
        /// RemoveStore takes the folder as an interface pointer, so it expects a MAPIFolder object
        /// such as one returned by GetDefaultFolder or PickFolder.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(1610809368)]
        void RemoveStore(
            [global::System.Runtime.InteropServices.InAttribute()]
                [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
                    MOM.MAPIFolder Folder);
        /// <summary>
        /// Offline has no MarshalAs, so as a member of a COM interface its bool uses the default
        /// COM form, VARIANT_BOOL. On the COM side true is -1 and false is 0.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1745027074)]
        bool Offline
        {
            // The getter forwards to COM and converts the VARIANT_BOOL into a managed bool.
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.DispIdAttribute(1745027074)]
            get;
        }
        /// <summary>
        /// ContactItem is an Optional VARIANT. Type.Missing sends it as not provided, and an object
        /// passed here is wrapped in a VARIANT.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(1610809369)]
        void Dial(
            [global::System.Runtime.InteropServices.InAttribute()]
                [global::System.Runtime.InteropServices.OptionalAttribute()]
                [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)]
                    object ContactItem);
        /// <summary>
        /// MAPIOBJECT is returned as a VARIANT, so the managed type depends on what COM puts in it.
        /// A VT_UNKNOWN becomes a COM object wrapper, and a VT_EMPTY becomes null.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1745027073)]
        object MAPIOBJECT
        {
            // The Struct return tells the marshaler to convert the VARIANT into object.
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.DispIdAttribute(1745027073)]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)]
            get;
        }
        /// <summary>
        /// ExchangeConnectionMode returns an enum as its integer, and its DispId 1745027072 is the
        /// lowest of the property IDs.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1745027072)]
        MOM.OlExchangeConnectionMode ExchangeConnectionMode
        {
            // Enum-typed getter with no return MarshalAs, matching Class and Offline.
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.DispIdAttribute(1745027072)]
            get;
        }
        /// <summary>
        /// GetPersonalFolders uses DispId 1610809373, which leaves 1610809370 to 1610809372 unused
        /// here. DispIds are looked up by value, so the gap does not change how calls resolve.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(1610809373)]
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        MOM.MAPIFolder GetPersonalFolders();
    }
    
    /// <summary>
    /// Wrapper class for COM Component MOM.NameSpaceClass
    /// </summary>
    public partial class NameSpaceClass
    {
        
        /// <summary>
        /// This partial declaration joins the attributed NameSpaceClass declaration below, which
        /// carries ComImport, the class Guid, ClassInterfaceType.None and the event source list. C#
        /// merges the attributes and members of all partial parts into one type. Each extern method
        /// has no body and is forwarded to the COM object. Its public virtual signature matches a
        /// NameSpace method, so it implements that interface member implicitly.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(1610809355)]
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        public virtual extern global::MOM.Recipient CreateRecipient(
                        [global::System.Runtime.InteropServices.InAttribute()]
                            [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
                                string RecipientName);

        /// <summary>
        /// Same DispId and argument marshaling as NameSpace.GetDefaultFolder, so both call paths
        /// reach the same COM method.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(1610809356)]
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        public virtual extern global::MOM.MAPIFolder GetDefaultFolder(
                        [global::System.Runtime.InteropServices.InAttribute()]
                           global::MOM.OlDefaultFolders FolderType);

        /// <summary>
        /// The parameter attributes repeat the interface's exactly, so EntryIDFolder is a BSTR and
        /// EntryIDStore an Optional VARIANT on both paths.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(1610809357)]
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        public virtual extern global::MOM.MAPIFolder GetFolderFromID(
                        [global::System.Runtime.InteropServices.InAttribute()]
                            [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
                                string EntryIDFolder,
                        [global::System.Runtime.InteropServices.InAttribute()]
                            [global::System.Runtime.InteropServices.OptionalAttribute()]
                            [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)]
                                object EntryIDStore);

        /// <summary>
        /// Returns IDispatch as object, like the interface version, so callers still cast the
        /// result to the item interface they expect.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(1610809358)]
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        public virtual extern object GetItemFromID(
                        [global::System.Runtime.InteropServices.InAttribute()]
                            [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
                                string EntryIDItem,
                        [global::System.Runtime.InteropServices.InAttribute()]
                            [global::System.Runtime.InteropServices.OptionalAttribute()]
                            [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)]
                                object EntryIDStore);

        /// <summary>
        /// Mirrors NameSpace.GetRecipientFromID, with DispId 1610809359 and an in-only BSTR
        /// argument.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(1610809359)]
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        public virtual extern global::MOM.Recipient GetRecipientFromID(
                        [global::System.Runtime.InteropServices.InAttribute()]
                            [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
                                string EntryID);

        /// <summary>
        /// The Recipient interface pointer and the enum integer are passed in the same order as in
        /// the interface.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(1610809360)]
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        public virtual extern global::MOM.MAPIFolder GetSharedDefaultFolder(
                        [global::System.Runtime.InteropServices.InAttribute()]
                            [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
                                global::MOM.Recipient Recipient,
                        [global::System.Runtime.InteropServices.InAttribute()]
                           global::MOM.OlDefaultFolders FolderType);

        /// <summary>
        /// Matches NameSpace.Logoff with DispId 1610809361.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(1610809361)]
        public virtual extern void Logoff();

        /// <summary>
        /// The four Optional VARIANT parameters match NameSpace.Logon one for one. Changing the
        /// order or the marshaling of any of them would stop this method matching the interface
        /// signature.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(1610809362)]
        public virtual extern void Logon(
                        [global::System.Runtime.InteropServices.InAttribute()]
                            [global::System.Runtime.InteropServices.OptionalAttribute()]
                            [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)]
                                object Profile,
                        [global::System.Runtime.InteropServices.InAttribute()]
                            [global::System.Runtime.InteropServices.OptionalAttribute()]
                            [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)]
                                object Password,
                        [global::System.Runtime.InteropServices.InAttribute()]
                            [global::System.Runtime.InteropServices.OptionalAttribute()]
                            [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)]
                                object ShowDialog,
                        [global::System.Runtime.InteropServices.InAttribute()]
                            [global::System.Runtime.InteropServices.OptionalAttribute()]
                            [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)]
                                object NewSession);

        /// <summary>
        /// Matches NameSpace.PickFolder and returns a MAPIFolder interface pointer.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(1610809363)]
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        public virtual extern global::MOM.MAPIFolder PickFolder();

        /// <summary>
        /// Matches NameSpace.RefreshRemoteHeaders with DispId 1610809364.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(1610809364)]
        public virtual extern void RefreshRemoteHeaders();

        /// <summary>
        /// Store is a required VARIANT here too, matching the interface.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(1610809365)]
        public virtual extern void AddStore(
                        [global::System.Runtime.InteropServices.InAttribute()]
                            [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)]
                                object Store);

        /// <summary>
        /// iType crosses as the integer of its OlStoreType value, after Store.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(1610809366)]
        public virtual extern void AddStoreEx(
                        [global::System.Runtime.InteropServices.InAttribute()]
                            [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)]
                                object Store,
                        [global::System.Runtime.InteropServices.InAttribute()]
                                global::MOM.OlStoreType iType);

        /// <summary>
        /// Keeps the interface's order Store, iType, Name, with Name as a BSTR.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(1610809367)]
        public virtual extern void AddStoreEx2(
                        [global::System.Runtime.InteropServices.InAttribute()]
                            [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)]
                                object Store,
                        [global::System.Runtime.InteropServices.InAttribute()]
                                global::MOM.OlStoreType iType,
                        [global::System.Runtime.InteropServices.InAttribute()]
                            [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
                                string Name);

        /// <summary>
        /// The Folder argument is marshaled as a MAPIFolder interface pointer.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(1610809368)]
        public virtual extern void RemoveStore(
                        [global::System.Runtime.InteropServices.InAttribute()]
                            [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
                                global::MOM.MAPIFolder Folder);

        /// <summary>
        /// ContactItem stays an Optional VARIANT, so Type.Missing can be passed as in the interface
        /// version.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(1610809369)]
        public virtual extern void Dial(
                        [global::System.Runtime.InteropServices.InAttribute()]
                            [global::System.Runtime.InteropServices.OptionalAttribute()]
                            [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)]
                                object ContactItem);

        /// <summary>
        /// Uses the same DispId 1610809373 as NameSpace.GetPersonalFolders.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(1610809373)]
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        public virtual extern global::MOM.MAPIFolder GetPersonalFolders();
    }
    
    /// <summary>
    /// Wrapper class for COM Component MOM.NameSpaceClass
    /// </summary>
    [global::System.Runtime.InteropServices.ComImport()]
    [global::System.Runtime.InteropServices.ComSourceInterfacesAttribute("MOM.__NameSpace\0\0")]
    [global::System.Reflection.DefaultMemberAttribute("momType")]
    [global::System.Runtime.InteropServices.ClassInterfaceAttribute(global::System.Runtime.InteropServices.ClassInterfaceType.None)]
    [global::System.Runtime.InteropServices.Guid("184F87F7-9011-4EF3-B17A-2E95154D5B1B")]
    public partial class NameSpaceClass : _NameSpace, NameSpace, __NameSpace_Event
    {
    }
    
    /// <summary>
    /// Wrapper class for COM Component MOM.NoteItemClass
    /// </summary>
    [global::System.Runtime.InteropServices.ComImport()]
    [global::System.Runtime.InteropServices.ClassInterfaceAttribute(global::System.Runtime.InteropServices.ClassInterfaceType.None)]
    [global::System.Reflection.DefaultMemberAttribute("Subject")]
    [global::System.Runtime.InteropServices.Guid("3D74AFF2-D84B-470A-98DE-BCE288C87EDC")]
    public partial class NoteItemClass : _NoteItem, NoteItem
    {
        
        /// <summary>
        /// NoteItemClass is imported from COM with no class interface, so callers reach it through
        /// NoteItem and _NoteItem or by calling the class directly. DefaultMemberAttribute makes
        /// Subject the member used by late-bound calls that name none. doClose passes SaveMode as
        /// an OlInspectorClose integer. Its DispId 1610809369 also appears on NameSpaceClass.Dial,
        /// but there is no clash, because each COM object resolves DispIds only against its own
        /// members.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(1610809369)]
        public virtual extern void doClose(
                        [global::System.Runtime.InteropServices.InAttribute()]
                           global::MOM.OlInspectorClose SaveMode);

        /// <summary>
        /// Copy returns the new item as IDispatch, so the caller casts it, for example to NoteItem.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(1610809370)]
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        public virtual extern object Copy();

        /// <summary>
        /// Delete takes no arguments and returns nothing.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(1610809371)]
        public virtual extern void Delete();

        /// <summary>
        /// Modal is an Optional VARIANT. A C# bool passed here is wrapped as a VARIANT_BOOL, and
        /// Type.Missing sends it as not provided.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(1610809372)]
        public virtual extern void Display(
                        [global::System.Runtime.InteropServices.InAttribute()]
                            [global::System.Runtime.InteropServices.OptionalAttribute()]
                            [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)]
                                object Modal);

        /// <summary>
        /// DestFldr crosses as a MAPIFolder interface pointer. The moved item comes back as
        /// IDispatch and has to be cast before typed use.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(1610809373)]
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        public virtual extern object Move(
                        [global::System.Runtime.InteropServices.InAttribute()]
                            [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
                                global::MOM.MAPIFolder DestFldr);

        /// <summary>
        /// PrintOut takes no arguments and returns nothing.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(1610809374)]
        public virtual extern void PrintOut();

        /// <summary>
        /// Save takes no arguments and returns nothing.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(1610809375)]
        public virtual extern void Save();

        /// <summary>
        /// Path is a required in-only BSTR, and varType is an Optional VARIANT that can be left as
        /// Type.Missing.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(1610809376)]
        public virtual extern void SaveAs(
                        [global::System.Runtime.InteropServices.InAttribute()]
                            [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
                                string Path,
                        [global::System.Runtime.InteropServices.InAttribute()]
                            [global::System.Runtime.InteropServices.OptionalAttribute()]
                            [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)]
                                object varType);

        /// <summary>
        /// get_Fields and set_Fields expose an indexed Fields member as plain methods keyed by an
        /// int PropTag. get_Fields converts the returned VARIANT to object, so a VT_I4 arrives as a
        /// boxed int and a VT_EMPTY as null.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(1610809378)]
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)]
        public virtual extern object get_Fields(
                        [global::System.Runtime.InteropServices.InAttribute()]
                            int PropTag);

        /// <summary>
        /// set_Fields wraps Value in a VARIANT by its managed type; a C# int becomes VT_I4 and a
        /// string becomes VT_BSTR. Its DispId 1610809379 differs from get_Fields, so the two are
        /// separate COM methods.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(1610809379)]
        public virtual extern void set_Fields(
                        [global::System.Runtime.InteropServices.InAttribute()]
                            int PropTag,
                        [global::System.Runtime.InteropServices.InAttribute()]
                            [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)]
                                object Value);

        /// <summary>
        /// GetIDsFromName takes GUID as a BSTR and ID as a required VARIANT, and returns an int.
        /// Because ID is typed object, a number or a string passed there is wrapped as VT_I4 or
        /// VT_BSTR.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(1610809380)]
        public virtual extern int GetIDsFromName(
                        [global::System.Runtime.InteropServices.InAttribute()]
                            [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
                                string GUID,
                        [global::System.Runtime.InteropServices.InAttribute()]
                            [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)]
                                object ID);
    }
}
