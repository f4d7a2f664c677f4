/*
 * A WinForms user control that lists permissions in a grid, with an allow and a deny checkbox on
 * each row, and converts the ticked rows into allow and deny bit masks. Initialize builds one row
 * per entry, stores each entry's mask in that row's Tag, and ORs every mask into fullMask. The
 * AllowPermissions and DenyPermissions properties read and write masks by matching row Tags
 * against the cells in columns 1 and 2. A grid click toggles one cell and updates the matching
 * "all" checkbox to checked, unchecked or indeterminate; an allow click also runs
 * CheckAllowPermissions to apply the read and free/busy rules. Header-checkbox clicks and grid
 * clicks that toggle a cell raise PermissionsChanged with null args.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using TeamServer.Logger;
using TeamServer.Configuration;
using TalleLix.User;
using TeamServer.Interfaces;

namespace TalleLix.User
{
	public class PermissionList : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.IContainer components = null;

		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label c_lblName;
		private System.Windows.Forms.CheckBox c_cb_Allow;
		private System.Windows.Forms.CheckBox c_cb_Deny;
		private System.Windows.Forms.DataGridView c_gridPermissions;
		private System.Windows.Forms.DataGridViewTextBoxColumn c_column_name;
		private System.Windows.Forms.DataGridViewCheckBoxColumn c_column_Allow;
		private System.Windows.Forms.DataGridViewCheckBoxColumn c_column_Deny;
		private System.Windows.Forms.Label label1;
		/// <summary>
		/// Row order matches this array, so CheckAllowPermissions looks up the entry for a clicked
		/// row by the grid row index.
		/// </summary>
		private PermissionListEntry[] entries;
		/// <summary>
		/// OR of all entry masks, compared against the current masks to decide whether every row is
		/// ticked.
		/// </summary>
		private int fullMask;
		/// <summary>
		/// Last mask passed to the DenyPermissions setter; read only by the AllowPermissions setter
		/// in read-only mode.
		/// </summary>
		private int _denyPermissions;
		/// <summary>
		/// True when some entry's mask equals ViewFreeBusy exactly; this switches on the free/busy
		/// rules in CheckAllowPermissions and in the Allow all handler.
		/// </summary>
		private bool freeBusy = false;
		private bool readOnly = false;
		/// <summary>
		/// Designer width of the name label, captured in the constructor so that SetPermissions can
		/// restore it before measuring again.
		/// </summary>
		private int c_lblNameWidth;

		public struct PermissionListEntry
		{
			public string Name;
			public int Mask;

			public PermissionListEntry(TSPermissions perm)
			{
				Name = perm.ToString();
				Mask = (int)perm;
			}

			public PermissionListEntry(string name, TSPermissions perm)
			{
				Name = name;
				Mask = (int)perm;
			}
		}


		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
			this.panel1 = new System.Windows.Forms.Panel();
			this.label1 = new System.Windows.Forms.Label();
			this.c_lblName = new System.Windows.Forms.Label();
			this.c_cb_Allow = new System.Windows.Forms.CheckBox();
			this.c_cb_Deny = new System.Windows.Forms.CheckBox();
			this.c_gridPermissions = new System.Windows.Forms.DataGridView();
			this.c_column_name = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.c_column_Allow = new System.Windows.Forms.DataGridViewCheckBoxColumn();
			this.c_column_Deny = new System.Windows.Forms.DataGridViewCheckBoxColumn();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.c_gridPermissions)).BeginInit();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.label1);
			this.panel1.Controls.Add(this.c_lblName);
			this.panel1.Controls.Add(this.c_cb_Allow);
			this.panel1.Controls.Add(this.c_cb_Deny);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(318, 21);
			this.panel1.TabIndex = 13;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(171, 3);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(16, 13);
			this.label1.TabIndex = 16;
			this.label1.Text = "...";
			this.label1.Visible = false;
			// 
			// c_lblName
			// 
			this.c_lblName.Location = new System.Drawing.Point(4, 3);
			this.c_lblName.Name = "c_lblName";
			this.c_lblName.Size = new System.Drawing.Size(173, 13);
			this.c_lblName.TabIndex = 2;
			// 
			// c_cb_Allow
			// 
			this.c_cb_Allow.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.c_cb_Allow.AutoSize = true;
			this.c_cb_Allow.Location = new System.Drawing.Point(191, 3);
			this.c_cb_Allow.Name = "c_cb_Allow";
			this.c_cb_Allow.Size = new System.Drawing.Size(64, 17);
			this.c_cb_Allow.TabIndex = 1;
			this.c_cb_Allow.Text = "Allow all";
			this.c_cb_Allow.Click += new System.EventHandler(this.c_cb_Allow_CheckedChanged);
			// 
			// c_cb_Deny
			// 
			this.c_cb_Deny.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.c_cb_Deny.AutoSize = true;
			this.c_cb_Deny.Location = new System.Drawing.Point(255, 3);
			this.c_cb_Deny.Name = "c_cb_Deny";
			this.c_cb_Deny.Size = new System.Drawing.Size(64, 17);
			this.c_cb_Deny.TabIndex = 0;
			this.c_cb_Deny.Text = "Deny all";
			this.c_cb_Deny.Click += new System.EventHandler(this.c_cb_Deny_CheckedChanged);
			// 
			// c_gridPermissions
			// 
			this.c_gridPermissions.AllowUserToAddRows = false;
			this.c_gridPermissions.AllowUserToDeleteRows = false;
			this.c_gridPermissions.AllowUserToResizeColumns = false;
			this.c_gridPermissions.AllowUserToResizeRows = false;
			dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Window;
			dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.ControlText;
			dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Window;
			dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.ControlText;
			this.c_gridPermissions.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle3;
			this.c_gridPermissions.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
			this.c_gridPermissions.BackgroundColor = System.Drawing.SystemColors.ControlLightLight;
			this.c_gridPermissions.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
			this.c_gridPermissions.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.c_gridPermissions.ColumnHeadersVisible = false;
			this.c_gridPermissions.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.c_column_name,
            this.c_column_Allow,
            this.c_column_Deny});
			dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
			dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
			dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Window;
			dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.ControlText;
			dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this.c_gridPermissions.DefaultCellStyle = dataGridViewCellStyle1;
			this.c_gridPermissions.Dock = System.Windows.Forms.DockStyle.Fill;
			this.c_gridPermissions.Location = new System.Drawing.Point(0, 21);
			this.c_gridPermissions.MultiSelect = false;
			this.c_gridPermissions.Name = "c_gridPermissions";
			this.c_gridPermissions.ReadOnly = true;
			this.c_gridPermissions.RowHeadersVisible = false;
			this.c_gridPermissions.Size = new System.Drawing.Size(318, 98);
			this.c_gridPermissions.TabIndex = 15;
			this.c_gridPermissions.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.c_gridPermissions_CellClick);
			this.c_gridPermissions.SizeChanged += new System.EventHandler(this.c_gridPermissions_SizeChanged);
			this.c_gridPermissions.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.c_gridPermissions_CellValueChanged);
			// 
			// c_column_name
			// 
			this.c_column_name.HeaderText = "Column1";
			this.c_column_name.Name = "c_column_name";
			this.c_column_name.ReadOnly = true;
			this.c_column_name.Width = 209;
			// 
			// c_column_Allow
			// 
			dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle4.NullValue = false;
			this.c_column_Allow.DefaultCellStyle = dataGridViewCellStyle4;
			this.c_column_Allow.HeaderText = "Column2";
			this.c_column_Allow.Name = "c_column_Allow";
			this.c_column_Allow.ReadOnly = true;
			this.c_column_Allow.Width = 50;
			// 
			// c_column_Deny
			// 
			dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle5.NullValue = false;
			this.c_column_Deny.DefaultCellStyle = dataGridViewCellStyle5;
			this.c_column_Deny.HeaderText = "Column3";
			this.c_column_Deny.Name = "c_column_Deny";
			this.c_column_Deny.ReadOnly = true;
			this.c_column_Deny.Width = 50;
			// 
			// PermissionList
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6, 13);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.c_gridPermissions);
			this.Controls.Add(this.panel1);
			this.Name = "PermissionList";
			this.Size = new System.Drawing.Size(318, 119);
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.c_gridPermissions)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Fixed column widths used by the SizeChanged handler; the deny column gets width 0
		/// instead when the control is read-only.
		/// </summary>
		private int DENY_WIDTH = 46;
		private int ALLOW_WIDTH = 65;

		#region Constructor & Destructor
		public PermissionList()
		{
			InitializeComponent();
			c_lblNameWidth = c_lblName.Width;
		}
		#endregion

		#region Public Methods

		/// <summary>
		/// A null entries array becomes an empty one, which leaves the grid with no rows.
		/// Exceptions are logged and not rethrown.
		/// </summary>
		public void Initialize( PermissionListEntry[] entries, 
							int allowmask, 
							int denymask)
		{
			try
			{
				if (entries != null)
					this.entries = entries;
				else
					this.entries = new PermissionListEntry[0];		

				c_gridPermissions.Rows.Clear();
				if(this.entries.Length>0)
					c_gridPermissions.Rows.Add(this.entries.Length);
				
				int index = 0 ;
				freeBusy = false;
				fullMask = 0;
				foreach(PermissionListEntry e in this.entries)
				{
					fullMask |= e.Mask;

					if (e.Mask == (int)TSPermissions.ViewFreeBusy)
						freeBusy = true;

					c_gridPermissions.Rows[index].Cells[0].Value = e.Name;
					c_gridPermissions.Rows[index].Tag = e.Mask;

					index++;				
				}

				// Deny is set before allow so that, in read-only mode, the allow setter already
				// sees the new deny mask.
				DenyPermissions = denymask;
				AllowPermissions = allowmask;
				c_lblName.Text = "Permissions";
			}
			catch(Exception e)
			{
				TSLogger.LogError("TalleLix.User::PermissionList::Initialize", e);
			}
		}


		public event EventHandler PermissionsChanged;

		/// <summary>
		/// Only hides or shows the deny column and Deny all; the deny values stored in the cells
		/// are left unchanged.
		/// </summary>
		public bool EnableDeny 
		{
			set
			{
				c_gridPermissions.Columns[2].Visible = value;
				c_cb_Deny.Visible = value;
			}
		}

		/// <summary>
		/// Hides both "all" checkboxes and reruns the width calculation, so the deny column
		/// collapses to width 0. It changes no cell values; only later allow writes are filtered.
		/// </summary>
		public bool ReadOnly 
		{
			set
			{
				readOnly = value;
				c_cb_Allow.Visible = !value;
				c_cb_Deny.Visible = !value;
				c_gridPermissions_SizeChanged(this, null);
			}
		}

		public int AllowPermissions
		{
			get
			{
				int allow = 0;

				foreach(DataGridViewRow row in c_gridPermissions.Rows) 
				{
					if (Convert.ToBoolean(row.Cells[1].Value))
						allow |= (int)row.Tag;
				}

				// When free/busy is the only allowed bit, View is added to the result, so this
				// getter can return bits that no row shows.
				if (allow == (int)TSPermissions.ViewFreeBusy)
					allow |= (int)TSPermissions.View;
				return allow;
			}

			set
			{
				foreach(DataGridViewRow row in c_gridPermissions.Rows) 
				{
					bool allow = ((value & (int)row.Tag) != 0);

					if(readOnly) 
					{
						// For example, a row tagged 4 with deny mask 4 gives ~4 & 4 = 0, so that
						// row is shown unallowed even though the allow mask includes it.
						allow = allow && ((~this._denyPermissions & (int)row.Tag) != 0);
					}

					row.Cells[1].Value = allow;
				}
			}
		}

		public int DenyPermissions 
		{
			get
			{
				int deny = 0;

				foreach(DataGridViewRow row in c_gridPermissions.Rows) 
				{
					if (Convert.ToBoolean(row.Cells[2].Value))
						deny |= (int)row.Tag;
				}

				return deny;
			}

			set 
			{
				this._denyPermissions = value;
				foreach(DataGridViewRow row in c_gridPermissions.Rows) 
				{
					row.Cells[2].Value = ((value & (int)row.Tag) != 0);
				}
			}
		}
		#endregion

		private void c_AllowList_SelectedIndexChanged(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// name must not be null because of Trim. If the restored label width is not wider than the
		/// measured caption, the "..." label is shown and the name label shrinks by that label's
		/// width.
		/// </summary>
		public void SetPermissions(
			string name, 
			TSPermissions allow,
			TSPermissions deny)
		{
			try
			{
				DenyPermissions = (int)deny;
				AllowPermissions = (int)allow;

				Graphics g = Graphics.FromHwnd(c_lblName.Handle);
				string FullMessage = "Permissions to " + name.Trim();
				int singleWidth = Convert.ToInt32(g.MeasureString(FullMessage, c_lblName.Font).Width);
				g.Dispose();

				// Sends the name label behind label1, which sits at x 171 inside its area, so the
				// "..." label draws on top of it.
				c_lblName.SendToBack();
				// Reset the width to the original size.
				c_lblName.Width = c_lblNameWidth;

				if (c_lblName.Width <= singleWidth)
				{
					label1.Visible = true;
					c_lblName.Width -= label1.Width;  
				}
				else
				{
					label1.Visible = false;
				}

				c_lblName.Text = FullMessage;

				}
			catch(Exception e)
			{
				TSLogger.LogError("TalleLix.User::PermissionList::SetPermissions", e);
			}
		}

		private void c_gridPermissions_CellValueChanged(object sender, DataGridViewCellEventArgs e)
		{
		}

		/// <summary>
		/// The grid is ReadOnly, so cells are toggled here by hand. An allow click is ignored when
		/// the same row's deny cell is ticked, and a deny click is ignored when Deny all is
		/// disabled.
		/// </summary>
		private void c_gridPermissions_CellClick(object sender, DataGridViewCellEventArgs e)
		{
			try
			{
				if (readOnly)
					return;
				
				if (e.ColumnIndex == 0)
					return;	

				switch (e.ColumnIndex)
				{
					case 0:
						break;
					case 1:
						// Allow column.
						if (Convert.ToBoolean(c_gridPermissions.Rows[e.RowIndex].Cells[e.ColumnIndex+1].Value))
							return;
						break;
					case 2:
						// Deny column.
						if (!c_cb_Deny.Enabled)
							return;
						break;
				}

				c_gridPermissions.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = !Convert.ToBoolean(c_gridPermissions.Rows[e.RowIndex].Cells[e.ColumnIndex].Value);	
				// For example, with fullMask 7, a deny mask of 7 gives Checked, 0 gives Unchecked
				// and 3 gives Indeterminate.
				if (e.ColumnIndex == 2) 
				{
					// Deny column.
					if ((DenyPermissions & fullMask) == fullMask)
						c_cb_Deny.CheckState = CheckState.Checked;
					else if (DenyPermissions == 0)
						c_cb_Deny.CheckState = CheckState.Unchecked;
					else
						c_cb_Deny.CheckState = CheckState.Indeterminate;
				}

				if (e.ColumnIndex == 1)
				{
					// Allow column.
					int allowPerms = AllowPermissions;

					if ((allowPerms & fullMask) == fullMask)
						c_cb_Allow.CheckState = CheckState.Checked;
					else if (allowPerms == 0)
						c_cb_Allow.CheckState = CheckState.Unchecked;
					else
						c_cb_Allow.CheckState = CheckState.Indeterminate;
				}

				// The Allow all state above is worked out before this call adjusts the mask, so it
				// reflects the raw click.
				if (e.ColumnIndex==1)
					CheckAllowPermissions(e.RowIndex);
			
				if (this.PermissionsChanged != null)
					this.PermissionsChanged(this, null);
			}
			catch(Exception ex)
			{
				TSLogger.LogError("TalleLix.User::PermissionList::c_gridPermissions_CellClick", ex);
			}
		}

		/// <summary>
		/// With freeBusy set, clearing Read clears everything, ticking any other right adds Read,
		/// and an empty result falls back to ViewFreeBusy alone. Without freeBusy, Read is always
		/// added. The result is written back, which rewrites every allow cell.
		/// </summary>
		private void CheckAllowPermissions(int permIndex)
		{
			try
			{
				int allowPerm = AllowPermissions;
				int denyPerm = DenyPermissions;
				// Denied bits are dropped first; for example, allow 6 with deny 2 leaves 4.
				allowPerm &= ~denyPerm;

				if (freeBusy)
				{
					if (entries[permIndex].Mask == (int)TSPermissions.Read) 		
					{
						// Incase the read permissions was just deselected.
						if ((allowPerm & (int)TSPermissions.Read) == 0)
							allowPerm = 0;
					}

					if (entries[permIndex].Mask != (int)TSPermissions.Read &&
						entries[permIndex].Mask != (int)TSPermissions.ViewFreeBusy) 
					{
						// Incase another permission was just selected.
						allowPerm |= (int)TSPermissions.Read;
					}

					// Check if the are no permissions and re-enable free busy read permissions.
					if (allowPerm == 0)
						allowPerm = (int)TSPermissions.ViewFreeBusy;

					// Free/busy and fuller rights exclude each other. A click on row 0 keeps only
					// free/busy; any other click drops the free/busy bit and keeps read.
					if (allowPerm != (int)TSPermissions.ViewFreeBusy) 
					{
						// Incase a custom permission is no selected deselect free busy.
						if((allowPerm & ((int)TSPermissions.ViewFreeBusy + (int)TSPermissions.Read)) > 0)
							allowPerm = permIndex == 0 ? (int)TSPermissions.ViewFreeBusy : allowPerm & ~(int)TSPermissions.ViewFreeBusy ;
					}
				}
				else
				{
					// Not free busy if Edit Permission just checked then check read items as well.
					if ((allowPerm & (int)TSPermissions.Read) == 0) 		
					{
						allowPerm |= (int)TSPermissions.Read;
					}
				}

				AllowPermissions = allowPerm;
			}
			catch(Exception e)
			{
				TSLogger.LogError("TalleLix.User::PermissionList::CheckAllowPermissions", e);
			}
		}

		#region Permissions Checkboxes
		/// <summary>
		/// Hooked to Click, so Checked already holds the new state. Unchecking keeps only the
		/// minimum right; checking allows every mask, and in freeBusy mode the free/busy bit is
		/// then removed by reading the grid back through the getter.
		/// </summary>
		private void c_cb_Allow_CheckedChanged(object sender, EventArgs e)
		{
			if (!c_cb_Allow.Checked)
				AllowPermissions = (int)(freeBusy ? TSPermissions.ViewFreeBusy : TSPermissions.Read);
			else
			{
				AllowPermissions = this.fullMask;
				if (freeBusy)
					AllowPermissions &= ~(int)TSPermissions.ViewFreeBusy;
			}

			if (this.PermissionsChanged != null)
				this.PermissionsChanged(this, null);
		}

		/// <summary>
		/// Deny all ticks or clears every deny cell through the DenyPermissions setter.
		/// </summary>
		private void c_cb_Deny_CheckedChanged(object sender, EventArgs e)
		{
			if (!c_cb_Deny.Checked) 
				DenyPermissions = 0;
			else
				DenyPermissions = fullMask;
	
			if (this.PermissionsChanged != null)
				this.PermissionsChanged(this, null);
		}
		#endregion

		/// <summary>
		/// The name column fills the rest of the grid width, less a 20-pixel margin; for example,
		/// 318 - 65 - 46 - 20 = 187.
		/// </summary>
		private void c_gridPermissions_SizeChanged(object sender, EventArgs e)
		{
			try
			{
				c_column_Deny.Width = this.readOnly ? 0 : DENY_WIDTH;
				c_column_Allow.Width = ALLOW_WIDTH;
				c_column_name.Width = c_gridPermissions.Width - c_column_Allow.Width - c_column_Deny.Width - 20;
			}
			catch(Exception ex)
			{
				TSLogger.LogError("TalleLix.User::PermissionList::c_gridPermissions_SizeChanged", ex);
			}
		}
	}
}
