/*
 * Codes document item kinds as 8, 9 and 10, so no member has the default value 0.
 */
using System.Runtime.InteropServices;

namespace MOM
{
    [Guid("24788C61-8B75-4C21-B700-B4B281775DEF")]
    public enum OlOfficeDocItemsType
    {
        olExcelWorkSheetItem = 8,
        olWordDocumentItem = 9,
        olPowerPointShowItem = 10
    }
}
