/*
 * A dialog that lists labels as rows of image, check box and name, and turns the rows the user
 * ticks into one string. The constructor that takes a string fills the rows from the shared labels
 * array and ticks each label whose name appears in that string. The OK handler walks the same rows
 * in the same order and joins the ticked names into the result, which callers read through
 * SelectedLabels after the dialog closes. Failures in either step are logged, not thrown.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace TalleLix.SDK
{
    /// <summary>
    /// Class for Labels Dialog form.
    /// </summary>
    public class SelectLabels : System.Windows.Forms.Form
    {        
        /// <summary>
        /// Contains List of labels which will be shown.
        /// </summary>
        private DataGridView dataGridView1;
        private DataGridViewImageColumn col_Color;
        private DataGridViewCheckBoxColumn col_cBox;
        private DataGridViewTextBoxColumn col_Label;
        private Label label1;
        private Button button2;
        private Button button3;
        /// <summary>
        /// List of label images to be shown in the form.
        /// </summary>
        private ImageList ImL_labels;
        /// <summary>
        /// Result of the dialog; it stays empty unless OK builds it or a caller sets it through
        /// SelectedLabels.
        /// </summary>
        private string selectedLabels = "";
        private System.ComponentModel.IContainer components;


        /// <summary>
        /// Contructor for Label class.
        /// </summary>
        public SelectLabels()
        {
            // Builds the controls only, so the grid has no rows.
            InitializeComponent();
        }
        /// <summary>
        /// Contructor for Label class.
        /// </summary>
        /// <param name="checkedLabels">Contains Checked Labels.</param>
        public SelectLabels(string checkedLabels)
        {
            try
            {
                //array of all labels
                string[] labelArray = TeamServer.Client.OutlookItems.OlAppointmentItem.LabelsArray;
                InitializeComponent();
                // Ten blank rows, one for each of the ten images in ImL_labels; the loop below
                // writes into row i - 1.
                dataGridView1.Rows.Add(10);
                // Index 0 of the array is skipped, so array item i fills row i - 1. For example,
                // an array of 11 items fills rows 0 to 9.
                for (int i = 1; i < labelArray.Length; i++)
                {
                    dataGridView1.Rows[i - 1].Cells[col_Label.Name].Value = labelArray[i];
                    dataGridView1.Rows[i - 1].Cells[col_Color.Name].Value = ImL_labels.Images[i - 1];
                    // This is a substring test on the whole input string, so a label counts as
                    // ticked wherever its name occurs in checkedLabels. A null checkedLabels
                    // throws here, and the catch below logs it.
                    if (
                        checkedLabels.Contains(labelArray[i])
                        )
                    {
                        dataGridView1.Rows[i - 1].Cells[col_cBox.Name].Value = true;
                    }
                    else
                    {
                        dataGridView1.Rows[i - 1].Cells[col_cBox.Name].Value = false;
                    }
                }

            }
            catch (Exception eex)
            {
                // The error is logged and the form is still created, with whatever rows were
                // filled before the failure.
                TeamServer.Logger.TSLogger.LogError("TalleLix.SDK::SelectLabels::SelectLabels", eex);
            }
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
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
            this.components = new System.ComponentModel.Container();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectLabels));
			this.label1 = new System.Windows.Forms.Label();
			this.button2 = new System.Windows.Forms.Button();
			this.button3 = new System.Windows.Forms.Button();
			this.dataGridView1 = new System.Windows.Forms.DataGridView();
			this.col_Color = new System.Windows.Forms.DataGridViewImageColumn();
			this.col_cBox = new System.Windows.Forms.DataGridViewCheckBoxColumn();
			this.col_Label = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ImL_labels = new System.Windows.Forms.ImageList(this.components);
			((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(6, 6);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(122, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "Item(s) with these labels:";
			// 
			// button2
			// 
			this.button2.Location = new System.Drawing.Point(98, 205);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(76, 22);
			this.button2.TabIndex = 4;
			this.button2.Text = "OK";
			this.button2.Click += new System.EventHandler(this.button2_Click);
			// 
			// button3
			// 
			this.button3.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.button3.Location = new System.Drawing.Point(180, 205);
			this.button3.Name = "button3";
			this.button3.Size = new System.Drawing.Size(76, 22);
			this.button3.TabIndex = 5;
			this.button3.Text = "Cancel";
			this.button3.Click += new System.EventHandler(this.button3_Click);
			// 
			// dataGridView1
			// 
			this.dataGridView1.AllowUserToAddRows = false;
			this.dataGridView1.AllowUserToDeleteRows = false;
			this.dataGridView1.AllowUserToResizeColumns = false;
			this.dataGridView1.AllowUserToResizeRows = false;
			this.dataGridView1.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
			this.dataGridView1.ColumnHeadersVisible = false;
			this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.col_Color,
            this.col_cBox,
            this.col_Label});
			this.dataGridView1.Location = new System.Drawing.Point(3, 22);
			this.dataGridView1.MultiSelect = false;
			this.dataGridView1.Name = "dataGridView1";
			this.dataGridView1.RowHeadersVisible = false;
			dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
			dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.White;
			dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.ControlText;
			this.dataGridView1.RowsDefaultCellStyle = dataGridViewCellStyle1;
			this.dataGridView1.ShowCellToolTips = false;
			this.dataGridView1.ShowEditingIcon = false;
			this.dataGridView1.Size = new System.Drawing.Size(256, 176);
			this.dataGridView1.TabIndex = 6;
			this.dataGridView1.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellContentClick);
			// 
			// col_Color
			// 
			this.col_Color.HeaderText = "Color";
			this.col_Color.Name = "col_Color";
			this.col_Color.ReadOnly = true;
			this.col_Color.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			this.col_Color.Width = 22;
			// 
			// col_cBox
			// 
			this.col_cBox.HeaderText = "Checked";
			this.col_cBox.Name = "col_cBox";
			this.col_cBox.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			this.col_cBox.Width = 20;
			// 
			// col_Label
			// 
			this.col_Label.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.col_Label.HeaderText = "Label";
			this.col_Label.Name = "col_Label";
			this.col_Label.ReadOnly = true;
			this.col_Label.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			// 
			// ImL_labels
			// 
			this.ImL_labels.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ImL_labels.ImageStream")));
			this.ImL_labels.TransparentColor = System.Drawing.Color.Transparent;
			this.ImL_labels.Images.SetKeyName(0, "label1.gif");
			this.ImL_labels.Images.SetKeyName(1, "label2.gif");
			this.ImL_labels.Images.SetKeyName(2, "label3.gif");
			this.ImL_labels.Images.SetKeyName(3, "label4.gif");
			this.ImL_labels.Images.SetKeyName(4, "label5.gif");
			this.ImL_labels.Images.SetKeyName(5, "label6.gif");
			this.ImL_labels.Images.SetKeyName(6, "label7.gif");
			this.ImL_labels.Images.SetKeyName(7, "label8.gif");
			this.ImL_labels.Images.SetKeyName(8, "label9.gif");
			this.ImL_labels.Images.SetKeyName(9, "label10.gif");
			// 
			// SelectLabels
			// 
			this.AcceptButton = this.button2;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.button3;
			this.ClientSize = new System.Drawing.Size(260, 233);
			this.Controls.Add(this.dataGridView1);
			this.Controls.Add(this.button3);
			this.Controls.Add(this.button2);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SelectLabels";
			this.ShowIcon = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Labels";
			((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

        }
        #endregion       
        /// <summary>
        /// Handles Cancel button event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button3_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        /// <summary>
        /// Handles OK button event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button2_Click(object sender, EventArgs e)
        {
            try
            {
                // Cleared first so that pressing OK again does not append to an earlier result.
                selectedLabels = "";
                // Reads rows 0 to length minus 2, the same rows the constructor filled.
                for (int i = 0; i < TeamServer.Client.OutlookItems.OlAppointmentItem.LabelsArray.Length - 1; i++)
                {
                    // The constructor stores a bool in every check box cell it fills, so this cast
                    // expects the grid to have been filled by that constructor.
                    if ((bool)dataGridView1.Rows[i].Cells[col_cBox.Name].Value)
                    {
                        // Each ticked name is followed by "; ". For example, ticked rows A and C
                        // give "A; C; ".
                        selectedLabels += dataGridView1.Rows[i].Cells[col_Label.Name].Value + "; ";
                    }
                }
                this.Close();
            }
            catch (Exception eex)
            {
                TeamServer.Logger.TSLogger.LogError("TalleLix.SDK::SelectLabels::SelectLabels", eex);
            }
        }

        private void dataGridView1_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {

        }
        /// <summary>
        /// Gets or sets selected labels.
        /// </summary>
        public string SelectedLabels
        {
            get { return selectedLabels; }
            set { selectedLabels = value; }
        }
    }
}
