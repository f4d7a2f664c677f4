using System;
using System.Windows.Forms;

namespace TalleLix.SDK
{
	/// <summary>
	/// A Yes/No question with a check box (e.g. "apply this to all"). ApplyThisSetting keeps the
	/// last answer, so a caller that sees CheckBoxChecked can reuse it without asking again.
	/// </summary>
	public class MsgBoxWithCheckBox : Form
	{
		protected Label labelMessage;
		protected CheckBox checkBox;
		private Button buttonYes;
		private Button buttonNo;
		private bool applyThisSetting;

		public MsgBoxWithCheckBox()
		{
			InitializeComponent();
		}

		public string Message
		{
			get { return labelMessage.Text; }
			set { labelMessage.Text = value; }
		}

		public string CheckBoxText
		{
			get { return checkBox.Text; }
			set { checkBox.Text = value; }
		}

		public bool CheckBoxChecked
		{
			get { return checkBox.Checked; }
		}

		public bool ApplyThisSetting
		{
			get { return applyThisSetting; }
		}

		private void buttonYes_Click(object sender, EventArgs e)
		{
			applyThisSetting = true;
		}

		private void buttonNo_Click(object sender, EventArgs e)
		{
			applyThisSetting = false;
		}

		private void InitializeComponent()
		{
			this.labelMessage = new System.Windows.Forms.Label();
			this.checkBox = new System.Windows.Forms.CheckBox();
			this.buttonYes = new System.Windows.Forms.Button();
			this.buttonNo = new System.Windows.Forms.Button();
			this.SuspendLayout();
			this.labelMessage.Location = new System.Drawing.Point(12, 12);
			this.labelMessage.Name = "labelMessage";
			this.labelMessage.Size = new System.Drawing.Size(300, 45);
			this.checkBox.AutoSize = true;
			this.checkBox.Location = new System.Drawing.Point(15, 62);
			this.checkBox.Name = "checkBox";
			this.buttonYes.DialogResult = System.Windows.Forms.DialogResult.Yes;
			this.buttonYes.Location = new System.Drawing.Point(156, 92);
			this.buttonYes.Name = "buttonYes";
			this.buttonYes.Size = new System.Drawing.Size(75, 23);
			this.buttonYes.Text = "Yes";
			this.buttonYes.Click += new System.EventHandler(this.buttonYes_Click);
			this.buttonNo.DialogResult = System.Windows.Forms.DialogResult.No;
			this.buttonNo.Location = new System.Drawing.Point(237, 92);
			this.buttonNo.Name = "buttonNo";
			this.buttonNo.Size = new System.Drawing.Size(75, 23);
			this.buttonNo.Text = "No";
			this.buttonNo.Click += new System.EventHandler(this.buttonNo_Click);
			this.AcceptButton = this.buttonYes;
			this.CancelButton = this.buttonNo;
			this.ClientSize = new System.Drawing.Size(324, 127);
			this.Controls.Add(this.labelMessage);
			this.Controls.Add(this.checkBox);
			this.Controls.Add(this.buttonYes);
			this.Controls.Add(this.buttonNo);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "MsgBoxWithCheckBox";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = TalleLix.Common.OutShareSettings.ProductName;
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
