/*
 * Runs as an installer step after installation: it sets up logging in a common application-data
 * folder, then merges the remoting configuration from the client SDK's install directory into the
 * copy beside this assembly. Next it copies the settings file from the parent directory and blanks
 * its DbProvider value. Start does this work and is called from OnAfterInstall. Uninstall removes
 * the assembly's whole directory.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration.Install;
using System.IO;
using System.Xml;
// The remoting configuration model is 023's (Load/Save by path, SetChannel).
using RemotingConfiguration = TeamServer.Client.Core;

namespace TeamServer.Client.InstallationConfiger
{
    [RunInstaller(true)]
    public class InstallConfiger : Installer
    {
        /// <summary>
        /// Designer container, created in InitializeComponent and released by Dispose.
        /// </summary>
        private IContainer components = null;
        /// <summary>
        /// The same file name is looked up both next to this assembly and in the SDK directory.
        /// </summary>
        static string remotingFileName = "Remote.config";
        /// <summary>
        /// Read from the parent of this assembly's directory and written next to the assembly.
        /// </summary>
        static string settingsFileName = "Settings.config";

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion
        public InstallConfiger()
        {
            InitializeComponent();
        }

        internal static void Start()
        {
            try
            {
                // Any exception from logger setup is discarded, so configuration continues even if
                // no logger could be created.
                try
                {
                    string appData = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                    appData = Path.Combine(appData, @"braveBex\OutShare");

                    TeamServer.Logger.LoggerSettingsClass.ReadSettings();
                    TeamServer.Logger.TSLogger.Logger = new TeamServer.Logger.TSLogger(appData);

                    if (TeamServer.Logger.LoggerSettingsClass.LoggerSettings.Details != TeamServer.Logger.LogDetailsEnum.Off)
                    {
                        TeamServer.Logger.TSLogger.Logger.Log("----------------------------------------------------------------");
                        TeamServer.Logger.TSLogger.Logger.Log("TeamServer.Client.InstallationConfiger::InstallConfiger::Start: " + System.DateTime.Now.ToString());
                        TeamServer.Logger.TSLogger.Logger.Log("----------------------------------------------------------------");
                    }
                }
                catch
                {

                }

                // The installer's copy of the configuration lives in the folder of the running
                // assembly, not in the current working directory.
                string msiDir = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
                string msiRemFile = Path.Combine(msiDir, remotingFileName);

                if (!File.Exists(msiRemFile))
                {
                    throw new FileNotFoundException("Remoting configuration file does not exists.");
                }

                // A missing value yields the "" default, and Convert.ToString turns a null result
                // into "", so the path then reduces to the bare file name, resolved against the
                // current directory.
                string pathToSDKDir = Convert.ToString(Microsoft.Win32.Registry.GetValue(@"HKEY_LOCAL_MACHINE\Software\braveBex\braveBex Exchange Server\ClientSDK", "SDKInstallDir", ""));
                string sdkRemFile = Path.Combine(pathToSDKDir, remotingFileName);

                if (!File.Exists(sdkRemFile))
                {
                    throw new FileNotFoundException("Remoting configuration file does not exists.");
                }

                RemotingConfiguration.Configuration sdkConfig = RemotingConfiguration.Configuration.Load(sdkRemFile);
                RemotingConfiguration.Configuration msiConfig = RemotingConfiguration.Configuration.Load(msiRemFile);

                // Every channel defined by the SDK configuration is passed to SetChannel on the
                // installer's copy, in the order the SDK lists them.
                foreach (RemotingConfiguration.Configuration.Channel eChannel in sdkConfig.Channels)
                {
                    msiConfig.SetChannel(eChannel);
                }

                // The SDK's server address replaces the installer's one outright; nothing else
                // from the SDK file is copied.
                msiConfig.ServerAddress = sdkConfig.ServerAddress;

                msiConfig.Save(msiRemFile);

                // Copy Settings.config from the parent directory to the current directory
                // and clear DbProvider in it

                string msiSetFile = Path.Combine(msiDir, settingsFileName);

                // The overwrite flag replaces any Settings.config already beside the assembly.
                File.Copy(Path.Combine(Directory.GetParent(msiDir).FullName, settingsFileName), msiSetFile, true);
                SetSettingsValue(msiSetFile, "DbProvider", "");

            }
            catch (Exception ex)
            {
                // Logs the failure, then rethrows it so the install step that called Start fails
                // too.
                TeamServer.Logger.TSLogger.LogError("TeamServer.Client.InstallationConfiger::InstallConfiger::Start: ", ex);
                throw ex;
            }

            try
            {
                // Any exception here is discarded, so a completed configuration is not reported as
                // failed just because logging is unavailable.
                if (TeamServer.Logger.LoggerSettingsClass.LoggerSettings.Details != TeamServer.Logger.LogDetailsEnum.Off)
                {
                    TeamServer.Logger.TSLogger.Logger.Log("----------------------------------------------------------------");
                    TeamServer.Logger.TSLogger.Logger.Log("TeamServer.Client.InstallationConfiger::InstallConfiger::Ended: " + System.DateTime.Now.ToString());
                    TeamServer.Logger.TSLogger.Logger.Log("----------------------------------------------------------------");
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Sets the value attribute of the first element named key anywhere under the root, in
        /// document order, creating the element or the attribute if it is missing. For example,
        /// &lt;DbProvider value="X"/&gt; becomes value="". If no such element exists, an empty
        /// &lt;DbProvider value=""/&gt; is appended as the root's last child.
        /// </summary>
        private static void SetSettingsValue(string filePath, string key, string value)
        {
            if (File.Exists(filePath) == false)
            {
                throw new Exception("Settings.config file does not exist. (" + filePath + ")");
            }

            XmlDocument doc = new XmlDocument();
            // With no resolver, external resources referenced by the file are not fetched while
            // loading.
            doc.XmlResolver = null;
            doc.Load(filePath);
            XmlNode root = doc.DocumentElement;

            // key is placed directly into an XPath expression, so it must be a valid element name.
            XmlNode node = root.SelectSingleNode("descendant::" + key);

            if (node == null)
            {
                XmlElement newElement = doc.CreateElement(key);
                XmlAttribute valueAttr = doc.CreateAttribute("value");
                valueAttr.Value = value;
                newElement.Attributes.Append(valueAttr);

                root.AppendChild(newElement);
            }
            else
            {
                XmlAttribute valueAttr = node.Attributes["value"];
                if (valueAttr == null)
                {
                    valueAttr = doc.CreateAttribute("value");
                    node.Attributes.Append(valueAttr);
                }

                node.Attributes["value"].Value = value;
            }

            doc.Save(filePath);
        }

        protected override void OnAfterInstall(System.Collections.IDictionary savedState)
        {
            base.OnAfterInstall(savedState);
            // Runs after the base install; an exception from Start propagates out of the install
            // step.
            Start();
        }

        public override void Uninstall(System.Collections.IDictionary savedState)
        {
            base.Uninstall(savedState);
            try
            {
                // Recursively deletes the assembly's own directory, including the configuration
                // files written by Start; any failure is ignored.
                Directory.Delete(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location), true);
            }
            catch
            {
            }
        }
    }
}
