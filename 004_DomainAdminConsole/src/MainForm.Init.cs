/*
 * Sets up the main administration window: lazily built shared resources (the assembly handle, the
 * mailer and licensing adapters, icon lists in four sizes), the constructor chain that ends in
 * init, and the helpers that fill the navigation tree and the three list views. init assigns
 * toolbar and menu icons, starts the session from a config folder beside the executable, and
 * builds the fixed tree roots. Folder branches are loaded on demand: each folder node first gets a
 * "Loading..." placeholder child, which checkAndFillFoldersInTree replaces with real subfolders.
 * The list fillers hold listSelectEnabled false and suspend drawing while rebuilding rows, then
 * re-sort by calling lv_ColumnClick with a null argument.
 */
namespace DomainAdminConsole
{
	using System;
	using System.Collections;
	using System.Data;
	using System.Drawing;
	using System.IO;
	using System.Reflection;
	using System.Windows.Forms;

	using OutShare.OlItems.Common;
	using TalleLix.User;
	using TalleLix.Common;

	using TeamServer.Client.OutlookItems;
	using TeamServer.Client.SDK;
	using TeamServer.Interfaces;
	using TeamServer.Logger;
	using TeamServer.Licensing;
	using TeamServer.Server.Licenses;
	using TeamServer.Utils;
	using TeamServer.RemoteDataAdapters;

	public partial class MainForm : Form, IReconnect
	{
		#region Constants
		/// <summary>
		/// Keys into each item header's Fields collection when lv_data is filled: Subject gives the
		/// row text, and LockedBy holds a numeric user ID that is turned into a login.
		/// </summary>
		private string LockedByField = "LockedBy";
		private string SubjectField = "Subject";
		#endregion

		#region Private properties
		public static string DomainAdminConsoleName { get { return "braveBex OutShare Service Account Administration"; } }
		public static Guid DomainAdminConsoleGuid { get { return OutShareSettings.DomainAdminConsoleGuid; } }
		public static string SynchronizerName { get { return "OutShare Synchronizer"; } }
		public static Guid SynchronizerGuid { get { return OutShareSettings.SynchronizerGuid; } }
		public static string WebAccessName { get { return "OutShare Web Access Engine"; } }
		public static Guid WebAccessGuid { get { return OutShareSettings.WebAccessGuid; } }
		/// <summary>
		/// Resolved on first access and cached, so later reads return the same Assembly object.
		/// </summary>
		private static Assembly ExecutingAssembly
		{
			get
			{
				if (execAssembly == null)
					execAssembly = Assembly.GetExecutingAssembly();
				return execAssembly;
			}
		}
		/// <summary>
		/// Any failure reading the version is logged and an empty string is returned instead of an
		/// exception.
		/// </summary>
		public static string ApplicationVersion
		{
			get
			{
				string result = "";
				try
				{
					result = ExecutingAssembly.GetName().Version.ToString();
				}
				catch (Exception e)
				{
					TSLogger.LogError("SynchronizerApp.Program->ApplicationVersion", e);
				}
				return result;
			}
		}
		/// <summary>
		/// Built on the first read and then shared through this static getter by every caller.
		/// </summary>
		public static IOshMailerAdapter MailerAdapter
		{
			get
			{
				if (mailerAdapter == null)
					mailerAdapter = new RemoteMailerAdapter();
				return mailerAdapter;
			}
		}
		/// <summary>
		/// Each sized list is built once on first access and then shared. initIconsList loads every
		/// icon at the list's own size, and initImagesList adds the bitmaps after it, so a key such
		/// as ico_copy resolves in the 16, 24, 32 and 48 pixel lists alike.
		/// </summary>
		public static ImageList ImagesList
		{
			get
			{
				if (imagesList == null)
				{
					imagesList = new ImageList();

					imagesList.ColorDepth = ColorDepth.Depth32Bit;
					imagesList.ImageSize = new Size(16, 16);
					initIconsList(imagesList);
					initImagesList(imagesList);
				}
				return imagesList;
			}
		}
		public static ImageList ImagesList24
		{
			get
			{
				if (imagesList24 == null)
				{
					imagesList24 = new ImageList();

					imagesList24.ColorDepth = ColorDepth.Depth32Bit;
					imagesList24.ImageSize = new Size(24, 24);
					initIconsList(imagesList24);
					initImagesList(imagesList24);
				}
				return imagesList24;
			}
		}
		public static ImageList ImagesList32
		{
			get
			{
				if (imagesList32 == null)
				{
					imagesList32 = new ImageList();

					imagesList32.ColorDepth = ColorDepth.Depth32Bit;
					imagesList32.ImageSize = new Size(32, 32);
					initIconsList(imagesList32);
					initImagesList(imagesList32);
				}
				return imagesList32;
			}
		}
		public static ImageList ImagesList48
		{
			get
			{
				if (imagesList48 == null)
				{
					imagesList48 = new ImageList();

					imagesList48.ColorDepth = ColorDepth.Depth32Bit;
					imagesList48.ImageSize = new Size(48, 48);
					initIconsList(imagesList48);
					initImagesList(imagesList48);
				}
				return imagesList48;
			}
		}
		/// <summary>
		/// If construction throws, the error is logged and null is returned, and the next read
		/// tries again. The license getters below catch the resulting null reference inside their
		/// own try blocks and return null.
		/// </summary>
		private static ILicenseAdapter LicAdapter
		{
			get
			{
				try
				{
					if (licAdapter == null)
						licAdapter = new RemoteLicensingAdapter();
				}
				catch (Exception e)
				{
					TSLogger.LogError("Creating license adapter.", e);
				}
				return licAdapter;
			}
		}
		/// <summary>
		/// Fetches a DataSet from the licensing adapter and wraps it. Any failure, including a null
		/// adapter or a DataSet the constructor rejects, is logged and yields null, so callers must
		/// check the result.
		/// </summary>
		public static CAccLicense AccountLicense
		{
			get
			{
				CAccLicense res = null;
				DataSet ds = null;
				try
				{
					ds = LicAdapter.GetAccLicense();
					res = new CAccLicense(ds);
				}
				catch (Exception e)
				{
					TSLogger.LogError("Retrieving Synchronizer license.", e);
				}

				return res;
			}
		}
		/// <summary>
		/// Same pattern as AccountLicense, keyed by SynchronizerGuid.
		/// </summary>
		public static CAppLicense SynchronizerLicense
		{
			get
			{
				CAppLicense res = null;
				DataSet ds = null;
				try
				{
					ds = LicAdapter.GetAccAppLicense(SynchronizerGuid);
					res = new CAppLicense(ds);
				}
				catch (Exception e)
				{
					TSLogger.LogError("Retrieving Synchronizer license.", e);
				}

				return res;
			}
		}
		/// <summary>
		/// Same pattern as AccountLicense, keyed by WebAccessGuid.
		/// </summary>
		public static CAppLicense WebAccessLicense
		{
			get
			{
				CAppLicense res = null;
				DataSet ds = null;
				try
				{
					ds = LicAdapter.GetAccAppLicense(WebAccessGuid);
					res = new CAppLicense(ds);
				}
				catch (Exception e)
				{
					TSLogger.LogError("Retrieving Synchronizer license.", e);
				}

				return res;
			}
		}
		#endregion

		#region Variables
		private DataOperationsEnum dataOperation = DataOperationsEnum.None;
		/// <summary>
		/// Filled in init: the first list holds the account and user-group types, the second holds
		/// folder/header and item/header type pairs.
		/// </summary>
		ArrayList depTypeCompareArr = new ArrayList();
		ArrayList dataTypeCompareArr = new ArrayList();
		#endregion

		#region Properties
		/// <summary>
		/// Created on first use. initTree turns Enabled off around its first selection so that this
		/// selection happens while history is disabled.
		/// </summary>
		private HistoryClass History
		{
			get
			{
				if (history == null)
					history = new HistoryClass();
				return history;
			}
		}
		#endregion

		#region Constructors

		/// <summary>
		/// Constructors chain down to the three-argument form: no login means null, and no start
		/// action means CustomStartActionsEnum.None.
		/// </summary>
		public MainForm()
			: this(null) { }

		public MainForm(string login)
			: this(login, CustomStartActionsEnum.None) { }

		/// <summary>
		/// InitializeComponent has to run before init, which reads and assigns the designer
		/// controls. Login and CustomStartAction are stored before init runs.
		/// </summary>
		public MainForm(string login, CustomStartActionsEnum customStartAction)
		{
			InitializeComponent();
			this.Size = new Size(800, 600);

			Login = login;
			CustomStartAction = customStartAction;

			init();
		}
		#endregion

		/// <summary>
		/// With a Version of "2.1", the result is MAIN_TITLE + " v.2.1". An empty or failing
		/// Version still leaves MAIN_TITLE followed by a single space.
		/// </summary>
		public static string WindowTitle
		{
			get
			{
				string ver = "";
				try
				{
					ver = Version;

					if (!string.IsNullOrEmpty(ver))
						ver = string.Format("v.{0}", ver);
				}
				catch { }
				return Properties.Resources.MAIN_TITLE + " " + ver;
			}
		}

		#region Privte methods
		/// <summary>
		/// Every step sits inside one try block, so an exception is reported through WriteError and
		/// all later steps are skipped; for example, an icon key missing from a list would stop the
		/// tree from being built.
		/// </summary>
		private void init()
		{
			try
			{
				SetStatus("Initializing...");

				// The tree and all three lists share the 16-pixel list, so the string image keys
				// set on nodes and rows resolve against the same images.
				tv_main.ImageList = MainForm.ImagesList;
				lv_departments.SmallImageList = MainForm.ImagesList;
				lv_users.SmallImageList = MainForm.ImagesList;
				lv_data.SmallImageList = MainForm.ImagesList;

				// Chained assignments give the menu item, the context-menu item and the toolbar
				// button of one command the same image.
				newFolderToolStripMenuItem.Image = tsmi_data_newFolder.Image = tsb_data_newFolder.Image = ImagesList.Images[ico_folder_new];
				permissionsToolStripMenuItem.Image = tsmi_data_permissions.Image = tsmi_user_viewPermissions.Image = tsb_data_permissions.Image = ImagesList.Images[ico_permissions];
				domainTransferToolStripMenuItem.Image = ImagesList.Images[ico_domain_transfer];
				pb_licenses.Image = ImagesList48.Images[ico_licenses];
				tsmi_user_showLicenseAssign.Image = ImagesList.Images[ico_licenses];
				tsmi_user_openToolStripMenuItem.Image = ImagesList.Images[ico_user_details];
				b_users_add.Image = ImagesList24.Images[ico_user_add];
				b_users_remove.Image = ImagesList24.Images[ico_user_remove];
				b_users_delete.Image = ImagesList24.Images[ico_user_disable];

				tsb_back.Image = ImagesList.Images[ico_nav_back];
				tsb_forward.Image = ImagesList.Images[ico_nav_forward];
				tsb_up.Image = ImagesList.Images[ico_nav_up];
				refreshToolStripMenuItem.Image = tsb_refresh.Image = ImagesList.Images[ico_nav_refresh];

				tsmi_data_copy.Image = copyDataToolStripMenuItem.Image = tsb_data_copy.Image = ImagesList.Images[ico_copy];
				tsmi_data_cut.Image = cutDataToolStripMenuItem.Image = tsb_data_cut.Image = ImagesList.Images[ico_cut];
				tsmi_data_paste.Image = pasteDataToolStripMenuItem.Image = tsb_data_paste.Image = ImagesList.Images[ico_paste];
				tsmi_data_delete.Image = tsmi_domain_deleteDepartment.Image = tsmi_user_deleteUser.Image = deleteDataToolStripMenuItem.Image = deleteDepartmentToolStripMenuItem.Image = tsb_data_delete.Image = tsb_domain_delete.Image = imagesList.Images[ico_delete];
				tsb_help.Image = ImagesList.Images[ico_help];

				newDepartmentToolStripMenuItem.Image = tsmi_domainList_newDepartment.Image = tsb_domain_newDepartment.Image = ImagesList.Images[ico_department_new];
				addUserNewToolStripMenuItem.Image = tsb_domain_newUser.Image = ImagesList.Images[ico_user_new];
				addUserExistingToolStripMenuItem.Image = ImagesList.Images[ico_user_add];

				// The config folder is resolved from the executable's own directory, not the
				// working directory. TSSession is initialized before the tree is built and before
				// the connection status is refreshed.
				string configPath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "DomainAdminConsoleConfigs");
				TSSession.Initialize(configPath);

				this.Text = WindowTitle;

				l_productVersion.Text = string.Format("Version {0}", Functions.VersionToString(OutShareSettings.OutShareVersionV));

				depTypeCompareArr.Add(typeof(TSAccount));
				depTypeCompareArr.Add(typeof(TSUserGroup));

				dataTypeCompareArr.Add(new object[] { typeof(TSFolder), typeof(TSFolderHeader) });
				dataTypeCompareArr.Add(new object[] { typeof(TSItem), typeof(TSItemHeader) });
				// The sorter is set before initTree adds any nodes, so nodes are kept in comparer
				// order as they are added.
				tv_main.TreeViewNodeSorter = new TreeNodeComparer();

				initTree();
				SetStatus("Initialization done.");
				RefreshConnStatus();
			}
			catch (Exception e)
			{
				WriteError("init", e);
			}
		}

		/// <summary>
		/// Builds the fixed roots: the Domain node with Public Folders, Departments and users, and
		/// Licenses beneath it. Special nodes carry a SpecialTreeNodeTypesEnum tag. Public Folders
		/// has a null tag and only a placeholder child, so it shows an expander before any folder
		/// is loaded.
		/// </summary>
		private void initTree()
		{
			TreeNode nodePublic;
			TreeNode nodeUsers;
			TreeNode nodeDomain = new TreeNode(Properties.Resources.MAIN_DOMAIN);
			nodeDomain.ImageKey = ico_domain_8bit;
			nodeDomain.SelectedImageKey = ico_domain_8bit;
			nodeDomain.Tag = SpecialTreeNodeTypesEnum.Domain;
			tv_main.Nodes.Add(nodeDomain);
			nodeDomain.Expand();
			// Node_Domain, Node_PublicFolders and Node_DepsAndUsers keep references to these nodes
			// for use outside this method.
			Node_Domain = nodeDomain;

			nodePublic = new TreeNode(Properties.Resources.MAIN_PUBLIC_FOLDERS);
			nodePublic.ImageKey = ico_folder_public_8bit;
			nodePublic.SelectedImageKey = ico_folder_public_8bit;
			nodePublic.Tag = null;
			AddEmptyNode(nodePublic);
			nodeDomain.Nodes.Add(nodePublic);
			Node_PublicFolders = nodePublic;

			nodeUsers = new TreeNode(Properties.Resources.MAIN_DEPS_USERS);
			nodeUsers.ImageKey = ico_domain_8bit;
			nodeUsers.SelectedImageKey = ico_domain_8bit;
			nodeUsers.Tag = SpecialTreeNodeTypesEnum.DepsAndUsers;
			nodeDomain.Nodes.Add(nodeUsers);
			nodeUsers.Expand();
			Node_DepsAndUsers = nodeUsers;

			// The nodeUsers variable is reused for the Licenses node, which is not stored in a
			// field.
			nodeUsers = new TreeNode(Properties.Resources.MAIN_LICENSES);
			nodeUsers.ImageKey = ico_licenses_8bit;
			nodeUsers.SelectedImageKey = ico_licenses_8bit;
			nodeUsers.Tag = SpecialTreeNodeTypesEnum.Licenses;
			nodeDomain.Nodes.Add(nodeUsers);

			// History is disabled only for the duration of this programmatic selection of the
			// Domain node.
			History.Enabled = false;
			tv_main.SelectedNode = nodeDomain;
			History.Enabled = true;
		}

		/// <summary>
		/// Each icon is created at images.ImageSize, so the Icon constructor takes the frame
		/// closest to 16, 24, 32 or 48 pixels rather than one fixed frame.
		/// </summary>
		private static void initIconsList(ImageList images)
		{
			images.Images.Add(ico_empty, new Icon(Properties.Resources.ico_empty, images.ImageSize));
			images.Images.Add(ico_domain, new Icon(Properties.Resources.ico_domain, images.ImageSize));
			images.Images.Add(ico_domain_8bit, new Icon(Properties.Resources.ico_domain_8bit, images.ImageSize));
			images.Images.Add(ico_department, new Icon(Properties.Resources.ico_department, images.ImageSize));
			images.Images.Add(ico_department_new, new Icon(Properties.Resources.ico_department_new, images.ImageSize));
			images.Images.Add(ico_userGroup, new Icon(Properties.Resources.ico_userGroup, images.ImageSize));
			images.Images.Add(ico_user, new Icon(Properties.Resources.ico_user, images.ImageSize));
			images.Images.Add(ico_user_add, new Icon(Properties.Resources.ico_user_add, images.ImageSize));
			images.Images.Add(ico_user_disable, new Icon(Properties.Resources.ico_user_disable, images.ImageSize));
			images.Images.Add(ico_user_enable, new Icon(Properties.Resources.ico_user_enable, images.ImageSize));
			images.Images.Add(ico_user_disabled, new Icon(Properties.Resources.ico_user_disabled, images.ImageSize));
			images.Images.Add(ico_user_enabled, new Icon(Properties.Resources.ico_user_enabled, images.ImageSize));
			images.Images.Add(ico_user_new, new Icon(Properties.Resources.ico_user_new, images.ImageSize));
			images.Images.Add(ico_user_remove, new Icon(Properties.Resources.ico_user_remove, images.ImageSize));
			images.Images.Add(ico_user_details, new Icon(Properties.Resources.ico_user_details, images.ImageSize));

			images.Images.Add(ico_folder_default, new Icon(Properties.Resources.ico_folder_default, images.ImageSize));
			images.Images.Add(ico_folder_calendar, new Icon(Properties.Resources.ico_folder_calendar, images.ImageSize));
			images.Images.Add(ico_folder_contact, new Icon(Properties.Resources.ico_folder_contact, images.ImageSize));
			images.Images.Add(ico_folder_mail, new Icon(Properties.Resources.ico_folder_mail, images.ImageSize));
			images.Images.Add(ico_folder_new, new Icon(Properties.Resources.ico_folder_new, images.ImageSize));
			images.Images.Add(ico_folder_task, new Icon(Properties.Resources.ico_folder_task, images.ImageSize));
			images.Images.Add(ico_folder_public, new Icon(Properties.Resources.ico_folder_public, images.ImageSize));
			images.Images.Add(ico_folder_public_8bit, new Icon(Properties.Resources.ico_folder_public_8bit, images.ImageSize));

			images.Images.Add(ico_licenses, new Icon(Properties.Resources.ico_licenses, images.ImageSize));
			images.Images.Add(ico_licenses_8bit, new Icon(Properties.Resources.ico_licenses_8bit, images.ImageSize));

			images.Images.Add(ico_permissions, new Icon(Properties.Resources.ico_permissions, images.ImageSize));
			images.Images.Add(ico_domain_transfer, new Icon(Properties.Resources.ico_domain_transfer, images.ImageSize));
			images.Images.Add(ico_help, new Icon(Properties.Resources.ico_help, images.ImageSize));

			images.Images.Add(ico_nav_back, new Icon(Properties.Resources.ico_back, images.ImageSize));
			images.Images.Add(ico_nav_forward, new Icon(Properties.Resources.ico_forward, images.ImageSize));
			images.Images.Add(ico_nav_refresh, new Icon(Properties.Resources.ico_refresh, images.ImageSize));
			images.Images.Add(ico_nav_up, new Icon(Properties.Resources.ico_up, images.ImageSize));

			images.Images.Add(ico_copy, new Icon(Properties.Resources.ico_copy, images.ImageSize));
			images.Images.Add(ico_cut, new Icon(Properties.Resources.ico_cut, images.ImageSize));
			images.Images.Add(ico_delete, new Icon(Properties.Resources.ico_delete, images.ImageSize));
			images.Images.Add(ico_paste, new Icon(Properties.Resources.ico_paste, images.ImageSize));
		}

		/// <summary>
		/// These two entries are bitmaps rather than icons and are added as they are; the ImageList
		/// renders them at its ImageSize.
		/// </summary>
		private static void initImagesList(ImageList images)
		{
			images.Images.Add(ico_signIn, Properties.Resources.img_signIn);
			images.Images.Add(ico_signOut, Properties.Resources.img_signOut);

		}

		/// <summary>
		/// Recursively builds a department subtree: it clears the node, adds a child for each
		/// department of the tagged account, and descends into each child. A node whose tag is not
		/// a TSAccount is left empty.
		/// </summary>
		private void fillDepartmentsInTree(TreeNode node)
		{
			node.Nodes.Clear();
			TSAccount acc = null;
			if (node != null)
			{
				if (node.Tag is TSAccount)
					acc = (TSAccount)node.Tag;
				else
					return;
			}
			{
				TreeNode n;
				for (int i = 0; i < acc.Departments.Count; i++)
				{
					TSAccount acc2 = acc.Departments[i];
					n = AddDepartmentToTree(node, acc2);
					fillDepartmentsInTree(n);
				}
			}
		}

		/// <summary>
		/// The new node is returned even if an exception occurs on the way, so the recursion in
		/// fillDepartmentsInTree carries on with it.
		/// </summary>
		private TreeNode AddDepartmentToTree(TreeNode node, TSAccount acc)
		{
			TreeNode newNode = new TreeNode();
			try
			{
				newNode.ImageKey = ico_department;
				newNode.SelectedImageKey = ico_department;
				newNode.Tag = acc;
				UpdateDepartmentInTree(newNode, acc);
				node.Nodes.Add(newNode);
			}
			catch (Exception e)
			{
				WriteError("", "", e);
			}
			return newNode;
		}

		/// <summary>
		/// Matches by account ID. If the node itself holds the account, its text and tag are
		/// refreshed together with the matching rows in lv_departments. Otherwise only direct
		/// children with that ID get a new text and tag, and the list is not touched.
		/// </summary>
		private void UpdateDepartmentInTree(TreeNode node, TSAccount acc)
		{
			try
			{
				if (node.Tag is TSAccount && ((TSAccount)node.Tag).ID == acc.ID)
				{
					node.Text = acc.Name;
					node.Tag = acc;
					UpdateDepartmentsInList(acc);
				}
				else
					foreach (TreeNode tn in node.Nodes)
						if (tn.Tag is TSAccount && ((TSAccount)tn.Tag).ID == acc.ID)
						{
							tn.Text = acc.Name;
							tn.Tag = acc;
						}
			}
			catch (Exception e)
			{
				WriteError("", "", e);
			}
		}

		/// <summary>
		/// Every lv_departments row whose tagged account has the same ID is rewritten, so duplicate
		/// rows stay in step.
		/// </summary>
		private void UpdateDepartmentsInList(TSAccount acc)
		{
			try
			{
				foreach (ListViewItem lvi in lv_departments.Items)
					if (lvi.Tag is TSAccount && ((TSAccount)lvi.Tag).ID == acc.ID)
						UpdateDepartmentItemInList(lvi, acc);
			}
			catch (Exception e)
			{
				WriteError("", "", e);
			}
		}

		/// <summary>
		/// Rewrites the row from scratch: the name in the first column and the description in the
		/// second.
		/// </summary>
		private void UpdateDepartmentItemInList(ListViewItem lvi, TSAccount acc)
		{
			if (lvi == null || acc == null)
				return;
			try
			{
				lvi.SubItems.Clear();
				lvi.SubItems[0].Text = acc.Name;
				lvi.SubItems.Add(acc.Description);
			}
			catch (Exception e)
			{
				WriteError("", "", e);
			}
		}

		/// <summary>
		/// Loads a folder branch on demand. When the node's only child is the placeholder, the
		/// subfolders are filled in; the node is also reloaded when the cached folder's subfolder
		/// count differs from the node's child count. For example, a folder with 3 subfolders first
		/// shows 1 placeholder child, so it is filled to 3 nodes, and the second check then sees 3
		/// equal 3 and skips reloading.
		/// </summary>
		private void checkAndFillFoldersInTree(TreeNode node)
		{
			// check that node's folders are filled
			TreeNode currNode = node;
			try
			{
				TSFolder f = (TSFolder)currNode.Tag;
				if (currNode.Nodes.Count == 1 && currNode.Nodes[0].Tag is SpecialTreeNodeTypesEnum
					 && (SpecialTreeNodeTypesEnum)currNode.Nodes[0].Tag == SpecialTreeNodeTypesEnum.EmptyNode)
					fillFoldersInTree(currNode);
				if (f == null || f.Folders.Count != currNode.Nodes.Count)
					fillFoldersInTree(currNode);
			}
			catch (ConnectionException e)
			{
				// Connection failures go to ReConnect instead of the generic error report.
				ReConnect(false, this, e);
			}
			catch (Exception e)
			{
				WriteError("", "", e);
			}
		}

		/// <summary>
		/// Replaces the node's children with one node per subfolder. Each new node gets a
		/// placeholder child, so its own subfolders are not fetched until it is expanded through
		/// checkAndFillFoldersInTree.
		/// </summary>
		private void fillFoldersInTree(TreeNode node)
		{
			node.Nodes.Clear();
			TSFolder f = null;
			if (node != null)
			{
				if (node.Tag is TSFolder)
					f = (TSFolder)node.Tag;
				else
					return;
			}
			{
				OlFolder folder;
				TreeNode n;
				for (int i = 0; i < f.Folders.Count; i++)
				{
					folder = (OlFolder)f.Folders[i];
					n = new TreeNode(folder.Name);
					n.Tag = folder;

					string imgKey = GetFolderImageKey(folder);
					n.ImageKey = imgKey;
					n.SelectedImageKey = imgKey;
					AddEmptyNode(n);
					node.Nodes.Add(n);
				}
			}
		}

		/// <summary>
		/// Existing children are cleared first, so the placeholder ends up as the single child that
		/// checkAndFillFoldersInTree looks for.
		/// </summary>
		private void AddEmptyNode(TreeNode node)
		{
			try
			{
				TreeNode nEmpty = new TreeNode("Loading...");
				nEmpty.Tag = SpecialTreeNodeTypesEnum.EmptyNode;
				node.Nodes.Clear();
				node.Nodes.Add(nEmpty);
			}
			catch (Exception e)
			{
				WriteError("", "", e);
			}
		}

		public static string GetFolderImageKey(OlFolder folder)
		{
			return GetFolderImageKey(folder.FolderType);
		}

		/// <summary>
		/// Any folder type not listed here falls back to the default folder icon.
		/// </summary>
		public static string GetFolderImageKey(OlFolderType folderType)
		{
			switch (folderType)
			{
				case OlFolderType.Appointments:
					return ico_folder_calendar;
				case OlFolderType.Contacts:
					return ico_folder_contact;
				case OlFolderType.Mail:
					return ico_folder_mail;
				case OlFolderType.Tasks:
					return ico_folder_task;
				default:
					return ico_folder_default;
			}
		}

		/// <summary>
		/// Class IDs 24 and 26 map to the calendar icon, 25 to the contact icon, 27 and 28 to the
		/// task icon, and 23 and every other value to the mail icon.
		/// </summary>
		public static string GetItemImageKey(int classID)
		{
			switch (classID)
			{
				case 24:
					return ico_folder_calendar;
				case 25:
					return ico_folder_contact;
				case 23:
					return ico_folder_mail;
				case 26:
					return ico_folder_calendar;
				case 27:
					return ico_folder_task;
				case 28:
					return ico_folder_task;
				default:
					return ico_folder_mail;
			}
		}

		private void fillUserGroups(string name, TSUserGroupsList userGroups)
		{
			l_users_title.Text = name;
		}

		/// <summary>
		/// Lists departments first, then user groups, and selects the group whose type is All. A
		/// null account or an offline state clears the list, disables the add button and calls the
		/// selection handler with nulls. EndUpdate, the re-sort and restoring listSelectEnabled sit
		/// outside the try block, so they still run after an error.
		/// </summary>
		private void fillDepartmentsInList(TSAccount account)
		{
			listSelectEnabled = false;
			lv_departments.BeginUpdate();
			lv_departments.Items.Clear();
			try
			{
				if (account != null && IsOnline())
				{
					b_users_add.Enabled = true;
					ListViewItem lvi;
					foreach (TSAccount acc in account.Departments)
					{
						lvi = lv_departments.Items.Add(new ListViewItem(acc.Name));
						lvi.ImageKey = ico_department;
						lvi.Tag = acc;
						UpdateDepartmentItemInList(lvi, acc);
					}

					foreach (TSUserGroup ug in account.UserGroups)
					{
						lvi = AddUserGroupToDepartmentsList(ug, account);
						lvi.ImageKey = ico_userGroup;
						if (ug.Type == TSUserGroup.GroupTypesEnum.All)
							lvi.Selected = true;
					}
				}
				else
				{
					b_users_add.Enabled = false;
					lv_departments_SelectedIndexChanged(null, null);
				}

			}
			catch (Exception e)
			{
				WriteError("", "", e);
			}
			lv_departments.EndUpdate();
			lv_ColumnClick(lv_departments, null);
			listSelectEnabled = true;
		}

		/// <summary>
		/// Subfolders come first (created, blank, modified), then items (subject, blank, locked-by,
		/// modified). After the rebuild, the first row is selected, or
		/// DataCMS_EnableDisableHandling(null) runs when the list is empty.
		/// </summary>
		private void fillFoldersInList(TSFolder folder)
		{
			listSelectEnabled = false;
			lv_data.BeginUpdate();
			lv_data.Items.Clear();
			try
			{
				if (folder != null && IsOnline())
				{
					ListViewItem lvi;
					foreach (OlFolder subFolder in folder.Folders)
					{
						lvi = lv_data.Items.Add(new ListViewItem(subFolder.Name));
						lvi.Tag = subFolder;
						lvi.ImageKey = GetFolderImageKey(subFolder);
						lvi.SubItems.Add(subFolder.DateCreated.ToString());
						lvi.SubItems.Add("");
						lvi.SubItems.Add(subFolder.DateModified.ToString());
					}

					{
						TSUser lbUser;
						foreach (TSItemHeader item in folder.Items)
						{
							lvi = lv_data.Items.Add(new ListViewItem(Convert.ToString(item.Fields[SubjectField].Value)));
							lvi.Tag = item;
							lvi.ImageKey = GetItemImageKey(item.ClassID);
							lvi.SubItems.Add("");

							// A missing or zero LockedBy value gives a blank cell. An ID found in
							// Account.Users shows that user's login. An ID not found, such as 42,
							// shows "42".
							if (item.Fields != null && item.Fields[LockedByField] != null && item.Fields[LockedByField].Value != null)
							{
								int uid = Convert.ToInt32(item.Fields[LockedByField].Value);
								if (uid != 0)
								{
									lbUser = Account.Users.GetByID(uid);
									if (lbUser != null)
										lvi.SubItems.Add("" + lbUser.Login);
									else
										lvi.SubItems.Add("" + uid);
								}
								else
									lvi.SubItems.Add("");
							}
							else
								lvi.SubItems.Add("");

							lvi.SubItems.Add(item.DateModified.ToString());
						}
					}
				}
			}
			catch (Exception e)
			{
				WriteError("", "", e);
			}
			lv_data.EndUpdate();
			if (lv_data.Items.Count > 0)
				lv_data.Items[0].Selected = true;
			else
				DataCMS_EnableDisableHandling(null);
			lv_ColumnClick(lv_data, null);
			listSelectEnabled = true;
		}

		/// <summary>
		/// When the collection is null or empty, no row is selected, so the selection handler is
		/// called directly with nulls.
		/// </summary>
		private void fillUsersList(TSUsersList users)
		{
			lv_users.BeginUpdate();
			lv_users.Items.Clear();
			if (users != null)
				foreach (TSUser user in users)
				{
					AddUserToUsersList(user);
				}

			lv_users.EndUpdate();

			if (lv_users.Items.Count > 0)
			{
				lv_users.Items[0].Selected = true;
			}
			else
				lv_users_ItemSelectionChanged(null, null);
			lv_ColumnClick(lv_users, null);
		}

		/// <summary>
		/// Same as the TSUsersList overload, but for a group's member list.
		/// </summary>
		private void fillUsersList(TSUsersInGroupList users)
		{
			lv_users.BeginUpdate();
			lv_users.Items.Clear();
			if (users != null)
				foreach (TSUser user in users)
				{
					AddUserToUsersList(user);
				}

			lv_users.EndUpdate();

			if (lv_users.Items.Count > 0)
			{
				lv_users.Items[0].Selected = true;
			}
			else
				lv_users_ItemSelectionChanged(null, null);
			lv_ColumnClick(lv_users, null);
		}

		/// <summary>
		/// The icon comes from the Disabled flag, while the columns and the tag are filled by
		/// UpdateUserInUsersList before the row is added.
		/// </summary>
		private void AddUserToUsersList(TSUser user)
		{
			if (user == null)
				return;
			try
			{
				ListViewItem lvi = new ListViewItem(user.FullName);
				lvi.ImageKey = user.Disabled ? ico_user_disabled : ico_user_enabled;
				UpdateUserInUsersList(lvi, user);
				lv_users.Items.Add(lvi);
				lv_ColumnClick(lv_users, null);
			}
			catch (Exception e)
			{
				WriteError("", "", e);
			}
		}

		/// <summary>
		/// Column order is full name, login, e-mail, occupation, status, and formatted size. Tag
		/// holds the TSUser so that later handlers can read the object behind the row.
		/// </summary>
		private void UpdateUserInUsersList(ListViewItem lvi, TSUser user)
		{
			try
			{
				lvi.SubItems.Clear();
				lvi.SubItems[0].Text = user.FullName;
				lvi.SubItems.Add(user.Login);
				lvi.SubItems.Add(user.EMail);
				lvi.SubItems.Add(user.Occupation);
				lvi.SubItems.Add(user.Disabled ? "Disabled" : "Enabled");
				lvi.SubItems.Add(Functions.GetSizeString(user.Size));
				lvi.Tag = user;
				lv_ColumnClick(lv_users, null);
			}
			catch (Exception e)
			{
				WriteError("", "", e);
			}
		}
		#endregion

	}
}
