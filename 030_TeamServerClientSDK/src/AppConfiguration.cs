/*
 * A modal dialog that edits the server connection settings and the update-notification preference.
 * On load it reads the DbProvider setting to decide whether the server address may be edited. It
 * then loads the connection Configuration, keeps its http and tcp channels in fields, and adds a
 * default channel for either one that is missing. The radio-button handlers and the port box's
 * Leave handler keep conPort in step with the selected channel's Port. OK writes the choices back
 * into that Configuration and into Updater.NotificationType, then saves and closes; Cancel closes
 * without saving.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using TeamServer.Configuration;
using TeamServer.Client.Updates;

namespace TeamServer.Client.SDK
{
	/// <summary>
	/// Application SDK settings configuration dialog
	/// </summary>
	internal class AppConfiguration : System.Windows.Forms.Form
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.RadioButton conTCP;
		private System.Windows.Forms.RadioButton conHTTP;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox conPort;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.RadioButton upAlways;
		private System.Windows.Forms.RadioButton upNotify;
		private System.Windows.Forms.RadioButton upNever;

		/// <summary>
		///	Client configuration entity
		/// </summary>
		Configuration	connCfg;

		/// <summary>
		/// True when no DbProvider setting exists; only then can the user edit the server address
		/// and have it saved.
		/// </summary>
		bool			isOnlineApp;

		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.TextBox conIPAddress;
		private System.Windows.Forms.Button button1;

		/// <summary>
		/// HTTP Channel
		/// </summary>
		Configuration.Channel	httpChannel	 = null;
		/// <summary>
		/// TCP channel
		/// </summary>
		Configuration.Channel	tcpChannel	 = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )			{
				if(components != null) 				{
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
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.conTCP = new System.Windows.Forms.RadioButton();
            this.conHTTP = new System.Windows.Forms.RadioButton();
            this.label3 = new System.Windows.Forms.Label();
            this.conPort = new System.Windows.Forms.TextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.conIPAddress = new System.Windows.Forms.TextBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.upNever = new System.Windows.Forms.RadioButton();
            this.upNotify = new System.Windows.Forms.RadioButton();
            this.upAlways = new System.Windows.Forms.RadioButton();
            this.btnCancel = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(14, 23);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(114, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "braveBex Server Address ";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(14, 73);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(85, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Connect Protocol";
            this.label2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // conTCP
            // 
            this.conTCP.AutoSize = true;
            this.conTCP.Location = new System.Drawing.Point(154, 71);
            this.conTCP.Name = "conTCP";
            this.conTCP.Size = new System.Drawing.Size(42, 17);
            this.conTCP.TabIndex = 3;
            this.conTCP.Text = "TCP";
            this.conTCP.CheckedChanged += new System.EventHandler(this.conTCP_CheckedChanged);
            // 
            // conHTTP
            // 
            this.conHTTP.AutoSize = true;
            this.conHTTP.Location = new System.Drawing.Point(211, 71);
            this.conHTTP.Name = "conHTTP";
            this.conHTTP.Size = new System.Drawing.Size(50, 17);
            this.conHTTP.TabIndex = 4;
            this.conHTTP.Text = "HTTP";
            this.conHTTP.CheckedChanged += new System.EventHandler(this.conHTTP_CheckedChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(13, 50);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(22, 13);
            this.label3.TabIndex = 5;
            this.label3.Text = "Port";
            this.label3.Click += new System.EventHandler(this.label3_Click);
            // 
            // conPort
            // 
            this.conPort.Location = new System.Drawing.Point(154, 43);
            this.conPort.Name = "conPort";
            this.conPort.Size = new System.Drawing.Size(53, 20);
            this.conPort.TabIndex = 6;
            this.conPort.Leave += new System.EventHandler(this.conPort_Leave);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.conIPAddress);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.conHTTP);
            this.groupBox1.Controls.Add(this.conPort);
            this.groupBox1.Controls.Add(this.conTCP);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.groupBox1.Location = new System.Drawing.Point(5, 4);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(275, 118);
            this.groupBox1.TabIndex = 8;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "braveBexServer Connection";
            // 
            // conIPAddress
            // 
            this.conIPAddress.AutoSize = false;
            this.conIPAddress.Location = new System.Drawing.Point(154, 19);
            this.conIPAddress.Multiline = true;
            this.conIPAddress.Name = "conIPAddress";
            this.conIPAddress.Size = new System.Drawing.Size(109, 18);
            this.conIPAddress.TabIndex = 8;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.upNever);
            this.groupBox2.Controls.Add(this.upNotify);
            this.groupBox2.Controls.Add(this.upAlways);
            this.groupBox2.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.groupBox2.Location = new System.Drawing.Point(5, 129);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(275, 55);
            this.groupBox2.TabIndex = 9;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Download Updates";
            // 
            // upNever
            // 
            this.upNever.AutoSize = true;
            this.upNever.Location = new System.Drawing.Point(213, 20);
            this.upNever.Name = "upNever";
            this.upNever.Size = new System.Drawing.Size(50, 17);
            this.upNever.TabIndex = 2;
            this.upNever.Text = "Never";
            // 
            // upNotify
            // 
            this.upNotify.AutoSize = true;
            this.upNotify.Location = new System.Drawing.Point(75, 20);
            this.upNotify.Name = "upNotify";
            this.upNotify.Size = new System.Drawing.Size(121, 17);
            this.upNotify.TabIndex = 1;
            this.upNotify.Text = "Ask before download";
            this.upNotify.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // upAlways
            // 
            this.upAlways.AutoSize = true;
            this.upAlways.Location = new System.Drawing.Point(8, 20);
            this.upAlways.Name = "upAlways";
            this.upAlways.Size = new System.Drawing.Size(54, 17);
            this.upAlways.TabIndex = 0;
            this.upAlways.Text = "Always";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(205, 200);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 11;
            this.btnCancel.Text = "Cancel";
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(126, 200);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 12;
            this.button1.Text = "OK";
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // AppConfiguration
            // 
            this.AcceptButton = this.button1;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(292, 238);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AppConfiguration";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "AppConfiguration";
            this.Load += new System.EventHandler(this.AppConfiguration_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Default constructor
		/// </summary>
		public AppConfiguration()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Form Load event
		/// </summary>
		/// <param name="sender">Form instance</param>
		/// <param name="e">Arguments</param>
		private void AppConfiguration_Load(object sender, System.EventArgs e)
		{
			string db = TSSettings.GetValue("DbProvider");
			// A null or empty value counts as online, so "" gives true and the address box stays
			// writable.
			isOnlineApp = (db == null || db.Length == 0);
			
			Updater.NotifyTypesEnum nType = Updater.NotificationType;

			// At most one button matches; if the current type matches none, all three stay
			// unchecked and OK leaves the notification type unchanged.
			upAlways.Checked = (nType == Updater.NotifyTypesEnum.ALWAYS);
			upNever.Checked  = (nType == Updater.NotifyTypesEnum.NEVER);
			upNotify.Checked = (nType == Updater.NotifyTypesEnum.NOTIFY);
			
			conIPAddress.ReadOnly = !isOnlineApp;
			//
			connCfg = Configuration.Load();
			conIPAddress.Text = connCfg.ServerAddress;
			//
			foreach ( Configuration.Channel cChannel in connCfg.Channels)
			{
				// A protocol such as "https" also matches here, and if several channels match, the
				// last one ends up in the field. The field is assigned before the radio button is
				// checked, so the CheckedChanged handler already finds this channel and copies its
				// port into conPort.
				if(cChannel.Protocol.StartsWith("http"))
				{
					httpChannel = cChannel;
					if(cChannel.Active)
					{
						conHTTP.Checked = true;
					}
				}
				else if(cChannel.Protocol.StartsWith("tcp"))
				{
					tcpChannel	= cChannel;
					if(cChannel.Active)
					{
						conTCP.Checked = true;
					}
				}
			}
			//
			if(tcpChannel == null)
			{
				// create a default one
				tcpChannel = new Configuration.Channel();
				// The defaults are TCP on 8988 and HTTP on 8989, both inactive. Adding them to
				// connCfg.Channels means they are saved along with the loaded channels.
				tcpChannel.Port = 8988;
				tcpChannel.Active = false;
				connCfg.Channels.Add(tcpChannel);
			}
			if(httpChannel == null)
			{
				// create a default one
				httpChannel = new Configuration.Channel();
				httpChannel.Port   = 8989;
				httpChannel.Active = false;
				connCfg.Channels.Add(httpChannel);
			}
		}

		/// <summary>
		/// Set OK button click event
		/// </summary>
		/// <param name="sender">Form instance</param>
		/// <param name="e">Arguments</param>
		private void button1_Click(object sender, System.EventArgs e)
		{
			// custom IP Address setting is 
			// allowed only for online application
			if(isOnlineApp == true)
			{
				connCfg.ServerAddress = conIPAddress.Text;
			}

			foreach ( Configuration.Channel cChannel in connCfg.Channels)
			{
				if(cChannel.Protocol.StartsWith("http"))
				{
					cChannel.Active	= conHTTP.Checked;
					if(cChannel.Active)
					{
						// An active HTTP-family channel is normalized to exactly "http", so a
						// selected "https" entry is saved as "http".
						cChannel.Protocol = "http";
					}
				}
				else if(cChannel.Protocol.StartsWith("tcp"))
				{
					cChannel.Active			= conTCP.Checked;
				}
				//
				// set the appropriate port number for the selected protocol 
				//
				if(cChannel.Active == true)
				{
					try
					{
						// Every active channel takes the single port typed in conPort. On a parse
						// failure the method returns before Save, but channels already visited
						// keep their changed Active flags in connCfg in memory.
						cChannel.Port	 = System.Convert.ToInt32(conPort.Text);
					}catch
					{
						MessageBox.Show("Invalid port number");
						conPort.Focus();
						return;
					}
				}
			}

			//
			//	Set the new "notification type"-value
			//
			if(upAlways.Checked)
				Updater.NotificationType = Updater.NotifyTypesEnum.ALWAYS;
			else if(upNever.Checked)
				Updater.NotificationType = Updater.NotifyTypesEnum.NEVER;
			else if(upNotify.Checked)
				Updater.NotificationType = Updater.NotifyTypesEnum.NOTIFY;
			
			MessageBox.Show("The new settings will take affects only after restart of the program");

			// The restart message is shown before the settings are written.
			connCfg.Save();
			this.Close();
		}

		/// <param name="sender">Form instance</param>
		/// <param name="e">Arguments</param>
		private void conTCP_CheckedChanged(object sender, System.EventArgs e)
		{
			// The handler ignores the button that is being unchecked, so only the newly selected
			// protocol's port is shown.
			if(conTCP.Checked == false)
				return;
			if(tcpChannel != null)
			{
				conPort.Text = tcpChannel.Port.ToString();
			}
		}

		/// <param name="sender">Form instance</param>
		/// <param name="e">Arguments</param>
		private void conHTTP_CheckedChanged(object sender, System.EventArgs e)
		{
			if(conHTTP.Checked == false)
				return;
			if(httpChannel != null)
			{
				conPort.Text = httpChannel.Port.ToString();
			}
		}

		/// <param name="sender">Form instance</param>
		/// <param name="e">Arguments</param>
		private void conPort_TextChanged(object sender, System.EventArgs e)
		{
		}

		/// <param name="sender">Form instance</param>
		/// <param name="e">Arguments</param>
		private void conPort_Leave(object sender, System.EventArgs e)
		{
			// The port is stored in the HTTP channel when HTTP is checked, and otherwise in the
			// TCP channel. For example, typing "8990" with TCP checked sets tcpChannel.Port to
			// 8990, and selecting HTTP afterwards shows httpChannel's own port. On invalid input,
			// focus returns to the box.
			Configuration.Channel cChannel = (conHTTP.Checked == true)? httpChannel:tcpChannel;
			try
			{
				cChannel.Port = System.Convert.ToInt32(conPort.Text);
			}catch
			{
				MessageBox.Show("Invalid port number");
				conPort.Focus();
			}
		}

		private void label3_Click(object sender, System.EventArgs e)
		{
	
		}
	}
}
