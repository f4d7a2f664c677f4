/*
 * Mirrors one Outlook contact as a TeamServer item whose fields live in named columns, reached
 * through the base class indexer. SetProperties copies a live Outlook contact into those columns.
 * CreateInOutlook goes the other way: it writes the stored binary into the target folder, reopens
 * the contact, writes the columns and attachments back and saves. HasChanges decides whether a
 * fresh copy is needed, and CheckForDuplicates looks for an existing unmapped contact to adopt
 * before one is created. The methods share EntryID/StoreID, the CustomFields flags PropsChanged
 * and HasPicture, and a rule that DateTime.MaxValue.Date stands for Outlook's empty date
 * OlItem.OutlookWrongDate.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.IO;
using System.Threading;

using OutlookProvider;
using Exception = System.Exception;

using Microsoft.Win32;

using TeamServer.Configuration;
using TeamServer.Classes;
using TeamServer.Classes.Factory;
using TeamServer.Logger;
using TeamServer.Utils;
using TeamServer.Utils.SystemMonitor;

using TeamServer.Client.SDK;
using TeamServer.Client.OutlookItems.OlData;
using TeamServer.Client.OutlookItems.Properties;

using OutShare.OlItems.Common;
using TalleLix.Common;

using Application = System.Windows.Forms.Application;

namespace TeamServer.Client.OutlookItems
{
    /// <summary>
    /// Contact-specific OlItem. Every public and DataSet/header constructor passes classID to the
    /// base, while the two name/classID constructors take the caller's class id instead.
    /// </summary>
    public class OlContactItem: OlItem
    {
        /// <summary>
        /// Fixed identifier string paired with classID; nothing in this class reads it.
        /// </summary>
        public static readonly string classGUID = "A445BBAC-8678-448e-9D67-D409392DF238";
        /// <summary>
        /// Class id handed to the base constructors, so items built here are stored under id 25.
        /// </summary>
        public static readonly int classID = 25;

        /// <summary>
        /// Column-name constants. Every typed property below reads and writes the base indexer with
        /// one of these keys, so changing a value here changes where that field is stored, not just
        /// a label.
        /// </summary>
        public static readonly string ItemIDColName = "ItemID";
        public static readonly string TitleColName = "Title";
        public static readonly string InitialsColName = "Initials";
        public static readonly string FirstNameColName = "FirstName";
        public static readonly string MiddleNameColName = "MiddleName";
        public static readonly string LastNameColName = "LastName";
        public static readonly string SuffixColName = "Suffix";
        public static readonly string JobTitleColName = "JobTitle";
        public static readonly string CompanyNameColName = "CompanyName";
        public static readonly string DepartmentColName = "Department";
        public static readonly string FileAsColName = "FileAs";
        /// <summary>
        /// The three e-mail columns also feed CheckForDuplicates and ToString, so their contents
        /// decide duplicate matching and the display text.
        /// </summary>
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
        /// <summary>
        /// Each address comes as a whole-address column plus street, city, state, postal code, PO
        /// box and country columns; SetProperties and CreateInOutlook copy every part
        /// independently.
        /// </summary>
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
        /// <summary>
        /// Flag columns. Icon and status hold enum values, due-by and complete time hold dates that
        /// use the DateTime.MaxValue.Date sentinel, and request holds text.
        /// </summary>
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

        /// <summary>
        /// CustomFields key, not a column. SetProperties writes the string "True" here when the
        /// Outlook contact has a picture and removes the key otherwise; CreateInOutlook tests it to
        /// route a position -1 attachment to AddPicture.
        /// </summary>
        public static readonly string HasPictureCP = "HasPicture";

        #region class Properties
        /// <summary>
        /// Converts the base value with Convert.ToInt32, so callers always get an int whatever type
        /// the base stores; only derived code may set it.
        /// </summary>
        public override int ItemID
        {
            // Convert.ToInt32 returns 0 for a null base value.
            get { return Convert.ToInt32(base.ItemID); }
            protected set { base.ItemID = value; }
        }

        //---------------------------------------
        public string Title
        {
            // String getters go through Convert.ToString, which returns an empty string for null
            // or DBNull, so none of these properties hands back null even when the column was
            // stored as null.
            get { return Convert.ToString(this[TitleColName]); }
            // The setter stores the value as given, null included; the getter's conversion is the
            // only place null becomes empty.
            set { this[TitleColName] = (object)value; }
        }
        //---------------------------------------
        public string Initials
        {
            get { return Convert.ToString(this[InitialsColName]); }
            set { this[InitialsColName] = (object)value; }
        }
        //---------------------------------------
        public string FirstName
        {
            get { return Convert.ToString(this[FirstNameColName]); }
            set { this[FirstNameColName] = (object)value; }
        }
        //---------------------------------------
        public string MiddleName
        {
            get { return Convert.ToString(this[MiddleNameColName]); }
            set { this[MiddleNameColName] = (object)value; }
        }
        //---------------------------------------
        public string LastName
        {
            get { return Convert.ToString(this[LastNameColName]); }
            set { this[LastNameColName] = (object)value; }
        }
        //---------------------------------------
        public string Suffix
        {
            get { return Convert.ToString(this[SuffixColName]); }
            set { this[SuffixColName] = (object)value; }
        }
        //---------------------------------------
        public string JobTitle
        {
            get { return Convert.ToString(this[JobTitleColName]); }
            set { this[JobTitleColName] = (object)value; }
        }
        //---------------------------------------
        public string CompanyName
        {
            get { return Convert.ToString(this[CompanyNameColName]); }
            set { this[CompanyNameColName] = (object)value; }
        }
        //---------------------------------------
        public string Department
        {
            get { return Convert.ToString(this[DepartmentColName]); }
            set { this[DepartmentColName] = (object)value; }
        }
        //---------------------------------------
        public string FileAs
        {
            get { return Convert.ToString(this[FileAsColName]); }
            set { this[FileAsColName] = (object)value; }
        }
        //---------------------------------------
        public string Email1Address
        {
            // Email1Address is the first address CheckForDuplicates searches on and the preferred
            // address in ToString.
            get { return Convert.ToString(this[Email1AddressColName]); }
            set { this[Email1AddressColName] = (object)value; }
        }
        //---------------------------------------
        public string Email2Address
        {
            get { return Convert.ToString(this[Email2AddressColName]); }
            set { this[Email2AddressColName] = (object)value; }
        }
        //---------------------------------------
        public string Email3Address
        {
            get { return Convert.ToString(this[Email3AddressColName]); }
            set { this[Email3AddressColName] = (object)value; }
        }
        //---------------------------------------
        public string Email1DisplayName
        {
            get { return Convert.ToString(this[Email1DisplayNameColName]); }
            set { this[Email1DisplayNameColName] = (object)value; }
        }
        //---------------------------------------
        public string Email2DisplayName
        {
            get { return Convert.ToString(this[Email2DisplayNameColName]); }
            set { this[Email2DisplayNameColName] = (object)value; }
        }
        //---------------------------------------
        public string Email3DisplayName
        {
            get { return Convert.ToString(this[Email3DisplayNameColName]); }
            set { this[Email3DisplayNameColName] = (object)value; }
        }
        //---------------------------------------
        public string WebPage
        {
            get { return Convert.ToString(this[WebPageColName]); }
            set { this[WebPageColName] = (object)value; }
        }
        //---------------------------------------
        public string ImAddress
        {
            // The column is spelled ImAddress while the Outlook property is IMAddress; the mapping
            // in SetProperties and CreateInOutlook pairs them explicitly.
            get { return Convert.ToString(this[ImAddressColName]); }
            set { this[ImAddressColName] = (object)value; }
        }
        //---------------------------------------
        public string AssistantTelephoneNumber
        {
            get { return Convert.ToString(this[AssistantTelephoneNumberColName]); }
            set { this[AssistantTelephoneNumberColName] = (object)value; }
        }
        //---------------------------------------
        public string BusinessTelephoneNumber
        {
            get { return Convert.ToString(this[BusinessTelephoneNumberColName]); }
            set { this[BusinessTelephoneNumberColName] = (object)value; }
        }
        //---------------------------------------
        public string Business2TelephoneNumber
        {
            get { return Convert.ToString(this[Business2TelephoneNumberColName]); }
            set { this[Business2TelephoneNumberColName] = (object)value; }
        }
        //---------------------------------------
        public string BusinessFaxNumber
        {
            get { return Convert.ToString(this[BusinessFaxNumberColName]); }
            set { this[BusinessFaxNumberColName] = (object)value; }
        }
        //---------------------------------------
        public string CallbackTelephoneNumber
        {
            get { return Convert.ToString(this[CallbackTelephoneNumberColName]); }
            set { this[CallbackTelephoneNumberColName] = (object)value; }
        }
        //---------------------------------------
        public string CarTelephoneNumber
        {
            get { return Convert.ToString(this[CarTelephoneNumberColName]); }
            set { this[CarTelephoneNumberColName] = (object)value; }
        }
        //---------------------------------------
        public string CompanyMainTelephoneNumber
        {
            get { return Convert.ToString(this[CompanyMainTelephoneNumberColName]); }
            set { this[CompanyMainTelephoneNumberColName] = (object)value; }
        }
        //---------------------------------------
        public string HomeTelephoneNumber
        {
            get { return Convert.ToString(this[HomeTelephoneNumberColName]); }
            set { this[HomeTelephoneNumberColName] = (object)value; }
        }
        //---------------------------------------
        public string Home2TelephoneNumber
        {
            get { return Convert.ToString(this[Home2TelephoneNumberColName]); }
            set { this[Home2TelephoneNumberColName] = (object)value; }
        }
        //---------------------------------------
        public string HomeFaxNumber
        {
            get { return Convert.ToString(this[HomeFaxNumberColName]); }
            set { this[HomeFaxNumberColName] = (object)value; }
        }
        //---------------------------------------
        public string IsdnNumber
        {
            // Maps to Outlook's ISDNNumber; only the capitalisation differs.
            get { return Convert.ToString(this[IsdnNumberColName]); }
            set { this[IsdnNumberColName] = (object)value; }
        }
        //---------------------------------------
        public string MobileTelephoneNumber
        {
            get { return Convert.ToString(this[MobileTelephoneNumberColName]); }
            set { this[MobileTelephoneNumberColName] = (object)value; }
        }
        //---------------------------------------
        public string OtherTelephoneNumber
        {
            get { return Convert.ToString(this[OtherTelephoneNumberColName]); }
            set { this[OtherTelephoneNumberColName] = (object)value; }
        }
        //---------------------------------------
        public string OtherFaxNumber
        {
            get { return Convert.ToString(this[OtherFaxNumberColName]); }
            set { this[OtherFaxNumberColName] = (object)value; }
        }
        //---------------------------------------
        public string PagerNumber
        {
            get { return Convert.ToString(this[PagerNumberColName]); }
            set { this[PagerNumberColName] = (object)value; }
        }
        //---------------------------------------
        public string PrimaryTelephoneNumber
        {
            get { return Convert.ToString(this[PrimaryTelephoneNumberColName]); }
            set { this[PrimaryTelephoneNumberColName] = (object)value; }
        }
        //---------------------------------------
        public string RadioTelephoneNumber
        {
            get { return Convert.ToString(this[RadioTelephoneNumberColName]); }
            set { this[RadioTelephoneNumberColName] = (object)value; }
        }
        //---------------------------------------
        public string TelexNumber
        {
            get { return Convert.ToString(this[TelexNumberColName]); }
            set { this[TelexNumberColName] = (object)value; }
        }
        //---------------------------------------
        public string TtytddTelephoneNumber
        {
            // Maps to Outlook's TTYTDDTelephoneNumber.
            get { return Convert.ToString(this[TtytddTelephoneNumberColName]); }
            set { this[TtytddTelephoneNumberColName] = (object)value; }
        }
        //---------------------------------------
        public string BusinessAddress
        {
            get { return Convert.ToString(this[BusinessAddressColName]); }
            set { this[BusinessAddressColName] = (object)value; }
        }
        //---------------------------------------
        public string BusinessAddressStreet
        {
            get { return Convert.ToString(this[BusinessAddressStreetColName]); }
            set { this[BusinessAddressStreetColName] = (object)value; }
        }
        //---------------------------------------
        public string BusinessAddressCity
        {
            get { return Convert.ToString(this[BusinessAddressCityColName]); }
            set { this[BusinessAddressCityColName] = (object)value; }
        }
        //---------------------------------------
        public string BusinessAddressState
        {
            get { return Convert.ToString(this[BusinessAddressStateColName]); }
            set { this[BusinessAddressStateColName] = (object)value; }
        }
        //---------------------------------------
        public string BusinessAddressPostalCode
        {
            get { return Convert.ToString(this[BusinessAddressPostalCodeColName]); }
            set { this[BusinessAddressPostalCodeColName] = (object)value; }
        }
        //---------------------------------------
        public string BusinessAddressPostOfficeBox
        {
            get { return Convert.ToString(this[BusinessAddressPostOfficeBoxColName]); }
            set { this[BusinessAddressPostOfficeBoxColName] = (object)value; }
        }
        //---------------------------------------
        public string BusinessAddressCountry
        {
            get { return Convert.ToString(this[BusinessAddressCountryColName]); }
            set { this[BusinessAddressCountryColName] = (object)value; }
        }
        //---------------------------------------
        public string HomeAddress
        {
            get { return Convert.ToString(this[HomeAddressColName]); }
            set { this[HomeAddressColName] = (object)value; }
        }
        //---------------------------------------
        public string HomeAddressStreet
        {
            get { return Convert.ToString(this[HomeAddressStreetColName]); }
            set { this[HomeAddressStreetColName] = (object)value; }
        }
        //---------------------------------------
        public string HomeAddressCity
        {
            get { return Convert.ToString(this[HomeAddressCityColName]); }
            set { this[HomeAddressCityColName] = (object)value; }
        }
        //---------------------------------------
        public string HomeAddressState
        {
            get { return Convert.ToString(this[HomeAddressStateColName]); }
            set { this[HomeAddressStateColName] = (object)value; }
        }
        //---------------------------------------
        public string HomeAddressPostalCode
        {
            get { return Convert.ToString(this[HomeAddressPostalCodeColName]); }
            set { this[HomeAddressPostalCodeColName] = (object)value; }
        }
        //---------------------------------------
        public string HomeAddressPostOfficeBox
        {
            get { return Convert.ToString(this[HomeAddressPostOfficeBoxColName]); }
            set { this[HomeAddressPostOfficeBoxColName] = (object)value; }
        }
        //---------------------------------------
        public string HomeAddressCountry
        {
            get { return Convert.ToString(this[HomeAddressCountryColName]); }
            set { this[HomeAddressCountryColName] = (object)value; }
        }
        //---------------------------------------
        public string OtherAddress
        {
            get { return Convert.ToString(this[OtherAddressColName]); }
            set { this[OtherAddressColName] = (object)value; }
        }
        //---------------------------------------
        public string OtherAddressStreet
        {
            get { return Convert.ToString(this[OtherAddressStreetColName]); }
            set { this[OtherAddressStreetColName] = (object)value; }
        }
        //---------------------------------------
        public string OtherAddressCity
        {
            get { return Convert.ToString(this[OtherAddressCityColName]); }
            set { this[OtherAddressCityColName] = (object)value; }
        }
        //---------------------------------------
        public string OtherAddressState
        {
            get { return Convert.ToString(this[OtherAddressStateColName]); }
            set { this[OtherAddressStateColName] = (object)value; }
        }
        //---------------------------------------
        public string OtherAddressPostalCode
        {
            get { return Convert.ToString(this[OtherAddressPostalCodeColName]); }
            set { this[OtherAddressPostalCodeColName] = (object)value; }
        }
        //---------------------------------------
        public string OtherAddressPostOfficeBox
        {
            get { return Convert.ToString(this[OtherAddressPostOfficeBoxColName]); }
            set { this[OtherAddressPostOfficeBoxColName] = (object)value; }
        }
        //---------------------------------------
        public string OtherAddressCountry
        {
            get { return Convert.ToString(this[OtherAddressCountryColName]); }
            set { this[OtherAddressCountryColName] = (object)value; }
        }

        public string MailingAddressStreet
        {
            get { return Convert.ToString(this[MailingAddressStreetColName]); }
            set { this[MailingAddressStreetColName] = (object)value; }
        }
        //---------------------------------------
        public string MailingAddressCity
        {
            get { return Convert.ToString(this[MailingAddressCityColName]); }
            set { this[MailingAddressCityColName] = (object)value; }
        }
        //---------------------------------------
        public string MailingAddressState
        {
            get { return Convert.ToString(this[MailingAddressStateColName]); }
            set { this[MailingAddressStateColName] = (object)value; }
        }
        //---------------------------------------
        public string MailingAddressPostalCode
        {
            get { return Convert.ToString(this[MailingAddressPostalCodeColName]); }
            set { this[MailingAddressPostalCodeColName] = (object)value; }
        }
        //---------------------------------------
        public string MailingAddressPostOfficeBox
        {
            get { return Convert.ToString(this[MailingAddressPostOfficeBoxColName]); }
            set { this[MailingAddressPostOfficeBoxColName] = (object)value; }
        }
        //---------------------------------------
        public string MailingAddressCountry
        {
            get { return Convert.ToString(this[MailingAddressCountryColName]); }
            set { this[MailingAddressCountryColName] = (object)value; }
        }
        //---------------------------------------
        public string MailingAddress
        {
            // The combined mailing address is stored separately from its parts, and both are
            // written back independently.
            get { return Convert.ToString(this[MailingAddressColName]); }
            set { this[MailingAddressColName] = (object)value; }
        }
        //---------------------------------------
        public OutlookFlagIcon FlagIcon
        {
            // The stored value is the boxed enum; Convert.ToInt32 unboxes it (or a plain int) and
            // the cast restores the enum. A null column becomes 0, the enum's zero value.
            get { return (OutlookFlagIcon)Convert.ToInt32(this[FlagIconColName]); }
            // Stores the enum itself rather than its int value; the getter's conversion accepts
            // either form.
            set { this[FlagIconColName] = (object)value; }
        }
        //---------------------------------------
        public OutlookFlagStatus FlagStatus
        {
            // Same int round trip as FlagIcon; the value comes from a raw MAPI field in
            // SetProperties.
            get { return (OutlookFlagStatus)Convert.ToInt32(this[FlagStatusColName]); }
            set { this[FlagStatusColName] = (object)value; }
        }
        //---------------------------------------
        public DateTime FlagDueBy
        {
            // Convert.ToDateTime on a null column gives DateTime.MinValue, while SetProperties
            // marks "no date" with DateTime.MaxValue.Date, so MinValue here means the column was
            // never filled.
            get { return Convert.ToDateTime(this[FlagDueByColName]); }
            set { this[FlagDueByColName] = value; }
        }
        //---------------------------------------
        public string FlagRequest
        {
            // Filled through NamedProps.GetContactFlagRequest rather than a direct Outlook
            // property.
            get { return Convert.ToString(this[FlagRequestColName]); }
            set { this[FlagRequestColName] = (object)value; }
        }
        //---------------------------------------
        public DateTime FlagCompleteTime
        {
            // Holds local time. SetProperties adds OlItem.UTCDiff hours on read and
            // CreateInOutlook subtracts them on write; the MaxValue.Date sentinel skips both
            // shifts.
            get { return Convert.ToDateTime(this[FlagCompleteTimeColName]); }
            set { this[FlagCompleteTimeColName] = (object)value; }
        }

        //---------------------------------------
        public string BusinessHomePage
        {
            get { return Convert.ToString(this[BusinessHomePageColName]); }
            set { this[BusinessHomePageColName] = (object)value; }
        }
        //---------------------------------------
        public string OfficeLocation
        {
            get { return Convert.ToString(this[OfficeLocationColName]); }
            set { this[OfficeLocationColName] = (object)value; }
        }
        //---------------------------------------
        public string Profession
        {
            get { return Convert.ToString(this[ProfessionColName]); }
            set { this[ProfessionColName] = (object)value; }
        }
        //---------------------------------------
        public string ManagerName
        {
            get { return Convert.ToString(this[ManagerNameColName]); }
            set { this[ManagerNameColName] = (object)value; }
        }
        //---------------------------------------
        public string AssistantName
        {
            get { return Convert.ToString(this[AssistantNameColName]); }
            set { this[AssistantNameColName] = (object)value; }
        }
        //---------------------------------------
        public string NickName
        {
            get { return Convert.ToString(this[NickNameColName]); }
            set { this[NickNameColName] = (object)value; }
        }
        //---------------------------------------
        public string Spouse
        {
            get { return Convert.ToString(this[SpouseColName]); }
            set { this[SpouseColName] = (object)value; }
        }
        //---------------------------------------
        public DateTime Anniversary
        {
            // Unlike FlagCompleteTime, no UTC shift is applied; only the empty-date sentinel is
            // translated.
            get { return Convert.ToDateTime(this[AnniversaryColName]); }
            set { this[AnniversaryColName] = (object)value; }
        }
        //---------------------------------------
        public string NetMeetingServer
        {
            get { return Convert.ToString(this[NetMeetingServerColName]); }
            set { this[NetMeetingServerColName] = (object)value; }
        }
        //---------------------------------------
        public string NetMeetingAlias
        {
            get { return Convert.ToString(this[NetMeetingAliasColName]); }
            set { this[NetMeetingAliasColName] = (object)value; }
        }
        //---------------------------------------
        public string InternetFreeBusyAddress
        {
            get { return Convert.ToString(this[InternetFreeBusyAddressColName]); }
            set { this[InternetFreeBusyAddressColName] = (object)value; }
        }
        //---------------------------------------
        public DateTime Birthday
        {
            // Same sentinel handling as Anniversary: DateTime.MaxValue.Date means Outlook had no
            // birthday.
            get { return Convert.ToDateTime(this[BirthdayColName]); }
            set { this[BirthdayColName] = (object)value; }
        }
        #endregion class Properties

        #region constructors
        /// <summary>
        /// Creates a new item under a parent id and fills it from the Outlook objects.
        /// SetProperties' return value is ignored, so a non-contact Outlook object leaves only the
        /// base properties set.
        /// </summary>
        public OlContactItem(OdItem odItem, object outlookItem, string name, int parentID) :
            base(name, classID, parentID)
        {
            SetProperties(odItem, outlookItem);
        }

        /// <summary>
        /// Same as the parent-id form but takes the parent folder object.
        /// </summary>
        public OlContactItem(OdItem odItem, object outlookItem, string name, OlFolder parent) :
            base(name, classID, parent)
        {
            SetProperties(odItem, outlookItem);
        }

        /// <summary>
        /// Loads from a DataSet. These stored-item constructors call InitializeProperties instead
        /// of SetProperties, because no Outlook object is involved.
        /// </summary>
        protected internal OlContactItem(DataSet ds) : base(ds)
        {
            InitializeProperties();
        }

        /// <summary>
        /// Loads by item id, passing -1 as the revision to the base.
        /// </summary>
        public OlContactItem(int itemID) : base(itemID, -1, classID)
        {
            InitializeProperties();
        }

        /// <summary>
        /// Loads a specific revision of the item.
        /// </summary>
        public OlContactItem(int itemID, int revision) : base(itemID, revision, classID)
        {
            InitializeProperties(); ;
        }

        /// <summary>
        /// Private overload that lets the caller choose the class id.
        /// </summary>
        private OlContactItem(int itemID, int revision, int classID)
            : base(itemID, revision, classID)
        {
            InitializeProperties();
        }

        /// <summary>
        /// Builds from an existing item header.
        /// </summary>
        protected internal OlContactItem(TSItemHeader header) : base(header)
        {
            InitializeProperties();
        }

        protected internal OlContactItem(TSItemHeader header, int revision)  : base(header, revision)
        {
            InitializeProperties();
        }

        /// <summary>
        /// Wraps a generic TSItem as a contact.
        /// </summary>
        protected internal OlContactItem(TeamServer.Classes.TSItem genItem) : base(genItem)
        {
            InitializeProperties();
        }

        /// <summary>
        /// Neither of these two name/classID constructors calls InitializeProperties or
        /// SetProperties, so the caller must fill the item.
        /// </summary>
        protected internal OlContactItem(string name, int classID, TSItemHeader header) : base(name, classID, header)
        {}

        /// <summary>
        /// Creates under a parent id with a caller-chosen class id and leaves the fields unset.
        /// </summary>
        protected internal OlContactItem(string name, int classID, int parentID) : base(name, classID, parentID)
        {}
        #endregion constructors

        #region methods
        //-------------------------------------------------------
        public override bool HasChanges(OdItem odItem, object outlookItem, OlFolder parent)
        {
            // Only an Outlook item with the same EntryID is compared field by field; a different
            // EntryID always counts as a change and falls through to the final return true.
            if (odItem.EntryID == this.EntryID)
            {
                ContactItem outlookContactItem = outlookItem as ContactItem;

                // LastModificationTime
                DateTime olDateTime = OlItem.GetDateTimeWithoutMillisecs(outlookContactItem.LastModificationTime);
                // Both sides are truncated to whole seconds. SetProperties stored the time via
                // GetDateTimeWithoutMillisecs, so 10:00:05.730 in Outlook and 10:00:05 in storage
                // compare equal. The unread state must match as well.
                if (olDateTime == this.LastModificationTime &&
                    outlookContactItem.UnRead == this.UnRead)
                {
                    // True when the parent's sync filter is on and its Attachment flag is set. In
                    // that mode any stored attachment counts as a change, whatever Outlook holds.
                    bool attstatus = parent.SynchFilterOn && parent.SynchFilter.Attachment;
                    if (attstatus && base.Attachments.Count > 0)
                    {
                        return true;
                    }
                    // Without that filter, a change is reported only when the Outlook and stored
                    // attachment counts differ; attachment contents are not compared.
                    if (!attstatus && outlookContactItem.Attachments.Count != this.Attachments.Count)
                    {
                        return true;
                    }
                    if (TSSettingsEx.LogEnabled)
                    {
                        TSLogger.LogDebug("TeamServer.Client.OutlookItems.OlContactItem::SetProps", "no changes in " + this.EntryID + " // " + this.ItemID);
                    }
                    // Equal time, unread state and attachment check means the item needs no
                    // resync.
                    return false;
                }
            }

            // Reached on an EntryID mismatch or when time or unread state differ.
            return true;
        }
        //-------------------------------------------------------
        public override bool SetProperties(OdItem odItem, object outlookItem)
        {
            DateTime dtS = DateTime.Now;
            TimeSpan timeSpan = new TimeSpan(dtS.Ticks);

            // Base properties are taken from the OdItem before the cast, so a non-contact Outlook
            // object still updates them and the method then returns false.
            this.SetBaseProperties(odItem, true, true);
            ContactItem outlookContactItem = outlookItem as ContactItem;
            if (outlookContactItem == null)
            {
                return false;
            }
            // From here on every column is overwritten from Outlook; nothing is merged with the
            // stored values.
            this.ItemType = OutlookItemType.Contact;
            this.Body = outlookContactItem.Body;
            this.Importance = (OutShare.OlItems.Common.OutlookImportance)outlookContactItem.Importance;
            this.Categories = this.GetCategories(outlookContactItem.Categories);
            this.Sensitivity = (OutShare.OlItems.Common.OutlookSensitivity)outlookContactItem.Sensitivity;
            this.Subject = outlookContactItem.Subject;
            // The subject prefix has no ContactItem property, so it is read as a raw MAPI field by
            // CDO tag; Convert.ToString turns a missing field into an empty string.
            this.SubjectPrefix = Convert.ToString(outlookContactItem.get_Fields(CDOConstants.PR_SUBJECT_PREFIX));
            this.UnRead = outlookContactItem.UnRead;
            this.OlItemSize = outlookContactItem.Size;
            // Attachments are copied using the current parent folder, which may bring its sync
            // filter into play.
            this.SetAttachments(outlookContactItem.Attachments, this.Parent as OlFolder);
            // Stored without milliseconds so that HasChanges can compare it directly with
            // Outlook's value.
            this.LastModificationTime = OlItem.GetDateTimeWithoutMillisecs(outlookContactItem.LastModificationTime);
            this.CreationTime = OlItem.GetDateTimeWithoutMillisecs(outlookContactItem.CreationTime);
            this.Links = this.GetLinks(outlookContactItem.Links);

            //---
            this.Title = (outlookContactItem.Title == null) ? "" : outlookContactItem.Title;
            // Title, the name fields, CompanyName and the three e-mail addresses are stored as
            // empty strings when Outlook returns null; the remaining text fields are copied as
            // they come, so they may be stored as null.
            this.Initials = (outlookContactItem.Initials == null) ? "" : outlookContactItem.Initials;
            this.FirstName = (outlookContactItem.FirstName == null) ? "" : outlookContactItem.FirstName;
            this.MiddleName = (outlookContactItem.MiddleName == null) ? "" : outlookContactItem.MiddleName;
            this.LastName = (outlookContactItem.LastName == null) ? "" : outlookContactItem.LastName;
            this.Suffix = (outlookContactItem.Suffix == null) ? "" : outlookContactItem.Suffix;
            this.JobTitle = outlookContactItem.JobTitle;
            this.CompanyName = (outlookContactItem.CompanyName == null) ? "" : outlookContactItem.CompanyName;
            this.Department = outlookContactItem.Department;
            this.FileAs = outlookContactItem.FileAs;
            this.Email1Address = (outlookContactItem.Email1Address == null) ? "" : outlookContactItem.Email1Address;
            this.Email2Address = (outlookContactItem.Email2Address == null) ? "" : outlookContactItem.Email2Address;
            this.Email3Address = (outlookContactItem.Email3Address == null) ? "" : outlookContactItem.Email3Address;
            this.Email1DisplayName = outlookContactItem.Email1DisplayName;
            this.Email2DisplayName = outlookContactItem.Email2DisplayName;
            this.Email3DisplayName = outlookContactItem.Email3DisplayName;
            this.WebPage = outlookContactItem.WebPage;
            // The IMAddress/ImAddress spelling change is handled here and reversed in
            // CreateInOutlook.
            this.ImAddress = outlookContactItem.IMAddress;
            this.AssistantTelephoneNumber = outlookContactItem.AssistantTelephoneNumber;
            this.BusinessTelephoneNumber = outlookContactItem.BusinessTelephoneNumber;
            this.Business2TelephoneNumber = outlookContactItem.Business2TelephoneNumber;
            this.BusinessFaxNumber = outlookContactItem.BusinessFaxNumber;
            this.CallbackTelephoneNumber = outlookContactItem.CallbackTelephoneNumber;
            this.CarTelephoneNumber = outlookContactItem.CarTelephoneNumber;
            this.CompanyMainTelephoneNumber = outlookContactItem.CompanyMainTelephoneNumber;
            this.HomeTelephoneNumber = outlookContactItem.HomeTelephoneNumber;
            this.Home2TelephoneNumber = outlookContactItem.Home2TelephoneNumber;
            this.HomeFaxNumber = outlookContactItem.HomeFaxNumber;
            this.IsdnNumber = outlookContactItem.ISDNNumber;
            this.MobileTelephoneNumber = outlookContactItem.MobileTelephoneNumber;
            this.OtherTelephoneNumber = outlookContactItem.OtherTelephoneNumber;
            this.OtherFaxNumber = outlookContactItem.OtherFaxNumber;
            this.PagerNumber = outlookContactItem.PagerNumber;
            this.PrimaryTelephoneNumber = outlookContactItem.PrimaryTelephoneNumber;
            this.RadioTelephoneNumber = outlookContactItem.RadioTelephoneNumber;
            this.TelexNumber = outlookContactItem.TelexNumber;
            this.TtytddTelephoneNumber = outlookContactItem.TTYTDDTelephoneNumber;
            this.BusinessAddress = outlookContactItem.BusinessAddress;
            this.BusinessAddressStreet = outlookContactItem.BusinessAddressStreet;
            this.BusinessAddressCity = outlookContactItem.BusinessAddressCity;
            this.BusinessAddressState = outlookContactItem.BusinessAddressState;
            this.BusinessAddressPostalCode = outlookContactItem.BusinessAddressPostalCode;
            this.BusinessAddressPostOfficeBox = outlookContactItem.BusinessAddressPostOfficeBox;
            this.BusinessAddressCountry = outlookContactItem.BusinessAddressCountry;
            this.HomeAddress = outlookContactItem.HomeAddress;
            this.HomeAddressStreet = outlookContactItem.HomeAddressStreet;
            this.HomeAddressCity = outlookContactItem.HomeAddressCity;
            this.HomeAddressState = outlookContactItem.HomeAddressState;
            this.HomeAddressPostalCode = outlookContactItem.HomeAddressPostalCode;
            this.HomeAddressPostOfficeBox = outlookContactItem.HomeAddressPostOfficeBox;
            this.HomeAddressCountry = outlookContactItem.HomeAddressCountry;
            this.OtherAddress = outlookContactItem.OtherAddress;
            this.OtherAddressStreet = outlookContactItem.OtherAddressStreet;
            this.OtherAddressCity = outlookContactItem.OtherAddressCity;
            this.OtherAddressState = outlookContactItem.OtherAddressState;
            this.OtherAddressPostalCode = outlookContactItem.OtherAddressPostalCode;
            this.OtherAddressPostOfficeBox = outlookContactItem.OtherAddressPostOfficeBox;
            this.OtherAddressCountry = outlookContactItem.OtherAddressCountry;
            this.MailingAddressStreet = outlookContactItem.MailingAddressStreet;
            this.MailingAddressCity = outlookContactItem.MailingAddressCity;
            this.MailingAddressState = outlookContactItem.MailingAddressState;
            this.MailingAddressPostalCode = outlookContactItem.MailingAddressPostalCode;
            this.MailingAddressPostOfficeBox = outlookContactItem.MailingAddressPostOfficeBox;
            this.MailingAddressCountry = outlookContactItem.MailingAddressCountry;
            this.MailingAddress = outlookContactItem.MailingAddress;

            // Icon and status are read as raw MAPI fields and converted with Convert.ToInt32, so a
            // missing field becomes 0 before the enum cast.
            this.FlagIcon = (OutlookFlagIcon)Convert.ToInt32(outlookContactItem.get_Fields(CDOConstants.PR_FLAG_ICON));
            this.FlagStatus = (OutlookFlagStatus)Convert.ToInt32(outlookContactItem.get_Fields(CDOConstants.PR_FLAG_STATUS));
            // Due-by and request are named properties, read through the NamedProps helpers.
            this.FlagDueBy = NamedProps.GetContactFlagDueBy(outlookContactItem);
            this.FlagRequest = NamedProps.GetContactFlagRequest(outlookContactItem);

            //---
            object fld = outlookContactItem.get_Fields(CDOConstants.PR_FLAG_COMPLETE_TIME);
            // A missing complete-time field is treated like Outlook's empty date so that both
            // cases map to the same sentinel below.
            DateTime prFlagComplTime = (fld == null) ? OlItem.OutlookWrongDate : Convert.ToDateTime(fld);
            // The empty date becomes DateTime.MaxValue.Date. Any other value is shifted by UTCDiff
            // hours and truncated: with UTCDiff 2, 08:30:00.400 is stored as 10:30:00.
            this.FlagCompleteTime = (prFlagComplTime == OlItem.OutlookWrongDate) ? DateTime.MaxValue.Date
                : OlItem.GetDateTimeWithoutMillisecs(prFlagComplTime.AddHours(OlItem.UTCDiff));
            //---
            this.BusinessHomePage = outlookContactItem.BusinessHomePage;
            // Plain text copies with no null substitution.
            this.OfficeLocation = outlookContactItem.OfficeLocation;
            this.Profession = outlookContactItem.Profession;
            this.ManagerName = outlookContactItem.ManagerName;
            this.AssistantName = outlookContactItem.AssistantName;
            this.NickName = outlookContactItem.NickName;
            this.Spouse = outlookContactItem.Spouse;

            //---
            DateTime dt = outlookContactItem.Anniversary;
            // Outlook's empty-date value is stored as DateTime.MaxValue.Date; CreateInOutlook
            // turns it back into OutlookWrongDate.
            this.Anniversary = (dt == OlItem.OutlookWrongDate) ? DateTime.MaxValue.Date : dt;
            //---
            this.NetMeetingServer = outlookContactItem.NetMeetingServer;
            this.NetMeetingAlias = outlookContactItem.NetMeetingAlias;
            this.InternetFreeBusyAddress = outlookContactItem.InternetFreeBusyAddress;

            //---
            dt = outlookContactItem.Birthday;
            // The Birthday sentinel is handled the same way as Anniversary.
            this.Birthday = (dt == OlItem.OutlookWrongDate) ? DateTime.MaxValue.Date : dt;
            // The picture itself is not copied here; only the flag records that one exists.
            bool hasPicture = outlookContactItem.HasPicture;
            if (hasPicture)
            {
                // Written as true.ToString(), which is "True". CreateInOutlook compares against
                // the same expression, so both sides must keep using that form.
                this.CustomFields[OlContactItem.HasPictureCP] = true.ToString();
            }
            else
            {
                // Removing the key, rather than writing "False", clears a flag left by an earlier
                // sync once the picture is gone.
                this.CustomFields.Remove(OlContactItem.HasPictureCP);
            }

            timeSpan = new TimeSpan(DateTime.Now.Ticks);

            // True means the input was a ContactItem and every column was refreshed.
            return true;
        }

        public override void DeleteFromOutlook()
        {
            // Deletes the Outlook contact this item is mapped to, by its stored ids.
            OlContactItem.DeleteFromOutlook(this.EntryID, this.StoreID);
        }

        /// <summary>
        /// Removes a contact from Outlook by ids. A lookup failure returns silently, and any other
        /// error is logged rather than thrown.
        /// </summary>
        public static void DeleteFromOutlook(string EntryID, string StoreID)
        {
            try
            {
                ContactItem outlookContactItem = null;
                try
                {
                    // An id that cannot be resolved is treated as already deleted, so the method
                    // returns without logging.
                    outlookContactItem = (OutlookProvider.ContactItem)OdSession.OlNS.GetItemFromID(EntryID, StoreID);
                }
                catch
                {
                    return;
                }
                try
                {
                    // Lock failures are ignored, and the delete goes ahead either way.
                    OdSession.Instance.LockItem(EntryID, StoreID, true);
                }
                catch
                {}
                // Failure of this first, unguarded Delete is the only error that reaches the outer
                // catch and the log.
                outlookContactItem.Delete();
                try
                {
                    // A second lock and Delete on the same object follow; any exception from them
                    // is swallowed.
                    OdSession.Instance.LockItem(EntryID, StoreID, true);
                }
                catch
                {}
                try
                {
                    outlookContactItem.Delete();
                }
                catch
                {}
                // Releases the Outlook object through the session after the deletes.
                OdSession.Dispose(outlookContactItem);
                outlookContactItem = null;
            }
            catch (Exception ex)
            {
                // Catches every error not swallowed above, so callers never see an exception.
                TSLogger.LogError("TeamServer.Client.OutlookItems.OlContactItem::DeleteFromOutlook", ex);
            }
        }

        public override bool CreateInOutlook()
        {
            // Normal creation, into the item's mapped folder, with ids recorded.
            return this.CreateInOutlook(false);
        }

        /// <summary>
        /// Writes this item into Outlook. It first places the stored binary, overwriting the mapped
        /// item when it is still in the same folder and otherwise creating a new one. It then
        /// reopens the contact as a ContactItem, applies the fields and attachments, and saves.
        /// With temporary set, the target is the Deleted Items folder of the default store, no ids
        /// are recorded, and the finally block shows the contact modally and then deletes it.
        /// Returns true on success; on failure it logs and returns false.
        /// </summary>
        public override bool CreateInOutlook(bool temporary)
        {
            DateTime dtS = DateTime.Now;
            TimeSpan timeSpan = new TimeSpan(dtS.Ticks);

            ContactItem outlookContactItem = null;
            OdItem odItem = null;
            byte[] olBin = null;
            string ParentEntryID = null;
            string ParentStoreID = null;
            int parentID = 0;
            try
            {
                // The parent id is used for the folder lookup, for the public/shared check and for
                // error recording in the outer catch.
                parentID = this.GenericObject.ParentID;
                if (TSSettingsEx.LogEnabled)
                {
                    TSLogger.LogData("TeamServer.Client.OutlookItems.OlContactItem::CreateInOutlook", this.ItemID.ToString() + ", parentID = " + parentID);
                }

                if (temporary)
                {
                    // Temporary copies go to the Deleted Items folder of the default store, not to
                    // the mapped parent.
                    ParentEntryID = OdSession.Instance.DeletedItemsEntryID;
                    ParentStoreID = OdSession.Instance.DefaultStoreID;
                }
                else
                {
                    // Both ids are filled by ref and may stay null when the parent has no Outlook
                    // mapping, which is caught just below.
                    this.OlFolderAdapter.GetEntryIDAndStoreID(parentID, ref ParentEntryID, ref ParentStoreID);
                }
                // Pause for the configured delay, then pump the Windows message queue. The same
                // pair follows most Outlook calls in this class.
                Thread.Sleep(TSSystemTimeMonitor.Delay);
                Application.DoEvents();

                // Without a target folder there is nothing to write into. The throw reaches the
                // outer catch, which records the failure through UpdateCreateInOutlookError.
                if (string.IsNullOrEmpty(ParentEntryID) || string.IsNullOrEmpty(ParentStoreID))
                {
                    TSLogger.LogError("TeamServer.Client.OutlookItems.OlContactItem::CreateInOutlook", new Exception("Parent Folder EntryID or StoreID are empty"));
                    throw new Exception("Parent EntryID or StoreID is empty");
                }

                List<AttachmentInfo> lstAtts = null;
                string outlookAttFolder = null;
                // Runs only for a real (non-temporary) write to a mapped item whose
                // AttachmentsExcluded custom field is true. The attachments currently in Outlook
                // are saved to disk first, so they can be re-added after the binary overwrite.
                // Convert.ToBoolean gives false for a missing field.
                if (!temporary &&
                    !string.IsNullOrEmpty(this.EntryID) && !string.IsNullOrEmpty(this.StoreID) &&
                    Convert.ToBoolean(this.CustomFields[OlItem.AttachmentsExcludedPropName]))
                {
                    outlookContactItem = (OutlookProvider.ContactItem)OdSession.OlNS.GetItemFromID(this.EntryID, StoreID);
                    Thread.Sleep(TSSystemTimeMonitor.Delay);
                    Application.DoEvents();

                    OutlookProvider.Attachments outlookAtts = outlookContactItem.Attachments;
                    if (outlookAtts.Count > 0)
                    {
                        lstAtts = new List<AttachmentInfo>();
                        // A new GUID-named folder under FilesPath keeps each call's saved files
                        // apart; it is deleted after the files are re-added.
                        outlookAttFolder = Path.Combine(TSSettings.FilesPath, Guid.NewGuid().ToString());
                        Directory.CreateDirectory(outlookAttFolder);
                        this.SaveAttsInList(lstAtts, outlookAtts, outlookAttFolder);
                        Thread.Sleep(TSSystemTimeMonitor.Delay);
                        Application.DoEvents();
                    }
                    // The attachment collection and the contact are released before the binary is
                    // written, so no open Outlook object refers to the old content.
                    OdSession.Dispose(outlookAtts);
                    outlookAtts = null;


                    OdSession.Dispose(outlookContactItem);
                    outlookContactItem = null;
                }

                // The stored binary is required. Without it the else branch throws and nothing is
                // written to Outlook.
                if (this.Bin != null)
                {
                    // An existing Outlook item is reused only for a non-temporary write to an item
                    // that already has ids.
                    if (!temporary && !string.IsNullOrEmpty(this.EntryID) && !string.IsNullOrEmpty(this.StoreID))
                    {
                        try
                        {
                            odItem = OdSession.Instance.GetOdItemFromID(this.EntryID, StoreID);
                            if (odItem != null)
                            {
                                // If the mapped item now sits in another folder, it is dropped and
                                // a new item is created in the target folder; the old one is left
                                // where it is.
                                if (odItem.Folder.EntryID != ParentEntryID ||
                                    odItem.Folder.StoreID != ParentStoreID)
                                {
                                    odItem = null;
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // A failed lookup is logged and treated as "no existing item", so a
                            // new one is created.
                            TSLogger.LogError("TeamServer.Client.OutlookItems.OlContactItem::CreateInOutlook", ex);
                            odItem = null;
                        }
                        Thread.Sleep(TSSystemTimeMonitor.Delay);
                        Application.DoEvents();
                    }

                    if (odItem != null)
                    {
                        // The current binary is copied into olBin before being replaced. If both
                        // apply attempts below fail, that copy is written back to restore the
                        // item.
                        OdSession.Instance.LockItem(odItem.EntryID, odItem.StoreID, true);
                        olBin = new byte[odItem.Bin.Length];
                        odItem.Bin.CopyTo(olBin, 0);

                        odItem.Bin = this.Bin;
                        odItem.Submit();
                    }
                    else
                    {
                        // A new item is built in the target folder directly from the stored
                        // binary.
                        OdFolder odFolder = OdSession.Instance.Folders.Find(null, ParentEntryID, ParentStoreID);
                        odItem = odFolder.CreateItem(this.Bin, null);
                        odItem.Submit();
                    }

                    if (!temporary)
                    {
                        // The adapter and this object get the new ids, so later syncs address the
                        // item just written. Temporary copies are never recorded.
                        this.OlItemAdapter.SetEntryIDAndStoreID(this.ItemID, odItem.EntryID, odItem.StoreID);
                        this.EntryID = odItem.EntryID;
                        this.StoreID = odItem.StoreID;
                    }
                    Thread.Sleep(TSSystemTimeMonitor.Delay);
                    Application.DoEvents();
                }
                else
                {
                    throw new Exception("Bin does not exist");
                }

                // Up to two attempts reopen the contact and apply the fields. A failed attempt is
                // logged, the contact is released and the next attempt starts again from the top.
                // The first full pass returns true from inside the loop.
                for (int i = 0; i < 2; ++i)
                {
                    try
                    {
                        outlookContactItem = (OutlookProvider.ContactItem)OdSession.OlNS.GetItemFromID(odItem.EntryID, odItem.StoreID);
                        if (outlookContactItem == null)
                        {
                            // An unresolved item skips this attempt without logging.
                            continue;
                        }
                        Thread.Sleep(TSSystemTimeMonitor.Delay);
                        Application.DoEvents();

                        // The folder kind comes back as a string. Only the two literals below get
                        // special treatment; any other value is handled like a private folder.
                        string isPublic = OlFolderAdapter.IsFolderPublic(parentID);
                        if (isPublic == "Shared Folders")
                        {
                            // In shared folders the item is always marked unread.
                            outlookContactItem.UnRead = true;
                            OlFolder OlParent = (OlFolder)this.Parent;
                            if (OlParent.SharingFilterOn && OlParent.SharingFilter.filter.body)
                            {
                                // When the parent's sharing filter hides bodies, the body is
                                // replaced by a fixed resource text instead of the real one.
                                outlookContactItem.Body = Resources.BODY_NOT_SHARED;
                            }
                            else if (string.IsNullOrEmpty(outlookContactItem.Body) && !string.IsNullOrEmpty(this.Body) ||
                              this.CustomFields[OlItem.PropsChanged] == true.ToString())
                            {
                                // The condition groups as (Outlook body empty and stored body
                                // non-empty) or PropsChanged "True". So an existing Outlook body
                                // is only overwritten when properties changed.
                                outlookContactItem.Body = this.Body;
                            }
                        }
                        else
                        {
                            if (isPublic == "Public Folders")
                            {
                                // Items in public folders are also forced unread; other folders
                                // take the stored unread state.
                                outlookContactItem.UnRead = true;
                            }
                            else
                            {
                                outlookContactItem.UnRead = this.UnRead;
                            }
                            // Same body rule as the shared branch, without the sharing filter.
                            if (string.IsNullOrEmpty(outlookContactItem.Body) && !string.IsNullOrEmpty(this.Body) ||
                                this.CustomFields[OlItem.PropsChanged] == true.ToString())
                            {
                                outlookContactItem.Body = this.Body;
                            }
                        }
                        // A differing subject is written back except on private items, which keep
                        // the subject Outlook already has.
                        if (outlookContactItem.Subject != this.Subject && this.Sensitivity != OutlookSensitivity.Private)
                        {
                            outlookContactItem.Subject = this.Subject;
                        }

                        // The full field write happens only when PropsChanged is "True"; otherwise
                        // the binary written above is all that changes.
                        if (this.CustomFields[OlItem.PropsChanged] == true.ToString())
                        {
                            outlookContactItem.Importance = (OutlookProvider.OlImportance)this.Importance;
                            outlookContactItem.Categories = this.GetOlCategories();
                            outlookContactItem.Sensitivity = (OutlookProvider.OlSensitivity)this.Sensitivity;

                            //---
                            if (outlookContactItem.Title != this.Title)
                            {
                                // The six name fields are assigned only when they differ. Every
                                // field after Suffix is assigned unconditionally.
                                outlookContactItem.Title = this.Title;
                            }
                            if (outlookContactItem.Initials != this.Initials)
                            {
                                outlookContactItem.Initials = this.Initials;
                            }
                            if (outlookContactItem.FirstName != this.FirstName)
                            {
                                outlookContactItem.FirstName = this.FirstName;
                            }
                            if (outlookContactItem.MiddleName != this.MiddleName)
                            {
                                outlookContactItem.MiddleName = this.MiddleName;
                            }
                            if (outlookContactItem.LastName != this.LastName)
                            {
                                outlookContactItem.LastName = this.LastName;
                            }
                            if (outlookContactItem.Suffix != this.Suffix)
                            {
                                outlookContactItem.Suffix = this.Suffix;
                            }
                            outlookContactItem.JobTitle = this.JobTitle;
                            outlookContactItem.CompanyName = this.CompanyName;
                            outlookContactItem.Department = this.Department;
                            outlookContactItem.FileAs = this.FileAs;
                            outlookContactItem.Email1Address = this.Email1Address;
                            outlookContactItem.Email2Address = this.Email2Address;
                            outlookContactItem.Email3Address = this.Email3Address;
                            // Display names and the IM address are written only when
                            // OutlookVersion is above 9; on older versions Outlook keeps whatever
                            // values it has.
                            if (OdSession.Instance.OutlookVersion > 9)
                            {
                                outlookContactItem.Email1DisplayName = this.Email1DisplayName;
                                outlookContactItem.Email2DisplayName = this.Email2DisplayName;
                                outlookContactItem.Email3DisplayName = this.Email3DisplayName;
                                outlookContactItem.IMAddress = this.ImAddress;
                            }
                            outlookContactItem.WebPage = this.WebPage;
                            outlookContactItem.AssistantTelephoneNumber = this.AssistantTelephoneNumber;
                            outlookContactItem.BusinessTelephoneNumber = this.BusinessTelephoneNumber;
                            outlookContactItem.Business2TelephoneNumber = this.Business2TelephoneNumber;
                            outlookContactItem.BusinessFaxNumber = this.BusinessFaxNumber;
                            outlookContactItem.CallbackTelephoneNumber = this.CallbackTelephoneNumber;
                            outlookContactItem.CarTelephoneNumber = this.CarTelephoneNumber;
                            outlookContactItem.CompanyMainTelephoneNumber = this.CompanyMainTelephoneNumber;
                            outlookContactItem.HomeTelephoneNumber = this.HomeTelephoneNumber;
                            outlookContactItem.Home2TelephoneNumber = this.Home2TelephoneNumber;
                            outlookContactItem.HomeFaxNumber = this.HomeFaxNumber;
                            outlookContactItem.ISDNNumber = this.IsdnNumber;
                            outlookContactItem.MobileTelephoneNumber = this.MobileTelephoneNumber;
                            outlookContactItem.OtherTelephoneNumber = this.OtherTelephoneNumber;
                            outlookContactItem.OtherFaxNumber = this.OtherFaxNumber;
                            outlookContactItem.PagerNumber = this.PagerNumber;
                            outlookContactItem.PrimaryTelephoneNumber = this.PrimaryTelephoneNumber;
                            outlookContactItem.RadioTelephoneNumber = this.RadioTelephoneNumber;
                            outlookContactItem.TelexNumber = this.TelexNumber;
                            outlookContactItem.TTYTDDTelephoneNumber = this.TtytddTelephoneNumber;
                            outlookContactItem.BusinessAddress = this.BusinessAddress;
                            outlookContactItem.BusinessAddressStreet = this.BusinessAddressStreet;
                            outlookContactItem.BusinessAddressCity = this.BusinessAddressCity;
                            outlookContactItem.BusinessAddressState = this.BusinessAddressState;
                            outlookContactItem.BusinessAddressPostalCode = this.BusinessAddressPostalCode;
                            outlookContactItem.BusinessAddressPostOfficeBox = this.BusinessAddressPostOfficeBox;
                            outlookContactItem.BusinessAddressCountry = this.BusinessAddressCountry;
                            outlookContactItem.HomeAddress = this.HomeAddress;
                            outlookContactItem.HomeAddressStreet = this.HomeAddressStreet;
                            outlookContactItem.HomeAddressCity = this.HomeAddressCity;
                            outlookContactItem.HomeAddressState = this.HomeAddressState;
                            outlookContactItem.HomeAddressPostalCode = this.HomeAddressPostalCode;
                            outlookContactItem.HomeAddressPostOfficeBox = this.HomeAddressPostOfficeBox;
                            outlookContactItem.HomeAddressCountry = this.HomeAddressCountry;
                            outlookContactItem.OtherAddress = this.OtherAddress;
                            outlookContactItem.OtherAddressStreet = this.OtherAddressStreet;
                            outlookContactItem.OtherAddressCity = this.OtherAddressCity;
                            outlookContactItem.OtherAddressState = this.OtherAddressState;
                            outlookContactItem.OtherAddressPostalCode = this.OtherAddressPostalCode;
                            outlookContactItem.OtherAddressPostOfficeBox = this.OtherAddressPostOfficeBox;
                            outlookContactItem.OtherAddressCountry = this.OtherAddressCountry;
                            outlookContactItem.MailingAddressStreet = this.MailingAddressStreet;
                            outlookContactItem.MailingAddressCity = this.MailingAddressCity;
                            outlookContactItem.MailingAddressState = this.MailingAddressState;
                            outlookContactItem.MailingAddressPostalCode = this.MailingAddressPostalCode;
                            outlookContactItem.MailingAddressPostOfficeBox = this.MailingAddressPostOfficeBox;
                            outlookContactItem.MailingAddressCountry = this.MailingAddressCountry;
                            outlookContactItem.MailingAddress = this.MailingAddress;


                            // Icon and status go back as ints through raw MAPI fields, mirroring
                            // how SetProperties read them.
                            outlookContactItem.set_Fields(CDOConstants.PR_FLAG_ICON, (int)this.FlagIcon);
                            outlookContactItem.set_Fields(CDOConstants.PR_FLAG_STATUS, (int)this.FlagStatus);
                            NamedProps.SetContactFlagDueBy(outlookContactItem, this.FlagDueBy);
                            NamedProps.SetContactFlagRequest(outlookContactItem, this.FlagRequest);
                            // Reverses SetProperties. The sentinel date becomes OutlookWrongDate;
                            // any other value has UTCDiff hours subtracted, so with UTCDiff 2 a
                            // stored 10:30 is written as 08:30.
                            outlookContactItem.set_Fields(CDOConstants.PR_FLAG_COMPLETE_TIME, 
                                (this.FlagCompleteTime.Date == DateTime.MaxValue.Date) ? OlItem.OutlookWrongDate
                                : this.FlagCompleteTime.AddHours(-OlItem.UTCDiff));
                            outlookContactItem.BusinessHomePage = this.BusinessHomePage;
                            outlookContactItem.OfficeLocation = this.OfficeLocation;
                            outlookContactItem.Profession = this.Profession;
                            outlookContactItem.ManagerName = this.ManagerName;
                            outlookContactItem.AssistantName = this.AssistantName;
                            outlookContactItem.NickName = this.NickName;
                            outlookContactItem.Spouse = this.Spouse;
                            //---
                            outlookContactItem.Anniversary = (this.Anniversary.Date == DateTime.MaxValue.Date) ? OlItem.OutlookWrongDate : this.Anniversary;
                            outlookContactItem.NetMeetingServer = this.NetMeetingServer;
                            outlookContactItem.NetMeetingAlias = this.NetMeetingAlias;
                            outlookContactItem.InternetFreeBusyAddress = this.InternetFreeBusyAddress;
                            //---
                            outlookContactItem.Birthday = (this.Birthday.Date == DateTime.MaxValue.Date) ? OlItem.OutlookWrongDate : this.Birthday;
                            Thread.Sleep(TSSystemTimeMonitor.Delay);
                            Application.DoEvents();
                        }

                        Thread.Sleep(TSSystemTimeMonitor.Delay);
                        Application.DoEvents();

                        // The attachments saved from Outlook before the overwrite are re-added,
                        // each under a fresh item lock. A failed Add is logged and rethrown, which
                        // ends this attempt and leads to a retry.
                        if (lstAtts != null)
                        {
                            foreach (AttachmentInfo ai in lstAtts)
                            {
                                try
                                {
                                    OdSession.Instance.LockItem(odItem.EntryID, odItem.StoreID, true);
                                    outlookContactItem.Attachments.Add(ai.Path, ai.Type, ai.Position, ai.DisplayName);
                                }
                                catch (Exception ex)
                                {
                                    TSLogger.LogError("ContactItem / CreateInOutlook / Attatchments.Add ( " + ai.Path + " , " + ai.Type + " , " + ai.Position + " , " + ai.DisplayName + " ) ", ex);
                                    throw (ex);
                                }

                                Thread.Sleep(TSSystemTimeMonitor.Delay);
                                Application.DoEvents();
                            }
                            // The list is cleared only after every Add has succeeded; the folder
                            // delete ignores errors, so leftover files cannot fail the call.
                            lstAtts.Clear();
                            lstAtts = null;
                            try
                            {
                                Directory.Delete(outlookAttFolder, true);
                            }
                            catch
                            {}
                        }
                        else
                        {
                            // Otherwise the stored attachments are used. Each one defaults to
                            // position 1 and type 1, unless its CustomInfo holds "position;type".
                            int position = 1;
                            int type = 1;
                            int iSemicolon = 0;
                            string attCustomInfo = null;
                            for (int j = 0; j < base.Attachments.Count; ++j)
                            {
                                attCustomInfo = base.Attachments[j].CustomInfo;
                                if (!string.IsNullOrEmpty(attCustomInfo))
                                {
                                    iSemicolon = attCustomInfo.IndexOf(';');
                                    // A semicolon at index 0, or none at all, keeps the defaults.
                                    // With "3;1", position is 3 and type is 1. If the position
                                    // parses but the type does not, the new position is kept with
                                    // type 1.
                                    if (iSemicolon > 0)
                                    {
                                        try
                                        {
                                            position = int.Parse(attCustomInfo.Substring(0, iSemicolon));
                                            type = int.Parse(attCustomInfo.Substring(iSemicolon + 1));
                                        }
                                        catch
                                        {}
                                    }
                                }

                                // The local file is copied into FilesPath under the attachment's
                                // FileName, overwriting any file of that name, so Outlook receives
                                // the intended file name.
                                string fullFileName = Path.Combine(TSSettings.FilesPath, base.Attachments[j].FileName);
                                string localPath = base.Attachments[j].LocalPath;
                                File.Copy(localPath, fullFileName, true);
                                Thread.Sleep(TSSystemTimeMonitor.Delay);
                                Application.DoEvents();
                                

                                // With the HasPicture flag set, an attachment at position -1
                                // becomes the contact picture through AddPicture instead of a
                                // regular attachment.
                                if (this.CustomFields[OlContactItem.HasPictureCP] == true.ToString() && position == -1)
                                {
                                    outlookContactItem.AddPicture(fullFileName);
                                }
                                else
                                {
                                    try
                                    {
                                        OdSession.Instance.LockItem(odItem.EntryID, odItem.StoreID, true);
                                        // Each Add is done under a fresh item lock. A failure is
                                        // logged (guarded so logging cannot mask it) and rethrown
                                        // into the attempt's catch.
                                        outlookContactItem.Attachments.Add(fullFileName, type, position, base.Attachments[j].FileName);
                                    }
                                    catch (Exception ex)
                                    {
                                        try
                                        {
                                            TSLogger.LogError("OlContactItem / CreateInOutlook / Attatchments.Add ( " + fullFileName + " , " + type + " , " + position + " , " + Attachments[j].FileName + " ) ", ex);
                                        }
                                        catch
                                        {}
                                        throw (ex);
                                    }
                                }

                                Thread.Sleep(TSSystemTimeMonitor.Delay);
                                Application.DoEvents();

                                try
                                {
                                    // The temporary copy is removed; a failure is only logged, so
                                    // it never fails the create.
                                    File.Delete(fullFileName);
                                }
                                catch (Exception ex)
                                {
                                    TSLogger.LogError("TeamServer.Client.OutlookItems::OlContactItem::CreateInOutlook - Delete tmp Attachment", ex);
                                }

                                Thread.Sleep(TSSystemTimeMonitor.Delay);
                                Application.DoEvents();

                                Thread.Sleep(TSSystemTimeMonitor.Delay);
                                Application.DoEvents();
                                // Reset before the next attachment, so one attachment's CustomInfo
                                // never carries over to the next.
                                position = 1;
                                type = 1;
                            }
                        }

                        // Lock, then Save, so that all field and attachment changes are persisted
                        // in one save.
                        OdSession.Instance.LockItem(odItem.EntryID, odItem.StoreID, true);
                        outlookContactItem.Save();
                        Thread.Sleep(TSSystemTimeMonitor.Delay);
                        Application.DoEvents();

                        if (!temporary)
                        {
                            // Outlook's post-save modification time is recorded for this item's
                            // later change checks.
                            this.OlItemAdapter.SetOlLastModified(outlookContactItem.LastModificationTime, this.ItemID);
                        }

                        OdItem olItem = null;
                        try
                        {
                            // When properties were pushed, the item is re-read from Outlook into
                            // the base properties and saved locally while locked. PropsChanged is
                            // then removed, so the next run does not rewrite every field. Errors
                            // here are logged and do not undo the Outlook save.
                            if (this.CustomFields[OlItem.PropsChanged] == true.ToString())
                            {
                                olItem = OdSession.Instance.GetOdItemFromID(this.EntryID, StoreID);
                                base.SetProperties(olItem, null);
                                // The local save happens only if the lock is obtained, and the
                                // finally always releases it. The flag is removed even when the
                                // lock fails.
                                if (this.Lock(true))
                                {
                                    try
                                    {
                                        this.Save();
                                    }
                                    finally
                                    {
                                        this.Lock(false);
                                    }
                                }
                                this.CustomFields.Remove(OlItem.PropsChanged);
                                Thread.Sleep(TSSystemTimeMonitor.Delay);
                                Application.DoEvents();
                            }
                        }
                        catch (Exception ex)
                        {
                            TSLogger.LogError("TeamServer.Client.OutlookItems.OlTaskRequestItem::CreateInOutlook", ex);
                        }
                        finally
                        {
                            if (olItem != null)
                            {
                                OdSession.Dispose(olItem);
                                olItem = null;
                            }
                        }

                        // Success. The finally block still runs and still holds the contact, so a
                        // temporary copy is displayed and deleted there.
                        return true;
                    }
                    catch (Exception ex)
                    {
                        TSLogger.LogError("TeamServer.Client.OutlookItems.OlContactItem::CreateInOutlook", ex);
                    }

                    // Reached only after a failed attempt: the contact is released before the
                    // retry.
                    OdSession.Dispose(outlookContactItem);
                    outlookContactItem = null;
                }
                // Both attempts failed. If an existing item's binary was overwritten, the saved
                // copy is written back before the method reports failure.
                if (olBin != null)
                {
                    OdSession.Instance.LockItem(odItem.EntryID, odItem.StoreID, true);
                    odItem.Bin = olBin;
                    odItem.Submit();
                }
                Thread.Sleep(TSSystemTimeMonitor.Delay);
                Application.DoEvents();

                throw new Exception("Can not create the Item in Outlook");
            }
            catch (Exception ex)
            {
                // Logs every failure. For non-temporary writes it also records the error against
                // the item, parent and store; the method then falls through to return false.
                TSLogger.LogError("TeamServer.Client.OutlookItems.OlContactItem::CreateInOutlook", ex);
                if (!temporary)
                {
                    try
                    {
                        this.OlFolderAdapter.UpdateCreateInOutlookError(this.ItemID, parentID, ParentStoreID);
                    }
                    catch (Exception e)
                    {
                        TSLogger.LogError("TeamServer.Client.OutlookItems.OlContactItem::CreateInOutlook", e);
                    }
                    Thread.Sleep(TSSystemTimeMonitor.Delay);
                    Application.DoEvents();
                }
            }
            finally
            {
                if (outlookContactItem != null)
                {
                    // After a success the contact is still referenced. A temporary copy is shown
                    // modally, then deleted, with delete errors ignored.
                    if (temporary)
                    {
                        outlookContactItem.Display(true);
                        try
                        {
                            outlookContactItem.Delete();
                        }
                        catch
                        {}
                    }
                }
                OdSession.Dispose(outlookContactItem);
                outlookContactItem = null;
                if (odItem != null)
                {
                    // The OdItem is released on every path.
                    OdSession.Dispose(odItem);
                    odItem = null;
                }
                if (olBin != null)
                {
                    olBin = null;
                }

                Thread.Sleep(TSSystemTimeMonitor.Delay);
                Application.DoEvents();

                // Runs on every exit path, just before the method returns.
                timeSpan = new TimeSpan(DateTime.Now.Ticks);
            }

            // Reached only through the outer catch; every success returns true from inside the
            // retry loop.
            return false;
        }

        /// <summary>
        /// Looks in the parent's Outlook folder for a contact matching this item by name or e-mail.
        /// The first match not yet mapped to any item is adopted as this item's Outlook copy and
        /// imported, and the method returns true. Returns false when the folder is unmapped, when
        /// there is nothing to search on, when no unmapped match exists, or on error.
        /// </summary>
        public override bool CheckForDuplicates()
        {
            DateTime dtS = DateTime.Now;
            TimeSpan timeSpan = new TimeSpan(dtS.Ticks);

            MAPIFolder outlookFolder = null;
            ContactItem outlookParentItem = null;
            Items olItems = null;
            StringBuilder filter = new StringBuilder();
            int numOfPairs = 0;
            try
            {
                string ParentEntryID = null;
                string ParentStoreID = null;
                // The parent's Outlook folder ids come from the folder adapter; the StoreID found
                // here is also the one recorded for an adopted match.
                this.OlFolderAdapter.GetEntryIDAndStoreID(this.Parent.ID, ref ParentEntryID, ref ParentStoreID);
                if (TSSettingsEx.LogEnabled)
                {
                    try
                    {
                        TSLogger.LogData("TeamServer.Client.OutlookItems.OlContactItem::CheckForDuplicates", this.ItemID.ToString() + ", parentID = " + this.Parent.ID.ToString() + ", EntryID=" + this.EntryID);
                    }
                    catch
                    {}
                }
                
                Thread.Sleep(TSSystemTimeMonitor.Delay);
                Application.DoEvents();

                // An unmapped parent folder means there is nowhere to search, so no duplicate is
                // reported.
                if (string.IsNullOrEmpty(ParentEntryID) || string.IsNullOrEmpty(ParentStoreID))
                {
                    if (TSSettingsEx.LogEnabled)
                    {
                        TSLogger.LogError("TeamServer.Client.OutlookItems.OlContactItem::CheckForDuplicates", new Exception("Parent Folder EntryID or StoreID are empty"));
                    }
                    return false;
                }

                outlookFolder = OdSession.OlNS.GetFolderFromID(ParentEntryID, ParentStoreID);
                Thread.Sleep(TSSystemTimeMonitor.Delay);
                Application.DoEvents();

                string normalized = null;
                // Name terms are built first. FirstName and LastName are each added when they
                // normalize to a non-empty value. CompanyName is tried only if neither was added,
                // and FileAs only if the filter is still empty, so this group holds at most two
                // terms.
                normalized = NormalizeForRestrict(this.FirstName);
                if (!string.IsNullOrEmpty(normalized))
                {
                    filter.Append("[FirstName,=,and]");
                    filter.Append(normalized);
                    ++numOfPairs;
                }
                normalized = NormalizeForRestrict(this.LastName);
                if (!string.IsNullOrEmpty(normalized))
                {
                    filter.Append("[LastName,=,and]");
                    filter.Append(normalized);
                    ++numOfPairs;
                }
                normalized = NormalizeForRestrict(this.CompanyName);
                if (filter.Length == 0 && !string.IsNullOrEmpty(normalized))
                {
                    filter.Append("[CompanyName,=,and]");
                    filter.Append(normalized);
                    ++numOfPairs;
                }

                normalized = NormalizeForRestrict(this.FileAs);
                if (filter.Length == 0 && !string.IsNullOrEmpty(normalized))
                {
                    filter.Append("[FileAs,=,and]");
                    filter.Append(normalized);
                    ++numOfPairs;
                }
                // An odd term count gets a filler MessageClass term, so the group always ends with
                // an even number of terms. With only FirstName set the count is 1 and the filler
                // is added; with FirstName and LastName the count is 2 and none is added.
                if (numOfPairs % 2 != 0)
                {
                    filter.Append("[MessageClass,<>]''");
                }

                // The counter restarts for the e-mail group, which is padded separately.
                numOfPairs = 0;

                Thread.Sleep(TSSystemTimeMonitor.Delay);
                Application.DoEvents();

                // Each non-empty address is matched against all three e-mail fields, but counts as
                // one. The addresses are quoted here as given, while name values come from
                // NormalizeForRestrict.
                normalized = this.Email1Address;
                if (!string.IsNullOrEmpty(normalized))
                {
                    filter.Append("[Email1Address,=,or]'").Append(normalized).Append("'");
                    filter.Append("[Email2Address,=,or]'").Append(normalized).Append("'");
                    filter.Append("[Email3Address,=,or]'").Append(normalized).Append("'");
                    ++numOfPairs;
                }
                normalized = this.Email2Address;
                if (!string.IsNullOrEmpty(normalized))
                {
                    filter.Append("[Email1Address,=,or]'").Append(normalized).Append("'");
                    filter.Append("[Email2Address,=,or]'").Append(normalized).Append("'");
                    filter.Append("[Email3Address,=,or]'").Append(normalized).Append("'");
                    ++numOfPairs;
                }
                normalized = this.Email3Address;
                if (!string.IsNullOrEmpty(normalized))
                {
                    filter.Append("[Email1Address,=,or]'").Append(normalized).Append("'");
                    filter.Append("[Email2Address,=,or]'").Append(normalized).Append("'");
                    filter.Append("[Email3Address,=,or]'").Append(normalized).Append("'");
                    ++numOfPairs;
                }
                // No name and no address means there is nothing to match, so the search is
                // skipped.
                if (filter.Length == 0)
                {
                    if (TSSettingsEx.LogEnabled)
                    {
                        TSLogger.LogData("TeamServer.Client.OutlookItems.OlContactItem::CheckForDuplicates", "return false (Empty filter)");
                    }
                    return false;
                }
                // Same padding rule for the e-mail group: with only Email1Address set the count is
                // 1 and a MessageClass term is added.
                if (numOfPairs % 2 != 0)
                {
                    filter.Append("[MessageClass,=]''");
                }
                // The prefix goes in front of both groups once the whole filter is built.
                filter.Insert(0, "[pairs][or]");

                if (TSSettingsEx.LogEnabled)
                {
                    TSLogger.LogDebug("TeamServer.Client.OutlookItems.OlContactItem::CheckForDuplicates", "Condition =" + filter);
                }
                Thread.Sleep(TSSystemTimeMonitor.Delay);
                Application.DoEvents();

                // The folder's items are narrowed by the built filter; the resulting collection is
                // indexed from 1.
                olItems = outlookFolder.Items.Restrict(filter.ToString());
                Thread.Sleep(TSSystemTimeMonitor.Delay);
                Application.DoEvents();

                string exceptLog = "";
                for (int i = 1; i <= olItems.Count; ++i)
                {
                    try
                    {
                        // A result that cannot be cast, or is null, is skipped.
                        outlookParentItem = (OutlookProvider.ContactItem)olItems[i];
                        if (outlookParentItem == null)
                        {
                            continue;
                        }
                        Thread.Sleep(TSSystemTimeMonitor.Delay);
                        Application.DoEvents();

                        if (TSSettingsEx.LogEnabled)
                        {
                            TSLogger.LogData("TeamServer.Client.OutlookItems.OlContactItem::CheckForDuplicates", "Duplicate #" + i + " of " + olItems.Count + "; EntryID=" + outlookParentItem.EntryID);
                        }
                        // A match already mapped to an item is someone else's copy and is skipped.
                        // A match with id 0 is adopted: its EntryID and the parent's StoreID are
                        // stored in the adapter and on this item.
                        if (this.OlItemAdapter.GetItemID(outlookParentItem.EntryID, ParentStoreID) == 0)
                        {
                            if (TSSettingsEx.LogEnabled)
                            {
                                TSLogger.LogData("TeamServer.Client.OutlookItems.OlContactItem::CheckForDuplicates OlAdapter.GetItemID IF", "Duplicate #" + i + " of " + olItems.Count + "; EntryID=" + outlookParentItem.EntryID);
                            }
                            this.OlItemAdapter.SetEntryIDAndStoreID(this.ItemID, outlookParentItem.EntryID, ParentStoreID);
                            this.EntryID = outlookParentItem.EntryID;
                            this.StoreID = ParentStoreID;

                            try
                            {
                                // A failed import is logged and noted in the trace, but the match
                                // is still adopted and true is returned.
                                OdSession.Instance.ImportItem(outlookParentItem.EntryID, ParentStoreID);
                            }
                            catch (Exception ex)
                            {
                                TSLogger.LogData("TeamServer.Client.OutlookItems.OlContactItem::CheckForDuplicates ImportItem", ex.Message);
                                exceptLog += " (Exception in ImportItem was catched)";
                            }
                            Thread.Sleep(TSSystemTimeMonitor.Delay);
                            if (TSSettingsEx.LogEnabled)
                            {
                                TSLogger.LogData("TeamServer.Client.OutlookItems.OlContactItem::CheckForDuplicates", "return true" + exceptLog);
                            }
                            return true;
                        }
                        if (TSSettingsEx.LogEnabled)
                        {
                            TSLogger.LogData("TeamServer.Client.OutlookItems.OlContactItem::CheckForDuplicates OlAdapter.GetItemID != 0", "Duplicate #" + i + " of " + olItems.Count + "; EntryID=" + outlookParentItem.EntryID);
                        }
                        // A skipped match is released before the next one is read.
                        OdSession.Dispose(outlookParentItem);
                        outlookParentItem = null;
                    }
                    catch (Exception ex)
                    {
                        // A failure on one match is logged and the loop moves on to the next.
                        TSLogger.LogError("TeamServer.Client.OutlookItems.OlContactItem::CheckForDuplicates after restrict", ex);
                        exceptLog += " (Exception at step #" + i + " of " + olItems.Count + ")";
                    }
                    Thread.Sleep(TSSystemTimeMonitor.Delay);
                    Application.DoEvents();
                }
                if (TSSettingsEx.LogEnabled)
                {
                    TSLogger.LogData("TeamServer.Client.OutlookItems.OlContactItem::CheckForDuplicates", "return false (no duplicates found)" + exceptLog);
                }
            }
            catch (Exception ex)
            {
                // Errors before or during the search are logged with the filter text, and the
                // method returns false.
                TSLogger.LogError("TeamServer.Client.OutlookItems.OlContactItem::CheckForDuplicates; filter=" + filter, ex);
            }
            finally
            {
                OdSession.Dispose(outlookParentItem);
                outlookParentItem = null;
                OdSession.Dispose(olItems);
                olItems = null;
                OdSession.Dispose(outlookFolder);
                outlookFolder = null;
                // The builder is emptied before the reference is dropped; the catch above has
                // already used its text.
                filter.Length = 0;
                filter = null;

                timeSpan = new TimeSpan(DateTime.Now.Ticks);
            }

            // No unmapped match was found, or an error occurred.
            return false;
        }

        public override string ToString()
        {
            // Joins the first name, last name, company and the first non-empty e-mail address,
            // each non-empty part after the first preceded by CRLF. With FirstName "X", an empty
            // LastName, CompanyName "Y" and only Email2 set to "z", the result is "X\r\nY\r\nz".
            // An empty first name makes the text start with CRLF.
            string s = "";
            if (this.FirstName != null && this.FirstName.Length > 0)
            {
                s += this.FirstName;
            }

            if (this.LastName != null && this.LastName.Length > 0)
            {
                s += "\r\n" + this.LastName;
            }

            if (this.CompanyName != null && this.CompanyName.Length > 0)
            {
                s += "\r\n" + this.CompanyName;
            }

            // Only the first non-empty address is shown, checked in the order 1, 2, 3.
            if (this.Email1Address != null && this.Email1Address.Length > 0)
            {
                s += "\r\n" + this.Email1Address;
            }
            else if (this.Email2Address != null && this.Email2Address.Length > 0)
            {
                s += "\r\n" + this.Email2Address;
            }
            else if (this.Email3Address != null && this.Email3Address.Length > 0)
            {
                s += "\r\n" + this.Email3Address;
            }
            return s;
        }
        #endregion methods
    }
}
