/*
 * Acts as a MarshalByRefObject that implements IRemoteOutShare, so callers across an AppDomain or
 * remoting boundary reach it through a proxy and use it to start or stop synchronization, open the
 * sharing, settings, web access and activation dialogs, and query state. Most methods first bind
 * the calling thread to the current TSSession. They then hand off to SynchronizationManager,
 * OshSynchronizer, the Outlook adapters or SDK forms. Dialogs that build folder trees are run on
 * OshMainForm's thread. One connection string is cached in a static field across all instances.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using TalleLix.Common;
using System.IO;
using TeamServer.Client.OutlookItems;
using TeamServer.Client.SDK;
using TalleLix.SDK;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Services;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Http;
using System.Threading;
using TeamServer.Logger;
using Redemption;

using SetWebAcc;

namespace SynchronizerApp
{
	public class RemoteOutShare : MarshalByRefObject, IRemoteOutShare
	{
		/// <summary>
		/// Static, so every instance shares one value. GetConnectionString fills it on the first
		/// call made while a session exists, and nothing in this class clears it.
		/// </summary>
		private static string connString = null;

		/// <summary>
		/// Binds the calling thread to the session so that later session-dependent calls see the
		/// right user. When there is no session it returns without doing anything, and the caller
		/// continues unbound.
		/// </summary>
		private void SetCurrentUser()
		{
			if (TSSession.CurrentSession == null)
				return;

			TSSession.CurrentSession.AttachThreadToSession();			
		}	
		
		public void SynchronizeAll()
		{
			SetCurrentUser();

			Baloon.Show(BaloonMessage.PreparingToSynchronizeData);

			SynchronizationManager.SynchronizeOnce();
		}


		public void SynchronizeCurrentFolder(string EntryID, string storeID, string folderName)
		{
			SetCurrentUser();
			// Only a nonzero ID leads to the balloon and the sync. A zero result skips both
			// silently.
			int folderID = new OlFolderAdapter().GetItemID(EntryID, storeID);

			if (folderID != 0)
			{
				Baloon.ShowForFolder(BaloonMessage.PreparingToSynchronizeData, folderName);

				SynchronizationManager.SynchronizeOnce(folderID);
			}
		}

		public void CancelSynchronization()
		{
			SetCurrentUser();

			SynchronizationManager.Stop();
		}

		public void SynchAndSharing(string folderID, string StoreID, int tab)
		{
			SetCurrentUser();

			// Made on the form's thread, as the wizard and the About box below: under Mono a dialog
			// made on the remoting thread locks up against the main thread (its folder tree's Expand).
			OshMainForm oshMainForm = OshMainForm.Start();
			Action show = () => TalleLix.SDK.SynchAndSharing.createForm(null, tab, folderID);
			// Invoke blocks until the form's thread has run the dialog code. When this thread
			// already owns the form, the lambda runs directly.
			if (oshMainForm.InvokeRequired)
				oshMainForm.Invoke(show);
			else
				show();
		}

		public void PublicFolderProperties(string folderID, string storeID)
		{
			SetCurrentUser();

			// On the form's thread, as SynchAndSharing above (its folder tree's ExpandAll).
			OshMainForm oshMainForm = OshMainForm.Start();
			Action show = () => TalleLix.SDK.PublicFolderDlg.createForm(null);
			if (oshMainForm.InvokeRequired)
				oshMainForm.Invoke(show);
			else
				show();
		}

		public bool IsSynchronizationRunning()
		{
			return SynchronizationManager.IsSynchronizationRunning();
		}

		public bool IsImmediateSynchronization()
		{
			return SynchronizationManager.SynchronizationType == SynchronizationTypeEnum.Immediate;
		}

		public bool IsOfflineMode()
		{
			return SynchronizationManager.IsOfflineMode();
		}

		public void SetWebAccess(string folderID, string storeID, string Name, string path)
		{
			// Unlike SetCurrentUser, this also stores the user ID in the "CurrentUser" named data
			// slot. It dereferences the session without a null check, so a session must exist.
			System.Threading.Thread.SetData(System.Threading.Thread.GetNamedDataSlot("CurrentUser"), TSSession.CurrentSession.CurrentUser.ID);
			TSSession.CurrentSession.AttachThreadToSession();	

			int _folderID = 0;
			try
			{
				_folderID = new OlFolderAdapter().GetItemID(folderID, storeID);
				// A zero folder ID falls back to the item lookup. For example, an entry ID of a
				// mail item gives 0 here, then a positive item ID, and the link form opens for
				// that item.
				if (_folderID == 0)
				{
					// maybe this is an email
					_folderID = new OlItemAdapter().GetItemID(folderID, storeID);
				}
				// This check uses <= 0, so a negative ID from either lookup is refused with the
				// warning, just as zero is.
				if (_folderID <= 0)
				{					
					MessageBox.Show(SynchResources.WRN_LINK_CANNOT_BE_CREATED, SynchResources.WRN_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return;
				}

				SetWebAcc.SetWebAccess.createForm(null, _folderID, Name, path);
			}
			catch (Exception ex)
			{
				// Failures are shown to the user and logged rather than thrown back to the remote
				// caller.
				MessageBox.Show(SynchResources.ERR_SWA, SynchResources.WRN_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				TSLogger.LogError("SynchronizerApp::RemoteOutShare::SetWebAccess", ex);
			}
		}

		public void WebAccessManagment()
		{
			
			System.Threading.Thread.SetData(System.Threading.Thread.GetNamedDataSlot("CurrentUser"), TSSession.CurrentSession.CurrentUser.ID);
			TSSession.CurrentSession.AttachThreadToSession();			

			OutlookActiveWindow olWin = new OutlookActiveWindow();

			WAM.createForm(null);
		}

		public void OutShareSettings(int activeTab)
		{
			SetCurrentUser();

			TalleLix.SDK.Settings.createForm(null, activeTab);
		}
        
        public void ServiceAccountAdministrator()
        {
            string exeFile = "DomainManager.exe";
            // The relative name is resolved against the process's current working directory. If
            // the file is absent, the call does nothing.
            if (File.Exists(exeFile))
            {
                Process.Start(exeFile);
            }
        }
        
        public bool Check(string storeID)
        {
            try
            {
                string sID = DBProvider.LocalDBUtils.GetUserStoreID();
                // Returns true only when the caller's store ID equals the user store ID kept
                // locally. A mismatch or any exception returns false.
                if (storeID != sID)
                {
                    TSLogger.LogData("OutShare.SDK.RemoteOutShare::Check", "Default StoreID hac been changed");
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                TSLogger.LogError("OutShare.SDK.RemoteOutShare::Check", ex);
                return false;
            }
        }
		
		public void Close()
		{
			SetCurrentUser();

			// Order matters here: the running synchronization is cancelled, then aborted, and only
			// then does the main form exit.
			this.CancelSynchronization();
			SynchronizationManager.Abort();

			OshMainForm.Exit();
		}

		
		public bool IsItemSynchronized(string EntryID, string StoreID)
		{
			try
			{
				SetCurrentUser();

				OlItemAdapter itemAdapter = new OlItemAdapter();
							
				// An item counts as synchronized only when it maps to a positive local ID. Lookup
				// errors are logged and reported as false.
				return itemAdapter.GetItemID(EntryID, StoreID) > 0;
			}
			catch (Exception ex)
			{
				TSLogger.LogError("SynchronizerApp.RemoteOutShare/IsItemSynchronized()", ex);
			}
			
			return false;
		}

		
		public bool IsSetSynchronizePrivateFolders()
		{
			try
			{
				SetCurrentUser();

				OlFolderAdapter folderAdapter = new OlFolderAdapter();
				
				// True when at least one private folder is set to synchronize. Errors are logged
				// and give false.
				return folderAdapter.GetSynchronizablePrivateFoldersCount() > 0;
			}
			catch (Exception ex)
			{
				TSLogger.LogError("SynchronizerApp.RemoteOutShare/IsSetSynchronizePrivateFolders()", ex);
			}

			return false;
		}

		public bool IsOnline()
		{
			// No thread binding is needed here, because only the session's connection state is
			// read.
			if (TSSession.CurrentSession == null)
				return false;

			return TSSession.CurrentSession.ConnectionState == ConnectionStateEnum.Online;
		}

		public void StartSynchronizationWizard()
		{
			SetCurrentUser();

			OshMainForm oshMainForm = OshMainForm.Start();
			if (oshMainForm.InvokeRequired)
			{
				oshMainForm.Invoke(new EventHandler(oshMainForm.oshTray_synchWizard_Click));
			}
			else
			{
				// The direct call passes this and null as the sender and the event arguments.
				oshMainForm.oshTray_synchWizard_Click(this, null);
			}
		}

		public void OutlookExplorerClosed()
		{
			SetCurrentUser();

			OshSynchronizer.OutlookExplorerClosed();
		}

		public void OutlookExplorerOpened()
		{
			SetCurrentUser();

			OshSynchronizer.OutlookExplorerOpened();
		}

		public void EnableSynchronizer()
		{
			OshSynchronizer.Enabled = true;
		}

		public void ShowAboutBox()
		{
			SetCurrentUser();

			OshMainForm oshMainForm = OshMainForm.Start();
			if (oshMainForm.InvokeRequired)
			{
				oshMainForm.Invoke(new EventHandler(oshMainForm.oshTray_about_Click));
			}
			else
			{
				oshMainForm.oshTray_about_Click(this, null);
			}
		}
		
		
		public String GetConnectionString()
		{
			// Loaded lazily the first time a session exists. A call made before any session
			// returns null, and the next call retries.
			if (TSSession.CurrentSession != null && connString == null)
			{
				int userID = TSSession.CurrentSession.CurrentUser.ID;
				connString = DBProvider.LocalDBUtils.GetUserConnString(userID);
			}
			return connString;
		}

		public void Activate()
		{
			Activate(true);
		}

		public void Activate(bool ParentIsOutlook)
		{
			// Uses the same per-thread user setup as SetWebAccess.
			System.Threading.Thread.SetData(System.Threading.Thread.GetNamedDataSlot("CurrentUser"), TSSession.CurrentSession.CurrentUser.ID);
			TSSession.CurrentSession.AttachThreadToSession();
			
			OutlookActiveWindow olWin = null;
			// With an Outlook parent, the dialog is shown modally, owned by the active Outlook
			// window. Otherwise it is shown unowned.
			if (ParentIsOutlook)
			{
				 olWin = new OutlookActiveWindow();
			}
			TalleLix.SDK.Activation.ActivateForm form = null;
			if (TSSession.CurrentSession != null)
			{
				// When a session exists, the form is built with the current user's domain name.
				// Otherwise the parameterless constructor is used.
				form = new TalleLix.SDK.Activation.ActivateForm(TSSession.CurrentSession.CurrentUser.DomainName);
			}
			else
			{
				form = new TalleLix.SDK.Activation.ActivateForm();
			}
			if (ParentIsOutlook)
			{
				form.ShowDialog(olWin);
			}
			else
			{
				form.ShowDialog();
			}
		}

        public void OutShareHelp()
        {
            OutlookActiveWindow olWin = null;           
            olWin = new OutlookActiveWindow();
            TalleLix.Common.OutShareHelp.ShowHelp(olWin); 
        }

        public void ReportABug()
        {
            // The key "LogRemoteCompress" must match the one passed to HideProgressBar after
            // ReportAProblem returns, so that the marquee bar is removed.
            Progress.ShowProgressBar("LogRemoteCompress", "Compressing log files...", false, 100, ProgressBarStyle.Marquee, null);
            
            AboutForm.ReportAProblem();
            Progress.HideProgressBar("LogRemoteCompress", null);
            
        }
		
	}

	public class RemoteOshItemAdapter : MarshalByRefObject
	{}

	public class RemoteOshFolderAdapter : MarshalByRefObject
	{}
}
