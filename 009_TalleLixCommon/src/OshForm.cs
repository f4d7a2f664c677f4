using System;
using System.Threading;
using System.Windows.Forms;
using System.ComponentModel;

namespace TalleLix.Common
{
    public class OshForm : System.Windows.Forms.Form
    {
        #region GLOBAL MEMBERS

        /// <summary>
        /// A single instance shared by all OshForm subclasses, so only one such window is open at a
        /// time.
        /// </summary>
        protected static OshForm form;
        protected static object synchForm = new object();

        #endregion
        
        #region DELEGATE of ACTION

        public delegate void DoAction();
        public DoAction DoActivate;

        #endregion

        private Form parentForm;
        private static EventHandler FormHandleCreated;
        private static SendOrPostCallback EventPerformActivate;
        private static AsyncOperation asynchFocus;
        private System.ComponentModel.IContainer components = null;

        #region STATIC MEMBERS


        public static OshForm ActiveForm
        {
            get { return form; }
        }
        /// <summary>
        /// Returns true once the form has been shown (for a modal form, after it closes). Returns
        /// false when an open form was only brought to the front.
        /// </summary>
        protected static bool InvokeForm(bool isModal)
        {
            //This action is for invoking the "InSynch" or "Synch And Sharing" form
            //if the form asked was not already instantiated than launch it
            if (!form.IsHandleCreated) 
            {
                if (isModal)
                    form.ShowDialog(form.parentForm);
                else
                    form.Show(form.parentForm);

                // ShowDialog returns only after the form closes, so it is disposed and cleared
                // here, and the next CreateForm builds a new one.
                if (isModal)
                lock (form)
                {
                    //After closing it delete it for the next launching
                    form.Dispose();
                    form = null;
                }                
            }
            else
            {
                //if the form is the "Synch and Sharing" form and already exist than activate it
                if (form.IsHandleCreated)
                {
                    if (form.InvokeRequired)
                        form.Invoke(form.DoActivate);
                    else
                    {
                        form.BringToFront();
                        form.Focus();
                    }
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Returns false when an open form of another type is activated in its place; the caller
        /// should not show anything then.
        /// </summary>
        protected static bool CreateForm(Form parent, Type type)
        {
            //This action is for check if is running the "Synch And Sharing" form and the request it's for the "In Synch" form
            //and the reverse action too.. And for the strange case fot the "Synch And Sharing" form that do not get the focus 
            //when already the form is visible...
            if (form == null || form.IsDisposed || !form.IsHandleCreated)
            {
                lock (synchForm)
                {
                    // Checked again under the lock so that two threads cannot both create a form.
                    if (form == null || form.IsDisposed || !form.IsHandleCreated)
                    {
                        // The second argument allows non-public constructors. The type must derive
                        // from OshForm, or the cast throws InvalidCastException.
                        form = (OshForm)Activator.CreateInstance(type, true);
                        form.parentForm = parent;

                        FormHandleCreated = new EventHandler(Form_HandleCreated);
                        form.HandleCreated += FormHandleCreated;
                    }
                    else if (form.GetType() != type)
                    {
                        form.PerformActivate();
                        return false;
                    }
                }
                // Must be set before the form's handle exists, because Form_HandleCreated posts
                // it.
                EventPerformActivate = new SendOrPostCallback(EventPerformActivated);
            }
            return true;
        }
        private static void EventPerformActivated(object state)
        {
            // The form may have been disposed and cleared before the posted callback runs.
            if (form == null)
                return;
            form.Activate();
            form.BringToFront();
            form.Focus();
        }
        private static void Form_HandleCreated(object sender, EventArgs e)
        {
            // Unsubscribes itself, so activation happens only for the first handle creation.
            form.HandleCreated -= OshForm.FormHandleCreated;
            if (form.InvokeRequired)
                form.Invoke(form.DoActivate);
            else
            {
                // Posting through the current synchronization context defers activation until
                // handle creation has finished and the message loop is running.
                asynchFocus = AsyncOperationManager.CreateOperation(new object());
                asynchFocus.Post(EventPerformActivate, new object());
            }
        }
        #endregion

        public virtual void PerformActivate()
        {
            // DoActivate points back to PerformActivate, so Invoke re-enters this method on the
            // form's thread.
            if (form.InvokeRequired)
                form.Invoke(form.DoActivate);
            else
            {
                form.BringToFront();
                form.Focus();
                this.Activate();
            }
        }

        public OshForm()
        {
            DoActivate = new DoAction(PerformActivate);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Text = "OshForm";
        }
    }
}
