/*
 * Managed handler for __DistListItem onWrite; a Cancel change returns to the caller.
 */
using System.Runtime.InteropServices;

namespace MOM {
    [ComVisible(false)]
    public delegate void __DistListItem_onWriteEventHandler([In, Out] ref bool Cancel);
}
