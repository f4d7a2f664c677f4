/*
 * Receives synchronization and online-state notifications as a MarshalByRefObject, so they can
 * arrive through remoting, and passes each one to every XExplorer in Connect.myActiveExplorers.
 */
using System;


using Outlook=Microsoft.Office.Interop.Outlook;
using Office=Microsoft.Office.Core;

using System.Data.OleDb;






using TalleLix.Common;


namespace OutShareAddin
{
	public class RemoteAddin : MarshalByRefObject, IRemoteAddin
	{
		public RemoteAddin()
		{
		}

		#region IRemoteAddin Members

		public void SynchronizationStart()
		{
			this.Synchronization(true);
		}

		public void SynchronizationStop()
		{
			this.Synchronization(false);
		}

		private void Synchronization(bool start)
		{
			if (Connect.myActiveExplorers == null)
			{
                return;
			}
			
			// Locks the shared collection for the whole walk; when it is null there are no
			// explorers, so nothing is sent.
			lock (Connect.myActiveExplorers)
			{
				foreach (XExplorer exp in Connect.myActiveExplorers)
				{
					exp.Synchronization(start);
				}
			}
		}

		public void OnlineStateChanges(bool isOnline)
		{
			if (Connect.myActiveExplorers == null)
			{
				return;
			}

			lock (Connect.myActiveExplorers)
			{
				foreach (XExplorer exp in Connect.myActiveExplorers)
				{
					exp.OnlineChanged(isOnline);
				}
			}
		}

		#endregion
	}
}
