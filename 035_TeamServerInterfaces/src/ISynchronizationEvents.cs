namespace TeamServer.Interfaces
{
	/// <summary>
	/// Defines events to pass to Synchronization module while synchronizing items.
	/// </summary>
	public interface ISynchronizationEvents
	{
		/// <summary>
		/// Callbacks fired per item during a run; each names one outcome.
		/// </summary>
		void OnItemSynchFailed();

		void OnItemModifyFailed();
		void OnItemModified();
		/// <summary>
		/// Raised when client and server both changed an item.
		/// </summary>
		void OnItemConflict();

		void OnItemLockFailed();

		void OnItemDeleteFailed();
		void OnItemDeleted();

		void OnItemAdded();
		void OnItemSaveFailed();
		
		void OnAccessDenied();

		void OnSynchronizationComplete();
		/// <summary>
		/// Ends the run without OnSynchronizationComplete.
		/// </summary>
		void OnConnectionFailed();
	}
}
