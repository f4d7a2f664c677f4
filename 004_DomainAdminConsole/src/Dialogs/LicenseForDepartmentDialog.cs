using System;
using System.Windows.Forms;
using TeamServer.Client.SDK;

namespace DomainAdminConsole.Dialogs
{

	/// <summary>
	/// How many licences a department gets: from 0 to the given maximum, starting at its present count.
	/// </summary>
	public class LicenseForDepartmentDialog : System.Windows.Forms.Form
	{
		#region constructor

		public LicenseForDepartmentDialog(TSAccount department, int count, int assigned, int maximum)
		{
			InitializeComponent();
			l_department.Text = string.Format("Licenses for the {0} department ({1} assigned to its users, at most {2}):", department.Name, assigned, maximum);
			nud_count.Maximum = maximum;
			nud_count.Value = Math.Min(Math.Max(0, count), maximum);
		}

		#endregion

		#region properties

		public int Count
		{
			get { return (int)nud_count.Value; }
		}

		#endregion

		#region components initialization

		private System.Windows.Forms.Label l_department;
		private System.Windows.Forms.NumericUpDown nud_count;
		private System.Windows.Forms.Button b_ok;
		private System.Windows.Forms.Button b_cancel;

		private void InitializeComponent()
		{
			this.l_department = new System.Windows.Forms.Label();
			this.nud_count = new System.Windows.Forms.NumericUpDown();
			this.b_ok = new System.Windows.Forms.Button();
			this.b_cancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// l_department
			// 
			this.l_department.Location = new System.Drawing.Point(12, 12);
			this.l_department.Name = "l_department";
			this.l_department.Size = new System.Drawing.Size(306, 26);
			this.l_department.Text = "";
			// 
			// nud_count
			// 
			this.nud_count.Location = new System.Drawing.Point(12, 44);
			this.nud_count.Name = "nud_count";
			this.nud_count.Size = new System.Drawing.Size(100, 20);
			this.nud_count.TabIndex = 0;
			// 
			// b_ok
			// 
			this.b_ok.Location = new System.Drawing.Point(162, 54);
			this.b_ok.Name = "b_ok";
			this.b_ok.Size = new System.Drawing.Size(75, 23);
			this.b_ok.TabIndex = 1;
			this.b_ok.Text = "OK";
			this.b_ok.UseVisualStyleBackColor = true;
			this.b_ok.DialogResult = System.Windows.Forms.DialogResult.OK;
			// 
			// b_cancel
			// 
			this.b_cancel.Location = new System.Drawing.Point(243, 54);
			this.b_cancel.Name = "b_cancel";
			this.b_cancel.Size = new System.Drawing.Size(75, 23);
			this.b_cancel.TabIndex = 2;
			this.b_cancel.Text = "Cancel";
			this.b_cancel.UseVisualStyleBackColor = true;
			this.b_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			// 
			// LicenseForDepartmentDialog
			// 
			this.AcceptButton = this.b_ok;
			this.CancelButton = this.b_cancel;
			this.ClientSize = new System.Drawing.Size(330, 85);
			this.Controls.Add(this.l_department);
			this.Controls.Add(this.nud_count);
			this.Controls.Add(this.b_ok);
			this.Controls.Add(this.b_cancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "LicenseForDepartmentDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Licenses for Department";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
