using TeamServer.Interfaces;
using TeamServer.Configuration;
using TeamServer.Classes.Factory;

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
