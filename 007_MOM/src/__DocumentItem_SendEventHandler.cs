/*
 * Handler matching __DocumentItem.Send; Cancel is in-out, so its value returns.
 */
using System.Runtime.InteropServices;

namespace MOM {
    [ComVisible(false)]
    public delegate void __DocumentItem_SendEventHandler(
        [In, Out] ref bool Cancel);
}
