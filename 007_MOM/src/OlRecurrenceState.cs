/*
 * Codes an appointment's recurrence role: not recurring 0, then master 1, occurrence 2 and
 * exception 3.
 */
using System.Runtime.InteropServices;

namespace MOM
{
    [Guid("7425198A-D3A1-48CA-BD57-D1E969EE0178")]
    public enum OlRecurrenceState
    {
        olApptNotRecurring = 0,
        olApptMaster = 1,
        olApptOccurrence = 2,
        olApptException = 3
    }
}
