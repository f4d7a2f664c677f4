/*
 * Turns a folder type into an image index by casting its enum value, except for two proxy shortcut
 * types, which map to -1.
 */
using OutShare.OlItems.Common;

namespace TalleLix.Images
{
    public static class TSIcons
    {
        public static int GetOlIconIndex(OlFolderType type)
        {
            switch (type)
            {
                case OlFolderType.ProxyCalendarShortCut:
                    return -1;
                case OlFolderType.ProxyContactsShortCut:
                    return -1;
                // Any other value, including undefined ones, comes back as its integer value
                // unchanged.
                default:
                    return (int)type;
            }
        }
    }
}
