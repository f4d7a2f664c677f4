namespace TeamServer.Client.OutlookItems
{
    /// <summary>
    /// A value type, so every assignment copies the ID and EntryID pair.
    /// </summary>
    internal struct item_info
    {
        public string ID;
        public string EntryID;

        public item_info(string ID, string EntryID)
        {
            this.ID = ID;
            this.EntryID = EntryID;
        }
    }
}
