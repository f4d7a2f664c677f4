/*
 * Parameterless handler matching __Folders.FolderRemove, which passes no folder reference.
 */
using System.Runtime.InteropServices;

namespace MOM {
    [ComVisible(false)]
    public delegate void __Folders_FolderRemoveEventHandler();
}
