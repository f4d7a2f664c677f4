/*
 * Dialog offering two parallel option sets, one for duplicates and one for conflicts, each a group
 * box holding an automatic-resolution checkbox, three radio choices and an empty-field replacement
 * checkbox, with Help, OK and Cancel buttons below. The constructor builds and positions every
 * control through InitializeComponent.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TeamServer.Logger;

namespace SynchronizerApp
{
    public class DuplicatesAndConflictsManagementOptions : Form
    {
        private IContainer components;
        private GroupBox gbDuplicatesOptions;
        private GroupBox gbConflictsOptions;
        private CheckBox chkDupResolveAutomatically;
        private CheckBox chkDupAllwaysReplaceEmptyFields;
        /// <summary>
        /// Radio buttons are mutually exclusive within their parent group box, so the duplicate and
        /// conflict choices are picked independently.
        /// </summary>
        private RadioButton rbDupSaveAsCopy;
        private RadioButton rbDupReplaceLocal;
        private RadioButton rbDupLeaveLocal;
        private CheckBox chkConflAllwaysReplaceEmptyFields;
        private RadioButton rbConflSaveLatest;
        private RadioButton rbConflReplaceLocal;
        private RadioButton rbConflLeaveLocal;
        private CheckBox chkConflResolveAutomatically;
        private Button btnHelp;
        private Button btnOk;
        private Button btnCancel;

        public DuplicatesAndConflictsManagementOptions()
        {
            // Control fields stay null until this call creates them.
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on explicit disposal, not from a finalizer.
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DuplicatesAndConflictsManagementOptions));
            this.gbDuplicatesOptions = new System.Windows.Forms.GroupBox();
            this.chkDupAllwaysReplaceEmptyFields = new System.Windows.Forms.CheckBox();
            this.rbDupSaveAsCopy = new System.Windows.Forms.RadioButton();
            this.rbDupReplaceLocal = new System.Windows.Forms.RadioButton();
            this.rbDupLeaveLocal = new System.Windows.Forms.RadioButton();
            this.chkDupResolveAutomatically = new System.Windows.Forms.CheckBox();
            this.gbConflictsOptions = new System.Windows.Forms.GroupBox();
            this.chkConflAllwaysReplaceEmptyFields = new System.Windows.Forms.CheckBox();
            this.rbConflSaveLatest = new System.Windows.Forms.RadioButton();
            this.rbConflReplaceLocal = new System.Windows.Forms.RadioButton();
            this.rbConflLeaveLocal = new System.Windows.Forms.RadioButton();
            this.chkConflResolveAutomatically = new System.Windows.Forms.CheckBox();
            this.btnHelp = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.gbDuplicatesOptions.SuspendLayout();
            this.gbConflictsOptions.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbDuplicatesOptions
            // 
            this.gbDuplicatesOptions.Controls.Add(this.chkDupAllwaysReplaceEmptyFields);
            this.gbDuplicatesOptions.Controls.Add(this.rbDupSaveAsCopy);
            this.gbDuplicatesOptions.Controls.Add(this.rbDupReplaceLocal);
            this.gbDuplicatesOptions.Controls.Add(this.rbDupLeaveLocal);
            this.gbDuplicatesOptions.Controls.Add(this.chkDupResolveAutomatically);
            this.gbDuplicatesOptions.Location = new System.Drawing.Point(12, 4);
            this.gbDuplicatesOptions.Name = "gbDuplicatesOptions";
            this.gbDuplicatesOptions.Size = new System.Drawing.Size(216, 158);
            this.gbDuplicatesOptions.TabIndex = 0;
            this.gbDuplicatesOptions.TabStop = false;
            this.gbDuplicatesOptions.Text = "Duplicates Options";
            // 
            // chkDupAllwaysReplaceEmptyFields
            // 
            this.chkDupAllwaysReplaceEmptyFields.AutoSize = true;
            this.chkDupAllwaysReplaceEmptyFields.Location = new System.Drawing.Point(7, 132);
            this.chkDupAllwaysReplaceEmptyFields.Name = "chkDupAllwaysReplaceEmptyFields";
            this.chkDupAllwaysReplaceEmptyFields.Size = new System.Drawing.Size(166, 17);
            this.chkDupAllwaysReplaceEmptyFields.TabIndex = 4;
            this.chkDupAllwaysReplaceEmptyFields.Text = "Allways Replace Empty Fields";
            this.chkDupAllwaysReplaceEmptyFields.UseVisualStyleBackColor = true;
            // 
            // rbDupSaveAsCopy
            // 
            this.rbDupSaveAsCopy.AutoSize = true;
            this.rbDupSaveAsCopy.Location = new System.Drawing.Point(25, 96);
            this.rbDupSaveAsCopy.Name = "rbDupSaveAsCopy";
            this.rbDupSaveAsCopy.Size = new System.Drawing.Size(91, 17);
            this.rbDupSaveAsCopy.TabIndex = 3;
            this.rbDupSaveAsCopy.TabStop = true;
            this.rbDupSaveAsCopy.Text = "Save as Copy";
            this.rbDupSaveAsCopy.UseVisualStyleBackColor = true;
            // 
            // rbDupReplaceLocal
            // 
            this.rbDupReplaceLocal.AutoSize = true;
            this.rbDupReplaceLocal.Location = new System.Drawing.Point(25, 72);
            this.rbDupReplaceLocal.Name = "rbDupReplaceLocal";
            this.rbDupReplaceLocal.Size = new System.Drawing.Size(94, 17);
            this.rbDupReplaceLocal.TabIndex = 2;
            this.rbDupReplaceLocal.TabStop = true;
            this.rbDupReplaceLocal.Text = "Replace Local";
            this.rbDupReplaceLocal.UseVisualStyleBackColor = true;
            // 
            // rbDupLeaveLocal
            // 
            this.rbDupLeaveLocal.AutoSize = true;
            this.rbDupLeaveLocal.Location = new System.Drawing.Point(25, 48);
            this.rbDupLeaveLocal.Name = "rbDupLeaveLocal";
            this.rbDupLeaveLocal.Size = new System.Drawing.Size(84, 17);
            this.rbDupLeaveLocal.TabIndex = 1;
            this.rbDupLeaveLocal.TabStop = true;
            this.rbDupLeaveLocal.Text = "Leave Local";
            this.rbDupLeaveLocal.UseVisualStyleBackColor = true;
            // 
            // chkDupResolveAutomatically
            // 
            this.chkDupResolveAutomatically.AutoSize = true;
            this.chkDupResolveAutomatically.Location = new System.Drawing.Point(7, 24);
            this.chkDupResolveAutomatically.Name = "chkDupResolveAutomatically";
            this.chkDupResolveAutomatically.Size = new System.Drawing.Size(130, 17);
            this.chkDupResolveAutomatically.TabIndex = 0;
            this.chkDupResolveAutomatically.Text = "Resolve Automatically";
            this.chkDupResolveAutomatically.UseVisualStyleBackColor = true;
            // 
            // gbConflictsOptions
            // 
            this.gbConflictsOptions.Controls.Add(this.chkConflAllwaysReplaceEmptyFields);
            this.gbConflictsOptions.Controls.Add(this.rbConflSaveLatest);
            this.gbConflictsOptions.Controls.Add(this.rbConflReplaceLocal);
            this.gbConflictsOptions.Controls.Add(this.rbConflLeaveLocal);
            this.gbConflictsOptions.Controls.Add(this.chkConflResolveAutomatically);
            this.gbConflictsOptions.Location = new System.Drawing.Point(240, 4);
            this.gbConflictsOptions.Name = "gbConflictsOptions";
            this.gbConflictsOptions.Size = new System.Drawing.Size(216, 158);
            this.gbConflictsOptions.TabIndex = 1;
            this.gbConflictsOptions.TabStop = false;
            this.gbConflictsOptions.Text = "Conflicts Options";
            // 
            // chkConflAllwaysReplaceEmptyFields
            // 
            this.chkConflAllwaysReplaceEmptyFields.AutoSize = true;
            this.chkConflAllwaysReplaceEmptyFields.Location = new System.Drawing.Point(6, 132);
            this.chkConflAllwaysReplaceEmptyFields.Name = "chkConflAllwaysReplaceEmptyFields";
            this.chkConflAllwaysReplaceEmptyFields.Size = new System.Drawing.Size(166, 17);
            this.chkConflAllwaysReplaceEmptyFields.TabIndex = 4;
            this.chkConflAllwaysReplaceEmptyFields.Text = "Allways Replace Empty Fields";
            this.chkConflAllwaysReplaceEmptyFields.UseVisualStyleBackColor = true;
            // 
            // rbConflSaveLatest
            // 
            this.rbConflSaveLatest.AutoSize = true;
            this.rbConflSaveLatest.Location = new System.Drawing.Point(27, 96);
            this.rbConflSaveLatest.Name = "rbConflSaveLatest";
            this.rbConflSaveLatest.Size = new System.Drawing.Size(82, 17);
            this.rbConflSaveLatest.TabIndex = 3;
            this.rbConflSaveLatest.TabStop = true;
            this.rbConflSaveLatest.Text = "Save Latest";
            this.rbConflSaveLatest.UseVisualStyleBackColor = true;
            // 
            // rbConflReplaceLocal
            // 
            this.rbConflReplaceLocal.AutoSize = true;
            this.rbConflReplaceLocal.Location = new System.Drawing.Point(27, 72);
            this.rbConflReplaceLocal.Name = "rbConflReplaceLocal";
            this.rbConflReplaceLocal.Size = new System.Drawing.Size(94, 17);
            this.rbConflReplaceLocal.TabIndex = 2;
            this.rbConflReplaceLocal.TabStop = true;
            this.rbConflReplaceLocal.Text = "Replace Local";
            this.rbConflReplaceLocal.UseVisualStyleBackColor = true;
            // 
            // rbConflLeaveLocal
            // 
            this.rbConflLeaveLocal.AutoSize = true;
            this.rbConflLeaveLocal.Location = new System.Drawing.Point(27, 48);
            this.rbConflLeaveLocal.Name = "rbConflLeaveLocal";
            this.rbConflLeaveLocal.Size = new System.Drawing.Size(84, 17);
            this.rbConflLeaveLocal.TabIndex = 1;
            this.rbConflLeaveLocal.TabStop = true;
            this.rbConflLeaveLocal.Text = "Leave Local";
            this.rbConflLeaveLocal.UseVisualStyleBackColor = true;
            // 
            // chkConflResolveAutomatically
            // 
            this.chkConflResolveAutomatically.AutoSize = true;
            this.chkConflResolveAutomatically.Location = new System.Drawing.Point(6, 24);
            this.chkConflResolveAutomatically.Name = "chkConflResolveAutomatically";
            this.chkConflResolveAutomatically.Size = new System.Drawing.Size(130, 17);
            this.chkConflResolveAutomatically.TabIndex = 0;
            this.chkConflResolveAutomatically.Text = "Resolve Automatically";
            this.chkConflResolveAutomatically.UseVisualStyleBackColor = true;
            // 
            // btnHelp
            // 
            this.btnHelp.Location = new System.Drawing.Point(19, 167);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(75, 23);
            this.btnHelp.TabIndex = 2;
            this.btnHelp.Text = "Help";
            this.btnHelp.UseVisualStyleBackColor = true;
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(300, 167);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 5;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(381, 167);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // DuplicatesAndConflictsManagementOptions
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(468, 198);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.gbConflictsOptions);
            this.Controls.Add(this.gbDuplicatesOptions);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DuplicatesAndConflictsManagementOptions";
            this.ShowIcon = false;
            this.Text = "Duplicates and Conflicts Management Options";
            this.gbDuplicatesOptions.ResumeLayout(false);
            this.gbDuplicatesOptions.PerformLayout();
            this.gbConflictsOptions.ResumeLayout(false);
            this.gbConflictsOptions.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
