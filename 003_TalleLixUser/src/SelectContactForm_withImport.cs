/*
 * A subclass of the contact dialog adds an "Import users" button for administrators. Its two
 * SelectContacts overloads repeat the base flow but call InsertImportButton before the dialog is
 * shown. The button opens ImportUsersDialog, and each RefreshRequired it raises reloads the pane's
 * users. The connection-state override extends the base handler so that the import button, like
 * OK, is enabled only while connected.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using TalleLix.Common;
using TeamServer.Client.SDK;
using System.Windows.Forms;

namespace TalleLix.User
{
    public class SelectContactForm_withImport : SelectContactForm
	{
        private Button b_importUsers;
        private System.ComponentModel.IContainer components;

        protected SelectContactForm_withImport(bool isAdmin, TalleLixUsersPane.ViewType viewType) : base(isAdmin, viewType) {}
        protected SelectContactForm_withImport(bool isAdmin, bool selfShow, TalleLixUsersPane.ViewType viewType) : base(isAdmin, selfShow, viewType) { }

        protected SelectContactForm_withImport(bool isAdmin, TalleLixUsersPane.ViewType viewType, TSAccount account) : base(isAdmin, viewType, account) {}
        protected SelectContactForm_withImport(bool isAdmin, bool selfShow, TalleLixUsersPane.ViewType viewType, TSAccount account) : base(isAdmin, selfShow, viewType, account) { }

        /// <summary>
        /// Only this signature and the account one are redeclared. The shorter inherited overloads
        /// still build a plain SelectContactForm without the button.
        /// </summary>
        public static Hashtable SelectContacts(Form parentForm, bool isAdmin, bool SelfShow, TalleLixUsersPane.ViewType viewType)
		{
            SelectContactForm_withImport sc = new SelectContactForm_withImport(isAdmin, SelfShow, viewType);
            sc.InsertImportButton();
			if (sc.ShowDialog(parentForm) == DialogResult.OK)
			{
				return sc.contacts;
			}
			else
				return null;
		}

        public static Hashtable SelectContacts(Form parentForm, bool isAdmin, bool SelfShow, TSAccount account, TalleLixUsersPane.ViewType viewType)
		{
            // The chained constructor applies the static SelfShow default, and the next line
            // overrides it with the argument.
            SelectContactForm_withImport sc = new SelectContactForm_withImport(isAdmin, viewType, account);
			sc.userPane.SelfShow = SelfShow;
            sc.InsertImportButton();
            if (sc.ShowDialog(parentForm) == DialogResult.OK)
			{
				sc.userPane.releaseOutlookContacts();
				return sc.contacts;
			}
			else
			{
				sc.userPane.releaseOutlookContacts();
				return null;
			}
		}

        private void InsertImportButton()
        {
            try
            {
                // Any exception while reading the current user counts as "not an administrator",
                // and no button is added.
                if (!TSSession.CurrentSession.CurrentUser.IsAdministrator) return;
            }
            catch
            {
                return;
            }
            this.b_importUsers = new System.Windows.Forms.Button();
            // The search is recursive because userPanel sits inside groupBox1 rather than directly
            // on the form. Anything other than exactly one Panel leaves the layout untouched.
            Control[] c = Controls.Find("userPanel", true);
            if ((c == null) || (c.Length != 1)) return;
            if (!(c[0] is Panel)) return;
            this.SuspendLayout();
            // 
            // b_importUsers
            // 
            this.b_importUsers.Location = new System.Drawing.Point(170, 235);
            this.b_importUsers.Name = "b_importUsers";
            this.b_importUsers.Size = new System.Drawing.Size(110, 23);
            this.b_importUsers.TabIndex = 0;
            this.b_importUsers.Text = "Import users";
            this.b_importUsers.UseVisualStyleBackColor = true; 
            this.Controls.Add(this.b_importUsers);
            this.ResumeLayout(false);

            Panel p = (Panel)c[0];
            // While the form grows by the button's height, the panel is anchored to the top only,
            // so it keeps its size and the extra space opens below it. Restoring the Bottom anchor
            // afterwards lets later resizes stretch it again.
            p.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.Size = new Size(this.Size.Width, this.Size.Height + this.b_importUsers.Height);
            p.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            
            // With the panel's designer values (Y 20, height 217), the button's Y is 20 + 217 + 5
            // = 242. Its X places the button's right edge 18 pixels in from the form's outer
            // width.
            this.b_importUsers.Location = new Point(this.Size.Width - b_importUsers.Size.Width - 18, p.Location.Y + p.Size.Height + 5);
            this.b_importUsers.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            // The button is a form-level control placed over groupBox1's area. Bringing it to the
            // front keeps the group box from covering it.
            this.b_importUsers.BringToFront();
            this.b_importUsers.Click += new EventHandler(b_importUsers_Click);
        }

        private void b_importUsers_Click(object sender, EventArgs e)
        {
            try
            {
                DomainAdminShared.Dialogs.ImportUsersDialog iud = new DomainAdminShared.Dialogs.ImportUsersDialog();
                iud.RefreshRequired += new EventHandler(iud_RefreshRequired);
                // The dialog is modal, so the handler stays attached only while it is open. Any
                // exception while creating or showing it is reported in a message box instead of
                // propagating.
                iud.ShowDialog(this);
                iud.RefreshRequired -= new EventHandler(iud_RefreshRequired);
                iud.Dispose();
            }
            catch (Exception)
            {
                MessageBox.Show(IconResources.ERR_IMPORTING_USERS, IconResources.IDD_WRN_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void iud_RefreshRequired(object sender, EventArgs e)
        {
            // Reloads the pane so that newly imported users can be picked in this same dialog.
            userPane.ReloadUsers();
        }

        protected override void TSSession_ConnectionStateChanged(ConnectionStateEnum state)
        {
            base.TSSession_ConnectionStateChanged(state);
            bool IsConnected = state == ConnectionStateEnum.Connected;
            // The button exists only after InsertImportButton passes the admin check. The event
            // can also fire before InsertImportButton runs, or for a form that never got the
            // button.
            if (b_importUsers != null)
                b_importUsers.Enabled = IsConnected;
        }

        /// <summary>
        /// Disposes this class's own components container, then lets the base chain dispose the
        /// base form's container.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.ClientSize = new System.Drawing.Size(292, 270);
            this.Name = "SelectContactForm_withImport";
            this.ResumeLayout(false);

        }
	}
}
