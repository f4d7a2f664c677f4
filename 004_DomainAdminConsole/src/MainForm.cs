/*
 * Holds the main admin-console window's state: the Windows Forms controls, menus, context menus
 * and toolbars as fields, three static server-object fields shared by the class, string constants
 * used as image keys, four static image lists, three tree-node references, selection and operation
 * fields, a history object and a start action. MainForm is a Form that also implements IReconnect.
 * Because it is declared partial, the compiler merges these fields with any other declaration of
 * MainForm into one class. Dispose releases the components container before the base form runs its
 * own cleanup.
 */
using System.ComponentModel;
using System.Windows.Forms;

using TalleLix.User;
using TeamServer.Interfaces;
using TeamServer.Logger;
using TeamServer.Licensing;
using TeamServer.Client.SDK;
using OutShare.OlItems.Common;
using TalleLix.Common;
using AccessControl;
using SetWebAcc;
using TeamServer.Classes.Factory;

namespace DomainAdminConsole {
	public partial class MainForm : Form, IReconnect {
		/// <summary>
		/// Container for non-control components tied to the form's lifetime; Dispose checks it for
		/// null, so the form still disposes if it was never created.
		/// </summary>
		private IContainer components;
		private StatusStrip statusStrip1;
		/// <summary>
		/// Outer split container of the window; sc_departments and sc_global further down are
		/// separate split containers.
		/// </summary>
		private SplitContainer sc_main;
		private MenuStrip menuStrip1;
		private ToolStripMenuItem fileToolStripMenuItem1;
		private ToolStripMenuItem editDepartmentToolStripMenuItem1;
		private ToolStripMenuItem viewToolStripMenuItem;
		private ToolStripMenuItem toolsToolStripMenuItem;
		private ToolStripMenuItem helpToolStripMenuItem;
		/// <summary>
		/// Sign-in and sign-out menu items; the toolbar has matching tsb_signIn and tsb_signOut
		/// buttons, so enabling or hiding one does not affect the other.
		/// </summary>
		private ToolStripMenuItem signInToolStripMenuItem;
		private ToolStripMenuItem signOutToolStripMenuItem;
		private ToolStripSeparator toolStripSeparator1;
		private ToolStripMenuItem exitToolStripMenuItem;
		private ToolStripMenuItem editDataFolderToolStripMenuItem;
		private ToolStripMenuItem newDepartmentToolStripMenuItem;
		private ToolStripMenuItem renameDepartmentToolStripMenuItem;
		private ToolStripMenuItem deleteDepartmentToolStripMenuItem;
		private ToolStripMenuItem addUserToolStripMenuItem;
		private ToolStripMenuItem propertiesDepartmentToolStripMenuItem;
		private ToolStripMenuItem addUserNewToolStripMenuItem;
		private ToolStripMenuItem addUserExistingToolStripMenuItem;
		private ToolStripMenuItem newFolderToolStripMenuItem;
		private ToolStripMenuItem cutDataToolStripMenuItem;
		private ToolStripMenuItem copyDataToolStripMenuItem;
		private ToolStripMenuItem pasteDataToolStripMenuItem;
		private ToolStripMenuItem copyDataToFolderToolStripMenuItem;
		private ToolStripMenuItem moveDataToFolderToolStripMenuItem;
		private ToolStripMenuItem renameDataToolStripMenuItem;
		private ToolStripMenuItem deleteDataToolStripMenuItem;
		private ToolStripMenuItem permissionsToolStripMenuItem;
		private ToolStripMenuItem companyDetailsToolStripMenuItem;
		private ToolStripMenuItem billingInfoToolStripMenuItem;
		private ToolStripMenuItem formatColumnsToolStripMenuItem;
		private ToolStripMenuItem refreshToolStripMenuItem;
		//----------------------------------------------------------------------------
		private TreeView tv_main;
		private ToolStripStatusLabel toolStripStatusLabel1;
		/// <summary>
		/// Two list views sit side by side in these fields, lv_users for users and lv_departments
		/// for departments, inside the panels p_users and p_mainRight.
		/// </summary>
		private ListView lv_users;
		private Label l_users_title;
		private Panel p_users;
		private Panel p_mainRight;
		private ListView lv_departments;
		private Button b_users_delete;
		private Button b_users_remove;
		private Button b_users_add;
		private SplitContainer sc_departments;
		/// <summary>
		/// Combo box of user groups kept next to the user list buttons.
		/// </summary>
		private ComboBox cb_userGroups;
		private ColumnHeader columnHeader1;
		private ColumnHeader columnHeader2;
		private ColumnHeader columnHeader3;
		private ColumnHeader columnHeader4;
		/// <summary>
		/// Data panel with its own list view; p_licenses below is a separate panel.
		/// </summary>
		private Panel p_data;
		private ListView lv_data;
		private ColumnHeader columnHeader5;
		private Panel p_licenses;
		private ColumnHeader columnHeader6;
		/// <summary>
		/// Context menu for the domain node; the items named tsmi_domain_ follow it, with
		/// tsmi_domain_renameDepartment and tsmi_domain_newUserGroup declared further down.
		/// </summary>
		private ContextMenuStrip cms_domain;
		private ToolStripMenuItem tsmi_domain_new;
		private ToolStripMenuItem tsmi_domain_companyDetails;
		private ToolStripMenuItem tsmi_domain_viewDepartment;
		private ToolStripMenuItem tsmi_domain_deleteDepartment;
		//----------------------------------------------------------------------------
		//define menu for user actions
		private ContextMenuStrip cms_user;
		private ToolStripMenuItem tsmi_user_openToolStripMenuItem;
		private ToolStripMenuItem tsmi_user_disableUser;
		private ToolStripMenuItem tsmi_user_showLicenseAssign;
		private ToolStripMenuItem tsmi_user_removeFromDepartment;
		private ToolStripMenuItem tsmi_user_resetPassword;
		private ToolStripMenuItem tsmi_user_viewPermissions;
		private ToolStripMenuItem tsmi_user_deleteUser;
		/// <summary>
		/// Enable and disable each have their own menu item rather than one toggle.
		/// </summary>
		private ToolStripMenuItem tsmi_user_enableUser;
		//----------------------------------------------------------------------------
		private ColumnHeader columnHeader7;
		private ColumnHeader columnHeader8;
		private ToolStripMenuItem tsmi_user_removeFromUserGroup;
		private ColumnHeader columnHeader9;
		private ColumnHeader columnHeader10;
		private ColumnHeader columnHeader11;
		/// <summary>
		/// Context menu for data items; its separators are declared apart from it, as
		/// cms_data_separator1 to cms_data_separator4.
		/// </summary>
		private ContextMenuStrip cms_data;
		private ToolStripMenuItem tsmi_data_newFolder;
		private ToolStripMenuItem tsmi_data_cut;
		private ToolStripMenuItem tsmi_data_copy;
		private ToolStripMenuItem tsmi_data_rename;
		private ToolStripMenuItem tsmi_data_delete;
		private ToolStripSeparator cms_data_separator4;
		private ToolStripMenuItem tsmi_data_permissions;
		private ToolStripMenuItem tsmi_data_paste;
		private Label label3;
		private Label l_productVersion;
		private Label label1;
		private GroupBox groupBox2;
		private GroupBox groupBox1;
		/// <summary>
		/// Reactivate and assign buttons come in two sets, b_wa_ and b_os_, each with matching
		/// licence count, expiration and size-limit labels.
		/// </summary>
		private Button b_wa_reactivate;
		private Button b_wa_assign;
		private Button b_os_reactivate;
		private Button b_os_assign;
		private Label l_os_licCount;
		private Label l_os_licExpiration;
		private Label l_os_licSizeLimit;
		private Label l_wa_licExpiration;
		private Label l_wa_licSizeLimit;
		private Label l_wa_licCount;
		private ToolStripMenuItem tsmi_domain_renameDepartment;
		private ToolStripMenuItem importUsersToolStripMenuItem;
		private ToolStripMenuItem manageWebAccessToolStripMenuItem;
		private ToolStripMenuItem domainTransferToolStripMenuItem;
		//----------------------------------------------------------------------------
		private ContextMenuStrip cms_domainList;
		private ToolStripMenuItem tsmi_domainList_open;
		private ToolStripMenuItem tsmi_domainList_view;
		private ToolStripMenuItem tsmi_domainList_rename;
		private ToolStripMenuItem tsmi_domainList_delete;
		private ToolStripMenuItem tsmi_domainList_newDepartment;
		private ToolStripMenuItem tsmi_domainList_newUserGroup;
		private ColumnHeader columnHeader12;
		//----------------------------------------------------------------------------
		private PictureBox pb_licenses;
		private SplitContainer sc_global;
		/// <summary>
		/// Main toolbar with back, forward, up, refresh, sign-in, sign-out and help buttons.
		/// </summary>
		private ToolStrip ts_main;
		private ToolStripButton tsb_back;
		private ToolStripButton tsb_forward;
		private ToolStripButton tsb_up;
		private ToolStripSeparator toolStripSeparator4;
		private ToolStripSeparator toolStripSeparator5;
		private ToolStripButton tsb_signIn;
		private ToolStripButton tsb_signOut;
		private ToolStripSeparator toolStripSeparator6;
		private ToolStripButton tsb_help;
		private ToolStripButton tsb_refresh;
		//----------------------------------------------------------------------------
		private ToolStrip ts_data;
		private ToolStripButton tsb_data_newFolder;
		private ToolStripButton tsb_data_cut;
		private ToolStripButton tsb_data_copy;
		private ToolStripButton tsb_data_paste;
		//----------------------------------------------------------------------------
		private ToolStrip ts_domain;
		private ToolStripButton tsb_domain_newDepartment;
		private ToolStripButton tsb_domain_newUser;
		private ToolStripButton tsb_domain_delete;
		private ToolStripButton tsb_data_delete;
		private ToolStripButton tsb_data_permissions;
		private ToolStripSeparator separator1_editDepartment;
		private ToolStripSeparator separator2_editDepartment;
		private ToolStripSeparator toolStripSeparator7;
		private ToolStripSeparator toolStripSeparator8;
		private ToolStripSeparator toolStripSeparator9;
		private ToolStripSeparator separator1_view;
		private ToolStripSeparator toolStripSeparator10;
		private ToolStripSeparator cms_domain_separator1;
		private ToolStripSeparator cms_domain_separator2;
		private ToolStripMenuItem tsmi_domain_newUserGroup;
		private ToolStripSeparator cms_data_separator3;
		private ToolStripSeparator cms_data_separator2;
		private ToolStripSeparator cms_data_separator1;
		private ToolStripSeparator cms_domainList_separator1;
		private ToolStripSeparator toolStripSeparator2;
		private ToolStripSeparator toolStripSeparator3;
		private ToolStripSeparator ts_domain_separator1;
		private ToolStripSeparator toolStripSeparator11;
		private ToolStripSeparator toolStripSeparator12;
		/// <summary>
		/// One ToolTip component serves the whole form.
		/// </summary>
		private ToolTip toolTip1;
		private ToolStripMenuItem generalSettingsToolStripMenuItem;
		private ToolStripMenuItem webSettingsToolStripMenuItem;
		private ToolStripSeparator toolStripSeparator13;
		/// <summary>
		/// Unlock entry for the data context menu, declared apart from the other tsmi_data_ items.
		/// </summary>
		private ToolStripMenuItem tsmi_data_unlock;
		//----------------------------------------------------------------------------
		public static TSAccount Account;
		/// <summary>
		/// Static, so one value is shared by every MainForm instance and can be read without one;
		/// as a static reference field it is null until assigned, the same as Account above it and
		/// PublicFolder below it.
		/// </summary>
		public static TSRootFolder RootFolder;
		public static TSFolder PublicFolder;

		#region Constats and Variables

		//field name for setting type of a folder
		private const string FolderTypefield = "FolderType";

		/// <summary>
		/// Public const strings are copied into the code of every assembly that uses them, so
		/// changing a value means rebuilding those assemblies as well.
		/// </summary>
		public const string ico_empty = "ico_empty";
		public const string ico_domain = "ico_domain";
		/// <summary>
		/// The domain, public-folder and licence icons each also have a separate _8bit key
		/// alongside the plain one.
		/// </summary>
		public const string ico_domain_8bit = "ico_domain_8bit";
		public const string ico_department = "ico_department";
		public const string ico_department_new = "ico_department_new";
		public const string ico_userGroup = "ico_userGroup";
		public const string ico_user = "ico_user";
		public const string ico_user_add = "ico_user_add";
		public const string ico_user_disable = "ico_user_disable";
		public const string ico_user_disabled = "ico_user_disabled";
		public const string ico_user_enable = "ico_user_enable";
		public const string ico_user_enabled = "ico_user_enabled";
		public const string ico_user_new = "ico_user_new";
		public const string ico_user_remove = "ico_user_remove";
		public const string ico_user_details = "ico_user_details";
		public const string ico_folder_default = "ico_folder_default";
		public const string ico_folder_calendar = "ico_folder_calendar";
		public const string ico_folder_contact = "ico_folder_contact";
		public const string ico_folder_mail = "ico_folder_mail";
		public const string ico_folder_new = "ico_folder_new";
		public const string ico_folder_task = "ico_folder_task";
		/// <summary>
		/// Folder icon keys cover default, calendar, contact, mail, task, new and public folders.
		/// </summary>
		public const string ico_folder_public = "ico_folder_public";
		public const string ico_folder_public_8bit = "ico_folder_public_8bit";
		public const string ico_licenses = "ico_licenses";
		public const string ico_licenses_8bit = "ico_licenses_8bit";
		public const string ico_permissions = "ico_permissions";
		public const string ico_domain_transfer = "ico_domain_transfer";

		/// <summary>
		/// Second group of keys, used for toolbar and navigation images.
		/// </summary>
		public const string ico_help = "ico_help";
		public const string ico_signIn = "ico_signIn";
		public const string ico_signOut = "ico_signOut";
		public const string ico_nav_back = "ico_nav_back";
		public const string ico_nav_forward = "ico_nav_forward";
		public const string ico_nav_refresh = "ico_nav_refresh";
		public const string ico_nav_up = "ico_nav_up";
		/// <summary>
		/// Unlike most constants here, the copy, cut, delete and paste keys do not match their
		/// field names: their values carry an ico_nav_ prefix, so anything that looks up images by
		/// literal text must use that form.
		/// </summary>
		public const string ico_copy = "ico_nav_copy";
		public const string ico_cut = "ico_nav_cut";
		public const string ico_delete = "ico_nav_delete";
		public const string ico_paste = "ico_nav_paste";

		/// <summary>
		/// Static image lists are shared by all MainForm instances and start null, so code must
		/// check or create them before use.
		/// </summary>
		private static ImageList imagesList = null;
		private static ImageList imagesList24 = null;
		private static ImageList imagesList32 = null;
		private static ImageList imagesList48 = null;

		/// <summary>
		/// Per-instance references to tree nodes; all three start null.
		/// </summary>
		private TreeNode Node_Domain = null;
		private TreeNode Node_DepsAndUsers = null;
		private TreeNode Node_PublicFolders = null;

		/// <summary>
		/// Typed as object, so any value can be stored here and a cast is needed to use it; the
		/// matching source node is kept in the next field.
		/// </summary>
		private object dataOperationObject = null;
		private TreeNode dataOperationSourceNode = null;
		/// <summary>
		/// Also typed as object and null at first.
		/// </summary>
		private object selectedObject = null;

		/// <summary>
		/// Starts false, so the flag stays off until something sets it to true.
		/// </summary>
		private bool listSelectEnabled = false;
		/// <summary>
		/// Starts null; no history object exists until one is assigned.
		/// </summary>
		private HistoryClass history = null;

		/// <summary>
		/// The start action Program passes (CustomStartActionsEnum of MainForm.EnumsAndStatics); None by default.
		/// </summary>
		private CustomStartActionsEnum CustomStartAction = CustomStartActionsEnum.None;
		#endregion

		/// <summary>
		/// The disposing flag is true when Dispose() is called directly and false during
		/// finalization; managed components are released only in the first case, because during
		/// finalization they may already have been finalized.
		/// </summary>
		protected override void Dispose(bool disposing) {
			// The null check lets the form be disposed even if no component container was ever
			// created.
			if(disposing && components != null) {
				components.Dispose();
			}
			// The base call comes last and runs in both cases, so the form's own resources are
			// released after its components.
			base.Dispose(disposing);
		}
	}
}
