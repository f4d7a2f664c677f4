using System;
using System.Windows.Forms;
using TalleLix.Common;

namespace SynchronizerApp.AddinConnectivity
{
	/// <summary>
	/// The hidden window (titled RemoteWin.ConnectWindowName) through which a program without the
	/// IPC channel reaches the Synchronizer: WM_SEND with a RemoteWin.CmdConnect_* code in WParam runs
	/// the RemoteOutShare member of that name; a status query answers in the message's result (1 =
	/// true). The commands that need a folder or an item come over IPC only.
	/// </summary>
	public class RemoteConnectWnd : Form
	{
		private static RemoteConnectWnd window;

		protected RemoteConnectWnd()
		{
			ShowInTaskbar = false;
			WindowState = FormWindowState.Minimized;
			Text = RemoteWin.ConnectWindowName;
		}

		/// <summary>
		/// Creates the window (its handle receives the messages) on the calling thread.
		/// </summary>
		public static void Init()
		{
			try
			{
				if (window == null)
				{
					window = new RemoteConnectWnd();
					window.CreateHandle();
				}
			}
			catch
			{
			}
		}

		protected override void WndProc(ref Message m)
		{
			if (m.Msg != RemoteWin.WM_SEND)
			{
				base.WndProc(ref m);
				return;
			}
			RemoteOutShare remote = new RemoteOutShare();
			switch (m.WParam.ToInt32())
			{
				case RemoteWin.CmdConnect_SynchronizeAll: remote.SynchronizeAll(); break;
				case RemoteWin.CmdConnect_CancelSynchronization: remote.CancelSynchronization(); break;
				case RemoteWin.CmdConnect_WebAccessManagment: remote.WebAccessManagment(); break;
				case RemoteWin.CmdConnect_OutShareSettings: remote.OutShareSettings(m.LParam.ToInt32()); break;
				case RemoteWin.CmdConnect_ServiceAccountAdministrator: remote.ServiceAccountAdministrator(); break;
				case RemoteWin.CmdConnect_Close: remote.Close(); break;
				case RemoteWin.CmdConnect_IsOnline: m.Result = (IntPtr)(remote.IsOnline() ? 1 : 0); break;
				case RemoteWin.CmdConnect_StartSynchronizationWizard: remote.StartSynchronizationWizard(); break;
				case RemoteWin.CmdConnect_OutlookExplorerClosed: remote.OutlookExplorerClosed(); break;
				case RemoteWin.CmdConnect_OutlookExplorerOpened: remote.OutlookExplorerOpened(); break;
				case RemoteWin.CmdConnect_ShowAboutBox: remote.ShowAboutBox(); break;
				case RemoteWin.CmdConnect_IsSynchronizationRunning: m.Result = (IntPtr)(remote.IsSynchronizationRunning() ? 1 : 0); break;
				case RemoteWin.CmdConnect_IsImmediateSynchronization: m.Result = (IntPtr)(remote.IsImmediateSynchronization() ? 1 : 0); break;
				case RemoteWin.CmdConnect_Activate: remote.Activate(); break;
				case RemoteWin.CmdConnect_ActivateNotFromOutlook: remote.Activate(false); break;
				case RemoteWin.CmdConnect_ReportABug: remote.ReportABug(); break;
				case RemoteWin.CmdConnect_Help: remote.OutShareHelp(); break;
			}
		}
	}
}
