/*
 * Represents a task item as a set of fields cached from its generic server item.
 * InitializeProperties copies each stored property into a field, using a per-property fallback
 * when a value won't convert. The public properties read and write only these fields, and
 * SaveProperties pushes them back through GenItem.SetProperty. The recurrence pattern isn't
 * cached: GetRecurrencePattern deserializes it from a byte array on each call, through a binder
 * that limits which types the stream may name.
 */
using System;
using TeamServer.Client.SDK;
using System.Data;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using TeamServer.Logger;
using OutShare.OlItems.Common;
using TeamServer.Classes;

namespace TeamServer.Client.OutlookItems
{
    public class OlTaskItem : OlItem
    {
        /// <summary>
        /// Cached task values. Changes to them stay in memory until SaveProperties writes them.
        /// </summary>
        private int percentComplete;
        private bool complete;
        private DateTime startDate;
        private DateTime dueDate;
        private bool reminderSet;
        private DateTime reminderTime;
        private DateTime dateCompleted;
        private int totalWork;
        private int actualWork;
        private string companies;
        private string mileage;
        private OutlookTaskDelegationState delegationState;
        private OutlookTaskOwnership ownership;
        private OutlookTaskResponse responseState;
        private OutlookTaskStatus status;
        private string statusOnCompletionRecipients;
        private string statusUpdateRecipients;
        private string delegator;
        private bool isRecurring;
        private string billingInformation;
        
        /// <summary>
        /// These start as empty strings, and that is what objects from the name-based constructors
        /// keep, since those constructors skip InitializeProperties. The other fields keep C#
        /// defaults there, such as DateTime.MinValue for dates.
        /// </summary>
        private string to = "";
        private string taskOwner = "";
        private string toDisplay = "";

        public static readonly string classGUID = "8EDC4BD8-5E40-461c-97DB-CF0D4B7B01A7";
        public static readonly int classID = 27;
        
        /// <summary>
        /// Property names shared by InitializeProperties and SaveProperties. StatusColName maps to
        /// "TaskStatus" and ToColName to "ToAddress", unlike their member names.
        /// </summary>
        public static readonly string PercentCompleteColName = "PercentComplete";
        public static readonly string CompleteColName = "Complete";
        public static readonly string StartDateColName = "StartDate";
        public static readonly string DueDateColName = "DueDate";
        public static readonly string ReminderSetColName = "ReminderSet";
        public static readonly string ReminderTimeColName = "ReminderTime";
        public static readonly string DateCompletedColName = "DateCompleted";
        public static readonly string TotalWorkColName = "TotalWork";
        public static readonly string ActualWorkColName = "ActualWork";
        public static readonly string CompaniesColName = "Companies";
        public static readonly string MileageColName = "Mileage";
        public static readonly string DelegationStateColName = "DelegationState";
        public static readonly string OwnershipColName = "Ownership";
        public static readonly string ResponseStateColName = "ResponseState";
        public static readonly string StatusColName = "TaskStatus";
        public static readonly string StatusOnCompletionRecipientsColName = "StatusOnCompletionRecipients";
        public static readonly string StatusUpdateRecipientsColName = "StatusUpdateRecipients";
        public static readonly string DelegatorColName = "Delegator";
        public static readonly string IsRecurringColName = "IsRecurring";
        public static readonly string ToColName = "ToAddress";
        public static readonly string OwnerColName = "Owner";
        public static readonly string BillingInformationColName = "BillingInformation";
        public static readonly string RecurrencePatternColName = "RecurrencePattern";
        public static readonly string ToDisplayColName = "ToDisplay";
        
        /// <summary>
        /// This and the other plain properties read and write only the cached field with no
        /// validation, so a value such as 150 percent passes through unchanged.
        /// </summary>
        public int PercentComplete
        {
            get
            {
                return this.percentComplete;
            }
            set
            {
                this.percentComplete = value;
            }
        }

        public bool Complete
        {
            get
            {
                return this.complete;
            }
            set
            {
                this.complete = value;
            }
        }

        public DateTime StartDate
        {
            get
            {
                return this.startDate;
            }
            set
            {
                this.startDate = value;
            }
        }

        public DateTime DueDate
        {
            get
            {
                return this.dueDate;
            }
            set
            {
                this.dueDate = value;
            }
        }

        public bool ReminderSet
        {
            get
            {
                return this.reminderSet;
            }
            set
            {
                this.reminderSet = value;
            }
        }

        public DateTime ReminderTime
        {
	        get
	        {
                return this.reminderTime;
            }
	        set
	        {
                this.reminderTime = value;
	        }
        }

        public DateTime DateCompleted
        {
            get
            {
                return this.dateCompleted;
            }
            set
            {
                this.dateCompleted = value;
            }
        }

        public int TotalWork
        {
            get
            {
                return this.totalWork;
            }
            set
            {
                this.totalWork = value;
            }
        }

        public int ActualWork
        {
            get
            {
                return this.actualWork;
            }
            set
            {
                this.actualWork = value;
            }
        }

        public string Companies
        {
            get
            {
                return this.companies;
            }
            set
            {
                this.companies = value;
            }
        }

        public string Mileage
        {
            get
            {
                return this.mileage;
            }
            set
            {
                this.mileage = value;
            }
        }

        public OutlookTaskDelegationState DelegationState
        {
            get
            {
                return this.delegationState;
            }
            set
            {
                this.delegationState = value;
            }
        }

        public OutlookTaskOwnership Ownership
        {
            get
            {
                return this.ownership;
            }
            set
            {
                this.ownership = value;
            }
        }

        public OutlookTaskResponse ResponseState
        {
            get
            {
                return this.responseState;
            }
            set
            {
                this.responseState = value;
            }
        }

        public OutlookTaskStatus Status
        {
            get
            {
                return this.status;
            }
            set
            {
                this.status = value;
            }
        }

        public string StatusOnCompletionRecipients
        {
            get
            {
                return this.statusOnCompletionRecipients;
            }
            set
            {
                this.statusOnCompletionRecipients = value;
            }
        }

        public string StatusUpdateRecipients
        {
            get
            {
                return this.statusUpdateRecipients;
            }
            set
            {
                this.statusUpdateRecipients = value;
            }
        }

        public string Delegator
        {
            get
            {
                return this.delegator;
            }
            set
            {
                this.delegator = value;
            }
        }

        public bool IsRecurring
        {
            get
            {
                return this.isRecurring;
            }
            set
            {
                this.isRecurring = value;
            }
        }

        /// <summary>
        /// Recipients are held wrapped in "; " delimiters and returned without them. Setting "A; B"
        /// stores "; A; B; ", and reading returns "A; B". Only one leading and one trailing
        /// delimiter are removed.
        /// </summary>
        public string To
        {
            get
            {
                // The getter writes the trimmed text back to the field, so after a read the field
                // holds the bare form, and that is the form SaveProperties stores.
                if (to.StartsWith("; "))
                {
                    to = to.Substring(2);
                }
                if (to.EndsWith("; "))
                {
                    to = to.Substring(0, to.Length - 2);
                }
                return to;
            }
            set
            {
                to = value;
                // Null or empty text is stored as given. Otherwise each delimiter is added only
                // when missing, so "; A" becomes "; A; " rather than "; ; A; ".
                if (!string.IsNullOrEmpty(to))
                {
                    if (!value.StartsWith("; "))
                    {
                        to = "; " + to;
                    }
                    if (!value.EndsWith("; "))
                    {
                        to += "; ";
                    }
                }
            }
        }

        public string TaskOwner
        {
            get
            {
                return this.taskOwner;
            }
            set
            {
                this.taskOwner = value;
            }
        }

        public string BillingInformation
        {
            get
            {
                return billingInformation;
            }
            set
            {
                billingInformation = value;
            }
        }

        public string ToDisplay
        {
            get
            {
                return this.toDisplay;
            }
            set
            {
                this.toDisplay = value;
            }
        }
        
        /// <summary>
        /// Constructors that open an existing item fill the cached fields right away.
        /// </summary>
        protected internal OlTaskItem(DataSet ds) : base(ds)
        {
            this.InitializeProperties();
        }

        protected internal OlTaskItem(int id) : base(id)
        {
            this.InitializeProperties();
        }

        protected internal OlTaskItem(int id, int revision) : base(id, revision)
        {
            this.InitializeProperties();
        }

        protected internal OlTaskItem(TSItemHeader header) : base(header)
        {
            this.InitializeProperties();
        }

        protected internal OlTaskItem(TSItemHeader header, int revision) : base(header, revision)
        {
            this.InitializeProperties();
        }

        protected internal OlTaskItem(TSItem GenItem) : base(GenItem)
        {
            this.InitializeProperties();
        }

        /// <summary>
        /// Constructors for a new item skip InitializeProperties, so the fields keep their initial
        /// values.
        /// </summary>
        protected internal OlTaskItem(string name, int classID, TSItemHeader header)
            : base(name, classID, header)
        {
        }

        protected internal OlTaskItem(string name, int classID, int parentID)
            : base(name, classID, parentID)
        {
        }

        public override void InitializeProperties()
        {
            // Base properties load first. Each task property is then read in its own try, so one
            // bad value doesn't stop the rest.
            base.InitializeProperties();

            try
            {
                // Numbers and booleans fall back to 0 or false when conversion fails. A null
                // reference also converts to 0 or false without throwing.
                this.percentComplete = Convert.ToInt32(this.GenItem.GetProperty(PercentCompleteColName));
            }
            catch
            {
                this.percentComplete = 0;
            }

            try
            {
                this.complete = Convert.ToBoolean(this.GenItem.GetProperty(CompleteColName));
            }
            catch
            {
                this.complete = false;
            }

            try
            {
                // A date that can't be converted, such as a DBNull value, falls back to
                // DateTime.MaxValue.Date. A null reference instead converts to DateTime.MinValue
                // without throwing.
                this.startDate = Convert.ToDateTime(this.GenItem.GetProperty(StartDateColName));
            }
            catch
            {
                this.startDate = DateTime.MaxValue.Date;
            }

            try
            {
                this.dueDate = Convert.ToDateTime(this.GenItem.GetProperty(DueDateColName));
            }
            catch
            {
                this.dueDate = DateTime.MaxValue.Date;
            }

            try
            {
                this.reminderSet = Convert.ToBoolean(this.GenItem.GetProperty(ReminderSetColName));
            }
            catch
            {
                this.reminderSet = false;
            }

            try
            {
                this.reminderTime = Convert.ToDateTime(this.GenItem.GetProperty(ReminderTimeColName));
            }
            catch
            {
                this.reminderTime = DateTime.MaxValue.Date;
            }
            
            try
            {
                this.dateCompleted = Convert.ToDateTime(this.GenItem.GetProperty(DateCompletedColName));
            }
            catch
            {
                this.dateCompleted = DateTime.MaxValue.Date;
            }
            
            try
            {
                this.totalWork = Convert.ToInt32(this.GenItem.GetProperty(TotalWorkColName));
            }
            catch
            {
                this.totalWork = 0;
            }

            try
            {
                this.actualWork = Convert.ToInt32(this.GenItem.GetProperty(ActualWorkColName));
            }
            catch
            {
                this.actualWork = 0;
            }

            try
            {
                // Convert.ToString turns null and DBNull into an empty string, so the null
                // fallback appears only when GetProperty itself throws.
                this.companies = Convert.ToString(this.GenItem.GetProperty(CompaniesColName));
            }
            catch
            {
                this.companies = null;
            }

            try
            {
                this.mileage = Convert.ToString(this.GenItem.GetProperty(MileageColName));
            }
            catch
            {
                this.mileage = null;
            }
            
            try
            {
                // Any integer is cast to the enum without a range check. The fallbacks
                // (olTaskDelegationUnknown, olOwnTask, olTaskSimple, olTaskNotStarted) cover only
                // values that won't convert to an int.
                this.delegationState = (OutlookTaskDelegationState)Convert.ToInt32(this.GenItem.GetProperty(DelegationStateColName));
            }
            catch
            {
                this.delegationState = OutlookTaskDelegationState.olTaskDelegationUnknown;
            }

            try
            {
                this.ownership = (OutlookTaskOwnership)Convert.ToInt32(this.GenItem.GetProperty(OwnershipColName));
            }
            catch
            {
                this.ownership = OutlookTaskOwnership.olOwnTask;
            }

            try
            {
                this.responseState = (OutlookTaskResponse)Convert.ToInt32(this.GenItem.GetProperty(ResponseStateColName));
            }
            catch
            {
                this.responseState = OutlookTaskResponse.olTaskSimple;
            }

            try
            {
                this.status = (OutlookTaskStatus)Convert.ToInt32(this.GenItem.GetProperty(StatusColName));
            }
            catch
            {
                this.status = OutlookTaskStatus.olTaskNotStarted;
            }
            
            try
            {
                this.statusOnCompletionRecipients = Convert.ToString(this.GenItem.GetProperty(StatusOnCompletionRecipientsColName));
            }
            catch
            {
                this.statusOnCompletionRecipients = null;
            }
            
            try
            {
                this.statusUpdateRecipients = Convert.ToString(this.GenItem.GetProperty(StatusUpdateRecipientsColName));
            }
            catch
            {
                this.statusUpdateRecipients = null;
            }

            try
            {
                this.delegator = Convert.ToString(this.GenItem.GetProperty(DelegatorColName));
            }
            catch
            {
                this.delegator = null;
            }

            try
            {
                this.isRecurring = Convert.ToBoolean(this.GenItem.GetProperty(IsRecurringColName));
            }
            catch
            {
                this.isRecurring = false;
            }

            try
            {
                // to is loaded raw, bypassing the To setter, so the stored text keeps whatever
                // delimiters it was saved with.
                to = Convert.ToString(this.GenItem.GetProperty(ToColName));
            }
            catch
            {
                to = null;
            }

            try
            {
                this.taskOwner = Convert.ToString(this.GenItem.GetProperty(OwnerColName));
            }
            catch
            {
                this.taskOwner = null;
            }

            try
            {
                billingInformation = Convert.ToString(this.GenItem.GetProperty(BillingInformationColName));
            }
            catch
            {
                billingInformation = null;
            }

            try
            {
                toDisplay = Convert.ToString(this.GenItem.GetProperty(ToDisplayColName));
            }
            catch
            {
                toDisplay = null;
            }
        }

        public override void SaveProperties()
        {
            try
            {
                // Base properties are written first, then the cached task fields.
                base.SaveProperties();

                this.GenItem.SetProperty(PercentCompleteColName, percentComplete);
                this.GenItem.SetProperty(CompleteColName, complete);
                this.GenItem.SetProperty(StartDateColName, startDate);
                this.GenItem.SetProperty(DueDateColName, dueDate);
                this.GenItem.SetProperty(ReminderSetColName, reminderSet);
                this.GenItem.SetProperty(ReminderTimeColName, reminderTime);
                this.GenItem.SetProperty(DateCompletedColName, dateCompleted);
                this.GenItem.SetProperty(TotalWorkColName, totalWork);
                this.GenItem.SetProperty(ActualWorkColName, actualWork);
                this.GenItem.SetProperty(CompaniesColName, companies);
                this.GenItem.SetProperty(MileageColName, mileage);
                // Enums are written as bytes. An underlying value outside 0 to 255 makes
                // Convert.ToByte throw OverflowException, which the handler below logs and
                // rethrows.
                this.GenItem.SetProperty(DelegationStateColName, Convert.ToByte(delegationState));
                this.GenItem.SetProperty(OwnershipColName, Convert.ToByte(ownership));
                this.GenItem.SetProperty(ResponseStateColName, Convert.ToByte(responseState));
                this.GenItem.SetProperty(StatusColName, Convert.ToByte(status));
                this.GenItem.SetProperty(StatusOnCompletionRecipientsColName, statusOnCompletionRecipients);
                this.GenItem.SetProperty(StatusUpdateRecipientsColName, statusUpdateRecipients);
                this.GenItem.SetProperty(DelegatorColName, delegator);
                this.GenItem.SetProperty(IsRecurringColName, isRecurring);
                // A null recipient list is stored as an empty string.
                this.GenItem.SetProperty(ToColName, (to == null ? "" : to));
                this.GenItem.SetProperty(OwnerColName, taskOwner);
                this.GenItem.SetProperty(BillingInformationColName, billingInformation);
                this.GenItem.SetProperty(ToColName, (to == null ? "" : to));
            }
            catch (Exception ex)
            {
                try
                {
                    // Logs only when the LogMode.Logger bit is set in the logger settings. A
                    // failure while logging is swallowed, so the exception rethrown is the
                    // original one.
                    if (((LoggerSettingsClass.LoggerSettings.Details & LogMode.Logger) != 0))
                    {
                        TSLogger.Logger.Log(DateTime.Now.ToString() + ";TeamServer.Client.OutlookItems::OlTaskItem::Save;" + ex.ToString());
                    }
                }
                catch
                {
                }
                throw ex;
            }
        }

        public OlRecurrencePattern GetRecurrencePattern()
        {
            // Returns null for a missing value and for any failure: a property that isn't a byte
            // array, a stream the binder rejects, or an object of another type. Each call returns
            // a fresh object, and changes to it aren't stored by this method.
            try
            {
                byte[] byteStreamObj = (byte[])this.GenItem.GetProperty(RecurrencePatternColName);
                
                if (byteStreamObj == null)
                    return null;

                MemoryStream memStream = new MemoryStream(byteStreamObj);
                // The using block disposes the stream whether or not deserialization succeeds.
                using (memStream)
                {
                    BinaryFormatter binFormatter = new BinaryFormatter();
                    // The binder is set before Deserialize so that every type named in the stream
                    // passes through it.
                    binFormatter.Binder = new RecurrencePatternBinder();
                    object obj = binFormatter.Deserialize(memStream);
                    OlRecurrencePattern rp = (OlRecurrencePattern)obj;

                    return rp;
                }
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Resolves each type name in the stream and rejects any type IsAllowed refuses by throwing
        /// SerializationException, which GetRecurrencePattern turns into null.
        /// </summary>
        private sealed class RecurrencePatternBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                // Joins the names into an assembly-qualified name. With throwOnError false, an
                // unknown type comes back as null and is rejected the same way.
                Type type = Type.GetType(typeName + ", " + assemblyName, false);
                if (type == null || !IsAllowed(type))
                    throw new SerializationException("Type is not allowed: " + typeName);
                return type;
            }

            private static bool IsAllowed(Type type)
            {
                // Arrays are judged by element type, recursively, so int[][] is allowed because
                // int is.
                if (type.IsArray)
                    return IsAllowed(type.GetElementType());
                // Every generic argument must pass before the open definition is checked.
                // List<string> passes because string is allowed and List<> lives in
                // System.Collections.Generic. A Dictionary with a value type from an unlisted
                // assembly fails.
                if (type.IsGenericType)
                {
                    foreach (Type argument in type.GetGenericArguments())
                    {
                        if (!IsAllowed(argument))
                            return false;
                    }
                    type = type.GetGenericTypeDefinition();
                }
                // Any type from the assembly that defines OlRecurrencePattern is accepted. Beyond
                // that, only primitives, enums, string, DateTime, TimeSpan, decimal and
                // System.Collections.Generic types are allowed.
                if (type.Assembly == typeof(OlRecurrencePattern).Assembly)
                    return true;
                return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(DateTime)
                    || type == typeof(TimeSpan) || type == typeof(decimal) || type.Namespace == "System.Collections.Generic";
            }
        }


        public override string ToString()
        {
            // Returns the base text followed by CRLF, or an empty string when the base text is
            // null or empty.
            string res = "";
            if (!string.IsNullOrEmpty(base.ToString()))
            {
                res += base.ToString() + "\r\n";
            }
            return res;
        }
    }
}
