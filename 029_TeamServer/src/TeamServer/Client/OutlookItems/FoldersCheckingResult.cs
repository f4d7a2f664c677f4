using OutShare.OlItems.Common;
using TeamServer.Client.SDK;

namespace TeamServer.Client.OutlookItems
{
	public enum FoldersCheckingResult
	{
		/// <summary>
		/// Values are explicit, so reordering members never changes their numbers.
		/// </summary>
		Validated = 0,
		NotValidated = 1,
		AllFailed = 2,
		HasErrors = 3,
		// Name the Synchronizer (017) uses
		Failed = AllFailed
	}
}
