using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows.Forms;
using MapiStore;
using TalleLix.Common;
using TeamServer.Configuration;
using TeamServer.Logger;
using Xunit;

namespace Common.Tests
{
    /// <summary>009 TalleLix.Common: the user's settings and the problem report, with Settings.config,
    /// the user's folders (XDG_CONFIG_HOME) and the Outlook profile in a temporary folder emptied first.</summary>
    public class CommonTests
    {
        static readonly string root = Path.Combine(Path.GetTempPath(), "Common.Tests");

        static CommonTests()
        {
            if (Directory.Exists(root))
                Directory.Delete(root, true);
            Directory.CreateDirectory(root);
            File.WriteAllText(Path.Combine(root, "Settings.config"), "<configuration><settings/></configuration>");
            TSCommon.ConfigDir = root;
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(root, "config"));
            Profile.Root = Path.Combine(root, "Outlook");
        }

        [Fact]
        public void Settings_are_saved_to_the_settings_file_as_the_numbers_of_their_meanings()
        {
            OutShareSettings.LoginName = "ada";
            OutShareSettings.ConflictsResolveType = OutShareSettings.ResolveType.ClientLose;
            OutShareSettings.DuplicatesResolveType = OutShareSettings.ResolveType.ServerLose;
            OutShareSettings.SynchronizeDataType = OutShareSettings.SynchronizeData.SelecteByRule;
            OutShareSettings.DuplicatesAutoResolve = true;
            OutShareSettings.Save();
            AppSettings.SetValue("conflicts_resolving", null);
            AppSettings.Load();

            Assert.StartsWith(Path.Combine(root, "config"), AppSettings.cfgFile);
            Assert.Equal("ada", OutShareSettings.LoginName);
            Assert.Equal("1", AppSettings.GetValue("conflicts_resolving"));
            Assert.Equal(OutShareSettings.ResolveType.replaceLocal, OutShareSettings.ConflictsResolveType);
            Assert.Equal(OutShareSettings.ResolveType.leaveLocal, OutShareSettings.DuplicatesResolveType);
            Assert.Equal(OutShareSettings.SynchronizeData.Custom, OutShareSettings.SynchronizeDataType);
            Assert.True(OutShareSettings.DuplicatesAutoResolve);
            Assert.False(OutShareSettings.ConflictsAutoResolve);
        }

        [Fact]
        public void ReportAProblem_zips_the_newest_error_logs_into_a_draft_and_removes_the_archives()
        {
            string logs = Path.Combine(root, "Logs");
            TSLogger.Logger = new TSLogger(logs);
            Directory.CreateDirectory(logs);
            for (int i = 1; i <= 9; i++)
            {
                string log = Path.Combine(logs, "log" + i + ".err");
                File.WriteAllText(log, "error " + i);
                File.SetLastWriteTime(log, DateTime.Now.AddHours(i - 10));
            }

            // A failed report tells of it in a message box: closed, so the test fails instead of waiting.
            using (Timer shut = new Timer { Interval = 3000, Enabled = true })
            {
                shut.Tick += (s, e) => Application.OpenForms.Cast<Form>().ToList().ForEach(f => f.Close());
                AboutForm.ReportAProblem();
            }

            Bag draft = Profile.Logon(null).Default.GetDefaultFolder(16).Items.Single().Props;
            Assert.Equal("support@outshare.example", draft.Str("To") + draft.List("Recipients")[0].Str("Address"));
            Assert.StartsWith("Bugreport-trial", draft.Str("Subject"));
            // The newest seven (LogsReportCount's default), each in its own archive, newest first.
            Assert.Equal(Enumerable.Range(3, 7).Reverse().Select(i => "log" + i + ".err=error " + i),
                draft.List("Attachments").Select(a => Unzip(a.Str("FileName"), (byte[])a.Get("Data"))));
            Assert.Empty(Directory.GetFiles(logs, "*.zip"));
        }

        static string Unzip(string name, byte[] data)
        {
            using (ZipArchive zip = new ZipArchive(new MemoryStream(data)))
            {
                ZipArchiveEntry e = zip.Entries.Single();
                Assert.Equal(Path.GetFileNameWithoutExtension(name) + ".err", e.Name);
                return e.Name + "=" + new StreamReader(e.Open()).ReadToEnd();
            }
        }
    }
}
