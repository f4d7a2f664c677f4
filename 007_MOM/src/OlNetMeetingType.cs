/*
 * Codes three online meeting kinds as consecutive integers from 0 to 2.
 */
using System.Runtime.InteropServices;

namespace MOM
{
    [Guid("B0294415-ED8D-4ABF-8949-652FF870DD02")]
    public enum OlNetMeetingType
    {
        olNetMeeting = 0,
        olNetShow = 1,
        olExchangeConferencing = 2
    }
}
