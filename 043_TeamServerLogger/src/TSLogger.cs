using System;
using System.IO;
using System.Text;

namespace TeamServer.Logger
{
    /// <summary>
    /// Writes the day's log file (yyyyMMdd.log) and error file (yyyyMMdd.err) in its target folder,
    /// the names the problem report (009 AboutForm) looks for. The static Log* methods write
    /// through the process-wide Logger, as far as the detail setting allows.
    /// </summary>
    public class TSLogger
    {

        private static TSLogger logger;
        private readonly object syncObject = new object();
        private string targetDir;

        public TSLogger(string targetDir)
        {
            this.targetDir = targetDir;
        }

        public static TSLogger Logger
        {
            get
            {
                return logger;
            }
            set
            {
                logger = value;
            }
        }

        public void SetTargetDir(string dir, bool create)
        {
            lock (syncObject)
            {
                targetDir = dir;
                if (create)
                    Directory.CreateDirectory(dir);
            }
        }

        /// <summary>
        /// The log file's full path; the problem report (009 AboutForm) takes its folder from it.
        /// </summary>
        public string GetFullPath()
        {
            return GetFullPath_Log();
        }

        public string GetFullPath_Log()
        {
            return Path.Combine(targetDir, DateTime.Now.ToString("yyyyMMdd") + ".log");
        }

        public string GetFullPath_Err()
        {
            return Path.Combine(targetDir, DateTime.Now.ToString("yyyyMMdd") + ".err");
        }

        public void Log(string text)
        {
            if (LoggerSettingsClass.LoggerSettings.Details != LogDetailsEnum.None)
                Write(GetFullPath_Log(), text);
        }

        /// <summary>
        /// Each line is written straight to its file; nothing stays buffered.
        /// </summary>
        public void Flush()
        {
        }

        private void Write(string fileName, string text)
        {
            lock (syncObject)
            {
                Directory.CreateDirectory(targetDir);
                File.AppendAllText(fileName, text + Environment.NewLine, Encoding.UTF8);
            }
        }

        private static bool Enabled(LogDetailsEnum detail)
        {
            return logger != null && (LoggerSettingsClass.LoggerSettings.Details & detail) != 0;
        }

        private static string Line(string kind, string source, string text)
        {
            return String.Format("{0:yyyy.MM.dd HH:mm:ss.fff};{1};{2};{3}", DateTime.Now, kind, source, text);
        }

        public static void LogError(string source, Exception ex)
        {
            if (!Enabled(LogDetailsEnum.Errors))
                return;
            string line = Line("ERROR", source, Convert.ToString(ex));
            logger.Write(logger.GetFullPath_Err(), line);
            logger.Write(logger.GetFullPath_Log(), line);
        }

        public static void LogDebug(string text)
        {
            LogDebug(String.Empty, text);
        }

        public static void LogDebug(string source, string text)
        {
            if (Enabled(LogDetailsEnum.Debug))
                logger.Write(logger.GetFullPath_Log(), Line("DEBUG", source, text));
        }

        public static void LogData(string source, string data)
        {
            if (Enabled(LogDetailsEnum.Data))
                logger.Write(logger.GetFullPath_Log(), Line("DATA", source, data));
        }

        public static void LogPerformance(string source, string text)
        {
            if (Enabled(LogDetailsEnum.Performance))
                logger.Write(logger.GetFullPath_Log(), Line("PERF", source, text));
        }
    }
}
