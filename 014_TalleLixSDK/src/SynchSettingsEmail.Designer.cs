namespace TalleLix.SDK
{
    partial class SynchSettingsEmail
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
            this.checkBoxConfidential = new System.Windows.Forms.CheckBox();
            this.checkBoxPrivate = new System.Windows.Forms.CheckBox();
            this.checkBoxPersonal = new System.Windows.Forms.CheckBox();
            this.checkBoxNormal = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.break1Label = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // checkBoxConfidential
            // 
            this.checkBoxConfidential.AutoSize = true;
            this.checkBoxConfidential.Location = new System.Drawing.Point(158, 67);
            this.checkBoxConfidential.Name = "checkBoxConfidential";
            this.checkBoxConfidential.Size = new System.Drawing.Size(81, 17);
            this.checkBoxConfidential.TabIndex = 23;
            this.checkBoxConfidential.Text = "Confidential";
            // 
            // checkBoxPrivate
            // 
            this.checkBoxPrivate.AutoSize = true;
            this.checkBoxPrivate.Location = new System.Drawing.Point(158, 44);
            this.checkBoxPrivate.Name = "checkBoxPrivate";
            this.checkBoxPrivate.Size = new System.Drawing.Size(59, 17);
            this.checkBoxPrivate.TabIndex = 22;
            this.checkBoxPrivate.Text = "Private";
            // 
            // checkBoxPersonal
            // 
            this.checkBoxPersonal.AutoSize = true;
            this.checkBoxPersonal.Location = new System.Drawing.Point(24, 67);
            this.checkBoxPersonal.Name = "checkBoxPersonal";
            this.checkBoxPersonal.Size = new System.Drawing.Size(67, 17);
            this.checkBoxPersonal.TabIndex = 21;
            this.checkBoxPersonal.Text = "Personal";
            // 
            // checkBoxNormal
            // 
            this.checkBoxNormal.AutoSize = true;
            this.checkBoxNormal.Location = new System.Drawing.Point(24, 44);
            this.checkBoxNormal.Name = "checkBoxNormal";
            this.checkBoxNormal.Size = new System.Drawing.Size(59, 17);
            this.checkBoxNormal.TabIndex = 20;
            this.checkBoxNormal.Text = "Normal";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(4, 17);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(251, 13);
            this.label2.TabIndex = 19;
            this.label2.Text = "Do not synchronize e-mail messages with sensitivity:";
            // 
            // break1Label
            // 
            this.break1Label.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.break1Label.Location = new System.Drawing.Point(6, 8);
            this.break1Label.Name = "break1Label";
            this.break1Label.Size = new System.Drawing.Size(311, 2);
            this.break1Label.TabIndex = 18;
            // 
            // SynchSettingsEmail
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.checkBoxConfidential);
            this.Controls.Add(this.checkBoxPrivate);
            this.Controls.Add(this.checkBoxPersonal);
            this.Controls.Add(this.checkBoxNormal);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.break1Label);
            this.Name = "SynchSettingsEmail";
            this.Size = new System.Drawing.Size(322, 136);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.CheckBox checkBoxConfidential;
        private System.Windows.Forms.CheckBox checkBoxPrivate;
        private System.Windows.Forms.CheckBox checkBoxPersonal;
        private System.Windows.Forms.CheckBox checkBoxNormal;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label break1Label;
    }
}
