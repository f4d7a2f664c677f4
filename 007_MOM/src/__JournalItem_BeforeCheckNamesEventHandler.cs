/*
 * Handler matching __JournalItem.BeforeCheckNames; Cancel is returned through its ref parameter.
 */
using System.Runtime.InteropServices;

namespace MOM {
    [ComVisible(false)]
    public delegate void __JournalItem_BeforeCheckNamesEventHandler(
        [In, Out] ref bool Cancel);
}
