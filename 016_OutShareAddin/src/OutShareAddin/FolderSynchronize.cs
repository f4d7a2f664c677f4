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
      private static IRemoteOutShare synchronizer;
      private static LocalDBAdapter adapter;
      private static ManualResetEvent e;

      public static LocalDBAdapter Adapter
      {
         get
         {
            // The adapter is created once and cached, but only after the synchronizer returns a
            // connection string; a null string leaves the field null so the next read asks again.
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

      public static IRemoteOutShare Synchronizer
      {
         get
         {
            if (synchronizer == null) {
               synchronizer = new OutShareRemoteClass();
            }
            // The process check runs on every access, not only the first, so a synchronizer
            // process that has exited is started again the next time this property is read; any
            // failure in the check or the start is swallowed and the proxy is still returned.
            try {
               Process[] proc = Process.GetProcessesByName(Resources.ID_OutShareProcessName);
               // No running process with this name means the synchronizer is started from the
               // executable beside this assembly, named after the process name plus ".exe".
               if (proc.Length == 0) {
                  string exelocation = Assembly.GetExecutingAssembly().Location;
                  exelocation = Path.GetDirectoryName(exelocation) + @"\" + Resources.ID_OutShareProcessName + ".exe";
                  Process.Start(exelocation);
               }
               else {
                  // The Process objects are only used for the count, so each is disposed here to
                  // release its handle; the running processes themselves are left alone.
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

            return synchronizer;
         }
      }

      private static void ShowMessageBox()
      {
         System.Windows.Forms.MessageBox.Show(Resources.StartingSynchronizer);
      }

      /// <summary>
      /// Returns false when no adapter is available or the query throws, so callers cannot tell
      /// "not synchronized" from "unknown". The query asked is IsFolderSynchronizable, not a
      /// separate synchronized check.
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
      /// Same contract as IsFolderSynchronized: false on a missing adapter or an error, with the
      /// error logged.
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

      /// <summary>
      /// False on a missing adapter or an error, with the error logged.
      /// </summary>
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
      /// False on a missing adapter or an error, with the error logged.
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
      /// Unlike the folder queries, exceptions from the remote call are not caught here and reach
      /// the caller.
      /// </summary>
      public static void SynchronizeAll()
      {
         TSLogger.LogDebug("AddIn.FolderSynchronize::SynchronizeAll", "Start Sub");
         Synchronizer.SynchronizeAll();
         TSLogger.LogDebug("AddIn.FolderSynchronize::SynchronizeAll", "End Sub");
      }

      /// <summary>
      /// Exceptions from the remote call reach the caller.
      /// </summary>
      public static void SynchronizeCurFld(string Fid, string stId, string folderName)
      {
         TSLogger.LogDebug("AddIn.FolderSynchronize::SynchronizeCurFld", "Start Sub");
         Synchronizer.SynchronizeCurrentFolder(Fid, stId, folderName);
         TSLogger.LogDebug("AddIn.FolderSynchronize::SynchronizeCurFld", "End Sub");
      }

      /// <summary>
      /// Exceptions from the remote call reach the caller.
      /// </summary>
      public static void CancelSynchronization()
      {
         TSLogger.LogDebug("AddIn.FolderSynchronize::CancelSynchronization", "Start Sub");
         Synchronizer.CancelSynchronization();
         TSLogger.LogDebug("AddIn.FolderSynchronize::CancelSynchronization", "End Sub");
      }

      /// <summary>
      /// Completion callback for a RemoteAsyncDelegate started with BeginInvoke; EndInvoke must be
      /// called to finish the call and rethrows any exception the remote call raised. The cast
      /// fails if the result came from a different delegate type.
      /// </summary>
      [OneWay]
      public static void sasCallback(IAsyncResult ar)
      {
         TSLogger.LogDebug("AddIn.FolderSynchronize::sasCallback", "Start Sub");
         RemoteAsyncDelegate del = (RemoteAsyncDelegate) ((AsyncResult) ar).AsyncDelegate;
         del.EndInvoke(ar);
         TSLogger.LogDebug("AddIn.FolderSynchronize::sasCallback", "End Sub");
      }

      public static void ServiceAccountAdm()
      {
         TSLogger.LogDebug("AddIn.FolderSynchronize::ServiceAccountAdm", "Start Sub");
         // The console is looked up in the SDK directory and started with the login name as its
         // argument; nothing happens when the file is absent.
         string proc = Path.Combine(TSSettings.SDKDirectory, "DomainAdminConsole.exe");

         if (File.Exists(proc)) {
            Process.Start(proc, OutShareSettings.LoginName);
         }
         TSLogger.LogDebug("AddIn.FolderSynchronize::ServiceAccountAdm", "End Sub");
      }

      public static void OutShareHelp(IWin32Window parent)
      {
         TSLogger.LogDebug("AddIn.FolderSynchronize::OutShareHelp", "Start Sub");
         // The product type is set before showing help because it is static state shared by every
         // caller of OutShareHelp.
         TalleLix.Common.OutShareHelp.SetProductType = TalleLix.Common.OutShareHelp.ProductType.AddIn;
         TalleLix.Common.OutShareHelp.ShowHelp(parent);
         TSLogger.LogDebug("AddIn.FolderSynchronize::OutShareHelp", "End Sub");
      }

   }

   /// <summary>
   /// Native window-message helpers; handles are passed as int rather than IntPtr.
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

      [DllImport("User32.dll")]
      public static extern
          System.Int32 FindWindow(string strClassName, string strWindowName);
   }
}
