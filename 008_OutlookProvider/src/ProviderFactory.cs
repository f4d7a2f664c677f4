namespace OutlookProvider
{
    public enum OutlookProviderType
    {
        MAPI,
        Redemption,
        zimbra
    }

    /// <summary>
    /// Tells callers which store access is behind this provider.
    /// </summary>
    public class ProviderFactory
    {
        /// <summary>
        /// This assembly reaches the store through MOM's own MAPI session (no Outlook process), so
        /// it is the MAPI provider.
        /// </summary>
        public static OutlookProviderType Provider
        {
            get { return OutlookProviderType.MAPI; }
        }
    }
}
