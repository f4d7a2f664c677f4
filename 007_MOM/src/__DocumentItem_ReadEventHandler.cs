/*
 * Parameterless handler matching __DocumentItem.Read, which passes no arguments at all.
 */
using System.Runtime.InteropServices;

namespace MOM {
    [ComVisible(false)]
    public delegate void __DocumentItem_ReadEventHandler();
}
