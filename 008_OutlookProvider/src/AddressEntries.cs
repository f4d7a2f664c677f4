namespace OutlookProvider
{
    public class AddressEntries
    {
        private MOM.AddressEntries momAddressEntries;

        internal AddressEntries(object obj)
        {
            momAddressEntries = (MOM.AddressEntries)obj;
        }
    }
}
