/*
 * Codes form registries as 0, 2, 3 and 4, so the value 1 names nothing.
 */
using System.Runtime.InteropServices;

namespace MOM
{
    [Guid("E93132F2-B7A1-4008-B31A-09509E396523")]
    public enum OlFormRegistry
    {
        olDefaultRegistry = 0,
        olPersonalRegistry = 2,
        olFolderRegistry = 3,
        olOrganizationRegistry = 4
    }
}
