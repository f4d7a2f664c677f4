using OutShare.OlItems.Common;
using TalleLix.Common;
using TeamServer.Client.OutlookItems;
using TeamServer.Client.SDK;

namespace SynchronizerApp
{
	/// <summary>
	/// Whether the Synchronizer synchronizes now. Started with "disabled" (at Windows start-up) it
	/// waits until the add-in enables it; with DeactivateWithOutlook it pauses while no Outlook
	/// explorer is open; the Outlook items' resend threads (OlResend) run while it is enabled. It
	/// also joins the synchronization engine's events to the handlers that carry the server's
	/// changes into Outlook.
	/// </summary>
	internal static class OshSynchronizer
	{
		/// <summary>
		/// Set by Main for the "disabled" start; Enabled clears it.
		/// </summary>
		public static bool StartDisabled = false;

		private static int openExplorers = 0;

		public static bool Enabled
		{
			get { return !StartDisabled; }
			set
			{
				StartDisabled = !value;
				OlResend.SynchronizerEnabled = value;
				if (value)
				{
					Resume(0);
					OlResend.StartThreads();
				}
				else
					SynchronizationManager.Stop();
			}
		}

		public static void OutlookExplorerOpened()
		{
			openExplorers++;
			if (OutShareSettings.DeactivateWithOutlook)
				Resume(0);
		}

		/// <summary>
		/// The last explorer closing stops the schedule when the synchronizer is deactivated with
		/// Outlook.
		/// </summary>
		public static void OutlookExplorerClosed()
		{
			if (openExplorers > 0)
				openExplorers--;
			if (openExplorers == 0 && OutShareSettings.DeactivateWithOutlook)
				SynchronizationManager.Stop();
		}

		/// <summary>
		/// Starts the schedule delay seconds from now, when enabled and the session is online.
		/// </summary>
		internal static void Resume(int delay)
		{
			if (Enabled && TSSession.CurrentSession != null && TSSession.CurrentSession.ConnectionState == ConnectionStateEnum.Online)
				SynchronizationManager.Start(delay);
		}

		/// <summary>
		/// Server changes the engine reports are made in Outlook (SynchEventsHandler), which also
		/// settles a folder's or person's conflict by the newer one.
		/// </summary>
		internal static void RegisterForSynchEvents(SynchEvents events)
		{
			events.OnFolderAdded += new SynchFolderEvent(SynchEventsHandler.Folders_OnAdded);
			events.OnFolderModified += new SynchFoldersEvent(SynchEventsHandler.Folders_OnModified);
			events.OnFolderDeleted += new TeamServer.Client.SDK.Synchronization.SynchIdEvent(SynchEventsHandler.Folders_OnDeleted);
			events.OnItemAdded += new SynchItemEvent(SynchEventsHandler.Items_OnAdded);
			events.OnItemModified += new SynchItemEvent(SynchEventsHandler.Items_OnModified);
			events.OnItemDeleted += new TeamServer.Client.SDK.Synchronization.SynchIdEvent(SynchEventsHandler.Items_OnDeleted);
			events.OnPublicFolderAdded += new SynchFolderEvent(SynchEventsHandler.OnPublicFolderAdded);
			events.OnSharedFolderAdded += new SynchFolderEvent(SynchEventsHandler.OnSharedFolderAdded);
			events.OnSharedItemAdded += new SynchItemEvent(SynchEventsHandler.SynchronizationEvents_OnSharedItemAdded);
			events.OnSharedItemDeleted += new TeamServer.Client.SDK.Synchronization.SynchIdEvent(SynchEventsHandler.SynchronizationEvents_OnSharedItemDeleted);
			// A public folder deleted on the server goes from Outlook as a shared one does.
			events.OnPublicItemDeleted += new TeamServer.Client.SDK.Synchronization.SynchIdEvent(SynchEventsHandler.SynchronizationEvents_OnSharedItemDeleted);
			events.OnItemConflict += new ConflictEvent(SynchEventsHandler.OnItemConflict);
		}
	}
}
