/*
 * Codes close behaviour as save 0, discard 1 or prompt for save 2, and NoteItem___v0.doClose takes
 * it.
 */
using System.Runtime.InteropServices;

namespace MOM
{
    [Guid("F45F2897-0775-40E4-9205-90DEF65456D6")]
    public enum OlInspectorClose
    {
        olSave = 0,
        olDiscard = 1,
        olPromptForSave = 2
    }
}
