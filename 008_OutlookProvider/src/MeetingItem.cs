/*
 * Exposes a meeting item from a COM mail object model through this provider's own types by holding
 * one MOM.MeetingItem and forwarding every property and method to it. Enum values cross between
 * the provider's Ol* enums and the MOM ones by explicit casts. Folders, recipients and the parent
 * are passed through NameSpace.WrapObject and cast, collections such as Attachments get a new
 * wrapper built from the raw object, and Forward, Reply and ReplyAll wrap their results in new
 * MeetingItem instances.
 */
using System;

namespace OutlookProvider
{
	public class MeetingItem : BaseItem
	{
		bool disposed;
		/// <summary>
		/// The wrapped object that every member reads from and writes to; it is set by the
		/// constructor or by the momObject setter.
		/// </summary>
		MOM.MeetingItem momMeetingItem;

		#region Implementation of BaseItem

		/// <summary>
		/// Lets BaseItem reach the wrapped object without knowing its type; the setter's cast
		/// throws InvalidCastException for anything that is not a MOM.MeetingItem, while null
		/// passes the cast.
		/// </summary>
		protected override object momObject
		{
			get { return momMeetingItem; }
			set { momMeetingItem = (MOM.MeetingItem)value; }
		}

		#endregion

		/// <summary>
		/// Internal, so only provider code wraps raw objects. A non-null obj of another type fails
		/// the cast with InvalidCastException; a null obj is stored, and later member calls then
		/// throw NullReferenceException.
		/// </summary>
		internal MeetingItem (object obj)
		{
			momMeetingItem = (MOM.MeetingItem) obj;
		}

		#region Properties

		public string BillingInformation
		{
			get { return momMeetingItem.BillingInformation; }
			set { momMeetingItem.BillingInformation = value; }
		}

		public override string Body
		{
			get { return momMeetingItem.Body; }
			set { momMeetingItem.Body = value; }
		}

		public string Categories
		{
			get { return momMeetingItem.Categories; }
			set { momMeetingItem.Categories = value; }
		}

		public string Companies
		{
			get { return momMeetingItem.Companies; }
			set { momMeetingItem.Companies = value; }
		}

		public OlImportance Importance
		{
			get { return (OlImportance)momMeetingItem.Importance; }
			// Both directions cast explicitly between this layer's OlImportance and the object
			// model enum; both must be kept if the enum type changes.
			set { MOM.OlImportance o = (MOM.OlImportance)value; momMeetingItem.Importance = o; }
		}

		public string MessageClass
		{
			get { return momMeetingItem.MessageClass; }
			set { momMeetingItem.MessageClass = value; }
		}

		public string Mileage
		{
			get { return momMeetingItem.Mileage; }
			set { momMeetingItem.Mileage = value; }
		}

		public bool NoAging
		{
			get { return momMeetingItem.NoAging; }
			set { momMeetingItem.NoAging = value; }
		}

		public OlSensitivity Sensitivity
		{
			// An explicit enum cast keeps the numeric value rather than the name, so a provider
			// value of 2 becomes the MOM member whose value is 2; the two enums must keep matching
			// numbers.
			get { return (OlSensitivity)momMeetingItem.Sensitivity; }
			set { MOM.OlSensitivity o = (MOM.OlSensitivity)value; momMeetingItem.Sensitivity = o; }
		}

		public override string Subject
		{
			get { return momMeetingItem.Subject; }
			set { momMeetingItem.Subject = value; }
		}

		public bool UnRead
		{
			get { return momMeetingItem.UnRead; }
			set { momMeetingItem.UnRead = value; }
		}

		public bool AutoForwarded
		{
			get { return momMeetingItem.AutoForwarded; }
			set { momMeetingItem.AutoForwarded = value; }
		}

		public DateTime DeferredDeliveryTime
		{
			get { return momMeetingItem.DeferredDeliveryTime; }
			set { momMeetingItem.DeferredDeliveryTime = value; }
		}

		public bool DeleteAfterSubmit
		{
			get { return momMeetingItem.DeleteAfterSubmit; }
			set { momMeetingItem.DeleteAfterSubmit = value; }
		}

		public DateTime ExpiryTime
		{
			get { return momMeetingItem.ExpiryTime; }
			set { momMeetingItem.ExpiryTime = value; }
		}

		public DateTime FlagDueBy
		{
			get { return momMeetingItem.FlagDueBy; }
			set { momMeetingItem.FlagDueBy = value; }
		}

		public string FlagRequest
		{
			get { return momMeetingItem.FlagRequest; }
			set { momMeetingItem.FlagRequest = value; }
		}

		public OlFlagStatus FlagStatus
		{
			get { return (OlFlagStatus)momMeetingItem.FlagStatus; }
			set { MOM.OlFlagStatus o = (MOM.OlFlagStatus)value; momMeetingItem.FlagStatus = o; }
		}

		public bool OriginatorDeliveryReportRequested
		{
			get { return momMeetingItem.OriginatorDeliveryReportRequested; }
			set { momMeetingItem.OriginatorDeliveryReportRequested = value; }
		}

		public DateTime ReceivedTime
		{
			get { return momMeetingItem.ReceivedTime; }
			set { momMeetingItem.ReceivedTime = value; }
		}

		public bool ReminderSet
		{
			get { return momMeetingItem.ReminderSet; }
			set { momMeetingItem.ReminderSet = value; }
		}

		public DateTime ReminderTime
		{
			get { return momMeetingItem.ReminderTime; }
			set { momMeetingItem.ReminderTime = value; }
		}

		public MAPIFolder SaveSentMessageFolder
		{
			// The raw folder goes through NameSpace.WrapObject, and the cast to MAPIFolder throws
			// InvalidCastException if the wrapped result is some other type.
			get { return (OutlookProvider.MAPIFolder)NameSpace.WrapObject(momMeetingItem.get_SaveSentMessageFolder()); }
			set
			{
				// The underlying COM folder is handed to the object model as a plain object. The local is
				// cleared right after the call, so this method keeps no reference to it.
				object o = value != null ? value.momMAPIFolder : null;
				momMeetingItem.set_SaveSentMessageFolder(o);
				o = null;
			}
		}

		public OlRemoteStatus MarkForDownload
		{
			get { return (OlRemoteStatus)momMeetingItem.MarkForDownload; }
			set { MOM.OlRemoteStatus o = (MOM.OlRemoteStatus)value; momMeetingItem.MarkForDownload = o; }
		}

		public OlFlagIcon FlagIcon
		{
			get { return (OlFlagIcon)momMeetingItem.FlagIcon; }
			set { MOM.OlFlagIcon o = (MOM.OlFlagIcon)value; momMeetingItem.FlagIcon = o; }
		}

		public OlObjectClass Class
		{
			get { return (OlObjectClass)momMeetingItem.Class; }
		}

		public int Size
		{
			get { return momMeetingItem.Size; }
		}

		public object Parent
		{
			// Passed through NameSpace.WrapObject but typed as object, so callers must check which
			// wrapper they received.
			get { return NameSpace.WrapObject(momMeetingItem.Parent); }
		}

		public Attachments Attachments
		{
			// Each read builds a new Attachments wrapper, so two reads give two distinct instances
			// over the same underlying collection.
			get { return new Attachments(momMeetingItem.Attachments); }
		}

		public string ConversationIndex
		{
			get
			{
				return momMeetingItem.ConversationIndex; 
			}
		}

		public string ConversationTopic
		{
			get { return momMeetingItem.ConversationTopic; }
		}

		public override DateTime CreationTime
		{
			get { return momMeetingItem.CreationTime; }
		}

		public string EntryID
		{
			get { return momMeetingItem.EntryID; }
		}

		public object GetInspector
		{
			// Returned unwrapped, so callers get the object model's own value, not a provider
			// type.
			get { return momMeetingItem.GetInspector; }
		}

		public override DateTime LastModificationTime
		{
			get { return momMeetingItem.LastModificationTime; }
		}

		public object MAPIOBJECT
		{
			// Also returned raw, with no provider wrapper.
			get { return momMeetingItem.MAPIOBJECT; }
		}

		public long OutlookInternalVersion
		{
			get { return momMeetingItem.OutlookInternalVersion; }
		}

		public string OutlookVersion
		{
			get { return momMeetingItem.OutlookVersion; }
		}

		public bool Saved
		{
			get { return momMeetingItem.Saved; }
		}

		public UserProperties UserProperties
		{
			get { return new UserProperties(momMeetingItem.UserProperties); }
		}

		public Recipients Recipients
		{
			// Unlike Attachments, this goes through NameSpace.WrapObject and a cast instead of a
			// direct constructor.
			get { return (OutlookProvider.Recipients)NameSpace.WrapObject(momMeetingItem.Recipients); }
		}

		public Recipients ReplyRecipients
		{
			get { return (OutlookProvider.Recipients)NameSpace.WrapObject(momMeetingItem.ReplyRecipients); }
		}

		public bool Sent
		{
			get { return momMeetingItem.Sent; }
		}

		public DateTime SentOn
		{
			get { return momMeetingItem.SentOn; }
		}

		public bool Submitted
		{
			get { return momMeetingItem.Submitted; }
		}

		public Links Links
		{
			get { return new Links(momMeetingItem.Links); }
		}

		public ItemProperties ItemProperties
		{
			get { return new ItemProperties(momMeetingItem.ItemProperties); }
		}

		public bool IsConflict
		{
			get { return momMeetingItem.IsConflict; }
		}

		public string MeetingWorkspaceURL
		{
			get { return momMeetingItem.MeetingWorkspaceURL; }
		}

		public bool AutoResolvedWinner
		{
			get { return momMeetingItem.AutoResolvedWinner; }
		}

		public string SenderEmailAddress
		{
			get { return momMeetingItem.SenderEmailAddress; }
		}

		public string SenderEmailType
		{
			get { return momMeetingItem.SenderEmailType; }
		}

		public string SenderName
		{
			get { return momMeetingItem.SenderName; }
		}

		#endregion

		#region Methods

		/// <summary>
		/// The save mode is converted by numeric value to the MOM enum and passed to the underlying
		/// doClose.
		/// </summary>
		public void Close(OlInspectorClose SaveMode)
		{
			MOM.OlInspectorClose i = (MOM.OlInspectorClose)SaveMode;
			momMeetingItem.doClose(i);
		}

		public void Delete()
		{
			momMeetingItem.Delete();
		}

		public void Display(Object Modal)
		{
			momMeetingItem.Display(Modal);
		}

		public void PrintOut()
		{
			momMeetingItem.PrintOut();
		}

		public override void Save()
		{
			momMeetingItem.Save();
		}

		public override void SaveAs(string Path, object varType)
		{
			momMeetingItem.SaveAs(Path, varType);
		}

		public void Send()
		{
			momMeetingItem.Send();
		}

		public void ShowCategoriesDialog()
		{
			momMeetingItem.ShowCategoriesDialog();
		}

		/// <summary>
		/// The copy comes back as the raw object model item, not wrapped in a MeetingItem.
		/// </summary>
		public object Copy()
		{
			return momMeetingItem.Copy();
		}

		/// <summary>
		/// DestFldr is dereferenced for its momMAPIFolder, so a null folder throws
		/// NullReferenceException before the move is tried; the moved item is returned unwrapped.
		/// </summary>
		public object Move(MAPIFolder DestFldr)
		{
			return momMeetingItem.Move(DestFldr.momMAPIFolder);
		}

		/// <summary>
		/// The forwarded item is wrapped in a fresh MeetingItem, so its cast fails with
		/// InvalidCastException if the underlying call returns some other item type.
		/// </summary>
		public MeetingItem Forward()
		{
			return new MeetingItem(momMeetingItem.Forward());
		}

		/// <summary>
		/// AddToCalendar is passed through unchanged, and the result is wrapped in a new
		/// AppointmentItem.
		/// </summary>
		public AppointmentItem GetAssociatedAppointment(bool AddToCalendar)
		{
			return new AppointmentItem(momMeetingItem.GetAssociatedAppointment(AddToCalendar));
		}

		public MeetingItem Reply()
		{
			// Like Forward, each call gives a new wrapper around the returned item.
			return new MeetingItem(momMeetingItem.Reply());
		}

		public MeetingItem ReplyAll()
		{
			return new MeetingItem(momMeetingItem.ReplyAll());
		}

		#endregion

		#region Implementation of _MeetingItem

		/// <summary>
		/// PropTag goes straight to the object model, and the value comes back as an untyped
		/// object.
		/// </summary>
		public override object get_Fields(int PropTag)
		{
			return momMeetingItem.get_Fields(PropTag);
		}

		public override void set_Fields(int PropTag, object Value)
		{
			momMeetingItem.set_Fields(PropTag, Value);
		}

		/// <summary>
		/// Forwards GUID and ID to the object model's GetIDsFromName and returns its integer result
		/// unchanged.
		/// </summary>
		public override int GetIDsFromNames(string GUID, object ID)
		{
			return momMeetingItem.GetIDsFromName(GUID, ID);
		}
		#endregion
	}
}
