using System;
using System.Data;
using System.Windows.Forms;
using System.Threading;
using TeamServer.Configuration;
using TeamServer.Data;
using TeamServer.Classes;
using TeamServer.Interfaces;
using TeamServer.RemoteDataAdapters;


namespace TeamServer.Client.DataSynchronization
{
    /// <summary>
    /// Abstract synchronization class.
    /// </summary>
    public abstract class TSSynchronization
    {
        #region Members

        /// <summary>
		/// Stores last synchronization times.
		/// </summary>
		protected DateTime lastSynchUpdatedTime, lastSynchDeletedTime, lastSynchInsertedTime;
        /// <summary>
		/// Stores event for Synchronizing event.
		/// </summary>
        event EventHandler synchronized;
        /// <summary>
        /// Stores synchronization adapter.
        /// </summary>
        private ISynchronizationAdapter adapter;
        /// <summary>
		/// Stores event for updated event.
		/// </summary>
		private EventHandler updatedHandler;
        /// <summary>
        /// Represents how often data is checked. Specified in seconds.
        /// </summary>
        public int SyncTimeout;
        /// <summary>
        /// Represents monitor object.
        /// </summary>
        private System.Threading.Timer timer;
        #endregion


        #region Methods

        /// <summary>
        /// Start of abstract method "Synchronize()".
        /// </summary>
		/// <returns>Returns true if is updated.</returns>
        protected abstract bool Synchronize();
        /// <summary>
        /// "Synchronizing" event.
        /// </summary>
        public event EventHandler SyncnronizingEvent
        {
            add { synchronized += value; }
            remove { synchronized -= value; }
        }
        /// <summary>
        /// Start of abstract method "OnUpdate".
        /// </summary>                
        protected abstract void OnUpdate();

        /// <summary>
		/// Declaration and definition of TSSynchronization.Adapter property.
		/// </summary>
        protected ISynchronizationAdapter Adapter
        {
            get
            {
                // Created lazily on first use, so subclasses that never synchronize never build a
                // remote adapter.
                if (adapter == null)
                {
                    adapter = new RemoteSynchronizationAdapter();
                }
                return adapter;
            }
        }	
		/// <summary>
		/// Declaration and definition of "updated" event.
		/// </summary>
		protected event EventHandler updated
		{
			add{this.updatedHandler += value;}
			remove{this.updatedHandler -=value;}
		}

		#endregion Members

		/// <summary>
        /// TSSynchronization constructor.
        /// </summary>
        protected TSSynchronization()
        {
			lastSynchUpdatedTime = DateTime.Now;
			lastSynchDeletedTime = DateTime.Now;
			lastSynchInsertedTime = DateTime.Now;

            // Read once at construction; later changes to the setting do not affect this instance,
            // but assigning SyncTimeout takes effect on the next re-arm.
            SyncTimeout = TSSettings.SynchronizationFrequency;
		}		
		
		#region	Methods
		/// <summary>
		/// Checks if is something to be synchronized.
		/// </summary>
		/// <returns>True if is updated.</returns>
		public bool Synchronize(TSItem item)
		{
			DataSet dsItem;
            try
            {
                // Asks the server only for changes newer than the item's DateModified; a null
                // result means nothing changed.
                dsItem = Adapter.GetItemChanges(item.ItemID, item.DateModified);
                if (dsItem == null)
                    return false;
                item.Refresh(dsItem);
            }
            catch
            {
                return false;
            }

            return true;
		}
		
		/// <summary>
		/// Timer event over which synchronization is achieved.
		/// </summary>
		/// <param name="ev">Object that fire event.</param>
		private void onTimer(Object ev)
		{
			// Stop may have disposed and cleared the timer while this callback was already queued;
			// leaving here avoids touching a null timer.
			System.Threading.Timer t = timer;
			if (t == null)
				return;
			// Stops the timer before the work runs, so a slow server check cannot overlap with the
			// next tick; the period is restored at the end.
			try { t.Change (-1,-1); }
			catch (ObjectDisposedException) { return; }
			
			try
			{
				TimerEventArgs e = new TimerEventArgs ();
				monitor_TimerEvent (this, e);

				// The updated event runs only when the check reported a change, and it ends in
				// OnUpdate.
				if(e.updated)
					InvokeEvent(this.updatedHandler, null);
			}
			catch (Exception)
			{
			}
			
			// Re-arms the timer for the next period; SyncTimeout is in seconds, so 30 gives 30000
			// ms. If the check above throws, the timer is still re-armed for the next period.
			try { t.Change (1000*SyncTimeout,1000*SyncTimeout); }
			catch (ObjectDisposedException) { }
        }

        /// <summary>
        /// Starts client synchronization.
        /// </summary>
		public void Start()
		{
			TimerCallback times = new TimerCallback (onTimer);

			// Each call to Start adds another handler, so calling Start twice without Stop makes
			// OnUpdate run twice per change.
			this.updated += new System.EventHandler(this.monitor_UpdatedEvent);
			// The first check happens one full period after Start, not at once.
			timer = new System.Threading.Timer (times, null, 1000*SyncTimeout, 1000*SyncTimeout);
        }

        /// <summary>
        /// Stops client synchronization.
        /// </summary>
        public void Stop()
        {
			// Stop assumes Start ran first; timer is null otherwise.
			timer.Change (-1,-1);
			timer.Dispose();
			timer = null;
        }
		
		/// <summary>
		/// Invokes event in main application thread.
		/// </summary>
		/// <param name="handler">Event to be invoked.</param>
		/// <param name="args">Event arguments.</param>
		protected void InvokeEvent(EventHandler handler, EventArgs args)
		{
			if (handler != null)
			{	
				// Runs on a thread pool thread, so handlers are marshalled onto the thread of the
				// first open form; with no open form the handler runs on the calling thread.
				if (Application.OpenForms.Count > 0 && Application.OpenForms[0].InvokeRequired)
					Application.OpenForms[0].Invoke(new EventHandlerDelegate(handler), new Object[]{this, args});
				else handler(this,args);
			}

		}
		#endregion
		
        #region Handlers

        /// <summary>
        /// Gets called when event "TimerEvent" is fired.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event arguments.</param>
        private void monitor_TimerEvent(object sender, EventArgs e)
        {
			((TimerEventArgs)e).updated = Synchronize();			
			// Only the updated time is stamped here; the deleted and inserted times keep their
			// constructor values.
			lastSynchUpdatedTime = DateTime.Now;

			// Raised after every check, whether or not something changed.
			InvokeEvent(synchronized, null);
        }
        /// <summary>
        /// Gets called when event "UpdatedEvent" is fired.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event arguments.</param>
        private void monitor_UpdatedEvent(object sender, EventArgs e)
        {
            OnUpdate();
        }
        #endregion

        #region Classes

        /// <summary>
        /// Represents and parses TimerEvent event arguments.
        /// </summary>
        protected class TimerEventArgs : EventArgs
        {
			/// <summary>
			/// Stores synchronized state.
			/// </summary>
			public bool updated;
        }

        private delegate void EventHandlerDelegate(Object sender, EventArgs e);

        #endregion

    }
}
