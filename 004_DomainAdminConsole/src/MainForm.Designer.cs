using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using TalleLix.Common;

namespace DomainAdminConsole
{
    public partial class MainForm : Form, TalleLix.User.IReconnect
    {

        #region Form designer

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.sc_main = new System.Windows.Forms.SplitContainer();
            this.tv_main = new System.Windows.Forms.TreeView();
            this.cms_domainList = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmi_domainList_open = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi_domainList_newDepartment = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi_domainList_view = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi_domainList_newUserGroup = new System.Windows.Forms.ToolStripMenuItem();
            this.cms_domainList_separator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmi_domainList_rename = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi_domainList_delete = new System.Windows.Forms.ToolStripMenuItem();
            this.sc_departments = new System.Windows.Forms.SplitContainer();
            this.p_mainRight = new System.Windows.Forms.Panel();
            this.lv_departments = new System.Windows.Forms.ListView();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.p_users = new System.Windows.Forms.Panel();
            this.cb_userGroups = new System.Windows.Forms.ComboBox();
            this.b_users_delete = new System.Windows.Forms.Button();
            this.b_users_remove = new System.Windows.Forms.Button();
            this.b_users_add = new System.Windows.Forms.Button();
            this.lv_users = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader8 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader12 = new System.Windows.Forms.ColumnHeader();
            this.l_users_title = new System.Windows.Forms.Label();
            this.p_data = new System.Windows.Forms.Panel();
            this.lv_data = new System.Windows.Forms.ListView();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader9 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader10 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader11 = new System.Windows.Forms.ColumnHeader();
            this.p_licenses = new System.Windows.Forms.Panel();
            this.pb_licenses = new System.Windows.Forms.PictureBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.l_wa_licExpiration = new System.Windows.Forms.Label();
            this.l_wa_licSizeLimit = new System.Windows.Forms.Label();
            this.l_wa_licCount = new System.Windows.Forms.Label();
            this.b_wa_reactivate = new System.Windows.Forms.Button();
            this.b_wa_assign = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.l_os_licExpiration = new System.Windows.Forms.Label();
            this.l_os_licSizeLimit = new System.Windows.Forms.Label();
            this.l_os_licCount = new System.Windows.Forms.Label();
            this.b_os_reactivate = new System.Windows.Forms.Button();
            this.b_os_assign = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.l_productVersion = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.cms_data = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmi_data_newFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.cms_data_separator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmi_data_unlock = new System.Windows.Forms.ToolStripMenuItem();
            this.cms_data_separator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmi_data_cut = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi_data_copy = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi_data_paste = new System.Windows.Forms.ToolStripMenuItem();
            this.cms_data_separator3 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmi_data_rename = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi_data_delete = new System.Windows.Forms.ToolStripMenuItem();
            this.cms_data_separator4 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmi_data_permissions = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.signInToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.signOutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editDepartmentToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.newDepartmentToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addUserToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addUserNewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addUserExistingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.separator1_editDepartment = new System.Windows.Forms.ToolStripSeparator();
            this.renameDepartmentToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteDepartmentToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.separator2_editDepartment = new System.Windows.Forms.ToolStripSeparator();
            this.propertiesDepartmentToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editDataFolderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.newFolderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.cutDataToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copyDataToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pasteDataToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.copyDataToFolderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.moveDataToFolderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.renameDataToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteDataToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.permissionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.companyDetailsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.generalSettingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.separator1_view = new System.Windows.Forms.ToolStripSeparator();
            this.billingInfoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.formatColumnsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.refreshToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.importUsersToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
            this.manageWebAccessToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.webSettingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator13 = new System.Windows.Forms.ToolStripSeparator();
            this.domainTransferToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cms_domain = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmi_domain_companyDetails = new System.Windows.Forms.ToolStripMenuItem();
            this.cms_domain_separator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmi_domain_new = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi_domain_newUserGroup = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi_domain_viewDepartment = new System.Windows.Forms.ToolStripMenuItem();
            this.cms_domain_separator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmi_domain_renameDepartment = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi_domain_deleteDepartment = new System.Windows.Forms.ToolStripMenuItem();
            this.cms_user = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmi_user_openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi_user_enableUser = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi_user_disableUser = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi_user_removeFromUserGroup = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi_user_removeFromDepartment = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi_user_deleteUser = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmi_user_resetPassword = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmi_user_showLicenseAssign = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi_user_viewPermissions = new System.Windows.Forms.ToolStripMenuItem();
            this.sc_global = new System.Windows.Forms.SplitContainer();
            this.ts_data = new System.Windows.Forms.ToolStrip();
            this.tsb_data_newFolder = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
            this.tsb_data_cut = new System.Windows.Forms.ToolStripButton();
            this.tsb_data_copy = new System.Windows.Forms.ToolStripButton();
            this.tsb_data_paste = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
            this.tsb_data_delete = new System.Windows.Forms.ToolStripButton();
            this.tsb_data_permissions = new System.Windows.Forms.ToolStripButton();
            this.ts_domain = new System.Windows.Forms.ToolStrip();
            this.tsb_domain_newUser = new System.Windows.Forms.ToolStripButton();
            this.tsb_domain_newDepartment = new System.Windows.Forms.ToolStripButton();
            this.ts_domain_separator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsb_domain_delete = new System.Windows.Forms.ToolStripButton();
            this.ts_main = new System.Windows.Forms.ToolStrip();
            this.tsb_signIn = new System.Windows.Forms.ToolStripButton();
            this.tsb_signOut = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.tsb_back = new System.Windows.Forms.ToolStripButton();
            this.tsb_forward = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.tsb_up = new System.Windows.Forms.ToolStripButton();
            this.tsb_refresh = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.tsb_help = new System.Windows.Forms.ToolStripButton();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.statusStrip1.SuspendLayout();
            this.sc_main.Panel1.SuspendLayout();
            this.sc_main.Panel2.SuspendLayout();
            this.sc_main.SuspendLayout();
            this.cms_domainList.SuspendLayout();
            this.sc_departments.Panel1.SuspendLayout();
            this.sc_departments.Panel2.SuspendLayout();
            this.sc_departments.SuspendLayout();
            this.p_mainRight.SuspendLayout();
            this.p_users.SuspendLayout();
            this.p_data.SuspendLayout();
            this.p_licenses.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pb_licenses)).BeginInit();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.cms_data.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.cms_domain.SuspendLayout();
            this.cms_user.SuspendLayout();
            this.sc_global.Panel1.SuspendLayout();
            this.sc_global.SuspendLayout();
            this.ts_data.SuspendLayout();
            this.ts_domain.SuspendLayout();
            this.ts_main.SuspendLayout();
            this.SuspendLayout();
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1});
            this.statusStrip1.Location = new System.Drawing.Point(0, 503);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(992, 22);
            this.statusStrip1.TabIndex = 0;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(109, 17);
            this.toolStripStatusLabel1.Text = "toolStripStatusLabel1";
            // 
            // sc_main
            // 
            this.sc_main.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sc_main.Location = new System.Drawing.Point(0, 24);
            this.sc_main.Name = "sc_main";
            // 
            // sc_main.Panel1
            // 
            this.sc_main.Panel1.Controls.Add(this.tv_main);
            // 
            // sc_main.Panel2
            // 
            this.sc_main.Panel2.Controls.Add(this.sc_departments);
            this.sc_main.Panel2.Controls.Add(this.p_data);
            this.sc_main.Panel2.Controls.Add(this.p_licenses);
            this.sc_main.Size = new System.Drawing.Size(992, 479);
            this.sc_main.SplitterDistance = 226;
            this.sc_main.TabIndex = 2;
            this.sc_main.Text = "splitContainer1";
            // 
            // tv_main
            // 
            this.tv_main.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.tv_main.HideSelection = false;
            this.tv_main.Location = new System.Drawing.Point(0, 0);
            this.tv_main.Name = "tv_main";
            this.tv_main.Size = new System.Drawing.Size(225, 479);
            this.tv_main.TabIndex = 0;
            this.tv_main.DoubleClick += new System.EventHandler(this.tv_main_DoubleClick);
            this.tv_main.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.tv_main_AfterLabelEdit);
            this.tv_main.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tv_main_AfterSelect);
            this.tv_main.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.tv_main_NodeMouseClick);
            // 
            // cms_domainList
            // 
            this.cms_domainList.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmi_domainList_open,
            this.tsmi_domainList_newDepartment,
            this.tsmi_domainList_view,
            this.tsmi_domainList_newUserGroup,
            this.cms_domainList_separator1,
            this.tsmi_domainList_rename,
            this.tsmi_domainList_delete});
            this.cms_domainList.Name = "cms_domainList";
            this.cms_domainList.Size = new System.Drawing.Size(180, 142);
            // 
            // tsmi_domainList_open
            // 
            this.tsmi_domainList_open.Name = "tsmi_domainList_open";
            this.tsmi_domainList_open.Size = new System.Drawing.Size(179, 22);
            this.tsmi_domainList_open.Text = "Open";
            this.tsmi_domainList_open.Click += new System.EventHandler(this.tsmi_domainList_open_Click);
            // 
            // tsmi_domainList_newDepartment
            // 
            this.tsmi_domainList_newDepartment.Name = "tsmi_domainList_newDepartment";
            this.tsmi_domainList_newDepartment.Size = new System.Drawing.Size(179, 22);
            this.tsmi_domainList_newDepartment.Text = "New Department...";
            this.tsmi_domainList_newDepartment.Click += new System.EventHandler(this.tsmi_domainList_newDepartment_Click);
            // 
            // tsmi_domainList_view
            // 
            this.tsmi_domainList_view.Name = "tsmi_domainList_view";
            this.tsmi_domainList_view.Size = new System.Drawing.Size(179, 22);
            this.tsmi_domainList_view.Text = "View Department...";
            this.tsmi_domainList_view.Click += new System.EventHandler(this.tsmi_domainList_view_Click);
            // 
            // tsmi_domainList_newUserGroup
            // 
            this.tsmi_domainList_newUserGroup.Name = "tsmi_domainList_newUserGroup";
            this.tsmi_domainList_newUserGroup.Size = new System.Drawing.Size(179, 22);
            this.tsmi_domainList_newUserGroup.Text = "New User Group...";
            this.tsmi_domainList_newUserGroup.Click += new System.EventHandler(this.tsmi_domainList_newUserGroup_Click);
            // 
            // cms_domainList_separator1
            // 
            this.cms_domainList_separator1.Name = "cms_domainList_separator1";
            this.cms_domainList_separator1.Size = new System.Drawing.Size(176, 6);
            // 
            // tsmi_domainList_rename
            // 
            this.tsmi_domainList_rename.Name = "tsmi_domainList_rename";
            this.tsmi_domainList_rename.Size = new System.Drawing.Size(179, 22);
            this.tsmi_domainList_rename.Text = "Rename";
            this.tsmi_domainList_rename.Click += new System.EventHandler(this.tsmi_domainList_rename_Click);
            // 
            // tsmi_domainList_delete
            // 
            this.tsmi_domainList_delete.Name = "tsmi_domainList_delete";
            this.tsmi_domainList_delete.Size = new System.Drawing.Size(179, 22);
            this.tsmi_domainList_delete.Text = "Delete";
            this.tsmi_domainList_delete.Click += new System.EventHandler(this.tsmi_domainList_delete_Click);
            // 
            // sc_departments
            // 
            this.sc_departments.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.sc_departments.Location = new System.Drawing.Point(24, 8);
            this.sc_departments.Name = "sc_departments";
            this.sc_departments.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // sc_departments.Panel1
            // 
            this.sc_departments.Panel1.Controls.Add(this.p_mainRight);
            // 
            // sc_departments.Panel2
            // 
            this.sc_departments.Panel2.Controls.Add(this.p_users);
            this.sc_departments.Size = new System.Drawing.Size(639, 286);
            this.sc_departments.SplitterDistance = 136;
            this.sc_departments.TabIndex = 6;
            // 
            // p_mainRight
            // 
            this.p_mainRight.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.p_mainRight.Controls.Add(this.lv_departments);
            this.p_mainRight.Location = new System.Drawing.Point(0, 0);
            this.p_mainRight.Name = "p_mainRight";
            this.p_mainRight.Size = new System.Drawing.Size(639, 136);
            this.p_mainRight.TabIndex = 5;
            // 
            // lv_departments
            // 
            this.lv_departments.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.lv_departments.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader4,
            this.columnHeader6});
            this.lv_departments.FullRowSelect = true;
            this.lv_departments.HideSelection = false;
            this.lv_departments.Location = new System.Drawing.Point(0, 0);
            this.lv_departments.MultiSelect = false;
            this.lv_departments.Name = "lv_departments";
            this.lv_departments.Size = new System.Drawing.Size(639, 136);
            this.lv_departments.TabIndex = 3;
            this.lv_departments.UseCompatibleStateImageBehavior = false;
            this.lv_departments.View = System.Windows.Forms.View.Details;
            this.lv_departments.DoubleClick += new System.EventHandler(this.lv_departments_DoubleClick);
            this.lv_departments.SelectedIndexChanged += new System.EventHandler(this.lv_departments_SelectedIndexChanged);
            this.lv_departments.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lv_ColumnClick);
            this.lv_departments.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.lv_departments_ItemSelectionChanged);
            this.lv_departments.AfterLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.lv_departments_AfterLabelEdit);
            this.lv_departments.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lv_departments_MouseDown);
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Name";
            this.columnHeader4.Width = 226;
            // 
            // columnHeader6
            // 
            this.columnHeader6.Text = "Description";
            this.columnHeader6.Width = 280;
            // 
            // p_users
            // 
            this.p_users.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.p_users.Controls.Add(this.cb_userGroups);
            this.p_users.Controls.Add(this.b_users_delete);
            this.p_users.Controls.Add(this.b_users_remove);
            this.p_users.Controls.Add(this.b_users_add);
            this.p_users.Controls.Add(this.lv_users);
            this.p_users.Controls.Add(this.l_users_title);
            this.p_users.Location = new System.Drawing.Point(0, 0);
            this.p_users.MinimumSize = new System.Drawing.Size(350, 0);
            this.p_users.Name = "p_users";
            this.p_users.Size = new System.Drawing.Size(639, 146);
            this.p_users.TabIndex = 4;
            // 
            // cb_userGroups
            // 
            this.cb_userGroups.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_userGroups.Enabled = false;
            this.cb_userGroups.FormattingEnabled = true;
            this.cb_userGroups.Location = new System.Drawing.Point(148, 11);
            this.cb_userGroups.Name = "cb_userGroups";
            this.cb_userGroups.Size = new System.Drawing.Size(270, 21);
            this.cb_userGroups.TabIndex = 7;
            this.cb_userGroups.Visible = false;
            this.cb_userGroups.SelectedIndexChanged += new System.EventHandler(this.cb_userGroups_SelectedIndexChanged);
            // 
            // b_users_delete
            // 
            this.b_users_delete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.b_users_delete.Location = new System.Drawing.Point(605, 0);
            this.b_users_delete.Name = "b_users_delete";
            this.b_users_delete.Size = new System.Drawing.Size(34, 34);
            this.b_users_delete.TabIndex = 6;
            this.toolTip1.SetToolTip(this.b_users_delete, "Disable");
            this.b_users_delete.UseVisualStyleBackColor = true;
            this.b_users_delete.Click += new System.EventHandler(this.b_users_delete_Click);
            // 
            // b_users_remove
            // 
            this.b_users_remove.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.b_users_remove.Location = new System.Drawing.Point(571, 0);
            this.b_users_remove.Name = "b_users_remove";
            this.b_users_remove.Size = new System.Drawing.Size(34, 34);
            this.b_users_remove.TabIndex = 5;
            this.toolTip1.SetToolTip(this.b_users_remove, "Remove");
            this.b_users_remove.UseVisualStyleBackColor = true;
            this.b_users_remove.Click += new System.EventHandler(this.b_users_remove_Click);
            // 
            // b_users_add
            // 
            this.b_users_add.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.b_users_add.Location = new System.Drawing.Point(537, 0);
            this.b_users_add.Name = "b_users_add";
            this.b_users_add.Size = new System.Drawing.Size(34, 34);
            this.b_users_add.TabIndex = 4;
            this.toolTip1.SetToolTip(this.b_users_add, "Add");
            this.b_users_add.UseVisualStyleBackColor = true;
            this.b_users_add.Click += new System.EventHandler(this.b_users_add_Click);
            // 
            // lv_users
            // 
            this.lv_users.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.lv_users.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader7,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader8,
            this.columnHeader12});
            this.lv_users.FullRowSelect = true;
            this.lv_users.HideSelection = false;
            this.lv_users.Location = new System.Drawing.Point(0, 35);
            this.lv_users.MultiSelect = false;
            this.lv_users.Name = "lv_users";
            this.lv_users.Size = new System.Drawing.Size(639, 113);
            this.lv_users.TabIndex = 3;
            this.lv_users.UseCompatibleStateImageBehavior = false;
            this.lv_users.View = System.Windows.Forms.View.Details;
            this.lv_users.MouseClick += new System.Windows.Forms.MouseEventHandler(this.lv_users_MouseClick);
            this.lv_users.DoubleClick += new System.EventHandler(this.lv_users_DoubleClick);
            this.lv_users.SelectedIndexChanged += new System.EventHandler(this.lv_users_SelectedIndexChanged);
            this.lv_users.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lv_ColumnClick);
            this.lv_users.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.lv_users_ItemSelectionChanged);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Full Name";
            this.columnHeader1.Width = 170;
            // 
            // columnHeader7
            // 
            this.columnHeader7.DisplayIndex = 3;
            this.columnHeader7.Text = "Login";
            this.columnHeader7.Width = 120;
            // 
            // columnHeader2
            // 
            this.columnHeader2.DisplayIndex = 1;
            this.columnHeader2.Text = "E-mail Address";
            this.columnHeader2.Width = 200;
            // 
            // columnHeader3
            // 
            this.columnHeader3.DisplayIndex = 2;
            this.columnHeader3.Text = "Occupation";
            this.columnHeader3.Width = 140;
            // 
            // columnHeader8
            // 
            this.columnHeader8.Text = "Status";
            this.columnHeader8.Width = 100;
            // 
            // columnHeader12
            // 
            this.columnHeader12.Text = "Size";
            this.columnHeader12.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // l_users_title
            // 
            this.l_users_title.Location = new System.Drawing.Point(6, 10);
            this.l_users_title.Name = "l_users_title";
            this.l_users_title.Size = new System.Drawing.Size(136, 20);
            this.l_users_title.TabIndex = 2;
            this.l_users_title.Text = "label2";
            this.l_users_title.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // p_data
            // 
            this.p_data.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.p_data.Controls.Add(this.lv_data);
            this.p_data.Location = new System.Drawing.Point(28, 61);
            this.p_data.Name = "p_data";
            this.p_data.Size = new System.Drawing.Size(731, 298);
            this.p_data.TabIndex = 4;
            // 
            // lv_data
            // 
            this.lv_data.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.lv_data.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader5,
            this.columnHeader9,
            this.columnHeader10,
            this.columnHeader11});
            this.lv_data.FullRowSelect = true;
            this.lv_data.HideSelection = false;
            this.lv_data.Location = new System.Drawing.Point(0, 0);
            this.lv_data.MultiSelect = false;
            this.lv_data.Name = "lv_data";
            this.lv_data.Size = new System.Drawing.Size(731, 298);
            this.lv_data.TabIndex = 4;
            this.lv_data.UseCompatibleStateImageBehavior = false;
            this.lv_data.View = System.Windows.Forms.View.Details;
            this.lv_data.DoubleClick += new System.EventHandler(this.lv_data_DoubleClick);
            this.lv_data.SelectedIndexChanged += new System.EventHandler(this.lv_data_SelectedIndexChanged);
            this.lv_data.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lv_ColumnClick);
            this.lv_data.AfterLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.lv_data_AfterLabelEdit);
            this.lv_data.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lv_data_MouseDown);
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "Name";
            this.columnHeader5.Width = 303;
            // 
            // columnHeader9
            // 
            this.columnHeader9.Text = "Date Created";
            this.columnHeader9.Width = 141;
            // 
            // columnHeader10
            // 
            this.columnHeader10.Text = "Locked By";
            this.columnHeader10.Width = 134;
            // 
            // columnHeader11
            // 
            this.columnHeader11.Text = "Date Modified";
            this.columnHeader11.Width = 128;
            // 
            // p_licenses
            // 
            this.p_licenses.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.p_licenses.BackColor = System.Drawing.SystemColors.Window;
            this.p_licenses.Controls.Add(this.pb_licenses);
            this.p_licenses.Controls.Add(this.groupBox2);
            this.p_licenses.Controls.Add(this.groupBox1);
            this.p_licenses.Controls.Add(this.label3);
            this.p_licenses.Controls.Add(this.l_productVersion);
            this.p_licenses.Controls.Add(this.label1);
            this.p_licenses.Location = new System.Drawing.Point(3, 49);
            this.p_licenses.Name = "p_licenses";
            this.p_licenses.Size = new System.Drawing.Size(666, 375);
            this.p_licenses.TabIndex = 7;
            // 
            // pb_licenses
            // 
            this.pb_licenses.Location = new System.Drawing.Point(15, 15);
            this.pb_licenses.Name = "pb_licenses";
            this.pb_licenses.Size = new System.Drawing.Size(48, 48);
            this.pb_licenses.TabIndex = 5;
            this.pb_licenses.TabStop = false;
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox2.Controls.Add(this.l_wa_licExpiration);
            this.groupBox2.Controls.Add(this.l_wa_licSizeLimit);
            this.groupBox2.Controls.Add(this.l_wa_licCount);
            this.groupBox2.Controls.Add(this.b_wa_reactivate);
            this.groupBox2.Controls.Add(this.b_wa_assign);
            this.groupBox2.Location = new System.Drawing.Point(15, 267);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(633, 132);
            this.groupBox2.TabIndex = 4;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Web Access Engine licenses";
            // 
            // l_wa_licExpiration
            // 
            this.l_wa_licExpiration.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.l_wa_licExpiration.Location = new System.Drawing.Point(13, 86);
            this.l_wa_licExpiration.Name = "l_wa_licExpiration";
            this.l_wa_licExpiration.Size = new System.Drawing.Size(519, 23);
            this.l_wa_licExpiration.TabIndex = 7;
            this.l_wa_licExpiration.Text = "l_wa_licExpiration";
            this.l_wa_licExpiration.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // l_wa_licSizeLimit
            // 
            this.l_wa_licSizeLimit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.l_wa_licSizeLimit.Location = new System.Drawing.Point(13, 56);
            this.l_wa_licSizeLimit.Name = "l_wa_licSizeLimit";
            this.l_wa_licSizeLimit.Size = new System.Drawing.Size(519, 23);
            this.l_wa_licSizeLimit.TabIndex = 6;
            this.l_wa_licSizeLimit.Text = "l_wa_licSizeLimit";
            this.l_wa_licSizeLimit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // l_wa_licCount
            // 
            this.l_wa_licCount.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.l_wa_licCount.Location = new System.Drawing.Point(13, 26);
            this.l_wa_licCount.Name = "l_wa_licCount";
            this.l_wa_licCount.Size = new System.Drawing.Size(519, 23);
            this.l_wa_licCount.TabIndex = 5;
            this.l_wa_licCount.Text = "l_wa_licCount";
            this.l_wa_licCount.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // b_wa_reactivate
            // 
            this.b_wa_reactivate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.b_wa_reactivate.Location = new System.Drawing.Point(547, 73);
            this.b_wa_reactivate.Name = "b_wa_reactivate";
            this.b_wa_reactivate.Size = new System.Drawing.Size(75, 23);
            this.b_wa_reactivate.TabIndex = 3;
            this.b_wa_reactivate.Text = "Reactivate";
            this.b_wa_reactivate.UseVisualStyleBackColor = true;
            this.b_wa_reactivate.Click += new System.EventHandler(this.b_wa_reactivate_Click);
            // 
            // b_wa_assign
            // 
            this.b_wa_assign.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.b_wa_assign.Location = new System.Drawing.Point(547, 44);
            this.b_wa_assign.Name = "b_wa_assign";
            this.b_wa_assign.Size = new System.Drawing.Size(75, 23);
            this.b_wa_assign.TabIndex = 2;
            this.b_wa_assign.Text = "Assign...";
            this.b_wa_assign.UseVisualStyleBackColor = true;
            this.b_wa_assign.Click += new System.EventHandler(this.b_wa_assign_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.l_os_licExpiration);
            this.groupBox1.Controls.Add(this.l_os_licSizeLimit);
            this.groupBox1.Controls.Add(this.l_os_licCount);
            this.groupBox1.Controls.Add(this.b_os_reactivate);
            this.groupBox1.Controls.Add(this.b_os_assign);
            this.groupBox1.Location = new System.Drawing.Point(15, 119);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(633, 132);
            this.groupBox1.TabIndex = 3;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "OutShare Synchronizer licenses";
            // 
            // l_os_licExpiration
            // 
            this.l_os_licExpiration.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.l_os_licExpiration.Location = new System.Drawing.Point(13, 86);
            this.l_os_licExpiration.Name = "l_os_licExpiration";
            this.l_os_licExpiration.Size = new System.Drawing.Size(519, 23);
            this.l_os_licExpiration.TabIndex = 4;
            this.l_os_licExpiration.Text = "l_os_licExpiration";
            this.l_os_licExpiration.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // l_os_licSizeLimit
            // 
            this.l_os_licSizeLimit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.l_os_licSizeLimit.Location = new System.Drawing.Point(13, 56);
            this.l_os_licSizeLimit.Name = "l_os_licSizeLimit";
            this.l_os_licSizeLimit.Size = new System.Drawing.Size(519, 23);
            this.l_os_licSizeLimit.TabIndex = 3;
            this.l_os_licSizeLimit.Text = "l_os_licSizeLimit";
            this.l_os_licSizeLimit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // l_os_licCount
            // 
            this.l_os_licCount.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.l_os_licCount.Location = new System.Drawing.Point(13, 26);
            this.l_os_licCount.Name = "l_os_licCount";
            this.l_os_licCount.Size = new System.Drawing.Size(519, 23);
            this.l_os_licCount.TabIndex = 2;
            this.l_os_licCount.Text = "l_os_licCount";
            this.l_os_licCount.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // b_os_reactivate
            // 
            this.b_os_reactivate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.b_os_reactivate.Location = new System.Drawing.Point(547, 73);
            this.b_os_reactivate.Name = "b_os_reactivate";
            this.b_os_reactivate.Size = new System.Drawing.Size(75, 23);
            this.b_os_reactivate.TabIndex = 1;
            this.b_os_reactivate.Text = "Reactivate";
            this.b_os_reactivate.UseVisualStyleBackColor = true;
            this.b_os_reactivate.Click += new System.EventHandler(this.b_os_reactivate_Click);
            // 
            // b_os_assign
            // 
            this.b_os_assign.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.b_os_assign.Location = new System.Drawing.Point(547, 44);
            this.b_os_assign.Name = "b_os_assign";
            this.b_os_assign.Size = new System.Drawing.Size(75, 23);
            this.b_os_assign.TabIndex = 0;
            this.b_os_assign.Text = "Assign...";
            this.b_os_assign.UseVisualStyleBackColor = true;
            this.b_os_assign.Click += new System.EventHandler(this.b_os_assign_Click);
            // 
            // label3
            // 
            this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label3.Location = new System.Drawing.Point(31, 77);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(473, 23);
            this.label3.TabIndex = 2;
            this.label3.Text = "Copyright © 2005-2008 braveBex Corporation";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // l_productVersion
            // 
            this.l_productVersion.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.l_productVersion.Location = new System.Drawing.Point(74, 39);
            this.l_productVersion.Name = "l_productVersion";
            this.l_productVersion.Size = new System.Drawing.Size(473, 23);
            this.l_productVersion.TabIndex = 1;
            this.l_productVersion.Text = "Version {0}";
            this.l_productVersion.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.Location = new System.Drawing.Point(74, 14);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(473, 23);
            this.label1.TabIndex = 0;
            this.label1.Text = "braveBex OutShare for Microsoft ® Outlook ®";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cms_data
            // 
            this.cms_data.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmi_data_newFolder,
            this.cms_data_separator1,
            this.tsmi_data_unlock,
            this.cms_data_separator2,
            this.tsmi_data_cut,
            this.tsmi_data_copy,
            this.tsmi_data_paste,
            this.cms_data_separator3,
            this.tsmi_data_rename,
            this.tsmi_data_delete,
            this.cms_data_separator4,
            this.tsmi_data_permissions});
            this.cms_data.Name = "cms_data";
            this.cms_data.Size = new System.Drawing.Size(172, 204);
            // 
            // tsmi_data_newFolder
            // 
            this.tsmi_data_newFolder.Name = "tsmi_data_newFolder";
            this.tsmi_data_newFolder.Size = new System.Drawing.Size(171, 22);
            this.tsmi_data_newFolder.Text = "New Folder...";
            this.tsmi_data_newFolder.Click += new System.EventHandler(this.tsmi_data_newFolder_Click);
            // 
            // cms_data_separator1
            // 
            this.cms_data_separator1.Name = "cms_data_separator1";
            this.cms_data_separator1.Size = new System.Drawing.Size(168, 6);
            // 
            // tsmi_data_unlock
            // 
            this.tsmi_data_unlock.Name = "tsmi_data_unlock";
            this.tsmi_data_unlock.Size = new System.Drawing.Size(171, 22);
            this.tsmi_data_unlock.Text = "Unlock";
            this.tsmi_data_unlock.Click += new System.EventHandler(this.tsmi_data_unlock_Click);
            // 
            // cms_data_separator2
            // 
            this.cms_data_separator2.Name = "cms_data_separator2";
            this.cms_data_separator2.Size = new System.Drawing.Size(168, 6);
            // 
            // tsmi_data_cut
            // 
            this.tsmi_data_cut.Name = "tsmi_data_cut";
            this.tsmi_data_cut.Size = new System.Drawing.Size(171, 22);
            this.tsmi_data_cut.Text = "Cut";
            this.tsmi_data_cut.Click += new System.EventHandler(this.tsmi_data_cut_Click);
            // 
            // tsmi_data_copy
            // 
            this.tsmi_data_copy.Name = "tsmi_data_copy";
            this.tsmi_data_copy.Size = new System.Drawing.Size(171, 22);
            this.tsmi_data_copy.Text = "Copy";
            this.tsmi_data_copy.Click += new System.EventHandler(this.tsmi_data_copy_Click);
            // 
            // tsmi_data_paste
            // 
            this.tsmi_data_paste.Enabled = false;
            this.tsmi_data_paste.Name = "tsmi_data_paste";
            this.tsmi_data_paste.Size = new System.Drawing.Size(171, 22);
            this.tsmi_data_paste.Text = "Paste";
            this.tsmi_data_paste.Click += new System.EventHandler(this.tsmi_data_paste_Click);
            // 
            // cms_data_separator3
            // 
            this.cms_data_separator3.Name = "cms_data_separator3";
            this.cms_data_separator3.Size = new System.Drawing.Size(168, 6);
            // 
            // tsmi_data_rename
            // 
            this.tsmi_data_rename.Name = "tsmi_data_rename";
            this.tsmi_data_rename.Size = new System.Drawing.Size(171, 22);
            this.tsmi_data_rename.Text = "Rename";
            this.tsmi_data_rename.Click += new System.EventHandler(this.tsmi_data_rename_Click);
            // 
            // tsmi_data_delete
            // 
            this.tsmi_data_delete.Name = "tsmi_data_delete";
            this.tsmi_data_delete.Size = new System.Drawing.Size(171, 22);
            this.tsmi_data_delete.Text = "Delete";
            this.tsmi_data_delete.Click += new System.EventHandler(this.tsmi_data_delete_Click);
            // 
            // cms_data_separator4
            // 
            this.cms_data_separator4.Name = "cms_data_separator4";
            this.cms_data_separator4.Size = new System.Drawing.Size(168, 6);
            // 
            // tsmi_data_permissions
            // 
            this.tsmi_data_permissions.Name = "tsmi_data_permissions";
            this.tsmi_data_permissions.Size = new System.Drawing.Size(171, 22);
            this.tsmi_data_permissions.Text = "Set Permissions...";
            this.tsmi_data_permissions.Click += new System.EventHandler(this.tsmi_data_permissions_Click);
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem1,
            this.editDepartmentToolStripMenuItem1,
            this.editDataFolderToolStripMenuItem,
            this.viewToolStripMenuItem,
            this.toolsToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(992, 24);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem1
            // 
            this.fileToolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.signInToolStripMenuItem,
            this.signOutToolStripMenuItem,
            this.toolStripSeparator1,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem1.Name = "fileToolStripMenuItem1";
            this.fileToolStripMenuItem1.Size = new System.Drawing.Size(35, 20);
            this.fileToolStripMenuItem1.Text = "&File";
            // 
            // signInToolStripMenuItem
            // 
            this.signInToolStripMenuItem.Image = global::DomainAdminConsole.Properties.Resources.img_signIn;
            this.signInToolStripMenuItem.Name = "signInToolStripMenuItem";
            this.signInToolStripMenuItem.Size = new System.Drawing.Size(126, 22);
            this.signInToolStripMenuItem.Text = "Sign In";
            this.signInToolStripMenuItem.Click += new System.EventHandler(this.signInToolStripMenuItem_Click);
            // 
            // signOutToolStripMenuItem
            // 
            this.signOutToolStripMenuItem.Image = global::DomainAdminConsole.Properties.Resources.img_signOut;
            this.signOutToolStripMenuItem.Name = "signOutToolStripMenuItem";
            this.signOutToolStripMenuItem.Size = new System.Drawing.Size(126, 22);
            this.signOutToolStripMenuItem.Text = "Sign Out";
            this.signOutToolStripMenuItem.Visible = false;
            this.signOutToolStripMenuItem.Click += new System.EventHandler(this.signOutToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(123, 6);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(126, 22);
            this.exitToolStripMenuItem.Text = "Exit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // editDepartmentToolStripMenuItem1
            // 
            this.editDepartmentToolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newDepartmentToolStripMenuItem,
            this.addUserToolStripMenuItem,
            this.separator1_editDepartment,
            this.renameDepartmentToolStripMenuItem,
            this.deleteDepartmentToolStripMenuItem,
            this.separator2_editDepartment,
            this.propertiesDepartmentToolStripMenuItem});
            this.editDepartmentToolStripMenuItem1.Name = "editDepartmentToolStripMenuItem1";
            this.editDepartmentToolStripMenuItem1.Size = new System.Drawing.Size(37, 20);
            this.editDepartmentToolStripMenuItem1.Text = "&Edit";
            // 
            // newDepartmentToolStripMenuItem
            // 
            this.newDepartmentToolStripMenuItem.Name = "newDepartmentToolStripMenuItem";
            this.newDepartmentToolStripMenuItem.Size = new System.Drawing.Size(178, 22);
            this.newDepartmentToolStripMenuItem.Text = "New Department...";
            this.newDepartmentToolStripMenuItem.Click += new System.EventHandler(this.newDepartmentToolStripMenuItem_Click);
            // 
            // addUserToolStripMenuItem
            // 
            this.addUserToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addUserNewToolStripMenuItem,
            this.addUserExistingToolStripMenuItem});
            this.addUserToolStripMenuItem.Name = "addUserToolStripMenuItem";
            this.addUserToolStripMenuItem.Size = new System.Drawing.Size(178, 22);
            this.addUserToolStripMenuItem.Text = "Add User";
            this.addUserToolStripMenuItem.Click += new System.EventHandler(this.addUserToolStripMenuItem_Click);
            // 
            // addUserNewToolStripMenuItem
            // 
            this.addUserNewToolStripMenuItem.Name = "addUserNewToolStripMenuItem";
            this.addUserNewToolStripMenuItem.Size = new System.Drawing.Size(134, 22);
            this.addUserNewToolStripMenuItem.Text = "New...";
            this.addUserNewToolStripMenuItem.Click += new System.EventHandler(this.addUserNewToolStripMenuItem_Click);
            // 
            // addUserExistingToolStripMenuItem
            // 
            this.addUserExistingToolStripMenuItem.Name = "addUserExistingToolStripMenuItem";
            this.addUserExistingToolStripMenuItem.Size = new System.Drawing.Size(134, 22);
            this.addUserExistingToolStripMenuItem.Text = "Existing...";
            this.addUserExistingToolStripMenuItem.Click += new System.EventHandler(this.addUserExistingToolStripMenuItem_Click);
            // 
            // separator1_editDepartment
            // 
            this.separator1_editDepartment.Name = "separator1_editDepartment";
            this.separator1_editDepartment.Size = new System.Drawing.Size(175, 6);
            // 
            // renameDepartmentToolStripMenuItem
            // 
            this.renameDepartmentToolStripMenuItem.Name = "renameDepartmentToolStripMenuItem";
            this.renameDepartmentToolStripMenuItem.Size = new System.Drawing.Size(178, 22);
            this.renameDepartmentToolStripMenuItem.Text = "Rename";
            this.renameDepartmentToolStripMenuItem.Click += new System.EventHandler(this.renameDepartmentToolStripMenuItem_Click);
            // 
            // deleteDepartmentToolStripMenuItem
            // 
            this.deleteDepartmentToolStripMenuItem.Name = "deleteDepartmentToolStripMenuItem";
            this.deleteDepartmentToolStripMenuItem.Size = new System.Drawing.Size(178, 22);
            this.deleteDepartmentToolStripMenuItem.Text = "Delete";
            this.deleteDepartmentToolStripMenuItem.Click += new System.EventHandler(this.deleteDepartmentToolStripMenuItem_Click);
            // 
            // separator2_editDepartment
            // 
            this.separator2_editDepartment.Name = "separator2_editDepartment";
            this.separator2_editDepartment.Size = new System.Drawing.Size(175, 6);
            // 
            // propertiesDepartmentToolStripMenuItem
            // 
            this.propertiesDepartmentToolStripMenuItem.Name = "propertiesDepartmentToolStripMenuItem";
            this.propertiesDepartmentToolStripMenuItem.Size = new System.Drawing.Size(178, 22);
            this.propertiesDepartmentToolStripMenuItem.Text = "Properties";
            this.propertiesDepartmentToolStripMenuItem.Click += new System.EventHandler(this.propertiesDepartmentToolStripMenuItem_Click);
            // 
            // editDataFolderToolStripMenuItem
            // 
            this.editDataFolderToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newFolderToolStripMenuItem,
            this.toolStripSeparator7,
            this.cutDataToolStripMenuItem,
            this.copyDataToolStripMenuItem,
            this.pasteDataToolStripMenuItem,
            this.toolStripSeparator8,
            this.copyDataToFolderToolStripMenuItem,
            this.moveDataToFolderToolStripMenuItem,
            this.renameDataToolStripMenuItem,
            this.deleteDataToolStripMenuItem,
            this.toolStripSeparator9,
            this.permissionsToolStripMenuItem});
            this.editDataFolderToolStripMenuItem.Name = "editDataFolderToolStripMenuItem";
            this.editDataFolderToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
            this.editDataFolderToolStripMenuItem.Text = "&Edit";
            // 
            // newFolderToolStripMenuItem
            // 
            this.newFolderToolStripMenuItem.Name = "newFolderToolStripMenuItem";
            this.newFolderToolStripMenuItem.Size = new System.Drawing.Size(171, 22);
            this.newFolderToolStripMenuItem.Text = "New Folder...";
            this.newFolderToolStripMenuItem.Click += new System.EventHandler(this.newFolderToolStripMenuItem_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(168, 6);
            // 
            // cutDataToolStripMenuItem
            // 
            this.cutDataToolStripMenuItem.Name = "cutDataToolStripMenuItem";
            this.cutDataToolStripMenuItem.Size = new System.Drawing.Size(171, 22);
            this.cutDataToolStripMenuItem.Text = "Cut";
            this.cutDataToolStripMenuItem.Click += new System.EventHandler(this.cutDataToolStripMenuItem_Click);
            // 
            // copyDataToolStripMenuItem
            // 
            this.copyDataToolStripMenuItem.Name = "copyDataToolStripMenuItem";
            this.copyDataToolStripMenuItem.Size = new System.Drawing.Size(171, 22);
            this.copyDataToolStripMenuItem.Text = "Copy";
            this.copyDataToolStripMenuItem.Click += new System.EventHandler(this.copyDataToolStripMenuItem_Click_1);
            // 
            // pasteDataToolStripMenuItem
            // 
            this.pasteDataToolStripMenuItem.Enabled = false;
            this.pasteDataToolStripMenuItem.Name = "pasteDataToolStripMenuItem";
            this.pasteDataToolStripMenuItem.Size = new System.Drawing.Size(171, 22);
            this.pasteDataToolStripMenuItem.Text = "Paste";
            this.pasteDataToolStripMenuItem.Click += new System.EventHandler(this.pasteDataToolStripMenuItem_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(168, 6);
            // 
            // copyDataToFolderToolStripMenuItem
            // 
            this.copyDataToFolderToolStripMenuItem.Name = "copyDataToFolderToolStripMenuItem";
            this.copyDataToFolderToolStripMenuItem.Size = new System.Drawing.Size(171, 22);
            this.copyDataToFolderToolStripMenuItem.Text = "Copy To Folder...";
            this.copyDataToFolderToolStripMenuItem.Visible = false;
            this.copyDataToFolderToolStripMenuItem.Click += new System.EventHandler(this.copyDataToFolderToolStripMenuItem_Click);
            // 
            // moveDataToFolderToolStripMenuItem
            // 
            this.moveDataToFolderToolStripMenuItem.Name = "moveDataToFolderToolStripMenuItem";
            this.moveDataToFolderToolStripMenuItem.Size = new System.Drawing.Size(171, 22);
            this.moveDataToFolderToolStripMenuItem.Text = "Move To Folder...";
            this.moveDataToFolderToolStripMenuItem.Visible = false;
            this.moveDataToFolderToolStripMenuItem.Click += new System.EventHandler(this.moveDataToFolderToolStripMenuItem_Click);
            // 
            // renameDataToolStripMenuItem
            // 
            this.renameDataToolStripMenuItem.Name = "renameDataToolStripMenuItem";
            this.renameDataToolStripMenuItem.Size = new System.Drawing.Size(171, 22);
            this.renameDataToolStripMenuItem.Text = "Rename";
            this.renameDataToolStripMenuItem.Click += new System.EventHandler(this.renameDataToolStripMenuItem1_Click);
            // 
            // deleteDataToolStripMenuItem
            // 
            this.deleteDataToolStripMenuItem.Name = "deleteDataToolStripMenuItem";
            this.deleteDataToolStripMenuItem.Size = new System.Drawing.Size(171, 22);
            this.deleteDataToolStripMenuItem.Text = "Delete";
            this.deleteDataToolStripMenuItem.Click += new System.EventHandler(this.deleteDataToolStripMenuItem1_Click);
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            this.toolStripSeparator9.Size = new System.Drawing.Size(168, 6);
            // 
            // permissionsToolStripMenuItem
            // 
            this.permissionsToolStripMenuItem.Name = "permissionsToolStripMenuItem";
            this.permissionsToolStripMenuItem.Size = new System.Drawing.Size(171, 22);
            this.permissionsToolStripMenuItem.Text = "Permissions...";
            this.permissionsToolStripMenuItem.Click += new System.EventHandler(this.permissionsToolStripMenuItem_Click);
            // 
            // viewToolStripMenuItem
            // 
            this.viewToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.companyDetailsToolStripMenuItem,
            this.generalSettingsToolStripMenuItem,
            this.separator1_view,
            this.billingInfoToolStripMenuItem,
            this.formatColumnsToolStripMenuItem,
            this.refreshToolStripMenuItem});
            this.viewToolStripMenuItem.Name = "viewToolStripMenuItem";
            this.viewToolStripMenuItem.Size = new System.Drawing.Size(41, 20);
            this.viewToolStripMenuItem.Text = "&View";
            // 
            // companyDetailsToolStripMenuItem
            // 
            this.companyDetailsToolStripMenuItem.Name = "companyDetailsToolStripMenuItem";
            this.companyDetailsToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
            this.companyDetailsToolStripMenuItem.Text = "Company Details...";
            this.companyDetailsToolStripMenuItem.Click += new System.EventHandler(this.companyDetailsToolStripMenuItem_Click);
            // 
            // generalSettingsToolStripMenuItem
            // 
            this.generalSettingsToolStripMenuItem.Name = "generalSettingsToolStripMenuItem";
            this.generalSettingsToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
            this.generalSettingsToolStripMenuItem.Text = "General Settings...";
            this.generalSettingsToolStripMenuItem.Click += new System.EventHandler(this.generalSettingsToolStripMenuItem_Click);
            // 
            // separator1_view
            // 
            this.separator1_view.Name = "separator1_view";
            this.separator1_view.Size = new System.Drawing.Size(174, 6);
            // 
            // billingInfoToolStripMenuItem
            // 
            this.billingInfoToolStripMenuItem.Name = "billingInfoToolStripMenuItem";
            this.billingInfoToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
            this.billingInfoToolStripMenuItem.Text = "Billing Info";
            this.billingInfoToolStripMenuItem.Visible = false;
            this.billingInfoToolStripMenuItem.Click += new System.EventHandler(this.billingInfoToolStripMenuItem_Click);
            // 
            // formatColumnsToolStripMenuItem
            // 
            this.formatColumnsToolStripMenuItem.Name = "formatColumnsToolStripMenuItem";
            this.formatColumnsToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
            this.formatColumnsToolStripMenuItem.Text = "Format Columns";
            this.formatColumnsToolStripMenuItem.Click += new System.EventHandler(this.formatColumnsToolStripMenuItem_Click);
            // 
            // refreshToolStripMenuItem
            // 
            this.refreshToolStripMenuItem.Name = "refreshToolStripMenuItem";
            this.refreshToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
            this.refreshToolStripMenuItem.Text = "Refresh";
            this.refreshToolStripMenuItem.Click += new System.EventHandler(this.refreshToolStripMenuItem_Click);
            // 
            // toolsToolStripMenuItem
            // 
            this.toolsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.importUsersToolStripMenuItem,
            this.toolStripSeparator10,
            this.manageWebAccessToolStripMenuItem,
            this.webSettingsToolStripMenuItem,
            this.toolStripSeparator13,
            this.domainTransferToolStripMenuItem});
            this.toolsToolStripMenuItem.Name = "toolsToolStripMenuItem";
            this.toolsToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
            this.toolsToolStripMenuItem.Text = "&Tools";
            // 
            // importUsersToolStripMenuItem
            // 
            this.importUsersToolStripMenuItem.Name = "importUsersToolStripMenuItem";
            this.importUsersToolStripMenuItem.Size = new System.Drawing.Size(222, 22);
            this.importUsersToolStripMenuItem.Text = "Import Users...";
            this.importUsersToolStripMenuItem.Click += new System.EventHandler(this.importUsersToolStripMenuItem_Click);
            // 
            // toolStripSeparator10
            // 
            this.toolStripSeparator10.Name = "toolStripSeparator10";
            this.toolStripSeparator10.Size = new System.Drawing.Size(219, 6);
            // 
            // manageWebAccessToolStripMenuItem
            // 
            this.manageWebAccessToolStripMenuItem.Name = "manageWebAccessToolStripMenuItem";
            this.manageWebAccessToolStripMenuItem.Size = new System.Drawing.Size(222, 22);
            this.manageWebAccessToolStripMenuItem.Text = "Manage Web Access Links...";
            this.manageWebAccessToolStripMenuItem.Click += new System.EventHandler(this.manageWebAccessToolStripMenuItem_Click);
            // 
            // webSettingsToolStripMenuItem
            // 
            this.webSettingsToolStripMenuItem.Name = "webSettingsToolStripMenuItem";
            this.webSettingsToolStripMenuItem.Size = new System.Drawing.Size(222, 22);
            this.webSettingsToolStripMenuItem.Text = "Web Settings...";
            this.webSettingsToolStripMenuItem.Click += new System.EventHandler(this.webSettingsToolStripMenuItem_Click);
            // 
            // toolStripSeparator13
            // 
            this.toolStripSeparator13.Name = "toolStripSeparator13";
            this.toolStripSeparator13.Size = new System.Drawing.Size(219, 6);
            // 
            // domainTransferToolStripMenuItem
            // 
            this.domainTransferToolStripMenuItem.Name = "domainTransferToolStripMenuItem";
            this.domainTransferToolStripMenuItem.Size = new System.Drawing.Size(222, 22);
            this.domainTransferToolStripMenuItem.Text = "Service Account Transfer...";
            this.domainTransferToolStripMenuItem.Click += new System.EventHandler(this.domainTransferToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(40, 20);
            this.helpToolStripMenuItem.Text = "&Help";
            this.helpToolStripMenuItem.Click += new System.EventHandler(this.helpToolStripMenuItem_Click);
            // 
            // cms_domain
            // 
            this.cms_domain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmi_domain_companyDetails,
            this.cms_domain_separator1,
            this.tsmi_domain_new,
            this.tsmi_domain_newUserGroup,
            this.tsmi_domain_viewDepartment,
            this.cms_domain_separator2,
            this.tsmi_domain_renameDepartment,
            this.tsmi_domain_deleteDepartment});
            this.cms_domain.Name = "cms_domain";
            this.cms_domain.Size = new System.Drawing.Size(185, 148);
            // 
            // tsmi_domain_companyDetails
            // 
            this.tsmi_domain_companyDetails.Name = "tsmi_domain_companyDetails";
            this.tsmi_domain_companyDetails.Size = new System.Drawing.Size(184, 22);
            this.tsmi_domain_companyDetails.Text = "Company Details...";
            this.tsmi_domain_companyDetails.Click += new System.EventHandler(this.tsmi_domain_companyDetails_Click);
            // 
            // cms_domain_separator1
            // 
            this.cms_domain_separator1.Name = "cms_domain_separator1";
            this.cms_domain_separator1.Size = new System.Drawing.Size(181, 6);
            // 
            // tsmi_domain_new
            // 
            this.tsmi_domain_new.Name = "tsmi_domain_new";
            this.tsmi_domain_new.Size = new System.Drawing.Size(184, 22);
            this.tsmi_domain_new.Text = "New Department...";
            this.tsmi_domain_new.Click += new System.EventHandler(this.tsmi_domain_new_Click);
            // 
            // tsmi_domain_newUserGroup
            // 
            this.tsmi_domain_newUserGroup.Name = "tsmi_domain_newUserGroup";
            this.tsmi_domain_newUserGroup.Size = new System.Drawing.Size(184, 22);
            this.tsmi_domain_newUserGroup.Text = "New User Group...";
            this.tsmi_domain_newUserGroup.Click += new System.EventHandler(this.tsmi_domain_newUserGroup_Click);
            // 
            // tsmi_domain_viewDepartment
            // 
            this.tsmi_domain_viewDepartment.Name = "tsmi_domain_viewDepartment";
            this.tsmi_domain_viewDepartment.Size = new System.Drawing.Size(184, 22);
            this.tsmi_domain_viewDepartment.Text = "View Department...";
            this.tsmi_domain_viewDepartment.Click += new System.EventHandler(this.tsmi_domain_viewDepartment_Click);
            // 
            // cms_domain_separator2
            // 
            this.cms_domain_separator2.Name = "cms_domain_separator2";
            this.cms_domain_separator2.Size = new System.Drawing.Size(181, 6);
            // 
            // tsmi_domain_renameDepartment
            // 
            this.tsmi_domain_renameDepartment.Name = "tsmi_domain_renameDepartment";
            this.tsmi_domain_renameDepartment.Size = new System.Drawing.Size(184, 22);
            this.tsmi_domain_renameDepartment.Text = "Rename Department";
            this.tsmi_domain_renameDepartment.Click += new System.EventHandler(this.tsmi_domain_renameDepartment_Click);
            // 
            // tsmi_domain_deleteDepartment
            // 
            this.tsmi_domain_deleteDepartment.Name = "tsmi_domain_deleteDepartment";
            this.tsmi_domain_deleteDepartment.Size = new System.Drawing.Size(184, 22);
            this.tsmi_domain_deleteDepartment.Text = "Delete Department";
            this.tsmi_domain_deleteDepartment.Click += new System.EventHandler(this.tsmi_domain_deleteDepartment_Click);
            // 
            // cms_user
            // 
            this.cms_user.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmi_user_openToolStripMenuItem,
            this.tsmi_user_enableUser,
            this.tsmi_user_disableUser,
            this.tsmi_user_removeFromUserGroup,
            this.tsmi_user_removeFromDepartment,
            this.tsmi_user_deleteUser,
            this.toolStripSeparator2,
            this.tsmi_user_resetPassword,
            this.toolStripSeparator3,
            this.tsmi_user_showLicenseAssign,
            this.tsmi_user_viewPermissions});
            this.cms_user.Name = "cms_user";
            this.cms_user.Size = new System.Drawing.Size(210, 214);
            // 
            // tsmi_user_openToolStripMenuItem
            // 
            this.tsmi_user_openToolStripMenuItem.Name = "tsmi_user_openToolStripMenuItem";
            this.tsmi_user_openToolStripMenuItem.Size = new System.Drawing.Size(209, 22);
            this.tsmi_user_openToolStripMenuItem.Text = "Open...";
            this.tsmi_user_openToolStripMenuItem.Click += new System.EventHandler(this.tsmi_user_openToolStripMenuItem_Click);
            // 
            // tsmi_user_enableUser
            // 
            this.tsmi_user_enableUser.Name = "tsmi_user_enableUser";
            this.tsmi_user_enableUser.Size = new System.Drawing.Size(209, 22);
            this.tsmi_user_enableUser.Text = "Enable User";
            this.tsmi_user_enableUser.Click += new System.EventHandler(this.tsmi_user_enableUser_Click);
            // 
            // tsmi_user_disableUser
            // 
            this.tsmi_user_disableUser.Name = "tsmi_user_disableUser";
            this.tsmi_user_disableUser.Size = new System.Drawing.Size(209, 22);
            this.tsmi_user_disableUser.Text = "Disable User";
            this.tsmi_user_disableUser.Click += new System.EventHandler(this.tsmi_user_disableUser_Click);
            // 
            // tsmi_user_removeFromUserGroup
            // 
            this.tsmi_user_removeFromUserGroup.Name = "tsmi_user_removeFromUserGroup";
            this.tsmi_user_removeFromUserGroup.Size = new System.Drawing.Size(209, 22);
            this.tsmi_user_removeFromUserGroup.Text = "Remove from User Group";
            this.tsmi_user_removeFromUserGroup.Click += new System.EventHandler(this.tsmi_user_removeFromUserGroup_Click);
            // 
            // tsmi_user_removeFromDepartment
            // 
            this.tsmi_user_removeFromDepartment.Name = "tsmi_user_removeFromDepartment";
            this.tsmi_user_removeFromDepartment.Size = new System.Drawing.Size(209, 22);
            this.tsmi_user_removeFromDepartment.Text = "Remove from Department";
            this.tsmi_user_removeFromDepartment.Click += new System.EventHandler(this.tsmi_user_removeFromDepartment_Click);
            // 
            // tsmi_user_deleteUser
            // 
            this.tsmi_user_deleteUser.Name = "tsmi_user_deleteUser";
            this.tsmi_user_deleteUser.Size = new System.Drawing.Size(209, 22);
            this.tsmi_user_deleteUser.Text = "Delete User";
            this.tsmi_user_deleteUser.Click += new System.EventHandler(this.tsmi_user_deleteUser_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(206, 6);
            // 
            // tsmi_user_resetPassword
            // 
            this.tsmi_user_resetPassword.Name = "tsmi_user_resetPassword";
            this.tsmi_user_resetPassword.Size = new System.Drawing.Size(209, 22);
            this.tsmi_user_resetPassword.Text = "Reset Password...";
            this.tsmi_user_resetPassword.Click += new System.EventHandler(this.tsmi_user_resetPassword_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(206, 6);
            // 
            // tsmi_user_showLicenseAssign
            // 
            this.tsmi_user_showLicenseAssign.Name = "tsmi_user_showLicenseAssign";
            this.tsmi_user_showLicenseAssign.Size = new System.Drawing.Size(209, 22);
            this.tsmi_user_showLicenseAssign.Text = "View Assigned Licenses…";
            this.tsmi_user_showLicenseAssign.Click += new System.EventHandler(this.tsmi_user_showLicenseAssign_Click);
            // 
            // tsmi_user_viewPermissions
            // 
            this.tsmi_user_viewPermissions.Name = "tsmi_user_viewPermissions";
            this.tsmi_user_viewPermissions.Size = new System.Drawing.Size(209, 22);
            this.tsmi_user_viewPermissions.Text = "View User Permissions…";
            this.tsmi_user_viewPermissions.Click += new System.EventHandler(this.tsmi_user_viewPermissions_Click);
            // 
            // sc_global
            // 
            this.sc_global.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.sc_global.IsSplitterFixed = true;
            this.sc_global.Location = new System.Drawing.Point(20, 500);
            this.sc_global.Name = "sc_global";
            this.sc_global.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // sc_global.Panel1
            // 
            this.sc_global.Panel1.Controls.Add(this.ts_data);
            this.sc_global.Panel1.Controls.Add(this.ts_domain);
            this.sc_global.Panel1.Controls.Add(this.ts_main);
            this.sc_global.Size = new System.Drawing.Size(928, 100);
            this.sc_global.SplitterDistance = 25;
            this.sc_global.SplitterWidth = 1;
            this.sc_global.TabIndex = 8;
            // 
            // ts_data
            // 
            this.ts_data.Dock = System.Windows.Forms.DockStyle.None;
            this.ts_data.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsb_data_newFolder,
            this.toolStripSeparator11,
            this.tsb_data_cut,
            this.tsb_data_copy,
            this.tsb_data_paste,
            this.toolStripSeparator12,
            this.tsb_data_delete,
            this.tsb_data_permissions});
            this.ts_data.Location = new System.Drawing.Point(483, 0);
            this.ts_data.Name = "ts_data";
            this.ts_data.Size = new System.Drawing.Size(162, 25);
            this.ts_data.TabIndex = 4;
            // 
            // tsb_data_newFolder
            // 
            this.tsb_data_newFolder.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsb_data_newFolder.Image = ((System.Drawing.Image)(resources.GetObject("tsb_data_newFolder.Image")));
            this.tsb_data_newFolder.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsb_data_newFolder.Name = "tsb_data_newFolder";
            this.tsb_data_newFolder.Size = new System.Drawing.Size(23, 22);
            this.tsb_data_newFolder.Text = "New Folder";
            this.tsb_data_newFolder.Click += new System.EventHandler(this.tsb_data_newFolder_Click);
            // 
            // toolStripSeparator11
            // 
            this.toolStripSeparator11.Name = "toolStripSeparator11";
            this.toolStripSeparator11.Size = new System.Drawing.Size(6, 25);
            // 
            // tsb_data_cut
            // 
            this.tsb_data_cut.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsb_data_cut.Image = ((System.Drawing.Image)(resources.GetObject("tsb_data_cut.Image")));
            this.tsb_data_cut.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsb_data_cut.Name = "tsb_data_cut";
            this.tsb_data_cut.Size = new System.Drawing.Size(23, 22);
            this.tsb_data_cut.Text = "Cut";
            this.tsb_data_cut.Click += new System.EventHandler(this.tsb_data_cut_Click);
            // 
            // tsb_data_copy
            // 
            this.tsb_data_copy.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsb_data_copy.Image = ((System.Drawing.Image)(resources.GetObject("tsb_data_copy.Image")));
            this.tsb_data_copy.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsb_data_copy.Name = "tsb_data_copy";
            this.tsb_data_copy.Size = new System.Drawing.Size(23, 22);
            this.tsb_data_copy.Text = "Copy";
            this.tsb_data_copy.Click += new System.EventHandler(this.tsb_data_copy_Click);
            // 
            // tsb_data_paste
            // 
            this.tsb_data_paste.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsb_data_paste.Enabled = false;
            this.tsb_data_paste.Image = ((System.Drawing.Image)(resources.GetObject("tsb_data_paste.Image")));
            this.tsb_data_paste.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsb_data_paste.Name = "tsb_data_paste";
            this.tsb_data_paste.Size = new System.Drawing.Size(23, 22);
            this.tsb_data_paste.Text = "Paste";
            this.tsb_data_paste.Click += new System.EventHandler(this.tsb_data_paste_Click);
            // 
            // toolStripSeparator12
            // 
            this.toolStripSeparator12.Name = "toolStripSeparator12";
            this.toolStripSeparator12.Size = new System.Drawing.Size(6, 25);
            // 
            // tsb_data_delete
            // 
            this.tsb_data_delete.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsb_data_delete.Image = ((System.Drawing.Image)(resources.GetObject("tsb_data_delete.Image")));
            this.tsb_data_delete.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsb_data_delete.Name = "tsb_data_delete";
            this.tsb_data_delete.Size = new System.Drawing.Size(23, 22);
            this.tsb_data_delete.Text = "Delete Folder";
            this.tsb_data_delete.Click += new System.EventHandler(this.tsb_data_delete_Click);
            // 
            // tsb_data_permissions
            // 
            this.tsb_data_permissions.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsb_data_permissions.Image = ((System.Drawing.Image)(resources.GetObject("tsb_data_permissions.Image")));
            this.tsb_data_permissions.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsb_data_permissions.Name = "tsb_data_permissions";
            this.tsb_data_permissions.Size = new System.Drawing.Size(23, 22);
            this.tsb_data_permissions.Text = "Set Permissions";
            this.tsb_data_permissions.Click += new System.EventHandler(this.tsb_data_permissions_Click);
            // 
            // ts_domain
            // 
            this.ts_domain.Dock = System.Windows.Forms.DockStyle.None;
            this.ts_domain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsb_domain_newUser,
            this.tsb_domain_newDepartment,
            this.ts_domain_separator1,
            this.tsb_domain_delete});
            this.ts_domain.Location = new System.Drawing.Point(305, 0);
            this.ts_domain.Name = "ts_domain";
            this.ts_domain.Size = new System.Drawing.Size(87, 25);
            this.ts_domain.TabIndex = 3;
            // 
            // tsb_domain_newUser
            // 
            this.tsb_domain_newUser.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsb_domain_newUser.Image = ((System.Drawing.Image)(resources.GetObject("tsb_domain_newUser.Image")));
            this.tsb_domain_newUser.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsb_domain_newUser.Name = "tsb_domain_newUser";
            this.tsb_domain_newUser.Size = new System.Drawing.Size(23, 22);
            this.tsb_domain_newUser.Text = "New User";
            this.tsb_domain_newUser.Click += new System.EventHandler(this.tsb_domain_newUser_Click);
            // 
            // tsb_domain_newDepartment
            // 
            this.tsb_domain_newDepartment.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsb_domain_newDepartment.Image = ((System.Drawing.Image)(resources.GetObject("tsb_domain_newDepartment.Image")));
            this.tsb_domain_newDepartment.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsb_domain_newDepartment.Name = "tsb_domain_newDepartment";
            this.tsb_domain_newDepartment.Size = new System.Drawing.Size(23, 22);
            this.tsb_domain_newDepartment.Text = "New Department";
            this.tsb_domain_newDepartment.Click += new System.EventHandler(this.tsb_domain_newDepartment_Click);
            // 
            // ts_domain_separator1
            // 
            this.ts_domain_separator1.Name = "ts_domain_separator1";
            this.ts_domain_separator1.Size = new System.Drawing.Size(6, 25);
            // 
            // tsb_domain_delete
            // 
            this.tsb_domain_delete.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsb_domain_delete.Image = ((System.Drawing.Image)(resources.GetObject("tsb_domain_delete.Image")));
            this.tsb_domain_delete.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsb_domain_delete.Name = "tsb_domain_delete";
            this.tsb_domain_delete.Size = new System.Drawing.Size(23, 22);
            this.tsb_domain_delete.Text = "Delete Department";
            this.tsb_domain_delete.Click += new System.EventHandler(this.tsb_domain_delete_Click);
            // 
            // ts_main
            // 
            this.ts_main.Dock = System.Windows.Forms.DockStyle.None;
            this.ts_main.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsb_signIn,
            this.tsb_signOut,
            this.toolStripSeparator4,
            this.tsb_back,
            this.tsb_forward,
            this.toolStripSeparator5,
            this.tsb_up,
            this.tsb_refresh,
            this.toolStripSeparator6,
            this.tsb_help});
            this.ts_main.Location = new System.Drawing.Point(0, 0);
            this.ts_main.Name = "ts_main";
            this.ts_main.Size = new System.Drawing.Size(205, 25);
            this.ts_main.TabIndex = 2;
            // 
            // tsb_signIn
            // 
            this.tsb_signIn.Image = global::DomainAdminConsole.Properties.Resources.img_signIn;
            this.tsb_signIn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsb_signIn.Name = "tsb_signIn";
            this.tsb_signIn.Size = new System.Drawing.Size(60, 22);
            this.tsb_signIn.Text = "Sign In";
            this.tsb_signIn.Click += new System.EventHandler(this.tsb_signIn_Click);
            // 
            // tsb_signOut
            // 
            this.tsb_signOut.Image = global::DomainAdminConsole.Properties.Resources.img_signOut;
            this.tsb_signOut.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsb_signOut.Name = "tsb_signOut";
            this.tsb_signOut.Size = new System.Drawing.Size(68, 22);
            this.tsb_signOut.Text = "Sign Out";
            this.tsb_signOut.Visible = false;
            this.tsb_signOut.Click += new System.EventHandler(this.tsb_signOut_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 25);
            // 
            // tsb_back
            // 
            this.tsb_back.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsb_back.Enabled = false;
            this.tsb_back.Image = ((System.Drawing.Image)(resources.GetObject("tsb_back.Image")));
            this.tsb_back.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsb_back.Name = "tsb_back";
            this.tsb_back.Size = new System.Drawing.Size(23, 22);
            this.tsb_back.Text = "Back";
            this.tsb_back.Click += new System.EventHandler(this.tsb_back_Click);
            // 
            // tsb_forward
            // 
            this.tsb_forward.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsb_forward.Enabled = false;
            this.tsb_forward.Image = ((System.Drawing.Image)(resources.GetObject("tsb_forward.Image")));
            this.tsb_forward.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsb_forward.Name = "tsb_forward";
            this.tsb_forward.Size = new System.Drawing.Size(23, 22);
            this.tsb_forward.Text = "Forward";
            this.tsb_forward.Click += new System.EventHandler(this.tsb_forward_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(6, 25);
            // 
            // tsb_up
            // 
            this.tsb_up.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsb_up.Image = ((System.Drawing.Image)(resources.GetObject("tsb_up.Image")));
            this.tsb_up.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsb_up.Name = "tsb_up";
            this.tsb_up.Size = new System.Drawing.Size(23, 22);
            this.tsb_up.Text = "Up";
            this.tsb_up.Click += new System.EventHandler(this.tsb_up_Click);
            // 
            // tsb_refresh
            // 
            this.tsb_refresh.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsb_refresh.Image = ((System.Drawing.Image)(resources.GetObject("tsb_refresh.Image")));
            this.tsb_refresh.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsb_refresh.Name = "tsb_refresh";
            this.tsb_refresh.Size = new System.Drawing.Size(23, 22);
            this.tsb_refresh.Text = "Refresh";
            this.tsb_refresh.Click += new System.EventHandler(this.tsb_refresh_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(6, 25);
            // 
            // tsb_help
            // 
            this.tsb_help.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsb_help.Image = ((System.Drawing.Image)(resources.GetObject("tsb_help.Image")));
            this.tsb_help.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsb_help.Name = "tsb_help";
            this.tsb_help.Size = new System.Drawing.Size(23, 22);
            this.tsb_help.Text = "Help";
            this.tsb_help.Click += new System.EventHandler(this.tsb_help_Click);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(992, 525);
            this.Controls.Add(this.sc_global);
            this.Controls.Add(this.sc_main);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.menuStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.MinimumSize = new System.Drawing.Size(500, 525);
            this.Name = "MainForm";
            this.Text = "braveBex OutShare Service Account Administration";
            this.Resize += new System.EventHandler(this.MainForm_Resize);
            this.Shown += new System.EventHandler(this.MainForm_Shown);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.sc_main.Panel1.ResumeLayout(false);
            this.sc_main.Panel2.ResumeLayout(false);
            this.sc_main.ResumeLayout(false);
            this.cms_domainList.ResumeLayout(false);
            this.sc_departments.Panel1.ResumeLayout(false);
            this.sc_departments.Panel2.ResumeLayout(false);
            this.sc_departments.ResumeLayout(false);
            this.p_mainRight.ResumeLayout(false);
            this.p_users.ResumeLayout(false);
            this.p_data.ResumeLayout(false);
            this.p_licenses.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pb_licenses)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.cms_data.ResumeLayout(false);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.cms_domain.ResumeLayout(false);
            this.cms_user.ResumeLayout(false);
            this.sc_global.Panel1.ResumeLayout(false);
            this.sc_global.Panel1.PerformLayout();
            this.sc_global.ResumeLayout(false);
            this.ts_data.ResumeLayout(false);
            this.ts_data.PerformLayout();
            this.ts_domain.ResumeLayout(false);
            this.ts_domain.PerformLayout();
            this.ts_main.ResumeLayout(false);
            this.ts_main.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

    }
}
