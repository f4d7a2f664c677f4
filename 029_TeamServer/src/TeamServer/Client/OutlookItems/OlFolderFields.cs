using OutShare.OlItems.Common;

namespace TeamServer.Client.OutlookItems
{
	public struct OlFolderFields
	{
		/// <summary>
		/// Each aliased name is "C." plus the matching bare column name below, for queries aliasing
		/// the table as C; keep both in step.
		/// </summary>
		public const string AliasDotEntryID = "C.OlEntryID";
		public const string AliasDotStoreID = "C.OlStoreID";
		public const string AliasDotSynchOn = "C.SynchOn";
		public const string AliasDotResendCondition = "C.ResendCondition";

		public const string EntryID = "OlEntryID";
		public const string StoreID = "OlStoreID";
		public const string SynchOn = "SynchOn";
		public const string ResendCondition = "ResendCondition";
	}
}
