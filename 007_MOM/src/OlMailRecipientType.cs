/*
 * Codes recipient roles: originator 0, then To 1, CC 2 and BCC 3.
 */
using System.Runtime.InteropServices;

namespace MOM
{
    [Guid("2D4A516C-9BC6-4BD6-A336-E4061C6FE74D")]
    public enum OlMailRecipientType
    {
        olOriginator = 0,
        olTo = 1,
        olCC = 2,
        olBCC = 3
    }
}
