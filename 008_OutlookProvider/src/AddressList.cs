namespace OutlookProvider
{
    public class AddressList
    {
        private MOM.AddressList momAddressList;

        internal AddressList(object obj)
        {
            momAddressList = (MOM.AddressList)obj;
        }
    }
}
