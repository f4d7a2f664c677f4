/*
 * Shows tray-icon balloon notifications for a few application events and lets the user turn each
 * kind off for good. Initialize records the NotifyIcon along with the thread and Windows Forms
 * synchronization context it was called on. Show and ShowForFolder post themselves back to that
 * thread when called from elsewhere. They then pick a localized title and text and display the
 * balloon for ten seconds. Each message kind has a flag value under a per-user registry key:
 * ClickedOnTip writes "1" for the balloon whose title was clicked, and the show methods skip any
 * kind whose flag reads 1.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using TeamServer.Configuration;
using TeamServer.Logger;

namespace TalleLix.Common
{
    public static class Baloon
    {
        #region Const

        /// <summary>
        /// Display duration in milliseconds passed to ShowBalloonTip, so 10000 is ten seconds.
        /// </summary>
        private const int timeToShowBaloon = 10000;

        /// <summary>
        /// Registry subkey under HKEY_CURRENT_USER that holds the suppression flags named by the
        /// constants below; it is created on the first read or write if absent.
        /// </summary>
        private const string OutShareAddress = @"Software\braveBex\braveBex OutShare";
        private const string ResendKey = "BaloonShow.Resend";
        private const string MainFormClosedKey = "BaloonShow.MainFormClosed";
        private const string SynchCompletedKey = "BaloonShow.SynchCompleted";
        private const string SynchStartedKey = "BaloonShow.SynchStartedKey";
        private const string SynchFolderStartedKey = "BaloonShow.SynchFolderStartedKey";

        #endregion

        #region Fileds

        /// <summary>
        /// Set by Initialize; while it is null the show methods log (when logging is enabled) and
        /// return without showing anything.
        /// </summary>
        private static NotifyIcon icon;

        /// <summary>
        /// The thread that made the icon, which shows its balloons: under Mono a balloon's window and
        /// timer belong to the thread that shows it, and a worker that later pumps (the synchronization's
        /// DoEvents) hung on hiding it.
        /// </summary>
        private static Thread iconThread;
        /// <summary>
        /// Context captured from the thread that called Initialize; null when that thread has no
        /// Windows Forms context, in which case the show methods run on whatever thread calls them.
        /// </summary>
        private static WindowsFormsSynchronizationContext iconContext;

        #endregion

        #region Public methods

        /// <summary>
        /// Must be called on the thread that owns the icon, once its Windows Forms context exists,
        /// because that thread and its context become the target of every later post.
        /// </summary>
        public static void Initialize(NotifyIcon iconN)
        {
            icon = iconN;
            iconThread = Thread.CurrentThread;
            iconContext = SynchronizationContext.Current as WindowsFormsSynchronizationContext;
        }

        public static void Show(BaloonMessage bmessage)
        {
            // Post queues the same call asynchronously on the icon thread and returns at once, so
            // callers never wait for the balloon; the requeued call passes this check because it
            // then runs on iconThread.
            if (iconContext != null && Thread.CurrentThread != iconThread)
            {
                iconContext.Post(delegate { Show(bmessage); }, null);
                return;
            }
            try
            {
                if (icon == null)
                {
                    if (TSSettingsEx.LogEnabled)
                    {
                        TSLogger.LogData("Baloon.Show", "icon is null");
                    }
                    return;
                }
                icon.BalloonTipIcon = ToolTipIcon.Info;
                // Each known kind is shown only while its registry flag is not 1; any other enum
                // value falls to default and shows nothing.
                switch (bmessage)
                {
                    case BaloonMessage.Resend:
                        if (GetRegistryBaloonValue(ResendKey))
                        {
                            icon.BalloonTipTitle = resources.BALOON_RESEND_TITLE;
                            icon.BalloonTipText = resources.BALOON_RESEND_TEXT;
                            icon.ShowBalloonTip(timeToShowBaloon);
                            break;
                        }
                        break;
                    case BaloonMessage.MainFormClosed:
                        if (GetRegistryBaloonValue(MainFormClosedKey))
                        {
                            icon.BalloonTipTitle = resources.BALOON_MFCLOSED_TITLE;
                            icon.BalloonTipText = resources.BALOON_MFCLOSED_TEXT;
                            icon.ShowBalloonTip(timeToShowBaloon);
                            break;
                        }
                        break;
                    case BaloonMessage.SynchCompleted:
                        if (GetRegistryBaloonValue(SynchCompletedKey))
                        {
                            icon.BalloonTipTitle = resources.BALOON_SYNCHCOMPLETED_TITLE;
                            icon.BalloonTipText = resources.BALOON_SYNCHCOMPLETED_TEXT;
                            icon.ShowBalloonTip(timeToShowBaloon);
                            break;
                        }
                        break;
                    case BaloonMessage.SynchStarted:
                        if (GetRegistryBaloonValue(SynchStartedKey))
                        {
                            icon.BalloonTipTitle = resources.BALOON_SYNCHSTARTED_TITLE;
                            icon.BalloonTipText = resources.BALOON_SYNCHSTARTED_TEXT;
                            icon.ShowBalloonTip(timeToShowBaloon);
                            break;
                        }
                        break;
                    default:
                        break;
                }
            }
            catch (Exception exc)
            {
                TSLogger.LogError("Baloon/Show()", exc);
            }
        }

        /// <summary>
        /// Only SynchStarted is handled here, and it shares the SynchStartedKey flag with Show, so
        /// turning that kind off silences both.
        /// </summary>
        public static void ShowForFolder(BaloonMessage bmessage, string folderName)
        {
            if (iconContext != null && Thread.CurrentThread != iconThread)
            {
                iconContext.Post(delegate { ShowForFolder(bmessage, folderName); }, null);
                return;
            }
            try
            {
                if (icon == null)
                {
                    if (TSSettingsEx.LogEnabled)
                    {
                        TSLogger.LogData("Baloon.ShowForFolder", "icon is null");
                    }
                    return;
                }
                icon.BalloonTipIcon = ToolTipIcon.Info;
                if (bmessage == BaloonMessage.SynchStarted && GetRegistryBaloonValue(SynchStartedKey))
                {
                    // The folder name goes into the title through String.Format, so ClickedOnTip
                    // matches this balloon only if the formatted title equals one of the plain
                    // titles it checks.
                    icon.BalloonTipTitle = String.Format(resources.BALOON_SYNCHSTARTED_FOLDER_TITLE, folderName);
                    icon.BalloonTipText = resources.BALOON_SYNCHSTARTED_TEXT;
                    icon.ShowBalloonTip(timeToShowBaloon);
                }
            }
            catch (Exception exc)
            {
                TSLogger.LogError("Baloon/ShowForFolder()", exc);
            }
        }

        /// <summary>
        /// Receives the title of a clicked balloon and, for each plain title it matches, stores the
        /// flag that stops that kind from being shown again; an unmatched title changes nothing.
        /// </summary>
        public static void ClickedOnTip(string title)
        {
            if (title == resources.BALOON_RESEND_TITLE)
            {
                SetRegistryBaloonValue(ResendKey);
            }
            if (title == resources.BALOON_MFCLOSED_TITLE)
            {
                SetRegistryBaloonValue(MainFormClosedKey);
            }
            if (title == resources.BALOON_SYNCHCOMPLETED_TITLE)
            {
                SetRegistryBaloonValue(SynchCompletedKey);
            }
            if (title == resources.BALOON_SYNCHSTARTED_TITLE)
            {
                SetRegistryBaloonValue(SynchStartedKey);
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Opens or creates the subkey and writes the string "1" under DataKey; failures are logged
        /// and swallowed, and the key is closed whether or not the write succeeded.
        /// </summary>
        private static void SetRegistryBaloonValue(string DataKey)
        {
            RegistryKey rKey = null;
            try
            {
                rKey = Registry.CurrentUser.CreateSubKey(OutShareAddress);

                rKey.SetValue(DataKey, "1");
            }

            catch (Exception exc)
            {
                TSLogger.LogError("Baloon/SetRegistryBaloonValue()", exc);
            }
            finally
            {
                if (rKey != null)
                {
                    rKey.Close();
                }
            }
        }

        /// <summary>
        /// Returns false only when the stored value converts to 1, meaning the user turned this
        /// balloon off. A missing value converts to 0, and a value that fails to convert or any
        /// registry error is logged and falls through, so in all those cases the balloon is shown.
        /// </summary>
        private static bool GetRegistryBaloonValue(string DataKey)
        {
            RegistryKey rKey = null;
            try
            {
                rKey = Registry.CurrentUser.CreateSubKey(OutShareAddress);

                // Convert.ToInt32 accepts both the string "1" written by SetRegistryBaloonValue
                // and an integer 1, so either stored form returns false.
                if (Convert.ToInt32(rKey.GetValue(DataKey)) == 1)
                    return false;
            }

            catch (Exception exc)
            {
                TSLogger.LogError("Baloon/SetRegistryBaloonValue()", exc);
            }
            finally
            {
                if (rKey != null)
                {
                    rKey.Close();
                }
            }
            return true;
        }

        #endregion
    }
}
