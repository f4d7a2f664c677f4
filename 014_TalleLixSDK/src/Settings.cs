using System;
using System.Windows.Forms;
using TalleLix.Common;
using TeamServer.Client.SDK;
using TeamServer.Logger;

namespace TalleLix.SDK
{
	/// <summary>
	/// The Synchronizer's settings (OutShareSettings): what and how often to synchronize, how
	/// duplicates and conflicts are resolved, reconnection. OK saves them and hands the
	/// synchronization ones to SynchronizationManager as the Synchronizer does at start-up.
	/// </summary>
	public class Settings : OshForm
	{
		private TabControl tabControl;
		private RadioButton radioAll;
		private RadioButton radioCustom;
		private RadioButton radioArchive;
		private NumericUpDown numericPeriod;
		private CheckBox checkBoxAutoSynch;
		private CheckBox checkBoxDuplicatesAuto;
		private ComboBox comboDuplicates;
		private CheckBox checkBoxConflictsAuto;
		private ComboBox comboConflicts;
		private CheckBox checkBoxReconnect;
		private NumericUpDown numericReconnect;
		private Button buttonOK;
		private Button buttonCancel;

		/// <summary>
		/// Opens the settings on the given tab (0 synchronization, 1 duplicates and conflicts, 2
		/// connection); an open settings window is brought to the front instead.
		/// </summary>
		public static bool createForm(Form parent, int activeTab)
		{
			bool result = false;
			try
			{
				result = OshForm.CreateForm(parent, typeof(Settings));
				if (OshForm.form is Settings && activeTab >= 0 && activeTab < ((Settings)form).tabControl.TabCount)
					((Settings)form).tabControl.SelectedIndex = activeTab;
				InvokeForm(true);
			}
			catch (Exception x)
			{
				TSLogger.LogError("TalleLix.SDK::Settings::createForm", x);
			}
			return result;
		}

		protected Settings()
		{
			InitializeComponent();
			string[] resolve = new string[] { "Keep the local item", "Replace the local item", "Save as a copy" };
			comboDuplicates.Items.AddRange(resolve);
			comboConflicts.Items.AddRange(resolve);
			switch (OutShareSettings.SynchronizeDataType)
			{
				case OutShareSettings.SynchronizeData.Custom: radioCustom.Checked = true; break;
				case OutShareSettings.SynchronizeData.Archieve: radioArchive.Checked = true; break;
				default: radioAll.Checked = true; break;
			}
			numericPeriod.Value = Math.Max(numericPeriod.Minimum, Math.Min(numericPeriod.Maximum, OutShareSettings.SynchronizationPeriod));
			checkBoxAutoSynch.Checked = OutShareSettings.AutoSynch;
			checkBoxDuplicatesAuto.Checked = OutShareSettings.DuplicatesAutoResolve;
			comboDuplicates.SelectedIndex = (int)OutShareSettings.DuplicatesResolveType;
			checkBoxConflictsAuto.Checked = OutShareSettings.ConflictsAutoResolve;
			comboConflicts.SelectedIndex = (int)OutShareSettings.ConflictsResolveType;
			checkBoxReconnect.Checked = OutShareSettings.TryToReconnect;
			numericReconnect.Value = Math.Max(numericReconnect.Minimum, Math.Min(numericReconnect.Maximum, OutShareSettings.ReconnectionPeriod));
		}

		private void buttonOK_Click(object sender, EventArgs e)
		{
			try
			{
				OutShareSettings.SynchronizeDataType = radioCustom.Checked ? OutShareSettings.SynchronizeData.Custom
					: radioArchive.Checked ? OutShareSettings.SynchronizeData.Archieve : OutShareSettings.SynchronizeData.All;
				OutShareSettings.SynchronizationPeriod = (int)numericPeriod.Value;
				OutShareSettings.AutoSynch = checkBoxAutoSynch.Checked;
				OutShareSettings.DuplicatesAutoResolve = checkBoxDuplicatesAuto.Checked;
				OutShareSettings.DuplicatesResolveType = (OutShareSettings.ResolveType)comboDuplicates.SelectedIndex;
				OutShareSettings.ConflictsAutoResolve = checkBoxConflictsAuto.Checked;
				OutShareSettings.ConflictsResolveType = (OutShareSettings.ResolveType)comboConflicts.SelectedIndex;
				OutShareSettings.TryToReconnect = checkBoxReconnect.Checked;
				OutShareSettings.ReconnectionPeriod = (int)numericReconnect.Value;
				OutShareSettings.Save();

				SynchronizationManager.SynchronizationType = radioCustom.Checked ? SynchronizationTypeEnum.Custom
					: radioArchive.Checked ? SynchronizationTypeEnum.Archieve : SynchronizationTypeEnum.All;
				SynchronizationManager.SynchronizationTimeout = OutShareSettings.SynchronizationPeriod;
				DialogResult = DialogResult.OK;
				Close();
			}
			catch (Exception x)
			{
				MessageBox.Show(this, x.Message, resources.IDD_WRN_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Error);
				TSLogger.LogError("TalleLix.SDK::Settings::buttonOK_Click", x);
			}
		}

		private static CheckBox NewCheckBox(string text, int y)
		{
			CheckBox box = new CheckBox();
			box.AutoSize = true;
			box.Location = new System.Drawing.Point(10, y);
			box.Text = text;
			return box;
		}

		private static NumericUpDown NewNumeric(int y, int max)
		{
			NumericUpDown numeric = new NumericUpDown();
			numeric.Location = new System.Drawing.Point(200, y);
			numeric.Size = new System.Drawing.Size(60, 20);
			numeric.Minimum = 1;
			numeric.Maximum = max;
			return numeric;
		}

		private void InitializeComponent()
		{
			this.tabControl = new System.Windows.Forms.TabControl();
			TabPage tabSynch = new TabPage("Synchronization");
			TabPage tabConflicts = new TabPage("Duplicates and Conflicts");
			TabPage tabConnection = new TabPage("Connection");
			this.radioAll = new RadioButton();
			this.radioAll.AutoSize = true;
			this.radioAll.Location = new System.Drawing.Point(10, 10);
			this.radioAll.Text = "Synchronize all data";
			this.radioCustom = new RadioButton();
			this.radioCustom.AutoSize = true;
			this.radioCustom.Location = new System.Drawing.Point(10, 33);
			this.radioCustom.Text = "Synchronize the data the folders' filters select";
			this.radioArchive = new RadioButton();
			this.radioArchive.AutoSize = true;
			this.radioArchive.Location = new System.Drawing.Point(10, 56);
			this.radioArchive.Text = "Synchronize the archive";
			Label labelPeriod = new Label();
			labelPeriod.AutoSize = true;
			labelPeriod.Location = new System.Drawing.Point(10, 92);
			labelPeriod.Text = "Synchronize every (minutes):";
			this.numericPeriod = NewNumeric(90, 1440);
			this.checkBoxAutoSynch = NewCheckBox("Start synchronization after saving folder settings", 125);
			tabSynch.Controls.AddRange(new Control[] { radioAll, radioCustom, radioArchive, labelPeriod, numericPeriod, checkBoxAutoSynch });
			this.checkBoxDuplicatesAuto = NewCheckBox("Resolve duplicates automatically:", 10);
			this.comboDuplicates = new ComboBox();
			this.comboDuplicates.DropDownStyle = ComboBoxStyle.DropDownList;
			this.comboDuplicates.Location = new System.Drawing.Point(30, 35);
			this.comboDuplicates.Size = new System.Drawing.Size(200, 21);
			this.checkBoxConflictsAuto = NewCheckBox("Resolve conflicts automatically:", 70);
			this.comboConflicts = new ComboBox();
			this.comboConflicts.DropDownStyle = ComboBoxStyle.DropDownList;
			this.comboConflicts.Location = new System.Drawing.Point(30, 95);
			this.comboConflicts.Size = new System.Drawing.Size(200, 21);
			tabConflicts.Controls.AddRange(new Control[] { checkBoxDuplicatesAuto, comboDuplicates, checkBoxConflictsAuto, comboConflicts });
			this.checkBoxReconnect = NewCheckBox("Try to reconnect when the connection is lost", 10);
			Label labelReconnect = new Label();
			labelReconnect.AutoSize = true;
			labelReconnect.Location = new System.Drawing.Point(10, 42);
			labelReconnect.Text = "Reconnect every (minutes):";
			this.numericReconnect = NewNumeric(40, 1440);
			tabConnection.Controls.AddRange(new Control[] { checkBoxReconnect, labelReconnect, numericReconnect });
			this.tabControl.Controls.AddRange(new Control[] { tabSynch, tabConflicts, tabConnection });
			this.tabControl.Location = new System.Drawing.Point(5, 5);
			this.tabControl.Size = new System.Drawing.Size(330, 190);
			this.buttonOK = new Button();
			this.buttonOK.Location = new System.Drawing.Point(179, 202);
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.Text = "OK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			this.buttonCancel = new Button();
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(260, 202);
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.Text = "Cancel";
			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(340, 234);
			this.Controls.AddRange(new Control[] { tabControl, buttonOK, buttonCancel });
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Settings";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = OutShareSettings.ProductName + " Settings";
		}
	}
}
