namespace OutlookProvider
{
    /// <summary>
    /// One changed or deleted occurrence of a recurring item (not an error type).
    /// </summary>
    public class Exception
    {
        private MOM.Exception momException;

        internal Exception(object obj)
        {
            momException = (MOM.Exception)obj;
        }

        /// <summary>
        /// The changed occurrence; a deleted one has none, and this gives null.
        /// </summary>
        public AppointmentItem AppointmentItem
        {
            get { return (AppointmentItem)BaseItem.CreateItem(momException.AppointmentItem); }
        }

        public bool Deleted
        {
            get { return momException.Deleted; }
        }

        public System.DateTime OriginalDate
        {
            get { return momException.OriginalDate; }
        }
    }
}
