using System;
using System.Configuration;
using System.Data;
using TeamServer.Classes.Factory;
using Configuration = TeamServer.Client.Core.Configuration;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using DBProvider;
using TeamServer.Client.Core;
using TeamServer.Client.SDK;
using TeamServer.Configuration;
using TeamServer.Data;
using TeamServer.Interfaces;
using TalleLix.Init;
using TeamServer.Client.OutlookItems;
using TeamServer.Client.OutlookItems.OlData;
using Shared.Tests;
using Xunit;
using Outlook = OutlookProvider;
using OutShare.OlItems.Common;

namespace OutlookItems.Tests
{
    public class Fixture : StandInSession
    {
        public const string Root = "/tmp/OutlookItems.Tests";

        public Fixture() : base(Root)
        {
        }

        // The add-in's folders are 029 OlFolders (OlFolder.GetFolder casts what TSFolder.CreateFolder makes).
        protected override string ClassesConfig(string shipped)
        {
            return shipped.Replace("TeamServer.Client.SDK.TSFolder, TeamServer.Client.SDK", "TeamServer.Client.OutlookItems.OlFolder, TeamServer.Client.OutlookItems");
        }

        protected override void Prepare()
        {
            OutlookHost.Host.Register(Path.Combine(Root, "Outlook"));
            // As the programs do at start-up (Init logs through TSLogger.Logger).
            TeamServer.Logger.TSLogger.Logger = new TeamServer.Logger.TSLogger(Root);
        }
    }

    /// <summary>A kind of exception the recurrence pattern never holds.</summary>
    [Serializable]
    public class OtherException : OlException
    {
    }

    public class OutlookItemsTests : IClassFixture<Fixture>
    {
        static int ServerFolder(int parentID, string name)
        {
            DataSet ds = ClassFactory.GetClassInfo(Class.Folder).DataSet;
            DataRow item = ds.Tables["tsItems"].NewRow();
            item["ItemID"] = -1; item["Revision"] = 1; item["ClassID"] = (int)Class.Folder; item["Name"] = name;
            item["ParentID"] = parentID; item["OwnerID"] = 100; item["DateModified"] = DateTime.Now;
            ds.Tables["tsItems"].Rows.Add(item);
            DataRow folder = ds.Tables["tsFolders"].NewRow();
            folder["ItemID"] = -1; folder["Revision"] = 1; folder["SynchOn"] = true;
            ds.Tables["tsFolders"].Rows.Add(folder);
            return Convert.ToInt32(((IItemAdapter)ClassFactory.GetRemoteDataAdapter(Class.Folder)).CreateItem(ds).Tables["tsItems"].Rows[0]["ItemID"]);
        }

        static object Local(string sql, params object[] values)
        {
            return StandIn.Scalar(TSSettingsEx.DbConnectionSettings.ConnectionString, sql, values);
        }

        static TSSession session;
        static int team, mine;
        static bool initialized;

        /// <summary>One session for the class; the first call makes two server folders and runs
        /// Init.InitializeDatabase, as the first start of the add-in does.</summary>
        static void Start()
        {
            if (session == null)
            {
                session = TSSession.Connect(@"TeamServer\Administrator", "secret", ConnectionModeEnum.Online);
                session.AttachThreadToSession();
                team = ServerFolder(501, "Team");
                mine = ServerFolder(502, "Mine");
                initialized = Init.InitializeDatabase(session);
                // As the Synchronizer does at start-up: the mapped folder is registered with shareLite.
                OdSession.Instance.AddFolderToEvents(TeamFolder().EntryID, TeamFolder().StoreID);
            }
            session.AttachThreadToSession();
        }

        static Outlook.MAPIFolder TeamFolder()
        {
            return OdSession.OlNS.Folders["OutShare Folders"].Folders["Public Folders"].Folders["Team"];
        }

        /// <summary>As OlSaveItemThread saves an added Outlook item: shareLite import, then
        /// OlItem.CreateAndSave into the mapped folder; returns the local item read back by its ids.</summary>
        static OlItem ToLocal(object olItem, string entryID)
        {
            string storeID = TeamFolder().StoreID;
            OdSession.Instance.InitializeShareLite();
            using (DBConnection conn = DBConnection.CreateConnection())
            {
                OlFolderAdapter folders = new OlFolderAdapter(conn);
                OdItem odItem = new OlResendHelper().ImportShareLite(folders, entryID, storeID, team, false);
                OlItem.CreateAndSave(odItem, OlFolder.GetFolder(team, conn), olItem, new OlItemAdapter(conn), folders);
            }
            return OlItem.GetItem(entryID, storeID);
        }

        /// <summary>The other way: the Outlook copy is removed and made again from the local item.</summary>
        static object BackToOutlook(OlItem item)
        {
            item.DeleteFromOutlook();
            Assert.True(item.CreateInOutlook());
            return OdSession.OlNS.GetItemFromID(item.EntryID, item.StoreID);
        }

        /// <summary>First run: the server's private and public trees reach the local database, and the
        /// public tree is made in the "OutShare Folders" store, each folder linked to its Outlook copy.</summary>
        [Fact]
        public void InitializeDatabaseCopiesTheServerTreesAndMakesTheOutShareStore()
        {
            Start();
            Assert.True(initialized);
            Assert.Equal("Mine", Local("SELECT Name FROM tsItems WHERE ItemID = ?", mine));
            string entryID = Convert.ToString(Local("SELECT OlEntryID FROM tsFolders WHERE ItemID = ?", team));
            Assert.Equal(TeamFolder().EntryID, entryID);
        }

        [Fact]
        public void ContactConvertsToALocalItemAndBack()
        {
            Start();
            Outlook.ContactItem contact = (Outlook.ContactItem)TeamFolder().Items.Add(Outlook.OlItemType.olContactItem);
            contact.FirstName = "Ann"; contact.LastName = "Lee"; contact.Email1Address = "ann@example.org";
            contact.Save();
            OlItem item = ToLocal(contact, contact.EntryID);
            Assert.IsType<OlContactItem>(item);
            Assert.Equal("ann@example.org", Local("SELECT Email1Address FROM tsOlContactItem WHERE ItemID = ?", item.ItemID));
            Assert.Equal("Lee", Local("SELECT LastName FROM tsOlContactItem WHERE ItemID = ?", item.ItemID));
            Outlook.ContactItem back = (Outlook.ContactItem)BackToOutlook(item);
            Assert.Equal("Ann", back.FirstName);
            Assert.Equal("ann@example.org", back.Email1Address);
        }

        /// <summary>A weekly appointment keeps its recurrence in the local item and gets it back in Outlook.</summary>
        [Fact]
        public void RecurringAppointmentConvertsToALocalItemAndBack()
        {
            Start();
            Outlook.AppointmentItem appointment = (Outlook.AppointmentItem)TeamFolder().Items.Add(Outlook.OlItemType.olAppointmentItem);
            appointment.Subject = "Weekly"; appointment.Start = new DateTime(2030, 1, 7, 9, 0, 0); appointment.End = appointment.Start.AddHours(1);
            Outlook.RecurrencePattern pattern = appointment.GetRecurrencePattern();
            pattern.RecurrenceType = Outlook.OlRecurrenceType.olRecursWeekly; pattern.PatternEndDate = new DateTime(2030, 3, 25);
            appointment.Save();
            OlItem item = ToLocal(appointment, appointment.EntryID);
            Assert.IsType<OlAppointmentItem>(item);
            Assert.Equal(1L, Convert.ToInt64(Local("SELECT IsRecurring FROM tsOlAppointmentItem WHERE ItemID = ?", item.ItemID)));
            Assert.Equal(1L, Convert.ToInt64(Local("SELECT RecurrenceType FROM tsOlAppointmentItem WHERE ItemID = ?", item.ItemID)));
            Assert.Equal(new DateTime(2030, 3, 25), Convert.ToDateTime(Local("SELECT RecurrenceEndTime FROM tsOlAppointmentItem WHERE ItemID = ?", item.ItemID)).Date);
            Outlook.AppointmentItem back = (Outlook.AppointmentItem)BackToOutlook(item);
            Assert.True(back.IsRecurring);
            Assert.Equal(Outlook.OlRecurrenceType.olRecursWeekly, back.GetRecurrencePattern().RecurrenceType);
        }

        /// <summary>A mail's recipients go by type into To and Cc of the local item and come back as recipients.</summary>
        [Fact]
        public void MailRecipientsConvertToALocalItemAndBack()
        {
            Start();
            Outlook.MailItem mail = (Outlook.MailItem)TeamFolder().Items.Add(Outlook.OlItemType.olMailItem);
            mail.Subject = "Hello";
            mail.Recipients.Add("bob@example.org").Type = 1;
            mail.Recipients.Add("carol@example.org").Type = 2;
            mail.Save();

            OlItem item = ToLocal(mail, mail.EntryID);
            Assert.IsType<OlMailItem>(item);
            Assert.Contains("bob@example.org", Convert.ToString(Local("SELECT ToAddress FROM tsOlMailItem WHERE ItemID = ?", item.ItemID)));
            Assert.Contains("carol@example.org", Convert.ToString(Local("SELECT Cc FROM tsOlMailItem WHERE ItemID = ?", item.ItemID)));
            Outlook.MailItem back = (Outlook.MailItem)BackToOutlook(item);
            Assert.Equal("Hello", back.Subject);
            Assert.Equal(2, back.Recipients.Count);
            Assert.Equal("bob@example.org", back.Recipients[1].Address);
        }

        /// <summary>Reading a loaded mail's recipients and saving it again keeps the stored form.</summary>
        [Fact]
        public void ReadingAMailsRecipientsBeforeASaveKeepsTheirStoredForm()
        {
            Start();
            Outlook.MailItem mail = (Outlook.MailItem)TeamFolder().Items.Add(Outlook.OlItemType.olMailItem);
            mail.Subject = "Kept";
            mail.Recipients.Add("dave@example.org").Type = 1;
            mail.Recipients.Add("erin@example.org").Type = 2;
            mail.Save();
            OlItem item = ToLocal(mail, mail.EntryID);
            object to = Local("SELECT ToAddress FROM tsOlMailItem WHERE ItemID = ?", item.ItemID);
            object cc = Local("SELECT Cc FROM tsOlMailItem WHERE ItemID = ?", item.ItemID);

            OlMailItem loaded = (OlMailItem)OlItem.GetItem(mail.EntryID, TeamFolder().StoreID);
            Assert.Contains("dave@example.org", loaded.To);
            Assert.Contains("erin@example.org", loaded.Cc);
            loaded.Save();
            Assert.Equal(to, Local("SELECT ToAddress FROM tsOlMailItem WHERE ItemID = ?", item.ItemID));
            Assert.Equal(cc, Local("SELECT Cc FROM tsOlMailItem WHERE ItemID = ?", item.ItemID));
        }

        [Fact]
        public void TaskConvertsToALocalItemAndBack()
        {
            Start();
            Outlook.TaskItem task = (Outlook.TaskItem)TeamFolder().Items.Add(Outlook.OlItemType.olTaskItem);
            task.Subject = "Report"; task.DueDate = new DateTime(2030, 2, 1); task.PercentComplete = 40;
            task.Save();
            OlItem item = ToLocal(task, task.EntryID);
            Assert.IsType<OlTaskItem>(item);
            Assert.Equal(40L, Convert.ToInt64(Local("SELECT PercentComplete FROM tsOlTaskItem WHERE ItemID = ?", item.ItemID)));
            Assert.Equal(new DateTime(2030, 2, 1), Convert.ToDateTime(Local("SELECT DueDate FROM tsOlTaskItem WHERE ItemID = ?", item.ItemID)).Date);
            Outlook.TaskItem back = (Outlook.TaskItem)BackToOutlook(item);
            Assert.Equal("Report", back.Subject);
            Assert.Equal(40, back.PercentComplete);
        }

        /// <summary>A recurring appointment's stored pattern reads back; a stored pattern holding a
        /// type that patterns do not hold is not read.</summary>
        [Fact]
        public void StoredRecurrencePatternReadsOnlyPatternTypes()
        {
            Start();
            Outlook.AppointmentItem appointment = (Outlook.AppointmentItem)TeamFolder().Items.Add(Outlook.OlItemType.olAppointmentItem);
            appointment.Subject = "Stand-up"; appointment.Start = new DateTime(2030, 1, 9, 9, 0, 0); appointment.End = appointment.Start.AddHours(1);
            appointment.GetRecurrencePattern().RecurrenceType = Outlook.OlRecurrenceType.olRecursWeekly;
            appointment.Save();
            OlAppointmentItem item = (OlAppointmentItem)ToLocal(appointment, appointment.EntryID);
            Assert.Equal(OutlookRecurrenceType.olWeekly, item.GetRecurrencePattern().RecurrenceType);

            OlRecurrencePattern pattern = new OlRecurrencePattern();
            pattern.RecurrenceType = OutlookRecurrenceType.olWeekly;
            pattern.PatternExceptions.Add(new OtherException());
            using (MemoryStream stream = new MemoryStream())
            {
                new BinaryFormatter().Serialize(stream, pattern);
                item.RecurrencePattern = stream.ToArray();
            }
            Assert.Empty(new OlRecurrencePattern(item.RecurrencePattern).PatternExceptions);
            Assert.Null(item.GetRecurrencePattern());
        }

        /// <summary>An Outlook folder is found by its entry and store IDs under the top-level folder named.</summary>
        [Fact]
        public void IsFolderPublicFindsTheTopFolderOfAnOutlookFolder()
        {
            Start();
            using (DBConnection conn = DBConnection.CreateConnection())
            {
                OlFolderAdapter folders = new OlFolderAdapter(conn);
                Assert.Equal(501, folders.IsFolderPublic(TeamFolder().EntryID, TeamFolder().StoreID, "Public Folders"));
                Assert.Equal(0, folders.IsFolderPublic(TeamFolder().EntryID, TeamFolder().StoreID, "Shared Folders"));
            }
        }

        /// <summary>Removing a local folder from synchronisation deletes the bodies of its items' attachments.</summary>
        [Fact]
        public void RemovingALocalFolderDeletesItsAttachmentBodies()
        {
            Start();
            Local("INSERT INTO tsItems (ItemID, Revision, ClassID, Name, ParentID, OwnerID, DateModified) VALUES (900, 1, ?, 'Local', ?, 100, ?), (901, 1, ?, 'Note', 900, 100, ?)",
                (int)Class.Folder, team, DateTime.Now, (int)Class.Item, DateTime.Now);
            Local("INSERT INTO tsFolders (ItemID, Revision, SynchOn) VALUES (900, 1, 1)");
            Local("INSERT INTO tsBodies (EntryID, Body, ItemSize) VALUES (990002, X'010203', 3)");
            Local("INSERT INTO tsAttachments (EntryID, ItemID, Revision, BodyID) VALUES (990002, 901, 1, 990002)");
            using (DBConnection conn = DBConnection.CreateConnection())
            {
                Assert.False(new OlFolderAdapter(conn).RemoveFromSynchronization(900, (int)Class.Folder, team));
            }
            Assert.Equal(0L, Convert.ToInt64(Local("SELECT COUNT(*) FROM tsBodies WHERE EntryID = 990002")));
        }

        /// <summary>Runs test with the process in the zone five hours west of UTC (no summer time).</summary>
        static void FiveHoursWestOfUtc(Action test)
        {
            string zone = Environment.GetEnvironmentVariable("TZ");
            Environment.SetEnvironmentVariable("TZ", "Etc/GMT+5");
            TimeZoneInfo.ClearCachedData();
            try
            {
                test();
            }
            finally
            {
                Environment.SetEnvironmentVariable("TZ", zone);
                TimeZoneInfo.ClearCachedData();
            }
        }

        /// <summary>A recurrence pattern and its exceptions take the zone's five hours as their difference to UTC.</summary>
        [Fact]
        public void RecurrencePatternTakesTheZonesWholeOffset()
        {
            BindingFlags field = BindingFlags.NonPublic | BindingFlags.Instance;
            FiveHoursWestOfUtc(() =>
            {
                for (int i = 0; i < 100; i++)
                {
                    Assert.Equal(5, typeof(OlRecurrencePattern).GetField("timeZoneDiff", field).GetValue(new OlRecurrencePattern()));
                    Assert.Equal(5, typeof(OlException).GetField("timeZoneDiff", field).GetValue(new OlException()));
                }
            });
        }

        /// <summary>A recurrence pattern gives back the start and end dates it was given.</summary>
        [Fact]
        public void RecurrencePatternKeepsItsDatesOutsideUtc()
        {
            FiveHoursWestOfUtc(() =>
            {
                OlRecurrencePattern pattern = new OlRecurrencePattern();
                pattern.PatternStartDate = new DateTime(2030, 1, 7);
                pattern.PatternEndDate = new DateTime(2030, 3, 25);
                Assert.Equal(new DateTime(2030, 1, 7), pattern.PatternStartDate);
                Assert.Equal(new DateTime(2030, 3, 25), pattern.PatternEndDate);
            });
        }

        /// <summary>A negative sleep time of the resend thread means a sleep lasts until it is woken.</summary>
        [Fact]
        public void ResendThreadTakesANegativeSleepTimeAsNoTimeout()
        {
            OlResendThread thread = (OlResendThread)Activator.CreateInstance(typeof(OlResendThread), true);
            thread.SleepTimeout = -5;
            Assert.Equal(Timeout.Infinite, thread.SleepTimeout);
        }

        /// <summary>A folder has inheriting subfolders only while one of them inherits its settings.</summary>
        [Fact]
        public void HasInheritedChildrenOnlyWithAnInheritingSubfolder()
        {
            Start();
            using (DBConnection conn = DBConnection.CreateConnection())
            {
                OlFolderAdapter folders = new OlFolderAdapter(conn);
                Assert.False(folders.HasInheritedChildren(team));
                Local("INSERT INTO tsCustomProperties (EntryID, ItemID, Name, CPValue) VALUES (990001, ?, 'Inherit', 'True')", team);
                try
                {
                    Assert.True(folders.HasInheritedChildren(501));
                }
                finally
                {
                    Local("DELETE FROM tsCustomProperties WHERE EntryID = 990001");
                }
            }
        }
    }
}
