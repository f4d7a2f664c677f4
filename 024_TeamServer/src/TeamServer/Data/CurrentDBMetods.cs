/*
 * Declares an empty class with only a public parameterless constructor.
 */
namespace TeamServer.Data
{
    public class CurrentDBMetods
    {
        public CurrentDBMetods()
        {
        }
    }
}
