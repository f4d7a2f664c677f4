namespace SynchronizerApp.ConfirmationDlg
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using TalleLix.Common;
	using TalleLix.SDK;

	/// <summary>
	/// Tells the user that a change made in Outlook to a public or shared folder was not allowed
	/// and has been undone, and whom to ask for the permission.
	/// </summary>
	public class OnModify : Form
	{
		private PictureBox pictureBox1;
		private Label label1;
		private Label label2;
		private Button c_btnOK;

		public OnModify(string permissions, string owner, string email)
		{
			InitializeComponent();
			label1.Text = string.Format(label1.Text, permissions.ToLower());
			label2.Text = string.Format(label2.Text, owner, string.IsNullOrEmpty(email) ? "" : " (" + email + ")");
		}

		/// <summary>
		/// fromOutlook: the dialog is modal to the active Outlook window; otherwise it is shown
		/// without an owner.
		/// </summary>
		public static void DisplayDialog(string permissions, string owner, string email, bool fromOutlook)
		{
			using (OnModify dlg = new OnModify(permissions, owner, email))
			{
				if (fromOutlook)
					dlg.ShowDialog(new OutlookActiveWindow());
				else
					dlg.ShowDialog();
			}
		}

		private void InitializeComponent()
		{
			this.pictureBox1 = new PictureBox();
			this.label1 = new Label();
			this.label2 = new Label();
			this.c_btnOK = new Button();
			this.pictureBox1.Image = SynchResources.MB_ERRICON;
			this.pictureBox1.Location = new Point(13, 13);
			this.pictureBox1.Size = new Size(32, 32);
			this.label1.Location = new Point(52, 13);
			this.label1.Name = "label1";
			this.label1.Size = new Size(300, 30);
			this.label1.Text = "You do not have permissions to {0} items in this folder. The change has been undone.";
			this.label2.Location = new Point(52, 48);
			this.label2.Name = "label2";
			this.label2.Size = new Size(300, 30);
			this.label2.Text = "To get the permission please contact {0}{1}.";
			this.c_btnOK.DialogResult = DialogResult.OK;
			this.c_btnOK.Location = new Point(145, 86);
			this.c_btnOK.Name = "c_btnOK";
			this.c_btnOK.Size = new Size(75, 23);
			this.c_btnOK.Text = "OK";
			this.AcceptButton = this.c_btnOK;
			this.ClientSize = new Size(364, 121);
			this.Controls.AddRange(new Control[] { this.pictureBox1, this.label1, this.label2, this.c_btnOK });
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.TopMost = true;
			this.Text = OutShareSettings.ProductName;
		}
	}
}
