/*
 * Codes how original text is carried into a reply. Values 0 to 5 run consecutively, but
 * olReplyTickOriginalText jumps to 1000.
 */
using System.Runtime.InteropServices;

namespace MOM
{
    [Guid("DA350174-342C-40AB-8EE4-396B017AFEB9")]
    public enum OlActionReplyStyle
    {
        olOmitOriginalText = 0,
        olEmbedOriginalItem = 1,
        olIncludeOriginalText = 2,
        olIndentOriginalText = 3,
        olLinkOriginalItem = 4,
        olUserPreference = 5,
        olReplyTickOriginalText = 1000
    }
}
