/*
 * Saves each chosen folder's synchronization and sharing settings on a background thread, as the
 * wizard's last step, while the page shows progress. BeforeActivate stores the wizard settings,
 * maps the chosen data mode onto SynchronizationManager, sizes the progress bar to the folder
 * count and starts SavingThread. SavingThread saves the folders one at a time through SaveFolder
 * and retries after a connection failure. The FolderSaveStarted and FolderSaveFinished callbacks
 * marshal themselves onto the UI thread to update the labels and the bar. The shared foldersCount
 * counts down with each finish callback, and the call made after the loop finds it at zero and
 * enables Close.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using TalleLix.Login;
using TeamServer.Logger;
using System.Threading;
using TalleLix.SDK;
using System.Runtime.Remoting.Messaging;
using TeamServer.Client.SDK;
using TeamServer.Client.OutlookItems;
using TeamServer.Interfaces;
using TalleLix.Common;
using TreeNodeTag = TalleLix.SDK.OlFolderTree.TreeNodeTag;

namespace WizardSynchAndSharing
{
    public class Page_Save : Wizard.WizardPage
    {
        /// <summary>
        /// Folders to save; when this is null at activation, the static folder tree's full folder
        /// list is used instead.
        /// </summary>
        private List<TreeNodeTag> folders;

        /// <summary>
        /// Reported through CanClosePage; stays CanNot until FolderSaveFinished sees the countdown
        /// at zero.
        /// </summary>
        private CanClosePage_States canClosePage = CanClosePage_States.CanNot;

        public delegate void doaction();
        /// <summary>
        /// Set only by the constructor that takes folders, so it stays null after the parameterless
        /// constructor.
        /// </summary>
        public doaction DoCreateForm;

        /// <summary>
        /// Created in BeforeActivate so the callbacks can pass themselves to Invoke when they are
        /// called off the UI thread.
        /// </summary>
        private EventHandler hFolderSaveStarted;
        private EventHandler hSaveFinished;

        /// <summary>
        /// Once this is set true after a failed reconnect while offline, every later folder in the
        /// loop is saved without sharing changes.
        /// </summary>
        bool SaveOnlySynchSettings = false;

        /// <summary>
        /// Countdown shared between the worker and UI threads; it starts at the folder count and
        /// only FolderSaveFinished changes it.
        /// </summary>
        int foldersCount;

        public Page_Save()
        {
            InitializeComponent();
        }
        public Page_Save(List<TreeNodeTag> folders)
        {
            InitializeComponent();
            this.folders = folders;
            DoCreateForm = new doaction(CreateNoConnectionForm);
        }

        protected override void BeforeActivate()
        {
            try
            {
                base.BeforeActivate();

                // The Next button becomes Close but stays disabled until the folders have been
                // processed.
                NextName("&Close");
                EnableNext(false);

                c_progressBar.Value = 0;
                c_progressBar.Minimum = 0;
                OutShareSettings.Save();
                switch (OutShareSettings.SynchronizeDataType)
                {
                    case OutShareSettings.SynchronizeData.SynchronizeAll:
                        SynchronizationManager.SynchronizationType = SynchronizationTypeEnum.SynchronizeAll;
                        break;
                    case OutShareSettings.SynchronizeData.SynchronizeFilteredData:
                        SynchronizationManager.SynchronizationType = SynchronizationTypeEnum.SynchronizeWithFilter;
                        break;
                    case OutShareSettings.SynchronizeData.MetadataSynchOnly:
                        SynchronizationManager.SynchronizationType = SynchronizationTypeEnum.SynchMetadataOnly;
                        break;
                }


                
                if (folders == null)
                    folders = StaticOlFolderTree.TreeView.Folders;

                foldersCount = folders.Count;                
                c_progressBar.Maximum = foldersCount;

                hFolderSaveStarted = new EventHandler(FolderSaveStarted);
                hSaveFinished = new EventHandler(FolderSaveFinished);
               
                // Saving runs off the UI thread, so BeforeActivate returns as soon as the thread
                // starts.
                Thread t = new Thread(new ParameterizedThreadStart(SavingThread));
                t.Start(CallContext.GetData("User"));
            }
            catch (Exception ex)
            {
                TSLogger.LogError("WizardSynchAndSharing::Page_Save::BeforeActivate", ex);
                MessageBox.Show(ex.Message);
            }
        }

        void SavingThread(object user)
        {
            // Attaches this worker thread to the session before any folder is saved.
            TSSession.CurrentSession.AttachThreadToSession();

            foreach (TreeNodeTag tag in folders)
            {
                try
                {
                    SaveFolder(tag, SaveOnlySynchSettings);
                }              
                catch (ConnectionException)
                {
                    // A connection failure first tries a reconnect and a full retry. If the
                    // reconnect fails, the no-connection form is shown and the folder is saved
                    // again, with sharing skipped unless the session is back online.
                    try
                    {
                    if (TSSession.CurrentSession != null)
                    {
                        if (TSSession.CurrentSession.Reconnect())
                        {
                            SaveFolder(tag, false);
                        }
                        else
                        {
                            NoConnection.createForm(null);

                            if (TSSession.CurrentSession.ConnectionState == TeamServer.Client.SDK.ConnectionStateEnum.Online)
                            {
                                SaveOnlySynchSettings = false;
                                SaveFolder(tag, SaveOnlySynchSettings);
                            }
                            else
                            {
                                SaveOnlySynchSettings = true;
                                SaveFolder(tag, SaveOnlySynchSettings);
                            }
                        }
                    }
                    }
                    catch (Exception ex)
                    {
                        TSLogger.LogError("WizardSynchAndSharing::Page_Save::SavingThread", ex);
                        MessageBox.Show(ex.Message);
                    }
                }
                catch (Exception ex)
                {
                    TSLogger.LogError("WizardSynchAndSharing::Page_Save::SavingThread", ex);
                    MessageBox.Show(ex.Message);
                }
            }

            // Final finish callback after the loop. With no folders the count starts at zero, and
            // this call alone finishes the page.
            Invoke(hSaveFinished);
        }
        void CreateNoConnectionForm()
        {
            NoConnection.createForm(ParentForm);
        }
        /// <summary>
        /// Announces the folder, saves it, and reports a finish even when Save throws, so the
        /// countdown and the bar advance for every attempt.
        /// </summary>
        void SaveFolder(TreeNodeTag tag, bool OnlySynchSettings)
        {
            FolderSaveStarted(tag.folderInfo, null);
            try
            {
                // Synchronization is requested only for a folder not yet synchronized that has it
                // enabled, and sharing likewise, but sharing never when OnlySynchSettings is true.
                // For example, alreadyShared false, SharingOn true and OnlySynchSettings true give
                // false for sharing.
                tag.folderInfo.Save(!tag.alreadySynchronized & tag.folderInfo.SynchronizationOn, (!tag.alreadyShared & tag.folderInfo.SharingOn) & !OnlySynchSettings);
            }
            finally
            {
                FolderSaveFinished(this, null);
            }
        }

        void FolderSaveFinished(object sender, EventArgs e)
        {
            // Re-posts itself through Invoke so all label, bar and counter updates happen on the
            // UI thread.
            if (this.InvokeRequired)
            {
                Invoke(hSaveFinished, sender, e);
                return;
            }
            // Checked before the decrement. With three folders, the three saves take the count
            // from 3 to 0 and the bar to 3, and the call after the loop then finishes the page.
            if (foldersCount == 0)
            {
                c_lblFolderName.Text = "";
                c_lblGeneral.Text = "Click \"&Close\" to exit the Wizard.";
                c_progressBar.Visible = false;
                canClosePage = CanClosePage_States.CanClose;
                EnableNext(true);
            }
            try
            {
                // On that last call the value would pass Maximum (4 over 3), and the resulting
                // exception is discarded.
                c_progressBar.Value += 1;
            }
            catch { }
            foldersCount--;
        }

        void FolderSaveStarted(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                Invoke(hFolderSaveStarted, sender, e);
                return;
            }
            // sender must be a TSFolder; SaveFolder passes the folder info here.
            c_lblFolderName.Text = "Initializing folder " + ((TSFolder)sender).Name + "...";
        }
        public override CanClosePage_States CanClosePage {
            get { return canClosePage; }
        }

        protected override void OnClose()
        {
            base.OnClose();
            // Releases the MAPI folders held by the static tree once the page closes.
            StaticOlFolderTree.ReleaseMapiFoldersInTree();
        }

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label c_lblGeneral;
        private System.Windows.Forms.ProgressBar c_progressBar;
        private System.Windows.Forms.Label c_lblFolderName;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: a status label, a folder name label and the progress bar.
        /// </summary>
        private void InitializeComponent()
        {
            this.c_lblGeneral = new System.Windows.Forms.Label();
            this.c_progressBar = new System.Windows.Forms.ProgressBar();
            this.c_lblFolderName = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // c_lblGeneral
            // 
            this.c_lblGeneral.Location = new System.Drawing.Point(16, 20);
            this.c_lblGeneral.Name = "c_lblGeneral";
            this.c_lblGeneral.Size = new System.Drawing.Size(273, 35);
            this.c_lblGeneral.TabIndex = 0;
            this.c_lblGeneral.Text = "Please wait while database is initializing...";
            // 
            // c_progressBar
            // 
            this.c_progressBar.Location = new System.Drawing.Point(19, 121);
            this.c_progressBar.Name = "c_progressBar";
            this.c_progressBar.Size = new System.Drawing.Size(350, 23);
            this.c_progressBar.TabIndex = 1;
            // 
            // c_lblFolderName
            // 
            this.c_lblFolderName.Location = new System.Drawing.Point(16, 97);
            this.c_lblFolderName.Name = "c_lblFolderName";
            this.c_lblFolderName.Size = new System.Drawing.Size(270, 21);
            this.c_lblFolderName.TabIndex = 2;
            this.c_lblFolderName.Text = "Initializing Folder....";
            // 
            // Page_Save
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.c_lblFolderName);
            this.Controls.Add(this.c_progressBar);
            this.Controls.Add(this.c_lblGeneral);
            this.Name = "Page_Save";
            this.ResumeLayout(false);
        }
    }
}
