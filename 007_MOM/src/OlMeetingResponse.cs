/*
 * Codes responses as 2, 3 and 4, the same numbers OlResponseStatus gives tentative, accepted and
 * declined.
 */
using System.Runtime.InteropServices;

namespace MOM
{
    [Guid("43ECD08A-7609-4EC4-A574-BD0F2D946CE0")]
    public enum OlMeetingResponse
    {
        olMeetingTentative = 2,
        olMeetingAccepted = 3,
        olMeetingDeclined = 4
    }
}
