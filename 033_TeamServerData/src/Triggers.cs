/*
 * Maps a table number to its trigger; GetTrigger always returns null.
 */
namespace TeamServer.Data
{
    public class Triggers
    {
        public static ITrigger GetTrigger(int Table)
        {
            return null;
        }
    }
}
