/*
 * Creates user records in the session's administration account from three sources. The first is
 * Outlook contacts picked in an embedded users pane. The second is Active Directory entries
 * browsed in a tree that loads its branches on demand. The third is a list of file or folder
 * paths. Each user added to the imported-users list keeps its TSUser in the row's Tag, and those
 * rows drive the Send and Send to All buttons that mail login information. Import paths set
 * needRefresh, and closing the form raises RefreshRequired only if it is set. Import errors go
 * through HandleUserCreationException, which turns known exception types into messages or a
 * reconnect on the owning form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.IO.Packaging;
using System.Linq;
using System.Windows.Forms;
using System.DirectoryServices;

using TeamServer.Client.SDK;
using TeamServer.Client.ActiveDirectory;
using TeamServer.Classes.Factory;
using TeamServer.Utils;
using TeamServer.Interfaces;
using TalleLix.Common;
using TalleLix.User;
using TeamServer.Configuration;
using TeamServer.RemoteDataAdapters;
using TeamServer.Client.Import;

using OutlookProvider;
using Exception = System.Exception;
using Application = System.Windows.Forms.Application;

using TSOL = TeamServer.Client.OutlookItems;
using TSCL = TeamServer.Classes;
using TSCS = TeamServer.Configuration;

namespace DomainAdminShared.Dialogs
{
    public class ImportUsersDialog : Form
    {
        /// <summary>
        /// Composite format whose {0} is replaced by "\r\n" in HandleUserCreationException, which
        /// puts two line breaks between this prefix and the exception message.
        /// </summary>
        const string res_ERR_IMPORTING_USER = @"Error importing users.{0}{0}";

        /// <summary>
        /// Contacts pane built in the constructor and docked into userPanel; its SelectedContacts
        /// and OutlookNameSpace feed the Outlook import path.
        /// </summary>
        TalleLixUsersPane userPane = null;

        /// <summary>
        /// Set by the import paths and read only in the FormClosing handler, so the owner is told
        /// to refresh once rather than after every import.
        /// </summary>
        private bool needRefresh;
        private Form mainForm = null;

        /// <summary>
        /// Walks the Owner chain, starting at this form, to the first form that implements
        /// IReconnect, and caches that form in mainForm. For example, if the dialog is owned by a
        /// window that implements it, the first call tries this dialog, moves to the Owner and
        /// caches it, and later calls return it at once. If no form in the chain matches, mainForm
        /// ends as null and the property returns null, so the search is repeated on the next call.
        /// </summary>
        private TalleLix.User.IReconnect MainForm
        {
            get
            {
                if (mainForm != null && mainForm is TalleLix.User.IReconnect)
                    return (TalleLix.User.IReconnect)mainForm;

                mainForm = this;

                while (mainForm != null && !(mainForm is TalleLix.User.IReconnect)) mainForm = mainForm.Owner;

                if (mainForm is TalleLix.User.IReconnect)
                    return (TalleLix.User.IReconnect)mainForm;

                return null;
            }
        }

        [Description("Advises to refresh a content fo dependent controls on Main Form")]
        public event EventHandler RefreshRequired;

        /// <summary>
        /// Passes null as the EventArgs and does nothing when no handler is attached.
        /// </summary>
        private void InvokeRefreshRequired()
        {
            if (RefreshRequired != null) RefreshRequired(this, null);
        }

        private TSDictionary countries;
        /// <summary>
        /// Fetched from the session dictionaries on first use and kept for the dialog's lifetime;
        /// UpdateAddress looks country text up in it.
        /// </summary>
        private TSDictionary Countries
        {
            get
            {
                if (countries == null) countries = TSSession.CurrentSession.Dictionaries.GetByID(1);
                return countries;
            }
        }

        private TSDictionary states;
        /// <summary>
        /// Fetched and cached the same way as Countries; UpdateAddress looks state text up in it,
        /// scoped by the country ID it found.
        /// </summary>
        private TSDictionary States
        {
            get
            {
                if (states == null) states = TSSession.CurrentSession.Dictionaries.GetByID(2);
                return states;
            }
        }

        /// <summary>
        /// The session's administration account, captured at the end of the constructor; user
        /// creation, password resets and Send to All all go through it.
        /// </summary>
        TSAccount Account;

        private IUserAdapter userAdapter;
        /// <summary>
        /// Created on first use; only b_send_Click needs it.
        /// </summary>
        private IUserAdapter UserAdapter
        {
            get
            {
                if (userAdapter == null) userAdapter = new RemoteUserAdapter();
                return userAdapter;
            }
        }

        /// <summary>
        /// Rebuilt at the start of every ImportMembers call and filled by GetUsers before any user
        /// is imported.
        /// </summary>
        List<DirectoryEntry> usersToImport;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tp_outlook_contacts;
        private System.Windows.Forms.TabPage tp_file_or_folder;
        private System.Windows.Forms.TabPage tp_active_directory;
        private System.Windows.Forms.Button b_connect;
        private System.Windows.Forms.TreeView trv_domain_users;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tb_domain;
        private System.Windows.Forms.Button b_help;
        private System.Windows.Forms.Button b_close;
        private System.Windows.Forms.GroupBox gb_imported_users;
        private System.Windows.Forms.ListView lv_imported_users;
        private System.Windows.Forms.Button b_send;
        private System.Windows.Forms.Button b_sent_to_all;
        private System.Windows.Forms.ColumnHeader ch_full_name;
        private System.Windows.Forms.ColumnHeader ch_email_address_login;
        private System.Windows.Forms.CheckBox chb_recursive;
        private System.Windows.Forms.Button b_import_domain_users;
        private System.Windows.Forms.Button b_import_outlook_contact;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ListView lv_import_from_file_or_folder;
        private System.Windows.Forms.Button b_import_file_or_folder;
        private System.Windows.Forms.Button b_remove_all;
        private System.Windows.Forms.Button b_remove;
        private System.Windows.Forms.Button b_add_files;
        private System.Windows.Forms.Button b_add_folder;
        private TeamServer.Client.ActiveDirectory.TSActiveDirectory tsActiveDirectory;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.Panel userPanel;
        private System.Windows.Forms.ToolTip toolTip1;

        /// <summary>
        /// InitializeComponent must run first, because userPanel and the buttons exist only after
        /// it. The session check then throws before any pane is created, so the caller receives no
        /// dialog when the session is offline or has no administration account.
        /// </summary>
        public ImportUsersDialog()
        {
            InitializeComponent();

            if (TSSession.CurrentSession == null || TSSession.CurrentSession.ConnectionState == ConnectionStateEnum.Offline || TSSession.CurrentSession.Administration == null)
                throw new Exception("Cannot use import dialog in the offline mode.");

            userPane = new TalleLixUsersPane();
            userPane.AdminMode = true;
            userPane.SelfShow = true;
            userPane.viewType = TalleLixUsersPane.ViewType.view_contact;

            userPanel.Controls.Add(userPane);
            userPane.Dock = DockStyle.Fill;

            userPane.OnSelectionChanged += new EventHandler(userPane_OnSelectionChanged);
            // Called directly once so the Outlook Import button starts with the right enabled
            // state before any selection event fires.
            userPane_OnSelectionChanged(userPane, null);

            Account = TSSession.CurrentSession.Administration;
        }

        /// <summary>
        /// Binds to the named domain and lists its top-level children in the tree. If binding
        /// fails, DomainConnectFailedDialog lets the user correct the name, and its Domain becomes
        /// the entry to list. The tree is cleared even when no entry results, so a failed connect
        /// leaves it empty.
        /// </summary>
        private void LoadDomain(string domainName)
        {
            DirectoryEntry Entry = null;

            try
            {
                Entry = TSActiveDirectory.GetDomain(domainName);
                if (Entry == null)
                    throw new Exception("Unable to connect to domain.");

                DirectoryEntries entries = Entry.Children;
                // Moves a fresh enumerator one step so that a bind failure throws inside this try
                // and reaches the retry dialog, rather than surfacing later in the loop below.
                entries.GetEnumerator().MoveNext();
            }
            catch (Exception)
            {
                DomainConnectFailedDialog dialog = new DomainConnectFailedDialog(domainName);
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    tb_domain.Text = dialog.DomainName;
                Entry = dialog.Domain;
            }

            trv_domain_users.BeginUpdate();
            trv_domain_users.Nodes.Clear();

            if (Entry != null)
            {
                try
                {
                    foreach (DirectoryEntry child in Entry.Children)
                    {
                        // Top-level labels add the schema class in parentheses, and a "ghost"
                        // child with a null Tag is added only so the node shows an expand glyph.
                        // trv_domain_users_BeforeExpand later detects that null Tag and replaces
                        // the placeholder with the real children.
                        TreeNode node = new TreeNode(TSActiveDirectory.GetEntryName(child) + " (" + child.SchemaClassName + ")");
                        if (TSActiveDirectory.HasChildren(child))
                            node.Nodes.Add("ghost");
                        node.Tag = child;
                        trv_domain_users.Nodes.Add(node);
                    }
                }
                catch (Exception e)
                {
                    // An enumeration error is only shown; nodes added before the failure stay in
                    // the tree.
                    MessageBox.Show(e.Message);
                }
            }
            trv_domain_users.EndUpdate();
        }

        /// <summary>
        /// Fills a node with one child node per directory child, each carrying its DirectoryEntry
        /// in Tag and a "ghost" placeholder when it has children of its own. All three switch
        /// branches add the node the same way, so every schema class appears; unlike the top level,
        /// labels omit the class name.
        /// </summary>
        private void AddChildren(TreeNode node, DirectoryEntry entry)
        {
            TreeNode childnode;
            foreach (DirectoryEntry child in entry.Children)
            {
                childnode = new TreeNode(TSActiveDirectory.GetEntryName(child));

                if (TSActiveDirectory.HasChildren(child))
                    childnode.Nodes.Add("ghost");

                childnode.Tag = child;

                switch (child.SchemaClassName.ToLower())
                {
                    case "user":
                        node.Nodes.Add(childnode);
                        break;

                    case "group":
                        node.Nodes.Add(childnode);
                        break;

                    default:
                        node.Nodes.Add(childnode);
                        break;
                }
            }
        }

        /// <summary>
        /// Overload for users returned by the Active Directory import. It converts the user to the
        /// SDK type and shows a message and returns null when that fails. Otherwise it resets the
        /// password to a freshly generated one and hands the user to the SDK overload, which adds
        /// the row.
        /// </summary>
        private ListViewItem AddImportedUserToList(TSCL.TSUser user)
        {
            TSUser SDKUser = TSUser.ConvertToSDKUser(user);

            if (SDKUser == null)
            {
                MessageBox.Show(String.Format("The user {0} {1} was not imported correctly and could not be retrieved from the account.", user.PersonInfo.FirstName, user.PersonInfo.LastName));
                return null;
            }

            Account.ResetPassword(SDKUser, TSUser.GeneratePassword(), false);
            return AddImportedUserToList(SDKUser);
        }

        /// <summary>
        /// Adds a row with full name and e-mail, then rescans every row so that Send to All is
        /// enabled when at least one listed user has a non-empty e-mail, and disabled otherwise.
        /// </summary>
        private ListViewItem AddImportedUserToList(TSUser user)
        {
            ListViewItem lvi = lv_imported_users.Items.Add(user.FullName);
            lvi.SubItems.Add(user.EMail);
            lvi.Tag = user;

            bool b = false;
            foreach (ListViewItem item in lv_imported_users.Items)
                if (!String.IsNullOrEmpty(((TSUser)item.Tag).EMail))
                {
                    b = true;
                    break;
                }

            b_sent_to_all.Enabled = b;
            return lvi;
        }

        /// <summary>
        /// Single-contact wrapper around CreateUser that shows a marquee bar under the "ImportUser"
        /// code while it runs. The user is listed and needRefresh set only when a user came back.
        /// </summary>
        private void ImportUser(TSOL.Contact contact)
        {
            try
            {
                TalleLix.Common.Progress.ShowProgressBar("ImportUser", "Importing user...", false, 1, ProgressBarStyle.Marquee, this);

                TSUser user = CreateUser(contact);
                if (user == null)
                    return;

                AddImportedUserToList(user);
                needRefresh = true;
            }
            catch(Exception e)
            {
                TalleLix.Common.Progress.HideProgressBar("ImportUser", this);
                HandleUserCreationException(e);
            }
            finally
            {
                TalleLix.Common.Progress.HideProgressBar("ImportUser", this);
            }
        }

        /// <summary>
        /// Adds each created user to the list. needRefresh is set inside the loop, so it changes
        /// only when at least one contact produced a user.
        /// </summary>
        private void ImportUsers(TSOL.Contact[] contacts)
        {
            try { 
                List<TSUser> users = CreateUsers(contacts);
                if (users == null)
                    return;

                foreach (TSUser user in users)
                {
                    AddImportedUserToList(user);
                    needRefresh = true;
                }
            }
            catch (Exception e)
            {
                HandleUserCreationException(e);
            }
        }

        /// <summary>
        /// Wraps the contact in a one-element array. It returns null when CreateUsers skipped the
        /// contact or rolled it back.
        /// </summary>
        private TSUser CreateUser(TSOL.Contact contact)
        {
            List<TSUser> users = CreateUsers(new TSOL.Contact[] { contact });
            if (users != null && users.Count > 0)
                return users[0];

            return null;
        }

        /// <summary>
        /// For each contact, resolves the Outlook item by its entry and store IDs and skips
        /// contacts without an item or a name. It adds a user to Account, copies the personal,
        /// e-mail, phone and address fields, saves and renames the user, resets the password and
        /// collects it. Duplicate-email and duplicate-name errors roll back only that contact and
        /// let the loop continue. Any other exception ends the loop in HandleUserCreationException,
        /// and users created before it are still returned.
        /// </summary>
        private List<TSUser> CreateUsers(TSOL.Contact[] contacts)
        {
            List<TSUser> users = new List<TSUser>();

            NameSpace ns = userPane.OutlookNameSpace;
            TSUser user = null;

            TalleLix.Common.Progress.ProgressEvents pe = null;

            try
            {
                pe = null;
                int steps = contacts.Length;
                foreach (TSOL.Contact contact in contacts)
                {
                    // The bar uses the fixed code "ImportUser" on every pass; the duplicate
                    // handlers hide it by that code before showing their message box.
                    pe = TalleLix.Common.Progress.ShowProgressBar("ImportUser", "Importing users...", false, steps, ProgressBarStyle.Marquee, this);
                    pe.SetProgress(steps);

                    // Kept outside the inner try so the duplicate-email message can quote the
                    // address that was assigned.
                    string sMail = "";

                    try
                    {
                        ContactItem item = (ContactItem)ns.GetItemFromID(contact._entryID,
                                                                contact._storeID);
                        if (item == null)
                            continue;

                        if (string.IsNullOrEmpty(contact.Name))
                            continue;

                        // A new GUID is given as the initial name because the real name depends on
                        // the ID that exists only after Save; see the rename below.
                        user = Account.Users.Add(Guid.NewGuid().ToString());

                        TSPerson person = user.PersonalInfo;
                        person.FirstName = item.FirstName;
                        person.LastName = item.LastName;
                        person.MiddleName = item.MiddleName;
                        person.Title = item.Title;
                        person.JobTitle = item.JobTitle;
                        person.Birthday = item.Birthday;
                        person.Children = item.Children;
                        try
                        {
                            // Convert.ToInt32 throws on empty or non-numeric text, for example
                            // "A-12". The empty catch then leaves the field unset, while text such
                            // as "42" is stored as 42.
                            person.Goverment_ID_Number = Convert.ToInt32(item.GovernmentIDNumber);
                        }
                        catch
                        {
                        }
                        person.NickName = item.NickName;
                        try
                        {
                            person.Organizational_ID_Number = Convert.ToInt32(item.OrganizationalIDNumber);
                        }
                        catch { }
                        person.WebPage = item.WebPage;
                        person.Spouse = item.Spouse;

                        ContactItem ci = (ContactItem) item;
                        if (!String.IsNullOrEmpty(sMail = ("" + ci.Email1Address).Trim()))
                            person.EMails.Set(0, sMail, ci.Email1DisplayName, true);
                        else if (!String.IsNullOrEmpty(sMail = ("" + ci.Email2Address).Trim()))
                            person.EMails.Set(0, sMail, ci.Email2DisplayName, true);
                        else if (!String.IsNullOrEmpty(sMail = ("" + ci.Email3Address).Trim()))
                            person.EMails.Set(0, sMail, ci.Email3DisplayName, true);

                        person.IM_Address = ci.IMAddress;

                        // Each phone is parsed in its own try, so a number ParseOutlookPhone
                        // rejects loses only its slot. Slots used: primary 0, business fax 1,
                        // mobile 2, business 3, home 4.
                        try
                        {
                            if (!String.IsNullOrEmpty(item.PrimaryTelephoneNumber))
                                person.Phones.Set(TSPhones.ParseOutlookPhone(item.PrimaryTelephoneNumber), 0);
                        }
                        catch { }

                        try
                        {
                            if (!String.IsNullOrEmpty(item.MobileTelephoneNumber))
                                person.Phones.Set(TSPhones.ParseOutlookPhone(item.MobileTelephoneNumber), 2);
                        }
                        catch { }

                        try
                        {
                            if (!String.IsNullOrEmpty(item.BusinessFaxNumber))
                                person.Phones.Set(TSPhones.ParseOutlookPhone(item.BusinessFaxNumber), 1);
                        }
                        catch { }
                        try
                        {
                            if (!String.IsNullOrEmpty(item.HomeTelephoneNumber))
                                person.Phones.Set(TSPhones.ParseOutlookPhone(item.HomeTelephoneNumber), 4);
                        }
                        catch { }
                        try
                        {
                            if (!String.IsNullOrEmpty(item.BusinessTelephoneNumber))
                                person.Phones.Set(TSPhones.ParseOutlookPhone(item.BusinessTelephoneNumber), 3);
                        }
                        catch { }

                        // Mailing, business and home addresses go to address types 0, 1 and 2;
                        // UpdateAddress skips any that has no street, postal code or city.
                        UpdateAddress(person.Addresses, 0, item.MailingAddressStreet, item.MailingAddressPostalCode,
                                           item.MailingAddressCity, item.MailingAddressState, item.MailingAddressCountry);
                        UpdateAddress(person.Addresses, 1, item.BusinessAddressStreet, item.BusinessAddressPostalCode,
                                           item.BusinessAddressCity, item.BusinessAddressState, item.BusinessAddressCountry);
                        UpdateAddress(person.Addresses, 2, item.HomeAddressStreet, item.HomeAddressPostalCode,
                                           item.HomeAddressCity, item.HomeAddressState, item.HomeAddressCountry);

                        // The pane releases the Outlook item once all fields are copied. The local
                        // is cleared so nothing below touches the released item.
                        userPane.Dispose(item);
                        item = null;

                        user.NeverExpires = true;

                        user.Save();

                        // After Save the user has an ID, so the GUID name becomes "#" plus that
                        // ID; an ID of 57 gives "#57".
                        user.UpdateName(string.Format("#{0}", user.ID));

                        Account.ResetPassword(user, TSUser.GeneratePassword(), false);
                        users.Add(user);
                    }
                    catch (DuplicateUserEmailException)
                    {
                        TalleLix.Common.Progress.HideProgressBar("ImportUser", this);
                        // Rollback follows how far the contact got. A user with a positive ID was
                        // saved and is deleted; otherwise it is only removed from Account.Users.
                        if (user != null)
                            if (user.ID > 0)
                                user.Delete();
                            else
                                Account.Users.Remove(user);

                        MessageBox.Show(
                            String.Format("User with the same e-mail address({0}) already exists in this Service Account.\r\nPlease use a different e-mail address.", sMail),
                            IconResources.ERR_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    }
                    catch (DuplicateNameException)
                    {
                        TalleLix.Common.Progress.HideProgressBar("ImportUser", this);
                        // Same rollback as the e-mail case, followed by a message about the
                        // duplicate alternate login.
                        if (user != null)
                            if (user.ID > 0)
                                user.Delete();
                            else
                                Account.Users.Remove(user);

                        MessageBox.Show("User with the same alternate login already exists in your Service Account.\r\nPlease use a different alternate login.",
                                        IconResources.ERR_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    }
                }
            }
            catch (Exception e)
            {
                // The bar is hidden before the handler shows its message, so the message box is
                // not covered by it.
                TalleLix.Common.Progress.HideProgressBar("ImportUser", this);
                HandleUserCreationException(e);
            }
            finally
            {
                TalleLix.Common.Progress.HideProgressBar("ImportUser", this);
            }

            return users;
        }

        /// <summary>
        /// Writes an address only when street, postal code or city has text; state and country
        /// alone never create one. Country text is looked up in Countries, then state text in
        /// States within that country, and any text not found becomes ID 0. For example, an unknown
        /// country gives countryID 0, and the state lookup then runs with 0.
        /// </summary>
        private void UpdateAddress(TSAddresses addresses, int type, string streetAddress, string zip_postal, string city, string state, string country)
        {
            if (("" + streetAddress).Length > 0 || ("" + zip_postal).Length > 0 || ("" + city).Length > 0)
            {
                int stateID = 0;
                int countryID = 0;

                TSDictionaryEntry dictionaryItem = Countries.GetByValue(country);
                if (dictionaryItem != null)
                    countryID = dictionaryItem.ID;

                dictionaryItem = States.GetByValue(state, countryID);
                if (dictionaryItem != null)
                    stateID = dictionaryItem.ID;

                addresses.Set(type, streetAddress, zip_postal, city, stateID, countryID);
            }

        }

        private void ImportUserGroup(DirectoryEntry Entry)
        {
            try
            {
                // The designer sets AccountID to 1, so every tsActiveDirectory call here first
                // sets it to the current account's ID.
                tsActiveDirectory.AccountID = Account.ID;
                tsActiveDirectory.ImportUserGroup(Entry);
                needRefresh = true;
            }
            catch (Exception e)
            {
                HandleUserCreationException(e);
            }
        }

        /// <summary>
        /// Imports one directory user under its own "ImportUser" progress bar and lists it through
        /// the overload that resets its password. needRefresh is set whether or not a user came
        /// back.
        /// </summary>
        private void ImportUser(DirectoryEntry Entry)
        {
            TalleLix.Common.Progress.ProgressEvents pe = null;

            try
            {
                pe = TalleLix.Common.Progress.ShowProgressBar("ImportUser", "Importing users...", false, 1, ProgressBarStyle.Marquee, this);
                tsActiveDirectory.AccountID = Account.ID;
                TSCL.TSUser user = tsActiveDirectory.ImportUser(Entry, true);
                if (user != null)
                    AddImportedUserToList(user);

                if (pe != null) pe.IncreaseProgress();
                needRefresh = true;
            }
            catch (Exception e)
            {
                TalleLix.Common.Progress.HideProgressBar("ImportUser", this);
                HandleUserCreationException(e);
            }
            finally
            {
                TalleLix.Common.Progress.HideProgressBar("ImportUser", this);
            }
        }

        private void ImportOrganizationalUnit(DirectoryEntry Entry)
        {
            try
            {
                tsActiveDirectory.AccountID = Account.ID;
                tsActiveDirectory.ImportOrganizationalUnit(Entry);
                needRefresh = true;
            }
            catch (Exception e)
            {
                HandleUserCreationException(e);
            }
        }

        private void ImportUsers(DirectoryEntry Entry)
        {
            // ImportMembers does not use the entry passed in; it starts from the tree's selected
            // node.
            ImportMembers(Entry);
        }

        /// <summary>
        /// Returns silently when no tagged node is selected. It gathers every user-class descendant
        /// of the selected entry, then imports them one at a time under a bar sized to that count.
        /// Finishing raises RefreshRequired at once as well as setting needRefresh.
        /// </summary>
        private void ImportMembers(DirectoryEntry Entry)
        {
            TreeNode selectedNode = trv_domain_users.SelectedNode;
            if (selectedNode == null || selectedNode.Tag == null)
                return;

            DirectoryEntry selectedEntry = (DirectoryEntry)selectedNode.Tag;

            TalleLix.Common.Progress.ProgressEvents pe = null;

            try
            {
                tsActiveDirectory.AccountID = Account.ID;

                usersToImport = new List<DirectoryEntry>();

                GetUsers(selectedEntry);

                // With three users found, the bar's maximum is 3 and it advances once after each
                // ImportUser call.
                pe = TalleLix.Common.Progress.ShowProgressBar("ImportMembers", "Importing users...", false, usersToImport.Count, ProgressBarStyle.Marquee, this);

                foreach (DirectoryEntry child in usersToImport)
                {
                    // Each ImportUser shows and hides its own "ImportUser" progress bar (this one
                    // has another code, so it stays open) and reports its own errors, so one failed
                    // user does not stop the rest.
                    ImportUser(child);
                    if (pe != null)
                        pe.IncreaseProgress();
                }

                pe.Close();

                needRefresh = true;
                InvokeRefreshRequired();
            }
            catch (Exception e)
            {
                TalleLix.Common.Progress.HideProgressBar("ImportMembers", this);
                HandleUserCreationException(e);
            }
            finally
            {
                TalleLix.Common.Progress.HideProgressBar("ImportMembers", this);
            }
        }

        /// <summary>
        /// Depth-first walk over Children only. A child whose schema class is "user" in any letter
        /// case is collected, and every child, users included, is searched further.
        /// </summary>
        private void GetUsers(DirectoryEntry entry)
        {
            foreach (DirectoryEntry child in entry.Children)
            {
                if (child.SchemaClassName.ToLower() == "user")
                    usersToImport.Add(child);
                GetUsers(child);
            }
        }

        private void ImportUsersRecursively(DirectoryEntry Entry)
        {
            TreeNode selectedNode = trv_domain_users.SelectedNode;
            if (selectedNode == null || selectedNode.Tag == null)
                return;

            DirectoryEntry selectedEntry = (DirectoryEntry)selectedNode.Tag;

            try
            {
                foreach (TreeNode childNode in selectedNode.Nodes)
                {
                }

            }
            catch(TeamServer.Interfaces.ConnectionException cx)
            {
                if (MainForm != null)
                    MainForm.ReConnect(false, this, cx);
                return;
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
        }

        /// <summary>
        /// Stored in each row's Tag of the file list, so ImportFileOrFolder knows how to treat the
        /// path in the row's text.
        /// </summary>
        private enum FileOrFolder
        {
            File,
            Folder
        }

        private void AddPathToFilesList(string path, FileOrFolder type)
        {
            ListViewItem lvi = lv_import_from_file_or_folder.Items.Add(path);
            lvi.Tag = type;
        }

        /// <summary>
        /// The Tag cast relies on rows added by AddPathToFilesList. Extensions are compared
        /// ignoring case. A .csv file goes to UserImport.ImportFromCSV by full path; the .vcf and
        /// Folder branches only set needRefresh, and other extensions change nothing.
        /// </summary>
        private void ImportFileOrFolder(ListViewItem lvi)
        {
            string path = lvi.Text;
            FileOrFolder type = (FileOrFolder)lvi.Tag;

            if (type == FileOrFolder.File)
            {
                FileInfo info = new FileInfo(path);

                if (String.Compare(info.Extension, ".vcf", StringComparison.InvariantCultureIgnoreCase) == 0)
                {
                    needRefresh = true;
                }
                else if (String.Compare(info.Extension, ".csv", StringComparison.InvariantCultureIgnoreCase) == 0)
                {
                    UserImport.ImportFromCSV(info.FullName);
                    needRefresh = true;
                }
                    
            }
            else if (type == FileOrFolder.Folder)
            {
                needRefresh = true;
            }
        }

        private void b_import_outlook_contact_Click(object sender, EventArgs e)
        {
            // The Enabled guard and the disable before DoEvents stop a second click from starting
            // the import again. DoEvents lets the disabled state repaint before the long
            // synchronous import. ImportUsers catches its own exceptions, so the button is always
            // re-enabled.
            if (!b_import_outlook_contact.Enabled) return;

            b_import_outlook_contact.Enabled = false;
            Application.DoEvents();

            ImportUsers(userPane.SelectedContacts);

            b_import_outlook_contact.Enabled = true;
        }

        private void b_add_files_Click(object sender, EventArgs e)
        {
            openFileDialog1.Multiselect = true;
            // Clears the "openFileDialog1" name the designer sets, so the dialog opens with an
            // empty file box. Each chosen path is appended, even if it is already listed.
            openFileDialog1.FileName = "";
            openFileDialog1.Filter = "All supported types|*.vcf;*.csv|VCard files (*.vcf)|*.vcf|Comma separated values files (*.csv)|*.csv";
            DialogResult dr = openFileDialog1.ShowDialog(this);

            if (dr == DialogResult.OK)
            {
                string[] names = openFileDialog1.FileNames;
                foreach (string name in names)
                    AddPathToFilesList(name, FileOrFolder.File);
            }
        }

        private void b_add_folder_Click(object sender, EventArgs e)
        {
            DialogResult dr = folderBrowserDialog1.ShowDialog(this);
            if (dr == DialogResult.OK)
                AddPathToFilesList(folderBrowserDialog1.SelectedPath, FileOrFolder.Folder);
        }

        private void b_remove_Click(object sender, EventArgs e)
        {

        }

        private void b_remove_all_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// A row that imports without throwing is removed, and i is stepped back so the row that
        /// moved into its index is not skipped. With rows A and B, removing A sets i to -1, and the
        /// loop increment brings it to 0, which is now B. Rows that throw are kept and skipped
        /// silently.
        /// </summary>
        private void b_import_file_or_folder_Click(object sender, EventArgs e)
        {
            if (!b_import_file_or_folder.Enabled) return;
            
            b_import_file_or_folder.Enabled = false;
            Application.DoEvents();
            
            for (int i = 0; i < lv_import_from_file_or_folder.Items.Count; i++ )
            {
                ListViewItem lvi = lv_import_from_file_or_folder.Items[i];

                try
                {
                    ImportFileOrFolder(lvi);
                    lvi.Remove();
                    i--;
                }
                catch
                {
                }
            }

            b_import_file_or_folder.Enabled = true;
        }

        private void trv_domain_users_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            if (e.Node == null || e.Node.Tag == null)
                return;

            DirectoryEntry Entry = (DirectoryEntry)e.Node.Tag;

            // A first child with a null Tag can only be the "ghost" placeholder, so the real
            // children are loaded once; after that, every child has a Tag and later expands leave
            // the node alone.
            if (e.Node.Nodes.Count > 0 && e.Node.Nodes[0].Tag == null)
            {
                trv_domain_users.BeginUpdate();
                e.Node.Nodes.Clear();
                AddChildren(e.Node, Entry);
                trv_domain_users.EndUpdate();
            }
        }

        private void b_connect_Click(object sender, EventArgs e)
        {
            if(tb_domain.Text.Length == 0)
            {
                MessageBox.Show(this, "Please enter the Service Account name.", IconResources.IDD_WRN_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return;
            }

            // Loading rebuilds the tree and clears its selection, so the Import button state is
            // recomputed right after.
            LoadDomain(tb_domain.Text);
            trv_domain_users_AfterSelect(null, null);
        }

        /// <summary>
        /// Dispatches on the selected entry's schema class. A user is imported alone. A group or an
        /// organizational unit is imported only when Recursive is checked, and both routes end in
        /// ImportMembers. Other classes do nothing. The wait cursor is cleared on both the normal
        /// and the error path.
        /// </summary>
        private void b_import_domain_users_Click(object sender, EventArgs e)
        {
            if (!b_import_domain_users.Enabled) return;
            b_import_domain_users.Enabled = false;
            Application.DoEvents();

            TreeNode selectedNode = trv_domain_users.SelectedNode;
            if (selectedNode == null || selectedNode.Tag == null)
                return;

            this.UseWaitCursor = true;
            DirectoryEntry Entry = (DirectoryEntry)selectedNode.Tag;

            try
            {
                switch (Entry.SchemaClassName.ToLower())
                {
                    case "user":
                        ImportUser(Entry);
                        break;
                    case "group":
                        if (chb_recursive.Checked)
                            ImportUsers(Entry);
                        break;
                    case "organizationalunit":
                        if (chb_recursive.Checked)
                            ImportMembers(Entry);
                        break;
                }
                this.UseWaitCursor = false;

            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, IconResources.ERR_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                this.UseWaitCursor = false;
            }

            b_import_domain_users.Enabled = true;
        }

        /// <summary>
        /// The File or Folder tab is taken out of the dialog here. The domain box is prefilled from
        /// the current domain, dropping a leading "DC=" so "DC=corp" becomes "corp", and any
        /// failure leaves it empty. The final calls set the Send and Import button states.
        /// </summary>
        private void ImportUsersDialog_Load(object sender, EventArgs e)
        {
            userPane.Initialize();
            tabControl1.TabPages.Remove(tp_file_or_folder);

            b_sent_to_all.Enabled = false;

            try
            {
                DirectoryEntry entry = TSActiveDirectory.GetCurrentDomain();
                if (entry.Name.StartsWith("DC="))
                    tb_domain.Text = entry.Name.Substring(3);
                else
                    tb_domain.Text = entry.Name;
            }
            catch
            {
                tb_domain.Text = "";
            }

            lv_imported_users_SelectedIndexChanged(null, null);
            trv_domain_users_AfterSelect(null, null);
        }

        private void ImportUsersDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (needRefresh)
                InvokeRefreshRequired();
        }

        /// <summary>
        /// Send is enabled only when exactly one row is selected and its user has a non-empty
        /// e-mail.
        /// </summary>
        private void lv_imported_users_SelectedIndexChanged(object sender, EventArgs e)
        {
            bool b = true;

            if (lv_imported_users.SelectedItems.Count != 1) b = false;

            if (lv_imported_users.SelectedItems.Count == 1)
            {
                TSUser user = (TSUser)lv_imported_users.SelectedItems[0].Tag;
                if (String.IsNullOrEmpty(user.EMail)) b = false;
            }

            b_send.Enabled = b;
        }

        private void lv_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            ListViewItemComparer.ColumnClickSort(sender, e);
        }

        /// <summary>
        /// Closing this way sets the OK result; FormClosing still raises RefreshRequired if any
        /// import happened.
        /// </summary>
        private void b_close_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Sends the registration e-mail through the remote adapter by user ID. names is filled
        /// before the call, so the failure message can name the user. A ConnectionException asks
        /// the owning form, when one is found, to reconnect instead of showing an error.
        /// </summary>
        private void b_send_Click(object sender, EventArgs e)
        {
            if (lv_imported_users.SelectedItems.Count != 1) return;

            string names = "";

            try
            {
                TSUser user = (TSUser)lv_imported_users.SelectedItems[0].Tag;
                names = user.FullName;
                UserAdapter.SendUserRegistrationEmail(user.ID);
                MessageBox.Show(String.Format("An e-mail with the user login information was successfully sent to {0}.", names), "OutShare", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (ConnectionException cx)
            {
                if (MainForm != null)
                    MainForm.ReConnect(false, this, cx);
                return;
            }
            catch
            {
                MessageBox.Show("The user login information could not be sent to " + (String.IsNullOrEmpty(names) ? "the selected user" : names) + ".", "OutShare", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

        /// <summary>
        /// Sends login information through Account for every listed user with an e-mail and
        /// collects the names of those that succeed. A ConnectionException asks the owning form to
        /// reconnect, and the loop moves on. Other errors skip that user silently. One summary
        /// follows: the list of successes, or a failure message if none succeeded.
        /// </summary>
        private void b_sent_to_all_Click(object sender, EventArgs e)
        {            
            string names = "";

            foreach (ListViewItem lvi in lv_imported_users.Items)
            {
                try
                {
                    TSUser user = (TSUser)lvi.Tag;
                    if (!String.IsNullOrEmpty(user.EMail))
                    {
                        Account.SendPassword(user);
                        names += "\r\n" + user.FullName;
                    }
                }
                catch (ConnectionException cx)
                {
                    if (MainForm != null)
                        MainForm.ReConnect(false, this, cx);
                }
                catch { }
            }

            if (!String.IsNullOrEmpty(names))
                MessageBox.Show("The user login information has been successfully sent to the following users:" + "\r\n" + names, "OutShare", MessageBoxButtons.OK, MessageBoxIcon.Information);
            else
                MessageBox.Show("The login information could not be sent to the selected users.", "OutShare", MessageBoxButtons.OK, MessageBoxIcon.Stop);
        }

        private void b_save_Click(object sender, EventArgs e)
        {

        }
        
        /// <summary>
        /// Reads the tree directly, which is why other handlers call it with null arguments. No
        /// selection disables Import, and Recursive checked enables it for any node. Otherwise only
        /// a user entry enables it; for example, a selected organizational unit with Recursive
        /// unchecked leaves it disabled.
        /// </summary>
        private void trv_domain_users_AfterSelect(object sender, TreeViewEventArgs e)
        {
            bool b = true;

            if (trv_domain_users.SelectedNode == null)
                b = false;
            else if (chb_recursive.Checked)
                b = true;
            else
            {
                DirectoryEntry selectedEntry = (DirectoryEntry)trv_domain_users.SelectedNode.Tag;

                if (selectedEntry.SchemaClassName.ToLower() == "user")
                    b = true;
                else
                    b = false;
            }

            b_import_domain_users.Enabled = b;
        }

        /// <summary>
        /// Import is enabled only when the pane reports at least one selected contact.
        /// </summary>
        private void userPane_OnSelectionChanged(object sender, EventArgs e)
        {
            TSOL.Contact[] contacts = userPane.SelectedContacts;
            bool b = false;

            if (contacts != null && contacts.Length > 0)
                b = true;

            b_import_outlook_contact.Enabled = b;
        }

        /// <summary>
        /// Recursive changes which tree selections may be imported, so the button state is
        /// recomputed.
        /// </summary>
        private void chb_recursive_CheckedChanged(object sender, EventArgs e)
        {
            trv_domain_users_AfterSelect(null, null);
        }

        private void b_help_Click(object sender, EventArgs e)
        {
            OutShareHelp.ShowHelp(this, "Service_Account_Administration_console/Import_Users_to_the_Service_Account.htm");
        }

        /// <summary>
        /// Checked in order: a license failure shows its own message with "\r\n" substituted for
        /// {0}, and a connection failure asks the owning form to reconnect. Duplicate e-mail and
        /// duplicate name show resource messages. Anything else shows the generic prefix followed
        /// by the exception text.
        /// </summary>
        private void HandleUserCreationException(Exception exc)
        {
            if (exc is TeamServer.Interfaces.LicenseVerificationFailedException)
                MessageBox.Show(this, string.Format(exc.Message, "\r\n"), IconResources.ERR_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Stop);
            else
                if (exc is TeamServer.Interfaces.ConnectionException)
                    MainForm.ReConnect(false, this, (TeamServer.Interfaces.ConnectionException)exc);
                else
                    if (exc is TeamServer.Interfaces.DuplicateUserEmailException)
                        MessageBox.Show(this, string.Format(IconResources.ERR_IMPORT_DUPLICATE_USER_EMAIL), IconResources.ERR_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    else
                        if (exc is DuplicateNameException)
                            MessageBox.Show(this, string.Format(IconResources.ERR_IMPORT_DUPLICATE_USER), IconResources.ERR_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        else
                            MessageBox.Show(this, string.Format(res_ERR_IMPORTING_USER, "\r\n") + exc.Message,
                                                IconResources.ERR_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Stop);
        }

        /// <summary>
        /// The components container owns tsActiveDirectory and toolTip1, which are created with it
        /// in InitializeComponent, so disposing it releases both.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and lays out all controls and wires every event handler used above. It also sets
        /// tsActiveDirectory.AccountID to 1, a value each import call overwrites with the current
        /// account's ID before using the component.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tp_outlook_contacts = new System.Windows.Forms.TabPage();
            this.userPanel = new System.Windows.Forms.Panel();
            this.b_import_outlook_contact = new System.Windows.Forms.Button();
            this.tp_file_or_folder = new System.Windows.Forms.TabPage();
            this.b_remove_all = new System.Windows.Forms.Button();
            this.b_remove = new System.Windows.Forms.Button();
            this.b_add_files = new System.Windows.Forms.Button();
            this.b_add_folder = new System.Windows.Forms.Button();
            this.label5 = new System.Windows.Forms.Label();
            this.lv_import_from_file_or_folder = new System.Windows.Forms.ListView();
            this.b_import_file_or_folder = new System.Windows.Forms.Button();
            this.tp_active_directory = new System.Windows.Forms.TabPage();
            this.trv_domain_users = new System.Windows.Forms.TreeView();
            this.chb_recursive = new System.Windows.Forms.CheckBox();
            this.b_import_domain_users = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.tb_domain = new System.Windows.Forms.TextBox();
            this.b_connect = new System.Windows.Forms.Button();
            this.b_help = new System.Windows.Forms.Button();
            this.b_close = new System.Windows.Forms.Button();
            this.gb_imported_users = new System.Windows.Forms.GroupBox();
            this.lv_imported_users = new System.Windows.Forms.ListView();
            this.ch_full_name = new System.Windows.Forms.ColumnHeader();
            this.ch_email_address_login = new System.Windows.Forms.ColumnHeader();
            this.b_send = new System.Windows.Forms.Button();
            this.b_sent_to_all = new System.Windows.Forms.Button();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.tsActiveDirectory = new TeamServer.Client.ActiveDirectory.TSActiveDirectory(this.components);
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.tabControl1.SuspendLayout();
            this.tp_outlook_contacts.SuspendLayout();
            this.tp_file_or_folder.SuspendLayout();
            this.tp_active_directory.SuspendLayout();
            this.gb_imported_users.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl1.Controls.Add(this.tp_outlook_contacts);
            this.tabControl1.Controls.Add(this.tp_file_or_folder);
            this.tabControl1.Controls.Add(this.tp_active_directory);
            this.tabControl1.Location = new System.Drawing.Point(4, 3);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(550, 297);
            this.tabControl1.TabIndex = 0;
            // 
            // tp_outlook_contacts
            // 
            this.tp_outlook_contacts.Controls.Add(this.userPanel);
            this.tp_outlook_contacts.Controls.Add(this.b_import_outlook_contact);
            this.tp_outlook_contacts.Location = new System.Drawing.Point(4, 22);
            this.tp_outlook_contacts.Name = "tp_outlook_contacts";
            this.tp_outlook_contacts.Padding = new System.Windows.Forms.Padding(3);
            this.tp_outlook_contacts.Size = new System.Drawing.Size(542, 271);
            this.tp_outlook_contacts.TabIndex = 0;
            this.tp_outlook_contacts.Text = "Outlook Contacts";
            this.tp_outlook_contacts.UseVisualStyleBackColor = true;
            // 
            // userPanel
            // 
            this.userPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.userPanel.Location = new System.Drawing.Point(6, 6);
            this.userPanel.Name = "userPanel";
            this.userPanel.Size = new System.Drawing.Size(530, 230);
            this.userPanel.TabIndex = 7;
            // 
            // b_import_outlook_contact
            // 
            this.b_import_outlook_contact.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.b_import_outlook_contact.Location = new System.Drawing.Point(463, 242);
            this.b_import_outlook_contact.Name = "b_import_outlook_contact";
            this.b_import_outlook_contact.Size = new System.Drawing.Size(75, 23);
            this.b_import_outlook_contact.TabIndex = 6;
            this.b_import_outlook_contact.Text = "Import";
            this.b_import_outlook_contact.UseVisualStyleBackColor = true;
            this.b_import_outlook_contact.Click += new System.EventHandler(this.b_import_outlook_contact_Click);
            // 
            // tp_file_or_folder
            // 
            this.tp_file_or_folder.Controls.Add(this.b_remove_all);
            this.tp_file_or_folder.Controls.Add(this.b_remove);
            this.tp_file_or_folder.Controls.Add(this.b_add_files);
            this.tp_file_or_folder.Controls.Add(this.b_add_folder);
            this.tp_file_or_folder.Controls.Add(this.label5);
            this.tp_file_or_folder.Controls.Add(this.lv_import_from_file_or_folder);
            this.tp_file_or_folder.Controls.Add(this.b_import_file_or_folder);
            this.tp_file_or_folder.Location = new System.Drawing.Point(4, 22);
            this.tp_file_or_folder.Name = "tp_file_or_folder";
            this.tp_file_or_folder.Padding = new System.Windows.Forms.Padding(3);
            this.tp_file_or_folder.Size = new System.Drawing.Size(542, 271);
            this.tp_file_or_folder.TabIndex = 1;
            this.tp_file_or_folder.Text = "File or Folder";
            this.tp_file_or_folder.UseVisualStyleBackColor = true;
            // 
            // b_remove_all
            // 
            this.b_remove_all.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.b_remove_all.Location = new System.Drawing.Point(247, 242);
            this.b_remove_all.Name = "b_remove_all";
            this.b_remove_all.Size = new System.Drawing.Size(75, 23);
            this.b_remove_all.TabIndex = 6;
            this.b_remove_all.Text = "Remove All";
            this.b_remove_all.UseVisualStyleBackColor = true;
            this.b_remove_all.Click += new System.EventHandler(this.b_remove_all_Click);
            // 
            // b_remove
            // 
            this.b_remove.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.b_remove.Location = new System.Drawing.Point(166, 242);
            this.b_remove.Name = "b_remove";
            this.b_remove.Size = new System.Drawing.Size(75, 23);
            this.b_remove.TabIndex = 5;
            this.b_remove.Text = "Remove";
            this.b_remove.UseVisualStyleBackColor = true;
            this.b_remove.Click += new System.EventHandler(this.b_remove_Click);
            // 
            // b_add_files
            // 
            this.b_add_files.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.b_add_files.Location = new System.Drawing.Point(84, 242);
            this.b_add_files.Name = "b_add_files";
            this.b_add_files.Size = new System.Drawing.Size(75, 23);
            this.b_add_files.TabIndex = 4;
            this.b_add_files.Text = "Add File(s)";
            this.b_add_files.UseVisualStyleBackColor = true;
            this.b_add_files.Click += new System.EventHandler(this.b_add_files_Click);
            // 
            // b_add_folder
            // 
            this.b_add_folder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.b_add_folder.Location = new System.Drawing.Point(3, 242);
            this.b_add_folder.Name = "b_add_folder";
            this.b_add_folder.Size = new System.Drawing.Size(75, 23);
            this.b_add_folder.TabIndex = 3;
            this.b_add_folder.Text = "Add Folder";
            this.b_add_folder.UseVisualStyleBackColor = true;
            this.b_add_folder.Click += new System.EventHandler(this.b_add_folder_Click);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(8, 6);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(62, 13);
            this.label5.TabIndex = 2;
            this.label5.Text = "Import from:";
            // 
            // lv_import_from_file_or_folder
            // 
            this.lv_import_from_file_or_folder.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lv_import_from_file_or_folder.Location = new System.Drawing.Point(5, 23);
            this.lv_import_from_file_or_folder.Name = "lv_import_from_file_or_folder";
            this.lv_import_from_file_or_folder.Size = new System.Drawing.Size(529, 213);
            this.lv_import_from_file_or_folder.TabIndex = 1;
            this.lv_import_from_file_or_folder.UseCompatibleStateImageBehavior = false;
            this.lv_import_from_file_or_folder.View = System.Windows.Forms.View.List;
            // 
            // b_import_file_or_folder
            // 
            this.b_import_file_or_folder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.b_import_file_or_folder.Location = new System.Drawing.Point(461, 242);
            this.b_import_file_or_folder.Name = "b_import_file_or_folder";
            this.b_import_file_or_folder.Size = new System.Drawing.Size(75, 23);
            this.b_import_file_or_folder.TabIndex = 0;
            this.b_import_file_or_folder.Text = "Import";
            this.b_import_file_or_folder.UseVisualStyleBackColor = true;
            this.b_import_file_or_folder.Click += new System.EventHandler(this.b_import_file_or_folder_Click);
            // 
            // tp_active_directory
            // 
            this.tp_active_directory.Controls.Add(this.trv_domain_users);
            this.tp_active_directory.Controls.Add(this.chb_recursive);
            this.tp_active_directory.Controls.Add(this.b_import_domain_users);
            this.tp_active_directory.Controls.Add(this.label1);
            this.tp_active_directory.Controls.Add(this.tb_domain);
            this.tp_active_directory.Controls.Add(this.b_connect);
            this.tp_active_directory.Location = new System.Drawing.Point(4, 22);
            this.tp_active_directory.Name = "tp_active_directory";
            this.tp_active_directory.Size = new System.Drawing.Size(542, 271);
            this.tp_active_directory.TabIndex = 2;
            this.tp_active_directory.Text = "Active Directory";
            this.tp_active_directory.UseVisualStyleBackColor = true;
            // 
            // trv_domain_users
            // 
            this.trv_domain_users.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.trv_domain_users.HideSelection = false;
            this.trv_domain_users.Location = new System.Drawing.Point(5, 29);
            this.trv_domain_users.Name = "trv_domain_users";
            this.trv_domain_users.Size = new System.Drawing.Size(532, 209);
            this.trv_domain_users.TabIndex = 0;
            this.trv_domain_users.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.trv_domain_users_BeforeExpand);
            this.trv_domain_users.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.trv_domain_users_AfterSelect);
            // 
            // chb_recursive
            // 
            this.chb_recursive.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chb_recursive.AutoSize = true;
            this.chb_recursive.Location = new System.Drawing.Point(5, 246);
            this.chb_recursive.Name = "chb_recursive";
            this.chb_recursive.Size = new System.Drawing.Size(74, 17);
            this.chb_recursive.TabIndex = 5;
            this.chb_recursive.Text = "Recursive";
            this.toolTip1.SetToolTip(this.chb_recursive, "When you select this check box, all selected folder users and its child contents is imported");
            this.chb_recursive.UseVisualStyleBackColor = true;
            this.chb_recursive.CheckedChanged += new System.EventHandler(this.chb_recursive_CheckedChanged);
            // 
            // b_import_domain_users
            // 
            this.b_import_domain_users.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.b_import_domain_users.Location = new System.Drawing.Point(462, 242);
            this.b_import_domain_users.Name = "b_import_domain_users";
            this.b_import_domain_users.Size = new System.Drawing.Size(75, 23);
            this.b_import_domain_users.TabIndex = 4;
            this.b_import_domain_users.Text = "Import";
            this.b_import_domain_users.UseVisualStyleBackColor = true;
            this.b_import_domain_users.Click += new System.EventHandler(this.b_import_domain_users_Click);
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(304, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(46, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "Domain:";
            // 
            // tb_domain
            // 
            this.tb_domain.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_domain.Location = new System.Drawing.Point(356, 5);
            this.tb_domain.Name = "tb_domain";
            this.tb_domain.Size = new System.Drawing.Size(100, 20);
            this.tb_domain.TabIndex = 2;
            // 
            // b_connect
            // 
            this.b_connect.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.b_connect.Location = new System.Drawing.Point(462, 3);
            this.b_connect.Name = "b_connect";
            this.b_connect.Size = new System.Drawing.Size(75, 23);
            this.b_connect.TabIndex = 1;
            this.b_connect.Text = "Connect";
            this.b_connect.UseVisualStyleBackColor = true;
            this.b_connect.Click += new System.EventHandler(this.b_connect_Click);
            // 
            // b_help
            // 
            this.b_help.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.b_help.Location = new System.Drawing.Point(3, 461);
            this.b_help.Name = "b_help";
            this.b_help.Size = new System.Drawing.Size(75, 23);
            this.b_help.TabIndex = 1;
            this.b_help.Text = "Help";
            this.b_help.UseVisualStyleBackColor = true;
            this.b_help.Click += new System.EventHandler(this.b_help_Click);
            // 
            // b_close
            // 
            this.b_close.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.b_close.Location = new System.Drawing.Point(479, 461);
            this.b_close.Name = "b_close";
            this.b_close.Size = new System.Drawing.Size(75, 23);
            this.b_close.TabIndex = 2;
            this.b_close.Text = "Close";
            this.b_close.UseVisualStyleBackColor = true;
            this.b_close.Click += new System.EventHandler(this.b_close_Click);
            // 
            // gb_imported_users
            // 
            this.gb_imported_users.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gb_imported_users.Controls.Add(this.lv_imported_users);
            this.gb_imported_users.Controls.Add(this.b_send);
            this.gb_imported_users.Controls.Add(this.b_sent_to_all);
            this.gb_imported_users.Location = new System.Drawing.Point(4, 306);
            this.gb_imported_users.Name = "gb_imported_users";
            this.gb_imported_users.Size = new System.Drawing.Size(550, 150);
            this.gb_imported_users.TabIndex = 3;
            this.gb_imported_users.TabStop = false;
            this.gb_imported_users.Text = "Imported users";
            // 
            // lv_imported_users
            // 
            this.lv_imported_users.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lv_imported_users.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.ch_full_name,
            this.ch_email_address_login});
            this.lv_imported_users.FullRowSelect = true;
            this.lv_imported_users.HideSelection = false;
            this.lv_imported_users.Location = new System.Drawing.Point(9, 19);
            this.lv_imported_users.Name = "lv_imported_users";
            this.lv_imported_users.Size = new System.Drawing.Size(532, 102);
            this.lv_imported_users.TabIndex = 3;
            this.lv_imported_users.UseCompatibleStateImageBehavior = false;
            this.lv_imported_users.View = System.Windows.Forms.View.Details;
            this.lv_imported_users.SelectedIndexChanged += new System.EventHandler(this.lv_imported_users_SelectedIndexChanged);
            this.lv_imported_users.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lv_ColumnClick);
            // 
            // ch_full_name
            // 
            this.ch_full_name.Text = "Full Name";
            this.ch_full_name.Width = 156;
            // 
            // ch_email_address_login
            // 
            this.ch_email_address_login.Text = "E-mail Address/Login";
            this.ch_email_address_login.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.ch_email_address_login.Width = 350;
            // 
            // b_send
            // 
            this.b_send.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.b_send.Location = new System.Drawing.Point(386, 124);
            this.b_send.Name = "b_send";
            this.b_send.Size = new System.Drawing.Size(75, 23);
            this.b_send.TabIndex = 2;
            this.b_send.Text = "Send";
            this.b_send.UseVisualStyleBackColor = true;
            this.b_send.Click += new System.EventHandler(this.b_send_Click);
            // 
            // b_sent_to_all
            // 
            this.b_sent_to_all.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.b_sent_to_all.Location = new System.Drawing.Point(467, 124);
            this.b_sent_to_all.Name = "b_sent_to_all";
            this.b_sent_to_all.Size = new System.Drawing.Size(75, 23);
            this.b_sent_to_all.TabIndex = 1;
            this.b_sent_to_all.Text = "Send to All";
            this.b_sent_to_all.UseVisualStyleBackColor = true;
            this.b_sent_to_all.Click += new System.EventHandler(this.b_sent_to_all_Click);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // tsActiveDirectory
            // 
            this.tsActiveDirectory.AccountID = 1;
            // 
            // ImportUsersDialog
            // 
            this.ClientSize = new System.Drawing.Size(559, 487);
            this.Controls.Add(this.gb_imported_users);
            this.Controls.Add(this.b_close);
            this.Controls.Add(this.b_help);
            this.Controls.Add(this.tabControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(440, 515);
            this.Name = "ImportUsersDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Import Users";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ImportUsersDialog_FormClosing);
            this.Load += new System.EventHandler(this.ImportUsersDialog_Load);
            this.tabControl1.ResumeLayout(false);
            this.tp_outlook_contacts.ResumeLayout(false);
            this.tp_file_or_folder.ResumeLayout(false);
            this.tp_file_or_folder.PerformLayout();
            this.tp_active_directory.ResumeLayout(false);
            this.tp_active_directory.PerformLayout();
            this.gb_imported_users.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
