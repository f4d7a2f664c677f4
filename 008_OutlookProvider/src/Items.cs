namespace OutlookProvider
{
    /// <summary>
    /// The items of a folder, or the result of Restrict. Items come back in their wrappers; indexes
    /// are 1-based, and Restrict takes MOM's own filter syntax.
    /// </summary>
    public class Items
    {
        private MOM.Items momItems;

        internal Items(object obj)
        {
            momItems = (MOM.Items)obj;
        }

        public int Count
        {
            get { return momItems.Count; }
        }

        /// <summary>
        /// The underlying MAPI table, handed over raw.
        /// </summary>
        public object RawTable
        {
            get { return momItems.RawTable; }
        }

        public BaseItem this[object index]
        {
            get { return BaseItem.CreateItem(momItems.Item(index)); }
        }

        public BaseItem Add(OlItemType Type)
        {
            return BaseItem.CreateItem(momItems.Add((MOM.OlItemType)Type));
        }

        public BaseItem Find(string Filter)
        {
            return BaseItem.CreateItem(momItems.Find(Filter));
        }

        public Items Restrict(string Filter)
        {
            return new Items(momItems.Restrict(Filter));
        }

        public void Sort(string Property, object Descending)
        {
            momItems.Sort(Property, Descending);
        }
    }
}
