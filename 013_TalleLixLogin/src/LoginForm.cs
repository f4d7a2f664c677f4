/*
 * Shows a login dialog that signs the user in to a TSSession on a background worker, then saves
 * the login settings and writes the password to an encrypted file. ConnectFirst always builds a
 * fresh modal form with an editable login box. Connect first tries to reconnect the current
 * session; failing that, it reuses or creates the shared static form, fills it from
 * OutShareSettings, and starts the login silently when a remembered password can be read. Pressing
 * Log In validates the input, locks the controls and runs bckgrWrk. bckgrWrk's DoWork connects and
 * checks the local database, and RunWorkerCompleted either reports the error or saves the settings
 * and closes the form with OK. The static form and res fields, plus the ForceClose flag, are
 * shared across these paths.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Runtime.InteropServices;
using System.Net.Sockets;

using TeamServer.Configuration;
using TeamServer.Utils;
using TeamServer.Client.SDK;
using TeamServer.Interfaces;
using TeamServer.Licensing;

using DBProvider;

using TalleLix.Common;


namespace TalleLix.Login
{
    public class LoginForm : System.Windows.Forms.Form
    {
        private const string signUpURL="https://www.signup.example/CustomReg/RegistrationFlowA.aspx";
        /// <summary>
        /// Held only while CreateForm assigns the shared static form.
        /// </summary>
        private static object _lock = new object();
        public delegate void DoAction();
        /// <summary>
        /// Points at PerformActivate once the constructor runs, so that CreateForm can raise the
        /// form through Control.Invoke from another thread.
        /// </summary>
        public DoAction DoActivate;

        #region Windows Form Designer generated code
        private System.Windows.Forms.Button c_btnCancel;
        private System.Windows.Forms.Button c_btnHelp;
        private System.Windows.Forms.CheckBox c_cb_RememberPsw;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button c_btnLogin;
        private System.Windows.Forms.TextBox c_tbPassword;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.LinkLabel c_link_ForgotPsw;
        private System.Windows.Forms.TextBox c_tbLogin;
        private System.Windows.Forms.LinkLabel c_link_ForgotLogin;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.TextBox c_tb_LoginExplanation;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ToolTip toolTipLogin;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
		/// <summary>
		/// Runs the server connection off the UI thread; InitializeBackgoundWorker attaches its
		/// handlers.
		/// </summary>
		private System.ComponentModel.BackgroundWorker bckgrWrk;
		/// <summary>
		/// Filled from the first form constructed and kept afterwards; the completion handler looks
		/// up ERR_ strings in it by name.
		/// </summary>
		private static System.Resources.ResourceManager res;
        private System.Windows.Forms.Button c_btnRegister;
		private System.Windows.Forms.LinkLabel c_link_Register;

		protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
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
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LoginForm));
			this.c_btnCancel = new System.Windows.Forms.Button();
			this.c_btnHelp = new System.Windows.Forms.Button();
			this.c_cb_RememberPsw = new System.Windows.Forms.CheckBox();
			this.label2 = new System.Windows.Forms.Label();
			this.c_btnLogin = new System.Windows.Forms.Button();
			this.c_tbPassword = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.c_link_ForgotPsw = new System.Windows.Forms.LinkLabel();
			this.c_tbLogin = new System.Windows.Forms.TextBox();
			this.c_link_ForgotLogin = new System.Windows.Forms.LinkLabel();
			this.c_tb_LoginExplanation = new System.Windows.Forms.TextBox();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.label3 = new System.Windows.Forms.Label();
			this.toolTipLogin = new System.Windows.Forms.ToolTip(this.components);
			this.bckgrWrk = new System.ComponentModel.BackgroundWorker();
			this.c_btnRegister = new System.Windows.Forms.Button();
			this.c_link_Register = new System.Windows.Forms.LinkLabel();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// c_btnCancel
			// 
			this.c_btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.c_btnCancel.Location = new System.Drawing.Point(177, 174);
			this.c_btnCancel.Name = "c_btnCancel";
			this.c_btnCancel.Size = new System.Drawing.Size(75, 23);
			this.c_btnCancel.TabIndex = 5;
			this.c_btnCancel.Text = "&Cancel";
			this.c_btnCancel.Click += new System.EventHandler(this.c_btnCancel_Click);
			// 
			// c_btnHelp
			// 
			this.c_btnHelp.Location = new System.Drawing.Point(258, 174);
			this.c_btnHelp.Name = "c_btnHelp";
			this.c_btnHelp.Size = new System.Drawing.Size(75, 23);
			this.c_btnHelp.TabIndex = 6;
			this.c_btnHelp.Text = "&Help";
			this.c_btnHelp.Click += new System.EventHandler(this.c_btnHelp_Click);
			// 
			// c_cb_RememberPsw
			// 
			this.c_cb_RememberPsw.AutoSize = true;
			this.c_cb_RememberPsw.Location = new System.Drawing.Point(72, 149);
			this.c_cb_RememberPsw.Name = "c_cb_RememberPsw";
			this.c_cb_RememberPsw.Size = new System.Drawing.Size(141, 17);
			this.c_cb_RememberPsw.TabIndex = 2;
			this.c_cb_RememberPsw.Text = "&Remember my password";
			this.c_cb_RememberPsw.CheckedChanged += new System.EventHandler(this.c_cb_RememberPsw_CheckedChanged);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(15, 130);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(56, 13);
			this.label2.TabIndex = 15;
			this.label2.Text = "&Password:";
			// 
			// c_btnLogin
			// 
			this.c_btnLogin.Location = new System.Drawing.Point(96, 174);
			this.c_btnLogin.Name = "c_btnLogin";
			this.c_btnLogin.Size = new System.Drawing.Size(75, 23);
			this.c_btnLogin.TabIndex = 4;
			this.c_btnLogin.Tag = "";
			this.c_btnLogin.Text = "&Log In";
			this.c_btnLogin.Click += new System.EventHandler(this.c_btnLogin_Click);
			// 
			// c_tbPassword
			// 
			this.c_tbPassword.Location = new System.Drawing.Point(72, 127);
			this.c_tbPassword.Name = "c_tbPassword";
			this.c_tbPassword.PasswordChar = '*';
			this.c_tbPassword.Size = new System.Drawing.Size(263, 20);
			this.c_tbPassword.TabIndex = 1;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(15, 82);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(36, 13);
			this.label1.TabIndex = 19;
			this.label1.Text = "&Login:";
			// 
			// c_link_ForgotPsw
			// 
			this.c_link_ForgotPsw.AutoSize = true;
			this.c_link_ForgotPsw.Location = new System.Drawing.Point(221, 150);
			this.c_link_ForgotPsw.Name = "c_link_ForgotPsw";
			this.c_link_ForgotPsw.Size = new System.Drawing.Size(114, 13);
			this.c_link_ForgotPsw.TabIndex = 3;
			this.c_link_ForgotPsw.TabStop = true;
			this.c_link_ForgotPsw.Text = "Forgot your password?";
			this.c_link_ForgotPsw.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.c_link_ForgotPsw_LinkClicked);
			// 
			// c_tbLogin
			// 
			this.c_tbLogin.Location = new System.Drawing.Point(72, 79);
			this.c_tbLogin.Name = "c_tbLogin";
			this.c_tbLogin.Size = new System.Drawing.Size(263, 20);
			this.c_tbLogin.TabIndex = 10;
			this.toolTipLogin.SetToolTip(this.c_tbLogin, "E-mail or Service Account\\Email For example: SERVICE\\user@mail.example");
			// 
			// c_link_ForgotLogin
			// 
			this.c_link_ForgotLogin.AutoSize = true;
			this.c_link_ForgotLogin.Location = new System.Drawing.Point(244, 100);
			this.c_link_ForgotLogin.Name = "c_link_ForgotLogin";
			this.c_link_ForgotLogin.Size = new System.Drawing.Size(91, 13);
			this.c_link_ForgotLogin.TabIndex = 9;
			this.c_link_ForgotLogin.TabStop = true;
			this.c_link_ForgotLogin.Text = "Forgot your login?";
			this.c_link_ForgotLogin.Visible = false;
			this.c_link_ForgotLogin.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.c_link_ForgotLogin_LinkClicked);
			// 
			// c_tb_LoginExplanation
			// 
			this.c_tb_LoginExplanation.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.c_tb_LoginExplanation.Location = new System.Drawing.Point(72, 100);
			this.c_tb_LoginExplanation.Multiline = true;
			this.c_tb_LoginExplanation.Name = "c_tb_LoginExplanation";
			this.c_tb_LoginExplanation.ReadOnly = true;
			this.c_tb_LoginExplanation.Size = new System.Drawing.Size(166, 16);
			this.c_tb_LoginExplanation.TabIndex = 16;
			this.c_tb_LoginExplanation.TabStop = false;
			this.c_tb_LoginExplanation.Text = "E-mail or Service Account\\E-mail";
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(0, -2);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(356, 55);
			this.pictureBox1.TabIndex = 15;
			this.pictureBox1.TabStop = false;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(15, 56);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(113, 13);
			this.label3.TabIndex = 17;
			this.label3.Text = "Enter your login details";
			// 
			// toolTipLogin
			// 
			this.toolTipLogin.AutomaticDelay = 100;
			this.toolTipLogin.AutoPopDelay = 5000;
			this.toolTipLogin.InitialDelay = 100;
			this.toolTipLogin.IsBalloon = true;
			this.toolTipLogin.ReshowDelay = 20;
			// 
			// c_btnRegister
			// 
			this.c_btnRegister.Location = new System.Drawing.Point(258, 205);
			this.c_btnRegister.Name = "c_btnRegister";
			this.c_btnRegister.Size = new System.Drawing.Size(75, 23);
			this.c_btnRegister.TabIndex = 8;
			this.c_btnRegister.Text = "Sign up";
			this.c_btnRegister.Click += new System.EventHandler(this.c_btnRegister_Click);
			// 
			// c_link_Register
			// 
			this.c_link_Register.AutoSize = true;
			this.c_link_Register.Location = new System.Drawing.Point(45, 210);
			this.c_link_Register.Name = "c_link_Register";
			this.c_link_Register.Size = new System.Drawing.Size(202, 13);
			this.c_link_Register.TabIndex = 7;
			this.c_link_Register.TabStop = true;
			this.c_link_Register.Text = "Not registered at www.signup.example yet?";
			this.c_link_Register.Visible = false;
			this.c_link_Register.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.c_link_Register_LinkClicked);
			// 
			// LoginForm
			// 
			this.AcceptButton = this.c_btnLogin;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.c_btnCancel;
			this.ClientSize = new System.Drawing.Size(350, 235);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.c_tb_LoginExplanation);
			this.Controls.Add(this.c_link_Register);
			this.Controls.Add(this.c_link_ForgotLogin);
			this.Controls.Add(this.c_btnLogin);
			this.Controls.Add(this.c_btnRegister);
			this.Controls.Add(this.c_btnHelp);
			this.Controls.Add(this.c_tbLogin);
			this.Controls.Add(this.c_link_ForgotPsw);
			this.Controls.Add(this.c_btnCancel);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.c_cb_RememberPsw);
			this.Controls.Add(this.c_tbPassword);
			this.Controls.Add(this.label2);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "LoginForm";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.Text = "TalleLix Synchronizer -  Login";
			this.Shown += new System.EventHandler(this.LoginForm_Shown);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.LoginForm_FormClosing);
			this.Load += new System.EventHandler(this.LoginForm_Load);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
		#endregion

        /// <summary>
        /// The one instance that Connect, CreateForm and Exit work on; ConnectFirst replaces it
        /// unconditionally.
        /// </summary>
        private static LoginForm form;
        /// <summary>
        /// Applied to the session only after a successful login, in the completion handler.
        /// </summary>
        private ConnectionModeEnum connectionMode;
        /// <summary>
        /// Return codes of Connect: ConnectOK on success, ConnectFailed on a refused reconnect or
        /// turned-off connection mode, and Connecting while the dialog or the worker is still
        /// pending.
        /// </summary>
        public const int ConnectOK = 0;
        public const int ConnectFailed = -2;
        public const int Connecting = -1;

        #region factory

        /// <summary>
        /// Returns true only when it has just created a form. A new form has no handle until it is
        /// shown, so it fails the second test. For example, when form is null, a new one is made
        /// and the result is true; when a shown form already exists, that form is activated and the
        /// result is false.
        /// </summary>
        protected static bool CreateForm()
        {
            if(form == null || form.IsDisposed || !form.IsHandleCreated)
            {
                lock(_lock)
                {
                    form = new LoginForm();
                }
            }
            if (form != null && !form.IsDisposed && form.IsHandleCreated && form.IsHandleCreated)
            {
                // Activate is marshalled onto the form's own thread; on that thread, the form is
                // brought forward directly.
                if(form.InvokeRequired ) 
                    form.Invoke(form.DoActivate);
                else
                {
                    form.BringToFront();
                    form.Focus();
                }

                return false;
            }
            else
                return true;
        }

        /// <summary>
        /// Returns Cancel without showing anything when ConnectionMode is off. Otherwise it opens a
        /// first-time login: the login box is editable, the sign-up and forgot-login controls are
        /// visible, the local database check is turned on, and the mode is forced to Online.
        /// </summary>
        public static DialogResult ConnectFirst(Form parent)
        {
            if(!OutShareSettings.ConnectionMode)
                return DialogResult.Cancel;

            form = new LoginForm();
            form.c_tbLogin.ReadOnly = false;
            form.c_link_ForgotLogin.Visible = true;
            form.c_link_Register.Visible = true;
            form.c_btnRegister.Visible = true;

            form.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            form.isKnownUser = false;
            form.checkPST = true;
			form.connectionMode = ConnectionModeEnum.Online;
            return form.ShowDialog(parent);
        }
		/// <summary>
		/// Passed to ForgetPswForm; only ConnectFirst clears it.
		/// </summary>
		private bool isKnownUser = true;
		/// <summary>
		/// When set, DoWork checks LocalDBUtils.CanCreate after connecting; only ConnectFirst sets
		/// it.
		/// </summary>
		private bool checkPST;
		/// <summary>
		/// Passed to RijndaelSimple by both GetPassword and SetPassword.
		/// </summary>
		private string initVector = "@1B2c3D4e5F6g7H8";
		/// <summary>
		/// Returns one of ConnectOK, ConnectFailed or Connecting; the licenses in the finally block
		/// load only when the flag bSucceed is set.
		/// </summary>
		public static int Connect()
		{
			bool bSucceed = false;
			try
			{
				// trick
				if(!OutShareSettings.ConnectionMode)
					return ConnectFailed;
				try
				{
					// A live non-offline session is reconnected in place without any UI; any
					// exception here is ignored, and the code falls back to the dialog.
					if(TSSession.CurrentSession != null &&
						TSSession.CurrentSession.ConnectionMode != ConnectionModeEnum.Offline)
					{
						if(TSSession.CurrentSession.Reconnect())
						{
							bSucceed = true;
							return ConnectOK;
						}
						else
							return ConnectFailed;
					}
				}
				catch
				{}
				// end of trick
				if(!CreateForm()) 
					return Connecting;
				// ConnectionMode is known to be true here, so the mode chosen is Autodetect when
				// TryToReconnect is set and SelectiveOnline otherwise.
				form.connectionMode = OutShareSettings.ConnectionMode ? (OutShareSettings.TryToReconnect ? ConnectionModeEnum.Autodetect : ConnectionModeEnum.SelectiveOnline) : ConnectionModeEnum.Offline;
				form.c_tbLogin.Text = OutShareSettings.LoginName;
				form.c_cb_RememberPsw.Checked = OutShareSettings.RememberPassword;
				// Silent path: the form stays hidden and the login click is simulated. If OK is
				// not already set when the click returns, control falls through to Connecting, and
				// the worker's completion handler finishes the sign-in.
				if(OutShareSettings.RememberPassword && form.GetPassword())
				{
					form.TopMost = false;
					form.Hide();
					form.c_btnLogin_Click(null,null);
					if(form.DialogResult == DialogResult.OK)
					{
						bSucceed = true;
						return ConnectOK;
					}
				}
				else
				{
					form.Show();
				}				
				// A reconnect keeps the stored login name, so the field is locked and the sign-up
				// and forgot-login controls are hidden.
				form.c_tbLogin.ReadOnly = true;
				form.c_link_ForgotLogin.Visible = false;
				form.c_link_Register.Visible = false;
				form.c_btnRegister.Visible = false;
				return Connecting;
			}
			finally
			{
				// Runs after the return value has been chosen, so the licenses load before the
				// caller sees ConnectOK.
				if(bSucceed)
				{
					// load license
					LocalLicenseStorage.TargetPath = OutShareSettings.UserDir;
					LocalLicenseStorage.LoadLicense();
					LocalLicenseStorage.LoadLicense(OutShareSettings.OutShareGuid);
					LocalLicenseStorage.LoadLicense(OutShareSettings.WebAccessGuid);
				}
			}
		}

		/// <summary>
		/// Executes on the form's thread through Exit's Invoke.
		/// </summary>
		private void Login_Exit(object sender, EventArgs e)
		{
			SetWaitCursor(false);
			this.Close();

		}

		/// <summary>
		/// Closes the shared form from any thread; Invoke failures, such as a form closing at the
		/// same moment, are swallowed.
		/// </summary>
		public static void Exit()
		{
			if(form != null && !form.IsDisposed)
			{
					IntPtr dummy = form.Handle; //this guarantees we'll get the message box wait for the form on which we wait
					try
					{
						form.Invoke(new EventHandler(form.Login_Exit));
					}
					catch
					{}
			}
		}

        /// <summary>
        /// Connecting counts as not connected, so this is true only when the connection was already
        /// completed during the call.
        /// </summary>
        public static bool EnsureConnection()
        {   
            return Connect() == ConnectOK;
        }
        #endregion
        #region Begin

        /// <summary>
        /// InitializeComponent must run first, since it creates bckgrWrk; the starting cursor is
        /// saved so that SetWaitCursor can restore it.
        /// </summary>
        protected LoginForm()
        {
            InitializeComponent();

            InitializeBackgoundWorker();
            
            if(res == null)
                res = resources.ResourceManager;
            DoActivate = new DoAction(PerformActivate);
            normalCursor = this.Cursor;
        }

        public void PerformActivate()
        {
            Activate();
        }

        #endregion
        #region Events

        /// <summary>
        /// Removing the handlers before adding them keeps a repeated call from attaching them
        /// twice.
        /// </summary>
        private void InitializeBackgoundWorker()
		{
			this.bckgrWrk.DoWork -= new DoWorkEventHandler(bckgrWrk_DoWork);
			this.bckgrWrk.RunWorkerCompleted -= new RunWorkerCompletedEventHandler(bckgrWrk_RunWorkerCompleted);

			this.bckgrWrk.DoWork += new DoWorkEventHandler(bckgrWrk_DoWork);
			this.bckgrWrk.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bckgrWrk_RunWorkerCompleted);
		}

		/// <summary>
		/// Runs on the worker thread. With a current session and ConnectionMode on, only the
		/// password is sent, to ConnectServer; otherwise a new session is opened with both login
		/// and password. Any exception ends the method, and the BackgroundWorker hands it to
		/// RunWorkerCompleted as e.Error.
		/// </summary>
		private void bckgrWrk_DoWork(object sender, DoWorkEventArgs e)
		{
			if(TSSession.CurrentSession != null)
			{	
				TSSession.CurrentSession.AttachThreadToSession();
			}		
			string login = "";
			string password = "";
			// The text boxes belong to the UI thread, so they are read through Invoke with the
			// GetString delegates.
			if(c_tbPassword.InvokeRequired)
			{
				login = (string)c_tbLogin.Invoke( new GetString(GetLoginText));
				password = (string)c_tbPassword.Invoke( new GetString(GetPasswordText));
			}
			else
			{
				login = c_tbLogin.Text;
				password = c_tbPassword.Text;
			}


			try
			{
				if(TSSession.CurrentSession != null && OutShareSettings.ConnectionMode) 
                    TSSession.CurrentSession.ConnectServer(password);
				else
					TSSession.Connect(login, password, ConnectionModeEnum.Online);
				// The message text thrown here is matched in the completion handler, so the two
				// strings have to stay identical.
				if(TSSession.CurrentSession.ConnectionState != ConnectionStateEnum.Connected)
				{
					if(!OutShareSettings.ConnectionMode)
						throw new Exception("Local mode is turned on.");
					else
						throw new Exception("no server available");
				}
				if (checkPST)
				{
					// Each status listed shows its message and returns before the licenses load;
					// any other status falls through to the focus step.
					switch (LocalDBUtils.CanCreate(TSSession.CurrentSession.CurrentUserID))
					{
						case LocalDBUtils.Status.PSTDedicated:
							MessageBox.Show(resources.ERR_PST_USED_BY_OTHER_USER, OutShareSettings.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
							return;
						case LocalDBUtils.Status.OtherPST:
							MessageBox.Show(resources.ERR_ANOTHER_PST_USED, OutShareSettings.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
							return;
						case LocalDBUtils.Status.OutlookLocked:
							MessageBox.Show(resources.ERR_FROM_OUTLOOK, OutShareSettings.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
							return;
						case LocalDBUtils.Status.UnknownError:
							MessageBox.Show(resources.ERR_UNKNOWN_ERROR, OutShareSettings.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
							return;
					}
					if(c_tbLogin.InvokeRequired)
						c_tbLogin.Invoke(new SetFocus(SetLoginFocus));
					else
						c_tbLogin.Focus();
				}
			}
			catch(LicenseVerificationFailedException lvfEx)
			{
				throw lvfEx;
			}
			catch(AuthorizationException authEx)
			{
				throw authEx;
			}
			catch(UnauthorizedAccessException iaEx)
			{
				throw iaEx;
			}
			catch(ConnectionException cEx)
			{
				throw cEx;
			}
			catch(Exception ex)
			{
				throw ex;
			}
			// load license
			LocalLicenseStorage.TargetPath = OutShareSettings.UserDir;
			LocalLicenseStorage.LoadLicense();
			LocalLicenseStorage.LoadLicense(OutShareSettings.OutShareGuid);
			LocalLicenseStorage.LoadLicense(OutShareSettings.WebAccessGuid);			
		}

		/// <summary>
		/// Runs on the UI thread. Error types are tested in order and the first match wins. A
		/// license error clears the password unless it is remembered, and an authorization error
		/// always clears it. Success stores the settings, the mode and the password file, then
		/// closes the form with OK.
		/// </summary>
		private void bckgrWrk_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			SetWaitCursor(false);
			if(TSSession.CurrentSession != null)
			{	
				TSSession.CurrentSession.AttachThreadToSession();
			}

			if(e != null && e.Error != null)
			{
				// Silent logins start with the form hidden, so it is shown and raised before the
				// error message appears.
				TopMost = true;
				this.Show();
				if(e.Error is LicenseVerificationFailedException)
				{	
					MessageBox.Show(this, resources.WRN_LICENSEEXPIRED, OutShareSettings.ProductName , MessageBoxButtons.OK, MessageBoxIcon.Error);
					if(!c_cb_RememberPsw.Checked)
						c_tbPassword.Text = "";
					c_tbPassword.Focus();
					return;
				}
				else if (e.Error is AuthorizationException)
				{	
					MessageBox.Show(this, resources.WRN_UNAUTHORIZEDLOGIN, OutShareSettings.ProductName , MessageBoxButtons.OK, MessageBoxIcon.Warning);
					c_tbPassword.Text = "";
					c_tbPassword.Focus();
					return;
				}
				else if (e.Error is UnauthorizedAccessException)
				{
					MessageBox.Show(this, res.GetString("ERR_AUTHORIZATION"), OutShareSettings.ProductName , MessageBoxButtons.OK, MessageBoxIcon.Warning);
					c_tbPassword.Focus();
					return;
				}
				else if (e.Error is ConnectionException)
				{		
					MessageBox.Show(this, res.GetString("ERR_LOGIN_SOCKET"), OutShareSettings.ProductName , MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}
				else if(e.Error != null)
				{
					// Matches the text that DoWork throws when connection mode is off.
					if(e.Error.Message == "Local mode is turned on.")
					{
						MessageBox.Show(this, res.GetString("ERR_LOGIN_OTHER")+e.Error.Message, OutShareSettings.ProductName , MessageBoxButtons.OK, MessageBoxIcon.Error);
						return;
					}
					else
					{
						MessageBox.Show(this, res.GetString("ERR_LOGIN_OTHER")+e.Error.Message, resources.ERROR_CAPTION);
						if(!c_cb_RememberPsw.Checked)
							c_tbPassword.Text = "";
						return;
					}
				}
			}
			OutShareSettings.RememberPassword = c_cb_RememberPsw.Checked;
			// The login name saved comes from the session's user, not from the text box.
			OutShareSettings.LoginName = TSSession.CurrentSession.CurrentUser.LoginString;
			
			TSSettings.ConnectionMonitoringFrequency = OutShareSettings.ReconnectionPeriod;
			// Autodetect ("Try to reconnect") signs in again every ReconnectionPeriod minutes once the
			// connection is lost.
			TSSession.CurrentSession.ConnectionMode = connectionMode;
            
			OutShareSettings.Save();
			// Runs whether or not the remember box is checked; Connect reads the file back only
			// when RememberPassword is set.
			SetPassword();
			this.DialogResult = DialogResult.OK;
			CloseForm();
		}

		/// <summary>
		/// Set by CloseForm so that the FormClosing guard does not cancel the close.
		/// </summary>
		private bool ForceClose = false;
		private void CloseForm()
		{
			ForceClose = true;
			Close();
		}

		/// <summary>
		/// Lets the worker thread read the text boxes through Control.Invoke.
		/// </summary>
		public delegate string GetString();

		private string GetPasswordText()
		{
			return c_tbPassword.Text;
		}

		private string GetLoginText()
		{
			return c_tbLogin.Text;
		}

		public delegate void SetFocus();
		private void SetLoginFocus()
		{
			c_tbLogin.Focus();
		}
		private void SetPswFocus()
		{
			c_tbPassword.Focus();
		}

		/// <summary>
		/// Clears the password box, then fills it from synch.bin in UserDir using the same
		/// arguments that SetPassword encrypts with. A missing file returns false, and a failed
		/// decryption is swallowed and leaves the box empty.
		/// </summary>
		private bool GetPassword()
		{
			c_tbPassword.Text = "";
			string path = Path.Combine(OutShareSettings.UserDir,"synch.bin");
			if(!File.Exists(path))
				return false;
			FileStream pswFile = File.OpenRead(path);
			byte[] data = new byte[pswFile.Length];
			pswFile.Read(data, 0, (int)pswFile.Length);
			pswFile.Close();
			try
			{
				c_tbPassword.Text = RijndaelSimple.Decrypt(data,
				"bin",
				Environment.OSVersion.VersionString ,
				"SHA1",
				2 ,
				initVector,
				256 );
			}
			catch
			{}
			// True only when decryption produced a non-empty password.
			return (c_tbPassword.Text.Length > 0);
		}

		/// <summary>
		/// Encrypts the password box text into synch.bin; FileMode.Create replaces any earlier
		/// file.
		/// </summary>
		private void SetPassword()
		{
			string pwd = c_tbPassword.Text;
			byte[] bmsg = RijndaelSimple.Encrypt(pwd,
				"bin",
				Environment.OSVersion.VersionString ,
				"SHA1",
				2 ,
				initVector,
				256 );
			//save password
			string path = Path.Combine(OutShareSettings.UserDir, "synch.bin");
			FileStream pswFile = File.Open(path, FileMode.Create, FileAccess.Write);
			pswFile.Write(bmsg, 0, bmsg.Length);
			pswFile.Close();
		}

        private void LoginForm_Load(object sender, System.EventArgs e)
        {
            c_cb_RememberPsw.Checked = OutShareSettings.RememberPassword;
        }


        private void LoginForm_Shown(object sender, System.EventArgs e)
        {
            // Only ConnectFirst leaves the login box editable, so focus goes there only in that
            // case.
            if(!form.c_tbLogin.ReadOnly)
                form.c_tbLogin.Focus();
        }

        /// <summary>
        /// Any close, including Cancel or the window's close button, is refused while the worker is
        /// running, unless CloseForm set ForceClose.
        /// </summary>
        private void LoginForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if(bckgrWrk.IsBusy && !ForceClose)
            {
                e.Cancel = true;
            }
        }

        private void c_btnLogin_Click(object sender, System.EventArgs e)
        {   
            if (c_tbLogin.Text.Length == 0)
            {
                MessageBox.Show(this, resources.ERR_VALIDATION_LOGIN, resources.ERROR_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Error);
                c_tbLogin.Focus();
                return;
            }
            if (!c_tbLogin.Text.Contains("@") &&
                !c_tbLogin.Text.Contains("/") &&
                !c_tbLogin.Text.Contains("\\"))
            {
                MessageBox.Show(this, resources.ERR_VALIDATION_NOT_CORRECT, resources.ERROR_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Error);
                c_tbLogin.Focus();
                return;
            }
            if (c_tbPassword.Text.Length == 0)
            {
                MessageBox.Show(this, resources.ERR_VALIDATION_PASSWORD, resources.ERROR_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Error);
                c_tbPassword.Focus();
                return;
            }
            SetWaitCursor(true);
            bckgrWrk.RunWorkerAsync();
        }

        private Cursor normalCursor = null;
        
        private Common.Progress.ProgressEvents progressEvents; 
        /// <summary>
        /// Locks the inputs and the buttons while a login runs, so the Login button cannot start
        /// the worker a second time. The progress bar is shown and hidden under the same "Login"
        /// key and owner. DoEvents lets the UI repaint before the worker starts.
        /// </summary>
        private void SetWaitCursor(bool set)
        {
            if(set)
            {
                this.Cursor = Cursors.WaitCursor;
                c_btnLogin.Cursor = Cursors.WaitCursor;
                c_btnCancel.Enabled = false;
                c_btnLogin.Enabled = false;
                c_tbPassword.Enabled = false;
                c_link_ForgotPsw.Enabled = false;
                c_link_ForgotLogin.Enabled = false;
                c_link_Register.Enabled = false;
                c_btnRegister.Enabled = false;
                progressEvents = Common.Progress.ShowProgressBar("Login", 
                    "Connecting to TalleLix server...", true, 100 , ProgressBarStyle.Marquee, 
                    this);
                Application.DoEvents();
            }
            else
            {
                this.Cursor = normalCursor;
                c_btnLogin.Cursor = normalCursor;
                c_btnCancel.Enabled = true;
                c_btnLogin.Enabled = true;
                c_tbPassword.Enabled = true;
                c_link_ForgotPsw.Enabled = true;
                c_link_ForgotLogin.Enabled = true;
                c_link_Register.Enabled = true;
                c_btnRegister.Enabled = true;
                Common.Progress.HideProgressBar("Login", this);
            }
        }

        /// <summary>
        /// The worker is not running while this button is enabled, so the FormClosing guard lets
        /// this close through.
        /// </summary>
        private void c_btnCancel_Click(object sender, System.EventArgs e)
        {  
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void c_cb_RememberPsw_CheckedChanged(object sender, System.EventArgs e)
        {

        }

        /// <summary>
        /// Returns to the login form when the reset dialog ends with OK; any other result cancels
        /// the login dialog as well.
        /// </summary>
        private void c_link_ForgotPsw_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            this.Hide();
			ForgetPswForm pscform = new ForgetPswForm(this, isKnownUser); 
            if(pscform.ShowDialog(this) == DialogResult.OK)
			{
				this.Show();
			}
			else
			{
				DialogResult = DialogResult.Cancel;
				Close();
			}

        }

        /// <summary>
        /// The login form comes back whatever the recovery dialog returns.
        /// </summary>
        private void c_link_ForgotLogin_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            this.Hide();
            ForgetLoginForm loginform = new ForgetLoginForm(); 
            loginform.ShowDialog(this);
            this.Show();
        }

        /// <summary>
        /// The link and the Sign up button open the same page.
        /// </summary>
        private void c_link_Register_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
			StaticFunctions.OpenURL(signUpURL);
        }

        private void c_btnHelp_Click(object sender, System.EventArgs e)
        {
            OutShareHelp.ShowHelp(this, @"TalleLix_Synchronizer/How_to_log_on_to_TalleLix_Synchronizer.htm");	
        }



        /// <summary>
        /// Same action as c_link_Register.
        /// </summary>
        private void c_btnRegister_Click(object sender, System.EventArgs e)
        {
			StaticFunctions.OpenURL(signUpURL);
        }

        #endregion
    }
}
