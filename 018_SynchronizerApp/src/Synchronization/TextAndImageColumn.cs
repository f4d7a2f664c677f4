namespace SynchronizerApp.Synchronization
{
    using System.Drawing;
	using System.Windows.Forms;

	/// <summary>
	/// A DataGridViewTextBoxColumn, that also has images
	/// </summary>
	public class TextAndImageColumn : DataGridViewTextBoxColumn
	{
		#region Data members

		private Image imageValue;
		private Size imageSize;

		#endregion Data members

		#region Constructors

		/// <summary>
		/// A public constructor which sets the cell template to a TextAndImageCell
		/// </summary>
		public TextAndImageColumn()
		{
			// Every cell added later is cloned from this template, so new rows get
			// TextAndImageCell cells.
			this.CellTemplate = new TextAndImageCell();
		}

		#endregion Constructors

		#region Public Methods

		/// <summary>
		/// Create a clone of this column.
		/// </summary>
		public override object Clone()
		{
			// base.Clone copies only inherited column state, so the fields declared here are
			// copied by hand. The clone shares the same Image instance.
			TextAndImageColumn col = base.Clone() as TextAndImageColumn;
			col.imageValue = imageValue;
			col.imageSize = imageSize;
			return col;
		}

		#endregion Public Methods

		#region Public properties

		/// <summary>
		/// This image is used as the default value in a cell if it does 
		/// not have a value set.
		/// </summary>

		public Image Image
		{
			get
			{
				return(this.imageValue);
			}

			set
			{
				// != compares references, so reassigning the same instance changes nothing.
				if(this.Image != value)
				{
					this.imageValue = value;
					// The size is captured at assignment and not recomputed later.
					this.imageSize = value.Size;
				}
			}
		}
		private TextAndImageCell TextAndImageCellTemplate
		{
			get
			{
				return this.CellTemplate as TextAndImageCell;
			}
		}

		/// <summary>
		/// The size of the column's default image.
		/// </summary>
		internal Size ImageSize
		{
			get
			{
				return imageSize;
			}
		}

		#endregion Public properties
	}
}
