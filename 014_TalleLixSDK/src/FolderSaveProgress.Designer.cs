namespace TalleLix.SDK
{
	partial class FolderSaveProgress
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FolderSaveProgress));
			this.btn_Cancel = new System.Windows.Forms.Button();
			this.progressBar = new System.Windows.Forms.ProgressBar();
			this.lbl_Progress = new System.Windows.Forms.Label();
			this.progressTimer = new System.Windows.Forms.Timer(this.components);
			this.timer_Save = new System.Windows.Forms.Timer(this.components);
			this.btn_hide = new System.Windows.Forms.Button();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.SuspendLayout();
			// 
			// btn_Cancel
			// 
			this.btn_Cancel.Enabled = false;
			this.btn_Cancel.Location = new System.Drawing.Point(64, 54);
			this.btn_Cancel.Name = "btn_Cancel";
			this.btn_Cancel.Size = new System.Drawing.Size(75, 23);
			this.btn_Cancel.TabIndex = 0;
			this.btn_Cancel.Text = "Cancel";
			this.btn_Cancel.UseVisualStyleBackColor = true;
			this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
			// 
			// progressBar
			// 
			this.progressBar.Location = new System.Drawing.Point(7, 25);
			this.progressBar.Name = "progressBar";
			this.progressBar.Size = new System.Drawing.Size(270, 23);
			this.progressBar.TabIndex = 1;
			// 
			// lbl_Progress
			// 
			this.lbl_Progress.AutoSize = true;
			this.lbl_Progress.Location = new System.Drawing.Point(7, 6);
			this.lbl_Progress.Name = "lbl_Progress";
			this.lbl_Progress.Size = new System.Drawing.Size(52, 13);
			this.lbl_Progress.TabIndex = 2;
			this.lbl_Progress.Text = "Saving ...";
			// 
			// progressTimer
			// 
			this.progressTimer.Interval = 1000;
			this.progressTimer.Tick += new System.EventHandler(this.progressTimer_Tick);
			// 
			// timer_Save
			// 
			this.timer_Save.Tick += new System.EventHandler(this.timer_Save_Tick);
			// 
			// btn_hide
			// 
			this.btn_hide.Location = new System.Drawing.Point(145, 54);
			this.btn_hide.Name = "btn_hide";
			this.btn_hide.Size = new System.Drawing.Size(75, 23);
			this.btn_hide.TabIndex = 3;
			this.btn_hide.Text = "Hide";
			this.btn_hide.UseVisualStyleBackColor = true;
			this.btn_hide.Click += new System.EventHandler(this.btn_hide_Click);
			// 
			// toolTip1
			// 
			this.toolTip1.ToolTipTitle = "Continue resynchronization in silent mode.";
			// 
			// FolderSaveProgress
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(285, 80);
			this.ControlBox = false;
			this.Controls.Add(this.btn_hide);
			this.Controls.Add(this.lbl_Progress);
			this.Controls.Add(this.progressBar);
			this.Controls.Add(this.btn_Cancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FolderSaveProgress";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "TalleLix";
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.Button btn_Cancel;
		private System.Windows.Forms.ProgressBar progressBar;
		private System.Windows.Forms.Label lbl_Progress;
		private System.Windows.Forms.Timer progressTimer;
		private System.Windows.Forms.Timer timer_Save;
		private System.Windows.Forms.Button btn_hide;
		private System.Windows.Forms.ToolTip toolTip1;
	}
}
