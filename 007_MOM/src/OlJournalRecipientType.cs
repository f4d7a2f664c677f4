/*
 * Holds one code, olAssociatedContact 1, so the default value 0 names nothing.
 */
using System.Runtime.InteropServices;

namespace MOM
{
    [Guid("0F101C7F-B538-450B-8F3F-85A2DFFDF61E")]
    public enum OlJournalRecipientType
    {
        olAssociatedContact = 1
    }
}
