/*
 * Modal dialog where the user picks one of three update kinds and whether to stop being reminded.
 * Constructing it disables all three choices. Each setter re-enables its choice for a non-empty
 * list and shows that list's last version and total size. Closing copies the radio and checkbox
 * state into Selection and NeverAskAgain for the caller.
 */
using System;
using System.Collections;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;


namespace TeamServer.Client.Updates {
	/// <summary>
	/// Updates user selections form.
	/// </summary>
	internal class UpdatesUserSelectionForm : Form {

		/// <summary>
		/// None means no radio button was checked when the form closed.
		/// </summary>
		public enum SelectionEnum { Update, Upgrade, Install, None };

		private System.ComponentModel.IContainer components;

		private Label label1;
		private RadioButton rb_Update;
		private RadioButton rb_Upgrade;
		private RadioButton rb_Install;
		private Button b_Install;
		private Button b_Close;
		private TextBox tb_Update;
		private TextBox tb_Upgrade;
		private TextBox tb_Install;
		private CheckBox cb_NeverRemind;

		private ArrayList updatesArr;
		private ArrayList upgradesArr;
		private ArrayList installsArr;
		/// <summary>
		/// Selection and NeverAskAgain are assigned only in the closing handler, so read them after
		/// the form closes.
		/// </summary>
		public SelectionEnum Selection;
		public bool NeverAskAgain;

		public UpdatesUserSelectionForm(string appName, string appVersion) {
			InitializeComponent();
			SetTitle(appName,appVersion);
			SetVisible(rb_Update,false);
			SetVisible(rb_Upgrade,false);
			SetVisible(rb_Install,false);
		}

		public void SetTitle(string appName, string appVersion) {
			Text = String.Format("Select updates for {0} ({1})", appName, appVersion);
		}

		public void SetUpdates(ArrayList updatesArray) {
			SetInfo(rb_Update,tb_Update,updatesArr,updatesArray);
		}

		public void SetUpgrades(ArrayList upgradesArray) {
			SetInfo(rb_Upgrade,tb_Upgrade,upgradesArr,upgradesArray);
		}

		public void SetInstalls(ArrayList installsArray) {
			SetInfo(rb_Install,tb_Install,installsArr,installsArray);
		}

		/// <summary>
		/// A null or empty source disables the pair and leaves the text box text unchanged. Every
		/// element must be an UpdateStruct, or the helper casts throw InvalidCastException.
		/// Example: entries of 100 and 250 bytes show the last entry's version followed by
		/// "(350bytes).".
		/// </summary>
		private void SetInfo(RadioButton rb, TextBox tb, ArrayList dst, ArrayList src) {
			if((src == null) || (src.Count == 0)) {
				dst = null;
				SetVisible(rb,false);
				return;
			}
			dst = src;
			SetVisible(rb,true);
			tb.Text = String.Format("{0} ({1}bytes).",GetVersion(dst),CountSize(dst));
		}

		/// <summary>
		/// Matches rb by reference against the three known buttons and sets Enabled on it and its
		/// text box; any other button is ignored.
		/// </summary>
		private void SetVisible(RadioButton rb, bool flag) {
			if(rb.Equals(rb_Update)) {
				rb_Update.Enabled = flag;
				tb_Update.Enabled = flag;
			} else if(rb.Equals(rb_Upgrade)) {
				rb_Upgrade.Enabled = flag;
				tb_Upgrade.Enabled = flag;
			} else if(rb.Equals(rb_Install)) {
				rb_Install.Enabled = flag;
				tb_Install.Enabled = flag;
			}
		}

		/// <summary>
		/// Null gives 0.
		/// </summary>
		private int CountSize(ArrayList array) {
			int result = 0;
			if(array == null) {
				return result;
			}
			System.Collections.IEnumerator enumerator = array.GetEnumerator();
			while(enumerator.MoveNext()) {
				TeamServer.Interfaces.UpdateStruct t = (TeamServer.Interfaces.UpdateStruct)enumerator.Current;
				result += t.Length;
			}
			return result;
		}

		private string GetVersion(ArrayList array) {
			if((array == null) || (array.Count == 0)) {
				TeamServer.Interfaces.UpdateStruct t = new TeamServer.Interfaces.UpdateStruct();
				return t.VersionString;
			}
			// List order decides which version is shown.
			TeamServer.Interfaces.UpdateStruct u = (TeamServer.Interfaces.UpdateStruct)array[array.Count-1];
			return u.VersionString;
		}

		/// <summary>
		/// With no option checked, the dialog stays open.
		/// </summary>
		private void b_Install_Click(object sender, EventArgs e) {
			if(!rb_Update.Checked && !rb_Upgrade.Checked && !rb_Install.Checked) {
				MessageBox.Show(this,"Update choice must be selected...","Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			DialogResult = DialogResult.OK;
			Close();
		}

		private void b_Close_Click(object sender, EventArgs e) {
			Close();
		}

		/// <summary>
		/// Any close that did not come through a successful Install click, such as Close or the
		/// title bar button, is reported as Cancel.
		/// </summary>
		private void UpdatesUserSelectionForm_FormClosing(object sender, FormClosingEventArgs e) {
			if(DialogResult != DialogResult.OK) {
				DialogResult = DialogResult.Cancel;
			}
			// The choice is recorded even on cancel, so callers must check DialogResult before
			// acting on Selection.
			if(rb_Update.Checked) Selection = SelectionEnum.Update;
			else if(rb_Upgrade.Checked) Selection = SelectionEnum.Upgrade;
			else if(rb_Install.Checked) Selection = SelectionEnum.Install;
			else Selection = SelectionEnum.None;

			NeverAskAgain = cb_NeverRemind.Checked;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(System.Boolean disposing) {
			if(disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// UpdatesUserSelectionForm - form initialization
		/// </summary>
		private void InitializeComponent() {
			this.label1 = new System.Windows.Forms.Label();
			this.rb_Update = new System.Windows.Forms.RadioButton();
			this.rb_Upgrade = new System.Windows.Forms.RadioButton();
			this.rb_Install = new System.Windows.Forms.RadioButton();
			this.b_Install = new System.Windows.Forms.Button();
			this.b_Close = new System.Windows.Forms.Button();
			this.tb_Update = new System.Windows.Forms.TextBox();
			this.tb_Upgrade = new System.Windows.Forms.TextBox();
			this.tb_Install = new System.Windows.Forms.TextBox();
			this.cb_NeverRemind = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(14, 10);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(97, 14);
			this.label1.TabIndex = 0;
			this.label1.Text = "Available updates:";
			// 
			// rb_Update
			// 
			this.rb_Update.AutoSize = true;
			this.rb_Update.Location = new System.Drawing.Point(14, 35);
			this.rb_Update.Name = "rb_Update";
			this.rb_Update.Size = new System.Drawing.Size(108, 17);
			this.rb_Update.TabIndex = 1;
			this.rb_Update.Text = "Update to version:";
			// 
			// rb_Upgrade
			// 
			this.rb_Upgrade.AutoSize = true;
			this.rb_Upgrade.Location = new System.Drawing.Point(14, 59);
			this.rb_Upgrade.Name = "rb_Upgrade";
			this.rb_Upgrade.Size = new System.Drawing.Size(114, 17);
			this.rb_Upgrade.TabIndex = 2;
			this.rb_Upgrade.Text = "Upgrade to version:";
			// 
			// rb_Install
			// 
			this.rb_Install.AutoSize = true;
			this.rb_Install.Location = new System.Drawing.Point(14, 83);
			this.rb_Install.Name = "rb_Install";
			this.rb_Install.Size = new System.Drawing.Size(88, 17);
			this.rb_Install.TabIndex = 3;
			this.rb_Install.Text = "Install version:";
			// 
			// b_Install
			// 
			this.b_Install.Location = new System.Drawing.Point(157, 143);
			this.b_Install.Name = "b_Install";
			this.b_Install.TabIndex = 4;
			this.b_Install.Text = "Install";
			this.b_Install.Click += new System.EventHandler(this.b_Install_Click);
			// 
			// b_Close
			// 
			this.b_Close.Location = new System.Drawing.Point(239, 143);
			this.b_Close.Name = "b_Close";
			this.b_Close.TabIndex = 5;
			this.b_Close.Text = "Close";
			this.b_Close.Click += new System.EventHandler(this.b_Close_Click);
			// 
			// tb_Update
			// 
			this.tb_Update.Location = new System.Drawing.Point(141, 32);
			this.tb_Update.Margin = new System.Windows.Forms.Padding(3, 3, 3, 2);
			this.tb_Update.Name = "tb_Update";
			this.tb_Update.Size = new System.Drawing.Size(162, 20);
			this.tb_Update.TabIndex = 7;
			// 
			// tb_Upgrade
			// 
			this.tb_Upgrade.Location = new System.Drawing.Point(141, 56);
			this.tb_Upgrade.Margin = new System.Windows.Forms.Padding(3, 1, 3, 1);
			this.tb_Upgrade.Name = "tb_Upgrade";
			this.tb_Upgrade.Size = new System.Drawing.Size(162, 20);
			this.tb_Upgrade.TabIndex = 8;
			// 
			// tb_Install
			// 
			this.tb_Install.Location = new System.Drawing.Point(141, 80);
			this.tb_Install.Margin = new System.Windows.Forms.Padding(3, 1, 3, 3);
			this.tb_Install.Name = "tb_Install";
			this.tb_Install.Size = new System.Drawing.Size(162, 20);
			this.tb_Install.TabIndex = 9;
			// 
			// cb_NeverRemind
			// 
			this.cb_NeverRemind.AutoSize = true;
			this.cb_NeverRemind.Location = new System.Drawing.Point(14, 115);
			this.cb_NeverRemind.Name = "cb_NeverRemind";
			this.cb_NeverRemind.Size = new System.Drawing.Size(131, 17);
			this.cb_NeverRemind.TabIndex = 10;
			this.cb_NeverRemind.Text = "Never remind me again";
			// 
			// UpdatesUserSelectionForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(5F, 13F);
			this.ClientSize = new System.Drawing.Size(326, 178);
			this.Controls.Add(this.cb_NeverRemind);
			this.Controls.Add(this.tb_Install);
			this.Controls.Add(this.tb_Upgrade);
			this.Controls.Add(this.tb_Update);
			this.Controls.Add(this.b_Close);
			this.Controls.Add(this.b_Install);
			this.Controls.Add(this.rb_Install);
			this.Controls.Add(this.rb_Upgrade);
			this.Controls.Add(this.rb_Update);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "UpdatesUserSelectionForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "[App.] [Version]";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.UpdatesUserSelectionForm_FormClosing);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

	}
}
