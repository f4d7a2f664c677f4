using System;

using System.Windows.Forms;
using System.Drawing;

namespace SynchronizerApp.Synchronization
{
  /// <summary>
  /// Text column whose cells can show an image at the right end; the column image is shared by
  /// cells that have none of their own.
  /// </summary>
  public class TextAndImageColumn : DataGridViewTextBoxColumn
  {
    //the shared image value and the image size
    private Image imageValue;
    private Size imageSize;

    public TextAndImageColumn() : base()
    {
	  //Set the generic text-and-image cell used by this column,
	  //from which cells in this column will be cloned
      this.CellTemplate = new TextAndImageCell();
    }

	//This method allows our column to be cloned
    public override object Clone()
    {
      // The base clone does not carry the image fields, so they are copied by hand; the designer
      // depends on this.
      TextAndImageColumn untypedClone = base.Clone() as TextAndImageColumn;
      untypedClone.imageValue = imageValue;
      untypedClone.imageSize = imageSize;
      return untypedClone;
    }

    #region Public Properties
	//Property for get/set set the shared image displayed by cells in the column
    public Image Image
    {
      get { return imageValue; }
      set
      {
		//If the new value is different, reset the value
        if (Image != value)
        {
          imageValue = value;
          // A null image gives a zero size.
          imageSize = value == null ? Size.Empty : value.Size;
        }
      }
    }
    #endregion

    #region Private Properties

	//return our text-and-image cell template
    private TextAndImageCell TextAndImageCellTemplate
    {
      get { return this.CellTemplate as TextAndImageCell; }
    }

	//The size of the shared image
    internal System.Drawing.Size ImageSize
    {
      get { return imageSize; }
    }
    #endregion
  }

  public class TextAndImageCell : DataGridViewTextBoxCell
  {
	//the image value and the image size of the cell
    private Image imageValue;
    private Size imageSize;

	//This method allows our cell to be cloned
    public override object Clone()
    {
      // Copies the per-cell image fields that the base clone leaves out.
      TextAndImageCell untypedClone = base.Clone() as TextAndImageCell;
      untypedClone.imageValue = imageValue;
      untypedClone.imageSize = imageSize;
      return untypedClone;
    }

    #region Public Properties
	//Property for get/set set the image displayed by cells
    public Image Image
    {
      get 
      {
		// Outside a TextAndImageColumn only the cell's own image can be returned.
		if (this.OwningColumn == null || OwningTextAndImageColumn == null)
          return imageValue;
		//If the cell has its own image, return it, otherwise the column's shared image
        if (imageValue != null)
          return imageValue;
        return OwningTextAndImageColumn.Image;
      }
      set
      {
        if (imageValue != value)
        {
          imageValue = value;
          imageSize = value == null ? Size.Empty : value.Size;
          //Set the cell padding to allow for the image and a padding of 2 pixel on each side
          Padding padding = this.InheritedStyle.Padding;
          // Right padding reserves the image width plus 2 pixels so the text does not run under
          // the image.
          this.Style.Padding = new Padding(padding.Left, padding.Top, imageSize.Width + 2, padding.Bottom);

        }
      }
    }
    #endregion

	//This function paints the cell the way it looks. It handles automatic image calculation, spacing calculation and image drawing
    protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, 
                                int rowIndex, DataGridViewElementStates cellState, object value, 
                                object formattedValue, String errorText, DataGridViewCellStyle cellStyle, 
                                DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
    {
		//First paint the cell with the default style
        base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState,value, formattedValue, errorText, 
                cellStyle, advancedBorderStyle, paintParts);

		//compute the width of the string
        int strWidth = Convert.ToInt32(graphics.MeasureString((string)value, cellStyle.Font).Width);

		//if the string was longer then the column width, i.e. the bounds of the cell is smaller than sthe string width (this is sort of a degenarated condition)
        if ((cellBounds.Width - 1) <= strWidth)
        {
		//compute the image size depending on our settings and image existence. If there is no image or wrong settings the size will be computed as 0x0
          if (Image == null)
            imageSize = new Size(0, 0);
          // The cached size is refreshed from the current image on each paint, so later clicks
          // test the drawn area.
          if (Image != null)
            imageSize = Image.Size;
          // Calculate and draw space around the image

		//set the paddings in the right way. after that the cell bounds changes
          if (this.InheritedStyle != null)
          {
            Padding oldPadding = this.InheritedStyle.Padding;
            // Left padding is image width minus 2, which is -2 when there is no image.
            this.InheritedStyle.Padding = new Padding(imageSize.Width - 2, oldPadding.Top, oldPadding.Right, oldPadding.Bottom);
          }

		// if there is an image, draw it in the cell

          if (Image != null)
          {
			// Draw a clipped image inside the content area of the cell
            System.Drawing.Drawing2D.GraphicsContainer container = graphics.BeginContainer();
            // The clip keeps the image inside this cell; the container restores the previous clip
            // afterwards.
            graphics.SetClip(cellBounds);
			//Compute the point coordinate to be painted

			Point p = new Point(cellBounds.X + cellBounds.Width - Image.Width - 2, cellBounds.Y - 1);

            // Example: cell at X 100, width 80, image width 16 gives X 162, leaving 2 pixels
            // before the right edge.
            graphics.DrawImageUnscaled(Image, p);
            graphics.EndContainer(container);
          }
        }
		// otherwise no image is drawn at all
        else
        {		// we pretend that the there isn't any image at all
            // With the text fitting, the size is cleared so clicks in the image area are ignored.
            imageSize = new Size(0, 0);
            if (this.InheritedStyle != null)
            {
                Padding oldPadding = this.InheritedStyle.Padding;
                this.InheritedStyle.Padding = new Padding(imageSize.Width - 2, oldPadding.Top, oldPadding.Right, oldPadding.Bottom);
            }
        
        }
    }

    #region Mouse Events

	//here we define the callback invoked when the image of the cell is clicked
    public delegate void OnImageClick(TextAndImageCell cell);
    /// <summary>
    /// Raised only when a click falls inside the image rectangle.
    /// </summary>
    public event OnImageClick _OnImageClick;

	//this function defines image click event handling. 
    protected override void OnMouseClick(DataGridViewCellMouseEventArgs e)
    {
      // Example: a cell of 80 by 20 with a 16 by 16 image gives a hit rectangle starting at X 64,
      // Y 0, 16 pixels square.
      Size EmptyBoardSize = this.Size - imageSize;

      Rectangle rect = new Rectangle( 
                new Point(EmptyBoardSize.Width, 0),
                                 imageSize); //the image occupies the right end of the cell
      if (rect.Contains(e.Location) && _OnImageClick != null)
          _OnImageClick(this);
      
    }
    #endregion

    #region Private Properties

	// returns the owning column as a text-and-image column
    private TextAndImageColumn OwningTextAndImageColumn
    {
      get { return this.OwningColumn as TextAndImageColumn; }
    }
    #endregion
  }
}
