using System;
using System.Collections.Generic;
using System.Diagnostics;
using TeamServer.Logger;

namespace TeamServer.Client.OutlookItems
{
    /// <summary>
    /// Profiling of a named run: StartProfile starts its clock, TieMark writes the time elapsed at a
    /// numbered mark, StopProfile the total; written to the logger's performance log.
    /// </summary>
    internal static class OdDebug
    {
        private static readonly Dictionary<string, Stopwatch> profiles = new Dictionary<string, Stopwatch>();

        public static void StartProfile(string name, int mark)
        {
            lock (profiles)
                profiles[name] = Stopwatch.StartNew();
            TSLogger.LogPerformance(name, "start " + mark);
        }

        public static void TieMark(string name, int mark)
        {
            Stopwatch watch;
            lock (profiles)
                if (!profiles.TryGetValue(name, out watch))
                    return;
            TSLogger.LogPerformance(name, "mark " + mark + ": " + watch.ElapsedMilliseconds + " ms");
        }

        public static void StopProfile(string name, int mark)
        {
            Stopwatch watch;
            lock (profiles)
            {
                if (!profiles.TryGetValue(name, out watch))
                    return;
                profiles.Remove(name);
            }
            TSLogger.LogPerformance(name, "stop " + mark + ": " + watch.ElapsedMilliseconds + " ms");
        }
    }

    /// <summary>
    /// The service log NamedProps writes to: debug text, errors and exceptions' stack traces, through
    /// the logger.
    /// </summary>
    internal class ServiceBase
    {
        public static readonly ServiceBase Instance = new ServiceBase();

        public void Debug(string text)
        {
            TSLogger.LogDebug("TeamServer.Client.OutlookItems", text);
        }

        public void Error(string text)
        {
            TSLogger.LogError("TeamServer.Client.OutlookItems", new Exception(text));
        }

        public void StackTrace(Exception ex)
        {
            TSLogger.LogError("TeamServer.Client.OutlookItems", ex);
        }
    }
}
