-- Rows a new TeamServer database starts with (SQLite dialect; runs after TSSchema.sql).

-- Data types of class fields; IDs 1..4 are TeamServer.Classes.Factory.TSDataTypes.
INSERT INTO tsDataTypes (EntryID, DataType, SqlType, NETType, AllowLength) VALUES
	(1, 'Integer', 'INT', 'System.Int32', 0),
	(2, 'Text', 'NVARCHAR', 'System.String', 1),
	(3, 'DateTime', 'DATETIME', 'System.DateTime', 0),
	(4, 'Image', 'IMAGE', 'System.Byte[]', 0),
	(5, 'Boolean', 'BIT', 'System.Boolean', 0),
	(6, 'Float', 'FLOAT', 'System.Double', 0);

-- Built-in classes (IDs of TeamServer.Configuration.Class, GUIDs of ClassGUID). The aliases prefix the
-- columns of the class's table in joined selects: items A_ (A_ItemID ...) and folders C_ (C_DateCreated),
-- the names the data adapters and the SDK read.
INSERT INTO tsClasses (ClassID, ClassGUID, BaseClassID, OwnerID, ClassName, TableName, TableAlias, Builtin,
	AllowRevisions, Description, IsContainer, IsItemClass, IsPrivate) VALUES
	(1, 'f12c0de4-4d3f-4c63-b653-d5275ed0b8ac', 0, 2, 'Item', 'tsItems', 'A', 1, 0, 'Item', 0, 1, 0),
	(3, '364d6774-0504-428d-8325-58fc5765a5ad', 1, 2, 'Folder', 'tsFolders', 'C', 1, 0, 'Folder', 1, 1, 0),
	(4, '48dc9ba8-bd12-4cb9-a38b-11ed16bb0df3', 1, 2, 'File', 'tsFiles', 'tsFiles', 1, 0, 'File', 0, 1, 0),
	(5, 'a36fd284-2b75-4c2c-817c-107df77d25c6', 1, 2, 'UserGroup', 'tsUserGroups', 'tsUserGroups', 1, 0, 'User group', 0, 1, 0),
	(6, '3072f49e-2409-4afb-b322-f6af145c19ee', 1, 2, 'User', 'tsUsers', 'tsUsers', 1, 0, 'User', 0, 1, 0),
	(10, 'b6db3897-c035-40a8-bba6-9a3e54847960', 1, 2, 'Person', 'tsPersons', 'tsPersons', 1, 0, 'Person', 0, 1, 0),
	(11, '41afd2a7-7c96-4a7c-8974-5f850c15d34c', 0, 2, 'Reminder', 'tsReminders', 'tsReminders', 1, 0, 'Reminder', 0, 0, 0),
	(12, 'e9c03419-ca17-4415-87f3-df3f761eff34', 0, 2, 'Scheduler', 'tsSchedulers', 'tsSchedulers', 1, 0, 'Scheduler', 0, 0, 0),
	(15, 'c4d396af-b5d7-4682-aa6c-7fb7a2bdb4a8', 0, 2, 'ClassBuilder', 'tsClasses', 'tsClasses', 1, 0, 'Class', 0, 0, 0),
	(16, '0b220023-ae7c-4b7f-9665-6f19755b1b2f', 0, 2, 'ClassFields', 'tsClassFields', 'tsClassFields', 1, 0, 'Class field', 0, 0, 0),
	(18, '5172d59a-5331-4cec-b2da-f1ecf915635d', 1, 2, 'ComponentsUpdate', 'tsClientAppUpdates', 'tsClientAppUpdates', 1, 0, 'Component update', 0, 1, 0),
	(20, 'bfd16e80-b7e3-48a6-89ba-0070d3b8b833', 3, 2, 'ClientAppFolder', 'tsClientAppFolders', 'tsClientAppFolders', 1, 0, 'Client application folder', 1, 1, 0),
	(21, '0dc0ff28-71ac-4da1-b35d-79f180995ec8', 3, 2, 'Account', 'tsAccounts', 'tsAccounts', 1, 0, 'Account', 1, 1, 0),
	(22, '6a7e713e-709c-476a-83a6-e8e847cffddb', 1, 2, 'OlItem', 'tsOlItem', 'A7', 1, 0, 'Outlook item', 0, 1, 0),
	(23, '0ffbd530-856d-4ef2-8c79-8d17e64e596c', 22, 2, 'OlMailItem', 'tsOlMailItem', 'A8', 1, 0, 'Outlook mail', 0, 1, 0),
	(24, '5c24a2c6-e651-4710-8e9b-0a4e389e2874', 22, 2, 'OlAppointmentItem', 'tsOlAppointmentItem', 'A9', 1, 0, 'Outlook appointment', 0, 1, 0),
	(25, 'a445bbac-8678-448e-9d67-d409392df238', 22, 2, 'OlContactItem', 'tsOlContactItem', 'A10', 1, 0, 'Outlook contact', 0, 1, 0),
	(26, '6b1a6b6b-500a-4e67-9742-931aee6cabe7', 22, 2, 'OlMeetingItem', 'tsOlMeetingItem', 'A11', 1, 0, 'Outlook meeting', 0, 1, 0),
	(27, '8edc4bd8-5e40-461c-97db-cf0d4b7b01a7', 22, 2, 'OlTaskItem', 'tsOlTaskItem', 'A12', 1, 0, 'Outlook task', 0, 1, 0);

-- Duplicate rules of the Outlook item classes (026 Updater.GetDuplicate: "query;fields", the query
-- takes the folder and then one value per field): a contact of the same name, another item of the
-- same subject, in the same folder.
UPDATE tsClasses SET CheckIfDuplicated = 'SELECT I.ItemID FROM tsItems I, tsOlItem WHERE I.ParentID = ? AND tsOlItem.ItemID = I.ItemID AND tsOlItem.Subject = ?;A7_Subject'
	WHERE ClassID IN (23, 24, 26, 27);
UPDATE tsClasses SET CheckIfDuplicated = 'SELECT I.ItemID FROM tsItems I, tsOlContactItem WHERE I.ParentID = ? AND tsOlContactItem.ItemID = I.ItemID AND tsOlContactItem.FirstName = ? AND tsOlContactItem.LastName = ?;FirstName,LastName'
	WHERE ClassID = 25;

-- The fields of each built-in class are the columns of its table, with the column's default. An
-- Outlook item's own fields (classes 22..27, all but the keys) are no built-in fields: the item's
-- field list (030 TSDataParser, which ItemMerging merges through) holds them.
INSERT INTO tsClassFields (FieldID, ClassID, Builtin, FieldName, FriendlyName, DataTypeID, Length, AllowNull,
	DefaultValue, Description)
	SELECT 10000 + C.ClassID * 100 + P.cid, C.ClassID, CASE WHEN C.ClassID < 22 OR P.name IN ('ItemID', 'Revision') THEN 1 ELSE 0 END, P.name, P.name,
		CASE WHEN P.type LIKE 'INT%' THEN 1 WHEN P.type LIKE 'NVARCHAR%' THEN 2 WHEN P.type = 'DATETIME' THEN 3
			WHEN P.type = 'IMAGE' THEN 4 WHEN P.type = 'BIT' THEN 5 WHEN P.type = 'FLOAT' THEN 6 END,
		CASE WHEN instr(P.type, '(') > 0 THEN substr(P.type, instr(P.type, '(') + 1, instr(P.type, ')') - instr(P.type, '(') - 1) END,
		1 - P."notnull", P.dflt_value, P.name
	FROM tsClasses C, pragma_table_info(C.TableName) P;

-- ID counters: new local IDs count down from -1000000000: negative, the mark of an item not yet on the
-- server that the synchronisation reads (NegativeChildrenCount, Updater.GetDuplicate, SynchronizeFolderCS),
-- and far from the temporary IDs of unsaved items (TSItem: -1, -2, ...), which CheckDataTable would take
-- for stored ones.
INSERT INTO tsNextIDs (TableName, NextID, Locked)
	SELECT name, -1000000000, 0 FROM sqlite_master WHERE type = 'table' AND name IN ('tsItems', 'tsClasses', 'tsClassFields',
		'tsBodies', 'tsAttachments', 'tsCustomProperties', 'tsUserProfiles', 'tsMailAddresses', 'tsPhones',
		'tsAddresses', 'tsReminders', 'tsSchedulers', 'tsDictionaries', 'tsLicenses', 'tsLicAssign', 'tsSynchHistory');

-- Fixed items: root folder (account) 1 with the Users folder 2, Public Folders 501, the user's Private
-- Folder 502 (FolderAdapter finds both by name under 1), Shared Folders 503, duplicates 504 and
-- conflicts 505; the groups Administrators 101 and Everyone 105 (every user joins 105); user 100.
INSERT INTO tsItems (ItemID, Revision, ClassID, OwnerID, ParentID, Name, DateModified, DateCreated, Published,
	Deleted, LockedBy, Indelible) VALUES
	(1, 1, 3, 100, 0, 'Root Folder', '2000-01-01 00:00:00', '2000-01-01 00:00:00', 1, 0, 0, 1),
	(2, 1, 3, 100, 1, 'Users', '2000-01-01 00:00:00', '2000-01-01 00:00:00', 1, 0, 0, 1),
	(501, 1, 3, 100, 1, 'Public Folders', '2000-01-01 00:00:00', '2000-01-01 00:00:00', 1, 0, 0, 1),
	(502, 1, 3, 100, 1, 'Private Folder', '2000-01-01 00:00:00', '2000-01-01 00:00:00', 1, 0, 0, 1),
	(503, 1, 3, 100, 1, 'Shared Folders', '2000-01-01 00:00:00', '2000-01-01 00:00:00', 1, 0, 0, 1),
	(504, 1, 3, 100, 1, 'Duplicates', '2000-01-01 00:00:00', '2000-01-01 00:00:00', 1, 0, 0, 1),
	(505, 1, 3, 100, 1, 'Conflicts', '2000-01-01 00:00:00', '2000-01-01 00:00:00', 1, 0, 0, 1),
	(100, 1, 6, 100, 2, 'Administrator', '2000-01-01 00:00:00', '2000-01-01 00:00:00', 1, 0, 0, 1),
	(101, 1, 5, 100, 1, 'Administrators', '2000-01-01 00:00:00', '2000-01-01 00:00:00', 1, 0, 0, 1),
	(105, 1, 5, 100, 1, 'Everyone', '2000-01-01 00:00:00', '2000-01-01 00:00:00', 1, 0, 0, 1);
INSERT INTO tsFolders (ItemID, Revision, Builtin, DateCreated)
	SELECT ItemID, 1, 1, DateCreated FROM tsItems WHERE ClassID = 3;
INSERT INTO tsUsers (ItemID, Revision, Description, DateCreated, AccountDisabled, PersonID) VALUES
	(100, 1, 'Administrator', '2000-01-01 00:00:00', 0, 0);
INSERT INTO tsUserGroups (ItemID, Revision, GroupType) VALUES (101, 1, 101), (105, 1, 105);
INSERT INTO tsUserInGroups (UserID, GroupID) VALUES (100, 101), (100, 105);

-- Tree: every item is its own ancestor; AncestorLevel is the depth of the ancestor (root = 1).
INSERT INTO tsTree (ItemID, AncestorID, AncestorLevel) VALUES (1, 1, 1);
INSERT INTO tsTree (ItemID, AncestorID, AncestorLevel)
	SELECT ItemID, 1, 1 FROM tsItems WHERE ParentID = 1 UNION ALL SELECT ItemID, ItemID, 2 FROM tsItems WHERE ParentID = 1;
INSERT INTO tsTree (ItemID, AncestorID, AncestorLevel) VALUES (100, 1, 1), (100, 2, 2), (100, 100, 3);
