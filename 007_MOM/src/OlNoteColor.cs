/*
 * Codes note colours from blue 0 to white 4, so the default value is blue. NoteItem___v0.Color
 * reads and writes it.
 */
using System.Runtime.InteropServices;

namespace MOM
{
    [Guid("FA3649F3-8284-4DC2-9ABE-820BBCB1B113")]
    public enum OlNoteColor
    {
        olBlue = 0,
        olGreen = 1,
        olPink = 2,
        olYellow = 3,
        olWhite = 4
    }
}
