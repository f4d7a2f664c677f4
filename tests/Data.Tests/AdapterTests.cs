using System;
using System.Data;
using System.Threading;
using DBProvider;
using TeamServer.Classes.Factory;
using TeamServer.Configuration;
using TeamServer.Data;
using TeamServer.DataAdapters;
using TeamServer.Interfaces;
using Xunit;

namespace Data.Tests
{
    public class AdapterTests
    {
        static bool configured;
        int user;

        /// <summary>
        /// Fresh databases with a new user signed in, whose database CreateLocalDB made, and the
        /// class factory (once) reading the shipped Classes.config and tsClasses.
        /// </summary>
        public AdapterTests()
        {
            user = Env.FreshDatabases();
            new TSLocalDB().CreateLocalDB(user, "u", null);
            DBConnection.RemoveConnection(DBConnection.GetConnection());
            SignIn(user);
            if (configured)
                return;
            ClassFactory.InitializeClassFactory(true);
            ClassFactory.WorkDisconnected = false;
            ClassFactory.ConfigureClasses();
            configured = true;
        }

        static void SignIn(int userID)
        {
            Thread.SetData(Thread.GetNamedDataSlot("CurrentUserID"), userID);
            DBConnection.GetConnection().SetCurrentUser();
        }

        /// <summary>A new folder (a tsItems and a tsFolders row) under parentID, made through the folder adapter.</summary>
        static int NewFolder(string name, int parentID)
        {
            DataSet ds = ClassFactory.GetClassInfo(Class.Folder).DataSet;
            AddItemRow(ds.Tables["tsItems"], -1, (int)Class.Folder, name, parentID);
            DataRow folder = ds.Tables["tsFolders"].NewRow();
            folder["ItemID"] = -1;
            folder["Revision"] = 1;
            ds.Tables["tsFolders"].Rows.Add(folder);
            return NewID(new FolderAdapter().CreateItem(ds));
        }

        static void AddItemRow(DataTable items, int id, int classID, string name, int parentID)
        {
            DataRow row = items.NewRow();
            row["ItemID"] = id;
            row["ClassID"] = classID;
            row["Name"] = name;
            row["ParentID"] = parentID;
            row["OwnerID"] = DBConnection.GetConnection().CurrentUserID;
            row["Revision"] = 1;
            row["DateModified"] = DateTime.Now;
            items.Rows.Add(row);
        }

        static int NewID(DataSet result)
        {
            return Convert.ToInt32(result.Tables["tsItems"].Rows[0]["ItemID"]);
        }

        static string Ancestors(int itemID)
        {
            DataTable tree = new DataTable();
            DBCommand cmd = DBConnection.GetConnection().CreateDBCommand("SELECT AncestorID, AncestorLevel FROM tsTree WHERE ItemID = ? ORDER BY AncestorLevel");
            cmd.AddParameter("@ItemID", itemID);
            new DbDataAdapterHelper().FillDataTable(tree, cmd, DBConnection.GetConnection());
            string result = "";
            foreach (DataRow row in tree.Rows)
                result += row[0] + ":" + row[1] + " ";
            return result.Trim();
        }

        [Fact]
        public void FolderAndItemAreCreatedReadTrashedRestoredMovedAndCopied()
        {
            int a = NewFolder("A", 503), b = NewFolder("B", 503);
            DataSet ds = ClassFactory.ItemClassInfo.DataSet;
            AddItemRow(ds.Tables["tsItems"], -2, (int)Class.Item, "note", a);
            ItemAdapter items = new ItemAdapter();
            int item = NewID(items.CreateItem(ds));

            DataTable read = items.GetItem(item);
            Assert.Equal("note", read.Rows[0]["Name"]);
            Assert.Equal(a, Convert.ToInt32(read.Rows[0]["ParentID"]));
            Assert.Equal("B", items.GetItem(b).Rows[0]["Name"]);
            Assert.Equal(b, Convert.ToInt32(new FolderAdapter().GetItem(b).Rows[0]["ItemID"]));

            items.TrashItem(item, user, 503);
            int deletedItems = new FolderAdapter().GetDeletedItemsFolderID(user);
            Assert.NotEqual(0, deletedItems);
            Assert.Equal(deletedItems, Convert.ToInt32(items.GetItem(item).Rows[0]["ParentID"]));
            items.RestoreItemFromDeletedItems(item);
            Assert.Equal(a, Convert.ToInt32(items.GetItem(item).Rows[0]["ParentID"]));

            items.Move(item, b);
            Assert.Equal(b, Convert.ToInt32(items.GetItem(item).Rows[0]["ParentID"]));

            int copy = items.Copy(item, a);
            Assert.NotEqual(item, copy);
            Assert.Equal("note", items.GetItem(copy).Rows[0]["Name"]);
            Assert.Equal(a, Convert.ToInt32(items.GetItem(copy).Rows[0]["ParentID"]));
        }

        [Fact]
        public void PermissionCheckDeniesAUserWithoutRightsAndAllowsTheOwner()
        {
            int a = NewFolder("A", 503);
            ItemAdapter items = new ItemAdapter();
            Assert.Equal(1, items.GetItem(a).Rows.Count);
            Assert.True(new PermissionAdapter().CheckPermissions(a, TSPermissions.Modify));

            SignIn(7);
            Assert.Throws<PermissionException>(() => items.GetItem(a));
            Assert.False(new PermissionAdapter().CheckPermissions(a, TSPermissions.Read));
            Assert.Throws<PermissionException>(() => items.TrashItem(a, 7, 503));
        }

        /// <summary>A whole item, an Outlook item as well, is read by its owner and refused to a user without rights on it.</summary>
        [Fact]
        public void AWholeItemIsReadByItsOwnerAndRefusedToAUserWithoutRights()
        {
            int a = NewFolder("A", 503);
            DataSet ds = ClassFactory.ItemClassInfo.DataSet;
            AddItemRow(ds.Tables["tsItems"], -2, (int)Class.Item, "note", a);
            AddItemRow(ds.Tables["tsItems"], -3, 23, "mail", a);
            DataTable created = new ItemAdapter().CreateItem(ds).Tables["tsItems"];
            int item = Convert.ToInt32(created.Rows[0]["ItemID"]), mail = Convert.ToInt32(created.Rows[1]["ItemID"]);
            ItemAdapter items = new ItemAdapter();
            OlMailAdapter mails = new OlMailAdapter();
            Assert.Equal("note", items.GetWholeItem(item, (int)Class.Item).Tables["tsItems"].Rows[0]["Name"]);
            Assert.Equal("mail", mails.GetWholeItem(mail, 23).Tables["tsItems"].Rows[0]["Name"]);

            SignIn(7);
            Assert.Throws<PermissionException>(() => items.GetWholeItem(item, (int)Class.Item));
            Assert.Throws<PermissionException>(() => mails.GetWholeItem(mail, 23));
        }

        /// <summary>Attachment 901 of folder B (its body 900) is read with B, not with another readable item.</summary>
        static int[] FoldersAndAnAttachmentOfTheSecond()
        {
            int a = NewFolder("A", 503), b = NewFolder("B", 503);
            DBConnection conn = DBConnection.GetConnection();
            conn.CreateDBCommand("INSERT INTO tsBodies (EntryID, Body, ItemSize) VALUES (900, X'010203', 3)").ExecuteNonQuery();
            DBCommand cmd = conn.CreateDBCommand("INSERT INTO tsAttachments (EntryID, ItemID, Revision, BodyID) VALUES (901, ?, 1, 900)");
            cmd.AddParameter("@ItemID", b);
            cmd.ExecuteNonQuery();
            return new[] { a, b };
        }

        [Fact]
        public void AnAttachmentIsDownloadedOnlyWithItsOwnItem()
        {
            int[] folders = FoldersAndAnAttachmentOfTheSecond();
            ItemAdapter items = new ItemAdapter();
            Assert.Equal(new byte[] { 1, 2, 3 }, items.DownloadAttachment(folders[1], 901));
            Assert.Throws<Exception>(() => items.DownloadAttachment(folders[0], 901));
        }

        [Fact]
        public void AnAttachmentBodyIsGivenOnlyWithItsOwnItem()
        {
            int[] folders = FoldersAndAnAttachmentOfTheSecond();
            ItemAdapter items = new ItemAdapter();
            Assert.Equal(new byte[] { 1, 2, 3 }, items.GetAttachmentBody(folders[1], 900));
            Assert.Null(items.GetAttachmentBody(folders[0], 900));
        }

        /// <summary>An item's history is filtered on a field of its class; a name that is no field of it is refused.</summary>
        [Fact]
        public void ItemHistoryFiltersOnAFieldAndRefusesANameThatIsNoField()
        {
            int a = NewFolder("A", 503);
            SQLFilterStruct filter = new SQLFilterStruct();
            filter.ClassID = (int)Class.Item;
            filter.ShortFieldName = "Name";
            filter.Operations = new System.Collections.ArrayList(new[] { " = ? " });
            filter.Conditions = new System.Collections.ArrayList(new object[] { "A" });
            ItemAdapter items = new ItemAdapter();
            Assert.Equal(1, items.GetItemHistory(a, "Name", new[] { filter }).Rows.Count);

            filter.ShortFieldName = "Title";
            Assert.Throws<ArgumentException>(() => items.GetItemHistory(a, "Name", new[] { filter }));
        }

        [Fact]
        public void MovingAFolderMovesItsSubtreeInTheTree()
        {
            int a = NewFolder("A", 503), b = NewFolder("B", 503), c = NewFolder("C", a);
            Assert.Equal("1:1 503:2 " + a + ":3 " + c + ":4", Ancestors(c));

            new FolderAdapter().Move(a, b);

            Assert.Equal("1:1 503:2 " + b + ":3 " + a + ":4", Ancestors(a));
            Assert.Equal("1:1 503:2 " + b + ":3 " + a + ":4 " + c + ":5", Ancestors(c));
            Assert.Throws<CircularDependencyException>(() => new FolderAdapter().Move(b, c));
        }

        [Fact]
        public void AFoldersSizeCountsItsOutlookContactsAndMails()
        {
            int a = NewFolder("A", 501);
            foreach (int classID in new[] { 25, 23 })
            {
                DataSet ds = ClassFactory.ItemClassInfo.DataSet;
                AddItemRow(ds.Tables["tsItems"], -2, classID, "item", a);
                DBCommand cmd = DBConnection.GetConnection().CreateDBCommand("UPDATE tsItems SET TotalSize = ? WHERE ItemID = ?");
                cmd.AddParameter("@TotalSize", 1000 * classID);
                cmd.AddParameter("@ItemID", NewID(new ItemAdapter().CreateItem(ds)));
                cmd.ExecuteNonQuery();
            }
            Assert.Equal(48000, new FolderAdapter().GetSize(a));
        }

        /// <summary>A null or a byte array handed over as an object is stored as NULL or as its bytes.</summary>
        [Fact]
        public void ObjectParametersStoreNullAsNullAndBytesAsBytes()
        {
            DBConnection conn = DBConnection.GetConnection();
            conn.CreateDBCommand("CREATE TABLE tsObjectValues (ID INTEGER, Value BLOB)").ExecuteNonQuery();
            object[] values = { null, new byte[] { 1, 2, 3 } };
            for (int i = 0; i < values.Length; i++)
            {
                DBCommand cmd = conn.CreateDBCommand("INSERT INTO tsObjectValues (ID, Value) VALUES (?, ?)");
                cmd.AddParameter("@ID", i);
                cmd.AddParameter("@Value", values[i]);
                cmd.ExecuteNonQuery();
            }
            Assert.Equal(1, Convert.ToInt32(conn.CreateDBCommand("SELECT COUNT(*) FROM tsObjectValues WHERE ID = 0 AND Value IS NULL").ExecuteScalar()));
            Assert.Equal(new byte[] { 1, 2, 3 }, conn.CreateDBCommand("SELECT Value FROM tsObjectValues WHERE ID = 1").ExecuteScalar() as byte[]);
        }

        /// <summary>An account row left with NULL self-disable and link-validity settings reads as
        /// self-disable not allowed and no link limit.</summary>
        [Fact]
        public void AnAccountWithNullSettingsReadsAsNotAllowedAndNoLimit()
        {
            DBConnection conn = DBConnection.GetConnection();
            conn.CreateDBCommand("INSERT INTO tsAccounts (ItemID, SelfDisable) VALUES (5000, NULL)").ExecuteNonQuery();
            AccountTriggers account = new AccountTriggers(conn, "tsAccounts");
            Assert.False(account.GetAllowSelfDisable(5000));
            Assert.Equal(0, account.GetExtLinkValidityLimit(5000));
        }

        /// <summary>While a save's transaction holds the folder it wrote, a new connection (as the
        /// resend's folder pick, 029 OlResend.StartThread) reads tsFolders without waiting.</summary>
        [Fact]
        public void ANewConnectionReadsTheFoldersWhileASaveHoldsItsTransaction()
        {
            DBConnection conn = DBConnection.GetConnection();
            conn.Open(this);
            conn.BeginTransaction(this, IsolationLevel.ReadUncommitted);
            try
            {
                int a = NewFolder("A", 503);
                DBCommand cmd = DBConnection.CreateConnection().CreateDBCommand("SELECT ItemID FROM tsFolders WHERE ItemID = ?");
                cmd.AddParameter("@ItemID", a);
                cmd.CommandTimeout = 1;
                Assert.Equal(a, Convert.ToInt32(cmd.ExecuteSingleRowReader()[0]));
            }
            finally
            {
                conn.Rollback(this);
                conn.Close(this);
            }
        }

        [Fact]
        public void APermissionCheckedSelectWithoutWhereKeepsItsOrderBy()
        {
            NewFolder("B", 503);
            NewFolder("A", 503);
            DBCommand cmd = DBConnection.GetConnection().CreateDBCommand("");
            cmd.PermissionCheck(user, "SELECT I.ItemID, I.Name FROM tsItems I ORDER BY I.Name", user, TSPermissions.Read);
            DataTable rows = new DataTable();
            new DbDataAdapterHelper().FillDataTable(rows, cmd, DBConnection.GetConnection());
            string[] names = new string[rows.Rows.Count];
            for (int i = 0; i < names.Length; i++)
                names[i] = Convert.ToString(rows.Rows[i]["Name"]);
            string[] sorted = (string[])names.Clone();
            Array.Sort(sorted, string.CompareOrdinal);
            Assert.Equal(sorted, names);
            Assert.Contains("A", names);
            Assert.Contains("B", names);
        }

        [Fact]
        public void AParsedSelectKeepsTheCaseOfItsLiteralsAndItsFunctions()
        {
            NewFolder("note", 503);
            SQLSelectProvider select = new SQLSelectProvider("SELECT COUNT(*) FROM tsItems I WHERE I.Name = 'note'");
            DBCommand cmd = DBConnection.GetConnection().CreateDBCommand(select.ToString());
            Assert.Equal(1, Convert.ToInt32(cmd.ExecuteScalar()));
        }

        [Fact]
        public void AParsedSelectKeepsEachOfTwoInnerJoins()
        {
            NewFolder("note", 503);
            SQLSelectProvider select = new SQLSelectProvider("SELECT P.Name FROM tsItems I INNER JOIN tsFolders F ON I.ItemID = F.ItemID"
                + " INNER JOIN tsItems P ON I.ParentID = P.ItemID WHERE I.Name = 'note'");
            DBCommand cmd = DBConnection.GetConnection().CreateDBCommand(select.ToString());
            Assert.Equal("Shared Folders", cmd.ExecuteScalar());
        }

        [Fact]
        public void NewIDsAreGivenForRowsWhoseIDIsStillNull()
        {
            DataTable old = new DataTable();
            old.Columns.Add("ItemID", typeof(int));
            old.Rows.Add(DBNull.Value);
            old.Rows.Add(-1);
            int[] ids = DBConnection.GetConnection().GetNewID("tsItems", old, "ItemID", 2);
            Assert.Equal(2, ids.Length);
            Assert.NotEqual(0, ids[0]);
            Assert.NotEqual(ids[0], ids[1]);
        }

        /// <summary>The two-argument UpdateID renumbers the item's own tsItems row, not only the rows that point to it.</summary>
        [Fact]
        public void UpdateIDRenumbersTheItemsOwnRow()
        {
            int a = NewFolder("A", 503);
            DataSet ds = ClassFactory.ItemClassInfo.DataSet;
            AddItemRow(ds.Tables["tsItems"], -2, (int)Class.Item, "note", a);
            int item = NewID(new ItemAdapter().CreateItem(ds));

            new SynchronizationAdapter().UpdateID(item, item + 1000);

            DBCommand cmd = DBConnection.GetConnection().CreateDBCommand("SELECT Name FROM tsItems WHERE ItemID = ?");
            cmd.AddParameter("@ItemID", item + 1000);
            Assert.Equal("note", cmd.ExecuteScalar());
        }

        /// <summary>A saved profile keeps its name in ProfileName and its XML body in XMLDescription.</summary>
        [Fact]
        public void UpdateProfilesSavesTheNameAndTheBodyInTheirOwnColumns()
        {
            DBCommand cmd = DBConnection.GetConnection().CreateDBCommand("INSERT INTO tsUserProfiles (EntryID, ItemID, ProfileName, XMLDescription) VALUES (?, ?, ?, ?)");
            cmd.AddParameter("@EntryID", 7);
            cmd.AddParameter("@ItemID", user);
            cmd.AddParameter("@ProfileName", "Home");
            cmd.AddParameter("@XMLDescription", "<home/>");
            cmd.ExecuteNonQuery();
            DataTable profiles = new DataTable("tsUserProfiles");
            profiles.Columns.Add("EntryID", typeof(int));
            profiles.Columns.Add("ItemID", typeof(int));
            profiles.Columns.Add("ProfileName", typeof(string));
            profiles.Columns.Add("XMLDescription", typeof(string));
            profiles.Rows.Add(7, user, "Home", "<home/>");
            profiles.AcceptChanges();
            profiles.Rows[0]["ProfileName"] = "Work";
            profiles.Rows[0]["XMLDescription"] = "<work/>";

            new UserAdapter().UpdateProfiles(profiles);

            DBCommand select = DBConnection.GetConnection().CreateDBCommand("SELECT ProfileName, XMLDescription FROM tsUserProfiles WHERE EntryID = ?");
            select.AddParameter("@EntryID", 7);
            System.Collections.ArrayList row = select.ExecuteSingleRowReader();
            Assert.Equal("Work", row[0]);
            Assert.Equal("<work/>", row[1]);
        }

        /// <summary>Only an administrator may delete a class definition: another user is refused before
        /// the class is looked up.</summary>
        [Fact]
        public void DeletingAClassIsRefusedToAUserOutsideTheAdministrators()
        {
            ClassBuilderAdapter classes = new ClassBuilderAdapter();
            Assert.Throws<UnauthorizedAccessException>(() => classes.Delete(99999));

            SignIn(100);
            Assert.Throws<AccessViolationException>(() => classes.Delete(99999));
        }

        /// <summary>A CSV import stores each value under its own header when an unknown column comes first.</summary>
        [Fact]
        public void CsvImportStoresValuesUnderTheirHeadersPastAnUnknownColumn()
        {
            byte[] csv = System.Text.Encoding.UTF8.GetBytes("Note,EntryID,ProfileName,XMLDescription\r\nx,8,Work,<work/>\r\n");

            new ImportExportAdapter().ToTable(new System.IO.MemoryStream(csv), "tsUserProfiles", false, false);

            DBCommand select = DBConnection.GetConnection().CreateDBCommand("SELECT ProfileName, XMLDescription FROM tsUserProfiles WHERE EntryID = ?");
            select.AddParameter("@EntryID", 8);
            System.Collections.ArrayList row = select.ExecuteSingleRowReader();
            Assert.Equal("Work", row[0]);
            Assert.Equal("<work/>", row[1]);
        }

        /// <summary>Folder A holding two subfolders and two notes: children of two classes.</summary>
        static int FolderWithChildrenOfTwoClasses()
        {
            int a = NewFolder("A", 503);
            NewFolder("d", a);
            NewFolder("b", a);
            DataSet ds = ClassFactory.ItemClassInfo.DataSet;
            AddItemRow(ds.Tables["tsItems"], -2, (int)Class.Item, "c", a);
            AddItemRow(ds.Tables["tsItems"], -3, (int)Class.Item, "a", a);
            new ItemAdapter().CreateItem(ds);
            return a;
        }

        [Fact]
        public void ChildrenOfSeveralClassesAreReadWithASort()
        {
            int total;
            DataTable children = new FolderAdapter().GetChildren(FolderWithChildrenOfTwoClasses(), 0, 0, false, out total, "Name");
            Assert.Equal(4, children.Rows.Count);
        }

        [Fact]
        public void APageOfChildrenOfSeveralClassesHoldsAtMostThePageSize()
        {
            int a = FolderWithChildrenOfTwoClasses(), total;
            FolderAdapter folders = new FolderAdapter();
            DataTable first = folders.GetChildren(a, 0, 3, true, out total, null);
            DataTable second = folders.GetChildren(a, 3, 3, false, out total, null);
            Assert.Equal(3, first.Rows.Count);
            Assert.Equal(1, second.Rows.Count);
            Assert.Null(first.Rows.Find(second.Rows[0]["ItemID"]));
        }

        /// <summary>An item's only revision is not deleted on its own: the whole item is to be deleted instead.</summary>
        [Fact]
        public void TheOnlyRevisionOfAnItemIsNotDeleted()
        {
            int a = NewFolder("A", 503);
            ClassInfo folder = ClassFactory.GetClassInfo((int)Class.Folder);
            folder.AllowRevisions = true;
            try
            {
                Assert.Throws<Exception>(() => new ItemAdapter().DeleteItem(a, 1));
            }
            finally
            {
                folder.AllowRevisions = false;
            }
            DBCommand cmd = DBConnection.GetConnection().CreateDBCommand("SELECT COUNT(*) FROM tsFolders WHERE ItemID = ?");
            cmd.AddParameter("@ItemID", a);
            Assert.Equal(1, Convert.ToInt32(cmd.ExecuteScalar()));
        }

        [Fact]
        public void UpdateDeletedDeletesEveryDeletedItemRow()
        {
            int a = NewFolder("A", 503), b = NewFolder("B", 503);
            DataSet ds = ClassFactory.ItemClassInfo.DataSet;
            AddItemRow(ds.Tables["tsItems"], a, (int)Class.Folder, "A", 503);
            AddItemRow(ds.Tables["tsItems"], b, (int)Class.Folder, "B", 503);
            ds.AcceptChanges();
            foreach (DataRow row in ds.Tables["tsItems"].Select())
                row.Delete();

            new ItemAdapter().UpdateDeleted(ds);

            DBCommand cmd = DBConnection.GetConnection().CreateDBCommand("SELECT COUNT(*) FROM tsItems WHERE ItemID IN (?, ?)");
            cmd.AddParameter("@A", a);
            cmd.AddParameter("@B", b);
            Assert.Equal(0, Convert.ToInt32(cmd.ExecuteScalar()));
        }
    }
}
