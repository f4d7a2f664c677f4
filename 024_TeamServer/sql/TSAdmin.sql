-- Local admin database (TSMain.mdb; SQLite dialect; runs after TSSchema.sql): the register of the
-- per-user databases. The ts* tables hold the users who signed in on this computer (tsItems/tsUsers).
CREATE TABLE UsersDBs (ItemID INT NOT NULL, DBName NVARCHAR(255), WinUserSID NVARCHAR(255),
	OlStoreID NVARCHAR(1024), PRIMARY KEY (ItemID, WinUserSID));
