/*
 * Defines a shared contract for remotely driving synchronization, sharing, web access and dialogs,
 * plus the constants for reaching that remote side. IRemoteOutShare lists the operations,
 * RemoteParams groups the string and tab arguments some of them take, and RemoteWin holds a
 * message number, two window names and the command codes. The command codes fall into two separate
 * ranges, 1 to 9 and 100 to 123, and both sides must use these exact values.
 */
namespace TalleLix.Common
{
	public interface IRemoteOutShare
	{		
		void SynchronizeAll();
		void SynchronizeCurrentFolder(string Fid, string sId, string folderName);
		void CancelSynchronization();
		void SynchAndSharing(string folderID, string storeID, int tab);
		void PublicFolderProperties(string folderID, string storeID);
		void SetWebAccess(string entryID, string storeID, string Name, string path);
		void WebAccessManagment();
		void OutShareSettings(int activeTab);
		void ServiceAccountAdministrator();
		bool Check(string storeID);
		void Close();
		bool IsItemSynchronized(string EntryID, string StoreID);

		bool IsSetSynchronizePrivateFolders();

		bool IsOnline();

		void StartSynchronizationWizard();

		void OutlookExplorerClosed();
		void OutlookExplorerOpened();

		void ShowAboutBox();
		void ReportABug();
		void OutShareHelp();

		bool IsSynchronizationRunning();
		bool IsImmediateSynchronization();
		bool IsOfflineMode();

		void EnableSynchronizer();
		void Activate();

		string GetConnectionString();
	}
	/// <summary>
	/// The fields match the parameters of SetWebAccess (entry ID, store ID, name, path) and the tab
	/// argument of SynchAndSharing.
	/// </summary>
	public struct RemoteParams
	{
		public string EntryID;
		public string StoreID;
		public int tab;
		public string Name;
		public string Path;
	}

	public static class RemoteWin
	{
		#region Constants
		/// <summary>
		/// These are const, so their values are compiled into every referencing assembly, and
		/// changing one means rebuilding all of them.
		/// </summary>
		public const int WM_SEND = 1040;
		
		public const string WindowName = "OutShareRemoteWindow_45845";
		public const string ConnectWindowName = "OutShareConnectWindow_45845";
		
		#region Process message commands
		/// <summary>
		/// The codes skip 4 and 5, so they cannot be derived from a running index.
		/// </summary>
		public const int CmdStartSynchronization = 1;
		public const int CmdStopSynchronization = 2;
		public const int CmdOnlineState = 3;
		public const int CmdOfflineState = 6;
		public const int CmdGetExplorerCount = 7;

		public const int CmdSimpleSynchronization = 8;
		public const int CmdImmediateSynchronization = 9;
		#endregion
		#region ConnectProcessMessageCommands
		/// <summary>
		/// Connect codes run without gaps from 100 to 123, so they never overlap the 1 to 9 range
		/// above.
		/// </summary>
		public const int CmdConnect_SynchronizeAll = 100;
		public const int CmdConnect_SynchronizeCurrentFolder = 101;
		public const int CmdConnect_CancelSynchronization = 102;
		public const int CmdConnect_SynchAndSharing = 103;
		public const int CmdConnect_PublicFolderProperties = 104;
		public const int CmdConnect_SetWebAccess = 105;
		public const int CmdConnect_WebAccessManagment = 106;
		public const int CmdConnect_OutShareSettings = 107;
		public const int CmdConnect_ServiceAccountAdministrator = 108;
		public const int CmdConnect_Check = 109;
		public const int CmdConnect_Close = 110;
		public const int CmdConnect_IsFolderSynchronizer = 111;
		public const int CmdConnect_IsItemSynchronized = 112;
		public const int CmdConnect_IsOnline = 113;
		public const int CmdConnect_StartSynchronizationWizard = 114;
		public const int CmdConnect_OutlookExplorerClosed = 115;
		public const int CmdConnect_OutlookExplorerOpened = 116;
		public const int CmdConnect_ShowAboutBox = 117;
		public const int CmdConnect_IsSynchronizationRunning = 118;
		public const int CmdConnect_IsImmediateSynchronization = 119;
		public const int CmdConnect_Activate = 120;
		public const int CmdConnect_ActivateNotFromOutlook = 121;
		public const int CmdConnect_ReportABug = 122;
		public const int CmdConnect_Help = 123;
		#endregion
		#endregion
	}
}
