using System;

namespace TeamServer.Client.OutlookItems
{
	[Serializable]
    public class OlLink
    {
		#region private data members
		private string name;
		private int itemID;
		#endregion

		#region public members and structures
		public string Name
		{
			get{return name;}
			set{name=value;}
		}

		public int ItemID
		{
			get{return itemID;}
			set{itemID=value;}
		}

		/// <summary>
		/// Returns null when itemID is zero or negative, or when loading the item throws. Each read
		/// builds a new OlContactItem.
		/// </summary>
		public OlContactItem Contact
		{
			get
			{
				try
				{
					if(itemID>0)
					{
						OlContactItem item=new OlContactItem(itemID);
						return item;
					}
				}
				catch(Exception){}
				return null;
			}
		}
		#endregion
	}
}
