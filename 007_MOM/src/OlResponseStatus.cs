/*
 * Codes response states from 0 to 5. Tentative, accepted and declined share the numbers 2 to 4
 * with OlMeetingResponse.
 */
using System.Runtime.InteropServices;

namespace MOM
{
    [Guid("1B525EE8-BEBE-49D6-B74B-694D008DA365")]
    public enum OlResponseStatus
    {
        olResponseNone = 0,
        olResponseOrganized = 1,
        olResponseTentative = 2,
        olResponseAccepted = 3,
        olResponseDeclined = 4,
        olResponseNotResponded = 5
    }
}
