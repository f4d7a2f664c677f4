using System;
using System.Windows.Forms;
using TeamServer.Client.SDK;
using TeamServer.Interfaces;
using DomainAdminConsole.Properties;

namespace DomainAdminConsole.Dialogs
{

	/// <summary>
	/// Name and description of a department: a new one in the given list, or an existing one of it.
	/// The name may not repeat a sibling's.
	/// </summary>
	public class DepartmentDetailsDialog : System.Windows.Forms.Form
	{
		#region private fields

		private TSAccountsList departments;
		private TSAccount department;

		#endregion

		#region constructor

		public DepartmentDetailsDialog(TSAccountsList departments)
			: this(departments, null) { }

		public DepartmentDetailsDialog(TSAccountsList departments, TSAccount department)
		{
			InitializeComponent();
			this.departments = departments;
			this.department = department;
			if (department != null)
			{
				this.Text = "Department Details";
				tb_name.Text = department.Name;
				tb_description.Text = department.Description;
			}
		}

		#endregion

		#region form events

		private void b_ok_Click(object sender, EventArgs e)
		{
			string name = tb_name.Text.Trim();
			if (name.Length == 0)
			{
				MessageBox.Show(this, "Enter the department name.", Resources.MSG_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			int index = departments.IndexOf(name);
			if (index != -1 && (department == null || departments[index].ID != department.ID))
			{
				MessageBox.Show(this, string.Format("A department {0} already exists.", name), Resources.MSG_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			try
			{
				if (department == null)
				{
					TSAccount account = departments.Add(name);
					account.Description = tb_description.Text;
					try
					{
						account.Save();
					}
					catch
					{
						// The unsaved department does not stay in the list.
						departments.Parent.ReloadDepartments();
						throw;
					}
				}
				else
				{
					if (!department.Lock(true))
					{
						MessageBox.Show(this, string.Format("The department {0} is locked by another user.", department.Name), Resources.MSG_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Error);
						return;
					}
					try
					{
						department.Name = name;
						department.Description = tb_description.Text;
						department.Save();
					}
					finally
					{
						department.Lock(false);
					}
				}
			}
			catch (ConnectionException cException)
			{
				MainForm.ReConnect(false, this, cException);
				return;
			}
			catch (Exception ex)
			{
				MessageBox.Show(this, ex.Message, Resources.MSG_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		#endregion

		#region components initialization

		private System.Windows.Forms.Label l_name;
		private System.Windows.Forms.TextBox tb_name;
		private System.Windows.Forms.Label l_description;
		private System.Windows.Forms.TextBox tb_description;
		private System.Windows.Forms.Button b_ok;
		private System.Windows.Forms.Button b_cancel;

		private void InitializeComponent()
		{
			this.l_name = new System.Windows.Forms.Label();
			this.tb_name = new System.Windows.Forms.TextBox();
			this.l_description = new System.Windows.Forms.Label();
			this.tb_description = new System.Windows.Forms.TextBox();
			this.b_ok = new System.Windows.Forms.Button();
			this.b_cancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// l_name
			// 
			this.l_name.Location = new System.Drawing.Point(12, 15);
			this.l_name.Name = "l_name";
			this.l_name.Size = new System.Drawing.Size(100, 13);
			this.l_name.Text = "Name:";
			this.l_name.AutoSize = true;
			// 
			// tb_name
			// 
			this.tb_name.Location = new System.Drawing.Point(118, 12);
			this.tb_name.Name = "tb_name";
			this.tb_name.Size = new System.Drawing.Size(200, 20);
			this.tb_name.TabIndex = 0;
			// 
			// l_description
			// 
			this.l_description.Location = new System.Drawing.Point(12, 41);
			this.l_description.Name = "l_description";
			this.l_description.Size = new System.Drawing.Size(100, 13);
			this.l_description.Text = "Description:";
			this.l_description.AutoSize = true;
			// 
			// tb_description
			// 
			this.tb_description.Location = new System.Drawing.Point(118, 38);
			this.tb_description.Name = "tb_description";
			this.tb_description.Size = new System.Drawing.Size(200, 50);
			this.tb_description.TabIndex = 1;
			this.tb_description.Multiline = true;
			// 
			// b_ok
			// 
			this.b_ok.Location = new System.Drawing.Point(162, 94);
			this.b_ok.Name = "b_ok";
			this.b_ok.Size = new System.Drawing.Size(75, 23);
			this.b_ok.TabIndex = 2;
			this.b_ok.Text = "OK";
			this.b_ok.UseVisualStyleBackColor = true;
			this.b_ok.Click += new System.EventHandler(this.b_ok_Click);
			// 
			// b_cancel
			// 
			this.b_cancel.Location = new System.Drawing.Point(243, 94);
			this.b_cancel.Name = "b_cancel";
			this.b_cancel.Size = new System.Drawing.Size(75, 23);
			this.b_cancel.TabIndex = 3;
			this.b_cancel.Text = "Cancel";
			this.b_cancel.UseVisualStyleBackColor = true;
			this.b_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			// 
			// DepartmentDetailsDialog
			// 
			this.AcceptButton = this.b_ok;
			this.CancelButton = this.b_cancel;
			this.ClientSize = new System.Drawing.Size(330, 125);
			this.Controls.Add(this.l_name);
			this.Controls.Add(this.tb_name);
			this.Controls.Add(this.l_description);
			this.Controls.Add(this.tb_description);
			this.Controls.Add(this.b_ok);
			this.Controls.Add(this.b_cancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DepartmentDetailsDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "New Department";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
