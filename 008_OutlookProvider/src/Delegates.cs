/*
 * Declares enums with fixed numeric values and the event-handler delegate types used in the
 * OutlookProvider namespace.
 */
using System;

namespace OutlookProvider
{
    public enum OlActionCopyLike
    {
        olReply = 0,
        olReplyAll = 1,
        olForward = 2,
        olReplyFolder = 3,
        olRespond = 4,
    }
    public enum OlActionReplyStyle
    {
        olOmitOriginalText = 0,
        olEmbedOriginalItem = 1,
        olIncludeOriginalText = 2,
        olIndentOriginalText = 3,
        olLinkOriginalItem = 4,
        olUserPreference = 5,
        olReplyTickOriginalText = 1000,
    }
    public enum OlActionResponseStyle
    {
        olOpen = 0,
        olSend = 1,
        olPrompt = 2,
    }
	/// <summary>
	/// Folder add and change handlers receive the affected MAPIFolder, while the remove handler
	/// below receives no argument.
	/// </summary>
	public delegate void FoldersEvents_FolderAddEventHandler(MAPIFolder Folder);
	public delegate void FoldersEvents_FolderChangeEventHandler(MAPIFolder Folder);
	public delegate void FoldersEvents_FolderRemoveEventHandler();
	/// <summary>
	/// Item add handlers get the item as a plain System.Object, so subscribers must cast it.
	/// </summary>
	public delegate void ItemsEvents_ItemAddEventHandler(System.Object item);
}
