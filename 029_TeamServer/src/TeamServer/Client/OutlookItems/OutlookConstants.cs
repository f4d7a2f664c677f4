namespace TeamServer.Client.OutlookItems
{
    /// <summary>
    /// Defines constants that are shared by the connector and isv object(s)
    /// </summary>
    public static class OutlookConstants
    {
        #region Constants
        /// <summary>
        /// Defines the required access to all messages.
        /// </summary>
        public static readonly int MAPI_BEST_ACCESS = 0x10;
        #endregion Constants
    }
}
