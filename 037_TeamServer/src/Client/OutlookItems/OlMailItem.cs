/*
 * Extends the shared Outlook item with the fields of a mail message: recipients in three lists,
 * their display names, sender, body format, flags and sent and received times. Constructors that
 * open a stored item call InitializeProperties, which loads the base fields and then the mail
 * fields from GenItem. The constructor taking an Outlook object fills everything through
 * SetProperties instead. SaveProperties writes the base fields first and then the mail fields.
 * CreateInOutlook writes the stored Bin back into an Outlook folder and restores recipients, and
 * DeleteFromOutlook removes the Outlook copy.
 */
using System;
using System.Data;
using OutShare.OlItems.Common;
using TeamServer.Client.SDK;
using TeamServer.Classes;
using TeamServer.Client;
using TeamServer.Logger;
using TeamServer.Configuration;
using TeamServer.Client.OutlookItems.OlData;
using OutlookProvider;
using Exception = System.Exception;

namespace TeamServer.Client.OutlookItems
{
	public class OlMailItem:OlItem
	{
		#region "Constants"

    	public static readonly string classGUID = "6A7E713E-709C-476a-83A6-E8E847CFFDDB";
        /// <summary>
        /// Passed by the Outlook-reading constructor as the class of the new item.
        /// </summary>
        public static readonly int classID = 23;

        /// <summary>
        /// Keys in the GenItem property bag, read by InitializeProperties and written by
        /// SaveProperties.
        /// </summary>
        public static readonly string BccColName = "Bcc";
        public static readonly string BodyFormatColName = "BodyFormat";
        public static readonly string CcColName = "Cc";
        public static readonly string FlagDueByColName = "FlagDueBy";
        public static readonly string FlagIconColName = "FlagIcon";
        public static readonly string FlagRequestColName = "FlagRequest";
        public static readonly string FlagStatusColName = "FlagStatus";
        public static readonly string FlagCompleteTimeColName = "FlagCompleteTime";
        public static readonly string ReceivedTimeColName = "ReceivedTime";
        public static readonly string SenderEmailAddressColName = "SenderEmailAddress";
        public static readonly string SenderEmailTypeColName = "SenderEmailType";
        public static readonly string SenderNameColName = "SenderName";
        public static readonly string SentOnColName = "SentOn";
        public static readonly string ToColName = "ToAddress";
        public static readonly string SentColName = "Sent";
        public static readonly string BodyPreviewColName = "BodyPreview";
        public static readonly string ToDisplayColName = "ToDisplay";
        public static readonly string CcDisplayColName = "CcDisplay";
        public static readonly string BccDisplayColName = "BccDisplay";

		#endregion "Constants"

		#region "Public Properties"

      /// <summary>
      /// These start as "", but InitializeProperties can set any of them to null when a property
      /// read throws.
      /// </summary>
      private string to = "";
      private string cc = "";
      private string bcc = "";
      private string flagRequest = "";
      private string senderEmailAddress = "";
      private string senderEmailType = "";
      private string senderName = "";
      private string bodyPreview = "";
      private string bccDisplay = "";
      private string ccDisplay = "";
      private string toDisplay = "";   
  
      
      private OutlookBodyFormat bodyFormat;

		/// <summary>
		/// Same wrapping rules as Categories. The getter returns an unwrapped copy and leaves the
		/// stored field as it is; a null value from a failed load reads as "" (as Categories).
		/// </summary>
		public string Bcc
		{
			get
			{
                string res = this.bcc ?? "";
                if (res.StartsWith("; "))
                    res = res.Substring(2);
                if (res.EndsWith("; "))
                    res = res.Substring(0, res.Length - 2);
				return res;
			}
			set		
			{
				this.bcc = value;
                if (!String.IsNullOrEmpty(this.bcc))
                {
                    if (!value.StartsWith("; "))
                        this.bcc = "; " + this.bcc;
                    if (!value.EndsWith("; "))
                        this.bcc = this.bcc + "; ";
                }
			}
		}

		public OutlookBodyFormat BodyFormat
		{
			get 
			{
				return this.bodyFormat;
			}
			set 
			{
				this.bodyFormat = value;
			}
		}
		
		/// <summary>
		/// Stored and read with the same "; " wrapping as Bcc.
		/// </summary>
		public string Cc
		{
			get
			{
                string res = this.cc ?? "";
                if (res.StartsWith("; "))
                    res = res.Substring(2);
                if (res.EndsWith("; "))
                    res = res.Substring(0, res.Length - 2);

				return res;
			}
			set		
			{
				this.cc = value;
                if (!String.IsNullOrEmpty(this.cc))
                {
                    if (!value.StartsWith("; "))
                        this.cc = "; " + this.cc;
                    if (!value.EndsWith("; "))
                        this.cc = this.cc + "; ";
                }
			}
		}

        /// <summary>
        /// Holds default(DateTime) until loaded; the load paths use MaxValue.Date as their "not
        /// set" value.
        /// </summary>
        private DateTime flagDueBy;
		public DateTime FlagDueBy
		{
			get 
			{
				return this.flagDueBy;
			}
			set 
			{
				this.flagDueBy = value;
			}
		}

		
		private OutlookFlagIcon flagIcon;
		public OutlookFlagIcon FlagIcon
		{
			get 
			{
				return this.flagIcon;
			}
			set 
			{
				this.flagIcon = value;
			}
		}

		public string FlagRequest
		{
			get 
			{
				return this.flagRequest;
			}
			set 
			{
				this.flagRequest = value;
			}
		}

		private OutlookFlagStatus flagStatus;
		public OutlookFlagStatus FlagStatus
		{
			get 
			{
				return this.flagStatus;
			}
			set 
			{
				this.flagStatus = value;
			}
		}

        private DateTime flagCompleteTime;
		public DateTime FlagCompleteTime
		{
			get 
			{
				return this.flagCompleteTime;
			}
			set 
			{
				this.flagCompleteTime = value;
			}
		}

        private DateTime receivedTime;
		public DateTime ReceivedTime
		{
			get 
			{
				return this.receivedTime;
			}
			set 
			{
				this.receivedTime = value;
			}
		}


		public string SenderEmailAddress
		{
			get 
			{
				return this.senderEmailAddress;
			}
			set 
			{
				this.senderEmailAddress = value;
			}
		}

		public string SenderEmailType
		{
			get 
			{
				return this.senderEmailType;
			}
			set 
			{
				this.senderEmailType = value;
			}
		}

		public string SenderName
		{
			get 
			{
				return this.senderName;
			}
			set 
			{
				this.senderName = value;
			}
		}

         private DateTime sentOn;
		public DateTime SentOn
		{
			get 
			{
				return this.sentOn;
			}
			set 
			{
				this.sentOn = value;
			}
		}

		/// <summary>
		/// Example: setting "a; b" stores "; a; b; " and the getter returns "a; b". CreateInOutlook
		/// splits that on "; " into "a" and "b".
		/// </summary>
		public string To
		{
			get
			{
                string res = this.to ?? "";
                if (res.StartsWith("; "))
                    res = res.Substring(2);
                if (res.EndsWith("; "))
                    res = res.Substring(0, res.Length - 2);

				return res;
			}
			set		
			{
				this.to = value;
                if (!String.IsNullOrEmpty(this.to))
                {
                    if (!value.StartsWith("; "))
                        this.to = "; " + this.to;
                    if (!value.EndsWith("; "))
                        this.to = this.to + "; ";
                }
			}
		}

        private bool sent;
        public bool Sent
		{
			get 
			{
				return this.sent;
			}
			set 
			{
				this.sent = value;
			}
		}

		public string BodyPreview
		{
			get 
			{
				return this.bodyPreview;
			}
			set 
			{
				this.bodyPreview = value;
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
		public string CcDisplay
		{
			get 
			{
				return this.ccDisplay;
			}
			set 
			{
				this.ccDisplay = value;
			}
		}
		public string BccDisplay
		{
			get 
			{
				return this.bccDisplay;
			}
			set 
			{
				this.bccDisplay = value;
			}
		}
		#endregion "Public Properties"
        #region "Construction"


        /// <summary>
        /// Each constructor that opens an existing item loads both the base fields and the mail
        /// fields from GenItem right after the base has run.
        /// </summary>
        protected internal OlMailItem(DataSet ds)
            : base(ds)
        {
            InitializeProperties();
        }

        protected internal OlMailItem(int id)
            : base(id) 
        {
            InitializeProperties();
        }

        protected internal OlMailItem(int id, int revision)
            : base(id, revision) 
        {
            InitializeProperties();
        }

        protected internal OlMailItem(int id, int revision, int classID)
            : base(id, revision, classID)
        {
            InitializeProperties();
        }

        protected internal OlMailItem(TSItemHeader header)
            : base(header) 
        {
            InitializeProperties();
        }

        protected internal OlMailItem(TSItemHeader header, int revision)
            : base(header, revision) 
        {
            InitializeProperties();
        }

        protected internal OlMailItem(TeamServer.Classes.TSItem GenItem)
            : base(GenItem) 
        {
            InitializeProperties();
        }

        /// <summary>
        /// These two construct a new item without loading, so every mail field keeps its
        /// initializer or default.
        /// </summary>
        protected internal OlMailItem(String name, int classID, TSItemHeader header)
            : base(name, classID, header) { }

        protected internal OlMailItem(String name, int classID, int parentID)
            : base(name, classID, parentID) { }

        /// <summary>
        /// The result of SetProperties is ignored here, so an object that is not a MailItem leaves
        /// the mail fields at their defaults.
        /// </summary>
        public OlMailItem(OdItem odItem, object outlookItem, string name, OlFolder parent)
            : base(name, classID, parent) { SetProperties(odItem, outlookItem); }
        #endregion "Construction"

        #region "Public Methods"

        public override void InitializeProperties()
        {
            // Base fields load first; each mail field below then falls back on its own if its read
            // throws.
            base.InitializeProperties();
            try
            {
                this.bcc = Convert.ToString(base.GenItem.GetProperty(BccColName));
            }
            catch
            {
                this.bcc = null;
            }
            try
            {
                this.bodyFormat = (OutlookBodyFormat)Convert.ToInt32(base.GenItem.GetProperty(BodyFormatColName));
            }
            catch
            {
                this.bodyFormat = OutlookBodyFormat.Unspecified;
            }
            try
            {
                this.cc = Convert.ToString(base.GenItem.GetProperty(CcColName));
            }
            catch
            {
                this.cc = null;
            }
            try
            {
                // A null property gives DateTime.MinValue through Convert; only an exception gives
                // MaxValue.Date.
                this.flagDueBy = Convert.ToDateTime(base.GenItem.GetProperty(FlagDueByColName));
            }
            catch
            {
                this.flagDueBy = DateTime.MaxValue.Date;
            }
            try
            {
                this.flagIcon = (OutlookFlagIcon)Convert.ToInt32(base.GenItem.GetProperty(FlagIconColName));
            }
            catch
            {
                this.flagIcon = OutlookFlagIcon.low;
            }
            try
            {
                this.flagRequest = Convert.ToString(base.GenItem.GetProperty(FlagRequestColName));
            }
            catch
            {
                this.flagRequest = null;
            }
            try
            {
                this.flagStatus = (OutlookFlagStatus)Convert.ToInt32(base.GenItem.GetProperty(FlagStatusColName));
            }
            catch
            {
                this.flagStatus = OutlookFlagStatus.Clear;
            }
            try
            {
                this.flagCompleteTime = Convert.ToDateTime(base.GenItem.GetProperty(FlagCompleteTimeColName));
            }
            catch
            {
                this.flagCompleteTime = DateTime.MaxValue.Date;
            }

            try
            {
                this.receivedTime = Convert.ToDateTime(base.GenItem.GetProperty(ReceivedTimeColName));
            }
            catch
            {
                this.receivedTime = DateTime.MaxValue.Date;
            }
            try
            {
                this.senderEmailAddress = Convert.ToString(base.GenItem.GetProperty(SenderEmailAddressColName));
            }
            catch
            {
                this.senderEmailAddress = null;
            }
            try
            {
                this.senderEmailType = Convert.ToString(base.GenItem.GetProperty(SenderEmailTypeColName));
            }
            catch
            {
                this.senderEmailType = null;
            }
            try
            {
                this.senderName = Convert.ToString(base.GenItem.GetProperty(SenderNameColName));
            }
            catch
            {
                this.senderName = null;
            }
            try
            {
                this.sentOn = Convert.ToDateTime(base.GenItem.GetProperty(SentOnColName));
            }
            catch
            {
                this.sentOn = DateTime.MaxValue.Date;
            }
            try
            {
                this.to = Convert.ToString(base.GenItem.GetProperty(ToColName));
            }
            catch
            {
                this.to = null;
            }
            try
            {
                this.sent = Convert.ToBoolean(base.GenItem.GetProperty(SentColName));
            }
            catch
            {
                this.sent = false;
            }
            try
            {
                this.bodyPreview = Convert.ToString(base.GenItem.GetProperty(BodyPreviewColName));
            }
            catch
            {
                this.bodyPreview = null;
            }
            try
            {
                this.toDisplay = Convert.ToString(base.GenItem.GetProperty(ToDisplayColName));
            }
            catch
            {
                this.toDisplay = null;
            }
            try
            {
                this.ccDisplay = Convert.ToString(base.GenItem.GetProperty(CcDisplayColName));
            }
            catch
            {
                this.ccDisplay = null;
            }
            try
            {
                this.bccDisplay = Convert.ToString(base.GenItem.GetProperty(BccDisplayColName));
            }
            catch
            {
                this.bccDisplay = null;
            }
        }

        public override void SaveProperties()
        {
            // The base rethrows on failure, so no mail field is written if a base field fails.
            base.SaveProperties();
            try
            {
                base.GenItem.SetProperty(BccColName, this.bcc == null ? "" : this.bcc);
                // Enums are stored as bytes, matching the Convert.ToInt32 read in
                // InitializeProperties.
                base.GenItem.SetProperty(BodyFormatColName, Convert.ToByte(this.bodyFormat));
                base.GenItem.SetProperty(CcColName, this.cc == null ? "" : this.cc);

                base.GenItem.SetProperty(FlagDueByColName, this.flagDueBy);
                base.GenItem.SetProperty(FlagIconColName, Convert.ToByte(this.flagIcon));
                // Flag request, sender type, sender name and body preview are written as they are,
                // while the other string fields are written as "" when null.
                base.GenItem.SetProperty(FlagRequestColName, this.flagRequest);
                base.GenItem.SetProperty(FlagStatusColName, Convert.ToByte(this.flagStatus));
                base.GenItem.SetProperty(FlagCompleteTimeColName, this.flagCompleteTime);
                base.GenItem.SetProperty(ReceivedTimeColName, this.receivedTime);
                base.GenItem.SetProperty(SenderEmailAddressColName, this.senderEmailAddress == null ? "" : this.senderEmailAddress);
                base.GenItem.SetProperty(SenderEmailTypeColName, this.senderEmailType);
                base.GenItem.SetProperty(SenderNameColName, this.senderName);
                base.GenItem.SetProperty(SentOnColName, this.sentOn);
                base.GenItem.SetProperty(ToColName, this.to == null ? "" : this.to);
                base.GenItem.SetProperty(SentColName, this.sent);
                base.GenItem.SetProperty(BodyPreviewColName, this.bodyPreview);
                base.GenItem.SetProperty(ToDisplayColName, this.toDisplay == null ? "" : this.toDisplay);
                base.GenItem.SetProperty(CcDisplayColName, this.ccDisplay == null ? "" : this.ccDisplay);
                base.GenItem.SetProperty(BccDisplayColName, this.bccDisplay == null ? "" : this.bccDisplay);
            }
            catch (Exception exc)
            {
                try
                {
                    // Logs only when the Debug bit is set in the logger details. A failure while
                    // logging is swallowed, so the original exception is still rethrown.
                    if ((LoggerSettingsClass.LoggerSettings.Details & LogDetailsEnum.Debug) != 0)
                        TSLogger.Logger.Log(DateTime.Now.ToString() + ";TeamServer.Client.OutlookItems::OlMailItem::Save;" + this.Name + ";" + exc.ToString());
                }
                catch { }
                throw exc;
            }
        }

        /// <summary>
        /// Reads the mail from Outlook: the shared item fields, then sender, recipients by type
        /// (1 To, 2 Cc, 3 Bcc), flags and dates.
        /// </summary>
        public override bool SetProperties(OdItem odItem, object outlookItem)
        {
            // Base fields are filled first with no Outlook object; if the cast below fails, false
            // is returned with those already applied.
            base.SetProperties(odItem, null);

            MailItem olItem = outlookItem as MailItem; if (olItem == null) return false;

            ItemType = OutlookItemType.olMailItem;

            // A failed body read is ignored and keeps the previous body.
            try { Body = olItem.Body; }
            catch (Exception) { }

            Importance = (OutlookImportance)olItem.Importance;
            Categories = GetCategories(olItem.Categories);
            Sensitivity = (OutlookSensitivity)olItem.Sensitivity;
            Subject = olItem.Subject;
            // Convert.ToString turns a null field value into "".
            SubjectPrefix = Convert.ToString(olItem.get_Fields(CDOConstants.PR_SUBJECT_PREFIX));
            UnRead = olItem.UnRead;
            OlItemSize = olItem.Size;

            SetAttachments(olItem.Attachments, Parent as OlFolder);
            LastModificationTime = GetDateTimeWithoutMillisecs(olItem.LastModificationTime);
            CreationTime = GetDateTimeWithoutMillisecs(olItem.CreationTime);
            Links = GetLinks(olItem.Links);

            // Index 0 collects To, 1 collects Cc and 2 collects Bcc; the Outlook Recipients
            // collection is 1-based.
            string[] emails = { "", "", "" };
            string[] names = { "", "", "" };
            for (int i = 1; i <= olItem.Recipients.Count; i++)
            {
                Recipient recipient = olItem.Recipients[i];
                // Example: Type 2 goes to index 1 (Cc), while a type outside 1 to 3, such as 0,
                // falls into To.
                int type = (recipient.Type >= 1 && recipient.Type <= 3) ? recipient.Type - 1 : 0;
                // The slots are passed by ref so AddRecipient can update the list for that type.
                AddRecipient(recipient, ref emails[type], ref names[type]);
            }
            // The setters add the "; " wrapping to each non-empty address list.
            To = emails[0]; ToDisplay = names[0];
            Cc = emails[1]; CcDisplay = names[1];
            Bcc = emails[2]; BccDisplay = names[2];

            BodyFormat = (OutlookBodyFormat)olItem.BodyFormat;
            // Outlook's out-of-range date is mapped to MaxValue.Date; unlike the received and sent
            // times, the due date keeps its milliseconds.
            FlagDueBy = (olItem.FlagDueBy == OlItem.OutlookWrongDate) ? DateTime.MaxValue.Date : olItem.FlagDueBy;
            FlagIcon = (OutlookFlagIcon)olItem.FlagIcon;
            FlagRequest = olItem.FlagRequest;
            FlagStatus = (OutlookFlagStatus)olItem.FlagStatus;
            // Outlook gives no completion time of a mail flag here.
            FlagCompleteTime = DateTime.MaxValue.Date;
            // Received and sent times are stripped of milliseconds, as are the creation and
            // modification times above.
            ReceivedTime = (olItem.ReceivedTime == OlItem.OutlookWrongDate) ? DateTime.MaxValue.Date : GetDateTimeWithoutMillisecs(olItem.ReceivedTime);
            SenderEmailAddress = olItem.SenderEmailAddress;
            SenderEmailType = olItem.SenderEmailType;
            SenderName = olItem.SenderName;
            SentOn = (olItem.SentOn == OlItem.OutlookWrongDate) ? DateTime.MaxValue.Date : GetDateTimeWithoutMillisecs(olItem.SentOn);
            Sent = olItem.Sent;
            return true;
        }

        public override void DeleteFromOutlook()
        {
            DeleteFromOutlook(EntryID, StoreID);
        }

        /// <summary>
        /// Static form for callers that have only the Outlook IDs. If the lookup fails it returns
        /// silently; other failures are logged, not thrown.
        /// </summary>
        public new static void DeleteFromOutlook(string EntryID, string StoreID)
        {
            try
            {
                MailItem olItem = null;
                try
                {
                    olItem = (MailItem)OdSession.OlNS.GetItemFromID(EntryID, StoreID);
                }
                catch { return; }
                // A failed lock does not stop the delete.
                try { OdSession.Instance.LockItem(EntryID, StoreID, true); }
                catch { }
                olItem.Delete();
                // Releases the Outlook object after the delete.
                OdSession.Dispose(olItem); olItem = null;
            }
            catch (Exception ex)
            {
                TSLogger.LogError("TeamServer.Client.OutlookItems.OlMailItem::DeleteFromOutlook", ex);
            }
        }

        public override bool CreateInOutlook()
        {
            // The non-temporary form binds the Outlook item to this item's IDs.
            return CreateInOutlook(false);
        }

        /// <summary>
        /// Writes the item's Bin into its parent folder (a temporary item into Deleted Items of the
        /// default store, not bound to this item), then gives the Outlook mail the recipients of
        /// To, Cc and Bcc when it has none.
        /// </summary>
        public override bool CreateInOutlook(bool temporary)
        {
            MailItem olItem = null;
            try
            {
                string entryID = null;
                string storeID = null;
                if (temporary)
                {
                    entryID = OdSession.Instance.DeletedItemsEntryID;
                    storeID = OdSession.Instance.DefaultStoreID;
                }
                else
                    OlFolderAdapter.GetEntryIDAndStoreID(GenericObject.ParentID, ref entryID, ref storeID);
                // Both the target folder and the stored content must exist; either failure is
                // logged and gives false.
                if (String.IsNullOrEmpty(entryID) || String.IsNullOrEmpty(storeID))
                    throw new Exception("Parent EntryID or StoreID is empty");
                if (Bin == null)
                    throw new Exception("Bin does not exist");

                OdItem odItem = null;
                // The existing Outlook copy is reused only when it still sits in the target
                // folder; otherwise a new item is created from Bin.
                if (!temporary && !String.IsNullOrEmpty(EntryID) && !String.IsNullOrEmpty(StoreID))
                {
                    odItem = OdSession.Instance.GetOdItemFromID(EntryID, StoreID);
                    if (odItem != null && (odItem.Folder.EntryID != entryID || odItem.Folder.StoreID != storeID))
                        odItem = null;
                }
                if (odItem != null)
                {
                    // The item is locked before being overwritten in place with Bin.
                    OdSession.Instance.LockItem(odItem.EntryID, odItem.StoreID, true);
                    odItem.Update(Bin);
                }
                else
                {
                    // A new item is built from Bin in the target folder and then submitted.
                    odItem = OdSession.Instance.Folders.Find(null, entryID, storeID).CreateItem(Bin, null);
                    odItem.Submit();
                }
                if (!temporary)
                {
                    // The server mapping and this item both record the IDs of the Outlook copy; a
                    // temporary item leaves them unchanged.
                    OlItemAdapter.SetEntryIDAndStoreID(ItemID, odItem.EntryID, odItem.StoreID);
                    EntryID = odItem.EntryID;
                    StoreID = odItem.StoreID;
                }

                // Reopened through the Outlook namespace so its recipients can be checked and
                // edited.
                olItem = (MailItem)OdSession.OlNS.GetItemFromID(odItem.EntryID, odItem.StoreID);
                // Recipients are added only when the written content carried none, so existing
                // ones are never duplicated.
                if (olItem.Recipients.Count == 0)
                {
                    // The index plus one is the Outlook recipient type: 1 for To, 2 for Cc and 3
                    // for Bcc, the same mapping SetProperties reads.
                    string[] lists = { To, Cc, Bcc };
                    for (int type = 1; type <= 3; type++)
                        foreach (string address in (lists[type - 1] ?? "").Split(new string[] { "; " }, StringSplitOptions.RemoveEmptyEntries))
                            olItem.Recipients.Add(address).Type = type;
                    olItem.Save();
                }
                return true;
            }
            catch (Exception ex)
            {
                TSLogger.LogError("TeamServer.Client.OutlookItems.OlMailItem::CreateInOutlook", ex);
                return false;
            }
            finally
            {
                // The Outlook object is released on success and on failure.
                if (olItem != null)
                    OdSession.Dispose(olItem);
            }
        }

        public override string ToString()
        {
            string res = "";

            // The base gives "Subject: <subject> "; the sender, To and preview parts follow, each
            // on a new line after ", ".
            if (!String.IsNullOrEmpty(base.ToString())) res += base.ToString();

            if (!String.IsNullOrEmpty(this.SenderName))
            {
                // The sender name is preferred, with the address in brackets when both exist; the
                // address alone is used only when there is no name.
                res += ", \r\nFrom: " + this.SenderName;
                if (!String.IsNullOrEmpty(this.SenderEmailAddress))
                    res += " (" + this.SenderEmailAddress + ")";
            }
            else if (!String.IsNullOrEmpty(this.SenderEmailAddress))
                res += ", \r\nFrom: " + this.SenderEmailAddress;

            // The To getter returns the recipients without the stored "; " wrapping.
            if (!String.IsNullOrEmpty(this.To))
                res += ", \r\nTo: " + this.To;

            if (!String.IsNullOrEmpty(this.BodyPreview))
                res += ", \r\nBody Preview: " + this.BodyPreview;

            return res;
        }

        #endregion
    }
}
