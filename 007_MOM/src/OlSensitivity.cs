/*
 * Codes sensitivity from normal 0 through personal 1 and private 2 to confidential 3.
 */
using System.Runtime.InteropServices;

namespace MOM
{
    [Guid("E94C626D-1A90-41EA-B3A3-D6DF985F2207")]
    public enum OlSensitivity
    {
        olNormal = 0,
        olPersonal = 1,
        olPrivate = 2,
        olConfidential = 3
    }
}
