/*
 * Codes editor kinds from 1 to 4, so the default value 0 names no member.
 */
using System.Runtime.InteropServices;

namespace MOM
{
    [Guid("ED1316F2-9DC3-477C-A578-90ECEAB2625F")]
    public enum OlEditorType
    {
        olEditorText = 1,
        olEditorHTML = 2,
        olEditorRTF = 3,
        olEditorWord = 4
    }
}
