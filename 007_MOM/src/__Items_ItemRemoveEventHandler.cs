/*
 * Parameterless handler matching __Items.ItemRemove; no removed item is passed to it.
 */
using System.Runtime.InteropServices;

namespace MOM {
    [ComVisible(false)]
    public delegate void __Items_ItemRemoveEventHandler();
}
