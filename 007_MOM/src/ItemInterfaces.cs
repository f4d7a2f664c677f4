namespace MOM
{
#pragma warning disable CS1591

    [global::System.Runtime.InteropServices.ComImport]
    [global::System.Runtime.InteropServices.TypeLibTypeAttribute((short)4304)]
    [global::System.Runtime.InteropServices.Guid("ADDEB913-31B5-430C-AABC-D43AAF37266E")]
    [global::System.Reflection.DefaultMember("Subject")]
    public partial interface _ContactItem
    {
        /// <summary>
        /// No InterfaceType attribute is given, so the imported interface is treated as dual.
        /// Early-bound calls then go through vtable slots in declaration order, so moving or
        /// inserting a member here shifts the slot of every later member even though its DispId
        /// stays the same. SaveMode is an OlInspectorClose value and is passed as its underlying
        /// integer.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispId(1610809497)]
        void doClose([global::System.Runtime.InteropServices.In] OlInspectorClose SaveMode);

        /// <summary>
        /// The copy comes back as a bare IDispatch wrapped in an object, so callers must cast it to
        /// the item interface they expect. That cast performs a QueryInterface and throws
        /// InvalidCastException if the COM object does not support the interface.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispId(1610809498)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        object Copy();

        /// <summary>
        /// Takes and returns nothing, so success shows only as the absence of an exception. A
        /// failing HRESULT from the COM side surfaces as a COMException or a mapped .NET exception,
        /// as it does for every member here.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispId(1610809499)]
        void Delete();

        /// <summary>
        /// Modal is optional, so C# callers may leave it out. Whatever is passed is boxed into a
        /// VARIANT, so a bool argument travels as a boolean VARIANT rather than as a typed
        /// parameter.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispId(1610809500)]
        void Display([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.Optional][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object Modal);

        /// <summary>
        /// DestFldr crosses as a MAPIFolder interface pointer, but the result is an untyped
        /// IDispatch. A caller that needs the moved item must cast the returned object, as with
        /// Copy.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispId(1610809501)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        object Move([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] MOM.MAPIFolder DestFldr);

        /// <summary>
        /// Takes no arguments, so nothing in this signature selects where or how the item is
        /// printed.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispId(1610809502)]
        void PrintOut();

        /// <summary>
        /// Returns nothing, so a caller learns that saving failed only from the exception raised by
        /// a failing HRESULT.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispId(1610809503)]
        void Save();

        /// <summary>
        /// Path is marshalled as a BSTR. varType is optional and travels as a VARIANT, so the type
        /// of the format argument is known only at run time from the VARIANT it becomes.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispId(1610809504)]
        void SaveAs([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string Path, [global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.Optional][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object varType);

        /// <summary>
        /// Unlike Copy and Move, this returns a typed MailItem interface pointer, so callers need
        /// no cast.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispId(1610809505)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        MOM.MailItem ForwardAsVcard();

        /// <summary>
        /// Parameterless and void, so its effect can only be seen afterwards through other members
        /// of the item.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispId(1610809506)]
        void ShowCategoriesDialog();

        /// <summary>
        /// Path is sent as a BSTR, and the call reports nothing back except through an exception.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispId(1610809507)]
        void AddPicture([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string Path);

        /// <summary>
        /// Takes no argument, so this declaration gives the caller no way to say which picture is
        /// meant.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispId(1610809508)]
        void RemovePicture();

        /// <summary>
        /// Getter half of an int-keyed accessor, declared as a plain method, so callers write
        /// get_Fields(tag) rather than using indexer syntax. The VARIANT result is unboxed to the
        /// matching .NET type; for example, a VT_BSTR arrives as string, a VT_I4 as int and a
        /// VT_EMPTY as null.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispId(1610809510)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct)]
        object get_Fields([global::System.Runtime.InteropServices.In] int PropTag);

        /// <summary>
        /// Has its own DispId, one above the getter (1610809511 against 1610809510), so the two are
        /// separate dispatch methods rather than the get and put sides of one dispatch property.
        /// Value is boxed into a VARIANT, so an int argument travels as VT_I4 and a string as
        /// VT_BSTR.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispId(1610809511)]
        void set_Fields([global::System.Runtime.InteropServices.In] int PropTag, [global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object Value);

        /// <summary>
        /// GUID travels as a BSTR and ID as a VARIANT, so ID can carry a number or a string without
        /// a separate overload. The int result comes back directly.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispId(1610809512)]
        int GetIDsFromName([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string GUID, [global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object ID);

        /// <summary>
        /// Returns a Redemption.RDOContactItem interface pointer typed at compile time. This is
        /// where calls leave these interfaces for the Redemption object model.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispId(1610809515)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        Redemption.RDOContactItem GetRDO();
    }

    /// <summary>
    /// Follows the contact item's pattern under its own GUID. A cast to this type asks the COM
    /// object for that GUID and succeeds only if the object answers it. DefaultMember names Subject
    /// as the member that reflection-based invocation uses when no member name is given. The
    /// interface inherits DistListItem___v0, so a reference to it can also be used where that base
    /// type is expected.
    /// </summary>
    [global::System.Runtime.InteropServices.ComImport]
    [global::System.Runtime.InteropServices.TypeLibTypeAttribute((short)4304)]
    [global::System.Runtime.InteropServices.GuidAttribute("0D9190BB-DBB8-4FAB-AB1B-BEBC0EE13748")]
    [global::System.Reflection.DefaultMember("Subject")]
    public interface _DistListItem : DistListItem___v0
    {
        /// <summary>
        /// The same method names carry different DispIds here than on the contact item (1610809385
        /// here against 1610809497 there). DispIds therefore cannot be copied between these
        /// interfaces.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispId(1610809385)]
        void doClose([global::System.Runtime.InteropServices.In] OlInspectorClose SaveMode);

        /// <summary>
        /// As on the contact item, the copy is an untyped IDispatch that callers must cast.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispId(1610809386)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        object Copy();

        /// <summary>
        /// Void, so failure surfaces only as an exception.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispId(1610809387)]
        void Delete();

        /// <summary>
        /// Modal may be omitted, and whatever is passed travels boxed in a VARIANT.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispId(1610809388)]
        void Display([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.Optional][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object Modal);

        /// <summary>
        /// Passes DestFldr as an interface pointer and returns the moved item as an untyped object.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispId(1610809389)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        object Move([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] MOM.MAPIFolder DestFldr);

        /// <summary>
        /// Parameterless, so no printing options can be passed through this declaration.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispId(1610809390)]
        void PrintOut();

        /// <summary>
        /// Void; a failing HRESULT is the only signal that the save did not happen.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispId(1610809391)]
        void Save();

        /// <summary>
        /// Path is a BSTR, and the optional varType is typed only by the VARIANT it becomes.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispId(1610809392)]
        void SaveAs([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string Path, [global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.Optional][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object varType);

        /// <summary>
        /// Takes a whole Recipients collection as one interface pointer. AddMember below takes a
        /// single Recipient, so a caller holding one recipient can use that form instead of
        /// building a collection.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispId(1610809393)]
        void AddMembers([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] MOM.Recipients Recipients);

        /// <summary>
        /// Mirrors AddMembers: the recipients to remove are passed together as one Recipients
        /// interface pointer.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispId(1610809394)]
        void RemoveMembers([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] MOM.Recipients Recipients);

        /// <summary>
        /// Index is a plain int, unlike the VARIANT indexes of the collection interfaces below, so
        /// only a number can be passed. Whether counting starts at 0 or 1, and the valid range, are
        /// not fixed by this declaration.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispId(1610809395)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        MOM.Recipient GetMember([global::System.Runtime.InteropServices.In] int Index);

        /// <summary>
        /// Parameterless and void, like the contact item's version.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispId(1610809396)]
        void ShowCategoriesDialog();

        /// <summary>
        /// Single-recipient counterpart of AddMembers, passing one Recipient interface pointer.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispId(1610809397)]
        void AddMember([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] MOM.Recipient Recipient);

        /// <summary>
        /// Single-recipient counterpart of RemoveMembers.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispId(1610809398)]
        void RemoveMember([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] MOM.Recipient Recipient);

        /// <summary>
        /// Same int-keyed VARIANT getter as on the contact item, under this interface's own DispId.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispId(1610809400)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct)]
        object get_Fields([global::System.Runtime.InteropServices.In] int PropTag);

        /// <summary>
        /// The value is boxed into a VARIANT, and this setter has its own DispId, one above the
        /// getter.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispId(1610809401)]
        void set_Fields([global::System.Runtime.InteropServices.In] int PropTag, [global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object Value);

        /// <summary>
        /// Named GetIDsFromNames here, while the contact and document items call it GetIDsFromName.
        /// Code that handles several item kinds must call each by its own name; the arguments are
        /// marshalled the same way.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispId(1610809402)]
        int GetIDsFromNames([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string GUID, [global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object ID);
    }

    /// <summary>
    /// A smaller item interface under its own GUID that inherits DocumentItem___v0. As on the other
    /// items, DefaultMember points reflection-based default access at Subject.
    /// </summary>
    [global::System.Runtime.InteropServices.ComImport]
    [global::System.Runtime.InteropServices.TypeLibTypeAttribute((short)4304)]
    [global::System.Runtime.InteropServices.GuidAttribute("F3B93FE1-D227-4F30-B504-C1C6D6F00763")]
    [global::System.Reflection.DefaultMember("Subject")]
    public interface _DocumentItem : DocumentItem___v0
    {
        /// <summary>
        /// DispIds here start at 1610809380, a different run from the other two item interfaces.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispId(1610809380)]
        void doClose([global::System.Runtime.InteropServices.In] OlInspectorClose SaveMode);

        /// <summary>
        /// Untyped IDispatch result; cast it to the expected item interface.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispId(1610809381)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        object Copy();

        /// <summary>
        /// Void, with failure reported only by exception.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispId(1610809382)]
        void Delete();

        /// <summary>
        /// Optional Modal argument, boxed into a VARIANT when given.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispId(1610809383)]
        void Display([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.Optional][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object Modal);

        /// <summary>
        /// DestFldr goes across as a MAPIFolder pointer, and the moved item returns as an untyped
        /// object.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispId(1610809384)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        object Move([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] MOM.MAPIFolder DestFldr);

        /// <summary>
        /// This DispId, 1610809385, is the same number _DistListItem gives doClose. DispIds are
        /// scoped to one interface, so a shared number across interfaces means nothing.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispId(1610809385)]
        void PrintOut();

        /// <summary>
        /// Void; check for exceptions rather than a return value.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispId(1610809386)]
        void Save();

        /// <summary>
        /// BSTR path plus an optional VARIANT format argument.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispId(1610809387)]
        void SaveAs([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string Path, [global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.Optional][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object varType);

        /// <summary>
        /// Parameterless and void, so any effect is seen only through other members afterwards.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispId(1610809388)]
        void ShowCategoriesDialog();

        /// <summary>
        /// Int-keyed VARIANT getter, declared as a plain method so callers name it directly.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispId(1610809390)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct)]
        object get_Fields([global::System.Runtime.InteropServices.In] int PropTag);

        /// <summary>
        /// Separate dispatch method from the getter, with a DispId one higher. Value is boxed into
        /// a VARIANT.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispId(1610809391)]
        void set_Fields([global::System.Runtime.InteropServices.In] int PropTag, [global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object Value);

        /// <summary>
        /// Uses the singular name, as the contact item does. GUID is a BSTR and ID a VARIANT.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispId(1610809392)]
        int GetIDsFromName([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string GUID, [global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object ID);
    }

    [global::System.Runtime.InteropServices.ComImport]
    [global::System.Runtime.InteropServices.TypeLibTypeAttribute((short)4304)]
    [global::System.Runtime.InteropServices.GuidAttribute("D625D84D-FD6C-43CC-9855-E5CD875CD980")]
    public partial interface _Exceptions
    {
        /// <summary>
        /// Returns MOM.Exception, a type in this namespace. Inside namespace MOM, an unqualified
        /// Exception resolves to that type before a System.Exception brought in by a using
        /// directive. Write System.Exception explicitly in catch clauses here. Index travels as a
        /// VARIANT, so any boxed value can be passed.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispId(1610809349)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        MOM.Exception Item([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object Index);
    }

    /// <summary>
    /// Derives from IEnumerable, so a _FolderCol reference can be used directly in foreach. The
    /// GetEnumerator member below is what the runtime calls for that.
    /// </summary>
    [global::System.Runtime.InteropServices.ComImport]
    [global::System.Runtime.InteropServices.TypeLibTypeAttribute((short)4304)]
    [global::System.Runtime.InteropServices.GuidAttribute("1E8A7033-25B0-4527-AE45-863A90102E04")]
    public interface _FolderCol : global::System.Collections.IEnumerable
    {
        /// <summary>
        /// Obj and sKey are both ref and marked In and Out, so callers must pass assignable
        /// variables rather than literals or properties. Either variable may hold a different value
        /// when the call returns.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispId(1610809349)]
        void Add([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.Out][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct)] ref object Obj, [global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.Out][global::System.Runtime.InteropServices.Optional][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] ref string sKey);

        /// <summary>
        /// tmpItem is an in/out VARIANT, and the method also returns a VARIANT. The returned value
        /// and any value written back into tmpItem are two separate outputs.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispId(1610809350)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct)]
        object SetItem([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.Out][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct)] ref object tmpItem, [global::System.Runtime.InteropServices.In] int Index);

        /// <summary>
        /// The result is a VARIANT, so callers receive whatever .NET type it unmarshals to and must
        /// check it. A VT_EMPTY result arrives as null.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispId(1610809351)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct)]
        object GetBySubject([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string Subject);

        /// <summary>
        /// Unlike the other lookups, this returns a typed MOM.Attachment interface pointer, so no
        /// cast is needed. A null pointer from the COM side arrives as null.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispId(1610809352)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        MOM.Attachment GetByDisplayName([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string DisplayName);

        /// <summary>
        /// Returns a VARIANT like GetBySubject, so the result's type must be checked before use.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispId(1610809353)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct)]
        object GetByName([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string Name);

        /// <summary>
        /// Index is passed by reference with In and Out, so the callee can write a new value back.
        /// A loop counter passed here may change after the call; copy it first if the original
        /// value is still needed.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispId(1610809354)]
        void Remove([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.Out] ref int Index);

        /// <summary>
        /// DispId -4 marks the standard new-enumerator member. The custom marshaler wraps the
        /// IEnumVARIANT the COM object returns as an IEnumerator, so foreach yields each element as
        /// the object its VARIANT unmarshals to.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispId(-4)]
        [global::System.Runtime.InteropServices.TypeLibFuncAttribute((short)64)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        global::System.Collections.IEnumerator GetEnumerator();

        /// <summary>
        /// Declared like any other member, so managed code can call it explicitly. Nothing in this
        /// declaration runs it when the wrapper is created.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispId(1610809355)]
        void Class_Initialize();

        /// <summary>
        /// Index is in/out, so the caller's variable may hold a different number after the call
        /// returns.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispId(1610809357)]
        void Rebuild([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.Out] ref int Index);

        /// <summary>
        /// Both indexes are in/out, so both caller variables must be assignable and either may be
        /// rewritten by the COM side.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispId(1610809358)]
        void Exchange([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.Out] ref int Index1, [global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.Out] ref int Index2);
    }

    [global::System.Runtime.InteropServices.ComImport]
    [global::System.Runtime.InteropServices.TypeLibTypeAttribute((short)4304)]
    [global::System.Runtime.InteropServices.GuidAttribute("BFE638AA-8146-4078-9137-5BAC2FCC7F90")]
    public partial interface _Folders
    {
        /// <summary>
        /// IndexKey travels as a VARIANT, so the same member accepts an int, a string or anything
        /// else a VARIANT can hold. Which kinds succeed is decided by the COM object.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispId(1610809351)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        MOM.MAPIFolder Item([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object IndexKey);

        /// <summary>
        /// Name is sent as a BSTR. Omitting varType passes default(MOM.OlDefaultFolders), the
        /// enum's zero value. That default is compiled into each caller's call site, so changing it
        /// later takes effect only when callers are recompiled.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispId(1610809352)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        MOM.MAPIFolder Add([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string Name, [global::System.Runtime.InteropServices.In] MOM.OlDefaultFolders varType = default(MOM.OlDefaultFolders));

        /// <summary>
        /// Takes no position argument, so the traversal position for GetFirst, GetLast, GetNext and
        /// GetPrevious can only live inside the COM object. Two traversals interleaved on the same
        /// collection object share that one position.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispId(1610809353)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        MOM.MAPIFolder GetFirst();

        /// <summary>
        /// Like GetFirst, this sets the position from which later GetNext or GetPrevious calls are
        /// made.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispId(1610809354)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        MOM.MAPIFolder GetLast();

        /// <summary>
        /// Parameterless, so the folder it returns depends on earlier navigation calls on the same
        /// object.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispId(1610809355)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        MOM.MAPIFolder GetNext();

        /// <summary>
        /// Counterpart of GetNext, moving relative to the same position held by the COM object.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispId(1610809356)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        MOM.MAPIFolder GetPrevious();

        /// <summary>
        /// Index is passed by value here, unlike the ref index of _FolderCol.Remove, so a literal
        /// is accepted and the caller's variable cannot change.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispId(1610809357)]
        void Remove([global::System.Runtime.InteropServices.In] int Index);
    }

    [global::System.Runtime.InteropServices.ComImport]
    [global::System.Runtime.InteropServices.TypeLibTypeAttribute((short)4304)]
    [global::System.Runtime.InteropServices.GuidAttribute("4E1C5AB1-A0A7-48AE-9577-026621750A3C")]
    public partial interface _ItemProperties
    {
        /// <summary>
        /// Index is a VARIANT passed by reference, so C# needs a variable; for example, declare
        /// object idx = someInt and then call Item(ref idx). After the call, idx may hold a value
        /// written back by the COM side.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispId(1610809349)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        MOM.ItemProperty Item([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.Out][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct)] ref object Index);

        /// <summary>
        /// Name is a BSTR and iType is an enum passed as its integer. AddToFolderFields and
        /// DisplayFormat are optional VARIANTs that callers may omit. The new property comes back
        /// as a typed ItemProperty interface pointer.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispId(1610809350)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        MOM.ItemProperty Add([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string Name, [global::System.Runtime.InteropServices.In] MOM.OlUserPropertyType iType, [global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.Optional][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object AddToFolderFields, [global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.Optional][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object DisplayFormat);

        /// <summary>
        /// Plain int index passed by value, so the caller's variable is never rewritten.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispId(1610809351)]
        void Remove([global::System.Runtime.InteropServices.In] int Index);
    }

    /// <summary>
    /// Not partial, so Delete is the only member this declaration exposes. A cast to this type
    /// gives access to nothing else on the object.
    /// </summary>
    [global::System.Runtime.InteropServices.ComImport]
    [global::System.Runtime.InteropServices.TypeLibTypeAttribute((short)4304)]
    [global::System.Runtime.InteropServices.GuidAttribute("159E3B7D-F32A-44B5-A9CB-28F60E518377")]
    public interface _ItemProperty
    {
        /// <summary>
        /// Void, so a failed delete shows only as an exception. It can be called on a property
        /// obtained from _ItemProperties.Add or Item once that object is cast to this interface.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispId(1610809355)]
        void Delete();
    }

#pragma warning restore CS1591
}
