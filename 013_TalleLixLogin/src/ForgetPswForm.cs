/*
 * A password-recovery dialog that works as a small wizard, with the caption of the OK button
 * serving as its state. "Send" runs a background worker that asks ACModule to mail the password
 * and then shows the returned name and e-mail address. Either "click here" link instead fetches
 * the secret question and moves to "Continue", which shows the new-password panel under "Update".
 * "Update" checks the confirmation and runs a second worker that calls ACModule.UpdatePassword.
 * Panels are shown or hidden inside a flow layout, so the later ones shift up, and FormClosing
 * refuses to close while a worker runs unless ForceClose is set.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using TeamServer.Interfaces;
using AccessControl;
using TalleLix.Common;

namespace TalleLix.Login
{
	/// <summary>
	/// Modal form; its DialogResult (OK from "Log In", from the expand link or after a successful
	/// reset) tells the caller how the dialog ended.
	/// </summary>
	public class ForgetPswForm : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label c_lblGreeting2;
		private System.Windows.Forms.Label c_lblNote;
		private System.Windows.Forms.Button c_btn_OK;
		private System.Windows.Forms.Button c_btn_Help;
		private System.Windows.Forms.Panel c_panelButtons;
		private System.Windows.Forms.Label c_lblGreeting1;
		private System.Windows.Forms.Label c_lblSendExplanation;
		private System.Windows.Forms.Button button2;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Panel c_panelDetails;
		private System.Windows.Forms.TextBox c_tb_Answer;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.TextBox c_tb_Question;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Panel c_panelSecreteQ;
		private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
		private System.Windows.Forms.LinkLabel c_ll_Expand;
		private System.Windows.Forms.Panel c_pnelResetPsw;
		private System.Windows.Forms.TextBox c_tbConfirm;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox c_tbPassword;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox c_tbLogin;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Panel c_panelLogin;
		private System.Windows.Forms.Panel c_panelExpanation;
		private System.Windows.Forms.LinkLabel linkLabel1;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.LinkLabel linkLabel2;
		private System.Windows.Forms.Label label7;
		/// <summary>
		/// Worker for the "Send" step; its handlers are attached in InitializeBackgoundWorker, not
		/// in the designer code.
		/// </summary>
		private System.ComponentModel.BackgroundWorker bckgrWrk;
		/// <summary>
		/// Worker for the "Update" step, which changes the password using the secret answer.
		/// </summary>
		private System.ComponentModel.BackgroundWorker bckgrWrkResetPsw;
		/// <summary>
		/// Holds the value returned by Progress.ShowProgressBar while a worker runs.
		/// </summary>
		private Progress.ProgressEvents progressEvents;

		/// <summary>
		/// Lets FormClosing close the form even while a worker reports busy; it is set after each
		/// worker completes successfully.
		/// </summary>
		bool ForceClose;

		/// <summary>
		/// True when the login is already known, so the login box is prefilled and read-only; the
		/// constructor overwrites this default.
		/// </summary>
		private bool isKnownUser = true;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Designer layout: flowLayoutPanel1 stacks the login, explanation, details, expand link,
		/// secret-question, reset and button panels in that order, and the reset panel starts
		/// hidden.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager formResources = new System.ComponentModel.ComponentResourceManager(typeof(ForgetPswForm));
			this.c_lblGreeting2 = new System.Windows.Forms.Label();
			this.c_lblNote = new System.Windows.Forms.Label();
			this.c_btn_OK = new System.Windows.Forms.Button();
			this.c_btn_Help = new System.Windows.Forms.Button();
			this.c_panelButtons = new System.Windows.Forms.Panel();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.button2 = new System.Windows.Forms.Button();
			this.c_lblGreeting1 = new System.Windows.Forms.Label();
			this.c_lblSendExplanation = new System.Windows.Forms.Label();
			this.c_panelDetails = new System.Windows.Forms.Panel();
			this.linkLabel2 = new System.Windows.Forms.LinkLabel();
			this.label7 = new System.Windows.Forms.Label();
			this.c_tb_Answer = new System.Windows.Forms.TextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.c_tb_Question = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.c_panelSecreteQ = new System.Windows.Forms.Panel();
			this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
			this.c_panelLogin = new System.Windows.Forms.Panel();
			this.c_tbLogin = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.c_panelExpanation = new System.Windows.Forms.Panel();
			this.linkLabel1 = new System.Windows.Forms.LinkLabel();
			this.label9 = new System.Windows.Forms.Label();
			this.c_ll_Expand = new System.Windows.Forms.LinkLabel();
			this.c_pnelResetPsw = new System.Windows.Forms.Panel();
			this.c_tbConfirm = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.c_tbPassword = new System.Windows.Forms.TextBox();
			this.label6 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.bckgrWrk = new System.ComponentModel.BackgroundWorker();
			this.bckgrWrkResetPsw = new System.ComponentModel.BackgroundWorker();
			this.c_panelButtons.SuspendLayout();
			this.c_panelDetails.SuspendLayout();
			this.c_panelSecreteQ.SuspendLayout();
			this.flowLayoutPanel1.SuspendLayout();
			this.c_panelLogin.SuspendLayout();
			this.c_panelExpanation.SuspendLayout();
			this.c_pnelResetPsw.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// c_lblGreeting2
			// 
			this.c_lblGreeting2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.c_lblGreeting2.Location = new System.Drawing.Point(3, 26);
			this.c_lblGreeting2.Name = "c_lblGreeting2";
			this.c_lblGreeting2.Size = new System.Drawing.Size(321, 31);
			this.c_lblGreeting2.TabIndex = 1;
			this.c_lblGreeting2.Text = "Your password has been sent to your e-mail address: {0}\r\n";
			// 
			// c_lblNote
			// 
			this.c_lblNote.Location = new System.Drawing.Point(23, 0);
			this.c_lblNote.Name = "c_lblNote";
			this.c_lblNote.Size = new System.Drawing.Size(296, 45);
			this.c_lblNote.TabIndex = 4;
			this.c_lblNote.Text = "If you do not have an access to your e-mail, enter your answer to the secret question and click “Continue” to proceed to updating your password.";
			// 
			// c_btn_OK
			// 
			this.c_btn_OK.Location = new System.Drawing.Point(167, 7);
			this.c_btn_OK.Name = "c_btn_OK";
			this.c_btn_OK.Size = new System.Drawing.Size(75, 23);
			this.c_btn_OK.TabIndex = 5;
			this.c_btn_OK.Text = "Continue";
			this.c_btn_OK.Click += new System.EventHandler(this.c_btn_OK_Click);
			// 
			// c_btn_Help
			// 
			this.c_btn_Help.Location = new System.Drawing.Point(0, 7);
			this.c_btn_Help.Name = "c_btn_Help";
			this.c_btn_Help.Size = new System.Drawing.Size(75, 23);
			this.c_btn_Help.TabIndex = 6;
			this.c_btn_Help.Text = "Help";
			this.c_btn_Help.Click += new System.EventHandler(this.c_btn_Help_Click);
			// 
			// c_panelButtons
			// 
			this.c_panelButtons.Controls.Add(this.groupBox2);
			this.c_panelButtons.Controls.Add(this.button2);
			this.c_panelButtons.Controls.Add(this.c_btn_OK);
			this.c_panelButtons.Controls.Add(this.c_btn_Help);
			this.c_panelButtons.Location = new System.Drawing.Point(3, 437);
			this.c_panelButtons.Name = "c_panelButtons";
			this.c_panelButtons.Size = new System.Drawing.Size(322, 34);
			this.c_panelButtons.TabIndex = 7;
			// 
			// groupBox2
			// 
			this.groupBox2.Location = new System.Drawing.Point(-2, 1);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(325, 5);
			this.groupBox2.TabIndex = 8;
			this.groupBox2.TabStop = false;
			// 
			// button2
			// 
			this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.button2.Location = new System.Drawing.Point(248, 7);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(75, 23);
			this.button2.TabIndex = 7;
			this.button2.Text = "Cancel";
			// 
			// c_lblGreeting1
			// 
			this.c_lblGreeting1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.c_lblGreeting1.Location = new System.Drawing.Point(2, 0);
			this.c_lblGreeting1.Name = "c_lblGreeting1";
			this.c_lblGreeting1.Size = new System.Drawing.Size(316, 17);
			this.c_lblGreeting1.TabIndex = 0;
			this.c_lblGreeting1.Text = "Hello, {0}";
			// 
			// c_lblSendExplanation
			// 
			this.c_lblSendExplanation.Location = new System.Drawing.Point(20, 2);
			this.c_lblSendExplanation.Name = "c_lblSendExplanation";
			this.c_lblSendExplanation.Size = new System.Drawing.Size(307, 39);
			this.c_lblSendExplanation.TabIndex = 12;
			this.c_lblSendExplanation.Tag = "";
			this.c_lblSendExplanation.Text = "On clicking the \"Send\" button, your password will be sent to your registered e-mail.";
			// 
			// c_panelDetails
			// 
			this.c_panelDetails.Controls.Add(this.linkLabel2);
			this.c_panelDetails.Controls.Add(this.label7);
			this.c_panelDetails.Controls.Add(this.c_lblGreeting2);
			this.c_panelDetails.Controls.Add(this.c_lblGreeting1);
			this.c_panelDetails.Location = new System.Drawing.Point(3, 106);
			this.c_panelDetails.Name = "c_panelDetails";
			this.c_panelDetails.Size = new System.Drawing.Size(327, 100);
			this.c_panelDetails.TabIndex = 13;
			// 
			// linkLabel2
			// 
			this.linkLabel2.AutoSize = true;
			this.linkLabel2.Location = new System.Drawing.Point(230, 72);
			this.linkLabel2.Name = "linkLabel2";
			this.linkLabel2.Size = new System.Drawing.Size(53, 13);
			this.linkLabel2.TabIndex = 15;
			this.linkLabel2.TabStop = true;
			this.linkLabel2.Text = "click here";
			this.linkLabel2.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(19, 72);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(299, 17);
			this.label7.TabIndex = 14;
			this.label7.Text = "If you do not have an access to your e-mail,";
			// 
			// c_tb_Answer
			// 
			this.c_tb_Answer.Location = new System.Drawing.Point(90, 74);
			this.c_tb_Answer.Name = "c_tb_Answer";
			this.c_tb_Answer.Size = new System.Drawing.Size(234, 20);
			this.c_tb_Answer.TabIndex = 9;
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(-1, 77);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(45, 13);
			this.label5.TabIndex = 8;
			this.label5.Text = "Answer:";
			// 
			// c_tb_Question
			// 
			this.c_tb_Question.Location = new System.Drawing.Point(90, 48);
			this.c_tb_Question.Name = "c_tb_Question";
			this.c_tb_Question.ReadOnly = true;
			this.c_tb_Question.Size = new System.Drawing.Size(235, 20);
			this.c_tb_Question.TabIndex = 7;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(0, 51);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(84, 13);
			this.label3.TabIndex = 6;
			this.label3.Text = "Secret question:";
			// 
			// groupBox1
			// 
			this.groupBox1.Location = new System.Drawing.Point(1, 39);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(322, 5);
			this.groupBox1.TabIndex = 5;
			this.groupBox1.TabStop = false;
			// 
			// c_panelSecreteQ
			// 
			this.c_panelSecreteQ.Controls.Add(this.groupBox1);
			this.c_panelSecreteQ.Controls.Add(this.c_tb_Answer);
			this.c_panelSecreteQ.Controls.Add(this.c_lblNote);
			this.c_panelSecreteQ.Controls.Add(this.label5);
			this.c_panelSecreteQ.Controls.Add(this.c_tb_Question);
			this.c_panelSecreteQ.Controls.Add(this.label3);
			this.c_panelSecreteQ.Location = new System.Drawing.Point(3, 225);
			this.c_panelSecreteQ.Name = "c_panelSecreteQ";
			this.c_panelSecreteQ.Size = new System.Drawing.Size(327, 100);
			this.c_panelSecreteQ.TabIndex = 14;
			// 
			// flowLayoutPanel1
			// 
			this.flowLayoutPanel1.Controls.Add(this.c_panelLogin);
			this.flowLayoutPanel1.Controls.Add(this.c_panelExpanation);
			this.flowLayoutPanel1.Controls.Add(this.c_panelDetails);
			this.flowLayoutPanel1.Controls.Add(this.c_ll_Expand);
			this.flowLayoutPanel1.Controls.Add(this.c_panelSecreteQ);
			this.flowLayoutPanel1.Controls.Add(this.c_pnelResetPsw);
			this.flowLayoutPanel1.Controls.Add(this.c_panelButtons);
			this.flowLayoutPanel1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.flowLayoutPanel1.Location = new System.Drawing.Point(8, 57);
			this.flowLayoutPanel1.Name = "flowLayoutPanel1";
			this.flowLayoutPanel1.Size = new System.Drawing.Size(330, 453);
			this.flowLayoutPanel1.TabIndex = 15;
			// 
			// c_panelLogin
			// 
			this.c_panelLogin.Controls.Add(this.c_tbLogin);
			this.c_panelLogin.Controls.Add(this.label2);
			this.c_panelLogin.Location = new System.Drawing.Point(3, 3);
			this.c_panelLogin.Name = "c_panelLogin";
			this.c_panelLogin.Size = new System.Drawing.Size(327, 29);
			this.c_panelLogin.TabIndex = 16;
			// 
			// c_tbLogin
			// 
			this.c_tbLogin.Location = new System.Drawing.Point(38, 3);
			this.c_tbLogin.Name = "c_tbLogin";
			this.c_tbLogin.ReadOnly = true;
			this.c_tbLogin.Size = new System.Drawing.Size(289, 20);
			this.c_tbLogin.TabIndex = 11;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(2, 6);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(36, 13);
			this.label2.TabIndex = 10;
			this.label2.Text = "Login:";
			// 
			// c_panelExpanation
			// 
			this.c_panelExpanation.Controls.Add(this.linkLabel1);
			this.c_panelExpanation.Controls.Add(this.label9);
			this.c_panelExpanation.Controls.Add(this.c_lblSendExplanation);
			this.c_panelExpanation.Location = new System.Drawing.Point(3, 38);
			this.c_panelExpanation.Name = "c_panelExpanation";
			this.c_panelExpanation.Size = new System.Drawing.Size(327, 62);
			this.c_panelExpanation.TabIndex = 17;
			// 
			// linkLabel1
			// 
			this.linkLabel1.AutoSize = true;
			this.linkLabel1.Location = new System.Drawing.Point(230, 41);
			this.linkLabel1.Name = "linkLabel1";
			this.linkLabel1.Size = new System.Drawing.Size(53, 13);
			this.linkLabel1.TabIndex = 14;
			this.linkLabel1.TabStop = true;
			this.linkLabel1.Text = "click here";
			this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(20, 41);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(299, 17);
			this.label9.TabIndex = 13;
			this.label9.Text = "If you do not have an access to your e-mail,";
			// 
			// c_ll_Expand
			// 
			this.c_ll_Expand.AutoSize = true;
			this.c_ll_Expand.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.c_ll_Expand.Location = new System.Drawing.Point(3, 209);
			this.c_ll_Expand.Name = "c_ll_Expand";
			this.c_ll_Expand.Size = new System.Drawing.Size(110, 13);
			this.c_ll_Expand.TabIndex = 3;
			this.c_ll_Expand.TabStop = true;
			this.c_ll_Expand.Text = "Click here to login";
			this.c_ll_Expand.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.c_ll_Expand_LinkClicked);
			// 
			// c_pnelResetPsw
			// 
			this.c_pnelResetPsw.Controls.Add(this.c_tbConfirm);
			this.c_pnelResetPsw.Controls.Add(this.label4);
			this.c_pnelResetPsw.Controls.Add(this.c_tbPassword);
			this.c_pnelResetPsw.Controls.Add(this.label6);
			this.c_pnelResetPsw.Controls.Add(this.label1);
			this.c_pnelResetPsw.Location = new System.Drawing.Point(3, 331);
			this.c_pnelResetPsw.Name = "c_pnelResetPsw";
			this.c_pnelResetPsw.Size = new System.Drawing.Size(327, 100);
			this.c_pnelResetPsw.TabIndex = 15;
			this.c_pnelResetPsw.Visible = false;
			// 
			// c_tbConfirm
			// 
			this.c_tbConfirm.Location = new System.Drawing.Point(102, 68);
			this.c_tbConfirm.Name = "c_tbConfirm";
			this.c_tbConfirm.PasswordChar = '*';
			this.c_tbConfirm.Size = new System.Drawing.Size(225, 20);
			this.c_tbConfirm.TabIndex = 13;
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(2, 71);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(93, 13);
			this.label4.TabIndex = 12;
			this.label4.Text = "Confirm password:";
			// 
			// c_tbPassword
			// 
			this.c_tbPassword.Location = new System.Drawing.Point(102, 42);
			this.c_tbPassword.Name = "c_tbPassword";
			this.c_tbPassword.PasswordChar = '*';
			this.c_tbPassword.Size = new System.Drawing.Size(225, 20);
			this.c_tbPassword.TabIndex = 11;
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(2, 45);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(80, 13);
			this.label6.TabIndex = 10;
			this.label6.Text = "New password:";
			this.label6.Click += new System.EventHandler(this.label6_Click);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(2, 2);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(316, 43);
			this.label1.TabIndex = 0;
			this.label1.Text = "Enter your new password and click \"Update\" to reset the current password.";
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = ((System.Drawing.Image)(formResources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(-3, -2);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(349, 55);
			this.pictureBox1.TabIndex = 16;
			this.pictureBox1.TabStop = false;
			// 
			// ForgetPswForm
			// 
			this.AcceptButton = this.c_btn_OK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.button2;
			this.ClientSize = new System.Drawing.Size(345, 493);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.flowLayoutPanel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(formResources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ForgetPswForm";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "TalleLix Synchornizer - Password Reminder";
			this.TopMost = true;
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ForgetPswForm_FormClosing);
			this.Load += new System.EventHandler(this.ForgetPswForm_Load);
			this.c_panelButtons.ResumeLayout(false);
			this.c_panelDetails.ResumeLayout(false);
			this.c_panelDetails.PerformLayout();
			this.c_panelSecreteQ.ResumeLayout(false);
			this.c_panelSecreteQ.PerformLayout();
			this.flowLayoutPanel1.ResumeLayout(false);
			this.flowLayoutPanel1.PerformLayout();
			this.c_panelLogin.ResumeLayout(false);
			this.c_panelLogin.PerformLayout();
			this.c_panelExpanation.ResumeLayout(false);
			this.c_panelExpanation.PerformLayout();
			this.c_pnelResetPsw.ResumeLayout(false);
			this.c_pnelResetPsw.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion
		
		/// <summary>
		/// isKnown picks between a prefilled login and one the user types in.
		/// </summary>
		public ForgetPswForm(System.Windows.Forms.Form parent, bool isKnown)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			
            // Must come after InitializeComponent, because the two BackgroundWorker instances are
            // created there.
            InitializeBackgoundWorker();
            isKnownUser = isKnown;
            Text = resources.SUCCESS_CAPTION + " Send Password";
		}

        private void DoLayout() 
        {
            // Keeps the current width and sets the form height to 247 after each change of visible
            // panels.
            Size = new Size(Size.Width, 247);
        }
        
		private void ForgetPswForm_Load(object sender, System.EventArgs e)
		{
			try
            {
                // A known user gets the stored login name in a flat read-only box; an unknown user
                // gets an editable 3D box to type into.
                if (isKnownUser)
                {
                    c_tbLogin.ReadOnly = true;
                    c_tbLogin.BorderStyle = BorderStyle.FixedSingle;
                    c_tbLogin.Text = OutShareSettings.LoginName;
                } else {
                    c_tbLogin.ReadOnly = false;
                    c_tbLogin.BorderStyle = BorderStyle.Fixed3D;
                }

                // Starts on the first step: login and explanation are visible, and the OK button
                // reads "Send".
                c_panelDetails.Hide();
                c_panelSecreteQ.Hide();
                Size = new Size(Size.Width, this.flowLayoutPanel1.Location.Y + this.flowLayoutPanel1.Size.Height);
                this.c_btn_OK.Text = "Send";

                DoLayout();
                CenterToParent();
            }
            catch (Exception )
            {
            }
		}

        private void button1_Click(object sender, System.EventArgs e)
        {
        }

        private void c_btn_Help_Click(object sender, System.EventArgs e)
        {
            // Opens the help topic for forgotten passwords, with this form as owner.
            OutShareHelp.ShowHelp(this, "Set_User_Account_Wizard/Forgot_your_password.htm");

        }

        #region Handling password reset

        /// <summary>
        /// Connects the DoWork and RunWorkerCompleted handlers of both workers once, at
        /// construction.
        /// </summary>
        void InitializeBackgoundWorker()
        {
            bckgrWrk.DoWork += new DoWorkEventHandler(bckgrWrk_DoWork);
            bckgrWrk.RunWorkerCompleted +=new RunWorkerCompletedEventHandler(bckgrWrk_RunWorkerCompleted);

            bckgrWrkResetPsw.DoWork +=new DoWorkEventHandler(bckgrWrkResetPsw_DoWork);
            bckgrWrkResetPsw.RunWorkerCompleted +=new RunWorkerCompletedEventHandler(bckgrWrkResetPsw_RunWorkerCompleted);
        }

        /// <summary>
        /// Runs on a worker thread: it reads the new password, login and answer, checks the length
        /// and asks the server to update. Any exception reaches the completion handler as e.Error.
        /// </summary>
        private void bckgrWrkResetPsw_DoWork(object sender, DoWorkEventArgs e)
        {
            string NewPassword = "";
            string login = "";
            string answer = "";
            // Controls belong to the UI thread, so from the worker the three texts are read
            // through Invoke on c_tbPassword, a control owned by that thread. The else branch
            // reads them directly.
            if (c_tbPassword.InvokeRequired)
            {
                NewPassword = (string)c_tbPassword.Invoke(new GetString(GetPswText));
                login = (string)c_tbPassword.Invoke(new GetString(GetLoginText));
                answer = (string)c_tbPassword.Invoke(new GetString(GetAnswerText));
            }
            else
            {
                NewPassword = c_tbPassword.Text;
                login = c_tbLogin.Text;
                answer = c_tb_Answer.Text; 
            }

            try 
            {
                // Accepted lengths are 5 to 15 characters inclusive. Example: "abcd" (4) fails
                // here, and a 16-character password fails at the next check.
                if (NewPassword.Length < 5)
                {
                    throw new Exception(string.Format(resources.FPF_PASWORDISTOOSMALL, 5));
                }

                if (NewPassword.Length > 15)
                {
                    throw new Exception(string.Format(resources.FPF_PASWORDISTOOBIG, 15));
                }

                // A false return is turned into an exception whose message is exactly
                // FPF_WRONGSECRETEANSWER; the completion handler compares by that text to
                // recognize a wrong answer.
                if (!(ACModule.UpdatePassword(login, NewPassword, answer)))
                {
                    throw new Exception(resources.FPF_WRONGSECRETEANSWER);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Runs on the UI thread after the reset attempt and re-enables the buttons before showing
        /// any message.
        /// </summary>
        private void bckgrWrkResetPsw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            SetWaitCursor(false, "");

            if (e.Error != null)
            {
                MessageBox.Show(this,resources.FPF_PASSWORDUPDATEERROR+e.Error.Message,
                    resources.SUCCESS_CAPTION,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error );
                // Only a wrong secret answer sends the user back: both password boxes are cleared
                // and the secret-question panel is shown again under "Continue". Length errors
                // leave the reset panel in place.
                if (e.Error.Message.Equals(resources.FPF_WRONGSECRETEANSWER))
                {
                    c_tbConfirm.Text = c_tbPassword.Text = "";
                    c_pnelResetPsw.Hide();
                    c_panelDetails.Hide();
                    c_panelLogin.Hide();
                    this.c_panelSecreteQ.Show();
                    c_btn_OK.Text = "Continue";
                }
                return;
            }

            MessageBox.Show(this,resources.FPF_PASSWORDUPDATED, resources.SUCCESS_CAPTION);

            // ForceClose is set first so FormClosing cannot cancel; setting DialogResult to OK
            // then closes the modal dialog.
            ForceClose = true;
            DialogResult = DialogResult.OK;
        }

        #endregion

        #region AsyncWorker

        /// <summary>
        /// Delegate used with Control.Invoke to fetch a text box value from the UI thread.
        /// </summary>
        public delegate string GetString();
        public delegate void SetFocus();

        private string GetPswText()
        {
            return this.c_tbPassword.Text;
        }

        private string GetLoginText()
        {
            return this.c_tbLogin.Text;
        }

        private string GetAnswerText()
        {
            return this.c_tb_Answer.Text;
        }

        private void SetLoginFocus()
        {
            this.c_tbLogin.Focus();
        }

        /// <summary>
        /// Runs on a worker thread and asks ACModule.SendPassword to mail the password for the
        /// login. The string array it returns is passed on through e.Result.
        /// </summary>
        private void bckgrWrk_DoWork(object sender, DoWorkEventArgs e)
        {
            string login = "";
            if (c_tbPassword.InvokeRequired)
            {
                login = (string)c_tbPassword.Invoke(new GetString(GetLoginText));
            }
            else
            {
                login = c_tbLogin.Text;
            }

            try
            {
                string[] Result = null;
                try
                {
                    // e.Result is read by bckgrWrk_RunWorkerCompleted, which casts it back to
                    // string[].
                    Result = ACModule.SendPassword(login);
                    e.Result = Result;
                }
                catch (ArgumentException ex)
                {
                    throw ex;
                }
                catch (NotUniqueAuthorizationException ex)
                {
                    throw ex;
                }
                catch (AuthorizationException ex)
                {
                    throw ex;
                }
                catch (ConnectionException ex)
                {
                    throw ex;
                }
                catch (Exception ex)
                {
                    throw ex;
                }

                // A null result is turned into an exception with the exact message "Data is null";
                // the completion handler matches that text to show a message without the detail.
                if (Result == null)
                {
                    throw new Exception("Data is null");
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Maps the Send outcome to a message on the UI thread. On success it switches to the
        /// details panel with the greeting texts filled in.
        /// </summary>
        private void bckgrWrk_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            SetWaitCursor(false, "");

            if (e.Error != null)
            {
                // Exception types are tested in this order and the first match wins, so each known
                // failure gets its own resource message.
                if (e.Error as ArgumentException != null)
                {
                    MessageBox.Show(this,resources.FPF_BAD_ARGUMENT,
                        resources.ERROR_CAPTION,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Hand );
                    return;
                }
                if (e.Error as NotUniqueAuthorizationException != null)
                {
                    MessageBox.Show(this,resources.FAILED_NOTUNIQUELOGIN,
                        resources.ERROR_CAPTION,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Exclamation );
                    return;
                }
                if (e.Error as AuthorizationException != null)
                {
                    MessageBox.Show(this,resources.FAILED_WRONGLOGIN,
                        resources.ERROR_CAPTION,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Hand );
                    return;
                }
                if (e.Error as ConnectionException != null)
                {
                    MessageBox.Show(this,resources.ERR_LOGIN_SOCKET,
                        resources.ERROR_CAPTION,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Hand );
                    return;
                }

                if (e.Error.Message != "Data is null")
                {
                    MessageBox.Show(this, "Unable to send email - " + e.Error.Message,
                        resources.ERROR_CAPTION,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Hand );
                }
                else
                {
                    MessageBox.Show(this, "Unable to send email",
                        resources.ERROR_CAPTION,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Hand );
                }
                // Every failure leaves the dialog open on the Send step so the user can retry or
                // cancel.
                DialogResult = DialogResult.None;
                return;
            }
            // Index 0 fills the "Hello, {0}" template and index 1 the e-mail template, so the
            // array needs at least two elements. A null e-mail replaces both greetings with an
            // apology text.
            string[] data= (string[])e.Result;
            c_panelLogin.Hide();
            c_panelDetails.Show();
            c_lblGreeting1.Text = string.Format(c_lblGreeting1.Text, data[0]);
            if (data[1] != null)
            {
                c_lblGreeting2.Text = string.Format(c_lblGreeting2.Text, data[1]);
            }
            else
            {
                c_lblGreeting1.Text = "Sorry,";
                c_lblGreeting2.Text = "Unable to send email - your user account does not contain active email address";
            }

            c_panelExpanation.Hide();
            // From here the OK button reads "Log In", which closes the dialog with OK on the next
            // click.
            c_btn_OK.Text = "Log In";

            MessageBox.Show(this, resources.FPF_PASSWORSENT, resources.SUCCESS_CAPTION);
            DoLayout();
            ForceClose = true;
            DialogResult = DialogResult.None;
        }
        #endregion

        #region Wait cursor

        
        /// <summary>
        /// set=true shows the wait cursor and a marquee progress bar and disables OK and Cancel, so
        /// no second RunWorkerAsync can start while a worker is busy. set=false undoes all of this.
        /// Application.DoEvents lets the progress bar paint before the worker starts.
        /// </summary>
        void SetWaitCursor( bool set, string text )
        {
            if (set)
            {
                Cursor = Cursors.WaitCursor;
                c_btn_OK.Enabled = false;
                button2.Enabled = false;
                progressEvents = Progress.ShowProgressBar("ForgetLogin", text, true, 100, ProgressBarStyle.Marquee, this);
                Application.DoEvents();
            }
            else
            {
                Cursor = Cursors.Default;
                c_btn_OK.Enabled = true;
                button2.Enabled = true;
                Progress.HideProgressBar("ForgetLogin", this);

            }
        }

 
        /// <summary>
        /// Branches on the current caption of the OK button; each branch moves the wizard one step
        /// or starts a worker. An empty login is rejected first, whatever the step.
        /// </summary>
        private void c_btn_OK_Click(object sender, System.EventArgs e)
        {
         
             if (c_tbLogin.Text.Length==0)
             {
                 MessageBox.Show(resources.ERR_VALIDATION_LOGIN, resources.ERROR_CAPTION);
                 c_tbLogin.Focus();
                 DialogResult = DialogResult.None;
                 return;
             }
            // "Send" starts the mail worker; its completion handler moves the wizard on.
            if (c_btn_OK.Text == "Send")
            {
                // The dialog stays open while the worker runs.
                DialogResult = DialogResult.None;
                SetWaitCursor(true, "Sending password...");
                bckgrWrk.RunWorkerAsync();
            } else {
                if (c_btn_OK.Text == "Log In")
                {
                    DialogResult = DialogResult.OK;
                    Close();
                } else {
                    // "Continue" only swaps panels so the new password can be entered; the answer
                    // is checked on the server during "Update".
                    if (c_btn_OK.Text == "Continue")
                    {
                        this.c_pnelResetPsw.Show();
                        this.c_panelDetails.Hide();
                        this.c_panelSecreteQ.Hide();
                        this.c_panelLogin.Hide();
                        c_btn_OK.Text = "Update";
                        DoLayout();
                        this.DialogResult = DialogResult.None;
                    }
                    else
                    {
                        if (c_btn_OK.Text == "Update")
                        {
                            DialogResult = DialogResult.None;
                            // A mismatch clears both boxes and returns without starting the
                            // worker. Example: "secret1" against "secret2" is rejected here before
                            // any length check.
                            if (c_tbConfirm.Text != c_tbPassword.Text)
                            {
                                MessageBox.Show(this,resources.FPF_NOTCONFIRMEDPASSWORD,
                                    resources.SUCCESS_CAPTION,
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Hand );
                                c_tbConfirm.Text = "";
                                c_tbPassword.Text = "";
                                c_tbPassword.Focus();
                                return;
                            }

                            SetWaitCursor(true, "Resetting password...");

                            this.bckgrWrkResetPsw.RunWorkerAsync();
                        }
                    }

                }
            }
        }
        #endregion

        /// <summary>
        /// Closes the dialog with OK so the caller can go back to logging in.
        /// </summary>
        private void c_ll_Expand_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Shared by both "click here" links. It fetches the secret question on the UI thread, so
        /// the form waits during the call, shown by the wait cursor.
        /// </summary>
        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            this.SuspendLayout();
            this.Cursor = Cursors.WaitCursor;
               try
                {

                    // An empty login is raised as AuthorizationException, so it shows the same
                    // wrong-login message as an unknown account.
                    if (this.c_tbLogin.Text.Length==0)
                    {
                        throw new AuthorizationException();
                    }
                    c_tb_Question.Text = ACModule.GetSecretQuestion(c_tbLogin.Text);                    
                }
                catch (NotUniqueAuthorizationException )
                {
                    MessageBox.Show(this,resources.FAILED_NOTUNIQUELOGIN,
                        resources.ERROR_CAPTION,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Warning );
                    this.Cursor = Cursors.Arrow;
                    return;
                }
                catch (AuthorizationException )
                {
                    MessageBox.Show(this,resources.FAILED_WRONGLOGIN,
                        resources.ERROR_CAPTION,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Hand );
                    this.Cursor = Cursors.Arrow;
                    return;
                }
                catch (ConnectionException )
                {
                    MessageBox.Show(this,resources.ERR_LOGIN_SOCKET,
                        resources.ERROR_CAPTION,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Hand );
                    this.Cursor = Cursors.Arrow;
                    return; 

                }
                catch (Exception ex)
                {
                    MessageBox.Show(this,resources.ERR_LOGIN_OTHER + ex.Message,
                        resources.ERROR_CAPTION,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Hand );
                    this.Cursor = Cursors.Arrow;
                    return;

                }


                // Restores the first-step panels, then moves to the secret-question step only if a
                // question came back.
                this.c_panelDetails.Hide();
                this.c_ll_Expand.Show();
                this.c_panelLogin.Show();
                this.c_panelExpanation.Show();

                if (c_tb_Question.Text != null && c_tb_Question.Text.Length>0)
                {
                    this.c_btn_OK.Text = "Continue";
                    this.c_panelDetails.Hide();
                    this.c_panelLogin.Hide();
                    this.c_panelExpanation.Hide();
                    this.c_panelSecreteQ.Show();
                }
                else
                {
                    // With no question on the account, the explanation shows
                    // ERR_RESETPSW_UNAVAILABLE and the link and its label are hidden.
                    c_lblSendExplanation.Text = resources.ResourceManager.GetString("ERR_RESETPSW_UNAVAILABLE");
                    label9.Hide();
                    linkLabel1.Hide();
                    c_btn_OK.Text = "Login";
                }

                DoLayout();
                ResumeLayout();

            this.Cursor = Cursors.Arrow;
        }


        private void label6_Click(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// While either worker is busy, closing (including through Cancel) is refused unless
        /// ForceClose has been set.
        /// </summary>
        private void ForgetPswForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (bckgrWrk.IsBusy || bckgrWrkResetPsw.IsBusy)
            {
                if (!ForceClose)
                    e.Cancel=true;
            }
        }

       
	}
}
