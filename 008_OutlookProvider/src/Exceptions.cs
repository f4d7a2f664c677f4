namespace OutlookProvider
{
    /// <summary>
    /// The changed or deleted occurrences of a recurring item; indexes are 1-based.
    /// </summary>
    public class Exceptions
    {
        private MOM.Exceptions momExceptions;

        internal Exceptions(object obj)
        {
            momExceptions = (MOM.Exceptions)obj;
        }

        public int Count
        {
            get { return momExceptions.Count; }
        }

        public Exception this[object index]
        {
            get { return new Exception(momExceptions.Item(index)); }
        }
    }
}
