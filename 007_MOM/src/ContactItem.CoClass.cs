namespace MOM
{
    using System;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Coclass interface of ContactItemClass: its default interface and event interface, with the
    /// same IID as _ContactItem, so that new ContactItem() creates the class.
    /// </summary>
    [ComImport, Guid("ADDEB913-31B5-430C-AABC-D43AAF37266E"), CoClass(typeof(ContactItemClass))]
    public interface ContactItem : _ContactItem, __ContactItem_Event
    {
    }

    public partial interface _ContactItem
    {
        [DispId(0)]
        string Subject { get; set; }
        string BillingInformation { get; set; }
        string Body { get; set; }
        string Categories { get; set; }
        string Companies { get; set; }
        OlImportance Importance { get; set; }
        bool NoAging { get; set; }
        string MessageClass { get; set; }
        string Mileage { get; set; }
        bool UnRead { get; set; }
        OlSensitivity Sensitivity { get; set; }
        string Account { get; set; }
        DateTime Anniversary { get; set; }
        string AssistantName { get; set; }
        string AssistantTelephoneNumber { get; set; }
        DateTime Birthday { get; set; }
        string Business2TelephoneNumber { get; set; }
        string BusinessAddress { get; set; }
        string BusinessAddressCity { get; set; }
        string BusinessAddressCountry { get; set; }
        string BusinessAddressPostalCode { get; set; }
        string BusinessAddressPostOfficeBox { get; set; }
        string BusinessAddressState { get; set; }
        string BusinessAddressStreet { get; set; }
        string BusinessFaxNumber { get; set; }
        string BusinessHomePage { get; set; }
        string BusinessTelephoneNumber { get; set; }
        string CallbackTelephoneNumber { get; set; }
        string CarTelephoneNumber { get; set; }
        string Children { get; set; }
        string CompanyMainTelephoneNumber { get; set; }
        string CompanyName { get; set; }
        string ComputerNetworkName { get; set; }
        string CustomerID { get; set; }
        string Department { get; set; }
        string FileAs { get; set; }
        string FirstName { get; set; }
        string FTPSite { get; set; }
        string FullName { get; set; }
        OlGender Gender { get; set; }
        string GovernmentIDNumber { get; set; }
        string Hobby { get; set; }
        string Home2TelephoneNumber { get; set; }
        string HomeAddress { get; set; }
        string HomeAddressCity { get; set; }
        string HomeAddressCountry { get; set; }
        string HomeAddressPostalCode { get; set; }
        string HomeAddressPostOfficeBox { get; set; }
        string HomeAddressState { get; set; }
        string HomeAddressStreet { get; set; }
        string HomeFaxNumber { get; set; }
        string HomeTelephoneNumber { get; set; }
        string Initials { get; set; }
        string InternetFreeBusyAddress { get; set; }
        string ISDNNumber { get; set; }
        string JobTitle { get; set; }
        bool Journal { get; set; }
        string Language { get; set; }
        string LastName { get; set; }
        string MailingAddress { get; set; }
        string MailingAddressCity { get; set; }
        string MailingAddressCountry { get; set; }
        string MailingAddressPostalCode { get; set; }
        string MailingAddressPostOfficeBox { get; set; }
        string MailingAddressState { get; set; }
        string MailingAddressStreet { get; set; }
        string ManagerName { get; set; }
        string MiddleName { get; set; }
        string MobileTelephoneNumber { get; set; }
        string NetMeetingServer { get; set; }
        string NickName { get; set; }
        string OfficeLocation { get; set; }
        string OrganizationalIDNumber { get; set; }
        string OtherAddress { get; set; }
        string OtherAddressCity { get; set; }
        string OtherAddressCountry { get; set; }
        string OtherAddressPostalCode { get; set; }
        string OtherAddressPostOfficeBox { get; set; }
        string OtherAddressState { get; set; }
        string OtherAddressStreet { get; set; }
        string OtherFaxNumber { get; set; }
        string OtherTelephoneNumber { get; set; }
        string PagerNumber { get; set; }
        string PersonalHomePage { get; set; }
        string PrimaryTelephoneNumber { get; set; }
        string Profession { get; set; }
        string RadioTelephoneNumber { get; set; }
        OlMailingAddress SelectedMailingAddress { get; set; }
        string Spouse { get; set; }
        string Suffix { get; set; }
        string TelexNumber { get; set; }
        string Title { get; set; }
        string TTYTDDTelephoneNumber { get; set; }
        string User1 { get; set; }
        string User2 { get; set; }
        string User3 { get; set; }
        string User4 { get; set; }
        string UserCertificate { get; set; }
        string WebPage { get; set; }
        string YomiCompanyName { get; set; }
        string YomiFirstName { get; set; }
        string YomiLastName { get; set; }
        string IMAddress { get; set; }
        OlRemoteStatus MarkForDownload { get; set; }
        object Parent { [return: MarshalAs(UnmanagedType.IDispatch)] get; }
        Attachments Attachments { get; }
        string ConversationIndex { get; }
        string ConversationTopic { get; }
        DateTime CreationTime { get; }
        string EntryID { get; }
        DateTime LastModificationTime { get; }
        int OutlookInternalVersion { get; }
        string OutlookVersion { get; }
        bool Saved { get; }
        int Size { get; }
        UserProperties UserProperties { get; }
        string CompanyAndFullName { get; }
        string CompanyLastFirstNoSpace { get; }
        string CompanyLastFirstSpaceOnly { get; }
        bool HasPicture { get; }
        string FullNameAndCompany { get; }
        string LastFirstAndSuffix { get; }
        string LastFirstNoSpace { get; }
        string LastFirstNoSpaceCompany { get; }
        string LastFirstSpaceOnly { get; }
        string LastFirstSpaceOnlyCompany { get; }
        string LastNameAndFirstName { get; }
        Links Links { get; }
        ItemProperties ItemProperties { get; }
        string LastFirstNoSpaceAndSuffix { get; }
        OlDownloadState DownloadState { get; }
        bool IsConflict { get; }
        bool AutoResolvedWinner { get; }
        string Email2Address { get; set; }
        string Email2AddressType { get; set; }
        string Email3Address { get; set; }
        string Email3AddressType { get; set; }
        string Email1DisplayName { get; set; }
        string Email2DisplayName { get; set; }
        string Email3DisplayName { get; set; }
        string NetMeetingAlias { get; set; }
        string ReferredBy { get; set; }
        string Email1Address { get; set; }
        string Email1EntryID { get; }
        string Email2EntryID { get; }
        string Email3EntryID { get; }
        string Email1AddressType { get; }
    }

    /// <summary>
    /// Event side of the __ContactItem source interface, empty like __PostItem_Event: nothing here
    /// subscribes to these events; __ContactItem_EventProvider and the sink helper keep the plumbing.
    /// </summary>
    [ComVisible(false), TypeLibType(TypeLibTypeFlags.FHidden)]
    public interface __ContactItem_Event
    {
    }

    [ComVisible(false)]
    public delegate void __ContactItem_CustomActionEventHandler([In] [Out] [MarshalAs(UnmanagedType.IDispatch)] ref object Action, [In] [Out] [MarshalAs(UnmanagedType.IDispatch)] ref object Response, [In] [Out] ref bool Cancel);

    [ComVisible(false)]
    public delegate void __ContactItem_CustomPropertyChangeEventHandler([In] [Out] [MarshalAs(UnmanagedType.BStr)] ref string Name);

    [ComVisible(false)]
    public delegate void __ContactItem_ForwardEventHandler([In] [Out] [MarshalAs(UnmanagedType.IDispatch)] ref object Forward, [In] [Out] ref bool Cancel);

    [ComVisible(false)]
    public delegate void __ContactItem_PropertyChangeEventHandler([In] [Out] [MarshalAs(UnmanagedType.BStr)] ref string Name);

    [ComVisible(false)]
    public delegate void __ContactItem_ReplyEventHandler([In] [Out] [MarshalAs(UnmanagedType.IDispatch)] ref object Response, [In] [Out] ref bool Cancel);

    [ComVisible(false)]
    public delegate void __ContactItem_ReplyAllEventHandler([In] [Out] [MarshalAs(UnmanagedType.IDispatch)] ref object Response, [In] [Out] ref bool Cancel);

    [ComVisible(false)]
    public delegate void __ContactItem_AttachmentAddEventHandler([In] [Out] [MarshalAs(UnmanagedType.Interface)] ref Attachment Attachment);

    [ComVisible(false)]
    public delegate void __ContactItem_AttachmentReadEventHandler([In] [Out] [MarshalAs(UnmanagedType.Interface)] ref Attachment Attachment);

    [ComVisible(false)]
    public delegate void __ContactItem_BeforeAttachmentSaveEventHandler([In] [Out] [MarshalAs(UnmanagedType.Interface)] ref Attachment Attachment, [In] [Out] ref bool Cancel);

    [ComVisible(false)]
    public delegate void __ContactItem_BeforeDeleteEventHandler([In] [Out] [MarshalAs(UnmanagedType.IDispatch)] ref object Item, [In] [Out] ref bool Cancel);

    public partial class ContactItemClass
    {
        // The properties _ContactItem declares for OutlookProvider.
        [DispId(0)]
        public virtual extern string Subject { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern string BillingInformation { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern string Body { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern string Categories { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern string Companies { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern OlImportance Importance { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern bool NoAging { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern string MessageClass { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern string Mileage { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern bool UnRead { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern OlSensitivity Sensitivity { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern string Account { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern DateTime Anniversary { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern string AssistantName { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern string AssistantTelephoneNumber { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern DateTime Birthday { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern string Business2TelephoneNumber { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern string BusinessAddress { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern string BusinessAddressCity { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern string BusinessAddressCountry { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern string BusinessAddressPostalCode { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern string BusinessAddressPostOfficeBox { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern string BusinessAddressState { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern string BusinessAddressStreet { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern string BusinessFaxNumber { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern string BusinessHomePage { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern string BusinessTelephoneNumber { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern string CallbackTelephoneNumber { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern string CarTelephoneNumber { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern string Children { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern string CompanyMainTelephoneNumber { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern string CompanyName { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern string ComputerNetworkName { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern string CustomerID { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern string Department { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern string FileAs { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern string FirstName { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern string FTPSite { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern string FullName { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern OlGender Gender { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern string GovernmentIDNumber { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern string Hobby { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern string Home2TelephoneNumber { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern string HomeAddress { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern string HomeAddressCity { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern string HomeAddressCountry { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern string HomeAddressPostalCode { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern string HomeAddressPostOfficeBox { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern string HomeAddressState { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern string HomeAddressStreet { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern string HomeFaxNumber { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern string HomeTelephoneNumber { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern string Initials { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern string InternetFreeBusyAddress { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern string ISDNNumber { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern string JobTitle { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern bool Journal { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern string Language { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern string LastName { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern string MailingAddress { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern string MailingAddressCity { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern string MailingAddressCountry { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern string MailingAddressPostalCode { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern string MailingAddressPostOfficeBox { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern string MailingAddressState { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern string MailingAddressStreet { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern string ManagerName { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern string MiddleName { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern string MobileTelephoneNumber { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern string NetMeetingServer { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern string NickName { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern string OfficeLocation { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern string OrganizationalIDNumber { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern string OtherAddress { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern string OtherAddressCity { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern string OtherAddressCountry { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern string OtherAddressPostalCode { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern string OtherAddressPostOfficeBox { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern string OtherAddressState { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern string OtherAddressStreet { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern string OtherFaxNumber { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern string OtherTelephoneNumber { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern string PagerNumber { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern string PersonalHomePage { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern string PrimaryTelephoneNumber { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern string Profession { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern string RadioTelephoneNumber { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern OlMailingAddress SelectedMailingAddress { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern string Spouse { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern string Suffix { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern string TelexNumber { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern string Title { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern string TTYTDDTelephoneNumber { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern string User1 { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern string User2 { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern string User3 { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern string User4 { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern string UserCertificate { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern string WebPage { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern string YomiCompanyName { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern string YomiFirstName { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern string YomiLastName { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern string IMAddress { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern OlRemoteStatus MarkForDownload { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern object Parent { [return: MarshalAs(UnmanagedType.IDispatch)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        public virtual extern Attachments Attachments { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        public virtual extern string ConversationIndex { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        public virtual extern string ConversationTopic { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        public virtual extern DateTime CreationTime { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        public virtual extern string EntryID { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        public virtual extern DateTime LastModificationTime { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        public virtual extern int OutlookInternalVersion { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        public virtual extern string OutlookVersion { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        public virtual extern bool Saved { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        public virtual extern int Size { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        public virtual extern UserProperties UserProperties { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        public virtual extern string CompanyAndFullName { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        public virtual extern string CompanyLastFirstNoSpace { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        public virtual extern string CompanyLastFirstSpaceOnly { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        public virtual extern bool HasPicture { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        public virtual extern string FullNameAndCompany { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        public virtual extern string LastFirstAndSuffix { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        public virtual extern string LastFirstNoSpace { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        public virtual extern string LastFirstNoSpaceCompany { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        public virtual extern string LastFirstSpaceOnly { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        public virtual extern string LastFirstSpaceOnlyCompany { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        public virtual extern string LastNameAndFirstName { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        public virtual extern Links Links { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        public virtual extern ItemProperties ItemProperties { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        public virtual extern string LastFirstNoSpaceAndSuffix { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        public virtual extern OlDownloadState DownloadState { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        public virtual extern bool IsConflict { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        public virtual extern bool AutoResolvedWinner { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        public virtual extern string Email2Address { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern string Email2AddressType { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern string Email3Address { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern string Email3AddressType { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern string Email1DisplayName { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern string Email2DisplayName { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern string Email3DisplayName { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern string NetMeetingAlias { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern string ReferredBy { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern string Email1Address { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern string Email1EntryID { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        public virtual extern string Email2EntryID { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        public virtual extern string Email3EntryID { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        public virtual extern string Email1AddressType { [MethodImpl(MethodImplOptions.InternalCall)] get; }
    }
}
