/*
 * Codes window panes from 1 to 4, so the default value 0 names no pane.
 */
using System.Runtime.InteropServices;

namespace MOM
{
    [Guid("C2A22C61-78C3-411F-88C2-FFC10F368E18")]
    public enum OlPane
    {
        olOutlookBar = 1,
        olFolderList = 2,
        olPreview = 3,
        olNavigationPane = 4
    }
}
