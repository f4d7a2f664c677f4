namespace TeamServer.ClientSDKConfig
{
    partial class ConnectionToServer
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        
        private System.Windows.Forms.TextBox txtTCPport;
        private System.Windows.Forms.Label lblTCPport;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.TextBox txtHTTPport;
        private System.Windows.Forms.Label lblHTTPport;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtServerAddr;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.RadioButton rbtTCP;
        private System.Windows.Forms.RadioButton rbtHTTP;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
       

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConnectionToServer));
            this.txtTCPport = new System.Windows.Forms.TextBox();
            this.lblTCPport = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.txtHTTPport = new System.Windows.Forms.TextBox();
            this.lblHTTPport = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.txtServerAddr = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.rbtTCP = new System.Windows.Forms.RadioButton();
            this.rbtHTTP = new System.Windows.Forms.RadioButton();
            this.SuspendLayout();
            // 
            // txtTCPport
            // 
            this.txtTCPport.Location = new System.Drawing.Point(75, 113);
            this.txtTCPport.Name = "txtTCPport";
            this.txtTCPport.Size = new System.Drawing.Size(100, 20);
            this.txtTCPport.TabIndex = 5;
            this.txtTCPport.Text = "591";
            // 
            // lblTCPport
            // 
            this.lblTCPport.AutoSize = true;
            this.lblTCPport.Location = new System.Drawing.Point(39, 116);
            this.lblTCPport.Name = "lblTCPport";
            this.lblTCPport.Size = new System.Drawing.Size(29, 13);
            this.lblTCPport.TabIndex = 4;
            this.lblTCPport.Text = "&Port:";
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(230, 223);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 11;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(92, 224);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 10;
            this.btnOK.Text = "&OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // txtHTTPport
            // 
            this.txtHTTPport.Location = new System.Drawing.Point(75, 175);
            this.txtHTTPport.Name = "txtHTTPport";
            this.txtHTTPport.Size = new System.Drawing.Size(100, 20);
            this.txtHTTPport.TabIndex = 8;
            this.txtHTTPport.Text = "8080";
            // 
            // lblHTTPport
            // 
            this.lblHTTPport.AutoSize = true;
            this.lblHTTPport.Location = new System.Drawing.Point(39, 178);
            this.lblHTTPport.Name = "lblHTTPport";
            this.lblHTTPport.Size = new System.Drawing.Size(29, 13);
            this.lblHTTPport.TabIndex = 7;
            this.lblHTTPport.Text = "Po&rt:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(186)));
            this.label1.Location = new System.Drawing.Point(15, 22);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(232, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Configure connection settings to braveBex Server:";
            // 
            // txtServerAddr
            // 
            this.txtServerAddr.Location = new System.Drawing.Point(141, 55);
            this.txtServerAddr.Name = "txtServerAddr";
            this.txtServerAddr.Size = new System.Drawing.Size(240, 20);
            this.txtServerAddr.TabIndex = 2;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(15, 58);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(117, 13);
            this.label4.TabIndex = 1;
            this.label4.Text = "braveBex Server &address:";
            // 
            // rbtTCP
            // 
            this.rbtTCP.AutoSize = true;
            this.rbtTCP.Location = new System.Drawing.Point(15, 89);
            this.rbtTCP.Name = "rbtTCP";
            this.rbtTCP.Size = new System.Drawing.Size(46, 17);
            this.rbtTCP.TabIndex = 12;
            this.rbtTCP.Text = "&TCP";
            this.rbtTCP.CheckedChanged += new System.EventHandler(this.rbtTCP_CheckedChanged);
            // 
            // rbtHTTP
            // 
            this.rbtHTTP.AutoSize = true;
            this.rbtHTTP.Location = new System.Drawing.Point(15, 151);
            this.rbtHTTP.Name = "rbtHTTP";
            this.rbtHTTP.Size = new System.Drawing.Size(54, 17);
            this.rbtHTTP.TabIndex = 13;
            this.rbtHTTP.Text = "&HTTP";
            // 
            // ConnectionToServer
            // 
            this.AcceptButton = this.btnOK;
            this.ClientSize = new System.Drawing.Size(396, 267);
            this.Controls.Add(this.rbtHTTP);
            this.Controls.Add(this.rbtTCP);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.txtServerAddr);
            this.Controls.Add(this.txtTCPport);
            this.Controls.Add(this.lblTCPport);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.txtHTTPport);
            this.Controls.Add(this.lblHTTPport);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ConnectionToServer";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Connection To Server";
            this.TopMost = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ConnectionToServer_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
