using System;
using System.Collections.Generic;
using System.Windows.Forms;
using TeamServer.Client.SDK;

namespace DomainAdminConsole.Dialogs
{

	/// <summary>
	/// The departments of the service account a user belongs to (through the department's Users group).
	/// </summary>
	public class DepartmentSelectDialog : System.Windows.Forms.Form
	{
		#region constructor

		public DepartmentSelectDialog(TSUser user)
		{
			InitializeComponent();
			AddDepartments(TSSession.CurrentSession.Administration, user);
		}

		#endregion

		#region properties

		/// <summary>
		/// The names of the user's departments, separated by "; ".
		/// </summary>
		public string SelectedDepartmentsString
		{
			get
			{
				List<string> names = new List<string>();
				foreach (object item in lb_departments.Items)
					names.Add(item.ToString());
				return string.Join("; ", names.ToArray());
			}
		}

		#endregion

		#region private methods

		private void AddDepartments(TSAccount account, TSUser user)
		{
			foreach (TSAccount department in account.Departments)
			{
				TSUserGroup users = department.UserGroups.GetByType(TSUserGroup.GroupTypesEnum.Users);
				if (users != null && users.Users.IndexOf(user) != -1)
					lb_departments.Items.Add(department.Name);
				AddDepartments(department, user);
			}
		}

		#endregion

		#region components initialization

		private System.Windows.Forms.ListBox lb_departments;
		private System.Windows.Forms.Button b_close;

		private void InitializeComponent()
		{
			this.lb_departments = new System.Windows.Forms.ListBox();
			this.b_close = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lb_departments
			// 
			this.lb_departments.Location = new System.Drawing.Point(12, 12);
			this.lb_departments.Name = "lb_departments";
			this.lb_departments.Size = new System.Drawing.Size(226, 108);
			this.lb_departments.TabIndex = 0;
			// 
			// b_close
			// 
			this.b_close.Location = new System.Drawing.Point(163, 129);
			this.b_close.Name = "b_close";
			this.b_close.Size = new System.Drawing.Size(75, 23);
			this.b_close.TabIndex = 1;
			this.b_close.Text = "Close";
			this.b_close.UseVisualStyleBackColor = true;
			this.b_close.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			// 
			// DepartmentSelectDialog
			// 
			this.CancelButton = this.b_close;
			this.ClientSize = new System.Drawing.Size(250, 160);
			this.Controls.Add(this.lb_departments);
			this.Controls.Add(this.b_close);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DepartmentSelectDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Departments";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
