/*
 * Lets the user choose the people to share the selected folders with. Contacts picked in the users
 * pane, by the Add button or by double-click, pass through AddContact. AddContact skips IDs
 * already listed, rejects contacts without an e-mail address, and may resolve a contact against
 * the server's user directory or an e-mail search. The contacts hashtable and the c_listContacts
 * list box change together on every add, remove and clear. BeforeActivate enables Next only when
 * the folder tree holds a folder waiting to be shared, and BeforeNext picks the next page from the
 * collected contacts.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Wizard;
using TalleLix.Common;
using TalleLix.SDK;
using TeamServer.Logger;
using System.Data;
using TeamServer.Client.SDK;
using System.ComponentModel;
using TeamServer.Client.OutlookItems;
using TeamServer.Interfaces;
using System.Collections.Generic;

namespace WizardSynchAndSharing.SubsequentSynchSharing.Custom
{
    public class Page2_2SharedFld : WizardLargePage
    {
        private IContainer components = null;
        private TextBox textBox1;
        private Label label1;
        private TalleLix.User.TalleLixUsersPane outShareUsersPane1;
        private Button Add;
        private ListBox c_listContacts;
        private Button ClearAll;
        private GroupBox groupBox4;
        private Button Btn_Remove;

        private bool customWizard;
        private WizardPage pageDefinePermissions;
        private WizardPage page4_SynchFolders;
        /// <summary>
        /// Built lazily by BeforeNext before any branching, so both "continue without sharing"
        /// branches can use it when customWizard is true.
        /// </summary>
        private WizardPage duplicates;
        /// <summary>
        /// Returned by NextPage; it is null until a call to BeforeNext has returned true, and each
        /// such call overwrites it.
        /// </summary>
        private WizardPage _next;

        /// <summary>
        /// Keeps the users pane from being initialized more than once, since BeforeActivate runs
        /// each time the page is shown.
        /// </summary>
        private bool UsersPaneInitialized;

        /// <summary>
        /// Output flag of the recursive HasFoldersForSharing search; BeforeActivate resets it
        /// before each search.
        /// </summary>
        bool hasFoldersForSharing;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        override protected void Dispose(bool disposing)
        {
            // Runs on both the disposing and non-disposing paths, before the designer components
            // are disposed.
            StaticOlFolderTree.ReleaseMapiFoldersInUsersPane();
            if (disposing)
            {

                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.Add = new System.Windows.Forms.Button();
            this.c_listContacts = new System.Windows.Forms.ListBox();
            this.ClearAll = new System.Windows.Forms.Button();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.Btn_Remove = new System.Windows.Forms.Button();
            this.outShareUsersPane1 = new TalleLix.User.TalleLixUsersPane();
            this.SuspendLayout();
            // 
            // textBox1
            // 
            this.textBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBox1.Location = new System.Drawing.Point(14, 38);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.Size = new System.Drawing.Size(454, 15);
            this.textBox1.TabIndex = 5;
            this.textBox1.Text = "Specify the users you wish to share your folders with:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.label1.Location = new System.Drawing.Point(10, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(196, 20);
            this.label1.TabIndex = 12;
            this.label1.Text = "Folder Sharing - Step 2";
            // 
            // Add
            // 
            this.Add.Location = new System.Drawing.Point(14, 234);
            this.Add.Name = "Add";
            this.Add.Size = new System.Drawing.Size(75, 23);
            this.Add.TabIndex = 15;
            this.Add.Text = "Add";
            this.Add.UseVisualStyleBackColor = true;
            this.Add.Click += new System.EventHandler(this.Add_Click);
            // 
            // c_listContacts
            // 
            this.c_listContacts.FormattingEnabled = true;
            this.c_listContacts.Location = new System.Drawing.Point(95, 234);
            this.c_listContacts.Margin = new System.Windows.Forms.Padding(3, 3, 3, 1);
            this.c_listContacts.Name = "c_listContacts";
            this.c_listContacts.Size = new System.Drawing.Size(312, 43);
            this.c_listContacts.TabIndex = 16;
            // 
            // ClearAll
            // 
            this.ClearAll.Location = new System.Drawing.Point(413, 234);
            this.ClearAll.Name = "ClearAll";
            this.ClearAll.Size = new System.Drawing.Size(75, 23);
            this.ClearAll.TabIndex = 17;
            this.ClearAll.Text = "Clear All";
            this.ClearAll.UseVisualStyleBackColor = true;
            this.ClearAll.Click += new System.EventHandler(this.button1_Click);
            // 
            // groupBox4
            // 
            this.groupBox4.Location = new System.Drawing.Point(0, 34);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(528, 2);
            this.groupBox4.TabIndex = 20;
            this.groupBox4.TabStop = false;
            // 
            // Btn_Remove
            // 
            this.Btn_Remove.Location = new System.Drawing.Point(14, 257);
            this.Btn_Remove.Name = "Btn_Remove";
            this.Btn_Remove.Size = new System.Drawing.Size(75, 23);
            this.Btn_Remove.TabIndex = 15;
            this.Btn_Remove.Text = "Remove";
            this.Btn_Remove.UseVisualStyleBackColor = true;
            this.Btn_Remove.Click += new System.EventHandler(this.Btn_Remove_Click);
            // 
            // outShareUsersPane1
            // 
            this.outShareUsersPane1.Location = new System.Drawing.Point(9, 59);
            this.outShareUsersPane1.Name = "outShareUsersPane1";
            this.outShareUsersPane1.Size = new System.Drawing.Size(479, 169);
            this.outShareUsersPane1.TabIndex = 14;
            // 
            // Page2_2SharedFld
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.ClearAll);
            this.Controls.Add(this.c_listContacts);
            this.Controls.Add(this.Btn_Remove);
            this.Controls.Add(this.Add);
            this.Controls.Add(this.outShareUsersPane1);
            this.Controls.Add(this.textBox1);
            this.Name = "Page2_2SharedFld";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        public Page2_2SharedFld() : this(false) { }

        /// <summary>
        /// Keyed by Contact.ID with the Contact as value; this table is what BeforeNext checks and
        /// hands to the next page.
        /// </summary>
        private System.Collections.Hashtable contacts = new System.Collections.Hashtable(10);

        public Page2_2SharedFld(bool customWizard)
            : base()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
            this.customWizard = customWizard;
            // Keeps the pane's tab control 47 pixels shorter than the pane, e.g. 169 - 47 = 122;
            // BeforeActivate sets this again after Initialize.
            outShareUsersPane1.TabControlSize = new Size(outShareUsersPane1.Width, outShareUsersPane1.Height - 47);
            outShareUsersPane1.OnSelectionDoubleClick +=
                new System.EventHandler(outShareUsersPane1_OnSelectionDoubleClick);
        }

        /// <summary>
        /// A double-click adds only the first selected contact, while the Add button adds all
        /// selected contacts.
        /// </summary>
        private void outShareUsersPane1_OnSelectionDoubleClick(object sender, EventArgs e)
        {
            Contact[] userList = this.outShareUsersPane1.SelectedContacts;
            if (userList.Length > 0)
            {
                AddContact(userList[0]);
            }
        }

        private void Add_Click(object sender, EventArgs e)
        {
            Contact[] userList = this.outShareUsersPane1.SelectedContacts;

            foreach (Contact contact in userList)
            {
                AddContact(contact);
            }
        }

        /// <summary>
        /// Follows a fixed order: a duplicate check, then an e-mail check, then a directory lookup,
        /// then a server search for Outsource contacts. A contact is listed once unless the server
        /// search replaces it with per-row contacts; any exception is shown and logged instead of
        /// propagating.
        /// </summary>
        private void AddContact(Contact theContact)
        {
            try
            {
                // A contact whose ID is already present is ignored silently, so repeated clicks do
                // not create duplicates.
                if (contacts[theContact.ID] != null)
                {
                    return;
                }
                #region Check emails
                if (theContact.EMail == null || theContact.EMail.Length == 0)
                {
                    string str = string.Format(TalleLix.User.ResourceStrings.IDD_SHARINGPANE_NOEMAIL,
                                                theContact.Name);
                    System.Windows.Forms.MessageBox.Show(this, str,
                                                            TalleLix.User.ResourceStrings.IDD_WRN_CAPTION,
                                                            MessageBoxButtons.OK,
                                                            MessageBoxIcon.Warning,
                                                            MessageBoxDefaultButton.Button2);
                    return;
                }
                #endregion
                #region User from server directory
                // A directory match on the e-mail makes the contact Local with that user ID,
                // unless the match is the current user.
                TSUser user = TSSession.CurrentSession.Administration.Users[theContact.EMail];
                if (user != null && user.ID != TSSession.CurrentSession.CurrentUser.ID)
                {
                    theContact.UserID = user.ID;
                    theContact.type = Contact.ContactType.Local;
                }
                #endregion
                #region Search user on server and fill contact
                // Only contacts still of type Outsource, for example those not matched above, are
                // searched on the server by e-mail.
                if (theContact.type == Contact.ContactType.Outsource)
                {
                    DataTable usersOnServer = null;
                    // Retries the search for as long as a ConnectionException occurs and the user
                    // keeps choosing Retry. Cancel leaves usersOnServer null, so nothing is added.
                    // Other exceptions reach the outer catch.
                    do
                    {
                        try
                        {
                            usersOnServer = TalleLix.User.SharingUsersPane.serverAdapter.GetUsersByEmail(theContact.EMail);
                            break;
                        }
                        catch (ConnectionException) { }
                    } while (
                    MessageBox.Show(this.ParentForm, TalleLix.User.ResourceStrings.IDD_SHARINGPANE_ERRCONTACT,
                                    TalleLix.User.ResourceStrings.IDD_WRN_CAPTION,
                                    MessageBoxButtons.RetryCancel) == DialogResult.Retry);
                    if (usersOnServer == null)
                    {
                        return;
                    }
                    #region User found on the server
                    // Each row is turned into a contact, and a row is skipped if it resolves to
                    // the current user or to an ID that is already listed.
                    if (usersOnServer.Rows.Count > 0)
                    {
                        foreach (DataRow Row in usersOnServer.Rows)
                        {
                            Contact findedContact = updateContact(theContact, Row);
                            if ((findedContact.UserID != TSSession.CurrentSession.CurrentUser.ID) &&
                                (contacts[findedContact.ID] == null))
                            {
                                contacts.Add(findedContact.ID, findedContact);
                                this.c_listContacts.Items.Add(findedContact);
                            }
                        }
                        if (usersOnServer.Rows.Count > 1)
                        {
                            MessageBox.Show(this, "There are several OutShare users with the e-mail address " + theContact.EMail + " on the server." +
                                            "\r\nAll of them will be added to the user list. You can remove unnecessary users from the list by using the \"Remove\" button.",
                                            TalleLix.User.ResourceStrings.IDD_WRN_CAPTION);
                        }
                        // Clearing the reference stops the original contact from also being added
                        // below; with zero rows it is added unchanged.
                        theContact = null;
                    }
                    #endregion
                }
                #endregion
                if (theContact != null)
                {
                    contacts.Add(theContact.ID, theContact);
                    this.c_listContacts.Items.Add(theContact);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                TSLogger.LogError("WizardSynchAndSharing.SubsequentSynchSharing.Custom::AddContact", ex);
            }
        }

        /// <summary>
        /// Fills in a contact from one search-result row. An empty Domain sets UserID on the passed
        /// contact and returns that same object. Otherwise it builds a new Contact for the
        /// upper-cased domain. That contact's name comes from FullName, then the original name,
        /// then the e-mail. For example, an empty FullName and an empty original name give Name =
        /// EMail.
        /// </summary>
        private Contact updateContact(Contact contact, DataRow row)
        {
            string Domain = Convert.ToString(row["Domain"]).ToUpper();
            Contact cont = null;
            if (Domain == null || Domain.Length == 0)
            {
                contact.UserID = Convert.ToInt32(row["ItemID"]);
                return contact;
            }
            else
            {
                cont = new Contact(Domain, contact);
            }
            if (Convert.ToString(row["FullName"]).Length == 0)
            {
                cont.Name = contact.Name;
            }
            else
            {
                cont.Name = Convert.ToString(row["FullName"]);
            }
            if (cont.Name.Length == 0)
            {
                cont.Name = cont.EMail;
            }
            cont.UserID = Convert.ToInt32(row["ItemID"]);
            return cont;
        }

        /// <summary>
        /// Clears the list box and the table together so the two stay in step.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            c_listContacts.Items.Clear();
            contacts.Clear();
        }

        public override WizardPage NextPage
        {
            get
            {
                return _next;
            }
        }

        public override bool IsLastPage
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Returning false keeps the wizard on this page. The checks run in order: an offline
        /// session, then an empty contact table, then no contact with an e-mail. Only after all of
        /// them does the page advance to Page2_3SharedFld.
        /// </summary>
        public override bool BeforeNext()
        {
            base.BeforeNext();

            if (TSSession.CurrentSession.ConnectionState == ConnectionStateEnum.Offline)
            {
                System.Windows.Forms.MessageBox.Show(this.ParentForm,
                                                        "Cannot establish connection to the server. " +
                                                        "\r\nPlease check your connection and try again",
                                                        "Synchronization and Sharing Wizard",
                                                        System.Windows.Forms.MessageBoxButtons.OK,
                                                        System.Windows.Forms.MessageBoxIcon.Stop);
                return false;
            }

            // Created here, before the contact checks, so the custom-wizard "continue without
            // sharing" branches below can use it as the next page.
            if (duplicates == null)
            {
                duplicates = new WizardSynchAndSharing.FirstSynchSharing.custom.Page5_Duplicates();
            }

            // With no contacts, the user must confirm continuing without sharing. The default
            // button is No.
            if (contacts.Count == 0)
            {
                String title = TalleLix.Common.OutShareSettings.ProductName;
                MessageBoxButtons buttons = MessageBoxButtons.YesNo;
                DialogResult result;

                result = MessageBox.Show(this,
                    "No users have been selected.         \r\nThe selected folder(s) will not be shared.   \r\nDo you want to continue?",
                    title, buttons,MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);

                if (result == System.Windows.Forms.DialogResult.Yes)
                {
                    #region Turn off sharing
                    // Turns sharing off starting from the tree's first root node, so going on does
                    // not share the selected folders.
                    StaticOlFolderTree.TreeView.TurnOffSharing(StaticOlFolderTree.TreeView.ReturnNode(0));
                    #endregion

                    // The standard wizard moves on to the synch-folders page, created once and
                    // reused. The custom wizard goes to the duplicates page.
                    if (!customWizard)
                    {
                        if (page4_SynchFolders == null)
                        {
                            page4_SynchFolders = new WizardSynchAndSharing.SubsequentSynchSharing.Custom.Page4_SynchFolders();
                        }
                        _next = page4_SynchFolders;
                    }
                    else
                    {
                        _next = duplicates;
                    }
                    return true;
                }
                else
                {
                    return false;
                }
            }

            // Stays true unless at least one contact has a non-empty e-mail. Exceptions during the
            // scan are swallowed, leaving the flag as set so far.
            bool noContactsWithEmail = true;
            try
            {
                foreach (TeamServer.Client.OutlookItems.Contact cnt in this.contacts.Values)
                {
                    if (!String.IsNullOrEmpty(cnt.EMail))
                    {
                        noContactsWithEmail = false;
                    }
                }
            }
            catch {}
            if (noContactsWithEmail)
            {
                String title = TalleLix.Common.OutShareSettings.ProductName;
                MessageBoxButtons buttons = MessageBoxButtons.YesNo;
                DialogResult result;
                result = MessageBox.Show(this,
                    "No users with a specified e-mail address have been selected.   " +
                    "\r\nThe selected folder(s) will not be shared.   " +
                    "\r\nDo you want to continue?",
                    title, buttons, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);

                if (result == System.Windows.Forms.DialogResult.Yes)
                {
                    #region Turn off sharing
                    StaticOlFolderTree.TreeView.TurnOffSharing(StaticOlFolderTree.TreeView.ReturnNode(0));
                    #endregion

                    if (!customWizard)
                    {
                        if (page4_SynchFolders == null)
                        {
                            page4_SynchFolders = new WizardSynchAndSharing.SubsequentSynchSharing.Custom.Page4_SynchFolders();
                        }
                        _next = page4_SynchFolders;
                    }
                    else
                    {
                        _next = duplicates;
                    }
                    return true;
                }
                else
                {
                    return false;
                }
            }

            // A new Page2_3SharedFld is built on each successful Next and receives this page's
            // contacts table and the customWizard flag.
            this._next = new WizardSynchAndSharing.SubsequentSynchSharing.Custom.Page2_3SharedFld(this.contacts, customWizard);

            return true;
        }

        public override bool BeforeBack()
        {
            return true;
        }

        /// <summary>
        /// Pane setup runs only on the first activation, but the shareable-folder check runs on
        /// every activation, so Next reflects the current tree. Exceptions are logged only.
        /// </summary>
        protected override void BeforeActivate()
        {
            
            try
            {
                base.BeforeActivate();
                if(!this.UsersPaneInitialized)
                {
                    UsersPaneInitialized = true;
                    this.outShareUsersPane1.Initialize();
                    this.outShareUsersPane1.tabControl1.Location = new System.Drawing.Point(5, 35);
                    this.outShareUsersPane1.TabControlSize = new Size(outShareUsersPane1.Width, outShareUsersPane1.Height - 47);
                    this.outShareUsersPane1.ApplyForWizard = true;
                    StaticOlFolderTree.UsersPane = this.outShareUsersPane1;
                }
				
                // The flag must be reset first because the recursive search only ever sets it to
                // true.
                this.hasFoldersForSharing = false;
                this.HasFoldersForSharing(StaticOlFolderTree.TreeView.ReturnNode(0));
                this.EnableNext(hasFoldersForSharing);
			}
            catch (Exception ex)
            {
                TSLogger.LogError("WizardSynchAndSharing.SubsequentSynchSharing.Custom.Page2_2SharedFld::BeforeActivate",ex);
            }
        }

        /// <summary>
        /// Depth-first search that stops at the first node whose folder has sharing on and is not
        /// yet shared. Children are searched only under tagged nodes that don't qualify, and
        /// untagged nodes are skipped with their subtrees.
        /// </summary>
        private void HasFoldersForSharing(System.Windows.Forms.TreeNode node)
        {

            foreach (System.Windows.Forms.TreeNode subNode in node.Nodes)
            {
                if(this.hasFoldersForSharing)
                {
                    return;
                }
                if(subNode.Tag!=null)
                {
                    
                    if (((TalleLix.SDK.OlFolderTree.TreeNodeTag)subNode.Tag).folderInfo.SharingOn
                        && (!((TalleLix.SDK.OlFolderTree.TreeNodeTag)subNode.Tag).alreadyShared))
                    {
                        this.hasFoldersForSharing = true;
                        return;
                    }
                    else
                        this.HasFoldersForSharing(subNode);
                }
            }
        }

        /// <summary>
        /// The selected items are collected first, then removed after the selection is cleared.
        /// Removing items while walking SelectedIndices would shift the indices being enumerated.
        /// </summary>
        private void Btn_Remove_Click(object sender, EventArgs e)
        {
            try
            {
                if ((this.c_listContacts.SelectedIndices != null)
                    && (this.c_listContacts.SelectedIndices.Count>0))
                {
                    List<TeamServer.Client.OutlookItems.Contact> removedContacts = new List<TeamServer.Client.OutlookItems.Contact>();
                    TeamServer.Client.OutlookItems.Contact cnt;
                    foreach (int i in this.c_listContacts.SelectedIndices)
                    {
                        cnt = (TeamServer.Client.OutlookItems.Contact) this.c_listContacts.Items[i];
                        contacts.Remove(cnt.ID);
                        removedContacts.Add(cnt);
                    }
                    this.c_listContacts.SelectedIndices.Clear();
                    foreach (TeamServer.Client.OutlookItems.Contact removed in removedContacts)
                    {
                        this.c_listContacts.Items.Remove(removed);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Frees the folder tree's MAPI folders and the pane's Outlook contacts when the wizard
        /// closes.
        /// </summary>
        protected override void OnClose()
        {
            base.OnClose();
            StaticOlFolderTree.ReleaseMapiFoldersInTree();
            this.outShareUsersPane1.releaseOutlookContacts();
        }
    }
}
