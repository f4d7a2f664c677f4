/*
 * Hosts the add-in's lifecycle inside Outlook. OnConnection captures the application and its MAPI
 * namespace and derives a numeric major version. FillStoreIDs then caches the store and entry IDs
 * of the default folders in static fields that other code reads without a Connect reference.
 * InitLogger runs from the constructor, so logging is ready before any lifecycle callback.
 * OnDisconnection closes every explorer in the shared static myActiveExplorers collection, then
 * releases the COM references this instance holds: explorers first, then the namespace, then the
 * application.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Data.OleDb;


using Microsoft.Office.Core;
using Microsoft.Office.Interop.Outlook;
using TeamServer.Logger;
using Microsoft.CSharp;
using TalleLix.Common;
using OutShareAddin;

using Extensibility;

using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using Exception = System.Exception;


namespace OutShareAddin
{
	/// <summary>The object for implementing an Add-in.</summary>
	/// <seealso class='IDTExtensibility2' />
	[GuidAttribute("2C4A4F4D-51C0-4C01-9F05-C455E372D738"), ProgId("OutShareAddin.Connect")]
	public partial class Connect : Extensibility.IDTExtensibility2
	{
		private Microsoft.Office.Interop.Outlook.Application applicationObject;
    private Microsoft.Office.Interop.Outlook.NameSpace appMapi;
    private object addInInstance;

		/// <summary>
		/// Static, so the values outlive this instance; FillStoreIDs sets each one and stores
		/// "000000000" when that folder's lookup throws.
		/// </summary>
		public static string PrivateFoldersEntryID;
		public static string PrivateFoldersStoreID;
    public static string Folder_DeletedEntryID;
    public static string Folder_JournalEntryID;
    /// <summary>
    /// Set only when outlookVer exceeds 10; otherwise it keeps its previous value, null at first.
    /// </summary>
    public static string Folder_JunkEntryID;
    public static string Folder_OutboxEntryID;
    public static string Folder_NotesEntryID;
		/// <summary>
		/// Major version from OnConnection; it stays 0 before that call or when parsing fails.
		/// </summary>
		private static int outlookVer;
		public static int OutlookVersion
		{
			get
			{
				return outlookVer;
			}
		}

    private Microsoft.Office.Interop.Outlook.ExplorersClass myExplorers;
    /// <summary>
    /// Shared with RemoteAddin, which locks on it and casts each entry to XExplorer;
    /// OnDisconnection sets it to null after closing the explorers.
    /// </summary>
    internal static ActiveExplorers myActiveExplorers;

		public Connect()
		{
			// Logging is set up in the constructor, so the first entries of OnConnection already
			// reach the log directory.
			InitLogger("Connect");
		}

		#region InitLogger
		private void InitLogger(string text)
		{
			// A failure in ReadSettings is held here instead of logged at once, because the target
			// directory is not set yet; it is logged after SetTargetDir.
			Exception exc = null;
			try
			{
				try
				{
					LoggerSettingsClass.ReadSettings();
				}
				catch (Exception e)
				{
					exc = e;
				}

				// Uses the machine-wide application data folder, so every user of the machine
				// shares one log directory.
				string logDir = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
				logDir = System.IO.Path.Combine(logDir, "braveBex\\OutShare\\Logs\\AddIn");

				TSLogger.Logger.SetTargetDir(logDir, true);

				if (LoggerSettingsClass.LoggerSettings.Details != LogDetailsEnum.None)
				{
					TSLogger.Logger.Log("----------------------------------------------------------------");
					TSLogger.Logger.Log("OutShareAddin " + text + "(): " + DateTime.Now.ToString());
					TSLogger.Logger.Log("OutShare version " + OutShareSettings.OutShareVersion);
					TSLogger.Logger.Log("----------------------------------------------------------------");

					TSLogger.LogData("AddIn.Connect::InitLogger", "logDir=" + logDir);
				}

				if (exc != null)
				{
					TSLogger.LogError("AddIn.Connect::InitLogger/ReadSettings()", exc);
				}
			}
			catch (Exception e)
			{
				#region Send error report
				// Errors from the logger itself are swallowed, so a broken logger cannot stop
				// construction and the add-in load.
				try
				{
					TSLogger.LogError("AddIn.Connect::InitLogger()", e);
				}
				catch { }
				#endregion //Send error report
			}
		}
		#endregion //InitLogger


		/// <summary>Implements the OnConnection method of the IDTExtensibility2 interface.  Receives notification that the Add-in is being loaded.</summary>
		/// <param term='application'>Root object of the host application.</param>
		/// <param term='connectMode'>Describes how the Add-in is being loaded.</param>
		/// <param term='addInInst'>Object representing this Add-in.</param>
		/// <seealso class='IDTExtensibility2' />
		public void OnConnection(object application, Extensibility.ext_ConnectMode connectMode, object addInInst, ref System.Array custom)
		{
			// Each log call has its own try, so a logger failure cannot abort the connection
			// steps.
			try
			{
				TSLogger.LogData("AddIn.Connect::OnConnection", "Start Sub");
			}
			catch { }

			try
			{

				this.applicationObject = (Microsoft.Office.Interop.Outlook.Application)application;
				this.appMapi = applicationObject.GetNamespace("Mapi");
				this.addInInstance = addInInst;

				outlookVer = 0;
				// Takes the first character, plus the second unless it is '.': a Version starting
				// "12." gives "12" and then 12, one starting "9." gives "9" and then 9.
				string strOutlookVer = applicationObject.Version[0] + (applicationObject.Version[1] == '.' ? "" : applicationObject.Version[1].ToString());
				try
				{
					// On a parse failure outlookVer stays 0, which later skips the junk folder
					// lookup in FillStoreIDs.
					outlookVer = Convert.ToInt32(strOutlookVer);
				}
				catch
				{
				}

				// Must follow the outlookVer assignment, because the junk folder lookup depends on
				// it.
				FillStoreIDs();

				// The host raises OnStartupComplete only for add-ins loaded at startup, so when
				// the add-in is loaded later it is called here and the same setup still runs.
				if (connectMode != Extensibility.ext_ConnectMode.ext_cm_Startup)
				{
					OnStartupComplete(ref custom);
				}
			}
			catch (Exception exc)
			{
				try
				{
				 TSLogger.LogError("AddIn.Connect::OnConnection", exc);
				}
				catch{}
			}
			try
			{
				TSLogger.LogData("AddIn.Connect::OnConnection", "End Sub. outlookVer=" + outlookVer);
			}
			catch { }
		}


    /// <summary>
    /// Each default folder is looked up in its own try, so one missing folder does not stop the
    /// rest. A failure is logged and leaves "000000000" in that field. The private folders entry ID
    /// is taken from the Inbox's parent folder.
    /// </summary>
    private void FillStoreIDs()
    {
      TSLogger.LogDebug("AddIn.Connect::FillStoreIDs", "Start Sub");
			try
			{
				PrivateFoldersStoreID = ((MAPIFolder)appMapi.GetDefaultFolder(OlDefaultFolders.olFolderInbox)).StoreID;
			}
			catch(Exception exc)
			{
				TSLogger.LogError("AddIn.Connect::FillStoreIDs/cannot get private folders sotre id", exc);
				PrivateFoldersStoreID = "000000000";
			}

			try
			{
				PrivateFoldersEntryID = ((MAPIFolder)appMapi.GetDefaultFolder(OlDefaultFolders.olFolderInbox).Parent).EntryID;
			}
			catch(Exception exc)
			{
				TSLogger.LogError("AddIn.Connect::FillStoreIDs/PrivateFoldersEntryID", exc);
				PrivateFoldersEntryID = "000000000";
			}

			try
			{
				Folder_DeletedEntryID = appMapi.GetDefaultFolder(OlDefaultFolders.olFolderDeletedItems).EntryID;
			}
			catch(Exception exc)
			{
				TSLogger.LogError("AddIn.Connect::FillStoreIDs/Folder_DeletedEntryID", exc);
				Folder_DeletedEntryID = "000000000";
			}

			try
			{
				Folder_OutboxEntryID = appMapi.GetDefaultFolder(OlDefaultFolders.olFolderOutbox).EntryID;
			}
			catch(Exception exc)
			{
				TSLogger.LogError("AddIn.Connect::FillStoreIDs/Folder_OutboxEntryID", exc);
				Folder_OutboxEntryID = "000000000";
			}

			try
			{
				Folder_JournalEntryID = appMapi.GetDefaultFolder(OlDefaultFolders.olFolderJournal).EntryID;
			}
			catch(Exception exc)
			{
				TSLogger.LogError("AddIn.Connect::FillStoreIDs/Folder_JournalEntryID", exc);
				Folder_JournalEntryID = "000000000";
			}

			try
			{
				Folder_NotesEntryID = appMapi.GetDefaultFolder(OlDefaultFolders.olFolderNotes).EntryID;
			}
			catch(Exception exc)
			{
				TSLogger.LogError("AddIn.Connect::FillStoreIDs/Folder_NotesEntryID", exc);
				Folder_NotesEntryID = "000000000";
			}

			if( outlookVer > 10 )//outlook 2003 or higher
			{
				try
				{
					Folder_JunkEntryID = appMapi.GetDefaultFolder(OlDefaultFolders.olFolderJunk).EntryID;
				}
				catch(Exception exc)
				{
					TSLogger.LogError("AddIn.Connect::FillStoreIDs/Folder_JunkEntryID", exc);
					Folder_JunkEntryID = "000000000";
				}
			}

		TSLogger.LogDebug("AddIn.Connect::FillStoreIDs", "End Sub");
    }

		private void ConfigureRPC()
		{
			TSLogger.LogDebug("AddIn.Connect::ConfigureRPC", "Start Sub");
			try
			{
		  	IpcClientChannel channel = new IpcClientChannel();
    		ChannelServices.RegisterChannel(channel);
    		RemotingConfiguration.RegisterWellKnownClientType(typeof(OutShareRemoteClass), "ipc://outshare/OutShare.rem");

			}
			catch(Exception exc)
			{
				TSLogger.LogError("AddIn.Connect::ConfigureRPC", exc);
			}

			TSLogger.LogDebug("AddIn.Connect::ConfigureRPC", "End Sub");
		}

		/// <summary>Implements the OnDisconnection method of the IDTExtensibility2 interface.  Receives notification that the Add-in is being unloaded.</summary>
		/// <param term='disconnectMode'>Describes how the Add-in is being unloaded.</param>
		/// <param term='custom'>Array of parameters that are host application specific.</param>
		/// <seealso class='IDTExtensibility2' />
		public void OnDisconnection(Extensibility.ext_DisconnectMode disconnectMode, ref System.Array custom)
		{
            TSLogger.LogData("AddIn.Connect::OnDisconnection", "Start Sub");
			try
			{
				try 
				{
					// Each explorer is closed and released inside its own try, so a failure is
					// logged with its entry and the loop goes on with the others.
					if (Connect.myActiveExplorers != null)
					{
						TSLogger.LogData("AddIn.Connect::OnDisconnection", "myActiveExplorers != null");
            Explorer e; 
						foreach (object o in myActiveExplorers)
						{
              try
              {
                  // Each enumerated entry is passed back to the collection's indexer to get the
                  // Explorer; it is then closed through _Explorer and its wrapper released.
                  e = (Explorer)myActiveExplorers[o];
                  TSLogger.LogData("AddIn.Connect::OnDisconnection", "Close()");
                ((_Explorer)e).Close();
                System.Runtime.InteropServices.Marshal.ReleaseComObject(e);
                e = null;
              }
              catch(Exception exc)
              {
								TSLogger.LogError(string.Format("AddIn.Connect::OnDisconnection::: Disposing explorer: {0}", o), exc);
              }
						}
					
						Connect.myActiveExplorers = null;
					}
				}
				catch (Exception exc)
				{
					TSLogger.LogError("AddIn.Connect::OnDisconnection::: Disposing myActiveExplorers", exc);
				}
			
				// Every field is nulled after release, so a repeated call skips what is already
				// gone.
				if (myExplorers != null)
				{
					TSLogger.LogData("AddIn.Connect::OnDisconnection", "myExplorers != null");
					System.Runtime.InteropServices.Marshal.ReleaseComObject(myExplorers);
					this.myExplorers = null;
				}

				if (appMapi != null)
				{
					System.Runtime.InteropServices.Marshal.ReleaseComObject(appMapi);
					appMapi = null;
				}

				if (applicationObject != null)
				{
					System.Runtime.InteropServices.Marshal.ReleaseComObject(applicationObject);
					applicationObject = null;
				}

				// Collects generation 0, so COM wrappers left unreferenced by the releases above
				// are cleaned up before the host unloads.
				GC.Collect(0);
			}
			catch(Exception exc)
			{
				TSLogger.LogError("AddIn.Connect::OnDisconnection", exc);
			}
            
            TSLogger.LogData("AddIn.Connect::OnDisconnection", "End Sub");

       // Kept in its own try after the main cleanup, so the shutdown banner is still attempted
       // when cleanup failed.
       try {
				if (LoggerSettingsClass.LoggerSettings.Details != LogDetailsEnum.None)
				{
					TSLogger.Logger.Log("----------------------------------------------------------------");
					TSLogger.Logger.Log("OutShareAddin shutdown complete:  " + DateTime.Now.ToString());
					TSLogger.Logger.Log("----------------------------------------------------------------");
				}
			}
			catch{}
		}

		/// <summary>Implements the OnAddInsUpdate method of the IDTExtensibility2 interface.  Receives notification when the collection of Add-ins has changed.</summary>
		/// <param term='custom'>Array of parameters that are host application specific.</param>
		/// <seealso class='IDTExtensibility2' />		
		public void OnAddInsUpdate(ref System.Array custom)
		{
            TSLogger.LogData("AddIn.Connect::OnAddInsUpdate", "Start Sub");
            TSLogger.LogData("AddIn.Connect::OnAddInsUpdate", "End Sub");
		}
    
    private void myExplorers_NewExplorer(Microsoft.Office.Interop.Outlook.Explorer Explorer)
    {
      TSLogger.LogDebug("AddIn.Connect::myExplorers_NewExplorer", "Start Sub");
      // Tracks the new explorer so OnDisconnection can close it and RemoteAddin can notify it.
      myActiveExplorers.Add(Explorer);

			string defStoreID = Explorer.Application.Session.GetDefaultFolder(OlDefaultFolders.olFolderInbox).StoreID;

      TSLogger.LogDebug("AddIn.Connect::myExplorers_NewExplorer", "End Sub");
    }


		/// <summary>Implements the OnBeginShutdown method of the IDTExtensibility2 interface.  Receives notification that the host application is being unloaded.</summary>
		/// <param term='custom'>Array of parameters that are host application specific.</param>
		/// <seealso class='IDTExtensibility2' />
		public void OnBeginShutdown(ref System.Array custom)
		{
			TSLogger.LogData("AddIn.Connect::OnBeginShutdown", "Start Sub");

            TSLogger.LogData("AddIn.Connect::OnBeginShutdown", "End Sub");
		}

    /// <summary>
    /// Calls ReleaseComObject until the returned reference count reaches 0, so the wrapper is
    /// released however many references it holds. A null argument returns at once, and any
    /// exception, such as one for a non-COM object, is swallowed.
    /// </summary>
    public static void Dispose(object o)
    {
      int i = 0;
      if( o == null )
        return;

      try
      {
        do
        {
          i = System.Runtime.InteropServices.Marshal.ReleaseComObject(o);
        }while( i > 0 );
      }
      catch{}

      o = null;

      return;
    }

	}
}
