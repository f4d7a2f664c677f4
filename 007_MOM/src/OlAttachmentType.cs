/*
 * Codes attachment kinds as 1, 4, 5 and 6, so the default value 0 names no member.
 */
using System.Runtime.InteropServices;

namespace MOM
{
    [Guid("A90F282E-2B27-4135-8764-8CED720FF247")]
    public enum OlAttachmentType
    {
        olByValue = 1,
        olByReference = 4,
        olEmbeddedItem = 5,
        olOLE = 6
    }
}
