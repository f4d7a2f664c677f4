/*
 * Custom setup actions for the installer. Before install and on uninstall it closes the running
 * OutshareSynchronizer process and then calls Program.FindAndCloseOutlook and Program.KillOutlook,
 * throwing if KillOutlook reports failure. After commit it starts OutshareSynchronizer.exe from
 * the installer's own folder with the "install" argument. Each phase first rereads logger settings
 * and builds a new TSLogger in the all-users directory. It writes start and end banners only when
 * log detail is not None, and swallows logging failures so they cannot stop setup. The public
 * parameterless overloads hold the shared logic, which the overrides call after the base step.
 */
using System;
using System.ComponentModel;
using System.Configuration.Install;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Threading;
using System.Windows.Forms;
using TalleLix.Common;
using TeamServer.Logger;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using Process = System.Diagnostics.Process;

namespace WizardChangeAccount
{
	/// <summary>
	/// RunInstaller(true) lets installer tools find and run this class as a custom action.
	/// </summary>
	[RunInstaller(true)]
	public class ChangeAccountInstaller : Installer
	{
		private IContainer components = null;

		#region Component Designer generated code
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion


        public ChangeAccountInstaller()
        {
			InitializeComponent();
        }

		/// <summary>
		/// The base call runs first so handlers of the BeforeInstall event fire before the shutdown
		/// steps.
		/// </summary>
		protected override void OnBeforeInstall( System.Collections.IDictionary savedState)
		{
			base.OnBeforeInstall(savedState);
            OnBeforeInstall();
        }
        
        public void OnBeforeInstall()
		{
			try
			{
				// Settings must be read before the Details checks below. If this block throws, the
				// catch leaves TSLogger.Logger as it was before the call.
				LoggerSettingsClass.ReadSettings();
				TSLogger.Logger = new TSLogger( OutShareSettings.AllUsersDir);

				if (LoggerSettingsClass.LoggerSettings.Details != LogDetailsEnum.None)
			{
					string version;
					try
					{
						// If the settings version cannot be read, the executing assembly's version
						// is logged instead.
						version = OutShareSettings.OutShareVersion;
					}
					catch
					{
						version = Assembly.GetExecutingAssembly().GetName().Version.ToString();
					}

					TSLogger.Logger.Log("----------------------------------------------------------------");
					TSLogger.Logger.Log("WizardChangeAccount::OnBeforeInstall " + version + " Started: " + DateTime.Now.ToString());
					TSLogger.Logger.Log("----------------------------------------------------------------");
				}
			}
			catch
			{
			}
			// Order matters: first a polite close, then the synchronizer, then KillOutlook(true).
			// A false result throws, and an exception from an install phase makes the install
			// fail.
			Program.FindAndCloseOutlook();
			CloseSynchronizer();
			if (!Program.KillOutlook(true))
			{
				TSLogger.Logger.Log("WizardChangeAccount::OnBeforeInstall, Outlook is still opened.");
				throw new Exception("Outlook is still opened.");
			}
			
			try
			{
				if (LoggerSettingsClass.LoggerSettings.Details != LogDetailsEnum.None)
				{
					TSLogger.Logger.Log("----------------------------------------------------------------");
					TSLogger.Logger.Log("WizardChangeAccount::OnBeforeInstall Ended: " + DateTime.Now.ToString());
					TSLogger.Logger.Log("----------------------------------------------------------------");
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Checks by process name. If the process is running, it asks it over IPC to close, waits
		/// one second, checks again and kills any instances left. Every exception is caught here,
		/// so the caller goes on either way.
		/// </summary>
		private void CloseSynchronizer()
		{
			try
			{
				Process[] proc = Process.GetProcessesByName("OutshareSynchronizer");
				if (proc.Length > 0)
				{
					try
					{
						TSLogger.LogData("WizardChangeAccount::CloseSynchronizer", "OutshareSynchronizer.exe is running");
					}
					catch
					{
					}
					try
					{
						// Registering the client channel and mapping OutShareRemoteClass to the
						// ipc URI makes the `new` below return a remoting proxy to the object in
						// the synchronizer process, not a local instance.
						IpcClientChannel chan = new IpcClientChannel();
						ChannelServices.RegisterChannel(chan);
						RemotingConfiguration.RegisterWellKnownClientType(typeof(OutShareRemoteClass), "ipc://outshare/OutShare.rem");
						IRemoteOutShare remoteOutShare = (IRemoteOutShare)new OutShareRemoteClass();
						try
						{
							remoteOutShare.Close();
							// Gives the process a second to exit before the second lookup.
							System.Threading.Thread.Sleep(1000);
						}
						catch (RemotingException ex)
						{
							try
							{
								TSLogger.LogError("WizardChangeAccount::CloseSynchronizer", ex);
							}
							catch
							{
							}
						}
					}
					catch (Exception)
					{
					}
					// The lookup is done again so that only instances still alive are killed.
					proc = Process.GetProcessesByName("OutshareSynchronizer");
					if (proc.Length > 0)
					{
						try
						{
							TSLogger.LogData("WizardChangeAccount::CloseSynchronizer", "OutshareSynchronizer.exe still running. Closing forcely");
						}
						catch
						{
						}
						foreach (Process p in proc)
						{
							p.Kill();
						}
					}
				}
			}
			catch
			{
			}
		}

		protected override void OnCommitted(System.Collections.IDictionary savedState)
		{
			// OnCommitted runs only after a successful install, so the synchronizer is started
			// only once files are in place.
			base.OnCommitted(savedState);
			OnCommitted();
		}
		
		public void OnCommitted()
		{
			try
			{
				LoggerSettingsClass.ReadSettings();
				TSLogger.Logger = new TSLogger( OutShareSettings.AllUsersDir);
				if (LoggerSettingsClass.LoggerSettings.Details != LogDetailsEnum.None)
				{
					
					string version;
					try
					{
						version = OutShareSettings.OutShareVersion;
					}
					catch
					{
						version = Assembly.GetExecutingAssembly().GetName().Version.ToString();
					}

					TSLogger.Logger.Log("----------------------------------------------------------------");
					TSLogger.Logger.Log("WizardChangeAccount::OnCommitted " + version + " Started: " + DateTime.Now.ToString());
					TSLogger.Logger.Log("----------------------------------------------------------------");
				}
			}
			catch
			{
			}

			string synchPath;
			try
			{
				//Run the synchronizer
				synchPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
				synchPath = Path.Combine(synchPath, "OutshareSynchronizer.exe");
				// The process is started without waiting for it to finish.
				Process.Start(synchPath, "install");
			}
			catch (Exception ex)
			{
				// A failed start is logged and shown to the user but not rethrown, so commit still
				// succeeds.
				TSLogger.LogError("WizardChangeAccount::OnCommitted", ex);
				MessageBox.Show("Errors occured during the installation", "OutShare", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			
			try
			{
				if (LoggerSettingsClass.LoggerSettings.Details != LogDetailsEnum.None)
				{
					TSLogger.Logger.Log("----------------------------------------------------------------");
					TSLogger.Logger.Log("WizardChangeAccount::OnCommitted Ended: " + DateTime.Now.ToString());
					TSLogger.Logger.Log("----------------------------------------------------------------");
				}
			}
			catch
			{
			}
		}

        public override void Uninstall(System.Collections.IDictionary savedState)
        {
            // Unlike the install path, the base uninstall runs before the processes are closed.
            base.Uninstall(savedState);
            Uninstall();
        }
        
        public void Uninstall()
		{
			try
			{
				LoggerSettingsClass.ReadSettings();
				TSLogger.Logger = new TSLogger( OutShareSettings.AllUsersDir);
				if (LoggerSettingsClass.LoggerSettings.Details != LogDetailsEnum.None)
				{
					string version;
					try
					{
						version = OutShareSettings.OutShareVersion;
					}
					catch
					{
						version = Assembly.GetExecutingAssembly().GetName().Version.ToString();
					}

					TSLogger.Logger.Log("----------------------------------------------------------------");
					TSLogger.Logger.Log("WizardChangeAccount::Uninstall " + version + " Started: " + DateTime.Now.ToString());
					TSLogger.Logger.Log("----------------------------------------------------------------");
				}
			}
			catch
			{
			}
			Program.FindAndCloseOutlook();
			CloseSynchronizer();
			// Unlike OnBeforeInstall, KillOutlook is called here without the true argument. A
			// false result still throws and fails the uninstall.
			if (!Program.KillOutlook())
			{
				TSLogger.Logger.Log("WizardChangeAccount::Uninstall, Outlook is still opened.");
				throw new Exception("Outlook is still opened.");
			}

			try
			{
				if (LoggerSettingsClass.LoggerSettings.Details != LogDetailsEnum.None)
				{
					TSLogger.Logger.Log("----------------------------------------------------------------");
					TSLogger.Logger.Log("WizardChangeAccount::Uninstall Ended: " + DateTime.Now.ToString());
					TSLogger.Logger.Log("----------------------------------------------------------------");
				}
			}
			catch
			{
			}
		}
		
	}
}
