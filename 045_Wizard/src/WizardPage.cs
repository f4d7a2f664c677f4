using System;
using System.Drawing;
using System.Windows.Forms;

namespace Wizard
{
    /// <summary>
    /// One page of a wizard. The WizardTemplate shows it, calls BeforeActivate each time it comes
    /// into view, BeforeNext/BeforeBack before leaving it, and OnClose/OnClosed when the wizard
    /// closes. A page without a next page (NextPage null) or marked IsLastPage ends the wizard.
    /// </summary>
    public class WizardPage : UserControl
    {
        /// <summary>
        /// Whether the wizard may be closed while the page is shown.
        /// </summary>
        public enum CanClosePage_States
        {
            CanNot,
            CanClose
        }

        /// <summary>
        /// The wizard that shows this page; set by the template before BeforeActivate.
        /// </summary>
        internal WizardTemplate wizard;

        /// <summary>
        /// Set by an account page once its login succeeded.
        /// </summary>
        public bool loginSuccess = false;

        public WizardPage()
        {
            this.Size = new Size(400, 280);
        }

        protected internal virtual void BeforeActivate()
        {
        }

        public virtual bool BeforeNext()
        {
            return true;
        }

        public virtual bool BeforeBack()
        {
            return true;
        }

        public virtual WizardPage NextPage
        {
            get { return null; }
        }

        public virtual bool IsLastPage
        {
            get { return false; }
        }

        public virtual CanClosePage_States CanClosePage
        {
            get { return CanClosePage_States.CanClose; }
        }

        /// <summary>
        /// Called for every page the wizard showed, when the wizard is closing.
        /// </summary>
        protected internal virtual void OnClose()
        {
        }

        /// <summary>
        /// Called for every page the wizard showed, after the wizard closed.
        /// </summary>
        protected internal virtual void OnClosed()
        {
        }

        protected void EnableNext(bool enable)
        {
            if (wizard != null)
                wizard.btnNext.Enabled = enable;
        }

        protected void NextName(string name)
        {
            if (wizard != null)
                wizard.btnNext.Text = name;
        }
    }

    /// <summary>
    /// A page of the larger size.
    /// </summary>
    public class WizardLargePage : WizardPage
    {
        public WizardLargePage()
        {
            this.Size = new Size(528, 300);
        }
    }
}
