/*
 * Codes recurrence patterns 0 to 3, then 5 and 6 for the yearly forms, so the value 4 names
 * nothing.
 */
using System.Runtime.InteropServices;

namespace MOM
{
    [Guid("3FA3323D-826C-4752-BFAC-BC0E1DB90D08")]
    public enum OlRecurrenceType
    {
        olRecursDaily = 0,
        olRecursWeekly = 1,
        olRecursMonthly = 2,
        olRecursMonthNth = 3,
        olRecursYearly = 5,
        olRecursYearNth = 6
    }
}
