namespace SynchronizerApp.ConfirmationDlg
{
	partial class OnDelete
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.label1 = new System.Windows.Forms.Label();
			this.c_cbDoNotSynch = new System.Windows.Forms.CheckBox();
			this.c_cbDelete = new System.Windows.Forms.CheckBox();
			this.c_btnOK = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = SynchResources.MB_ERRICON;
			this.pictureBox1.Location = new System.Drawing.Point(13, 13);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(32, 32);
			this.pictureBox1.TabIndex = 0;
			this.pictureBox1.TabStop = false;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(52, 22);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(283, 18);
			this.label1.TabIndex = 1;
			this.label1.Text = "You do not have permissions to delete this folder";
			// 
			// c_cbDoNotSynch
			// 
			this.c_cbDoNotSynch.AutoSize = true;
			this.c_cbDoNotSynch.Checked = true;
			this.c_cbDoNotSynch.CheckState = System.Windows.Forms.CheckState.Checked;
			this.c_cbDoNotSynch.Location = new System.Drawing.Point(13, 80);
			this.c_cbDoNotSynch.Name = "c_cbDoNotSynch";
			this.c_cbDoNotSynch.Size = new System.Drawing.Size(224, 17);
			this.c_cbDoNotSynch.TabIndex = 2;
			this.c_cbDoNotSynch.Text = "Do not synchronize this folder in the future";
			this.c_cbDoNotSynch.UseVisualStyleBackColor = true;
			this.c_cbDoNotSynch.CheckedChanged += new System.EventHandler(this.c_cbDoNotSynch_CheckedChanged);
			// 
			// c_cbDelete
			// 
			this.c_cbDelete.AutoSize = true;
			this.c_cbDelete.Checked = true;
			this.c_cbDelete.CheckState = System.Windows.Forms.CheckState.Checked;
			this.c_cbDelete.Location = new System.Drawing.Point(13, 57);
			this.c_cbDelete.Name = "c_cbDelete";
			this.c_cbDelete.Size = new System.Drawing.Size(258, 17);
			this.c_cbDelete.TabIndex = 3;
			this.c_cbDelete.Text = "Delete this folder from OutShare Folders (.pst) file ";
			this.c_cbDelete.UseVisualStyleBackColor = true;
			this.c_cbDelete.CheckedChanged += new System.EventHandler(this.c_cbDelete_CheckedChanged);
			// 
			// c_btnOK
			// 
			this.c_btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.c_btnOK.Location = new System.Drawing.Point(136, 103);
			this.c_btnOK.Name = "c_btnOK";
			this.c_btnOK.Size = new System.Drawing.Size(75, 23);
			this.c_btnOK.TabIndex = 4;
			this.c_btnOK.Text = "OK";
			this.c_btnOK.UseVisualStyleBackColor = true;
			// 
			// OnDelete
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(347, 134);
			this.Controls.Add(this.c_btnOK);
			this.Controls.Add(this.c_cbDelete);
			this.Controls.Add(this.c_cbDoNotSynch);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.pictureBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "OnDelete";
			this.ShowIcon = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Error deleting folder";
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.CheckBox c_cbDoNotSynch;
		private System.Windows.Forms.CheckBox c_cbDelete;
		private System.Windows.Forms.Button c_btnOK;
	}
}
