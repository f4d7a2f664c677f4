namespace OutlookProvider
{
    public class Link
    {
        private MOM.Link momLink;

        internal Link(object obj)
        {
            momLink = (MOM.Link)obj;
        }

        public string Name
        {
            get { return momLink.Name; }
        }
    }
}
