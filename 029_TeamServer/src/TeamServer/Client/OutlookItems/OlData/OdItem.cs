using shareLite;

namespace TeamServer.Client.OutlookItems.OlData
{
	/// <summary>
	/// Providing interface for the Item.
	/// </summary>
	public class OdItem
	{
		private IItem item;
		
		/// <summary>
		/// Getting and Setting ItemBin.
		/// </summary>
		public byte[] Bin
		{
			get
			{
				// Stream is cast directly to a byte array, so a stored stream of any other type
				// throws here rather than returning null.
				return (byte[])item.Stream;
			}

			set
			{
				// Assigning the stream does not persist it; Submit must be called afterwards, as
				// Update does.
				item.Stream = value;
			}
		}

		/// <summary>
		/// Retrives ItemIdent.
		/// </summary>
		public string EntryID
		{
			get
			{
				return item.EntryID;
			}
		}
		
		/// <summary>
		/// Retrives storeID.
		/// </summary>
		public string StoreID
		{
			get
			{
				return item.StoreID;
			}
		}

		private OdFolder _folder;

		/// <summary>
		/// Retrive Folder.
		/// </summary>
		public OdFolder Folder
		{
			get {
				// The folder wrapper is built once on first access and reused, so later reads
				// return the same OdFolder instance.
				if(_folder == null) {
					_folder = new OdFolder(item.Folder);
				}
				return _folder;
			}
		}

		/// <summary>
		/// Retrieve Item ID.
		/// </summary>
		public string ID
		{
			get
			{
				return item.ID;
			}
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="item">
		/// Item instance.
		/// </param>
		public OdItem(Item item)
		{
			this.item = item;
		}

		/// <summary>
		/// Get item property.
		/// </summary>
		/// <param name="propID">
		/// Property ID.
		/// </param>
		/// <returns></returns>
		public object GetProperty(uint propID)
		{
			return item.GetProperty(propID);
		}

		/// <summary>
		/// Updating new bin in Item object.
		/// </summary>
		/// <param name="newBin">
		/// Bin to be add.
		/// </param>
		public void Update(byte[] newBin)
		{
			// The stream is set before Submit so the new content is what gets saved.
			item.Stream = newBin;
			item.Submit();
		}

		/// <summary>
		/// Sets the MAPI properties the Bin leaves out.
		/// </summary>
		public void SetExcludedProps(ref System.Array props)
		{
			item.SetExcludedProps(ref props);
		}

		/// <summary>
		/// Submit the changes made in Item.
		/// </summary>
		public void Submit()
		{
			item.Submit();
		}
	}
}
