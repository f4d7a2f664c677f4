/*
 * Handler matching __DocumentItem.BeforeCheckNames; Cancel set here returns to the source.
 */
using System.Runtime.InteropServices;

namespace MOM {
    [ComVisible(false)]
    public delegate void __DocumentItem_BeforeCheckNamesEventHandler(
        [In, Out] ref bool Cancel);
}
