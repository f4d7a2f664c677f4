namespace OutlookProvider
{
    public class Search
    {
        private MOM.Search momSearch;

        internal Search(object obj)
        {
            momSearch = (MOM.Search)obj;
        }
    }
}
