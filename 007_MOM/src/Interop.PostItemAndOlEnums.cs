/*
 * Declares a COM-imported post item class whose methods have no managed bodies, plus integer enums
 * passed to and from the same COM object model. The runtime creates PostItemClass from its GUID
 * and sends each extern call to the underlying COM object, matched by the method's dispatch ID.
 * Each argument and return value is converted according to its marshalling attribute. The event
 * source interface is named in a null-separated list ending in a double null. With
 * ClassInterfaceType.None, callers reach the object through its implemented interfaces. Subject is
 * its default member for late-bound callers. The enums carry fixed numbers, and those integers,
 * not the names, are what cross the COM boundary.
 */
namespace MOM
{
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    [ComImportAttribute()]
    [ComSourceInterfacesAttribute("MOM.__PostItem\0\0")]
    [GuidAttribute("955DC52C-93D4-4831-AC6A-B49D86D1DAD4")]
    [DefaultMemberAttribute("Subject")]
    [ClassInterfaceAttribute(ClassInterfaceType.None)]
    public partial class PostItemClass : _PostItem, PostItem, __PostItem_Event
    {

        /// <summary>
        /// The InternalCall attribute and the dispatch ID bind this method to the COM object, so
        /// changing the ID points the call at a different member. The enum argument is marshalled
        /// as its integer value.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispIdAttribute(1610809389)]
        public extern virtual void doClose([In] OlInspectorClose SaveMode);

        /// <summary>
        /// The copy comes back as a bare IDispatch reference typed as object, so callers must cast
        /// it to the interface they need.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispIdAttribute(1610809390)]
        [return: MarshalAsAttribute(UnmanagedType.IDispatch)]
        public extern virtual object Copy();

        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispIdAttribute(1610809391)]
        public extern virtual void Delete();

        /// <summary>
        /// Modal is an optional VARIANT. A C# caller that omits it passes Type.Missing, which marks
        /// the argument as not supplied.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispIdAttribute(1610809392)]
        public extern virtual void Display([In] [Optional()] [MarshalAs(UnmanagedType.Struct)] object Modal);

        /// <summary>
        /// The destination crosses as a COM interface pointer. Like Copy, the result is an untyped
        /// IDispatch reference.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispIdAttribute(1610809393)]
        [return: MarshalAsAttribute(UnmanagedType.IDispatch)]
        public extern virtual object Move([In] [MarshalAs(UnmanagedType.Interface)] MAPIFolder DestFldr);

        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispIdAttribute(1610809394)]
        public extern virtual void PrintOut();

        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispIdAttribute(1610809395)]
        public extern virtual void Save();

        /// <summary>
        /// Path is marshalled as a BSTR. varType is optional and treated like Display's Modal
        /// argument.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispIdAttribute(1610809396)]
        public extern virtual void SaveAs([In] [MarshalAs(UnmanagedType.BStr)] string Path, [In] [Optional()] [MarshalAs(UnmanagedType.Struct)] object varType);

        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispIdAttribute(1610809397)]
        public extern virtual void ClearConversationIndex();

        /// <summary>
        /// Unlike Copy and Move, this returns a typed MailItem interface, so no cast is needed.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispIdAttribute(1610809398)]
        [return: MarshalAsAttribute(UnmanagedType.Interface)]
        public extern virtual MailItem Forward();

        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispIdAttribute(1610809399)]
        public extern virtual void Post();

        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispIdAttribute(1610809400)]
        [return: MarshalAsAttribute(UnmanagedType.Interface)]
        public extern virtual MailItem Reply();

        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispIdAttribute(1610809401)]
        public extern virtual void ShowCategoriesDialog();

        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispIdAttribute(1610809402)]
        public extern virtual bool SetACLs();

        /// <summary>
        /// Values are keyed by the integer PropTag and travel as VARIANTs, so any boxed type may
        /// come back.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispIdAttribute(1610809404)]
        [return: MarshalAsAttribute(UnmanagedType.Struct)]
        public extern virtual object get_Fields([In] int PropTag);

        /// <summary>
        /// The value is converted to a VARIANT from whatever type the caller boxes into object.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispIdAttribute(1610809405)]
        public extern virtual void set_Fields([In] int PropTag, [In] [MarshalAs(UnmanagedType.Struct)] object Value);

        /// <summary>
        /// The GUID string crosses as a BSTR and ID as a VARIANT. The integer result is returned
        /// unchanged.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispIdAttribute(1610809406)]
        public extern virtual int GetIDsFromName([In] [MarshalAs(UnmanagedType.BStr)] string GUID, [In] [MarshalAs(UnmanagedType.Struct)] object ID);
    }

    [GuidAttribute("3383AF4C-85EE-4FB1-86C2-8037304BA3D2")]
    public enum OlShowItemCount
    {
        olNoItemCount = 0,
        olShowUnreadItemCount = 1,
        olShowTotalItemCount = 2,
    }

    [GuidAttribute("20610A72-2426-40EF-B82E-6AA417AC8CCC")]
    public enum OlSortOrder
    {
        /// <summary>
        /// olSortNone is 0, so it is the value an unassigned OlSortOrder field holds.
        /// </summary>
        olSortNone = 0,
        olAscending = 1,
        olDescending = 2,
    }

    [GuidAttribute("985F7D09-A3AB-45B9-B2FC-6A00F0011C10")]
    public enum OlStoreType
    {
        /// <summary>
        /// Numbering starts at 1, so default(OlStoreType), which is 0, matches no member. Set
        /// fields of this type explicitly.
        /// </summary>
        olStoreDefault = 1,
        olStoreUnicode = 2,
        olStoreANSI = 3,
    }

    [GuidAttribute("3BF8736A-D547-45A4-8341-CE45649214EE")]
    public enum OlSyncState
    {
        olSyncStopped = 0,
        olSyncStarted = 1,
    }

    [GuidAttribute("CC73B9C2-2050-4C9B-BCAE-3923785FCFDE")]
    public enum OlTaskDelegationState
    {
        olTaskNotDelegated = 0,
        olTaskDelegationUnknown = 1,
        olTaskDelegationAccepted = 2,
        olTaskDelegationDeclined = 3,
    }

    [GuidAttribute("1FE39152-6595-4335-B180-013CB1BDA266")]
    public enum OlTaskOwnership
    {
        olNewTask = 0,
        olDelegatedTask = 1,
        olOwnTask = 2,
    }

    [GuidAttribute("69DAC0CB-3641-4D89-B7A7-0C49DC3BE49B")]
    public enum OlTaskRecipientType
    {
        /// <summary>
        /// Numbering starts at 2, so 0 and 1 cast to this type are unnamed values.
        /// </summary>
        olUpdate = 2,
        olFinalStatus = 3,
    }

    [GuidAttribute("7510EC8E-238B-46EE-AC64-6A38A3687A81")]
    public enum OlTaskResponse
    {
        olTaskSimple = 0,
        olTaskAssign = 1,
        olTaskAccept = 2,
        olTaskDecline = 3,
    }

    [GuidAttribute("F217036F-0C66-487B-B115-611F37544019")]
    public enum OlTaskStatus
    {
        olTaskNotStarted = 0,
        olTaskInProgress = 1,
        olTaskComplete = 2,
        olTaskWaiting = 3,
        olTaskDeferred = 4,
    }

    [GuidAttribute("2A69E922-A527-478C-BF74-2FB3821A4EB1")]
    public enum OlTrackingStatus
    {
        /// <summary>
        /// olTrackingNone is 0 and therefore the default for an unassigned field.
        /// </summary>
        olTrackingNone = 0,
        olTrackingDelivered = 1,
        olTrackingNotDelivered = 2,
        olTrackingNotRead = 3,
        olTrackingRecallFailure = 4,
        olTrackingRecallSuccess = 5,
        olTrackingRead = 6,
        olTrackingReplied = 7,
    }

    [GuidAttribute("FF30DB88-00CE-43D9-A313-1C89906FC3CC")]
    public enum OlUserPropertyType
    {
        /// <summary>
        /// The numbers skip values, for example 3, 5, then 11. Casting 4 gives an unnamed
        /// OlUserPropertyType, for which Enum.IsDefined returns false.
        /// </summary>
        olOutlookInternal = 0,
        olText = 1,
        olNumber = 3,
        olDateTime = 5,
        olYesNo = 6,
        olDuration = 7,
        olKeywords = 11,
        olPercent = 12,
        olCurrency = 14,
        olFormula = 18,
        olCombination = 19,
    }

    [GuidAttribute("DAF29C7C-9128-419E-810E-B94EB0CB495D")]
    public enum OlViewSaveOption
    {
        olViewSaveOptionThisFolderEveryone = 0,
        olViewSaveOptionThisFolderOnlyMe = 1,
        olViewSaveOptionAllFoldersOfType = 2,
    }

    [GuidAttribute("7035AC2F-104B-4FB5-B68A-27333C7AEA8E")]
    public enum OlViewType
    {
        olTableView = 0,
        olCardView = 1,
        olCalendarView = 2,
        olIconView = 3,
        olTimelineView = 4,
    }

    [GuidAttribute("34BD904D-1AB6-438D-8597-CE94C63987B2")]
    public enum OlWindowState
    {
        /// <summary>
        /// olMaximized is 0, so an unassigned OlWindowState reads as maximized rather than normal.
        /// </summary>
        olMaximized = 0,
        olMinimized = 1,
        olNormalWindow = 2,
    }
}
