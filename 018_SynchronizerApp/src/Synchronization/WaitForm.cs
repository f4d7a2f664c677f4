/*
 * A small progress window that DoWait shows non-modally with a progress range of 0 to max, that
 * callers advance step by step, and that closes only through DoClose, because its FormClosing
 * handler cancels every other close.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace SynchronizerApp.Synchronization
{
	public class WaitForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ProgressBar progressBar1;
		private System.Windows.Forms.Label label1;
        private static WaitForm form;

		public WaitForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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

        private void InitializeComponent()
        {
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(2, 19);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(287, 15);
            this.progressBar1.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(2, 1);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(287, 16);
            this.label1.TabIndex = 1;
            // 
            // WaitForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 42);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.progressBar1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WaitForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Please wait....";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.WaitForm_FormClosing);
            this.ResumeLayout(false);

        }

		public static WaitForm DoWait(Form parent, int max)
		{
			WaitForm form = new WaitForm();
			form.progressBar1.Minimum = 0;
			form.progressBar1.Maximum = max;
			form.progressBar1.Value = 0;

			form.Show(parent);

			return form;
		}

		private bool close = false;

		public void DoClose()
		{
			this.close = true;
			this.Close();
		}

		public void IncreaseProgress()
		{
			// Going past Maximum throws ArgumentOutOfRangeException, so callers may step at most
			// max times.
			this.progressBar1.Value++;
		}

		private void WaitForm_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			// Cancels every close, the title-bar button included, until DoClose has set the flag.
			e.Cancel = !this.close;
		}
	}
}
