/*
 * Holds a contact record's fields in typed form, copying them to and from the inherited GenItem,
 * which stores each one as a named property. InitializeProperties pulls every value by its key
 * string with a fallback for each field. SaveProperties pushes them all back, and the public
 * properties only read and write the fields in between. GenItem therefore sees an edit only after
 * SaveProperties, and a later InitializeProperties discards unsaved edits. Six constructors load
 * the fields right after the base constructor; the two taking a name and class ID skip that step
 * and leave CLR defaults. ToString assembles a short multi-line summary from the name, company and
 * first non-empty email.
 */
using System;
using System.Data;
using OutShare.OlItems.Common;
using TeamServer.Client.SDK;
using TeamServer.Classes;

namespace TeamServer.Client.OutlookItems {
	/// <summary>
	/// Each override here calls the OlItem version first, so the base class loads and saves its own
	/// data before the contact fields. InitializeProperties is virtual and is called from
	/// constructors, so a subclass override of it would run before that subclass's own constructor
	/// body.
	/// </summary>
	public class OlContactItem : OlItem {

		/// <summary>
		/// Declared static readonly rather than const, so other assemblies read these values at run
		/// time instead of copying them in at compile time. The GUID string is an opaque identifier
		/// and is not parsed anywhere in this class.
		/// </summary>
		public static readonly string classGUID = "A445BBAC-8678-448e-9D67-D409392DF238"; 
		/// <summary>
		/// The two constructors that take a classID parameter hide this field. Inside them the name
		/// refers to the argument passed on to the base, not to this value of 25.
		/// </summary>
		public static readonly int classID = 25;

		// Item properties
		public static readonly string TitleColName = "Title";
		/// <summary>
		/// Each ...ColName value is the key that InitializeProperties passes to GenItem.GetProperty
		/// and SaveProperties passes to GenItem.SetProperty for the matching field. Changing a
		/// string changes which stored property is read and written, so data kept under the old key
		/// would no longer be loaded into that field.
		/// </summary>
		public static readonly string InitialsColName = "Initials";
		public static readonly string FirstNameColName = "FirstName";
		public static readonly string MiddleNameColName = "MiddleName";
		public static readonly string LastNameColName = "LastName";
		public static readonly string SuffixColName = "Suffix";
		public static readonly string JobTitleColName = "JobTitle";
		public static readonly string CompanyNameColName = "CompanyName";
		public static readonly string DepartmentColName = "Department";
		public static readonly string FileAsColName = "FileAs";
		public static readonly string Email1AddressColName = "Email1Address";
		public static readonly string Email2AddressColName = "Email2Address";
		public static readonly string Email3AddressColName = "Email3Address";
		public static readonly string Email1DisplayNameColName = "Email1DisplayName";
		public static readonly string Email2DisplayNameColName = "Email2DisplayName";
		public static readonly string Email3DisplayNameColName = "Email3DisplayName";
		public static readonly string WebPageColName = "WebPage";
		public static readonly string ImAddressColName = "ImAddress";
		public static readonly string AssistantTelephoneNumberColName = "AssistantTelephoneNumber";
		public static readonly string BusinessTelephoneNumberColName = "BusinessTelephoneNumber";
		public static readonly string Business2TelephoneNumberColName = "Business2TelephoneNumber";
		public static readonly string BusinessFaxNumberColName = "BusinessFaxNumber";
		public static readonly string CallbackTelephoneNumberColName = "CallbackTelephoneNumber";
		public static readonly string CarTelephoneNumberColName = "CarTelephoneNumber";
		public static readonly string CompanyMainTelephoneNumberColName = "CompanyMainTelephoneNumber";
		public static readonly string HomeTelephoneNumberColName = "HomeTelephoneNumber";
		public static readonly string Home2TelephoneNumberColName = "Home2TelephoneNumber";
		public static readonly string HomeFaxNumberColName = "HomeFaxNumber";
		public static readonly string IsdnNumberColName = "IsdnNumber";
		public static readonly string MobileTelephoneNumberColName = "MobileTelephoneNumber";
		public static readonly string OtherTelephoneNumberColName = "OtherTelephoneNumber";
		public static readonly string OtherFaxNumberColName = "OtherFaxNumber";
		public static readonly string PagerNumberColName = "PagerNumber";
		public static readonly string PrimaryTelephoneNumberColName = "PrimaryTelephoneNumber";
		public static readonly string RadioTelephoneNumberColName = "RadioTelephoneNumber";
		public static readonly string TelexNumberColName = "TelexNumber";
		public static readonly string TtytddTelephoneNumberColName = "TtytddTelephoneNumber";
		public static readonly string BusinessAddressColName = "BusinessAddress";
		public static readonly string BusinessAddressStreetColName = "BusinessAddressStreet";
		public static readonly string BusinessAddressCityColName = "BusinessAddressCity";
		public static readonly string BusinessAddressStateColName = "BusinessAddressState";
		public static readonly string BusinessAddressPostalCodeColName = "BusinessAddressPostalCode";
		public static readonly string BusinessAddressPostOfficeBoxColName = "BusinessAddressPostOfficeBox";
		public static readonly string BusinessAddressCountryColName = "BusinessAddressCountry";
		public static readonly string HomeAddressColName = "HomeAddress";
		public static readonly string HomeAddressStreetColName = "HomeAddressStreet";
		public static readonly string HomeAddressCityColName = "HomeAddressCity";
		public static readonly string HomeAddressStateColName = "HomeAddressState";
		public static readonly string HomeAddressPostalCodeColName = "HomeAddressPostalCode";
		public static readonly string HomeAddressPostOfficeBoxColName = "HomeAddressPostOfficeBox";
		public static readonly string HomeAddressCountryColName = "HomeAddressCountry";
		public static readonly string OtherAddressColName = "OtherAddress";
		public static readonly string OtherAddressStreetColName = "OtherAddressStreet";
		public static readonly string OtherAddressCityColName = "OtherAddressCity";
		public static readonly string OtherAddressStateColName = "OtherAddressState";
		public static readonly string OtherAddressPostalCodeColName = "OtherAddressPostalCode";
		public static readonly string OtherAddressPostOfficeBoxColName = "OtherAddressPostOfficeBox";
		public static readonly string OtherAddressCountryColName = "OtherAddressCountry";
		public static readonly string MailingAddressStreetColName = "MailingAddressStreet";
		public static readonly string MailingAddressCityColName = "MailingAddressCity";
		public static readonly string MailingAddressStateColName = "MailingAddressState";
		public static readonly string MailingAddressPostalCodeColName = "MailingAddressPostalCode";
		public static readonly string MailingAddressPostOfficeBoxColName = "MailingAddressPostOfficeBox";
		public static readonly string MailingAddressCountryColName = "MailingAddressCountry";
		public static readonly string MailingAddressColName = "MailingAddress";
		public static readonly string FlagStatusColName = "FlagStatus";
		public static readonly string FlagDueByColName = "FlagDueBy";
		public static readonly string FlagRequestColName = "FlagRequest";
		public static readonly string FlagCompleteTimeColName = "FlagCompleteTime";
		public static readonly string FlagIconColName = "FlagIcon";
		public static readonly string BusinessHomePageColName = "BusinessHomePage";
		public static readonly string OfficeLocationColName = "OfficeLocation";
		public static readonly string ProfessionColName = "Profession";
		public static readonly string ManagerNameColName = "ManagerName";
		public static readonly string AssistantNameColName = "AssistantName";
		public static readonly string NickNameColName = "NickName";
		public static readonly string SpouseColName = "Spouse";
		public static readonly string AnniversaryColName = "Anniversary";
		public static readonly string NetMeetingServerColName = "NetMeetingServer";
		public static readonly string NetMeetingAliasColName = "NetMeetingAlias";
		public static readonly string InternetFreeBusyAddressColName = "InternetFreeBusyAddress";
		public static readonly string BirthdayColName = "Birthday";
		public static readonly string HasPictureCP = "HasPicture";
		

		// Item properties
		private string title;
		/// <summary>
		/// String fields are null in three cases: before InitializeProperties runs, when a
		/// constructor skips it, and when reading that property threw. A value read without error
		/// is whatever Convert.ToString produced for it, which may be an empty string.
		/// </summary>
		private string initials;
		private string firstName;
		private string middleName;
		private string lastName;
		private string suffix;
		private string jobTitle;
		private string companyName;
		private string department;
		private string fileAs;
		private string email1Address;
		private string email2Address;
		private string email3Address;
		private string email1DisplayName;
		private string email2DisplayName;
		private string email3DisplayName;
		private string webPage;
		private string imAddress;
		private string assistantTelephoneNumber;
		private string businessTelephoneNumber;
		private string business2TelephoneNumber;
		private string businessFaxNumber;
		private string callbackTelephoneNumber;
		private string carTelephoneNumber;
		private string companyMainTelephoneNumber;
		private string homeTelephoneNumber;
		private string home2TelephoneNumber;
		private string homeFaxNumber;
		private string isdnNumber;
		private string mobileTelephoneNumber;
		private string otherTelephoneNumber;
		private string otherFaxNumber;
		private string pagerNumber;
		private string primaryTelephoneNumber;
		private string radioTelephoneNumber;
		private string telexNumber;
		private string ttytddTelephoneNumber;
		private string businessAddress;
		private string businessAddressStreet;
		private string businessAddressCity;
		private string businessAddressState;
		private string businessAddressPostalCode;
		private string businessAddressPostOfficeBox;
		private string businessAddressCountry;
		private string homeAddress;
		private string homeAddressStreet;
		private string homeAddressCity;
		private string homeAddressState;
		private string homeAddressPostalCode;
		private string homeAddressPostOfficeBox;
		private string homeAddressCountry;
		private string otherAddress;
		private string otherAddressStreet;
		private string otherAddressCity;
		private string otherAddressState;
		private string otherAddressPostalCode;
		private string otherAddressPostOfficeBox;
		private string otherAddressCountry;
		private string mailingAddressStreet;
		private string mailingAddressCity;
		private string mailingAddressState;
		private string mailingAddressPostalCode;
		private string mailingAddressPostOfficeBox;
		private string mailingAddressCountry;
		private string mailingAddress;
		/// <summary>
		/// Stored as a number. It is read through Convert.ToInt32 and written through
		/// Convert.ToByte, so only underlying values from 0 to 255 can be saved.
		/// </summary>
		private OutlookFlagIcon flagIcon;
		private OutlookFlagStatus flagStatus;
		/// <summary>
		/// DateTime cannot be null, so "no date" appears in two forms. One is DateTime.MinValue,
		/// the field default and what Convert.ToDateTime returns for a null value. The other is
		/// DateTime.MaxValue.Date, left after a read that threw. Code that compares these dates
		/// must handle both.
		/// </summary>
		private DateTime flagDueBy;
		private string flagRequest;
		private DateTime flagCompleteTime;
		private string businessHomePage;
		private string officeLocation;
		private string profession;
		private string managerName;
		private string assistantName;
		private string nickName;
		private string spouse;
		/// <summary>
		/// Loaded and saved like flagDueBy, with the same two markers for a missing value.
		/// </summary>
		private DateTime anniversary;
		private string netMeetingServer;
		private string netMeetingAlias;
		private string internetFreeBusyAddress;
		/// <summary>
		/// Follows the same rules as anniversary and flagDueBy.
		/// </summary>
		private DateTime birthday;

		#region properties

		/// <summary>
		/// Plain get/set with no validation, normalisation or change notification. Every property
		/// in this region follows that pattern and writes only the field, never GenItem.
		/// </summary>
		public string Title
		{
			get { return this.title; }
			set { this.title = value; }
		}

		public string Initials
		{
			get { return this.initials; }
			set { this.initials = value; }
		}

		public string FirstName
		{
			get { return this.firstName; }
			set { this.firstName = value; }
		}

		public string MiddleName
		{
			get { return this.middleName; }
			set { this.middleName = value; }
		}

		public string LastName
		{
			get { return this.lastName; }
			set { this.lastName = value; }
		}

		public string Suffix
		{
			get { return this.suffix; }
			set { this.suffix = value; }
		}

		public string JobTitle
		{
			get { return this.jobTitle; }
			set { this.jobTitle = value; }
		}

		public string CompanyName
		{
			get { return this.companyName; }
			set { this.companyName = value; }
		}

		public string Department
		{
			get { return this.department; }
			set { this.department = value; }
		}

		/// <summary>
		/// Stored as given; nothing here derives FileAs from the name fields or updates it when
		/// they change.
		/// </summary>
		public string FileAs
		{
			get { return this.fileAs; }
			set { this.fileAs = value; }
		}

		/// <summary>
		/// On save, a null email address is written as an empty string, while the matching display
		/// name is passed through as null.
		/// </summary>
		public string Email1Address
		{
			get { return this.email1Address; }
			set { this.email1Address = value; }
		}

		public string Email2Address
		{
			get { return this.email2Address; }
			set { this.email2Address = value; }
		}

		public string Email3Address
		{
			get { return this.email3Address; }
			set { this.email3Address = value; }
		}

		/// <summary>
		/// Display names are independent of the addresses: setting Email1Address does not fill or
		/// clear this one.
		/// </summary>
		public string Email1DisplayName
		{
			get { return this.email1DisplayName; }
			set { this.email1DisplayName = value; }
		}

		public string Email2DisplayName
		{
			get { return this.email2DisplayName; }
			set { this.email2DisplayName = value; }
		}

		public string Email3DisplayName
		{
			get { return this.email3DisplayName; }
			set { this.email3DisplayName = value; }
		}

		public string WebPage
		{
			get { return this.webPage; }
			set { this.webPage = value; }
		}

		public string ImAddress
		{
			get { return this.imAddress; }
			set { this.imAddress = value; }
		}

		public string AssistantTelephoneNumber
		{
			get { return this.assistantTelephoneNumber; }
			set { this.assistantTelephoneNumber = value; }
		}

		public string BusinessTelephoneNumber
		{
			get { return this.businessTelephoneNumber; }
			set { this.businessTelephoneNumber = value; }
		}

		public string Business2TelephoneNumber
		{
			get { return this.business2TelephoneNumber; }
			set { this.business2TelephoneNumber = value; }
		}

		public string BusinessFaxNumber
		{
			get { return this.businessFaxNumber; }
			set { this.businessFaxNumber = value; }
		}

		public string CallbackTelephoneNumber
		{
			get { return this.callbackTelephoneNumber; }
			set { this.callbackTelephoneNumber = value; }
		}

		public string CarTelephoneNumber
		{
			get { return this.carTelephoneNumber; }
			set { this.carTelephoneNumber = value; }
		}

		public string CompanyMainTelephoneNumber
		{
			get { return this.companyMainTelephoneNumber; }
			set { this.companyMainTelephoneNumber = value; }
		}

		public string HomeTelephoneNumber
		{
			get { return this.homeTelephoneNumber; }
			set { this.homeTelephoneNumber = value; }
		}

		public string Home2TelephoneNumber
		{
			get { return this.home2TelephoneNumber; }
			set { this.home2TelephoneNumber = value; }
		}

		public string HomeFaxNumber
		{
			get { return this.homeFaxNumber; }
			set { this.homeFaxNumber = value; }
		}

		public string IsdnNumber
		{
			get { return this.isdnNumber; }
			set { this.isdnNumber = value; }
		}

		public string MobileTelephoneNumber
		{
			get { return this.mobileTelephoneNumber; }
			set { this.mobileTelephoneNumber = value; }
		}

		public string OtherTelephoneNumber
		{
			get { return this.otherTelephoneNumber; }
			set { this.otherTelephoneNumber = value; }
		}

		public string OtherFaxNumber
		{
			get { return this.otherFaxNumber; }
			set { this.otherFaxNumber = value; }
		}

		public string PagerNumber
		{
			get { return this.pagerNumber; }
			set { this.pagerNumber = value; }
		}

		public string PrimaryTelephoneNumber
		{
			get { return this.primaryTelephoneNumber; }
			set { this.primaryTelephoneNumber = value; }
		}

		public string RadioTelephoneNumber
		{
			get { return this.radioTelephoneNumber; }
			set { this.radioTelephoneNumber = value; }
		}

		public string TelexNumber
		{
			get { return this.telexNumber; }
			set { this.telexNumber = value; }
		}

		public string TtytddTelephoneNumber
		{
			get { return this.ttytddTelephoneNumber; }
			set { this.ttytddTelephoneNumber = value; }
		}

		/// <summary>
		/// The whole-address string and its street, city, state, postal code, post office box and
		/// country parts use separate keys and are set independently. Nothing in this class builds
		/// one from the others or keeps them consistent. The home, other and mailing groups below
		/// work the same way.
		/// </summary>
		public string BusinessAddress
		{
			get { return this.businessAddress; }
			set { this.businessAddress = value; }
		}

		public string BusinessAddressStreet
		{
			get { return this.businessAddressStreet; }
			set { this.businessAddressStreet = value; }
		}

		public string BusinessAddressCity
		{
			get { return this.businessAddressCity; }
			set { this.businessAddressCity = value; }
		}

		public string BusinessAddressState
		{
			get { return this.businessAddressState; }
			set { this.businessAddressState = value; }
		}

		public string BusinessAddressPostalCode
		{
			get { return this.businessAddressPostalCode; }
			set { this.businessAddressPostalCode = value; }
		}

		public string BusinessAddressPostOfficeBox
		{
			get { return this.businessAddressPostOfficeBox; }
			set { this.businessAddressPostOfficeBox = value; }
		}

		public string BusinessAddressCountry
		{
			get { return this.businessAddressCountry; }
			set { this.businessAddressCountry = value; }
		}

		public string HomeAddress
		{
			get { return this.homeAddress; }
			set { this.homeAddress = value; }
		}

		public string HomeAddressStreet
		{
			get { return this.homeAddressStreet; }
			set { this.homeAddressStreet = value; }
		}

		public string HomeAddressCity
		{
			get { return this.homeAddressCity; }
			set { this.homeAddressCity = value; }
		}

		public string HomeAddressState
		{
			get { return this.homeAddressState; }
			set { this.homeAddressState = value; }
		}

		public string HomeAddressPostalCode
		{
			get { return this.homeAddressPostalCode; }
			set { this.homeAddressPostalCode = value; }
		}

		public string HomeAddressPostOfficeBox
		{
			get { return this.homeAddressPostOfficeBox; }
			set { this.homeAddressPostOfficeBox = value; }
		}

		public string HomeAddressCountry
		{
			get { return this.homeAddressCountry; }
			set { this.homeAddressCountry = value; }
		}

		public string OtherAddress
		{
			get { return this.otherAddress; }
			set { this.otherAddress = value; }
		}

		public string OtherAddressStreet
		{
			get { return this.otherAddressStreet; }
			set { this.otherAddressStreet = value; }
		}

		public string OtherAddressCity
		{
			get { return this.otherAddressCity; }
			set { this.otherAddressCity = value; }
		}

		public string OtherAddressState
		{
			get { return this.otherAddressState; }
			set { this.otherAddressState = value; }
		}

		public string OtherAddressPostalCode
		{
			get { return this.otherAddressPostalCode; }
			set { this.otherAddressPostalCode = value; }
		}

		public string OtherAddressPostOfficeBox
		{
			get { return this.otherAddressPostOfficeBox; }
			set { this.otherAddressPostOfficeBox = value; }
		}

		public string OtherAddressCountry
		{
			get { return this.otherAddressCountry; }
			set { this.otherAddressCountry = value; }
		}

		public string MailingAddressStreet
		{
			get { return this.mailingAddressStreet; }
			set { this.mailingAddressStreet = value; }
		}

		public string MailingAddressCity
		{
			get { return this.mailingAddressCity; }
			set { this.mailingAddressCity = value; }
		}

		public string MailingAddressState
		{
			get { return this.mailingAddressState; }
			set { this.mailingAddressState = value; }
		}

		public string MailingAddressPostalCode
		{
			get { return this.mailingAddressPostalCode; }
			set { this.mailingAddressPostalCode = value; }
		}

		public string MailingAddressPostOfficeBox
		{
			get { return this.mailingAddressPostOfficeBox; }
			set { this.mailingAddressPostOfficeBox = value; }
		}

		public string MailingAddressCountry
		{
			get { return this.mailingAddressCountry; }
			set { this.mailingAddressCountry = value; }
		}

		public string MailingAddress
		{
			get { return this.mailingAddress; }
			set { this.mailingAddress = value; }
		}

		/// <summary>
		/// Accepts any OutlookFlagIcon value, including numbers that have no named member. An
		/// underlying value outside 0 to 255 makes SaveProperties throw OverflowException when it
		/// reaches this field.
		/// </summary>
		public OutlookFlagIcon FlagIcon
		{
			get { return this.flagIcon; }
			set { this.flagIcon = value; }
		}

		/// <summary>
		/// Same storage rules as FlagIcon; its load fallback is olNoFlag instead of olNoFlagIcon.
		/// </summary>
		public OutlookFlagStatus FlagStatus
		{
			get { return this.flagStatus; }
			set { this.flagStatus = value; }
		}

		/// <summary>
		/// Holds DateTime.MaxValue.Date when the stored value could not be read, and SaveProperties
		/// writes that marker back unchanged.
		/// </summary>
		public DateTime FlagDueBy
		{
			get { return this.flagDueBy; }
			set { this.flagDueBy = value; }
		}

		public string FlagRequest
		{
			get { return this.flagRequest; }
			set { this.flagRequest = value; }
		}

		public DateTime FlagCompleteTime
		{
			get { return this.flagCompleteTime; }
			set { this.flagCompleteTime = value; }
		}

		public string BusinessHomePage
		{
			get { return this.businessHomePage; }
			set { this.businessHomePage = value; }
		}

		public string OfficeLocation
		{
			get { return this.officeLocation; }
			set { this.officeLocation = value; }
		}

		public string Profession
		{
			get { return this.profession; }
			set { this.profession = value; }
		}

		public string ManagerName
		{
			get { return this.managerName; }
			set { this.managerName = value; }
		}

		public string AssistantName
		{
			get { return this.assistantName; }
			set { this.assistantName = value; }
		}

		public string NickName
		{
			get { return this.nickName; }
			set { this.nickName = value; }
		}

		public string Spouse
		{
			get { return this.spouse; }
			set { this.spouse = value; }
		}

		public DateTime Anniversary
		{
			get { return this.anniversary; }
			set { this.anniversary = value; }
		}

		public string NetMeetingServer
		{
			get { return this.netMeetingServer; }
			set { this.netMeetingServer = value; }
		}

		public string NetMeetingAlias
		{
			get { return this.netMeetingAlias; }
			set { this.netMeetingAlias = value; }
		}

		public string InternetFreeBusyAddress
		{
			get { return this.internetFreeBusyAddress; }
			set { this.internetFreeBusyAddress = value; }
		}
		
		public DateTime Birthday
		{
			get { return this.birthday; }
			set { this.birthday = value; }
		}

		#endregion properties

		/// <summary>
		/// Loads the contact fields as soon as the base constructor has set the item up from the
		/// DataSet. A failure to read any single property does not fail construction, since each
		/// read has its own catch. An exception from base.InitializeProperties, which sits outside
		/// those catches, does propagate out of the constructor.
		/// </summary>
		protected internal OlContactItem(DataSet ds) : base(ds) 
		{ 
			this.InitializeProperties(); 
		}
		
		/// <summary>
		/// Same pattern as the DataSet constructor, starting from an item id.
		/// </summary>
		protected internal OlContactItem(int id) : base(id) 
		{ 
			this.InitializeProperties(); 
		}
		
		/// <summary>
		/// Passes the revision on to the base along with the id. The fields are then loaded from
		/// whatever GenItem holds once the base constructor returns.
		/// </summary>
		protected internal OlContactItem(int id, int revision) : base(id, revision) 
		{ 
			this.InitializeProperties(); 
		}
		
		/// <summary>
		/// Like the other loading constructors, it fills the fields immediately, so reading a
		/// property right after construction returns loaded values rather than defaults.
		/// </summary>
		protected internal OlContactItem(TSItemHeader header) : base(header) 
		{ 
			this.InitializeProperties(); 
		}
		
		/// <summary>
		/// Header and revision go to the base unchanged before the fields load.
		/// </summary>
		protected internal OlContactItem(TSItemHeader header, int revision) : base(header, revision) 
		{ 
			this.InitializeProperties(); 
		}
		
		/// <summary>
		/// InitializeProperties reads from base.GenItem, so the fields reflect what it holds at
		/// this moment. Changes made to it later are not picked up until InitializeProperties runs
		/// again.
		/// </summary>
		protected internal OlContactItem(TSItem GenItem) : base(GenItem) 
		{ 
			this.InitializeProperties(); 
		}

		/// <summary>
		/// Does not call InitializeProperties, so string fields stay null, the four DateTime fields
		/// stay DateTime.MinValue and both flag enums hold 0. Saving straight away therefore writes
		/// MinValue dates, not the MaxValue.Date marker a failed read would leave. Here classID is
		/// the parameter, not the static field.
		/// </summary>
		protected internal OlContactItem(string name, int classID, TSItemHeader header) : base(name, classID, header)
		{
		}

		/// <summary>
		/// Identifies the parent by id instead of a header; the fields likewise keep CLR defaults
		/// until InitializeProperties is called.
		/// </summary>
		protected internal OlContactItem(string name, int classID, int parentID) : base(name, classID, parentID)
		{
		}

		/// <summary>
		/// Refreshes every contact field from GenItem, replacing any unsaved edits. Reading never
		/// stops early: each read sits in its own try/catch. A missing key, an unconvertible value
		/// or an unusable GenItem only sets that one field to its fallback, and the next read still
		/// runs. The fallbacks are null for strings, the no-flag enum members, and
		/// DateTime.MaxValue.Date for dates.
		/// </summary>
		public override void InitializeProperties()
		{
			// Runs first so the base class's own state is loaded before the contact fields. It is
			// not inside any try, so its exceptions reach the caller.
			base.InitializeProperties();

			// Item properties
			try { this.title = Convert.ToString(base.GenItem.GetProperty(TitleColName)); }
			catch (Exception) { this.title = null; }
			// Like Title above, if GetProperty or Convert.ToString throws, the field becomes null;
			// otherwise it keeps the converted text, which may be empty. Every string read below
			// follows this form.
			try { this.initials = Convert.ToString(base.GenItem.GetProperty(InitialsColName)); }
			catch (Exception) { this.initials = null; }
			try { this.firstName = Convert.ToString(base.GenItem.GetProperty(FirstNameColName)); }
			catch (Exception) { this.firstName = null; }
			try { this.middleName = Convert.ToString(base.GenItem.GetProperty(MiddleNameColName)); }
			catch (Exception) { this.middleName = null; }
			try { this.lastName = Convert.ToString(base.GenItem.GetProperty(LastNameColName)); }
			catch (Exception) { this.lastName = null; }
			try { this.suffix = Convert.ToString(base.GenItem.GetProperty(SuffixColName)); }
			catch (Exception) { this.suffix = null; }
			try { this.jobTitle = Convert.ToString(base.GenItem.GetProperty(JobTitleColName)); }
			catch (Exception) { this.jobTitle = null; }
			try { this.companyName = Convert.ToString(base.GenItem.GetProperty(CompanyNameColName)); }
			catch (Exception) { this.companyName = null; }
			try { this.department = Convert.ToString(base.GenItem.GetProperty(DepartmentColName)); }
			catch (Exception) { this.department = null; }
			try { this.fileAs = Convert.ToString(base.GenItem.GetProperty(FileAsColName)); }
			catch (Exception) { this.fileAs = null; }
			try { this.email1Address = Convert.ToString(base.GenItem.GetProperty(Email1AddressColName)); }
			catch (Exception) { this.email1Address = null; }
			try { this.email2Address = Convert.ToString(base.GenItem.GetProperty(Email2AddressColName)); }
			catch (Exception) { this.email2Address = null; }
			try { this.email3Address = Convert.ToString(base.GenItem.GetProperty(Email3AddressColName)); }
			catch (Exception) { this.email3Address = null; }
			try { this.email1DisplayName = Convert.ToString(base.GenItem.GetProperty(Email1DisplayNameColName)); }
			catch (Exception) { this.email1DisplayName = null; }
			try { this.email2DisplayName = Convert.ToString(base.GenItem.GetProperty(Email2DisplayNameColName)); }
			catch (Exception) { this.email2DisplayName = null; }
			try { this.email3DisplayName = Convert.ToString(base.GenItem.GetProperty(Email3DisplayNameColName)); }
			catch (Exception) { this.email3DisplayName = null; }
			try { this.webPage = Convert.ToString(base.GenItem.GetProperty(WebPageColName)); }
			catch (Exception) { this.webPage = null; }
			try { this.imAddress = Convert.ToString(base.GenItem.GetProperty(ImAddressColName)); }
			catch (Exception) { this.imAddress = null; }
			try { this.assistantTelephoneNumber = Convert.ToString(base.GenItem.GetProperty(AssistantTelephoneNumberColName)); }
			catch (Exception) { this.assistantTelephoneNumber = null; }
			try { this.businessTelephoneNumber = Convert.ToString(base.GenItem.GetProperty(BusinessTelephoneNumberColName)); }
			catch (Exception) { this.businessTelephoneNumber = null; }
			try { this.business2TelephoneNumber = Convert.ToString(base.GenItem.GetProperty(Business2TelephoneNumberColName)); }
			catch (Exception) { this.business2TelephoneNumber = null; }
			try { this.businessFaxNumber = Convert.ToString(base.GenItem.GetProperty(BusinessFaxNumberColName)); }
			catch (Exception) { this.businessFaxNumber = null; }
			try { this.callbackTelephoneNumber = Convert.ToString(base.GenItem.GetProperty(CallbackTelephoneNumberColName)); }
			catch (Exception) { this.callbackTelephoneNumber = null; }
			try { this.carTelephoneNumber = Convert.ToString(base.GenItem.GetProperty(CarTelephoneNumberColName)); }
			catch (Exception) { this.carTelephoneNumber = null; }
			try { this.companyMainTelephoneNumber = Convert.ToString(base.GenItem.GetProperty(CompanyMainTelephoneNumberColName)); }
			catch (Exception) { this.companyMainTelephoneNumber = null; }
			try { this.homeTelephoneNumber = Convert.ToString(base.GenItem.GetProperty(HomeTelephoneNumberColName)); }
			catch (Exception) { this.homeTelephoneNumber = null; }
			try { this.home2TelephoneNumber = Convert.ToString(base.GenItem.GetProperty(Home2TelephoneNumberColName)); }
			catch (Exception) { this.home2TelephoneNumber = null; }
			try { this.homeFaxNumber = Convert.ToString(base.GenItem.GetProperty(HomeFaxNumberColName)); }
			catch (Exception) { this.homeFaxNumber = null; }
			try { this.isdnNumber = Convert.ToString(base.GenItem.GetProperty(IsdnNumberColName)); }
			catch (Exception) { this.isdnNumber = null; }
			try { this.mobileTelephoneNumber = Convert.ToString(base.GenItem.GetProperty(MobileTelephoneNumberColName)); }
			catch (Exception) { this.mobileTelephoneNumber = null; }
			try { this.otherTelephoneNumber = Convert.ToString(base.GenItem.GetProperty(OtherTelephoneNumberColName)); }
			catch (Exception) { this.otherTelephoneNumber = null; }
			try { this.otherFaxNumber = Convert.ToString(base.GenItem.GetProperty(OtherFaxNumberColName)); }
			catch (Exception) { this.otherFaxNumber = null; }
			try { this.pagerNumber = Convert.ToString(base.GenItem.GetProperty(PagerNumberColName)); }
			catch (Exception) { this.pagerNumber = null; }
			try { this.primaryTelephoneNumber = Convert.ToString(base.GenItem.GetProperty(PrimaryTelephoneNumberColName)); }
			catch (Exception) { this.primaryTelephoneNumber = null; }
			try { this.radioTelephoneNumber = Convert.ToString(base.GenItem.GetProperty(RadioTelephoneNumberColName)); }
			catch (Exception) { this.radioTelephoneNumber = null; }
			try { this.telexNumber = Convert.ToString(base.GenItem.GetProperty(TelexNumberColName)); }
			catch (Exception) { this.telexNumber = null; }
			try { this.ttytddTelephoneNumber = Convert.ToString(base.GenItem.GetProperty(TtytddTelephoneNumberColName)); }
			catch (Exception) { this.ttytddTelephoneNumber = null; }
			try { this.businessAddress = Convert.ToString(base.GenItem.GetProperty(BusinessAddressColName)); }
			catch (Exception) { this.businessAddress = null; }
			try { this.businessAddressStreet = Convert.ToString(base.GenItem.GetProperty(BusinessAddressStreetColName)); }
			catch (Exception) { this.businessAddressStreet = null; }
			try { this.businessAddressCity = Convert.ToString(base.GenItem.GetProperty(BusinessAddressCityColName)); }
			catch (Exception) { this.businessAddressCity = null; }
			try { this.businessAddressState = Convert.ToString(base.GenItem.GetProperty(BusinessAddressStateColName)); }
			catch (Exception) { this.businessAddressState = null; }
			try { this.businessAddressPostalCode = Convert.ToString(base.GenItem.GetProperty(BusinessAddressPostalCodeColName)); }
			catch (Exception) { this.businessAddressPostalCode = null; }
			try { this.businessAddressPostOfficeBox = Convert.ToString(base.GenItem.GetProperty(BusinessAddressPostOfficeBoxColName)); }
			catch (Exception) { this.businessAddressPostOfficeBox = null; }
			try { this.businessAddressCountry = Convert.ToString(base.GenItem.GetProperty(BusinessAddressCountryColName)); }
			catch (Exception) { this.businessAddressCountry = null; }
			try { this.homeAddress = Convert.ToString(base.GenItem.GetProperty(HomeAddressColName)); }
			catch (Exception) { this.homeAddress = null; }
			try { this.homeAddressStreet = Convert.ToString(base.GenItem.GetProperty(HomeAddressStreetColName)); }
			catch (Exception) { this.homeAddressStreet = null; }
			try { this.homeAddressCity = Convert.ToString(base.GenItem.GetProperty(HomeAddressCityColName)); }
			catch (Exception) { this.homeAddressCity = null; }
			try { this.homeAddressState = Convert.ToString(base.GenItem.GetProperty(HomeAddressStateColName)); }
			catch (Exception) { this.homeAddressState = null; }
			try { this.homeAddressPostalCode = Convert.ToString(base.GenItem.GetProperty(HomeAddressPostalCodeColName)); }
			catch (Exception) { this.homeAddressPostalCode = null; }
			try { this.homeAddressPostOfficeBox = Convert.ToString(base.GenItem.GetProperty(HomeAddressPostOfficeBoxColName)); }
			catch (Exception) { this.homeAddressPostOfficeBox = null; }
			try { this.homeAddressCountry = Convert.ToString(base.GenItem.GetProperty(HomeAddressCountryColName)); }
			catch (Exception) { this.homeAddressCountry = null; }
			try { this.otherAddress = Convert.ToString(base.GenItem.GetProperty(OtherAddressColName)); }
			catch (Exception) { this.otherAddress = null; }
			try { this.otherAddressStreet = Convert.ToString(base.GenItem.GetProperty(OtherAddressStreetColName)); }
			catch (Exception) { this.otherAddressStreet = null; }
			try { this.otherAddressCity = Convert.ToString(base.GenItem.GetProperty(OtherAddressCityColName)); }
			catch (Exception) { this.otherAddressCity = null; }
			try { this.otherAddressState = Convert.ToString(base.GenItem.GetProperty(OtherAddressStateColName)); }
			catch (Exception) { this.otherAddressState = null; }
			try { this.otherAddressPostalCode = Convert.ToString(base.GenItem.GetProperty(OtherAddressPostalCodeColName)); }
			catch (Exception) { this.otherAddressPostalCode = null; }
			try { this.otherAddressPostOfficeBox = Convert.ToString(base.GenItem.GetProperty(OtherAddressPostOfficeBoxColName)); }
			catch (Exception) { this.otherAddressPostOfficeBox = null; }
			try { this.otherAddressCountry = Convert.ToString(base.GenItem.GetProperty(OtherAddressCountryColName)); }
			catch (Exception) { this.otherAddressCountry = null; }
			try { this.mailingAddressStreet = Convert.ToString(base.GenItem.GetProperty(MailingAddressStreetColName)); }
			catch (Exception) { this.mailingAddressStreet = null; }
			try { this.mailingAddressCity = Convert.ToString(base.GenItem.GetProperty(MailingAddressCityColName)); }
			catch (Exception) { this.mailingAddressCity = null; }
			try { this.mailingAddressState = Convert.ToString(base.GenItem.GetProperty(MailingAddressStateColName)); }
			catch (Exception) { this.mailingAddressState = null; }
			try { this.mailingAddressPostalCode = Convert.ToString(base.GenItem.GetProperty(MailingAddressPostalCodeColName)); }
			catch (Exception) { this.mailingAddressPostalCode = null; }
			try { this.mailingAddressPostOfficeBox = Convert.ToString(base.GenItem.GetProperty(MailingAddressPostOfficeBoxColName)); }
			catch (Exception) { this.mailingAddressPostOfficeBox = null; }
			try { this.mailingAddressCountry = Convert.ToString(base.GenItem.GetProperty(MailingAddressCountryColName)); }
			catch (Exception) { this.mailingAddressCountry = null; }
			try { this.mailingAddress = Convert.ToString(base.GenItem.GetProperty(MailingAddressColName)); }
			catch (Exception) { this.mailingAddress = null; }
			// A two-step conversion: Convert.ToInt32 on the stored value, then a cast. The cast
			// does not check that the number names a member, so a stored 200 becomes
			// (OutlookFlagIcon)200 rather than the fallback. A null value converts to 0 without
			// throwing, so it also skips the fallback. Only a throw, such as a FormatException
			// from a non-numeric string, gives olNoFlagIcon.
			try { this.flagIcon = (OutlookFlagIcon)Convert.ToInt32(base.GenItem.GetProperty(FlagIconColName)); }
			catch (Exception) { this.flagIcon = OutlookFlagIcon.olNoFlagIcon; }
			// Same conversion as the icon. A status written by SaveProperties comes back here as
			// the byte stored there, widened to Int32; for example, 2 saved reads back as 2.
			try { this.flagStatus = (OutlookFlagStatus)Convert.ToInt32(base.GenItem.GetProperty(FlagStatusColName)); }
			catch (Exception) { this.flagStatus = OutlookFlagStatus.olNoFlag; }
			// Convert.ToDateTime returns DateTime.MinValue for a null value but throws for DBNull
			// or an unparseable string. Only the throwing cases reach the fallback
			// DateTime.MaxValue.Date, the last day DateTime can hold, at midnight. An empty due
			// date can therefore load as either extreme, depending on what GetProperty returns.
			try { this.flagDueBy = Convert.ToDateTime(base.GenItem.GetProperty(FlagDueByColName)); }
			catch (Exception) { this.flagDueBy = DateTime.MaxValue.Date; }
			try { this.flagRequest = Convert.ToString(base.GenItem.GetProperty(FlagRequestColName)); }
			catch (Exception) { this.flagRequest = null; }
			// Follows the flagDueBy rules for null, DBNull and unparseable values.
			try { this.flagCompleteTime = Convert.ToDateTime(base.GenItem.GetProperty(FlagCompleteTimeColName)); }
			catch (Exception) { this.flagCompleteTime = DateTime.MaxValue.Date; }
			try { this.businessHomePage = Convert.ToString(base.GenItem.GetProperty(BusinessHomePageColName)); }
			catch (Exception) { this.businessHomePage = null; }
			try { this.officeLocation = Convert.ToString(base.GenItem.GetProperty(OfficeLocationColName)); }
			catch (Exception) { this.officeLocation = null; }
			try { this.profession = Convert.ToString(base.GenItem.GetProperty(ProfessionColName)); }
			catch (Exception) { this.profession = null; }
			try { this.managerName = Convert.ToString(base.GenItem.GetProperty(ManagerNameColName)); }
			catch (Exception) { this.managerName = null; }
			try { this.assistantName = Convert.ToString(base.GenItem.GetProperty(AssistantNameColName)); }
			catch (Exception) { this.assistantName = null; }
			try { this.nickName = Convert.ToString(base.GenItem.GetProperty(NickNameColName)); }
			catch (Exception) { this.nickName = null; }
			try { this.spouse = Convert.ToString(base.GenItem.GetProperty(SpouseColName)); }
			catch (Exception) { this.spouse = null; }
			// Same conversion and fallback as flagDueBy.
			try { this.anniversary = Convert.ToDateTime(base.GenItem.GetProperty(AnniversaryColName)); }
			catch (Exception) { this.anniversary = DateTime.MaxValue.Date; }
			try { this.netMeetingServer = Convert.ToString(base.GenItem.GetProperty(NetMeetingServerColName)); }
			catch (Exception) { this.netMeetingServer = null; }
			try { this.netMeetingAlias = Convert.ToString(base.GenItem.GetProperty(NetMeetingAliasColName)); }
			catch (Exception) { this.netMeetingAlias = null; }
			try { this.internetFreeBusyAddress = Convert.ToString(base.GenItem.GetProperty(InternetFreeBusyAddressColName)); }
			catch (Exception) { this.internetFreeBusyAddress = null; }
			// Same conversion and fallback as flagDueBy.
			try { this.birthday = Convert.ToDateTime(base.GenItem.GetProperty(BirthdayColName)); }
			catch (Exception) { this.birthday = DateTime.MaxValue.Date; }
		}


		/// <summary>
		/// Writes every contact field to GenItem after the base class saves its own data. All
		/// writes share one try, so the first SetProperty that throws stops the rest. Properties
		/// before it already hold the new values and those after it keep their old ones. The
		/// exception is then logged when enabled and rethrown.
		/// </summary>
		public override void SaveProperties()
		{
			// Sits outside the try, so an exception here leaves all contact properties unwritten
			// and is not logged by this method.
			base.SaveProperties();
			try
			{
				// Item properties
				base.GenItem.SetProperty(TitleColName, (this.title == null)?("") : (this.title));
				// Together with Title above, Initials, FirstName, MiddleName, LastName, Suffix,
				// CompanyName and the three email addresses are written as "" when null.
				base.GenItem.SetProperty(InitialsColName, (this.initials == null)?("") : (this.initials));
				base.GenItem.SetProperty(FirstNameColName, (this.firstName == null)?("") : (this.firstName));
				base.GenItem.SetProperty(MiddleNameColName, (this.middleName == null)?("") : (this.middleName));
				base.GenItem.SetProperty(LastNameColName, (this.lastName == null)?("") : (this.lastName));
				base.GenItem.SetProperty(SuffixColName, (this.suffix == null)?("") : (this.suffix));
				// JobTitle and every other string not listed for substitution goes to SetProperty
				// as is, null included. What a null becomes in storage is decided by GenItem, not
				// here.
				base.GenItem.SetProperty(JobTitleColName, this.jobTitle);
				base.GenItem.SetProperty(CompanyNameColName, (this.companyName == null)?("") : (this.companyName));
				base.GenItem.SetProperty(DepartmentColName, this.department);
				base.GenItem.SetProperty(FileAsColName, this.fileAs);
				base.GenItem.SetProperty(Email1AddressColName, (this.email1Address == null)?("") : (this.email1Address));
				base.GenItem.SetProperty(Email2AddressColName, (this.email2Address == null)?("") : (this.email2Address));
				base.GenItem.SetProperty(Email3AddressColName, (this.email3Address == null)?("") : (this.email3Address));
				// A null display name is passed on as null even when its address was just written
				// as "".
				base.GenItem.SetProperty(Email1DisplayNameColName, this.email1DisplayName);
				base.GenItem.SetProperty(Email2DisplayNameColName, this.email2DisplayName);
				base.GenItem.SetProperty(Email3DisplayNameColName, this.email3DisplayName);
				base.GenItem.SetProperty(WebPageColName, this.webPage);
				base.GenItem.SetProperty(ImAddressColName, this.imAddress);
				base.GenItem.SetProperty(AssistantTelephoneNumberColName, this.assistantTelephoneNumber);
				base.GenItem.SetProperty(BusinessTelephoneNumberColName, this.businessTelephoneNumber);
				base.GenItem.SetProperty(Business2TelephoneNumberColName, this.business2TelephoneNumber);
				base.GenItem.SetProperty(BusinessFaxNumberColName, this.businessFaxNumber);
				base.GenItem.SetProperty(CallbackTelephoneNumberColName, this.callbackTelephoneNumber);
				base.GenItem.SetProperty(CarTelephoneNumberColName, this.carTelephoneNumber);
				base.GenItem.SetProperty(CompanyMainTelephoneNumberColName, this.companyMainTelephoneNumber);
				base.GenItem.SetProperty(HomeTelephoneNumberColName, this.homeTelephoneNumber);
				base.GenItem.SetProperty(Home2TelephoneNumberColName, this.home2TelephoneNumber);
				base.GenItem.SetProperty(HomeFaxNumberColName, this.homeFaxNumber);
				base.GenItem.SetProperty(IsdnNumberColName, this.isdnNumber);
				base.GenItem.SetProperty(MobileTelephoneNumberColName, this.mobileTelephoneNumber);
				base.GenItem.SetProperty(OtherTelephoneNumberColName, this.otherTelephoneNumber);
				base.GenItem.SetProperty(OtherFaxNumberColName, this.otherFaxNumber);
				base.GenItem.SetProperty(PagerNumberColName, this.pagerNumber);
				base.GenItem.SetProperty(PrimaryTelephoneNumberColName, this.primaryTelephoneNumber);
				base.GenItem.SetProperty(RadioTelephoneNumberColName, this.radioTelephoneNumber);
				base.GenItem.SetProperty(TelexNumberColName, this.telexNumber);
				base.GenItem.SetProperty(TtytddTelephoneNumberColName, this.ttytddTelephoneNumber);
				// The whole-address strings and their parts are each written under their own key;
				// nothing here rebuilds one from the other before saving.
				base.GenItem.SetProperty(BusinessAddressColName, this.businessAddress);
				base.GenItem.SetProperty(BusinessAddressStreetColName, this.businessAddressStreet);
				base.GenItem.SetProperty(BusinessAddressCityColName, this.businessAddressCity);
				base.GenItem.SetProperty(BusinessAddressStateColName, this.businessAddressState);
				base.GenItem.SetProperty(BusinessAddressPostalCodeColName, this.businessAddressPostalCode);
				base.GenItem.SetProperty(BusinessAddressPostOfficeBoxColName, this.businessAddressPostOfficeBox);
				base.GenItem.SetProperty(BusinessAddressCountryColName, this.businessAddressCountry);
				base.GenItem.SetProperty(HomeAddressColName, this.homeAddress);
				base.GenItem.SetProperty(HomeAddressStreetColName, this.homeAddressStreet);
				base.GenItem.SetProperty(HomeAddressCityColName, this.homeAddressCity);
				base.GenItem.SetProperty(HomeAddressStateColName, this.homeAddressState);
				base.GenItem.SetProperty(HomeAddressPostalCodeColName, this.homeAddressPostalCode);
				base.GenItem.SetProperty(HomeAddressPostOfficeBoxColName, this.homeAddressPostOfficeBox);
				base.GenItem.SetProperty(HomeAddressCountryColName, this.homeAddressCountry);
				base.GenItem.SetProperty(OtherAddressColName, this.otherAddress);
				base.GenItem.SetProperty(OtherAddressStreetColName, this.otherAddressStreet);
				base.GenItem.SetProperty(OtherAddressCityColName, this.otherAddressCity);
				base.GenItem.SetProperty(OtherAddressStateColName, this.otherAddressState);
				base.GenItem.SetProperty(OtherAddressPostalCodeColName, this.otherAddressPostalCode);
				base.GenItem.SetProperty(OtherAddressPostOfficeBoxColName, this.otherAddressPostOfficeBox);
				base.GenItem.SetProperty(OtherAddressCountryColName, this.otherAddressCountry);
				base.GenItem.SetProperty(MailingAddressStreetColName, this.mailingAddressStreet);
				base.GenItem.SetProperty(MailingAddressCityColName, this.mailingAddressCity);
				base.GenItem.SetProperty(MailingAddressStateColName, this.mailingAddressState);
				base.GenItem.SetProperty(MailingAddressPostalCodeColName, this.mailingAddressPostalCode);
				base.GenItem.SetProperty(MailingAddressPostOfficeBoxColName, this.mailingAddressPostOfficeBox);
				base.GenItem.SetProperty(MailingAddressCountryColName, this.mailingAddressCountry);
				base.GenItem.SetProperty(MailingAddressColName, this.mailingAddress);
				// Convert.ToByte uses the enum's numeric value: a value of 2 writes byte 2, which
				// InitializeProperties reads back as 2. A value outside 0 to 255 throws
				// OverflowException and aborts the save at this point, with everything above
				// already written.
				base.GenItem.SetProperty(FlagIconColName, Convert.ToByte(this.flagIcon));
				base.GenItem.SetProperty(FlagStatusColName, Convert.ToByte(this.flagStatus));
				// Dates are written as DateTime with no substitution. The DateTime.MaxValue.Date
				// marker from a failed read, or DateTime.MinValue from an unloaded item, is stored
				// just like any other date.
				base.GenItem.SetProperty(FlagDueByColName, this.flagDueBy);
				base.GenItem.SetProperty(FlagRequestColName, this.flagRequest);
				base.GenItem.SetProperty(FlagCompleteTimeColName, this.flagCompleteTime);
				base.GenItem.SetProperty(BusinessHomePageColName, this.businessHomePage);
				base.GenItem.SetProperty(OfficeLocationColName, this.officeLocation);
				base.GenItem.SetProperty(ProfessionColName, this.profession);
				base.GenItem.SetProperty(ManagerNameColName, this.managerName);
				base.GenItem.SetProperty(AssistantNameColName, this.assistantName);
				base.GenItem.SetProperty(NickNameColName, this.nickName);
				base.GenItem.SetProperty(SpouseColName, this.spouse);
				// Same as the flag dates: whichever marker the field holds is saved unchanged.
				base.GenItem.SetProperty(AnniversaryColName, this.anniversary);
				base.GenItem.SetProperty(NetMeetingServerColName, this.netMeetingServer);
				base.GenItem.SetProperty(NetMeetingAliasColName, this.netMeetingAlias);
				base.GenItem.SetProperty(InternetFreeBusyAddressColName, this.internetFreeBusyAddress);
				base.GenItem.SetProperty(BirthdayColName, this.birthday);
			}
			catch(Exception ex)
			{
				// The logging has its own try with an empty catch, so a failure in the logger
				// cannot replace the save exception that is rethrown below.
				try
				{
					// Logs only when the ITEMS bit is set in the logger's Details flags. The
					// bitwise AND is non-zero exactly when that bit is on, whatever other bits are
					// set.
					if((Logger.LoggerSettingsClass.LoggerSettings.Details & Logger.ModuleLoggerDetailSettings.ITEMS) != 0){
						// Writes one line per failure. It starts with the local time from
						// DateTime.Now.ToString() in the current culture's format, then a fixed
						// tag naming the class and Save, then ex.ToString(), which carries the
						// type, message and stack trace. Fields are joined by semicolons, but the
						// exception text can itself contain semicolons and line breaks.
						Logger.TSLogger.Logger.Log(DateTime.Now.ToString() + ";TeamServer.Client.OutlookItems::OlContactItem::Save;" + ex.ToString());
					}
				}
				catch{}
				// Rethrows so the caller learns the save failed. By then GenItem may hold a mix of
				// new and old values, as described for the try above.
				throw ex;
			}
		}

		/// <summary>
		/// Builds its text from the public properties in a fixed order: FirstName, LastName and
		/// CompanyName, each added only when non-empty. It then adds at most one email, the first
		/// non-empty of Email1Address, Email2Address and Email3Address. Lines are separated by
		/// "\r\n".
		/// </summary>
		public override string ToString()
		{
			// Starts empty, so a contact with none of these values gives "" rather than null.
			string res = "";
			if(!String.IsNullOrEmpty(this.FirstName)){
				res += this.FirstName;
			}
			// The separator goes before each later line, not after the first. So when FirstName is
			// empty the result begins with a line break: LastName "L" alone gives "\r\nL".
			if(!String.IsNullOrEmpty(this.LastName)){
				res += "\r\n" + this.LastName;
			}
			if(!String.IsNullOrEmpty(this.CompanyName)){
				res += "\r\n" + this.CompanyName;
			}
			// Falls through to the next address only when the previous one is null or empty.
			// Example: FirstName "F", LastName empty, CompanyName "C", Email1Address empty,
			// Email2Address "E2" and Email3Address "E3" give "F\r\nC\r\nE2". E3 is left out
			// because an earlier address was found.
			if(!String.IsNullOrEmpty(this.Email1Address)){
				res += "\r\n" + this.Email1Address;
			}else if (!String.IsNullOrEmpty(this.Email2Address)){
				res += "\r\n" + this.Email2Address;
			}else if (!String.IsNullOrEmpty(this.Email3Address)){
				res += "\r\n" + this.Email3Address;
			}
			return res;
		}
	}
}
