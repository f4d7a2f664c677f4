/*
 * Codes flag state as none 0, complete 1 or marked 2.
 */
using System.Runtime.InteropServices;

namespace MOM
{
    [Guid("314C3F77-E52D-4858-9B69-1639477BF9F4")]
    public enum OlFlagStatus
    {
        olNoFlag = 0,
        olFlagComplete = 1,
        olFlagMarked = 2
    }
}
