/*
 * Codes response handling as open 0, send 1 or prompt 2.
 */
using System.Runtime.InteropServices;

namespace MOM
{
    [Guid("9E7F511C-1190-40E3-B059-D51CCA579009")]
    public enum OlActionResponseStyle
    {
        olOpen = 0,
        olSend = 1,
        olPrompt = 2
    }
}
