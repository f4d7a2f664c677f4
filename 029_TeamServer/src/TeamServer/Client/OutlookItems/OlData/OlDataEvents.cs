using System;
using System.Collections.Generic;

using OutlookProvider;
using Exception = System.Exception;

namespace TeamServer.Client.OutlookItems.OlData
{
    /// <summary>
    /// Receives item and folder notifications from the sync engine and forwards them to static
    /// listeners. All forwarding runs under one shared lock, so only one notification is handled at
    /// a time.
    /// </summary>
    public class OlDataEvents : shareLite.IShareLiteExt
    {
        /// <summary>
        /// Holds the IDs of items whose add or change notification is being forwarded right now.
        /// Always lock on this list itself before reading or changing it.
        /// </summary>
        public static List<string> itemsInResend = new List<string>();

        /// <summary>
        /// Serializes every notification handler in this class, instance or static, against all the
        /// others.
        /// </summary>
        private static object eventLockObject = new object();

        private static ItemHandler itemAddedHandler;
        private static ItemHandler itemChangedHandler;
        private static ItemHandler itemDeletedHandler;
        private static ResendHandler itemResendHandler;
        private static FolderAddHandler folderAddHandler;
        private static FolderChangeHandler folderChangedHandler;
        private static FolderRemoveHandler folderRemovedHandler;
        private static ItemHandler2 itemDeleted2Handler;

        private static string productCode;

        public delegate void FolderAddHandler(MAPIFolder folder);
        public delegate void FolderChangeHandler(MAPIFolder folder);
        public delegate void FolderRemoveHandler(string parentEntryID, string parentStoreID);
        public delegate void ItemHandler(OdItem item);
        public delegate void ItemHandler2(string entryID, string storeID, string folderEntryID, string folderStoreID);
        public delegate void ResendHandler(OlFolder folder, OdItem item, object outlookItem);

        public static event ItemHandler ItemAdded
        {
            // A synchronized static accessor locks on the type. Add and remove therefore cannot
            // lose a subscriber when they race, but raising the event does not take this lock.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                itemAddedHandler = (ItemHandler)System.Delegate.Combine(itemAddedHandler, value);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                itemAddedHandler = (ItemHandler)System.Delegate.Remove(itemAddedHandler, value);
            }
        }

        public static event ItemHandler ItemChanged
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                itemChangedHandler = (ItemHandler)System.Delegate.Combine(itemChangedHandler, value);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                itemChangedHandler = (ItemHandler)System.Delegate.Remove(itemChangedHandler, value);
            }
        }

        public static event ItemHandler ItemDeleted
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                itemDeletedHandler = (ItemHandler)System.Delegate.Combine(itemDeletedHandler, value);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                itemDeletedHandler = (ItemHandler)System.Delegate.Remove(itemDeletedHandler, value);
            }
        }
        public static event ResendHandler ItemResend
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                itemResendHandler = (ResendHandler)System.Delegate.Combine(itemResendHandler, value);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                itemResendHandler = (ResendHandler)System.Delegate.Remove(itemResendHandler, value);
            }
        }

        public static event FolderAddHandler FolderAdd
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                folderAddHandler = (FolderAddHandler)System.Delegate.Combine(folderAddHandler, value);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                folderAddHandler = (FolderAddHandler)System.Delegate.Remove(folderAddHandler, value);
            }
        }

        public static event FolderChangeHandler FolderChanged
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                folderChangedHandler = (FolderChangeHandler)System.Delegate.Combine(folderChangedHandler, value);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                folderChangedHandler = (FolderChangeHandler)System.Delegate.Remove(folderChangedHandler, value);
            }
        }
        public static event FolderRemoveHandler FolderRemoved
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                folderRemovedHandler = (FolderRemoveHandler)System.Delegate.Combine(folderRemovedHandler, value);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                folderRemovedHandler = (FolderRemoveHandler)System.Delegate.Remove(folderRemovedHandler, value);
            }
        }

        public static event ItemHandler2 ItemDeleted2
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                itemDeleted2Handler = (ItemHandler2)System.Delegate.Combine(itemDeleted2Handler, value);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                itemDeleted2Handler = (ItemHandler2)System.Delegate.Remove(itemDeleted2Handler, value);
            }
        }

        /// <summary>
        /// Writing the default log settings happens during construction. Any failure there throws
        /// out of the constructor.
        /// </summary>
        public OlDataEvents()
        {
            this.CheckRegistry();
        }

        /// <summary>
        /// Opens the settings key, creating it if it is absent, with write access. Defaults are
        /// written only when no "Logs" value exists, so a path a user has already set is left
        /// alone.
        /// </summary>
        private void CheckRegistry()
        {
            Microsoft.Win32.RegistryKey currentUser = Microsoft.Win32.Registry.CurrentUser;
            string currentKeyPath = "SOFTWARE\\braveBex\\ShareLite\\1.0\\OutShare\\Settings";

            Microsoft.Win32.RegistryKey registryKey = currentUser.OpenSubKey(currentKeyPath, true);
            if (registryKey == null)
            {
                registryKey = currentUser.CreateSubKey(currentKeyPath);
            }

            // CreateSubKey returns null rather than throwing in some failure cases. This check
            // turns that result into an error.
            if (registryKey == null)
            {
                throw new Exception(string.Format("Error creating registry key '{0}'", currentKeyPath));
            }

            if (registryKey.GetValue("Logs") != null)
            {
                return;
            }
            string text = System.IO.Path.Combine(TalleLix.Common.OutShareSettings.AllUsersDir, "Logs");
            // The log folder and an empty log file must exist before their path is stored in the
            // registry.
            if (!System.IO.Directory.Exists(text))
            {
                System.IO.Directory.CreateDirectory(text);
            }
            text = System.IO.Path.Combine(text, "ShareLite.log");
            if (!System.IO.File.Exists(text))
            {
                // File.Create keeps a handle open. Disposing it at once releases the file for the
                // logger.
                System.IO.File.Create(text).Dispose();
            }
            try
            {
                // Logs and ResumeJobs are written together. If the "Logs" write throws, ResumeJobs
                // is not written, and the next construction retries because "Logs" is still
                // missing.
                registryKey.SetValue("Logs", text, Microsoft.Win32.RegistryValueKind.String);
                registryKey.SetValue("ResumeJobs", 0, Microsoft.Win32.RegistryValueKind.DWord);
            }
            catch (Exception exc)
            {
                TeamServer.Logger.TSLogger.LogError("TeamServer.Client.OutlookItems.OlData::OlDataEvents::CheckRegistry", exc);
                throw new Exception(string.Format("Error setting value to registry key '{0}'", registryKey.ToString()));
            }
        }

        /// <summary>
        /// Returns the current user's database path and makes sure the file exists. The lookup
        /// order is the user directory, then a file of the same name moved over from the main
        /// directory, then a copy of the template. For example, user ID 7 gives "sharelite7.mdb".
        /// </summary>
        public string DatabasePath
        {
            get
            {
                string text = System.IO.Path.Combine(TeamServer.Configuration.TSSettings.UserDbDir, "sharelite" + SDK.TSSession.CurrentSession.CurrentUserID.ToString() + ".mdb");
                if (!System.IO.File.Exists(text))
                {
                    string text2 = System.IO.Path.Combine(TeamServer.Configuration.TSSettings.MainDbDir, "sharelite" + SDK.TSSession.CurrentSession.CurrentUserID.ToString() + ".mdb");
                    if (System.IO.File.Exists(text2))
                    {
                        // A failed move goes up to the caller, so the user's database is never
                        // replaced by an empty copy of the template.
                        System.IO.File.Move(text2, text);
                        return text;
                    }
                    System.IO.File.Copy(System.IO.Path.Combine(TeamServer.Configuration.TSSettings.MainDbDir, "shareliteTemplate.mdb"), text);
                }
                return text;
            }
        }

        public string ProductCode
        {
            get
            {
                // Caches the first value that is not empty. A null or empty result is looked up
                // again on every read.
                if (string.IsNullOrEmpty(productCode))
                {
                    productCode = TeamServer.Configuration.TSSettingsEx.GetStringValue("ProductCode");
                }
                return productCode;
            }
        }

        public void onFolderReceived(shareLite.Folder folder, string tag)
        {
        }

        public void onItemAdded(shareLite.Item item, ref bool ignoreEvent)
        {
            bool marked = false;
            lock (eventLockObject)
            {
                try
                {
                    TalleLix.Common.CommonFunctions.SetRegistryKeyValue("LastShareLiteEvent", System.DateTime.Now.ToString());
                    // Setting ignoreEvent to true is done before any return or failure. The engine
                    // therefore sees every add treated as handled, even a skipped or failed one.
                    ignoreEvent = true;

                    lock (itemsInResend)
                    {
                        // Skips an ID that is already being forwarded, so a re-entrant
                        // notification for the same item is not handled twice.
                        if (itemsInResend.IndexOf(item.ID) > -1)
                        {
                            return;
                        }
                        itemsInResend.Add(item.ID);
                        marked = true;
                    }

                    if(null != itemAddedHandler)
                    {
                        OdItem odItem = new OdItem(item);
                        itemAddedHandler.Invoke(odItem);
                        // The wrapper is released after the listeners return. Listeners must not
                        // keep the OdItem they were given.
                        OdSession.Dispose(odItem);
                        odItem = null;
                    }
                }
                catch (Exception exc)
                {
                    TeamServer.Logger.TSLogger.LogError("TeamServer.Client.OutlookItems.OlData.OlDataEvents::onItemAdded", exc);
                }
                finally
                {
                    // Runs on every path, but removes the ID only if this call added it, so the
                    // duplicate-skip return leaves the outer call's mark in place.
                    lock (itemsInResend)
                    {
                        if (marked) itemsInResend.Remove(item.ID);
                    }
                }

            }
        }

        public void onItemChanged(shareLite.Item item, ref bool ignoreEvent)
        {
            bool marked = false;
            lock (eventLockObject)
            {
                try
                {
                    TalleLix.Common.CommonFunctions.SetRegistryKeyValue("LastShareLiteEvent", System.DateTime.Now.ToString());
                    ignoreEvent = true;
                    // Uses the same resend list as onItemAdded, so an add and a change for the
                    // same ID suppress each other while one is in progress.
                    lock (itemsInResend)
                    {
                        if (itemsInResend.IndexOf(item.ID) > -1)
                        {
                            return;
                        }
                        itemsInResend.Add(item.ID);
                        marked = true;
                    }

                    if (null != itemChangedHandler)
                    {
                        OdItem odItem = new OdItem(item);
                        itemChangedHandler.Invoke(odItem);
                        OdSession.Dispose(odItem);
                        odItem = null;
                    }
                }
                catch (Exception exc)
                {
                    TeamServer.Logger.TSLogger.LogError("TeamServer.Client.OutlookItems.OlData.OlDataEvents::onItemChanged", exc);
                }
                finally
                {
                    lock (itemsInResend)
                    {
                        if (marked) itemsInResend.Remove(item.ID);
                    }
                }
            }
        }

        public void onItemDeleted(shareLite.Item item, ref bool ignoreEvent)
        {
            lock (eventLockObject)
            {
                try
                {
                    TalleLix.Common.CommonFunctions.SetRegistryKeyValue("LastShareLiteEvent", System.DateTime.Now.ToString());
                    // Deletes take no part in the resend-list check, so repeated deletes for one
                    // ID are each forwarded.
                    ignoreEvent = true;
                    if(null != itemDeletedHandler)
                    {
                        OdItem odItem = new OdItem(item);
                        itemDeletedHandler.Invoke(odItem);
                       OdSession.Dispose(odItem);
                        odItem = null;
                    }
                }
                catch (Exception exc)
                {
                    TeamServer.Logger.TSLogger.LogError("TeamServer.Client.OutlookItems.OlData.OlDataEvents::onItemResend", exc);
                }
            }

        }

        /// <summary>
        /// Static entry point that raises ItemDeleted2 with raw identifiers instead of an OdItem
        /// wrapper. It does not update the last-event timestamp.
        /// </summary>
        public static void onItemDeleted2(string entryID, string storeID, string folderEntryID, string folderStoreID)
        {
            lock (eventLockObject)
            {
                try
                {
                    if (null != itemDeleted2Handler)
                    {
                        itemDeleted2Handler(entryID, storeID, folderEntryID, folderStoreID);
                    }
                }
                catch (Exception exc)
                {
                    TeamServer.Logger.TSLogger.LogError("TeamServer.Client.OutlookItems.OlData.OlDataEvents::onItemResend", exc);
                }
            }
        }

        public void onItemReceived(shareLite.Item item, string tag, ref bool ignoreEvent)
        {
            // Received items are only timestamped and marked handled, and are never forwarded to
            // listeners.
            TalleLix.Common.CommonFunctions.SetRegistryKeyValue("LastShareLiteEvent", System.DateTime.Now.ToString());
            ignoreEvent = true;
        }

        public void onItemResend(shareLite.Item item, string jobID, ref bool ignoreEvent)
        {
            try
            {
                ignoreEvent = true;
            }
            catch (Exception exc)
            {
                TeamServer.Logger.TSLogger.LogError("TeamServer.Client.OutlookItems.OlData.OlDataEvents::onItemResend", exc);
            }
        }

        public void onPostprocess(string itemID, string storeID)
        {
        }



        /// <summary>
        /// Folder entry points attach the calling thread to the session before the listeners run.
        /// The main lock serializes them with the item notifications.
        /// </summary>
        public static void Folders_FolderAdd(MAPIFolder folder)
        {
            lock (eventLockObject)
            {
                try
                {
                    SDK.TSSession.CurrentSession.AttachThreadToSession();
                    if (null != folderAddHandler) folderAddHandler(folder);
                }
                catch (Exception exc)
                {
                    TeamServer.Logger.TSLogger.LogError("TeamServer.Client.OutlookItems.OlData.OlDataEvents::Folders_FolderAdd", exc);
                }
            }
        }

        public static void Folders_FolderChange(MAPIFolder folder)
        {
            lock (eventLockObject)
            {
                try
                {
                    SDK.TSSession.CurrentSession.AttachThreadToSession();
                    if (null != folderChangedHandler) folderChangedHandler(folder);
                }
                catch (Exception exc)
                {
                    TeamServer.Logger.TSLogger.LogError("TeamServer.Client.OutlookItems.OlData.OlDataEvents::Folders_FolderChange", exc);
                }
            }
        }
        public static void Folders_FolderRemove(string parentEntryID, string parentStoreID)
        {
            lock (eventLockObject)
            {
                try
                {
                    SDK.TSSession.CurrentSession.AttachThreadToSession();
                    if (null != folderRemovedHandler) folderRemovedHandler(parentEntryID, parentStoreID);
                }
                catch (Exception exc)
                {
                    TeamServer.Logger.TSLogger.LogError("TeamServer.Client.OutlookItems.OlData.OlDataEvents::Folders_FolderRemove", exc);
                }
            }
        }
    }
}
