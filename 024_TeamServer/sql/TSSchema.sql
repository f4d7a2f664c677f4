-- TeamServer data layer schema (SQLite dialect): the ts* tables of a local database. The build
-- makes the template databases from this script (see TeamServer_CData.csproj):
-- TSUser.mdb = TSSchema.sql + TSSeed.sql, TSMain.mdb = TSSchema.sql + TSAdmin.sql.
-- Column types are the names Mono.Data.Sqlite maps to .NET types: INT -> Int32, BIT -> Boolean,
-- NVARCHAR -> String, DATETIME -> DateTime, IMAGE -> Byte[], FLOAT -> Double (Jet's Double: TotalSize, which
-- ItemAdapter writes and ContainerAdapter sums as a double).
-- An item's rows in other tables follow its ItemID (REFERENCES tsItems ON UPDATE CASCADE), as the
-- synchronisation's renumbering of uploaded items expects (025 SynchronizationAdapter.UpdateID).

CREATE TABLE tsDBInfo (ParamName NVARCHAR(50) NOT NULL PRIMARY KEY, ParamValue NVARCHAR(255));
INSERT INTO tsDBInfo (ParamName, ParamValue) VALUES ('DBVersion', '1');

-- Item core
CREATE TABLE tsItems (ItemID INT NOT NULL PRIMARY KEY, Revision INT DEFAULT 1, ClassID INT, OwnerID INT,
	ParentID INT, Name NVARCHAR(255), DateModified DATETIME, DateCreated DATETIME, Published BIT DEFAULT 0,
	Deleted BIT DEFAULT 0, LockedBy INT DEFAULT 0, Indelible BIT DEFAULT 0, ItemSize INT DEFAULT 0,
	TotalSize FLOAT DEFAULT 0);
CREATE INDEX IX_tsItems_ParentID ON tsItems (ParentID);
CREATE TABLE tsTree (ItemID INT NOT NULL REFERENCES tsItems ON UPDATE CASCADE, AncestorID INT NOT NULL, AncestorLevel INT,
	PRIMARY KEY (ItemID, AncestorID));
CREATE INDEX IX_tsTree_AncestorID ON tsTree (AncestorID);
CREATE TABLE tsACL (ItemID INT NOT NULL, UserID INT NOT NULL, AccessMask INT DEFAULT 0,
	EffectiveAccessMask INT DEFAULT 0, DenyAccessMask INT DEFAULT 0, AccountID INT,
	PRIMARY KEY (ItemID, UserID));
CREATE INDEX IX_tsACL_UserID ON tsACL (UserID);

-- Metadata
CREATE TABLE tsClasses (ClassID INT NOT NULL PRIMARY KEY, ClassGUID NVARCHAR(40), BaseClassID INT, OwnerID INT,
	ClassName NVARCHAR(100), TableName NVARCHAR(100), TableAlias NVARCHAR(100), Builtin BIT DEFAULT 0,
	AllowRevisions BIT DEFAULT 0, Description NVARCHAR(255), IsContainer BIT DEFAULT 0,
	IsItemClass BIT DEFAULT 1, IsPrivate BIT DEFAULT 0, CheckIfDuplicated NVARCHAR(255));
CREATE TABLE tsClassFields (FieldID INT NOT NULL PRIMARY KEY, ClassID INT, Builtin BIT DEFAULT 0,
	FieldName NVARCHAR(100), FriendlyName NVARCHAR(100), DataTypeID INT, Length NVARCHAR(20),
	AllowNull BIT DEFAULT 1, DefaultValue NVARCHAR(255), Description NVARCHAR(255));
CREATE TABLE tsDataTypes (EntryID INT NOT NULL PRIMARY KEY, DataType NVARCHAR(50), SqlType NVARCHAR(50),
	NETType NVARCHAR(100), AllowLength BIT DEFAULT 0);
CREATE TABLE tsNextIDs (TableName NVARCHAR(100) NOT NULL PRIMARY KEY, NextID INT, Locked INT DEFAULT 0);
CREATE TABLE tsDictionaries (EntryID INT NOT NULL PRIMARY KEY, TableName NVARCHAR(100),
	FriendlyName NVARCHAR(255), OwnerID INT, Description NVARCHAR(255), RefID INT);
CREATE TABLE tsReferences (ItemID INT NOT NULL, ReferenceID INT NOT NULL, ReferenceType INT);
CREATE TABLE tsReserved (NAME NVARCHAR(255));

-- Change tracking
CREATE TABLE tsUpdatedItems (ItemID INT NOT NULL, ParentID INT, UserID INT, Status INT,
	DateCreated DATETIME, DateModified DATETIME, UserAppGuid NVARCHAR(40), UserDevGuid NVARCHAR(40));
CREATE INDEX IX_tsUpdatedItems_ItemID ON tsUpdatedItems (ItemID);
CREATE TABLE tsUpdatedFields (ItemID INT NOT NULL, ParentID INT, Status INT, DateCreated DATETIME,
	DateModified DATETIME, Revision INT, FieldName NVARCHAR(255));

-- Synchronisation runs (026 SHistoryAdapter)
CREATE TABLE tsSynchHistory (SynchID INT NOT NULL PRIMARY KEY, StartTime DATETIME, EndTime DATETIME, SynchStatus INT,
	FailReason NVARCHAR(4000));

-- Content
CREATE TABLE tsBodies (EntryID INT NOT NULL PRIMARY KEY, Body IMAGE, Filename IMAGE,
	RefCount INT DEFAULT 0, ItemSize INT DEFAULT 0, FileExtension NVARCHAR(50), DateLoaded DATETIME);
CREATE TABLE tsAttachments (EntryID INT NOT NULL PRIMARY KEY, ItemID INT REFERENCES tsItems ON UPDATE CASCADE, Revision INT, BodyID INT,
	CustomInfo IMAGE, DateModified DATETIME, Encoding NVARCHAR(50));
CREATE INDEX IX_tsAttachments_ItemID ON tsAttachments (ItemID);
CREATE TABLE tsCustomProperties (EntryID INT NOT NULL PRIMARY KEY, ItemID INT REFERENCES tsItems ON UPDATE CASCADE, Name NVARCHAR(255),
	CPValue NVARCHAR, RevisionFrom INT, RevisionTill INT, DateCreated DATETIME);
CREATE INDEX IX_tsCustomProperties_ItemID ON tsCustomProperties (ItemID);
CREATE TABLE tsCustomPropertiesArchive (EntryID INT NOT NULL, ItemID INT, Name NVARCHAR(255),
	CPValue NVARCHAR, RevisionFrom INT, RevisionTill INT, DateCreated DATETIME);

-- Classes of items (one row per item; ItemID is the key of tsItems)
CREATE TABLE tsFolders (ItemID INT NOT NULL PRIMARY KEY REFERENCES tsItems ON UPDATE CASCADE, Revision INT DEFAULT 1, Builtin BIT DEFAULT 0, ItemSize INT DEFAULT 0, EditorID INT,
	DateCreated DATETIME, SynchOn BIT DEFAULT 0, SynchDateCS DATETIME, SynchDateSC DATETIME,
	SynchFolderSC DATETIME, AttachmentsShared BIT DEFAULT 0, OlEntryID NVARCHAR(255), OlStoreID NVARCHAR(255),
	SharingOn BIT DEFAULT 0, BodyShared BIT DEFAULT 0, ResendCondition NVARCHAR, LastResend DATETIME,
	NoStartSyncAfterResend BIT DEFAULT 0);
CREATE TABLE tsFiles (ItemID INT NOT NULL PRIMARY KEY REFERENCES tsItems ON UPDATE CASCADE, Revision INT DEFAULT 1, BodyID INT,
	ItemSize INT DEFAULT 0);
CREATE TABLE tsUsers (ItemID INT NOT NULL PRIMARY KEY, Revision INT DEFAULT 1, PWD IMAGE,
	Description NVARCHAR(255), ItemSize INT DEFAULT 0, DateCreated DATETIME, AccountDisabled BIT DEFAULT 0,
	EditorID INT, AccountExpirationDate DATETIME, PersonID INT DEFAULT 0, ActiveProfileID INT);
CREATE TABLE tsTempUsers (ItemID INT NOT NULL PRIMARY KEY);
CREATE TABLE tsUserGroups (ItemID INT NOT NULL PRIMARY KEY, Revision INT DEFAULT 1,
	GroupType INT);
CREATE TABLE tsUserInGroups (UserID INT NOT NULL, GroupID INT NOT NULL, PRIMARY KEY (UserID, GroupID));
CREATE TABLE tsUserProfiles (EntryID INT NOT NULL PRIMARY KEY, ItemID INT, ProfileName NVARCHAR(255),
	XMLDescription NVARCHAR);
CREATE TABLE tsUserClients (ItemID INT NOT NULL);
CREATE TABLE tsPersons (ItemID INT NOT NULL PRIMARY KEY, Revision INT DEFAULT 1, FirstName NVARCHAR(100),
	LastName NVARCHAR(100), Title NVARCHAR(50), JobTitle NVARCHAR(100), ItemSize INT DEFAULT 0, EditorID INT,
	DateCreated DATETIME);
CREATE TABLE tsMailAddresses (EntryID INT NOT NULL PRIMARY KEY, ItemID INT, EAddress NVARCHAR(255),
	AddrType INT, DisplayAs NVARCHAR(255), Active BIT DEFAULT 1, Revision INT DEFAULT 1);
CREATE TABLE tsPhones (EntryID INT NOT NULL PRIMARY KEY, ItemID INT, Phone NVARCHAR(50), PhoneType INT);
CREATE TABLE tsAddresses (EntryID INT NOT NULL PRIMARY KEY, ItemID INT, AddrTypeID INT, Street NVARCHAR(255),
	City NVARCHAR(100), StateID INT, CountryID INT, PostalCode NVARCHAR(20), POBox NVARCHAR(50),
	HomePage NVARCHAR(255));
CREATE TABLE tsAccounts (ItemID INT NOT NULL PRIMARY KEY, Revision INT DEFAULT 1, Disabled BIT DEFAULT 0,
	SelfDisable BIT DEFAULT 0, ExtLinkValidityLimit INT, Type INT, Description NVARCHAR(255), CompanyName NVARCHAR(255),
	WebPage NVARCHAR(255), AdminMail NVARCHAR(255), AdminPhone NVARCHAR(50), DefaultAdminID INT, BillingUserID INT,
	DefaultViewType INT, SizeRestriction INT, DisabledDate DATETIME, DisabledReason NVARCHAR(255));
CREATE TABLE tsClientAppUpdates (ItemID INT NOT NULL PRIMARY KEY, Revision INT DEFAULT 1,
	VersionInfo NVARCHAR(50), Version INT, VersionAfter INT, SubVersion NVARCHAR(50), AppGuid NVARCHAR(40), Length INT);
CREATE TABLE tsClientAppFolders (ItemID INT NOT NULL PRIMARY KEY, AppFolderGUID NVARCHAR(40), AppGuid NVARCHAR(40));

-- Outlook items (029 TeamServer.Client.OutlookItems; classes 22..27): tsOlItem holds what every Outlook item has
-- and the Outlook IDs (OlEntryID, OlStoreID) of its copy in the local store; each kind adds its own table.
CREATE TABLE tsOlItem (ItemID INT NOT NULL PRIMARY KEY REFERENCES tsItems ON UPDATE CASCADE, Revision INT DEFAULT 1, DateCreated DATETIME,
	Body NVARCHAR, Categories NVARCHAR(255), OlItemSize INT, Importance INT, ItemType INT, Sensitivity INT,
	Subject NVARCHAR(255), UnRead BIT, ItemBin IMAGE, CreationTime DATETIME, LastModificationTime DATETIME,
	Links NVARCHAR, Shared BIT DEFAULT 1, SubjectPrefix NVARCHAR(255), OlEntryID NVARCHAR(255),
	OlStoreID NVARCHAR(255));
CREATE TABLE tsOlContactItem (ItemID INT NOT NULL PRIMARY KEY REFERENCES tsItems ON UPDATE CASCADE, Revision INT DEFAULT 1, Title NVARCHAR(255),
	Initials NVARCHAR(255), FirstName NVARCHAR(255), MiddleName NVARCHAR(255), LastName NVARCHAR(255),
	Suffix NVARCHAR(255), JobTitle NVARCHAR(255), CompanyName NVARCHAR(255), Department NVARCHAR(255),
	FileAs NVARCHAR(255), Email1Address NVARCHAR(255), Email2Address NVARCHAR(255), Email3Address NVARCHAR(255),
	Email1DisplayName NVARCHAR(255), Email2DisplayName NVARCHAR(255), Email3DisplayName NVARCHAR(255),
	WebPage NVARCHAR(255), ImAddress NVARCHAR(255), AssistantTelephoneNumber NVARCHAR(255),
	BusinessTelephoneNumber NVARCHAR(255), Business2TelephoneNumber NVARCHAR(255),
	BusinessFaxNumber NVARCHAR(255), CallbackTelephoneNumber NVARCHAR(255), CarTelephoneNumber NVARCHAR(255),
	CompanyMainTelephoneNumber NVARCHAR(255), HomeTelephoneNumber NVARCHAR(255),
	Home2TelephoneNumber NVARCHAR(255), HomeFaxNumber NVARCHAR(255), IsdnNumber NVARCHAR(255),
	MobileTelephoneNumber NVARCHAR(255), OtherTelephoneNumber NVARCHAR(255), OtherFaxNumber NVARCHAR(255),
	PagerNumber NVARCHAR(255), PrimaryTelephoneNumber NVARCHAR(255), RadioTelephoneNumber NVARCHAR(255),
	TelexNumber NVARCHAR(255), TtytddTelephoneNumber NVARCHAR(255), BusinessAddress NVARCHAR(255),
	BusinessAddressStreet NVARCHAR(255), BusinessAddressCity NVARCHAR(255), BusinessAddressState NVARCHAR(255),
	BusinessAddressPostalCode NVARCHAR(255), BusinessAddressPostOfficeBox NVARCHAR(255),
	BusinessAddressCountry NVARCHAR(255), HomeAddress NVARCHAR(255), HomeAddressStreet NVARCHAR(255),
	HomeAddressCity NVARCHAR(255), HomeAddressState NVARCHAR(255), HomeAddressPostalCode NVARCHAR(255),
	HomeAddressPostOfficeBox NVARCHAR(255), HomeAddressCountry NVARCHAR(255), OtherAddress NVARCHAR(255),
	OtherAddressStreet NVARCHAR(255), OtherAddressCity NVARCHAR(255), OtherAddressState NVARCHAR(255),
	OtherAddressPostalCode NVARCHAR(255), OtherAddressPostOfficeBox NVARCHAR(255),
	OtherAddressCountry NVARCHAR(255), MailingAddressStreet NVARCHAR(255), MailingAddressCity NVARCHAR(255),
	MailingAddressState NVARCHAR(255), MailingAddressPostalCode NVARCHAR(255),
	MailingAddressPostOfficeBox NVARCHAR(255), MailingAddressCountry NVARCHAR(255), MailingAddress NVARCHAR(255),
	FlagStatus INT, FlagDueBy DATETIME, FlagRequest NVARCHAR(255), FlagCompleteTime DATETIME, FlagIcon INT,
	BusinessHomePage NVARCHAR(255), OfficeLocation NVARCHAR(255), Profession NVARCHAR(255),
	ManagerName NVARCHAR(255), AssistantName NVARCHAR(255), NickName NVARCHAR(255), Spouse NVARCHAR(255),
	Anniversary DATETIME, NetMeetingServer NVARCHAR(255), NetMeetingAlias NVARCHAR(255),
	InternetFreeBusyAddress NVARCHAR(255), Birthday DATETIME);
CREATE TABLE tsOlAppointmentItem (ItemID INT NOT NULL PRIMARY KEY REFERENCES tsItems ON UPDATE CASCADE, Revision INT DEFAULT 1, AllDayEvent BIT,
	StartTime DATETIME, EndTime DATETIME, Duration INT, IsRecurring BIT, Location NVARCHAR(255),
	MeetingStatus INT, IsOnlineMeeting BIT, NetMeetingAutoStart BIT, NetMeetingDocPathName NVARCHAR(255),
	NetMeetingOrganizerAlias NVARCHAR(255), NetMeetingServer NVARCHAR(255), NetMeetingType INT,
	NetShowURL NVARCHAR(255), ReminderSet BIT, ReminderMinutesBeforeStart INT, RequiredAttendees NVARCHAR(255),
	OptionalAttendees NVARCHAR(255), Resources NVARCHAR(255), ResponseRequested BIT, ResponseStatus INT,
	RecurrenceState INT, ReplyTime DATETIME, BusyStatus INT, IsBirthday BIT, LabelNr NVARCHAR(255),
	RecurrencePatternStr NVARCHAR(255), RecurrencePattern IMAGE, RecurrenceStartTime DATETIME,
	RecurrenceEndTime DATETIME, RecurrenceType INT, RequiredAttendeesDisplay NVARCHAR(255),
	OptionalAttendeesDisplay NVARCHAR(255), ResourcesDisplay NVARCHAR(255), Organizer NVARCHAR(255));
CREATE TABLE tsOlMeetingItem (ItemID INT NOT NULL PRIMARY KEY REFERENCES tsItems ON UPDATE CASCADE, Revision INT DEFAULT 1, AllDayEvent BIT,
	StartTime DATETIME, EndTime DATETIME, Duration INT, IsRecurring BIT, Location NVARCHAR(255),
	MeetingStatus INT, ReminderSet BIT, ReminderTime DATETIME, FlagDueBy DATETIME, FlagRequest NVARCHAR(255),
	FlagStatus INT, FlagIcon INT, ReceivedTime DATETIME, SenderName NVARCHAR(255),
	SenderEmailAddress NVARCHAR(255), SenderEmailType NVARCHAR(255), Sent BIT, SentOn DATETIME, Submitted BIT,
	ToAddress NVARCHAR(255), Cc NVARCHAR(255), Bcc NVARCHAR(255), ToDisplay NVARCHAR(255),
	CcDisplay NVARCHAR(255), BccDisplay NVARCHAR(255));
CREATE TABLE tsOlTaskItem (ItemID INT NOT NULL PRIMARY KEY REFERENCES tsItems ON UPDATE CASCADE, Revision INT DEFAULT 1, PercentComplete INT,
	Complete BIT, StartDate DATETIME, DueDate DATETIME, ReminderSet BIT, ReminderTime DATETIME,
	DateCompleted DATETIME, TotalWork INT, ActualWork INT, Companies NVARCHAR(255), Mileage NVARCHAR(255),
	DelegationState INT, Ownership INT, ResponseState INT, TaskStatus INT,
	StatusOnCompletionRecipients NVARCHAR(255), StatusUpdateRecipients NVARCHAR(255), Delegator NVARCHAR(255),
	IsRecurring BIT, ToAddress NVARCHAR(255), Owner NVARCHAR(255), BillingInformation NVARCHAR(255),
	RecurrencePattern NVARCHAR(255), ToDisplay NVARCHAR(255));
CREATE TABLE tsOlMailItem (ItemID INT NOT NULL PRIMARY KEY REFERENCES tsItems ON UPDATE CASCADE, Revision INT DEFAULT 1, Bcc NVARCHAR(255),
	BodyFormat INT, Cc NVARCHAR(255), FlagDueBy DATETIME, FlagIcon INT, FlagRequest NVARCHAR(255), FlagStatus INT,
	FlagCompleteTime DATETIME, ReceivedTime DATETIME, SenderEmailAddress NVARCHAR(255),
	SenderEmailType NVARCHAR(255), SenderName NVARCHAR(255), SentOn DATETIME, ToAddress NVARCHAR(255), Sent BIT,
	BodyPreview NVARCHAR, ToDisplay NVARCHAR(255), CcDisplay NVARCHAR(255), BccDisplay NVARCHAR(255));
-- Outlook items that failed to be written to or read from Outlook, retried later (029 OlFolderAdapter).
CREATE TABLE tsErrorItems (ItemID INT, FolderID INT, OlEntryID NVARCHAR(255), OlStoreID NVARCHAR(255), ErrorType INT,
	TryCount INT DEFAULT 0, DateToRetry DATETIME, LastErrorDate DATETIME);

-- Events
CREATE TABLE tsReminders (EntryID INT NOT NULL PRIMARY KEY, OwnerID INT, RecipientID INT, ReferenceID INT,
	ReminderText NVARCHAR, Time DATETIME);
CREATE TABLE tsSchedulers (EntryID INT NOT NULL PRIMARY KEY, OwnerID INT, RecipientID INT, ReferenceID INT,
	StartDate DATETIME, EndDate DATETIME, NoEndDate BIT DEFAULT 0, Occurrences INT, Interval INT,
	ReccurenceTypeID INT, Text NVARCHAR);

-- Licences
CREATE TABLE tsLicenses (EntryID INT NOT NULL PRIMARY KEY, Type INT, ModeType INT, AppGUID NVARCHAR(40),
	AccountID INT, LicCount INT, LicCount2 INT, SizeLimit INT, ActivationTime DATETIME, Duration INT,
	AutoAssign INT, Reserved INT, IsValid BIT DEFAULT 0, MinVersion NVARCHAR(50), MaxVersion NVARCHAR(50),
	CRC IMAGE, DefaultDeviceCount INT, Notifications INT);
CREATE TABLE tsLicAssign (EntryID INT NOT NULL PRIMARY KEY, LicID INT, UserID INT, DevGUID NVARCHAR(40),
	UserGroupID INT, LastAccess DATETIME, ClsID INT, Reserved INT);
