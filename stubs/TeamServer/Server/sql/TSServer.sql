-- Stand-in for the TeamServer server (not part of this code): what the server database holds beyond the
-- shipped schema and seed (024_TeamServer/sql/TSSchema.sql and TSSeed.sql, which the server runs first).
-- SQLite dialect.

-- The Outlook links of folders and Outlook items (OlEntryID, OlStoreID) are each client's own, in its
-- local database: they are no fields of the server's classes, so a download leaves a client's links.
DELETE FROM tsClassFields WHERE FieldName IN ('OlEntryID', 'OlStoreID');

-- Server IDs count down from far above the clients' own pool (IDs below 1000, DBConnection.CLIENT_POOL_END).
UPDATE tsNextIDs SET NextID = 1000000000;

-- The one domain is the root account 1; its administrator, user 100, has full control of the fixed items.
UPDATE tsItems SET ClassID = 21, Name = 'TeamServer' WHERE ItemID = 1;
INSERT INTO tsAccounts (ItemID, Revision, Disabled, SelfDisable, ExtLinkValidityLimit, Type) VALUES (1, 1, 0, 0, 0, 1);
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

-- External (web) links to items and their visits (IExternalLinkAdapter).
CREATE TABLE tsExternalLinks (EntryID INTEGER PRIMARY KEY, LinkName NVARCHAR(40), TargetID INT, OwnerID INT,
	DateCreated DATETIME, ExpirationDate DATETIME);
CREATE TABLE tsExternalLinkVisits (EntryID INTEGER PRIMARY KEY, LinkID INT, IPAddress NVARCHAR(50),
	SessionID NVARCHAR(100), DateVisited DATETIME);

-- The address dictionaries the clients read by ID and name (020 TSAddress, 022 directory import, 003, 004):
-- 1 Countries and 2 States (RefID: the country's entry), tables as DictionaryBuilderAdapter.CreateNew makes them.
INSERT INTO tsDictionaries (EntryID, TableName, FriendlyName, OwnerID, Description, RefID) VALUES
	(1, 'zsDic1', 'Countries', 100, 'Countries', 0), (2, 'zsDic2', 'States', 100, 'States', 1);
CREATE TABLE zsDic1 (EntryID INTEGER NOT NULL PRIMARY KEY, Data VARCHAR (256));
CREATE TABLE zsDic2 (EntryID INTEGER NOT NULL PRIMARY KEY, Data VARCHAR (256), RefID INTEGER);
INSERT INTO zsDic1 (EntryID, Data) VALUES (1, 'United States'), (2, 'Canada'), (3, 'United Kingdom'), (4, 'Germany');
INSERT INTO zsDic2 (EntryID, Data, RefID) VALUES (1, 'New York', 1), (2, 'California', 1), (3, 'Texas', 1),
	(4, 'Ontario', 2), (5, 'Quebec', 2);
