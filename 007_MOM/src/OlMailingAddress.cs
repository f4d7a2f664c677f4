/*
 * Codes the chosen mailing address: none 0, then home 1, business 2 and other 3.
 */
using System.Runtime.InteropServices;

namespace MOM
{
    [Guid("564EE1B1-8028-4BAB-8E4D-11FB7D7D483F")]
    public enum OlMailingAddress
    {
        olNone = 0,
        olHome = 1,
        olBusiness = 2,
        olOther = 3
    }
}
