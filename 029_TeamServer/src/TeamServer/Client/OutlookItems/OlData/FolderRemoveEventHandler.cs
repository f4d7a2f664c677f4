
namespace TeamServer.Client.OutlookItems.OlData
{
    /// <summary>
    /// This class allows folder remove event
    /// to be called from another thread
    /// because of Outlook's limitation to execute events
    /// only from main thread
    /// </summary>
    public class FolderRemoveEventHandler
    {
        public string parentEntryID;
        public string parentStoreID;

        /// <summary>
        /// Captures the parent identifiers so the folder-remove notification can be raised later on
        /// another thread.
        /// </summary>
        public FolderRemoveEventHandler(string parentEntryID, string parentStoreID)
        {
            this.parentEntryID = parentEntryID;
            this.parentStoreID = parentStoreID;
        }

        /// <summary>
        /// Attaches this thread to the session before forwarding. The forwarding call attaches it
        /// again itself.
        /// </summary>
        public void Folders_FolderRemove()
        {
            SDK.TSSession.CurrentSession.AttachThreadToSession();
            OlDataEvents.Folders_FolderRemove(parentEntryID, parentStoreID);
        }
    }
}
