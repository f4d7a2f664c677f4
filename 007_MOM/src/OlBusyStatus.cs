/*
 * Codes busy states from free 0 through tentative and busy to out-of-office 3.
 */
using System.Runtime.InteropServices;

namespace MOM
{
    [Guid("138BFAD8-D479-4746-83DC-279828A61ED4")]
    public enum OlBusyStatus
    {
        olFree = 0,
        olTentative = 1,
        olBusy = 2,
        olOutOfOffice = 3
    }
}
