/*
 * Codes seven display types as consecutive integers, from olUser 0 to olRemoteUser 6.
 */
using System.Runtime.InteropServices;

namespace MOM
{
    [Guid("20CE717D-5C64-4288-8357-69FFAEF0AAF1")]
    public enum OlDisplayType
    {
        olUser = 0,
        olDistList = 1,
        olForum = 2,
        olAgent = 3,
        olOrganization = 4,
        olPrivateDistList = 5,
        olRemoteUser = 6
    }
}
