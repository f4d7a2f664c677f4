/*
 * Gives five reply and forward style actions fixed COM-tagged integer codes from 0 to 4.
 */
using System.Runtime.InteropServices;

namespace MOM
{
    [Guid("2EA849C0-C68C-4375-93D1-CE88CE256AAC")]
    public enum OlActionCopyLike
    {
        olReply = 0,
        olReplyAll = 1,
        olForward = 2,
        olReplyFolder = 3,
        olRespond = 4
    }
}
