-- Stand-in for the TeamServer server (not part of this code): what the server database holds beyond the
-- shipped schema and seed (024_TeamServer/sql/TSSchema.sql and TSSeed.sql, which the server runs first).
-- SQLite dialect.

-- Server IDs count down from far above the clients' own pool (IDs below 1000, DBConnection.CLIENT_POOL_END).
UPDATE tsNextIDs SET NextID = 1000000000;

-- The one domain is the root account 1; its administrator, user 100, has full control of the fixed items.
UPDATE tsItems SET ClassID = 21, Name = 'TeamServer' WHERE ItemID = 1;
INSERT INTO tsAccounts (ItemID, Revision, Disabled, SelfDisable, ExtLinkValidityLimit) VALUES (1, 1, 0, 0, 0);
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
