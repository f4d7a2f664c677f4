/*
 * Windows Forms control for editing a contact sharing filter. FillFields loads a filter's flags
 * and category string into the check boxes, radio buttons and read-only text box, and keeps that
 * filter. The "..." button replaces the kept filter's categories through a picker. ReturnFilter
 * writes the control state back onto the kept filter. The share-by-categories check box enables or
 * disables the include/exclude choice, the text box and the button. Because ReturnFilter and the
 * button both start from the kept filter, FillFields has to run first.
 */
using System;
using System.Windows.Forms;

namespace TalleLix.SDK.SharingSettingsUserControls
{
    #region Using directives
    
    
    using OlContactFilter = TeamServer.Client.OutlookItems.Sharing.OlContactFilter;
    using synch = TeamServer.Client.OutlookItems.Synchronization;
    using TeamServer.Client.OutlookItems.Synchronization;
    using TeamServer.Client.OutlookItems;
    using TeamServer.Logger;
    
    #endregion
    public class SharingSettingsContacts : System.Windows.Forms.UserControl
	{

        #region Class constructors

        public SharingSettingsContacts()
        {

            #region Designer generated code

            InitializeComponent();

            #endregion

        }

        #endregion

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Child components are released only on an explicit Dispose, not when called from a
			// finalizer.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.checkBoxShareTasksThat = new System.Windows.Forms.CheckBox();
            this.button1 = new System.Windows.Forms.Button();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.radioButtonExclude = new System.Windows.Forms.RadioButton();
            this.radioButtonInclude = new System.Windows.Forms.RadioButton();
            this.checkBoxBody = new System.Windows.Forms.CheckBox();
            this.break1Label = new System.Windows.Forms.Label();
            this.checkBoxPrivateItems = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // checkBoxShareTasksThat
            // 
            this.checkBoxShareTasksThat.AutoSize = true;
            this.checkBoxShareTasksThat.Location = new System.Drawing.Point(10, 61);
            this.checkBoxShareTasksThat.Name = "checkBoxShareTasksThat";
            this.checkBoxShareTasksThat.Size = new System.Drawing.Size(207, 17);
            this.checkBoxShareTasksThat.TabIndex = 84;
            this.checkBoxShareTasksThat.Text = "Share only Contacts whose categories";
            this.checkBoxShareTasksThat.CheckedChanged += new System.EventHandler(this.checkBoxShareTasksThat_CheckedChanged);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(291, 111);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(26, 22);
            this.button1.TabIndex = 83;
            this.button1.Text = "...";
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(10, 112);
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.Size = new System.Drawing.Size(287, 20);
            this.textBox1.TabIndex = 82;
            // 
            // radioButtonExclude
            // 
            this.radioButtonExclude.AutoSize = true;
            this.radioButtonExclude.Location = new System.Drawing.Point(151, 84);
            this.radioButtonExclude.Name = "radioButtonExclude";
            this.radioButtonExclude.Size = new System.Drawing.Size(69, 17);
            this.radioButtonExclude.TabIndex = 81;
            this.radioButtonExclude.Text = "Exclude: ";
            // 
            // radioButtonInclude
            // 
            this.radioButtonInclude.AutoSize = true;
            this.radioButtonInclude.Location = new System.Drawing.Point(10, 84);
            this.radioButtonInclude.Name = "radioButtonInclude";
            this.radioButtonInclude.Size = new System.Drawing.Size(66, 17);
            this.radioButtonInclude.TabIndex = 80;
            this.radioButtonInclude.Text = "Include: ";
            // 
            // checkBoxBody
            // 
            this.checkBoxBody.AutoSize = true;
            this.checkBoxBody.Location = new System.Drawing.Point(151, 28);
            this.checkBoxBody.Name = "checkBoxBody";
            this.checkBoxBody.Size = new System.Drawing.Size(50, 17);
            this.checkBoxBody.TabIndex = 79;
            this.checkBoxBody.Text = "Body";
            // 
            // break1Label
            // 
            this.break1Label.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.break1Label.Location = new System.Drawing.Point(8, 50);
            this.break1Label.Name = "break1Label";
            this.break1Label.Size = new System.Drawing.Size(307, 2);
            this.break1Label.TabIndex = 72;
            // 
            // checkBoxPrivateItems
            // 
            this.checkBoxPrivateItems.AutoSize = true;
            this.checkBoxPrivateItems.Location = new System.Drawing.Point(151, 5);
            this.checkBoxPrivateItems.Name = "checkBoxPrivateItems";
            this.checkBoxPrivateItems.Size = new System.Drawing.Size(86, 17);
            this.checkBoxPrivateItems.TabIndex = 71;
            this.checkBoxPrivateItems.Text = "Private items";
            // 
            // SharingSettingsContacts
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.checkBoxShareTasksThat);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.radioButtonExclude);
            this.Controls.Add(this.radioButtonInclude);
            this.Controls.Add(this.checkBoxBody);
            this.Controls.Add(this.break1Label);
            this.Controls.Add(this.checkBoxPrivateItems);
            this.Name = "SharingSettingsContacts";
            this.Size = new System.Drawing.Size(322, 148);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

        #region Public methods

        public OlContactFilter ReturnFilter()
        {
            OlContactFilter retVal = this.sharingF;
            // A disabled check box leaves the kept filter's PrivateItems value as it was; the same
            // holds for Body below.
            if (this.checkBoxPrivateItems.Enabled)
            {
                retVal.PrivateItems  = this.checkBoxPrivateItems.Checked;
            }
            if (this.checkBoxBody.Enabled)
            {
                retVal.Body	= this.checkBoxBody.Checked;
            }
            // Category sharing is on only when the box is ticked and at least one category is
            // chosen, so a ticked box with an empty text box reports false.
            retVal.ShareWithCategories = (checkBoxShareTasksThat.Checked && !String.IsNullOrEmpty(textBox1.Text));
            // Example: unticked box and empty text gives Include false. Unticked box with text "A"
            // still copies the radio choice, because the text is not empty.
            if (!retVal.ShareWithCategories && String.IsNullOrEmpty(textBox1.Text))
            {
                retVal.Include = false;
            }
            else
            {
                retVal.Include = this.radioButtonInclude.Checked;
            }
            retVal.Categories		= this.textBox1.Text;
            return retVal;		
        }

        /// <summary>
        /// The synchCF and fld arguments are not read here.
        /// </summary>
        public void FillFields(OlContactFilter cf, OlContactFilter synchCF, OlFolder fld)
        {
            this.checkBoxPrivateItems.Checked = cf.PrivateItems;
            this.checkBoxBody.Checked 		= cf.Body;
            this.checkBoxShareTasksThat.Checked		= cf.ShareWithCategories;
            if (cf.Include)
            {
                this.radioButtonInclude.Checked = true;
            }
            else
            {
                this.radioButtonExclude.Checked = true;
            }
            // Setting Checked raises CheckedChanged only when the value changes, so the handler is
            // called directly to make the enabled state of the dependent controls match even when
            // the box was already in that state.
            checkBoxShareTasksThat_CheckedChanged(null, null);
            this.textBox1.Text = cf.Categories;
            this.sharingF = cf;

        }
        #endregion
        #region GUI Events

        private void button1_Click(object sender, EventArgs e)
        {
            // The cast requires the control's direct parent to be a Form. The picker receives the
            // current text and its result becomes the kept filter's categories.
            this.sharingF.Categories = OlFolderTree.GetOlCategories((Form)this.Parent, this.textBox1.Text);
            this.textBox1.Text = this.sharingF.Categories;
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Filters the kept categories against the other filter's "; "-separated list, then shows
        /// the result. Nothing happens without that filter, and failures are logged, not rethrown.
        /// </summary>
        private void SynchronizeCategories()
        {
            try
            {
                if (this.synchTaskF == null)
                {
                    return;
                }
                if (!String.IsNullOrEmpty(this.synchTaskF.Categories))
                {
                    this.synch_categories = this.synchTaskF.Categories.Split(new string[] { "; " }, StringSplitOptions.RemoveEmptyEntries);
                    if (!String.IsNullOrEmpty(this.sharingF.Categories))
                    {
                        if (this.synchTaskF.Include)
                        {
                            // Include mode keeps only listed categories. Example: list "A; B" with
                            // kept "A; C" builds "A; ", which is trimmed to "A".
                            String temp = "";
                            foreach (String cat in this.synch_categories)
                            {
                                if (this.sharingF.Categories.Contains(cat))
                                {
                                    temp += cat + "; ";
                                }
                            }
                            this.sharingF.Categories = temp;
                            // remove "; " at the end
                            if (this.sharingF.Categories.Length >= 2)
                            {
                                this.sharingF.Categories = this.sharingF.Categories.Substring(0, this.sharingF.Categories.Length - 2);
                            }
                        }
                        else
                        {
                            // Exclude mode appends "; " so that the last entry also matches "cat;
                            // ". Example: "A; C" becomes "A; C; ", removing "A; " leaves "C; ",
                            // and trimming gives "C".
                            this.sharingF.Categories += "; ";
                            foreach (String cat in synch_categories)
                            {
                                this.sharingF.Categories = this.sharingF.Categories.Replace(cat + "; ", "");
                            }
                            // When every category is removed the string is empty, and the trim is
                            // skipped.
                            if (this.sharingF.Categories.Length >= 2)
                            {
                                sharingF.Categories = this.sharingF.Categories.Substring(0, this.sharingF.Categories.Length - 2);
                            }
                        }
                    }
                }
                this.textBox1.Text = this.sharingF.Categories;
            }
            catch (Exception ex)
            {
                TSLogger.LogError("TalleLix.SDK::SharingSettingsContacts::SynchronizeCategories", ex);
            }
        }
        #endregion

        /// <summary>
        /// Also called directly by FillFields with null arguments, which this handler never reads.
        /// </summary>
        private void checkBoxShareTasksThat_CheckedChanged(object sender, EventArgs e)
        {
            radioButtonInclude.Enabled = checkBoxShareTasksThat.Checked;
            radioButtonExclude.Enabled = checkBoxShareTasksThat.Checked;
            textBox1.Enabled = checkBoxShareTasksThat.Checked;
            button1.Enabled = checkBoxShareTasksThat.Checked;
        }


        #region Private properties
		
        private System.Windows.Forms.CheckBox checkBoxShareTasksThat;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.RadioButton radioButtonExclude;
        private System.Windows.Forms.RadioButton radioButtonInclude;
        private System.Windows.Forms.CheckBox checkBoxBody;
        private System.Windows.Forms.Label break1Label;
        private System.Windows.Forms.CheckBox checkBoxPrivateItems;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Filter kept by FillFields. ReturnFilter, the button and SynchronizeCategories all change
        /// this filter.
        /// </summary>
        private OlContactFilter sharingF;
        private synch.OlContactFilter synchTaskF;

        /// <summary>
        /// Category names split from synchTaskF by SynchronizeCategories.
        /// </summary>
        private String[] synch_categories;
        #endregion

    }
}
