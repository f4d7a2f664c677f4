/*
 * Shows a progress dialog on a thread of its own and gives callers a ProgressEvents handle to
 * drive it. ShowProgress packs the settings into ProgressParameters and starts a thread. That
 * thread builds the form, subscribes the form's handlers to the handle's events, signals the
 * caller through a ManualResetEvent, then blocks in ShowDialog. Each handler uses Invoke to reach
 * the form's thread, while the closed flag and alreadyFinished, read and written under
 * objectForLock, settle a close that arrives before the dialog is visible. ShowProgressBar and
 * HideProgressBar keep handles in a static Hashtable keyed by a string code and also switch the
 * given form's cursor.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using TeamServer.Logger;
using System.Collections;

namespace TalleLix.Common
{
    public class Progress : Form
    {
        /// <summary>
        /// Keys that callers pass as progressCode to ShowProgressBar and HideProgressBar; constants
        /// with equal values address the same table entry.
        /// </summary>
        public const string EXIT_CODE = "ExitProgress";
        public const string LOG_COMPRESS_CODE = "LogCompress";
        public const string LOG_BYDATE_COMPRESS_CODE = "LogByDateCompress";
        public const string LOG_REMOTE_COMPRESS_CODE = "LogRemoteCompress";
        public const string OLDATA_CLOSE_CODE = "OlDataClose";
        public const string IMPORT_USER_CODE = "ImportUser";
        public const string FORGET_LOGIN_CODE = "ForgetLogin";
        public const string FORGET_PASSWORD_CODE = "ForgetLogin";
        public const string LOGIN_CODE = "Login";
        public const string SYNCH_AND_SHARING_CODE = "SynchAndSharing";
        public const string OLFOLDER_TREE_CODE = "OlFolderTree";
        public const string DUPLICATES_MANAGEMENT_CODE = "DuplicatesManagement";
        public const string DUPLICATES_MANAGEMENT_ADVANCED_CODE = "DuplicatesManagementAdvanced";
        public const string ENABLE_CODE = "EnableSynchronizer";

        #region ProgressEvents members
        /// <summary>
        /// Handle returned to callers. Its events are internal, so only this assembly subscribes
        /// them; here that is ThreadStartFunction. Each raiser does nothing while no handler is
        /// attached, so calls made before subscription, or after the form thread failed, are
        /// dropped.
        /// </summary>
        public class ProgressEvents
        {		
            internal event ProgressEvent increaseProgress;
            internal event SetProgressEvent setProgress;
            internal event ProgressEvent close;
            internal event InitProgressEvent init;
        
            public void IncreaseProgress()
            {
                if (increaseProgress != null) 
                    increaseProgress();
            }
        
            public void SetProgress(int value)
            {
                if (setProgress != null) 
                    setProgress(value);
            }

            /// <summary>
            /// Logs only when logging is enabled, then raises close, which reaches OnClose on the
            /// form.
            /// </summary>
            public void Close()
            {
                if (TeamServer.Configuration.TSSettingsEx.LogEnabled)
                {
                    TSLogger.LogDebug("Progress.cs/ProgressEvents/Close()", "InClose");
                }
                if (close != null)
                {
                    if (TeamServer.Configuration.TSSettingsEx.LogEnabled)
                    {
                        TSLogger.LogDebug("Progress.cs/ProgressEvents/Close()", "InClose and Close != null");
                    }
                    close();
                }

            }

            public void Init(string text, int MaxValue)
            {
                if (init != null)
                    init(text, MaxValue);
            }
        }
        #endregion
       
        /// <summary>
        /// Carries the settings from the calling thread to the form thread, plus the handshake both
        /// threads wait on.
        /// </summary>
        private class ProgressParameters
        {
            public string text;
            public int maxValue;
            public Form parent;
            public ProgressEvents events;
            public ProgressBarStyle style;
            public bool delay;
            public bool autoResize;
            /// <summary>
            /// Starts unsignaled. The form thread sets it after subscribing or in its catch block,
            /// so the caller waiting in ShowProgress is released either way.
            /// </summary>
            public ManualResetEvent subscribed = new ManualResetEvent(false);
        }
		
        private Label		c_Text;
        private ProgressBar	c_progress;

        /// <summary>
        /// Used only by Progress_Load to centre the dialog over this form.
        /// </summary>
        private Form         parent = null;
        /// <summary>
        /// Set by FormClosing and FormClosed and reset in Load; while it is true the handlers
        /// ignore updates.
        /// </summary>
        private bool         closed = false;
        /// <summary>
        /// Holds only the most recently started dialog thread; each ShowProgress call overwrites
        /// it.
        /// </summary>
        private static Thread thread = null;
        /// <summary>
        /// Set by OnClose under objectForLock and read by the delayed start in ThreadStartFunction
        /// and by Progress_Shown.
        /// </summary>
        private bool         alreadyFinished = false;
        /// <summary>
        /// Maps progress codes to ProgressEvents handles; it is created on first use through
        /// ProgressHash.
        /// </summary>
        private static Hashtable progressHash = null;

        #region windows member	
        private System.ComponentModel.IContainer components = null;

        //Clean up any resources being used.
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Besides the layout, this wires Load, Shown, FormClosing and FormClosed, the four
        /// handlers that make up the open and close protocol.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Progress));
            this.c_Text = new System.Windows.Forms.Label();
            this.c_progress = new System.Windows.Forms.ProgressBar();
            this.SuspendLayout();
            // 
            // c_Text
            // 
            this.c_Text.AutoSize = true;
            this.c_Text.Location = new System.Drawing.Point(12, 9);
            this.c_Text.Name = "c_Text";
            this.c_Text.Size = new System.Drawing.Size(73, 13);
            this.c_Text.TabIndex = 0;
            this.c_Text.Text = "Please wait....";
            // 
            // c_progress
            // 
            this.c_progress.Location = new System.Drawing.Point(16, 30);
            this.c_progress.Name = "c_progress";
            this.c_progress.Size = new System.Drawing.Size(264, 15);
            this.c_progress.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.c_progress.TabIndex = 1;
            // 
            // Progress
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 57);
            this.Controls.Add(this.c_progress);
            this.Controls.Add(this.c_Text);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "Progress";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "TalleLix - Please wait...";
            this.TopMost = false;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Progress_FormClosed);
            this.Shown += new System.EventHandler(this.Progress_Shown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Progress_FormClosing);
            this.Load += new System.EventHandler(this.Progress_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
		#endregion
        #endregion
        //////////////////// RUNTIME FUNCTIONS /////////////////////
        private object objectForLock = new object();
        /// <summary>
        /// Code outside this class's hierarchy cannot construct the form; it reaches the dialog
        /// through the static ShowProgress and ShowProgressBar methods.
        /// </summary>
        protected Progress()
        {
            InitializeComponent();
        }

        public static ProgressEvents ShowProgress(Form parent)
        {
            // Marquee style with a maximum of 100, no delay and no auto-resize, reached through
            // the five-argument overload.
            return ShowProgress(parent, "Please wait...", 100, ProgressBarStyle.Marquee, false);
        }

        /// <summary>
        /// Leaves style at the enum default and does not wait on subscribed. Events raised before
        /// the form thread subscribes therefore reach no handler and are dropped.
        /// </summary>
        private static ProgressEvents ShowProgress(Form parent, string text, int maxProgress)
        {
            ProgressParameters parameters = null;
            try
            {
                parameters = new ProgressParameters();
                parameters.maxValue = maxProgress;
                parameters.parent = parent;
                parameters.text = text;
                parameters.events = new ProgressEvents();

                thread = new Thread(new ParameterizedThreadStart(ThreadStartFunction));
                thread.Start(parameters);
            }
            catch (Exception e)
            {
                TSLogger.LogError("CommonProgressBar/Progress.cs/ShowProgress", e);
            }
            return parameters.events;
        }


        private static ProgressEvents ShowProgress(Form parent, string text, int maxProgress, ProgressBarStyle style, bool withDelay)
        {
            return ShowProgress(parent, text, maxProgress, style, withDelay, false);
        }

        public static ProgressEvents ShowProgress(Form parent, string text, int maxProgress, ProgressBarStyle style, bool withDelay, bool autoResize)
        {
            ProgressParameters parameters = null;
            try
            {
                parameters = new ProgressParameters();
                parameters.maxValue = maxProgress;
                parameters.parent = parent;
                parameters.text = text;
                parameters.events = new ProgressEvents();
                parameters.style = style;
                parameters.delay = withDelay;
                parameters.autoResize = autoResize;

                // ShowDialog runs its own message loop on this new thread, so the dialog keeps
                // repainting while the calling thread does the work it reports on.
                thread = new Thread(new ParameterizedThreadStart(ThreadStartFunction));
                thread.Name = TeamServer.Utils.Functions.GetUniqueThreadName("ShowProgress_");
                thread.Start(parameters);

                // Waits until the new thread has created the form and subscribed its handlers
                // before the caller starts raising events.
                parameters.subscribed.WaitOne();
                // After the handshake the caller pauses another 100 ms before it gets the handle.
                System.Threading.Thread.Sleep(100);
            }
            catch (Exception e)
            {
                TSLogger.LogError("CommonProgressBar/Progress.cs/ShowProgress2", e);
            }
            // The handle is returned even when an exception was logged after the parameters were
            // built.
            return parameters.events;
        }

        private void CenterThisFormToParent(Form parent)
        {
            try
            {
                if (parent != null)
                {
                    // Centres this form over the parent's bounds. Example: a parent at (100,100)
                    // sized 800x600 and a form of 300x90 give x = 100+400-150 = 350 and y =
                    // 100+300-45 = 355.
                    int x = parent.Location.X + parent.Size.Width / 2 - this.Width / 2;
                    int y = parent.Location.Y + parent.Size.Height / 2 - this.Height / 2;
                    this.Location = new System.Drawing.Point(x, y);
                }
            }
            catch (Exception e)
            {
                TSLogger.LogError("CommonProgressBar/Progress.cs/CenterThisFormToParent", e);
            }
        }

        /// <summary>
        /// Has an empty body, so calling it has no effect.
        /// </summary>
        public void Start()
        {
        }

        /// <summary>
        /// Works on the bar directly, without the Invoke marshaling or the closed check that
        /// OnIncreaseProgress adds. Marquee bars ignore it, and the value stops at Maximum: with
        /// Maximum 3, a value of 3 stays 3.
        /// </summary>
        public void IncreaseProgress()
        {
            try
            {
                if (c_progress.Style == ProgressBarStyle.Marquee)
                {
                    return;
                }
                if (c_progress.Value < c_progress.Maximum)
                {
                    c_progress.Value += 1;
                }
            }
            catch (Exception e)
            {
                TSLogger.LogError("CommonProgressBar/Progress.cs/IncreaseProgress", e);
            }
        }
        
        public void SetProgress(int val)
        {
            // ProgressBar throws for values outside Minimum..Maximum, and nothing here catches
            // that.
            c_progress.Value = val;
        }
        
        private static void ThreadStartFunction(object p)
        {
            try
            {
                ProgressParameters pp = (ProgressParameters)p;

                // The form is created on this thread, so this thread owns its handle, and every
                // handler that finds InvokeRequired is marshaled here.
                Progress form = new Progress();
                
                form.c_Text.Text = pp.text;
                form.c_progress.Minimum = 0;
                form.c_progress.Maximum = pp.maxValue;
                form.c_progress.Value = 0;
                form.c_progress.Style = pp.style;

                if (pp.autoResize)
                {
                    // Fits the window to the label text. Example: a label 200x13 gives a client
                    // area of 215x53, with the bar at (15,33) and 185 wide.
                    form.ClientSize = new System.Drawing.Size(form.c_Text.Width + 15, form.c_Text.Height + 40);
                    form.c_progress.Location = new System.Drawing.Point(15, form.ClientSize.Height - 20);
                    form.c_progress.Width = form.c_Text.Width - 15;
                }

                // With no parent the dialog centres on the screen; otherwise Progress_Load places
                // it by the parent's bounds.
                if (pp.parent == null)
                {
                    form.StartPosition = FormStartPosition.CenterScreen;
                }
                else
                {
                    form.parent = pp.parent;
                }

                pp.events.close += new ProgressEvent(form.OnClose);
                pp.events.increaseProgress += new ProgressEvent(form.OnIncreaseProgress);
                pp.events.setProgress += new SetProgressEvent(form.OnSetProgress);
                pp.events.init += new InitProgressEvent(form.OnInit);
                // Signalled only after all four subscriptions, so the caller's first event finds a
                // handler.
                pp.subscribed.Set();

                // With a delay the dialog stays hidden for 3 seconds, and an operation that closes
                // within that time never shows it.
                if (pp.delay)
                {
                    System.Threading.Thread.Sleep(new TimeSpan(0, 0, 3));

                    // OnClose sets alreadyFinished under the same lock, so a close during the wait
                    // stops the dialog from ever appearing. The lock is released before the dialog
                    // opens; a close that arrives before its handle exists completes in Progress_Shown.
                    lock (form.objectForLock)
                    {
                        if (form.alreadyFinished)
                        {
                            return;
                        }
                    }
                    // A form that is already disposed is not shown, and the thread ends.
                    if (form != null && !form.IsDisposed)
                    {
                        form.ShowDialog();
                    }
                    else return;
                }
                else
                {
                    // Blocks this thread until the form closes; the thread then ends.
                    form.ShowDialog();
                }				
            }
            catch (Exception e)
            {
                TSLogger.LogError("CommonProgressBar/Progress.cs/threadStartFunction", e);
                // Releases the caller waiting in ShowProgress; without this, a failure before the
                // handshake would leave that WaitOne blocked.
                ProgressParameters failed = p as ProgressParameters;
                if (failed != null)
                {
                    failed.subscribed.Set();
                }
            }
        }

        /// <summary>
        /// Sets the label, the maximum and a value of 0. When called off the form thread it
        /// re-enters itself there through a synchronous Invoke.
        /// </summary>
        private void OnInit(string text, int maxVal)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    InitProgressEvent init = new InitProgressEvent(OnInit);
                    this.Invoke(init, new object[] { text, maxVal });
                    return;
                }
                if (closed)
                {
                    return;
                }

                this.c_Text.Text = text;
                this.c_progress.Maximum = maxVal;
                this.c_progress.Value = 0;
            }
            catch (Exception e)
            {
                TSLogger.LogError("CommonProgressBar/Progress.cs/OnInit", e);
            }
        }

        #region Events handlers on progress actions done by main application
        /// <summary>
        /// Re-enters on the form thread, then steps the bar by one up to Maximum. Once the form is
        /// closed, or while the bar is a marquee, it does nothing.
        /// </summary>
        private void OnIncreaseProgress()
        {
            try
            {
                if (this.InvokeRequired)
                {
                    ProgressEvent increaseProgress = new ProgressEvent(OnIncreaseProgress);
                    this.Invoke(increaseProgress);
                    return;
                }
                if (closed)
                {
                    return;
                }

                if (c_progress.Style == ProgressBarStyle.Marquee)
                {
                    return;
                }
                if (c_progress.Value < c_progress.Maximum)
                {
                    c_progress.Value += 1;
                }
            }
            catch (Exception e)
            {
                TSLogger.LogError("CommonProgressBar/Progress.cs/OnIncreaseProgress", e);
            }
        }
        
        /// <summary>
        /// Values outside the bar's range throw inside the try and are only logged.
        /// </summary>
        private void OnSetProgress(int value)
        {
            try
            {

                if (this.InvokeRequired)
                {
                    SetProgressEvent setProgress = new SetProgressEvent(OnSetProgress);
                    this.Invoke(setProgress, new object[] { value });
                    return;
                }
                if (closed)
                {
                    return;
                }
                c_progress.Value = value;
            }
            catch (Exception e)
            {
                TSLogger.LogError("CommonProgressBar/Progress.cs/OnSetProgress", e);
            }
        }
        
        /// <summary>
        /// The first closed check saves an Invoke into a form that is already closing. The check
        /// after marshaling covers a form that closed while the call was queued.
        /// </summary>
        private void OnClose()
        {
            try
            {
                if (closed)
                {
                    return;
                }
                if (this.InvokeRequired)
                {
                    ProgressEvent close = new ProgressEvent(OnClose);
                    this.Invoke(close);
                    return;
                }
                if (closed)
                {
                    return;
                }

                bool handleCreated;
                // Records the close and reads the handle state together under the lock that
                // Progress_Shown and the delayed start also use, so each close is seen by one of
                // the three paths.
                lock (objectForLock)
                {
                    alreadyFinished = true;
                    handleCreated = this.IsHandleCreated;
                }

                // Before the handle exists, the form thread closes the dialog in Progress_Shown.
                if (!handleCreated)
                {
                    return;
                }
                if (this.InvokeRequired)
                {
                    this.Invoke(new ProgressEvent(OnClose));
                    return;
                }

                // Raises FormClosing and FormClosed, which set closed, end ShowDialog and let the
                // dialog thread finish.
                this.Close();
            }
            catch (Exception e)
            {
                TSLogger.LogError("CommonProgressBar/Progress.cs/OnClose", e);
            }
        }

        #endregion

        #region Runtime functions
        /// <summary>
        /// Runs before first display: it centres the form over parent and clears closed.
        /// </summary>
        private void Progress_Load(object sender, EventArgs e)
        {
            try
            {
                CenterThisFormToParent(parent);
                closed = false;
            }
            catch (Exception ex)
            {
                TSLogger.LogError("CommonProgressBar/Progress.cs/Progress_Load", ex);
            }
        }

        /// <summary>
        /// Marks the form closed once closing has finished.
        /// </summary>
        private void Progress_FormClosed(object sender, FormClosedEventArgs e)
        {
            closed = true;
        }

        /// <summary>
        /// Sets closed as soon as closing starts, so handler calls that Invoke queued during the
        /// close return early.
        /// </summary>
        private void Progress_FormClosing(object sender, FormClosingEventArgs e)
        {
            closed = true;
        }
        #endregion

        /// <summary>
        /// Closes the dialog as soon as it is visible if OnClose already ran before the handle
        /// existed; otherwise it leaves the dialog open.
        /// </summary>
        private void Progress_Shown(object sender, EventArgs e)
        {
            lock (objectForLock)
            {
                if (!alreadyFinished)
                {
                    return;
                }
            }
            this.Close();
        }


        /// <summary>
        /// Every ShowProgressBar overload calls SetWaitCursor with set true. This one and the next
        /// force Marquee, so their maxProgress has no visible effect and increases are ignored.
        /// </summary>
        public static ProgressEvents ShowProgressBar(string progressCode, string waitingTxt, bool withDelay = false, Form form = null)
        {
            return SetWaitCursor(progressCode, true, waitingTxt, withDelay, 100, ProgressBarStyle.Marquee, form);
        }

        public static ProgressEvents ShowProgressBar(string progressCode, string waitingTxt, bool withDelay, int maxProgress, Form form)
        {
            return SetWaitCursor(progressCode, true, waitingTxt, withDelay, maxProgress, ProgressBarStyle.Marquee, form);
        }

        public static ProgressEvents ShowProgressBar(string progressCode, string waitingTxt, bool withDelay, int maxProgress, ProgressBarStyle barStyle, Form form)
        {
            return SetWaitCursor(progressCode, true, waitingTxt, withDelay, maxProgress, barStyle, form);
        }

        /// <summary>
        /// Restores the default cursor and closes the dialog registered under progressCode, if
        /// there is one.
        /// </summary>
        public static void HideProgressBar(string progressCode, Form form = null)
        {
            SetWaitCursor(progressCode, false, "", false, 100, ProgressBarStyle.Marquee, form);
        }

        /// <summary>
        /// Example: ShowProgressBar("Login", ...) called twice makes one dialog, and the second
        /// call gets the same handle back. HideProgressBar("Login") then resets the cursor, removes
        /// the entry and closes the dialog. Hiding a code that is not in the table only resets the
        /// cursor.
        /// </summary>
        private static ProgressEvents SetWaitCursor(string progressCode, bool set, string waitingTxt, bool withDelay, int maxProgress, ProgressBarStyle barStyle, Form form)
        {
            ProgressEvents progress = null;
            if (string.IsNullOrEmpty(progressCode))
            {
                // A null or empty code is rejected before the table is touched.
                throw new Exception("Progress bar code cannot be empty.");
            }
            progress = (ProgressEvents)ProgressHash[progressCode];
            if (set)
            {
                if (progress == null)
                {
                    SetFormCursor(form, Cursors.WaitCursor);
                    if (form != null)
                    {
                        form.Cursor = Cursors.WaitCursor;
                    }
                    progress = Progress.ShowProgress(form, waitingTxt, maxProgress, barStyle, withDelay);
                    ProgressHash.Add(progressCode, progress);
                }
                // Lets the calling thread process pending window messages, such as the cursor
                // change, before the handle is returned.
                System.Windows.Forms.Application.DoEvents();
                return progress;
            }
            else
            {
                SetFormCursor(form, Cursors.Default);
                if(progress != null)
                {
                    // The entry is removed before Close, so a later show with the same code starts
                    // a new dialog.
                    ProgressHash.Remove(progressCode);
                    progress.Close();
                }
                progress = null;
                return null;
            }
        }
		
		private delegate void SetCursor(Form form, Cursor cursor);
		/// <summary>
		/// When called off the form's thread, it uses Invoke to run itself on that thread; on that
		/// second pass InvokeRequired is false, so it assigns the cursor. A null form is ignored.
		/// </summary>
		private static void SetFormCursor(Form form, Cursor cursor)
		{
			if(form == null)
			{
				return;
			}
			if(form.InvokeRequired)
			{
				SetCursor set = new SetCursor(SetFormCursor);
				form.Invoke(set, new object[]{form, cursor});
			}
			else
			{
				form.Cursor = cursor;
			}
		}

        /// <summary>
        /// Creates the table on first access, so SetWaitCursor never sees null.
        /// </summary>
        private static Hashtable ProgressHash
        {
            get
            {
                if (progressHash == null)
                {
                    progressHash = new Hashtable();
                }
                return progressHash;
            }
        }

        /// <summary>
        /// Signatures of the events in ProgressEvents and of the matching form handlers that
        /// ThreadStartFunction subscribes.
        /// </summary>
        public delegate void InitProgressEvent(string text, int MaxValue);
        public delegate void ProgressEvent();
        public delegate void SetProgressEvent(int progress);
    }
}
