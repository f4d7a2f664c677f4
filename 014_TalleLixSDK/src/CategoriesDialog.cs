using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;

namespace TalleLix.SDK
{
	/// <summary>
	/// Lets the user tick Outlook categories. Categories gives the ticked names joined with the
	/// culture's list separator and a space (as Outlook's own dialog does), or null on Cancel.
	/// </summary>
	public class CategoriesDialog : Form
	{
		private CheckedListBox listCategories;
		private Button buttonOK;
		private Button buttonCancel;
		private string categories;

		public CategoriesDialog(List<string> allCategories, string selectedCategories)
		{
			InitializeComponent();
			List<string> selected = new List<string>(selectedCategories == null ? new string[0] :
				selectedCategories.Split(new string[] { "; " }, StringSplitOptions.RemoveEmptyEntries));
			foreach (string category in allCategories)
				listCategories.Items.Add(category, selected.Contains(category));
		}

		public string Categories
		{
			get { return categories; }
		}

		private void buttonOK_Click(object sender, EventArgs e)
		{
			List<string> ticked = new List<string>();
			foreach (object item in listCategories.CheckedItems)
				ticked.Add(item.ToString());
			categories = string.Join(CultureInfo.CurrentCulture.TextInfo.ListSeparator.Substring(0, 1) + " ", ticked.ToArray());
			DialogResult = DialogResult.OK;
			Close();
		}

		private void InitializeComponent()
		{
			this.listCategories = new System.Windows.Forms.CheckedListBox();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			this.listCategories.CheckOnClick = true;
			this.listCategories.Location = new System.Drawing.Point(12, 12);
			this.listCategories.Name = "listCategories";
			this.listCategories.Size = new System.Drawing.Size(220, 199);
			this.buttonOK.Location = new System.Drawing.Point(76, 220);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.Text = "OK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(157, 220);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.Text = "Cancel";
			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(244, 255);
			this.Controls.Add(this.listCategories);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CategoriesDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Categories";
			this.ResumeLayout(false);
		}
	}
}
