/*
 * Implements the About dialog together with static helpers for license status, opening web pages,
 * and building feedback and problem-report mails through Outlook interop. A problem report starts
 * in CreateReportAProblemMail, which builds the mail and its subject from IsTrial and DeviceGuid.
 * AddPathsToList or AddPathToList then zip log files next to the originals through the ZipFile
 * overloads and collect the zip paths. ReportAProblemAddAllAttachments attaches those paths, shows
 * the mail, releases the COM object and deletes the zips. License reads set
 * LocalLicenseStorage.TargetPath before every load and keep the last datasets in static fields.
 * The dialog's labels hold format templates that FillAboutForm fills once after
 * InitializeComponent.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ActivateSynchronizer;
using Microsoft.Office.Interop.Outlook;
using Microsoft.Win32;
using TeamServer.Archivator;
using TeamServer.Configuration;
using TeamServer.Data;
using TeamServer.Interfaces;
using TeamServer.Licensing;
using Application = Microsoft.Office.Interop.Outlook.Application;
using Exception = System.Exception;
using TeamServer.Logger;
using TeamServer.Server.Licenses;
using TeamServer.Utils;

namespace TalleLix.Common
{
    /// <summary>
    /// The instance shows version and license counts in a fixed-size dialog. Almost everything else
    /// is static, so report, feedback, update and license checks can be called without creating the
    /// form.
    /// </summary>
    public class AboutForm : Form
    {
        #region Private Fields

        public const string OutShareAddress = @"Software\braveBex\braveBex OutShare";
        public static readonly string techSupport = "http://www.bravebex.example/support_form.asp";
        public static readonly string supportEmail = "support@outshare.example";
        /// <summary>
        /// Format template used by CheckForUpdate: {0} receives the device GUID (or "Undefined")
        /// and {1} the product version.
        /// </summary>
        public static readonly string updateAddress = @"http://update.bravebex.example/check_update.asp?product=OutShare&GUID={0}&vers={1}";
        private const string logFilesToSend = "ReportABug.LogsCount";
        /// <summary>
        /// These parts are public and writable, but devguidkey is computed once when the type
        /// initializes. Changing them afterwards does not change the key that DeviceGuid reads.
        /// </summary>
        public static string REG_KEY_SOFTWARE = "SOFTWARE";
        public static string REG_KEY_COMPANY_NAME = "braveBex";
        public static string REG_KEY_PRODUCT_NAME = "braveBex Exchange Server";
        public static string REG_KEY_CLIENT_SDK = "ClientSDK";
        public static string KEY_NAME_DEV_GUID = @"DeviceGUID";
        /// <summary>
        /// Static initializers run in textual order, so the REG_KEY_* fields this line reads must
        /// stay declared above it; the result is SOFTWARE\braveBex\braveBex Exchange
        /// Server\ClientSDK.
        /// </summary>
        private static string devguidkey = string.Format(@"{0}\{1}\{2}\{3}", AboutForm.REG_KEY_SOFTWARE, AboutForm.REG_KEY_COMPANY_NAME, AboutForm.REG_KEY_PRODUCT_NAME, AboutForm.REG_KEY_CLIENT_SDK);
        /// <summary>
        /// Reentry guard for the parameterless ReportAProblem. It is set before the report is built
        /// and cleared after the catch, so a failed report does not leave it stuck.
        /// </summary>
        private static bool inReport = false;
        private static DateTime day = DateTime.Now;
        /// <summary>
        /// Hold the dataset from the most recent GetAccLicense/GetAppLicense call. GetAppLicense
        /// falls back to lic_DataSetSynch when it gets a GUID it does not recognise.
        /// </summary>
        private static DataSet lic_DataSetAcc = null;
        private static DataSet lic_DataSetSynch = null;
        private static DataSet lic_DataSetWeb = null;
        /// <summary>
        /// Disposed in Dispose(bool) only when non-null.
        /// </summary>
        private IContainer components;
        private int pressed;

        #endregion

        #region Private Form Controlls

        private Label label1;
        private PictureBox pictureBox1;
        private Label lbl_Version;
        private Label lbl_ProductName;
        private Label label4;
        private Label label5;
        private Label lbl_ExpirationDate;
        private Label label7;
        private LinkLabel linkLabel1;
        private Button btn_Update;
        private Button btn_Report;
        private Button btn_Tech;
        private Label label8;
        private Panel panel1;
        private Button btn_Activate;
        private Button btn_BuyOnline;
        private LinkLabel linkLabel2;
        private LinkLabel linkLabel3;
        private Label label13;
        private Button btn_OK;
        private Button btn_Help;
        private Label lbl_SynchLicenses;
        private Label lbl_WebLicences;
        private Label lbl_accLicenses;

        #endregion

        #region Properties

        #region LogsReport Settings

        /// <summary>
        /// Size cap in kilobytes. AddPathsToList multiplies it by 1024, so the default of 300
        /// allows 307200 bytes of unzipped .err data.
        /// </summary>
        private static int LogsReportMaxSize
        {
            get { return TSSettings.GetIntValue("LogsReportMaxSize", 300); }
        }

        /// <summary>
        /// Caps how many .err files are taken from each log folder by the parameterless
        /// ReportAProblem. The default is 7.
        /// </summary>
        private static int LogFilesToSend
        {
            get { return TSSettings.GetIntValue("LogsReportCount", 7); }

        }

        #endregion

        /// <summary>
        /// Fills the "{0}" in the designer text of lbl_Version. After the first set the placeholder
        /// is gone, so later sets leave the text unchanged.
        /// </summary>
        public string Version
        {
            set { lbl_Version.Text = string.Format(lbl_Version.Text, value); }
        }

        /// <summary>
        /// Returns true, if OutShare has been activated and not expired
        /// </summary>
        public static Boolean Activated
        {
            // Any license in Trial mode counts as not activated. Other modes count as activated
            // only while the whole days remaining are above zero. Any exception, for example while
            // loading the license, is logged and gives false.
            get
            {
                bool res;
                try
                {
                    res = true;
                    CAppLicense licApp = GetAppLicense(OutShareSettings.SynchronizerGuid);
                    if (licApp.ActivationInfo.HasExpired)
                        res = true;
                    // TimeSpan.Days truncates toward zero. With 36 hours left Days is 1 and the
                    // result is true; with 23 hours left Days is 0 and the result is false.
                    TimeSpan days = licApp.ActivationInfo.ExpirationTime - DateTime.Now;
                    switch (licApp.ModeType)
                    {
                        case CAppLicense.LicenseModeTypeEnum.Trial:
                            res = false;
                            break;

                        default:
                            if (days.Days <= 0)
                                res = false;
                            break;
                    }
                    return res;
                }
                catch (Exception ex)
                {
                    TSLogger.LogError("OutShare.Common::AboutForm::Activated", ex);
                    return false;
                }
            }
        }

        /// <summary>
        /// Returns true if OutShare is in Trial mode
        /// </summary>
        public static bool IsTrial
        {
            // The first attempt reads whatever the storage already holds. If it throws, the
            // synchronizer license is loaded explicitly and read again. If that also fails the
            // product is reported as Trial, so an unreadable license is never treated as
            // registered.
            get
            {
                try
                {

                    CAppLicense licApp = GetAppLicense(OutShareSettings.SynchronizerGuid);
                    if (licApp.ModeType == CAppLicense.LicenseModeTypeEnum.Trial) return true;
                    else return false;
                }
                catch 
                {
                    try
                    {
                        //Load Licenses
                        LocalLicenseStorage.LoadLicense(OutShareSettings.SynchronizerGuid);

                        CAppLicense licApp = GetAppLicense(OutShareSettings.SynchronizerGuid);
                        if (licApp.ModeType == CAppLicense.LicenseModeTypeEnum.Trial) return true;
                        else return false;
                    }
                    catch
                    {
                        return true;
                    }
                }
            }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// TargetPath must be set before the loads because they read from that directory. The
        /// account license loads first, then two application licenses. All three share one try, so
        /// the first failure is logged and skips the loads after it.
        /// </summary>
        public static void LoadLicenses()
        {
            try
            {
                LocalLicenseStorage.TargetPath = OutShareSettings.UserDir;
                LocalLicenseStorage.LoadLicense();
                LocalLicenseStorage.LoadLicense(OutShareSettings.OutShareGuid);
                LocalLicenseStorage.LoadLicense(OutShareSettings.WebAccessGuid);
            }
            catch (Exception ex)
            {
                TSLogger.LogError("AboutForm.LoadLicense", ex);
            }
        }

        /// <summary>
        /// Start default browser to show online shop
        /// </summary>
        public static void BuyOnline()
        {
            // Start and end are logged only when logging is enabled. A failure to open the browser
            // is logged and never shown to the user.
            string url = "http://www.outshare.example";
            if (TSSettingsEx.LogEnabled)
                TSLogger.LogData("OutShare.Common.AboutForm::BuyOnline", "Start Sub (" + url + ")");
            try
            {
                StaticFunctions.OpenURL(url);
            }
            catch (Exception ex)
            {
                TSLogger.LogError("OutShare.Common.AboutForm::BuyOnline", ex);
            }
            if (TSSettingsEx.LogEnabled)
                TSLogger.LogData("OutShare.Common.AboutForm::BuyOnline", "End Sub");
        }

        /// <summary>
        /// Creates an Outlook Application COM object and opens a new, unsent mail to the feedback
        /// address. The subject is built from the version, the login name (or "undefined") and the
        /// device GUID (or "Unknown"), with a separate resource when in Trial mode. Any failure is
        /// logged and reported with a message box.
        /// </summary>
        public static void FeedBack()
        {
            try
            {
                Application oOutlook = new Application();
                MailItem oMsg = (MailItem)oOutlook.CreateItem(OlItemType.olMailItem);
                oMsg.To = resources.FEEDBACK_ADDRESS;

                string login = "";
                //Get login name
                try
                {
                    // Reading the login name may throw. The exception is swallowed so the mail
                    // still opens, with the "undefined" fallback.
                    login = OutShareSettings.LoginName;
                }
                catch
                {

                }
                if (String.IsNullOrEmpty(login)) login = "undefined";

                string deviceGuid = DeviceGuid;
                if (String.IsNullOrEmpty(deviceGuid)) deviceGuid = "Unknown";

                if (!IsTrial)
                {
                    oMsg.Subject = string.Format(resources.FEEDBACK_SUBJECT, OutShareSettings.OutShareVersion, login, deviceGuid);
                }
                else
                {
                    oMsg.Subject = string.Format(resources.FEEDBACK_SUBJECTTRIAL,OutShareSettings.OutShareVersion, login, deviceGuid);
                }
                // Display(false) is non-modal. The COM references are released right after, while
                // the user still has the mail open.
                oMsg.Display(false);
                Dispose(oMsg);
                oMsg = null;

                Dispose(oOutlook);
                oOutlook = null;
            }
            catch (Exception ex)
            {
                TSLogger.LogError("OutShare.Common.AboutForm::FeedBack", ex);
                MessageBox.Show("Failed to send feedback. \r\n Please try again later or contact your system administrator.");

            }
        }

        /// <summary>
        /// Passing DateTime.MinValue leaves the date out of the body. Any other value inserts " on
        /// " plus the short-date form of forTime. The Application reference is released here, but
        /// the returned MailItem is still live and must be released by the caller;
        /// ReportAProblemAddAllAttachments does this after displaying it.
        /// </summary>
        private static MailItem CreateReportAProblemMail(DateTime forTime)
        {
            Application oOutlook = new Application();
            MailItem oMsg = (MailItem)oOutlook.CreateItem(OlItemType.olMailItem);
            oMsg.To = resources.BUGREPORT_ADDRESS;

            string login = "";
            //Get login name
            try
            {
                login = OutShareSettings.LoginName;
            }
            catch
            {

            }
            if (String.IsNullOrEmpty(login)) login = "undefined";

            string deviceGuid = DeviceGuid;
            if (String.IsNullOrEmpty(deviceGuid)) deviceGuid = "Unknown";

            if (!IsTrial)
            {
                oMsg.Subject = string.Format(resources.BUGREPORT_SUBJECT, OutShareSettings.OutShareVersion, login, deviceGuid);
            }
            else
            {
                oMsg.Subject = string.Format(resources.BUGREPORT_SUBJECTTRIAL, OutShareSettings.OutShareVersion, login, deviceGuid);
            }

            oMsg.Body = string.Format(resources.BUGREPORT_BODY, ((forTime == DateTime.MinValue) ? ("") : (string.Format(" on {0:d}", forTime))));

            Dispose(oOutlook);
            oOutlook = null;

            return oMsg;
        }

        /// <summary>
        /// Sorts by LastWriteTime in descending order, so index 0 is the newest file. The report
        /// builders depend on this to take the most recent logs first.
        /// </summary>
        private static int CompareByDateModified(FileInfo x, FileInfo y)
        {
            if (x.LastWriteTime > y.LastWriteTime)
            {
                return -1;
            }
            if (x.LastWriteTime == y.LastWriteTime)
            {
                return 0;
            }
            if (x.LastWriteTime < y.LastWriteTime)
            {
                return 1;
            }
            return 100;
        }

        /// <summary>
        /// Collects the logs for one day and throws to the caller instead of showing a message. The
        /// MOM log is zipped if it exists. Daily logs in the main folder match "yyyyMMdd*.log", and
        /// matching AddIn logs are zipped next to them. If there is no daily log, the weekly
        /// "yyyy_wNN.log" files are used instead. If nothing is collected except the MOM zip, a
        /// LogsSendException with the no-logs message is thrown. Every error is logged with the
        /// date and rethrown.
        /// </summary>
        public static void ReportAProblem(DateTime forTime)
        {
            List<string> removablePaths = new List<string>();
            MailItem oMsg = null;
            try
            {
                string logFolder = TSLogger.Logger.GetFullPath();
                logFolder = Path.GetDirectoryName(logFolder);
                string logFolderAddin = Path.Combine(logFolder, "AddIn");

                oMsg = CreateReportAProblemMail(forTime);

                string momFileFullPath = OutlookProvider.Application.momLogLocation + OutlookProvider.Application.momLogFileName;

                if (File.Exists(momFileFullPath))
                {
                    AddPathToList(momFileFullPath, logFolder, removablePaths);
                }
                else
                {
                    TSLogger.LogData("OutShare.Common.AboutForm::ReportAProblem(forTime)", @"File " + momFileFullPath + " not exists and will not be attached.");
                }

                // Flushes buffered log output so the current file on disk is complete before it is
                // searched for and zipped.
                TSLogger.Logger.Flush();

                //start attached logs search by name
                string neededDate = String.Format(@"{0:0000}{1:00}{2:00}", forTime.Year, forTime.Month, forTime.Day);
                DirectoryInfo dirInfo = new DirectoryInfo(logFolder);
                FileInfo[] fileInfo = dirInfo.GetFiles(neededDate + "*.log", SearchOption.TopDirectoryOnly);

                DirectoryInfo dirInfoAddin = null;
                FileInfo[] fileInfoAddin = null;
                // A missing AddIn folder is ignored here; fileInfoAddin stays null and only
                // main-folder logs are used.
                try
                {
                    dirInfoAddin = new DirectoryInfo(logFolderAddin);
                    fileInfoAddin = dirInfoAddin.GetFiles(neededDate + "*.log", SearchOption.TopDirectoryOnly);
                }
                catch
                {
                }

                // AddIn daily logs are only considered when the main folder has at least one daily
                // log. Otherwise control goes to the weekly fallback.
                if (fileInfo.Length != 0)
                {
                    Array.Sort<FileInfo>(fileInfo, CompareByDateModified);
                    if (fileInfoAddin != null) Array.Sort<FileInfo>(fileInfoAddin, CompareByDateModified);

                    for (int i = 0; i < fileInfo.Length; i++)
                    {
                        try
                        {
                            string zippedFileName = ZipFile(fileInfo[i].FullName, logFolder);
                            if (!String.IsNullOrEmpty(zippedFileName))
                                removablePaths.Add(zippedFileName);
                        }
                        catch
                        {
                        }
                    }
                    if(fileInfoAddin != null)
                    {
                        for (int i = 0; i < fileInfoAddin.Length; i++)
                        {
                            try
                            {
                                string zippedAddinFileName = CreateZippedFileNameForAddinDir(fileInfoAddin[i].FullName);
                                string zippedFileName = ZipFile(fileInfoAddin[i].FullName, zippedAddinFileName, logFolder);
                                if (!String.IsNullOrEmpty(zippedFileName))
                                    removablePaths.Add(zippedFileName);
                            }
                            catch
                            {
                            }
                        }
                    }
                }
                else
                {
                    // Week numbers follow FirstFourDayWeek with Monday as the first day, padded to
                    // two digits, so week 5 gives "_w05". Only the first match from each folder is
                    // used. The AddIn weekly log is attached only if a main weekly log exists.
                    // Unlike the daily branch, a missing AddIn folder throws here and reaches the
                    // outer handler.
                    Calendar cal = new GregorianCalendar();
                    string neededDateWeek = String.Format(@"{0:0000}_w{1:00}", forTime.Year,
                                                          cal.GetWeekOfYear(forTime,
                                                                            CalendarWeekRule.FirstFourDayWeek,
                                                                            DayOfWeek.Monday));
                    dirInfo = new DirectoryInfo(logFolder);
                    fileInfo = dirInfo.GetFiles(neededDateWeek + ".log", SearchOption.TopDirectoryOnly);
                    dirInfoAddin = new DirectoryInfo(logFolderAddin);
                    fileInfoAddin = dirInfoAddin.GetFiles(neededDateWeek + ".log", SearchOption.TopDirectoryOnly);
                    if (fileInfo.Length != 0)
                    {
                        try
                        {
                            string zippedFileName = ZipFile(fileInfo[0].FullName, logFolder);
                            if (!String.IsNullOrEmpty(zippedFileName))
                                removablePaths.Add(zippedFileName);
                            if (fileInfoAddin != null && fileInfoAddin.Length != 0)
                            {
                                string zippedAddinFileName = CreateZippedFileNameForAddinDir(fileInfoAddin[0].FullName);
                                string zippedAddinFileNameTrimed = ZipFile(fileInfoAddin[0].FullName, zippedAddinFileName,
                                                                           logFolder);
                                if (!String.IsNullOrEmpty(zippedAddinFileNameTrimed))
                                    removablePaths.Add(zippedAddinFileNameTrimed);
                            }

                        }
                        catch
                        {
                        }
                    }
                }
                // end of attached logs search by name

                if (removablePaths.Count == 0 || removablePaths.Count == 1 && removablePaths[0].Contains("MOMlog.zip"))
                {
                    Dispose(oMsg);
                    oMsg = null;
                    throw new LogsSendException(resources.NO_LOGS_FOR_SELECTED_DATE);
                }
            }
            catch (Exception ex)
            {
                TSLogger.LogError("OutShare.Common.AboutForm::ReportAProblem(forTime: " + forTime.ToLongDateString() + ")", ex);
                throw ex;
            }

            // Attaching runs in its own try and with attachFullLog set. If attaching fails, the
            // current .log file is attached in place of the .err file.
            try
            {
                //Add All Logs to the mail and send
                ReportAProblemAddAllAttachments(removablePaths, oMsg, true);


            }
            catch (Exception ex)
            {
                TSLogger.LogError("OutShare.Common.AboutForm::ReportAProblem(forTime: " + forTime.ToLongDateString() + ")", ex);
                throw ex;
            }
        }

        /// <summary>
        /// Sends OutShare logs by e-mail
        /// </summary>
        public static void ReportAProblem()
        {
            // Attaches recent .err files instead of a chosen day's logs. inReport makes a second
            // call return at once while a report is being built. Errors are logged and shown in a
            // message box rather than thrown.
            try
            {
                if (inReport) return;

                inReport = true;

                MailItem oMsg = CreateReportAProblemMail(DateTime.MinValue);

                string logFolder = TSLogger.Logger.GetFullPath();
                logFolder = Path.GetDirectoryName(logFolder);

                string logFolderAddin = Path.Combine(logFolder, "AddIn");

                List<string> zippedFolders = new List<string>();
                AddPathsToList(OutlookProvider.Application.momLogLocation + OutlookProvider.Application.momLogFileName, logFolder, logFolderAddin, LogFilesToSend, zippedFolders);

                ReportAProblemAddAllAttachments(zippedFolders, oMsg, false);
            }
            catch (Exception ex)
            {
                TSLogger.LogError("OutShare.Common.AboutForm::ReportAProblem", ex);
                MessageBox.Show("Failed to send error report. \r\nPlease try again later or  contact your system administrator");
            }
            inReport = false;
        }

        /// <summary>
        /// Attaches each non-empty path by value at position i+1. The first failure stops the loop
        /// and attaches the logger's current .log or .err file as a fallback. Then the mail is
        /// shown non-modally, its COM object is released, and every listed zip is deleted from
        /// disk. A delete error silently stops the remaining deletions.
        /// </summary>
        private static void ReportAProblemAddAllAttachments(List<string> zippedFolders, MailItem sendMail, bool attachFullLog)
        {
            object displayType = Microsoft.Office.Interop.Outlook.OlAttachmentType.olByValue;

            string failedFile = "";
            try
            {
                for (int i = 0; i < zippedFolders.Count; i++)
                {
                    failedFile = zippedFolders[i];
                    if (!String.IsNullOrEmpty(failedFile))
                        sendMail.Attachments.Add(failedFile, displayType, (i + 1));
                }
            }
            catch (Exception ex)
            {
                TSLogger.LogError("OutShare.Common.AboutForm::ReportAProblemAddAllAttachments. zippedFolder=" + failedFile, ex);
                try
                {
                    sendMail.Attachments.Add((attachFullLog)?TSLogger.Logger.GetFullPath_Log():TSLogger.Logger.GetFullPath_Err(), displayType, 1);
                }
                catch (Exception ex2)
                {
                    TSLogger.LogError("Failed to attach a logfile to the mail.", ex2);
                }
            }

            sendMail.Display(false);

            Dispose(sendMail);
            sendMail = null;

            //remove zipped archives
            try
            {
                for (int i = 0; i < zippedFolders.Count; i++)
                {
                    if (!String.IsNullOrEmpty(zippedFolders[i]))
                    {
                        FileInfo fInfo = new FileInfo(zippedFolders[i]);
                        fInfo.Delete();
                        fInfo = null;
                    }
                }

                zippedFolders.Clear();
                zippedFolders = null;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Walks the main and AddIn .err files newest first and in step, up to min(count, limit)
        /// per folder, then finishes whichever folder has more left. Example with limit 7, 3 main
        /// files and 10 AddIn files: min1=3, min2=7, so three pairs are zipped and then AddIn files
        /// 3 through 6. Without an AddIn folder min2 equals the limit and only the main loop does
        /// any work.
        /// </summary>
        private static void AddPathsToList(string momFileFullPath, string logFolder, string addInLogFolder, int localLogFilesToSend, List<string> zippedFolders)
        {

            DirectoryInfo dirInfoAddin = null;
            FileInfo[] fileInfoAddin = null;

            try
            {
                if (File.Exists(momFileFullPath))
                {
                    AddPathToList(momFileFullPath, logFolder, zippedFolders);
                }
                else
                {
                    TSLogger.LogData("OutShare.Common.AboutForm::AddPathsToList", @"File " + momFileFullPath + " not exists and will not be attached.");
                }

                TSLogger.Logger.Flush();

                DirectoryInfo dirInfo = new DirectoryInfo(logFolder);
                FileInfo[] fileInfo = dirInfo.GetFiles("*.err", SearchOption.TopDirectoryOnly);
                try
                {
                    dirInfoAddin = new DirectoryInfo(addInLogFolder);
                    fileInfoAddin = dirInfoAddin.GetFiles("*.err", SearchOption.TopDirectoryOnly);
                }
                catch
                {
                }

                Array.Sort<FileInfo>(fileInfo, CompareByDateModified);
                if(fileInfoAddin != null)
                    Array.Sort<FileInfo>(fileInfoAddin, CompareByDateModified);

                int limit = localLogFilesToSend;
                int min1 = Math.Min(fileInfo.Length, limit);
                int min2 = limit;
                if(fileInfoAddin != null)
                {
                    min2 = Math.Min(fileInfoAddin.Length, limit);
                }
                int minimalCount = Math.Min(min1, min2);

                // Compared against the running total of original file sizes. The check comes after
                // each file is added, so the file that crosses the cap is still included before
                // the method returns.
                long maxSize = LogsReportMaxSize * 1024;
                long size = 0;

                for (int i = 0; i < minimalCount; i++)
                {
                    try
                    {
                        size += fileInfo[i].Length;

                        string zippedFileName = ZipFile(fileInfo[i].FullName, logFolder);
                        if (!String.IsNullOrEmpty(zippedFileName))
                            zippedFolders.Add(zippedFileName);

                        if(fileInfoAddin != null)
                        {
                            size += fileInfoAddin[i].Length;
                            
                            string zippedFileNameAddin = CreateZippedFileNameForAddinDir(fileInfoAddin[i].FullName);
                            string zippedFileNameAddinResult = ZipFile(fileInfoAddin[i].FullName, zippedFileNameAddin, logFolder);
                            if (!String.IsNullOrEmpty(zippedFileNameAddinResult))
                                zippedFolders.Add(zippedFileNameAddinResult);
                        }
                    }
                    catch
                    {
                    }
                    if (size > maxSize)
                        return;
                }

                // The tail loops below have no try of their own. An exception there ends
                // collection through the outer catch, keeping the zips gathered so far.
                if (min1 == min2) return;
                if(min1 < min2 && fileInfoAddin != null)
                {
                    for (int i = minimalCount; i < min2; i++)
                    {
                        size += fileInfoAddin[i].Length;
                        string zippedFileNameAddin = CreateZippedFileNameForAddinDir(fileInfoAddin[i].FullName);
                        string zippedFileNameAddinResult = ZipFile(fileInfoAddin[i].FullName, zippedFileNameAddin, logFolder);
                        if (!String.IsNullOrEmpty(zippedFileNameAddinResult))
                            zippedFolders.Add(zippedFileNameAddinResult);

                        if (size > maxSize)
                            return;
                    }
                    return;
                }

                for(int i=minimalCount;i<min1;i++)
                {
                    size += fileInfo[i].Length;
                    string zippedFileName = ZipFile(fileInfo[i].FullName, logFolder);
                    if (!String.IsNullOrEmpty(zippedFileName))
                        zippedFolders.Add(zippedFileName);

                    if (size > maxSize)
                        return;
                }

            }
            catch
            {
            }
        }

        #region AddPathsToList helpers

        /// <summary>
        /// Only files that yield a non-empty zip name count toward localLogFilesToSend. Unusable
        /// files are skipped without using up the limit. The ZipFile overloads catch their own
        /// errors, so the empty name is the only signal this loop acts on.
        /// </summary>
        private static void AddPathsToList(string logFolder, int localLogFilesToSend, List<string> zippedFolders)
        {
            try
            {
                DirectoryInfo dirInfo = new DirectoryInfo(logFolder);
                FileInfo[] fileInfo = dirInfo.GetFiles("*.err", SearchOption.TopDirectoryOnly);

                Array.Sort<FileInfo>(fileInfo, CompareByDateModified);

                int index = 0;
                while (localLogFilesToSend > 0 && index < fileInfo.Length)
                {
                    try
                    {
                        string zippedFileName = ZipFile(fileInfo[index].FullName, logFolder);
                        if (String.IsNullOrEmpty(zippedFileName))
                        {
                            index++;
                            continue;
                        }
                        zippedFolders.Add(zippedFileName);
                        index++;
                        localLogFilesToSend--;
                    }
                    catch
                    {
                    }
                }

            }
            catch
            {
            }
        }

        /// <summary>
        /// Zips one file into the folder that holds it and adds the zip path, unless the returned
        /// name is empty. Errors are swallowed.
        /// </summary>
        private static void AddPathToList(string fileFullPath, string logFolder, List<string> zippedFolders)
        {
            try
            {
                string zippedFile = ZipFile(fileFullPath, logFolder);
                if (String.IsNullOrEmpty(zippedFile))
                    return;

                zippedFolders.Add(zippedFile);
            }
            catch
            {

            }
        }
        #endregion

        /// <summary>
        /// Replaces the extension with "A.zip" in the same folder. For example, "x\AddIn\a.err"
        /// becomes "x\AddIn\aA.zip", so AddIn zips do not share a name with main-folder zips. A
        /// name without a dot makes Substring throw, and null is returned; callers skip null
        /// through IsNullOrEmpty.
        /// </summary>
        private static string CreateZippedFileNameForAddinDir(string filePath)
        {
            string rr = null;

            try
            {
                string zipFileName = filePath.Substring(filePath.LastIndexOf('\\') + 1);
                zipFileName = zipFileName.Substring(0, zipFileName.LastIndexOf('.')) + "A.zip";
                string zippedFilePath = (filePath.Substring(0, filePath.LastIndexOf('\\') + 1) + zipFileName);
                rr = zippedFilePath;
            }
            catch (Exception ex)
            {
                TSLogger.LogError("OutShare.Common.AboutForm::CreateZippedFileName", ex);
            }

            return rr;
        }

        /// <summary>
        /// Keeps the dot and swaps the extension, so "dir\a.err" becomes "dir\a.zip" next to the
        /// source. With no dot, LastIndexOf gives -1 and the +1 makes it 0, so "dir\abc" becomes
        /// "dir\zip". If name derivation throws, an empty name is passed on.
        /// </summary>
        private static string ZipFile(string filePath, string directoryPathToCompressFile)
        {
            string zippedFileName = "";
            try
            {
                string zipFileName = filePath.Substring(filePath.LastIndexOf('\\') + 1);
                zipFileName = zipFileName.Substring(0, zipFileName.LastIndexOf('.') + 1) + "zip";
                string zippedFilePath = (filePath.Substring(0, filePath.LastIndexOf('\\') + 1) + zipFileName);
                zippedFileName = zippedFilePath;
            }
            catch (Exception ex)
            {
                TSLogger.LogError("OutShare.Common.AboutForm::ZipFile(string, string)", ex);
            }
            return ZipFile(filePath, zippedFileName, directoryPathToCompressFile);
        }

        /// <summary>
        /// Returns the target path once the attempt is over. The path comes back whether or not
        /// Archivator.ZipFile threw, and a failure is only logged.
        /// </summary>
        private static string ZipFile(string filePath, string zippedFilePath, string directoryPathToCompressFile)
        {
            try
            {
                FileInfo fileToZip = new FileInfo(filePath);
                Archivator.ZipFile(fileToZip, zippedFilePath, true);
            }
            catch (Exception ex)
            {
                TSLogger.LogError("OutShare.Common.AboutForm::ZipFile(string, string, string)", ex);
            }

            return zippedFilePath;
        }

        /// <summary>
        /// Reads the DeviceGUID value under HKEY_LOCAL_MACHINE at devguidkey. The result is null
        /// when the key is absent, or when reading or casting the value throws, for example if the
        /// value is not a string.
        /// </summary>
        public static string DeviceGuid
        {
            get
            {
                RegistryKey hkcu = Registry.LocalMachine;
                string pathToKey = devguidkey;

                RegistryKey key = hkcu.OpenSubKey(pathToKey);
                if (key == null)
                    return null;
                try
                {
                    return (string) key.GetValue(KEY_NAME_DEV_GUID);
                }
                catch
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// A missing GUID is replaced with "Undefined" before the update page opens. Exceptions
        /// from OpenURL are not caught here.
        /// </summary>
        public static void CheckForUpdate()
        {
            string deviceGuid = DeviceGuid;
            if (String.IsNullOrEmpty(deviceGuid))
                deviceGuid = "Undefined";
            StaticFunctions.OpenURL(string.Format(updateAddress, deviceGuid, OutShareSettings.OutShareVersion));
        }

        /// <summary>
        /// Returns null when the storage has no account dataset. The dataset is also kept in
        /// lic_DataSetAcc.
        /// </summary>
        private static CAccLicense GetAccLicense()
        {
            LocalLicenseStorage.TargetPath = OutShareSettings.UserDir;
            lic_DataSetAcc = LocalLicenseStorage.GetLicense();
            if (lic_DataSetAcc == null)
                return null;
            return new CAccLicense(lic_DataSetAcc);
        }

        /// <summary>
        /// Only the web-access and synchronizer GUIDs load a fresh dataset. Any other GUID reuses
        /// whatever lic_DataSetSynch currently holds, which is null if no synchronizer license has
        /// been read yet.
        /// </summary>
        private static CAppLicense GetAppLicense(Guid appGuid)
        {
            LocalLicenseStorage.TargetPath = OutShareSettings.UserDir;
            if (appGuid.CompareTo(OutShareSettings.WebAccessGuid) == 0)
            {
                lic_DataSetWeb = LocalLicenseStorage.GetLicense(OutShareSettings.WebAccessGuid);
                return new CAppLicense(lic_DataSetWeb);
            }
            if (appGuid.CompareTo(OutShareSettings.SynchronizerGuid) == 0)
            {
                lic_DataSetSynch = (DataSet)LocalLicenseStorage.GetLicense(OutShareSettings.SynchronizerGuid);
                return new CAppLicense(lic_DataSetSynch);
            }
            return new CAppLicense(lic_DataSetSynch);
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Releases the designer container, if any, before the base Form cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the fixed layout. Several labels get "{0}"/"{1}" templates that Version and
        /// FillAboutForm later fill, and some texts and the picture come from the form's resources.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resourceManager = new System.ComponentModel.ComponentResourceManager(typeof(AboutForm));
            this.label1 = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.lbl_Version = new System.Windows.Forms.Label();
            this.lbl_ProductName = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.lbl_ExpirationDate = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.btn_Update = new System.Windows.Forms.Button();
            this.btn_Report = new System.Windows.Forms.Button();
            this.btn_Tech = new System.Windows.Forms.Button();
            this.label8 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lbl_SynchLicenses = new System.Windows.Forms.Label();
            this.lbl_WebLicences = new System.Windows.Forms.Label();
            this.btn_Activate = new System.Windows.Forms.Button();
            this.btn_BuyOnline = new System.Windows.Forms.Button();
            this.linkLabel2 = new System.Windows.Forms.LinkLabel();
            this.linkLabel3 = new System.Windows.Forms.LinkLabel();
            this.label13 = new System.Windows.Forms.Label();
            this.btn_OK = new System.Windows.Forms.Button();
            this.btn_Help = new System.Windows.Forms.Button();
            this.lbl_accLicenses = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.label1.Location = new System.Drawing.Point(107, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(88, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "braveBex OutShare";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resourceManager.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(6, 8);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(94, 308);
            this.pictureBox1.TabIndex = 1;
            this.pictureBox1.TabStop = false;
            // 
            // lbl_Version
            // 
            this.lbl_Version.AutoSize = true;
            this.lbl_Version.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.lbl_Version.Location = new System.Drawing.Point(107, 28);
            this.lbl_Version.Name = "lbl_Version";
            this.lbl_Version.Size = new System.Drawing.Size(68, 13);
            this.lbl_Version.TabIndex = 2;
            this.lbl_Version.Text = "Version    {0}";
            // 
            // lbl_ProductName
            // 
            this.lbl_ProductName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.lbl_ProductName.Location = new System.Drawing.Point(107, 47);
            this.lbl_ProductName.Name = "lbl_ProductName";
            this.lbl_ProductName.Size = new System.Drawing.Size(447, 44);
            this.lbl_ProductName.TabIndex = 3;
            this.lbl_ProductName.Text = resourceManager.GetString("lbl_ProductName.Text");
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.label4.Location = new System.Drawing.Point(107, 95);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(302, 13);
            this.label4.TabIndex = 4;
            this.label4.Text = "Copyright © 1995-2008 braveBex Corporation. All rights reserved.";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.label5.Location = new System.Drawing.Point(107, 113);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(104, 13);
            this.label5.TabIndex = 5;
            this.label5.Text = "Product Trial version";
            // 
            // lbl_ExpirationDate
            // 
            this.lbl_ExpirationDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.lbl_ExpirationDate.Location = new System.Drawing.Point(107, 131);
            this.lbl_ExpirationDate.Name = "lbl_ExpirationDate";
            this.lbl_ExpirationDate.Size = new System.Drawing.Size(456, 30);
            this.lbl_ExpirationDate.TabIndex = 6;
            this.lbl_ExpirationDate.Text = "This Trial Version provides limited functionality during the trial period. Trial period will expire on {0} (in {1} days).";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.label7.Location = new System.Drawing.Point(107, 166);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(89, 13);
            this.label7.TabIndex = 7;
            this.label7.Text = "Product website :";
            // 
            // linkLabel1
            // 
            this.linkLabel1.AutoSize = true;
            this.linkLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.linkLabel1.Location = new System.Drawing.Point(202, 166);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new System.Drawing.Size(134, 13);
            this.linkLabel1.TabIndex = 8;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "http://www.outshare.example/";
            this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // btn_Update
            // 
            this.btn_Update.Location = new System.Drawing.Point(107, 181);
            this.btn_Update.Name = "btn_Update";
            this.btn_Update.Size = new System.Drawing.Size(111, 23);
            this.btn_Update.TabIndex = 9;
            this.btn_Update.Text = "Check for &Update";
            this.btn_Update.UseVisualStyleBackColor = true;
            this.btn_Update.Click += new System.EventHandler(this.btn_Update_Click);
            // 
            // btn_Report
            // 
            this.btn_Report.Location = new System.Drawing.Point(275, 181);
            this.btn_Report.Name = "btn_Report";
            this.btn_Report.Size = new System.Drawing.Size(111, 23);
            this.btn_Report.TabIndex = 10;
            this.btn_Report.Text = "&Report a Problem...";
            this.btn_Report.UseVisualStyleBackColor = true;
            this.btn_Report.Click += new System.EventHandler(this.btn_Report_Click);
            // 
            // btn_Tech
            // 
            this.btn_Tech.Location = new System.Drawing.Point(443, 181);
            this.btn_Tech.Name = "btn_Tech";
            this.btn_Tech.Size = new System.Drawing.Size(111, 23);
            this.btn_Tech.TabIndex = 11;
            this.btn_Tech.Text = "&Tech Support";
            this.btn_Tech.UseVisualStyleBackColor = true;
            this.btn_Tech.Click += new System.EventHandler(this.btn_Tech_Click);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.label8.Location = new System.Drawing.Point(107, 206);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(133, 13);
            this.label8.TabIndex = 12;
            this.label8.Text = "This product is licensed to:";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.lbl_accLicenses);
            this.panel1.Controls.Add(this.lbl_SynchLicenses);
            this.panel1.Controls.Add(this.lbl_WebLicences);
            this.panel1.Controls.Add(this.btn_Activate);
            this.panel1.Controls.Add(this.btn_BuyOnline);
            this.panel1.Location = new System.Drawing.Point(107, 226);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(451, 73);
            this.panel1.TabIndex = 13;
            // 
            // lbl_SynchLicenses
            // 
            this.lbl_SynchLicenses.AutoSize = true;
            this.lbl_SynchLicenses.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.lbl_SynchLicenses.Location = new System.Drawing.Point(4, 28);
            this.lbl_SynchLicenses.Name = "lbl_SynchLicenses";
            this.lbl_SynchLicenses.Size = new System.Drawing.Size(212, 13);
            this.lbl_SynchLicenses.TabIndex = 19;
            this.lbl_SynchLicenses.Text = "OutShare Synchronizer device licenses: {0}";
            // 
            // lbl_WebLicences
            // 
            this.lbl_WebLicences.AutoSize = true;
            this.lbl_WebLicences.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.lbl_WebLicences.Location = new System.Drawing.Point(4, 48);
            this.lbl_WebLicences.Name = "lbl_WebLicences";
            this.lbl_WebLicences.Size = new System.Drawing.Size(165, 13);
            this.lbl_WebLicences.TabIndex = 18;
            this.lbl_WebLicences.Text = "Web Access Engine licenses: {0}";
            // 
            // btn_Activate
            // 
            this.btn_Activate.Location = new System.Drawing.Point(336, 38);
            this.btn_Activate.Name = "btn_Activate";
            this.btn_Activate.Size = new System.Drawing.Size(111, 23);
            this.btn_Activate.TabIndex = 13;
            this.btn_Activate.Text = "&Activate...";
            this.btn_Activate.UseVisualStyleBackColor = true;
            this.btn_Activate.Click += new System.EventHandler(this.btn_Activate_Click);
            // 
            // btn_BuyOnline
            // 
            this.btn_BuyOnline.Location = new System.Drawing.Point(336, 9);
            this.btn_BuyOnline.Name = "btn_BuyOnline";
            this.btn_BuyOnline.Size = new System.Drawing.Size(111, 23);
            this.btn_BuyOnline.TabIndex = 12;
            this.btn_BuyOnline.Text = "&Buy Online";
            this.btn_BuyOnline.UseVisualStyleBackColor = true;
            this.btn_BuyOnline.Click += new System.EventHandler(this.btn_BuyOnline_Click);
            // 
            // linkLabel2
            // 
            this.linkLabel2.AutoSize = true;
            this.linkLabel2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.linkLabel2.Location = new System.Drawing.Point(107, 301);
            this.linkLabel2.Name = "linkLabel2";
            this.linkLabel2.Size = new System.Drawing.Size(189, 13);
            this.linkLabel2.TabIndex = 14;
            this.linkLabel2.TabStop = true;
            this.linkLabel2.Text = "View the End-User License Agreement";
            this.linkLabel2.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel2_LinkClicked);
            // 
            // linkLabel3
            // 
            this.linkLabel3.AutoSize = true;
            this.linkLabel3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.linkLabel3.Location = new System.Drawing.Point(439, 301);
            this.linkLabel3.Name = "linkLabel3";
            this.linkLabel3.Size = new System.Drawing.Size(119, 13);
            this.linkLabel3.TabIndex = 15;
            this.linkLabel3.TabStop = true;
            this.linkLabel3.Text = "Show Welcome Screen";
            this.linkLabel3.Visible = false;
            this.linkLabel3.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel3_LinkClicked);
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.label13.Location = new System.Drawing.Point(3, 329);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(419, 65);
            this.label13.TabIndex = 16;
            this.label13.Text = resourceManager.GetString("label13.Text");
            // 
            // btn_OK
            // 
            this.btn_OK.Location = new System.Drawing.Point(443, 332);
            this.btn_OK.Name = "btn_OK";
            this.btn_OK.Size = new System.Drawing.Size(111, 23);
            this.btn_OK.TabIndex = 17;
            this.btn_OK.Text = "OK";
            this.btn_OK.UseVisualStyleBackColor = true;
            this.btn_OK.Click += new System.EventHandler(this.btn_OK_Click_1);
            // 
            // btn_Help
            // 
            this.btn_Help.Location = new System.Drawing.Point(443, 361);
            this.btn_Help.Name = "btn_Help";
            this.btn_Help.Size = new System.Drawing.Size(111, 23);
            this.btn_Help.TabIndex = 18;
            this.btn_Help.Text = "&Help";
            this.btn_Help.UseVisualStyleBackColor = true;
            this.btn_Help.Click += new System.EventHandler(this.btn_Help_Click);
            // 
            // lbl_accLicenses
            // 
            this.lbl_accLicenses.AutoSize = true;
            this.lbl_accLicenses.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.lbl_accLicenses.Location = new System.Drawing.Point(4, 8);
            this.lbl_accLicenses.Name = "lbl_accLicenses";
            this.lbl_accLicenses.Size = new System.Drawing.Size(90, 13);
            this.lbl_accLicenses.TabIndex = 20;
            this.lbl_accLicenses.Text = "User licenses: {0}";
            // 
            // AboutForm
            // 
            this.AcceptButton = this.btn_OK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(570, 398);
            this.Controls.Add(this.btn_Help);
            this.Controls.Add(this.btn_OK);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.linkLabel3);
            this.Controls.Add(this.linkLabel2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.btn_Tech);
            this.Controls.Add(this.btn_Report);
            this.Controls.Add(this.btn_Update);
            this.Controls.Add(this.linkLabel1);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.lbl_ExpirationDate);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.lbl_ProductName);
            this.Controls.Add(this.lbl_Version);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resourceManager.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AboutForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "About OutShare";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.AboutForm_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        #region Form functions

        /// <summary>
        /// Setting MinimumSize and MaximumSize to the designed size stops resizing. FillAboutForm
        /// has to come after InitializeComponent because it formats the label templates created
        /// there.
        /// </summary>
        public AboutForm()
        {
            this.InitializeComponent();
            this.MinimumSize = this.Size;
            this.MaximumSize = this.Size;

            FillAboutForm();
        }

        /// <summary>
        /// Each license is read in its own try, so one failure shows a message box and leaves only
        /// that license null. For non-trial licenses the heading and expiration text come from
        /// resources, and the text is then formatted again when not expired. An expired license
        /// shows the expired message and keeps label5 visible. The outer catch swallows any other
        /// error.
        /// </summary>
        public void FillAboutForm()
        {
            try
            {
                Version = OutShareSettings.OutShareVersion;

                CAccLicense licAcc=null;
                CAppLicense licApp=null;
                CAppLicense licWeb=null;


                try
                {
                    licAcc = GetAccLicense();
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Error occurred. Please reconnect and try again.");
                    TSLogger.LogError("AboutForm.FillAboutForm", ex);
                }

                try
                {
                    licApp = GetAppLicense(OutShareSettings.SynchronizerGuid);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Error occurred. Please reconnect and try again.");
                    TSLogger.LogError("AboutForm.FillAboutForm", ex);
                }
                try
                {
                    licWeb = GetAppLicense(OutShareSettings.WebAccessGuid);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Error occurred. Please reconnect and try again.");
                    TSLogger.LogError("AboutForm.FillAboutForm", ex);
                }

                if (licApp == null)
                {
                    lbl_ExpirationDate.Visible = false;
                }
                else
                {
                    // Whole days left to expiration, truncated toward zero, as in Activated.
                    TimeSpan days = licApp.ActivationInfo.ExpirationTime - DateTime.Now;
                    if (licApp.ModeType != CAppLicense.LicenseModeTypeEnum.Trial)
                    {
                        label5.Text = resources.REGISTERED_VERSION;
                        lbl_ExpirationDate.Text = string.Format(resources.REGISTERED_FORNDAYS,
                            licApp.ActivationInfo.ExpirationTime.ToShortDateString(), Convert.ToString(days.Days));
                    }
                    if (!licApp.ActivationInfo.HasExpired)
                    {
                        lbl_ExpirationDate.Text = string.Format(lbl_ExpirationDate.Text,
                                licApp.ActivationInfo.ExpirationTime.ToShortDateString(),
                                Convert.ToString(days.Days));
                        label5.Visible = false;
                    }
                    else
                    {
                        lbl_ExpirationDate.Text = resources.LICENSE_EXPIRED;
                    }
                }
                if (licWeb == null)
                {
                    lbl_WebLicences.Text = string.Format(lbl_WebLicences.Text, "0");
                }
                else
                {
                    try
                    {
                        // Appends the expiration suffix before the count is filled in, so the
                        // "{0}" of the template is still there for the next Format.
                        lbl_WebLicences.Text += string.Format(resources.EXPIRE_ON,
                            licWeb.ActivationInfo.ExpirationTime.ToShortDateString());
                    }
                    catch
                    {
                    }
                    
                    // A negative count is shown as "Unlimited". Zero and positive counts are shown
                    // as numbers.
                    if (licWeb.LicenseCount >= 0)
                        lbl_WebLicences.Text = string.Format(lbl_WebLicences.Text, licWeb.LicenseCount);
                    else
                        lbl_WebLicences.Text = string.Format(lbl_WebLicences.Text, "Unlimited");
                }

                if (licApp == null)
                {
                    lbl_SynchLicenses.Text = string.Format(lbl_SynchLicenses.Text, "0");
                }
                else
                    if (licApp.LicenseCount >= 0)
                        lbl_SynchLicenses.Text = string.Format(lbl_SynchLicenses.Text, licApp.LicenseCount);
                    else
                        lbl_SynchLicenses.Text = string.Format(lbl_SynchLicenses.Text, "Unlimited");

                if (licAcc == null)
                {
                    lbl_accLicenses.Text = string.Format(lbl_accLicenses.Text, "0");
                }
                else
                    if (licAcc.LicenseCount >= 0)
                        lbl_accLicenses.Text = string.Format(lbl_accLicenses.Text, licAcc.LicenseCount);
                    else
                        lbl_accLicenses.Text = string.Format(lbl_accLicenses.Text, "Unlimited");

            }
            catch
            {
            }
        }

        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Uses the label's own text as the URL, so the text must stay a valid address.
            string url = linkLabel1.Text;
            StaticFunctions.OpenURL(url);
        }

        private void linkLabel2_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OutShareHelp.ShowHelp(this, "eula.htm");
        }

        private void linkLabel3_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
        }

        /// <summary>
        /// The progress bar is hidden after ReportAProblem returns. This always happens, because
        /// that overload catches its own exceptions.
        /// </summary>
        private void btn_Report_Click(object sender, EventArgs e)
        {
            Progress.ShowProgressBar("LogCompress", "Compressing log files...", false, this);
            ReportAProblem();
            Progress.HideProgressBar("LogCompress", this);

        }

        private void btn_OK_Click(object sender, EventArgs e)
        {
            Close();
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Calls ReleaseComObject until the reference count reaches zero, which fully releases the
        /// runtime wrapper. Any other managed reference to the same COM object then becomes
        /// unusable. A non-COM object leaves res at 0, so the loop runs once. Assigning null only
        /// clears the local parameter.
        /// </summary>
        private static void Dispose(object o)
        {
            int res = 0;
            if (o == null) return;
            try
            {
                do
                {
                    if (Marshal.IsComObject(o))
                        res = Marshal.ReleaseComObject(o);
                } while (res > 0);
            }
            catch
            {
            }
            o = null;
        }

        private void btn_OK_Click_1(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Passes Owner when there is one, so the activation dialog has a parent window. The labels
        /// are refreshed after activation and before the dialog closes.
        /// </summary>
        private void btn_Activate_Click(object sender, EventArgs e)
        {
            if (Owner != null)
            {
                RemoteActivateForm.Activate_Osh(Owner);
            }
            else
            {
                RemoteActivateForm.Activate_Osh();
            }
            FillAboutForm();
            Close();
        }

        private void btn_Help_Click(object sender, EventArgs e)
        {
            OutShareHelp.ShowHelp(this);
        }

        /// <summary>
        /// Single quotes in the login are doubled before it goes into the SQL text, and a null
        /// login becomes an empty string. Convert.ToString turns a null or DBNull result into an
        /// empty string. Null is returned only when an exception is logged.
        /// </summary>
        public string GetFullLoginName(string login)
        {
            DBConnection conn;
            try
            {
                conn = DBConnection.GetConnection(TSSettingsEx.AdminConnectionSettings);
                DBCommand comm = conn.CreateDBCommand("SELECT DomainName FROM tsUsers WHERE Login = '" + (login ?? "").Replace("'", "''") + "'");
                return Convert.ToString(comm.ExecuteScalar());
            }
            catch (Exception ex)
            {
                TSLogger.LogError("OutShare.Common.AboutForm::GetFullLoginName", ex);
                return null;
            }
        }

        #endregion

        private void btn_Tech_Click(object sender, EventArgs e)
        {
            // Opens the support page in the default browser. Unlike BuyOnline, this handler does
            // not catch errors.
            StaticFunctions.OpenURL(techSupport);
        }

        private void btn_Update_Click(object sender, EventArgs e)
        {
            CheckForUpdate();
        }

        private void btn_BuyOnline_Click(object sender, EventArgs e)
        {
            BuyOnline();
        }

        private void AboutForm_KeyDown(object sender, KeyEventArgs e)
        {
        }

    }
}
