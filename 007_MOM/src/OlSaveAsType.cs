/*
 * Codes ten save formats as consecutive integers from 0 to 9, with olMSG 3 and olMSGUnicode 9 as
 * separate entries.
 */
using System.Runtime.InteropServices;

namespace MOM
{
    [Guid("AC989CDD-9892-44EA-BE16-0E049CDB69D1")]
    public enum OlSaveAsType
    {
        olTXT = 0,
        olRTF = 1,
        olTemplate = 2,
        olMSG = 3,
        olDoc = 4,
        olHTML = 5,
        olVCard = 6,
        olVCal = 7,
        olICal = 8,
        olMSGUnicode = 9
    }
}
