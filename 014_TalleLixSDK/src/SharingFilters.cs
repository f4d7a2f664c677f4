using System;
using System.Windows.Forms;
using OutShare.OlItems.Common;
using TeamServer.Client.OutlookItems;
using TalleLix.SDK.SharingSettingsUserControls;
using Sharing = TeamServer.Client.OutlookItems.Sharing;
using Synchronization = TeamServer.Client.OutlookItems.Synchronization;

namespace TalleLix.SDK
{
	/// <summary>
	/// Edits a folder's sharing filter with the settings control of the folder's type. The control
	/// works on a copy, so olFilter stays the folder's own filter unless OK is pressed.
	/// </summary>
	public class SharingFilters : Form
	{
		public OlFilter olFilter;
		private SharingSettingsCalendar calendarSettings;
		private SharingSettingsEmail emailSettings;
		private SharingSettingsContacts contactSettings;
		private SharingSettingsEmail.TypeOfEmail typeOfEmail;
		private CheckBox checkBoxAttachments;
		private Button buttonOK;
		private Button buttonCancel;

		public SharingFilters(OlFolder folder)
		{
			olFilter = folder.SharingFilter;
			OlFilter copy = (OlFilter)olFilter.Clone();
			InitializeComponent();
			UserControl settings;
			if (copy is Sharing.OlCalendarFilter)
			{
				calendarSettings = new SharingSettingsCalendar();
				calendarSettings.FillFields((Sharing.OlCalendarFilter)copy, folder.SynchFilter as Synchronization.OlCalendarFilter, folder);
				settings = calendarSettings;
			}
			else if (copy is Sharing.OlMailFilter)
			{
				typeOfEmail = copy is Sharing.Sent ? SharingSettingsEmail.TypeOfEmail.outgoing : SharingSettingsEmail.TypeOfEmail.incoming;
				emailSettings = new SharingSettingsEmail(typeOfEmail);
				emailSettings.FillFields((Sharing.OlMailFilter)copy, typeOfEmail, folder.SynchFilter as Synchronization.OlMailFilter, folder);
				settings = emailSettings;
			}
			else
			{
				// Tasks' sharing filter is a contacts filter with the assignment rule added.
				contactSettings = new SharingSettingsContacts();
				contactSettings.FillFields((Sharing.OlContactFilter)copy, null, folder);
				settings = contactSettings;
			}
			Controls.Add(settings);
			checkBoxAttachments.Top = settings.Bottom + 5;
			buttonOK.Top = buttonCancel.Top = checkBoxAttachments.Bottom + 10;
			ClientSize = new System.Drawing.Size(ClientSize.Width, buttonOK.Bottom + 10);
			checkBoxAttachments.Checked = copy.Attachment;
			// Attachments kept out of synchronization cannot be shared.
			checkBoxAttachments.Enabled = !folder.SynchFilter.Attachment;
			olCopy = copy;
		}
		private OlFilter olCopy;

		private void buttonOK_Click(object sender, EventArgs e)
		{
			OlFilter result;
			if (calendarSettings != null)
				result = calendarSettings.ReturnFilter();
			else if (emailSettings != null)
				result = emailSettings.ReturnFilter(typeOfEmail);
			else
				result = contactSettings.ReturnFilter();
			if (result == null)
				result = olCopy;
			result.Attachment = checkBoxAttachments.Checked;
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
			this.checkBoxAttachments.Location = new System.Drawing.Point(10, 290);
			this.checkBoxAttachments.Name = "checkBoxAttachments";
			this.checkBoxAttachments.Text = "Do not share attachments";
			this.buttonOK.Location = new System.Drawing.Point(170, 320);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.Text = "OK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(251, 320);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.Text = "Cancel";
			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(336, 352);
			this.Controls.Add(this.checkBoxAttachments);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SharingFilters";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Sharing Filters";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
