/*
 * A timer, constructed running, fires 10 seconds after Start and then every 10 minutes. Each tick
 * reads a stored date from the registry and, if one exists, hands it to the folder adapter along
 * with the folders the two resend threads are currently working on, then starts the resend
 * threads. Stop disposes the timer, and Start can create it again.
 */
using System;
using TeamServer.Logger;
using System.Threading;
using TeamServer.Utils;
using TeamServer.Utils.SystemMonitor;
using TeamServer.DataAdapters;
using TeamServer.Data;

namespace TeamServer.Client.OutlookItems
{
    public class OlShortResend
    {
        /// <summary>
        /// Gives an interval of 10 * 60 * 1000 = 600,000 ms.
        /// </summary>
        private const int delayMinutes = 10;

        /// <summary>
        /// Null means stopped, so repeated Start or Stop calls never create a second timer or
        /// dispose one twice.
        /// </summary>
        private System.Threading.Timer shortResendTimer;

        internal OlShortResend()
        {
            Start();            
        }

        /// <summary>
        /// Disposes the timer if Stop was never called; errors are logged because an exception
        /// escaping a finalizer ends the process.
        /// </summary>
        ~OlShortResend()
        {
            try
            {
                if (shortResendTimer != null)
                {
                    shortResendTimer.Dispose();
                    shortResendTimer = null;
                }
            }
            catch (Exception err)
            {
                TSLogger.LogError("OlShortResend/~OlShortResend()", err);
            }
        }

        public void Start()
        {
            try
            {
                if (shortResendTimer == null)
                {
                    int delay = 10000;
                    int interval = delayMinutes * 60 * 1000;
                    shortResendTimer = new System.Threading.Timer(ThreadFunction, null, delay, interval);
                }
            }
            catch (Exception err)
            {
                TSLogger.LogError("OlShortResend/StartShortResendTimer()", err);
            }
        }

        public void Stop()
        {
            try
            {
                if (shortResendTimer != null)
                {
                    shortResendTimer.Dispose();
                    shortResendTimer = null;
                }
            }
            catch (Exception err)
            {
                TSLogger.LogError("OlShortResend/Stop()", err);
            }
        }

        private void ThreadFunction(Object parameter)
        {
            // Timer callbacks run on pool threads; a thread is named only once, since a thread's
            // Name can be set only once.
            if (Thread.CurrentThread.Name == null)
                Thread.CurrentThread.Name = Functions.GetUniqueThreadName("ShortResend_");
            StartShortResend();
        }

        private void StartShortResend()
        {
            try
            {
                string lastReceivedDate = TalleLix.Common.CommonFunctions.GetRegistryKeyValue("LastShareLiteEvent");
                // With no stored date, this tick changes nothing and does not start the resend
                // threads.
                if (String.IsNullOrEmpty(lastReceivedDate))
                {
                    return;
                }

                DBConnection conn = DBConnection.CreateConnection();
                OlFolderAdapter olFolderAdapter = new OlFolderAdapter(conn);

                // Convert.ToDateTime parses with the current culture; an unparsable value throws
                // and is logged below.
                olFolderAdapter.SetLastResendForAllSynchFolders(Convert.ToDateTime(lastReceivedDate),
                    OlResend.ResendThread1.CurrentResendFolderID, OlResend.ResendThread1.CurrentFolderEntryID, OlResend.ResendThread1.CurrentFolderStoreID,
                    OlResend.ResendThread2.CurrentResendFolderID, OlResend.ResendThread2.CurrentFolderEntryID, OlResend.ResendThread2.CurrentFolderStoreID);
                olFolderAdapter = null;              

                conn.Dispose();
                conn = null;
                
                // Runs only after the folder update succeeds, because any exception above skips
                // it.
                OlResend.StartThreads();
            }
            catch (Exception err)
            {
                TSLogger.LogError("OlShortResend/StartShortResend()", err);
            }
        }
    }
}
