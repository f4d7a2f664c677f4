/*
 * Codes where an action appears: nowhere 0, menu 1, or menu and toolbar 2.
 */
using System.Runtime.InteropServices;

namespace MOM
{
    [Guid("5742672B-8AE3-4F10-9B50-780BED6AC404")]
    public enum OlActionShowOn
    {
        olDontShow = 0,
        olMenu = 1,
        olMenuAndToolbar = 2
    }
}
