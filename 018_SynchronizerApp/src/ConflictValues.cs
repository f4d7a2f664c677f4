using System;
using System.Drawing;
using System.Windows.Forms;

namespace SynchronizerApp
{
	/// <summary>
	/// One conflicting field of ItemMerging in full: the local and the server value (both can be
	/// edited) and which of them is kept.
	/// </summary>
	public class ConflictValues : Form
	{
		private Label lblLocal;
		private Label lblServer;
		private TextBox txtLocal;
		private TextBox txtServer;
		private RadioButton rbUseLocal;
		private RadioButton rbUseServer;
		private Button btnOK;
		private Button btnCancel;

		public ConflictValues()
		{
			InitializeComponent();
		}

		public string LocalFieldName
		{
			get { return lblLocal.Text; }
			set { lblLocal.Text = value; }
		}

		public string ServerFieldName
		{
			get { return lblServer.Text; }
			set { lblServer.Text = value; }
		}

		public string LocalFieldValue
		{
			get { return txtLocal.Text; }
			set { txtLocal.Text = value; }
		}

		public string ServerFieldValue
		{
			get { return txtServer.Text; }
			set { txtServer.Text = value; }
		}

		public bool UseLocal
		{
			get { return rbUseLocal.Checked; }
			set { rbUseLocal.Checked = value; rbUseServer.Checked = !value; }
		}

		private void InitializeComponent()
		{
			lblLocal = new Label();
			lblServer = new Label();
			txtLocal = new TextBox();
			txtServer = new TextBox();
			rbUseLocal = new RadioButton();
			rbUseServer = new RadioButton();
			btnOK = new Button();
			btnCancel = new Button();
			rbUseLocal.Location = new Point(12, 8);
			rbUseLocal.Size = new Size(110, 20);
			rbUseLocal.Text = "Use local";
			lblLocal.Location = new Point(125, 10);
			lblLocal.Size = new Size(240, 18);
			txtLocal.Location = new Point(12, 30);
			txtLocal.Size = new Size(353, 90);
			txtLocal.Multiline = true;
			txtLocal.ScrollBars = ScrollBars.Vertical;
			txtLocal.Name = "txtLocal";
			rbUseServer.Location = new Point(12, 128);
			rbUseServer.Size = new Size(110, 20);
			rbUseServer.Text = "Use server";
			lblServer.Location = new Point(125, 130);
			lblServer.Size = new Size(240, 18);
			txtServer.Location = new Point(12, 150);
			txtServer.Size = new Size(353, 90);
			txtServer.Multiline = true;
			txtServer.ScrollBars = ScrollBars.Vertical;
			txtServer.Name = "txtServer";
			btnOK.DialogResult = DialogResult.OK;
			btnOK.Location = new Point(209, 250);
			btnOK.Size = new Size(75, 23);
			btnOK.Text = "OK";
			btnCancel.DialogResult = DialogResult.Cancel;
			btnCancel.Location = new Point(290, 250);
			btnCancel.Size = new Size(75, 23);
			btnCancel.Text = "Cancel";
			AcceptButton = btnOK;
			CancelButton = btnCancel;
			ClientSize = new Size(377, 285);
			Controls.AddRange(new Control[] { rbUseLocal, lblLocal, txtLocal, rbUseServer, lblServer, txtServer, btnOK, btnCancel });
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowIcon = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = "Conflict values";
		}
	}
}
