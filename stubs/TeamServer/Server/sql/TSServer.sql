-- Stand-in for the TeamServer server (not part of this code): what the server database holds beyond the
-- shipped schema and seed (024_TeamServer/sql/TSSchema.sql and TSSeed.sql, which the server runs first).
-- SQLite dialect.

-- The Outlook links of folders and Outlook items (OlEntryID, OlStoreID) are each client's own, in its
-- local database: they are no fields of the server's classes, so a download leaves a client's links.
DELETE FROM tsClassFields WHERE FieldName IN ('OlEntryID', 'OlStoreID');

-- Server IDs count down from far above the clients' own pool (IDs below 1000, DBConnection.CLIENT_POOL_END).
UPDATE tsNextIDs SET NextID = 1000000000;

-- The root folder 1 is the server's root account, with its administrators group 101. The one domain is an
-- account of its own under it, as a signed-up domain is (RemoteAccountAdapter.RegisterAccount): account 1000
-- 'TeamServer' with the Users folder 2, its groups Administrators 1001, Users 1002 and Everyone 105, and the
-- user 100 Administrator with his person 1003, member of them all; he has full control of the fixed items.
-- The new items have server IDs (a client renumbers an item below 1000 as one of its own).
UPDATE tsItems SET ClassID = 21 WHERE ItemID = 1;
INSERT INTO tsItems (ItemID, Revision, ClassID, OwnerID, ParentID, Name, DateModified, DateCreated, Published,
	Deleted, LockedBy, Indelible) VALUES
	(1000, 1, 21, 100, 1, 'TeamServer', '2000-01-01 00:00:00', '2000-01-01 00:00:00', 1, 0, 0, 1),
	(1001, 1, 5, 100, 1000, 'Administrators', '2000-01-01 00:00:00', '2000-01-01 00:00:00', 1, 0, 0, 1),
	(1002, 1, 5, 100, 1000, 'Users', '2000-01-01 00:00:00', '2000-01-01 00:00:00', 1, 0, 0, 1),
	(1003, 1, 10, 100, 2, 'Administrator', '2000-01-01 00:00:00', '2000-01-01 00:00:00', 1, 0, 0, 1);
UPDATE tsItems SET ParentID = 1000 WHERE ItemID IN (2, 105);
INSERT INTO tsFolders (ItemID, Revision, Builtin, DateCreated) VALUES (1000, 1, 1, '2000-01-01 00:00:00');
INSERT INTO tsAccounts (ItemID, Revision, Disabled, SelfDisable, ExtLinkValidityLimit, Type, DefaultAdminID) VALUES
	(1, 1, 0, 0, 0, 1, NULL), (1000, 1, 0, 0, 0, 1, 100);
INSERT INTO tsUserGroups (ItemID, Revision, GroupType) VALUES (1001, 1, 101), (1002, 1, 104);
INSERT INTO tsUserInGroups (UserID, GroupID) VALUES (100, 1001), (100, 1002);
INSERT INTO tsPersons (ItemID, Revision, FirstName, DateCreated) VALUES (1003, 1, 'Administrator', '2000-01-01 00:00:00');
UPDATE tsUsers SET PersonID = 1003 WHERE ItemID = 100;
-- The tree below the root again: each item with its ancestors at their depths (root = 1).
DELETE FROM tsTree WHERE ItemID IN (2, 100, 105);
INSERT INTO tsTree (ItemID, AncestorID, AncestorLevel) VALUES (1000, 1, 1), (1000, 1000, 2),
	(2, 1, 1), (2, 1000, 2), (2, 2, 3), (105, 1, 1), (105, 1000, 2), (105, 105, 3), (1001, 1, 1), (1001, 1000, 2), (1001, 1001, 3),
	(1002, 1, 1), (1002, 1000, 2), (1002, 1002, 3), (100, 1, 1), (100, 1000, 2), (100, 2, 3), (100, 100, 4),
	(1003, 1, 1), (1003, 1000, 2), (1003, 2, 3), (1003, 1003, 4);
INSERT INTO tsACL (ItemID, UserID, AccessMask, EffectiveAccessMask, DenyAccessMask, AccountID)
	SELECT ItemID, 100, 14719, 0, 0, 1 FROM tsItems;

-- The secret question and answer of a user (UserTriggers keeps them out of user updates).
ALTER TABLE tsUsers ADD COLUMN SecretQ NVARCHAR(255);
ALTER TABLE tsUsers ADD COLUMN SecretA NVARCHAR(255);

-- Sign-ins and sign-outs (UserAdapter.AddLoginHistory).
CREATE TABLE tsLoginHistory (EntryID INTEGER PRIMARY KEY, HistoryType INT, SessionID NVARCHAR(100), UserID INT,
	IPAddress NVARCHAR(50), IPAddressHdr NVARCHAR(50), WebSessionID NVARCHAR(100), AppGuid NVARCHAR(40),
	DevGuid NVARCHAR(40), ProductVersion NVARCHAR(50), AppVersion NVARCHAR(50), Comment NVARCHAR(255),
	DateCreated DATETIME);

-- External (web) links to items (IExternalLinkAdapter).
CREATE TABLE tsExternalLinks (EntryID INTEGER PRIMARY KEY, LinkName NVARCHAR(40), TargetID INT, OwnerID INT,
	DateCreated DATETIME, ExpirationDate DATETIME);

-- The address dictionaries the clients read by ID and name (020 TSAddress, 022 directory import, 003, 004):
-- 1 Countries and 2 States (RefID: the country's entry), tables as DictionaryBuilderAdapter.CreateNew makes them.
INSERT INTO tsDictionaries (EntryID, TableName, FriendlyName, OwnerID, Description, RefID) VALUES
	(1, 'zsDic1', 'Countries', 100, 'Countries', 0), (2, 'zsDic2', 'States', 100, 'States', 1);
CREATE TABLE zsDic1 (EntryID INTEGER NOT NULL PRIMARY KEY, Data VARCHAR (256));
CREATE TABLE zsDic2 (EntryID INTEGER NOT NULL PRIMARY KEY, Data VARCHAR (256), RefID INTEGER);
INSERT INTO zsDic1 (EntryID, Data) VALUES (1, 'United States'), (2, 'Canada'), (3, 'United Kingdom'), (4, 'Germany');
INSERT INTO zsDic2 (EntryID, Data, RefID) VALUES (1, 'New York', 1), (2, 'California', 1), (3, 'Texas', 1),
	(4, 'Ontario', 2), (5, 'Quebec', 2);

-- An item's creation date, as a server keeps it: stamped when the item is made (024's ItemTriggers stamps
-- none on tsItems) and kept when a client's update sends none (a synchronisation sends the client's row,
-- whose dates may be empty, over the stored one).
CREATE TRIGGER tsItems_DateCreated AFTER INSERT ON tsItems WHEN NEW.DateCreated IS NULL
	BEGIN UPDATE tsItems SET DateCreated = datetime('now', 'localtime') WHERE ItemID = NEW.ItemID; END;
CREATE TRIGGER tsItems_DateCreatedKept AFTER UPDATE OF DateCreated ON tsItems WHEN NEW.DateCreated IS NULL
	BEGIN UPDATE tsItems SET DateCreated = OLD.DateCreated WHERE ItemID = NEW.ItemID; END;
CREATE TRIGGER tsFolders_DateCreatedKept AFTER UPDATE OF DateCreated ON tsFolders WHEN NEW.DateCreated IS NULL
	BEGIN UPDATE tsFolders SET DateCreated = OLD.DateCreated WHERE ItemID = NEW.ItemID; END;
