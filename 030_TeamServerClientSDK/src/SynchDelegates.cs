using System;

namespace TeamServer.Client.SDK.Synchronization
{
	/// <summary>Synchronization of the item (or folder) with the given ID failed; return whether to go on.</summary>
	public delegate bool SynchFailed(int itemID, Exception ex);

	/// <summary>Saving the given item failed; return whether to go on.</summary>
	public delegate bool SynchItemFailed(TeamServer.Classes.TSItem item, Exception ex);

	/// <summary>Informs of an item (second ID) in a folder (first ID).</summary>
	public delegate void SynchIdEvent(int parentID, int itemID);

	/// <summary>Informs of a synchronization state.</summary>
	public delegate void SynchEvent();
}
