using System;
using System.Configuration;

namespace TeamServer.Logger
{
    /// <summary>
    /// What the logger writes; the values are flags, masked by the callers.
    /// </summary>
    [Flags]
    public enum LogDetailsEnum
    {
        None = 0,
        Off = None,
        No = None,
        Errors = 0x01,
        Debug = 0x02,
        Data = 0x04,
        Performance = 0x08,
        // The Outlook activity of the Outlook items (029)
        OLActivity = 0x10,
        All = 0xFF
    }

    /// <summary>
    /// Logger settings, read from the application's configuration file.
    /// </summary>
    public class LoggerSettingsClass
    {
        private static LoggerSettingsClass loggerSettings = new LoggerSettingsClass();
        private LogDetailsEnum details = LogDetailsEnum.Errors;

        public static LoggerSettingsClass LoggerSettings
        {
            get
            {
                return loggerSettings;
            }
        }

        public LogDetailsEnum Details
        {
            get
            {
                return details;
            }
            set
            {
                details = value;
            }
        }

        /// <summary>
        /// Reads the appSettings key "LogDetails" (a number or flag names); without it the
        /// details stay as they are.
        /// </summary>
        public static void ReadSettings()
        {
            string value = ConfigurationManager.AppSettings["LogDetails"];
            if (!String.IsNullOrEmpty(value))
                loggerSettings.details = (LogDetailsEnum)Enum.Parse(typeof(LogDetailsEnum), value, true);
        }
    }
}
