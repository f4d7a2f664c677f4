using System;

using TeamServer.Classes;
using TeamServer.Interfaces;
using TeamServer.Data;

namespace TeamServer.Client.DataSynchronization
{
	/// <summary>
	/// Synchronizes a single item with the server.
	/// </summary>
	public class TSItemSynchronization:TSSynchronization
	{
        #region Members

        /// <summary>
        /// Stores event for item updated event.
        /// </summary>
        event EventHandler itemUpdated;
        /// <summary>
		/// Represents item that is actively synchronized.
		/// </summary>
		private TSItem item;

        #endregion Members


        #region Constructor

        /// <summary>
		/// Default constructor.
		/// </summary>
		public TSItemSynchronization(TSItem item)
		{
			// The same item object is refreshed in place by each later synchronization.
			this.item = item;
		}

        /// <summary>
        /// "Item updated" event.
        /// </summary>
        public event EventHandler ItemUpdatedEvent
        {
            add { itemUpdated += value; }
            remove { itemUpdated -= value; }
        }

        #endregion Constructor


        #region Methods

        protected override void OnUpdate()
        {
            // Called only when a check reported a change; it does nothing if nobody has subscribed to
            // ItemUpdatedEvent.
            EventHandler handler = itemUpdated;
            if (handler != null)
                handler(this,new SynchEventArgs(item.ItemID));
        }

		/// <summary>
		/// "Synchronize" method definition.
		/// </summary>
		/// <returns>Returns true if is updated. Otherwise, false.</returns>
        protected override bool Synchronize()
        {
            // Synchronizes the single item given to the constructor on every timer tick.
            return Synchronize(item);
        }
        #endregion

    }
}
