using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using TeamServer.Logger;

namespace TeamServer.Utils
{
    /// <summary>
    /// Summary description for TSVistaSupport.
    /// </summary>
    public class TSVistaSupport
    {
        #region Constructor
        public TSVistaSupport()
        {
        }
        #endregion
        #region Members
        /// <summary>
        /// The LParam of this message carries the end-session flags tested in IsRestartMessage.
        /// </summary>
        public const int WM_QUERYENDSESSION = 0x0011;
        private const int ENDSESSION_CLOSEAPP = 0x00000001;

        #endregion
        #region Methods

        /// <summary>
        /// Attempts to register this application to be restarted by the Restart Manager.
        /// 
        /// The Restart Manager will restart processes after an update is installed while
        /// the system is shutting down.
        /// </summary>
        /// <param name="pszCommandline">
        /// Command-line arguments to send the application when it is restarted.
        /// </param>
        /// <param name="dwFlags">
        /// A combination of the Restart Flags listed in winbase.h (???)
        /// </param>
        /// <returns>
        /// S_OK if the function succeeds.
        /// </returns>
        /// <remarks>
        /// Strings passed to RegisterApplicationRestart must be Unicode -- do not specify
        /// CharSet = CharSet.Ansi (???).
        /// 
        /// If pszCommandLine contains spaces and the DLL calls CreateProcess to restart the application,
        /// this function must add quotation marks around each command-line argument. The Ansi and Unicode 
        /// helper functions will add quotes to command lines that contain spaces.
        /// 
        /// Restart only applies to Vista or later (???).
        /// </remarks>
        [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
        static extern uint RegisterApplicationRestart(string pszCommandline, int dwFlags);

        /// <summary>
        /// Return TRUE if we're on Vista or later
        /// </summary>
        /// <returns></returns>
        public static bool RunningVistaOrLater()
        {
            // Major version 6 and above covers Vista and later; XP reports 5.
            return Environment.OSVersion.Version.Major > 5;
        }
        
        /// <summary>
        /// Returns true if the message is a restart message from the Vista restart manager
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public static bool IsRestartMessage(Message msg)
        {
            // Message must be "End session" message
            bool IsRestart = false;
            if (msg.Msg == WM_QUERYENDSESSION)
            {                
                // Check message to see if restart-and-close flag is set
                Int32 EndSessionFlags = unchecked((Int32)msg.LParam.ToInt64());
                // Only the close-app bit is tested; other flag bits set alongside it do not
                // matter.
                if ((EndSessionFlags & ENDSESSION_CLOSEAPP) == ENDSESSION_CLOSEAPP)
                {
                    // Restart message came from Vista
                    IsRestart = true;
                }
            }
            return IsRestart;
        }

        /// <summary>
        /// Test incoming Windows message for restart message sent when Vista restarts
        /// our app during an upgrade.
        /// </summary>
        /// <param name="msg"></param>
        public static bool ProcessRestartMessage(ref Message msg)
        {
            if (IsRestartMessage(msg))
            {
                // Logging failures are swallowed so that a logging problem cannot block the reply
                // to the OS.
                try
                {
                    TSLogger.LogData("TeamServer.Utils.TSVistaSupport::ProcessRestartMessage", "Restart message from Vista Application Restart Manager received.");
                }
                catch
                {
                }

                // Return TRUE to tell the OS we want to restart after an upgrade.
                // We do NOT need to restart anything in Visual C#.
                msg.Result = new IntPtr(1);
                // True tells the caller the message was handled here, so it should not pass it on
                // to the default handler.
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// If we're running Vista, register this application to be restarted after an upgrade.
        /// We are assuming that we want to restart the application using the same command-line
        /// args that started it originally. 
        /// </summary>
        /// <param name="restartCommandLine">
        /// The command line to use when the application is restarted. This will overwrite the
        /// original command line that started the app.
        /// </param>
        /// <remarks>
        /// No restart on XP, restart mgr is not available.
        /// Restart on most Vista versions, except: Starter, Home Basic, Home Premium.
        /// Also no restart on Vista Server editions (???).
        /// </remarks>
        public static void RegisterApplicationForRestart(string restartCommandLine)
        {
            // The API exists only on version 6 and later, so calling it on XP would fail to bind
            // to kernel32; the return code is ignored.
            if (RunningVistaOrLater())
            {
                // Set restart flags to 0 -- restart app when and only when an update is being applied.
                RegisterApplicationRestart(restartCommandLine, 0);
            }
        }

        /// <summary>
        /// Same as RegisterApplicationForRestart(string restartCommandLine), but accepts a C# string
        /// array buffer, converting the restart command line to a string of args separated by spaces.
        /// 
        /// Help for Vista restart. This uses the last set of args, since they are assumed to override
        /// the original args.
        /// </summary>
        /// <param name="args"></param>
        public static void RegisterApplicationForRestart(string[] args)
        {
            // Arguments are joined with plain spaces and are not quoted, so an argument holding a
            // space is split in two on restart; null args register an empty command line.
            RegisterApplicationForRestart(args == null ? "" : String.Join(" ", args));
        }


        #endregion
    }
}
