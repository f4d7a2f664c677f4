/*
 * Lets an administrator pick users from the current session's administration account who are not
 * yet in a given user group, then add them to that group. On load it sets the heading, fills the
 * filter combo, builds the candidate list and fills the "All Users" grid. Both grids share one
 * selection set of user IDs. A row click in either grid toggles that user's check, updates the set
 * and mirrors the check into the other grid, and every refill re-checks rows whose ID is in the
 * set. Add is enabled only while the set is non-empty, and it adds each selected ID to the group's
 * users.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TeamServer.Client.SDK;
using TeamServer.Interfaces;

namespace DomainAdminConsole.Dialogs {
	/// <summary>
	/// Summary description for AddUserToDepartmentDialog.
	/// </summary>
	public class AddUserToDepartmentDialog : System.Windows.Forms.Form {
		#region constants

		/// <summary>
		/// The department label takes the parent's name; the user-group label takes the group name,
		/// the parent name and either "domain" or "department".
		/// </summary>
		private const string ADD_2_DEPT_LABEL = "Add users to the {0} department";
		private const string ADD_2_UGROUP_LABEL = "Add users to the {0} user group in {1} {2}.";
		private const string FILTER_FULL_NAME = "Full Name";
		private const string FILTER_LAST_NAME = "Last Name";
		private const string FILTER_EMAIL = "E-mail";

		#endregion

		#region private fields

		/// <summary>
		/// Index 0 becomes the default selection in FillFilterCB, and GetFilterType matches these
		/// same constants back to filter types, so items and constants must stay equal.
		/// </summary>
		private string[] filtersArr = new string[]{ 
			FILTER_FULL_NAME,
			FILTER_LAST_NAME,
			FILTER_EMAIL
		};

		/// <summary>
		/// Source of every candidate user; taken from the current session in the constructor.
		/// </summary>
		private TSAccount Account;
		private TSUserGroup userGroup = null;

		/// <summary>
		/// Account users not already in userGroup; rebuilt by FillAllUsers and read by every grid
		/// refill.
		/// </summary>
		private List<TSUser> allUsers = new List<TSUser>();

		/// <summary>
		/// Used as a set: keys are user IDs, values are null. Both grids share it, so a check
		/// survives refills, tab switches and filter changes.
		/// </summary>
		private Hashtable selUsers = new Hashtable();

		#endregion

		#region columns indexes

		/// <summary>
		/// These indexes must match the order of the columns added to both grids in
		/// InitializeComponent.
		/// </summary>
		private const int COL_IND_BELONGS = 0;
		private const int COL_IND_STATUS = 1;
		private const int COL_IND_NAME = 2;
		private const int COL_IND_EMAIL = 3;
		private const int COL_IND_ID = 4;
		
		#endregion


		#region constructor

		/// <summary>
		/// Throws if there is no session or administration account, and only after that check, if
		/// the group is null.
		/// </summary>
		public AddUserToDepartmentDialog(TSUserGroup userGroup) {
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			if (TSSession.CurrentSession == null ||
				TSSession.CurrentSession.Administration == null) {
				throw new Exception("May not use this dialog when disconnected from the 4TES");
			}

			this.Account = TSSession.CurrentSession.Administration;

			if (userGroup == null) {
				throw new Exception("User group may not be null.");
			}

			this.userGroup = userGroup;
		}

		#endregion

		#region private methods

		/// <summary>
		/// Example: a non-department group "Sales" whose parent is a domain account "Corp" gives
		/// "Add users to the Sales user group in Corp domain."; New User is then disabled.
		/// </summary>
		private void InitDialog() {
			if (this.userGroup.Type == TSUserGroup.GroupTypesEnum.Department) {
				l_add_user_to_department.Text = String.Format(ADD_2_DEPT_LABEL, userGroup.Parent.Name);
				this.b_new_user.Enabled = true;
			}
			else {
				l_add_user_to_department.Text = String.Format(ADD_2_UGROUP_LABEL,
					this.userGroup.Name, 
					this.userGroup.Parent.Name, 
					this.userGroup.Parent.AccountType == TSAccount.AccountTypeEnum.Domain ? "domain" : "department");
				this.b_new_user.Enabled = false;
			}
		}

		/// <summary>
		/// Get only users that not belong to group
		/// </summary>
		private void FillAllUsers() {
			// Cleared first so repeated calls, such as after creating a user, do not duplicate
			// entries.
			this.allUsers.Clear();

			foreach (TSUser user in Account.Users) {
				if (userGroup.Users.IndexOf(user) == -1) {
					this.allUsers.Add(user);
				}
			}
		}

		private void FillFilterCB() {
			cb_filter.BeginUpdate();
			cb_filter.Items.Clear();

			foreach (string filter in this.filtersArr) {
				cb_filter.Items.Add(filter);
			}

			cb_filter.EndUpdate();
			cb_filter.Refresh();

			// set default selected filter
			this.cb_filter.SelectedIndex = 0;
		}

		/// <summary>
		/// A user gets a row only when both the text filter and the disabled-accounts check pass.
		/// </summary>
		private void FillGridView(DataGridView targetView, FilterTypeEnum filterType, string filterValue) {
			targetView.Rows.Clear();

			foreach (TSUser user in allUsers) {
				if (UserMatchesFilter(user, filterType, filterValue) &&
					UserMatchesDisabledState(user)) {
					AddUserToListView(targetView, user);
					// New rows start unchecked, so users already in selUsers are re-checked here;
					// SetUserBelongs also refreshes the Add button state.
					if (this.selUsers.Contains(user.ID)) {
						this.SetUserBelongs(targetView, user.ID, true);
					}
				}
			}
		}

		private void AddUserToListView(DataGridView targetView, TSUser user) {
			DataGridViewRow newRow = new DataGridViewRow();
			newRow.CreateCells(dgv_allUsers);
			
			newRow.Cells[COL_IND_BELONGS].Value = false;
			newRow.Cells[COL_IND_STATUS].Value = user.Disabled ? MainForm.ImagesList.Images["ico_user_disabled"] : MainForm.ImagesList.Images["ico_user_enabled"];

			newRow.Cells[COL_IND_NAME].Value = user.FullName;
			newRow.Cells[COL_IND_EMAIL].Value = user.EMail;
			// The hidden id column is how SetUserBelongs and the click handlers map a row back to
			// a user.
			newRow.Cells[COL_IND_ID].Value = user.ID;
			
			targetView.Rows.Add(newRow);
		}

		private bool UserMatchesDisabledState(TSUser user) {
			if (user.Disabled && !this.chb_show_dis_accounts.Checked) {
				return false;
			}
			return true;
		}

		/// <summary>
		/// Case-insensitive substring match under the current culture. For example, "smi" matches
		/// last name "Smith". An empty filter value matches every user, and None matches all users
		/// whatever the value.
		/// </summary>
		private bool UserMatchesFilter(TSUser user, FilterTypeEnum filterType, string filterValue) {
			string filterVal = filterValue;

			switch(filterType) {
				case FilterTypeEnum.ByFullName:
					if (user.FullName.IndexOf(filterVal, StringComparison.CurrentCultureIgnoreCase) != -1) {
						return true;
					}
					break;
				case FilterTypeEnum.ByLastName:
					if (user.LastName.IndexOf(filterVal, StringComparison.CurrentCultureIgnoreCase) != -1) {
						return true;
					}
					break;
				case FilterTypeEnum.ByEmail:
					if (user.EMail.IndexOf(filterVal, StringComparison.CurrentCultureIgnoreCase) != -1) {
						return true;
					}
					break;
				default:
					return true;
			}

			return false;
		}

		private FilterTypeEnum GetFilterType() {
			// With no selected item the cast yields null, no case matches, and None is returned,
			// which shows all users.
			switch ((string)this.cb_filter.SelectedItem) {
				case FILTER_FULL_NAME:
					return FilterTypeEnum.ByFullName;
				case FILTER_LAST_NAME:
					return FilterTypeEnum.ByLastName;
				case FILTER_EMAIL:
					return FilterTypeEnum.ByEmail;
			}
			return FilterTypeEnum.None;
		}

		/// <summary>
		/// Modify state of user checkbox on grid view, check or uncheck user
		/// modidy selUsers hashtable
		/// </summary>
		private void SetUserBelongs(DataGridView targetView, int userID, bool flag) {
			// Removing an absent ID does nothing; adding checks Contains first because
			// Hashtable.Add throws on a duplicate key.
			if (flag == false) {
				this.selUsers.Remove(userID);
			}
			else if (!this.selUsers.Contains(userID)) {
				this.selUsers.Add(userID, null);
			}

			if (this.selUsers.Count > 0) {
				this.b_add.Enabled = true;
			}
			else {
				this.b_add.Enabled = false;
			}

			// Only the first row with the ID is updated. If the user is filtered out of
			// targetView, just the set changes.
			foreach (DataGridViewRow row in targetView.Rows) {
				if (Convert.ToInt32(row.Cells[COL_IND_ID].Value) == userID) {
					row.Cells[COL_IND_BELONGS].Value = flag;
					break;
				}
			}
		}

		#endregion

		#region form events

		/// <summary>
		/// FillAllUsers must run before FillGridView, which reads allUsers.
		/// </summary>
		private void AddUserToDepartmentDialog_Load(object sender, EventArgs e) {
			this.InitDialog();
			this.FillFilterCB();
			this.FillAllUsers();
			FillGridView(dgv_allUsers, FilterTypeEnum.None, "");
		}

		/// <summary>
		/// Only the visible tab's grid is refilled; the other grid keeps its old disabled-account
		/// filtering until its next refill.
		/// </summary>
		private void chb_show_dis_accounts_CheckedChanged(object sender, EventArgs e) {
			if (this.tp_all == this.tabControl1.SelectedTab) {
				this.FillGridView(this.dgv_allUsers, FilterTypeEnum.None, "");
			}
			else {
				this.FillGridView(this.dgv_searched, GetFilterType(), this.tb_search_criteria.Text);
			}
		}

		/// <summary>
		/// open new user dialog and then refill all lists
		/// </summary>
		private void b_new_user_Click(object sender, EventArgs e) {
			try {
				NewUserDialog dlg = new NewUserDialog();
				if (dlg.ShowDialog(this) == DialogResult.OK) {
					// The new user is not in the group, so rebuilding allUsers makes it a
					// candidate; both grids are refilled and selections are kept through selUsers.
					this.FillAllUsers();

					this.FillGridView(dgv_allUsers, FilterTypeEnum.None, "");
					this.FillGridView(dgv_searched, GetFilterType(), this.tb_search_criteria.Text);
				}
			}
			catch (ConnectionException cException) {
				// Connection failures are passed to MainForm.ReConnect and any other error is
				// shown in a message box; the lists are left as they were.
				MainForm.ReConnect(false, this, cException);
			}
			catch (Exception ex) {
				MessageBox.Show(this, ex.Message);
			}
		}

		private void b_close_Click(object sender, EventArgs e) {
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		/// <summary>
		/// Switches to the results tab, then filters by the combo choice and the text box contents.
		/// </summary>
		private void b_find_now_Click(object sender, EventArgs e) {
			this.tabControl1.SelectedTab = this.tp_search_result;
			
			FillGridView(dgv_searched, GetFilterType(), this.tb_search_criteria.Text);
		}

		private void b_add_Click(object sender, EventArgs e) {
			// do adding
			try {
				// The order of the IDs follows Hashtable enumeration. On a ConnectionException the
				// dialog stays open. After any other exception the message is shown and the dialog
				// still closes with OK.
				IDictionaryEnumerator enumerator = this.selUsers.GetEnumerator();
				while (enumerator.MoveNext()) {
					this.userGroup.Users.Add(Convert.ToInt32(enumerator.Key));
				}
			}
			catch (ConnectionException cException) {
				MainForm.ReConnect(false, this, cException);
				return;
			}
			catch (Exception ex) {
				MessageBox.Show(this, ex.Message);
			}

			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		#endregion
		#region grid view event

		/// <summary>
		/// The check column is read-only, so a click on any cell of a row toggles the check here.
		/// Header clicks have RowIndex -1 and are ignored. The new state is mirrored into
		/// dgv_searched.
		/// </summary>
		private void dgv_allUsers_CellClick(object sender, DataGridViewCellEventArgs e) {
			if (e.RowIndex >= 0) {
				bool belongs = !Convert.ToBoolean(dgv_allUsers.Rows[e.RowIndex].Cells[COL_IND_BELONGS].Value);
				dgv_allUsers.Rows[e.RowIndex].Cells[COL_IND_BELONGS].Value = belongs;
				this.SetUserBelongs(dgv_searched, 
					Convert.ToInt32(dgv_allUsers.Rows[e.RowIndex].Cells[COL_IND_ID].Value),
					belongs);
			}
		}

		private void dgv_searched_CellClick(object sender, DataGridViewCellEventArgs e) {
			if (e.RowIndex >= 0) {
				bool belongs = !Convert.ToBoolean(dgv_searched.Rows[e.RowIndex].Cells[COL_IND_BELONGS].Value);
				dgv_searched.Rows[e.RowIndex].Cells[COL_IND_BELONGS].Value = belongs;
				// Mirrors the toggle into dgv_allUsers, the reverse of the handler above.
				this.SetUserBelongs(dgv_allUsers,
					Convert.ToInt32(dgv_searched.Rows[e.RowIndex].Cells[COL_IND_ID].Value),
					belongs);
			}
		}

		#endregion
		#region components initialization

		#region enums

		/// <summary>
		/// None is returned by GetFilterType when no filter is selected, and it matches every user.
		/// </summary>
		enum FilterTypeEnum { ByFullName, ByLastName, ByEmail, None }

		#endregion

		#region controls

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Label l_add_user_to_department;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox tb_search_criteria;
		private System.Windows.Forms.ComboBox cb_filter;
		private System.Windows.Forms.Button b_find_now;
		private System.Windows.Forms.CheckBox chb_show_dis_accounts;
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tp_all;
		private System.Windows.Forms.TabPage tp_search_result;
		private System.Windows.Forms.Button b_new_user;
		private System.Windows.Forms.Button b_close;
		private System.Windows.Forms.Button b_add;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.ColumnHeader columnHeader4;
		private System.Windows.Forms.DataGridView dgv_allUsers;
		private System.Windows.Forms.DataGridView dgv_searched;
		private System.Windows.Forms.DataGridViewCheckBoxColumn col_s_belongs;
		private System.Windows.Forms.DataGridViewImageColumn col_s_status;
		private System.Windows.Forms.DataGridViewTextBoxColumn col_s_name;
		private System.Windows.Forms.DataGridViewTextBoxColumn col_s_email;
		private System.Windows.Forms.DataGridViewTextBoxColumn col_s_id;
		private System.Windows.Forms.DataGridViewCheckBoxColumn col_belongs;
		private System.Windows.Forms.DataGridViewImageColumn col_status;
		private System.Windows.Forms.DataGridViewTextBoxColumn col_name;
		private System.Windows.Forms.DataGridViewTextBoxColumn col_email;
		private System.Windows.Forms.DataGridViewTextBoxColumn col_id;

		#endregion

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			// Designer components are released only on an explicit dispose; the base form is
			// disposed in both cases.
			if( disposing ) {
				if( components != null ) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle61 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle62 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle63 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle64 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle65 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle66 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle67 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle68 = new System.Windows.Forms.DataGridViewCellStyle();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddUserToDepartmentDialog));
			this.l_add_user_to_department = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.b_find_now = new System.Windows.Forms.Button();
			this.chb_show_dis_accounts = new System.Windows.Forms.CheckBox();
			this.label1 = new System.Windows.Forms.Label();
			this.tb_search_criteria = new System.Windows.Forms.TextBox();
			this.cb_filter = new System.Windows.Forms.ComboBox();
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tp_all = new System.Windows.Forms.TabPage();
			this.dgv_allUsers = new System.Windows.Forms.DataGridView();
			this.tp_search_result = new System.Windows.Forms.TabPage();
			this.dgv_searched = new System.Windows.Forms.DataGridView();
			this.col_s_belongs = new System.Windows.Forms.DataGridViewCheckBoxColumn();
			this.col_s_status = new System.Windows.Forms.DataGridViewImageColumn();
			this.col_s_name = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.col_s_email = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.col_s_id = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.b_new_user = new System.Windows.Forms.Button();
			this.b_close = new System.Windows.Forms.Button();
			this.b_add = new System.Windows.Forms.Button();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
			this.col_belongs = new System.Windows.Forms.DataGridViewCheckBoxColumn();
			this.col_status = new System.Windows.Forms.DataGridViewImageColumn();
			this.col_name = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.col_email = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.col_id = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.groupBox1.SuspendLayout();
			this.tabControl1.SuspendLayout();
			this.tp_all.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dgv_allUsers)).BeginInit();
			this.tp_search_result.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dgv_searched)).BeginInit();
			this.SuspendLayout();
			// 
			// l_add_user_to_department
			// 
			this.l_add_user_to_department.Location = new System.Drawing.Point(5, 9);
			this.l_add_user_to_department.Name = "l_add_user_to_department";
			this.l_add_user_to_department.Size = new System.Drawing.Size(321, 34);
			this.l_add_user_to_department.TabIndex = 0;
			this.l_add_user_to_department.Text = "Add users to the {0} department";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.b_find_now);
			this.groupBox1.Controls.Add(this.chb_show_dis_accounts);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.tb_search_criteria);
			this.groupBox1.Controls.Add(this.cb_filter);
			this.groupBox1.Location = new System.Drawing.Point(6, 46);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(329, 79);
			this.groupBox1.TabIndex = 1;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Find user";
			// 
			// b_find_now
			// 
			this.b_find_now.Location = new System.Drawing.Point(248, 48);
			this.b_find_now.Name = "b_find_now";
			this.b_find_now.Size = new System.Drawing.Size(75, 23);
			this.b_find_now.TabIndex = 3;
			this.b_find_now.Text = "Find Now";
			this.b_find_now.UseVisualStyleBackColor = true;
			this.b_find_now.Click += new System.EventHandler(this.b_find_now_Click);
			// 
			// chb_show_dis_accounts
			// 
			this.chb_show_dis_accounts.AutoSize = true;
			this.chb_show_dis_accounts.Location = new System.Drawing.Point(6, 52);
			this.chb_show_dis_accounts.Name = "chb_show_dis_accounts";
			this.chb_show_dis_accounts.Size = new System.Drawing.Size(165, 17);
			this.chb_show_dis_accounts.TabIndex = 4;
			this.chb_show_dis_accounts.Text = "Show disabled user accounts";
			this.chb_show_dis_accounts.UseVisualStyleBackColor = true;
			this.chb_show_dis_accounts.CheckedChanged += new System.EventHandler(this.chb_show_dis_accounts_CheckedChanged);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(6, 22);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(22, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "By:";
			// 
			// tb_search_criteria
			// 
			this.tb_search_criteria.Location = new System.Drawing.Point(161, 19);
			this.tb_search_criteria.Name = "tb_search_criteria";
			this.tb_search_criteria.Size = new System.Drawing.Size(162, 20);
			this.tb_search_criteria.TabIndex = 2;
			// 
			// cb_filter
			// 
			this.cb_filter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cb_filter.FormattingEnabled = true;
			this.cb_filter.Location = new System.Drawing.Point(34, 18);
			this.cb_filter.Name = "cb_filter";
			this.cb_filter.Size = new System.Drawing.Size(121, 21);
			this.cb_filter.TabIndex = 1;
			// 
			// tabControl1
			// 
			this.tabControl1.Controls.Add(this.tp_all);
			this.tabControl1.Controls.Add(this.tp_search_result);
			this.tabControl1.Location = new System.Drawing.Point(4, 131);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(337, 284);
			this.tabControl1.TabIndex = 2;
			// 
			// tp_all
			// 
			this.tp_all.Controls.Add(this.dgv_allUsers);
			this.tp_all.Location = new System.Drawing.Point(4, 22);
			this.tp_all.Name = "tp_all";
			this.tp_all.Padding = new System.Windows.Forms.Padding(3);
			this.tp_all.Size = new System.Drawing.Size(329, 258);
			this.tp_all.TabIndex = 0;
			this.tp_all.Text = "All Users";
			this.tp_all.UseVisualStyleBackColor = true;
			// 
			// dgv_allUsers
			// 
			this.dgv_allUsers.AllowUserToAddRows = false;
			this.dgv_allUsers.AllowUserToDeleteRows = false;
			dataGridViewCellStyle61.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle61.BackColor = System.Drawing.SystemColors.Window;
			dataGridViewCellStyle61.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle61.ForeColor = System.Drawing.SystemColors.ControlText;
			dataGridViewCellStyle61.SelectionBackColor = System.Drawing.SystemColors.Window;
			dataGridViewCellStyle61.SelectionForeColor = System.Drawing.SystemColors.ControlText;
			dataGridViewCellStyle61.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this.dgv_allUsers.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle61;
			this.dgv_allUsers.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dgv_allUsers.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.col_belongs,
            this.col_status,
            this.col_name,
            this.col_email,
            this.col_id});
			dataGridViewCellStyle62.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle62.BackColor = System.Drawing.SystemColors.Window;
			dataGridViewCellStyle62.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle62.ForeColor = System.Drawing.SystemColors.ControlText;
			dataGridViewCellStyle62.SelectionBackColor = System.Drawing.SystemColors.Window;
			dataGridViewCellStyle62.SelectionForeColor = System.Drawing.SystemColors.ControlText;
			dataGridViewCellStyle62.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this.dgv_allUsers.DefaultCellStyle = dataGridViewCellStyle62;
			this.dgv_allUsers.Location = new System.Drawing.Point(1, 0);
			this.dgv_allUsers.MultiSelect = false;
			this.dgv_allUsers.Name = "dgv_allUsers";
			this.dgv_allUsers.RowHeadersVisible = false;
			dataGridViewCellStyle63.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle63.BackColor = System.Drawing.SystemColors.Window;
			dataGridViewCellStyle63.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle63.ForeColor = System.Drawing.SystemColors.ControlText;
			dataGridViewCellStyle63.SelectionBackColor = System.Drawing.SystemColors.Window;
			dataGridViewCellStyle63.SelectionForeColor = System.Drawing.SystemColors.ControlText;
			dataGridViewCellStyle63.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this.dgv_allUsers.RowsDefaultCellStyle = dataGridViewCellStyle63;
			this.dgv_allUsers.ShowEditingIcon = false;
			this.dgv_allUsers.Size = new System.Drawing.Size(326, 258);
			this.dgv_allUsers.TabIndex = 0;
			this.dgv_allUsers.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgv_allUsers_CellClick);
			// 
			// tp_search_result
			// 
			this.tp_search_result.Controls.Add(this.dgv_searched);
			this.tp_search_result.Location = new System.Drawing.Point(4, 22);
			this.tp_search_result.Name = "tp_search_result";
			this.tp_search_result.Padding = new System.Windows.Forms.Padding(3);
			this.tp_search_result.Size = new System.Drawing.Size(329, 258);
			this.tp_search_result.TabIndex = 1;
			this.tp_search_result.Text = "Search results";
			this.tp_search_result.UseVisualStyleBackColor = true;
			// 
			// dgv_searched
			// 
			this.dgv_searched.AllowUserToAddRows = false;
			this.dgv_searched.AllowUserToDeleteRows = false;
			dataGridViewCellStyle64.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle64.BackColor = System.Drawing.SystemColors.Window;
			dataGridViewCellStyle64.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle64.ForeColor = System.Drawing.SystemColors.ControlText;
			dataGridViewCellStyle64.SelectionBackColor = System.Drawing.SystemColors.Window;
			dataGridViewCellStyle64.SelectionForeColor = System.Drawing.SystemColors.ControlText;
			dataGridViewCellStyle64.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this.dgv_searched.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle64;
			this.dgv_searched.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dgv_searched.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.col_s_belongs,
            this.col_s_status,
            this.col_s_name,
            this.col_s_email,
            this.col_s_id});
			dataGridViewCellStyle65.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle65.BackColor = System.Drawing.SystemColors.Window;
			dataGridViewCellStyle65.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle65.ForeColor = System.Drawing.SystemColors.ControlText;
			dataGridViewCellStyle65.SelectionBackColor = System.Drawing.SystemColors.Window;
			dataGridViewCellStyle65.SelectionForeColor = System.Drawing.SystemColors.ControlText;
			dataGridViewCellStyle65.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this.dgv_searched.DefaultCellStyle = dataGridViewCellStyle65;
			this.dgv_searched.Location = new System.Drawing.Point(0, 0);
			this.dgv_searched.MultiSelect = false;
			this.dgv_searched.Name = "dgv_searched";
			this.dgv_searched.RowHeadersVisible = false;
			dataGridViewCellStyle66.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle66.BackColor = System.Drawing.SystemColors.Window;
			dataGridViewCellStyle66.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle66.ForeColor = System.Drawing.SystemColors.ControlText;
			dataGridViewCellStyle66.SelectionBackColor = System.Drawing.SystemColors.Window;
			dataGridViewCellStyle66.SelectionForeColor = System.Drawing.SystemColors.ControlText;
			dataGridViewCellStyle66.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this.dgv_searched.RowsDefaultCellStyle = dataGridViewCellStyle66;
			this.dgv_searched.ShowEditingIcon = false;
			this.dgv_searched.Size = new System.Drawing.Size(329, 258);
			this.dgv_searched.TabIndex = 1;
			this.dgv_searched.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgv_searched_CellClick);
			// 
			// col_s_belongs
			// 
			this.col_s_belongs.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
			this.col_s_belongs.FillWeight = 30F;
			this.col_s_belongs.HeaderText = "";
			this.col_s_belongs.MinimumWidth = 30;
			this.col_s_belongs.Name = "col_s_belongs";
			this.col_s_belongs.ReadOnly = true;
			this.col_s_belongs.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			this.col_s_belongs.Width = 30;
			// 
			// col_s_status
			// 
			this.col_s_status.HeaderText = "";
			this.col_s_status.Name = "col_s_status";
			this.col_s_status.ReadOnly = true;
			this.col_s_status.Width = 30;
			// 
			// col_s_name
			// 
			this.col_s_name.HeaderText = "Name";
			this.col_s_name.Name = "col_s_name";
			this.col_s_name.ReadOnly = true;
			this.col_s_name.Width = 130;
			// 
			// col_s_email
			// 
			this.col_s_email.HeaderText = "E-mail";
			this.col_s_email.Name = "col_s_email";
			this.col_s_email.ReadOnly = true;
			this.col_s_email.Width = 130;
			// 
			// col_s_id
			// 
			this.col_s_id.HeaderText = "id";
			this.col_s_id.Name = "col_s_id";
			this.col_s_id.ReadOnly = true;
			this.col_s_id.Visible = false;
			// 
			// b_new_user
			// 
			this.b_new_user.Location = new System.Drawing.Point(4, 421);
			this.b_new_user.Name = "b_new_user";
			this.b_new_user.Size = new System.Drawing.Size(81, 23);
			this.b_new_user.TabIndex = 3;
			this.b_new_user.Text = "New User…";
			this.b_new_user.UseVisualStyleBackColor = true;
			this.b_new_user.Click += new System.EventHandler(this.b_new_user_Click);
			// 
			// b_close
			// 
			this.b_close.Location = new System.Drawing.Point(262, 421);
			this.b_close.Name = "b_close";
			this.b_close.Size = new System.Drawing.Size(75, 23);
			this.b_close.TabIndex = 5;
			this.b_close.Text = "Close";
			this.b_close.UseVisualStyleBackColor = true;
			this.b_close.Click += new System.EventHandler(this.b_close_Click);
			// 
			// b_add
			// 
			this.b_add.Enabled = false;
			this.b_add.Location = new System.Drawing.Point(181, 421);
			this.b_add.Name = "b_add";
			this.b_add.Size = new System.Drawing.Size(75, 23);
			this.b_add.TabIndex = 4;
			this.b_add.Text = "Add";
			this.b_add.UseVisualStyleBackColor = true;
			this.b_add.Click += new System.EventHandler(this.b_add_Click);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "";
			this.columnHeader1.Width = 28;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "";
			this.columnHeader2.Width = 30;
			// 
			// columnHeader3
			// 
			this.columnHeader3.Text = "Name";
			this.columnHeader3.Width = 148;
			// 
			// columnHeader4
			// 
			this.columnHeader4.Text = "Email";
			this.columnHeader4.Width = 140;
			// 
			// col_belongs
			// 
			this.col_belongs.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
			this.col_belongs.FillWeight = 30F;
			this.col_belongs.HeaderText = "";
			this.col_belongs.MinimumWidth = 30;
			this.col_belongs.Name = "col_belongs";
			this.col_belongs.ReadOnly = true;
			this.col_belongs.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			this.col_belongs.Width = 30;
			// 
			// col_status
			// 
			this.col_status.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
			this.col_status.HeaderText = "";
			this.col_status.Name = "col_status";
			this.col_status.ReadOnly = true;
			this.col_status.Width = 5;
			// 
			// col_name
			// 
			dataGridViewCellStyle67.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			this.col_name.DefaultCellStyle = dataGridViewCellStyle67;
			this.col_name.HeaderText = "Full Name";
			this.col_name.Name = "col_name";
			this.col_name.ReadOnly = true;
			this.col_name.Width = 130;
			// 
			// col_email
			// 
			dataGridViewCellStyle68.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			this.col_email.DefaultCellStyle = dataGridViewCellStyle68;
			this.col_email.HeaderText = "E-mail";
			this.col_email.Name = "col_email";
			this.col_email.ReadOnly = true;
			this.col_email.Width = 130;
			// 
			// col_id
			// 
			this.col_id.HeaderText = "id";
			this.col_id.Name = "col_id";
			this.col_id.ReadOnly = true;
			this.col_id.Visible = false;
			// 
			// AddUserToDepartmentDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(341, 447);
			this.Controls.Add(this.b_add);
			this.Controls.Add(this.b_close);
			this.Controls.Add(this.b_new_user);
			this.Controls.Add(this.tabControl1);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.l_add_user_to_department);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AddUserToDepartmentDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Add Users";
			this.Load += new System.EventHandler(this.AddUserToDepartmentDialog_Load);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.tabControl1.ResumeLayout(false);
			this.tp_all.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dgv_allUsers)).EndInit();
			this.tp_search_result.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dgv_searched)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#endregion

	}
}
