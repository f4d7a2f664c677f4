/*
 * A hidden, minimized WinForms window lets another process drive the add-in by sending it a custom
 * window message. The sender finds the window by its fixed title. WndProc reads a command id from
 * WParam and either passes it to every explorer in Connect.myActiveExplorers or, for the check
 * command, answers with the explorer count in the message result. Init creates a single static
 * instance, replacing any existing one, and Delete closes and disposes it, while the Load, Shown
 * and VisibleChanged handlers keep the window out of sight.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace OutShareAddin
{
    /// <summary>
    /// Summary description for RemoteWnd.
    /// </summary>
    public class RemoteWnd	: Form
    {
        private System.ComponentModel.IContainer components;

        // Window message and message ids exchanged with the remote process.
        private const int WM_SLMMessage = 1040;
        /// <summary>
        /// These ids arrive in WParam. Ids 4 and 5 have no case, so WndProc drops them without
        /// calling the base handler.
        /// </summary>
        private const int ID_REM_SYNCH_ON = 1;
        private const int ID_REM_SYNCH_OFF = 2;
        private const int ID_REM_ONLINE = 3;
        private const int ID_REM_OFFLINE = 6;
        private const int ID_REM_CHECK = 7;
        private const int ID_REM_IMMEDIATE_OFF = 8;
        private const int ID_REM_IMMEDIATE_ON = 9;

        /// <summary>
        /// The title is set in both InitializeComponent and the constructor, and the sending
        /// process must search for exactly this text.
        /// </summary>
        private const string RemoteWindowTitle = "OutShareRemoteWindow_45845";

        /// <summary>
        /// The marshalling attributes lay this out as two 32-bit integers followed by a pointer to
        /// an ANSI string.
        /// </summary>
        public struct COPYDATASTRUCT
        {   // Struct used to interact with windows api for message communicatioins between processes
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)]
            public int dwData;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)]
            public int cbData;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)]
            public string lpData;
        }
        public static COPYDATASTRUCT cds = new COPYDATASTRUCT();

        public struct RemoteParams
        {
            public String	EntryID;
            public String	StoreID;
            public int		tab;
            public String	Name;
            public String	Path;
        }

        public static RemoteParams rp; // General parameters (used in the add-in).

        public static IntPtr remoteIntPtr; // handle to the remote explorer

        /// <summary>
        /// This is null whenever no window exists, which is what WindowExists reports.
        /// </summary>
        private static RemoteWnd window; // the Remote Window

        /// <summary>
        /// The constructor is protected, so outside this class hierarchy instances come only from
        /// Init.
        /// </summary>
        protected RemoteWnd()
        {
            InitializeComponent();

            // The Remote Window's title will always be these special characters.
            // This allows us to find the window if it has to send a window message.
            this.Text = RemoteWindowTitle;
        }

        /// <summary>
        /// This is the method that gets invoked when our application receives an external message from a remote process.
        /// </summary>
        /// <param name="m"> The message as received by the app (or rather the window)</param>
        protected override void WndProc(ref Message m)
        {
            // Any exception is caught and shown in a message box, so it never propagates out of
            // the message loop.
            try
            {
                // Check that the message is what we expect it to be
                if (m.Msg != WM_SLMMessage)
                {
                    // Messages other than the custom one go to the base handler so the form keeps
                    // its normal window behaviour.
                    base.WndProc(ref m);
                    return;
                }

                // here we hare going to parse the message sent inside the Message.WParam integer
                // This integer contains the type of the message that is being sent to us.
                IntPtr msgSent = m.WParam;
                switch (msgSent.ToInt32()) 
                {
                    case ID_REM_SYNCH_ON: //  1
                        Synchronization(true);
                        break;
                    case ID_REM_SYNCH_OFF: // 2
                        Synchronization(false);
                        break;
                    case ID_REM_OFFLINE: // 6
                        OnlineChanged(false);
                        break;
                    case ID_REM_ONLINE: //3
                        OnlineChanged(true);
                        break;
                    // m.Result becomes the return value of the sender's SendMessage call. For
                    // example, it is 2 with two tracked explorers, and 0 when the collection is
                    // null.
                    case ID_REM_CHECK: // 7
                        // Is the remote client running ?
                        if (Connect.myActiveExplorers == null)
                            m.Result = IntPtr.Zero;
                        else
                            m.Result = (IntPtr)Connect.myActiveExplorers.ExplorersCount;
                        break;
                    case ID_REM_IMMEDIATE_ON: // 9
                        ImmediateSynchronization(true);
                        break;
                    case ID_REM_IMMEDIATE_OFF: // 8
                        ImmediateSynchronization(false);
                        break;
                }
            }
            catch(Exception err)
            {
                MessageBox.Show(err.Message);
            }
        }

        private void ImmediateSynchronization(bool en)
        {
            if (Connect.myActiveExplorers == null) return;
				
            // This makes at most three passes and stops after the first pass that completes. If
            // any explorer call or the enumeration throws, the whole pass restarts, so explorers
            // already reached get the call again. After three failures the command is dropped
            // silently.
            for (int i = 0; i < 3; i++)
            {

                try
                {
                    lock(Connect.myActiveExplorers)
                    {
                        foreach (object key in Connect.myActiveExplorers)
                        {
                            XExplorer ex = Connect.myActiveExplorers[key];
                            ex.ImmediateSynchOn(en);
                            // DoEvents pumps pending messages between explorers and can re-enter
                            // WndProc on this thread. Monitor locks are re-entrant for the same
                            // thread, so such a nested call is not blocked by this lock.
                            Application.DoEvents();
                        }
                    }
                    break;
                }
                catch
                {
                    continue;
                }
            }
        }

        private void OnlineChanged(bool p)
        {
            if (Connect.myActiveExplorers == null) return;
				
            // This uses the same three-pass retry as ImmediateSynchronization, taking the lock
            // afresh on each attempt.
            for (int i = 0; i < 3; i++)
            {
                try
                {
                    lock( Connect.myActiveExplorers )
                    {
                        foreach (object key in Connect.myActiveExplorers)
                        {
                            XExplorer ex = Connect.myActiveExplorers[key];
                            ex.OnlineChanged(p);
                            Application.DoEvents();
                        }
                    }
                    break;
                }
                catch
                {
                    continue;
                }
            }
        }

        private void Synchronization(bool start)
        {
            if (Connect.myActiveExplorers == null) return;
				
            // Unlike the other two broadcast helpers, the lock is held across all three attempts
            // rather than taken per attempt.
            lock(Connect.myActiveExplorers)
            {
                for (int i = 0; i < 3; i++)
                {
                    try
                    {
                        foreach (object key in Connect.myActiveExplorers)
                        {
                            XExplorer ex = Connect.myActiveExplorers[key];
                            ex.Synchronization(start);
                            Application.DoEvents();
                        }
                        break;
                    }
                    catch
                    {
                        continue;
                    }
                }
            }
        }

        private void RemoteWnd_Load(object sender, System.EventArgs e)
        {
            this.Visible = false;
        }

        private void RemoteWnd_Shown(object sender, System.EventArgs e)
        {
            this.Visible = false;
        }

        /// <summary>
        /// Any later attempt to show the window flips it straight back to hidden. Together with the
        /// Load and Shown handlers, this keeps it invisible while its handle stays alive for
        /// messages.
        /// </summary>
        private void RemoteWnd_VisibleChanged(object sender, System.EventArgs e)
        {
            if (this.Visible)
                this.Visible = false;		
        }

        /// <summary>
        /// is a remote window existing ?
        /// </summary>
        public static bool WindowExists
        {
            get
            {
                return window != null;
            }
        }

        /// <summary>
        /// Create the remote window.
        /// </summary>
        internal static void Init()
        {
            // Failures are swallowed without report. If the constructor throws, window stays null
            // and WindowExists returns false.
            try
            {
                // An existing window is closed and disposed first, so only one instance ever
                // receives messages.
                if (window != null)
                    Delete();
                window = new RemoteWnd();
                // Show creates the native window handle needed to receive messages, and the
                // visibility handlers then hide it.
                window.Show();
                return;
            }
            catch
            {}
        }

        /// <summary>
        /// Remove the remote window
        /// </summary>
        internal static void Delete()
        {
            // Delete does nothing when there is no window. Otherwise it clears the field after
            // disposing, so a later Init starts fresh.
            if (window != null)
            {
                window.Close();
                window.Dispose();
                window = null;
                return;
            }
        }

        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                    components.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// The window is created minimized with a zero-height client area and no taskbar button, so
        /// it never appears to the user.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            //
            // RemoteWnd
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(115, 0);
            this.Name = "RemoteWnd";
            this.ShowInTaskbar = false;
            this.Text = RemoteWindowTitle;
            this.WindowState = System.Windows.Forms.FormWindowState.Minimized;

            this.Shown	     += new System.EventHandler(this.RemoteWnd_Shown);
            this.VisibleChanged += new System.EventHandler(this.RemoteWnd_VisibleChanged);
            this.Load		 += new System.EventHandler(this.RemoteWnd_Load);

            this.ResumeLayout(false);
        }
    }
}
