/*
 * Reports the machine's total physical memory in megabytes and the current process's working set
 * in kilobytes. The total is read once through a WMI query on Win32_ComputerSystem and cached in a
 * static field. It is rounded to a multiple of 256 MB, and falls back to 512 MB when the query
 * fails or yields nothing. Before the working set is read, the process's minimum and maximum
 * working-set limits are set.
 */
namespace TeamServer.Utils.SystemMonitor
{
    using Microsoft.Win32;
    using System;
    using System.Management;
    using System.Runtime.CompilerServices;

    public static class TSSystemMemory
    {
        private static int totalMemoryInMB = 0;
        /// <summary>
        /// 409,600 bytes, used both as the minimum working set and as the gap added to reach the
        /// maximum.
        /// </summary>
        private static long minMemorySize = 0x64000L;

        public static int TotalPhysicalMemory
        {
            get
            {
                // Zero marks the value as not yet computed, so a zero result triggers another
                // query on the next read.
                if (totalMemoryInMB == 0)
                {
                    totalMemoryInMB = GetTotalPhysicalMemory();
                }
                return totalMemoryInMB;
            }
        }

        private static int GetTotalPhysicalMemory()
        {
            if (totalMemoryInMB != 0)
            {
                return totalMemoryInMB;
            }
            SelectQuery query = null;
            ManagementObjectSearcher searcher = null;
            try
            {
                query = new SelectQuery("SELECT TotalPhysicalMemory FROM Win32_ComputerSystem");
                searcher = new ManagementObjectSearcher(query);
                foreach (ManagementObject obj2 in searcher.Get())
                {
                    foreach (PropertyData data in obj2.Properties)
                    {
                        if (data.Name == "TotalPhysicalMemory")
                        {
                            // Converts bytes to MB by two divisions by 1024, e.g. 8,589,934,592
                            // bytes gives 8192; any exception here is swallowed by the empty
                            // catch.
                            totalMemoryInMB = Convert.ToInt32((long) (Convert.ToInt64(data.Value) / ((long) 0x400L)) / ((long) 0x400L));
                            break;
                        }
                    }
                    if (totalMemoryInMB != 0)
                    {
                        break;
                    }
                }
            }
            catch
            {
            }
            finally
            {
                query = null;
                if (searcher != null)
                    searcher.Dispose();
                searcher = null;
            }
            if (totalMemoryInMB == 0)
            {
                totalMemoryInMB = 0x200;
            }
            // Rounds to the nearest 256 MB, e.g. 8067 / 256 = 31.51, rounded to 32, times 256
            // gives 8192.
            totalMemoryInMB = ((int)Math.Round((double)(((double)totalMemoryInMB) / 256.0), 0)) * 0x100;
            return totalMemoryInMB;
        }        

        public static int FreePhysicalMemory()
        {
            System.Diagnostics.Process thisProccess = System.Diagnostics.Process.GetCurrentProcess();            
            try
            {
                IntPtr min = new IntPtr(minMemorySize);
                thisProccess.MinWorkingSet = min;
                thisProccess.MaxWorkingSet = new IntPtr(thisProccess.MinWorkingSet.ToInt64() + minMemorySize);
            }
            catch (Exception)
            {                
            }
            System.Threading.Thread.Sleep(0);
            int info = -1;
            try
            {
                // WorkingSet64 is in bytes, so this yields kilobytes; -1 is returned if the read
                // throws.
                info = (int)(thisProccess.WorkingSet64 / 1024);
            }
            catch
            {
            }
            return info;
        }        
    }
}
