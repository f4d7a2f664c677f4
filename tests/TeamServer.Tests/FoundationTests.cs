using System;
using System.IO;
using TeamServer.Configuration;
using TeamServer.Interfaces;
using TeamServer.Logger;
using TeamServer.Utils;
using Xunit;

namespace TeamServer.Tests
{
    public class FoundationTests
    {
        static string TempDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), "tstest-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        [Fact]
        public void LoggerWritesOnlyWhatTheDetailSettingAllowsIntoItsTargetFolder()
        {
            TSLogger saved = TSLogger.Logger;
            LogDetailsEnum savedDetails = LoggerSettingsClass.LoggerSettings.Details;
            try
            {
                string dir = Path.Combine(TempDir(), "Logs");
                TSLogger.Logger = new TSLogger(Path.GetTempPath());
                TSLogger.Logger.SetTargetDir(dir, true);
                LoggerSettingsClass.LoggerSettings.Details = LogDetailsEnum.Errors;

                TSLogger.LogDebug("Test", "debug line");
                TSLogger.LogError("Test", new InvalidOperationException("broken"));

                Assert.Equal(Path.Combine(dir, DateTime.Now.ToString("yyyyMMdd") + ".err"), TSLogger.Logger.GetFullPath_Err());
                Assert.Contains("broken", File.ReadAllText(TSLogger.Logger.GetFullPath_Err()));
                Assert.DoesNotContain("debug line", File.ReadAllText(TSLogger.Logger.GetFullPath_Log()));

                LoggerSettingsClass.LoggerSettings.Details = LogDetailsEnum.None;
                TSLogger.Logger.Log("banner");
                TSLogger.LogError("Test", new InvalidOperationException("silent"));
                Assert.DoesNotContain("banner", File.ReadAllText(TSLogger.Logger.GetFullPath_Log()));
                Assert.DoesNotContain("silent", File.ReadAllText(TSLogger.Logger.GetFullPath_Err()));
            }
            finally
            {
                TSLogger.Logger = saved;
                LoggerSettingsClass.LoggerSettings.Details = savedDetails;
            }
        }

        [Fact]
        public void SettingsConfigValuesAreReadWrittenAndDefaultedInPlace()
        {
            string saved = TSCommon.ConfigDir;
            string dir = TempDir();
            try
            {
                TSCommon.ConfigDir = dir;
                string file = Path.Combine(dir, "Settings.config");
                File.WriteAllText(file, "<configuration><settings><DbProvider value=\"DBProvider\"/></settings></configuration>");

                Assert.Equal("DBProvider", TSSettings.GetValue(TSSettings.Keys.DB_PROVIDER));
                TSSettings.SetValue("DbProvider", "Other");
                Assert.Equal("Other", TSSettings.GetValue("DbProvider"));

                // A missing key returns the default and writes it back to the file.
                Assert.Equal(7, TSSettings.GetIntValue("ThreadTimeout", 7));
                using (FileStream stream = File.OpenRead(file))
                    Assert.Equal(7, TSConfigFile.GetIntValue("ThreadTimeout", 0, stream));
            }
            finally
            {
                TSCommon.ConfigDir = saved;
            }
        }

        [Fact]
        public void FilterAppendsConditionsOfOneFieldAsParameterPlaceholders()
        {
            TSFilter filter = new TSFilter();
            Assert.True(filter.IsEmpty);
            filter.Add(3, "ItemName", TSFilter.OperationsEnum.Like, "A%");
            filter.Add(3, "ItemName", TSFilter.OperationsEnum.NotEquals, "Ab");

            SQLFilterStruct[] filters = filter.GenerateFilterArray();
            Assert.Single(filters);
            Assert.Equal(new object[] { " LIKE ? ", " <> ? " }, filters[0].Operations.ToArray());
            Assert.Equal(new object[] { "A%", "Ab" }, filters[0].Conditions.ToArray());
        }

        [Fact]
        public void ANegativeThreadTimeoutMeansWaitingWithoutLimit()
        {
            int saved = TSSettingsEx.ThreadTimeout;
            try
            {
                TSSettingsEx.ThreadTimeout = -1;
                Assert.Equal(System.Threading.Timeout.Infinite, TSSettingsEx.ThreadTimeout);
                using (System.Threading.ManualResetEvent done = new System.Threading.ManualResetEvent(true))
                    Assert.True(done.WaitOne(TSSettingsEx.ThreadTimeout));
            }
            finally
            {
                TSSettingsEx.ThreadTimeout = saved / 60000;
            }
        }

        [Fact]
        public void PermissionStringsKeepTheirOrderAndHideOwnFlags()
        {
            Assert.Equal(@"C\R", TSCommon.PermissionsToString(TSPermissions.Read | TSPermissions.Create));
            Assert.Equal(@"C\R\M\D", TSCommon.PermissionsToString(TSPermissions.FullAccess));
            Assert.Equal("R", TSCommon.PermissionsToString(TSPermissions.View | TSPermissions.Read));
            Assert.Equal("View", TSCommon.PermissionsToString(TSPermissions.View));
            Assert.Equal("Read, ModifyOwn, View Free/Busy",
                TSCommon.PermissionsToFullString(TSPermissions.Read | TSPermissions.ModifyOwn | TSPermissions.ViewFreeBusy));
        }
    }
}
