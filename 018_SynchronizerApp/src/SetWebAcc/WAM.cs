using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using TalleLix.Common;
using TeamServer.Client.SDK;

namespace SetWebAcc
{
	/// <summary>
	/// Web access management: the current user's links on the server, each of which can be removed.
	/// </summary>
	public class WAM : Form
	{
		private DataGridView dgvLinks;
		private Button btnDelete;
		private Button btnClose;

		protected WAM()
		{
			InitializeComponent();
			LoadLinks();
		}

		public static void createForm(IWin32Window owner)
		{
			using (WAM form = new WAM())
				form.ShowDialog(owner);
		}

		private void LoadLinks()
		{
			dgvLinks.DataSource = TSExternalAccess.GetLinks(TSSession.CurrentSession.CurrentUserID);
		}

		private void btnDelete_Click(object sender, EventArgs e)
		{
			foreach (DataGridViewRow row in dgvLinks.SelectedRows)
				TSExternalAccess.DeleteLinkByID(Convert.ToInt32(((DataRowView)row.DataBoundItem)["EntryID"]));
			LoadLinks();
		}

		private void InitializeComponent()
		{
			dgvLinks = new DataGridView();
			btnDelete = new Button();
			btnClose = new Button();
			dgvLinks.Location = new Point(12, 12);
			dgvLinks.Size = new Size(460, 200);
			dgvLinks.ReadOnly = true;
			dgvLinks.AllowUserToAddRows = false;
			dgvLinks.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			dgvLinks.Name = "dgvLinks";
			btnDelete.Location = new Point(316, 222);
			btnDelete.Size = new Size(75, 23);
			btnDelete.Text = "Delete";
			btnDelete.Name = "btnDelete";
			btnDelete.Click += new EventHandler(btnDelete_Click);
			btnClose.DialogResult = DialogResult.Cancel;
			btnClose.Location = new Point(397, 222);
			btnClose.Size = new Size(75, 23);
			btnClose.Text = "Close";
			CancelButton = btnClose;
			ClientSize = new Size(484, 257);
			Controls.AddRange(new Control[] { dgvLinks, btnDelete, btnClose });
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterScreen;
			Text = OutShareSettings.ProductName + " - Web access management";
		}
	}
}
