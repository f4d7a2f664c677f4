/*
 * Exposes eight string fields, each copied once from the same-named IconResources member when the
 * class is first used. The class is abstract, so it cannot be instantiated directly and is read
 * through its static fields.
 */
namespace TalleLix.User
{
	public abstract class ResourceStrings
	{
		public static string IDD_ERR_SETPERMISSIONS = IconResources.IDD_ERR_SETPERMISSIONS;
		public static string IDD_ERR_SOCKETEXCEPTION = IconResources.IDD_ERR_SOCKETEXCEPTION;
		public static string IDD_SHARINGPANE_ERRCONTACT = IconResources.IDD_SHARINGPANE_ERRCONTACT;
		public static string IDD_SHARINGPANE_NOEMAIL = IconResources.IDD_SHARINGPANE_NOEMAIL;
		public static string IDD_WRN_CAPTION = IconResources.IDD_WRN_CAPTION;
		public static string IDD_WRN_REMOVEUSER = IconResources.IDD_WRN_REMOVEUSER;
		public static string IDD_WRN_REMOVEUSERS = IconResources.IDD_WRN_REMOVEUSERS;
		public static string IDD_WRN_USERLOAD = IconResources.IDD_WRN_USERLOAD;
	}
}
