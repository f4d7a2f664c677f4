using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using TeamServer.Classes;
using TeamServer.Classes.Factory;
using TeamServer.Configuration;
using TeamServer.Interfaces;
using Xunit;

namespace Classes.Tests
{
    /// <summary>
    /// One class factory per process: a copy of the shipped Classes.config in a temporary
    /// configuration folder, the test assembly as DbProvider, and the Item class filled from
    /// tsClasses/tsClassFields-shaped rows (what the class builder adapter returns).
    /// </summary>
    static class Env
    {
        public static readonly string Dir = Path.Combine(Path.GetTempPath(), "cltest-" + Guid.NewGuid().ToString("N"));

        static Env()
        {
            string schemas = Path.Combine(Dir, "DataSets");
            Directory.CreateDirectory(schemas);
            File.Copy(Path.Combine(Path.GetDirectoryName(typeof(Env).Assembly.Location), "Classes.config"), Path.Combine(Dir, "Classes.config"));
            File.WriteAllText(Path.Combine(Dir, "Settings.config"), "<configuration><settings><DbProvider value=\"Classes.Tests\"/>"
                + "<XmlSchemasPath value=\"" + schemas + "\"/></settings></configuration>");
            DataTable types = new DataTable("tsDataTypes");
            types.Columns.Add("EntryID", typeof(int));
            types.Columns.Add("NETType");
            types.Columns.Add("SqlType");
            types.PrimaryKey = new[] { types.Columns[0] };
            types.Rows.Add(1, "System.Int32", "INT");
            types.Rows.Add(2, "System.String", "NVARCHAR");
            types.Rows.Add(3, "System.DateTime", "DATETIME");
            types.Rows.Add(4, "System.Byte[]", "IMAGE");
            new DataSet("dsDataTypes") { Tables = { types } }.WriteXml(Path.Combine(schemas, "DataTypes.xml"), XmlWriteMode.WriteSchema);
            Init();
            ClassFactory.InitializeClassFactory(true);
            ClassFactory.FillClassInfo(ClassFactory.ItemClassInfo, ClassRow(1, "Item", 0, "tsItems", "it", ClassGUID.Item),
                Fields("ItemID", 1, "ParentID", 1, "ClassID", 1, "Name", 2, "Revision", 1, "DateModified", 3));
        }

        /// <summary>Points TSCommon.ConfigDir at the test folder; the test classes reset it.</summary>
        public static void Init() { TSCommon.ConfigDir = Dir; }

        public static DataRow ClassRow(int id, string name, int baseID, string table, string alias, Guid guid)
        {
            DataTable t = new DataTable("tsClasses");
            foreach (string c in "ClassName,ClassID,AllowRevisions,BaseClassID,OwnerID,TableName,TableAlias,Builtin,IsItemClass,IsContainer,ClassGUID,IsPrivate,Description".Split(','))
                t.Columns.Add(c, typeof(object));
            return t.Rows.Add(name, id, false, baseID, 2, table, alias, true, true, false, guid.ToString(), false, DBNull.Value);
        }

        /// <summary>Field rows from (name, tsDataTypes ID) pairs.</summary>
        public static DataRow[] Fields(params object[] pairs)
        {
            DataTable t = new DataTable("tsClassFields");
            foreach (string c in "FieldID,FieldName,Builtin,AllowNull,FriendlyName,DataTypeID,Description,DefaultValue,Length".Split(','))
                t.Columns.Add(c, typeof(object));
            List<DataRow> rows = new List<DataRow>();
            for (int i = 0; i < pairs.Length; i += 2)
                rows.Add(t.Rows.Add(i, pairs[i], true, pairs[i] as string != "ItemID", DBNull.Value, pairs[i + 1], "", DBNull.Value, DBNull.Value));
            return rows.ToArray();
        }
    }

    public class ClassFactoryTests : IDisposable
    {
        public ClassFactoryTests() { Env.Init(); }
        public void Dispose() { TSCommon.ConfigDir = null; }

        [Fact]
        public void ShippedClassesConfigNamesLoadableClassesAndTheirAdapters()
        {
            ClassInfo folder = ClassFactory.GetClassInfo(Class.BPMFolder);
            Assert.Equal(ClassGUID.Folder, folder.ClassGUID);
            Assert.Equal("TeamServer.DataAdapters.FolderAdapter, TeamServer.DataAdapters", folder.LocalDataAdapterInfo);
            Assert.Equal("TeamServer.RemoteDataAdapters.RemoteFolderAdapter, TeamServer.RemoteDataAdapters", folder.RemoteDataAdapterInfo);
            Assert.NotNull(ClassFactory.GetClassInfo(ClassGUID.Dictionary));
            foreach (ClassInfo ci in ClassFactory.RegisteredClasses)
                if (ci.ClassID >= 0)
                    Assert.NotNull(ci.ClassTypeAndAssembly.TypeName);
            Assert.IsType<TSFolder>(ClassFactory.CreateClass(Class.Folder));
        }

        [Fact]
        public void RegisteredClassIsSavedCreatedWithItsAdapterAndSelectedOverItsBaseClass()
        {
            Guid guid = Guid.NewGuid();
            ClassInfo task = new ClassInfo();
            ClassFactory.FillClassInfo(task, Env.ClassRow(30, "Task", 1, "tsTasks", "tk", guid), Env.Fields("ItemID", 1, "Revision", 1, "Subject", 2));
            task.LocalDataAdapterInfo = typeof(TestAdapter).AssemblyQualifiedName;
            ClassFactory.RegisterClass(task);

            Assert.NotNull(ClassConfiguration.RegisteredClasses[guid]);
            Assert.True(File.Exists(Path.Combine(Env.Dir, "DataSets", "Task30Class.xsd")));
            Assert.Equal("TeamServer.RemoteDataAdapters.RemoteItemAdapter, TeamServer.RemoteDataAdapters", task.RemoteDataAdapterInfo);
            Assert.IsType<TestAdapter>(ClassFactory.GetLocalDataAdapter(30));

            TSGenericClass item = (TSGenericClass)ClassFactory.CreateClass(30);
            item.Create(7, "Call back");
            item.SetProperty("Subject", "Budget");
            Assert.Equal(item.ItemID, item.CurrentRow["ItemID"]);
            Assert.Equal("Budget", item.GetProperty("tk_Subject"));
            Assert.Equal(30, item.CurrentItemRow["ClassID"]);

            SelectProvider select = (SelectProvider)ClassFactory.GetSelectCommandText("Subject,Name", task, true);
            Assert.Equal(new[] { "tk.Subject AS Subject", "it.Name AS Name" }, select.Fields);
            Assert.Equal(new[] { "tsItems it", "tsTasks tk" }, select.Tables);
            Assert.Equal(new[] { "it.ItemID = tk.ItemID", "it.Revision = tk.Revision" }, select.Conditions);
        }

        [Fact]
        public void ImportCopiesAFlatRowIntoTheClassAndItemTablesEachTime()
        {
            ClassInfo note = new ClassInfo();
            ClassFactory.FillClassInfo(note, Env.ClassRow(31, "Note", 1, "tsNotes", "nt", Guid.NewGuid()), Env.Fields("ItemID", 1, "Revision", 1, "Body", 2));
            ClassFactory.RegisterClass(note);
            DataTable flat = new DataTable();
            foreach (string c in "it_ItemID,it_Name,nt_ItemID,nt_Body".Split(','))
                flat.Columns.Add(c, c.EndsWith("ID") ? typeof(int) : typeof(string));

            TSGenericClass item = (TSGenericClass)ClassFactory.CreateClass(31);
            item.Import(flat.Rows.Add(9, "Memo", 9, "Call Ann"));
            item.Import(flat.Rows.Add(10, "Todo", 10, "Buy milk"));

            Assert.Equal(new object[] { "Memo", "Todo" }, item.DataSet.Tables["tsItems"].Rows.Cast<DataRow>().Select(r => r["Name"]));
            Assert.Equal(new object[] { "Call Ann", "Buy milk" }, item.DataSet.Tables["tsNotes"].Rows.Cast<DataRow>().Select(r => r["Body"]));
        }
    }

    public class TSItemTests : IDisposable
    {
        public TSItemTests() { Env.Init(); }
        public void Dispose() { TSCommon.ConfigDir = null; }

        [Fact]
        public void NewItemTakesServerIDThenTracksChangesAndMergesServerData()
        {
            TSItem item = new TSItem();
            item.Create(5, "Inbox");
            int tempID = item.ItemID;
            Assert.True(tempID < 0);
            Assert.Equal(DataRowState.Added, item.CurrentRow.RowState);
            Assert.Equal(5, item.ParentID);

            DataSet result = new DataSet();
            DataTable ids = result.Tables.Add("tsItems");
            ids.Columns.Add("ID", typeof(int));
            ids.Columns.Add("ItemID", typeof(int));
            ids.Rows.Add(tempID, 42);
            item.ApplyIdentifiers(result);
            Assert.Equal(42, item.ItemID);
            Assert.False(item.HasChanges);

            item.ItemName = "Outbox";
            Assert.Equal(DataRowState.Modified, item.CurrentRow.RowState);
            Assert.True(item.HasChanges);

            DataSet server = item.DataSet.Copy();
            server.RejectChanges();
            server.Tables["tsItems"].Rows[0]["Name"] = "Sent";
            server.AcceptChanges();
            item.MergeDataSet(server);
            Assert.Equal("Sent", item.ItemName);
            Assert.Equal(42, item.ItemID);
        }

        [Fact]
        public void DetailsMadeWithoutAnItemTakeAddressesAndMails()
        {
            TSItemDetails details = new TSItemDetails();
            details.AddAddress().City = "Oslo";
            details.AddEMail("ann@example.com");

            Assert.Equal(0, details.Phones.Count);
            Assert.Equal("Oslo", details.DataSet.Tables["tsAddresses"].Rows.Cast<DataRow>().Single()["City"]);
            Assert.Equal("ann@example.com", details.DataSet.Tables["tsMailAddresses"].Rows.Cast<DataRow>().Single()["EAddress"]);
        }
    }

    /// <summary>An adapter of interface T that keeps its calls and answers each with answer.</summary>
    public class FakeAdapter<T> : RealProxy
    {
        public readonly List<IMethodCallMessage> Calls = new List<IMethodCallMessage>();
        private readonly Func<IMethodCallMessage, object> answer;
        public FakeAdapter(Func<IMethodCallMessage, object> answer) : base(typeof(T)) { this.answer = answer; }
        public T Adapter { get { return (T)GetTransparentProxy(); } }

        public override IMessage Invoke(IMessage msg)
        {
            IMethodCallMessage call = (IMethodCallMessage)msg;
            Calls.Add(call);
            return new ReturnMessage(answer(call), null, 0, call.LogicalCallContext, call);
        }
    }

    public class ImportTests
    {
        [Fact]
        public void ToTableImportsIntoTheCallersTableWithItsForceUpdate()
        {
            string csv = Path.GetTempFileName();
            try
            {
                File.WriteAllText(csv, "Name\r\nAnn\r\n");
                FakeAdapter<IImportExportAdapter> fake = new FakeAdapter<IImportExportAdapter>(call => null);
                new Import { DataAdapter = fake.Adapter }.ToTable(csv, "tsContacts", false, true);
                Assert.Equal(new object[] { File.ReadAllBytes(csv), "tsContacts", false, true }, fake.Calls.Single(c => c.MethodName == "ToTable").Args);
            }
            finally { File.Delete(csv); }
        }
    }

    public class ExportTests
    {
        [Fact]
        public void LongTableToCsvStreamIsReadFromItsStart()
        {
            FakeAdapter<IImportExportAdapter> fake = new FakeAdapter<IImportExportAdapter>(
                call => call.MethodName == "TableToServerFile" ? (object)"t.csv" : new byte[] { 65, 66 });
            Stream csv = new Export { DataAdapter = fake.Adapter }.LongTableToCsvStream("tsContacts");
            Assert.Equal("AB", new StreamReader(csv).ReadToEnd());
        }
    }

    public class TSClassBuilderTests : IDisposable
    {
        public TSClassBuilderTests() { Env.Init(); }
        public void Dispose() { TSCommon.ConfigDir = null; }

        [Fact]
        public void RemoveFieldByNameLeavesTheSameNamedFieldOfAnotherClass()
        {
            DataSet ds = new DataSet();
            DataTable classes = ds.Tables.Add("tsClasses");
            classes.PrimaryKey = new[] { classes.Columns.Add("ClassID", typeof(int)) };
            DataTable fields = ds.Tables.Add("tsClassFields");
            fields.PrimaryKey = new[] { fields.Columns.Add("FieldID", typeof(int)) };
            fields.Columns.Add("ClassID", typeof(int));
            fields.Columns.Add("FieldName", typeof(string));
            DataRow other = fields.Rows.Add(8, 31, "Subject");
            ds.AcceptChanges();
            FakeAdapter<IClassBuilderAdapter> fake = new FakeAdapter<IClassBuilderAdapter>(call => 7);
            TSClassBuilder builder = new TSClassBuilder(new System.ComponentModel.Container()) { DataSet = ds, DataAdapter = fake.Adapter };

            builder.RemoveField(30, "Subject");

            Assert.Equal(DataRowState.Unchanged, other.RowState);
            DataRow removed = fields.Select(null, null, DataViewRowState.Deleted).Single();
            Assert.Equal(7, removed["FieldID", DataRowVersion.Original]);
            Assert.Equal(30, removed["ClassID", DataRowVersion.Original]);
        }
    }

    /// <summary>Adapter type named in a registered class.</summary>
    public class TestAdapter : IGenericAdapter
    {
        public int ClassID { get { return 30; } }
        public DataTable GetItem(int itemID) { return null; }
        public DataSet CreateItem(DataSet ds) { return null; }
        public void Delete(int itemID) { }
        public DataSet Update(DataSet ds) { return null; }
        public void Dispose() { }
    }

    /// <summary>Keeps the parts of a select as ProviderFactory's provider receives them.</summary>
    public class SelectProvider : ISQLSelect
    {
        public List<string> Fields = new List<string>(), Tables = new List<string>(), Conditions = new List<string>();
        public void AddSelect(string sqlSelect) { Fields.Add(sqlSelect); }
        public void AddCondition(string condition) { Conditions.Add(condition); }
        public void AddField(string fieldName) { Fields.Add(fieldName); }
        public void AddInnerJoin(string t1, string t2, string condition) { Tables.Add(t2); Conditions.Add(condition); }
        public void AddLeftJoin(string t1, string t2, string condition) { AddInnerJoin(t1, t2, condition); }
        public void AddRightJoin(string t1, string t2, string condition) { AddInnerJoin(t1, t2, condition); }
        public void AddTable(string tableName) { Tables.Add(tableName); }
        public bool TableExists(string tableName) { return Tables.Contains(tableName); }
    }
}

namespace DBProvider
{
    /// <summary>The select provider ProviderFactory creates from the DbProvider assembly.</summary>
    public class SQLSelectProvider : Classes.Tests.SelectProvider { }
}
