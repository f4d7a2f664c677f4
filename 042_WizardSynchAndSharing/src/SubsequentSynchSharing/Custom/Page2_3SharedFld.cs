/*
 * A wizard page that lists the users a folder selection is shared with and collects their
 * permissions. It then writes a copy of each user into every folder of the static Outlook folder
 * tree that has sharing on and is not already shared. In custom mode the user picks a contact in
 * the list, and checkbox changes are written into that contact's permissions. Otherwise one set of
 * checkboxes applies to all users, and list selection is cleared at once. The checkbox handlers
 * are detached while the page itself sets the boxes, so that loading a contact's flags never
 * writes them back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Wizard;
using TeamServer.Client.OutlookItems;
using TalleLix.User;
using TalleLix.Common;
using TalleLix.SDK;
using TeamServer.Configuration;
using TreeNodeTag = TalleLix.SDK.OlFolderTree.TreeNodeTag;

namespace WizardSynchAndSharing.SubsequentSynchSharing.Custom
{
    public class Page2_3SharedFld : WizardPage
    {
        private IContainer components;
        private TextBox textBox1;
        private Label label1;
        private ListView listView1;
        private Label label4;
        private GroupBox groupBox1;
        private CheckBox ch_Read;
        private CheckBox ch_modify;
        private CheckBox ch_Delete;
        private CheckBox ch_ViewFreeBusy;
        private CheckBox ch_Create;
        private GroupBox groupBox4;
        private GroupBox groupBox2;
        private Label label2;
        private ColumnHeader columnHeader1;
        /// <summary>
        /// Contacts keyed by string. Only the values are used, each cast to Contact, both to fill
        /// the list and to build folder users in non-custom mode.
        /// </summary>
        private Hashtable contacts;
        /// <summary>
        /// True selects per-user permissions; false applies one permission set to every user.
        /// </summary>
        private bool customWizard;
        /// <summary>
        /// Delegate instances kept in fields so SubcribeToCheckedChangedEvents and the constructor
        /// can detach and reattach the same handlers.
        /// </summary>
        private EventHandler userChanged_event;
        private EventHandler readChecked_event;
        private EventHandler modifyChecked_event;
        private EventHandler deleteChecked_event;
        private EventHandler createChecked_event;
        private EventHandler viewFreeBusyChecked_event;

        /// <summary>
        /// Attached only in non-custom mode, where it deselects any item the user clicks.
        /// </summary>
        private ListViewItemSelectionChangedEventHandler itemSelectionChanged_event;

        #region Component Designer generated code

        protected override void Dispose( bool disposing )
        {
            if( disposing && components != null ) 
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        private void InitializeComponent()
        {
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.listView1 = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.label4 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.ch_Read = new System.Windows.Forms.CheckBox();
            this.ch_modify = new System.Windows.Forms.CheckBox();
            this.ch_Delete = new System.Windows.Forms.CheckBox();
            this.ch_ViewFreeBusy = new System.Windows.Forms.CheckBox();
            this.ch_Create = new System.Windows.Forms.CheckBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // textBox1
            // 
            this.textBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBox1.Location = new System.Drawing.Point(14, 42);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.Size = new System.Drawing.Size(342, 42);
            this.textBox1.TabIndex = 5;
            this.textBox1.Text = "Define user permissions for your shared folders:\r\n{0}";
            this.textBox1.TextChanged += new System.EventHandler(this.textBox1_TextChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.label1.Location = new System.Drawing.Point(10, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(196, 20);
            this.label1.TabIndex = 12;
            this.label1.Text = "Folder Sharing - Step 3";
            // 
            // listView1
            // 
            this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            this.listView1.HideSelection = false;
            this.listView1.Location = new System.Drawing.Point(15, 103);
            this.listView1.MultiSelect = false;
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(360, 104);
            this.listView1.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.listView1.TabIndex = 16;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.label4.Location = new System.Drawing.Point(11, 219);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(79, 13);
            this.label4.TabIndex = 19;
            this.label4.Text = "Permissions {0}";
            // 
            // groupBox1
            // 
            this.groupBox1.Location = new System.Drawing.Point(73, 225);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(299, 2);
            this.groupBox1.TabIndex = 18;
            this.groupBox1.TabStop = false;
            this.groupBox1.Tag = "";
            // 
            // ch_Read
            // 
            this.ch_Read.AutoSize = true;
            this.ch_Read.Checked = true;
            this.ch_Read.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ch_Read.Location = new System.Drawing.Point(28, 237);
            this.ch_Read.Name = "ch_Read";
            this.ch_Read.Size = new System.Drawing.Size(52, 17);
            this.ch_Read.TabIndex = 20;
            this.ch_Read.Text = "Read";
            this.ch_Read.UseVisualStyleBackColor = true;
            // 
            // ch_modify
            // 
            this.ch_modify.AutoSize = true;
            this.ch_modify.Location = new System.Drawing.Point(86, 237);
            this.ch_modify.Name = "ch_modify";
            this.ch_modify.Size = new System.Drawing.Size(57, 17);
            this.ch_modify.TabIndex = 21;
            this.ch_modify.Text = "Modify";
            this.ch_modify.UseVisualStyleBackColor = true;
            // 
            // ch_Delete
            // 
            this.ch_Delete.AutoSize = true;
            this.ch_Delete.Location = new System.Drawing.Point(149, 237);
            this.ch_Delete.Name = "ch_Delete";
            this.ch_Delete.Size = new System.Drawing.Size(57, 17);
            this.ch_Delete.TabIndex = 22;
            this.ch_Delete.Text = "Delete";
            this.ch_Delete.UseVisualStyleBackColor = true;
            // 
            // ch_ViewFreeBusy
            // 
            this.ch_ViewFreeBusy.AutoSize = true;
            this.ch_ViewFreeBusy.Location = new System.Drawing.Point(28, 260);
            this.ch_ViewFreeBusy.Name = "ch_ViewFreeBusy";
            this.ch_ViewFreeBusy.Size = new System.Drawing.Size(277, 17);
            this.ch_ViewFreeBusy.TabIndex = 23;
            this.ch_ViewFreeBusy.Text = "View Free/Busy information (for Calendar folders only)";
            this.ch_ViewFreeBusy.UseVisualStyleBackColor = true;
            // 
            // ch_Create
            // 
            this.ch_Create.AutoSize = true;
            this.ch_Create.Location = new System.Drawing.Point(212, 237);
            this.ch_Create.Name = "ch_Create";
            this.ch_Create.Size = new System.Drawing.Size(57, 17);
            this.ch_Create.TabIndex = 24;
            this.ch_Create.Text = "Create";
            this.ch_Create.UseVisualStyleBackColor = true;
            // 
            // groupBox4
            // 
            this.groupBox4.Location = new System.Drawing.Point(-19, 34);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(417, 2);
            this.groupBox4.TabIndex = 25;
            this.groupBox4.TabStop = false;
            // 
            // groupBox2
            // 
            this.groupBox2.Location = new System.Drawing.Point(89, 93);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(286, 2);
            this.groupBox2.TabIndex = 18;
            this.groupBox2.TabStop = false;
            this.groupBox2.Tag = "";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.label2.Location = new System.Drawing.Point(11, 87);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(63, 13);
            this.label2.TabIndex = 19;
            this.label2.Text = "Shared with";
            // 
            // Page2_3SharedFld
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label4);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.ch_Create);
            this.Controls.Add(this.ch_ViewFreeBusy);
            this.Controls.Add(this.ch_Delete);
            this.Controls.Add(this.ch_modify);
            this.Controls.Add(this.ch_Read);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.listView1);
            this.Controls.Add(this.textBox1);
            this.Name = "Page2_3SharedFld";
            this.Load += new System.EventHandler(this.Page2_3SharedFld_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        /// <summary>
        /// Builds the non-custom page, where all users share one permission set.
        /// </summary>
        public Page2_3SharedFld( Hashtable contacts )
            : this(contacts, false)
        {
        }
        public Page2_3SharedFld(Hashtable contacts, bool customWizard)
        {
            // Must run first: every later line uses the designer-created controls.
            InitializeComponent();
            this.customWizard = customWizard;
            this.contacts = contacts;
            // Item images come from this shared list, indexed by imageIndex.
            listView1.SmallImageList = TalleLix.User.SharingUsersPane.User_Images;
            listView1.Items.Clear();
            ch_Read.Checked = true;

            // First column gets three quarters of the page width, e.g. a page 400 wide gives a
            // column 300 wide.
            listView1.Columns[0].Width = (this.Width * 3) / 4;

            // Each contact object itself becomes an item Tag, so later edits through the Tag
            // change the Hashtable's contacts.
            foreach (string tmp in contacts.Keys)
                this.SetUser((Contact)contacts[tmp]);

            userChanged_event = new EventHandler(listView1_SelectedIndexChanged);
            itemSelectionChanged_event = new ListViewItemSelectionChangedEventHandler(listView1_ItemSelectionChanged);
            if (customWizard)
            {
                // Fills the {0} placeholder of the designer text. After this the placeholder is
                // gone, so a second Format would leave the text as is.
                textBox1.Text = string.Format(textBox1.Text, "Define permissions for each user. If you do not specify permission, user will get \"Read\" permission");
                label4.Text = string.Format(label4.Text, "for selected user");
                // Removing before adding keeps the selection handler attached once.
                this.listView1.SelectedIndexChanged -= userChanged_event;
                this.listView1.SelectedIndexChanged += userChanged_event;
                listView1.HideSelection = false;
            }
            else
            {
                textBox1.Text = string.Format(textBox1.Text, "You can set same permissions for all users");
                label4.Text = string.Format(label4.Text, "for all users");
                // Non-custom mode drops the selection handler, so selecting never loads a contact
                // into the checkboxes.
                this.listView1.SelectedIndexChanged -= userChanged_event;
                this.listView1.ItemSelectionChanged -= itemSelectionChanged_event;
                this.listView1.ItemSelectionChanged += itemSelectionChanged_event;
            }
            readChecked_event = new EventHandler(ch_Read_CheckedChanged);
            modifyChecked_event = new EventHandler(ch_modify_CheckedChanged);
            deleteChecked_event = new EventHandler(ch_Delete_CheckedChanged);
            viewFreeBusyChecked_event = new EventHandler(ch_ViewFreeBusy_CheckedChanged);
            createChecked_event = new EventHandler(ch_Create_CheckedChanged);
            // Detaching before attaching leaves each checkbox with one copy of its handler.
            SubcribeToCheckedChangedEvents(false);
            SubcribeToCheckedChangedEvents(true);
        }

        /// <summary>
        /// True attaches all five CheckedChanged handlers; false detaches them.
        /// </summary>
        private void SubcribeToCheckedChangedEvents(bool subscribe)
        {
            if (subscribe)
            {
                ch_Read.CheckedChanged += readChecked_event;
                ch_modify.CheckedChanged += modifyChecked_event;
                ch_Delete.CheckedChanged += deleteChecked_event;
                ch_Create.CheckedChanged += createChecked_event;
                ch_ViewFreeBusy.CheckedChanged += viewFreeBusyChecked_event;
            }
            else
            {
                ch_Read.CheckedChanged -= readChecked_event;
                ch_modify.CheckedChanged -= modifyChecked_event;
                ch_Delete.CheckedChanged -= deleteChecked_event;
                ch_Create.CheckedChanged -= createChecked_event;
                ch_ViewFreeBusy.CheckedChanged -= viewFreeBusyChecked_event;
            }
        }

        /// <summary>
        /// The item shows contact.ToString() and keeps the contact in Tag. In non-custom mode its
        /// back color is set to the list's own.
        /// </summary>
        public void SetUser(Contact contact)
        {
            ListViewItem item = new ListViewItem(contact.ToString(), imageIndex(contact));
            item.Tag = contact;
            if (!customWizard)
                item.BackColor = this.listView1.BackColor;
            listView1.Items.Add(item);
        }

        /// <summary>
        /// Maps contact type to an image index: Group 3, External 2, Pending 1, User 0, and any
        /// other type 0.
        /// </summary>
        private int imageIndex(Contact contact)
        {
            switch (contact.type)
            {
                case Contact.ContactType.Group:
                    return 3;
                case Contact.ContactType.External:
                    return 2;
                case Contact.ContactType.Pending:
                    return 1;
                case Contact.ContactType.User:
                    return 0;
                default:
                    return 0;
            }
        }

        #region nextPage
        /// <summary>
        /// Null until BeforeNext sets it, so NextPage returns null before the first Next.
        /// </summary>
        Wizard.WizardPage _next;

        public override Wizard.WizardPage NextPage
        {
            get
            {
                
                    return _next;
               
            }
        }
        #endregion nextPage

        #region isLastPage
        public override bool IsLastPage
        {
            get
            {
                return false;
            }
        }
        #endregion isLastPage

        #region beforeNext
        /// <summary>
        /// Custom mode always advances, to a duplicates page that is created once and then reused.
        /// Otherwise it builds one permission value and requires Read or View Free/Busy before
        /// advancing.
        /// </summary>
        public override bool BeforeNext()
        {
            base.BeforeNext();

            string productName = OutShareSettings.ProductName;
            MessageBoxButtons messageBoxButtons = MessageBoxButtons.OK;
            string messageBoxText = "No permissions have been defined for the selected users.\r\nPlease set permissions to continue.";

            if (customWizard)
            {
                // With no tree, no folder gets users, but the page still advances.
                if (StaticOlFolderTree.TreeView != null)
                {
                    InitCustomPermForUsers(StaticOlFolderTree.TreeView.ReturnNode(0));
                }
                if (duplicates == null)
                    duplicates = new WizardSynchAndSharing.FirstSynchSharing.custom.Page5_Duplicates();
                _next = duplicates;
                return true;
            }

            // Kept in a field because InitUsers reads it for every contact. Example: Read and
            // Create checked give Read|Create.
            perm = (TSPermissions)0;
            if (ch_Read.Checked)
                perm |= TSPermissions.Read;
            if (ch_modify.Checked)
                perm |= TSPermissions.Modify;
            if (ch_Delete.Checked)
                perm |= TSPermissions.Delete;
            if (ch_Create.Checked)
                perm |= TSPermissions.Create;
            if (ch_ViewFreeBusy.Checked)
                perm |= TSPermissions.ViewFreeBusy;

            // Modify, Delete or Create alone do not count; the page shows the message and stays.
            if (!ch_Read.Checked && !ch_ViewFreeBusy.Checked)
            {
                System.Windows.Forms.MessageBox.Show(this, messageBoxText, productName, messageBoxButtons, System.Windows.Forms.MessageBoxIcon.Exclamation);
                return false;
            }
            if (StaticOlFolderTree.TreeView != null)
            {
                InitUsers(StaticOlFolderTree.TreeView.ReturnNode(0));
        }
            // A new Page4_SynchFolders is made on each Next.
            _next = new Page4_SynchFolders();
            return true;
        }
        #endregion

        #region beforeBack
        public override bool BeforeBack()
        {
            return true;
        }
        #endregion beforeBack

        #region onInitialize
        /// <summary>
        /// The View Free/Busy box is shown only when a calendar folder is checked in the tree. In
        /// custom mode the first item is selected, if none is, so the boxes show a real contact.
        /// </summary>
        protected override void BeforeActivate()
        {
            base.BeforeActivate();
            listView1.BringToFront();
            ch_ViewFreeBusy.Visible = StaticOlFolderTree.TreeView.IsOfCalendarTypeChecked();
            if (customWizard)
            {
                if (listView1.Items.Count > 0 && listView1.SelectedIndices.Count == 0)
                    listView1.SelectedIndices.Add(0);
            }
        }
        
        #endregion onInitialize
        
        #region InitCustomPermForUsbers
        /// <summary>
        /// Walks the children of node recursively. For each folder with sharing on that is not yet
        /// shared, it resets its users and adds a copy of every listed contact with that contact's
        /// own permissions.
        /// </summary>
        private void InitCustomPermForUsers(TreeNode node)
        {
            foreach (TreeNode childNode in node.Nodes)
            {
                if (((TreeNodeTag)childNode.Tag).folderInfo.SharingOn && !((TreeNodeTag)childNode.Tag).alreadyShared)
                {
                    ((TreeNodeTag)childNode.Tag).folderInfo.InitSharedUsers();

                    foreach (ListViewItem x in listView1.Items)
                    {
                        // The copy constructor is followed by an explicit type copy, and the
                        // folder gets the copy, not the list's contact.
                        Contact contact = new Contact((Contact)x.Tag);
                        contact.type = (((Contact)x.Tag).type);
                        // Bit 256 is the one the selection handler reads into the View Free/Busy
                        // box. On a calendar folder the permissions become View Free/Busy alone,
                        // so Read|ViewFreeBusy turns into ViewFreeBusy. On other folders only that
                        // bit is cleared, so the same value turns into Read.
                        if (256 == ((int)contact._permissions & 256))
                        {
                            // The folder type is read from the tree node tag here, while InitUsers
                            // reads it from folderInfo.
                            OutShare.OlItems.Common.OlFolderType folderType = ((TreeNodeTag)childNode.Tag).folderType;
                            if (folderType == OutShare.OlItems.Common.OlFolderType.Calendar)
                                contact._permissions = TSPermissions.ViewFreeBusy;
                            else
                            contact._permissions &= ~TSPermissions.ViewFreeBusy;
                        }
                        ((TreeNodeTag)childNode.Tag).folderInfo.SharedUsers.Add(contact);
                    }
                }
                // Recurses into subfolders whether or not the parent folder qualified.
                if (childNode.Nodes.Count > 0)
                    InitCustomPermForUsers(childNode);
            }
        }
        #endregion InitCustomPermForUsbers

        #region InitUsbers
        /// <summary>
        /// Same walk as InitCustomPermForUsers, but each contact copy gets the single perm built in
        /// BeforeNext, with the same calendar rule for bit 256.
        /// </summary>
        private void InitUsers(TreeNode node)
        {
            foreach (TreeNode childNode in node.Nodes)
            {
                if (((TreeNodeTag)childNode.Tag).folderInfo.SharingOn && !((TreeNodeTag)childNode.Tag).alreadyShared)
                {
                    ((TreeNodeTag)childNode.Tag).folderInfo.InitSharedUsers();

                    // With no contacts the folder's users are still reset, but it gets no users.
                    if (contacts.Count > 0)
                    {
                        foreach (string tmp in contacts.Keys)
                        {
                            Contact contact = new Contact((Contact)contacts[tmp]);
                            contact._permissions = perm;
                            if (256 == ((int)contact._permissions & 256))
                            {
                                OutShare.OlItems.Common.OlFolderType folderType = ((TreeNodeTag)childNode.Tag).folderInfo.FolderType;
                                if (folderType == OutShare.OlItems.Common.OlFolderType.Calendar) 
                                    contact._permissions = TSPermissions.ViewFreeBusy;
                                else
                                contact._permissions &= ~TSPermissions.ViewFreeBusy;
                            }
                            ((TreeNodeTag)childNode.Tag).folderInfo.SharedUsers.Add(contact);
         }
        }
                }
                if (childNode.Nodes.Count > 0)
                    InitUsers(childNode);
            }
        }
        #endregion InitUsers

        #region CheckedChanged
        /// <summary>
        /// In custom mode it only stores the boxes into the selected contact. Otherwise Next is
        /// enabled when any of Read, Modify, Delete or View Free/Busy is checked; Create is not
        /// counted.
        /// </summary>
        private void ch_modify_CheckedChanged(object sender, EventArgs e)
        {
            if (customWizard)
            {
                SetPermissionsForSelected();
                return;
            }
            if (!ch_Read.Checked && !ch_modify.Checked && !ch_Delete.Checked && !ch_ViewFreeBusy.Checked)
            {
                base.EnableNext(false);
            }
            else
            {
                base.EnableNext(true);
            }
        }

        private void ch_Read_CheckedChanged(object sender, System.EventArgs e)
        {
            // Read is forced back on whenever it changes. If it was cleared, setting it raises
            // this handler once more, and that nested call finds no change and raises nothing.
            ch_Read.Checked = true;

            if (customWizard)
            {
                SetPermissionsForSelected();
                return;
	}
            base.EnableNext(ch_Read.Checked || ch_modify.Checked || ch_Delete.Checked || ch_ViewFreeBusy.Checked);
        }
        /// <summary>
        /// Delete and Create only matter in custom mode, where they update the selected contact.
        /// </summary>
        private void ch_Delete_CheckedChanged(object sender, System.EventArgs e)
        {
            if (customWizard)
                SetPermissionsForSelected();
        }
        private void ch_Create_CheckedChanged(object sender, System.EventArgs e)
        {
            if (customWizard)
                SetPermissionsForSelected();
        }
        /// <summary>
        /// In non-custom mode this enables Next by the same test as the Read handler.
        /// </summary>
        private void ch_ViewFreeBusy_CheckedChanged(object sender, EventArgs e)
        {
            if (customWizard)
            {
                SetPermissionsForSelected();
                return;
            }
            base.EnableNext(ch_Read.Checked || ch_modify.Checked || ch_Delete.Checked || ch_ViewFreeBusy.Checked);
        }
        /// <summary>
        /// Builds the flags from the checkboxes and writes the same value into each selected item's
        /// Tag contact. These are the contacts InitCustomPermForUsers later copies. MultiSelect is
        /// off, so there is at most one.
        /// </summary>
        private void SetPermissionsForSelected()
        {
            TSPermissions perm = (TSPermissions)0;
            if (ch_Read.Checked)
                perm |= TSPermissions.Read;
            if (ch_modify.Checked)
                perm |= TSPermissions.Modify;
            if (ch_Delete.Checked)
                perm |= TSPermissions.Delete;
            if (ch_Create.Checked)
                perm |= TSPermissions.Create;
            if (ch_ViewFreeBusy.Checked)
                perm |= TSPermissions.ViewFreeBusy;


            foreach (ListViewItem x in listView1.SelectedItems)
            {
                ((Contact)x.Tag)._permissions = perm;
            }
        }
        #endregion CheckedChanged

        #region SelecteIndexChanged

        /// <summary>
        /// Used only in custom mode. It loads the first selected contact's bits into the boxes (2
        /// Modify, 4 Delete, 8 Create, 256 View Free/Busy), with handlers detached so
        /// SetPermissionsForSelected does not run. Read is always shown checked.
        /// </summary>
        private void listView1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (listView1.SelectedIndices.Count > 0)
            {
                SubcribeToCheckedChangedEvents(false);
                ch_Read.Checked = true;
                ch_ViewFreeBusy.Checked = 256 == ((int)((Contact)listView1.SelectedItems[0].Tag)._permissions & 256);
                ch_Delete.Checked = 4 == ((int)((Contact)listView1.SelectedItems[0].Tag)._permissions & 4);
                ch_modify.Checked = 2 == ((int)((Contact)listView1.SelectedItems[0].Tag)._permissions & 2);
                ch_Create.Checked = 8 == ((int)((Contact)listView1.SelectedItems[0].Tag)._permissions & 8);
                SubcribeToCheckedChangedEvents(true);
            }
            else
            {
                // With nothing selected, Read, Modify, Delete and View Free/Busy are cleared;
                // Create keeps its state.
                SubcribeToCheckedChangedEvents(false);
                ch_ViewFreeBusy.Checked = false;
                ch_Delete.Checked = false;
                ch_modify.Checked = false;
                ch_Read.Checked = false;
                SubcribeToCheckedChangedEvents(true);
            }
        }
        #endregion SelectedIndexChanged
        /// <summary>
        /// Makes the list display-only in non-custom mode by undoing every selection.
        /// </summary>
        private void listView1_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            if (!customWizard) e.Item.Selected = false;
        }
        private void textBox1_TextChanged(object sender, EventArgs e)
        {

        }
        private void Page2_3SharedFld_Load(object sender, EventArgs e)
        {

        }

        TSPermissions perm;
        Wizard.WizardPage page4_SynchFolders;
        Wizard.WizardPage duplicates;

        /// <summary>
        /// After the base close, the MAPI folders held by the static tree are released.
        /// </summary>
        protected override void OnClose()
	{
            base.OnClose();
            StaticOlFolderTree.ReleaseMapiFoldersInTree();
        }
    }
}
