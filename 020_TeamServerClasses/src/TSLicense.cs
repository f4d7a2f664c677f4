/*
 * Empty placeholder class with only a default constructor.
 */
namespace TeamServer.Classes
{
	public class TSLicense
	{
		public TSLicense()
		{
		}
	}
}
