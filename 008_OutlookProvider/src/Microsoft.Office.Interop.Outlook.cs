/*
 * Wraps objects from the MOM library in OutlookProvider classes so that callers see only
 * OutlookProvider types. Each wrapper's internal constructor takes an untyped object, casts it
 * once to the matching MOM type and stores it, and every member then forwards to the MOM._
 * interface view of that stored object. Enum values cross the boundary by plain numeric casts in
 * both directions. Related objects come back as new wrappers built on each read, and parents are
 * passed through NameSpace.WrapObject. TaskItem and DocumentItem plug into BaseItem through the
 * momObject override, while the collection wrappers keep no state beyond the wrapped reference.
 */
[assembly: System.Reflection.AssemblyVersionAttribute("1.0.0.0")]
namespace OutlookProvider
{
    /// <summary>
    /// Task wrapper over a MOM.TaskItem. Every member casts the stored reference to MOM._TaskItem
    /// before use, so the wrapped object must support both MOM.TaskItem and MOM._TaskItem, or each
    /// access throws InvalidCastException rather than the constructor.
    /// </summary>
    public class TaskItem : OutlookProvider.BaseItem
    {
        private bool disposed;
        /// <summary>
        /// The only wrapped reference. momObject reads and replaces it, so a replacement through
        /// BaseItem changes what every later property and method reaches.
        /// </summary>
        private MOM.TaskItem momTaskItem;
        /// <summary>
        /// Internal, so only code in this assembly (such as Assign, Respond or NameSpace) creates
        /// task wrappers. A non-null argument of any other type fails the cast with
        /// InvalidCastException here, before any member is used.
        /// </summary>
        internal TaskItem(object obj)
        {
            momTaskItem = (MOM.TaskItem)obj;
        }
        /// <summary>
        /// Gives BaseItem access to the wrapped object. The setter casts, so assigning anything
        /// other than a MOM.TaskItem throws and leaves the old reference in place.
        /// </summary>
        protected override object momObject
        {
            get { return momTaskItem; }
            set { momTaskItem = (MOM.TaskItem)value; }
        }
        /// <summary>
        /// The read/write string properties from here on pass values straight through in both
        /// directions. Nothing is cached or validated, so every get asks the wrapped object again
        /// and reflects changes made elsewhere.
        /// </summary>
        public string BillingInformation
        {
            get { return ((MOM._TaskItem)momTaskItem).BillingInformation; }
            set { ((MOM._TaskItem)momTaskItem).BillingInformation = value; }
        }
        public override string Body
        {
            get { return ((MOM._TaskItem)momTaskItem).Body; }
            set { ((MOM._TaskItem)momTaskItem).Body = value; }
        }
        public string Categories
        {
            get { return ((MOM._TaskItem)momTaskItem).Categories; }
            set { ((MOM._TaskItem)momTaskItem).Categories = value; }
        }
        public string Companies
        {
            get { return ((MOM._TaskItem)momTaskItem).Companies; }
            set { ((MOM._TaskItem)momTaskItem).Companies = value; }
        }
        /// <summary>
        /// Converted by numeric cast only. The number stored on one side becomes the member with
        /// that same number on the other side, so both enums must keep matching underlying values.
        /// A value with no named member passes through unchecked.
        /// </summary>
        public OutlookProvider.OlImportance Importance
        {
            get { return (OutlookProvider.OlImportance)((MOM._TaskItem)momTaskItem).Importance; }
            set { ((MOM._TaskItem)momTaskItem).Importance = (MOM.OlImportance)value; }
        }
        public string MessageClass
        {
            get { return ((MOM._TaskItem)momTaskItem).MessageClass; }
            set { ((MOM._TaskItem)momTaskItem).MessageClass = value; }
        }
        public string Mileage
        {
            get { return ((MOM._TaskItem)momTaskItem).Mileage; }
            set { ((MOM._TaskItem)momTaskItem).Mileage = value; }
        }
        public bool NoAging
        {
            get { return ((MOM._TaskItem)momTaskItem).NoAging; }
            set { ((MOM._TaskItem)momTaskItem).NoAging = value; }
        }
        public override string Subject
        {
            get { return ((MOM._TaskItem)momTaskItem).Subject; }
            set { ((MOM._TaskItem)momTaskItem).Subject = value; }
        }
        public bool UnRead
        {
            get { return ((MOM._TaskItem)momTaskItem).UnRead; }
            set { ((MOM._TaskItem)momTaskItem).UnRead = value; }
        }
        public OutlookProvider.OlSensitivity Sensitivity
        {
            get { return (OutlookProvider.OlSensitivity)((MOM._TaskItem)momTaskItem).Sensitivity; }
            set { ((MOM._TaskItem)momTaskItem).Sensitivity = (MOM.OlSensitivity)value; }
        }
        /// <summary>
        /// The int values here and in TotalWork are passed on as they are, with no range check on
        /// either side.
        /// </summary>
        public int ActualWork
        {
            get { return ((MOM._TaskItem)momTaskItem).ActualWork; }
            set { ((MOM._TaskItem)momTaskItem).ActualWork = value; }
        }
        public string CardData
        {
            get { return ((MOM._TaskItem)momTaskItem).CardData; }
            set { ((MOM._TaskItem)momTaskItem).CardData = value; }
        }
        public bool Complete
        {
            get { return ((MOM._TaskItem)momTaskItem).Complete; }
            set { ((MOM._TaskItem)momTaskItem).Complete = value; }
        }
        /// <summary>
        /// DateTime values cross unchanged. This layer does no time-zone or kind conversion, so
        /// what the wrapped object stores is what the caller gets.
        /// </summary>
        public System.DateTime DateCompleted
        {
            get { return ((MOM._TaskItem)momTaskItem).DateCompleted; }
            set { ((MOM._TaskItem)momTaskItem).DateCompleted = value; }
        }
        public System.DateTime DueDate
        {
            get { return ((MOM._TaskItem)momTaskItem).DueDate; }
            set { ((MOM._TaskItem)momTaskItem).DueDate = value; }
        }
        public int Ordinal
        {
            get { return ((MOM._TaskItem)momTaskItem).Ordinal; }
            set { ((MOM._TaskItem)momTaskItem).Ordinal = value; }
        }
        /// <summary>
        /// No clamping happens in this layer. A value such as 150 reaches the wrapped object as
        /// given, and any limit is enforced there or not at all.
        /// </summary>
        public int PercentComplete
        {
            get { return ((MOM._TaskItem)momTaskItem).PercentComplete; }
            set { ((MOM._TaskItem)momTaskItem).PercentComplete = value; }
        }
        public System.DateTime ReminderTime
        {
            get { return ((MOM._TaskItem)momTaskItem).ReminderTime; }
            set { ((MOM._TaskItem)momTaskItem).ReminderTime = value; }
        }
        public bool ReminderOverrideDefault
        {
            get { return ((MOM._TaskItem)momTaskItem).ReminderOverrideDefault; }
            set { ((MOM._TaskItem)momTaskItem).ReminderOverrideDefault = value; }
        }
        public bool ReminderPlaySound
        {
            get { return ((MOM._TaskItem)momTaskItem).ReminderPlaySound; }
            set { ((MOM._TaskItem)momTaskItem).ReminderPlaySound = value; }
        }
        public bool ReminderSet
        {
            get { return ((MOM._TaskItem)momTaskItem).ReminderSet; }
            set { ((MOM._TaskItem)momTaskItem).ReminderSet = value; }
        }
        public string ReminderSoundFile
        {
            get { return ((MOM._TaskItem)momTaskItem).ReminderSoundFile; }
            set { ((MOM._TaskItem)momTaskItem).ReminderSoundFile = value; }
        }
        public string Role
        {
            get { return ((MOM._TaskItem)momTaskItem).Role; }
            set { ((MOM._TaskItem)momTaskItem).Role = value; }
        }
        public string SchedulePlusPriority
        {
            get { return ((MOM._TaskItem)momTaskItem).SchedulePlusPriority; }
            set { ((MOM._TaskItem)momTaskItem).SchedulePlusPriority = value; }
        }
        public System.DateTime StartDate
        {
            get { return ((MOM._TaskItem)momTaskItem).StartDate; }
            set { ((MOM._TaskItem)momTaskItem).StartDate = value; }
        }
        /// <summary>
        /// Same numeric cast pattern as Importance, using OlTaskStatus and MOM.OlTaskStatus.
        /// </summary>
        public OutlookProvider.OlTaskStatus Status
        {
            get { return (OutlookProvider.OlTaskStatus)((MOM._TaskItem)momTaskItem).Status; }
            set { ((MOM._TaskItem)momTaskItem).Status = (MOM.OlTaskStatus)value; }
        }
        public bool TeamTask
        {
            get { return ((MOM._TaskItem)momTaskItem).TeamTask; }
            set { ((MOM._TaskItem)momTaskItem).TeamTask = value; }
        }
        public int TotalWork
        {
            get { return ((MOM._TaskItem)momTaskItem).TotalWork; }
            set { ((MOM._TaskItem)momTaskItem).TotalWork = value; }
        }
        public int InternetCodepage
        {
            get { return ((MOM._TaskItem)momTaskItem).InternetCodepage; }
            set { ((MOM._TaskItem)momTaskItem).InternetCodepage = value; }
        }
        public OutlookProvider.OlRemoteStatus MarkForDownload
        {
            get { return (OutlookProvider.OlRemoteStatus)((MOM._TaskItem)momTaskItem).MarkForDownload; }
            set { ((MOM._TaskItem)momTaskItem).MarkForDownload = (MOM.OlRemoteStatus)value; }
        }
        /// <summary>
        /// Each read builds a new Application wrapper, so two reads return different wrapper
        /// instances even when they wrap the same underlying object. Compare wrapped values, not
        /// wrapper references.
        /// </summary>
        public OutlookProvider.Application Application
        {
            // The upcast to object selects the Application constructor that takes an untyped
            // object.
            get { return new OutlookProvider.Application((object)((MOM._TaskItem)momTaskItem).Application); }
        }
        public OutlookProvider.OlObjectClass Class
        {
            get { return (OutlookProvider.OlObjectClass)((MOM._TaskItem)momTaskItem).Class; }
        }
        /// <summary>
        /// The Session getter and the getters for Attachments, UserProperties, Links and
        /// ItemProperties build a new wrapper on each access in the same way.
        /// </summary>
        public OutlookProvider.NameSpace Session
        {
            get { return new OutlookProvider.NameSpace(((MOM._TaskItem)momTaskItem).Session); }
        }
        /// <summary>
        /// The raw parent is handed to NameSpace.WrapObject. The declared type is object because
        /// the kind of wrapper is decided there.
        /// </summary>
        public object Parent
        {
            get { return OutlookProvider.NameSpace.WrapObject(((MOM._TaskItem)momTaskItem).Parent); }
        }
        public OutlookProvider.Attachments Attachments
        {
            get { return new OutlookProvider.Attachments(((MOM._TaskItem)momTaskItem).Attachments); }
        }
        /// <summary>
        /// The read-only properties from here to Delegator have no setter, so these values can only
        /// be read through this wrapper.
        /// </summary>
        public string ConversationIndex
        {
            get { return ((MOM._TaskItem)momTaskItem).ConversationIndex; }
        }
        public string ConversationTopic
        {
            get { return ((MOM._TaskItem)momTaskItem).ConversationTopic; }
        }
        public override System.DateTime CreationTime
        {
            get { return ((MOM._TaskItem)momTaskItem).CreationTime; }
        }
        public string EntryID
        {
            get { return ((MOM._TaskItem)momTaskItem).EntryID; }
        }
        /// <summary>
        /// Returned as the raw object, without wrapping.
        /// </summary>
        public object GetInspector
        {
            get { return ((MOM._TaskItem)momTaskItem).GetInspector; }
        }
        public override System.DateTime LastModificationTime
        {
            get { return ((MOM._TaskItem)momTaskItem).LastModificationTime; }
        }
        /// <summary>
        /// Also passed out raw and untyped. Callers get the wrapped object's value directly.
        /// </summary>
        public object MAPIOBJECT
        {
            get { return ((MOM._TaskItem)momTaskItem).MAPIOBJECT; }
        }
        public long OutlookInternalVersion
        {
            get { return ((MOM._TaskItem)momTaskItem).OutlookInternalVersion; }
        }
        public string OutlookVersion
        {
            get { return ((MOM._TaskItem)momTaskItem).OutlookVersion; }
        }
        public bool Saved
        {
            get { return ((MOM._TaskItem)momTaskItem).Saved; }
        }
        /// <summary>
        /// Declared int here, while DocumentItem.Size is long.
        /// </summary>
        public int Size
        {
            get { return ((MOM._TaskItem)momTaskItem).Size; }
        }
        public OutlookProvider.UserProperties UserProperties
        {
            get { return new OutlookProvider.UserProperties(((MOM._TaskItem)momTaskItem).UserProperties); }
        }
        public OutlookProvider.OlTaskDelegationState DelegationState
        {
            get { return (OutlookProvider.OlTaskDelegationState)((MOM._TaskItem)momTaskItem).DelegationState; }
        }
        public bool IsRecurring
        {
            get { return ((MOM._TaskItem)momTaskItem).IsRecurring; }
        }
        public OutlookProvider.OlTaskOwnership Ownership
        {
            get { return (OutlookProvider.OlTaskOwnership)((MOM._TaskItem)momTaskItem).Ownership; }
        }
        /// <summary>
        /// Unlike Attachments, this goes through WrapObject and then casts. If WrapObject returns
        /// anything other than a Recipients wrapper for this value, the read throws
        /// InvalidCastException.
        /// </summary>
        public OutlookProvider.Recipients Recipients
        {
            get { return (OutlookProvider.Recipients)OutlookProvider.NameSpace.WrapObject(((MOM._TaskItem)momTaskItem).Recipients); }
        }
        public OutlookProvider.OlTaskResponse ResponseState
        {
            get { return (OutlookProvider.OlTaskResponse)((MOM._TaskItem)momTaskItem).ResponseState; }
        }
        public OutlookProvider.Links Links
        {
            get { return new OutlookProvider.Links(((MOM._TaskItem)momTaskItem).Links); }
        }
        public OutlookProvider.OlDownloadState DownloadState
        {
            get { return (OutlookProvider.OlDownloadState)((MOM._TaskItem)momTaskItem).DownloadState; }
        }
        public OutlookProvider.ItemProperties ItemProperties
        {
            get { return new OutlookProvider.ItemProperties(((MOM._TaskItem)momTaskItem).ItemProperties); }
        }
        public bool IsConflict
        {
            get { return ((MOM._TaskItem)momTaskItem).IsConflict; }
        }
        public bool AutoResolvedWinner
        {
            get { return ((MOM._TaskItem)momTaskItem).AutoResolvedWinner; }
        }
        public string Contacts
        {
            get { return ((MOM._TaskItem)momTaskItem).Contacts; }
            set { ((MOM._TaskItem)momTaskItem).Contacts = value; }
        }
        public string ContactNames
        {
            get { return ((MOM._TaskItem)momTaskItem).ContactNames; }
            set { ((MOM._TaskItem)momTaskItem).ContactNames = value; }
        }
        public string Owner
        {
            get { return ((MOM._TaskItem)momTaskItem).Owner; }
            set { ((MOM._TaskItem)momTaskItem).Owner = value; }
        }
        public string StatusUpdateRecipients
        {
            get { return ((MOM._TaskItem)momTaskItem).StatusUpdateRecipients; }
            set { ((MOM._TaskItem)momTaskItem).StatusUpdateRecipients = value; }
        }
        public string StatusOnCompletionRecipients
        {
            get { return ((MOM._TaskItem)momTaskItem).StatusOnCompletionRecipients; }
            set { ((MOM._TaskItem)momTaskItem).StatusOnCompletionRecipients = value; }
        }
        public string Delegator
        {
            get { return ((MOM._TaskItem)momTaskItem).Delegator; }
        }
        /// <summary>
        /// Converts the close mode by numeric cast and forwards it to the wrapped object's doClose
        /// member.
        /// </summary>
        public void Close(OutlookProvider.OlInspectorClose SaveMode) { ((MOM._TaskItem)momTaskItem).doClose((MOM.OlInspectorClose)SaveMode); }
        public void Delete() { ((MOM._TaskItem)momTaskItem).Delete(); }
        /// <summary>
        /// Modal is passed through untyped, so a missing or optional value is whatever the caller
        /// supplies.
        /// </summary>
        public void Display(object Modal) { ((MOM._TaskItem)momTaskItem).Display(Modal); }
        public void PrintOut() { ((MOM._TaskItem)momTaskItem).PrintOut(); }
        public override void Save() { ((MOM._TaskItem)momTaskItem).Save(); }
        public override void SaveAs(string Path, object varType) { ((MOM._TaskItem)momTaskItem).SaveAs(Path, varType); }
        public void CancelResponseState() { ((MOM._TaskItem)momTaskItem).CancelResponseState(); }
        public void ClearRecurrencePattern() { ((MOM._TaskItem)momTaskItem).ClearRecurrencePattern(); }
        public void MarkComplete() { ((MOM._TaskItem)momTaskItem).MarkComplete(); }
        public void Send() { ((MOM._TaskItem)momTaskItem).Send(); }
        public void ShowCategoriesDialog() { ((MOM._TaskItem)momTaskItem).ShowCategoriesDialog(); }
        /// <summary>
        /// The copy comes back as the raw MOM object, not wrapped. A caller that wants a TaskItem
        /// has to wrap it through code in this assembly.
        /// </summary>
        public object Copy() { return ((MOM._TaskItem)momTaskItem).Copy(); }
        /// <summary>
        /// Passes the destination folder's inner momMAPIFolder reference. A null DestFldr throws
        /// NullReferenceException before the wrapped Move runs, and the result is returned raw.
        /// </summary>
        public object Move(OutlookProvider.MAPIFolder DestFldr) { return ((MOM._TaskItem)momTaskItem).Move(DestFldr.momMAPIFolder); }
        /// <summary>
        /// Wraps the returned object in a new TaskItem, so a non-task result fails in the
        /// constructor cast.
        /// </summary>
        public OutlookProvider.TaskItem Assign() { return new OutlookProvider.TaskItem(((MOM._TaskItem)momTaskItem).Assign()); }
        /// <summary>
        /// Returns null instead of a wrapper when the wrapped object reports no pattern. Callers
        /// must check for null before using the result.
        /// </summary>
        public OutlookProvider.RecurrencePattern GetRecurrencePattern()
        {
            object pattern = ((MOM._TaskItem)momTaskItem).GetRecurrencePattern();
            if (pattern == null)
            {
                return null;
            }
            return new OutlookProvider.RecurrencePattern(pattern);
        }
        /// <summary>
        /// The response is converted by numeric cast and the two flags are forwarded untyped. The
        /// returned object is wrapped as a task, so a result of another type throws in the TaskItem
        /// constructor.
        /// </summary>
        public OutlookProvider.TaskItem Respond(OutlookProvider.OlTaskResponse Response, object fNoUI, object fAdditionalTextDialog)
        {
            return new OutlookProvider.TaskItem(((MOM._TaskItem)momTaskItem).Respond((MOM.OlTaskResponse)Response, fNoUI, fAdditionalTextDialog));
        }
        /// <summary>
        /// Returns the wrapped object's bool result unchanged.
        /// </summary>
        public bool SkipRecurrence() { return ((MOM._TaskItem)momTaskItem).SkipRecurrence(); }
        public object StatusReport() { return ((MOM._TaskItem)momTaskItem).StatusReport(); }
        /// <summary>
        /// Raw property access by tag, overriding BaseItem. Values are untyped in both directions
        /// and are not converted or checked here.
        /// </summary>
        public override object get_Fields(int PropTag) { return ((MOM._TaskItem)momTaskItem).get_Fields(PropTag); }
        public override void set_Fields(int PropTag, object Value) { ((MOM._TaskItem)momTaskItem).set_Fields(PropTag, Value); }
        /// <summary>
        /// Forwards to GetIDsFromName, singular, on the wrapped object. The overridden member and
        /// the wrapped member have different names.
        /// </summary>
        public override int GetIDsFromNames(string GUID, object ID) { return ((MOM._TaskItem)momTaskItem).GetIDsFromName(GUID, ID); }
    }
    /// <summary>
    /// Result-set wrapper. It keeps no cursor of its own, so the position used by GetFirst,
    /// GetNext, GetPrevious and GetLast lives entirely in the wrapped object and is shared by
    /// everyone holding it.
    /// </summary>
    public class Results
    {
        private bool disposed;
        private MOM.Results momResults;
        /// <summary>
        /// The constructor cast rejects objects of any other type with InvalidCastException.
        /// </summary>
        internal Results(object obj)
        {
            momResults = (MOM.Results)obj;
        }
        /// <summary>
        /// Same numeric enum cast as the item wrappers, using OlItemType.
        /// </summary>
        public OutlookProvider.OlItemType DefaultItemType
        {
            get { return (OutlookProvider.OlItemType)((MOM._Results)momResults).DefaultItemType; }
            set { ((MOM._Results)momResults).DefaultItemType = (MOM.OlItemType)value; }
        }
        public object Parent
        {
            get { return OutlookProvider.NameSpace.WrapObject(((MOM._Results)momResults).Parent); }
        }
        public long Count
        {
            get { return ((MOM._Results)momResults).Count; }
        }
        /// <summary>
        /// Handed out as the raw object, without wrapping.
        /// </summary>
        public object RawTable
        {
            get { return ((MOM._Results)momResults).RawTable; }
        }
        public void ResetColumns() { ((MOM._Results)momResults).ResetColumns(); }
        /// <summary>
        /// The column string is forwarded as is, with no parsing or checking in this layer.
        /// </summary>
        public void SetColumns(string Columns) { ((MOM._Results)momResults).SetColumns(Columns); }
        public void Sort(string Property, object Descending) { ((MOM._Results)momResults).Sort(Property, Descending); }
        /// <summary>
        /// Item and the navigation methods below return raw objects, not wrappers. Callers wrap or
        /// cast the results themselves.
        /// </summary>
        public object Item(object Index) { return ((MOM._Results)momResults).Item(Index); }
        public object GetFirst() { return ((MOM._Results)momResults).GetFirst(); }
        public object GetLast() { return ((MOM._Results)momResults).GetLast(); }
        public object GetNext() { return ((MOM._Results)momResults).GetNext(); }
        public object GetPrevious() { return ((MOM._Results)momResults).GetPrevious(); }
    }
    /// <summary>
    /// Reminder collection wrapper. Count is long, while Recipients.Count is int.
    /// </summary>
    public class Reminders
    {
        private bool disposed;
        private MOM.Reminders momReminders;
        internal Reminders(object obj)
        {
            momReminders = (MOM.Reminders)obj;
        }
        public object Parent
        {
            get { return OutlookProvider.NameSpace.WrapObject(((MOM._Reminders)momReminders).Parent); }
        }
        public long Count
        {
            get { return ((MOM._Reminders)momReminders).Count; }
        }
        /// <summary>
        /// The index is untyped and forwarded as given.
        /// </summary>
        public void Remove(object Index) { ((MOM._Reminders)momReminders).Remove(Index); }
        /// <summary>
        /// Each call wraps the result in a new Reminder, so repeated calls with the same index
        /// return distinct wrappers. A result that is not a MOM.Reminder throws in the Reminder
        /// constructor.
        /// </summary>
        public OutlookProvider.Reminder Item(object Index) { return new OutlookProvider.Reminder(((MOM._Reminders)momReminders).Item(Index)); }
    }
    /// <summary>
    /// Recipient collection wrapper, typically obtained through TaskItem.Recipients.
    /// </summary>
    public class Recipients
    {
        private bool disposed;
        /// <summary>
        /// Internal rather than private, so other wrappers in this assembly can reach the
        /// underlying collection in the way Move reaches momMAPIFolder.
        /// </summary>
        internal MOM.Recipients momRecipients;
        internal Recipients(object obj)
        {
            momRecipients = (MOM.Recipients)obj;
        }
        public object Parent
        {
            get { return OutlookProvider.NameSpace.WrapObject(((MOM._Recipients)momRecipients).Parent); }
        }
        public int Count
        {
            get { return ((MOM._Recipients)momRecipients).Count; }
        }
        /// <summary>
        /// Takes an int and forwards it directly. The indexer, by contrast, boxes its index first.
        /// </summary>
        public void Remove(int Index) { ((MOM._Recipients)momRecipients).Remove(Index); }
        /// <summary>
        /// The new recipient is wrapped in a new Recipient each time.
        /// </summary>
        public OutlookProvider.Recipient Add(string Name) { return new OutlookProvider.Recipient(((MOM._Recipients)momRecipients).Add(Name)); }
        public bool ResolveAll() { return ((MOM._Recipients)momRecipients).ResolveAll(); }
        /// <summary>
        /// Read-only int indexer over the wrapped Item method. Which base the index uses is decided
        /// by the wrapped collection, not here.
        /// </summary>
        public OutlookProvider.Recipient this[int index]
        {
            get
            {
                // Boxes the int because the wrapped Item takes an untyped index.
                object itemIndex = index;
                return new OutlookProvider.Recipient(((MOM._Recipients)momRecipients).Item(itemIndex));
            }
        }
    }
    /// <summary>
    /// Exposes only the shared Application, Class, Session and Parent members plus Count.
    /// </summary>
    public class AddressLists
    {
        private bool disposed;
        private MOM.AddressLists momAddressLists;
        internal AddressLists(object obj)
        {
            momAddressLists = (MOM.AddressLists)obj;
        }
        /// <summary>
        /// As in TaskItem, each read builds a new wrapper.
        /// </summary>
        public OutlookProvider.Application Application
        {
            get { return new OutlookProvider.Application((object)((MOM._AddressLists)momAddressLists).Application); }
        }
        public OutlookProvider.OlObjectClass Class
        {
            get { return (OutlookProvider.OlObjectClass)((MOM._AddressLists)momAddressLists).Class; }
        }
        public OutlookProvider.NameSpace Session
        {
            get { return new OutlookProvider.NameSpace(((MOM._AddressLists)momAddressLists).Session); }
        }
        public object Parent
        {
            get { return OutlookProvider.NameSpace.WrapObject(((MOM._AddressLists)momAddressLists).Parent); }
        }
        public long Count
        {
            get { return ((MOM._AddressLists)momAddressLists).Count; }
        }
    }
    /// <summary>
    /// Property collection wrapper with the same Add shape as UserProperties.
    /// </summary>
    public class ItemProperties
    {
        private bool disposed;
        private MOM.ItemProperties momItemProperties;
        internal ItemProperties(object obj)
        {
            momItemProperties = (MOM.ItemProperties)obj;
        }
        public object Parent
        {
            get { return OutlookProvider.NameSpace.WrapObject(((MOM._ItemProperties)momItemProperties).Parent); }
        }
        public long Count
        {
            get { return ((MOM._ItemProperties)momItemProperties).Count; }
        }
        public void Remove(int Index) { ((MOM._ItemProperties)momItemProperties).Remove(Index); }
        /// <summary>
        /// The type is converted by numeric cast, the two optional arguments are forwarded untyped,
        /// and the result is wrapped in a new ItemProperty.
        /// </summary>
        public OutlookProvider.ItemProperty Add(string Name, OutlookProvider.OlUserPropertyType iType, object AddToFolderFields, object DisplayFormat)
        {
            return new OutlookProvider.ItemProperty(((MOM._ItemProperties)momItemProperties).Add(Name, (MOM.OlUserPropertyType)iType, AddToFolderFields, DisplayFormat));
        }
    }
    /// <summary>
    /// Document wrapper built like TaskItem, with the same two-cast pattern for every member. The
    /// raw field access that BaseItem declares is rejected here.
    /// </summary>
    public class DocumentItem : OutlookProvider.BaseItem
    {
        private bool disposed;
        private MOM.DocumentItem momDocumentItem;
        internal DocumentItem(object obj)
        {
            momDocumentItem = (MOM.DocumentItem)obj;
        }
        /// <summary>
        /// Same contract as TaskItem.momObject. The setter throws for anything that is not a
        /// MOM.DocumentItem.
        /// </summary>
        protected override object momObject
        {
            get { return momDocumentItem; }
            set { momDocumentItem = (MOM.DocumentItem)value; }
        }
        public string BillingInformation
        {
            get { return ((MOM._DocumentItem)momDocumentItem).BillingInformation; }
            set { ((MOM._DocumentItem)momDocumentItem).BillingInformation = value; }
        }
        public override string Body
        {
            get { return ((MOM._DocumentItem)momDocumentItem).Body; }
            set { ((MOM._DocumentItem)momDocumentItem).Body = value; }
        }
        public string Categories
        {
            get { return ((MOM._DocumentItem)momDocumentItem).Categories; }
            set { ((MOM._DocumentItem)momDocumentItem).Categories = value; }
        }
        public string Companies
        {
            get { return ((MOM._DocumentItem)momDocumentItem).Companies; }
            set { ((MOM._DocumentItem)momDocumentItem).Companies = value; }
        }
        public OutlookProvider.OlImportance Importance
        {
            get { return (OutlookProvider.OlImportance)((MOM._DocumentItem)momDocumentItem).Importance; }
            set { ((MOM._DocumentItem)momDocumentItem).Importance = (MOM.OlImportance)value; }
        }
        public string MessageClass
        {
            get { return ((MOM._DocumentItem)momDocumentItem).MessageClass; }
            set { ((MOM._DocumentItem)momDocumentItem).MessageClass = value; }
        }
        public string Mileage
        {
            get { return ((MOM._DocumentItem)momDocumentItem).Mileage; }
            set { ((MOM._DocumentItem)momDocumentItem).Mileage = value; }
        }
        public bool NoAging
        {
            get { return ((MOM._DocumentItem)momDocumentItem).NoAging; }
            set { ((MOM._DocumentItem)momDocumentItem).NoAging = value; }
        }
        public OutlookProvider.OlSensitivity Sensitivity
        {
            get { return (OutlookProvider.OlSensitivity)((MOM._DocumentItem)momDocumentItem).Sensitivity; }
            set { ((MOM._DocumentItem)momDocumentItem).Sensitivity = (MOM.OlSensitivity)value; }
        }
        public override string Subject
        {
            get { return ((MOM._DocumentItem)momDocumentItem).Subject; }
            set { ((MOM._DocumentItem)momDocumentItem).Subject = value; }
        }
        public bool UnRead
        {
            get { return ((MOM._DocumentItem)momDocumentItem).UnRead; }
            set { ((MOM._DocumentItem)momDocumentItem).UnRead = value; }
        }
        public OutlookProvider.OlRemoteStatus MarkForDownload
        {
            get { return (OutlookProvider.OlRemoteStatus)((MOM._DocumentItem)momDocumentItem).MarkForDownload; }
            set { ((MOM._DocumentItem)momDocumentItem).MarkForDownload = (MOM.OlRemoteStatus)value; }
        }
        /// <summary>
        /// Parent goes through NameSpace.WrapObject, as in TaskItem.
        /// </summary>
        public object Parent
        {
            get { return OutlookProvider.NameSpace.WrapObject(((MOM._DocumentItem)momDocumentItem).Parent); }
        }
        public OutlookProvider.Attachments Attachments
        {
            get { return new OutlookProvider.Attachments(((MOM._DocumentItem)momDocumentItem).Attachments); }
        }
        public string ConversationIndex
        {
            get { return ((MOM._DocumentItem)momDocumentItem).ConversationIndex; }
        }
        public string ConversationTopic
        {
            get { return ((MOM._DocumentItem)momDocumentItem).ConversationTopic; }
        }
        public override System.DateTime CreationTime
        {
            get { return ((MOM._DocumentItem)momDocumentItem).CreationTime; }
        }
        public string EntryID
        {
            get { return ((MOM._DocumentItem)momDocumentItem).EntryID; }
        }
        public object GetInspector
        {
            get { return ((MOM._DocumentItem)momDocumentItem).GetInspector; }
        }
        public override System.DateTime LastModificationTime
        {
            get { return ((MOM._DocumentItem)momDocumentItem).LastModificationTime; }
        }
        public object MAPIOBJECT
        {
            get { return ((MOM._DocumentItem)momDocumentItem).MAPIOBJECT; }
        }
        public long OutlookInternalVersion
        {
            get { return ((MOM._DocumentItem)momDocumentItem).OutlookInternalVersion; }
        }
        public string OutlookVersion
        {
            get { return ((MOM._DocumentItem)momDocumentItem).OutlookVersion; }
        }
        public bool Saved
        {
            get { return ((MOM._DocumentItem)momDocumentItem).Saved; }
        }
        /// <summary>
        /// Declared long here, while TaskItem.Size is int.
        /// </summary>
        public long Size
        {
            get { return ((MOM._DocumentItem)momDocumentItem).Size; }
        }
        public OutlookProvider.UserProperties UserProperties
        {
            get { return new OutlookProvider.UserProperties(((MOM._DocumentItem)momDocumentItem).UserProperties); }
        }
        public OutlookProvider.Links Links
        {
            get { return new OutlookProvider.Links(((MOM._DocumentItem)momDocumentItem).Links); }
        }
        public OutlookProvider.OlDownloadState DownloadState
        {
            get { return (OutlookProvider.OlDownloadState)((MOM._DocumentItem)momDocumentItem).DownloadState; }
        }
        public OutlookProvider.ItemProperties ItemProperties
        {
            get { return new OutlookProvider.ItemProperties(((MOM._DocumentItem)momDocumentItem).ItemProperties); }
        }
        public bool IsConflict
        {
            get { return ((MOM._DocumentItem)momDocumentItem).IsConflict; }
        }
        public bool AutoResolvedWinner
        {
            get { return ((MOM._DocumentItem)momDocumentItem).AutoResolvedWinner; }
        }
        /// <summary>
        /// Same numeric conversion of the close mode as TaskItem.Close, forwarded to doClose.
        /// </summary>
        public void Close(OutlookProvider.OlInspectorClose SaveMode) { ((MOM._DocumentItem)momDocumentItem).doClose((MOM.OlInspectorClose)SaveMode); }
        public void Delete() { ((MOM._DocumentItem)momDocumentItem).Delete(); }
        public void Display(object Modal) { ((MOM._DocumentItem)momDocumentItem).Display(Modal); }
        public void PrintOut() { ((MOM._DocumentItem)momDocumentItem).PrintOut(); }
        public override void Save() { ((MOM._DocumentItem)momDocumentItem).Save(); }
        public override void SaveAs(string Path, object varType) { ((MOM._DocumentItem)momDocumentItem).SaveAs(Path, varType); }
        public void ShowCategoriesDialog() { ((MOM._DocumentItem)momDocumentItem).ShowCategoriesDialog(); }
        public object Copy() { return ((MOM._DocumentItem)momDocumentItem).Copy(); }
        /// <summary>
        /// A null DestFldr throws NullReferenceException when momMAPIFolder is read. The moved
        /// object is returned raw.
        /// </summary>
        public object Move(OutlookProvider.MAPIFolder DestFldr) { return ((MOM._DocumentItem)momDocumentItem).Move(DestFldr.momMAPIFolder); }
        /// <summary>
        /// These three overrides always throw NotSupportedException, so code that works through
        /// BaseItem must not call raw field or ID lookups on a document.
        /// </summary>
        public override object get_Fields(int PropTag) { throw new System.NotSupportedException("DocumentItem class does not support get_Fields method"); }
        public override void set_Fields(int PropTag, object Value) { throw new System.NotSupportedException("DocumentItem class does not support set_Fields method"); }
        public override int GetIDsFromNames(string GUID, object ID) { throw new System.NotSupportedException("DocumentItem class does not support GetIDsFromNames method"); }
    }
    /// <summary>
    /// User-defined property collection. Find is its only member that checks for a null result.
    /// </summary>
    public class UserProperties
    {
        private bool disposed;
        private MOM.UserProperties momUserProperties;
        internal UserProperties(object obj)
        {
            momUserProperties = (MOM.UserProperties)obj;
        }
        public object Parent
        {
            get { return OutlookProvider.NameSpace.WrapObject(((MOM._UserProperties)momUserProperties).Parent); }
        }
        public long Count
        {
            get { return ((MOM._UserProperties)momUserProperties).Count; }
        }
        /// <summary>
        /// Removal uses an int index, while Reminders.Remove takes an untyped one.
        /// </summary>
        public void Remove(int Index) { ((MOM._UserProperties)momUserProperties).Remove(Index); }
        /// <summary>
        /// The property type is converted by numeric cast, the optional arguments are forwarded
        /// untyped, and the result is wrapped in a new UserProperty.
        /// </summary>
        public OutlookProvider.UserProperty Add(string Name, OutlookProvider.OlUserPropertyType iType, object AddToFolderFields, object DisplayFormat)
        {
            return new OutlookProvider.UserProperty(((MOM._UserProperties)momUserProperties).Add(Name, (MOM.OlUserPropertyType)iType, AddToFolderFields, DisplayFormat));
        }
        /// <summary>
        /// A null result from Find is returned as null rather than wrapped. Custom is forwarded as a variant.
        /// </summary>
        public OutlookProvider.UserProperty Find(string Name, object Custom)
        {
            object property = ((MOM._UserProperties)momUserProperties).Find(Name, Custom);
            if (property == null)
            {
                return null;
            }
            return new OutlookProvider.UserProperty(property);
        }
    }
    /// <summary>
    /// Single reminder wrapper holding one MOM.Reminder.
    /// </summary>
    public class Reminder
    {
        private bool disposed;
        private MOM.Reminder momReminder;
        internal Reminder(object obj)
        {
            momReminder = (MOM.Reminder)obj;
        }
        public object Parent
        {
            get { return OutlookProvider.NameSpace.WrapObject(((MOM._Reminder)momReminder).Parent); }
        }
        public string Caption
        {
            get { return ((MOM._Reminder)momReminder).Caption; }
        }
        public bool IsVisible
        {
            get { return ((MOM._Reminder)momReminder).IsVisible; }
        }
        /// <summary>
        /// Item is returned as the raw object, so callers decide how to wrap it.
        /// </summary>
        public object Item
        {
            get { return ((MOM._Reminder)momReminder).Item; }
        }
        /// <summary>
        /// Both reminder dates are passed out as stored, with no conversion in this layer.
        /// </summary>
        public System.DateTime NextReminderDate
        {
            get { return ((MOM._Reminder)momReminder).NextReminderDate; }
        }
        public System.DateTime OriginalReminderDate
        {
            get { return ((MOM._Reminder)momReminder).OriginalReminderDate; }
        }
        /// <summary>
        /// Each action is forwarded directly and returns nothing. Its effect is visible only
        /// through the wrapped object.
        /// </summary>
        public void Dismiss() { ((MOM._Reminder)momReminder).Dismiss(); }
        /// <summary>
        /// The snooze time is untyped and forwarded as given. How it is interpreted, or what
        /// happens if it is omitted, is decided by the wrapped object.
        /// </summary>
        public void Snooze(object SnoozeTime) { ((MOM._Reminder)momReminder).Snooze(SnoozeTime); }
    }
}
