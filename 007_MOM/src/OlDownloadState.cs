/*
 * Codes whether only the header (0) or the full item (1) is present.
 */
using System.Runtime.InteropServices;

namespace MOM
{
    [Guid("66DD9576-248A-44D0-A273-A70AE9A0C5FF")]
    public enum OlDownloadState
    {
        olHeaderOnly = 0,
        olFullItem = 1
    }
}
