using System;
using System.Windows.Forms;
using TalleLix.Common;
using TeamServer.Logger;

namespace ActivateSynchronizer
{
    /// <summary>
    /// Activation runs in the Synchronizer: this asks the running Synchronizer, through its IPC
    /// service, to show its activation dialog.
    /// </summary>
    public static class RemoteActivateForm
    {
        private const string RemoteOutShareUrl = "ipc://outshare/OutShare.rem";

        public static void Activate_Osh()
        {
            Activate_Osh(null);
        }

        /// <summary>
        /// A failure (no Synchronizer running) is logged and shown over owner.
        /// </summary>
        public static void Activate_Osh(IWin32Window owner)
        {
            try
            {
                IRemoteOutShare remote = (IRemoteOutShare)Activator.GetObject(typeof(IRemoteOutShare), RemoteOutShareUrl);
                remote.Activate();
            }
            catch (Exception ex)
            {
                TSLogger.LogError("ActivateSynchronizer.RemoteActivateForm::Activate_Osh", ex);
                MessageBox.Show(owner, "Failed to start the activation. Please make sure " + OutShareSettings.ProductName + " Synchronizer is running and try again.",
                    OutShareSettings.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
    }
}
