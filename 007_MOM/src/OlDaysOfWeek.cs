/*
 * Gives each weekday its own bit so days combine by OR, for example Monday 2 | Friday 32 = 34.
 * There is no Flags attribute, so ToString prints that 34 as a number.
 */
using System.Runtime.InteropServices;

namespace MOM
{
    [Guid("E65FC5C3-7C2F-48AF-B8CF-789C7A243A94")]
    public enum OlDaysOfWeek
    {
        olSunday = 1,
        olMonday = 2,
        olTuesday = 4,
        olWednesday = 8,
        olThursday = 16,
        olFriday = 32,
        olSaturday = 64
    }
}
