/*
 * Codes meeting state as 0, 1, 3 and 5, so the values 2 and 4 name nothing.
 */
using System.Runtime.InteropServices;

namespace MOM
{
    [Guid("09A43925-E630-4A8F-8C84-D694458E2356")]
    public enum OlMeetingStatus
    {
        olNonMeeting = 0,
        olMeeting = 1,
        olMeetingReceived = 3,
        olMeetingCanceled = 5
    }
}
