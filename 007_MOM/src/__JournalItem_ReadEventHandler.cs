/*
 * Parameterless handler matching __JournalItem.Read, which is DispId 7 on that interface.
 */
using System.Runtime.InteropServices;

namespace MOM {
    [ComVisible(false)]
    public delegate void __JournalItem_ReadEventHandler();
}
