/*
 * Handler matching __DocumentItem.onWrite; its ref Cancel mirrors the interface parameter.
 */
using System.Runtime.InteropServices;

namespace MOM {
    [ComVisible(false)]
    public delegate void __DocumentItem_onWriteEventHandler(
        [In, Out] ref bool Cancel);
}
