using System;
using System.Windows.Forms;
using OutShare.OlItems.Common;
using TeamServer.Client.OutlookItems;
using TeamServer.Client.OutlookItems.OlFilters.FirstSynch;

namespace TalleLix.SDK
{
	/// <summary>
	/// Asks what the first synchronization of a folder (or its resynchronization) leaves out and
	/// stores it as the folder's FirstSynchFilter on OK. Tasks leave out the completed ones, other
	/// folders the items older than the days given; a trial edition always filters, at most
	/// FirstSynchFilter.DefaultDaysInTrial days.
	/// </summary>
	public class FirstSynchronization : Form
	{
		private OlFolder folder;
		private bool isTrial;
		private CheckBox checkBoxDontSynch;
		private NumericUpDown numericDays;
		private Label labelDays;
		private Button buttonOK;
		private Button buttonCancel;

		public FirstSynchronization(OlFolder folder)
		{
			this.folder = folder;
			InitializeComponent();
			isTrial = TalleLix.Common.AboutForm.IsTrial;
			FirstSynchFilter filter = folder.FirstSynchFilter;
			if (filter == null)
				filter = isTrial ? FirstSynchFilter.FirstSynchFilterTrial() : new FirstSynchFilter(folder.FolderType);
			checkBoxDontSynch.Checked = filter.DontSynchronize;
			if (folder.FolderType == OlFolderType.Task)
			{
				checkBoxDontSynch.Text = "Do not synchronize completed tasks";
				numericDays.Visible = labelDays.Visible = false;
			}
			else
				numericDays.Value = Math.Max(filter.Days, 1);
			checkBoxDontSynch.Enabled = !isTrial;
			Text = "First Synchronization - " + folder.Name;
		}

		public FirstSynchronization(OlFolder folder, string caption)
			: this(folder)
		{
			Text = caption + " - " + folder.Name;
			buttonOK.Text = caption;
		}

		private void checkBoxDontSynch_CheckedChanged(object sender, EventArgs e)
		{
			numericDays.Enabled = checkBoxDontSynch.Checked;
		}

		private void buttonOK_Click(object sender, EventArgs e)
		{
			if (isTrial && numericDays.Value > FirstSynchFilter.DefaultDaysInTrial)
			{
				MessageBox.Show(this, string.Format(resources.IDD_WRN_TRIAL_MAXDAYS, FirstSynchFilter.DefaultDaysInTrial), resources.IDD_WRN_CAPTION,
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
				numericDays.Value = FirstSynchFilter.DefaultDaysInTrial;
				return;
			}
			FirstSynchFilter filter = new FirstSynchFilter();
			filter.DontSynchronize = checkBoxDontSynch.Checked;
			if (folder.FolderType != OlFolderType.Task)
				filter.Days = (int)numericDays.Value;
			folder.FirstSynchFilter = filter;
			DialogResult = DialogResult.OK;
			Close();
		}

		private void InitializeComponent()
		{
			this.checkBoxDontSynch = new System.Windows.Forms.CheckBox();
			this.numericDays = new System.Windows.Forms.NumericUpDown();
			this.labelDays = new System.Windows.Forms.Label();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.numericDays)).BeginInit();
			this.SuspendLayout();
			this.checkBoxDontSynch.AutoSize = true;
			this.checkBoxDontSynch.Location = new System.Drawing.Point(12, 15);
			this.checkBoxDontSynch.Name = "checkBoxDontSynch";
			this.checkBoxDontSynch.Text = "Do not synchronize items older than";
			this.checkBoxDontSynch.CheckedChanged += new System.EventHandler(this.checkBoxDontSynch_CheckedChanged);
			this.numericDays.Location = new System.Drawing.Point(30, 40);
			this.numericDays.Maximum = new decimal(new int[] { 3650, 0, 0, 0 });
			this.numericDays.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
			this.numericDays.Name = "numericDays";
			this.numericDays.Size = new System.Drawing.Size(60, 20);
			this.numericDays.Value = new decimal(new int[] { 30, 0, 0, 0 });
			this.labelDays.AutoSize = true;
			this.labelDays.Location = new System.Drawing.Point(96, 42);
			this.labelDays.Name = "labelDays";
			this.labelDays.Text = "days";
			this.buttonOK.Location = new System.Drawing.Point(124, 80);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(90, 23);
			this.buttonOK.Text = "OK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(220, 80);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.Text = "Cancel";
			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(307, 115);
			this.Controls.Add(this.checkBoxDontSynch);
			this.Controls.Add(this.numericDays);
			this.Controls.Add(this.labelDays);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FirstSynchronization";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			((System.ComponentModel.ISupportInitialize)(this.numericDays)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
