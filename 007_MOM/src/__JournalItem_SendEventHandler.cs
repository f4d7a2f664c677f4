/*
 * Handler matching __JournalItem.Send; setting Cancel changes the value the caller sees.
 */
using System.Runtime.InteropServices;

namespace MOM {
    [ComVisible(false)]
    public delegate void __JournalItem_SendEventHandler(
        [In, Out] ref bool Cancel);
}
