namespace TalleLix.SDK
{
    partial class SynchSettingsCalendar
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.radioButtonExcludes = new System.Windows.Forms.RadioButton();
            this.radioButtonIncludes = new System.Windows.Forms.RadioButton();
            this.button1 = new System.Windows.Forms.Button();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.checkBoxSynchOnlyCat = new System.Windows.Forms.CheckBox();
            this.checkBoxPrivateItems = new System.Windows.Forms.CheckBox();
            this.break1Label = new System.Windows.Forms.Label();
            this.checkBoxBirthdays = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // radioButtonExcludes
            // 
            this.radioButtonExcludes.AutoSize = true;
            this.radioButtonExcludes.Location = new System.Drawing.Point(158, 86);
            this.radioButtonExcludes.Name = "radioButtonExcludes";
            this.radioButtonExcludes.Size = new System.Drawing.Size(69, 17);
            this.radioButtonExcludes.TabIndex = 64;
            this.radioButtonExcludes.Text = "Exclude: ";
            // 
            // radioButtonIncludes
            // 
            this.radioButtonIncludes.AutoSize = true;
            this.radioButtonIncludes.Location = new System.Drawing.Point(7, 86);
            this.radioButtonIncludes.Name = "radioButtonIncludes";
            this.radioButtonIncludes.Size = new System.Drawing.Size(66, 17);
            this.radioButtonIncludes.TabIndex = 63;
            this.radioButtonIncludes.Text = "Include: ";
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(286, 109);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(30, 22);
            this.button1.TabIndex = 62;
            this.button1.Text = "...";
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(5, 110);
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.Size = new System.Drawing.Size(277, 20);
            this.textBox1.TabIndex = 61;
            // 
            // checkBoxSynchOnlyCat
            // 
            this.checkBoxSynchOnlyCat.AutoSize = true;
            this.checkBoxSynchOnlyCat.Location = new System.Drawing.Point(7, 62);
            this.checkBoxSynchOnlyCat.Name = "checkBoxSynchOnlyCat";
            this.checkBoxSynchOnlyCat.Size = new System.Drawing.Size(264, 17);
            this.checkBoxSynchOnlyCat.TabIndex = 60;
            this.checkBoxSynchOnlyCat.Text = "Synchronize only Calendar items whose categories";
            this.checkBoxSynchOnlyCat.CheckedChanged += new System.EventHandler(this.checkBoxSynchOnlyCat_CheckedChanged);
            // 
            // checkBoxPrivateItems
            // 
            this.checkBoxPrivateItems.AutoSize = true;
            this.checkBoxPrivateItems.Location = new System.Drawing.Point(158, 5);
            this.checkBoxPrivateItems.Name = "checkBoxPrivateItems";
            this.checkBoxPrivateItems.Size = new System.Drawing.Size(86, 17);
            this.checkBoxPrivateItems.TabIndex = 59;
            this.checkBoxPrivateItems.Text = "Private items";
            // 
            // break1Label
            // 
            this.break1Label.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.break1Label.Location = new System.Drawing.Point(5, 54);
            this.break1Label.Name = "break1Label";
            this.break1Label.Size = new System.Drawing.Size(311, 2);
            this.break1Label.TabIndex = 56;
            // 
            // checkBoxBirthdays
            // 
            this.checkBoxBirthdays.AutoSize = true;
            this.checkBoxBirthdays.Location = new System.Drawing.Point(158, 26);
            this.checkBoxBirthdays.Name = "checkBoxBirthdays";
            this.checkBoxBirthdays.Size = new System.Drawing.Size(141, 17);
            this.checkBoxBirthdays.TabIndex = 65;
            this.checkBoxBirthdays.Text = "Birthdays of my contacts";
            // 
            // SynchSettingsCalendar
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.checkBoxBirthdays);
            this.Controls.Add(this.radioButtonExcludes);
            this.Controls.Add(this.radioButtonIncludes);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.checkBoxSynchOnlyCat);
            this.Controls.Add(this.checkBoxPrivateItems);
            this.Controls.Add(this.break1Label);
            this.Name = "SynchSettingsCalendar";
            this.Size = new System.Drawing.Size(322, 139);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.RadioButton radioButtonExcludes;
        private System.Windows.Forms.RadioButton radioButtonIncludes;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.CheckBox checkBoxSynchOnlyCat;
        private System.Windows.Forms.CheckBox checkBoxPrivateItems;
        private System.Windows.Forms.Label break1Label;
        private System.Windows.Forms.CheckBox checkBoxBirthdays;
    }
}
