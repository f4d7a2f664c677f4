/*
 * Declares the callback signatures used during synchronization: per-folder progress counts, old
 * and new folder or item pairs with a DataSet of changes, single items or folders, cancellation
 * and an ID change.
 */
using System.Data;

namespace TeamServer.Client.SDK
{
	public delegate void SynchProgressEvent(int folderID, int Count, int Total);
	public delegate void SynchFoldersEvent(TSFolder folderOld, TSFolder folderNew);
	public delegate void SynchItemEvent(TSItem item);
	public delegate void SynchFolderEvent(TSFolder folder);
	public delegate void SynchItemsEvent(TSGenericObject itemOld, TSGenericObject itemNew, DataSet changes);
	public delegate void SynchCancelledEvent();
	public delegate void IDModifiedEvent(int oldID, int newID);
}
