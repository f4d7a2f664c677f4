namespace SynchronizerApp
{
    partial class ItemMerging
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.gbGeneralInformation = new System.Windows.Forms.GroupBox();
            this.lblLocation = new System.Windows.Forms.Label();
            this.txtDescription = new System.Windows.Forms.TextBox();
            this.gbConflictValues = new System.Windows.Forms.GroupBox();
            this.btnOpenServerItem = new System.Windows.Forms.Button();
            this.dgvConflictValues = new System.Windows.Forms.DataGridView();
            this.ColField = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColUseLocal = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.ColLocalValue = new SynchronizerApp.Synchronization.TextAndImageColumn();
            this.ColUseServer = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.ColServerValue = new SynchronizerApp.Synchronization.TextAndImageColumn();
            this.btnOpenLocalItem = new System.Windows.Forms.Button();
            this.btnHelp = new System.Windows.Forms.Button();
            this.btnMerge = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.chkMergeAllOtherItems = new System.Windows.Forms.CheckBox();
            this.dataGridViewRadioButtonButtonColumn1 = new SynchronizerApp.Synchronization.DataGridViewRadioButtonButtonColumn();
            this.gbGeneralInformation.SuspendLayout();
            this.gbConflictValues.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvConflictValues)).BeginInit();
            this.SuspendLayout();
            // 
            // gbGeneralInformation
            // 
            this.gbGeneralInformation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbGeneralInformation.Controls.Add(this.lblLocation);
            this.gbGeneralInformation.Controls.Add(this.txtDescription);
            this.gbGeneralInformation.Location = new System.Drawing.Point(6, 0);
            this.gbGeneralInformation.Name = "gbGeneralInformation";
            this.gbGeneralInformation.Size = new System.Drawing.Size(496, 94);
            this.gbGeneralInformation.TabIndex = 0;
            this.gbGeneralInformation.TabStop = false;
            this.gbGeneralInformation.Text = "Item description";
            // 
            // lblLocation
            // 
            this.lblLocation.Location = new System.Drawing.Point(7, 17);
            this.lblLocation.Name = "lblLocation";
            this.lblLocation.Size = new System.Drawing.Size(442, 13);
            this.lblLocation.TabIndex = 0;
            this.lblLocation.Text = "Location: {0}";
            // 
            // txtDescription
            // 
            this.txtDescription.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.txtDescription.Location = new System.Drawing.Point(7, 35);
            this.txtDescription.Multiline = true;
            this.txtDescription.Name = "txtDescription";
            this.txtDescription.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtDescription.Size = new System.Drawing.Size(482, 53);
            this.txtDescription.TabIndex = 1;
            // 
            // gbConflictValues
            // 
            this.gbConflictValues.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.gbConflictValues.Controls.Add(this.btnOpenServerItem);
            this.gbConflictValues.Controls.Add(this.dgvConflictValues);
            this.gbConflictValues.Controls.Add(this.btnOpenLocalItem);
            this.gbConflictValues.Location = new System.Drawing.Point(6, 100);
            this.gbConflictValues.Name = "gbConflictValues";
            this.gbConflictValues.Size = new System.Drawing.Size(496, 271);
            this.gbConflictValues.TabIndex = 1;
            this.gbConflictValues.TabStop = false;
            this.gbConflictValues.Text = "Conflict values";
            // 
            // btnOpenServerItem
            // 
            this.btnOpenServerItem.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOpenServerItem.Location = new System.Drawing.Point(374, 235);
            this.btnOpenServerItem.Name = "btnOpenServerItem";
            this.btnOpenServerItem.Size = new System.Drawing.Size(115, 23);
            this.btnOpenServerItem.TabIndex = 3;
            this.btnOpenServerItem.Text = "Open Server Item...";
            this.btnOpenServerItem.UseVisualStyleBackColor = true;
            this.btnOpenServerItem.Click += new System.EventHandler(this.btnOpenServerItem_Click);
            // 
            // dgvConflictValues
            // 
            this.dgvConflictValues.AllowUserToAddRows = false;
            this.dgvConflictValues.AllowUserToDeleteRows = false;
            this.dgvConflictValues.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvConflictValues.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColField,
            this.ColUseLocal,
            this.ColLocalValue,
            this.ColUseServer,
            this.ColServerValue});
            this.dgvConflictValues.Dock = System.Windows.Forms.DockStyle.Top;
            this.dgvConflictValues.Location = new System.Drawing.Point(3, 16);
            this.dgvConflictValues.Name = "dgvConflictValues";
            this.dgvConflictValues.ReadOnly = true;
            this.dgvConflictValues.RowHeadersVisible = false;
            this.dgvConflictValues.Size = new System.Drawing.Size(490, 216);
            this.dgvConflictValues.TabIndex = 0;
            this.dgvConflictValues.CurrentCellDirtyStateChanged += new System.EventHandler(this.dgvConflictValues_CurrentCellDirtyStateChanged);
            this.dgvConflictValues.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvConflictValues_CurrentCellDirtyStateChanged);
            this.dgvConflictValues.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvConflictValues_CellValueChanged);
            // 
            // ColField
            // 
            this.ColField.HeaderText = "Field";
            this.ColField.Name = "ColField";
            this.ColField.ReadOnly = true;
            this.ColField.Width = 80;
            // 
            // ColUseLocal
            // 
            this.ColUseLocal.HeaderText = "Use Local Value";
            this.ColUseLocal.Name = "ColUseLocal";
            this.ColUseLocal.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.ColUseLocal.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.ColUseLocal.Width = 108;
            // 
            // ColLocalValue
            // 
            this.ColLocalValue.HeaderText = "Local Value";
            this.ColLocalValue.Image = null;
            this.ColLocalValue.Name = "ColLocalValue";
            this.ColLocalValue.ReadOnly = true;
            this.ColLocalValue.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.ColLocalValue.Width = 105;
            // 
            // ColUseServer
            // 
            this.ColUseServer.HeaderText = "Use Server Value";
            this.ColUseServer.Name = "ColUseServer";
            // 
            // ColServerValue
            // 
            this.ColServerValue.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.ColServerValue.HeaderText = "Server Value";
            this.ColServerValue.Image = null;
            this.ColServerValue.Name = "ColServerValue";
            this.ColServerValue.ReadOnly = true;
            this.ColServerValue.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.ColServerValue.Width = 86;
            // 
            // btnOpenLocalItem
            // 
            this.btnOpenLocalItem.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnOpenLocalItem.Location = new System.Drawing.Point(254, 235);
            this.btnOpenLocalItem.Name = "btnOpenLocalItem";
            this.btnOpenLocalItem.Size = new System.Drawing.Size(115, 23);
            this.btnOpenLocalItem.TabIndex = 2;
            this.btnOpenLocalItem.Text = "Open Local Item...";
            this.btnOpenLocalItem.UseVisualStyleBackColor = true;
            this.btnOpenLocalItem.Click += new System.EventHandler(this.btnOpenLocalItem_Click);
            // 
            // btnHelp
            // 
            this.btnHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnHelp.Location = new System.Drawing.Point(22, 377);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(75, 23);
            this.btnHelp.TabIndex = 2;
            this.btnHelp.Text = "Help";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // btnMerge
            // 
            this.btnMerge.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnMerge.Location = new System.Drawing.Point(339, 377);
            this.btnMerge.Name = "btnMerge";
            this.btnMerge.Size = new System.Drawing.Size(75, 23);
            this.btnMerge.TabIndex = 3;
            this.btnMerge.Text = "Merge";
            this.btnMerge.UseVisualStyleBackColor = true;
            this.btnMerge.Click += new System.EventHandler(this.btnMerge_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(420, 377);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // chkMergeAllOtherItems
            // 
            this.chkMergeAllOtherItems.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.chkMergeAllOtherItems.AutoSize = true;
            this.chkMergeAllOtherItems.Location = new System.Drawing.Point(120, 383);
            this.chkMergeAllOtherItems.Name = "chkMergeAllOtherItems";
            this.chkMergeAllOtherItems.Size = new System.Drawing.Size(213, 17);
            this.chkMergeAllOtherItems.TabIndex = 5;
            this.chkMergeAllOtherItems.Text = "Merge the remaining items automatically";
            this.chkMergeAllOtherItems.UseVisualStyleBackColor = true;
            // 
            // dataGridViewRadioButtonButtonColumn1
            // 
            this.dataGridViewRadioButtonButtonColumn1.HeaderText = "Use Field's Data from:";
            this.dataGridViewRadioButtonButtonColumn1.Name = "dataGridViewRadioButtonButtonColumn1";
            this.dataGridViewRadioButtonButtonColumn1.ReadOnly = true;
            this.dataGridViewRadioButtonButtonColumn1.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewRadioButtonButtonColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.dataGridViewRadioButtonButtonColumn1.Width = 135;
            // 
            // ItemMerging
            // 
            this.AcceptButton = this.btnMerge;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(508, 419);
            this.Controls.Add(this.chkMergeAllOtherItems);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnMerge);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.gbConflictValues);
            this.Controls.Add(this.gbGeneralInformation);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(476, 446);
            this.Name = "ItemMerging";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Item Merging";
            this.gbGeneralInformation.ResumeLayout(false);
            this.gbGeneralInformation.PerformLayout();
            this.gbConflictValues.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvConflictValues)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.GroupBox gbGeneralInformation;
        private System.Windows.Forms.TextBox txtDescription;
        private System.Windows.Forms.Label lblLocation;
        private System.Windows.Forms.GroupBox gbConflictValues;
        private System.Windows.Forms.DataGridView dgvConflictValues;
        private System.Windows.Forms.Button btnOpenServerItem;
        private System.Windows.Forms.Button btnOpenLocalItem;
        private System.Windows.Forms.Button btnHelp;
        private System.Windows.Forms.Button btnMerge;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.CheckBox chkMergeAllOtherItems;
        private SynchronizerApp.Synchronization.DataGridViewRadioButtonButtonColumn dataGridViewRadioButtonButtonColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColField;
        private System.Windows.Forms.DataGridViewCheckBoxColumn ColUseLocal;
        private SynchronizerApp.Synchronization.TextAndImageColumn ColLocalValue;
        private System.Windows.Forms.DataGridViewCheckBoxColumn ColUseServer;
        private SynchronizerApp.Synchronization.TextAndImageColumn ColServerValue;
    }
}
