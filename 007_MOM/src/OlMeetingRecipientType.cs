/*
 * Codes meeting recipient roles: organizer 0, required 1, optional 2 and resource 3.
 */
using System.Runtime.InteropServices;

namespace MOM
{
    [Guid("55EE5AA6-60E0-42FC-A0AE-10BC6D764F82")]
    public enum OlMeetingRecipientType
    {
        olOrganizer = 0,
        olRequired = 1,
        olOptional = 2,
        olResource = 3
    }
}
