namespace OutlookProvider
{
    /// <summary>
    /// The contacts linked to an item; indexes are 1-based.
    /// </summary>
    public class Links
    {
        private MOM.Links momLinks;

        internal Links(object obj)
        {
            momLinks = (MOM.Links)obj;
        }

        public int Count
        {
            get { return momLinks.Count; }
        }

        public Link this[object index]
        {
            get { return new Link(momLinks.Item(index)); }
        }
    }
}
