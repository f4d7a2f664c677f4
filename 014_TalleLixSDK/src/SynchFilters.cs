using System;
using System.Windows.Forms;
using OutShare.OlItems.Common;
using TeamServer.Client.OutlookItems;
using Synchronization = TeamServer.Client.OutlookItems.Synchronization;

namespace TalleLix.SDK
{
	/// <summary>
	/// Edits a folder's synchronization filter: the settings control of the folder's type and the
	/// attachments box. olFilter is the folder's own filter until OK builds a new one.
	/// </summary>
	public class SynchFilters : Form
	{
		public OlFilter olFilter;
		private OlFolder folder;
		private SynchSettingsCalendar calendarSettings;
		private SynchSettingsEmail emailSettings;
		private CheckBox checkBoxAttachments;
		private Button buttonOK;
		private Button buttonCancel;

		public SynchFilters(OlFolder folder)
		{
			this.folder = folder;
			olFilter = folder.SynchFilter;
			InitializeComponent();
			// Tasks and contacts keep private items and categories as the calendar does; its
			// control serves them without the birthdays box.
			switch (folder.FolderType)
			{
				case OlFolderType.Inbox:
				case OlFolderType.Drafts:
				case OlFolderType.Posts:
				case OlFolderType.Sent:
				case OlFolderType.olNotes:
					emailSettings = new SynchSettingsEmail();
					emailSettings.FillFields((Synchronization.OlMailFilter)olFilter);
					Controls.Add(emailSettings);
					break;
				default:
					calendarSettings = new SynchSettingsCalendar();
					Synchronization.OlCalendarFilter cf = olFilter as Synchronization.OlCalendarFilter;
					if (cf == null)
					{
						cf = new Synchronization.OlCalendarFilter();
						if (olFilter is Synchronization.OlTaskFilter)
						{
							Synchronization.OlTaskFilter tf = (Synchronization.OlTaskFilter)olFilter;
							cf.PrivateItems = tf.PrivateItems; cf.Categories = tf.Categories; cf.Include = tf.Include; cf.SynchCalendarWithCategories = tf.SynchTasksWithCategories;
						}
						else if (olFilter is Synchronization.OlContactFilter)
						{
							Synchronization.OlContactFilter tf = (Synchronization.OlContactFilter)olFilter;
							cf.PrivateItems = tf.PrivateItems; cf.Categories = tf.Categories; cf.Include = tf.Include; cf.SynchCalendarWithCategories = tf.SynchContactsWithCategories;
						}
						calendarSettings.Controls["checkBoxBirthdays"].Visible = false;
					}
					calendarSettings.FillFields(cf);
					Controls.Add(calendarSettings);
					break;
			}
			checkBoxAttachments.Checked = olFilter.Attachment;
		}

		private void buttonOK_Click(object sender, EventArgs e)
		{
			OlFilter result;
			if (emailSettings != null)
			{
				result = emailSettings.ReturnFilter();
				if (folder.SharingFilter is TeamServer.Client.OutlookItems.Sharing.OlMailFilter)
					emailSettings.ModifySharingFilter((TeamServer.Client.OutlookItems.Sharing.OlMailFilter)folder.SharingFilter);
			}
			else
			{
				Synchronization.OlCalendarFilter cf = calendarSettings.ReturnFilter();
				if (olFilter is Synchronization.OlTaskFilter)
				{
					Synchronization.OlTaskFilter tf = new Synchronization.OlTaskFilter();
					tf.PrivateItems = cf.PrivateItems; tf.Categories = cf.Categories; tf.Include = cf.Include; tf.SynchTasksWithCategories = cf.SynchCalendarWithCategories;
					result = tf;
				}
				else if (olFilter is Synchronization.OlContactFilter)
				{
					Synchronization.OlContactFilter tf = new Synchronization.OlContactFilter();
					tf.PrivateItems = cf.PrivateItems; tf.Categories = cf.Categories; tf.Include = cf.Include; tf.SynchContactsWithCategories = cf.SynchCalendarWithCategories;
					result = tf;
				}
				else
				{
					result = cf;
					if (folder.SharingFilter is TeamServer.Client.OutlookItems.Sharing.OlCalendarFilter)
						calendarSettings.ModifySharingFilter((TeamServer.Client.OutlookItems.Sharing.OlCalendarFilter)folder.SharingFilter);
				}
			}
			result.Attachment = checkBoxAttachments.Checked;
			// What is left out of synchronization cannot be shared either.
			if (result.Attachment)
				folder.SharingFilter.Attachment = false;
			olFilter = result;
			DialogResult = DialogResult.OK;
			Close();
		}

		private void InitializeComponent()
		{
			this.checkBoxAttachments = new System.Windows.Forms.CheckBox();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			this.checkBoxAttachments.AutoSize = true;
			this.checkBoxAttachments.Location = new System.Drawing.Point(10, 240);
			this.checkBoxAttachments.Name = "checkBoxAttachments";
			this.checkBoxAttachments.Text = "Do not synchronize attachments";
			this.buttonOK.Location = new System.Drawing.Point(170, 270);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.Text = "OK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(251, 270);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.Text = "Cancel";
			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(336, 302);
			this.Controls.Add(this.checkBoxAttachments);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SynchFilters";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Synchronization Filters";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
