namespace OutlookProvider
{
    public class ItemProperty
    {
        private MOM.ItemProperty momItemProperty;

        internal ItemProperty(object obj)
        {
            momItemProperty = (MOM.ItemProperty)obj;
        }
    }
}
