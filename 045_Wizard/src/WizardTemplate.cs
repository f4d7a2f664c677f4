using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Wizard
{
    /// <summary>
    /// The wizard form: shows one page at a time above the Back / Next / Cancel buttons. Next asks
    /// the page (BeforeNext) and goes to its NextPage; a last page, or one without a next page,
    /// closes the wizard with OK. The pages passed stay on a stack for Back.
    /// </summary>
    public class WizardTemplate : Form
    {
        private Panel pagePanel;
        private GroupBox groupBox1;
        private Button btnBack;
        internal Button btnNext;
        private Button btnCancel;

        private WizardPage currentPage;
        private Stack<WizardPage> previousPages = new Stack<WizardPage>();
        /// <summary>
        /// Every page shown, for OnClose/OnClosed.
        /// </summary>
        private List<WizardPage> shownPages = new List<WizardPage>();

        public WizardTemplate()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Makes the wizard form with the first page shown; the caller shows the form.
        /// </summary>
        public static WizardTemplate StartWizard(WizardPage firstPage)
        {
            WizardTemplate template = new WizardTemplate();
            template.ShowPage(firstPage);
            return template;
        }

        private void ShowPage(WizardPage page)
        {
            if (currentPage != null)
                pagePanel.Controls.Remove(currentPage);
            currentPage = page;
            if (!shownPages.Contains(page))
                shownPages.Add(page);
            page.wizard = this;
            page.Location = new Point(0, 0);
            pagePanel.Size = page.Size;
            this.ClientSize = new Size(page.Width, page.Height + 48);
            pagePanel.Controls.Add(page);

            btnBack.Enabled = previousPages.Count > 0;
            btnNext.Enabled = true;
            btnNext.Text = page.IsLastPage ? "&Finish" : "&Next >";
            page.BeforeActivate();
        }

        public void btnNext_Click(object sender, EventArgs e)
        {
            if (!currentPage.BeforeNext())
                return;

            WizardPage next = currentPage.IsLastPage ? null : currentPage.NextPage;
            if (next == null)
            {
                this.DialogResult = DialogResult.OK;
                Close();
                return;
            }
            previousPages.Push(currentPage);
            ShowPage(next);
        }

        private void btnBack_Click(object sender, EventArgs e)
        {
            if (previousPages.Count == 0 || !currentPage.BeforeBack())
                return;
            ShowPage(previousPages.Pop());
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            Close();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // A page that is still working (e.g. saving) keeps the wizard open.
            if (currentPage != null && currentPage.CanClosePage == WizardPage.CanClosePage_States.CanNot)
            {
                e.Cancel = true;
                return;
            }
            base.OnFormClosing(e);
            if (e.Cancel)
                return;
            foreach (WizardPage page in shownPages)
                page.OnClose();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
            foreach (WizardPage page in shownPages)
                page.OnClosed();
        }

        private void InitializeComponent()
        {
            this.pagePanel = new System.Windows.Forms.Panel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnBack = new System.Windows.Forms.Button();
            this.btnNext = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // pagePanel
            // 
            this.pagePanel.Location = new System.Drawing.Point(0, 0);
            this.pagePanel.Name = "pagePanel";
            this.pagePanel.Size = new System.Drawing.Size(400, 280);
            this.pagePanel.TabIndex = 0;
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Location = new System.Drawing.Point(0, 283);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(400, 2);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            // 
            // btnBack
            // 
            this.btnBack.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBack.Location = new System.Drawing.Point(148, 296);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new System.Drawing.Size(75, 23);
            this.btnBack.TabIndex = 2;
            this.btnBack.Text = "< &Back";
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
            // 
            // btnNext
            // 
            this.btnNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnNext.Location = new System.Drawing.Point(229, 296);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(75, 23);
            this.btnNext.TabIndex = 3;
            this.btnNext.Text = "&Next >";
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Location = new System.Drawing.Point(315, 296);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // WizardTemplate
            // 
            this.AcceptButton = this.btnNext;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(400, 328);
            this.Controls.Add(this.pagePanel);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnBack);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WizardTemplate";
            this.ShowInTaskbar = true;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = Application.ProductName;
            this.ResumeLayout(false);
        }
    }
}
