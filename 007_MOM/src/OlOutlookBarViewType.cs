/*
 * Codes bar icon size as large 0, which is also the default, or small 1.
 */
using System.Runtime.InteropServices;

namespace MOM
{
    [Guid("21F7AA62-E8B4-4601-B383-9C2EEA8294D9")]
    public enum OlOutlookBarViewType
    {
        olLargeIcon = 0,
        olSmallIcon = 1
    }
}
