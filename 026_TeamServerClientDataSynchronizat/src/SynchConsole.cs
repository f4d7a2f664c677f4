using System;
using System.Windows.Forms;

namespace TeamServer.Client.DataSynchronization
{
	/// <summary>
	/// Window that shows the synchronizer's progress reports (Synchronizer.ReportEvent) while it is open.
	/// </summary>
	public class SynchConsole : Form
	{
		private TextBox textBox;

		public SynchConsole()
		{
			this.textBox = new TextBox();
			this.textBox.Multiline = true;
			this.textBox.ReadOnly = true;
			this.textBox.ScrollBars = ScrollBars.Vertical;
			this.textBox.Dock = DockStyle.Fill;
			this.Controls.Add(this.textBox);
			this.ClientSize = new System.Drawing.Size(500, 300);
			this.Text = "Synchronization";
		}

		// Reports are invoked on this window's thread, so they are taken only while it has a handle.
		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);
			Synchronizer.ReportEvent += new Synchronizer.StatusReport(this.Report);
		}

		protected override void OnHandleDestroyed(EventArgs e)
		{
			Synchronizer.ReportEvent -= new Synchronizer.StatusReport(this.Report);
			base.OnHandleDestroyed(e);
		}

		private void Report(string status)
		{
			this.textBox.AppendText(DateTime.Now.ToString("T") + " " + status + Environment.NewLine);
		}
	}
}
