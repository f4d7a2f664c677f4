using System.Drawing;
using System.Windows.Forms;
using OutShare.OlItems.Common;

namespace TeamServer.Client.OutlookItems
{
	/// <summary>
	/// Asks whether a folder another user shared is to be synchronized; Yes or No is the answer
	/// (SynchEventsHandler.OnSharedFolderAdded).
	/// </summary>
	public class SharingConfirmDlg : Form
	{
		public SharingConfirmDlg(string userName, string folderName, string folderRelativePath, int folderType)
		{
			Text = "OutShare";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterScreen;
			MaximizeBox = MinimizeBox = false;
			ClientSize = new Size(380, 130);

			Label label = new Label();
			label.SetBounds(12, 12, 356, 70);
			label.Text = string.Format("{0} shares the {1} folder \"{2}\" ({3}) with you.\r\nDo you want to synchronize it?",
				userName, (OlFolderType)folderType, folderName, folderRelativePath);

			Button yes = new Button();
			yes.SetBounds(206, 92, 75, 25);
			yes.Text = "&Yes";
			yes.DialogResult = DialogResult.Yes;

			Button no = new Button();
			no.SetBounds(293, 92, 75, 25);
			no.Text = "&No";
			no.DialogResult = DialogResult.No;

			Controls.AddRange(new Control[] { label, yes, no });
			AcceptButton = yes;
			CancelButton = no;
		}
	}
}
