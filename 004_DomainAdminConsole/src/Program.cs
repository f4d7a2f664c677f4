/*
 * Starts the domain manager console. It reads logger settings and points the shared logger at a
 * log folder under the all-users directory. If another process with this assembly's name is
 * already running, it posts MainForm.MSG_SHOW to that instance's windows and exits. Otherwise it
 * turns command-line arguments into a start file and start action for the main form and runs it.
 * Start and end banners are logged when logging detail is not None.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace DomainAdminConsole
{
    static class Program
    {
        [DllImport("User32.dll", EntryPoint = "PostMessage")]
        public static extern long PostMessage(int hWnd, int Msg, int wParam, int lParam);

        [DllImport("User32.dll", EntryPoint = "SendMessage")]
        public static extern IntPtr SendMessage(int hWnd, int Msg, int wParam, int lParam);

        [DllImport("user32.dll", EntryPoint = "FindWindow")]
        public static extern int FindWindow(string strClassName, string strWindowName);

        [STAThread]
        static void Main(string[] args)
        {
            TeamServer.Utils.TSVistaSupport.RegisterApplicationForRestart(args);

            try
            {
                // Settings are read before the logger is built, because the Details level checked
                // below comes from them.
                TeamServer.Logger.LoggerSettingsClass.ReadSettings();
                string logpath = System.IO.Path.Combine(TeamServer.Configuration.TSCommon.AllUsersDir, @"braveBex\OutShare");
                TeamServer.Logger.TSLogger.Logger = new TeamServer.Logger.TSLogger(logpath);
                // The logger is created on the OutShare base folder and then redirected to its
                // Logs\DomainManager subfolder.
                logpath = System.IO.Path.Combine(TeamServer.Configuration.TSCommon.AllUsersDir, @"braveBex\OutShare\Logs\DomainManager");
                TeamServer.Logger.TSLogger.Logger.SetTargetDir(logpath, true);

                // Any exception in logging setup is caught, so startup carries on even if the
                // logger is not available.
                if (TeamServer.Logger.LoggerSettingsClass.LoggerSettings.Details != TeamServer.Logger.LogDetailsEnum.None)
                {
                    string version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
                    TeamServer.Logger.TSLogger.Logger.Log("----------------------------------------------------------------");
                    TeamServer.Logger.TSLogger.Logger.Log("DomainManager " + version + " Started: " + DateTime.Now.ToString());
                    TeamServer.Logger.TSLogger.Logger.Log("----------------------------------------------------------------");
                }
            }
            catch
            {

            }

            var assm = System.Reflection.Assembly.GetExecutingAssembly();
            // The list includes the current process, so a count above one means an earlier
            // instance with the same name is already running.
            var processes = System.Diagnostics.Process.GetProcessesByName(assm.GetName().Name);
            if (processes.Length > 1)
            {
                int hWnd = 0;

                // Each of the three window titles is tried in its own try block, so a failure for
                // one still lets the others receive the show message.
                try
                {
                    hWnd = FindWindow(null, MainForm.WindowTitle);
                    PostMessage(hWnd, MainForm.MSG_SHOW, 0, 0);
                }
                catch
                {

                }

                try
                {
                    hWnd = FindWindow(null, ConnectDialog.WindowTitle);
                    PostMessage(hWnd, MainForm.MSG_SHOW, 0, 0);
                }
                catch
                {

                }

                try
                {
                    hWnd = FindWindow(null, DomainAdminConsole.Dialogs.NewUserDialog.WindowTitle);
                    PostMessage(hWnd, MainForm.MSG_SHOW, 0, 0);
                }
                catch
                {

                }

                // This duplicate instance exits here without creating a form.
                return;
            }

            Application.EnableVisualStyles();
            MainForm mainForm;

            string cmdStartFile = "";
            MainForm.CustomStartActionsEnum action = MainForm.CustomStartActionsEnum.None;

            if (args.Length > 0)
            {
                // Arguments starting with "/" are switches, and only /NewUser is recognised,
                // case-insensitively; any other argument becomes the start file, and a later one
                // replaces an earlier one. For example, {"a.x", "/newuser"} gives start file "a.x"
                // and action AddNewUser.
                foreach (string arg in args)
                {
                    if (arg.StartsWith("/"))
                    {
                        if (String.Compare("/NewUser", arg, StringComparison.InvariantCultureIgnoreCase) == 0)
                        {
                            action = MainForm.CustomStartActionsEnum.AddNewUser;
                        }
                    }
                    else
                    {
                        cmdStartFile = arg;
                    }
                }
                // The two-argument constructor is used whenever any argument is given, even one
                // unrecognised switch, which gives ("", None).
                mainForm = new MainForm(cmdStartFile, action);
            }
            else
            {
                mainForm = new MainForm();
            }

            // This blocks until the main form closes, so the end banner below is written only at
            // shutdown.
            Application.Run(mainForm);

            try
            {
                if (TeamServer.Logger.LoggerSettingsClass.LoggerSettings.Details != TeamServer.Logger.LogDetailsEnum.None)
                {
                    TeamServer.Logger.TSLogger.Logger.Log("----------------------------------------------------------------");
                    TeamServer.Logger.TSLogger.Logger.Log("DomainManager Ended: " + DateTime.Now.ToString());
                    TeamServer.Logger.TSLogger.Logger.Log("----------------------------------------------------------------");
                }

            }
            catch
            {

            }
        }
    }
}
