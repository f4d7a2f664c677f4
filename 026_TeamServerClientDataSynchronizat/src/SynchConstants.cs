namespace TeamServer.Client.DataSynchronization
{
	/// <summary>
	/// Values are explicit numbers, so they must not be renumbered if stored or sent elsewhere.
	/// </summary>
	public enum SynchronizationStateEnum{No=0,Cancelled=1,Failed=2,Running=3,Stopped=4,Succeeded=5} 
	/// <summary>
	/// Defines the possible type of transfer: Server to Client (when one updates the Client database)
	/// or client to server. 
	/// </summary>
	public enum TransferType{ServerClient=1,ClientServer=2}

	/// <summary>
	/// tsReferences.ReferenceType of conflict and duplicate links, which are also the parents the
	/// local copies are kept under: the Conflicts and Duplicates folders (ConflictAdapter).
	/// </summary>
	public enum TSReferenceTypes{CONFLICT=TeamServer.DataAdapters.ConflictAdapter.ConflictsFolderID,DUPLICATE=TeamServer.DataAdapters.ConflictAdapter.DuplicateFolderID}

	/// <summary>
	/// tsUpdatedItems.Status the updater gives an item in conflict, one saved beside its duplicate,
	/// and an item whose download failed (an error marker).
	/// </summary>
	public enum TSStatus{Conflicted=(int)TeamServer.Configuration.UpdatedItemStatus.Conflict,Resolved=(int)TeamServer.Configuration.UpdatedItemStatus.Duplicate,Failed=(int)TeamServer.Configuration.ItemActionsEnums.Failed}
	
	
	/// <summary>
	/// Column names used to read and write synchronization state; renaming one breaks any data
	/// stored under the old name.
	/// </summary>
	internal static class  SynchFields
	{
		public const string FolderID="ItemID";
		public const string ParentID="ParentID";
		public const string AccessMask="AccessMask";
		public const string LastDeletedChild="LastDeleted";
		public const string LastNewChild="LastNew";
		public const string LastStopSynchChild="LastStop";
		public const string LastModifiedChild="LastChanged";
		public const string TotalChildrenCount="TotalChildrenCount";
		public const string NegativeChildrenCount="NegativeChildrenCount";
        public const string LastSynchronizedSC = "SynchDateSC";
		public const string LastSynchronizedCS = "SynchDateCS";
		public const string LastSynchronizedFolders="SynchFolderSC";
		public const string DownloadErrors="ItemsWithErrorMarkerCount";
		public const string NeedSynchSC = "SCNeeded";
		public const string NeedSynchCS = "CSNeeded";
		public const string Skip="Skip";
	}

}
