namespace TalleLix.SDK.SharingSettingsUserControls
{
	partial class SharingSettingsCalendar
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

		private void InitializeComponent()
		{
			this.checkBoxShareByCategories = new System.Windows.Forms.CheckBox();
			this.button1 = new System.Windows.Forms.Button();
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.radioButtonExclude1 = new System.Windows.Forms.RadioButton();
			this.radioButtonInclude1 = new System.Windows.Forms.RadioButton();
			this.checkBoxBody = new System.Windows.Forms.CheckBox();
			this.button2 = new System.Windows.Forms.Button();
			this.textBox2 = new System.Windows.Forms.TextBox();
			this.radioButtonNotRelated = new System.Windows.Forms.RadioButton();
			this.radioButtonRelated = new System.Windows.Forms.RadioButton();
			this.checkBoxShareByRelated = new System.Windows.Forms.CheckBox();
			this.break2Label = new System.Windows.Forms.Label();
			this.break1Label = new System.Windows.Forms.Label();
			this.checkBoxPrivateItems = new System.Windows.Forms.CheckBox();
			this.checkBoxBirthdays = new System.Windows.Forms.CheckBox();
			this.checkBoxByLabels = new System.Windows.Forms.CheckBox();
			this.button3 = new System.Windows.Forms.Button();
			this.textBox3 = new System.Windows.Forms.TextBox();
			this.radioButtonExclude2 = new System.Windows.Forms.RadioButton();
			this.radioButtonInclude2 = new System.Windows.Forms.RadioButton();
			this.break3Label = new System.Windows.Forms.Label();
			this.panel1 = new System.Windows.Forms.Panel();
			this.panel2 = new System.Windows.Forms.Panel();
			this.panel3 = new System.Windows.Forms.Panel();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.panel3.SuspendLayout();
			this.SuspendLayout();
			// 
			// checkBoxShareByCategories
			// 
			this.checkBoxShareByCategories.AutoSize = true;
			this.checkBoxShareByCategories.Location = new System.Drawing.Point(10, 66);
			this.checkBoxShareByCategories.Name = "checkBoxShareByCategories";
			this.checkBoxShareByCategories.Size = new System.Drawing.Size(234, 17);
			this.checkBoxShareByCategories.TabIndex = 84;
			this.checkBoxShareByCategories.Text = "Share only Calendar items whose categories";
			this.checkBoxShareByCategories.CheckedChanged += new System.EventHandler(this.checkBoxShareByCategories_CheckedChanged);
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(289, 105);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(26, 22);
			this.button1.TabIndex = 83;
			this.button1.Text = "...";
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// textBox1
			// 
			this.textBox1.Location = new System.Drawing.Point(8, 107);
			this.textBox1.Name = "textBox1";
			this.textBox1.ReadOnly = true;
			this.textBox1.Size = new System.Drawing.Size(287, 20);
			this.textBox1.TabIndex = 82;
			// 
			// radioButtonExclude1
			// 
			this.radioButtonExclude1.AutoSize = true;
			this.radioButtonExclude1.Location = new System.Drawing.Point(137, 3);
			this.radioButtonExclude1.Name = "radioButtonExclude1";
			this.radioButtonExclude1.Size = new System.Drawing.Size(69, 17);
			this.radioButtonExclude1.TabIndex = 81;
			this.radioButtonExclude1.Text = "Exclude: ";
			// 
			// radioButtonInclude1
			// 
			this.radioButtonInclude1.AutoSize = true;
			this.radioButtonInclude1.Location = new System.Drawing.Point(7, 3);
			this.radioButtonInclude1.Name = "radioButtonInclude1";
			this.radioButtonInclude1.Size = new System.Drawing.Size(66, 17);
			this.radioButtonInclude1.TabIndex = 80;
			this.radioButtonInclude1.Text = "Include: ";
			// 
			// checkBoxBody
			// 
			this.checkBoxBody.AutoSize = true;
			this.checkBoxBody.Location = new System.Drawing.Point(151, 3);
			this.checkBoxBody.Name = "checkBoxBody";
			this.checkBoxBody.Size = new System.Drawing.Size(50, 17);
			this.checkBoxBody.TabIndex = 79;
			this.checkBoxBody.Text = "Body";
			// 
			// button2
			// 
			this.button2.Location = new System.Drawing.Point(289, 175);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(26, 22);
			this.button2.TabIndex = 78;
			this.button2.Text = "...";
			this.button2.Click += new System.EventHandler(this.button2_Click);
			// 
			// textBox2
			// 
			this.textBox2.Location = new System.Drawing.Point(8, 176);
			this.textBox2.Name = "textBox2";
			this.textBox2.ReadOnly = true;
			this.textBox2.Size = new System.Drawing.Size(287, 20);
			this.textBox2.TabIndex = 77;
			// 
			// radioButtonNotRelated
			// 
			this.radioButtonNotRelated.AutoSize = true;
			this.radioButtonNotRelated.Location = new System.Drawing.Point(136, 5);
			this.radioButtonNotRelated.Name = "radioButtonNotRelated";
			this.radioButtonNotRelated.Size = new System.Drawing.Size(109, 17);
			this.radioButtonNotRelated.TabIndex = 76;
			this.radioButtonNotRelated.Text = "Are not related to:";
			// 
			// radioButtonRelated
			// 
			this.radioButtonRelated.AutoSize = true;
			this.radioButtonRelated.Location = new System.Drawing.Point(6, 3);
			this.radioButtonRelated.Name = "radioButtonRelated";
			this.radioButtonRelated.Size = new System.Drawing.Size(91, 17);
			this.radioButtonRelated.TabIndex = 75;
			this.radioButtonRelated.Text = "Are related to:";
			// 
			// checkBoxShareByRelated
			// 
			this.checkBoxShareByRelated.AutoSize = true;
			this.checkBoxShareByRelated.Location = new System.Drawing.Point(10, 133);
			this.checkBoxShareByRelated.Name = "checkBoxShareByRelated";
			this.checkBoxShareByRelated.Size = new System.Drawing.Size(169, 17);
			this.checkBoxShareByRelated.TabIndex = 74;
			this.checkBoxShareByRelated.Text = "Share only Calendar items that";
			this.checkBoxShareByRelated.CheckedChanged += new System.EventHandler(this.checkBoxShareByRelated_CheckedChanged);
			// 
			// break2Label
			// 
			this.break2Label.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.break2Label.Location = new System.Drawing.Point(8, 130);
			this.break2Label.Name = "break2Label";
			this.break2Label.Size = new System.Drawing.Size(307, 2);
			this.break2Label.TabIndex = 73;
			// 
			// break1Label
			// 
			this.break1Label.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.break1Label.Location = new System.Drawing.Point(8, 62);
			this.break1Label.Name = "break1Label";
			this.break1Label.Size = new System.Drawing.Size(307, 2);
			this.break1Label.TabIndex = 72;
			// 
			// checkBoxPrivateItems
			// 
			this.checkBoxPrivateItems.AutoSize = true;
			this.checkBoxPrivateItems.Location = new System.Drawing.Point(151, 23);
			this.checkBoxPrivateItems.Name = "checkBoxPrivateItems";
			this.checkBoxPrivateItems.Size = new System.Drawing.Size(86, 17);
			this.checkBoxPrivateItems.TabIndex = 71;
			this.checkBoxPrivateItems.Text = "Private items";
			// 
			// checkBoxBirthdays
			// 
			this.checkBoxBirthdays.AutoSize = true;
			this.checkBoxBirthdays.Location = new System.Drawing.Point(151, 43);
			this.checkBoxBirthdays.Name = "checkBoxBirthdays";
			this.checkBoxBirthdays.Size = new System.Drawing.Size(141, 17);
			this.checkBoxBirthdays.TabIndex = 85;
			this.checkBoxBirthdays.Text = "Birthdays of my contacts";
			// 
			// checkBoxByLabels
			// 
			this.checkBoxByLabels.AutoSize = true;
			this.checkBoxByLabels.Location = new System.Drawing.Point(10, 202);
			this.checkBoxByLabels.Name = "checkBoxByLabels";
			this.checkBoxByLabels.Size = new System.Drawing.Size(216, 17);
			this.checkBoxByLabels.TabIndex = 91;
			this.checkBoxByLabels.Text = "Share only Calendar items whose Labels";
			this.checkBoxByLabels.CheckedChanged += new System.EventHandler(this.checkBoxByLabels_CheckedChanged);
			// 
			// button3
			// 
			this.button3.Location = new System.Drawing.Point(289, 247);
			this.button3.Name = "button3";
			this.button3.Size = new System.Drawing.Size(26, 22);
			this.button3.TabIndex = 90;
			this.button3.Text = "...";
			this.button3.Click += new System.EventHandler(this.button3_Click);
			// 
			// textBox3
			// 
			this.textBox3.Location = new System.Drawing.Point(8, 248);
			this.textBox3.Name = "textBox3";
			this.textBox3.ReadOnly = true;
			this.textBox3.Size = new System.Drawing.Size(287, 20);
			this.textBox3.TabIndex = 89;
			// 
			// radioButtonExclude2
			// 
			this.radioButtonExclude2.AutoSize = true;
			this.radioButtonExclude2.Location = new System.Drawing.Point(137, 5);
			this.radioButtonExclude2.Name = "radioButtonExclude2";
			this.radioButtonExclude2.Size = new System.Drawing.Size(69, 17);
			this.radioButtonExclude2.TabIndex = 88;
			this.radioButtonExclude2.Text = "Exclude: ";
			// 
			// radioButtonInclude2
			// 
			this.radioButtonInclude2.AutoSize = true;
			this.radioButtonInclude2.Location = new System.Drawing.Point(7, 5);
			this.radioButtonInclude2.Name = "radioButtonInclude2";
			this.radioButtonInclude2.Size = new System.Drawing.Size(66, 17);
			this.radioButtonInclude2.TabIndex = 87;
			this.radioButtonInclude2.Text = "Include: ";
			// 
			// break3Label
			// 
			this.break3Label.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.break3Label.Location = new System.Drawing.Point(8, 201);
			this.break3Label.Name = "break3Label";
			this.break3Label.Size = new System.Drawing.Size(307, 2);
			this.break3Label.TabIndex = 86;
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.radioButtonRelated);
			this.panel1.Controls.Add(this.radioButtonNotRelated);
			this.panel1.Location = new System.Drawing.Point(9, 150);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(255, 25);
			this.panel1.TabIndex = 92;
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.radioButtonInclude1);
			this.panel2.Controls.Add(this.radioButtonExclude1);
			this.panel2.Location = new System.Drawing.Point(8, 81);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(255, 25);
			this.panel2.TabIndex = 93;
			// 
			// panel3
			// 
			this.panel3.Controls.Add(this.radioButtonInclude2);
			this.panel3.Controls.Add(this.radioButtonExclude2);
			this.panel3.Location = new System.Drawing.Point(8, 220);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(255, 25);
			this.panel3.TabIndex = 94;
			// 
			// SharingSettingsCalendar
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.panel3);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.checkBoxByLabels);
			this.Controls.Add(this.button3);
			this.Controls.Add(this.textBox3);
			this.Controls.Add(this.break3Label);
			this.Controls.Add(this.checkBoxBirthdays);
			this.Controls.Add(this.checkBoxShareByCategories);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.textBox1);
			this.Controls.Add(this.checkBoxBody);
			this.Controls.Add(this.button2);
			this.Controls.Add(this.textBox2);
			this.Controls.Add(this.checkBoxShareByRelated);
			this.Controls.Add(this.break2Label);
			this.Controls.Add(this.break1Label);
			this.Controls.Add(this.checkBoxPrivateItems);
			this.Name = "SharingSettingsCalendar";
			this.Size = new System.Drawing.Size(322, 283);
			this.Load += new System.EventHandler(this.SharingSettingsCalendar_Load);
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.panel2.ResumeLayout(false);
			this.panel2.PerformLayout();
			this.panel3.ResumeLayout(false);
			this.panel3.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.Windows.Forms.CheckBox checkBoxShareByCategories;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.TextBox textBox1;
		private System.Windows.Forms.RadioButton radioButtonExclude1;
		private System.Windows.Forms.RadioButton radioButtonInclude1;
		private System.Windows.Forms.CheckBox checkBoxBody;
		private System.Windows.Forms.Button button2;
		private System.Windows.Forms.TextBox textBox2;
		private System.Windows.Forms.RadioButton radioButtonNotRelated;
		private System.Windows.Forms.RadioButton radioButtonRelated;
		private System.Windows.Forms.CheckBox checkBoxShareByRelated;
		private System.Windows.Forms.Label break2Label;
		private System.Windows.Forms.Label break1Label;
		private System.Windows.Forms.CheckBox checkBoxPrivateItems;
		private System.Windows.Forms.CheckBox checkBoxBirthdays;
		private System.Windows.Forms.CheckBox checkBoxByLabels;
		private System.Windows.Forms.Button button3;
		private System.Windows.Forms.TextBox textBox3;
		private System.Windows.Forms.RadioButton radioButtonExclude2;
		private System.Windows.Forms.RadioButton radioButtonInclude2;
		private System.Windows.Forms.Label break3Label;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Panel panel3;
	}
}
