using System.Resources;

namespace TeamServer.Utils
{
	/// <summary>
	/// Summary description for TSResourceManager.
	/// </summary>
	public static class TSResourceManager
	{
        /// <summary>
        /// Returns string resource by specified string id
        /// </summary>
        /// <param name="id">Resource string id</param>
        /// <returns></returns>
        public static string GetStringResource(string id)
        {
            // Passing no culture, the lookup uses the current UI culture unless
            // TSResources.Culture is set; an unknown id returns null rather than throwing.
            return TSResources.ResourceManager.GetString(id);			
        }
	}
}
