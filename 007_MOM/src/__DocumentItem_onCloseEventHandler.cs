/*
 * Handler matching __DocumentItem.onClose, hidden from COM; Cancel travels back by reference.
 */
using System.Runtime.InteropServices;

namespace MOM {
    [ComVisible(false)]
    public delegate void __DocumentItem_onCloseEventHandler(
        [In, Out] ref bool Cancel);
}
