using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using System.Data;
using System.Collections;

namespace TeamServer.Utils
{    
    /// <summary>
    /// Summary description for Functions.
    /// </summary>
	public abstract class Functions
	{
        public const int UNSPECIFIED = -1;
        private static Object loginsLockObject = new Object();
        /// <summary>
        /// Gets/Sets the number of logins on redemption system in Stat Veiwer
        /// </summary>
        public static int RedemptionLogins
        {
            // Reads skip the lock; the fields are volatile, so a reader sees the latest value
            // written by any setter.
            get { return redemptionLogins; }
            set
            {
                lock (loginsLockObject)
                {
                    redemptionLogins = value;
                }
            }
        }
        /// <summary>
        /// Gets/Sets the number of logins on MOM system in Stat Veiwer
        /// </summary>
        public static int MOMLogins
        {
            get { return momLogins; }
            set
            {
                lock (loginsLockObject)
                {
                    momLogins = value;
                }
            }
        }
        /// <summary>
        /// Gets/Sets the number of logins on Sharelite system in Stat Veiwer
        /// </summary>
        public static int ShareliteLogins
        {
            get { return shareliteLogins; }
            set
            {
                lock (loginsLockObject)
                {
                    shareliteLogins = value;
                }
            }
        }
        /// <summary>
        /// Volatile lets the getters read without the lock; all three counters share one lock
        /// object.
        /// </summary>
        private static volatile int redemptionLogins = 0;
        private static volatile int momLogins = 0;
        private static volatile int shareliteLogins = 0;
        /// <summary>
        /// Returns datetime value of given object or DateTime.MinValue if it is not a datetime value
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static DateTime GetNotNullDateTime(Object obj)
        {
            // Null, a boxed value of another type or a non-date object all fall through to
            // DateTime.MinValue.
            DateTime dt=DateTime.MinValue;
            try
            {                
                dt=(DateTime)obj;
            }
            catch (System.Exception)
            {

            }
            return dt;
        }
        /// <summary>
        /// Returns string value of given object or "" if obj is null
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static string GetNotNullString(Object obj)
        {
            // Null and non-string objects both yield "", so callers cannot tell an empty value
            // from a missing one.
            string str="";
            if (obj == null)
            {
                return str;
            }
            try
            {
                str = (string)obj;
            }
            catch (System.Exception)
            {
                
            }
            return str;
        }
        /// <summary>
        /// Returns int value of given object or UNSPECIFIED if is not int.
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static int GetNotNullInt(Object obj)
        {
            // Only a boxed int unboxes; a boxed long, short or DBNull throws and yields
            // UNSPECIFIED (-1), which also collides with a real -1.
            int intVal = UNSPECIFIED;
            try
            {
                intVal = (int)obj;
            }
            catch (System.Exception)
            {

            }
            return intVal;
        }
        /// <summary>
        /// Returns int value of given object or specified default value.
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static int GetNotNullInt(Object obj, int defaultVal)
        {
            int intVal = defaultVal;
            try
            {
                intVal = (int)obj;
            }
            catch (System.Exception)
            {

            }
            return intVal;
        }

        /// <summary>
        /// Convert an object to integer; UNSPECIFIED returned if
        /// conversion fails.
        /// </summary>
        /// <param name="obj"></param>
        /// <returns>Integer value of an object. UNSPECIFIED returned if
        /// conversion fails.</returns>
        public static int ConvertToInt(Object obj)
        {
            int intVal = UNSPECIFIED;
            try
            {
                // Unlike GetNotNullInt, this converts strings and other numeric types, e.g. "42"
                // gives 42 and 3.6 rounds to 4; null gives 0, not UNSPECIFIED.
                intVal = Convert.ToInt32(obj);
            }
            catch (Exception)
            {
            }
            return intVal;
        }
        /// <summary>
        /// Returns string representation of TimeSpan
        /// </summary>
        /// <param name="ts"></param>
        /// <returns></returns>
        public static string TimeSpan2String(TimeSpan ts)
        {
            string res="";
            // Once a larger unit is printed every smaller unit follows, even when zero: 1 day 5
            // seconds gives "1d 0h 0min 5.000s".
            if(ts.Days>0)
            {
                res=ts.Days+"d";
            }
            if(ts.Hours>0 || res.Length>0)
            {
                res=res+" "+ts.Hours+"h";
            }
            if(ts.Minutes>0 || res.Length>0)
            {
                res=res+" "+ts.Minutes+"min";
            }
            if(ts.Seconds>0 ||res.Length>0)
            {
                res=res+" "+ts.Seconds+"."+ts.Milliseconds.ToString("000")+"s";
            }
            // Only spans under one second reach here, e.g. 250 ms gives "250ms"; negative spans
            // also land here since every check needs a positive part.
            if(res.Length==0)
            {
                res=res+ts.Milliseconds+"ms";
            }
            return res;
        }

        /// <summary>
        /// Get the pretty-formated string describing the size
        /// </summary>
        /// <param name="bytes">size given as number of bytes</param>
        /// <returns>Size string</returns>
        public static string GetSizeString(double bytes)
        {
            String[] prefix={"bytes","KB", "MB", "GB"};
            int i=0;
            double size=bytes;
            // Divides while strictly above 1024, so exactly 1024 stays "1024 bytes"; 1536 gives
            // "1.5 KB". Sizes of 1024 GB or more run past the prefix array and throw.
            while (size>1024)
            {
                size/=1024;
                i++;
            }
            return String.Format("{0:#0.##} {1}", size, prefix[i]);
        }
        /// <summary>
        /// Selects current country read from CurrentCulture mechanism in given combo box.
        /// </summary>
        /// <param name="cb">ComboBox with countries. Datasource is expected to be DataTable</param>
        public static void SelectCurrentCountryInComboBox(ComboBox cb)
        {
            // Get current country
            string curEngCountry = CultureInfo.CurrentCulture.EnglishName;
            /* Special handling of this country because CurrentCulture returns "United States" which does not match
             * our DB [co_name] value = "United States of America"
             */
            curEngCountry = curEngCountry.Replace("United States", "United States of America");            
            // Cleared first so that no row stays selected when nothing matches.
            cb.SelectedIndex = -1;
            for (int i = 0; i < cb.Items.Count; i++)
            {
                if (cb.Items[i] is DataRowView)
                {                    
                    DataRowView drv = (DataRowView)cb.Items[i];                    
                    // The match is a substring test of the culture name against each row's display
                    // text, so the first row whose text appears anywhere in the name wins.
                    if (curEngCountry.Contains(Convert.ToString(drv[cb.DisplayMember])))
                    {
                        cb.SelectedIndex = i;
                        break;
                    }
                }
            }
        }        
        /// <summary>
        /// Returns SQL string for a given symbol and escape char
        /// </summary>
        /// <param name="character">symbo;</param>
        /// <param name="escapeChar">escape char</param>
        /// <returns>string value of symbol escaped</returns>
        public static string ToSQLString(char character, char escapeChar)
        {
            string res = "";
            string esc = "" + escapeChar;
            // The escape character is doubled before anything else so that escapes added for '%'
            // and '!' are not escaped again.
            if (character == escapeChar)
            {
                return "" + esc + esc;
            }

            switch (character)
            {
                case '%':
                    res = res + esc + "%";
                    break;
                case '!':
                    res = res + esc + "!";
                    break;
                default:
                    res = res + character;
                    break;
            }
            return res;
        }
        /// <summary>
        /// Returns SQL compatible string for a given string and escape char
        /// </summary>
        /// <param name="str">string that contains symbols that should be escaped</param>
        /// <param name="escapeChar">escape char</param>
        /// <returns>string that contains symbols escaped</returns>
        public static string ToSQLString(string str, char escapeChar)
        {
            string esc = "" + escapeChar;
            // Each character is escaped on its own, so the escapes inserted for '%' and '!' are
            // never escaped again. Only '%' and '!' are escaped; '_' and
            // '[' pass through unchanged.
            string res = "";
            foreach (char c in str)
            {
                res += ToSQLString(c, escapeChar);
            }

            return res;
        }
        /// <summary>
        /// Returns string representation of version
        /// </summary>
        /// <param name="version"></param>
        /// <returns></returns>
        public static string VersionToString(Version version)
        {
            if (version == null)
            {
                return "<unknown>";
            }
            else
            {
                return String.Format("{0}.{1} (build #{2})", version.Major, version.Minor, version.Build);
            }
        }
        /// <summary>
        /// Retuns string for SQL valid 'IN' clause using informaion from given integer array
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        public static string GetInParametersString(List<int> ids)
        {
            // Copies into an array so all list types share one formatter; an ArrayList holding
            // anything but ints makes CopyTo throw.
            int[] ids_array = new int[ids.Count];
            ids.CopyTo(ids_array);
            return GetInParametersString(ids_array);
        }
        public static string GetInParametersString(System.Collections.ArrayList ids)
        {            
            int[] ids_array = new int[ids.Count];
            ids.CopyTo(ids_array);
            return GetInParametersString(ids_array);
        }
        /// <summary>
        /// Retuns string for SQL valid 'IN' clause using informaion from given integer array
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        public static string GetInParametersString(int[] ids)
        {            
            // An empty input gives "", which yields "IN ()" if dropped into a clause, so callers
            // must handle the empty case.
            string result = "";
            for (int i = 0; i < ids.Length; i++)
            {
                if (i > 0)
                {
                    result += ",";
                }
                result += ids[i];
            }
            return result;
        }
        /// <summary>
        /// Retuns string for SQL valid 'IN' clause using informaion from given data table
        /// </summary>
        /// <param name="table"></param>
        /// <param name="idColumn">Name of the column to use values</param>
        /// <returns></returns>
        public static string GetInParametersString(DataTable table, string idColumn)
        {
            string result = "";            
            int i = 0;
            foreach (DataRow dr in table.Rows)
            {
                if (i > 0)
                {
                    result += ",";
                }
                // Each value goes through Convert.ToInt32, so only integers reach the text; a
                // DBNull cell throws.
                result += Convert.ToInt32(dr[idColumn]);
                i++;
            }
            return result;
        }

        private static Object threadIDlockObject = new Object();
        private static long threadID = 0;
        /// <summary>
        /// Make name for new thread
        /// </summary>
        /// <param name="prefix"></param>
        /// <returns></returns>
        public static string GetUniqueThreadName(string prefix)
        {
            string res = prefix;
            lock (threadIDlockObject)
            {
                // The counter is only advanced under the lock, so each call gets a distinct
                // suffix: "Worker" then "Worker0", "Worker1".
                res += threadID++;
            }
            return res;
        }

        /// <summary>
        /// Get exception details to show to user
        /// </summary>
        /// <param name="exception"></param>
        /// <returns></returns>
        public static string ExceptionToString(Exception exception)
        {
            if (exception == null)
            {
                return "Exception is Null";
            }
            return exception.Message;
        }
        
	}
}
