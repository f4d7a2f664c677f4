/*
 * Serializable link that holds a name and an item ID and can open the linked contact on demand.
 */
using System;
using TeamServer.Client.SDK;

namespace TeamServer.Client.OutlookItems
{
    [Serializable]
    public class OlLink
    {
        #region Properties

	    private string name;
	    
        public string Name
	    {
		    get { return name;}
		    set { name = value;}
	    }

        private int itemID;

        public int ItemID
        {
            get { return itemID; }
            set { itemID = value; }
        }

        /// <summary>
        /// Builds a new OlContactItem on every read. It returns null when itemID is zero or
        /// negative, or when loading the contact throws.
        /// </summary>
        public OlContactItem Contact
        {
            get
            {
                try
                {
                    if (itemID > 0)
                    {
                        OlContactItem item;
                        item = new OlContactItem(itemID);
                        return item;
                    }
                }
                catch (Exception)
                {
                    
                }
                return null;
            }
        }

        #endregion

        public OlLink()
        {
        }
    }
}
