/*
 * Shows a Local/Server choice inside a grid column by laying a real panel with two radio buttons
 * over each cell, not by drawing them. The column's template is this cell type. Each paint pass
 * moves the panel onto the cell, matches its colours, parents it to the grid and hooks the grid's
 * Scroll event. Scrolling hides the panel and repaints the grid so the next paint puts it back in
 * place. When the cell moves to another grid, the old grid's handler and parent link are removed.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace SynchronizerApp.Synchronization
{
    public class DataGridViewRadioButtonCell : System.Windows.Forms.DataGridViewCell
    {
        /// <summary>
        /// Hosts both radio buttons; becomes a child control of the grid once painted.
        /// </summary>
        private Panel panel;
        private RadioButton rButton1;
        private RadioButton rButton2;

        /// <summary>
        /// Setting either side to a value sets the other to its opposite, so setting false here
        /// checks Server.
        /// </summary>
        public bool Rbtn_Local
        {
            get { return (rButton1).Checked; }
            set
            {
                rButton1.Checked = value;
                rButton2.Checked = !value;
            }
        }

        public bool Rbtn_Server
        {
            get { return (rButton2).Checked; }
            set
            {
                rButton2.Checked = value;
                rButton1.Checked = !value;
            }
        }

        public DataGridViewRadioButtonCell()
            : base()
        {
            panel = new Panel();
            rButton2 = new RadioButton();
            rButton1 = new RadioButton();

            // Placeholder geometry; Paint overwrites location and size from the cell bounds.
            panel.Location = new System.Drawing.Point(1, 1);
            panel.Name = "panel";
            panel.Size = new System.Drawing.Size(120, 23);
            panel.TabIndex = 1;
            this.panel.SuspendLayout();

            // Sharing one container makes the two buttons exclusive when clicked, since WinForms
            // radio buttons uncheck siblings in the same parent.
            panel.Controls.Add(rButton1);
            panel.Controls.Add(rButton2);
            rButton1.Visible = true;
            rButton1.Text = "Local";
            rButton1.Location = new System.Drawing.Point(3, 3);
            rButton1.Name = "rButton1";
            rButton1.Size = new System.Drawing.Size(51, 17);

            rButton2.Visible = true;
            rButton2.Text = "Server";
            rButton2.Location = new System.Drawing.Point(60, 3);
            rButton2.Name = "rButton2";
            rButton2.Size = new System.Drawing.Size(56, 17);
        }

        protected override void Paint(
            System.Drawing.Graphics graphics,
            System.Drawing.Rectangle clipBounds,
            System.Drawing.Rectangle cellBounds,
            int rowIndex,
            System.Windows.Forms.DataGridViewElementStates cellState,
            object value, object formattedValue,
            string errorText,
            System.Windows.Forms.DataGridViewCellStyle cellStyle,
            System.Windows.Forms.DataGridViewAdvancedBorderStyle advancedBorderStyle,
            System.Windows.Forms.DataGridViewPaintParts paintParts)
        {

            base.Paint(graphics, clipBounds, cellBounds, rowIndex,
            cellState, value, formattedValue, errorText, cellStyle,
            advancedBorderStyle, paintParts);

            BorderWidths(advancedBorderStyle);

            // Inset from the cell edges: a 150x25 cell at (10,40) gives a panel at (11,41) sized
            // 147x24.
            panel.Location = new Point(cellBounds.X + 1, cellBounds.Y + 1);
            panel.BackColor = cellStyle.BackColor;
            panel.Height = cellBounds.Height - 1;
            panel.Width = cellBounds.Width - 3;
            rButton2.BackColor = rButton1.BackColor = cellStyle.BackColor;

            panel.Parent = DataGridView;
            panel.Visible = true;
            // Paint runs many times, so removing the handler first keeps exactly one subscription
            // per grid.
            DataGridView.Scroll -= DataGridView_Scroll;
            DataGridView.Scroll += DataGridView_Scroll;
            advancedBorderStyle.All =
                 DataGridViewAdvancedCellBorderStyle.Single;
        }

        protected override void PaintBorder(
            System.Drawing.Graphics graphics,
            System.Drawing.Rectangle clipBounds,
            System.Drawing.Rectangle bounds,
            System.Windows.Forms.DataGridViewCellStyle cellStyle,
            System.Windows.Forms.DataGridViewAdvancedBorderStyle advancedBorderStyle)
        {
            base.PaintBorder(graphics, clipBounds, bounds, cellStyle, advancedBorderStyle);
        }

        /// <summary>
        /// The panel's position is stale after scrolling; hiding it and invalidating the grid makes
        /// the next paint place it again.
        /// </summary>
        private void DataGridView_Scroll(object sender, ScrollEventArgs e)
        {
            panel.Visible = false;
            ((DataGridView)sender).Invalidate();
        }

        protected override void OnDataGridViewChanged()
        {
            base.OnDataGridViewChanged();
            // The panel's parent records which grid was last painted on, since DataGridView
            // already points to the new grid here.
            DataGridView oldGrid = panel.Parent as DataGridView;
            if (oldGrid != null && oldGrid != DataGridView)
            {
                oldGrid.Scroll -= DataGridView_Scroll;
                panel.Parent = null;
            }
        }

        private void Initialize()
        {
        }
    }

    public class DataGridViewRadioButtonButtonColumn : DataGridViewColumn
    {
        public DataGridViewRadioButtonButtonColumn()
            : base()
        {
            // Gives the column its cell type, so cells the grid creates for it are radio-button
            // cells.
            this.CellTemplate = new DataGridViewRadioButtonCell();
        }
    }
}
