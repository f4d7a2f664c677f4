/*
 * Runs a setup wizard step that is either an installer hook or an interactive flow that closes a
 * running synchronizer and mail client and then relaunches the synchronizer. Main first checks the
 * first argument for an installer action and returns early if one matches. Otherwise it sets up
 * logging, reads the onlysynchronizer flag, and asks the user to close the client while a helper
 * window reports it busy. It then stops the synchronizer, first through a remoting call and then
 * by killing the process, offers to force-close any OUTLOOK processes, and starts the synchronizer
 * again. The static flag must be set before StartSynchronizer reads it.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.IO;
using Microsoft.Win32;
using System.Diagnostics;
using System.Runtime.Remoting.Proxies;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels.Ipc;
using System.Threading;
using System.Configuration.Install;
using TalleLix.Common;
using TeamServer.Logger;

namespace WizardChangeAccount
{
    static class Program
    {
        /// <summary>
        /// Set only by Main when the first argument equals "onlysynchronizer" in any letter case.
        /// When true, StartSynchronizer always passes an empty argument, even if wizard mode is
        /// requested.
        /// </summary>
        private static bool onlysynchronizer = false;

        /// <summary>
        /// Posts nothing; it blocks until the target window's procedure returns, and that return
        /// value is what checkForOutlook tests.
        /// </summary>
        [DllImport("User32.dll")]
        public static extern IntPtr SendMessage(int hWnd, int Msg, int wParam, int lParam);

        /// <summary>
        /// Looks up a top-level window by title; a return of 0 means no matching window exists.
        /// </summary>
        [DllImport("User32.dll")]
        public static extern Int32 FindWindow(String strClassName, String strWindowName);


        /// <summary>
        /// Launches the synchronizer executable from this program's base directory, not the working
        /// directory. The argument is "wizard" only when wizard is true and onlysynchronizer is
        /// false. For example, onlysynchronizer true with wizard true gives an empty argument. A
        /// missing file means nothing is started, and any launch failure is swallowed.
        /// </summary>
        private static void StartSynchronizer(bool wizard)
        {
            try
            {
                String parameter = "";
                if (!onlysynchronizer)
                {
                    if (wizard)
                    {
                        parameter = "wizard";
                    }
                }

                String exeFile = AppDomain.CurrentDomain.BaseDirectory;
                String synchronizerPath = Path.Combine(exeFile, "OutshareSynchronizer.exe");
                bool b = File.Exists(synchronizerPath);
                if (File.Exists(synchronizerPath))
                {
                    Process.Start(synchronizerPath, string.Format("{0}", parameter));
                }

            }
            catch
            {
            }
        }

        /// <summary>
        /// Stops every process named OutshareSynchronizer in two stages. It first asks it to close
        /// over IPC remoting and gives it one second. It then queries the process list again and
        /// kills whatever remains. If no such process exists at the start, nothing is done.
        /// </summary>
        private static void CloseSynchronizer()
        {
            try
            {
                Process[] processlist = Process.GetProcessesByName("OutshareSynchronizer");
                if (processlist.Length > 0)
                {

                    try
                    {
                        TSLogger.LogData("WizardChangeAccount::CloseSynchronizer", "OutshareSynchronizer.exe is running");
                    }
                    catch
                    {
                    }

                    // try to close with remote call
                    try
                    {
                        IpcClientChannel chan = new IpcClientChannel();
                        // Registers a client IPC channel so the remoting URL below can be
                        // resolved.
                        ChannelServices.RegisterChannel(chan);

                        // Register as client for remote object.
                        RemotingConfiguration.RegisterWellKnownClientType(typeof(OutShareRemoteClass), "ipc://outshare/OutShare.rem");

                        // Obtain the remote object by instantiating it.
                        IRemoteOutShare objRemotingClient;
                        // Because the type was registered as a well-known client type, this
                        // constructor yields a proxy to the remote object, not a local instance.
                        // Close therefore runs in the synchronizer's process.
                        objRemotingClient = (IRemoteOutShare)new OutShareRemoteClass();
                        try
                        {
                            objRemotingClient.Close();
                            // Gives the synchronizer one second to exit before the process list is
                            // re-read.
                            System.Threading.Thread.Sleep(1000);
                        }
                        catch (System.Runtime.Remoting.RemotingException re)
                        {
                            try
                            {
                                TSLogger.LogError("WizardChangeAccount::CloseSynchronizer", re);
                            }
                            catch
                            {
                            }
                        }
                    }
                    catch (System.Exception)
                    {
                    }

                    // if still running kill
                    processlist = Process.GetProcessesByName("OutshareSynchronizer");
                    if (processlist.Length > 0)
                    {
                        try
                        {
                            TSLogger.LogData("WizardChangeAccount::CloseSynchronizer", "OutshareSynchronizer.exe still running. Closing forcely");
                        }
                        catch
                        {
                        }
                        foreach (Process eachProcess in processlist)
                        {
                            eachProcess.Kill();
                        }
                    }

                }
            }
            catch (Exception e)
            {
                TSLogger.LogError("WizardChangeAccount.Program.cs/CloseSynchronizer()", e);
            }
        }
        
        /// <summary>
        /// return true if User wants to retry , false if User wants to cancel
        /// </summary>
        /// <returns></returns>
       internal static bool FindAndCloseOutlook()
        {
            try
            {
                TSLogger.LogData("WizardChangeAccount/Program.cs", "FindAndCloseOutlook() started");
                while (checkForOutlook())
                {
                    if (MessageBox.Show("Outlook is still running. Please close all Outlook forms and try again.", OutShareSettings.ProductName, MessageBoxButtons.RetryCancel, MessageBoxIcon.Exclamation) == DialogResult.Cancel)
                    {
                        TSLogger.LogData("WizardChangeAccount/Program.cs", "FindAndCloseOutlook() User choose Cancel");
                        return false;
                    }
                    else
                    {
                        TSLogger.LogData("WizardChangeAccount/Program.cs", "FindAndCloseOutlook() User choose Retry");
                    }
                }
            }
            catch (Exception e)
            {
                TSLogger.LogError("WizardChangeAccount.probram.cs/FindAndCloseOutlook()", e);
            }
            return true;
        }

        /// <summary>
        /// Polls up to ten times, one second apart, and returns as soon as no OutshareSynchronizer
        /// process is found. After about ten seconds it kills each remaining process from the last
        /// poll, ignoring failures on single processes.
        /// </summary>
        private static void KillSynchronizer()
        {
            Process[] processlist = null;
            try
            {
                for (int i = 0; i < 10; i++)
                {
                    processlist = Process.GetProcessesByName("OutshareSynchronizer");
                    if (processlist.Length > 0)
                    {
                        System.Threading.Thread.Sleep(1000);
                    }
                    else
                        return;
                }

                if (processlist.Length > 0)
                {
                    for (int i = 0; i < processlist.Length; i++)
                    {
                        try
                        {
                            processlist[i].Kill();
                        }
                        catch { }
                    }
                }
               
            }
            catch (Exception e)
            {
                TSLogger.LogError("WizardChangeAccount/Program.cs/KillSynchronizer()", e);
            }
        }
       
        /// <summary>
        /// Checks immediately without waiting; the result means "no client processes remain or the
        /// user agreed to kill them".
        /// </summary>
        internal static bool KillOutlook()
        {
            return KillOutlook(false);
        }
        /// <summary>
        /// Returns true when no OUTLOOK process is left, or when the user answers Yes and each
        /// process gets a kill attempt. It returns false on No or on any exception. With the wait
        /// option it re-reads the list up to 25 times at 200 ms, about five seconds, stopping early
        /// once the list is empty.
        /// </summary>
        internal static bool KillOutlook(bool WaitForOutlook5sec)
        {
            Process[] processlist = null;
            try
            {
                TSLogger.LogData("WizardChangeAccount/Program.cs", "KillOutlook() started (WaitForOutlook5sec=" + WaitForOutlook5sec.ToString() + ")");
                processlist = Process.GetProcessesByName("OUTLOOK");
                for (int i = 0; i < processlist.Length; i++)
                {
                    TSLogger.LogData("WizardChangeAccount/Program.cs", "KillOutlook() i=" + i);
                    // Logs each found process's window title and name before any prompt, so the
                    // log shows what was running.
                    TSLogger.LogData("WizadrChangeAccount.Program.cs/KillOutlook()", "MainWindowTitle = " + processlist[i].MainWindowTitle + " , ProcessName = " + processlist[i].ProcessName);
                }

                if (WaitForOutlook5sec)
                {
                    // The increment clause refreshes the list after each sleep, so the loop
                    // condition sees the current processes.
                    for (int i = 0; (processlist.Length > 0 && i < 25); processlist = Process.GetProcessesByName("OUTLOOK"), i++)
                    {
                        TSLogger.LogData( "WizardChangeAccount/Program.cs/ waiting outlook i = " + i.ToString(),"");
                        System.Threading.Thread.Sleep(200);
                    }
                     
                }
                if (processlist.Length > 0)
                {
                    if (processlist.Length > 0)
                    {
                        if (MessageBox.Show(Properties.Resources.WRN_CLOSE_OL_FORCELY, "Set User Account Wizard", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
                        {
                            TSLogger.LogData("WizardChangeAccount/Program.cs", "KillOutlook() User choose Yes");
                            for (int i = 0; i < processlist.Length; i++)
                            {
                                TSLogger.LogData("WizadrChangeAccount.Program.cs/KillOutlook()", "MainWindowTitle = " + processlist[i].MainWindowTitle + " , ProcessName = " + processlist[i].ProcessName);
                                try
                                {
                                    // One failed kill is logged and does not stop the remaining
                                    // kills, and Yes still returns true.
                                    processlist[i].Kill();
                                }
                                catch (System.Exception ee)
                                {
                                    TSLogger.LogError("WizadrChangeAccount.Program.cs/KillOutlook(), kill process", ee);
                                }
                            }
                            return true;
                        }
                        else
                        {
                            TSLogger.LogData("WizardChangeAccount/Program.cs", "KillOutlook() User choose No");
                            return false;
                        }

                    }
                }
                else
                    return true;
                   

                   

            }
            catch (Exception e)
            {
                TSLogger.LogError("WizardChangeAccount/Program.cs/KillOutlook()", e);
                return false;
            }
            finally
            {
                processlist = null;
            }
            return true;
        }


        /// <summary>
        /// Asks a helper window, found by its fixed title, whether the client is busy. No window
        /// gives false. Otherwise message 1040 is sent with wParam 7, and only a positive reply
        /// counts as busy.
        /// </summary>
        private static bool checkForOutlook()
        {
            Int32 hWnd = FindWindow(null, "OutShareRemoteWindow_45845");
            if (hWnd == 0)
                return false;
            IntPtr msgR = SendMessage(hWnd, 1040, 7, 0);
            if ((System.Int32)msgR > 0)
                return true;
            else
                return false;
        }


        [STAThread]
        static int Main(string[] args)
        {
            // Installer actions are matched as exact, case-sensitive strings. Any other first
            // argument, or none, falls through to the interactive flow.
            String installAction = "?";
            try
            {

                installAction = "";
                if (args.Length > 0)
                {
                    installAction = args[0];
                }

                switch (installAction)
                {
                    case "OnBeforeInstall":
                        ChangeAccountInstaller changeAccountInstaller = new ChangeAccountInstaller();
                        changeAccountInstaller.OnBeforeInstall();
                        // Each installer action returns 0 immediately, so no logging setup or UI
                        // runs for it.
                        return 0;
                    case "OnCommitted":
                        changeAccountInstaller = new ChangeAccountInstaller();
                        changeAccountInstaller.OnCommitted();
                        return 0;
                    case "Uninstall":
                        changeAccountInstaller = new ChangeAccountInstaller();
                        changeAccountInstaller.Uninstall();
                        return 0;

                }


            }
            catch (SystemException ee)
            {
                // Only SystemException is caught here, giving exit code 901; other exception types
                // propagate out of Main.
                System.Windows.Forms.MessageBox.Show(ee.ToString() + "\n" + ee.StackTrace + "\ninstallAction = " + installAction);
                return 901;
            }

            try
            {
                // Logging setup failures are ignored, so the wizard still runs without a log.
                LoggerSettingsClass.ReadSettings();
                TSLogger.Logger = new TSLogger(OutShareSettings.AllUsersDir);
                if (LoggerSettingsClass.LoggerSettings.Details != LogDetailsEnum.None)
                {
                    TSLogger.Logger.Log("----------------------------------------------------------------");
                    TSLogger.Logger.Log("WizardChangeAccount Started: " + DateTime.Now.ToString());
                    TSLogger.Logger.Log("----------------------------------------------------------------");
                }
            }
            catch
            {
            }

            // Unlike the installer actions, this flag is matched in any letter case.
            if (args.Length > 0 && args[0].ToLower() == "onlysynchronizer")
            {
                TSLogger.Logger.Log("WizardChangeAccount start with parameter - onlysynchronizer");
                onlysynchronizer = true;
            }

            try
            {

                Application.EnableVisualStyles();

                // For the zimbra provider, the busy-prompt and the force-close offer are both
                // skipped, and the synchronizer is always restarted in wizard mode.
                if (OutlookProvider.NameSpace.Provider != OutlookProvider.OutlookProviderType.zimbra)
                {
                    if (FindAndCloseOutlook() == false)
                        return 0;
                }

                //closing synchronizer to have no fights between wizard and synchroniser
                CloseSynchronizer();

                if (OutlookProvider.NameSpace.Provider != OutlookProvider.OutlookProviderType.zimbra)
                {
                    // If the user refuses to kill the client, the synchronizer is still restarted,
                    // but without the wizard argument.
                    if (KillOutlook())
                        StartSynchronizer(true);
                    else
                        StartSynchronizer(false);
                }
                else
                {
                    StartSynchronizer(true);
                }



            }
            catch (Exception ex)
            {
                try
                {
                    if ((LoggerSettingsClass.LoggerSettings.Details & LogDetailsEnum.Errors) != LogDetailsEnum.None)
                        TSLogger.Logger.Log(System.DateTime.Now.ToString() + ";WizardChangeAccount::Program::Main;" + ex.ToString());
                }
                catch
                {
                }

                // Any failure in the flow is shown to the user, but Main still logs the end banner
                // and returns 0.
                MessageBox.Show(ex.Message);
            }

            try
            {
                if (LoggerSettingsClass.LoggerSettings.Details != LogDetailsEnum.None)
                {
                    TSLogger.Logger.Log("----------------------------------------------------------------");
                    TSLogger.Logger.Log("WizardChangeAccount Ended: " + DateTime.Now.ToString());
                    TSLogger.Logger.Log("----------------------------------------------------------------");
                }
            }
            catch
            {
            }

            return 0;

        }
    }



    /// <summary>
    /// Serves only as the type registered for the remoting URL. Instantiating it after that
    /// registration creates the remote proxy used in CloseSynchronizer.
    /// </summary>
    internal class OutShareRemoteClass : MarshalByRefObject
    {
        public OutShareRemoteClass() { }
    }
}
