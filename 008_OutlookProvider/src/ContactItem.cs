/*
 * Wraps one contact object from the MOM namespace and exposes its fields and actions through the
 * BaseItem hierarchy. The constructor stores the incoming object in momContactItem. Every property
 * and method afterwards casts that field to the MOM._ContactItem interface and forwards the call,
 * so nothing is cached here and each read or write reaches the wrapped object directly. Enumerated
 * fields are converted by numeric cast between the OutlookProvider and MOM enum types, in both
 * directions. Members that return collections build a new wrapper around the result on every call,
 * while Copy and Move hand back the raw result unwrapped.
 */
using System;
using Microsoft.Win32;

namespace OutlookProvider
{
	/// <summary>
	/// Overrides of BaseItem members let code that holds only a BaseItem reach this contact:
	/// Subject, Body, the two timestamps, Save, SaveAs, the field accessors and momObject. All
	/// other members are visible only through the ContactItem type.
	/// </summary>
	public class ContactItem:OutlookProvider.BaseItem
	{
		/// <summary>
		/// Internal, so instances are built only inside this assembly. The cast throws
		/// InvalidCastException if obj is not a MOM.ContactItem. A null obj casts without error and
		/// leaves momContactItem null, so the first member call afterwards throws
		/// NullReferenceException.
		/// </summary>
		internal ContactItem(object obj) : base()
		{
			momContactItem =(MOM.ContactItem)obj;
		}
		private bool disposed = false;

		/// <summary>
		/// The only state the members below use; each of them reads this field anew, so replacing
		/// it through momObject redirects every later call to the new object.
		/// </summary>
		private MOM.ContactItem momContactItem;
		/// <summary>
		/// Lets BaseItem read and replace the wrapped object without knowing its type. The setter
		/// applies the same cast as the constructor, so assigning anything other than a
		/// MOM.ContactItem or null throws InvalidCastException and leaves the previous object in
		/// place.
		/// </summary>
		protected override object momObject
        {
			get { return momContactItem; }
			set { momContactItem = (MOM.ContactItem)value; }
		}
		/// <summary>
		/// Properties of this shape cast momContactItem to MOM._ContactItem and forward the get or
		/// set unchanged; values pass straight through with no checks or conversion in this class.
		/// </summary>
		public override System.String Subject
		{
			get { return ((MOM._ContactItem)momContactItem).Subject; }
			set { ((MOM._ContactItem)momContactItem).Subject = value; }
		}
		public System.String BillingInformation
		{
			get { return ((MOM._ContactItem)momContactItem).BillingInformation; }
			set { ((MOM._ContactItem)momContactItem).BillingInformation = value; }
		}
		public override System.String Body
		{
			get { return ((MOM._ContactItem)momContactItem).Body; }
			set { ((MOM._ContactItem)momContactItem).Body = value; }
		}
		/// <summary>
		/// Passed through as a single string; no splitting or joining of category entries happens
		/// here.
		/// </summary>
		public System.String Categories
		{
			get { return ((MOM._ContactItem)momContactItem).Categories; }
			set { ((MOM._ContactItem)momContactItem).Categories = value; }
		}
		public System.String Companies
		{
			get { return ((MOM._ContactItem)momContactItem).Companies; }
			set { ((MOM._ContactItem)momContactItem).Companies = value; }
		}
		/// <summary>
		/// Enum properties convert by plain numeric cast, so a value keeps its underlying number
		/// when it moves between the two enum types. C# enum casts do no range check, so a number
		/// missing from the target enum still passes through and is left for the wrapped object to
		/// accept or reject. The setter converts into filler first, then assigns.
		/// </summary>
		public OutlookProvider.OlImportance Importance
		{
			get
			{ return (OlImportance) ((MOM._ContactItem)momContactItem).Importance; }
			set
			{ MOM.OlImportance filler = (MOM.OlImportance) value; ((MOM._ContactItem)momContactItem).Importance = filler; }
		}
		public System.Boolean NoAging
		{
			get { return ((MOM._ContactItem)momContactItem).NoAging; }
			set { ((MOM._ContactItem)momContactItem).NoAging = value; }
		}
		public System.String MessageClass
		{
			get { return ((MOM._ContactItem)momContactItem).MessageClass; }
			set { ((MOM._ContactItem)momContactItem).MessageClass = value; }
		}
		public System.String Mileage
		{
			get { return ((MOM._ContactItem)momContactItem).Mileage; }
			set { ((MOM._ContactItem)momContactItem).Mileage = value; }
		}
		public System.Boolean UnRead
		{
			get { return ((MOM._ContactItem)momContactItem).UnRead; }
			set { ((MOM._ContactItem)momContactItem).UnRead = value; }
		}
		/// <summary>
		/// Uses the same numeric cast in both directions as Importance.
		/// </summary>
		public OutlookProvider.OlSensitivity Sensitivity
		{
			get
			{ return (OlSensitivity) ((MOM._ContactItem)momContactItem).Sensitivity; }
			set
			{ MOM.OlSensitivity filler = (MOM.OlSensitivity) value; ((MOM._ContactItem)momContactItem).Sensitivity = filler; }
		}
		public System.String Account
		{
			get { return ((MOM._ContactItem)momContactItem).Account; }
			set { ((MOM._ContactItem)momContactItem).Account = value; }
		}
		/// <summary>
		/// DateTime values are handed over unchanged; no time zone or Kind conversion is applied in
		/// this class. Birthday below behaves the same way.
		/// </summary>
		public System.DateTime Anniversary
		{
			get { return ((MOM._ContactItem)momContactItem).Anniversary; }
			set { ((MOM._ContactItem)momContactItem).Anniversary = value; }
		}
		public System.String AssistantName
		{
			get { return ((MOM._ContactItem)momContactItem).AssistantName; }
			set { ((MOM._ContactItem)momContactItem).AssistantName = value; }
		}
		public System.String AssistantTelephoneNumber
		{
			get { return ((MOM._ContactItem)momContactItem).AssistantTelephoneNumber; }
			set { ((MOM._ContactItem)momContactItem).AssistantTelephoneNumber = value; }
		}
		public System.DateTime Birthday
		{
			get { return ((MOM._ContactItem)momContactItem).Birthday; }
			set { ((MOM._ContactItem)momContactItem).Birthday = value; }
		}
		public System.String Business2TelephoneNumber
		{
			get { return ((MOM._ContactItem)momContactItem).Business2TelephoneNumber; }
			set { ((MOM._ContactItem)momContactItem).Business2TelephoneNumber = value; }
		}
		public System.String BusinessAddress
		{
			get { return ((MOM._ContactItem)momContactItem).BusinessAddress; }
			set { ((MOM._ContactItem)momContactItem).BusinessAddress = value; }
		}
		public System.String BusinessAddressCity
		{
			get { return ((MOM._ContactItem)momContactItem).BusinessAddressCity; }
			set { ((MOM._ContactItem)momContactItem).BusinessAddressCity = value; }
		}
		public System.String BusinessAddressCountry
		{
			get { return ((MOM._ContactItem)momContactItem).BusinessAddressCountry; }
			set { ((MOM._ContactItem)momContactItem).BusinessAddressCountry = value; }
		}
		public System.String BusinessAddressPostalCode
		{
			get { return ((MOM._ContactItem)momContactItem).BusinessAddressPostalCode; }
			set { ((MOM._ContactItem)momContactItem).BusinessAddressPostalCode = value; }
		}
		public System.String BusinessAddressPostOfficeBox
		{
			get { return ((MOM._ContactItem)momContactItem).BusinessAddressPostOfficeBox; }
			set { ((MOM._ContactItem)momContactItem).BusinessAddressPostOfficeBox = value; }
		}
		public System.String BusinessAddressState
		{
			get { return ((MOM._ContactItem)momContactItem).BusinessAddressState; }
			set { ((MOM._ContactItem)momContactItem).BusinessAddressState = value; }
		}
		public System.String BusinessAddressStreet
		{
			get { return ((MOM._ContactItem)momContactItem).BusinessAddressStreet; }
			set { ((MOM._ContactItem)momContactItem).BusinessAddressStreet = value; }
		}
		public System.String BusinessFaxNumber
		{
			get { return ((MOM._ContactItem)momContactItem).BusinessFaxNumber; }
			set { ((MOM._ContactItem)momContactItem).BusinessFaxNumber = value; }
		}
		public System.String BusinessHomePage
		{
			get { return ((MOM._ContactItem)momContactItem).BusinessHomePage; }
			set { ((MOM._ContactItem)momContactItem).BusinessHomePage = value; }
		}
		public System.String BusinessTelephoneNumber
		{
			get { return ((MOM._ContactItem)momContactItem).BusinessTelephoneNumber; }
			set { ((MOM._ContactItem)momContactItem).BusinessTelephoneNumber = value; }
		}
		public System.String CallbackTelephoneNumber
		{
			get { return ((MOM._ContactItem)momContactItem).CallbackTelephoneNumber; }
			set { ((MOM._ContactItem)momContactItem).CallbackTelephoneNumber = value; }
		}
		public System.String CarTelephoneNumber
		{
			get { return ((MOM._ContactItem)momContactItem).CarTelephoneNumber; }
			set { ((MOM._ContactItem)momContactItem).CarTelephoneNumber = value; }
		}
		public System.String Children
		{
			get { return ((MOM._ContactItem)momContactItem).Children; }
			set { ((MOM._ContactItem)momContactItem).Children = value; }
		}
		public System.String CompanyMainTelephoneNumber
		{
			get { return ((MOM._ContactItem)momContactItem).CompanyMainTelephoneNumber; }
			set { ((MOM._ContactItem)momContactItem).CompanyMainTelephoneNumber = value; }
		}
		public System.String CompanyName
		{
			get { return ((MOM._ContactItem)momContactItem).CompanyName; }
			set { ((MOM._ContactItem)momContactItem).CompanyName = value; }
		}
		public System.String ComputerNetworkName
		{
			get { return ((MOM._ContactItem)momContactItem).ComputerNetworkName; }
			set { ((MOM._ContactItem)momContactItem).ComputerNetworkName = value; }
		}
		public System.String CustomerID
		{
			get { return ((MOM._ContactItem)momContactItem).CustomerID; }
			set { ((MOM._ContactItem)momContactItem).CustomerID = value; }
		}
		public System.String Department
		{
			get { return ((MOM._ContactItem)momContactItem).Department; }
			set { ((MOM._ContactItem)momContactItem).Department = value; }
		}
		public System.String FileAs
		{
			get { return ((MOM._ContactItem)momContactItem).FileAs; }
			set { ((MOM._ContactItem)momContactItem).FileAs = value; }
		}
		public System.String FirstName
		{
			get { return ((MOM._ContactItem)momContactItem).FirstName; }
			set { ((MOM._ContactItem)momContactItem).FirstName = value; }
		}
		public System.String FTPSite
		{
			get { return ((MOM._ContactItem)momContactItem).FTPSite; }
			set { ((MOM._ContactItem)momContactItem).FTPSite = value; }
		}
		public System.String FullName
		{
			get { return ((MOM._ContactItem)momContactItem).FullName; }
			set { ((MOM._ContactItem)momContactItem).FullName = value; }
		}
		/// <summary>
		/// Uses the same numeric enum cast in both directions as Importance.
		/// </summary>
		public OutlookProvider.OlGender Gender
		{
			get
			{ return (OlGender) ((MOM._ContactItem)momContactItem).Gender; }
			set
			{ MOM.OlGender filler = (MOM.OlGender) value; ((MOM._ContactItem)momContactItem).Gender = filler; }
		}
		public System.String GovernmentIDNumber
		{
			get { return ((MOM._ContactItem)momContactItem).GovernmentIDNumber; }
			set { ((MOM._ContactItem)momContactItem).GovernmentIDNumber = value; }
		}
		public System.String Hobby
		{
			get { return ((MOM._ContactItem)momContactItem).Hobby; }
			set { ((MOM._ContactItem)momContactItem).Hobby = value; }
		}
		public System.String Home2TelephoneNumber
		{
			get { return ((MOM._ContactItem)momContactItem).Home2TelephoneNumber; }
			set { ((MOM._ContactItem)momContactItem).Home2TelephoneNumber = value; }
		}
		public System.String HomeAddress
		{
			get { return ((MOM._ContactItem)momContactItem).HomeAddress; }
			set { ((MOM._ContactItem)momContactItem).HomeAddress = value; }
		}
		public System.String HomeAddressCity
		{
			get { return ((MOM._ContactItem)momContactItem).HomeAddressCity; }
			set { ((MOM._ContactItem)momContactItem).HomeAddressCity = value; }
		}
		public System.String HomeAddressCountry
		{
			get { return ((MOM._ContactItem)momContactItem).HomeAddressCountry; }
			set { ((MOM._ContactItem)momContactItem).HomeAddressCountry = value; }
		}
		public System.String HomeAddressPostalCode
		{
			get { return ((MOM._ContactItem)momContactItem).HomeAddressPostalCode; }
			set { ((MOM._ContactItem)momContactItem).HomeAddressPostalCode = value; }
		}
		public System.String HomeAddressPostOfficeBox
		{
			get { return ((MOM._ContactItem)momContactItem).HomeAddressPostOfficeBox; }
			set { ((MOM._ContactItem)momContactItem).HomeAddressPostOfficeBox = value; }
		}
		public System.String HomeAddressState
		{
			get { return ((MOM._ContactItem)momContactItem).HomeAddressState; }
			set { ((MOM._ContactItem)momContactItem).HomeAddressState = value; }
		}
		public System.String HomeAddressStreet
		{
			get { return ((MOM._ContactItem)momContactItem).HomeAddressStreet; }
			set { ((MOM._ContactItem)momContactItem).HomeAddressStreet = value; }
		}
		public System.String HomeFaxNumber
		{
			get { return ((MOM._ContactItem)momContactItem).HomeFaxNumber; }
			set { ((MOM._ContactItem)momContactItem).HomeFaxNumber = value; }
		}
		public System.String HomeTelephoneNumber
		{
			get { return ((MOM._ContactItem)momContactItem).HomeTelephoneNumber; }
			set { ((MOM._ContactItem)momContactItem).HomeTelephoneNumber = value; }
		}
		public System.String Initials
		{
			get { return ((MOM._ContactItem)momContactItem).Initials; }
			set { ((MOM._ContactItem)momContactItem).Initials = value; }
		}
		public System.String InternetFreeBusyAddress
		{
			get { return ((MOM._ContactItem)momContactItem).InternetFreeBusyAddress; }
			set { ((MOM._ContactItem)momContactItem).InternetFreeBusyAddress = value; }
		}
		public System.String ISDNNumber
		{
			get { return ((MOM._ContactItem)momContactItem).ISDNNumber; }
			set { ((MOM._ContactItem)momContactItem).ISDNNumber = value; }
		}
		public System.String JobTitle
		{
			get { return ((MOM._ContactItem)momContactItem).JobTitle; }
			set { ((MOM._ContactItem)momContactItem).JobTitle = value; }
		}
		public System.Boolean Journal
		{
			get { return ((MOM._ContactItem)momContactItem).Journal; }
			set { ((MOM._ContactItem)momContactItem).Journal = value; }
		}
		public System.String Language
		{
			get { return ((MOM._ContactItem)momContactItem).Language; }
			set { ((MOM._ContactItem)momContactItem).Language = value; }
		}
		public System.String LastName
		{
			get { return ((MOM._ContactItem)momContactItem).LastName; }
			set { ((MOM._ContactItem)momContactItem).LastName = value; }
		}
		public System.String MailingAddress
		{
			get { return ((MOM._ContactItem)momContactItem).MailingAddress; }
			set { ((MOM._ContactItem)momContactItem).MailingAddress = value; }
		}
		public System.String MailingAddressCity
		{
			get { return ((MOM._ContactItem)momContactItem).MailingAddressCity; }
			set { ((MOM._ContactItem)momContactItem).MailingAddressCity = value; }
		}
		public System.String MailingAddressCountry
		{
			get { return ((MOM._ContactItem)momContactItem).MailingAddressCountry; }
			set { ((MOM._ContactItem)momContactItem).MailingAddressCountry = value; }
		}
		public System.String MailingAddressPostalCode
		{
			get { return ((MOM._ContactItem)momContactItem).MailingAddressPostalCode; }
			set { ((MOM._ContactItem)momContactItem).MailingAddressPostalCode = value; }
		}
		public System.String MailingAddressPostOfficeBox
		{
			get { return ((MOM._ContactItem)momContactItem).MailingAddressPostOfficeBox; }
			set { ((MOM._ContactItem)momContactItem).MailingAddressPostOfficeBox = value; }
		}
		public System.String MailingAddressState
		{
			get { return ((MOM._ContactItem)momContactItem).MailingAddressState; }
			set { ((MOM._ContactItem)momContactItem).MailingAddressState = value; }
		}
		public System.String MailingAddressStreet
		{
			get { return ((MOM._ContactItem)momContactItem).MailingAddressStreet; }
			set { ((MOM._ContactItem)momContactItem).MailingAddressStreet = value; }
		}
		public System.String ManagerName
		{
			get { return ((MOM._ContactItem)momContactItem).ManagerName; }
			set { ((MOM._ContactItem)momContactItem).ManagerName = value; }
		}
		public System.String MiddleName
		{
			get { return ((MOM._ContactItem)momContactItem).MiddleName; }
			set { ((MOM._ContactItem)momContactItem).MiddleName = value; }
		}
		public System.String MobileTelephoneNumber
		{
			get { return ((MOM._ContactItem)momContactItem).MobileTelephoneNumber; }
			set { ((MOM._ContactItem)momContactItem).MobileTelephoneNumber = value; }
		}
		public System.String NetMeetingServer
		{
			get { return ((MOM._ContactItem)momContactItem).NetMeetingServer; }
			set { ((MOM._ContactItem)momContactItem).NetMeetingServer = value; }
		}
		public System.String NickName
		{
			get { return ((MOM._ContactItem)momContactItem).NickName; }
			set { ((MOM._ContactItem)momContactItem).NickName = value; }
		}
		public System.String OfficeLocation
		{
			get { return ((MOM._ContactItem)momContactItem).OfficeLocation; }
			set { ((MOM._ContactItem)momContactItem).OfficeLocation = value; }
		}
		public System.String OrganizationalIDNumber
		{
			get { return ((MOM._ContactItem)momContactItem).OrganizationalIDNumber; }
			set { ((MOM._ContactItem)momContactItem).OrganizationalIDNumber = value; }
		}
		public System.String OtherAddress
		{
			get { return ((MOM._ContactItem)momContactItem).OtherAddress; }
			set { ((MOM._ContactItem)momContactItem).OtherAddress = value; }
		}
		public System.String OtherAddressCity
		{
			get { return ((MOM._ContactItem)momContactItem).OtherAddressCity; }
			set { ((MOM._ContactItem)momContactItem).OtherAddressCity = value; }
		}
		public System.String OtherAddressCountry
		{
			get { return ((MOM._ContactItem)momContactItem).OtherAddressCountry; }
			set { ((MOM._ContactItem)momContactItem).OtherAddressCountry = value; }
		}
		public System.String OtherAddressPostalCode
		{
			get { return ((MOM._ContactItem)momContactItem).OtherAddressPostalCode; }
			set { ((MOM._ContactItem)momContactItem).OtherAddressPostalCode = value; }
		}
		public System.String OtherAddressPostOfficeBox
		{
			get { return ((MOM._ContactItem)momContactItem).OtherAddressPostOfficeBox; }
			set { ((MOM._ContactItem)momContactItem).OtherAddressPostOfficeBox = value; }
		}
		public System.String OtherAddressState
		{
			get { return ((MOM._ContactItem)momContactItem).OtherAddressState; }
			set { ((MOM._ContactItem)momContactItem).OtherAddressState = value; }
		}
		public System.String OtherAddressStreet
		{
			get { return ((MOM._ContactItem)momContactItem).OtherAddressStreet; }
			set { ((MOM._ContactItem)momContactItem).OtherAddressStreet = value; }
		}
		public System.String OtherFaxNumber
		{
			get { return ((MOM._ContactItem)momContactItem).OtherFaxNumber; }
			set { ((MOM._ContactItem)momContactItem).OtherFaxNumber = value; }
		}
		public System.String OtherTelephoneNumber
		{
			get { return ((MOM._ContactItem)momContactItem).OtherTelephoneNumber; }
			set { ((MOM._ContactItem)momContactItem).OtherTelephoneNumber = value; }
		}
		public System.String PagerNumber
		{
			get { return ((MOM._ContactItem)momContactItem).PagerNumber; }
			set { ((MOM._ContactItem)momContactItem).PagerNumber = value; }
		}
		public System.String PersonalHomePage
		{
			get { return ((MOM._ContactItem)momContactItem).PersonalHomePage; }
			set { ((MOM._ContactItem)momContactItem).PersonalHomePage = value; }
		}
		public System.String PrimaryTelephoneNumber
		{
			get { return ((MOM._ContactItem)momContactItem).PrimaryTelephoneNumber; }
			set { ((MOM._ContactItem)momContactItem).PrimaryTelephoneNumber = value; }
		}
		public System.String Profession
		{
			get { return ((MOM._ContactItem)momContactItem).Profession; }
			set { ((MOM._ContactItem)momContactItem).Profession = value; }
		}
		public System.String RadioTelephoneNumber
		{
			get { return ((MOM._ContactItem)momContactItem).RadioTelephoneNumber; }
			set { ((MOM._ContactItem)momContactItem).RadioTelephoneNumber = value; }
		}
		/// <summary>
		/// Converted with the same numeric enum cast as Importance; the setter writes only this
		/// enum value and leaves the address string properties above untouched.
		/// </summary>
		public OutlookProvider.OlMailingAddress SelectedMailingAddress
		{
			get
			{ return (OlMailingAddress) ((MOM._ContactItem)momContactItem).SelectedMailingAddress; }
			set
			{ MOM.OlMailingAddress filler = (MOM.OlMailingAddress) value; ((MOM._ContactItem)momContactItem).SelectedMailingAddress = filler; }
		}
		public System.String Spouse
		{
			get { return ((MOM._ContactItem)momContactItem).Spouse; }
			set { ((MOM._ContactItem)momContactItem).Spouse = value; }
		}
		public System.String Suffix
		{
			get { return ((MOM._ContactItem)momContactItem).Suffix; }
			set { ((MOM._ContactItem)momContactItem).Suffix = value; }
		}
		public System.String TelexNumber
		{
			get { return ((MOM._ContactItem)momContactItem).TelexNumber; }
			set { ((MOM._ContactItem)momContactItem).TelexNumber = value; }
		}
		public System.String Title
		{
			get { return ((MOM._ContactItem)momContactItem).Title; }
			set { ((MOM._ContactItem)momContactItem).Title = value; }
		}
		public System.String TTYTDDTelephoneNumber
		{
			get { return ((MOM._ContactItem)momContactItem).TTYTDDTelephoneNumber; }
			set { ((MOM._ContactItem)momContactItem).TTYTDDTelephoneNumber = value; }
		}
		public System.String User1
		{
			get { return ((MOM._ContactItem)momContactItem).User1; }
			set { ((MOM._ContactItem)momContactItem).User1 = value; }
		}
		public System.String User2
		{
			get { return ((MOM._ContactItem)momContactItem).User2; }
			set { ((MOM._ContactItem)momContactItem).User2 = value; }
		}
		public System.String User3
		{
			get { return ((MOM._ContactItem)momContactItem).User3; }
			set { ((MOM._ContactItem)momContactItem).User3 = value; }
		}
		public System.String User4
		{
			get { return ((MOM._ContactItem)momContactItem).User4; }
			set { ((MOM._ContactItem)momContactItem).User4 = value; }
		}
		public System.String UserCertificate
		{
			get { return ((MOM._ContactItem)momContactItem).UserCertificate; }
			set { ((MOM._ContactItem)momContactItem).UserCertificate = value; }
		}
		public System.String WebPage
		{
			get { return ((MOM._ContactItem)momContactItem).WebPage; }
			set { ((MOM._ContactItem)momContactItem).WebPage = value; }
		}
		public System.String YomiCompanyName
		{
			get { return ((MOM._ContactItem)momContactItem).YomiCompanyName; }
			set { ((MOM._ContactItem)momContactItem).YomiCompanyName = value; }
		}
		public System.String YomiFirstName
		{
			get { return ((MOM._ContactItem)momContactItem).YomiFirstName; }
			set { ((MOM._ContactItem)momContactItem).YomiFirstName = value; }
		}
		public System.String YomiLastName
		{
			get { return ((MOM._ContactItem)momContactItem).YomiLastName; }
			set { ((MOM._ContactItem)momContactItem).YomiLastName = value; }
		}
		public System.String IMAddress
		{
			get { return ((MOM._ContactItem)momContactItem).IMAddress; }
			set { ((MOM._ContactItem)momContactItem).IMAddress = value; }
		}
		/// <summary>
		/// Uses the same unchecked numeric enum cast in both directions as Importance.
		/// </summary>
		public OutlookProvider.OlRemoteStatus MarkForDownload
		{
			get
			{ return (OlRemoteStatus) ((MOM._ContactItem)momContactItem).MarkForDownload; }
			set
			{ MOM.OlRemoteStatus filler = (MOM.OlRemoteStatus) value; ((MOM._ContactItem)momContactItem).MarkForDownload = filler; }
		}
		/// <summary>
		/// Read-only. The raw parent object is passed to NameSpace.WrapObject, and whatever that
		/// returns is handed back typed as System.Object, so callers must test or cast the result
		/// themselves.
		/// </summary>
		public System.Object Parent
		{
			get { return NameSpace.WrapObject(((MOM._ContactItem)momContactItem).Parent); }
		}
		/// <summary>
		/// Builds a new Attachments wrapper on every read, so two reads never return the same
		/// wrapper instance; compare the contents rather than the references.
		/// </summary>
		public OutlookProvider.Attachments Attachments
		{
			get { return new Attachments(((MOM._ContactItem)momContactItem).Attachments); }
		}
		/// <summary>
		/// The properties from here through AutoResolvedWinner have only a getter, so this wrapper
		/// offers no way to assign them.
		/// </summary>
		public System.String ConversationIndex
		{
			get { return ((MOM._ContactItem)momContactItem).ConversationIndex; }
		}
		public System.String ConversationTopic
		{
			get { return ((MOM._ContactItem)momContactItem).ConversationTopic; }
		}
		/// <summary>
		/// Read-only override of the BaseItem timestamp. Like LastModificationTime, it is fetched
		/// from the wrapped object on each access.
		/// </summary>
		public override System.DateTime CreationTime
		{
			get { return ((MOM._ContactItem)momContactItem).CreationTime; }
		}
		public System.String EntryID
		{
			get { return ((MOM._ContactItem)momContactItem).EntryID; }
		}
		public override System.DateTime LastModificationTime
		{
			get { return ((MOM._ContactItem)momContactItem).LastModificationTime; }
		}
		public System.Int64 OutlookInternalVersion
		{
			get { return ((MOM._ContactItem)momContactItem).OutlookInternalVersion; }
		}
		public System.String OutlookVersion
		{
			get { return ((MOM._ContactItem)momContactItem).OutlookVersion; }
		}
		/// <summary>
		/// Read afresh on each access; this class keeps no change tracking of its own, so the value
		/// is whatever the wrapped object reports at that moment.
		/// </summary>
		public System.Boolean Saved
		{
			get { return ((MOM._ContactItem)momContactItem).Saved; }
		}
		public System.Int32 Size
		{
			get { return ((MOM._ContactItem)momContactItem).Size; }
		}
		/// <summary>
		/// A new UserProperties wrapper is built on every read, just as with Attachments.
		/// </summary>
		public OutlookProvider.UserProperties UserProperties
		{
			get { return new UserProperties(((MOM._ContactItem)momContactItem).UserProperties); }
		}
		/// <summary>
		/// This and the other combined-name getters below are read-only and return whatever string
		/// the wrapped object supplies; no formatting or concatenation happens in this class.
		/// </summary>
		public System.String CompanyAndFullName
		{
			get { return ((MOM._ContactItem)momContactItem).CompanyAndFullName; }
		}
		public System.String CompanyLastFirstNoSpace
		{
			get { return ((MOM._ContactItem)momContactItem).CompanyLastFirstNoSpace; }
		}
		public System.String CompanyLastFirstSpaceOnly
		{
			get { return ((MOM._ContactItem)momContactItem).CompanyLastFirstSpaceOnly; }
		}
		/// <summary>
		/// Read on each access, so after AddPicture or RemovePicture it reports the wrapped
		/// object's current state rather than a stored flag.
		/// </summary>
		public System.Boolean HasPicture
		{
			get { return ((MOM._ContactItem)momContactItem).HasPicture; }
		}
		public System.String FullNameAndCompany
		{
			get { return ((MOM._ContactItem)momContactItem).FullNameAndCompany; }
		}
		public System.String LastFirstAndSuffix
		{
			get { return ((MOM._ContactItem)momContactItem).LastFirstAndSuffix; }
		}
		public System.String LastFirstNoSpace
		{
			get { return ((MOM._ContactItem)momContactItem).LastFirstNoSpace; }
		}
		public System.String LastFirstNoSpaceCompany
		{
			get { return ((MOM._ContactItem)momContactItem).LastFirstNoSpaceCompany; }
		}
		public System.String LastFirstSpaceOnly
		{
			get { return ((MOM._ContactItem)momContactItem).LastFirstSpaceOnly; }
		}
		public System.String LastFirstSpaceOnlyCompany
		{
			get { return ((MOM._ContactItem)momContactItem).LastFirstSpaceOnlyCompany; }
		}
		public System.String LastNameAndFirstName
		{
			get { return ((MOM._ContactItem)momContactItem).LastNameAndFirstName; }
		}
		/// <summary>
		/// Builds a new Links wrapper on every read; reference comparison between two reads is
		/// always false.
		/// </summary>
		public OutlookProvider.Links Links
		{
			get { return new Links(((MOM._ContactItem)momContactItem).Links); }
		}
		/// <summary>
		/// Builds a new ItemProperties wrapper on every read, as with Links and Attachments.
		/// </summary>
		public OutlookProvider.ItemProperties ItemProperties
		{
			get { return new ItemProperties(((MOM._ContactItem)momContactItem).ItemProperties); }
		}
		public System.String LastFirstNoSpaceAndSuffix
		{
			get { return ((MOM._ContactItem)momContactItem).LastFirstNoSpaceAndSuffix; }
		}
		/// <summary>
		/// Read-only, so the numeric enum cast runs only in the MOM-to-OutlookProvider direction.
		/// </summary>
		public OutlookProvider.OlDownloadState DownloadState
		{
			get
			{ return (OlDownloadState) ((MOM._ContactItem)momContactItem).DownloadState; }
		}
		public System.Boolean IsConflict
		{
			get { return ((MOM._ContactItem)momContactItem).IsConflict; }
		}
		public System.Boolean AutoResolvedWinner
		{
			get { return ((MOM._ContactItem)momContactItem).AutoResolvedWinner; }
		}
		/// <summary>
		/// The e-mail properties from here through Email1Address are read-write. The entry IDs and
		/// Email1AddressType after them have only getters.
		/// </summary>
		public System.String Email2Address
		{
			get { return ((MOM._ContactItem)momContactItem).Email2Address; }
			set { ((MOM._ContactItem)momContactItem).Email2Address = value; }
		}
		public System.String Email2AddressType
		{
			get { return ((MOM._ContactItem)momContactItem).Email2AddressType; }
			set { ((MOM._ContactItem)momContactItem).Email2AddressType = value; }
		}
		public System.String Email3Address
		{
			get { return ((MOM._ContactItem)momContactItem).Email3Address; }
			set { ((MOM._ContactItem)momContactItem).Email3Address = value; }
		}
		public System.String Email3AddressType
		{
			get { return ((MOM._ContactItem)momContactItem).Email3AddressType; }
			set { ((MOM._ContactItem)momContactItem).Email3AddressType = value; }
		}
		public System.String Email1DisplayName
		{
			get { return ((MOM._ContactItem)momContactItem).Email1DisplayName; }
			set { ((MOM._ContactItem)momContactItem).Email1DisplayName = value; }
		}
		public System.String Email2DisplayName
		{
			get { return ((MOM._ContactItem)momContactItem).Email2DisplayName; }
			set { ((MOM._ContactItem)momContactItem).Email2DisplayName = value; }
		}
		public System.String Email3DisplayName
		{
			get { return ((MOM._ContactItem)momContactItem).Email3DisplayName; }
			set { ((MOM._ContactItem)momContactItem).Email3DisplayName = value; }
		}
		public System.String NetMeetingAlias
		{
			get { return ((MOM._ContactItem)momContactItem).NetMeetingAlias; }
			set { ((MOM._ContactItem)momContactItem).NetMeetingAlias = value; }
		}
		public System.String ReferredBy
		{
			get { return ((MOM._ContactItem)momContactItem).ReferredBy; }
			set { ((MOM._ContactItem)momContactItem).ReferredBy = value; }
		}
		public System.String Email1Address
		{
			get { return ((MOM._ContactItem)momContactItem).Email1Address; }
			set { ((MOM._ContactItem)momContactItem).Email1Address = value; }
		}
		public System.String Email1EntryID
		{
			get { return ((MOM._ContactItem)momContactItem).Email1EntryID; }
		}
		public System.String Email2EntryID
		{
			get { return ((MOM._ContactItem)momContactItem).Email2EntryID; }
		}
		public System.String Email3EntryID
		{
			get { return ((MOM._ContactItem)momContactItem).Email3EntryID; }
		}
		/// <summary>
		/// Unlike Email2AddressType and Email3AddressType, this property has only a getter, so the
		/// first address type cannot be assigned through this class.
		/// </summary>
		public System.String Email1AddressType
		{
			get { return ((MOM._ContactItem)momContactItem).Email1AddressType; }
		}
		//methods
		public void Close(OutlookProvider.OlInspectorClose SaveMode)
		{			
			// SaveMode is cast numerically to MOM.OlInspectorClose, with no range check, and
			// passed to doClose on the wrapped object. momContactItem is left unchanged, so this
			// wrapper keeps pointing at the same object afterwards.
			MOM.OlInspectorClose filler = (MOM.OlInspectorClose) SaveMode; ((MOM._ContactItem)momContactItem).doClose(filler);
		}
		/// <summary>
		/// Forwards the deletion without clearing momContactItem. Any later call on this wrapper
		/// still goes to the same object, and that object decides how to answer.
		/// </summary>
		public void Delete()
		{
			((MOM._ContactItem)momContactItem).Delete();
		}
		/// <summary>
		/// Modal is passed through as an untyped object; nothing here checks its type or value.
		/// </summary>
		public void Display(System.Object Modal)
		{
			((MOM._ContactItem)momContactItem).Display(Modal);
		}
		/// <summary>
		/// Forwards directly with no arguments; no state in this class changes.
		/// </summary>
		public void PrintOut()
		{
			((MOM._ContactItem)momContactItem).PrintOut();
		}
		/// <summary>
		/// Override of the BaseItem save, forwarded to the wrapped object with no extra steps
		/// before or after.
		/// </summary>
		public override void Save()
		{
			((MOM._ContactItem)momContactItem).Save();
		}
		/// <summary>
		/// Path and varType are forwarded unchanged. varType is an untyped object, so any
		/// validation is left to the wrapped object.
		/// </summary>
		public override void SaveAs(System.String Path,System.Object varType)
		{
			((MOM._ContactItem)momContactItem).SaveAs(Path,varType);
		}
		/// <summary>
		/// Forwards directly; any category change the dialog makes shows up on the next read of
		/// Categories, because nothing is cached here.
		/// </summary>
		public void ShowCategoriesDialog()
		{
			((MOM._ContactItem)momContactItem).ShowCategoriesDialog();
		}
		/// <summary>
		/// The path string is forwarded unchanged; this class does not check that a file exists
		/// there.
		/// </summary>
		public void AddPicture(System.String Path)
		{
			((MOM._ContactItem)momContactItem).AddPicture(Path);
		}
		/// <summary>
		/// Forwards directly; HasPicture is read live, so it reflects the result on its next
		/// access.
		/// </summary>
		public void RemovePicture()
		{
			((MOM._ContactItem)momContactItem).RemovePicture();
		}
		/// <summary>
		/// Returns the wrapped object's copy as is, typed as System.Object and without a
		/// ContactItem wrapper. Unlike ForwardAsVcard, callers must wrap or cast the result
		/// themselves.
		/// </summary>
		public System.Object Copy()
		{
			return (((MOM._ContactItem)momContactItem).Copy());
		}
		/// <summary>
		/// The result goes through the internal constructor, so it must be a MOM.ContactItem, or
		/// the cast there throws InvalidCastException.
		/// </summary>
		public OutlookProvider.ContactItem ForwardAsVcard()
		{
			return new ContactItem(((MOM._ContactItem)momContactItem).ForwardAsVcard());
		}
		/// <summary>
		/// DestFldr is unwrapped through its momMAPIFolder member, so a null DestFldr throws
		/// NullReferenceException before anything is forwarded. The moved result is returned
		/// unwrapped, as with Copy.
		/// </summary>
		public System.Object Move(OutlookProvider.MAPIFolder DestFldr)
		{
			return (((MOM._ContactItem)momContactItem).Move(DestFldr.momMAPIFolder));
		}
		
		/// <summary>
		/// Property-tag read required by BaseItem. PropTag and the returned object pass through
		/// untouched.
		/// </summary>
		public override object get_Fields(int PropTag)
		{
			return (((MOM._ContactItem)momContactItem).get_Fields(PropTag));
		}

		/// <summary>
		/// Property-tag write required by BaseItem; the tag and the untyped Value are forwarded
		/// without checks.
		/// </summary>
		public override void set_Fields(int PropTag, object Value)
		{
			((MOM._ContactItem)momContactItem).set_Fields(PropTag,Value);
		}

		/// <summary>
		/// Satisfies the BaseItem override by forwarding both arguments to the wrapped object's
		/// GetIDsFromName and returning its int result unchanged.
		/// </summary>
		public override int GetIDsFromNames(string GUID, object ID)
		{
			return (((MOM._ContactItem)momContactItem).GetIDsFromName(GUID,ID)); 		
		}
	}
}
