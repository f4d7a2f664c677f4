using TeamServer.Client.SDK;
using TeamServer.Logger;
using TeamServer.Utils;

namespace TeamServer.Client.OutlookItems
{
    /// <summary>
    /// Static class contains the Outlook Named Properties IDs
    /// </summary>
    public static class NamedPropsGUIDs
    {
        #region Constants

        // For more info about Named props Goto :http://support.microsoft.com/kb/207929
        public static readonly string APPOINTMENT_LABEL = "{00062002-0000-0000-C000-000000000046}";
        public static readonly string APPOINTMENT_START = "{00062002-0000-0000-C000-000000000046}";
        public static readonly string APPOINTMENT_END = "{00062002-0000-0000-C000-000000000046}";
        public static readonly string APPOINTMENT_RECURRENCE_PATTERN_STR = "{00062002-0000-0000-C000-000000000046}";
        public static readonly string APPOINTMENT_ALL_DAY_EVENT = "{00062002-0000-0000-C000-000000000046}";
        public static readonly string APPOINTMENT_DURATION = "{00062002-0000-0000-C000-000000000046}";
        public static readonly string APPOINTMENT_IS_RECURRING = "{00062002-0000-0000-C000-000000000046}";
        public static readonly string APPOINTMENT_LOCATION = "{00062002-0000-0000-C000-000000000046}";
        public static readonly string CONTACT_FLAG_DUE_BY = "{00062008-0000-0000-C000-000000000046}";
        public static readonly string CONTACT_FLAG_REQUEST = "{00062008-0000-0000-C000-000000000046}";
        public static readonly string MEETING_STATUS = "{00062002-0000-0000-C000-000000000046}";
        public static readonly string TASK_COMPLETE = "{00062003-0000-0000-C000-000000000046}";

        #endregion Constants;

    }
    public static class NamedPropsIDs
    {
        #region Constants
        // For more info about Named props Goto :http://support.microsoft.com/kb/207929
        public static readonly int APPOINTMENT_LABEL = 0x8214;
        public static readonly int APPOINTMENT_START = 0x820D;
        public static readonly int APPOINTMENT_END = 0x820E;
        public static readonly int APPOINTMENT_RECURRENCE_PATTERN_STR = 0x8232;
        public static readonly int APPOINTMENT_ALL_DAY_EVENT = 0x8215;
        public static readonly int APPOINTMENT_DURATION = 0x8213;
        public static readonly int APPOINTMENT_IS_RECURRING = 0x8223;
        public static readonly int APPOINTMENT_LOCATION = 0x8208;
        public static readonly int CONTACT_FLAG_DUE_BY = 0x8560;
        public static readonly int CONTACT_FLAG_REQUEST = 0x8530;
        public static readonly int MEETING_STATUS = 0x8217;
        public static readonly int TASK_COMPLETE = 0x810C;
        #endregion Constants
    }
}
