namespace TalleLix.SDK.SharingSettingsUserControls
{
    partial class SharingSettingsEmail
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
            this.button1 = new System.Windows.Forms.Button();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.radioButtonNotFrom = new System.Windows.Forms.RadioButton();
            this.radioButtonFrom = new System.Windows.Forms.RadioButton();
            this.checkBoxShareEmails = new System.Windows.Forms.CheckBox();
            this.checkBoxConfidential = new System.Windows.Forms.CheckBox();
            this.checkBoxPrivate = new System.Windows.Forms.CheckBox();
            this.checkBoxPersonal = new System.Windows.Forms.CheckBox();
            this.checkBoxNormal = new System.Windows.Forms.CheckBox();
            this.checkBoxBody = new System.Windows.Forms.CheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(292, 170);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(26, 22);
            this.button1.TabIndex = 51;
            this.button1.Text = "...";
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(11, 171);
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.Size = new System.Drawing.Size(287, 20);
            this.textBox1.TabIndex = 50;
            // 
            // radioButtonNotFrom
            // 
            this.radioButtonNotFrom.AutoSize = true;
            this.radioButtonNotFrom.Location = new System.Drawing.Point(151, 143);
            this.radioButtonNotFrom.Name = "radioButtonNotFrom";
            this.radioButtonNotFrom.Size = new System.Drawing.Size(85, 17);
            this.radioButtonNotFrom.TabIndex = 49;
            this.radioButtonNotFrom.Text = "Are not from:";
            // 
            // radioButtonFrom
            // 
            this.radioButtonFrom.AutoSize = true;
            this.radioButtonFrom.Location = new System.Drawing.Point(14, 143);
            this.radioButtonFrom.Name = "radioButtonFrom";
            this.radioButtonFrom.Size = new System.Drawing.Size(67, 17);
            this.radioButtonFrom.TabIndex = 48;
            this.radioButtonFrom.Text = "Are from:";
            // 
            // checkBoxShareEmails
            // 
            this.checkBoxShareEmails.AutoSize = true;
            this.checkBoxShareEmails.Location = new System.Drawing.Point(14, 120);
            this.checkBoxShareEmails.Name = "checkBoxShareEmails";
            this.checkBoxShareEmails.Size = new System.Drawing.Size(177, 17);
            this.checkBoxShareEmails.TabIndex = 47;
            this.checkBoxShareEmails.Text = "Share only e-mail messages that";
            this.checkBoxShareEmails.CheckedChanged += new System.EventHandler(this.checkBoxShareEmails_CheckedChanged);
            // 
            // checkBoxConfidential
            // 
            this.checkBoxConfidential.AutoSize = true;
            this.checkBoxConfidential.Location = new System.Drawing.Point(143, 43);
            this.checkBoxConfidential.Name = "checkBoxConfidential";
            this.checkBoxConfidential.Size = new System.Drawing.Size(81, 17);
            this.checkBoxConfidential.TabIndex = 45;
            this.checkBoxConfidential.Text = "Confidential";
            // 
            // checkBoxPrivate
            // 
            this.checkBoxPrivate.AutoSize = true;
            this.checkBoxPrivate.Location = new System.Drawing.Point(143, 20);
            this.checkBoxPrivate.Name = "checkBoxPrivate";
            this.checkBoxPrivate.Size = new System.Drawing.Size(59, 17);
            this.checkBoxPrivate.TabIndex = 44;
            this.checkBoxPrivate.Text = "Private";
            // 
            // checkBoxPersonal
            // 
            this.checkBoxPersonal.AutoSize = true;
            this.checkBoxPersonal.Location = new System.Drawing.Point(6, 43);
            this.checkBoxPersonal.Name = "checkBoxPersonal";
            this.checkBoxPersonal.Size = new System.Drawing.Size(67, 17);
            this.checkBoxPersonal.TabIndex = 43;
            this.checkBoxPersonal.Text = "Personal";
            // 
            // checkBoxNormal
            // 
            this.checkBoxNormal.AutoSize = true;
            this.checkBoxNormal.Location = new System.Drawing.Point(6, 20);
            this.checkBoxNormal.Name = "checkBoxNormal";
            this.checkBoxNormal.Size = new System.Drawing.Size(59, 17);
            this.checkBoxNormal.TabIndex = 42;
            this.checkBoxNormal.Text = "Normal";
            // 
            // checkBoxBody
            // 
            this.checkBoxBody.AutoSize = true;
            this.checkBoxBody.Location = new System.Drawing.Point(151, 5);
            this.checkBoxBody.Name = "checkBoxBody";
            this.checkBoxBody.Size = new System.Drawing.Size(50, 17);
            this.checkBoxBody.TabIndex = 39;
            this.checkBoxBody.Text = "Body";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.checkBoxPersonal);
            this.groupBox1.Controls.Add(this.checkBoxNormal);
            this.groupBox1.Controls.Add(this.checkBoxPrivate);
            this.groupBox1.Controls.Add(this.checkBoxConfidential);
            this.groupBox1.Location = new System.Drawing.Point(8, 32);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(306, 75);
            this.groupBox1.TabIndex = 52;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Do not share e-mail messages with sensitivity:";
            // 
            // SharingSettingsEmail
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.radioButtonNotFrom);
            this.Controls.Add(this.radioButtonFrom);
            this.Controls.Add(this.checkBoxShareEmails);
            this.Controls.Add(this.checkBoxBody);
            this.Name = "SharingSettingsEmail";
            this.Size = new System.Drawing.Size(322, 226);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.RadioButton radioButtonNotFrom;
        private System.Windows.Forms.RadioButton radioButtonFrom;
        private System.Windows.Forms.CheckBox checkBoxShareEmails;
        private System.Windows.Forms.CheckBox checkBoxConfidential;
        private System.Windows.Forms.CheckBox checkBoxPrivate;
        private System.Windows.Forms.CheckBox checkBoxPersonal;
        private System.Windows.Forms.CheckBox checkBoxNormal;
        private System.Windows.Forms.CheckBox checkBoxBody;
        private System.Windows.Forms.GroupBox groupBox1;
    }
}
