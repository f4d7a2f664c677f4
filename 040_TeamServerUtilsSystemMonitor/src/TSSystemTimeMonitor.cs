/*
 * Exposes CPU readings and a throttling delay through static members that forward to one shared
 * TSSystemTimes instance. The threshold and delay multiplier are plain static fields read on each
 * Delay call. StartMonitoring and StopMonitoring control sampling on the shared monitor.
 */
namespace TeamServer.Utils.SystemMonitor
{
    using System.Diagnostics;

    [DebuggerStepThrough]
    public static class TSSystemTimeMonitor
    {        
        private static int cpuThreshold = 30;
        private static int delayFactor = 1;
        private static int avgCount = 3;
        /// <summary>
        /// Volatile, so a value set from one thread is seen by threads reading Delay.
        /// </summary>
        private static volatile bool minimizeCpuUsage = false;
        /// <summary>
        /// Built once at type initialization with the initial avgCount of 3; later AvgCount
        /// assignments change only the field, not this instance.
        /// </summary>
        private static TSSystemTimes monitor = new TSSystemTimes(avgCount);
        public static bool MinimizeCpuUsage
        {
            set
            {
                minimizeCpuUsage = value;
            }
        }
        public static int CpuThreshold
        {
            get
            {
                return cpuThreshold;
            }
            set
            {
                cpuThreshold = value;
            }
        }
        public static int DelayFactor
        {
            get
            {
                return delayFactor;
            }
            set
            {
                delayFactor = value;
            }
        }
        public static int AvgCount
        {
            get
            {
                return avgCount;
            }
            set
            {
                avgCount = value;
            }
        }
        public static int CpuUsage
        {
            get
            {
                return monitor.CpuUsage;
            }
        }
        public static int CpuUsageByCurrentProcess
        {
            get
            {
                return monitor.CpuUsageByCurrentProcess;
            }
        }
        public static int SystemIdle
        {
            get
            {
                return monitor.SystemIdle;
            }
        }
        public static int Delay
        {
            get
            {
                // Below the threshold no delay is returned. At or above it, the delay is this
                // process's percentage share of total usage times delayFactor, e.g. usage 60 and
                // own 45 give 75.
                int usage = monitor.CpuUsage;
                if (usage < cpuThreshold)
                    return 0;

                int currProcessUsage = monitor.CpuUsageByCurrentProcess;
                int delay = 0;
                // Zero usage gets past the threshold check only when cpuThreshold is zero or less,
                // and the delay then stays 0.
                if (usage != 0)
                {
                    // A share under 50 percent yields zero unless MinimizeCpuUsage was set, e.g.
                    // usage 60 and own 20 give 33, so 0.
                    if (!minimizeCpuUsage && (currProcessUsage * 100 / usage) < 50)
                    {
                        return 0;
                    }
                    delay = (currProcessUsage * 100 / usage);
                    delay = delay * delayFactor;
                }
                return delay;
            }
        }
        public static void StartMonitoring(long interval)
        {
            monitor.StartMonitoring(interval);
        }

        public static void StopMonitoring()
        {
            monitor.StopMonitoring();
        }        
    }
}
