using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using SynchronizerApp;
using TalleLix.Common;
using TalleLix.SDK;
using TeamServer.Client.OutlookItems;
using TeamServer.Client.OutlookItems.OlData;
using Xunit;
using static Shared.Tests.Forms;
using Outlook = OutlookProvider;

namespace Synchronizer.Tests
{
    /// <summary>Dialogs the Synchronizer shows for Outlook's events and the add-in's commands.</summary>
    public partial class SynchronizerTests
    {
        /// <summary>Closes the modal dialogs other than the Synchronization and Sharing one (and the
        /// progress windows) as they show, keeping their texts (a message box's text, else the dialog's title).</summary>
        static System.Windows.Forms.Timer Told(List<string> told)
        {
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 200, Enabled = true };
            FieldInfo text = typeof(MessageBox).GetNestedTypes(BindingFlags.NonPublic).Select(t => t.GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)).First(f => f != null);
            timer.Tick += (s, e) => Application.OpenForms.OfType<Form>().Where(f => f.Modal && !(f is SynchAndSharing) && !(f is Progress)).ToList().ForEach(f =>
            {
                told.Add(f.GetType().DeclaringType == typeof(MessageBox) ? (string)text.GetValue(f) : f.Text);
                f.Close();
            });
            return timer;
        }

        /// <summary>The default folder Shared Folders deleted in Outlook is put back, and the user is
        /// told in a box on the tray form's thread.</summary>
        [Fact]
        public void DeletedSharedFoldersIsRestoredAndTheUserTold()
        {
            Start();
            Outlook.MAPIFolder root = OdSession.OlNS.Folders["OutShare Folders"];
            List<string> told = new List<string>();
            using (Told(told))
            {
                root.Folders["Shared Folders"].Delete();
                Pump(() => told.Count == 1);
            }
            Assert.Equal(new ResourceManager("SynchronizerApp.SynchResources", typeof(OshMainForm).Assembly).GetString("ERR_OUTLOOKEVENT_DELETEROOT"), told[0]);
            Assert.Equal("Shared Folders", root.Folders["Shared Folders"].Name);
        }

        /// <summary>Synchronization and Sharing... from the add-in (over IPC, waiting for the dialog
        /// as the add-in's asynchronous call does), after a synchronization: the dialog opens on the
        /// folder, on the tray form's thread (under Mono a dialog of the remoting thread locks up
        /// against it), fills its folder tree, and OK saves the folder's synchronization.</summary>
        [Fact]
        public void SynchronizationAndSharingFromTheAddinFillsTheTreeAndSavesTheFolder()
        {
            Start();
            Synchronize(() => new RemoteOutShare().SynchronizeAll());
            Outlook.MAPIFolder contacts = OdSession.OlNS.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderContacts);
            IRemoteOutShare remote = Remote();
            Action call = () => remote.SynchAndSharing(contacts.EntryID, contacts.StoreID, 1);
            List<string> told = new List<string>();
            string selected = null;
            bool otherThread = true;
            // The dialog runs its own message loop on this thread: it is answered from a timer.
            using (Told(told))
            using (System.Windows.Forms.Timer answer = new System.Windows.Forms.Timer { Interval = 200, Enabled = true })
            {
                answer.Tick += (s, e) =>
                {
                    SynchAndSharing dialog = Application.OpenForms.OfType<SynchAndSharing>().FirstOrDefault(f => f.Visible);
                    TreeNode node = dialog == null ? null : Find<TreeView>(dialog, "treeView1").SelectedNode;
                    if (node == null)
                        return;
                    answer.Stop();
                    selected = node.Text;
                    otherThread = dialog.InvokeRequired;
                    Find<CheckBox>(dialog, "checkBoxSynchronize").Checked = true;
                    Find<Button>(dialog, "buttonOK").PerformClick();
                };
                IAsyncResult called = call.BeginInvoke(null, null);
                Pump(() => called.IsCompleted);
                call.EndInvoke(called);
            }
            Assert.Equal("Contacts", selected);
            Assert.False(otherThread);
            Assert.Empty(told);
            Assert.True(OlFolder.GetFolder(new OlFolderAdapter().GetItemID(contacts.EntryID, contacts.StoreID)).SynchronizationOn);
        }

        /// <summary>The balloon a synchronization ends with is shown on the tray form's thread, also when
        /// the run was started off it, as the schedule's timer starts it, and so ends on a pool thread:
        /// under Mono a balloon of such a thread hung a later synchronization (its DoEvents).</summary>
        [Fact]
        public void SynchronizationCompletedBalloonIsShownOnTheTraysThread()
        {
            Start();
            string completed = new ResourceManager("OutShare.Common.resources", typeof(Baloon).Assembly).GetString("BALOON_SYNCHCOMPLETED_TEXT");
            Synchronize(() => System.Threading.ThreadPool.QueueUserWorkItem(state => TeamServer.Client.SDK.SynchronizationManager.SynchronizeOnce()));
            Form balloon = null;
            Pump(() => (balloon = Application.OpenForms.OfType<Form>().LastOrDefault(f => f.GetType().Name == "BalloonWindow" && f.Text == completed)) != null);
            Assert.False(balloon.InvokeRequired);
        }

        /// <summary>Public Folder Properties from the add-in (over IPC) opens its dialog on the tray
        /// form's thread (under Mono a dialog of the remoting thread locks up against it).</summary>
        [Fact]
        public void PublicFolderPropertiesFromTheAddinOpensOnTheTraysThread()
        {
            Start();
            IRemoteOutShare remote = Remote();
            Action call = () => remote.PublicFolderProperties(null, null);
            bool otherThread = true;
            using (Answer<PublicFolderDlg>("", dialog => otherThread = dialog.InvokeRequired))
            {
                IAsyncResult called = call.BeginInvoke(null, null);
                Pump(() => called.IsCompleted);
                call.EndInvoke(called);
            }
            Assert.False(otherThread);
        }
    }
}
