using System;
using System.ComponentModel;
using System.IO;
using System.ServiceProcess;
using System.Windows.Forms;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Runtime.Remoting.Channels.Http;
using TeamServer.Classes.Factory;
using TeamServer.Client.Core;

namespace TeamServer.Client.DataSynchronization
{
	/// <summary>
	/// Service container for the TeamServer Synchronization remote object.
	/// </summary>
	internal class TeamServerSynchService : System.ServiceProcess.ServiceBase
	{
		internal static Manager manager;

		private System.ComponentModel.IContainer components;

		// The main entry point for the process
		static void Main()
		{
			// Started as a service (by the service control manager, or mono-service), the service runs;
			// started by a user, the console shows.
			if (!Environment.UserInteractive)
			{
				System.ServiceProcess.ServiceBase.Run(new System.ServiceProcess.ServiceBase[] { new TeamServerSynchService() });
				return;
			}
			ClassFactory.UseLocalData = false;
			SynchConsole f = new SynchConsole();
			f.ShowDialog();
		}

		/// <summary>
		/// TeamServerSynch Service constructor.
		/// </summary>
		public TeamServerSynchService()
		{
			// This call is required by the Windows.Forms Component Designer.
			InitializeComponent();
		}

		/// <summary>
		/// Start this service.
		/// </summary>
		protected override void OnStart(string[] args)
		{
			IpcServerChannel channel = new IpcServerChannel("synch");
			try
			{
				ChannelServices.RegisterChannel(channel);
			}
			catch {}
			
			// Register remoting type
			RemotingConfiguration.RegisterWellKnownServiceType(
			   typeof(TeamServer.Client.DataSynchronization.Synchronizer),
			   "Synchronizer.rem",
			   WellKnownObjectMode.Singleton);
			
			TextWriter tw = null;
			try
			{
				tw = File.CreateText("d:\\file.txt");
				tw.WriteLine(String.Format("Listening on {0}", channel.GetChannelUri()));
				
				foreach(WellKnownServiceTypeEntry key in RemotingConfiguration.GetRegisteredWellKnownServiceTypes())
				{
					tw.WriteLine(key.ObjectUri);
				}
			}
			catch {}
			finally
			{
				if (tw != null)
				{
					tw.Close();
				}
			}
		}
 
		/// <summary>
		/// Stop this service.
		/// </summary>
		protected override void OnStop()
		{
		}
 
		/// <summary>
		/// Executes a command
		/// </summary>
		protected override void OnCustomCommand(int command)
		{
		}
 
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
 
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			// 
			// TeamServerSynchService
			// 
			this.ServiceName = "TeamServerSynchService";
		}
	}
}
