using shareLite;

namespace TeamServer.Client.OutlookItems.OlData
{
	/// <summary>
	/// Summary description for OdFolder.
	/// </summary>
	public class OdFolder
	{
		private Folder folder;

		/// <summary>
		/// Event Handler when Folder is resend.
		/// </summary>
		/// <param name="folder"></param>
		public delegate void FolderHandler(OdFolder folder);

		/// <summary>
		/// Holds the resend handler attached to the underlying folder, so it can be detached later.
		/// </summary>
		private OlDataEvents.ItemHandler resendEventHandler;
		
		/// <summary>
		/// Called when folder resend is complted.
		/// </summary>
		public FolderHandler ResendComplete;
		
		/// <summary>
		/// Retrieve EntryID.
		/// </summary>
		public string EntryID
		{
			get {
				return folder.EntryID;
			}
		}

		/// <summary>
		/// Retrieve Store.
		/// </summary>
		public string StoreID
		{
			get {
				return folder.StoreID;
			}
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="folder"></param>
		public OdFolder(Folder folder)
		{
			this.folder = folder;
		}
		
		/// <summary>
		/// Creates Item with ID.
		/// </summary>
		/// <param name="bin">
		/// Item Bin to be added.
		/// </param>
		/// <param name="id">
		/// ID.
		/// </param>
		/// <returns></returns>
		public OdItem CreateItem(object bin, object id)
		{
			// A new OdItem wraps each created item; the bin and id are passed through unchanged.
			return new OdItem(folder.CreateItem(bin, id));
		}
		
		private void onFolderResendComplete()
		{
			// Nothing is raised when no handler is attached, so a resend can finish without any
			// listener.
			if(ResendComplete != null) {
				ResendComplete(this);
			}
		}
	}
}
