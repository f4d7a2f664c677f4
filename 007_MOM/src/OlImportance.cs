/*
 * Codes importance as low 0, normal 1 and high 2, so the default value means low.
 */
using System.Runtime.InteropServices;

namespace MOM
{
    [Guid("FE0207D5-B0A6-4413-A495-88F5423AD83E")]
    public enum OlImportance
    {
        olImportanceLow = 0,
        olImportanceNormal = 1,
        olImportanceHigh = 2
    }
}
