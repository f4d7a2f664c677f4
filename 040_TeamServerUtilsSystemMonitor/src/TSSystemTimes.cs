namespace TeamServer.Utils.SystemMonitor
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Threading;

    /// <summary>
    /// Samples the system's and this process's CPU times while monitoring runs and gives their
    /// percentages, averaged over the last avgCount samples. System times come from /proc/stat
    /// where the machine has it; without it the system counts as idle.
    /// </summary>
    public class TSSystemTimes
    {
        private readonly int avgCount;
        private readonly object syncObject = new object();
        private readonly Queue<int[]> samples = new Queue<int[]>();
        private Timer timer;
        private long lastIdle, lastTotal;
        private TimeSpan lastProcessTime;
        private DateTime lastSampleTime;

        public TSSystemTimes(int avgCount)
        {
            this.avgCount = Math.Max(1, avgCount);
        }

        public int CpuUsage
        {
            get { return Average(0); }
        }

        public int CpuUsageByCurrentProcess
        {
            get { return Average(1); }
        }

        public int SystemIdle
        {
            get { return samples.Count == 0 ? 100 : Average(2); }
        }

        public void StartMonitoring(long interval)
        {
            lock (syncObject)
            {
                StopMonitoring();
                ReadSystemTimes(out lastIdle, out lastTotal);
                lastProcessTime = Process.GetCurrentProcess().TotalProcessorTime;
                lastSampleTime = DateTime.UtcNow;
                timer = new Timer(Sample, null, interval, interval);
            }
        }

        public void StopMonitoring()
        {
            lock (syncObject)
            {
                if (timer != null)
                    timer.Dispose();
                timer = null;
                samples.Clear();
            }
        }

        private int Average(int index)
        {
            lock (syncObject)
            {
                if (samples.Count == 0)
                    return 0;
                int sum = 0;
                foreach (int[] sample in samples)
                    sum += sample[index];
                return sum / samples.Count;
            }
        }

        private void Sample(object state)
        {
            long idle, total;
            ReadSystemTimes(out idle, out total);
            TimeSpan processTime = Process.GetCurrentProcess().TotalProcessorTime;
            DateTime now = DateTime.UtcNow;
            lock (syncObject)
            {
                if (timer == null)
                    return;
                long dTotal = total - lastTotal;
                int cpu = dTotal > 0 ? (int)(100 * (dTotal - (idle - lastIdle)) / dTotal) : 0;
                double wall = (now - lastSampleTime).TotalMilliseconds * Environment.ProcessorCount;
                int process = wall > 0 ? (int)Math.Min(100, 100 * (processTime - lastProcessTime).TotalMilliseconds / wall) : 0;
                samples.Enqueue(new int[] { cpu, process, 100 - cpu });
                while (samples.Count > avgCount)
                    samples.Dequeue();
                lastIdle = idle;
                lastTotal = total;
                lastProcessTime = processTime;
                lastSampleTime = now;
            }
        }

        private static void ReadSystemTimes(out long idle, out long total)
        {
            idle = total = 0;
            if (!File.Exists("/proc/stat"))
                return;
            string[] fields = File.ReadAllLines("/proc/stat")[0].Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 1; i < fields.Length; i++)
                total += long.Parse(fields[i]);
            idle = long.Parse(fields[4]) + (fields.Length > 5 ? long.Parse(fields[5]) : 0);
        }
    }
}
