namespace OutlookProvider
{
    public class AddressEntry
    {
        internal MOM.AddressEntry momAddressEntry;

        internal AddressEntry(object obj)
        {
            momAddressEntry = (MOM.AddressEntry)obj;
        }
    }
}
