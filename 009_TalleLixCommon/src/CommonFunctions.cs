using System;
using System.Diagnostics;
using System.IO;
using Microsoft.Win32;
using TeamServer.Configuration;

namespace TalleLix.Common
{
    /// <summary>
    /// Starting the Synchronizer and the account wizard, and the per-user product values in the
    /// registry, for the add-in and the Synchronizer.
    /// </summary>
    public static class CommonFunctions
    {
        /// <summary>
        /// The process name of OutShareSettings.OutShareSynchronizerPath.
        /// </summary>
        private const string SynchronizerProcessName = "OutshareSynchronizer";

        /// <summary>
        /// Installed beside the Synchronizer. Started with "onlysynchronizer" it closes the running
        /// Synchronizer and starts it again; without arguments it runs the account wizard.
        /// </summary>
        private static string WizardChangeAccountPath
        {
            get { return Path.Combine(TSSettings.SDKDirectory, "WizardChangeAccount.exe"); }
        }

        public static bool IsSynchronizerRun()
        {
            return Process.GetProcessesByName(SynchronizerProcessName).Length > 0;
        }

        /// <summary>
        /// With wizard set, the Synchronizer starts in its account wizard.
        /// </summary>
        public static void StartSynchronizer(bool wizard)
        {
            Process.Start(OutShareSettings.OutShareSynchronizerPath, wizard ? "wizard" : "");
        }

        public static void RestartSynchronizer()
        {
            Process.Start(WizardChangeAccountPath, "onlysynchronizer");
        }

        public static void StartWizardChangeAccount()
        {
            Process.Start(WizardChangeAccountPath);
        }

        /// <summary>
        /// A value of the product key under HKEY_CURRENT_USER; null when the key or value is
        /// missing.
        /// </summary>
        public static string GetRegistryKeyValue(string name)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(AboutForm.OutShareAddress, false))
            {
                return key == null ? null : Convert.ToString(key.GetValue(name));
            }
        }

        public static void SetRegistryKeyValue(string name, string value)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(AboutForm.OutShareAddress))
            {
                key.SetValue(name, value);
            }
        }
    }
}
