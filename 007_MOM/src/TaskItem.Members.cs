/*
 * Declares a COM-imported interface for a task item, whose members hold no managed code: ComImport
 * together with MethodImplOptions.InternalCall marks every property accessor and method as
 * supplied by the runtime's COM interop layer, which forwards each call to the unmanaged object
 * behind the wrapper. Strings cross as BSTR, parameters typed object cross as VARIANT, and other
 * COM objects cross as interface or IDispatch pointers. Each member carries a DispId so late-bound
 * callers can reach it by number. No InterfaceType attribute is given, so the interface defaults
 * to dual and early-bound calls use vtable slots assigned in declaration order.
 */
namespace MOM
{
    using Redemption;
    using System;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using VBA;

    /// <summary>
    /// The Guid must match the unmanaged interface identifier, because the runtime uses it in
    /// QueryInterface when a COM object is cast to this interface, and a mismatch makes that cast
    /// throw InvalidCastException. TypeLibType 16 is TypeLibTypeFlags.FHidden, which only hides the
    /// interface from type-library browsers. Since calls go through vtable slots in declaration
    /// order, members must not be reordered, inserted or removed, and each property's getter must
    /// stay ahead of its setter, or calls reach the wrong slot.
    /// </summary>
    [ComImport, Guid("4B213C6C-68C5-4474-A12F-19D4CF5578EC"), DefaultMember("Subject"), TypeLibType((short) 16)]
    public interface TaskItem
    {
        /// <summary>
        /// Read-write property holding a Redemption RDOMail as a COM interface pointer; the
        /// setter's [In] marks the object as passed to the callee only, with no copy-back to the
        /// caller.
        /// </summary>
        [DispId(1073938499)]
        Redemption.RDOMail m_varRDOmail { [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall), DispId(1073938499)] get; [param: In, MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall), DispId(1073938499)] set; }
        /// <summary>
        /// Application, Class, Session and Parent have getters only, so they take a single vtable
        /// slot each, and assigning to them does not compile.
        /// </summary>
        [DispId(1745027138)]
        Application Application { [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027138)] get; }
        [DispId(1745027137)]
        OlObjectClass Class { [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027137)] get; }
        [DispId(1745027136)]
        NameSpace Session { [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027136)] get; }
        /// <summary>
        /// Returned as a raw IDispatch typed object, so callers must cast it or use dynamic to
        /// reach the container's members.
        /// </summary>
        [DispId(1745027135)]
        object Parent { [return: MarshalAs(UnmanagedType.IDispatch)] [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027135)] get; }
        [DispId(1745027134)]
        Actions Actions { [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027134)] get; }
        [DispId(1745027133)]
        Attachments Attachments { [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027133)] get; }
        [DispId(1745027132)]
        string BillingInformation { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027132)] get; [param: In, MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027132)] set; }
        /// <summary>
        /// A null string is sent as a null BSTR and an empty string as a zero-length BSTR; the
        /// getter returns whatever text the COM side holds.
        /// </summary>
        [DispId(1745027131)]
        string Body { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027131)] get; [param: In, MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027131)] set; }
        [DispId(1745027130)]
        string Categories { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027130)] get; [param: In, MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027130)] set; }
        [DispId(1745027129)]
        string Companies { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027129)] get; [param: In, MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027129)] set; }
        [DispId(1745027128)]
        string ConversationIndex { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027128)] get; }
        [DispId(1745027127)]
        string ConversationTopic { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027127)] get; }
        /// <summary>
        /// DateTime is marshalled by default as an OLE Automation DATE, a floating-point day count
        /// whose fraction holds the time of day, so values the DATE type cannot hold fail to
        /// convert.
        /// </summary>
        [DispId(1745027126)]
        DateTime CreationTime { [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027126)] get; }
        [DispId(1745027125)]
        string EntryID { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027125)] get; }
        [DispId(1745027124)]
        FormDescription FormDescription { [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027124)] get; }
        /// <summary>
        /// Despite its name this is a property getter, not a method, and it returns its result as
        /// an untyped IDispatch object.
        /// </summary>
        [DispId(1745027123)]
        object GetInspector { [return: MarshalAs(UnmanagedType.IDispatch)] [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027123)] get; }
        [DispId(1745027122)]
        OlImportance Importance { [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027122)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027122)] set; }
        [DispId(1745027121)]
        DateTime LastModificationTime { [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027121)] get; }
        /// <summary>
        /// The Struct return marshals a VARIANT, which the runtime converts to a managed object, so
        /// the runtime type of the result depends on the variant type the COM side returns.
        /// </summary>
        [DispId(1745027120)]
        object MAPIOBJECT { [return: MarshalAs(UnmanagedType.Struct)] [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027120)] get; }
        [DispId(1745027119)]
        string MessageClass { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027119)] get; [param: In, MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027119)] set; }
        [DispId(1745027118)]
        string Mileage { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027118)] get; [param: In, MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027118)] set; }
        [DispId(1745027117)]
        bool NoAging { [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027117)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027117)] set; }
        [DispId(1745027116)]
        int OutlookInternalVersion { [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027116)] get; }
        [DispId(1745027115)]
        string OutlookVersion { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027115)] get; }
        /// <summary>
        /// Read-only flag with no setter; Save and SaveAs further down are the members declared
        /// here that write the item out.
        /// </summary>
        [DispId(1745027114)]
        bool Saved { [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027114)] get; }
        [DispId(1745027113)]
        OlSensitivity Sensitivity { [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027113)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027113)] set; }
        [DispId(1745027112)]
        int Size { [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027112)] get; }
        /// <summary>
        /// DispId 0 matches the interface's DefaultMember, making Subject the default property that
        /// late-bound callers read or write when they name no member.
        /// </summary>
        [DispId(0)]
        string Subject { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall), DispId(0)] get; [param: In, MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall), DispId(0)] set; }
        [DispId(1745027111)]
        bool UnRead { [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027111)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027111)] set; }
        [DispId(1745027110)]
        UserProperties UserProperties { [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027110)] get; }
        /// <summary>
        /// The enum argument is marshalled as its underlying integer value.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1610809411)]
        void doClose([In] OlInspectorClose SaveMode);
        /// <summary>
        /// Returns the new object as an untyped IDispatch pointer, which callers cast to the
        /// interface they expect.
        /// </summary>
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1610809412)]
        object Copy();
        /// <summary>
        /// No member here sets PreserveSig, so a failing HRESULT from the COM side is raised as an
        /// exception and the declared return type is the call's out value rather than the HRESULT.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1610809413)]
        void Delete();
        /// <summary>
        /// Optional lets callers leave Modal out; the argument is still sent as a VARIANT, carrying
        /// whatever value the compiler supplies for the omitted parameter.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1610809414)]
        void Display([In, Optional, MarshalAs(UnmanagedType.Struct)] object Modal);
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1610809415)]
        object Move([In, MarshalAs(UnmanagedType.Interface)] MAPIFolder DestFldr);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1610809416)]
        void PrintOut();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1610809417)]
        void Save();
        /// <summary>
        /// Path is required, while varType is optional and travels as a VARIANT, so any boxed value
        /// can be given for it.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1610809418)]
        void SaveAs([In, MarshalAs(UnmanagedType.BStr)] string Path, [In, Optional, MarshalAs(UnmanagedType.Struct)] object varType);
        /// <summary>
        /// ActualWork is a 32-bit signed integer passed through unchanged; any check on its value
        /// happens on the COM side, not in managed code.
        /// </summary>
        [DispId(1745027109)]
        int ActualWork { [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027109)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027109)] set; }
        [DispId(1745027108)]
        string CardData { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027108)] get; [param: In, MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027108)] set; }
        [DispId(1745027107)]
        bool Complete { [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027107)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027107)] set; }
        [DispId(1745027106)]
        string Contacts { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027106)] get; [param: In, MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027106)] set; }
        [DispId(1745027105)]
        string ContactNames { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027105)] get; [param: In, MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027105)] set; }
        /// <summary>
        /// Unlike CreationTime, DateCompleted is settable; the assigned DateTime is converted to a
        /// DATE on the way in, under the same rules.
        /// </summary>
        [DispId(1745027104)]
        DateTime DateCompleted { [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027104)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027104)] set; }
        [DispId(1745027103)]
        OlTaskDelegationState DelegationState { [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027103)] get; }
        [DispId(1745027102)]
        string Delegator { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027102)] get; }
        [DispId(1745027101)]
        DateTime DueDate { [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027101)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027101)] set; }
        [DispId(1745027100)]
        bool IsRecurring { [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027100)] get; }
        [DispId(1745027099)]
        int Ordinal { [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027099)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027099)] set; }
        [DispId(1745027098)]
        string Owner { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027098)] get; [param: In, MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027098)] set; }
        [DispId(1745027097)]
        OlTaskOwnership Ownership { [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027097)] get; }
        /// <summary>
        /// The setter accepts any int, since managed code applies no range check, so what happens
        /// with values below 0 or above 100 depends entirely on the COM object.
        /// </summary>
        [DispId(1745027096)]
        int PercentComplete { [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027096)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027096)] set; }
        [DispId(1745027095)]
        Recipients Recipients { [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027095)] get; }
        [DispId(1745027094)]
        DateTime ReminderTime { [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027094)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027094)] set; }
        [DispId(1745027093)]
        bool ReminderSet { [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027093)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027093)] set; }
        [DispId(1745027092)]
        bool ReminderOverrideDefault { [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027092)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027092)] set; }
        [DispId(1745027091)]
        bool ReminderPlaySound { [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027091)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027091)] set; }
        [DispId(1745027090)]
        string ReminderSoundFile { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027090)] get; [param: In, MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027090)] set; }
        [DispId(1745027089)]
        OlTaskResponse ResponseState { [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027089)] get; }
        [DispId(1745027088)]
        string Role { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027088)] get; [param: In, MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027088)] set; }
        [DispId(1745027087)]
        string SchedulePlusPriority { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027087)] get; [param: In, MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027087)] set; }
        [DispId(1745027086)]
        DateTime StartDate { [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027086)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027086)] set; }
        [DispId(1745027085)]
        OlTaskStatus Status { [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027085)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027085)] set; }
        [DispId(1745027084)]
        string StatusOnCompletionRecipients { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027084)] get; [param: In, MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027084)] set; }
        [DispId(1745027083)]
        string StatusUpdateRecipients { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027083)] get; [param: In, MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027083)] set; }
        [DispId(1745027082)]
        bool TeamTask { [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027082)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027082)] set; }
        [DispId(1745027081)]
        int TotalWork { [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027081)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027081)] set; }
        /// <summary>
        /// Returns a TaskItem interface pointer, which the runtime wraps in a runtime callable
        /// wrapper before handing it to the caller.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1610809419)]
        TaskItem Assign();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1610809420)]
        void CancelResponseState();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1610809421)]
        void ClearRecurrencePattern();
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1610809422)]
        RecurrencePattern GetRecurrencePattern();
        [DispId(1745027080)]
        DateTime RecurrenceRangeEnd { [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027080)] get; }
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1610809423)]
        void MarkComplete();
        /// <summary>
        /// Neither fNoUI nor fAdditionalTextDialog is marked Optional, so every call must pass
        /// both; a boxed bool reaches the COM side as a boolean VARIANT.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1610809424)]
        TaskItem Respond([In] OlTaskResponse Response, [In, MarshalAs(UnmanagedType.Struct)] object fNoUI, [In, MarshalAs(UnmanagedType.Struct)] object fAdditionalTextDialog);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1610809425)]
        void Send();
        /// <summary>
        /// Declared bool return values in COM interface methods are marshalled by default as
        /// VARIANT_BOOL, so any non-zero value from the COM side arrives as true.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1610809426)]
        bool SkipRecurrence();
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1610809427)]
        object StatusReport();
        [DispId(1745027079)]
        Links Links { [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027079)] get; }
        [DispId(1745027078)]
        OlDownloadState DownloadState { [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027078)] get; }
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1610809428)]
        void ShowCategoriesDialog();
        [DispId(1745027077)]
        ItemProperties ItemProperties { [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027077)] get; }
        [DispId(1745027076)]
        int InternetCodepage { [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027076)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027076)] set; }
        [DispId(1745027075)]
        OlRemoteStatus MarkForDownload { [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027075)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027075)] set; }
        [DispId(1745027074)]
        bool IsConflict { [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027074)] get; }
        [DispId(1745027073)]
        bool AutoResolvedWinner { [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027073)] get; }
        [DispId(1745027072)]
        Conflicts Conflicts { [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027072)] get; }
        /// <summary>
        /// get_Fields and set_Fields are two ordinary methods keyed by an int property tag rather
        /// than a C# indexer, so each fills its own vtable slot in this order.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Struct)]
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1610809430)]
        object get_Fields([In] int PropTag);
        /// <summary>
        /// Value is sent as a VARIANT, so any boxed value may be passed; whether it suits the given
        /// tag is checked, if at all, on the COM side.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1610809431)]
        void set_Fields([In] int PropTag, [In, MarshalAs(UnmanagedType.Struct)] object Value);
        /// <summary>
        /// The GUID is passed as a BSTR string rather than a System.Guid, and ID as a VARIANT; the
        /// int result is the call's out value.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1610809432)]
        int GetIDsFromName([In, MarshalAs(UnmanagedType.BStr)] string GUID, [In, MarshalAs(UnmanagedType.Struct)] object ID);
        /// <summary>
        /// This last member fills the final vtable slot, so any member added to the interface must
        /// go after it.
        /// </summary>
        [DispId(1745027161)]
        VBA.Collection CategoriesCollection { [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall), DispId(1745027161)] get; }
    }
}
