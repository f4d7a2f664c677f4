/*
 * Shows a modal dialog where the user picks contacts from an embedded TalleLixUsersPane into a
 * "Selected" list. On OK it returns them as a Hashtable keyed by contact ID; on any other close it
 * returns null. The static SelectContacts overloads fill in defaults (view_both, the static
 * SelfShow) and build the form. The account overloads also lock the pane to one account and
 * release Outlook contacts after the dialog ends. While the form is open, OK is enabled only while
 * TSSession reports Connected.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using TalleLix.Common;
using System.Windows.Forms;
using TeamServer.Logger;
using OutShare.OlItems.Common;
using TeamServer.Client.OutlookItems;
using TeamServer.Client.SDK;

namespace TalleLix.User
{
	public class SelectContactForm : Form
	{

		protected TalleLixUsersPane userPane;
		protected bool				isAdmin;
		/// <summary>
		/// Static default for every overload that takes no SelfShow argument, so changing it
		/// affects all later dialogs.
		/// </summary>
		public static bool			SelfShow = false;
	    /// <summary>
	    /// Kept in a field so the very same handler can be detached in OnFormClosed and Dispose.
	    /// </summary>
	    private EventStateChangedHandler  event_connectionStateChanged;
        private System.ComponentModel.IContainer components;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.ListBox c_listContacts;
		private System.Windows.Forms.Button c_btnClear;
		private System.Windows.Forms.Button c_btnRemove;
		private System.Windows.Forms.Button c_btnAdd;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button button4;
		private System.Windows.Forms.Button c_btnOK;
		private System.Windows.Forms.Button c_btnCancel;
		private System.Windows.Forms.Panel userPanel;

		public static Hashtable SelectContacts(Form parentForm, bool isAdmin)
		{
			return SelectContacts(parentForm, isAdmin, TalleLixUsersPane.ViewType.view_both);
		}

		public static Hashtable SelectContacts(Form parentForm, bool isAdmin, TalleLixUsersPane.ViewType viewType)
		{
			return SelectContacts(parentForm, isAdmin, SelectContactForm.SelfShow, viewType);
		}

		/// <summary>
		/// An OK with nothing chosen returns an empty table, not null, so callers can tell it apart
		/// from Cancel.
		/// </summary>
		public static Hashtable SelectContacts(Form parentForm, bool isAdmin, bool SelfShow, TalleLixUsersPane.ViewType viewType)
		{
			SelectContactForm sc = new SelectContactForm(isAdmin, SelfShow, viewType);
			if (sc.ShowDialog(parentForm) == DialogResult.OK)
			{
				return sc.contacts;
			}
			else
				return null;
		}

		public static Hashtable SelectContacts(Form parentForm, bool isAdmin, TSAccount account)
		{
			return SelectContacts(parentForm, isAdmin, account, TalleLixUsersPane.ViewType.view_both);
		}

		public static Hashtable SelectContacts(Form parentForm, bool isAdmin, TSAccount account, TalleLixUsersPane.ViewType viewType)
		{
			return SelectContacts(parentForm, isAdmin, SelfShow, account, viewType);
		}

		/// <summary>
		/// The SelfShow argument is applied after construction and overrides what the constructor
		/// chain set; releaseOutlookContacts runs on both the OK and the cancel path.
		/// </summary>
		public static Hashtable SelectContacts(Form parentForm, bool isAdmin, bool SelfShow, TSAccount account, TalleLixUsersPane.ViewType viewType)
		{
			SelectContactForm	sc = new SelectContactForm(isAdmin, viewType, account);
			sc.userPane.SelfShow = SelfShow;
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

		/// <summary>
		/// Keyed by Contact.ID and kept in step with the items of c_listContacts by the Add, Remove
		/// and Clear handlers.
		/// </summary>
		internal Hashtable contacts = new Hashtable(10);
		private SelectContactForm()
		{
		}

		protected SelectContactForm(bool isAdmin, TalleLixUsersPane.ViewType viewType) : this(isAdmin, SelfShow, viewType) {}

		protected SelectContactForm(bool isAdmin, bool selfShow, TalleLixUsersPane.ViewType viewType)
		{
			InitializeComponent();

			this.isAdmin = isAdmin;
			userPane = new TalleLixUsersPane();
			userPane.AdminMode = isAdmin;
			userPane.SelfShow = selfShow;
			userPane.viewType = viewType;
			userPane.OnSelectionChanged += new EventHandler(userPane_OnSelectionChanged);
			userPane.OnSelectionDoubleClick += new EventHandler(userPane_OnSelectionDoubleClick);
			userPanel.Controls.Add(userPane);
			userPane.Dock = DockStyle.Fill;
            event_connectionStateChanged = new EventStateChangedHandler(TSSession_ConnectionStateChanged);
			// Removing before adding means the handler is attached once even if it was already
			// subscribed.
			TSSession.ConnectionStateChanged -= event_connectionStateChanged;
			TSSession.ConnectionStateChanged += event_connectionStateChanged;
		}

		/// <summary>
		/// Any state other than Connected disables OK; until the first event arrives, OK keeps its
		/// designer-enabled state.
		/// </summary>
		protected virtual void TSSession_ConnectionStateChanged(ConnectionStateEnum state)
		{
			bool IsConnected = state == ConnectionStateEnum.Connected;
			c_btnOK.Enabled = IsConnected;
		}

		/// <summary>
		/// OnFormClosed detaches the handler, so it is reattached each time the form becomes
		/// visible, again detaching first to avoid a double subscription.
		/// </summary>
		protected override void OnVisibleChanged(EventArgs e)
		{
			if (Visible)
			{
				TSSession.ConnectionStateChanged -= event_connectionStateChanged;
				TSSession.ConnectionStateChanged += event_connectionStateChanged;
			}
			base.OnVisibleChanged(e);
		}

		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			TSSession.ConnectionStateChanged -= event_connectionStateChanged;
			base.OnFormClosed(e);
		}

		protected SelectContactForm(bool isAdmin, TalleLixUsersPane.ViewType viewType, TSAccount account) : this(isAdmin, SelfShow, viewType, account) {}

		/// <summary>
		/// With a null account this behaves exactly like the three-argument constructor; otherwise
		/// the source combo is disabled so the pane stays on that account.
		/// </summary>
		protected SelectContactForm(bool isAdmin, bool selfShow, TalleLixUsersPane.ViewType viewType, TSAccount account) : this(isAdmin, selfShow, viewType)
		{
			if (account == null) return;
			this.isAdmin = isAdmin;
			userPane.c_combo_userSource.Enabled = false;
			userPane.SelectAccount(account);
		}


		/// <summary>
		/// Only the first selected contact is added on double-click; an empty selection does
		/// nothing.
		/// </summary>
		private void userPane_OnSelectionDoubleClick(object sender, EventArgs e)
		{
			TeamServer.Client.OutlookItems.Contact[] contacts = this.userPane.SelectedContacts;
			if (contacts.Length > 0)
				this.AddContact(contacts[0]);
		}

		private void userPane_OnSelectionChanged(object sender, EventArgs e)
		{
		}
		
		/// <summary>
		/// The Hashtable indexer yields null for a missing key, so a contact whose ID is already
		/// present returns early instead of reaching Add, which would throw on a duplicate key.
		/// </summary>
		private void AddContact(TeamServer.Client.OutlookItems.Contact theContact)
		{
			if (contacts[theContact.ID] != null) return;
			contacts.Add(theContact.ID, theContact);
			c_listContacts.Items.Add(theContact);
		}


		private void c_btnAdd_Click(object sender, System.EventArgs e)
		{
			TeamServer.Client.OutlookItems.Contact[] items = userPane.SelectedContacts;
			foreach (TeamServer.Client.OutlookItems.Contact theContact in items)
				AddContact(theContact);
		}

		private void c_btnClear_Click(object sender, System.EventArgs e)
		{
			contacts.Clear();
			c_listContacts.Items.Clear();

		}

		/// <summary>
		/// Removes just the single highlighted list entry and its ID; with no selection it does
		/// nothing.
		/// </summary>
		private void c_btnRemove_Click(object sender, System.EventArgs e)
		{
			TeamServer.Client.OutlookItems.Contact theContact = (TeamServer.Client.OutlookItems.Contact) c_listContacts.SelectedItem;
			if (theContact == null) return;
			c_listContacts.Items.Remove(theContact);
			contacts.Remove(theContact.ID);
		}

		/// <summary>
		/// Pane initialization waits until Load, after the constructor has docked it into
		/// userPanel.
		/// </summary>
		private void SelectContactForm_Load(object sender, System.EventArgs e)
		{
            userPane.Initialize();
		}

		private void button4_Click(object sender, System.EventArgs e)
		{
			if(isAdmin)
				OutShareHelp.ShowHelp(this, "Service_Account_Administration_console/Select_users_and_user_groups_to_set_access_to_Public_Folders.htm");
			else
				OutShareHelp.ShowHelp(this, "OutShare_Synchronizer/How_to_add_a_shared_folder_user_from_your_Service_Account_or_its_Department.htm");
		
		}
		#region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The static event would otherwise keep a reference to this disposed form.
			if( disposing )
			{
				TSSession.ConnectionStateChanged -= event_connectionStateChanged;
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		
		/// <summary>
		/// c_btnOK and c_btnCancel get DialogResult values, so clicking either ends ShowDialog with
		/// that result, which SelectContacts checks.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectContactForm));
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.userPanel = new System.Windows.Forms.Panel();
			this.c_listContacts = new System.Windows.Forms.ListBox();
			this.c_btnClear = new System.Windows.Forms.Button();
			this.c_btnRemove = new System.Windows.Forms.Button();
			this.c_btnAdd = new System.Windows.Forms.Button();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.label1 = new System.Windows.Forms.Label();
			this.button4 = new System.Windows.Forms.Button();
			this.c_btnOK = new System.Windows.Forms.Button();
			this.c_btnCancel = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| (System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
			this.groupBox1.Controls.Add(this.userPanel);
			this.groupBox1.Controls.Add(this.c_listContacts);
			this.groupBox1.Controls.Add(this.c_btnClear);
			this.groupBox1.Controls.Add(this.c_btnRemove);
			this.groupBox1.Controls.Add(this.c_btnAdd);
			this.groupBox1.Controls.Add(this.groupBox2);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Location = new System.Drawing.Point(3, 5);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(476, 388);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Users";
			// 
			// userPanel
			// 
			this.userPanel.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| (System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
			this.userPanel.Location = new System.Drawing.Point(6, 20);
			this.userPanel.Name = "userPanel";
			this.userPanel.Size = new System.Drawing.Size(467, 217);
			this.userPanel.TabIndex = 7;
			// 
			// c_listContacts
			// 
			this.c_listContacts.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.c_listContacts.FormattingEnabled = true;
			this.c_listContacts.Location = new System.Drawing.Point(108, 256);
			this.c_listContacts.Name = "c_listContacts";
			this.c_listContacts.Size = new System.Drawing.Size(353, 121);
			this.c_listContacts.TabIndex = 6;
			// 
			// c_btnClear
			// 
			this.c_btnClear.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.c_btnClear.Location = new System.Drawing.Point(11, 353);
			this.c_btnClear.Name = "c_btnClear";
			this.c_btnClear.Size = new System.Drawing.Size(75, 23);
			this.c_btnClear.TabIndex = 5;
			this.c_btnClear.Text = "Clear All";
			this.c_btnClear.Click += new System.EventHandler(this.c_btnClear_Click);
			// 
			// c_btnRemove
			// 
			this.c_btnRemove.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.c_btnRemove.Location = new System.Drawing.Point(11, 323);
			this.c_btnRemove.Name = "c_btnRemove";
			this.c_btnRemove.Size = new System.Drawing.Size(75, 23);
			this.c_btnRemove.TabIndex = 4;
			this.c_btnRemove.Text = "Remove <-";
			this.c_btnRemove.Click += new System.EventHandler(this.c_btnRemove_Click);
			// 
			// c_btnAdd
			// 
			this.c_btnAdd.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.c_btnAdd.Location = new System.Drawing.Point(11, 265);
			this.c_btnAdd.Name = "c_btnAdd";
			this.c_btnAdd.Size = new System.Drawing.Size(75, 23);
			this.c_btnAdd.TabIndex = 3;
			this.c_btnAdd.Text = "Add ->";
			this.c_btnAdd.Click += new System.EventHandler(this.c_btnAdd_Click);
			// 
			// groupBox2
			// 
			this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.groupBox2.Location = new System.Drawing.Point(65, 243);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(396, 5);
			this.groupBox2.TabIndex = 2;
			this.groupBox2.TabStop = false;
			// 
			// label1
			// 
			this.label1.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(10, 240);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(52, 13);
			this.label1.TabIndex = 1;
			this.label1.Text = "Selected ";
			// 
			// button4
			// 
			this.button4.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.button4.Location = new System.Drawing.Point(13, 404);
			this.button4.Name = "button4";
			this.button4.Size = new System.Drawing.Size(75, 23);
			this.button4.TabIndex = 1;
			this.button4.Text = "Help";
			this.button4.Click += new System.EventHandler(this.button4_Click);
			// 
			// c_btnOK
			// 
			this.c_btnOK.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.c_btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.c_btnOK.Location = new System.Drawing.Point(319, 404);
			this.c_btnOK.Name = "c_btnOK";
			this.c_btnOK.Size = new System.Drawing.Size(75, 23);
			this.c_btnOK.TabIndex = 2;
			this.c_btnOK.Text = "OK";
			// 
			// c_btnCancel
			// 
			this.c_btnCancel.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.c_btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.c_btnCancel.Location = new System.Drawing.Point(401, 404);
			this.c_btnCancel.Name = "c_btnCancel";
			this.c_btnCancel.Size = new System.Drawing.Size(75, 23);
			this.c_btnCancel.TabIndex = 3;
			this.c_btnCancel.Text = "Cancel";
			// 
			// SelectContactForm
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.ClientSize = new System.Drawing.Size(482, 430);
			this.Controls.Add(this.c_btnCancel);
			this.Controls.Add(this.c_btnOK);
			this.Controls.Add(this.button4);
			this.Controls.Add(this.groupBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SelectContactForm";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Select Contacts";
			this.Load += new System.EventHandler(this.SelectContactForm_Load);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

	}

}
