-- TeamServer data layer schema (SQLite dialect): the ts* tables of a local database. The build
-- makes the template databases from this script (see TeamServer_CData.csproj):
-- TSUser.mdb = TSSchema.sql + TSSeed.sql, TSMain.mdb = TSSchema.sql + TSAdmin.sql.
-- Column types are the names Mono.Data.Sqlite maps to .NET types: INT -> Int32, BIT -> Boolean,
-- NVARCHAR -> String, DATETIME -> DateTime, IMAGE -> Byte[].

CREATE TABLE tsDBInfo (ParamName NVARCHAR(50) NOT NULL PRIMARY KEY, ParamValue NVARCHAR(255));
INSERT INTO tsDBInfo (ParamName, ParamValue) VALUES ('DBVersion', '1');

-- Item core
CREATE TABLE tsItems (ItemID INT NOT NULL PRIMARY KEY, Revision INT DEFAULT 1, ClassID INT, OwnerID INT,
	ParentID INT, Name NVARCHAR(255), DateModified DATETIME, DateCreated DATETIME, Published BIT DEFAULT 0,
	Deleted BIT DEFAULT 0, LockedBy INT DEFAULT 0, Indelible BIT DEFAULT 0, ItemSize INT DEFAULT 0,
	TotalSize INT DEFAULT 0);
CREATE INDEX IX_tsItems_ParentID ON tsItems (ParentID);
CREATE TABLE tsTree (ItemID INT NOT NULL, AncestorID INT NOT NULL, AncestorLevel INT,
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
CREATE TABLE tsAttachments (EntryID INT NOT NULL PRIMARY KEY, ItemID INT, Revision INT, BodyID INT,
	CustomInfo IMAGE, DateModified DATETIME, Encoding NVARCHAR(50));
CREATE INDEX IX_tsAttachments_ItemID ON tsAttachments (ItemID);
CREATE TABLE tsCustomProperties (EntryID INT NOT NULL PRIMARY KEY, ItemID INT, Name NVARCHAR(255),
	CPValue NVARCHAR, RevisionFrom INT, RevisionTill INT, DateCreated DATETIME);
CREATE INDEX IX_tsCustomProperties_ItemID ON tsCustomProperties (ItemID);
CREATE TABLE tsCustomPropertiesArchive (EntryID INT NOT NULL, ItemID INT, Name NVARCHAR(255),
	CPValue NVARCHAR, RevisionFrom INT, RevisionTill INT, DateCreated DATETIME);

-- Classes of items (one row per item; ItemID is the key of tsItems)
CREATE TABLE tsFolders (ItemID INT NOT NULL PRIMARY KEY, Revision INT DEFAULT 1, Builtin BIT DEFAULT 0, ItemSize INT DEFAULT 0, EditorID INT,
	DateCreated DATETIME, SynchOn BIT DEFAULT 0, SynchDateCS DATETIME, SynchDateSC DATETIME,
	SynchFolderSC DATETIME, AttachmentsShared BIT DEFAULT 0);
CREATE TABLE tsFiles (ItemID INT NOT NULL PRIMARY KEY, Revision INT DEFAULT 1, BodyID INT,
	ItemSize INT DEFAULT 0);
CREATE TABLE tsUsers (ItemID INT NOT NULL PRIMARY KEY, Revision INT DEFAULT 1, PWD IMAGE,
	Description NVARCHAR(255), ItemSize INT DEFAULT 0, DateCreated DATETIME, AccountDisabled BIT DEFAULT 0,
	EditorID INT, AccountExpirationDate DATETIME, PersonID INT DEFAULT 0, ActiveProfileID INT);
CREATE TABLE tsTempUsers (ItemID INT NOT NULL PRIMARY KEY);
CREATE TABLE tsUserGroups (ItemID INT NOT NULL PRIMARY KEY, Revision INT DEFAULT 1, ParentID INT,
	GroupType INT);
CREATE TABLE tsUserInGroups (UserID INT NOT NULL, GroupID INT NOT NULL, PRIMARY KEY (UserID, GroupID));
CREATE TABLE tsUserProfiles (EntryID INT NOT NULL PRIMARY KEY, ItemID INT, ProfileName NVARCHAR(255),
	XMLDescription NVARCHAR);
CREATE TABLE tsUserClients (ItemID INT NOT NULL);
CREATE TABLE tsPersons (ItemID INT NOT NULL PRIMARY KEY, Revision INT DEFAULT 1, FirstName NVARCHAR(100),
	LastName NVARCHAR(100), Title NVARCHAR(50), JobTitle NVARCHAR(100));
CREATE TABLE tsMailAddresses (EntryID INT NOT NULL PRIMARY KEY, ItemID INT, EAddress NVARCHAR(255),
	AddrType INT, DisplayAs NVARCHAR(255), Active BIT DEFAULT 1);
CREATE TABLE tsPhones (EntryID INT NOT NULL PRIMARY KEY, ItemID INT, Phone NVARCHAR(50), PhoneType INT);
CREATE TABLE tsAddresses (EntryID INT NOT NULL PRIMARY KEY, ItemID INT, AddrTypeID INT, Street NVARCHAR(255),
	City NVARCHAR(100), StateID INT, CountryID INT, PostalCode NVARCHAR(20), POBox NVARCHAR(50),
	HomePage NVARCHAR(255));
CREATE TABLE tsAccounts (ItemID INT NOT NULL PRIMARY KEY, Revision INT DEFAULT 1, Disabled BIT DEFAULT 0,
	SelfDisable BIT DEFAULT 0, ExtLinkValidityLimit INT, Type INT, Description NVARCHAR(255), CompanyName NVARCHAR(255),
	WebPage NVARCHAR(255), AdminMail NVARCHAR(255), AdminPhone NVARCHAR(50), DefaultAdminID INT, BillingUserID INT,
	DefaultViewType INT, SizeRestriction INT, DisabledDate DATETIME, DisabledReason NVARCHAR(255));
CREATE TABLE tsClientAppUpdates (ItemID INT NOT NULL PRIMARY KEY, Revision INT DEFAULT 1,
	VersionAfter NVARCHAR(50));
CREATE TABLE tsClientAppFolders (ItemID INT NOT NULL PRIMARY KEY, AppFolderGUID NVARCHAR(40), AppGuid NVARCHAR(40));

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
