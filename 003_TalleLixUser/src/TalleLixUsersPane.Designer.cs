using System;
using System.Collections.Generic;

namespace TalleLix.User
{
    partial class TalleLixUsersPane
    {
        /// <summary> 
    /// Required designer variable.
    /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
                TeamServer.Client.SDK.TSSession.ConnectionStateChanged -= event_connectionStateChanged;
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
            
        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.label1 = new System.Windows.Forms.Label();
            this.c_tbTypeSearch = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.c_combo_userSource = new System.Windows.Forms.ComboBox();
            this.c_lbl_groupSource = new System.Windows.Forms.Label();
            this.c_combo_groupSource = new System.Windows.Forms.ComboBox();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.c_userList = new System.Windows.Forms.ListView();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.c_groupList = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.label4 = new System.Windows.Forms.Label();
            this.c_btn_newcontact = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(2, 3);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(152, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Type Name or Select from List:";
            // 
            // c_tbTypeSearch
            // 
            this.c_tbTypeSearch.AcceptsReturn = true;
            this.c_tbTypeSearch.Location = new System.Drawing.Point(5, 19);
            this.c_tbTypeSearch.Name = "c_tbTypeSearch";
            this.c_tbTypeSearch.Size = new System.Drawing.Size(151, 20);
            this.c_tbTypeSearch.TabIndex = 1;
            this.c_tbTypeSearch.TextChanged += new System.EventHandler(this.c_tbTypeSearch_TextChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(165, 3);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(108, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Show Users from the:";
            // 
            // c_combo_userSource
            // 
            this.c_combo_userSource.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.c_combo_userSource.FormattingEnabled = true;
            this.c_combo_userSource.Location = new System.Drawing.Point(168, 19);
            this.c_combo_userSource.Name = "c_combo_userSource";
            this.c_combo_userSource.Size = new System.Drawing.Size(148, 21);
            this.c_combo_userSource.TabIndex = 3;
            this.c_combo_userSource.SelectedIndexChanged += new System.EventHandler(this.c_combo_userSource_SelectedIndexChanged);
            // 
            // c_lbl_groupSource
            // 
            this.c_lbl_groupSource.AutoSize = true;
            this.c_lbl_groupSource.Location = new System.Drawing.Point(326, 3);
            this.c_lbl_groupSource.Name = "c_lbl_groupSource";
            this.c_lbl_groupSource.Size = new System.Drawing.Size(101, 13);
            this.c_lbl_groupSource.TabIndex = 4;
            this.c_lbl_groupSource.Text = "Belonging to Group:";
            // 
            // c_combo_groupSource
            // 
            this.c_combo_groupSource.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.c_combo_groupSource.FormattingEnabled = true;
            this.c_combo_groupSource.Items.AddRange(new object[] {
            "All Users",
            "Administrators"});
            this.c_combo_groupSource.Location = new System.Drawing.Point(329, 19);
            this.c_combo_groupSource.Name = "c_combo_groupSource";
            this.c_combo_groupSource.Size = new System.Drawing.Size(121, 21);
            this.c_combo_groupSource.TabIndex = 5;
            this.c_combo_groupSource.SelectedIndexChanged += new System.EventHandler(this.c_combo_groupSource_SelectedIndexChanged);
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Location = new System.Drawing.Point(5, 44);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(445, 180);
            this.tabControl1.TabIndex = 6;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.c_userList);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(437, 154);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Users";
            // 
            // c_userList
            // 
            this.c_userList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c_userList.FullRowSelect = true;
            this.c_userList.HideSelection = false;
            this.c_userList.Location = new System.Drawing.Point(3, 3);
            this.c_userList.Name = "c_userList";
            this.c_userList.Size = new System.Drawing.Size(431, 148);
            this.c_userList.TabIndex = 0;
            this.c_userList.UseCompatibleStateImageBehavior = false;
            this.c_userList.View = System.Windows.Forms.View.Details;
            this.c_userList.VirtualMode = true;
            this.c_userList.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.c_userList_MouseDoubleClick);
            this.c_userList.SelectedIndexChanged += new System.EventHandler(this.c_userList_SelectedIndexChanged);
            this.c_userList.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.c_userList_ColumnClick);
            this.c_userList.RetrieveVirtualItem += new System.Windows.Forms.RetrieveVirtualItemEventHandler(this.c_userList_RetrieveVirtualItem);
            this.c_userList.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.c_userList_KeyPress);
            this.c_userList.SearchForVirtualItem += new System.Windows.Forms.SearchForVirtualItemEventHandler(this.c_userList_SearchForVirtualItem);
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.c_groupList);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(437, 154);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "User Groups";
            // 
            // c_groupList
            // 
            this.c_groupList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
            this.c_groupList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c_groupList.FullRowSelect = true;
            this.c_groupList.HideSelection = false;
            this.c_groupList.Location = new System.Drawing.Point(3, 3);
            this.c_groupList.Name = "c_groupList";
            this.c_groupList.Size = new System.Drawing.Size(431, 148);
            this.c_groupList.TabIndex = 0;
            this.c_groupList.UseCompatibleStateImageBehavior = false;
            this.c_groupList.View = System.Windows.Forms.View.Details;
            this.c_groupList.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.c_userList_MouseDoubleClick);
            this.c_groupList.SelectedIndexChanged += new System.EventHandler(this.c_userList_SelectedIndexChanged);
            this.c_groupList.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.c_groupList_ColumnClick);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Group Name";
            this.columnHeader1.Width = 154;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Description";
            this.columnHeader2.Width = 266;
            // 
            // label4
            // 
            this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(130, 46);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(319, 13);
            this.label4.TabIndex = 7;
            this.label4.Text = "You can select several contacts/users holding down CTRL button";
            // 
            // c_btn_newcontact
            // 
            this.c_btn_newcontact.Location = new System.Drawing.Point(329, 18);
            this.c_btn_newcontact.Name = "c_btn_newcontact";
            this.c_btn_newcontact.Size = new System.Drawing.Size(121, 23);
            this.c_btn_newcontact.TabIndex = 8;
            this.c_btn_newcontact.Text = "Add New Contact";
            this.c_btn_newcontact.UseVisualStyleBackColor = true;
            this.c_btn_newcontact.Visible = false;
            this.c_btn_newcontact.Click += new System.EventHandler(this.c_btn_newcontact_Click);
            // 
            // TalleLixUsersPane
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.c_combo_groupSource);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.c_lbl_groupSource);
            this.Controls.Add(this.c_combo_userSource);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.c_tbTypeSearch);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.c_btn_newcontact);
            this.Name = "TalleLixUsersPane";
            this.Size = new System.Drawing.Size(462, 241);
            this.Load += new System.EventHandler(this.TalleLixUsersPane_Load);
    this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
    this.ResumeLayout(false);
    this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox c_tbTypeSearch;
        private System.Windows.Forms.Label label2;
        public System.Windows.Forms.ComboBox c_combo_userSource;
        private System.Windows.Forms.Label c_lbl_groupSource;
        private System.Windows.Forms.ComboBox c_combo_groupSource;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button c_btn_newcontact;
        private System.Windows.Forms.ListView c_groupList;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        public System.Windows.Forms.TabControl tabControl1;
        public System.Windows.Forms.ListView c_userList;
        private System.Windows.Forms.ToolTip toolTip1;
    }
}
