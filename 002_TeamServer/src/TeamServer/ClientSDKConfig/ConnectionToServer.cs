using System;
using System.Windows.Forms;

namespace TeamServer.ClientSDKConfig
{
    internal partial class ConnectionToServer : Form
    {
        #region Member definition

        private int portTCP = 80;
        private bool isTCP = true;
        private int portHTTP = 8080;
        private bool isHTTP;
        private string serverAddress = "server.example";
        //used to determine text of cancel MessageBox
        private bool install = false;
        #endregion

        
        public ConnectionToServer(bool install)
        {
            InitializeComponent();
            this.install = install;
            //Default values
            this.txtTCPport.Text = this.portTCP.ToString();
            this.txtHTTPport.Text = this.portHTTP.ToString();
            // The constructor runs before a caller can set any property, so this follows the field
            // defaults: TCP checked, HTTP unchecked, port 80 replacing the designer's text.
            if(this.IsTCP)
            {
                this.rbtTCP.Checked = true;
                this.txtTCPport.Enabled = true;
                this.lblTCPport.Enabled = true;
            }
            else
            {
                this.rbtTCP.Checked = false;
                this.txtTCPport.Enabled = false;
                this.lblTCPport.Enabled = false;
            }
            if (this.IsHTTP)
            {
                this.rbtHTTP.Checked = true;
                this.txtHTTPport.Enabled = true;
                this.lblHTTPport.Enabled = true;
            }
            else
            {
                this.rbtHTTP.Checked = false;
                this.txtHTTPport.Enabled = false;
                this.lblHTTPport.Enabled = false;
            }
            this.txtServerAddr.Text = this.serverAddress;

            
        }
        #region Properties
        public string ServerAddress
        {
            get
            {
                return this.serverAddress;
            }
            set
            {
                this.serverAddress = value;
                this.txtServerAddr.Text = value;
            }
        }

        public int PortTCP
        {
            get
            {
                return this.portTCP;
            }
            set
            {
                this.portTCP = value;
                this.txtTCPport.Text = value.ToString();
            }
        }

        public bool IsTCP
        {
            get
            {
                return this.isTCP;
            }
            set
            {
                this.isTCP = value;
                this.rbtTCP.Checked = value;
                this.txtTCPport.Enabled = value;
                this.lblTCPport.Enabled = value;
            }
        }

        public int PortHTTP
        {
            get
            {
                return this.portHTTP;
            }
            set
            {
                this.portHTTP = value;
                this.txtHTTPport.Text = value.ToString();
            }
        }

        public bool IsHTTP
        {
            get
            {
                return this.isHTTP;
            }
            set
            {
                this.isHTTP = value;
                this.rbtHTTP.Checked = value;
                this.txtHTTPport.Enabled = value;
                this.lblHTTPport.Enabled = value;
            }
        }
        #endregion

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;        
        }

        private void btnOK_Click(object sender, EventArgs e)
        {                  
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Runs for every close: OK, Cancel, the title-bar close button or a call to Close. Only an
        /// OK result skips the confirmation and validates the input instead.
        /// </summary>
        private void ConnectionToServer_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.DialogResult != DialogResult.OK)
            {
                string strMessage = "";
                if(this.install)
                strMessage = "Do you want to cancel the installation?";
                else
                    strMessage = "Do you want to cancel the configuration?";
                // Yes lets the close go ahead with a Cancel result.
                if(MessageBox.Show(strMessage,"OutShare",MessageBoxButtons.YesNo) == DialogResult.Yes)
                    this.DialogResult = DialogResult.Cancel;
                else
                {
                    //stop closing method
                    e.Cancel = true;
                    // Resetting to None along with e.Cancel keeps the dialog open with no result.
                    this.DialogResult = DialogResult.None;
                    return;
                }
            }
            else
            {
                this.serverAddress = txtServerAddr.Text;
                // Only the checked protocol's port must be filled in. Text made only of spaces
                // gets past this check and then fails in Int32.Parse below.
                if ((rbtHTTP.Checked && txtHTTPport.Text == "") ||
                    (rbtTCP.Checked && txtTCPport.Text == ""))
                {
                    MessageBox.Show("Port number cannot be empty!", "Error", MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                    this.DialogResult = DialogResult.None;
                    e.Cancel = true;
                    return;
                }
                try
                {
                    this.isTCP = rbtTCP.Checked;
                    this.isHTTP = rbtHTTP.Checked;
                    // An unchecked protocol stores port 0. Int32.Parse throws on non-numeric or
                    // out-of-range text, for example "80a" or "99999999999", and the catch below
                    // keeps the dialog open.
                    this.portTCP = rbtTCP.Checked ? Int32.Parse(this.txtTCPport.Text):0;
                    this.portHTTP = rbtHTTP.Checked ? Int32.Parse(this.txtHTTPport.Text) : 0;
                    
                }
                catch
                {
                    MessageBox.Show("Port number is not valid!", "Error", MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                    this.DialogResult = DialogResult.None; 
                    e.Cancel = true;
                    return;
                }
            }
        }

        /// <summary>
        /// Only TCP has this handler. Both radio buttons share one container and exclude each
        /// other, so picking HTTP unchecks TCP and still fires this event.
        /// </summary>
        private void rbtTCP_CheckedChanged(object sender, EventArgs e)
        {
            if (rbtTCP.Checked)
            {
                this.txtTCPport.Enabled = true;
                this.lblTCPport.Enabled = true;
                this.txtHTTPport.Enabled = false;
                this.lblHTTPport.Enabled = false;
            }
            else
            {
                this.txtHTTPport.Enabled = true;
                this.lblHTTPport.Enabled = true;
                this.txtTCPport.Enabled = false;
                this.lblTCPport.Enabled = false;
            }
        }

       
    }
}
