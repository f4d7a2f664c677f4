/*
 * Declares an empty class with only a parameterless constructor.
 */
namespace TeamServer.Data {
	public class CurrentDBMetods	{
		public CurrentDBMetods()
		{
		}
	}
}
