namespace TalleLix.User
{
	/// <summary>
	/// Localized string values
	/// </summary>
	public abstract class ResourceStrings
	{
		#region Constructor
		
		/// <summary>
		/// The protected constructor and the abstract modifier keep this class from being created
		/// from outside. Its values are static fields copied from IconResources once, when the type
		/// initializes. They are not read-only, so a later assignment replaces the text for every
		/// caller. The formatted messages expect one argument for {0}.
		/// </summary>
		protected ResourceStrings()
		{
		}
		#endregion
	#region Publics
		/// <summary>
		/// 'Could not add users sharing to this e-mail message. A com exception occurred.
		/// The server returned the following HRESULT: {0}'
		/// </summary>
		public static string IDD_ERR_SETPERMISSIONS = IconResources.IDD_ERR_SETPERMISSIONS;
		/// <summary>
		/// 'The requested operation failed because of a socket exception.
		/// Check your internet connection and microsoft outlook settings.'
		/// </summary>
		public static string IDD_ERR_SOCKETEXCEPTION  = IconResources.IDD_ERR_SOCKETEXCEPTION;
		/// <summary>
		/// 'Could not find a TeamPlace contact matching the email address '{0}'. Sharing user will not be added for this contact'
		/// </summary>
		public static string IDD_SHARINGPANE_ERRCONTACT  = IconResources.IDD_SHARINGPANE_ERRCONTACT;
		/// <summary>
		/// '{0} will be ignored for sharing with TeamPlace because there is no associated valid e-mail address in this contact'
		/// </summary>
		public static string IDD_SHARINGPANE_NOEMAIL  = IconResources.IDD_SHARINGPANE_NOEMAIL;
		/// <summary>
		/// 'TeamPlace for Outlook'
		/// </summary>
		public static string IDD_WRN_CAPTION = IconResources.IDD_WRN_CAPTION;
		/// <summary>
		/// 'Are you sure you want to remove the selected user from the sharing list?'
		/// </summary>
		public static string IDD_WRN_REMOVEUSER  = IconResources.IDD_WRN_REMOVEUSER;
		/// <summary>
		/// 'Are you sure you want to remove the selected users from the sharing list?'
		/// </summary>
		public static string IDD_WRN_REMOVEUSERS  = IconResources.IDD_WRN_REMOVEUSERS;
		/// <summary>
		/// 'Sharing is not available because, sharing user could not be loaded for TeamPlace contact links.
		/// Do you want to over-ride this warning?'
		/// </summary>
		public static string IDD_WRN_USERLOAD  =  IconResources.IDD_WRN_USERLOAD;
	#endregion
	}
}
