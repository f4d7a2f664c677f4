/*
 * Computes an incremental running mean from the previous average and one new sample, without
 * storing earlier samples.
 */
namespace TeamServer.Utils.SystemMonitor
{
    using System.Runtime.CompilerServices;

    public static class TSDebugHelper
    {        
        [System.Diagnostics.DebuggerStepThrough]
        public static double GetAvg(double previousAvg, double nextValue, long count)
        {
            if (count <= 0)
            {
                return 0.0;
            }
            double d = count;
            // Rebuilds the prior sum from the old average, e.g. prev 10, next 16, count 3 gives
            // (2*10+16)/3 = 12.
            return (((((double) (d - 1.0)) * previousAvg) + nextValue) / d);
        }
    }
}
