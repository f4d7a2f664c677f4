/*
 * Holds the main console form's nested enums, shared static state and a few helpers: toolbar
 * layout, the assembly version string, processing of pending domain transfers, and a sorted
 * dictionary view that can gain an extra entry. The static constructor fills the Windows message
 * constants once, before the type is first used. Domain transfers go one at a time through a modal
 * dialog, and the chosen answer calls the transfer manager. Errors from accepting or declining a
 * transfer are shown in a message box, and the loop goes on to the next transfer.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using Microsoft.Win32;
using Microsoft.Win32.SafeHandles;
using TeamServer.Utils;
using DomainAdminConsole.Dialogs;
using AccessControl;
using OutShare.OlItems;
using TeamServer.Client.SDK;
using TalleLix.User;
using System.Reflection;
using TeamServer.Licensing;
using TalleLix.Common;


namespace DomainAdminConsole
{	
	public partial class MainForm : Form, IReconnect
	{
        public enum CustomStartActionsEnum
        {
            None = 0,
            AddNewUser = 1
        }

        private enum DataOperationsEnum
        {
            Move = 0,
            Copy = 1,
            None = 2
        }

        /// <summary>
        /// Values are distinct powers of two so several menu items can be combined with bitwise OR,
        /// for example Rename | Delete = 6.
        /// </summary>
        [Flags]
        private enum EditDomainMenuFlagsEnum
        {
            NewDept = 1,
            Rename = 2,
            Delete = 4,
            AddUser = 8,
            AddUserNew = 16,
            AddUserExisting = 32,
            Properties = 64
        }

        [Flags]
        private enum MainMenuFlagsEnum
        {
            File = 1,
            EditDomain = 2,
            EditFolder = 4,
            View = 8,
            Tools = 16,
            Help = 32
        }

        private enum ProgressBarCodes
        {
            Load = 0,
            Connect = 1,
            Reconnect = 2
        }

        private enum RightSideViewEnum
        {
            Data = 0,
            Departments = 1,
            Licenses = 2
        }

        private enum SpecialTreeNodeTypesEnum
        {
            Domain = 0,
            DepsAndUsers = 1,
            Licenses = 2,
            EmptyNode = 3,
            NotSpecial = 4
        }

        /// <summary>
        /// Still powers of two, but with no member for 2, so CompanyDetails | Refresh = 9 and
        /// FormatColumns | Refresh = 12.
        /// </summary>
        [Flags]
        private enum ViewMenuFlagsEnum
        {
            CompanyDetails = 1,
            FormatColumns = 4,
            Refresh = 8
        }

        /// <summary>
        /// Places the three toolbars left to right on row 0 at a running x offset. A hidden toolbar
        /// is still moved but adds no width, so the next one takes its place: with ts_main 200 wide
        /// and visible and ts_domain hidden, both ts_domain and ts_data sit at x = 200.
        /// </summary>
        void ResizeToolBars()
        {
            int position = 0;

            this.ts_main.Location = new Point(position, 0);
            if (this.ts_main.Visible)
                position += this.ts_main.Size.Width;
            this.ts_domain.Location = new Point(position, 0);
            if (this.ts_domain.Visible)
                position += this.ts_domain.Size.Width;
            this.ts_data.Location = new Point(position, 0);
            if (this.ts_data.Visible)
                position +=this.ts_data.Size.Width;
        }

        /// <summary>
        /// Reads the executing assembly's version and formats it with Functions.VersionToString,
        /// and any exception along the way yields an empty string instead of reaching the caller.
        /// </summary>
        public static string Version
        {
            get
            {
                try
                {
                    global::System.Version v = Assembly.GetExecutingAssembly().GetName().Version;
                    return Functions.VersionToString(v);
                }
                catch
                {
                    return "";
                }
            }
        }

        /// <summary>
        /// Fetches the current account's transfers and shows each in its own modal dialog, in list
        /// order. Yes accepts the transfer, No declines it, and any other result leaves it
        /// untouched.
        /// </summary>
        void HandleAllDomainTransfers()
        {
            DomainTransferClass transferManager = new DomainTransferClass();
            List<DomainTransferClass.DomainTransferItemClass> allTransfers = transferManager.GetCurrentAccountTransfers();
            foreach (DomainTransferClass.DomainTransferItemClass transfer in allTransfers)
            {
                // The display name is used only in the accept-failure message, and types other
                // than Account or User keep "<unknown>".
                string name = "<unknown>";
                if (transfer.TransferType == DomainTransferClass.TransferTypesEnum.Account)
                    name = transfer.AccountName;
                else if (transfer.TransferType == DomainTransferClass.TransferTypesEnum.User)
                    name = transfer.UserFirstName + " " + transfer.UserLastName;

                HandleDomainTransferDialog dlg = new HandleDomainTransferDialog(transfer);
                DialogResult result = dlg.ShowDialog(this);
                switch (result)
                {
                    case DialogResult.Yes:
                        try
                        {
                            transferManager.AcceptAccountTransfer(transfer);
                        }
                        catch (Exception exc)
                        {
                            MessageBox.Show(this, string.Format("Transfer of {0} was not completed. Reason:\r\n{1}", name, exc.Message),
                                "Transfer failed.", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        break;

                    case DialogResult.No:
                        {
                            try
                            {
                                transferManager.DeclineAccountTransfer(transfer);
                            }
                            catch (Exception exc)
                            {
                                MessageBox.Show(this, "Error occured:\r\n" + exc.Message, "Error",MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                            break;
                        }
                }

            }
        }

        /// <summary>
        /// When the dictionary has entries and none matches textvalue under refID, adds that value
        /// so it appears in the returned view. An empty dictionary gets nothing added. Either way
        /// it returns the referenced table's view.
        /// </summary>
        static public DataView AddFakeRecordToDictionary(TSDictionary dictionary, string textvalue, int refID)
        {
            if (dictionary.Count > 0)
            {
                TSDictionaryEntry entry = dictionary.GetByValue(textvalue, refID);
                if (entry == null)
                {
                    //add fake record
                    dictionary.Add(textvalue, refID);
                }
            }
            DataView view = dictionary.GetReferencedTable(refID);
            // Sorts the view ascending on its "Data" column, so an added entry lands in
            // alphabetical order, not at the end.
            view.Sort =  string.Format("{0} ASC", "Data");
            return view;
        }

        /// <summary>
        /// Static, so every MainForm instance shares these values.
        /// </summary>
        private static global::System.Reflection.Assembly execAssembly = null;
        private static OutShare.OlItems.Common.IOshMailerAdapter mailerAdapter = null;
        private static ILicenseAdapter licAdapter = null;
        private static string Login = null;
        private static string Password = null;
        public static readonly int WM_ACTIVATE;
        public static readonly int WM_SHOWWINDOW;
        public static readonly int WM_USER;
        public static readonly int MSG_SHOW;

        /// <summary>
        /// WM_ACTIVATE (6), WM_SHOWWINDOW (24) and WM_USER (1024) match the standard Windows
        /// message codes. MSG_SHOW is 1024 + 100 = 1124, inside the application-defined range that
        /// starts at WM_USER.
        /// </summary>
        static MainForm()
        {
            MainForm.WM_ACTIVATE = 6;
            MainForm.WM_SHOWWINDOW = 24;
            MainForm.WM_USER = 1024;
            MainForm.MSG_SHOW = (MainForm.WM_USER + 100);
            return;
        }

        private void helpToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Opens the given help topic with this form as the owner window.
            OutShareHelp.ShowHelp(this, "Service_Account_Administration_console/about_service_account_administration_console.htm");
        }

    }
}
