/*
 * Routes the add-in's folder queries, synchronization commands and dialog requests to a separate
 * synchronizer process. Most calls go through the Synchronizer property, which creates the
 * remoting proxy once and, on every access, starts the companion executable if no process of that
 * name is running. Folder-state queries use a LocalDBAdapter built lazily from a connection string
 * the synchronizer supplies, and they return false on any failure. Dialog requests are sent with
 * BeginInvoke so the caller is not blocked while the remote modal dialog is open, while
 * synchronization and explorer notifications are synchronous calls.
 */
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Remoting.Messaging;

using TalleLix.Common;

using TeamServer.Configuration;
using TeamServer.Logger;

namespace OutShareAddin
{
   internal class FolderSynchronize
   {
      public delegate void RemoteAsyncDelegate(string folderID, string storeID, int tab);
      public delegate void RemoteEmptyAsyncDelegate();
      public delegate void RemoteFidAsyncDelegate(string folderID, string storeID);
      public delegate void RemoteActivateAsyncDelegate();
      public delegate void RemoteWAMAsyncDelegate();
      public delegate void RemoteTabAsyncDelegate(int tab);
      public delegate void RemoteSWAAsyncDelegate(string folderID, string storeID, string Name, string path);
      /// <summary>
      /// Created on first access to Synchronizer and then reused for the life of the add-in, since
      /// nothing here resets it.
      /// </summary>
      private static IRemoteOutShare synchronizer;
      /// <summary>
      /// Stays null until the synchronizer returns a non-null connection string, so a failed first
      /// attempt is retried on the next access.
      /// </summary>
      private static LocalDBAdapter adapter;
      private static ManualResetEvent e;

      /// <summary>
      /// The first access asks the synchronizer for the connection string, which can also start the
      /// synchronizer process. A null string returns null without caching anything. Once built,
      /// later accesses return the cached adapter without touching Synchronizer.
      /// </summary>
      public static LocalDBAdapter Adapter
      {
         get
         {
            if (adapter == null) {
               string adapterCon = Synchronizer.GetConnectionString();
               if (adapterCon == null) {
                  return null;
               }
               adapter = new LocalDBAdapter(adapterCon);
            }
            return adapter;
         }
      }

      /// <summary>
      /// Only the proxy is cached. The process check below runs on every access, even when the
      /// proxy already exists.
      /// </summary>
      public static IRemoteOutShare Synchronizer
      {
         get
         {
            if (synchronizer == null) {
               synchronizer = (IRemoteOutShare)new OutShareRemoteClass();
            }
            try {
               Process[] proc = Process.GetProcessesByName(Resources.ID_OutShareProcessName);
               if (proc.Length == 0) {
                  string exelocation = Assembly.GetExecutingAssembly().Location;
                  // The executable must sit beside the add-in assembly: an assembly loaded from
                  // directory D gives D\ plus the process name plus ".exe".
                  exelocation = Path.GetDirectoryName(exelocation) + @"\" + Resources.ID_OutShareProcessName + ".exe";
                  // Process.Start returns as soon as the process is launched, so the proxy is
                  // returned without waiting for the new process to be ready to answer.
                  Process.Start(exelocation);
               }
               else {
                  // The Process objects from GetProcessesByName hold handles, and disposing them
                  // releases those handles without stopping the running processes.
                  try {
                     foreach (Process p in proc) {
                        p.Dispose();
                     }
                  }
                  catch (Exception ex) {
                     TSLogger.LogError("OutShareAddin.FolderSynchronize->Synchronizer:: Disposing processes.", ex);
                  }
               }
               proc = null;
            }
            catch {
            }

            // Any failure while looking up or starting the process is swallowed above, so callers
            // still receive the proxy and see errors only when they call it.
            return synchronizer;
         }
      }

      private static void ShowMessageBox()
      {
         System.Windows.Forms.MessageBox.Show(Resources.StartingSynchronizer);
      }

      /// <summary>
      /// Reports IsFolderSynchronizable from the local database. The result is false when no
      /// adapter can be built or when the query throws, so false does not distinguish "not
      /// synchronizable" from "unknown".
      /// </summary>
      public static bool IsFolderSynchronized(string EntryID, string StoreID)
      {
         TSLogger.LogDebug("AddIn.FolderSynchronize::IsFolderSynchronized", "Start Sub");
         try {
            if (Adapter != null) {
               TSLogger.LogDebug("AddIn.FolderSynchronize::IsFolderSynchronized", "End Sub (Adapter)");
               return Adapter.IsFolderSynchronizable(EntryID, StoreID);
            }
         }
         catch (Exception ex) {
            TSLogger.LogError("OutShareAddin:FolderSynchronize:IsFolderSynchronized", ex);
         }
         TSLogger.LogDebug("AddIn.FolderSynchronize::IsFolderSynchronized", "End Sub");
         return false;
      }

      /// <summary>
      /// Same pattern as IsFolderSynchronized: false when the adapter is missing or the query
      /// throws.
      /// </summary>
      public static bool IsFolderLinked(string EntryID, string StoreID)
      {
         TSLogger.LogDebug("AddIn.FolderSynchronize::IsFolderLinked", "Start Sub");
         try {
            if (Adapter != null) {
               TSLogger.LogDebug("AddIn.FolderSynchronize::IsFolderLinked", "End Sub (Adapter)");
               return Adapter.IsFolderLinked(EntryID, StoreID);
            }
         }
         catch (Exception ex) {
            TSLogger.LogError("OutShareAddin:FolderSynchronize:IsFolderSynchronized", ex);
         }
         TSLogger.LogDebug("AddIn.FolderSynchronize::IsFolderLinked", "End Sub");
         return false;
      }

      public static bool IsFolderAbleToSynchronize(string EntryID, string StoreID)
      {
         TSLogger.LogDebug("AddIn.FolderSynchronize::IsFolderAbleToSynchronize", "Start Sub");
         try {
            if (Adapter != null) {
               TSLogger.LogDebug("AddIn.FolderSynchronize::IsFolderAbleToSynchronize", "End Sub (Adapter)");
               return Adapter.IsFolderAbleToSynchronize(EntryID, StoreID);
            }
         }
         catch (Exception ex) {
            TSLogger.LogError("OutShareAddin:FolderSynchronize:IsFolderAbleToSynchronize", ex);
         }
         TSLogger.LogDebug("AddIn.FolderSynchronize::IsFolderAbleToSynchronize", "End Sub");
         return false;
      }
      /// <summary>
      /// Also returns false on a missing adapter or an exception, like the other queries.
      /// </summary>
      public static bool IsFolderAbleToSynchronizeAndNotSet(string EntryID, string StoreID)
      {
         TSLogger.LogDebug("AddIn.FolderSynchronize::IsFolderAbleToSynchronizeAndNotSet", "Start Sub");
         try {
            if (Adapter != null) {
               TSLogger.LogDebug("AddIn.FolderSynchronize::IsFolderAbleToSynchronizeAndNotSet", "End Sub (Adapter)");
               return Adapter.IsFolderAbleToSynchronizeAndNotSet(EntryID, StoreID);
            }
         }
         catch (Exception ex) {
            TSLogger.LogError("OutShareAddin:FolderSynchronize:IsFolderAbleToSynchronizeAndNotSet", ex);
         }
         TSLogger.LogDebug("AddIn.FolderSynchronize::IsFolderAbleToSynchronizeAndNotSet", "End Sub");
         return false;
      }

      /// <summary>
      /// Synchronous call: unlike the folder queries, an exception from the remote call reaches the
      /// caller.
      /// </summary>
      public static void SynchronizeAll()
      {
         TSLogger.LogDebug("AddIn.FolderSynchronize::SynchronizeAll", "Start Sub");
         Synchronizer.SynchronizeAll();
         TSLogger.LogDebug("AddIn.FolderSynchronize::SynchronizeAll", "End Sub");
      }

      public static void SynchronizeCurFld(string Fid, string stId, string folderName)
      {
         TSLogger.LogDebug("AddIn.FolderSynchronize::SynchronizeCurFld", "Start Sub");
         Synchronizer.SynchronizeCurrentFolder(Fid, stId, folderName);
         TSLogger.LogDebug("AddIn.FolderSynchronize::SynchronizeCurFld", "End Sub");
      }

      public static void CancelSynchronization()
      {
         TSLogger.LogDebug("AddIn.FolderSynchronize::CancelSynchronization", "Start Sub");
         Synchronizer.CancelSynchronization();
         TSLogger.LogDebug("AddIn.FolderSynchronize::CancelSynchronization", "End Sub");
      }

      /// <summary>
      /// Completes the asynchronous SynchAndSharing call. EndInvoke rethrows any exception raised
      /// by the remote method, and that exception is logged here instead of being lost on the
      /// thread-pool thread. The cast only works for RemoteAsyncDelegate, so other delegate types
      /// cannot use this callback.
      /// </summary>
      [OneWay]
      public static void sasCallback(IAsyncResult ar)
      {
         TSLogger.LogDebug("AddIn.FolderSynchronize::sasCallback", "Start Sub");
         try {
            RemoteAsyncDelegate del = (RemoteAsyncDelegate) ((AsyncResult) ar).AsyncDelegate;
            del.EndInvoke(ar);
         }
         catch (Exception ex) {
            TSLogger.LogError("OutShareAddin:FolderSynchronize:sasCallback", ex);
         }
         TSLogger.LogDebug("AddIn.FolderSynchronize::sasCallback", "End Sub");
      }

      /// <summary>
      /// The dialogs the Synchronizer opens are modal there, so these calls go out asynchronously
      /// and Outlook goes on while the dialog is open.
      /// </summary>
      public static void SynchAndSharing(string folderID, string storeID, int tab)
      {
         TSLogger.LogDebug("AddIn.FolderSynchronize::SynchAndSharing", "Start Sub");
         // Synchronizer is read on the caller's thread when the delegate is built, so the process
         // check and any process start happen before the asynchronous part.
         RemoteAsyncDelegate del = new RemoteAsyncDelegate(Synchronizer.SynchAndSharing);
         // BeginInvoke runs the remote call on a thread-pool thread, and sasCallback runs there
         // when it finishes.
         del.BeginInvoke(folderID, storeID, tab, new AsyncCallback(sasCallback), null);
         TSLogger.LogDebug("AddIn.FolderSynchronize::SynchAndSharing", "End Sub");
      }

      public static void PublicFldProperties(string folderID, string storeID)
      {
         TSLogger.LogDebug("AddIn.FolderSynchronize::PublicFldProperties", "Start Sub");
         RemoteFidAsyncDelegate del = new RemoteFidAsyncDelegate(Synchronizer.PublicFolderProperties);
         // With no callback, EndInvoke is not called, so the result and any exception of the
         // remote call are not collected in this method.
         del.BeginInvoke(folderID, storeID, null, null);
         TSLogger.LogDebug("AddIn.FolderSynchronize::PublicFldProperties", "End Sub");
      }

      public static void SetWebAccess(string folderID, string storeID, string name, string path)
      {
         TSLogger.LogDebug("AddIn.FolderSynchronize::SetWebAccess", "Start Sub");
         RemoteSWAAsyncDelegate del = new RemoteSWAAsyncDelegate(Synchronizer.SetWebAccess);
         del.BeginInvoke(folderID, storeID, name, path, null, null);
         TSLogger.LogDebug("AddIn.FolderSynchronize::SetWebAccess", "End Sub");
      }

      public static void WebAccessMng()
      {
         TSLogger.LogDebug("AddIn.FolderSynchronize::WebAccessMng", "Start Sub");
         RemoteWAMAsyncDelegate del = new RemoteWAMAsyncDelegate(Synchronizer.WebAccessManagment);
         // Same fire-and-forget pattern as PublicFldProperties: the caller returns at once while
         // the remote method runs on a thread-pool thread.
         del.BeginInvoke(null, null);
         TSLogger.LogDebug("AddIn.FolderSynchronize::WebAccessMng", "End Sub");
      }

      public static void SynchWizard()
      {
         TSLogger.LogDebug("AddIn.FolderSynchronize::SynchWizard", "Start Sub");
         RemoteEmptyAsyncDelegate del = new RemoteEmptyAsyncDelegate(Synchronizer.StartSynchronizationWizard);
         del.BeginInvoke(null, null);
         TSLogger.LogDebug("AddIn.FolderSynchronize::SynchWizard", "End Sub");
      }

      public static void Activate()
      {
         TSLogger.LogDebug("AddIn.FolderSynchronize::Activate", "Start Sub");
         RemoteActivateAsyncDelegate del = new RemoteActivateAsyncDelegate(Synchronizer.Activate);
         del.BeginInvoke(null, null);
         TSLogger.LogDebug("AddIn.FolderSynchronize::Activate", "End Sub");
      }

      public static void ReportBug()
      {
         TSLogger.LogDebug("AddIn.FolderSynchronize::ReportBug", "Start Sub");
         RemoteEmptyAsyncDelegate del = new RemoteEmptyAsyncDelegate(Synchronizer.ReportABug);
         del.BeginInvoke(null, null);
         TSLogger.LogDebug("AddIn.FolderSynchronize::ReportBug", "End Sub");
      }

      /// <summary>
      /// The tabs of the Synchronizer's settings dialog (TalleLix.SDK Settings: synchronization,
      /// duplicates and conflicts, connection) the Settings menu items open.
      /// </summary>
      private const int TabSynchronization = 0;
      /// <summary>
      /// Tab indices passed to the remote OutShareSettings method. Their values must match the tab
      /// order in the settings dialog.
      /// </summary>
      private const int TabAdvanced = 1;
      private const int TabMyProfile = 2;
      private const int TabMyUsers = 3;

      /// <summary>
      /// Opens the remote settings dialog on the given tab without waiting for it to close. No
      /// callback is passed, so remote errors are not collected.
      /// </summary>
      private static void ShowSettings(int tab)
      {
         RemoteTabAsyncDelegate del = new RemoteTabAsyncDelegate(Synchronizer.OutShareSettings);
         del.BeginInvoke(tab, null, null);
      }

      /// <summary>
      /// Opens the settings dialog on tab 2.
      /// </summary>
      public static void EditMyProfile()
      {
         TSLogger.LogDebug("AddIn.FolderSynchronize::EditMyProfile", "Start Sub");
         ShowSettings(TabMyProfile);
         TSLogger.LogDebug("AddIn.FolderSynchronize::EditMyProfile", "End Sub");
      }

      /// <summary>
      /// Opens the settings dialog on tab 3.
      /// </summary>
      public static void MyUsers()
      {
         TSLogger.LogDebug("AddIn.FolderSynchronize::MyUsers", "Start Sub");
         ShowSettings(TabMyUsers);
         TSLogger.LogDebug("AddIn.FolderSynchronize::MyUsers", "End Sub");
      }

      /// <summary>
      /// Opens the settings dialog on tab 0.
      /// </summary>
      public static void SynchProc()
      {
         TSLogger.LogDebug("AddIn.FolderSynchronize::SynchProc", "Start Sub");
         ShowSettings(TabSynchronization);
         TSLogger.LogDebug("AddIn.FolderSynchronize::SynchProc", "End Sub");
      }

      /// <summary>
      /// Opens the settings dialog on tab 1.
      /// </summary>
      public static void AdvancedSettings()
      {
         TSLogger.LogDebug("AddIn.FolderSynchronize::AdvancedSettings", "Start Sub");
         ShowSettings(TabAdvanced);
         TSLogger.LogDebug("AddIn.FolderSynchronize::AdvancedSettings", "End Sub");
      }

      /// <summary>
      /// The Synchronizer is told when the first explorer opens and the last one closes.
      /// </summary>
      public static void OutlookExplorerOpened()
      {
         TSLogger.LogDebug("AddIn.FolderSynchronize::OutlookExplorerOpened", "Start Sub");
         // Synchronous call: the caller waits until the synchronizer has handled the notification,
         // and an exception from the remote call propagates.
         Synchronizer.OutlookExplorerOpened();
         TSLogger.LogDebug("AddIn.FolderSynchronize::OutlookExplorerOpened", "End Sub");
      }

      public static void OutlookExplorerClosed()
      {
         TSLogger.LogDebug("AddIn.FolderSynchronize::OutlookExplorerClosed", "Start Sub");
         // Synchronous counterpart of OutlookExplorerOpened, with the same blocking and exception
         // behaviour.
         Synchronizer.OutlookExplorerClosed();
         TSLogger.LogDebug("AddIn.FolderSynchronize::OutlookExplorerClosed", "End Sub");
      }

      /// <summary>
      /// Starts the console from the SDK directory and passes the login name as its command-line
      /// argument. If the file is missing, the method does nothing and gives no message.
      /// </summary>
      public static void ServiceAccountAdm()
      {
         TSLogger.LogDebug("AddIn.FolderSynchronize::ServiceAccountAdm", "Start Sub");
         string proc = Path.Combine(TSSettings.SDKDirectory, "DomainAdminConsole.exe");

         if (File.Exists(proc)) {
            Process.Start(proc, OutShareSettings.LoginName);
         }
         TSLogger.LogDebug("AddIn.FolderSynchronize::ServiceAccountAdm", "End Sub");
      }

      public static void OutShareHelp(IWin32Window parent)
      {
         TSLogger.LogDebug("AddIn.FolderSynchronize::OutShareHelp", "Start Sub");
         // The product type is a static setting on the shared help class, so it is set before
         // every ShowHelp call to make sure the add-in's help is shown.
         TalleLix.Common.OutShareHelp.SetProductType = TalleLix.Common.OutShareHelp.ProductType.AddIn;
         TalleLix.Common.OutShareHelp.ShowHelp(parent);
         TSLogger.LogDebug("AddIn.FolderSynchronize::OutShareHelp", "End Sub");
      }

   }

   /// <summary>
   /// User32 imports with window handles and message parameters declared as int. SendMessage waits
   /// until the target window has handled the message, while PostMessage only queues it and
   /// returns.
   /// </summary>
   abstract public class Win32
   {
      [DllImport("User32.dll")]
      public static extern bool SendMessage(
          int hWnd,           // handle to destination window
          int Msg,            // message
          int wParam,         // first message parameter
          int lParam          // second message parameter
          );

      [DllImport("User32.dll")]
      public static extern bool PostMessage(
          int hWnd,           // handle to destination window
          int Msg,            // message
          int wParam,         // first message parameter
          int lParam          // second message parameter
          );

      /// <summary>
      /// Returns the handle of the first top-level window that matches the class and window name,
      /// or 0 when none matches.
      /// </summary>
      [DllImport("User32.dll")]
      public static extern
          System.Int32 FindWindow(string strClassName, string strWindowName);
   }
}
