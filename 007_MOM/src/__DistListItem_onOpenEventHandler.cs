/*
 * Managed handler for __DistListItem onOpen; Cancel is passed back by reference.
 */
using System.Runtime.InteropServices;

namespace MOM {
    [ComVisible(false)]
    public delegate void __DistListItem_onOpenEventHandler([In, Out] ref bool Cancel);
}
