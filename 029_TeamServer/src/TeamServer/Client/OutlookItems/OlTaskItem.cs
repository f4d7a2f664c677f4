using System;
using System.Data;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Runtime.Serialization.Formatters.Binary;

using TeamServer.Configuration;
using TeamServer.Client.SDK;
using TeamServer.Client.OutlookItems.Properties;
using TeamServer.Client.OutlookItems.OlData;
using TeamServer.Classes;
using TeamServer.Logger;
using TeamServer.Utils.SystemMonitor;

using OutlookProvider;
using Exception = System.Exception;
using OutShare.OlItems.Common;

namespace TeamServer.Client.OutlookItems
{
	/// <summary>
	/// This class represents a Task item in the TeamServer, also provides methods
	/// for creating and deleting this item in the Outlook environment
	/// </summary>
	public class OlTaskItem : OlItem
	{
        public static readonly string PercentCompleteColName    = "PercentComplete";
        public static readonly string CompleteColName           = "Complete";
        public static readonly string StartDateColName          = "StartDate";
        public static readonly string DueDateColName            = "DueDate";
        public static readonly string ReminderSetColName        = "ReminderSet";
        public static readonly string ReminderTimeColName       = "ReminderTime";
        public static readonly string DateCompletedColName      = "DateCompleted";
        public static readonly string TotalWorkColName          = "TotalWork";
        public static readonly string ActualWorkColName         = "ActualWork";
        public static readonly string CompaniesColName          = "Companies";
        public static readonly string MileageColName            = "Mileage";
        public static readonly string DelegationStateColName    = "DelegationState";
        public static readonly string OwnershipColName          = "Ownership";
        public static readonly string ResponseStateColName      = "ResponseState";
        public static readonly string StatusColName             = "TaskStatus";
        public static readonly string StatusOnCompletionRecipientsColName = "StatusOnCompletionRecipients";
        public static readonly string StatusUpdateRecipientsColName = "StatusUpdateRecipients";
        public static readonly string DelegatorColName          = "Delegator";
        public static readonly string IsRecurringColName        = "IsRecurring";
        public static readonly string ToColName                 = "ToAddress";
        public static readonly string OwnerColName              = "Owner";
        public static readonly string BillingInformationColName = "BillingInformation";
        public static readonly string RecurrencePatternColName = "RecurrencePattern";
        public static readonly string ToDisplayColName = "ToDisplay";
        public static readonly string classGUID                 = "8EDC4BD8-5E40-461c-97DB-CF0D4B7B01A7";
        public static readonly int classID = 27;

        public int PercentComplete
        {
            get { return Convert.ToInt32(base[PercentCompleteColName]); }
            set { base[PercentCompleteColName] = value; }
        }
        public bool Complete
        {
            get { return Convert.ToBoolean(base[CompleteColName]); }
            set { base[CompleteColName] = value; }
        }
        public DateTime StartDate
        {
            get { return Convert.ToDateTime(base[StartDateColName]); }
            set { base[StartDateColName] = value; }
        }
        public DateTime DueDate
        {
            get { return Convert.ToDateTime(base[DueDateColName]); }
            set { base[DueDateColName] = value; }
        }
        public bool ReminderSet
        {
            get { return Convert.ToBoolean(base[ReminderSetColName]); }
            set { base[ReminderSetColName] = value; }
        }
        public DateTime ReminderTime
        {
            get { return Convert.ToDateTime(base[ReminderTimeColName]); }
            set { base[ReminderTimeColName] = value; }
        }
        public DateTime DateCompleted
        {
            get { return Convert.ToDateTime(base[DateCompletedColName]); }
            set { base[DateCompletedColName] = value; }
        }
        public int TotalWork
        {
            get { return Convert.ToInt32(base[TotalWorkColName]); }
            set { base[TotalWorkColName] = value; }
        }
        public int ActualWork
        {
            get { return Convert.ToInt32(base[ActualWorkColName]); }
            set { base[ActualWorkColName] = value; }
        }
        public string Companies
        {
            get { return Convert.ToString(base[CompaniesColName]); }
            set { base[CompaniesColName] = value; }
        }
        public string Mileage
        {
            get { return Convert.ToString(base[MileageColName]); }
            set { base[MileageColName] = value; }
        }
        public OutlookTaskDelegationState DelegationState
        {
            get { return (OutlookTaskDelegationState)Convert.ToInt32(base[DelegationStateColName]); }
            set { base[DelegationStateColName] = value; }
        }
        public OutlookTaskOwnership Ownership
        {
            get { return (OutlookTaskOwnership)Convert.ToInt32(base[OwnershipColName]); }
            set { base[OwnershipColName] = value; }
        }
        public OutlookTaskResponse ResponseState
        {
            get { return (OutlookTaskResponse)Convert.ToInt32(base[ResponseStateColName]); }
            set { base[ResponseStateColName] = value; }
        }
        public OutlookTaskStatus Status
        {
            get { return (OutlookTaskStatus)Convert.ToInt32(base[StatusColName]); }
            set { base[StatusColName] = value; }
        }
        public string StatusOnCompletionRecipients
        {
            get { return Convert.ToString(base[StatusOnCompletionRecipientsColName]); }
            set { base[StatusOnCompletionRecipientsColName] = value; }
        }
        public string StatusUpdateRecipients
        {
            get { return Convert.ToString(base[StatusUpdateRecipientsColName]); }
            set { base[StatusUpdateRecipientsColName] = value; }
        }
        public string Delegator
        {
            get { return Convert.ToString(base[DelegatorColName]); }
            set { base[DelegatorColName] = value; }
        }
        public bool IsRecurring
        {
            get { return Convert.ToBoolean(base[IsRecurringColName]); }
            set { base[IsRecurringColName] = value; }
        }
        public string To
        {
            get
            {
                string val = Convert.ToString(base[ToColName]);
                if (val.StartsWith("; ")) { val = val.Substring(2); }
                if (val.EndsWith("; ")) { val = val.Substring(0, val.Length - 2); }
                return val;
            }
            set
            {
                string val = value;
                if (String.IsNullOrEmpty(val) == false)
                {
                    if (value.StartsWith("; ") == false) { val = "; " + val; }
                    if (value.EndsWith("; ") == false) { val = val + "; "; }
                }
                base[ToColName] = val;
            }
        }
        public string TaskOwner
        {
            get { return Convert.ToString(base[OwnerColName]); }
            set { base[OwnerColName] = value; }
        }
        public string BillingInformation
        {
            get { return Convert.ToString(base[BillingInformationColName]); }
            set { base[BillingInformationColName] = value; }
        }
        public string ToDisplay
        {
            get { return Convert.ToString(base[ToDisplayColName]); }
            set { base[ToDisplayColName] = value; }
        }

        public OlTaskItem(OdItem odItem, object outlookItem, string name, int parentID) : base(name, classID, parentID) { SetProperties(odItem, outlookItem); }
        public OlTaskItem(OdItem odItem, object outlookItem, string name, OlFolder parent) : base(name, classID, parent) { SetProperties(odItem, outlookItem); }
        protected internal OlTaskItem(DataSet ds) : base(ds) { }
        internal OlTaskItem(int itemID) : base(itemID, -1, classID) { }
        internal OlTaskItem(int itemID, int revision) : base(itemID, revision, classID) { }
        protected internal OlTaskItem(int itemID, int revision, int classID) : base(itemID, revision, classID) { }
        protected internal OlTaskItem(TSItemHeader header) : base(header) { }
        protected internal OlTaskItem(TSItemHeader header, int revision) : base(header, revision) { }
        protected internal OlTaskItem(TeamServer.Classes.TSItem GenItem) : base(GenItem) { }
        protected internal OlTaskItem(string name, int classID, TSItemHeader header) : base(name, classID, header) { }
        protected internal OlTaskItem(string name, int classID, int parentID) : base(name, classID, parentID) { }

        public override bool HasChanges(OdItem odItem, object outlookItem, OlFolder parent)
        {
            if (odItem.EntryID == EntryID)
            {
                TaskItem olItem = outlookItem as TaskItem;
                
                if (GetDateTimeWithoutMillisecs(olItem.LastModificationTime) == LastModificationTime &&
                    olItem.UnRead == UnRead)
                {
                    bool SyncAttachFilter = parent.SynchFilterOn && parent.SynchFilter.Attachment;
                    bool retVal;
                    if (SyncAttachFilter && Attachments.Count > 0)
                    {
                        retVal = true;
                    }
                    else if (SyncAttachFilter == false && olItem.Attachments.Count != Attachments.Count)
                    {
                        retVal = true;
                    }
                    else
                    {
                        if (TSSettingsEx.LogEnabled)
                        {
                            TSLogger.LogDebug("TeamServer.Client.OutlookItems.OlTaskItem::SetProps", "no changes in " + EntryID + " // " + ItemID);
                        }
                        retVal = false;
                    }
                    return retVal;
                }
            }
            return true;
        }
        public override bool SetProperties(OdItem odItem, object outlookItem)
        {
            base.SetProperties(odItem, null);

            TaskItem olItem = outlookItem as TaskItem; if (olItem == null) return false;

            ItemType = OutlookItemType.olTaskItem;
            
            try { Body = olItem.Body; }
            catch (Exception) { }

            Importance = (OutShare.OlItems.Common.OutlookImportance)olItem.Importance;
            Categories = GetCategories(olItem.Categories);
            Sensitivity = (OutShare.OlItems.Common.OutlookSensitivity)olItem.Sensitivity;
            Subject = olItem.Subject;
            SubjectPrefix = Convert.ToString(olItem.get_Fields(CDOConstants.PR_SUBJECT_PREFIX));
            UnRead = olItem.UnRead;
            OlItemSize = olItem.Size;

            SetAttachments(olItem.Attachments, Parent as OlFolder);
            LastModificationTime = GetDateTimeWithoutMillisecs(olItem.LastModificationTime);
            CreationTime = GetDateTimeWithoutMillisecs(olItem.CreationTime);
            Links = GetLinks(olItem.Links);

            PercentComplete = olItem.PercentComplete;
            Complete = olItem.Complete;
            StartDate = (olItem.StartDate == OlItem.OutlookWrongDate) ? DateTime.MaxValue.Date : olItem.StartDate;
            DueDate = (olItem.DueDate == OlItem.OutlookWrongDate) ? DateTime.MaxValue.Date : olItem.DueDate;
            ReminderSet = olItem.ReminderSet;
            ReminderTime = (olItem.ReminderTime == OlItem.OutlookWrongDate) ? DateTime.MaxValue.Date : olItem.ReminderTime;
            DateCompleted = (olItem.DateCompleted == OlItem.OutlookWrongDate) ? DateTime.MaxValue.Date : GetDateTimeWithoutMillisecs(olItem.DateCompleted);
            TotalWork = olItem.TotalWork;
            ActualWork = olItem.ActualWork;
            Companies = olItem.Companies;
            Mileage = olItem.Mileage;
            DelegationState = (OutShare.OlItems.Common.OutlookTaskDelegationState)olItem.DelegationState;
            Ownership = (OutShare.OlItems.Common.OutlookTaskOwnership)olItem.Ownership;
            ResponseState = (OutShare.OlItems.Common.OutlookTaskResponse)olItem.ResponseState;
            Status = (OutShare.OlItems.Common.OutlookTaskStatus)olItem.Status;
            StatusOnCompletionRecipients = olItem.StatusOnCompletionRecipients;
            StatusUpdateRecipients = olItem.StatusUpdateRecipients;
            Delegator = olItem.Delegator;
            IsRecurring = olItem.IsRecurring;
            
            string to = "";
            string toDisplay = "";
            for (int i = 1; i <= olItem.Recipients.Count; i++) { AddRecipient(olItem.Recipients[i], ref to, ref toDisplay); }
            to = (String.IsNullOrEmpty(to)) ? to : "; " + to;
            To = to;
            ToDisplay = toDisplay;
            TaskOwner = olItem.Owner;
            BillingInformation = olItem.BillingInformation;

            try
            {
                RecurrencePattern recurrencePattern = null;
                if (olItem.IsRecurring)
                {
                    recurrencePattern = olItem.GetRecurrencePattern();
                }
                SetRecurrencePattern(recurrencePattern);
            }
            catch (Exception ex)
            {
                TSLogger.LogError("TeamServer.Client.OutlookItems::OlTaskItem::SetProps", ex);
            }

            return true;
        }
        public void SetRecurrencePattern(RecurrencePattern recurrencePattern)
        {
            if (recurrencePattern == null)
            {
                GenItem.SetProperty(OlTaskItem.RecurrencePatternColName, null);
            }
            else
            {
                using (MemoryStream stream = new MemoryStream())
                {
                    BinaryFormatter formatter = new BinaryFormatter();
                    formatter.Serialize(stream, new OlRecurrencePattern(recurrencePattern));
                    GenItem.SetProperty(OlTaskItem.RecurrencePatternColName, stream.GetBuffer());
                }
            }
        }
        public void SetRecurrencePattern(byte[] serializedPattern)
        {
            GenItem.SetProperty(OlTaskItem.RecurrencePatternColName, serializedPattern);
        }
        public override void DeleteFromOutlook()
        {
            DeleteFromOutlook(EntryID, StoreID);
        }
        public new static void DeleteFromOutlook(string EntryID, string StoreID)
        {
            try
            {
                TaskItem olItem = null;
                try
                {
                    olItem = (TaskItem)OdSession.OlNS.GetItemFromID(EntryID, StoreID);
                }
                catch { return; }
                try { OdSession.Instance.LockItem(EntryID, StoreID, true); }
                catch { }
                olItem.Delete();
                try { OdSession.Instance.LockItem(EntryID, StoreID, true); }
                catch { }
                try { olItem.Delete(); }
                catch { }
                OdSession.Dispose(olItem); olItem = null;
            }
            catch (Exception ex)
            {
                TSLogger.LogError("TeamServer.Client.OutlookItems.OlTaskItem::DeleteFromOutlook", ex);
            }
        }
        public override bool CreateInOutlook()
        {
            return CreateInOutlook(false);
        }
        public override bool CreateInOutlook(bool temporary)
        {
            TaskItem olItem = null;
            OdItem odItem = null;
            byte[] old_bin = null;

#if DEBUG
            DateTime dtmDebugStart = DateTime.Now;
            TimeSpan tsStart = new TimeSpan(dtmDebugStart.Ticks);
#endif

            string entryID = null;
            string storeID = null;
            int pID = 0;

            try
            {
#if DEBUG
                OdDebug.StartProfile("OlTaskItem.CreateInOutlook", 0);
#endif

                pID = GenericObject.ParentID;
                if (TSSettingsEx.LogEnabled) { TSLogger.LogData("TeamServer.Client.OutlookItems.OlTaskItem::CreateInOutlook", ItemID.ToString() + ", parentID = " + pID.ToString()); }
                if (temporary)
                {
                    entryID = OdSession.Instance.DeletedItemsEntryID;
                    storeID = OdSession.Instance.DefaultStoreID;
                }
                else
                {
                    OlFolderAdapter.GetEntryIDAndStoreID(pID, ref entryID, ref storeID);
                }
                System.Threading.Thread.Sleep(TSSystemTimeMonitor.Delay);
                System.Windows.Forms.Application.DoEvents();

#if DEBUG
                OdDebug.TieMark("OlTaskItem.CreateInOutlook", 0);
#endif

                if (String.IsNullOrEmpty(entryID) || String.IsNullOrEmpty(storeID))
                {
                    TSLogger.LogError("TeamServer.Client.OutlookItems.OlTaskItem::CreateInOutlook", new Exception("Parent Folder EntryID or StoreID are empty"));
                    throw new Exception("Parent EntryID or StoreID is empty");
                }

                List<AttachmentInfo> olItemAtts = null;
                string attpath = null;
                if (!temporary && !String.IsNullOrEmpty(EntryID) && !String.IsNullOrEmpty(StoreID))
                {
                    if (Convert.ToBoolean(CustomFields[OlItem.AttachmentsExcludedPropName]))
                    {
                        olItem = (TaskItem)OdSession.OlNS.GetItemFromID(EntryID, StoreID);
                        System.Threading.Thread.Sleep(TSSystemTimeMonitor.Delay);
                        System.Windows.Forms.Application.DoEvents();

#if DEBUG
                        OdDebug.TieMark("OlTaskItem.CreateInOutlook", 1);
#endif

                        Attachments atts = olItem.Attachments;
                        if (atts.Count > 0)
                        {
                            olItemAtts = new List<AttachmentInfo>();
                            attpath = Path.Combine(TSSettings.FilesPath, Guid.NewGuid().ToString());
                            Directory.CreateDirectory(attpath);

                            SaveAttsInList(olItemAtts, atts, attpath);
                            System.Threading.Thread.Sleep(TSSystemTimeMonitor.Delay);
                            System.Windows.Forms.Application.DoEvents();

#if DEBUG
                            OdDebug.TieMark("OlTaskItem.CreateInOutlook", 2);
#endif
                        }
                        OdSession.Dispose(atts); atts = null;
                        OdSession.Dispose(olItem); olItem = null;
                    }
                }

                if (Bin != null)
                {
                    if (!temporary && !String.IsNullOrEmpty(EntryID) && !String.IsNullOrEmpty(StoreID))
                    {
                        try
                        {
                            odItem = OdSession.Instance.GetOdItemFromID(EntryID, StoreID);
                            if (odItem != null)
                            {
                                if (odItem.Folder.EntryID != entryID || odItem.Folder.StoreID != storeID) { odItem = null; }
                            }
#if DEBUG
                            OdDebug.TieMark("OlTaskItem.CreateInOutlook", 3);
#endif
                        }
                        catch (Exception ex)
                        {
                            TSLogger.LogError("TeamServer.Client.OutlookItems.OlTaskItem::CreateInOutlook", ex);
                            odItem = null;
                        }
                        System.Threading.Thread.Sleep(TSSystemTimeMonitor.Delay);
                        System.Windows.Forms.Application.DoEvents();
                    }
                    if (odItem != null)
                    {
                        OdSession.Instance.LockItem(odItem.EntryID, odItem.StoreID, true);
                        old_bin = new byte[odItem.Bin.Length];
                        odItem.Bin.CopyTo(old_bin, 0);
                        odItem.Bin = this.Bin;
                        odItem.Submit();
                        
#if DEBUG
                        OdDebug.TieMark("OlTaskItem.CreateInOutlook", 4);
#endif
                    }
                    else
                    {
                        OdFolder odFolder = OdSession.Instance.Folders.Find(null, entryID, storeID);
                        
#if DEBUG
                        OdDebug.TieMark("OlTaskItem.CreateInOutlook", 5);
#endif
                            
                        odItem = odFolder.CreateItem(Bin, null);
#if DEBUG
                        OdDebug.TieMark("OlTaskItem.CreateInOutlook", 6);
#endif
                        odItem.Submit();
                    }
                    if (!temporary)
                    {
                        OlItemAdapter.SetEntryIDAndStoreID(ItemID, odItem.EntryID, odItem.StoreID);
                        EntryID = odItem.EntryID;
                        StoreID = odItem.StoreID;
                    }
                    System.Threading.Thread.Sleep(TSSystemTimeMonitor.Delay);
                    System.Windows.Forms.Application.DoEvents();
                }
                else { throw new Exception("Bin does not exist"); }

#if DEBUG
                OdDebug.TieMark("OlTaskItem.CreateInOutlook", 7);
#endif
                	
                for (int i=0; i < 2; i++)
                {
                    try
                    {
                        olItem = (TaskItem)OdSession.OlNS.GetItemFromID(odItem.EntryID, odItem.StoreID);
                        if (olItem == null) { continue; }
                        System.Threading.Thread.Sleep(TSSystemTimeMonitor.Delay);
                        System.Windows.Forms.Application.DoEvents();

#if DEBUG
                        OdDebug.TieMark("OlTaskItem.CreateInOutlook", 8);
#endif
                        	
                        string publicFolderType = OlFolderAdapter.IsFolderPublic(pID);

                        if (publicFolderType == "Shared Folders")
                        {
                            olItem.UnRead = true;
                            OlFolder fld = (OlFolder)this.Parent;
                            if (fld.SharingFilterOn && fld.SharingFilter.filter.body) { olItem.Body = Resources.BODY_NOT_SHARED; }
                            else if ((String.IsNullOrEmpty(olItem.Body) && !String.IsNullOrEmpty(this.Body)) || CustomFields[OlItem.PropsChanged] == true.ToString())
                            {
                                olItem.Body = this.Body;

#if DEBUG
                                OdDebug.TieMark("OlTaskItem.CreateInOutlook", 9);
#endif
                                		
                            }
                        }
                        else
                        {
                            if (publicFolderType == "Public Folders") { olItem.UnRead = true; }
                            else { olItem.UnRead = this.UnRead; }
                            if ((String.IsNullOrEmpty(olItem.Body) && !String.IsNullOrEmpty(this.Body)) || CustomFields[OlItem.PropsChanged] == true.ToString())
                            {
                                olItem.Body = this.Body;
#if DEBUG
                                OdDebug.TieMark("OlTaskItem.CreateInOutlook", 10);
#endif
                                	
                            }
                        }
                        if (olItem.Subject != this.Subject && this.Sensitivity != OutlookSensitivity.olPrivate)
                        {
                            olItem.Subject = this.Subject;
#if DEBUG
                            OdDebug.TieMark("OlTaskItem.CreateInOutlook", 11);
#endif
                        }

                        if (CustomFields[OlItem.PropsChanged] == true.ToString())
                        {
                            olItem.Importance = (OutlookProvider.OlImportance)Importance;
                            olItem.Categories = GetOlCategories();
                            olItem.Sensitivity = (OutlookProvider.OlSensitivity)Sensitivity;
                            olItem.Complete = Complete;
                            olItem.PercentComplete = PercentComplete;
                            olItem.StartDate = (StartDate.Date == DateTime.MaxValue.Date) ? OlItem.OutlookWrongDate.Date : StartDate;
                            olItem.DueDate = (DueDate.Date == DateTime.MaxValue.Date) ? OlItem.OutlookWrongDate.Date : DueDate;
                            olItem.ReminderSet = ReminderSet;
                            olItem.ReminderTime = (ReminderTime.Date == DateTime.MaxValue.Date) ? OlItem.OutlookWrongDate.Date : ReminderTime;
                            olItem.DateCompleted = (DateCompleted.Date == DateTime.MaxValue.Date) ? OlItem.OutlookWrongDate.Date : DateCompleted;
                            olItem.TotalWork = TotalWork;
                            olItem.ActualWork = ActualWork;
                            olItem.Companies = Companies;
                            olItem.Mileage = Mileage;
                            olItem.Status = (OutlookProvider.OlTaskStatus)Status;
                            olItem.StatusOnCompletionRecipients = StatusOnCompletionRecipients;
                            olItem.StatusUpdateRecipients = StatusUpdateRecipients;
                            olItem.Owner = TaskOwner;
                            olItem.BillingInformation = BillingInformation;
                            System.Threading.Thread.Sleep(TSSystemTimeMonitor.Delay);
                            System.Windows.Forms.Application.DoEvents();
                            //
                            // DelegationState and Ownership can't be settaible
                            // ToAddress and From have to be assigned automatically
                            //
#if DEBUG
                            OdDebug.TieMark("OlTaskItem.CreateInOutlook", 12);
#endif
                        }
                        if (olItem.Recipients.Count == 0 && To.Length > 0)
                        {
                            string[] recipients = To.Split(new string[] { "; " }, StringSplitOptions.RemoveEmptyEntries);
                            Recipient recipient = null;
                            if (recipients != null)
                            {
                                foreach (string name in recipients)
                                {
                                    recipient = olItem.Recipients.Add(name);
                                    recipient.Type = 1;//ol_To
                                }
                            }
#if DEBUG
                            OdDebug.TieMark("OlTaskItem.CreateInOutlook", 13);
#endif
                            
                        }

                        if (olItemAtts != null)
                        {
                            foreach (AttachmentInfo attinfo in olItemAtts)
                            {
                                try
                                {
                                    OdSession.Instance.LockItem(odItem.EntryID, odItem.StoreID, true);
                                    olItem.Attachments.Add(attinfo.Path, attinfo.Type, attinfo.Position, attinfo.DisplayName);
                                }
                                catch (Exception ex)
                                {
                                    TSLogger.LogError("OlTaskItem / CreateInOutlook / Attatchments.Add ( " + attinfo.Path + " , " + attinfo.Type + " , " + attinfo.Position + " , " + attinfo.DisplayName + " ) ", ex);
                                    throw ex;
                                }
                                System.Threading.Thread.Sleep(TSSystemTimeMonitor.Delay);
                                System.Windows.Forms.Application.DoEvents();
#if DEBUG
                                OdDebug.TieMark("OlTaskItem.CreateInOutlook", 14);
#endif
                            }
                            olItemAtts.Clear(); olItemAtts = null;
                            try { Directory.Delete(attpath, true); }
                            catch (Exception) { }
                        }
                        else
                        {
                            int attPos = 1, attType = 1 /*AttachByValue*/, pos = 0;
                            string customInfo = null;
                            //
                            // In this case attachments are taken from the current OlItem itself, so we have to copy them first to the files folder
                            // Set correct position to show it in the "conventional" inline mode
                            //
                            for (int j = 0; j < Attachments.Count; j++)
                            {
                                customInfo = Attachments[j].CustomInfo;
                                if (String.IsNullOrEmpty(customInfo) == false)
                                {
                                    pos = customInfo.IndexOf(';');
                                    if (pos > 0)
                                    {
                                        try { attPos = int.Parse(customInfo.Substring(0, pos)); attPos = (attPos > 0) ? attPos : 1; attType = int.Parse(customInfo.Substring(pos + 1)); }
                                        catch (Exception) { }
                                    }
                                }

                                // Copy attachment from its local path to the Files Path folder
                                string fileNameInFilesPath = Path.Combine(TSSettings.FilesPath, Attachments[j].FileName);
                                string localFilePath = Attachments[j].LocalPath;
                                System.IO.File.Copy(localFilePath, fileNameInFilesPath, true);
                                System.Threading.Thread.Sleep(TSSystemTimeMonitor.Delay);
                                System.Windows.Forms.Application.DoEvents();

                                try
                                {
                                    OdSession.Instance.LockItem(odItem.EntryID, odItem.StoreID, true);
                                    olItem.Attachments.Add(fileNameInFilesPath, attType, attPos, Attachments[j].FileName);
                                }
                                catch (Exception ex)
                                {
                                    try
                                    {
                                        TSLogger.LogError("OlTaskItem / CreateInOutlook / Attatchments.Add ( " + fileNameInFilesPath + " , " + attType + " , " + attPos + " , " + Attachments[j].FileName + " ) ", ex);
                                    }
                                    catch { }
#if DEBUG
                                    OdDebug.TieMark("OlTaskItem.CreateInOutlook", 15);
#endif
                                    throw ex;
                                }
                                System.Threading.Thread.Sleep(TSSystemTimeMonitor.Delay);
                                System.Windows.Forms.Application.DoEvents();

#if DEBUG
                                OdDebug.TieMark("OlTaskItem.CreateInOutlook", 16);
#endif

                                try
                                {
                                    File.Delete(fileNameInFilesPath);
                                }
                                catch (Exception ex)
                                {
                                    TSLogger.LogError("TeamServer.Client.OutlookItems::OlTaskItem::CreateInOutlook - Delete tmp Attachment", ex);
                                }
                                System.Threading.Thread.Sleep(TSSystemTimeMonitor.Delay);
                                System.Windows.Forms.Application.DoEvents();

                                try
                                {
                                    File.Delete(localFilePath);
                                }
                                catch (Exception ex)
                                {
                                    TSLogger.LogError("TeamServer.Client.OutlookItems::OlTaskItem::CreateInOutlook - Delete tmp Attachment", ex);
                                }
                                System.Threading.Thread.Sleep(TSSystemTimeMonitor.Delay);
                                System.Windows.Forms.Application.DoEvents();

                                attPos = 1;
                                attType = 1;
                            }
                        }
                        OdSession.Instance.LockItem(odItem.EntryID, odItem.StoreID, true);
                        olItem.Save();
                        System.Threading.Thread.Sleep(TSSystemTimeMonitor.Delay);
                        System.Windows.Forms.Application.DoEvents();
                        if (temporary == false) { OlItemAdapter.SetOlLastModified(olItem.LastModificationTime, ItemID); }
#if DEBUG
                        OdDebug.TieMark("OlTaskItem.CreateInOutlook", 17);
#endif
                        // CustomFields[OlItem.PropsChanged] == true.ToString() has to be handled after item created
                        OdItem odItem2 = null;
                        try
                        {
                            if (CustomFields[OlItem.PropsChanged] == true.ToString())
                            {
                                odItem2 = OdSession.Instance.GetOdItemFromID(EntryID, StoreID);
                                base.SetProperties(odItem2, null);
                                if (this.Lock(true))
                                {
                                    try { Save(); }
                                    finally { this.Lock(false); }
                                }
#if DEBUG
                                    OdDebug.TieMark("OlTaskItem.CreateInOutlook", 18);
#endif
                                CustomFields.Remove(OlItem.PropsChanged);
                                System.Threading.Thread.Sleep(TSSystemTimeMonitor.Delay);
                                System.Windows.Forms.Application.DoEvents();
                            }
                        }
                        catch (Exception ex)
                        {
                            TSLogger.LogError("TeamServer.Client.OutlookItems.OlTaskRequestItem::CreateInOutlook", ex);
                        }
                        finally { if (odItem2 != null) { OdSession.Dispose(odItem2); odItem2 = null; } }

                        return true;
                    }
                    catch (Exception ex) { TSLogger.LogError("TeamServer.Client.OutlookItems.OlTaskItem::CreateInOutlook", ex); }
                    OdSession.Dispose(olItem); olItem = null;
                }
                if (old_bin != null)
                {
                    OdSession.Instance.LockItem(odItem.EntryID, odItem.StoreID, true);
                    odItem.Bin = old_bin; odItem.Submit();
                }
#if DEBUG
                OdDebug.TieMark("OlTaskItem.CreateInOutlook", 20);
#endif
                System.Threading.Thread.Sleep(TSSystemTimeMonitor.Delay);
                System.Windows.Forms.Application.DoEvents();
                
                throw new Exception("Can not create the Item in Outlook");
            }
            catch (Exception ex)
            {
                TSLogger.LogError("TeamServer.Client.OutlookItems.OlTaskItem::CreateInOutlook", ex);
                if (!temporary)
                {
                    try { OlFolderAdapter.UpdateCreateInOutlookError(this.ItemID, pID, storeID); }
                    catch (Exception ex2)
                    {
                        TSLogger.LogError("TeamServer.Client.OutlookItems.OlMailItem::CreateInOutlook", ex2);
                    }
                    System.Threading.Thread.Sleep(TSSystemTimeMonitor.Delay);
                    System.Windows.Forms.Application.DoEvents();
                }
                return false;
            }
            finally
            {
                if (olItem != null)
                {
                    if (temporary)
                    {
                        olItem.Display(true);
                        try { olItem.Delete(); }
                        catch (Exception) { }
                    }
                }
                OdSession.Dispose(olItem); olItem = null;
                if (odItem != null) { OdSession.Dispose(odItem); odItem = null; }
                if (old_bin != null) { old_bin = null; }
                System.Threading.Thread.Sleep(TSSystemTimeMonitor.Delay);
                System.Windows.Forms.Application.DoEvents();

#if DEBUG
                DateTime dtmDebugEnd = DateTime.Now;
                TimeSpan elapsed_ts = new TimeSpan(dtmDebugEnd.Ticks);
                OdDebug.StopProfile("OlTaskItem.CreateInOutlook", 0);
                TSLogger.LogDebug("(*)\t TeamServer.Client.OutlookItems.OlTaskItem::CreateInOutlook; Elapsed = " + (elapsed_ts - tsStart).ToString());
#endif
            }
        }
        public override bool CheckForDuplicates()
        {
#if DEBUG
            DateTime dtmDebugStart = DateTime.Now;
            TimeSpan tsStart = new TimeSpan(dtmDebugStart.Ticks);
#endif

            MAPIFolder olFolder = null;
            TaskItem olItem = null;
            Items olFilitems = null;
            StringBuilder sqlFilter = new StringBuilder();

            try
            {
                string entryID = null, storeID = null;
                OlFolderAdapter.GetEntryIDAndStoreID(this.Parent.ID, ref entryID, ref storeID);
                System.Threading.Thread.Sleep(TSSystemTimeMonitor.Delay);
                System.Windows.Forms.Application.DoEvents();
                if (TSSettingsEx.LogEnabled)
                {
                    try
                    {
                        TSLogger.LogData("TeamServer.Client.OutlookItems.OlTaskItem::CheckForDuplicates", ItemID.ToString() + ", parentID = " + this.Parent.ID.ToString() + ", EntryID=" + EntryID);
                    }
                    catch { }
                }
                if (String.IsNullOrEmpty(entryID) || String.IsNullOrEmpty(storeID))
                {
                    TSLogger.LogError("TeamServer.Client.OutlookItems.OlTaskItem::CheckForDuplicates", new Exception("Parent Folder EntryID or StoreID are empty"));
                    return false;
                }
                olFolder = OdSession.OlNS.GetFolderFromID(entryID, storeID);
                System.Threading.Thread.Sleep(TSSystemTimeMonitor.Delay);
                System.Windows.Forms.Application.DoEvents();

                string normSubject = NormalizedSubject();
                if (String.IsNullOrEmpty(normSubject) == false) { sqlFilter.Append("[pairs][and][Subject,=,or]").Append(normSubject).Append("[Subject-U,=]").Append(normSubject); }
                if (sqlFilter.Length == 0)
                {
                    if (TSSettingsEx.LogEnabled) { TSLogger.LogData("TeamServer.Client.OutlookItems.OlTaskItem::CheckForDuplicates", "return false (Empty filter)"); }
                    return false;
                }
                if (TSSettingsEx.LogEnabled) { TSLogger.LogDebug("TeamServer.Client.OutlookItems.OlTaskItem::CheckForDuplicates", "Condition =" + sqlFilter); }
                olFilitems = olFolder.Items.Restrict(sqlFilter.ToString());
                System.Threading.Thread.Sleep(TSSystemTimeMonitor.Delay);
                System.Windows.Forms.Application.DoEvents();

                string additionalInfo = "";
                for (int i = 1; i <= olFilitems.Count; i++)
                {
                    try
                    {
                        olItem = (TaskItem)olFilitems[i];
                        System.Threading.Thread.Sleep(TSSystemTimeMonitor.Delay);
                        System.Windows.Forms.Application.DoEvents();
                        if (TSSettingsEx.LogEnabled) { TSLogger.LogData("TeamServer.Client.OutlookItems.OlTaskItem::CheckForDuplicates", "Duplicate #" + i + " of " + olFilitems.Count + "; EntryID=" + olItem.EntryID); }
                        if (olItem.Subject == Subject)
                        {
                            if (TSSettingsEx.LogEnabled) { TSLogger.LogData("TeamServer.Client.OutlookItems.OlTaskItem::CheckForDuplicates item.Subject == subject", "Duplicate #" + i + " of " + olFilitems.Count + "; EntryID=" + olItem.EntryID); }
                            if (OlItemAdapter.GetItemID(olItem.EntryID, storeID) == 0)
                            {
                                System.Threading.Thread.Sleep(TSSystemTimeMonitor.Delay);
                                System.Windows.Forms.Application.DoEvents();
                                if (TSSettingsEx.LogEnabled) { TSLogger.LogData("TeamServer.Client.OutlookItems.OlTaskItem::CheckForDuplicates OlAdapter.GetItemID == 0", "Duplicate #" + i + " of " + olFilitems.Count + "; EntryID=" + olItem.EntryID); }
                                OlItemAdapter.SetEntryIDAndStoreID(ItemID, olItem.EntryID, storeID);
                                EntryID = olItem.EntryID;
                                StoreID = storeID;
                                try
                                {
                                    OdSession.Instance.ImportItem(olItem.EntryID, storeID);
                                }
                                catch (Exception ex)
                                {
                                    TSLogger.LogData("TeamServer.Client.OutlookItems.OlTaskItem::CheckForDuplicates ImportItem", ex.Message);
                                    additionalInfo += " (Exception in ImportItem was catched)";
                                }
                                System.Threading.Thread.Sleep(TSSystemTimeMonitor.Delay);
                                System.Windows.Forms.Application.DoEvents();
                                if (TSSettingsEx.LogEnabled) { TSLogger.LogData("TeamServer.Client.OutlookItems.OlTaskItem::CheckForDuplicates", "return true" + additionalInfo); }
                                return true;
                            }
                            else
                            {
                                if (TSSettingsEx.LogEnabled) { TSLogger.LogData("TeamServer.Client.OutlookItems.OlTaskItem::CheckForDuplicates OlAdapter.GetItemID != 0", "Duplicate #" + i + " of " + olFilitems.Count + "; EntryID=" + olItem.EntryID); }
                            }
                        }
                        OdSession.Dispose(olItem); olItem = null;
                    }
                    catch (Exception ex)
                    {
                        TSLogger.LogError("TeamServer.Client.OutlookItems.OlTaskItem::CheckForDuplicates after restrict", ex);
                        additionalInfo += " (Exception at step #" + i + " of " + olFilitems.Count + ")";
                    }
                }
                if (TSSettingsEx.LogEnabled) { TSLogger.LogData("TeamServer.Client.OutlookItems.OlTaskItem::CheckForDuplicates", "return false (no duplicates found)" + additionalInfo); }
                return false;
            }
            catch (Exception ex)
            {
                TSLogger.LogError("TeamServer.Client.OutlookItems.OlTaskItem::CheckForDuplicates; filter=" + sqlFilter, ex);
                return false;
            }
            finally
            {
                OdSession.Dispose(olItem); olItem = null;
                OdSession.Dispose(olFilitems); olFilitems = null;
                OdSession.Dispose(olFolder); olFolder = null;
                sqlFilter.Length = 0; sqlFilter = null;

#if DEBUG
                DateTime dtmDebugEnd = DateTime.Now;
                TimeSpan elapsed_ts = new TimeSpan(dtmDebugEnd.Ticks);
                TSLogger.LogDebug("(*)\t TeamServer.Client.OutlookItems.OlTaskItem::CheckForDuplicates; Elapsed = " + (elapsed_ts - tsStart).ToString());
#endif
            }
        }
        public OlRecurrencePattern GetRecurrencePattern()
        {
            try
            {
                byte[] serializedPattern = (byte[])GenItem.GetProperty(RecurrencePatternColName);
                if (serializedPattern == null) { return null; }
                using (MemoryStream stream = new MemoryStream(serializedPattern))
                {
                    BinaryFormatter formatter = new BinaryFormatter();
                    formatter.Binder = new OlRecurrencePatternBinder();
                    object pattern = formatter.Deserialize(stream);
                    return (OlRecurrencePattern)pattern; ;
                }
            }
            catch { return null; }
        }
        public override string ToString()
        {
            string text = "";
            if (!String.IsNullOrEmpty(base.ToString())) { text += base.ToString() + "\r\n"; }
            return text;
        }
	}
}
