using System;
using System.Drawing;
using System.Windows.Forms;

namespace TalleLix.User
{
	/// <summary>
	/// Asks whether to skip a contact that cannot be shared with: Yes skips this one, No skips it
	/// and every later one of the same kind, Cancel stops.
	/// </summary>
	public class SkipDlg : Form
	{
		private System.Windows.Forms.Label c_lblText;
		private System.Windows.Forms.Button c_btnSkip;
		private System.Windows.Forms.Button c_btnSkipAll;
		private System.Windows.Forms.Button c_btnCancel;

		public static DialogResult Show(IWin32Window owner, string text)
		{
			using (SkipDlg dlg = new SkipDlg())
			{
				dlg.c_lblText.Text = text;
				Form parent = owner as Form;
				if (parent != null)
					dlg.Text = parent.Text;
				return dlg.ShowDialog(owner);
			}
		}

		private SkipDlg()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.c_lblText = new System.Windows.Forms.Label();
			this.c_btnSkip = new System.Windows.Forms.Button();
			this.c_btnSkipAll = new System.Windows.Forms.Button();
			this.c_btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// c_lblText
			// 
			this.c_lblText.Location = new System.Drawing.Point(12, 9);
			this.c_lblText.Name = "c_lblText";
			this.c_lblText.Size = new System.Drawing.Size(320, 60);
			this.c_lblText.TabIndex = 0;
			// 
			// c_btnSkip
			// 
			this.c_btnSkip.DialogResult = System.Windows.Forms.DialogResult.Yes;
			this.c_btnSkip.Location = new System.Drawing.Point(95, 76);
			this.c_btnSkip.Name = "c_btnSkip";
			this.c_btnSkip.Size = new System.Drawing.Size(75, 23);
			this.c_btnSkip.TabIndex = 1;
			this.c_btnSkip.Text = "&Skip";
			// 
			// c_btnSkipAll
			// 
			this.c_btnSkipAll.DialogResult = System.Windows.Forms.DialogResult.No;
			this.c_btnSkipAll.Location = new System.Drawing.Point(176, 76);
			this.c_btnSkipAll.Name = "c_btnSkipAll";
			this.c_btnSkipAll.Size = new System.Drawing.Size(75, 23);
			this.c_btnSkipAll.TabIndex = 2;
			this.c_btnSkipAll.Text = "Skip &All";
			// 
			// c_btnCancel
			// 
			this.c_btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.c_btnCancel.Location = new System.Drawing.Point(257, 76);
			this.c_btnCancel.Name = "c_btnCancel";
			this.c_btnCancel.Size = new System.Drawing.Size(75, 23);
			this.c_btnCancel.TabIndex = 3;
			this.c_btnCancel.Text = "Cancel";
			// 
			// SkipDlg
			// 
			this.AcceptButton = this.c_btnSkip;
			this.CancelButton = this.c_btnCancel;
			this.ClientSize = new System.Drawing.Size(344, 111);
			this.Controls.Add(this.c_btnCancel);
			this.Controls.Add(this.c_btnSkipAll);
			this.Controls.Add(this.c_btnSkip);
			this.Controls.Add(this.c_lblText);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SkipDlg";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.ResumeLayout(false);
		}
	}
}
