/*
 * Shows a small progress window that saves a list of folders one after another and synchronizes
 * each one. A one-shot save timer starts the save of the current folder, whose progress events
 * fill the first half of the bar. Its completion event does a simple save, stops any running
 * synchronization and asks for a single synchronization of that folder, while a slower timer
 * creeps the bar forward. When synchronization completes, the save timer is re-armed for the next
 * folder or the form closes after the last one; failure, Cancel or Hide close it too. The handlers
 * share one static lock, and CloseForm detaches the event subscriptions.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using TalleLix.Common;
using TeamServer.Classes;
using TeamServer.Classes.Factory;
using TeamServer.Client.OutlookItems;
using TeamServer.Client.SDK;
using TeamServer.Logger;
using Synchronization = TeamServer.Client.SDK.Synchronization;

namespace TalleLix.SDK
{
	public partial class FolderSaveProgress : Form
	{
		private string lbl_caption = "";
		/// <summary>
		/// Cleared after the first wait, so only the first folder that finds a synchronization
		/// running waits for it to stop.
		/// </summary>
		private bool first_folder_toSynch = true;

		public FolderSaveProgress()
		{
			InitializeComponent();
			// The delegates are kept in fields so the same handlers can be unsubscribed later in
			// this class.
			synchronizationCompleted = new Synchronization.SynchEvent(event_SynchronizationFinished);
			synchronizationFailed = new Synchronization.SynchFailed(SynchronizationEvents_OnSynchronizationFailed);
			saveCompleteHandler = new EventHandler(folderInfo_SaveComplete);
			saveProcessHandler = new EventHandler<EventResendArgs>(folderInfo_SaveProcess);
			lbl_caption = "Saving {0} ...";
		}

		void folderInfo_SaveComplete(object sender, EventArgs e)
		{
			// Folder events can arrive off the UI thread, so the same handler is re-run through
			// Invoke before any control is touched.
			if (InvokeRequired)
			{
				Invoke(saveCompleteHandler, sender, e);
				return;
			}
			(sender as OlFolder).SaveComplete -= saveCompleteHandler;
			(sender as OlFolder).SaveProcess -= saveProcessHandler;
			lock (objectForLock)
			{
				// Subscribing before SynchronizeOnce means a completion raised during that call
				// still reaches this form.
				TSSession.SynchronizationEvents.OnSynchronizationComplete += synchronizationCompleted;
				TSSession.SynchronizationEvents.OnSynchronizationFailed += synchronizationFailed;
				if (IsDisposed)
				{
					return;
				}
				try
				{
					CancelEnabled = true;
					// The flag is raised under its own lock and reset in finally, so an exception
					// from SimpleSave cannot leave it set.
					if (!ClassFactory.OnlineSubmit)
					{
						lock (ClassFactory.OnlineSubmitLock)
						{
							ClassFactory.OnlineSubmit = true;
							try
							{
								(sender as OlFolder).SimpleSave(true);
							}
							finally
							{
								ClassFactory.OnlineSubmit = false;
							}
						}
					}

					SynchronizationManager.Stop();

					if (first_folder_toSynch && SynchronizationManager.IsSynchronizationRunning())
					{					
						first_folder_toSynch = false;
						lbl_Progress.Text = "Stopping previous synchronization...";
						Application.DoEvents();
						//wait synch stoppping for 2 seconds
						for (int i = 0; SynchronizationManager.IsSynchronizationRunning() && i < 6; i++)
						{
							// Each of up to six rounds sleeps 400 ms, so the wait is capped near
							// 2.4 seconds, with messages pumped so the label repaints.
							System.Threading.Thread.Sleep(400);
							Application.DoEvents();
							SynchronizationManager.Stop();
						}
					}
							
					lbl_Progress.Text = "Synchronizing " + (sender as OlFolder).Name;
					new OlFolderAdapter().ResetSynchronizationTime((sender as OlFolder).ID);
					TSLogger.LogData("Synchronize Once folder with ID ", (sender as OlFolder).ID.ToString());
					SynchronizationManager.SynchronizeOnce((sender as OlFolder).ID);
					// Hands the rest of the bar to progressTimer while synchronization runs.
					FillProgressBarToTheEnd();
				}
				catch (Exception ex)
				{
					// Any failure ends the whole batch, not just this folder.
					CloseForm();
					TSLogger.LogError("TalleLix.SDK::FolderSaveProgress::folderInfo_SaveComplete", ex);
				}
			}
		}

		void folderInfo_SaveProcess(object sender, EventResendArgs e)
		{
			if (InvokeRequired)
			{
				Invoke(saveProcessHandler, sender, e);
				return;
			}
			try
			{
				if (IsDisposed)
				{
					(sender as OlFolder).SaveProcess -= saveProcessHandler;
					return;
				}

				// The save fills at most half the bar, and progressTimer fills the rest; for
				// example Total 50 gives Maximum 100, so Current 50 shows half. With Total 0 the
				// check fails and Value is left unchanged.
				Maximum = e.Total * 2;
				if (e.Total < Maximum)
				{
					Value = e.Current;
				}
			}
			catch
			{
			}
		}
				
		public int Value
		{
			set
			{
				progressBar.Value = value;
			}
		}

		public int Maximum
		{
			get
			{
				return progressBar.Maximum;
			}
			set
			{
				progressBar.Maximum = value;
			}
		}

		public bool CancelEnabled
		{
			set
			{
				btn_Cancel.Enabled = value;
			}
		}

		void event_SynchronizationFinished()
		{
			if (InvokeRequired)
			{
				Invoke(synchronizationCompleted, null);
				return;
			}
			lock (objectForLock)
			{
				TSSession.SynchronizationEvents.OnSynchronizationComplete -= synchronizationCompleted;
				TSSession.SynchronizationEvents.OnSynchronizationFailed -= synchronizationFailed;
				if (IsDisposed)
				{
					return;
				}
				progressTimer.Enabled = false;
				progressBar.Value = progressBar.Maximum;
				// Resets the bar to empty for the next folder.
				progressBar.Value = 0;
				// currentFld was already advanced past the folder just saved, so a larger count
				// means folders remain.
				if (foldersArray.Count > currentFld)
				{
					timer_Save.Enabled = true;
				}
				else
				{
					CloseForm();
				}
			}
		}

		bool SynchronizationEvents_OnSynchronizationFailed(int itemID, Exception ex)
		{
			if (InvokeRequired)
			{
				Invoke(synchronizationFailed, itemID, ex);
				// The return value of this marshalled call is not waited on; true is returned at
				// once.
				return true;
			}
			TSSession.SynchronizationEvents.OnSynchronizationComplete -= synchronizationCompleted;
			TSSession.SynchronizationEvents.OnSynchronizationFailed -= synchronizationFailed;
			if (IsDisposed)
			{
				return true;
			}
			CloseForm();
			return true;
		}

		public void SaveFolder(ArrayList foldersArray)
		{
			this.foldersArray = foldersArray;
			// The tick arrives on the UI thread after the designer's default interval, as that
			// timer's Interval is not set.
			timer_Save.Enabled = true;
		}

		private void timer_Save_Tick(object sender, EventArgs e)
		{
			lock (objectForLock)
			{
				try
				{
					// Disabled first so it fires once per folder; event_SynchronizationFinished
					// re-arms it.
					timer_Save.Enabled = false;
					(foldersArray[currentFld] as OlFolder).SaveProcess -= saveProcessHandler;
					(foldersArray[currentFld] as OlFolder).SaveComplete -= saveCompleteHandler;
					(foldersArray[currentFld] as OlFolder).SaveProcess +=
								   new EventHandler<EventResendArgs>(folderInfo_SaveProcess);
					(foldersArray[currentFld] as OlFolder).SaveComplete +=
								   new EventHandler(folderInfo_SaveComplete);
					lbl_Progress.Text = String.Format(lbl_caption, (foldersArray[currentFld] as OlFolder).Name);
					(foldersArray[currentFld] as OlFolder).Save(true, false);
					currentFld++;
				}
				catch (Exception ex)
				{
					TSLogger.LogError("TalleLix.SDK::FolderSaveProgress::SaveFolder", ex);
					CloseForm();
				}
			}
		}
		
		public void FillProgressBarToTheEnd()
		{
			// Slows the creep to one step every 2 seconds.
			progressTimer.Interval = 2000;
			progressTimer.Enabled = true;
		}

		private void btn_Cancel_Click(object sender, EventArgs e)
		{
			SynchronizationManager.Stop();
			CloseForm();
			DialogResult = DialogResult.Abort;
		}

		/// <summary>
		/// Errors are swallowed so the unsubscribing below still runs if the form or timers are
		/// already disposed.
		/// </summary>
		public void CloseForm()
		{
			lock (objectForLock)
			{
				try
				{
					progressTimer.Enabled = false;
					btn_Cancel.Enabled = false;
					Close();
					DialogResult = DialogResult.OK;
					timer_Save.Enabled = false;
					progressTimer.Enabled = false;
					timer_Save.Dispose();
					progressTimer.Dispose();
				}
				catch
				{
				}
				try
				{
					foreach (OlFolder fld in foldersArray)
					{
						fld.SaveProcess -= saveProcessHandler;
						fld.SaveComplete -= saveCompleteHandler;
					}
				}
				catch
				{
				}
				TSSession.SynchronizationEvents.OnSynchronizationComplete -= synchronizationCompleted;
				TSSession.SynchronizationEvents.OnSynchronizationFailed -= synchronizationFailed;
			}
		}

		private void progressTimer_Tick(object sender, EventArgs e)
		{
			try
			{
				// Stops one step short of Maximum; event_SynchronizationFinished fills and resets
				// the bar.
				if (progressBar.Value < progressBar.Maximum - 1)
				{
					progressBar.Value++;
				}
			}
			catch
			{
			}
		}

		private void btn_hide_Click(object sender, EventArgs e)
		{
  			lock (objectForLock)
			{
				// Saves every remaining folder directly, without progress subscriptions or
				// synchronization, before closing.
				while (currentFld < foldersArray.Count)
				{
					(foldersArray[currentFld] as OlFolder).Save(true, false);
					currentFld++;
				}
				_closed = true;
			}
			CloseForm();
		} 

		private bool _closed;

		/// <summary>
		/// Static, so every instance of this form shares the same lock.
		/// </summary>
		private static object objectForLock = new object();
		private ArrayList foldersArray;
		private int currentFld = 0;
		private EventHandler saveCompleteHandler;
		private EventHandler<EventResendArgs> saveProcessHandler;
		private Synchronization.SynchEvent synchronizationCompleted;
		private Synchronization.SynchFailed synchronizationFailed;
	}
}
