/*
 * Starts the synchronizer. Main exits if the account wizard or a second copy is already running,
 * sets up logging, and checks that the Redemption, MOM and shareLite libraries load. It runs
 * RunWizard whenever there is no login name, no local user database, or no stored folder that can
 * be reached. After ConfigureRPC opens an IPC remoting endpoint and LoginLocal logs in offline, it
 * hooks Outlook item and folder events, copies settings into the synchronization manager and runs
 * the message loop. resendRequired is set by the install argument and cleared by a successful
 * wizard run.
 */
namespace SynchronizerApp
{
	using System;
	using System.Data;
	using System.IO;
	using System.Reflection;
	using System.Windows.Forms;
	using System.Runtime.Remoting;
	using System.Runtime.Remoting.Channels;
	using System.Runtime.Remoting.Channels.Ipc;
	using System.Threading;

	using TalleLix.Common;
	using TeamServer.Client.OutlookItems.OlData;

	using TeamServer.Client.DataAdapters.OutShare;
	using TeamServer.Client.Data;
	using TeamServer.Logger;
	using TeamServer.Client.SDK;
	using TeamServer.Utils;
	using OutlookProvider;
	using TeamServer.Classes.Factory;
	using System.Diagnostics;
	using DBProvider;

	using Application = System.Windows.Forms.Application;

	/// <summary> 
	/// Main class.
	/// </summary>
	static class Program
	{
		/// <summary>
		/// Set true by the "install" argument and reset to false when RunWizard finishes with OK.
		/// </summary>
		internal static bool resendRequired;

		/// <summary>
		/// Win32 imports with window handles passed as int; FindWindow returns 0 when no window
		/// matches.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("User32.dll", EntryPoint = "PostMessage")]
		public static extern long PostMessage(int hWnd, int Msg, int wParam, int lParam);

		[System.Runtime.InteropServices.DllImport("User32.dll", EntryPoint = "SendMessage")]
		public static extern IntPtr SendMessage(int hWnd, int Msg, int wParam, int lParam);

		[System.Runtime.InteropServices.DllImport("User32.dll", EntryPoint = "FindWindow")]
		public static extern int FindWindow(string strClassName, string strWindowName);

		/// <summary>
		/// Publishes RemoteOutShare over an IPC channel on port name "outshare", opened with
		/// exclusive address use and with the current Windows user's name as the authorized group.
		/// With SingleCall, each remote call gets a new object. Any exception is swallowed, so
		/// startup goes on without the endpoint instead of failing.
		/// </summary>
		private static void ConfigureRPC()
		{
			try
			{
				System.Collections.IDictionary channelProperties = new System.Collections.Hashtable();
				channelProperties["portName"] = "outshare";
				channelProperties["authorizedGroup"] = System.Security.Principal.WindowsIdentity.GetCurrent().Name;
				channelProperties["exclusiveAddressUse"] = true;

				BinaryServerFormatterSinkProvider serverProvider = new BinaryServerFormatterSinkProvider();
				// The Low filter level limits which types the binary formatter will deserialize
				// from incoming calls.
				serverProvider.TypeFilterLevel = System.Runtime.Serialization.Formatters.TypeFilterLevel.Low;

				IpcServerChannel ch = new IpcServerChannel(channelProperties, serverProvider);
				ChannelServices.RegisterChannel(ch);

				RemotingConfiguration.RegisterWellKnownServiceType(typeof(RemoteOutShare), 
					"OutShare.rem", WellKnownObjectMode.SingleCall);
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Main entry point.
		/// </summary>
		[STAThread]
		static void Main(string[] args)
		{
			// This outer handler only shows a bare message; the inner blocks below log through
			// TSLogger once it exists.
			try
			{
				// Check for WizardChangeAccount process and close application if it exists
				if (args.Length == 0 || args[0].ToLower() != "wizard")
				{
					// The lookup is skipped when the first argument is "wizard"; otherwise a
					// running WizardChangeAccount process makes Main return before anything is set
					// up.
					Process[] wizardProcesses = System.Diagnostics.Process.GetProcessesByName("WizardChangeAccount");
					if (wizardProcesses.Length > 0)
					{
						// Change account wizard is running
						// Close application
						return;
					}
				}

				// Check for one running instance

				Process[] appProcesses = Process.GetProcessesByName(Assembly.GetExecutingAssembly().GetName().Name);
				// The process list includes this process, so a count above 1 means another copy is
				// running. That copy is asked to show its main form through a posted MSG_SHOW,
				// errors are ignored, and this process exits.
				if (appProcesses.Length > 1)
				{
					// Another instance is already running
					// Show the running instance's main form
					try
					{
						int results = FindWindow(null, SynchResources.MAIN_FORM_NAME);
						PostMessage((int)results, oshMainForm.MSG_SHOW, 0, 0);
					}
					catch (Exception)
					{
					}
					return;
				}

				Thread.CurrentThread.Name = Functions.GetUniqueThreadName("MainThread_");
				Exception logException = null;
				try
				{
					#region Init logger

					try
					{
						// ReadSettings may throw. The finally still creates the logger, and the
						// saved exception is logged only after that, because logging needs
						// TSLogger.Logger to be set.
						LoggerSettingsClass.ReadSettings();
					}
					catch (Exception ex)
					{
						logException = ex;
					}
					finally
					{
						TSLogger.Logger = new TSLogger(OutShareSettings.AllUsersDir);
					}

					// The start banner is written unless the log detail level is No.
					if (LoggerSettingsClass.LoggerSettings.Details != LogDetailsEnum.No)
					{
						string appVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();
						TSLogger.Logger.Log("----------------------------------------------------------------");
						TSLogger.Logger.Log("SynchronizerApp " + appVersion + " Started: " + DateTime.Now.ToString());
						TSLogger.Logger.Log("OutShare version " + OutShareSettings.OutShareVersion);
						TSLogger.Logger.Log("----------------------------------------------------------------");
					}

					if (logException != null)
					{
						TSLogger.LogError("Program.cs/Main()/ReadSettings()", logException);
					}
					#endregion
				}
				catch (Exception ex)
				{
					try
					{
						// Logging itself may fail at this point, so that failure is swallowed and
						// startup continues.
						TSLogger.LogError("Program.cs/Main()", ex);
					}
					catch
					{
					}
				}

				// Set whenever a wizard runs, so that the main form is brought to the front after
				// it starts.
				bool startOptionsWindow = false;
				try
				{
					Application.EnableVisualStyles();

					// CheckDlls has already shown its own message on failure, so Main just
					// returns.
					if (!CheckDlls())
					{
						return;
					}

					TSSession.Initialize();

					TSSession.SetApplicationData(OutShareSettings.OutShareGuid, oshMainForm.ApplicationVersion, OutShareSettings.OutShareVersion);

					// Only args[0] is read, so at most one of wizard, disabled or install applies
					// per run; ToLower makes the match case-insensitive.
					if (args.Length > 0 && args[0].ToLower() == "wizard")
					{
						TSLogger.LogData("SynchronizerApp.Program::Main", "wizard parameter");

						// Abort ends startup. OK or Cancel continues to the checks below, which
						// may run the wizard again.
						DialogResult dr = RunWizard();
						startOptionsWindow = true;
						if (dr == DialogResult.Abort)
						{
							return;
						}
					}
					if (args.Length > 0 && args[0].ToLower() == "disabled")
					{
						TSLogger.LogData("SynchronizerApp.Program::Main", "disabled parameter");

						OshSynchronizer.StartDisabled = true;
					}
					if (args.Length > 0 && args[0].ToLower() == "install")
					{
						TSLogger.LogData("SynchronizerApp.Program::Main", "install parameter");

						resendRequired = true;
					}
					// With no login name the wizard runs. Cancel ends startup, after closing the
					// session, only if the login name is still empty. RunWizard also returns
					// Cancel when the user declines to close Outlook.
					if (string.IsNullOrEmpty(OutShareSettings.LoginName))
					{
						TSLogger.LogData("SynchronizerApp.Program::Main", "LoginName IsNullOrEmpty");

						DialogResult dr = RunWizard();
						startOptionsWindow = true;
						if (dr == DialogResult.Abort)
						{
							return;
						}
						if (dr == DialogResult.Cancel)
						{
							if (string.IsNullOrEmpty(OutShareSettings.LoginName))
							{
								TSSession.CloseSession();
								return;
							}
						}
					}
					// Same pattern for a missing local user database: after Cancel, startup
					// continues only if the wizard created the database.
					if (!LocalDBUtils.UserDBExists(OutShareSettings.LoginName))
					{
						TSLogger.LogData("SynchronizerApp.Program::Main",
							string.Concat("UserDB for: ", OutShareSettings.LoginName, ", not Exists"));
						
						DialogResult dr = RunWizard();
						startOptionsWindow = true;
						if (dr == DialogResult.Abort)
						{
							return;
						}
						if (dr == DialogResult.Cancel)
						{
							if (!LocalDBUtils.UserDBExists(OutShareSettings.LoginName))
							{
								TSSession.CloseSession();
								return;
							}
						}
					}

					// Local data mode and the IPC endpoint are set up before LoginLocal;
					// CheckFolders then queries tsFolders through a new DBConnection.
					ClassFactory.UseLocalData = true;
					ConfigureRPC();

					LoginLocal();

					// True only when every stored folder failed to resolve and the user answered
					// Yes. The wizard then runs, Abort ends startup, and the data mode, RPC and
					// login steps are repeated.
					if (CheckFolders())
					{
						DialogResult dr = RunWizard();
						startOptionsWindow = true;
						if (dr == DialogResult.Abort)
						{
							return;
						}
						ClassFactory.UseLocalData = true;
						ConfigureRPC();

						LoginLocal();
					}

					// The synchronization event sink and the Outlook item and folder handlers are
					// attached after login and before the main form starts.
					TSSession.SynchronizationEvents = new OutShareSyncEvents();

					TeamServer.Client.OutlookItems.OlData.OlDataEvents.ItemAdded +=
						new TeamServer.Client.OutlookItems.OlData.OlDataEvents.ItemHandler(OlEventsHandler.OnItemAdded);
					TeamServer.Client.OutlookItems.OlData.OlDataEvents.ItemChanged +=
						new TeamServer.Client.OutlookItems.OlData.OlDataEvents.ItemHandler(OlEventsHandler.OnItemChanged);
					TeamServer.Client.OutlookItems.OlData.OlDataEvents.ItemDeleted +=
						new TeamServer.Client.OutlookItems.OlData.OlDataEvents.ItemHandler(OlEventsHandler.OnItemDeleted);

					TeamServer.Client.OutlookItems.OlData.OlDataEvents.FolderAdd +=
						new TeamServer.Client.OutlookItems.OlData.OlDataEvents.FolderAddHandler(OlEventsHandler.OnFolderAdd);
					TeamServer.Client.OutlookItems.OlData.OlDataEvents.FolderChanged +=
						new TeamServer.Client.OutlookItems.OlData.OlDataEvents.FolderChangeHandler(OlEventsHandler.OnFolderChange);
					TeamServer.Client.OutlookItems.OlData.OlDataEvents.FolderRemoved +=
						new TeamServer.Client.OutlookItems.OlData.OlDataEvents.FolderRemoveHandler(OlEventsHandler.OnFolderRemove);

					// Maps the settings enum one-to-one onto the manager's enum; any other value
					// leaves SynchronizationType unchanged.
					switch (OutShareSettings.SynchronizeDataType)
					{
						case OutShareSettings.SynchronizeData.Full:
							SynchronizationManager.SynchronizationType = SynchronizationTypeEnum.Full;
							break;

						case OutShareSettings.SynchronizeData.NoContent:
							SynchronizationManager.SynchronizationType = SynchronizationTypeEnum.NoContent;
							break;

						case OutShareSettings.SynchronizeData.OnlyContent:
							SynchronizationManager.SynchronizationType = SynchronizationTypeEnum.OnlyContent;
							break;
					}
					SynchronizationManager.SynchronizationTimeout = OutShareSettings.SynchronizationPeriod;

					// RunWizard sets ConnectionMode to true, so after a wizard run the app works
					// online unless the wizard changes the setting.
					ClassFactory.WorkOffline = !OutShareSettings.ConnectionMode;

					AddinConnectivity.RemoteConnectWnd.Init();

					// Application.Run with no form keeps the message loop running until
					// Application.Exit or ExitThread is called; closing oshMainForm alone does not
					// end it.
					oshMainForm form = oshMainForm.Start();
					if (startOptionsWindow)
					{
						form.ActivateWindowForm();
					}
					Application.Run();
				}
				catch (Exception ex)
				{
					// The critical-error box is not shown when oshMainForm.ForceExit is set.
					TSLogger.LogError("SynchronizerApp::Program::Main", ex);
					if (!oshMainForm.ForceExit)
					{
						MessageBox.Show(string.Format(SynchResources.ERR_CRITICAL_ERR, ex.Message), SynchResources.WRN_CAPTION,
							MessageBoxButtons.OK, MessageBoxIcon.Hand);
					}
				}

				try
				{
					// Reached when the loop ends or after a startup exception is caught; the early
					// returns above skip the end banner. Errors while writing it are ignored.
					if (LoggerSettingsClass.LoggerSettings.Details != LogDetailsEnum.No)
					{
						TSLogger.Logger.Log("----------------------------------------------------------------");
						TSLogger.Logger.Log("SynchronizerApp Ended: " + DateTime.Now.ToString());
						TSLogger.Logger.Log("----------------------------------------------------------------");
					}
				}
				catch
				{
				}
			}
			catch (Exception ex)
			{
				// Last-resort handler that shows only the exception message.
				MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// Checks for external resources
		/// </summary>
		/// <returns></returns>
		private static bool CheckDlls()
		{
			// Each library is first looked for in the system folder and then actually loaded. The
			// first missing or failing one is logged and reported to the user, the method returns
			// false, and the remaining checks are skipped.
			string sysDir = Environment.GetFolderPath(Environment.SpecialFolder.System);
			if (!File.Exists(sysDir + @"\Redemption.dll"))
			{
				TSLogger.LogData("CheckDlls()", "Cannot find Redemption.dll file.");
				MessageBox.Show("Cannot find Redemption.dll file. Please reinstall the application.", OutShareSettings.ProductName,
					MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return false;
			}
			Redemption.RDOSession rdoSession;
			try
			{
				rdoSession = new Redemption.RDOSession();
				// The session is opened and closed at once and nothing from it is kept.
				// RedemptionLogins goes up and back down around the logon, so the count ends
				// unchanged.
				rdoSession.Logon(null, null, null, null, null, null);
				Functions.RedemptionLogins++;
				rdoSession.Logoff();
				Functions.RedemptionLogins--;
				OdSession.Dispose(rdoSession);
				rdoSession = null;
			}
			catch (Exception ex)
			{
				TSLogger.LogError("CheckDlls()/Cannot load Redemption.dll file.", ex);
				MessageBox.Show("Cannot load Redemption.dll file. Please reinstall the application.", OutShareSettings.ProductName,
					MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return false;
			}

			if (!File.Exists(sysDir + @"\MOM.dll"))
			{
				TSLogger.LogData("CheckDlls()", "Cannot find MOM.dll file.");
				MessageBox.Show("Cannot find MOM.dll file. Please reinstall the application.", OutShareSettings.ProductName,
					MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return false;
			}
			try
			{
				OutlookProvider.Application app = new OutlookProvider.Application();
				NameSpace mapiNamespace = app.GetNamespace("MAPI");
				TSLogger.LogData("Program.cs/CheckDlls()", "Start logon to Outlook Namespace");
				// The last Logon argument comes from the LogonToNewMapiSession setting, which
				// defaults to "true". A value that Convert.ToBoolean cannot parse throws and is
				// reported as a MOM.dll load failure.
				mapiNamespace.Logon(System.Reflection.Missing.Value, System.Reflection.Missing.Value, false,
					Convert.ToBoolean(TeamServer.Configuration.TSSettings.GetValue("LogonToNewMapiSession", "true")));
				TSLogger.LogData("Program.cs/CheckDlls()", "End logon to Outlook Namespace");

				// Getting the Inbox confirms the namespace works; the folder, namespace and
				// application are then released in that order.
				MAPIFolder folder = mapiNamespace.GetDefaultFolder(OlDefaultFolders.olFolderInbox);

				folder.Dispose();
				folder = null;
				mapiNamespace.Logoff();
				mapiNamespace.Dispose();
				mapiNamespace = null;

				app.Dispose();
				app = null;
			}
			catch (Exception ex)
			{
				TSLogger.LogError("CheckDlls()/Cannot load MOM.dll file.", ex);
				MessageBox.Show("Cannot load MOM.dll file. Please reinstall the application.", OutShareSettings.ProductName,
					MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return false;
			}
			
			if (!File.Exists(sysDir + @"\shareLite.dll"))
			{
				TSLogger.LogData("CheckDlls()", "Cannot find shareLite.dll file.");
				MessageBox.Show("Cannot find shareLite.dll file. Please reinstall the application.", OutShareSettings.ProductName,
					MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return false;
			}
			shareLite.Library lib;
			try
			{
				// shareLite is only created and released again, as a load check.
				lib = new shareLite.Library();

				OdSession.Dispose(lib);
				lib = null;
			}
			catch (Exception ex)
			{
				TSLogger.LogError("CheckDlls()/Cannot load shareLite.dll file", ex);
				MessageBox.Show("Cannot load shareLite.dll file. Please reinstall the application.", OutShareSettings.ProductName,
					MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return false;
			}
			
			return true;
		}

		/// <summary>
		/// Validates if folders have container entryID's
		/// </summary>
		/// <returns></returns>
		private static bool CheckFolders()
		{
			DataTable checkTable = null;
			TeamServer.Data.DBConnection conn = null;
			TeamServer.Data.DBCommand dbCommand = null;
			System.Data.Common.DbDataAdapter dbAdapter = null;

			// Only folders that have both an Outlook entry ID and a store ID are checked.
			string getFolderSql = "SELECT OlEntryID, OlStoreID, ItemID FROM tsFolders WHERE OlEntryID is not null AND OlStoreID is not null;";
			try
			{
				// checkTable is created first inside the try, so a database failure leaves it
				// empty rather than null, and the method then returns false.
				checkTable = new DataTable();
				conn = TeamServer.Data.DBConnection.Create();

				dbCommand = conn.CreateDBCommand(getFolderSql);
				dbAdapter = conn.CreateDataAdapter();
				dbAdapter.SelectCommand = dbCommand.Command;

				dbAdapter.Fill(checkTable);
			}
			catch (Exception ex)
			{
				TSLogger.LogError("SynchronizerApp/Program.cs/CheckFolders() filling table", ex);
			}
			finally
			{
				// The adapter, command and connection are released whether or not Fill succeeded.
				if (dbAdapter != null)
				{
					dbAdapter.Dispose();
				}
				if (dbCommand != null)
				{
					dbCommand.Dispose();
				}
				if (conn != null)
				{
					conn.Close();
					conn.Dispose();
				}
			}

			if (checkTable != null && checkTable.Rows.Count != 0)
			{
				#region init Session, Namespace, Link, GetFolder
				OutlookProvider.Application app = null;
				NameSpace mapiNamespace = null;
				MAPIFolder mapiFolder = null;

				// Counts the rows whose folder lookup threw.
				int errorsCount = 0;

				try
				{
					app = new OutlookProvider.Application();
					mapiNamespace = app.GetNamespace("MAPI");
					TSLogger.LogData("SynchronizerApp/Program.cs/CheckFolders()", "Start logon to Outlook Namespace");
					mapiNamespace.Logon(System.Reflection.Missing.Value, System.Reflection.Missing.Value, false,
						Convert.ToBoolean(TeamServer.Configuration.TSSettings.GetValue("LogonToNewMapiSession", "true")));
					TSLogger.LogData("SynchronizerApp/Program.cs/CheckFolders()", "End logon to Outlook Namespace");
					string entryId = string.Empty;
					string storeId = string.Empty;
					string folderId = string.Empty;

					foreach (DataRow row in checkTable.Rows)
					{
						entryId = row[0].ToString();
						storeId = row[1].ToString();
						folderId = row[2].ToString();
						try
						{
							// A row counts as reachable when GetFolderFromID returns without
							// throwing; the folder is released straight away in the finally.
							mapiFolder = mapiNamespace.GetFolderFromID(entryId, storeId);
							TSLogger.LogData("SynchronizerApp/Program.cs/CheckFolders()", "folder is OK, folderID = " + folderId);

						}
						catch (Exception ex)
						{
							errorsCount++;
							TSLogger.LogError("SynchronizerApp/Program.cs/CheckFolders() mapiFolder - FolderID = " + folderId
								+ ", entryID = " + entryId + ", storeID = " + storeId, ex);
						}
						finally
						{
							if (mapiFolder != null)
							{
								NameSpace.Dispose(mapiFolder);
								mapiFolder = null;
							}
						}
						entryId = folderId = storeId = string.Empty;

					}
				}
				catch (Exception ex)
				{
					// If logon or setup fails here, rows not yet tried are not counted as errors,
					// so the count stays below the row count and no prompt appears.
					TSLogger.LogError("SynchronizerApp/Program.cs/CheckFolders() counting errors", ex);
				}
				finally
				{
					if (mapiNamespace != null)
					{
						mapiNamespace.Logoff();
						mapiNamespace.Dispose();
						mapiNamespace = null;
					}
					if (app != null)
					{
						app.Dispose();
						app = null;
					}
				}
				#endregion

				TSLogger.LogData("SynchronizerApp/Program.cs/CheckFolders()", "rows count = " + checkTable.Rows.Count
					+ ", errors count = " + errorsCount);
				try
				{
					// The user is asked only when every row failed. For example, 3 rows with 3
					// errors shows the prompt, while 3 rows with 2 errors returns false. Answering
					// Yes makes Main rerun the wizard.
					if (checkTable.Rows.Count == errorsCount)
					{
						return MessageBox.Show(SynchResources.WRN_CHECK_FOLDERS_FAILED, SynchResources.WRN_CAPTION, MessageBoxButtons.YesNo) == DialogResult.Yes;
					}
				}
				catch (Exception ex)
				{
					TSLogger.LogError("SynchronizerApp/Program.cs/CheckFolders() checking errors", ex);
				}
				finally
				{
					// Runs even when the prompt's result is returned.
					checkTable.Dispose();
				}
			}

			return false;
		}

		/// <summary>
		/// Connects to local DB
		/// </summary>
		internal static bool LoginLocal()
		{
			// Re-initializes the session on each call, so Main can call this again after a second
			// wizard run.
			TSSession.Initialize();
			#region Delete old temp files
			try
			{
				TSLogger.LogDebug("LoginLocal::Deleting old temporary files...");
				// A failure while cleaning up temp files is logged and does not stop the login.
				oshMainForm.DeleteOldTempFiles();
			}
			catch (Exception ex)
			{
				TSLogger.LogError("Program.LoginLocal", ex);
			}
			#endregion
			// Connects offline under the stored login name with a null second argument. Exceptions
			// from Connect reach the caller, and every path that does not throw returns true.
			TSSession.Connect(OutShareSettings.LoginName, null, ConnectionModeEnum.Offline);

			return true;
		}

		public static DialogResult RunWizard()
		{
			// With any provider other than MAPI, Outlook must be closed first; if the user
			// declines, Cancel is returned without showing the wizard.
			if (NameSpace.Provider != OutlookProviderType.MAPI)
			{
			// Redemption (and shareLite) can only used together with Extended MAPI.
			// Extended MAPI can only be used in Outlook 32-bit.
			// Show default dialog which allows to close Outlook.
			if (!FindAndCloseOutlook())
			{
				return DialogResult.Cancel;
			}
			}

			TSLogger.LogData("SynchronizerApp.Program::RunWizard", "Wizard change account started");

			Wizard.WizardTemplate wtForm =
			  Wizard.WizardTemplate.StartWizard(new Registration.Page1());
			// ConnectionMode is set to true before the wizard dialog opens, whatever the dialog
			// result.
			OutShareSettings.ConnectionMode = true;

			DialogResult dr = wtForm.ShowDialog();

			// Only OK clears resendRequired; Cancel and Abort leave it as the install argument set
			// it.
			if (dr == DialogResult.OK)
			{
				resendRequired = false;
			}

			return dr;
		}

		#region Unmanage code
		public static bool FindAndCloseOutlook()
		{
			// Loops while checkForOutlook reports a running instance. Retry checks again, and
			// Cancel returns false.
			while (checkForOutlook())
			{
				if (MessageBox.Show("Outlook is still running. Please close all Outlook forms and try again.",
				OutShareSettings.ProductName, MessageBoxButtons.RetryCancel,
				MessageBoxIcon.Exclamation) == DialogResult.Cancel)
				{
					return false;
				}
			}

			return true;
		}

		private static bool checkForOutlook()
		{
			// Returns false when the window is absent. Otherwise it sends that window a message
			// and waits for the reply; a positive reply counts as Outlook still running.
			int hWnd = FindWindow(null, "OutShareRemoteWindow_45845");
			if (hWnd == 0)
			{
				return false;
			}

			IntPtr result = SendMessage(hWnd, 0x410, 7, 0);

			return ((int)result > 0);
		}
		#endregion

	}
}
