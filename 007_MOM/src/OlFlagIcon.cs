/*
 * Codes flag icons: 0 means no icon, and 1 to 6 pick purple, orange, green, yellow, blue or red.
 */
using System.Runtime.InteropServices;

namespace MOM
{
    [Guid("F4A0C2CF-EFDC-448B-878A-EB4BC21C43CC")]
    public enum OlFlagIcon
    {
        olNoFlagIcon = 0,
        olPurpleFlagIcon = 1,
        olOrangeFlagIcon = 2,
        olGreenFlagIcon = 3,
        olYellowFlagIcon = 4,
        olBlueFlagIcon = 5,
        olRedFlagIcon = 6
    }
}
