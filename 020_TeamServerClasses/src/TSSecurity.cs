/*
 * Declares TSSecurity, whose only member is an empty public constructor.
 */
namespace TeamServer.Classes
{
    public class TSSecurity
    {
		public TSSecurity()
		{
		}
    }
}
