/*
 * Codes remote marks from 0 to 4: none, unmarked, and marked for download, copy or delete.
 * NoteItem___v0.MarkForDownload reads and writes it.
 */
using System.Runtime.InteropServices;

namespace MOM
{
    [Guid("8D84CA44-46A1-4485-BAFA-FF2EACB84A44")]
    public enum OlRemoteStatus
    {
        olRemoteStatusNone = 0,
        olUnMarked = 1,
        olMarkedForDownload = 2,
        olMarkedForCopy = 3,
        olMarkedForDelete = 4
    }
}
