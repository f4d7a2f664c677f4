/*
 * Codes permission levels: unrestricted 0, do-not-forward 1 and permission template 2.
 */
using System.Runtime.InteropServices;

namespace MOM
{
    [Guid("FB5BA874-F1D6-45BF-BBEE-1DF859073A50")]
    public enum OlPermission
    {
        olUnrestricted = 0,
        olDoNotForward = 1,
        olPermissionTemplate = 2
    }
}
