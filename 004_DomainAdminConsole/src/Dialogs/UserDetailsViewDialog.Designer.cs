namespace DomainAdminConsole.Dialogs
{
    partial class UserDetailsViewDialog
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose( bool disposing )
        {
            if ( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( UserDetailsViewDialog ) );
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tp_login = new System.Windows.Forms.TabPage();
            this.label26 = new System.Windows.Forms.Label();
            this.dtp_exp_date = new System.Windows.Forms.DateTimePicker();
            this.chb_never_expires = new System.Windows.Forms.CheckBox();
            this.tb_description = new System.Windows.Forms.TextBox();
            this.chb_account_disabled = new System.Windows.Forms.CheckBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.b_send_psw = new System.Windows.Forms.Button();
            this.b_reset_psw = new System.Windows.Forms.Button();
            this.tb_alt_login = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.tb_email_login = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.tp_details = new System.Windows.Forms.TabPage();
            this.cb_phone_number = new System.Windows.Forms.ComboBox();
            this.label19 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.tb_phoneNumber = new System.Windows.Forms.TextBox();
            this.tb_phoneArea = new System.Windows.Forms.TextBox();
            this.label36 = new System.Windows.Forms.Label();
            this.tb_phoneExt = new System.Windows.Forms.TextBox();
            this.label35 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.label27 = new System.Windows.Forms.Label();
            this.tb_phoneCountry = new System.Windows.Forms.TextBox();
            this.label23 = new System.Windows.Forms.Label();
            this.label24 = new System.Windows.Forms.Label();
            this.label25 = new System.Windows.Forms.Label();
            this.tb_city = new System.Windows.Forms.TextBox();
            this.tb_departments = new System.Windows.Forms.TextBox();
            this.b_full_name = new System.Windows.Forms.Button();
            this.tb_full_name = new System.Windows.Forms.TextBox();
            this.label16 = new System.Windows.Forms.Label();
            this.tb_im_address = new System.Windows.Forms.TextBox();
            this.label21 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.tb_occupation = new System.Windows.Forms.TextBox();
            this.dtp_birthday = new System.Windows.Forms.DateTimePicker();
            this.label20 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.cb_country = new System.Windows.Forms.ComboBox();
            this.label11 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.cb_state = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.tb_zip_code = new System.Windows.Forms.TextBox();
            this.cb_addresses = new System.Windows.Forms.ComboBox();
            this.label10 = new System.Windows.Forms.Label();
            this.tb_street_address = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.tp_licenses = new System.Windows.Forms.TabPage();
            this.b_remove_assignment = new System.Windows.Forms.Button();
            this.lv_used_applications = new System.Windows.Forms.ListView();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.l_used_applications = new System.Windows.Forms.Label();
            this.tp_permissions = new System.Windows.Forms.TabPage();
            this.l_ownPermissions = new System.Windows.Forms.Label();
            this.l_permsFromUserGroups = new System.Windows.Forms.Label();
            this.tv_sharedFolders = new System.Windows.Forms.TreeView();
            this.b_remove = new System.Windows.Forms.Button();
            this.l_accessed_folders = new System.Windows.Forms.Label();
            this.pl_userPermissions = new TalleLix.User.PermissionList();
            this.b_help = new System.Windows.Forms.Button();
            this.b_cancel = new System.Windows.Forms.Button();
            this.b_ok = new System.Windows.Forms.Button();
            this.b_apply = new System.Windows.Forms.Button();
            this.tt_permsFromUserGroups = new System.Windows.Forms.ToolTip( this.components );
            this.tabControl1.SuspendLayout();
            this.tp_login.SuspendLayout();
            this.tp_details.SuspendLayout();
            this.panel2.SuspendLayout();
            this.tp_licenses.SuspendLayout();
            this.tp_permissions.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add( this.tp_login );
            this.tabControl1.Controls.Add( this.tp_details );
            this.tabControl1.Controls.Add( this.tp_licenses );
            this.tabControl1.Controls.Add( this.tp_permissions );
            this.tabControl1.Location = new System.Drawing.Point( 6, 1 );
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size( 457, 399 );
            this.tabControl1.TabIndex = 0;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler( this.tabControl1_SelectedIndexChanged );
            // 
            // tp_login
            // 
            this.tp_login.Controls.Add( this.label26 );
            this.tp_login.Controls.Add( this.dtp_exp_date );
            this.tp_login.Controls.Add( this.chb_never_expires );
            this.tp_login.Controls.Add( this.tb_description );
            this.tp_login.Controls.Add( this.chb_account_disabled );
            this.tp_login.Controls.Add( this.label6 );
            this.tp_login.Controls.Add( this.label5 );
            this.tp_login.Controls.Add( this.b_send_psw );
            this.tp_login.Controls.Add( this.b_reset_psw );
            this.tp_login.Controls.Add( this.tb_alt_login );
            this.tp_login.Controls.Add( this.label3 );
            this.tp_login.Controls.Add( this.tb_email_login );
            this.tp_login.Controls.Add( this.label2 );
            this.tp_login.Location = new System.Drawing.Point( 4, 22 );
            this.tp_login.Name = "tp_login";
            this.tp_login.Padding = new System.Windows.Forms.Padding( 3 );
            this.tp_login.Size = new System.Drawing.Size( 449, 373 );
            this.tp_login.TabIndex = 0;
            this.tp_login.Text = "General";
            this.tp_login.UseVisualStyleBackColor = true;
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
            this.label26.Location = new System.Drawing.Point( 3, 355 );
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size( 202, 13 );
            this.label26.TabIndex = 27;
            this.label26.Text = "At least one field with italic text is required";
            this.label26.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dtp_exp_date
            // 
            this.dtp_exp_date.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtp_exp_date.Location = new System.Drawing.Point( 91, 217 );
            this.dtp_exp_date.Name = "dtp_exp_date";
            this.dtp_exp_date.Size = new System.Drawing.Size( 137, 20 );
            this.dtp_exp_date.TabIndex = 22;
            this.dtp_exp_date.ValueChanged += new System.EventHandler( this.loginDataChanged );
            // 
            // chb_never_expires
            // 
            this.chb_never_expires.AutoSize = true;
            this.chb_never_expires.Location = new System.Drawing.Point( 271, 220 );
            this.chb_never_expires.Name = "chb_never_expires";
            this.chb_never_expires.Size = new System.Drawing.Size( 91, 17 );
            this.chb_never_expires.TabIndex = 21;
            this.chb_never_expires.Text = "Never expires";
            this.chb_never_expires.UseVisualStyleBackColor = true;
            this.chb_never_expires.CheckedChanged += new System.EventHandler( this.chb_never_expires_CheckedChanged );
            // 
            // tb_description
            // 
            this.tb_description.Location = new System.Drawing.Point( 87, 120 );
            this.tb_description.Multiline = true;
            this.tb_description.Name = "tb_description";
            this.tb_description.Size = new System.Drawing.Size( 356, 88 );
            this.tb_description.TabIndex = 20;
            this.tb_description.TextChanged += new System.EventHandler( this.loginDataChanged );
            // 
            // chb_account_disabled
            // 
            this.chb_account_disabled.AutoSize = true;
            this.chb_account_disabled.Location = new System.Drawing.Point( 23, 243 );
            this.chb_account_disabled.Name = "chb_account_disabled";
            this.chb_account_disabled.Size = new System.Drawing.Size( 142, 17 );
            this.chb_account_disabled.TabIndex = 19;
            this.chb_account_disabled.Text = "User account is disabled";
            this.chb_account_disabled.UseVisualStyleBackColor = true;
            this.chb_account_disabled.CheckedChanged += new System.EventHandler( this.loginDataChanged );
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point( 3, 221 );
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size( 80, 13 );
            this.label6.TabIndex = 18;
            this.label6.Text = "Expiration date:";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point( 3, 123 );
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size( 63, 13 );
            this.label5.TabIndex = 17;
            this.label5.Text = "Description:";
            // 
            // b_send_psw
            // 
            this.b_send_psw.Location = new System.Drawing.Point( 139, 64 );
            this.b_send_psw.Name = "b_send_psw";
            this.b_send_psw.Size = new System.Drawing.Size( 148, 23 );
            this.b_send_psw.TabIndex = 16;
            this.b_send_psw.Text = "Send Password by E-mail";
            this.b_send_psw.UseVisualStyleBackColor = true;
            this.b_send_psw.Click += new System.EventHandler( this.b_send_psw_Click );
            // 
            // b_reset_psw
            // 
            this.b_reset_psw.Location = new System.Drawing.Point( 295, 64 );
            this.b_reset_psw.Name = "b_reset_psw";
            this.b_reset_psw.Size = new System.Drawing.Size( 148, 23 );
            this.b_reset_psw.TabIndex = 15;
            this.b_reset_psw.Text = "Reset Password";
            this.b_reset_psw.UseVisualStyleBackColor = true;
            this.b_reset_psw.Click += new System.EventHandler( this.b_reset_psw_Click );
            // 
            // tb_alt_login
            // 
            this.tb_alt_login.Location = new System.Drawing.Point( 87, 38 );
            this.tb_alt_login.Name = "tb_alt_login";
            this.tb_alt_login.Size = new System.Drawing.Size( 356, 20 );
            this.tb_alt_login.TabIndex = 13;
            this.tb_alt_login.TextChanged += new System.EventHandler( this.loginDataChanged );
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
            this.label3.Location = new System.Drawing.Point( 3, 45 );
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size( 77, 13 );
            this.label3.TabIndex = 12;
            this.label3.Text = "Alternate login:";
            // 
            // tb_email_login
            // 
            this.tb_email_login.Location = new System.Drawing.Point( 87, 12 );
            this.tb_email_login.Name = "tb_email_login";
            this.tb_email_login.Size = new System.Drawing.Size( 356, 20 );
            this.tb_email_login.TabIndex = 11;
            this.tb_email_login.TextChanged += new System.EventHandler( this.loginDataChanged );
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
            this.label2.Location = new System.Drawing.Point( 3, 19 );
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size( 66, 13 );
            this.label2.TabIndex = 10;
            this.label2.Text = "Login e-mail:";
            // 
            // tp_details
            // 
            this.tp_details.Controls.Add( this.cb_phone_number );
            this.tp_details.Controls.Add( this.label19 );
            this.tp_details.Controls.Add( this.label7 );
            this.tp_details.Controls.Add( this.panel2 );
            this.tp_details.Controls.Add( this.tb_city );
            this.tp_details.Controls.Add( this.tb_departments );
            this.tp_details.Controls.Add( this.b_full_name );
            this.tp_details.Controls.Add( this.tb_full_name );
            this.tp_details.Controls.Add( this.label16 );
            this.tp_details.Controls.Add( this.tb_im_address );
            this.tp_details.Controls.Add( this.label21 );
            this.tp_details.Controls.Add( this.label15 );
            this.tp_details.Controls.Add( this.tb_occupation );
            this.tp_details.Controls.Add( this.dtp_birthday );
            this.tp_details.Controls.Add( this.label20 );
            this.tp_details.Controls.Add( this.label13 );
            this.tp_details.Controls.Add( this.label18 );
            this.tp_details.Controls.Add( this.label14 );
            this.tp_details.Controls.Add( this.label12 );
            this.tp_details.Controls.Add( this.cb_country );
            this.tp_details.Controls.Add( this.label11 );
            this.tp_details.Controls.Add( this.label1 );
            this.tp_details.Controls.Add( this.cb_state );
            this.tp_details.Controls.Add( this.label4 );
            this.tp_details.Controls.Add( this.tb_zip_code );
            this.tp_details.Controls.Add( this.cb_addresses );
            this.tp_details.Controls.Add( this.label10 );
            this.tp_details.Controls.Add( this.tb_street_address );
            this.tp_details.Controls.Add( this.label9 );
            this.tp_details.Controls.Add( this.label8 );
            this.tp_details.Location = new System.Drawing.Point( 4, 22 );
            this.tp_details.Name = "tp_details";
            this.tp_details.Padding = new System.Windows.Forms.Padding( 3 );
            this.tp_details.Size = new System.Drawing.Size( 449, 373 );
            this.tp_details.TabIndex = 1;
            this.tp_details.Text = "Details";
            this.tp_details.UseVisualStyleBackColor = true;
            // 
            // cb_phone_number
            // 
            this.cb_phone_number.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_phone_number.FormattingEnabled = true;
            this.cb_phone_number.Location = new System.Drawing.Point( 9, 131 );
            this.cb_phone_number.Name = "cb_phone_number";
            this.cb_phone_number.Size = new System.Drawing.Size( 125, 21 );
            this.cb_phone_number.TabIndex = 36;
            this.cb_phone_number.SelectedIndexChanged += new System.EventHandler( this.cb_phone_number_SelectedIndexChanged );
            // 
            // label19
            // 
            this.label19.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label19.Location = new System.Drawing.Point( 90, 101 );
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size( 366, 2 );
            this.label19.TabIndex = 34;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
            this.label7.Location = new System.Drawing.Point( 3, 355 );
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size( 196, 13 );
            this.label7.TabIndex = 62;
            this.label7.Text = "Fields with bold text are required.";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label7.Click += new System.EventHandler( this.label7_Click );
            // 
            // panel2
            // 
            this.panel2.Controls.Add( this.tb_phoneNumber );
            this.panel2.Controls.Add( this.tb_phoneArea );
            this.panel2.Controls.Add( this.label36 );
            this.panel2.Controls.Add( this.tb_phoneExt );
            this.panel2.Controls.Add( this.label35 );
            this.panel2.Controls.Add( this.label17 );
            this.panel2.Controls.Add( this.label27 );
            this.panel2.Controls.Add( this.tb_phoneCountry );
            this.panel2.Controls.Add( this.label23 );
            this.panel2.Controls.Add( this.label24 );
            this.panel2.Controls.Add( this.label25 );
            this.panel2.Location = new System.Drawing.Point( 134, 101 );
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size( 321, 52 );
            this.panel2.TabIndex = 61;
            // 
            // tb_phoneNumber
            // 
            this.tb_phoneNumber.Location = new System.Drawing.Point( 142, 30 );
            this.tb_phoneNumber.Name = "tb_phoneNumber";
            this.tb_phoneNumber.Size = new System.Drawing.Size( 108, 20 );
            this.tb_phoneNumber.TabIndex = 5;
            this.tb_phoneNumber.TextChanged += new System.EventHandler( this.detailsDataChanged );
            // 
            // tb_phoneArea
            // 
            this.tb_phoneArea.Location = new System.Drawing.Point( 76, 30 );
            this.tb_phoneArea.Name = "tb_phoneArea";
            this.tb_phoneArea.Size = new System.Drawing.Size( 56, 20 );
            this.tb_phoneArea.TabIndex = 3;
            this.tb_phoneArea.TextChanged += new System.EventHandler( this.detailsDataChanged );
            // 
            // label36
            // 
            this.label36.AutoSize = true;
            this.label36.Location = new System.Drawing.Point( 257, 12 );
            this.label36.Name = "label36";
            this.label36.Size = new System.Drawing.Size( 53, 13 );
            this.label36.TabIndex = 66;
            this.label36.Text = "Extension";
            // 
            // tb_phoneExt
            // 
            this.tb_phoneExt.Location = new System.Drawing.Point( 258, 30 );
            this.tb_phoneExt.Name = "tb_phoneExt";
            this.tb_phoneExt.Size = new System.Drawing.Size( 51, 20 );
            this.tb_phoneExt.TabIndex = 7;
            this.tb_phoneExt.TextChanged += new System.EventHandler( this.detailsDataChanged );
            // 
            // label35
            // 
            this.label35.AutoSize = true;
            this.label35.Location = new System.Drawing.Point( 158, 12 );
            this.label35.Name = "label35";
            this.label35.Size = new System.Drawing.Size( 76, 13 );
            this.label35.TabIndex = 65;
            this.label35.Text = "Phone number";
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point( 76, 12 );
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size( 56, 13 );
            this.label17.TabIndex = 64;
            this.label17.Text = "Area code";
            // 
            // label27
            // 
            this.label27.AutoSize = true;
            this.label27.Location = new System.Drawing.Point( 5, 12 );
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size( 70, 13 );
            this.label27.TabIndex = 63;
            this.label27.Text = "Country code";
            // 
            // tb_phoneCountry
            // 
            this.tb_phoneCountry.Location = new System.Drawing.Point( 19, 30 );
            this.tb_phoneCountry.Name = "tb_phoneCountry";
            this.tb_phoneCountry.Size = new System.Drawing.Size( 43, 20 );
            this.tb_phoneCountry.TabIndex = 1;
            this.tb_phoneCountry.TextChanged += new System.EventHandler( this.detailsDataChanged );
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point( 132, 33 );
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size( 10, 13 );
            this.label23.TabIndex = 4;
            this.label23.Text = "-";
            this.label23.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point( 8, 33 );
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size( 10, 13 );
            this.label24.TabIndex = 0;
            this.label24.Text = "(";
            this.label24.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Location = new System.Drawing.Point( 63, 33 );
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size( 10, 13 );
            this.label25.TabIndex = 2;
            this.label25.Text = ")";
            this.label25.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tb_city
            // 
            this.tb_city.Location = new System.Drawing.Point( 64, 236 );
            this.tb_city.Name = "tb_city";
            this.tb_city.Size = new System.Drawing.Size( 151, 20 );
            this.tb_city.TabIndex = 60;
            this.tb_city.TextChanged += new System.EventHandler( this.detailsDataChanged );
            // 
            // tb_departments
            // 
            this.tb_departments.Location = new System.Drawing.Point( 119, 42 );
            this.tb_departments.Name = "tb_departments";
            this.tb_departments.ReadOnly = true;
            this.tb_departments.Size = new System.Drawing.Size( 324, 20 );
            this.tb_departments.TabIndex = 59;
            // 
            // b_full_name
            // 
            this.b_full_name.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
            this.b_full_name.Location = new System.Drawing.Point( 6, 12 );
            this.b_full_name.Name = "b_full_name";
            this.b_full_name.Size = new System.Drawing.Size( 99, 23 );
            this.b_full_name.TabIndex = 1;
            this.b_full_name.Text = "Full Name…";
            this.b_full_name.UseVisualStyleBackColor = true;
            this.b_full_name.Click += new System.EventHandler( this.b_full_name_Click );
            // 
            // tb_full_name
            // 
            this.tb_full_name.Location = new System.Drawing.Point( 119, 15 );
            this.tb_full_name.Name = "tb_full_name";
            this.tb_full_name.ReadOnly = true;
            this.tb_full_name.Size = new System.Drawing.Size( 324, 20 );
            this.tb_full_name.TabIndex = 0;
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point( 224, 322 );
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size( 62, 13 );
            this.label16.TabIndex = 56;
            this.label16.Text = "IM address:";
            // 
            // tb_im_address
            // 
            this.tb_im_address.Location = new System.Drawing.Point( 293, 319 );
            this.tb_im_address.Name = "tb_im_address";
            this.tb_im_address.Size = new System.Drawing.Size( 150, 20 );
            this.tb_im_address.TabIndex = 55;
            this.tb_im_address.TextChanged += new System.EventHandler( this.detailsDataChanged );
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point( 6, 45 );
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size( 76, 13 );
            this.label21.TabIndex = 30;
            this.label21.Text = "Department(s):";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point( 6, 323 );
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size( 48, 13 );
            this.label15.TabIndex = 54;
            this.label15.Text = "Birthday:";
            // 
            // tb_occupation
            // 
            this.tb_occupation.Location = new System.Drawing.Point( 119, 68 );
            this.tb_occupation.Name = "tb_occupation";
            this.tb_occupation.Size = new System.Drawing.Size( 324, 20 );
            this.tb_occupation.TabIndex = 33;
            this.tb_occupation.TextChanged += new System.EventHandler( this.detailsDataChanged );
            // 
            // dtp_birthday
            // 
            this.dtp_birthday.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtp_birthday.Location = new System.Drawing.Point( 88, 319 );
            this.dtp_birthday.Name = "dtp_birthday";
            this.dtp_birthday.Size = new System.Drawing.Size( 127, 20 );
            this.dtp_birthday.TabIndex = 53;
            this.dtp_birthday.ValueChanged += new System.EventHandler( this.detailsDataChanged );
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point( 6, 71 );
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size( 65, 13 );
            this.label20.TabIndex = 32;
            this.label20.Text = "Occupation:";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.label13.Location = new System.Drawing.Point( 6, 297 );
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size( 33, 13 );
            this.label13.TabIndex = 52;
            this.label13.Text = "Other";
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.label18.Location = new System.Drawing.Point( 6, 93 );
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size( 81, 13 );
            this.label18.TabIndex = 35;
            this.label18.Text = "Phone numbers";
            // 
            // label14
            // 
            this.label14.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label14.Location = new System.Drawing.Point( 40, 304 );
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size( 415, 2 );
            this.label14.TabIndex = 51;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point( 224, 269 );
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size( 46, 13 );
            this.label12.TabIndex = 50;
            this.label12.Text = "Country:";
            // 
            // cb_country
            // 
            this.cb_country.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_country.FormattingEnabled = true;
            this.cb_country.Location = new System.Drawing.Point( 293, 263 );
            this.cb_country.Name = "cb_country";
            this.cb_country.Size = new System.Drawing.Size( 150, 21 );
            this.cb_country.TabIndex = 49;
            this.cb_country.SelectedIndexChanged += new System.EventHandler( this.cb_country_SelectedIndexChanged );
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point( 6, 269 );
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size( 35, 13 );
            this.label11.TabIndex = 48;
            this.label11.Text = "State:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.label1.Location = new System.Drawing.Point( 6, 160 );
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size( 56, 13 );
            this.label1.TabIndex = 39;
            this.label1.Text = "Addresses";
            // 
            // cb_state
            // 
            this.cb_state.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_state.FormattingEnabled = true;
            this.cb_state.Location = new System.Drawing.Point( 64, 263 );
            this.cb_state.Name = "cb_state";
            this.cb_state.Size = new System.Drawing.Size( 151, 21 );
            this.cb_state.TabIndex = 47;
            this.cb_state.SelectedIndexChanged += new System.EventHandler( this.cb_state_SelectedIndexChanged );
            // 
            // label4
            // 
            this.label4.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label4.Location = new System.Drawing.Point( 63, 168 );
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size( 393, 2 );
            this.label4.TabIndex = 38;
            // 
            // tb_zip_code
            // 
            this.tb_zip_code.Location = new System.Drawing.Point( 316, 236 );
            this.tb_zip_code.Name = "tb_zip_code";
            this.tb_zip_code.Size = new System.Drawing.Size( 127, 20 );
            this.tb_zip_code.TabIndex = 46;
            this.tb_zip_code.TextChanged += new System.EventHandler( this.detailsDataChanged );
            // 
            // cb_addresses
            // 
            this.cb_addresses.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_addresses.FormattingEnabled = true;
            this.cb_addresses.Location = new System.Drawing.Point( 9, 182 );
            this.cb_addresses.Name = "cb_addresses";
            this.cb_addresses.Size = new System.Drawing.Size( 125, 21 );
            this.cb_addresses.TabIndex = 40;
            this.cb_addresses.SelectedIndexChanged += new System.EventHandler( this.cb_addresses_SelectedIndexChanged );
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point( 6, 241 );
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size( 27, 13 );
            this.label10.TabIndex = 45;
            this.label10.Text = "City:";
            // 
            // tb_street_address
            // 
            this.tb_street_address.Location = new System.Drawing.Point( 88, 209 );
            this.tb_street_address.Name = "tb_street_address";
            this.tb_street_address.Size = new System.Drawing.Size( 355, 20 );
            this.tb_street_address.TabIndex = 42;
            this.tb_street_address.TextChanged += new System.EventHandler( this.detailsDataChanged );
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point( 224, 241 );
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size( 88, 13 );
            this.label9.TabIndex = 44;
            this.label9.Text = "ZIP/Postal code:";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point( 6, 212 );
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size( 78, 13 );
            this.label8.TabIndex = 41;
            this.label8.Text = "Street address:";
            // 
            // tp_licenses
            // 
            this.tp_licenses.Controls.Add( this.b_remove_assignment );
            this.tp_licenses.Controls.Add( this.lv_used_applications );
            this.tp_licenses.Controls.Add( this.l_used_applications );
            this.tp_licenses.Location = new System.Drawing.Point( 4, 22 );
            this.tp_licenses.Name = "tp_licenses";
            this.tp_licenses.Size = new System.Drawing.Size( 449, 373 );
            this.tp_licenses.TabIndex = 2;
            this.tp_licenses.Text = "Licenses";
            this.tp_licenses.UseVisualStyleBackColor = true;
            // 
            // b_remove_assignment
            // 
            this.b_remove_assignment.Location = new System.Drawing.Point( 273, 246 );
            this.b_remove_assignment.Name = "b_remove_assignment";
            this.b_remove_assignment.Size = new System.Drawing.Size( 170, 23 );
            this.b_remove_assignment.TabIndex = 2;
            this.b_remove_assignment.Text = "Remove License Assignment";
            this.b_remove_assignment.UseVisualStyleBackColor = true;
            this.b_remove_assignment.Click += new System.EventHandler( this.b_remove_assignment_Click );
            // 
            // lv_used_applications
            // 
            this.lv_used_applications.Columns.AddRange( new System.Windows.Forms.ColumnHeader[] {
                this.columnHeader2,
                this.columnHeader3} );
            this.lv_used_applications.FullRowSelect = true;
            this.lv_used_applications.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.lv_used_applications.HideSelection = false;
            this.lv_used_applications.Location = new System.Drawing.Point( 6, 31 );
            this.lv_used_applications.Name = "lv_used_applications";
            this.lv_used_applications.Size = new System.Drawing.Size( 437, 209 );
            this.lv_used_applications.TabIndex = 1;
            this.lv_used_applications.UseCompatibleStateImageBehavior = false;
            this.lv_used_applications.View = System.Windows.Forms.View.Details;
            this.lv_used_applications.SelectedIndexChanged += new System.EventHandler( this.lv_used_applications_SelectedIndexChanged );
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "AppName";
            this.columnHeader2.Width = 142;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Licenses";
            this.columnHeader3.Width = 277;
            // 
            // l_used_applications
            // 
            this.l_used_applications.AutoSize = true;
            this.l_used_applications.Location = new System.Drawing.Point( 3, 6 );
            this.l_used_applications.Name = "l_used_applications";
            this.l_used_applications.Size = new System.Drawing.Size( 229, 13 );
            this.l_used_applications.TabIndex = 0;
            this.l_used_applications.Text = "The following licenses are assigned to user {0}:";
            // 
            // tp_permissions
            // 
            this.tp_permissions.Controls.Add( this.l_ownPermissions );
            this.tp_permissions.Controls.Add( this.l_permsFromUserGroups );
            this.tp_permissions.Controls.Add( this.tv_sharedFolders );
            this.tp_permissions.Controls.Add( this.b_remove );
            this.tp_permissions.Controls.Add( this.l_accessed_folders );
            this.tp_permissions.Controls.Add( this.pl_userPermissions );
            this.tp_permissions.Location = new System.Drawing.Point( 4, 22 );
            this.tp_permissions.Name = "tp_permissions";
            this.tp_permissions.Size = new System.Drawing.Size( 449, 373 );
            this.tp_permissions.TabIndex = 3;
            this.tp_permissions.Text = "Permissions";
            this.tp_permissions.UseVisualStyleBackColor = true;
            // 
            // l_ownPermissions
            // 
            this.l_ownPermissions.Location = new System.Drawing.Point( 8, 162 );
            this.l_ownPermissions.Name = "l_ownPermissions";
            this.l_ownPermissions.Size = new System.Drawing.Size( 169, 23 );
            this.l_ownPermissions.TabIndex = 8;
            this.l_ownPermissions.Text = "User permissions:";
            this.l_ownPermissions.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // l_permsFromUserGroups
            // 
            this.l_permsFromUserGroups.Location = new System.Drawing.Point( 8, 136 );
            this.l_permsFromUserGroups.Name = "l_permsFromUserGroups";
            this.l_permsFromUserGroups.Size = new System.Drawing.Size( 346, 23 );
            this.l_permsFromUserGroups.TabIndex = 7;
            this.l_permsFromUserGroups.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tv_sharedFolders
            // 
            this.tv_sharedFolders.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom )
                        | System.Windows.Forms.AnchorStyles.Left )
                        | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.tv_sharedFolders.FullRowSelect = true;
            this.tv_sharedFolders.HideSelection = false;
            this.tv_sharedFolders.Location = new System.Drawing.Point( 7, 22 );
            this.tv_sharedFolders.Name = "tv_sharedFolders";
            this.tv_sharedFolders.Size = new System.Drawing.Size( 434, 108 );
            this.tv_sharedFolders.TabIndex = 6;
            this.tv_sharedFolders.AfterSelect += new System.Windows.Forms.TreeViewEventHandler( this.tv_sharedFolders_AfterSelect );
            // 
            // b_remove
            // 
            this.b_remove.Location = new System.Drawing.Point( 366, 136 );
            this.b_remove.Name = "b_remove";
            this.b_remove.Size = new System.Drawing.Size( 75, 23 );
            this.b_remove.TabIndex = 4;
            this.b_remove.Text = "Remove";
            this.b_remove.UseVisualStyleBackColor = true;
            this.b_remove.Click += new System.EventHandler( this.b_remove_Click );
            // 
            // l_accessed_folders
            // 
            this.l_accessed_folders.AutoSize = true;
            this.l_accessed_folders.Location = new System.Drawing.Point( 8, 6 );
            this.l_accessed_folders.Name = "l_accessed_folders";
            this.l_accessed_folders.Size = new System.Drawing.Size( 189, 13 );
            this.l_accessed_folders.TabIndex = 2;
            this.l_accessed_folders.Text = "{0} has access to the following folders:";
            // 
            // pl_userPermissions
            // 
            this.pl_userPermissions.AllowPermissions = 0;
            this.pl_userPermissions.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom )
                        | System.Windows.Forms.AnchorStyles.Left )
                        | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.pl_userPermissions.DenyPermissions = 0;
            this.pl_userPermissions.Location = new System.Drawing.Point( 8, 164 );
            this.pl_userPermissions.Name = "pl_userPermissions";
            this.pl_userPermissions.Size = new System.Drawing.Size( 434, 203 );
            this.pl_userPermissions.TabIndex = 5;
            this.pl_userPermissions.PermissionsChanged += new System.EventHandler( this.pl_userPermissions_PermissionsChanged );
            // 
            // b_help
            // 
            this.b_help.Location = new System.Drawing.Point( 6, 405 );
            this.b_help.Name = "b_help";
            this.b_help.Size = new System.Drawing.Size( 75, 23 );
            this.b_help.TabIndex = 1;
            this.b_help.Text = "Help";
            this.b_help.UseVisualStyleBackColor = true;
            this.b_help.Click += new System.EventHandler( this.b_help_Click );
            // 
            // b_cancel
            // 
            this.b_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.b_cancel.Location = new System.Drawing.Point( 388, 405 );
            this.b_cancel.Name = "b_cancel";
            this.b_cancel.Size = new System.Drawing.Size( 75, 23 );
            this.b_cancel.TabIndex = 2;
            this.b_cancel.Text = "Cancel";
            this.b_cancel.UseVisualStyleBackColor = true;
            this.b_cancel.Click += new System.EventHandler( this.b_cancel_Click );
            // 
            // b_ok
            // 
            this.b_ok.Location = new System.Drawing.Point( 307, 405 );
            this.b_ok.Name = "b_ok";
            this.b_ok.Size = new System.Drawing.Size( 75, 23 );
            this.b_ok.TabIndex = 3;
            this.b_ok.Text = "OK";
            this.b_ok.UseVisualStyleBackColor = true;
            this.b_ok.Click += new System.EventHandler( this.b_OK_Click );
            // 
            // b_apply
            // 
            this.b_apply.Location = new System.Drawing.Point( 226, 405 );
            this.b_apply.Name = "b_apply";
            this.b_apply.Size = new System.Drawing.Size( 75, 23 );
            this.b_apply.TabIndex = 4;
            this.b_apply.Text = "Apply";
            this.b_apply.UseVisualStyleBackColor = true;
            this.b_apply.Click += new System.EventHandler( this.b_apply_Click );
            // 
            // UserDetailsViewDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size( 468, 434 );
            this.Controls.Add( this.b_apply );
            this.Controls.Add( this.b_ok );
            this.Controls.Add( this.b_cancel );
            this.Controls.Add( this.b_help );
            this.Controls.Add( this.tabControl1 );
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ( (System.Drawing.Icon)( resources.GetObject( "$this.Icon" ) ) );
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UserDetailsViewDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "User Details";
            this.Shown += new System.EventHandler( this.UserDetailsViewDialog_Shown );
            this.Load += new System.EventHandler( this.UserDetailsViewDialog_Load );
            this.tabControl1.ResumeLayout( false );
            this.tp_login.ResumeLayout( false );
            this.tp_login.PerformLayout();
            this.tp_details.ResumeLayout( false );
            this.tp_details.PerformLayout();
            this.panel2.ResumeLayout( false );
            this.panel2.PerformLayout();
            this.tp_licenses.ResumeLayout( false );
            this.tp_licenses.PerformLayout();
            this.tp_permissions.ResumeLayout( false );
            this.tp_permissions.PerformLayout();
            this.ResumeLayout( false );

        }

        #endregion

        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tp_login;
        private System.Windows.Forms.TabPage tp_details;
        private System.Windows.Forms.TabPage tp_licenses;
        private System.Windows.Forms.TabPage tp_permissions;
        private System.Windows.Forms.TextBox tb_alt_login;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox tb_email_login;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button b_send_psw;
        private System.Windows.Forms.Button b_reset_psw;
        private System.Windows.Forms.DateTimePicker dtp_exp_date;
        private System.Windows.Forms.CheckBox chb_never_expires;
        private System.Windows.Forms.TextBox tb_description;
        private System.Windows.Forms.CheckBox chb_account_disabled;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Button b_help;
        private System.Windows.Forms.Button b_cancel;
        private System.Windows.Forms.Button b_ok;
        private System.Windows.Forms.Button b_full_name;
        private System.Windows.Forms.TextBox tb_full_name;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.TextBox tb_im_address;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.DateTimePicker dtp_birthday;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.ComboBox cb_country;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.ComboBox cb_state;
        private System.Windows.Forms.TextBox tb_zip_code;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox tb_street_address;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.ComboBox cb_addresses;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox cb_phone_number;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.TextBox tb_occupation;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Label l_used_applications;
        private System.Windows.Forms.ListView lv_used_applications;
        private System.Windows.Forms.Button b_remove_assignment;
        private System.Windows.Forms.Label l_accessed_folders;
        private System.Windows.Forms.Button b_remove;
        private System.Windows.Forms.Button b_apply;
        private System.Windows.Forms.TextBox tb_departments;
        private System.Windows.Forms.TextBox tb_city;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.TextBox tb_phoneExt;
        private System.Windows.Forms.TextBox tb_phoneNumber;
        private System.Windows.Forms.TextBox tb_phoneCountry;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.Label label25;
        private TalleLix.User.PermissionList pl_userPermissions;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.TreeView tv_sharedFolders;
        private System.Windows.Forms.Label l_permsFromUserGroups;
        private System.Windows.Forms.Label l_ownPermissions;
        private System.Windows.Forms.ToolTip tt_permsFromUserGroups;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label36;
        private System.Windows.Forms.Label label35;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.TextBox tb_phoneArea;
    }
}
