/*
 * Codes the permission service as unknown 0, Windows 1 or olPassport 2.
 */
using System.Runtime.InteropServices;

namespace MOM
{
    [Guid("77465150-C64A-4645-9D61-807C040DF303")]
    public enum OlPermissionService
    {
        olUnknown = 0,
        olWindows = 1,
        olPassport = 2
    }
}
