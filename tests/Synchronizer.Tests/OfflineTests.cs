using System.Windows.Forms;
using SynchronizerApp;
using TalleLix.Common;
using TeamServer.Client.SDK;
using Xunit;
using static Shared.Tests.Forms;

namespace Synchronizer.Tests
{
    public partial class SynchronizerTests
    {
        /// <summary>A synchronization that finds the stand-in stopped sends the Synchronizer offline:
        /// IsOnline over IPC is False, the add-in's window is told, and the window offers neither
        /// Synchronize nor Cancel once the run has ended. Signed in again (as the login form's
        /// Reconnect does) when the stand-in is back.</summary>
        [Fact]
        public void StoppedServerSendsTheSynchronizerOffline()
        {
            Start();
            Button synch = (Button)form.Controls.Find("btnSynch", true)[0], cancel = (Button)form.Controls.Find("btnCancelSynch", true)[0];
            using (AddinWindow addin = new AddinWindow())
            {
                fixture.Server(false);
                try
                {
                    synch.PerformClick();
                    Pump(() => session.ConnectionState == ConnectionStateEnum.Offline && !SynchronizationManager.IsSynchronizationRunning());
                    Pump(() => addin.Received.Contains(RemoteWin.CmdOfflineState));
                    Assert.False(Remote().IsOnline());
                    Assert.False(synch.Enabled);
                    Assert.False(cancel.Enabled);
                }
                finally
                {
                    fixture.Server(true);
                }
            }
            Assert.True(session.Reconnect());
        }
    }
}
