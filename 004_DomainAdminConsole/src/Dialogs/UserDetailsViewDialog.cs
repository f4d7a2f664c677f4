/*
 * Shows and edits one user's account in a tabbed dialog: login data, personal details, license
 * assignments and folder permissions. The constructor only checks for a connected session and a
 * user; the Shown handler fills the General and Details tabs, and the Licenses and Permissions
 * tabs are filled the first time they are selected. Phones, addresses and folder permissions are
 * kept in hashtables keyed by type or folder ID. The controls show one entry at a time, and each
 * selection-change handler writes the visible entry back before showing the next. Three dirty
 * flags enable Apply and decide what Save writes, and disableDetailsChange stops code-driven
 * control updates from setting them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;
using TeamServer.Interfaces;
using TeamServer.Client.SDK;
using TeamServer.Licensing;
using TeamServer.Utils;
using TeamServer.Configuration;
using OutShare.OlItems.Common;
using TalleLix.Common;
using TalleLix.User;
using DomainAdminConsole.Properties;
using TeamServer.Server.Licenses;

namespace DomainAdminConsole.Dialogs
{
    public partial class UserDetailsViewDialog : Form
    {
        #region Constants
        /// <summary>
        /// Formatted with the user's full name by FillPermissionsInfo to caption the folder tree.
        /// </summary>
        private const string USER_HAS_ACCESS_STRING = "{0} has access to the following folders:";
        /// <summary>
        /// Formatted with the user's full name by FillLicensesInfo to caption the license list.
        /// </summary>
        private const string USER_HAS_LICENSES_STRING = "The following licenses are assigned to user {0}:";
        #endregion

        #region Data members

    	/// <summary>
    	/// Session dictionaries fetched by FillDictionaryComboBoxes; Countries is bound to
    	/// cb_country as is, while States is filtered by the selected country each time cb_state is
    	/// rebound.
    	/// </summary>
    	private TSDictionary Countries;
		private TSDictionary States;

        /// <summary>
        /// The user being edited. Save writes edits into this object, and after a reconnect in the
        /// Shown handler it is replaced by a copy fetched again by ID.
        /// </summary>
        private TSUser user;
        /// <summary>
        /// Holds the name parts between the full-name dialog and Save; tb_full_name is read-only
        /// and shows only its ToString.
        /// </summary>
        private UserFullNameClass userFullName;
        /// <summary>
        /// Access control of the current session, used to read the shared folders and to write
        /// changed permissions.
        /// </summary>
        private TSAccessControl AccControl;

        /// <summary>
        /// Dirty flags. loginChanged and detailsChanged decide whether Save locks and writes the
        /// user, and permsChanged decides whether it writes folder permissions. Each is set by its
        /// change handler and cleared after a fully successful Save and at the end of the Shown
        /// handler.
        /// </summary>
        private bool loginChanged;
        private bool detailsChanged;
        private bool permsChanged;
        /// <summary>
        /// While true, detailsDataChanged ignores events, so text boxes and combo boxes filled by
        /// SetPhone and SetAddress do not count as user edits.
        /// </summary>
        private bool disableDetailsChange;
        /// <summary>
        /// Set once a lazy tab has been filled, so selecting the tab again does not reload it;
        /// licsLoaded stays false after a failed load, so the load is retried on the next visit.
        /// </summary>
        private bool licsLoaded;
        private bool permsLoaded;

        /// <summary>
        /// Entry whose values the controls show now. The next selection change, or Save, copies the
        /// controls back into the hashtable under this key before another entry is shown; null
        /// means nothing is written back.
        /// </summary>
        private PhoneTypeComboItem selectedPhone;
        private AddressTypeComboItem selectedAddress;
        private TSFolderHeader selectedFolder;
        /// <summary>
        /// Folders returned for this user by the access control; Save walks this list to compare
        /// stored permissions with the values each header came with.
        /// </summary>
        private List< TSFolderHeader > sharedFolders;

        /// <summary>
        /// Working copies per type: phonesHash maps a phone type to string[4] {country code, area
        /// code, number, extension}, and addressesHash maps an address type to object[5] {street,
        /// postal code, city, state ID, country ID}.
        /// </summary>
        private Hashtable phonesHash;
        private Hashtable addressesHash;
        /// <summary>
        /// Maps a folder ID to TSPermissions[3] {allow, deny, effective}; the first two hold the
        /// edited values and the third is copied from the folder header for display.
        /// </summary>
        private Hashtable permsHash;

        /// <summary>
        /// Remote licensing adapter created in the constructor; OSLic and WALic hold the two
        /// application licenses read through it in FillLicensesInfo.
        /// </summary>
        private TeamServer.Licensing.ILicenseAdapter LicAdapter;
        private CAppLicense OSLic;
        private CAppLicense WALic;
        #endregion

        #region Constructors

        /// <summary>
        /// Opens the dialog on the General tab.
        /// </summary>
        public UserDetailsViewDialog( TSUser user )
            : this( user, StartTabPageEnum.Login )
        {
        }

        /// <summary>
        /// Prepares the dialog but loads no user data into controls; that happens in the Shown
        /// handler, so control contents are not ready when the constructor returns.
        /// </summary>
        public UserDetailsViewDialog( TSUser user, StartTabPageEnum startPage )
        {
            InitializeComponent();

            switch ( startPage )
            {
                case StartTabPageEnum.Login:
                    tabControl1.SelectedTab = tp_login;
                    break;
                case StartTabPageEnum.Details:
                    tabControl1.SelectedTab = tp_details;
                    break;
                case StartTabPageEnum.Licenses:
                    tabControl1.SelectedTab = tp_licenses;
                    break;
                case StartTabPageEnum.Permissions:
                    tabControl1.SelectedTab = tp_permissions;
                    break;
            }

            // Called with null arguments to bring the expiration picker in line with the unchecked
            // box, which enables it and sets it to one month ahead. This also sets loginChanged,
            // which the Shown handler clears later.
            chb_never_expires_CheckedChanged( null, null );

            // Both checks throw before any state is stored, so a failing construction leaves
            // nothing half set up.
            if ( TSSession.CurrentSession == null || TSSession.CurrentSession.ConnectionState != ConnectionStateEnum.Connected )
                throw new Exception( "This dialog may be used only while connected to the server." );

            if ( user == null ) throw new Exception( "Cannot use this dialog without user object." );

            user.Restore();

            AccControl = TSSession.CurrentSession.AccessControl;

            phonesHash = new Hashtable();
            addressesHash = new Hashtable();
            permsHash = new Hashtable();

            // Folder icons come from the main form's shared image list; FillPermissionsInfo picks
            // image keys from it.
            tv_sharedFolders.ImageList = MainForm.ImagesList;

            LicAdapter = new RemoteLicensingAdapter();

            this.user = user;
        }
        #endregion

        #region Helper methods

        #region Filling data into controls

        /// <summary>
        /// Reloads the phone-type list and selects the first entry. That selection raises
        /// cb_phone_number_SelectedIndexChanged, which shows the stored values for that type, or
        /// blank boxes when none are stored yet.
        /// </summary>
        private void FillPhoneTypes()
        {
            cb_phone_number.Items.Clear();
            cb_phone_number.Items.AddRange( PhoneTypeComboItem.GetList() );
            cb_phone_number.SelectedIndex = ( cb_phone_number.Items.Count == 0 ) ? -1 : 0;
            cb_phone_number.Refresh();
        }

        /// <summary>
        /// Same pattern as FillPhoneTypes for the address-type list; selecting the first entry
        /// shows that type's stored address, or the blank defaults.
        /// </summary>
        private void FillAddressTypes()
        {
            cb_addresses.Items.Clear();
            cb_addresses.Items.AddRange( AddressTypeComboItem.GetList() );
            cb_addresses.SelectedIndex = ( cb_addresses.Items.Count == 0 ) ? -1 : 0;
            cb_addresses.Refresh();
        }

        /// <summary>
        /// Binds cb_country to the Countries table, showing Data and using EntryID as the value,
        /// then selects the current country. When Countries is null, both country and state combos
        /// stay unbound.
        /// </summary>
        private void FillDictionaryComboBoxes()
        {
			Countries = TSSession.CurrentSession.Dictionaries.GetByID(1);
			States = TSSession.CurrentSession.Dictionaries.GetByID(2);

			if (Countries != null)
			{
				cb_country.BeginUpdate();
				cb_country.DisplayMember = "Data";
				cb_country.ValueMember = "EntryID";
				cb_country.DataSource = Countries.Table;
				cb_country.EndUpdate();

				TeamServer.Utils.Functions.SelectCurrentCountryInComboBox(cb_country);

				cb_country.Refresh();

				// Called directly so cb_state is rebound to the states of the country now
				// selected, whatever events the selection above raised.
				cb_country_SelectedIndexChanged(null, null);
			}

		}

        /// <summary>
        /// Loads the first phone of each listed type from the user into phonesHash. Types with no
        /// phone get no key, so SetPhone shows blank boxes for them.
        /// </summary>
        private void FillPhones()
        {
            phonesHash.Clear();
            List<Phone> plist;
            PhoneTypesEnum phoneType;

            cb_phone_number.BeginUpdate();
            for ( int i = 0; i < cb_phone_number.Items.Count; ++i )
            {
                phoneType = ( (PhoneTypeComboItem)cb_phone_number.Items[ i ] ).Type;
                plist = user.PersonalInfo.Phones.GetByType((int)phoneType);

                if ( plist != null && plist.Count > 0 )
                {
                    phonesHash.Add( phoneType, plist[ 0 ].Number );
                    // Resets the selection to the first type while the list is frozen by
                    // BeginUpdate.
                    cb_phone_number.SelectedIndex = ( cb_phone_number.Items.Count == 0 ) ? -1 : 0;
                }
            }
            cb_phone_number.EndUpdate();

            if ( cb_phone_number.Items.Count > 0 )
            {
                // Clearing selectedPhone before calling the handler keeps it from copying the
                // current text boxes over the values just loaded; the handler then only shows the
                // selected type.
                selectedPhone = null;
                cb_phone_number_SelectedIndexChanged( null, null );
            }
        }

        /// <summary>
        /// Loads the first address of each listed type into addressesHash as {street, postal code,
        /// city, state, country}; types without an address get no key and show blank fields.
        /// </summary>
        private void FillAddresses()
        {
            addressesHash.Clear();
            List<Address> adlist;
            AddressTypesEnum addressType;

            cb_addresses.BeginUpdate();
            for ( int i = 0; i < cb_addresses.Items.Count; ++i )
            {
                addressType = ( (AddressTypeComboItem)cb_addresses.Items[ i ] ).Type;
                adlist = user.PersonalInfo.Addresses.GetByType( (int)addressType );

                if ( adlist != null && adlist.Count > 0 )
                {
                    addressesHash.Add( addressType, new object[] { adlist[ 0 ].Street, adlist[ 0 ].PostalCode, adlist[ 0 ].City, 
                                                                    adlist[ 0 ].State, adlist[ 0 ].Country } );
                    cb_addresses.SelectedIndex = ( cb_addresses.Items.Count == 0 ) ? -1 : 0;
                }
            }
            cb_addresses.EndUpdate();

            if ( cb_phone_number.Items.Count > 0 )
            {
                // Cleared for the same reason as selectedPhone in FillPhones: the handler must
                // only show the loaded address and not write stale fields back.
                selectedAddress = null;
                cb_addresses_SelectedIndexChanged( null, null );
            }
        }

        /// <summary>
        /// Fills the General tab. A stored login starting with "#" is left out of the
        /// alternate-login box; Save creates logins of that form from the user ID when the box is
        /// empty.
        /// </summary>
        private void FillLoginInfo()
        {
            SetEMail( user.PersonalInfo.EMails, (int)EMailTypesEnum.Primary, tb_email_login );

            if ( !user.Login.StartsWith( "#", StringComparison.InvariantCulture ) )
                tb_alt_login.Text = user.Login;

            tb_description.Text = user.Description;

            // Setting Checked raises CheckedChanged only on a real change. For a user that never
            // expires, the picker is just disabled; otherwise the stored date is written after any
            // reset the handler made.
            if ( ( chb_never_expires.Checked = user.NeverExpires ) == true )
            {
                dtp_exp_date.Enabled = false;
            }
            else
            {
                dtp_exp_date.Enabled = true;
                dtp_exp_date.Value = user.ExpirationDate;
            }

            chb_account_disabled.Checked = user.Disabled;
        }

        private void FillDetailsInfo()
        {
            // First argument is passed as 0. SetUserFullName then compares this object with
            // itself, so loading the name does not mark the details as changed.
            userFullName = new UserFullNameClass( 0, user.PersonalInfo.Title,
                                                  user.PersonalInfo.FirstName,
                                                  user.PersonalInfo.MiddleName,
                                                  user.PersonalInfo.LastName );
            SetUserFullName( userFullName );
            tb_occupation.Text = user.Occupation;
            // Departments, phones and addresses are filled after the type lists are loaded,
            // because FillPhones and FillAddresses walk those combo items.
            FillDepartments();
            FillPhones();
            FillAddresses();
            dtp_birthday.Value = user.PersonalInfo.Birthday;
            tb_im_address.Text = user.PersonalInfo.IM_Address;
        }

        /// <summary>
        /// The department text is read from a DepartmentSelectDialog built for this user; the
        /// dialog is never shown and is disposed right after its SelectedDepartmentsString is read.
        /// </summary>
        private void FillDepartments()
        {
            DepartmentSelectDialog dlg = new DepartmentSelectDialog( user );
            tb_departments.Text = dlg.SelectedDepartmentsString;
            dlg.Dispose();
        }

        /// <summary>
        /// Reads both application licenses. A null data set throws before licsLoaded is set, so the
        /// tab handler shows the message and a later visit retries.
        /// </summary>
        private void FillLicensesInfo()
        {
            l_used_applications.Text = string.Format( USER_HAS_LICENSES_STRING, user.FullName );

            DataSet dsLic = LicAdapter.GetAccAppLicense(MainForm.SynchronizerGuid);
            if (dsLic != null)
                OSLic = new CAppLicense( dsLic );
            else
                throw new Exception(string.Format("Could not retrieve license for the {0} application.", MainForm.SynchronizerName));

            dsLic = LicAdapter.GetAccAppLicense(MainForm.WebAccessGuid);
            if (dsLic != null)
                WALic = new CAppLicense( dsLic );
            else
                throw new Exception(string.Format("Could not retrieve license for the {0} application.", MainForm.WebAccessName));

            lv_used_applications.BeginUpdate();
            lv_used_applications.Items.Clear();
            AddLicenseToList( MainForm.SynchronizerName, OSLic );
            AddLicenseToList( MainForm.WebAccessName, WALic );
            lv_used_applications.EndUpdate();

            // The list has just been cleared, so this call disables the Remove License Assignment
            // button until a row is selected.
            lv_used_applications_SelectedIndexChanged( null, null );
            licsLoaded = true;
        }

        private void AddLicenseToList( string appName, CAppLicense lic )
        {
            // A null result means no assignments for this user, and the application gets no row at
            // all.
            License.AssignmentInformation[] assInfos = lic.AssignedToUser( user.ID );
            if ( assInfos == null ) return;

            ListViewItem item = lv_used_applications.Items.Add( appName );
            // The name and license object are kept on the row for b_remove_assignment_Click.
            item.Tag = new object[] { appName, lic };

            string s = "";
            // Only this license mode gets a second column. Rows for other modes show the
            // application name alone.
            if ( lic.ModeType == License.LicenseModeTypeEnum.PerUserSalePerScheduler )
            {
                int total_devices = 0;
                int used_devices = 0;
                int free_devices = 0;

                total_devices = assInfos.Length;

                foreach ( License.AssignmentInformation assInfo in assInfos )
                {
                    // An assignment with an empty device GUID counts as free and any other GUID as
                    // used. Example: three assignments, one with Guid.Empty, give "3 devices (2
                    // used / 1 free)".
                    if ( assInfo.DevGuid.CompareTo( Guid.Empty ) == 0 )
                        free_devices++;
                    else
                        used_devices++;
                }

                s = String.Format( "{0} devices ({1} used / {2} free)", total_devices, used_devices, free_devices );
                item.SubItems.Add( s );
            }
        }

        /// <summary>
        /// Builds the folder tree for the Permissions tab and reloads permsHash from the server's
        /// folder headers, discarding unsaved permission edits.
        /// </summary>
        private void FillPermissionsInfo()
        {
            l_accessed_folders.Text = string.Format( USER_HAS_ACCESS_STRING, user.FullName );

            permsHash.Clear();
            TreeNode selNode = null;

            try
            {
                sharedFolders = AccControl.GetSharedFolders( user.ID );
                List<TreeNode> nodes = new List<TreeNode>();
                Hashtable hash = new Hashtable();

                TreeNode node;
                for (int i = 0; i < sharedFolders.Count; i++)
				{
					TSFolderHeader folder = sharedFolders[i];
	                node = new TreeNode( folder.Name );
	                node.Tag = folder;
	                if ( folder.ID == MainForm.PublicFolder.ID )
	                    node.ImageKey = node.SelectedImageKey = "ico_folder_public_8bit";
	                else
	                    node.ImageKey = node.SelectedImageKey = MainForm.GetFolderImageKey( (OlFolderType)folder.FolderType );
	
	                // hash maps folder ID to tree node for parent lookup. A repeated folder ID
	                // makes Add throw, which lands in the catch below.
	                hash.Add( folder.ID, node );
	
	                // If the parent is already in the tree, the node is attached now; otherwise it
	                // stays a root candidate until the second pass.
	                if ( hash.Contains( folder.ParentID ) )
	                    ( (TreeNode)hash[ folder.ParentID ] ).Nodes.Add( node );
	                else
	                    nodes.Add( node );
	
	                if ( selectedFolder != null && selectedFolder.ID == folder.ID )
	                    selNode = node;
	
					// Each folder starts with the allow, deny and effective permissions from its
					// header.
					permsHash.Add(folder.ID, new TSPermissions[] { folder.AllowPermissions, folder.DenyPermissions, folder.EffectivePermissions });
				}

                // Second pass for children listed before their parent. Example: folder 7 with
                // parent 3 comes before folder 3, so the first pass leaves 7 in nodes; here 3 is
                // found in hash, 7 moves under it, and i is decremented so the next entry is not
                // skipped.
                for ( int i = 0; i < nodes.Count; i++ )
                {
                    node = nodes[ i ];
                    if ( hash.Contains( ( (TSFolderHeader)node.Tag ).ParentID ) )
                    {
                        ( (TreeNode)hash[ ( (TSFolderHeader)node.Tag ).ParentID ] ).Nodes.Add( node );
                        nodes.RemoveAt( i );
                        --i;
                    }
                }

                tv_sharedFolders.BeginUpdate();
                tv_sharedFolders.Nodes.Clear();

                foreach ( TreeNode n in nodes )
                {
                    // Roots show the full FolderPath instead of the name, since their parent is
                    // not in the tree.
                    n.Text = ( (TSFolderHeader)n.Tag ).FolderPath;
                    tv_sharedFolders.Nodes.Add( n );
                }

                tv_sharedFolders.EndUpdate();
            }
            catch ( Exception ex )
            {
                // After an error the tree keeps whatever it held when the exception was raised,
                // and permsHash holds only the folders read so far.
                MessageBox.Show( this, "Error loading shared folders list.\r\n" + ex.Message,
                                        Resources.MSG_CAPTION,
                                        MessageBoxButtons.OK, MessageBoxIcon.Error );
            }
            // Selects the folder that was selected before the reload, such as after Save, or else
            // the first root. Setting SelectedNode raises AfterSelect, which loads that folder
            // into pl_userPermissions.
            if ( selNode != null )
                tv_sharedFolders.SelectedNode = selNode;
            else
                if ( tv_sharedFolders.Nodes.Count > 0 )
                    tv_sharedFolders.SelectedNode = tv_sharedFolders.Nodes[ 0 ];

            // Set even after a load error, so selecting the tab again does not retry.
            permsLoaded = true;
        }

        #endregion

        #region Modification helpers

        /// <summary>
        /// Shared handler for the General tab's text boxes, checkboxes and date picker.
        /// </summary>
        private void loginDataChanged( object sender, EventArgs e )
        {
            loginChanged = true;
            b_apply.Enabled = true;
        }

        /// <summary>
        /// The new password goes to the server at once; this is separate from Save and Cancel.
        /// </summary>
        private void b_reset_psw_Click( object sender, EventArgs e )
        {
            ResetPasswordDialog dlg = new ResetPasswordDialog();
            if ( dlg.ShowDialog( this ) != DialogResult.OK ) return;

            try
            {
                TSSession.CurrentSession.Administration.ResetPassword( user, dlg.Password, dlg.SendEMail );
            }
            catch ( ConnectionException ex )
            {
                // After a connection loss, the reset is retried once if the reconnect succeeds.
                if ( MainForm.ReConnect( false, this, ex ) )
                {
                    TSSession.CurrentSession.Administration.ResetPassword( user, dlg.Password, dlg.SendEMail );
                }
            }
            catch ( Exception ex )
            {
                MessageBox.Show( this, string.Format( "An error occured while setting new password for the user {0}.\r\n{1}",
                                                      user.FullName, ex.Message ),
                                 Resources.MSG_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Error );
            }
        }

        /// <summary>
        /// Sends at once, outside Save. The message uses the first two entries of the returned
        /// array; a shorter array raises an exception, which is shown as the failure message.
        /// </summary>
        private void b_send_psw_Click( object sender, EventArgs e )
        {
            try
            {
                string[] emails = TSSession.CurrentSession.Administration.SendPassword( user );

                MessageBox.Show( this, string.Format( Resources.USERDETAILSDLG_PASSWORD_SEND, emails[ 0 ], emails[ 1 ] ),
                                 Resources.MSG_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Information );
            }
            catch ( Exception ex )
            {
                MessageBox.Show( this, string.Format( "{0}\r\n{1}", Resources.USERDETAILSDLG_PASSWORD_SEND_FAILED,
                                                      ex.Message ),
                                 Resources.MSG_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Error );
            }
        }

        /// <summary>
        /// Unchecking enables the picker and resets it to one month from now, replacing any date
        /// entered before. Checking disables it and leaves its value. Both cases mark the login as
        /// changed.
        /// </summary>
        private void chb_never_expires_CheckedChanged( object sender, EventArgs e )
        {
            if ( ( dtp_exp_date.Enabled = !chb_never_expires.Checked ) == true )
            {
                dtp_exp_date.Value = DateTime.Now.AddMonths( 1 );
            }
            loginDataChanged( sender, e );
        }

        /// <summary>
        /// Rebinds cb_state to the view MainForm.AddFakeRecordToDictionary returns for the States
        /// dictionary, the select-state resource text and the selected country ID, then selects its
        /// first item. Without States or a selected country, cb_state is unbound.
        /// </summary>
        private void cb_country_SelectedIndexChanged( object sender, EventArgs e )
        {
			if (States != null && cb_country.SelectedIndex >= 0)
			{
				DataView dv = MainForm.AddFakeRecordToDictionary(States,
																 Resources.MAIN_SELECT_STATE,
																 Convert.ToInt32(cb_country.SelectedValue));

				cb_state.BeginUpdate();
				cb_state.DisplayMember = "Data";
				cb_state.ValueMember = "EntryID";
				cb_state.DataSource = dv;
				cb_state.EndUpdate();

				cb_state.Refresh();

				cb_state.SelectedIndex = (cb_state.Items.Count == 0) ? -1 : 0;
			}
			else
				cb_state.DataSource = null;
            // Counts as an edit only when disableDetailsChange is false. SetAddress sets that flag
            // before changing the country, so loading an address does not mark it changed.
            detailsDataChanged( sender, e );
        }

        private void cb_state_SelectedIndexChanged( object sender, EventArgs e )
        {
            detailsDataChanged( sender, e );
        }

        /// <summary>
        /// Central dirty marker for the Details tab, fed by its text boxes, combo boxes and the
        /// birthday picker.
        /// </summary>
        private void detailsDataChanged( object sender, EventArgs e )
        {
            if ( !disableDetailsChange )
            {
                detailsChanged = true;
                b_apply.Enabled = true;
            }
        }

        /// <summary>
        /// Copies the text boxes into the entry for the type shown until now, then shows the newly
        /// selected type. Save calls this with null arguments to store the last edits before
        /// writing.
        /// </summary>
        private void cb_phone_number_SelectedIndexChanged( object sender, EventArgs e )
        {
            if ( selectedPhone != null )
                UpdatePhone( selectedPhone );

            if ( cb_phone_number.SelectedIndex >= 0 )
                SetPhone( (PhoneTypeComboItem)cb_phone_number.SelectedItem );
            else
                SetPhone( null );
        }

        /// <summary>
        /// Same write-back-then-show pattern as the phone handler, for addresses.
        /// </summary>
        private void cb_addresses_SelectedIndexChanged( object sender, EventArgs e )
        {
            if ( selectedAddress != null )
                UpdateAddress( selectedAddress );

            if ( cb_addresses.SelectedIndex >= 0 )
                SetAddress( (AddressTypeComboItem)cb_addresses.SelectedItem );
            else
                SetAddress( null );
        }

        /// <summary>
        /// The name dialog starts from the current parts. On OK, SetUserFullName replaces them and
        /// marks the details changed only if the result differs.
        /// </summary>
        private void b_full_name_Click( object sender, EventArgs e )
        {
            CheckFullNameDialog dlg = new CheckFullNameDialog( userFullName );
            if ( dlg.ShowDialog( this ) == DialogResult.OK )
                SetUserFullName( dlg.UserFullName );
        }

        /// <summary>
        /// Stores the list control's allow and deny values for the folder shown until now, then
        /// shows the newly selected folder. With no node selected, nothing is written back and the
        /// list is emptied.
        /// </summary>
        private void tv_sharedFolders_AfterSelect( object sender, TreeViewEventArgs e )
        {
            if ( tv_sharedFolders.SelectedNode != null )
            {
                TSFolderHeader folder = (TSFolderHeader)tv_sharedFolders.SelectedNode.Tag;

                if ( selectedFolder != null )
                    UpdatePermissions( selectedFolder );

                SetPermissions( folder );
            }
            else
                SetPermissions( null );
        }

        private void pl_userPermissions_PermissionsChanged( object sender, EventArgs e )
        {
            permissionsChanged( sender, e );
        }

        /// <summary>
        /// Shared permission dirty marker, also called by b_remove_Click.
        /// </summary>
        private void permissionsChanged( object sender, EventArgs e )
        {
            permsChanged = true;
            b_apply.Enabled = true;
        }
        #endregion

        /// <summary>
        /// Removes all of this user's assignments from the selected license and sends the license
        /// data set to the server at once, outside Save, then rebuilds the list. Exactly one row
        /// must be selected.
        /// </summary>
        private void b_remove_assignment_Click( object sender, EventArgs e )
        {
            if (lv_used_applications.SelectedItems.Count != 1) return;
            object[] objs = (object[])lv_used_applications.SelectedItems[0].Tag;

            string userName = user.FullName;
            string appName = (string)objs[ 0 ];
            CAppLicense lic = ( (CAppLicense)objs[ 1 ] );

            if ( MessageBox.Show( this, string.Format( Resources.USERDETAILSDLG_REMOVE_LICENSE, 
                                  appName, userName), 
                                  Resources.MSG_CAPTION,
                                  MessageBoxButtons.YesNo, MessageBoxIcon.Question, 
                                  MessageBoxDefaultButton.Button1 ) == DialogResult.Yes )
            {
                try
                {
                    lic.RemoveAllUserAssignments(user.ID);
                    LicAdapter.UpdateLicense(lic.DataSet);
                    FillLicensesInfo();
                }
                catch (TeamServer.Interfaces.ConnectionException ex)
                {
                    // The reconnect result is not acted on; the list keeps its earlier content.
                    MainForm.ReConnect(false, this, ex);
                }
                catch (Exception)
                {
                    MessageBox.Show(this, "Could not remove the license assignment.",
                                    Resources.MSG_CAPTION,
                                    MessageBoxButtons.OK, 
                                    MessageBoxIcon.Error);
                }
            }
        }
        #endregion

        #region Event handlers

        private void UserDetailsViewDialog_Load( object sender, EventArgs e )
        {
        }

        /// <summary>
        /// Load order matters. The dictionaries are bound first so SetAddress can select country
        /// and state values; the type lists come before FillDetailsInfo, which walks them. The last
        /// call fills a lazy tab when the dialog opened on it.
        /// </summary>
        private void UserDetailsViewDialog_Shown( object sender, EventArgs e )
        {
            try
            {
                FillDictionaryComboBoxes();
                FillAddressTypes();
                FillPhoneTypes();

                FillLoginInfo();
                FillDetailsInfo();
                tabControl1_SelectedIndexChanged( null, null );
            }
            catch ( ConnectionException ex )
            {
                // After a successful reconnect, the user is fetched again by ID from the main
                // form's account and every fill step is repeated. If the user cannot be found, the
                // dialog closes.
                if ( MainForm.ReConnect( false, this, ex ) )
                {
                    if ( user != null ) user = MainForm.Account.Users.GetByID( user.ID );
                    if ( user == null )
                    {
                        MessageBox.Show( this, "Could not initiate dialog correctly due to data loss during reconnect." ,
                                         Resources.MSG_CAPTION,
                                         MessageBoxButtons.OK, MessageBoxIcon.Error );
                        Close();
                        return;
                    }

                    FillDictionaryComboBoxes();
                    FillAddressTypes();
                    FillPhoneTypes();

                    FillLoginInfo();
                    FillDetailsInfo();
                    tabControl1_SelectedIndexChanged( null, null );
                }
                else
                    Close();
            }
            catch ( Exception ex )
            {
                MessageBox.Show( this, ex.Message, Resources.MSG_CAPTION,
                                 MessageBoxButtons.OK, MessageBoxIcon.Error );
                Close();
            }

            // Clears the flags that fill-time events raised, so a freshly shown dialog starts
            // unchanged with Apply disabled.
            loginChanged = false;
            detailsChanged = false;
            permsChanged = false;
            b_apply.Enabled = false;
        }

        /// <summary>
        /// Closes only when Save reports full success; on failure the dialog stays open with the
        /// failing field in focus.
        /// </summary>
        private void b_OK_Click( object sender, EventArgs e )
        {
            if ( Save() )
            {
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        /// <summary>
        /// Saves and keeps the dialog open; Apply is disabled again only when Save succeeds.
        /// </summary>
        private void b_apply_Click( object sender, EventArgs e )
        {
            Save();
        }

        /// <summary>
        /// Calls RejectChanges on the user object and ignores any exception from it before closing.
        /// </summary>
        private void b_cancel_Click( object sender, EventArgs e )
        {
            try
            {
                user.RejectChanges();
            }
            catch
            {}

            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Sets this user's allow and deny to None for the selected folder in permsHash only, then
        /// redisplays the folder. The server is changed on Save, and permissions inherited from
        /// groups are still shown.
        /// </summary>
        private void b_remove_Click( object sender, EventArgs e )
        {
            if ( tv_sharedFolders.SelectedNode == null ) return;
            TreeNode node = tv_sharedFolders.SelectedNode;
            TSFolderHeader folder = (TSFolderHeader)node.Tag;

            TSPermissions[] perms = new TSPermissions[2]{ TSPermissions.None, TSPermissions.None };
            UpdatePermissions( folder, perms );
            SetPermissions( (TSFolderHeader)node.Tag );
            permissionsChanged( sender, e );
        }

        private void b_help_Click( object sender, EventArgs e )
        {
			OutShareHelp.ShowHelp(this, "Service_Account_Administration_console/View_Edit_User_Details.htm");
        }

        /// <summary>
        /// Remove License Assignment is enabled only when exactly one row is selected.
        /// </summary>
        private void lv_used_applications_SelectedIndexChanged( object sender, EventArgs e )
        {
            if ( lv_used_applications.SelectedItems.Count != 1 )
            {
                b_remove_assignment.Enabled = false;
                return;
            }
            b_remove_assignment.Enabled = true;
        }

        /// <summary>
        /// Fills the Licenses or Permissions tab the first time it is shown. The permissions load
        /// handles its own errors inside FillPermissionsInfo.
        /// </summary>
        private void tabControl1_SelectedIndexChanged( object sender, EventArgs e )
        {
            if ( !licsLoaded && tabControl1.SelectedTab == tp_licenses )
            {
                // A licence that cannot be read is told, and the dialog stays.
                try
                {
                    FillLicensesInfo();
                }
                catch ( ConnectionException ex )
                {
                    MainForm.ReConnect( false, this, ex );
                }
                catch ( Exception ex )
                {
                    MessageBox.Show( this, ex.Message, Resources.MSG_CAPTION,
                                     MessageBoxButtons.OK, MessageBoxIcon.Error );
                }
            }
            else if ( !permsLoaded && tabControl1.SelectedTab == tp_permissions )
            {
                FillPermissionsInfo();
            }
        }
        #endregion

        #region Save

        /// <summary>
        /// Returns true only when every step succeeded. Any failure returns false with the dirty
        /// flags still set, so Apply stays enabled and a later Save retries.
        /// </summary>
        private bool Save()
        {
            if ( !CheckFields() ) return false;

            // Stores the entries shown in the controls into the hashtables; without this, the last
            // edits to the visible phone, address or folder would not be saved.
            cb_phone_number_SelectedIndexChanged( null, null );
            cb_addresses_SelectedIndexChanged( null, null );
            tv_sharedFolders_AfterSelect( null, null );

            cb_phone_number.BeginUpdate();
            string[] arr;
        	int errCode = 0;
            // Checks each stored phone with TSPhones.CheckPhoneValidity. The first nonzero code
            // selects that phone type and reports it; for example, code 2 focuses the area-code
            // box, and nothing is written.
            for ( int i = 0; i < cb_phone_number.Items.Count; ++i )
            {
                arr = (string[])phonesHash[ ( (PhoneTypeComboItem)cb_phone_number.Items[ i ] ).Type ];
                if ( arr != null )
                {
                    errCode = TSPhones.CheckPhoneValidity( arr[ 0 ], arr[ 1 ], arr[ 2 ], arr[ 3 ] );
                    if ( errCode != 0 )
                    {
                        cb_phone_number.SelectedIndex = i;
                        SetPhoneForError((PhoneTypeComboItem)cb_phone_number.Items[i], errCode);
                        break;
                    }
                }
            }
            cb_phone_number.EndUpdate();
            if ( errCode != 0 ) return false;
            
            if ( loginChanged || detailsChanged )
            {
                try
                {
                    // The user is locked before any field is written, and Lock(false) in the
                    // finally below releases it even when Save throws.
                    if ( !user.Lock( true ) ) throw new Exception( "Could not lock the user for saving." );
                    if ( loginChanged )
                    {
                        UpdateEMail( user.PersonalInfo.EMails, (int)EMailTypesEnum.Primary,
                                     tb_email_login, true );
                        user.Description = tb_description.Text;
                        // A checked box sets NeverExpires; otherwise the picker's date is written
                        // to ExpirationDate.
                        if ( chb_never_expires.Checked )
                            user.NeverExpires = true;
                        else
                            user.ExpirationDate = dtp_exp_date.Value;
                    }
                    if ( detailsChanged )
                    {
                        user.PersonalInfo.FirstName = userFullName.FirstName;
                        user.PersonalInfo.MiddleName = userFullName.MiddleName;
                        user.PersonalInfo.LastName = userFullName.LastName;
                        user.PersonalInfo.Title = userFullName.TitleName;
                        user.PersonalInfo.Birthday = dtp_birthday.Value;
                        user.PersonalInfo.JobTitle = tb_occupation.Text;
                        user.PersonalInfo.IM_Address = tb_im_address.Text;

                        // Writes each stored address; a null state or country is written as 0.
                        foreach ( AddressTypesEnum addressType in addressesHash.Keys )
                        {
                            object[] addressArr = (object[])addressesHash[ addressType ];
                            if ( addressArr != null && addressArr.Length == 5 )
                                user.PersonalInfo.Addresses.Set( (int)addressType, Convert.ToString( addressArr[ 0 ] ),
                                                                 Convert.ToString( addressArr[ 1 ] ),
                                                                 Convert.ToString( addressArr[ 2 ] ),
                                                                 ( addressArr[ 3 ] != null ) ? Convert.ToInt32( addressArr[ 3 ] ) : 0,
                                                                 ( addressArr[ 4 ] != null ) ? Convert.ToInt32( addressArr[ 4 ] ) : 0 );
                        }

                        foreach ( PhoneTypesEnum phoneType in phonesHash.Keys )
                        {
                            arr = (string[])phonesHash[ phoneType ];
                            if ( arr != null && arr.Length == 4 )
                                user.PersonalInfo.Phones.Set( arr[ 0 ], arr[ 1 ], arr[ 2 ], arr[ 3 ], (int)phoneType );
                        }
                    }
                    try
                    {
                        user.Save();
                    }
                    catch ( Exception ex )
                    {
                        throw ex;
                    }
                    finally
                    {
                        user.Lock( false );
                    }

                    // The login is renamed after the user has been saved. An empty alternate-login
                    // box becomes "#" plus the user ID, so user ID 42 becomes "#42". UpdateName
                    // runs only when the new login differs from the stored one.
                    string newLogin = loginChanged && ( tb_alt_login.Text.Length == 0 ) ? 
                        string.Format("#{0}", user.ID) : tb_alt_login.Text;

                    if ( loginChanged && string.Compare( user.Login, newLogin ) != 0 ) 
                                user.UpdateName(newLogin);
                    
                    // The disabled flag is compared and set whenever login or details changed. If
                    // the server raises LastAdminException, the handler below unchecks the box
                    // again.
                    if ( user.Disabled != chb_account_disabled.Checked )
                        user.Disabled = chb_account_disabled.Checked;
                }
                catch ( ConnectionException ex )
                {
                    MainForm.ReConnect( false, this, ex );
                    return false;
                }
                catch (DuplicateUserEmailException )
                {
                    MessageBox.Show( this, "User with the same Email already exists in current domain." ,
                                     Resources.MSG_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Error );
                    tb_email_login.SelectAll();
                    tb_email_login.Focus();
                    return false;
                }
                catch ( DuplicateNameException )
                {
                    MessageBox.Show( this, "User with the same Alternate Login already exists in current domain.",
                                     Resources.MSG_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Error );
                    tb_alt_login.SelectAll();
                    tb_alt_login.Focus();
                    return false;
                }
                catch ( LastAdminException )
                {
                    MessageBox.Show( this, "Cannot disable the last administrator in the service account." ,
                                     Resources.MSG_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Error );
                    chb_account_disabled.Checked = false;
                    return false;
                }
                catch ( Exception ex )
                {
                    MessageBox.Show( this, "An error occured while saving the user.\r\n" + ex.Message, Resources.MSG_CAPTION,
                                     MessageBoxButtons.OK, MessageBoxIcon.Error );
                    return false;
                }
            }

            // Sends permissions only for folders whose stored allow or deny values differ from
            // their header, then reloads the tree so the headers match the saved state;
            // selectedFolder keeps the current selection.
            if ( permsChanged )
            {
                try
                {
                    TSPermissions[] perms;
                    foreach ( TSFolderHeader folder in sharedFolders )
                    {
                        if ( permsHash.Contains( folder.ID ) )
                        {
                            perms = (TSPermissions[])permsHash[ folder.ID ];
                            if ( perms[ 0 ] != folder.AllowPermissions ||
                                 perms[ 1 ] != folder.DenyPermissions )
                                AccControl.SetPermissions( user.ID, folder.ID, perms[ 0 ], perms[ 1 ] );
                        }
                    }
                    FillPermissionsInfo();
                }
                catch ( ConnectionException ex )
                {
                    MainForm.ReConnect( false, this, ex );
                    return false;
                }
                catch ( Exception ex )
                {
                    MessageBox.Show( this, "An error occured while setting the permissions for the user.\r\n" + ex.Message, 
                                     Resources.MSG_CAPTION,
                                     MessageBoxButtons.OK, MessageBoxIcon.Error );
                    return false;
                }
            }

            // Reached only when all steps succeeded; the form then counts as unchanged.
            loginChanged = false;
            detailsChanged = false;
            permsChanged = false;
            b_apply.Enabled = false;

            return true;
        }

        /// <summary>
        /// Checks run in order and stop at the first failure, focusing the field: a non-blank login
        /// field, e-mail format, alternate-login format, then a non-blank full name. Example: an
        /// e-mail of spaces with alternate login "bob" passes the first check, and the untrimmed
        /// spaces then go to CheckEMail.
        /// </summary>
        private bool CheckFields()
        {
            if ( tb_email_login.Text.Trim().Length == 0 && tb_alt_login.Text.Trim().Length == 0 )
            {
                MessageBox.Show( this, Resources.USERDETAILSDLG_LOGIN_FIELDS_NOT_ENTERED,
                                 Resources.MSG_CAPTION,
                                 MessageBoxButtons.OK, MessageBoxIcon.Error );
                tb_email_login.SelectAll();
                tb_email_login.Focus();
                return false;
            }
            if ( tb_email_login.Text.Length > 0 &&
                 !TSEMails.CheckEMail( tb_email_login.Text ) )
            {
                MessageBox.Show( this, Resources.USERDETAILSDLG_EMAIL_NOT_VALID,
                                 Resources.MSG_CAPTION,
                                 MessageBoxButtons.OK, MessageBoxIcon.Error );
                tb_email_login.SelectAll();
                tb_email_login.Focus();
                return false;
            }
            if ( tb_alt_login.Text.Length > 0 &&
                 !AccessControl.Account.IsValid( tb_alt_login.Text, 
                    AccessControl.Account.stringValidatorType.Valid_Login ) )
            {
                MessageBox.Show( this, Resources.USERDETAILSDLG_ALTERNATE_LOGIN_NOT_VALID,
                                 Resources.MSG_CAPTION,
                                 MessageBoxButtons.OK, MessageBoxIcon.Error );
                tb_alt_login.SelectAll();
                tb_alt_login.Focus();
                return false;
            }

            if ( tb_full_name.Text.Trim().Length == 0 )
            {
                MessageBox.Show( this, Resources.USERDETAILSDLG_FULL_NAME_INVALID,
                                 Resources.MSG_CAPTION,
                                 MessageBoxButtons.OK, MessageBoxIcon.Error );
                b_full_name.Focus();
                return false;
            }

            return true;
        }

        #endregion

        #region Setters and updaters
        /// <summary>
        /// Marks the details changed only when the new name differs from the current one, then
        /// shows its text form.
        /// </summary>
        private void SetUserFullName( UserFullNameClass fullName )
        {
            if ( !userFullName.Equals( fullName ) )
                detailsDataChanged( null, null );
            userFullName = fullName;
            tb_full_name.Text = userFullName.ToString();
        }

        /// <summary>
        /// Switches to the Details tab, shows the failing phone type, and maps the code to a box: 1
        /// country code, 2 area code, 3 number, 4 extension. Other codes show no message.
        /// </summary>
        private void SetPhoneForError( PhoneTypeComboItem phone, int errCode )
        {
            tabControl1.SelectedTab = tp_details;
            SetPhone( phone );

            TextBox tb = null;
            string tooltip = "";
            string b = "";
            switch ( errCode )
            {
                case 1:
                    tb = tb_phoneCountry;
                    b = "country code";
                    tooltip = "No more than three digits. May begin with a '+' sign.";
                    break;
                case 2:
                    tb = tb_phoneArea;
                    b = "area code";
                    tooltip = "May contain only digits.";
                    break;
                case 3:
                    tb = tb_phoneNumber;
                    b = "number";
                    tooltip = "May contain only digits and letters.";
                    break;
                case 4:
                    tb = tb_phoneExt;
                    b = "extension";
                    tooltip = "May contain only digits.";
                    break;
            }
            if ( tb != null )
            {
                string msg = string.Format( "Invalid {0} of phone number {1} type.\r\n" +
                                            "Allowed values: {2}", b, phone.DisplayName, tooltip );
                MessageBox.Show( this, msg, string.Format( "Incorrect {0}", b ),
                         MessageBoxButtons.OK, MessageBoxIcon.Error );
                tb.SelectAll();
                tb.Focus();
             }
        }

        /// <summary>
        /// Shows the stored values for the type, or blanks when none exist. disableDetailsChange
        /// silences the TextChanged events, and detailsChanged is put back afterwards, so showing
        /// an entry never counts as an edit.
        /// </summary>
        private void SetPhone( PhoneTypeComboItem phone )
        {
            bool tmpValue = detailsChanged;
            disableDetailsChange = true;
            if ( phone != null && phonesHash.Contains( phone.Type ) )
            {
                string[] arr = (string[])phonesHash[ phone.Type ];
                tb_phoneCountry.Text = arr[ 0 ];
                tb_phoneArea.Text = arr[ 1 ];
                tb_phoneNumber.Text = arr[ 2 ];
                tb_phoneExt.Text = arr[ 3 ];
            }
            else
            {
                tb_phoneCountry.Text = "";
                tb_phoneArea.Text = "";
                tb_phoneNumber.Text = "";
                tb_phoneExt.Text = "";
            }
            disableDetailsChange = false;
            selectedPhone = phone;
            detailsChanged = tmpValue;
        }

        /// <summary>
        /// Replaces the entry by removing it and adding it again, since Hashtable.Add throws on an
        /// existing key.
        /// </summary>
        private void UpdatePhone( PhoneTypeComboItem phone )
        {
            if ( phone == null ) return;

            if ( phonesHash.Contains( phone.Type ) )
                phonesHash.Remove( phone.Type );
            phonesHash.Add( phone.Type, new string[4]{ tb_phoneCountry.Text, tb_phoneArea.Text,
                                                       tb_phoneNumber.Text, tb_phoneExt.Text } );
        }

        /// <summary>
        /// Shows a stored address, or blanks and the current country when none exists. The country
        /// is set before the state because changing the country rebinds cb_state. A stored state
        /// above 0 is selected by value; otherwise the first item is selected.
        /// </summary>
        private void SetAddress( AddressTypeComboItem address )
        {
            bool tmpValue = detailsChanged;
            disableDetailsChange = true;
            if ( address != null && addressesHash.Contains( address.Type ) )
            {
                object[] arr = (object[])addressesHash[ address.Type ];
                tb_street_address.Text = Convert.ToString( arr[ 0 ] );
                tb_zip_code.Text = Convert.ToString( arr[ 1 ] );
                tb_city.Text = Convert.ToString( arr[ 2 ] );
                cb_country.SelectedValue = Convert.ToInt32( arr[ 4 ] );
                int state = Convert.ToInt32 ( arr[ 3 ] );
				if (cb_state.Items.Count > 0)
				{
					if (state > 0)
						cb_state.SelectedValue = state;
					else
						cb_state.SelectedIndex = (cb_state.Items.Count == 0) ? -1 : 0;
				}
            }
            else
            {
                tb_street_address.Text = "";
                tb_zip_code.Text = "";
                tb_city.Text = "";
            	TeamServer.Utils.Functions.SelectCurrentCountryInComboBox(cb_country);
                cb_state.SelectedIndex = (cb_state.Items.Count == 0) ? -1 : 0;
            }
            disableDetailsChange = false;
            selectedAddress = address;
            detailsChanged = tmpValue;
        }

        /// <summary>
        /// Stores the visible address fields. A null combo value is stored as 0, matching what Save
        /// writes for a missing state or country.
        /// </summary>
        private void UpdateAddress( AddressTypeComboItem address )
        {
            if ( address == null ) return;

            if ( addressesHash.Contains( address.Type ) )
                addressesHash.Remove( address.Type );
            addressesHash.Add( address.Type, new object[5]{ tb_street_address.Text, tb_zip_code.Text,
                                                            tb_city.Text, cb_state.SelectedValue ?? 0,
                                                            cb_country.SelectedValue ?? 0 } );
        }

        /// <summary>
        /// Shows the first e-mail of the given type, or an empty box when there is none.
        /// </summary>
        private void SetEMail( TSEMails emails, int type, TextBox emailTB )
        {
            List<EMail> list = emails.GetByType( type );
            if ( list != null && list.Count > 0 )
                emailTB.Text = list[ 0 ].EMailAddress;
            else
                emailTB.Text = "";
        }

        /// <summary>
        /// Non-empty text is passed to Set for the given type. Empty text removes the first stored
        /// e-mail of that type, if any.
        /// </summary>
        private void UpdateEMail( TSEMails emails, int type, TextBox emailTB, bool isDefault )
        {
            List<EMail> list = emails.GetByType( type );
            if ( emailTB.Text.Length > 0 )
                emails.Set( type, emailTB.Text, emailTB.Text, isDefault );
            else if ( list != null && list.Count > 0 )
                emails.Remove( list[ 0 ] );
        }

        /// <summary>
        /// Loads pl_userPermissions with the stored allow and deny values, or None when the folder
        /// has no entry. Folder type 0, other than the public folder, gets ten entries starting
        /// with View Free/Busy; other folders get nine, and a null folder gets none. permsChanged
        /// is saved and put back, so any change made to it during this call is undone.
        /// </summary>
        private void SetPermissions( TSFolderHeader folder )
        {
            bool tmpValue = permsChanged;
            TSPermissions[] perms = new TSPermissions[ 2 ] { TSPermissions.None, TSPermissions.None };
            if ( folder != null && permsHash.Contains( folder.ID ) )
            {
                TSPermissions[] tmp = (TSPermissions[])permsHash[ folder.ID ];
                perms[ 0 ] = tmp[ 0 ];
                perms[ 1 ] = tmp[ 1 ];
            }
            else
            {
                perms[ 0 ] = TSPermissions.None;
                perms[ 1 ] = TSPermissions.None;
            }

            int folderType = 0;
            if ( folder != null )
                folderType = folder.FolderType;

            PermissionList.PermissionListEntry[] plist;
            if ( folder == null )
            {
                plist = new PermissionList.PermissionListEntry[] { };
            }
            else if ( folderType == 0 && folder.ID != MainForm.PublicFolder.ID )
            {
                plist = new PermissionList.PermissionListEntry[]
                        {
                            new PermissionList.PermissionListEntry( "View Free/Busy", TSPermissions.ViewFreeBusy ),
                            new PermissionList.PermissionListEntry( TSPermissions.Read ),
                            new PermissionList.PermissionListEntry( TSPermissions.Modify ),
                            new PermissionList.PermissionListEntry( TSPermissions.Create ),
                            new PermissionList.PermissionListEntry( "Modify Own", TSPermissions.ModifyOwn ),
                            new PermissionList.PermissionListEntry( TSPermissions.Delete ),
                            new PermissionList.PermissionListEntry( "Delete Own", TSPermissions.DeleteOwn ),
                            new PermissionList.PermissionListEntry( "Set Permissions (Department)", TSPermissions.SetPermissionsLocal ),
                            new PermissionList.PermissionListEntry( "Set Permissions (Service Account)", TSPermissions.SetPermissionsGlobal ),
                            new PermissionList.PermissionListEntry( "Set Web Access", TSPermissions.SetPermissionsExternal )
                        };
            }
            else
            {
                plist = new PermissionList.PermissionListEntry[]
                        {
                            new PermissionList.PermissionListEntry( TSPermissions.Read ),
                            new PermissionList.PermissionListEntry( TSPermissions.Modify ),
                            new PermissionList.PermissionListEntry( TSPermissions.Create ),
                            new PermissionList.PermissionListEntry( "Modify Own", TSPermissions.ModifyOwn ),
                            new PermissionList.PermissionListEntry( TSPermissions.Delete ),
                            new PermissionList.PermissionListEntry( "Delete Own", TSPermissions.DeleteOwn ),
                            new PermissionList.PermissionListEntry( "Set Permissions (Department)", TSPermissions.SetPermissionsLocal ),
                            new PermissionList.PermissionListEntry( "Set Permissions (Service Account)", TSPermissions.SetPermissionsGlobal ),
                            new PermissionList.PermissionListEntry( "Set Web Access", TSPermissions.SetPermissionsExternal )
                        };
            }

            pl_userPermissions.Initialize( plist, (int)perms[ 0 ], (int)perms[ 1 ] );

            if ( folder != null )
            {
                // The label shows the permissions the user inherits from groups in short form, and
                // its tooltip shows the full form.
                l_permsFromUserGroups.Text = string.Format( "Permissions inherited from user groups: {0}",
                                                      TSCommon.PermissionsToString( folder.EffectivePermissions ) );
                tt_permsFromUserGroups.SetToolTip( l_permsFromUserGroups, TSCommon.PermissionsToFullString( folder.EffectivePermissions ) );
            }
            else
            {
                l_permsFromUserGroups.Text = "";
                tt_permsFromUserGroups.SetToolTip( l_permsFromUserGroups, "" );
            }

            selectedFolder = folder;
            permsChanged = tmpValue;
        }

        /// <summary>
        /// Stores the list control's allow and deny values as the current edits for the folder.
        /// </summary>
        private void UpdatePermissions( TSFolderHeader folder )
        {
            UpdatePermissions( folder,
                       new TSPermissions[]{ 
                            (TSPermissions)pl_userPermissions.AllowPermissions, 
                            (TSPermissions)pl_userPermissions.DenyPermissions } );
        }

        /// <summary>
        /// Replaces the folder's entry and keeps the header's effective permissions as the third
        /// element that SetPermissions and FillPermissionsInfo expect.
        /// </summary>
        private void UpdatePermissions( TSFolderHeader folder, TSPermissions[] permissionsArray )
        {
            if ( folder == null ) return;
            if ( permsHash.Contains( folder.ID ) )
                permsHash.Remove( folder.ID );
            permsHash.Add( folder.ID,
                           new TSPermissions[]{
                               permissionsArray[ 0 ],
                               permissionsArray[ 1 ],
                               folder.EffectivePermissions  } );
        }
        #endregion

        /// <summary>
        /// Chooses the tab the dialog opens on; the constructor selects the matching tab page.
        /// </summary>
        public enum StartTabPageEnum { Login, Details, Licenses, Permissions }

        private void label7_Click(object sender, EventArgs e)
        {

        }
    }
}
