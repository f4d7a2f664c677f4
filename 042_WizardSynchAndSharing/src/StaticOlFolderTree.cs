/*
 * Holds the folder tree and users pane that the wizard's pages share through static fields, along
 * with the message strings those pages show. InitializeTree drops any existing tree by releasing
 * its MAPI folders, then builds a new tree with checkboxes, fills its nodes and checks the default
 * folders. Pages read TreeView after that, so InitializeTree must run before them. The two release
 * methods check for null and leave their field null, so calling them twice, or before any setup,
 * does nothing more.
 */
using TalleLix.SDK;
using TalleLix.User;

namespace WizardSynchAndSharing
{
	/// <summary>
	/// Summary description for StaticOlFolderTree.
	/// </summary>

	public class StaticOlFolderTree
	{
		public const string WizardName					= "Synchronization and Sharing Wizard";
		public const string SimplePermissions			= "You can set same permissions for all users";
		public const string CustomPermissions			= "Define permissions for each user. If you do not specify permission, user will get \"Read\" permission";
		public const string NoUsersSelected 			= "No users have been selected.         \r\nThe selected folder(s) will not be shared.   \r\nDo you want to continue?";
		public const string NoUsersWithEmail 			= "No users with a specified e-mail address have been selected.   \r\nThe selected folder(s) will not be shared.   \r\nDo you want to continue?";
		public const string CloseWizard					= "Click \"&Close\" to exit the Wizard.";

		public const string WRN_NoConnection				= "Cannot establish connection to the server. \r\nPlease check your connection and try again";
		public const string WRN_TRIAL_TURNOFFFILTER			= "While using trial version you can not change this filter setting.\r\nPlease purchase full version to use this feature.";
		/// <summary>
		/// The {0} placeholder receives the trial day limit through string.Format when a combo box
		/// selection is rolled back.
		/// </summary>
		public const string WRN_TRIAL_FILTERMAXDAYS			= "While using trial version you can not set more than {0} days term\r\nfor first synchronization filters";

		/// <summary>
		/// Shared by every page that reads or walks the folder tree; null until InitializeTree runs
		/// and null again after ReleaseMapiFoldersInTree.
		/// </summary>
		public static OlFolderTree TreeView		= null;
		public static TalleLixUsersPane UsersPane = null;

		#region public static void InitializeTree ()
		/// <summary>
		/// Calling this again replaces the tree with a new one, so any folder checks made in the
		/// old tree are lost.
		/// </summary>
		public static void InitializeTree ()
		{
			//----------------------------------------------------
			ReleaseMapiFoldersInTree();
			TreeView = null;
			
			//----------------------------------------------------
			TreeView = new OlFolderTree();
			TreeView.ShowCh_boxes = true;
			TreeView.FillTreeNodes();
			TreeView.CheckDefaultFolders();
		}
		#endregion

		#region public static void ReleaseMapiFoldersInTree ()
		public static void ReleaseMapiFoldersInTree ()
		{
			//-------------------------------------------------------
			if (TreeView !=null)
				TreeView.ReleaseMapiFolders();
			//-------------------------------------------------------
			TreeView = null;
		}
		#endregion

		#region public static void ReleaseMapiFoldersInUsersPane ()
		/// <summary>
		/// Same pattern for the users pane: its Outlook contacts are released before the reference
		/// is dropped.
		/// </summary>
		public static void ReleaseMapiFoldersInUsersPane ()
		{
			//-------------------------------------------------------
			if (StaticOlFolderTree.UsersPane !=null)
				StaticOlFolderTree.UsersPane.releaseOutlookContacts();
			//-------------------------------------------------------
			UsersPane = null;
		}
		#endregion
	}
}
