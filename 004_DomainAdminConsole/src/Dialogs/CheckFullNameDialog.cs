using System;
using System.Windows.Forms;

namespace DomainAdminConsole.Dialogs
{

	/// <summary>
	/// Edits the parts of a user's full name (title, first, middle and last name).
	/// </summary>
	public class CheckFullNameDialog : System.Windows.Forms.Form
	{
		#region private fields

		private UserFullNameClass fullName;

		#endregion

		#region constructor

		public CheckFullNameDialog(UserFullNameClass fullName)
		{
			InitializeComponent();
			this.fullName = fullName;
			tb_title.Text = fullName.TitleName;
			tb_first_name.Text = fullName.FirstName;
			tb_middle_name.Text = fullName.MiddleName;
			tb_last_name.Text = fullName.LastName;
		}

		#endregion

		#region properties

		/// <summary>
		/// A new name from the fields; the title keeps its ID while its text is unchanged.
		/// </summary>
		public UserFullNameClass UserFullName
		{
			get
			{
				return new UserFullNameClass(tb_title.Text == fullName.TitleName ? fullName.TitleID : 0, tb_title.Text,
					tb_first_name.Text, tb_middle_name.Text, tb_last_name.Text);
			}
		}

		#endregion

		#region components initialization

		private System.Windows.Forms.Label l_title;
		private System.Windows.Forms.TextBox tb_title;
		private System.Windows.Forms.Label l_first_name;
		private System.Windows.Forms.TextBox tb_first_name;
		private System.Windows.Forms.Label l_middle_name;
		private System.Windows.Forms.TextBox tb_middle_name;
		private System.Windows.Forms.Label l_last_name;
		private System.Windows.Forms.TextBox tb_last_name;
		private System.Windows.Forms.Button b_ok;
		private System.Windows.Forms.Button b_cancel;

		private void InitializeComponent()
		{
			this.l_title = new System.Windows.Forms.Label();
			this.tb_title = new System.Windows.Forms.TextBox();
			this.l_first_name = new System.Windows.Forms.Label();
			this.tb_first_name = new System.Windows.Forms.TextBox();
			this.l_middle_name = new System.Windows.Forms.Label();
			this.tb_middle_name = new System.Windows.Forms.TextBox();
			this.l_last_name = new System.Windows.Forms.Label();
			this.tb_last_name = new System.Windows.Forms.TextBox();
			this.b_ok = new System.Windows.Forms.Button();
			this.b_cancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// l_title
			// 
			this.l_title.Location = new System.Drawing.Point(12, 15);
			this.l_title.Name = "l_title";
			this.l_title.Size = new System.Drawing.Size(100, 13);
			this.l_title.Text = "Title:";
			this.l_title.AutoSize = true;
			// 
			// tb_title
			// 
			this.tb_title.Location = new System.Drawing.Point(118, 12);
			this.tb_title.Name = "tb_title";
			this.tb_title.Size = new System.Drawing.Size(200, 20);
			this.tb_title.TabIndex = 0;
			// 
			// l_first_name
			// 
			this.l_first_name.Location = new System.Drawing.Point(12, 41);
			this.l_first_name.Name = "l_first_name";
			this.l_first_name.Size = new System.Drawing.Size(100, 13);
			this.l_first_name.Text = "First:";
			this.l_first_name.AutoSize = true;
			// 
			// tb_first_name
			// 
			this.tb_first_name.Location = new System.Drawing.Point(118, 38);
			this.tb_first_name.Name = "tb_first_name";
			this.tb_first_name.Size = new System.Drawing.Size(200, 20);
			this.tb_first_name.TabIndex = 1;
			// 
			// l_middle_name
			// 
			this.l_middle_name.Location = new System.Drawing.Point(12, 67);
			this.l_middle_name.Name = "l_middle_name";
			this.l_middle_name.Size = new System.Drawing.Size(100, 13);
			this.l_middle_name.Text = "Middle:";
			this.l_middle_name.AutoSize = true;
			// 
			// tb_middle_name
			// 
			this.tb_middle_name.Location = new System.Drawing.Point(118, 64);
			this.tb_middle_name.Name = "tb_middle_name";
			this.tb_middle_name.Size = new System.Drawing.Size(200, 20);
			this.tb_middle_name.TabIndex = 2;
			// 
			// l_last_name
			// 
			this.l_last_name.Location = new System.Drawing.Point(12, 93);
			this.l_last_name.Name = "l_last_name";
			this.l_last_name.Size = new System.Drawing.Size(100, 13);
			this.l_last_name.Text = "Last:";
			this.l_last_name.AutoSize = true;
			// 
			// tb_last_name
			// 
			this.tb_last_name.Location = new System.Drawing.Point(118, 90);
			this.tb_last_name.Name = "tb_last_name";
			this.tb_last_name.Size = new System.Drawing.Size(200, 20);
			this.tb_last_name.TabIndex = 3;
			// 
			// b_ok
			// 
			this.b_ok.Location = new System.Drawing.Point(162, 119);
			this.b_ok.Name = "b_ok";
			this.b_ok.Size = new System.Drawing.Size(75, 23);
			this.b_ok.TabIndex = 4;
			this.b_ok.Text = "OK";
			this.b_ok.UseVisualStyleBackColor = true;
			this.b_ok.DialogResult = System.Windows.Forms.DialogResult.OK;
			// 
			// b_cancel
			// 
			this.b_cancel.Location = new System.Drawing.Point(243, 119);
			this.b_cancel.Name = "b_cancel";
			this.b_cancel.Size = new System.Drawing.Size(75, 23);
			this.b_cancel.TabIndex = 5;
			this.b_cancel.Text = "Cancel";
			this.b_cancel.UseVisualStyleBackColor = true;
			this.b_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			// 
			// CheckFullNameDialog
			// 
			this.AcceptButton = this.b_ok;
			this.CancelButton = this.b_cancel;
			this.ClientSize = new System.Drawing.Size(330, 150);
			this.Controls.Add(this.l_title);
			this.Controls.Add(this.tb_title);
			this.Controls.Add(this.l_first_name);
			this.Controls.Add(this.tb_first_name);
			this.Controls.Add(this.l_middle_name);
			this.Controls.Add(this.tb_middle_name);
			this.Controls.Add(this.l_last_name);
			this.Controls.Add(this.tb_last_name);
			this.Controls.Add(this.b_ok);
			this.Controls.Add(this.b_cancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CheckFullNameDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Check Full Name";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
