/*
 * Codes three folder display modes from 0 to 2, from normal down to no navigation.
 */
using System.Runtime.InteropServices;

namespace MOM
{
    [Guid("47D1D5C5-9E56-45D0-BE3B-A24928566EE3")]
    public enum OlFolderDisplayMode
    {
        olFolderDisplayNormal = 0,
        olFolderDisplayFolderOnly = 1,
        olFolderDisplayNoNavigation = 2
    }
}
