/*
 * Starts the synchronization-and-sharing wizard, with only one run marked active at a time. It
 * stores the application data, checks the server connection and stops synchronization, then shows
 * a modal wizard whose first page depends on whether sync folders already exist. If the connection
 * check fails, an error message box is shown instead of the wizard. A static flag records a
 * running wizard and is cleared in the finally block on every exit path.
 */
using System;
using Wizard;
using TeamServer.Logger;

using System.Windows.Forms;
using TeamServer.Client.SDK;
using TeamServer.Client.OutlookItems;

namespace WizardSynchAndSharing
{
    public static class WizardStart
    {
        /// <summary>
        /// Set while a wizard call is in progress; read without the lock at entry and written
        /// inside it.
        /// </summary>
        static bool WizardStarted = false;
        static object objForLock = new object();

        public static void StartFirstSynchAndSharingWizard()
        {
            // A call made while the flag is set returns at once without showing anything.
            if (WizardStarted)
                return;

            lock (objForLock)
            {
                WizardStarted = true;
                try
                {

                TSSession.SetApplicationData(TalleLix.Common.OutShareSettings.OutShareGuid
                                                , String.Empty
                                                , TalleLix.Common.OutShareSettings.OutShareVersion);

                if (TSSession.CurrentSession.CheckConnection(false))
                {
                    SynchronizationManager.Stop();

                    WizardPage firstPage = GetFirstPage();
                    WizardTemplate template = WizardTemplate.StartWizard(firstPage);
                    if (template.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
                    {
                        // When the wizard is cancelled, the MAPI folders held in the users pane
                        // are released before returning.
                        StaticOlFolderTree.ReleaseMapiFoldersInUsersPane();
                        WizardStarted = false;
                        return;
                    }
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show("Cannot establish connection to the server. " +
                                                        "\r\nPlease check your connection and try again",
                                                        TalleLix.Common.OutShareSettings.ProductName,
                                                        System.Windows.Forms.MessageBoxButtons.OK,
                                                        System.Windows.Forms.MessageBoxIcon.Stop);
                }

                }
                finally
                {
                    WizardStarted = false;
                }
            }
        }

        /// <summary>
        /// Returns the first wizard page in accordance with the state of folder tree.
        /// </summary>
        /// <returns></returns>
        public static WizardPage GetFirstPage()
        {
            try
            {
                OlFolderAdapter folders = new OlFolderAdapter();
                // Existing sync folders select Page1; otherwise the wizard opens on Page2.
                if (folders.ExistSynchFolders())
                {
                    return new SubsequentSynchSharing.Page1();
                }

                return new SubsequentSynchSharing.Page2();
            }
            catch (Exception ex)
            {
                // Any error here is shown to the user and logged, and execution falls through to
                // return Page2.
                System.Windows.Forms.MessageBox.Show(ex.Message);
                TSLogger.LogError("OutShare.SDK::OlFolderTree::AddNode", ex);
            }
            return new SubsequentSynchSharing.Page2();
        }
    }
}
