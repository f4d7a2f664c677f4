/*
 * Maps an Outlook meeting item to a stored item whose fields are read and written through the base
 * indexer by column name, and writes stored items back into Outlook. SetProperties fills these
 * columns from a live Outlook meeting, and HasChanges uses the same trimmed times and counts to
 * decide whether that copy is stale. CreateInOutlook writes the stored binary through an OdItem,
 * then reopens the item through the Outlook object model to apply body, subject, flags, recipients
 * and attachments, with two passes before it gives up. CheckForDuplicates links this item to a
 * matching meeting already in the parent folder, and DeleteFromOutlook removes the Outlook copy.
 * Recipient columns keep addresses wrapped in "; " separators, which the To, Cc and Bcc getters
 * strip again.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using OutShare.OlItems.Common;
using TeamServer.Classes;
using TeamServer.Client.OutlookItems.OlData;
using TeamServer.Client.OutlookItems.Properties;
using TeamServer.Client.SDK;
using TeamServer.Logger;
using TeamServer.Utils.SystemMonitor;

namespace TeamServer.Client.OutlookItems
{
	public class OlMeetingItem : OlItem
	{
		#region ***  Internal properties names  ***
		/// <summary>
		/// classID is the class ID that the public constructors and the itemID-only constructors
		/// hand to the base class.
		/// </summary>
		public static readonly string classGUID = "6B1A6B6B-500A-4e67-9742-931AEE6CABE7";
		public static readonly int classID = 26;

		/// <summary>
		/// Column names under which the properties below are stored through the base indexer; the
		/// trailing comments give the value type each column is expected to hold.
		/// </summary>
		public static readonly string AllDayEventColName = "AllDayEvent";			// bool
		public static readonly string StartColName = "StartTime";							// DateTime
		public static readonly string EndColName = "EndTime";									// DateTime
		public static readonly string DurationColName = "Duration";						// int
		public static readonly string IsRecurringColName = "IsRecurring";			// bool
		public static readonly string LocationColName = "Location";						// string
		public static readonly string MeetingStatusColName = "MeetingStatus";	// OutlookMeetingStatus

		public static readonly string ReminderSetColName = "ReminderSet";			// bool
		public static readonly string ReminderTimeColName = "ReminderTime";		// DateTime

		#region ***  Flags  ***
		public static readonly string FlagDueByColName = "FlagDueBy";					// DateTime
		public static readonly string FlagRequestColName = "FlagRequest";			// string
		public static readonly string FlagStatusColName = "FlagStatus";				// OutlookFlagStatus
		public static readonly string FlagIconColName = "FlagIcon";						// OutlookFlagIcon
		#endregion

		public static readonly string ReceivedTimeColName = "ReceivedTime";		// DateTime
		public static readonly string SenderNameColName = "SenderName";				// string
		public static readonly string SenderEmailAddressColName = "SenderEmailAddress";						// string
		public static readonly string SenderEmailTypeColName = "SenderEmailType";	// string
		public static readonly string SentColName = "Sent";										// bool
		public static readonly string SentOnColName = "SentOn";								// DateTime
		public static readonly string SubmittedColName = "Submitted";					// bool

		#region ***  Recipients  ***
		/// <summary>
		/// To, Cc and Bcc hold addresses joined and wrapped by "; ", while the Display columns hold
		/// AddRecipient's display text and are never wrapped.
		/// </summary>
		public static readonly string ToColName = "ToAddress";
		public static readonly string CcColName = "Cc";
		public static readonly string BccColName = "Bcc";
		public static readonly string ToDisplayColName = "ToDisplay";
		public static readonly string CcDisplayColName = "CcDisplay";
		public static readonly string BccDisplayColName = "BccDisplay";
		#endregion
		#endregion

		#region ***   Outlook Meeting Properties   ***

		#region ***  internal properties  ***

		/// <summary>
		/// Each property here reads its column through the base indexer and converts the stored
		/// object with Convert, and writes the value back under the same column name.
		/// </summary>
		public bool AllDayEvent
		{
			get { return Convert.ToBoolean(this[AllDayEventColName]); }
			set { this[AllDayEventColName] = value; }
		}

		public DateTime Start
		{
			get { return Convert.ToDateTime(this[StartColName]); }
			set { this[StartColName] = value; }
		}

		public DateTime End
		{
			get { return Convert.ToDateTime(this[EndColName]); }
			set { this[EndColName] = value; }
		}

		public int Duration
		{
			get { return Convert.ToInt32(this[DurationColName]); }
			set { this[DurationColName] = value; }
		}

		public bool IsRecurring
		{
			get { return Convert.ToBoolean(this[IsRecurringColName]); }
			set { this[IsRecurringColName] = value; }
		}

		public string Location
		{
			get { return Convert.ToString(this[LocationColName]); }
			set { this[LocationColName] = value; }
		}

		/// <summary>
		/// Enum values are stored as enums but read back through Convert.ToInt32 and a cast, so a
		/// number with no matching member still comes back as that numeric enum value.
		/// </summary>
		public OutlookMeetingStatus MeetingStatus
		{
			get { return (OutlookMeetingStatus)Convert.ToInt32(this[MeetingStatusColName]); }
			set { this[MeetingStatusColName] = value; }
		}
		
		public bool ReminderSet
		{
			get { return Convert.ToBoolean(this[ReminderSetColName]); }
			set { this[ReminderSetColName] = value; }
		}

		/// <summary>
		/// When Outlook reports OutlookWrongDate, SetProperties stores DateTime.MaxValue.Date here,
		/// and CreateInOutlook maps that marker back; the same holds for FlagDueBy, ReceivedTime
		/// and SentOn.
		/// </summary>
		public DateTime ReminderTime
		{
			get { return Convert.ToDateTime(this[ReminderTimeColName]); }
			set	{ this[ReminderTimeColName] = value; }
		}

		#region ***  Flags  ***
		public DateTime FlagDueBy
		{
			get { return Convert.ToDateTime(this[FlagDueByColName]); }
			set { this[FlagDueByColName] = value; }
		}

		public string FlagRequest
		{
			get { return Convert.ToString(this[FlagRequestColName]); }
			set { this[FlagRequestColName] = value; }
		}

		public OutlookFlagStatus FlagStatus
		{
			get { return (OutlookFlagStatus)Convert.ToInt32(this[FlagStatusColName]); }
			set { this[FlagStatusColName] = value; }
		}

		/// <summary>
		/// FlagIcon is only read from Outlook at OutlookVersion 11 or above; on older versions
		/// SetProperties stores olNoFlagIcon.
		/// </summary>
		public OutlookFlagIcon FlagIcon
		{
			get { return (OutlookFlagIcon)Convert.ToInt32(this[FlagIconColName]); }
			set { this[FlagIconColName] = value; }
		}
		#endregion

		public DateTime ReceivedTime
		{
			get { return Convert.ToDateTime(this[ReceivedTimeColName]); }
			set { this[ReceivedTimeColName] = value; }
		}

		public string SenderName
		{
			get { return Convert.ToString(this[SenderNameColName]); }
			set { this[SenderNameColName] = value; }
		}

		public string SenderEmailAddress
		{
			get { return Convert.ToString(this[SenderEmailAddressColName]); }
			set { this[SenderEmailAddressColName] = value; }
		}

		public string SenderEmailType
		{
			get { return Convert.ToString(this[SenderEmailTypeColName]); }
			set { this[SenderEmailTypeColName] = value; }
		}

		public bool Sent
		{
			get { return Convert.ToBoolean(this[SentColName]); }
			set { this[SentColName] = value; }
		}

		public DateTime SentOn
		{
			get { return Convert.ToDateTime(this[SentOnColName]); }
			set { this[SentOnColName] = value; }
		}

		public bool Submitted
		{
			get { return Convert.ToBoolean(this[SubmittedColName]); }
			set { this[SubmittedColName] = value; }
		}

		#region ***  Recipients  ***
		/// <summary>
		/// The getter strips one leading and one trailing "; ", so a stored "; a@x; b@y; " reads as
		/// "a@x; b@y". The setter wraps any non-empty value: "a@x" is stored as "; a@x; ", and an
		/// already wrapped value is kept as is. Null or empty is stored unchanged.
		/// </summary>
		public string To
		{
			get
			{
				string sTo = Convert.ToString(this[ToColName]);
				if (sTo.StartsWith("; "))
				{
					sTo = sTo.Substring(2);
				}
				if (sTo.EndsWith("; "))
				{
					sTo = sTo.Substring(0, sTo.Length - 2);
				}
				return sTo;
			}
			set
			{
				string sTo = value;
				if (!String.IsNullOrEmpty(sTo))
				{
					if (!sTo.StartsWith("; "))
					{
						sTo = "; " + sTo;
					}
					if (!sTo.EndsWith("; "))
					{
						sTo += "; ";
					}
				}
				this[ToColName] = sTo;
			}
		}

		/// <summary>
		/// Cc follows the same wrap-on-write, strip-on-read rule as To.
		/// </summary>
		public string Cc
		{
			get
			{
				string sCc = Convert.ToString(this[CcColName]);
				if (sCc.StartsWith("; "))
				{
					sCc = sCc.Substring(2);
				}
				if (sCc.EndsWith("; "))
				{
					sCc = sCc.Substring(0, sCc.Length - 2);
				}
				return sCc;
			}
			set
			{
				string sCc = value;
				if (!String.IsNullOrEmpty(sCc))
				{
					if (!sCc.StartsWith("; "))
					{
						sCc = "; " + sCc;
					}
					if (!sCc.EndsWith("; "))
					{
						sCc += "; ";
					}
				}
				this[CcColName] = sCc;
			}
		}
		
		/// <summary>
		/// Bcc follows the same wrap-on-write, strip-on-read rule as To.
		/// </summary>
		public string Bcc
		{
			get
			{
				string sBcc = Convert.ToString(this[BccColName]);
				if (sBcc.StartsWith("; "))
				{
					sBcc = sBcc.Substring(2);
				}
				if (sBcc.EndsWith("; "))
				{
					sBcc = sBcc.Substring(0, sBcc.Length - 2);
				}
				return sBcc;
			}
			set
			{
				string sBcc = value;
				if (!String.IsNullOrEmpty(sBcc))
				{
					if (!value.StartsWith("; "))
					{
						sBcc = "; " + sBcc;
					}
					if (!value.EndsWith("; "))
					{
						sBcc += "; ";
					}
				}
				this[BccColName] = sBcc;
			}
		}

		/// <summary>
		/// Display columns are stored and returned unchanged, with no separator handling.
		/// </summary>
		public string ToDisplay
		{
			get { return Convert.ToString(this[ToDisplayColName]); }
			set { this[ToDisplayColName] = value; }
		}
		
		public string CcDisplay
		{
			get { return Convert.ToString(this[CcDisplayColName]); }
			set { this[CcDisplayColName] = value; }
		}

		public string BccDisplay
		{
			get { return Convert.ToString(this[BccDisplayColName]); }
			set { this[BccDisplayColName] = value; }
		}
		#endregion
		#endregion

		#endregion

		#region ***  Constructors  ***
		/// <summary>
		/// The public constructors create a new item under a parent, given by ID or by folder, and
		/// fill every column from the Outlook meeting right away. The remaining constructors load
		/// or wrap existing stored items and leave the columns as the base class loaded them.
		/// </summary>
		public OlMeetingItem(OdItem odItem, object outlookItem, string name, int parentID) : base(name, classID, parentID)
		{
			SetProperties(odItem, outlookItem);
		}

		public OlMeetingItem(OdItem odItem, object outlookItem, string name, OlFolder parent) : base(name, classID, parent)
		{
			SetProperties(odItem, outlookItem);
		}

		protected internal OlMeetingItem(DataSet ds) : base(ds) { }

		internal OlMeetingItem(int itemID) : base(itemID, -1, classID) { }

		internal OlMeetingItem(int itemID, int revision) : base(itemID, revision, classID) { }

		protected internal OlMeetingItem(int itemID, int revision, int classID) : base(itemID, revision, classID) { }

		protected internal OlMeetingItem(TSItemHeader header) : base(header) { }

		protected internal OlMeetingItem(TSItemHeader header, int revision) : base(header, revision) { }

		protected internal OlMeetingItem(TeamServer.Classes.TSItem GenItem) : base(GenItem) { }

		protected internal OlMeetingItem(string name, int classID, TSItemHeader header) : base(name, classID, header) { }

		protected internal OlMeetingItem(string name, int classID, int parentID) : base(name, classID, parentID) { }
		#endregion

		/// <summary>
		/// Returns false only when the entry IDs match, the Outlook modification time after
		/// GetDateTimeWithoutMillisecs equals the stored one, the read state matches, and the
		/// attachment test finds nothing. If the parent's sync filter excludes attachments, any
		/// stored attachment counts as a change. For example, two stored attachments give true even
		/// when nothing else differs. Without that filter, only a different attachment count
		/// counts.
		/// </summary>
		public override bool HasChanges(OdItem odItem, object outlookItem, OlFolder parent)
		{
			if (odItem.EntryID == this.EntryID)
			{
				OutlookProvider.MeetingItem olMeetingItem = outlookItem as OutlookProvider.MeetingItem;
				if (GetDateTimeWithoutMillisecs(olMeetingItem.LastModificationTime) == this.LastModificationTime
					&& olMeetingItem.UnRead == this.UnRead
					)
				{
					// Check for attachment
					bool SynchFilterOnAttachment = parent.SynchFilterOn && parent.SynchFilter.Attachment;

					if (SynchFilterOnAttachment && this.Attachments.Count > 0)
					{
						return true;
					}
					else if (!SynchFilterOnAttachment && olMeetingItem.Attachments.Count != this.Attachments.Count)
					{
						return true;
					}
					else
					{
						TSLogger.LogDebug("TeamServer.Client.OutlookItems.OlMeetingItem::SetProps", "no changes in " + this.EntryID + " // " + this.ItemID);						
					}
				}
				else
				{
					return true;
				}
			}
			else
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// The base properties are set first. If outlookItem is not a MeetingItem, the method
		/// returns false, leaving the base-set values in place but none of the meeting columns.
		/// </summary>
		public override bool SetProperties(OdItem odItem, object outlookItem)
		{
			base.SetProperties(odItem, outlookItem);

			OutlookProvider.MeetingItem olMeetingItem = outlookItem as OutlookProvider.MeetingItem;
			if (olMeetingItem == null) return false;

			ItemType = OlItem.GetItemType(olMeetingItem.Class);
			
			Body = olMeetingItem.Body;
			Importance = (OutShare.OlItems.Common.OutlookImportance)olMeetingItem.Importance;
			Categories = GetCategories(olMeetingItem.Categories);
			Sensitivity = (OutShare.OlItems.Common.OutlookSensitivity)olMeetingItem.Sensitivity;
			Subject = olMeetingItem.Subject;
			// SubjectPrefix and, further down, the sender address type and address are read as raw
			// MAPI properties through get_Fields with CDO constants, not through typed properties.
			SubjectPrefix = Convert.ToString(olMeetingItem.get_Fields(CDOConstants.PR_SUBJECT_PREFIX));
			UnRead = olMeetingItem.UnRead;
			OlItemSize = olMeetingItem.Size;

			// Parent is passed with "as OlFolder", so SetAttachments receives null when the parent
			// is not an OlFolder.
			SetAttachments(olMeetingItem.Attachments, Parent as OlFolder);

			// Times are trimmed through GetDateTimeWithoutMillisecs so that HasChanges and
			// CheckForDuplicates compare them on the same footing.
			LastModificationTime = GetDateTimeWithoutMillisecs(olMeetingItem.LastModificationTime);
			CreationTime = GetDateTimeWithoutMillisecs(olMeetingItem.CreationTime);

			Links = GetLinks(olMeetingItem.Links);

			#region *** ----------------------  Common Meeting Properties  ---------------------- ***

			// Meeting-specific values come from the NamedProps helpers rather than from properties
			// of the Outlook item itself.
			AllDayEvent = NamedProps.GetMeetingAllDayEvent(olMeetingItem);
			Start = NamedProps.GetMeetingStart(olMeetingItem);
			End = NamedProps.GetMeetingEnd(olMeetingItem);
			Duration = NamedProps.GetMeetingDuration(olMeetingItem);
			IsRecurring = NamedProps.GetMeetingIsRecurring(olMeetingItem);
			Location = NamedProps.GetMeetingLocation(olMeetingItem);
			MeetingStatus = NamedProps.GetMeetingStatus(olMeetingItem);

			ReminderSet = olMeetingItem.ReminderSet;
			// OutlookWrongDate is swapped for DateTime.MaxValue.Date as the stored marker for "no
			// date".
			ReminderTime = (olMeetingItem.ReminderTime == OutlookWrongDate) ? DateTime.MaxValue.Date : olMeetingItem.ReminderTime;
			FlagDueBy = (olMeetingItem.FlagDueBy == OutlookWrongDate) ? DateTime.MaxValue.Date : olMeetingItem.FlagDueBy;
			FlagRequest = olMeetingItem.FlagRequest;
			FlagStatus = (OutShare.OlItems.Common.OutlookFlagStatus)olMeetingItem.FlagStatus;
			// Below OutlookVersion 11 the item's FlagIcon is not read, and olNoFlagIcon is stored
			// instead.
			FlagIcon = (OdSession.Instance.OutlookVersion < 11) ? OutlookFlagIcon.olNoFlagIcon : (OutShare.OlItems.Common.OutlookFlagIcon)olMeetingItem.FlagIcon;

			ReceivedTime = (olMeetingItem.ReceivedTime == OutlookWrongDate) ? DateTime.MaxValue.Date : GetDateTimeWithoutMillisecs(olMeetingItem.ReceivedTime);
			SenderName = olMeetingItem.SenderName;

			SenderEmailType = Convert.ToString(olMeetingItem.get_Fields((int)CDOConstants.CdoPR_SENDER_ADDRTYPE));
			SenderEmailAddress = Convert.ToString(olMeetingItem.get_Fields((int)CDOConstants.CdoPR_SENDER_EMAIL_ADDRESS));

			Sent = olMeetingItem.Sent;
			SentOn = (olMeetingItem.SentOn == OutlookWrongDate) ? DateTime.MaxValue.Date : GetDateTimeWithoutMillisecs(olMeetingItem.SentOn);
			Submitted = olMeetingItem.Submitted;

			// The Recipients collection is 1-based, hence the loop from 1 to Count inclusive.
			// Types 1, 2 and 3 go to the To, Cc and Bcc accumulators, and any other type is
			// skipped.
			string to = "";
			string cc = "";
			string bcc = "";
			string toDisplay = "";
			string ccDisplay = "";
			string bccDisplay = "";
			for (int i = 1; i <= olMeetingItem.Recipients.Count; ++i)
			{
				switch (olMeetingItem.Recipients[i].Type)
				{
					case 1:
						AddRecipient(olMeetingItem.Recipients[i], ref to, ref toDisplay);
						break;
					case 2:
						AddRecipient(olMeetingItem.Recipients[i], ref cc, ref ccDisplay);
						break;
					case 3:
						AddRecipient(olMeetingItem.Recipients[i], ref bcc, ref bccDisplay);
						break;
				}
			}
			// A non-empty list gets a leading "; " here. The To, Cc and Bcc setters then add the
			// trailing "; " if it is missing, which gives the wrapped form the getters expect.
			if (!string.IsNullOrEmpty(to)) to = "; " + to;
			if (!string.IsNullOrEmpty(cc)) cc = "; " + cc;
			if (!string.IsNullOrEmpty(bcc)) bcc = "; " + bcc;

			To = to;
			ToDisplay = toDisplay;
			Cc = cc;
			CcDisplay = ccDisplay;
			Bcc = bcc;
			BccDisplay = bccDisplay;
			#endregion

			return true;
		}

		/// <summary>
		/// Deletes by the entry and store IDs currently stored on this item.
		/// </summary>
		public override void DeleteFromOutlook()
		{
			DeleteFromOutlook(EntryID, StoreID);
		}

		/// <summary>
		/// If the item cannot be fetched, or is not a meeting, the inner catch returns without
		/// logging. The item is then locked and deleted, locked and deleted again, with failures of
		/// the second lock and delete ignored. Any other error, including one from the first
		/// Delete, is only logged, and the caller sees no exception.
		/// </summary>
		public static void DeleteFromOutlook(string EntryID, string StoreID)
		{
			try
			{
				OutlookProvider.MeetingItem olMeetingItem = null;
				try
				{
					olMeetingItem = (OutlookProvider.MeetingItem)OdSession.OlNS.GetItemFromID(EntryID, StoreID);
				}
				catch
				{
					return;
				}

				try
				{
					OdSession.Instance.LockItem(EntryID, StoreID, true);
				}
				catch { }

				olMeetingItem.Delete();

				try
				{
					OdSession.Instance.LockItem(EntryID, StoreID, true);
				}
				catch { }

				try
				{
					olMeetingItem.Delete();
				}
				catch { }

				OdSession.Dispose(olMeetingItem);
				olMeetingItem = null;
			}
			catch (Exception Ex)
			{
				TSLogger.LogError("TeamServer.Client.OutlookItems.OlMeetingItem::DeleteFromOutlook", Ex);
			}
		}

		public override bool CreateInOutlook()
		{
			return CreateInOutlook(false);
		}

		/// <summary>
		/// Writes the stored Bin into Outlook and then applies properties through the object model.
		/// It returns true on success. On failure it logs, records the error for non-temporary
		/// items, and returns false. With temporary set, the item goes to Deleted Items in the
		/// default store, no IDs are recorded, and the finally block shows it modally and deletes
		/// it.
		/// </summary>
		public override bool CreateInOutlook(bool temporary)
		{
			OutlookProvider.MeetingItem olMeetingItem = null;
			OdItem odItem = null;
			byte[] oldBin = null;
			string parentEntryID = null;
			string parentStoreID = null;
			int parentID = 0;

			try
			{
				// parentID is read before anything can fail so that the catch block can pass it to
				// UpdateCreateInOutlookError.
				parentID = this.GenericObject.ParentID;
				if (TeamServer.Configuration.TSSettingsEx.LogEnabled) TSLogger.LogData("TeamServer.Client.OutlookItems.OlMeetingItem::CreateInOutlook", ItemID.ToString() + ", parentID = " + parentID);
				if (temporary)
				{
					parentEntryID = OdSession.Instance.DeletedItemsEntryID;
					parentStoreID = OdSession.Instance.DefaultStoreID;
				}
				else OlFolderAdapter.GetEntryIDAndStoreID(parentID, ref parentEntryID, ref parentStoreID);
				// Each Sleep(TSSystemTimeMonitor.Delay) and DoEvents pair pauses and lets the UI
				// message loop run between Outlook calls; the same pattern repeats through the
				// rest of the file.
				System.Threading.Thread.Sleep(TSSystemTimeMonitor.Delay);
				System.Windows.Forms.Application.DoEvents();

				// Without both parent IDs the target folder cannot be addressed. The throw reaches
				// the outer catch, which logs it again and returns false.
				if (String.IsNullOrEmpty(parentEntryID) || String.IsNullOrEmpty(parentStoreID))
				{
					TSLogger.LogError("TeamServer.Client.OutlookItems.OlMeetingItem::CreateInOutlook", new Exception("Parent Folder EntryID or StoreID are empty"));
					throw new Exception("Parent EntryID or StoreID is empty");
				}

				// Retrieve attachments, save them in temp folder
				List<AttachmentInfo> attachsInfos = null;
				string tmpDir = null;
				// Only for a non-temporary item that already has Outlook IDs and carries the
				// AttachmentsExcludedPropName flag: the current Outlook copy's attachments are
				// saved into a new GUID-named folder under FilesPath, so they can be added back to
				// the rewritten item later.
				if (!temporary && !String.IsNullOrEmpty(this.EntryID) && !String.IsNullOrEmpty(this.StoreID) && Convert.ToBoolean(this.CustomFields[OlItem.AttachmentsExcludedPropName]))
				{
					olMeetingItem = (OutlookProvider.MeetingItem)OdSession.OlNS.GetItemFromID(this.EntryID, this.StoreID);
					System.Threading.Thread.Sleep(TSSystemTimeMonitor.Delay);
					System.Windows.Forms.Application.DoEvents();
					OutlookProvider.Attachments attachs = olMeetingItem.Attachments;
					if (attachs.Count > 0)
					{
						attachsInfos = new List<AttachmentInfo>();
						tmpDir = System.IO.Path.Combine(TeamServer.Configuration.TSSettings.FilesPath, System.Guid.NewGuid().ToString());
						System.IO.Directory.CreateDirectory(tmpDir);
						SaveAttsInList(attachsInfos, attachs, tmpDir);
						System.Threading.Thread.Sleep(TSSystemTimeMonitor.Delay);
						System.Windows.Forms.Application.DoEvents();
					}
					
					// The COM objects are released as soon as the attachments are saved, before
					// the binary is rewritten.
					OdSession.Dispose(attachs);
					attachs = null;

					OdSession.Dispose(olMeetingItem);
					olMeetingItem = null;
				}

				// We create item in the Outlook folder
				if (Bin != null)
				{
					// The existing OdItem is reused only when it still lies in the target folder.
					// If it has moved, or the lookup throws, odItem is reset to null and a new
					// item is created.
					if (!temporary && !String.IsNullOrEmpty(this.EntryID) && !String.IsNullOrEmpty(this.StoreID))
					{
						try
						{
							odItem = OdSession.Instance.GetOdItemFromID(this.EntryID, this.StoreID);
							if (odItem != null)
							{
								if (odItem.Folder.EntryID != parentEntryID || odItem.Folder.StoreID != parentStoreID)
								{
									odItem = null;
								}
							}
						}
						catch (Exception Ex)
						{
							TSLogger.LogError("TeamServer.Client.OutlookItems.OlMeetingItem::CreateInOutlook", Ex);
							odItem = null;
						}
						System.Threading.Thread.Sleep(TSSystemTimeMonitor.Delay);
						System.Windows.Forms.Application.DoEvents();
					}
					
					// oldBin keeps a copy of the binary being replaced so that it can be written
					// back if both property passes fail.
					if (odItem != null)
					{
						OdSession.Instance.LockItem(odItem.EntryID, odItem.StoreID, true);
						oldBin = new byte[odItem.Bin.Length];
						odItem.Bin.CopyTo(oldBin, 0);
						odItem.Bin = this.Bin;
						odItem.Submit();
					}
					else
					{
						// A new item is created from Bin in the target folder when there is no
						// reusable one; in that case oldBin stays null.
						OdFolder f = OdSession.Instance.Folders.Find(null, parentEntryID, parentStoreID);
						odItem = f.CreateItem(Bin, null);
						odItem.Submit();
					}
					System.Threading.Thread.Sleep(TSSystemTimeMonitor.Delay);
					System.Windows.Forms.Application.DoEvents();

					// The new IDs are written both to storage and to this object. The later
					// PropsChanged refresh looks the item up by this.EntryID and this.StoreID.
					if (!temporary)
					{
						OlItemAdapter.SetEntryIDAndStoreID(ItemID, odItem.EntryID, odItem.StoreID);
						this.EntryID = odItem.EntryID;
						this.StoreID = odItem.StoreID;
					}
				}
				else
				{
					// A null Bin leaves nothing to write; the exception goes to the outer catch
					// and the method returns false.
					throw new Exception("Bin does not exist");
				}

				// We try 2 times to set attachments and properties, because we may have problem with locking.
				for (int i = 0; i < 2; ++i)
				{
					// A null item moves on to the next pass. An exception logs, releases the item
					// and moves on. After two failed passes the code below the loop runs.
					try
					{
						olMeetingItem = (OutlookProvider.MeetingItem)OdSession.OlNS.GetItemFromID(odItem.EntryID, odItem.StoreID);
						if (olMeetingItem == null) continue;

						System.Threading.Thread.Sleep(TSSystemTimeMonitor.Delay);
						System.Windows.Forms.Application.DoEvents();

						// The folder type from IsFolderPublic decides the read state and the body.
						// Shared and public folders force UnRead to true. In shared folders whose
						// sharing filter hides the body, the body is replaced by
						// Resources.BODY_NOT_SHARED. Elsewhere the body is copied only when
						// Outlook's body is empty and ours is not, or PropsChanged is set.
						string folderType = OlFolderAdapter.IsFolderPublic(parentID);
						if (folderType == "Shared Folders")
						{
							olMeetingItem.UnRead = true;
							OlFolder parent = (OlFolder)this.Parent;
							if (parent.SharingFilterOn && parent.SharingFilter.filter.body)
							{
								olMeetingItem.Body = Resources.BODY_NOT_SHARED;
							}
							else
							{
								if ((string.IsNullOrEmpty(olMeetingItem.Body) && !string.IsNullOrEmpty(this.Body))
									|| this.CustomFields[OlItem.PropsChanged] == true.ToString()
									)
								{
									olMeetingItem.Body = this.Body;
								}
							}
						}
						else
						{
							if (folderType == "Public Folders")
							{
								olMeetingItem.UnRead = true;
							}
							else
							{
								olMeetingItem.UnRead = UnRead;
							}
							if ((string.IsNullOrEmpty(olMeetingItem.Body) && !string.IsNullOrEmpty(this.Body))
								|| this.CustomFields[OlItem.PropsChanged] == true.ToString()
								)
							{
								olMeetingItem.Body = this.Body;
							}
						}

						// The subject is written only when it differs and the item is not private,
						// so private items keep whatever subject Outlook already has.
						if (olMeetingItem.Subject != Subject
							&& Sensitivity != OutlookSensitivity.olPrivate)
						{
							olMeetingItem.Subject = Subject;
						}

						// PropsChanged is compared to true.ToString(), that is "True". Only then
						// are importance, categories, sensitivity, reminder and flag fields
						// pushed. The MaxValue.Date marker is turned back into OutlookWrongDate,
						// and FlagIcon is written only when OutlookVersion is above 10, matching
						// the read side.
						if (this.CustomFields[OlItem.PropsChanged] == true.ToString())
						{
							olMeetingItem.Importance = (OutlookProvider.OlImportance)Importance;
							olMeetingItem.Categories = GetOlCategories();
							olMeetingItem.Sensitivity = (OutlookProvider.OlSensitivity)Sensitivity;

							olMeetingItem.ReminderSet = ReminderSet;
							olMeetingItem.ReminderTime = (ReminderTime.Date == DateTime.MaxValue.Date) ? OlItem.OutlookWrongDate : ReminderTime;
							olMeetingItem.FlagDueBy = (FlagDueBy.Date == DateTime.MaxValue.Date) ? OlItem.OutlookWrongDate : FlagDueBy;
							olMeetingItem.FlagRequest = FlagRequest;
							olMeetingItem.FlagStatus = (OutlookProvider.OlFlagStatus)FlagStatus;
							if (OdSession.Instance.OutlookVersion > 10)
							{
								olMeetingItem.FlagIcon = (OutlookProvider.OlFlagIcon)FlagIcon;
							}

							System.Threading.Thread.Sleep(TSSystemTimeMonitor.Delay);
							System.Windows.Forms.Application.DoEvents();
						}

						// Recipients are added only when the Outlook item has none. The stored
						// lists are split on "; " with empty entries dropped, so "a@x; b@y"
						// becomes two recipients. Each is typed 1, 2 or 3 for To, Cc or Bcc, as in
						// SetProperties.
						if (olMeetingItem.Recipients.Count == 0 && To.Length + Cc.Length + BccColName.Length > 0)
						{
							string[] toAddrs = To.Split(new string[] { "; " }, StringSplitOptions.RemoveEmptyEntries);
							string[] ccAddrs = Cc.Split(new string[] { "; " }, StringSplitOptions.RemoveEmptyEntries);
							string[] bccAddrs = Bcc.Split(new string[] { "; " }, StringSplitOptions.RemoveEmptyEntries);

							OutlookProvider.Recipient rec = null;
							
							foreach (string s in toAddrs)
							{
								rec = olMeetingItem.Recipients.Add(s);
								rec.Type = 1;
							}
							System.Threading.Thread.Sleep(TSSystemTimeMonitor.Delay);
							System.Windows.Forms.Application.DoEvents();

							foreach (string s in ccAddrs)
							{
								rec = olMeetingItem.Recipients.Add(s);
								rec.Type = 2;
							}
							System.Threading.Thread.Sleep(TSSystemTimeMonitor.Delay);
							System.Windows.Forms.Application.DoEvents();

							foreach (string s in bccAddrs)
							{
								rec = olMeetingItem.Recipients.Add(s);
								rec.Type = 3;
							}
							System.Threading.Thread.Sleep(TSSystemTimeMonitor.Delay);
							System.Windows.Forms.Application.DoEvents();
						}

						// Attachments saved before the rewrite are added back with their saved
						// type, position and display name, locking the item before each add. An
						// add failure is logged and rethrown, which ends this pass. The temporary
						// folder is removed afterwards, ignoring errors.
						if (attachsInfos != null)
						{
							foreach (AttachmentInfo info in attachsInfos)
							{
								try
								{
									OdSession.Instance.LockItem(odItem.EntryID, odItem.StoreID, true);
									olMeetingItem.Attachments.Add(info.Path, info.Type, info.Position, info.DisplayName);
								}
								catch (Exception Ex)
								{
									TSLogger.LogError("OlMeetingItem / CreateInOutlook / Attatchments.Add ( " + info.Path + " , " + info.Type + " , " + info.Position + " , " + info.DisplayName + " ) ", Ex);
									throw Ex;
								}
								System.Threading.Thread.Sleep(TSSystemTimeMonitor.Delay);
								System.Windows.Forms.Application.DoEvents();
							}

							try
							{
								System.IO.Directory.Delete(tmpDir, true);
							}
							catch { }
						}
						else
						{
							// Each stored attachment is copied from LocalPath to FilesPath under
							// its FileName and attached from there. A CustomInfo of the form "a;b"
							// sets posDescription to a (at least 1) and posContent to b. For
							// example, "3;5" gives 3 and 5 and "0;5" gives 1 and 5. Without a
							// semicolon after the first character, or when parsing fails, the
							// values stay at 1, or keep whatever was parsed before the failure.
							int posDescription = 1;
							int posContent = 1;
							int after = 0;
							string customInfo = null;
							for (int j = 0; j < Attachments.Count; ++j)
							{
								customInfo = Attachments[j].CustomInfo;
								if (!String.IsNullOrEmpty(customInfo))
								{
									after = customInfo.IndexOf(';');

									if (after > 0)
									{
										try
										{
											posDescription = int.Parse(customInfo.Substring(0, after));
											posDescription = posDescription > 0 ? posDescription : 1;
											posContent = int.Parse(customInfo.Substring(after + 1));
										}
										catch { }
									}
								}

								string tmpPath = System.IO.Path.Combine(TeamServer.Configuration.TSSettings.FilesPath, Attachments[j].FileName);
								string localPath = Attachments[j].LocalPath;

								System.IO.File.Copy(localPath, tmpPath, true);
								try
								{
									OdSession.Instance.LockItem(odItem.EntryID, odItem.StoreID, true);
									// posContent goes in as the second Add argument and
									// posDescription as the third.
									olMeetingItem.Attachments.Add(tmpPath, posContent, posDescription, Attachments[j].FileName);										
								}
								catch (Exception Ex)
								{
									throw Ex;
								}
								System.Threading.Thread.Sleep(TSSystemTimeMonitor.Delay);
								System.Windows.Forms.Application.DoEvents();

								// Both the temporary copy and the local source file are deleted
								// after attaching. Delete failures are only logged, and the
								// attachment stays added.
								try
								{
									System.IO.File.Delete(tmpPath);
								}
								catch (Exception Ex)
								{
									TSLogger.LogError("TeamServer.Client.OutlookItems::OlMeetingItem::CreateInOutlook - Delete tmp Attachment", Ex);									
								}
								System.Threading.Thread.Sleep(TSSystemTimeMonitor.Delay);
								System.Windows.Forms.Application.DoEvents();

								try
								{
									System.IO.File.Delete(localPath);
								}
								catch (Exception Ex)
								{
									TSLogger.LogError("TeamServer.Client.OutlookItems::OlMeetingItem::CreateInOutlook - Delete tmp Attachment", Ex);									
								}
								System.Threading.Thread.Sleep(TSSystemTimeMonitor.Delay);
								System.Windows.Forms.Application.DoEvents();

								// Use default values
								posDescription = 1;
								posContent = 1;
							}
						}

						// The save happens under a lock. For non-temporary items, Outlook's
						// resulting LastModificationTime is then recorded for the stored item.
						OdSession.Instance.LockItem(odItem.EntryID, odItem.StoreID, true);
						olMeetingItem.Save();

						System.Threading.Thread.Sleep(TSSystemTimeMonitor.Delay);
						System.Windows.Forms.Application.DoEvents();

						if (!temporary)
						{
							OlItemAdapter.SetOlLastModified(olMeetingItem.LastModificationTime, ItemID);
						}

						OdItem refreshedItem = null;
						try
						{
							// When PropsChanged is set, the item is reloaded, base.SetProperties
							// runs with a null Outlook item, and the stored object is saved while
							// the generic-object lock is held. The lock is released in finally.
							// Removing PropsChanged afterwards stops the next call from pushing
							// properties again. Errors in this block are only logged, and the pass
							// still returns true.
							if (this.CustomFields[OlItem.PropsChanged] == true.ToString())
							{
								refreshedItem = OdSession.Instance.GetOdItemFromID(this.EntryID, this.StoreID);
								base.SetProperties(refreshedItem, null);


								if (((TSGenericObject)this).Lock(true))
								{
									try
									{
										((TSGenericObject)this).Save();
									}
									finally
									{
										((TSGenericObject)this).Lock(false);
									}
								}

								this.CustomFields.Remove(OlItem.PropsChanged);
								System.Threading.Thread.Sleep(TSSystemTimeMonitor.Delay);
								System.Windows.Forms.Application.DoEvents();
							}
						}
						catch (Exception Ex)
						{
							TSLogger.LogError("TeamServer.Client.OutlookItems.OlTaskRequestItem::CreateInOutlook", Ex);
						}
						finally
						{
							if (refreshedItem != null)
							{
								OdSession.Dispose(refreshedItem);
								refreshedItem = null;
							}
						}
						return true;
					}
					catch (Exception Ex)
					{
						TSLogger.LogError("TeamServer.Client.OutlookItems.OlMeetingItem::CreateInOutlook", Ex);
						OdSession.Dispose(olMeetingItem);
						olMeetingItem = null;
					}
				}

				// Reached only after both passes fail. If an existing item's binary was replaced,
				// the old binary is written back, and the throw then sends control to the outer
				// catch.
				if (oldBin != null)
				{
					OdSession.Instance.LockItem(odItem.EntryID, odItem.StoreID, true);
					odItem.Bin = oldBin;
					odItem.Submit();
				}
				System.Threading.Thread.Sleep(TSSystemTimeMonitor.Delay);
				System.Windows.Forms.Application.DoEvents();
				
				throw new Exception("Can not create the Item in Outlook");
			}
			catch (Exception Ex)
			{
				TSLogger.LogError("TeamServer.Client.OutlookItems.OlMeetingItem::CreateInOutlook", Ex);

				// For non-temporary items the failure is recorded through
				// UpdateCreateInOutlookError; an error while recording it is only logged.
				if (!temporary)
				{
					try
					{
						OlFolderAdapter.UpdateCreateInOutlookError(ItemID, parentID, parentStoreID);
					}
					catch (Exception ExIns)
					{
						TSLogger.LogError("TeamServer.Client.OutlookItems.OlMeetingItem::CreateInOutlook", ExIns);
					}
				}
				return false;
			}
			finally
			{
				// olMeetingItem is still set here only after a successful pass, because failed
				// passes release it. So in temporary mode the item is shown modally once it has
				// been fully written, and is then deleted, ignoring delete errors.
				if (olMeetingItem != null)
				{
					if (temporary)
					{
						olMeetingItem.Display(true);

						try
						{
							olMeetingItem.Delete();
						}
						catch { }
					}
				}

				OdSession.Dispose(olMeetingItem);
				olMeetingItem = null;

				if (odItem != null)
				{
					OdSession.Dispose(odItem);
					odItem = null;
				}

				if (oldBin != null)
				{
					oldBin = null;
				}

				System.Threading.Thread.Sleep(TSSystemTimeMonitor.Delay);
				System.Windows.Forms.Application.DoEvents();
			}

		}

		/// <summary>
		/// Searches the parent Outlook folder for a meeting that matches this one and is not yet
		/// linked to any stored item. If one is found, it takes over that meeting's IDs, imports it
		/// and returns true. It returns false when the folder IDs are missing, when there is
		/// nothing to filter on, when nothing matches, or on any error.
		/// </summary>
		public override bool CheckForDuplicates()
		{
			OutlookProvider.MAPIFolder olFolder = null;
			OutlookProvider.MeetingItem olMeetingItem = null;			
			OutlookProvider.Items olItems = null;
			StringBuilder condition = new StringBuilder();
			try
			{
				string folderEntryID = null;
				string folderStoreID = null;
				if (TeamServer.Configuration.TSSettingsEx.LogEnabled)
				{
					try
					{
						TSLogger.LogData("TeamServer.Client.OutlookItems.OlMeetingItem::CheckForDuplicates", ItemID.ToString() + ", parentID = " + Parent.ID + ", EntryID=" + EntryID);
					}
					catch { }
				}

				OlFolderAdapter.GetEntryIDAndStoreID(Parent.ID, ref folderEntryID, ref folderStoreID);
				System.Threading.Thread.Sleep(TSSystemTimeMonitor.Delay);
				System.Windows.Forms.Application.DoEvents();

				if (String.IsNullOrEmpty(folderEntryID) || String.IsNullOrEmpty(folderStoreID))
				{
					if (TeamServer.Configuration.TSSettingsEx.LogEnabled)
					{
						TSLogger.LogError("TeamServer.Client.OutlookItems.OlMeetingItem::CheckForDuplicates", new Exception("Parent Folder EntryID or StoreID are empty"));
					}
					return false;
				}

				olFolder = OdSession.OlNS.GetFolderFromID(folderEntryID, folderStoreID);
				System.Threading.Thread.Sleep(TSSystemTimeMonitor.Delay);
				System.Windows.Forms.Application.DoEvents();

				// Sender Email Address

				if (!String.IsNullOrEmpty(Convert.ToString(SenderEmailAddress)))
				{
					condition.Append("[SenderEmailAddress,=,and]'").Append(SenderEmailAddress).Append("'");
				}

				// SentOn
				DateTime tmpSentOn = SentOn;
				// SentOn filters by a two-minute window, skipped when it holds MaxDate or
				// OutlookWrongDate. For example, 10:30:45 gives before 10:29:45 and after
				// 10:31:45, which are written to the minute as "10:29" and "10:31" after the
				// culture's short date.
				if (tmpSentOn.Date != MaxDate && tmpSentOn.Date != OlItem.OutlookWrongDate)
				{
					DateTime after = tmpSentOn.AddMinutes(1);
					DateTime before = tmpSentOn.AddMinutes(-1);
					condition.Append("[SentOn,>,and]'").Append(before.ToShortDateString())
					  .Append(" ").Append(before.Hour.ToString("00"))
					  .Append(":").Append(before.Minute.ToString("00"))
					  .Append("'").Append("[SentOn,<,and]'")
					  .Append(after.ToShortDateString())
					  .Append(" ").Append(after.Hour.ToString("00"))
					  .Append(":").Append(after.Minute.ToString("00"))
					  .Append("'")
					  ;
				}
				System.Threading.Thread.Sleep(TSSystemTimeMonitor.Delay);
				System.Windows.Forms.Application.DoEvents();


				// If all props are empty - no duplicates
				if (condition.Length == 0)
				{
					if (TeamServer.Configuration.TSSettingsEx.LogEnabled)
					{
						TSLogger.LogData("TeamServer.Client.OutlookItems.OlMeetingItem::CheckForDuplicates", "return false (Empty filter)");
					}
					return false;
				}

				// The prefix is inserted only after the emptiness check, so a filter with no
				// conditions is never sent to Restrict.
				condition.Insert(0, "[pairs][and]");

				if (TeamServer.Configuration.TSSettingsEx.LogEnabled)
				{
					TSLogger.LogDebug("TeamServer.Client.OutlookItems.OlMeetingItem::CheckForDuplicates", "Condition =" + condition);
				}

				olItems = olFolder.Items.Restrict(condition.ToString());
				System.Threading.Thread.Sleep(TSSystemTimeMonitor.Delay);
				System.Windows.Forms.Application.DoEvents();

				string s = "";
				// Restrict results are 1-based and may include other item types, so only
				// MeetingItems are checked. A candidate also needs SentOn equal to the second and
				// an identical Subject. The first such meeting whose EntryID maps to no stored
				// item (GetItemID returns 0) is adopted. Others are released, and a per-item error
				// is logged and noted in s without stopping the loop.
				for (int i = 1; i <= olItems.Count; ++i)
				{
					if (olItems[i] is OutlookProvider.MeetingItem)
					{
						try
						{
							olMeetingItem = (OutlookProvider.MeetingItem)olItems[i];
							System.Threading.Thread.Sleep(TSSystemTimeMonitor.Delay);
							System.Windows.Forms.Application.DoEvents();

							if (TeamServer.Configuration.TSSettingsEx.LogEnabled)
							{
								TSLogger.LogData("TeamServer.Client.OutlookItems.OlMeetingItem::CheckForDuplicates", "Duplicate #"
									+ i + " of " + olItems.Count + "; EntryID=" + olMeetingItem.EntryID);
							}

							if (GetDateTimeWithoutMillisecs(olMeetingItem.SentOn) == this.SentOn
								&& olMeetingItem.Subject == Subject)
							{
								if (TeamServer.Configuration.TSSettingsEx.LogEnabled)
								{
									TSLogger.LogData("TeamServer.Client.OutlookItems.OlMeetingItem::CheckForDuplicates item.Subject == subject", "Duplicate #"
										+ i + " of " + olItems.Count + "; EntryID=" + olMeetingItem.EntryID);
								}

								if (OlItemAdapter.GetItemID(olMeetingItem.EntryID, folderStoreID) == 0)
								{
									System.Threading.Thread.Sleep(TSSystemTimeMonitor.Delay);
									System.Windows.Forms.Application.DoEvents();

									if (TeamServer.Configuration.TSSettingsEx.LogEnabled)
									{
										TSLogger.LogData("TeamServer.Client.OutlookItems.OlMeetingItem::CheckForDuplicates OlAdapter.GetItemID OlAdapter.GetItemID == 0", "Duplicate #"
											+ i + " of " + olItems.Count + "; EntryID=" + olMeetingItem.EntryID);
									}

									// The link is written to storage and to this object before the
									// import. An import failure is logged and noted, but the
									// method still returns true.
									OlItemAdapter.SetEntryIDAndStoreID(this.ItemID, olMeetingItem.EntryID, folderStoreID);
									this.EntryID = olMeetingItem.EntryID;
									this.StoreID = folderStoreID;
									try
									{
										OdSession.Instance.ImportItem(olMeetingItem.EntryID, folderStoreID);
									}
									catch (Exception ExImport)
									{
										TSLogger.LogError("TeamServer.Client.OutlookItems.OlMeetingItem::CheckForDuplicates ImportItem", ExImport);
										s += " (Exception in ImportItem was catched)";
									}
									System.Threading.Thread.Sleep(TSSystemTimeMonitor.Delay);
									System.Windows.Forms.Application.DoEvents();

									if (TeamServer.Configuration.TSSettingsEx.LogEnabled)
									{
										TSLogger.LogData("TeamServer.Client.OutlookItems.OlMeetingItem::CheckForDuplicates", "return true" + s);
									}
									return true;
								}
								else
								{
									if (TeamServer.Configuration.TSSettingsEx.LogEnabled)
									{
										TSLogger.LogData("TeamServer.Client.OutlookItems.OlMeetingItem::CheckForDuplicates OlAdapter.GetItemID OlAdapter.GetItemID != 0", "Duplicate #"
											+ i + " of " + olItems.Count + "; EntryID=" + olMeetingItem.EntryID);
									}
								}
							}

							OdSession.Dispose(olMeetingItem);
							olMeetingItem = null;
						}
						catch (Exception ExItem)
						{
							TSLogger.LogData("TeamServer.Client.OutlookItems.OlMeetingItem::CheckForDuplicates after Restrict", ExItem.Message);
							s += " (Exception at step #" + i + " of " + olItems.Count + ")";
						}
					}
				}

				if (TeamServer.Configuration.TSSettingsEx.LogEnabled)
				{
					TSLogger.LogData("TeamServer.Client.OutlookItems.OlMeetingItem::CheckForDuplicates", "return false (no duplicates found)" + s);
				}
			}
			catch (Exception Ex)
			{
				TSLogger.LogError("TeamServer.Client.OutlookItems.OlMeetingItem::CheckForDuplicates; filter=" + condition, Ex);
				return false;
			}
			finally
			{
				OdSession.Dispose(olMeetingItem);
				olMeetingItem = null;

				OdSession.Dispose(olItems);
				olItems = null;

				OdSession.Dispose(olFolder);
				olFolder = null;

				condition.Length = 0;
				condition = null;
			}
			return false;
		}

		/// <summary>
		/// Appends sender email, sender name and To, with To in its unwrapped getter form, only
		/// when they are non-empty. ReceivedTime is always appended, so an item without a received
		/// time shows the DateTime.MaxValue.Date marker.
		/// </summary>
		public override string ToString()
		{
			string ret = "";
			if (!String.IsNullOrEmpty(base.ToString()))
			{
				ret += base.ToString();
			}
			if (!String.IsNullOrEmpty(this.SenderEmailAddress))
			{
				ret += "\r\nSender Email: " + this.SenderEmailAddress;
			}
			if (!String.IsNullOrEmpty(this.SenderName))
			{
				ret += "\r\nSender Name: " + this.SenderName;
			}
			if (!String.IsNullOrEmpty(this.To))
			{
				ret += "\r\nTo: " + this.To + "\r\n";
			}
			ret += "\r\nReceived: " + ReceivedTime.ToString();

			return ret;
		}

	}
}
