/*
 * Handler matching __DocumentItem.onOpen; ComVisible(false) keeps it out of COM exports.
 */
using System.Runtime.InteropServices;

namespace MOM {
    [ComVisible(false)]
    public delegate void __DocumentItem_onOpenEventHandler(
        [In, Out] ref bool Cancel);
}
