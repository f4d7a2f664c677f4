using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using TalleLix.Common;
using TeamServer.Client.SDK;

namespace SetWebAcc
{
	/// <summary>
	/// Web access to one folder or item: its link on the server (TSExternalAccess), made with an
	/// expiration date, or removed.
	/// </summary>
	public class SetWebAccess : Form
	{
		private readonly int itemID;
		private Label lblItem;
		private DateTimePicker dtpExpiration;
		private TextBox txtLink;
		private Button btnCreate;
		private Button btnDelete;
		private Button btnClose;

		protected SetWebAccess(int itemID, string name, string path)
		{
			this.itemID = itemID;
			InitializeComponent();
			lblItem.Text = string.Format(lblItem.Text, name, path);
			ShowLink(TSExternalAccess.GetLink(itemID, TSSession.CurrentSession.CurrentUserID));
		}

		public static void createForm(IWin32Window owner, int itemID, string name, string path)
		{
			using (SetWebAccess form = new SetWebAccess(itemID, name, path))
				form.ShowDialog(owner);
		}

		private void ShowLink(DataTable link)
		{
			bool exists = link != null && link.Rows.Count > 0;
			txtLink.Text = exists ? Convert.ToString(link.Rows[0]["LinkName"]) : "";
			if (exists)
				dtpExpiration.Value = Convert.ToDateTime(link.Rows[0]["ExpirationDate"]);
			btnCreate.Enabled = !exists;
			btnDelete.Enabled = exists;
		}

		private void btnCreate_Click(object sender, EventArgs e)
		{
			ShowLink(TSExternalAccess.CreateLink(itemID, TSSession.CurrentSession.CurrentUserID, dtpExpiration.Value));
		}

		private void btnDelete_Click(object sender, EventArgs e)
		{
			TSExternalAccess.DeleteLink(txtLink.Text);
			ShowLink(null);
		}

		private void InitializeComponent()
		{
			lblItem = new Label();
			dtpExpiration = new DateTimePicker();
			txtLink = new TextBox();
			btnCreate = new Button();
			btnDelete = new Button();
			btnClose = new Button();
			lblItem.Location = new Point(12, 9);
			lblItem.Size = new Size(360, 30);
			lblItem.Text = "Web access to {0} ({1}), valid until:";
			dtpExpiration.Location = new Point(12, 42);
			dtpExpiration.Size = new Size(200, 20);
			dtpExpiration.Value = DateTime.Today.AddDays(30);
			txtLink.Location = new Point(12, 70);
			txtLink.Size = new Size(360, 20);
			txtLink.ReadOnly = true;
			txtLink.Name = "txtLink";
			btnCreate.Location = new Point(135, 100);
			btnCreate.Size = new Size(75, 23);
			btnCreate.Text = "Create";
			btnCreate.Name = "btnCreate";
			btnCreate.Click += new EventHandler(btnCreate_Click);
			btnDelete.Location = new Point(216, 100);
			btnDelete.Size = new Size(75, 23);
			btnDelete.Text = "Delete";
			btnDelete.Name = "btnDelete";
			btnDelete.Click += new EventHandler(btnDelete_Click);
			btnClose.DialogResult = DialogResult.Cancel;
			btnClose.Location = new Point(297, 100);
			btnClose.Size = new Size(75, 23);
			btnClose.Text = "Close";
			CancelButton = btnClose;
			ClientSize = new Size(384, 135);
			Controls.AddRange(new Control[] { lblItem, dtpExpiration, txtLink, btnCreate, btnDelete, btnClose });
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterScreen;
			Text = OutShareSettings.ProductName + " - Web access";
		}
	}
}
