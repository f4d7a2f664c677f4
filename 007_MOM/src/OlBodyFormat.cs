/*
 * Codes body formats: 0 unspecified, then plain 1, HTML 2 and rich text 3.
 */
using System.Runtime.InteropServices;

namespace MOM
{
    [Guid("86F3C4D4-D5A8-4E6C-BE5C-AC8035DCA1A2")]
    public enum OlBodyFormat
    {
        olFormatUnspecified = 0,
        olFormatPlain = 1,
        olFormatHTML = 2,
        olFormatRichText = 3
    }
}
