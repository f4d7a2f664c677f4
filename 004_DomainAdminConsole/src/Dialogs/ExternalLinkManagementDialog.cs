/*
 * Lists the web access links of the public folder that MainForm has open, and lets the user mail a
 * link, delete it or change its expiration date. On load, fillLinks fetches a DataTable from the
 * link adapter and adds computed columns for owner name, item name, status and type image before
 * binding it to the grid. The first binding also hides every column whose name is not one of the
 * designer columns and orders the rest by ColumnNames. Selection changes drive the URL box, the
 * date picker and which buttons are enabled. An update copies the edited row into an empty clone
 * of the table, strips the computed columns and sends it to the adapter; a delete refetches the
 * whole list.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DomainAdminConsole.Properties;
using SetWebAcc;
using TeamServer.Interfaces;
using TeamServer.Logger;
using TeamServer.RemoteDataAdapters;
using TalleLix.Common;
using OutShare.OlItems.Common;
using TalleLix.User;

namespace DomainAdminConsole.Dialogs
{
    /// <summary>
    ///     displays a form to manage the webAccess links
    /// </summary>
    public class ExternalLinkManagementDialog : Form
    {
        #region Enums

        /// <summary>
        /// Link states computed per row in FillDynamicColumns and shown as text in the Status
        /// column.
        /// </summary>
        private enum StatusesEnum
        {
            Active,
            Expired,
            Invalid
        }

        #endregion

        #region Privates

        private Button b_help;
        private Button b_close;
        private Button b_updateExpiration;
        private IContainer components;
        private DataGridView dgv_externalLinks;
        private GroupBox groupBox1;
        private Label l_url;
        private TextBox tb_url;
        private Button b_deleteURL;
        private Button b_sendLink;
        private DateTimePicker dtp_expirationDate;
        private Label label2;
        private Label label1;
        private DataGridViewImageColumn col_Type;
        private DataGridViewTextBoxColumn col_ItemName;
        private DataGridViewTextBoxColumn col_Path;
        private DataGridViewTextBoxColumn col_Owner;
        private DataGridViewTextBoxColumn col_Created;
        private DataGridViewTextBoxColumn col_Expires;
        private DataGridViewTextBoxColumn col_Status;
        private DataGridViewTextBoxColumn col_URLName;
        private IExternalLinkAdapter linkAdapter;
        /// <summary>
        /// Layout runs only on the first fillLinks because that pass renames each column to its
        /// DataPropertyName. A later pass would find none of the designer names in
        /// visibleColumnsHash and would hide every column.
        /// </summary>
        private bool firstRunInit = true;
        /// <summary>
        /// contains the column names in their display order
        /// </summary>
        private ArrayList ColumnNames = new ArrayList();
        /// <summary>
        /// Last table bound to the grid; b_updateExpiration edits it and searches it by EntryID.
        /// </summary>
        private DataTable table;
        /// <summary>
        /// Used only as a key set of the designer column names; every value is null.
        /// </summary>
        private Hashtable visibleColumnsHash;

        #endregion

        #region Dispose

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Ctor

        public ExternalLinkManagementDialog()
        {
            InitializeComponent();
            // Entries are DataPropertyNames, and each index is a display position; for example
            // "Status" at index 3 becomes the fourth column.
            ColumnNames.AddRange(new[] { "Type", "ItemName", "FullName", "Status", "DateCreated", "ExpirationDate" , "Path","URL"});
            visibleColumnsHash = new Hashtable();

            // Captured before any data binding, so it holds only the designer-defined columns such
            // as col_Type.
            foreach (DataGridViewColumn column in dgv_externalLinks.Columns)
            {
                visibleColumnsHash.Add(column.Name, null);
            }
        }

        #endregion

        #region Adapter

        /// <summary>
        /// Created on first use and reused for the rest of the dialog's life.
        /// </summary>
        private IExternalLinkAdapter LinkAdapter
        {
            get
            {
                if (linkAdapter == null)
                {
                    linkAdapter = new RemoteExternalLinkAdapter();
                }

                if (linkAdapter == null)
                {
                    throw new Exception("Could not create link adapter.");
                }

                return linkAdapter;
            }
        }

        #endregion

        #region fill links
        private void fillLinks()
        {
            // Load does not catch this, so it propagates out of the form's load.
            if (MainForm.PublicFolder == null)
            {
                throw new Exception(Resources.ERR_NO_CONNECTION_IN_DIALOG);

            }

            DataTable linkTable = LinkAdapter.GetLinks_byFolder(MainForm.PublicFolder.ID);
            table = linkTable;
            FillDynamicColumns(linkTable);
            // Detached while rebinding, then reattached and called once by hand, so the controls
            // are synced a single time against the new data.
            dgv_externalLinks.SelectionChanged -= dgv_externalLinks_SelectionChanged;
            dgv_externalLinks.DataSource = linkTable;
            if (firstRunInit)
            {
                foreach (DataGridViewColumn column in dgv_externalLinks.Columns)
                {
                    // Visibility must be decided before the rename, while column.Name still holds
                    // the designer name.
                    column.Visible = visibleColumnsHash.ContainsKey(column.Name);
                    column.Name = column.DataPropertyName;
                    int val = ColumnNames.IndexOf(column.Name);
                    if (val != -1)
                    {
                        column.DisplayIndex = val;
                    }
                }
                // DisplayIndex is set a second time in ascending order because setting one shifts
                // the others; the final pass leaves column i at position i. The lookup by name
                // relies on the rename above.
                for (int i = 0; i < ColumnNames.Count; i++)
                {
                    dgv_externalLinks.Columns[Convert.ToString(ColumnNames[i])].DisplayIndex = i;
                }
            }
            firstRunInit = false;

            dgv_externalLinks.SelectionChanged += dgv_externalLinks_SelectionChanged;
            // Called with null arguments; the handler ignores them and reads only the grid.
            dgv_externalLinks_SelectionChanged(null, null);
        }

        /// <summary>
        /// loads the link grid
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ExternalLinkManagementDialog_Load(object sender, EventArgs e)
        {
            fillLinks();
        }

        private void FillDynamicColumns(DataTable table)
        {
            // Each column is added only if absent, so running this again on the same table does
            // not throw.
            if (!table.Columns.Contains("FullName"))
            {
                table.Columns.Add("FullName", typeof(string));
            }

            if (!table.Columns.Contains("ItemName"))
            {
                table.Columns.Add("ItemName", typeof(string));
            }

            if (!table.Columns.Contains("Status"))
            {
                table.Columns.Add("Status", typeof(string));
            }

            if (!table.Columns.Contains("Type"))
            {
                table.Columns.Add("Type", typeof(Image));
            }

            foreach (DataRow row in table.Rows)
            {
                // For example "Ann" and "Lee" give "Ann Lee"; a null part becomes an empty string,
                // which leaves a stray space.
                row["FullName"] = string.Format("{0} {1}", Convert.ToString(row["FirstName"]), Convert.ToString(row["LastName"]));
                string path = "" + Convert.ToString(row["Path"]);
                // Takes the text after the last backslash, so "Sales\Reports\Q1" gives "Q1". With
                // no backslash, LastIndexOf gives -1 and the whole path is kept.
                row["ItemName"] = path.Substring(path.LastIndexOf("\\") + 1);
                // A missing date on either side makes the link Invalid; otherwise the expiration
                // is compared with the local current time, and a date equal to now counts as
                // Active.
                if (row["ExpirationDate"] is DBNull || row["DateCreated"] is DBNull)
                {
                    row["Status"] = StatusToString(StatusesEnum.Invalid);
                }
                else if (Convert.ToDateTime(row["ExpirationDate"]) < DateTime.Now)
                {
                    row["Status"] = StatusToString(StatusesEnum.Expired);
                }
                else
                {
                    row["Status"] = StatusToString(StatusesEnum.Active);
                }
                // set Type
                try
                {
                    var classID = Convert.ToInt32(row["ClassID"]);
                    string key;
                    // folder
                    if (classID == 3)
                    {
                        var folderType = Convert.ToInt32(row["FolderType"]);

                        key = MainForm.GetFolderImageKey((OlFolderType)folderType);
                    }
                    else
                    {

                        key = MainForm.GetItemImageKey(classID);
                    }
                    row["Type"] = MainForm.ImagesList.Images[key];
                }
                catch (Exception ex)
                {
                    TSLogger.LogError("Error converting ClassID to Image.", ex);
                }

            }
        }

        /// <summary>
        /// Removes the columns FillDynamicColumns adds, so the adapter gets only the columns it
        /// returned.
        /// </summary>
        private void RemoveDynamicColumns(DataTable table)
        {
            if (table.Columns.Contains("FullName"))
            {
                table.Columns.Remove("FullName");
            }

            if (table.Columns.Contains("ItemName"))
            {
                table.Columns.Remove("ItemName");
            }

            if (table.Columns.Contains("Status"))
            {
                table.Columns.Remove("Status");
            }

            if (table.Columns.Contains("Type"))
            {
                table.Columns.Remove("Type");
            }
        }

        private string StatusToString(StatusesEnum status)
        {
            switch (status)
            {
                case StatusesEnum.Active:
                    return "Active";
                case StatusesEnum.Expired:
                    return "Expired";
                // Covers Invalid and any other value.
                default:
                    return "Invalid";
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// sends a mail to with the url 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void b_sendLink_Click(object sender, EventArgs e)
        {
            // MultiSelect is off, so index 0 is the only selected row.
            if (dgv_externalLinks.SelectedRows.Count == 0)
            {
                return;
            }
            try
            {
                // The cell is looked up by "URL" because fillLinks renamed the columns to their
                // DataPropertyNames.
                string url = Convert.ToString(dgv_externalLinks.SelectedRows[0].Cells["URL"].Value);
                SendURL dlg = new SendURL(url);
                dlg.StartPosition = FormStartPosition.CenterParent;
                dlg.ShowDialog(this);
            }
            catch (Exception ex)
            {
                MainForm.WriteError("ExternalLinkManagementDialog->b_sendLink_Click",
                "Could not send URL.", ex);
            }

        }

        /// <summary>
        /// deletes the URL if a confirmation appeared
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void b_deleteURL_Click(object sender, EventArgs e)
        {
            if (dgv_externalLinks.SelectedRows.Count == 0)
            {
                return;
            }
            try
            {
                // The id is read before the confirmation prompt. After a confirmed delete, the
                // grid is reloaded from the server rather than having the row removed locally.
                var id = Convert.ToInt32(dgv_externalLinks.SelectedRows[0].Cells["EntryID"].Value);
                
                if (MessageBox.Show(this, Resources.MSG_LINK_DELETE +
                        dgv_externalLinks.SelectedRows[0].Cells["ItemName"].Value + " ?", Resources.MSG_CAPTION,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    LinkAdapter.DeleteLinkByID(id);
                    fillLinks();
                }
            }
            catch (Exception ex)
            {
                MainForm.WriteError("ExternalLinkManagementDialog->b_deleteURL_Click",
                "Could not delete URL.", ex);
            }
        }


        /// <summary>
        /// updates the expiration dat of the url
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void b_updateExpiration_Click(object sender, EventArgs e)
        {
            if (dgv_externalLinks.SelectedRows.Count == 0)
            {
                return;
            }
            try
            {
                // Writes through the binding into the table row; AcceptChanges then commits that
                // value in the table before the row is copied.
                dgv_externalLinks.SelectedRows[0].Cells["ExpirationDate"].Value = dtp_expirationDate.Value;
                table.AcceptChanges();
                // Clone copies only the schema, computed columns included, so the result holds no
                // rows until ImportRow.
                var partialTable = table.Clone();
                // The filter is built from the integer EntryID, so the expression contains only
                // digits after "EntryID = ".
                DataRow[] dataRow = table.Select("EntryID = " + Convert.ToInt32(dgv_externalLinks.SelectedRows[0].Cells["EntryID"].Value));
                if (dataRow != null && dataRow.Length > 0)
                {
                    partialTable.ImportRow(dataRow[0]);
                    RemoveDynamicColumns(partialTable);

                    LinkAdapter.UpdateLink(partialTable);
                }
                else
                {
                    MessageBox.Show(this, Resources.ERR_LINK_ROW_NOT_FOUND, Resources.ERR_CAPTION, MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                }
            }
            catch (ValidityLimitException)
            {
                MessageBox.Show(this, Resources.ERR_LINK_UPDATE_FAILED_VALIDITYEXCEED, Resources.ERR_CAPTION, MessageBoxButtons.OK,
                MessageBoxIcon.Error);
            }
            catch (Exception)
            {
                MessageBox.Show(this, Resources.ERR_LINK_UPDATE_FAILED, Resources.ERR_CAPTION, MessageBoxButtons.OK,
                MessageBoxIcon.Error);
            }
        }


        /// <summary>
        /// closes the form
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void b_close_Click(object sender, EventArgs e)
        {
            // Sets OK so the caller of ShowDialog sees a normal close.
            DialogResult = DialogResult.OK;
            Close();
        }


        /// <summary>
        /// a link was selectd in the grid
        /// </summary> 
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgv_externalLinks_SelectionChanged(object sender, EventArgs e)
        {
            if (dgv_externalLinks.SelectedRows.Count == 0)
            {
                // With no selection, all three row actions are disabled.
                b_sendLink.Enabled = b_deleteURL.Enabled = b_updateExpiration.Enabled = false;
                return;
            }
            string url = "";
            DateTime expires;
            try
            {
                url = Convert.ToString(dgv_externalLinks.SelectedRows[0].Cells["URL"].Value);
                // A null expiration cannot be converted and throws, and so does a date outside the
                // picker's range. The error message is then shown, but the URL already read is
                // still displayed and the buttons are still enabled.
                expires = Convert.ToDateTime(dgv_externalLinks.SelectedRows[0].Cells["ExpirationDate"].Value);
                dtp_expirationDate.Value = expires;
            }
            catch (Exception)
            {
                MessageBox.Show(this, Resources.ERR_LINK_TABLE_URL_READ, Resources.ERR_CAPTION, MessageBoxButtons.OK,
                MessageBoxIcon.Error);
            }
            tb_url.Text = url;
            b_sendLink.Enabled = b_deleteURL.Enabled = b_updateExpiration.Enabled = true;
        }

        /// <summary>
        /// opens the application help on the "Manage Web Access" page
        /// </summary>
        private void b_help_Click(object sender, EventArgs e)
        {
            // Opens the help topic for managing web access.
            OutShareHelp.ShowHelp(this,"Service_Account_Administration_console/Manage_Web_Access.htm");
        }

        #endregion

        #region Designer
        /// <summary>
        /// standard Form.Designer code
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ExternalLinkManagementDialog));
            groupBox1 = new GroupBox();
            this.label2 = new Label();
            this.b_updateExpiration = new Button();
            this.dtp_expirationDate = new DateTimePicker();
            this.b_deleteURL = new Button();
            this.b_sendLink = new Button();
            this.tb_url = new TextBox();
            this.l_url = new Label();
            this.dgv_externalLinks = new DataGridView();
            this.col_Type = new DataGridViewImageColumn();
            this.col_ItemName = new DataGridViewTextBoxColumn();
            this.col_Path = new DataGridViewTextBoxColumn();
            this.col_Owner = new DataGridViewTextBoxColumn();
            this.col_Created = new DataGridViewTextBoxColumn();
            this.col_Expires = new DataGridViewTextBoxColumn();
            this.col_Status = new DataGridViewTextBoxColumn();
            this.col_URLName = new DataGridViewTextBoxColumn();
            this.b_help = new Button();
            this.b_close = new Button();
            this.label1 = new Label();
            groupBox1.SuspendLayout();
            ((ISupportInitialize)(this.dgv_externalLinks)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            groupBox1.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
                        | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            groupBox1.Controls.Add(this.label2);
            groupBox1.Controls.Add(this.b_updateExpiration);
            groupBox1.Controls.Add(this.dtp_expirationDate);
            groupBox1.Controls.Add(this.b_deleteURL);
            groupBox1.Controls.Add(this.b_sendLink);
            groupBox1.Controls.Add(this.tb_url);
            groupBox1.Controls.Add(this.l_url);
            groupBox1.Controls.Add(this.dgv_externalLinks);
            groupBox1.Location = new System.Drawing.Point(7, 35);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new System.Drawing.Size(613, 299);
            groupBox1.TabIndex = 0;
            groupBox1.TabStop = false;
            // 
            // label2
            // 
            this.label2.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(7, 275);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(82, 13);
            this.label2.TabIndex = 8;
            this.label2.Text = "Expiration Date:";
            // 
            // b_updateExpiration
            // 
            this.b_updateExpiration.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.b_updateExpiration.Location = new System.Drawing.Point(303, 270);
            this.b_updateExpiration.Name = "b_updateExpiration";
            this.b_updateExpiration.Size = new System.Drawing.Size(69, 23);
            this.b_updateExpiration.TabIndex = 7;
            this.b_updateExpiration.Text = "Update";
            this.b_updateExpiration.UseVisualStyleBackColor = true;
            this.b_updateExpiration.Click += b_updateExpiration_Click;
            // 
            // dtp_expirationDate
            // 
            this.dtp_expirationDate.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.dtp_expirationDate.Location = new System.Drawing.Point(97, 271);
            this.dtp_expirationDate.Name = "dtp_expirationDate";
            this.dtp_expirationDate.Size = new System.Drawing.Size(200, 20);
            this.dtp_expirationDate.TabIndex = 6;
            // 
            // b_deleteURL
            // 
            this.b_deleteURL.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.b_deleteURL.Location = new System.Drawing.Point(532, 270);
            this.b_deleteURL.Name = "b_deleteURL";
            this.b_deleteURL.Size = new System.Drawing.Size(75, 23);
            this.b_deleteURL.TabIndex = 5;
            this.b_deleteURL.Text = "Delete URL";
            this.b_deleteURL.UseVisualStyleBackColor = true;
            this.b_deleteURL.Click += b_deleteURL_Click;
            // 
            // b_sendLink
            // 
            this.b_sendLink.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.b_sendLink.Location = new System.Drawing.Point(451, 270);
            this.b_sendLink.Name = "b_sendLink";
            this.b_sendLink.Size = new System.Drawing.Size(75, 23);
            this.b_sendLink.TabIndex = 4;
            this.b_sendLink.Text = "Mail URL";
            this.b_sendLink.UseVisualStyleBackColor = true;
            this.b_sendLink.Click += b_sendLink_Click;
            // 
            // tb_url
            // 
            this.tb_url.Anchor = ((AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.tb_url.Location = new System.Drawing.Point(45, 244);
            this.tb_url.Name = "tb_url";
            this.tb_url.ReadOnly = true;
            this.tb_url.Size = new System.Drawing.Size(562, 20);
            this.tb_url.TabIndex = 3;
            // 
            // l_url
            // 
            this.l_url.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.l_url.AutoSize = true;
            this.l_url.Location = new System.Drawing.Point(7, 247);
            this.l_url.Name = "l_url";
            this.l_url.Size = new System.Drawing.Size(32, 13);
            this.l_url.TabIndex = 2;
            this.l_url.Text = "URL:";
            // 
            // dgv_externalLinks
            // 
            this.dgv_externalLinks.AllowUserToAddRows = false;
            this.dgv_externalLinks.AllowUserToDeleteRows = false;
            this.dgv_externalLinks.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
                        | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.dgv_externalLinks.BackgroundColor = Color.White;
            this.dgv_externalLinks.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgv_externalLinks.Columns.AddRange(new DataGridViewColumn[] {
            this.col_Type,
            this.col_ItemName,
            this.col_Path,
            this.col_Owner,
            this.col_Created,
            this.col_Expires,
            this.col_Status,
            this.col_URLName});
            this.dgv_externalLinks.Location = new System.Drawing.Point(6, 19);
            this.dgv_externalLinks.MultiSelect = false;
            this.dgv_externalLinks.Name = "dgv_externalLinks";
            this.dgv_externalLinks.ReadOnly = true;
            this.dgv_externalLinks.RowHeadersVisible = false;
            this.dgv_externalLinks.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgv_externalLinks.ShowCellToolTips = false;
            this.dgv_externalLinks.ShowEditingIcon = false;
            this.dgv_externalLinks.Size = new System.Drawing.Size(601, 219);
            this.dgv_externalLinks.TabIndex = 1;
            this.dgv_externalLinks.SelectionChanged += dgv_externalLinks_SelectionChanged;
            // 
            // col_Type
            // 
            col_Type.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            col_Type.DataPropertyName = "Type";
            this.col_Type.HeaderText = "Type";
            this.col_Type.Name = "col_Type";
            this.col_Type.ReadOnly = true;
            this.col_Type.Width = 37;
            // 
            // col_ItemName
            // 
            col_ItemName.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            col_ItemName.DataPropertyName = "ItemName";
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleLeft;
            this.col_ItemName.DefaultCellStyle = dataGridViewCellStyle1;
            this.col_ItemName.HeaderText = "Item Name";
            this.col_ItemName.Name = "col_ItemName";
            this.col_ItemName.ReadOnly = true;
            this.col_ItemName.Width = 77;
            // 
            // col_Path
            // 
            col_Path.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            col_Path.DataPropertyName = "Path";
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleLeft;
            this.col_Path.DefaultCellStyle = dataGridViewCellStyle2;
            this.col_Path.HeaderText = "Path";
            this.col_Path.Name = "col_Path";
            this.col_Path.ReadOnly = true;
            this.col_Path.Width = 54;
            // 
            // col_Owner
            // 
            col_Owner.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            col_Owner.DataPropertyName = "FullName";
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            dataGridViewCellStyle3.Alignment = DataGridViewContentAlignment.MiddleLeft;
            this.col_Owner.DefaultCellStyle = dataGridViewCellStyle3;
            this.col_Owner.HeaderText = "Owner";
            this.col_Owner.Name = "col_Owner";
            this.col_Owner.ReadOnly = true;
            this.col_Owner.Width = 63;
            // 
            // col_Created
            // 
            col_Created.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            col_Created.DataPropertyName = "DateCreated";
            DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
            dataGridViewCellStyle4.Alignment = DataGridViewContentAlignment.MiddleLeft;
            this.col_Created.DefaultCellStyle = dataGridViewCellStyle4;
            this.col_Created.HeaderText = "Created Date";
            this.col_Created.Name = "col_Created";
            this.col_Created.ReadOnly = true;
            this.col_Created.Width = 88;
            // 
            // col_Expires
            // 
            col_Expires.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            col_Expires.DataPropertyName = "ExpirationDate";
            DataGridViewCellStyle dataGridViewCellStyle5 = new DataGridViewCellStyle();
            dataGridViewCellStyle5.Alignment = DataGridViewContentAlignment.MiddleLeft;
            this.col_Expires.DefaultCellStyle = dataGridViewCellStyle5;
            this.col_Expires.HeaderText = "Expiration Date";
            this.col_Expires.Name = "col_Expires";
            this.col_Expires.ReadOnly = true;
            this.col_Expires.Width = 96;
            // 
            // col_Status
            // 
            col_Status.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            col_Status.DataPropertyName = "Status";
            DataGridViewCellStyle dataGridViewCellStyle6 = new DataGridViewCellStyle();
            dataGridViewCellStyle6.Alignment = DataGridViewContentAlignment.MiddleLeft;
            this.col_Status.DefaultCellStyle = dataGridViewCellStyle6;
            this.col_Status.HeaderText = "Status";
            this.col_Status.Name = "col_Status";
            this.col_Status.ReadOnly = true;
            this.col_Status.Width = 62;
            // 
            // col_URLName
            // 
            col_URLName.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            col_URLName.DataPropertyName = "URL";
            DataGridViewCellStyle dataGridViewCellStyle7 = new DataGridViewCellStyle();
            dataGridViewCellStyle7.Alignment = DataGridViewContentAlignment.MiddleLeft;
            this.col_URLName.DefaultCellStyle = dataGridViewCellStyle7;
            this.col_URLName.HeaderText = "Web Access URL";
            this.col_URLName.Name = "col_URLName";
            this.col_URLName.ReadOnly = true;
            this.col_URLName.Width = 108;
            // 
            // b_help
            // 
            this.b_help.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.b_help.Location = new System.Drawing.Point(7, 340);
            this.b_help.Name = "b_help";
            this.b_help.Size = new System.Drawing.Size(75, 23);
            this.b_help.TabIndex = 6;
            this.b_help.Text = "Help";
            this.b_help.UseVisualStyleBackColor = true;
            this.b_help.Click += b_help_Click;
            // 
            // b_close
            // 
            this.b_close.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.b_close.Location = new System.Drawing.Point(545, 340);
            this.b_close.Name = "b_close";
            this.b_close.Size = new System.Drawing.Size(75, 23);
            this.b_close.TabIndex = 7;
            this.b_close.Text = "Close";
            this.b_close.UseVisualStyleBackColor = true;
            this.b_close.Click += b_close_Click;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(4, 13);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(276, 13);
            this.label1.TabIndex = 8;
            this.label1.Text = "Manage the generated URL’s to your Public Folders data";
            // 
            // ExternalLinkManagementDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(627, 368);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.b_close);
            this.Controls.Add(this.b_help);
            this.Controls.Add(groupBox1);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(400, 300);
            this.Name = "ExternalLinkManagementDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Manage Web Access Links";
            this.Load += ExternalLinkManagementDialog_Load;
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            ((ISupportInitialize)(this.dgv_externalLinks)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
