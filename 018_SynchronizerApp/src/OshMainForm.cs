using System;
using System.Collections;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using TalleLix.Common;
using TalleLix.Login;
using SynchronizerApp.Synchronization;
using TeamServer.Client.OutlookItems;
using TeamServer.Data;
using TeamServer.DataAdapters;
using TeamServer.Client.OutlookItems.OlData;
using TeamServer.Client.SDK;
using TeamServer.Logger;

namespace SynchronizerApp
{
	/// <summary>
	/// The Synchronizer's main form: its icon in the notification area with the tray menu, and a
	/// small status window (connection, synchronization, last synchronization) that closing hides
	/// again. When it loads it registers the OutShare folders for Outlook's events and, when the
	/// settings ask for the connection, goes online through the login form (with the remembered
	/// password); once online the synchronization schedule starts.
	/// </summary>
	public class OshMainForm : Form
	{
		/// <summary>
		/// Posted by a second copy of the program to the window titled MAIN_FORM_NAME: show it.
		/// </summary>
		public const int MSG_SHOW = RemoteWin.WM_SEND + 1;

		public static readonly string ApplicationVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();

		/// <summary>
		/// Set by Exit, so errors while closing are not shown.
		/// </summary>
		public static bool ForceExit = false;

		/// <summary>
		/// True while the form is up (its icon in the tray); no messages are shown before or after.
		/// </summary>
		public static bool FormVisible = false;

		private static OshMainForm mainForm = null;

		private readonly int delay;
		private DateTime lastSynchronization = DateTime.MinValue;
		private bool synchronizing = false;
		private string synchStatus = null;

		private NotifyIcon oshTray;
		private ContextMenuStrip oshTrayMenu;
		private ToolStripMenuItem oshTray_synch;
		private ToolStripMenuItem oshTray_cancelSynch;
		private ToolStripMenuItem oshTray_synchWizard;
		private ToolStripMenuItem oshTray_open;
		private ToolStripMenuItem oshTray_about;
		private ToolStripMenuItem oshTray_exit;
		private Label lblStatus;
		private Label lblLastSynch;
		private Button btnSynch;
		private Button btnCancelSynch;
		private ListView lvConflicts;
		private Button btnResolve;

		/// <summary>
		/// delay: seconds from going online to the first synchronization; startSynch false (the
		/// "disabled" start) waits until the add-in enables the synchronizer.
		/// </summary>
		public OshMainForm(int delay, bool startSynch)
		{
			mainForm = this;
			this.delay = delay;
			if (!startSynch)
				OshSynchronizer.StartDisabled = true;

			InitializeComponent();
			Baloon.Initialize(oshTray);

			SynchEvents events = TSSession.SynchronizationEvents;
			OshSynchronizer.RegisterForSynchEvents(events);
			events.OnSynchronizationStarted += new TeamServer.Client.SDK.Synchronization.SynchEvent(SynchronizationStarted);
			events.OnSynchronizationComplete += new TeamServer.Client.SDK.Synchronization.SynchEvent(SynchronizationComplete);
			events.OnSynchronizationFailed += new TeamServer.Client.SDK.Synchronization.SynchFailed(SynchronizationFailed);
			events.OnSynchronizationCancelled += new SynchCancelledEvent(SynchronizationCancelled);
			TSSession.ConnectionStateChanged += new EventStateChangedHandler(Session_ConnectionStateChanged);
		}

		private void InitializeComponent()
		{
			oshTray_synch = new ToolStripMenuItem(SynchResources.MENU_STARTSYNCH, SynchResources.Synchronize_all, new EventHandler(oshTray_synch_Click));
			oshTray_cancelSynch = new ToolStripMenuItem(SynchResources.MENU_CANCELSYNC, SynchResources.Stop_synchronization, new EventHandler(oshTray_cancelSynch_Click));
			oshTray_synchWizard = new ToolStripMenuItem("Synchronization and sharing wizard...", SynchResources.Synchronization_settings, new EventHandler(oshTray_synchWizard_Click));
			oshTray_open = new ToolStripMenuItem("Open", null, new EventHandler(oshTray_open_Click));
			oshTray_about = new ToolStripMenuItem("About...", SynchResources.help, new EventHandler(oshTray_about_Click));
			oshTray_exit = new ToolStripMenuItem("Exit", null, new EventHandler(oshTray_exit_Click));
			oshTrayMenu = new ContextMenuStrip();
			oshTrayMenu.Items.AddRange(new ToolStripItem[] { oshTray_synch, oshTray_cancelSynch, new ToolStripSeparator(),
				oshTray_synchWizard, oshTray_open, oshTray_about, new ToolStripSeparator(), oshTray_exit });

			oshTray = new NotifyIcon();
			oshTray.Icon = SynchResources.TrayIcon;
			oshTray.Text = SynchResources.MAIN_FORM_NAME;
			oshTray.ContextMenuStrip = oshTrayMenu;
			oshTray.DoubleClick += new EventHandler(oshTray_open_Click);

			lblStatus = new Label();
			lblStatus.Location = new Point(12, 12);
			lblStatus.AutoSize = true;
			lblStatus.Name = "lblStatus";
			lblLastSynch = new Label();
			lblLastSynch.Location = new Point(12, 36);
			lblLastSynch.AutoSize = true;
			lblLastSynch.Name = "lblLastSynch";
			btnSynch = new Button();
			btnSynch.Location = new Point(12, 64);
			btnSynch.Size = new Size(145, 23);
			btnSynch.Name = "btnSynch";
			btnSynch.Text = SynchResources.MENU_STARTSYNCH;
			btnSynch.Click += new EventHandler(oshTray_synch_Click);
			btnCancelSynch = new Button();
			btnCancelSynch.Location = new Point(167, 64);
			btnCancelSynch.Size = new Size(145, 23);
			btnCancelSynch.Name = "btnCancelSynch";
			btnCancelSynch.Text = SynchResources.MENU_CANCELSYNC;
			btnCancelSynch.Click += new EventHandler(oshTray_cancelSynch_Click);

			lvConflicts = new ListView();
			lvConflicts.Location = new Point(12, 96);
			lvConflicts.Size = new Size(300, 90);
			lvConflicts.Name = "lvConflicts";
			lvConflicts.View = View.Details;
			lvConflicts.FullRowSelect = true;
			lvConflicts.Columns.Add("", 70);
			lvConflicts.Columns.Add("Item", 110);
			lvConflicts.Columns.Add("Location", 115);
			btnResolve = new Button();
			btnResolve.Location = new Point(167, 192);
			btnResolve.Size = new Size(145, 23);
			btnResolve.Name = "btnResolve";
			btnResolve.Text = "Resolve...";
			btnResolve.Click += new EventHandler(btnResolve_Click);

			Controls.AddRange(new Control[] { lblStatus, lblLastSynch, btnSynch, btnCancelSynch, lvConflicts, btnResolve });
			ClientSize = new Size(324, 227);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterScreen;
			Icon = SynchResources.TrayIcon;
			Text = SynchResources.MAIN_FORM_NAME;
		}

		/// <summary>
		/// The running form.
		/// </summary>
		public static OshMainForm Start()
		{
			return mainForm;
		}

		/// <summary>
		/// Ends the program from any thread: synchronization is aborted, the icon removed and the
		/// message loop ended.
		/// </summary>
		public static void Exit()
		{
			ForceExit = true;
			if (mainForm == null)
			{
				Application.Exit();
				return;
			}
			if (mainForm.InvokeRequired)
				mainForm.Invoke(new MethodInvoker(mainForm.CloseMainForm));
			else
				mainForm.CloseMainForm();
		}

		private void CloseMainForm()
		{
			SynchronizationManager.Abort();
			FormVisible = false;
			oshTray.Visible = false;
			TSSession.ConnectionStateChanged -= new EventStateChangedHandler(Session_ConnectionStateChanged);
			Close();
			Application.Exit();
		}

		/// <summary>
		/// The tray icon goes with the form.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
				oshTray.Dispose();
			base.Dispose(disposing);
		}

		public void ActivateWindowForm()
		{
			Show();
			WindowState = FormWindowState.Normal;
			Activate();
		}

		protected override void WndProc(ref Message m)
		{
			if (m.Msg == MSG_SHOW)
			{
				ActivateWindowForm();
				return;
			}
			base.WndProc(ref m);
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			FormVisible = true;
			oshTray.Visible = true;
			UpdateState();
			try
			{
				OdSession.RegistryForOutlookEvents(ref Program.resendRequired);
				// The resend threads send the items of synchronized folders that Outlook changed
				// while the Synchronizer did not run (none for the "disabled" start until enabled).
				OlResend.SynchronizerEnabled = OshSynchronizer.Enabled;
				OlResend.StartThreads();
			}
			catch (Exception ex)
			{
				TSLogger.LogError("SynchronizerApp.OshMainForm.OnLoad", ex);
			}
			if (OutShareSettings.ConnectionMode)
				LoginForm.Connect();
			// Already online (a session connected before the form existed).
			if (IsOnline)
				OshSynchronizer.Resume(delay);
		}

		/// <summary>
		/// Closing the window only hides it; Exit ends the program.
		/// </summary>
		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			if (!ForceExit && e.CloseReason == CloseReason.UserClosing)
			{
				e.Cancel = true;
				Hide();
			}
			base.OnFormClosing(e);
		}

		private static bool IsOnline
		{
			get { return TSSession.CurrentSession != null && TSSession.CurrentSession.ConnectionState == ConnectionStateEnum.Online; }
		}

		private void Session_ConnectionStateChanged(ConnectionStateEnum state)
		{
			synchStatus = null;
			// A run that finds the server gone ends offline with no synchronization event.
			synchronizing &= state == ConnectionStateEnum.Online;
			UpdateState();
			if (state == ConnectionStateEnum.Online)
				OshSynchronizer.Resume(delay);
		}

		#region Synchronization events (from the engine's thread)

		private void SynchronizationStarted()
		{
			lastSynchronization = DateTime.Now;
			synchronizing = true;
			synchStatus = SynchResources.STATUS_SYNCHRONIZING;
			UpdateStateLater();
		}

		private void SynchronizationComplete()
		{
			synchronizing = false;
			synchStatus = SynchResources.STATUS_SYNCHOK;
			UpdateStateLater();
			if (IsHandleCreated)
				BeginInvoke(new MethodInvoker(ListConflicts));
			Baloon.Show(BaloonMessage.SynchCompleted);
		}

		private bool SynchronizationFailed(int itemID, Exception ex)
		{
			synchronizing = false;
			synchStatus = SynchResources.STATUS_SYNCHFAILED;
			UpdateStateLater();
			return false;
		}

		private void SynchronizationCancelled()
		{
			synchronizing = false;
			synchStatus = SynchResources.STATUS_SYNCHSTOPPED;
			UpdateStateLater();
		}

		private void UpdateStateLater()
		{
			if (IsHandleCreated)
				BeginInvoke(new MethodInvoker(UpdateState));
		}

		#endregion

		/// <summary>
		/// The status line, the last synchronization, the tray icon and which commands apply, here and
		/// in the add-in's menus.
		/// </summary>
		private void UpdateState()
		{
			bool running = synchronizing;
			if (!OshSynchronizer.Enabled)
			{
				lblStatus.Text = SynchResources.STATUS_DISABLED;
				oshTray.Icon = SynchResources.TrayDisable;
			}
			else if (!IsOnline)
			{
				lblStatus.Text = SynchResources.STATUS_DISCONNECTED;
				oshTray.Icon = SynchResources.TrayDisconnected;
			}
			else
			{
				lblStatus.Text = running ? SynchResources.STATUS_SYNCHRONIZING : (synchStatus ?? SynchResources.STATUS_CONNECTED);
				oshTray.Icon = running ? SynchResources.Tray_anim_01 : lvConflicts.Items.Count > 0 ? SynchResources.TrayConflicts : SynchResources.TrayIcon;
			}
			lblLastSynch.Text = lastSynchronization == DateTime.MinValue ? SynchResources.LASTSYNCHRONIZED_NEVER
				: SynchResources.LASTSYNCHRONIZED_TIME.Replace("%t", lastSynchronization.ToString());
			oshTray.Text = SynchResources.MAIN_FORM_NAME;
			btnSynch.Enabled = oshTray_synch.Enabled = IsOnline && !running;
			btnCancelSynch.Enabled = oshTray_cancelSynch.Enabled = running;
			btnResolve.Enabled = !running && lvConflicts.Items.Count > 0;
			// The add-in's hidden window takes the state for its menus.
			int addin = Program.FindWindow(null, RemoteWin.WindowName);
			if (addin != 0)
			{
				Program.PostMessage(addin, RemoteWin.WM_SEND, running ? RemoteWin.CmdStartSynchronization : RemoteWin.CmdStopSynchronization, 0);
				Program.PostMessage(addin, RemoteWin.WM_SEND, IsOnline ? RemoteWin.CmdOnlineState : RemoteWin.CmdOfflineState, 0);
			}
		}

		#region Conflicts and duplicates

		/// <summary>
		/// The server copies the synchronization kept beside changed local items: duplicates
		/// (under 504) and conflicts (under 505), each with the folder of its local item.
		/// </summary>
		private void ListConflicts()
		{
			lvConflicts.Items.Clear();
			try
			{
				using (DBConnection conn = DBConnection.CreateConnection())
				{
					ArrayList[] ids = new OlFolderAdapter(conn).GetDuplicatesAndConflicts();
					ConflictAdapter adapter = new ConflictAdapter(conn);
					for (int k = 0; k < 2; k++)
						foreach (int id in ids[k] ?? new ArrayList())
						{
							int refType = k == 0 ? ConflictAdapter.DuplicateFolderID : ConflictAdapter.ConflictsFolderID;
							ListViewItem entry = lvConflicts.Items.Add(k == 0 ? SynchResources.FOLDERSTATUS_DUPLICATES : SynchResources.FOLDERSTATUS_CONFLICTS);
							entry.SubItems.Add(TSItem.GetItem(id).ToString());
							entry.SubItems.Add(adapter.GetReferencedPath(id, refType));
							entry.Tag = new int[] { id, refType };
						}
				}
			}
			catch (Exception ex)
			{
				TSLogger.LogError("SynchronizerApp.OshMainForm.ListConflicts", ex);
			}
			UpdateState();
		}

		/// <summary>
		/// Each listed item is merged with its local item in ItemMerging; "merge the remaining
		/// items automatically" merges the rest without asking.
		/// </summary>
		private void btnResolve_Click(object sender, EventArgs e)
		{
			bool automatically = false;
			try
			{
				foreach (ListViewItem entry in lvConflicts.Items)
				{
					int[] tag = (int[])entry.Tag;
					OlItem server = (OlItem)TSItem.GetItem(tag[0]);
					OlItem local;
					using (DBConnection conn = DBConnection.CreateConnection())
						local = (OlItem)TSItem.GetItem(new ConflictAdapter(conn).GetItemByReference(tag[0], tag[1]));
					bool duplicate = tag[1] == ConflictAdapter.DuplicateFolderID;
					if (automatically)
					{
						bool replacedEmpty = false;
						ItemMerging.MergeAutomatically(local, server, duplicate, ref replacedEmpty);
						ConflictManager.LeaveLocal(server);
						continue;
					}
					using (ItemMerging merging = new ItemMerging(local, server, entry.SubItems[2].Text, duplicate))
					{
						if (merging.ShowDialog(this) != DialogResult.OK)
							break;
						automatically = merging.ChkMergeAllOtherItems;
					}
				}
			}
			catch (Exception ex)
			{
				TSLogger.LogError("SynchronizerApp.OshMainForm.btnResolve_Click", ex);
				MessageBox.Show(SynchResources.ERR_FAILEDTORESOLVECONFLICT, OutShareSettings.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			ListConflicts();
		}

		#endregion

		#region Tray menu

		private void oshTray_synch_Click(object sender, EventArgs e)
		{
			if (!IsOnline)
			{
				MessageBox.Show(SynchResources.WRN_CANNOT_PERFORM_SYNCHRONIZATION_OFFLINE, OutShareSettings.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			if (SynchronizationManager.IsSynchronizationRunning())
			{
				MessageBox.Show(string.Format(SynchResources.WRN_ALREADY_RUNNING, OutShareSettings.ProductName), OutShareSettings.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			new RemoteOutShare().SynchronizeAll();
			UpdateState();
		}

		private void oshTray_cancelSynch_Click(object sender, EventArgs e)
		{
			synchStatus = SynchResources.STATUS_SYNCHSTOPPING;
			new RemoteOutShare().CancelSynchronization();
			UpdateState();
		}

		public void oshTray_synchWizard_Click(object sender, EventArgs e)
		{
			WizardSynchAndSharing.WizardStart.StartFirstSynchAndSharingWizard();
		}

		private void oshTray_open_Click(object sender, EventArgs e)
		{
			ActivateWindowForm();
		}

		public void oshTray_about_Click(object sender, EventArgs e)
		{
			using (AboutForm about = new AboutForm())
				about.ShowDialog(this);
		}

		private void oshTray_exit_Click(object sender, EventArgs e)
		{
			Exit();
		}

		#endregion
	}
}
