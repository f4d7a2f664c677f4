using System;
using System.Timers;
using System.IO;
using System.Data;
using System.ComponentModel;
using System.Diagnostics;
using System.Threading;
using System.Data.OleDb;
using System.Runtime.CompilerServices;
using System.Runtime.Remoting;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

using TeamServer.Configuration;
using TeamServer.Interfaces;
using TeamServer.Classes;
using TeamServer.Classes.Factory;
using TeamServer.DataAdapters;
using TeamServer.RemoteDataAdapters;
using TeamServer.Utils;
using TeamServer.Logger;
using TeamServer.Utils.SystemMonitor;
using TeamServer.Data;
using nsClientCore = TeamServer.Client.Core;
using ClassesID = TeamServer.Configuration.Class;

namespace TeamServer.Client.DataSynchronization
{
	/// <summary>
	/// Class provide possibility to synchronize data between client and server
	/// databases.
	/// </summary>
	public partial class Synchronizer : MarshalByRefObject, ISynchronization
	{
		#region fields
		#region fields - static
		/// <summary>
		/// Static, so a failure in any instance's constructor makes StartSynchronization throw on
		/// every instance for as long as the flag stays false.
		/// </summary>
		internal static bool SynchronizationValid = true;
		private bool appClosingEvent = false;

		/// <summary>
		/// CancelAsync has an effect only while a run is active; the worker then stops at its next
		/// CancellationPending check, and bw_RunWorkerCompleted does not replay a queued restart
		/// for a cancelled run.
		/// </summary>
		public bool AppClosingEvent
		{
			// Setting this true cancels the worker; false only stores the flag.
			set
			{
				appClosingEvent = value;
                if (	appClosingEvent )
				{
                    bw.CancelAsync();
				}
			}
		}

		/// <summary>
		/// ReportEvent is raised only through OnReportEvent, which passes it to console.Invoke;
		/// when no console exists or no handler is attached, reports are dropped.
		/// </summary>
		internal delegate void StatusReport( string status );
		internal static event StatusReport ReportEvent;
        #endregion

		/// <summary>
		/// Keys for the duplicate settings read by ManageDuplicates: whether to auto-resolve, which
		/// option (0 leave local, 1 replace local, 2 save the incoming item as a copy), and whether
		/// empty fields are filled from the other side first.
		/// </summary>
		private const string SETTING_DUPL_REPLACEEMPTY = "duplicates_empty";
		private const string SETTING_DUPL_AUTORESOLVE = "duplicates_autoresolve";
		private const string SETTING_DUPLICATES_OPTION = "duplicates_resolving";
		/// <summary>
		/// Keys for the matching conflict settings read by ManageConflicts, where option 2 picks
		/// the item with the newer DateModified instead of saving a copy.
		/// </summary>
		private const string SETTING_CONFLICT_OPTION = "conflicts_resolving";
		private const string SETTING_CONFL_AUTORESOLVE = "conflicts_autoresolve";
		private const string SETTING_CONFL_REPLACEEMPTY = "conflicts_empty";

		/// <summary>
		/// Set to Running when a run starts with a non-zero root, to Stopped by
		/// StopSynchronization, and, for runs that were not cancelled, to the run's e.Result in
		/// bw_RunWorkerCompleted, where a null result gives No.
		/// </summary>
		private SynchronizationStateEnum synchronizationStatus;
		public  SynchronizationStateEnum SynchronizationStatus
		{
			get
			{
				return synchronizationStatus;
			}
		}

		#region fields - SynchronizationEvents
		/// <summary>
		/// Static and shared by every Synchronizer: each synchronization event raised here and the
		/// history queries of GetHistory and GetLastSynchronizationTime go through this one object.
		/// </summary>
		public static SynchronizationEvents events = new SynchronizationEvents();
		#endregion

		/// <summary>
		/// Called when synchronization is completed
		/// </summary>
		private EventHandler synchCompleted;
		/// <summary>
		/// The accessors are MethodImplOptions.Synchronized, so adding and removing handlers lock
		/// the instance; the handlers are invoked only by bw_RunWorkerCompleted after a Succeeded
		/// run, with null event arguments.
		/// </summary>
		public event EventHandler SynchCompleted
		{
			[MethodImpl( MethodImplOptions.Synchronized )]
			add
			{ 
				synchCompleted += value;
			}
			[MethodImpl( MethodImplOptions.Synchronized )]
			remove
			{
				synchCompleted -= value;
			}
		}
		#endregion fields

		#region constants - "public", "static"
		/// <summary>
		/// Read from settings once, when the type is initialized; later changes to the setting do
		/// not reach this field.
		/// </summary>
		public static int SynchronizationTime = TSSettings.SynchronizationFrequency;
		/// <summary>
		/// Key under which ClassFactory holds the remote synchronization adapter and the class info
		/// naming the local adapter's assembly and type.
		/// </summary>
		public readonly static Guid SynchronizationClassGuid
			= new Guid( "a5d58a1b-5524-48d8-b738-48aec15ffcdc" );
		#endregion

		#region constructor()
		/// <summary>
		/// Create Synchronizer instance
		/// </summary>
		public Synchronizer()
		{
			// console is static, so each constructed Synchronizer replaces the shared console form
			// that OnReportEvent writes to.
			console = new SynchConsole();

			try
			{
				// Any failure resolving adapters disables synchronization for the process;
				// StartSynchronization then throws.
				this.remoteAdapter = (ISynchronizationAdapter)ClassFactory.GetRemoteDataAdapter( Synchronizer.SynchronizationClassGuid );
				// A missing class info means the local adapter cannot be located; the throw lands
				// in the catch below like any other failure.
				ClassInfo ci = ClassFactory.GetClassInfo( SynchronizationClassGuid );
				if ( ci == null )
					throw new Exception( "braveBex Client SDK is not configured for local database synchronization." );
				// The local adapter is built by reflection from the assembly and type names in the
				// class info; a failed load or a type that does not implement
				// ISynchronizationAdapter also ends in the catch.
				Assembly assembly = Assembly.Load( ci.LocalDataAdapterTypeAndAssembly.AssemblyName );
				this.localAdapter = (ISynchronizationAdapter)assembly.CreateInstance( ci.LocalDataAdapterTypeAndAssembly.TypeName );
			} 
			catch
			{
				SynchronizationValid = false;
			}

			// backworker thread initializing:
			this.bw = new BackgroundWorker( );
			this.bw.WorkerReportsProgress = true;
			this.bw.WorkerSupportsCancellation = true;
			this.bw.DoWork += new DoWorkEventHandler( bw_DoWork );
			this.bw.ProgressChanged += new ProgressChangedEventHandler( bw_ProgressChanged );
			this.bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler( bw_RunWorkerCompleted );
			// end of - backworker thread initializing.
			
			this.resetEvent = new AutoResetEvent( false );
   
		}
		#endregion constructor()

		#region void Initialize( int userID, string data, Guid guid )
		/// <summary>
		/// Initializes Synchronizer with necessary info
		/// </summary>
		/// <param name="userID"></param>
		/// <param name="data"></param>
		/// <param name="guid"></param>
		public void Initialize( int userID, string data, Guid guid, string appVersion, string productVersion )
		{
			// These values reach the server connect call in SynchronizeRoot; currentUserID also
			// goes to SyncUpdater, which is created once with the value present at its first use.
			this.currentUserID = userID;
			this.currentData = data;
			this.currentApp = guid.ToString();
			this.currentAppVersion = appVersion;
			this.currentProductVersion = productVersion;
		}
		#endregion void Initialize( int userID, string data, Guid guid )

		#region void SetConnection( )
		/// <summary>
		/// Called whenever conn changes, including after it is disposed and set to null, so
		/// adapters already created do not keep a stale connection; adapters not yet created get
		/// the connection from their lazy properties instead.
		/// </summary>
		private void SetConnection( )
		{
			if ( this.localAdapter != null )
				if ( this.localAdapter is SynchronizationAdapter )
					((SynchronizationAdapter)this.localAdapter).Connection = this.conn;
			if ( this.containerLocalAdapter != null )
				if ( this.containerLocalAdapter is ContainerAdapter )
					((ItemAdapter)this.containerLocalAdapter).Connection = this.conn;
			if ( this.itemLocalAdapter != null )
				if ( this.itemLocalAdapter is ItemAdapter )
					((ItemAdapter)this.itemLocalAdapter).Connection = this.conn;
			if ( this.fileLocalAdapter is FileAdapter )
				if ( this.fileLocalAdapter is FileAdapter )
					((ItemAdapter)this.fileLocalAdapter).Connection = this.conn;
			if ( this.syncUpdater != null )
			{
				this.syncUpdater.Connection = this.conn;
			}
		}
		#endregion void SetConnection()

		#region void CanSleep()
		private bool sleepPending = false;
		/// <summary>
		/// Only raises a flag; the worker pauses at its next CanSleep call, not immediately.
		/// </summary>
		public void Sleep()
		{
			sleepPending = true;
		}

		/// <summary>
		/// Signals only while a sleep is pending. If WakeUp runs after Sleep but before the worker
		/// reaches CanSleep, the event stays set and the coming WaitOne returns at once.
		/// </summary>
		public void WakeUp()
		{
			if ( sleepPending )
			{
				sleepPending = false;
				resetEvent.Set( );
			}
		}

		/// <summary>
		/// Pause point called between steps: it throttles, pumps messages, and while a sleep is
		/// pending blocks until WakeUp or SleepTimeout.
		/// </summary>
		private void CanSleep()
		{
            // The fixed delay before each checkpoint throttles the worker, so a run's length grows
            // with the number of checkpoints it passes.
            Thread.Sleep(TSSystemTimeMonitor.Delay);
			System.Windows.Forms.Application.DoEvents();
			if ( sleepPending )
			{
				// Waits for WakeUp or for SleepTimeout milliseconds, where -1 waits without limit;
				// the flag is cleared in both cases, so one Sleep call pauses the worker once.
				resetEvent.WaitOne( SleepTimeout, true );
				sleepPending = false;
			}
		}
		#endregion void CanSleep()
	
		#region void StartSynchronization( int userID, int rootFolderID )
		/// <summary>
		/// Throws when the constructor failed. Clearing the flag first means a request made while
		/// idle drops any queued one.
		/// </summary>
		public void StartSynchronization( int userID, int rootFolderID )
		{
			if ( !SynchronizationValid )
				throw new Exception( "Cannot start synchronization: initialization failed because some dlls are missing." );

			lock ( synchEventLock )
			{
				startSynchEvent = false;
			}

			// A request made while busy is queued; RunWorkerCompleted starts it afterwards.
			if ( bw.IsBusy == false )
			{
				// rootFolderID becomes e.Argument; bw_DoWork ignores a root of 0 and
				// SynchronizeRoot treats 1 as the full user synchronization. When idle, userID is
				// not stored, so the run uses the currentUserID already set.
				bw.RunWorkerAsync( rootFolderID );
			}
			else
			{
				//Synchronization thread is running.
				//We will accord another one after thread is done
				lock ( synchEventLock )
				{
					// Only the latest request made during a run is kept: a second call overwrites
					// the queued user and root.
					currentUserID = userID;
					nextRootFolderID = rootFolderID;
					startSynchEvent = true;
				}
			}
		}
		#endregion void StartSynchronization( int userID, int rootFolderID )

		#region bool StopSynchronization()
		/// <summary>
		/// Returns true when no run is active. Otherwise it clears the queued restart, requests
		/// cancellation, marks the status Stopped and returns false; the worker stops later at its
		/// next check. When that run ends cancelled, its result is not read, so Stopped survives
		/// into bw_RunWorkerCompleted and raises OnSynchronizationCancelled.
		/// </summary>
		public bool StopSynchronization()
		{
			if ( TSSettingsEx.LogEnabled )
				TSLogger.LogData( "TeamServer.Client.DataSynchronization.Synchronizer.Stop Synchronization", " -> synch stopped" );

            if (bw.IsBusy)
			{
				lock ( synchEventLock )
				{
					nextRootFolderID = 0;
					startSynchEvent = false;

					bw.CancelAsync();

					synchronizationStatus = SynchronizationStateEnum.Stopped;
					// Yields the rest of the time slice while still holding synchEventLock.
					Thread.Sleep(0);
				}
				return false;
			}

			return true;
        }
		#endregion bool StopSynchronization()

		#region void Abort()
		/// <summary>
		/// Unlike StopSynchronization it leaves the status alone, so a cancelled run keeps Running,
		/// which the completion switch handles as its default case without raising a cancellation
		/// event.
		/// </summary>
		public void Abort()
		{
			try
			{
				lock ( synchEventLock )
				{
					nextRootFolderID = 0;
					startSynchEvent = false;
                    bw.CancelAsync();
				}
				if ( TSSettingsEx.LogEnabled )
					TSLogger.LogData( "TeamServer.Client.DataSynchronization.Synchronizer.Abort Synchronization", " -> synch aborted" );
			} 
			catch ( Exception exception )
			{
				TSLogger.LogError( "TeamServer.Client.DataSynchronization.Synchronizer.Abort", exception );
			}
		}
		#endregion void Abort()

		#region bool CheckThreadsStopped()
		public bool CheckThreadsStopped()
		{
			return !bw.IsBusy;
		}
		#endregion bool CheckThreadsStopped()

		#region void bw_DoWork( object sender, DoWorkEventArgs e )
		/// <summary>
		/// With no server connection the run ends at once with a null result, which
		/// bw_RunWorkerCompleted records as No.
		/// </summary>
		private void bw_DoWork( object sender, DoWorkEventArgs e )
		{
            if ( !ClassFactory.Online )
                return;

            Thread.CurrentThread.Priority = ThreadPriority.Normal;
            if ( Thread.CurrentThread.Name == null )
                Thread.CurrentThread.Name = Functions.GetUniqueThreadName("Synchronizer_");
            // The local database's connections take the user from this (pool) thread's slot.
            SyncUpdater.AttachThreadToSession( currentUserID );
			// Clears the queued restart without taking synchEventLock, so only requests arriving
			// after this point are replayed by bw_RunWorkerCompleted.
			nextRootFolderID = 0;
			startSynchEvent = false;
            
	   // Exceptions escaping the run are swallowed here, so bw_RunWorkerCompleted sees no error
	   // and takes the status only from e.Result.
	   try
			{
				int rootFolderID = (int)e.Argument;

				if ( rootFolderID != 0 )
				{
					// The run is marked active before OnSynchronizationStarted is raised, so
					// handlers and SynchronizeFolder already see IsSynchronizationRunning as true.
					IsSynchronizationRunning = true;
					synchronizationStatus = SynchronizationStateEnum.Running;

					events.OnSynchronizationStarted();
                
                    Thread.Sleep(TSSystemTimeMonitor.Delay);
					// currentRootFolderID is what a Failed run re-queues in bw_RunWorkerCompleted;
					// Synchronize overwrites it with each folder tree it starts.
					currentRootFolderID = rootFolderID;
					SynchronizationThread( rootFolderID, e );
				}
            }catch(Exception) { }
		}
		#endregion void bw_DoWork( object sender, DoWorkEventArgs e )

		#region void bw_ProgressChanged( object sender, ProgressChangedEventArgs e )
		private void bw_ProgressChanged( object sender, ProgressChangedEventArgs e )
		{
		}
		#endregion void bw_ProgressChanged( object sender, ProgressChangedEventArgs e )

		#region void bw_RunWorkerCompleted( object sender, RunWorkerCompletedEventArgs e )
		/// <summary>
		/// Runs when the worker finishes: it releases the connection, turns the result into a
		/// status, raises the matching event, and replays a queued restart unless the run was
		/// cancelled.
		/// </summary>
		private void bw_RunWorkerCompleted( object sender, RunWorkerCompletedEventArgs e )
		{
			IsSynchronizationRunning = false;

			try
			{
				// The connection is released after each run; the Connection property recreates it
				// lazily.
				if ( conn != null )
				{
					conn.Dispose();
					conn = null;
					SetConnection();
				}
			} 
			catch {}

            try
            {
			    try 
			    {
				    // Reading e.Result on a cancelled run throws InvalidOperationException, so a
				    // cancelled run keeps the status it already had, such as Stopped from
				    // StopSynchronization.
				    if ( !e.Cancelled )
				    {
					    if ( e.Result == null )
					    {
						    synchronizationStatus = SynchronizationStateEnum.No;
					    }
					    else
					    {
						    synchronizationStatus = (SynchronizationStateEnum) e.Result;
					    }
				    }

					try 
					{
						switch ( synchronizationStatus )
						{
							// Cancelled or stopped runs clear the queue and return before the
							// restart logic.
							case SynchronizationStateEnum.Cancelled:
							case SynchronizationStateEnum.Stopped:
								events.OnSynchronizationCancelled();
								nextRootFolderID = 0;
								startSynchEvent = false;
								return;
							case SynchronizationStateEnum.Failed:
								events.SynchronizationFailed( new ConnectionException() );
								// A failed run re-queues the same root for retry.
								nextRootFolderID = currentRootFolderID;
								startSynchEvent = true;
								break;
							case SynchronizationStateEnum.Succeeded:
								events.OnSynchronizationComplete();
								if ( synchCompleted != null )
									synchCompleted( this,null );
								break;
							case SynchronizationStateEnum.No:
							default:
								break;
						}
						Thread.Sleep(TSSystemTimeMonitor.Delay);
					}
					catch 
					{
					}
				} 
				catch ( Exception ex )
				{
					TSLogger.LogError( "OlSaveItemThread.OnDoWork(e)", ex );
				}
			}
            finally
            {
                // Runs on each exit from the try, including the early return for cancelled or
                // stopped runs, before the restart check below.
                TSSystemMemory.FreePhysicalMemory();
                Thread.Sleep(TSSystemTimeMonitor.Delay);
            }

			// Cancelled runs never replay a queued request; StopSynchronization and Abort also
			// clear the queue when they cancel.
			if ( e.Cancelled )
			{
				return;
			}

			// Queued restart: a queue with no root set falls back to root 1, the full run.
			lock ( synchEventLock )
			{
				if ( startSynchEvent )
				{
					// Root 1 selects the full user sync in SynchronizeRoot.
					int rootFolder = 1;
					if ( nextRootFolderID!=0 )
					{
						rootFolder = nextRootFolderID;
						nextRootFolderID = 0;
					}

					// StartSynchronization takes synchEventLock again on this same thread; Monitor
					// locks are reentrant, so there is no deadlock, and the worker is already idle
					// while RunWorkerCompleted runs, so the request starts a new run at once.
					StartSynchronization( currentUserID,rootFolder );
				}
			}
		}
		#endregion void bw_RunWorkerCompleted( object sender, RunWorkerCompletedEventArgs e )


		#region void SynchronizationThread( int rootFolderID, DoWorkEventArgs e )
		/// <summary>
		/// The two early checks return before any work and leave e.Result unset. If SynchronizeRoot
		/// returns without throwing, the result is Succeeded even when it stopped early on
		/// cancellation, but then e.Cancel is set and the completion handler treats the run as
		/// cancelled.
		/// </summary>
		private void SynchronizationThread( int rootFolderID, DoWorkEventArgs e )
		{
			startSynchEvent = false;
			CanSleep();
			if ( bw.CancellationPending )
			{
				e.Cancel = true;
				return;
			}

			OnReportEvent( "Synchronization for user " + this.currentUserID.ToString() + " is started --->" );

            // Reading Connection creates the database connection and pushes it into the adapters
            // before the first step; the local variable is not used again.
            DBConnection dbconn = Connection;
			CanSleep();
			if ( bw.CancellationPending )
			{
				e.Cancel = true;
				return;
			}

			try
			{
				SynchronizeRoot( currentUserID, rootFolderID, e );
				e.Result = SynchronizationStateEnum.Succeeded;
				CanSleep();
			}
			catch ( ThreadAbortException exception )
			{
				try
				{
					events.SynchronizationFailed( exception );
				} 
				catch ( Exception x )
				{
					LogError( x, "TeamServer.Client.DataSynchronization:Synchronizer:SynchronizeFailed event" );
				}
				e.Result = SynchronizationStateEnum.Failed;

				return;
			}
			catch ( Exception exception )
			{
				try
				{
					events.SynchronizationFailed( exception );
				} 
				catch ( Exception x )
				{
					LogError( x, "TeamServer.Client.DataSynchronization:Synchronizer:SynchronizeFailed event" );
				}
				e.Result = SynchronizationStateEnum.Failed;
				LogError( exception, "TeamServer.Client.DataSynchronization:Synchronizer:SynchronizeFailed event" );
			}

			try
			{
				// Runs after SynchronizeRoot returns or fails with an ordinary exception, but not
				// after the two early cancellation returns or a thread abort; its errors are
				// ignored.
				this.SyncUpdater.CleanConflictsDuplicates( this.ItemLocalAdapter );
			}
			catch {}

			OnReportEvent( "Synchronization for user " + this.currentUserID.ToString() + " is ended <---" );
		}
		#endregion void SynchronizationThread( int rootFolderID, DoWorkEventArgs e )

		#region void OnReportEvent( string report )
		/// <summary>
		/// Static, so reports from any instance go to the one shared console.
		/// </summary>
		private static void OnReportEvent( string report )
		{
			if ( console == null )
			{
				return;
			}
			if ( ReportEvent == null )
			{
				return;
			}
			// A closed console is dropped so later reports skip it until ShowConsole recreates it.
			if ( console.IsDisposed )
			{
				console = null;
			}
			else
			{
				console.Invoke( ReportEvent, new object[]{ report } );
			}
		}
		#endregion void OnEvent( string report );

		#region void ShowConsole()
		/// <summary>
		/// Recreates the form when it was never made or has been closed, so reports resume after
		/// the user closes the console.
		/// </summary>
		public void ShowConsole()
		{
			if ( console == null || console.IsDisposed )
			{
				console = new SynchConsole();
			}
			console.Show();
		}
		#endregion void ShowConsole()

		#region void SynchronizeRoot( Hashtable user, int userID, int rootFolder )
		/// <summary>
		/// An early return leaves e.Result to the caller, which then records Succeeded unless
		/// e.Cancel was set; failures leave as exceptions after the matching event is raised here.
		/// </summary>
		private void SynchronizeRoot( int userID, int rootFolder, DoWorkEventArgs e )
		{
			CanSleep();
			if ( bw.CancellationPending )
			{
				e.Cancel = true;
				return;
			}

			// This check sits outside the try below, so the ConnectionException goes straight to
			// SynchronizationThread, which records Failed without OnConnectionFailed being raised.
			if ( !ClassFactory.UseLocalData )
			{
				throw new ConnectionException();
			}

			// Overwrites the field's initial 10 on each run; the value caps the IDs per packet in
			// SynchronizeClientModified and SynchronizeServerAdded.
			packetSize = TSSettings.GetIntValue( "ServerPacketSize", 1 );

			if ( TSSettingsEx.LogEnabled )
				TSLogger.LogDebug( "MEMORY:SynchronizeRoot:Start", "Usage = " + Process.GetCurrentProcess().PrivateMemorySize64 );

			try
			{
				// connect to server
				string uID;
				try 
				{
					// Returns without synchronizing when no data was set or the client went
					// offline; SynchronizationThread then records Succeeded.
					if ( ( currentData == null ) || !ClassFactory.Online )
						return;
					uID = currentUserID.ToString();
					// uID is passed by reference and may be changed by the call; the value is not
					// read afterwards.
					nsClientCore.Manager.GetInstance().ConnectServer( "", currentData, currentApp, currentAppVersion
						, currentProductVersion, ref uID );
					CanSleep();
					if ( bw.CancellationPending )
					{
						e.Cancel = true;
						return;
					}
				} catch (ConnectionException)
				{
					// After a connection failure the handler may bring the client back online;
					// only if still offline does the run fail.
					bool bbb = true;
					if (ClassFactory.Online)
					{
						events.OnConnectionFailed();
						bbb = !ClassFactory.Online;
					}
					if (bbb)
					{
						// Because e.Cancel is set as well, bw_RunWorkerCompleted does not read
						// this Failed result and takes the cancelled path.
						e.Result = SynchronizationStateEnum.Failed;
						e.Cancel = true;
						return;
					}
				}
				CanSleep();
				if ( bw.CancellationPending )
				{
					e.Cancel = true;
					return;
				}

				// (синхронизировать папки пользователя)
				if ( rootFolder == 1 )
				{
					SynchronizePersonalData( e );
					CanSleep();
					if ( bw.CancellationPending )
					{
						e.Cancel = true;
						return;
					}

					// The two top folders are found by name under parent 1; Exists returning 0
					// means the folder is absent locally and that pass is skipped.
					ItemAdapter adapter = new ItemAdapter( this.Connection );
					try 
					{
						// (обработать папку "Personal Data" (style: root - syncFolder?))
						// (обработать папку "Public Data")
						int privateFolderID = adapter.Exists( 1, "Private Folder", (int)ClassesID.Folder );
						int publicFolderID = adapter.Exists( 1, "Public Folders", (int)ClassesID.Folder );

						if ( privateFolderID != 0 )
						{
							// recursive true makes Synchronize also visit subfolders and add
							// folders that are new on the server.
							Synchronize( userID, privateFolderID, SynchronizationType.Manual, true, e );
							CanSleep();
							if ( bw.CancellationPending )
							{
								e.Cancel = true;
								return;
							}
						}

						if ( publicFolderID != 0 )
						{
							// Public folder errors are logged and skipped unless fatal, so shared
							// folders still synchronize.
							try
							{
								Synchronize( userID, publicFolderID, SynchronizationType.Public, true, e );
								CanSleep();
								if ( bw.CancellationPending )
								{
									e.Cancel = true;
									return;
								}
							} 
							catch ( Exception ex )
							{
								LogError( ex, "Public folder synch error" );
								if ( ex is SynchronizationFatalException )
									throw ex;
							}
						}

						SynchronizeSharedFolders( userID, e );
						CanSleep();
						if ( bw.CancellationPending )
						{
							e.Cancel = true;
							return;
						}
					} 
					catch 
					{
						// Rethrowing lets the finally dispose the adapter before the exception
						// reaches the handlers at the end of the method.
						throw;
					} 
					finally 
					{
						if ( adapter != null )
						{
							adapter.Dispose();
							adapter = null;
						}
					}
				} 
				else 
				{
					// With Default, Synchronize asks SyncUpdater for the folder's stored type;
					// recursive false limits the pass to this one folder.
					Synchronize( userID, rootFolder, SynchronizationType.Default, false, e );
					CanSleep();
					if ( bw.CancellationPending )
					{
						e.Cancel = true;
						return;
					}
				}
			}
			catch ( LicenseVerificationFailedException exception )
			{
				// License failures are reported to handlers before escaping to
				// SynchronizationThread, which records the run as Failed.
				events.OnLicenseVerificationFailed( exception );
				throw exception;
			}
			catch ( ConnectionException )
			{
				events.OnConnectionFailed();
				throw;
			}
			catch ( Exception exception )
			{
				// Any other error is logged with the user and root, then rethrown;
				// SynchronizationThread raises SynchronizationFailed and records Failed.
				LogError( exception, "TeamServer.Client.DataSynchronization::Synchronizer::SynchronizeRoot, userID = " 
					+ userID.ToString() + "rootFolder = " + rootFolder.ToString() );
                throw exception;
			}
		}
		#endregion void SynchronizeRoot( Hashtable user, int userID, int rootFolderID )

		#region void SynchronizePersonalData( DoWorkEventArgs e )
		/// <summary>
		/// Synchronizes the folder that holds the user's personal info (his person item,
		/// tsUsers.PersonID), persons only; a user without personal info has nothing to synchronize.
		/// </summary>
		private void SynchronizePersonalData( DoWorkEventArgs e )
		{
			DataSet personalInfo = ((IUserAdapter)ClassFactory.GetLocalDataAdapter( Class.User )).GetPersonalInfo( currentUserID );
			if ( personalInfo == null )
			{
				return;
			}
			int folderID = Convert.ToInt32( personalInfo.Tables[ TSCommon.cstrTableItems ].Rows[ 0 ][ TSCommon.cstrColumnParentID ] );
			personalInfo.Dispose();
			// Personal makes TransferNewItem skip each class other than 10 in this folder and
			// report it as transferred.
			Synchronize( currentUserID, folderID, SynchronizationType.Personal, false, e );
		}
		#endregion void SynchronizePersonalData( DoWorkEventArgs e )


		#region synchronize folder from client
		#region synchronize folder from server (single folder synch)
		public void SynchronizeFolder( int userID, int folderID )
		{
			// Stops the running sync, waits and polls until stopped plus 20 more rounds of 200 ms,
			// uploads the folder, then restarts the prior run.
			bool hardStop = IsSynchronizationRunning;
			// The root is captured before stopping so the interrupted run can be restarted with
			// it.
			int currentRoot = currentRootFolderID;
			
			bool result = false;
			int attempts = 20;
			// This loop never ends if StopSynchronization keeps returning false.
			while ( true )
			{
				result = StopSynchronization();
				Thread.Sleep(200);
				if ( result )
				{
					// Post-decrement: the first successful poll tests 20 and the loop leaves on
					// the 21st, so the folder transfer waits at least 21 × 200 ms = 4.2 s after
					// the worker goes idle.
					if ( attempts-- <= 0 )
					{
						break;
					}
				}
			}

			SynchronizationType type = SyncUpdater.GetFolderType( folderID );
			
			// Uploads with accessOK true and a throwaway DoWorkEventArgs, so nothing here can mark
			// the worker's own run as cancelled.
			TransferItem_CS( ref folderID, 0, (int)ClassesID.Folder, true, type, new DoWorkEventArgs( null ) );

			// Restarts only when a run was active at entry, with the root that run had then.
			if ( hardStop )
				StartSynchronization( currentUserID,currentRoot );
		}
		#endregion synchronize folder from server (single folder synch)
		#endregion synchronize folder from client

		#region DataTable GetHistory( DateTime fromDate )
		/// <summary>
		/// Both history queries go to the shared events object's HistoryAdapter, so every instance
		/// gets the same answer.
		/// </summary>
		public DataTable GetHistory( DateTime since )
		{
 			DataTable result = Synchronizer.events.HistoryAdapter.GetHistory( since );
			return result;
		}
		#endregion DataTable GetHistory( DateTime fromDate )

		#region DateTime GetLastSynchronizationTime()
		public DateTime GetLastSynchronizationTime()
		{
			DateTime time = Synchronizer.events.HistoryAdapter.GetLastSynchronizationTime();
			return time;
		}
		#endregion DateTime GetLastSynchronizationTime()


		/// <summary>
		/// Compares items by all non-item tables, using only the first row and shared columns.
		/// Timestamps, IDs, revision, size and editor are ignored, and prefixes up to the first
		/// underscore are stripped from column names.
		/// </summary>
		private bool IsEqual( TSItem item1, TSItem item2 )
		{
			// ClassIDs must match first. Only the tables of item1 are walked, so a table present
			// only in item2 does not make the items unequal.
			if( item1.ClassID != item2.ClassID )
				return false;
			foreach( DataTable dt1 in item1.DataSet.Tables ) 
			{
				if ( dt1.TableName == "tsItems" )
				{
					continue;
				}
				DataTable dt2 = item2.DataSet.Tables[dt1.TableName];
				if ( dt2 == null )
				{
					return false;
				}
				if ( dt1.Rows.Count != dt2.Rows.Count )
				{
					dt2 = null;
					return false;
				}
				if ( dt1.Rows.Count == 0 )
				{
					continue;
				}
				
				DataRow dr1 = dt1.Rows[0];
				DataRow dr2 = dt2.Rows[0];
				foreach( DataColumn columns in dt1.Columns ) 
				{
					if ( !dt2.Columns.Contains( columns.ColumnName ) )
					{
						continue;
					}
					// Example: a column named tsc_DateModified becomes tsc_datemodified, '_' sits
					// at index 3, and the suffix datemodified is skipped below; a name starting
					// with '_' has index 0 and keeps its prefix.
					string columnName = columns.ColumnName.ToLower();
					int index = columnName.IndexOf( '_' );
					if ( index > 0 )
					{
						columnName = columnName.Substring( index + 1 );
					}
					if ( columnName == "datecreated" || columnName == "datemodified" ||
						columnName == "itemid" || columnName == "revision" ||
						columnName == "itemsize" || columnName == "editorid" )
					{
						continue;
					}
					if ( dt1.TableName == "tsCustomProperties" && ( columnName == "entryid" || columnName == "revisiontill" || columnName == "revisionfrom" ) )
					{
						continue;
					}
					// Bool columns go through Convert.ToBoolean, so a stored 1 and true compare
					// equal; other types use object Equals, which compares boxed values by value
					// and type, so an Int32 5 and an Int64 5 differ.
					if ( columns.DataType == typeof( bool ) )
					{
						if ( Convert.ToBoolean( dr1[columns.ColumnName] ) != Convert.ToBoolean( dr2[columns.ColumnName] ) )
						{
							return false;
						}
						continue;
					}

					if ( !dr1[columns.ColumnName].Equals( dr2[columns.ColumnName] ) )
						return false;
				}
				dt2 = null;
				continue;
			}
			return true;
		}

  #region bool TransferItem( TSItem item, int itemID ...
		/// <summary>
		/// Copies one item from adapter1 to adapter2: it loads the whole item, marks it new so
		/// Update inserts it, copies each attachment body while recording old-to-new body IDs,
		/// saves through adapter2 and applies the returned identifiers. It returns true when saved
		/// or when a name clash was handled, and false when ManageDuplicates already dealt with a
		/// download or when settling a name conflict threw.
		/// </summary>
		private bool TransferItem( TSItem item, int itemID, IItemAdapter adapter1, IItemAdapter adapter2, TransferType ttype, SynchronizationType type, DoWorkEventArgs e )
		{
   item.DataSet = adapter1.GetWholeItem( itemID );
   // Downloads that ManageDuplicates already resolved stop here and report false.
   if( ( ttype == TransferType.ServerClient ) && ManageDuplicates( item, type, e ) )
    return false;
   item.DataAdapter = adapter1; // но его можно спрятать в GetWholeItem(int)
   item.SetNew();
   // Resetting the index to -1 makes the first MoveNext land on the first attachment.
   item.Attachment.CurrentRowIndex = -1;

   // Create tsBodies data set (BodyID, FileID)
   int id;
   DataTable tbodies = new DataTable( TSCommon.cstrTableBodies );
   tbodies.Columns.Add( TSCommon.cstrColumnID, typeof( int ) );
   tbodies.Columns.Add( TSCommon.cstrColumnEntryID, typeof( int ) );

   while( item.Attachment.MoveNext() )
   {
				// Path of attachment
				String strPathAttch = Path.Combine( TSCommon.ConfigDir, item.Attachment.FileName );
				String attached = "";
				try
				{
					attached = item.Attachment.DownloadBodyToTemp();
					// Transfer file
					using( TSFile file = new TSFile() )
						id = file.UploadFile( strPathAttch, attached,
							null,//			event handler
							( ttype == TransferType.ServerClient ) ? FileLocalAdapter : FileRemoteAdapter, // adapter
							( ttype == TransferType.ServerClient ) ? Convert.ToInt32( item.Attachment.CurrentRow["BodyID"] ) : 0 );

				}
				finally
				{
					// The temporary copy is deleted even when the upload throws.
					File.Delete( attached );
				}
				{
					DataRow rw = tbodies.NewRow();
					rw["ID"] = item.Attachment.CurrentRow["BodyID"];
					rw["EntryID"] = id;
					// Attachment rows are switched to the newly stored body IDs. tbodies keeps the
					// old-to-new pairs so they are merged into the update result.
					item.Attachment.CurrentRow["BodyID"] = id;
					tbodies.Rows.Add( rw );
				}
			}

			item.DataAdapter = adapter2;
			// Copy file body (c->s)
			if ( item is TSFile )
			{
				TSFile t = (TSFile) item;
				// TransferBody gets true on download and false on upload; its result becomes the
				// file item's BodyID before the save.
				t.BodyID = t.TransferBody( ttype == TransferType.ServerClient );

			}

			id = 0;
   try
   {
				// id keeps the item's ID from before Update; it goes to OnItemIDModified and
				// becomes one side of a name clash below.
				id = item.ItemID;
	   // Update returns the saved identifiers; tbodies is merged in so ApplyIdentifiers also sees
	   // the body ID pairs.
	   DataSet ds = adapter2.Update( item.DataSet );
    ds.Merge( tbodies );
	   item.ApplyIdentifiers(ds);

    if( ttype == TransferType.ClientServer )
    {
     DataTable iTable = ds.Tables[ TSCommon.cstrTableItems ];
				     lock( DBConnection.LockObject )
				     {
				      // The local database is changed under DBConnection.LockObject, the lock
				      // taken around each UpdateID call here, using the ID and ItemID of the first
				      // returned items row.
				      this.localAdapter.UpdateID( Convert.ToInt32( iTable.Rows[ 0 ]["ID"] ), 
				        Convert.ToInt32( iTable.Rows[ 0 ]["ItemID"] ), item.ClassID, ds );
				     }
				     events.OnItemIDModified( item,id,ds );

				     // itemID is a by-value parameter, so this assignment does not reach the
				     // caller; TransferItem_CS reads item.ItemID instead.
				     itemID = item.ItemID;
     iTable = null;
    }
    
				if ( ds != null )
				{
					ds.Dispose();
					ds = null;
				}
   }
   catch( Exception x )
   {
    // Connection failures propagate unchanged, so the run fails instead of treating them as a save
    // problem.
    if( x is ConnectionException )
				    throw x; // NB!
    // Three signals count as a name clash: either duplicate exception, or an OLE DB error carrying
    // the unique-constraint code.
    if( ( x is DuplicateNameException ) || ( x is DuplicateItemNameException ) ||
					( ( x is OleDbException ) && ( ((OleDbException)x).ErrorCode == UniqueConstraint_ErrorCode ) ) )
    {
     TSItem itemDuplicate = (TSItem) ClassFactory.CreateClass( item.ClassID );
     itemDuplicate.DataAdapter = adapter2;

     int dupId;
							if ( x is DuplicateItemNameException)
							{
								// DuplicateItemNameException carries the clashing ID; otherwise it
								// is looked up in adapter2 by parent, name and class.
								dupId = ((DuplicateItemNameException) x).DuplicateID;
							}
							else
							{
								dupId = adapter2.Exists( item.ParentID, item.ItemName, item.ClassID );
							}
     int errorId, validId;

     // The ID that loses depends on direction: on download the local ID is the error and the
     // duplicate is valid; on upload the reverse.
     if( ttype == TransferType.ServerClient )
     {
      errorId = id; validId = dupId; 
     }
     else
     {
      errorId = dupId; validId = id;
     }
     // Equal IDs mean the clash is with the item itself, so no remapping or prompt happens and
     // only the cleanup below runs.
     if( errorId != validId )
     {
      itemDuplicate.Read( dupId );
							itemDuplicate.Lock(true);
      // Identical content only remaps the local ID to the valid one; no user prompt is raised.
      if( IsEqual( item, itemDuplicate ) )
      {
       // identical; (!?!)
	      lock( DBConnection.LockObject )
							      this.localAdapter.UpdateID( validId, errorId, item.ClassID, null ); // without DataSet
						      events.OnItemIDModified( item,validId,null );
      }
      else
      {
							try 
							{
							// The handler answers with an int; ReplaceLocal and LeaveLocal are
							// acted on, and any other value leaves both items as they are while
							// the method still returns true.
							int resolveType = events.OnItemNameConflict( itemDuplicate, item );
							switch( resolveType ) {
				case (int)SynchronizationEvents.EventResultValue.ReplaceLocal:  // Replace: (new) copy -> delete -> rename:
										lock( DBConnection.LockObject )
											this.localAdapter.UpdateID( validId, errorId, itemDuplicate.ClassID, null ); // without DataSet
         events.OnItemIDModified( item,validId,null );
         break;
        case (int)SynchronizationEvents.EventResultValue.LeaveLocal:
         // Leave local: the duplicate takes the incoming ID and both are saved, each unlocked in
         // finally.
         itemDuplicate.DataSet.Tables[ TSCommon.cstrTableItems ].Rows[ 0 ]["ItemID"] = id;
         try
         {
          itemDuplicate.Save();
         }
							     finally
							     {
								     itemDuplicate.Lock(false);
							     }
							     try
							     {
								     item.Save();
							     }
							     finally
							     {
								     item.Lock(false);
							     }
         break;
       }//switch
							} 
							catch ( Exception ex )
							{
          TSLogger.LogError( "TeamServer.Client.DataSynchronization::Synchronizer::TransferItem:Duplicate Name Synch;" + item.ItemID, ex );
          // A failure while settling the clash is logged and returns false.
          return false;
							}
      }//else - not identical
     }//else - different ID
     try
     {
      // The item's ItemID becomes the losing ID; an error writing it is ignored.
      item.DataSet.Tables[ TSCommon.cstrTableItems ].Rows[ 0 ]["ItemID"] = errorId;
     }
     catch{}
     finally
     {
				      if( itemDuplicate != null )
          itemDuplicate.DropItem();
					     if ( tbodies != null )
					     {
						     tbodies.Dispose();
						     tbodies = null;
					     }
     }

     // Returning true reports the duplicate as handled, even when resolution only logged an error.
     return true;
    }
    // The handler may ask for retries; each failed retry is reported, and the original exception
    // is rethrown after the loop.
    while ( events.OnItemSaveFailed( item, x ) )
    {
     try
     {
      item.Save();
      events.OnItemAdded( item.ParentID, item, (int)type );
      break;
     }
     catch ( Exception ex )
     {
      events.OnItemSynchFailed( item, ex );
      TSLogger.LogError( "TeamServer.Client.DataSynchronization::Synchronizer::TransferItem; " + item.ItemID, ex );
     }
    }
    TSLogger.LogError( "TeamServer.Client.DataSynchronization::Synchronizer::TransferItem;ItemSaveFailed " + item.ItemID, x );
    throw x;
   }
   // Permissions are stored only for folders coming from the server.
   if( ( ttype == TransferType.ServerClient ) && ( item.ClassID == (int)ClassesID.Folder ) )
                SyncUpdater.SetPermissions(item.ItemID, item.AccessMask);
				if ( tbodies != null )
				{
					tbodies.Dispose();
					tbodies = null;
				}

			return true;
   }
   #endregion bool TransferItem( TSItem item, int itemID ...

		#region bool ManageDuplicates( TSItem item, SynchronizationType type, DoWorkEventArgs e )
		/// <summary>
		/// Returns true when the caller must not save the incoming download, because it is already
		/// recorded as a duplicate, was resolved here, or was stored as a duplicate for a later
		/// choice; false means no local duplicate exists or option 2 asks for a save as a copy.
		/// </summary>
		private bool ManageDuplicates( TSItem item, SynchronizationType type, DoWorkEventArgs e )
		{
			// A non-negative result means this item is already recorded as a duplicate, so it is
			// skipped again.
			if ( this.SyncUpdater.CheckDuplicate( item ) >= 0 )
			{
				if ( TSSettingsEx.LogEnabled )
					TSLogger.LogData( "ManageDuplicates:", "return true (CheckDuplicate(item) >= 0)" );
				return true;
			}
			// GetDuplicate returns the local item's ID, with 0 meaning none.
			int dupID = SyncUpdater.GetDuplicate( item );
			if ( TSSettingsEx.LogEnabled )
				TSLogger.LogData( "ManageDuplicates:GetDuplicate", dupID.ToString() );
			if ( dupID == 0 )
			{
				return false;
			}

			bool autoResolve = Convert.ToBoolean( AppSettings.GetValue( SETTING_DUPL_AUTORESOLVE ) );

			TSItem locItem = (TSItem)ClassFactory.CreateClass( item.ClassID );
			if ( TSSettingsEx.LogEnabled )
				TSLogger.LogData( "ManageDuplicates: try to GetWholeItem", dupID.ToString() + "; autoResolve=" + autoResolve.ToString() );
			// The local duplicate is loaded whole so both the resolutions and the empty-field
			// filling can read its rows.
			locItem.DataSet = this.ItemLocalAdapter.GetWholeItem( dupID );

			if ( autoResolve )
			{
				int resolveType = Convert.ToInt32( AppSettings.GetValue( SETTING_DUPLICATES_OPTION ) );
				bool replaceEmpty = Convert.ToBoolean( AppSettings.GetValue( SETTING_DUPL_REPLACEEMPTY ) );
				if ( TSSettingsEx.LogEnabled )
					TSLogger.LogData( "ManageDuplicates:", "resolveType=" + resolveType.ToString() + "; replaceEmpty=" + replaceEmpty.ToString() );
				bool wasReplaced = false;
				// Before resolving, empty string fields on the surviving side are filled from the
				// other side. Option 0 keeps local, option 1 keeps remote.
				if ( replaceEmpty )
				{
					switch ( resolveType )
					{
						case 0:
							// Example for option 0: a local Subject of "" and an incoming Subject
							// of "Plan" leave the local item with "Plan" and set wasReplaced.
							locItem = this.Conflict_ReplaceEmpty( locItem, (TSItem) item, ref wasReplaced );
							break;
						case 1:
							item = this.Conflict_ReplaceEmpty( (TSItem) item, locItem, ref wasReplaced );
							break;
						default:
							break;
					}
					if ( TSSettingsEx.LogEnabled )
						TSLogger.LogData( "ManageDuplicates:", "wasReplaced=" + wasReplaced.ToString() );
				}
				// A value other than 0, 1 or 2 does nothing here and the method still returns
				// true, so the incoming item is not saved.
				switch ( resolveType )
				{
					case 0: //leave local
						this.Duplicate_LeaveLocal( item, locItem, type, e );
						break;
					case 1: //replace local
						this.Duplicate_ReplaceLocal( item, locItem, (int)type, e );
						break;
					case 2: //By Date
						if ( TSSettingsEx.LogEnabled )
							TSLogger.LogData( "ManageDuplicates:", "return false (save as copy)" );
						// Option 2 returns false, so the caller saves the incoming item as a copy.
						return false; // save as copy
					default:
						break;
				}
			}
			else // prompt user
			{
			// Save duplicate
				SyncUpdater.SaveAsDuplicate( item, dupID, true );
				if ( TSSettingsEx.LogEnabled )
					TSLogger.LogData( "ManageDuplicates:", "return true (SaveAsDuplicate)" );
				return true;
			}

			locItem.Dispose();
			locItem = null;
			if ( TSSettingsEx.LogEnabled )
				TSLogger.LogData( "ManageDuplicates:", "return true (so far -> leave local)" );

			return true;
		}

		/// <summary>
		/// resolves conflict by replacing local item by remote when local field is empty (but remote is not)
		/// </summary>
		/// <param name="itemToLeave"></param>
		/// <param name="itemToReplace"></param>
		/// <returns>new item (previous local item in most cases)</returns>
		private TSItem Conflict_ReplaceEmpty( TSItem itemToLeave, TSItem itemToReplace, ref bool wasChanged )
		{
			DataTable tableLocal = null;
			DataTable tableRemote = null;
			if ( itemToLeave.ClassID != (int)ClassesID.Item )
			{
				tableLocal = itemToReplace.DataSet.Tables[ 1 ];
				tableRemote = itemToLeave.DataSet.Tables[ 1 ];
			}
			else // no tsSoftLink table - just tsItems
			{
				tableLocal = itemToReplace.DataTable;
				tableRemote = itemToLeave.DataTable;
			}
			foreach( DataColumn column in tableRemote.Columns ) 
			{
				// An error on one column is ignored and the next column is tried.
				try
				{
					if ( !tableLocal.Columns.Contains( column.ColumnName ) )
						continue;
					// Source cells holding DBNull are never copied.
					if ( tableLocal.Rows[ 0 ][ column.ColumnName ] == DBNull.Value )
						continue;

					// try to find valid property: remote is valid, local is not
					bool isStringThere = tableRemote.Rows[ 0 ][ column.ColumnName ].GetType() == typeof( String );
					int lengthLocal = 0;
					if ( isStringThere )
						lengthLocal = (tableRemote.Rows[ 0 ][ column.ColumnName ] == DBNull.Value) ?
							0 : ((String)tableRemote.Rows[ 0 ][ column.ColumnName ]).Length;

					if ( ( tableLocal.Rows[ 0 ][ column.ColumnName ].GetType() == typeof(String) ) &&
						( lengthLocal == 0  ) &&
						( ((String)tableLocal.Rows[ 0 ][ column.ColumnName ]).Length != 0 ) )
					{
						tableRemote.Rows[ 0 ][ column.ColumnName ] = tableLocal.Rows[ 0 ][ column.ColumnName ];
						// wasChanged is only ever set true here, so a true value passed in by the
						// caller stays true.
						wasChanged = true;
					}
				}
				catch {}
			}
			tableLocal = null;
			tableRemote = null;
			if ( wasChanged )
				itemToLeave.CustomProperties["PropsChanged"] = bool.TrueString;
			return itemToLeave;
		}

		/// <summary>
		/// resolves conflict by replacing remote item by local when remote field is empty (but local is not)
		/// </summary>
		/// <param name="item"></param>
		/// <param name="dupID"></param>
		/// <returns>new item (item argument in most cases)</returns>
		private TSItem Conflict_ReplaceEmpty( TSItem item, int dupID )
		{
			TSItem locItem = (TSItem)ClassFactory.CreateClass( item.ClassID );
			locItem.DataSet = this.ItemLocalAdapter.GetWholeItem( dupID );
			DataTable locTable = null;
			DataTable remoteTable = null;
			if ( item.ClassID != (int)ClassesID.Item )
			{
				locTable = locItem.DataSet.Tables[ 1 ];
				remoteTable = item.DataSet.Tables[ 1 ];
			}
			else // no tsSoftLink table - just tsItems
			{
				locTable = locItem.DataTable;
				remoteTable = item.DataTable;
			}
			
			foreach( DataColumn column in locTable.Columns ) 
			{
				// try to find valid property: local is valid, remote is not
				if ( ( remoteTable.Rows[ 0 ][ column.ColumnName ] == DBNull.Value ) && 
					( locTable.Rows[ 0 ][ column.ColumnName ] != DBNull.Value ) ||
					( ( remoteTable.Rows[ 0 ][ column.ColumnName ].GetType() == typeof(String) ) &&
					( ((String)remoteTable.Rows[ 0 ][ column.ColumnName ]).Length == 0  ) &&
					( ((String)locTable.Rows[ 0 ][ column.ColumnName ]).Length != 0 ) ) )
				{
					remoteTable.Rows[ 0 ][ column.ColumnName ] = locTable.Rows[ 0 ][ column.ColumnName ];
				}
			}
			locTable = null;
			remoteTable = null;
			locItem.Dispose();
			locItem = null;

			item.CustomProperties["PropsChanged"] = bool.TrueString;
			return item;
		}

		/// <summary>
		/// Reads the local item by ID, hands it to the TSItem overload, and drops it afterwards
		/// even when the replacement throws.
		/// </summary>
		private void Duplicate_ReplaceLocal( TSItem item, int itemID, int synchronizationType, DoWorkEventArgs e )
		{
			TSItem itemLocal = (TSItem)ClassFactory.CreateClass( item.ClassID );
			try
			{
				IItemAdapter adapter = (IItemAdapter)ClassFactory.GetDataAdapter( item.ClassID );
				((ItemAdapter)item.DataAdapter).DoNotCheckPermissions = true;
				((ItemAdapter)adapter).Connection = this.Connection;
				itemLocal.Read( itemID );
				this.Duplicate_ReplaceLocal( item, itemLocal, synchronizationType, e );
			} 
			finally 
			{
				if ( itemLocal != null )
				{
					itemLocal.DropItem();
				}
			}
		}

		/// <summary>
		/// Writes the server item over the local one: attachment bodies are copied first, outside
		/// the transaction, then the renumbering, the merge of deletions, the save, the submitted
		/// cleanup and the update trigger run in one transaction on this instance's connection. The
		/// events are raised only after the commit, so a rollback raises neither.
		/// </summary>
		private void Duplicate_ReplaceLocal( TSItem item, TSItem itemLocal, int type, DoWorkEventArgs e )
		{
			DBConnection conn = this.Connection;
			SynchronizationAdapter adapter 
				= new SynchronizationAdapter( conn );

			// With the remote adapter set, SynchronizeAttachments reads each body from the server.
			item.DataAdapter = (IItemAdapter)ClassFactory.GetRemoteDataAdapter( item.ClassID );

			SynchronizeAttachments( item, itemLocal, TransferType.ServerClient, e );
			try
			{
				conn.Open( this );
				// All writes here share one transaction; any failure rolls back and the exception
				// is rethrown after the connection closes.
				conn.BeginTransaction( this, System.Data.IsolationLevel.ReadUncommitted );

				// A negative local ID means the item was never uploaded; it is renumbered to the
				// server ID inside the transaction before saving.
				if ( itemLocal.ItemID < 0 )
				{
					lock( DBConnection.LockObject )
					{
						adapter.UpdateID( itemLocal.ItemID, item.ItemID, item.ClassID, null ); // without DataSet
					}
					itemLocal.DataSet.Tables[ TSCommon.cstrTableItems ].Rows[ 0 ][ TSCommon.cstrColumnItemID ] = item.ItemID;
				}

				// SynchronizeItems then adds the local-only attachments and properties to item as
				// deleted rows, so the save removes them.
				item.SetModified();
				SynchronizeItems( itemLocal, item, TransferType.ServerClient );
				item.DataAdapter = (IItemAdapter)ClassFactory.GetLocalDataAdapter( item.ClassID );
				((ItemAdapter)item.DataAdapter).DoNotCheckPermissions = true;
				((ItemAdapter)item.DataAdapter).Connection = conn;
				// The finally pairs Lock with unlock and SetAsSubmitted with RemoveSubmitted, even
				// when Save throws.
				item.Lock(true);
				item.SetAsSubmitted();
				try
				{
					item.Save();
				}
				finally
				{
					item.Lock(false);
					SyncUpdater.RemoveSubmitted( item.DataSet );
				}
				// The trigger uses the same connection, so its change commits or rolls back
				// together with the save.
				new UpdatedItemsTrigger( conn, 1, null ).SetUpdated( item.ItemID, item.ParentID, 0 );
				conn.Commit( this );
				conn.Close( this );
			}
			catch
			{
				conn.Rollback( this );
				conn.Close( this );
				throw;
			}
			events.OnDuplicateReplaceLocal( itemLocal, item );
			events.OnItemModified( item.ParentID, item, itemLocal, 0 );
		}

		private void Duplicate_LeaveLocal( TSItem item, int dupID, SynchronizationType type, DoWorkEventArgs e )
		{
			try
			{
				bool writePermissions = false;
				using ( PermissionAdapter pa = new PermissionAdapter( this.Connection ) )
				{
					// Leaving local needs write permission on the local copy; without it, the
					// server version replaces it.
					writePermissions = pa.CheckPermissions( dupID, TSPermissions.Modify );
				}
				if ( writePermissions )
				{
					using ( ConflictAdapter ca = new ConflictAdapter( this.Connection ) )
					{
						ca.LeaveLocal( item, dupID );
					}
				}
				else
				{
					this.Duplicate_ReplaceLocal( item, dupID, (int)type, e );
				}
			}
			catch ( Exception ex )
			{
				// Failures are marked on the item and swallowed, so the caller's packet still
				// proceeds.
				SyncUpdater.SetErrorMarker( item.ItemID, item.ParentID, null );
				TSLogger.LogError( "Synchronizer.Duplicate_LeaveLocal", ex );
			}
		}

		// for ManageDuplicates
		private void Duplicate_LeaveLocal( TSItem item, TSItem locItem, SynchronizationType type, DoWorkEventArgs e )
		{
			try
			{
				bool writePermissions = false;
				using ( PermissionAdapter pa = new PermissionAdapter( this.Connection ) )
				{
					writePermissions = pa.CheckPermissions( locItem.ItemID, TSPermissions.Modify );
				}
				if ( writePermissions )
				{
					using ( ConflictAdapter ca = new ConflictAdapter( this.Connection ) )
					{
						ca.LeaveLocal( item, locItem );
					}
				}
				else
				{
					this.Duplicate_ReplaceLocal( item, locItem.ItemID, (int)type, e );
				}
			}
			catch ( Exception ex )
			{
				SyncUpdater.SetErrorMarker( item.ItemID, item.ParentID, null );
				TSLogger.LogError( "Synchronizer.Duplicate_LeaveLocal", ex );
			}
		}

		#endregion bool ManageDuplicates( TSItem item, SynchronizationType type, DoWorkEventArgs e )

		/// <summary>
		/// Returns only the IDs the server deleted, as a plain array without the header pair; lock
		/// collisions and failed deletes go to handlers and are left out. A null array or one
		/// shorter than 2 returns an empty array without calling the server, and length 3 gives
		/// (3-2)/2 = 0 IDs, so the server gets an empty list.
		/// </summary>
		protected int[] SynchronizeClientDeleted( int folderID, int[] deleted, DateTime since, DoWorkEventArgs e )
		{
			DataTable t = null;
			ArrayList res = new ArrayList();
			if ( deleted != null && deleted.Length >= 2 )
			{
				try
				{
					// The deleted array is laid out as a header pair (indices 0 and 1) followed by
					// ID pairs; only the first element of each pair is sent. Example: length 8
					// gives (8-2)/2 = 3 IDs taken from indices 2, 4 and 6.
					int[] ids = new int[ ( deleted.Length - 2 ) / 2 ];
					for( int i = 0; i < ids.Length; i++ )
					{
						ids[ i ] = deleted[ i * 2 + 2 ];
					}

					t = this.remoteAdapter.Delete( ids );
					if ( t != null )
					{
						foreach( DataRow row in t.Rows )
						{
							CanSleep();
							int id = Convert.ToInt32( row[ TSCommon.cstrColumnItemID ] );
							ItemActionsEnums state = (ItemActionsEnums)Convert.ToInt32( row[ TSCommon.cstrColumnItemState ] );
							if ( state == ItemActionsEnums.LockCollision )
							{
								events.OnItemLockFailed( id, null );
							}
							else if ( state == ItemActionsEnums.DeleteFailed )
							{
								events.OnItemDeleteFailed( id, null );
							}
							else
							{
								res.Add( id );
							}
						}
					}
				} 
				catch
				{
					throw;
				}
				finally
				{
					if ( t != null )
					{
						t.Dispose();
					}
				}
			}

			int[] result = new int[res.Count];
			res.CopyTo( result );

			return result;
		}

		#region bool SynchronizeClientModified( int folderID, DataTable items, DateTime since, SynchronizationType type, DoWorkEventArgs e )
		/// <summary>
		/// Uploads a folder's changed local items in packets: each packet is loaded whole, its new
		/// attachment bodies are uploaded, it is marked submitted, sent, and local IDs are
		/// renumbered from the reply. After a submit the folder's client time moves to the last
		/// row's change time; after a failure the rows get error markers. Returns false if any
		/// packet failed.
		/// </summary>
		protected bool SynchronizeClientModified( int folderID, DataTable items, DateTime since, SynchronizationType type, DoWorkEventArgs e )
		{
			bool result = true;
			bool detailFailed = true;
			bool hasSubmits = false;
			int count = items.Rows.Count;
			DateTime startTime = DateTime.Now;
			List<int> packetIDs = new List<int>();
			List<DataRow> packetRows = new List<DataRow>();
			for ( int i = 0; i < count; i++ )
			{
				// hasSubmits is reset per row and set true only when a packet is flushed, so a
				// cancellation before a flush returns false and one during a flush returns true.
				hasSubmits = false;
				DataRow row = items.Rows[ i ];
				int id = Convert.ToInt32( row[ TSCommon.cstrColumnItemID ] );
				int classID = Convert.ToInt32( row[ TSCommon.cstrColumnClassID ] );
				CanSleep();
				if ( bw.CancellationPending )
				{
					e.Cancel = true;
					return hasSubmits;
				}

				// Example: with packetSize 10 and 25 rows of one class, packets hold 10, 10 and 5
				// IDs; if the class changes after the third row, the first packet holds 3.
				packetIDs.Add( id );
				packetRows.Add( row );

				// A packet is flushed when it reaches packetSize, at the last row, or when the
				// next row has a different ClassID. This keeps each packet to a single class, so
				// the incoming rows must be grouped by ClassID. The i + 1 lookup is only reached
				// when i is not the last row.
				if ( packetIDs.Count >= this.packetSize || i == items.Rows.Count - 1 || classID != Convert.ToInt32( items.Rows[ i + 1 ][ TSCommon.cstrColumnClassID ] ) )
				{
					try
					{
						hasSubmits = true;
						detailFailed = false;

						// Without a class-specific adapter the shared ItemLocalAdapter is used;
						// adaptersAreEqual records which, so the finally below disposes only an
						// adapter that came from the factory.
						IItemAdapter adapter = (IItemAdapter)ClassFactory.GetLocalDataAdapter( classID );
						bool adaptersAreEqual = true;
						if ( adapter == null )
						{
							adaptersAreEqual = false;
							adapter = this.ItemLocalAdapter;
						} 
						else 
						{
							((ItemAdapter)adapter).Connection = this.Connection;
						}
						int[] id2Get = new int[ packetIDs.Count ];

						packetIDs.CopyTo( id2Get );
						DataSet packet  = new DataSet();
						try
						{
							try
							{
								packet = adapter.GetWholeItems( id2Get, classID );
								if ( packet.Tables[ 0 ].Rows.Count == 0 )
								{
									// An empty result moves on to the next row; the finally blocks
									// still dispose the packet and the adapter.
									continue;
								}

								CanSleep();
								if ( bw.CancellationPending )
								{
									e.Cancel = true;
									return hasSubmits;
								}
								events.OnSynchronizationProgress( folderID, i + 1, count, false );

								// Bodies are read through the local adapter and uploaded through
								// the remote file adapter; negative body IDs are replaced by the
								// server's and recorded locally.
								SynchronizeAttachments( packet, null, classID, TransferType.ClientServer, adapter, e );
								CanSleep();
								if ( bw.CancellationPending )
								{
									e.Cancel = true;
									return hasSubmits;
								}
								TSItem.SetAsSubmitted( packet );
							} 
							catch ( ConnectionException ) 
							{
								throw;
							}
							catch ( Exception ex )
							{
								TSLogger.LogError( "Synchronizer.SynchronizeClientModified->Adding to packet", ex );
								for ( int idx = 0; idx < packetIDs.Count; idx++ )
								{
									SyncUpdater.SetErrorMarker( packetIDs[ idx ], folderID, DateTime.Now );
								}
								packetRows.Clear();
								packetIDs.Clear();
								result = false;
								continue;
							}
							// Submit changes to server side
							DataSet submitted = remoteAdapter.SynchronizeItem( packet );

							try
							{
								#region workaround NullReferenceException
								DataTable tbl = submitted.Tables[TSCommon.cstrTableItems];

								bool bHasIDColumn = tbl.Columns.Contains( TSCommon.cstrColumnID );
								bool bHasItemIDColumn = tbl.Columns.Contains( TSCommon.cstrColumnItemID );
								DataRowCollection rc = tbl.Rows;
								foreach( DataRow r in rc )
								{
									if( bHasIDColumn )
									{
										// Row-by-row ID remapping before the bulk UpdateID; rows
										// lacking either ID, or with ID 0, are skipped.
										if( bHasItemIDColumn && !r.IsNull( TSCommon.cstrColumnID ) && ( Convert.ToInt32( r[TSCommon.cstrColumnID] ) != 0 ) && !r.IsNull( TSCommon.cstrColumnItemID ) )
										{
											lock ( DBConnection.LockObject )
											{
												localAdapter.UpdateID( Convert.ToInt32( r[TSCommon.cstrColumnID] ), 
													Convert.ToInt32( r[TSCommon.cstrColumnItemID] ), classID, null );
											}
											Thread.Sleep(TSSystemTimeMonitor.Delay);
										}
									}
									System.Windows.Forms.Application.DoEvents();
								}
								#endregion workaround NullReferenceException

								lock ( DBConnection.LockObject )
								{
									// The whole reply is then applied in one call, with zeros in
									// place of the single IDs.
									localAdapter.UpdateID( 0, 0, classID, submitted );
								}
								Thread.Sleep(TSSystemTimeMonitor.Delay);
							}
							catch
							{
								throw;
							}
							finally
							{
								if ( submitted != null )
								{
									submitted.Clear();
									submitted.Dispose();
									submitted = null;
								}
								// detailFailed becomes true here once the submit call returned,
								// even if renumbering then threw; it stays false when loading or
								// the submit call itself threw, and true selects the
								// time-advancing branch below.
								detailFailed = true;
							}
						}
						catch ( Exception exception )
						{
							TSLogger.LogError( "Synchronizer.cs::SynchronizeClientModified", exception );
							// Only connection and fatal errors leave the method; other errors are
							// logged and the packet bookkeeping below still runs.
							if ( ( exception is ConnectionException ) || ( exception is SynchronizationFatalException ) )
							{
								throw exception;
							}
						}
						finally
						{
							if ( packet != null )
							{
								packet.Clear();
								packet.Dispose();
								packet = null;
							}
							if ( adapter != null )
								if ( adaptersAreEqual )
								{
									((ItemAdapter)adapter).Dispose();
									adapter = null;
								}
						}
					} 
					catch ( ConnectionException ) 
					{
						throw;
					}
					catch ( SynchronizationFatalException ) 
					{
						throw;
					}
					catch ( Exception ) 
					{
						// Errors from picking the adapter or from the cleanup count as a failed
						// packet.
						result = false;
						detailFailed = false;
					}

					if ( hasSubmits )
					{
						if ( detailFailed )
						{
							// After a successful submit, the folder time advances to the last
							// row's change time; on failure the rows get error markers and their
							// ItemID is zeroed.
							if ( packetRows.Count > 0 )
							{
								DataRow rw = packetRows[ packetRows.Count - 1 ];
								DateTime lastdtAnyChange = Convert.ToDateTime(rw["LastDateOfAnyChange"]); // folder only
								SyncUpdater.SetFolderSynchronizationTime( folderID, lastdtAnyChange, false, true );
								Thread.Sleep(TSSystemTimeMonitor.Delay);
							}
						}
						else
						{
							foreach( DataRow prow in packetRows )
							{
								SyncUpdater.SetErrorMarker( Convert.ToInt32( prow[ TSCommon.cstrColumnItemID ] ), folderID, DateTime.Now );
								// The change-table row keeps ItemID 0, and SynchronizeFolderCS
								// passes this same table to DeleteUpdatedFields after the method
								// returns.
								prow[ TSCommon.cstrColumnItemID ] = 0;
								Thread.Sleep(TSSystemTimeMonitor.Delay);
							}
							result = false;
						}
						packetRows.Clear();
						packetIDs.Clear();
					}
					// Runs after each flushed packet, whether it succeeded or not.
					TSSystemMemory.FreePhysicalMemory();
				}
			}
			DateTime endTime = DateTime.Now;
			if ( TSSettingsEx.LogEnabled )
				TSLogger.LogData( "DataSynchronization.Synchronizer::SynchronizeClientModified",
					string.Format( "FolderID: {0}; Items count: {1}; Duration: {2}", folderID, items != null ? items.Rows.Count : 0, Functions.TimeSpan2String( endTime.Subtract( startTime ) ) ) );
			return result;
		}
		#endregion bool SynchronizeClientModified( int folderID, DataTable items, DateTime since, SynchronizationType type, DoWorkEventArgs e )

		private void UploadNewItems(List<int> newItems)
		{

		}

		private void UpdateExistingItems(List<int> existingItems)
		{
			
		}

		#region bool TransferItem_CS( ref int id, int parentID, int classID, bool accessOK, SynchronizationType type, DoWorkEventArgs e )
		/// <summary>
		/// Uploads one local item and writes the server's new ID back through id. Without access it
		/// reports OnAccessDenied and returns false; other failures, except connection and fatal
		/// ones, go to OnItemSaveFailed and return false. TransferItem's own result is returned
		/// otherwise, and the local adapter made here is disposed on each exit.
		/// </summary>
		private bool TransferItem_CS( ref int id, int parentID, int classID, bool accessOK, SynchronizationType type, DoWorkEventArgs e )
		{
			IItemAdapter remAdapter = null;
			IItemAdapter locAdapter = null;
			bool saveOK = true;

			try
			{
				//save folder to the client without favorites
				remAdapter = (IItemAdapter)ClassFactory.GetRemoteDataAdapter( classID );
				locAdapter = (IItemAdapter)ClassFactory.GetLocalDataAdapter( classID );
				((ItemAdapter)locAdapter).Connection = this.Connection;

				TSItem item = (TSItem)ClassFactory.CreateClass( classID );
				item.DataAdapter = locAdapter;

				// The item is loaded only so handlers get a complete object to report.
				if ( !accessOK )
				{ //(no permissions)
					item.DataAdapter = locAdapter;
					item.GetItem( id );
					events.OnAccessDenied( item );
					item.DropItem();
					item = null;
					return false;
				}
				else
				{
					try
					{
						// Default is passed as the type whatever type the caller gave.
						saveOK = this.TransferItem( item, id, locAdapter, remAdapter, TransferType.ClientServer, SynchronizationType.Default, e );

						id = item.ItemID;
					}
					catch ( ConnectionException ex )
					{
						throw ex;
					}
					catch ( SynchronizationFatalException )
					{
						throw;
					}
					catch ( Exception exception1 )
					{
						// The handler's return value is ignored here; retries happen only inside
						// TransferItem.
						events.OnItemSaveFailed( item, exception1 );
						return false;
					}
				}

				if ( item != null )
				{
					item.DropItem();
					item = null;
				}
			}
			finally
			{
				if ( locAdapter != null )
				{
					locAdapter.Dispose();
				}
			}
			return saveOK;
		}
		#endregion bool TransferItem_CS( ref int id, int parentID, int classID, bool accessOK, SynchronizationType type, DoWorkEventArgs e )

		/// <summary>
		/// Registers a server class locally: the class and its fields are read from the server,
		/// superclasses are loaded first by recursion until one is already known, and the
		/// definition is written through the local class-builder adapter. Update errors are
		/// ignored, and ClassFactory registers the class only if it is still unknown afterwards.
		/// </summary>
		protected void LoadClass( int classID )
		{
			TSClassBuilder builder = new TSClassBuilder();
			builder.DataAdapter = new RemoteClassBuilderAdapter();
			builder.GetClass( classID );
			if ( ClassFactory.GetClassInfo( builder.SuperClassID ) == null )
				this.LoadClass( builder.SuperClassID );
			builder.GetFields( classID );
			builder.DataAdapter = (IClassBuilderAdapter)ClassFactory.GetLocalDataAdapter( ClassGUID.ClassBuilder );
			((ClassBuilderAdapter)builder.DataAdapter).Connection = this.Connection;
			// SetNew makes Update insert the definition rather than change one.
			builder.SetNew();
			try
			{
				builder.Update();
			} 
			catch {}
			if ( ClassFactory.GetClassInfo( classID ) == null )
				ClassFactory.RegisterClass( builder.ClassID, builder.ClassName, builder.SuperClassID, builder.ClassGUID );
		}

		#region bool TransferNewItem( int itemID, int classID, SynchronizationType type, DoWorkEventArgs e )
		/// <summary>
		/// Downloads one server item through TransferItem and raises OnItemAdded only when
		/// TransferItem returns true; a false return there, a handled duplicate, still gives true
		/// here. Transfer errors set an error marker and return false, while connection and fatal
		/// errors propagate.
		/// </summary>
		private bool TransferNewItem( int itemID, int classID, SynchronizationType type, DoWorkEventArgs e )
		{
			bool saveOK = true;
			// Personal sync only transfers class 10; other classes report success without doing
			// anything.
			if ( ( type == SynchronizationType.Personal ) && ( classID != 10 ) )
			{
				return true;
			}
			// Unknown classes are registered from the server schema, superclasses first.
			if ( ClassFactory.GetClassInfo( classID ) == null )
				this.LoadClass( classID );
			IItemAdapter remAdapter = (IItemAdapter)ClassFactory.GetRemoteDataAdapter( classID );
			// Without a class-specific remote adapter the generic item adapter is used.
			if ( remAdapter == null )
				remAdapter = this.ItemRemoteAdapter;
			IItemAdapter locAdapter = this.ItemLocalAdapter;
			TSItem item = null;
			// A class ClassFactory cannot instantiate falls back to a generic item bound to the
			// class's table.
			try { item = (TSItem)ClassFactory.CreateClass( classID ); } 
			catch
			{
				item = new TSGenericClass();
				item.ClassID = classID;
				item.TableName = ClassFactory.GetClassInfo(classID).TableName;
			}

			try
			{
				try
				{
					if ( this.TransferItem( item, itemID, remAdapter, locAdapter, TransferType.ServerClient, type, e ) )
					{
						events.OnItemAdded( item.ParentID, item, (int)type );
					}
				}
				catch ( ConnectionException )
				{
					throw;
				}
				catch ( Exception exception1 )
				{
					SyncUpdater.SetErrorMarker( item.ItemID, item.ParentID, null );
					if ( exception1 is SynchronizationFatalException )
						throw;
					TSLogger.LogError( "TeamServer.Client.DataSynchronization::Synchronizer::TransferNewItem", exception1 );
					return false;
				}
			}
			finally
			{
				if ( item != null )
				{
					item.DropItem();
					item = null;
				}
			}
			return saveOK;
		}
		#endregion bool TransferNewItem( int itemID, int classID, SynchronizationType type, DoWorkEventArgs e )

		#region void SetAsSumbitted( object ds )
		/// <summary>
		/// Obsolete with error true turns any call resolved to an object overload into a compile
		/// error, steering callers to the DataSet overloads.
		/// </summary>
		[ Obsolete( "SetAsSumbitted(DataSet)", true ) ]
		private void SetAsSumbitted( object ds )
		{
			SyncUpdater.SetAsSumbitted( ds );
		}

		private void SetAsSumbitted( DataSet ds )
		{
			SyncUpdater.SetAsSumbitted( ds );
		}
		#endregion void SetAsSumbitted( object ds )

		#region void RemoveSumbitted( object ds )
		[ Obsolete( "RemoveSumbitted(DataSet)", true ) ]
		private void RemoveSumbitted( object ds )
		{
			SyncUpdater.RemoveSubmitted( ds );
		}

		private void RemoveSumbitted( DataSet ds )
		{
			SyncUpdater.RemoveSubmitted( ds );
		}
		#endregion void RemoveSumbitted( object ds )

		#region void SynchronizeAttachments( TSItem itemNew, TSItem itemOld )
		/// <summary>
		/// Copies itemNew's attachment bodies to the direction's destination, the local file store
		/// on download or the server on upload. Each attachment not counted as transferred is
		/// re-marked as an insert, its body is read through itemNew's own adapter and uploaded. On
		/// upload, negative body IDs are replaced by the returned ID and the pairs are written
		/// locally with one UpdateID after the loop.
		/// </summary>
		private void SynchronizeAttachments( TSItem itemNew, TSItem itemOld, TransferType isServerClient, DoWorkEventArgs e )
		{
			IFileAdapter adapter = null;
			if ( isServerClient == TransferType.ServerClient )
			{
				adapter = (IFileAdapter)ClassFactory.GetLocalDataAdapter( (int)ClassesID.File );
				((FileAdapter)adapter).Connection = this.Connection;
			} 
			else 
			{
				adapter = (IFileAdapter)ClassFactory.GetRemoteDataAdapter( (int)ClassesID.File );
			}

			itemNew.SetModified();
			if ( itemNew.Attachment.MoveToIndex( 0 ) )
			{
				DataTable tbodies = new DataTable( TSCommon.cstrTableBodies );
				tbodies.Columns.Add( TSCommon.cstrColumnEntryID, typeof( int ) );
				tbodies.Columns.Add( TSCommon.cstrColumnID, typeof( int ) );
				DataSet ds = new DataSet();
				ds.Tables.Add( tbodies );
				do
				{
					CanSleep();
					if ( bw.CancellationPending )
					{
						e.Cancel = true;
						return;
					}
					bool attachmentTransfered;
					// Positive attachment IDs are already transferred unless an old item says
					// otherwise.
					attachmentTransfered = ( itemNew.Attachment.AttachmentID > 0 );
					if ( itemOld != null )
					{
						attachmentTransfered = itemOld.Attachment.MoveTo( itemNew.Attachment.AttachmentID )
							&& ( itemOld.Attachment.CurrentRow[ TSCommon.cstrColumnBodyID ] == itemNew.Attachment.CurrentRow[ TSCommon.cstrColumnBodyID ] );
					}
					if ( !attachmentTransfered )
					{
						// SetAdded works only on an Unchanged row, so AcceptChanges comes first;
						// the row then saves as an insert whatever its earlier state.
						itemNew.Attachment.CurrentRow.AcceptChanges();
						itemNew.Attachment.CurrentRow.SetAdded();
						int bodyId = Convert.ToInt32( itemNew.Attachment.CurrentRow[ TSCommon.cstrColumnBodyID ] );
						IItemAdapter adapterNew = itemNew.DataAdapter;
						byte[] bytes = adapterNew.GetAttachmentBody( itemNew.ItemID, bodyId );

						CanSleep();
						if ( bw.CancellationPending )
						{
							e.Cancel = true;
							bytes = null;
							return;
						}

						int id = adapter.UploadFile( bodyId, itemNew.Attachment.FileName, 0, bytes );

						bytes = null;
						if ( isServerClient == TransferType.ClientServer )
						{
							// tbodies holds the new ID in EntryID and the old negative ID in ID.
							if ( bodyId < 0 )
							{
								itemNew.Attachment.CurrentRow[ TSCommon.cstrColumnBodyID ] = id;
								DataRow row1 = tbodies.NewRow();
								row1[ TSCommon.cstrColumnEntryID ] = id;
								row1[ TSCommon.cstrColumnID ] = bodyId;
								tbodies.Rows.Add( row1 );
							}
						}
					}
				} while( itemNew.Attachment.MoveNext() );
				if ( isServerClient == TransferType.ClientServer )
				{
					lock ( DBConnection.LockObject )
					{
						localAdapter.UpdateID( itemNew.ItemID, itemNew.ItemID, itemNew.ClassID, ds );
					}
				}
				if ( ds != null )
				{
					tbodies = null;
					ds.Dispose();
					ds = null;
				}
			}
		}
		#endregion void SynchronizeAttachments( TSItem itemNew, TSItem itemOld )

		#region void SynchronizeAttachments( DataSet packet, DataSet sbmt, int type, TransferType downTransferType )
		/// <summary>
		/// Packet form of the attachment copy: for each attachment row it decides whether the body
		/// is already at the destination, and if not reads it through downloadAdapter and uploads
		/// it through the destination file adapter. On upload each negative body ID is replaced by
		/// the server's and the accumulated pairs are written locally after every row.
		/// </summary>
		private void SynchronizeAttachments( DataSet itemsNew, DataSet itemsOld, int classID, TransferType isServerClient, IItemAdapter downloadAdapter, DoWorkEventArgs e )
		{
			IFileAdapter adapter = null;
			if ( isServerClient == TransferType.ServerClient )
			{
				adapter = (IFileAdapter)ClassFactory.GetLocalDataAdapter( (int)ClassesID.File );
				((FileAdapter)adapter).Connection = this.Connection;
			} 
			else 
			{
				adapter = (IFileAdapter)ClassFactory.GetRemoteDataAdapter( (int)ClassesID.File );
			}
			TSItem.SetModified( itemsNew );
			Thread.Sleep(TSSystemTimeMonitor.Delay);
			DataTable tAttachments = itemsNew.Tables[ TSCommon.cstrTableAttachments ];
			DataTable tAttachmentsOld = null;
			if ( tAttachments != null && tAttachments.Rows.Count > 0 )
			{   // check on null - tab is NULL when 1st profile is saving
				DataTable tbodies = new DataTable( TSCommon.cstrTableBodies );
				tbodies.Columns.Add( TSCommon.cstrColumnEntryID, typeof( int ) );
				tbodies.Columns.Add( TSCommon.cstrColumnID, typeof( int ) );
				DataSet ds = new DataSet();
				ds.Tables.Add( tbodies );
				try
				{
					foreach( DataRow row in tAttachments.Rows )
					{
						CanSleep();
						if ( bw.CancellationPending )
						{
							e.Cancel = true;
							return;
						}
						int entryID = Convert.ToInt32( row[TSCommon.cstrColumnEntryID] );
						int itemID = Convert.ToInt32(row[TSCommon.cstrColumnItemID] );
						bool attachmentTransfered = false;
						if ( isServerClient == TransferType.ClientServer )
						{
							// On upload, positive entry IDs already exist on the server.
							attachmentTransfered = ( entryID > 0 );
						}

						// On download a row counts as transferred only when the old packet has the
						// same entry with the same body ID. Example: entry 7 with body 12 on both
						// sides is skipped; if the server row now has body 15, the body is
						// downloaded again.
						if ( itemsOld != null )
						{
							if ( itemsOld.Tables[ 0 ].Rows.Count > 0 )
							{
								tAttachmentsOld = itemsOld.Tables[ TSCommon.cstrTableAttachments ];
								if ( tAttachmentsOld != null )
								{
									DataRow[] rws = tAttachmentsOld.Select( TSCommon.cstrColumnEntryID + " = " + entryID.ToString() );
									attachmentTransfered = ( rws.Length > 0 ) && ( Convert.ToInt32( row[TSCommon.cstrColumnBodyID] ) == Convert.ToInt32( rws[0][TSCommon.cstrColumnBodyID] ) );
								}
							}
						}
						if ( !attachmentTransfered )
						{
							// As in the single-item overload, the row becomes an insert.
							row.AcceptChanges();
							row.SetAdded();
							int bodyId = Convert.ToInt32( row[ TSCommon.cstrColumnBodyID ] );
							string fileName = Convert.ToString( row[ TSCommon.cstrColumnFileName ]);
							byte[] bytes = downloadAdapter.GetAttachmentBody( itemID, bodyId );
							Thread.Sleep( TSSystemTimeMonitor.Delay );

							// A null body is skipped without error and without changing the row's
							// body ID.
							if ( bytes != null )
							{
								CanSleep();
								if ( bw.CancellationPending )
								{
									e.Cancel = true;
									bytes = null;
									return;
								}
								int id = adapter.UploadFile( bodyId, fileName, 0, bytes );
								Thread.Sleep(TSSystemTimeMonitor.Delay);
								bytes = null;
								if ( isServerClient == TransferType.ClientServer )
								{
									// Negative body IDs are local-only; the uploaded ID replaces
									// them and the pair is recorded for UpdateID.
									if ( bodyId < 0 )
									{
										// A negative ID back from the upload means the body was
										// not stored.
										if ( id < 0 )
											throw new Exception( "Attachment's Body sending failed." );
										row[ TSCommon.cstrColumnBodyID ] = id;
										DataRow row1 = tbodies.NewRow();
										row1[ TSCommon.cstrColumnEntryID ] = id;
										row1[ TSCommon.cstrColumnID ] = bodyId;
										tbodies.Rows.Add( row1 );
									}
								}
							}
						}
						if ( isServerClient == TransferType.ClientServer )
						{
							lock ( DBConnection.LockObject )
							{
								// Called after every row, not once per packet, with the
								// accumulated ds, including rows that needed no transfer.
								localAdapter.UpdateID( itemID, itemID, classID, ds );
							}
						}
					}
				} 
				finally 
				{
					if ( ds != null )
					{
						tbodies.Clear();
						tbodies = null;
						tbodies = null;
						ds.Clear();
						ds.Dispose();
						ds = null;
					}
				}
			}
		}
		#endregion void SynchronizeAttachments( DataSet packet, DataSet sbmt, int type, TransferType downTransferType )

		#region void SynchronizeItems( TSItem itemOld, TSItem itemNew, TransferType isServerClient )
		/// <summary>
		/// Prepares itemNew to replace itemOld: old-only attachments and properties become deleted
		/// rows in itemNew, and new properties are matched to old ones by entry ID, then by name.
		/// Example: old attachments with entries 1 and 2 against a new set holding only 1 leave
		/// entry 2 in the new table as a Deleted row, so a later save removes it.
		/// </summary>
		private void SynchronizeItems( TSItem itemOld, TSItem itemNew, TransferType isServerClient )
		{
			// Attachments
			DataTable tOldAttch = itemOld.DataSet.Tables[ TSCommon.cstrTableAttachments ];
			DataTable tNewAttch = itemNew.DataSet.Tables[ TSCommon.cstrTableAttachments ];
			// Attachments and properties present only in the old set are imported and marked
			// Deleted, so saving removes them.
			foreach( DataRow row in tOldAttch.Rows )
			{
				if ( tNewAttch.Select( TSCommon.cstrColumnEntryID + " = " + row[ TSCommon.cstrColumnEntryID ] ).Length == 0 )
				{
					tNewAttch.ImportRow( row );
					DataRow[] newrow = tNewAttch.Select( TSCommon.cstrColumnEntryID + " = " + row[ TSCommon.cstrColumnEntryID ] );
					// AcceptChanges before Delete makes the imported row Deleted rather than
					// Detached, so it is still sent as a delete.
					newrow[0].AcceptChanges();
					newrow[0].Delete();
				}
			}

			DataTable t = itemNew.DataSet.Tables[ TSCommon.cstrTableCustomProperties ];
			DataTable to = itemOld.DataSet.Tables[ TSCommon.cstrTableCustomProperties ];
			ArrayList al = new ArrayList();
			foreach ( DataRow row in t.Rows )
			{
				// Detached and deleted rows are skipped first, because reading a field of a
				// deleted row throws.
				if ( row.RowState != DataRowState.Detached && row.RowState != DataRowState.Deleted &&
					to.Select( TSCommon.cstrColumnEntryID + " = " + row[ TSCommon.cstrColumnEntryID ] ).Length == 0 )
				{
					row.AcceptChanges();
					// New properties matched by name reuse the old entry ID and become
					// modifications instead of inserts.
					DataRow[] orows = to.Select( TSCommon.cstrColumnName + " = \'" + Convert.ToString( row[ TSCommon.cstrColumnName ] ).Replace( "'", "''" ) + "\'" );
					if ( orows.Length > 0 )
					{
						row.SetModified();
						row[ TSCommon.cstrColumnEntryID ] = orows[0][ TSCommon.cstrColumnEntryID ];
					}
					else
					{
						row.SetAdded();
					}
				}
			}
			foreach ( DataRow row in to.Rows )
			{
				if ( row.RowState != DataRowState.Detached && row.RowState != DataRowState.Deleted &&
					t.Select( TSCommon.cstrColumnEntryID + " = " + row[ TSCommon.cstrColumnEntryID ] ).Length == 0 )
				{
					t.ImportRow( row );
					DataRow[] newrow = t.Select( TSCommon.cstrColumnEntryID + " = " + row[ TSCommon.cstrColumnEntryID ] );
					newrow[0].AcceptChanges();
					newrow[0].Delete();
				}
			}

			tOldAttch = null;
			tNewAttch = null;
			t = null;
			to = null;
		}
		#endregion void SynchronizeItems( TSItem itemOld, TSItem itemNew, TransferType isServerClient )
        
		#region void SynchronizeItems( DataSet itemsOld, DataSet itemsNew, TransferType isServerClient )
		/// <summary>
		/// Packet form: same steps, tolerant of missing attachment or property tables, and matching
		/// properties by ItemID and name because one packet holds several items. Direction matters
		/// only when names match under another entry ID: on upload the new row takes the old entry
		/// ID as a modification, and on download the new row is added and the old row queued for
		/// deletion.
		/// </summary>
		private void SynchronizeItems( DataSet itemsOld, DataSet itemsNew, TransferType isServerClient )
		{
            
			// Attachments
			DataTable tOldAttch = null;
			DataTable tNewAttch = null;
			DataTable t = null;
			DataTable to = null;
			try
			{
				tOldAttch = itemsOld.Tables[ TSCommon.cstrTableAttachments ];
				tNewAttch = itemsNew.Tables[ TSCommon.cstrTableAttachments ];
				if ( ( tOldAttch != null ) && ( tNewAttch != null ) )
				{
					foreach( DataRow row in tOldAttch.Rows )
					{
						if ( tNewAttch.Select( TSCommon.cstrColumnEntryID + " = " + row[ TSCommon.cstrColumnEntryID ] ).Length == 0 )
						{
							tNewAttch.ImportRow( row );
							DataRow[] newrow = tNewAttch.Select( TSCommon.cstrColumnEntryID + " = " + row[ TSCommon.cstrColumnEntryID ] );
							newrow[0].AcceptChanges();
							newrow[0].Delete();
						}
					}
				}

				// Custom properties
				t = itemsNew.Tables[ TSCommon.cstrTableCustomProperties ];
				to = itemsOld.Tables[ TSCommon.cstrTableCustomProperties ];
				ArrayList al = new ArrayList();
				if ( ( to != null ) && ( t != null ) )
				{
					foreach ( DataRow row in t.Rows )
					{
						if ( row.RowState != DataRowState.Detached && row.RowState != DataRowState.Deleted &&
							to.Select( TSCommon.cstrColumnEntryID + " = " + row[ TSCommon.cstrColumnEntryID ] ).Length == 0 )
						{
							row.AcceptChanges();
							// Matching uses both ItemID and name because packets hold several
							// items.
							DataRow[] orows = to.Select( string.Format( "{0} = {1}  AND {2}= '{3}'", TSCommon.cstrColumnItemID, row[TSCommon.cstrColumnItemID], TSCommon.cstrColumnName, Convert.ToString( row[ TSCommon.cstrColumnName ] ).Replace( "'", "''" ) ) );
							if ( orows.Length > 0 )
							{
								if ( isServerClient == TransferType.ClientServer )
								{
									row.SetModified();
									try
									{
										row[ TSCommon.cstrColumnEntryID ] = orows[0][ TSCommon.cstrColumnEntryID ];
									}
									catch {}
								}
								else
								{
									// On download, a same-named property with another entry ID is
									// re-added under the server's ID and the local one is deleted.
									if ( row[ TSCommon.cstrColumnEntryID ] != orows[0][ TSCommon.cstrColumnEntryID ] )
									{
										if ( TSSettingsEx.LogEnabled )
											TSLogger.LogData( "Synchronizer.cs:SynchronizeItems:CProperties", "Server and Client tables contain property with same name, and different entryid's. Enforcing server id." );
										row.SetAdded();
										al.Add( orows[0] );
									}
								}
							}
							else
							{
								row.SetAdded();
							}
						}
					}
					// Each queued old row is copied into the new table and deleted there, so the
					// save removes the local entry, and is deleted in the old table too, which
					// makes the pass below skip it.
					foreach ( DataRow row in al )
					{
						try
						{
							t.ImportRow( row );
							DataRow[] newrow = t.Select( TSCommon.cstrColumnEntryID + " = " + row[ TSCommon.cstrColumnEntryID ] );
							newrow[0].AcceptChanges();
							newrow[0].Delete();
							row.Delete();
						}
						catch
						{
							throw;
						}
					}

					foreach ( DataRow row in to.Rows )
					{
						if ( row.RowState != DataRowState.Detached && row.RowState != DataRowState.Deleted &&
							t.Select( TSCommon.cstrColumnEntryID + " = " + row[ TSCommon.cstrColumnEntryID ] ).Length == 0 )
						{
							t.ImportRow( row );
							DataRow[] newrow = t.Select( TSCommon.cstrColumnEntryID + " = " + row[ TSCommon.cstrColumnEntryID ] );
							newrow[0].AcceptChanges();
							newrow[0].Delete();
						}
					}
				} // if
			} 
			catch 
			{
				throw;
			}
			tOldAttch = null;
			tNewAttch = null;
			t = null;
			to = null;
		}
		#endregion void SynchronizeItems( TSItem itemOld, TSItem itemNew,	TransferType isServerClient )

		#region void SubmitItemChanges( TSItem item, DataSet updatedDS, TransferType isServerClient, DateTime lastSynchTime )
		/// <summary>
		/// Applies updatedDS to item and copies the bodies of attachments that are neither
		/// unchanged nor deleted: each is downloaded to a temp file and uploaded through the
		/// destination file adapter. On upload a negative body ID is replaced in the item and in
		/// every updatedDS attachment row that used it, and the pairs are written locally with one
		/// UpdateID.
		/// </summary>
		private void SubmitItemChanges( TSItem item, DataSet updatedDS, TransferType isServerClient, DateTime lastSynchTime )
		{
			IItemAdapter itemAdapter = null;
			if (isServerClient == TransferType.ServerClient)
			{
				itemAdapter = (IItemAdapter)ClassFactory.GetRemoteDataAdapter(item.ClassID);
			}
			else
			{
				itemAdapter = (IItemAdapter)ClassFactory.GetLocalDataAdapter(item.ClassID);
				((ItemAdapter)itemAdapter).Connection = this.Connection;
			}

			IFileAdapter adapter = null;
			if ( isServerClient == TransferType.ServerClient )
			{
				adapter = (IFileAdapter)ClassFactory.GetLocalDataAdapter( (int)ClassesID.File );
				((FileAdapter)adapter).Connection = this.Connection;
			} 
			else 
			{
				adapter = (IFileAdapter)ClassFactory.GetRemoteDataAdapter( (int)ClassesID.File );
			}

   item.Refresh( updatedDS );
   item.DataAdapter = itemAdapter;
   item.RefreshAttachments( updatedDS.Tables[ TSCommon.cstrTableAttachments ], lastSynchTime );

   DataSet ds2 = new DataSet();

   if( item.Attachment.MoveToIndex( 0 ) )
   {
    DataTable tbodies = new DataTable( TSCommon.cstrTableBodies );
    tbodies.Columns.Add( TSCommon.cstrColumnEntryID, typeof( int ) );
    tbodies.Columns.Add( TSCommon.cstrColumnID, typeof( int ) );
    ds2.Tables.Add( tbodies );

    do
    {
		System.Windows.Forms.Application.DoEvents();
     if ( item.Attachment.CurrentRow.RowState != DataRowState.Unchanged && item.Attachment.CurrentRow.RowState != DataRowState.Deleted )
     {
      // Path of attachment
      
      string strPathAttch = item.Attachment.DownloadBodyToTemp();

						int bodyID = Convert.ToInt32( item.Attachment.CurrentRow[TSCommon.cstrColumnBodyID] );
      // Transfer file
      int id = 0;
						using( TSFile file = new TSFile() )
        id = file.UploadFile( 
         item.Attachment.FileName, strPathAttch, 
							null,//		event handler
         adapter, // adapter
         Convert.ToInt32( item.Attachment.CurrentRow[TSCommon.cstrColumnBodyID] ) );

      // Store tsBodies (id = 0?) mapping [BodyID, FileID]
						if ( ( isServerClient == TransferType.ClientServer ) && ( Convert.ToInt32( item.Attachment.CurrentRow[TSCommon.cstrColumnBodyID] ) < 0 ) )
      {
       // Rows are found by the old body ID before it changes, so every row sharing that body moves
       // to the new ID together.
       DataRow[] rwAttch_Items = updatedDS.Tables[ TSCommon.cstrTableAttachments ].Select( TSCommon.cstrColumnBodyID + " = " + bodyID );
       item.Attachment.CurrentRow[TSCommon.cstrColumnBodyID] = id;
       foreach( DataRow rwAttch in rwAttch_Items )
        rwAttch[ TSCommon.cstrColumnBodyID ] = id;

       DataRow rw = tbodies.NewRow();
						rw[ TSCommon.cstrColumnEntryID ] = id;
						rw[ TSCommon.cstrColumnID ] =  item.Attachment.CurrentRow[TSCommon.cstrColumnBodyID];
       tbodies.Rows.Add( rw );
      }
     }
    }while( item.Attachment.MoveNext() );

    if( isServerClient == TransferType.ClientServer )
    {
				    lock( DBConnection.LockObject )
				    {
				     this.localAdapter.UpdateID( item.ItemID, item.ItemID, item.ClassID, ds2 );
				    }
    }
    tbodies = null;
   }
				if ( ds2 != null )
				{
					ds2.Dispose();
					ds2 = null;
				}
		}
		#endregion void SubmitItemChanges( TSItem item, TransferType isServerClient )

		#region void SynchronizeServerAdded( int parentID, DataTable items, DateTime lastSyncTime, bool synchronizationOn, SynchronizationType type, DoWorkEventArgs e )
		/// <summary>
		/// Downloads a folder's server changes in packets of one class. With synchronizationOn,
		/// items marked for server-to-client transfer are merged into the change list first. Each
		/// packet is fetched from the server, trimmed of items the server no longer returns,
		/// checked for duplicates and local changes, then its attachments are downloaded,
		/// local-only parts marked deleted, and the packet saved, with handlers told of each added
		/// or modified item. Returns false if any packet failed.
		/// </summary>
		protected bool SynchronizeServerAdded( int parentID, DataTable items, DateTime lastSyncTime, bool synchronizationOn, SynchronizationType type, DoWorkEventArgs e )
		{
			bool result = true;
			bool detailFailed = true;
			DateTime t1 = DateTime.Now;
			if ( synchronizationOn )
			{
				DataTable dt = SyncUpdater.GetSCMarkedItems( parentID );
				try
				{
					// Primary key on ItemID lets Merge fold marked items into matching rows; if
					// the key already exists the failure is ignored.
					items.Constraints.Add( "PK", items.Columns[ TSCommon.cstrColumnItemID ], true );
				} 
				catch
				{
				}
				CanSleep();
				if ( bw.CancellationPending )
				{
					e.Cancel = true;
					return false;
				}

				// Marked rows without ClassID are filled in from the server before merging.
				DataRow[] removedRows = dt.Select( "ClassID IS NULL" );
				if ( removedRows.Length > 0 )
				{
					int[] ids = new int[removedRows.Length];
					for ( int i = 0; i < removedRows.Length; i++ )
					{
						ids[i] = Convert.ToInt32( removedRows[i][ TSCommon.cstrColumnItemID ] );
					}
					// Only ItemID and ClassID are requested for those rows, which is all the
					// packet loop reads besides the change time.
					DataTable t = this.ContainerRemoteAdapter.GetChildItems( parentID, ids, TSCommon.cstrColumnItemID + ", " + TSCommon.cstrColumnClassID );
					dt.Merge( t );
					t.Clear();
					t.Dispose();
					t = null;
					Thread.Sleep(TSSystemTimeMonitor.Delay);
				}
				// Rows without a matching ItemID are appended after the change rows, so the packet
				// walk reaches them last.
				items.Merge( dt );
				dt.Clear();
				dt.Dispose();
				dt = null;
			}

			int count = items.Rows.Count;
			List<int> packetIDs = new List<int>();
			List<DataRow> packetRows = new List<DataRow>();
			for ( int i = 0; i < count; i++ )
			{
				CanSleep();
				if ( bw.CancellationPending )
				{
					e.Cancel = true;
					return false;
				}

				result = false;
				DataRow row = items.Rows[ i ];
               
				int itemID = Convert.ToInt32(row[ TSCommon.cstrColumnItemID ]);
				int classID = Convert.ToInt32(row[ TSCommon.cstrColumnClassID ]);
				packetIDs.Add( itemID ); // collect details for packet
				packetRows.Add( row );
				
				// Same flush rule as the client side: the packet is full, this is the last row, or
				// the class changes on the next row.
				if ( ( packetIDs.Count >= packetSize ) || ( i == items.Rows.Count - 1 ) || ( classID != Convert.ToInt32( items.Rows[ i + 1 ][ TSCommon.cstrColumnClassID ] ) ) )
				{ // finalize packet containing items with classID
				      
					DataSet packet  = null;
					DataSet item2Mrg = null;
					try
					{
						// Progress is reported once per packet, with the index of its last row.
						events.OnSynchronizationProgress( parentID, i + 1, count, true );

						// Request items details
						IItemAdapter remAdapter = (IItemAdapter)ClassFactory.GetRemoteDataAdapter( classID );
						IItemAdapter locAdapter = new SItemAdapter( this.Connection );
						if ( locAdapter == null )
						{
							locAdapter = this.ItemLocalAdapter;
						} 
						int[] ids = new int[packetIDs.Count];
						packetIDs.CopyTo( ids );
						Hashtable ht = null;
						DataTable tbl = null;

						try
						{
							item2Mrg = remAdapter.GetWholeItems( ids, classID );
							CanSleep();
							if ( bw.CancellationPending )
							{
								e.Cancel = true;
								return false;
							}
							if ( item2Mrg != null )
							{
								tbl = item2Mrg.Tables[ TSCommon.cstrTableItems ];
								if ( tbl != null )
								{
									// The server returned fewer rows than were requested. Missing
									// IDs stop being synchronized locally, and the rest are
									// rebuilt into packetIDs. The reverse walk keeps RemoveAt
									// indexes valid.
									if ( tbl.Rows.Count != packetRows.Count )
									{
										packetIDs.Clear();
										for ( int t = packetRows.Count-1; t>=0 ; t-- )
										{
											int skippedID = Convert.ToInt32(packetRows[t][TSCommon.cstrColumnItemID]);
											DataRow[] skippRows = tbl.Select(TSCommon.cstrColumnItemID+" = "+skippedID);
											if ( ( skippRows == null ) || ( skippRows.Length == 0 ) )
											{ // remove skipped ids from SCMarked table...
												try
												{
													this.localAdapter.StopSynchronize(skippedID);
													Thread.Sleep(TSSystemTimeMonitor.Delay);
													if ( classID == (int)ClassesID.Folder )
														events.OnFolderStopSynchronizing( parentID, skippedID, type );
												} // there may got an exception when folder got deleted during session/sync 
												catch ( Exception ex )
												{
													TSLogger.LogError( string.Format( "Unable to stop synchronizing folder {0}", skippedID ), ex );
													SyncUpdater.SetErrorMarker( skippedID, parentID, null );
												}
												packetRows.RemoveAt(t);
											}else
												packetIDs.Add(skippedID);
										}
										// ids keeps its original length, so when items were
										// skipped the tail still holds stale IDs beyond
										// packetIDs.Count.
										if ( packetIDs.Count != ids.Length )
											packetIDs.CopyTo(ids);
										CanSleep();
										if ( bw.CancellationPending )
										{
											e.Cancel = true;
											return false;
										}
									}//if
								}
								else
								{
									throw new Exception( "Dataset returned is invalid." );
								}
							}

							else
							{
								throw new Exception( "Dataset returned is invalid." );
							}
                            
						} 
						catch ( ConnectionException) 
						{
							throw;
						}
						catch ( Exception ex ) 
						{
							// A fetch error marks every ID in the packet, drops the packet, makes
							// the method report failure and moves to the next row; the finally
							// still frees the datasets.
							TSLogger.LogError( "Error retrieving items dataset.", ex );
							foreach( DataRow ro in packetRows )
							{
								int id = Convert.ToInt32( ro[ TSCommon.cstrColumnItemID ] );
								SyncUpdater.SetErrorMarker( id, parentID, null );
							}
							packetIDs.Clear();
							packetRows.Clear();							
							detailFailed = false;
							continue;
						}
						CanSleep();
						if ( bw.CancellationPending )
						{
							e.Cancel = true;
							return false;
						}

						tbl = item2Mrg.Tables[ TSCommon.cstrTableItems ];
						// Exists returns a Hashtable keyed by ItemID; a non-empty result sends the
						// packet through the per-item pass below.
						ht = locAdapter.Exists( TSCommon.cstrTableItems, tbl, TSCommon.cstrColumnItemID );

						CanSleep();
						if ( bw.CancellationPending )
						{
							e.Cancel = true;
							return false;
						}

						if ( ht.Count > 0)
						{
							// Save duplicates
							TSItem item = (TSItem)ClassFactory.CreateClass( classID );
							packetIDs.Clear();
							// Walking backward keeps RemoveAt indexes valid. Items that are not
							// duplicates get an error marker now and FixErrorMarker is called for
							// them once saved below, so a failure in between leaves them marked.
							for( int s = packetRows.Count - 1; s >= 0; s-- )
							{
								DataRow ritem = packetRows[ s ];
								int id = Convert.ToInt32( ritem[ TSCommon.cstrColumnItemID ] );
								// The hashtable value marks an item that already exists locally
								// under another identity. If ManageDuplicates returns false, the
								// row is merged back to be saved as a copy; if it returns true,
								// the row leaves the packet.
								if ( (ItemActionsEnums)ht[ id ] == ItemActionsEnums.DuplicateExists )
								{ // duplicate, requires action
									// With removeFromSource true the duplicate's row leaves
									// item2Mrg; it goes back only when ManageDuplicates returns
									// false.
									item.DataSet = GetItemDataSet( item2Mrg, id, true );
									Thread.Sleep(TSSystemTimeMonitor.Delay);
									try
									{
										if ( !ManageDuplicates( item, type, e ) )
										{
											item2Mrg.Merge( item.DataSet );
											packetIDs.Add( id );
											SyncUpdater.SetErrorMarker( id, parentID, null );
										}
										else
										{
											// The folder time is advanced with the packet's last
											// row, not the duplicate's own row.
											UpdateFolderSynchTime( parentID, row, items, i, count );
											packetRows.RemoveAt( s );
										}
									} 
									catch ( Exception ex )
									{
										TSLogger.LogError( "Synchronizer.ManageDuplicates on item " + id, ex );
										SyncUpdater.SetErrorMarker( id, parentID, null );
										packetRows.RemoveAt( s );
										detailFailed = false;
									}
								}
								else
								{
									packetIDs.Add( id );
									SyncUpdater.SetErrorMarker( id, parentID, null );
								}
								CanSleep();
								if ( bw.CancellationPending )
								{
									e.Cancel = true;
									return false;
								}
							}
							item.Dispose();
							item = null;
							ids = new int[packetIDs.Count];
							packetIDs.CopyTo( ids );
						}

						// A packet whose items were all handled as duplicates ends here; the
						// finally frees the datasets.
						if ( packetIDs.Count == 0 )
							continue;

						// Check local items for updates
						try
						{
							// A failure here is only logged, and packet stays as it was.
							packet = locAdapter.GetWholeItems( ids, classID );
						} 
						catch( Exception ex )
						{
							TSLogger.LogError("Synchronizer.cs::Synchronizer.SynchronizeServerAdded",ex);
						}
                        
						int[] idsChanged = SyncUpdater.AreItemsChanged( ids );
					
						if ( idsChanged != null && idsChanged.Length > 0 )
						{ // there are locally updated/conflicted items
							TSItem item = (TSItem)ClassFactory.CreateClass( classID );
							((ItemAdapter)item.DataAdapter).DoNotCheckPermissions = true;
							TSItem itemChanged = (TSItem)ClassFactory.CreateClass( classID );
							foreach ( int id in idsChanged )
							{
								// Both copies are taken out of their datasets, so an item in
								// conflict is left out of the bulk Update below and is settled
								// only by the handler or by ManageConflicts.
								item.DataSet = GetItemDataSet( packet, id, true );
								if ( item.CurrentRow != null )
								{
									itemChanged.DataSet = GetItemDataSet( item2Mrg, id, true );
									if ( itemChanged.CurrentRow != null )
									{
										TSItem itemNew = events.OnItemConflict( item, itemChanged );
											// A handler that returns a new item takes over the
											// conflict; otherwise ManageConflicts resolves it and
											// the error marker is cleared.
											if ( ( itemNew == null ) && ManageConflicts( item, itemChanged, type, e ) )
											{
												DataRow[] rws = items.Select( TSCommon.cstrColumnItemID + " = " + id );

												SyncUpdater.FixErrorMarker( id, parentID ); 
												UpdateFolderSynchTime( parentID, rws[0], items, i, count );
											}
									} 
									else 
									{ // Server doesn't return the item. So stop synchronizing it
										this.localAdapter.StopSynchronize( id );
									}
								}
							}
							item.Dispose();
							item = null;
							itemChanged.Dispose();
							itemChanged = null;
						}
						
						// Transfer attachments
						this.SynchronizeAttachments(item2Mrg, packet, classID, TransferType.ServerClient, remAdapter, e);
						CanSleep();
						if ( bw.CancellationPending )
						{
							e.Cancel = true;
							return false;
						}
						// Transfer items
						this.SynchronizeItems(packet, item2Mrg, TransferType.ServerClient);
						CanSleep();
						if ( bw.CancellationPending )
						{
							e.Cancel = true;
							return false;
						}

						
						// Synchronize changes
						try
						{
							#region to skip foldersynch recursion
							// For non-Manual types the local SynchOn flag is copied onto incoming
							// folder rows. This stops a server value from switching
							// synchronization on and recursing into subfolders.
							if ( type != SynchronizationType.Manual )
								if ( classID == (int)ClassesID.Folder )
									try
									{
										foreach ( DataRow r in item2Mrg.Tables[ TSCommon.cstrTableFolders].Rows )
										{
											DataRow[] rs = packet.Tables[ TSCommon.cstrTableFolders].Select( TSCommon.cstrColumnItemID + " = " + Convert.ToInt32( r[TSCommon.cstrColumnItemID] ) );
											if ( rs.Length > 0 )
												r[TSCommon.cstrColumnSynchOn] = rs[0][TSCommon.cstrColumnSynchOn];
										}
									}
									catch {}
							#endregion to skip foldersynch recursion
							// One Update saves every item still in the packet.
							locAdapter.Update( item2Mrg );
							result = true;
							CanSleep();
							if ( bw.CancellationPending )
							{
								e.Cancel = true;
								return false;
							}

							// Mark added items
							TSItem itemNewSaved = (TSItem)ClassFactory.CreateClass( classID );
							TSItem itemSaved = (TSItem)ClassFactory.CreateClass( classID );
							foreach ( DataRow ritem in packetRows )
							{
								
								int id = Convert.ToInt32( ritem[ TSCommon.cstrColumnItemID ] );
								itemSaved.DataSet = GetItemDataSet( item2Mrg, id, false );
								DataSet old = GetItemDataSet( packet, id, false );
								// An item removed earlier as a duplicate or conflict has no row
								// here and is skipped.
								if ( itemSaved.DataSet.Tables[ 0 ].Rows.Count == 0 )
								{
									continue;
								}
								// An item also present in the local packet is reported as
								// modified, with its old local copy; otherwise it is reported as
								// added.
								if ( old != null )
								{
									// Modified
									itemNewSaved.DataSet = old;
									events.OnItemModified( parentID, itemSaved, itemNewSaved, (int)type );
								} 
								else 
								{
									// Added
									events.OnItemAdded( parentID, itemSaved, (int)type );
								}
								SyncUpdater.FixErrorMarker( id, parentID );
								UpdateFolderSynchTime( parentID, ritem, items, i, count );
								if ( old != null )
								{
									old.Clear();
									old.Dispose();
									old = null;
								}
								Thread.Sleep(TSSystemTimeMonitor.Delay);
							}
							itemNewSaved.Dispose();
							itemNewSaved = null;
							itemSaved.Dispose();
							itemSaved = null;
						} 
						finally 
						{
							// Submitted marks are removed even when the save or the reporting
							// failed.
							SyncUpdater.RemoveSubmitted( item2Mrg );
							Thread.Sleep(TSSystemTimeMonitor.Delay);
						}
					} 
					catch (ConnectionException) 
					{
						throw;
					}
					catch ( Exception exception )
					{
						TSLogger.LogError( "TeamServer.Client.DataSynchronization.Synchronizer.SynchronizeServerAdded", exception );
						// Remaining packet IDs get error markers; fatal errors still end the whole
						// pass.
						foreach( int i1 in packetIDs )
						{
							SyncUpdater.SetErrorMarker( i1, parentID, null );
						}
						result = false;
						packetIDs.Clear();
						packetRows.Clear();
						if ( exception is SynchronizationFatalException )
							throw;
					}
					finally
					{
						// Free memory objects
						if ( packet != null )
						{
							packet.Clear();
							packet.Dispose();
							packet = null;
						}
						if ( item2Mrg != null )
						{
							item2Mrg.Clear();
							item2Mrg.Dispose();
							item2Mrg = null;
						}
					}

					if ( result )
					{
						// Success advances the folder time with the current row, the packet's
						// last.
						UpdateFolderSynchTime( parentID, row, items, i, count );
						packetIDs.Clear();
						packetRows.Clear();
						Thread.Sleep(TSSystemTimeMonitor.Delay);
					}
					else
					{
						detailFailed = false;
					}
					TSSystemMemory.FreePhysicalMemory();
				}
			}
			DateTime t2 = DateTime.Now;
			if ( TSSettingsEx.LogEnabled )
				TSLogger.LogData( "DataSynchronization.Synchronizer::SynchronizeServerAdded", 
					string.Format( "FolderID: {0}; Items count: {1}; Duration: {2}", parentID, items != null ? items.Rows.Count : 0, Functions.TimeSpan2String( t2.Subtract( t1 ) ) ) );
			// Returns false if any packet failed. The result variable only tracks the last packet.
			return detailFailed;
		}
		#endregion void SynchronizeServerAdded( int parentID, DataTable items, DateTime lastSyncTime, bool synchronizationOn, SynchronizationType type )

		#region DataSet GetItemDataSet( DataSet dataSet, int itemID, bool removeFromSource )
		private DataSet GetItemDataSet( DataSet dataSet, int itemID, bool removeFromSource )
		{
			// Copies one item's rows from every table into a cloned schema. With removeFromSource,
			// only the item row is removed from the source and changes are accepted; child rows
			// stay. Returns null if the item table or row is missing.
			DataTable tbl = dataSet.Tables[ TSCommon.cstrTableItems ];
			if ( tbl == null )
			{
				return null;
			}
			string filter = TSCommon.cstrColumnItemID + " = " + itemID;
			DataRow[] rows = tbl.Select( filter );
			if ( ( rows == null ) || ( rows.Length == 0 ) )
			{
				return null;
			}
			// Clone copies the schema and constraints but no rows.
			DataSet itemDS = dataSet.Clone();
			DataTable tbli = itemDS.Tables[ TSCommon.cstrTableItems ];
			DataRow newRow = rows[0];
			tbli.ImportRow( newRow );
			foreach ( DataTable table in dataSet.Tables )
			{
				if ( table.TableName == tbl.TableName )
				{
					continue;
				}
				rows = table.Select( filter );
				if ( ( rows == null ) || ( rows.Length == 0 ) )
				{
					continue;
				}
				tbli = itemDS.Tables[ table.TableName ];
				foreach ( DataRow row in rows )
				{
					tbli.ImportRow( row );
				}
			}
			if ( removeFromSource )
			{
				tbl.Rows.Remove( newRow );
				// AcceptChanges covers every table of the source, so any other pending row states
				// there are committed as well.
				dataSet.AcceptChanges();
			}
			return itemDS;
		}
		#endregion DataSet GetItemDataSet( DataSet dataSet, int itemID )

		/// <summary>
		/// The folder sync time moves to this row's change time only when the next row differs.
		/// Rows sharing a timestamp therefore stay re-fetchable if a later one fails.
		/// </summary>
		private void UpdateFolderSynchTime( int parentID, DataRow ritem, DataTable items, int i, int TotalCount )
		{
			try
			{
				if ( ritem[ TSCommon.cstrColumnLastDateOfAnyChange ] == DBNull.Value )
				{
					return;
				}
				DateTime time = Convert.ToDateTime( ritem[ TSCommon.cstrColumnLastDateOfAnyChange ] );
				DateTime nexttime = DateTime.MaxValue;
				if ( ( i < TotalCount - 1 ) && ( items.Rows[ i + 1 ][ TSCommon.cstrColumnLastDateOfAnyChange ] != DBNull.Value ) )
				{
					nexttime = Convert.ToDateTime( items.Rows[ i + 1 ][ TSCommon.cstrColumnLastDateOfAnyChange ] );
				}
				// Example: with change times 10:00, 10:00 and 10:05 in rows 0 to 2, row 0 sees an
				// equal next time and leaves the folder time alone, row 1 sets 10:00, and row 2,
				// the last, compares with DateTime.MaxValue and sets 10:05. A DBNull next time
				// also counts as MaxValue.
				if ( time != nexttime )
				{
					SyncUpdater.SetFolderSynchronizationTime( parentID, time, true, true );
				}
			}
			catch ( Exception ex )
			{
				TSLogger.LogError( "Synchronizer.updateFolderSynchTime", ex );
			}
		}

		#region bool ManageConflicts( TSItem itemOld, TSItem item, SynchronizationType type, DoWorkEventArgs e )
		/// <summary>
		/// Always returns true. It settles a conflict between the local itemOld and the server
		/// item: an isolated conflict already recorded is overwritten, otherwise the conflict
		/// settings pick leave local, replace local or the newer item, and with auto-resolve off
		/// the server version is saved as a separate item.
		/// </summary>
		private bool ManageConflicts( TSItem itemOld, TSItem item, SynchronizationType type, DoWorkEventArgs e )
		{
			int dup = SyncUpdater.IsItemConflicted( itemOld.ItemID, itemOld.ParentID );
			// The item is already in an isolated conflict: the server version overwrites the
			// conflict copy with ID dup under parent 505.
			if ( dup != 0 )//isolated conflict
			{
				item.DataSet.Tables[ 0 ].Rows[ 0 ][ TSCommon.cstrColumnParentID ] = 505;
				item.DataSet.Tables[ 0 ].Rows[ 0 ][ TSCommon.cstrColumnItemID ] = dup;
				item.SetModified();
				ItemAdapter adapter = (ItemAdapter)ClassFactory.GetLocalDataAdapter( item.ClassID );
				adapter.Connection = this.Connection;
				item.DataAdapter = adapter;
				item.Save();
				adapter.Dispose();
				adapter = null;
				return true;
			}

			bool autoResolve = Convert.ToBoolean( AppSettings.GetValue( SETTING_CONFL_AUTORESOLVE ) );
			if ( autoResolve )
			{
				int resolveType = Convert.ToInt32( AppSettings.GetValue( SETTING_CONFLICT_OPTION ) );
				bool replaceEmpty = Convert.ToBoolean( AppSettings.GetValue( SETTING_CONFL_REPLACEEMPTY ) );
				bool wasReplaced = false;
				if ( replaceEmpty )
				{
					switch ( resolveType )
					{
						case 0:
							itemOld = this.Conflict_ReplaceEmpty( itemOld, (TSItem)item, ref wasReplaced );
							break;
						case 1:
							item = this.Conflict_ReplaceEmpty( (TSItem)item, itemOld, ref wasReplaced );
							break;
						default:
							break;
					}
				}
				switch ( resolveType )
				{
					case 0: //leave local
						this.Duplicate_LeaveLocal( item, itemOld, type, e );
						break;
					case 1: //replace local
						this.Duplicate_ReplaceLocal( item, itemOld, (int)type, e );
						break;
					// By date: the newer DateModified wins, and ties keep the local item.
					case 2: //By Date
						if ( itemOld.DateModified < item.DateModified )
						{
							this.Duplicate_ReplaceLocal( item, itemOld, (int)type, e );
						}
						else
						{
							this.Duplicate_LeaveLocal( item, itemOld, type, e );
						}
						break;
					default:
						break;
				}
			}
			else
			{
				// Without auto-resolve, the server version is saved as a new item under parent
				// 505. Attachment and property entry IDs are renumbered 0, -1, -2… so they insert
				// as new rows, and the original is then marked as conflicted with that copy.
				SyncUpdater.SaveBodiesForAttachments( item, true );
				item.DataSet.Tables[ TSCommon.cstrTableItems ].Rows[0][ TSCommon.cstrColumnParentID ] = 505;
				item.DataSet.Tables[ TSCommon.cstrTableItems ].Rows[0][ TSCommon.cstrColumnItemID ] = 0;
				item.SetNew();
				for( int i = 0; i < item.DataSet.Tables[ TSCommon.cstrTableAttachments ].Rows.Count; i++ )
				{
					item.DataSet.Tables[ TSCommon.cstrTableAttachments ].Rows[i][TSCommon.cstrColumnEntryID] = -i;
				}
				for( int i = 0; i < item.DataSet.Tables[ TSCommon.cstrTableCustomProperties ].Rows.Count; i++ )
				{
					item.DataSet.Tables[ TSCommon.cstrTableCustomProperties ].Rows[i][TSCommon.cstrColumnEntryID] = -i;
				}

				item.DataAdapter = (IItemAdapter)ClassFactory.GetLocalDataAdapter( item.ClassID );
				((ItemAdapter)item.DataAdapter).Connection = this.Connection;
            	item.Save();

				SyncUpdater.UpdateAsConflict( itemOld.ItemID, itemOld.ParentID, item.ItemID );
				return true;
			}
			return true;
		}
		#endregion bool ManageConflicts( TSItem itemOld, TSItem item, SynchronizationType type, DoWorkEventArgs e )

		#region bool SynchronizeServerDeleted( int type, DataTable table )
		/// <summary>
		/// Deletes locally each listed item that still exists, raising OnItemDeleted before the
		/// delete so handlers hear of it even when the delete then fails. Example: an odd length 7
		/// gives count 3, so only the pairs at 2 and 4 are read and element 6 is ignored. Returns
		/// false if any local delete threw.
		/// </summary>
		protected bool SynchronizeServerDeleted( int parentID, int[] items, SynchronizationType type, DoWorkEventArgs e )
		{
			int id;
			int id2;
			bool result = true;
			// Indices 0 and 1 hold a header pair, and each later pair is (itemID, parentID).
			// Example: length 8 gives count 4, so the loop visits i = 2, 4 and 6.
			int count = items.Length / 2;
			for ( int i = 2; i < count * 2; i+=2)
			{
				CanSleep();
				id = items[i];
				id2 = items[i+1];
				if ( SyncUpdater.IsItemExists( id ) )
				{
					events.OnItemDeleted( id2, id, (int)type );
					Thread.Sleep(TSSystemTimeMonitor.Delay);
					try
					{
						this.ItemLocalAdapter.Delete( id );
						Thread.Sleep(TSSystemTimeMonitor.Delay);
					}
					catch (Exception ex)
					{
						result = false;
						events.OnItemDeleteFailed( id, ex );
					}
				}
			}

			return result;
		}
		#endregion bool SynchronizeServerDeleted( int type, DataTable table )

        #region DateTime ConstructTime(int i1, int i2)
        /// <summary>
        /// Rebuilds a tick count from two 32-bit halves, with i2 as the high word and i1 as the low
        /// word. The cast to uint stops a negative low word from sign-extending. Example: i2 = 1
        /// and i1 = -1 give 0x1_FFFFFFFF ticks.
        /// </summary>
        private DateTime ConstructTime(int i1, int i2)
        {
            long tm = ((long)i2) << 32;
            tm += (uint)i1;
            return new System.DateTime(tm);
        }
        #endregion DateTime ConstructTime( int i1, int i2 )

		#region bool SynchronizeFolderCS( int parentID, int folderID, bool synchOn, int AccessMask, DateTime folderSynchTime, SynchronizationType type, DoWorkEventArgs e )
		/// <summary>
		/// Client-to-server pass for one folder. A positive folder ID is checked on the server
		/// first; a zero or negative one was never uploaded, so the folder itself is uploaded and
		/// folderID takes its new ID. Then local deletions and stop requests go up, changed items
		/// are sent, and on success the folder's client time is set to the start of this pass.
		/// </summary>
		protected bool SynchronizeFolderCS( int parentID, int folderID, bool synchOn, int AccessMask, DateTime folderSynchTime, SynchronizationType type, DoWorkEventArgs e )
		{
			CanSleep();
			if ( bw.CancellationPending )
			{
				e.Cancel = true;
				return false;
			}

			DateTime startTime = DateTime.Now;
			bool result = true;

			// if Folder don't exist on server (which may happen when another machine 
			// deletes folder during session synch) - return
			int exists = 0;
			if ( folderID > 0 )
			{
				try 
				{
					// A PermissionException leaves exists at 0, so the folder is handled like a
					// missing one.
					exists = ItemRemoteAdapter.Exists(folderID);
				} 
				catch (PermissionException) {}
				// A folder missing on the server, or hidden by permissions, stops being
				// synchronized locally; a four-slot array mimics the header-plus-pair layout.
				if ( exists == 0 )
				{
					int[] data = new int[4];
					data[2] = folderID;
					data[3] = parentID;
					this.StopSynchronizingSC( data, localAdapter, type, e );
					Thread.Sleep(TSSystemTimeMonitor.Delay);
					return true;
				}
			}
			// transfer new folder
			else if ( !TransferItem_CS( ref folderID, parentID, (int)ClassesID.Folder, true, type, e ) )
			{
				Thread.Sleep(TSSystemTimeMonitor.Delay);
				return false;
			}
			// A handler can refuse the pass; the false return makes DoSynchronization mark the
			// folder skipped.
			if ( !events.OnFolderSynchronizing( folderID, false, type ) )
			{
				Thread.Sleep(TSSystemTimeMonitor.Delay);
				return false;
			}

			// synchronize folder's deleted items
			SynchronizeDeletedCS( folderID, folderSynchTime, type, e );
			Thread.Sleep(TSSystemTimeMonitor.Delay);
			System.Windows.Forms.Application.DoEvents( );

			// Synchronize (send) modified folder items
			{
				DataTable clientChanges = localAdapter.GetFolderChanges( folderID, (!synchOn), folderSynchTime );
				result &= SynchronizeClientModified( folderID, clientChanges, folderSynchTime, type, e );
				// The change table, with failed rows' ItemID set to 0, goes to
				// DeleteUpdatedFields.
				SyncUpdater.DeleteUpdatedFields( clientChanges );
				clientChanges.Clear();
				clientChanges.Dispose();
				clientChanges = null;
			}
			Thread.Sleep(TSSystemTimeMonitor.Delay);
			System.Windows.Forms.Application.DoEvents( );
			// closed
			
			{
				if ( synchOn )
				{
					events.OnFolderSynchCompleted( folderID, false, result, type );
					Thread.Sleep(TSSystemTimeMonitor.Delay);
				}
				if ( result )
				{
					// The pass's start time is stored rather than its end, so items changed while
					// the pass ran are picked up next time.
					SyncUpdater.SetFolderSynchronizationTime( folderID, startTime, false, false );
					Thread.Sleep(TSSystemTimeMonitor.Delay);
				}
			}
			return result;
		}
		#endregion bool SynchronizeFolderCS( int parentID, int folderID, bool synchOn, int AccessMask, DateTime folderSynchTime, SynchronizationType type, DoWorkEventArgs e )

		#region synchronize folder from server
		#region void SynchronizeFolderSC( int parentID, int folderID, DateTime lastSynchTime, SynchronizationType type, DoWorkEventArgs e )
		/// <summary>
		/// Server-to-client pass for one folder. Negative IDs have no server copy and return true.
		/// The folder is downloaded when missing locally, and for each type but Manual synchOn is
		/// read from the local folder; then server deletions, local deletions, server changes and
		/// permission actions follow, and the result reflects SynchronizeServerAdded.
		/// </summary>
		protected bool SynchronizeFolderSC( int parentID, int folderID, bool synchOn, int AccessMask, DateTime lastSynchTime, SynchronizationType type, DoWorkEventArgs e )
		{
			CanSleep();
			if ( bw.CancellationPending )
			{
				e.Cancel = true;
				return false;
			}
			if ( folderID < 0 )
			{
				return true;
			}

			DateTime startTime = DateTime.Now;
			bool result = true;
			bool doRevokeAndGrant = false;

			// Make sure such an item exists on client
			if ( !SyncUpdater.IsItemExists( folderID ) )
			{
				TransferNewItem( folderID, (int)ClassesID.Folder, type, e );
				CanSleep();
				if ( bw.CancellationPending )
				{
					e.Cancel = true;
					return false;
				}
			}

			if ( type != SynchronizationType.Manual )
			{
				// For Manual the caller's synchOn, taken from the server row, is used as is.
				synchOn = SyncUpdater.IsFolderSynchronizable( folderID );
				CanSleep();
				if ( bw.CancellationPending )
				{
					e.Cancel = true;
					return false;
				}
			}
			if ( synchOn )
			{
				if ( !events.OnFolderSynchronizing( folderID, true, type ) )
				{
					return false;
				}
				Thread.Sleep(TSSystemTimeMonitor.Delay);
				if ( bw.CancellationPending )
				{
					e.Cancel = true;
					return false;
				}
			}
			// Revoke and grant work only runs for synchronizing folders where the user has write
			// permission.
			doRevokeAndGrant = synchOn && ( AccessMask & (int)PermissionsDialogEx.PermissionsEnum.HasWritePermissions ) != 0; // But user have rights to change
			// root false sends the stop list through the array form limited to the since time.
			SynchronizeDeletedSC( folderID, lastSynchTime, false, type, e );
			CanSleep();
			if ( bw.CancellationPending )
			{
				e.Cancel = true;
				return false;
			}

			// Reflect client item changes
			// synchronize folder's deleted items
			SynchronizeDeletedCS( folderID, lastSynchTime, type, e );
			CanSleep();
			if ( bw.CancellationPending )
			{
				e.Cancel = true;
				return false;
			}
			// Get changes of the item
			DateTime time = lastSynchTime;
			// The original local time is kept in time for CorrectFolderSynchronizationTime; the
			// server is queried in UTC.
			lastSynchTime = ToUTC( lastSynchTime );
			DataTable t = remoteAdapter.GetFolderChanges( folderID, (!doRevokeAndGrant), lastSynchTime );
			CanSleep();
			if ( bw.CancellationPending )
			{
				e.Cancel = true;
				return false;
			}
			// lastSynchTime is already shifted by ToUTC here.
			result &= SynchronizeServerAdded( folderID, t, lastSynchTime, synchOn, type, e );
			CanSleep();
			if ( bw.CancellationPending )
			{
				e.Cancel = true;
				return false;
			}

			SyncUpdater.CorrectFolderSynchronizationTime( folderID, time );
			CanSleep();
			if ( bw.CancellationPending )
			{
				e.Cancel = true;
				return false;
			}

			if ( t != null )
			{
				t.Clear();
				t.Dispose();
				t = null;
			}

			if ( synchOn )
			{
                // doRevokeAndGrant already implies write permission, so with synchOn true this
                // test passes whenever the write or the shared permission bit is set.
                if( doRevokeAndGrant || ( ( AccessMask & ( (int)PermissionsDialogEx.PermissionsEnum.HasWritePermissions | (int)PermissionsDialogEx.PermissionsEnum.HasSharedPermissions ) ) != 0 ) )
                {
					// DoActionsForFolder receives the shifted time.
					DoActionsForFolder( folderID, AccessMask, lastSynchTime, type, e );
                }
			}
			events.OnFolderSynchCompleted( folderID, true, result, type );
			Thread.Sleep(TSSystemTimeMonitor.Delay);
			return result;
		}
		#endregion void SynchronizeFolderSC( int parentID, int folderID, DateTime lastSynchTime, SynchronizationType type, DoWorkEventArgs e )

		#region DateTime ToUTC( DateTime time )
		/// <summary>
		/// Shifts by the whole-hour part of the local-to-UTC offset. Minutes are dropped, so a
		/// +5:30 zone shifts by 5 hours only. The offset is the current one, not the one in effect
		/// at the given time.
		/// </summary>
		private DateTime ToUTC( DateTime time )
		{
			return time.AddHours( ( DateTime.UtcNow - DateTime.Now ).Hours );
		}
		#endregion DateTime ToUTC( DateTime time )

		#region void DoActionsForFolder( int folderID, int accessMask, DateTime since, SynchronizationType type, DoWorkEventArgs e )
		/// <summary>
		/// Two independent parts: for a Shared pass without the shared permission bit, each local
		/// child that the server lists in GetSharedState is deleted locally; for non-Manual passes
		/// with that bit, free/busy changes since the given time go to TransferFreeBusyItem one row
		/// at a time.
		/// </summary>
		private void DoActionsForFolder( int folderID, int accessMask, DateTime since, SynchronizationType type, DoWorkEventArgs e )
		{
			DataTable dta = null;

			// Put here code from Revoke and Grant
			if ( ( type == SynchronizationType.Shared ) && ( ( accessMask & (int)PermissionsDialogEx.PermissionsEnum.HasSharedPermissions ) == 0 ) )
			{
				DataTable tableLocal = this.ContainerLocalAdapter.GetChildItems( folderID, TSCommon.cstrColumnItemID );
				Thread.Sleep(TSSystemTimeMonitor.Delay);
				try
				{
					// Rows.Find needs a primary key, so ItemID becomes the key when the table has
					// none; errors setting it are ignored.
					if ( ( tableLocal.PrimaryKey.Length == 0 ) && ( tableLocal.Columns.Contains( TSCommon.cstrColumnItemID ) ) )
						tableLocal.PrimaryKey = new DataColumn[]{ tableLocal.Columns[ TSCommon.cstrColumnItemID ] };
				}
				catch {}
				// Revoke
				DataTable tableRemote = this.remoteAdapter.GetSharedState( folderID );
				Thread.Sleep(TSSystemTimeMonitor.Delay);
				if ( tableRemote != null )
				{
					foreach( DataRow rowRemote in tableRemote.Rows )
					{
						DataRow rowLocal = tableLocal.Rows.Find( rowRemote[ TSCommon.cstrColumnItemID ] );
						if ( rowLocal != null )
						{
							int id = Convert.ToInt32( rowRemote[ TSCommon.cstrColumnItemID ] );
							if ( events != null )
							{
								events.OnItemDeleted( folderID, id, (int)type );
							}
							this.ItemLocalAdapter.Delete( id );
							this.SyncUpdater.DeleteUpdatedData( new int[]{ id } );
							Thread.Sleep(TSSystemTimeMonitor.Delay);
							System.Windows.Forms.Application.DoEvents();
							CanSleep();
						}
					}
					tableRemote.Dispose();
					tableRemote = null;
				}
				if ( tableLocal != null )
				{
					tableLocal.Dispose();
					tableLocal = null;
				}
			}

			// Free/busy data is pulled only for non-Manual folders with shared permission.
			if ( ( type != SynchronizationType.Manual ) && ( ( accessMask & (int)PermissionsDialogEx.PermissionsEnum.HasSharedPermissions ) != 0 ) )
			{
				dta = this.remoteAdapter.GetFreeBusyChangesSince( folderID, since );
				Thread.Sleep(TSSystemTimeMonitor.Delay);
				int counter = 0;
				if ( dta != null )
				{
					foreach( DataRow row in dta.Rows )
					{
						if ( events != null )
						{
							CanSleep();
							if ( bw.CancellationPending )
							{
								e.Cancel = true;
								return;
							}
							events.TransferFreeBusyItem( folderID, row, false, ItemLocalAdapter );
							events.OnSynchronizationProgress( folderID, ++counter, dta.Rows.Count, true );
							Thread.Sleep(TSSystemTimeMonitor.Delay);
						}
					}
					DateTime t = SyncUpdater.GetFolderFoldersSynchronizationTime( folderID );
					SyncUpdater.SetFolderSynchronizationTime( folderID, t, true, true );
				
					dta.Clear();
					dta.Dispose();
					dta = null;
					Thread.Sleep(TSSystemTimeMonitor.Delay);
				}
			}
		}
		#endregion void DoActionsForFolder( int folderID, int accessMask, DateTime since, SynchronizationType type, DoWorkEventArgs e )

		#region void SynchronizeDeletedSC( int rootFolder, DateTime time, bool root, SynchronizationType type, DoWorkEventArgs e )
		/// <summary>
		/// The time argument is replaced at once by the stored FoldersSynchronizationTime, so the
		/// caller's value is not used. It applies server deletions since then, stops folders the
		/// server stopped, and stores the deletion array's header pair as the next time.
		/// </summary>
		protected void SynchronizeDeletedSC( int rootFolder, DateTime time, bool root, SynchronizationType type, DoWorkEventArgs e )
		{
			time = SyncUpdater.GetFolderFoldersSynchronizationTime( rootFolder );
			int[] deletedF3 = remoteAdapter.GetDeletedItemsSince( rootFolder, time );
			CanSleep();
			if ( bw.CancellationPending )
			{
				e.Cancel = true;
				return;
			}
			SynchronizeServerDeleted( rootFolder, deletedF3, type, e );
			CanSleep();
			if ( bw.CancellationPending )
			{
				e.Cancel = true;
				return;
			}

			// The root form gets the full stop list as a table and checks local updates against
			// it; other folders get only stops since the time.
			if ( root )
			{
				DataTable dt = remoteAdapter.GetStopSynchFolders( rootFolder );
				if ( dt.Rows.Count > 0 )
				{
					this.StopSynchronizingSC( rootFolder, dt, localAdapter, type, e );
				}
				dt.Clear();
				dt.Dispose();
				dt = null;
				CanSleep();
			} else 
			{
				int[] dt = remoteAdapter.GetStopSynchFoldersSince( rootFolder, time );
				this.StopSynchronizingSC( dt, localAdapter, type, e );
				dt = null;
				CanSleep();
				if ( bw.CancellationPending )
				{
					e.Cancel = true;
					return;
				}
			}

			// Elements 0 and 1 of the deleted-items array are the header pair, combined into the
			// new folder synchronization time. This indexing assumes the array always has at least
			// two elements.
			SyncUpdater.SetFolderSynchronizationTime( rootFolder, ConstructTime( deletedF3[ 0 ], deletedF3[ 1 ] ), true, false );
			Thread.Sleep(TSSystemTimeMonitor.Delay);
			deletedF3 = null;
		}
		#endregion void SynchronizeDeleted( int rootFolder, DateTime time, bool root, SynchronizationType type, DoWorkEventArgs e )

		#region void SynchronizeDeletedCS( int rootFolder, DateTime time, SynchronizationType type, DoWorkEventArgs e )
		/// <summary>
		/// Local deletions are read since the minimal time, so every recorded one is sent; an array
		/// of length 2 holds only the header pair and nothing is sent. IDs the server deleted are
		/// then cleared through DeleteUpdatedData, and local stop requests since time are applied
		/// on the server.
		/// </summary>
		protected void SynchronizeDeletedCS( int rootFolder, DateTime time, SynchronizationType type, DoWorkEventArgs e )
		{
			int[] deletedC3 = localAdapter.GetDeletedItemsSince( rootFolder, SyncUpdater.minimalTime );
			CanSleep();
			if ( bw.CancellationPending )
			{
				e.Cancel = true;
				return;
			}
			if ( deletedC3.Length > 2 )
			{
				deletedC3 = this.SynchronizeClientDeleted( rootFolder, deletedC3, time, e );
				SyncUpdater.DeleteUpdatedData( deletedC3 );
				CanSleep();
				if ( bw.CancellationPending )
				{
					e.Cancel = true;
					return;
				}
			}
			
			int[] stops = localAdapter.GetStopSynchFoldersSince( rootFolder, time );
			CanSleep();
			if ( bw.CancellationPending )
			{
				e.Cancel = true;
				return;
			}
			StopSynchronizingCS( stops, remoteAdapter, localAdapter, type, e );
			Thread.Sleep(TSSystemTimeMonitor.Delay);
			deletedC3 = null;
			stops = null;
		}
		#endregion void SynchronizeDeletedCS( int rootFolder, DateTime time, SynchronizationType type, DoWorkEventArgs e )
		#endregion synchronize folder from server

		#region void Synchronize( int userID, int rootFolder, SynchronizationType type, bool recursively )
		/// <summary>
		/// Synchronizes one folder tree. It sends deletions both ways, loads both sides' folder
		/// lists into tables keyed by ItemID, and for each local folder decides the SC and CS
		/// passes from change times, sync times, child counts and error markers. Folders new on the
		/// server are added when recursive, DoSynchronization runs the passes, and a second
		/// comparison re-runs folders whose child counts still differ.
		/// </summary>
		private void Synchronize( int userID, int rootFolder, SynchronizationType type, bool recursively, DoWorkEventArgs e )
		{
			DataTable localTable = null;
			DataTable originTable = null;

			DataTable localTableRV = null;
			DataTable originTableRV = null;
			currentRootFolderID = rootFolder;
			try 
			{
                // Default is resolved to the folder's stored type before the type checks below.
                if (type == SynchronizationType.Default)
                    type = SyncUpdater.GetFolderType(rootFolder);
                    
				DateTime folderFoldersSynchronizationTime = SyncUpdater.GetFolderFoldersSynchronizationTime( rootFolder );
				DateTime folderSynchronizationTime = SyncUpdater.GetFolderSynchronizationTime( rootFolder, false );
				CanSleep();
				if ( bw.CancellationPending )
				{
					e.Cancel = true;
					return;
				}

				// fix for sync problems (if CS sync applied before SC, issues re deleted items)
				// synchronize folder's deleted items (client>server)
				this.SynchronizeDeletedCS( rootFolder, folderSynchronizationTime, type, e );
				CanSleep();
				if ( bw.CancellationPending )
				{
					e.Cancel = true;
					return;
				}

				// synchronize folder's deleted items (server>client)
				this.SynchronizeDeletedSC( rootFolder, folderFoldersSynchronizationTime, true, type, e );
				CanSleep();
				if ( bw.CancellationPending )
				{
					e.Cancel = true;
					return;
				}

				// Create working table
				localTable = localAdapter.GetFoldersSynchData( rootFolder );
				CanSleep();
				if ( bw.CancellationPending )
				{
					e.Cancel = true;
					return;
				}

				originTable = remoteAdapter.GetFoldersSynchData( rootFolder );
				CanSleep();
				if ( bw.CancellationPending )
				{
					e.Cancel = true;
					return;
				}
				if ( ( localTable == null ) || ( originTable == null ) )
				{
					throw new Exception( "Error retrieving data" );
				}
				// DoSynchronization reads only CSNeeded and SCNeeded from these columns and
				// rewrites Skip with its outcome.
				localTable.Columns.Add( "CSNeeded", typeof( bool ) );
				localTable.Columns.Add( "SCNeeded", typeof( bool ) );
				localTable.Columns.Add( "Skip", typeof( bool ) );
				// Unique keys on ItemID let Rows.Find work on both tables; a repeated ItemID makes
				// adding the key throw.
				localTable.Constraints.Add( "PK", localTable.Columns[TSCommon.cstrColumnItemID], true );
				originTable.Constraints.Add( "PK", originTable.Columns[TSCommon.cstrColumnItemID], true );
				foreach( DataRow row in localTable.Rows )
				{
					CanSleep();
					if ( bw.CancellationPending )
					{
						e.Cancel = true;
						return;
					}

					int id = Convert.ToInt32( row[ TSCommon.cstrColumnItemID ] );
					int ParentID = Convert.ToInt32( row[ TSCommon.cstrColumnParentID ] );
					DataRow originRow = originTable.Rows.Find( id );
					try
					{
						// Without recursion every folder but the root is marked skipped and gets
						// no pass.
						if ( !recursively && ( id != rootFolder ) )
						{
							row[ TSCommon.cstrColumnSkip ] = true;
							row[ TSCommon.cstrColumnCSNeeded ] = false;
							row[ TSCommon.cstrColumnSCNeeded ] = false;
							continue;
						}
						row[ TSCommon.cstrColumnSkip ] = false;
						row[ "CSNeeded" ] = false;
						row[ "SCNeeded" ] = false;

						// A local folder missing on the server is uploaded and both passes are
						// forced.
						if ( originRow == null )
						{
							TransferItem_CS( ref id, ParentID, (int)ClassesID.Folder, true, type, e );
							CanSleep();
							if ( bw.CancellationPending )
							{
								e.Cancel = true;
								return;
							}
							// Children are found using the old (local) ID before the row takes the
							// new server ID, so their ParentID can be moved to it.
							DataRow[] rows = localTable.Select( TSCommon.cstrColumnParentID + "=" + row[TSCommon.cstrColumnItemID] );
							row[ TSCommon.cstrColumnItemID ] = id;
							foreach ( DataRow child in rows )
							{
								child[ TSCommon.cstrColumnParentID ] = id;
							}
							row[ "CSNeeded" ] = true;
							row[ "SCNeeded" ] = true;
						}
						if ( originRow != null )
						{
							// Server permissions overwrite the local ones for folders present on
							// both sides.
							SyncUpdater.SetPermissions(id, (TSPermissions)originRow[TSCommon.cstrColumnAccessMask]);
							row[TSCommon.cstrColumnAccessMask] = originRow[TSCommon.cstrColumnAccessMask];
							// Favorites get permissions not from the data server
							if ( type == SynchronizationType.Manual )
							{
								row[TSCommon.cstrColumnSynchOn] = originRow[TSCommon.cstrColumnSynchOn];
							}
						}
						CanSleep();
						if ( bw.CancellationPending )
						{
							e.Cancel = true;
							return;
						}

						if ( !events.OnFolderSynchStarted( id, type ) )
						{
							row[ TSCommon.cstrColumnSkip ] = true;
						}
						// Uploaded folders stop here because they have no server row to compare
						// and both passes are already set.
						if ( Convert.ToBoolean( row[ TSCommon.cstrColumnCSNeeded ] ) && Convert.ToBoolean( row[ TSCommon.cstrColumnSCNeeded ] ) )
						{ // already known to differ
							continue;
						}
						// The client's last change is the latest of LastChanged, LastNew and
						// LastDeleted, a null LastChanged counting as the minimal time; the server
						// side uses only LastChanged and LastNew.
						DateTime TimeLastChangedC = Convert.ToDateTime( ( row[ TSCommon.cstrColumnLastChanged ] != DBNull.Value ) ? row[ TSCommon.cstrColumnLastChanged ] : SyncUpdater.minimalTime );
						if ( ( row[ TSCommon.cstrColumnLastNew ] != DBNull.Value ) && ( TimeLastChangedC < Convert.ToDateTime( row[ TSCommon.cstrColumnLastNew ] ) ) )
						{
							TimeLastChangedC = Convert.ToDateTime( row[ TSCommon.cstrColumnLastNew ] );
						}
						if ( ( row[ TSCommon.cstrColumnLastDeleted ] != DBNull.Value ) && ( TimeLastChangedC < Convert.ToDateTime( row[ TSCommon.cstrColumnLastDeleted ] ) ) )
						{
							TimeLastChangedC = Convert.ToDateTime( row[ TSCommon.cstrColumnLastDeleted ] );
						}

						DateTime TimeLastChangedS = Convert.ToDateTime( ( originRow[TSCommon.cstrColumnLastChanged] != DBNull.Value ) ? originRow[TSCommon.cstrColumnLastChanged] : SyncUpdater.minimalTime );
						if ( ( originRow[ TSCommon.cstrColumnLastNew ] != DBNull.Value ) && ( TimeLastChangedS < Convert.ToDateTime( originRow[ TSCommon.cstrColumnLastNew ] ) ) )
						{
							TimeLastChangedS = Convert.ToDateTime( originRow[ TSCommon.cstrColumnLastNew ] );
						}

						DateTime TimeSynchS;
						DateTime TimeSynchC;
                        // A synchronizable folder is compared with its SC sync date, any other
                        // with its folder SC date.
                        if( Convert.ToBoolean(row[ TSCommon.cstrColumnSynchOn ]) ) 
							TimeSynchS = ( row[ TSCommon.cstrColumnSynchDateSC ] == DBNull.Value ) ? SyncUpdater.minimalTime : Convert.ToDateTime( row[ TSCommon.cstrColumnSynchDateSC ] );
						else
							TimeSynchS = ( row[ TSCommon.cstrColumnSynchFolderSC ] == DBNull.Value ) ? SyncUpdater.minimalTime : Convert.ToDateTime( row[ TSCommon.cstrColumnSynchFolderSC ] );
                        
						// Server changes that are older than the last server-to-client sync, or
						// within one second of it, count as already seen. A transfer is still
						// forced if the child counts differ or any child has an error marker.
						if ( ( TimeLastChangedS < TimeSynchS ) || ( ( TimeLastChangedS - TimeSynchS ).TotalSeconds < 1 ) )
						{
							// Example: a server change at 10:00:00.4 with a last sync at 10:00:00
							// differs by 0.4 s, so it counts as seen when the child counts match
							// and no child has an error marker.
							if ( Convert.ToInt32( originRow[ TSCommon.cstrColumnTotalChildrenCount ] ) == Convert.ToInt32( row[ TSCommon.cstrColumnTotalChildrenCount ] ) 
								&& Convert.ToInt32( row[TSCommon.cstrColumnItemsWithErrorMarkerCount] )==0 )
							{ // total children count same => no SC sync 
								row[ TSCommon.cstrColumnSCNeeded ] = false;
							}
							else{
								row[ TSCommon.cstrColumnSCNeeded ] = true;
							}
						}
						else
						{
							row[ TSCommon.cstrColumnSCNeeded ] = true;
						}
						TimeSynchC = ( row[ TSCommon.cstrColumnSynchDateCS ] == DBNull.Value ) ? SyncUpdater.minimalTime : Convert.ToDateTime( row[ TSCommon.cstrColumnSynchDateCS ] );
						// A client-to-server pass is skipped only if nothing changed since the
						// last one, there are no negative (not yet uploaded) children, and child
						// counts match the server.
						if ( ( TimeLastChangedC <= TimeSynchC ) && ( Convert.ToInt32( row[ TSCommon.cstrColumnNegativeChildrenCount ] ) == 0 ) && ( Convert.ToInt32( row[ TSCommon.cstrColumnTotalChildrenCount ] ) == Convert.ToInt32( originRow[ TSCommon.cstrColumnTotalChildrenCount ] ) ) )
						{
							row[ TSCommon.cstrColumnCSNeeded ] = false;
						}
						else
						{
							row[ TSCommon.cstrColumnCSNeeded ] = true;
						}
						// Equal timestamps with differing child counts mean a change was not
						// stamped, so both directions are forced.
						if ( !Convert.ToBoolean( row[ TSCommon.cstrColumnCSNeeded ] ) && !Convert.ToBoolean( row[ TSCommon.cstrColumnSCNeeded ] ) && ( Convert.ToInt32( row[ TSCommon.cstrColumnTotalChildrenCount ] ) != Convert.ToInt32( originRow[ TSCommon.cstrColumnTotalChildrenCount ] ) ) )
						{ // possible problem with OnFolderChanged (no LastNew/Changed)
							row[ TSCommon.cstrColumnCSNeeded ] = row[ TSCommon.cstrColumnSCNeeded ] = true;
						}
						// Public and Shared folders that are not synchronizable never transfer, even
						// when the checks above asked for it.
						if ( ( ( type == SynchronizationType.Public ) || 
							( type == SynchronizationType.Shared ) ) && ( !Convert.ToBoolean( row[ TSCommon.cstrColumnSynchOn ] ) ) )
						{ // disable synch for non-synchronizing type or non-syncable folder
							row[ TSCommon.cstrColumnCSNeeded ] = row[ TSCommon.cstrColumnSCNeeded ] = false;
						}
						if ( Convert.ToBoolean( row[ TSCommon.cstrColumnSynchOn ] ) && 
							!Convert.ToBoolean( row[ TSCommon.cstrColumnCSNeeded ] ) && 
							!Convert.ToBoolean( row[ TSCommon.cstrColumnSCNeeded ] ) && 
							!Convert.ToBoolean( row[ TSCommon.cstrColumnSkip ] ) )
						{ // Nothing to synchronize. Need to force ununmark folder
							events.OnFolderSynchCompleted( id, false, true, type );
						}
					}
					finally 
					{
						if ( originRow != null )
						{
							// Matched server rows are deleted from originTable. The rows left
							// afterwards are folders new on the server, which the recursive pass
							// below adds.
							originRow.Delete();
							// AcceptChanges after Delete removes the row from originTable at once.
							originRow.AcceptChanges();
						}
					}
				}
				CanSleep();
				if ( bw.CancellationPending )
				{
					e.Cancel = true;
					return;
				}
				DataView dv;
				if ( recursively )
				{
					// Sorting the default view on ItemID lets Find look a server folder up among
					// the local rows.
					dv = localTable.DefaultView;
					dv.Sort = TSCommon.cstrColumnItemID;
					foreach ( DataRow rowNew in originTable.Rows )
					{
						CanSleep();
						if ( bw.CancellationPending )
						{
							e.Cancel = true;
							return;
						}
						int nid = Convert.ToInt32( rowNew[ TSCommon.cstrColumnItemID ] );
						if ( dv.Find( nid ) < 0 )
						{
							#region Additional variables
							DataRow ritem = localTable.NewRow();
							ritem[ TSCommon.cstrColumnItemID ] = rowNew[ TSCommon.cstrColumnItemID ];
							ritem[ TSCommon.cstrColumnParentID ] = rowNew[ TSCommon.cstrColumnParentID ];
							ritem[ TSCommon.cstrColumnAccessMask ] = rowNew[ TSCommon.cstrColumnAccessMask ];
							ritem[ TSCommon.cstrColumnName ] = rowNew[ TSCommon.cstrColumnName ];
							if ( type == SynchronizationType.Manual )
							{
								ritem[ TSCommon.cstrColumnSynchOn ] = rowNew[ TSCommon.cstrColumnSynchOn ];
							}
							ritem[TSCommon.cstrColumnSkip] = false;
							localTable.Rows.Add( ritem );
							#endregion Additional variables
							// The folder is downloaded first; for non-Manual passes its synchOn is
							// then read from the new local copy.
							TransferNewItem( nid, (int)ClassesID.Folder, type, e );
							Thread.Sleep(TSSystemTimeMonitor.Delay);
							if ( type != SynchronizationType.Manual )
							{
								ritem[ TSCommon.cstrColumnSynchOn ] = SyncUpdater.IsFolderSynchronizable( nid );
							}

							if ( !events.OnFolderSynchStarted( nid, type ) )
							{
								ritem[ TSCommon.cstrColumnCSNeeded ] = ritem[ TSCommon.cstrColumnSCNeeded ] = false;
							}
							else
							{ // doesn't exist yet; assume that we need sync
								// A refused folder gets no passes; an accepted one is treated as
								// empty with both passes forced.
								ritem[ TSCommon.cstrColumnTotalChildrenCount ] = 0;
								ritem[ TSCommon.cstrColumnCSNeeded ] = true;
								ritem[ TSCommon.cstrColumnSCNeeded ] = true;
								ritem[ TSCommon.cstrColumnSkip ] = false;
							}
						}
					}
				}

				DoSynchronization( localTable, type, e );
				Thread.Sleep(TSSystemTimeMonitor.Delay);

				#region Synchronize non-data files

				// originTableRV holds the local folder list and localTableRV the server list, both
				// fetched again after the passes.
				originTableRV = localAdapter.GetFoldersSynchData(rootFolder, recursively);
				Thread.Sleep(TSSystemTimeMonitor.Delay);
				localTableRV = remoteAdapter.GetFoldersSynchData(rootFolder, recursively);
				Thread.Sleep(TSSystemTimeMonitor.Delay);
			

				originTableRV.Constraints.Add( "PK", originTableRV.Columns[TSCommon.cstrColumnItemID], true );
				localTableRV.Constraints.Add( "PK", localTableRV.Columns[TSCommon.cstrColumnItemID], true );

				originTableRV.Columns.Add("CSNeeded", typeof(bool));
				originTableRV.Columns.Add("SCNeeded", typeof(bool));
				originTableRV.Columns.Add("Skip", typeof(bool));
				
				TimeSpan ts = new TimeSpan(0,0,0);
				foreach(DataRow dr in originTableRV.Rows)
				{
					DataRow drtarget = null;
					DataRow drsource = null;
					int iid = Convert.ToInt32(dr[TSCommon.cstrColumnItemID]);
					int iparent = Convert.ToInt32(dr[TSCommon.cstrColumnParentID]);
					// items from server
					drtarget = localTableRV.Rows.Find(iid);

					// items from client
					drsource = localTable.Rows.Find(iid);
					// Second pass: only rows whose child count still differs between client and
					// server stay in localTable for another DoSynchronization; every other row is
					// removed.
					if(	drtarget != null && drsource != null
						&& !Convert.ToBoolean(drsource[TSCommon.cstrColumnSkip])
						&& Convert.ToInt32(drtarget[TSCommon.cstrColumnTotalChildrenCount]) != Convert.ToInt32(dr[TSCommon.cstrColumnTotalChildrenCount])
						)
					{
						drsource["CSNeeded"] = true;
						drsource["SCNeeded"] = true;
						// ts is zero, so this only replaces missing sync dates with the minimal
						// time.
						drsource[TSCommon.cstrColumnSynchDateSC] = ( drsource[TSCommon.cstrColumnSynchDateSC] == DBNull.Value )? SyncUpdater.minimalTime : Convert.ToDateTime(drsource[TSCommon.cstrColumnSynchDateSC]).Subtract(ts);
						drsource[TSCommon.cstrColumnSynchDateCS] = ( drsource[TSCommon.cstrColumnSynchDateCS] == DBNull.Value )? SyncUpdater.minimalTime : Convert.ToDateTime(drsource[TSCommon.cstrColumnSynchDateCS]).Subtract(ts);
					} else if (drsource != null )
					{
						drsource.Delete();
						localTable.AcceptChanges();
					}
					Thread.Sleep(TSSystemTimeMonitor.Delay);
				}
				#endregion Synchronize non-data files
			
				#region second DoSynchronization (file extensions)
				// The second run happens only when at least one folder still differs.
				if(localTable.Rows.Count > 0)
				{
					DoSynchronization(localTable, type, e);
					Thread.Sleep(TSSystemTimeMonitor.Delay);

				}

				#endregion second DoSynchronization (file extensions)
			} 
			finally 
			{
				// Clear tables
				if ( localTable != null )
				{
					localTable.Clear();
					localTable.Dispose();
					localTable = null;
				}
				if ( originTable != null )
				{
					originTable.Clear();
					originTable.Dispose();
					originTable = null;
				}

				// Clear tables
				if ( localTableRV != null )
				{
					localTableRV.Clear();
					localTableRV.Dispose();
					localTableRV = null;
				}
				if ( originTableRV != null )
				{
					originTableRV.Clear();
					originTableRV.Dispose();
					originTableRV = null;
				}
			}
		}
		#endregion void Synchronize( int userID, int rootFolder, SynchronizationType type, bool recursively )

		/// <summary>
		/// Runs the needed passes for each row of the work table, SC first and then CS, using the
		/// row's own sync dates with null as the minimal time. The outcome goes to Skip, and
		/// synchronizable folders that did not fail are reported complete.
		/// </summary>
		private void DoSynchronization( DataTable localTable, SynchronizationType type, DoWorkEventArgs e )
		{
			if ( bw.CancellationPending )
			{
				e.Cancel = true;
				return;
			}
			bool skip;
			int id;
			foreach( DataRow row in localTable.Rows )
			{
				CanSleep();
				if ( bw.CancellationPending )
				{
					e.Cancel = true;
					return;
				}
				skip = false;
				id = Convert.ToInt32( row[ TSCommon.cstrColumnItemID ] );
				// A failed server-to-client pass skips the client-to-server pass for that folder.
				if ( !skip && Convert.ToBoolean( row[ TSCommon.cstrColumnSCNeeded ] ) )
				{
					skip = !SynchronizeFolderSC( Convert.ToInt32( row[ TSCommon.cstrColumnParentID ] ), id,
						Convert.ToBoolean( row[ TSCommon.cstrColumnSynchOn ] ),
						Convert.ToInt32( row[ TSCommon.cstrColumnAccessMask ] ), 
						row.IsNull( TSCommon.cstrColumnSynchDateSC ) ? SyncUpdater.minimalTime : Convert.ToDateTime( row[ TSCommon.cstrColumnSynchDateSC ] ),
						type, e );
					Thread.Sleep(TSSystemTimeMonitor.Delay);
				}
				if ( !skip && Convert.ToBoolean( row[ TSCommon.cstrColumnCSNeeded ] ) )
				{
					skip = !SynchronizeFolderCS( Convert.ToInt32( row[ TSCommon.cstrColumnParentID ] ), id,
						Convert.ToBoolean( row[ TSCommon.cstrColumnSynchOn ] ),
						Convert.ToInt32( row[ TSCommon.cstrColumnAccessMask ] ), 
						row.IsNull( TSCommon.cstrColumnSynchDateCS ) ? SyncUpdater.minimalTime : Convert.ToDateTime( row[ TSCommon.cstrColumnSynchDateCS ] ),
						type, e );
					Thread.Sleep(TSSystemTimeMonitor.Delay);
				}
				row[ TSCommon.cstrColumnSkip ] = skip;
				if ( !skip && Convert.ToBoolean( row[ TSCommon.cstrColumnSynchOn ] ) )
				{
					events.OnFolderSynchCompleted( id, false, true, type );
				}
				Thread.Sleep(TSSystemTimeMonitor.Delay);
			}
		}

		#region void StopSynchronizingCS( int[] syncI, ISynchronizationAdapter serverAdapter, ISynchronizationAdapter clientAdapter, SynchronizationType type, DoWorkEventArgs e )
		/// <summary>
		/// A cancellation during the server loop returns before any local stop is made.
		/// </summary>
		private void StopSynchronizingCS( int[] syncI, ISynchronizationAdapter serverAdapter, ISynchronizationAdapter clientAdapter, SynchronizationType type, DoWorkEventArgs e )
		{
			// Pairs from index 2 are (folderID, parentID). The server is stopped for all of them
			// first, then the client only for folders that exist locally.
			for ( int idx = 2; idx < syncI.Length; idx+=2 )
			{
				serverAdapter.StopSynchronize( syncI[idx] );
				events.OnFolderStopSynchronizing( syncI[idx+1], syncI[idx], type );
				CanSleep();
				if ( bw.CancellationPending )
				{
					e.Cancel = true;
					return;
				}
			}

			for ( int idx = 2; idx < syncI.Length; idx+=2 )
			{
				if ( SyncUpdater.IsItemExists( syncI[idx] ) )
				{
					clientAdapter.StopSynchronize( syncI[idx] );
					CanSleep();
					if ( bw.CancellationPending )
					{
						e.Cancel = true;
						return;
					}
				}
			}
		}
		#endregion void StopSynchronizingCS( int[] syncI, ISynchronizationAdapter serverAdapter, ISynchronizationAdapter clientAdapter, SynchronizationType type, DoWorkEventArgs e )

		#region void StopSynchronizingForFolder( int folderID, ISynchronizationAdapter clientAdapter, SynchronizationType type )
		/// <summary>
		/// Handlers hear of the stop before the local flag changes; a cancellation is recorded, but
		/// nothing follows in this method.
		/// </summary>
		private void StopSynchronizingFolderSC( int folderID, int parentID, ISynchronizationAdapter clientAdapter, SynchronizationType type, DoWorkEventArgs e )
		{
			events.OnFolderStopSynchronizing( parentID, folderID, type );
			clientAdapter.StopSynchronize( folderID );

			CanSleep();
			if ( bw.CancellationPending )
			{
				e.Cancel = true;
			}
		}
		#endregion void StopSynchronizingForFolder( int folderID, ISynchronizationAdapter clientAdapter, SynchronizationType type )

        
		#region void StopSynchronizingSC( int rootID, DataTable stopSynch, DataTable tablesOriginInfo, ISynchronizationAdapter localDataAdapter, SynchronizationType type )
		/// <summary>
		/// For each server stop record, the local stop is skipped when the local updated items show
		/// status 2 with a later creation date; otherwise the folder stops locally, with a null
		/// IsExist passed as the flag, and handlers are told while the folder still exists.
		/// </summary>
		private void StopSynchronizingSC( int rootID, DataTable stopSynch, ISynchronizationAdapter localDataAdapter, SynchronizationType type, DoWorkEventArgs e )
		{
			if ( stopSynch.Rows.Count == 0 )
			{
				return;
			}
			DataTable tables = SyncUpdater.GetUpdatedItems( rootID );
			CanSleep();
			if ( bw.CancellationPending )
			{
				e.Cancel = true;
				return;
			}
			bool hasDate = stopSynch.Columns.Contains( "DateCreated" );
			try 
			{
				foreach( DataRow stopr in stopSynch.Rows )
				{
					CanSleep();
					if ( bw.CancellationPending )
					{
						e.Cancel = true;
						return;
					}
					DataRow[] rows = tables.Select( TSCommon.cstrColumnItemID + " = " + stopr[TSCommon.cstrColumnItemID] + " AND " + TSCommon.cstrColumnParentID + " = " + stopr[TSCommon.cstrColumnParentID] );
					int itemID = Convert.ToInt32( stopr[ TSCommon.cstrColumnItemID ] );
					// Check for date
					if ( rows.Length != 0 )
					{
						DataRow row = rows[0];
						if ( hasDate && ( row[ "DateCreated" ] != DBNull.Value ) )
						{
							DateTime sdate = ToUTC( Convert.ToDateTime( stopr["DateCreated"] ) );
							DateTime cdate = ToUTC( Convert.ToDateTime( row["DateCreated"] ) );
							int StatusChanged = Convert.ToInt32( row["Status"] );
							// Status 2 with a local creation after the server's stop record keeps
							// the item synchronized.
							if ( ( StatusChanged == 2 ) && ( cdate > sdate ) )
							{
								// Item has been changed for more than then it was deleted
								continue;
							}
						}
					}
					localDataAdapter.StopSynchronize( itemID, stopr.IsNull("IsExist") );
					Thread.Sleep(TSSystemTimeMonitor.Delay);
					if ( SyncUpdater.IsItemExists( itemID ) )
					{
						events.OnFolderStopSynchronizing( Convert.ToInt32( stopr[ TSCommon.cstrColumnParentID ] ), itemID, type );
						Thread.Sleep(TSSystemTimeMonitor.Delay);
					}
				}
			} 
			finally 
			{
				tables.Clear();
				tables.Dispose();
				tables = null;
			}
		}
		#endregion void StopSynchronizingSC( int rootID, DataTable stopSynch, DataTable tablesOriginInfo, ISynchronizationAdapter localDataAdapter, SynchronizationType type )

		#region void StopSynchronizingSC( int[] syncI, ISynchronizationAdapter clientAdapter, SynchronizationType type )
		/// <summary>
		/// Array form: pairs from index 2 are (folderID, parentID), and only folders that exist
		/// locally are stopped.
		/// </summary>
		private void StopSynchronizingSC( int[] syncI, ISynchronizationAdapter clientAdapter, SynchronizationType type, DoWorkEventArgs e )
		{
			// stop clients
			for ( int idx = 2; idx < syncI.Length; idx+=2 )
			{
				CanSleep();
				if ( bw.CancellationPending )
				{
					e.Cancel = true;
					return;
				}
				if ( SyncUpdater.IsItemExists( syncI[idx] ) )
				{
					StopSynchronizingFolderSC( syncI[idx], syncI[idx+1], clientAdapter, type, e );
					CanSleep();
					if ( bw.CancellationPending )
					{
						e.Cancel = true;
						return;
					}
				}
			}
		}
		#endregion void StopSynchronizingSC( int[] syncI, ISynchronizationAdapter clientAdapter, SynchronizationType type )

		/// <summary>
		/// Swaps the argument order for TSLogger.LogError.
		/// </summary>
		private void LogError( Exception exception, string message )
		{
			TSLogger.LogError( message, exception );
		}

		#region void SynchronizeSharedFolders()
		/// <summary>
		/// Synchronizes folders shared with the user. The server list is walked; entries with a
		/// non-zero access mask and no local row are created as local folders under 503 with the
		/// server's name, ID, owner, rights and custom properties. Folders with synchronization on
		/// then get a recursive Shared pass, and local shared folders the server no longer lists
		/// are deleted.
		/// </summary>
		private void SynchronizeSharedFolders( int userID, DoWorkEventArgs e )
		{
			DataTable table1 = this.remoteAdapter.GetShared();
			Thread.Sleep(TSSystemTimeMonitor.Delay);
			// serverShared comes from the local adapter; matched rows are removed from it, so the
			// leftover rows are folders the server no longer shares.
			DataTable serverShared = this.localAdapter.GetShared();
			Thread.Sleep(TSSystemTimeMonitor.Delay);
			foreach( DataRow row in table1.Rows )
			{
				CanSleep();
				if ( bw.CancellationPending )
				{
					e.Cancel = true;
					return;
				}
				// Not owner rights
				if ( Convert.ToInt32( row[TSCommon.cstrColumnAccessMask] ) != 0 )
				{
					int itemID = Convert.ToInt32( row[ TSCommon.cstrColumnItemID ] );
					DataRow[] row1 = serverShared.Select( TSCommon.cstrColumnItemID + " = " + itemID );
					bool synchOn;
					
					if ( row1.Length == 0 )
					{
                        TSFolder item1 = new TSFolder(503);
						((TSItem)item1).New();
						((TSItem)item1).ItemName = Convert.ToString( row[ TSCommon.cstrColumnName ] );
						((TSItem)item1).DataSet.Tables[TSCommon.cstrTableItems].Rows[ 0 ][ TSCommon.cstrColumnItemID ] = row[ TSCommon.cstrColumnItemID ];
						((TSItem)item1).DataSet.Tables[TSCommon.cstrTableItems].Rows[ 0 ][ TSCommon.cstrColumnOwnerID ] = row[ TSCommon.cstrColumnOwnerID ];
						((TSItem)item1).DataSet.Tables[TSCommon.cstrTableItems].Columns.Add( TSCommon.cstrColumnAccessMask, typeof( int ) );
						((TSItem)item1).DataSet.Tables[TSCommon.cstrTableItems].Rows[ 0 ][ TSCommon.cstrColumnAccessMask ] = row[ TSCommon.cstrColumnAccessMask ];
						// The folder classes read the rights as AllowPermission (TSFolder.AllowPermissions).
						((TSItem)item1).DataSet.Tables[TSCommon.cstrTableItems].Columns.Add( "AllowPermission", typeof( int ) );
						((TSItem)item1).DataSet.Tables[TSCommon.cstrTableItems].Rows[ 0 ][ "AllowPermission" ] = row[ TSCommon.cstrColumnAccessMask ];
						((TSItem)item1).DataSet.Tables[TSCommon.cstrTableFolders].Rows[ 0 ][TSCommon.cstrColumnSynchOn ] = true;
						// The folder's own fields (its FolderType, which the Outlook side reads) come from the
						// server, as a transferred item's do (TransferItem).
						DataTable properties = this.ItemRemoteAdapter.GetWholeItem( itemID ).Tables[ TSCommon.cstrTableCustomProperties ];
						// Marking each property Added makes the save insert it into the new local
						// folder.
						foreach ( DataRow property in properties.Rows )
							property.SetAdded();
						((TSItem)item1).DataSet.Merge( properties );
						((TSItem)item1).DataAdapter = this.ItemLocalAdapter;
						try 
						{
							// Name clashes get a " (2)", " (3)" … suffix until unique.
							int suffix = 2;
							while ( TSItem.Exists( ((TSItem)item1).ParentID, ((TSItem)item1).ItemName, ((TSItem)item1).ClassID ) != 0 )
							{
								((TSItem)item1).ItemName = row["Name"] + " (" + suffix++ + ")";
							}
							((TSItem)item1).Save();
							((TSItem)item1).DataSet.Tables[TSCommon.cstrTableItems].Rows[ 0 ][ TSCommon.cstrColumnAccessMask ] = row[ TSCommon.cstrColumnAccessMask ];
							Thread.Sleep(TSSystemTimeMonitor.Delay);
						} 
						catch ( DuplicateNameException ) 
						{
                            ((TSItem)item1).ItemName = row[TSCommon.cstrColumnAccountName]+ @"\" +row["Name"];
							try 
							{
								((TSItem)item1).Save();
							} 
							catch ( DuplicateNameException ) 
							{
								// On a second clash the existing local item with that name is
								// deleted and the folder is saved again.
								int duplicate = this.ItemLocalAdapter.Exists( ((TSItem)item1).ParentID, ((TSItem)item1).ItemName, ((TSItem)item1).ClassID );
								this.ItemLocalAdapter.Delete( duplicate );
								((TSItem)item1).Save();
							}// catch
						}
						if ( events != null )
						{
							events.OnItemAdded( 503, item1, (int)SynchronizationType.Shared );
						}
						this.SyncUpdater.SetPermissions( ((TSItem)item1).ItemID, (TSPermissions)row[TSCommon.cstrColumnAccessMask] );
						Thread.Sleep(TSSystemTimeMonitor.Delay);
						((TSItem)item1).DropItem();
						item1 = null;
						synchOn = true;
					} else 
					{
						// An existing folder keeps its local SynchOn setting.
						synchOn = Convert.ToBoolean( row1[0][ "SynchOn" ] );
						serverShared.Rows.Remove( row1[0] );
					}
					Thread.Sleep(TSSystemTimeMonitor.Delay);
					if ( synchOn )
					{
						this.Synchronize( userID, itemID, SynchronizationType.Shared, true, e );
						CanSleep();
						if ( bw.CancellationPending )
						{
							e.Cancel = true;
							return;
						}
					}
				}
			}
			// Local shared folders not matched on the server are no longer shared and are deleted.
			if ( serverShared.Rows.Count > 0 )
			{
				IItemAdapter ladapter = this.ItemLocalAdapter;
				foreach( DataRow drow in serverShared.Rows )
				{
					events.OnFolderStopSynchronizing( Convert.ToInt32( drow["ParentID"] ), Convert.ToInt32( drow["ItemID"] ), SynchronizationType.Shared );
					ladapter.Delete( Convert.ToInt32( drow["ItemID"] ) );
					CanSleep();
					if ( bw.CancellationPending )
					{
						e.Cancel = true;
						return;
					}
				}
			}
			if ( table1 != null )
			{
				table1.Clear();
				table1.Dispose();
				table1 = null;
			}
			if ( serverShared != null )
			{
				serverShared.Clear();
				serverShared.Dispose();
				serverShared = null;
			}
		}
		#endregion void SynchronizeSharedFolders()
		private static SynchConsole console;

		/// <summary>
		/// Queued-restart flag, paired with nextRootFolderID; bw_RunWorkerCompleted reads both
		/// under synchEventLock.
		/// </summary>
		private bool startSynchEvent;
		private int currentUserID;

		/// <summary>
		/// OLE DB HRESULT compared against OleDbException.ErrorCode to recognise a
		/// unique-constraint violation as a duplicate.
		/// </summary>
		private const int UniqueConstraint_ErrorCode = unchecked((int)0x80040E2F);

		/// <summary>
		/// Null makes SynchronizeRoot return without connecting.
		/// </summary>
		private string currentData;
		private string currentApp;
		private string currentAppVersion;
		private string currentProductVersion;
		private ISynchronizationAdapter remoteAdapter;
		private ISynchronizationAdapter localAdapter;
		private bool isSynchronizationRunning;
		/// <summary>
		/// Overwritten from settings at the start of each SynchronizeRoot.
		/// </summary>
		private int packetSize = 10;

		#region fields - BackgroundWorker

		/// <summary>
		/// Guards the queued-restart state shared by the caller's thread and the completion
		/// handler.
		/// </summary>
		private object synchEventLock = new object();
		private BackgroundWorker bw;
		private System.Threading.AutoResetEvent resetEvent;
		/// <summary>
		/// Null until first read or set; the getter fills it from TSSettingsEx.ThreadTimeout as
		/// stored, without the minutes conversion the setter applies.
		/// </summary>
		private Int32? millisecondsTimeout;
		/// <summary>
		/// The setter takes minutes, clamped to 0..30, and stores milliseconds; any negative value
		/// becomes -1, which means an infinite wait. Example: 45 is stored as 30 * 60 * 1000 =
		/// 1,800,000 ms.
		/// </summary>
		public int SleepTimeout
		{
			get
			{
				if ( !millisecondsTimeout.HasValue )
				{
					millisecondsTimeout = TSSettingsEx.ThreadTimeout;
				}
				return millisecondsTimeout.Value;
			}
			set
			{
				// Example: 0 stores 0 ms, so a pending sleep in CanSleep ends at once, and -5
				// stores -1.
				if ( value < 0 )
				{
					value = -1;
				}
				else if ( value > 30 )
				{
					value = 30;
				}

				// Negative values are stored unscaled so that -1 stays the infinite-wait sentinel
				// for WaitOne.
				millisecondsTimeout = ( value < 0 ) ? value : value * 60 * 1000;
			}
		}
		#endregion fields - BackgroundWorker
		/// <summary>
		/// True from the start of a run with a non-zero root until bw_RunWorkerCompleted;
		/// SynchronizeFolder reads it to decide whether to restart.
		/// </summary>
		public bool IsSynchronizationRunning
		{
			get
			{
				return this.isSynchronizationRunning;
			}
			private set
			{
				this.isSynchronizationRunning = value;
			}
		}

   #region Lazy Loading
		private DBConnection Connection
		{
			get
			{
				// Lazily created connection; SetConnection pushes it to every adapter already
				// built.
				if ( this.conn == null )
				{
					this.conn = DBConnection.CreateConnection();
					SetConnection();
				}
				return this.conn;
			}
			// Assigning also pushes the value into the local adapters already created and into the
			// updater.
			set
			{
				this.conn = value;
				SetConnection();
			}
		}
		/// <summary>
		/// Each read assigns the current Connection to the adapter, so after bw_RunWorkerCompleted
		/// releases the connection the next read brings a new one.
		/// </summary>
		private IGenericContainerAdapter ContainerLocalAdapter
		{
			get
			{
				if ( this.containerLocalAdapter == null )
				{
					this.containerLocalAdapter = (IGenericContainerAdapter)ClassFactory.GetLocalDataAdapter( Class.Container );
				}
				if ( this.containerLocalAdapter is ContainerAdapter )
				{
					((ItemAdapter)this.containerLocalAdapter).Connection = this.Connection;
				}
				return this.containerLocalAdapter;
			}
		}
		/// <summary>
		/// Remote adapters are created once and take no database connection.
		/// </summary>
		private IGenericContainerAdapter ContainerRemoteAdapter
		{
			get
			{
				if ( this.containerRemoteAdapter == null )
				{
					this.containerRemoteAdapter = (IGenericContainerAdapter)ClassFactory.GetRemoteDataAdapter( Class.Container );
				}
				return this.containerRemoteAdapter;
			}
		}
		/// <summary>
		/// SItemAdapter is created without a connection and takes Connection on each read, like the
		/// container adapter.
		/// </summary>
		private IItemAdapter ItemLocalAdapter
		{
			get
			{
				if ( this.itemLocalAdapter == null )
				{
					this.itemLocalAdapter = new SItemAdapter();
				}
				if ( this.itemLocalAdapter is ItemAdapter )
				{
					((ItemAdapter)this.itemLocalAdapter).Connection = this.Connection;
				}
				return this.itemLocalAdapter;
			}
		}
		private IItemAdapter ItemRemoteAdapter
		{
			get
			{
				if ( this.itemRemoteAdapter == null )
				{
					this.itemRemoteAdapter = (IItemAdapter)ClassFactory.GetRemoteDataAdapter( Class.Item );
				}
				return this.itemRemoteAdapter;
			}
		}
		private IFileAdapter FileLocalAdapter
		{
			get
			{
				if ( this.fileLocalAdapter == null )
				{
					this.fileLocalAdapter = (IFileAdapter)ClassFactory.GetLocalDataAdapter( Class.File );
				}
				if ( this.fileLocalAdapter is FileAdapter )
				{
					((ItemAdapter)this.fileLocalAdapter).Connection = this.Connection;
				}
				return this.fileLocalAdapter;
			}
		}
		private IFileAdapter FileRemoteAdapter
		{
			get
			{
				if ( this.fileRemoteAdapter == null )
				{
					this.fileRemoteAdapter = (IFileAdapter)ClassFactory.GetRemoteDataAdapter( Class.File );
				}
				return this.fileRemoteAdapter;
			}
		}
		/// <summary>
		/// Root for a queued restart; 0 means none, and bw_RunWorkerCompleted then uses root 1.
		/// </summary>
		private int nextRootFolderID;
		/// <summary>
		/// Last root started by bw_DoWork or Synchronize; re-queued after a Failed run and
		/// restarted by SynchronizeFolder.
		/// </summary>
		private int currentRootFolderID;
		private IGenericContainerAdapter containerLocalAdapter;
		private IGenericContainerAdapter containerRemoteAdapter;
		private IItemAdapter itemLocalAdapter;
		private IItemAdapter itemRemoteAdapter;
		private IFileAdapter fileLocalAdapter;
		private IFileAdapter fileRemoteAdapter;
		private DBConnection conn;

		private Updater syncUpdater;
		/// <summary>
		/// Created once with the user ID current at first use; later user changes do not reach it.
		/// </summary>
		private Updater SyncUpdater
		{
			get
			{
				if ( syncUpdater == null )
				{
					syncUpdater = new Updater( this.currentUserID );
					syncUpdater.SynchAdapter = this.localAdapter;
				}
				// The connection released after each run is made again through Connection, as for
				// the adapters (a single folder's synchronization after a run).
				syncUpdater.Connection = this.Connection;
				return syncUpdater;
			}
		}
   #endregion Lazy Loading

		private volatile DoWorkEventArgs doWorkEventArgs;
	}
}
