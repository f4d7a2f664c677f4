/*
 * A dialog for a folder that could not be deleted; the folder name is appended to its title.
 * Callers read both check boxes after it closes. While the delete box is checked, both handlers
 * keep the do-not-synchronize box checked.
 */
namespace SynchronizerApp.ConfirmationDlg
{
	using System;
	using System.Windows.Forms;

	public partial class OnDelete : Form
	{
		public bool DoNotSynch { get { return c_cbDoNotSynch.Checked; } }
		public bool DeleteFolder { get { return c_cbDelete.Checked; } set { c_cbDelete.Checked = value; } }

		public OnDelete(string folderName)
		{
			InitializeComponent();
			this.Text += folderName;
		}

		private void c_cbDelete_CheckedChanged(object sender, EventArgs e)
		{
			if (c_cbDelete.Checked) c_cbDoNotSynch.Checked = true;
		}

		private void c_cbDoNotSynch_CheckedChanged(object sender, EventArgs e)
		{
			if (c_cbDelete.Checked) c_cbDoNotSynch.Checked = true;
		}
	}
}
