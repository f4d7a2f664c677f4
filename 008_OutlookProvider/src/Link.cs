namespace OutlookProvider
{
    public class Link
    {
        private MOM.Link momLink;

        internal Link(object obj)
        {
            momLink = (MOM.Link)obj;
        }
    }
}
