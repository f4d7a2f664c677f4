using System;

using Microsoft.Office.Interop.Outlook;
using TeamServer.Logger;

using Exception = System.Exception;

namespace OutShareAddin
{
	public partial class Connect
	{
		/// <summary>Implements the OnStartupComplete method of the IDTExtensibility2 interface.  Receives notification that the host application has completed loading.</summary>
		/// <param term='custom'>Array of parameters that are host application specific.</param>
		/// <seealso class='IDTExtensibility2' />
		public void OnStartupComplete(ref System.Array custom)
		{
			TSLogger.LogData("AddIn.Connect::OnStartupComplete", "Start Sub");
			try
			{
				// The IPC client first, so the menus of the first explorer can ask the Synchronizer
				// for its state; then the hidden window the Synchronizer posts its state changes to.
				ConfigureRPC();
				RemoteWnd.Init();

				myActiveExplorers = new ActiveExplorers();

				// An explorer already open at startup gets its menus here; every later one through
				// NewExplorer.
				Explorer explorer = applicationObject.ActiveExplorer();
				if (explorer != null)
				{
					myActiveExplorers.Add(explorer);
				}

				myExplorers = (ExplorersClass)applicationObject.Explorers;
				myExplorers.NewExplorer += new ExplorersEvents_NewExplorerEventHandler(myExplorers_NewExplorer);
			}
			catch (Exception exc)
			{
				TSLogger.LogError("AddIn.Connect::OnStartupComplete", exc);
			}
			TSLogger.LogData("AddIn.Connect::OnStartupComplete", "End Sub");
		}
	}
}
