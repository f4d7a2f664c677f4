using System;
using System.Data;
using System.Timers;
using TeamServer.Classes.Factory;
using TeamServer.Client.DataSynchronization;
using TeamServer.Configuration;
using TeamServer.Interfaces;

namespace TeamServer.Client.SDK
{
	/// <summary>
	/// Contains central switch controling synchronization.
	/// </summary>
	public class SynchronizationManager
	{
		/// <summary>
		/// AutoReset is off so each elapsed event fires once; the handlers restart the timer
		/// themselves.
		/// </summary>
		static SynchronizationManager()
		{
			SynchronizationManager.synchTimer=new System.Timers.Timer();
			SynchronizationManager.synchTimer.AutoReset = false;
		}

		/// <summary>
		/// Double-checked lock creates the service and attaches handlers only once; the service's
		/// own Initialize runs on every call with the current session's credentials.
		/// </summary>
		private static void Initialize()
		{
			if(SynchronizationManager.synchService==null)
			{
				lock(SynchronizationManager.syncRoot)
				{
					if(SynchronizationManager.synchService==null)
					{
						SynchronizationManager.synchService=new TeamServer.Client.DataSynchronization.Synchronizer();
						SynchronizationManager.synchService.SynchCompleted+=new EventHandler(synchService_SynchCompleted);
						SynchronizationManager.synchTimer.Elapsed+=new ElapsedEventHandler(synchTimer_Elapsed);
					}
				}
			}
			SynchronizationManager.synchService.Initialize(TSSession.CurrentSession.CurrentUserID, TSSession.CurrentSession.CurrentUser.Password, TSSession.ApplicationGuid, TSSession.AppVersion, TSSession.ProductVersion);
		}

		private static void synchTimer_Elapsed(object sender, ElapsedEventArgs e)
		{
			// Stops first so the single-shot timer does not overlap itself while this handler
			// runs.
			SynchronizationManager.synchTimer.Stop();
			DateTime time=e.SignalTime;time.ToLongTimeString();
			lock(SynchronizationManager.synchTimerStartTimeLock)
			{
				// Interval is in milliseconds but TimeSpan(long) takes 100 ns ticks, so this check
				// passes only when less than Interval ticks have gone by since the start time,
				// e.g. 5000 ms gives 0.5 ms.
				if(e.SignalTime.Subtract(SynchronizationManager.synchTimerStartTime) < new TimeSpan((long)SynchronizationManager.synchTimer.Interval))
				{
					//this timer has not expired yet!
					SynchronizationManager.synchTimer.Start();
					return;
				}
				//else synchronize
			}
			// Skips starting if a run is already in progress but still rearms the timer, so the
			// next check comes one interval later.
			if(!SynchronizationManager.synchService.IsSynchronizationRunning)
				SynchronizationManager.synchService.StartSynchronization(TSSession.CurrentSession.CurrentUserID, 1);
			SynchronizationManager.startTimer();
		}

		private static void startTimer()
		{
			lock(SynchronizationManager.synchTimerStartTimeLock)
			{
				synchTimerStartTime=DateTime.Now;
				// UserRequest records the start time but never rearms the timer; synchronization
				// then runs only on explicit calls.
				if(type==SynchronizationTypeEnum.UserRequest)
				{
					return;
				}
				// Periodic, and so is each kind of data the synchronizer programs choose (All ... OnlyContent).
				if(type!=SynchronizationTypeEnum.Immediate)
				{
					// SynchronizationTimeout is in minutes, e.g. 15 gives 900000 ms.
					synchTimer.Interval=SynchronizationTimeout*60*1000;
				}
				if(type==SynchronizationTypeEnum.Immediate)
				{
					synchTimer.Interval=5000;//every five seconds
				}
				synchTimer.Start();
			}
		}

		private static void synchService_SynchCompleted(object sender, EventArgs e)
		{
			// In offline mode completion leaves the timer as it was and schedules nothing.
			if(TSSettings.Offline)
			{
				return;
			}
			synchTimer.Stop();
			if(type==SynchronizationTypeEnum.UserRequest)
			{
				//all done
				return;
			}
			if(SynchronizationManager.synchService!=null)
			{
	            startTimer();
			}
		}

		internal static void SetEvents(SynchEvents events)
		{
			TeamServer.Client.DataSynchronization.Synchronizer.events.SetRootEvents(events);
		}

		/// <summary>
		/// Starts synchronizer with default or previously configured parameters.
		/// </summary>
		/// <returns>True if the synchronization has been successfully started; False otherwise.</returns>
		public static bool Start(int delay)
		{
			if(!ClassFactory.UseLocalData)
			{
				return false;
			}

			if(TSSettings.Offline)
			{
				return false;
			}

			Initialize();
			
			// Delay is given in seconds, e.g. 3 becomes 3000 ms; zero or negative is turned into 1
			// ms so the timer fires at once.
			if(delay <= 0)
			{
				delay = 1;
			}
			else
			{
				delay *= 1000;
			}

			SynchronizationManager.synchTimer.Interval = delay;//time in ms
			SynchronizationManager.synchTimer.Start();
			return true;
		}

		/// <summary>
		/// Stops sycronization.
		/// </summary>
		public static void Stop()
		{
			SynchronizationManager.synchTimer.Stop();
			if(SynchronizationManager.synchService!=null)
			{
				SynchronizationManager.synchService.StopSynchronization();
			}
		}

		/// <summary>
		/// Aborts synchronization immediately.
		/// </summary>
		public static void Abort()
		{
			SynchronizationManager.synchTimer.Stop();
			if(SynchronizationManager.synchService!=null)
			{
				SynchronizationManager.synchService.Abort();
			}
		}

		/// <summary>
		/// Starts synchronization immediately.
		/// </summary>
		/// <remarks>In most cases, this method has no effect because synchronization is started automatically.</remarks>
		public static void SynchronizeOnce()
		{
			SynchronizationManager.synchTimer.Stop();
			
			if(!ClassFactory.UseLocalData)
			{
				return;
			}
			if(TSSettings.Offline)
			{
				return;
			}
			
			Initialize();
			
			if(SynchronizationManager.synchService!=null)
			{
	            SynchronizationManager.synchService.StartSynchronization(TSSession.CurrentSession.CurrentUserID, 1);
			}
		}

		/// <summary>
		/// Starts synchronization immediately.
		/// </summary>
		/// <remarks>This method synchronizes only a given folder and its subfolders.</remarks>
		/// <param name="folderID">The folder which will be synchronized. The entire tree rooted at this folder will be synchronized.</param>
		public static void SynchronizeOnce(int folderID)
		{
			SynchronizationManager.synchTimer.Stop();

			if(!ClassFactory.UseLocalData)
			{
				return;
			}

			if(TSSettings.Offline)
			{
				return;
			}
			
			Initialize();

			if(SynchronizationManager.synchService!=null)
			{
				SynchronizationManager.synchService.StartSynchronization(TSSession.CurrentSession.CurrentUserID, folderID);
			}
		}

		/// <summary>
		/// Synchronize given folder.
		/// </summary>
		/// <remarks>Synchronizes given folder immediately, skipping synchronization queue.</remarks>
		/// <param name="folderID">Folder ID</param>
		public static void SynchronizeFolder(int folderID)
		{
			SynchronizationManager.synchTimer.Stop();

			if(!ClassFactory.UseLocalData)
			{
				return;
			}

			if(TSSettings.Offline)
			{
				return;
			}
			
			Initialize();

			if(SynchronizationManager.synchService != null)
			{
				SynchronizationManager.synchService.SynchronizeFolder(TSSession.CurrentSession.CurrentUserID, folderID);
			}
		}

		/// <summary>
		/// Displays synchronization console window.
		/// </summary>
		public static void ShowConsole()
		{
			if(SynchronizationManager.synchService!=null)
			{
				SynchronizationManager.synchService.ShowConsole();
			}
		}

		public static event EventHandler SynchronizationTypeChanged;

		/// <summary>
		/// Gets or sets synchronization frequency (minutes): how often next synchronization should take place.
		/// </summary>
		/// <value>Frequency of synchronization in periodically synchronization setting (minutes).</value>
		public static int SynchronizationTimeout
		{
			get
			{
				return TSSettings.SynchronizationFrequency;
			}
			set
			{
				if(TSSettings.SynchronizationFrequency != value)
				{
					TSSettings.SynchronizationFrequency = value;
				}
			}
		}

		/// <summary>
		/// Gets or sets synchronization frequency.
		/// </summary>
		/// <value>Instance of <see cref="TeamServer.Client.SDK.SynchronizationTypeEnum">SynchronizationTypeEnum</see>, synchronization frequency.</value>
		public static SynchronizationTypeEnum SynchronizationType
		{
			get
			{
				return type;
			}
			// OnlineSubmit is set on every assignment, even when the type is unchanged; the change
			// event fires only on a real change and passes null sender and args.
			set
			{
				if(type != value)
				{
					type = value;

					if(SynchronizationManager.SynchronizationTypeChanged != null)
					{
						SynchronizationManager.SynchronizationTypeChanged(null, null);
					}

				}
				TeamServer.Classes.Factory.ClassFactory.OnlineSubmit = (type == SynchronizationTypeEnum.Immediate);
			}
		}

		/// <summary>
		/// Checks if network is online or in offline mode.
		/// </summary>
		/// <returns>True if network is online, false otherwise.</returns>
		public static bool IsOfflineMode()
		{
			return TSSettings.Offline;
		}

		/// <summary>
		/// Returns synchronization history since a given dates.
		/// </summary>
		/// <param name="since">Date and time from which data should be retieved.</param>
		/// <returns>Data containing synchronization history.</returns>
		public static DataTable GetSynchronizationHistory(DateTime since)
		{
			if(!ClassFactory.UseLocalData)
			{
				return null;
			}

			Initialize();

			if(SynchronizationManager.synchService!=null)
			{
				return SynchronizationManager.synchService.GetHistory(since);
			}
			return null;
		}

		/// <summary>
		/// Gets most recent synchronization time.
		/// </summary>
		/// <remarks>This method returns date and time when last full synchronization has been completed successfully. If a given folder synchronization has failed, synchronization time for that folder should be considered the same as most recent synchronization time.</remarks>
		/// <returns>Synchronization time.</returns>
		public static DateTime GetLastSynchronizationTime()
		{
			// Without local data there is nothing to synchronize, so the current time is reported
			// as the last synchronization.
			if(!ClassFactory.UseLocalData)
			{
				return DateTime.Now;
			}
			Initialize();

			if(SynchronizationManager.synchService!=null)
			{
				return SynchronizationManager.synchService.GetLastSynchronizationTime();
			}
			return DateTime.Now;
		}

		public static bool IsSynchronizationRunning()
		{
			if(SynchronizationManager.synchService==null)
			{
				return false;
			}
			return synchService.IsSynchronizationRunning;
		}

		/// <summary>
		/// Does nothing while a run is in progress; otherwise stops any pending work and reruns the
		/// completion handler so the timer is rearmed for the current type.
		/// </summary>
		public static void Resume()
		{
			if(SynchronizationManager.synchService==null)
			{
				return;
			}
			if(synchService.IsSynchronizationRunning)
			{
				return;
			}
			SynchronizationManager.synchTimer.Stop();
			SynchronizationManager.Stop();
			synchService_SynchCompleted(null, null);
		}

		#region private variables and properties
		private static Timer synchTimer;
		private static DateTime synchTimerStartTime=new DateTime();
		private static object synchTimerStartTimeLock=new object();

		private static ISynchronization synchService;

		private static SynchronizationTypeEnum type = SynchronizationTypeEnum.UserRequest;

		private static object syncRoot = new object();

		/// <summary>
		/// Gets <see cref="Synchronizer">Synchronizer</see> instance.
		/// </summary>
		/// <value>Synchronizer instance.</value>
		public static Synchronizer Synchronizer
		{
			get
			{
				// Creates and initializes the service on first access, which needs a current
				// session.
				if(synchService==null)
				{
					Initialize();
				}
				return synchService as Synchronizer;
			}
		}
		#endregion //private variables and properties
	}
}
